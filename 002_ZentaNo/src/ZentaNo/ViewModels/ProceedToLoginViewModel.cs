/*
 * Prompt screen that sets a fixed title and offers one command that navigates to the login view
 * model.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using ZentaNo.Navigation;
using ProductsBaseNavigation = ZentaNo.Navigation.ProductBaseNavigation;

namespace ZentaNo.ViewModels
{
    public class ProceedToLoginViewModel : MyProductsBaseViewModel
    {
        private IMvxCommand _proceedToLoginCommand;

        public override string GoogleAnalyticsTitle
        {
            get { return "ProceedToLogin"; }
        }

        public ProceedToLoginViewModel()
        {
            Title = "Proceed To Login";
        }

        public IMvxCommand ProceedToLoginCommand
        {
            get
            {
                // Built on first access and cached so bindings keep one instance; the command
                // takes no parameter.
                return _proceedToLoginCommand ?? (_proceedToLoginCommand = new MvxCommand(() =>
                {
                    ShowViewModel<LoginViewModel>();
                }));
            }
        }
    }
}
