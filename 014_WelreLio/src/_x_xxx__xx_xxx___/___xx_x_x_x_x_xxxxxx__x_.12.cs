/*
 * Renames an attachment found by id in `brain._xxx__xx_x_x_x___x` and returns a result holding it.
 * After a flag check, a lookup and a no-change check, the name may be given back its old
 * extension, or the work may go to `RecreateAttachmentWithName`. Otherwise a type-specific call on
 * `_x__x___x____x____xx_x_x` does the rename, and then `Location` and `Name` are changed between
 * paired `brain.__x__xx__x_______xxx__xx` calls. Child attachments get their location prefix
 * updated too. Any exception is logged, rethrown while a debugger is attached, and otherwise
 * returned as an error result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx;
using WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_;
using WelreLio._x_xxx__xx_xxx___.___xx_x__x_x__xxx;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_xxx__xx_xxx___._____xx_x___x;

namespace WelreLio._x_xxx__xx_xxx___
{
	public partial class ___xx_x_x_x_x_xxxxxx__x_
	{
		public _xx_xx_______xx___xx_x__ _xx_____x___x___x_x(___x_____x_xxxx__xxxxxxx brain, Guid attachmentId, string newName, bool recreate = false)
		{
			// When this flag is false, nothing is looked up and the result comes from
			// `_xxx_x_xx_xx_x_xx_x___x`.
			if (!brain.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
			{
				return ServiceResultBase<_xx_xx_______xx___xx_x__>._xxx_x_xx_xx_x_xx_x___x();
			}
			try
			{
				_x___x___x_xxxx__xxxx__ attachment = brain._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<_x___x___x_xxxx__xxxx__>(attachmentId);
				// An unknown id gives an error result before anything is changed.
				if (attachment == null)
				{
					return ServiceResultBase<_xx_xx_______xx___xx_x__>.CreateError(new string[]
					{
						___x_xx_x___x_x___xx_xx_("", "Å%DBÜ¥Âd\u0019\u0007B")
					});
				}
				// The comparison below uses the value this call returns, and `==` on strings is
				// ordinal and case-sensitive, so a name that only differs in case still counts as
				// a change.
				newName = __x_xxxxx__xxx__x_____._x_xx_xx_x__x_xx____x(newName);
				if (newName == attachment.Name)
				{
					return ServiceResultBase<_xx_xx_______xx___xx_x__>.CreateError(new string[]
					{
						___x_xx_x___x_x___xx_xx_("", "u?ls\u001F")
					});
				}
				// For `___xxxx__x_x___x_x_x___x` the extension step is skipped and `recreate` is
				// ignored.
				if (attachment.Type != __x_xx_xxxx___x_x_____x_.___xxxx__x_x___x_x_x___x)
				{
					string extension = Path.GetExtension(attachment.Name);
					// Example: `Name` is "photo.jpg" and `newName` is "photo.png" with the length
					// matching the constant. Then ".png" is cut off and ".jpg" is put back, giving
					// "photo.jpg".
					if (newName.Length == ___xx_x_x_x_x_xxxxxx__x_._x__xx__xxx__xxx__x_x___ && Path.GetExtension(attachment.Name) != Path.GetExtension(newName))
					{
						newName = newName.Substring(0, newName.Length - extension.Length) + extension;
					}
					if (recreate)
					{
						return RecreateAttachmentWithName(brain, attachment, newName);
					}
				}
				// This inner catch only handles `IOException` from the type-specific call, and it
				// returns before any record or `Location` is changed. Types not listed here get no
				// call.
				try
				{
					if (attachment.Type == __x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx || attachment.Type == __x_xx_xxxx___x_x_____x_._xxx_____xx_xx____x_x)
					{
						this._x__x___x____x____xx_x_x._xx_xx____x_xxx_x____x__(brain.__x_xx_x__xxxxxx_xxx_xx, attachment, newName);
					}
					else if (attachment.Type == __x_xx_xxxx___x_x_____x_._____xx_xx__x____x___x_ || attachment.Type == __x_xx_xxxx___x_x_____x_.____x_xxxx_xx_x_x__x_xxx)
					{
						this._x__x___x____x____xx_x_x.____x_x__x___x______x_x(brain.__x_xx_x__xxxxxx_xxx_xx, attachment, newName);
					}
					else if (attachment.Type == __x_xx_xxxx___x_x_____x_.__xxxx__xx__xxxx__xx)
					{
						this._x__x___x____x____xx_x_x._xx_xx____x_xxx_x____x__(brain.__x_xx_x__xxxxxx_xxx_xx, attachment, newName);
					}
					else if (attachment.Type == __x_xx_xxxx___x_x_____x_._x_xx_xx__x____x___xxx)
					{
						this._x__x___x____x____xx_x_x.____x_x__x___x______x_x(brain.__x_xx_x__xxxxxx_xxx_xx, attachment, newName);
					}
				}
				catch (IOException)
				{
					return ServiceResultBase<_xx_xx_______xx___xx_x__>.CreateError(new string[]
					{
						_xx___x_xx__x__xx_xxxxx_.GetText(___x_xx_x___x_x___xx_xx_("", "3ÚùC\toÁ5\u008D½)¬\u0014"), 0, false)
					});
				}
				brain._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", ")·m:Éìè\u0001´Û¯G\u0001#W¶Ô."), Array.Empty<string>());
				brain.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x._xxxxxx__xxx_xxxx__xx_xx();
				brain.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.__x_xx___xxxx_x___xx___(new ____x_x__xxx__xxx___x_x(attachment.Id));
				brain.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<_x___x___x_xxxx__xxxx__>(attachment, __xx_____x__x_xx__x_xx__.Update);
				string oldLocation = attachment.Location;
				string originalPath = null;
				if (attachment.Type != __x_xx_xxxx___x_x_____x_.___xxxx__x_x___x_x_x___x)
				{
					if (this._x__x___x____x____xx_x_x.__xxx_x_xxxx________xx_x)
					{
						originalPath = ____xxxxxx_xx_xx_x___x_._x_x__xx__x___x_xxx__xxx(brain.__x_xx_x__xxxxxx_xxx_xx)._xx____x____x____xx_xx_x(attachment);
					}
					else
					{
						originalPath = attachment.Location;
					}
				}
				if (attachment.Type == __x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx || attachment.Type == __x_xx_xxxx___x_x_____x_._____xx_xx__x____x___x_)
				{
					attachment.Location = newName;
				}
				else if (attachment.Type == __x_xx_xxxx___x_x_____x_._xxx_____xx_xx____x_x || attachment.Type == __x_xx_xxxx___x_x_____x_.____x_xxxx_xx_x_x__x_xxx)
				{
					if (!this._x__x___x____x____xx_x_x.__xxx_x_xxxx________xx_x)
					{
						// Thrown for these two types when the flag is off. The outer catch turns
						// it into an error result, or rethrows it under a debugger.
						throw new Exception(___x_xx_x___x_x___xx_xx_("-\u001FR\u0010ó§àúè\u0083ÚÞËÌ¯¯¸¾Â\u009D\u009F×\u008CccuvG\tUOJ >=;\rH\u000E\u0002\tåèúôÅÉÚÆ\u009C´£¥°ÿ\u0092\u0085\u0091Ûaf~z?UY[I'g", "\u0098\u00ADw¦Gí¥t\u009E&Þ"));
					}
					string id = ____xxxxxx_xx_xx_x___x_._x_x__xx__x___x_xxx__xxx(brain.__x_xx_x__xxxxxx_xxx_xx)._xx____x____x____xx_xx_x(attachment);
					// The new name keeps the directory of the looked-up path, so "dir/old.txt"
					// becomes "dir/new.txt".
					attachment.Location = Path.Combine(Path.GetDirectoryName(id), newName);
				}
				else if (attachment.Type == __x_xx_xxxx___x_x_____x_.__xxxx__xx__xxxx__xx || attachment.Type == __x_xx_xxxx___x_x_____x_._x_xx_xx__x____x___xxx)
				{
					attachment.Location = Path.Combine(Path.GetDirectoryName(attachment.Location), newName);
					// `Path.Combine` puts in backslashes on Windows, so they are changed to '/'.
					// For example, "a/b" with "c.txt" gives "a\c.txt", which becomes "a/c.txt".
					if (Path.DirectorySeparatorChar == '\\')
					{
						attachment.Location = attachment.Location.Replace('\\', '/');
					}
				}
				string oldName = attachment.Name;
				attachment.Name = newName.ToString();
				if (originalPath != null)
				{
					brain.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<_x___x___x_xxxx__xxxx__>(attachment, __xx_____x__x_xx__x_xx__.MoveAttachmentToPath, originalPath);
					brain.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<_x___x___x_xxxx__xxxx__>(attachment, __xx_____x__x_xx__x_xx__.RestoreAttachmentFromPath, originalPath);
				}
				brain._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<_x___x___x_xxxx__xxxx__>(attachment, true, false);
				___xxxxx_xxx___x__xxx(brain, (__xxx_xx________xx_x__xx)attachment, _xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.ChangedName, oldName, attachment.Name);
				brain.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<_x___x___x_xxxx__xxxx__>(attachment, __xx_____x__x_xx__x_xx__.Update);
				if (attachment.Type == __x_xx_xxxx___x_x_____x_._____xx_xx__x____x___x_ || attachment.Type == __x_xx_xxxx___x_x_____x_._x_xx_xx__x____x___xxx)
				{
					// Only these two types reload the source to update child attachments.
					_xx_xx_______xx___xx_x__ sourceResult = this.__x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, attachment.SourceId, attachment.SourceType);
					if (sourceResult._xxx__x_xxxxxxx__xxxxxx_)
					{
						throw new Exception(___x_xx_x___x_x___xx_xx_("ñß¬\u00A0¶¾Á\u009C\u0080Ö\u009A`x3{U\\NUU).<-\u0013G\u0019\u001D\u0015ïï±ùëÒÈÙË¶\u00A0¾°þ\u0091\u0083Ó\u008Frmqc{\u0005O\\T5)&88\0K\u0013\rôæíýñÆÄÅË", "\u0012yú1\u009C©\u000C"));
					}
					// Only children whose `SourceType` is `_xx_xxxx_xx_xxxxxxxxx__x` are moved.
					foreach (_x___x___x_xxxx__xxxx__ child in Enumerable.Where<_x___x___x_xxxx__xxxx__>(sourceResult.Data.Attachments, (_x___x___x_xxxx__xxxx__ j) => j.SourceType == _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_._xx_xxxx_xx_xxxxxxxxx__x))
					{
						brain.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx<_x___x___x_xxxx__xxxx__>(child, __xx_____x__x_xx__x_xx__.Update);
						// Example: `oldLocation` is "a/b" and the new location is "a/c". A child
						// at "a/b/x.png" keeps its "/x.png" tail and becomes "a/c/x.png".
						child.Location = attachment.Location + child.Location.Substring(oldLocation.Length);
						brain._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_<_x___x___x_xxxx__xxxx__>(child, true, false);
						brain.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____<_x___x___x_xxxx__xxxx__>(child, __xx_____x__x_xx__x_xx__.Update);
					}
				}
				// Runs for the renamed attachment itself when its own source is of that kind.
				if (attachment.SourceType == _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_._xx_xxxx_xx_xxxxxxxxx__x)
				{
					_xxx__xxxx_xxxx__xxx(brain, attachment.SourceId, true);
				}
				brain.____xxxx__x__x____x_x_x._xx___x___x___xx_xx__x__(new Guid?(attachment.SourceId), false);
				brain.____xxxx__x__x____x_x_x.__x__xx_xx_xxxxxx_xxx(new Guid[]
				{
					attachment.Id
				});
				return _xx_xx_______xx___xx_x__.____x_x__x_x_xx_x__x__xx(new List<_x___x___x_xxxx__xxxx__>
				{
					attachment
				});
			}
			catch (Exception ex)
			{
				// Logged with code 4015. Under a debugger, `throw;` keeps the original stack
				// trace.
				__xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("2`*", "\u0002`¦@³4Ãñ"), new object[]
				{
					ex
				}), 4015);
				if (Debugger.IsAttached)
				{
					throw;
				}
				return ServiceResultBase<_xx_xx_______xx___xx_x__>.CreateError(new string[]
				{
					ex.Message
				});
			}
		}

		/// <summary>
		/// Makes a new attachment in place of the old one. The new attachment copies `SourceId`,
		/// `SourceType`, `DataLength`, `Type` and `Position`, uses `newName` for two constructor
		/// arguments, and takes the current local time. The old id is only passed to
		/// `__x____x__x_x___xxx_xx` after the call on the new attachment has succeeded. Either
		/// failure throws, is logged with 4045, and comes back as an error result holding the
		/// message.
		/// </summary>
		private _xx_xx_______xx___xx_x__ RecreateAttachmentWithName(___x_____x_xxxx__xxxxxxx brain, _x___x___x_xxxx__xxxx__ attachment, string newName)
		{
			try
			{
				brain._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("\r1\u0002\u0002Z(çýÑãêÄÏÛ×¤¦»\u0098¼\u0089\u008E", "Dsj6µ¿4>epÏ"), Array.Empty<string>());
				brain.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x._xxxxxx__xxx_xxxx__xx_xx();
				_x___x___x_xxxx__xxxx__ newAttachment = new _x___x___x_xxxx__xxxx__(brain.___x_x__xxxxx_x_x__xxx_, attachment.SourceId, attachment.SourceType, newName, newName, attachment.DataLength, new DateTime?(DateTime.Now), attachment.Type, attachment.Position);
				this._x__x___x____x____xx_x_x._xxx_xx_x__xxx_x___x_x(brain.__x_xx_x__xxxxxx_xxx_xx, newAttachment, attachment);
				if (!this.__x___x_xxx__xxx_x_x___(brain, newAttachment, true, null, true, "").Succeeded())
				{
					throw new Exception(___x_xx_x___x_x___xx_xx_("ÜÀÁÃÓÙä¿½ù\u0081\u0093\u009A\u0094\u009Fl+tpLB", "\u00A0\u0090V\u0013bÙu%"));
				}
				if (!this.__x____x__x_x___xxx_xx(brain, attachment.Id, true).Succeeded())
				{
					throw new Exception(___x_xx_x___x_x___xx_xx_("\u0015;\u0008\u0004\n\u0012]ðä²ëÅÊÁÃÙã¬¸´º", ""));
				}
				return _xx_xx_______xx___xx_x__.____x_x__x_x_xx_x__x__xx(new List<_x___x___x_xxxx__xxxx__>
				{
					newAttachment
				});
			}
			catch (Exception ex)
			{
				__xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("®ì\u009E", "éT\u0088\u000Fö¬"), new object[]
				{
					ex
				}), 4045);
				if (Debugger.IsAttached)
				{
					throw;
				}
				return ServiceResultBase<_xx_xx_______xx___xx_x__>.CreateError(new string[]
				{
					ex.Message
				});
			}
		}
	}
}
