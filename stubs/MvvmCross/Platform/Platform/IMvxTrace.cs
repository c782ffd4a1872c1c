// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Platform): the trace sink that Mvx.Trace/Warning/Error write to.
using System;

namespace MvvmCross.Platform.Platform
{
    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, Func<string> message);

        void Trace(MvxTraceLevel level, string tag, string message);

        void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
    }
}
