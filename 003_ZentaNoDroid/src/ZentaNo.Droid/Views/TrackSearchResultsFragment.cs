/*
 * Phone fragment that shows the tracking search results and filters page, bound to
 * TrackSearchResultsViewModel. Its only code names the layout for the base fragment.
 */
using System.Linq.Expressions;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Platform;
using ZentaNo.Droid.Interfaces;
using ZentaNo.Droid.ModalPopups;
using ZentaNo.ViewModels;
using ZentaNo.Droid.Controls;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// The false argument keeps this page off the back stack when it opens in maincontent.
    /// </summary>
    [MvxFragment(typeof(TaskGenericContainerViewModel), Resource.Id.maincontent, false)]
    [Register("zentano.droid.views.TrackSearchResultsFragment")]
	public class TrackSearchResultsFragment : BaseFragment<TrackSearchResultsViewModel>
	{
		/// <summary>
		/// Layout shared by results and filtering, read by BaseFragment.
		/// </summary>
		protected override int FragmentId
		{
			get
			{
				return Resource.Layout.tracksearchandfilterpage;
			}
		}
    }
}
