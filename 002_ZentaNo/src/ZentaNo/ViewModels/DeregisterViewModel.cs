/*
 * Deregisters the signed-in account and then logs out, turning each kind of failure into its own
 * popup or session-expiry flow. DeregisterCommand is created once and cached. It marks the view
 * busy for the whole attempt and clears the flag in finally, whatever the outcome.
 * GetInContactCommand instead opens the help detail screen for the "Talk To Us" entry.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmValidation;

using ZentaNo.Helpers;
using System.Linq.Expressions;
using ZentaNo.Enumerations;
using ZentaNo.Managers;
using ZentaNo.Exceptions;

namespace ZentaNo.ViewModels
{
    public class DeregisterViewModel:BaseViewModel
    {
        private IMvxAsyncCommand _deregisterCommand;
        private IMvxCommand _getInContactCommand;

        protected IUserAccountManager UserAccountManager { get; private set; }

        public override string GoogleAnalyticsTitle
        {
            get { return "Deregister | My Profile"; }
        }

        public DeregisterViewModel(IUserAccountManager userAccountManager)
        {
            UserAccountManager = userAccountManager;
        }

        public IMvxAsyncCommand DeregisterCommand
        {
            get
            {
                return _deregisterCommand ?? (_deregisterCommand = new MvxAsyncCommand(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        // Logout runs only after the deregister call completes without throwing;
                        // any exception skips it and lands in the matching catch below.
                        await UserAccountManager.DeregisterAsync(nameof(DeregisterViewModel));
                        DoLogOutCommand.Execute();
                    }
                    catch (NotConnectedException)
                    {
                        ShowNotConnectedModalPopup();
                    }
                    catch (NotLoggedInException)
                    {
                        LoginSessionExpiredCommand.Execute();
                    }
                    catch (System.Net.WebException)
                    {
                        PrirodexNotReachableModalPopup();
                    }
                    catch (Exception)
                    {
                        // The generic error popup is posted through InvokeOnMainThread before it
                        // is shown.
                        InvokeOnMainThread(() =>
                        {
                            BaseViewModel.ShowModalPopup("Error", "An error occurred while attempting to deregister your account. Please log out and try again.");
                        });

                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }));
            }
        }

        public IMvxCommand GetInContactCommand
        {
            get
            {
                return _getInContactCommand ?? (_getInContactCommand = new MvxCommand(() =>
                {
                    // The anonymous object's key property is passed to the target view model as a
                    // navigation parameter.
                    ShowViewModel<GetHelpDetailViewModel>(new { key = "Talk To Us" });
                }));
            }
        } 
    }
}
