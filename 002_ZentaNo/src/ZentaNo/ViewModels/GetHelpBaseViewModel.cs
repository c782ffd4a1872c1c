/*
 * Builds the fixed Get Help menu as a tree of GetHelpItemViewModel entries and routes taps on
 * them. Init fills MenuItems with one top-level list. Most entries carry a command that opens the
 * generic web view for a given link with a back dismissal, while two have no command and one of
 * those nests three children. NavigateCommand runs an entry's own command when it has one.
 * Otherwise it opens GetHelpDetailViewModel with the entry's title as the key, and the detail view
 * calls this same Init and looks the title up again.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
public class GetHelpBaseViewModel : BaseViewModel
{
/// <summary>
/// This is a public field, not a notifying property. GetHelpDetailViewModel.Start reads it to
/// decide whether a failure while building the tutorial list is rethrown as a
/// YouTubeListingException.
/// </summary>
public bool InForeGround = false;
private ObservableCollection<GetHelpItemViewModel> _menuItems;
/// <summary>
/// The base screen reports an empty analytics title, and the detail view overrides it.
/// </summary>
public override string GoogleAnalyticsTitle{get{return "";}}
private string _displayTitle;
public ObservableCollection<GetHelpItemViewModel> MenuItems
{
get{return _menuItems;}set {SetProperty (ref _menuItems, value);}}
/// <summary>
/// Falls back to Title whenever no display title has been set or it was set to an empty string; for
/// example, a null _displayTitle returns Title.
/// </summary>
public string DisplayTitle 
{ 
	get
	{ 
		if (String.IsNullOrEmpty (_displayTitle)) {return Title;}else{return _displayTitle;}
	}
	set{SetProperty (ref _displayTitle, value);}
}
/// <summary>
/// Rebuilds the whole menu on each call, so any previous MenuItems collection is replaced rather
/// than appended to.
/// </summary>
public void Init()
{
	var mMenuItems = new ObservableCollection<GetHelpItemViewModel>
	{
		new GetHelpItemViewModel
		{
			// This entry has no Command, so NavigateCommand sends it to the detail view with the
			// key "How To Use The App", which is also the detail view's default key.
			Title = "How To Use The App",
			ImageName = "icon_help_app.png",
			New=true
		},		
		new GetHelpItemViewModel
		{
			Title = "Mobile",
			ImageName = "icon_help_log_issue.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.Mobile, goBack = GenericWebViewGoBack.JustPopMe, title=WebViewLink.Mobile.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Fixed",
			ImageName = "fixed.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.Fixed, goBack = GenericWebViewGoBack.JustPopMe, title=WebViewLink.Fixed.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Top 10 Journeys",
			ImageName = "top10.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.Top10journeys, goBack = GenericWebViewGoBack.JustPopMe, title=WebViewLink.Top10journeys.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},		
		new GetHelpItemViewModel
		{
			Title = "Accounts",
			ImageName = "icon_help_log_issue.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.Accounts, goBack = GenericWebViewGoBack.JustPopMe, title=WebViewLink.Accounts.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Device Setup",
			ImageName = "icon_help_log_issue.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.DeviceSetup, goBack = GenericWebViewGoBack.JustPopMe, title=WebViewLink.DeviceSetup.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Track Issue",
			ImageName = "icon_help_log_issue.png",
			Command=new MvxCommand(()=>
			{
				// The setting is read when the entry is tapped, not when the menu is built, so a
				// changed value takes effect without rebuilding the menu.
				if (SettingsManager.GetONNET())
				{
					ShowViewModel<TrackSearchViewModel>();
				}
				else
				{
					ShowViewModel<TrackViewModel>();
				}
			})
		},
		new GetHelpItemViewModel
		{
			Title = "Support and Downloads",
			ImageName = "icon_help_log_issue.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.SupportandDownloads, goBack = GenericWebViewGoBack.JustPopMe, title=WebViewLink.SupportandDownloads.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},		
		new GetHelpItemViewModel
		{
			Title = "Log a Fault",
			ImageName = "icon_help_log_issue.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.LogAFault, goBack = GenericWebViewGoBack.JustPopMe, title=WebViewLink.LogAFault.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Find A Store",
			ImageName = "icon_help_find_store.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.FindAStore, goBack = GenericWebViewGoBack.JustPopMe, title=WebViewLink.FindAStore.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Check Coverage",
			ImageName = "icon_help_coverage.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.CheckCoverage, goBack=GenericWebViewGoBack.JustPopMe, title=WebViewLink.CheckCoverage.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Chat To An Agent",
			ImageName = "icon_help_chat_agent.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.ChatToAgent, goBack=GenericWebViewGoBack.JustPopMe, title=WebViewLink.ChatToAgent.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Ask The Community",
			ImageName = "icon_help_community.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.Community, goBack=GenericWebViewGoBack.JustPopMe, title=WebViewLink.Community.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},		
		new GetHelpItemViewModel
		{
			Title = "Cancel your service",
			ImageName = "icon_help_log_issue.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.CancelService, goBack=GenericWebViewGoBack.JustPopMe, title=WebViewLink.CancelService.ToAnalyticsTitle(), dismissalType=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Talk To Us",
			ImageName = "icon_help_talk.png",
			MenuItems = new ObservableCollection<GetHelpItemViewModel>
			{
				new GetHelpItemViewModel
				{
					// These children appear only after tapping Talk To Us, which has no Command
					// and so opens the detail view; that view then uses this nested collection as
					// its list.
					Title = "Email",
					ImageName = "icon_help_talk_to_us_email.png",
					Command=new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{ webViewLink = WebViewLink.EmailUs, goBack = GenericWebViewGoBack.JustPopMe, title=WebViewLink.EmailUs.ToAnalyticsTitle(), dismissalType=DismissalType.Back})),
				},
				new GetHelpItemViewModel
				{
					Title = "Phone",
					ImageName = "icon_help_talk_to_us_phone.png",
					Command=new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{webViewLink = WebViewLink.PhoneUs, goBack = GenericWebViewGoBack.JustPopMe, title=WebViewLink.PhoneUs.ToAnalyticsTitle(), dismissalType=DismissalType.Back})),
				},
				new GetHelpItemViewModel
				{
					Title = "SMS",
					ImageName = "icon_help_talk_to_us_sms.png",
					Command=new MvxCommand(()=>ShowViewModel<SMSViewModel>()),
				},
			}
		}
	};

	// The collection is assigned once it is complete, so bindings see one property change instead
	// of one per added item.
	MenuItems = mMenuItems;
}
private MvxCommand<GetHelpItemViewModel> _navigateCommand;
public MvxCommand<GetHelpItemViewModel> NavigateCommand
{
	// Lazily created and cached; the parameter is the tapped entry.
	get{ return _navigateCommand ?? (_navigateCommand = new MvxCommand<GetHelpItemViewModel>(m =>
				{
					if (m.Command != null)
					{
						// Executed with a null parameter, which the parameterless MvxCommand
						// lambdas above ignore.
						m.Command.Execute (null);
					}
				else
					{
						// The title acts as the lookup key. GetHelpDetailViewModel.Init matches it
						// with exact, case-sensitive equality and falls back to the first menu
						// entry when nothing matches.
						ShowViewModel<GetHelpDetailViewModel>(new{key = m.Title});
					}
				}));
		}
	}

}
}
