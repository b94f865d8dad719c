using UnityEngine;
using UnityEngine.UI;

namespace Rambo.GlobalMap
{
	/// <summary>
	/// The label under a clan member's boat in the clan war: name, order number and the count of
	/// attacks (left for own members, won for enemies), in the colours of the member's side.
	/// </summary>
	public class ClanMemberInfoBubble : MonoBehaviour
	{
		[SerializeField]
		private Text _titleText;
		[SerializeField]
		private Text _numberText;
		[SerializeField]
		private Text _attackCountText;
		[SerializeField]
		private GameObject _enemyBack;
		[SerializeField]
		private GameObject _ownBack;
		[SerializeField]
		private CanvasGroup _canvasGroup;

		public void Init(string title, int number, int attackCount, bool isEnemy)
		{
			_titleText.text = title;
			_numberText.text = number.ToString();
			_attackCountText.text = attackCount.ToString();
			_enemyBack.SetActive(isEnemy);
			_ownBack.SetActive(!isEnemy);
		}

		public void UpdateOpacity(float opacity)
		{
			_canvasGroup.alpha = opacity;
		}
	}
}
