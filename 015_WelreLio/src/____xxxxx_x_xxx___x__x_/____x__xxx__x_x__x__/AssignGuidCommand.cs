/*
 * Defines the context command "Brain.AssignGuid", which works on the active brain. It is enabled
 * only for an editable brain in EditMindmap or UpdateMindmap mode. Execution stops with a message
 * if the query on ____xx__xxx_x_xx___x___ returns any entry. Otherwise it asks a dialog, and only
 * a reply equal to a specific localized text starts the work. The work runs in a background task.
 * The task opens an operation id, reports progress through _x__x____x_xxx__x__x_xxx and calls the
 * brain-wide method. It shows a message chosen from the first error and then releases the id.
 * DecodeString produces the text keys passed to GetText.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Brain.Xwt.Interface;
using WelreLio;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__x__x____x_xxxxxx_x__;
using WelreLio.____xxxxxx_x_x__xxx_x_;
using WelreLio.__x_____x_x__xx_x_x___.Model;
using WelreLio.____x_xx___xxx__x__xxx;
using WelreLio.____x__xxx__x_x__x__xx_;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[ExportCtxCommand("Brain.AssignGuid")]
	public class AssignGuidCommand : BrainCommand
	{
		protected override void ____x________xxxx__x__xx( _xxxx_xx_xx_xx___x_x context )
		{
			_xx___x_xxx_x_x_x_x_xxx brain = ActiveBrain;
			___x__x___xxx__xxxx_____.__xxx_x__xx_x_x_x__xxx_.__x__xx__x_xxx_xx__xx_x();
			// Count() walks the whole sequence. Any entry at all ends the command with a message.
			if (___x__x___xxx__xxxx_____.__x__x_xx_xx__x_xxxxxx.__xx_xxxxxxx__x_xx_x_x_(brain.____xx__xxx_x_xx___x___).Count() > 0)
			{
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(brain._x_x_x_xx___xx_x___xxxxx, _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ÊëæïÂÍÔ\u0096ý´¬½µ«\u0087¥\u0084\u009B", "¸¹ÐD>\u000BS"), 0, false));
				return;
			}
			// The second argument is true only when the brain's mode is UpdateMindmap.
			_xxxx___x_xxx_xx___x_xx_ dialog = new _xxxx___x_xxx_xx___x_xx_(brain._x_x_x_xx___xx_x___xxxxx, brain._xxxxxxxxx_x___xx == _x_xxxx_x__x__xxx_x_xxx_.UpdateMindmap);
			// Any other returned string leaves the command without starting work.
			if (dialog.___xx_x_x__x_x__xxxx___x(_xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x) == _xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "\u0018¥oo<é\u0007OkÎ\u00A0¤"), 0, false))
			{
				// Task.Run moves the work off the calling thread. The task is passed to
				// EnableExceptionLogging and is not awaited, so this method returns before the
				// work is done.
				_xx_x_xx_xx_______xxx.EnableExceptionLogging(Task.Run(delegate
				{
					// This id is handed back to _xxxxx__xxx__x_xx___xxxx after the using block
					// ends.
					Guid operationId = ___x__x___xxx__xxxx_____._xx_x__xx__xxxxx_xxx__x_.______xx_x_____x_xxxxx(_xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("YMJ^V'i\u000F&/\n\r\u001F:\rçäúÜ×ÀÔ\u0099ÿ¶¿º½\u008F\u0081\u0081\u0091", "Ü»¶Í\u0007½81²2äÄg\u0082"), 0, false));
					// The cast gives the null argument the type Tuple<Guid, Guid> for overload
					// resolution. The returned object is disposed before the operation id is
					// released.
					using (___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<___x_x_xxxxxxx_xxxxx_xx>().__xx_x_xx__x_x_xx__xx_((Tuple<Guid, Guid>)null))
					{
						__x_x____x_x_xxxxx__x_x progressService = ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx;
						// Progress starts as Running with Percentage display. Its text is
						// formatted with brain._x_x_x_xx___xx_x___xxxxx.
						_xxxx______xxxxxx_x progress = _xxxx______xxxxxx_x.__x__x_xx_xxxxxxxx_x____(_xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "¯\u000E¸¾\u0012=\u0018sfj\n°BÒ"), new string[] { brain._x_x_x_xx___xx_x___xxxxx }), _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Running, _x___xx_x_x_x_x___x_xxx.Percentage);
						progressService.__xx_x___x_x_xxxxxx_x__x(progress);
						// Each callback writes the percent into the same progress object and
						// re-sends it. For example, a call with 40 stores 40 and reports it.
						_____x___x_x_x__xx___x result = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._xx__xxx_x_xx_xxx_xxx__x(brain.____xx__xxx_x_xx___x___, delegate(int percent)
						{
							progress._____xx___xx___xxxxxx__ = percent;
							___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(progress);
						});
						// Progress is marked Finished before the result is examined, whether or
						// not errors occurred.
						progress._x______x__xx_xx_x__xx_ = _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Finished;
						progressService.__xx_x___x_x_xxxxxx_x__x(progress);
						if (result.__x_xx_x___xxx_xxx_xxxx())
						{
							// This is the default text. Only Errors[0] is compared, against two
							// known values, to pick a more specific one.
							string text = DecodeString("XJK]WXh\u000C'(\u000B\u000E\u001E5\u000CäåýÝÔÁË\u0098èª\u00A0¼¶\u0097\u0089«\u0087\u008Eky", "");
							if (result.Errors[0] == __x_xxx___xxx_______xx._xxxx___x_xxx___xxx_x__x)
							{
								text = DecodeString("\u008A¼½\u008F\u0085\u0096ÖAt}|{MhCYV(\n!2\u0006G>\u0018\nÄèþóÏ", "`¡£)Ûôº");
							}
							else if (result.Errors[0] == __x_xxx___xxx_______xx._xx__x_xxxx__x_x_xxx_x)
							{
								text = DecodeString("\u0008:;\r\u0007\u0008X<÷øûþÎåÜÔÕ\u00AD\u008D¤±»È«\u009D\u0097fC\u007FMlC", "¬)6@UQ¶,U\u0091");
							}
							___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(brain._x_x_x_xx___xx_x___xxxxx, _xxx__x__x__x_x_xx_x_x__.GetText(text, 0, false));
						}
					}
					___x__x___xxx__xxxx_____._xx_x__xx__xxxxx_xxx__x_._xxxxx__xxx__x_xx___xxxx(operationId);
				}));
			}
		}

		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			// Each term reads ActiveBrain again. The mode test accepts exactly two of the enum
			// values.
			return HasActiveBrain && CanEditBrain && (ActiveBrain._xxxxxxxxx_x___xx == _x_xxxx_x__x__xxx_x_xxx_.EditMindmap || ActiveBrain._xxxxxxxxx_x___xx == _x_xxxx_x__x__xxx_x_xxx_.UpdateMindmap);
		}

		public override bool _____xxxx____xxx_______x
		{
			get
			{
				return false;
			}
		}

		public override bool ___xxx_xx_xx__x_x___x
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Adds the first four characters of key into a 16-bit seed, so key must hold at least four
		/// characters. Each character at index i is XORed with (seed + i*7) % 255, a mask from 0 to
		/// 254. For example, a seed of 100 gives a mask of 114 at index 2. Applying the same key
		/// twice restores the input.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
