namespace Elravan.EventSystems
{
    using UnityEngine;

    /// <summary>
    /// What the game asks of its input module beyond Unity's: the object under the pointer, the
    /// object that gets click-outside events, and a filter on what may be clicked.
    /// </summary>
    public interface IExtendedInputModule
    {
        GameObject GetPointerCurrentRaycastObject();

        /// <summary>
        /// The object that is told when a click lands outside it.
        /// </summary>
        void SetClickedObject(GameObject clickedObject);

        /// <summary>
        /// While set, only objects whose name contains this text (and UI) take clicks; null lifts
        /// the filter.
        /// </summary>
        void SetClickableObject(string name);
    }
}
