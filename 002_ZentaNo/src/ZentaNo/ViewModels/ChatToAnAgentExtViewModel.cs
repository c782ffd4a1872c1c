/*
 * Backs the external agent-chat screen with a fixed analytics title and a close command.
 */
using System.Linq.Expressions;
using MvvmValidation;
using Mvx = MvvmCross.Platform.Mvx;
using ZentaNo.Models;
using ZentaNo.Managers;
using MvvmCross.Core.ViewModels;
using ZentaNo.Helpers;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
	public class ChatToAnAgentExtViewModel : BaseViewModel
	{
	
		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Chat To An Agent Ext.";
			}
		}

		private IMvxCommand _closeCommand;
		public IMvxCommand CloseCommand
		{
			get
			{
				// The command is created on first read and cached. Closing opens the help screen
				// instead of closing this view model.
				return _closeCommand ?? (_closeCommand = new MvxCommand(() =>
				{
					ShowViewModel<GetHelpViewModel>();
				}));
			}
		}

	}
}
