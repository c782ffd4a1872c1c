 /*
  * Carries a login success flag, a return URL and a cookie container; it does not derive from
  * BaseResponse.
  */
 using System.Net;

namespace ZentaNo.Responses
{
    public class LoginResponse
    {
        public CookieContainer CookieContainer { get; set; }
        public bool LoginSuccess { get; set; }
        public string ReturnURL { get; set; }      
    }
}
