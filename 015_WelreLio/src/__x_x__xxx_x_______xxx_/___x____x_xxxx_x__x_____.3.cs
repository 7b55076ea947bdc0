/*
 * Inserts text built from an item into the editor held in an instance field, and holds static
 * state shared by every instance of this partial class: a logger, a compiled regex, two dictionary
 * caches and a small immutable record type. The public insert method takes one of two paths. It
 * either inserts the plain form built by the public string method, or wraps any text the editor
 * reports with decoded pieces around the output of the private helper. Both forms include that
 * helper's output, which chooses its formatting arguments by comparing the item's BrainId with one
 * fixed member.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using Ixlerio._xxxxx_____x_x_x_xx_____;
using Ixlerio._x_xx_x____x_x_x_xx__xx;
using System.Text.RegularExpressions;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
using Xwt;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public partial class ___x____x_xxxx_x__x_____ : VBox, IIxlerioNotesEditor
	{
		internal enum __xx__x_x_____x_x__x_xxx
		{
			_xx__xxx_x____x___xxxxx = 0,
			____xxxx____xx__xxx_x___ = 1,
			_x_____xx____x___xx_x_x_ = 2,
			___x_xxxxxx_x____xxxxx__ = 3
		}

		private enum _xxx___xxx_x___x____
		{
			______xxxxx___x__xxx = 0,
			_x__xx__xx__x_x_x__xxxxx = 1,
			__xx_x____xx_xx_____x_xx = 2,
			_x__xxx_x__xxxx_x____ = 3,
			____x__xx____x__xx__x__x = 4,
			_x_x_x__x____x_x___xx_ = 5
		}

		/// <summary>
		/// Static, so one logger serves every instance of this editor class.
		/// </summary>
		private static readonly ILogger ___xxxxx______x_xx_xx__ = _x___xxxx_x_____xxx.GetLogger(_xxxxxxxx__x_xxx_x_x__x("ÕàêÔïÅÂÜ\u0097\u0084¢½¾¨\u008C\u009Aß³e}o[sWOB}[/9;)", "\n$\u008FÃ\u0015µ"));

		private static bool _xxxxx__x__x__xxx____x_x = false;

		private static readonly string __x_xx_x_x_x__xxxx_xx___ = _xxxxxxxx__x_xxx_x_x__x("®Ö)]T&0\u001Dv\u0019\u0010\u001Chf\u0017\u0007SGH%T¯Ñ»³ù\u0099\u009D\u008Eÿè\u008A²÷\u0087µ\u0094Î\u0080(W#7\u0018i\u0002p\\i-\u000F\"T\u001AC.L®³ÐµÙÇ\u0080Òæ¹ý\u00ADú\u0085ÕÁÊ»/Oq:xxW\u0007Gl\u0013\u007F{d%F4\u0018\u00ADáÓî\u00AD\u0091×\u0098ä\u0090è©µ¯\u0083µß\u009A\u009A+dyzELCk\u0011m\u0017cwX)B0\u001C©íÏâ\u0098Ú\u0083î\u008Cîó\u0090õ\u0099\u0087À\u0092¦x>l5D\u0016\0\rzo\u000F1z88\u0017G\u0007¬Ó¿»¤å\u0086ôØí¡\u0093®è\u009EÇªÈ->O8ZB\u0007WeDw\u007F)r>GX\u0007\u0010âðäÿÃØÓÜÍ£·¡¯\u0087\u009B\u0089\u009C\u009A-", "\u0093ð\u0087æ\u000Cø");

		/// <summary>
		/// Built once during type initialisation from the decoded pattern. With
		/// RegexOptions.Compiled, matching runs faster, but the first use costs more.
		/// </summary>
		private static readonly Regex _x__x_xxx_xx___x_xx_x__x = new Regex(__x_xx_x_x_x__xxxx_xx___, RegexOptions.Compiled);

		/// <summary>
		/// Static, so entries persist across instances. Each key pairs a Guid with an int, and each
		/// value pairs a time with an int.
		/// </summary>
		private static Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>> _x_xxx__x__x_x__________ = new Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>>();

		private static Dictionary<Guid, ______xxx_x____x_xxx_x__> _x_xxx_xxxx_x_x___x_x = new Dictionary<Guid, ______xxx_x____x_xxx_x__>();

		private static readonly string ___x____x_x_xxx_x__x_ = _xxxxxxxx__x_xxx_x_x__x("{tA@KF", "");

		/// <summary>
		/// An immutable snapshot of an id and two floats. It is stamped with its creation time, so
		/// a reader can judge how old the values are.
		/// </summary>
		private class ___x___xx_x__xx_x_x____x
		{
			public readonly Guid ___x_xx_xxxx_x_xx_x_xx__;

			public readonly float ____xxx___x_x___x_x_x_;

			public readonly float __x____x_xx_xxxxxxx_xx;

			public readonly DateTime __xxx_x_x__x__xxx_xx____;

			public ___x___xx_x__xx_x_x____x(Guid _xxx_x__x_x_xxx__x_x_xx, float ___x___x_x__x__x_x__xxx, float _x__xxxx_x_xx_x__x_x__)
			{
				// UtcNow keeps the stamp unaffected by local time zone or daylight-saving changes.
				__xxx_x_x__x__xxx_xx____ = DateTime.UtcNow;
				___x_xx_xxxx_x_xx_x_xx__ = _xxx_x__x_x_xxx__x_x_xx;
				____xxx___x_x___x_x_x_ = ___x___x_x__x__x_x__xxx;
				__x____x_xx_xxxxxxx_xx = _x__xxxx_x_xx_x__x_x__;
			}
		}

		public void ____x____xxx_xxx_x_xxx_x(__xx_____x_xx___x___xx_ _x_x_xx___________xx_xxx, bool _xxxxxxxxxx_xxxx_____xx_)
		{
			// Casting to object forces a reference null check, so any overloaded == on the item
			// type is bypassed. A null item leaves the editor untouched.
			if ((object)_x_x_xx___________xx_xxx == null)
			{
				return;
			}
			string text = "";
			// Text is fetched only when this state flag is set. Otherwise it stays empty, and the
			// plain form is inserted below.
			if (this.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx._x__xxxx____xxxx_xxx_)
			{
				text = this.______x_xx_xx_xx_xxxxxxx._x_x_x______x_x____xxxxx(this.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, this.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, false);
			}
			bool flag;
			// Either condition selects the plain form. For example, passing true as the second
			// argument inserts the plain form even when text was found.
			if (string.IsNullOrEmpty(text) || _xxxxxxxxxx_xxxx_____xx_)
			{
				// The out value is not read afterwards, and the early return skips the wrapped
				// form.
				this.__x_xxxx___xxxx_x_xxx._x___x____xxxx_x__xx_x(___x_xxxxx__x_xxx______x(_x_x_xx___________xx_xxx), out flag);
				return;
			}
			// Wrapped form: a decoded opening piece, then the fetched text, then a decoded
			// separator, the helper's output and a decoded closing piece.
			this.__x_xxxx___xxxx_x_xxx._x___x____xxxx_x__xx_x(_xxxxxxxx__x_xxx_x_x__x("ÿ", "äãB\u0099ìk.zd") + text + _xxxxxxxx__x_xxx_x_x__x("\u0084È", " \u0097ÖKí\u009C") + _xx_x_x_xxxx_xxxxx_x____(_x_x_xx___________xx_xxx) + _xxxxxxxx__x_xxx_x_x__x("¯", "6·ÊÍ\u0005ì\u0081s"), out flag);
		}

		public string ___x_xxxxx__x_xxx______x(__xx_____x_xx___x___xx_ _x__x____x____xxxx__xxx)
		{
			// The item's property is passed to the static formatter with true. The helper's output
			// then follows between two decoded pieces.
			return _xxxxxxxx__x_xxx_x_x__x("K", "caB\t¦ì") + _________x_xx_xx_x____x_._x_xxxxx_x_xxx__xxxxxx__(_x__x____x____xxxx__xxx.____x______x___xx____x__, true) + _xxxxxxxx__x_xxx_x_x__x(";E", "") + _xx_x_x_xxxx_xxxxx_x____(_x__x____x____xxxx__xxx) + _xxxxxxxx__x_xxx_x_x__x("ó", "Ó¡\u0004a\u000C\u001B,\u000C");
		}

		public string __x_x_xx_x__x___xx_xx(long __xx_x_xxx_x_xx____xxxx_)
		{
			// The INativeClientUtilities service is resolved anew on every call rather than being
			// cached in a field.
			return _x_x__x_xx_xx_xx__xx._x____xxxx_xx_x_xx_xx_x_._x_x__xxxx_x___xx_xxx__<INativeClientUtilities>().__x__xx__x_xx_____x_x_x_(__xx_x_xxx_x_xx____xxxx_);
		}

		private string _xx_x_x_xxxx_xxxxx_x____(__xx_____x_xx___x___xx_ _x__xx___x_xxx_x_xxxxx__)
		{
			string result;
			// This cast throws InvalidCastException if the item is not of the cast type.
			if (((__xx_x_____x_xx___x__x_)_x__xx___x_xxx_x_xxxxx__).BrainId == _x_x_x__xxxxxx_xx__x___x._x_xx______xx_x_x_xxxx_)
			{
				// A match passes a null string and false.
				result = _x_x_x__xxxxxx_xx__x___x.___x_xx_xxxx__x_x____(_x__xx___x_xxx_x_xxxxx__, (string)null, false);
			}
			else
			{
				// Otherwise a value computed from the same member is passed, together with true.
				result = _x_x_x__xxxxxx_xx__x___x.___x_xx_xxxx__x_x____(_x__xx___x_xxx_x_xxxxx__, _____x______xx______xxxx.__x_xx_x_xxxx____x__xx_x(_x_x_x__xxxxxx_xx__x___x), true);
			}
			return result;
		}
	}
}
