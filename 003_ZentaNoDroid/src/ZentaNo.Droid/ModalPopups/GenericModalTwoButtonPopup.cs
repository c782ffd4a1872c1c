/*
 * Shows a dialog with a header, body text, an optional image and two buttons, each able to run a
 * view model command named by a string. The constructor attaches an MvvmCross binding context for
 * the current top activity, stores every argument, then runs Init. Init picks a stacked or
 * side-by-side layout, fills the views, and loads the image either from assets as a GIF or from
 * drawables by name. It then binds the commands and the busy overlay. Both buttons and the close
 * icon also dismiss the dialog, so a button with a bound command both runs that command and
 * closes.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Felipecsl.GifImageViewLibrary;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.ModalPopups
{
    public class GenericModalTwoButtonPopup : Dialog, IMvxBindingContextOwner
    {
        private Context _context;

        private IMvxViewModel _viewModel;

        private bool _buttonsStacked;

        private string _headerText;

        private string _bodyText;

        private string _greenButtonText;

        private string _whiteButtonText;

        /// <summary>
        /// These hold the names of view model command properties. They are bound by name when the
        /// bindings apply, not checked by the compiler.
        /// </summary>
        private string _greenButtonCommand;

        private string _whiteButtonCommand;

        /// <summary>
        /// Holds an asset path when _imageIsGif is true and a drawable resource name otherwise; an
        /// empty value hides the image view.
        /// </summary>
        private string _bodyImage;

        private bool _imageIsGif;

		TextView _messageLabel;
        /// <summary>
        /// Each view property looks up its view on first read and caches it, so these properties
        /// must only be read after SetContentView in Init.
        /// </summary>
        protected TextView MessageLabel
		{
			get { return _messageLabel ?? (_messageLabel = FindViewById<TextView> (Resource.Id.body1)); }
		}

		TextView _messageHeader;
        protected TextView MessageHeader
        {
            get { return _messageHeader ?? (_messageHeader = FindViewById<TextView>(Resource.Id.header_title)); }
        }

        ImageView _closeImageButton;
        protected ImageView CloseImageButton
        {
            get { return _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.closeImageButton)); }
        }

        GifImageView _bodyImageView;
        protected GifImageView BodyImageView
        {
            get { return _bodyImageView ?? (_bodyImageView = FindViewById<GifImageView>(Resource.Id.imageview)); }
        }

        Button _whiteButton;
        protected Button WhiteButton
        {
            get { return _whiteButton ?? (_whiteButton = FindViewById<Button>(Resource.Id.whiteButton)); }
        }

        Button _greenButton;
        protected Button GreenButton
        {
            get { return _greenButton ?? (_greenButton = FindViewById<Button>(Resource.Id.greenButton)); }
        }

        RelativeLayout _headerLayout;

        protected RelativeLayout HeaderLayout
        {
            get { return _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout> (Resource.Id.header)); }
        }

        public GenericModalTwoButtonPopup(
            Context context,
            IMvxViewModel viewModel,
            bool buttonsStacked,
            string headerText,
            string bodyText,
            string greenButtonText,
            string whiteButtonText,
            string greenButtonCommand,
            string whiteButtonCommand = null,
            string bodyImage = "",
            bool imageIsGif = false)
            : this(context, Resource.Style.CoolDialogAlert)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, activity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            BindableHUD = new BindableHUD(activity);

            this._context = context;
            this._viewModel = viewModel;
            this._buttonsStacked = buttonsStacked;
            this._headerText = headerText;
            this._bodyText = bodyText;
            this._greenButtonText = greenButtonText;
            this._whiteButtonText = whiteButtonText;
            this._greenButtonCommand = greenButtonCommand;

            // An empty command name leaves the field null, so Init skips binding the white button.
            if (string.IsNullOrEmpty(whiteButtonCommand) == false)
            {
                this._whiteButtonCommand = whiteButtonCommand;
            }

            this._bodyImage = bodyImage;
            this._imageIsGif = imageIsGif;
            Init();
        }

        public GenericModalTwoButtonPopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        void Init()
        {
            // The flag only chooses between two layouts; the code after this works with the same
            // view ids in both.
            if (this._buttonsStacked)
            {
                SetContentView(Resource.Layout.GenericModelTwoButtonsStackedLayout);
            }
            else
            {
                SetContentView(Resource.Layout.GenericModelTwoButtonsLayout);
            }

            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            MessageHeader.Text = this._headerText;

            MessageLabel.Text = this._bodyText;

            WhiteButton.Text = this._whiteButtonText;

            GreenButton.Text = this._greenButtonText;

            if (string.IsNullOrEmpty(this._bodyImage) == false)
            {
                if (this._imageIsGif == true)
                {
                    // The whole asset is copied into memory because the GIF view takes a byte
                    // array. The using blocks close both streams even if the copy throws.
                    byte[] data = null;

                    using (var istr = _context.Assets.Open(this._bodyImage))
                    {
                        using (var ms = new MemoryStream())
                        {
                            istr.CopyTo(ms);
                            data = ms.ToArray();
                        }
                    }

                    this.BodyImageView.SetBytes(data);
                    this.BodyImageView.StartAnimation();
                }
                else
                {
                    // Looks up a drawable by name in this app's package; a name with no match
                    // returns 0.
                    var resID = _context.Resources.GetIdentifier(this._bodyImage, "drawable", _context.PackageName);
                    this.BodyImageView.SetImageResource(resID);
                }

            }
            else
            {
                this.BodyImageView.Visibility = ViewStates.Gone;
            }

			// The set is typed to BaseViewModel only to express the IsBusy path. The data context
			// is the IMvxViewModel passed in, and the path is resolved on it.
			var bindingSet = this.CreateBindingSet<GenericModalTwoButtonPopup, BaseViewModel>();

            // This binding is applied at once by its own Apply call; the command bindings below
            // are activated together by bindingSet.Apply.
            bindingSet.Bind(BindableHUD).For(b => b.Visible).To(vm => vm.IsBusy).Apply();

            // This command is bound without condition, unlike the white button's command.
            bindingSet.Bind(GreenButton).For("Click").To(this._greenButtonCommand);

            if (string.IsNullOrEmpty(this._whiteButtonCommand) == false)
            {
                bindingSet.Bind(WhiteButton).For("Click").To(this._whiteButtonCommand);
            }

            // These dismiss handlers are attached whether or not a command is bound, so every
            // button and the close icon end by closing the dialog.
            WhiteButton.Click += (s, e) =>
            {
                Dismiss();
            };

            CloseImageButton.Click += (s, e) =>
            {
                Dismiss();
            };

            GreenButton.Click += (s, e) =>
            {
                Dismiss();
            };

			bindingSet.Apply();

			// This is 15 dip in pixels, truncated. At density 2.0 the header gets 30 pixels of
			// padding on its left and right.
			var sizeNowInPixels = (int)TypedValue.ApplyDimension (ComplexUnitType.Dip, 
				15f,
				Application.Context.Resources.DisplayMetrics);

			HeaderLayout.SetPadding(sizeNowInPixels, 0, sizeNowInPixels, 0);
		}

		IMvxViewModel _dataContext;

		/// <summary>
		/// Forwards the model to the binding context once one exists, so bindings declared in the
		/// layout and in Init read from it.
		/// </summary>
		public new IMvxViewModel DataContext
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

		public override void SetContentView(int layoutResID)
		{
			// Inflating through the binding context lets bindings declared in the layout attach to
			// the data context.
			var view = this.BindingInflate(layoutResID, null);
			base.SetContentView (view);
		}

        public new IMvxViewModel ViewModel
		{
			get { return DataContext; }
			set { DataContext = value; }
		}

        public IMvxBindingContext BindingContext
        {
            get;
            set;
        }

        protected BindableHUD BindableHUD { get; set; }
	}
}
