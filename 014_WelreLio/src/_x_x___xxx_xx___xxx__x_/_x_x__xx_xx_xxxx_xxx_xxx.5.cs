/*
 * Renames an attachment, optionally as a copy, and sets its position, with the work split across
 * three members of this partial class. Each public method first checks the _x_xxxx______________x
 * flag on the context and then loads the attachment through __x_x_x___xx_xxx_xx_xx_x. Failures
 * come back as a __xx_x_xxx_xx__x__xxxx error result carrying a message, except that a debugger
 * being attached makes the catch blocks rethrow. In the rename flow, the type-specific helper on
 * __xx___x___x_____xx__ runs first. A step is then opened on _____x_xx_xx_____xx_xx__, and
 * Location and Name are rewritten between a before-record and an after-record of the attachment.
 * Finally it saves, updates dependent locations and sends notifications, or it hands off to
 * CopyWithName when asCopy is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using static WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_____xxx__x__xx_xx;
using static WelreLio.___x_xx_x___xx__x__x.___xx__x_x_x_xx_x_xx_;
using static WelreLio.___x_xx_x___xx__x__x.______x_x_xxx__xx__x;
namespace WelreLio._x_x___xxx_xx___xxx__x_
{
	public partial class _x_x__xx_xx_xxxx_xxx_xxx
	{
		public __x_x_x_xx_x__x___xx _xxx_x___xx___x_xxx___(_x_x___xx__xx___x_x_xx_ context, Guid attachmentId, string newName, bool asCopy = false)
		{
			// When the context flag is false, nothing is loaded or changed and the no-argument
			// ___x____xxx_x_x_x___xx result is returned.
			if (!context._x_xxxx______________x._xx_x_x_xx____x_xx__xx__)
			{
				return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.___x____xxx_x_x_x___xx();
			}
			try
			{
				___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x attachment = context.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(attachmentId);
				if (attachment == null)
				{
					return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new string[]
					{
						_x__x___xxxx__xx___xx_xx("", "\u009Cµ*[Û\u001Dð")
					});
				}
				// newName is replaced by the output of ___x_x_xx_x___xx_x__x__ before any
				// comparison, so the equality check and all later paths use that output rather
				// than the caller's raw text.
				newName = __x__x_x__x_x_xx_x__x_x_.___x_x_xx_x___xx_x__x__(newName);
				// The comparison is ordinal and case-sensitive, so renaming "a.txt" to "A.txt" is
				// not rejected here.
				if (newName == attachment.Name)
				{
					return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new string[]
					{
						_x__x___xxxx__xx___xx_xx("§\u0091\u009A\u009B&dg;WGS__++6>", "\u0019f*@uP}èÀl°")
					});
				}
				string oldName;
				// Types other than __xxx__xx__xx_xx__x_xxx_ get the extension adjustment and the
				// copy option, and for __xxx__xx__xx_xx__x_xxx_ asCopy is ignored and a normal
				// rename follows.
				if (attachment.Type != ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__xxx__xx__xx_xx__x_xxx_)
				{
					string extension = Path.GetExtension(attachment.Name);
					// The extension is forced back only when newName's length equals
					// _x_xx_x_xxxxxxx__x_xx and the extensions differ, so for an old name "a.txt",
					// a newName "b.doc" becomes "b.doc".Substring(0, 5 - 4) + ".txt" = "b.txt". A
					// newName shorter than the old extension makes Substring throw, and the outer
					// catch turns that into an error result.
					if (newName.Length == _x_xx_x_xxxxxxx__x_xx && Path.GetExtension(attachment.Name) != Path.GetExtension(newName))
					{
						newName = newName.Substring(0, newName.Length - extension.Length) + extension;
					}
					if (asCopy)
					{
						// The copy path returns here, before any of the type-specific helpers
						// below run and before any step is opened for the original.
						return CopyWithName(context, attachment, newName);
					}
				}
				// This runs before the step is opened at the __x_x_x__x__x___x___x_x call, so an
				// IOException from the helper returns an error without any before-record having
				// been made.
				try
				{
					// The six type tests route to two helpers: ________xxxxxxx_xx_xx_,
					// __x___xxxx_xxx_xx_xxx_x_ and _____xxxx____xx_xx_xx go to
					// _x___x____x_x_x__xx_x_x, while _xxxxxxxx__x_xxx_x____, _xxx_x_xxxx_xx___xx_
					// and _x_xx_x___x_x__x_xx_xxx go to _x__xxxxxxxxx__xx__x_. Any other type
					// calls neither.
					if (attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.________xxxxxxx_xx_xx_ || attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x___xxxx_xxx_xx_xxx_x_)
					{
						__xx___x___x_____xx__._x___x____x_x_x__xx_x_x(context._x_xxxx______________x, attachment, newName);
					}
					else
					{
						if (attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____ || attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._xxx_x_xxxx_xx___xx_)
						{
							__xx___x___x_____xx__._x__xxxxxxxxx__xx__x_(context._x_xxxx______________x, attachment, newName);
						}
						else
						{
							if (attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._____xxxx____xx_xx_xx)
							{
								__xx___x___x_____xx__._x___x____x_x_x__xx_x_x(context._x_xxxx______________x, attachment, newName);
							}
							else
							{
								if (attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._x_xx_x___x_x__x_xx_xxx)
								{
									__xx___x___x_____xx__._x__xxxxxxxxx__xx__x_(context._x_xxxx______________x, attachment, newName);
								}
							}
						}
					}
				}
				catch (System.IO.IOException)
				{
					// Only IOException is mapped to the GetText message here, and other exceptions
					// fall through to the outer catch, which returns ex.Message instead.
					return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new string[]
					{
						__xx_xx_x_x_xx__x___xx__.GetText(_x__x___xxxx__xx___xx_xx("", ""), 0, false)
					});
				}
				context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("", "*¬1[VáÆ=\t"));
				context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_x_x__x__x___x___x_x();
				context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx._____xxxx_xx___x__x_xx(new _xxx_x_xx__xxx____x_xxxx._x_x_xxxxx_x_x_xx_x(attachment.Id));
				// This Update record is taken while Location and Name still hold their old values,
				// and it pairs with the __xx___xx_x_x_x___x_x__x Update call after the save, which
				// sees the new values.
				context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(attachment, ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
				// The old Location is captured before it is overwritten because the loop over the
				// source's attachments uses it as the prefix to match and strip.
				string oldLocation = attachment.Location;
				// The new Location depends on the type: for ________xxxxxxx_xx_xx_ and
				// _xxxxxxxx__x_xxx_x____ it is the bare new name, and for the next two types it is
				// built from the path resolved by __xx____x__x_xx______x__. For
				// _____xxxx____xx_xx_xx and _x_xx_x___x_x__x_xx_xxx it is placed beside the old
				// Location, and any other type keeps its Location.
				if (attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.________xxxxxxx_xx_xx_ || attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____)
				{
					attachment.Location = newName;
				}
				else
				{
					if (attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__x___xxxx_xxx_xx_xxx_x_ || attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._xxx_x_xxxx_xx___xx_)
					{
						if (__xx___x___x_____xx__.______x_xxxx_xxxxxx__x__)
						{
							// This throw happens after the step was opened, and the outer catch
							// logs it and returns its message as an error result.
							throw new Exception(_x__x___xxxx__xx___xx_xx("J~1ql\u0006C[Ob9?$-\u000C\u000E\u001F\u001F¡üà¶ïÁÅÓÔ¥ç¯»ü\u0086\u0092\u0085\u009Drioy<B^EY\\. 15\u0016\u001AP\0\u0017ñä³îÉÍ\u008FÔÑ«©òª\u0094\u0088\u009C\u0090Ò", "´þ\u0089Å"));
						}
						string resolvedPath = __xx____x__x_xx______x__.__x_xxxxxxx__x__xxxxx_xx(context._x_xxxx______________x).__xx_x__xx_____xxxx____(attachment);
						attachment.Location = Path.Combine(Path.GetDirectoryName(resolvedPath), newName);
					}
					else
					{
						if (attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._____xxxx____xx_xx_xx || attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._x_xx_x___x_x__x_xx_xxx)
						{
							// With the old Location "docs/a.txt" and the new name "b.txt" on
							// Windows, Path.Combine yields "docs\b.txt" and the Replace turns it
							// into "docs/b.txt", so stored locations keep forward slashes on every
							// platform.
							attachment.Location = Path.Combine(Path.GetDirectoryName(attachment.Location), newName);
							if (Path.DirectorySeparatorChar == '\\')
							{
								attachment.Location = attachment.Location.Replace('\\', '/');
							}
						}
					}
				}
				// oldName is read just before Name is overwritten and is passed with the new name
				// to the ChangedName record.
				oldName = attachment.Name;
				attachment.Name = newName;
				if (attachment.Type != ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.__xxx__xx__xx_xx__x_xxx_)
				{
					string path;
					// The path recorded for MoveAttachmentToPath and RestoreAttachmentFromPath
					// follows the same flag that decides whether locations are resolved through
					// __xx____x__x_xx______x__ or used as stored.
					if (__xx___x___x_____xx__.______x_xxxx_xxxxxx__x__)
					{
						path = __xx____x__x_xx______x__.__x_xxxxxxx__x__xxxxx_xx(context._x_xxxx______________x).__xx_x__xx_____xxxx____(attachment);
					}
					else
					{
						path = attachment.Location;
					}
					context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(attachment, ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.MoveAttachmentToPath, path);
					context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(attachment, ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.RestoreAttachmentFromPath, path);
				}
				context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(attachment, true, false);
				____xx__x____xxx__xx__x(context, (___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)attachment, ___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.ChangedName, oldName, attachment.Name);
				context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(attachment, ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
				// Only _xxxxxxxx__x_xxx_x____ and _x_xx_x___x_x__x_xx_xxx rewrite other
				// attachments of the same source, which is a different pair of types from the ones
				// that take the bare name as Location.
				if (attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____ || attachment.Type == ___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._x_xx_x___x_x__x_xx_xxx)
				{
					__x_x_x_xx_x__x___xx sourceResult = __xx__x_x_x____xxxx_xx_(context._x_xxxx______________x, attachment.SourceId, attachment.SourceType);
					if (sourceResult._x_x_____xx_____x____)
					{
						throw new Exception(_x__x___xxxx__xx___xx_xx("q_, 6>A\u001C\0V\u001Aáÿ²øÔÓÏÖÔ®¯¿¬¬Æ\u009A\u009C\u0092oo1ykRHYK6 >0~\u0011\u0003S\u000Fñìîâø\u0084ÈÝ×´¦§»¹\u0087Ê\u0090\u008Ctfm}qFDEK", ""));
					}
					// Each match keeps its suffix and gets the new prefix: with oldLocation
					// "img/a", a new Location "img/b" and a child at "img/a/x.png", the child
					// becomes "img/b" + "/x.png" = "img/b/x.png". Each child is saved between its
					// own before-record and after-record.
					foreach (___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x child in sourceResult.Data.Attachments.Where((___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x item) => item.Location.StartsWith(oldLocation)))
					{
						context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(child, ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
						child.Location = attachment.Location + child.Location.Substring(oldLocation.Length);
						context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(child, true, false);
						context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(child, ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
					}
				}
				// _x__xx___xx_x_x_x_x_xx_ is called for the source only when its SourceType is
				// _xxx_x_x___xx________x_, while the two notifications that follow are sent for
				// every rename that gets this far.
				if (attachment.SourceType == ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_._xxx_x_x___xx________x_)
				{
					_x__xx___xx_x_x_x_x_xx_(context, attachment.SourceId, true);
				}
				context._x____x_____xxxx_xxxx__._x__xxxx_x______xxxx_xx(new Guid?(attachment.SourceId), false);
				context._x____x_____xxxx_xxxx__._____x___xxxxxx_xxxx___x(new Guid[]
				{
					attachment.Id
				});
				return __x_x_x_xx_x__x___xx.__x_xx__xx___xx_x__x____(new List<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>
				{
					attachment
				});
			}
			catch (Exception ex)
			{
				// The log call passes the exception as the format argument together with the code
				// 4003, and the bare throw under a debugger keeps the original stack trace.
				_x__x____xxx__x_x_x___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x__x___xxxx__xx___xx_xx("â\u0090Ú", ""), new object[]
				{
					ex
				}), 4003);
				if (System.Diagnostics.Debugger.IsAttached)
				{
					throw;
				}
				return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new string[]
				{
					ex.Message
				});
			}
		}
		/// <summary>
		/// The copy gets a fresh instance built from context._x__xxx_xx_x_x_x__x, with the source's
		/// SourceId, SourceType, DataLength, Type and Position. Both its Name and its Location are
		/// newName, so it does not inherit the source's directory.
		/// </summary>
		private __x_x_x_xx_x__x___xx CopyWithName(_x_x___xx__xx___x_x_xx_ context, ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x source, string newName)
		{
			try
			{
				context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("ûÛØ¬ä\u0082½«§\u0099\u0080\u009A`b|}qRcUV'", ""));
				context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_x_x__x__x___x___x_x();
				___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x copy;
				Guid sourceId = source.SourceId;
				_x_x___xx_xx_xxxxx_xxxx_ sourceType = source.SourceType;
				string name = newName;
				string location = newName;
				long dataLength = source.DataLength;
				// DateTime.Now is local time, so collectedAt carries the machine's time zone
				// rather than UTC.
				DateTime? collectedAt = new DateTime?(DateTime.Now);
				copy = new ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x(context._x__xxx_xx_x_x_x__x, sourceId, sourceType, name, location, dataLength, collectedAt, source.Type, source.Position);
				__xx___x___x_____xx__._x_x__x__xxx__xx__x_xx(context._x_xxxx______________x, copy, source);
				// Each of the two follow-up calls reports through _xxx__x_xxxx__xxxxxx_xx, and a
				// false result is turned into an exception. As a result, the catch below returns
				// an error even if the copy was already added before _x___x___x___x_x_xx_x__
				// failed on the source's id.
				if (!_x__xxxxxx__xx___xxx(context, copy, true, null, true, "")._xxx__x_xxxx__xxxxxx_xx())
				{
					throw new Exception(_x__x___xxxx__xx___xx_xx("\u0005+84:\u0002M\0\u0014¢èäãÿÆÄ\u0093Ü¨¤ª", "\u001A¹\u0011^6-«"));
				}
				if (!_x___x___x___x_x_xx_x__(context, source.Id, true)._xxx__x_xxxx__xxxxxx_xx())
				{
					throw new Exception(_x__x___xxxx__xx___xx_xx("vVW))7z\u0015\u0007O\u0004\u0018éääü\u0080ÁÇÙÙ", "ëè; -(¬F\u0099"));
				}
				return __x_x_x_xx_x__x___xx.__x_xx__xx___xx_x__x____(new List<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>
				{
					copy
				});
			}
			catch (Exception ex)
			{
				// The failure is logged with code 4033 and, when no debugger is attached, returned
				// as ex.Message.
				_x__x____xxx__x_x_x___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x__x___xxxx__xx___xx_xx("\u001BW\u0013", "L1ñð\u001C;Ð2"), new object[]
				{
					ex
				}), 4033);
				if (System.Diagnostics.Debugger.IsAttached)
				{
					throw;
				}
				return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new string[]
				{
					ex.Message
				});
			}
		}
		public __x_x_x_xx_x__x___xx __x_x___x____x___x___x_(_x_x___xx__xx___x_x_xx_ context, Guid attachmentId, double position)
		{
			if (!context._x_xxxx______________x._xx_x_x_xx____x_xx__xx__)
			{
				return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.___x____xxx_x_x_x___xx();
			}
			try
			{
				// The result of the lookup is not checked for null, so an unknown id raises a
				// NullReferenceException, which the catch returns as an error message.
				___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x attachment = context.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(attachmentId);
				// double.ToString uses the current culture, so the old and new position texts
				// passed to the ChangedPosition record may use a comma as the decimal separator.
				string oldPosition = attachment.Position.ToString();
				attachment.Position = position;
				// The new position is saved before the comparison below, so it is kept even when
				// the recording and notification branch is skipped.
				context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(attachment, true, false);
				// Recording and notifications run only when the old position's text differs from
				// the value that _x__x___xxxx__xx___xx_xx returns for these arguments.
				if (!(oldPosition == _x__x___xxxx__xx___xx_xx("6", "ò\u008C\t}\u001F")))
				{
					____xx__x____xxx__xx__x(context, (___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)attachment, ___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.ChangedPosition, oldPosition, attachment.Position.ToString());
					context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("\u007F_\\Ph\u001E1/#\u001D\u0004\u0016\u001DíáöôÕøÀÅÔ°¢½·", "i\u008EÃnØy\u0001"));
					context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_x_x__x__x___x___x_x();
					context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx._____xxxx_xx___x__x_xx(new _xxx_x_xx__xxx____x_xxxx._x_x_xxxxx_x_x_xx_x(attachment.Id));
					context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(attachment, ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
					context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(attachment, ___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
					// Unlike the rename flow, this calls _x__xx___xx_x_x_x_x_xx_ for the source
					// whatever its SourceType. It also sends _x_xxxxxx____x____x_____ with the
					// source id before the same two notifications that the rename flow sends.
					_x__xx___xx_x_x_x_x_xx_(context, attachment.SourceId, true);
					context._x____x_____xxxx_xxxx__._x_xxxxxx____x____x_____(new Guid[]
					{
						attachment.SourceId
					});
					context._x____x_____xxxx_xxxx__._x__xxxx_x______xxxx_xx(new Guid?(attachment.SourceId), false);
					context._x____x_____xxxx_xxxx__._____x___xxxxxx_xxxx___x(new Guid[]
					{
						attachment.Id
					});
				}
				return __x_x_x_xx_x__x___xx.__x_xx__xx___xx_x__x____(new List<___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>
				{
					attachment
				});
			}
			catch (Exception ex)
			{
				// The failure is logged with code 4076, and outside a debugger its message is
				// returned as the error result.
				_x__x____xxx__x_x_x___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x__x___xxxx__xx___xx_xx("\u001C^\u0008", "\u001D¦õ\u00AD,\rû"), new object[]
				{
					ex
				}), 4076);
				if (System.Diagnostics.Debugger.IsAttached)
				{
					throw;
				}
				return __xx_x_xxx_xx__x__xxxx<__x_x_x_xx_x__x___xx>.__xx_x____xx___xx_x__xx_(new string[]
				{
					ex.Message
				});
			}
		}
	}
}
