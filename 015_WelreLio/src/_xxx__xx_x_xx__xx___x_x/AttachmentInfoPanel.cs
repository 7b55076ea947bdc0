using System;
using System.IO;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class AttachmentInfoPanel : Canvas
	{
		private __xxxx______xx___xxx_xx _host;

		private _x_xx_x___x__x___xxxxx _attachment;

		private Image _icon;

		private string _title;

		private const int IconSize = 64;

		private System.Collections.Generic.List<string> _lines = new System.Collections.Generic.List<string>();

		public AttachmentInfoPanel(__xxxx______xx___xxx_xx host)
		{
			_host = host;
			ButtonPressed += OnButtonPressed;
		}

		public void _xx_xx___xxxxxx____x___x(_x_xx_x___x__x___xxxxx attachment)
		{
			_attachment = attachment;
			bool isProgram = attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Program;
			if (_icon != null)
			{
				_icon.Dispose();
				_icon = null;
			}
			_icon = ____xxxxx_xxx__xx___x_x_._x__x_xx_x_x____x_xx(attachment, IconSize);
			if (isProgram)
			{
				_title = attachment._xxxx_x__x_xxx_x_xx_xxx_;
			}
			else
			{
				_title = Path.GetFileName(attachment._xx_xx_x__x___xxx_xx_x_x);
			}
			_lines.Clear();
			if (isProgram)
			{
				_lines.Add(attachment.____x_xxx__x__x_x_xxxxxx);
			}
			else
			{
				if (attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.MLaunch || attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.MWebPage)
				{
					_lines.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "éýëy)1=\u008F\u0085"), 0, false));
				}
				else if (attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.MFolder || attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.MLink)
				{
					string folder = attachment._xx_xx_x__x___xxx_xx_x_x;
					int index = folder.Replace('\\', '/').LastIndexOf('/');
					if (index > 0)
					{
						folder = folder.Substring(0, index);
					}
					_lines.Add(folder);
				}
				if (File.Exists(attachment._xx_xx_x__x___xxx_xx_x_x))
				{
					FileInfo fileInfo = new FileInfo(attachment._xx_xx_x__x___xxx_xx_x_x);
					long length = fileInfo.Length;
					string sizeText = ___xx__xx__xx___xxx_x_x.__xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<WelreLio._x_____x_xxxxxx__xx___x.INativeClientUtilities>()._x_xx__x_x_xxx_xx___x(length);
					_lines.Add(sizeText);
					_lines.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "P¬à|f½\u0090w"), 0, false) + DecodeString("\0a", "Â\u008B®=´'®\u0008") + ___xxx__xx__x_x__x_._xxxx___x__xx_xx_xxxx__(fileInfo.LastWriteTime, true));
					_lines.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ð8*ny«\u001Cy«"), 0, false) + DecodeString("):", "") + ___xxx__xx__x_x__x_._xxxx___x__xx_xx_xxxx__(fileInfo.CreationTime, true));
				}
				else if (!Directory.Exists(attachment._xx_xx_x__x___xxx_xx_x_x))
				{
					_lines.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u0080ÓØ)åÍ<k"), 0, false));
				}
			}
			QueueDraw();
		}

		private void OnButtonPressed(object sender, ButtonEventArgs args)
		{
			args.Handled = true;
			if (__xx____xxx_x_x__xxxxxx_.___x_x___xx_xx_x_x_xxx_x(args))
			{
				_host._xxx___xxxxx_x__x_xxx_ = _attachment;
				if (_host.___x__xxxx___xxxx______x)
				{
					_xxx__x_xx__x_x_x__xx_x_.__xxxxx________________(null);
				}
				else
				{
					_xxx__x_xx__x_x_x__xx_x_.____xxx_xxxxxx__xxx_xx_x(null, true);
				}
			}
			else if (args.MultiplePress == 2)
			{
				if (_attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Program)
				{
					____xxxxx_xxx__xx___x_x_._xx____x___xx__x_xxx_xx_(_attachment.____x_xxx__x__x_x_xxxxxx, true);
				}
				else
				{
					____xxxxx_xxx__xx___x_x_.__xx__xx_x_x_x_______xx(_attachment._xx_xx_x__x___xxx_xx_x_x);
				}
			}
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			ctx.DrawImage(_icon, 10.0, 10.0, 64.0, 64.0);
			double value = LayoutText(ctx, base.Bounds, draw: true);
			base.HeightRequest = value;
			ctx.MoveTo(0.0, 0.0);
			ctx.LineTo(base.Bounds.Width, 0.0);
			ctx.MoveTo(0.0, base.Bounds.Height);
			ctx.LineTo(base.Bounds.Width, base.Bounds.Height);
			ctx.SetColor(__x_____x_x_xxx__x_x_x_.__xx____xx________xx_x);
			ctx.SetLineWidth(0.5);
			ctx.Stroke();
		}

		private double LayoutText(Context ctx, Rectangle bounds, bool draw)
		{
			using (TextLayout textLayout = new TextLayout())
			{
				ctx.SetColor(__x_____x_x_xxx__x_x_x_.____x____x________xxxxx);
				double y = 10.0;
				double x = 84.0;
				textLayout.Font = base.Font.WithWeight(FontWeight.Bold);
				textLayout.Text = _title;
				textLayout.Width = bounds.Width - x - 10.0;
				if (draw)
				{
					ctx.DrawTextLayout(textLayout, x, y);
				}
				y += textLayout.GetSize().Height;
				textLayout.Font = base.Font;
				foreach (string item in _lines)
				{
					textLayout.Text = item;
					if (draw)
					{
						ctx.DrawTextLayout(textLayout, x, y);
					}
					y += textLayout.GetSize().Height;
				}
				y = System.Math.Max(y, 74.0);
				y += 10.0;
				return y;
			}
		}

		private static string DecodeString(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((uint)(c + i * 7) % 255u));
			}
			return new string(array);
		}
	}
}
