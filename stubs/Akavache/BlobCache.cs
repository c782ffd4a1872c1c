// Stand-in for Akavache: BlobCache, the static entry point to the application's caches.
// LocalMachine (persistent in Akavache) is kept in memory for the life of the process here.
using Akavache.Sqlite3;

namespace Akavache
{
    public static class BlobCache
    {
        private static readonly IBlobCache _inMemory = new InMemoryBlobCache();
        private static readonly IBlobCache _localMachine = new SQLitePersistentBlobCache();

        public static string ApplicationName { get; set; }

        public static IBlobCache InMemory => _inMemory;

        /// <summary>
        /// ApplicationName is only stored here, whereas Akavache builds cache paths from it.
        /// </summary>
        public static IBlobCache LocalMachine => _localMachine;
    }
}
