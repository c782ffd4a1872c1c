/*
 * Screen view model that supplies only its analytics page title and otherwise relies on the base
 * view model.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    public class ProblemTrackingAndHistoryViewModel : BaseViewModel
    {
        #region Properties

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Problem Tracking & History | Track";
            }
        }

        #endregion

        #region View Model Lifecycle

        /// <summary>
        /// Start only calls the base implementation and adds no behavior.
        /// </summary>
        public override void Start()
        {
            base.Start();
        }

        #endregion
    }
}
