/*
 * Merges one link into another and renames thoughts, working on the brain object passed to each
 * method and on helpers of the same partial class. MergeLink gathers the source's attachments,
 * calendar events and notes paths, reads the target's notes, folds the source's name and settings
 * into the target, hands everything to one transfer helper, can delete the source, and then saves
 * and announces the target. RenameThoughts runs RenameThought per entry and gathers the errors.
 * RenameThought checks, normalizes and saves a new name between a pair of Update-change calls.
 * FindLinkId finds a link by its ordered pair of thought ids.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WelreLio._____x__x__x__xxx_______
{
	using Attachment = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______;
	using AttachmentType = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___;
	using CalendarEvent = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x;
	using Link = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.ThoughtLink;
	using Thought = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__;
	using ChangeType = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx;
	using HistoryAction = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx;
	using FilePathResolver = WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._____x__xxxx____x_xxx_xx;
	using OperationResult = WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x__x___x_x_x___xx_x__x;
	using ResultFactory = WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x__x___x_x_x___xx_x__x>;
	using LogFormatter = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x;
	using ThoughtKeys = WelreLio._____x__x__x__xxx_______._xx_x_xx__x_x_x_x___xx_x._x__x_x_xxx_xxx_xxxx____;

	public partial class _x_xxx_x_x__x_xxx__x_
	{
		/// <summary>
		/// Source and target must both be found in the brain's store, since their members are read
		/// without a null check. Folders or note files that the merge makes obsolete are collected
		/// in obsoletePaths and passed on to the transfer helper.
		/// </summary>
		public void MergeLink(_xx_xx_xxxxxx_x_x_x_x_x brain, Guid sourceLinkId,
			Guid targetLinkId, bool deleteSource, Func<Guid, string> readExternalNotes)
		{
			FilePathResolver pathResolver =
				__x___xx__x_xx_xxx_x_._x_xx_xx_x___x___xx_____(brain
				._xx_xx___x_x_x_x_x___x_x);
			List<Attachment> sourceAttachments =
				new List<Attachment>();
			List<CalendarEvent> sourceCalendarEvents =
				new List<CalendarEvent>();
			List<string> obsoletePaths =
				new List<string>();
			Link sourceLink =
				brain._xx_____x___xx__xx_x_x__
				.__xx________x_x_x___x_<Link>(sourceLinkId);
			Link targetLink =
				brain._xx_____x___xx__xx_x_x__
				.__xx________x_x_x___x_<Link>(targetLinkId);
			sourceAttachments = _xxxx_____x_x_xxx_x_x_xx(brain
					._xx_xx___x_x_x_x_x___x_x,
				sourceLink.Id,
				sourceLink.___x___xxx___xx_xx_x_x_)
				.Data
				.Attachments;
			// When the source has flagged attachments of another type as well as ones of the type
			// read through readExternalNotes, the latter are dropped. The notes attachment picked
			// below then comes from the other type.
			if (sourceAttachments.Any(attachment =>
				attachment._x_xxx_x_xx__x__xxx__x && !(attachment.Type ==
				AttachmentType._x_x____xx_xx_x__x______)))
			{
				sourceAttachments.RemoveAll(attachment =>
					attachment
					._x_xxx_x_xx__x__xxx__x && attachment.Type ==
					AttachmentType._x_x____xx_xx_x__x______);
			}

			// The first flagged attachment decides which source path becomes obsolete: the
			// per-link folder for the readExternalNotes type, or the single note path for any
			// other type.
			Attachment sourceNotesAttachment =
				sourceAttachments.FirstOrDefault(attachment =>
					attachment
					._x_xxx_x_xx__x__xxx__x);
			if (sourceNotesAttachment != null)
			{
				if (sourceNotesAttachment.Type ==
					AttachmentType._x_x____xx_xx_x__x______)
				{
					string folderPath = pathResolver._x__x_xx___xxx__xx____xx(
						sourceLink.Id);
					obsoletePaths.Add(folderPath);
				}
				else
				{
					string notePath = pathResolver._x__x___xx_x_xxxxxx__xx_(sourceLink.Id);
					obsoletePaths.Add(notePath);
				}
			}

			sourceCalendarEvents = __x___x_____x___x_xx_(brain
				._xx_xx___x_x_x_x_x___x_x, sourceLink.Id, true).CalendarEvents;
			List<Attachment> targetAttachments =
				_xxxx_____x_x_xxx_x_x_xx(brain._xx_xx___x_x_x_x_x___x_x, targetLinkId,
					Attachment.__xxx__xx_xx__x_xxxxxxx_._x_x__x_xx__xx_x_xxxxxx_).Data.Attachments;
			Attachment targetNotesAttachment =
				targetAttachments.FirstOrDefault(attachment =>
					attachment
					._x_xxx_x_xx__x__xxx__x);
			// Stays empty when the target has no flagged attachment, so the helper gets an empty
			// string rather than null.
			string targetNotes = "";
			if (targetNotesAttachment != null)
			{
				if (targetNotesAttachment.Type ==
					AttachmentType._x_x____xx_xx_x__x______)
				{
					// Notes of this type are read through the caller's callback, and the target's
					// folder is also marked obsolete.
					targetNotes = readExternalNotes(targetLinkId);
					string targetFolderPath = pathResolver
						._x__x_xx___xxx__xx____xx(targetLinkId);
					obsoletePaths.Add(targetFolderPath);
				}
				else
				{
					targetNotes =
						_xxxx___x__x__xx_xxxxxxx(brain._xx_xx___x_x_x_x_x___x_x,
							targetLinkId,
							targetLink.___x___xxx___xx_xx_x_x_).Notes;
				}
			}

			// The merged name comes from both names, source first.
			targetLink.Name = _x__xx__x_xx__x_xxx_x_xx(sourceLink.Name,
				targetLink.Name);
			// Type, thickness and one further setting come from whichever link was changed more
			// recently; on a tie the target keeps its own.
			if (sourceLink.ModificationDateTime >
				targetLink.ModificationDateTime)
			{
				targetLink.TypeId = sourceLink.TypeId;
				targetLink.Thickness = sourceLink.Thickness;
				targetLink._x_x_x_x__xxxxxxxx___xxx =
					sourceLink._x_x_x_x__xxxxxxxx___xxx;
			}

			// The final false is passed for one of the helper's options; the lists built above are
			// handed over here.
			___xx_xx__xxx_xx__xx_xx(brain, sourceLinkId, targetLinkId,
				sourceLink.___x___xxx___xx_xx_x_x_,
				targetLink.___x___xxx___xx_xx_x_x_, sourceAttachments,
				sourceCalendarEvents, targetAttachments, readExternalNotes, targetNotes,
				obsoletePaths, false);
			// Deletion runs before the target is saved, outside the try block, so an exception
			// from it leaves this method.
			if (deleteSource)
			{
				_x__x_x_x___xx__x_xx_x__(brain, new List<Guid>
				{
					sourceLinkId
				});
			}
			try
			{
				brain._xx_____x___xx__xx_x_x__
							.___xx_xxxxx_xx_x_x_x<Link>(
								targetLink, true, true, false
							);
				brain._x_xx_xx_xxx_x_xxx_xxxx_.______xx__x_x_xx_xxxx__(new Guid[]
				{
					targetLinkId
				});
				brain._x_xx_xx_xxx_x_xxx_xxxx_._x__xxxxxxxxx______xxx_();
				brain._x_xx_xx_xxx_x_xxx_xxxx_._xxx_x_x______xx__xxxxx_();
			}
			catch (Exception ex)
			{
				__x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(
					LogFormatter.__x_xx_xx_xxx_x_xxxx_x_x(
						_x____xx_x__xx_xx__xxx_("\u0016\"\u0002\r\u001F\u0002\u0014ëå²úÁÒÉÝÈã®¤ª¶\u0088\u008AÔ¶fxv}SOC_Hxi+g#", "HRlL,b\u000B\u0008G~"), new object[]
						{
							ex
						}
					), 3175);
				// Outside a debugger the exception is only logged and the method returns normally.
				if (Debugger.IsAttached)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Stops at once if the brain's flag check fails. Otherwise each entry is renamed on its
		/// own, and one failure does not stop the rest; only the errors of results that meet the
		/// check below are gathered.
		/// </summary>
		public OperationResult RenameThoughts
		(
			_xx_xx_xxxxxx_x_x_x_x_x brain,
			Dictionary<Guid, string> newNames
		)
		{
			if (!brain._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
			{
				return ResultFactory.__xxx_xxx___x______xx_();
			}

			brain.__xx_xx_____xx__x___xxx(
					_x____xx_x__xx_xx__xxx_("fT%'a\u00048\n\n\u001F\u001CÔïáàûËÞÂ", "-ö\u008F\u007F`Ø"), Array.Empty<string>());
			OperationResult result = 
				new OperationResult();
			// Example: three entries where the second has a blank name give a result holding just
			// that entry's errors, while the first and third are still renamed.
			foreach (Guid thoughtId in newNames.Keys)
			{
				OperationResult
					renameResult =
						RenameThought(brain,
							thoughtId,
							newNames[thoughtId]);
				if (renameResult._x_xx_x______xxxxx__x___())
				{
					result.Errors
						.AddRange(
							renameResult
								.Errors);
				}
			}

			return result;
		}

		/// <summary>
		/// Returns an error for a blank name, the lookup's own result when the thought is not
		/// found, and success with no changes when the normalized name equals the current one.
		/// </summary>
		public OperationResult RenameThought
		(
			_xx_xx_xxxxxx_x_x_x_x_x brain,
			Guid thoughtId,
			string newName
		)
		{
			if (string.IsNullOrWhiteSpace(newName))
			{
				return ResultFactory.__xxxx_xx_xxxxx_xx_x__(new string[]
				{
					_x____xx_x__xx_xx__xxx_("6\u0002ñíìâøÀ\u008BÜÖ®ê«¸¬\u0097\u0093Ñ\u0099nc.{sM\u0007FPV2('+\u0003\n\u0015W\u0010àûÝûÌÍ\u008FÐÒ¶ë\u0081¼\u0094³\u0086\u009A\u0089ccfWAJK", "â>\u0018:nõÛ")
				});
			}

			if (!brain._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x)
			{
				return ResultFactory.__xxx_xxx___x______xx_();
			}

			OperationResult
				lookupResult =
					__xx_x_x__x__xx_xxxxx__x(brain, thoughtId);
			if (!lookupResult.IsSuccess())
			{
				return lookupResult;
			}

			Thought thought =
							lookupResult.Thought;
			newName = __xxx_______xxxx__xx____.__x_xxxxxx_x_xxx______x_(newName);
			// The comparison is ordinal and case-sensitive, so a change of letter case alone still
			// counts as a rename.
			if (thought.Name.Equals(newName))
			{
				return OperationResult.___xx_x__x_x__xxxx_x_xx(thought);
			}
			string oldName = thought.Name;
			// The key made from the thought's id is handled and the Update call is made before the
			// name changes, while the object still holds the old name.
			brain.__xx_xx_____xx__x___xxx(_x____xx_x__xx_xx__xxx_("\u0082°\u0081\u0083Ý¨ggqz{qD\\O& ;", ""), Array.Empty<string>());
			brain._x_x__xx__x_x_xxxxx___xx.___x_xxxx_xxxxxx___xxx_x.___x___x__xxx_x_xxx_x(
				ThoughtKeys.___x__xxxxxxx_x____x_x(thought.Id));
			brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<
				Thought>(thought,
				ChangeType.Update);
			thought.Name = newName;
			try
			{
				brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<
					Thought>(
					thought, true, true, false
				);
				// The history entry records both names, so oldName has to be saved before the
				// assignment above.
				_xx____x_xxxxx__x_____x_(brain,
					thought,
					HistoryAction.ChangedName,
					oldName, newName);
				// This second Update call pairs with the one made before the change and runs only
				// after the save succeeded.
				brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<
					Thought>(thought,
					ChangeType.Update);
				brain._x_xx_xx_xxx_x_xxx_xxxx_._x_x___x_xx__xx__xx___(new Guid[]
				{
					thoughtId
				});
				brain._x_xx_xx_xxx_x_xxx_xxxx_.__xx_x_xx_xxx__x_xxx__x();
				return OperationResult.___xx_x__x_x__xxxx_x_xx(thought);
			}
			catch (Exception ex)
			{
				__x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(
					LogFormatter.__x_xx_xx_xxx_x_xxxx_x_x(
						_x____xx_x__xx_xx__xxx_("Gs7", "c]¿»»£a\u000C"), new object[]
						{
							ex
						}
					), 3239);
				if (Debugger.IsAttached)
				{
					throw;
				}
			}
			// Reached only when an exception was logged with no debugger attached; the failure
			// carries a null error list.
			return ResultFactory.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
		}

		/// <summary>
		/// Matches the ordered pair only: a link stored as A=x, B=y is not found for (y, x).
		/// SingleOrDefault throws when more than one link matches.
		/// </summary>
		private Guid? FindLinkId(List<Link> links, Guid thoughtIdA, Guid thoughtIdB)
		{
			Link link =
				links.Where(candidate =>
						candidate
							.ThoughtIdA ==
						thoughtIdA &&
						candidate
							.ThoughtIdB ==
						thoughtIdB)
					.SingleOrDefault();
			if (link == null)
			{
				return null;
			}

			return link.Id;
		}
	}
}
