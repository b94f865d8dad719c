/*
 * Shows one fuse ingredient: Init stores the entry and the select callback, writes an
 * "available/required" count colored by whether enough are owned, and starts an asynchronous icon
 * load. A click hands this element back through the callback, and OnDestroy disposes the loader.
 */
using System;
using Elravan.Resources;
using Elravan.Social;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Rambo.Gui.Controllers.Elements
{
	public class BoostHeroDialogFuseElement : MonoBehaviour
	{
		[SerializeField] private Image _consumableImage;

		[SerializeField]
		private Text _levelText;

		[SerializeField]
		private Color[] _countColors;

		Elravan.Common.Resources.IResource<Sprite> _iconLoader;

		Action<BoostHeroDialogFuseElement> _selectAction;
		public BoostHeroDialog.FuseEntry Data { get; private set; }

		internal void Init(Rambo.DataCenter dataCenter, BoostHeroDialog.FuseEntry data,
			Action<BoostHeroDialogFuseElement> selectAction)
		{
			Data = data;
			_selectAction = selectAction;

			_levelText.text = data.AvailableCount + "/" + data.RequairedCount;
			// The color is _countColors[1] when enough are available (3/2) and _countColors[0]
			// otherwise (1/2), so the array needs at least two entries.
			_levelText.color = data.AvailableCount >= data.RequairedCount ?_countColors[1] : _countColors[0];

			_iconLoader = ResourceStorage.Instance.Get<Sprite>(data.IconId);
			_iconLoader.GetAsset(OnIconLoaded);
		}

		void OnIconLoaded(Sprite sprite)
		{
			_consumableImage.sprite = sprite;
			_consumableImage.SetNativeSize();
		}

		public void OnSelectClick()
		{
			// The element itself is passed so the receiver can read its Data.
			_selectAction(this);
		}

		void OnDestroy()
		{
			if (_iconLoader != null)
			{
				_iconLoader.Dispose();
				_iconLoader = null;
			}
		}
	}
}
