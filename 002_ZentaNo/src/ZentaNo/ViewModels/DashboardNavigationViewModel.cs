namespace ZentaNo.ViewModels
{
    /// <summary>
    /// The tablet's left-hand panel beside the dashboard screens: the ONNET panel or the logged-in one.
    /// </summary>
    public class DashboardNavigationViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle
        {
            get { return ""; }
        }

        /// <summary>
        /// isOnnet picks which panel the view shows; loginMessage is stored as given, with no null
        /// check.
        /// </summary>
        public DashboardNavigationViewModel(bool isOnnet, string loginMessage)
        {
            IsOnnet = isOnnet;
            LoginMessage = loginMessage;
        }

        public bool IsOnnet { get; }

        public string LoginMessage { get; }
    }
}
