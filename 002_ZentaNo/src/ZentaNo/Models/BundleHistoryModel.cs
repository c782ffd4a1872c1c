using System;

namespace ZentaNo.Models
{
    public class BundleHistoryModel
    {
        #region Property

        private string _productType;

        /// <summary>
        /// Gets or sets the type of the product.
        /// </summary>
        public string ProductType
        {
            get { return _productType; }
            set { _productType = value; }
        }

        private string _usageType;

        /// <summary>
        /// Gets or sets the type of the usage.
        /// </summary>
        public string UsageType
        {
            get { return _usageType; }
            set { _usageType = value; }
        }

        private double _cost;

        /// <summary>
        /// Gets or sets the cost.
        /// </summary>
        public double Cost
        {
            get { return _cost; }
            set { _cost = value; }
        }

        private DateTime _usageDateTime;

        /// <summary>
        /// Gets or sets the Usage date and Time.
        /// </summary>
        public DateTime UsageDateTime
        {
            get { return _usageDateTime; }
            set { _usageDateTime = value; }
        }
        #endregion
    }
}
