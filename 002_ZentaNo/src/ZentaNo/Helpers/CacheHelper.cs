using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;

namespace ZentaNo.Helpers
{
	public static class CacheHelper
	{
		/// <summary>
		/// Drops what the app cached for the user (on logout and at the start).
		/// </summary>
		public static async Task ClearCacheAsync()
		{
			await BlobCache.InMemory.InvalidateAll();
			await BlobCache.LocalMachine.InvalidateAll();
		}
	}
}
