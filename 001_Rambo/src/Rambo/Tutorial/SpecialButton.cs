using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rambo.Tutorial
{
	/// <summary>
	/// A button the tutorial can find by TutorialName: it registers itself with ButtonsController
	/// for its whole life, and runs the tutorial's before-click listeners ahead of its own click.
	/// </summary>
	[AddComponentMenu("UI/SpecialButton")]
	public class SpecialButton : Button
	{
		[SerializeField]
		private string _tutorialName = string.Empty;

		private Action _beforeClick;

		/// <summary>
		/// Naming a live button registers it again, so setups waiting for the name reach it.
		/// </summary>
		public string TutorialName
		{
			get { return _tutorialName ?? string.Empty; }
			set
			{
				_tutorialName = value;
				ButtonsController.Instance.RegisterButton(this);
			}
		}

		/// <summary>
		/// Names the button for the tutorial, as setting TutorialName does.
		/// </summary>
		public void SetButtonName(string buttonName)
		{
			TutorialName = buttonName;
		}

		protected override void Awake()
		{
			base.Awake();
			ButtonsController.Instance.RegisterButton(this);
		}

		protected override void OnDestroy()
		{
			ButtonsController.Instance.UnregisterButton(this);
			base.OnDestroy();
		}

		public void AddBeforeClickListner(Action listener)
		{
			_beforeClick += listener;
		}

		public void RemoveBeforeClickListner(Action listener)
		{
			_beforeClick -= listener;
		}

		public override void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable() && _beforeClick != null)
			{
				_beforeClick();
			}
			base.OnPointerClick(eventData);
		}
	}
}
