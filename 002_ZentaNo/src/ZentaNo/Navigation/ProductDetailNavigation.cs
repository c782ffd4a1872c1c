/*
 * Product fields plus usage figures for a detail screen: used, remaining and total amounts with
 * their unit, expiry, and unlimited and no-free-resource flags. Nothing here checks that used plus
 * remaining equals total.
 */
using System;
using Newtonsoft.Json;
using ZentaNo.Responses;

namespace ZentaNo.Navigation
{
    public class ProductDetailNavigation : ProductBaseNavigation
    {
        public double UsedAmount { get; set; }

        public double RemainingAmount { get; set; }

        public double TotalAmount { get; set; }

        public string Measure { get; set; }

        public int Count { get; set; }

        public DateTime ExpiryDate { get; set; }

        public bool IsUnlimited { get; set; }

        public bool HasNoFreeResources { get; set; }

        public int MobileProductsCount { get; set; }

        public int HomeProductsCount { get; set; }

        // Used for Fixed Line products
        public string BalancesSerialized { get; set; }

        public ProductDetailNavigation()
        {
            
        }
    }
}
