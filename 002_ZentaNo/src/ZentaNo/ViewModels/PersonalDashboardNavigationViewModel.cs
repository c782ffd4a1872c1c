/*
 * Navigation hub that opens the command centre on one of three columns for the product it was
 * constructed with. Each command writes its column into the shared product object's Index and
 * passes that same object to CommandCentreViewModel, so the object keeps the column of the last
 * command run.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Responses;
using ProductsBaseNavigation = ZentaNo.Navigation.ProductBaseNavigation;


namespace ZentaNo.ViewModels
{
    public class PersonalDashboardNavigationViewModel : BaseViewModel
    {
        private ProductBaseNavigation _product;
        private MvxCommand _commandCentreTopUpCommand;
        private MvxCommand _commandCentreSubscriptionCommand;
        private MvxCommand _commandCentreManageCommand;

        public override string GoogleAnalyticsTitle
        {
            get { return ""; }
        }

       
        /// <summary>
        /// The product must not be null, because every command writes to its Index without a check.
        /// </summary>
        public PersonalDashboardNavigationViewModel(ProductBaseNavigation product)
        {
            _product = product;
        }

        public IMvxCommand CommandCentreTopUpCommand
        {
            get
            {
                // Created on first access and cached; the other two commands follow the same
                // pattern with the Subscription and Manage columns.
                return _commandCentreTopUpCommand ?? (_commandCentreTopUpCommand = new MvxCommand(() =>
                {
                    _product.Index = CommandCentreColumn.TopUp;

                    ShowViewModel<CommandCentreViewModel>(_product);
                }));
            }
        }

        public IMvxCommand CommandCentreSubscriptionCommand
        {
            get
            {
                return _commandCentreSubscriptionCommand ?? (_commandCentreSubscriptionCommand = new MvxCommand(() =>
                {
                    _product.Index = CommandCentreColumn.Subscription;

                    ShowViewModel<CommandCentreViewModel>(_product);
                }));
            }
        }

        public IMvxCommand CommandCentreManageCommand
        {
            get
            {
                return _commandCentreManageCommand ?? (_commandCentreManageCommand = new MvxCommand(() =>
                {
                    _product.Index = CommandCentreColumn.Manage;

                    ShowViewModel<CommandCentreViewModel>(_product);
                }));
            }
        }

    }
}
