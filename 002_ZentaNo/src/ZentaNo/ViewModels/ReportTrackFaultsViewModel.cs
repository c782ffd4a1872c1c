/*
 * Screen view model that supplies its analytics page title; Start adds nothing to the base call.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    public class ReportTrackFaultsViewModel : BaseViewModel
	{
		#region Properties

		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Report Track Faults";
			}
		}

		#endregion

		#region View Model Lifecycle

		public override void Start()
		{
			base.Start();
		}

		#endregion
	}
}
