/*
 * Restores the saved player in the constructor, and Init registers with the server only when
 * nothing was saved. Every social sign-in reaches Auth, which picks the first signed-in platform
 * whose id differs from the saved link and starts a server check. That check leads either to a
 * link or to a conflict choice. The _linking flag lets only one such flow run at a time and is
 * cleared on every way the flow ends. Save keeps memory and PlayerPrefs in step and then raises
 * AuthDataSaved.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using JsonFx.Json;
using Elravan.Network;
using Elravan.Server;
using Elravan.Social;
using UnityEngine;

namespace Elravan.Auth
{
	/// <summary>
	/// Keeps the player's user id, auth key and social links in PlayerPrefs. A device without them
	/// registers with its open identifier as the key and that key's SHA-1 as the signature. A
	/// social account the player signs in to is linked to the player unless the server has it
	/// linked to another player; then the player chooses which progress to keep, and choosing the
	/// other one switches to it and reloads the game.
	/// </summary>
	public class AuthManager : IAuthManager
	{
		private const string UserIdKey = "auth_user_id";
		private const string AuthKeyKey = "auth_key";
		private const string LinksKey = "auth_links";

		private readonly IOdinProvider _odinProvider;
		private readonly ISocialManager _socialManager;
		private readonly ILinkConflictResolverFactory _uiFactory;
		private readonly IAppReloader _reloader;

		/// <summary>
		/// True while a check, link or conflict choice is in progress; Auth does nothing while it
		/// is set, so a sign-in during a flow is dropped rather than queued.
		/// </summary>
		private bool _linking;

		public AuthManager(IOdinProvider odinProvider, ISocialManager socialManager, ILinkConflictResolverFactory uiFactory, IAppReloader reloader)
		{
			_odinProvider = odinProvider;
			_socialManager = socialManager;
			_uiFactory = uiFactory;
			_reloader = reloader;

			// Saved data counts only when both the id and the key exist; missing links read as an
			// empty map.
			if (PlayerPrefs.HasKey(UserIdKey) && PlayerPrefs.HasKey(AuthKeyKey))
			{
				var links = JsonReader.Deserialize<Dictionary<string, string>>(PlayerPrefs.GetString(LinksKey, "{}"));
				AuthData = new AuthData(PlayerPrefs.GetString(UserIdKey), PlayerPrefs.GetString(AuthKeyKey), links);
			}

			if (_socialManager != null)
			{
				// Sign-ins pass false, so a conflict found this way shows the relink screens
				// rather than the selectors.
				_socialManager.LoggedIn += platform => Auth(false);
			}
		}

		public event Action AuthDataSaved;

		public AuthData AuthData { get; private set; }

		public void Init(Action onDone, Action<ServerError> onError)
		{
			if (AuthData != null)
			{
				onDone();
				return;
			}

			var key = _odinProvider.GetOdin();
			var request = new RegisterRequest(key, Signature(key));
			request.Complete += r =>
			{
				var result = request.Result;
				// Errors map as follows: a server error code is passed on; no result, or an empty
				// user id without a code, gives AuthError; a failed request gives UnknownError.
				if (result == null || result.Error != ServerError.None || string.IsNullOrEmpty(result.UserId))
				{
					onError(result != null && result.Error != ServerError.None ? result.Error : ServerError.AuthError);
					return;
				}
				Save(new AuthData(result.UserId, result.AuthKey));
				onDone();
			};
			request.Error += r => onError(ServerError.UnknownError);
			request.Start();
		}

		public void Auth(bool autoAuth)
		{
			if (AuthData == null || _socialManager == null || _linking)
			{
				return;
			}

			foreach (var platform in _socialManager.Platforms)
			{
				if (!_socialManager.IsLoggedIn(platform))
				{
					continue;
				}
				var code = LinkCodes.Get(platform);
				var socialId = _socialManager.GetId(platform);
				// Platforms without a link code or an id, or already linked to this id, are
				// skipped; only the first remaining platform is handled per call.
				if (code == null || string.IsNullOrEmpty(socialId) || AuthData.GetLink(code) == socialId)
				{
					continue;
				}
				Link(platform, code, socialId, autoAuth);
				return;
			}
		}

		public void Clear()
		{
			PlayerPrefs.DeleteKey(UserIdKey);
			PlayerPrefs.DeleteKey(AuthKeyKey);
			PlayerPrefs.DeleteKey(LinksKey);
			PlayerPrefs.Save();
			AuthData = null;
		}

		private void Link(SocialPlatform platform, string code, string socialId, bool autoAuth)
		{
			_linking = true;

			var check = new LinkRequest(UrlType.CheckLink, "Check link", new Dictionary<string, string> { { "code", code }, { "socialId", socialId } });
			check.Complete += r =>
			{
				var reply = r.JsonBody;
				if (reply == null || reply.ContainsKey("error"))
				{
					_linking = false;
					return;
				}
				object userId;
				// No owner, or this player as the owner, means the account can be linked without
				// force.
				if (!reply.TryGetValue("userId", out userId) || (string)userId == AuthData.UserId)
				{
					CreateLink(code, socialId, false);
					return;
				}

				// The other player's data carries the server's key and only the link being
				// checked.
				var other = new AuthData((string)userId, (string)reply["authKey"], new Dictionary<string, string> { { code, socialId } });
				// Facebook is the primary platform; every other platform uses the secondary
				// screens.
				var primary = platform == SocialPlatform.Facebook;
				var resolver = autoAuth
					? (primary ? _uiFactory.CreatePrimarySelector() : _uiFactory.CreateSecondarySelector())
					: (primary ? _uiFactory.CreatePrimaryRelink() : _uiFactory.CreateSecondaryRelink());
				resolver.Show(AuthData, other, selected =>
				{
					// Null means no choice was made, and the flow ends with nothing changed.
					if (selected == null)
					{
						_linking = false;
					}
					else if (selected.UserId == AuthData.UserId)
					{
						// The social account moves over to the current player.
						CreateLink(code, socialId, true);
					}
					else
					{
						_linking = false;
						// Saving before the reload makes the restarted game sign in as the chosen
						// player.
						Save(selected);
						// The loading UI stays until the game has started again as the chosen player.
						_uiFactory.CreateLoadingUi().Show();
						_reloader.ReloadApp();
					}
				}, () => _linking = false);
			};
			check.Error += r =>
			{
				_linking = false;
			};
			check.Start();
		}

		private void CreateLink(string code, string socialId, bool force)
		{
			var fields = new Dictionary<string, string>
			{
				{ "userId", AuthData.UserId },
				{ "authKey", AuthData.AuthKey },
				{ "code", code },
				{ "socialId", socialId }
			};
			if (force)
			{
				// Force is sent only when the player chose to take the account from the other
				// player.
				fields.Add("force", "true");
			}
			var request = new LinkRequest(UrlType.CreateLink, "Create link", fields);
			request.Complete += r =>
			{
				_linking = false;
				if (r.JsonBody != null && !r.JsonBody.ContainsKey("error"))
				{
					// The links are copied into a new dictionary, so the current AuthData's map
					// stays unchanged until Save replaces it.
					var links = new Dictionary<string, string>(AuthData.Links);
					links[code] = socialId;
					Save(new AuthData(AuthData.UserId, AuthData.AuthKey, links));
				}
			};
			request.Error += r => _linking = false;
			request.Start();
		}

		private void Save(AuthData authData)
		{
			// AuthData is set before the event is raised, so listeners read the new player.
			AuthData = authData;
			PlayerPrefs.SetString(UserIdKey, authData.UserId);
			PlayerPrefs.SetString(AuthKeyKey, authData.AuthKey);
			PlayerPrefs.SetString(LinksKey, JsonWriter.Serialize(authData.Links));
			PlayerPrefs.Save();
			if (AuthDataSaved != null)
			{
				AuthDataSaved();
			}
		}

		private static string Signature(string key)
		{
			using (var sha = SHA1.Create())
			{
				var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
				var sb = new StringBuilder();
				foreach (var b in hash)
				{
					// Two lowercase hex digits per byte, so the 20-byte hash gives 40 characters.
					sb.Append(b.ToString("x2"));
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// A link call to the server with plain fields.
		/// </summary>
		private class LinkRequest : HttpRequest
		{
			private readonly Dictionary<string, string> _fields;

			public LinkRequest(UrlType urlType, string debugInfo, Dictionary<string, string> fields)
				: base(urlType, debugInfo)
			{
				_fields = fields;
			}

			protected override List<IHttpField> GenerateRequestFields()
			{
				var fields = new List<IHttpField>();
				foreach (var kvp in _fields)
				{
					fields.Add(new HttpVariable(kvp.Key, kvp.Value));
				}
				return fields;
			}
		}
	}
}
