/*
 * Runs a password-reset page that shows an Arabic or English layout from a stored setting, checks
 * the entered email, and sends it through the view model's ForgetPassword call. On success it
 * opens a verification code page modally. DetectLanguage runs in the constructor and fills
 * AppLanguage, which SendClicked later reads to pick the language of each toast. Every handler
 * swallows exceptions, so a failure leaves the page unchanged with no message.
 */
using Acr.UserDialogs;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.User
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgetPasswordPage : ContentPage
    {
        /// <summary>
        /// Set by DetectLanguage; if it stays null, each language check in SendClicked throws into
        /// the empty catch and no toast appears.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        public ForgetPasswordPage()
        {
            try
            {
                InitializeComponent();
                DetectLanguage();
                // SendClicked casts BindingContext to AllViewModel, so it must remain that type.
                BindingContext = new AllViewModel();
            }
            catch (Exception)
            {
            }
        }

        private async void GoBack(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception)
            {
            }
        }

        protected override bool OnBackButtonPressed()
        {
            try
            {
                base.OnBackButtonPressed();
                // Replaces the whole main page with a fresh LoginPage instead of popping the
                // modal; returning true marks the press as handled.
                Application.Current.MainPage = new LoginPage();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private async void SendClicked(object sender, EventArgs e)
        {
            try
            {
                // An empty field and a malformed address get separate toasts, and only an address
                // that passes both checks reaches the network call.
                if (!string.IsNullOrEmpty(email.Text))
                {
                    bool valid = ValidationServices.EmailValidation(email.Text);
                    if (valid == true)
                    {
                        ForgetPasswordModel Model = new ForgetPasswordModel();
                        Model.Email = email.Text;
                        // A null response means the call itself failed, while a non-null response
                        // with IsSucess false carries a server message shown for three seconds.
                        ResponseRegisterUser Response = await(((AllViewModel)BindingContext).ForgetPassword(Model));

                        if (Response != null)
                        {
                            if (Response.IsSucess)
                            {
                                await Navigation.PushModalAsync(new VerificationCodePage());
                            }
                            else
                            {
                                UserDialogs.Instance.Toast(Response.Message, TimeSpan.FromSeconds(3));
                            }
                        }
                        else
                        {
                            // Any stored language other than "ar" falls through to the English
                            // text.
                            if (AppLanguage.language.Equals("ar"))
                            {
                                UserDialogs.Instance.Toast("حدث خطأ حاول لاحقا", TimeSpan.FromSeconds(2));
                            }
                            else
                            {
                                UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(2));
                            }
                        }
                    }
                    else
                    {
                        if (AppLanguage.language.Equals("ar"))
                        {
                            UserDialogs.Instance.Toast("أدخل بريد إلكترونى صحيح", TimeSpan.FromSeconds(2));
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Enter Valid Email", TimeSpan.FromSeconds(2));
                        }
                    }
                }
                else
                {
                    if (AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("أدخل بريد إلكترونى", TimeSpan.FromSeconds(2));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Enter Your Email", TimeSpan.FromSeconds(2));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void DetectLanguage()
        {
            try
            {
                // The first stored AppSetting row decides the page language.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();
                if (AppLanguage != null)
                {
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                    }
                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                        // Only the English branch sets the placeholder and button text, so the
                        // Arabic layout relies on what the XAML already defines.
                        email.Placeholder = "E-mail";
                        send.Text = "Send";
                    }
                }
                else
                {
                    // With no stored setting the page defaults to Arabic, and this default is kept
                    // only in memory, not saved.
                    AppLanguage = new AppSetting { language = "ar" };
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
