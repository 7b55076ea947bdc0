/*
 * Wraps a button definition in a canvas-drawn icon button and keeps that button in step with the
 * current application state. The constructor loads the icon through CreateWidget and picks click
 * behaviour by the definition's kind: a command, a menu, a popup slider or a helper hook. It then
 * applies optional inline styles and calls the refresh method. The refresh method recomputes
 * sensitivity, visibility, active state and tooltip, and it runs again whenever visibility is
 * switched on. The XOR helper Decode produces the literal strings that the other members use.
 */
using System;
using System.Collections.Generic;
using WelreLio._____x__x__x_xx___x_x_._____x___x__x__x_xx_.__x_xx_x_____xx_xx_x_x;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio.Sys;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	/// <summary>
	/// Specialized Button Widget for buttons that are drawn using SkiaCanvas
	/// </summary>
	public class __xxxxxxx_xx_x__x_
	{
		/// <summary>
		/// Name of the button
		/// </summary>
		private string _buttonName;

		/// <summary>
		/// Backing field for the visibility control
		/// </summary>
		private bool _isVisible;

		/// <summary>
		/// Logger for this class
		/// </summary>
		private static readonly ILogger Logger = __x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("", "\u0080ßÄuôÏáp\u0011"));

		/// <summary>
		/// Definitation of the button
		/// </summary>
		public __x___xx___x__x_xxxxx___ _xx__xxxxx__x__xx_xxx_x { get; private set; }

		/// <summary>
		/// Actual Widget
		/// </summary>
		public __xxxxxx_x__xxxx_xx___xx _x_x_xxx____xxxxxxx_____ { get; private set; }

		/// <summary>
		/// Widget Visibility Control
		/// </summary>
		public bool __x__xx_xx_x_x_xxx_xx_
		{
			get { return _isVisible; }
			set
			{
				// Setting the same value again does nothing, so a repeated assignment does not
				// trigger another refresh.
				if (value == _isVisible) return;
				_isVisible = value;
				if (_isVisible)
				{
					// The widget can still be null here, because the constructor sets visibility
					// before any widget is created.
					if (_x_x_xxx____xxxxxxx_____ is { })
						_x_x_xxx____xxxxxxx_____.Visible = true;
					// Showing the button also re-evaluates its state, since it may have gone stale
					// while hidden; hiding only clears Visible.
					_xx_x_xxxxx__xxx____xx();
				}
				else
				{
					if (_x_x_xxx____xxxxxxx_____ is { })
						_x_x_xxx____xxxxxxx_____.Visible = false;
				}
			}
		}
		/// <summary>
		/// Decodes an encoded string by XOR with a key derived from the first four key characters
		/// </summary>
		/// <param name="input"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		static string Decode(string input, string key)
		{
			// The seed is the sum of the first four key characters, cut to 16 bits by the char
			// cast.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = input.ToCharArray();
			for(int index = 0; index < chars.Length ; index++)
			{
				// Because % binds tighter than ^, each character is XORed with (seed + 7*index) %
				// 255, so the mask stays in 0..254. For example, with a seed of 10, index 2 uses
				// mask 24. Running XOR again with the same key restores the input.
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}
		private void ApplyStyle(string name, string value)
		{
			// Unrecognised style names fall through and are ignored.
			switch (name)
			{
				case "margin-left":
					// int.Parse throws FormatException if the value is not an integer, and this
					// aborts the constructor that called it.
					_x_x_xxx____xxxxxxx_____.MarginLeft = int.Parse(value);
					break;
				case "margin-right":
					_x_x_xxx____xxxxxxx_____.MarginRight = int.Parse(value);
					break;
				case "button-style":
					// The two accepted style values each switch on a different flag on the widget;
					// any other value leaves both flags unchanged.
					if (value == Decode("", ""))
					{
						_x_x_xxx____xxxxxxx_____._xxx______xx_x_x_x____x_ = true;
					}
					else if (value == Decode("Ñ¦¤¤", "bÚ\u0088öç|öjC\u000BÃ"))
					{
						_x_x_xxx____xxxxxxx_____.___xxxxxx____x______x___ = true;
					}
					break;
			}
		}

		/// <summary>
		/// Update Tooltip for button
		/// </summary>
		internal void ______x_x_xx_x_xx_x__x()
		{
			if (_x_x_xxx____xxxxxxx_____ is null)
				return;

			// The shortcut suffix is appended only when a shortcut exists, so buttons without one
			// show just the looked-up text.
			var suffix = "";
			var shortcut = _xx__xxxxx__x__xx_xxx_x._xx_x_xxxx____xxx_x_x_x;
			if (!string.IsNullOrEmpty(shortcut))
			{
				suffix = Decode("û\u20F1É", "Ô1Ò\u0003À½") + shortcut;
			}
			// The tooltip text is looked up by the name that CreateWidget stored, so this method
			// depends on CreateWidget having run first.
			_x_x_xxx____xxxxxxx_____.TooltipText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_buttonName, 0, false) + suffix;
		}

		/// <summary>
		/// Create a widget using the SkiaCanvas widget
		/// </summary>
		/// <param name="resourcePath"></param>
		/// <param name="buttonName"></param>
		/// <returns></returns>
        private __xxxxxx_x__xxxx_xx___xx CreateWidget(string resourcePath, string buttonName)
        {
			_buttonName = buttonName;
            Image image = null;
            var stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();
            // A failed image load is rethrown as a plain Exception that carries the resource path,
            // so the caller can tell which icon is missing.
            try
            {
                image = _xx_x_x______x____xx__.LoadImage(resourcePath, true);
            }
            catch (InvalidOperationException)
            {
                throw new Exception(Decode("_ANBPXc>>x3\t\u000C\u0010[ëäñðû\u0085ÊÜÈá", "\u001F5\u001B©\u0084RòQ&b") + resourcePath);
            }
            // Loads slower than 20 ms are logged with the path and the elapsed milliseconds. The
            // stopwatch was started just before the load, so it measures only that call.
            if(stopwatch.ElapsedMilliseconds > 20)
            {
                var message = Decode("QKJVP.. 2|\u0011\u000F\u0002\u0017\nôîñ»", "") + resourcePath + Decode("", "") + $"{stopwatch.ElapsedMilliseconds}" + Decode("\u0084ÆÁ\u0097", "s\u0018IÏGµÒ¡");
                Logger.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(message), 96);
            }
            var widget = new __xxxxxx_x__xxxx_xx___xx(image);
			// The request adds 4 to each dimension, so a 24x24 image asks for 28x28.
			widget.WidthRequest = image.Width + 4;
			widget.HeightRequest = image.Height + 4;

			// For paths with a matching suffix, the last four characters are dropped to get a base
			// path. Numbered frame paths are then probed from index 0 upward.
			if(resourcePath.EndsWith(Decode("", "_\u0007E<\u009Bá¹\u00A0ÀU"))){
				var basePath = resourcePath.Substring(0, resourcePath.Length - 4);
				var frames = new List<string>();
				int i = 0;
				// Probing stops at the first index that does not exist, so i ends equal to
				// frames.Count. A gap in the numbering hides every frame after it.
				while(_xx_x_x______x____xx__.______x___x___xx_xx__xxx(
						basePath + Decode("\u0089", "d\u0012\u000C\"YUú\\ó¦³ò%;\u0081z")  + i + Decode("\u0083ÄÕ¥", "ýdöTÝß£\u001B\u008B\u0081VIÔ"))){
					frames.Add(
						basePath + Decode("\u0015", "M<o?Îêä'õ\t") + i + Decode("\u0005BW'", "\u009D°\u009BAiz"));
					i++;
				}
				if(frames.Count > 0){
					// Frames are spread at 0.033 per frame, so 10 frames give a total of 0.33.
					widget._xxx__xxx____xxx_xx___xx(frames.ToArray(), i * 0.033);
				}
			}
			return widget;
        }

		/// <summary>
		/// Caption for button
		/// </summary>
		protected virtual string __xx_xx__xxx_xx_x__x__ => Decode("x\\U-*.$", "");

		/// <summary>
		/// Builds the resource path of an embedded icon
		/// </summary>
		/// <param name="iconName"></param>
		/// <returns></returns>
		private string GetIconResource(string iconName)
		{
			// The overridable caption is inserted into the format together with the icon name, so
			// subclasses can redirect where icons are looked up.
			return string.Format(Decode("ãÖ\u00A0\u008E¡»\u0088\u0086Á²\u0098vgguQ\u0006f[\\#.!w\u001BW\u0013[\u0007²÷¿èñÁ", ""), __xx_xx__xxx_xx_x__x__, iconName);
		}

		/// <summary>
		/// Shows a popup below the button when it is clicked
		/// </summary>
		/// <param name="widget"></param>
		private static void AttachPopup(__xxxxxx_x__xxxx_xx___xx widget)
		{
			// The popup lives in the closure and is shared by every click on this widget, so a
			// later click can see the one already open.
			_x____xx____xx_x_xxx__ popup = null;
			widget.___xx___xx__xxx______x += (sender, e) =>
			{
				// Clicking again while the current popup reports its flag as true opens no second
				// popup.
				if (popup is { } && popup.____x_x_x__xx__x_xxx_xx_ is true) return;

				// The starting value comes from the global settings, but the selected window's own
				// value wins when one is selected.
				var currentValue = _x_xx__xx__x_xxx___x_xx_.Settings._x_x_xx__x_xxxx_x_xx____;
				if(DesktopMainWindow.CurrentSelection is {} activeWindow)
					currentValue = activeWindow._xx_x_x_xx_____x_xxxx_x_;
				float sliderValue = _x__x______x____xxxx___x.__x_____xx_x___x_xxx_xx_(currentValue);
				popup = new _x____xx____xx_x_xxx__(widget, sliderValue, new System.Action<double>((value) =>
				{
                    // The selection is read when the slider changes, not when the popup opened,
                    // and a null selection is skipped.
                    var window = DesktopMainWindow.CurrentSelection;
					float converted = _x__x______x____xxxx___x.__x_xx___xx_xx___x__xxx_(value);
					window?.___x_xx______x_x___x__xx(converted);
				}));

				var location = _x_xx__xx__x_xxx___x_xx_.Platform._xxx_xx__x_____x_xx_xx(widget);
				// The popup is moved down by the widget's screen height so that it opens just
				// below the button.
				location.Y += widget.ScreenBounds.Height;
				popup.Location = location;
				popup.Show();
			};
		}

        public __xxxxxxx_xx_x__x_(__x___xx___x__x_xxxxx___ definition){
			// This runs before the definition is assigned, so the refresh triggered by the setter
			// returns early.
			__x__xx_xx_x_x_xxx_xx_ = true;
            _xx__xxxxx__x__xx_xxx_x = definition;

            var context = new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse);
            switch (definition.__x_xxx__x_x_x___xx_x)
            {
				#region Basic Button
                // The default enum value is the plain command button. Clicking it executes the
                // command with a mouse context, and its starting sensitivity comes from the
                // command itself.
                case default(____x_x__x___x___xx__x__):
					try{
                    	_x_x_xxx____xxxxxxx_____ = CreateWidget(
							GetIconResource(definition.__x___x____x_x____xx_xx_._x__xx_____x_____xx_x_x),
							Decode("lYP)*<=N", "WD\t\u008A¯È\u009B") + definition.__x___x____x_x____xx_xx_._x__xx_____x_____xx_x_x);
					}catch(System.InvalidOperationException){
						throw new Exception(Decode("", "") + definition.__x___x____x_x____xx_xx_._x__xx_____x_____xx_x_x);
					}

                    _x_x_xxx____xxxxxxx_____.___xx___xx__xxx______x += (sender, e) =>
                    {
                        definition.__x___x____x_x____xx_xx_._xx____x___x___xxxx(context);
                    };
					_x_x_xxx____xxxxxxx_____.Sensitive = definition.__x___x____x_x____xx_xx_._xxx____xxx__x_xxx_xxxx_(context);
                    break;
				#endregion

				#region Filter buttons
                // Clicking builds a fresh menu each time, fills it for the parent window and
                // positions it against this widget.
                case ____x_x__x___x___xx__x__.__xxxx______x__x_xxx_x__:
                    _x_x_xxx____xxxxxxx_____ = CreateWidget(
						GetIconResource(definition.__x__x___x____xx__x___x_),
						Decode("ãÖ\u00A0\u008e¡»\u0088\u0086Á\u008b\u0088øÏ»Û­\u008b®ÙÅÞ\u00a5æ£Ç", "óS\u0008\u008F'UÓp$") + definition.__x__x___x____xx__x___x_);
                    _x_x_xxx____xxxxxxx_____.___xx___xx__xxx______x += (sender, e) =>
                    {
                        var menu = MainMenu.__xxx_x__xx_x_xxxx_x_xxx();
                        MainMenu._xx_xxxx_xx_____xxx_xx_(null, menu, definition.__xx__x__xxx__x___xx____, _x_x_xxx____xxxxxxx_____.ParentWindow as DesktopMainWindow, true, true);
                        TitleBarLayoutHelper.___x__xxx_xxx___xxxx__(menu, _x_x_xxx____xxxxxxx_____);
                    };
                    break;
                case ____x_x__x___x___xx__x__.__xxxx____xx__x_____xx__:
					_x_x_xxx____xxxxxxx_____ = CreateWidget(
						GetIconResource(definition.__x__x___x____xx__x___x_),
						Decode("°\u0095odqyz\u000B\u0011l¿\u001BÇÆýÂ\u0089\u0099Ò\u0018ÜÚÇßäñí", "Ôåï:/\u008E®ÓÍ\u0019\u00071J(") + definition.__x__x___x____xx__x___x_);
					AttachPopup(_x_x_xxx____xxxxxxx_____);
                    break;
                case ____x_x__x___x___xx__x__.__x_x_x__x__x___x____xxx:
					_x_x_xxx____xxxxxxx_____ = CreateWidget(
						GetIconResource(definition.__x__x___x____xx__x___x_),
						Decode("", "") + definition.__x__x___x____xx__x___x_);
					_x_x_xx_xxxx__x___xx_xx_._x___xx_x_x_xx__x_xxxx_(_x_x_xxx____xxxxxxx_____);
                    break;

				#endregion

				#region ShowMenu Buttons
                // Both kinds share the same widget. On click, nothing runs while the referenced
                // open window reports its flag; otherwise the kind chooses which command runs.
                case ____x_x__x___x___xx__x__.__x_x_x_x_______x_x___x:
                case ____x_x__x___x___xx__x__._x____x_x__x__xx_x_x_:
                    _x_x_xxx____xxxxxxx_____ = CreateWidget(
						GetIconResource(definition.__x__x___x____xx__x___x_),
						Decode("`E\\U^()z", "Ysìi\u0018") + definition.__x__x___x____xx__x___x_);
					_x_x_xxx____xxxxxxx_____.___xx___xx__xxx______x += (sender, e) =>
                    {
						if (DesktopMainWindow.___x___xxxxxx_x_xxx_xx__._x____xxxxx_xx_x_x_x_xx is { } openWindow && openWindow.____x_x_x__xx__x_xxx_xx_)
							return;

						if (definition.__x_xxx__x_x_x___xx_x == ____x_x__x___x___xx__x__.__x_x_x_x_______x_x___x)
						{
							new _____xx_xx_x__x_x__xx._x_xx____xx_x__x__x___x()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
						}
						else
						{
							new _____xx_xx_x__x_x__xx._____x___x__xx_xxx___x__()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
						}
                    };
                    break;
                case ____x_x__x___x___xx__x__.__xxxx___xx__xxxxx_xx__x:
                    _x_x_xxx____xxxxxxx_____ = CreateWidget(
						GetIconResource(definition.__x__x___x____xx__x___x_),
						Decode("°\u0095odqyz\u000B", "") + definition.__x__x___x____xx__x___x_);
					__x______xxx__xxx____._x__x____xxxx_xxxx__x__x(_x_x_xxx____xxxxxxx_____, definition.__xx__x__xxx__x___xx____);
                    break;
				#endregion

            }

			// The widget stays null for kinds not handled above, and then no margins, styles or
			// refresh are applied.
			if (_x_x_xxx____xxxxxxx_____ is {})
			{
				// The default margins of 1 are set first, so style entries below can override
				// them.
				_x_x_xxx____xxxxxxx_____.MarginLeft = _x_x_xxx____xxxxxxx_____.MarginRight = 1;

				// Apply styling from button styling
				if (definition.____x_x_x_x___xxx__x_xx is {})
				{
					// Styles are written as "name:value" pairs separated by semicolons. For
					// example, "margin-left: 4; bad" sets the left margin to 4, and the entry
					// without exactly one colon is skipped.
					foreach (var kv in definition.____x_x_x_x___xxx__x_xx.Split(';'))
					{
						var parts = kv.Split(':');
						if (parts.Length == 2)
						{
							var x = parts[0].Trim();
							var v = parts[1].Trim();
							ApplyStyle(x, v);
						}
					}
				}
                _xx_x_xxxxx__xxx____xx();

				// When the style switched on the first flag, every click refreshes the button, so
				// its active state follows each toggle.
				if (_x_x_xxx____xxxxxxx_____._xxx______xx_x_x_x____x_)
				{
					_x_x_xxx____xxxxxxx_____.___xx___xx__xxx______x += (sender, e) =>
					{
                        _xx_x_xxxxx__xxx____xx();
					};
				}

			}
		}


		/// <summary>
		/// Refresh the enabled state of the button
		/// </summary>
		public void _x__xxxxx____xx_x__xxx()
		{
			// Unlike the full refresh, this method checks neither visibility nor null, and it
			// updates only sensitivity.
			_x_x_xxx____xxxxxxx_____.Sensitive = _xx__xxxxx__x__xx_xxx_x.__x___x____x_x____xx_xx_._xxx____xxx__x_xxx_xxxx_(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
		}

		/// <summary>
		/// Update enabled state, visibility and tooltip of the button
		/// </summary>
		public void _xx_x_xxxxx__xxx____xx()
		{
			// A hidden button or one without a definition is not touched; the visibility setter
			// refreshes it again once it is shown.
			if (!__x__xx_xx_x_x_xxx_xx_ || _xx__xxxxx__x__xx_xxx_x == null)
				return;

			var context = new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse);

			switch (_xx__xxxxx__x__xx_xxx_x.__x_xxx__x_x_x___xx_x)
			{
				// First buttons that have straightforward enable/disable semantics
				case default(____x_x__x___x___xx__x__):
					_x_x_xxx____xxxxxxx_____.Sensitive = _xx__xxxxx__x__xx_xxx_x.__x___x____x_x____xx_xx_._xxx____xxx__x_xxx_xxxx_(context);
					break;

				case ____x_x__x___x___xx__x__.__xxxx______x__x_xxx_x__:
					// Without a filter condition the button stays enabled; otherwise that
					// condition decides for the parent window.
					_x_x_xxx____xxxxxxx_____.Sensitive = _xx__xxxxx__x__xx_xxx_x.__xx__x_x__x_xxxx__x__x_ is {} ?
						_xx__xxxxx__x__xx_xxx_x.__xx__x_x__x_xxxx__x__x_.___xxxx____xx__x__x_xxx(_x_x_xxx____xxxxxxx_____.ParentWindow as DesktopMainWindow) :
						true;
					
					break;

				// These buttons remain enabled no matter what
				case ____x_x__x___x___xx__x__.__x_x_x__x__x___x____xxx:
				case ____x_x__x___x___xx__x__.__xxxx____xx__x_____xx__:
				case ____x_x__x___x___xx__x__.__x_x_x_x_______x_x___x:
				case ____x_x__x___x___xx__x__._x____x_x__x__xx_x_x_:
					_x_x_xxx____xxxxxxx_____.Sensitive = true;
					break;

				// Kinds not listed here are disabled.
				default:
					_x_x_xxx____xxxxxxx_____.Sensitive = false;
					break;
			}


			// Should button be visible?
			if (_xx__xxxxx__x__xx_xxx_x.__x___x____x_x____xx_xx_ is { })
			{
				// Visibility follows the command's IsEnabled result, which can hide the button
				// even after sensitivity was set above.
				_x_x_xxx____xxxxxxx_____.Visible = _xx__xxxxx__x__xx_xxx_x.__x___x____x_x____xx_xx_.IsEnabled(context);

				if (_x_x_xxx____xxxxxxx_____._xxx______xx_x_x_x____x_)
				{
					var isActive = _xx__xxxxx__x__xx_xxx_x.__x___x____x_x____xx_xx_.__x_x_____xxxxxx__xxxx__(context);
					// The active state is written only when it has changed, which avoids redundant
					// updates to the widget.
					if (isActive != _x_x_xxx____xxxxxxx_____.__x___xx_xxxxxx_xx_xxx)
						_x_x_xxx____xxxxxxx_____.__x___xx_xxxxxx_xx_xxx = isActive;
				}
			}

			{
				// Update button's tooltip in case the button definition changed
				______x_x_xx_x_xx_x__x();
			}
		}
	}
}
