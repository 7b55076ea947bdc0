/*
 * Moves user and brain records between per-folder metadata files and a data context, and keeps a
 * small rich-presence list. The import method reads user and brain metadata from a base folder. It
 * adds users not already present by user id and adds a brain entity for each brain entry. It
 * merges access entries per user and brain, adds a shared-brain record only when two lookups both
 * fail, and calls the context's finishing method once at the end. The export method opens its own
 * context and writes serialized user and brain metadata back to folders. The remaining methods
 * seed or reset a known rich-presence entry, return entries that include a static instance, pick
 * one preferred entry, and map a string to a user id.
 */
using CalsaVia.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Common.Extensions;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio.___xxxx____x___x___xx_x_.__xxx___xxxx___xxxxxxx;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._xxxx;
using WelreLio._xxxx.Common;
using WelreLio._xxxx.Services;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x;
using _x__x_xx_x__xxxx___x;
using _x__x_xx_x__xxxx___x._x__x_xx_x__xxxx___xxx;

namespace WelreLio.___xxxx____x___x___xx_x_
{
	public partial class __xx_______x_xx__x_x____ : IClientLogic
	{
		/// <summary>
		/// Works on the caller's context and does not dispose it. Every entity is added to that
		/// context, and the finishing call is made once after all adds, so an early return leaves
		/// the context untouched.
		/// </summary>
		private void ______xxx_______xxx___x_(_xx_x_x___x_x_x_xx_x__x ___xxxxx__xx_x__xx_xx__x)
		{
			// The helper fills both lists from the base folder and returns false on failure. In
			// that case a message naming the folder is logged and the method returns before any
			// entity is added.
			if (!_x___xxx_x______xx_x____(___x____x_x_xxx_x__xxx_._xx_xx_xx___xxx_x___x_(), out List<__x____xx_x_xx_x_x__xx__> users,
				out List<_xxx_x__x___xxx________x> brains))
			{
				_xx_x__xx__xx_xx__xx_x__._x__xxx___xx_xxx_x__xx_x(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
					$"ß÷¿ËÈÀÚâ\u00AD±£¿Å\u008A\u009C\u008Flm0vj\u0005" +
					$"9Sà$Ãm\u008E{___x____x_x_xxx_x__xxx_._xx_xx_xx___xxx_x___x_()}\u009AÍ[Ì¾¿®"));
				return;
			}

			_xx_x__xx__xx_xx__xx_x__._x__xxx___xx_xxx_x__xx_x(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
				$"!\u0016\u000Eà¨ë÷éÅ\u008BÔÖµ©ªõ½\u0097Ê¯=4K\u0099°\u0002\n<{___x____x_x_xxx_x__xxx_._xx_xx_xx___xxx_x___x_()}\u00ADªäëúÔéÕÏ£óð|°\u001F7\u0007[=ab\n9{users.Count}6\u007FVJ[W\u0004&:4fCû|HULÒ\nN\u0014Æ{brains.Count}"));

			// These four counters feed only the per-item and summary log messages.
			int addedUsers = 0;
			int addedBrains = 0;
			int addedSharedBrains = 0;
			int addedBrainAccess = 0;

			// Process Users
			foreach (__x____xx_x_xx_x_x__xx__ userMetaData in users)
			{
				// Existing users are matched by user id against the entities the context returns.
				// SingleOrDefault throws if two stored users share an id. A metadata entry whose
				// id is already stored is skipped entirely, so its other fields are not updated.
				_xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_ userEntity = ___xxxxx__xx_x__xx_xx__x._xxx_xxx__xxxx_x_x_x<_xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_>().SingleOrDefault(
					__x__x___x__xxxx____xx => __x__x___x__xxxx____xx.__x_______x__xxx__x_ == userMetaData.UserId);
				if (userEntity == null)
				{
					userEntity = new _xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_();
					userEntity.___xx__x_xxx_xx____xxx_x = Guid.NewGuid();
					// New users start with the same constant that the rich-presence methods below
					// use as the id of their known entry.
					userEntity._x__x_____x_______x_xxx_ = _xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x._xx__xx___xxxxx__xx_____;
					userEntity.__x_______x__xxx__x_ = userMetaData.UserId;
					userEntity.____xx_x_xx_xx_x_x___ = userMetaData.Username;
					userEntity._xxxx_x_x_xxx_xx__x_x___ = userMetaData.EmailAddress;
					userEntity.__x__xxx_x__xxx___x_x = userMetaData.FirstName;
					userEntity.__xx_xx___x_x___x_xxxx__ = userMetaData.LastName;
					// The export method does not write this metadata field back; it writes only
					// id, username, email and the two name fields.
					userEntity.__xx_x__xx____x__xx__xxx = userMetaData.___x____x__x_x_______;

					___xxxxx__xx_x__xx_xx__x.____xx___xxxxxxxxxxxx_x_(userEntity);
					addedUsers++;
					_xx_x__xx__xx_xx__xx_x__._x__xxx___xx_xxx_x__xx_x(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
						$"ôª¸·«\u0094\u0082\u008AÕ½gh}}lNS\u000E{userEntity.__x_______x__xxx__x_}]¬x$\u001DÃÛ{userEntity.__xx_x__xx____x__xx__xxx}m\u0016ÍuBæP\u0097ÃJ#.{userEntity._xxxx_x_x_xxx_xx__x_x___}"));
				}
			}

			// Access entries are gathered for all brains in this local list and added to the
			// context only after the brain loop. As a result, an entry repeated for the same user
			// and brain becomes a single entity.
			List<_xxxx__x__x_xx_x_x____._xx_x___x__xxx____xx_x_x> brainAccessEntities = new List<_xxxx__x__x_xx_x_x____._xx_x___x__xxx____xx_x_x>();
			// Process Brains and attached User/Brain data
			foreach (_xxx_x__x___xxx________x brainMetaData in brains)
			{
				// A new entity with a fresh Guid is created for every brain entry, and no stored
				// brain with the same brain id is looked up first.
				_xxxx__x__x_xx_x_x____.__xxxxx___x___xx___xxx_ brainEntity = new _xxxx__x__x_xx_x_x____.__xxxxx___x___xx___xxx_();
				brainEntity.___xx__x_xxx_xx____xxx_x = Guid.NewGuid();
				brainEntity._xx___xx_xx_xxxx__x__xx_ = brainMetaData.BrainId;
				brainEntity.__xx_x__x__xxx__xxxxx__x = brainMetaData._xxx___x__xxxx____xxxx_x;
				brainEntity._____x_xx_xx____x__xx_x = brainMetaData._xxxx__xxx___xxxxx_xx_;
				brainEntity._____xx__x__x_x_x__x = ___xxx_xxx__x_xxx_xxx__x._x_xxxx_x______x_xxx_xx;
				___xxxxx__xx_x__xx_xx__x.____xx___xxxxxxxxxxxx_x_(brainEntity);
				addedBrains++;
				_xx_x__xx__xx_xx__xx_x__._x__xxx___xx_xxx_x__xx_x(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
					$"`^D[786>A+\u0003\u001F\u0018êÿÐëÁÎÀ\u0095{brainEntity._xx___xx_xx_xxxx__x__xx_}éø(À\u000CÔY¼\u0088ºt§{brainEntity._____x_xx_xx____x__xx_x}Fõ¥ÛÆïH){brainEntity.__xx_x__x__xxx__xxxxx__x}"));

				// Each pair maps a user Guid to an integer that is cast to the access enum type
				// below.
				foreach (KeyValuePair<Guid, int> pair in brainMetaData.BrainAccess)
				{
					// The match uses key plus brain id, but only within the local list. If two
					// metadata entries give the same pair, the later value overwrites the earlier
					// one: values 1 then 3 for one user and brain leave 3.
					_xxxx__x__x_xx_x_x____._xx_x___x__xxx____xx_x_x? brainAccess = brainAccessEntities.SingleOrDefault(_x_xxxx_x_xxxx___xxxx___ => _x_xxxx_x_xxxx___xxxx___.__x_xx__x___________x__ == pair.Key &&
						_x_xxxx_x_xxxx___xxxx___.__xx___x____x_xxxxx___x == brainMetaData.BrainId);
					if (brainAccess == null)
					{
						brainAccess = new _xxxx__x__x_xx_x_x____._xx_x___x__xxx____xx_x_x();
						brainAccess.___xx__x_xxx_xx____xxx_x = Guid.NewGuid();
						brainAccess.__x_xx__x___________x__ = pair.Key;
						brainAccess.__xx___x____x_xxxxx___x = brainMetaData.BrainId;
						brainAccess._xxxxxx_x_x_xxx_x___xxx = (____x_x__x___xxx_x_xx_)pair.Value;
						brainAccessEntities.Add(brainAccess);
					}
					else
					{
						brainAccess._xxxxxx_x_x_xxx_x___xxx = (____x_x__x___xxx_x_xx_)pair.Value;
					}
				}

				// Process shared brain; only add new brain does not exist
				_xxxx__x__x_xx_x_x____._x___x__xx_____xx_x__x_? sharedBrain = _x__x___xxx__x_x_x__x_xx(___xxxxx__xx_x__xx_xx__x,
					brainMetaData.BrainId);
				// Two lookups run before anything is created: first the helper that takes the
				// context, then a direct lookup by brain id. A record is added only if both return
				// null, and its id is the brain id itself rather than a new Guid.
				if (sharedBrain == null)
				{
					sharedBrain = ___xxxxx__xx_x__xx_xx__x._xxxx_____xx_xx____xx<_xxxx__x__x_xx_x_x____._x___x__xx_____xx_x__x_>(brainMetaData.BrainId);
					if (sharedBrain == null)
					{
						sharedBrain = new _xxxx__x__x_xx_x_x____._x___x__xx_____xx_x__x_()
						{
							___xx__x_xxx_xx____xxx_x = brainMetaData.BrainId,
							_x_x__x__x__xx__x___x___ = _xxx__x__xx__x__x_____.__xxx___xx_xx______xxx
						};

						___xxxxx__xx_x__xx_xx__x.____xx___xxxxxxxxxxxx_x_(sharedBrain);
						addedSharedBrains++;
						_xx_x__xx__xx_xx__xx_x__._x__xxx___xx_xxx_x__xx_x(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
							$"æP¯ôëy]¦t{sharedBrain.___xx__x_xxx_xx____xxx_x}"));
					}
				}
			}

			// Each gathered access entity is added to the context exactly once here, after all
			// brains have been processed.
			foreach (_xxxx__x__x_xx_x_x____._xx_x___x__xxx____xx_x_x brainAccessEntity in brainAccessEntities)
			{
				___xxxxx__xx_x__xx_xx__x.____xx___xxxxxxxxxxxx_x_(brainAccessEntity);
				addedBrainAccess++;
				_xx_x__xx__xx_xx__xx_x__._x__xxx___xx_xxx_x__xx_x(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
					$"qQ5(&/\u0007\rP4\u0012ìéýîãÚÎßÓ\u0085¨±¼\u0093\u0094«\u009B\u0088vr<9BUO\\Ryj3B¯\u0013\u007F«{brainAccessEntity.__xx___x____x_xxxxx___x}*p{{|C^GT0sp;QØ¤ÅDBa~{brainAccessEntity.__x_xx__x___________x__}"));
			}

			// Called once, after every add in this method.
			___xxxxx__xx_x__xx_xx__x._x_x_xxxx___x__xx__x_x();

			_xx_x__xx__xx_xx__xx_x__._x__xxx___xx_xxx_x__xx_x(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
				$"¾\u001F1æ.\u009Ahlm\u0095ÈPÁ{addedUsers}{addedBrains}U\u001EñëøöìïÃÇÞ°½µ³äÅ\u0081DèÆ»OÃÚz{addedSharedBrains}:CZN_S\u0005(1<\u0013\u0014+\u001B\u0008ñãôëÖÈÞÑÉ¶¬´íþ³\u0004\u008BÖQö²é#'\"q¾$©E{addedBrainAccess}"));
		}

		/// <summary>
		/// Uses a context of its own that is disposed at the end. An exception for one brain or one
		/// user is logged with that item's id, and the loop moves on to the next item.
		/// </summary>
		public void _xx___x___xx_xxx___xx__x()
		{
			using (_xx_x_x___x_x_x_xx_x__x context = __xx____x_x__x_xxx__xx__.______xxx_xxxx_x_x_xx__())
			{
				// Process Brain
				foreach (_xxxx__x__x_xx_x_x____.__xxxxx___x___xx___xxx_ brain in context._xxx_xxx__xxxx_x_x_x<_xxxx__x__x_xx_x_x____.__xxxxx___x___xx___xxx_>())
				{
					try
					{
						// The two folder helpers take the owner id, and the second also takes the
						// brain id. Their results become the two string arguments of the
						// identifier.
						string brainName = GetUserFolder(brain.__xx_x__x__xxx__xxxxx__x);
						string ownerUsername = GetBrainFolder(brain.__xx_x__x__xxx__xxxxx__x, brain._xx___xx_xx_xxxx__x__xx_);

						_x_xxx_xxx_x_xx__xx____ brainIdentifier = new _x_xxx_xxx_x_xx__xx____(brain.__xx_x__x__xxx__xxxxx__x, brainName,
							brain._xx___xx_xx_xxxx__x__xx_, ownerUsername, ____x_x__x___xxx_x_xx_.__x_x_x_xxx______xxx, true);

						// A brain whose identifier reports this flag is skipped and gets no file.
						if (brainIdentifier._x__x__x__xx_xx_xxx_x__)
						{
							continue;
						}

						string brainIdentifierFolderPath = Path.Combine(__x____xx__x_x__x_xx.______x___xx_xx_xxx__(brainIdentifier), _xxx_x__x___xxx________x.___x__xxx_xx___x____x_x);

						_xxx_x__x___xxx________x brainMetaData = new _xxx_x__x___xxx________x();
						brainMetaData.BrainId = brain._xx___xx_xx_xxxx__x__xx_;
						// Access entries come from a query by brain id. The dictionary indexer
						// makes a later entry for the same user replace an earlier one instead of
						// throwing.
						foreach (_xxxx__x__x_xx_x_x____._xx_x___x__xxx____xx_x_x brainAccessEntity in ___xxx_x__x__xxxx__x___.__x___xx__xx___x___xx_x_(brain._xx___xx_xx_xxxx__x__xx_))
						{
							brainMetaData.BrainAccess[brainAccessEntity.__x_xx__x___________x__] = (int)brainAccessEntity._xxxxxx_x_x_xxx_x___xxx;
						}

						// The brain file is written only when its folder already exists. No folder
						// is created here, unlike in the user loop below.
						if (Directory.Exists(Path.GetDirectoryName(brainIdentifierFolderPath)))
						{
							File.WriteAllText(brainIdentifierFolderPath, _xxxxxx__x_xxxxx__xxx__._xx__xxxx_xxx_x_____x._x__xxxxxx_x____xxx__x_(brainMetaData));
						}
					}
					catch (Exception ex)
					{
						_xx_x__xx__xx_xx__xx_x__.___xx_____xx__xx_x_xx_x_(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
							$"`F\u000FSE'.\"-\t\u0008\0U\u000Bâù±ûþÓÊÜÏâ¾¸¾²\u0080Ì\u0087\u0088{{`~p>QC\u0013M3!;3}}\t\u000E\u0006\u0018\u00A0ãïáý\u0083ÌÞÊ\u009F¥¡½¾\u008C\u009D²\u0085\u009Foc4\u008DÖQkä@C¾~\u008D{brain._xx___xx_xx_xxxx__x__xx_}-*{ex}"));
					}
				}

				foreach (_xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_ user in context._xxx_xxx__xxxx_x_x_x<_xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_>())
				{
					try
					{
						// The user file sits under the base folder, in a subfolder named by this
						// user field, with the file name taken from the metadata type.
						string brainIdentifierFolderPath = Path.Combine(Path.Combine(___x____x_x_xxx_x__xxx_._xx_xx_xx___xxx_x___x_(), user._x_xx___xx_x_xx______xxx),
							__x____xx_x_xx_x_x__xx__._x___xx__x__x__x_xx_xx);
						__x____xx_x_xx_x_x__xx__ userMetaData = new __x____xx_x_xx_x_x__xx__();
						userMetaData.UserId = user.__x_______x__xxx__x_;
						userMetaData.Username = user.____xx_x_xx_xx_x_x___;
						userMetaData.EmailAddress = user._xxxx_x_x_xxx_xx__x_x___;

						userMetaData.FirstName = user.__x__xxx_x__xxx___x_x;
						userMetaData.LastName = user.__xx_xx___x_x___x_xxxx__;

						// The folder is created first so the write does not fail for a new user.
						// CreateDirectory does nothing if the folder already exists.
						Directory.CreateDirectory(Path.GetDirectoryName(brainIdentifierFolderPath));
						File.WriteAllText(brainIdentifierFolderPath, _xxxxxx__x_xxxxx__xxx__._xx__xxxx_xxx_x_____x._x__xxxxxx_x____xxx__x_(userMetaData));
					}
					catch (Exception ex)
					{
						_xx_x__xx__xx_xx__xx_x__.___xx_____xx__xx_x_xx_x_(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
							$"Ai.pd@OALV)#t,\u0003\u001AP\u0014\u001Fðëûî\u0081ßÇßÑ¡ë¦«\u0099\u008E\u0080\u0092Üpd2nRNZP\u001C./%9\u007F\u0002\u000C\0\u001A¢ïÿå¾ÄÏÐÕ´¦»öd\tÓ¾jí{user.__x_______x__xxx__x_}`uU©_ï\u0082\u001DøÓ{ex}"));
					}
				}
			}
		}

		/// <summary>
		/// Seeds or resets the known rich-presence entry, finishes the context, and returns the
		/// number of entries in the list read at the start.
		/// </summary>
		public int _x___x__xxxxxx_x_x_xxx_x()
		{
			using (_xx_x_x___x_x_x_xx_x__x context = __xx____x_x__x_xxx__xx__.______xxx_xxxx_x_x_xx__())
			{
				List<_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x> richPresences = context._xxx_xxx__xxxx_x_x_x<_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x>();
				// SingleOrDefault throws if more than one stored entry carries the known id.
				_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x? rpEntity = richPresences
					.SingleOrDefault(_x_xxxx_x_xxxx___xxxx___ => _x_xxxx_x_xxxx___xxxx___.___xx__x_xxx_xx____xxx_x == _xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x._xx__xx___xxxxx__xx_____);
				// When the known entry is missing, it is created with the known id, a fixed name
				// and the target state, then added to the context.
				if (rpEntity == null)
				{
					_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x newRpEntity = new _xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x()
					{
						_x___xx_x__x_____x_xxxx = "Ä¯\u008A 07ªN\u0093",
						___xx__x_xxx_xx____xxx_x = _xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x._xx__xx___xxxxx__xx_____,
						__xx_xxxx__xxx__x_x___x = _xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x._x_x_x_xxx______xxx_____
					};
					context.____xx___xxxxxxxxxxxx_x_(newRpEntity);
				}
				else if (rpEntity.__xx_xxxx__xxx__x_x___x == _xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x._x___x___x__x______xx__x)
				{
					// An entry in this one other state is moved to the target state and marked as
					// updated. An entry in any other state is left as it is.
					rpEntity.__xx_xxxx__xxx__x_x___x = _xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x._x_x_x_xxx______xxx_____;
					context._xxx____xx__x____xx__(rpEntity);
				}

				// Reached on every path before the count is returned.
				context._x_x_xxxx___x__xx__x_x();
				// The count comes from the list fetched before any add, so it shows the entries as
				// they were read.
				return richPresences.Count;
			}
		}

		/// <summary>
		/// Returns the stored entries plus the static instance when it is set. The context is
		/// disposed before the caller receives the list.
		/// </summary>
		public List<_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x> _xx___xxx___x____xx_x_x()
		{
			using (_xx_x_x___x_x_x_xx_x__x context = __xx____x_x__x_xxx__xx__.______xxx_xxxx_x_x_xx__())
			{
				List<_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x> richPresences = context._xxx_xxx__xxxx_x_x_x<_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x>();

				if (_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x.____x_xxx_xxxx_xxx_xxxxx != null)
				{
					richPresences.Add(_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x.____x_xxx_xxxx_xxx_xxxxx);
				}

				return richPresences;
			}
		}

		/// <summary>
		/// Returns the static instance when it is set. Otherwise it picks the entry with the known
		/// id, and failing that the first entry. An empty list gives null despite the non-nullable
		/// return type.
		/// </summary>
		public _xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x _xxxx___xxx_x_x_x__xxxx()
		{
			if (_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x.____x_xxx_xxxx_xxx_xxxxx != null)
			{
				return _xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x.____x_xxx_xxxx_xxx_xxxxx;
			}

			List<_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x> richPresences = _xx___xxx___x____xx_x_x();
			_xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x rpEntity = richPresences.FirstOrDefault(_x_xxxx_x_xxxx___xxxx___ =>
				_x_xxxx_x_xxxx___xxxx___.___xx__x_xxx_xx____xxx_x == _xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x._xx__xx___xxxxx__xx_____);
			if (rpEntity == null && richPresences.Count > 0)
			{
				rpEntity = richPresences[0];
			}

			return rpEntity;
		}

		/// <summary>
		/// Maps a string to a user id. A string equal to the special constant yields its paired
		/// constant id without any lookup. Otherwise the string is matched against the user field
		/// in the held collection, and no match sets Guid.Empty and returns false.
		/// </summary>
		public bool __xx_x__xxx__xxx__x_x_x_(string _x_xx_x__xxx__xxx__xx, out Guid ___xxx_x_x_x_x_xxx__xxx)
		{
			if (_x_xx_x__xxx__xxx__xx == _xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_.___x___xx_xx_xx_x__x_x_)
			{
				___xxx_x_x_x_x_xxx__xxx = _xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_._xx_xx_xxx__x___xx_x__x_;
			}
			else
			{
				// SingleOrDefault throws if two users in the collection share the string.
				_xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_? user = _x__xx_xxxx____x_xx__xx_.SingleOrDefault(__x__x___x__xxxx____xx => __x__x___x__xxxx____xx._x_xx___xx_x_xx______xxx == _x_xx_x__xxx__xxx__xx);
				if (user == null)
				{
					___xxx_x_x_x_x_xxx__xxx = Guid.Empty;
					return false;
				}

				___xxx_x_x_x_x_xxx__xxx = user.__x_______x__xxx__x_;
			}

			return true;
		}
	}
}
