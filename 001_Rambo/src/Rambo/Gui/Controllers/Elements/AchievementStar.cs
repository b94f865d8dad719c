/*
 * Lights the star sections of an achievement, either the first goldSections of them or all of them
 * once the achievement is complete.
 */
using Rambo.Social;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class AchievementStar : MonoBehaviour
    {
        [SerializeField] Image[] _levels;

        public void Init(int goldSections)
        {
            // With 3 sections and goldSections 2, indexes 0 and 1 are shown and index 2 is hidden.
            for (var i = 0; i < _levels.Length; i++)
            {
                _levels[i].gameObject.SetActive(i < goldSections);
            }
        }

        public void SetComplete()
        {
            foreach (var level in _levels)
            {
                level.gameObject.SetActive(true);
            }
        }
    }
}
