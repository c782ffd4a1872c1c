// Stand-in for Akavache: IBlobCache, a store of byte blobs under string keys, with an optional absolute expiry.
// Results are AsyncSubject<T> (an IObservable<T> that replays its one result and can be awaited directly), so the
// work is done at once whether or not anyone subscribes, as Akavache does.
using System;
using System.Reactive;
using System.Reactive.Subjects;

namespace Akavache
{
    /// <summary>
    /// Akavache's interface has more members than this one, such as GetAllKeys and Flush.
    /// </summary>
    public interface IBlobCache
    {
        AsyncSubject<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null);

        // Fails with KeyNotFoundException when the key is missing or has expired.
        AsyncSubject<byte[]> Get(string key);

        AsyncSubject<Unit> Invalidate(string key);

        AsyncSubject<Unit> InvalidateAll();
    }
}
