/*
 * Redo has two modes, picked by the same flag-and-condition pair in the title, enabled and execute
 * members. When the pair holds, all three defer to a separate object. Otherwise they use a list
 * returned by the network: the title shows the first entry's description, and enabled needs a
 * non-empty list. Execute reads that description, calls the network with 1 and posts a change
 * notification.
 */
using WelreLio.______xx_xxxxx__xxx__xx_;
using WelreLio;
using Xwt;
using WelreLio.______xx_xxxxx__xxx__xx_;
using System.Linq;
using static WelreLio.__x___x___xx__x_x_xxxxx._xxxxxxxx_x__xx_xx__xxx_;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using static WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_;
using WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_x_x_xx___xx_xxx_;
using WelreLio._xxx_____xx_x_x_xx__x;
using static WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____
{
	/// <summary>
	/// Redo last action done.
	/// </summary>
	[___xx__xxxxx_xxxx_x___xx("Edit.Redo")]
	public class RedoAction : _xxx_xx___xxxx___x_x__x
	{

		public override string __x_x_xx_x__x___xx_x(____x______x__xx__x__x __xx__x_xx_x_x_xx___x_x_)
		{
			// This is the same test as at 380 and 391, so the title, enabled state and execution
			// always agree on which mode is active.
			if(_xxx_xx___xxxx___x_x__x._xxxx_xxxxxxxx__xxxx__x_ && _xxx_xx___xxxx___x_x__x.______x__xx__x__xxx_xxx_.__xxx__x_xx_____x___xxx_)
			{
				return _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("qV-*/;8M", "LD>czò\u001E«,>") + _____xx_xxxxx____x___, ""
				);
			}
			// The description stays empty when the flag is off or the list has no entries, so the
			// title is built with an empty argument.
			string undoDescription = "";
			if (_xxx_xx___xxxx___x_x__x.___xxx_xxxxx___xxx_x__x_)
			{
				WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____._x_xx_xx_x_x__xxxx_x_x operations = ((_x_x_xx__x_____xxx_xx_)_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx).___x__x___xx_x___x_____x()._xxxxx_xxxx_xxx_x___xxxx.FirstOrDefault();
				if (operations is not null)
				{
					undoDescription = operations._x_x__x_xxxx__xxx_xx_xxx;
				}
			}
			return _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("ìÙÐ©ª¼½Î", "þ?÷y\u0005ÍaLxx\u0085M") + _____xx_xxxxx____x___, undoDescription
			);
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

		public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x ________x_xxx_x_x_xxxxxx)
		{
			if (_xxx_xx___xxxx___x_x__x._xxxx_xxxxxxxx__xxxx__x_ && _xxx_xx___xxxx___x_x__x.______x__xx__x__xxx_xxx_.__xxx__x_xx_____x___xxx_)
			{
				// In this mode the enabled state comes only from the other object's property.
				return _xxx_xx___xxxx___x_x__x.______x__xx__x__xxx_xxx_.___x___x_xx____xxx_xxx.____x___x__xxxxx___x;
			}

			// Short-circuiting means the list is fetched only when the flag is true. The Count
			// check also guards execution, which assumes the first entry exists.
			return _xxx_xx___xxxx___x_x__x.___xxx_xxxxx___xxx_x__x_ && ((_x_x_xx__x_____xxx_xx_)_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx).___x__x___xx_x___x_____x()._xxxxx_xxxx_xxx_x___xxxx.Count > 0;
		}


		protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x ___x_x___x_x_xx__xx_)
		{
			if (_xxx_xx___xxxx___x_x__x._xxxx_xxxxxxxx__xxxx__x_ && _xxx_xx___xxxx___x_x__x.______x__xx__x__xxx_xxx_.__xxx__x_xx_____x___xxx_)
			{
				_xxx_xx___xxxx___x_x__x.______x__xx__x__xxx_xxx_.___x___x_xx____xxx_xxx._x__x_xx_____x___x_x();
				return;
			}
			_x_x_xx__x_____xxx_xx_ network = (_x_x_xx__x_____xxx_xx_)_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx;
			// The description is captured before the call at 398, so the notification names the
			// entry that was first when redo started. An empty list here makes the property access
			// throw.
			string redoDescription = network.___x__x___xx_x___x_____x()._xxxxx_xxxx_xxx_x___xxxx.FirstOrDefault()._x_x__x_xxxx__xxx_xx_xxx;
			network._xx____xxxx___xx_x_____(1);
			// The notification is built from the network after the change and posted as a Change.
			_x____x_____x_x___xxx_ cmd = _x____x_____x_x___xxx_._x_x_xx_x_xxxxx_xx_x_(_xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("úÛ¶¿²½\u0084Æ", "\u0006Æò÷\"\u009B×£") + _____xx_xxxxx____x___, redoDescription
			), network.__x_xxx__xxx_xx_x__x___, network.__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_, _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Change, _x__xx_xxxx___x_x_xx____.Full);

			__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(
				cmd
			);
		}

		/// <summary>
		/// This action always reports false for this property.
		/// </summary>
		public override bool ___x__x_x__xxxxx____xxx
		{
			get { return false; }
		}
	}
}
