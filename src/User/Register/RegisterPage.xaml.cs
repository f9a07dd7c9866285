/*
 * Drives a sign-up screen that reads the saved app language from SQLite when built and either
 * relabels the form in Arabic or shows the English layout. Each time the page appears, it drops
 * the stored RegisterModel table. The Completed handlers move focus down the entry fields, and the
 * gender handlers record a choice in genderValue. RegisterClicked checks the form in a fixed order
 * and shows one toast per failure in the chosen language. When every check passes, it copies the
 * values into App.registerUserModel, sends them through the AllViewModel set as binding context,
 * and on success stores the returned id and opens the questions start page.
 */
using System;
using LifeStyle.Models;
using LifeStyle.Services;
using Plugin.InputKit.Shared.Controls;
using SlideOverKit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.User.Register
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : ContentPage
    {
        public RegisterModel registerModel;
        /// <summary>
        /// Stays null until one of the four gender handlers runs, and RegisterClicked treats null
        /// or empty as no choice made.
        /// </summary>
        public string genderValue { get; set; }
        /// <summary>
        /// Set by DetectLanguage; its language is compared with "ar" to choose Arabic or English
        /// text, and any other value selects English.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        /// <summary>
        /// InitializeComponent must run before DetectLanguage, because that method writes to the
        /// named controls it creates. RegisterClicked casts the BindingContext back to
        /// AllViewModel, so a binding context of another type would make that cast throw. Any
        /// exception in these steps is caught and dropped, which can leave the page only partly set
        /// up.
        /// </summary>
        public RegisterPage()
        {
            try
            {
                InitializeComponent();
                BindingContext = new ViewModels.AllViewModel();
                DetectLanguage();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Drops the RegisterModel table each time the page comes into view. The inner catch
        /// swallows a failed drop, so the page still appears normally.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                try
                {
                    SqliteService.DropTable<RegisterModel>();
                }
                catch (Exception ex)
                {

                }
            }
            catch (Exception ex)
            {

            }
        }
   
        /// <summary>
        /// Closes the page by popping the modal navigation stack; any error from the navigation
        /// call is caught and ignored.
        /// </summary>
        private async void GoBack(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Together with the three handlers below, moves focus along the form when an entry is
        /// completed: user name, email, mobile, password, then confirm password.
        /// </summary>
        private void userName_Completed(object sender, EventArgs e)
        {
            try
            {
                englishEmail.Focus();
            }
            catch (Exception ex)
            {

            }
        }

        private void Email_Completed(object sender, EventArgs e)
        {
            try
            {
                englishMobile.Focus();
            }
            catch (Exception ex)
            {

            }
        }

        private void Mobile_Completed(object sender, EventArgs e)
        {
            try
            {
                EnglishPassword.Focus();
            }
            catch (Exception ex)
            {

            }
        }

        private void Password_Completed(object sender, EventArgs e)
        {
            try
            {
                EnglishConfirmPassword.Focus();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Loads the single AppSetting row and lays out the page to match it. Only the exact string
        /// "ar" selects Arabic; "en", "AR" or any other value shows the English stack. In the
        /// Arabic case the english-named entries are relabelled in place rather than swapped for
        /// other controls, since RegisterClicked reads only those entries. A saved setting whose
        /// language is null makes Equals throw, and the catch then leaves the controls as the XAML
        /// built them.
        /// </summary>
        public void DetectLanguage()
        {
            try
            {
                AppLanguage = SqliteService.GetOneObject<AppSetting>();

                if (AppLanguage != null)
                {
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;

                        englishUserName.Placeholder = "أسم المستخدم";
                        englishEmail.Placeholder = "البريد الإلكترونى";
                        englishMobile.Placeholder = "رقم الهاتف";
                        EnglishPassword.Placeholder = "*********";
                        EnglishConfirmPassword.Placeholder = "*********";

                        // RightToLeft puts the gender choices and the terms row in right-to-left
                        // order to suit the Arabic text.
                        englishMale.FlowDirection = FlowDirection.RightToLeft;
                        englishMale.Text = "ذكر";
                        englishFemale.FlowDirection = FlowDirection.RightToLeft;
                        englishFemale.Text = "أنثى";

                        termsStack.FlowDirection = FlowDirection.RightToLeft;
                        termsLabel.Text = "الشروط و الأحكام";


                        registerButton.Text = "تسجيل";
                    }
                    else
                    {
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;
                    }
                }
                else
                {
                    // With no saved setting the page takes the Arabic layout, so Arabic is the
                    // default language, and the page reads it as Arabic. This branch also
                    // right-aligns the two password fields, which the saved-Arabic branch above
                    // does not.
                    AppLanguage = new AppSetting { language = "ar" };
                    EnglishStack.IsVisible = false;
                    ArabicStack.IsVisible = true;

                    englishUserName.Placeholder = "أسم المستخدم";
                    englishEmail.Placeholder = "البريد الإلكترونى";
                    englishMobile.Placeholder = "رقم الهاتف";
                    EnglishPassword.HorizontalTextAlignment = TextAlignment.End;
                    EnglishPassword.Placeholder = "**********";
                    EnglishConfirmPassword.HorizontalTextAlignment = TextAlignment.End;
                    EnglishConfirmPassword.Placeholder = "**********";

                    englishMale.FlowDirection = FlowDirection.RightToLeft;
                    englishMale.Text = "زكر";
                    englishFemale.FlowDirection = FlowDirection.RightToLeft;
                    englishFemale.Text = "أنثى";

                    termsStack.FlowDirection = FlowDirection.RightToLeft;
                    termsLabel.Text = "الشروط و الأحكام";


                    registerButton.Text = "تسجيل";
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// All four gender handlers write the same field, so the last tap wins whichever layout it
        /// came from, and the Arabic and English pairs store the same English words.
        /// </summary>
        public void arabicFemaleClicked(Object o, EventArgs e)
        {
            try
            {
                genderValue = "Female";
            }
            catch (Exception)
            {
            }
        }

        public void arabicMaleClicked(Object o, EventArgs e)
        {
            genderValue = "Male";
        }
        public void englishMaleClicked(Object o, EventArgs e)
        {
            genderValue = "Male";
        }
        public void englishFemaleClicked(Object o, EventArgs e)
        {
            genderValue = "Female";
        }
        /// <summary>
        /// Validates in a fixed order and stops at the first failure, showing a single two-second
        /// toast in the page language. The order is: terms box ticked, gender chosen, all five
        /// fields filled, email format, phone format, confirm-password length, then password match.
        /// For example, a ticked box with no gender chosen gives only the gender message, even if
        /// every field is empty. The RegisterModel table is dropped before any check, so it is
        /// cleared even when validation fails.
        /// </summary>
        private async void RegisterClicked(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    SqliteService.DropTable<RegisterModel>();
                }
                catch (Exception ex)
                {

                }
                if (ChechBox.IsChecked)
                {
                    // An empty string counts the same as no choice, although the handlers only
                    // ever store "Male" or "Female".
                    if (!String.IsNullOrEmpty(genderValue))
                    {
                        // String.IsNullOrEmpty accepts a field holding only spaces, so "   "
                        // passes here and goes on to the format checks.
                        if ((!String.IsNullOrEmpty(englishUserName.Text)
                        && !String.IsNullOrEmpty(englishEmail.Text)
                        && !String.IsNullOrEmpty(englishMobile.Text)
                        && !String.IsNullOrEmpty(EnglishPassword.Text)
                        && !String.IsNullOrEmpty(EnglishConfirmPassword.Text)))
                        {
                            // ValidationServices decides the email and phone formats; a failing
                            // email stops the chain before the phone number is examined.
                            if (ValidationServices.EmailValidation(englishEmail.Text))
                            {
                                if (ValidationServices.PhoneNumberVaildation(englishMobile.Text))
                                {
                                    // Length > 6 means at least seven characters: "abcdef" (6)
                                    // fails and "abcdefg" (7) passes. Only the confirm field is
                                    // measured here, but the equality check that follows forces
                                    // the password to the same length.
                                    if (EnglishConfirmPassword.Text.Length > 6)
                                    {
                                        if (EnglishPassword.Text.Equals(EnglishConfirmPassword.Text))
                                        {
                                            // Only spaces are stripped from the user name, so
                                            // "john smith" is sent as "johnsmith", while other
                                            // whitespace such as tabs is kept. The values are
                                            // written onto the model held by App rather than by
                                            // this page, so they remain there after the page
                                            // closes.
                                            App.registerUserModel.UserName = englishUserName.Text.Replace(" ", "");
                                            App.registerUserModel.MaritalStatus = englishUserName.Text;
                                            App.registerUserModel.Email = englishEmail.Text;
                                            // Address is sent as an empty string because the form
                                            // has no address field.
                                            App.registerUserModel.Address = "";
                                            App.registerUserModel.PhoneNumber = englishMobile.Text;
                                            App.registerUserModel.Password = EnglishPassword.Text;
                                            App.registerUserModel.ConfirmPasword = EnglishConfirmPassword.Text;
                                            App.registerUserModel.Gender = genderValue;
                                            // DetectLanguage always leaves AppLanguage set ("ar"
                                            // when no setting is saved), so this and the toasts
                                            // read it directly.
                                            App.registerUserModel.LangApp = AppLanguage.language;
                                            // The await returns control to the UI while the view
                                            // model handles the request. A null result and a
                                            // result with IsSucess false are reported differently:
                                            // the first with a fixed message, the second with the
                                            // Message the result carries.
                                            var result = await ((ViewModels.AllViewModel)this.BindingContext).RegisterUser(App.registerUserModel);

                                            if (result != null)
                                            {
                                                if (result.IsSucess)
                                                {
                                                    if (AppLanguage.language.Equals("ar"))
                                                    {
                                                        Acr.UserDialogs.UserDialogs.Instance.Toast("تم تسجيل بنجاح", TimeSpan.FromSeconds(2));
                                                    }
                                                    else
                                                    {
                                                        Acr.UserDialogs.UserDialogs.Instance.Toast("Register Successfully", TimeSpan.FromSeconds(2));
                                                    }
                                                    // On success, Message carries the new user's id
                                                    // rather than display text, so it is stored in
                                                    // App.UserId before the questions start page is
                                                    // pushed modally over this one.
                                                    App.UserId = result.Message;
                                                    await Navigation.PushModalAsync(new LifeStyle.Views.User.Register.MyQuestionsPages.StartPage());
                                                }
                                                else
                                                {
                                                    // The server's own message is shown as it is,
                                                    // without choosing a language.
                                                    Acr.UserDialogs.UserDialogs.Instance.Toast(result.Message, TimeSpan.FromSeconds(2));
                                                }
                                            }
                                            else
                                            {
                                                // A null result from RegisterUser gets the generic
                                                // not-registered message in the page language.
                                                if (AppLanguage.language.Equals("ar"))
                                                {
                                                    Acr.UserDialogs.UserDialogs.Instance.Toast("لم يتم التسجيل", TimeSpan.FromSeconds(2));
                                                }
                                                else
                                                {
                                                    Acr.UserDialogs.UserDialogs.Instance.Toast("Register Not Success", TimeSpan.FromSeconds(2));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                Acr.UserDialogs.UserDialogs.Instance.Toast("لا بد من تطابق كلمتا المرور", TimeSpan.FromSeconds(2));
                                            }
                                            else
                                            {
                                                Acr.UserDialogs.UserDialogs.Instance.Toast("Passwords Must Match", TimeSpan.FromSeconds(2));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            Acr.UserDialogs.UserDialogs.Instance.Toast("كلمة المرور يجب ان تكون اكبر من ستة احرف", TimeSpan.FromSeconds(2));
                                        }
                                        else
                                        {
                                            Acr.UserDialogs.UserDialogs.Instance.Toast("Password Must Be Greater Than 6 Charachter", TimeSpan.FromSeconds(2));
                                        }
                                    }
                                }
                                else
                                {
                                    if (AppLanguage.language.Equals("ar"))
                                    {
                                        Acr.UserDialogs.UserDialogs.Instance.Toast("أدخل رقم هاتف صحيح", TimeSpan.FromSeconds(2));
                                    }
                                    else
                                    {
                                        Acr.UserDialogs.UserDialogs.Instance.Toast("Enter Valid PhoneNumber", TimeSpan.FromSeconds(2));
                                    }
                                }
                            }
                            else
                            {
                                if (AppLanguage.language.Equals("ar"))
                                {
                                    Acr.UserDialogs.UserDialogs.Instance.Toast("ادخل بريد إلكترونى صحيح", TimeSpan.FromSeconds(2));
                                }
                                else
                                {
                                    Acr.UserDialogs.UserDialogs.Instance.Toast("Enter Valid Email", TimeSpan.FromSeconds(2));
                                }
                            }
                        }
                        else
                        {
                            if (AppLanguage.language.Equals("ar"))
                            {
                                Acr.UserDialogs.UserDialogs.Instance.Toast("أملا كل البيانات من فضلك", TimeSpan.FromSeconds(2));
                            }
                            else
                            {
                                Acr.UserDialogs.UserDialogs.Instance.Toast("Enter All Fields Please", TimeSpan.FromSeconds(2));
                            }
                        }
                    }
                    else
                    {
                        // Reached when the terms box is ticked but no gender button has been
                        // tapped since the page was created.
                        if (AppLanguage.language.Equals("ar"))
                        {
                            Acr.UserDialogs.UserDialogs.Instance.Toast("أختر النوع من فضلك", TimeSpan.FromSeconds(2));
                        }
                        else
                        {
                            Acr.UserDialogs.UserDialogs.Instance.Toast("Choose Gnder Please", TimeSpan.FromSeconds(2));
                        }
                    }

                }
                else
                {
                    // The terms box is checked first, so an unticked box hides every other problem
                    // with the form.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast("وافق على الشروط والاحكام من فضلك", TimeSpan.FromSeconds(2));
                    }
                    else
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Toast("Accept Terms And Conditions Please", TimeSpan.FromSeconds(2));
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Opens the conditions page as a modal over the registration form; this page stays on the
        /// stack beneath it, so the entries typed so far remain when the user comes back.
        /// </summary>
        private void OpenConditionsPage(object sender, EventArgs e)
        {
            try
            {
                Navigation.PushModalAsync(new ConditionsPage());
            }
            catch (Exception ex)
            {

            }
        }
    }
}
