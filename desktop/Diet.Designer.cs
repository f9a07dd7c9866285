namespace Lifestyle
{
    partial class Diet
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
            this.label_CurrentProfile = new System.Windows.Forms.Label();
            this.label_Profile = new System.Windows.Forms.Label();
            this.label_Activity = new System.Windows.Forms.Label();
            this.comboBox_Activity = new System.Windows.Forms.ComboBox();
            this.label_LoseTitle = new System.Windows.Forms.Label();
            this.label_Lose = new System.Windows.Forms.Label();
            this.label_KeepTitle = new System.Windows.Forms.Label();
            this.label_Keep = new System.Windows.Forms.Label();
            this.label_GainTitle = new System.Windows.Forms.Label();
            this.label_Gain = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_CurrentProfile
            // 
            this.label_CurrentProfile.AutoSize = true;
            this.label_CurrentProfile.Location = new System.Drawing.Point(12, 9);
            this.label_CurrentProfile.Name = "label_CurrentProfile";
            this.label_CurrentProfile.Size = new System.Drawing.Size(96, 13);
            this.label_CurrentProfile.TabIndex = 0;
            this.label_CurrentProfile.Text = "Current Profile:";
            // 
            // label_Profile
            // 
            this.label_Profile.AutoSize = true;
            this.label_Profile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Profile.Location = new System.Drawing.Point(94, 9);
            this.label_Profile.Name = "label_Profile";
            this.label_Profile.Size = new System.Drawing.Size(35, 13);
            this.label_Profile.TabIndex = 1;
            this.label_Profile.Text = "NONE";
            // 
            // label_Activity
            // 
            this.label_Activity.AutoSize = true;
            this.label_Activity.Location = new System.Drawing.Point(12, 40);
            this.label_Activity.Name = "label_Activity";
            this.label_Activity.Size = new System.Drawing.Size(90, 13);
            this.label_Activity.TabIndex = 2;
            this.label_Activity.Text = "Daily activity:";
            // 
            // comboBox_Activity
            // 
            this.comboBox_Activity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Activity.FormattingEnabled = true;
            this.comboBox_Activity.Items.AddRange(new object[] {
            "Few",
            "Very Few",
            "Medium",
            "Hard"});
            this.comboBox_Activity.Location = new System.Drawing.Point(110, 37);
            this.comboBox_Activity.Name = "comboBox_Activity";
            this.comboBox_Activity.Size = new System.Drawing.Size(121, 21);
            this.comboBox_Activity.TabIndex = 3;
            this.comboBox_Activity.SelectedIndexChanged += new System.EventHandler(this.comboBox_Activity_SelectedIndexChanged);
            // 
            // label_LoseTitle
            // 
            this.label_LoseTitle.AutoSize = true;
            this.label_LoseTitle.Location = new System.Drawing.Point(12, 70);
            this.label_LoseTitle.Name = "label_LoseTitle";
            this.label_LoseTitle.Size = new System.Drawing.Size(84, 13);
            this.label_LoseTitle.TabIndex = 4;
            this.label_LoseTitle.Text = "Reduce weight:";
            // 
            // label_Lose
            // 
            this.label_Lose.AutoSize = true;
            this.label_Lose.Location = new System.Drawing.Point(110, 70);
            this.label_Lose.Name = "label_Lose";
            this.label_Lose.Size = new System.Drawing.Size(35, 13);
            this.label_Lose.TabIndex = 5;
            // 
            // label_KeepTitle
            // 
            this.label_KeepTitle.AutoSize = true;
            this.label_KeepTitle.Location = new System.Drawing.Point(12, 95);
            this.label_KeepTitle.Name = "label_KeepTitle";
            this.label_KeepTitle.Size = new System.Drawing.Size(102, 13);
            this.label_KeepTitle.TabIndex = 6;
            this.label_KeepTitle.Text = "Weight stability:";
            // 
            // label_Keep
            // 
            this.label_Keep.AutoSize = true;
            this.label_Keep.Location = new System.Drawing.Point(110, 95);
            this.label_Keep.Name = "label_Keep";
            this.label_Keep.Size = new System.Drawing.Size(35, 13);
            this.label_Keep.TabIndex = 7;
            // 
            // label_GainTitle
            // 
            this.label_GainTitle.AutoSize = true;
            this.label_GainTitle.Location = new System.Drawing.Point(12, 120);
            this.label_GainTitle.Name = "label_GainTitle";
            this.label_GainTitle.Size = new System.Drawing.Size(96, 13);
            this.label_GainTitle.TabIndex = 8;
            this.label_GainTitle.Text = "Increase weight:";
            // 
            // label_Gain
            // 
            this.label_Gain.AutoSize = true;
            this.label_Gain.Location = new System.Drawing.Point(110, 120);
            this.label_Gain.Name = "label_Gain";
            this.label_Gain.Size = new System.Drawing.Size(35, 13);
            this.label_Gain.TabIndex = 9;
            // 
            // Diet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 155);
            this.Controls.Add(this.label_Gain);
            this.Controls.Add(this.label_GainTitle);
            this.Controls.Add(this.label_Keep);
            this.Controls.Add(this.label_KeepTitle);
            this.Controls.Add(this.label_Lose);
            this.Controls.Add(this.label_LoseTitle);
            this.Controls.Add(this.comboBox_Activity);
            this.Controls.Add(this.label_Activity);
            this.Controls.Add(this.label_Profile);
            this.Controls.Add(this.label_CurrentProfile);
            this.Name = "Diet";
            this.Text = "Diet";
            this.Load += new System.EventHandler(this.Diet_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_CurrentProfile;
        private System.Windows.Forms.Label label_Profile;
        private System.Windows.Forms.Label label_Activity;
        private System.Windows.Forms.ComboBox comboBox_Activity;
        private System.Windows.Forms.Label label_LoseTitle;
        private System.Windows.Forms.Label label_Lose;
        private System.Windows.Forms.Label label_KeepTitle;
        private System.Windows.Forms.Label label_Keep;
        private System.Windows.Forms.Label label_GainTitle;
        private System.Windows.Forms.Label label_Gain;
    }
}
