/*
 * Binds a profile login reply. Its payload gives first name, last name and username, plus an array
 * of subscriptions, each with a number, product, rate plan, friendly name and security level, all
 * as strings.
 */
using System;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class MyProfileLoginResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public MyProfileLogin MyProfile { get; set; }
    }

    public class MyProfileLogin
    {
        [JsonProperty("firstname")]
        public string FirstName { get; set; }
        [JsonProperty("lastname")]
        public string LastName { get; set; }
        /// <summary>
        /// This is an array rather than a list. An absent key leaves null, while an empty JSON
        /// array gives length zero.
        /// </summary>
        [JsonProperty("mySubscriptions")]
        public MySubscription[] MySubscriptions { get; set; }
        [JsonProperty("username")]
        public string Username { get; set; }
    }

    public class MySubscription
    {
        [JsonProperty("friendlyName")]
        public String FriendlyName { get; set; }
        /// <summary>
        /// The number is kept as text, so any leading zeros or plus sign in a string value survive
        /// binding.
        /// </summary>
        [JsonProperty("msisdn")]
        public String MSISDN { get; set; }
        [JsonProperty("product")]
        public String Product { get; set; }
        [JsonProperty("ratePlan")]
        public String RatePlan { get; set; }
        [JsonProperty("securityLevel")]
        public String SecurityLevel { get; set; }
    }
}
