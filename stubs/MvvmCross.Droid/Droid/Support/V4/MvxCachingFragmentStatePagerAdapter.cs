// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V4): a pager adapter whose pages are fragments, made from their
// FragmentInfo (fragment type, the view model it shows, title, optional tag) when the pager needs them, and made
// again, with the same view model, when a page the pager dropped comes back.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V4.App;
using MvvmCross.Core.ViewModels;
using Fragment = Android.Support.V4.App.Fragment;

namespace MvvmCross.Droid.Support.V4
{
    public class MvxCachingFragmentStatePagerAdapter : FragmentStatePagerAdapter
    {
        public MvxCachingFragmentStatePagerAdapter(Context context, FragmentManager fragmentManager, IEnumerable<FragmentInfo> fragments)
            : base(fragmentManager)
        {
            Fragments = fragments.ToList();
        }

        public IList<FragmentInfo> Fragments { get; private set; }

        public override int Count => Fragments.Count;

        public override Fragment GetItem(int position) => MvxPagerFragments.Make(Fragments[position].FragmentType, Fragments[position].ViewModel, null);

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position) => MvxPagerFragments.Title(Fragments[position].Title);

        public class FragmentInfo
        {
            public FragmentInfo(string title, Type fragmentType, IMvxViewModel viewModel, string tag = null)
            {
                Title = title;
                FragmentType = fragmentType;
                ViewModel = viewModel;
                Tag = tag;
            }

            public string Title { get; private set; }

            /// <summary>
            /// This stub never reads Tag, while MvvmCross's caching adapter tags each page's
            /// fragment with it.
            /// </summary>
            public string Tag { get; private set; }

            public Type FragmentType { get; private set; }

            public IMvxViewModel ViewModel { get; private set; }
        }
    }
}
