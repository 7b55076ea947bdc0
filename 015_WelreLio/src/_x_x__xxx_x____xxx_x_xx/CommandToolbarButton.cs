/*
 * Turns a command definition into a toolbar button and keeps that button in step with the
 * application. The constructor branches on the definition's kind, builds the button through
 * CreateButton, and wires that kind's click behaviour (run a command, open a menu, open a zoom
 * popup, or hand off to a helper). It then applies margins from a style string and calls
 * UpdateState. UpdateState recomputes sensitivity, visibility, active flag and tooltip, and does
 * nothing while IsShown is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx;
using Xwt;
using Xwt.Drawing;
using WelreLio.__xx_xx_x_xxx__xx_xxx_xx;

using System.Runtime.InteropServices;
using System.Diagnostics;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___x_xx__x_xxxxx_x_x_x_;
using WelreLio._x___x__x_xxxx_xx_;
namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public class CommandToolbarButton
	{
		private string _tooltipKey;
		private bool _isShown;

		public ____x_x_x_x_xxxxx___x_x_ Definition { get; private set; }
		public __xxx_____x____x_x_x__ Button { get; private set; }

		/// <summary>
		/// Each character is XORed with (seed + 7·i) mod 255, where the seed is the sum of the
		/// key's first four characters. For example, a seed of 400 gives a mask of (400 + 14) mod
		/// 255 = 159 at i = 2. XOR undoes itself, so applying the method twice with the same key
		/// returns the input.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			}
			return new string(chars);
		}

		public bool IsShown
		{
			get { return _isShown; }
			set
			{
				// Repeated assignments of the same value return here, so UpdateState runs only
				// when the button goes from hidden to shown.
				if (value == _isShown) return;
				_isShown = value;
				if (_isShown)
				{
					if (Button != null)
						Button.Visible = true;
					UpdateState();
				}
				else
				{
					if (Button != null)
						Button.Visible = false;
				}
			}
		}
		/// <summary>
		/// Unknown names are ignored. Margin values go through int.Parse, so a non-numeric value
		/// throws FormatException out of the constructor.
		/// </summary>
		private void ApplyStyle(string name, string value)
		{
			switch (name)
			{
				case "margin-left":
					Button.MarginLeft = int.Parse(value);
					break;
				case "margin-right":
					Button.MarginRight = int.Parse(value);
					break;
				case "button-style":
					if (value == DecodeString("1#4=\r\r", "T_O"))
					{
						// The constructor and UpdateState later read this flag to decide whether
						// to keep the button's active state in step with the command.
						Button._x___xxx_xxx____x__x_xxx = true;
						break;
					}
					if (value == DecodeString("|&eG>6", "Ò\u0012ð\u000BI"))
					{
						Button._x_xxx_____xxxxxxx__x_ = true;
						break;
					}
					break;
			}
		}
		internal void UpdateTooltip()
		{
			if (Button == null) return;
			// The shortcut suffix is appended only when the definition has a non-empty shortcut;
			// otherwise the tooltip is the looked-up text alone.
			String suffix = "";
			String shortcut = Definition._xxx____xx__x_x_x__x_xx;
			if (!string.IsNullOrEmpty(shortcut))
				suffix = DecodeString("¨ₜ¶", "2") + shortcut;
			Button.TooltipText = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_tooltipKey, 0, false) + suffix;
		}

		/// <summary>
		/// One logger is shared by every instance; CreateButton uses it to report slow image loads.
		/// </summary>
		private static readonly __xxxxx_xxx______x_x__x_.ILogger Log = __xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(DecodeString("´\u008F\u008B·\u008Eeb|7dB]^H,:\u007F\u000C0\t\u0001\u0016\u001AðËåãêÊÂúÔ§§", ""));

		private __xxx_____x____x_x_x__ CreateButton(String imagePath, string tooltipKey)
		{
			// The key is stored before anything can throw, so UpdateTooltip can build text for
			// this button later.
			_tooltipKey = tooltipKey;
			Image image = null;
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			try
			{
				image = __x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(imagePath, true);
			}
			catch (InvalidOperationException)
			{
				throw new Exception(DecodeString("\n23\r\r\u000BV\të«þöÁÃ\u008EÜÑ¢\u00AD´ø¹\u0089\u009FÔ", "-U7\u0092Alk§S5P\u0014[") + imagePath);
			}

			// Loads taking more than 20 ms are logged with the path and the elapsed milliseconds.
			if (stopwatch.ElapsedMilliseconds > 20)
			{
				string message = DecodeString("ÑËÊÖÐ®®\u00A0²ü\u0091\u008F\u0082\u0097uump<", "\t\u008Eogkp/") + imagePath + DecodeString("\u0095Õ°ê¥¹´\u008F\u0083\u0093Ûb*}wqA\r@R/,~w", "úþËï\u00A0ºÅb§\u0008") + String.Format("{0}", stopwatch.ElapsedMilliseconds) + DecodeString("\u008AÜË\u0091", "#%");
				Log.__xx_xxxxxxxx___xxxxx_xx(__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(message, Array.Empty<object>()), 96);
			}

			__xxx_____x____x_x_x__ button = new __xxx_____x____x_x_x__(image);

			// The button is 4 pixels larger than the image in each dimension, so a 24×24 image
			// gives a 28×28 button.
			button.WidthRequest = image.Width + 4;
			button.HeightRequest = image.Height + 4;
			if (imagePath.EndsWith(DecodeString("¬\u007F¿Ìòãëé2", "!ª(æ\"zõ¦ÙO\u0013")))
			{
				// The extension is stripped by dropping the last four characters, then numbered
				// sibling files are probed from index 0.
				string basePath = imagePath.Substring(0, imagePath.Length - 4);
				List<String> frames = new List<String>();
				int frameIndex = 0;
				// The scan stops at the first missing index, so any frames after a gap are never
				// picked up.
				while (__x_xxx__xx__xx__x__x__.__x_xx____xxxx___x_x____(basePath + DecodeString("A", "Vj¬þGCè\u009Aq+") + frameIndex.ToString() + DecodeString("Ä\u0081\u0096g", "NwwuvØª")))
				{
					frames.Add(basePath + DecodeString("8", "¥K<ç\u0093\u008BT®") + frameIndex.ToString() + DecodeString("±ÖÃÓ", "³®ÕÂÄ«õº"));
					frameIndex++;
				}
				if (frames.Count > 0)
					button.__x__xx___xxxxxxxx_xx_(frames.ToArray(), (frameIndex * 0.033));
			}
			return button;
		}

		/// <summary>
		/// Subclasses can override this to load button images from a different folder.
		/// </summary>
		protected virtual String ImageFolder
		{
			get
			{
				return DecodeString("Í´\u009A", "º?_\u0089°");
			}
		}

		private string GetImagePath(string imageName)
		{
			// The folder and the image name are formatted into a fixed path template.
			return string.Format(DecodeString("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÈåîñø×\u0085É\u0089½éµä¡Í\u009A\u009F\u009F", "Ò×õù«³ÜW6"),
				ImageFolder,
				imageName);
		}

		private static void AttachZoomPopup(__xxx_____x____x_x_x__ button)
		{
			_xxxx_xx_xx_xxx_x_x____x popup = null;
			button._x__xxx__x_x_xxx_x__xx_ += (sender, e) =>
			{
				// A popup that is still open blocks a second one from being created.
				if (popup != null && popup._x____xx__xx___x___x_x_x)
					return;
				// A default zoom is used unless a current view exists, in which case that view's
				// zoom seeds the slider.
				float zoom = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xx__xxxx__________xx___;
				if (__x___x_x__xxxx_xx_x___x.____xxxxxxx___x___xxx_xx != null)
					zoom = __x___x_x__xxxx_xx_x___x.____xxxxxxx___x___xxx_xx._xxx__x_xxxx_xxx_x______;
				float sliderValue = __x_xx_____xxx_x_xxxx___.____xx_xx_x__x_xx____xx(zoom);

				popup = new _xxxx_xx_xx_xxx_x_x____x(button, sliderValue,
				value =>
				{
					// The view is read when the slider changes, not when the popup opened, so the
					// zoom goes to whichever view is current at that moment.
					_xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__._x__xxx_x_xxx__x__x_x_x_ view = __x___x_x__xxxx_xx_x___x.____xxxxxxx___x___xxx_xx;
					float newZoom = __x_xx_____xxx_x_xxxx___.__x_xx__x__xx____x_xx_xx(value);
					if (view != null)
						view._xx___x___x_________x_x_(newZoom);
				});
				Point location = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x_xxx__x_x__x_x__x____(button);
				// The popup is placed just below the button by adding the button's height to its
				// screen position.
				location.Y += button.ScreenBounds.Height;
				popup.Location = location;
				popup.Show();
			};
		}
		public CommandToolbarButton(____x_x_x_x_xxxxx___x_x_ definition)
		{
			// This runs before Definition and Button are set, so the setter finds Button null and
			// UpdateState returns early because Definition is still null.
			IsShown = true;// Visible when starting
			Definition = definition;
			// This context is captured once and reused by the click handler below for every
			// execution.
			_x_xx_x___x____x___x___ context = new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.__xxx_x_xx_xx__xx_x___xx);
			if (definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___._xx_xxxxxx_x_x_xx_x_xx)
			{
				try
				{
					Button = CreateButton(GetImagePath(definition.__xxx____xxx_xxx______.__x__x__xxx___xxxxxx_x__), DecodeString("õÒ©¦³·\u0084É", "Èn½Á8\u0004ÕúX\u0093ë") + definition.__xxx____xxx_xxx______.__x__x__xxx___xxxxxx_x__);
				}
				catch (InvalidOperationException)
				{
					throw new Exception(DecodeString("óÞðÌàÏÍÞÍëÆ¥³®­ÙÅºÐ£¸××·¸´¹", "ÕÌ¼®ÉíÉÒö©¶¯") + definition.__xxx____xxx_xxx______.__x__x__xxx___xxxxxx_x__);
				}
				Button._x__xxx__x_x_xxx_x__xx_ += (sender, e) =>
				  {
					  definition.__xxx____xxx_xxx______._____xx_____x_____x_x__x(context);
				  };
				// Sensitivity is set once here; UpdateState refreshes it later.
				Button.Sensitive = definition.__xxx____xxx_xxx______._xx______xx____x___xxxxx(context);
			}
			else if (definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___._x___x_xxxx____x__x__x)
			{
				Button = CreateButton(GetImagePath(definition.___x_x__xxxx_x_xx__xxx_x), DecodeString("õÚ¨¸ú", "LðÙ¡h") + definition.___x_x__xxxx_x_xx__xxx_x);
				Button._x__xxx__x_x_xxx_x__xx_ += (sender, e) =>
				{
					// A fresh menu is built on every click, filled from the definition's entries
					// and shown at the button.
					Menu menu = _xx__xx_x__x___xx__xxx._xx_x_x_xx_xx_xx_xxx___();

					_xx__xx_x__x___xx__xxx.____xxx_xx_x__xx__xxx___(null, menu,
						definition._xxxxxxx_x__x_x__xx_x_, Button.ParentWindow as __x___x_x__xxxx_xx_x___x, true, true);

					_____x_____xxx_xx_x_.____xx_x_xxxxx_xx___xx_x(menu, Button);

				};
			}
			else if (definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___.____xx_x___xx_xx_x__x__x)
			{
				Button = CreateButton(GetImagePath(definition.___x_x__xxxx_x_xx__xxx_x), DecodeString("ü©\u00A0¹º\u008C\u008DÞ", "") + definition.___x_x__xxxx_x_xx__xxx_x);
				AttachZoomPopup(Button);
			}
			else if (definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___._x__xxxxx___xxxxx___x)
			{
				Button = CreateButton(GetImagePath(definition.___x_x__xxxx_x_xx__xxx_x), DecodeString("ëÀÛÐ¥¥¶÷", "") + definition.___x_x__xxxx_x_xx__xxx_x);
				__x__xxxxxxx__x_xxx_____.__x______xxxx_xx_xx_xxxx(Button);
			}
			else if (definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___.___xxx_xxxx_x_x_____xx)
			{
				Button = CreateButton(GetImagePath(definition.___x_x__xxxx_x_xx__xxx_x), DecodeString("Æãþ÷ÀÆË\u0098", "H¨³àö_µ?\u009C*\u008A") + definition.___x_x__xxxx_x_xx__xxx_x);
				_xx___xx__x_xxx_x__xx_.__xx_xx_xx_xx__x__xx__x(Button, definition._xxxxxxx_x__x_x__xx_x_);
			}
			else if (definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___.__x_xx__x_x_x___x__x_x_ ||
			 definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___.___x_x__x_x_xxxx_xxx_xxx)
			{
				Button = CreateButton(GetImagePath(definition.___x_x__xxxx_x_xx__xxx_x), DecodeString("QvMJO[Xm", "") + definition.___x_x__xxxx_x_xx__xxx_x);
				// Clicks are ignored while the window's popup exists and reports true for that
				// flag; otherwise one of two command objects runs with a new context, chosen by
				// the definition's kind.
				Button._x__xxx__x_x_xxx_x__xx_ += (sender, e) =>
				{
					if (__x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x._x___xxx__xxxxxx_xxx_x_x != null && __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x._x___xxx__xxxxxx_xxx_x_x._x____xx__xx___x___x_x_x)
						return;
					if (definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___.__x_xx__x_x_x___x__x_x_)
					{
						new ___x__x__x_x_xxx_x_x_xxx()._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.__xxx_x_xx_xx__xx_x___xx));
					}
					else
					{
						new _xxx____x_____x__xx_x__x()._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.__xxx_x_xx_xx__xx_x___xx));
					}
				};
			}

			// Button stays null when the kind matches no branch, so styling and state setup are
			// skipped.
			if (Button != null)
			{
				// Both margins default to 1; the style string below can override them.
				Button.MarginLeft = Button.MarginRight = 1;
				if (definition.___x_xx_xx_xx___x______ != null)
				{
					// The style string holds semicolon-separated name:value pairs, for example
					// "margin-left: 3; margin-right:2", which sets the margins to 3 and 2. Entries
					// that do not split into exactly two parts on ':' are skipped.
					foreach (string value in definition.___x_xx_xx_xx___x______.Split(';'))
					{
						string[] parts = value.Split(':');
						if (parts.Length == 2)
						{
							string styleName = parts[0].Trim();
							string styleValue = parts[1].Trim();
							ApplyStyle(styleName, styleValue);
						}
					}
				}
				UpdateState();
				if (Button._x___xxx_xxx____x__x_xxx)
				{
					// After each click the state is recomputed, so the active flag reflects the
					// command's new state.
					Button._x__xxx__x_x_xxx_x__xx_ += (sender, e) =>
					{
						UpdateState();
					};
				}
			}
		}
		public void UpdateSensitivity()
		{
			// A fresh context is built on each call; only the command's can-execute result is
			// consulted, whatever the definition's kind.
			Button.Sensitive = Definition.__xxx____xxx_xxx______._xx______xx____x___xxxxx(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.__xxx_x_xx_xx__xx_x___xx));
		}
		public void UpdateState()
		{
			// Hidden buttons are not refreshed; showing the button again through IsShown triggers
			// a refresh.
			if (!IsShown || Definition == null) return;

			_x_xx_x___x____x___x___ context = new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.__xxx_x_xx_xx__xx_x___xx);
			if (Definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___._xx_xxxxxx_x_x_xx_x_xx)
			{
				Button.Sensitive = Definition.__xxx____xxx_xxx______._xx______xx____x___xxxxx(context);

			}
			else if (Definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___._x___x_xxxx____x__x__x)
			{
				// For menu buttons, an optional checker decides against the parent window; without
				// one the button stays enabled.
				Button.Sensitive = Definition._xx___xx____x_xx_x______ != null ? Definition._xx___xx____x_xx_x______.___x_x___x_xxxx_x_x_x_x_(Button.ParentWindow as __x___x_x__xxxx_xx_x___x) : true;

			}
			else if (Definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___._x__xxxxx___xxxxx___x ||
				Definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___.____xx_x___xx_xx_x__x__x ||
				Definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___.__x_xx__x_x_x___x__x_x_ ||
				Definition._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___.___x_x__x_x_xxxx_xxx_xxx)
			{
				Button.Sensitive = true;
			}
			else
			{
				// Any kind not listed above is disabled.
				Button.Sensitive = false;
			}
			if (Definition.__xxx____xxx_xxx______ != null)
			{
				// Visibility set here comes from the command and can hide a button even while
				// IsShown is true.
				Button.Visible = Definition.__xxx____xxx_xxx______._x__x_xx__xx_x__x_xxxxx_(context);
				if (Button._x___xxx_xxx____x__x_xxx)
				{
					bool isActive = Definition.__xxx____xxx_xxx______._xxxx_xx_xx___x________(context);
					// The active state is written only when it differs from the current value.
					if (isActive != Button.________x___xx___x_x___)
					{
						Button.________x___xx___x_x___ = isActive;
					}
				}
			}
			UpdateTooltip();
		}
	}
}
