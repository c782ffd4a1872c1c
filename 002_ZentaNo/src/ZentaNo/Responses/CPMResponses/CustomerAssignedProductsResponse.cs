/*
 * Deserializes the products assigned to a customer as a flat list. Each entry holds its customer,
 * offer and catalogue identifiers, its dates and states, and three nested lists: the products
 * included under it, attribute name–value pairs, and pricing references. Included products reuse
 * the same AssignedAttributeList type as their parent, so one attribute shape serves both levels.
 * Every identifier and date is typed as a string. Each class whose name ends in List describes a
 * single entry, and the actual lists are the List<T> properties.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
   public class CustomerAssignedProductsResponse:BaseResponse
    {
        /// <summary>
        /// Null when the JSON payload is null or missing; an empty array gives an empty list.
        /// </summary>
        [JsonProperty("payload")]
        public List<AssignedProducts> Payload { get; set; }



        public class AssignedProducts
        {
            [JsonProperty("assignedProductId")]
            public string AssignedProductId { get; set; }
            [JsonProperty("customerName")]
            public string CustomerName { get; set; }
            [JsonProperty("customerId")]
            public string CustomerId { get; set; }
            [JsonProperty("assignedOfferId")]
            public string AssignedOfferId { get; set; }
            [JsonProperty("catalogOfferId")]
            public string CatalogOfferId { get; set; }
            [JsonProperty("catalogProductId")]
            public string CatalogProductId { get; set; }
            [JsonProperty("catalogTopLevelProductId")]
            public string CatalogTopLevelProductId { get; set; }
            /// <summary>
            /// The dates are typed as strings, so nothing here parses or validates them. Callers
            /// convert them when they need to compare dates.
            /// </summary>
            [JsonProperty("effectiveSinceDate")]
            public string EffectiveSinceDate { get; set; }
            [JsonProperty("effectiveUntilDate")]
            public string EffectiveUntilDate { get; set; }
            [JsonProperty("initialProvisioningDate")]
            public string InitialProvisioningDate { get; set; }
            [JsonProperty("name")]
            public string Name { get; set; }
            [JsonProperty("offerName")]
            public string OfferName { get; set; }
            /// <summary>
            /// Typed as object, so any JSON shape is accepted. A JSON object or array arrives as a
            /// Json.NET JObject or JArray and a plain value arrives as its primitive type, so
            /// callers must check the runtime type before using it.
            /// </summary>
            [JsonProperty("orderActionReason")]
            public Object OrderActionReason { get; set; }
            [JsonProperty("productCode")]
            public string ProductCode { get; set; }
            /// <summary>
            /// ProductLevel is a string, so levels compare as text unless callers convert them.
            /// </summary>
            [JsonProperty("productLevel")]
            public string ProductLevel { get; set; }
            [JsonProperty("productState")]
            public string ProductState { get; set; }
            [JsonProperty("productStatus")]
            public string ProductStatus { get; set; }
            [JsonProperty("productType")]
            public string ProductType { get; set; }
            [JsonProperty("serviceId")]
            public string ServiceId { get; set; }
            [JsonProperty("subscriptionGroupId")]
            public string SubscriptionGroupId { get; set; }
            [JsonProperty("subscriptionId")]
            public string SubscriptionId { get; set; }
            /// <summary>
            /// Each of these three lists is null when its key is absent, so iterating over one
            /// needs a null check first.
            /// </summary>
            [JsonProperty("includedAssignedProductList")]
            public List<IncludedAssignedProductList> IncludedAssignedProductList { get; set; }
            [JsonProperty("assignedAttributeList")]
            public List<AssignedAttributeList> AssignedAttributeList { get; set; }
            [JsonProperty("assignedPricingList")]
            public List<AssignedPricingList> AssignedPricingList { get; set; }
        }
        /// <summary>
        /// One attribute, held as a name–value pair along with the catalogue attribute it comes
        /// from. Both assigned products and their included products use this type.
        /// </summary>
        public class AssignedAttributeList
        {
            [JsonProperty("catalogAttributeId")]
            public string CatalogAttributeId { get; set; }
            [JsonProperty("name")]
            public string Name { get; set; }
            [JsonProperty("value")]
            public string Value { get; set; }
        }
        /// <summary>
        /// A child product under an assigned product. It has a subset of its parent's fields and no
        /// pricing list or included products of its own.
        /// </summary>
        public class IncludedAssignedProductList
        {
            [JsonProperty("assignedProductId")]
            public string AssignedProductId { get; set; }
            [JsonProperty("catalogProductId")]
            public string CatalogProductId { get; set; }
            [JsonProperty("effectiveSinceDate")]
            public string EffectiveSinceDate { get; set; }
            [JsonProperty("effectiveUntilDate")]
            public string EffectiveUntilDate { get; set; }
            [JsonProperty("initialProvisioningDate")]
            public string InitialProvisioningDate { get; set; }
            [JsonProperty("name")]
            public string Name { get; set; }
            [JsonProperty("offerName")]
            public string OfferName { get; set; }
            [JsonProperty("productCode")]
            public string ProductCode { get; set; }
            [JsonProperty("productState")]
            public string ProductState { get; set; }
            [JsonProperty("productStatus")]
            public string ProductStatus { get; set; }
            [JsonProperty("productType")]
            public string ProductType { get; set; }
            [JsonProperty("assignedAttributeList")]
            public List<AssignedAttributeList> AssignedAttributeList { get; set; }
        }
        public class AssignedPricingList
        {
            [JsonProperty("assignedPricingReferenceId")]
            public string AssignedPricingReferenceId { get; set; }
            [JsonProperty("billingId")]
            public string BillingId { get; set; }
            [JsonProperty("catalogPricingId")]
            public string CatalogPricingId { get; set; }
            [JsonProperty("pricingName")]
            public string PricingName { get; set; }
            [JsonProperty("description")]
            public string Description { get; set; }
        }
    }
}
