/*
 * Code for a preferences window that is shown as tabs. It pushes setting changes out to every
 * window returned by the window lookup, and it builds a popup with toggle entries for a list of
 * items. It formats preview text and converts between font sizes and slider positions. Each
 * checkbox or label made through the builder helpers is added to a shared search list, which a
 * regex search runs over. The control that matches a stored key is outlined with a highlight that
 * fades away, driven by a 50 ms timer.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Xwt;
using Xwt.Drawing;

using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.GUI;
using WelreLio.x_x_xx___xxxxx_xx_;
using WelreLio.xxxx_xx___x____x___;
using WelreLio._xx__xxx__x_x____xx_;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._x__x_xx_xx_x_x_xx____;
using WelreLio.Core.Localization;
using WelreLio._xx____x___xx_xxx__xxx__x;
using WelreLio.x_xx__x_xxx__x_______x;
using WelreLio.xx___xx_xxx_xx_x_x__x___;
using WelreLio.__x____xx___xx_xx__x____x;
using WelreLio.x__xx_x_x_x_x_x__x_x_;
using WelreLio.Core;
using WelreLio.xx_x_xx_xxx__x___x____;
using WelreLio.x_xx___x___x_x______x;
using WelreLio.xx___xxxxxxxx_____x_x__;
using WelreLio.___x__x__x_x_x__x___xx___;
using WelreLio.__xx_x___x_x__x_xx_x__x;
using WelreLio.Core.Common;
using WelreLio.___xxxx_xxx____xxxx_;
using WelreLio.__x___xx____x_xx_xx___;
using WelreLio.x_x___xx_x_x_x_xxxx__x_;
using WelreLio.x_x_x__x_xx_xx____x;
using WelreLio._x___x_____x___x_xx_;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x;
using WelreLio.__x_xx_____xxx_x_xxxx___;
using WelreLio.Clients.v6;

namespace WelreLio.selvilin
{
	public partial class __x_xx_____xxx_x_xxxx___ : ___xxx___x____xxx__xx_x, ITabbedWindow
	{
	    /// <summary>
	    /// Each window gets the OR of two flags and is then told to refresh. The first flag sets
	    /// the checkbox state. When the second flag is set, the other checkbox turns off and the
	    /// first checkbox is hidden with opacity 0 rather than removed.
	    /// </summary>
	    private void __xx_xx_xxxx___xx_xx__x_()
	    {
            foreach (_xxx_____x____x_xxx___ window in __x___x_x__xxxx_xx_x___x.__xx___xx___xx_x_xx_x_x(Guid.Empty))
            {
                window.____xxx_x__xxx___x._xx__xxx_x_x_x_xx_x__._x_x__x_x_x__x____xx__x_ =
                    _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__x____xx_xx__x__x_xxxx_ ||
                    _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xx_x__x__xxx__xxxx__;

                window.____xxx_x__xxx___x._______x_xxxx__x___xx__.__x_x__x____xxxxx__xxx_x();
            }

            __xxxx__x__x_________xxx.State =
                _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__x____xx_xx__x__x_xxxx_
                    ? CheckBoxState.On
                    : CheckBoxState.Off;

            if (_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xx_x__x__xxx__xxxx__)
            {
                _x_x_xx_xxxx_xx____x____.State = CheckBoxState.Off;
                __xxxx__x__x_________xxx.Opacity = 0;
            }
            else
            {
                _x_x_xx_xxxx_xx____x____.State = CheckBoxState.On;
                __xxxx__x__x_________xxx.Opacity = 1;
            }
        }

        /// <summary>
        /// Mirror of ____x_xx___x__xx__x__. The key is the sum of the first four characters of
        /// keyText. Each character is XORed with (key + i*7) % 255; % binds tighter than ^. For
        /// example, with a key sum of 100, index 2 is XORed with 114. XOR undoes itself, so running
        /// it again with the same key gives back the input.
        /// </summary>
        private static string __x____x_x_____x_x_x__x(string text, string keyText)
        {
            char key = (char) (keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (key + i * 7)%255);
            }

            return new string(chars);
        }


	    private void _x_xx_x_xx_x__xx_x_xxx__()
	    {
	        ____x__xx__x_x_xxxxxxxx_.Clicked += delegate
	        {
	            // A second click does nothing while the existing popup reports this flag as true.
	            if (_x___xxxxx____xxx__x___ != null && _x___xxxxx____xxx__x___._x____xx__xx___x___x_x_x)
	                return;

	            __x_xx_xx__xx____x_xxxx_ = _xx__xx_x__x___xx__xxx._xx_x___x__x___xx__x__x;
	            _x_xx_xxx___xxx_xxx_xx_x = new List<___xx___xx_____x_xx_x___>();
	            ___x_x_xx__xxx_x_xx_xxxx = new Dictionary<int, ____x_x_x_x_xxxxx___x_x_>();

	            int index = 0;
	            // Starting as true drops a leading separator, and the flag also merges
	            // back-to-back separators into one. A separator that ends the list is kept.
	            bool lastWasSeparator = true;
	            foreach (var entry in __x_xx_xx__xx____x_xxxx_)
	            {
	                if (entry._x_xxxxx_x_xx_x__x_xxxxx == default(_xxx__x_x_xxxx__x___x___))
	                {
	                    if (entry.__xxx____xxx_xxx______.___x___xxxxxxxx_xx_x__x)
	                    {
	                        var item = new ___xx___xx_____x_xx_x___(
	                            __xx____x__x_xxx______xx._xxxxx_x_x_xxx_xxx_x___,
	                            __xx_xxxx_x_____xx_xx___._x_x_x_____xxxx__x__x,
	                            _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x,
	                            default(WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx));
                            
	                        // An item is shown selected when the settings call returns false for
	                        // this entry's key. The click handler flips that same key using the
	                        // inverse of Selected.
	                        item._x_x_xxx__xxxx_x_x__x_ = !_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.____xx_xxxx___x__xxx_x(entry.__xxx____xxx_xxx______.__x__x__xxx___xxxxxx_x__);
	                        item.__xxxx_xx_xx_x___x__x__x = _x_____x_x_x_x_x_xxx__xx._xx_x_xx___xxx_xx_xx___x(entry.__xxx____xxx_xxx______);
                            _x_xx_xxx___xxx_xxx_xx_x.Add(item);
	                        // index counts every added item, separators included, so the key here
	                        // is the item's position in the popup list. Separators get no map
	                        // entry.
	                        ___x_x_xx__xxx_x_xx_xxxx.Add(index, entry);
	                        index++;
	                        lastWasSeparator = false;
	                    }
	                }
	                else if (entry._x_xxxxx_x_xx_x__x_xxxxx == _xxx__x_x_xxxx__x___x___._xxx_xx____xx_x__x__x__)
	                {

	                    if (!lastWasSeparator)
	                    {
                            var item = new ___xx___xx_____x_xx_x___(
                                __xx____x__x_xxx______xx.__xx___xxx_x___x___xxx_x,
                                __xx_xxxx_x_____xx_xx___._x___x__xx_xxx_xx_______,
                                _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x,
                                default(WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx));

	                        _x_xx_xxx___xxx_xxx_xx_x.Add(item);
	                        index++;
	                        lastWasSeparator = true;
	                    }
	                }
	            }

	            Rectangle bounds = _xx_x_xxxxx_x_x_xx_xx_x_._x__x___x_xx___xxx(____x__xx__x_x_xxxxxxxx_);
	            // The popup keeps the anchor button's position and always uses a fixed width of
	            // 330.
	            bounds.Width = 330;
	            _x___xxxxx____xxx__x___ = new ____xxxxx__xxx_x_x_xxx_(Content,
	                bounds, ____x__xx__x_x_xxxxxxxx_.ParentWindow,
	                null, null, false, null, true, true, true);

	            _x___xxxxx____xxx__x___._xx_x_x_x___x__xxx_x_x_x(_x_xx_xxx___xxx_xxx_xx_x);
	            _x___xxxxx____xxx__x___._x_x___x_xxxxxx_x_x_xxx += delegate(object sender, _x_x_xxx__x_xxx__x_xx_xx args)
	            {
	                ___xxxxxxx__x__xx_xxx(_x___xxxxx____xxx__x___, args.____x__xxxxxxx___xxxx__);
	            };
	        };
	    }

		private void ___xxxxxxx__x__xx_xxx(____xxxxx__xxx_x_x_xxx_ popup, garvabex item)
		{
		    // Clicks whose id is not in the map, such as separators, are ignored.
		    if (!___x_x_xx__xxx_x_xx_xxxx.ContainsKey(item.___xx__x_xxx_xx___x____x))
		        return;

		    bool enabled = !item.Selected;
		    _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x_x_x_xx__xxxxxx_xxxxx_(
	            ___x_x_xx__xxx_x_xx_xxxx[item.___xx__x_xxx_xx___x____x].__xxx____xxx_xxx______.__x__x__xxx___xxxxxx_x__,
		        enabled);
        }
        
		private void _xxxx_xxxxxx__x_____xx__()
		{
			// When the pattern passes the check, the preview shows the current local time in that
			// format. Otherwise it shows fixed text wrapped around a localized message.
			if( WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_._xx_x_xx_x____x_x_______(__x_x_x_x_____x_xxx_x.Text) )
				_x_x_x__x_xx__x__xx_x___.Text = DateTime.Now.ToString( WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_.__xxxxxxx_____xxxx___xx( __x_x_x_x_____x_xxx_x.Text ) );
			else
				_x_x_x__x_xx__x__xx_x___.Text = __x____x_x_____x_x_x__x("ÿ", "\u001Bu(\u001F\u009E¯·\u0098dÉú(·") + _x_x_xx___xxx_x_x_x___.GetText(
					__x____x_x_____x_x_x__x("¼ifbz{\rzC]Y#?15\u0001\u000C\u0003Y=ðÿçõÌìÎÂØ\u0082¤\u00A0´\u0081\u0093\u00A0\u009A\u0088ax", ""), 2, false ) + __x____x_x_____x_x_x__x("á", "");
		}

		private void _xx__xxxxxxxx_x_x_____x()
		{
		    // Each window's member gets the call with false and 1.
		    foreach (_xxx_____x____x_xxx___ window in __x___x_x__xxxx_xx_x___x.__xx___xx___xx_x_xx_x_x(Guid.Empty))
		    {
				window._x_xx_____x__x_xx_xx_xx_._x__x__xxxx__xx__xx____x.__x_x__x_xx__xx_xxx__x_x( false, 1 );
			}
		}

		private void __xxx__xx_xx__xx______x_()
		{
			foreach(_xxx_____x____x_xxx___ window in __x___x_x__xxxx_xx_x___x.__xx___xx___xx_x_xx_x_x( Guid.Empty ))
			{
				window.____xxx_x__xxx___x._xx_x_____x__xxx_x_xx_();
			}
		}

		private void _x_x_x_____x_x_xx_xx_()
		{
			foreach (_xxx_____x____x_xxx___ window in __x___x_x__xxxx_xx_x___x.__xx___xx___xx_x_xx_x_x( Guid.Empty ))
			{
				var map = window.__xx_x_xx_xxx_xxx_xx___x;
				map.__xxxxx___x_x__x____xx_._x_x_xx___x____x__x__x__ = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x__xx__x______xx_xx_x__;
				// The first day of the week is Monday when the flag is set, and Sunday otherwise.
				map._x___x____x_x__x__x__x__._x_x_xx__xxx___xx_x___xx = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xxxx___xx____x___ ? DayOfWeek.Monday : DayOfWeek.Sunday;
			}
		}

		/// <summary>
		/// Maps a font size in the range 8 to 30 onto 0 to 1. For example, 19 gives (19-8)/22 =
		/// 0.5. __x_xx__x__xx____x_xx_xx reverses this.
		/// </summary>
		public static float ____xx_xx_x__x_xx____xx(float fontSize)
		{
			return (fontSize - 8) / 22f;
		}

		public static float __x_xx__x__xx____x_xx_xx(double ratio)
		{
			// Inverse of the mapping above: 0.5 gives 8 + 11 = 19.
			return (float)(8 + 22*ratio);
		}

		private void _x_xxxxx__xxxx_xxxxxxxxx()
		{
			var enabled = ___xx_x_x_x_____xx_xxxx_.State == CheckBoxState.On;
			// The inner controls need both checkboxes on. Turning the outer one off disables the
			// inner group as well.
			var innerEnabled = ___xx_x_x_x_____xx_xxxx_.State == CheckBoxState.On && __x_x___x___x_x____x_.State == CheckBoxState.On;

			__xxx_xxxxx_x__xx_x__x_.TextColor = enabled
				? __xxx___x__xx__xx__x_.__x___xx___xxxx_xx___xx_
				: __xxx___x__xx__xx__x_.__xx_____x___xxxx_xx_xx_;
			_xx_xxx__x_x_______x_.Sensitive = enabled;
			_xx___x__x__xxx_x___xx__.TextColor = enabled
				? __xxx___x__xx__xx__x_.__x___xx___xxxx_xx___xx_
				: __xxx___x__xx__xx__x_.__xx_____x___xxxx_xx_xx_;
			_x_x___xx______xxx_x___.Sensitive = enabled;
			__x_x___x___x_x____x_.Sensitive = enabled;
			_x_____x_x_x_xxx__x_xx_.TextColor = innerEnabled
				? __xxx___x__xx__xx__x_.__x___xx___xxxx_xx___xx_
				: __xxx___x__xx__xx__x_.__xx_____x___xxxx_xx_xx_;
			_x_x____xxxx__x__xx_xx_.Sensitive = innerEnabled;
			_x_x_x_x_xxx__xx_x__xxxx.TextColor = innerEnabled
				? __xxx___x__xx__xx__x_.__x___xx___xxxx_xx___xx_
				: __xxx___x__xx__xx__x_.__xx_____x___xxxx_xx_xx_;
			__x_x__x__xxx_x_xxx__x.Sensitive = innerEnabled;
		}

		private void ____xxxxx_xx__xxxxx___x_()
		{
			// Both controls can be used only while the checkbox is off.
			_x____xxxx_x__xxx_x____x.Sensitive = ___xx_____xx_xxx_xxx__xx.State == CheckBoxState.Off;
			__xxxx_x_xx_____xx_xx_x.Sensitive = ___xx_____xx_xxx_xxx__xx.State == CheckBoxState.Off;
		}

		public void _x_____x____xxx_x_xx_x_x()
		{
		    var tabs = __xx__x__x___x____xxxxxx.__x____xx____xx_xxx__x_.__x_x_x_xxx_____xx__x___;
		    var current = __xx__x__x___x____xxxxxx._xx___xx__x_xx__xx_xxxxx;
            	
		    int index = 0;

		    // Moves to the next tab and wraps from the last tab to the first. If current is not
		    // found, IndexOf gives -1 and the result is tab 0.
		    if (tabs.IndexOf(current) < tabs.Count - 1)
		    {
		        index = tabs.IndexOf(current) + 1;
		    }

            __xx__x__x___x____xxxxxx._xx___xx__x_xx__xx_xxxxx = tabs[index];
        }

		public void ____xxxxx_x_x___xx_____x()
		{
		    var tabs = __xx__x__x___x____xxxxxx.__x____xx____xx_xxx__x_.__x_x_x_xxx_____xx__x___;
		    var current = __xx__x__x___x____xxxxxx._xx___xx__x_xx__xx_xxxxx;
            
		    // Moves to the previous tab and wraps from the first tab, or from a current tab that
		    // is not found, to the last one.
		    int index = tabs.Count - 1;

		    if (tabs.IndexOf(current) > 0)
		    {
		        index = tabs.IndexOf(current) - 1;
		    }

            __xx__x__x___x____xxxxxx._xx___xx__x_xx__xx_xxxxx = tabs[index];
		}
        
		private Label _____xxx__xxxx_x_xx____(string text, bool small)
		{
		    var label = new ___x__xx___xx__x_xx__x__(text){ WidthRequest = 80, TextAlignment = Alignment.Center, MarginTop = 4 };
			// The label gets 90% of the default font size.
			label.Font = label.Font.WithSize(label.Font.Size * 0.9f);

			return label;
		}

		public static List<_xxx___xx__x______x___> _x__xx___x_xx_x_____x()
		{
			return ________x__x_x__xx__xx_;
		}

		public static List<_xxx___xx__x______x___> _x_____x_xxx__x_____x_x(string pattern)
		{
		    var matches = new List<_xxx___xx__x______x___>();
			
		    // The pattern goes into the regex as written, so regex metacharacters in it keep their
		    // meaning. The fixed prefix goes in front of it, and matching ignores case.
		    var regex = new Regex(_x___x__x_x_x___x_____xx + pattern,  RegexOptions.Compiled | RegexOptions.IgnoreCase);
	
			foreach (_xxx___xx__x______x___ entry in ________x__x_x__xx__xx_)
			{
				// Each entry is matched against its localized text, not against its setting name.
				string text = _x_x_xx___xxx_x_x_x___.GetText(____x_xx___x__xx__x__("x*+=78H=\u0006\u001EäìâòðÆÉÀ\u0094", "u\u00A0ÏV\u0095Á") + entry.___x_x____x_x_x___x_xx, 0, false);
			 
				if (regex.IsMatch(text))
				    matches.Add(entry);
			}
			
			return matches;
		}

		private void _____xx_____x_x_xxx_x_()
		{
			if(________x__x_x__xx__xx_ == null)
				________x__x_x__xx__xx_ = new List<_xxx___xx__x______x___>();
		}

		private CheckBox _xx_xx__xx____x_xxx__x_(_xx_x___x_xxx_____xxx_ page,
		    string settingName, string textKey, int indent = 0)
		{
		    // While the flag is set, no new search entries are recorded, which avoids duplicates
		    // when controls are built again.
		    if (!___xxx__xx_x__xxxx___x_x)
                ________x__x_x__xx__xx_.Add(new _xxx___xx__x______x___( page, settingName, textKey ));
	
            var checkBox = new _xx__xx__xxx_xxx__xx_x()
			{
				Label = _x_x_xx___xxx_x_x_x___.GetText("" + textKey, 0, false),
				MarginTop = 4,
				MarginLeft = indent
			};

			// If this control's key matches the stored key, it becomes the target that
			// _xxxx_x__xx___xx__xxx outlines.
			if (textKey == _x_x__xxx___xx_xx__xx_xx)
				__x_xx_x__x_____xx__xx_ = checkBox;

			return checkBox;
		}

		private ComboBox _x__x__x_x_xxxxxx_x_x__x()
		{
		    var comboBox = new _xxxxxx__x__x__xxxxxxx__();
			// Only on Windows does the combo box get 2-unit margins at top and bottom.
			if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows)
			    comboBox.MarginTop = comboBox.MarginBottom = 2;
			return comboBox;
		}

		private Label _x__x____xx_xx_____x__x_(_xx_x___x_xxx_____xxx_ page, string settingName,
			string textKey, int width = 250)
		{
			string text = _x_x_xx___xxx_x_x_x___.GetText(____x_xx___x__xx__x__("'\u0003\u0010\u0014\u0010á£ÄéÇÏÕÅÛ«¯¶©Ï", "Ý{\u008C}òÇ-ÉH\u0096") + textKey, 0, false);

			// A suffix is added only if the text does not already end with one.
			if (!text.EndsWith(____x_xx___x__xx__x__("\u0002", ",ø#ï\u00AD\"u")))
				text += ____x_xx___x__xx__x__("½", "Å\u001FE]");

			if (!___xxx__xx_x__xxxx___x_x)
				________x__x_x__xx__xx_.Add(new _xxx___xx__x______x___(page, settingName, textKey ));

		    var label = new ___x__xx___xx__x_xx__x__(text) { WidthRequest = width };
			if (textKey == _x_x__xxx___xx_xx__xx_xx)
				__x_xx_x__x_____xx__xx_ = label;

			return label;
		}

        /// <summary>
        /// Same transform as __x____x_x_____x_x_x__x: the key is the sum of the first four key
        /// characters, and each character is XORed with (key + i*7) % 255.
        /// </summary>
        private static string ____x_xx___x__xx__x__(string text, string keyText)
        {
            char key = (char) (keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (key + i * 7)%255);
            }

            return new string(chars);
        }
		
		private Label _x_xx__x____xx_xxxxx_(string textKey, bool first = false)
		{
		    var label = new ___x__xx___xx__x_xx__x__(_x_x_xx___xxx_x_x_x___.GetText(textKey, 0, false));
			// Every heading except the first gets 15 units of top margin.
			if (!first)
				label.MarginTop = 15;
			label.Font = label.Font.WithWeight(FontWeight.Bold);
			return label;
		}

		private void _xx__xxxxxx__xxx__x_x_x_()
		{
			____x_xxxx_x__xxxx_____x.Text = _x_x_xx___xxx_x_x_x___.GetText(____x_xx___x__xx__x__(".\u0018\u0019\u0013éêºËÐÌÖÒÌ\u00A0¢°¿\u0092Æ¸\u0097\u0093aia^DDNO", ""), 0, false)
				+ ____x_xx___x__xx__x__("áÂÁ", "")
				+ string.Format("{0}", (int)_x___x_x__xxx_x_xxxxx_xx.Value / 1000)
				+ ____x_xx___x__xx__x__("[\u0006", "");
		}

		private void ____xxx_xxx___x_x_()
		{
			_xx_xx_xx__x__x_x_____x_.Text = _x_x_xx___xxx_x_x_x___.GetText("___", 0, false)
				+ ____x_xx___x__xx__x__("\u009A\u0087", "")
				+ string.Format("{0}", Math.Round(__x___xx_xxx__xxxxx__.Value/5) * 5)
				+ ____x_xx___x__xx__x__("¹", "s¹2=\u000Eâ/S±");
		}

		/// <summary>
		/// Maps a slider position from 0 to max onto 5 to 50 on a log scale. Position 0 gives 5,
		/// max gives 50, and the midpoint gives exp((ln 5 + ln 50)/2) ≈ 15.8.
		/// </summary>
		private double _xx__x_x_x_x____xxx__x__(double sliderValue)
		{
			var min = 0;
			var max = __x__x_x__x___xxx__xxx;
			var minLog = Math.Log( 5 );
			var scale = (Math.Log( 50 ) - minLog) / (max - min);
			return Math.Exp( minLog + scale * (sliderValue - min) );
		}

		private double _xx_x_xxxxxxxx________xx(double value)
		{
			// Inverse of _xx__x_x_x_x____xxx__x__: a value of 50 returns max, and 5 returns 0.
			var min = Math.Log( 5 );
			var max = Math.Log( 50 );
			var minSlider = 0;
			var maxSlider = __x__x_x__x___xxx__xxx;
			var scale = (max - min) / (maxSlider - minSlider);
			return (Math.Log( value ) - min) / scale + minSlider;
		}
		
		/// <summary>
		/// Paints a rounded highlight behind the target control. The target's bounds are made
		/// relative to the tab container, then widened or moved depending on the control type.
		/// </summary>
		private void _xxxx_x__xx___xx__xxx(Context context, Rectangle dirtyRect)
		{
			if (__x_xx_x__x_____xx__xx_ == null)
				return;

			// Nothing is painted if the check on the target fails, or if its bounds come back
			// empty.
			if (!_____x_____xxx_xx_x_._x_x_xx_xx_xx_xxxx_xxxx(__x_xx_x__x_____xx__xx_))
				return;

			var rect = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._xxxxx_x_x_x_x_x__xx_xx_(__x_xx_x__x_____xx__xx_);

			if (rect.IsEmpty)
				return;

			var origin = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._xxxxx_x_x_x_x_x__xx_xx_(__xx__x__x___x____xxxxxx);

			rect.X -= origin.X;
			rect.Y -= origin.Y;

			if (__x_xx_x__x_____xx__xx_.GetType() == typeof (_xx__xx__xxx_xxx__xx_x))
			    rect = rect.Inflate(4, 2);
			else if (__x_xx_x__x_____xx__xx_.GetType() == typeof (___x__xx___xx__x_xx__x__))
			    rect = rect.Inflate(4, -3);
			else if (__x_xx_x__x_____xx__xx_.GetType() == typeof (HBox))
			{
				rect = rect.Inflate(4, 0);
				rect = rect.Offset(0, 2);
			}

		    var alpha = WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._x___x__x_x____xxx_x_x_x.__xxxxxxx______x__xxxxx_(
			    (DateTime.UtcNow - __xx__x___x_xxx_xxx_x).TotalSeconds - 3, 1, -1, 1);

			context.RoundRectangle(rect, 4);
			context.SetColor(
				_____x_____xxx_xx_x_.__x__xxxx_xxxx_x__xxx_x_(__xxx___x__xx__xx__x_.____x__xx_xxxx_xxxxxxx, alpha));
			context.Fill();
		}

		private void ___x____xx_x___xx__xx_x()
		{
			// The callback runs every 50 ms, and returning true keeps the timer running. It only
			// waits for the first 3 seconds and redraws on each tick between 3 and 4 seconds.
			// After 4 seconds it clears the target and stops.
			Application.TimeoutInvoke(50, () =>
			{
				var elapsed = DateTime.UtcNow - __xx__x___x_xxx_xxx_x;

				if (elapsed.TotalSeconds < 3)
					return true;

				if (elapsed.TotalSeconds > 4)
				{
					___xxxxx__xxxx______x_xx();

					return false;
				}
				__xx__x__x___x____xxxxxx.QueueDraw();

				return true;
			});
		}

		private void ___xxxxx__xxxx______x_xx()
		{
			// Clearing the target makes the next paint return early, so the redraw removes the
			// highlight.
			__x_xx_x__x_____xx__xx_ = null;
			__xx__x__x___x____xxxxxx.QueueDraw();
		}
	}
}
