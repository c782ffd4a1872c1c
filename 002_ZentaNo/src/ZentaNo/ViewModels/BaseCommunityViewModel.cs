/*
 * Gives derived view models a community command that opens the generic web view on the community
 * link with the JustPopMe go-back mode.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
	public abstract class BaseCommunityViewModel : BaseValidationViewModel
	{
		protected BaseCommunityViewModel ()
		{
		}
		private IMvxCommand _gotoCommunityCommand;
		public IMvxCommand GotoCommunityCommand 
		{ 
			// Created on first read and cached, so every binding gets the same command instance.
			get { return _gotoCommunityCommand ?? (_gotoCommunityCommand = new MvxCommand (() =>{
						ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.Community, goBack = GenericWebViewGoBack.JustPopMe});
					}));}
		}
	}

}
