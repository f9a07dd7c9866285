namespace Lifestyle
{
    partial class ProfileFields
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Weight = new System.Windows.Forms.Label();
            this.textBox_Weight = new System.Windows.Forms.TextBox();
            this.label_HeightFt = new System.Windows.Forms.Label();
            this.textBox_HeightFt = new System.Windows.Forms.TextBox();
            this.label_HeightIn = new System.Windows.Forms.Label();
            this.textBox_HeightIn = new System.Windows.Forms.TextBox();
            this.label_Age = new System.Windows.Forms.Label();
            this.textBox_Age = new System.Windows.Forms.TextBox();
            this.label_Gender = new System.Windows.Forms.Label();
            this.comboBox_Gender = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label_Weight
            // 
            this.label_Weight.AutoSize = true;
            this.label_Weight.Location = new System.Drawing.Point(3, 6);
            this.label_Weight.Name = "label_Weight";
            this.label_Weight.Size = new System.Drawing.Size(65, 13);
            this.label_Weight.TabIndex = 0;
            this.label_Weight.Text = "Weight (lb):";
            // 
            // textBox_Weight
            // 
            this.textBox_Weight.Location = new System.Drawing.Point(80, 3);
            this.textBox_Weight.Name = "textBox_Weight";
            this.textBox_Weight.Size = new System.Drawing.Size(100, 20);
            this.textBox_Weight.TabIndex = 1;
            // 
            // label_HeightFt
            // 
            this.label_HeightFt.AutoSize = true;
            this.label_HeightFt.Location = new System.Drawing.Point(3, 32);
            this.label_HeightFt.Name = "label_HeightFt";
            this.label_HeightFt.Size = new System.Drawing.Size(65, 13);
            this.label_HeightFt.TabIndex = 2;
            this.label_HeightFt.Text = "Height (ft):";
            // 
            // textBox_HeightFt
            // 
            this.textBox_HeightFt.Location = new System.Drawing.Point(80, 29);
            this.textBox_HeightFt.Name = "textBox_HeightFt";
            this.textBox_HeightFt.Size = new System.Drawing.Size(100, 20);
            this.textBox_HeightFt.TabIndex = 3;
            // 
            // label_HeightIn
            // 
            this.label_HeightIn.AutoSize = true;
            this.label_HeightIn.Location = new System.Drawing.Point(3, 58);
            this.label_HeightIn.Name = "label_HeightIn";
            this.label_HeightIn.Size = new System.Drawing.Size(65, 13);
            this.label_HeightIn.TabIndex = 4;
            this.label_HeightIn.Text = "Height (in):";
            // 
            // textBox_HeightIn
            // 
            this.textBox_HeightIn.Location = new System.Drawing.Point(80, 55);
            this.textBox_HeightIn.Name = "textBox_HeightIn";
            this.textBox_HeightIn.Size = new System.Drawing.Size(100, 20);
            this.textBox_HeightIn.TabIndex = 5;
            // 
            // label_Age
            // 
            this.label_Age.AutoSize = true;
            this.label_Age.Location = new System.Drawing.Point(3, 84);
            this.label_Age.Name = "label_Age";
            this.label_Age.Size = new System.Drawing.Size(65, 13);
            this.label_Age.TabIndex = 6;
            this.label_Age.Text = "Age:";
            // 
            // textBox_Age
            // 
            this.textBox_Age.Location = new System.Drawing.Point(80, 81);
            this.textBox_Age.Name = "textBox_Age";
            this.textBox_Age.Size = new System.Drawing.Size(100, 20);
            this.textBox_Age.TabIndex = 7;
            // 
            // label_Gender
            // 
            this.label_Gender.AutoSize = true;
            this.label_Gender.Location = new System.Drawing.Point(3, 110);
            this.label_Gender.Name = "label_Gender";
            this.label_Gender.Size = new System.Drawing.Size(65, 13);
            this.label_Gender.TabIndex = 8;
            this.label_Gender.Text = "Gender:";
            // 
            // comboBox_Gender
            // 
            this.comboBox_Gender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Gender.FormattingEnabled = true;
            this.comboBox_Gender.Items.AddRange(new object[] {
            "Male",
            "Female"});
            this.comboBox_Gender.Location = new System.Drawing.Point(80, 107);
            this.comboBox_Gender.Name = "comboBox_Gender";
            this.comboBox_Gender.Size = new System.Drawing.Size(100, 20);
            this.comboBox_Gender.TabIndex = 9;
            // 
            // ProfileFields
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.textBox_Weight);
            this.Controls.Add(this.label_Weight);
            this.Controls.Add(this.textBox_HeightFt);
            this.Controls.Add(this.label_HeightFt);
            this.Controls.Add(this.textBox_HeightIn);
            this.Controls.Add(this.label_HeightIn);
            this.Controls.Add(this.textBox_Age);
            this.Controls.Add(this.label_Age);
            this.Controls.Add(this.comboBox_Gender);
            this.Controls.Add(this.label_Gender);
            this.Name = "ProfileFields";
            this.Size = new System.Drawing.Size(185, 140);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_Weight;
        private System.Windows.Forms.TextBox textBox_Weight;
        private System.Windows.Forms.Label label_HeightFt;
        private System.Windows.Forms.TextBox textBox_HeightFt;
        private System.Windows.Forms.Label label_HeightIn;
        private System.Windows.Forms.TextBox textBox_HeightIn;
        private System.Windows.Forms.Label label_Age;
        private System.Windows.Forms.TextBox textBox_Age;
        private System.Windows.Forms.Label label_Gender;
        private System.Windows.Forms.ComboBox comboBox_Gender;
    }
}
