/*
 * Describes the JSON body of a balance query: a payload with the subscriber number, a status
 * string and a list of balances. Each balance is read into a Balance, which derives from
 * MvvmCross's notifying base so that bound views can refresh when some of its values change after
 * loading.
 */
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ZentaNo.Responses
{
    public class GetBalanceResponse : BaseResponse
    {
        /// <summary>
        /// Only Description, BalanceAmount and ShowExpiry go through SetProperty, so only changes
        /// to these three raise PropertyChanged. Setting any other property here notifies no
        /// binding.
        /// </summary>
        public class Balance : MvxNotifyPropertyChanged
        {
            [JsonProperty(PropertyName = "accountType")]
            public string AccountType { get; set; }

            private string _description;
            [JsonProperty(PropertyName = "description")]
            public string Description
            {
                get { return _description; }
                set { SetProperty(ref _description, value); }
            }

            private double _balanceAmount;
            [JsonProperty(PropertyName = "balanceAmount")]
            public double BalanceAmount
            {
                get { return _balanceAmount; }
                set { SetProperty(ref _balanceAmount, value); }
            }

            /// <summary>
            /// Stays null when the JSON value is null or absent.
            /// </summary>
            [JsonProperty(PropertyName = "balanceDate")]
            public DateTime? BalanceDate { get; set; }

            private bool _showExpiry;
            [JsonProperty(PropertyName = "showExpiry")]
            public bool ShowExpiry
            {
                get { return _showExpiry; }
                set { SetProperty(ref _showExpiry, value); }
            }

            [JsonProperty(PropertyName = "rank")]
            public int Rank { get; set; }

            [JsonProperty(PropertyName = "tooltipTitle")]
            public string ToolTipTitle { get; set; }

            [JsonProperty(PropertyName = "tooltipValue")]
            public string ToolTipValue { get; set; }
        }

        public class GetBalancePayload
        {
            [JsonProperty(PropertyName = "msisdn")]
            public string MSISDN { get; set; }

            [JsonProperty(PropertyName = "status")]
            public string Status { get; set; }

            /// <summary>
            /// Left null, not empty, when the JSON has no balances key.
            /// </summary>
            [JsonProperty(PropertyName = "balances")]
            public List<Balance> Balances { get; set; }
        }

        [JsonProperty("payload")]
        public GetBalancePayload Payload { get; set; }
    }
}
