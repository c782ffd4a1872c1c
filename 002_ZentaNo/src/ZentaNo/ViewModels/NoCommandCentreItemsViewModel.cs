/*
 * View model that only sets a fixed title in its constructor and reports a fixed analytics title;
 * all other behaviour comes from MyProductsBaseViewModel.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using ZentaNo.Navigation;
using ProductsBaseNavigation = ZentaNo.Navigation.ProductBaseNavigation;

namespace ZentaNo.ViewModels
{
    public class NoCommandCentreItemsViewModel : MyProductsBaseViewModel
    {
        public override string GoogleAnalyticsTitle
        {
            get { return "NoCommandCentreItems"; }
        }

        public NoCommandCentreItemsViewModel()
        {
            Title = "No Command Centre Items";
        }
    }
}
