// Stand-in for MvvmCross 4.x (MvvmCross.Platform.WeakSubscription): event subscriptions that do not keep their
// subscriber alive. The source's event holds only a weak reference to the subscription; the subscription holds
// the handler. Whoever keeps the subscription (the returned token) keeps it working; Dispose ends it, and a
// subscription that was collected detaches itself on the next event.
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;

namespace MvvmCross.Platform.WeakSubscription
{
    public class MvxNotifyPropertyChangedEventSubscription : IDisposable
    {
        /// <summary>
        /// The handler is held strongly, which keeps its target alive as long as the subscription
        /// lives; MvvmCross keeps only a weak reference to the handler's target.
        /// </summary>
        private readonly EventHandler<PropertyChangedEventArgs> _eventHandler;
        /// <summary>
        /// The source is held strongly until Dispose, so the subscription keeps its source alive;
        /// MvvmCross's subscription refers to the source only weakly.
        /// </summary>
        private INotifyPropertyChanged _source;
        private PropertyChangedEventHandler _forwarder;

        public MvxNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler)
        {
            _source = source;
            _eventHandler = eventHandler;
            _forwarder = CreateForwarder(source, new WeakReference<MvxNotifyPropertyChangedEventSubscription>(this));
            source.PropertyChanged += _forwarder;
        }

        protected virtual void OnSourceEvent(object sender, PropertyChangedEventArgs e)
        {
            _eventHandler?.Invoke(sender, e);
        }

        public void Dispose()
        {
            if (_source != null)
            {
                _source.PropertyChanged -= _forwarder;
                _source = null;
            }
        }

        private static PropertyChangedEventHandler CreateForwarder(INotifyPropertyChanged source,
            WeakReference<MvxNotifyPropertyChangedEventSubscription> subscription)
        {
            PropertyChangedEventHandler forwarder = null;
            forwarder = (sender, e) =>
            {
                MvxNotifyPropertyChangedEventSubscription target;
                if (subscription.TryGetTarget(out target))
                {
                    target.OnSourceEvent(sender, e);
                }
                else
                {
                    source.PropertyChanged -= forwarder;
                }
            };
            return forwarder;
        }
    }

    // Passes on only the changes of one property (and the "everything changed" change, with no name).
    public class MvxNamedNotifyPropertyChangedEventSubscription<T> : MvxNotifyPropertyChangedEventSubscription
    {
        private readonly string _propertyName;

        /// <summary>
        /// This stub takes only the property's name; MvvmCross also offers a constructor that takes
        /// the property as an expression over T.
        /// </summary>
        public MvxNamedNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, string propertyName,
            EventHandler<PropertyChangedEventArgs> eventHandler)
            : base(source, eventHandler)
        {
            _propertyName = propertyName;
        }

        protected override void OnSourceEvent(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _propertyName)
            {
                base.OnSourceEvent(sender, e);
            }
        }
    }

    public class MvxNotifyCollectionChangedEventSubscription : IDisposable
    {
        private readonly EventHandler<NotifyCollectionChangedEventArgs> _eventHandler;
        /// <summary>
        /// Source and handler are held strongly here too, unlike the weak references in MvvmCross's
        /// subscription.
        /// </summary>
        private INotifyCollectionChanged _source;
        private NotifyCollectionChangedEventHandler _forwarder;

        public MvxNotifyCollectionChangedEventSubscription(INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> eventHandler)
        {
            _source = source;
            _eventHandler = eventHandler;
            _forwarder = CreateForwarder(source, new WeakReference<MvxNotifyCollectionChangedEventSubscription>(this));
            source.CollectionChanged += _forwarder;
        }

        public void Dispose()
        {
            if (_source != null)
            {
                _source.CollectionChanged -= _forwarder;
                _source = null;
            }
        }

        private void OnSourceEvent(object sender, NotifyCollectionChangedEventArgs e)
        {
            _eventHandler?.Invoke(sender, e);
        }

        private static NotifyCollectionChangedEventHandler CreateForwarder(INotifyCollectionChanged source,
            WeakReference<MvxNotifyCollectionChangedEventSubscription> subscription)
        {
            NotifyCollectionChangedEventHandler forwarder = null;
            forwarder = (sender, e) =>
            {
                MvxNotifyCollectionChangedEventSubscription target;
                if (subscription.TryGetTarget(out target))
                {
                    target.OnSourceEvent(sender, e);
                }
                else
                {
                    source.CollectionChanged -= forwarder;
                }
            };
            return forwarder;
        }
    }

    public class MvxCanExecuteChangedEventSubscription : IDisposable
    {
        private readonly EventHandler<EventArgs> _eventHandler;
        /// <summary>
        /// Source and handler are held strongly, unlike in MvvmCross.
        /// </summary>
        private ICommand _source;
        private EventHandler _forwarder;

        public MvxCanExecuteChangedEventSubscription(ICommand source, EventHandler<EventArgs> eventHandler)
        {
            _source = source;
            _eventHandler = eventHandler;
            _forwarder = CreateForwarder(source, new WeakReference<MvxCanExecuteChangedEventSubscription>(this));
            source.CanExecuteChanged += _forwarder;
        }

        public void Dispose()
        {
            if (_source != null)
            {
                _source.CanExecuteChanged -= _forwarder;
                _source = null;
            }
        }

        private void OnSourceEvent(object sender, EventArgs e)
        {
            _eventHandler?.Invoke(sender, e);
        }

        private static EventHandler CreateForwarder(ICommand source, WeakReference<MvxCanExecuteChangedEventSubscription> subscription)
        {
            EventHandler forwarder = null;
            forwarder = (sender, e) =>
            {
                MvxCanExecuteChangedEventSubscription target;
                if (subscription.TryGetTarget(out target))
                {
                    target.OnSourceEvent(sender, e);
                }
                else
                {
                    source.CanExecuteChanged -= forwarder;
                }
            };
            return forwarder;
        }
    }
}
