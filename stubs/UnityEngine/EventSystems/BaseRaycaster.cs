// Stand-in for Unity's UnityEngine.EventSystems.BaseRaycaster.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Enabling registers it nowhere, unlike Unity's.
	/// </summary>
	public abstract class BaseRaycaster : UIBehaviour
	{
		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

		public abstract Camera eventCamera { get; }

		public virtual int sortOrderPriority
		{
			get { return int.MinValue; }
		}
	}
}
