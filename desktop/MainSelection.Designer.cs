namespace Lifestyle
{
    partial class MainSelection
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_CurrentProfile = new System.Windows.Forms.Label();
            this.label_Profile = new System.Windows.Forms.Label();
            this.button_LoadProfile = new System.Windows.Forms.Button();
            this.comboBox_Profiles = new System.Windows.Forms.ComboBox();
            this.button_NewProfile = new System.Windows.Forms.Button();
            this.label_SelectOption = new System.Windows.Forms.Label();
            this.button_Diet = new System.Windows.Forms.Button();
            this.button_Exercise = new System.Windows.Forms.Button();
            this.button_General = new System.Windows.Forms.Button();
            this.button_Exit = new System.Windows.Forms.Button();
            this.btnMod = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label_CurrentProfile
            // 
            this.label_CurrentProfile.AutoSize = true;
            this.label_CurrentProfile.Location = new System.Drawing.Point(12, 9);
            this.label_CurrentProfile.Name = "label_CurrentProfile";
            this.label_CurrentProfile.Size = new System.Drawing.Size(76, 13);
            this.label_CurrentProfile.TabIndex = 0;
            this.label_CurrentProfile.Text = "Current Profile:";
            // 
            // label_Profile
            // 
            this.label_Profile.AutoSize = true;
            this.label_Profile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Profile.Location = new System.Drawing.Point(94, 9);
            this.label_Profile.Name = "label_Profile";
            this.label_Profile.Size = new System.Drawing.Size(42, 13);
            this.label_Profile.TabIndex = 1;
            this.label_Profile.Text = "NONE";
            // 
            // button_LoadProfile
            // 
            this.button_LoadProfile.Location = new System.Drawing.Point(15, 65);
            this.button_LoadProfile.Name = "button_LoadProfile";
            this.button_LoadProfile.Size = new System.Drawing.Size(75, 23);
            this.button_LoadProfile.TabIndex = 2;
            this.button_LoadProfile.Text = "Load Profile";
            this.button_LoadProfile.UseVisualStyleBackColor = true;
            this.button_LoadProfile.Click += new System.EventHandler(this.button_LoadProfile_Click);
            // 
            // comboBox_Profiles
            // 
            this.comboBox_Profiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Profiles.FormattingEnabled = true;
            this.comboBox_Profiles.Location = new System.Drawing.Point(15, 38);
            this.comboBox_Profiles.Name = "comboBox_Profiles";
            this.comboBox_Profiles.Size = new System.Drawing.Size(121, 21);
            this.comboBox_Profiles.TabIndex = 3;
            this.comboBox_Profiles.SelectedIndexChanged += new System.EventHandler(this.comboBox_Profiles_SelectedIndexChanged);
            this.comboBox_Profiles.Click += new System.EventHandler(this.comboBox_Profiles_Click);
            // 
            // button_NewProfile
            // 
            this.button_NewProfile.Location = new System.Drawing.Point(96, 65);
            this.button_NewProfile.Name = "button_NewProfile";
            this.button_NewProfile.Size = new System.Drawing.Size(75, 23);
            this.button_NewProfile.TabIndex = 4;
            this.button_NewProfile.Text = "New Profile";
            this.button_NewProfile.UseVisualStyleBackColor = true;
            this.button_NewProfile.Click += new System.EventHandler(this.button_NewProfile_Click);
            // 
            // label_SelectOption
            // 
            this.label_SelectOption.AutoSize = true;
            this.label_SelectOption.Location = new System.Drawing.Point(12, 104);
            this.label_SelectOption.Name = "label_SelectOption";
            this.label_SelectOption.Size = new System.Drawing.Size(235, 13);
            this.label_SelectOption.TabIndex = 5;
            this.label_SelectOption.Text = "After loading your profile, select an option below:";
            // 
            // button_Diet
            // 
            this.button_Diet.Location = new System.Drawing.Point(15, 120);
            this.button_Diet.Name = "button_Diet";
            this.button_Diet.Size = new System.Drawing.Size(75, 23);
            this.button_Diet.TabIndex = 6;
            this.button_Diet.Text = "Diet";
            this.button_Diet.UseVisualStyleBackColor = true;
            this.button_Diet.Click += new System.EventHandler(this.button_Diet_Click);
            // 
            // button_Exercise
            // 
            this.button_Exercise.Location = new System.Drawing.Point(15, 149);
            this.button_Exercise.Name = "button_Exercise";
            this.button_Exercise.Size = new System.Drawing.Size(75, 23);
            this.button_Exercise.TabIndex = 7;
            this.button_Exercise.Text = "Exercise";
            this.button_Exercise.UseVisualStyleBackColor = true;
            this.button_Exercise.Click += new System.EventHandler(this.button_Exercise_Click);
            // 
            // button_General
            // 
            this.button_General.Location = new System.Drawing.Point(15, 178);
            this.button_General.Name = "button_General";
            this.button_General.Size = new System.Drawing.Size(75, 23);
            this.button_General.TabIndex = 8;
            this.button_General.Text = "General";
            this.button_General.UseVisualStyleBackColor = true;
            this.button_General.Click += new System.EventHandler(this.button_General_Click);
            // 
            // button_Exit
            // 
            this.button_Exit.Location = new System.Drawing.Point(197, 177);
            this.button_Exit.Name = "button_Exit";
            this.button_Exit.Size = new System.Drawing.Size(75, 23);
            this.button_Exit.TabIndex = 9;
            this.button_Exit.Text = "Exit";
            this.button_Exit.UseVisualStyleBackColor = true;
            this.button_Exit.Click += new System.EventHandler(this.button_Exit_Click);
            // 
            // btnMod
            // 
            this.btnMod.Location = new System.Drawing.Point(177, 65);
            this.btnMod.Name = "btnMod";
            this.btnMod.Size = new System.Drawing.Size(75, 23);
            this.btnMod.TabIndex = 10;
            this.btnMod.Text = "Modify";
            this.btnMod.UseVisualStyleBackColor = true;
            this.btnMod.Click += new System.EventHandler(this.btnMod_Click);
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // MainSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 212);
            this.Controls.Add(this.btnMod);
            this.Controls.Add(this.button_Exit);
            this.Controls.Add(this.button_General);
            this.Controls.Add(this.button_Exercise);
            this.Controls.Add(this.button_Diet);
            this.Controls.Add(this.label_SelectOption);
            this.Controls.Add(this.button_NewProfile);
            this.Controls.Add(this.comboBox_Profiles);
            this.Controls.Add(this.button_LoadProfile);
            this.Controls.Add(this.label_Profile);
            this.Controls.Add(this.label_CurrentProfile);
            this.Name = "MainSelection";
            this.Opacity = 0D;
            this.Text = "Lifestyle Program";
            this.Load += new System.EventHandler(this.MainSelection_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_CurrentProfile;
        private System.Windows.Forms.Label label_Profile;
        private System.Windows.Forms.Button button_LoadProfile;
        private System.Windows.Forms.ComboBox comboBox_Profiles;
        private System.Windows.Forms.Button button_NewProfile;
        private System.Windows.Forms.Label label_SelectOption;
        private System.Windows.Forms.Button button_Diet;
        private System.Windows.Forms.Button button_Exercise;
        private System.Windows.Forms.Button button_General;
        private System.Windows.Forms.Button button_Exit;
        private System.Windows.Forms.Button btnMod;
        private System.Windows.Forms.Timer timer;
    }
}
