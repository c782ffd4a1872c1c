/*
 * Backs the main screen; its only behaviour is ShowMenu, which navigates to the slide-out menu
 * view model.
 */
namespace ZentaNo.ViewModels
{
    public class MainViewModel:BaseViewModel
    {
        public override string GoogleAnalyticsTitle
        {
            get { return "Main"; }
        }

        public void ShowMenu()
        {
            ShowViewModel<SlideOutMenuViewModel>();
        }

        public void Init(object hint)
        {
        }
    }
}
