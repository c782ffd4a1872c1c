/*
 * Names the SQLite blob cache type in a static constructor that throws if it ever runs;
 * PreserveAttribute is an empty marker.
 */
using System;

using Akavache.Sqlite3;

namespace ZentaNo
{
	[Preserve]
	public static class LinkerPreserve
	{
		static LinkerPreserve()
		{
			throw new Exception(typeof(SQLitePersistentBlobCache).FullName);
		}
	}

	public class PreserveAttribute : Attribute
	{
		public PreserveAttribute()
		{
		}
	}
}
