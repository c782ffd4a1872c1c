/*
 * Phone list of tracking items whose layout depends on the view model's TrackType. It adds a
 * search menu. Selecting an item opens a search popup, and the popup's text field feeds the view
 * model's SearchText through a binding.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Firebase.Analytics;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.ModalPopups;
using ZentaNo.Enumerations;
using ZentaNo.ViewModels;
using Android.Support.V4.Content;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(TaskGenericContainerViewModel), Resource.Id.maincontent, false)]
    [Register("zentano.droid.views.TrackingItemListFragment")]
    public class TrackingItemListFragment : BaseFragment<TrackingItemViewModel>
    {
        /// <summary>
        /// ViewModel must already be set, with a TrackType that GetLayout accepts, when the layout
        /// is requested. Otherwise this getter throws.
        /// </summary>
        protected override int FragmentId
        {
            get
            {
                return GetLayout(ViewModel.TrackType);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = base.OnCreateView(inflater, container, savedInstanceState);

            HasOptionsMenu = true;

            return rootView;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            menu?.Clear();

            inflater.Inflate(Resource.Menu.track_open_search, menu);

            base.OnCreateOptionsMenu(menu, inflater);
        }

        /// <summary>
        /// Each selection builds a new binding set and a new popup, and it does not check which
        /// item was chosen.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var _bindingSet = this.CreateBindingSet<TrackingItemListFragment, TrackingItemViewModel>();

            var searchModal = new SearchModalPopup(this.Context);

            var txtsearchCase = searchModal.FindViewById<EditText>(Resource.Id.txt_InputSearch);

            // The search field gets a lipstickred hint color and the hint text "Case no. search".
            txtsearchCase.SetHintTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.lipstickred));
            txtsearchCase.Hint = "Case no. search";

            // OneWayToSource sends typed text into SearchText, while changes to SearchText never
            // update the field.
            _bindingSet.Bind(txtsearchCase).For(src => src.Text).To(vm => vm.SearchText).OneWayToSource();

            _bindingSet.Apply();

            searchModal.Show();

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// This maps a tracking type to a layout. ProblemTrackingHistory, YourOrders, Appointments,
        /// InProgress and Completed all give track_fragment_listing, and ReadyForService gives
        /// readyfortrackingitemlistfragment. Any other value throws ArgumentOutOfRangeException
        /// naming the type.
        /// </summary>
        private int GetLayout(TrackingItemType type)
        {
            switch (type)
            {
                case TrackingItemType.ProblemTrackingHistory:
                case TrackingItemType.YourOrders:
                case TrackingItemType.Appointments:
                case TrackingItemType.InProgress:
                    return Resource.Layout.track_fragment_listing;
                case TrackingItemType.Completed:
                    return Resource.Layout.track_fragment_listing;
                case TrackingItemType.ReadyForService:
                    return Resource.Layout.readyfortrackingitemlistfragment;
                default:
                    throw new ArgumentOutOfRangeException("type", string.Format("No matching tracking type [{0}]", type));
            }
        }
    }
}
