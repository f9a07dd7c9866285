using System;
using System.Collections.Generic;
using SQLite;

namespace LifeStyle.Models
{
    /// <summary>
    /// The app language chosen by the user ("ar" or "en"); one stored row.
    /// </summary>
    public class AppSetting
    {
        public string language { get; set; }
    }

    /// <summary>
    /// The user's profile: sent to the server on registration and profile edits, and stored as
    /// the one row of the logged-in user.
    /// </summary>
    public class RegisterModel
    {
        public string Id { get; set; }
        public string UserName { get; set; }
        public string MaritalStatus { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string PhoneNumber { get; set; }
        public string Password { get; set; }
        public string ConfirmPasword { get; set; }
        public string Gender { get; set; }
        public string LangApp { get; set; }
        public string Weight { get; set; }
        public string Photo { get; set; }
        public string PhotoName { get; set; }
        public string PromoCode { get; set; }
        public string PerimeterCenter { get; set; }
        public bool CheckUser { get; set; }
        public bool activeSubscriper { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public int? currentConsultantId { get; set; }
        [Ignore]
        public List<UserAnswer> QuestionSystems { get; set; }
        [Ignore]
        public object QuestionSystemVM { get; set; }
    }

    /// <summary>
    /// One answer of the registration questionnaire, in both languages.
    /// </summary>
    public class UserAnswer
    {
        public string QuestionEn { get; set; }
        public string AnswerEn { get; set; }
        public string QuestionAr { get; set; }
        public string AnswerAr { get; set; }
    }

    /// <summary>
    /// The server's answer to the account calls. After Register, Message holds the new user id.
    /// </summary>
    public class ResponseRegisterUser
    {
        public bool IsSucess { get; set; }
        public string Message { get; set; }
        public RegisterModel data { get; set; }
    }

    public class LoginModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string FCMToken { get; set; }
    }

    public class VerifivcationModel
    {
        public string Email { get; set; }
        public string Code { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
    }

    public class SupportModel
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    /// <summary>
    /// The inputs of the calculators, kept so that the next visit starts filled; gender 1 is
    /// male, 2 female.
    /// </summary>
    public class CaloryCalculatorModel
    {
        public string age { get; set; }
        public string weight { get; set; }
        public string height { get; set; }
        public int gender { get; set; }
    }
}
