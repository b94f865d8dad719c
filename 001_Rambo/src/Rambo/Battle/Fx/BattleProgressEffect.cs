using UnityEngine;

namespace Rambo.Battle.Fx
{
    /// <summary>
    /// Progress indicator of a timed battle effect: the bar's length follows the time left (1 full, 0 empty).
    /// </summary>
    public class BattleProgressEffect : MonoBehaviour
    {
        [SerializeField]
        private Transform _bar;

        public float Progress { get; private set; }

        public void SetProgress(float progress)
        {
            Progress = Mathf.Clamp01(progress);
            if (_bar != null)
            {
                var scale = _bar.localScale;
                scale.x = Progress;
                _bar.localScale = scale;
            }
        }
    }
}
