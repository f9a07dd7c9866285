/*
 * Drives a password-reset form. The constructor reads the stored language setting to choose which
 * of two layouts to show, then binds an AllViewModel. On send, the four entries are checked for
 * emptiness and the email format is validated. They are then packed into a VerifivcationModel and
 * passed to the view model's ResetPassword. A successful result replaces the main page with
 * LoginPage, and every other outcome raises a toast in the language held by AppLanguage, which
 * DetectLanguage sets before SendClicked reads it.
 */
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.User
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VerificationCodePage : ContentPage
    {
        public AppSetting AppLanguage { get; set; }
        public VerificationCodePage()
		{
			try
			{
				InitializeComponent();
                // DetectLanguage runs after InitializeComponent because it toggles named controls
                // that exist only once the XAML is loaded; it also fills AppLanguage, which
                // SendClicked dereferences.
                DetectLanguage();
                // This must stay an AllViewModel, because SendClicked casts BindingContext with
                // "as" and calls ResetPassword on the result.
                BindingContext = new AllViewModel();
            }
			catch (Exception) { }
		}

        //go back
        private async void GoBack(object sender, EventArgs e)
        {
            try
            {
                // This pops the modal stack, unlike the hardware back button below, which replaces
                // the root page with LoginPage instead.
                await Navigation.PopModalAsync();
            }
            catch (Exception) { }
        }
        //back btn 
        protected override bool OnBackButtonPressed()
        {
            try
            {
                base.OnBackButtonPressed();
                // Replacing MainPage drops this page and its navigation stack rather than
                // returning to whatever opened it.
                Application.Current.MainPage = new LoginPage();
                // Returning true marks the press as handled, so the platform does not apply its
                // own back behaviour on top of the page swap.
                return true;
            }
            catch (Exception) { return false; }
        }
        //send 
        private async void SendClicked(object sender, EventArgs e)
        {
            try
            {
                // All four entries must be non-empty; whitespace-only text still passes this check
                // and reaches the email validation.
                if (!string.IsNullOrEmpty(email.Text) && !string.IsNullOrEmpty(code.Text) && !string.IsNullOrEmpty(password.Text) && !string.IsNullOrEmpty(confirmPassword.Text))
                {

                    if (ValidationServices.EmailValidation(email.Text))
                    {
                        VerifivcationModel verifivcationModel = new VerifivcationModel()
                        {
                            Code = code.Text,
                            ConfirmPassword = confirmPassword.Text,
                            Password = password.Text,
                            Email = email.Text
                        };
                        // A null result takes the generic error branch. Otherwise IsSucess chooses
                        // between going to login and toasting the result's own Message for three
                        // seconds.
                        var result = await (BindingContext as AllViewModel).ResetPassword(verifivcationModel);
                        if (result != null)
                        {
                            if (result.IsSucess)
                            {
                                // The main page is swapped before the success toast is raised.
                                Application.Current.MainPage = new LoginPage();
                                if (AppLanguage.language.Equals("ar")) { Acr.UserDialogs.UserDialogs.Instance.Toast("تم تغيير كلمة المرور بنجاح", TimeSpan.FromSeconds(2)); }
                                else Acr.UserDialogs.UserDialogs.Instance.Toast("Password Changed Successfully", TimeSpan.FromSeconds(2));

                            }
                            else
                            {
                                Acr.UserDialogs.UserDialogs.Instance.Toast(result.Message, TimeSpan.FromSeconds(3));
                            }
                        }
                        else
                        {
                            if (AppLanguage.language.Equals("ar")){ Acr.UserDialogs.UserDialogs.Instance.Toast("حدث خطأ حاول لاحقا", TimeSpan.FromSeconds(2));}
                            else Acr.UserDialogs.UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(2));
                        }
                    }
                    else
                    {
                        if (AppLanguage.language.Equals("ar")) { Acr.UserDialogs.UserDialogs.Instance.Toast("أدخل بريد إلكترونى صحيح", TimeSpan.FromSeconds(2)); }
                        else Acr.UserDialogs.UserDialogs.Instance.Toast("Enter Valid Email", TimeSpan.FromSeconds(2));
                    }
                }
                else
                {
                    if (AppLanguage.language.Equals("ar")) { Acr.UserDialogs.UserDialogs.Instance.Toast("أملا كل البيانات من فضلك", TimeSpan.FromSeconds(2)); }
                    else Acr.UserDialogs.UserDialogs.Instance.Toast("Enter All Fields Please", TimeSpan.FromSeconds(2));
                }
            }
            catch (Exception) { }
        }
        //detect language
        public void DetectLanguage()
        {
            try
            {
                // The stored language is "ar" for the Arabic layout. Any other value selects the
                // English layout and sets English placeholders and button text in code.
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
                        code.Placeholder = "Code";
                        email.Placeholder = "Email";
                        password.Placeholder = "Password";
                        confirmPassword.Placeholder = "Confirm Password";
                        send.Text = "Send";
                    }
                }
                else
                {
                    // With no stored setting, Arabic is the default. AppLanguage gets an object so
                    // the later language checks in SendClicked have something to read, but nothing
                    // is written back to storage here.
                    AppLanguage = new AppSetting { language = "ar" };
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception) { }
        }

    }
}
