/*
 * Shows one tracking item (a problem report, an order or an appointment) in a modal dialog bound
 * to a TrackingItemDetailViewModel through MvvmCross. The main constructor builds the binding
 * context first, then assigns the view model, which pushes it into that context as its data
 * context. Init then reads the item's TrackType to pick a layout, inflate it with binding support
 * and size the window. Finally it wires one of two binding sets. The view properties look up their
 * controls lazily, so they only work after the content view is set.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using System;
using System.Linq;
using ZentaNo.Droid.Controls;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.ModalPopups
{
	public class TrackingItemDetailPopup : Dialog, IMvxBindingContextOwner
	{
		/// <summary>
		/// Backing fields for the lazy view properties below; a field stays null until its property
		/// finds the control in the inflated layout, and a null lookup is retried on the next
		/// access.
		/// </summary>
		private ImageView _imageIVButton;
		private TextView _headerLabel;
		private TextView _messageLabel;
		private TextView _refNumberLabel;
		private TextView _refDateNumberLabel;
		private TextView _descriptionLabel;
		private TextView _statusLabel;
		private Button _queryButton;
		private Button _rescheduleButton;
		private ImageView _closeImageButton;
		private Button _cancelButton;
		private Button _requestRemovalButton;
		private RelativeLayout _headerLayout;
		private LinearLayout _error72HoursLayout;
		private TextView _appointRefNoLabel;
		private TextView _appointDateLabel;
		private TextView _appointTimeLabel;

		protected ImageView ImageIVButton
		{
			get { return _imageIVButton ?? (_imageIVButton = FindViewById<ImageView>(Resource.Id.imageIVButton)); }
		}
		protected TextView HeaderLabel
		{
			get { return _headerLabel ?? (_headerLabel = FindViewById<TextView>(Resource.Id.headerLabel)); }
		}
		protected TextView MessageLabel
		{
			get { return _messageLabel ?? (_messageLabel = FindViewById<TextView>(Resource.Id.messageLabel)); }
		}
		protected TextView RefNumberLabel
		{
			get { return _refNumberLabel ?? (_refNumberLabel = FindViewById<TextView>(Resource.Id.refNumberLabel)); }
		}
		protected TextView RefDateNumberLabel
		{
			get { return _refDateNumberLabel ?? (_refDateNumberLabel = FindViewById<TextView>(Resource.Id.refDateNumberLabel)); }
		}
		protected TextView DescriptionLabel
		{
			get { return _descriptionLabel ?? (_descriptionLabel = FindViewById<TextView>(Resource.Id.descriptionLabel)); }
		}
		protected TextView StatusLabel
		{
			get { return _statusLabel ?? (_statusLabel = FindViewById<TextView>(Resource.Id.statusLabel)); }
		}
		protected Button QueryButton
		{
			get { return _queryButton ?? (_queryButton = FindViewById<Button>(Resource.Id.queryButton)); }
		}
		protected Button RescheduleButton
		{
			get { return _rescheduleButton ?? (_rescheduleButton = FindViewById<Button>(Resource.Id.rescheduleButton)); }
		}
		protected ImageView CloseImageButton
		{
			get { return _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.closeImageButton)); }
		}
		protected Button CancelButton
		{
			get { return _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.cancelButton)); }
		}
		protected Button RequestRemovalButton
		{
			get { return _requestRemovalButton ?? (_requestRemovalButton = FindViewById<Button>(Resource.Id.requestRemovalButton)); }
		}
		protected RelativeLayout HeaderLayout
		{
			get { return _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.headerLayout)); }
		}
		protected LinearLayout Error72HoursLayout
		{
			get { return _error72HoursLayout ?? (_error72HoursLayout = FindViewById<LinearLayout>(Resource.Id.error72HoursLayout)); }
		}
		protected TextView AppointRefNoLabel
		{
			get { return _appointRefNoLabel ?? (_appointRefNoLabel = FindViewById<TextView>(Resource.Id.appointRefNoLabel)); }
		}
		protected TextView AppointDateLabel
		{
			get { return _appointDateLabel ?? (_appointDateLabel = FindViewById<TextView>(Resource.Id.appointDateLabel)); }
		}
		protected TextView AppointTimeLabel
		{
			get { return _appointTimeLabel ?? (_appointTimeLabel = FindViewById<TextView>(Resource.Id.appointTimeLabel)); }
		}

		public IMvxBindingContext BindingContext { get; set; }
		protected BindableHUD BindableHUD { get; set; }

		/// <summary>
		/// Order matters here: the binding context must exist before ViewModel is assigned so the
		/// DataContext setter can forward it, and Init must run last because it reads TrackType and
		/// inflates through BindingContext.
		/// </summary>
		public TrackingItemDetailPopup(Context context, TrackingItemDetailViewModel viewModel)
			: this(context, Resource.Style.ModalPopupThemeNoTitle)
		{
			Activity currentActivity = Mvx.Resolve<MvvmCross.Platform.Droid.Platform.IMvxAndroidCurrentTopActivity>().Activity;

			this.BindingContext = new MvxAndroidBindingContext(context, currentActivity as IMvxLayoutInflaterHolder, viewModel);
			this.ViewModel = new TrackingItemDetailViewModel();

			this.ViewModel = viewModel;

			this.BindableHUD = new BindableHUD(currentActivity);

			this.Init();
		}

		/// <summary>
		/// Only applies the theme; a popup built with this constructor alone has no binding
		/// context, view model or content.
		/// </summary>
		public TrackingItemDetailPopup(Context context, int themeResId)
			: base(context, themeResId)
		{

		}

		private void Init()
		{
			// GetLayout and the switch below must list the same types; an unknown type throws from
			// GetLayout before any binding is attempted.
			int layoutId = this.GetLayout(this.ViewModel.TrackType);
			this.SetContentView(layoutId);

			// A transparent window background lets the layout's own shape show instead of the
			// dialog's default frame.
			this.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
			// Converts 720 dp to pixels for the current screen, e.g. 1440 px at a density of 2.0,
			// and forces that as the window width.
			int width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 720,
													   Context.Resources.DisplayMetrics);
			var layoutParams = this.Window.Attributes;
			layoutParams.Width = width;
			this.Window.Attributes = layoutParams;

			// Orders and problem-tracking items share one layout and binding routine; appointments
			// have their own.
			switch (this.ViewModel.TrackType)
			{
				case TrackingItemType.ProblemTrackingHistory:
					this.ProblemTrackingHistoryAndOrders();
					break;
				case TrackingItemType.YourOrders:
					this.ProblemTrackingHistoryAndOrders();
					break;
				case TrackingItemType.Appointments:
					this.AppointmentDetails();
					break;
				default:
					throw new ArgumentOutOfRangeException("TrackType", $"No matching tracking type [{this.ViewModel.TrackType}]");
			}
		}

		private void ProblemTrackingHistoryAndOrders()
		{
			// Bindings are collected in this set and only take effect at set.Apply() further down.
			var set = this.CreateBindingSet<TrackingItemDetailPopup, TrackingItemDetailViewModel>();
			set.Bind(this.BindableHUD)
			   .For(b => b.Visible)
			   .To(vm => vm.IsBusy);

			Activity currentActivity = Mvx.Resolve<MvvmCross.Platform.Droid.Platform.IMvxAndroidCurrentTopActivity>().Activity;

			// Drops everything from the first dot, so "ico_track_your_orders.png" becomes
			// "ico_track_your_orders" and maps to the "orders" drawable; any unmatched name keeps
			// the "appointments" default.
			string imgName = this.ViewModel.ImageName.Split('.').FirstOrDefault();
			string resourceName = "appointments";
			if (imgName == "ico_track_problem_tracking") 
			{
				resourceName = "problemtrack";
			} 
			else if (imgName == "ico_track_your_orders")
			{
				resourceName = "orders";
			}
			else if (imgName == "ico_track_appointment")
			{
				resourceName = "appointments";
			}

			// Looks the drawable up by name at runtime in this app's package, so the chosen name
			// must exist as a drawable resource.
			int resID = currentActivity.Resources.GetIdentifier(resourceName,
						"drawable", this.Context.PackageName);
			var bitmap = ((BitmapDrawable)ContextCompat.GetDrawable(this.Context, resID)).Bitmap;
			ImageIVButton.SetImageBitmap(bitmap);

			set.Bind(this.HeaderLabel)
			   .To(vm => vm.Header);

			// Builds the text from the view model, e.g. ReferenceNo 1234 shows "Ref: 1234".
			set.Bind(this.RefNumberLabel)
			   .SourceDescribed("'Ref: ' + ReferenceNo");

			set.Bind(this.RefDateNumberLabel)
			   .For(txt => txt.Text)
			   .To(vm => vm.ActivityDate)
			   .WithConversion("TrackingItemDate");

			set.Bind(this.DescriptionLabel)
			   .To(vm => vm.Description);

			// Second binding on the same label: its visibility, not its text, follows Description
			// through the named converters.
			set.Bind(this.DescriptionLabel)
			   .For(txt => txt.Visibility)
			   .To(vm => vm.Description)
			   .WithConversion("StringNullOrEmpty")
			   .WithConversion("InvertedVisibility");
			
			set.Bind(this.StatusLabel)
			   .To(vm => vm.Status);

			// Shows or hides the 72-hours notice block according to the view model flag.
			set.Bind(this.Error72HoursLayout)
			   .For(v => v.Visibility)
			   .To(vm => vm.ShouldShouwHasBeen3Days)
			   .WithConversion("Visibility");

			// Click runs QueryCommand while Enabled tracks CanQuery, so the button is inert when
			// querying is not allowed.
			set.Bind(this.QueryButton)
			   .For("Click")
			   .To(b => b.QueryCommand);

			set.Bind(this.QueryButton)
			   .For(btn => btn.Enabled)
			   .To(vm => vm.CanQuery);

			// Besides any bound command, each of these buttons also closes the popup.
			this.QueryButton.Click += (s, e) => this.Dismiss();
			this.CancelButton.Click += (s, e) => this.Dismiss();
			this.CloseImageButton.Click += (s, e) => this.Dismiss();

			set.Apply();

			// 15 dp of horizontal padding on the header, with none at the top or bottom.
			int padding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Application.Context.Resources.DisplayMetrics);
			this.HeaderLayout.SetPadding(padding, 0, padding, 0);
		}

		private void AppointmentDetails()
		{
			var set = this.CreateBindingSet<TrackingItemDetailPopup, TrackingItemDetailViewModel>();
			set.Bind(this.BindableHUD)
			   .For(b => b.Visible)
			   .To(vm => vm.IsBusy);

			set.Bind(this.HeaderLabel)
			   .To(vm => vm.Header);

			set.Bind(this.AppointRefNoLabel)
			   .SourceDescribed("'Ref: ' + ReferenceNo");

			// The date is formatted with the "dd MMM yy" pattern passed to the converter.
			set.Bind(this.AppointDateLabel)
			   .To(vm => vm.ActivityDate)
			   .WithConversion(new FormatDateValueConverter(), "dd MMM yy");

			set.Bind(this.AppointTimeLabel)
			   .To(vm => vm.StartTime);

			set.Bind(this.RescheduleButton)
			   .For("Click")
			   .To(b => b.RescheduleAppointmentCommand);

			// In this layout the cancel button runs CancelAppointmentCommand; in the orders layout
			// it only closes the popup.
			set.Bind(this.CancelButton)
			   .For("Click")
			   .To(b => b.CancelAppointmentCommand);

			this.RescheduleButton.Click += (s, e) => this.Dismiss();
			this.CancelButton.Click += (s, e) => this.Dismiss();
			this.CloseImageButton.Click += (s, e) => this.Dismiss();

			set.Apply();

			int padding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Application.Context.Resources.DisplayMetrics);
			this.HeaderLayout.SetPadding(padding, 0, padding, 0);
		}

		private int GetLayout(TrackingItemType type)
		{
			switch (type)
			{
				case TrackingItemType.ProblemTrackingHistory:
					return Resource.Layout.TrackingItemDetailView;
				case TrackingItemType.YourOrders:
					return Resource.Layout.TrackingItemDetailView;
				case TrackingItemType.Appointments:
					return Resource.Layout.TrackingItemAppointmentDetailView;
				default:
					throw new ArgumentOutOfRangeException("type", $"No matching tracking type [{type}]");
			}
		}

		/// <summary>
		/// Setting this also updates the binding context's data context when one exists, which
		/// refreshes every applied binding to the new view model.
		/// </summary>
		public TrackingItemDetailViewModel DataContext
		{
			get { return _dataContext; }
			set
			{
				_dataContext = value;
				if (this.BindingContext != null)
					this.BindingContext.DataContext = value;
			}
		}

		/// <summary>
		/// Inflates through BindingInflate instead of the plain inflater, so binding attributes in
		/// the layout XML are processed against BindingContext.
		/// </summary>
		public override void SetContentView(int layoutResID)
		{
			var view = this.BindingInflate(layoutResID, null);
			base.SetContentView(view);
		}

		/// <summary>
		/// Alias for DataContext, so both names read and write the same field.
		/// </summary>
		public TrackingItemDetailViewModel ViewModel
		{
			get { return DataContext; }
			set { this.DataContext = value; }
		}
		private TrackingItemDetailViewModel _dataContext;
	}
}
