// Stand-in for the MvvmCross 4.x samples' MvxViewPagerFragmentAdapter (imported by the app from
// MvvmCross.Droid.Support.V4): a pager adapter whose pages are fragments made from their FragmentInfo (fragment type,
// title, the view model or data context they show).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V4.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform.Core;
using Fragment = Android.Support.V4.App.Fragment;

namespace MvvmCross.Droid.Support.V4
{
    public class MvxViewPagerFragmentAdapter : FragmentPagerAdapter
    {
        public MvxViewPagerFragmentAdapter(Context context, FragmentManager fragmentManager, IEnumerable<FragmentInfo> fragments)
            : base(fragmentManager)
        {
            Fragments = fragments.ToList();
        }

        public IList<FragmentInfo> Fragments { get; private set; }

        public override int Count => Fragments.Count;

        public override Fragment GetItem(int position)
        {
            var info = Fragments[position];
            var fragment = (Fragment)Activator.CreateInstance(info.FragmentType);
            var viewModel = info.ViewModel as IMvxViewModel;
            var view = fragment as IMvxView;
            if (view != null && viewModel != null)
            {
                view.ViewModel = viewModel;
            }
            else if (info.ViewModel != null && fragment is IMvxDataConsumer)
            {
                ((IMvxDataConsumer)fragment).DataContext = info.ViewModel;
            }

            return fragment;
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(Fragments[position].Title ?? string.Empty);
        }

        public class FragmentInfo
        {
            public string Title { get; set; }

            public Type FragmentType { get; set; }

            public object ViewModel { get; set; }
        }
    }
}
