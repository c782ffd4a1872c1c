// Stand-in for the items-source part MvvmCross 4.x's MvxAdapter and MvxRecyclerAdapter share: the source, its count
// and its items by position; the adapter is told to refresh (on the UI thread) when a new source is set or the
// source raises CollectionChanged.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Android.OS;
using MvvmCross.Platform.WeakSubscription;

namespace MvvmCross.Binding.Droid.Views
{
    internal sealed class MvxItemsSource
    {
        private readonly Action _changed;
        private IEnumerable _items;
        private IDisposable _subscription;

        public MvxItemsSource(Action changed)
        {
            _changed = changed;
        }

        public IEnumerable Items
        {
            get
            {
                return _items;
            }

            set
            {
                if (ReferenceEquals(_items, value))
                {
                    return;
                }

                _subscription?.Dispose();
                _subscription = null;
                _items = value;
                var observable = value as INotifyCollectionChanged;
                if (observable != null)
                {
                    _subscription = observable.WeakSubscribe(OnCollectionChanged);
                }

                _changed();
            }
        }

        public int Count => _items == null ? 0 : (_items as ICollection)?.Count ?? _items.Cast<object>().Count();

        public object ItemAt(int position)
        {
            var list = _items as IList;
            if (list != null)
            {
                return position >= 0 && position < list.Count ? list[position] : null;
            }

            return _items?.Cast<object>().ElementAtOrDefault(position);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                _changed();
            }
            else
            {
                Android.App.Application.SynchronizationContext.Post(_ => _changed(), null);
            }
        }
    }
}
