// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Source): watches a property path from a data context.
// Each object along the path that raises PropertyChanged (or CollectionChanged, before an indexer) is subscribed
// weakly; a change re-subscribes the rest of the path and reports the change. The value is unavailable while an
// object along the path is null.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using MvvmCross.Platform.WeakSubscription;

namespace MvvmCross.Binding.Bindings.Source
{
    internal sealed class MvxPathObservation : MvxSourceObservation
    {
        private readonly MvxPathStep[] _steps;
        private readonly object _root;
        private readonly Action _changed;
        private readonly bool _subscribe;
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        private bool _disposed;

        public MvxPathObservation(MvxPathStep[] steps, object root, Action changed, bool subscribe)
        {
            _steps = steps;
            _root = root;
            _changed = changed;
            _subscribe = subscribe;
            Subscribe();
        }

        public override Type ValueType
        {
            get
            {
                object parent;
                return _steps.Length > 0 && TryGetParent(out parent) ? _steps[_steps.Length - 1].ValueTypeOn(parent) : typeof(object);
            }
        }

        public override bool TryGetValue(out object value)
        {
            value = _root;
            foreach (var step in _steps)
            {
                if (value == null || !step.TryGetValue(value, out value))
                {
                    value = null;
                    return false;
                }
            }

            return true;
        }

        public override bool TrySetValue(object value)
        {
            object parent;
            return _steps.Length > 0 && TryGetParent(out parent) && _steps[_steps.Length - 1].TrySetValue(parent, value);
        }

        public override void Dispose()
        {
            _disposed = true;
            Unsubscribe();
        }

        private bool TryGetParent(out object parent)
        {
            parent = _root;
            for (var i = 0; i < _steps.Length - 1; i++)
            {
                if (parent == null || !_steps[i].TryGetValue(parent, out parent))
                {
                    return false;
                }
            }

            return parent != null;
        }

        private void Subscribe()
        {
            Unsubscribe();
            if (!_subscribe || _disposed)
            {
                return;
            }

            var current = _root;
            for (var i = 0; i < _steps.Length && current != null; i++)
            {
                var step = _steps[i];
                var notifying = current as INotifyPropertyChanged;
                if (notifying != null)
                {
                    _subscriptions.Add(notifying.WeakSubscribe((sender, e) => OnPropertyChanged(step, e)));
                }

                var collection = current as INotifyCollectionChanged;
                if (step.IsIndexer && collection != null)
                {
                    _subscriptions.Add(collection.WeakSubscribe((sender, e) => OnChanged()));
                }

                if (i == _steps.Length - 1 || !step.TryGetValue(current, out current))
                {
                    break;
                }
            }
        }

        private void Unsubscribe()
        {
            foreach (var subscription in _subscriptions)
            {
                subscription.Dispose();
            }

            _subscriptions.Clear();
        }

        private void OnPropertyChanged(MvxPathStep step, PropertyChangedEventArgs e)
        {
            if (step.IsChangeOf(e.PropertyName))
            {
                OnChanged();
            }
        }

        private void OnChanged()
        {
            if (_disposed)
            {
                return;
            }

            Subscribe();
            _changed();
        }
    }
}
