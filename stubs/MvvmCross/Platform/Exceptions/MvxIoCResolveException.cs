// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Exceptions): thrown when the IoC container cannot resolve or construct a type.

namespace MvvmCross.Platform.Exceptions
{
    public class MvxIoCResolveException : MvxException
    {
        public MvxIoCResolveException(string messageFormat, params object[] args) : base(messageFormat, args)
        {
        }
    }
}
