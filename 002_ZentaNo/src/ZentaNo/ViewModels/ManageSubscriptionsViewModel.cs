/*
 * Holds no data and no commands. Start only runs the base start-up, and the class adds nothing
 * beyond its analytics screen title.
 */
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    internal class ManageSubscriptionsViewModel : BaseViewModel
    {
        #region Constructor
        public ManageSubscriptionsViewModel()
        {
            
        }
        #endregion

        public override void Start()
        {
            base.Start();
            
        }

        #region GAnalytics
        public override string GoogleAnalyticsTitle => "Subscription | Command Centre";
        #endregion
    }
}
