// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Shared.Caching): what a caching fragment activity keeps about a fragment
// it shows: its tag, types, container, whether showing it goes on the back stack (the activity may change that in
// OnFragmentCreated) and the fragment last made for it.
using System;
using MvvmCross.Droid.Shared.Fragments;

namespace MvvmCross.Droid.Shared.Caching
{
    public interface IMvxCachedFragmentInfo
    {
        Type FragmentType { get; }

        bool AddToBackStack { get; set; }

        int ContentId { get; set; }

        IMvxFragmentView CachedFragment { get; set; }
    }

    public class MvxCachedFragmentInfo : IMvxCachedFragmentInfo
    {
        public MvxCachedFragmentInfo(string tag, Type fragmentType, Type viewModelType, bool addToBackStack)
        {
            Tag = tag;
            FragmentType = fragmentType;
            ViewModelType = viewModelType;
            AddToBackStack = addToBackStack;
        }

        public string Tag { get; private set; }

        public Type FragmentType { get; private set; }

        public Type ViewModelType { get; private set; }

        public bool AddToBackStack { get; set; }

        public int ContentId { get; set; }

        public IMvxFragmentView CachedFragment { get; set; }
    }
}
