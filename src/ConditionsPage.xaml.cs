/*
 * Shows a terms-and-conditions page whose text is fetched through the view model and rendered as
 * HTML, with labels and fallback text chosen by the stored app language. The constructor builds
 * the XAML tree, runs DetectLanguage to load AppLanguage and toggle the English and Arabic stacks,
 * then sets an AllViewModel as BindingContext and attaches a slide menu. OnAppearing reads
 * AppLanguage later, so DetectLanguage has to run first; the constructor guarantees that order.
 * Each appearance fetches the settings again and rebuilds the single WebView inside
 * condtionsStack.
 */
using System;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using SlideOverKit;

namespace LifeStyle.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConditionsPage : MenuContainerPage
    {
        
        /// <summary>
        /// Holds the most recent fallback WebView; the HTML content path uses a local variable
        /// instead of this field.
        /// </summary>
        WebView webView;
        /// <summary>
        /// Set by DetectLanguage from the one stored AppSetting; null means no setting is stored,
        /// which both DetectLanguage and OnAppearing treat as Arabic.
        /// </summary>
        public AppSetting AppLanguage { get; set; }

        public ConditionsPage()
        {
            try
            {
                // Must come before DetectLanguage, which reads EnglishStack and ArabicStack from
                // the XAML tree.
                InitializeComponent();
                DetectLanguage();
                // OnAppearing casts BindingContext back to AllViewModel, so it has to be this
                // type.
                BindingContext = new AllViewModel();

                // Gives ShowMenu in OpenSlideMenu a menu to open.
                SlideMenu = new SlideMenu();
            }
            catch(Exception ex)
            {

            }
          
        }


        /// <summary>
        /// Because this override is async void, callers do not wait for the fetch, and the WebView
        /// is added after the awaited call returns.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                // Runs on every appearance, so condtionsStack (which holds only this WebView) is
                // cleared before the new one is added.
                GenericSetting itemSettings = await ((AllViewModel)BindingContext).GetTermsAndConditions();
                condtionsStack.Children.Clear();

                // There are three outcomes: settings with non-empty DataAbout show that HTML,
                // settings with empty DataAbout show fallback text, and null settings show the
                // same fallback text.
                if (itemSettings != null)
                {
                    if (!string.IsNullOrEmpty(itemSettings.DataAbout))
                    {
                        // DataAbout is treated as raw HTML markup through HtmlWebViewSource and is
                        // not loaded from a URL.
                        var contentView = new WebView();
                        contentView.IsVisible = true;
                        contentView.HorizontalOptions = LayoutOptions.FillAndExpand;
                        contentView.VerticalOptions = LayoutOptions.FillAndExpand;
                        var htmlSource = new HtmlWebViewSource();
                        htmlSource.Html = itemSettings.DataAbout;
                        contentView.Source = htmlSource;
                        condtionsStack.Children.Add(contentView);
                    }
                    else
                    {
                        // A null AppLanguage or the code "ar" picks the Arabic fallback text; any
                        // other code, such as "en", picks "No Content Available".
                        if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                        {
                            webView = new WebView();
                            webView.IsVisible = true;
                            webView.HorizontalOptions = LayoutOptions.FillAndExpand;
                            webView.VerticalOptions = LayoutOptions.FillAndExpand;
                            var htmlSource = new HtmlWebViewSource();
                            htmlSource.Html = "لا يوجد محتوى";
                            webView.Source = htmlSource;
                            condtionsStack.Children.Add(webView);

                        }
                        else
                        {
                            webView = new WebView();
                            webView.IsVisible = true;
                            webView.HorizontalOptions = LayoutOptions.FillAndExpand;
                            webView.VerticalOptions = LayoutOptions.FillAndExpand;
                            var htmlSource = new HtmlWebViewSource();
                            htmlSource.Html = "No Content Available";
                            webView.Source = htmlSource;
                            condtionsStack.Children.Add(webView);
                        }

                    }
                }
                else
                {
                    // This repeats the language choice for the case where the view model returns
                    // no settings object at all.
                    if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        webView = new WebView();
                        webView.IsVisible = true;
                        webView.HorizontalOptions = LayoutOptions.FillAndExpand;
                        webView.VerticalOptions = LayoutOptions.FillAndExpand;
                        var htmlSource = new HtmlWebViewSource();
                        htmlSource.Html = "لا يوجد محتوى";
                        webView.Source = htmlSource;
                        condtionsStack.Children.Add(webView);

                    }
                    else
                    {
                        webView = new WebView();
                        webView.IsVisible = true;
                        webView.HorizontalOptions = LayoutOptions.FillAndExpand;
                        webView.VerticalOptions = LayoutOptions.FillAndExpand;
                        var htmlSource = new HtmlWebViewSource();
                        htmlSource.Html = "No Content Available";
                        webView.Source = htmlSource;
                        condtionsStack.Children.Add(webView);
                    }
                }
     
            }
            catch ( Exception Ex)
            {

            }

        }

        public void DetectLanguage()
        {
            try
            {
                // Reads the single AppSetting record through SqliteService; the rest of the page
                // only looks at its language field.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // Only the exact code "ar" selects Arabic; every other stored value shows the
                    // English stack.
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
                    // With no stored setting, Arabic is the default, which matches the fallback
                    // choice in OnAppearing.
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }

            }
            catch (Exception Ex)
            {

            }
        }
        private void OpenSlideMenu(object sender, EventArgs e)
        {
            try
            {
                // ShowMenu uses the SlideMenu assigned in the constructor.
                ShowMenu();
            }
            catch (Exception Ex)
            {

            }
        }

        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                // Pops the top page off the modal navigation stack.
                Navigation.PopModalAsync();

            }
            catch (Exception Ex)
            {

            }
        }
    }
}
