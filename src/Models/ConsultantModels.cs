/*
 * Subscription data: JoinModel describes a package, and SubscribeModel carries a user's choice of
 * one, with the same question count, consultant id and period flags.
 */
namespace LifeStyle.Models
{
    /// <summary>
    /// A consultant's subscription package, handed to SubcribeCommand.
    /// </summary>
    public class JoinModel
    {
        public int Id { get; set; }
        public int NoOfQuestions { get; set; }
        /// <summary>
        /// Nullable, so a package may have no consultant.
        /// </summary>
        public int? ConsultId { get; set; }
        /// <summary>
        /// Daily, Monthly and Weekly are separate flags, and nothing here keeps them exclusive.
        /// </summary>
        public bool Daily { get; set; }
        public bool Monthly { get; set; }
        public bool Weekly { get; set; }
    }

    public class SubscribeModel
    {
        public int PackageId { get; set; }
        public string UserId { get; set; }
        public int NoOfQuestions { get; set; }
        public int? ConsultantId { get; set; }
        public bool Daily { get; set; }
        public bool Monthly { get; set; }
        public bool Weekly { get; set; }
    }

    public class WieghtModel { }
    public class DoctorModel { }
    public class FoodModel { }
    public class DoctorQuestionsModel { }
    public class SendDoctorQuestionsModel { }
    public class SubscriptionModel { }
}
