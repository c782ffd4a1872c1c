// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Exceptions): thrown when the IoC container cannot resolve or construct a type.
using System;

namespace MvvmCross.Platform.Exceptions
{
    public class MvxIoCResolveException : MvxException
    {
        public MvxIoCResolveException(string messageFormat, params object[] args) : base(messageFormat, args)
        {
        }

        public MvxIoCResolveException(Exception innerException, string messageFormat, params object[] args)
            : base(innerException, messageFormat, args)
        {
        }
    }
}
