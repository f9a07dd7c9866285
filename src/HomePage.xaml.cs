/*
 * Drives the home screen. It picks the Arabic or English layout from the stored language setting,
 * greets the registered user, and fills four feature tiles with images. Those images come from a
 * local SQLite cache or, when the cache is empty, from the server, and are then cached. The
 * constructor runs DetectLanguage, which must set AppLanguage before OnAppearing reads it. Each
 * appearance also fetches water settings and, when online, checks for a newer release, clearing
 * both image caches and showing an update popup if one exists. Tile taps open modal sections, and
 * the back button opens an exit popup.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using LifeStyle.Services;
using LifeStyle.Views.Calculator_Weight;
using LifeStyle.Views.TrackerActivitiesPages;
using LifeStyle.Views.WaterPages;
using SlideOverKit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LifeStyle.Models;
using LifeStyle.ViewModels;
using Plugin.LatestVersion;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using CarouselView.FormsPlugin.Abstractions;
using Microcharts;
using SkiaSharp;
using Plugin.FirebasePushNotification;
using Acr.UserDialogs;

namespace LifeStyle.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : MenuContainerPage
    {
        /// <summary>
        /// Set by DetectLanguage from the stored AppSetting row, or to a new Arabic setting when
        /// none is stored. OnAppearing compares its language with "ar" and "en" and passes it in
        /// the device info.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        /// <summary>
        /// Holds the last server image response; it stays null until a cache miss makes OnAppearing
        /// call GetImages.
        /// </summary>
        public ResponseModel response { get; set; }
        public HomePage()
        {
            try
            {
                InitializeComponent();
                // The slide menu must exist before OpenSlideMenu calls ShowMenu or OnDisappearing
                // calls HideMenu.
                SlideMenu = new SlideMenu();
                // OnAppearing casts BindingContext to AllViewModel for its server calls, so it
                // must stay that type.
                BindingContext = new AllViewModel();
                                
                // Runs after InitializeComponent because it sets visibility and flow direction on
                // named elements from the XAML.
                DetectLanguage();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it, and errors after an await surface only in the
        /// outer try.
        /// </summary>
        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                try
                {
                    // The greeting appends the stored RegisterModel row's MaritalStatus value
                    // after a prefix in the page language.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        welcome.Text = "أهلا بك " + SqliteService.GetOneObject<RegisterModel>().MaritalStatus;
                    }
                    else
                    {
                        welcome.Text = "Welcome " + SqliteService.GetOneObject<RegisterModel>().MaritalStatus;
                    }

                    // Gender "1" picks the boy image; any other value picks the girl image.
                    if(SqliteService.GetOneObject<RegisterModel>().Gender.Equals("1"))
                    {
                        character.Source = "boy";
                    }
                    else
                    {
                        character.Source = "girl";
                    }
                }
                catch (Exception)
                {
                    // Reached when reading the registration row or its fields throws; the greeting
                    // then has no suffix and the boy image is used.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        welcome.Text = "أهلا بك";
                    }
                    else
                    {
                        welcome.Text = "Welcome";
                    }

                    character.Source = "boy";
                }

                // Integer division: on a 360-wide screen weightSize is 40, so each tile requests a
                // width of 3 × 40 = 120.
                int weightSize = App.ScreenWidth / 9;

                #region GetImages
                // Carries the page language and the screen size, as strings, into GetImages.
                var deviceInfo = new DeviceInfo { AppLanguage = AppLanguage.language, DeviceHeight = App.ScreenHeight.ToString(), DeviceWidth = App.ScreenWidth.ToString() };

                // Only the exact value "en" uses the English cache; any other language, including
                // the Arabic default, reads and fills the Arabic cache.
                if (AppLanguage.language.Equals("en"))
                {
                    var imageSlider = SqliteService.GetOneObject<ImagesModelEnglish>();
                    // A cached row already holds full URLs, so it is used as is, with no network
                    // call.
                    if (imageSlider != null)
                    {
                        remWater.Source = imageSlider.water;
                        remWater.WidthRequest = 3 * weightSize;

                        gym.Source = imageSlider.gym;
                        gym.WidthRequest = 3 * weightSize;

                        calculateCalorie.Source = imageSlider.cal;
                        calculateCalorie.WidthRequest = 3 * weightSize;

                        calWeight.Source = imageSlider.weight;
                        calWeight.WidthRequest = 3 * weightSize;
                    }
                    else
                    {
                        // Cache miss: the response carries paths, and ApiService.ImageUrl is
                        // prefixed to each before it is used as an image source.
                        response = await (BindingContext as AllViewModel).GetImages(deviceInfo);

                        if (response != null)
                        {
                            remWater.Source = ApiService.ImageUrl + response.data.water;
                            remWater.WidthRequest = 3 * weightSize;

                            gym.Source = ApiService.ImageUrl + response.data.gym;
                            gym.WidthRequest = 3 * weightSize;

                            calculateCalorie.Source = ApiService.ImageUrl + response.data.cal;
                            calculateCalorie.WidthRequest = 3 * weightSize;

                            calWeight.Source = ApiService.ImageUrl + response.data.weight;
                            calWeight.WidthRequest = 3 * weightSize;

                            // All six paths, including consalt and prog that this page does not
                            // show, are stored with the prefix already applied. This is why the
                            // cached branch uses them directly.
                            ImagesModelEnglish modelEnglish = new ImagesModelEnglish
                            {
                                consalt = ApiService.ImageUrl + response.data.consalt,
                                gym = ApiService.ImageUrl + response.data.gym,
                                prog = ApiService.ImageUrl + response.data.prog,
                                water = ApiService.ImageUrl + response.data.water,
                                weight = ApiService.ImageUrl + response.data.weight,
                                cal = ApiService.ImageUrl + response.data.cal
                            };

                            // Once this row exists, later appearances take the cached branch until
                            // the version check drops the table.
                            SqliteService.Insert(ref modelEnglish);
                        }
                    }


                }
                else
                {
                    // Mirrors the English branch, but reads and writes the ImagesModelArabic
                    // table.
                    var imageSlider = SqliteService.GetOneObject<ImagesModelArabic>();
                    if (imageSlider != null)
                    {
                        remWater.Source = imageSlider.water;
                        remWater.WidthRequest = 3 * weightSize;

                        gym.Source = imageSlider.gym;
                        gym.WidthRequest = 3 * weightSize;

                        calculateCalorie.Source = imageSlider.cal;
                        calculateCalorie.WidthRequest = 3 * weightSize;

                        calWeight.Source = imageSlider.weight;
                        calWeight.WidthRequest = 3 * weightSize;
                    }
                    else
                    {
                        response = await (BindingContext as AllViewModel).GetImages(deviceInfo);

                        if (response != null)
                        {
                            remWater.Source = ApiService.ImageUrl + response.data.water;
                            remWater.WidthRequest = 3 * weightSize;

                            gym.Source = ApiService.ImageUrl + response.data.gym;
                            gym.WidthRequest = 3 * weightSize;

                            calculateCalorie.Source = ApiService.ImageUrl + response.data.cal;
                            calculateCalorie.WidthRequest = 3 * weightSize;

                            calWeight.Source = ApiService.ImageUrl + response.data.weight;
                            calWeight.WidthRequest = 3 * weightSize;

                            ImagesModelArabic model = new ImagesModelArabic
                            {
                                consalt = ApiService.ImageUrl + response.data.consalt,
                                gym = ApiService.ImageUrl + response.data.gym,
                                prog = ApiService.ImageUrl + response.data.prog,
                                water = ApiService.ImageUrl + response.data.water,
                                weight = ApiService.ImageUrl + response.data.weight,
                                cal = ApiService.ImageUrl + response.data.cal
                            };

                            SqliteService.Insert(ref model);
                        }
                    }
                }
                #endregion

                //Update Token FireBase
                CrossFirebasePushNotification.Current.OnTokenRefresh += (s, p) =>
                {
                    string token = p.Token;
                };

                // Fetched for App.UserId on every appearance. A null result leaves local data
                // untouched; otherwise the setting is inserted into SQLite.
                WaterSettingModel waterSetting = await (BindingContext as AllViewModel).GetWaterSetting(App.UserId);

                if(waterSetting != null)
                {
                    SqliteService.Insert(ref waterSetting);
                }

                try
                {
                    // The version check is skipped entirely when there is no connection.
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        //start check version
                        bool isUsingLatestVersion = await CrossLatestVersion.Current.IsUsingLatestVersion();

                        // An outdated install clears both image cache tables, so the next
                        // appearance fetches fresh images from the server, then shows the update
                        // popup.
                        if (!isUsingLatestVersion)
                        {
                            try
                            {
                                // Each table drop has its own try, so a failure on the Arabic
                                // table does not stop the English one or the popup.
                                if (SqliteService.GetOneObject<ImagesModelArabic>() != null)
                                {
                                    SqliteService.DropTable<ImagesModelArabic>();
                                }

                            }
                            catch
                            {

                            }

                            try
                            {
                                if (SqliteService.GetOneObject<ImagesModelEnglish>() != null)
                                {
                                    SqliteService.DropTable<ImagesModelEnglish>();
                                }

                            }
                            catch{}


                            await PopupNavigation.Instance.PushAsync(new UpdateAppPopUp());
                        }
                        //end check version
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }

       
        /// <summary>
        /// Each tile handler pushes its section modally. PushAsync is not awaited, so the try only
        /// catches errors raised before the push's first await.
        /// </summary>
        private void OpenCalculatorpage(object sender, EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new MainCalculatorButtonsPage());
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Opens the activity tracker section modally, like the other tile handlers.
        /// </summary>
        private void OpenMainTrackerActivitiesPage(object sender, EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new MainTrakerButtonsPage());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the calorie calculator modally, like the other tile handlers.
        /// </summary>
        private void OpenCalorieCalculatorPage(object sender, EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new CalorieCalculatorPage());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the water section modally, like the other tile handlers.
        /// </summary>
        private void OpenWaterPage(object sender, EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new MainWaterButtonsPage());
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// When no language setting is saved, Arabic is the default, and the page reads it as
        /// Arabic. Right-to-left flow is set only for Arabic.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                // Reads the single stored AppSetting row; a null result leads to the Arabic
                // default below.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    if (AppLanguage.language.Equals("ar"))
                    {
                        ArabicStack.IsVisible = true;
                        EnglishStack.IsVisible = false;
                        // Only Arabic flips the scroll view to right-to-left; the English branch
                        // leaves the flow direction unchanged.
                        scrollView.FlowDirection = FlowDirection.RightToLeft;
                    }
                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                    }
                }
                else
                {
                    // This in-memory default is not saved, so the lookup repeats each time the
                    // page is constructed.
                    AppLanguage = new AppSetting { language = "ar" };
                    ArabicStack.IsVisible = true;
                    EnglishStack.IsVisible = false;
                    scrollView.FlowDirection = FlowDirection.RightToLeft;
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns a new list on each call with three slide image file names in a fixed order.
        /// EnglishSlideImages keeps the same order with an _en suffix.
        /// </summary>
        public List<ImageModel> ArabicSlideImages()
        {
            return new List<ImageModel>()
            {
                new ImageModel
                {
                    ImagePath = "slide_rem.jpg"
                },

                 new ImageModel
                {
                    ImagePath = "slide_gym.jpg"
                },

                  new ImageModel
                {
                    ImagePath = "slide_cal.jpg"
                }
            };
        }

        /// <summary>
        /// Same three slides as ArabicSlideImages, using the _en variants of each file.
        /// </summary>
        public List<ImageModel> EnglishSlideImages()
        {
            return new List<ImageModel>()
            {
                new ImageModel
                {
                    ImagePath = "slide_rem_en.jpg"
                },

                 new ImageModel
                {
                    ImagePath = "slide_gym_en.jpg"
                },

                  new ImageModel
                {
                    ImagePath = "slide_cal_en.jpg"
                }
            };
        }

        private void OpenSlideMenu(object sender, EventArgs e)
        {
            try
            {
                // ShowMenu comes from the SlideOverKit MenuContainerPage base and displays the
                // SlideMenu assigned in the constructor.
                ShowMenu();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Every path returns true, so the system back action never closes this page directly.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // The base result is ignored; the return values below decide the outcome.
                base.OnBackButtonPressed();
                // With any popup already open, nothing more is pushed, so repeated presses do not
                // stack exit popups.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    return true;
                }

                // Otherwise the CloseApp popup is pushed without awaiting, and the press is
                // reported as handled.
                PopupNavigation.Instance.PushAsync(new CloseApp());
                return true;
            }
            catch (Exception)
            {
                return true;
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Closes the slide menu when the page goes away, so it is not still open when the page
            // shows again.
            HideMenu();
        }
    }
}
