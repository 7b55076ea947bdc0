/*
 * Defines five commands. Each derives from the same base class, carries an attribute holding a
 * dotted string such as "Edit.Undo", and overrides a bool check and a protected action that take
 * the same context object. They work through static members of the base class, such as a current
 * view and a search box, and through properties of
 * `__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx`, which two of the commands flip. Three of the
 * classes carry an identical private Decode helper. Its output goes to a lookup method together
 * with either a number or an argument array. Undo's action reads the last list entry directly, so
 * it depends on the non-empty list that its check tests.
 */
namespace WelreLio
{
    using Ixlerio;
    using System;
    using System.Linq;
    using _x__xx__x__xx_x_x____x_;
	using WelreLio._xx__xx__x_x_x___x__xxx_;
	
	namespace Desktop.HotKeys
    {
		/// <summary>
		/// Toggles one boolean property on the shared static object and posts an Information
		/// message that depends on the property's new value.
		/// </summary>
		[__xx__x_xx__xx_xxxx_xxx_("Edit.TogglePasteDefault")]
        public class TogglePasteDefaultCommand : _x__xx__x__xx_x_x____x_
        {
            /// <summary>
            /// Returns false when the base class's static view is null, so that case never reaches
            /// the view's flag; otherwise it returns the view's flag.
            /// </summary>
            public override bool _x_xx__x_______xx_xxxx(___x_x_x__x____x__xxxx__ context)
            {
                if (_x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx == null)
                    return false;
                return _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx._xx_x_xx__xxxx___x__x_x_;
            }

            /// <summary>
            /// Reuses the check above and adds a static flag from the base class, so this can be
            /// true only when the view exists, its flag is set and the base flag is set.
            /// </summary>
            public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
            {
                return this._x_xx__x_______xx_xxxx(context) && _x__xx__x__xx_x_x____x_._x_xxxx_xxxxx_x__xxxx;
            }

            public override string _x_xxxxx__x___x___x___x
            {
                get
                {
                    return Decode("PASTE NODES" + Environment.NewLine + "If this is checked, pasted nodes will be promoted to main nodes", "\u009Dbõ_â×KMÄkx·");
                }
            }

            /// <summary>
            /// Picks one of two decoded texts by the same property that the action flips, so the
            /// returned text follows each toggle.
            /// </summary>
            public override string ___xxx_x_x_xx_xx_x__x___
            {
                get
                {
                    if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x____xx__x___xx__xx___)
                    {
                        return Decode("PASTE NODES" + Environment.NewLine + "If this is checked, pasted nodes will be promoted to main nodes", "gîãò\u0013\u001Bw\u0099");
                    }

                    return Decode("PASTE NODES" + Environment.NewLine + "If this is checked, pasted nodes will be promoted to main nodes", "èJÌÒÐ¯");
                }
            }

            /// <summary>
            /// The property is inverted first and then read again, so the branch taken matches the
            /// new state; for example, a value of false becomes true and the first message is
            /// posted.
            /// </summary>
            protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
            {
                __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x____xx__x___xx__xx___ = !__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x____xx__x___xx__xx___;

                if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x____xx__x___xx__xx___)
                {
                    _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx_xx__xx___xxxxxx_xx_x._x__xxxxx___x___x_xx_x._xx__xx_xxxx_xx_x___x_x(WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____xx____xx_xxx___xx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("\u0005*%.\u0005\u000C\u0017WÅãçá²óËÂÌÚ\u0091¤\u00A0³\u008D\u009C\u0084±\u0091t`uoV@^Pz *2/\r\u001C", "E\u0095h\u0005^yG"), 0, false), WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Information, WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx._xxxxxxxx_xx_));
                }
                else
                {
                    _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xx_xx__xx___xxxxxx_xx_x._x__xxxxx___x___x_xx_x._xx__xx_xxxx_xx_x___x_x(WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____xx____xx_xxx___xx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("aVI2)(3s!\u000F\u001B\r®×ïæèÆýØÌ×\u0080¢¦¶\u0083\u009D\u0084\u009E\u0090aIq}C\\\\C", "DDB300DAC022CFB62B8669FB4125BCF9"), 0, false), WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Information, WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx._xxxxxxxx_xx_));
                }
            }

            /// <summary>
            /// XORs each character with a mask built from the key and its position. Because XOR is
            /// its own inverse, running the result through again with the same key gives back the
            /// input.
            /// </summary>
            private static string Decode(string text, string key)
            {
                // The seed is the sum of the first four key characters, cast to char, so in C#'s
                // default unchecked context a sum above 65535 wraps. For example, the characters
                // 'A','B','C','D' (65+66+67+68) give 266.
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] array = text.ToCharArray();

                for (int i = 0; i < array.Length; i++)
                    array[i] = (char)(array[i] ^ (seed + i * 7) % 255);

                return new string(array);
            }
        }
		
		/// <summary>
		/// Puts the trimmed text from the static object
		/// `_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx` into the view's search box; its labels
		/// quote that text.
		/// </summary>
		[__xx__x_xx__xx_xxxx_xxx_("Edit.SearchThis")]
        public class SearchThisCommand : _x__xx__x__xx_x_x____x_
        {
            /// <summary>
            /// All five nested conditions must hold: the base flag, a non-null search box with its
            /// nested flag set, a false result for the object's bool method, and text that is not
            /// empty or whitespace.
            /// </summary>
            public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
            {
                if (_x__xx__x__xx_x_x____x_._x___x____x_xxx_x_xx__x)
                    if (_x__xx__x__xx_x_x____x_.___xxxxx_x_x_x_xx_x__ != null)
                        if (_x__xx__x__xx_x_x____x_.___xxxxx_x_x_x_xx_x__._xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____)
                            if (!_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__xxx_____x___xx_____xxx(_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__x___xx__x______xxx_))
                                if (!string.IsNullOrWhiteSpace(_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.___xxx_xx_x__xx_x___._xxx_xx_xx_xxxxxx_x__x_(_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__x___xx__x______xxx_, false)))
                                    return true;

                return false;
            }

            /// <summary>
            /// Builds the label from the same text the action uses. Empty text, or a true result
            /// from the bool method, selects a fixed lookup with 1; otherwise the trimmed text is
            /// passed as the only format argument.
            /// </summary>
            public override string _xxx____xx___x_xx_xxxx_x(___x_x_x__x____x__xxxx__ context)
            {
                string text = _x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.___xxx_xx_x__xx_x___._xxx_xx_xx_xxxxxx_x__x_(_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__x___xx__x______xxx_, false);
                // Trimming before the whitespace test keeps surrounding spaces out of the label
                // and out of the search text.
                text = text.Trim();

                if (string.IsNullOrWhiteSpace(text) || _x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__xxx_____x___xx_____xxx(_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__x___xx__x______xxx_))
                {
                    return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("´\u0091k`uuF\u0007uSW1b\0?\0\u001A\u000C\u001E)ìâá", "ñ\"D\u009F\u0086\u0083!7Nq.gb¶"), 1, false);
                }

                return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode(string.Empty, string.Empty), new string[] { text });
            }

            /// <summary>
            /// Returns fixed lookup text with the number 1, so it does not depend on the current
            /// text.
            /// </summary>
            public override string _x_xxxx__x__xxx_____xx(___x_x_x__x____x__xxxx__ context)
            {
                return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode(" with default search engine", "ßø¢Y¦^\r\u0095\\"), 1, false);
            }

            /// <summary>
            /// Keeps the base text and appends a decoded suffix instead of replacing it.
            /// </summary>
            public override string _x_xxxxx__x___x___x___x
            {
                get
                {
                    return base._x_xxxxx__x___x___x___x + Decode("\u007F-%60\u000E\0", "95E089035F2B6F9CA1B649381FA7E2C0");
                }
            }

            protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
            {
                // Reads and trims the text the same way as the label method, so what is searched
                // matches what the label showed.
                string text = _x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.___xxx_xx_x__xx_x___._xxx_xx_xx_xxxxxx_x__x_(_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.__x___xx__x______xxx_, false);
                text = text.Trim();
                _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx.SearchBox.SetFocus();
                _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx.SearchBox.SearchText = text;
            }

            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] array = text.ToCharArray();

                for (int i = 0; i < array.Length; i++)
                    array[i] = (char)(array[i] ^ (seed + i * 7) % 255);

                return new string(array);
            }
        }
		
		/// <summary>
		/// Lets the view handle the command first, and otherwise falls back to a call on
		/// NativeUtilities.
		/// </summary>
		[__xx__x_xx__xx_xxxx_xxx_("Edit.SelectAll")]
        public class SelectAllCommand : _x__xx__x__xx_x_x____x_
        {
            public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
            {
                // True when the object is null or its flag is false, so a missing object enables
                // the command.
                return _x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx == null || !_x__xx__x__xx_x_x____x_._x__xxx__xxxx_x__x_x_xx.___x___xxxxx_xx___xx__x_;
            }

            protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
            {
                _x____xxx_x____xx___xxx view = _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx;

                // Both view conditions must hold and the view's call must return true for the
                // command to stop here; any false result falls through to the native call.
                if (view != null && view._xx_x_xx__xxxx___x__x_x_)
                    if (view._xxxx___xxx_xxxx_x_x___x._xx_x__x_x_xxx_xxx___x())
                        return;

                __x_xxx_xx_x_xxxxxxxx_.NativeUtilities._x_xxx__x___x____xxxxxxx();
            }
        }
		
		/// <summary>
		/// Switches the layout property between two enum values and then asks each view to refresh.
		/// </summary>
		[__xx__x_xx__xx_xxxx_xxx_("Notes.ToggleNotesLayout")]
        public class ToggleNotesLayoutCommand : _x__xx__x__xx_x_x____x_
        {
            public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
            {
                return _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx != null;
            }

            protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
            {
                // Any value other than Tabs becomes Tabs, so Text goes to Tabs and Tabs goes to
                // Text.
                __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxx____x__xx_xxx_x_ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xxx____x__xx_xxx_x_ == Ixlerio.___xx_x_x___xxxx______xx.Tabs ? Ixlerio.___xx_x_x___xxxx______xx.Text : Ixlerio.___xx_x_x___xxxx______xx.Tabs;

                // Runs after the property changes, so each view returned for Guid.Empty sees the
                // new value when its method is called.
                foreach (_x____xxx_x____xx___xxx view in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
                {
                    view._x__xx_____x_x_x____xx();
                }
            }
        }

		/// <summary>
		/// Undoes either inside the view or through the base class's list of entries, and reports
		/// the undone entry in a posted message.
		/// </summary>
		[__xx__x_xx__xx_xxxx_xxx_("Edit.Undo")]
        public class UndoCommand : _x__xx__x__xx_x_x____x_
        {
            public override string _xxx____xx___x_xx_xxxx_x(___x_x_x__x____x__xxxx__ context)
            {
                // When the base flag is set and the search box has focus, the label uses the
                // decoded prefix plus this member, with an empty argument.
                if (_x__xx__x__xx_x_x____x_._x___x____x_xxx_x_xx__x && _x__xx__x__xx_x_x____x_.___xxxxx_x_x_x_xx_x__.HasFocus)
                {
                    return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("_LG\\YQ\"c", "¹\u0097\u009B/¸h") + this._x___x_xx_xxxxx_x_xxx, new string[] { string.Empty });
                }

                string text = string.Empty;

                // The list is consulted only under the flag. LastOrDefault gives null for an empty
                // list, which leaves the text empty.
                if (_x__xx__x__xx_x_x____x_._x_x__x__x__x__xx_____xx)
                {
                    WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxxx____x____x_.___x_x__x_xxxxxx_xx__x_x lastEntry = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._x____x__xx__x___xx__xx().__x_x_xx__x_x_xxxxx___x_.LastOrDefault<WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxxx____x____x_.___x_x__x_xxxxxx_xx__x_x>();
                    if (lastEntry != null)
                    {
                        text = lastEntry.___x_x_x__x_________x_xx;
                    }
                }

                return WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("¿kf\u007FxNC\0", "|þ\u0091ïô÷)>í") + this._x___x_xx_xxxxx_x_xxx, new string[] { text });
            }

            public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
            {
                // With the base flag set and the view's flag set, the answer comes only from the
                // view's inner object; otherwise the flag and a non-empty list are both required.
                if (_x__xx__x__xx_x_x____x_._x___x____x_xxx_x_xx__x && _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx._xx_x_xx__xxxx___x__x_x_)
                {
                    return _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx._xxxx___xxx_xxxx_x_x___x.__xx_xx_x_xxxxxxxxxx__x;
                }

                return _x__xx__x__xx_x_x____x_._x_x__x__x__x__xx_____xx && _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._x____x__xx__x___xx__xx().__x_x_xx__x_x_xxxxx___x_.Count > 0;
            }

            protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
            {
                // Mirrors the check's first branch. It delegates to the view and returns early, so
                // the list and the message are not touched.
                if (_x__xx__x__xx_x_x____x_._x___x____x_xxx_x_xx__x && _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx._xx_x_xx__xxxx___x__x_x_)
                {
                    _x__xx__x__xx_x_x____x_.____x____xxxx_xxxxxxx_xx._xxxx___xxx_xxxx_x_x___x.____xxx___x__xx_xxxx___();

                    return;
                }

                // The entry's text is read before the call with -1, so the message describes the
                // entry as it was before that call.
                string entryText = _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._x____x__xx__x___xx__xx().__x_x_xx__x_x_xxxxx___x_.LastOrDefault<WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxxx____x____x_.___x_x__x_xxxxxx_xx__x_x>().___x_x_x__x_________x_xx;
                _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x.____x_xx_x_x_xx____xx_xx(-1);
                // Formats the message from the captured text and two base-class values, then hands
                // it to the static poster.
                WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx message = WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx._xxxxxxx_xxx____xxxxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("XyPYP_Zh", "\u0095S~\u00AD\u00A0") + this._x___x_xx_xxxxx_x_xxx, new string[] { entryText }), _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x.______xx_x_x_x_xxxx__x, _x__xx__x__xx_x_x____x_._xxx____xxxx____x__xxx_x._xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx, WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Information, WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx._xxxxxxxx_xx_);
                __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(message);
            }

            /// <summary>
            /// This property is always false for this command.
            /// </summary>
            public override bool __xx____xxxx_xx_x__x_x_
            {
                get
                {
                    return false;
                }
            }

            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] array = text.ToCharArray();

                for (int i = 0; i < array.Length; i++)
                    array[i] = (char)(array[i] ^ (seed + i * 7) % 255);

                return new string(array);
            }
        }
    }
}
