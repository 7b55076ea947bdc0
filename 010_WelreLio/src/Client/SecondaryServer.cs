/*
 * Brings the local brain in line with a sync batch from the server, and forwards attachment and
 * brain-info requests to Server under this instance's Id. ApplySync either refreshes only notes,
 * or it updates and removes thoughts in Brain, reloads the history and pin entries into Cache,
 * reloads filtered thoughts and removes deleted links. It then picks the active thought: it walks
 * back through History when the active thought was deleted or forgotten, and otherwise redraws
 * around the home thought. GetChangeKind tells created from updated by whether GetThought
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client.Helpers;
using WelreLio.Client.Processing;
using WelreLio.Core;
using WelreLio.Core.Brains;
using WelreLio.Core.Models;
using WelreLio.Core.Results;

namespace WelreLio.Client
{
	public abstract partial class SecondaryServer
	{
	    private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		public Result<string> DownloadAttachment(IAttachmentSource source)
		{
			return Server.DownloadAttachment(Id, source);
		}

		public Result<string> GetLastErrorAttachment(Guid thoughtId, Guid errorId)
		{
			return Server.GetLastErrorAttachment(Id, thoughtId, errorId);
		}

		/// <summary>
		/// A thought that is not known locally yet counts as created, otherwise as updated.
		/// </summary>
		private ThoughtChange.ChangeKind GetChangeKind(Guid thoughtId)
		{
			// Any failed lookup counts as Created, whatever the reason for the failure.
			if (!((IResult<ThoughtResult>)GetThought(thoughtId)).IsSuccess())
				return ThoughtChange.ChangeKind.Created;

			return ThoughtChange.ChangeKind.Updated;
		}

		/// <summary>
		/// Apply the changes received from the server to the local brain.
		/// </summary>
		public void ApplySync(SyncData sync)
		{
			// An invalid batch is dropped without changing anything.
			if (!sync.IsValid())
				return;

			// A notes-only batch leaves thoughts, links, layout and navigation alone, and does
			// nothing at all when Brain is null.
			if (sync.NotesOnly)
			{
				if (Brain != null)
				{
					Brain.Processor?.NotesChanged(sync.Version, sync.NoteIds);
					foreach (var thoughtId in sync.NoteIds)
					{
						var kind = GetChangeKind(thoughtId);
						var notes = LoadNotes(thoughtId, kind, false, false, false,
							DecodeString("\u00A0\u009A\u0088ax", "\u00C8!7\u00CD\u00F2\u00BA_\u00A3VB\u00B6\u0097\u0085l"));
						// A failed notes load notifies nobody, and the loop moves on to the next
						// id.
						if (((IResult<NotesResult>)notes).IsSuccess())
							NotesNotifier.Notify(Id, thoughtId, kind, notes.Notes);
					}
				}
				return;
			}

			// Only live thoughts whose ServerId equals this Id are updated, while deleted thoughts
			// are removed whatever their ServerId.
			var updatedThoughts = sync.Thoughts.Where(x => !x.IsDeleted && x.ServerId == Id).Select(x => x.Id);
			Brain.UpdateThoughts(updatedThoughts, false, true);

			var removedThoughts = sync.Thoughts.Where(x => x.IsDeleted).Select(x => x.Id);
			Brain.RemoveThoughts(removedThoughts);

			if (sync.LayoutChanged)
				Brain.ReloadLayout(true);

			var homeThought = HomeThought;
			// Everything below needs a home thought; without one, processing ends after the brain
			// update and OnConnected is not called.
			if (homeThought != null)
			{
				var knownIds = History.GetIds().Union(Pins.GetIds()).ToList();
				var loadedThoughts = LoadThoughts(knownIds, _IsOffline);
				Cache.Update(loadedThoughts.Thoughts);

				var filter = Filter;
				// The same owned, live ids are reloaded only when the current filter includes
				// them, and a ThoughtNotFoundException during the reload is ignored.
				foreach (var thoughtId in sync.Thoughts.Where(x => !x.IsDeleted && x.ServerId == Id).Select(x => x.Id).ToArray())
				{
					if (filter.IncludesAny(new[] { thoughtId }))
					{
						try
						{
							LoadThought(thoughtId, false, false);
						}
						catch (ThoughtNotFoundException)
						{
						}
					}
				}

				var removedLinks = sync.Links.Where(x => x.IsDeleted).Select(x => x.Id);
				RemoveLinks(removedLinks);

				if (sync.SettingsChanged)
				{
					Settings.Preferences = Account.Preferences;
					ApplySettings();
				}

				var activeThoughtId = Brain.ActiveThoughtId;
				// Away from home, the view is reset to home if a remote batch touched it or any
				// batch deleted it. For example, with A active, H as home and a remote batch
				// updating H, SetActiveThought(H) runs.
				if (activeThoughtId.HasValue && activeThoughtId.Value != homeThought.Id)
				{
					var homeChanged = sync.Thoughts.Any(x => x.Id == homeThought.Id) && sync.Mode == SyncMode.Remote;
					var homeDeleted = sync.Thoughts.Any(x => x.Id == homeThought.Id && x.IsDeleted);
					if (homeChanged | homeDeleted)
						Brain.SetActiveThought(homeThought);
				}

				var activeForgotten = sync.Thoughts.Any(x => x.Id == Brain.ActiveThoughtId && x.IsForgotten) && sync.Mode == SyncMode.Remote;
				var activeDeleted = sync.Thoughts.Any(x => x.Id == Brain.ActiveThoughtId && x.IsDeleted);

				var changedLinks = sync.Links.Where(x => !x.IsDeleted).Select(x => x.Id).ToList();
				var changedThoughts = sync.Thoughts.Where(x => !x.IsDeleted).Select(x => x.Id).ToList();
				// Changed thoughts are reported as Updated and changed links as Created, all with
				// Backend as their source.
				if (changedLinks.Any() || changedThoughts.Any())
				{
					var changes = new List<ThoughtConnectionInfo>();
					foreach (var thoughtId in changedThoughts)
						changes.Add(new ThoughtConnectionInfo(thoughtId, ThoughtChange.ChangeKind.Updated, ThoughtConnectionProcessedSource.Backend));
					foreach (var linkId in changedLinks)
						changes.Add(new ThoughtConnectionInfo(linkId, ThoughtChange.ChangeKind.Created, ThoughtConnectionProcessedSource.Backend));
					Brain.Processor?.ProcessChanges(changes);
				}

				if (activeDeleted)
				{
					//Go back in the history until a thought is found that still exists.
					Guid? previousId;
					// Each pass pops History and peeks at the next id, skips ids that GetThought
					// cannot find, and stops at an empty history or at an id not deleted in this
					// batch. Navigate then goes there, or to HomeThoughtId.
					while (true)
					{
						History.Pop();
						previousId = History.Peek();
						if (previousId.HasValue && !((IResult<ThoughtResult>)GetThought(previousId.Value)).IsSuccess())
							continue;

						if (!previousId.HasValue || !sync.Thoughts.Any(x => x.Id == previousId && x.IsDeleted))
							break;
					}
					Navigate(previousId ?? Settings.HomeThoughtId, true, null);
				}
				else if (activeForgotten && !_IsOffline)
				{
					//Go back in the history until a thought is found that is not forgotten.
					Guid? previousId;
					// This walk instead stops at the first thought found that has no
					// ForgottenDateTime, and it runs only while online.
					while (true)
					{
						History.Pop();
						previousId = History.Peek();
						if (previousId.HasValue && !((IResult<ThoughtResult>)GetThought(previousId.Value)).IsSuccess())
							continue;

						if (!previousId.HasValue)
							break;

						if (!GetThought(previousId.Value).Thought.ForgottenDateTime.HasValue)
							break;
					}
					Navigate(previousId ?? Settings.HomeThoughtId, true, null);
				}
				else
				{
					var loadedHome = LoadThought(homeThought.Id, true, false);
					// A home thought that loads but no longer matches the filter is hidden in the
					// batch, unless the batch already hides it.
					if (!sync.IsHidden(homeThought.Id) && filter != null && ((IResult<ThoughtDataResult>)loadedHome).IsSuccess() && !filter.Matches(loadedHome.Data))
						sync.Hide(homeThought.Id, false);

					if (Brain != null)
					{
						var notesNotified = false;
						if (sync.NotesRefresh)
						{
							Brain.Processor?.NotesChanged(sync.Version, sync.NoteIds);
							notesNotified = true;
						}

						Brain.Redraw();

						// Refresh is skipped when NotesChanged has already run for this batch.
						if (!notesNotified)
							Brain.Processor?.Refresh();
					}
				}

				// Reached on every path that has a home thought, including after Navigate.
				OnConnected(false);
			}
		}

		public BrainInfo GetBrainInfo()
		{
			// Item is returned without checking whether the call succeeded.
			return Server.GetBrainInfo(Settings.BrainId).Item;
		}
	}
}
