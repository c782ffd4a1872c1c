/*
 * Backs the SMS help screen: it sets its title on construction and exposes only GoBack, which pops
 * the view through a close presentation hint.
 */
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Models;
using System.Linq.Expressions;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
    public class SMSViewModel : BaseCommunityViewModel
    {
        private IMvxCommand _goBack;

        public override string GoogleAnalyticsTitle
        {
            get { return "SMS Us | Get Help"; }
        }

        public SMSViewModel()
        {
            Title = "SMS Us";
        }

        public IMvxCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new MvxCommand(() =>
                {
                    // Pops rather than navigates, so the previous screen in the stack is shown
                    // again.
                    ChangePresentation(new ClosePresentationHint { CloseType = CloseType.Pop });
                }));
            }
        }
    }
}
