using Rambo.GlobalMap;
using UnityEngine;

namespace Rambo.Fx
{
    /// <summary>
    /// Holds what a map item effect needs: the view position taken at construction, the prefab id
    /// and the sound key.
    /// </summary>
    public abstract class GlobalMapItemEffect
    {
        /// <summary>
        /// Позиция эффекта
        /// </summary>
        public Vector3 Position { get; private set; }

        /// <summary>
        /// Ид префаба с эффектом
        /// </summary>
        public abstract string PrefabId { get; }

        /// <summary>
        /// Действие на гуи
        /// </summary>
        private readonly System.Action<bool> _guiHandler;
        public string Sound { get; private set; }
        
        protected GlobalMapItemEffect(GlobalMapItemView view, string soundKey)
        {
            Position = view.transform.position;
            // Binds to the view now, so ShowGui fades this view's bubble even if the view moves
            // later.
            _guiHandler = view.SetBubbleVisibleWithFade;
            Sound = soundKey;
        }

        /// <summary>
        /// Показать анимации на гуи
        /// </summary>
        /// <param name="show"></param>
        public void ShowGui(bool show)
        {
            if (_guiHandler != null)
            {
                _guiHandler(show);
            }
        }
    }
}
