/*
 * Builds and caches the player leaderboards (global, regional, friends, tournament, clan, clan
 * donation and clan speedup) and works out how each entry's place has changed since the last time
 * that leaderboard was shown. Public getters either serve a list already held in memory or start
 * server requests, then build the list in request callbacks. Every path ends in UpdateTop, which
 * re-sorts the list and passes it to UpdatePlacementChanges. UpdatePlacementChanges compares the
 * list with the previous order saved in PlayerPrefs and stores the new order. Init must run first,
 * because every path reads the local player and clan data through _logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Server;
using Elravan.Social;
using Rambo.Clans.Data;
using Rambo.Server;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using lanvetor.rambo.clanData;

namespace Rambo.Social
{
	public partial class PlayerInfoManager
	{
		private enum TopType
		{
			Global,
			Region,
			Friends,
			Tournament,
			Clan,
			ClanDonate,
			ClanSpeedup
		}
		
		/// <summary>
		/// Per-leaderboard state: the PlayerPrefs key that holds the saved order of map ids, that
		/// order once loaded, and the current sorted entries; a null Top means the list has not
		/// been loaded yet.
		/// </summary>
		private class TopInstance
		{
			public TopInstance(string cacheKey)
			{
				CachedTopKey = cacheKey;
			}
			
			public string CachedTopKey { get; private set; }

			public List<string> CachedTop { get; set; }

			public List<PlayerGameData> Top { get; set; }
		}
		
		private Rambo.SharedLogic.ISharedLogic _logic;
		
		/// <summary>
		/// One entry per TopType, created up front, so lookups by any TopType find an instance; the
		/// strings are the PlayerPrefs keys for each board's saved order.
		/// </summary>
		private readonly Dictionary<TopType, TopInstance> _tops = new Dictionary<TopType, TopInstance>
		{
			{TopType.Global, new TopInstance("globalTop")},
			{TopType.Region, new TopInstance("regionTop")},
			{TopType.Friends, new TopInstance("friendsTop")},
			{TopType.Tournament, new TopInstance("tournamentTop")},
			{TopType.Clan, new TopInstance("clanTop")},
			{TopType.ClanDonate, new TopInstance("clanDonateTop")},
			{TopType.ClanSpeedup, new TopInstance("clanSpeedupTop")}
		};

		/// <summary>
		/// Friends keyed by game user id, kept across calls and platforms, so a friend reported by
		/// a second platform updates the existing entry instead of being added twice.
		/// </summary>
		private readonly Dictionary<string, PlayerGameData> _friends = new Dictionary<string, PlayerGameData>();

		public event Action FriendsLoaded;
		public event Action<List<PlayerGameData>> GlobalTopLoaded;
		public event Action<List<PlayerGameData>> RegionalTopLoaded;

		/// <summary>
		/// Stores the shared logic and subscribes to social login events; the tops read _logic.Data
		/// and _logic.Clan, so this must be called before any getter.
		/// </summary>
		public void Init(Rambo.SharedLogic.ISharedLogic logic)
		{
			_logic = logic;

			SocialManager.Instance.FriendsLoaded += OnFriendsLoaded;
			SocialManager.Instance.LoggedOut += OnLoggedOut;
		}

		/// <summary>
		/// Runs after a logout; if the platform still reports a login, nothing changes, otherwise
		/// that platform's friends are removed from the friends top.
		/// </summary>
		private void OnLoggedOut(SocialPlatform platform)
		{
			if (SocialManager.Instance.IsLoggedIn(platform))
			{
				return;
			}
			
			if (!_tops.ContainsKey(TopType.Friends))
			{
				return;
			}

			var newTop = new List<PlayerGameData>();
			var oldTop = _tops[TopType.Friends].Top;

			if (oldTop == null)
			{
				return;
			}

			// The local player stays even when tagged with the logged-out platform; other entries
			// from that platform are dropped, and entries from other platforms are kept.
			foreach (var playerInfo in oldTop)
			{
				if (playerInfo.Platform == platform && playerInfo.UserId != _logic.Data.self.userId)
				{
					continue;
				}
				
				newTop.Add(playerInfo);
			}

			_tops[TopType.Friends].Top = newTop;
		}

		/// <summary>
		/// Synchronous: refreshes and returns whatever friends list is held, which is null until
		/// OnFriendsLoaded has filled it; a null list makes UpdateTop return at once.
		/// </summary>
		public List<PlayerGameData> GetFriendsTop()
		{
			UpdateTop(TopType.Friends);

			return _tops[TopType.Friends].Top;
		}
		
		public void GetGlobalTop()
		{
			GetTop(false, GlobalTopLoaded);
		}
		
		public void GetRegionalTop()
		{
			GetTop(true, RegionalTopLoaded);
		}

		/// <summary>
		/// Shared by the global and regional getters; the first call fetches from the server, and
		/// later calls reuse the held list and invoke onLoaded right away.
		/// </summary>
		private void GetTop(bool regional, Action<List<PlayerGameData>> onLoaded)
		{
			var instance = regional ? TopType.Region : TopType.Global;
			var topInstance = _tops[instance];
			
			if (topInstance.Top == null)
			{
				// A null region asks for the global rating; the regional board passes the local
				// player's region.
				string region = null;

				if (regional)
				{
					region = _logic.Data.self.player.region;
				}

				var ratingRequest = new RatingRequest(region);
				
				ratingRequest.Complete += delegate(HttpRequest r)
					                          {
						                          topInstance.Top = ratingRequest.RatingList;

						                          // UpdateTop adds the local player if the server list
						                          // lacks them, then sorts and computes placement
						                          // changes before the list reaches onLoaded.
						                          UpdateTop(instance);
						                          
						                          if (onLoaded != null)
						                          {
							                          onLoaded(topInstance.Top);
						                          }
					                          };
				ratingRequest.Error += delegate(HttpRequest request)
				{
					// A failed rating request does not leave an empty board; it opens the
					// reload-app dialog with the request's error code.
					GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.RatingError, request.ErrorCode));
				};

				ratingRequest.Start();
			}
			else
			{
				UpdateTop(instance);

				if (onLoaded != null)
				{
					onLoaded(topInstance.Top);
				}
			}
		}

		/// <summary>
		/// Finds the local player's entry by primary map id and refreshes it from local data, so
		/// the player's own row shows current values rather than the server snapshot. With
		/// insertOurData false, as the clan boards use it, a missing player is not added, but an
		/// existing row is still refreshed.
		/// </summary>
		private void UpdateTop(TopType topType, bool insertOurData = true)
		{
			var topInstance = _tops[topType];
			
			if (topInstance.Top == null)
			{
				return;
			}

			var ourData = topInstance.Top.FirstOrDefault(d => d.MapId == _logic.Data.self.primaryMap);

			if (ourData == null)
			{
				if (insertOurData)
				{
					ourData = new PlayerGameData();
					topInstance.Top.Add(ourData);
				}
			}

			if (ourData != null)
			{
				UpdateSelf(ref ourData);
			}

			// Negated CompareTo gives descending order, highest first.
			topInstance.Top.Sort((l, r) => -l.CompareTo(r));

			UpdatePlacementChanges(topType);
		}

		private void UpdateSelf(ref PlayerGameData ourData)
		{
			ourData.Init(_logic.Data.self);
		}
		
		/// <summary>
		/// Sets NewInTop and TopPlacementChange on every entry by comparing with the previous order
		/// of map ids, then saves the current order.
		/// </summary>
		private void UpdatePlacementChanges(TopType topType)
		{
			var topInstance = _tops[topType];
			
			// The saved order is read from PlayerPrefs only once per instance; later calls keep
			// comparing against that in-memory list, since it is not reassigned after saving.
			if (topInstance.CachedTop == null)
			{
				var cacheDataJson = PlayerPrefs.GetString(topInstance.CachedTopKey, String.Empty);

				if (!String.IsNullOrEmpty(cacheDataJson))
				{
					topInstance.CachedTop = JsonReader.Deserialize<String[]>(cacheDataJson).ToList();
				}
			}

			for (var i = 0; i < topInstance.Top.Count; i++)
			{
				var info = topInstance.Top[i];
				
				// An entry missing from the saved order counts as new; with a saved order its
				// change is Count - i, for example 7 for index 3 in a list of 10, and with no
				// saved order at all it is 0.
				if (topInstance.CachedTop == null || !topInstance.CachedTop.Contains(info.MapId))
				{
					info.NewInTop = true;
					info.TopPlacementChange = topInstance.CachedTop != null ? topInstance.Top.Count - i : 0;
				}
				else
				{
					info.NewInTop = false;
					// Positive means the entry moved up: saved index 5 and current index 2 gives 5
					// - 2 = 3.
					info.TopPlacementChange = topInstance.CachedTop.IndexOf(info.MapId) - i;
				}
			}

			List<string> mapIds = topInstance.Top.Select(info => info.MapId).ToList();
			
			PlayerPrefs.SetString(topInstance.CachedTopKey, JsonWriter.Serialize(mapIds));
			// This Save also writes any PlayerPrefs value set just before UpdateTop, such as the
			// tournament or clan id keys.
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Handles a platform's friend list: it maps the platform's friend ids to game user ids,
		/// requests their game info, and rebuilds the friends top from the accumulated _friends.
		/// </summary>
		private void OnFriendsLoaded(SocialPlatform platform)
		{
			if (!SocialManager.Instance.IsLoggedIn(platform))
			{
				return;
			}
			
			// platformMap maps platform friend id to game user id; its values are the ids sent to
			// the server.
			Dictionary<string, string> platformMap;

			if (!SocialManager.Instance.FriendsIdMap.TryGetValue(platform, out platformMap))
			{
				return;
			}

			List<SocialUserData> friendsData = SocialManager.Instance.GetFriendsData(platform).ToList();
			string[] userIds = platformMap.Values.ToArray();

			// With no friends on this platform, listeners are still notified so they can stop
			// waiting, and the friends top is left as it was.
			if (userIds.Length == 0)
			{
				if (FriendsLoaded != null)
				{
					FriendsLoaded();
				}
				
				return;
			}
			
			var infoRequest = new PlayerInfoRequest<PlayerInfoResult>(userIds);
			
			infoRequest.Complete += delegate(HttpRequest infoTask)
				{
					foreach (var playerInfo in infoRequest.PlayerInfos)
					{
						// Reverse lookup from game user id to platform friend id, then to that
						// friend's platform data; First throws if either lookup finds no match.
						string socialId = platformMap.First(i => i.Value == playerInfo.Key).Key;
						SocialUserData userData = friendsData.First(d => d.Id == socialId);
						
						PlayerGameData info;
						
						if (_friends.TryGetValue(playerInfo.Key, out info))
						{
							// An entry that already exists takes platform and picture only from
							// FB; for other platforms it keeps its earlier platform and picture.
							if (platform == SocialPlatform.FB)
							{
								info.Platform = platform;
								info.PictureUrl = userData.PictureUrl;
							}
							
							info.Name = playerInfo.Value.Name;
							info.Rating = playerInfo.Value.Rating;
							info.Experience = playerInfo.Value.Experience;
							info.MapId = playerInfo.Value.MapId;
						}
						else
						{
							_friends[playerInfo.Key] = new PlayerGameData
							                           {
								                           Platform = platform,
								                           PictureUrl = userData.PictureUrl,
								                           UserId = playerInfo.Key,
								                           Name = playerInfo.Value.Name,
								                           Rating = playerInfo.Value.Rating,
								                           Experience = playerInfo.Value.Experience,
								                           MapId = playerInfo.Value.MapId
							                           };
						}
					}
					
					// The friends top is replaced with every known friend, from all platforms,
					// unsorted; sorting happens when GetFriendsTop calls UpdateTop.
					_tops[TopType.Friends].Top = _friends.Values.ToList();
					
					if (FriendsLoaded != null)
					{
						FriendsLoaded();
					}
				};
			infoRequest.Error += delegate(HttpRequest request)
				{
					GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PlayerInfoError, request.ErrorCode));					
				};

			infoRequest.Start();
		}

		private const string TournamentIdPrefsKey = "tournamentTopId";

		/// <summary>
		/// Returns null when the held list is served, or else the running task queue so the caller
		/// can track or stop it; the callback runs in both cases.
		/// </summary>
		public TaskQueue<IRatingTask> GetTournamentTop(string tournamentId, Action<List<PlayerGameData>> callback)
		{
			// A different tournament id means the saved order belongs to another tournament, so it
			// is deleted and the list is fetched again even if one is held.
			bool cacheInvalid = PlayerPrefs.GetString(TournamentIdPrefsKey) != tournamentId;
			
			if (cacheInvalid)
			{
				PlayerPrefs.DeleteKey(_tops[TopType.Tournament].CachedTopKey);
				PlayerPrefs.DeleteKey(TournamentIdPrefsKey);
				PlayerPrefs.Save();
			}
			
			var topInstance = _tops[TopType.Tournament];
			
			if (!cacheInvalid && topInstance.Top != null)
			{
				UpdateTop(TopType.Tournament);

				if (callback != null)
				{
					callback(topInstance.Top);
				}

				return null;
			}
			
			var ratingRequest = new TournamentRatingRequest(tournamentId);
			// This task reads the user ids from ratingRequest only when started, so it must not
			// start before the rating request has filled Users; it is added to the queue after
			// that request.
			var playerInfoRequest = new LoadPlayerInfoTask(ratingRequest);
			var tasks = new TaskQueue<IRatingTask>(1, false, TaskQueueMode.StartAway);
			
			tasks.Complete += delegate(IRatingTask task)
				{
					var users = ratingRequest.Users;
					var playerInfos = playerInfoRequest.PlayerInfos;

					var playerGameDatas = new List<PlayerGameData>();

					foreach (var user in users)
					{
						PlayerInfoResult playerInfo;

						if (playerInfos.TryGetValue(user, out playerInfo))
						{
							playerGameDatas.Add(new PlayerGameData(user, playerInfo));
						}
						else
						{
							Debug.LogError("No player info received for userId = " + user);
						}
					}
					
					// Descending by rating, before UpdateTop applies its own CompareTo sort.
					playerGameDatas.Sort((a, b) => b.Rating - a.Rating);

					topInstance.Top = playerGameDatas;

					// Not saved here; the PlayerPrefs.Save in UpdatePlacementChanges, reached
					// through UpdateTop, writes it.
					PlayerPrefs.SetString(TournamentIdPrefsKey, tournamentId);

					UpdateTop(TopType.Tournament);

					if (callback != null)
					{
						callback(playerGameDatas);
					}
				};
			tasks.Error += delegate(IRatingTask request)
				{
					GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.RatingError));
				};
			tasks.Add(new TournamentRatingRequestTask(ratingRequest));
			tasks.Add(playerInfoRequest);
			tasks.Start();
			
			return tasks;
		}

		private const string ClanIdPrefsKey = "clanTopId";
		
		/// <summary>
		/// Same pattern as the tournament top, but the member ids come from the caller, and
		/// forceUpdate skips the held list. A different stored clan id clears both the saved order
		/// and the held list.
		/// </summary>
		public TaskQueue<IRatingTask> GetClanTop(string clanId, string[] members, bool forceUpdate, Action<List<PlayerGameData>> callback)
		{
			string clanTopId = PlayerPrefs.GetString(ClanIdPrefsKey);
			if ((clanTopId != clanId) && (_tops.ContainsKey(TopType.Clan)))
			{
				PlayerPrefs.DeleteKey(_tops[TopType.Clan].CachedTopKey);
				PlayerPrefs.DeleteKey(ClanIdPrefsKey);
				PlayerPrefs.Save();
				_tops[TopType.Clan].Top = null;
			}

			var topInstance = _tops[TopType.Clan];

			if ((topInstance.Top != null) && (!forceUpdate))
			{
				// false: the local player is not added to a clan board they are missing from,
				// though an existing row is still refreshed.
				UpdateTop(TopType.Clan, false);

				if (callback != null)
				{
					callback(topInstance.Top);
				}

				return null;
			}

			var playerInfoRequest = new LoadPlayerInfoTask(members);
			var tasks = new TaskQueue<IRatingTask>(1, false, TaskQueueMode.StartAway);

			tasks.Complete += delegate(IRatingTask task)
			{
				var playerInfos = playerInfoRequest.PlayerInfos;

				var playerGameDatas = new List<PlayerGameData>();

				// Members without returned info are logged and left out, so the list can be
				// shorter than members.
				foreach (var user in members)
				{
					PlayerInfoResult playerInfo;

					if (playerInfos.TryGetValue(user, out playerInfo))
					{
						playerGameDatas.Add(new PlayerGameData(user, playerInfo));
					}
					else
					{
						Debug.LogError("No player info received for userId = " + user);
					}
				}

				playerGameDatas.Sort((a, b) => b.Rating - a.Rating);

				topInstance.Top = playerGameDatas;

				PlayerPrefs.SetString(ClanIdPrefsKey, clanId);

				UpdateTop(TopType.Clan, false);

				if (callback != null)
				{
					callback(playerGameDatas);
				}
			};
			tasks.Error += delegate(IRatingTask request)
			{
				GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PlayerInfoError));
			};
			tasks.Add(playerInfoRequest);
			tasks.Start();

			return tasks;
		}
		
		private const string ClanIdDonatePrefsKey = "clanDonateTopId";
		
		/// <summary>
		/// Ranks clan members by experience from donations since the start of the week; only users
		/// found in this week's logs appear, so members who did not donate are absent.
		/// </summary>
		public TaskQueue<IRatingTask> GetClanDonateTop(bool forceUpdate, Action<List<ClanBankTopMemberData>> callback)
		{
			if (PlayerPrefs.GetString(ClanIdDonatePrefsKey) != _logic.Clan.id && _tops.ContainsKey(TopType.ClanDonate))
			{
				PlayerPrefs.DeleteKey(_tops[TopType.ClanDonate].CachedTopKey);
				PlayerPrefs.DeleteKey(ClanIdDonatePrefsKey);
				PlayerPrefs.Save();
				_tops[TopType.ClanDonate].Top = null;
			}

			var topInstance = _tops[TopType.ClanDonate];

			if ((topInstance.Top != null) && (!forceUpdate))
			{
				UpdateTop(TopType.ClanDonate, false);

				if (callback != null)
				{
					// Each entry is cast to ClanBankTopMemberData; the list holds
					// ClanDonateMemberData objects built in CreateClanDonateMemberData.
					callback(topInstance.Top.ConvertAll(x => (ClanBankTopMemberData)x));
				}

				return null;
			}

			List<DonateLog> donateLogs = GetDonateLogs();
			string[] members = GetUniqueUserIds(donateLogs);

			var playerInfoRequest = new LoadPlayerInfoTask(members);
			var tasks = new TaskQueue<IRatingTask>(1, false, TaskQueueMode.StartAway);

			tasks.Complete += task => CreateClanDonateMemberData(members, playerInfoRequest, topInstance, donateLogs, callback);
			tasks.Error += request => GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PlayerInfoError));
			tasks.Add(playerInfoRequest);
			tasks.Start();

			return tasks;
		}

		/// <summary>
		/// Collects each user id once from the logs; the order of the returned array is not tied to
		/// the order of the logs.
		/// </summary>
		private string[] GetUniqueUserIds(List<DonateLog> logs)
		{
			var hashSet = new HashSet<string>();
			foreach (DonateLog donateLog in logs)
			{
				hashSet.Add(donateLog.userId);
			}
			return hashSet.ToArray();
		}
		
		/// <summary>
		/// Completion handler for the donation board: builds an entry per user with returned info,
		/// carrying that user's summed donation experience. There is no explicit sort here, so the
		/// order comes from the CompareTo sort in UpdateTop.
		/// </summary>
		private void CreateClanDonateMemberData(string[] members, LoadPlayerInfoTask playerInfoRequest, TopInstance topInstance, List<DonateLog> donateLogs, Action<List<ClanBankTopMemberData>> callback)
		{
			var playerInfos = playerInfoRequest.PlayerInfos;
			var playerGameDatas = new List<PlayerGameData>();

			foreach (var user in members)
			{
				PlayerInfoResult playerInfo;

				if (playerInfos.TryGetValue(user, out playerInfo))
				{
					playerGameDatas.Add(new ClanDonateMemberData(user, GetClanDonateExp(user, donateLogs), playerInfo));
				}
				else
				{
					Debug.LogError("No player info received for userId = " + user);
				}
			}

			topInstance.Top = playerGameDatas;

			PlayerPrefs.SetString(ClanIdDonatePrefsKey, _logic.Clan.id);

			UpdateTop(TopType.ClanDonate, false);

			if (callback != null)
			{
				callback(playerGameDatas.ConvertAll(x => (ClanBankTopMemberData)x));
			}
		}
		
		/// <summary>
		/// Keeps logs whose time is strictly after the start of the current week; a log stamped
		/// exactly at the start is excluded, and null clan logs give an empty list.
		/// </summary>
		private List<DonateLog> GetDonateLogs()
		{
			List<DonateLog> donateLogs = new List<DonateLog>();
			DonateLog[] logs = _logic.Clan.donateLogs ?? new DonateLog[0];
			long startOfWeek = Converter.GetUnixTimeFromDateTime(Converter.GetStartOfWeekDateTime());
			
			foreach (DonateLog donateLog in logs)
			{
				if (startOfWeek < donateLog.time)
				{
					donateLogs.Add(donateLog);
				}
			}
			
			return donateLogs;
		}
		
		/// <summary>
		/// Adds up the experience of each of the user's donations, converting every log's resources
		/// separately, then returns the total; a user with no logs gets 0.
		/// </summary>
		private int GetClanDonateExp(string userId, List<DonateLog> logs)
		{
			int expAmount = 0;
			foreach (DonateLog donateLog in logs)
			{
				if (donateLog.userId == userId)
				{
					expAmount += _logic.Queries.ClanDonateResourcesToExp(donateLog.resources);
				}
			}
			return expAmount;
		}
		
		private const string ClanIdSpeedupPrefsKey = "clanSpeedupTopId";
		
		/// <summary>
		/// Mirrors GetClanDonateTop, but ranks by speedup amounts from this week's speedup logs and
		/// uses its own PlayerPrefs keys.
		/// </summary>
		public TaskQueue<IRatingTask> GetClanSpeedupTop(bool forceUpdate, Action<List<ClanBankTopMemberData>> callback)
		{
			if (PlayerPrefs.GetString(ClanIdSpeedupPrefsKey) != _logic.Clan.id && _tops.ContainsKey(TopType.ClanSpeedup))
			{
				PlayerPrefs.DeleteKey(_tops[TopType.ClanSpeedup].CachedTopKey);
				PlayerPrefs.DeleteKey(ClanIdSpeedupPrefsKey);
				PlayerPrefs.Save();
				_tops[TopType.ClanSpeedup].Top = null;
			}

			var topInstance = _tops[TopType.ClanSpeedup];

			if ((topInstance.Top != null) && (!forceUpdate))
			{
				UpdateTop(TopType.ClanSpeedup, false);

				if (callback != null)
				{
					callback(topInstance.Top.ConvertAll(x => (ClanBankTopMemberData)x));
				}

				return null;
			}
			
			List<SpeedupLog> speedupLogs = GetSpeedupLogs();
			string[] members = GetUniqueUserIds(speedupLogs);

			var playerInfoRequest = new LoadPlayerInfoTask(members);
			var tasks = new TaskQueue<IRatingTask>(1, false, TaskQueueMode.StartAway);

			tasks.Complete += task => CreateClanSpeedupMemberData(members, playerInfoRequest, topInstance, speedupLogs, callback);
			tasks.Error += request => GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.PlayerInfoError));
			tasks.Add(playerInfoRequest);
			tasks.Start();

			return tasks;
		}
		
		private string[] GetUniqueUserIds(List<SpeedupLog> logs)
		{
			var hashSet = new HashSet<string>();
			foreach (SpeedupLog speedupLog in logs)
			{
				hashSet.Add(speedupLog.userId);
			}
			return hashSet.ToArray();
		}
		
		/// <summary>
		/// Completion handler for the speedup board; each entry carries the user's summed speedup
		/// amount and is ordered by UpdateTop's sort.
		/// </summary>
		private void CreateClanSpeedupMemberData(string[] members, LoadPlayerInfoTask playerInfoRequest, TopInstance topInstance, List<SpeedupLog> logs, Action<List<ClanBankTopMemberData>> callback)
		{
			var playerInfos = playerInfoRequest.PlayerInfos;
			var playerGameDatas = new List<PlayerGameData>();

			foreach (var user in members)
			{
				PlayerInfoResult playerInfo;

				if (playerInfos.TryGetValue(user, out playerInfo))
				{
					playerGameDatas.Add(new ClanSpeedupMemberData(user, GetClanSpeedupAmount(user, logs), playerInfo));
				}
				else
				{
					Debug.LogError("No player info received for userId = " + user);
				}
			}

			topInstance.Top = playerGameDatas;

			PlayerPrefs.SetString(ClanIdSpeedupPrefsKey, _logic.Clan.id);

			UpdateTop(TopType.ClanSpeedup, false);

			if (callback != null)
			{
				callback(playerGameDatas.ConvertAll(x => (ClanBankTopMemberData)x));
			}
		}
		
		private List<SpeedupLog> GetSpeedupLogs()
		{
			List<SpeedupLog> speedupLogs = new List<SpeedupLog>();
			SpeedupLog[] logs = _logic.Clan.speedupLogs ?? new SpeedupLog[0];
			long startOfWeek = Converter.GetUnixTimeFromDateTime(Converter.GetStartOfWeekDateTime());
			
			foreach (SpeedupLog donateLog in logs)
			{
				if (startOfWeek < donateLog.time)
				{
					speedupLogs.Add(donateLog);
				}
			}
			
			return speedupLogs;
		}
		
		/// <summary>
		/// Sums amounts as long, casting each log's amount before adding.
		/// </summary>
		private long GetClanSpeedupAmount(string userId, List<SpeedupLog> logs)
		{
			long amount = 0;
			foreach (SpeedupLog donateLog in logs)
			{
				if (donateLog.userId == userId)
				{
					amount += (long)donateLog.amount;
				}
			}
			return amount;
		}
		
		/// <summary>
		/// Runs GetClanTop with the dictionary keys as member ids, then pairs each returned entry
		/// with its T1 record through creator; entries whose user id is not a key are logged and
		/// skipped.
		/// </summary>
		public TaskQueue<IRatingTask> GetClanMemberTop<T1, T2>(string clanId, Dictionary<string, T1> clanMembers, bool forceUpdate, Func<PlayerGameData, T1 , T2> creator, Action<List<T2>> callback)
		{
			return GetClanTop(	clanId,
								clanMembers.Keys.ToArray(),
								forceUpdate,
								playerGameDatas =>
								{
									var members = new List<T2>();
									
									foreach (var playerGameData in playerGameDatas)
									{
										if (clanMembers.ContainsKey(playerGameData.UserId))
										{
											T1 member = clanMembers[playerGameData.UserId];
											
											members.Add(creator(playerGameData, member));
										}
										else
										{
											Debug.LogError("No " + typeof(T1).ToString() + " data was found for " + playerGameData.UserId);
										}
									}
									
									callback(members);
								});
		}

		
		/// <summary>
		/// Adapts a tournament rating request to the IRatingTask interface, forwarding its HTTP
		/// completion and error as task callbacks.
		/// </summary>
		private class TournamentRatingRequestTask : IRatingTask
		{
			public readonly TournamentRatingRequest Request;

			public TournamentRatingRequestTask(TournamentRatingRequest request)
			{
				Request = request;
			}

			public void Start()
			{
				Request.Complete += CompleteRequest;
				Request.Error += ErrorRequest;

				Request.Start();
			}

			public void Stop()
			{
				Request.Stop();
			}

			public Action<IRatingTask> Complete { get; set; }

			public Action<IRatingTask> Error { get; set; }

			public int Priority
			{
				get { return 0; }
			}

			private void CompleteRequest(HttpRequest request)
			{
				if (Complete != null)
				{
					Complete(this);
				}
			}

			private void ErrorRequest(HttpRequest request)
			{
				if (Error != null)
				{
					Error(this);
				}
			}
		}

		/// <summary>
		/// Loads player info either for a fixed list of user ids or for the users of a tournament
		/// request, read at Start. PlayerInfos reads the inner request, which only exists after
		/// Start, so it may be read only after completion.
		/// </summary>
		private class LoadPlayerInfoTask : IRatingTask
		{
			private readonly TournamentRatingRequest _tournamentRequest;
			private string[] _users;
			private PlayerInfoRequest<PlayerInfoResult> _request;

			public LoadPlayerInfoTask(TournamentRatingRequest tournamentRequest)
			{
				_tournamentRequest = tournamentRequest;
			}

			public LoadPlayerInfoTask(string[] users)
			{
				_users = users;
			}

			public Dictionary<string, PlayerInfoResult> PlayerInfos
			{
				get { return _request.PlayerInfos; }
			}

			public void Start()
			{
				if (_tournamentRequest != null)
				{
					_users = _tournamentRequest.Users;
				}
				
				_request = new PlayerInfoRequest<PlayerInfoResult>(_users);
				_request.Complete += CompleteRequest;
				_request.Error += ErrorRequest;
				_request.Start();
			}

			public void Stop()
			{
				if (_request != null)
				{
					_request.Stop();
				}
			}

			public Action<IRatingTask> Complete { get; set; }

			public Action<IRatingTask> Error { get; set; }

			public int Priority
			{
				get { return 0; }
			}

			private void CompleteRequest(HttpRequest request)
			{
				Complete(this);
			}

			private void ErrorRequest(HttpRequest request)
			{
				Error(this);
			}

		}
	}
}
