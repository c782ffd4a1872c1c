// Stand-in for Akavache: BitmapImageMixin.LoadImageFromUrl, an image downloaded once and then served from the cache.
// The image is not decoded: the bitmap holds the downloaded bytes.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Splat;

namespace Akavache
{
    public static class BitmapImageMixin
    {
        private static readonly HttpClient _httpClient = new HttpClient();

        /// <summary>
        /// Takes only the URL, unlike Akavache, whose LoadImageFromUrl also takes fetchAlways, a
        /// desired size and an expiry; so here a cached image is always reused and is stored
        /// without expiry.
        /// </summary>
        public static AsyncSubject<IBitmap> LoadImageFromUrl(this IBlobCache blobCache, string url)
        {
            var result = new AsyncSubject<IBitmap>();
            blobCache.Get(url).Subscribe(
                data => Complete(result, data),
                error =>
                {
                    if (error is KeyNotFoundException)
                    {
                        _ = DownloadAsync(blobCache, url, result);
                    }
                    else
                    {
                        result.OnError(error);
                    }
                });
            return result;
        }

        private static async Task DownloadAsync(IBlobCache blobCache, string url, AsyncSubject<IBitmap> result)
        {
            try
            {
                var data = await _httpClient.GetByteArrayAsync(url);
                if (data.Length == 0)
                {
                    throw new InvalidOperationException($"The image at '{url}' is empty.");
                }
                await blobCache.Insert(url, data);
                Complete(result, data);
            }
            catch (Exception ex)
            {
                result.OnError(ex);
            }
        }

        private static void Complete(AsyncSubject<IBitmap> result, byte[] data)
        {
            result.OnNext(new BytesBitmap(data));
            result.OnCompleted();
        }

        private sealed class BytesBitmap : IBitmap
        {
            private byte[] _data;

            public BytesBitmap(byte[] data)
            {
                _data = data;
            }

            public void Dispose()
            {
                _data = null;
            }
        }
    }
}
