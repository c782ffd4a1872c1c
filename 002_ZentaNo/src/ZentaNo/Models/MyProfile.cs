/*
 * Plain holder for a user's first name, last name, user name, and identity number and type.
 */
namespace ZentaNo.Models
{
    public class MyProfile
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string IdNumber { get; set; }
        public string IdType { get; set; }
    }
}
