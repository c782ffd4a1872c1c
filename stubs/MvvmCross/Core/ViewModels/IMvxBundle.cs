// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): string key/value data passed to and saved from view models.
using System;
using System.Collections.Generic;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }

        object Read(Type type);
    }
}
