using System;
using System.Windows.Forms;

using System.Data.SQLite;

/*
 * Screen to choose a stored profile and change its fields.
 */
namespace Lifestyle
{
    public partial class ModifyProfile : Form
    {
        //Connect to SQLite Database
        SQLiteConnection myConn = new SQLiteConnection("Data Source=Lifestyle.sqlite");

        public ModifyProfile()
        {
            InitializeComponent();
        }

        //Lists the stored profiles
        private void ModifyProfile_Load(object sender, EventArgs e)
        {
            Query("SELECT Name FROM Profiles", myRed => comboBox_Profiles.Items.Add(myRed["Name"]));
        }

        //Shows the chosen profile's fields
        private void comboBox_Profiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            Query("SELECT * FROM Profiles WHERE Name=@name", profileFields.Fill);
        }

        //Stores the changed fields, then closes
        private void button_Save_Click(object sender, EventArgs e)
        {
            if (profileFields.Save(myConn, "UPDATE Profiles SET Weight=@weight, Height_Ft=@heightFt, Height_In=@heightIn, Age=@age, Gender=@gender WHERE Name=@name", comboBox_Profiles.Text))
            {
                Close();
            }
        }

        //Runs sql (with the chosen name as @name) and hands each row read to onRow
        private void Query(string sql, Action<SQLiteDataReader> onRow)
        {
            try
            {
                myConn.Open();
                SQLiteCommand myCmd = new SQLiteCommand(sql, myConn);
                myCmd.Parameters.AddWithValue("@name", comboBox_Profiles.Text);
                using (SQLiteDataReader myRed = myCmd.ExecuteReader())
                {
                    while (myRed.Read())
                    {
                        onRow(myRed);
                    }
                }
            }
            catch
            {
                MessageBox.Show("No DB access detected.");
            }
            finally
            {
                myConn.Close();
            }
        }
    }
}
