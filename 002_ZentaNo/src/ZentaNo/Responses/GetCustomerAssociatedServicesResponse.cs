  /*
   * Maps an associated-services lookup onto a list of AssociatedServices rows via Newtonsoft.Json.
   * Each row combines account, customer, service and product identifiers for one entry, flat, with
   * no nested types and no logic. Three members are typed object and take whatever JSON arrives;
   * apart from the two bool flags and the long user ID, the rest are strings.
   */
  using System.Collections.Generic;
  using Newtonsoft.Json;

  namespace ZentaNo.Responses
  {
      public class GetCustomerAssociatedServicesResponse : BaseResponse
      {
          /// <summary>
          /// Null when the key is missing or null, and an empty list for an empty JSON array.
          /// </summary>
          [JsonProperty("payload")]
          public List<AssociatedServices> Payload { get; set; }

          public class AssociatedServices
          {
              [JsonProperty("accountNumber")]
              public string AccountNumber { get; set; }

              /// <summary>
              /// Unlike the string BanNumber, this is object: a JSON integer arrives as a long, a
              /// string as a string, and null as null, so callers must check its type before
              /// comparing it with BanNumber.
              /// </summary>
              [JsonProperty("banID")]
              public object BanID { get; set; }

              [JsonProperty("banNumber")]
              public string BanNumber { get; set; }

              [JsonProperty("crmContactId")]
              public string CrmContactId { get; set; }

              [JsonProperty("crmCustomerId")]
              public string CrmCustomerId { get; set; }

              /// <summary>
              /// The property ServriceId binds the key "serviceId" named in the attribute; renaming
              /// the property does not affect binding, but changing the attribute string does.
              /// </summary>
              [JsonProperty("serviceId")]
              public string ServriceId { get; set; }

              [JsonProperty("version")]
              public string Version { get; set; }

              [JsonProperty("customerName")]
              public string CustomerName { get; set; }

              [JsonProperty("customerSubType")]
              public string CustomerSubType { get; set; }

              [JsonProperty("customerType")]
              public string CustomerType { get; set; }

              [JsonProperty("documentNumber")]
              public string DocumentNumber { get; set; }

              /// <summary>
              /// Object-typed like ServiceType below, so a scalar arrives as its plain value and a
              /// nested structure as a JObject or JArray.
              /// </summary>
              [JsonProperty("documentType")]
              public object DocumentType { get; set; }

              [JsonProperty("financialAccountId")]
              public string FinancialAccountId { get; set; }

              [JsonProperty("friendlyName")]
              public string FriendlyName { get; set; }

              /// <summary>
              /// HasBan and Hidden are plain bool: an absent key reads as false and a JSON null
              /// makes deserialization throw.
              /// </summary>
              [JsonProperty("hasBan")]
              public bool HasBan { get; set; }

              [JsonProperty("hidden")]
              public bool Hidden { get; set; }

              [JsonProperty("offer")]
              public string Offer { get; set; }

              [JsonProperty("serviceNumber")]
              public string ServiceNumber { get; set; }

              [JsonProperty("serviceType")]
              public object ServiceType { get; set; }

              [JsonProperty("source")]
              public string Source { get; set; }

              [JsonProperty("state")]
              public string State { get; set; }

              [JsonProperty("status")]
              public string Status { get; set; }

              /// <summary>
              /// A long, so a missing key gives 0 and a JSON null throws.
              /// </summary>
              [JsonProperty("userId")]
              public long UserId { get; set; }

              [JsonProperty("username")]
              public string Username { get; set; }

              [JsonProperty("productName")]
              public string ProductName { get; set; }

              [JsonProperty("productTypeIndicator")]
              public string ProductTypeIndicator { get; set; }

              [JsonProperty("productId")]
              public string ProductId { get; set; }

              [JsonProperty("securityLevel")]
              public string SecurityLevel { get; set; }

              [JsonProperty("securityFriendlyName")]
              public string SecurityFriendlyName { get; set; }

              [JsonProperty("planType")]
              public string PlanType { get; set; }

              [JsonProperty("productEntityRef")]
              public string ProductEntityRef { get; set; }

              [JsonProperty("friendlyProductEntityRef")]
              public string FriendlyProductEntityRef { get; set; }

              [JsonProperty("madChannelProductInd")]
              public string MadChannelProductInd { get; set; }
          }
      }
  }
