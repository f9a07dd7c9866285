using System;
using System.Windows.Forms;

using System.Data.SQLite;

/*
 * Shows the loaded profile's daily calories to lose, keep or gain weight,
 * for the chosen daily activity (Mifflin-St Jeor).
 */
namespace Lifestyle
{
    public partial class Diet : Form
    {
        //Profile loaded on the main screen
        public Profile loadedProfile;

        //Connection handed by the main screen; these figures need no query
        public SQLiteConnection myConn;

        //Activity factors, in the order of comboBox_Activity's items: few, very few, medium, hard
        static readonly double[] factors = { 1.2, 1.1, 1.3, 1.4 };

        public Diet()
        {
            InitializeComponent();
        }

        private void Diet_Load(object sender, EventArgs e)
        {
            label_Profile.Text = loadedProfile.Name;
            comboBox_Activity.SelectedIndex = 0;
        }

        private void comboBox_Activity_SelectedIndexChanged(object sender, EventArgs e)
        {
            double bmr = 10 * loadedProfile.WeightKg + 6.25 * loadedProfile.HeightCm - 5 * loadedProfile.Age
                + (loadedProfile.IsMale ? 5 : -161);
            double keep = bmr * factors[comboBox_Activity.SelectedIndex];

            label_Lose.Text = (keep - 298.65).ToString("0.##") + " kcal";
            label_Keep.Text = keep.ToString("0.##") + " kcal";
            label_Gain.Text = (keep + 298.65).ToString("0.##") + " kcal";
        }
    }
}
