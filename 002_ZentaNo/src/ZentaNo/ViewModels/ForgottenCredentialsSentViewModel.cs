/*
 * Confirmation screen shown after credentials are sent. Init builds the message from the email
 * passed in and sets the title, and Continue closes the screen.
 */
using MvvmValidation;
using ZentaNo.Models;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
	public class ForgottenCredentialsSentViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Forgot Credentials Sent";
			}
		}

		public void Init(string email)
		{
			// A null email still produces the sentence, with nothing after "to", because
			// interpolation renders null as empty.
			SuccessMessage = $"Your credentials have been sent to {email}";
			Title = "Forgot username";
		}

		private string _successMessage;
		public string SuccessMessage
		{
			get
			{
				return _successMessage;
			}
			set
			{
				SetProperty(ref _successMessage, value);
			}
		}

		private ICommand _continueCommand;
		public ICommand ContinueCommand
		{
			get
			{
				return _continueCommand ?? (_continueCommand = new MvxCommand(() =>
				{
					Close(this);
				}));
			}
		}
	}
}
