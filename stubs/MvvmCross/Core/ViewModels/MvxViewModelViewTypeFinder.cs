// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): the default view-to-view-model finder. For a concrete
// IMvxView class it takes the type of its ViewModel property when that is a concrete view model class (views
// deriving from a generic base such as MvxActivity<TViewModel>), else the view model named by the name mapping.
using System;
using MvvmCross.Core.Views;

namespace MvvmCross.Core.ViewModels
{
    public class MvxViewModelViewTypeFinder : IMvxViewModelTypeFinder
    {
        private readonly IMvxViewModelByNameLookup _viewModelByNameLookup;
        private readonly IMvxNameMapping _viewToViewModelNameMapping;

        public MvxViewModelViewTypeFinder(IMvxViewModelByNameLookup viewModelByNameLookup, IMvxNameMapping viewToViewModelNameMapping)
        {
            _viewModelByNameLookup = viewModelByNameLookup;
            _viewToViewModelNameMapping = viewToViewModelNameMapping;
        }

        public virtual Type FindTypeOrNull(Type candidateType)
        {
            if (!candidateType.IsClass || candidateType.IsAbstract || candidateType.ContainsGenericParameters
                || !typeof(IMvxView).IsAssignableFrom(candidateType))
            {
                return null;
            }

            return LookupAssociatedConcreteViewModelType(candidateType) ?? LookupNamedViewModelType(candidateType);
        }

        protected virtual Type LookupAssociatedConcreteViewModelType(Type candidateType)
        {
            for (var type = candidateType; type != null; type = type.BaseType)
            {
                var property = type.GetProperty("ViewModel", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
                if (property == null)
                {
                    continue;
                }

                var viewModelType = property.PropertyType;
                var isConcrete = viewModelType.IsClass && !viewModelType.IsAbstract && typeof(IMvxViewModel).IsAssignableFrom(viewModelType);
                return isConcrete ? viewModelType : null;
            }

            return null;
        }

        protected virtual Type LookupNamedViewModelType(Type candidateType)
        {
            Type viewModelType;
            var name = _viewToViewModelNameMapping.Map(candidateType.Name);
            return _viewModelByNameLookup.TryLookupByName(name, out viewModelType) ? viewModelType : null;
        }
    }
}
