/*
 * Shows a small, non-resizable window that is hidden from the taskbar and stacks several controls.
 * Text typed into the first entry is read as DateTime ticks. The formatted date goes into a
 * disabled second entry and onto the clipboard. Below these come an item panel of two labeled
 * items with children, save and cancel buttons that pass this window to static members of
 * ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx, and an image button that logs press and
 * release to the console. A RoundedCanvas at the bottom paints an inset rounded rectangle. The
 * constructor calls Show itself, so creating the object displays it.
 */
using System;
using Xwt;
using Xwt.Drawing;
using Xwt.Backends;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class _x__x__x_xx_xx__x__xxxxx : Window
	{
		public _x__x__x_xx_xx__x__xxxxx()
		{
			this.ShowInTaskbar = false;
			this.Resizable = false;
			Title = Decode("1\u001D÷ïÅñòÃ\u008D÷Ô¬¿µ¥ª\u0080\u009EÓÕ\"]udj\u0005hZ[-'(", "");

			var box = new VBox();

			Content = box;

			var date = new _x__x_xx_x_xx_xxxx______ { PlaceholderText = Decode("Ask YANat - Use ctrl + s to save" , "×Ñ/qi`¼") };
			// This entry is disabled because it only shows output.
			var result2 = new _x__x_xx_x_xx_xxxx______() { PlaceholderText = Decode("ÕùëÃùÝÖ§é±¤þ\u0084Ì\u0080\u008Ep`~p>RE_Va)?&8\u0005\u0019R\u0011åõëµýÍÎ\u0091ÚÚæ®»«\u008B\u008C\u0094×\u008Ai-wwKYRX_7(" , "ÛshÙJ<"), Sensitive = false };

			date.Changed += (sender, e) =>
			{

				// The bounds check matters because new DateTime(long) throws outside the MinValue
				// to MaxValue tick range. For example, "-5" parses as a long but is rejected here
				// instead of throwing.
				if (long.TryParse(date.Text, out var ticks) && ticks >= DateTime.MinValue.Ticks && ticks <= DateTime.MaxValue.Ticks)
				{
					result2.Text = string.Format(Decode("\u0012@M9ø" , "Û7\u0012D%ïåÔÃ"), new DateTime(ticks));
					// Every edit that yields valid ticks overwrites the clipboard, not only the
					// final value.
					Clipboard.SetText(result2.Text);

				}
				else
				{

					result2.Text = Decode("" , "Q&mqËÎ@£ÚÍ\u0088");
				}
			};
			box.PackStart(date); box.PackStart(result2);
			__x_x_x____xxx___xxx_xx_ itemPanel = CreateItemPanel();
			itemPanel.WidthRequest = 400;

			box.PackStart(itemPanel);

			var cancelButton = new __x_xx___xx_x___x__x_xx_(Decode("Cancel" , "7nSþ'Sm\u008E·\tCk¦\u0014"));
			cancelButton.Clicked += (sender, e) =>
			{
				___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x_x_xxx__xxx__xx__xx__x(this);
			};

			Xwt.Button saveButton = new __x_xx___xx_x___x__x_xx_(Decode("Save" , "\u0005PôV®ÞÌ"));
			saveButton.Clicked += (sender, e) =>
			{
				___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x_x_xxxxxxxx_x__xxx_x_x(this, false);
			};
			box.PackStart(saveButton);

			box.PackStart(cancelButton);

			var iButton = new _x_xx__xxx__x_xx_x___xx(____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(Decode("i" , "\u0003m¾\";áàw\u0094ë\u0002Êù.ý[\u00906"), true).WithBoxSize(100), _x_xx__xxx__x_xx_x___xx._x_xxxxx__x_xx__x__x_x__._xx_xx__xx_xxx_xx__x__xx);

			box.PackStart(iButton);

			iButton.ButtonPressed += (sender, e) =>
			{
				// Marking the press as handled stops other handlers from processing the press.
				e.Handled = true;
				Console.WriteLine(Decode("pressed" , "bT\u0099_\u000BRæ0E-"));
			};
			iButton.ButtonReleased += (sender, e) =>
			{
				Console.WriteLine(Decode("released" , "§>lW"));
			};


			var roundedCanvas = new RoundedCanvas();
			box.PackStart(roundedCanvas);
			___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xx_xx_xxx_x__x_x_x__x(roundedCanvas, true);

			roundedCanvas.WidthRequest = 500;
			roundedCanvas.HeightRequest = 400;

			// The ticks entry gets focus so the user can type right away.
			date.SetFocus();

			Show();
		}


		private __x_x_x____xxx___xxx_xx_ CreateItemPanel()
		{

			var param = new __x_x_x____xxx___xxx_xx_()
			{
				HeightRequest = 100
			};

			TextItem firstItem = new TextItem(param, Decode("\u0015\u000F\r" , "r¾Eãß\u00A0\u001FÃ\u0017®"));
			// Child items are attached to their parent item, and only the two top-level items are
			// added to the panel itself.
			firstItem._x__x_xx_xxx__x_xxx__x_x(new TextItem(param, Decode("xk?REQ\u001B.&>22\u000C\t\0\u000E¡æúûÿÁÙ" , "ö×\u0081ÀéfÉ\u0011\u000CL")));
			firstItem._x__x_xx_xxx__x_xxx__x_x(new TextItem(param, Decode("P% 7*@\u0006\u0002\u0019\\÷âô¸ûÏËÒÞ°§³²" , "ø\u0083ñÎ\u001BaP\u008EÒ")));


			firstItem.______x_x__x_x__xxx_xx_ = true;

			TextItem secondItem = new TextItem(param, Decode("FnO" , "^~þ6\u0006oÎ\u0086ø"));

			secondItem._x__x_xx_xxx__x_xxx__x_x(new TextItem(param, Decode("Exec2[utab[le" , "×õÄA¥âBÕ")));

			secondItem.______x_x__x_x__xxx_xx_ = true;

			param._x__xxx__xxx___xx_____(firstItem);
			param._x__xxx__xxx___xx_____(secondItem);

			return param;
		}

		/// <summary>
		/// Uses the same XOR scheme as the dialog's Decode.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private class TextItem : _x_xxxxx__x__x_x_x_xx_x_
		{

			private string label;

			public TextItem(__x_x_x____xxx___xxx_xx_ owner, string text) : base(owner, 20, 20)
			{
				label = text;
			}

			/// <summary>
			/// The label is drawn in black and centered vertically. With bounds 20 high and text 14
			/// high, it starts 3 below bounds.Y.
			/// </summary>
			public override void _xxxxxx____x_xx_x___xx(Xwt.Drawing.Context ctx, Xwt.Rectangle bounds, bool highlighted)
			{
				// The layout is created and disposed on every draw.
				using (Xwt.Drawing.TextLayout layout = new Xwt.Drawing.TextLayout())
				{
					layout.Text = label;
					ctx.SetColor(Xwt.Drawing.Colors.Black);

					var height = layout.GetSize().Height;

					layout.Height = height;

					ctx.DrawTextLayout(layout, bounds.X, bounds.Y + (bounds.Height - height) / 2);
				}

			}
		}
		private class RoundedCanvas : Canvas
		{
			protected override void OnDraw(Xwt.Drawing.Context ctx, Rectangle dirtyRect)
			{
				// The rectangle is inset 50 on the left and right and 100 on the top and bottom.
				// For the 500×400 canvas requested above, starting at the origin, this gives a
				// 400×200 area at (50,100), filled with a corner radius of 5.
				var rect = Bounds;

				rect.X += 50;
				rect.Y += 100;
				rect.Width -= 100;
				rect.Height -= 200;

				ctx.RoundRectangle(rect, 5);
				ctx.SetColor(__x_____x_x_xxx__x_x_x_._xxx_xxx_xx_xx__xx___);
				ctx.Fill();
			}
		}
	}
}
