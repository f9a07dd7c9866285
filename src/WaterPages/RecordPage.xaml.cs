/*
 * Shows the daily water totals for the user in App.UserId as a bar chart for one month, with a
 * month picker to switch months and an Arabic or English layout. The constructor builds the page,
 * sets an AllViewModel as binding context and loads the stored language into AppLanguage.
 * OnAppearing and MonthPicker_SelectedIndexChanged both cast that binding context to call
 * GetUserListRecord, and both read AppLanguage. Each load asks for one month of the current year,
 * may append zero-value days, colours every day against a goal of stored weight times 30, and then
 * either draws the chart or shows a no-record message. Each method catches its own exceptions.
 */
using System;
using System.Collections.Generic;
using Microcharts;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LifeStyle.Models;
using LifeStyle.Services;
using Entry = Microcharts.Entry;

namespace LifeStyle.Views.WaterPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecordPage : SlideOverKit.MenuContainerPage
    {
        /// <summary>
        /// Bar data for the chart now shown. Every successful load replaces it with a new list
        /// holding one point per element of the response list, padded days included, in list order.
        /// </summary>
        private List<Entry> entries;
        /// <summary>
        /// Runs once when the page is created, before OnAppearing. The AllViewModel set here is
        /// what every later data load casts the binding context back to, and DetectLanguage must
        /// fill AppLanguage here because OnAppearing and the picker handler read
        /// AppLanguage.language without a null check of their own.
        /// </summary>
        public RecordPage()
        {
            // Any exception in these steps is swallowed, so a failure leaves a page that may lack
            // its menu, its binding context or its language setting.
            try
            {
                // InitializeComponent has to come first: DetectLanguage toggles EnglishStack and
                // ArabicStack, and the chart code uses Chart1, label and MonthPicker, all of which
                // exist only after the XAML is loaded.
                InitializeComponent();
                // Init the slide menu
                SlideMenu = new SlideMenu();
                //set the binding Context
                this.BindingContext = new LifeStyle.ViewModels.AllViewModel();
                //get user previous selected language
                DetectLanguage();
            }
           catch(Exception ex)
            {

            }
        }
        /// <summary>
        /// Month number from 1 to 12 for the last picker choice, always SelectedIndex plus one.
        /// OnAppearing does not set it and requests DateTime.Now.Month directly, so after the page
        /// reappears this can still hold an older choice while the chart shows the current month.
        /// </summary>
        public int Month { get; set; }
        /// <summary>
        /// Stored language setting, or a default with language "ar" when none is stored. It is read
        /// by every no-record message and by the picker fill, so any path that reaches those lines
        /// needs DetectLanguage to have run without throwing.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        /// <summary>
        /// English month names in calendar order, rebuilt on each appearance, so index n is month n
        /// + 1: index 0 is January and index 11 is December.
        /// </summary>
        public List<Months> MonthsList { get; set; }
        /// <summary>
        /// Arabic names in the same calendar order as MonthsList, so one picker index means the
        /// same month in either language and maps to the same branch in the picker handler.
        /// </summary>
        public List<Months> ArabicMonthsList { get; set; }
        /// <summary>
        /// Loads and charts the current month each time the page appears, then refills the month
        /// picker. The chart part runs first, so an exception there, such as a stored weight that
        /// double.Parse rejects, also skips the picker fill and leaves the page as it was, because
        /// the outer catch is empty. Being async void, the method returns to the framework at the
        /// first await and finishes the chart later.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                // The base class runs its own appearing logic before the request is started.
                base.OnAppearing();
                //this apis get user record logs by current month
                GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = DateTime.Now.Month, year = DateTime.Now.Year, UserId = App.UserId };
                // The binding context is cast back to the AllViewModel set in the constructor, and
                // the request always carries the current month and year. A null result takes the
                // no-record branch below, and an exception from the call ends the method in the
                // empty outer catch.
                var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                //if logs data not null
                if (Responcedata != null)
                {
                    // A response whose data list is empty counts as no records. If data itself is
                    // null, reading Count throws and the empty outer catch leaves both the chart
                    // and the picker untouched.
                    if (Responcedata.data.Count > 0)
                    {
                        // The chart and the label swap visibility, so exactly one of them shows
                        // after any completed load.
                        Chart1.IsVisible = true;
                        label.IsVisible = false;
                        // DataIndex starts at the last element, so the padding check below uses
                        // whatever record the response put last.
                        var DataIndex = Responcedata.data.Count - 1;
                        //this code will calculate rest of month days and add elements to the list after current day with 0 values 
                        if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                        {
                            // RestOfDay is only a loop bound, not a date. For a last record on day
                            // 10 it is 17, and i runs from 10 to 16, seven passes in all. A last
                            // record on day 23 or later skips padding entirely.
                            int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                            // i is only a counter. Each pass adds one zero-value day after the
                            // current last element, then moves DataIndex to it, so the next
                            // AddDays(1) builds on the day just added. With a last record on day
                            // 10, days 11 through 17 are appended in order.
                            for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                            {
                                // A padded day carries a total of 0, so it falls below any
                                // positive goal and always draws as a pink bar labelled "0".
                                WaterListDurations model = new WaterListDurations
                                {
                                    DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                    TotalWaterQuantityDrink = 0
                                };
                                // Padding goes into the response list itself, which is the same
                                // list the chart loop walks next, so the padded days appear as
                                // bars after the real ones.
                                Responcedata.data.Add(model);
                                DataIndex = Responcedata.data.Count - 1;
                            }
                        }
                        //add model to microchart model
                        entries = new List<Entry>();
                        // Each element of the list, real or padded, becomes one bar in list order.
                        // Bar heights come straight from the totals, with no sorting or merging of
                        // duplicate dates.
                        foreach (var item in Responcedata.data)
                        {
                            //if drink value greater than recommended value will view green color otherwise pink color
                            if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                            {
                                // Goal reached. The goal is re-read from SQLite for each item as
                                // the stored weight times 30: a weight of "70" gives 2100, so a
                                // total of 2100 is green and 2099 is pink. The axis label is the
                                // two-digit day, so the 5th shows as "05". If no RegisterModel is
                                // stored or its weight does not parse, this line throws and the
                                // outer catch ends the method.
                                entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                {
                                    Label = item.DrinkDate.ToString("dd"),
                                    ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                    Color = SKColor.Parse("#008000"),
                                });
                            }
                            else
                            {
                                // Below the goal. Label, value and height match the branch above;
                                // only the colour differs. ValueLabel uses the double's default
                                // ToString, so a fractional total follows the device culture's
                                // decimal separator.
                                entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                {
                                    Label = item.DrinkDate.ToString("dd"),
                                    ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                    Color = SKColor.Parse("#BF1E6E"),
                                });
                            }
                        }
                        //load microchartview
                        Chart1.Chart = new BarChart() { Entries = entries, LabelTextSize = 20, PointMode = PointMode.Circle };
                    }
                    //if data not exist display no found message and hide chartview
                    else
                    {
                        // An empty month hides the chart and shows the message in the stored
                        // language. Any language value other than the exact string "ar" gets the
                        // English text.
                        Chart1.IsVisible = false;
                        label.IsVisible = true;
                        // If AppLanguage was never set because DetectLanguage failed, this Equals
                        // call throws and the empty outer catch leaves the label visible with its
                        // previous text.
                        if (AppLanguage.language.Equals("ar"))
                        {
                            // Arabic counterpart of the English message set in the other branch.
                            label.Text = "لا توجد سجلات تم تسجيلها";
                        }
                        else
                        {
                            // Shown for English and for any language code other than "ar".
                            label.Text = "No Record Found";
                        }
                    }
                }
                //if data not exist display no found message and hide chartview
                else
                {
                    // Same fallback as the empty-list case, here for when the view model returns
                    // no response object at all.
                    Chart1.IsVisible = false;
                    label.IsVisible = true;
                    // The same exact, case-sensitive "ar" test is used for every message on this
                    // page, so the label always matches the stack DetectLanguage chose.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        label.Text = "لا توجد سجلات تم تسجيلها";
                    }
                    else
                    {
                        label.Text = "No Record Found";
                    }
                }
                //fill picker 
                try
                {
                    // Clearing the items source first keeps OnAppearing from adding to the list
                    // each time the page reappears (Items cannot be cleared while it is set).
                    MonthPicker.ItemsSource = null;

                    // Both lists are rebuilt on every appearance, so the picker receives new list
                    // objects each time the page is shown.
                    MonthsList = new List<Months>()
            {
                new Months{Name="January"},
                 new Months{Name="February"},
                 new Months{Name="March"},
                 new Months{Name="April"},
                 new Months{Name="May"},
                 new Months{Name="June"},
                 new Months{Name="July"},
                 new Months{Name="August"},
                 new Months{Name="September"},
                 new Months{Name="October"},
                 new Months{Name="November"},
                 new Months{Name="December"},
            };
                    // Kept in the same order as MonthsList, so the handler's index-to-month
                    // mapping holds whichever list the picker shows.
                    ArabicMonthsList = new List<Months>()
            {
                 new Months{Name="يناير"},
                 new Months{Name="فبراير"},
                 new Months{Name="مارس"},
                 new Months{Name="أبريل"},
                 new Months{Name="مايو"},
                 new Months{Name="يونيو"},
                 new Months{Name="يوليو"},
                 new Months{Name="أغسطس"},
                 new Months{Name="سبتمبر"},
                 new Months{Name="أكتوبر"},
                 new Months{Name="نوفمبر"},
                 new Months{Name="ديسمبر"},
            };
                    // Only the item list follows the language. If AppLanguage is null here, the
                    // inner catch swallows the exception and the picker stays with the null items
                    // source set above, so it has nothing to choose from.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        MonthPicker.ItemsSource = ArabicMonthsList;
                        // The title shows the current month by name, not a selection. In June the
                        // index is 6 - 1 = 5, which is June in either list.
                        var index = DateTime.Now.Month - 1;
                        MonthPicker.Title = ArabicMonthsList[index].Name;
                    }
                    else
                    {
                        // Every language other than "ar" gets the English names, matching the test
                        // used for the stacks and the messages.
                        MonthPicker.ItemsSource = MonthsList;
                        // Same title rule as the Arabic branch: current month number minus one,
                        // always within 0 to 11.
                        var index = DateTime.Now.Month - 1;
                        MonthPicker.Title = MonthsList[index].Name;
                    }
                }
                catch (Exception ex)
                {
                }
                
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// button slide menu
        /// </summary>
        private void OpenSlideMenu(System.Object sender, EventArgs e)
        {
            // ShowMenu comes from the SlideOverKit base page and opens the SlideMenu assigned in
            // the constructor; any exception from it is swallowed.
            try
            {
                ShowMenu();
            }
            catch (Exception er)
            {
            }
        }

        /// <summary>
        /// get user language
        /// </summary>
        public void DetectLanguage()
        {
            // Reads the one stored AppSetting and shows exactly one of ArabicStack and
            // EnglishStack. Only the English branch sets the page title; the Arabic branches keep
            // whatever title the XAML gives. Whatever this leaves in AppLanguage is what every
            // later message and picker fill reads.
            try
            {
                //check if not null
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                // If no setting is stored, the Arabic header is shown by default and the page
                // reads the language as Arabic.
                if (AppLanguage != null)
                {
                    //if arabic show arabic page
                    if (AppLanguage.language.Equals("ar"))
                    {

                        // Reached only for the exact, case-sensitive value "ar"; a value such as
                        // "AR" takes the English branch. If language is null, the Equals call
                        // above throws and the empty catch leaves both stacks as the XAML set
                        // them.
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                    }
                    //if english show english pages
                    else
                    {

                        // Any stored language other than "ar" shows the English stack and the
                        // English title.
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                        this.Title = $"Record";
                    }
                }
                //by default show arabic page
                else
                {
                    // The default lives only in this page's property; this method does not save
                    // it, so a later page reads no stored setting again and falls back the same
                    // way.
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
        /// Handler for the page's own back control; it does the same pop as the hardware back
        /// button below.
        /// </summary>
        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                // Pops the top page of the modal stack. The returned task is not awaited, so the
                // catch sees only exceptions thrown synchronously by the call itself.
                Navigation.PopModalAsync();
            }
            catch (Exception er)
            {
            }
        }
        /// <summary>
        /// back button android
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Android hardware back button: this page does the pop itself and reports the press as
            // handled.
            try
            {
                // The base result is ignored; the page decides what back does.
                base.OnBackButtonPressed();
                // Not awaited, so the method returns before the pop finishes and any later failure
                // of the task does not reach this catch.
                Navigation.PopModalAsync();
                // true tells Xamarin.Forms the press is handled, so the platform's default back
                // handling does not run as well.
                return true;
            }
            catch (Exception ex)
            {
                // false lets the platform handle the press when starting the pop threw
                // synchronously.
                return false;
            }
        }
        /// <summary>
        /// picker month change listener
        /// if month selected pass number month to api to get user record list by month
        /// </summary>
        private async void MonthPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the chart for the month the user picked, always in the current year, so
            // picking December in June requests December of this year. Each SelectedIndex from 0
            // to 11 has its own branch that repeats the OnAppearing load with Month set to index +
            // 1. Index -1, when nothing is selected, matches no branch and leaves the page as it
            // is. Unlike OnAppearing, any exception here replaces the chart with the no-record
            // message.
            try
            {
                // Index 0 is the first picker item, January in both lists.
                if (MonthPicker.SelectedIndex == 0)
                {
                    Month = 1;
                    // Month is stored on the page before the request, so it holds the picked month
                    // even when the request then fails.
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    // While this awaits, another pick can start a second load; whichever load
                    // finishes last sets the chart and label.
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        // An empty list shows the no-record message; a null data list throws and
                        // lands in the catch at the end, which shows the same message.
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // January has 31 days, so padding from a last record on day 22 or
                            // earlier stays inside the month: day 22 gives days 23 through 29.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            // The previous chart's list is discarded; the new chart below gets
                            // only this month's points.
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                // The goal is re-read and re-parsed for every day, so a weight
                                // that does not parse throws on the first item and the catch shows
                                // the no-record message instead of a partial chart.
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // Only Entries is set, so label size and point mode stay at the
                            // Microcharts defaults, unlike the chart built in OnAppearing.
                            Chart1.Chart = new BarChart() { Entries = entries };
                        }
                        else
                        {
                            Chart1.IsVisible = false;
                            label.IsVisible = true;
                            // Same exact "ar" test as in OnAppearing, so the message language
                            // matches the stack chosen at start-up.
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
                        // No response object at all: the same message as an empty month, so the
                        // user cannot tell the two apart.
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
                else if (MonthPicker.SelectedIndex == 1)
                {
                    // Index 1 is February, Month 2.
                    Month = 2;
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // In a 28-day February, a last record on day 22 gives padded days 23
                            // through 28 and then 1 March, labelled "01", because each AddDays(1)
                            // can cross the month boundary.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            // A fresh list replaces the earlier one, so bars from the previously
                            // picked month never mix with February's.
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // The new chart replaces the old one in the same view, which
                            // Chart1.IsVisible above already made visible.
                            Chart1.Chart = new BarChart() { Entries = entries };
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
                else if (MonthPicker.SelectedIndex == 2)
                {
                    // Index 2 is March, Month 3.
                    Month = 3;
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // Padding is skipped from day 23 onward, so a March with a last record
                            // on day 25 ends its chart at day 25.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // Drawn with default label size and point mode, as in every picker
                            // branch.
                            Chart1.Chart = new BarChart() { Entries = entries };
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
                else if (MonthPicker.SelectedIndex == 3)
                {
                    // Index 3 is April, Month 4.
                    Month = 4;
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // April has 30 days, so the longest padding, from day 22, ends on day
                            // 29 and stays inside the month.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                // A zero or negative stored weight gives a goal of 0 or less, so
                                // every day, padded ones included, counts as reached and draws
                                // green.
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // One bar per list element, so a month with records on days 3 and 10
                            // only shows those two bars plus seven padded ones, not a bar for
                            // every calendar day.
                            Chart1.Chart = new BarChart() { Entries = entries };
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
                else if (MonthPicker.SelectedIndex == 4)
                {
                    // Index 4 is May, Month 5.
                    Month = 5;
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // The check uses the last element only, so if the response lists its
                            // records out of date order, the padding starts after whichever date
                            // came last in the list.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // Replaces whatever chart the page showed before, including the one
                            // OnAppearing built for the current month.
                            Chart1.Chart = new BarChart() { Entries = entries };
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
                else if (MonthPicker.SelectedIndex == 5)
                {
                    // Index 5 is June, Month 6.
                    Month = 6;
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // A last record on day 1 gives padded days 2 through 8, so a month
                            // with a single early record still shows eight bars.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // The entries list is the page field, replaced on each load rather
                            // than added to.
                            Chart1.Chart = new BarChart() { Entries = entries };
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
                else if (MonthPicker.SelectedIndex == 6)
                {
                    // Index 6 is July, Month 7.
                    Month = 7;
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // The padding count is fixed at seven days from the last record, not
                            // the number of days left in July.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // Same chart settings as every other picker branch.
                            Chart1.Chart = new BarChart() { Entries = entries };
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
                else if (MonthPicker.SelectedIndex == 7)
                {
                    // Index 7 is August, Month 8.
                    Month = 8;
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // August has 31 days, so padding from any day up to 22 stays inside
                            // the month.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // The chart shows only what the request returned plus padding; no
                            // earlier month is kept.
                            Chart1.Chart = new BarChart() { Entries = entries };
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
                else if (MonthPicker.SelectedIndex == 8)
                {
                    // Index 8 is September, Month 9.
                    Month = 9;
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // September has 30 days, so padding from day 22 ends on day 29, inside
                            // the month.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // As in every branch, the chart is replaced only after all entries are
                            // built, so a failure while building keeps the old chart until the
                            // catch hides it.
                            Chart1.Chart = new BarChart() { Entries = entries };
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
                else if (MonthPicker.SelectedIndex == 9)
                {
                    // Index 9 is October, Month 10.
                    Month = 10;
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // A last record on day 22 gives padded days 23 through 29; day 23
                            // gives none.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // Default label size and point mode, as in every picker branch.
                            Chart1.Chart = new BarChart() { Entries = entries };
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
                else if (MonthPicker.SelectedIndex == 10)
                {
                    // Index 10 is November, Month 11.
                    Month = 11;
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // November has 30 days; the longest padding, from day 22, ends on day
                            // 29.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // Chart replaced as in every other branch.
                            Chart1.Chart = new BarChart() { Entries = entries };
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
                else if (MonthPicker.SelectedIndex == 11)
                {
                    // Index 11 is December, Month 12, and the request still uses the current year,
                    // so December's padding never moves into the next year: from day 22 it ends on
                    // day 29.
                    Month = 12;
                    GetUserListRecord GetUserListRecord = new GetUserListRecord { Month = Month, year = DateTime.Now.Year, UserId = App.UserId };
                    var Responcedata = await ((LifeStyle.ViewModels.AllViewModel)this.BindingContext).GetUserListRecord(GetUserListRecord);
                    if (Responcedata != null)
                    {
                        if (Responcedata.data.Count > 0)
                        {
                            Chart1.IsVisible = true;
                            label.IsVisible = false;
                            var DataIndex = Responcedata.data.Count - 1;
                            // Same padding rule as the other months: seven zero-value days after
                            // the last record when that record falls on day 22 or earlier.
                            if (Responcedata.data[DataIndex].DrinkDate.Day <= 22)
                            {
                                int RestOfDay = Responcedata.data[DataIndex].DrinkDate.Day + 7;
                                for (int i = Responcedata.data[DataIndex].DrinkDate.Day; i < RestOfDay; i++)
                                {
                                    WaterListDurations model = new WaterListDurations
                                    {
                                        DrinkDate = Responcedata.data[DataIndex].DrinkDate.AddDays(1),
                                        TotalWaterQuantityDrink = 0
                                    };
                                    Responcedata.data.Add(model);
                                    DataIndex = Responcedata.data.Count - 1;
                                }
                            }
                            entries = new List<Entry>();
                            foreach (var item in Responcedata.data)
                            {
                                if (item.TotalWaterQuantityDrink >= double.Parse(SqliteService.GetOneObject<RegisterModel>().Weight) * 30)
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#008000"),
                                    });
                                }
                                else
                                {
                                    entries.Add(new Entry((float)item.TotalWaterQuantityDrink)
                                    {
                                        Label = item.DrinkDate.ToString("dd"),
                                        ValueLabel = item.TotalWaterQuantityDrink.ToString(),
                                        Color = SKColor.Parse("#BF1E6E"),
                                    });
                                }
                            }
                            // The last branch; no SelectedIndex outside 0 to 11 changes the page.
                            Chart1.Chart = new BarChart() { Entries = entries };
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
            catch (Exception er)
            {
                // A month that could not be loaded hides the chart of the month shown before.
                Chart1.IsVisible = false;
                // The label is shown even when the failure came from a response that did have
                // data, so it replaces a partly drawn month as well.
                label.IsVisible = true;
                // Same message and exact "ar" test as the branches above; if AppLanguage is null,
                // this line itself throws, and nothing catches that exception inside this handler.
                label.Text = AppLanguage.language.Equals("ar") ? "لا توجد سجلات تم تسجيلها" : "No Record Found";
            }
        }
    }
}
