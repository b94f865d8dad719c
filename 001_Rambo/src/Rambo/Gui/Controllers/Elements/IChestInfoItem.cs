/*
 * A UI item describing one chest entry. Init takes shared logic, the GuiManager, a def id and
 * extra arguments. Blackout takes a float level, EnableButton toggles its button, and Rect and
 * LayoutElement expose its layout.
 */
using Rambo.Gui;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public interface IChestInfoItem
	{
		RectTransform Rect
		{
			get;
		}

		void Init(ISharedLogic sharedLogic, GuiManager guiManager, string defId, params object[] args);

		void Blackout(float blackout);

		void EnableButton(bool enable);

		LayoutElement LayoutElement
		{
			get;
		}
	}
}
