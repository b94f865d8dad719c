// Stand-in for Unity's UnityEngine.EventSystems.BaseInputModule.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	[RequireComponent(typeof(EventSystem))]
	public abstract class BaseInputModule : UIBehaviour
	{
		[System.NonSerialized]
		protected List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();

		protected EventSystem eventSystem
		{
			get { return GetComponent<EventSystem>(); }
		}

		public abstract void Process();

		public virtual bool IsModuleSupported()
		{
			return true;
		}

		public virtual void ActivateModule()
		{
		}

		public virtual void DeactivateModule()
		{
		}

		public virtual void UpdateModule()
		{
		}

		protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
		{
			foreach (RaycastResult candidate in candidates)
			{
				if (candidate.gameObject != null)
				{
					return candidate;
				}
			}
			return new RaycastResult();
		}

		/// <summary>Sends exit to the object the pointer left and enter to the one it is now over.</summary>
		protected void HandlePointerExitAndEnter(PointerEventData currentPointerData, GameObject newEnterTarget)
		{
			if (currentPointerData.pointerEnter == newEnterTarget)
			{
				return;
			}
			// Only these two objects get exit and enter, and hovered holds just one, unlike Unity,
			// which also walks each parent up to the common ancestor.
			ExecuteEvents.Execute(currentPointerData.pointerEnter, currentPointerData, ExecuteEvents.pointerExitHandler);
			currentPointerData.hovered.Clear();
			currentPointerData.pointerEnter = newEnterTarget;
			if (newEnterTarget != null)
			{
				currentPointerData.hovered.Add(newEnterTarget);
				ExecuteEvents.Execute(newEnterTarget, currentPointerData, ExecuteEvents.pointerEnterHandler);
			}
		}
	}
}
