// Stand-in for MvvmCross 4.x (MvvmCross.Platform.BindingFlags): the portable copy of the reflection flags that
// MvvmCross offered to portable libraries, used with the MvxCrossCoreExtensions reflection helpers.
// The values are those of System.Reflection.BindingFlags.
using System;

namespace MvvmCross.Platform
{
    [Flags]
    public enum BindingFlags
    {
        DeclaredOnly = 2,
        Instance = 4,
        Static = 8,
        Public = 16,
        NonPublic = 32,
    }
}
