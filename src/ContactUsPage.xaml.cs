/*
 * A contact form page that shows either an English or an Arabic set of fields, chosen from the
 * stored AppSetting language. The constructor calls DetectLanguage to set which stack is visible.
 * OnAppearing then prefills name and email from the stored RegisterModel into that stack's fields.
 * SendClicked reads the same stack, builds a SupportModel and passes it to the AllViewModel held
 * in BindingContext. On success it replaces the app's main page with HomePage.
 */
using System;
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using SlideOverKit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace LifeStyle.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPage : MenuContainerPage
    {
        /// <summary>
        /// Set by DetectLanguage to the stored AppSetting row, or null when none is stored.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public ContactUsPage()
        {
            try
            {

                InitializeComponent();

                DetectLanguage();
                SlideMenu = new SlideMenu();
                // SendClicked casts BindingContext back to AllViewModel to call SendMessage, so
                // both uses depend on this assignment.
                BindingContext = new AllViewModel();
            }
            catch (Exception ar)
            {

            }
        }
       
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Follows the visibility chosen by DetectLanguage, so only the shown fields are
                // filled; each line fetches the RegisterModel again, and when none is stored the
                // property access throws into the catch, leaving the fields empty.
                if (ArabicStack.IsVisible)
                {
                    arabicEmail.Text = SqliteService.GetOneObject<RegisterModel>().Email;
                    arabicName.Text = SqliteService.GetOneObject<RegisterModel>().UserName;
                }
                else
                {
                    Email.Text = SqliteService.GetOneObject<RegisterModel>().Email;
                    Name.Text = SqliteService.GetOneObject<RegisterModel>().UserName;
                }
            }
            catch (Exception ex)
            {

            }
        }
        void GoBack(object sender, EventArgs e)
        {
            try
            {
                // The returned task is not awaited, so the method returns before the page is
                // removed.
                Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {

            }
        }

        async void SendClicked(object sender, EventArgs e)
        {
            try
            {
                // When EnglishStack is hidden the Arabic fields are used, which includes the case
                // where no language setting exists.
                if (EnglishStack.IsVisible)
                {
                    // Only subject and body are checked; email and name come from the prefilled
                    // fields and may still be empty.
                    if (!string.IsNullOrEmpty(Subject.Text) && !string.IsNullOrEmpty(Body.Text))
                    {
                        SupportModel model = new SupportModel
                        {
                            Body = Body.Text,
                            Email = Email.Text,
                            Name = Name.Text,
                            Subject = Subject.Text
                        };

                        if (await (BindingContext as AllViewModel).SendMessage(model))
                        {
                            UserDialogs.Instance.Toast("Message Sent Successfully", TimeSpan.FromSeconds(2));
                            // Assigning MainPage swaps the whole root page instead of popping this
                            // modal page.
                            Application.Current.MainPage = new HomePage();
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(1));
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Fill All Fields Please", TimeSpan.FromSeconds(1));
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(arabicSubject.Text) && !string.IsNullOrEmpty(arabicBody.Text))
                    {
                        SupportModel model = new SupportModel
                        {
                            Body = arabicBody.Text,
                            Email = arabicEmail.Text,
                            Name = arabicName.Text,
                            Subject = arabicSubject.Text
                        };


                        if (await (BindingContext as AllViewModel).SendMessage(model))
                        {
                            UserDialogs.Instance.Toast("تم إرسال الرسالة", TimeSpan.FromSeconds(2));
                            Application.Current.MainPage = new HomePage();
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(1));
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("املا كل البيانات من فضلك", TimeSpan.FromSeconds(1));
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    // Only the exact string "ar" selects Arabic; any other value selects English,
                    // and a null language throws before either stack changes.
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
                    // Without a stored setting the page defaults to the Arabic layout.
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
