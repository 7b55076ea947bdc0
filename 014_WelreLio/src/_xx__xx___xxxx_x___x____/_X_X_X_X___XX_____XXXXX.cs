/*
 * Merges a source thought into a target thought, both on disk and in the cloud store. MergeThought
 * combines the two names and records each result in newNames, so later merges into the same target
 * build on the previous name. It then takes the target's notes from notesByThought and extends
 * them through AppendSourceNotes. CopyAttachments passes the notes string through its own
 * AppendSourceNotes call, copies files, folders and links to the target, rewrites copied file ids
 * inside the notes, and returns the final notes text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_;
using WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;

namespace WelreLio._xx__xx___xxxx_x___x____
{
	public partial class _x_x_x_x___xx_____xxxxx
	{
		private void MergeThought(___x_xxxx___xx_xxx____x_ cloud, _xx_x_x__xxxx_x_x___x__x sourceThought, _xx_x_x__xxxx_x_x___x__x targetThought, string notes,
			Dictionary<Guid, string> newNames, Dictionary<Guid, string> notesByThought, Func<Guid, string> getNotes)
		{
			if (!string.IsNullOrEmpty(sourceThought.Name)) {
				// The name from an earlier merge into this target is used before the stored name,
				// so several sources fold into one cumulative name.
				var newName = _____x__xx_xxx__x_xxx___(newNames.Keys.Contains(targetThought.Id) ? newNames[targetThought.Id] : targetThought.Name, sourceThought.Name);
				targetThought.Name = newName;

				if (newNames.Keys.Contains(targetThought.Id))
					newNames[targetThought.Id] = newName;
				else
					newNames.Add(targetThought.Id, newName);
			}

			// If the target id is absent, FirstOrDefault yields Guid.Empty and the indexer below
			// throws unless that key exists, so callers must first give notesByThought an entry
			// for the target.
			var key = notesByThought.Keys.FirstOrDefault(id => id == targetThought.Id);
			// The notes argument is overwritten here, so only the dictionary's value is carried
			// forward.
			notes = notesByThought[key];
			notes = AppendSourceNotes(cloud, sourceThought.Id, targetThought.Id, sourceThought._xxxxx_xxxxx_____xxxxxx, notes, getNotes);

			// An empty result leaves the stored entry as it was rather than clearing it.
			if (!string.IsNullOrEmpty(notes))
				notesByThought[targetThought.Id] = notes;
		}

		private string CopyAttachments(___x_xxxx___xx_xxx____x_ cloud, Guid sourceThoughtId, Guid targetThoughtId, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x sourceKind, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x targetKind, List<_____xx_xx_xxx___xx_x> sourceAttachments, List<_xx_xx_x__x___xx____x_> sourceLinks,
			List<_____xx_xx_xxx___xx_x> targetAttachments, Func<Guid, string> getNotes, string notes, List<string> sourceFolders, bool notesAlreadyMerged = false)
		{
			var result = new ___x__xxxx_xx______x____();
			var pathResolver = __x___x____x__xxx_xx___._x_xx___x__xx_x___xx_x__(cloud._xxxx_x_xx_xxxxx_xxxxxxx);
			var notesFileName = _x___xx_xxxx__x____xxx__.__xx_xxx___x_xxxx___x__(__xx___xxxx__xx_x___xx__.MarkdownText);
			var richNotesFileName = _x___xx_xxxx__x____xxx__.__xx_xxx___x_xxxx___x__(__xx___xxxx__xx_x___xx__.RichNoteWithNoParagraphGaps);

			// Replacing null here only affects this local list, so a caller that passed null does
			// not see the attachments added below.
			targetAttachments = targetAttachments ?? new List<_____xx_xx_xxx___xx_x>();

			var targetFolder = pathResolver._xx__x_xxxx_xxxx__x_x___(targetThoughtId);

			foreach (var sourceAttachment in sourceAttachments) {
				var sourcePath = pathResolver.__xx_xx_xx___x_x__x_xx_(sourceAttachment);

				// This branch handles the flagged attachment that AppendSourceNotes also treats as
				// the notes attachment, when its file exists. Notes are appended here unless the
				// caller has already merged them.
				if (File.Exists(sourcePath) && sourceAttachment.__xx__xxxxx__xx____xx) {
					if (!notesAlreadyMerged)
						notes = AppendSourceNotes(cloud, sourceThoughtId, targetThoughtId, sourceKind, notes, getNotes);

					if (!Directory.Exists(targetFolder)) {
						Directory.CreateDirectory(targetFolder);
					}

					var targetAttachmentFolder = pathResolver.__x___x__xx__xxx__x_x___(targetThoughtId);

					foreach (var folder in sourceFolders) {
						if (Directory.Exists(folder)) {
							try {
								var files = Directory.EnumerateFiles(folder).ToList();
								// The rich notes file is excluded, so only the other files in the
								// folder become attachments.
								files = files.Except(files.Where(file => Path.GetFileName(file).Equals(richNotesFileName, StringComparison.OrdinalIgnoreCase))).ToList();

								foreach (var file in files) {
									Directory.CreateDirectory(targetAttachmentFolder);

									var extension = Path.GetExtension(file);
									var newId = Guid.NewGuid();
									// Each file name is taken to start with a Guid string: its
									// first 36 characters, the length of Guid.ToString(), form the
									// old id that is swapped for the new id in the notes.
									var oldId = Path.GetFileName(file).Substring(0, newId.ToString().Length);
									var newFileName = newId.ToString() + extension;

									File.Copy(file, Path.Combine(targetAttachmentFolder, newFileName));
									notes = notes.Replace(oldId, newId.ToString());

									var attachment = new _____xx_xx_xxx___xx_x(cloud._xx_x_x_x_x___xx_xx_xxxx, targetThoughtId, targetKind, newFileName, newFileName, sourceAttachment.DataLength, DateTime.UtcNow, _xx___xxx____xxxxxxxxxxx._xxxxx___x__xxxx__xxx_,
										0d);
									attachment.Id = newId; // Use the new filename without extension as the Guid.
									attachment.ModificationDateTime = DateTime.UtcNow;
									attachment.SyncReceivedId = null;
									attachment.SyncSentId = null;
									_x_xxxx__xxxxx_xx_x__x_(cloud, attachment, true, null, false, "");
								}
							} catch (IOException) {
								// An IOException stops copying only the remaining files of this
								// folder. The attachment and target ids are logged, and the loop
								// moves on to the next folder.
								_xx_x__xxxxxxx_x_xxxxxx_.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xx_xx__x_xx_x_xx___xx("×ëÒÈÜ\u0095ß¬§³±±\u008F\u0083\u0093ÛMee}l\u0006OQO5,59~", "") + sourceAttachment.Id + _xx_xx__x_xx_x_xx___xx("\u0016\\*/r", "") + targetThoughtId, Array.Empty<object>()), 2990);
							}
						}
					}

					// The notes file is written once for each matching attachment, so the last
					// write holds everything appended up to that point.
					File.WriteAllText(Path.Combine(targetFolder, notesFileName), notes);
				} else if (sourceAttachment.Type == _xx___xxx____xxxxxxxxxxx._x__x__x_x_xx__x_xxxxx_ || sourceAttachment.Type == _xx___xxx____xxxxxxxxxxx.___xx_xx_xxxx__x___x__) {
					// For the first type, the base name ends at the first '.' in the combined
					// path, and the extension from Path.GetExtension is added back once later.
					bool stripExtensions = sourceAttachment.Type == _xx___xxx____xxxxxxxxxxx._x__x__x_x_xx__x_xxxxx_;
					var targetPath = Path.Combine(targetFolder, sourceAttachment.Name);
					var baseName = stripExtensions ? targetPath.Remove(targetPath.IndexOf('.')) : targetPath;
					var extension = Path.GetExtension(targetPath);
					var candidate = baseName;
					var thoughtName = "";
					var thought = ____xxxxx_xx_xxx_x_xxx__(cloud._xxxx_x_xx_xxxxx_xxxxxxx, sourceThoughtId).Thought;
					if (thought != null)
						thoughtName = thought.__xxx_xxxx_x_xxx___x__x_;
					var counter = 1;
					// The loop tries names until none exists. For example, when base plus
					// extension exists under counter naming, counter 1 is tried, then 2, and so
					// on.
					while (File.Exists(candidate + extension)) {
						if (sourceKind == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x._x_x_xxx____x_xxxxxxxx_x && targetKind == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.___x_x____x_x_____x____) {
							candidate = baseName + _xx_xx__x_xx_x_xx___xx("ÞJdzp\u0002\u0001", "ø\t~~\u0081W\u008Cû\u0082Ù°ªL¥") + counter + _xx_xx__x_xx_x_xx___xx("ý", "");
						} else if (sourceKind == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.___x_x____x_x_____x____ && targetKind == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.___x_x____x_x_____x____) {
							// When both kinds match this kind, the cleaned source thought name is
							// appended instead of a counter. A numbered suffix is added only once
							// the candidate already equals that name, which means from the second
							// pass onward.
							thoughtName = __xx___xxxx__xx____xx_.___xx_xx__x___x_x____x__(thoughtName, false, true);
							var nameWithThought = baseName + _xx_xx__x_xx_x_xx___xx("\u00AD¨", "\u007F\u00AD\u0006NâSÇK") + thoughtName;
							var uniqueName = nameWithThought;
							if (candidate == uniqueName) {
								var suffix = 1;
								while (File.Exists(uniqueName + extension))
									uniqueName = nameWithThought + _xx_xx__x_xx_x_xx___xx("ûÊ", "") + suffix++ + _xx_xx__x_xx_x_xx___xx("ð", "Mp\u0007\u0015ÐÝ5%}Ì");
							}
							candidate = uniqueName;
						} else {
							candidate = baseName + _xx_xx__x_xx_x_xx___xx("<\u000B", "ùA#½Â\u008Cd\u000B") + counter + _xx_xx__x_xx_x_xx___xx("ö", "e\t\u0014]ÎI£=j");
						}
						counter++;
					}
					targetPath = candidate + extension;
					try {
						if (!Directory.Exists(targetFolder)) {
							Directory.CreateDirectory(targetFolder);
						}
						if (stripExtensions) {
							File.Copy(sourcePath, targetPath);
						} else {
							_x___xx_xxxx__x____xxx__.__xx______x_x________xxx(sourcePath, targetPath, false, false, true);
						}
					} catch (IOException ex) {
						// Copy failures are collected in result.Errors instead of stopping the
						// rest of the merge.
						result.Errors.Add(ex.Message);
					}
				} else if (sourceAttachment.Type == _xx___xxx____xxxxxxxxxxx._xx_xx_xx__xxxxx_xx__ && File.Exists(sourcePath) || sourceAttachment.Type == _xx___xxx____xxxxxxxxxxx.___xxxxx__xxx__xxx__xxxx && Directory.Exists(sourcePath) || sourceAttachment.Type == _xx___xxx____xxxxxxxxxxx._x__xx__x_xxx_x__xx_xx) {
					// Matching on Location stops a repeated merge from duplicating an attachment
					// the target already points to.
					var existing = targetAttachments.FirstOrDefault(attachment => attachment.Location == sourceAttachment.Location);
					if (existing == null) { // Target does not already have an attachment with this location.
						_xxxxx___x_x_x__xx___xx kind;
						if (sourceAttachment.Type == _xx___xxx____xxxxxxxxxxx._xx_xx_xx__xxxxx_xx__) {
							kind = _xxxxx___x_x_x__xx___xx.______x_xx_x_x_x__x_xx_x;
						} else if (sourceAttachment.Type == _xx___xxx____xxxxxxxxxxx.___xxxxx__xxx__xxx__xxxx) {
							kind = _xxxxx___x_x_x__xx___xx.__x_x_x__xxxxx_xx_x_xx_;
						} else {
							kind = _xxxxx___x_x_x__xx___xx.___xxxxx_xxx_xxxxx___xxx;
						}
						var created = __x____xxx_xx___x_xxx_xx(cloud, sourceAttachment.SourceType, targetThoughtId, sourceAttachment.Name, sourceAttachment.Location,
							kind, false, ___x__xx______x______x.___x_x_x__x_x__xx_x___._x___x__xx_xx_x_x____x, true);
						targetAttachments.Add(created.Data._x_xx__x___x_x_xx____x_x);
					} else if (sourceAttachment.Type == _xx___xxx____xxxxxxxxxxx._x__xx__x_xxx_x__xx_xx && existing.Name.Length < sourceAttachment.Name.Length) {
						existing.Name = sourceAttachment.Name;
					}
				}
			}

			foreach (var sourceLink in sourceLinks) {
				// Each link is cloned under a fresh id and re-pointed at the target. Its source
				// type depends on whether the target kind is the link kind.
				var link = _xx_xx_x__x___xx____x_.__x_x__x_x____xx___x_xxx(sourceLink, Guid.NewGuid());
				link.SourceId = targetThoughtId;
				link.SourceType = targetKind == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x._x_x_xxx____x_xxxxxxxx_x ? _xx_xx_x__x___xx____x_.__xx_xx___x_xx__x__x_x.Link : _xx_xx_x__x___xx____x_.__xx_xx___x_xx__x__x_x.Thought;
				____xxx_x__x__xxxxxxxxxx(cloud, link);
				cloud._xxxx_____xx_x_xx__x_x__._x____x_______x_x_x_x___(new Guid[] { link.Id });
			}

			// This call runs once, after all attachments and links have been handled.
			cloud._xxxx_____xx_x_xx__x_x__.__xx_xx_xxx_xxx___xxx___(default(Guid?), false);
			return notes;
		}

		private string AppendSourceNotes(___x_xxxx___xx_xxx____x_ cloud, Guid sourceThoughtId, Guid targetThoughtId, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x sourceKind,
			string notes, Func<Guid, string> getNotes)
		{
			var pathResolver = __x___x____x__xxx_xx___._x_xx___x__xx_x___xx_x__(cloud._xxxx_x_xx_xxxxx_xxxxxxx);
			var notesFileName = _x___xx_xxxx__x____xxx__.__xx_xxx___x_xxxx___x__(__xx___xxxx__xx_x___xx__.MarkdownText);
			// Only the first flagged attachment of the source is treated as its notes.
			var notesAttachment = _xx_xxxx_x__x_x___x____(cloud._xxxx_x_xx_xxxxx_xxxxxxx, sourceThoughtId, sourceKind).Data.Attachments.FirstOrDefault(attachment => attachment.__xx__xxxxx__xx____xx);
			if (notesAttachment != null) {
				var sourcePath = pathResolver.__xx_xx_xx___x_x__x_xx_(notesAttachment);
				var targetNotesPath = Path.Combine(pathResolver._xx__x_xxxx_xxxx__x_x___(targetThoughtId), notesFileName);
				// The target's notes file is read only when the caller passed no notes, so notes
				// already held are not loaded a second time.
				if (string.IsNullOrEmpty(notes) && File.Exists(targetNotesPath))
					notes += File.ReadAllText(targetNotesPath, Encoding.UTF8);

				var sourceNotes = "";
				if (notesAttachment.Type == _xx___xxx____xxxxxxxxxxx._x__x___xxx_x_x_x_____)
					sourceNotes += getNotes.Invoke(notesAttachment.SourceId);
				else
					sourceNotes += File.ReadAllText(sourcePath, Encoding.UTF8);

				// The separator is added only when both sides contain non-whitespace text, so
				// merging into or from empty notes adds no stray separator.
				if ((notes ?? "").Trim() != "" && sourceNotes.Trim() != "")
					notes += _xx_xx__x_xx_x_xx___xx("HC}zsof", "");
				notes += sourceNotes;
			}

			// If the source has no notes attachment, the notes come back unchanged.
			return notes;
		}
	}
}
