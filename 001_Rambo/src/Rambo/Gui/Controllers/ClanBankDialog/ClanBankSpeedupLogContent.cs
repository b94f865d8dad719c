/*
 * Speedup log panel. Init builds a history factory and requests the clan speedup top. The history
 * tab sorts the speedup logs newest first, pairs each log with the user's name from the loaded top
 * list and hands the pairs to a carousel. The carousel creates rows through the nested factory.
 * That factory gives each SpeedupHistoryElement the game definitions and time provider before
 * returning it, because the row's Init reads both.
 */
using Elravan.Common;
using Rambo.Clans.Data;
using Rambo.Gui.Carousel;
using Rambo.SharedLogic;
using Rambo.Social;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
	public class ClanBankSpeedupLogContent : ClanBankLogContent
	{
		[SerializeField]
		SpeedupHistoryElement _historyElementPrefab;

		HistoryCarouselFactory _historyCarouselFactory;
		private Carousel<Pair<string, lanvetor.rambo.clanData.SpeedupLog>> _historyCarousel;

		public override void Init(ISharedLogic sharedLogic, DataCenter dataCenter, PlayerInfoManager playerInfoManager)
		{
			base.Init(sharedLogic, dataCenter, playerInfoManager);

			// The factory gets sharedLogic because every row reads definitions and time from it.
			_historyCarouselFactory = new HistoryCarouselFactory(_historyElementPrefab, _container, sharedLogic);

			// Must follow base.Init, which sets _playerInfoManager.
			_taskQueue = _playerInfoManager.GetClanSpeedupTop(dataCenter.ClanManager.ConsumeNeedUpdateSpeedupTop(), OnDataLoaded);
		}

		[EventHandler]
		protected override void OnHistoryTab()
		{
			CleanUp();

			if (_logic.Clan.speedupLogs == null)
				return;

			List<lanvetor.rambo.clanData.SpeedupLog> logs = _logic.Clan.speedupLogs.ToList();
			// Newest first.
			logs.Sort((a, b) => b.time.CompareTo(a.time));
			List<Pair<string, lanvetor.rambo.clanData.SpeedupLog>> userNames = new List<Pair<string, lanvetor.rambo.clanData.SpeedupLog>>();
			foreach (lanvetor.rambo.clanData.SpeedupLog log in logs)
			{
				ClanBankTopMemberData data = _topListData.FirstOrDefault(topData => topData.UserId == log.userId);
				// A log user missing from the loaded top list is logged and left out of the
				// carousel.
				if (data == null)
				{
					Debug.LogWarning("no data for user" + log.userId);
					continue;
				}
				// Key holds the display name and Value the raw log; the row reads both.
				userNames.Add(new Pair<string, lanvetor.rambo.clanData.SpeedupLog>() { Key = data.Name, Value = log });
			}

			// A new carousel is built each time the tab opens, after CleanUp has removed the
			// previous rows.
			_historyCarousel = new Carousel<Pair<string, lanvetor.rambo.clanData.SpeedupLog>>(_scroller, _historyCarouselFactory);
			_historyCarousel.Init(userNames);
		}

		class HistoryCarouselFactory : ICarouselFactory<Pair<string, lanvetor.rambo.clanData.SpeedupLog>>
		{
			readonly SpeedupHistoryElement _prefab;
			private readonly RectTransform _container;

			private readonly ISharedLogic _logic;

			public HistoryCarouselFactory(SpeedupHistoryElement prefab, RectTransform container, ISharedLogic logic)
			{
				_prefab = prefab;
				_container = container;
				_logic = logic;
			}
			public ICarouselItem<Pair<string, lanvetor.rambo.clanData.SpeedupLog>> Create()
			{
				SpeedupHistoryElement element = _prefab.gameObject.InstantiateInParent<SpeedupHistoryElement>(_container);
				// Must happen before the carousel calls Init on the row, because Init uses the
				// time provider and the definitions.
				element.InitEnvironment(_logic.Defs, _logic.TimeProvider);
				return element;
			}
		}
	}
}
