// Stand-in for MvvmCross 4.x (MvvmCross.Binding.BindingContext): the set from this.CreateBindingSet<TOwner, TSource>():
// Bind(target) starts a binding description, Apply applies those not yet applied.
using System.Collections.Generic;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> : IMvxApplicable
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _bindingContextOwner;
        private readonly List<IMvxApplicable> _descriptions = new List<IMvxApplicable>();

        public MvxFluentBindingDescriptionSet(TOwningTarget bindingContextOwner)
        {
            _bindingContextOwner = bindingContextOwner;
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(_bindingContextOwner, childTarget);
            _descriptions.Add(description);
            return description;
        }

        public void Apply()
        {
            foreach (var description in _descriptions)
            {
                description.Apply();
            }

            _descriptions.Clear();
        }
    }
}
