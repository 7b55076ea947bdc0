/*
 * Pastes clipboard text as an outline. Availability is rechecked on every query and needs two
 * flags plus a validation call on the current clipboard text. Enabled state also blocks while note
 * generation is running or awaiting confirmation. Execution takes the text on the calling thread,
 * then sends it to a service on a background task and reports progress through one notification
 * object that is changed and posted again at each stage. On success it switches to the application
 * thread to convert the result and apply it to the network, and it posts a final message for each
 * outcome.
 */
using WelreLio.______xx_xxxxx__xxx__xx_;
using WelreLio;
using Xwt;
using Xwt.Drawing;
using System;
using WelreLio.______xx_xxxxx__xxx__xx_;
using System.Linq;
using WelreLio;
using System.Threading.Tasks;
using static WelreLio.__x___x___xx__x_x_xxxxx._xxxxxxxx_x__xx_xx__xxx_;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using static WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xxx_x___x___x_x_x;
using WelreLio._xxx_____xx_x_x_xx__x;
using static WelreLio._xxx_____xx_x_x_xx__x._x____x_____x_x___xxx_;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____
{
	/// <summary>
	/// Pastes text from the clipboard as an outline into the active map.
	/// </summary>
	[___xx__xxxxx_xxxx_x___xx("Edit.PasteTextOutline")]
	public class PasteTextOutlineAction : _x__xxxx____xxxx_x_xx__x
	{

		public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x ________x_xxx_x_x_xxxxxx)
		{
			// Note generation takes precedence: in either state the action is disabled, whatever
			// the clipboard holds.
			if (__xx__xx_xxxxxxx__xxxx__.IsNoteGenerationInProgress || __xx__xx_xxxxxxx__xxxx__.IsNoteGenerationPendingConfirmation)
			{
				return false;
			}
			// Enabled requires availability first, so the clipboard is validated here too, not
			// only in the availability check.
			bool isCloudProduct = ___x__xxx__xxxxxx_____x(________x_xxx_x_x_xxxxxx);
			return isCloudProduct && _xxx_xx___xxxx___x_x__x._xx_x_xx_xx_x_x_xxx____;
		}

		public override bool ___x__xxx__xxxxxx_____x(____x______x__xx__x__x ___x_xxxxx_xx_xxxx_xxxxx)
		{
			// Because of short-circuiting, the clipboard is read and validated only when the first
			// two conditions hold.
			return _x_x____xxxxxx_x__xxxxx_ && !_x___x_xx__xxx_x___xx__x.____x__x__xx_x____x__x_x && WelreLio._xxx_____xx_x_x_xx__x.________x_x____x_xxxxx._x_____x______xxx___x_x._x_xx_xxxxx__xxx_xx_x__._x_xxx_xxx____x_x_x___x(
				Clipboard.GetText()
			);
		}

		protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x ___x_x___x_x_xx__xx_)
		{
			// The text is read before Task.Run, so the background work uses this snapshot even if
			// the clipboard changes meanwhile.
			string plainOutline = Clipboard.GetText();
			// The task is passed to EnableExceptionLogging and not awaited, so this method returns
			// before the service call finishes.
			EnableExceptionLogging(Task.Run(() =>
			{
				// The notification starts with an empty message. The same object is reused and
				// posted again for every progress update and the final status.
				_x____x_____x_x___xxx_ notification = _x____x_____x_x___xxx_.___xxxxxx__xx_x_____xx__("", _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Progress, _x__xx_xxxx___x_x_xx____.Full);
				// The callback writes each message it receives into the shared notification and
				// posts it right away, so progress shows while the call runs.
				WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<__x__x__xx_xx__xxx____x_> oApiCallsResult = __xx_x___xx_xxx_x____x.____xx_x___xxxxx_x_x___._xx___xxxx_x___x__xx_x_<WelreLio._xxx_____xx_x_x_xx__x.________x_x____x_xxxxx._x_____x______xxx___x_x._xx__xx_x_x__x_x___xx_>().__xx___x___xxx_x_xxx_xx(_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx, plainOutline, message =>
				{
					notification._x_x___xx_x_xx_x_x_x_xxx = message;
					__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(notification);
				});
				// When this check on the result holds, one message is posted and the task ends
				// before any conversion or map change.
				if (((WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<__x__x__xx_xx__xxx____x_>>)oApiCallsResult).__xxx______x_x__xxx_x())
				{
					notification._x_x___xx_x_xx_x_x_x_xxx = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
						DecodeString("üÑ³¥£¬ñ¶\u008C\u0087\u008FfEa}mGY]T,\u000F1>2\0\u0008", "cÃ×¶÷\u008E\u0003"),
						0,
						false
					);
					__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(notification);
					return;
				}
				// Only a result whose item has this flag set gets converted. Any other result
				// falls through to the message at 93.
				if (oApiCallsResult.Item._x__xxx_x__x____x_xxx_xx)
				{
					// Conversion and applying the outline run on the application thread, not on
					// the background task.
					Application.ExecuteOnApplicationThread(() =>
					{
						_xx_x_x__x__x__x___x_x outlineConverter = new _xx_x_x__x__x__x___x_x(oApiCallsResult.Item);
						outlineConverter._xxxx____xx___xxx_xx__xx(_xxx_xx___xxxx___x_x__x._xx__x_x_xx__xxx_x_xx_);
						// When the converter produces nothing, this branch posts no message, so
						// the last progress text stays on the notification.
						if (outlineConverter.__x__x_xxxx___x_____xxx is not null)
						{
							// Sends the converted output to the network, together with an id taken
							// from the result. If the check on that call's result holds, one
							// message is posted and the lambda returns. Otherwise the message at
							// 83 is posted.
							if (((WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._______x_x_xx_xxxx___x_x>>)((_x_x_xx__x_____xxx_xx_)_xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx)._x______xxx__x__x____x_x(oApiCallsResult.Item._x__x_x__xx__x_xx_x_x, outlineConverter.__x__x_xxxx___x_____xxx, true)).__xxx______x_x__xxx_x())
							{
								notification._x_x___xx_x_xx_x_x_x_xxx = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
									DecodeString("ð\u00AD·¡§¨Íº\u0090\u008BtbAeyQKEQP(\u000B52\u000E\u000C\u0014", "«Ø¸|\nÓ}\u00ADî\u001EÜW\u000F©"),
									0,
									false
								);
								__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(notification);
								return;
							}
							notification._x_x___xx_x_xx_x_x_x_xxx = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
								DecodeString("", "_^\u0002\u0095r¹4"),
								0,
								false
							);
							__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(notification);
						}
					}, true);
					// Returning here means the message at 93 is posted only for results whose item
					// flag is false.
					return;
				}
				notification._x_x___xx_x_xx_x_x_x_xxx = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
						DecodeString("¥\u009E\u008Am{d9ND_G_\u000E8*$<\u0010\u0002\u001D\u0017ÓòíöùÆÎÔÜ", "\u001Bàì\u0004ÝÐ´\u007Fy»£=Ç"),
						0,
						false
				);
				__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(notification);
			}));
		}

		/// <summary>
		/// Sums the first four key characters into a seed; a key shorter than four characters
		/// throws IndexOutOfRangeException. Each character is XORed with (seed + 7·i) % 255, so the
		/// mask stays between 0 and 254. Example: key codes 1, 2, 3 and 4 give a seed of 10, so the
		/// masks are 10, 17, 24 and so on. Applying the function twice with the same key returns
		/// the input.
		/// </summary>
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
