// Stand-in for MvvmCross 4.x (MvvmCross.Core.Views): the views container; GetViewType of an unknown view model throws.
using System;
using System.Collections.Generic;

namespace MvvmCross.Core.Views
{
    /// <summary>
    /// This stub finds only the pairs added to it; MvvmCross's container also asks its secondary
    /// and last-resort view finders before it throws.
    /// </summary>
    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> _viewTypes = new Dictionary<Type, Type>();
        private readonly object _lock = new object();

        public void Add(Type viewModelType, Type viewType)
        {
            lock (_lock)
            {
                _viewTypes[viewModelType] = viewType;
            }
        }

        public void AddAll(IDictionary<Type, Type> viewModelViewLookup)
        {
            foreach (var pair in viewModelViewLookup)
            {
                Add(pair.Key, pair.Value);
            }
        }

        public virtual Type GetViewType(Type viewModelType)
        {
            lock (_lock)
            {
                Type viewType;
                if (viewModelType != null && _viewTypes.TryGetValue(viewModelType, out viewType))
                {
                    return viewType;
                }
            }

            throw new KeyNotFoundException("Could not find view for " + viewModelType);
        }
    }
}
