using Ixlerio;
using System.Reflection;
using WelreLio._xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x;
using WelreLio._xxxxxx__xx_x__x__x______;
using WelreLio.Platform;
using WelreLio.Platform.Xwt;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class TipsPopup : _xxxx_xx__x_xxx___x_xx_x
	{
		#region VARIABLES
		public static bool _x_xxxx__x__x___x__xx___
		{
			private set
			{
				lock (openLock)
				{
					isOpen = value;
				}
			}

			get
			{
				lock (openLock)
				{
					return isOpen;
				}
			}
		}

		static bool isOpen;

		const int DefaultHeight = 65;

		static List<string> tipTitles = null;
		static List<string> tipBodies = null;

		Label titleLabel;

		__xxx_xxxxxx_x_x_xxxx_ bodyEditor;

		Label counterLabel;

		CheckBox showCheckBox;
		#endregion

		#region CONSTRUCTORS
		public TipsPopup(Widget owner) : base(owner)
		{
		}

		static void LoadTips()
		{
			if (tipTitles != null)
				return;

			// Read raw: 
			string text;
			using (var stream = System.Reflection.Assembly.GetAssembly(typeof(TipsPopup)).GetManifestResourceStream(Decode("MHBlG]*$\u007F\u001C:\u0015\u0006\0\u0014ò§ÄþîÖøÖÂµ\u0097ª¸ð±¸Ü\u008Dy|", "")))
			using (var reader = new System.IO.StreamReader(stream))
			{
				text = reader.ReadToEnd();
			}
			text = text.Replace(Decode("\r!.\u000FE2\u0015\u001B", "áEó3\u001B¿D\tDVdC¤"), global::WelreLio.Common.RuntimeOptions.IsWindows ? Decode("fAW", "uw/\tyðòê||") : Decode("\u00AD\u0081\u008Eh", "N)\u0088îµNSEcÃ%M^\u0011"));
			text = text.Replace(Decode("´Ê", "_ù00?z,\u0015\u0004]\u0093oùD"), Decode("Ñ", ""));
			// Arrange into arrays:
			tipTitles = new List<string>();
			tipBodies = new List<string>();
			var lines = text.Split('\n');
			string body = "";
			foreach (var line in lines)
			{
				if (line.StartsWith(Decode("øÂ", "")))
				{
					var title = line.Substring(2);
					tipTitles.Add(title);
					if (body.Length > 0)
						tipBodies.Add(body.Trim());
					body = "";
					continue;
				}
				if (line.StartsWith(Decode("\u0013äïÜÉ\u009B", "w§`þÉ\u0004õb\"")))
				{
					if (!global::WelreLio.Common.RuntimeOptions.IsWindows)
						continue;
					body += line.Substring(6).Trim() + Decode("e", "@\u001Aó!\u000FnS¯ùZ'\u0095V");
					continue;
				}
				if (line.StartsWith(Decode("", "")))
				{
					if (!global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
						continue;
					body += line.Substring(8).Trim() + Decode("\u009F", "H\u0089Óï0ùµ");
					continue;
				}
				body += line + Decode("ß", "\u0007\"ÚÑY");
			}
			if (body.Length > 0)
				tipBodies.Add(body.Trim());
		}

		public void _xxxxx__xx______x_x_xx()
		{
			LoadTips();

			Width = 400;
			Height = 65;
			BackgroundColor = global::WelreLio.ThemeColors.Background;

			var root = new VBox
			{
				Margin = 1,
			};
			Content = root;

			var content = new VBox
			{
				Margin = 10,
				Spacing = 0
			};
			root.PackStart(content);

			var header = new HBox
			{
				Spacing = 0,
			};
			content.PackStart(header);

			titleLabel = new __xxx__x______x_x__x
			{
				VerticalPlacement = WidgetPlacement.Center
			};
			titleLabel.Font = titleLabel.Font.WithWeight(FontWeight.Bold);
			header.PackStart(titleLabel);

			bodyEditor = new __xxx_xxxxxx_x_x_xxxx_(Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_xx_xxxxxx___x_.Word, false, true, false);
			bodyEditor._xx_x_x_x__x__x__x____x_._x____xxxx_x___x_xx__xx._x_xxx__x_x_x__x___x(0, 0, 5, 5);
			bodyEditor.BackgroundColor = global::WelreLio.ThemeColors.Background;
			bodyEditor.MarginLeft = 10;
			bodyEditor.MarginBottom = 10;
			content.PackStart(bodyEditor);
			bodyEditor._________xx__xx__x___x__ += (sender, e) =>
			{
				Height = 65 + e.__x__x_x_xx________x__x;
			};

			showCheckBox = new ___xx__x_x___xxx_x__xxx_(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "¶\u0091¿.0`à"), 0))
			{
				State = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx_xxx___x__x_xx___xx_ ? CheckBoxState.On : CheckBoxState.Off
			};
			showCheckBox.Toggled += (sender, e) =>
			{
				__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx_xxx___x__x_xx___xx_ = showCheckBox.State == CheckBoxState.On;
			};
			content.PackStart(showCheckBox);

			counterLabel = new __xxx__x______x_x__x
			{
				VerticalPlacement = WidgetPlacement.Center,
				MarginRight = 5
			};

			var previousButton = new _x__x_x__xxxxxxx_xx___x(Decode("", "\u0093È\u00AD¨åõÌ\u009F¼"))
			{
				VerticalPlacement = WidgetPlacement.Center,
				MinWidth = 18,
				MinHeight = 18
			};
			var nextButton = new _x__x_x__xxxxxxx_xx___x(Decode("#\u0016àÎáûÈÆ\u0081òØ·\u00A0¦¶\u0090É§\u0098\u009Dcna7bRZAS-9\u007F\u0016:\u001E\u0019Z\u000Bìî", "~\u0084.F"))
			{
				VerticalPlacement = WidgetPlacement.Center,
				MinWidth = 18,
				MinHeight = 18
			};
			previousButton._xx_x_xxx_xxxxxxxx_x__ += (sender, e) =>
			{
				--__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__;
				if (__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__ == -1)
					__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__ = tipTitles.Count - 1;
				ShowTip(__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__);
			};
			nextButton._xx_x_xxx_xxxxxxxx_x__ += (sender, e) =>
			{
				++__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__;
				if (__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__ == tipTitles.Count)
					__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__ = 0;
				ShowTip(__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__);
			};
			header.PackEnd(nextButton);
			header.PackEnd(previousButton);
			header.PackEnd(counterLabel);

			if (__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__ >= tipTitles.Count || __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__ < 0)
				__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__ = 0;
			ShowTip(__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__);
		}

		static string Decode(string text, string seed)
		{
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(((int)chars[i]) ^ ((key + (i * 7)) % 255));
			return new(chars);
		}

		void ShowTip(int index)
		{
			titleLabel.Text = tipTitles[index];
			var body = tipBodies[index].Replace(Decode("\u0091", ""), Decode("¿", "Ùç\u0088UêC"));

			bodyEditor.____xx_xx_xx_xx_x_xx__ = body;

			counterLabel.Text = (index + 1).ToString(Decode("\u008Dú", "")) + Decode("ëýù", "¨Èaø¸<") + tipTitles.Count.ToString(Decode("\u009Dê", "ñí\u007Ft"));
		}

		#endregion

		#region EVENTS

		protected override void OnShown()
		{
			base.OnShown();
			_x_xxxx__x__x___x__xx___ = true;
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			_x_xxxx__x__x___x__xx___ = false;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			bodyEditor.Dispose();
			__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xxxxxxxxx_____xxx__++;
			_x_xxxx__x__x___x__xx___ = false;
		}

		static readonly object openLock = new object();
		#endregion
	}
}
