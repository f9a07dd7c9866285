/*
 * Shows the app's about text as HTML in a WebView, with either an English or an Arabic layout
 * chosen from a stored setting. The constructor builds the XAML tree, picks the layout with
 * DetectLanguage and then sets an AllViewModel as the binding context. Each time the page appears,
 * OnAppearing asks that view model for the about data and rebuilds the WebView. GoBack closes the
 * page. Every method catches its own exceptions and leaves the page as it was.
 */
using System;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutLifeStylePage : SlideOverKit.MenuContainerPage
    {
        /// <summary>
        /// Set by DetectLanguage from local storage. It stays null when no setting is stored.
        /// </summary>
        public AppSetting AppLanguage { get; set; }

        public AboutLifeStylePage()
        {
            try
            {
                InitializeComponent();
                // Must run after InitializeComponent, because it sets the visibility of
                // EnglishStack and ArabicStack, which the XAML creates.
                DetectLanguage();
                BindingContext = new AllViewModel();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// This is async void because it overrides the void OnAppearing. It casts BindingContext,
        /// so the view model set in the constructor must already be there.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // OnAppearing runs on every return to this page, so AboutStack (which holds only
                // this WebView) is cleared before the new one is added.
                var about = await ((AllViewModel)BindingContext).GetAboutUs();
                AboutStack.Children.Clear();
                if (about != null)
                {
                    // Both a null and an empty DataAbout fall back to the same placeholder text.
                    if(!string.IsNullOrEmpty(about.DataAbout))
                    {
                        var AboutWebView = new WebView
                        {
                            IsVisible = true,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Source = new HtmlWebViewSource
                            {
                                Html = about.DataAbout
                            }
                        };
                        AboutStack.Children.Add(AboutWebView);
                    }
                    else
                    {
                        var AboutWebView = new WebView
                        {
                            IsVisible = true,
                            Source = new HtmlWebViewSource
                            {
                                Html = "No Content Available"
                            }
                        };
                        AboutStack.Children.Add(AboutWebView);
                    }
                }
                else
                {
                    var AboutWebView = new WebView
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Source = new HtmlWebViewSource
                        {
                            Html = "No Content Available"
                        }
                    };
                    AboutStack.Children.Add(AboutWebView);
                }
            }
            catch
            {
            }
        }

        public void DetectLanguage()
        {
            try
            {
                // The first step loads the stored AppSetting. The stacks then show Arabic when
                // there is no setting or its language is "ar".
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if(AppLanguage != null)
                {
                    // This is an exact, case-sensitive match. For example, "AR" or "en" both lead
                    // to the English stack.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                    }
                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                    }
                }
                else
                {
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        void GoBack(System.Object sender, System.EventArgs e)
        {
            try
            {
                // This pops the modal stack, so the page expects to have been opened with
                // PushModalAsync.
                Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
