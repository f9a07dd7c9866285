using System;
using System.IO;
using System.Linq;
using FFImageLoading.Forms;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using LifeStyle.Views;
using LifeStyle.Views.User;
using LifeStyle.Views.User.Register;
using LifeStyle.Views.User.Register.MyQuestionsPages;
using Phone;
using Xamarin.Forms;
using Xunit;

namespace LifeStyle.Tests
{
    /// <summary>
    /// The account jobs and the subscription command, from the app's start, against
    /// the back-end stand-in.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// One password for every user, so a test can tell whether it still logs in after a change.
        /// </summary>
        const string Password = "secret77";

        // A 1×1 PNG: the picture the gallery hands back.
        static readonly string Picture = WritePicture();

        /// <summary>
        /// The path is shared by all tests, and the file is written once, when the static field is
        /// first set up.
        /// </summary>
        static string WritePicture()
        {
            string path = Path.Combine(Path.GetTempPath(), "lifestyle-tests", "body.png");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            return path;
        }

        /// <summary>
        /// Ten hex digits of a new GUID, so each call gives an address of its own and tests never
        /// meet each other's accounts.
        /// </summary>
        static string NewEmail() => "u" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@mail.com";

        // A user the server holds, sent as the register page sends one.
        static RegisterModel NewUser()
        {
            var user = new RegisterModel
            {
                UserName = "SaraAli", MaritalStatus = "Sara Ali", Email = NewEmail(), Address = "", PhoneNumber = "0123456789",
                Password = Password, ConfirmPasword = Password, Gender = "Female", Weight = "70", LangApp = "en"
            };
            // Result blocks until the server answers; the answer's Message carries the new user's
            // id, which later checks use to fetch the user.
            user.Id = new AllViewModel().RegisterUser(user).Result.Message;
            return user;
        }

        // Starts the app as a user who logged in earlier: the server holds the user, the
        // database the row the login stores; the app opens Home.
        static RegisterModel StartSignedIn(string language = "en")
        {
            RegisterModel user = null;
            AppScreen.Start(language, _ =>
            {
                user = NewUser();
                // The local row copies only id, names, email, gender and weight; phone number and
                // password stay on the server.
                var row = new RegisterModel { Id = user.Id, MaritalStatus = user.MaritalStatus, UserName = user.UserName, Email = user.Email, Gender = user.Gender, Weight = user.Weight };
                SqliteService.Insert(ref row);
            });
            AppScreen.WaitFor<HomePage>();
            return user;
        }

        static RegisterModel OnServer(string id) => new AllViewModel().GetUserProfile(id).Result;

        /// <summary>
        /// Asks the server directly, without the screens, whether the pair is accepted, so a test
        /// can check which password is in force.
        /// </summary>
        static bool LogsIn(string email, string password) =>
            new AllViewModel().LoginUser(new LoginModel { Email = email, Password = password }).Result.IsSucess;

        static void LogIn(string email, string password)
        {
            AppScreen.Type("englishEmail", email);
            AppScreen.Type("Englishpassword", password);
            AppScreen.TapText("Log In");
        }

        static void OpenMenu(string item)
        {
            AppScreen.TapText("english_menu");
            AppScreen.TapText(item);
        }

        /// <summary>
        /// Polls until Home is showing and its welcome label reads the text; the last argument
        /// names what is awaited.
        /// </summary>
        static void WaitWelcome(string text) =>
            AppScreen.Until(() => AppScreen.Page is HomePage home && home.FindByName<Label>("welcome").Text == text, "'" + text + "' on Home");

        static void FillRegister(string name, string email, string password, string confirm)
        {
            AppScreen.TapText("Create New Account");
            AppScreen.WaitFor<RegisterPage>();
            AppScreen.Type("englishUserName", name);
            AppScreen.Type("englishEmail", email);
            AppScreen.Type("englishMobile", "0123456789");
            AppScreen.Type("EnglishPassword", password);
            AppScreen.Type("EnglishConfirmPassword", confirm);
            AppScreen.Tap("englishFemale");
            AppScreen.Tap("ChechBox");
            AppScreen.Tap("registerButton");
        }

        // One questionnaire step: Continue with no answer keeps the page with its toast; then the
        // answer, and Continue.
        static void Step<TPage>(string noAnswer, params string[] answers) where TPage : Page
        {
            AppScreen.WaitFor<TPage>();
            AppScreen.Tap("button");
            AppScreen.WaitToast(noAnswer);
            Assert.IsType<TPage>(AppScreen.Page);
            foreach (string answer in answers)
                AppScreen.Tap(answer);
            AppScreen.Tap("button");
        }

        // The questionnaire page's back arrow, to the step before.
        static void BackTo<TPage>() where TPage : Page
        {
            AppScreen.TapText("left_arrow");
            AppScreen.WaitFor<TPage>();
        }

        // The user changes answers on the way (a ticked "none" gives way to a ticked
        // item and the other way round), then goes back to the motion step and answers the
        // later steps again: the server gets each step's last answers, once.
        [Fact]
        public void ANewUserRegistersAnswersTheQuestionnaireAndReachesHome()
        {
            // No set-up callback, so the app starts with no stored user.
            AppScreen.Start("en");
            Environment.SetEnvironmentVariable("LIFESTYLE_GALLERY_PICK", Picture);
            string email = NewEmail();
            FillRegister("Sara Ali", email, Password, Password);
            AppScreen.WaitToast("Register Successfully");

            AppScreen.WaitFor<StartPage>();
            AppScreen.Tap("button");
            // Continue with an empty weight gives this toast before the weight is typed.
            AppScreen.WaitToast("Enter Your Weight Please");
            AppScreen.Type("weightEntry", "70");
            AppScreen.Tap("button");
            // The second radio tap replaces the first, so the motion answer that reaches the
            // server is Medium.
            Step<MotionRatePage>("Detect Motion average ?", "fewRadioButton", "midRadioButton");
            Step<FoodTypesPage>("Choose your overtesting food", "cheese");
            Step<OvereatingAveragePage>("Detect Overeating average ?", "sometimesRadioButton");
            Step<DayDescriptionPage>("Choose Describe Day", "OnDesk");
            // Here a ticked item is followed by None, and on the next step None by Pressure; the
            // second pass reverses both.
            Step<MyQualitiesPage>("Choose What You Suffer From", "EatLate", "None");
            Step<MyDeasesPage>("Choose Deases You Suffer From", "ArabicNone", "ArabicPressure");
            AppScreen.WaitFor<FullBodyImagePage>();
            // The device back button leaves the photo page for the last step, and the arrows then
            // walk back to the motion step.
            PhoneDevice.BackButton();
            AppScreen.WaitFor<MyDeasesPage>();
            BackTo<MyQualitiesPage>();
            BackTo<DayDescriptionPage>();
            BackTo<OvereatingAveragePage>();
            BackTo<FoodTypesPage>();
            BackTo<MotionRatePage>();
            // Continue without new taps keeps the motion answer from the first pass.
            AppScreen.Tap("button");
            // Tapping fries twice unticks it again, so only Desert is sent for this step.
            Step<FoodTypesPage>("Choose your overtesting food", "desert", "fries", "fries");
            Step<OvereatingAveragePage>("Detect Overeating average ?", "oftenRadioButton");
            Step<DayDescriptionPage>("Choose Describe Day", "InHome");
            Step<MyQualitiesPage>("Choose What You Suffer From", "None", "EatLate");
            // Ticking None after Pressure leaves only None, as the asserted answers show.
            Step<MyDeasesPage>("Choose Deases You Suffer From", "ArabicPressure", "ArabicNone");
            AppScreen.WaitFor<FullBodyImagePage>();
            // Tapping the image shown as add_photo.jpg starts the gallery pick, served by the file
            // set above.
            AppScreen.TapText("add_photo.jpg");
            AppScreen.Until(() => AppScreen.Find<CachedImage>("image").Source is StreamImageSource, "the picked photo");
            AppScreen.Tap("save");

            AppScreen.WaitToast("Saved Succesfully");
            WaitWelcome("Welcome Sara Ali");
            // App.UserId holds the id of the user just registered.
            var user = OnServer(App.UserId);
            Assert.Equal(email, user.Email);
            Assert.Equal("70", user.Weight);
            Assert.StartsWith("Images/", user.Photo);
            // Traced: Medium from the first pass, then Desert, Often, In Home, Eat Late and None
            // from the second; the first pass's cheese, sometimes and OnDesk answers are not sent.
            Assert.Equal(new[] { "Medium", "Desert", "Often", "In Home", "Eat Late", "None" }, user.QuestionSystems.Select(a => a.AnswerEn));
            // The local row has the weight typed on the start page.
            Assert.Equal("70", SqliteService.GetOneObject<RegisterModel>().Weight);
            Assert.True(LogsIn(email, Password));
        }

        [Theory]
        [InlineData("", "sara@mail.com", Password, "Enter All Fields Please")]
        [InlineData("Sara", "sara.mail.com", Password, "Enter Valid Email")]
        [InlineData("Sara", "sara@mail.com", "other777", "Passwords Must Match")]
        public void RegisteringWantsEveryFieldAValidEmailAndMatchingPasswords(string name, string email, string confirm, string toast)
        {
            AppScreen.Start("en");

            FillRegister(name, email, Password, confirm);

            AppScreen.WaitToast(toast);
            Assert.IsType<RegisterPage>(AppScreen.Page);
            // Null means no user was registered; a guest, by contrast, gets an empty string.
            Assert.Null(App.UserId);
        }

        [Fact]
        public void TheTermsOpenFromTheRegisterPage()
        {
            AppScreen.Start("en");
            AppScreen.TapText("Create New Account");
            AppScreen.WaitFor<RegisterPage>();

            AppScreen.Tap("termsLabel");

            AppScreen.WaitFor<ConditionsPage>();
            // Waits until some web view in the stack has HTML with that text.
            AppScreen.Until(() => AppScreen.Find<StackLayout>("condtionsStack").Children.OfType<WebView>()
                .Any(w => ((HtmlWebViewSource)w.Source).Html.Contains("Terms and Conditions")), "the terms");
            AppScreen.TapText("right_back");
            AppScreen.WaitFor<RegisterPage>();
        }

        [Fact]
        public void LoggingInOpensHomeWithTheUser()
        {
            RegisterModel user = null;
            AppScreen.Start("en", _ => user = NewUser());

            LogIn(user.Email, Password);

            AppScreen.WaitToast("Login Successfully");
            WaitWelcome("Welcome Sara Ali");
            Assert.Equal(user.Id, App.UserId);
            Assert.Equal(user.Id, SqliteService.GetOneObject<RegisterModel>().Id);
        }

        [Theory]
        [InlineData("", Password, "Enter All Fields Please")]
        [InlineData("sara.mail.com", Password, "Enter Valid Email")]
        [InlineData(null, "wrong-password", "Invalid email or password")]
        public void LoggingInWantsBothFieldsAValidEmailAndTheRightPassword(string email, string password, string toast)
        {
            RegisterModel user = null;
            AppScreen.Start("en", _ => user = NewUser());

            LogIn(email ?? user.Email, password);

            AppScreen.WaitToast(toast);
            Assert.IsType<LoginPage>(AppScreen.Page);
            // A failed login stores no row.
            Assert.Null(SqliteService.GetOneObject<RegisterModel>());
        }

        // The profile header then asks to log in, with no user.
        [Fact]
        public void BrowsingAsAGuestOpensHomeWithNoUser()
        {
            AppScreen.Start("en", _ =>
            {
                // Calorie figures stored before the start; browsing as a guest must leave none
                // behind.
                var figures = new CaloryCalculatorModel { age = "30", height = "175", weight = "70", gender = 1 };
                SqliteService.Insert(ref figures);
            });

            AppScreen.TapText("Browse App");

            WaitWelcome("Welcome");
            // A guest has an empty id rather than null.
            Assert.Equal("", App.UserId);
            Assert.Null(SqliteService.GetOneObject<CaloryCalculatorModel>());

            AppScreen.TapText("english_menu");
            AppScreen.Tap("userName");
            AppScreen.WaitFor<LoginPage>();
            AppScreen.WaitToast("Must Login");
        }

        [Fact]
        public void AForgottenPasswordIsResetWithTheServersCode()
        {
            RegisterModel user = null;
            AppScreen.Start("en", _ => user = NewUser());
            string code = RequestCode(user.Email);

            ResetWith(user.Email, code, "newpass88", "newpass88");

            AppScreen.WaitFor<LoginPage>();
            AppScreen.WaitToast("Password Changed Successfully");
            LogIn(user.Email, "newpass88");
            AppScreen.WaitFor<HomePage>();
            // The old password stops working.
            Assert.False(LogsIn(user.Email, Password));
        }

        // Up to the code page; the code is the one the server printed.
        static string RequestCode(string email)
        {
            AppScreen.TapText("Forgot Password ?");
            AppScreen.WaitFor<ForgetPasswordPage>();
            AppScreen.Type("email", email);
            AppScreen.Tap("send");
            AppScreen.WaitFor<VerificationCodePage>();
            // The server prints 'Reset code for <email>: <code>'; the code is the last
            // space-separated word.
            return AppScreen.WaitServerLine("Reset code for " + email + ":").Split(' ').Last();
        }

        static void ResetWith(string email, string code, string password, string confirm)
        {
            AppScreen.Type("email", email);
            AppScreen.Type("code", code);
            AppScreen.Type("password", password);
            AppScreen.Type("confirmPassword", confirm);
            AppScreen.Tap("send");
        }

        [Theory]
        [InlineData("", "Enter Your Email")]
        [InlineData("sara.mail.com", "Enter Valid Email")]
        [InlineData("nobody@mail.com", "Email not found")]
        public void AResetCodeWantsTheEmailOfAUser(string email, string toast)
        {
            AppScreen.Start("en");
            AppScreen.TapText("Forgot Password ?");
            AppScreen.WaitFor<ForgetPasswordPage>();

            AppScreen.Type("email", email);
            AppScreen.Tap("send");

            AppScreen.WaitToast(toast);
            Assert.IsType<ForgetPasswordPage>(AppScreen.Page);
        }

        [Theory]
        [InlineData(true, "", "Enter All Fields Please")]
        [InlineData(false, "newpass88", "Invalid code or email")]
        [InlineData(true, "other888", "Passwords must match")]
        public void ANewPasswordWantsEveryFieldTheCodeAndMatchingPasswords(bool rightCode, string confirm, string toast)
        {
            RegisterModel user = null;
            AppScreen.Start("en", _ => user = NewUser());
            string code = RequestCode(user.Email);

            // A wrong code is the right one with an 'x' in front; in that case the passwords
            // match, so only the code is at fault.
            ResetWith(user.Email, rightCode ? code : "x" + code, "newpass88", confirm);

            AppScreen.WaitToast(toast);
            Assert.IsType<VerificationCodePage>(AppScreen.Page);
            // The old password still works, so a rejected reset changes nothing.
            Assert.True(LogsIn(user.Email, Password));
        }

        // Nothing opens the page, so the test does.
        static void OpenChangePassword(string password, string again)
        {
            // The push is not awaited; WaitFor then waits for the page to show.
            AppScreen.Page.Navigation.PushModalAsync(new ChangePaswordPage());
            AppScreen.WaitFor<ChangePaswordPage>();
            AppScreen.Type("password", password);
            AppScreen.Type("RePassword", again);
            AppScreen.TapText("ensure");
        }

        [Fact]
        public void ChangingThePasswordSendsItToTheUserAndCloses()
        {
            var user = StartSignedIn();

            OpenChangePassword("newpass88", "newpass88");

            AppScreen.WaitToast("Password Changed Successfully");
            AppScreen.WaitFor<HomePage>();
            Assert.True(LogsIn(user.Email, "newpass88"));
            Assert.False(LogsIn(user.Email, Password));
            // The name stays, so the change touches only the password.
            Assert.Equal("Sara Ali", OnServer(user.Id).MaritalStatus);
        }

        [Theory]
        [InlineData("", "newpass88", "Enter All Fields Please")]
        [InlineData("newpass88", "other888", "Passwords Must Match")]
        public void ChangingThePasswordWantsBothFieldsEqual(string password, string again, string toast)
        {
            var user = StartSignedIn();

            OpenChangePassword(password, again);

            AppScreen.WaitToast(toast);
            Assert.IsType<ChangePaswordPage>(AppScreen.Page);
            Assert.True(LogsIn(user.Email, Password));
        }

        static void OpenProfile(RegisterModel user)
        {
            AppScreen.TapText("english_menu");
            AppScreen.Tap("userName");
            AppScreen.WaitFor<PersonalInformationsPage>();
            // Waits for the email entry to hold the user's address before any field is read or
            // typed.
            AppScreen.Until(() => AppScreen.Find<Entry>("email").Text == user.Email, "the profile");
        }

        [Fact]
        public void TheProfileFromTheMenuHeaderIsEditedWithANewPhoto()
        {
            var user = StartSignedIn();
            OpenProfile(user);
            Assert.Equal("Sara Ali", AppScreen.Find<Entry>("userName").Text);
            Assert.Equal("70", AppScreen.Find<Entry>("weight").Text);
            // The local row from StartSignedIn has no phone number, so this matches the one
            // registered on the server.
            Assert.Equal("0123456789", AppScreen.Find<Entry>("mobile").Text);
            Environment.SetEnvironmentVariable("LIFESTYLE_GALLERY_PICK", Picture);
            AppScreen.Tap("myProfileImage");
            // Tapping the profile image picks the file set above; the image turns into a stream
            // source once the pick is loaded.
            AppScreen.Until(() => AppScreen.Find<CachedImage>("myProfileImage").Source is StreamImageSource, "the picked photo");

            AppScreen.Type("userName", "Sara Hassan");
            AppScreen.Type("weight", "65");
            AppScreen.Tap("button");

            // The expected toast ends with a space.
            AppScreen.WaitToast("Updated Successfully ");
            AppScreen.WaitFor<HomePage>();
            var saved = OnServer(user.Id);
            // The userName entry edits MaritalStatus, the value the welcome text and this entry
            // show.
            Assert.Equal("Sara Hassan", saved.MaritalStatus);
            Assert.Equal("65", saved.Weight);
            Assert.StartsWith("Images/", saved.Photo);
            Assert.Equal("65", SqliteService.GetOneObject<RegisterModel>().Weight);
        }

        [Theory]
        [InlineData("userName", "", "Fill All Fields Please")]
        [InlineData("email", "sara.mail.com", "Enter Valid Email")]
        [InlineData("mobile", "12", "Enter Valid Phone Number")]
        public void TheProfileWantsEveryFieldAValidEmailAndPhone(string field, string text, string toast)
        {
            var user = StartSignedIn();
            OpenProfile(user);

            AppScreen.Type(field, text);
            AppScreen.Tap("button");

            AppScreen.WaitToast(toast);
            Assert.IsType<PersonalInformationsPage>(AppScreen.Page);
            // A rejected edit leaves the server's email and phone as registered.
            Assert.Equal(user.Email, OnServer(user.Id).Email);
            Assert.Equal("0123456789", OnServer(user.Id).PhoneNumber);
        }

        [Fact]
        public void LoggingOutFromTheMenuForgetsTheUser()
        {
            StartSignedIn();

            OpenMenu("LogOut");

            AppScreen.WaitFor<LoginPage>();
            // Logging out removes the stored user row.
            Assert.Null(SqliteService.GetOneObject<RegisterModel>());
        }

        // A user goes back to Home, a guest to the login page, both now in Arabic.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheLanguageChosenFromTheMenuRedrawsTheApp(bool signedIn)
        {
            RegisterModel user = null;
            if (signedIn)
                user = StartSignedIn();
            else
            {
                AppScreen.Start("en");
                AppScreen.TapText("Browse App");
                AppScreen.WaitFor<HomePage>();
            }

            OpenMenu("Language");
            AppScreen.WaitFor<SettingPage>();
            AppScreen.Tap("arabicButton");

            // Polls until the expected page is showing with its Arabic layout visible.
            AppScreen.Until(() => (signedIn ? AppScreen.Page is HomePage : AppScreen.Page is LoginPage)
                && AppScreen.Find<StackLayout>("ArabicStack").IsVisible, "the Arabic page");
            // The choice is stored locally in both cases, and on the server only for a signed-in
            // user.
            Assert.Equal("ar", SqliteService.GetOneObject<AppSetting>().language);
            if (signedIn)
                Assert.Equal("ar", OnServer(user.Id).LangApp);
        }

        // AllViewModel.SubcribeCommand, as a page binding it would run it.
        [Theory]
        [InlineData("en", "Subscribe Successfully", "You Already Subscribed")]
        [InlineData("ar", "تم الأشتراك بنجاح", "انت بالفعل مشترك")]
        public void SubscribingAPackageTwice(string language, string subscribed, string already)
        {
            var user = StartSignedIn(language);
            // ConsultId 7 is the value that comes back as the row's currentConsultantId.
            var package = new JoinModel { Id = 3, NoOfQuestions = 5, ConsultId = 7, Monthly = true };

            new AllViewModel().SubcribeCommand.Execute(package);

            // The toast text follows the language the app started in.
            AppScreen.WaitToast(subscribed);
            Assert.True(OnServer(user.Id).activeSubscriper);
            var row = SqliteService.GetOneObject<RegisterModel>();
            // The subscription is recorded both on the server and in the local row.
            Assert.True(row.activeSubscriper);
            Assert.Equal(7, row.currentConsultantId);

            // A second run with the same package gives the already-subscribed toast.
            new AllViewModel().SubcribeCommand.Execute(package);
            AppScreen.WaitToast(already);
        }

        [Fact]
        public void SubscribingAsAGuestAsksToLogIn()
        {
            AppScreen.Start("en");
            AppScreen.TapText("Browse App");
            AppScreen.WaitFor<HomePage>();

            // As a guest the command sends the app to the login page with a toast.
            new AllViewModel().SubcribeCommand.Execute(new JoinModel { Id = 3 });

            AppScreen.WaitFor<LoginPage>();
            AppScreen.WaitToast("Must Login");
        }
    }
}
