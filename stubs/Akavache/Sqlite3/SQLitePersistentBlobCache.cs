// Stand-in for Akavache.Sqlite3: SQLitePersistentBlobCache, the type behind BlobCache.LocalMachine.
// There is no SQLite file here: its blobs live in memory for the life of the process.
namespace Akavache.Sqlite3
{
    public class SQLitePersistentBlobCache : InMemoryBlobCache
    {
        /// <summary>
        /// Akavache's constructor is public and takes a database file path.
        /// </summary>
        internal SQLitePersistentBlobCache()
        {
        }
    }
}
