/*
 * Tablet landing screen for tracking search, bound to TrackSearchViewModel. When it is created it
 * puts the "track" left-side panel in the navigation frame. When its view is built it asks the
 * input method manager to hide the soft keyboard.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.ModalPopups;
using ZentaNo.ViewModels;
using Android.Support.V4.Content;
using Android.Views.InputMethods;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.innercontent, false)]
	[Register("zentano.droid.views.TrackSearchLandingFragmentTablet")]
	public class TrackSearchLandingFragmentTablet : BaseFragment<TrackSearchViewModel>
	{
		protected override int FragmentId {
			get {
				return Resource.Layout.track_fragment_search__tablet;
			}
		}

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // This is the same panel as the tablet menu uses, but it is tagged "lhsTrack" rather
            // than "track". Code that looks the panel up by tag must use the matching name.
            FragmentManager.BeginTransaction().Replace(NavigationFrame, new StaticLeftSideFragmentTablet("track"), "lhsTrack").Commit();

        }

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var rootView = base.OnCreateView (inflater, container, savedInstanceState);

            // If the system service is not an InputMethodManager, the as-cast yields null and the
            // next line throws.
            var inputMethodManager = this.Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
            inputMethodManager.HideSoftInputFromWindow(rootView.WindowToken, HideSoftInputFlags.None);

			return rootView;
		}
		
	}

}
