/*
 * Shows a clan's perk trees as rows of packs, with one tab per tree. A tab handler calls
 * SetupTree, which clears the container and builds the layers with GetPacksMatrix. It then creates
 * one LaboratoryPerk widget per pack in _packs, adds arrow rows between layers and calls
 * UpdateTree. UpdateTree reads the player's grades and the clan's current research to set each
 * widget's count, enabled state and timer. _currentTreeId is the state they share and must be set
 * before UpdateTree runs. Tapping a pack closes this window and opens LaboratoryPerkWindow for
 * that pack.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Locales;
using Rambo.Models.ClanBase;
using elravan.clientapi;

namespace Rambo.Gui.Controllers
{
	public class LaboratoryWindow : GuiController
	{
		/// <summary>
		/// Pairs a pack id with its definition taken from the tree's packs dictionary.
		/// </summary>
		private class PackInfo
		{
			public	string	packId;
			public	lanvetor.rambo.defData.ClanPerksPackDef	packDef;
		}

		[SerializeField] private DialogTabsManager _tabsManager;
		[SerializeField] private GameObject _perkPrefab;
		[SerializeField] private GameObject _perksLayoutPrefab;
		[SerializeField] private GameObject _arrowsLayoutPrefab;
		[SerializeField] private ScrollRect _scrollRect;
		[SerializeField] private GameObject _container;

		[SerializeField] private Text _tabTitle;

		private	string	_currentTreeId;

		/// <summary>
		/// Perk widgets keyed by pack id, filled by SetupTree and read by UpdateTree; it is rebuilt
		/// on every tab switch.
		/// </summary>
		private Dictionary<string, LaboratoryPerk>	_packs = new Dictionary<string, LaboratoryPerk>();

		/// <summary>
		/// The index of each tree id here is the tab index passed to the tabs manager, so the order
		/// must match the tab order.
		/// </summary>
		private readonly List<string> _tabsAssosiation = new List<string> { "economy", "defence", "attack" };

		public void Init()
		{
			_tabsManager.Init(0);
		}

		public void Init(string treeId)
		{
			_tabsManager.Init(_tabsAssosiation.IndexOf(treeId));
		}

		private void SetupTree(string treeId)
		{
			_currentTreeId = treeId;
			_tabTitle.text = Locale.TryGet("laboratory_window_tab_" + treeId);
			_packs.Clear();
			// Destroys every child, including the arrow rows, before the new tree is built, and
			// resets the scroll position so the new tree starts at the top.
			_container.transform.RemoveAllChildren(go => true);
			_container.RectTransform().anchoredPosition = Vector2.zero;
			_scrollRect.StopMovement();
			var infoLayers = GetPacksMatrix(treeId);
			for (var layer = 0; layer < infoLayers.Count; layer++)
			{
				var list = infoLayers[layer];
				var layout = _perksLayoutPrefab.InstantiateInParent(_container, false);
				foreach(var info in list)
				{
					var perk = _perkPrefab.InstantiateInParent<LaboratoryPerk>(layout, false);
					// Copied into a local so each tap callback keeps its own pack id.
					var packId = info.packId;
					perk.Init(info.packDef.title, info.packDef.icon, info.packDef.grades.Length, () => OnPackTap(packId));
					_packs[info.packId] = perk;
				}
				// Arrow rows go only between layers, so a tree with N layers gets N-1 arrow rows.
				if (layer + 1 < infoLayers.Count)
				{
					var itemList = infoLayers[layer + 1];
					var arrowLayout = _arrowsLayoutPrefab.InstantiateInParent<LaboratoryPerksArrows>(_container, false);
					// Equal counts get one straight arrow per pack. Unequal counts always get
					// exactly two diagonal arrows, whatever the counts are. For example, 2 packs
					// followed by 1 gives DiagonalDown then DiagonalUp.
					if (list.Count == itemList.Count)
					{
						for (var i = 0; i < list.Count; i++)
							arrowLayout.AddArrow(LaboratoryPerksArrows.ArrowType.Direct);
					}
					else if (list.Count > itemList.Count)
					{
						arrowLayout.AddArrow(LaboratoryPerksArrows.ArrowType.DiagonalDown);
						arrowLayout.AddArrow(LaboratoryPerksArrows.ArrowType.DiagonalUp);
					}
					else if (list.Count < itemList.Count)
					{
						arrowLayout.AddArrow(LaboratoryPerksArrows.ArrowType.DiagonalUp);
						arrowLayout.AddArrow(LaboratoryPerksArrows.ArrowType.DiagonalDown);
					}
				}
			}
			UpdateTree();
		}

		private void UpdateTree()
		{
			var grades = new Dictionary<string, int>();
			// A tree with no stored grades leaves the dictionary empty, so every pack shows as not
			// researched.
			if (_logic.Data.self.clanPerksTrees != null && _logic.Data.self.clanPerksTrees.ContainsKey(_currentTreeId))
			{
				grades = _logic.Data.self.clanPerksTrees[_currentTreeId];
			}
			var researchingPackId = (string)null;
			if (_logic.Clan != null && _logic.Clan.perkGradeResearch != null && _logic.Clan.perkGradeResearch.treeId == _currentTreeId)
			{
				researchingPackId = _logic.Clan.perkGradeResearch.packId;
			}
			foreach(var packId in _packs.Keys)
			{
				var pack = _packs[packId];
				// -1 means the pack has no researched grade, so SetCount receives 0. A stored
				// grade of 0 shows as 1.
				var grade = -1;
				if (grades.ContainsKey(packId))
				{
					grade	= grades[packId];
				}
				pack.SetCount(grade + 1);
				var packAvailable	= _logic.Queries.IsClanPerkPackAvailable(_currentTreeId, packId);
				var ngd = _dataCenter.ClanManager.GetNextGradeDef(_currentTreeId, packId);
				// Throws when the map has no ClanClubModel, because the club's level limits the
				// next grade.
				var club = _dataCenter.MapModel.GetMapItems<ClanClubModel>().FirstOrDefault();
				if (club == null)
					throw new System.NullReferenceException("Club should not be null here!");
				// A pack that already has a grade is turned off when its next grade needs a higher
				// laboratory level than the club has. For example, grade 1 whose next grade needs
				// level 4 is disabled while the club is level 3. Ungraded packs skip this check.
				if (grade >= 0 && ngd != null && ngd.requiredLaboratoryLevel > club.Level)
					packAvailable = false;
				pack.SetEnabled(packAvailable);
				// Only the pack being researched in this tree gets a timer; any other timer left
				// over from earlier is stopped.
				if (researchingPackId == packId)
				{
					pack.SetTimer(UpdateResearchTimer);
				}
				else
				{
					pack.StopTimer();
				}
			}
		}

		public void OnAttackTab()
		{
			SetupTree("attack");
		}

		public void OnDefenceTab()
		{
			SetupTree("defence");
		}

		public void OnEconomyTab()
		{
			SetupTree("economy");
		}

		/// <summary>
		/// Timer callback that returns the remaining research time. When it reaches zero it
		/// refreshes every pack through UpdateTree and returns 0.
		/// </summary>
		private long UpdateResearchTimer()
		{
			var timeLeft = _dataCenter.ClanManager.GetPerkResearchTimeLeft();
			if (timeLeft > 0)
				return timeLeft;
			UpdateTree();
			return 0;
		}

		private void OnPackTap(string packId)
		{
			Close();
			var laboratoryPerkWindow = _guiManager.Show<LaboratoryPerkWindow>();
			laboratoryPerkWindow.Init(_currentTreeId, packId);
		}

		/// <summary>
		/// Builds layers breadth-first. Layer 0 holds the root packs, and each later layer holds
		/// the set of nextPackIds of the layer before, deduplicated so a pack reached from two
		/// parents appears once in that layer. The loop ends only when a layer has no successors.
		/// </summary>
		private List<List<PackInfo>> GetPacksMatrix(string treeId)
		{
			var result = new List<List<PackInfo>>();
			var treeDef = _logic.Defs.clanPerksTrees[treeId];
			var packIds = treeDef.rootPackIds;
			var list = GetPackInfos(treeDef, packIds);
			result.Add(list);
			while (true)
			{
				var set = new HashSet<string>();
				foreach (var info in list)
				{
					foreach (var id in info.packDef.nextPackIds)
					{
						set.Add(id);
					}
				}
				if (set.Count > 0)
				{
					list = GetPackInfos(treeDef, set.ToArray());
					result.Add(list);
				}
				else
				{
					break;
				}
			}
			return result;
		}

		private List<PackInfo> GetPackInfos(lanvetor.rambo.defData.ClanPerksTreeDef treeDef, string[] packIds)
		{
			var result = new List<PackInfo>();
			foreach(var packId in packIds)
			{
				var info = new PackInfo();
				info.packId = packId;
				// Throws if an id is not a key in the tree's packs dictionary.
				info.packDef = treeDef.packs[packId];
				result.Add(info);
			}
			return result;
		}
	}
}
