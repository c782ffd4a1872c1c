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
using ZentaNo.Droid.Resources;
using ZentaNo.ViewModels;
using ZentaNo.Core.Services;
using ZentaNo.Core.Platform.Resources;
using ZentaNo.Constants.Strings.General;
using ZentaNo.Droid.Extensions;
using ZentaNo.Core.Models.Tracking;
using ZentaNo.Resources.Tracking;
using ZentaNo.Droid.Controls;
using ZentaNo.Core.Command;
using ZentaNo.Core.Platform.Strings.Media;
using ZentaNo.Resources.Merchant;
using ZentaNo.Resources.Common;
using ZentaNo.Resources.Engagementcentre;
using ZentaNo.Resources.Packages;
using ZentaNo.Resources.TrackingSearchResult;
using ZentaNo.Resources.Collaboration;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(TaskGenericContainerViewModel), Resource.Id.maincontent, false)]
    [Register("zentano.droid.views.TrackSearchResultsFragment")]
	public class TrackSearchResultsFragment : BaseFragment<TrackSearchResultsViewModel>
	{
		protected override int FragmentId
		{
			get
			{
				return Resource.Layout.tracksearchandfilterpage;
			}
		}
    }
}
