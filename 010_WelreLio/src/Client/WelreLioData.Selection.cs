/*
 * Builds and caches per-library state and assembles the brain entries shown for a library. The
 * first request for a library creates its model under a lock, and for a remote library it also
 * opens a server connection and stores a client and a syncer for it. Brain entries come from the
 * library's brain links, keep only brains whose database record is Ready, open locally stored
 * brains through the model, and add access level and remote details. Pending brains are read from
 * the database so they can be processed in sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client.Data;
using WelreLio.Client.Database;
using WelreLio.Client.Models;
using WelreLio.Common.Text;
using WelreLio.Core;
using WelreLio.Core.Access;
using WelreLio.Core.Brains;
using WelreLio.Core.Brains.Settings;
using WelreLio.Core.Results;

namespace WelreLio.Client
{
	public partial class WelreLioData
	{
	    /// <summary>
	    /// Passes the text and key straight to EncodedStringTable.Decode; every log message in this
	    /// file is built through it.
	    /// </summary>
	    private static string Unprotect(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Returns one entry per usable brain of the library; brains that are missing, not Ready or
		/// fail to open are skipped rather than failing the whole list.
		/// </summary>
		private List<BrainEntry> CreateBrainEntries(Guid libraryId, LibrarySyncer librarySyncer)
		{
			List<BrainEntry> list = new List<BrainEntry>();
			LibraryModel libraryModel = GetLibraryModel(libraryId);
			LibraryBrain[] brainsOfLibrary = libraryBrains.Where((LibraryBrain libraryBrain) => libraryBrain.LibraryId == libraryId).ToArray();
			for (int i = 0; i < brainsOfLibrary.Count(); i++)
			{
				LibraryBrain libraryBrain = brainsOfLibrary[i];
				// Each brain gets its own short-lived context, which is disposed before the brain
				// is opened.
				using (BrainDbContext db = DbContextFactory.Create())
				{
					BrainRecord brainRecord = db.Find<BrainRecord>(libraryBrain.BrainId);
					if (brainRecord == null || brainRecord.State != BrainState.Ready)
					{
						continue;
					}
				}
				BrainLocation location = GetBrainLocation(libraryId, libraryBrain.BrainId, false);
				BrainAccessInfo accessInfo = BrainAccess.GetAccessInfo(location);
				string displayName = BrainNames.GetDisplayName(libraryBrain.BrainId);
				BrainDescriptor descriptor;
				bool isOpened;
				// Only local brains are opened to read their settings; any other storage kind gets
				// a descriptor holding just the id and is marked as not opened.
				if (BrainLocations.GetStorageKind(location) == BrainStorageKind.Local)
				{
					BrainOpenResult openResult = libraryModel.OpenBrain(libraryBrain.BrainId);
					if (!openResult.IsSuccess())
					{
						// Logs the first reported error, so this relies on a failed result
						// carrying at least one error.
						Log.Error(StringFormatter.FormatInvariant(Unprotect("ØÄÅßß¥è»¹ý\u0083\u008E\u0086Ùczn\u007Fs\u0004XWM4. 2/C\u000C\u001E\n_óþñé\u0098\u0089", "\u008FHÑôï\\½") + string.Format("{0}", libraryId) + Unprotect("#6\u007FVJ[Wzg", "\u0007«ðkÙ") + string.Format("{0}", libraryBrain.BrainId) + Unprotect("", "!_3&") + openResult.Errors[0], Array.Empty<object>()), 1581);
						continue;
					}
					descriptor = BrainDescriptor.FromSettings(libraryBrain.BrainId, openResult.BrainSettings);
					isOpened = true;
				}
				else
				{
					descriptor = new BrainDescriptor
					{
						BrainId = libraryBrain.BrainId
					};
					isOpened = false;
				}
				// A permission of zero is treated as Owner; any other value is cast across
				// unchanged.
				AccessLevel accessLevel = (AccessLevel)(((int)libraryBrain.Permission != 0) ? (int)libraryBrain.Permission : (int)AccessLevel.Owner);
				// Null when no remote library matches the library id.
				RemoteBrainInfo remoteInfo = GetRemoteBrainInfo(libraryId, descriptor.BrainId);
				list.Add(new BrainEntry(descriptor, libraryId, libraryModel, librarySyncer, location, accessInfo, accessLevel, isOpened, displayName, remoteInfo));
			}
			return list;
		}

		public RemoteBrainInfo GetRemoteBrainInfo(Guid libraryId, Guid brainId)
		{
			// SingleOrDefault throws if two remote libraries share the id, and returns null when
			// none does.
			RemoteLibrary remoteLibrary = remoteLibraries.SingleOrDefault((RemoteLibrary library) => library.LibraryId == libraryId);
			if (remoteLibrary != null)
			{
				return RemoteBrainInfo.Create(brainId, remoteLibrary.LibraryId, remoteLibrary.RemoteId, remoteLibrary.RemoteName, remoteLibrary.RemoteVersion, remoteLibrary.RemoteOwner, null);
			}
			return null;
		}

		public List<LibraryBrain> GetPendingBrains()
		{
			List<LibraryBrain> list = new List<LibraryBrain>();
			using (BrainDbContext db = DbContextFactory.Create())
			{
				// One context serves the whole scan, so a failure on one row is caught below and
				// the loop goes on.
				foreach (LibraryBrain item in db.GetAll<LibraryBrain>())
				{
					try
					{
						BrainRecord brainRecord = db.Find<BrainRecord>(item.BrainId);
						if (brainRecord == null)
						{
							continue;
						}
						// Keeps only brains that are Pending, Importing or Upgrading.
						if (brainRecord.State != BrainState.Pending && brainRecord.State != BrainState.Importing && brainRecord.State != BrainState.Upgrading)
						{
							continue;
						}
						// A brain with an owner is kept only for the library whose id, as a
						// string, equals that owner; an empty owner matches every library.
						if (!string.IsNullOrEmpty(brainRecord.OwnerId) && !(brainRecord.OwnerId == item.LibraryId.ToString()))
						{
							continue;
						}
						Log.Info(StringFormatter.FormatInvariant(Unprotect(".\0\u0003\u0013à«ñöÒÕÛÅÈ¦®ñº\u00AD\u0087\u0084\u009AÛ", "º]I\u0007W0]") + string.Format("{0}", brainRecord.Id) + Unprotect("7wK\u000C@N <*v", "ln(\u0014áX") + string.Format("{0}", brainRecord.State) + Unprotect("I", "ø«¸\nö\u00A0×J¬\u001C\u007Fß"), Array.Empty<object>()), 1637);
						list.Add(item);
					}
					catch (Exception ex)
					{
						Log.Error(StringFormatter.FormatInvariant(Unprotect("Lht{UXZU/h8>4\u0008\u000ER\u0018ôóëøì×Ãßß\u009F²¢ô¼\u0087\u009DÐ\u0094\u0091t\u007FakVLT\u0017\\7-:4\u0012RO", "N¡\u000B\u000E%Fh0þs\u0082âÏâi") + ex.Message + Unprotect("]", "ïÐe1%\u0094Ã}\u0002\u00A0¶") + ex.StackTrace, Array.Empty<object>()), 1643);
					}
				}
			}
			return list;
		}

		public void ProcessBrains(List<LibraryBrain> brains, IBrainProgress progress)
		{
			foreach (LibraryBrain item in brains)
			{
				// Brains are processed one after another on the caller's thread, each with an
				// empty string and false.
				ProcessBrain(GetBrainLocation(item.LibraryId, item.BrainId, false), "", progress, false);
			}
		}

		public BrainEntry FindBrainEntry(Guid brainId, Guid libraryId)
		{
			// Tries the cheaper lookup first and repeats it with the last flag set only when the
			// brain is absent.
			List<BrainEntry> list = GetBrainEntries(libraryId, true, true, false);
			if (list.SingleOrDefault((BrainEntry entry) => entry.BrainId == brainId) == null)
			{
				list = GetBrainEntries(libraryId, true, true, true);
			}
			// Null if the brain is still absent; throws if it appears more than once.
			return list.SingleOrDefault((BrainEntry entry) => entry.BrainId == brainId);
		}

		public LibraryModel GetLibraryModel(Guid libraryId)
		{
			EnsureLibraryLoaded(libraryId);
			// The indexer cannot miss, since EnsureLibraryLoaded has stored the model.
			return libraryModels[libraryId];
		}

		public ServerClient GetServerClient(Guid libraryId)
		{
			EnsureLibraryLoaded(libraryId);
			// A client is stored only for remote libraries, so the local library id has no entry
			// here.
			return serverClients[libraryId];
		}

		public LibrarySyncer GetLibrarySyncer(Guid libraryId)
		{
			EnsureLibraryLoaded(libraryId);
			if (!librarySyncers.ContainsKey(libraryId))
			{
				// The local library never gets a syncer, so callers must handle null.
				return null;
			}
			return librarySyncers[libraryId];
		}

		private void EnsureLibraryLoaded(Guid libraryId)
		{
			lock (libraryLoadLock)
			{
				// The check sits inside the lock so two concurrent callers cannot both build the
				// same library.
				if (libraryModels.ContainsKey(libraryId))
				{
					return;
				}
				LibraryModel libraryModel = ServiceLocator.Resolve<LibraryModel>();
				List<Guid> brainIds;
				if (libraryId != RemoteLibrary.LocalLibraryId)
				{
					// Single throws unless exactly one remote library has this id, and the same
					// holds for its account below.
					RemoteLibrary remoteLibrary = remoteLibraries.Single((RemoteLibrary library) => library.LibraryId == libraryId);
					brainIds = remoteLibrary.BrainIds;
					ServerAccount account = GetServerAccounts().Single((ServerAccount serverAccount) => serverAccount.Id == remoteLibrary.ServerAccountId);
					ServerConnection connection = ServerConnections.Open(account, remoteLibrary);
					ServerClient serverClient = new ServerClient(connection);
					serverClients[libraryId] = serverClient;
					LibrarySyncer librarySyncer = LibrarySyncerFactory.Create(connection, libraryId);
					librarySyncers[libraryId] = librarySyncer;
				}
				else
				{
					brainIds = new List<Guid>();
				}
				libraryModel.Initialize(brainIds, libraryId, LibraryMode.LinkChildren, GetLibraryFolder(libraryId), new Func<Guid, string>((Guid brainId) => GetBrainTitle(libraryId, brainId)), new Func<Guid, Guid, List<Guid>, Link>(FindLink));
				// The model is stored last, so if any earlier step throws, the next call repeats
				// the setup and overwrites any client or syncer already stored.
				libraryModels[libraryId] = libraryModel;
			}
		}

		/// <summary>
		/// Picks a link for the thought or any of the listed thoughts: the first strong link ends
		/// the search; otherwise the first match is kept, except that a weak one gives way to a
		/// later normal one.
		/// </summary>
		private Link FindLink(Guid brainId, Guid thoughtId, List<Guid> thoughtIds)
		{
			LinkRecord bestLink = null;
			using (BrainDbContext db = DbContextFactory.Create())
			{
				foreach (LinkRecord item in db.GetLinks(brainId))
				{
					if (!(item.ThoughtId != thoughtId && !thoughtIds.Contains(item.ThoughtId)))
					{
						if (item.Kind == LinkKind.Strong)
						{
							bestLink = item;
							break;
						}
						if (bestLink == null)
						{
							bestLink = item;
						}
						else if (bestLink.Kind == LinkKind.Weak && item.Kind == LinkKind.Normal)
						{
							bestLink = item;
						}
					}
				}
			}
			return bestLink;
		}

		public ServerAccount GetServerAccount(Guid libraryId)
		{
			RemoteLibrary remoteLibrary = remoteLibraries.Single((RemoteLibrary library) => library.LibraryId == libraryId);
			return GetServerAccounts().Single((ServerAccount account) => account.Id == remoteLibrary.ServerAccountId);
		}

		public bool IsAccountInUse(ServerAccount account)
		{
			// An account is in use while any remote library refers to it.
			return remoteLibraries.Count((RemoteLibrary library) => library.ServerAccountId == account.Id) > 0;
		}

		public bool TryResolveBrainLink(string link, out string brainName, out string thoughtName, out Guid brainId, out string thoughtKey)
		{
			BrainLocation location;
			// Passes false and drops the location; the overload below passes true and returns it.
			return TryResolveBrainLink(false, link, out brainName, out thoughtName, out brainId, out thoughtKey, out location);
		}

		public bool TryResolveBrainLink(string link, out string brainName, out string thoughtName, out Guid brainId, out string thoughtKey, out BrainLocation location)
		{
			return TryResolveBrainLink(true, link, out brainName, out thoughtName, out brainId, out thoughtKey, out location);
		}
	}
}
