/*
 * Has no state and no commands. Start only calls the base start-up, and the class adds nothing
 * beyond an analytics screen title.
 */
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    internal class SubscriptionsViewModel : BaseViewModel
    {
        #region Constructor
        public SubscriptionsViewModel()
        {
            
        }
        #endregion

        public override void Start()
        {
            base.Start();
        }

        #region GAnalytics
        public override string GoogleAnalyticsTitle => "Subscription";
        #endregion
    }
}
