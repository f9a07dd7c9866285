using System;
using System.Linq;
using System.Windows.Forms;

using System.Data.SQLite;

/*
 * This is the main/master screen of the program.
 * Profiles are loaded here, and the other screens are opened from here.
 */
namespace Lifestyle
{
    public partial class MainSelection : Form
    {
        //Hold the profile object that is loaded
        private Profile lProfile = null;

        //Connect to SQLite Database
        SQLiteConnection myConn = new SQLiteConnection("Data Source=Lifestyle.sqlite");

        int count = 0; //Used for fade-in at start of program

        public MainSelection()
        {
            InitializeComponent();           
        }

        private void MainSelection_Load(object sender, EventArgs e)
        {
            splashScreen ss = new splashScreen();
            ss.Show();
            
            // The timer only starts after the splash screen is shown, so the splash covers the
            // hidden-window period.
            timer.Start();
        }

        //Opens the New Profile form
        private void button_NewProfile_Click(object sender, EventArgs e)
        {
            NewProfile npInst = new NewProfile();
            // The child form gets this same connection object. Each handler here opens and closes
            // it around its own query.
            npInst.myConn = myConn;
            npInst.Show();
        }

        //Closes the Main form
        private void button_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        //Opens the Diet form
        private void button_Diet_Click(object sender, EventArgs e)
        {
            // The Diet, Exercise and General screens all need a loaded profile, so each one is
            // refused until Load Profile has succeeded.
            if (lProfile == null)//Check for null
            {
                MessageBox.Show("You must first load a profile!", "Error");
            }
            else
            {
                Diet dInst = new Diet();
                dInst.loadedProfile = lProfile;
                dInst.myConn = myConn;
                dInst.Show();
            }
        }

        //Opens the Exercise form
        private void button_Exercise_Click(object sender, EventArgs e)
        {
            if (lProfile == null) //Check for null
            {
                MessageBox.Show("You must first load a profile!", "Error");
            }
            else
            {
                Exercise exInst = new Exercise();
                exInst.loadedProfile = lProfile;
                exInst.Show();
            }
        }

        //Opens the General form
        private void button_General_Click(object sender, EventArgs e)
        {
            if (lProfile == null) //Check for null
            {
                MessageBox.Show("You must first load a profile!", "Error");
            }
            else
            {
                General gInst = new General();
                gInst.loadedProfile = lProfile;
                gInst.myConn = myConn;
                gInst.Show();
            }
        }

        //Loads profile and adjusts data for current user/profile
        private void button_LoadProfile_Click(object sender, EventArgs e)
        {
            //Temp variables to load into.
            string name = null;
            double weight = 180;

            long heightFt = 6;
            long heightIn = 0;

            long age = 18;
            string gender  = "Male";

            //Fetch data from SQLite
            try
            {
                myConn.Open();
                SQLiteCommand myCmd = new SQLiteCommand("SELECT * FROM Profiles WHERE Name=@name", myConn);
                // Passed as a parameter so the profile name is never spliced into the SQL text.
                myCmd.Parameters.AddWithValue("@name", comboBox_Profiles.Text);

                //Read from SQLite Database
                SQLiteDataReader myRed = myCmd.ExecuteReader();
                while (myRed.Read())
                {
                    // Only the last matching row survives if several profiles share a name; the
                    // defaults above are never used because a profile is built only when a row set
                    // the name.
                    name = (string)myRed["Name"];
                    // SQLite returns REAL columns as double and INTEGER columns as long, so these
                    // casts fail if a column holds another type. The catch below then reports it
                    // as a missing database.
                    weight = (double)myRed["Weight"];

                    heightFt = (long)myRed["Height_Ft"];
                    heightIn = (long)myRed["Height_In"];

                    age = (long)myRed["Age"];
                    gender = (string)myRed["Gender"];
                }

                myConn.Close();

                // A null name means no row matched the selected text, so the previous profile
                // stays loaded.
                if (name != null)
                {
                    lProfile = new Profile(name, weight, heightFt, heightIn, age, gender);
                    // Shows the selected text, which matched the Name column exactly.
                    label_Profile.Text = comboBox_Profiles.Text;                    
                }
                else
                {
                    MessageBox.Show("Invalid profile!", "Error");
                }
            }
            catch
            {
                myConn.Close();
                MessageBox.Show("No DB access detected.");
            }
           
        }

        //Does nothing
        private void comboBox_Profiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        //Function to updates the combo box
        private void comboBox_Profiles_Click(object sender, EventArgs e)
        {
            // Reloading on each click makes profiles added by the New Profile screen appear
            // without restarting.
            updateCombo();
        }

        private bool updateCombo()
        {
            bool retVal = false;
            try
            {
                // Cleared first because this runs on every click, so rebuilding without clearing
                // would repeat every name.
                comboBox_Profiles.Items.Clear(); //Destroy previous items

                //Fetch data from SQLite
                myConn.Open();
                SQLiteCommand myCmd2 = new SQLiteCommand("SELECT * FROM Profiles", myConn);

                //Read from SQLite Database
                SQLiteDataReader myRed2 = myCmd2.ExecuteReader();
                while (myRed2.Read())
                {
                    comboBox_Profiles.Items.Add(myRed2["Name"]);
                }

                myConn.Close();
            }
            catch
            {
                myConn.Close();
                MessageBox.Show("No DB access detected.");
            }

            return retVal;
        }

        //Opens the Modify Profile form
        private void btnMod_Click(object sender, EventArgs e)
        {            
            ModifyProfile mInst = new ModifyProfile();
            mInst.Show();
        }

        //Used for fade-in at start of program
        private void timer_Tick(object sender, EventArgs e)
        {
            // Interval is 1000 ms and the designer sets Opacity to 0, so the window stays
            // invisible for seven ticks and appears at once on the eighth, about 8 seconds after
            // load, while the splash screen shows.
            if (count < 7) { count++; }
            else
            {
                this.Opacity = 1;
                timer.Stop();
            }
        }
    }
}
