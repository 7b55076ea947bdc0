/*
 * Builds a fixed-size dialog that summarizes which settings the given descriptions use and lets
 * the user pick one thought from the brain. The constructor checks the descriptions for a TypeId,
 * the LinkTypeNode value and colors, and collects one localized phrase for each that applies. It
 * then formats the header text from those phrases and adds a picker row. Activating the picker
 * opens a search popup. Choosing a result with a non-empty id sets the public thought property and
 * closes the popup. UpdateThought then syncs the picker and the enabled state of
 * __xxx_x__xxx_xxx_x_x_x.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xx___xxxxx_x___x_.___xx___x__xxxxxx_x_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	using _xxx_x__xx_x_x_xx_xxxxx_;
	using Xwt;

	public class _____x__xx_x__x____xx___ : _xxxx_x____x_xx_x____x_x
	{
		private readonly Canvas                               canvas;
		private readonly VBox                                 mainBox;
		private readonly    __x__xxxxxx_xxxx___x_xx thoughtPicker;
		private             _x_x_xxx_xxxxxx_xxx____x searchPopup;
		private readonly WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx         brain;
		private readonly System.Collections.Generic.List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> descriptions;
		public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ __xx_x____x__x__x_x__x { get; set; }


		public _____x__xx_x__x____xx___(WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx brain, System.Collections.Generic.List<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> descriptions)
		{
			this.brain = brain;
			this.descriptions = descriptions;

			mainBox = new VBox();

			// Starting with no thought means the UpdateThought call at the end of the constructor
			// leaves __xxx_x__xxx_xxx_x_x_x disabled until the user picks one.
			__xx_x____x__x__x_x__x = null;

			System.Collections.Generic.List<string> result2 = new System.Collections.Generic.List<string>();

			string eam = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("$\u000E\u000F\u0019\u0013ä¤ÜýíÁÈçÞ®¬³£·\u008A\u0082°\u0095lo|~}Q\u0002gC1-", "Ç\u00A0Y\u009EûUïU"), 0, false);
			string ffm = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(",\u0006\u0017\u0011ëì¼ÔÅÕÉÐï¦¦´»«\u008F\u0082\u009A¸ldwtvEY\u001Ar!&>", "b\u0097\"L¤y"), 0, false);
			string lower = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode($"\"BackgroundColorInt\", \"ForegroundColorInt\"", ""), 0, false);

			if (descriptions.Any(description => description.TypeId.HasValue))
			{
				result2.Add(eam);
			}

			if (descriptions.Any(description => description._xxx__x______xx_x__xxx_._x_x___xxx_x____xx_xxxx == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x__xxxxxxxx.LinkTypeNode))
			{
				result2.Add(ffm);
			}

			if (descriptions.Any(description => description.BackgroundColorInt.HasValue || description.ForegroundColorInt.HasValue))
			{
				result2.Add(lower);
			}

			var noption = "";

			// The template depends on how many phrases were collected. For example, descriptions
			// with a TypeId and a color but no LinkTypeNode give two phrases and use the
			// two-argument template. Three phrases use a text with no arguments, and any other
			// count passes only the first phrase.
			if (result2.Count == 2)
			{
				noption = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode($"", ""), new[] { result2.ElementAt(0), result2.ElementAt(1) });
			}
			else if (result2.Count == 3)
			{
				noption = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode($"", ""), 0, false);
			}
			else
			{
				noption = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode($"", ""), new[] { result2.ElementAt(0) });
			}


			var button = new _x_xx__xx_x__xxx_xx_x_x(noption)
			{

				MarginTop = 10,
				MarginLeft = 10,
				WidthRequest = 460,
				HeightRequest = WelreLio.Common.ClientInfo.IsWindows ? 45 : 50,
				Wrap    = WrapMode.Word
			};

			Xwt.HBox headerRow = new HBox();



			headerRow.PackStart(button);


			mainBox.PackStart(headerRow);


			var pickerRow = new HBox() { MarginLeft = 10 };

			var nameLabel = new _x_xx__xx_x__xxx_xx_x_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ðÒ£¥¿°ð¨\u0089\u0081\u009DgZu{{FXZU/\u000B 8;\u0008\u0002\u0011\r®×üüñÂØÈì×©¸³³\u0096", "ùG7<`s\u0091\u008Dk"), 0, false) + Decode("$", ""));

			thoughtPicker = new __x__xxxxxx_xxxx___x_xx(brain, null, WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "[Æ2úïï"), 0, false)) { WidthRequest = 180, HeightRequest = 30, MarginLeft = 10 };

			pickerRow.PackStart(nameLabel);

			// Both picker events go to the same handler, so either one opens the search popup.
			thoughtPicker._x_x__xx_xx_xx____xx_x__ += OnPickerActivated;
			thoughtPicker._x_x_xxxxxxx_x___xxx___x += OnPickerActivated;

			pickerRow.PackStart(thoughtPicker);

			mainBox.PackStart(pickerRow);
			canvas = new Canvas();
			canvas.AddChild(mainBox);
			canvas.BoundsChanged += OnCanvasBoundsChanged;

			Height = 180;
			Width = 525;
			Content = canvas;
			Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u007F+(<89K!\u0016\u0008æíÜóñÁÈÆÐ¯©\u008Dº²\u0085\u0086\u0098\u009Bt)Z|hOO", ""), 0, false);
			_x_xx__x___x_x__x__x__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("úÊ²¹»µÌ¦»", "\u0007\u0004{2¯;3"), 0, false), CloseDialog);

			_xx___x__x_xx_xxxxx___x();

			UpdateThought();

		}

		private void OnPickerActivated(object sender, System.EventArgs e)
		{
			// No new popup is opened while the existing one reports __x___xx__x_xxxx as true.
			if (searchPopup != null)
			{
				if (searchPopup.__x___xx__x_xxxx)
				{
					return;
				}
			}

			ShowSearchPopup();
		}

		private void ShowSearchPopup()
		{
			// The popup is placed from the picker's bounds, but its width is always forced to 300.
			var popupBounds = MenuPopup._xxxx_____x_x__xxxx(thoughtPicker);

			popupBounds.Width = 300;


			// Each opening builds a fresh popup and replaces the stored reference, so OnClosed and
			// the selection handler only ever act on the latest one.
			searchPopup = new _x_x_xxx_xxxxxx_xxx____x(Content, popupBounds, ((Widget) thoughtPicker).ParentWindow, brain, descriptions);
			searchPopup._x_x_xx_x__xx_xx_x___ = delegate  {
				searchPopup.Close();
			};


			searchPopup._xx_xxx__x_____xxxxxx_xx += delegate(object popupSender, __x_x______xx____x___x__ args)
			{
				// A selection is taken only when _xxxx_x_x_xx_______x is positive and the item's
				// id is not Guid.Empty. The thought is then looked up in the brain by that id.
				if (args._xxxx_x_x_xx_______x > 0)
				{



					if (args._xx_x_xxx___x___xx.______xx__x_x_x___xx___x.Id != System.Guid.Empty)
					{
						__xx_x____x__x__x_x__x = brain._____xxx__xx_____xxx____(args._xx_x_xxx___x___xx.______xx__x_x_x___xx___x.Id).Thought;

						if (searchPopup != null)
						{

							// The IsDisposed check avoids calling Close on a popup that has
							// already been torn down.
							if (!searchPopup.IsDisposed)
							{
								searchPopup.Close();
							}
						}

						UpdateThought();
					}
				}
			};
		}



		private void UpdateThought()
		{
			thoughtPicker._x__x_x__x_xxxx___xxx__ = __xx_x____x__x__x_x__x;
			__xxx_x__xxx_xxx_x_x_x.Sensitive = __xx_x____x__x__x_x__x != null;
		}

		private void CloseDialog()
		{
			Close();
		}

		protected override void OnClosed()
		{
			// The popup is closed before base.OnClosed so that it does not stay open after the
			// dialog is gone.
			if (searchPopup != null)
			{
				if (!searchPopup.IsDisposed)
				{
					searchPopup.Close();
				}
			}
			base.OnClosed();
		}


		private void OnCanvasBoundsChanged(object sender, System.EventArgs e)
		{
			// The canvas does not size its child by itself, so mainBox is stretched to the canvas
			// bounds on every resize.
			canvas.SetChildBounds(mainBox, canvas.Bounds);
		}

		/// <summary>
		/// Each character is XORed with (seed + i*7) % 255, where the seed is the sum of the key's
		/// first four characters. For example, with seed 100 the character at index 2 is XORed with
		/// 114. Because XOR undoes itself, applying this twice with the same key gives back the
		/// input.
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

	}
}
