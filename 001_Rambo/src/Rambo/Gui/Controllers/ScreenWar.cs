using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.Gui.Data;
using Rambo.Server;
using Rambo.Views.Common;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Path = System.IO.Path;

namespace Rambo.Gui.Controllers
{
	public class ScreenWar : GuiController
	{
		private const int _rowsCount = 3;
		[SerializeField] private Elements.TopDamageElement _topDamageItemPrefab;
		[SerializeField] private RectTransform _topDamageContainer;
		[SerializeField] private RectTransform _chatContainer;
		[SerializeField] private Chat.ChatPanel _chatPrefab;
		[SerializeField] private Button _chatButton;
		[SerializeField] private Text _remainAttacksText;
		[SerializeField] private GameObject _remainAttacksObject;
		[SerializeField] private GameObject _attacksUnavailableObject;
		[SerializeField] private RectTransform _remainAttacksContainer;
		[SerializeField] private RectTransform _warPanelContainer;
		[SerializeField] private Elements.ClanWarPanel _warInfoPanelPrefab;
		[SerializeField] private RectTransform _battleReportsContainer;
		[SerializeField] private GameObject _battleReportsPrefab;
		[SerializeField] private Elements.StretchCounter _battleReportsCounter;
		[SerializeField] private LocalScreenBackButton _backButton;
		[SerializeField] private SpritesMap _spritesMap;
	
		private Chat.ChatPanel _chat;
		private PlayerInfoRequest<PlayerInfoResult> _infoRequest;
		private string _clanInfoRequestClanId;
		private List<KeyValuePair<string, KeyValuePair<string, int>>> _damageMembers;
		private ClanDataBase _enemyClan;
		private IEnumerator _battleReportsCoroutine;
		private BattleReports.BattleReportsPanel _battleReportsPanel;
		private Elements.ClanWarPanel _warPanel;

		public event Action OnInfoPanelOpen;

		public void Init()
		{
			InitializeRemainingAttacks();
			_logic.Clan.war.stageChanged += OnStageChanged;
			
			InitializeWarPanels();

			UpdateNewBattleReportsCount();
			
			_backButton.Init(BackButtonType.Carrier);
		}

		private void InitializeWarPanels()
		{
			_clanInfoRequestClanId = _logic.Clan.war.enemyClanId;
			_dataCenter.ClanManager.GetClanInfo(_clanInfoRequestClanId, false, info =>
			{
				_enemyClan = info.clanData;

				InitializeTopDamage();

				// Initialize warPanels
				if (_warPanel != null)
				{
					_warPanel.Dispose();
					GameObject.Destroy(_warPanel.gameObject);
				}

				// Any previous panel is disposed and destroyed first, since a stage change
				// rebuilds the panels and would otherwise stack a second one.
				_warPanel = _warInfoPanelPrefab.gameObject.InstantiateInParent<Elements.ClanWarPanel>(_warPanelContainer);
				_warPanel.Init(_logic.Clan, _enemyClan, _logic);
				_warPanel.SetGotoButtonLabel(Locale.TryGet("clan_goto_carrier"));
				_warPanel.GotoClick += () =>
				{
					GameStateManager.GoToOurCarrier();
				};
				_warPanel.EnemyWatch += () =>
				{
					_guiManager.Show<Clans.ClanInfoDialog>(DisplayMode.Popup).Init(info.clanData, null);
				};
				
				// The pending clan-info request is released once its answer has been handled.
				DisposeClanInfoRequest();
			});
		}

		private void OnStageChanged(string stage)
		{
			// A null stage does not trigger a rebuild.
			if (stage != null)
				InitializeWarPanels();
		}

		private void InitializeTopDamage()
		{
			string[] memberIds = _logic.Clan.war.members.Select(m => m.Key).ToArray();
			memberIds = memberIds.Concat(_enemyClan.war.members.Select(m => m.Key)).ToArray();
				
			_infoRequest = new PlayerInfoRequest<PlayerInfoResult>(memberIds);
			_infoRequest.Complete += OnMembersLoaded;
			_infoRequest.Error += OnMembersError;
			_infoRequest.Start();
		}
		
		private void OnMembersLoaded(HttpRequest request)
		{
			// Each player's damage comes from our clan's roster when present, otherwise from the
			// enemy roster, so every loaded id must be in one of the two.
			_damageMembers = _infoRequest.PlayerInfos.Select(info => new KeyValuePair<string, KeyValuePair<string, int>>(
				info.Key, 
				new KeyValuePair<string, int>(info.Value.Name, _logic.Clan.war.members.ContainsKey(info.Key) ? _logic.Clan.war.members[info.Key].warDamage : _enemyClan.war.members[info.Key].warDamage)
			)).ToList();
				
			// Members are sorted by war damage, highest first; for example 900, 400, 150.
			_damageMembers.Sort((kvp1, kvp2) => kvp2.Value.Value - kvp1.Value.Value);
				
			UpdateDamageTop();

			_infoRequest = null;
		}
		
		private void OnMembersError(HttpRequest request)
		{
		}

		private void UpdateDamageTop()
		{
			// Clear all children in container
			for (int i = _topDamageContainer.childCount - 1; i >= 0; i--)
			{
				var child = _topDamageContainer.GetChild(i);
				if (child != null && child.gameObject != null)
					GameObject.Destroy(child.gameObject);
			}

			int rows = 0;
			// Instantiate needed damage items
			for (int i = 0; i < _damageMembers.Count; i++)
			{
				var member = _damageMembers[i];
				var item = _topDamageItemPrefab.gameObject.InstantiateInParent<Elements.TopDamageElement>(_topDamageContainer);
				// The last flag marks whether the member belongs to the enemy clan.
				item.Init(member.Value.Key, member.Value.Value, _enemyClan.war.members.ContainsKey(member.Key));
				// Only the first three entries of the sorted list are shown.
				if (++rows >= _rowsCount)
					break;
			}
		}
		
		private void InitializeRemainingAttacks()
		{
			ClanWarMember member;
			// A user absent from the war roster, or without an attack table, gets the unavailable
			// view instead of a count.
			if (!_logic.Clan.war.members.TryGetValue(_logic.Data.self.userId, out member) || member.attacksLeft == null)
			{
				_attacksUnavailableObject.SetActive(true);
				_remainAttacksObject.SetActive(false);
			}
			else
			{
				_attacksUnavailableObject.SetActive(false);
				_remainAttacksObject.SetActive(true);
				// Attacks left are looked up by the current war stage, so the member's table must
				// hold an entry for that stage.
				int remainingAttacks = member.attacksLeft[_logic.Clan.war.stage];
				if (_logic.Clan.war.IsScout())
				{
					_remainAttacksText.text = Locale.TryGet("clan_war_available_attacks_scout_day");
					_remainAttacksContainer.gameObject.SetActive(false);
				}
				else if (remainingAttacks == 0)
				{
					_remainAttacksText.text = Locale.TryGet("clan_war_no_attacks_left");
					_remainAttacksContainer.gameObject.SetActive(false);
				}
				else
				{
					_remainAttacksText.text = Locale.TryGet("clan_war_attacks_available");
					_remainAttacksContainer.gameObject.SetActive(true);
					for (int i = _remainAttacksContainer.childCount - 1; i >= 0; i--)
					{
						var child = _remainAttacksContainer.GetChild(i);
						if (child != null && child.gameObject != null)
							child.gameObject.SetActive(remainingAttacks-- > 0);
					}
				}
			}
		}

		public void OnDamageTopClicked()
		{
			_guiManager.Show<Clans.WarTopDialog>(DisplayMode.Popup).Init(_logic.Clan, _enemyClan);
		}

		public void OpenChatPanel()
		{
			_chat = _chatPrefab.gameObject.InstantiateInParent<Chat.ChatPanel>(_chatContainer.transform);
			_chat.Init(_logic.Data.self.userId, _dataCenter.Chat);
			_chat.OpenChat += () => _guiManager.Show<Chat.ChatWindow>(DisplayMode.Popup).Init();
			_chat.Closed += () => _chatButton.gameObject.SetActive(true);
			_chatButton.gameObject.SetActive(false);
		}

		public void OnHelpClicked()
		{
			var entries = _logic.Defs.clan.descriptions.Select(desc => new WarHelpEntry(Locale.TryGet(desc.hint1), Locale.TryGet(desc.hint2), _spritesMap.GetSprite(desc.sprite))).ToArray();
			_guiManager.Show<Clans.WarHelpDialog>(DisplayMode.Popup).Init(entries);
		}
		
		public override void Dispose()
		{
			DisposeClanInfoRequest();
			
			// The handler is removed only if the clan and war still exist; this runs before the
			// base disposal.
			if	(_logic.Clan != null && _logic.Clan.war != null)
				_logic.Clan.war.stageChanged -= OnStageChanged;
			
			base.Dispose();

		}

		private void DisposeClanInfoRequest()
		{
			if (_clanInfoRequestClanId != null)
			{
				_dataCenter.ClanManager.StopRequestClanInfo(_clanInfoRequestClanId);
				_clanInfoRequestClanId = null;
			}
		}

		void OnDestroy()
		{
			// A members request still in flight is stopped so its callback cannot touch a
			// destroyed screen.
			if (_infoRequest != null)
			{
				_infoRequest.Stop();
				_infoRequest = null;
			}
		}
		
		public void OnBattleReportsButton()
		{
			// A running slide is stopped first so two animations never fight over the container
			// position.
			if (_battleReportsCoroutine != null)
			{
				StopCoroutine(_battleReportsCoroutine);
				_battleReportsCoroutine = null;
			}

			float startX = _battleReportsPrefab.transform.AsRectTransform().sizeDelta.x;
			Action onFinishCallback;
			float targetValue;
			if (!IsBattleReportsPanelOpen())
			{
				// Open slides to x = 0; close slides left by the prefab's width, hiding the panel
				// off-screen.
				targetValue = 0;
				
				_battleReportsPanel = _battleReportsPrefab.InstantiateInParent<BattleReports.BattleReportsPanel>(_battleReportsContainer, true);
				_battleReportsPanel.Init(_guiManager, _logic, _dataCenter, gameObject, CloseBattleReports);

				// Reports are marked viewed on opening, then the counter is refreshed to show the
				// new count.
				if (_dataCenter.BattleReportsManager.NewBattleReportsCount() > 0)
				{
					_dataCenter.BattleReportsManager.MarkReportsAsViewed();
				}
				UpdateNewBattleReportsCount();
				
				MapItemBase.ClearSelection();
				
				onFinishCallback = () =>
				{
					_battleReportsCoroutine = null;
				};

				if (OnInfoPanelOpen != null)
					OnInfoPanelOpen();
			}
			else
			{
				targetValue = -startX;

				_battleReportsPanel.Unselect();
				onFinishCallback = () =>
				{
					_battleReportsCoroutine = null;
					// The panel is destroyed only after the slide-out finishes, so it stays
					// visible during the animation.
					GameObject.Destroy(_battleReportsPanel.gameObject);
					_battleReportsPanel = null;
				};
			}

			// At the lowest quality level the panel jumps straight to its target and the finish
			// callback runs at once, without a coroutine.
			if (QualitySettings.GetQualityLevel() != 0)
			{
				_battleReportsCoroutine = AnimatePanel(_battleReportsContainer, targetValue, 0.3f, onFinishCallback);
				StartCoroutine(_battleReportsCoroutine);
			}
			else
			{
				// StopCoroutine and new startCoroutine have bugs in qualitity level 0.
				var anchoredPosition = _battleReportsContainer.anchoredPosition;
				anchoredPosition.x = targetValue;
				_battleReportsContainer.anchoredPosition = anchoredPosition;

				onFinishCallback();
			}
		}
		
		public bool IsBattleReportsPanelOpen()
		{
			return _battleReportsPanel != null;
		}

		public void CloseBattleReports()
		{
			// Closing reuses the toggle, which only closes because the panel is known to be open.
			if (IsBattleReportsPanelOpen())
				OnBattleReportsButton();
		}

		private IEnumerator AnimatePanel(RectTransform panel, float toXValue, float animationTime, Action onFinish)
		{
			var targetPosition = panel.anchoredPosition;
			targetPosition.x = toXValue;

			float timePass = 0;
			while (timePass <= animationTime)
			{
				timePass += Time.deltaTime;
				// The lerp starts from the current position each frame with a growing fraction, so
				// it eases out; the final assignment snaps exactly to the target.
				panel.anchoredPosition = Vector3.Lerp(panel.anchoredPosition, targetPosition, timePass / animationTime);
				yield return null;
			}
			panel.anchoredPosition = targetPosition;
			onFinish();
		}

		public bool HasBattleReports()
		{
			return _logic.Data.self.battleReports.Count > 0;
		}

		public void UpdateNewBattleReportsCount()
		{
			int count = _dataCenter.BattleReportsManager.NewBattleReportsCount();
			_battleReportsCounter.SetValue(count);
		}
		
		public bool IsInfoPanelsOpen()
		{
			return IsBattleReportsPanelOpen();
		}
		
		public void CloseInfoPanels()
		{
			CloseBattleReports();
		}
		
		public void HideInfoPanelsButtons()
		{
			// Open panels are closed before their container is hidden.
			CloseInfoPanels();
			_battleReportsContainer.gameObject.SetActive(false);
		}

		public void ShowInfoPanelsButtons()
		{
			_battleReportsContainer.gameObject.SetActive(true);
		}

		public override bool OnAndroidBackButton()
		{
			_backButton.OnClick();
			return true;
		}
	}
}
