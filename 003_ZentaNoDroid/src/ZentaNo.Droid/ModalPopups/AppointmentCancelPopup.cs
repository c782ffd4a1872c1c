/*
 * Shows a modal dialog that asks the user to confirm cancelling an appointment, bound through
 * MvvmCross to an AppointmentCancelConfirmViewModel. The view-model constructor builds a binding
 * context from the current top activity, stores the view model, then calls Init. Init inflates the
 * layout through that context, widens the window, binds the confirm button and blurb text, and
 * makes all three buttons dismiss the dialog. Controls are found lazily and cached, and
 * DataContext and ViewModel share one field that is pushed into the binding context.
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

    public class AppointmentCancelPopup : Dialog, IMvxBindingContextOwner
    {
		
		#region Controls
		private ImageView _closeImageButton;//@+id/btnClose
        /// <summary>
        /// Resolved on first access and cached in the field, so it must not be read before Init has
        /// set the content view.
        /// </summary>
        protected ImageView CloseImageButton => _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.btnClose));

        private Button  _goBackButton;
        protected Button GoBackButton => _goBackButton ?? (_goBackButton = FindViewById<Button>(Resource.Id.btnBack));

        private Button  _confirmButton; 
        protected Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.btnConfirm));

        private TextView _cancelBlurb;
        protected TextView CancelBlurb => _cancelBlurb ?? (_cancelBlurb = FindViewById<TextView>(Resource.Id.tvCancelBlurb));

        private RelativeLayout  _headerLayout;
        protected RelativeLayout HeaderLayout => _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.layoutHeader));


		#endregion Controls

        public IMvxBindingContext BindingContext { get; set; }

        private Context _context;
        private AppointmentCancelConfirmViewModel _dataContext;

        /// <summary>
        /// Only this constructor creates a binding context and calls Init; the others leave the
        /// dialog without content or bindings. BindingContext is assigned first so the ViewModel
        /// setter can forward to it and SetContentView can inflate through it.
        /// </summary>
        public AppointmentCancelPopup(Context context, AppointmentCancelConfirmViewModel viewModel) 
            : this(context, Resource.Style.AboutDialog)
        {
            // If the top activity is not an IMvxLayoutInflaterHolder, the as-cast passes null.
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, activity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            _context = context;
            Init();
        }

        public AppointmentCancelPopup(Context context) : this(context, Resource.Style.AboutDialog) { }
        public AppointmentCancelPopup(Context context, int themeResId) : base(context, themeResId) { }
        protected AppointmentCancelPopup(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer) { }
        protected AppointmentCancelPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener)
            : base(context, cancelable, cancelListener) { }
        protected AppointmentCancelPopup(Context context, bool cancelable, EventHandler cancelHandler)
            : base(context, cancelable, cancelHandler) { } 

        private void Init()
        {
            SetContentView(Resource.Layout.PopupAppointmentCancel);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            // Converts 720 dp to pixels by screen density, so at density 2.0 the window is 1440 px
            // wide.
            var width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 720, _context.Resources.DisplayMetrics);
            // The attributes are written back so the window applies the changed width.
            var attributes = Window.Attributes;
            attributes.Width = width;
            Window.Attributes = attributes;

            var set = this.CreateBindingSet<AppointmentCancelPopup, AppointmentCancelConfirmViewModel>();
            set.Bind(ConfirmButton)
                .To(vm => vm.ConfirmCommand);
            set.Bind(CancelBlurb)
                .To(vm => vm.Description);

			// The confirm button both runs ConfirmCommand through its binding and closes the
			// dialog.
			GoBackButton.Click += (s, e) => { Dismiss(); };
			CloseImageButton.Click += (s, e) => { Dismiss(); };
			ConfirmButton.Click += (s, e) => { Dismiss(); };

			set.Apply();

			// Sets 15 dp of horizontal padding and no vertical padding, using the application
			// context's display metrics rather than _context.
			var paddingdp = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Android.App.Application.Context.Resources.DisplayMetrics);
			HeaderLayout.SetPadding(paddingdp,0,paddingdp,0);
        }

        /// <summary>
        /// Until the constructor assigns BindingContext, setting this only updates the field.
        /// </summary>
        public AppointmentCancelConfirmViewModel DataContext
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
        /// Inflates through the MvvmCross binding inflater so the layout's binding attributes
        /// attach to BindingContext, instead of the plain resource overload.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var view = this.BindingInflate(layoutResID, null);
            base.SetContentView(view);
        }

        public AppointmentCancelConfirmViewModel ViewModel
        {
            get { return DataContext; }
            set { DataContext = value; }
		}
    }


}
