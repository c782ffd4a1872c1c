/*
 * Empty MvvmCross view model that adds no state or behaviour of its own.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
    public class GenericContainerViewModel : MvxViewModel
    {
    }
}
