/*
 * Part of an editor control that is both a VBox and an IIxlerioNotesEditor. It turns a thought
 * object into text, using _xx__x_xx__xx_x__x__x__ for the identifier and _x__xxx_xxx___x___x___xx
 * for the plain wrapped form, and passes that text to
 * ____x__x_xxxx______x_xxx.__x__x_xxx___x_xx___x_xx. Nested relay classes hold an editor
 * reference, so their handlers can be attached to events and then re-raise them or write state
 * back on that editor. LinkTargetResolver picks a string for a named target from one of several
 * sources on its item. Static fields hold a logger, two regexes compiled once at type
 * initialisation, and two dictionaries shared by every instance.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xwt;
using Ixlerio.__x_x__x__x_____xx_____;
using Ixlerio.____x_xx____xxxxxx___x;
using WelreLio.___x___________xx_x_xx;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public partial class _x_xx_xx____x_xxx_xx_xxx : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Passes a text form of the thought to ____x__x_xxxx______x_xxx. It uses the plain wrapped
		/// form unless a prefix is available and the flag argument is false. In that case the
		/// prefix is spliced between fixed pieces ahead of the thought's identifier.
		/// </summary>
		public void _x_xxxxx__x__xxxx__x__x_(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ _xxx____x_xxx_x_xxxx_xx, bool ______x__x_x_____x_____)
		{
			// A null thought is ignored and nothing is passed on.
			if (_xxx____x_xxx_x_xxxx_xx == null)
			{
				return;
			}
			string prefix = "";
			// The prefix is computed only when the flag on _x_x_xx__x_x_x_xxxx____ is set;
			// otherwise it stays empty, which forces the plain branch below.
			if (this.____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.______xx___x_x___x_x__x)
			{
				prefix = this._x_x__xx__xxxxxxx_xx_xx._xxxxx_xxxxx_xx___xx_xx_(this.____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___, this.____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_, false);
			}
			bool handled;
			// A true flag argument takes the plain form even when a prefix exists. The handled
			// result is discarded on both paths.
			if (string.IsNullOrEmpty(prefix) || ______x__x_x_____x_____)
			{
				this.____x__x_xxxx______x_xxx.__x__x_xxx___x_xx___x_xx(this._x__xxx_xxx___x___x___xx(_xxx____x_xxx_x_xxxx_xx), out handled, false);
				return;
			}
			this.____x__x_xxxx______x_xxx.__x__x_xxx___x_xx___x_xx(____xx_xx_______x__xxx("~", "r`/#4%,s¬B?ØmÊ¹") + prefix + ____xx_xx_______x__xxx("¦+", "iYiÏH") + this._xx__x_xx__xx_x__x__x__(_xxx____x_xxx_x_xxxx_xx) + ____xx_xx_______x__xxx("\u008B", "N\u0014BýÂ%\u001BJ%\u0083"), out handled, false);
		}

		public string _x__xxx_xxx___x___x___xx(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ _x_x_xxx___x_xx_xxx___xx)
		{
			// Builds fixed text, then the member __x_xx__x____xx_xxx__x_ after conversion by
			// __xxx__xx___x_x_x___x__ with true, then fixed text, the identifier and closing text.
			return ____xx_xx_______x__xxx("Í", "") + Ixlerio.____x_xx____xxxxxx___x.__x_x_x___x__xxx_xx_x_x_.__xxx__xx___x_x_x___x__(_x_x_xxx___x_xx_xxx___xx.__x_xx__x____xx_xxx__x_, true) + ____xx_xx_______x__xxx("¹Ã", "") + this._xx__x_xx__xx_x__x__x__(_x_x_xxx___x_xx_xxx___xx) + ____xx_xx_______x__xxx("Ý", "");
		}

		public string _x_x____x_xx_x_x_x_(long __x_xx_xxx__xx__x_x_x_x_)
		{
			// Resolves an INativeClientUtilities instance through a generic lookup on every call
			// and delegates the conversion of the number to it.
			return _xxxxxxxx_xx__x___xx_x__.___xxx_____x_x___x_xxxxx.__xxx_xx_xx_x_xxxxx__xxx<INativeClientUtilities>().__xxx____xx_xxx_x_x___xx(__x_xx_xxx__xx__x_x_x_x_);
		}

		private string _xx__x_xx__xx_x__x__x__(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thought)
		{
			string result;
			// A thought whose BrainId matches the current one gets its identifier with null and
			// false. Any other thought gets a value derived from the same object and true, so the
			// identifier can show where the thought comes from.
			if (thought.BrainId == this._________xx__x__x_x__xx_.__x__xxx__xx_x_xx____)
			{
				result = this._________xx__x__x_x__xx_._______xx_xxxxx____x_xx(thought, null, false);
			}
			else
			{
				result = this._________xx__x__x_x__xx_._______xx_xxxxx____x_xx(thought, _x__x___xxxxxx__x_xxxxxx._xxx_x_x__x___xx__xx_xx(this._________xx__x__x_x__xx_), true);
			}
			return result;
		}

		private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger _x___x_xx_xxxxxx___xxx__ = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(____xx_xx_______x__xxx("2\u0005\u00119ðèùù°áÉÀÑµ§¿ø\u0096\u0081\u0091\u0093·n|jeX@BFV2", "×\u008B»GÕ\u0098M]yvçt½Bè"));
		/// <summary>
		/// Mutable static flag, shared by all editors and starting false.
		/// </summary>
		private static bool __x____x_xx__xxx_xx_____ = false;
		private static readonly string _xxxxx__xx__x__xxx______ = ____xx_xx_______x__xxx("¿ÅÙ\u00AD[7#,A\u0008\u0003m\u0017\u0017\u0004\u0016dv[4[^\"ª¤Èª\u008C\u0091î\u009Bû¥æ´\u0084\u009Bß\u0093Ø§4&+X\raO\u0018Z\u001E1e%r=]YBÃ¤Öö³ÃñÈ\u008E¼å\u0094æðÝªß¿`%iKf\u0010V\u001Fbpjw\u0014q%\u000B\\\u001E\"ý¼¦æ\u008Bõ\u009F\u0099Ú¤¸²\u0086Î\u0085\u008BÛ\u0094hmt\u007FRt\0\u001Eftfk\u0018M!\u000FX\u001AÞñ©å²ý\u009D\u0099\u0082\u0083ä\u0096¶ó\u0083±\u0088Î\u007F$K'3\u001Cm\u001E| e)\u000B&P\u0016_\"°ª·Ô±åË\u009CÞâ½ù©ö¹ÙÝÎ¿+Ku6DtK\u0006\u000C8e\u000FtI\u0018\u0001\u0011\u0001óîðéÜÍÞÒÀ°¼¶¤¸\u008F\u008BÝ", "§[-³\u000BZt\u0016");
		/// <summary>
		/// The pattern string is produced once when the type is initialised, and
		/// RegexOptions.Compiled builds the matcher a single time for all instances.
		/// </summary>
		private static readonly Regex __xxxx_xx__x______xx_ = new Regex(_xxxxx__xx__x__xxx______, RegexOptions.Compiled);
		/// <summary>
		/// Static cache keyed by a Guid and an int pair, holding a DateTime with an int. Static, so
		/// entries outlive any single editor.
		/// </summary>
		private static Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>> ____x_x_x_x___x_xxx_x_x = new Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>>();
		private static readonly string _x_xxxxx__x_xxxxx__x = ____xx_xx_______x__xxx("Û¦#UKL@yqn\u0010\u001D\u0015\u0013~\u0001J\u000F\u0013\ráÛ¡øø\u008EÃÜÙØ£¾ýó¹ÙÝÎ\u009F+kU6dtK\u000FCh\u0017cwX\tB\u0010<©ÍÏâ\u0094Ú\u0083î\u008Cîó°õ¹§À²¦x>l5D\u0016\0\rZo/\u0011z\u00188\u0017G\u0007¬Ó¿»¤Å\u0086Ôøí\u0081\u0093®íÑ\u0097\u00ADÖ[7#,}\u000EPp\u0015e\u001B6g&K", "v;j×ózîc\u0097axà");
		private static readonly Regex _xxx__xx__xx_xxxx___xx = new Regex(_x_xxxxx__x_xxxxx__x, RegexOptions.Compiled);
		/// <summary>
		/// Static map from Guid to _xxxxx___xxx_x_x____x_xx, shared across editors like the
		/// dictionary above.
		/// </summary>
		private static Dictionary<Guid, _xxxxx___xxx_x_x____x_xx> __xx___xx__x___x__xx__x_ = new Dictionary<Guid, _xxxxx___xxx_x_x____x_xx>();
		private static readonly string _xx_xxx__xxx_xxx____ = ____xx_xx_______x__xxx("6\u000B\u000C\u0013\u001Eñ", "jÚc¶+ÒÏ+Å5û");

		/// <summary>
		/// Immutable record of an id and two floats, stamped with its creation time.
		/// </summary>
		private class ____x_xx__x_xx__x_xxxx__
		{
			public readonly Guid ____xx__xxxx_x___x_xx_x;

			public readonly float _xx_x_xxxx_x___xx_xx_x_x;

			public readonly float ____xxxxxxx___x_x______x;

			public readonly DateTime _x_x__x__x_x__xxxx_xx___;

			public ____x_xx__x_xx__x_xxxx__(Guid id, float first, float second)
			{
				// The timestamp uses UtcNow, so ages computed from it do not shift with local time
				// zone changes.
				this._x_x__x__x_x__xxxx_xx___ = DateTime.UtcNow;
				this.____xx__xxxx_x___x_xx_x = id;
				this._xx_x_xxxx_x___xx_xx_x_x = first;
				this.____xxxxxxx___x_x______x = second;
			}
		}

		/// <summary>
		/// Carries the editor and a value so that its methods can serve as event handlers bound to
		/// that editor.
		/// </summary>
		private sealed class EditorEventRelay
		{
			public _x_xx_xx____x_xxx_xx_xxx editor;

			public bool value;

			public EditorEventRelay()
			{
			}

			internal void ApplyValue(object sender, EventArgs e)
			{
				// The value is stored on the editor before the static call receives the editor, so
				// that call sees the new value.
				this.editor.__xxxx_x_x_x__xxx__xx_x_ = this.value;
				__xxx_x______xx_x__x____.__xx___x___xx_xxxxxxxxx_(this.editor);
			}

			internal void ForwardEvent(object sender, __xxx_xx_x_xxx_xxxxxx e)
			{
				// Re-raises the event with the editor as sender instead of the original source;
				// nothing happens if no handler is attached.
				this.editor._x__x__x_xx_xx_xxx_x__x?.Invoke(this.editor, e);
			}

			internal void ForwardChange(object sender, __x_xx__x__x_xxxxx__x_x_ e)
			{
				// Copies three members of the incoming args into a new args object, so subscribers
				// get the editor's own event type.
				this.editor.__xx_x_x_x_xx_x___xxx?.Invoke(this.editor, new _xxxxx__xxxxx____x_x__xx(e._x____xxx_xx_x_x_x__xxx_, e._xx___x________xx_xxx_xx, e.__xxx_xx_x____x_xx_xx_x));
			}
		}

		/// <summary>
		/// Holds an item, editor, target and name so that Resolve can run later as an event handler
		/// and set the target's named value.
		/// </summary>
		private sealed class LinkTargetResolver
		{
			public _x_x__x___x_xxxxxxxx__ item;

			public _x_xx_xx____x_xxx_xx_xxx editor;

			public ___x__x_xx__x_____x__x_ target;

			public string name;

			public LinkTargetResolver()
			{
			}

			internal void Resolve(object sender, EventArgs args)
			{
				// Exactly one entry resolves directly to that thought's identifier; a count of
				// zero or two falls through to the other sources.
				if (this.item._x_xx_xxxx_x_xxx__x_x_x_.Count == 1)
				{
					WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_ thought = this.editor._________xx__x__x_x__xx_.___xx_xxx___xx_______xxx(this.item._x_xx_xxxx_x_xxx__x_x_x_[0].___xx__xx_xx__xxx_xxx_).Thought;
					string id = this.editor._xx__x_xx__xx_x__x__x__(thought);
					this.editor.____x__x_xxxx______x_xxx._xx_x____x_x_xx__x__x__(this.target, this.name, id);
					return;
				}
				// When this member is set, a lookup runs with Soft and the two fixed options, and
				// the first thought it returns supplies the identifier. No result leaves the
				// target unchanged.
				if (this.item._xxxxxxx______x__x__ != null)
				{
					WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._____xxx____xx___x__xx_ result = this.editor._________xx__x__x_x__xx_.__x__xx__xx___xx_x___x_(this.editor._________xx__x__x_x__xx_._____x_xx_xxxxx__xx___x_.Id, WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x.___x___x__x_x_x__xxx_x._x_xx_xx_xx_xxxx_xx_____(), this.item._xxxxxxx______x__x__, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Soft, null, _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx_xxxxx_x_xx_xxx____xx, false, _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xx_xx_x_x_xx_xx____x_);
					if (result.Thoughts.Count > 0)
					{
						string id2 = this.editor._xx__x_xx__xx_x__x__x__(result.Thoughts[0]);
						this.editor.____x__x_xxxx______x_xxx._xx_x____x_x_xx__x__x__(this.target, this.name, id2);
						return;
					}
				}
				else
				{
					// Without that member, a non-empty string on the item is used as the value
					// verbatim.
					if (!string.IsNullOrEmpty(this.item._x_xxx_xxx_x_x_xxxx))
					{
						this.editor.____x__x_xxxx______x_xxx._xx_x____x_x_xx__x__x__(this.target, this.name, this.item._x_xxx_xxx_x_x_xxxx);
						return;
					}
					// Null is written only when this string is empty too. If it holds text,
					// Resolve writes nothing.
					if (string.IsNullOrEmpty(this.item.__x_xxx_x_xx___xx_x___x))
					{
						this.editor.____x__x_xxxx______x_xxx._xx_x____x_x_xx__x__x__(this.target, this.name, null);
					}
				}
			}
		}

		/// <summary>
		/// Six members backed by int with implicit values 0 through 5.
		/// </summary>
		private enum _xxx____x_xxx__xxxxx_xx_ : int
		{
			____xx___x_xxx_xx_xxx_xx,
			____x_xx__x__x_x_x__x_,
			_xxxx_x_______x__xx_x__,
			_x___xx_x___xx__x__xxxx_,
			_x_xx_xxx_x_xxxxxxxx_xxx,
			___xx__xx_xx__xx__xxxxxx
		}

		internal enum _xxx____xx___x__xx____
		{
			/// <summary>
			/// The first member is implicitly 0, so the values run 0, 1, 2, 3 without gaps.
			/// </summary>
			__x_x__x_xx_xxxxxxx_x_,
			__xx__xxxx_xx_xxx__xx_ = 1,
			____xxx__x_x____x_____x = 2,
			_x_xxx___xxx___x__x_xxx_ = 3
		}
	}
}
