/*
 * Defines the locked-account modal, which sets its title to the forgot-password prompt and offers
 * one command that opens ForgotPasswordViewModel.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
    public class AccountLockedViewModel : BaseViewModel
    {
        private IMvxCommand _unlockCommand;

        public override string GoogleAnalyticsTitle => "Account locked modal";

        // Methods
        public void Init()
        {
            Title = "Forgot your password?";
        }

        public IMvxCommand UnlockCommand
        {
            get
            {
                // The command is built on the first read and stored in the field, so later reads
                // return the same instance.
                return _unlockCommand ??
                    (_unlockCommand = new MvxCommand(() =>
                    {
                        ShowViewModel<ForgotPasswordViewModel>();
                    }));
            }
        }                            
    }
}
