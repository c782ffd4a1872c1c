/*
 * Welcome screen that SplashLoaderViewModel opens with accountsLinked. Init records that flag and
 * picks the title from the ONNET setting. NextCommand opens the logged-in tab and, when no
 * accounts are linked, link-account step one after it.
 */
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using System.Linq.Expressions;
using ZentaNo.Managers;
using ZentaNo.Helpers;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
	public class WelcomeViewModel : ZentaNo.ViewModels.BaseViewModel
	{
		bool _accountsLinked;
		#region Properties

		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Welcome";
			}
		}

		public bool IsOnet
		{
			get
			{
				return SettingsManager.GetONNET();
			}
		}

		#endregion

		#region Actions

		public async Task Init(bool accountsLinked)
		{
			AccountsLinked = accountsLinked;

			if (IsOnet)
			{
				Title = "Dashboard";
			}
			else
			{
				// With no stored profile, the null checks yield an empty name, so the title is
				// "Hi" followed by a space.
				Title = $"Hi {SettingsManager?.GetProfile()?.FirstName}";
			}
		}

        #endregion

        #region Bindable Properties

        public bool AccountsLinked
        {
            get
            {
                return _accountsLinked;
            }
            set
            {
                SetProperty(ref _accountsLinked, value);
            }
        }

        #endregion

        #region Commands

        MvxCommand _nextCommand;
		public MvxCommand NextCommand
		{
			get
			{
				return _nextCommand ?? (_nextCommand = new MvxCommand(() =>
				{
					// The order matches SplashLoaderViewModel.RememberedLogin: the tab first, then
					// LinkAccountStep1.
					ShowViewModel<LoggedInTabViewModel>();

					if (!AccountsLinked)
					{
						ShowViewModel<LinkAccountStep1ViewModel>();
					}
				}));
			}
		}


        #endregion
    }
}
