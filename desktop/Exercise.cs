using System;
using System.Windows.Forms;

/*
 * Shows the calories the loaded profile burns in the chosen activity for the given minutes.
 */
namespace Lifestyle
{
    public partial class Exercise : Form
    {
        //Profile loaded on the main screen
        public Profile loadedProfile;

        //kcal per minute per kg, in the order of comboBox_Activity's items
        static readonly double[] factors = { 0.083, 0.134, 0.16, 0.162, 0.134, 0.17, 0.1, 0.164 };

        public Exercise()
        {
            InitializeComponent();
        }

        private void Exercise_Load(object sender, EventArgs e)
        {
            label_Profile.Text = loadedProfile.Name;
            comboBox_Activity.SelectedIndex = 0;
        }

        private void button_Calculate_Click(object sender, EventArgs e)
        {
            double minutes;
            if (!double.TryParse(textBox_Minutes.Text, out minutes) || minutes <= 0)
            {
                MessageBox.Show("Enter the minutes as a number above 0!", "Error");
                return;
            }

            double kcal = minutes * factors[comboBox_Activity.SelectedIndex] * loadedProfile.WeightKg;
            label_Calories.Text = kcal.ToString("0.##") + " kcal";
        }
    }
}
