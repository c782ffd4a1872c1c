/*
 * Pairs a profile with a CookieContainer so the two can be passed together.
 */
using System.Net;

namespace ZentaNo.Models
{
    public class MyProfileWithCookieContainer
    {
        public MyProfile MyProfile { get; set; }
        public CookieContainer CookieContainer { get; set; }
    }
}
