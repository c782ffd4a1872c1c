/*
 * Carries the kind of back navigation to perform as an MvvmCross presentation hint.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Navigation
{
    public class BackPresentationHint : MvxPresentationHint
    {
        public BackNavigation BackType { get; set; }
    }
}
