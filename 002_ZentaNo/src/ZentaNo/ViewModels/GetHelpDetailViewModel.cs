/*
 * Shows the contents of one Get Help entry chosen by title. Init rebuilds the full menu through
 * the base class and picks the matching entry. Start relies on that entry already being set and
 * replaces MenuItems with what the detail screen lists. For the app-help entry it builds a single
 * tutorial item locally, and for any other entry it shows that entry's nested children. Failures
 * become modal popups and a failed FetchDataStatus.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Linq;
using ZentaNo.Enumerations;
using ZentaNo.Managers;
using MvvmCross.Platform;
using ZentaNo.Exceptions;
using System.Collections.ObjectModel;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using Newtonsoft.Json;
using System.Net.Http;

namespace ZentaNo.ViewModels
{
	public class GetHelpDetailViewModel : GetHelpBaseViewModel
	{
		public override string GoogleAnalyticsTitle { get { return "Get Help Detail"; } }
        protected IGetHelpManager GetHelpManager { get; private set; }
        protected INativeBrowser NativeBrowser { get; private set; }
        private GetHelpItemViewModel _menuItemViewModel;
        private LoadingStateType _fetchDataStatus;
        public LoadingStateType FetchDataStatus { get { return _fetchDataStatus; } set { SetProperty(ref _fetchDataStatus, value); } }
        /// <summary>
        /// A null or empty key and a key with no exact match both end at MenuItems[0], which the
        /// base Init always makes the app-help entry.
        /// </summary>
        public void Init(string key)
        {
            this.Init();
            if (string.IsNullOrEmpty(key))
            {
                key = "How To Use The App";
            }
			_menuItemViewModel = this.MenuItems.Where(t => t.Title == key).FirstOrDefault();
            if(_menuItemViewModel==null)
            {
                _menuItemViewModel = this.MenuItems[0];
            }
			this.Title = _menuItemViewModel?.Title;
        }
        public GetHelpDetailViewModel(INativeBrowser nativeBrowser)
        {
            this.NativeBrowser = nativeBrowser;
        }
        /// <summary>
        /// IsBusy is set around the whole body and cleared in finally, so the busy flag drops on
        /// every exit path, including the handled exceptions.
        /// </summary>
        public override void Start()
        {
            base.Start();
            IsBusy = true;
            try
            {
                FetchDataStatus = LoadingStateType.Fetching;
                // Cleared first so the full menu built by Init is not shown while the detail list
                // is prepared.
                this.MenuItems = new ObservableCollection<GetHelpItemViewModel>();

                this.GetHelpManager = Mvx.Resolve<IGetHelpManager>();
				// Compared case-insensitively, unlike the exact match in Init, so only the
				// app-help entry takes this branch.
				if (string.Equals(this._menuItemViewModel.Title, "how to use the app", StringComparison.OrdinalIgnoreCase)) {
					this.DisplayTitle = "How To Use The App";
                    ObservableCollection<GetHelpItemViewModel> mDataList = new ObservableCollection<GetHelpItemViewModel>();
                    try
                    {
                        mDataList.Add(new GetHelpItemViewModel
                        {
                            Title = "Dashboard Tutorial",
                            ImageName = "",
                            Command = new MvxCommand(() => ShowViewModel<TutorialViewModel>(new { toHelp = JsonConvert.SerializeObject(TutorialViewModel.TutorialActivator.GetHelp) })),
                        });
                        FetchDataStatus = LoadingStateType.CompletedSuccess;
					}
                    catch (Exception)
                    {
                        FetchDataStatus = LoadingStateType.CompletedFailed;
						// When the screen is not in the foreground, the failure is only recorded
						// in FetchDataStatus. Otherwise the thrown exception leaves this block and
						// is handled by the outer catches.
						if(InForeGround)
							throw new YouTubeListingException("There seems to be a problem accessing our video collection. Please check your connectivity and try again.");
                    }
                    MenuItems = new ObservableCollection<GetHelpItemViewModel>(mDataList);
				} else {
                    // Uses the entry's own child collection, not a copy, so Talk To Us shows
                    // Email, Phone and SMS, and an entry without children gives null.
                    MenuItems = this._menuItemViewModel.MenuItems;
                    FetchDataStatus = LoadingStateType.CompletedSuccess;
				}
			}
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
                FetchDataStatus = LoadingStateType.CompletedFailed;
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
			catch (WebServiceException wex) { ShowWebServiceErrorModalPopup(wex);}
			catch (Exception ex){  ShowGenericErrorModalPopup (ex);FetchDataStatus = LoadingStateType.CompletedFailed;}
			finally{ IsBusy = false;}
		}

        public IMvxCommand GoBack
        {
            get
            {

                return _goBack ?? (_goBack = new MvxCommand(() =>ChangePresentation(new ClosePresentationHint{CloseType=CloseType.Pop})));
            }
        }

        private IMvxCommand _goBack;
	}
}
