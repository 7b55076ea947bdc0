/*
 * Merges a set of existing thoughts into one newly created thought and carries their content and
 * connections over to it. It loads the sources, builds a combined name, creates the target, and
 * hands each source's attachments, calendar events and notes to a folding helper. It then walks
 * each source's parents, children, jumps and tags. Links between two sources are folded into the
 * target. Links to outside thoughts are recorded in shared dictionaries keyed by link, and a later
 * link to the same outside thought is merged into the first one seen. After optional template and
 * managed-parent handling, the collected ids are relinked to the target using those dictionaries,
 * and the original ids go to a final helper.
 */
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
	public partial class ___xx_____xxx_x_xxxxx___
	{
		/// <summary>
		/// Parameters in order: the context whose store and caches every step uses, the ids to
		/// merge, an optional template thought id (Guid.Empty for none), a map from an outside
		/// thought id to the type id a merged link to it should get, and a callback returning note
		/// text for a link id when its hidden note attachment has the special type. On success
		/// Thoughts holds the single merged thought; if creation fails, Errors holds the creation
		/// errors.
		/// </summary>
		public _x_x_xxxx___x__xxxx__xx._xx__x__x_xxx_xxxxx_ _xx_xxxx_xx__xxx_xxx__(_xx_xxxx___xx_x_xxxxxx_x __xx_x__xx__x_xx___xx, List<Guid> _x_xx_x_xx_xxx_x___x___, Guid ___xx___x___xx___x_xxxx_, Dictionary<Guid, Guid> __xx_xxxxxx_x__x___xx___, Func<Guid, string> ___x___xxxxx______x_____)
		{
			_x_x_xxxx___x__xxxx__xx._xx__x__x_xxx_xxxxx_ result = new _x_x_xxxx___x__xxxx__xx._xx__x__x_xxx_xxxxx_();
			result.Thoughts = new List<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>();
			__xx_x__xx__x_xx___xx._x_xxxxxxxx__xx__xxx_xx(__x___xx____x___xx_xxx_x("\u0018:?\rG=\u0012\u000CâéÇòÎÝÈÞÉ·", ""), Array.Empty<string>());
			// The HashSet only deduplicates the load request. The loop below walks the caller's
			// list, so output follows the caller's order, and a repeated id puts the same thought
			// into sourceThoughts twice. Ids with no loaded thought are dropped silently; if none
			// load, the name stays null and the later loops do nothing.
			List<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x> loadedThoughts = _x_x____xxx_x_xx___xx__x(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, new HashSet<Guid>(_x_xx_x_xx_xxx_x___x___), true).Thoughts;
			List<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x> sourceThoughts = new List<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>();
			foreach (Guid modifiedThtId in _x_xx_x_xx_xxx_x___x___)
			{
				____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x loadedThought = loadedThoughts.FirstOrDefault((____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x candidate) => candidate.Id == modifiedThtId);
				if (loadedThought != null)
				{
					sourceThoughts.Add(loadedThought);
				}
			}
			// Outside thought ids to relink to the target, grouped by the relation they will get.
			// Ids can move between these lists while duplicates are merged, and the loops near the
			// end remove parent ids from the other two lists and child ids from the jump list.
			List<Guid> parentIds = new List<Guid>();
			List<Guid> childIds = new List<Guid>();
			List<Guid> jumpIds = new List<Guid>();
			// Content for each outside connection, keyed by the first link found to a given
			// outside thought: its attachments here, and its events, notes and note folder keys
			// below. Later links to the same outside thought append to that first link's entries,
			// and all four maps go to the relinking calls at the end. This map is keyed by ILink
			// objects; the others are keyed by link id.
			Dictionary<____xx_xxxxx__x__xx_.ILink, List<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>> linkAttachments = new Dictionary<____xx_xxxxx__x__xx_.ILink, List<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>>();
			Dictionary<Guid, List<____xx_xxxxx__x__xx_.BrainCalendarEvent>> linkEvents = new Dictionary<Guid, List<____xx_xxxxx__x__xx_.BrainCalendarEvent>>();
			Dictionary<Guid, List<string>> linkNoteKeys = new Dictionary<Guid, List<string>>();
			Dictionary<Guid, string> linkNotes = new Dictionary<Guid, string>();
			// Shared note state handed to the note-merging helper on every duplicate merge.
			Dictionary<Guid, string> mergedLinkNotes = new Dictionary<Guid, string>();
			// A link between two sources is seen from both ends; this list makes the second end
			// skip it so it is folded only once.
			List<Guid> handledLinkIds = new List<Guid>();
			// Filled only by the first folding pass; the link-folding calls later pass null
			// instead.
			List<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_> importedAttachments = new List<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>();
			string mergedName = null;
			string mergedLabel = null;
			// Running note text: each folding call receives the current value and returns the
			// updated one, so each call must get what the previous one returned.
			string accumulatedNotes = "";
			bool includesManagedThought = false;
			// Shared by every duplicate-link comparison in all four relation loops. It starts at
			// MinValue, takes the modification time of the first recorded link that is compared,
			// and keeps that value afterwards. Example: if the first comparison sets it to 10:00,
			// a duplicate modified at 11:00 copies its settings, and one at 10:30 then does too,
			// since it is still compared with 10:00.
			DateTime latestModification = DateTime.MinValue;
			// File store for this context, used to resolve the note folder keys of sources and
			// links.
			__xx___xxxx__xx___xxx_x._x_xx___x_xxx_xx__xx_x_ fileStore = __x__x_x__xx_xxx_x_xxx_x._xx_x__xx_x__xx__xx__xx_(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx);
			// Folds names and labels pairwise in source order, starting from null.
			foreach (____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x sourceThought in sourceThoughts)
			{
				mergedName = _xxxxx_xxx____x___x_xxx_(mergedName, sourceThought.Name);
				mergedLabel = _xxxxx_xxx____x___x_xxx_(mergedLabel, sourceThought.Label);
			}
			// The combined label is appended to the combined name behind a separator string only
			// when it is non-empty.
			if (!string.IsNullOrEmpty(mergedLabel))
			{
				mergedName = mergedName + __x___xx____x___xx_xxx_x("ñ´", "") + mergedLabel;
			}
			// Creates the target thought with the combined name; on success the result's Thoughts
			// carries it.
			_x_x_xxxx___x__xxxx__xx._xx__x__x_xxx_xxxxx_ addResult = _xx__x___x_xx___x_x__(__xx_x__xx__x_xx___xx, mergedName, ____xx_xxxxx__x__xx_.___xxx__x___x_xx__xxxxx.__x_xx_xxxxxx___x___x_x, ____xx_xxxxx__x__xx_.___xxxxxx__xx_x_xx_x___.Normal, new Guid?(Guid.Empty), new Guid?(Guid.Empty), false, true);
			____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x mergedThought = null;
			// On failure the errors are logged and copied into the result, and the method returns
			// before any source content is moved.
			if (addResult.__x_xxxx_xx_xx_x___xx__x())
			{
				mergedThought = addResult.Thoughts.First<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>();
			}
			else
			{
				___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(
					__x___xx____x___xx_xxx_x("{7><(A\u000B\u001D\u0013\u001Cðâüþ\u0080ÁÇÛÝ¯ê\u0085°°\u0093\u008A\u009C\u008F-*PzpTY]U%i\u001D2,\u0002\tSW¡", "£hVÛÕÀX"),
					$"{addResult.Errors}"), Array.Empty<object>()), 2576);
				result.Errors.AddRange(addResult.Errors);
				return result;
			}
			// Logs the source count and the target's id before content is moved.
			___x___x____xxxxxx__x__x._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(
				__x___xx____x___xx_xxx_x("v';7>0\u0002L", "lb\u0006fÇCN"),
				$"{sourceThoughts.Count}",
				" ACs into destination thought: ",
				$"{mergedThought.Id}"), Array.Empty<object>()), 2580);
			// First pass: each source's own attachments, events and notes go to the folding helper
			// with the target's id. If the source has a hidden attachment of the special note
			// type, its note folder is the key; otherwise its note-attachments folder is. Only
			// this pass passes importedAttachments.
			foreach (____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x sourceThought in sourceThoughts)
			{
				List<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_> attachments = ___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, sourceThought.Id, sourceThought._x__xxx_____x___xx_xx___).Data.Attachments;
				List<____xx_xxxxx__x__xx_.BrainCalendarEvent> calendarEvents = _x_x_xx___x_x__x__x_xx_x(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, sourceThought.Id, true).CalendarEvents;
				string noteKey = "";
				if (attachments.FirstOrDefault((____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ attachment) => attachment.IsHidden && attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__x___xx____x__xx__xx__) != null)
				{
					noteKey = fileStore.GetNoteFolder(sourceThought.Id);
				}
				else
				{
					noteKey = fileStore.GetNoteAttachmentsFolder(sourceThought.Id);
				}
				accumulatedNotes = ___x_xx_x_x___x__x_xxx_x(__xx_x__xx__x_xx___xx, sourceThought.Id, mergedThought.Id, sourceThought._x__xxx_____x___xx_xx___, mergedThought._x__xxx_____x___xx_xx___, attachments, calendarEvents, importedAttachments, ___x___xxxxx______x_____, accumulatedNotes, new List<string>
				{
					noteKey
				}, false);
			}
			// Second pass: each source's neighborhood is split into parents, children, jumps and
			// tags, and every group follows the same scheme. It reads the link's attachments,
			// events and notes, folds links to another source into the target, records the first
			// link to each outside thought, and merges later links to that outside thought into
			// the recorded one.
			foreach (____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x sourceThought in sourceThoughts)
			{
				// The neighborhood's link collection is searched below to find the link joining
				// the source and each neighbour.
				____xx_xxxxx__x__xx_.__xx___xx___x____x__xx._x___x__xx_____x__x__xx_ neighborhood = ____x_____x_xx_xxxx___x(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, sourceThought.Id, true, true, false, true).Data;
				foreach (____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x parentThought in neighborhood.__xxx_xxxxxxxxx___x_x__x)
				{
					// Parents whose Kind is Type are skipped here; the template step can still add
					// a type parent later.
					if (parentThought.Kind != ____xx_xxxxx__x__xx_.___xxxxxx__xx_x_xx_x___.Type)
					{
						// Parent links run from the parent (ThoughtIdA) to the source
						// (ThoughtIdB).
						____xx_xxxxx__x__xx_.ILink parentLink = neighborhood.____xx_x___xx_xxx_xx__x_.FirstOrDefault((____xx_xxxxx__x__xx_.ILink candidate) => candidate.ThoughtIdA == parentThought.Id && candidate.ThoughtIdB == sourceThought.Id);
						List<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_> attachments = ___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, parentLink.Id, parentLink._x__xxx_____x___xx_xx___).Data.Attachments;
						List<____xx_xxxxx__x__xx_.BrainCalendarEvent> calendarEvents = _x_x_xx___x_x__x__x_xx_x(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, parentLink.Id, true).CalendarEvents;
						string notes = "";
						string noteKey = fileStore.GetNoteAttachmentsFolder(parentLink.Id);
						// Notes come from the first hidden attachment only. If its type is the
						// special note type, the callback supplies the text and the note folder
						// becomes the key. Any other hidden type reads notes through the store.
						// With no hidden attachment, notes stay empty and the key stays the
						// note-attachments folder.
						____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ noteAttachment = attachments.FirstOrDefault((____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ attachment) => attachment.IsHidden);
						if (noteAttachment != null)
						{
							if (noteAttachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__x___xx____x__xx__xx__)
							{
								notes = ___x___xxxxx______x_____(parentLink.Id);
								noteKey = fileStore.GetNoteFolder(parentLink.Id);
							}
							else
							{
								notes = ___x__xx_xx_xx___xxxx___(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, parentLink.Id, parentLink._x__xxx_____x___xx_xx___).Notes;
							}
						}
						if (!handledLinkIds.Contains(parentLink.Id))
						{
							// When the neighbour is itself a source, the link becomes internal to
							// the merged thought. Its content is folded into the target, and the
							// link is marked handled instead of being recreated.
							if (sourceThoughts.Contains(parentThought))
							{
								accumulatedNotes = ___x_xx_x_x___x__x_xxx_x(__xx_x__xx__x_xx___xx, parentLink.Id, mergedThought.Id, parentLink._x__xxx_____x___xx_xx___, mergedThought._x__xxx_____x___xx_xx___, attachments, calendarEvents, null, ___x___xxxxx______x_____, accumulatedNotes, new List<string>
								{
									noteKey
								}, false);
								handledLinkIds.Add(parentLink.Id);
							}
							else
							{
								// Finds a recorded link joining this neighbour to any source, in
								// either direction, whatever relation it was recorded under.
								// Example: if X is a parent of source A and a jump of source B,
								// B's jump loop finds A's parent link here and merges into it.
								____xx_xxxxx__x__xx_.ILink existingLink = linkAttachments.Keys.FirstOrDefault((____xx_xxxxx__x__xx_.ILink candidate) => (candidate.ThoughtIdA == parentThought.Id && sourceThoughts.Exists((____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) => thought.Id == candidate.ThoughtIdB)) || (candidate.ThoughtIdB == parentThought.Id && sourceThoughts.Exists((____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) => thought.Id == candidate.ThoughtIdA)));
								// First link to this outside thought: the id goes into parentIds,
								// and all four maps get entries keyed by this link. Here
								// attachments are read with a fixed query value rather than the
								// link's own setting.
								if (existingLink == null)
								{
									parentIds.Add(parentThought.Id);
									linkAttachments.Add(parentLink, ___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, parentLink.Id, ____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x._xxx___x__x_xxx_x____x_).Data.Attachments);
									linkEvents.Add(parentLink.Id, calendarEvents);
									linkNotes.Add(parentLink.Id, notes);
									linkNoteKeys.Add(parentLink.Id, new List<string>
									{
										noteKey
									});
									continue;
								}
								latestModification = ((latestModification == DateTime.MinValue) ? existingLink.ModificationDateTime : latestModification);
								// A duplicate modified later than the shared timestamp overwrites
								// the recorded link's Thickness, _x__xx_x_xx_x_xx_xxx__x_ and
								// Direction.
								if (parentLink.ModificationDateTime > latestModification)
								{
									existingLink.Thickness = parentLink.Thickness;
									existingLink._x__xx_x_xx_x_xx_xxx__x_ = parentLink._x__xx_x_xx_x_xx_xxx__x_;
									existingLink.Direction = parentLink.Direction;
								}
								// The caller's map can force the type id of the recorded link to
								// this outside thought. It is applied only when a duplicate is
								// merged, not on the first-recorded path.
								if (__xx_xxxxxx_x__x___xx___.Keys.Contains(parentThought.Id))
								{
									existingLink.TypeId = new Guid?(__xx_xxxxxx_x__x___xx___[parentThought.Id]);
								}
								// Merges this link's notes into the recorded link's through the
								// shared note dictionaries. Its note key, attachments and events
								// are then added to the recorded link's entries; attachments are
								// re-read with the link's own setting, unlike the first-recorded
								// path.
								_x_x_x___xxxxxxxx_xx_(__xx_x__xx__x_xx___xx, parentLink, existingLink, notes, mergedLinkNotes, linkNotes, ___x___xxxxx______x_____);
								linkNoteKeys[existingLink.Id].Add(noteKey);
								linkAttachments[existingLink].AddRange(___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, parentLink.Id, parentLink._x__xxx_____x___xx_xx___).Data.Attachments);
								linkEvents[existingLink.Id].AddRange(calendarEvents);
							}
						}
					}
				}
				// Children use the same scheme as parents but have no Kind filter; their links run
				// from the source (ThoughtIdA) to the child (ThoughtIdB).
				foreach (____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x childThought in neighborhood.__x_xxx______xxxx______x)
				{
					____xx_xxxxx__x__xx_.ILink childLink = neighborhood.____xx_x___xx_xxx_xx__x_.FirstOrDefault((____xx_xxxxx__x__xx_.ILink candidate) => candidate.ThoughtIdA == sourceThought.Id && candidate.ThoughtIdB == childThought.Id);
					List<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_> attachments = ___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, childLink.Id, childLink._x__xxx_____x___xx_xx___).Data.Attachments;
					List<____xx_xxxxx__x__xx_.BrainCalendarEvent> calendarEvents = _x_x_xx___x_x__x__x_xx_x(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, childLink.Id, true).CalendarEvents;
					string notes = "";
					string noteKey = fileStore.GetNoteAttachmentsFolder(childLink.Id);
					____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ noteAttachment = attachments.FirstOrDefault((____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ attachment) => attachment.IsHidden);
					if (noteAttachment != null)
					{
						if (noteAttachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__x___xx____x__xx__xx__)
						{
							notes = ___x___xxxxx______x_____(childLink.Id);
							noteKey = fileStore.GetNoteFolder(childLink.Id);
						}
						else
						{
							notes = ___x__xx_xx_xx___xxxx___(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, childLink.Id, childLink._x__xxx_____x___xx_xx___).Notes;
						}
					}
					if (!handledLinkIds.Contains(childLink.Id))
					{
						if (sourceThoughts.Contains(childThought))
						{
							accumulatedNotes = ___x_xx_x_x___x__x_xxx_x(__xx_x__xx__x_xx___xx, childLink.Id, mergedThought.Id, childLink._x__xxx_____x___xx_xx___, mergedThought._x__xxx_____x___xx_xx___, attachments, calendarEvents, null, ___x___xxxxx______x_____, accumulatedNotes, new List<string>
							{
								noteKey
							}, false);
							handledLinkIds.Add(childLink.Id);
						}
						else
						{
							____xx_xxxxx__x__xx_.ILink existingLink = linkAttachments.Keys.FirstOrDefault((____xx_xxxxx__x__xx_.ILink candidate) => (candidate.ThoughtIdA == childThought.Id && sourceThoughts.Exists((____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) => thought.Id == candidate.ThoughtIdB)) || (candidate.ThoughtIdB == childThought.Id && sourceThoughts.Exists((____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) => thought.Id == candidate.ThoughtIdA)));
							if (existingLink == null)
							{
								childIds.Add(childThought.Id);
								linkAttachments.Add(childLink, ___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, childLink.Id, ____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x._xxx___x__x_xxx_x____x_).Data.Attachments);
								linkEvents.Add(childLink.Id, calendarEvents);
								linkNotes.Add(childLink.Id, notes);
								linkNoteKeys.Add(childLink.Id, new List<string>
								{
									noteKey
								});
								continue;
							}
							latestModification = ((latestModification == DateTime.MinValue) ? existingLink.ModificationDateTime : latestModification);
							if (childLink.ModificationDateTime > latestModification)
							{
								existingLink.Thickness = childLink.Thickness;
								existingLink._x__xx_x_xx_x_xx_xxx__x_ = childLink._x__xx_x_xx_x_xx_xxx__x_;
								existingLink.Direction = childLink.Direction;
							}
							if (__xx_xxxxxx_x__x___xx___.Keys.Contains(childThought.Id))
							{
								existingLink.TypeId = new Guid?(__xx_xxxxxx_x__x___xx___[childThought.Id]);
							}
							// A child duplicate wins over an earlier parent or jump recording: the
							// id is added to childIds and removed once from jumpIds and parentIds.
							// Example: X is a parent of A, so parentIds is [X]; X is also a child
							// of B, so B's child loop moves X to childIds. If the first recording
							// was also a child, childIds holds the id twice.
							childIds.Add(childThought.Id);
							jumpIds.Remove(childThought.Id);
							parentIds.Remove(childThought.Id);
							_x_x_x___xxxxxxxx_xx_(__xx_x__xx__x_xx___xx, childLink, existingLink, notes, mergedLinkNotes, linkNotes, ___x___xxxxx______x_____);
							linkNoteKeys[existingLink.Id].Add(noteKey);
							linkAttachments[existingLink].AddRange(___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, childLink.Id, childLink._x__xxx_____x___xx_xx___).Data.Attachments);
							linkEvents[existingLink.Id].AddRange(calendarEvents);
						}
					}
				}
				// Jump links may run in either direction between the source and the jump thought.
				foreach (____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x jumpThought in neighborhood._xxxxxx_x_xx_x_x_xxx_x)
				{
					____xx_xxxxx__x__xx_.ILink jumpLink = neighborhood.____xx_x___xx_xxx_xx__x_.FirstOrDefault((____xx_xxxxx__x__xx_.ILink candidate) => (candidate.ThoughtIdA == jumpThought.Id && candidate.ThoughtIdB == sourceThought.Id) || (candidate.ThoughtIdA == sourceThought.Id && candidate.ThoughtIdB == jumpThought.Id));
					List<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_> attachments = ___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, jumpLink.Id, jumpLink._x__xxx_____x___xx_xx___).Data.Attachments;
					List<____xx_xxxxx__x__xx_.BrainCalendarEvent> calendarEvents = _x_x_xx___x_x__x__x_xx_x(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, jumpLink.Id, true).CalendarEvents;
					string notes = "";
					string noteKey = fileStore.GetNoteAttachmentsFolder(jumpLink.Id);
					____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ noteAttachment = attachments.FirstOrDefault((____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ attachment) => attachment.IsHidden);
					if (noteAttachment != null)
					{
						if (noteAttachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__x___xx____x__xx__xx__)
						{
							notes = ___x___xxxxx______x_____(jumpLink.Id);
							noteKey = fileStore.GetNoteFolder(jumpLink.Id);
						}
						else
						{
							notes = ___x__xx_xx_xx___xxxx___(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, jumpLink.Id, jumpLink._x__xxx_____x___xx_xx___).Notes;
						}
					}
					if (!handledLinkIds.Contains(jumpLink.Id))
					{
						if (sourceThoughts.Contains(jumpThought))
						{
							accumulatedNotes = ___x_xx_x_x___x__x_xxx_x(__xx_x__xx__x_xx___xx, jumpLink.Id, mergedThought.Id, jumpLink._x__xxx_____x___xx_xx___, mergedThought._x__xxx_____x___xx_xx___, attachments, calendarEvents, null, ___x___xxxxx______x_____, accumulatedNotes, new List<string>
							{
								noteKey
							}, false);
							handledLinkIds.Add(jumpLink.Id);
						}
						else
						{
							____xx_xxxxx__x__xx_.ILink existingLink = linkAttachments.Keys.FirstOrDefault((____xx_xxxxx__x__xx_.ILink candidate) => (candidate.ThoughtIdA == jumpThought.Id && sourceThoughts.Exists((____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) => thought.Id == candidate.ThoughtIdB)) || (candidate.ThoughtIdB == jumpThought.Id && sourceThoughts.Exists((____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) => thought.Id == candidate.ThoughtIdA)));
							if (existingLink == null)
							{
								jumpIds.Add(jumpThought.Id);
								linkAttachments.Add(jumpLink, ___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, jumpLink.Id, ____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x._xxx___x__x_xxx_x____x_).Data.Attachments);
								linkEvents.Add(jumpLink.Id, calendarEvents);
								linkNotes.Add(jumpLink.Id, notes);
								linkNoteKeys.Add(jumpLink.Id, new List<string>
								{
									noteKey
								});
								continue;
							}
							latestModification = ((latestModification == DateTime.MinValue) ? existingLink.ModificationDateTime : latestModification);
							if (jumpLink.ModificationDateTime > latestModification)
							{
								existingLink.Thickness = jumpLink.Thickness;
								existingLink._x__xx_x_xx_x_xx_xxx__x_ = jumpLink._x__xx_x_xx_x_xx_xxx__x_;
								existingLink.Direction = jumpLink.Direction;
							}
							if (__xx_xxxxxx_x__x___xx___.Keys.Contains(jumpThought.Id))
							{
								existingLink.TypeId = new Guid?(__xx_xxxxxx_x__x___xx___[jumpThought.Id]);
							}
							// A jump duplicate moves the id from parentIds to jumpIds when it had
							// been recorded as a parent. An id recorded as a child stays a child,
							// since childIds is not touched here.
							if (parentIds.Contains(jumpThought.Id))
							{
								jumpIds.Add(jumpThought.Id);
								parentIds.Remove(jumpThought.Id);
							}
							_x_x_x___xxxxxxxx_xx_(__xx_x__xx__x_xx___xx, jumpLink, existingLink, notes, mergedLinkNotes, linkNotes, ___x___xxxxx______x_____);
							linkNoteKeys[existingLink.Id].Add(noteKey);
							linkAttachments[existingLink].AddRange(___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, jumpLink.Id, jumpLink._x__xxx_____x___xx_xx___).Data.Attachments);
							linkEvents[existingLink.Id].AddRange(calendarEvents);
						}
					}
				}
				// Tag links run from the tag (ThoughtIdA) to the source (ThoughtIdB).
				foreach (____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x tagThought in neighborhood.____x____x_x__x___xx___)
				{
					____xx_xxxxx__x__xx_.ILink tagLink = neighborhood.____xx_x___xx_xxx_xx__x_.FirstOrDefault((____xx_xxxxx__x__xx_.ILink candidate) => candidate.ThoughtIdA == tagThought.Id && candidate.ThoughtIdB == sourceThought.Id);
					List<____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_> attachments = ___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, tagLink.Id, tagLink._x__xxx_____x___xx_xx___).Data.Attachments;
					List<____xx_xxxxx__x__xx_.BrainCalendarEvent> calendarEvents = _x_x_xx___x_x__x__x_xx_x(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, tagLink.Id, true).CalendarEvents;
					string notes = "";
					string noteKey = fileStore.GetNoteAttachmentsFolder(tagLink.Id);
					____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ noteAttachment = attachments.FirstOrDefault((____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ attachment) => attachment.IsHidden);
					if (noteAttachment != null)
					{
						if (noteAttachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.__x___xx____x__xx__xx__)
						{
							notes = ___x___xxxxx______x_____(tagLink.Id);
							noteKey = fileStore.GetNoteFolder(tagLink.Id);
						}
						else
						{
							notes = ___x__xx_xx_xx___xxxx___(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, tagLink.Id, tagLink._x__xxx_____x___xx_xx___).Notes;
						}
					}
					if (!handledLinkIds.Contains(tagLink.Id))
					{
						if (sourceThoughts.Contains(tagThought))
						{
							accumulatedNotes = ___x_xx_x_x___x__x_xxx_x(__xx_x__xx__x_xx___xx, tagLink.Id, mergedThought.Id, tagLink._x__xxx_____x___xx_xx___, mergedThought._x__xxx_____x___xx_xx___, attachments, calendarEvents, null, ___x___xxxxx______x_____, accumulatedNotes, new List<string>
							{
								noteKey
							}, false);
							handledLinkIds.Add(tagLink.Id);
						}
						else
						{
							____xx_xxxxx__x__xx_.ILink existingLink = linkAttachments.Keys.FirstOrDefault((____xx_xxxxx__x__xx_.ILink candidate) => (candidate.ThoughtIdA == tagThought.Id && sourceThoughts.Exists((____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) => thought.Id == candidate.ThoughtIdB)) || (candidate.ThoughtIdB == tagThought.Id && sourceThoughts.Exists((____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) => thought.Id == candidate.ThoughtIdA)));
							if (existingLink == null)
							{
								// A first-recorded tag goes into parentIds, so tags are relinked
								// to the target as parents.
								parentIds.Add(tagThought.Id);
								linkAttachments.Add(tagLink, ___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, tagLink.Id, ____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x._xxx___x__x_xxx_x____x_).Data.Attachments);
								linkEvents.Add(tagLink.Id, calendarEvents);
								linkNotes.Add(tagLink.Id, notes);
								linkNoteKeys.Add(tagLink.Id, new List<string>
								{
									noteKey
								});
								continue;
							}
							latestModification = ((latestModification == DateTime.MinValue) ? existingLink.ModificationDateTime : latestModification);
							if (tagLink.ModificationDateTime > latestModification)
							{
								existingLink.Thickness = tagLink.Thickness;
								existingLink._x__xx_x_xx_x_xx_xxx__x_ = tagLink._x__xx_x_xx_x_xx_xxx__x_;
								existingLink.Direction = tagLink.Direction;
							}
							if (__xx_xxxxxx_x__x___xx___.Keys.Contains(tagThought.Id))
							{
								existingLink.TypeId = new Guid?(__xx_xxxxxx_x__x___xx___[tagThought.Id]);
							}
							_x_x_x___xxxxxxxx_xx_(__xx_x__xx__x_xx___xx, tagLink, existingLink, notes, mergedLinkNotes, linkNotes, ___x___xxxxx______x_____);
							linkNoteKeys[existingLink.Id].Add(noteKey);
							linkAttachments[existingLink].AddRange(___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, tagLink.Id, tagLink._x__xxx_____x___xx_xx___).Data.Attachments);
							linkEvents[existingLink.Id].AddRange(calendarEvents);
						}
					}
				}
				// Flags the merge when any source id is in the collection the helper returns for
				// this store; the helper is queried once per source.
				if (_xxxxx_x__x____x__xxxx__(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx).Item.Contains(sourceThought.Id))
				{
					includesManagedThought = true;
				}
			}
			// Template step, run only when a non-empty template id resolves to a thought. The
			// template is fetched once for the check and again for use.
			if (___xx___x___xx___x_xxxx_ != Guid.Empty && ___xxx__x______xx_xx_xxx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, ___xx___x___xx___x_xxxx_).Thought != null)
			{
				____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x templateThought = ___xxx__x______xx_xx_xxx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, ___xx___x___xx___x_xxxx_).Thought;
				// The template's type id becomes the target's type and is added to parentIds, so
				// the type thought is relinked as a parent.
				if (templateThought.TypeId != null)
				{
					mergedThought.TypeId = templateThought.TypeId;
					parentIds.Add(templateThought.TypeId.Value);
				}
				// If the template's icon setting has a particular value, its icon file is opened
				// and passed to a helper for the target; the stream is disposed once that helper
				// returns. Otherwise, if the target itself has that value, its own icon attachment
				// id goes to another helper with true.
				if (templateThought._xx__x_xxxx_xx__________._xx_xx_xx_xxx_xxxxx__x_x == ____xx_xxxxx__x__xx_.__x_x_____xxx_x_____x_xx.___x_xxxxx__x_xxx_x__xxx)
				{
					____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ iconAttachment = ___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, templateThought.Id, ____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x._x_xxx__xxxxxx_xxxx__x_x).Data.Attachments.FirstOrDefault((____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ attachment) => attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx._x_x___x_xxxx____x_xx_);
					if (iconAttachment != null)
					{
						using (FileStream fileStream = File.OpenRead(__x__x_x__xx_xxx_x_xxx_x._xx_x__xx_x__xx__xx__xx_(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx)._xx_xxx_xx_x____x_xxx_(iconAttachment)))
						{
							___xx_x_x____xxx_xx__xxx(__xx_x__xx__x_xx___xx, mergedThought.Id, fileStream);
						}
					}
				}
				else if (mergedThought._xx__x_xxxx_xx__________._xx_xx_xx_xxx_xxxxx__x_x == ____xx_xxxxx__x__xx_.__x_x_____xxx_x_____x_xx.___x_xxxxx__x_xxx_x__xxx)
				{
					____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ iconAttachment = ___xxx___xx__xxxx_x___xx(__xx_x__xx__x_xx___xx._________xxx_x__x_xx__xx, mergedThought.Id, ____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x._x_xxx__xxxxxx_xxxx__x_x).Data.Attachments.FirstOrDefault((____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ attachment) => attachment.Type == ____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx._x_x___x_xxxx____x_xx_);
					if (iconAttachment != null)
					{
						_xx____xxx_x__xxx_x___x_(__xx_x__xx__x_xx___xx, iconAttachment.Id, true);
					}
				}
				// These two template properties are copied onto the target whichever icon branch
				// ran.
				mergedThought.____x___xxxx_x_xx___xx = templateThought.____x___xxxx_x_xx___xx;
				mergedThought._______xx_x__xx_____x__ = templateThought._______xx_x__xx_____x__;
			}
			// A flagged merge links the target under a shared thought, using the same relation
			// value as the child links below. That thought is looked up in the context cache and,
			// when missing, created and put into the cache.
			if (includesManagedThought)
			{
				____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x webManagerThought = __xx_x__xx__x_xx___xx.__x_xxx_x__x_xx___xx____.__xxx____x_x_x_x___x___x<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>(__xxxx_xx______xx___x_x.____x_x_x__x_x__xx___xx(__xx_x__xx__x_xx___xx._x_xx_xx__x__x_x_x));
				if (webManagerThought == null)
				{
					webManagerThought = __xxxx_xx______xx___x_x._xx___x__xxxxxx__xxx___x(__xx_x__xx__x_xx___xx._x_xx_xx__x__x_x_x);
					__xx_x__xx__x_xx___xx.__x_xxx_x__x_xx___xx____.__x__x_xx_x_xxx____xx__<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>(webManagerThought);
				}
				_x_x_xxxx___x__xxxx__xx._x_xxx_x__x____x___xxx managerLinkResult = _xx_x_x_x__x__xxx_xx__x_(__xx_x__xx__x_xx___xx, webManagerThought, new List<____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>
				{
					mergedThought
				}, ____xx_xxxxx__x__xx_.___xxx__x___x_xx__xxxxx.__x_x__x____x__xx__xx_x_, false, linkAttachments, linkEvents, linkNotes, linkNoteKeys, null);
				// Failure here is only logged; the merge continues and these errors are not copied
				// into result.
				if (managerLinkResult.____x___x_____xxxx__x__x())
				{
					___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(
						__x___xx____x___xx_xxx_x("ZT_[Ib*\"2?\u0011\u0005\u001D\u001D¡Øæø½ÂÄÀ\u0099¦®\u00A0´°Ã\u0087\u0094\u008Agbj5HKED_W2ct", "\u0095mu¦\u0092,4¸×/"),
						$"{managerLinkResult.Errors}"), Array.Empty<object>()), 2869);
				}
				__xx_x__xx__x_xx___xx._xxx__x_x_x_x_xx__x_x__x.__x_x_xx_xxx__x_x__x__();
			}
			// The target gets ACType 1 when any source has it; otherwise it keeps the value it got
			// at creation.
			if (sourceThoughts.Any((____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) => thought.ACType == 1))
			{
				mergedThought.ACType = 1;
			}
			// When any source has a ForgottenDateTime, the target gets the current UTC time rather
			// than any source's own value.
			if (sourceThoughts.Any((____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) => thought.ForgottenDateTime != null))
			{
				mergedThought.ForgottenDateTime = new DateTime?(DateTime.UtcNow);
			}
			// Final precedence: each id in parentIds is removed once from childIds and jumpIds,
			// then each child id is removed once from jumpIds. Example: parentIds [P], childIds
			// [P, C] and jumpIds [C, J] become childIds [C] and jumpIds [J].
			foreach (Guid parentId in parentIds)
			{
				childIds.Remove(parentId);
				jumpIds.Remove(parentId);
			}
			foreach (Guid childId in childIds)
			{
				jumpIds.Remove(childId);
			}
			// Relinks the target to the parents, children and jumps in turn. Each call gets the
			// four content maps so the recorded links' attachments, events, notes and note keys
			// can follow. Errors are logged with the target id and the merge goes on.
			_x_x_xxxx___x__xxxx__xx._x_xxx_x__x____x___xxx parentLinkResult = _xx_x_x_x__x__xxx_xx__x_(__xx_x__xx__x_xx___xx, mergedThought.Id, parentIds, ____xx_xxxxx__x__xx_.___xxx__x___x_xx__xxxxx._xx_x_xx_____x_x___x_xx, false, linkAttachments, linkEvents, linkNotes, linkNoteKeys, null);
			if (parentLinkResult.____x___x_____xxxx__x__x())
			{
				___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(
					__x___xx____x___xx_xxx_x("\\RUAG\u001C 849+\u000F\u0003\u0013[Îàþü¾ÑÃ\u0093Õ¯\u00ADï¹¯Ä\u0086\u009D\u008Bd(_woAEF\u0019\u0014/! ;\u000B\u001E\u0002X\u0019éÿ´", "²ø85ßwr"),
					$"{mergedThought.Id}",
					__x___xx____x___xx_xxx_x("P¥", "a\u0006ÔBáß ¢\""),
					$"{parentLinkResult.Errors}"), Array.Empty<object>()), 2898);
			}
			_x_x_xxxx___x__xxxx__xx._x_xxx_x__x____x___xxx childLinkResult = _xx_x_x_x__x__xxx_xx__x_(__xx_x__xx__x_xx___xx, mergedThought.Id, childIds, ____xx_xxxxx__x__xx_.___xxx__x___x_xx__xxxxx.__x_x__x____x__xx__xx_x_, false, linkAttachments, linkEvents, linkNotes, linkNoteKeys, null);
			if (childLinkResult.____x___x_____xxxx__x__x())
			{
				___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(
					__x___xx____x___xx_xxx_x("", ""),
					$"{mergedThought.Id}",
					__x___xx____x___xx_xxx_x("ÛÜ", ">¤²`\u009E\u0015µ"),
					$"{childLinkResult.Errors}"), Array.Empty<object>()), 2902);
			}
			_x_x_xxxx___x__xxxx__xx._x_xxx_x__x____x___xxx jumpLinkResult = _xx_x_x_x__x__xxx_xx__x_(__xx_x__xx__x_xx___xx, mergedThought.Id, jumpIds, ____xx_xxxxx__x__xx_.___xxx__x___x_xx__xxxxx.__xx__xx_x__x__xxxxxx_, false, linkAttachments, linkEvents, linkNotes, linkNoteKeys, null);
			if (jumpLinkResult.____x___x_____xxxx__x__x())
			{
				___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(
					__x___xx____x___xx_xxx_x("P#\u001BK\u0010ROXMK", "à­hóµpäñ"),
					$"{mergedThought.Id}",
					__x___xx____x___xx_xxx_x("ª«", "íqM×®óÀ8"),
					$"{jumpLinkResult.Errors}"), Array.Empty<object>()), 2906);
			}
			// Runs after all link content has been read from the sources. It passes the caller's
			// original list, including repeated and unloaded ids, then hands the target's id to a
			// context step.
			_xxx_x______x_x_xxxxx_(__xx_x__xx__x_xx___xx, _x_xx_x_xx_xxx_x___x___.ToList<Guid>());
			__xx_x__xx__x_xx___xx._xxx__x_x_x_x_xx__x_x__x._____x__x_xxxx_xxx____x_(new Guid[] { mergedThought.Id });
			result.Thoughts.Add(mergedThought);
			// Only result's own errors are logged here; errors from the link calls were logged
			// separately and are not in it.
			if (result.____x___x_____xxxx__x__x())
			{
				___x___x____xxxxxx__x__x._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(result.Errors.ToString(), Array.Empty<object>()), 2917);
			}
			return result;
		}
	}
}
