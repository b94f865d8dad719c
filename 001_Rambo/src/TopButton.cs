using System;
using Rambo.Gui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A world/regional switch button of the rating lists: a tap selects it (raising Select), and
/// its selected and deselected views follow Selected.
/// </summary>
public class TopButton : MonoBehaviour, ISelectable, IPointerClickHandler
{
	[SerializeField] private Text _text;
	[SerializeField] private GameObject _selectedView;
	[SerializeField] private GameObject _deselectedView;

	private bool _selected;

	public event Action<ISelectable> Select;

	public bool Selected
	{
		get { return _selected; }
		set
		{
			_selected = value;
			_selectedView.SetActive(value);
			_deselectedView.SetActive(!value);
		}
	}

	public void SetText(string text)
	{
		_text.text = text;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Selected = true;
		if (Select != null)
		{
			Select(this);
		}
	}
}
