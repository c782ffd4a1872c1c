/*
 * Shows a web page picked either from a WebViewLink value or from a custom URL, and derives the
 * title and analytics name the same way. Init stores where closing should lead and a dismissal
 * style, which is exposed as DismissType. CloseCommand uses the stored destination, while GoBack
 * always pops one level.
 */
using ZentaNo.Enumerations;
using ZentaNo.Helpers;
using ZentaNo.Models;
using ZentaNo.Managers;

using Mvx = MvvmCross.Platform.Mvx;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
	/// <summary>
	/// Generic web view view model.
	/// </summary>
	public class GenericWebViewViewModel : BaseViewModel
	{
		private string _analyticsTitle;

		public DismissalType DismissType { get; private set; }


		public override string GoogleAnalyticsTitle
		{
			get
			{
				return _analyticsTitle;
			}
		}

		/// <summary>
		/// Gets the web view URL.
		/// </summary>
		/// <value>The web view URL.</value>
		public string WebViewUrl { get; set; }

		private GenericWebViewGoBack _goBackLocation;

		/// <summary>
		/// Init the specified webViewUrl, goBackLocation and title.
		/// </summary>
		/// <param name="webViewUrl">Web view URL.</param>
		/// <param name="goBackLocation">Go back location.</param>
		/// <param name="title">Title.</param>
		public void Init(ZentaNo.Enumerations.WebViewLink webViewLink, GenericWebViewGoBack goBack, string title, string customUrl, DismissalType dismissalType = DismissalType.Close)
		{
			// For any link other than CustomUrl, customUrl is ignored and the address comes from
			// ToURLLink. For CustomUrl, the given title also becomes the analytics title.
			WebViewUrl = webViewLink == WebViewLink.CustomUrl ? customUrl : webViewLink.ToURLLink();
			Title = title;
			_goBackLocation = goBack;
			_analyticsTitle = webViewLink == WebViewLink.CustomUrl ? title : webViewLink.ToAnalyticsTitle();
			DismissType = dismissalType;
		}

		private IMvxCommand _closeCommand;
		public IMvxCommand CloseCommand
		{
			get
			{
				return _closeCommand ?? (_closeCommand = new MvxCommand(() =>
				{
					// GetHelp navigates to the help screen and JustPopMe sends a pop presentation
					// hint. Any other value closes this view model.
					switch (_goBackLocation)
					{
						case GenericWebViewGoBack.GetHelp:
							ShowViewModel<GetHelpViewModel>();
							break;
						case GenericWebViewGoBack.JustPopMe:
							ClosePresentationHint closeHint = new ClosePresentationHint();
							closeHint.CloseType = CloseType.Pop;
							ChangePresentation(closeHint);
							break;
						default:
							Close(this);
							break;
					}
				}));
			}
		}

		private IMvxCommand _goBack;
		public IMvxCommand GoBack
		{
			get
			{
				return _goBack ?? (_goBack = new MvxCommand(() =>
				{
					// Unlike CloseCommand, this ignores the stored go-back location and always
					// pops.
					ClosePresentationHint goBackCloseHint = new ClosePresentationHint();
					goBackCloseHint.CloseType = CloseType.Pop;
					ChangePresentation(goBackCloseHint);
				}));
			}
		}
	}
}
