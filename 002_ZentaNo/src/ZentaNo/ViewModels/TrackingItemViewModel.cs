using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using ZentaNo.Navigation;
using ZentaNo.Enumerations;
using System;

namespace ZentaNo.ViewModels
{
	/// <summary>
	/// Represents a view model for the tracking item work flow
	/// </summary>
	public class TrackingItemViewModel : BaseViewModel
	{
		/// <summary>
		/// Any track type not listed here falls back to the orders title.
		/// </summary>
		public override string GoogleAnalyticsTitle
		{
			get
			{
				if (TrackType == TrackingItemType.YourOrders)
				{
					return "Your Orders | Track";
				}
				else if (TrackType == TrackingItemType.ProblemTrackingHistory)
				{
					return "Problem Tracking & History | Track";
				}
				else if (TrackType == TrackingItemType.Appointments)
				{
					return "Appointments | Track";
				}
				return "Your Orders | Track";
			}
		}

		public TrackingItemViewModel()
		{
			Title = "Track";
			// DetailItems is non-null before Init runs, so bindings always have a collection to
			// read.
			DetailItems = new ObservableCollection<TrackItemDetailNavigation>();
		}

		/// <summary>
		/// Initializes the object using the json serialized TrackItemNavigation object
		/// </summary>
		/// <param name="trackingItem">A json serialized TrackItemNavigation object</param>
		public void Init(string trackingItem)
		{
			IsBusy = true;
			var navObject = JsonConvert.DeserializeObject<TrackItemNavigation>(trackingItem);

			DetailItems = navObject.DetailItems;
			// Init requires at least one detail item. With none, trackItem is null and reading
			// TrackType throws.
			var trackItem = DetailItems.FirstOrDefault();
			TrackType = trackItem.TrackType;

			Title = navObject.Title;
			SubTitle = navObject.SubTitle;
			NegativeCount = navObject.NegativeCount;
			NegativeDescription = navObject.NegativeDescription;
			PositiveCount = navObject.PositiveCount;
			PositiveDescription = navObject.PositiveDescription;

			if (TrackType == TrackingItemType.ProblemTrackingHistory)
			{
				// The new collection holds the same item objects, so overwriting Description with
				// Header also changes the items in DetailItems. Only the list itself is separate.
				var observableCollection = new ObservableCollection<TrackItemDetailNavigation>(DetailItems);
				foreach (var item in observableCollection)
				{
					item.Description = item.Header;
				}
				FullListOfDetailItems = observableCollection;
			}
			else
			{
				// Here both properties share one collection instance until the first non-empty
				// search replaces DetailItems.
				FullListOfDetailItems = DetailItems;
			}
			IsBusy = false;
		}

		#region Properties
		private bool _hideDate;
		/// <summary>
		/// Gets or sets whether the date should be hidden.
		/// </summary>
		/// <value>If <c>true</c> hide the date; otherwise, <c>false</c>.</value>
		public bool HideDate
		{
			get { return _hideDate; }
			set { SetProperty(ref _hideDate, value); }
		}

		private string _searchText;
		/// <summary>
		/// Gets or sets the search text.
		/// </summary>
		/// <value>The search text</value>
		public string SearchText
		{
			get { return _searchText; }
			set
			{
				// The search runs only when the text actually changes.
				if (SetProperty(ref _searchText, value))
				{
					Search();
				}
			}
		}

		private string _imageName;
		/// <summary>
		/// Gets or sets the name of the image.
		/// </summary>
		/// <value>The name of the image.</value>
		public string ImageName
		{
			get { return _imageName; }
			set { SetProperty(ref _imageName, value); }
		}	

		private int _negativeCount;
		/// <summary>
		/// Gets or sets the negative count.
		/// </summary>
		/// <value>The negative count.</value>
		public int NegativeCount
		{
			get { return _negativeCount; }
			set { SetProperty(ref _negativeCount, value); }
		}

		private string _negativeDescription;
		/// <summary>
		/// Gets or sets the negative description.
		/// </summary>
		/// <value>The negative description.</value>
		public string NegativeDescription
		{
			get { return _negativeDescription; }
			set { SetProperty(ref _negativeDescription, value); }
		}

		private int _positiveCount;
		/// <summary>
		/// Gets or sets the positive count.
		/// </summary>
		/// <value>The positive count.</value>
		public int PositiveCount
		{
			get { return _positiveCount; }
			set { SetProperty(ref _positiveCount, value); }
		}

		private string _positiveDescription;
		/// <summary>
		/// Gets or sets the positive description.
		/// </summary>
		/// <value>The positive description.</value>
		public string PositiveDescription
		{
			get { return _positiveDescription; }
			set { SetProperty(ref _positiveDescription, value); }
		}

		private DateTime _lastActivityDate;
		/// <summary>
		/// Gets or sets the last activity date.
		/// </summary>
		/// <value>The last activity date.</value>
		public DateTime LastActivityDate
		{
			get { return _lastActivityDate; }
			set { SetProperty(ref _lastActivityDate, value); }
		}

		private ObservableCollection<TrackItemDetailNavigation> _fullListOfDetailItems;
		/// <summary>
		/// Gets or sets the full list of detail items.
		/// </summary>
		/// <value>The full list of detail items.</value>
		public ObservableCollection<TrackItemDetailNavigation> FullListOfDetailItems
		{
			get { return _fullListOfDetailItems; }
			set { SetProperty(ref _fullListOfDetailItems, value); }
		}

		private ObservableCollection<TrackItemDetailNavigation> _detailItems;
		/// <summary>
		/// Gets or sets the the detail items.
		/// </summary>
		/// <value>The the detail items.</value>
		public ObservableCollection<TrackItemDetailNavigation> DetailItems
		{
			get { return _detailItems; }
			set { SetProperty(ref _detailItems, value); }
		}

		private TrackItemDetailNavigation _selectedItem;
		/// <summary>
		/// Gets or sets the selected an item.
		/// </summary>
		/// <value>Populates a TrackingItemDetailViewModel if an item is selected.</value>
		public TrackItemDetailNavigation SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				// Unlike the other setters, this one raises PropertyChanged even when the same
				// item is selected again.
				_selectedItem = value;
				RaisePropertyChanged(() => SelectedItem);
			}
		}

		private TrackingItemType _trackType;
		/// <summary>
		/// Gets or sets the type of the track.
		/// </summary>
		/// <value>The type of the track.</value>
		public TrackingItemType TrackType
		{
			get { return _trackType; }
			set { SetProperty(ref _trackType, value); }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Searches the filtered list
		/// </summary>
		private void Search()
		{
			if (!string.IsNullOrEmpty(SearchText))
			{
				// The match ignores case by upper-casing both sides and checks ReferenceNo or
				// Title. A null field never matches. For example, "ab" matches the Title "Cable".
				// Filtering always starts from the full list, so shortening the search text widens
				// the results again.
				DetailItems = new ObservableCollection<TrackItemDetailNavigation>(FullListOfDetailItems.Where(s => ((s.ReferenceNo?.ToUpper().Contains(SearchText.ToUpper()) ?? false) || (s.Title?.ToUpper().Contains(SearchText.ToUpper()) ?? false))));
			}
			else
			{
				// Empty or null text restores the full list itself, not a copy.
				DetailItems = FullListOfDetailItems;
			}
		}

		ICommand _itemSelected;
		/// <summary>
		/// Gets the item selected.
		/// </summary>
		/// <value>The item selected.</value>
		public ICommand ItemSelected
		{
			get
			{
				return _itemSelected ?? (_itemSelected = new MvxCommand<TrackItemDetailNavigation>(item =>
				{
					SelectedItem = item;
					var dictionary = new System.Collections.Generic.Dictionary<string, string>();
					// MvvmCross matches this key by name to the parameter of the target view
					// model's Init, so renaming either side breaks the hand-off.
					dictionary.Add("trackingItemDetailViewModelString", JsonConvert.SerializeObject(item));
					ShowViewModel<TrackingItemDetailViewModel>(dictionary);
				}));
			}
		}
		#endregion
	}
}
