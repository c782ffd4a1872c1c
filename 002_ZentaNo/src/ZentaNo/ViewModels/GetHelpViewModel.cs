/*
 * Filters the inherited help menu by a free-text phrase. Each change to SearchPhrase reruns
 * Search, which publishes either the full MenuItems list or a new filtered collection through
 * FilteredMenuItems for the view to bind.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using MvvmCross.Core.ViewModels;
namespace ZentaNo.ViewModels
{
    public class GetHelpViewModel : GetHelpBaseViewModel
    {
        private string _searchPhrase;
        private ObservableCollection<GetHelpItemViewModel> _filteredMenuItems;

        public override string GoogleAnalyticsTitle
        {
            get { return "Get Help"; }
        }

        public string SearchPhrase
        {
            get { return _searchPhrase; }
            set
            {
                if (SetProperty(ref _searchPhrase, value))
                {
                    Search();
                }
            }
        }

        public ObservableCollection<GetHelpItemViewModel> FilteredMenuItems
        {
            get { return _filteredMenuItems; }
            set { SetProperty(ref _filteredMenuItems, value); }
        }



        public void Init()
        {
            base.Init();
            Title = "Get Help";
            // Starts unfiltered by sharing the MenuItems instance itself.
            FilteredMenuItems = MenuItems;
        }

        public void Search()
        {
            if (!string.IsNullOrEmpty(SearchPhrase))
            {
                // Case-insensitive substring match on Title: the phrase "BILL" keeps an item
                // titled "My Bill". A new collection is assigned, so the change is raised as a
                // property change.
                FilteredMenuItems = new ObservableCollection<GetHelpItemViewModel>
                    (MenuItems.Where(x => x.Title.ToLower().Contains(SearchPhrase.ToLower())));
            }
            else
            {
                FilteredMenuItems = MenuItems;
            }
        }
    }
}
