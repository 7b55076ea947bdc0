/*
 * Copies or moves attachment files to a target path and updates each attachment record to match,
 * for one attachment or for a batch. The batch method works out each target path, either used as
 * given or joined onto a folder derived from the attachment's SourceId, then hands it to the
 * single-item method and keeps only the errors. The single-item method does the file operation
 * first. It then passes the attachment to calls on ___xxx_x_xxx_x_xxx_xxx, swaps its Type and
 * Location, saves it and records the location and name changes. It makes more calls on
 * ___xxx_x_xxx_x_xxx_xxx after those changes. Both methods return the same early result when the
 * flag on ___x__x_xx__xxx______xxx is false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.EntityFrameworkCore;
using WelreLio.___xx_x_x_x_x__xx____x__;
using System.Diagnostics;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
	public partial class _x_xxxxxx______xx_x____x
	{
		/// <summary>
		/// Returns an error result carrying a localized message when a file operation throws
		/// IOException, and a success result holding the attachment otherwise.
		/// </summary>
		public __xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__ _x__xxx_xx__x_xx_x__xxxx(
			_x_xxx_xxxxxx__x_x_xxx context, 
			Guid attachmentId, 
			string originalLocation, 
			string targetPath, 
			_xxx___xx_xxx__xxxx_.____x_xx_x__x_xxxx__x_xx transferMode)
		{
			// Without this flag, no file is touched and no record is loaded.
			if (!context.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x)
			{
				return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>.__x_x__x_x____x_x_xxxxx();
			}
			try
			{
				_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x attachment = context.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachmentId);
				// Only the last path segment is kept; for example, a targetPath of C:\out\a.pdf
				// gives "a.pdf", which later serves as the short Location and the new Name.
				string fileName = Path.GetFileName(targetPath);
				// In Copy mode, attachments of these two types are copied and returned at once, so
				// their record, Type, Location and Name stay as they were and none of the later
				// calls run.
				if (transferMode == _xxx___xx_xxx__xxxx_.____x_xx_x__x_xxxx__x_xx.Copy)
				{
					if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x___xx_xx_x_x__xxx___ ||
						attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_)
					{
						try
						{
							___xxxx_xxxxxx_x_x_x_xx_.__xx____x_xx__xx___xxx__(context.___x__x_xx__xxx______xxx, attachment, targetPath);
						}
						catch (IOException ex)
						{
							// Only IOException from the copy is handled here; any other exception
							// reaches the outer catch. The log text joins a fixed string with the
							// exception's text.
							____xxxx___x__xx_x_xxxxx._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("5\u001Bèäêò½ÐÄ\u0092ú¯··õº\u008A\u0086\u0094Øe\u007FmplWC^V\u0005f", "KùÖþÉ¹ÀÑî¯") + string.Format("{0}", ex), Array.Empty<object>()), 3713);
							return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new string[]
							{
								global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xxx__x___x__xx_x_x("=ÔÑÖÎµbÑ¯ÿÓ·ú«¬¸¾ÐÊ¸¡§Z<9+", "ÔÜ\u009EÖ\u0099ÑVÎ\u00A0(q"), 0, false)
							});
						}
						return __xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__.__x_x__x__xxxx__xxxxxx__(new List<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>
						{
							attachment
						});
					}
				}
				// Move uses a different helper than the copy paths, after first passing a fixed
				// string to the context.
				if (transferMode == _xxx___xx_xxx__xxxx_.____x_xx_x__x_xxxx__x_xx.Move)
				{
					try
					{
						context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("mQ\"\"z\u0016\r\u001F\u00156\nñíðòÌÍÁÂôª¿½\u0096\u0095\u0093\u0081\u0093¾vj{w", "M¦Iú38NnØyTg£V\u001F&ß]"), Array.Empty<string>());
						___xxxx_xxxxxx_x_x_x_xx_._xxxxx___xx__x_____x___x(context.___x__x_xx__xxx______xxx, attachment, targetPath);
					}
					catch (IOException ex)
					{
						____xxxx___x__xx_x_xxxxx._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("áÏÜÐ¦®ñ¬°Æ\u0080\u009B\u008Df*wqsC\rQC!, #7\n\u0002IZ", "Qì]\u000Ca\n\u0097") + string.Format("{0}", ex), Array.Empty<object>()), 3724);
						return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new string[]
						{
							global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xxx__x___x__xx_x_x("B|_Wi'd¨º\u008Dä°\u009C\u008B±¹¸Ë`cgxOI\u007FVOJ\u001B", "Ò\u008B`y\n\u0088ÓÁ<"), 0, false)
						});
					}
				}
				else
				{
					// Reached by every mode other than Move, so a Copy of the types not handled
					// above still copies the file here and then goes on to update the record.
					try
					{
						context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("ûÑÑÊìÄïÆùÀëÝèÖ¸©±§¼«\u0091\u008C°¤ô'×Â!!<L S ¹U;", "Æ\u00A0ÙÞ¶\u0098"), Array.Empty<string>());
						___xxxx_xxxxxx_x_x_x_xx_.__xx____x_xx__xx___xxx__(context.___x__x_xx__xxx______xxx, attachment, targetPath);
					}
					catch (IOException ex)
					{
						____xxxx___x__xx_x_xxxxx._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("ú¢£½½»Æ\u0099\u009BÛ`eaa?@DX^b,(4;\u0015\u0018\u001A\u0015ï²¯", "·ñT¾¬§Öº2\u0082") + string.Format("{0}", ex), Array.Empty<object>()), 3733);
						return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new string[]
						{
							global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(___xxx__x___x__xx_x_x("³\u008Fwca4bG_O{%\"><\u0004!\u0007\u0019\u0019ÎëèúúêÂ×Ð§\u00AD", "ùB\t±\u001FÊ/ò"), 0, false)
						});
					}
				}
				context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._xx_x_x_x_xx_x_x__xxxxx_();
				context.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._xxx_x_x___x_x_x__xx(new ___xx__xxxxxx_x_xx___x_x._xx___x__x__xx___xx___xx(attachmentId));
				context.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(
					attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
				// Types are swapped in two pairs: each short-name type becomes its partner and
				// gets just the file name as Location, and each partner goes back with the full
				// targetPath. Any other type keeps its Type and Location.
				if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____xx___x__xxxxxxxx_x_x)
				{
					attachment.Location = fileName;
					attachment.Type = _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x___xx_xx_x_x__xxx___;
				}
				else if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x___xx_xx_x_x__xxx___)
				{
					attachment.Location = targetPath;
					attachment.Type = _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____xx___x__xxxxxxxx_x_x;
				}
				else if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____x___xxx___xx__x___x)
				{
					attachment.Location = fileName;
					attachment.Type = _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_;
				}
				else if (attachment.Type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_)
				{
					attachment.Location = targetPath;
					attachment.Type = _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.____x___xxx___xx__x___x;
				}
				// The save must follow the swap so the stored record and the ChangedLocation entry
				// both carry the new Location.
				context.__xx_xxx_____x_x____x_._xx_x____xxxxxxx__x__xx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, true, true, false);
				____xxxxx_xxxx_xxxx_(context, attachment, _xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.ChangedLocation, originalLocation, attachment.Location);
				// A rename is saved and recorded separately, with the old name captured before the
				// assignment, only when the target file name differs from the current Name.
				if (fileName != attachment.Name)
				{
					string oldName = attachment.Name;
					attachment.Name = fileName;
					context.__xx_xxx_____x_x____x_._xx_x____xxxxxxx__x__xx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, true, true, false);
					____xxxxx_xxxx_xxxx_(context, attachment, _xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.ChangedName, oldName, attachment.Name);
				}
				// Move pairs a path-based entry with originalLocation; every other mode pairs
				// trash-based entries that share one new trashId so both refer to the same item.
				if (transferMode == _xxx___xx_xxx__xxxx_.____x_xx_x__x_xxxx__x_xx.Move)
				{
					context.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(
						attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.MoveAttachmentToPath, originalLocation);
					context.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(
						attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.RestoreAttachmentFromPath, originalLocation);
				}
				else
				{
					System.Guid trashId = Guid.NewGuid();
					context.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(
						attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.MoveAttachmentToTrash, trashId);
					context.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(
						attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.RestoreAttachmentFromTrash, trashId);
				}
				context.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(
					attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
				// SourceId is passed first with true and then with false, and finally the
				// attachment's Id is passed in an array.
				___x_x_x___x_xxx_xxx_x(context, attachment.SourceId, true);
				context.__x_x__xxxxx____x____xx._xx___x_xx_______x__x_xx(attachment.SourceId, false);
				context.__x_x__xxxxx____x____xx._xx_x_x_xxxx__xxx____x_x(new Guid[] { attachment.Id });
				return __xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__.__x_x__x__xxxx__xxxxxx__(new List<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>
				{
					attachment
				});
			}
			catch (Exception ex)
			{
				____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("\u0010B\u0004", "åX_a<¡§"), new object[]
				{
					ex
				}), 3782);
				// With a debugger attached, the exception is rethrown with its stack intact
				// instead of being turned into an error result.
				if (Debugger.IsAttached)
				{
					throw;
				}
				return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new string[]
				{
					ex.Message
				});
			}
		}

		/// <summary>
		/// Processes the ids in list order, and each id must be a key in targetNames and
		/// originalLocations. A missing key throws inside the loop and becomes that item's error.
		/// Only errors are merged into the returned result; per-item attachment lists are not
		/// added.
		/// </summary>
		public __xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__ _xx_xxx_xx_x__xxx___xx(
			_x_xxx_xxxxxx__x_x_xxx context,
			List<Guid> attachmentIds,
			Dictionary<Guid, string> targetNames,
			Dictionary<Guid, string> originalLocations,
			_xxx___xx_xxx__xxxx_.____x_xx_x__x_xxxx__x_xx transferMode,
			bool useGivenPaths,
			Action<int> progress)
		{
			_x___x__xxxx___xx__x___x brain = context.___x__x_xx__xxx______xxx;
			if (!brain.__x__xxx_______x_x__x)
			{
				return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>.__x_x__x_x____x_x_xxxxx();
			}
			// The batch-level string is skipped only for Copy with given paths; each item still
			// passes its own string to the context inside the single-item method.
			if (!(transferMode == _xxx___xx_xxx__xxxx_.____x_xx_x__x_xxxx__x_xx.Copy && useGivenPaths))
			{
				if (transferMode == _xxx___xx_xxx__xxxx_.____x_xx_x__x_xxxx__x_xx.Move)
				{
					context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("×¤â]uSUÍºï±Àöþ¢Â·Ì°þÏ¶ÙÝß", "ÞÔÞ¸¸Í×»"), Array.Empty<string>());
				}
				else
				{
					context.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("~\\]/i\r:,\u001A+\u0005\u000C\u001EååùþÌÝÃþÐ±£\u0091¨\u0080\u0081\u0081", "í,î\"ðO"), Array.Empty<string>());
				}
			}
			__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__ result = new __xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__();
			int resultCount = 0;
			foreach (Guid attachmentId in attachmentIds)
			{
				try
				{
					var attachment = context.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachmentId);
					string targetPath = null;
					if (useGivenPaths)
					{
						// With given paths, the dictionary value is the full target path, not just
						// a name.
						targetPath = targetNames[attachmentId];
					}
					else
					{
						string folder
							= _x__x___x_x_xxx___xxxx_x.__xxxxxx_xx_xxxx___x__x(context.___x__x_xx__xxx______xxx)
							  ._x_x__x___x_xx__x__xxxx(attachment.SourceId);
						// This creates the folder if it is missing and does nothing if it already
						// exists.
						Directory.CreateDirectory(folder);
						targetPath = Path.Combine(folder, targetNames[attachmentId]);
					}
					var itemResult = _x__xxx_xx__x_xx_x__xxxx(context, attachmentId, originalLocations[attachmentId], targetPath, transferMode);
					// Errors are copied only when this check on the item result holds.
					if (itemResult.__xxx_x_xx_xx__x_xx_xxx_())
					{
						result.Errors.AddRange(itemResult.Errors);
					}
				}
				catch (Exception ex)
				{
					// An exception outside the single-item method's own handling, such as a
					// missing dictionary key, is logged here. The loop then moves on to the next
					// id.
					____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("\u0001±õ", "¥k\n_ª\u000Fñ\u0086"), new object[] { ex }), 3827);
					if (Debugger.IsAttached)
					{
						throw;
					}
					result.Errors.AddRange(__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new string[] { ex.Message }).Errors);
				}
				// The check runs on the accumulated result, not on the item result. The count
				// rises only while it holds, so progress receives 1, 2, 3 and so on, and no
				// progress is reported when progress is null.
				if (result._x_x__xx_____x__x__x_x__())
				{
					resultCount++;
					if (progress != null)
					{
						progress(resultCount);
					}
				}
			}
			// An empty id list returns a new result with no errors and reports no progress.
			return result;
		}
	}
}
