/*
 * Supplies the analytics title for a screen whose Start only defers to the base class.
 */
namespace ZentaNo.ViewModels
{
    public class ChatToAnAgent2ViewModel : BaseViewModel
    {
        public override void Start()
        {
            base.Start();
        }

        public override string GoogleAnalyticsTitle
        {
            get { return "Chat To An Agent 2"; }
        }
    }
}
