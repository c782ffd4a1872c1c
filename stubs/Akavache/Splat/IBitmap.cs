// Stand-in for Splat: IBitmap, a platform-neutral image (the project only holds it, e.g. MenuItemViewModel.Image).
using System;

namespace Splat
{
    public interface IBitmap : IDisposable
    {
    }
}
