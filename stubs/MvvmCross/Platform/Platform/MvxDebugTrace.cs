// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Platform): the default trace, which writes warnings and errors
// to standard error and drops diagnostics.
using System;

namespace MvvmCross.Platform.Platform
{
    /// <summary>
    /// MvvmCross's default trace writes every level, diagnostics included, to the debug output
    /// rather than standard error.
    /// </summary>
    public class MvxDebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
            if (level != MvxTraceLevel.Diagnostic)
            {
                Write(level, tag, message());
            }
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            if (level != MvxTraceLevel.Diagnostic)
            {
                Write(level, tag, message);
            }
        }

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            if (level != MvxTraceLevel.Diagnostic)
            {
                Write(level, tag, args == null || args.Length == 0 ? message : string.Format(message, args));
            }
        }

        private static void Write(MvxTraceLevel level, string tag, string message)
        {
            Console.Error.WriteLine("{0} {1}: {2}", tag, level, message);
        }
    }
}
