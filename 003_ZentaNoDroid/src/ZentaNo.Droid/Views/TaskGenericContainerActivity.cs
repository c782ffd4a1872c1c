/*
 * Hosts task-flow fragments in a portrait activity whose window resizes for the keyboard. An
 * optional back-press listener can take over the back key until the activity is destroyed. In an
 * on-net flow, tracking search and detail fragments are kept off the back stack before fragment
 * handling continues in the base class.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Droid.Shared.Caching;
using ZentaNo.Droid.Interfaces;
using ZentaNo.ViewModels;
using Android.Support.V4.App;
using Android.Views;

namespace ZentaNo.Droid.Views
{
	[Activity (
		Theme = "@style/AppTheme",
		WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
		LaunchMode = LaunchMode.Multiple,
		MainLauncher = false,
		ScreenOrientation = ScreenOrientation.Portrait,
		Name = "zentano.droid.views.TaskGenericContainerActivity")]
	public class TaskGenericContainerActivity : BaseCachingFragmentActivity<TaskGenericContainerViewModel>, IBackNavigation
	{
		protected override int ContentLayoutId => Resource.Layout.generic_container_phone;

		public interface IOnBackPressedListener
		{
			void HandleBackPress ();
		}

		protected IOnBackPressedListener _onBackPressedListener;

		public void SetOnBackPressedListener (IOnBackPressedListener onBackPressedListener)
		{
			_onBackPressedListener = onBackPressedListener;
		}


		/// <summary>
		/// A registered listener replaces default back handling entirely; the base runs only when
		/// none is set.
		/// </summary>
		public override void OnBackPressed ()
		{
			if (_onBackPressedListener != null) {
				_onBackPressedListener.HandleBackPress ();
			} else {
				base.OnBackPressed ();
			}
		}

		protected override void OnDestroy ()
		{
			// Drops the listener so the destroyed activity keeps no reference to it.
			_onBackPressedListener = null;
			base.OnDestroy ();
		}

		public override void OnFragmentCreated (IMvxCachedFragmentInfo fragmentInfo, Android.Support.V4.App.FragmentTransaction transaction)
		{
			if (ViewModel.IsOnnet) {
				//need to disable backstacking onnetTrackingItemsFragment, we'll later check the data and use onback to go to search page
				if (fragmentInfo.FragmentType == typeof(TrackSearchResultsFragment) ||
					fragmentInfo.FragmentType == typeof(TrackSearchNoResultsFragment) ||
					fragmentInfo.FragmentType == typeof(TrackingItemDetailFragment)) {
					// Other fragment types, and every fragment when not on-net, keep their
					// incoming AddToBackStack value.
					fragmentInfo.AddToBackStack = false;
				}
			}

			base.OnFragmentChanging (fragmentInfo, transaction);
		}
	}
}
