/*
 * Tablet login fragment with the same password show/hide toggle as the phone version, but with
 * blue eye icons and the cursor moved to the end after each switch. It attaches no keyboard-hiding
 * handler to the login button.
 */
using ZentaNo.ViewModels;

using Android.OS;
using Android.Widget;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using Android.Views.InputMethods;
using MvvmCross.Droid.Support.V4;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Graphics;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(LoggedOutTabViewModel), Resource.Id.content_frame, false)]
    [Android.Runtime.Register("zentano.droid.views.LoginFragmentTablet")]
    public class LoginFragmentTablet : BaseFragment<LoginViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_login_tablet; } }
        /// <summary>
        /// Starts false in OnCreateView; each toggle flips it only after updating the field and the
        /// icon.
        /// </summary>
        public bool ShowPassword { get; set; }
        public ImageView BtnShowHidePwd { get; set; }
        public TextInputEditText EtxtPwd { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            ShowPassword = false;
            // The password field is the inner EditTextControl of the PrirodexValidateEditText
            // control, not the control itself.
            EtxtPwd = view.FindViewById<ZentaNo.Droid.Controls.PrirodexValidateEditText>(Resource.Id.edit_secret).EditTextControl;
            BtnShowHidePwd = view.FindViewById<ImageView>(Resource.Id.ivTogglePwd);
            BtnShowHidePwd.Click += delegate
            {
                ShowHidePwd();
            };

            return view;
        }
        private void ShowHidePwd()
        {
            // Example: ShowPassword true means the text is visible now, so this branch masks it
            // and shows ic_visibility_off_blue before the flag flips to false.
            if (ShowPassword)
            {
                EtxtPwd.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                BtnShowHidePwd.SetImageResource(Resource.Drawable.ic_visibility_off_blue);
            }
            else
            {
                EtxtPwd.InputType = InputTypes.ClassText | InputTypes.TextVariationVisiblePassword;
                BtnShowHidePwd.SetImageResource(Resource.Drawable.ic_visibility_blue);
            }
            // The font is loaded on every toggle and reapplied, because changing InputType can
            // replace the field's typeface.
            Typeface font = Typeface.CreateFromAsset(Activity.Assets, "fonts/Prirodex123-Regular.ttf");
            EtxtPwd.SetTypeface(font, TypefaceStyle.Normal);
            //show password from last char{start}
            EtxtPwd.SetSelection(EtxtPwd.Text.Length);
            //show password from last char{end}
            ShowPassword = !ShowPassword;
        }
    }
}
