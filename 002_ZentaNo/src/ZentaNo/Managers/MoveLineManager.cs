using System.Threading.Tasks;
using ZentaNo.Models;

namespace ZentaNo.Managers
{
    /// <summary>
    /// Keeps the move of a line (address, coverage, products, date, outcome) between the steps of the move-line wizard.
    /// </summary>
    public class MoveLineManager : BaseManager, IMoveLineManager
    {
        MoveLineModel _moveLineModel;

        public Task<MoveLineModel> GetMoveLineModelAsync()
        {
            return Task.FromResult(_moveLineModel);
        }

        public Task SetMoveLineModelAsync(MoveLineModel moveLineModel)
        {
            _moveLineModel = moveLineModel;
            return Task.CompletedTask;
        }

        public Task InvalidateMoveLineAsync()
        {
            _moveLineModel = null;
            return Task.CompletedTask;
        }
    }
}
