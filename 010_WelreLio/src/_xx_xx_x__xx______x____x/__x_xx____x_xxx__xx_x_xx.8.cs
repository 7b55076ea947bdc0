/*
 * Implements the public operations on thoughts: renaming, setting the home thought, activating,
 * closing, adding, pasting, forgetting and deleting. Most work is passed to the store object
 * `_xxxx_xx___x_xxxx___x___`, together with one of two shared fields. Afterwards the result is
 * pushed to several collaborator objects. Adding and pasting follow the same pattern: record the
 * value returned by `_xxxxxxxx__x___x_x__xxx_`, pass each new id to the collaborators, pass the
 * recorded id again, then call `_xx__xxx_x__xx_x____xx__`. Deleting first checks file access for
 * attached files and stops at the first file that is not available.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
namespace WelreLio._xx_xx_x__xx______x____x
{
	public partial class __x_xx____x_xxx__xx_x_xx
	{
		public LogicBasicResponse Rename(string name)
		{
			// A null or empty name returns an error response at once, without calling the store.
			if (string.IsNullOrEmpty(name))
			{
				return LogicResponse<LogicBasicResponse>.CreateErrorResponse(new string[] { ___x__xx_x_x_x_x___x___x("*\u001D\u0017\u0014ê«üøÍÂ\u008EÐÑ³¾¨ù", "½d\u0094±\u00AD5") });
			}
			return _xxxx_xx___x_xxxx___x___._xxx_xx____xx____x_xx(____x_xxxx_____xxx_xxxx_, name);
		}
		public LogicBasicResponse SetHomeThought(Guid thoughtId)
		{
			// The two properties below receive thoughtId even when the store's response reports an
			// error. The caller still gets that response.
			LogicBasicResponse result = _xxxx_xx___x_xxxx___x___._xx___x_xxx_xxx_xxx_x___(____x_xxxx_____xxx_xxxx_, thoughtId);
			_xx_x____xx__x__x___x___._xxxxxx_xxxxx_x_xxxxx_x.__xxx___x__x_x_xx_x____ = thoughtId;
			_xx_x____xx__x__x___x___._xx__x_xxxxxxx_xxxx___xx.__x___xx__x_xx___x____x = thoughtId;
			return result;
		}
		public void ActivateThought(Guid thoughtId)
		{
			__x_x__x_x_xxx_x_x_xx_x_.__x____xxxx_x_x_x__xx_x_(thoughtId);
		}
		public void Close(bool isShutdown)
		{
			// Steps run in a fixed order. First, a string formatted with the
			// `___x___xxxx_xx__x___xx_` field is passed on together with the constant 3071. Then
			// the collaborators are notified, and only then is the event raised. The call through
			// `?.` is skipped when that field is null.
			____xxxxx_x_xx_xxxxxxx_._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x__xx_x_x_x_x___x___x("r@\\R*>893\u000F\u0017\u001D\u0015å©ÒåÿÌÂðÕ¯¼ª®©ÄÃ\u0089É|!", "x^\u008BÄÄ1/'+\u000C"), new object[] { ___x___xxxx_xx__x___xx_ }), 3071);
			_xx_x____xx__x__x___x___._xx__xxx_x__xx_x____xx__();
			_xxxx_xx_x_xx_____xxxx_x._xxx_x___xxx__xxx_xxxxx(this, isShutdown);
			__x_x__x_x_xxx_x_x_xx_x_?.__xxxxx_x___xx__x__xxx_();
			____x_____xxx__xx____xx(EventArgs.Empty);
		}
		public __x_xx__xx_xxx____x___ AddThoughts(Guid sourceId, _x___x_x__x__xxxx_x_xxx_ relation, string names, _xxx_xxxxxx_x__xx_x_x_x processor, Guid? typeId, bool firstOption, bool secondOption, bool activateFirst)
		{
			__x_xx__xx_xxx____x___ result = new __x_xx__xx_xxx____x___();
			// Every occurrence of the decoded string is removed before the check. The fallback
			// branch still receives the unmodified names.
			string text = names.Replace(___x__xx_x_x_x_x___x___x("\u0004", ""), "");
			// Input that is non-empty after cleaning and passes the static check is handled as one
			// item and attached. Anything else goes to the store's bulk creation.
			if (!string.IsNullOrEmpty(text) && WelreLio.___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x_xx___x_xxx___x__x_x(text, false))
			{
				__xx_xxxxx_x___x_xx__x__ attachResult = _x_____x_x_xx_xxxx_xx(___x__x_x__x__xxxx_xx_x(_x__xx__x__x_x___xx_x___.Default, new string[] { text }), ____x___xx__xxx_x__xxx.___x_xx__xxxxx_xx_xxx_xx, false, false, new string[] { text });
				if (attachResult.HasAnyErrors())
				{
					// On error, only the errors are copied. Thoughts stays unassigned, and the
					// activation step below is skipped because the result now has errors.
					result.Errors.AddRange(attachResult.Errors);
				}
				else
				{
					List<__xx_xxxxxxxxx_xxxx_xxxx> list = new List<__xx_xxxxxxxxx_xxxx_xxxx>();
					foreach (_x__xx_x_x_x_xxx_x______ attachment in attachResult.Data.Attachments)
					{
						// An attachment whose SourceId resolves to a null thought is left out of
						// the result.
						__xx_xxxxxxxxx_xxxx_xxxx thought = _x______x__xx__x_x_xxxxx(attachment.SourceId).Thought;
						if (thought != null)
						{
							if (typeId.HasValue)
							{
								thought.TypeId = typeId;
								// The type is set on the thought and also linked to it with a
								// Child relation.
								__xx_x_x___x___x_xxxxx_(typeId.Value, thought.Id, _x___x_x__x__xxxx_x_xxx_.Child);
							}
							// The parent is the id of `_xxx_xx_x__x___xx_x__xx_` when present,
							// otherwise the fallback id.
							Guid parentId = __x_x__x_x_xxx_x_x_xx_x_._xxx_xx_x__x___xx_x__xx_?.Id ?? __x_x__x_x_xxx_x_x_xx_x_.__xxxx___x_xxx_x_x_xxxx;
							if (parentId != sourceId)
							{
								__xx____x____x__x__xx___(thought.Id, sourceId);
							}
							if (relation != _x___x_x__x__xxxx_x_xxx_.None)
							{
								// A Child link to a source that is already the parent is skipped.
								// Example: with relation Child and sourceId equal to parentId, no
								// link is made. With relation Jump, or with Child and a different
								// sourceId, the link is made.
								if (relation != _x___x_x__x__xxxx_x_xxx_.Child || parentId != sourceId)
								{
									__xx_x_x___x___x_xxxxx_(sourceId, thought.Id, relation);
								}
							}
							list.Add(thought);
						}
					}
					result.Thoughts = new List<__xx_xxxxxxxxx_xxxx_xxxx>();
					result.Thoughts.AddRange(list);
				}
			}
			else
			{
				result = _xxxx_xx___x_xxxx___x___._xx____xxxxx_x____xxx_(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, names, relation, processor, sourceId, typeId, firstOption, secondOption);
			}
			if (!result.HasAnyErrors())
			{
				// Enumerable.First throws on an empty Thoughts list, so this path expects at least
				// one thought.
				if (activateFirst)
				{
					_x______xxx__xxxx______x(result.Thoughts.First<__xx_xxxxxxxxx_xxxx_xxxx>().Id, true, null);
				}
				else
				{
					// The previous value is captured before the loop, because the loop calls
					// `_x_xxx__xxx_x__x_x__x_x` on the same object for every new thought.
					Guid? previousId = _x_xx_x___xxxx_x_xx_x__._xxxxxxxx__x___x_x__xxx_();
					foreach (__xx_xxxxxxxxx_xxxx_xxxx thought in result.Thoughts)
					{
						_xx_x____xx__x__x___x___.______x___x__xx_xxxxxxxx._x_xxx__xxx_x__x_x__x_x(thought.Id);
						_x_xx_x___xxxx_x_xx_x__._x_xxx__xxx_x__x_x__x_x(thought.Id);
						_xx_x_x__xxxx_x__xx__x_x._____xx___x_x___x___x_xx(thought.Id);
					}
					// When a previous value exists, it is passed again after the loop. That makes
					// it the last id those two collaborators receive.
					if (previousId.HasValue)
					{
						_x_xx_x___xxxx_x_xx_x__._x_xxx__xxx_x__x_x__x_x(previousId.Value);
						_xx_x_x__xxxx_x__xx__x_x._____xx___x_x___x___x_xx(previousId.Value);
					}
					_xx_x____xx__x__x___x___._xx__xxx_x__xx_x____xx__();
				}
			}
			return result;
		}
		public __x_xx__xx_xxx____x___ PasteThoughts(List<Guid> thoughtIds, Guid targetId, Dictionary<Guid, Guid> idMap, bool activate)
		{
			// The lambda forwards each id to `___xx__x___xxxx_____xx_` while the store performs
			// the paste with the id map.
			__x_xx__xx_xxx____x___ result = _xxxx_xx___x_xxxx___x___.__xxxx_x_x___xxx_x___x(____x_xxxx_____xxx_xxxx_, thoughtIds, targetId, idMap, (Guid id) => ___xx__x___xxxx_____xx_(id));
			if (result.Succeeded())
			{
				__xx_xxxxxxxxx_xxxx_xxxx thought = result.Thoughts[0];
				// Activation is forced when ForgottenDateTime has a value, even if activate is
				// false.
				if (activate || __xxxx___xx_xxx____x__x.ForgottenDateTime.HasValue)
				{
					_x______xxx__xxxx______x(thought.Id, true, null);
				}
				else
				{
					// Same ordering as in AddThoughts, but only for the first pasted thought. The
					// `_xx_x_x__xxxx_x__xx__x_x` collaborator is not called here.
					Guid? previousId = _x_xx_x___xxxx_x_xx_x__._xxxxxxxx__x___x_x__xxx_();
					_xx_x____xx__x__x___x___.______x___x__xx_xxxxxxxx._x_xxx__xxx_x__x_x__x_x(thought.Id);
					_x_xx_x___xxxx_x_xx_x__._x_xxx__xxx_x__x_x__x_x(thought.Id);
					if (previousId.HasValue)
					{
						_x_xx_x___xxxx_x_xx_x__._x_xxx__xxx_x__x_x__x_x(previousId.Value);
					}
					_xx_x____xx__x__x___x___._xx__xxx_x__xx_x____xx__();
				}
				// Unlike in Close, this call is not null-conditional.
				__x_x__x_x_xxx_x_x_xx_x_._x_x_x___x__x__x__xx_xx();
			}
			return result;
		}
		public LogicBasicResponse ForgetThoughts(List<Guid> thoughtIds)
		{
			// The store's response is discarded, so this method returns success with null data
			// every time.
			_xxxx_xx___x_xxxx___x___._xx_________x_x_x_xx_(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, thoughtIds);
			__xx_x_x___x__xxxx___xx();
			return LogicBasicResponse.CreateSuccessWithData((Hashtable)null);
		}
		private ___x____xxxxx_xx___xxxx_ CheckFileAccess(string path, bool isDelete, bool showMessage = true)
		{
			// A path that is neither an existing file nor an existing directory counts as
			// Available.
			___x____xxxxx_xx___xxxx_ status = ___x____xxxxx_xx___xxxx_.Available;
			string text = "";
			if (File.Exists(path))
			{
				status = _x_xxx___xxx___x_x_xx_x_._xxxx_x_xx____x__xxxxxx_(path);
			}
			else if (Directory.Exists(path))
			{
				// The directory check can fill text with another path. When it does, that path is
				// the one named in the message.
				status = _x_xxx___xxx___x_x_xx_x_.__xx____xxxxx____x_x__x(path, ref text);
			}
			// Using `&` evaluates both operands. When showMessage is false, no message is shown,
			// but the status is still returned.
			if (status != ___x____xxxxx_xx___xxxx_.Available & showMessage)
			{
				path = (string.IsNullOrEmpty(text) ? path : text);
				string fileName = Path.GetFileName(path);
				// The message depends on isDelete and on the status: InUse, ReadOnly, or any other
				// non-available state. Each message is formatted with only the file name.
				if (isDelete)
				{
					if (status == ___x____xxxxx_xx___xxxx_.InUse)
					{
						_x_xx_x___x_x_xx_x_x_x.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("\"\u0013\u000E÷êõü\u008EæÚÁÝ\u00A0¢¼½±\u0092Ã¹\u0094uoWqsCdZt7=\u0012%?\u000C\u0002", "G\u00823rô©Ùæ\t\u0001=«\u0004"), 1, false), string.Format(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("Gd|mEIZcU&=\u007F\u001E6\n\u00088\u0014áâõó", ""), 0, false), fileName));
					}
					else if (status == ___x____xxxxx_xx___xxxx_.ReadOnly)
					{
						_x_xx_x___x_x_xx_x_x_x.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("\u0085ª¥®\u0085\u008C\u0097×@|{w~LFWW4i\u0003:*\u0006,\u0018\u0014\u001AÏãÛîÖëÂÖ×«", "p+åG\u008FÒ\u001A2"), 1, false), string.Format(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("", "!h\u0091³R"), 0, false), fileName));
					}
					else
					{
						_x_xx_x___x_x_xx_x_x_x.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("\u00016)\u0012\t\u0008\u0013SÅÿæøÃÏÃÐÒ·ä\u009C·©\u0083«\u009D\u0097fC\u007FWjRoFZ+'", "·÷&vòÇc!/ÜbQ+2Ù"), 1, false), string.Format(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("Íúò×ÏßÌé¯¨£õ·\u0087\u009B\u0099\u0091qcRrNLcC_1)", ""), 0, false), fileName));
					}
				}
				else if (status == ___x____xxxxx_xx___xxxx_.InUse)
				{
					_x_xx_x___x_x_xx_x_x_x.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("ø\u00AD§¤²°\u0091º\u009A\u009Fu'Trr@XV", "Äzy\u0003¹´>ì"), 1, false), string.Format(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("", "Ã&è\u0097¹¦½\u000B"), 0, false), fileName));
				}
				else if (status == ___x____xxxxx_xx___xxxx_.ReadOnly)
				{
					_x_xx_x___x_x_xx_x_x_x.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("\u00116\u000E\u0013\u000B\u001B\u0008Õãôï±âÈØÞ¶¬", "QéKË};Ç"), 1, false), string.Format(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("", ""), 0, false), fileName));
				}
				else
				{
					_x_xx_x___x_x_xx_x_x_x.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("`E_LZ(9\u00022\u0007\u001E^3\u001Bééçÿ", ""), 1, false), string.Format(_x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("", ">ZXbX8u\u00A0ë+D\u00A0"), 0, false), fileName));
				}
			}
			return status;
		}
		public LogicBasicResponse DeleteThought(Guid thoughtId)
		{
			// The using block disposes the scope on every return path below, including the early
			// error returns.
			using (_x__xxx_____x_xxx__xx__x._xx___x_x__xxx_xx_x__(null))
			{
				// The thought is loaded with its attachments so that file-backed ones can be
				// checked before deletion.
				__xx_xxxxx_x___x_xx__x__ loaded = _xxxx_xx___x_xxxx___x___.__x__x__xxxx___xxxxxxx__(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, thoughtId, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.IncludeAttachments);
				if (loaded.HasAnyErrors())
				{
					// A load failure returns an error with a null message list.
					return LogicResponse<LogicBasicResponse>.CreateErrorResponse((List<string>)null);
				}
				IEnumerable<_x__xx_x_x_x_xxx_x______> fileAttachments = loaded.Data.Attachments.Where((_x__xx_x_x_x_xxx_x______ candidate) => candidate.Type == _x_xx__x___x_x_x_x____x_.InternalFile || candidate.Type == _x_xx__x___x_x_x_x____x_.ExternalUrl || candidate.Type == _x_xx__x___x_x_x_x____x_.InternalFolder || candidate.Type == _x_xx__x___x_x_x_x____x_.ExternalFile);
				// ToList materialises the filtered attachments once before the loop.
				foreach (_x__xx_x_x_x_xxx_x______ attachment in fileAttachments.ToList<_x__xx_x_x_x_xxx_x______>())
				{
					if (attachment.Type == _x_xx__x___x_x_x_x____x_.InternalFile || attachment.Type == _x_xx__x___x_x_x_x____x_.InternalFolder)
					{
						string path = _xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_.__xx_xxxxx__xxxx________(attachment);
						// File.Exists returns false for a directory, so only internal paths that
						// are files reach the access check.
						if (File.Exists(path))
						{
							// The read-only attribute is cleared before the check, even if the
							// check then fails and deletion is abandoned.
							new FileInfo(path).IsReadOnly = false;
							if (CheckFileAccess(path, false, true) != ___x____xxxxx_xx___xxxx_.Available)
							{
								return LogicResponse<LogicBasicResponse>.CreateErrorResponse((List<string>)null);
							}
						}
					}
				}
				// Deletion runs only after every internal file has passed the check. The single id
				// is wrapped in a one-element list for the store.
				return _xxxx_xx___x_xxxx___x___._x_x___x_x__x__xx_xx_xx_(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, new List<Guid> { thoughtId });
			}
		}
	}
}
