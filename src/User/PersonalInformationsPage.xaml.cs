/*
 * Shows and edits the signed-in user's profile on a page that is presented modally. The
 * constructor builds the XAML, chooses the Arabic or English layout from the stored AppSetting and
 * attaches an AllViewModel. OnAppearing then loads the profile for App.UserId into LoggedUser and
 * the entry fields. OpenGallery can replace the picture, keeping it as base64 in ImageBase64 and
 * its file name in PhotoName. SaveClicked validates the fields, sends an edited RegisterModel
 * through the view model, replaces the locally stored user on success and closes the page. Every
 * method wraps its body in a catch-all, so a failure shows nothing to the user.
 */
using Acr.UserDialogs;
using FFImageLoading.Forms;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using Plugin.Media;
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeStyle.Views.User
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalInformationsPage : ContentPage
    {
        /// <summary>
        /// Filled by OnAppearing. SaveClicked copies every field the page does not edit from this
        /// object, and treats null as "not logged in".
        /// </summary>
        public RegisterModel LoggedUser { get; set; }
        /// <summary>
        /// Set only by DetectLanguage. Its language value picks the Arabic or English text of every
        /// toast on this page.
        /// </summary>
        public AppSetting AppLanguage { get; set; }
        /// <summary>
        /// Empty until a photo is picked in OpenGallery. SaveClicked sends the picture only when
        /// this is non-empty, and sends null for Photo otherwise.
        /// </summary>
        public string ImageBase64 { get; set; }
        /// <summary>
        /// File-name part of the picked photo's path, sent together with ImageBase64.
        /// </summary>
        public string PhotoName { get; set; }
        public PersonalInformationsPage()
        {
            try
            {
                // Must run before DetectLanguage, which sets properties on named XAML elements
                // such as EnglishStack and weight.
                InitializeComponent();
                DetectLanguage();
                // OnAppearing and SaveClicked both cast BindingContext back to AllViewModel to
                // call the profile services.
                BindingContext = new AllViewModel();
            }
            catch (Exception)
            {

            }
        }

        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // An empty UserId means no session, so the else branch sends the user to login
                // instead of fetching a profile.
                if (!String.IsNullOrEmpty(App.UserId))
                {
                    // A null result leaves the fields as they are, and SaveClicked then treats the
                    // user as not logged in.
                    LoggedUser = await (BindingContext as AllViewModel).GetUserProfile(App.UserId);
                    if (LoggedUser != null)
                    {
                        // The name entry is loaded from MaritalStatus, and SaveClicked writes the
                        // entry back to MaritalStatus as well as to UserName, so the value
                        // round-trips through that field.
                        userName.Text = LoggedUser.MaritalStatus;
                        weight.Text = LoggedUser.Weight;
                        mobile.Text = LoggedUser.PhoneNumber;
                        email.Text = LoggedUser.Email;
                        if (string.IsNullOrEmpty(LoggedUser.Photo))
                        {
                            // With no stored photo, the placeholder image resource "my_image" is
                            // shown.
                            myProfileImage.Source = "my_image";
                        }
                        else
                        {
                            // The stored Photo value is appended to ApiService.ImageUrl. For
                            // example, a Photo of "a.jpg" loads the URL formed by ImageUrl
                            // followed by "a.jpg".
                            myProfileImage.Source = ApiService.ImageUrl + LoggedUser.Photo;
                        }
                    }
                }
                else
                {
                    // Replaces the whole navigation root with LoginPage rather than pushing it, so
                    // this page cannot be returned to with Back.
                    App.Current.MainPage = new LoginPage();
                    // AppLanguage is set by DetectLanguage in the constructor ("ar" when no
                    // setting row exists), so here and in every message branch below it is read
                    // directly.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("يجب تسجيل الدخول");
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Login");
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private void GoBack(object sender, EventArgs e)
        {
            try
            {
                // Closes this page, which is expected to have been shown with PushModalAsync. The
                // task is not awaited, so the catch block does not see failures that happen after
                // the call returns.
                Navigation.PopModalAsync();
            }
            catch (Exception)
            {

            }
        }

        private async void OpenGallery(object sender, EventArgs e)
        {
            try
            {
                // The media plugin has to be initialized before PickPhotoAsync is called.
                await CrossMedia.Current.Initialize();

                var photo = await CrossMedia.Current.PickPhotoAsync();

                // A cancelled pick returns null, and any earlier ImageBase64 and PhotoName stay
                // unchanged.
                if (photo == null)
                {
                    return;
                }

                // The whole file is read into memory and kept as base64, because that text is what
                // SaveClicked uploads as Photo.
                ImageBase64 = System.Convert.ToBase64String(File.ReadAllBytes(photo.Path));
                // The index just past the last "/". For "/storage/pics/me.jpg" the last "/" is at
                // 13, so ind is 14 and the name becomes "me.jpg". A path with no "/" gives -1 + 1
                // = 0, which keeps the whole path.
                var ind = photo.Path.LastIndexOf("/", StringComparison.Ordinal) + 1;
                // The preview decodes ImageBase64 again and returns a fresh MemoryStream each time
                // the image source asks for one, so it shows exactly the bytes that will be
                // uploaded.
                myProfileImage.Source = ImageSource.FromStream(
                    () => new MemoryStream(System.Convert.FromBase64String(ImageBase64)));

                PhotoName = photo.Path.Substring(ind);

            }
            catch (Exception)
            {

            }
           
        }

        public void DetectLanguage()
        {
            try
            {
                // Reads the single stored AppSetting row from SQLite. A null result means no
                // language has been chosen yet.
                AppLanguage = SqliteService.GetOneObject<AppSetting>();

                if (AppLanguage != null)
                {
                    // "ar" shows the Arabic stack and leaves the shared entries' labels and
                    // placeholders as they are defined in the markup.
                    if (AppLanguage.language.Equals("ar"))
                    {
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                    }
                    else
                    {
                        // Any language other than "ar" shows the English stack and overwrites the
                        // shared labels, placeholders and button text with English strings.
                        EnglishStack.IsVisible = true;
                        ArabicStack.IsVisible = false;


                        weight.Placeholder = "Weight";
                        weightLabel.Text = "Weight";
                        userName.Placeholder = "Name";
                        userNameLabel.Text = "Name";
                        mobile.Placeholder = "Mobile Number";
                        mobileLabel.Text = "Mobile Number";
                        email.Placeholder = "Email";
                        emailLabel.Text = "Email";
                        button.Text = "Edit";

                    }
                }
                else
                {
                    
                        // The Arabic default is set only in memory, since nothing here writes it
                        // back. This keeps AppLanguage non-null for the toast code in the other
                        // methods.
                        AppLanguage = new AppSetting { language = "ar" };
                        EnglishStack.IsVisible = false;
                        ArabicStack.IsVisible = true;
                   
                }
            }
            catch (Exception)
            {

            }
        }

        private async void SaveClicked(object sender, EventArgs e)
        {
            try
            {
                // LoggedUser is null when OnAppearing found no session or got no profile, so
                // saving goes to login instead.
                if (LoggedUser != null)
                {

                    // All four entries must be non-empty before any format check runs. Checks
                    // happen in a fixed order (fields, then email, then phone), and only the first
                    // failure is reported.
                    if (!string.IsNullOrEmpty(mobile.Text) && !string.IsNullOrEmpty(email.Text) &&
                        !string.IsNullOrEmpty(userName.Text) && !string.IsNullOrEmpty(weight.Text))
                    {

                        if (ValidationServices.EmailValidation(email.Text))
                        {

                            if (ValidationServices.PhoneNumberVaildation(mobile.Text))
                            {
                                // The two branches below differ in Photo and PhotoName (the picked
                                // image, or null) and in how UserName is cleaned.
                                if (!string.IsNullOrEmpty(ImageBase64))
                                {
                                    // Fields the page does not edit are copied from LoggedUser,
                                    // and Address is always sent as "". UserName is trimmed, so "
                                    // Ali Hassan " becomes "Ali Hassan", while MaritalStatus gets
                                    // the untrimmed entry text.
                                    RegisterModel userx = new RegisterModel
                                    {
                                        CheckUser = false,
                                        Gender = LoggedUser.Gender,
                                        PhoneNumber = mobile.Text,
                                        Id = LoggedUser.Id,
                                        PromoCode = LoggedUser.PromoCode,
                                        ConfirmPasword = LoggedUser.ConfirmPasword,
                                        UserName = userName.Text.Trim(),
                                        Email = email.Text,
                                        ExpirationDate = LoggedUser.ExpirationDate,
                                        activeSubscriper = LoggedUser.activeSubscriper,
                                        Address = "",
                                        PerimeterCenter = LoggedUser.PerimeterCenter,
                                        Photo = ImageBase64,
                                        PhotoName = PhotoName,
                                        QuestionSystems = LoggedUser.QuestionSystems,
                                        QuestionSystemVM = LoggedUser.QuestionSystemVM,
                                        Weight = weight.Text,
                                        currentConsultantId = LoggedUser.currentConsultantId,
                                        MaritalStatus = userName.Text
                                    };

                                    // A null result means the call produced no response and leads
                                    // to the "try again" toast. A non-null result carries
                                    // IsSucess, Message and the updated user in data.
                                    var CheckResult = await (BindingContext as AllViewModel).EditProfile(userx);

                                    if (CheckResult != null)
                                    {
                                        if (CheckResult.IsSucess)
                                        {

                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                UserDialogs.Instance.Toast("تم التعديل بنجاح", TimeSpan.FromSeconds(2));
                                            }
                                            else
                                            {
                                                UserDialogs.Instance.Toast("Updated Successfully ", TimeSpan.FromSeconds(2));
                                            }
                                            try
                                            {

                                                // Dropping the table clears the previously stored
                                                // profile rows before the server's record is
                                                // inserted. This has its own catch so that a failed
                                                // drop does not skip the insert and the navigation.
                                                SqliteService.DropTable<RegisterModel>();
                                            }
                                            catch (Exception)
                                            {

                                            }
                                            // The server's copy is stored, not the locally built
                                            // userx, so the cache holds what the server accepted.
                                            var user = CheckResult.data;
                                            SqliteService.Insert(ref user);

                                            // Closing the page after a successful save sends the
                                            // user back to the page that presented it.
                                            await Navigation.PopModalAsync();

                                        }
                                        else
                                        {
                                            // On a rejected update, the server's own Message is
                                            // shown in place of a localized text.
                                            UserDialogs.Instance.Toast(CheckResult.Message, TimeSpan.FromSeconds(2));
                                        }
                                    }
                                    else
                                    {
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            UserDialogs.Instance.Toast("حاول لاحقا", TimeSpan.FromSeconds(2));
                                        }
                                        else
                                        {
                                            UserDialogs.Instance.Toast("Try Again Later", TimeSpan.FromSeconds(2));
                                        }
                                    }
                                }
                                else
                                {
                                    // Same as the photo branch, except Photo and PhotoName are
                                    // null and UserName has every space removed. For example, "
                                    // Ali Hassan " becomes "AliHassan", while MaritalStatus still
                                    // gets the raw entry text.
                                    RegisterModel user = new RegisterModel
                                    {
                                        Gender = LoggedUser.Gender,
                                        CheckUser = false,
                                        PhoneNumber = mobile.Text,
                                        Id = LoggedUser.Id,
                                        PromoCode = LoggedUser.PromoCode,
                                        ConfirmPasword = LoggedUser.ConfirmPasword,
                                        UserName = userName.Text.Replace(" ", ""),
                                        Email = email.Text,
                                        ExpirationDate = LoggedUser.ExpirationDate,
                                        activeSubscriper = LoggedUser.activeSubscriper,
                                        Address = "",
                                        PerimeterCenter = LoggedUser.PerimeterCenter,
                                        Photo = null,
                                        PhotoName = null,
                                        QuestionSystems = LoggedUser.QuestionSystems,
                                        QuestionSystemVM = LoggedUser.QuestionSystemVM,
                                        Weight = weight.Text,
                                        currentConsultantId = LoggedUser.currentConsultantId,
                                        MaritalStatus = userName.Text
                                    };

                                    // The result is handled exactly as in the photo branch: the
                                    // cache is replaced and the page closed on success, the server
                                    // message is shown on rejection, and "try again" is shown on
                                    // null.
                                    var CheckResult = await (BindingContext as AllViewModel).EditProfile(user);

                                    if (CheckResult != null)
                                    {
                                        if (CheckResult.IsSucess)
                                        {

                                            if (AppLanguage.language.Equals("ar"))
                                            {
                                                UserDialogs.Instance.Toast("تم التعديل بنجاح", TimeSpan.FromSeconds(2));
                                            }
                                            else
                                            {
                                                UserDialogs.Instance.Toast("Updated Successfully ", TimeSpan.FromSeconds(2));
                                            }
                                            try
                                            {

                                                SqliteService.DropTable<RegisterModel>();
                                            }
                                            catch (Exception)
                                            {

                                            }
                                            var savedUser = CheckResult.data;
                                            SqliteService.Insert(ref savedUser);

                                            await Navigation.PopModalAsync();


                                        }
                                        else
                                        {
                                            UserDialogs.Instance.Toast(CheckResult.Message, TimeSpan.FromSeconds(2));
                                        }
                                    }
                                    else
                                    {
                                        if (AppLanguage.language.Equals("ar"))
                                        {
                                            UserDialogs.Instance.Toast("حاول لاحقا", TimeSpan.FromSeconds(2));
                                        }
                                        else
                                        {
                                            UserDialogs.Instance.Toast("Try Again Later", TimeSpan.FromSeconds(2));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The phone number passed the empty check but failed
                                // ValidationServices.PhoneNumberVaildation.
                                if (AppLanguage.language == "ar")
                                {
                                    UserDialogs.Instance.Toast("أدخل رقم هاتف صحيح", TimeSpan.FromSeconds(2));
                                }
                                else
                                {
                                    UserDialogs.Instance.Toast("Enter Valid Phone Number", TimeSpan.FromSeconds(2));
                                }
                            }
                        }
                        else
                        {
                            if (AppLanguage.language == "ar")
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
                        if (AppLanguage.language == "ar")
                        {
                            UserDialogs.Instance.Toast("يجب ملئ كافه البيانات من فضلك", TimeSpan.FromSeconds(2));
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Fill All Fields Please", TimeSpan.FromSeconds(2));
                        }
                    }
                }
                else
                {
                    // Same recovery as in OnAppearing: the navigation root is replaced with
                    // LoginPage, then a localized toast is shown.
                    App.Current.MainPage = new LoginPage();
                    if (AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("يجب التسيجل اولا", TimeSpan.FromSeconds(2));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Must Login First", TimeSpan.FromSeconds(2));
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
