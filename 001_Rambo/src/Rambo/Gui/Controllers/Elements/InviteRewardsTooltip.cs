/*
 * Positions and shows the invite tooltip. TooltipRepositioner remembers the tail's starting
 * position. On each Reposition it finds the lowest corner of the given rect in canvas space. If
 * that corner is below zero, it shifts the rect up by that much and moves the tail down by the
 * same amount from its saved position. The tooltip is parked at x 10000 while hidden and returns
 * to x 0 when shown.
 */
using System;
using Rambo.Common;
using Rambo.Social;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
	public class TooltipRepositioner
	{
		private RectTransform _tail;
		private UnityEngine.Vector3 _tailPos;
	
		public void Init(RectTransform tail)
		{
			_tail = tail;
			if (_tail != null)
			{
				// Saved once, so repeated repositioning is always measured from the original tail
				// position.
				_tailPos = (Vector3)_tail.anchoredPosition;
			}
		}
	
		public void Reposition(Transform transform)
		{
			RectTransform rectTransform = (RectTransform)transform;
			var screenCorners = new Vector3[4];
			rectTransform.GetWorldCorners(screenCorners);
	
			// A starting minimum above any expected corner height.
			float offset = 10000; 
			
			foreach (var point in screenCorners)
			{
				Vector2 uiPos = CameraManager.Instance.GetCanvasPosition(CameraManager.Instance.UiCamera, point);
				float y = uiPos.y;
				if (offset > y)
				{
					offset = y;
				}
			}
	
			// A lowest corner at or above zero needs no shift; a corner at -40 moves the rect up
			// by 40 and sets the tail 40 below its saved y.
			if (offset >= 0)
			{
				return;
			}
	
			rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y - offset);
			if (_tail != null)
			{
				_tail.anchoredPosition = new Vector2(_tailPos.x, _tailPos.y + offset);
			}
		}
	}
	
	public class InviteRewardsTooltip : MonoBehaviour, IDisposable
	{
		[SerializeField]
		private RectTransform _tail;
		[SerializeField]
		private FacebookButton _button;
	
		private readonly TooltipRepositioner _repositioner = new TooltipRepositioner();
		
		public void Init(SharedLogic.ISharedLogic logic, GuiManager guiManager)
		{
			_button.InitInvite(logic, new Social.SocialButtonClickHandlers.FacebookInviteHandler(logic, guiManager));
			_repositioner.Init(_tail);
		}
	
		public void Dispose()
		{
			_button.Dispose();
		}
		
		public void Show(Transform dockTo)
		{
			RectTransform rectTransform = (RectTransform)transform;
			rectTransform.anchoredPosition = new Vector2(0, rectTransform.anchoredPosition.y);
			// The first child is repositioned, not the tooltip root.
			_repositioner.Reposition(transform.GetChild(0));
			gameObject.SetActive(true);
		}
	
		public void Hide()
		{
			RectTransform rectTransform = (RectTransform) transform;
			rectTransform.anchoredPosition = new Vector2(10000, rectTransform.anchoredPosition.y);
	
			gameObject.SetActive(false);
		}
	}
}
