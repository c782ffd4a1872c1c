/*
 * Step fragment for MoveLineStep5ViewModel, added to the back stack inside genericContainer. After
 * the base class builds the view, OnCreateView raises five ImageViews above their siblings so they
 * are drawn on top.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, true)]
    public class MoveLineStep5Fragment : BaseFragment<MoveLineStep5ViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_move_line_step5;
            }
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            // Each BringToFront call puts that image above all its siblings in the same parent, so
            // among images sharing a parent, imageView5 ends up on top.
            BringImageToFront(view, Resource.Id.imageView1);
            BringImageToFront(view, Resource.Id.imageView2);
            BringImageToFront(view, Resource.Id.imageView3);
            BringImageToFront(view, Resource.Id.imageView4);
            BringImageToFront(view, Resource.Id.imageView5);

            return view;
        }

        /// <summary>
        ///Helper method for bringing custom images, used to show status of the current step, to front 
        /// </summary>
        private void BringImageToFront(View view, int ResourceId)
        {
            // FindViewById gives null for an id absent from this view, so every id passed must
            // exist in the inflated layout.
            ImageView image = view.FindViewById<ImageView>(ResourceId);
            image.BringToFront();
        }
    }
}
