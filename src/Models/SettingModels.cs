/*
 * Settings data: the home tile images for each language, device info, the About text with contact
 * details, and month names that display as their Name.
 */
namespace LifeStyle.Models
{
    /// <summary>
    /// The home tiles' image addresses, cached per language.
    /// </summary>
    public class ImagesModelEnglish
    {
        public string cal { get; set; }
        public string consalt { get; set; }
        public string gym { get; set; }
        public string prog { get; set; }
        public string water { get; set; }
        public string weight { get; set; }
    }

    /// <summary>
    /// Adds no members, so the Arabic cache has the same six image fields as the English one; being
    /// a separate type lets each language's images be cached apart.
    /// </summary>
    public class ImagesModelArabic : ImagesModelEnglish
    {
    }

    public class ResponseModel
    {
        /// <summary>
        /// Typed as the base class, which holds all six fields that either language uses.
        /// </summary>
        public ImagesModelEnglish data { get; set; }
    }

    public class DeviceInfo
    {
        public string AppLanguage { get; set; }
        public string DeviceHeight { get; set; }
        public string DeviceWidth { get; set; }
    }

    /// <summary>
    /// The server's About, Terms and Privacy texts (HTML) and its contact data.
    /// </summary>
    public class GenericSetting
    {
        public string DataAbout { get; set; }
        public ContactData DataContact { get; set; }
    }

    public class ContactData
    {
        public string Website { get; set; }
        public string Phone { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public string Facebook { get; set; }
        public string Instgram { get; set; }
        public string Twitter { get; set; }
        public string linkedin { get; set; }
    }

    public class Months
    {
        public string Name { get; set; }

        /// <summary>
        /// Returns Name, so a control that shows items through ToString displays a month as, say,
        /// "March".
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
