// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: each frame lets its input module process the input, and raycasts for it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		private GameObject _selected;
		private bool _selecting;

		public static EventSystem current { get; set; }

		/// <summary>
		/// Unity's default threshold is 10 pixels.
		/// </summary>
		public int pixelDragThreshold { get; set; } = 5;
		public BaseInputModule currentInputModule { get; private set; }

		public GameObject currentSelectedGameObject
		{
			get { return _selected; }
		}

		/// <summary>Deselects the old object and selects the new one, each told through its handler.</summary>
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (_selecting || selected == _selected)
			{
				return;
			}
			_selecting = true;
			ExecuteEvents.Execute(_selected, pointer, ExecuteEvents.deselectHandler);
			_selected = selected;
			ExecuteEvents.Execute(_selected, pointer, ExecuteEvents.selectHandler);
			_selecting = false;
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			SetSelectedGameObject(selected, new BaseEventData(this));
		}

		/// <summary>The hits of every active raycaster, the topmost first.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			foreach (BaseRaycaster raycaster in FindObjectsOfType<BaseRaycaster>())
			{
				if (raycaster.IsActive())
				{
					raycaster.Raycast(eventData, raycastResults);
				}
			}
			// Only priority, sorting order, depth and distance are compared; Unity first compares
			// camera depth, render order and sorting layer.
			List<RaycastResult> sorted = raycastResults
				.OrderByDescending(r => r.module.sortOrderPriority)
				.ThenByDescending(r => r.sortingOrder)
				.ThenByDescending(r => r.depth)
				.ThenBy(r => r.distance)
				.ToList();
			raycastResults.Clear();
			raycastResults.AddRange(sorted);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			current = this;
		}

		protected override void OnDisable()
		{
			if (current == this)
			{
				current = null;
			}
			base.OnDisable();
		}

		protected virtual void Update()
		{
			if (current != this)
			{
				return;
			}
			BaseInputModule module = GetComponents<BaseInputModule>().FirstOrDefault(m => m.IsActive() && m.IsModuleSupported());
			if (module != currentInputModule)
			{
				if (currentInputModule != null)
				{
					currentInputModule.DeactivateModule();
				}
				currentInputModule = module;
				if (module != null)
				{
					module.ActivateModule();
				}
			}
			// Only the current module gets UpdateModule here; Unity ticks every input module on
			// the object each frame.
			if (currentInputModule != null)
			{
				currentInputModule.UpdateModule();
				currentInputModule.Process();
			}
		}
	}
}
