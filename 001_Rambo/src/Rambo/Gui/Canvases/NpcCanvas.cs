using System.Collections.Generic;

namespace Rambo.Gui.Canvases
{
    /// <summary>
    /// A canvas of a tutorial character; several may be shown at once.
    /// </summary>
    public class NpcCanvas : CanvasBase<NpcCanvas>
    {
        private static readonly List<NpcCanvas> _active = new List<NpcCanvas>();

        /// <summary>
        /// The NPC canvases now enabled, as a new list.
        /// </summary>
        public static List<NpcCanvas> GetActiveInstances()
        {
            return new List<NpcCanvas>(_active);
        }

        private void OnEnable()
        {
            _active.Add(this);
        }

        private void OnDisable()
        {
            _active.Remove(this);
        }
    }
}
