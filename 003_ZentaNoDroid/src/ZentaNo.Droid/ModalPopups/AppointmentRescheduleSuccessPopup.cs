/*
 * Shows a modal dialog that confirms an appointment was rescheduled, bound through MvvmCross to an
 * AppointmentRescheduleSuccessViewModel. The view-model constructor builds a binding context from
 * the current top activity, stores the view model and runs Init. Init inflates the layout through
 * that context, widens the window and binds a label to the chosen date and start time. The close
 * button and close image both run ExitProcessCommand and then dismiss the dialog. Controls are
 * found lazily and cached, and DataContext and ViewModel share one field that feeds the binding
 * context.
 */
using System;
using Android.Runtime;
using MvvmCross.Platform;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Widget;
using Android.App;
using Android.Content;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Droid.Platform;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.BindingContext;
using ZentaNo.ViewModels;
using Android.Views.Animations;
using Android.Util;

namespace ZentaNo.Droid.ModalPopups
{

    public class AppointmentRescheduleSuccessPopup : Dialog, IMvxBindingContextOwner
    {
        #region Controls
        private ImageView _closeImageButton;
        /// <summary>
        /// Resolved on first access and cached, so it should only be read after Init has set the
        /// content view.
        /// </summary>
        protected ImageView CloseImageButton => _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.btnClose));

        private TextView _appointmentTimeSlotLabel; 
        protected TextView AppointmentTimeSlotLabel => _appointmentTimeSlotLabel ?? (_appointmentTimeSlotLabel = FindViewById<TextView>(Resource.Id.tvAppointmentTimeSlotLabel));

        private Button  _closeButton;
        /// <summary>
        /// The layout's btnBack view serves as the close button here.
        /// </summary>
        protected Button CloseButton => _closeButton ?? (_closeButton = FindViewById<Button>(Resource.Id.btnBack));

		private RelativeLayout  _headerLayout;
		protected RelativeLayout HeaderLayout => _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.layoutHeader));

		#endregion Controls

        public IMvxBindingContext BindingContext { get; set; }

        private Context _context;
        private AppointmentRescheduleSuccessViewModel _dataContext;

        /// <summary>
        /// Only this constructor builds the binding context and runs Init. BindingContext is set
        /// before ViewModel and Init because the setter forwards to it and inflation binds through
        /// it.
        /// </summary>
        public AppointmentRescheduleSuccessPopup(Context context, AppointmentRescheduleSuccessViewModel viewModel) 
            : this(context, Resource.Style.AboutDialog)
        {
            // A top activity that is not an IMvxLayoutInflaterHolder yields null from the as-cast.
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, activity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            _context = context;
            Init();
        }

        public AppointmentRescheduleSuccessPopup(Context context) 
            : this(context, Resource.Style.AboutDialog) { }
        public AppointmentRescheduleSuccessPopup(Context context, int themeResId) 
            : base(context, themeResId) { }
        protected AppointmentRescheduleSuccessPopup(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer) { }
        protected AppointmentRescheduleSuccessPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener)
            : base(context, cancelable, cancelListener) { }
        protected AppointmentRescheduleSuccessPopup(Context context, bool cancelable, EventHandler cancelHandler)
            : base(context, cancelable, cancelHandler) { } 

        private void Init()
        {
            SetContentView(Resource.Layout.PopupAppointmentSuccess);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            // 720 dp converted by screen density, for example 1080 px at density 1.5.
            var width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 720, _context.Resources.DisplayMetrics);
            var attributes = Window.Attributes;
            attributes.Width = width;
            Window.Attributes = attributes;

            var set = this.CreateBindingSet<AppointmentRescheduleSuccessPopup, AppointmentRescheduleSuccessViewModel>();
            // The label shows ChosenDate passed through FormatDate with a day, full month name and
            // four-digit year pattern, followed by " at " and StartTime.
            set.Bind(AppointmentTimeSlotLabel)
                .SourceDescribed("FormatDate(ChosenDate, 'd MMMM yyyy') + ' at ' + StartTime");
            set.Bind(CloseButton)
                .To(vm => vm.ExitProcessCommand);
            // An ImageView has no default command target, so its Click event is bound to the
            // command explicitly.
            set.Bind(CloseImageButton)
                .For("Click")
                .To(vm => vm.ExitProcessCommand);

            set.Apply();

            // Dismiss handlers are added after the bindings are applied, so each control both runs
            // ExitProcessCommand and closes the dialog.
            CloseButton.Click += (s, e) => { Dismiss(); };
            CloseImageButton.Click += (s, e) => { Dismiss(); };

			// Sets 15 dp of left and right padding on the header and no vertical padding, measured
			// with the application context's metrics.
			var paddingdp = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Android.App.Application.Context.Resources.DisplayMetrics);
			HeaderLayout.SetPadding(paddingdp,0,paddingdp,0);
		}
        /// <summary>
        /// Until BindingContext exists, setting this only stores the value.
        /// </summary>
        public AppointmentRescheduleSuccessViewModel DataContext
        {
            get { return _dataContext; }
            set
            {
                _dataContext = value;
                if (BindingContext != null)
                {
                    BindingContext.DataContext = value;
                }
            }
        }
        /// <summary>
        /// Inflates through the MvvmCross binding inflater so the layout's bindings attach to
        /// BindingContext.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var view = this.BindingInflate(layoutResID, null);
            base.SetContentView(view);
        }

        public AppointmentRescheduleSuccessViewModel ViewModel
        {
            get { return DataContext; }
            set { DataContext = value; }
		}
    }

}
