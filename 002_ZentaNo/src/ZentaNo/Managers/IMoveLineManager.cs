/*
 * Holds a MoveLineModel through get, set and invalidate calls, none of which takes a viewName.
 */
using System.Threading.Tasks;
using ZentaNo.Models;

namespace ZentaNo.Managers
{
    public interface IMoveLineManager
    {
        Task<MoveLineModel> GetMoveLineModelAsync();
        Task SetMoveLineModelAsync(MoveLineModel moveLineModel);
        Task InvalidateMoveLineAsync();
    }
}
