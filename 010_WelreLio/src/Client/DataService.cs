/*
 * Coordinates attachment checks, search queries, search-index queueing, thought refresh and
 * activation for the data service. Search and attachment methods wrap a single backend call in a
 * BeginScope(null) scope and pass the database path or a search context along with thought or link
 * ids. QueueForIndexing resolves an entry to a thought, or a link to its target thought, and
 * funnels into RefreshThought. RefreshThought replaces currentState, feeds the search indexer,
 * then triggers forgotten-thought refresh, auto-opening of files, display, wallpaper update and an
 * entity-changed event, in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Search;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	public partial class DataService
	{
		#region Attachments

		/// <summary>
		/// Get the list of attachment sources of the given thoughts.
		/// </summary>
		/// <param name="thoughtIds"></param>
		/// <returns></returns>
		public ListResults GetAttachmentSources(List<Guid> thoughtIds)
		{
			using (_x__xxx_____x_xxx__xx__x.BeginScope(null))
			{
				// An empty list skips all checks and goes straight to the backend query; a null
				// list throws when enumerated.
				foreach (var id in thoughtIds)
				{
					var thoughtResult =
						_xxxx_xx___x_xxxx___x___.GetAllDataById
						(
							_x_x___xx__x__x__xxx__x.DatabasePath,
							id,
							Attachment.SourceKind.Thought
						);

					if (thoughtResult.IsFailed())
					{
						// Any failure aborts the whole call with a failed result and a null list,
						// so no partial sources are returned.
						return Results<ListResults>.Failed((List<string>)null);
					}

					// Folders pass this filter, but only file attachments are checked on disk
					// below.
					var fileAttachments =
						thoughtResult
							.Data
							.Attachments
							.Where
							(
								attachment =>
									attachment.Type ==
										AttachmentType.File ||
									attachment.Type ==
										AttachmentType.Folder ||
									attachment.Type ==
										AttachmentType.InternalFile ||
									attachment.Type ==
										AttachmentType.InternalFolder
							)
							.ToList();

					foreach (var att in fileAttachments)
					{
						if
						(
							att.Type ==
								AttachmentType.File ||
							att.Type ==
								AttachmentType.InternalFile
						)
						{
							var attachmentPath =
								App.Paths.GetAttachmentPath
									(att);

							if (File.Exists(attachmentPath))
							{
								var fi = new FileInfo(attachmentPath);

								// The read-only attribute is cleared before the service status
								// check; files that do not exist are skipped without failing.
								fi.IsReadOnly = false;

								var serviceStatus =
									GetFileServiceStatus(attachmentPath, false, true);

								if (serviceStatus != ServiceStatus.Ready)
								{
									return Results<ListResults>.Failed((List<string>)null);
								}
							}
						}
					}
				}

				// Reached only when every thought loaded and every existing attached file reported
				// Ready.
				var r_r = _xxxx_xx___x_xxxx___x___.GetAttachmentSources
					(
						_x_x___xx__x__x__xxx__x.DatabasePath,
						thoughtIds
					);

				return r_r;
			}
		}
		#endregion

		#region Search
		public ListResults SearchThought
		(
			Guid thoughtId
		)
		{
			using (_x__xxx_____x_xxx__xx__x.BeginScope(null))
			{
				return _xxxx_xx___x_xxxx___x___.Search(
					____x_xxxx_____xxx_xxxx_,
					new List<Guid>() { thoughtId });
			}
		}

		/// <summary>
		/// Search the thoughts linked to a thought.
		/// </summary>
		/// <param name="thoughtId"></param>
		/// <param name="excludedThoughtId"></param>
		/// <returns></returns>
		public ListResults SearchLinkedThoughts
		(
			Guid thoughtId,
			Guid excludedThoughtId
		)
		{
			// The lookup runs outside the scope opened below, and any failure yields a failed
			// result with a null list.
			var mindResult = GetThoughtOrLinkById(thoughtId, false, false);
			if (mindResult.IsFailed())
			{
				return Results<ListResults>.Failed((List<string>)null);
			}

			// Example: if thought T was spawned by P1 and P2 and P2 is excluded, only P1 remains
			// here.
			var spawningThoughtsIds =
				mindResult
				.Data
				.SpawningThoughts
				.Select(t => t.Id)
				.Where
				(
					x => x != excludedThoughtId
				).ToList();

			// Keeps only links running from a remaining spawning thought (A side) to this thought
			// (B side), so for the example only the P1→T link ids are searched.
			var connectedLinksIds =
				mindResult
				.Data
				.Links
				.Where
				(
					link =>
							spawningThoughtsIds.Contains(link.ThoughtIdA) &&
							link.ThoughtIdB == thoughtId
				)
				.Select(t => t.Id).ToList();

			using (_x__xxx_____x_xxx__xx__x.BeginScope(null))
			{
				return SearchByIds(connectedLinksIds);
			}
		}

		public ListResults SearchByIds(
			List<Guid> ids
		)
		{
			using (_x__xxx_____x_xxx__xx__x.BeginScope(null))
			{
				return _xxxx_xx___x_xxxx___x___.Search(
					____x_xxxx_____xxx_xxxx_, ids);
			}
		}

		public ListResults SearchFromThought(
			Guid thoughtId
		)
		{
			using (_x__xxx_____x_xxx__xx__x.BeginScope(null))
			{
				return _xxxx_xx___x_xxxx___x___.SearchFromThought(
					____x_xxxx_____xxx_xxxx_, thoughtId);
			}
		}
		#endregion

		#region Additional Attachment Helpers
		public string ResolveAttachmentPath(Guid attachmentId)
		{
			return App.Paths.Resolve(attachmentId);
		}

		public bool IsSearchable(SearchIndexEntry entry)
		{
			// Thoughts count only when found and not of Image kind, links only when found, and
			// every other kind is rejected.
			if (entry.EntityKind == Attachment.SourceKind.Thought)
			{
				var t = GetThoughtInfo
					(entry.EntityId).Thought;

				return t != null &&
					t.Kind !=
					ThoughtKind.Image;
			}
			else if (entry.EntityKind == Attachment.SourceKind.Link)
			{
				var link =
					GetLinkInfo(entry.EntityId).Link;

				return link != null;
			}

			return false;
		}
		#endregion

		#region Search indexing
		public void QueueForIndexing(
			IAttachmentSource source
			)
		{
			QueueForIndexing(
				new SearchIndexEntry(
					source.Id,
					source.SourceType,
					IndexState.Saved
					)
				);
		}

		public void QueueForIndexing(
			ISearchableEntity entity
		)
		{
			// Entities of other types are silently ignored.
			if
			(
				entity.SearchableEntityType == SearchableEntityType.Link ||
				entity.SearchableEntityType == SearchableEntityType.Thought)
			{
				QueueForIndexing(
					new SearchIndexEntry(entity.Id,
					entity.SearchableEntityType, IndexState.Saved));
			}
		}

		public void QueueForIndexing(
			SearchIndexEntry entry
		)
		{
			if (entry.EntityKind == Attachment.SourceKind.Thought)
			{
				// The given entry is not forwarded, so RefreshThought builds its own Activated
				// entry.
				RefreshThought(entry.EntityId, true, null);
				return;
			}

			if (entry.EntityKind == Attachment.SourceKind.Link)
			{
				var link = GetLinkInfo
					(entry.EntityId).Link;

				if (link == null)
				{
					// A missing link throws rather than being skipped; a link of kind None is
					// dropped without indexing.
					throw new InvalidLinkException(entry.EntityId);
				}

				if (link.Kind == LinkKind.None)
				{
					return;
				}

				Guid targetThoughtId;

				if
				(
					!showForgottenThoughts ||
					autoOpenFiles
				)
				{
					// The B-side thought is loaded only when one of the two settings needs it.
					var linkedThought =
						GetThoughtInfo(link.ThoughtIdB)
							.Thought;

					if (!showForgottenThoughts)
					{
						if (linkedThought.ForgottenDateTime.HasValue)
						{
							searchIndexer.Enqueue(
								entry);

							RefreshForgottenThoughts(true);
						}
					}

					if
					(
						autoOpenFiles &&
						linkedThought.ACType == 1
					)
					{
						searchIndexer.Enqueue(
							entry);

						OpenAttachedFiles(
							false);
					}
				}

				// Jump links target their B thought, every other meaning targets the A thought.
				if (link.Meaning == LinkMeaning.Jump)
				{
					targetThoughtId = link.ThoughtIdB;
				}
				else
				{
					targetThoughtId = link.ThoughtIdA;
				}

				// When the target is already the current thought, the entry is queued as current
				// and no refresh happens.
				if (targetThoughtId == __xxxx___xx_xxx____x__x.Id)
				{
					searchIndexer.EnqueueCurrent(
						entry);

					return;
				}

				if (link.Meaning != LinkMeaning.Jump)
				{
					searchIndexer.Enqueue(
						entry);
				}

				// The refresh is called with a null entry, so the indexer receives a new Activated
				// entry for the target.
				RefreshThought(
					targetThoughtId, true, null);
			}
		}

		/// <summary>
		/// Refresh the thought.
		/// </summary>
		/// <param name="thoughtId"></param>
		/// <param name="showThought"></param>
		/// <param name="entry"></param>
		public void RefreshThought(
			Guid thoughtId,
			bool showThought = true,
			SearchIndexEntry entry = null
			)
		{
			// Skips all work when the requested thought is already current and App.IsCached
			// confirms it.
			if
			(
				currentState != null &&
				__xxxx___xx_xxx____x__x != null &&
				__xxxx___xx_xxx____x__x.Id == thoughtId &&
				App.IsCached(thoughtId, true)
			)
			{
				return;
			}

			var mindResult =
				GetThoughtOrLinkById(
					thoughtId, searchIndexer.IncludeLinks, false);

			// A failed lookup returns without changing currentState or raising any event.
			if (!mindResult.IsSucceeded())
			{
				return;
			}

			if (searchIndexer != null)
			{
				if (entry == null)
					entry = new SearchIndexEntry(
					thoughtId,
					Attachment.SourceKind.Thought,
					IndexState.Activated);

				searchIndexer.Add(
					entry);
				searchIndexer.Touch(
					thoughtId);
			}
			// History is recorded only while online and not importing.
			if
			(
				!_x_x___xx__x__x__xxx__x.IsOffline &&
				!_______xxxx__xx____x_x__.IsImporting
			)
			{
				AddToHistory(
					thoughtId,
					Attachment.SourceKind.Thought);
			}

			// Must be assigned before the checks below, which all read the new state.
			currentState = mindResult.Data;

			if
			(
				currentState.Thought.ForgottenDateTime.HasValue &&
				!showForgottenThoughts
			)
			{
				RefreshForgottenThoughts(true);
			}

			if
			(
				currentState.Thought.ACType == 1
				&&
				autoOpenFiles
			)
			{
				OpenAttachedFiles(
					false);
			}

			// Shown only when a thought is present and showThought is true.
			if
			(
				currentState.Thought != null &
				showThought
			)
			{
				_xx_x_x__xxxx_x__xx__x_x.ShowThought(
					currentState.Thought.Id);
			}

			// Flushing and resetting happen after display, so the indexer ends keyed to this
			// thought.
			if (searchIndexer != null)
			{
				searchIndexer.Flush();
				searchIndexer.Reset(thoughtId);
			}

			UpdateWallpaper(false);

			OnEntityChanged(
				new EntityChangedEventArgs(
					currentState.Thought.Id,
					SearchableEntityType.Thought));
		}

		private void UpdateWallpaper(bool force)
		{
			string previousWallpaper = null;
			// The wallpaper path is read from the current thought, not from currentState.
			var my_appSRCPath = __xxxx___xx_xxx____x__x.WallpaperPath;

			if (!string.IsNullOrEmpty(my_appSRCPath))
			{
				// RESOLVE ANY RELATIVE PATHS TO ABSOLUTE
				my_appSRCPath = Path.Combine(
					Path.GetDirectoryName(
						App.Paths.Resolve(
							_x_x___xx__x__x__xxx__x.DatabasePath)),
					my_appSRCPath);

				// Switches only when the resolved file exists and either differs from the stored
				// wallpaper or force is true.
				if (File.Exists(my_appSRCPath)
					&& my_appSRCPath != __xxx_x____x__xxxxxx__x_ | force)
				{
					// Remembers the replaced wallpaper, or the default one if none was stored, so
					// it can be released.
					previousWallpaper = !string.IsNullOrEmpty(__xxx_x____x__xxxxxx__x_)
						? __xxx_x____x__xxxxxx__x_ : GetDefaultWallpaper(false);

					__xxx_x____x__xxxxxx__x_ = my_appSRCPath;

					searchIndexer.SetDirty(false);
				}
			}
			else if (!string.IsNullOrEmpty(__xxx_x____x__xxxxxx__x_))
			{
				previousWallpaper = __xxx_x____x__xxxxxx__x_;
				__xxx_x____x__xxxxxx__x_ = "";
				searchIndexer.SetDirty(false);
			}

			// Null means nothing changed, so no file is released.
			if (previousWallpaper != null)
			{
				searchIndexer.ReleaseFile(previousWallpaper);
			}
		}
		#endregion

		#region Activation
		public void ActivateThought(
			Guid thoughtId
			)
		{
			// Already-active thoughts skip activation entirely, but the view is still refreshed.
			if
			(
				_x_xx_x___xxxx_x_xx_x__.GetActiveThoughtId() != thoughtId
			)
			{
				// Runs without being awaited, so the activation calls below proceed before this
				// delay finishes.
				Task.Run(
					() =>
					{
						try
						{
							// Stamps the thought in currentState, which may differ from thoughtId.
							var thought = currentState?.Thought;

							if (thought != null)
							{
								thought.ActivationDateTime = DateTime.UtcNow;
							}

							Thread.Sleep(1500);

							UpdateActivation(DateTime.UtcNow, thoughtId);

							if (_x_x___xx__x__x__xxx__x.Settings.KeepActivationHistory)
							{
								_xxxx_xx___x_xxxx___x___.SaveActivation(
									App.Database.DatabasePath
									, thoughtId);
							}
						}
						catch (Exception iab)
						{
							// Exceptions from the background work are only logged as warnings and
							// never reach the caller.
							____xxxxx_x_xx_xxxxxxx_.Warning(
								LogMessage.Create(
									$"Thought: {0}" + iab.ToString(),
									Array.Empty<object>()),
								3454
								);
						}
					}
				);

				_x_xx_x___xxxx_x_xx_x__.
					Activate(
					thoughtId);

				App.
					Mind.
					Activate(
					thoughtId);

				App.RefreshWindows();
			}

			RefreshView();
		}
		#endregion
	}
}
