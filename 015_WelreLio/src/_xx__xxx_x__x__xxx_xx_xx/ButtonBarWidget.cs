/*
 * Builds a fixed set of image buttons that act as a radio group. ____xxxx_x___x_xx__x__x_ creates
 * the buttons and marks one of them selected, and each ___x_x_x__x___x___x_xx__ keeps a reference
 * back to that group. A click runs ___x__xx____x_x____x_xx, which sets that button to
 * _x_xxx_xxx__xx______x and every other button in the shared list to _xxx__xx_xxx__x_x_xxx__.
 * Setting a button's state swaps the image it shows through the inherited __x_xxxxx_xxx_xx_xxxxx_
 * property.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio;
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
public class ____xxxx_x___x_xx__x__x_ {
	public System.Collections.Generic.List<___x_x_x__x___x___x_xx__> _xx_x_xxx_x_xxxx_x_xxx__ = new System.Collections.Generic.List<___x_x_x__x___x___x_xx__>();
	/// <summary>
	/// If selectedIndex is negative or not below count, no button starts active, and a count of
	/// zero leaves the list empty.
	/// </summary>
	public ____xxxx_x___x_xx__x__x_(int count, int selectedIndex) {
		for(var i = 0; i < count; i++) {
			var button = new ___x_x_x__x___x___x_xx__(this);
			if(i == selectedIndex) {
				button.____x___xx_xx_x___x_x__ = _xx_xx_xx__xx___xxxx__xx._x_xxx_xxx__xx______x;
			} else {
				button.____x___xx_xx_x___x_x__ = _xx_xx_xx__xx___xxxx__xx._xxx__xx_xxx__x_x_xxx__;
			}
			this._xx_x_xxx_x_xxxx_x_xxx__.Add(button);
		}
	}
}
public class ___x_x_x__x___x___x_xx__ : _xx_x_x_x_____x_xxxx__x_ {
	private _xx_xx_xx__xx___xxxx__xx state;
	private Xwt.Drawing.Image activeImage;
	private Xwt.Drawing.Image inactiveImage;
	private Xwt.Drawing.Image alternateImage;
	private ____xxxx_x___x_xx__x__x_ group;
	/// <summary>
	/// The third state, __x__xxxx_x_x_x__x__xxx, shows alternateImage, and any other value is
	/// stored but leaves the current image unchanged.
	/// </summary>
	public _xx_xx_xx__xx___xxxx__xx ____x___xx_xx_x___x_x__ {
		get {
			return state;
		}
		set {
			state = value;
			switch(value) {
				case _xx_xx_xx__xx___xxxx__xx._x_xxx_xxx__xx______x:
					__x_xxxxx_xxx_xx_xxxxx_ = activeImage;
					break;
				case _xx_xx_xx__xx___xxxx__xx._xxx__xx_xxx__x_x_xxx__:
					__x_xxxxx_xxx_xx_xxxxx_ = inactiveImage;
					break;
				case _xx_xx_xx__xx___xxxx__xx.__x__xxxx_x_x_x__x__xxx:
					__x_xxxxx_xxx_xx_xxxxx_ = alternateImage;
					break;
				default:
					break;
			}
		}
	}
	/// <summary>
	/// All three images are loaded before the group constructor sets a state on this button, so
	/// each case of the state setter has its image ready.
	/// </summary>
	public ___x_x_x__x___x___x_xx__(____xxxx_x___x_xx__x__x_ buttonGroup) : base(___x_x_x__x___x___x_xx__.DecodeString("rEQy0(99p!\t\0\u0011õçÿ¸ÔÉÊÕÜ³é\u008C\u00A0¨\u0097\u0085\u009F\u008B.S]G}GC^\u0015P +z+\u000C\u000E", ""), ButtonStyle.AlwaysBorderless) {
		activeImage = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(___x_x_x__x___x___x_xx__.DecodeString("qDVx3)&8s \u000E\u0001\u0012ôèþ»ÕÎËÖÝÌè\u008F¡¯\u0096\u0086\u009E\u0084ÐR^FzF@_\u001AQ+b#4\u0006", ""), true);
		inactiveImage = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(___x_x_x__x___x___x_xx__.DecodeString("=\u0018\u0012<÷íúô\u008FìÊÅÖ°¤¢÷©\u008A\u008F\u0092\u0099w%PlTSA[Om\u001E\u0002\n>\u0002\u0004\u001BVíïö¹îËË", "£:Þ¬sVÀ"), true);
		alternateImage = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(___x_x_x__x___x___x_xx__.DecodeString("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u009E\u0096\u009E\u0085\u0097nt AOqKUQPk =?L\u0019\u001E\u0010", ""), true);
		group = buttonGroup;
		_xx__xxxx_xxx_x_xxxx__x += new EventHandler<EventArgs>((object sender, System.EventArgs args) => {
			___x__xx____x_x____x_xx();
			return;
		});
	}
	/// <summary>
	/// The comparison is by reference, so only this instance is skipped, and exactly one button
	/// stays active as long as each list entry is a distinct object.
	/// </summary>
	public void ___x__xx____x_x____x_xx() {
		____x___xx_xx_x___x_x__ = _xx_xx_xx__xx___xxxx__xx._x_xxx_xxx__xx______x;
		foreach(var button in group._xx_x_xxx_x_xxxx_x_xxx__) {
			if(button != this) {
				button.____x___xx_xx_x___x_x__ = _xx_xx_xx__xx___xxxx__xx._xxx__xx_xxx__x_x_xxx__;
			}
		}
	}
	/// <summary>
	/// Only the first four characters of key feed the seed, and character i is XORed with (seed +
	/// 7i) % 255, so a second pass with the same key restores the input.
	/// </summary>
	private static string DecodeString(string encoded, string key) {
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = encoded.ToCharArray();
		for(int i = 0; i < chars.Length; i++) {
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
}
}
