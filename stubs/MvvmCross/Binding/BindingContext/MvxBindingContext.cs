// Stand-in for MvvmCross 4.x (MvvmCross.Binding.BindingContext): the binding context. Bindings are kept with a
// clear key (their target unless another is given) so that ClearAllBindings disposes them.
// DelayBind runs the action when a data context is set, at once if there is one already.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<KeyValuePair<object, IMvxUpdateableBinding>> _bindings = new List<KeyValuePair<object, IMvxUpdateableBinding>>();
        private readonly List<Action> _delayedActions = new List<Action>();
        private readonly object _lock = new object();
        private object _dataContext;

        public MvxBindingContext(object dataContext)
        {
            _dataContext = dataContext;
        }

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get
            {
                return _dataContext;
            }

            set
            {
                _dataContext = value;
                OnDataContextChanged();
            }
        }

        public virtual void DelayBind(Action action)
        {
            if (_dataContext != null)
            {
                action();
                return;
            }

            lock (_lock)
            {
                _delayedActions.Add(action);
            }
        }

        public IMvxUpdateableBinding AddBinding(object target, MvxBindingDescription description, object clearKey = null)
        {
            var binding = new MvxFullBinding(target, description);
            binding.DataContext = _dataContext;
            lock (_lock)
            {
                _bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(clearKey ?? target, binding));
            }

            return binding;
        }

        public void AddBindings(object target, string bindingText, object clearKey = null)
        {
            foreach (var description in MvxBindingTextParser.Parse(bindingText))
            {
                AddBinding(target, description, clearKey);
            }
        }

        public virtual void ClearAllBindings()
        {
            List<IMvxUpdateableBinding> removed;
            lock (_lock)
            {
                removed = _bindings.Select(b => b.Value).ToList();
                _bindings.Clear();
                _delayedActions.Clear();
            }

            foreach (var binding in removed)
            {
                binding.Dispose();
            }
        }

        protected virtual void OnDataContextChanged()
        {
            List<IMvxUpdateableBinding> bindings;
            List<Action> delayedActions;
            lock (_lock)
            {
                bindings = _bindings.Select(b => b.Value).ToList();
                delayedActions = _dataContext == null ? new List<Action>() : _delayedActions.ToList();
                if (_dataContext != null)
                {
                    _delayedActions.Clear();
                }
            }

            foreach (var binding in bindings)
            {
                binding.DataContext = _dataContext;
            }

            foreach (var action in delayedActions)
            {
                action();
            }

            DataContextChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
