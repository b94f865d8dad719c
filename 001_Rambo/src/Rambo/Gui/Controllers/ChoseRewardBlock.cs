/*
 * Fills one reward choice block with its title, a button wired to the choice's callback, and one
 * reward item per resource. Each item is cloned from a template prefab, and its icon is looked up
 * by resource type name in _rewardIcons.
 */
using System.Linq;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class ChoseRewardBlock : MonoBehaviour
	{
		[SerializeField]
		private GameObject _rewardItemPrefab;
		[SerializeField]
        private Text _choiceTitle;
        [SerializeField]
        private SpriteMap[] _rewardIcons;
        [SerializeField]
        private Button _button;

		public void SetBlockData(ChooseDialog.ChoiceData data)
		{
            _choiceTitle.text = data.Title;

            // Each call adds another listener, so calling SetBlockData twice runs the callback
            // twice per click.
            _button.onClick.AddListener(() =>
            {
                if (data.Callback != null)
                    data.Callback();
            });

			GameObject rewardItem;
			// Only pairs present in both arrays are shown. For example, three types and two
			// amounts yield two items.
			for (int i = 0; i < Mathf.Min(data.ResourceTypes.Length, data.ResourceAmounts.Length); ++i)
			{
				rewardItem = Instantiate(_rewardItemPrefab) as GameObject;
				// Parenting the clone to the prefab's parent makes it a sibling of the template in
				// the same container.
				rewardItem.transform.parent = _rewardItemPrefab.transform.parent;

				// If no entry's name matches the resource type, FirstOrDefault yields null and the
				// image gets no sprite.
				rewardItem.GetComponentInChildren<Image>().sprite = _rewardIcons.Where(r => r.name == data.ResourceTypes[i]).Select(r=>r.sprite).FirstOrDefault();
                rewardItem.GetComponentInChildren<Text>().text = data.ResourceAmounts[i].ToString();
            }
		}

        [System.Serializable]
        class SpriteMap
        {
            public string name = string.Empty;
            public Sprite sprite;
        }
	}
}
