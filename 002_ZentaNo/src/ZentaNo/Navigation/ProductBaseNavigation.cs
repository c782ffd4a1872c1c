/*
 * Base set of product fields passed between screens, extended by the dashboard, detail and PUK
 * navigation types. The constructor defaults to the TopUp column and the Mobile product type. It
 * also stores empty collections as JSON text, so EligibleBundles and FixedLineBundles read as "[]"
 * rather than null until replaced.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Models;
using ZentaNo.Responses;

namespace ZentaNo.Navigation
{
    public class ProductBaseNavigation
    {
        public ProductBaseNavigation()
        {
            this.Index = CommandCentreColumn.TopUp;
            this.ProductType = ProductType.Mobile;
            // Bundle lists are carried as serialized strings, so a receiver must deserialize them
            // into the matching type. FixedLineLookAlikeBundles and TransferableResources get no
            // default and stay null.
            this.EligibleBundles = JsonConvert.SerializeObject(new List<GetEligibleBundlesResponse.BundleType>());
            this.FixedLineBundles = JsonConvert.SerializeObject(new ObservableCollection<BundleTypeDropDownModel>());
        }

        public string ProductId { get; set; }

        public string FriendlyName { get; set; }

        public string PlanNumber { get; set; }

        public string PlanName { get; set; }

        public string Recipient { get; set; }

        public string ItemName { get; set; }

        public string ContactId { get; set; }

        public string CustomerId { get; set; }

        public string AccountSource { get; set; }

        public string BanNumber { get; set; }

        public bool FilterToFreemeBundles { get; set; }

        public PlanType PlanType { get; set; }

        public CommandCentreMenuItemType CommandCentreMenuItemType { get; set; }

        public ProductType ProductType { get; set; }

        public CommandCentreColumn Index { get; set; }

        public string EligibleBundles { get; set; }

        // Used for Fixed Line Bundles
        public string FixedLineBundles { get; set; }

        // Used for Fixed Line Look-alike Bundles
        public string FixedLineLookAlikeBundles { get; set; }

        public string IspAccessUsername { get; set; }


        public string TransferableResources { get; set; }
    }

}
