/*
 * Forwards a cell's price and popup requests to the CellMenuManager assigned in the inspector and
 * adds no logic of its own. ShowPopup hands back the newly created popup so the caller can fill
 * it.
 */
using UnityEngine;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;

namespace Rambo.GlobalMap
{
	public class CellView : MonoBehaviour
	{
		[SerializeField]
		private CellMenuManager _menuManager;

		public void ShowPrice(PlayerResources price, bool isEnough)
		{
			_menuManager.ShowCellPrice(price, isEnough);
		}

		public void FadePrice(float opacity)
		{
			_menuManager.FadeCellPrice(opacity);
		}
		
		public void HidePrice()
		{
			_menuManager.HideCellPrice();
		}

		public CellPopup ShowPopup()
		{
			return _menuManager.GetPopup();
		}

		public void HidePopup()
		{
			_menuManager.HidePopup();
		}

	}
}
