// Stand-in for Mono.Android's Android.Runtime.ResourceIdManager: the app's generated Resource class calls
// UpdateIdValues from its static constructors. Ids need no updating here; the call names the app's assembly to the
// resource table when the host has not.
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateIdValues() => Android.Content.Res.ResourceTable.SuggestAppAssembly(Assembly.GetCallingAssembly());
    }
}
