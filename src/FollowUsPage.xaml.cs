/*
 * Shows the app's contact details and social-media links, with labels in English or Arabic. The
 * constructor builds the XAML, attaches an AllViewModel and picks the language layout from the
 * AppSetting returned by SqliteService. Each time the page appears, it fetches the about data
 * through that view model and shows only the rows that have values. The fetched GenericSetting is
 * kept in a property, and the tap handlers read it to open links in the browser. Failures in
 * loading or in language detection are caught and ignored, which leaves the controls as they were.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LifeStyle.Models;
using LifeStyle.ViewModels;
using LifeStyle.Services;
using Xamarin.Forms.Internals;
using Newtonsoft.Json;

namespace LifeStyle.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FollowUsPage : ContentPage
    {
        /// <summary>
        /// Holds the setting read in DetectLanguage. It is set only once, from the constructor, so
        /// a language change made later does not reach a page instance that already exists.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
         /// <summary>
         /// Set on each OnAppearing and read by the tap handlers. It stays null until the first
         /// fetch returns, and a fetch that throws leaves the previous value in place.
         /// </summary>
         public GenericSetting about { get; set; }
      
        public FollowUsPage()
        {
            // Must come first, because DetectLanguage and the other methods use the named XAML
            // elements that this call creates.
            InitializeComponent();

            // OnAppearing casts BindingContext back to AllViewModel, so replacing it with any
            // other type makes that cast throw, and the throw is silently caught.
            this.BindingContext = new AllViewModel();

            DetectLanguage();
        }
        /// <summary>
        /// Runs on every appearance, so the contact data is fetched again each time the page comes
        /// back into view. Row visibility is set here, while layout direction and label text are
        /// set once in DetectLanguage; the two do not interfere.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
              
                base.OnAppearing();
                // If the fetch returns null, reading about.DataContact below throws, and the catch
                // hides it; every row then keeps its XAML or previous visibility.
                about = await ((AllViewModel)BindingContext).GetAboutUs();

                // Each of the seven rows below follows the same rule: a row is visible only when
                // its value is neither null nor empty, and its text is set only in that case.
                if (about.DataContact != null)
                {
                    englishMoreData.IsVisible = true;



                    if (!string.IsNullOrEmpty(about.DataContact.Website))
                    {
                        WebsiteStack.IsVisible = true;

                        englishWebsite.Text =about.DataContact.Website;


                    }

                    else
                    {
                        WebsiteStack.IsVisible = false;

                    }
                    // The phone row appears when either part is present, not only when both are.
                    if (!string.IsNullOrEmpty(about.DataContact.Phone) || !string.IsNullOrEmpty(about.DataContact.PhoneNumber))
                    {
                        PhoneStack.IsVisible = true;
                        // The two parts are joined with a single space. For example, Phone "+20"
                        // and PhoneNumber "1234" give "+20 1234", and an empty Phone with
                        // PhoneNumber "555" gives " 555", with a leading space.
                        englishPhone.Text = about.DataContact.Phone + " " + about.DataContact.PhoneNumber;

                    }
                    else
                    {
                        PhoneStack.IsVisible = false;

                    }
                    if (!string.IsNullOrEmpty(about.DataContact.Email))
                    {
                        EmailStack.IsVisible = true;

                        englishEmail.Text = about.DataContact.Email;


                    }

                    else
                    {
                        EmailStack.IsVisible = false;

                    }

                    if (!string.IsNullOrEmpty(about.DataContact.Facebook))
                    {
                        FacebookStack.IsVisible = true;
                        englishFacebook.Text = about.DataContact.Facebook;

                    }
                    else
                    {
                        FacebookStack.IsVisible = false;

                    }


                    if (!string.IsNullOrEmpty(about.DataContact.Instgram))
                    {
                        InstgramStack.IsVisible = true;

                        englishInstgram.Text = about.DataContact.Instgram;


                    }

                    else
                    {
                        InstgramStack.IsVisible = false;

                    }

                    if (!string.IsNullOrEmpty(about.DataContact.Twitter))
                    {
                        TwitterStack.IsVisible = true;

                        englishTwitter.Text = about.DataContact.Twitter;


                    }

                    else
                    {
                        TwitterStack.IsVisible = false;

                    }

                    if (!string.IsNullOrEmpty(about.DataContact.linkedin))
                    {
                        LinkedInStack.IsVisible = true;

                        englishLinkedIn.Text = about.DataContact.linkedin;


                    }

                    else
                    {
                        LinkedInStack.IsVisible = false;

                    }

                }

                else
                {
                    // Without contact data, the whole group is hidden, and the individual rows are
                    // left untouched.
                    englishMoreData.IsVisible = false;

                }


            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The tap handlers pass the stored string straight to OpenBrowser, so each field is
        /// expected to hold a full link the browser can open. Before the contacts have loaded, or
        /// when they could not be, a tap opens nothing.
        /// </summary>
        private async void OpenFacebook(object sender, EventArgs e)
        {
            if (about?.DataContact != null)
                await Plugin.Share.CrossShare.Current.OpenBrowser(about.DataContact.Facebook);
        }
      private async void OpenInstgram (object sender, EventArgs e)
        {
            if (about?.DataContact != null)
                await Plugin.Share.CrossShare.Current.OpenBrowser(about.DataContact.Instgram);
        }
        private async void OpenTwitter(object sender, EventArgs e)
        {
            if (about?.DataContact != null)
                await Plugin.Share.CrossShare.Current.OpenBrowser(about.DataContact.Twitter);
        }
        private async void OpenLinkedIn(object sender, EventArgs e)
        {
            if (about?.DataContact != null)
                await Plugin.Share.CrossShare.Current.OpenBrowser(about.DataContact.linkedin);
        }
        private async void OpenWebSite(object sender, EventArgs e)
        {
            if (about?.DataContact != null)
                await Plugin.Share.CrossShare.Current.OpenBrowser(about.DataContact.Website);
        }
        /// <summary>
        /// Assumes the page was pushed modally. The returned task is not awaited, so GoBack returns
        /// before the pop animation ends.
        /// </summary>
        private void GoBack(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }
       
        /// <summary>
        /// Chooses which of EnglishStack and ArabicStack is visible. For Arabic, it also turns
        /// every row and its label right-to-left and replaces each label's text.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                // Reads one stored AppSetting. When nothing is stored, the Arabic layout is used
                // as the default.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // string.Equals is an ordinal, case-sensitive comparison, so only the exact
                    // value "ar" selects Arabic; "AR" or "ar-EG" fall to the English branch.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                        // Both the row stack and its label get RightToLeft, so the label and its
                        // value swap sides and the label text aligns for Arabic.
                        followLabel.FlowDirection = FlowDirection.RightToLeft;
                        followLabel.Text = "تابعنا علي ... ";

                        WebsiteStack.FlowDirection = FlowDirection.RightToLeft;
                        WebsiteLabel.FlowDirection = FlowDirection.RightToLeft;
                        WebsiteLabel.Text = "الموقع";

                        PhoneStack.FlowDirection = FlowDirection.RightToLeft;
                        phoneLabel.FlowDirection = FlowDirection.RightToLeft;
                        phoneLabel.Text = "رقم الهاتف";

                      

                        EmailStack.FlowDirection = FlowDirection.RightToLeft;
                        emailLabel.FlowDirection = FlowDirection.RightToLeft;
                        emailLabel.Text = "البريد الإلكترونى";

                       


                        FacebookStack.FlowDirection = FlowDirection.RightToLeft;
                        facebookLabel.FlowDirection = FlowDirection.RightToLeft;
                        facebookLabel.Text = "فيسبوك";


                        InstgramStack.FlowDirection = FlowDirection.RightToLeft;
                        instgramLabel.FlowDirection = FlowDirection.RightToLeft;
                        instgramLabel.Text = "إنستجرام";


                        TwitterStack.FlowDirection = FlowDirection.RightToLeft;
                        twitterLabel.FlowDirection = FlowDirection.RightToLeft;
                        twitterLabel.Text = "تويتر";


                        LinkedInStack.FlowDirection = FlowDirection.RightToLeft;
                        linkedInLabel.FlowDirection = FlowDirection.RightToLeft;
                        linkedInLabel.Text = "لينكد إن";

                    }
                    else
                    {

                        // The English branch changes only the two stacks' visibility. It keeps the
                        // XAML's flow direction and label text, because nothing earlier on this
                        // instance has changed them.
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;

                    }
                }
                else
                {
                    // Repeats the "ar" branch line for line, so any label or row added to one
                    // branch has to be added to the other to keep the default and explicit Arabic
                    // layouts the same.
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                    followLabel.FlowDirection = FlowDirection.RightToLeft;
                    followLabel.Text = "تابعنا علي ... ";

                    WebsiteStack.FlowDirection = FlowDirection.RightToLeft;
                    WebsiteLabel.FlowDirection = FlowDirection.RightToLeft;
                    WebsiteLabel.Text = "الموقع";

                    PhoneStack.FlowDirection = FlowDirection.RightToLeft;
                    phoneLabel.FlowDirection = FlowDirection.RightToLeft;
                    phoneLabel.Text = "رقم الهاتف";



                    EmailStack.FlowDirection = FlowDirection.RightToLeft;
                    emailLabel.FlowDirection = FlowDirection.RightToLeft;
                    emailLabel.Text = "البريد الإلكترونى";




                    FacebookStack.FlowDirection = FlowDirection.RightToLeft;
                    facebookLabel.FlowDirection = FlowDirection.RightToLeft;
                    facebookLabel.Text = "فيسبوك";


                    InstgramStack.FlowDirection = FlowDirection.RightToLeft;
                    instgramLabel.FlowDirection = FlowDirection.RightToLeft;
                    instgramLabel.Text = "إنستجرام";


                    TwitterStack.FlowDirection = FlowDirection.RightToLeft;
                    twitterLabel.FlowDirection = FlowDirection.RightToLeft;
                    twitterLabel.Text = "تويتر";


                    LinkedInStack.FlowDirection = FlowDirection.RightToLeft;
                    linkedInLabel.FlowDirection = FlowDirection.RightToLeft;
                    linkedInLabel.Text = "لينكد إن";

                   
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
