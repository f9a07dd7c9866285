using System;
using System.IO;
using System.Windows.Forms;

using System.Data.SQLite;

/*
 * Start of the program: makes sure the Profiles table exists, then runs the main screen.
 */
namespace Lifestyle
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            CreateProfilesTable();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainSelection());
        }

        //Creates the Profiles table in Lifestyle.sqlite (in the current folder) when it is missing
        public static void CreateProfilesTable()
        {
            // The schema file ships beside the program.
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Profiles.sql"));

            using (SQLiteConnection myConn = new SQLiteConnection("Data Source=Lifestyle.sqlite"))
            {
                myConn.Open();
                new SQLiteCommand(schema, myConn).ExecuteNonQuery();
            }
        }
    }
}
