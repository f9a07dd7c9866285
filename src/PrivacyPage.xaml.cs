/*
 * Displays privacy content as HTML in a WebView and picks the Arabic or English layout from a
 * stored app setting. The constructor loads the XAML, then DetectLanguage reads the saved
 * AppSetting, shows one of two language stacks and keeps the setting in AppLanguage. The
 * constructor then sets an AllViewModel as BindingContext and attaches the slide menu. Each time
 * the page appears, OnAppearing fetches the privacy record through that view model and replaces
 * ContentStack's content with one WebView, showing either the record's HTML or fallback text
 * chosen by the same language rule. Exceptions in every method are caught and dropped, so a
 * failure leaves the page as it was.
 */
using System;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PrivacyPage : SlideOverKit.MenuContainerPage
    {
        /// <summary>
        /// Holds the WebView built by the latest OnAppearing; each call replaces it.
        /// </summary>
        WebView webView;
        public PrivacyPage()
        {
            try
            {
                // Runs first because ArabicStack and EnglishStack, used by DetectLanguage, exist
                // only once the XAML is loaded.
                InitializeComponent();

                // Also fills AppLanguage, which OnAppearing reads later to choose the fallback
                // text.
                DetectLanguage();

                BindingContext = new ViewModels.AllViewModel();
                this.SlideMenu = new SlideMenu();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Shows exactly one stack: Arabic when the stored language is "ar" or no setting is saved,
        /// English for any other value; for example "en" makes EnglishStack visible.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {

                // Returns a single AppSetting from the local SQLite store, or null when none is
                // saved.
                AppLanguage = Services.SqliteService.GetOneObject<Models.AppSetting>();
                if (AppLanguage != null)
                {
                    if (AppLanguage.language.Equals("ar"))
                    {
                        ArabicStack.IsVisible = true;
                        EnglishStack.IsVisible = false;
                    }
                    else
                    {
                        EnglishStack.IsVisible = true;

                        ArabicStack.IsVisible = false;
                    }
                }
                else
                {
                    // With no saved setting Arabic is the default, which agrees with the null
                    // check OnAppearing uses.
                    ArabicStack.IsVisible = true;
                    EnglishStack.IsVisible = false;
                }


            }
            catch (Exception)
            {
            }
        }

        public Models.AppSetting AppLanguage { get; set; }

        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // BindingContext is set in the constructor; if it failed there, this cast or call
                // throws and the catch below ends the handler.
                Models.GenericSetting privacy = await ((ViewModels.AllViewModel)BindingContext).GetPrivacy();
                // OnAppearing runs on every return to this page, so ContentStack (which holds only
                // this WebView) is cleared before the new one is added.
                ContentStack.Children.Clear();
                // There are three outcomes: a record with non-empty DataAbout is rendered as HTML;
                // a record with empty DataAbout, or no record, gets the fallback text.
                if (privacy != null)
                {
                    if (!string.IsNullOrEmpty(privacy.DataAbout))
                    {
                        webView = new WebView();
                        webView.IsVisible = true;
                        webView.HorizontalOptions = LayoutOptions.FillAndExpand;
                        webView.VerticalOptions = LayoutOptions.FillAndExpand;

                        // DataAbout is passed through as raw HTML markup, not as a URL.
                        webView.Source = new HtmlWebViewSource
                        {
                            Html = privacy.DataAbout
                        };
                        ContentStack.Children.Add(webView);
                    }
                    else
                    {
                        // Applies the same rule as DetectLanguage: a null setting or "ar" gives
                        // the Arabic text, and anything else gives English.
                        if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                        {
                            webView = new WebView();
                            webView.IsVisible = true;
                            webView.HorizontalOptions = LayoutOptions.FillAndExpand;
                            webView.VerticalOptions = LayoutOptions.FillAndExpand;
                           
                            webView.Source = new HtmlWebViewSource
                            {
                                Html = "لا يوجد محتوى"
                            };
                            ContentStack.Children.Add(webView);
                        }
                        else
                        {
                           
                            webView = new WebView();
                            webView.IsVisible = true;
                            webView.HorizontalOptions = LayoutOptions.FillAndExpand;
                            webView.VerticalOptions = LayoutOptions.FillAndExpand;
                          
                            webView.Source = new HtmlWebViewSource
                            {
                                Html = "No Content Available"
                            };
                            ContentStack.Children.Add(webView);
                        }
                    }
                }
                else
                {
                    // No privacy record came back, so the fallback text is chosen here with the
                    // same language rule.
                    if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        webView = new WebView();
                        webView.IsVisible = true;
                        webView.HorizontalOptions = LayoutOptions.FillAndExpand;
                        webView.VerticalOptions = LayoutOptions.FillAndExpand;
                        
                        webView.Source = new HtmlWebViewSource
                        {
                            Html = "لا يوجد محتوى"
                        };
                        ContentStack.Children.Add(webView);
                    }
                    else
                    {
                        webView = new WebView();
                        webView.IsVisible = true;
                        webView.HorizontalOptions = LayoutOptions.FillAndExpand;
                        webView.VerticalOptions = LayoutOptions.FillAndExpand;
                    
                        webView.Source = new HtmlWebViewSource
                        {
                            Html = "No Content Available"
                        };
                        ContentStack.Children.Add(webView);
                    }
                }
            }
            catch (Exception)
            {
                // Nothing awaits this async void method, so an error ends here, as in the other
                // handlers; rethrown, it would crash the app.
            }
        }
        /// <summary>
        /// Removes this page from the modal navigation stack; the returned task isn't awaited, so
        /// only exceptions thrown before it returns reach the catch.
        /// </summary>
        void GoBack(object sender, EventArgs e)
        {
            try
            {
                Navigation.PopModalAsync();
            }
            catch 
            {

            }
        }
    }
}
