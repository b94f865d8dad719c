/*
 * Fills a quest reward panel by adding one resource tile per entry of a reward collection; each
 * tile shows the sprite looked up for that resource key and the amount as text.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.Rambo.Gui.Controllers.Elements
{
    public class QuestRewardElement : MonoBehaviour
    {
        [SerializeField]
        Text _description;

        [SerializeField]
        GameObject _rewardPrefab;

        [SerializeField]
        GameObject _rewardContainer;

        [SerializeField]
        global::Rambo.Gui.Controllers.SpritesMap _sprites;

        public void Init(string text, global::Rambo.Models.PlayerResources reward)
        {
            foreach (var item in reward)
            {
                // Tiles are added under the container and none are removed here, so calling Init
                // twice on one element shows the rewards twice.
                var element = _rewardPrefab.InstantiateInParent<global::Rambo.Gui.Controllers.ResourceElement>(_rewardContainer, false);
                element.Init(_sprites[item.Key], item.Value.ToString());
            }
        }
    }
}
