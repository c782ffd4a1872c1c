/*
 * Shows tracking items that arrive as a JSON string, reports any that failed to load in one error
 * popup, and opens a detail view when an item is chosen. Init deserializes the string into
 * TrackingItems, counts the items whose SuccessfullyRetreived is false, and builds a sentence
 * naming them. It moves FetchTrackStatus from Fetching to CompletedSuccess. ShowTrackItemCommand
 * serializes the chosen item back to JSON and hands it to TrackingItemViewModel.
 */
using System;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Platform.Platform;
using ZentaNo.Enumerations;
using MvvmCross.Core.ViewModels;
using ZentaNo.Models;
using System.Collections.ObjectModel;
using Xamarin.Auth;
using Newtonsoft.Json;
using ZentaNo.Navigation;
using MvvmValidation;
using ZentaNo.Services;

namespace ZentaNo.ViewModels
{
	public class TrackSearchResultsViewModel : BaseViewModel
	{
		#region Instance Fields
		private LoadingStateType _fetchTrackSatus;
		#endregion

		#region Constructors and Destructors
		public TrackSearchResultsViewModel ()
		{
			Title = "Track";
		}

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Filter Search Results | Track";
            }
        }

		public LoadingStateType FetchTrackStatus 
		{ 
			get { return _fetchTrackSatus; } 
			set { SetProperty(ref _fetchTrackSatus, value); }
		}

		public ObservableCollection<TrackItemNavigation> TrackingItems
		{ get; set; }

		/// <summary>
		/// Create an observable collection from the tracking numbers given
		/// </summary>
		/// <param name="trackingItemsStr">string of JSON we convert into tracking numbers</param>
		public void Init(string trackingItemsStr)
		{
			FetchTrackStatus = LoadingStateType.Fetching;

			TrackingItems = JsonConvert.DeserializeObject<ObservableCollection<TrackItemNavigation>>(trackingItemsStr);

			// The number of failed items picks the sentence form: one name, two names joined by
			// "and", or a comma list for three or more.
			var numBad = TrackingItems.Count(x => x.SuccessfullyRetreived == false);

			if (numBad > 0)
			{
				string errorMessage = "";

				if (numBad == 1)
				{
					errorMessage = "Unable to retrieve your " + TrackingItems.FirstOrDefault(x => x.SuccessfullyRetreived == false).ErrorMessageFriendlyName+".";
				}
				else if (numBad == 2)
				{
					errorMessage = "Unable to retrieve your " + TrackingItems.Where(x => x.SuccessfullyRetreived == false).ToList().First().ErrorMessageFriendlyName+" and "+TrackingItems.Where(x => x.SuccessfullyRetreived == false).ToList()[1].ErrorMessageFriendlyName + ".";
				}
				else if (numBad >= 3)
				{
					// For failed names A, B and C, count 1 appends "A, ", count 2 equals numBad -
					// 1 and appends "B, and ", and count 3 appends "C.", giving "Unable to
					// retrieve your A, B, and C."
					errorMessage = "Unable to retrieve your ";
					int count = 1;
					foreach (var item in TrackingItems.Where(x => x.SuccessfullyRetreived == false))
					{
						if (count == numBad)
						{
							errorMessage += item.ErrorMessageFriendlyName + ".";
						}
						else if (count == numBad - 1)
						{
							//Append and
							errorMessage += item.ErrorMessageFriendlyName + ", and ";
						}
						else
						{
							errorMessage += item.ErrorMessageFriendlyName + ", ";
						}

						count++;
					}
				}

				ShowGenericErrorModalPopup(new FriendlyPrirodexException(errorMessage), null);
			}

			// This runs whether or not any item failed, so failures surface only through the
			// popup.
			FetchTrackStatus = LoadingStateType.CompletedSuccess;

		}

		public ICommand ShowTrackItemCommand 
		{
			get 
			{
				// The command is built on first read and cached in _showTrackItemCommand, so later
				// reads return the same instance.
				if (_showTrackItemCommand == null)
					_showTrackItemCommand = new MvxCommand<TrackItemNavigation>(vm => {

						// Tapping an item with no detail entries does nothing.
						if (vm.DetailItems.Count > 0)
						{
							string serializedNavigationModel = JsonConvert.SerializeObject(vm);

							// The item goes to the next view model as a JSON string under the key
							// trackingItem, the same way Init receives its list.
							ShowViewModel<TrackingItemViewModel>(new { trackingItem = serializedNavigationModel });
						}
					});

				return _showTrackItemCommand;
			}
		}

		MvxCommand<TrackItemNavigation> _showTrackItemCommand;

		#endregion Constructors and Destructors
	}
}
