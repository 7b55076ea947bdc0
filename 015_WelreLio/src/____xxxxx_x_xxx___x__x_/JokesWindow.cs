/*
 * Shows a small window that pages through titled text entries read from an embedded resource.
 * LoadEntries parses the resource once into two static lists that every instance shares.
 * Initialize builds the widgets and shows the entry at an index held in a static field of another
 * class, and the previous and next buttons move that index with wrap-around before calling
 * ShowEntry. Initialize must run before the window is used. Showing the window sets the static
 * IsOpen flag, closing or disposing clears it, and disposing also advances the stored index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WelreLio.____xxxxx_x_xxx___x__x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
	public class JokesWindow : __xxx_x___x_xx____x_x_x
	{
		/// <summary>
		/// Parsed entry titles, filled once by LoadEntries; null until then, which is what
		/// LoadEntries checks to skip reparsing.
		/// </summary>
		private static List<string> titles;

		/// <summary>
		/// Entry bodies, paired with titles by position: a body is flushed into this list when the
		/// next title line appears or the input ends.
		/// </summary>
		private static List<string> bodies;

		private Label titleLabel;

		private _x__xxxx_xx__x_x_x_xx__._____x__x_xx__xxxxx_x___ textView;

		private Label counterLabel;

		private CheckBox optionCheckBox;

		/// <summary>
		/// Guards isOpen so that reads and writes of the flag from different threads go through one
		/// lock.
		/// </summary>
		private static readonly object openLock = new object();

		private static bool isOpen;

		/// <summary>
		/// Window height before the text view's reported size is added in the resize handler;
		/// Initialize and that handler use the literal 65.0 with the same value.
		/// </summary>
		private const int BaseHeight = 65;

		/// <summary>
		/// Static, so it reports whether any instance is currently shown; OnShown sets it, and
		/// OnClosed and Dispose clear it.
		/// </summary>
		public static bool IsOpen
		{
			get
			{
				lock (openLock)
				{
					return isOpen;
				}
			}
			private set
			{
				lock (openLock)
				{
					isOpen = value;
				}
			}
		}

		public JokesWindow(Widget parent)
			: base(parent)
		{
		}

		/// <summary>
		/// Parses the embedded resource into titles and bodies on the first call only; later calls
		/// return at once because titles is no longer null.
		/// </summary>
		private static void LoadEntries()
		{
			if (titles != null)
			{
				return;
			}
			string text;
			// The resource name and every literal below pass through DecodeString before use.
			using (Stream stream = Assembly.GetAssembly(typeof(JokesWindow)).GetManifestResourceStream(DecodeString("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087äÞÎ¶\u0098¶¢\u0095·\u008A\u0098ÐP_=nY\\", "X9è¾\u0019@·å")))
			{
				using StreamReader streamReader = new StreamReader(stream);
				text = streamReader.ReadToEnd();
			}
			// The replacement text for the first token depends on a static flag, so the flag's
			// value at first load fixes the parsed text for the rest of the process.
			text = text.Replace(DecodeString("", "\u008AÛm\u0092Õ) ôð´"), WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? DecodeString("Dcq", "\u008DÇ{6\u00193Eì¨æ\u00AD¶") : DecodeString("ý±¾¿", "V|xs\u0012£\r"));
			text = text.Replace(DecodeString("º´", "ûÙ7%Rø %kV"), DecodeString("|", "|kea;Q%"));
			titles = new List<string>();
			bodies = new List<string>();
			// Splitting on '\n' gives one element per line; for input "a\nb" that is "a" and "b".
			string[] lines = text.Split('\n');
			string body = "";
			foreach (string line in lines)
			{
				// A two-character prefix marks a title, and the rest of the line is the title.
				// Text gathered before the first title is flushed as a body when that title
				// arrives.
				if (line.StartsWith(DecodeString("ÈÒ", "¶\u008C2v©\rìP7")))
				{
					string title = line.Substring(2);
					titles.Add(title);
					// Empty bodies are not added, so a title directly followed by another title
					// contributes no body.
					if (body.Length > 0)
					{
						bodies.Add(body.Trim());
					}
					body = "";
				}
				else if (line.StartsWith(DecodeString("ÍÆÍúïù", "Æ-=o\u0004ÚxxÎNµ\u001C")))
				{
					// Lines with this six-character prefix are kept only while this flag is true;
					// the prefix is cut off and the remainder trimmed.
					if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_)
					{
						body = body + line.Substring(6).Trim() + DecodeString("\u0011", "\u0011Ç#;ó\u009B\u0014U*Ùu");
					}
				}
				else if (line.StartsWith(DecodeString("¬jduwhU\u0017", "»\u0015\u0080ªÔy^")))
				{
					// Lines with this eight-character prefix are likewise kept only under a second
					// flag.
					if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______)
					{
						body = body + line.Substring(8).Trim() + DecodeString("ô", "ì\u0092U*\u001C");
					}
				}
				else
				{
					// Unmarked lines are appended whole, followed by a decoded separator.
					body = body + line + DecodeString("\u009A", "QN\u0003í\u001BnæE,");
				}
			}
			// Flushes the last body, since no title line follows it.
			if (body.Length > 0)
			{
				bodies.Add(body.Trim());
			}
		}

		/// <summary>
		/// Builds the layout: a title row holding the title, counter and buttons, then the text
		/// view and the option checkbox, all inside a 1-pixel outer margin.
		/// </summary>
		public void Initialize()
		{
			LoadEntries();
			base.Width = 400.0;
			base.Height = 65.0;
			BackgroundColor = ___xxxxxx____x_x__xx_xxx.___xx____x_xxx____xx_xx;
			VBox content = new VBox
			{
				Margin = 1.0
			};
			base.Content = content;
			VBox vBox = new VBox
			{
				Margin = 10.0,
				Spacing = 0.0
			};
			content.PackStart(vBox);
			HBox hBox = new HBox
			{
				Spacing = 0.0
			};
			vBox.PackStart(hBox);
			Label label;
			titleLabel = (label = new __xx____x_x_xxx____x_xxx
			{
				VerticalPlacement = WidgetPlacement.Center
			});
			label.Font = titleLabel.Font.WithWeight(FontWeight.Bold);
			hBox.PackStart(titleLabel);
			textView = new _x__xxxx_xx__x_x_x_xx__._____x__x_xx__xxxxx_x___((Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__)2, false, true, false);
			textView._xxx__xx_x_x__xxx__xxx__._x_x___xxx_xxxx_xxx_x_xx._x_x__x_xx___x__x___(0, 0, 5, 5);
			textView.BackgroundColor = ___xxxxxx____x_x__xx_xxx.___xx____x_xxx____xx_xx;
			textView.MarginLeft = 10.0;
			textView.MarginBottom = 10.0;
			vBox.PackStart(textView);
			textView._xx_______x__xxx___x__x += delegate(object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx.____x_xx_x_x___x___xxxx e)
			{
				// Grows the window to fit: a reported size of 120 gives a height of 65 + 120 =
				// 185.
				base.Height = 65.0 + (double)e._x___xxxxx_xxxx___x;
			};
			optionCheckBox = new _xx__x_x__xxxxx_x_xx_x_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "\u0080ÜK2\u0091&æ"), 0, false));
			// The checkbox starts from the stored flag and its Toggled handler writes the flag
			// back, so the setting outlives the window.
			optionCheckBox.State = (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x____xx_xxxxxx__x___xx ? CheckBoxState.On : CheckBoxState.Off);
			optionCheckBox.Toggled += delegate
			{
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x____xx_xxxxxx__x___xx = ((optionCheckBox.State == CheckBoxState.On) ? true : false);
			};
			vBox.PackStart(optionCheckBox);
			Label counter;
			counterLabel = (counter = new __xx____x_x_xxx____x_xxx
			{
				VerticalPlacement = WidgetPlacement.Center,
				MarginRight = 5.0
			});
			_xx___x__xxx_______x__ previousButton = new _xx___x__xxx_______x__(DecodeString("ÚýùáØÐÑÑè\u0089±¨\u0089\u009D\u009F\u0087ÐO`u|GZ\u001EuK18<4\u0012F?\u0004\u0018ò¥â÷Ç", "n»>{ÕÓ\u0083îsÊÆçèïÿº\u0094ñ¿"), null)
			{
				VerticalPlacement = WidgetPlacement.Center,
				MinWidth = 18.0,
				MinHeight = 18.0
			};
			_xx___x__xxx_______x__ nextButton = new _xx___x__xxx_______x__(DecodeString("", "-ìxÛ\u0085\u0092;"), null)
			{
				VerticalPlacement = WidgetPlacement.Center,
				MinWidth = 18.0,
				MinHeight = 18.0
			};
			previousButton.__________xx_____x_x__ += delegate
			{
				// Steps back with wrap-around: with 5 entries, index 0 becomes -1 and is reset to
				// 4.
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x--;
				if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x == -1)
				{
					___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x = titles.Count - 1;
				}
				ShowEntry(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x);
			};
			nextButton.__________xx_____x_x__ += delegate
			{
				// Steps forward with wrap-around: with 5 entries, index 4 becomes 5 and is reset
				// to 0.
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x++;
				if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x == titles.Count)
				{
					___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x = 0;
				}
				ShowEntry(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x);
			};
			// PackEnd stacks widgets from the right edge, so the row reads counter, previous, next
			// from left to right.
			hBox.PackEnd(nextButton);
			hBox.PackEnd(previousButton);
			hBox.PackEnd(counter);
			// The stored index is shared and outlives the window, and Dispose increments it. It is
			// reset to 0 when it lies outside the current list, for example 5 when there are 5
			// titles.
			if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x >= titles.Count || ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x < 0)
			{
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x = 0;
			}
			ShowEntry(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x);
		}

		/// <summary>
		/// Shows the entry at index in the title label, text view and counter; index must be valid
		/// for both lists.
		/// </summary>
		private void ShowEntry(int index)
		{
			titleLabel.Text = titles[index];
			string text = bodies[index].Replace(DecodeString("û", "\u0001Î6ë"), DecodeString("°", "Þê·\u000F¾¢Vów¥"));
			textView.__xx__xx__x_x___xx_xxx_x = text;
			// Builds the counter from the one-based position and the total, each formatted with a
			// decoded format string, joined by a decoded separator.
			counterLabel.Text = (index + 1).ToString(DecodeString("c\u0004", " üEÊá£Ï?î%\u000C")) + DecodeString("\u001Bmi", "C\u008B-?\u0010Ï\\v") + titles.Count.ToString(DecodeString("\u0082ã", "çæ\u009E_\u0086Y"));
		}

		protected override void OnShown()
		{
			base.OnShown();
			// Marks the window as open only after the base class has handled showing.
			IsOpen = true;
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			IsOpen = false;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			textView.Dispose();
			// Advancing the shared index here means the next window opened starts at the following
			// entry; Initialize wraps it to 0 when it runs past the end.
			___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx____xxx_xx__x++;
			IsOpen = false;
		}

		/// <summary>
		/// Decodes data by XOR with a per-position mask; because XOR undoes itself, the same call
		/// with the same key also encodes. The key needs at least four characters, and empty data
		/// returns an empty string.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			// The seed is the char sum of the first four key characters, which wraps above 65535.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// With seed 300, the masks are 300 % 255 = 45 at i = 0 and 307 % 255 = 52 at i =
				// 1. Every mask stays below 255, so only a character's low eight bits change.
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
