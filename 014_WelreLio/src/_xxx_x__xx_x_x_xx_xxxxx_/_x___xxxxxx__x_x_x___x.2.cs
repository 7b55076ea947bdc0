/*
 * Holds three operations on attachment records, each taking the same context object; if that
 * object's store flag is false, the call returns at once with a result from the generic helper.
 * One operation walks a list of ids and hands each one to a per-item helper with a target path,
 * collecting errors and reporting a running count. Another renames one attachment on disk and in
 * the store, and for some types rewrites the paths of items stored under it. The third sets a
 * numeric position. The single-item operations follow one order: fetch, change, save, record the
 * change, pass the attachment with Update to a pair of calls, then run follow-up calls keyed by
 * its SourceId and Id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_x_x_xxxxxxx___x____x;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;

#pragma warning disable 1591

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
	public partial class _x___xxxxxx__x_x_x___x
	{
		/// <summary>
		/// Handles the ids in list order. Both dictionaries are indexed by id, so a missing key
		/// throws inside the loop and is recorded as that item's error rather than ending the
		/// batch. The first dictionary gives a name or full path; the second gives a value passed
		/// unchanged to the per-item helper.
		/// </summary>
		public __xxx__x_xxxx__x_xxx_xx _x____x___x_x___x_x___x(_x_x____x___xxx_xxx__xx_ _x___xxxxx_xxx_xx_xxxx__, List<Guid> _xx___xxx___x_________x_, Dictionary<Guid, string> ___xxx__x__xxx_xxxx___, Dictionary<Guid, string> __xxxx_xx_____x_xxxxx_x, _x____xxxx_x__xx___x__xx _x__x__x__xx____x_x_xxx_, bool _xx___xx____x_xxxx_xx__, Action<int> ___xxxxx___x_xxxx___x___)
		{
			___xx_xxxxx__xx_x__xx_x_ brainStore = _x___xxxxx_xxx_xx_xxxx__.__x_x_x_xxxxxx__x_x_;

			if (!brainStore.__xx__x_xxx_xxx_xxxxxxx_)
			{
				return __xxxx_xx_x_x_x_xx__x__x<__xxx__x_xxxx__x_xxx_xx>._xxxx___xx_____x____x__x();
			}
			// A message is logged in every case except Copy mode combined with the bool set. Which
			// of the two texts is used depends only on whether the mode is Copy.
			if (!(_x__x__x__xx____x_x_xxx_ == _x____xxxx_x__xx___x__xx.Copy
				&& _xx___xx____x_xxxx_xx__))
			{
				if (_x__x__x__xx____x_x_xxx_ == _x____xxxx_x__xx___x__xx.Copy)
				{
					_x___xxxxx_xxx_xx_xxxx__.____xxxx_xxx___x_x____(_x___xxxx_xx_x_xxxx____("\u009A¸¹\u008BÅ¿\u0096wmNbiEHZT%):&\u0015\r\u001E\u001E:\rçäú", "Á¬Ã\u009DøÉ8¡"));
				}
				else
				{
					_x___xxxxx_xxx_xx_xxxx__.____xxxx_xxx___x_x____(_x___xxxx_xx_x_xxxx____("Uijz2`EAA~2958\n\u0004\u0015\u0019\nöÅýîÎêÝ×Ôª", ""));
				}
			}
			__xxx__x_xxxx__x_xxx_xx result = new __xxx__x_xxxx__x_xxx_xx();
			int movedCount = 0;
			foreach (Guid attachmentId in _xx___xxx___x_________x_)
			{
				try
				{
					__x__x_xxxxxxx__xxx_xxx attachment = _x___xxxxx_xxx_xx_xxxx__._x_xxx_x_xxx_xxx_xx__x_x.___x__xxxx___xxx_x_xxx<__x__x_xxxxxxx__xxx_xxx>(attachmentId);
					string targetPath = null;
					// With the bool set, the dictionary value is taken as a complete path.
					// Otherwise it is only a file name, placed in a folder derived from the
					// attachment's SourceId; Directory.CreateDirectory creates that folder if
					// needed and does nothing if it already exists.
					if (_xx___xx____x_xxxx_xx__)
					{
						targetPath = ___xxx__x__xxx_xxxx___[attachmentId];
					}
					else
					{
						string folder = ___x_______xx__x__x_x.____x__x___xx_____x_x_x(_x___xxxxx_xxx_xx_xxxx__.__x_x_x_xxxxxx__x_x_)._x_xxx_x_xxx_x___x_xx__(attachment.SourceId);
						Directory.CreateDirectory(folder);
						targetPath = Path.Combine(folder, ___xxx__x__xxx_xxxx___[attachmentId]);
					}
					__xxx__x_xxxx__x_xxx_xx moveResult = _xxx_xxx_xxx__xxx___x___(_x___xxxxx_xxx_xx_xxxx__, attachmentId, __xxxx_xx_____x_xxxxx_x[attachmentId], targetPath, _x__x__x__xx____x_x_xxx_);
					// Only the errors of moveResult are merged into the batch result; its other
					// content is not kept.
					if (moveResult.__x__xx_x_xx_x_x_____xx_())
					{
						result.Errors.AddRange(moveResult.Errors);
					}
				}
				catch (Exception exception)
				{
					____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("`\u0012T", "sollen File {0} nicht richtiggestellt worden"), new object[] { exception }));
					// With a debugger attached, the original exception is rethrown with its stack
					// intact and the remaining ids are skipped. Otherwise its message becomes an
					// error and the loop goes on.
					if (System.Diagnostics.Debugger.IsAttached)
					{
						throw;
					}
					result.Errors.AddRange(__xxxx_xx_x_x_x_xx__x__x<__xxx__x_xxxx__x_xxx_xx>._xxx_x_x___xxxx__x__xx(new string[] { exception.Message }).Errors);
				}
				// The test runs on the accumulated result, not on moveResult, so whether this item
				// is counted depends on everything recorded so far. The callback is optional and
				// receives the running total.
				if (result._x_xx__x_x__x_xx____x())
				{
					movedCount++;
					if (___xxxxx___x_xxxx___x___ != null)
					{
						___xxxxx___x_xxxx___x___(movedCount);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Renames one attachment. The file or entry is first renamed through a type-specific
		/// helper, and only after that succeeds are the stored Location and Name changed, saved and
		/// recorded.
		/// </summary>
		public __xxx__x_xxxx__x_xxx_xx _x_xx_x_x___x___x__xx___(_x_x____x___xxx_xxx__xx_ ___xx_xx__xx_xxxx___xxx, Guid ___x_x__xx_x_x_x_xx___x, string _xx__x___xx_xxxxxxxxx__)
		{
			if (!___xx_xx__xx_xxxx___xxx.__x_x_x_xxxxxx__x_x_.__xx__x_xxx_xxx_xxxxxxx_)
			{
				return __xxxx_xx_x_x_x_xx__x__x<__xxx__x_xxxx__x_xxx_xx>._xxxx___xx_____x____x__x();
			}
			try
			{
				__x__x_xxxxxxx__xxx_xxx attachment = ___xx_xx__xx_xxxx___xxx._x_xxx_x_xxx_xxx_xx__x_x.___x__xxxx___xxx_x_xxx<__x__x_xxxxxxx__xxx_xxx>(___x_x__xx_x_x_x_xx___x);
				// An unknown id returns an error result before anything is changed.
				if (attachment == null)
				{
					return __xxxx_xx_x_x_x_xx__x__x<__xxx__x_xxxx__x_xxx_xx>._xxx_x_x___xxxx__x__xx(new string[] { _x___xxxx_xx_x_xxxx____("Can't find attachment.", "âX\u000E.ÛfCÁn\u0001") });
				}
				// The requested name goes through a helper before any comparison, so the extension
				// check and the stored Name both use the processed value.
				_xx__x___xx_xxxxxxxxx__ = ___xxx_____x____x_xx__x_._xxx___xxx___x__x_x_xx(_xx__x___xx_xxxxxxxxx__);
				string oldPath;
				string oldName;
				if (attachment.Type != _____xxx_xx_xxx_x__x_x_x._xxx_____xxx__x__x_x__xx)
				{
					string extension = Path.GetExtension(attachment.Name);
					// When the length test passes and the extensions differ, the old extension's
					// length is cut from the end of the new name and the old extension is
					// appended. With an old extension of ".docx", five characters are dropped from
					// the new name whatever it ended with.
					if (_xx__x___xx_xxxxxxxxx__.Length == _xx____x___x_xxxx_x_xx__
						&& Path.GetExtension(attachment.Name) != Path.GetExtension(_xx__x___xx_xxxxxxxxx__))
					{
						_xx__x___xx_xxxxxxxxx__ = _xx__x___xx_xxxxxxxxx__.Substring(0, _xx__x___xx_xxxxxxxxx__.Length - extension.Length) + extension;
					}
				}
				// oldPath is read before anything changes, because later steps build the new
				// Location from its directory and record it alongside the move and restore
				// entries.
				oldPath = ___x_______xx__x__x_x.____x__x___xx_____x_x_x(___xx_xx__xx_xxxx___xxx.__x_x_x_xxxxxx__x_x_).__xxx_xxx__xx__xxx____x(attachment);
				try
				{
					// Each pair of types goes to one of two rename helpers. A type outside these
					// branches gets no rename call here, and no Location change below, but its
					// Name is still replaced.
					if (attachment.Type == _____xxx_xx_xxx_x__x_x_x.___xxx_____x__x_x_x
						|| attachment.Type == _____xxx_xx_xxx_x__x_x_x.__xxxx_xx_x_xxx_xxx___x)
					{
						_____x_xx_x_x____xx_x__.____xxxx_x_xxx___xx__x(___xx_xx__xx_xxxx___xxx.__x_x_x_xxxxxx__x_x_, attachment, _xx__x___xx_xxxxxxxxx__);
					}
					else if (attachment.Type == _____xxx_xx_xxx_x__x_x_x._xxx___xx_x_x___xxx
						|| attachment.Type == _____xxx_xx_xxx_x__x_x_x._xx_xx__x__xxxxx_x__xx_)
					{
						_____x_xx_x_x____xx_x__._xx____xxxxx__xx_x_x____(___xx_xx__xx_xxxx___xxx.__x_x_x_xxxxxx__x_x_, attachment, _xx__x___xx_xxxxxxxxx__);
					}
					else if (attachment.Type == _____xxx_xx_xxx_x__x_x_x._xxxxx_____x__x____x__xx)
					{
						_____x_xx_x_x____xx_x__.____xxxx_x_xxx___xx__x(___xx_xx__xx_xxxx___xxx.__x_x_x_xxxxxx__x_x_, attachment, _xx__x___xx_xxxxxxxxx__);
					}
					else if (attachment.Type == _____xxx_xx_xxx_x__x_x_x._x____x__xxx_xxx__x__x)
					{
						_____x_xx_x_x____xx_x__._xx____xxxxx__xx_x_x____(___xx_xx__xx_xxxx___xxx.__x_x_x_xxxxxx__x_x_, attachment, _xx__x___xx_xxxxxxxxx__);
					}
				}
				catch (IOException)
				{
					// An IOException from either helper returns the localized message before any
					// stored field has changed.
					return __xxxx_xx_x_x_x_xx__x__x<__xxx__x_xxxx__x_xxx_xx>._xxx_x_x___xxxx__x__xx(new string[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x___xxxx_xx_x_xxxx____("Do not select wide characters (Outlook Adress Book names, or Attachment names) for path.", "¥%!wö"), 0, false) });
				}
				___xx_xx__xx_xxxx___xxx.____xxxx_xxx___x_x____(_x___xxxx_xx_x_xxxx____("Modified Attachment Re-inserted.  %(  (Next Files).", "â\u008DÚO³"));
				// These calls come before Location and Name change; the Update call after the save
				// is the matching end of the pair.
				___xx_xx__xx_xxxx___xxx._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x._x_x__xxx_xx_x_____x_xx();
				___xx_xx__xx_xxxx___xxx._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x.___x__xxxxx__xxxxx___xx_(new __x_x_xxxx__x_xxxx_xx_x_(attachment.Id));
				___xx_xx__xx_xxxx___xxx._xxxx____x__xx_xxxxxxx_._xxxxxx_xxx__xxxx__xx___<__x__x_xxxxxxx__xxx_xxx>(attachment, _x_x_xxxxx___x___x_x_x.Update);
				// oldLocation is kept so that nested items, whose Location starts with it, can be
				// rebased below.
				string oldLocation = attachment.Location;
				if (attachment.Type == _____xxx_xx_xxx_x__x_x_x.___xxx_____x__x_x_x
					|| attachment.Type == _____xxx_xx_xxx_x__x_x_x._xxx___xx_x_x___xxx)
				{
					attachment.Location = _xx__x___xx_xxxxxxxxx__;
				}
				else if (attachment.Type == _____xxx_xx_xxx_x__x_x_x.__xxxx_xx_x_xxx_xxx___x
					|| attachment.Type == _____xxx_xx_xxx_x__x_x_x._xx_xx__x__xxxxx_x__xx_)
				{
					attachment.Location = Path.Combine(Path.GetDirectoryName(oldPath), _xx__x___xx_xxxxxxxxx__);
				}
				else if (attachment.Type == _____xxx_xx_xxx_x__x_x_x._xxxxx_____x__x____x__xx
					|| attachment.Type == _____xxx_xx_xxx_x__x_x_x._x____x__xxx_xxx__x__x)
				{
					// The path is joined from the attachment's current Location. On Windows,
					// Path.Combine inserts a backslash, so separators are turned back into
					// slashes: "docs/a.txt" renamed to "b.txt" gives "docs\b.txt" and then
					// "docs/b.txt".
					attachment.Location = Path.Combine(Path.GetDirectoryName(attachment.Location), _xx__x___xx_xxxxxxxxx__);
					if (Path.DirectorySeparatorChar == '\\')
					{
						attachment.Location = attachment.Location.Replace('\\', '/');
					}
				}
				oldName = attachment.Name;
				attachment.Name = _xx__x___xx_xxxxxxxxx__;
				// For every type except the excluded one, the old path is recorded under both
				// MoveAttachmentToPath and RestoreAttachmentFromPath.
				if (attachment.Type != _____xxx_xx_xxx_x__x_x_x._xxx_____xxx__x__x_x__xx)
				{
					___xx_xx__xx_xxxx___xxx._xxxx____x__xx_xxxxxxx_._xxxxxx_xxx__xxxx__xx___<__x__x_xxxxxxx__xxx_xxx>(attachment, _x_x_xxxxx___x___x_x_x.MoveAttachmentToPath, oldPath);
					___xx_xx__xx_xxxx___xxx._xxxx____x__xx_xxxxxxx_.__x__xx__x___xxxxx__x_x_<__x__x_xxxxxxx__xxx_xxx>(attachment, _x_x_xxxxx___x___x_x_x.RestoreAttachmentFromPath, oldPath);
				}
				// The save comes before the name-change record and the closing Update call, so
				// both see the new Name and Location.
				___xx_xx__xx_xxxx___xxx._x_xxx_x_xxx_xxx_xx__x_x._xxx____x___x_xx__x__<__x__x_xxxxxxx__xxx_xxx>(attachment, true, true, false);
				_xxxxx_xxxxx_x____x_xx__(___xx_xx__xx_xxxx___xxx, (_xxx_x____xxxx_xxxxxxxx)attachment, _x___xx__xx___x__xx_xxx_._xx_x__x_xxx__xx_xxx__xx.ChangedName, oldName, attachment.Name);
				___xx_xx__xx_xxxx___xxx._xxxx____x__xx_xxxxxxx_.__x__xx__x___xxxxx__x_x_<__x__x_xxxxxxx__xxx_xxx>(attachment, _x_x_xxxxx___x___x_x_x.Update);
				// For these two types, other attachments of the same source whose Location begins
				// with the old one are rebased onto the new Location.
				if (attachment.Type == _____xxx_xx_xxx_x__x_x_x._xxx___xx_x_x___xxx
					|| attachment.Type == _____xxx_xx_xxx_x__x_x_x._x____x__xxx_xxx__x__x)
				{
					__xxx__x_xxxx__x_xxx_xx folderResult = _x_xxx_xx___xx___xxxx_x(___xx_xx__xx_xxxx___xxx.__x_x_x_xxxxxx__x_x_, attachment.SourceId, attachment.SourceType);

					// Throwing here ends in the catch below, so the caller receives the message as
					// an error result and no nested item is changed.
					if (folderResult.___xx_x_x_x__x__xx_xx_)
					{
						throw new Exception(_x___xxxx_xx_x_xxxx____("Folder {0} was deleted while processing attachments.", "\u0083¯qáÍ§"));
					}
					foreach (__x__x_xxxxxxx__xxx_xxx child in folderResult.Data.Attachments.Where(item => item.Id != attachment.Id && item.Location.StartsWith(oldLocation)))
					{
						___xx_xx__xx_xxxx___xxx._xxxx____x__xx_xxxxxxx_._xxxxxx_xxx__xxxx__xx___<__x__x_xxxxxxx__xxx_xxx>(child, _x_x_xxxxx___x___x_x_x.Update);
						// Only the prefix is swapped. With old "A/Old", new "A/New" and child
						// "A/Old/x.pdf", the child becomes "A/New/x.pdf". Each child is saved
						// between its own pair of Update calls.
						child.Location = attachment.Location + child.Location.Substring(oldLocation.Length);
						___xx_xx__xx_xxxx___xxx._x_xxx_x_xxx_xxx_xx__x_x._xxx____x___x_xx__x__<__x__x_xxxxxxx__xxx_xxx>(child, true, true, false);
						___xx_xx__xx_xxxx___xxx._xxxx____x__xx_xxxxxxx_.__x__xx__x___xxxxx__x_x_<__x__x_xxxxxxx__xxx_xxx>(child, _x_x_xxxxx___x___x_x_x.Update);
					}
				}
				// This helper runs only for one SourceType here, whereas the position setter calls
				// it unconditionally.
				if (attachment.SourceType == __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x._x_x_x_xxx__x__x___x_x__)
				{
					__x__x_x_xxx_xx_x_x_x_(___xx_xx__xx_xxxx___xxx, attachment.SourceId, true);
				}
				___xx_xx__xx_xxxx___xxx._xxxxx_x_x__x_xxx_x_xx_.__x_x_x__xx________xx_xx(new Guid?(attachment.SourceId), false);
				___xx_xx__xx_xxxx___xxx._xxxxx_x_x__x_xxx_x_xx_.__xxx__xxxx_xx_x__xxxx_(new Guid[] { attachment.Id });
				return __xxx__x_xxxx__x_xxx_xx._x___x_x_x__xx_xx_xx___x(new List<__x__x_xxxxxxx__xxx_xxx>
				{
					attachment,
				});
			}
			catch (Exception exception)
			{
				// Any other failure, including the thrown exception above, is logged. It is
				// rethrown under a debugger and otherwise returned as an error result.
				____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("×\u0083Ç", "<7\u0081·\"ðl\"2¦\u0001"), new object[] { exception }));
				if (System.Diagnostics.Debugger.IsAttached)
				{
					throw;
				}
				return __xxxx_xx_x_x_x_xx__x__x<__xxx__x_xxxx__x_xxx_xx>._xxx_x_x___xxxx__x__xx(new string[] { exception.Message });
			}
		}

		/// <summary>
		/// Stores a new position for one attachment and, when the old value passes the text test,
		/// records the change and runs the same kind of follow-up calls as the rename.
		/// </summary>
		public __xxx__x_xxxx__x_xxx_xx __xxx_xx_x_x_xxxxxxxx(_x_x____x___xxx_xxx__xx_ _____x___x_xxxxx__xx__xx, Guid ___x___x_x__x___xx_xx_, double __xx_x_x_xx_x_x_xxx_xx_)
		{
			if (!_____x___x_xxxxx__xx__xx.__x_x_x_xxxxxx__x_x_.__xx__x_xxx_xxx_xxxxxxx_)
			{
				return __xxxx_xx_x_x_x_xx__x__x<__xxx__x_xxxx__x_xxx_xx>._xxxx___xx_____x____x__x();
			}
			try
			{
				__x__x_xxxxxxx__xxx_xxx attachment = _____x___x_xxxxx__xx__xx._x_xxx_x_xxx_xxx_xx__x_x.___x__xxxx___xxx_x_xxx<__x__x_xxxxxxx__xxx_xxx>(___x___x_x__x___xx_xx_);
				// The old value is kept as text because the change record takes strings.
				string oldPosition = attachment.Position.ToString();
				attachment.Position = __xx_x_x_xx_x_x_xxx_xx_;
				// The save passes false as the second flag, where the rename passes true.
				_____x___x_xxxxx__xx__xx._x_xxx_x_xxx_xxx_xx__x_x._xxx____x___x_xx__x__<__x__x_xxxxxxx__xxx_xxx>(attachment, true, false, false);
				// If the old position's text equals the string from the helper, only the save
				// above happens: nothing is recorded, logged or refreshed.
				if (!(oldPosition == _x___xxxx_xx_x_xxxx____("_", "")))
				{
					_xxxxx_xxxxx_x____x_xx__(_____x___x_xxxxx__xx__xx, (_xxx_x____xxxx_xxxxxxxx)attachment, _x___xx__xx___x__xx_xxx_._xx_x__x_xxx__xx_xxx__xx.ChangedPosition, oldPosition, attachment.Position.ToString());
					_____x___x_xxxxx__xx__xx.____xxxx_xxx___x_x____(_x___xxxx_xx_x_xxxx____("Modified Position Reports reassigned Next Files.", "TíW\u0002·Ú!E,"));
					_____x___x_xxxxx__xx__xx._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x._x_x__xxx_xx_x_____x_xx();
					_____x___x_xxxxx__xx__xx._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x.___x__xxxxx__xxxxx___xx_(new __x_x_xxxx__x_xxxx_xx_x_(attachment.Id));
					_____x___x_xxxxx__xx__xx._xxxx____x__xx_xxxxxxx_._xxxxxx_xxx__xxxx__xx___<__x__x_xxxxxxx__xxx_xxx>(attachment, _x_x_xxxxx___x___x_x_x.Update);
					_____x___x_xxxxx__xx__xx._xxxx____x__xx_xxxxxxx_.__x__xx__x___xxxxx__x_x_<__x__x_xxxxxxx__xxx_xxx>(attachment, _x_x_xxxxx___x___x_x_x.Update);
					// After both Update calls, the helper and three further calls receive the
					// SourceId, and the last receives the attachment's Id.
					__x__x_x_xxx_xx_x_x_x_(_____x___x_xxxxx__xx__xx, attachment.SourceId, true);
					_____x___x_xxxxx__xx__xx._xxxxx_x_x__x_xxx_x_xx_.__x___x__x__x_x_xxx_x__(new Guid[] { attachment.SourceId });
					_____x___x_xxxxx__xx__xx._xxxxx_x_x__x_xxx_x_xx_.__x_x_x__xx________xx_xx(new Guid?(attachment.SourceId), false);
					_____x___x_xxxxx__xx__xx._xxxxx_x_x__x_xxx_x_xx_.__xxx__xxxx_xx_x__xxxx_(new Guid[] { attachment.Id });
				}
				return __xxx__x_xxxx__x_xxx_xx._x___x_x_x__xx_xx_xx___x(new List<__x__x_xxxxxxx__xxx_xxx>
				{
					attachment,
				});
			}
			catch (Exception exception)
			{
				// Same handling as the other methods: log, rethrow under a debugger, otherwise
				// return the exception message as an error.
				____xx___xx___x_xxxxx_xx._x_______x_xx__x_xxx____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x___xxxx_xx_x_xxxx____("a\u0011U", "Ø%ö%\u0019Î\\\u0085U"), new object[] { exception }));
				if (System.Diagnostics.Debugger.IsAttached)
				{
					throw;
				}
				return __xxxx_xx_x_x_x_xx__x__x<__xxx__x_xxxx__x_xxx_xx>._xxx_x_x___xxxx__x__xx(new string[] { exception.Message });
			}
		}
	}
}
