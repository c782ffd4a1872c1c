// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): finds the view model type of a view type (null if none).
using System;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModelTypeFinder
    {
        Type FindTypeOrNull(Type candidateType);
    }
}
