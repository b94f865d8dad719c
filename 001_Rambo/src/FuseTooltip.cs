/*
 * Shows a tooltip over an owner object in one of several layouts, with a main text and an optional
 * second line, and hides it on its button or on a touch outside it. Start attaches an
 * outside-touch handler whose callback raises OnOutsideClick before hiding. Show stores the
 * callback that OnButtonClicked runs before hiding.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Rambo.Views.Behaviours;

public class FuseTooltip : MonoBehaviour
{
	#region Fields
	[SerializeField]
	private GameObject[] Layouts;
	[SerializeField]
	private Text[] LayoutMainTexts;
	[SerializeField]
	private Text LayoutAdditionalText;
	[SerializeField]
	private GameObject Border;
	private Action _buttonAction;
	private TouchOutsideHandler _touchOutsideHandler;
	private Action _onOutsideClick;

	#region Events
	public event Action OnOutsideClick
	{
		add { _onOutsideClick += value; }
		remove { _onOutsideClick -= value; }
	}
	#endregion

	#region Properties
	public GameObject Owner
	{
		get;
		private set;
	}
	#endregion
	#endregion

	#region MonoBehaviour Methods
	private void Start()
	{
		_touchOutsideHandler = gameObject.AddComponent<TouchOutsideHandler>();
		_touchOutsideHandler.OnPointerDown += OnPointerOutside;
		_touchOutsideHandler.AddHost(gameObject);
	}
	#endregion

	#region Methods
	private void OnPointerOutside(GameObject obj)
	{
		if (_onOutsideClick != null)
			_onOutsideClick();

		Hide();
	}
	/// <summary>
	/// activeLayout indexes both Layouts and LayoutMainTexts. texts needs at least one entry, and a
	/// second entry turns on the border and the additional text.
	/// </summary>
	public void Show(int activeLayout, string[] texts, GameObject owner, Action ButtonAction = null)
	{
		_buttonAction = ButtonAction;
		Owner = owner;
		gameObject.SetActive(true);
		for (int index = 0; index < Layouts.Length; index++)
		{
			Layouts[index].SetActive(index == activeLayout);
		}
		LayoutMainTexts[activeLayout].text = texts[0];
		Border.gameObject.SetActive(texts.Length > 1);
		LayoutAdditionalText.gameObject.SetActive(texts.Length > 1);
		if (texts.Length > 1)
			LayoutAdditionalText.text = texts[1];
		// Moves the tooltip to the owner's position each time it is shown.
		transform.position = Owner.transform.position;
	}
	public void OnButtonClicked()
	{
		if (_buttonAction != null)
		{
			_buttonAction();
		}
		Hide();
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	private void OnDestroy()
	{
		_touchOutsideHandler.RemoveHost(gameObject);
		_touchOutsideHandler.OnPointerOutsideClick -= OnPointerOutside;
	}
	#endregion
}
