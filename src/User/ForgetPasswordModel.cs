/*
 * Data holder with one settable Email string and no other state or logic.
 */
namespace LifeStyle.Views.User
{
    public class ForgetPasswordModel
    {
        public string Email { get; set; }
    }
}
