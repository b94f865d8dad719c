/*
 * Builds the arrows between perk elements: each AddArrow call instantiates the prefab for the
 * chosen direction under this object. It also sets the shared vertical layout's spacing for that
 * arrow type, so the type of the last arrow added decides the spacing of them all.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Utils;

using elravan.clientapi;
using lanvetor;
using lanvetor.rambo.clanData;
using Rambo.Gui.Data;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
	public class LaboratoryPerksArrows : MonoBehaviour
	{
		public enum ArrowType
		{
			Direct,
			DiagonalUp,
			DiagonalDown
		}

		[SerializeField]
		private GameObject _arrowDirectPrefab;
		[SerializeField]
		private GameObject _arrowDiagonalUp;
		[SerializeField]
		private GameObject _arrowDiagonalDown;
		[SerializeField]
		private VerticalLayoutGroup _verticalLayout;
		[SerializeField]
		private float _spacingForDirect;
		[SerializeField]
		private float _spacingForDiagonal;

		public void AddArrow(ArrowType arrow)
		{
			GameObject arrowPrefab = null;
			if (arrow == ArrowType.Direct)
			{
				arrowPrefab = _arrowDirectPrefab;
				_verticalLayout.spacing = _spacingForDirect;
			}
			else if (arrow == ArrowType.DiagonalDown)
			{
				arrowPrefab = _arrowDiagonalDown;
				_verticalLayout.spacing = _spacingForDiagonal;
			}
			else if (arrow == ArrowType.DiagonalUp)
			{
				arrowPrefab = _arrowDiagonalUp;
				_verticalLayout.spacing = _spacingForDiagonal;
			}

			GameObject newArrow = arrowPrefab.InstantiateInParent(gameObject, false);
			// The new instance gets the prefab's own local scale, whatever InstantiateInParent
			// left it with.
			newArrow.transform.localScale = arrowPrefab.transform.localScale;
		}
	}
}
