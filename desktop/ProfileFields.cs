using System;
using System.Windows.Forms;

using System.Data.SQLite;

/*
 * The fields of a profile besides its name (weight, height, age, gender),
 * shared by the New Profile and Modify Profile screens.
 */
namespace Lifestyle
{
    public partial class ProfileFields : UserControl
    {
        public ProfileFields()
        {
            InitializeComponent();
            comboBox_Gender.SelectedIndex = 0; //Male, as the main screen's default
        }

        //Shows a row read from the Profiles table
        public void Fill(SQLiteDataReader myRed)
        {
            textBox_Weight.Text = myRed["Weight"].ToString();
            textBox_HeightFt.Text = myRed["Height_Ft"].ToString();
            textBox_HeightIn.Text = myRed["Height_In"].ToString();
            textBox_Age.Text = myRed["Age"].ToString();
            comboBox_Gender.Text = (string)myRed["Gender"];
        }

        //Runs sql (an INSERT or UPDATE of Profiles) with @name and the fields as parameters.
        //Returns false, saving nothing, when the name is empty or a field is not a number above 0.
        public bool Save(SQLiteConnection myConn, string sql, string name)
        {
            double weight;
            long heightFt, heightIn, age;
            if (name == "" || !double.TryParse(textBox_Weight.Text, out weight) || weight <= 0
                || !long.TryParse(textBox_HeightFt.Text, out heightFt) || !long.TryParse(textBox_HeightIn.Text, out heightIn)
                || heightFt < 0 || heightIn < 0 || heightFt * 12 + heightIn <= 0
                || !long.TryParse(textBox_Age.Text, out age) || age <= 0)
            {
                MessageBox.Show("Enter a name, and numbers for the weight, height and age!", "Error");
                return false;
            }

            try
            {
                myConn.Open();
                SQLiteCommand myCmd = new SQLiteCommand(sql, myConn);
                myCmd.Parameters.AddWithValue("@name", name);
                myCmd.Parameters.AddWithValue("@weight", weight);
                myCmd.Parameters.AddWithValue("@heightFt", heightFt);
                myCmd.Parameters.AddWithValue("@heightIn", heightIn);
                myCmd.Parameters.AddWithValue("@age", age);
                myCmd.Parameters.AddWithValue("@gender", comboBox_Gender.Text);
                myCmd.ExecuteNonQuery();
                return true;
            }
            catch
            {
                MessageBox.Show("No DB access detected.");
                return false;
            }
            finally
            {
                myConn.Close();
            }
        }
    }
}
