/*
 * Target for an emergency top-up eligibility reply. The payload holds the recharge type and the
 * subscriber number, plus three sibling objects under the product, airtime and data keys, each
 * with its own eligiblePurchase list. The three nested purchaseType classes are separate types but
 * match field for field: bundle name, size, period and amount, all strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetEmergencyTopUpEligibilityResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public payload Payload
        {
            get;
            set;
        }

		public class payload
		{
            [JsonProperty("product")]
            public product Product
            {
                get;
                set;
            }

            /// <summary>
            /// The airtime key binds to ProductAirtimeType and the data key to ProductDataType, so
            /// these property names differ from the wire keys.
            /// </summary>
            [JsonProperty("airtime")]
			public productAirtimeType ProductAirtimeType
			{
				get;
				set;
			}

            [JsonProperty("data")]
			public productDataType ProductDataType
			{
				get;
				set;
			}

            [JsonProperty("rechargeType")]
			public string rechargeType
            {
				get;
				set;
			}

            [JsonProperty("msisdn")]
			public string msisdn
            {
				get;
				set;
			}


			public class product {

				/// <summary>
				/// This list is null when eligiblePurchase is absent and empty when the array is
				/// empty, so code that lists offers should handle both cases.
				/// </summary>
				[JsonProperty("eligiblePurchase")]
				public List<purchaseType> PurchaseType {
					get;
					set;
				}

				/// <summary>
				/// Each nested purchaseType is a distinct type, so an item from one list cannot go
				/// into another list without copying its four fields.
				/// </summary>
				public class purchaseType {

					[JsonProperty("bundleName")]
					public string bundleName
					{
						get;
						set;
					}

					[JsonProperty("bundleSize")]
					public string bundleSize
					{
						get;
						set;
					}

					[JsonProperty("period")]
					public string period
					{
						get;
						set;
					}

					/// <summary>
					/// Amount is a string, so any total or comparison needs it parsed first.
					/// </summary>
					[JsonProperty("amount")]
					public string amount
					{
						get;
						set;
					}
				}
			}

			public class productAirtimeType {
                
				[JsonProperty("eligiblePurchase")]
				public List<purchaseType> PurchaseType {
					get;
					set;
				}

				public class purchaseType {

                    [JsonProperty("bundleName")]
					public string bundleName
					{
						get;
						set;
					}

                    [JsonProperty("bundleSize")]
					public string bundleSize
					{
						get;
						set;
					}

                    [JsonProperty("period")]
					public string period
					{
						get;
						set;
					}

                    [JsonProperty("amount")]
					public string amount
					{
						get;
						set;
					}
				}
			}

			public class productDataType {
                
                [JsonProperty("eligiblePurchase")]
				public List<purchaseType> PurchaseType {
					get;
					set;
				}

				public class purchaseType {

					[JsonProperty("bundleName")]
					public string bundleName
					{
						get;
						set;
					}

					[JsonProperty("bundleSize")]
					public string bundleSize
					{
						get;
						set;
					}

					[JsonProperty("period")]
					public string period
					{
						get;
						set;
					}

					[JsonProperty("amount")]
					public string amount
					{
						get;
						set;
					}
				}
			}
		}
    }
}
