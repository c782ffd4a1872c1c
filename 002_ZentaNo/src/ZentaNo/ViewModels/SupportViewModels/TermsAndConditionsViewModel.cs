/*
 * Shows the terms and conditions page: the view binds to the URL taken from Constants, and the
 * close command closes this view model.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
    public class TermsAndConditionsViewModel : BaseViewModel
    {
		private IMvxCommand _closeCommand;

		public override string GoogleAnalyticsTitle => "Terms and Conditions";

		public TermsAndConditionsViewModel()
		{
		}

		public string TermsAndConditionsUrl => Constants.TermsAndConditionsUrl;

		public IMvxCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxCommand(() => Close(this)));
    }
}
