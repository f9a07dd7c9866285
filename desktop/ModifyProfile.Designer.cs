namespace Lifestyle
{
    partial class ModifyProfile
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
            this.label_Profile = new System.Windows.Forms.Label();
            this.comboBox_Profiles = new System.Windows.Forms.ComboBox();
            this.profileFields = new Lifestyle.ProfileFields();
            this.button_Save = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Profile
            // 
            this.label_Profile.AutoSize = true;
            this.label_Profile.Location = new System.Drawing.Point(15, 15);
            this.label_Profile.Name = "label_Profile";
            this.label_Profile.Size = new System.Drawing.Size(39, 13);
            this.label_Profile.TabIndex = 0;
            this.label_Profile.Text = "Profile:";
            // 
            // comboBox_Profiles
            // 
            this.comboBox_Profiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Profiles.FormattingEnabled = true;
            this.comboBox_Profiles.Location = new System.Drawing.Point(92, 12);
            this.comboBox_Profiles.Name = "comboBox_Profiles";
            this.comboBox_Profiles.Size = new System.Drawing.Size(100, 21);
            this.comboBox_Profiles.TabIndex = 1;
            this.comboBox_Profiles.SelectedIndexChanged += new System.EventHandler(this.comboBox_Profiles_SelectedIndexChanged);
            // 
            // profileFields
            // 
            this.profileFields.Location = new System.Drawing.Point(12, 38);
            this.profileFields.Name = "profileFields";
            this.profileFields.Size = new System.Drawing.Size(185, 140);
            this.profileFields.TabIndex = 2;
            // 
            // button_Save
            // 
            this.button_Save.Location = new System.Drawing.Point(117, 184);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(75, 23);
            this.button_Save.TabIndex = 3;
            this.button_Save.Text = "Save";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // ModifyProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(210, 220);
            this.Controls.Add(this.button_Save);
            this.Controls.Add(this.profileFields);
            this.Controls.Add(this.comboBox_Profiles);
            this.Controls.Add(this.label_Profile);
            this.Name = "ModifyProfile";
            this.Text = "Modify Profile";
            this.Load += new System.EventHandler(this.ModifyProfile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_Profile;
        private System.Windows.Forms.ComboBox comboBox_Profiles;
        private Lifestyle.ProfileFields profileFields;
        private System.Windows.Forms.Button button_Save;
    }
}
