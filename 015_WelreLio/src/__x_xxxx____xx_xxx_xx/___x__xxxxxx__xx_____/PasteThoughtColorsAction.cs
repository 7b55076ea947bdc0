/*
 * Applies a stored color pair to one or more items. Availability needs two flags and a helper
 * check, and enabled state simply repeats availability. Execution deserializes a byte array from
 * storage and takes the first entry of its first list. It then targets either the selected ids or,
 * if none are selected, the current item. Finally it changes the colors through the network and
 * posts a change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.______xx_xxxxx__xxx__xx_;
using Xwt;
using Xwt.Drawing;
using static WelreLio.__x___x___xx__x_x_xxxxx._xxxxxxxx_x__xx_xx__xxx_;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using static WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xx__xx___x__xx__x____;
using WelreLio._xxx_____xx_x_x_xx__x;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____
{
	/// <summary>
	/// Applies copied thought colors to the selected thoughts.
	/// </summary>
	[___xx__xxxxx_xxxx_x___xx("Edit.PasteThoughtColors")]
	public class PasteThoughtColorsAction : _x____xxx__xxx___x_xx_x
	{

		public override bool ___x__xxx__xxxxxx_____x(____x______x__xx__x__x ___x_xxxxx_xx_xxxx_xxxxx)
		{
			// All three must hold. Because of short-circuiting, the helper runs only when both
			// flags are true.
			bool ret = _xxx_xx___xxxx___x_x__x._xxxx_xxxxxxxx__xxxx__x_ && _xxx_xx___xxxx___x_x__x._xxxxx__xxxx_x_____x_xxx && _x___x_xx__x_xxx_xxxxxxx();
			return ret;
		}


		public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x ________x_xxx_x_x_xxxxxx)
		{

			// Enabled is the same as available, so menu state and execution stay in step.
			return ___x__xxx__xxxxxx_____x(________x_xxx_x_x_xxxxxx);
		}


		public override string __x_x_xx_x__x___xx_x(____x______x__xx__x__x __xx__x_xx_x_x_xx___x_x_)
		{

			// The title is looked up from a decoded key joined to a suffix field.
			return _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("Fc~w@FK\u0018", "\u009CÓµÞk\u0087\râ") + _____xx_xxxxx____x___, 0);
		}

		public override string _x___x_x__x_x_xx_____x_x(____x______x__xx__x__x ____x_xxxx__x_xx_x_xx__x)
		{
			return _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("", "\tkÂ\u001Dg9k+Ù:"), 1);
		}

		protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x ___x_x___x_x_xx__xx_)
		{
			_x_x_xx__x_____xxx_xx_ network = _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_._x__x_xx__x__xx_x_xxx_;
			// Requires the stored value to be a byte[] (otherwise the cast throws) and the first
			// list to exist. If the inner sequence is empty, FirstOrDefault gives null, and
			// reading its colors at 178 then throws.
			WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ copiedColor = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._______x_x_xx_xxxx___x_x._xxx__x_x_______xxxx_x__((byte[])______x__x_xxx_x____x_.___xxx___xxxx_x_xxxx_x(__xx_x___xx_xxx_x____x._xxx___xx_xx_x__xxxxxx__))._xxxxxx_xx_xxxx__x_x__xx[0].FirstOrDefault();
			List<Guid> sourceUuids = new List<Guid>();
			// The selection takes precedence when it has at least one id, for example three
			// selected ids give three targets. A null or empty selection falls back to the single
			// current item's Id.
			if (_xxx_xx___xxxx___x_x__x.__x_x_____x__xxxx____x._x_x_xx___x_xx_xx_x_xx_ != null && _xxx_xx___xxxx___x_x__x.__x_x_____x__xxxx____x._x_x_xx___x_xx_xx_x_xx_.Count > 0)
			{
				foreach (Guid id in _xxx_xx___xxxx___x_x__x.__x_x_____x__xxxx____x._x_x_xx___x_xx_xx_x_xx_)
				{
					sourceUuids.Add(id);
				}
			}
			else
			{
				sourceUuids.Add(_xxx_xx___xxxx___x_x__x._x_x_x_xxxx_x_xx____xxx.Id);
			}
			// One call changes every target id at once, using both components of the copied color.
			network._x_x_xxxxx______xx__xx__(network.__x_xxx__xxx_xx_x__x___, sourceUuids, copiedColor._xx_xxx____x___x__x_____, copiedColor._x__x______xx_xxx_x_);

			// The notification is built after the change and uses the base network's values, then
			// it is posted at 182.
			_x____x_____x_x___xxx_ cmd = _x____x_____x_x___xxx_._x_x_xx_x_xxxxx_xx_x_(_xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("¾\u009Fqzqp{\u000BiWS5f\u001F7.\u0010\u000E&\u0011ïòéýèàÅÝ×Íµ", "ø\u008B¡Í]Ì~Ëß"), 0), ((_x_x_xx__x_____xxx_xx_)_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx).__x_xxx__xxx_xx_x__x___, ((_x_x_xx__x_____xxx_xx_)_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx).__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_, _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Change, _x__xx_xxxx___x_x_xx____.Full);

			__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(cmd);
		}

		private static string DecodeString(string encoded, string key)
		{
			char value = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (int)((value + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
