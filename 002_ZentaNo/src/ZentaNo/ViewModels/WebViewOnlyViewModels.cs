/*
 * Declares seven screens that add nothing to BaseViewModel beyond a fixed GoogleAnalyticsTitle.
 * Each overrides Start only to call the base Start, so all startup behavior comes from
 * BaseViewModel. None of the classes has an access modifier, so they are internal to the assembly.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
    class BuyBundlesViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle { get { return "Buy Bundles"; } }

        public override void Start()
        {
            base.Start();
        }
    }

    class DataUsageViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle { get { return "Data Usage"; } }

        public override void Start()
        {
            base.Start();
        }
    }

    class SMSUsageViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle { get { return "SMS Usage"; } }

        public override void Start()
        {
            base.Start();
        }
    }

    class TopUpViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle { get { return "Top Up"; } }

        public override void Start()
        {
            base.Start();
        }
    }

    class UsageViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle { get { return "Usage"; } }

        public override void Start()
        {
            base.Start();
        }
    }

    class VoiceUsageViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle { get { return "Voice Usage"; } }

        public override void Start()
        {
            base.Start();
        }
    }

    class WiFiUsageViewModel : BaseViewModel
    {
        /// <summary>
        /// Unlike the six other screens here, this one reports a null analytics title instead of a
        /// string.
        /// </summary>
        public override string GoogleAnalyticsTitle { get { return null; } }

        public override void Start()
        {
            base.Start();
        }
    }
}
