/*
 * Handles a tabbed window's setup and close behaviour. The constructor runs two setup calls,
 * subscribes OnWindowClosed to the Closed event, and installs a close-request delegate that either
 * forwards to the tabs browser or closes the window. When the window closes, the two slider
 * positions are written into properties of a shared object. Snapshot fields are then compared with
 * that object's current values, and a difference can lead to a prompt and a delayed follow-up
 * call. A separate snapshot pair triggers another call when it changes, and finally each item
 * returned for Guid.Empty gets one method call on its member.
 */
using System;
using System.Collections.Generic;
using WelreLio.____xx__x__x__x__x;
using WelreLio.TabsBrowser;
using WelreLio.Design;
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public partial class _xx_xx___x__xxx__xx__x_x : ___xx_x_x_xxxxx__xxx_x_, ITabbedWindow
	{
		private __xxxx_xx____x__xx_x_x windowType;

		private const int SliderScaleFactor = 10;
		/// <summary>
		/// The initialSync and initialRestart fields hold values that OnWindowClosed compares with
		/// the shared object's current properties. A mismatch in the sync group can lead to the
		/// prompt, and a mismatch in the restart pair leads to a separate call.
		/// </summary>
		private bool initialSyncOption2;
		private bool initialSyncOption1;
		private bool initialRestartOption;
		private string initialRestartText;
		private bool initialSyncOption3;
		private bool initialSyncOption4;
		private bool initialSyncOption5;
		private string initialSyncText1;
		private string initialSyncText2;
		private string initialSyncText3;
		/// <summary>
		/// Its flag is read by the close-request delegate each time that delegate runs, so its
		/// state at that moment decides whether the window closes.
		/// </summary>
		private _xx_____xx___xxx___x___ tabsBrowser;
		private List<_xxxx_x_xxxxx____xx____> tabEntries;
		private __xxx_xxxx_xxx__xxx__x__ tabsHost;
		private List<_x_xxxxxx_x_x_x_x_xx_xx> settingItems;
		private Dictionary<int, _x_xxxxxx_x_x_x_x_xx_xx> settingItemsById;

		/// <summary>
		/// Its Value is read on close and divided by 10 before being stored as a float, so a slider
		/// position of 15 is stored as 1.5.
		/// </summary>
		private Xwt.HSlider scaleSlider;
		private Xwt.Label label1;
		private Xwt.Label label2;
		private Xwt.HSlider slider2;
		private Xwt.CheckBox checkBox1;
		private Xwt.Button button1;
		private Xwt.CheckBox checkBox2;
		private Xwt.CheckBox checkBox3;
		private Xwt.CheckBox checkBox4;
		private Xwt.CheckBox checkBox5;
		private Xwt.CheckBox checkBox6;
		private Xwt.CheckBox checkBox7;
		private Xwt.CheckBox checkBox8;
		private Xwt.CheckBox checkBox9;
		private Xwt.CheckBox checkBox10;
		private Xwt.ComboBox comboBox1;
		private Xwt.ComboBox comboBox2;
		private Xwt.ComboBox comboBox3;
		private Xwt.ComboBox comboBox4;
		private Xwt.ComboBox comboBox5;
		private Xwt.ComboBox comboBox6;
		private Xwt.CheckBox checkBox11;
		private Xwt.CheckBox checkBox12;
		private Xwt.CheckBox checkBox13;
		private Xwt.CheckBox checkBox14;
		private Xwt.CheckBox checkBox15;
		private Xwt.CheckBox checkBox16;
		private Xwt.CheckBox checkBox17;
		private Xwt.CheckBox checkBox18;
		private Xwt.CheckBox checkBox19;
		private Xwt.CheckBox checkBox20;
		private Xwt.CheckBox checkBox21;
		private Xwt.CheckBox checkBox22;
		private Xwt.CheckBox checkBox23;
		private Xwt.CheckBox checkBox24;
		private Xwt.CheckBox checkBox25;
		private Xwt.CheckBox checkBox26;
		private Xwt.CheckBox checkBox27;
		private Xwt.CheckBox checkBox28;
		private Xwt.CheckBox checkBox29;
		private Xwt.CheckBox checkBox30;
		private Xwt.CheckBox checkBox31;
		private Xwt.CheckBox checkBox32;
		private Xwt.CheckBox checkBox33;
		private Xwt.CheckBox checkBox34;
		private Xwt.CheckBox checkBox35;
		private Xwt.CheckBox checkBox36;
		private Xwt.CheckBox checkBox37;
		private Xwt.ComboBox comboBox7;
		private Xwt.ComboBox comboBox8;
		private Xwt.CheckBox checkBox38;
		private Xwt.CheckBox checkBox39;
		private Xwt.LinkLabel linkLabel1;
		private Xwt.LinkLabel linkLabel2;
		private Xwt.TextEntry textEntry1;
		private Xwt.Label label3;
		private Xwt.CheckBox checkBox40;
		private Xwt.CheckBox checkBox41;
		private Xwt.CheckBox checkBox42;
		private Xwt.CheckBox checkBox43;
		private Xwt.CheckBox checkBox44;
		private Xwt.CheckBox checkBox45;
		private Xwt.CheckBox checkBox46;
		private Xwt.CheckBox checkBox47;
		private Xwt.CheckBox checkBox48;
		private Xwt.CheckBox checkBox49;
		private Xwt.CheckBox checkBox50;
		private Xwt.CheckBox checkBox51;
		private Xwt.CheckBox checkBox52;
		private Xwt.CheckBox checkBox53;
		private Xwt.CheckBox checkBox54;
		private Xwt.CheckBox checkBox55;
		private Xwt.CheckBox checkBox56;
		private Xwt.CheckBox checkBox57;
		private Xwt.CheckBox checkBox58;
		private Xwt.CheckBox checkBox59;
		private Xwt.CheckBox checkBox60;
		private Xwt.CheckBox checkBox61;
		private Xwt.CheckBox checkBox62;
		private Xwt.CheckBox checkBox63;
		private Xwt.CheckBox checkBox64;
		private Xwt.CheckBox checkBox65;
		private Xwt.ComboBox comboBox9;
		private Xwt.ComboBox comboBox10;
		private Xwt.ComboBox comboBox11;
		private Xwt.ComboBox comboBox12;
		private Xwt.ComboBox comboBox13;
		private Xwt.ComboBox comboBox14;
		private Xwt.ComboBox comboBox15;
		private Xwt.CheckBox checkBox66;
		private Xwt.CheckBox checkBox67;
		private Xwt.CheckBox checkBox68;
		private Xwt.ComboBox comboBox16;
		private Xwt.ComboBox comboBox17;
		private Xwt.ComboBox comboBox18;
		private Xwt.ComboBox comboBox19;
		private Xwt.ComboBox comboBox20;
		private Xwt.ComboBox comboBox21;
		private Xwt.TextEntry textEntry2;
		private Xwt.TextEntry textEntry3;
		private Xwt.Button button2;
		private Xwt.Button button3;
		private Xwt.CheckBox checkBox69;
		private Xwt.CheckBox checkBox70;
		private Xwt.CheckBox checkBox71;
		private Xwt.TextEntry textEntry4;
		private Xwt.TextEntry textEntry5;
		private Xwt.TextEntry textEntry6;
		private Xwt.CheckBox checkBox72;
		private Xwt.TextEntry textEntry7;
		private Xwt.PasswordEntry passwordEntry;
		private Xwt.Label label4;
		private Xwt.Label label5;
		private Xwt.Label label6;
		private Xwt.Label label7;
		private Xwt.Label label8;
		private Xwt.Label label9;
		/// <summary>
		/// Read on close and cast to int, which truncates toward zero, so a position of 7.9 is
		/// stored as 7.
		/// </summary>
		private Xwt.HSlider valueSlider;
		private Xwt.HSlider slider4;
		private string text1;
		private string text2;
		private string text3;
		private string text4;
		private string text5;
		private string text6;
		private string text7;

		private const int ControlWidth1 = 80;
		private const int ControlWidth2 = 280;
		private const int ControlWidth3 = 140;
		private const int ControlWidth4 = 250;
		private const int ControlWidth5 = 200;
		private const int ControlWidth6 = 150;
		private const int ControlWidth7 = 130;
		private const int ControlWidth8 = 90;
		private string text8;
		private Xwt.Widget currentContent;
		private const double UpperBound = 3d;
		private const double LowerBound = 1d;
		private const int DefaultSpacing = 20;
		/// <summary>
		/// Set by the field initializer, so it holds the UTC time at which the instance was
		/// created, just before the constructor body runs.
		/// </summary>
		private DateTime openedAtUtc = DateTime.UtcNow;

		/// <summary>
		/// mode and startupArgument are passed to the first setup call. The second setup call takes
		/// no arguments and runs after it, so it can rely on whatever the first call prepared.
		/// </summary>
		public _xx_xx___x__xxx__xx__x_x(__xx_x______x_____x_____ mode = __xx_x______x_____x_____._x_xxxxx_______xxxxx_xx_, string? startupArgument = null)
		{
			__x___xxx__x____xxxxxx(mode, startupArgument);
			_x_xx_x___x__x___xxxxxx();

			// With this subscription, the write-back and change checks in OnWindowClosed run each
			// time the Closed event fires for this window.
			Closed += OnWindowClosed;

			// The delegate stored here decides what a close request does. When the tabs browser's
			// flag is true, the request is handed to the tabs browser and this delegate does not
			// call Close. Only when the flag is false does the window itself close.
			_xx_x_x__xx_xx_xxx_____x = () =>
			{
				if (tabsBrowser._xx___x_x_x_xx_____x__)
				{
					tabsBrowser.___x_xxxx____x___x_();
				}
				else
				{
					Close();
				}
			};
		}

		/// <summary>
		/// Runs three stages in a fixed order: slider write-back, two independent change checks,
		/// then the per-item loop. The loop runs regardless of how either check turned out.
		/// </summary>
		private void OnWindowClosed(object? sender, EventArgs e)
		{
			__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxxxxx____x___xx_x__x = (float)scaleSlider.Value /
			                                                    10;
			__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xx_x_x__x__xxx____x = (int)valueSlider.Value;

			// The comparisons are joined with OR, so evaluation stops at the first mismatch and
			// any single difference is enough. String fields are compared with ==, which compares
			// contents, so equal text held in a different string instance is not a change.
			// initialSyncOption5 is compared only when UseSolidControlBackgrounds is true.
			// Otherwise that option never counts as changed.
			if (initialSyncOption1 !=
			    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx__x___x_x___x_xx__ ||
			    initialSyncOption2 !=
			    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx_x_____xx__x___xxx ||
			    initialSyncOption3 !=
			    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxxx______xx_x_xxx_x_ ||
			    initialSyncText1 != __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x____x_xxxx_x_xxxxx
			    || initialSyncText2 != __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___x_xx___x__x_x______ ||
			    initialSyncOption4 !=
			    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___xxx_____x_x__x___ ||
			    ((global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
			     && initialSyncOption5 !=
			     __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x___x_x_x_xxx___xx__x_) ||
			    initialSyncText3 !=
			    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_x_xxx_x_xx_)
			{
				// The call receives two texts from GetText and an array of two further texts as
				// its choices. Its return value is compared with a fifth text, and only an exact
				// match schedules the follow-up below.
				if (__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(
					    WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
						    _x____x__x_xx_x__x____x_("©¤ññ¯¥¡Ð§¯¶®¨³ÞËÖÕËÃÈõß«", "*ý]ÉÏ¬vñ\u009A\u0087>"), 0, false)
					    , WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
						    _x____x__x_xx_x__x____x_(
							    "\u00AD\u0099\u0096\u0092ij:KPLVRL \"0?\u0012F=\u0013\u000EðêàíæÈÜöÔ¢¤¶½¬²\u0082\u00A0\u009AhoT~yCN@",
							    "\u0093\u00A2·\u0091ô®\u008F½ó"), 1, false)
					    , new string[]
					    {
						    WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
							    _x____x__x_xx_x__x____x_(";õóúúò\u008DóÔË", "Gé|Ë¤øGi:R)Nø<Ä\u009E"), 0, false),
						    WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
							    _x____x__x_xx_x__x____x_("WiW^^V\u0011\u0008\"", "Ê@^«\u0002"), 0, false)
					    }) ==
				    WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
					    _x____x__x_xx_x__x____x_("MciPD\\\u0017\u0019\"=", "¼2\u00A0\u007FôQLË"), 0, false))
				{
					// Passes 100 and a callback. The callback calls the shared method with true
					// and returns false.
					_x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(100, () =>
					{
						__x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__xxx_x_xxxx___x___xx(true);
						return false;
					});
				}
			}


			// Evaluated independently of the block above. A change in this pair triggers the call
			// even when the sync group matched or the prompt result did not.
			if (initialRestartOption !=
			    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____xx__xx_x____x__xxx_ ||
			    initialRestartText != __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx
				    ._xx___x_____x__xxxx_xxx)
			{
				__x_x_xx____x____xx_x_x._xx_x_xxx_xxx______xxxx_();
			}

			// Each item returned for Guid.Empty gets the same call on its member, one call per
			// item. An empty result means no calls are made.
			foreach (___xx___xx_________xxxx statusBarInfo in __x_xx____xxx_x__xx___x
				         ._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
			{
				statusBarInfo._x__x____xxxx_x__x__x_x_._xx_xxx_xxx___x_xx__();
			}
		}
	}
}
