/*
 * Shows one month of daily activity as a bar chart of calories per day, or a localized no-record
 * message in its place. The constructor builds the view and reads the language setting from
 * SQLite. Each appearance fills the month picker and charts the current month, and picking a month
 * charts that month. Every load takes the same path: fetch the user's records for a month number
 * through AllViewModel, parse each record's calorie text, sum by day-of-month, pad with zero days,
 * then hand a new BarChart to Chart1. The fields entries, newList and AllActivitiesChartList are
 * scratch state that each load replaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microcharts;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LifeStyle.ViewModels;
using LifeStyle.Models;
using LifeStyle.Services;
using SlideOverKit;

namespace LifeStyle.Views.TrackerActivitiesPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyActivityChartPage : MenuContainerPage
    {
        /// <summary>
        /// Bars for the chart being built. Each load and each month change replaces this with a new
        /// list. A chart already on screen keeps the list it was given.
        /// </summary>
        List<Microcharts.Entry> entries;

        /// <summary>
        /// Settings row read from SQLite in DetectLanguage. Its language value picks the Arabic or
        /// English header, picker names and message text. Only the exact string "ar" counts as
        /// Arabic.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        /// <summary>
        /// English month names, rebuilt on each appearance. Position 0 is January, so the picker
        /// index plus one is the calendar month.
        /// </summary>
        public List<Months> MonthsList { get; set; }
        /// <summary>
        /// Arabic month names in the same order as MonthsList. The picker index maps to the same
        /// month in either language.
        /// </summary>
        public List<Months> ArabicMonthsList { get; set; }
        /// <summary>
        /// One item per day-of-month after summing, followed by any zero-value padding days. It is
        /// replaced, not appended to, on every load.
        /// </summary>
        public List<LifeStyle.Models.GenericChartModel> AllActivitiesChartList;
        /// <summary>
        /// One item per server record before grouping. A record that fails to parse is still added.
        /// </summary>
        List<LifeStyle.Models.GenericChartModel> newList;
        /// <summary>
        /// Scratch item for the record being parsed. The padding loops declare a local of the same
        /// name, which hides this field inside those loops.
        /// </summary>
        LifeStyle.Models.GenericChartModel GenericChartModel;
        /// <summary>
        /// Sets up the view model and the header language. It does not load any chart data;
        /// OnAppearing and the picker handler do that.
        /// </summary>
        public DailyActivityChartPage()
        {
            // All four set-up steps share this one try, so an exception stops the steps after it
            // and is dropped without any message; the constructor still returns and the page can
            // be shown.
            try
            {
                // Must run before DetectLanguage, because DetectLanguage writes to the named
                // ArabicStack and EnglishStack controls that this creates.
                InitializeComponent();
                // SlideOverKit reads the menu from this property when ShowMenu is called in
                // OpenSlideMenu.
                SlideMenu = new SlideMenu();
                // OnAppearing and the picker handler cast BindingContext to AllViewModel to fetch
                // data. If any other context were set, the cast would give null and every load
                // would end in the catch that shows the no-record message.
                BindingContext = new AllViewModel();
                // Runs after the binding context is set and before the first OnAppearing.
                // AppLanguage is therefore loaded by the time the month lists and messages read
                // it.
                DetectLanguage();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Fills the month picker in the current language and charts the current calendar month. It
        /// reads the device clock, not the picker, so the picker's SelectedIndex stays at -1.
        /// </summary>
        protected async override void OnAppearing()
        {
            // The picker set-up sits in its own try, ahead of the chart try, so a fault in the
            // month names or the title lookup does not stop this month's chart from loading.
            try
            {
                // Clears any items left from an earlier appearance before ItemsSource is assigned
                // again.
                MonthPicker.Items.Clear();
                // Twelve names in calendar order. The picker handler turns index 0 to 11 into
                // months 1 to 12 branch by branch, so removing, adding or reordering a name here
                // would make a pick request the wrong month.
                MonthsList = new List<Months>
                {
                    new Months {Name="January" },
                    new Months {Name="February" },
                    new Months {Name="March" },
                    new Months {Name="April" },
                    new Months {Name="May" },
                    new Months {Name="June" },
                    new Months {Name="July" },
                    new Months {Name="August" },
                    new Months {Name="September" },
                    new Months {Name="October" },
                    new Months {Name="November" },
                    new Months {Name="December" },
                };
                // Kept at the same positions as MonthsList, so an index requests the same month in
                // either language; index 5 is June in English and يونيو in Arabic.
                ArabicMonthsList = new List<Months>
                {
                    new Months {Name="يناير" },
                    new Months {Name="فبراير" },
                    new Months {Name="مارس" },
                    new Months {Name="أبريل" },
                    new Months {Name="مايو" },
                    new Months {Name="يونيو" },
                    new Months {Name="يوليو" },
                    new Months {Name="أغسطس" },
                    new Months {Name="سبتمبر" },
                    new Months {Name="أكتوبر" },
                    new Months {Name="نوفمبر" },
                    new Months {Name="ديسمبر" },
                };
                // If this block throws, ItemsSource is not set. The picker then has no months,
                // and the empty catch below lets the chart load continue anyway.
                if (AppLanguage.language.Equals("ar"))
                {
                    // Taken only when the setting is exactly "ar". On a first run DetectLanguage
                    // has already put "ar" into AppLanguage, so a fresh install gets the Arabic
                    // names here.
                    MonthPicker.ItemsSource = ArabicMonthsList;
                    // DateTime.Now.Month runs from 1 to 12. Subtracting one gives the list index:
                    // in March, Month is 3, so ArabicMonthsList[2] is used.
                    var month = DateTime.Now.Month;
                    // Only the Title shows the current month; SelectedIndex is not set. Picking
                    // that same month later still raises SelectedIndexChanged, because the index
                    // moves from -1.
                    MonthPicker.Title = ArabicMonthsList[(month) - 1].Name;
                }
                else
                {
                    // Any language value other than "ar", English or otherwise, binds the English
                    // names.
                    MonthPicker.ItemsSource = MonthsList;
                    // Read separately in each branch; in January Month is 1, so the title becomes
                    // MonthsList[0], "January".
                    var month = DateTime.Now.Month;
                    // Same mapping as the Arabic list: in October, Month is 10 and index 9 gives
                    // "October".
                    MonthPicker.Title = MonthsList[(month) - 1].Name;
                }
            }
            catch (Exception ex)
            {
            }
            // The chart load is a separate try, so its catch shows the no-record text only for
            // failures in the request, parsing and drawing, not for failures in the picker set-up
            // above.
            try
            {
                // The base call runs inside the chart try block, after the picker set-up. A
                // failure in the picker block does not skip it.
                base.OnAppearing();
                // A fresh list for each appearance, so bars from an earlier visit or an earlier
                // month are never added to.
                entries = new List<Microcharts.Entry>();
                // Reset before the request, so a load that fails partway leaves an empty list here
                // instead of the previous month's day totals.
                AllActivitiesChartList = new List<LifeStyle.Models.GenericChartModel>();
                // Requests the current calendar month for the signed-in user. No year is sent;
                // only the month number and App.UserId go into the request.
                GetUserListRecord GetUserList = new GetUserListRecord
                {
                    Month = DateTime.Now.Month,
                    UserId = App.UserId,
                };
                // The page waits here while the records load. If the cast gives null or the call
                // throws, control goes to the catch at the end, which shows the no-record message.
                var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                // A null result shows the no-record message in the current language.
                if (result != null)
                {
                    // Reading Count on a null data list throws. That exception reaches the catch
                    // at the end, which shows the same no-record message as an empty list does.
                    if (result.data.Count > 0)
                    {
                        // By this point data is non-null and has at least one record, because of
                        // the Count check above.
                        if (result.data != null && result.data.Count > 0)
                        {
                            // newList is rebuilt so records from an earlier load never mix into
                            // this one.
                            newList = new List<LifeStyle.Models.GenericChartModel> { };
                            // Server order decides bar order after grouping. Example: records for
                            // days 20 then 5 give grouped days [20, 5]; day 5 is last and at most
                            // 22, so padding adds 6 to 12 and the bars read 20, 05, 06 … 12.
                            foreach (var data in result.data)
                            {
                                // A new item per record. Reusing one instance would make every
                                // list entry point to the same object.
                                GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                // Date1 alone supplies the day; its time of day is carried along
                                // and is ignored by both the grouping key and the "dd" label.
                                GenericChartModel.Date = data.Date1;
                                // A null TotalCalories also lands in the inner catch, since
                                // calling IndexOf on null throws before anything is parsed. The
                                // try is per record, so one bad value does not stop the loop over
                                // the rest.
                                try
                                {
                                    // TotalCalories is read as a number followed by a space and a
                                    // unit. Only the text before the first space is kept: "350
                                    // kcal" becomes "350".
                                    int index1 = data.TotalCalories.IndexOf(" ", StringComparison.Ordinal);
                                    // This writes the trimmed text back onto the server record, so
                                    // data.TotalCalories no longer holds the unit after this loop.
                                    // With no space, IndexOf gives -1, Substring throws, and the
                                    // inner catch leaves this item's calories unset.
                                    data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                    // double.Parse uses the current culture's decimal separator.
                                    // "12.5" and "12,5" are read differently depending on the
                                    // device locale, and a parse failure is handled like a missing
                                    // space.
                                    GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                }
                                catch (Exception)
                                {
                                    // The record is still added below with whatever calorie value
                                    // it had before parsing failed.
                                }
                                // Added whether or not parsing succeeded, so every server record
                                // yields one item in newList.
                                newList.Add(GenericChartModel);
                            }
                            if (newList != null)
                            {
                                // Sums records by day-of-month only; month and year are not part
                                // of the key. Groups keep the order in which their day first
                                // appears in the server data; days are not sorted. For example,
                                // day 3 at 200, day 3 at 150 and day 5 at 100 give [3: 350, 5:
                                // 100].
                                AllActivitiesChartList = (from x in newList
                                                          group x by x.Date.Day into g
                                                          select new GenericChartModel
                                                          {
                                                              // The bar takes the date of the first record of that
                                                              // day. Only its Day is shown, as the label below.
                                                              Date = g.First().Date,
                                                              TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                          }).ToList();

                                // The last item is the grouped day that appeared last in the
                                // server order, which may not be the highest day. The list has at
                                // least one item, because data was non-empty.
                                var index = AllActivitiesChartList.Count - 1;
                                // Padding is added only when that last day is 22 or earlier. With
                                // seven days added, the last padded day is at most 29, e.g. 22
                                // plus 7 gives 29.
                                if (AllActivitiesChartList[index].Date.Day <= 22)
                                {
                                    // The loop runs exactly seven times. i only counts, and each
                                    // pass adds one day after the item most recently appended.
                                    var count = (AllActivitiesChartList[index].Date.Day + 7);
                                    // Worked example: if the last day is 20, this adds days 21
                                    // through 27, each with zero calories.
                                    for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                    {
                                        // Each padding day is one day after the current last item.
                                        // AddDays moves across a month end, so for a month shorter
                                        // than the padded range the extra bars carry the next
                                        // month's day numbers.
                                        GenericChartModel GenericChartModel = new GenericChartModel
                                        {
                                            Date = AllActivitiesChartList[index].Date.AddDays(1),
                                            TotalCaloriesInAllDay = 0,
                                        };
                                        // Padding items use 0, so they draw as empty bars and only
                                        // widen the day axis.
                                        AllActivitiesChartList.Add(GenericChartModel);
                                        // Moving index to the new last item is what lets each pass
                                        // step one more day forward. Without it, all seven padding
                                        // items would share the same date.
                                        index = AllActivitiesChartList.Count - 1;
                                    }
                                }
                                if (AllActivitiesChartList != null)
                                {
                                    // Microcharts.Entry is written in full because Xamarin.Forms,
                                    // also imported, has its own Entry type, and the bare name
                                    // would be ambiguous. Bars are added in list order: grouped
                                    // days as the server ordered them, then the padding days.
                                    foreach (var data in AllActivitiesChartList)
                                    {
                                        // Microcharts takes a float value, so the double total is
                                        // narrowed here. ValueLabel uses the full double text in
                                        // the current culture.
                                        entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                        {
                                            TextColor = SKColor.Parse("#BF1E6E"),
                                            Label = (data.Date).ToString("dd"),
                                            ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                            Color = SKColor.Parse("#BF1E6E")
                                        });
                                    }
                                    if (entries != null)
                                    {
                                        // Exactly one of Chart1 and label is visible at a time.
                                        // Each branch sets both before it returns.
                                        Chart1.IsVisible = true;
                                        // Hiding label here clears a no-record message left by an
                                        // earlier empty load of this page.
                                        label.IsVisible = false;
                                        // A new BarChart is built on each load rather than
                                        // updating the old one's entries. This is how the view
                                        // picks up the new list.
                                        Chart1.Chart = new BarChart
                                        {
                                            Entries = entries
                                        };
                                        // Returns before the no-record branches below, which are
                                        // reached only when no chart was built.
                                        return;
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            // This Arabic message string is repeated in every
                                            // no-record branch and every catch of this file, so a
                                            // change to its wording must be made at each copy.
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                            return;
                                        }
                                        else
                                        {
                                            // The English counterpart is likewise repeated in each
                                            // branch and in every catch.
                                            label.Text = "No Record Found";
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    Chart1.IsVisible = false;
                                    label.IsVisible = true;
                                    // The test is case-sensitive, the same one DetectLanguage
                                    // uses, so the message language matches the header it chose.
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        label.Text = "لا توجد سجلات تم تسجيلها";
                                        return;
                                    }
                                    else
                                    {
                                        label.Text = "No Record Found";
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                    return;
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when the request succeeds but carries an empty data list, for
                        // example a month with no activities saved for this user; the chart is
                        // hidden rather than drawn with zero bars.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
                else
                {
                    // Reached when GetDailyActivitiesListByMonth gives back null. Only OnAppearing
                    // tests for this; the picker branches read result.data directly.
                    Chart1.IsVisible = false;
                    label.IsVisible = true;
                    if (AppLanguage.language.Equals("ar"))
                    {
                        label.Text = "لا توجد سجلات تم تسجيلها";
                        return;
                    }
                    else
                    {
                        label.Text = "No Record Found";
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading ends here. This includes a null BindingContext cast, a
                // null data list and an index error. It reads AppLanguage.language again to choose
                // the message text.
                Chart1.IsVisible = false;
                label.IsVisible = true;
                // AppLanguage.language is read again here. The catch does not look at the
                // exception, so every load failure gives the same text.
                if (AppLanguage.language.Equals("ar"))
                {
                    label.Text = "لا توجد سجلات تم تسجيلها";
                }
                else
                {
                    label.Text = "No Record Found";
                }
            }
        }
        /// <summary>
        /// Chooses which header is visible. A missing settings row shows the Arabic header, and any
        /// language other than "ar" shows the English one.
        /// </summary>
        public void DetectLanguage()
        {
            // A stored row whose language is null throws at Equals and ends in the empty catch,
            // leaving both header stacks as the markup declared them.
            try
            {
                // Reads a single AppSetting row. When the table has no row, the else below sets
                // Arabic, since the other methods read AppLanguage.language.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                // SqliteService.GetOneObject turns a SQLiteException into null, so both an empty
                // settings table and a missing one come back as null and take the else branch.
                if (AppLanguage != null)
                {
                    // string.Equals(string) compares ordinally, so only lowercase "ar" selects
                    // Arabic; "AR" gets the English layout.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        // The two stacks are separate views, so each language path sets both;
                        // showing one without hiding the other would leave both headers on screen.
                        ArabicStack.IsVisible = true;
                    }
                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                        // Only the English path changes Title. The Arabic path keeps the title set
                        // in the XAML.
                        Title = "Daily Chart Record";
                    }
                }
                else
                {
                    // With no stored setting, the Arabic header is shown and the page reads the
                    // setting as Arabic. The page title keeps its XAML value.
                    AppLanguage = new AppSetting { language = "ar" };
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Opens the SlideOverKit menu assigned in the constructor. The only tap source in the
        /// markup is the white_menu image, which is declared with IsVisible="False".
        /// </summary>
        void OpenSlideMenu(object sender, EventArgs e)
        {
            // Any exception from ShowMenu is dropped, so a failed open leaves the page as it was,
            // with no message.
            try
            {
                this.ShowMenu();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Loads and charts the month picked in MonthPicker. Picker index n requests calendar month
        /// n + 1, e.g. index 0 is January and index 11 is December. Each branch repeats the parse,
        /// group and pad steps of OnAppearing.
        /// </summary>
        async void MonthPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // One try wraps all twelve month branches. Each branch catches its own failures, so
            // this outer catch sees only what happens outside them, such as sender not being a
            // Picker: the as-cast then gives null and reading SelectedIndex throws.
            try
            {
                // Reset before any branch runs, so bars never carry over between months. The chart
                // currently shown still holds the previous list until a new BarChart is assigned.
                entries = new List<Microcharts.Entry>();
                // sender is MonthPicker. SelectedIndex is -1 when nothing is chosen; no branch
                // matches -1, so the handler ends with the old chart still visible.
                int PickerSelectedInex = (sender as Picker).SelectedIndex;
                // Index 0 is the first month in both name lists: January, or يناير in Arabic.
                if (PickerSelectedInex == 0)
                {
                    // Cleared before the request, so only this month's records are grouped.
                    newList = new List<LifeStyle.Models.GenericChartModel> { };
                    // This try spans the request, parsing, grouping and drawing for January, so
                    // any failure in them shows the no-record text here instead of in the
                    // handler's outer catch.
                    try
                    {
                        // The month number is fixed per branch as the picker index plus one; here
                        // index 0 sends 1. No year is sent.
                        GetUserListRecord GetUserList = new GetUserListRecord
                        {
                            Month = 1,
                            UserId = App.UserId,
                        };
                        // Unlike OnAppearing, a null result is not checked first; reading
                        // result.data throws and control goes to this branch's catch.
                        var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                        // An empty list shows the no-record message. A null list throws and lands
                        // in the catch below.
                        if (result.data.Count > 0)
                        {
                            if (result.data.Count > 0)
                            {
                                if (result.data != null && result.data.Count > 0)
                                {
                                    // January example: records for days 31 and 4, in that order,
                                    // group to [31, 4]. Day 4 is last, so padding adds 5 to 11 and
                                    // the bars read 31, 04, 05 … 11.
                                    foreach (var data in result.data)
                                    {
                                        // The field holds only the record being parsed. The list
                                        // keeps every item, and after the loop the field refers to
                                        // the last record's model.
                                        GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                        // A January 15 record at any hour groups under day 15.
                                        GenericChartModel.Date = data.Date1;
                                        // Scoped to one record: a value that cannot be trimmed or
                                        // parsed skips only this record's total, and the loop
                                        // continues with the next record.
                                        try
                                        {
                                            // Same trimming as in OnAppearing: "480 kcal" becomes
                                            // "480". A value with no space throws and is handled
                                            // by the inner catch.
                                            int index1 = data.TotalCalories.IndexOf(" ", StringComparison.Ordinal);
                                            // Example: "120 Calories" has its first space at index
                                            // 3, so the text becomes "120". A bare "120" gives -1,
                                            // Substring throws, and the model's total stays unset.
                                            data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                            // No format provider is passed, so the device culture
                                            // applies. Under a culture that uses a comma for
                                            // decimals and a dot for thousands, "12.5" is read as
                                            // 125, not 12.5.
                                            GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        // Added even after a parse failure, so a record with
                                        // unreadable calories still gives its day a bar, holding
                                        // whatever total the new model started with.
                                        newList.Add(GenericChartModel);
                                    }
                                    // Records are summed per day-of-month, in order of first
                                    // appearance. Example: day 1 at 100 and day 1 at 250 become
                                    // one bar of 350.
                                    AllActivitiesChartList = (from x in newList
                                                              group x by x.Date.Day into g
                                                              select new GenericChartModel
                                                              {
                                                                  // In select new GenericChartModel the name resolves
                                                                  // to the type, not to the field of the same name.
                                                                  // The first record's Date, time included, becomes
                                                                  // the bar's date, and the padding counts forward
                                                                  // from it.
                                                                  Date = g.First().Date,
                                                                  TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                              }).ToList();
                                    // The grouped list is non-empty here because data had at least
                                    // one record, so index is at least 0.
                                    var index = AllActivitiesChartList.Count - 1;
                                    // Seven zero days follow the last grouped day only when it is
                                    // 22 or earlier. A last day of 23 or later gets no padding.
                                    if (AllActivitiesChartList[index].Date.Day <= 22)
                                    {
                                        // January has 31 days, so padding stays in January: the
                                        // largest last day that pads is 22, which gives count 29
                                        // and days 23 to 29.
                                        var count = (AllActivitiesChartList[index].Date.Day + 7);
                                        // Seven passes. Example: a last day of 10 adds days 11
                                        // through 17.
                                        for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                        {
                                            // This local hides the GenericChartModel field for the
                                            // rest of the loop body.
                                            GenericChartModel GenericChartModel = new GenericChartModel
                                            {
                                                Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                TotalCaloriesInAllDay = 0,
                                            };
                                            // Padding is appended after the last grouped item, so
                                            // it lengthens the axis past the last recorded day;
                                            // nothing is added before the first.
                                            AllActivitiesChartList.Add(GenericChartModel);
                                            // In the January example index moves from 1 to 2 after
                                            // the first pass, so the second padding day is 6, one
                                            // after the 5 just added.
                                            index = AllActivitiesChartList.Count - 1;
                                        }
                                    }
                                    if (AllActivitiesChartList != null)
                                    {
                                        // Each list item, grouped or padded, becomes one bar. A
                                        // day with no record that also falls outside the padding
                                        // gets no bar, so the axis does not list every day of the
                                        // month.
                                        foreach (var data in AllActivitiesChartList)
                                        {
                                            // Labels are two-digit days from the "dd" format, e.g.
                                            // day 5 becomes "05".
                                            entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                            {
                                                TextColor = SKColor.Parse("#BF1E6E"),
                                                Label = (data.Date).ToString("dd"),
                                                ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                Color = SKColor.Parse("#BF1E6E")
                                            });
                                        }
                                        // entries was replaced at the top of the handler and has
                                        // just been filled, so it holds one bar for each item in
                                        // AllActivitiesChartList.
                                        if (entries != null)
                                        {
                                            Chart1.IsVisible = true;
                                            // Hiding the label clears any no-record text left by a
                                            // month picked earlier.
                                            label.IsVisible = false;
                                            // Showing the chart and hiding the label together
                                            // keeps only one of them on screen.
                                            Chart1.Chart = new BarChart
                                            {
                                                Entries = entries,
                                            };
                                            // Leaving here skips every message branch for January.
                                            return;
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                                return;
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                            return;
                                        }
                                        else
                                        {
                                            label.Text = "No Record Found";
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                    return;
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Reached when January has no records for this user. Chart1 is hidden
                            // but keeps the chart object of the last month drawn, so making it
                            // visible again without a new assignment would show those older bars.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                        // Every path in the block above already returns, so control reaches this
                        // line only if that block is changed.
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Covers a null result or data list, a null BindingContext cast and any
                        // other failure in this branch by showing the no-record text.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        // The caught exception is neither shown nor logged; the user sees only the
                        // no-record text, whatever the cause.
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
                else if (PickerSelectedInex == 1)
                {
                    // Here the try opens before newList is reset; in either order the reset comes
                    // before the request.
                    try
                    {
                        newList = new List<LifeStyle.Models.GenericChartModel> { };
                        // Index 1 asks for month 2, February. February 22 plus seven padding days
                        // runs past the end of a 28-day month, so the last bars show the first
                        // days of March.
                        GetUserListRecord GetUserList = new GetUserListRecord
                        {
                            Month = 2,
                            UserId = App.UserId,
                        };
                        // Same request as the January branch, with month 2.
                        var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                        // A null data list throws here and the catch shows the message; an empty
                        // list takes the else branch with the same text.
                        if (result.data.Count > 0)
                        {
                            if (result.data.Count > 0)
                            {
                                if (result.data != null && result.data.Count > 0)
                                {
                                    // February example: records for days 14, 3 and 14 at 60, 90
                                    // and 40 calories group to [14: 100, 3: 90], with day 14 first
                                    // because it appeared first.
                                    foreach (var data in result.data)
                                    {
                                        // A separate model per record keeps the two day-14 items
                                        // distinct until the grouping adds them together.
                                        GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                        GenericChartModel.Date = data.Date1;
                                        try
                                        {
                                            // Ordinal search for the first space; the number
                                            // before it is parsed.
                                            int index1 = data.TotalCalories.IndexOf(" ", StringComparison.Ordinal);
                                            // Text that starts with a space, such as " 80
                                            // Calories", gives index 0 and an empty string.
                                            // double.Parse rejects that, so the record adds
                                            // nothing to its day.
                                            data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                            // A parsed negative value such as "-20" is kept and
                                            // lowers its day's sum.
                                            GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        // After the loop newList has one item per record: three
                                        // for the example above.
                                        newList.Add(GenericChartModel);
                                    }
                                    // Same day-of-month grouping; the date of each group's first
                                    // record is kept for the label.
                                    AllActivitiesChartList = (from x in newList
                                                              group x by x.Date.Day into g
                                                              select new GenericChartModel
                                                              {
                                                                  // The date kept here carries the record's year, and
                                                                  // that year decides whether February has 28 or 29
                                                                  // days when the padding below steps forward.
                                                                  Date = g.First().Date,
                                                                  TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                              }).ToList();
                                    // In the example the last group is day 3, so padding adds days
                                    // 4 to 10 after it and the bars read 14, 03, 04 … 10.
                                    var index = AllActivitiesChartList.Count - 1;
                                    // Same seven-day padding rule, applied when the last grouped
                                    // day is 22 or earlier.
                                    if (AllActivitiesChartList[index].Date.Day <= 22)
                                    {
                                        // In a 28-day February a last day of 22 pads 23 to 28 and
                                        // then March 1, labelled "01"; in a 29-day February the
                                        // same padding ends on the 29th.
                                        var count = (AllActivitiesChartList[index].Date.Day + 7);
                                        // i runs from the last day to count - 1, seven values in
                                        // all, and is not read inside the loop.
                                        for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                        {
                                            // This local hides the field only within the loop; the
                                            // field keeps the last parsed record's model.
                                            GenericChartModel GenericChartModel = new GenericChartModel
                                            {
                                                Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                TotalCaloriesInAllDay = 0,
                                            };
                                            AllActivitiesChartList.Add(GenericChartModel);
                                            // Moving index forward is what carries the dates on:
                                            // day 3, then 4, 5 and so on up to 10 in the example.
                                            index = AllActivitiesChartList.Count - 1;
                                        }
                                    }
                                    if (AllActivitiesChartList != null)
                                    {
                                        // A padded March 1 still draws as a zero bar; it only
                                        // lengthens the day axis.
                                        foreach (var data in AllActivitiesChartList)
                                        {
                                            // One bar per grouped or padded day, in list order.
                                            entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                            {
                                                TextColor = SKColor.Parse("#BF1E6E"),
                                                Label = (data.Date).ToString("dd"),
                                                ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                Color = SKColor.Parse("#BF1E6E")
                                            });
                                        }
                                        if (entries != null)
                                        {
                                            Chart1.IsVisible = true;
                                            label.IsVisible = false;
                                            // A new BarChart object is what makes Chart1 redraw
                                            // with February's bars.
                                            Chart1.Chart = new BarChart
                                            {
                                                Entries = entries,
                                            };
                                            return;
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                                return;
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                            return;
                                        }
                                        else
                                        {
                                            label.Text = "No Record Found";
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                    return;
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Reached when February has no records for the user; the message
                            // replaces any chart shown before.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        // A null result from the view model throws when result.data is read above
                        // and lands here, with the same message as an empty month.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
                else if (PickerSelectedInex == 2)
                {
                    try
                    {
                        // This branch wraps its work in two try blocks. The inner catch handles
                        // every failure in the load.
                        try
                        {
                            // The March branch resets newList inside the inner try, ahead of the
                            // request.
                            newList = new List<LifeStyle.Models.GenericChartModel> { };
                            // Index 2 asks for month 3, March.
                            GetUserListRecord GetUserList = new GetUserListRecord
                            {
                                Month = 3,
                                UserId = App.UserId,
                            };
                            // Month 3 records for App.UserId.
                            var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                            // Empty data shows the message; null data throws into the inner catch.
                            if (result.data.Count > 0)
                            {
                                if (result.data.Count > 0)
                                {
                                    if (result.data != null && result.data.Count > 0)
                                    {
                                        // March example: records for days 1, 1 and 30 at 200, 50
                                        // and 75 calories group to [1: 250, 30: 75].
                                        foreach (var data in result.data)
                                        {
                                            // Created before the parsing try, so a record that
                                            // fails to parse still has a model with its Date set.
                                            GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                            GenericChartModel.Date = data.Date1;
                                            try
                                            {
                                                // Text before the first space is parsed as the
                                                // calorie total.
                                                int index1 = data.TotalCalories.IndexOf(" ", StringComparison.Ordinal);
                                                // Only the first space counts: "1,200 kcal total"
                                                // keeps "1,200", which double.Parse reads as 1200
                                                // under a culture whose thousands separator is a
                                                // comma.
                                                data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                                GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                            }
                                            catch (Exception)
                                            {
                                            }
                                            newList.Add(GenericChartModel);
                                        }
                                        // Per-day sums in order of first appearance.
                                        AllActivitiesChartList = (from x in newList
                                                                  group x by x.Date.Day into g
                                                                  select new GenericChartModel
                                                                  {
                                                                      // Day 1's two records share one bar, dated with the
                                                                      // first of them.
                                                                      Date = g.First().Date,
                                                                      TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                                  }).ToList();
                                        // In the March example the last group is day 30, above 22,
                                        // so no padding is added and exactly two bars are drawn.
                                        var index = AllActivitiesChartList.Count - 1;
                                        // Seven zero days are added after the last grouped day
                                        // when it is 22 or earlier.
                                        if (AllActivitiesChartList[index].Date.Day <= 22)
                                        {
                                            // A last day of 8 gives count 15, so days 9 to 15 are
                                            // padded.
                                            var count = (AllActivitiesChartList[index].Date.Day + 7);
                                            for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                            {
                                                GenericChartModel GenericChartModel = new GenericChartModel
                                                {
                                                    Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                    TotalCaloriesInAllDay = 0,
                                                };
                                                AllActivitiesChartList.Add(GenericChartModel);
                                                // Each pass moves index to the item just added; in
                                                // the day-8 case the dates run 9, 10 and so on up to
                                                // 15.
                                                index = AllActivitiesChartList.Count - 1;
                                            }
                                        }
                                        if (AllActivitiesChartList != null)
                                        {
                                            // ValueLabel uses the double's own ToString in the
                                            // device culture, so a total of 250.5 shows as "250,5"
                                            // where a comma is the decimal separator.
                                            foreach (var data in AllActivitiesChartList)
                                            {
                                                // Bar value is the float of the day's total; label
                                                // is the two-digit day.
                                                entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                                {
                                                    TextColor = SKColor.Parse("#BF1E6E"),
                                                    Label = (data.Date).ToString("dd"),
                                                    ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                    Color = SKColor.Parse("#BF1E6E")
                                                });
                                            }
                                            if (entries != null)
                                            {
                                                Chart1.IsVisible = true;
                                                label.IsVisible = false;
                                                // The chart is given only Entries; every other
                                                // BarChart setting keeps its library default.
                                                Chart1.Chart = new BarChart
                                                {
                                                    Entries = entries,
                                                };
                                                return;
                                            }
                                            else
                                            {
                                                Chart1.IsVisible = false;
                                                label.IsVisible = true;
                                                if (AppLanguage.language.Equals("ar"))
                                                {
                                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                                    return;
                                                }
                                                else
                                                {
                                                    label.Text = "No Record Found";
                                                    return;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                                return;
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                                return;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    Chart1.IsVisible = false;
                                    label.IsVisible = true;
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        label.Text = "لا توجد سجلات تم تسجيلها";
                                        return;
                                    }
                                    else
                                    {
                                        label.Text = "No Record Found";
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Reached for a March with no records; Chart1 is hidden, not
                                // cleared.
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                    return;
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                    return;
                                }
                            }
                            return;
                        }
                        catch (Exception ex)
                        {
                            // Handles every failure from the inner try and shows the no-record
                            // message.
                            Chart1.IsVisible = false;
                            // A null result, a null data list or an error from the view model all
                            // end here.
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Reached only if the inner catch itself throws. It repeats the same
                        // message logic.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
                else if (PickerSelectedInex == 3)
                {
                    // A single try covers April's request and drawing; its catch shows the
                    // no-record text.
                    try
                    {
                        newList = new List<LifeStyle.Models.GenericChartModel> { };
                        // Index 3 asks for month 4, April.
                        GetUserListRecord GetUserList = new GetUserListRecord
                        {
                            Month = 4,
                            UserId = App.UserId,
                        };
                        // Month 4 records for App.UserId.
                        var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                        // Empty data shows the message; null data throws into the catch.
                        if (result.data.Count > 0)
                        {
                            if (result.data.Count > 0)
                            {
                                if (result.data != null && result.data.Count > 0)
                                {
                                    // April example: records for days 22 then 10 group to [22,
                                    // 10]. The padding follows day 10, the last group, so it adds
                                    // 11 to 17, not 23 to 29.
                                    foreach (var data in result.data)
                                    {
                                        GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                        GenericChartModel.Date = data.Date1;
                                        try
                                        {
                                            // Number before the first space, parsed with the
                                            // current culture.
                                            int index1 = data.TotalCalories.IndexOf(" ", StringComparison.Ordinal);
                                            // Example: "75.5 Calories" becomes "75.5".
                                            data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                            // Under a culture with a dot for decimals, "75.5"
                                            // parses to 75.5; under one with a comma for decimals
                                            // and a dot for thousands it is read as 755.
                                            GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        newList.Add(GenericChartModel);
                                    }
                                    // Per-day sums; day order follows the server data.
                                    AllActivitiesChartList = (from x in newList
                                                              group x by x.Date.Day into g
                                                              select new GenericChartModel
                                                              {
                                                                  Date = g.First().Date,
                                                                  TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                              }).ToList();
                                    // With the April example the last index is 1, pointing at day
                                    // 10.
                                    var index = AllActivitiesChartList.Count - 1;
                                    // Seven zero days are added after the last grouped day when it
                                    // is 22 or earlier.
                                    if (AllActivitiesChartList[index].Date.Day <= 22)
                                    {
                                        // April has 30 days; a last day of 22 pads 23 to 29 and
                                        // stays within April.
                                        var count = (AllActivitiesChartList[index].Date.Day + 7);
                                        for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                        {
                                            GenericChartModel GenericChartModel = new GenericChartModel
                                            {
                                                Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                TotalCaloriesInAllDay = 0,
                                            };
                                            AllActivitiesChartList.Add(GenericChartModel);
                                            index = AllActivitiesChartList.Count - 1;
                                        }
                                    }
                                    if (AllActivitiesChartList != null)
                                    {
                                        // Bars keep list order: 22, 10, then 11 to 17 in the
                                        // example, nine in all.
                                        foreach (var data in AllActivitiesChartList)
                                        {
                                            // One bar per day entry, labelled with the day number.
                                            entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                            {
                                                TextColor = SKColor.Parse("#BF1E6E"),
                                                Label = (data.Date).ToString("dd"),
                                                ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                Color = SKColor.Parse("#BF1E6E")
                                            });
                                        }
                                        if (entries != null)
                                        {
                                            Chart1.IsVisible = true;
                                            label.IsVisible = false;
                                            // April's bars replace whatever chart Chart1 held
                                            // before.
                                            Chart1.Chart = new BarChart
                                            {
                                                Entries = entries,
                                            };
                                            return;
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                                return;
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                            return;
                                        }
                                        else
                                        {
                                            label.Text = "No Record Found";
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                    return;
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Reached when April has no records for this user.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Reached on any failure in this branch; the message does not tell a
                        // network error apart from an empty month.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
                else if (PickerSelectedInex == 4)
                {
                    try
                    {
                        // May resets newList after entering the try, as February and April do.
                        newList = new List<LifeStyle.Models.GenericChartModel> { };
                        // Index 4 asks for month 5, May.
                        GetUserListRecord GetUserList = new GetUserListRecord
                        {
                            Month = 5,
                            UserId = App.UserId,
                        };
                        // Month 5 records for App.UserId.
                        var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                        // Empty data shows the message; null data throws into the catch.
                        if (result.data.Count > 0)
                        {
                            if (result.data.Count > 0)
                            {
                                if (result.data != null && result.data.Count > 0)
                                {
                                    // May example: a single record for day 31 at 400 calories
                                    // gives one group. Day 31 is above 22, so one bar is drawn and
                                    // no padding is added.
                                    foreach (var data in result.data)
                                    {
                                        GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                        GenericChartModel.Date = data.Date1;
                                        try
                                        {
                                            // This branch calls IndexOf(" ") without
                                            // StringComparison, so it uses the current culture's
                                            // comparison. Branches 0 to 3 use Ordinal.
                                            int index1 = data.TotalCalories.IndexOf(" ");
                                            data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                            // "400" parses to 400 and goes into the model; a
                                            // failure leaves the model's starting value.
                                            GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        newList.Add(GenericChartModel);
                                    }
                                    // Per-day sums in order of first appearance.
                                    AllActivitiesChartList = (from x in newList
                                                              group x by x.Date.Day into g
                                                              select new GenericChartModel
                                                              {
                                                                  Date = g.First().Date,
                                                                  TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                              }).ToList();
                                    // In the May example there is one group, so index is 0.
                                    var index = AllActivitiesChartList.Count - 1;
                                    // Seven zero days are added after the last grouped day when it
                                    // is 22 or earlier.
                                    if (AllActivitiesChartList[index].Date.Day <= 22)
                                    {
                                        // A last day of 1 gives count 8 and pads days 2 to 8.
                                        var count = (AllActivitiesChartList[index].Date.Day + 7);
                                        for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                        {
                                            GenericChartModel GenericChartModel = new GenericChartModel
                                            {
                                                Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                TotalCaloriesInAllDay = 0,
                                            };
                                            AllActivitiesChartList.Add(GenericChartModel);
                                            index = AllActivitiesChartList.Count - 1;
                                        }
                                    }
                                    if (AllActivitiesChartList != null)
                                    {
                                        foreach (var data in AllActivitiesChartList)
                                        {
                                            // One bar per day entry.
                                            entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                            {
                                                TextColor = SKColor.Parse("#BF1E6E"),
                                                Label = (data.Date).ToString("dd"),
                                                ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                Color = SKColor.Parse("#BF1E6E")
                                            });
                                        }
                                        // This branch does not return after drawing. It falls
                                        // through to the check after the nested blocks.
                                        if (entries != null)
                                        {
                                            Chart1.IsVisible = true;
                                            label.IsVisible = false;
                                            Chart1.Chart = new BarChart
                                            {
                                                Entries = entries,
                                            };
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                        }
                                        else
                                        {
                                            label.Text = "No Record Found";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                }
                            }
                        }
                        else
                        {
                            // With no May records this shows the message. The check after the
                            // blocks then finds entries empty, since it was reset at the top of
                            // the handler, and shows the message again before returning.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                            }
                            else
                            {
                                label.Text = "No Record Found";
                            }
                        }
                        // Runs after every path of this branch. With bars present it builds a
                        // BarChart again from the same entries; with none it shows the message.
                        // entries holds at least one bar whenever records were found.
                        if (entries != null && entries.Count > 0)
                        {
                            // For the May example entries holds one bar, so this path draws it
                            // again and returns.
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            // A second BarChart over the same list replaces the one assigned
                            // above. The bars are identical.
                            Chart1.Chart = new BarChart
                            {
                                Entries = entries,
                            };
                            return;
                        }
                        else
                        {
                            // Reached when no bar was built, such as for an empty month.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the May branch, including a null result, ends here.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    };
                }
                else if (PickerSelectedInex == 5)
                {
                    try
                    {
                        newList = new List<LifeStyle.Models.GenericChartModel> { };
                        // Index 5 asks for month 6, June.
                        GetUserListRecord GetUserList = new GetUserListRecord
                        {
                            Month = 6,
                            UserId = App.UserId,
                        };
                        // Month 6 records for App.UserId.
                        var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                        // Empty data shows the message; null data throws into the catch.
                        if (result.data.Count > 0)
                        {
                            if (result.data.Count > 0)
                            {
                                if (result.data != null && result.data.Count > 0)
                                {
                                    // June example: records for days 5, 12 and 5 at 100, 200 and
                                    // 300 calories group to [5: 400, 12: 200].
                                    foreach (var data in result.data)
                                    {
                                        GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                        GenericChartModel.Date = data.Date1;
                                        try
                                        {
                                            // Culture-sensitive space search, as in the May
                                            // branch.
                                            int index1 = data.TotalCalories.IndexOf(" ");
                                            // Example: "300 Calories" becomes "300", which parses
                                            // to 300.
                                            data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                            GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        newList.Add(GenericChartModel);
                                    }
                                    // Per-day sums in order of first appearance.
                                    AllActivitiesChartList = (from x in newList
                                                              group x by x.Date.Day into g
                                                              select new GenericChartModel
                                                              {
                                                                  // Day 5's bar takes the date of the first day-5
                                                                  // record, the one at 100 calories.
                                                                  Date = g.First().Date,
                                                                  TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                              }).ToList();
                                    // In the June example index is 1, pointing at day 12.
                                    var index = AllActivitiesChartList.Count - 1;
                                    // Seven zero days are added after the last grouped day when it
                                    // is 22 or earlier.
                                    if (AllActivitiesChartList[index].Date.Day <= 22)
                                    {
                                        // Day 12 gives count 19, so days 13 to 19 are padded and
                                        // the chart has nine bars.
                                        var count = (AllActivitiesChartList[index].Date.Day + 7);
                                        for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                        {
                                            GenericChartModel GenericChartModel = new GenericChartModel
                                            {
                                                Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                TotalCaloriesInAllDay = 0,
                                            };
                                            AllActivitiesChartList.Add(GenericChartModel);
                                            // After the first pass index is 2, pointing at day 13,
                                            // so the next padding day is 14.
                                            index = AllActivitiesChartList.Count - 1;
                                        }
                                    }
                                    if (AllActivitiesChartList != null)
                                    {
                                        // The nine bars read 05, 12, 13 … 19, with values 400, 200
                                        // and then zeros.
                                        foreach (var data in AllActivitiesChartList)
                                        {
                                            // One bar per day entry.
                                            entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                            {
                                                TextColor = SKColor.Parse("#BF1E6E"),
                                                Label = (data.Date).ToString("dd"),
                                                ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                Color = SKColor.Parse("#BF1E6E")
                                            });
                                        }
                                        if (entries != null)
                                        {
                                            Chart1.IsVisible = true;
                                            label.IsVisible = false;
                                            // June's chart replaces whatever chart Chart1 held
                                            // before.
                                            Chart1.Chart = new BarChart
                                            {
                                                Entries = entries
                                            };
                                            return;
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                                return;
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                            return;
                                        }
                                        else
                                        {
                                            label.Text = "No Record Found";
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                    return;
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Reached when June has no records for this user.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        // A failure anywhere in the June branch shows the no-record text here.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
                else if (PickerSelectedInex == 6)
                {
                    try
                    {
                        newList = new List<LifeStyle.Models.GenericChartModel> { };
                        // Index 6 asks for month 7, July.
                        GetUserListRecord GetUserList = new GetUserListRecord
                        {
                            Month = 7,
                            UserId = App.UserId,
                        };
                        // Month 7 records for App.UserId.
                        var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                        // Empty data shows the message; null data throws into the catch.
                        if (result.data.Count > 0)
                        {
                            if (result.data.Count > 0)
                            {
                                if (result.data != null && result.data.Count > 0)
                                {
                                    // July example: records for days 22 and 23, in that order,
                                    // group to [22, 23]. The last group is 23, above 22, so no
                                    // padding is added.
                                    foreach (var data in result.data)
                                    {
                                        GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                        GenericChartModel.Date = data.Date1;
                                        try
                                        {
                                            // Number before the first space; a value with no space
                                            // leaves the day's total unset.
                                            int index1 = data.TotalCalories.IndexOf(" ");
                                            // A record like "90Calories", with no space, gives -1
                                            // here; Substring throws and the record keeps its
                                            // starting value.
                                            data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                            GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        newList.Add(GenericChartModel);
                                    }
                                    // Per-day sums in order of first appearance.
                                    AllActivitiesChartList = (from x in newList
                                                              group x by x.Date.Day into g
                                                              select new GenericChartModel
                                                              {
                                                                  Date = g.First().Date,
                                                                  TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                              }).ToList();
                                    var index = AllActivitiesChartList.Count - 1;
                                    // Seven zero days are added after the last grouped day when it
                                    // is 22 or earlier.
                                    if (AllActivitiesChartList[index].Date.Day <= 22)
                                    {
                                        // A last day of 15 gives count 22 and pads days 16 to 22.
                                        var count = (AllActivitiesChartList[index].Date.Day + 7);
                                        for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                        {
                                            GenericChartModel GenericChartModel = new GenericChartModel
                                            {
                                                Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                TotalCaloriesInAllDay = 0,
                                            };
                                            AllActivitiesChartList.Add(GenericChartModel);
                                            index = AllActivitiesChartList.Count - 1;
                                        }
                                    }
                                    if (AllActivitiesChartList != null)
                                    {
                                        // In the July example two bars are drawn, 22 and 23, with
                                        // no zero bars.
                                        foreach (var data in AllActivitiesChartList)
                                        {
                                            // One bar per day entry.
                                            entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                            {
                                                TextColor = SKColor.Parse("#BF1E6E"),
                                                Label = (data.Date).ToString("dd"),
                                                ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                Color = SKColor.Parse("#BF1E6E")
                                            });
                                        }
                                        if (entries != null)
                                        {
                                            Chart1.IsVisible = true;
                                            label.IsVisible = false;
                                            // July's chart replaces whatever chart Chart1 held
                                            // before.
                                            Chart1.Chart = new BarChart
                                            {
                                                Entries = entries,
                                            };
                                            return;
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                                return;
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                            return;
                                        }
                                        else
                                        {
                                            label.Text = "No Record Found";
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                    return;
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Reached when July has no records for this user.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the July branch, including a null result, ends here.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
                else if (PickerSelectedInex == 7)
                {
                    try
                    {
                        newList = new List<LifeStyle.Models.GenericChartModel> { };
                        // Index 7 asks for month 8, August.
                        GetUserListRecord GetUserList = new GetUserListRecord
                        {
                            Month = 8,
                            UserId = App.UserId,
                        };
                        // Month 8 records for App.UserId.
                        var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                        // Empty data shows the message; null data throws into the catch.
                        if (result.data.Count > 0)
                        {
                            if (result.data.Count > 0)
                            {
                                if (result.data != null && result.data.Count > 0)
                                {
                                    // August example: records for days 3 and 17 at 150 and 250
                                    // calories group to [3: 150, 17: 250]. Day 17 is last, so
                                    // padding adds 18 to 24.
                                    foreach (var data in result.data)
                                    {
                                        GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                        GenericChartModel.Date = data.Date1;
                                        try
                                        {
                                            // Number before the first space.
                                            int index1 = data.TotalCalories.IndexOf(" ");
                                            data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                            // "150" and "250" carry no separators, so the device
                                            // culture does not change how they parse.
                                            GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        newList.Add(GenericChartModel);
                                    }
                                    // Per-day sums in order of first appearance.
                                    AllActivitiesChartList = (from x in newList
                                                              group x by x.Date.Day into g
                                                              select new GenericChartModel
                                                              {
                                                                  Date = g.First().Date,
                                                                  TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                              }).ToList();
                                    var index = AllActivitiesChartList.Count - 1;
                                    // Seven zero days are added after the last grouped day when it
                                    // is 22 or earlier.
                                    if (AllActivitiesChartList[index].Date.Day <= 22)
                                    {
                                        // Day 17 gives count 24, so the loop adds seven zero bars,
                                        // nine bars in all.
                                        var count = (AllActivitiesChartList[index].Date.Day + 7);
                                        for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                        {
                                            GenericChartModel GenericChartModel = new GenericChartModel
                                            {
                                                Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                TotalCaloriesInAllDay = 0,
                                            };
                                            AllActivitiesChartList.Add(GenericChartModel);
                                            index = AllActivitiesChartList.Count - 1;
                                        }
                                    }
                                    if (AllActivitiesChartList != null)
                                    {
                                        // Bars read 03, 17, 18 … 24.
                                        foreach (var data in AllActivitiesChartList)
                                        {
                                            // One bar per day entry.
                                            entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                            {
                                                TextColor = SKColor.Parse("#BF1E6E"),
                                                Label = (data.Date).ToString("dd"),
                                                ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                Color = SKColor.Parse("#BF1E6E")
                                            });
                                        }
                                        // As in the May branch, drawing here does not return; the
                                        // check after the nested blocks runs next.
                                        if (entries != null)
                                        {
                                            Chart1.IsVisible = true;
                                            label.IsVisible = false;
                                            Chart1.Chart = new BarChart
                                            {
                                                Entries = entries,
                                            };
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                        }
                                        else
                                        {
                                            label.Text = "No Record Found";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                }
                            }
                        }
                        else
                        {
                            // With no August records the message is shown here and again by the
                            // check after the blocks.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                            }
                            else
                            {
                                label.Text = "No Record Found";
                            }
                        }
                        // A non-empty entries list leads to a fresh chart; an empty one leads to
                        // the message.
                        if (entries != null && entries.Count > 0)
                        {
                            // Reached with the nine bars of the August example; the chart is
                            // assigned again and the handler returns.
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            Chart1.Chart = new BarChart
                            {
                                Entries = entries,
                            };
                            return;
                        }
                        else
                        {
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the August branch ends here with the no-record text.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
                else if (PickerSelectedInex == 8)
                {
                    try
                    {
                        newList = new List<LifeStyle.Models.GenericChartModel> { };
                        // Index 8 asks for month 9, September.
                        GetUserListRecord GetUserList = new GetUserListRecord
                        {
                            Month = 9,
                            UserId = App.UserId,
                        };
                        // Month 9 records for App.UserId.
                        var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                        // Empty data shows the message; null data throws into the catch.
                        if (result.data.Count > 0)
                        {
                            if (result.data.Count > 0)
                            {
                                if (result.data != null && result.data.Count > 0)
                                {
                                    // September example: records for days 9, 30 and 9 at 50, 80
                                    // and 70 calories group to [9: 120, 30: 80]. Day 30 is last
                                    // and above 22, so no padding is added.
                                    foreach (var data in result.data)
                                    {
                                        GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                        GenericChartModel.Date = data.Date1;
                                        try
                                        {
                                            // Number before the first space.
                                            int index1 = data.TotalCalories.IndexOf(" ");
                                            data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                            GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        newList.Add(GenericChartModel);
                                    }
                                    // Per-day sums in order of first appearance.
                                    AllActivitiesChartList = (from x in newList
                                                              group x by x.Date.Day into g
                                                              select new GenericChartModel
                                                              {
                                                                  // Day 9's bar is dated by the first day-9 record,
                                                                  // the one at 50 calories.
                                                                  Date = g.First().Date,
                                                                  TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                              }).ToList();
                                    var index = AllActivitiesChartList.Count - 1;
                                    // Seven zero days are added after the last grouped day when it
                                    // is 22 or earlier.
                                    if (AllActivitiesChartList[index].Date.Day <= 22)
                                    {
                                        // September has 30 days; a last day of 22 pads 23 to 29,
                                        // all within September.
                                        var count = (AllActivitiesChartList[index].Date.Day + 7);
                                        for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                        {
                                            GenericChartModel GenericChartModel = new GenericChartModel
                                            {
                                                Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                TotalCaloriesInAllDay = 0,
                                            };
                                            AllActivitiesChartList.Add(GenericChartModel);
                                            index = AllActivitiesChartList.Count - 1;
                                        }
                                    }
                                    if (AllActivitiesChartList != null)
                                    {
                                        // The September example yields two bars, 09 and 30, with
                                        // values 120 and 80.
                                        foreach (var data in AllActivitiesChartList)
                                        {
                                            // One bar per day entry.
                                            entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                            {
                                                TextColor = SKColor.Parse("#BF1E6E"),
                                                Label = (data.Date).ToString("dd"),
                                                ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                Color = SKColor.Parse("#BF1E6E")
                                            });
                                        }
                                        // No return here; the check after the nested blocks
                                        // decides what is finally shown.
                                        if (entries != null)
                                        {
                                            Chart1.IsVisible = true;
                                            label.IsVisible = false;
                                            Chart1.Chart = new BarChart
                                            {
                                                Entries = entries,
                                            };
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                        }
                                        else
                                        {
                                            label.Text = "No Record Found";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                }
                            }
                        }
                        else
                        {
                            // Shown when September has no records; the check after the blocks then
                            // shows it again and returns.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                            }
                            else
                            {
                                label.Text = "No Record Found";
                            }
                        }
                        // A non-empty entries list leads to a fresh chart; an empty one leads to
                        // the message.
                        if (entries != null && entries.Count > 0)
                        {
                            // Reached with the September example's two bars; the chart is drawn
                            // again from the same entries.
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            Chart1.Chart = new BarChart
                            {
                                Entries = entries,
                            };
                            return;
                        }
                        else
                        {
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the September branch ends here with the no-record text.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
                else if (PickerSelectedInex == 9)
                {
                    try
                    {
                        newList = new List<LifeStyle.Models.GenericChartModel> { };
                        // Index 9 asks for month 10, October.
                        GetUserListRecord GetUserList = new GetUserListRecord
                        {
                            Month = 10,
                            UserId = App.UserId,
                        };
                        // Month 10 records for App.UserId.
                        var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                        // Empty data shows the message; null data throws into the catch.
                        if (result.data.Count > 0)
                        {
                            if (result.data.Count > 0)
                            {
                                if (result.data != null && result.data.Count > 0)
                                {
                                    // October example: records for days 1 and 2 at 100 calories
                                    // each group to [1: 100, 2: 100]. Day 2 is last, so padding
                                    // adds 3 to 9.
                                    foreach (var data in result.data)
                                    {
                                        GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                        GenericChartModel.Date = data.Date1;
                                        try
                                        {
                                            // Number before the first space.
                                            int index1 = data.TotalCalories.IndexOf(" ");
                                            data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                            GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        newList.Add(GenericChartModel);
                                    }
                                    // Per-day sums in order of first appearance.
                                    AllActivitiesChartList = (from x in newList
                                                              group x by x.Date.Day into g
                                                              select new GenericChartModel
                                                              {
                                                                  Date = g.First().Date,
                                                                  TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                              }).ToList();
                                    var index = AllActivitiesChartList.Count - 1;
                                    // Seven zero days are added after the last grouped day when it
                                    // is 22 or earlier.
                                    if (AllActivitiesChartList[index].Date.Day <= 22)
                                    {
                                        // Day 2 gives count 9 and the loop pads 3 to 9, nine bars
                                        // in all.
                                        var count = (AllActivitiesChartList[index].Date.Day + 7);
                                        for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                        {
                                            GenericChartModel GenericChartModel = new GenericChartModel
                                            {
                                                Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                TotalCaloriesInAllDay = 0,
                                            };
                                            AllActivitiesChartList.Add(GenericChartModel);
                                            index = AllActivitiesChartList.Count - 1;
                                        }
                                    }
                                    if (AllActivitiesChartList != null)
                                    {
                                        foreach (var data in AllActivitiesChartList)
                                        {
                                            // One bar per day entry.
                                            entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                            {
                                                TextColor = SKColor.Parse("#BF1E6E"),
                                                Label = (data.Date).ToString("dd"),
                                                ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                Color = SKColor.Parse("#BF1E6E")
                                            });
                                        }
                                        if (entries != null)
                                        {
                                            Chart1.IsVisible = true;
                                            label.IsVisible = false;
                                            // October's chart replaces whatever chart Chart1 held
                                            // before.
                                            Chart1.Chart = new BarChart
                                            {
                                                Entries = entries,
                                            };
                                            return;
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                                return;
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                            return;
                                        }
                                        else
                                        {
                                            label.Text = "No Record Found";
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                    return;
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Reached when October has no records for this user.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the October branch ends here with the no-record text.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
                else if (PickerSelectedInex == 10)
                {
                    try
                    {
                        newList = new List<LifeStyle.Models.GenericChartModel> { };
                        // Index 10 asks for month 11, November.
                        GetUserListRecord GetUserList = new GetUserListRecord
                        {
                            Month = 11,
                            UserId = App.UserId,
                        };
                        // Month 11 records for App.UserId.
                        var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                        // Empty data shows the message; null data throws into the catch.
                        if (result.data.Count > 0)
                        {
                            if (result.data.Count > 0)
                            {
                                if (result.data != null && result.data.Count > 0)
                                {
                                    // November example: one record for day 30 at 500 calories
                                    // gives one bar and no padding, since 30 is above 22.
                                    foreach (var data in result.data)
                                    {
                                        GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                        GenericChartModel.Date = data.Date1;
                                        try
                                        {
                                            // Number before the first space.
                                            int index1 = data.TotalCalories.IndexOf(" ");
                                            data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                            GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        newList.Add(GenericChartModel);
                                    }
                                    // Per-day sums in order of first appearance.
                                    AllActivitiesChartList = (from x in newList
                                                              group x by x.Date.Day into g
                                                              select new GenericChartModel
                                                              {
                                                                  Date = g.First().Date,
                                                                  TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                              }).ToList();
                                    var index = AllActivitiesChartList.Count - 1;
                                    // Seven zero days are added after the last grouped day when it
                                    // is 22 or earlier.
                                    if (AllActivitiesChartList[index].Date.Day <= 22)
                                    {
                                        // A November last day of 22 pads 23 to 29, all inside the
                                        // 30-day month.
                                        var count = (AllActivitiesChartList[index].Date.Day + 7);
                                        for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                        {
                                            GenericChartModel GenericChartModel = new GenericChartModel
                                            {
                                                Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                TotalCaloriesInAllDay = 0,
                                            };
                                            AllActivitiesChartList.Add(GenericChartModel);
                                            index = AllActivitiesChartList.Count - 1;
                                        }
                                    }
                                    if (AllActivitiesChartList != null)
                                    {
                                        foreach (var data in AllActivitiesChartList)
                                        {
                                            // One bar per day entry.
                                            entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                            {
                                                TextColor = SKColor.Parse("#BF1E6E"),
                                                Label = (data.Date).ToString("dd"),
                                                ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                Color = SKColor.Parse("#BF1E6E")
                                            });
                                        }
                                        if (entries != null)
                                        {
                                            Chart1.IsVisible = true;
                                            label.IsVisible = false;
                                            // November's chart replaces whatever chart Chart1 held
                                            // before.
                                            Chart1.Chart = new BarChart
                                            {
                                                Entries = entries,
                                            };
                                            return;
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                                return;
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                            return;
                                        }
                                        else
                                        {
                                            label.Text = "No Record Found";
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                    return;
                                }
                                else
                                {
                                    label.Text = "No Record Found";
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Reached when November has no records for this user.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the November branch ends here with the no-record text.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
                else if (PickerSelectedInex == 11)
                {
                    try
                    {
                        newList = new List<LifeStyle.Models.GenericChartModel> { };
                        // Index 11 asks for month 12, December. This is the last picker position.
                        GetUserListRecord GetUserList = new GetUserListRecord
                        {
                            Month = 12,
                            UserId = App.UserId,
                        };
                        // Month 12 records for App.UserId.
                        var result = await (BindingContext as AllViewModel).GetDailyActivitiesListByMonth(GetUserList);
                        // Empty data shows the message; null data throws into the catch.
                        if (result.data.Count > 0)
                        {
                            if (result.data.Count > 0)
                            {
                                if (result.data != null && result.data.Count > 0)
                                {
                                    // December example: records for days 24 and 25 group to two
                                    // bars with no padding, since day 25 is above 22.
                                    foreach (var data in result.data)
                                    {
                                        GenericChartModel = new LifeStyle.Models.GenericChartModel();
                                        GenericChartModel.Date = data.Date1;
                                        try
                                        {
                                            // Number before the first space.
                                            int index1 = data.TotalCalories.IndexOf(" ");
                                            data.TotalCalories = data.TotalCalories.Substring(0, index1);
                                            GenericChartModel.TotalCaloriesInAllDay = double.Parse(data.TotalCalories);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        newList.Add(GenericChartModel);
                                    }
                                    // Per-day sums in order of first appearance.
                                    AllActivitiesChartList = (from x in newList
                                                              group x by x.Date.Day into g
                                                              select new GenericChartModel
                                                              {
                                                                  Date = g.First().Date,
                                                                  TotalCaloriesInAllDay = g.Sum(c => c.TotalCaloriesInAllDay),
                                                              }).ToList();
                                    var index = AllActivitiesChartList.Count - 1;
                                    // Seven zero days are added after the last grouped day when it
                                    // is 22 or earlier.
                                    if (AllActivitiesChartList[index].Date.Day <= 22)
                                    {
                                        // A last day of 22 pads December 23 to 29. Padding never
                                        // reaches the new year, because it ends by day 29 and
                                        // December has 31 days.
                                        var count = (AllActivitiesChartList[index].Date.Day + 7);
                                        for (int i = AllActivitiesChartList[index].Date.Day; i < count; i++)
                                        {
                                            GenericChartModel GenericChartModel = new GenericChartModel
                                            {
                                                Date = AllActivitiesChartList[index].Date.AddDays(1),
                                                TotalCaloriesInAllDay = 0,
                                            };
                                            AllActivitiesChartList.Add(GenericChartModel);
                                            index = AllActivitiesChartList.Count - 1;
                                        }
                                    }
                                    if (AllActivitiesChartList != null)
                                    {
                                        foreach (var data in AllActivitiesChartList)
                                        {
                                            // One bar per day entry.
                                            entries.Add(new Microcharts.Entry((float)data.TotalCaloriesInAllDay)
                                            {
                                                TextColor = SKColor.Parse("#BF1E6E"),
                                                Label = (data.Date).ToString("dd"),
                                                ValueLabel = data.TotalCaloriesInAllDay.ToString(),
                                                Color = SKColor.Parse("#BF1E6E")
                                            });
                                        }
                                        if (entries != null)
                                        {
                                            Chart1.IsVisible = true;
                                            label.IsVisible = false;
                                            // December's chart replaces whatever chart Chart1 held
                                            // before.
                                            Chart1.Chart = new BarChart
                                            {
                                                Entries = entries,
                                            };
                                            return;
                                        }
                                        else
                                        {
                                            Chart1.IsVisible = false;
                                            label.IsVisible = true;
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                label.Text = "لا توجد سجلات تم تسجيلها";
                                                return;
                                            }
                                            else
                                            {
                                                label.Text = "No Record Found";
                                                return;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Chart1.IsVisible = false;
                                        label.IsVisible = true;
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            label.Text = "لا توجد سجلات تم تسجيلها";
                                            return;
                                        }
                                        else
                                        {
                                            label.Text = "No Record Found";
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Chart1.IsVisible = false;
                                label.IsVisible = true;
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    label.Text = "لا توجد سجلات تم تسجيلها";
                                    return;
                                }
                                else
                                {
                                    // This English path has no return of its own; control leaves
                                    // through the return after the if-else below.
                                    label.Text = "No Record Found";
                                }
                            }
                        }
                        else
                        {
                            // Reached when December has no records for this user.
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            if (AppLanguage.language.Equals("ar"))
                            {
                                label.Text = "لا توجد سجلات تم تسجيلها";
                                return;
                            }
                            else
                            {
                                label.Text = "No Record Found";
                                return;
                            }
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the December branch ends here with the no-record text.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        if (AppLanguage.language.Equals("ar"))
                        {
                            label.Text = "لا توجد سجلات تم تسجيلها";
                            return;
                        }
                        else
                        {
                            label.Text = "No Record Found";
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown outside the per-month try blocks and shows the no-record
                // message. It reads AppLanguage.language to choose the text.
                Chart1.IsVisible = false;
                // The message language again comes from AppLanguage, as DetectLanguage left it
                // when the page was built.
                label.IsVisible = true;
                if (AppLanguage.language.Equals("ar"))
                {
                    label.Text = "لا توجد سجلات تم تسجيلها";
                }
                else
                {
                    label.Text = "No Record Found";
                }
            }
        }
        /// <summary>
        /// Both back images, the Arabic and the English header, are wired to this handler.
        /// </summary>
        void GoBack(System.Object sender, System.EventArgs e)
        {
            // Any exception raised while the pop starts is dropped without a message.
            try
            {
                // Pops the top page off the modal stack. The returned task is not awaited, so the
                // handler returns before the pop finishes.
                Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
