using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ZentaNo.Utils
{
    /// <summary>
    /// Reads the files embedded in an assembly as manifest resources.
    /// </summary>
    public static class EmbeddedFilesUtility
    {
        public const string MENU_ITEMS_FILENAME = "CreateMenuItems.json";

        /// <summary>
        /// The names of the files embedded in the assembly.
        /// </summary>
        public static IEnumerable<string> GetEmbeddedFilesBlocking(Assembly assembly)
        {
            return assembly.GetManifestResourceNames();
        }

        /// <summary>
        /// The text of the embedded file whose name is or ends with fileName, or null when there is none.
        /// </summary>
        public static string GetEmbeddedFileBlocking(Assembly assembly, string fileName)
        {
            // Manifest names usually carry a namespace and folder prefix, so a suffix after a dot
            // also matches. If several names match, the first one listed wins.
            var name = assembly.GetManifestResourceNames().FirstOrDefault(n => n == fileName || n.EndsWith("." + fileName));
            if (name == null)
                return null;

            // The name comes from the assembly's own list, so the stream is opened for a resource
            // that exists.
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
