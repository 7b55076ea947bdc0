/*
 * Builds and serves per-server brain data: the list of brains that are ready, the services for
 * each server, permission lookups and address parsing. Stores, server services and sync services
 * are created lazily by EnsureServerLoaded under a lock and cached in dictionaries keyed by server
 * id. Every public getter calls it before reading those dictionaries. GetBrainItems and
 * GetUnavailableBrains read brain state from the local database, and the unavailable entries can
 * then be passed to NotifyUnavailableBrains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client.Brains;
using WelreLio.Client.Data;
using WelreLio.Client.Storage;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Paths;
using WelreLio.Core.Results;
using WelreLio.Sys.Text;

namespace WelreLio.Client
{
	public partial class BrainManager
	{
	    /// <summary>
	    /// Passes the text and key straight to EncodedStringTable.Decode; the log messages below
	    /// are built from its results.
	    /// </summary>
	    private static string DecodeText(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Returns one item per entry of this server whose local state is Ready, skipping local
		/// brains whose store cannot be opened.
		/// </summary>
		private List<BrainListItem> GetBrainItems(Guid serverId, SyncService syncService)
		{
			var result = new List<BrainListItem>();
			var store = GetBrainStore(serverId);
			// Materialised once so that the loop can index it.
			var entries = brainEntries.Where(e => e.ServerId == serverId).ToArray();

			for (int i = 0; i < entries.Count(); i++)
			{
				var entry = entries[i];

				// only brains that are ready in the local database are listed
				using (var db = LocalDatabaseFactory.Open())
				{
					// Entries with no state record are skipped as well as those in any status
					// other than Ready.
					var state = db.Find<BrainState>(entry.BrainId);
					if (state == null || state.Status != BrainStatus.Ready)
						continue;
				}

				var address = GetBrainAddress(serverId, entry.BrainId, false);
				var pathInfo = BrainPathResolver.Resolve(address);
				var title = BrainTitles.GetTitle(entry.BrainId);
				BrainInfo.Summary summary;
				bool isLocal;
				// Only local brains are opened to read their settings; other brains get a summary
				// that holds only the id.
				if (AddressKinds.GetKind(address) == BrainLocationKind.Local)
				{
					var openResult = store.Open(entry.BrainId);
					if (!openResult.IsSuccess())
					{
						// Logs the server id, brain id and first error from the failed open, then
						// skips the brain instead of aborting the whole list.
						Log.Error(StringFormatter.Format(DecodeText("\r30\u000C\u0002\nU\u0008ìªöýë\u0086ÏÆÚ«§ð¤»\u0091\u0098\u009A\u0094ez0qqW\u000CFI$:uv", "Ê\u001A`\u0006¹\"õH\u0011s\u000EØÆ*¼_R") + string.Format("{0}", serverId) + DecodeText("\t\u000CQH !!l}", "ìö\u0089·%¿öetù") + string.Format("{0}", entry.BrainId) + DecodeText("", "§q\u009D\u001D¾¢") + openResult.Errors[0], Array.Empty<object>()), 1581);
						continue;
					}
					summary = BrainInfo.Summary.FromSettings(entry.BrainId, openResult.BrainSettings);
					isLocal = true;
				}
				else
				{
					summary = new BrainInfo.Summary { BrainId = entry.BrainId };
					isLocal = false;
				}

				// A stored 0 means no mode was set and becomes Automatic; any other value is cast
				// directly, so a stored 2 becomes BrainSyncMode value 2.
				var syncMode = entry.SyncMode != 0 ? (BrainSyncMode)entry.SyncMode : BrainSyncMode.Automatic;
				var serverLink = GetServerLink(serverId, summary.BrainId);

				result.Add(new BrainListItem(summary, serverId, store, syncService, address, pathInfo, syncMode, isLocal, title, serverLink));
			}
			return result;
		}

		public ServerLink GetServerLink(Guid serverId, Guid brainId)
		{
			// SingleOrDefault gives null for an unknown server and throws if two servers share the
			// id.
			var server = servers.SingleOrDefault(s => s.ServerId == serverId);
			if (server != null)
				return ServerLink.Create(brainId, server.ServerId, server.ServerUrl, server.ServerName, server.UserName, server.AuthToken, null);
			return null;
		}

		public List<BrainEntry> GetUnavailableBrains()
		{
			List<BrainEntry> result = new List<BrainEntry>();
			using (var db = LocalDatabaseFactory.Open())
			{
				// Each entry has its own try/catch, so an error on one entry is logged and the
				// scan carries on with the rest.
				foreach (var entry in db.GetAll<BrainEntry>())
				{
					try
					{
						var state = db.Find<BrainState>(entry.BrainId);
						if (state != null)
						{
							if (state.Status == BrainStatus.Deleted || state.Status == BrainStatus.Moved || state.Status == BrainStatus.Missing)
							{
								// A state whose ServerKey is empty counts for any server;
								// otherwise it must equal the entry's server id as a string.
								if (string.IsNullOrEmpty(state.ServerKey) || state.ServerKey == entry.ServerId.ToString())
								{
									Log.Info(StringFormatter.Format(DecodeText("\u0007':89D\u0008\u001D\u000BòòþáùÇ\u008AÓÊÞ¯£ô", "") + string.Format("{0}", state.Id) + DecodeText("", "") + string.Format("{0}", state.Status) + DecodeText("7", "³Ìm+\u007F\\"), Array.Empty<object>()), 1637);
									result.Add(entry);
								}
							}
						}
					}
					catch (Exception ex)
					{
						Log.Error(StringFormatter.Format(DecodeText("iKY$8;?2\nK\u0005\u0011éëëµý×ÞÔÕÏ²¤º¼Â\u009D\u009F×\u0099cy4xM[BBN1)7z\u0003\u001A\u000E\u001F\u0013÷±²", "*éq¦<îA}\u0001t") + ex.Message + DecodeText(">", "DÒ5ç\u0004ç\"\u008B") + ex.StackTrace, Array.Empty<object>()), 1643);
					}
				}
			}
			return result;
		}

		public void NotifyUnavailableBrains(List<BrainEntry> entries, NotificationMessage message)
		{
			foreach (var entry in entries)
			{
				// One notification is fired per entry, each at that brain's address.
				FireNotification(GetBrainAddress(entry.ServerId, entry.BrainId, false), "", message, false);
			}
		}

		public BrainListItem GetBrainItem(Guid brainId, Guid serverId)
		{
			// If the brain is not in the first listing, ListBrains is called again with its fourth
			// argument set to true, and that second result is searched.
			var items = ListBrains(serverId, true, true, false);
			if (items.SingleOrDefault(item => item.BrainId == brainId) == null)
			{
				items = ListBrains(serverId, true, true, true);
			}
			return items.SingleOrDefault(item => item.BrainId == brainId);
		}

		public BrainStore GetBrainStore(Guid serverId)
		{
			EnsureServerLoaded(serverId);
			return brainStores[serverId];
		}

		public ServerService GetServerService(Guid serverId)
		{
			EnsureServerLoaded(serverId);
			return serverServices[serverId];
		}

		public SyncService GetSyncService(Guid serverId)
		{
			EnsureServerLoaded(serverId);
			// The local server never gets a sync service, so this returns null for it rather than
			// throwing.
			if (!syncServices.ContainsKey(serverId))
				return null;
			return syncServices[serverId];
		}

		private void EnsureServerLoaded(Guid serverId)
		{
			// The lock keeps two callers from building the same server's store and services twice;
			// the store entry is added last and marks the server as loaded.
			lock (loadLock)
			{
				if (!brainStores.ContainsKey(serverId))
				{
					var store = ServiceLocator.Resolve<BrainStore>();
					List<Guid> groupIds;
					if (serverId != ServerEntry.LocalServerId)
					{
						// Single throws if the server id or its account is not found.
						var server = servers.Single(s => s.ServerId == serverId);
						groupIds = server.GroupIds;
						var account = GetAccounts().Single(a => a.Id == server.AccountId);
						var connection = ServerConnectionFactory.Create(account, server);
						serverServices[serverId] = new ServerService(connection);
						syncServices[serverId] = SyncServiceFactory.Create(connection, serverId);
					}
					else
					{
						groupIds = new List<Guid>();
					}
					store.Initialize(groupIds, serverId, BrainStoreKind.Managed, GetServerFolder(serverId), brainId => GetBrainFolder(serverId, brainId), GetPermission);
					brainStores[serverId] = store;
				}
			}
		}

		/// <summary>
		/// Picks the strongest record matching the user or one of their groups: Owner wins at once,
		/// otherwise the first match is kept and replaced only when it is Read and a Write appears.
		/// Records Read, Write gives Write; returns null if none match.
		/// </summary>
		private IBrainPermission GetPermission(Guid brainId, Guid userId, List<Guid> groupIds)
		{
			PermissionRecord best = null;
			using (var db = LocalDatabaseFactory.Open())
			{
				foreach (var record in db.GetPermissions(brainId))
				{
					if (record.PrincipalId == userId || groupIds.Contains(record.PrincipalId))
					{
						if (record.Level == AccessLevel.Owner)
						{
							best = record;
							break;
						}
						if (best == null)
						{
							best = record;
						}
						else if (best.Level == AccessLevel.Read && record.Level == AccessLevel.Write)
						{
							best = record;
						}
					}
				}
			}
			return best;
		}

		public Account GetAccount(Guid serverId)
		{
			var server = servers.Single(s => s.ServerId == serverId);
			return GetAccounts().Single(a => a.Id == server.AccountId);
		}

		public bool IsAccountInUse(Account account)
		{
			// True when at least one server refers to the account.
			return servers.Count(s => s.AccountId == account.Id) > 0;
		}

		public bool TryParseAddress(string text, out string host, out string path, out Guid brainId, out string query)
		{
			BrainAddress address;
			// Passes false to the full overload and discards the parsed address.
			return TryParseAddress(false, text, out host, out path, out brainId, out query, out address);
		}

		public bool TryParseAddress(string text, out string host, out string path, out Guid brainId, out string query, out BrainAddress address)
		{
			// Same parse, but passes true and hands the address back.
			return TryParseAddress(true, text, out host, out path, out brainId, out query, out address);
		}
	}
}
