/*
 * Shows a change log in a window, one titled entry per page, with previous and next buttons that
 * wrap around and a check box bound to a stored setting. LoadChangeLog parses an embedded manifest
 * resource once into two static lists that ShowPage reads at the same index. Callers construct the
 * window and then call Initialize, which loads the log, builds the widgets and shows the stored
 * page. The page index lives in a static setting that outlives the window, and a lock-guarded
 * static flag reports whether a window is showing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xwt;
using WelreLio.Common;
using WelreLio.sync;
using Ixlerio.Interface.Events;
using static WelreLio.Common.GeneralO;
using Newtonsoft.Json;
using static Ixlerio.Database.GeneralO;
using static Ixlerio.StringO;
using Xwt.Drawing;
using static WelreLio.sync.___xxxxx___xx__xxx___x.__x_x_______x_x__x___xx;
using WelreLio.AppSettings.Commands;

namespace WelreLio._xxxxxx_x_x_____x______
{
	public class ChangeLogWindow : _xx_x_x_____xx_xx_x___x_
	{
		/// <summary>
		/// Filled together by LoadChangeLog and shared by every instance; ShowPage reads entry i of
		/// both lists for page i.
		/// </summary>
		private static List<string> versionTitles;//change log version titles
		private static List<string> changeLogs;//change logs

		private Label titleLabel;
		private WelreLio._xxxxxx_x_x_____x______._x__x_xxxx___x___xx_x_._x____xxxx_xxx____x_x__ changeLogView;
		private Label pageLabel;
		private CheckBox openOnStartupCheckBox;

		/// <summary>
		/// Height with no log text; the view's size event adds a value from its arguments on top of
		/// this.
		/// </summary>
		private const int BaseHeight = 65;

		private static bool isOpen;//is open

		public static bool IsOpen
		{
			// Reads and writes go through isOpenLock, so the flag can be checked from other
			// threads.
			get { lock (isOpenLock) { return isOpen; } }
			private set { lock (isOpenLock) { isOpen = value; } }
		}
		private static readonly object isOpenLock = new object();

		public ChangeLogWindow(Widget parent) : base(parent)
		{
		}

		/// <summary>
		/// Splits the resource into lines and walks them once, collecting the text between one
		/// title line and the next as that title's body.
		/// </summary>
		private static void LoadChangeLog()
		{
			// The null check keeps the load to once per process, since the lists are static.
			if (versionTitles == null)
			{
				using (Stream stream = Assembly.GetAssembly(typeof(ChangeLogWindow)).GetManifestResourceStream(DecodeString("", "RwÌt=¯ç\u0005j±\u0015")))
					using (StreamReader reader = new StreamReader(stream))
					{
						var text = reader.ReadToEnd();
						versionTitles = new List<string>();
						changeLogs = new List<string>();
						// Line endings are normalised before the split on '\n', and the
						// replacement text differs on Mac, so every line is cut the same way.
						var lines = text.Replace(DecodeString("k[DQk\u0008?=", "\u008C\u0083õ\"@"), WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? DecodeString("\n=3", "") : DecodeString("{K4!", ""))
							.Replace(DecodeString("\t\u0001", ""), DecodeString("\u0003", "\nt\u0099ð"))
							.Split('\n');
						string currentLog = "";
						foreach (var line in lines)
							if (line.StartsWith(DecodeString("~D", "Éá\u008F\"vgjÁ]")))
							{
								// Drops the two-character marker so only the title text is kept.
								var title = line.Substring(2);
								versionTitles.Add(title);
								// The body collected so far belongs to the previous title and is
								// stored only if it is non-empty.
								if (currentLog.Length > 0)
									changeLogs.Add(currentLog.Trim());
								currentLog = "";
							}
							else if (line.StartsWith(DecodeString("JOVs\u0010p", "ÀªìÎý1\u0086·´\u001BÊ\r÷")))
							{
								// Lines with this prefix are kept only on Mac, with the
								// six-character prefix removed and the rest trimmed.
								if (WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
									currentLog += line.Substring(6).Trim() + DecodeString("J", "÷Ãæ\u009D±h4Õ\u0018");
							}
							else if (line.StartsWith(DecodeString("n))*:+\u0010P", "")))
							{
								// The same for Windows, with an eight-character prefix.
								if (WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows)
									currentLog += line.Substring(8).Trim() + DecodeString("-", "");
							}
							else
								currentLog += line + DecodeString("è", "\u0002ñ\u0018ÖÈáó");
						// The last body has no following title line to flush it, so it is added
						// here.
						if (currentLog.Length > 0)
							changeLogs.Add(currentLog.Trim());
					}
			}
		}

		/// <summary>
		/// Must run after construction, because the constructor builds nothing.
		/// </summary>
		public void Initialize()
		{
			LoadChangeLog();
			Width = 400;
			Height = BaseHeight;
			BackgroundColor = _x_x_xx_x__xx___x_xxx_.PopupBackground;
			var outerBox = new VBox() { Margin = 1 };
			Content = outerBox;

			var mainBox = new VBox() { Margin = 10, Spacing = 0 };
			outerBox.PackStart(mainBox);

			var headerBox = new HBox() { Spacing = 0 };
			mainBox.PackStart(headerBox);

			titleLabel = new __x_xx_x_x__xxxxxxxx___x() { VerticalPlacement = WidgetPlacement.Center };
			titleLabel.Font = titleLabel.Font.WithWeight(FontWeight.Bold);
			headerBox.PackStart(titleLabel);

			changeLogView = new WelreLio._xxxxxx_x_x_____x______._x__x_xxxx___x___xx_x_._x____xxxx_xxx____x_x__(Ixlerio.__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x.MarkDown, false, true, false);
			changeLogView.___xx____x___x_xx___xxxx.______xxx____xxxx_xx_x_._______xx_x_x____xxxxxx_(0, 0, 5, 5);
			changeLogView.BackgroundColor = _x_x_xx_x__xx___x_xxx_.PopupBackground;
			changeLogView.MarginLeft = 10;
			changeLogView.MarginBottom = 10;
			mainBox.PackStart(changeLogView);
			changeLogView.___xx_____xxxxx_xxx_x_x_ += (sender, e) =>
			{
				// Keeps the window as tall as the base plus the size the view reports, so the
				// window grows with the log text.
				Height = BaseHeight + e._x__xxxx__x__xxxxxxx__xx;
			};

			openOnStartupCheckBox = new _xx____xxx_xx_x_x_xxxx_x(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", ""), 0, false));
			// The box starts from the stored setting and writes each toggle straight back.
			openOnStartupCheckBox.State = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x_____xx_x_x___x_xxx ? CheckBoxState.On : CheckBoxState.Off;
			openOnStartupCheckBox.Toggled += (sender, e) =>
			{
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x_____xx_x_x___x_xxx = openOnStartupCheckBox.State == CheckBoxState.On;
			};
			mainBox.PackStart(openOnStartupCheckBox);

			pageLabel = new __x_xx_x_x__xxxxxxxx___x() { VerticalPlacement = WidgetPlacement.Center, MarginRight = 5 };

			var previousButton = new _x_x__xx__x__x__xxxxxx__(DecodeString("", ""), null) { VerticalPlacement = WidgetPlacement.Center, MinWidth = 18, MinHeight = 18 };
			var nextButton = new _x_x__xx__x__x__xxxxxx__(DecodeString("Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯Áâ÷úÁØ\u009Cûµ³ºº²\u0090Ä¿\u009Dxs erD", ""), null) { VerticalPlacement = WidgetPlacement.Center, MinWidth = 18, MinHeight = 18 };

			previousButton._xx_xxxxxxx_x__xxx__ += (sender, e) =>
			{
				// Steps back and wraps; with 4 entries, 0 becomes -1 and then 3.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___--;
				if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___ == -1)
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___ = versionTitles.Count - 1;
				ShowPage(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___);
			};

			nextButton._xx_xxxxxxx_x__xxx__ += (sender, e) =>
			{
				// Steps forward and wraps; with 4 entries, 3 becomes 4 and then 0.
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___++;
				if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___ == versionTitles.Count)
					___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___ = 0;
				ShowPage(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___);
			};

			headerBox.PackEnd(nextButton);
			headerBox.PackEnd(previousButton);
			headerBox.PackEnd(pageLabel);

			// A stored index outside the current list, from a shorter log or from the increment in
			// Dispose, falls back to the first page.
			if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___ >= versionTitles.Count || ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___ < 0)
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___ = 0;
			ShowPage(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___);
		}

		private void ShowPage(int index)
		{
			titleLabel.Text = versionTitles[index];
			// The body passes through one text replacement before it is handed to the Markdown
			// view.
			var log = changeLogs[index].Replace(DecodeString("Ö", "©åNþè3\u0008_N"), DecodeString("\u008A", ""));
			changeLogView._xx____x___xx_x_xxx_x_x = log;
			// Shows the one-based page number and the total; index 0 of 5 entries gives the
			// numbers 1 and 5 joined by a separator.
			pageLabel.Text = (index + 1).ToString(DecodeString("\u0088ý", "§Iµ ú\u0097¦\u001FDÀ±\u00A0<Ç")) + DecodeString("¼\u008C\u008A", "mÊ\u0013Q<\"¶)Ä") + versionTitles.Count.ToString(DecodeString("o\u0018", "\u0083\u008F,á9Ü\u001B"));
		}

		protected override void OnShown()
		{
			base.OnShown();
			IsOpen = true;
		}

		/// <summary>
		/// Adds the first four key characters into a seed and XORs each character with (seed + 7 ×
		/// position) mod 255; with a seed of 100, position 2 uses 114. XOR is its own inverse, so
		/// the same call turns plain text into data and back.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			IsOpen = false;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			changeLogView.Dispose();
			// Moves the stored page on by one so the next window opens at the following entry;
			// past the end, Initialize resets it to 0.
			___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxx___x_x_xxx_xxx___++;
			IsOpen = false;
		}
	}
}
