using System;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Platform.Platform;
using ZentaNo.Data_Repositories.Interfaces;
using ZentaNo.Enumerations;
using ZentaNo.ApiEntities.Data_Contracts;
using ZentaNo.Services.Interfaces;
using MvvmCross.Core.ViewModels;
using ZentaNo.Services.Abstract;
using ZentaNo.Models;
using ZentaNo.Models.User;
using System.Collections.ObjectModel;
using ZentaNo.Data_Repositories;
using ZentaNo.Messages;
using Xamarin.Auth;
using ZentaNo.Types;
using ZentaNo.Common;
using Newtonsoft.Json;
using ZentaNo.Navigation;
using ZentaNo.Caching_Static_Data;
using ApiEntities.Data_Contracts;
using ZentaNo.Common.Exceptions;
using MvvmValidation;
using ZentaNo.Common.Validators;
using ZentaNo.Services;
using ZentaNo.Caching;
using ZentaNo.ApiEntities;
using ZentaNo.Constants;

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

			FetchTrackStatus = LoadingStateType.CompletedSuccess;

		}

		public ICommand ShowTrackItemCommand 
		{
			get 
			{
				if (_showTrackItemCommand == null)
					_showTrackItemCommand = new MvxCommand<TrackItemNavigation>(vm => {

						if (vm.DetailItems.Count > 0)
						{
							string serializedNavigationModel = JsonConvert.SerializeObject(vm);

							ShowViewModel<TrackingItemViewModel>(new { navigationModelStr = serializedNavigationModel });
						}
					});

				return _showTrackItemCommand;
			}
		}

		MvxCommand<TrackItemNavigation> _showTrackItemCommand;

		#endregion Constructors and Destructors
	}
}
