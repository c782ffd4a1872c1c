/*
 * Deserializes a list of bundles. Each bundle has a level, a category, a parent category and the
 * products that belong to it, and each product lists its tariffs with a numeric price. Category
 * and CategoryParent read the same eight JSON fields but are separate types, so a change to one
 * does not reach the other. All the types are nested, so outside this class they are named
 * GetBundleHierarchyResponse.Bundle and so on.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZentaNo.Responses
{
    //MXG.076.031 Convergent Bundle Hierarchy
    public class GetBundleHierarchyResponse : BaseResponse
    {
        /// <summary>
        /// The payload key holds a JSON array, not an object. A null or missing value leaves this
        /// property null.
        /// </summary>
        [JsonProperty("payload")]
        public List<Bundle> Payload { get; set; }

        public class Bundle
        {
            [JsonProperty("id")]
            public int Id { get; set; }

            /// <summary>
            /// Level is a plain integer. Nothing here checks how it relates to the category or the
            /// parent category.
            /// </summary>
            [JsonProperty("level")]
            public int Level { get; set; }

            [JsonProperty("category")]
            public Category Category { get; set; }

            [JsonProperty("categoryParent")]
            public CategoryParent CategoryParent { get; set; }

            [JsonProperty("products")]
            public List<Product> Products { get; set; }
        }

        public class CategoryParent
        {
            [JsonProperty("id")]
            public int Id { get; set; }

            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("description")]
            public string Description { get; set; }
            [JsonProperty("summaryDescription")]
            public string SummaryDescription { get; set; }
            [JsonProperty("image")]
            public string Image { get; set; }
            [JsonProperty("summaryImage")]
            public string SummaryImage { get; set; }
            [JsonProperty("rule")]
            public string Rule { get; set; }
            [JsonProperty("epcReference")]
            public string EpcReference { get; set; }
        }

        public class Category
        {
            [JsonProperty("id")]
            public int Id { get; set; }
            [JsonProperty("name")]
            public string Name { get; set; }
            [JsonProperty("description")]
            public string Description { get; set; }
            [JsonProperty("summaryDescription")]
            public string SummaryDescription { get; set; }
            [JsonProperty("image")]
            public string Image { get; set; }
            [JsonProperty("summaryImage")]
            public string SummaryImage { get; set; }
            [JsonProperty("rule")]
            public string Rule { get; set; }
            [JsonProperty("epcReference")]
            public string EpcReference { get; set; }
        }

        /// <summary>
        /// Inside this class, Product means this nested type. It hides the namespace-level Product
        /// used by the migration status response.
        /// </summary>
        public class Product
        {
            [JsonProperty("id")]
            public int Id { get; set; }

            [JsonProperty("productName")]
            public string ProductName { get; set; }

            [JsonProperty("summaryDescription")]
            public string SummaryDescription { get; set; }

            [JsonProperty("huaweiReference")]
            public string HuaweiReference { get; set; }

            [JsonProperty("fuType")]
            public string FuType { get; set; }

            [JsonProperty("productTariffs")]
            public List<ProductTariff> ProductTariffs { get; set; }
        }

        public class ProductTariff
        {
            /// <summary>
            /// These ids are strings, unlike the integer ids of bundles, categories and products.
            /// Matching a tariff's ProductId against Product.Id therefore needs a conversion.
            /// </summary>
            [JsonProperty("id")]
            public string Id { get; set; }
            [JsonProperty("productId")]
            public string ProductId { get; set; }
            [JsonProperty("tariffTypeID")]
            public string TariffTypeId { get; set; }
            [JsonProperty("price")]
            public double Price { get; set; }
        }
    }
}
