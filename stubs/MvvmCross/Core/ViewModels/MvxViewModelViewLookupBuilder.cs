// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): builds the view model -> view table from the view
// assemblies with the registered IMvxViewModelTypeFinder; two views for one view model is an error, as in MvvmCross.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Core.ViewModels
{
    public class MvxViewModelViewLookupBuilder
    {
        public virtual IDictionary<Type, Type> Build(IEnumerable<Assembly> sourceAssemblies)
        {
            var finder = Mvx.Resolve<IMvxViewModelTypeFinder>();
            var pairs = new List<KeyValuePair<Type, Type>>();
            foreach (var assembly in sourceAssemblies)
            {
                foreach (var viewType in TypesOf(assembly))
                {
                    var viewModelType = finder.FindTypeOrNull(viewType);
                    if (viewModelType != null)
                    {
                        pairs.Add(new KeyValuePair<Type, Type>(viewModelType, viewType));
                    }
                }
            }

            var duplicates = pairs.GroupBy(p => p.Key).Where(g => g.Count() > 1)
                .Select(g => g.Key.Name + " (" + string.Join(", ", g.Select(p => p.Value.Name)) + ")")
                .ToList();
            if (duplicates.Count > 0)
            {
                throw new MvxException("More than one view is registered for the view models: {0}", string.Join("; ", duplicates));
            }

            return pairs.ToDictionary(p => p.Key, p => p.Value);
        }

        private static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                // When some types fail to load, this stub keeps the ones that did load; MvvmCross
                // logs a warning and uses none of that assembly's types.
                return exception.Types.Where(t => t != null);
            }
        }
    }
}
