using System;
using System.Windows.Forms;

using System.Data.SQLite;

/*
 * Shows the loaded profile's body mass index (BMI), its band and the ideal weight.
 */
namespace Lifestyle
{
    public partial class General : Form
    {
        //Profile loaded on the main screen
        public Profile loadedProfile;

        //Connection handed by the main screen; these figures need no query
        public SQLiteConnection myConn;

        //BMI bands, each starting at its lower bound (below 15 is the first band)
        static readonly double[] bandStarts = { 15, 16, 18.5, 24.9, 29.9, 34.9, 39.9 };
        static readonly string[] bands = { "Underweight Extremely", "Very Underweight", "Underweight", "Normal Weight",
            "Overweight", "Light Obesity", "Average Obesity", "Extreme Obesity" };

        public General()
        {
            InitializeComponent();
        }

        private void General_Load(object sender, EventArgs e)
        {
            double cm = loadedProfile.HeightCm;
            double bmi = loadedProfile.WeightKg / Math.Pow(cm / 100, 2);
            double ideal = loadedProfile.IsMale ? (cm - 80) * 0.7 : (cm - 70) * 0.6; //kg

            int band = 0;
            while (band < bandStarts.Length && bmi >= bandStarts[band]) { band++; }

            label_Profile.Text = loadedProfile.Name;
            label_BMI.Text = bmi.ToString("0.##");
            label_Band.Text = bands[band];
            label_IdealWeight.Text = ideal.ToString("0.##") + " kg (" + (ideal / 0.45359237).ToString("0.##") + " lb)";
        }
    }
}
