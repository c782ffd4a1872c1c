/*
 * Drives the Get Help menu screen: it keeps a searchable view of the menu items, one boolean flag
 * per entry marking which entry is highlighted, and one command per entry. Writing SearchPhrase
 * runs Search, which either replaces FilteredMenuItems with a case-insensitive title match or puts
 * the full MenuItems list back. Only HowToUseCommand and TalkToUsCommand change the flags, and
 * both then open GetHelpDetailViewModel with a text key. Most other commands open
 * GenericWebViewViewModel for a fixed WebViewLink, while Track Issue and Dashboard Tutorial go to
 * their own screens. Both constructors start FilteredMenuItems as MenuItems.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
    public class GetHelpNavigationViewModel : GetHelpBaseViewModel
    {
        // Private backing variables
        private string _searchPhrase;
        /// <summary>
        /// The list the screen binds to. This class always replaces it with a new value and never
        /// edits it in place, so the setter's change notification is the only update signal the
        /// view gets.
        /// </summary>
        private ObservableCollection<GetHelpItemViewModel> _filteredMenuItems;
        /// <summary>
        /// Selection flags, one per menu entry, each exposed through its IsSelected property. In
        /// this class only the constructors, HowToUseCommand and TalkToUsCommand write them.
        /// </summary>
        private bool _howToUseIsSelected;
        private bool _logAnIssueIsSelected;
        private bool _trackIssueIsSelected;
        private bool _askCommunityIsSelected;
        private bool _checkCoverageIsSelected;  
        private bool _findAStoreIsSelected;
        private bool _chatToAgentIsSelected;
        private bool _talkToUsIsSelected;
        private bool _top10journeysIsSelected;
        private bool _mobileIsSelected;
        private bool _fixedIsSelected;
        private bool _cancelServiceIsSelected;
        private bool _supportandDownloadsIsSelected;
        private bool _accountsIsSelected;
        private bool _deviceSetupIsSelected;
        private bool _dashboardTutorialIsSelected;
        /// <summary>
        /// Command backing fields. Each is filled the first time its property is read and reused
        /// after that, so a bound control keeps one instance for the life of the view model.
        /// </summary>
        private MvxCommand _howToUseCommand;
        private MvxCommand _logAnIssueCommand;
        private MvxCommand _trackIssueCommand;
        private MvxCommand _askCommunityCommand;
        private MvxCommand _checkCoverageCommand;
        private MvxCommand _findAStoreCommand;
        private MvxCommand _chatToAgentCommand;
        private MvxCommand _talkToUsCommand;
        private MvxCommand _top10journeysCommand;
        private MvxCommand _mobileCommand;
        private MvxCommand _fixedCommand;
        private MvxCommand _cancelSubscriptionCommand;
        private MvxCommand _supportandDownloadsCommand;
        private MvxCommand _accountsCommand;
        private MvxCommand _deviceSetupCommand;
        private MvxCommand _dashboardTutorialCommand;
        public override string GoogleAnalyticsTitle => "Get Help";

        /// <summary>
        /// Gets or sets the search phrase.
        /// </summary>
        public string SearchPhrase
        {
            get { return _searchPhrase; }
            set
            {
                // SetProperty returns true only when the value really changes, so setting the same
                // phrase again does not filter again.
                if (SetProperty(ref _searchPhrase, value))
                {
                    // Search runs after the new value is stored, so it reads the updated phrase.
                    Search();
                }
            }
        }

        /// <summary>
        /// Gets or sets the filtered menu items.
        /// </summary>
        public ObservableCollection<GetHelpItemViewModel> FilteredMenuItems
        {
            get { return _filteredMenuItems; }
            // Search assigns a whole collection here, so the change notification from this setter
            // is what makes the bound list show new results.
            set { SetProperty(ref _filteredMenuItems, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZentaNo.ViewModels.GetHelpNavigationViewModel"/> class.
        /// </summary>
        public GetHelpNavigationViewModel()
        {                                  
            Init();
            HowToUseIsSelected = true;
            Title = "Get Help";
            // Starts with the unfiltered list, which is the same result Search gives for an empty
            // phrase.
            FilteredMenuItems = MenuItems;
        }

        /// <summary>
        /// A call with no argument still binds to the parameterless constructor, because C# prefers
        /// the overload that needs no default values. This one is reached only when an index is
        /// passed.
        /// </summary>
        public GetHelpNavigationViewModel(int selectedIndex = 0)
        {
            Init();
            // Index 0 selects How To Use and 6 selects Talk To Us. Any other value, for example 3,
            // leaves every flag false, so no entry starts highlighted.
            switch (selectedIndex)
            {
                case 0:
                    HowToUseIsSelected = true;
                    break;  
                case 6:
                    TalkToUsIsSelected = true;
                    break;
                default: 
                    break;    
            }
            Title = "Get Help";
            FilteredMenuItems = MenuItems;
        }

        /// <summary>
        /// Searches the menu based on the search phrase
        /// </summary>
        public void Search()
        {
            // Null and empty both take the reset branch. A phrase made only of spaces does not, so
            // it matches only titles that contain those spaces.
            if (!String.IsNullOrEmpty(SearchPhrase))
            {
                // Both sides are lowered, so case is ignored: with the phrase "TALK", a title
                // "Talk To Us" is compared as "talk to us" against "talk" and kept. The result is
                // a new collection built once, so later changes to MenuItems are not seen until
                // Search runs again.
                FilteredMenuItems = new ObservableCollection<GetHelpItemViewModel>(MenuItems.Where(x => x.Title.ToLower().Contains(SearchPhrase.ToLower())));
            }
            else
            {
                // Hands back the MenuItems instance itself rather than a copy.
                FilteredMenuItems = MenuItems;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether how to use is selected
        /// </summary>
        public bool HowToUseIsSelected
        {
            get { return _howToUseIsSelected; }
            set
            {
                // SetProperty notifies only when the flag actually changes, so the reset blocks in
                // the commands stay silent for flags that are already false.
                SetProperty(ref _howToUseIsSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether log an issue is selected
        /// </summary>
        public bool LogAnIssueIsSelected
        {
            get { return _logAnIssueIsSelected; }
            set
            {
                SetProperty(ref _logAnIssueIsSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether track an issue is selected
        /// </summary>
        public bool TrackIssueIsSelected
        {
            get { return _trackIssueIsSelected; }
            set
            {
                SetProperty(ref _trackIssueIsSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ask the community is selected
        /// </summary>
        public bool AskCommunityIsSelected
        {
            get { return _askCommunityIsSelected; }
            set
            {
                SetProperty(ref _askCommunityIsSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether check coverage is selected
        /// </summary>
        public bool CheckCoverageIsSelected
        {
            get { return _checkCoverageIsSelected; }
            set
            {
                SetProperty(ref _checkCoverageIsSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether find a store is selected
        /// </summary>
        public bool FindAStoreIsSelected
        {
            get { return _findAStoreIsSelected; }
            set
            {
                SetProperty(ref _findAStoreIsSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether chat to an agent is selected
        /// </summary>
        public bool ChatToAgentIsSelected
        {
            get { return _chatToAgentIsSelected; }
            set
            {
                SetProperty(ref _chatToAgentIsSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether talk to us is selected
        /// </summary>
        public bool TalkToUsIsSelected
        {
            get { return _talkToUsIsSelected; }
            set
            {
                SetProperty(ref _talkToUsIsSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether top 10 journeys is selected
        /// </summary>
        public bool Top10journeysIsSelected
        {
            get { return _top10journeysIsSelected; }
            set
            {
                SetProperty(ref _top10journeysIsSelected, value);
            }
        }

        /// <summary>
        /// The flags from here on have no summary but follow the same pattern: store the value and
        /// notify only on a real change.
        /// </summary>
        public bool MobileIsSelected
        {
            get { return _mobileIsSelected; }
            set
            {
                SetProperty(ref _mobileIsSelected, value);
            }
        }

        public bool FixedIsSelected
        {
            get { return _fixedIsSelected; }
            set
            {
                SetProperty(ref _fixedIsSelected, value);
            }
        }

        public bool CancelServiceIsSelected
        {
            get { return _cancelServiceIsSelected; }
            set
            {
                SetProperty(ref _cancelServiceIsSelected, value);
            }
        }

        public bool SupportandDownloadsIsSelected
        {
            get { return _supportandDownloadsIsSelected; }
            set
            {
                SetProperty(ref _supportandDownloadsIsSelected, value);
            }
        }

        public bool AccountsIsSelected
        {
            get { return _accountsIsSelected; }
            set
            {
                SetProperty(ref _accountsIsSelected, value);
            }
        }

        public bool DeviceSetupIsSelected
        {
            get { return _deviceSetupIsSelected; }
            set
            {
                SetProperty(ref _deviceSetupIsSelected, value);
            }
        }

        public bool DashboardTutorialIsSelected
        {
            get { return _dashboardTutorialIsSelected; }
            set
            {
                SetProperty(ref _dashboardTutorialIsSelected, value);
            }
        }

        public MvxCommand HowToUseCommand
        {
            get
            {
                // Built on the first read and cached. Executing it updates the flags first and
                // navigates after.
                return _howToUseCommand ??
                    (_howToUseCommand = new MvxCommand(() =>
                    {
                        // Makes How To Use the only selected entry: this block clears all fifteen
                        // other flags before navigating.
                        HowToUseIsSelected = true;

                        MobileIsSelected = false;
                        FixedIsSelected = false;
                        Top10journeysIsSelected = false;

                        LogAnIssueIsSelected = false;
                        TrackIssueIsSelected = false;
                        AskCommunityIsSelected = false;
                        CheckCoverageIsSelected = false;
                        FindAStoreIsSelected = false;
                        ChatToAgentIsSelected = false;
                        TalkToUsIsSelected = false;

                        CancelServiceIsSelected = false;
                        DashboardTutorialIsSelected = false;
                        SupportandDownloadsIsSelected = false;
                        AccountsIsSelected = false;
                        DeviceSetupIsSelected = false;

                        // The anonymous object becomes the navigation parameters, so
                        // GetHelpDetailViewModel receives this text under the name key.
                        ShowViewModel<GetHelpDetailViewModel>(new { key = "How To Use The App" }); 
                    }));
            }
        }

        public MvxCommand LogAnIssueCommand
        {
            get
            {
                return _logAnIssueCommand ??
                    (_logAnIssueCommand = new MvxCommand(() =>
                    {
                        // Opens the shared web view for the LogAFault link with JustPopMe as the
                        // go-back mode and Back as the dismissal type. The title comes from
                        // ToAnalyticsTitle on the same link, so page and title always agree.
                        // MvvmCross turns the anonymous object's property names into parameter
                        // keys, so renaming one breaks the hand-off to the target.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.LogAFault, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = ZentaNo.Enumerations.WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.LogAFault), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }

        public MvxCommand TrackIssueCommand
        {
            get
            {
                return _trackIssueCommand ??
                    (_trackIssueCommand = new MvxCommand(() =>
                    {
                        // GetONNET is read each time the command runs, not when it is created, so
                        // a changed setting applies on the next tap. True opens
                        // TrackSearchViewModel and false opens TrackViewModel.
                        if (SettingsManager.GetONNET()) {
                            ShowViewModel<TrackSearchViewModel>();
                        } else {
                            ShowViewModel<TrackViewModel>();
                        }
                    }));
            }
        }

        public MvxCommand AskCommunityCommand
        {
            get
            {
                return _askCommunityCommand ??
                    (_askCommunityCommand = new MvxCommand(() =>
                    {
                        // Same web view pattern as LogAnIssueCommand, for the Community link.
                        // WebViewLinkExtension is named through the imported namespace here, which
                        // is the same type as the fully qualified name the other commands use.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.Community, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.Community), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }

        public MvxCommand CheckCoverageCommand
        {
            get
            {
                return _checkCoverageCommand ??
                    (_checkCoverageCommand = new MvxCommand(() =>
                    {
                        // Same web view pattern for the CheckCoverage link. Like the other web
                        // view commands, it leaves the selection flags as they are.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.CheckCoverage, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = ZentaNo.Enumerations.WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.CheckCoverage), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }

        public MvxCommand FindAStoreCommand
        {
            get
            {
                return _findAStoreCommand ??
                    (_findAStoreCommand = new MvxCommand(() =>
                    {
                        // Same web view pattern for the FindAStore link, with the title taken from
                        // that link.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.FindAStore, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = ZentaNo.Enumerations.WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.FindAStore), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }

        public MvxCommand ChatToAgentCommand
        {
            get
            {
                return _chatToAgentCommand ??
                    (_chatToAgentCommand = new MvxCommand(() =>
                    {
                        // Same web view pattern for the ChatToAgent link.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.ChatToAgent, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = ZentaNo.Enumerations.WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.ChatToAgent), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }

        public MvxCommand TalkToUsCommand
        {
            get
            {
                return _talkToUsCommand ??
                    (_talkToUsCommand = new MvxCommand(() =>
                    {
                        // Selects Talk To Us and clears the other flags listed in this block
                        // before opening the detail screen.
                        HowToUseIsSelected = false;

                        LogAnIssueIsSelected = false;
                        TrackIssueIsSelected = false;
                        AskCommunityIsSelected = false;
                        CheckCoverageIsSelected = false;
                        FindAStoreIsSelected = false;
                        ChatToAgentIsSelected = false;
                        TalkToUsIsSelected = true;

                        FixedIsSelected = false;
                        Top10journeysIsSelected = false;

                        CancelServiceIsSelected = false;
                        DashboardTutorialIsSelected = false;
                        SupportandDownloadsIsSelected = false;
                        AccountsIsSelected = false;
                        DeviceSetupIsSelected = false;

                        // Opens the same detail screen as HowToUseCommand. Only the key text
                        // differs, so that text decides which content is shown.
                        ShowViewModel<GetHelpDetailViewModel>(new { key = "Talk To Us" }); 
                    }));
            }
        }

        public MvxCommand Top10journeysCommand
        {
            get
            {
                return _top10journeysCommand ??
                    (_top10journeysCommand = new MvxCommand(() =>
                    {
                        // Same web view pattern for the Top10journeys link.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.Top10journeys, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = ZentaNo.Enumerations.WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.Top10journeys), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }

        public MvxCommand MobileCommand
        {
            get
            {
                return _mobileCommand ??
                    (_mobileCommand = new MvxCommand(() =>
                    {
                        // Same web view pattern for the Mobile link. MobileIsSelected is not
                        // touched here.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.Mobile, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = ZentaNo.Enumerations.WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.Mobile), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }

        public MvxCommand FixedCommand
        {
            get
            {
                return _fixedCommand ??
                    (_fixedCommand = new MvxCommand(() =>
                    {
                        // Same web view pattern for the Fixed link.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.Fixed, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = ZentaNo.Enumerations.WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.Fixed), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }

        public MvxCommand CancelServiceCommand
        {
            get
            {
                // The command for the CancelService link is cached in _cancelSubscriptionCommand.
                return _cancelSubscriptionCommand ??
                    (_cancelSubscriptionCommand = new MvxCommand(() =>
                    {
                        // Same web view pattern for the CancelService link, using the same go-back
                        // and dismissal values as the other web view commands.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.CancelService, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = ZentaNo.Enumerations.WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.CancelService), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }

        public MvxCommand SupportandDownloadsCommand
        {
            get
            {
                return _supportandDownloadsCommand ??
                    (_supportandDownloadsCommand = new MvxCommand(() =>
                    {
                        // Same web view pattern for the SupportandDownloads link.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.SupportandDownloads, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = ZentaNo.Enumerations.WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.SupportandDownloads), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }

        public MvxCommand AccountsCommand
        {
            get
            {
                return _accountsCommand ??
                    (_accountsCommand = new MvxCommand(() =>
                    {
                        // Same web view pattern for the Accounts link.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.Accounts, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = ZentaNo.Enumerations.WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.Accounts), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }

        public MvxCommand DeviceSetupCommand
        {
            get
            {
                return _deviceSetupCommand ??
                    (_deviceSetupCommand = new MvxCommand(() =>
                    {
                        // Same web view pattern for the DeviceSetup link.
                        ShowViewModel<GenericWebViewViewModel>(new { webViewLink = ZentaNo.Enumerations.WebViewLink.DeviceSetup, goBack = ZentaNo.Enumerations.GenericWebViewGoBack.JustPopMe, viewModelTitle = ZentaNo.Enumerations.WebViewLinkExtension.ToAnalyticsTitle(ZentaNo.Enumerations.WebViewLink.DeviceSetup), dismissViewModelType = ZentaNo.Enumerations.DismissalType.Back }); 
                    }));
            }
        }    

        public MvxCommand DashboardTutorialCommand
        {
            get
            {
                return _dashboardTutorialCommand ??
                    (_dashboardTutorialCommand = new MvxCommand(() =>
                    {
                        // The enum value TutorialActivator.GetHelp is turned into a JSON string
                        // with Json.NET and sent as the tutorialActivator parameter, so
                        // TutorialViewModel receives text and has to deserialize it to get the
                        // value back.
                        ShowViewModel<TutorialViewModel>(new { tutorialActivator = JsonConvert.SerializeObject(TutorialViewModel.TutorialActivator.GetHelp)}); 
                    }));
            }
        }
    }
}
