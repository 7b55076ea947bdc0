/*
 * Static state for one part of a partial sheet class: a logger, four fixed tables holding values
 * of a single type, several strings decoded from encoded literals, and a private nested holder
 * type. Static field initializers run once, in textual order, when the type is first used, so the
 * logger and the decoded strings exist before any instance is created. The nested holder pairs one
 * item with a flag. The item is set only by the holder's constructor, and the flag starts false
 * and may be changed later.
 */
using System;
using Ixlerio._xxx_x__xxx___x___x_xxx;
using Ixlerio.x__x_x_x____xxx__x___x;
using Ixlerio.x_x_x_xxxxx_x_x__x___x;
using CSharpMath;
using CSharpMath.Atom;
using CSharpMath.Rendering;
using CSharpMath.Rendering.FrontEnd;
using CSharpMath.SkiaSharp;
using CalsaVia.x_x__xxx___x__xxxxx__xx;
using SkiaSharp;
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._x_x_xxx__x____x_xx_xx.x___x_xxxxx__x_x__x;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._x_x_xxx__x____x_xx_xx.x_xx_x_x_x_xxxx__x__;
using WelreLio._x_x_xxx__x____x_xx_xx.__xxxx_x__x_x___x_x__;
namespace Ixlerio.__xxxxx__x______x____xx;

public partial class ___x__x_x__xx_x__x_xxx_ : IIxlerioSheet, IDisposable {
    /// <summary>
    /// Each encoded literal in this part goes through EncodedStringTable.Decode with its own key,
    /// so the plain text exists only in these static fields and never in the source.
    /// </summary>
    private static string ___xxx__xx_xxxx___x_xxx(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
	/// <summary>
	/// This logger is typed as nullable, so every use of it must allow for it being absent.
	/// </summary>
	private static readonly ILogger? __x_x__x__xx_xx_x____xxx = _xxxx__x____x____xxx_x_.GetLogger(___xxx__xx_xxxx___x_xxx("»\u0092\u0084g#BrG^\u001E|[?-\02\u0004\r\u001B", "\u001BQR2\u0080¦DY"));
	/// <summary>
	/// Static readonly fixes only the array reference; elements can still be overwritten from
	/// inside the class, and any change is seen by every instance.
	/// </summary>
	private static readonly __x___x_x_xx_xxx_x__x_x_[] __x_____x__x__xx___xxxxx = new __x___x_x_xx_xxx_x__x_x_[6] { __x___x_x_xx_xxx_x__x_x_.__x_xxx__x_xxxxxx___xxx_, __x___x_x_xx_xxx_x__x_x_.___x_xxx_xx__x_xxxxx_xx, __x___x_x_xx_xxx_x__x_x_.__xxx_xxx____xx__x_x__x, __x___x_x_xx_xxx_x__x_x_.___x___x_x____xxx_xx_x__, __x___x_x_xx_xxx_x__x_x_._xxx_x____xx_x_xx____xx_, __x___x_x_xx_xxx_x__x_x_.__x_x_x_x_x__xx_xx__x_x };
	private static readonly __x___x_x_xx_xxx_x__x_x_[] ____xx___xx__x__xxx_x__x = new __x___x_x_xx_xxx_x__x_x_[6] { __x___x_x_xx_xxx_x__x_x_.______xxxx____x______x__, __x___x_x_xx_xxx_x__x_x_._xx__x_x_x_x_x_x_x_xxxx_, __x___x_x_xx_xxx_x__x_x_._xxx___xxx______x_xx_x, __x___x_x_xx_xxx_x__x_x_.___x___x_x__x_xx__x_xx__, __x___x_x_xx_xxx_x__x_x_._x_x_xxx___x_xxx_xxxxx, __x___x_x_xx_xxx_x__x_x_._xxx____xxx_x_x___x__xxx };
	/// <summary>
	/// This three-entry table, like the six-entry tables above, keeps its entries in the order
	/// written, so any lookup by index depends on that order.
	/// </summary>
	private static readonly __x___x_x_xx_xxx_x__x_x_[] ____x_x_xx___xx__x___xxx = new __x___x_x_xx_xxx_x__x_x_[3] { __x___x_x_xx_xxx_x__x_x_.____x__xxxx_xx_x__xx__x, __x___x_x_xx_xxx_x__x_x_._xx___x______xx_x_xxx_, __x___x_x_xx_xxx_x__x_x_._x__xxx_xx__xx_xx_x__x_ };
	private static readonly __x___x_x_xx_xxx_x__x_x_[] __xxx___x__x_x_xx_xxx__ = new __x___x_x_xx_xxx_x__x_x_[3] { __x___x_x_xx_xxx_x__x_x_.__xx_x__xx_xx___xx_x_xx, __x___x_x_xx_xxx_x__x_x_.__x__x_x_xx_x__xxx_xx__, __x___x_x_xx_xxx_x__x_x_.___xxxx__x_xx_xx_x__ };
	private static readonly string _x______xx_xx___xxx____ = ___xxx__xx_xxxx___x_xxx("", "");
	private static readonly string __x_x_xxx_xxxxx_x__x____ = ___xxx__xx_xxxx___x_xxx("J.\"ÜÚÒ½À\u008CØÔÖÛ£¿ù¶\u0083\u009D\u0098«Ñ.VJG\u000Bt\u001A\u001Ebl", "T{Þ¼åÔ¤");
	private static readonly string _xxx__x__x_xx_xx_x_xxx_x = ___xxx__xx_xxxx___x_xxx("", "\u0003ÁÝu\u008F\u0083á»#ýrëôKZ");
	private static readonly string _x___x__x__x_xxxxx____x = ___xxx__xx_xxxx___x_xxx("", "YJc\u0015");
	/// <summary>
	/// Holder that carries one item together with a mutable flag, so the flag can be tracked beside
	/// the item without changing the item type.
	/// </summary>
	private class _x__x_xxxxxxx_xx_xx_xx {
		/// <summary>
		/// The private setter means only the holder itself can replace the item, and only its
		/// constructor does so.
		/// </summary>
		internal _xxx_x__xxx___x___x_xxx.__x__x___x_xxxxx_xxx__x_ _xx____xx_xxx_xxxxx__x_ { get; private set; }

		internal bool _xxx___x_x_xxx_xxxxx_x { get; set; }

		internal _x__x_xxxxxxx_xx_xx_xx(_xxx_x__xxx___x___x_xxx.__x__x___x_xxxxx_xxx__x_ item) {
			_xx____xx_xxx_xxxxx__x_ = item;
			_xxx___x_x_xxx_xxxxx_x = false;
		}
	}
}
