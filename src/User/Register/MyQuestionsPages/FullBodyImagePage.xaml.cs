/*
 * Lets the user pick a full-body photo from the device gallery and save it to their profile. The
 * photo is kept as base64 text along with its file name. DetectLanguage reads the stored app
 * setting to show either the English or the Arabic layout, and the save toasts use the same
 * setting. Saving copies the photo into the shared App.registerUserModel and sends it through the
 * view model's EditProfile call. On success it stores a local RegisterModel in SQLite and switches
 * to HomePage. Each method catches and discards any exception.
 */
using System;
using LifeStyle.Models;
using LifeStyle.Services;
using LifeStyle.ViewModels;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Media;
using System.IO;

namespace LifeStyle.Views.User.Register.MyQuestionsPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FullBodyImagePage : ContentPage
    {
       
        
        /// <summary>
        /// Base64 text of the picked photo's bytes; it stays null until a photo is picked, and the
        /// preview image is decoded from it.
        /// </summary>
        public string ImageBase64 { get; set; }
        
        /// <summary>
        /// The file name taken after the last '/' of the picked path, for example
        /// "/storage/DCIM/a.jpg" gives "a.jpg".
        /// </summary>
        public string PhotoName { get; set; }

        /// <summary>
        /// The setting read in DetectLanguage; when it is null the page uses Arabic text.
        /// </summary>
        public AppSetting AppLanguage { get; set; }

        public RegisterModel registerUserModel = new RegisterModel();
        public FullBodyImagePage()
        {
            try
            {
                InitializeComponent();
                // Runs after InitializeComponent because it sets the visibility of the stacks and
                // the button text created there.
                DetectLanguage();
                
                // SaveClicked casts BindingContext to AllViewModel, so it must stay that type.
                BindingContext = new AllViewModel();
            }
            catch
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
                    // Only the exact value "ar" selects Arabic; any other value shows English and
                    // relabels the save button.
                    if (AppLanguage.language.Equals("ar"))
                    {

                        EnglishStack.IsVisible = false;

                        ArabicStack.IsVisible = true;

                    }
                    else
                    {
                        EnglishStack.IsVisible = true;

                        ArabicStack.IsVisible = false;

                        save.Text = "Save";
                    }

                }
                else
                {


                    // With no stored setting, the Arabic layout is the default.
                    EnglishStack.IsVisible = false;

                    ArabicStack.IsVisible = true;

                }
               
            }
            catch
            {

            }
        }
        void GoBack(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Replaces the whole main page with the login page rather than popping a
                // navigation stack.
                Application.Current.MainPage = new LoginPage();
            }
            catch
            {

            }
        }

        async void OpenGallery(System.Object sender, System.EventArgs e)
        {
            try
            {
                await CrossMedia.Current.Initialize();

                var file = await CrossMedia.Current.PickPhotoAsync();
                // A cancelled pick gives null, so any earlier photo and name are kept.
                if (file == null)
                {
                    return;
                }
                // Reads the whole file into memory before encoding it.
                ImageBase64 = Convert.ToBase64String(File.ReadAllBytes(file.Path));

                int i = file.Path.LastIndexOf("/", StringComparison.Ordinal);
                // The factory decodes ImageBase64 again each time the image asks for a stream.
                image.Source = ImageSource.FromStream(() =>
                        new MemoryStream(Convert.FromBase64String(ImageBase64)));
                // With no '/' in the path, i is -1 and Substring(0) returns the whole path.
                PhotoName = file.Path.Substring(i+1);

            }
            catch
            {

            }
        }

        async void SaveClicked(System.Object sender, System.EventArgs e)
        {
            try
            {
               // Writes into the shared App model, so fields set by earlier question pages are
               // sent along with the photo.
               App.registerUserModel.Photo = ImageBase64;
                App.registerUserModel.Id = App.UserId;
                App.registerUserModel.PhotoName = PhotoName;
                App.registerUserModel.CheckUser = false;
                // A null response falls to the generic error toast below.
                var response = await((AllViewModel)BindingContext).EditProfile(App.registerUserModel);

                if (response != null)
                {
                    if (response.IsSucess)
                    {
                        if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                        {
                            UserDialogs.Instance.Toast("تم حفظ بياناتك بنجاح", TimeSpan.FromSeconds(2));
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Saved Succesfully", TimeSpan.FromSeconds(2));
                        }
                        // Only these fields are copied from the server data into the local record;
                        // the rest keep their defaults.
                        var user = new RegisterModel
                        {
                            Weight = response.data.Weight,
                            Gender = response.data.Gender,
                            MaritalStatus = response.data.MaritalStatus,
                            Id = response.data.Id,
                            Photo = response.data.Photo,
                            UserName = response.data.UserName,
                            Email = response.data.Email,
                            activeSubscriper = response.data.activeSubscriper,
                            currentConsultantId = response.data.currentConsultantId,
                            ExpirationDate = response.data.ExpirationDate
                        };
                        SqliteService.Insert<RegisterModel>(ref user);

                        // Replaces the main page, so back navigation cannot return to this page.
                        Application.Current.MainPage = new HomePage();
                    }
                    else
                    {
                        // The server's message is shown as is in both languages.
                        if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                        {
                            UserDialogs.Instance.Toast(response.Message, TimeSpan.FromSeconds(2));
                        }
                        else
                        {
                            UserDialogs.Instance.Toast(response.Message, TimeSpan.FromSeconds(2));
                        }
                    }
                }
                else
                {
                    // No response at all shows a fixed error toast in the chosen language.
                    if (AppLanguage == null || AppLanguage.language.Equals("ar"))
                    {
                        UserDialogs.Instance.Toast("حدث خطأ", TimeSpan.FromSeconds(2));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Error Happened", TimeSpan.FromSeconds(2));
                    }
                }
            }
            catch
            {

            }
        }
    }
}
