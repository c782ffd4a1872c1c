using System;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
public class GetHelpBaseViewModel : BaseViewModel
{
public bool InForeGround = false;
private ObservableCollection<GetHelpItemViewModel> _menuItems;
public override string GoogleAnalyticsTitle{get{return "";}}
private string _displayTitle;
public ObservableCollection<GetHelpItemViewModel> MenuItems
{
get{return _menuItems;}set {SetProperty (ref _menuItems, value);}}
public string DisplayTitle 
{ 
	get
	{ 
		if (String.IsNullOrEmpty (_displayTitle)) {return Title;}else{return _displayTitle;}
	}
	set{SetProperty (ref _displayTitle, value);}
}
public void Init()
{
	var mMenuItems = new ObservableCollection<GetHelpItemViewModel>
	{
		new GetHelpItemViewModel
		{
			Title = "How To Use The App",
			ImageName = "icon_help_app.png",
			New=true
		},		
		new GetHelpItemViewModel
		{
			Title = "Mobile",
			ImageName = "icon_help_log_issue.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.Mobile, goBack = GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.Mobile.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Fixed",
			ImageName = "fixed.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.Fixed, goBack = GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.Fixed.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Top 10 Journeys",
			ImageName = "top10.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.Top10journeys, goBack = GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.Top10journeys.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},		
		new GetHelpItemViewModel
		{
			Title = "Accounts",
			ImageName = "icon_help_log_issue.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.Accounts, goBack = GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.Accounts.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Device Setup",
			ImageName = "icon_help_log_issue.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.DeviceSetup, goBack = GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.DeviceSetup.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Track Issue",
			ImageName = "icon_help_log_issue.png",
			Command=new MvxCommand(()=>
			{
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
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.SupportandDownloads, goBack = GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.SupportandDownloads.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},		
		new GetHelpItemViewModel
		{
			Title = "Log a Fault",
			ImageName = "icon_help_log_issue.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.LogAFault, goBack = GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.LogAFault.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Find A Store",
			ImageName = "icon_help_find_store.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.FindAStore, goBack = GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.FindAStore.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Check Coverage",
			ImageName = "icon_help_coverage.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.CheckCoverage, goBack=GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.CheckCoverage.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Chat To An Agent",
			ImageName = "icon_help_chat_agent.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.ChatToAgent, goBack=GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.ChatToAgent.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Ask The Community",
			ImageName = "icon_help_community.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.Community, goBack=GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.Community.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},		
		new GetHelpItemViewModel
		{
			Title = "Cancel your service",
			ImageName = "icon_help_log_issue.png",
			Command = new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.CancelService, goBack=GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.CancelService.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back}))
		},
		new GetHelpItemViewModel
		{
			Title = "Talk To Us",
			ImageName = "icon_help_talk.png",
			MenuItems = new ObservableCollection<GetHelpItemViewModel>
			{
				new GetHelpItemViewModel
				{
					Title = "Email",
					ImageName = "icon_help_talk_to_us_email.png",
					Command=new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{ type = WebViewLink.EmailUs, goBack = GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.EmailUs.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back})),
				},
				new GetHelpItemViewModel
				{
					Title = "Phone",
					ImageName = "icon_help_talk_to_us_phone.png",
					Command=new MvxCommand(()=>ShowViewModel<GenericWebViewViewModel>(new{type = WebViewLink.PhoneUs, goBack = GenericWebViewGoBack.JustPopMe, ReportScreenViewTitle=WebViewLink.PhoneUs.ToAnalyticsTitle(), pushOnStackOrDismiss=DismissalType.Back})),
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

	MenuItems = mMenuItems;
}
private MvxCommand<GetHelpItemViewModel> _navigateCommand;
public MvxCommand<GetHelpItemViewModel> NavigateCommand
{
	get{ return _navigateCommand ?? (_navigateCommand = new MvxCommand<GetHelpItemViewModel>(m =>
				{
					if (m.Command != null)
					{
						m.Command.Execute (null);
					}
				else
					{
						ShowViewModel<GetHelpDetailViewModel>(new{key = m.Title});
					}
				}));
		}
	}

}
}
