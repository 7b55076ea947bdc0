/*
 * Creates name thoughts, deletes thoughts and reads links and thoughts for a brain. Writes go
 * through a BrainSession: each records undo and redo entries and history events, adds or removes
 * entities, then saves through session.Database. Reads need only an authenticated connection and
 * open a BrainDataConnection for the call, which the using block disposes. Public readers get a
 * link only when ThoughtsWithIds returns both of its end thoughts. Exceptions are logged, rethrown
 * when a debugger is attached, and otherwise returned as failure results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.Sys.Logging;
using WelreLio.IxviTix.Data;
using WelreLio.IxviTix.Messages;
using WelreLio.IxviTix.Models;
using WelreLio.IxviTix.Results;

namespace WelreLio.IxviTix {
	public partial class ThoughtNexus {
		/// <summary>
		/// Create a Name Thought
		/// </summary>
		/// <param name="session">WelreLio session</param>
		/// <param name="name">The Thought name</param>
		/// <returns>A Thought Result of the new Thought, or Errors if it could not be created.</returns>
		public ThoughtResult CreateNameThought(BrainSession session, string name) {
			// An inactive connection fails with no error text before write permission is checked;
			// a connection that cannot write reports the missing permission and returns
			// Unauthorized instead.
			if (!session.Connection.IsActive) {
				return DataResult<ThoughtResult>.Failure();
			}
			if (!session.Connection.CanWrite) {
				___xx_x_x_xxxxx_x_xxxxxx.ReportMissingPermission(PermissionArea.TypesAndTags);
				return DataResult<ThoughtResult>.Unauthorized();
			}
			try {
				BrainThought nameThought = BrainThought.Create();
				nameThought.BrainId = session.BrainId;
				nameThought.Kind = ThoughtKind.Name;
				// The stored name is the cleansed form, and that form is also what the history
				// event records.
				nameThought.Name = Cleanse.NameThought(name);
				session.LogInformation(LogStrings.TryingToUpdateNebulaSyncTo);
				// Undoing this step deletes the new thought and redoing it inserts it again; both
				// entries are recorded and the step closed before the entity is added and saved.
				session.UndoRedo.AddUndo(nameThought, ChangeOperation.Delete);
				session.UndoRedo.AddRedo(nameThought, ChangeOperation.Insert);
				session.UndoRedo.CurrentStep.Close();
				session.Entities.Add(nameThought);
				// History for a creation has no old value and the new name as the new value.
				RecordEvent(session, nameThought, ShortHistory.HistoryKind.Created, null, nameThought.Name);
				session.Database.SaveChanges();
				return ThoughtResult.Success(nameThought);
			} catch (Exception e) {
				__xxx_xx__xxx__x__x_____.Error(LogFormatter.Format(LogStrings.ExceptionFormat, new object[] { e }), 6911);
				// With a debugger attached the exception propagates; otherwise the caller gets a
				// failure carrying the exception message.
				if (Debugger.IsAttached) {
					throw;
				}
				return DataResult<ThoughtResult>.Failure(new[] { e.Message });
			}
		}

		/// <summary>
		/// Delete a Thought
		/// </summary>
		/// <param name="session">WelreLio session</param>
		/// <param name="thoughtId">The ThoughtId</param>
		/// <returns>A Result of the deletion, or Errors if the Thought does not exist.</returns>
		public BoolResult Delete(BrainSession session, Guid thoughtId) {
			IBrainConnection brainConnection = session.Connection;
			if (!brainConnection.IsActive) {
				return DataResult<BoolResult>.Failure();
			}
			try {
				session.LogInformation(LogStrings.TryingToDeleteThoughtFromWelreLio);
				BrainThought? thought = session.Entities.Find<BrainThought>(thoughtId);
				// An unknown id fails with a message that ends in the id, and nothing has been
				// changed at that point.
				if (thought == null) {
					return DataResult<BoolResult>.Failure(new[] { LogStrings.DeleteThoughtThoughtIdAndBrainIdCombinationNotFoundInDatabase + thoughtId.ToString() });
				}
				// Every thought that uses this thought as its type has its TypeId cleared to
				// Guid.Empty first. Each one gets an Update undo entry before the change and an
				// Update redo entry after it, so undo restores the old type. Each also gets a
				// SetType history event whose old value is the deleted thought's name and a
				// ThoughtUpdatedMessage on the current step.
				List<BrainThought> typedThoughts = session.Entities.ThoughtsOfType(thoughtId);
				DeletedThought thoughtCopy;
				foreach (BrainThought d in typedThoughts) {
					session.UndoRedo.AddUndo(d, ChangeOperation.Update);
					d.TypeId = Guid.Empty;
					session.Entities.Update(d, true, false);
					RecordEvent(session, d, ShortHistory.HistoryKind.SetType, thought.Name, null);
					session.UndoRedo.AddRedo(d, ChangeOperation.Update);
					session.UndoRedo.CurrentStep.AddMessage(new ThoughtUpdatedMessage(d.Id));
				}
				// The thought is removed and a DeletedThought copy of it is added. Undo deletes
				// the copy and reinserts the thought, and redo does the reverse. These entries
				// share one step with the type clearing above, so a single undo reverses the whole
				// deletion.
				session.Entities.Remove(thought);
				RecordEvent(session, thought, ShortHistory.HistoryKind.Deleted, thought.Name, null);
				thoughtCopy = DeletedThought.CopyOf(thought);
				session.Entities.Add(thoughtCopy);
				session.UndoRedo.AddUndo(thoughtCopy, ChangeOperation.Delete);
				session.UndoRedo.AddUndo(thought, ChangeOperation.Insert);
				session.UndoRedo.AddRedo(thoughtCopy, ChangeOperation.Insert);
				session.UndoRedo.AddRedo(thought, ChangeOperation.Delete);
				session.UndoRedo.CurrentStep.Close();
				// Deletion is announced before SaveChanges, while the retyped thought ids are
				// announced after it.
				session.Database.NotifyDeleted(new[] { thoughtId });
				session.Database.SaveChanges();
				session.Database.NotifyUpdated(
					typedThoughts.Select(t => t.Id).ToArray()
				);
				return BoolResult.Success(null);
			} catch (Exception e) {
				__xxx_xx__xxx__x__x_____.Error(LogFormatter.Format(LogStrings.ExceptionFormat, new object[] { e }), 6967);
				if (Debugger.IsAttached) {
					throw;
				}
			}
			// Only reached when an exception was caught without a debugger attached; the failure
			// then carries a null error list.
			return DataResult<BoolResult>.Failure((List<string>?)null);
		}

		/// <summary>
		/// Get a Link by its Id
		/// </summary>
		/// <param name="brainConnection">WelreLio connection</param>
		/// <param name="linkId">The Id of the Link</param>
		/// <returns>A Thought Result of the Link, or Errors if the Link does not exist.</returns>
		public ThoughtResult LinkWithId(IBrainConnection brainConnection, Guid linkId) {
			// Reads check IsAuthenticated rather than IsActive.
			if (!brainConnection.IsAuthenticated) {
				return DataResult<ThoughtResult>.Failure();
			}
			using (BrainDataConnection data = ____xx___x__x___xx__xxxx.Open(brainConnection)) {
				try {
					// A missing link fails with a message built from the prefix, the id and the
					// suffix.
					BrainThought? link = data.Find<BrainThought>(linkId);
					if (link == null) {
						return DataResult<ThoughtResult>.Failure(new[] { string.Concat(LogStrings.LinkWithIdNotFound, $"{linkId}", LogStrings.LinkWithIdNotFoundSuffix) });
					}
					// A public reader gets the link only if ThoughtsWithIds, called with true,
					// succeeds and returns exactly two thoughts for the link's two ends. An error
					// from that call is passed on, and any other count fails with no message.
					if (brainConnection.AccessLevel == BrainAccessLevel.PublicReader) {
						BrainThoughtSetResult result = ThoughtsWithIds(brainConnection, new HashSet<Guid>(new[] { link.ThoughtIdA, link.ThoughtIdB }), true);
						if (!result.Success()) {
							return DataResult<ThoughtResult>.Failure(result.Errors);
						}
						if (result.Thoughts.Count != 2) {
							return DataResult<ThoughtResult>.Failure();
						}
					}
					return ThoughtResult.Success(link);
				} catch (Exception e) {
					__xxx_xx__xxx__x__x_____.Error(LogFormatter.Format(LogStrings.ExceptionFormat, new object[] { e }), 7003);
					if (Debugger.IsAttached) {
						throw;
					}
					return DataResult<ThoughtResult>.Failure(new[] { e.Message });
				}
			}
		}

		/// <summary>
		/// Get the Thoughts with the given Ids
		/// </summary>
		/// <param name="brainConnection">WelreLio connection</param>
		/// <param name="thoughtIds">The ThoughtIds</param>
		/// <returns>A Thought List Result of the Thoughts, or Errors if they could not be read.</returns>
		public ThoughtListResult ThoughtListWithIds(IBrainConnection brainConnection, IEnumerable<Guid> thoughtIds) {
			if (!brainConnection.IsAuthenticated) {
				return DataResult<ThoughtListResult>.Failure();
			}
			using (BrainDataConnection data = ____xx___x__x___xx__xxxx.Open(brainConnection)) {
				try {
					// For public readers each returned link is checked against its two end
					// thoughts, and the first link that fails the check fails the whole list.
					var links = data.FindMany<BrainThought>(thoughtIds);
					if (brainConnection.AccessLevel == BrainAccessLevel.PublicReader) {
						foreach (BrainThought link in links) {
							BrainThoughtSetResult result = ThoughtsWithIds(brainConnection, new HashSet<Guid>(new[] { link.ThoughtIdA, link.ThoughtIdB }), true);
							if (!result.Success()) {
								return DataResult<ThoughtListResult>.Failure(result.Errors);
							}
							if (result.Thoughts.Count != 2) {
								return DataResult<ThoughtListResult>.Failure();
							}
						}
					}
					return ThoughtListResult.Success(links);
				} catch (Exception e) {
					__xxx_xx__xxx__x__x_____.Error(LogFormatter.Format(LogStrings.ExceptionFormat, new object[] { e }), 7028);
					if (Debugger.IsAttached) {
						throw;
					}
					return DataResult<ThoughtListResult>.Failure((List<string>?)null);
				}
			}
		}

		/// <summary>
		/// Get the Link between thoughts
		/// </summary>
		/// <param name="brainConnection">WelreLio connection</param>
		/// <param name="thoughtIdA">The First ThoughtId</param>
		/// <param name="thoughtIdB">The Second ThoughtId</param>
		/// <param name="reversed">True if the Link was found from the Second Thought to the First.</param>
		/// <returns>A Thought Result of the Link, or Errors if the Thoughts cannot be read.</returns>
		public ThoughtResult AssociationBetweenThoughts(
			IBrainConnection brainConnection,
			Guid thoughtIdA,
			Guid thoughtIdB,
			out bool reversed
		) {
			// The out flag is set before any return so every path leaves it assigned, false unless
			// a reversed link is found.
			reversed = false;
			if (!brainConnection.IsAuthenticated) {
				return DataResult<ThoughtResult>.Failure();
			}
			using (BrainDataConnection data = ____xx___x__x___xx__xxxx.Open(brainConnection)) {
				try {
					BrainThought? association;
					// For public readers both thoughts must be returned before any link between
					// them is looked up.
					if (brainConnection.AccessLevel == BrainAccessLevel.PublicReader) {
						BrainThoughtSetResult result = ThoughtsWithIds(brainConnection, new HashSet<Guid>(new[] { thoughtIdA, thoughtIdB }), true);
						if (!result.Success()) {
							return DataResult<ThoughtResult>.Failure(result.Errors);
						}
						if (result.Thoughts.Count != 2) {
							return DataResult<ThoughtResult>.Failure();
						}
					}
					// The A to B direction is tried first. Only if it is absent is B to A tried,
					// and reversed becomes true only when that finds a link. If neither exists,
					// the result is still a success, with a null link.
					association = data.LinkBetween(thoughtIdA, thoughtIdB);
					if (association == null) {
						association = data.LinkBetween(thoughtIdB, thoughtIdA);
						reversed = association != null;
					}
					return ThoughtResult.Success(association);
				} catch (Exception e) {
					__xxx_xx__xxx__x__x_____.Error(LogFormatter.Format(LogStrings.ExceptionFormat, new object[] { e }), 7068);
					if (Debugger.IsAttached) {
						throw;
					}
					return DataResult<ThoughtResult>.Failure(new[] { e.Message });
				}
			}
		}
	}
}
