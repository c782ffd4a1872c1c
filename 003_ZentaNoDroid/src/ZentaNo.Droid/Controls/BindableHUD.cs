/*
 * Shows or hides the shared PrirodexHud dialog through one bool `Visible` property. The dialog is
 * shown on the given context, or on the current top activity resolved through MvvmCross when no
 * context is passed.
 */
using Android.Content;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace ZentaNo.Droid.Controls
{
    public class BindableHUD
    {
        protected Context Context { get; }

        public BindableHUD(Context context = null) => Context = context ?? Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        public bool Visible
        {
            get => PrirodexHud.Shared.CurrentDialog != null;
            set
            {
                // Returns early only when the dialog is already in the requested state and is
                // actually showing. A dialog that exists but is not showing is shown again, and
                // `Dismiss` still runs when no dialog exists.
                if (Visible == value && (PrirodexHud.Shared.CurrentDialog?.IsShowing ?? false))
                    return;

                if (value)
                    PrirodexHud.Shared.Show(Context);
                else
                    PrirodexHud.Shared.Dismiss();
            }
        }
    }
}
