/*
 * Brain and thought operations for this partial class, most of which forward to the object in
 * __xx_x______x__xx___x_x_ along with __xxx____x_xx___x_xx_xx_ or
 * ___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, then adjust selection or shared state.
 * CreateThoughts has two paths: stripped text that passes _xxxx_x___x_xxx_x__x___ becomes file
 * attachments whose source thoughts are gathered, while any other text is forwarded as is. After
 * creating or pasting, either the first new thought is activated, or new thoughts are selected and
 * the earlier selection put back, then __xx___xx_x_xxx__xxx_x__ is called. DeleteThought runs
 * CheckFileAccess on internal file attachments before forwarding the delete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
	public partial class _xxxx_x__x_xx___x_xx____
	{
		public __x__x__xxxx_xx______x_ CreateBrain(string name)
		{
			// A null or empty name yields an error result with one message and nothing is
			// forwarded.
			if (string.IsNullOrEmpty(name))
			{
				return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new string[]
				{
					___x___xxxxxx_xx_x_xxxx_("Ãúîÿó\u0084ÅÓÔ¥ç«¸¬\u0097\u0093Ð", "«ù×\u0004ÞñÅö§g\u00102\u0099.")
				});
			}
			return this.__xx_x______x__xx___x_x_._x___x__x__xx_x___x__xx_(this.__xxx____x_xx___x_xx_xx_, name);
		}

		public __x__x__xxxx_xx______x_ OpenBrain(Guid brainId)
		{
			__x__x__xxxx_xx______x_ result = this.__xx_x______x__xx___x_x_._x_x_xx___xx___x_xx_xxx(this.__xxx____x_xx___x_xx_xx_, brainId);
			// Both static members receive brainId after the call, whatever the result holds.
			__xx_xxxx_xx___x_x_x_xx._x____xx_x__x__xxx_x___._____x_x_x_x_x_xx_xxx_x_ = brainId;
			__xx_xxxx_xx___x_x_x_xx.___xx_xx_xx__x_x_____xx._x__x__x__x_x__x_xxx = brainId;
			return result;
		}

		public void SelectThought(Guid thoughtId)
		{
			___xxxx_xx_xxx__x__xx_x_.____xxx_x___xx__x__x_x(thoughtId);
		}

		public void Close(bool force)
		{
			// This message, built with ___xx___xxx___x__x_x_x_ and 3051, goes out first, before
			// the static reset and the close call.
			__xxxxxxx___xxx_x__xxx_x.____xx_x_x_______xx_xxx(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("", "÷ID¾"), new object[]
			{
				___xx___xxx___x__x_x_x_
			}), 3051);
			__xx_xxxx_xx___x_x_x_xx.__xx___xx_x_xxx__xxx_x__();
			// force is passed through unchanged, together with this instance.
			this.___xx__xxxxx_____xxxx.__x_x__xx_xxxx_xx_xx_x_(this, force);
			// Skipped when the field is null.
			___xxxx_xx_xxx__x__xx_x_?._x_x__xx__x_x___xx_x____();
			// Raised last, after every other close step.
			___xx__x_x_x__xx__xx__xx(EventArgs.Empty);
		}

		public ____x_x_xxxxx____xx_x_ CreateThoughts(Guid parentId, _x__x__xxxx__x_x_ relation, string text, __x___x_xx__xxx_xx___x_x kind, Guid? typeId, bool firstFlag, bool secondFlag, bool activate)
		{
			____x_x_xxxxx____xx_x_ result = new ____x_x_xxxxx____xx_x_();
			// Each occurrence of the helper's returned string is removed to form path; the text
			// branch still receives the unmodified text.
			string path = text.Replace(___x___xxxxxx_xx_x_xxxx_("Ý", "Y¦\u0094R%6çAºúí"), "");
			// An empty stripped path, or one failing the check, falls through to the plain text
			// branch.
			if (!string.IsNullOrEmpty(path) && _x_xx_____x_xx_x__xxx_x._xxxx_x___x_xxx_x__x___(path, false))
			{
				// The one path is given in both string arrays, with both flags false.
				___x__xx___xxxx___x_xx_x attachmentsResult = __x___x__xxxx__x____xx_x(__xxx_x__xxx_x__xx__xx(_xxx_xxxxxxx___x____xxxx.Files, new string[]
				{
					path
				}), __xx_x__x__xxx____x_xx._x_x_x_xxx_x_x__xxx__x_, false, false, new string[]
				{
					path
				});
				if (attachmentsResult.__x__xx_x_xxx___xx____xx())
				{
					// On failure only the errors are copied; Thoughts is not assigned here.
					result.Errors.AddRange(attachmentsResult.Errors);
				}
				else
				{
					List<__x_____x_x__xx_x___> list = new List<__x_____x_x__xx_x___>();
					foreach (_xx____xxx_x___x______x attachment in attachmentsResult.Data.Attachments)
					{
						// Attachments whose source has no thought are skipped, so the list can be
						// shorter than the attachments.
						__x_____x_x__xx_x___ thought = _xxxxx_x_x_x______xx__(attachment.SourceId).Thought;
						if (thought != null)
						{
							if (typeId.HasValue)
							{
								thought.TypeId = typeId;
								// With a typeId each thought gets it and is linked under it as
								// Child; without one the thought is left as returned.
								_xxx__xxxxxxxxx__xx___(typeId.Value, thought.Id, _x__x__xxxx__x_x_.Child);
							}
							list.Add(thought);
						}
					}
					result.Thoughts = new List<__x_____x_x__xx_x___>();
					result.Thoughts.AddRange(list);
				}
			}
			else
			{
				// parentId is wrapped as a nullable and the original text, not path, is sent.
				result = this.__xx_x______x__xx___x_x_._x__x__xxx_x_xxx_xx_x_x(this.___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, text, relation, kind, new Guid?(parentId), typeId, firstFlag, secondFlag);
			}
			if (!result.__x__xx_x_xxx___xx____xx())
			{
				if (activate)
				{
					// Only the first thought is activated; First needs at least one thought in the
					// list.
					_xx_______xx___xxxxxx_x_(result.Thoughts.First<__x_____x_x__xx_x___>().Id, true, null);
				}
				else
				{
					// Captured before the loop, because selecting each new thought replaces the
					// current value.
					Guid? previous = this.__xxx____x__x_xx____x.__xx_x_x_______x___xxxx();
					foreach (__x_____x_x__xx_x___ thought in result.Thoughts)
					{
						__xx_xxxx_xx___x_x_x_xx.___x__xx_x_xx___xxxx_xx_.____xxx_x______x__xxx_(thought.Id);
						this.__xxx____x__x_xx____x.____xxx_x______x__xxx_(thought.Id);
						this._xx__xx_x__x_xxxx_x___._x__xx_xx_____xx_xx__x(thought.Id);
					}
					// Example: current A, new B and C gives calls for B, C, then A, so A ends as
					// current again.
					if (previous != null)
					{
						this.__xxx____x__x_xx____x.____xxx_x______x__xxx_(previous.Value);
						this._xx__xx_x__x_xxxx_x___._x__xx_xx_____xx_xx__x(previous.Value);
					}
					__xx_xxxx_xx___x_x_x_xx.__xx___xx_x_xxx__xxx_x__();
				}
			}
			return result;
		}

		public ____x_x_xxxxx____xx_x_ PasteThoughts(List<Guid> thoughtIds, Guid targetId, Dictionary<Guid, Guid> idMap, bool activate)
		{
			// Each id the forwarding call asks about is resolved through _x_xxxxx_x___xxx___xx_x_.
			____x_x_xxxxx____xx_x_ result = this.__xx_x______x__xx___x_x_._xx_xxxx_x___xx_x__xxxx_(this.__xxx____x_xx___x_xx_xx_, thoughtIds, targetId, idMap, (Guid thoughtId) => _x_xxxxx_x___xxx___xx_x_(thoughtId));
			if (result._x__xxxx___x_xxx__xxx__())
			{
				__x_____x_x__xx_x___ first = result.Thoughts[0];
				// A set ForgottenDateTime forces activation even when activate is false.
				if (activate || this._____x_x__x__x_x_xx___x_.ForgottenDateTime.HasValue)
				{
					_xx_______xx___xxxxxx_x_(first.Id, true, null);
				}
				else
				{
					Guid? previous = this.__xxx____x__x_xx____x.__xx_x_x_______x___xxxx();
					// Unlike CreateThoughts, only the first pasted thought is selected, and the
					// earlier one is restored only on __xxx____x__x_xx____x.
					__xx_xxxx_xx___x_x_x_xx.___x__xx_x_xx___xxxx_xx_.____xxx_x______x__xxx_(first.Id);
					this.__xxx____x__x_xx____x.____xxx_x______x__xxx_(first.Id);
					if (previous != null)
					{
						this.__xxx____x__x_xx____x.____xxx_x______x__xxx_(previous.Value);
					}
					__xx_xxxx_xx___x_x_x_xx.__xx___xx_x_xxx__xxx_x__();
				}
				// Runs in both branches, but only when the paste succeeded.
				___xxxx_xx_xxx__x__xx_x_.__x__x___x__x_xx();
			}
			return result;
		}

		public __x__x__xxxx_xx______x_ ForgetThoughts(List<Guid> thoughtIds)
		{
			// The forwarded result is not inspected; the method always returns a result built from
			// a null Hashtable.
			this.__xx_x______x__xx___x_x_.___x_x_xxxx__x__x__x_(this.___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtIds);
			_x_____xx_xxxx_xx_x____();
			return __x__x__xxxx_xx______x_._x__x_x_x_x______x_x__xx((Hashtable)null);
		}

		/// <summary>
		/// Reports the access status of an existing file or directory, and optionally shows a
		/// message naming it; a path that is neither stays Ok and is never checked.
		/// </summary>
		private _xx_x__x_xxxx_x_x___x_xx CheckFileAccess(string path, bool showDetails, bool notify = true)
		{
			_xx_x__x_xxxx_x_x___x_xx status = _xx_x__x_xxxx_x_x___x_xx.Ok;
			string redirectPath = "";
			if (File.Exists(path))
			{
				status = WelreLio.____x___xxxxx_x_xx_xxxx.___x___x____xxx____xx_xx._x___x___x___xx___xx_x_(path);
			}
			else if (Directory.Exists(path))
			{
				status = WelreLio.____x___xxxxx_x_xx_xxxx.___x___x____xxx____xx_xx._x_x_x_xxx______xxx____(path, ref redirectPath);
			}
			// With notify false no message is shown and only the status is returned.
			if (status != _xx_x__x_xxxx_x_x___x_xx.Ok & notify)
			{
				// redirectPath is only filled by the directory check through ref; when set, its
				// file name is shown instead.
				path = (string.IsNullOrEmpty(redirectPath) ? path : redirectPath);
				string fileName = Path.GetFileName(path);
				// showDetails picks one of two sets of texts, each with a Locked, an AccessDenied
				// and a fallback case.
				if (showDetails)
				{
					if (status == _xx_x__x_xxxx_x_x___x_xx.Locked)
					{
						// Each message pairs a text fetched with 1 and a format text fetched with
						// 0, into which the file name is put.
						this.___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("<\u001D\u000Cõìóþ\u008CèÄÃß¦¤¾¿\u008F\u009CÁ»\u0092siUsMMfXr1?\u0010+\u0001\u000E\0", "UewúVÉ<ô/Ð'-Ý!i<á\b/\\Io"), 1, false), string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_(@"ÚûÖßÒÝ¤æ\u008e¢©\u0085\u0088\u009a\u0094df{8PK]W]", @"\u0012ÜÏæ3Ì "), 0, false), fileName));
					}
					else if (status == _xx_x__x_xxxx_x_x___x_xx.AccessDenied)
					{
						this.___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("ÚûÖßÒÝ¤æ\u008E¢©\u0085\u0088\u009A\u0094df{8PK]W\u007F)++\u001C2,\u001F\u0005:\rçäú", "Ñ.\u0012\u0085ûÃ©htUK¼ø"), 1, false), string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("YNF[SS0\u001D;<\u0017I<\u0010\u001DçÅÿôæàÄØÞ", "Çë\u001BKZ\u0084\u00A0"), 0, false), fileName));
					}
					else
					{
						this.___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_(@"=?~üæèÿðÑù¡£¢¼ÊÊÐª°¬¨tmµt", "x|nîvþmYc½©"), 1, false), string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("íÚÒ·¯¿¬\u0089\u008F\u0088\u0083ÕVdzvpQCrR.,\u0003#?\u0011\t", "9\u008FÐ\u0015"), 0, false), fileName));
					}
				}
				else if (status == _xx_x__x_xxxx_x_x___x_xx.Locked)
				{
					this.___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_(">ëåæüÎÓøÜÙ´ä\u0095½³\u0083\u0099\u0091", "_|ÔÌ!®Ø"), 1, false), string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("àÅßÌÚ¨¹\u0082²\u0087\u009EÞ±\u0097jhXtABUS", "o´\u000Cs\\ÓÅÇÂ¾\u0084"), 0, false), fileName));
				}
				else if (status == _xx_x__x_xxxx_x_x___x_xx.AccessDenied)
				{
					this.___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("èÝ×´¢\u00A0¡\u008A\u008A\u008F\u0086ÖDbbphF", "p\u009DFW"), 1, false), string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_(@"èÝ×´¢\u00a0¡\u008a\u008a\u008f\u0086ÖDbbphFãç´ä¶÷R7<&", "x#\u001A\u001F1í«ò"), 0, false), fileName));
				}
				else
				{
					this.___xx_xx_xxxxxxxx_x_____._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_("?ìäåýñÒûÝÞµç\u0094²²\u0080\u0098\u0096", "âe1\u0003Ì\u001A~"), 1, false), string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(___x___xxxxxx_xx_x_xxxx_(@"mqnvx~âä¹¼½¿Á³¥´´±7968Ë®°÷¾¤¯", "\u008FÌF\u0010j´;ª"), 0, false), fileName));
				}
			}
			return status;
		}

		public __x__x__xxxx_xx______x_ DeleteThought(Guid thoughtId)
		{
			// The using scope disposes the returned object on every exit, early error returns
			// included.
			using (this._xx_x_xx_x__xxxx_xx_____.__xxxx_xxx__x_xxx__xx_xx(null))
			{
				// All attachments of the thought are fetched; a failed fetch returns an error
				// result with a null message list.
				___x__xx___xxxx___x_xx_x attachmentsResult = this.__xx_x______x__xx___x_x_.__xxx____x__xx_xx___xx(this.___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.All);
				if (attachmentsResult.__x__xx_x_xxx___xx____xx())
				{
					return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
				}
				// The filter keeps the four file and directory types, and the next test then drops
				// the external ones.
				foreach (_xx____xxx_x___x______x attachment in attachmentsResult.Data.Attachments.Where((_xx____xxx_x___x______x item) => item.Type == ___xx___xx_xxxx__x____x.InternalFile || item.Type == ___xx___xx_xxxx__x____x.ExternalFile || item.Type == ___xx___xx_xxxx__x____x.InternalDirectory || item.Type == ___xx___xx_xxxx__x____x.ExternalDirectory).ToList<_xx____xxx_x___x______x>())
				{
					if (attachment.Type == ___xx___xx_xxxx__x____x.InternalFile || attachment.Type == ___xx___xx_xxxx__x____x.InternalDirectory)
					{
						string path = __xx_xxxx_xx___x_x_x_xx.________xx____xx_x___x__._x____x_x_xxx_x______x__(attachment);
						// A directory path does not pass File.Exists, and missing files are
						// skipped, so only existing files reach the check.
						if (File.Exists(path))
						{
							FileInfo fileInfo = new FileInfo(path);
							// The read-only flag is cleared before the check and stays cleared if
							// the check fails.
							fileInfo.IsReadOnly = false;
							// Any status other than Ok aborts the whole delete, leaving every
							// attachment in place.
							if (this.CheckFileAccess(path, false, true) != _xx_x__x_xxxx_x_x___x_xx.Ok)
							{
								return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
							}
						}
					}
				}
				// The id is sent as a one-element list.
				return this.__xx_x______x__xx___x_x_._x__xx____xxxxx_x_x_(this.___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, new List<Guid>
				{
					thoughtId
				});
			}
		}
	}
}
