using Rambo.Utils;
using UnityEngine;

namespace Rambo
{
    /// <summary>
    /// The first scene's starting behaviour, on its "Core" object. Once every object of the scene
    /// is awake it starts the logger and the game on the scene's world map and FPS meter; a reload
    /// loads the scene again and so starts over here. Coming back from the background resumes the
    /// music.
    /// </summary>
    public class Core : MonoBehaviour
    {
        /// <summary>
        /// Set while a full-screen video ad is on screen (the ad providers set and clear it).
        /// </summary>
        public static bool ReloadDisabled { get; set; }

        [SerializeField]
        private GameObject _globalMap;

        [SerializeField]
        private FpsMeter _fpsMeter;

        private void Start()
        {
            GameStateManager.InitLogger();
            GameStateManager.InitGame(_globalMap, _fpsMeter);
        }

        private void OnApplicationPause(bool paused)
        {
            if (!paused)
            {
                GameStateManager.Resume();
            }
        }
    }
}
