// Stand-in for the support library's v7 Toolbar: a bar with a title (kept as a TextView child so it can be printed
// and found), a navigation button (tapping it raises NavigationClick, else runs the drawer toggle or the activity's
// "home" item) and an options menu.
using System;
using Android.Content;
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
            // Of the layout's attributes only app:title is read here, while Android's Toolbar also
            // applies others such as app:subtitle and app:navigationIcon; the navigation button is
            // created hidden, and nothing in this class shows it.
            var title = attrs?.GetAttributeValue(XmlAttributeSet.AutoNamespace, "title");
            if (title != null)
                Title = Android.Content.Res.Resources.ResolveText(title);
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

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        internal Action HomeHandler { get; set; }

        internal Action ToggleHandler { get; set; }

        private void OnNavigationButton()
        {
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
    }
}
