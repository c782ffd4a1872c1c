// Stand-in for Akavache: JsonSerializationMixin, objects kept in a blob cache as JSON (Newtonsoft), so what is read
// back is a copy of what was inserted.
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Subjects;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Akavache
{
    public static class JsonSerializationMixin
    {
        public static AsyncSubject<Unit> InsertObject<T>(this IBlobCache blobCache, string key, T value, DateTimeOffset? absoluteExpiration = null)
        {
            byte[] data;
            try
            {
                data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
            }
            catch (Exception ex)
            {
                return Results.Failed<Unit>(ex);
            }
            return blobCache.Insert(key, data, absoluteExpiration);
        }

        // Fails with KeyNotFoundException when the key is missing or has expired.
        public static AsyncSubject<T> GetObject<T>(this IBlobCache blobCache, string key)
        {
            var result = new AsyncSubject<T>();
            blobCache.Get(key).Subscribe(
                data =>
                {
                    T value;
                    try
                    {
                        value = JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data));
                    }
                    catch (Exception ex)
                    {
                        result.OnError(ex);
                        return;
                    }
                    result.OnNext(value);
                    result.OnCompleted();
                },
                result.OnError);
            return result;
        }

        // Returns the cached object; when there is none (or it has expired) runs fetchFunc, caches its result and
        // returns it. An exception from fetchFunc comes out through the observable and nothing is cached.
        public static AsyncSubject<T> GetOrFetchObject<T>(this IBlobCache blobCache, string key, Func<Task<T>> fetchFunc, DateTimeOffset? absoluteExpiration = null)
        {
            var result = new AsyncSubject<T>();
            blobCache.GetObject<T>(key).Subscribe(
                value =>
                {
                    result.OnNext(value);
                    result.OnCompleted();
                },
                error =>
                {
                    if (error is KeyNotFoundException)
                    {
                        // Each call here starts its own fetch, whereas Akavache shares one
                        // in-flight fetch per key among concurrent callers.
                        _ = FetchAndInsertAsync(blobCache, key, fetchFunc, absoluteExpiration, result);
                    }
                    else
                    {
                        result.OnError(error);
                    }
                });
            return result;
        }

        private static async Task FetchAndInsertAsync<T>(IBlobCache blobCache, string key, Func<Task<T>> fetchFunc, DateTimeOffset? absoluteExpiration, AsyncSubject<T> result)
        {
            try
            {
                var value = await fetchFunc();
                await blobCache.InsertObject(key, value, absoluteExpiration);
                result.OnNext(value);
                result.OnCompleted();
            }
            catch (Exception ex)
            {
                result.OnError(ex);
            }
        }
    }
}
