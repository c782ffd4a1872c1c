// Stand-in for Akavache: InMemoryBlobCache, blobs kept in a dictionary for the life of the process.
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Subjects;

namespace Akavache
{
    /// <summary>
    /// Each result is a subject that has already finished, so a subscriber runs at once on its own
    /// thread; Akavache's in-memory cache delivers through its scheduler.
    /// </summary>
    public class InMemoryBlobCache : IBlobCache
    {
        private readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>();
        private readonly object _gate = new object();

        public AsyncSubject<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null)
        {
            lock (_gate)
            {
                _entries[key] = new Entry(data, absoluteExpiration);
            }
            return Results.Done(Unit.Default);
        }

        public AsyncSubject<byte[]> Get(string key)
        {
            lock (_gate)
            {
                if (_entries.TryGetValue(key, out var entry))
                {
                    if (entry.ExpiresAt == null || entry.ExpiresAt.Value > DateTimeOffset.Now)
                    {
                        return Results.Done(entry.Data);
                    }
                    _entries.Remove(key);
                }
            }
            return Results.Failed<byte[]>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
        }

        public AsyncSubject<Unit> Invalidate(string key)
        {
            lock (_gate)
            {
                _entries.Remove(key);
            }
            return Results.Done(Unit.Default);
        }

        public AsyncSubject<Unit> InvalidateAll()
        {
            lock (_gate)
            {
                _entries.Clear();
            }
            return Results.Done(Unit.Default);
        }

        private sealed class Entry
        {
            public Entry(byte[] data, DateTimeOffset? expiresAt)
            {
                Data = data;
                ExpiresAt = expiresAt;
            }

            public byte[] Data { get; }

            public DateTimeOffset? ExpiresAt { get; }
        }
    }
}
