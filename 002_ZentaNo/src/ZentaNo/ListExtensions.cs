/*
 * Null-or-empty checks for sequences and observable collections, plus an AddRange that appends
 * items to an ObservableCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZentaNo
{
	public static class ListExtensions
	{
		public static bool IsNullOrEmpty<T>(this IEnumerable<T> list)
		{
			return list == null || list.Count() == 0;
		}

		public static bool IsNullOrEmpty<T>(this ObservableCollection<T> list)
		{
			return list == null || list.Count() == 0;
		}

		public static void AddRange<T>(this ObservableCollection<T> list, IEnumerable<T> thingsToAdd)
		{
			// Null or empty input adds nothing; otherwise each item goes in with its own Add, so
			// observers get one change notification per item.
			if (thingsToAdd.IsNullOrEmpty())
			{
				return;
			}
			foreach (var thing in thingsToAdd)
			{
				list.Add(thing);
			}
		}
	}
}
