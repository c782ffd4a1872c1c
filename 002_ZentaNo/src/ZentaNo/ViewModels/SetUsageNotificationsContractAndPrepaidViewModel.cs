/*
 * Adds nothing to BaseViewModel beyond running its start-up and giving "Set Usage Notifications
 * Contract And Prepaid" as its analytics title.
 */
using ZentaNo.ViewModels;

namespace ZentaNo.ViewModels
{
    class SetUsageNotificationsContractAndPrepaidViewModel:BaseViewModel
    { 
        public override void Start()
        {
            base.Start();
        }


        public override string GoogleAnalyticsTitle
        {
            get { return "Set Usage Notifications Contract And Prepaid"; }
        }
    }
}
