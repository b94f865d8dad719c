/*
 * Keeps one MissionElement per mission type in the container, in step with the player's current
 * missions. It routes element events to the tooltip, the task list counter, the end-battle mission
 * marker and the mission continuation calls. Init subscribes to replacement of the whole missions
 * dictionary, and InitMissions subscribes to per-item changes; OnDestroy removes these
 * subscriptions. Collecting a reward from an element opens a chest or hero-part flow, and the
 * mission continues when that flow completes.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;
using Rambo.Common;
using Rambo.Gui;
using Rambo.SharedLogic;
using Rambo.Views.Common;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Fx.Chest;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Utils;

namespace Rambo.Gui.Controllers.Elements
{
public class MissionsMediator : MonoBehaviour
{
	[SerializeField] private GameObject _elementPrefab;
	[SerializeField] private Transform _container;

	[SerializeField] private MissionTooltip _tooltip;
	[SerializeField] private EndBattleMissionElement _missionMarker;

	/// <summary>
	/// Keyed by mission type, so there is at most one element per type, which DestroyElement relies
	/// on.
	/// </summary>
	private readonly Dictionary<string, MissionElement> _elements = new Dictionary<string, MissionElement>();
	private ISharedLogic _logic;
	/// <summary>
	/// Set when any created element's mission is not yet seen, and cleared by MarkSeen.
	/// </summary>
	private bool _hasUnseen;

	private TaskListMediator _taskList;
	private Rambo.Gui.GuiManager _guiManager;
	private Rambo.DataCenter _dataCenter;

	public void Init(Rambo.DataCenter dataCenter, ISharedLogic logic, Rambo.Gui.GuiManager guiManager, TaskListMediator taskList)
	{
		// Init runs only once: a non-null logic reference marks it as done, and OnDestroy uses the
		// same check.
		if (_logic != null)
			return;

		_taskList = taskList;
		_logic = logic;
		_guiManager = guiManager;
		_dataCenter = dataCenter;

		if( _logic.Data.self.missions.currentMissions != null )
		{
			InitMissions( _logic.Data.self.missions.currentMissions );
		}

		// A new missions dictionary triggers a full rebuild through InitMissions.
		_logic.Data.self.missions.currentMissionsChanged += InitMissions;

		_tooltip.Init(dataCenter, logic, guiManager);

		_dataCenter.Missions.MissionContinued += OnMissionContinued;
	}

	public void MarkSeen()
	{
		// The count is refreshed only when something was unseen.
		if( _hasUnseen )
		{
			_hasUnseen = false;
			_taskList.UpdateCount();
		}
	}

	private void OnMissionContinued()
	{
		_guiManager.TryGet<ScreenMain>(mainScreen => mainScreen.CloseInfoPanels());
	}

	/// <summary>
	/// Counts elements whose NeedsAttention is true, so two flagged out of five gives 2.
	/// </summary>
	public int GetCount()
	{
		int c = 0;
		foreach( var elem in _elements.Values )
		{
			if( elem.NeedsAttention )
			{
				c++;
			}
		}
		return c;
	}

	private void OnDestroy()
	{
		if( _logic == null )
		{
			Debug.LogError("DailyQuestMediator destroyed before Init is called. WTF?");
			return;
		}

		_logic.Data.self.missions.currentMissionsChanged -= InitMissions;
		if( _logic.Data.self.missions.currentMissions != null )
		{
			_logic.Data.self.missions.currentMissions.ItemChanged -= OnMissionsItemChanged;
		}

		_dataCenter.Missions.MissionContinued -= OnMissionContinued;
	}

	private void InitMissions(DispatchingDictionary<string, MissionState, MissionState> missions)
	{
		_tooltip.Hide();

		foreach (string key in _elements.Keys)
		{
			MissionElement elem = _elements[key];
			// Detached before Destroy because Unity destroys objects at the end of the frame, and
			// detaching removes the element from the container's layout at once.
			elem.transform.SetParent( null );
			UnityEngine.Object.Destroy(elem.gameObject);
		}

		_elements.Clear();

		if( missions == null )
			return;

		// Removing before adding keeps a single subscription when the same dictionary is
		// initialised again.
		missions.ItemChanged -= OnMissionsItemChanged;

		var orderedMissions = new List<KeyValuePair<string, MissionState>>();
		foreach (var elem in missions)
		{
			orderedMissions.Add(elem);
		}

		int sortingIndex = 0;
		foreach (var elem in orderedMissions)
		{
			CreateElement(elem.Key, elem.Value, false );
			sortingIndex++;
		}

		_taskList.UpdateCount();

		missions.ItemChanged += OnMissionsItemChanged;
	}

	private void OnMissionsItemChanged(string missionType, MissionState missionState)
	{
		// An item change rebuilds that one element. A null state means the mission was removed, so
		// no new element is created.
		DestroyElement(missionType);

		if (missionState != null)
		{
			CreateElement( missionType, missionState, true );
		}

		_taskList.UpdateCount();
	}

	private void CreateElement(string missionType, MissionState questState, bool sort)
	{
		var ttl = _elementPrefab.InstantiateInParent<MissionElement>(_container, false);
		ttl.Init(_dataCenter, _logic, missionType, questState);

        if( !questState.seen )
            _hasUnseen = true;

        ttl.StateUpdated += OnElementStateUpdated;
		ttl.Toggled += OnElementToggled;
		ttl.ChestRewardCollected += OnChestRewardCollected;
		ttl.HeroPartRewardCollected += OnHeroPartRewardCollected;
		// Changes to the seen state refresh the task list count directly.
		ttl.SeenChanged += _taskList.UpdateCount;

		// Replaces any element already stored under the same mission type.
		_elements[missionType] = ttl;
	}

	private void OnChestRewardCollected(string chestId, string missionDefId, string prevReputationType)
	{
		var manager = new OpenChestManager(_logic, _guiManager, _dataCenter);
		// The mission continues with the previous reputation type only after the chest opening
		// completes.
		manager.Complete += () => 
		{
			_dataCenter.Missions.TryContinueMission(missionDefId, prevReputationType);
		};
		manager.OpenChest(chestId);
	}

	private void OnHeroPartRewardCollected(AddHeroPartsClientResult result, string missionDefId, string prevReputationType)
	{
		var manager = new AddHeroPartsManager(_logic, _guiManager, _dataCenter);
		manager.Complete += () =>
		{
			_dataCenter.Missions.TryContinueMission(missionDefId, prevReputationType); 
		};
		manager.Init(result, "daily quest");
	}

	private void OnElementStateUpdated(MissionElement elem)
	{
		if (_tooltip.QuestId == elem.MissionType && elem.State != MissionElement.ElementState.InProgress)
		{
			elem.GetComponent<Toggle>().isOn = false;
		}

		_taskList.UpdateCount();

		if (elem.State == MissionElement.ElementState.InProgress)
		{
			_missionMarker.Init( _logic, elem.Description );
		}
	}

	public void HideMissionMarker()
	{
		_missionMarker.Hide();
	}

	private void OnElementToggled(MissionElement elem, bool on)
	{
		if( !on )
		{
			_tooltip.Hide();
			return;
		}

		// Elements that are unavailable or new force the mission to continue instead of opening
		// the tooltip.
		if( elem.State == MissionElement.ElementState.NotAvailable || elem.State == MissionElement.ElementState.NewQuest )
		{
			_dataCenter.Missions.TryContinueMission(elem.MissionState.defId, "force");
		}
		else
		{
			_tooltip.Show(elem);
		}
	}

	private void DestroyElement(string missionType)
	{
		if (_elements.ContainsKey(missionType))
		{
			_tooltip.Hide();

			MissionElement elem = _elements[missionType];
			// Unsubscribes these handlers before destroying the element so it no longer calls back
			// into the mediator.
			elem.StateUpdated -= OnElementStateUpdated;
			elem.Toggled -= OnElementToggled;
			elem.SeenChanged -= _taskList.UpdateCount;

			elem.transform.SetParent( null );
			UnityEngine.Object.Destroy(elem.gameObject);

			_elements.Remove(missionType);
		}
	}
}
}
