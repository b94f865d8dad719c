/*
 * A dropdown that builds one DropdownListItem per string and opens its item container on pointer
 * down. It closes on a second press, a touch outside, disabling or disposal. Opening puts the
 * container back under this object and waits for the end of the frame. It then sizes the container
 * to its layout's preferred height, moves it under TopCanvas and reveals it through CanvasGroup
 * alpha. Hiding detaches the container from TopCanvas and deactivates it. SelectedIndex is the
 * single point where selection changes: it updates the label, each item's highlight and the Select
 * event.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;
using Rambo.Gui.Canvases;
using Rambo.Views.Behaviours;

namespace Rambo.Gui.Controllers.Elements
{
	[AddComponentMenu("UI/Dropdown")]
	[RequireComponent(typeof (Image))]
	[RequireComponent(typeof (EventTrigger))]
	[RequireComponent(typeof(TouchOutsideHandler))]
	public class DropdownList : MonoBehaviour, IDisposable
	{
		[SerializeField] 
		private DropdownListItem _itemPrefab;
		[SerializeField] 
		private Image _back;
		[SerializeField] 
		private Text _text;
		[SerializeField] 
		private Image _arrow;
		[SerializeField] 
		private VerticalLayoutGroup _container;
		[SerializeField] 
		private Vector2 _dropUpwardsPadding;

		/// <summary>
		/// Built in Init in the same order as _data, so an item's index in this list is also its
		/// index into _data.
		/// </summary>
		private readonly List<DropdownListItem> _items = new List<DropdownListItem>();
		private List<string> _data;

		/// <summary>
		/// -1 means nothing is selected, and in that case Selected returns null.
		/// </summary>
		private int _selectedIndex = -1;

		private CanvasGroup _containerCanvasGroup;
		/// <summary>
		/// The container's anchored position from Awake. Restoring from this stored value, rather
		/// than the current position, keeps repeated Init calls from adding the upward padding more
		/// than once.
		/// </summary>
		private Vector2? _containerPosition;
		private bool _enabled = true;
		private bool _dropUpwards = false;

		private TouchOutsideHandler _touchOutsideHandler;

		public event Action<int> Select;

		private void Awake()
		{
			EventTrigger eventTrigger = GetComponent<EventTrigger>();
			EventTrigger.TriggerEvent click = new EventTrigger.TriggerEvent();
			click.AddListener(OnClicked);
			// Replaces any existing trigger entries with a single PointerDown entry, so the list
			// toggles on press rather than on release.
			eventTrigger.delegates = new List<EventTrigger.Entry>
			{
				new EventTrigger.Entry
				{
					eventID = EventTriggerType.PointerDown,
					callback = click
				}
			};
			_containerCanvasGroup = _container.gameObject.GetComponent<CanvasGroup>();
			if(_containerCanvasGroup == null){
				_containerCanvasGroup = _container.gameObject.AddComponent <CanvasGroup>();
			}
			// The container starts transparent and only becomes visible after OnFrameEnded has
			// sized it.
			_containerCanvasGroup.alpha = 0.0f;
			if(!_containerPosition.HasValue){
				_containerPosition = ((RectTransform)_container.transform).anchoredPosition;
			}

			_touchOutsideHandler = GetComponent<TouchOutsideHandler>();
			_touchOutsideHandler.AddHost(this.gameObject);
			// The container is registered separately because, while open, it is reparented under
			// TopCanvas and is no longer a child of this object.
			_touchOutsideHandler.AddHost(_container.gameObject);
			_touchOutsideHandler.OnPointerDown += OnTouchOutside;
		}

		public void Init(List<string> data, int selectedIndex = -1, bool dropUpwards = false)
		{
			_dropUpwards = dropUpwards;
			_data = data;

			if(_itemPrefab == null)
			{
				Debug.LogError("Item prefab is not defined");
				// Returning here leaves _data replaced while the old items stay in place.
				return;
			}

			if(_dropUpwards){
				RectTransform rect = (RectTransform)_container.transform;
				if(!_containerPosition.HasValue){
					_containerPosition = rect.anchoredPosition + _dropUpwardsPadding;
				}
				rect.anchoredPosition = (Vector2)_containerPosition + _dropUpwardsPadding;
			}

			Clear();
			foreach (string item in _data)
			{
				DropdownListItem dropdownListItem = _itemPrefab.gameObject.InstantiateInParent<DropdownListItem>(_container.transform, false);
				dropdownListItem.Text = item;
				// Each pass gets its own copy of the index, so the third item's click delegate
				// always passes 2.
				int index = _items.Count;
				dropdownListItem.Select(index == selectedIndex);
				dropdownListItem.Click += delegate
				{
					OnItemSelected(index);
				};
				_items.Add(dropdownListItem);
			}
			// Equal to the current index means only a text refresh and no Select event; a first
			// Init with -1 leaves the label untouched.
			if (selectedIndex == _selectedIndex && selectedIndex >= 0)
				_text.text = Selected;
			// The setter ignores an unchanged value, so the Select event fires only on a real
			// change.
			SelectedIndex = selectedIndex;
		}

		private void OnClicked(BaseEventData pointerData)
		{
			if (!_enabled)
				return;
			if(TryHideDropdownList())
				return;
			RectTransform rect = (RectTransform)_container.transform;
			// After hiding, the container's parent is null, so it is put back under this object at
			// the stored position before it is activated.
			if(rect.parent != transform){
				rect.SetParent(transform);
				rect.anchoredPosition = _containerPosition.GetValueOrDefault();
			}
			_container.gameObject.SetActive(true);
			_containerCanvasGroup.alpha = 0.0f;
			StartCoroutine(OnFrameEnded());
		}

		private IEnumerator OnFrameEnded(){

			// Waiting until the end of the frame lets the layout group compute preferredHeight for
			// the freshly activated items.
			yield return new WaitForEndOfFrame();
			float height = _container.preferredHeight;
			RectTransform rectTransform = (RectTransform)_container.transform;
			rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
			if(_dropUpwards){
				// Example: with a height of 120 and y at 30, the container moves to y 150, so it
				// opens above the button.
				rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y + height);
			}

			if(rectTransform.parent != TopCanvas.Instance.transform){
				// SetParent with one argument keeps the world position, so the list stays where it
				// was placed while it renders on top.
				rectTransform.SetParent(TopCanvas.Instance.transform);
			}
			// The arrow is flipped vertically while the list is open, and HideDropdownList resets
			// it.
			_arrow.transform.localScale = new Vector3(1.0f, -1.0f, 1.0f);
			_containerCanvasGroup.alpha = 1.0f;
		}

		private void OnItemSelected(int index)
		{
			SelectedIndex = index;
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set
			{
				// Out-of-range values are accepted; Selected then gives null, and so does the
				// label.
				if (value == _selectedIndex)
					return;

				_selectedIndex = value;
				_text.text = Selected;

				for (int i = 0; i < _items.Count; i++)
					_items[i].Select(i == _selectedIndex);

				if (Select != null)
					Select(_selectedIndex);
			}
		}

		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				if (!_enabled) 
					HideDropdownList();
				
				_arrow.gameObject.SetActive(_enabled);
				_text.color = new Color(_text.color.r, _text.color.g, _text.color.b, _enabled ? 1.0f : 0.5f);
				_back.color = new Color(_back.color.r, _back.color.g, _back.color.b, _enabled ? 1.0f : 0.5f);
			}
		}

		public string Selected
		{
			get
			{
				// Reading this needs _data, so Init must have run first.
				if (SelectedIndex >= 0 && SelectedIndex < _data.Count)
					return _data[SelectedIndex];
				return null;
			}
		}

		public void Clear()
		{
			foreach (DropdownListItem item in _items)
				Destroy(item.gameObject);
			_items.Clear();
		}

		public void Dispose()
		{
			Select = null;
			if (_container != null && _container.gameObject != null)
			{
				// The container is destroyed directly because, while open, it may live under
				// TopCanvas rather than under this object.
				Destroy(_container.gameObject);
				_container = null;
			}

			if(_touchOutsideHandler != null)
			{
				_touchOutsideHandler.OnPointerDown -= OnTouchOutside;
			}
			_containerCanvasGroup = null;
		}

		private void OnDestroy()
		{
			Dispose();
		}

		private void OnDisable()
		{
			HideDropdownList();
		}

		private void OnTouchOutside(GameObject go)
		{
			TryHideDropdownList();
		}

		public bool TryHideDropdownList()
		{
			if (!_container.gameObject.activeInHierarchy)
				return false;
			HideDropdownList();
			return true;
		}

		private void HideDropdownList()
		{
			if(_container == null || _arrow == null)
				return;
			if(_container.gameObject.activeInHierarchy){
				RectTransform rect = (RectTransform)_container.transform;
				// The container is detached only when it sits under TopCanvas; SetParent(null)
				// moves it to the scene root.
				if(rect.parent == TopCanvas.Instance.gameObject.transform){
					rect.SetParent(null);
				}
				_container.gameObject.SetActive(false);
			}
			_arrow.transform.localScale = Vector3.one;
		}
	}
}
