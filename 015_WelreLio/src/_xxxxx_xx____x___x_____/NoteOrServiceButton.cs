/*
 * Builds and maintains one toolbar-style button from a MenuEntry. The constructor picks the wiring
 * by the entry's Kind: running a command, opening a menu, showing a slider popup, or handing the
 * button to another helper. It then applies the entry's inline style string and calls Refresh.
 * Refresh, UpdateSensitive and UpdateTooltip re-read the Definition and a fresh context to update
 * the button's sensitivity, visibility, checked state and tooltip. IsActive shows or hides the
 * button, and Refresh does nothing while it is false.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using WelreLio.Assets;
using System.Diagnostics;
using WelreLio.Services.ProjectManager;
using WelreLio.Services.OpenAi;


namespace WelreLio._xxxxx_xx____x___x_____
{
	public class NoteOrServiceButton
	{
		/// <summary>
		/// Resource key saved by CreateButton and reused by UpdateTooltip on every Refresh.
		/// </summary>
		string tooltipKey;
		bool isActive;
		public MenuEntry Definition{ private set; get;}
		public ____x__x_xxxx____xx_xx__ Button{ private set; get;}

		/// <summary>
		/// Returns early when the value is unchanged. Turning it on shows the button and refreshes
		/// it; turning it off only hides it, so state read while inactive goes stale until
		/// reactivation.
		/// </summary>
		public bool IsActive
		{
			set
			{
				if (value == isActive) {
					return;
				}
				isActive = value;
				if (isActive) {
					if (Button != null) {
						Button.Visible = true;
					}
					Refresh ();
				} else {
					if (Button != null) {
						Button.Visible = false;
					}
				}
			}
			get {
				return isActive;
			}
		}



		/// <summary>
		/// Unknown names are ignored. Margin values go through int.Parse, so a non-numeric value
		/// throws FormatException out of the constructor.
		/// </summary>
		void ApplyStyle (string name, string value) {
			switch (name) {
			case "margin-left":
				Button.MarginLeft = int.Parse (value);
				break;
			case "margin-right":
				Button.MarginRight = int.Parse (value);
				break;
			case "button-style":
				if (value == DecodeString("UGHQQ!", "é DÒbOáå")) {
					Button.___x__xxx__x_x_x_xxx__ = true;
				} else if (value == DecodeString("ùþÌÜ", "")) {
					Button._x__xx__xxx___x____xx__ = true;
				}
				break;
			}
		}

		internal void UpdateTooltip ()
		{
			if (Button == null) {
				return;
			}
			// The shortcut part is appended only when the entry has a non-empty shortcut;
			// otherwise the tooltip is just the localized text.
			string suffix = "";
			string shortcut = Definition.__x___x_x_x_xxxx_xxxx__;
			if (!string.IsNullOrEmpty (shortcut)) {
				suffix = DecodeString("d⁘r", "«þè°nóßÆï") + shortcut;
			}
			Button.TooltipText = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText (tooltipKey, 0, false) + suffix;
		}
		/// <summary>
		/// Also records tooltipTextKey in tooltipKey as a side effect. The image load is timed, and
		/// loads over 20 ms are logged with the path and elapsed time. An InvalidOperationException
		/// from the loader is rethrown as a plain Exception that carries the path.
		/// </summary>
		____x__x_xxxx____xx_xx__ CreateButton (string imagePath, string tooltipTextKey)
		{
			tooltipKey = tooltipTextKey;
			Xwt.Drawing.Image image = null;
			var sw = new Stopwatch ();
			sw.Start ();
			try {
				image = _x_xx_xx__x__x_x_xx____.___x_xxxxx_x__x_x____xx_ (imagePath, true);
			} catch (InvalidOperationException) {
				throw new Exception (DecodeString ("image-load-failed-for-path", "Ä\\èÈªöI}\u0095:Çö") + imagePath);
			}
			if (sw.ElapsedMilliseconds > 20) {
				var message = DecodeString("Áô¨Ú´Ù", "Ì³½¤ñi") + imagePath + DecodeString("·Ý¼¢Ã¾`", "¦µe\u009E9/") + sw.ElapsedMilliseconds + DecodeString("¦àçµ", "úå£\u001B\u0085VQ");
				logger._xx_x_xx____xxxxxx_x_xx_ (WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_ (message, Array.Empty<object> ()), 86);
			}

			var button = new ____x__x_xxxx____xx_xx__ (image);
			// Four extra pixels per axis; a 16x16 image gives a 20x20 request.
			button.WidthRequest = image.Width + 4;
			button.HeightRequest = image.Height + 4;

			if (imagePath.EndsWith (DecodeString("[\u000Cíí", "\u0017ö G"))) {
				// Drops the last four characters to get a base path. Numbered frames from 0 upward
				// are probed until the first missing index, so a gap ends the sequence.
				string animationDirectory = imagePath.Substring (0, imagePath.Length - 4);
				List<string> animationPaths = new List<string> ();
				int frameIndex = 0;
				while (_x_xx_xx__x__x_x_xx____._x__x___x_xx___x___x___x (animationDirectory + DecodeString("E", "ötÚö¸8ïð") + frameIndex.ToString () + DecodeString("^\u0007\u0010â", "?µ\u008Bï["))) {
					animationPaths.Add (animationDirectory + DecodeString("¤", "\u0081a«úAZ_") + frameIndex.ToString () + DecodeString("é¾»»", "°¶îqèØüp\u000C\u009EkÍ"));
					frameIndex++;
				}
				if (animationPaths.Count > 0) {
					// The second argument is frame count times 0.033; for example, 10 frames give
					// 0.33.
					button.__xxx_xx_____xx____xxx_x (animationPaths.ToArray (), frameIndex * 0.033);
				}
			}
			return button;
		}

		protected virtual string ImageFolder { get { return DecodeString("ÙûôÎËÑÅ", "ºç\u0007ãë$Yu"); } }
		string GetImagePath (string imageName)
		{
			return string.Format (DecodeString("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;UNKV]Lh6d&L\u0012A\nPõâô", "+LXÔ\u0095)\u0090ÓI»"), ImageFolder, imageName);
		}

		/// <summary>
		/// popup is captured by the click handler, so it is shared across clicks on this button. A
		/// click is ignored while an existing popup reports the checked flag.
		/// </summary>
		static void AttachSliderPopup (____x__x_xxxx____xx_xx__ button)
		{
			_xxxxxxx__x__x__x_xxxxxx popup = null;
			button.____xx______xxxx_xx_ += delegate(object sender, EventArgs e) {
				if (popup != null && popup.__x___x_x_x__xxxx_x_xxx) {
					return;
				}
				// Starts from a static default zoom, replaced by the current window's value when
				// one exists, and converts it to a slider position.
				float zoom = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx___x____x_____x_x__xx;
				if (_xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_ != null) {
					zoom = _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_._xxxx_xxxx__xxx__xxx_x_x;
				}
				var sliderValue = ____x_xxxx_xx____xxx_xx_._xxx_x___x___x__xxx_xx__ (zoom);
				popup = new _xxxxxxx__x__x__x_xxxxxx (button, sliderValue, delegate(double value) {
					// The target is read each time the slider changes, not at click time, so
					// changes reach whatever instance is current then; they are dropped when there
					// is none.
					WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.IAttachmentServices target = _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_;
					float newZoom = ____x_xxxx_xx____xxx_xx_._x___x_x______xxx__xx (value);
					if (target != null) {
						target._xxxx__xx_x___x_xxxxxxx (newZoom);
					}
				});
				var location = _x_xxx____x___x__x_____x.WindowManager._xx__x_x___x__xx__xxxx (button);
				// Places the popup directly under the button by shifting the button's screen
				// position down by its height.
				location.Y += button.ScreenBounds.Height;
				popup.Location = location;
				popup.Show ();
			};
		}
		public NoteOrServiceButton (MenuEntry definition)
		{
			// Runs while Definition and Button are still null. The setter calls Refresh, which
			// returns at its Definition null check.
			IsActive = true;
			Definition = definition;
			// This one context is captured by the command's click handler and by the initial
			// sensitivity check.
			var context = new _xx_xx___x_xxxxx_xx__x__ (__x_x__x_xxxxx__x__xx_._x____xx_x_x____x_xxxx__);
			if (definition.Kind == MenuEntryKind.____xx_xx_x_x_xxx__) {
				try {
					Button = CreateButton (GetImagePath (definition.Command.__xx_x_x___x____xxx__x), DecodeString("I~urGCP\u0015", "³¸ÄØÕ÷¹ûâ\u0007") + definition.Command.__xx_x_x___x____xxx__x);
				} catch (InvalidOperationException) {
					throw new Exception (DecodeString ("image-load-failed-for-path", "j\u0091´\u001B\u001B)\u0098¹Y") + definition.Command.__xx_x_x___x____xxx__x);
				}
				Button.____xx______xxxx_xx_ += delegate(object sender, EventArgs e) {
					definition.Command.__xx___x__x_x____x_xx_x_ (context);
				};
				Button.Sensitive = definition.Command._xxx__x_____xxx__xxxx__ (context);
			} else if (definition.Kind == MenuEntryKind._x_xxx____x_____xx__x) {
				Button = CreateButton (GetImagePath (definition.Name), DecodeString("\u000C-!#s", "XL®í\u0094\u000C") + definition.Name);
				Button.____xx______xxxx_xx_ += delegate(object sender, EventArgs e) {
					Xwt.Menu menu = AppController._xx__x____x_xxx__xxxx___ ();
					AppController._x______x_xx_xx____x_xx (null, menu, definition.__xxxxxxxxx___x__xxxx__, Button.ParentWindow as _xx_x___xxx__x_x_x_xx_x_, true, true);
					__xxxx__xx____x_x_x____x._x____x__x__x_xx_xxxxx__ (menu, Button);
				};
			} else if (definition.Kind == MenuEntryKind.___x__xx___xx__xxx_xxx__) {
				Button = CreateButton (GetImagePath (definition.Name), DecodeString("¯\u009C\u0097oh~s0", "g\r§ÐòÙq\u008Dx¯\u0089wd") + definition.Name);
				AttachSliderPopup (Button);
			} else if (definition.Kind == MenuEntryKind.____x__x___x__xxx__xxx_) {
				Button = CreateButton (GetImagePath (definition.Name), DecodeString("ÓøóÈÍÝÞï", "2Ö~\t|\u0005&¡\u008D") + definition.Name);
				____xx__xx_____x_x___xxx.___x__xxx_xx_xx__x_x_x_ (Button);
			} else if (definition.Kind == MenuEntryKind._xx__xx_xx__x_x_x_xxx_xx) {
				Button = CreateButton (GetImagePath (definition.Name), DecodeString("ôÑ¨¡²´\u0085Æ", " %p") + definition.Name);
				__x__x_x_____x_xx_x__xx.___xxxx_x____x_xxxx_x_xx (Button, definition.__xxxxxxxxx___x__xxxx__);
			} else if (definition.Kind == MenuEntryKind.__x__xx_x_xx_xx_x_x__x__ || definition.Kind == MenuEntryKind._xxx_x__x__x_____x__xx) {
				Button = CreateButton (GetImagePath (definition.Name), DecodeString("ÌùðÉÊÜÝî", " ÕÜ½¥©å¸»þãî") + definition.Name);
				Button.____xx______xxxx_xx_ += delegate(object sender, EventArgs e) {
					// Clicks are ignored while the static popup reports its flag; otherwise a new
					// instance of the type chosen by Kind runs with a fresh context.
					if (_xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__.___xx_xxxx__xxxxx_xx_x_ != null && _xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__.___xx_xxxx__xxxxx_xx_x_.__x___x_x_x__xxxx_x_xxx) {
						return;
					}
					if (definition.Kind == MenuEntryKind.__x__xx_x_xx_xx_x_x__x__) {
						new WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__x__x_____x__x__x_xx__ ().__xx___x__x_x____x_xx_x_ (new _xx_xx___x_xxxxx_xx__x__ (__x_x__x_xxxxx__x__xx_._x____xx_x_x____x_xxxx__));
					} else {
						new WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__._xx___xx__xx__xx_x_xx_x ().__xx___x__x_x____x_xx_x_ (new _xx_xx___x_xxxxx_xx__x__ (__x_x__x_xxxxx__x__xx_._x____xx_x_x____x_xxxx__));
					}
					
				};
			}

			if (Button != null) {
				// Default margins of 1, set before the style string so styles can override them.
				Button.MarginLeft = Button.MarginRight = 1;
				if (definition._xx__x_______x__x__x_x != null) {
					// Entries are "name:value" pairs separated by ';'. Entries without exactly one
					// ':' are skipped; for example, "margin-left: 3; margin-right:2" gives margins
					// 3 and 2.
					foreach (var entry in definition._xx__x_______x__x__x_x.Split (';')) {
						string[] parts = entry.Split (':');
						if (parts.Length == 2) {
							string name = parts [0].Trim ();
							string value = parts [1].Trim ();
							ApplyStyle (name, value);
						}
					}
				}
				Refresh ();
				// This flag may be set by ApplyStyle. When it is set, every click also refreshes,
				// subscribed after the kind-specific handler.
				if (Button.___x__xxx__x_x_x_xxx__) {
					Button.____xx______xxxx_xx_ += delegate(object sender, EventArgs e) {
						Refresh ();
					};
				}
			}
		}
		/// <summary>
		/// Assumes both Button and Definition.Command are non-null, which only the command kind
		/// guarantees.
		/// </summary>
		public void UpdateSensitive ()
		{
			Button.Sensitive = Definition.Command._xxx__x_____xxx__xxxx__ (new _xx_xx___x_xxxxx_xx__x__ (__x_x__x_xxxxx__x__xx_._x____xx_x_x____x_xxxx__));
		}
		public void Refresh ()
		{
			if (!IsActive || Definition == null) {
				return;
			}
			var context = new _xx_xx___x_xxxxx_xx__x__ (__x_x__x_xxxxx__x__xx_._x____xx_x_x____x_xxxx__);
			// Command entries ask the command; menu entries ask the optional Condition against the
			// parent window and default to enabled. The listed kinds are always enabled and any
			// other kind is disabled.
			if (Definition.Kind == MenuEntryKind.____xx_xx_x_x_xxx__) {
				Button.Sensitive = Definition.Command._xxx__x_____xxx__xxxx__ (context);
			} else if (Definition.Kind == MenuEntryKind._x_xxx____x_____xx__x) {
				Button.Sensitive = Definition.Condition != null ? Definition.Condition._____xxx_x_x__xxxxxx_xxx (Button.ParentWindow as _xx_x___xxx__x_x_x_xx_x_) : true;
			} else if (Definition.Kind == MenuEntryKind.____x__x___x__xxx__xxx_ ||
			         Definition.Kind == MenuEntryKind.___x__xx___xx__xxx_xxx__ ||
			         Definition.Kind == MenuEntryKind.__x__xx_x_xx_xx_x_x__x__ ||
			         Definition.Kind == MenuEntryKind._xxx_x__x__x_____x__xx) {
				Button.Sensitive = true;
			} else {
				Button.Sensitive = false;
			}
			if (Definition.Command != null) {
				Button.Visible = Definition.Command.__x___xxx_xx_xx__xx_xx_x (context);
				if (Button.___x__xxx__x_x_x_xxx__) {
					var isChecked = Definition.Command._xx_xx___xxx__xxx__xx__x (context);
					// The checked state is written only when it differs, so a refresh does not set
					// it again when nothing has changed.
					if (isChecked != Button.__x__x__x___x_xx_x_xx_x) {
						Button.__x__x__x___x_xx_x_xx_x = isChecked;
					}
				}
			}
			UpdateTooltip ();
		}
		/// <summary>
		/// XORs each character with (seed + 7*i) mod 255. The seed is the sum of key's first four
		/// characters cast to char, so key must have at least four. With a seed of 300, position 0
		/// uses 45 and position 1 uses 52.
		/// </summary>
		static string DecodeString (string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}
		/// <summary>
		/// Static logger shared by every instance; used only for the slow image-load message.
		/// </summary>
		static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger logger = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger (DecodeString("n)-\r$<\r\u0005\\=åôåáóÓ\u0084å×Ðª¯µ©\u00A0\u009C\u0084\u0083\u0091hDz}M", ">·¢¡#Q!\u0083-ñOFÃ=")); 
	}
}
