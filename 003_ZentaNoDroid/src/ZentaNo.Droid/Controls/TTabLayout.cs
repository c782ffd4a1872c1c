/*
 * A TabLayout that draws the selected tab's label in the bold Prirodex font and every other label
 * in the regular one. Each added tab gets the regular font immediately. While the layout is
 * attached to a window, selecting or reselecting a tab resets the previously highlighted tab to
 * regular, makes the new one bold and records its position in _previousTab. Handlers are added on
 * attach and removed on detach, so reattaching does not stack subscriptions.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.IO;
using static Android.Support.Design.Widget.TabLayout;

namespace ZentaNo.Droid.Controls
{
    [Register("zentano.droid.controls.TTabLayout")]
    public class TTabLayout : TabLayout
    {
        /// <summary>
        /// Position of the tab last made bold; it is 0 before any selection.
        /// </summary>
        private int _previousTab;

        protected TTabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TTabLayout(Context context) : this(context, null)
        {
        }

        public TTabLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TTabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public override void AddTab(Tab tab, bool setSelected)
        {
            base.AddTab(tab, setSelected);
            SetTabFont(tab.Position);
        }
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            TabReselected += HighLightTab_TabReselected;
            TabSelected += HighLightTab_TabSelected;
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            TabReselected -= HighLightTab_TabReselected;
            TabSelected -= HighLightTab_TabSelected;
        }

        private void HighLightTab_TabSelected(object sender, TabSelectedEventArgs e)
        {
            int position = e.Tab.Position;
            SetHighLightSelected(position);
            _previousTab = position;
        }

        private void HighLightTab_TabReselected(object sender, TabReselectedEventArgs e)
        {
            int position = e.Tab.Position;
            SetHighLightSelected(position);
            _previousTab = position;
        }

        private void SetHighLightSelected(int tabPosition)
        {
            // Moving from tab 0 to tab 2 makes tab 0 regular and tab 2 bold. Reselecting tab 2
            // sets it regular and then bold again, so it stays bold.
            SetTabFont(_previousTab);
            SetTabFont(tabPosition,true);
        }

        private void SetTabFont(int position,bool isBold=false)
        {
            // Relies on TabLayout's first child being the strip of tab views, with each tab view
            // at the same index as its tab's position. Only the TextView children of that tab view
            // are restyled.
            var tabStrip = this.GetChildAt(0) as ViewGroup;
            var tab = tabStrip.GetChildAt(position) as ViewGroup;

            var tabChildCount = tab.ChildCount;
            for (int j = 0; j < tabChildCount; j++)
            {
                // Children that are not TextViews become null through the cast and are skipped by
                // the check.
                var tabChildAt = tab.GetChildAt(j) as TextView;
                if (tabChildAt is TextView)
                {
                    if (isBold)
                    {
                        var tf = Typeface.CreateFromAsset(Context.Assets, "fonts/Prirodex123-Bold.ttf");
                        tabChildAt.SetTypeface(tf, TypefaceStyle.Bold);
                    }
                    else
                    {
                        var tf = Typeface.CreateFromAsset(Context.Assets, "fonts/Prirodex123-Regular.ttf");
                        tabChildAt.SetTypeface(tf, TypefaceStyle.Normal);
                    }
                }
            }
        }
    }
}
