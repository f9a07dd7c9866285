/*
 * Builds the slide-out side menu, choosing either an Arabic right-to-left item list or an English
 * left-to-right one from the stored language setting, and fills the profile header from the
 * locally stored user. The constructor calls DetectLanguage first, so AppLanguage is set before it
 * picks which ListView to show and which builder, SetMenu or SetEnglishMenu, fills it.
 * MenuList_ItemTapped serves both lists and routes each tap by comparing the item's title with its
 * Arabic and English strings, so the titles in the builders and in the handler must stay
 * identical. Logging out calls the view model, drops the local tables and returns to LoginPage.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using LifeStyle.Views.User;
using Plugin.Connectivity;
using Plugin.LatestVersion;
using Plugin.Share;
using Plugin.Share.Abstractions;
using SlideOverKit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace LifeStyle.Views
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SlideMenu : SlideMenuView
    {
         
        /// <summary>
        /// DetectLanguage loads this from SQLite. It stays null when no setting row exists or the
        /// read throws, and the code treats null as Arabic throughout.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        /// <summary>
        /// Holds the list from the most recent SetMenu or SetEnglishMenu call; each call replaces
        /// it.
        /// </summary>
        public List<MenuItemModel> MenuListItems { get; set; }

        /// <summary>
        /// The locally stored user row, read during construction. When it is null the header shows
        /// the default image and hides the name label.
        /// </summary>
        public RegisterModel LoggedUser { get; set; }
        /// <summary>
        /// Every exception during setup is swallowed, so a failure partway through leaves the menu
        /// with whatever it had set up to that point.
        /// </summary>
        public SlideMenu()
        {
            try
            {
                InitializeComponent();
                // Must run before the language branch below, which reads AppLanguage.
                DetectLanguage();

                // The logout branch casts BindingContext back to AllViewModel, so it must stay
                // that type.
                BindingContext = new AllViewModel();

                // Both branches make the menu half the screen width; only the profile image size
                // differs. A 360-wide screen gives a 180-wide menu with a 120 image, and a
                // 320-wide screen gives 160 with an 80 image.
                if (App.ScreenWidth >= 360)
                {
                    WidthRequest = (App.ScreenWidth / 2);
                    myProfileImage.HeightRequest = 120;
                    myProfileImage.WidthRequest = 120;
                }
                else
                {
                    WidthRequest = (App.ScreenWidth / 2);
                    myProfileImage.HeightRequest = 80;
                    myProfileImage.WidthRequest = 80;
                }

                // With no stored language setting the menu defaults to Arabic, right to left, and
                // no version text is set; the logged user is read in both cases.
                if (AppLanguage != null)
                {
                     

                    LoggedUser = SqliteService.GetOneObject<RegisterModel>();
                    // Any language value other than "ar" falls through to the English layout.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        // Labels the installed version number, read from the latest-version
                        // plugin, with an Arabic prefix.
                        appVersion.Text = "رقم الإصدار : " + CrossLatestVersion.Current.InstalledVersionNumber;

                        // The XAML contains both ListViews. Only the visible one is given items.
                        MenuList.IsVisible = true;
                        EnglishMenuList.IsVisible = false;


                        MenuList.ItemsSource = SetMenu();
                       
                        IsFullScreen = true;
                        // Right-to-left follows Arabic reading order; the English branch slides
                        // left-to-right.
                        MenuOrientations = MenuOrientation.RightToLeft;
                        BackgroundViewColor = Color.Transparent;
                    }
                    else
                    {
                        appVersion.Text = "App Version : " + CrossLatestVersion.Current.InstalledVersionNumber;

                        MenuList.IsVisible = false;
                        EnglishMenuList.IsVisible = true;

                        EnglishMenuList.ItemsSource = SetEnglishMenu();
                       
                        IsFullScreen = true;
                        MenuOrientations = MenuOrientation.LeftToRight;
                        BackgroundViewColor = Color.Transparent;
                    }
                }
                else
                {
                    // Uses the same layout as the "ar" case, but appVersion keeps the text it has
                    // from the XAML.
                    LoggedUser = SqliteService.GetOneObject<RegisterModel>();
                    MenuList.IsVisible = true;
                    EnglishMenuList.IsVisible = false;

                    MenuList.ItemsSource = SetMenu();

                    IsFullScreen = true;
                    MenuOrientations = MenuOrientation.RightToLeft;
                    BackgroundViewColor = Color.Transparent;
                }

                if (LoggedUser != null)
                {
                    // A null or empty Photo falls back to the bundled image named "profile_image".
                    // Otherwise the stored file name is appended to the API image base URL.
                    if (string.IsNullOrEmpty(LoggedUser.Photo))
                    {
                        myProfileImage.Source = "profile_image";
                    }
                    else
                    {
                        myProfileImage.Source = ApiService.ImageUrl + LoggedUser.Photo;
                    }
                    // The name label shows the MaritalStatus field when it has a value and is
                    // hidden when it does not.
                    if (!string.IsNullOrEmpty(LoggedUser.MaritalStatus))
                    {
                        userName.IsVisible = true;
                        userName.Text = LoggedUser.MaritalStatus;
                    }
                    else
                    {
                        userName.IsVisible = false;
                    }

                }
                else
                {
                    userName.IsVisible = false;
                    myProfileImage.Source = "profile_image";
                }
            }
            catch (Exception)
            {
            }
        }




        /// <summary>
        /// Builds the nine Arabic items in display order. Each title also serves as a key that
        /// MenuList_ItemTapped compares against, so changing a title here requires the same change
        /// there. textColor holds a color string, either "Black" or a hex value.
        /// </summary>
        public List<MenuItemModel> SetMenu()
        {
            MenuListItems = new List<MenuItemModel>
            {
                new MenuItemModel
                {
                    textColor="Black",
                    icon = "home",
                    title = "الصفحة الرئيسية",
                },

                                new MenuItemModel
                {
                    textColor="Black",
                    icon = "about",
                    title = "عن لايف ستايل",
                },
                new MenuItemModel
                {

                    textColor="#BF1E6E",
                    icon = "contact",
                    title = "تواصل معنا",
                },
                new MenuItemModel
                {
                    textColor="Black",

                    icon = "share",
                    title = "مشاركة",
                },
                new MenuItemModel
                {

                    textColor="#BF1E6E",
                    icon = "rate",
                    title = "تقييم",
                },
               
                new MenuItemModel
                {

                    textColor="Black",
                    icon = "conditions",
                    title = "الخصوصية",
                },
                new MenuItemModel
                {
                    textColor="#BF1E6E",
                    icon = "contact",
                    title = "تابعنا",
                },
                   new MenuItemModel
                {

                                        textColor="Black",

                    icon = "setting",
                    title = "اللغة",
                },
                  new MenuItemModel
                {

                    textColor="#BF1E6E",
                    icon = "exit",
                    title = "خروج",
                },
            };

            return MenuListItems;
        }




        /// <summary>
        /// Holds the same nine entries as SetMenu, with the same icons and colors in the same
        /// order, but with English titles. The two lists must keep matching positions, and the tap
        /// handler must know both titles of each entry.
        /// </summary>
        public List<MenuItemModel> SetEnglishMenu()
        {
            MenuListItems = new List<MenuItemModel>
            {
                new MenuItemModel
                {
                    textColor="Black",
                    icon = "home",
                    title = "Home",
                },

                                new MenuItemModel
                {
                    textColor="Black",
                    icon = "about",
                    title = "About Us",
                },
                new MenuItemModel
                {

                    textColor="#BF1E6E",
                    icon = "contact",
                    title = "Contact Us",
                },
                new MenuItemModel
                {
                    textColor="Black",

                    icon = "share",
                    title = "Share",
                },
                new MenuItemModel
                {

                    textColor="#BF1E6E",
                    icon = "rate",
                    title = "Rate",
                },

                new MenuItemModel
                {

                    textColor="Black",
                    icon = "conditions",
                    title = "Privacy",
                },
                new MenuItemModel
                {
                    textColor="#BF1E6E",
                    icon = "contact",
                    title = "Follow Us",
                },
                   new MenuItemModel
                {

                    textColor="Black",

                    icon = "setting",
                    title = "Language",
                },
                  new MenuItemModel
                {

                    textColor="#BF1E6E",
                    icon = "exit",
                    title = "LogOut",
                },
            };

            return MenuListItems;
        }





        /// <summary>
        /// Opens the profile page modally when App.UserId is set. Otherwise it replaces the main
        /// page with LoginPage and shows a toast, in Arabic when the language is null or "ar" and
        /// in English otherwise.
        /// </summary>
        private async void OpenProfilePage(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(App.UserId))
                {
                   
                        await Navigation.PushModalAsync(new PersonalInformationsPage());  
                }
                else
                {
                    App.Current.MainPage = new LoginPage();

                    // The null test comes first, so a missing setting counts as Arabic rather than
                    // throwing.
                    if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast("يجب تسجيل الدخول");
                    }
                    else
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast("Must Login");
                    }
                }
            }
            catch (Exception)
            {
            }
        }




        /// <summary>
        /// Dispatches on the tapped item's title, checking the Arabic and the English string in
        /// each branch. A title that matches no branch does nothing, and any exception is
        /// swallowed.
        /// </summary>
        private async void MenuList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
               
                var menu = (MenuItemModel)e.Item;

                if (menu.title.Equals("الصفحة الرئيسية") || menu.title.Equals("Home"))
                {
                        // Replaces the whole main page rather than pushing onto the stack, so
                        // there is no back navigation to the page that was showing.
                        App.Current.MainPage = new HomePage();
                        this.HideWithoutAnimations();
                 
                }
                else if (menu.title.Equals("ملفي") || menu.title.Equals("Profile"))
                {

                        await Navigation.PushModalAsync(new PersonalInformationsPage());

                        this.HideWithoutAnimations();

                }
                else if (menu.title.Equals("اللغة") || menu.title.Equals("Language"))
                {

                        await Navigation.PushModalAsync(new SettingPage());

                        this.HideWithoutAnimations();

                }
                else if (menu.title.Equals("مشاركة") || menu.title.Equals("Share"))
                {
                        // Share and Rate check connectivity first. When offline, they show a
                        // one-second toast, which is in Arabic for both languages, and close the
                        // menu.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                        // Shares a text label and the app's store page link through the share
                        // plugin.
                        await CrossShare.Current.Share(new ShareMessage
                        {
                            Text = "Lifestyle App",
                            Title = "",
                            Url = "https://play.google.com/store/apps/details?id=com.LifeStyle&hl=en"
                        });
                        
                        }
                        else
                        {
                            Acr.UserDialogs.UserDialogs.Instance.Toast("تأكد من وجود إنترنت", TimeSpan.FromSeconds(1));

                            this.HideWithoutAnimations();
                        }

                }

                else if (menu.title.Equals("تقييم") || menu.title.Equals("Rate"))
                {
                        if (CrossConnectivity.Current.IsConnected)
                        {
                        string url = "https://play.google.com/store/apps/details?id=com.LifeStyle&hl=en";
                        // Opens the same store page link in the browser.
                        await CrossShare.Current.OpenBrowser(url);

                        }
                        else
                        {
                            Acr.UserDialogs.UserDialogs.Instance.Toast("تأكد من وجود إنترنت", TimeSpan.FromSeconds(1));

                            this.HideWithoutAnimations();
                        }

                }

                else if (menu.title.Equals("تواصل معنا") || menu.title.Equals("Contact Us"))
                {
                        await Navigation.PushModalAsync(new ContactUsPage());
                    this.HideWithoutAnimations();

                }

                else if (menu.title.Equals("عن لايف ستايل") || menu.title.Equals("About Us"))
                {
                        await Navigation.PushModalAsync(new AboutLifeStylePage());
                    this.HideWithoutAnimations();

                }
                else if (menu.title.Equals("الخصوصية") || menu.title.Equals("Privacy"))
                {
                        await Navigation.PushModalAsync(new PrivacyPage());
                    this.HideWithoutAnimations();

                }

                else if (menu.title.Equals("تابعنا") || menu.title.Equals("Follow Us"))
                {
                        await Navigation.PushModalAsync(new FollowUsPage());
                    this.HideWithoutAnimations();

                }

               
                else if (menu.title.Equals("خروج") || menu.title.Equals("LogOut"))
                {
                    // Calls the view model's LogOut only when App.UserId is set, then clears each
                    // local table in turn. Each table sits in its own try, so a failure on one
                    // does not stop the others.
                    try
                    {
                          if (!string.IsNullOrEmpty(App.UserId))
                        {
                            
                            // If this call throws, the table clearing below is skipped and the
                            // outer catch sends the user to LoginPage.
                            await ((AllViewModel)BindingContext).LogOut(App.UserId);
                        }

                        try
                        {
                            var user = SqliteService.GetOneObject<RegisterModel>();

                            // Drops the table only when it holds a row; an empty table is left in
                            // place.
                            if (user != null)
                            {
                                SqliteService.DropTable<RegisterModel>();

                            }
                        }
                        catch { }
                        try
                        {
                            var water = SqliteService.GetOneObject<WaterSettingModel>();

                            if (water != null)
                            {
                                SqliteService.DropTable<WaterSettingModel>();

                            }
                        }
                        catch { }

                        try
                        {
                            var calories = SqliteService.GetOneObject<CaloryCalculatorModel>();

                            if (calories != null)
                            {
                                SqliteService.DropTable<CaloryCalculatorModel>();

                            }
                        }
                        catch { }

                        try
                        {
                            var duration = SqliteService.GetOneObject<WaterListDurations>();

                            if (duration != null)
                            {
                                SqliteService.DropTable<WaterListDurations>();

                            }
                        }
                        catch { }

                    }
                    catch (Exception)
                    {


                        App.Current.MainPage = new LoginPage();
                        this.HideWithoutAnimations();

                    }


                    finally
                    {

                        // finally runs whether or not the logout steps threw, so every logout ends
                        // on LoginPage with the menu hidden.
                        App.Current.MainPage = new LoginPage();
                        this.HideWithoutAnimations();
                    }

                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Reads the single stored AppSetting row. Exceptions are swallowed, which leaves
        /// AppLanguage as it was, null on a first call.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
               
                    AppLanguage = SqliteService.GetOneObject<AppSetting>();
               
            }
            catch (Exception  )
            {
            }
        }



    }


    /// <summary>
    /// Plain data for one menu row: the icon name, the display title that also keys the tap
    /// handler, and the text color string.
    /// </summary>
    public class MenuItemModel
    {
        public string icon { get; set; }
        public string title { get; set; }
        public string textColor { get; set; }
    }
}
