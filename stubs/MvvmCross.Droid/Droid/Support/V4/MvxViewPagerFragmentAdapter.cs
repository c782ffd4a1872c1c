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
            return MvxPagerFragments.Make(info.FragmentType, info.ViewModel as IMvxViewModel, info.ViewModel);
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position) => MvxPagerFragments.Title(Fragments[position].Title);

        public class FragmentInfo
        {
            public string Title { get; set; }

            public Type FragmentType { get; set; }

            public object ViewModel { get; set; }
        }
    }

    // What the fragment pager adapters here share: a page's fragment made from its type and given the view model it
    // shows if it is an MvvmCross view (else the data context, if one is given), and a page's title.
    internal static class MvxPagerFragments
    {
        public static Fragment Make(Type fragmentType, IMvxViewModel viewModel, object dataContext)
        {
            var fragment = (Fragment)Activator.CreateInstance(fragmentType);
            var view = fragment as IMvxView;
            if (view != null && viewModel != null)
            {
                view.ViewModel = viewModel;
            }
            else if (dataContext != null && fragment is IMvxDataConsumer)
            {
                ((IMvxDataConsumer)fragment).DataContext = dataContext;
            }

            return fragment;
        }

        public static Java.Lang.ICharSequence Title(string title) => new Java.Lang.String(title ?? string.Empty);
    }
}
