/*
 * Contract for the visual side of a map item. Init binds the view to its IMapItemModel along with
 * a tick scheduler, data center, GUI manager, a swappable flag and a damage-state proxy. The view
 * raises events when it stops moving, its coords change, it finishes initialising or it is
 * selected. It also offers selection, boost effect, levitation and Destroy calls.
 */
using System;
using Elravan.Common;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Models;
using UnityEngine;
using Assets.Scripts.Rambo.Views;


namespace Rambo.Views.Common
{
	public interface IMapItemView
	{
		event Action StopMoving;
		event Action<Vector3> CoordsChanged;
		event Action<IMapItemView> MapObjectInited;
		event Action<IMapItemView> ObjectSelected;

        void Init(IMapItemModel model, ITickScheduler tickScheduler, DataCenter dataCenter, GuiManager guiManager, bool swappable, IDamageStateProxy damageProxy);

		bool Loaded {  get;  }

		void SetSelected();
		void AddBoostedEffect (int[] stats);
		void RemoveBoostedEffect ();

		//PROPERTIES
		int Size { get; }
		int ItemId{ get; } 
		bool IsBuilding { get; }
		string SlotId { get; }
		Vector3 Coords { get; }
		Vector2 CurrentPosition { get; set; }

		void Destroy();

	    IMapItemModel Model { get; }
	    /// <summary>
	    /// The lowercase transform matches the member Unity's Component exposes, so a MonoBehaviour
	    /// implementer satisfies it with its own transform.
	    /// </summary>
	    Transform transform { get; }

        void StartLevitation();
		void StopLevitation();
		ViewData ViewData { get; }
	}
}
