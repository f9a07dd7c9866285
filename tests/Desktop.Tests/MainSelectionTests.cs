/*
 * Runs the desktop Lifestyle program's main window, MainSelection, and the forms it opens as a
 * user would, and checks what they show and store. xUnit makes a new instance per test, so each
 * test gets its own random temporary folder as current directory, a fresh Profiles table and a
 * shown main window, all undone by Dispose. Tests find controls by name, write rows through Sql
 * and read message boxes through a timer that closes them.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lifestyle;
using Xunit;

// Each test drives the main screen's buttons, with Lifestyle.sqlite in a fresh folder.
public class MainSelectionTests : IDisposable
{
    /// <summary>
    /// Reaches non-public instance members: the protected Control.OnClick and the message box's
    /// private text field.
    /// </summary>
    const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
    readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    readonly string oldDir = Environment.CurrentDirectory;
    readonly MainSelection main = new MainSelection();

    public MainSelectionTests()
    {
        Directory.CreateDirectory(dir);
        Environment.CurrentDirectory = dir; // the program's connection string is relative
        // Runs after the directory change, so the table goes into this test's own
        // Lifestyle.sqlite.
        Program.CreateProfilesTable();
        main.Show();
    }

    public void Dispose()
    {
        // ToList copies the forms first, because disposing one removes it from OpenForms while the
        // list is being walked.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        Environment.CurrentDirectory = oldDir;
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Searches nested controls too; Single throws when the name matches none or several, so a
    /// renamed or duplicated control fails the test at once.
    /// </summary>
    static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true).Single();
    static string Text(Control c, string name) => Find<Control>(c, name).Text;
    static F Open<F>() where F : Form => Application.OpenForms.OfType<F>().Single();

    static void Set(Control c, params string[] namesAndTexts)
    {
        // Takes name and text in pairs; an odd count throws IndexOutOfRangeException for the last
        // name.
        for (int i = 0; i < namesAndTexts.Length; i += 2) Find<Control>(c, namesAndTexts[i]).Text = namesAndTexts[i + 1];
    }

    static void Click(Control c, string button)
    {
        Find<Button>(c, button).PerformClick();
        // DoEvents handles the messages the click left queued before the test goes on.
        Application.DoEvents();
    }

    // Clicks; a timer ticking in the message box's modal loop reads the box's text and closes it.
    static string Message(Control c, string button) => Message(() => Click(c, button));

    /// <summary>
    /// The timer ticks on the UI thread, so its ticks come through the modal loop of any message
    /// box act shows; if no box appears the result stays null, which the tests read as no message.
    /// </summary>
    static string Message(Action act)
    {
        string text = null;
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                // Finds the box by its type name and then reads the shown text from its private
                // field msgbox_text by reflection.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                text = (string)box.GetType().GetField("msgbox_text", Hidden).GetValue(box);
                box.Close();
            };
            timer.Start();
            act();
        }
        return text;
    }

    static object Sql(string sql)
    {
        using (var conn = new SQLiteConnection("Data Source=Lifestyle.sqlite"))
        {
            conn.Open();
            // Each call opens its own connection; ExecuteScalar gives the first column of the
            // first row, or null when nothing comes back, so this serves both changes and
            // one-value reads.
            return new SQLiteCommand(sql, conn).ExecuteScalar();
        }
    }

    /// <summary>
    /// Joins the first row's columns with '|'; a weight entered as 132 reads back as 132.0, so the
    /// Weight column holds a real number.
    /// </summary>
    static string Row() => (string)Sql("SELECT Name||'|'||Weight||'|'||Height_Ft||'|'||Height_In||'|'||Age||'|'||Gender FROM Profiles");

    ComboBox Profiles => Find<ComboBox>(main, "comboBox_Profiles");

    // The main screen refills its list when the list is clicked.
    void ClickList() => typeof(Control).GetMethod("OnClick", Hidden).Invoke(Profiles, new object[] { EventArgs.Empty });

    void LoadSam()
    {
        Sql("INSERT INTO Profiles VALUES ('Sam', 154, 5, 9, 30, 'Male')"); // 69.85 kg, 175.26 cm
        ClickList();
        Profiles.Text = "Sam";
        Click(main, "button_LoadProfile");
    }

    [Fact]
    public void NewProfile_SaveStoresTheRowAndTheListShowsIt()
    {
        Click(main, "button_NewProfile");
        NewProfile form = Open<NewProfile>();
        Set(form, "textBox_Name", "Ann", "textBox_Weight", "132", "textBox_HeightFt", "5", "textBox_HeightIn", "5",
            "textBox_Age", "25", "comboBox_Gender", "Female");
        Click(form, "button_Save");

        Assert.Equal("Ann|132.0|5|5|25|Female", Row());
        Assert.True(form.IsDisposed);
        ClickList();
        // The list holds only the stored names, here just Ann.
        Assert.Equal(new object[] { "Ann" }, Profiles.Items.Cast<object>());
    }

    [Fact]
    public void LoadProfile_ShowsTheLoadedName()
    {
        LoadSam();
        Assert.Equal("Sam", Text(main, "label_Profile"));
    }

    [Fact]
    public void LoadProfile_NameNotStored_SaysInvalid()
    {
        // The name is put in the list without a table row, so only the load query can find it
        // missing.
        Profiles.Items.Add("Nobody");
        Profiles.Text = "Nobody";
        Assert.Equal("Invalid profile!", Message(main, "button_LoadProfile"));
        Assert.Equal("NONE", Text(main, "label_Profile"));
    }

    // A failed query (no Profiles table) closes the shared connection, so the next one still works.
    [Fact]
    public void FailedQuery_LeavesTheDatabaseUsable()
    {
        // The load path fails first and shows its message; once the table is back the list refills
        // with no message. The list path is then broken and restored the same way, and at the end
        // a load still works.
        Sql("DROP TABLE Profiles");
        Profiles.Text = "Sam";
        Assert.Equal("No DB access detected.", Message(main, "button_LoadProfile"));
        Program.CreateProfilesTable();
        Sql("INSERT INTO Profiles VALUES ('Sam', 154, 5, 9, 30, 'Male')");
        Assert.Null(Message(ClickList));

        Sql("DROP TABLE Profiles");
        Assert.Equal("No DB access detected.", Message(ClickList));
        Program.CreateProfilesTable();
        Sql("INSERT INTO Profiles VALUES ('Sam', 154, 5, 9, 30, 'Male')");
        Assert.Null(Message(ClickList));
        Profiles.Text = "Sam";
        Assert.Null(Message(main, "button_LoadProfile"));
        Assert.Equal("Sam", Text(main, "label_Profile"));
    }

    [Fact]
    public void Modify_SaveUpdatesTheChosenRow()
    {
        Sql("INSERT INTO Profiles VALUES ('Sam', 154, 5, 9, 30, 'Male')");
        Click(main, "btnMod");
        ModifyProfile form = Open<ModifyProfile>();
        Set(form, "comboBox_Profiles", "Sam");
        Assert.Equal("154", Text(form, "textBox_Weight"));
        Set(form, "textBox_Weight", "160", "textBox_HeightIn", "10", "textBox_Age", "31", "comboBox_Gender", "Female");
        Click(form, "button_Save");

        Assert.Equal("Sam|160.0|5|10|31|Female", Row());
    }

    [Fact]
    public void Diet_ShowsCaloriesToLoseKeepAndGain()
    {
        LoadSam();
        Click(main, "button_Diet");
        Diet form = Open<Diet>();
        Set(form, "comboBox_Activity", "Medium");

        Assert.Equal("Sam", Text(form, "label_Profile"));
        // Lose and gain sit 298.65 kcal below and above keep: 2143.58 − 298.65 = 1844.93 and
        // 2143.58 + 298.65 = 2442.23.
        Assert.Equal("1844.93 kcal", Text(form, "label_Lose"));
        Assert.Equal("2143.58 kcal", Text(form, "label_Keep"));
        Assert.Equal("2442.23 kcal", Text(form, "label_Gain"));
    }

    [Fact]
    public void Exercise_ShowsCaloriesBurned()
    {
        LoadSam();
        Click(main, "button_Exercise");
        Exercise form = Open<Exercise>();
        Set(form, "comboBox_Activity", "Skipping", "textBox_Minutes", "30");
        Click(form, "button_Calculate");

        Assert.Equal("343.68 kcal", Text(form, "label_Calories"));
    }

    [Fact]
    public void General_ShowsBmiBandAndIdealWeight()
    {
        LoadSam();
        Click(main, "button_General");
        General form = Open<General>();

        // 22.74 equals 69.85 kg divided by 1.7526 m squared, that is 69.85 / 3.0716.
        Assert.Equal("22.74", Text(form, "label_BMI"));
        Assert.Equal("Normal Weight", Text(form, "label_Band"));
        Assert.Equal("66.68 kg (147.01 lb)", Text(form, "label_IdealWeight"));
    }

    [Fact]
    public void Exercise_WithoutLoadedProfile_IsRefused()
    {
        Assert.Equal("You must first load a profile!", Message(main, "button_Exercise"));
        // The refusal comes before the Exercise form would open.
        Assert.Empty(Application.OpenForms.OfType<Exercise>());
    }
}
