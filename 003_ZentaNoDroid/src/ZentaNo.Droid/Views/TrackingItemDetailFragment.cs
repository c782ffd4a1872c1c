/*
 * Shows one tracking item's details, picking the layout from the view model's TrackType when
 * FragmentId is read.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Lang;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Enumerations;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
	[MvxFragment(typeof(TaskGenericContainerViewModel), Resource.Id.generic_view_container, true)]
	[Register ("zentano.droid.views.TrackingItemDetailFragment")]
	public class TrackingItemDetailFragment : BaseFragment<TrackingItemDetailViewModel>
	{
		/// <summary>
		/// Needs ViewModel already set when read, because the layout depends on its TrackType.
		/// </summary>
		protected override int FragmentId => GetLayout(ViewModel.TrackType);

		private int GetLayout(TrackingItemType type)
		{
			switch (type)
			{
				// Types that share a screen fall through together, e.g. First and MID both give
				// the notification detail layout.
				case TrackingItemType.First:
				case TrackingItemType.MID:
					return Resource.Layout.task_notification_detail;
				case TrackingItemType.Survey:
					return Resource.Layout.task_survey_detail;
				case TrackingItemType.ProblemTrackingHistory:
				case TrackingItemType.YourOrders:
					return Resource.Layout.track_fragment_item_details;
				case TrackingItemType.Appointments:
					return Resource.Layout.track_fragment_appointment_details;
				// Any other type throws rather than showing a default layout.
				default:
					throw new ArgumentOutOfRangeException(nameof(type), $"No matching tracking type [{type}]");
			}
		}
	}
}
