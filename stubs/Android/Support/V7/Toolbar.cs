// Stand-in for the support library's v7 Toolbar: a bar with a title (kept as a TextView child so it can be printed
// and found), a navigation button (tapping it runs the navigation listener, else the drawer toggle or the activity's
// "home" item) and an options menu.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    using View = global::Android.Views.View;

    public class Toolbar : ViewGroup
    {
        private readonly TextView _titleView;
        private readonly ImageButton _navigationButton;
        private View.IOnClickListener _navigationListener;

        public Toolbar(Context context) : this(context, null)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            _navigationButton = new ImageButton(context) { Visibility = ViewStates.Gone };
            _navigationButton.Click += (sender, e) => OnNavigationButton();
            _titleView = new TextView(context) { Visibility = ViewStates.Gone };
            AddView(_navigationButton);
            AddView(_titleView);
            var title = attrs?.GetAttributeValue(XmlAttributeSet.AutoNamespace, "title");
            if (title != null)
                Title = Android.Content.Res.Resources.ResolveText(title);
        }

        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Title
        {
            get => _titleView.Text;
            set
            {
                _titleView.Text = value ?? string.Empty;
                _titleView.Visibility = string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public string Subtitle { get; set; }

        public Drawable NavigationIcon => _navigationButton.Drawable;

        public IMenu Menu { get; } = new Android.Views.Menu();

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        internal Action HomeHandler { get; set; }

        internal Action ToggleHandler { get; set; }

        public void SetTitle(int resId) => Title = Context.GetString(resId);

        public void SetTitleTextColor(Color color) => _titleView.SetTextColor(color);

        public void SetSubtitleTextColor(Color color)
        {
        }

        public void SetNavigationIcon(int resId)
        {
            _navigationButton.SetImageResource(resId);
            _navigationButton.Visibility = resId == 0 ? ViewStates.Gone : ViewStates.Visible;
        }

        public void SetNavigationIcon(Drawable icon)
        {
            _navigationButton.SetImageDrawable(icon);
            _navigationButton.Visibility = icon == null ? ViewStates.Gone : ViewStates.Visible;
        }

        public void SetNavigationOnClickListener(View.IOnClickListener listener)
        {
            _navigationListener = listener;
            _navigationButton.Visibility = ViewStates.Visible;
        }

        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);

        public void SetContentInsetsAbsolute(int contentInsetLeft, int contentInsetRight)
        {
        }

        // The navigation button pressed: the listener, the NavigationClick handlers, else the drawer toggle or home.
        public void PerformNavigationClick() => OnNavigationButton();

        private void OnNavigationButton()
        {
            if (_navigationListener != null)
            {
                _navigationListener.OnClick(_navigationButton);
                return;
            }
            var handler = NavigationClick;
            if (handler != null)
            {
                handler(this, new NavigationClickEventArgs(_navigationButton));
                return;
            }
            if (ToggleHandler != null)
                ToggleHandler();
            else
                HomeHandler?.Invoke();
        }

        // Picks an item of the toolbar's own menu.
        public bool PerformMenuItemClick(IMenuItem item)
        {
            var handler = MenuItemClick;
            if (handler == null)
                return false;
            var args = new MenuItemClickEventArgs(true, item);
            handler(this, args);
            return args.Handled;
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams ? p : new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            public int Gravity;

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                Gravity = (int)ParseGravity(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "layout_gravity"));
            }
        }

        public class NavigationClickEventArgs : EventArgs
        {
            public NavigationClickEventArgs(View view)
            {
                View = view;
            }

            public View View { get; }
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public IMenuItem Item { get; }
        }
    }
}
