/*
 * Adds nothing to BaseViewModel beyond running its start-up and giving "Renewals" as its analytics
 * title.
 */
using ZentaNo.ViewModels;

namespace ZentaNo.ViewModels
{
    class RenewalsViewModel : BaseViewModel
    {
        public override void Start()
        {
            base.Start();
        }

        public override string GoogleAnalyticsTitle
        {
            get { return "Renewals"; }
        }
    }
}
