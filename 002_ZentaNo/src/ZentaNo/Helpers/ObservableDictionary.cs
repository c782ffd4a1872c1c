/*
 * Wraps a private Dictionary and raises change events after each successful write through this
 * class. Reads pass straight to the inner dictionary. Every write (indexer set, Add, Remove,
 * Clear) ends in OnChanged, which tells bindings to reload everything rather than naming the entry
 * that changed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ZentaNo.Helpers
{
	/// <summary>
	/// A dictionary that tells its bindings when an entry changes. Reading a key that isn't there gives the default value,
	/// so a binding to an entry that has no error yet reads empty.
	/// </summary>
	public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
	{
		readonly Dictionary<TKey, TValue> _dictionary;

		public ObservableDictionary()
		{
			_dictionary = new Dictionary<TKey, TValue>();
		}

		/// <summary>
		/// Copies the given entries, so later changes to the source dictionary are not seen here.
		/// </summary>
		public ObservableDictionary(IDictionary<TKey, TValue> dictionary)
		{
			_dictionary = new Dictionary<TKey, TValue>(dictionary);
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;
		public event PropertyChangedEventHandler PropertyChanged;

		public TValue this[TKey key]
		{
			get
			{
				TValue value;
				// Unlike the indexer, TryGetValue below still reports false for a missing key.
				return _dictionary.TryGetValue(key, out value) ? value : default(TValue);
			}
			set
			{
				_dictionary[key] = value;
				// Raises the events even when the new value equals the old one.
				OnChanged();
			}
		}

		public ICollection<TKey> Keys => _dictionary.Keys;
		public ICollection<TValue> Values => _dictionary.Values;
		public int Count => _dictionary.Count;
		public bool IsReadOnly => false;

		public void Add(TKey key, TValue value)
		{
			// Dictionary.Add throws on a duplicate key, and in that case no events are raised.
			_dictionary.Add(key, value);
			OnChanged();
		}

		public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

		public bool Remove(TKey key)
		{
			var removed = _dictionary.Remove(key);
			// A key that was not present changes nothing, so no events are raised.
			if (removed)
				OnChanged();
			return removed;
		}

		/// <summary>
		/// Removes only when both key and value match the stored pair. For example, the pair (k,
		/// "a") leaves an entry (k, "b") in place and returns false.
		/// </summary>
		public bool Remove(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).Contains(item) && Remove(item.Key);

		public void Clear()
		{
			_dictionary.Clear();
			// Raises the events even if the dictionary was already empty.
			OnChanged();
		}

		public bool ContainsKey(TKey key) => _dictionary.ContainsKey(key);
		public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).Contains(item);
		public bool TryGetValue(TKey key, out TValue value) => _dictionary.TryGetValue(key, out value);
		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).CopyTo(array, arrayIndex);
		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _dictionary.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => _dictionary.GetEnumerator();

		void OnChanged()
		{
			// Reset makes collection bindings reread the whole dictionary.
			CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
			// "Item[]" is the property name that indexer bindings listen to, so every entry
			// binding refreshes.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
		}
	}
}
