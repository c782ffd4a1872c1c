/*
 * Drop-down entry for a bundle: equality, hashing and ToString use only BundleName, so two entries
 * with the same name match whatever their Id or Price.
 */
namespace ZentaNo.Models
{
    public class BundleDropDownModel : DropDownItem
    {
        /// <summary>
        /// Hides the base Title rather than overriding it, so callers typed as DropDownItem see the
        /// base value. It falls back to base.Title when BundleName is null, and non-default items
        /// get a price suffix, e.g. Price 12.5 adds " (R12.50)".
        /// </summary>
        public new string Title
        {
            get
            {
                var title = BundleName ?? base.Title;
                if (Id != DropDownItem.DEFAULT_VALUE_ID)
                    title += " (R" + Price.ToString("N2") + ")";
                return title;
            }
        }

        public string BundleName { get; set; }

        public string BundleType { get; set; }

        public string SpCode { get; set; }

        public double Price { get; set; }

        public override string ToString()
        {
            return BundleName;
        }

        public override bool Equals(object obj)
        {
            var bundle = obj as BundleDropDownModel;
            if (bundle == null)
                return false;
            return bundle.BundleName == this.BundleName;
        }

        public override int GetHashCode()
        {
            return this.BundleName == null ? 0 : this.BundleName.GetHashCode();
        }
    }
}
