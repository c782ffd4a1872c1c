/*
 * Target for an advance history reply. Its payload carries a subscriber number, a blacklist status
 * and date, balances and amounts as doubles, and a list of loan records. Each loan holds its own
 * amounts, fee, status codes and a transaction date that Newtonsoft parses into a DateTime.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ZentaNo.Responses
{
    public class GetAdvanceHistoryResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public payload Payload
        {
            get;
            set;
        }

		public class payload
		{
			[JsonProperty("msisdn")]
			public string Msisdn
			{
				get;
				set;
			}

            [JsonProperty("blacklistStatus")]
			public int BlacklistStatus
			{
				get;
				set;
			}

            /// <summary>
            /// BlacklistDate stays a string while loanTransactionDate is a DateTime, so the two
            /// dates need different handling; a loan date that cannot be parsed makes the whole
            /// deserialization throw.
            /// </summary>
            [JsonProperty("blacklistDate")]
            public string BlacklistDate
			{
				get;
				set;
			}

            /// <summary>
            /// Money values are doubles, so sums carry binary rounding; for example, adding 0.1 and
            /// 0.2 gives 0.30000000000000004, not exactly 0.3.
            /// </summary>
            [JsonProperty("voiceBalance")]
			public double VoiceBalance
			{
				get;
				set;
			}

            [JsonProperty("dataBalance")]
			public double DataBalance
			{
				get;
				set;
			}

            [JsonProperty("outstandingAmount")]
			public double OutstandingAmount
			{
				get;
				set;
			}

            [JsonProperty("totalRemainingAmount")]
			public double TotalRemainingAmount
			{
				get;
				set;
			}

            /// <summary>
            /// This list is null when the loans key is absent, so check it before iterating.
            /// </summary>
            [JsonProperty("loans")]
			public List<loans> loans
			{
				get;
				set;
			}

		}

		public class loans {
            [JsonProperty("loanTransactionID")]
            public string LoanTransactionID
			{
				get;
				set;
			}

            /// <summary>
            /// LoanType and LoanStatus, like BlacklistStatus, are ints whose meaning is not defined
            /// here; an absent key reads as 0.
            /// </summary>
            [JsonProperty("loanType")]
			public int LoanType
			{
				get;
				set;
			}

            [JsonProperty("initialLoanAmount")]
			public double InitialLoanAmount
			{
				get;
				set;
			}

            [JsonProperty("loanTransactionDate")]
			public DateTime loanTransactionDate
			{
				get;
				set;
			}

            [JsonProperty("loanHandlingFee")]
			public double LoanHandlingFee
			{
				get;
				set;
			}

            [JsonProperty("repaymentAmount")]
			public double RepaymentAmount
			{
				get;
				set;
			}

            [JsonProperty("totalRepaymentAmount")]
			public double TotalRepaymentAmount
			{
				get;
				set;
			}

            [JsonProperty("loanStatus")]
			public int LoanStatus
			{
				get;
				set;
			}

            [JsonProperty("paidAmount")]
			public double PaidAmount
			{
				get;
				set;
			}

            [JsonProperty("remainingAmount")]
			public double remainingAmount
			{
				get;
				set;
			}
		}
    }
}
