/*
 * Drop-down entry grouping bundle options; MoreInfoText is set only within this assembly.
 */
using System.Collections.Generic;

namespace ZentaNo.Models
{
    public class BundleTypeDropDownModel : DropDownItem
    {
        public List<BundleDropDownModel> Bundles { get; set; }

        public string MoreInfoText { get; internal set; }
    }
}
