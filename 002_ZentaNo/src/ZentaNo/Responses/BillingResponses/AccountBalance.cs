/*
 * Balance payload that gives the bill amount and the account's running balance.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class AccountBalance
    {
        [JsonProperty("billAmount")]
        public double BillAmount { get; set; }

        [JsonProperty("customerAccountBalance")]
        public double CustomerAccountBalance { get; set; }
    }
}
