// Stand-in for MvvmCross 4.x (MvvmCross.Binding): binding problems (a target property that does not exist, a
// converter that throws, ...) are written to standard error, whatever trace the app installed, so that a missing
// binding can be seen.
using System;

namespace MvvmCross.Binding
{
    internal static class MvxBindingLog
    {
        public static void Error(string format, params object[] args)
        {
            Console.Error.WriteLine("MvxBind Error: " + (args.Length == 0 ? format : string.Format(format, args)));
        }
    }
}
