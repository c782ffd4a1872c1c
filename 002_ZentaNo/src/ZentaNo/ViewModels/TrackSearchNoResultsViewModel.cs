/*
 * Deserializes the JSON list of tracking items passed in on navigation and counts the ones not
 * successfully retrieved. When there are any, it joins their friendly names into one English
 * sentence and shows it in a generic error popup. A command opens the help screen.
 */
using System.Collections.ObjectModel;
using System.Linq;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
	/// <summary>
	/// Represents a view model for the no results screen presented after the track item work flow
	/// </summary>
	public class TrackSearchNoResultsViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "No Results | Track";
			}
		}

		public ObservableCollection<TrackItemNavigation> TrackingItems { get; set; }

		public void Init(string trackingItemsStr)
		{
			TrackingItems = JsonConvert.DeserializeObject<ObservableCollection<TrackItemNavigation>>(trackingItemsStr);

			var errorCount = TrackingItems.Count(x => !x.SuccessfullyRetreived);

			// If we have an actual error
			if (errorCount > 0)
			{
				// Build the message from the friendly names
				var message = "";

				// Just one communication
				if (errorCount == 1)
				{
					message = "Unable to retrieve your " + TrackingItems.FirstOrDefault(x => !x.SuccessfullyRetreived).ErrorMessageFriendlyName + ".";
				}// two items
				else if (errorCount == 2)
				{
					// With exactly two failures, the names are joined by "and" with no comma.
					message = "Unable to retrieve your " + TrackingItems.Where(x => !x.SuccessfullyRetreived).ToList()[0].ErrorMessageFriendlyName + " and " + TrackingItems.Where(x => !x.SuccessfullyRetreived).ToList()[1].ErrorMessageFriendlyName + ".";
				}
				else if (errorCount >= 3)
				{
					message = "Unable to retrieve your ";

					var innerIndex = 1;
					foreach (var track in TrackingItems.Where(x => !x.SuccessfullyRetreived))
					{
						// The position decides the separator, so with three failures A, B and C
						// the message becomes "Unable to retrieve your A, B, and C."
						if (innerIndex == errorCount)
						{
							message += track.ErrorMessageFriendlyName + ".";
						}
						else if (innerIndex == (errorCount - 1))
						{
							message += track.ErrorMessageFriendlyName + ", and ";
						}
						else
						{
							message += track.ErrorMessageFriendlyName + ", ";
						}

						innerIndex++;
					}
				}

				ShowGenericErrorModalPopup(new FriendlyPrirodexException(message));
			}
		}

		public TrackSearchNoResultsViewModel()
		{
			Title = "Track";
		}

		IMvxCommand _talkToUsCommand;
		public IMvxCommand TalkToUsCommand
		{
			get
			{
				// The command is created on first access and the same instance is returned
				// afterwards.
				return _talkToUsCommand ?? (_talkToUsCommand = new MvxCommand(() =>
				{
					ShowViewModel<GetHelpViewModel>();
				}));
			}
		}
	}
}
