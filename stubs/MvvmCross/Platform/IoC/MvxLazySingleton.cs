// Stand-in for MvvmCross 4.x (MvvmCross.Platform.IoC): a singleton made on first use; a failed construction
// is retried on the next resolve, and a construction that needs itself is reported as circular.
using System;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Platform.IoC
{
    internal sealed class MvxLazySingleton
    {
        private readonly Type _type;
        private readonly Func<object> _constructor;
        private readonly object _lock = new object();
        private bool _created;
        private bool _constructing;
        private object _value;

        public MvxLazySingleton(Type type, Func<object> constructor)
        {
            _type = type;
            _constructor = constructor;
        }

        public object GetValue()
        {
            lock (_lock)
            {
                if (_created)
                {
                    return _value;
                }

                if (_constructing)
                {
                    throw new MvxIoCResolveException("Circular dependency while constructing the singleton {0}", _type.FullName);
                }

                _constructing = true;
                try
                {
                    _value = _constructor();
                    _created = true;
                }
                finally
                {
                    _constructing = false;
                }

                return _value;
            }
        }
    }
}
