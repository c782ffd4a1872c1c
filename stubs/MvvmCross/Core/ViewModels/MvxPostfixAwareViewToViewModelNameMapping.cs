// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): drops the first matching postfix of the view's name
// ("View", "Activity", "Fragment", ...) and adds "ViewModel": LoginActivity -> LoginViewModel.
using System;

namespace MvvmCross.Core.ViewModels
{
    public class MvxPostfixAwareViewToViewModelNameMapping : IMvxNameMapping
    {
        private readonly string[] _postfixes;

        public MvxPostfixAwareViewToViewModelNameMapping(params string[] postfixes)
        {
            _postfixes = postfixes;
        }

        public virtual string Map(string inputName)
        {
            foreach (var postfix in _postfixes)
            {
                if (inputName.EndsWith(postfix, StringComparison.Ordinal) && inputName.Length > postfix.Length)
                {
                    return inputName.Substring(0, inputName.Length - postfix.Length) + "ViewModel";
                }
            }

            return inputName + "ViewModel";
        }
    }
}
