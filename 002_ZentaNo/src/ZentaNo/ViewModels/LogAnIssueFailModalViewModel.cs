/*
 * A view model for a modal whose one command opens the help detail screen with the key "Talk To
 * Us". The landing screen opens it when a number is not entitled.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
    public class LogAnIssueFailModalViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle
        {
            get { return "Problem finder failure modal"; }
        }

        private IMvxCommand _talkToUsCommand;
        public IMvxCommand TalkToUsCommand
        {
            get
            {
                // The command is built on first read and then cached, so every binding gets the
                // same instance.
                return _talkToUsCommand ?? (_talkToUsCommand = new MvxCommand(() => 
                {
                    ShowViewModel<GetHelpDetailViewModel>(new { key = "Talk To Us"});
                }));
            }
        }
    }
}
