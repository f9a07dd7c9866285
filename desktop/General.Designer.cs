namespace Lifestyle
{
    partial class General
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
            this.label_BMITitle = new System.Windows.Forms.Label();
            this.label_BMI = new System.Windows.Forms.Label();
            this.label_BandTitle = new System.Windows.Forms.Label();
            this.label_Band = new System.Windows.Forms.Label();
            this.label_IdealWeightTitle = new System.Windows.Forms.Label();
            this.label_IdealWeight = new System.Windows.Forms.Label();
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
            // label_BMITitle
            // 
            this.label_BMITitle.AutoSize = true;
            this.label_BMITitle.Location = new System.Drawing.Point(12, 40);
            this.label_BMITitle.Name = "label_BMITitle";
            this.label_BMITitle.Size = new System.Drawing.Size(35, 13);
            this.label_BMITitle.TabIndex = 2;
            this.label_BMITitle.Text = "BMI:";
            // 
            // label_BMI
            // 
            this.label_BMI.AutoSize = true;
            this.label_BMI.Location = new System.Drawing.Point(110, 40);
            this.label_BMI.Name = "label_BMI";
            this.label_BMI.Size = new System.Drawing.Size(35, 13);
            this.label_BMI.TabIndex = 3;
            // 
            // label_BandTitle
            // 
            this.label_BandTitle.AutoSize = true;
            this.label_BandTitle.Location = new System.Drawing.Point(12, 65);
            this.label_BandTitle.Name = "label_BandTitle";
            this.label_BandTitle.Size = new System.Drawing.Size(35, 13);
            this.label_BandTitle.TabIndex = 4;
            this.label_BandTitle.Text = "Band:";
            // 
            // label_Band
            // 
            this.label_Band.AutoSize = true;
            this.label_Band.Location = new System.Drawing.Point(110, 65);
            this.label_Band.Name = "label_Band";
            this.label_Band.Size = new System.Drawing.Size(35, 13);
            this.label_Band.TabIndex = 5;
            // 
            // label_IdealWeightTitle
            // 
            this.label_IdealWeightTitle.AutoSize = true;
            this.label_IdealWeightTitle.Location = new System.Drawing.Point(12, 90);
            this.label_IdealWeightTitle.Name = "label_IdealWeightTitle";
            this.label_IdealWeightTitle.Size = new System.Drawing.Size(78, 13);
            this.label_IdealWeightTitle.TabIndex = 6;
            this.label_IdealWeightTitle.Text = "Ideal weight:";
            // 
            // label_IdealWeight
            // 
            this.label_IdealWeight.AutoSize = true;
            this.label_IdealWeight.Location = new System.Drawing.Point(110, 90);
            this.label_IdealWeight.Name = "label_IdealWeight";
            this.label_IdealWeight.Size = new System.Drawing.Size(35, 13);
            this.label_IdealWeight.TabIndex = 7;
            // 
            // General
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 125);
            this.Controls.Add(this.label_IdealWeight);
            this.Controls.Add(this.label_IdealWeightTitle);
            this.Controls.Add(this.label_Band);
            this.Controls.Add(this.label_BandTitle);
            this.Controls.Add(this.label_BMI);
            this.Controls.Add(this.label_BMITitle);
            this.Controls.Add(this.label_Profile);
            this.Controls.Add(this.label_CurrentProfile);
            this.Name = "General";
            this.Text = "General";
            this.Load += new System.EventHandler(this.General_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_CurrentProfile;
        private System.Windows.Forms.Label label_Profile;
        private System.Windows.Forms.Label label_BMITitle;
        private System.Windows.Forms.Label label_BMI;
        private System.Windows.Forms.Label label_BandTitle;
        private System.Windows.Forms.Label label_Band;
        private System.Windows.Forms.Label label_IdealWeightTitle;
        private System.Windows.Forms.Label label_IdealWeight;
    }
}
