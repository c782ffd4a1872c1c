// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Platform): the level of a trace message.
namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error
    }
}
