/*
 * Fragment that shows the no-results page of the tracking search. It supplies only its layout to
 * the base fragment.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Views;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// Added to the back stack so Back returns to the search.
    /// </summary>
    [MvxFragment(typeof(TaskGenericContainerViewModel), Resource.Id.maincontent, true)]
	[Register("zentano.droid.views.TrackSearchNoResultsFragment")]
	public class TrackSearchNoResultsFragment : BaseFragment<TrackSearchNoResultsViewModel>
	{
		protected override int FragmentId {
			get {
				return Resource.Layout.tracksearchnoresultspage;
			}
		}
	}
}
