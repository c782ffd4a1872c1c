/*
 * Screen shown after step 3 succeeds. It keeps the username and new password from Init, and
 * LoginCommand passes them to the login screen with loginImmediately = true.
 */
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Exceptions;
using ZentaNo.Interfaces;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
	public class ForgotPasswordStep4ViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Forgot Password Step 4";
			}
		}

		private string _username;
		private string _password;
	
		/// <summary>
		/// Both values come from step 3's navigation parameters and are read only by LoginCommand.
		/// </summary>
		public void Init(string username, string password)
		{
			_username = username;
			_password = password;
			Title = "Forgot password";
		}

		private IMvxCommand _closeCommand;
		public IMvxCommand CloseCommand
		{
			get
			{
				return _closeCommand ?? (_closeCommand = new MvxCommand(() =>
				{
					Close(this);
				}));
			}
		}

		private IMvxCommand _LoginCommand;
		public IMvxCommand LoginCommand
		{
			get
			{
				return _LoginCommand ?? (_LoginCommand = new MvxCommand(() =>
					{
						ShowViewModel<LoginViewModel>(new { username = _username, password = _password, loginImmediately = true });
					}));
			}
		}
	}
}
