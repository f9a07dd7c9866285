using System.Text.RegularExpressions;

namespace LifeStyle.Services
{
    public static class ValidationServices
    {
        public static bool EmailValidation(string email)
        {
            return !string.IsNullOrEmpty(email) &&
                Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// Digits only (no sign, no decimal point).
        /// </summary>
        public static bool OnlyNumberVaildation(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text.Trim(), @"^[0-9]+$");
        }

        /// <summary>
        /// A phone number: digits with an optional leading +, 8 to 15 digits.
        /// </summary>
        public static bool PhoneNumberVaildation(string phone)
        {
            return !string.IsNullOrEmpty(phone) && Regex.IsMatch(phone.Trim(), @"^\+?[0-9]{8,15}$");
        }
    }
}
