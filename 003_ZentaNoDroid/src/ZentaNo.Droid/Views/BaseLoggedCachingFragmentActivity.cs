/*
 * Base activity for the logged-in screens. It adds a left navigation drawer driven by the
 * toolbar's home button and a global tab strip whose tabs use a custom icon-and-text layout.
 * Subclasses build the tabs with CreateGlobalNavTabWithText, restyle them with
 * UpdateGlobalNavTabState, and implement SetAndOpenTabPosition, which runs on every tab selection
 * or reselection. Tab listeners are attached in OnResume and removed in OnPause, so taps only
 * navigate while the activity is in the foreground.
 */
using Android.Content.PM;
using Android.Graphics;
using Android.Support.V4.Widget;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using ZentaNo.Droid.Interfaces;

namespace ZentaNo.Droid.Views
{
    public abstract class BaseLoggedCachingFragmentActivity<TViewModel> : BaseCachingFragmentActivity<TViewModel>, IDrawerActivity
       where TViewModel : class, IMvxViewModel
    {
        TabLayout _globalNavTabLayout;
        LinearLayout _globalNavTabLinearLayout;
        DrawerLayout _drawerLayout;

        public MvxActionBarDrawerToggle DrawerToggle { get; private set; }

        public TabLayout GlobalNavTabLayout => this.FindElement(ref _globalNavTabLayout, Resource.Id.tabs);
        /// <summary>
        /// The tab strip's first child is cached as the row holding the tab views. If it is not a
        /// LinearLayout the cast yields null, the field stays null and the lookup is retried on the
        /// next access.
        /// </summary>
        public LinearLayout GlobalNavTabLinearLayout => _globalNavTabLinearLayout ?? (_globalNavTabLinearLayout = GlobalNavTabLayout.GetChildAt(0) as LinearLayout);
        public DrawerLayout DrawerLayout => this.FindElement(ref _drawerLayout, Resource.Id.drawerLayout);

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            // The drawer and the home-as-up arrow are set up only when ShowLeftSideMenu is true,
            // which is the default; otherwise DrawerToggle stays null.
            if (ShowLeftSideMenu)
            {
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SetupDrawer();
            }
        }

        protected override void OnPause()
        {
            // This pairs with OnResume, so each resume adds exactly one subscription and repeated
            // pause/resume cycles do not stack handlers that would navigate twice per tap.
            GlobalNavTabLayout.TabReselected -= GlobalNavTabLayout_TabReselected;
            GlobalNavTabLayout.TabSelected -= GlobalNavTabLayout_TabSelected;
            base.OnPause();
        }

        protected override void OnResume()
        {
            GlobalNavTabLayout.TabReselected += GlobalNavTabLayout_TabReselected;
            GlobalNavTabLayout.TabSelected += GlobalNavTabLayout_TabSelected;
            base.OnResume();
        }

        void SetupDrawer()
        {
            DrawerToggle = new MvxActionBarDrawerToggle(this, DrawerLayout, Toolbar, Resource.String.toggle_open, Resource.String.toggle_close);
            // SyncState aligns the toggle's indicator with the drawer's current state. Registering
            // the toggle as a drawer listener then keeps the indicator in step as the drawer opens
            // and closes.
            DrawerToggle.SyncState();

            DrawerLayout.AddDrawerListener(DrawerToggle);
        }

        void GlobalNavTabLayout_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            SetAndOpenTabPosition(e.Tab.Position);
        }

        /// <summary>
        /// Tapping the tab that is already selected also reopens its screen rather than doing
        /// nothing.
        /// </summary>
        void GlobalNavTabLayout_TabReselected(object sender, TabLayout.TabReselectedEventArgs e)
        {
            SetAndOpenTabPosition(e.Tab.Position);
        }

        protected abstract void SetAndOpenTabPosition(int index);

        /// <summary>
        /// AddTab appends, so position must equal the current tab count for GetTabAt to return the
        /// tab just added. For example, calls with 0, 1, 2 in order work, while a first call with 3
        /// finds no tab.
        /// </summary>
        protected void CreateGlobalNavTab(int position, int tabLayoutResourceId, int imageResourceId)
        {
            GlobalNavTabLayout.AddTab(GlobalNavTabLayout.NewTab());

            GlobalNavTabLayout.GetTabAt(position).SetCustomView(tabLayoutResourceId);
            GlobalNavTabLayout.GetTabAt(position).CustomView.FindViewById<ImageView>(Resource.Id.tabLayoutImageView).SetImageResource(imageResourceId);
        }

        protected void CreateGlobalNavTabWithText(int position, int tabLayoutResourceId, int imageResourceId, int titleResourceId)
        {
            GlobalNavTabLayout.AddTab(GlobalNavTabLayout.NewTab());

            var tab = GlobalNavTabLayout.GetTabAt(position);
            tab.SetCustomView(tabLayoutResourceId);
            tab.CustomView.FindViewById<ImageView>(Resource.Id.tabLayoutImageView).SetImageResource(imageResourceId);
            tab.CustomView.FindViewById<TextView>(Resource.Id.tabLayoutTextView).SetText(Resources.GetString(titleResourceId), TextView.BufferType.Spannable);

            // Only the tab at index 4 gets an extra background colour; in both subclasses that
            // index is the Shop tab.
            if (position == 4)
            {
                var colour = Resources.GetString(Resource.Color.personal_tab_button_bg);
                tab.CustomView.SetBackgroundColor(Color.ParseColor(colour));
            }
        }

        /// <summary>
        /// Returns quietly when the strip or the tab at that position is missing, so callers may
        /// pass a position past the last tab. The icon and text lookups are null-checked, so a
        /// layout without them is tolerated.
        /// </summary>
        protected void UpdateGlobalNavTabState(int position, int imageResourceId, bool active)
        {
            if (GlobalNavTabLayout == null) return;

            var tab = GlobalNavTabLayout.GetTabAt(position);
            if (tab == null) return;

            tab.CustomView.FindViewById<ImageView>(Resource.Id.tabLayoutImageView)?.SetImageResource(imageResourceId);

            if (active)
            {
                // SetScrollPosition moves the indicator without selecting the tab, so no
                // TabSelected event fires and navigation is not triggered again.
                GlobalNavTabLayout.SetScrollPosition(position, 0, true);
            }

            var textView = tab.CustomView.FindViewById<TextView>(Resource.Id.tabLayoutTextView);
            textView?.SetTextColor(GetTabStateColour(active));
            textView?.SetTypeface(GetTabStateTypeface(active), TypefaceStyle.Normal);
        }

        Color GetTabStateColour(bool active)
        {
            return (active) ? new Color(Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.selected_text_colour))
                            : new Color(Android.Support.V4.Content.ContextCompat.GetColor(this, Resource.Color.unselected_text_colour));
        }

        Typeface GetTabStateTypeface(bool active)
        {
            return (active) ? Typeface.CreateFromAsset(Assets, "fonts/Prirodex123-Bold.ttf")
                            : Typeface.CreateFromAsset(Assets, "fonts/Prirodex123-Regular.ttf");
        }

        /// <summary>
        /// A subclass overrides this to return false to skip the drawer setup in OnCreate.
        /// </summary>
        public virtual bool ShowLeftSideMenu { get; } = true;
    }
}
