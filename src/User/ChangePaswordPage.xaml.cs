/*
 * A modal page that lets the stored user set a new password, showing an Arabic or English layout
 * based on the stored AppSetting. The constructor calls DetectLanguage, which fills AppLanguage
 * and toggles the two language stacks. EnsureClicked then reads AppLanguage to pick its toast
 * text, writes both fields onto the stored RegisterModel and sends it through EditProfile. Every
 * handler swallows exceptions, so a failure ends that handler silently.
 */
using LifeStyle.Models;
using LifeStyle.Renders;
using LifeStyle.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.User
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePaswordPage : ContentPage
    {
        public AppSetting AppLanguage { get; set; }
        public ChangePaswordPage()
        {
            try
            {
                InitializeComponent();
                DetectLanguage();
            }
            catch (Exception) { }
        }
        private async void GoBack(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception) { }
        }
        private async void EnsureClicked(object sender, EventArgs e)
        {
            try
            {
                // Both fields filled and equal, with RegisterPage's toasts; then the new password
                // goes to the stored user through EditProfile and the page closes.
                bool arabic = AppLanguage == null || AppLanguage.language.Equals("ar");
                if (string.IsNullOrEmpty(password.Text) || string.IsNullOrEmpty(RePassword.Text))
                {
                    Acr.UserDialogs.UserDialogs.Instance.Toast(arabic ? "أملا كل البيانات من فضلك" : "Enter All Fields Please", TimeSpan.FromSeconds(2));
                }
                else if (!password.Text.Equals(RePassword.Text))
                {
                    Acr.UserDialogs.UserDialogs.Instance.Toast(arabic ? "لا بد من تطابق كلمتا المرور" : "Passwords Must Match", TimeSpan.FromSeconds(2));
                }
                else
                {
                    var user = SqliteService.GetOneObject<RegisterModel>();
                    user.Password = password.Text;
                    // By this point both fields are known to be equal, so ConfirmPasword gets the
                    // same value as Password.
                    user.ConfirmPasword = RePassword.Text;
                    var result = await new ViewModels.AllViewModel().EditProfile(user);
                    // On failure, the Message from EditProfile is toasted exactly as returned,
                    // with no Arabic or English choice.
                    if (result.IsSucess)
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast(arabic ? "تم تغيير كلمة المرور بنجاح" : "Password Changed Successfully", TimeSpan.FromSeconds(2));
                        // The page only pops after a successful edit, so the user can retry after
                        // a failed one.
                        await Navigation.PopModalAsync();
                    }
                    else
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast(result.Message, TimeSpan.FromSeconds(2));
                    }
                }
            }
            catch (Exception) { }
        }
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // The base result is ignored, and returning true consumes the back press. Instead
                // of popping, a new HomePage is pushed as another modal on top, and that push is
                // not awaited.
                base.OnBackButtonPressed();
                Navigation.PushModalAsync(new HomePage());
                return true;
            }
            catch (Exception) { return false; }
        }
        public void DetectLanguage()
        {
            try
            {
                // A null result means no setting is stored, which leads to the Arabic layout
                // below.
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
                        // Placeholders are only replaced in the English branch; the Arabic
                        // branches leave them unchanged.
                        password.Placeholder = "New Password";
                        RePassword.Placeholder = "Re-Entre Password";
                    }
                }
                else
                {
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;
                }
            }
            catch (Exception) { }
        }
    }
}
