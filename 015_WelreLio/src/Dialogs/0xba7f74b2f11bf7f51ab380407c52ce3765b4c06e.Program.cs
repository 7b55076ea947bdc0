/*
 * A debug window and an overlay test window; each constructor calls Show itself, so creating one
 * displays it. The debug window turns a typed tick count into a formatted date and copies that
 * date to the clipboard. It also holds a sample two-root node tree, buttons that open the
 * inspector and the log, an icon button that writes to the console when pressed and released, and
 * a draggable canvas that fills an inset rounded rectangle. The overlay window places a button and
 * a draggable label on a red canvas. Each class keeps its own copy of the XOR Decode helper.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs
{
	public class DebugWindow : Window
	{
		public DebugWindow()
		{
			ShowInTaskbar = false;
			Resizable = false;
			Title = Decode(
				"",
				"Y{¯£ÆÝ.>");

			VBox vBox1 = new VBox();
			this.Content = vBox1;

			var ticksEntry = new InputEntry
			{
				PlaceholderText =
					Decode(
						"¸kxvh\u0001D@XZd-=+\r\u0006\u001aU8âþôÌöËÈ\u0094Ó§»µ",
						"{¶+\u00a0\r?\u008f{")
			};
			// Used only for output and never editable; it receives the converted date or a
			// fallback text.
			var dateEntry = new InputEntry
			{
				PlaceholderText =
					Decode(
						"",
						"Ê¹ãéfÀ´ýbÃh\u0006\u0097"),
				
				Sensitive = false
			};

			// Runs on every edit. The range check is needed because the DateTime constructor
			// throws for ticks outside MinValue..MaxValue. "0" gives DateTime.MinValue, while "-1"
			// or non-numeric text gives the fallback text. Each valid keystroke also overwrites
			// the clipboard.
			ticksEntry.Changed += delegate
			{
				long ticks = 0;
				if (long.TryParse(ticksEntry.Text, out ticks) &&
				    ticks >= DateTime.MinValue.Ticks && ticks <= DateTime.MaxValue.Ticks)
				{
					dateEntry.Text = string.Format(
						Decode(
							"\u001f[H>ý",
							"¾b«\u0097ó")
						, new DateTime(ticks));
					
					Clipboard.SetText(dateEntry.Text);
				}
				else
				{
					dateEntry.Text = Decode(
						"",
						"5w Gà&¹");
				}
			};
			vBox1.PackStart(ticksEntry);
			vBox1.PackStart(dateEntry);

			var tree = CreateTree();
			tree.WidthRequest = 400;
			vBox1.PackStart(tree);

			var inspectorButton = new TextButton(
				Decode(
					"",
					"\u0012ÆÓèjvh["));
			inspectorButton.Clicked += delegate
			{
				DevTools.
					Instance.ShowInspector(this);
			};

			var logButton = new TextButton(
				Decode(
					"\u000193;E?\u0007\u001Bïìîäù\u0084øÚØ¤¨¹",
					"0\u0086º×îæÅ"));
			logButton.Clicked += delegate
			{
				DevTools.
					Instance.
					ShowLog(this, false);
			};

			vBox1.PackStart(logButton);

			vBox1.PackStart(inspectorButton);

			var iconButton =
				new IconButton(
					ImageStore.Load(
						Decode(
							"x[_\u0003:.?3J/\u0017\n\u00eb\u00f3\u00e1\u00e5\u00b2\u00ea\u00c7Ð\u00df\u00da\u00b5\u00e3\u0097´\u0090\u0087\u0095\u0085²ij{SKNX\u0019N++",
							""), true).WithBoxSize(100), IconButton.
							IconStyle.Flat);

			vBox1.PackStart(iconButton);

			iconButton.ButtonPressed +=
				(sender, args) =>
				{
					// Marks the press as handled before logging it. The release handler below logs
					// without setting Handled.
					args.Handled = true;
					Console.WriteLine(
						Decode(
							"E{ahLDaJZ5>1?",
							"ý}\u009Fëóº¯¶J¬"));
				};
			iconButton.ButtonReleased +=
				(sender, args) =>
				{
					Console.WriteLine(
						Decode(
							"",
							"Jß|ª\u0001êC"));
				};


			var accentCanvas = new AccentCanvas();
			vBox1.PackStart(accentCanvas);
			DevTools.Instance.SetDraggable(accentCanvas, true);

			accentCanvas.WidthRequest = 500;
			accentCanvas.HeightRequest = 400;

			// Puts the cursor in the tick entry so a tick count can be typed straight away.
			ticksEntry.SetFocus();

			Show();
		}

		/// <summary>
		/// A tree row that draws its fixed text in black, left-aligned and centered vertically.
		/// </summary>
		private class TextNode : NodeTreeItem
		{
			private string _text;

			public TextNode(
				NodeTree tree, string text
			) : base(tree, 20, 20)
			{
				_text = text;
			}

			public override void Draw(
				Context context,
				Rectangle bounds,
				bool selected)
			{
				using (var layout = new TextLayout())
				{
					layout.Text = _text;
					context.SetColor(Colors.Black);

					// Centers the text vertically: a row 20 high with text 14 high starts drawing
					// at bounds.Y + 3.
					var textHeight = layout.GetSize().Height;
					layout.Height = textHeight;

					context.DrawTextLayout(
						layout,
						bounds.X,
						bounds.Y +
						(bounds.Height - textHeight) / 2);
				}
			}
		}

		/// <summary>
		/// Fills the widget bounds minus 50 on each side horizontally and 100 on each side
		/// vertically. At the requested 500×400, that is a 400×200 rectangle at (50,100) in the
		/// Highlight color.
		/// </summary>
		private class AccentCanvas : Canvas
		{
			protected override void OnDraw(
				Context context, Rectangle dirtyRect)
			{
				var rect = Bounds;
				rect.X += 50;
				rect.Y += 100;
				rect.Width -= 100;
				rect.Height -= 200;

				context.RoundRectangle(rect, 5);
				context.SetColor(
					Palette.Highlight
				);
				context.Fill();
			}
		}

		private static string Decode(
			string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] +
			                      key[3]); // A pseudo-random seed 
			var chars = text.ToCharArray();

			for (var i = 0; i < chars.Length; i++)
				chars[i] =
					(char)(chars[i] ^
					       ((seed + (i * 7)) %
					        255));

			return new string(chars);
		}

		/// <summary>
		/// Builds a 100-high tree with two roots, both expanded; the first has two children and the
		/// second has one.
		/// </summary>
		private NodeTree CreateTree()
		{
			var tree = new NodeTree();
			tree.HeightRequest = 100;

			var firstRoot =
				new TextNode(
					tree,
					Decode(
						"\u000f)+",
						"r-·è2$|\u009F+"));
			firstRoot.AddChild(
				new TextNode(
					tree,
					Decode(
						"\u0005\0Zõàê¶ñËÅ×Õ©¢½¡ü\u008d\u009f\u009c\u009aeu",
						"")));
			firstRoot.AddChild(
				new TextNode(
					tree,
					Decode(
						"ýöõÀß\u0093Û\u00ad¤ï¢µ\u0081Ë\u0096\u0090gnjdsGN",
						"oe=~\u009D+`óøO¼")));
			firstRoot.IsExpanded = true;

			var secondRoot =
				new TextNode(
					tree,
					Decode(
						"`L-",
						"\u0086ÌòíÃ|_ZX"));
			secondRoot.AddChild(
				new TextNode(
					tree,
					Decode(
						"j|h\u0001\\JW", "¥\u00D8¿°¤»¬Ä]")));
			secondRoot.IsExpanded = true;

			tree.AddRoot(firstRoot);
			tree.AddRoot(secondRoot);

			return tree;
		}
	}

	public class OverlayTestWindow : Window
	{
		public OverlayTestWindow()
		{
			Width = 200;
			Height = 100;

			var button =
				new TextButton(
					Decode(
						"&\u0004\u001dX",
						"j'9\u0099\u0094Iò6aà'"));
			var label = new TextLabel(Decode("", ""));
			// The canvas is pure red and the label pure green so their edges stand out while
			// dragging the label.
			var canvas = new Canvas { BackgroundColor = new Color(1, 0, 0) };


			// Attaches a handle with two callbacks: the first always returns false and the second
			// always returns Rectangle.Zero.
			DevTools.Instance.AttachHandle(this, canvas, 42, 10,
				(item, x, y,
					pointerButton) => false, () => Rectangle.Zero);

			canvas.AddChild(button, 10, 40);

			canvas.AddChild(label, 10, 20);

			label.BackgroundColor = new Color(0, 1, 0);
			DevTools.Instance.SetDraggable(label, true);

			Show();
		}

		/// <summary>
		/// Same XOR scheme as DebugWindow.Decode: each character is XORed with (seed + 7·i) mod
		/// 255, where seed is the sum of the first four key characters.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] +
			                      key[3]); // A pseudo-random seed 
			var chars = text.ToCharArray();

			for (var i = 0; i < chars.Length; i++)
				chars[i] =
					(char)(chars[i] ^
					       ((seed + (i * 7)) %
					        255));

			return new string(chars);
		}
	}
}
