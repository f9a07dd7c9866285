using System;
using System.Windows.Forms;

using System.Data.SQLite;

/*
 * Screen to enter and store a new profile.
 */
namespace Lifestyle
{
    public partial class NewProfile : Form
    {
        //Connection handed by the main screen, opened and closed around the query
        public SQLiteConnection myConn;

        public NewProfile()
        {
            InitializeComponent();
        }

        //Stores the profile, then closes; the main screen's list shows it on its next click
        private void button_Save_Click(object sender, EventArgs e)
        {
            if (profileFields.Save(myConn, "INSERT INTO Profiles (Name, Weight, Height_Ft, Height_In, Age, Gender) VALUES (@name, @weight, @heightFt, @heightIn, @age, @gender)", textBox_Name.Text.Trim()))
            {
                Close();
            }
        }
    }
}
