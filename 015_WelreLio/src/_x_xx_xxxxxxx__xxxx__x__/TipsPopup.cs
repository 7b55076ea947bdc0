/*
 * Shows a popup that steps through tips read from an embedded text resource. LoadTips parses that
 * resource a single time into two parallel static lists of titles and bodies, which all instances
 * share. Initialize must be called before the popup is used: it builds the layout and wires
 * previous and next buttons, which move a tip index kept in a shared settings object and wrap at
 * both ends. ShowTip displays the tip at one index. A static IsShowing flag is set when the popup
 * is shown and cleared when it is closed or disposed.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using ___xx_xx_xx_x_xxxx___x_x;
	using Ixlerio._x_xx___x_xxx_x_x___xxx_;
	using Ixlerio.___xxx________xx_xxx___;
	using Xwt;
	using Xwt.Drawing;

	public class TipsPopup : _xxxxxx____xxxx__xxx_x_
	{
		/// <summary>
		/// Height of the popup without the tip view. The resize handler adds the tip view's height
		/// to it.
		/// </summary>
		private const int BaseHeight = 65;

		/// <summary>
		/// Lock object that guards only isShowing. The tip lists are not locked.
		/// </summary>
		private static readonly object syncRoot = new object();

		/// <summary>
		/// Stays null until LoadTips runs, so it also serves as the already-loaded check. Entry i
		/// matches entry i of tipBodies.
		/// </summary>
		private static List<string> tipTitles;

		private static List<string> tipBodies;

		private static bool isShowing;

		private Label titleLabel;

		private ___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_ tipView;

		private Label counterLabel;

		private CheckBox showAtStartupCheckBox;

		public static bool IsShowing
		{
			get
			{
				lock (syncRoot)
				{
					return isShowing;
				}
			}
			private set
			{
				lock (syncRoot)
				{
					isShowing = value;
				}
			}
		}

		public TipsPopup(Widget parent)
			: base(parent)
		{
		}

		private static void LoadTips()
		{
			if (tipTitles != null)
			{
				return;
			}
			string text;
			using (Stream stream = Assembly.GetAssembly(typeof(TipsPopup)).GetManifestResourceStream(Decode("n)-\r$<\r\u0005\\=åôåáóÓ\u0084åÑÏµ\u0099±£\u0096¶\u0095\u0099ÓS^:oZ]", "\u0012{\u0091\u001BUîqTµÝgÀÓ9`")))
			{
				using (StreamReader reader = new StreamReader(stream))
				{
					text = reader.ReadToEnd();
				}
			}
			// Before parsing, placeholder text in the resource is replaced with text that depends
			// on PlatformInfo.IsGtk.
			text = text.Replace(Decode("6\u0008ñæ¾ÛòÂ", "\u00044âZé\r1ÉQtÇ\u001D"), WelreLio.Common.PlatformInfo.IsGtk ? Decode("Szz", "") : Decode("\u0080¾£´", ""));
			text = text.Replace(Decode("Ôê", ""), Decode("\u0092", "Ã!ù¹E#r\u000C!\u0016"));
			tipTitles = new List<string>();
			tipBodies = new List<string>();
			// Each line is sorted by its prefix. A title prefix starts a new tip. Two other
			// prefixes mark lines that are kept only when IsGtk or SupportsAccessibleText is true.
			// Any other line is added to the current body.
			string[] lines = text.Split('\n');
			string body = "";
			foreach (string line in lines)
			{
				if (line.StartsWith(Decode("@J", "ÅÛîÒ\u0012*")))
				{
					// Drops the first two characters, which make up the title marker.
					string title = line.Substring(2);
					tipTitles.Add(title);
					// A new title closes the body gathered so far. A body is added only if it is
					// non-empty.
					if (body.Length > 0)
					{
						tipBodies.Add(body.Trim());
					}
					body = "";
				}
				else if (line.StartsWith(Decode("õþÅâç\u0081", "\u0015Û·ï\u008Fßx")))
				{
					if (WelreLio.Common.PlatformInfo.IsGtk)
					{
						// Removes the six-character prefix, trims the line, and adds the line with
						// a decoded separator.
						body = body + line.Substring(6).Trim() + Decode(":", "");
					}
				}
				else if (line.StartsWith(Decode("î©©ªº«\u0090Ð", "")))
				{
					if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
					{
						body = body + line.Substring(8).Trim() + Decode("è", "");
					}
				}
				else
				{
					body = body + line + Decode("Q", "*/\u0091p¢Ó®");
				}
			}
			// The body of the last tip has no title after it, so it is added here after the loop.
			if (body.Length > 0)
			{
				tipBodies.Add(body.Trim());
			}
		}

		public void Initialize()
		{
			LoadTips();
			base.Width = 400.0;
			base.Height = BaseHeight;
			BackgroundColor = global::Styling.UiColors.ControlBackground;
			VBox outerBox = new VBox
			{
				Margin = 1.0
			};
			Content = outerBox;
			VBox innerBox = new VBox
			{
				Margin = 10.0,
				Spacing = 0.0
			};
			outerBox.PackStart(innerBox);
			HBox headerBox = new HBox
			{
				Spacing = 0.0
			};
			innerBox.PackStart(headerBox);
			titleLabel = new ____xx_x______x_xx__x_
			{
				VerticalPlacement = WidgetPlacement.Start
			};
			titleLabel.Font = titleLabel.Font.WithWeight(FontWeight.Bold);
			headerBox.PackStart(titleLabel);
			// The tip view reports its height through the resize event below. The popup then
			// becomes BaseHeight plus that height, so it fits the tip's text.
			tipView = new ___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_(___xxxxxxx_x_x___x__xx._xxx____x_xxx___xx_, false, true, false);
			tipView._xx_x_xx__x_xx_x__x_x.Organizer._x_x____xx_xxxx__xxx___(0, 0, 5, 5);
			tipView.BackgroundColor = global::Styling.UiColors.ControlBackground;
			tipView.MarginLeft = 10.0;
			tipView.MarginBottom = 10.0;
			innerBox.PackStart(tipView);
			tipView.___xxxx_x_x__x_x__xx____ += delegate(object sender, EditorResizeEventArgs e)
			{
				base.Height = BaseHeight + e.Height;
			};
			showAtStartupCheckBox = new _xx__xx_xxx__xxxx_____xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("ÐòÃÅßÐ\u0090\u0091¥£©Ï»\u0087\u0099\u008AQeci`\\|B\\6?')", "?îè}\u008Bzõ¡\u0082"), 0, false));
			// The checkbox starts from a settings flag and writes its state back to that flag each
			// time it is toggled.
			showAtStartupCheckBox.State = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x___x__xx_x_x_xx__x_x_ ? CheckBoxState.On : CheckBoxState.Off;
			showAtStartupCheckBox.Toggled += delegate
			{
				_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x___x__xx_x_x_xx__x_x_ = showAtStartupCheckBox.State == CheckBoxState.On;
			};
			innerBox.PackStart(showAtStartupCheckBox);
			counterLabel = new ____xx_x______x_xx__x_
			{
				VerticalPlacement = WidgetPlacement.Start,
				MarginRight = 5.0
			};
			_x__xxxx_x____xx_____x previousButton = new _x__xxxx_x____xx_____x(Decode("", "nýgÝQ\u0008\u009DÄËûý\u0008N"), (string)null)
			{
				VerticalPlacement = WidgetPlacement.Start,
				MinWidth = 18.0,
				MinHeight = 18.0
			};
			_x__xxxx_x____xx_____x nextButton = new _x__xxxx_x____xx_____x(Decode("\u0099¼¾\u00A0\u009B\u0091\u009E\u0090(IqhI]_G\u0010\u000C!2=\u0004\u001BA4\u0008ðÿý÷Ó\u0089àÐÄ·ä¡¶¸", "\u0004\u0018bO÷@`×0ù8§É"), (string)null)
			{
				VerticalPlacement = WidgetPlacement.Start,
				MinWidth = 18.0,
				MinHeight = 18.0
			};
			// Previous wraps from -1 to the last tip, and next wraps from Count back to 0. For
			// example, with 5 tips, pressing previous at index 0 gives -1, which becomes 4.
			previousButton._xx__xxxxxxxx_xx_x_xxx__ += delegate
			{
				_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x--;
				if (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x == -1)
				{
					_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x = tipTitles.Count - 1;
				}
				ShowTip(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x);
			};
			nextButton._xx__xxxxxxxx_xx_x_xxx__ += delegate
			{
				_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x++;
				if (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x == tipTitles.Count)
				{
					_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x = 0;
				}
				ShowTip(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x);
			};
			headerBox.PackEnd(nextButton);
			headerBox.PackEnd(previousButton);
			headerBox.PackEnd(counterLabel);
			// The stored index can be out of range, for example after Dispose has advanced it past
			// the end, so it is reset to 0 before the first tip is shown.
			if (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x >= tipTitles.Count || _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x < 0)
			{
				_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x = 0;
			}
			ShowTip(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x);
		}

		/// <summary>
		/// Sets the title, the body after a single-character substitution, and a counter built from
		/// the one-based position and the total count.
		/// </summary>
		private void ShowTip(int index)
		{
			titleLabel.Text = tipTitles[index];
			string body = tipBodies[index].Replace(Decode("D", "\u001FJa\u0083ökÐÌ«b4Ñ"), Decode("ù", "\\:±\u0091k"));
			tipView._xxxx_x_xxxxxxx__x_xx__x = body;
			counterLabel.Text = (index + 1).ToString(Decode("E\"", "")) + Decode("", "") + tipTitles.Count.ToString(Decode("ðõ", ""));
		}

		protected override void OnShown()
		{
			base.OnShown();
			IsShowing = true;
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			IsShowing = false;
		}

		/// <summary>
		/// Moves the stored index forward so that the next popup opens on the following tip. For
		/// example, with 5 tips, index 4 becomes 5, and Initialize then resets it to 0.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			tipView.Dispose();
			_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x____x_x_xxx_x++;
			IsShowing = false;
		}

		/// <summary>
		/// Same scheme as the other Decode: characters are XORed with (sum of the first four key
		/// characters + 7i) % 255.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (uint)((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
