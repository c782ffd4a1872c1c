using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Platform.Droid;

namespace ZentaNo.Droid.Controls
{
    public class ProgressChart
    {
        private double _percentUsed;
        private double _usedAmount;
        private double _leftAmount;
        private double _costAmount;

        private string _unit;
        private string _subUnit;
        private string _title;

        private bool _containsLimitedBundles;
        private bool _isPersonalDashboard;
        private bool _isUnlimited;

        /// <summary>
        /// Percentage for the dashboard
        /// </summary>
        public double PercentUsed
        {
            get { return _percentUsed; }
            set { _percentUsed = value; }
        }

        /// <summary>
        /// Amount that has used for the dashboard
        /// </summary>
        public double UsedAmount
        {
            get { return _usedAmount; }
            set { _usedAmount = value; }
        }

        /// <summary>
        /// Amount remaining for the dashboard
        /// </summary>
        public double LeftAmount
        {
            get { return _leftAmount; }
            set { _leftAmount = value; }
        }

        /// <summary>
        /// Amount cost for the dashboard
        /// </summary>
        public double CostAmount
        {
            get { return _costAmount; }
            set { _costAmount = value; }
        }

        /// <summary>
        /// Unit Amount, for example GB,MB,Minutes etc
        /// </summary>
        public string UnitAmount
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// Subunit amount, for example MB in GB
        /// </summary>
        public string SubUnitAmount
        {
            get { return _subUnit; }
            set { _subUnit = value; }
        }

        /// <summary>
        /// Title for the nodes, Example Data,sms,voice
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Is it Personal Account
        /// </summary>
        public bool IsPersonalDashboard
        {
            get { return _isPersonalDashboard; }
            set { _isPersonalDashboard = value; }
        }


        /// <summary>
        /// is quota unlimit?
        /// </summary>
        public bool IsUnlimited
        {
            get { return _isUnlimited; }
            set { _isUnlimited = value; }
        }


        /// <summary>
        /// fair usage?
        /// </summary>
        public bool ContainsLimitedBundles
        {
            get { return _containsLimitedBundles; }
            set { _containsLimitedBundles = value; }
        }
    }
}
