/*
 * Phone login fragment, kept off the back stack in the logged-out tab host's content frame. On
 * creation it makes the login button hide the soft keyboard. It also makes the eye icon toggle the
 * password field between masked and plain text, tracking the state in ShowPassword.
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
using MvvmCross.Plugins.Visibility;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(LoggedOutTabViewModel), Resource.Id.content_frame, false)]
    [Android.Runtime.Register("zentano.droid.views.LoginFragment")]
    public class LoginFragment : BaseFragment<LoginViewModel>
    {
        /// <summary>
        /// True while the password is shown as plain text; set to false in OnCreateView and flipped
        /// on each toggle.
        /// </summary>
        public bool ShowPassword { get; set; }
        public ImageView BtnShowHidePwd { get; set; }
        public TextInputEditText EtxtPwd { get; set; }

        protected override int FragmentId { get { return Resource.Layout.fragment_login; } }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            InputMethodManager _inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            Button loginButton = view.FindViewById<Button>(Resource.Id.button);

            // This handler only dismisses the keyboard, using the InputMethodManager captured
            // above; it does not start the login itself.
            loginButton.Click += delegate
            {
                _inputMethodManager.HideSoftInputFromWindow(loginButton.WindowToken, 0);
            };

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
            // Example: the first tap, with ShowPassword false, switches to visible-password input
            // and the ic_visibility_white icon, then sets ShowPassword to true; the next tap masks
            // the text again.
            if (ShowPassword)
            {
                EtxtPwd.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                BtnShowHidePwd.SetImageResource(Resource.Drawable.ic_visibility_off_white);
            }
            else
            {
                EtxtPwd.InputType = InputTypes.ClassText | InputTypes.TextVariationVisiblePassword;
                BtnShowHidePwd.SetImageResource(Resource.Drawable.ic_visibility_white);
            }

            // The font is loaded from assets on every toggle and reapplied after the InputType
            // change, so the field keeps it instead of whatever typeface the new input type
            // brings.
            Typeface font = Typeface.CreateFromAsset(Activity.Assets, "fonts/Prirodex123-Regular.ttf");
            EtxtPwd.SetTypeface(font, TypefaceStyle.Normal);

            ShowPassword = !ShowPassword;
        }



    }
}
