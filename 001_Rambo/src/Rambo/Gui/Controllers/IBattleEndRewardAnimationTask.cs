using Elravan.Common;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// A reward reveal that runs as a task, so several can be queued and shown one after another.
    /// </summary>
    public interface IBattleEndRewardAnimationTask : ITask<IBattleEndRewardAnimationTask>
    {
    }
}
