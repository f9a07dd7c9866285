namespace Lifestyle
{
    partial class Exercise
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
            this.label_Minutes = new System.Windows.Forms.Label();
            this.textBox_Minutes = new System.Windows.Forms.TextBox();
            this.button_Calculate = new System.Windows.Forms.Button();
            this.label_CaloriesTitle = new System.Windows.Forms.Label();
            this.label_Calories = new System.Windows.Forms.Label();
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
            this.label_Activity.Size = new System.Drawing.Size(54, 13);
            this.label_Activity.TabIndex = 2;
            this.label_Activity.Text = "Activity:";
            // 
            // comboBox_Activity
            // 
            this.comboBox_Activity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Activity.FormattingEnabled = true;
            this.comboBox_Activity.Items.AddRange(new object[] {
            "Walking",
            "Running",
            "Cycling",
            "Swimming",
            "Squat",
            "Weight lifting",
            "Morning exercise",
            "Skipping"});
            this.comboBox_Activity.Location = new System.Drawing.Point(110, 37);
            this.comboBox_Activity.Name = "comboBox_Activity";
            this.comboBox_Activity.Size = new System.Drawing.Size(121, 21);
            this.comboBox_Activity.TabIndex = 3;
            // 
            // label_Minutes
            // 
            this.label_Minutes.AutoSize = true;
            this.label_Minutes.Location = new System.Drawing.Point(12, 67);
            this.label_Minutes.Name = "label_Minutes";
            this.label_Minutes.Size = new System.Drawing.Size(48, 13);
            this.label_Minutes.TabIndex = 4;
            this.label_Minutes.Text = "Minutes:";
            // 
            // textBox_Minutes
            // 
            this.textBox_Minutes.Location = new System.Drawing.Point(110, 64);
            this.textBox_Minutes.Name = "textBox_Minutes";
            this.textBox_Minutes.Size = new System.Drawing.Size(121, 20);
            this.textBox_Minutes.TabIndex = 5;
            // 
            // button_Calculate
            // 
            this.button_Calculate.Location = new System.Drawing.Point(110, 90);
            this.button_Calculate.Name = "button_Calculate";
            this.button_Calculate.Size = new System.Drawing.Size(75, 23);
            this.button_Calculate.TabIndex = 6;
            this.button_Calculate.Text = "Calculate";
            this.button_Calculate.UseVisualStyleBackColor = true;
            this.button_Calculate.Click += new System.EventHandler(this.button_Calculate_Click);
            // 
            // label_CaloriesTitle
            // 
            this.label_CaloriesTitle.AutoSize = true;
            this.label_CaloriesTitle.Location = new System.Drawing.Point(12, 125);
            this.label_CaloriesTitle.Name = "label_CaloriesTitle";
            this.label_CaloriesTitle.Size = new System.Drawing.Size(42, 13);
            this.label_CaloriesTitle.TabIndex = 7;
            this.label_CaloriesTitle.Text = "Burned:";
            // 
            // label_Calories
            // 
            this.label_Calories.AutoSize = true;
            this.label_Calories.Location = new System.Drawing.Point(110, 125);
            this.label_Calories.Name = "label_Calories";
            this.label_Calories.Size = new System.Drawing.Size(35, 13);
            this.label_Calories.TabIndex = 8;
            // 
            // Exercise
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 160);
            this.Controls.Add(this.label_Calories);
            this.Controls.Add(this.label_CaloriesTitle);
            this.Controls.Add(this.button_Calculate);
            this.Controls.Add(this.textBox_Minutes);
            this.Controls.Add(this.label_Minutes);
            this.Controls.Add(this.comboBox_Activity);
            this.Controls.Add(this.label_Activity);
            this.Controls.Add(this.label_Profile);
            this.Controls.Add(this.label_CurrentProfile);
            this.Name = "Exercise";
            this.Text = "Exercise";
            this.Load += new System.EventHandler(this.Exercise_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_CurrentProfile;
        private System.Windows.Forms.Label label_Profile;
        private System.Windows.Forms.Label label_Activity;
        private System.Windows.Forms.ComboBox comboBox_Activity;
        private System.Windows.Forms.Label label_Minutes;
        private System.Windows.Forms.TextBox textBox_Minutes;
        private System.Windows.Forms.Button button_Calculate;
        private System.Windows.Forms.Label label_CaloriesTitle;
        private System.Windows.Forms.Label label_Calories;
    }
}
