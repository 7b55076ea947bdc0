/*
 * Part of an abstract partial class that rewrites file references inside an owner's content and
 * keeps item values, kinds and ordering in step. The reference routine scans content for
 * GUID-named file paths the owner does not already know about. It handles missing files, copies
 * outside files into the owner's directory under a fresh GUID, and rewrites each marker-prefixed
 * reference before substituting the real directory for the marker. Reordering computes fractional
 * positions between neighbouring siblings and writes each through the position-setting method,
 * which also passes on the first attachment of a successful result. Other members forward value
 * and kind updates inside a scoped block, enforce a 150-character name limit, and pass a
 * searchable entity's ids, or its link's two ids, to a shared call depending on the entity's type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
namespace WelreLio.__x__x_xx____x______x_x_
{
	public abstract partial class _xxx_x_xx_xxxx_x_xxxxxx
	{
		/// <summary>
		/// Returns true when content was rewritten for at least one reference. Content is passed by
		/// ref and always ends with the marker constant replaced by the resolved directory, even
		/// when nothing else changed.
		/// </summary>
		private bool __xxx__xxx___xx___x___x_(Guid ownerId, _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ owner, ref string content, bool adjustDirectory, bool transformContent, string directoryOverride = null)
		{
			bool changed = false;
			string directory = _xxxx__xxx_xx_x__xxxxx__(ownerId);
			// Only references not already known for the owner are examined, so paths the owner
			// already tracks are never copied or rewritten.
			HashSet<string> referencedPaths = _xxxx_____xx____x_xx__xx(content, directory);
			HashSet<string> knownPaths = __xx_x__xx__xxxxxx___xxx(ownerId);
			referencedPaths.ExceptWith(knownPaths);
			// The directory goes through this helper only after it was used to resolve references,
			// so the StartsWith checks below compare against the returned form.
			directory = _____x___x_xxx___x__xx(directory);
			foreach (string path in referencedPaths)
			{
				// Paths starting with either of these two prefixes are left untouched.
				if (path.StartsWith(_xxxxx_xxxx______xxxx_("ÙÌË¶÷", "ÛxÊ\u0092")) || path.StartsWith(_xxxxx_xxxx______xxxx_("]H7:\"b", "Gè$à\u0084´Pýò\råv¦")))
				{
					continue;
				}
				bool exists = File.Exists(path);
				string fileName = null;
				// An ArgumentException from name extraction skips that path instead of aborting
				// the whole scan.
				try
				{
					fileName = Path.GetFileNameWithoutExtension(path);
				}
				catch (ArgumentException)
				{
					continue;
				}
				// Only files whose name without extension parses as a GUID are handled, and that
				// GUID serves as the file id below.
				if (!Guid.TryParse(fileName, out var fileId))
				{
					continue;
				}
				// The first occurrence of the name is used, and the reference starts at the
				// nearest of three marker strings before it; with the name at 40 and markers at 10
				// and 25, the segment spans 25 to 40.
				int nameIndex = content.IndexOf(fileName);
				int prefixIndex = Math.Max(Math.Max(content.LastIndexOf(___x__xxx_x_____x_xx__x, nameIndex), content.LastIndexOf(__xx_x_x__x_xx_x__xx__x, nameIndex)), content.LastIndexOf(_xxx_x_x_xx___xxx____.__x_x___xx_x__x__x___x_, nameIndex));
				if (prefixIndex < 0)
				{
					continue;
				}
				string before = content.Substring(0, prefixIndex);
				string after = content.Substring(nameIndex);
				string reference = content.Substring(prefixIndex, nameIndex - prefixIndex);
				// A segment longer than 260 characters, or one containing a line break or quote,
				// is logged and skipped without changing content.
				if (reference.Length > 260 || reference.Contains('\n') || reference.Contains('"') || reference.Contains('\''))
				{
					__x_x_____x_xx_xxxxx_x__._x_______xx_____x___xx(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xxxxx_xxxx______xxxx_("m#> 4\u0010\u000C=\u001E\röåýýïÇÛÓÎ\u0085¸¡¼\u0094¦\u009A\u0081\u009Dgc\u007F|NS]\u0015U$$>*6\u0008\nTY", "") + path + _xxxxx_xxxx______xxxx_("", "Q^ \u0004Á\rX?U´") + $"{ownerId}"));
					continue;
				}
				if (!exists)
				{
					// A missing file that belongs under the owner's directory is logged and handed
					// to the call with kind 6, but content is left as is.
					if (path.StartsWith(directory))
					{
						__x_x_____x_xx_xxxxx_x__._x__xx_x_xxxx_x__x_x_x_x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xxxxx_xxxx______xxxx_("PlccqWI~S2;&8:*\u0004\u0006\u001CóÆýæù×ëÅÌÞ¥¥¹¾\u008C\u009D\u0083×Ý7-F~Q]_EW++s<\u0013\u0007\u0002V\töêáñ\u009A\u0087", "\u0097Ný\u001E×.[") + path));
						__xx_xx_x_x_xx________x_._xx_x_x__x___x_x_xxxxx__(______xx_x_x_x_xxxx__x, ownerId, owner, path, new Guid(fileName), (__xxxx_xx_xx___xxx___xxx)6);
					}
					else
					{
						__x_x_____x_xx_xxxxx_x__._x__xx_x_xxxx_x__x_x_x_x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xxxxx_xxxx______xxxx_("Ù÷êÔÈÜÐñª¹¢±±\u0081£\u009B\u008FfyPklCYuO6(3?3\0\u0002\u0007\t¡«½¶ÏÁØÆÖ²®\u00A0²ü\u0085\u0098\u009E\u0095 s|toK\u0010\u0011", "*üúiÚ\u0014¹-Ù") + path));
						// For a missing file outside the directory, the reference is rewritten to
						// the marker form only when the call's result reports success.
						if (((__xx_x_xx__x_xxx_x_x____<___x__xxx____xxxxx_x__xx>)__xx_xx_x_x_xx________x_._xx_x_x__x___x_x_xxxxx__(______xx_x_x_x_xxxx__x, ownerId, owner, path, new Guid(fileName), (__xxxx_xx_xx___xxx___xxx)6)).__xx_x__x____xx__x_x__xx())
						{
							content = before + _xxx_x_x_xx___xxx____.__x_x___xx_x__x__x___x_ + _xxxxx_xxxx______xxxx_("\u001D", "") + after;
							changed = true;
						}
					}
				}
				else if (!path.StartsWith(directory))
				{
					__x_x_____x_xx_xxxxx_x__._x__xx_x_xxxx_x__x_x_x_x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xxxxx_xxxx______xxxx_("", "") + path));
					Guid newId = Guid.NewGuid();
					// An existing outside file is copied in under a new GUID and keeps its
					// extension; a file named g.png, where g is a GUID, becomes newId.png in the
					// owner's directory.
					string copyPath = Path.Combine(_xxxx__xxx_xx_x__xxxxx__(ownerId), Path.GetFileName(path).Replace(fileName, newId.ToString()));
					File.Copy(path, copyPath);
					___x__x_xxx______xx_xxxx(copyPath, ownerId, owner);
					// Every occurrence of the old GUID from the reference start onward is
					// replaced, so later mentions in content also point at the copy.
					content = before + _xxx_x_x_xx___xxx____.__x_x___xx_x__x__x___x_ + _xxxxx_xxxx______xxxx_("\u007F", "\u0085z\u001D3£ÕÂî") + after.Replace(fileName, newId.ToString());
					changed = true;
				}
				else
				{
					// An existing file already under the directory needs no change and is only
					// logged.
					__x_x_____x_xx_xxxxx_x__._x_______xx_____x___xx(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xxxxx_xxxx______xxxx_("", "S¦ÑW\u0011\u000C\u0001rê") + path));
				}
			}
			// An explicit override bypasses the directory helper entirely.
			string directoryPath = directoryOverride ?? __xx___xxx_x_____xx_x___(_xxxx__xxx_xx_x__xxxxx__(ownerId), adjustDirectory);
			content = _xxxxxx___x__xxx_xxxx___(content, directoryPath, adjustDirectory, transformContent);
			return changed;
		}

		/// <summary>
		/// True only when containerId equals the static container id and the item matches the entry
		/// held in the instance field.
		/// </summary>
		public bool _x_xx__xxx_x_xxx__xx_x_x(Guid containerId, Guid itemId)
		{
			if (_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx == containerId)
			{
				return _x_xx__xxx_x_xxx__xx_x_x(itemId);
			}
			return false;
		}

		/// <summary>
		/// A null held entry never matches.
		/// </summary>
		private bool _x_xx__xxx_x_xxx__xx_x_x(Guid itemId)
		{
			if (_x____xxxx_xxx___ == null)
			{
				return false;
			}
			if (_x____xxxx_xxx___.Id != itemId)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Logs the request, then forwards the update inside the scope returned by the call with
		/// null; that scope is disposed once the result is returned.
		/// </summary>
		protected ___x__xxx____xxxxx_x__xx __x_xxxxx________x_xx___(string value, Guid itemId, bool option)
		{
			__x_x_____x_xx_xxxxx_x__._x__xx_x_xxxx_x__x_x_x_x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xxxxx_xxxx______xxxx_("\u0016)'z \u001C\u001B\u0017\u001Eìæ÷÷Ô\u0087àÔÑ¦ê¥·ÿ\u009DÝ\u0089Ûeec8~RYUX*$59*E%7Zú¹ò", ""), value, itemId));
			using (_xxxx_xx_______xx__xxxx_._x_x_x_xx__x_xx_x__x(null))
			{
				return __xx_xx_x_x_xx________x_.___xxx__x_xxx_x__x___x_(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, itemId, value, option);
			}
		}

		/// <summary>
		/// Writes a new position for the item; on success with a non-empty attachment list, the
		/// first attachment is passed on before the result is returned.
		/// </summary>
		protected ___x__xxx____xxxxx_x__xx _xx_____x_xx___x__x_xx_x(double position, Guid itemId)
		{
			__x_x_____x_xx_xxxxx_x__._x__xx_x_xxxx_x__x_x_x_x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xxxxx_xxxx______xxxx_("D{Q\u000CrN5),>0\u0001\u0005\u0006YÐèýüèÊÅß\u0098Ë©í¯ë\u009FÉ\u0096\u0098\u008C&l`oCJXZ[+8s\u0013%H\u0014G\0", "a\u0011¹ê\u0016{¿"), position, itemId));
			___x__xxx____xxxxx_x__xx configReadResult = __xx_xx_x_x_xx________x_._x______xx__x__xx_x____(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, itemId, position);
			if (configReadResult.__xx_x__x____xx__x_x__xx() && configReadResult.Data.Attachments != null && configReadResult.Data.Attachments.Count > 0)
			{
				_xxx_xxx_____x___xxxx_.__xx__xxxx___x_x__xxxxxx(configReadResult.Data.Attachments.FirstOrDefault());
			}
			return configReadResult;
		}

		/// <summary>
		/// Wraps one item, looked up by id, in a list so single and multiple moves share the same
		/// ordering logic.
		/// </summary>
		public void _x__x_x_x_x_x_xx__xxxxx(int targetIndex, Guid itemId)
		{
			_xxx_x_x_xx___xxx____ entry = ____x_xxx____x__xxxx__x(itemId);
			List<_xxx_x_x_xx___xxx____> list = new List<_xxx_x_x_xx___xxx____>();
			list.Add(entry);
			_x__x_x_x_x_x_xx__xxxxx(targetIndex, list);
		}

		/// <summary>
		/// Requires a non-empty list; siblings come from the first item's source, so every item is
		/// assumed to share it.
		/// </summary>
		public void _x__x_x_x_x_x_xx__xxxxx(int targetIndex, List<_xxx_x_x_xx___xxx____> items)
		{
			List<_xxx_x_x_xx___xxx____> siblings = ___xxxx__xx_x_xxx_xx__xx(items[0].SourceId, items[0].SourceType, false).Item;
			List<Guid> siblingIds = siblings.Select((_xxx_x_x_xx___xxx____ entry) => entry.Id).ToList();
			List<Guid> movedIds = items.Select((_xxx_x_x_xx___xxx____ entry) => entry.Id).ToList();
			// Contiguity means each item sits directly after the previous one in sibling order. A
			// contiguous block dropped at an index from its start through start plus count would
			// not move, so nothing is written.
			int startIndex = siblingIds.IndexOf(items[0].Id);
			bool contiguous = true;
			int previousIndex = startIndex;
			for (int i = 1; i < items.Count; i++)
			{
				int currentIndex = siblingIds.IndexOf(items[i].Id);
				if (currentIndex != previousIndex + 1)
				{
					contiguous = false;
					break;
				}
				previousIndex = currentIndex;
			}
			if (contiguous && targetIndex >= startIndex && targetIndex <= startIndex + items.Count)
			{
				return;
			}
			_xxx_x_x_xx___xxx____ before = null;
			_xxx_x_x_xx___xxx____ after = null;
			// Indices count moved items too: before is the last non-moved sibling left of
			// targetIndex, and after is the first non-moved one at or beyond it.
			for (int j = 0; j < siblings.Count; j++)
			{
				if (!movedIds.Contains(siblings[j].Id))
				{
					if (j >= targetIndex)
					{
						after = siblings[j];
						break;
					}
					before = siblings[j];
				}
			}
			double low;
			double high;
			// At the end, items go between before's position and that value plus two; at the
			// start, between after's position minus two and after's position.
			if (after == null)
			{
				// With no non-moved siblings there is no position to anchor to, so nothing
				// changes.
				if (before == null)
				{
					return;
				}
				low = before.Position;
				high = before.Position + 2.0;
			}
			else if (before == null)
			{
				low = after.Position - 2.0;
				high = after.Position;
			}
			else
			{
				low = before.Position;
				high = after.Position;
			}
			// Positions are spread evenly strictly inside the range; with low 1.0, high 2.0 and
			// two items, step is one third, giving 1.333 and 1.667 in list order.
			double step = (high - low) / (items.Count + 1);
			for (int k = 0; k < items.Count; k++)
			{
				_xx_____x_xx___x__x_xx_x(low + (k + 1) * step, items[k].Id);
			}
		}

		/// <summary>
		/// Same scoped pattern as the value update, except the call also receives the kind.
		/// </summary>
		public _x_xx_x__x___x___x_xx_ ____xxxx__xxx__xx_xx_xx_(string value, __xxxx_xx_xx___xxx___xxx kind, Guid itemId)
		{
			__x_x_____x_xx_xxxxx_x__._x__xx_x_xxxx_x__x_x_x_x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xxxxx_xxxx______xxxx_("Poe8^RYUX*$59*E \u001C\u0019àüæùó\u0084ßÝ\u0099»÷³õº\u008C\u0098Ñ\u0099tsovtNO_L\u001F\u000F\tt S\u0014", ""), value, itemId));
			using (_xxxx_xx_______xx__xxxx_._x_x_x_xx__x_xx_x__x(null))
			{
				return __xx_xx_x_x_xx________x_._______x_x_xx_x__x_x__x_(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, itemId, kind, value);
			}
		}

		/// <summary>
		/// Returns false with a message when a name exceeds 150 characters; on success error is
		/// null.
		/// </summary>
		protected static bool __x_xx_x_____xxxx_x____(__xxxx_xx_xx___xxx___xxx kind, string path, out string error)
		{
			// For kind 8 the path is walked as a directory tree, with lengths measured from the
			// start of the tree's own name; for C:\data\Folder the root length is 8, so
			// Folder\a.txt counts 12.
			if (kind == (__xxxx_xx_xx___xxx___xxx)8)
			{
				string name = new DirectoryInfo(path).Name;
				int rootLength = path.Length - name.Length;
				List<string> pending = new List<string>();
				List<string> tooLong = new List<string>();
				pending.Add(path);
				while (pending.Count > 0)
				{
					// Taking and removing the first entry makes pending a queue, so the walk is
					// breadth-first.
					string current = pending.ElementAt(0);
					pending.Remove(current);
					// A directory that is too long is reported and not descended into.
					if (current.Length - rootLength > 150)
					{
						tooLong.Add(current);
					}
					else
					{
						string[] files = Directory.GetFiles(current);
						foreach (string file in files)
						{
							if (file.Length - rootLength > 150)
							{
								tooLong.Add(file);
								// Collection stops once more than ten entries are found, so at
								// most eleven appear in the message.
								if (tooLong.Count > 10)
								{
									break;
								}
							}
						}
						string[] directories = Directory.GetDirectories(current);
						foreach (string subDirectory in directories)
						{
							pending.Add(subDirectory);
						}
					}
					if (tooLong.Count > 10)
					{
						break;
					}
				}
				if (tooLong.Count > 0)
				{
					StringBuilder sb = new StringBuilder();
					foreach (string entry in tooLong)
					{
						// Each entry is shown relative to the root, followed by a separator
						// string.
						sb.Append(entry.Substring(rootLength) + _xxxxx_xxxx______xxxx_("\u0081", "õU%\u001B¿\u009B"));
					}
					error = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("", ""), 0, new string[1] { 150.ToString() }) + _xxxxx_xxxx______xxxx_("e|", "¯yn×\u00186R-Á") + sb.ToString();
					return false;
				}
			}
			else
			{
				// Other kinds check only the final name segment, not the full path.
				string fileName = Path.GetFileName(path);
				if (fileName.Length > 150)
				{
					error = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xxxxx_xxxx______xxxx_("", "n:ñþ\u008E¨"), 0, new string[1] { 150.ToString() }) + _xxxxx_xxxx______xxxx_("\u0011(", "\u000B\u00AD\u0007[ó\u001ETGqÉá") + fileName;
					return false;
				}
			}
			error = null;
			return true;
		}

		private static string _xxxxxx___x__xxx_xxxx___(string content, string directory, bool adjustDirectory, bool transformContent)
		{
			// Every marker occurrence becomes the directory, so references rewritten to the marker
			// form resolve to it.
			content = content.Replace(_xxx_x_x_xx___xxx____.__x_x___xx_x__x__x___x_, directory);
			if (transformContent)
			{
				content = __xx_x_xxx__xx_xx_xxxx_.__xxxx__x_x_xxxxxx____x(content);
			}
			return content;
		}

		/// <summary>
		/// Type 2 passes the entity's own id; type 3 looks up its link and passes both ThoughtIdA
		/// and ThoughtIdB, and logs when no link is found.
		/// </summary>
		public void _x____x__xx__xxxxxxx_(ISearchableEntity entity)
		{
			if (entity.SearchableEntityType == (_xxxx_xxx_____xxx___x_)2)
			{
				_xx_xx__xx___xxxxxx_xx_x._x__x_x___x_xxx_xx___xx_(new Guid[1] { entity.Id }, false, true);
			}
			else if (entity.SearchableEntityType == (_xxxx_xxx_____xxx___x_)3)
			{
				_xx__x____x__xx_xxxx___x link = _x__x___xx______x___x__x(entity.Id, true).Link;
				if (link != null)
				{
					_xx_xx__xx___xxxxxx_xx_x._x__x_x___x_xxx_xx___xx_(new Guid[2] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
				}
				else
				{
					__x_x_____x_xx_xxxxx_x__._x_______xx_____x___xx(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xxxxx_xxxx______xxxx_("\u0089»¢¸\u0089\u009B\u0086\u0090oo/br\u0004XWU%$:u0\n\u0004\u001AX\u000Bîìà»ËÚ\u0090ÙË©\u00A0éú", "ê*\u000B¨e7\u008C\u0085vp") + $"{entity.Id}"));
				}
			}
		}
	}
}
