  /*
   * Binds the JSON of an associated-accounts lookup through Newtonsoft.Json: the payload is a list
   * of AssociatedAccount rows, each a flat set of identifiers, names and status fields with no
   * nesting or behaviour. Most values are strings even where they look like flags or dates, so any
   * conversion happens in the calling code.
   */
  using System.Collections.Generic;
  using Newtonsoft.Json;

  namespace ZentaNo.Responses
  {
      public class GetCustomerAssociatedAccountResponse : BaseResponse
      {
          /// <summary>
          /// Null when the key is missing or null, empty for an empty array.
          /// </summary>
          [JsonProperty("payload")]
          public List<AssociatedAccount> Payload { get; set; }

          public class AssociatedAccount
          {
              /// <summary>
              /// A long, so a missing key gives 0 and a JSON null makes deserialization throw.
              /// </summary>
              [JsonProperty("userId")]
              public long UserId { get; set; }

              [JsonProperty("username")]
              public string Username { get; set; }

              [JsonProperty("documentNumber")]
              public string DocumentNumber { get; set; }

              [JsonProperty("customerName")]
              public string CustomerName { get; set; }

              [JsonProperty("customerType")]
              public string CustomerType { get; set; }

              /// <summary>
              /// Binding follows the key in the attribute, "customberSubType", not the property
              /// name; renaming the property is harmless, but editing the attribute string changes
              /// which key is read, and the same holds for PreferenceId below.
              /// </summary>
              [JsonProperty("customberSubType")]
              public string CustomerSubType { get; set; }

              [JsonProperty("crmFinancialAccountID")]
              public string CrmFinancialAccountID { get; set; }

              [JsonProperty("banNumber")]
              public string BanNumber { get; set; }

              [JsonProperty("banName")]
              public string BanName { get; set; }

              [JsonProperty("banDescription")]
              public object BanDescription { get; set; }

              [JsonProperty("source")]
              public string Source { get; set; }

              [JsonProperty("domainIndicator")]
              public string DomainIndicator { get; set; }

              [JsonProperty("friendlyName")]
              public string FriendlyName { get; set; }

              [JsonProperty("hidden")]
              public bool Hidden { get; set; }

              [JsonProperty("banStatus")]
              public string BanStatus { get; set; }

              [JsonProperty("role")]
              public string Role { get; set; }

              /// <summary>
              /// Text rather than bool, like BilledOnCMSS, so callers compare string values instead
              /// of testing a flag.
              /// </summary>
              [JsonProperty("customerApprovalRequired")]
              public string CustomerApprovalRequired { get; set; }

              [JsonProperty("serviceId")]
              public string ServiceId { get; set; }

              [JsonProperty("crmContactId")]
              public string CrmContactId { get; set; }

              [JsonProperty("fnCrmDateUpdated")]
              public string FnCrmDateUpdated { get; set; }

              [JsonProperty("prefectenceId")]
              public string PreferenceId { get; set; }

              [JsonProperty("payType")]
              public string PayType { get; set; }

              [JsonProperty("billedOnCMSS")]
              public string BilledOnCMSS { get; set; }

              [JsonProperty("serviceNumber")]
              public string ServiceNumber { get; set; }
          }
      }
  }
