// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Exceptions): the exception MvvmCross throws for its own failures.
using System;

namespace MvvmCross.Platform.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException(string message) : base(message)
        {
        }

        public MvxException(string messageFormat, params object[] args) : base(string.Format(messageFormat, args))
        {
        }

        public MvxException(Exception innerException, string messageFormat, params object[] args)
            : base(string.Format(messageFormat, args), innerException)
        {
        }
    }
}
