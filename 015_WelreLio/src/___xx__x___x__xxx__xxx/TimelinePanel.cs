/*
 * Builds a popup with four grouped choice buttons and a row holding two date pickers, a label and
 * a menu button, and reports the chosen time range by calling __xx__x____x__x___x___x_. The
 * constructor picks the first active button from the given mode and hides the date row for the
 * default choice. It fills the pickers either with a window from a month before today to tomorrow
 * or with the given range. After that, switching buttons or editing either picker reports the
 * current start, end and stored mode. A button switch also recomputes a rectangle from the anchor
 * button and passes it on with the screen.
 */
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx {
    public partial class TimelinePanel : Xwt.VBox {
        partial class TimeFilterPopup : TimelinePanel.___xxxxx__xx_x_x____x_ {
            public delegate void SelectTime(System.DateTime start, System.DateTime end, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx mode);

            /// <summary>
            /// Yields zero, one or two rectangles: one for each date picker whose
            /// ___xx___x_x__xx_x_xx_x_x is set, start picker first.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Xwt.Rectangle> _x_x__x__xx_x_xx_x_xxxxx {
                get {
                    if (_xx_x_x_xx__x____xxx__xx.___xx___x_x__xx_x_xx_x_x.HasValue) {
                        yield return _xx_x_x_xx__x____xxx__xx.___xx___x_x__xx_x_xx_x_x.Value;
                    }

                    if (_x____x____x_x___xx__x_x.___xx___x_x__xx_x_xx_x_x.HasValue) {
                        yield return _x____x____x_x___xx__x_x.___xx___x_x__xx_x_xx_x_x.Value;
                    }
                }
            }
            
            public TimeFilterPopup(Xwt.Widget owner, Xwt.Button anchorButton, System.DateTime rangeStart, System.DateTime rangeEnd, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx currentMode) : base(owner, false) {
                
                // The anchor is kept so that each button switch can recompute a rectangle from it.
                _xx__xxxx_xxx__xxxxxx = anchorButton;
                
                var rb1 = new __x_xxxxx__xx_x___xx_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeText("µå\u0006!\u009E7", "µå\u0006!\u009E7"), 0, false));
                var rb2 = new __x_xxxxx__xx_x___xx_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeText("¯`||hU\u0006bYY--;<\u0004", "˙׹"), 0, false));
                var rb3 = new __x_xxxxx__xx_x___xx_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeText("ØôèðÔÙ\u009Aø°¬±£»\u0081", "Ö\u000E¹ë5¾\u0013ªT"), 0, false));
                var rb4 = new __x_xxxxx__xx_x___xx_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeText("0\u000C\0\u0018\u000Cñ¢ÖìÄÆÛ", "×Åi[(>OÖÏ\u0099a"), 0, false));

                
                // The chained assignment gives all four buttons the group of rb4, so they behave
                // as one set with one active button and one shared change event.
                rb1.Group = rb2.Group = rb3.Group = rb4.Group;

                // rb1 sits alone on its own row, and rb2 to rb4 share the horizontal row packed
                // below it.
                _xx_xx__x_x_xxx_xxxx_x_x.PackStart(rb1);

                var hb = new Xwt.HBox();
                var menuButton = new ___xxxx_____x__x_____x(DecodeText(")ìîÐëÁÎÀ\u009Bø¦¹º¬°\u0096Ã½\u0096bmtk1dX@O-'#y\u001F\u0006\u0018\u001A\u0015ï¦ÿøú", "e\u0092W."), null);

                hb.PackStart(rb2);
                hb.PackStart(rb3);
                hb.PackStart(rb4);

                _xx_xx__x_x_xxx_xxxx_x_x.PackStart(hb);
                
                // The start picker defaults to one month before today, and the end picker to the
                // midnight after today, so all of today lies inside the window. Both are replaced
                // below unless the mode is ______x_x___xxxxx_xx____x_.
                var midXNow = System.DateTime.Today;
                _xx_x_x_xx__x____xxx__xx = new _x__xxxxxx___x_xxx__xxxx(){WidthRequest = 75};
                _xx_x_x_xx__x____xxx__xx._x__xx_x__xxx___x___xx__ = midXNow.AddMonths(-1);

                var hbox = new Xwt.HBox() {
                    MarginLeft = 20,
                    MarginRight = 5,
                    MarginBottom = 5
                };
                
                hbox.PackStart(_xx_x_x_xx__x____xxx__xx);
                hbox.PackStart(new ___xx_____x_x_x__xx_x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeText("굝(╯°□°）╯", "몾"), 0, false)));
                _x____x____x_x___xx__x_x = new _x__xxxxxx___x_xxx__xxxx(){WidthRequest = 75};
                _x____x____x_x___xx__x_x._x__xx_x__xxx___x___xx__ = midXNow + System.TimeSpan.FromDays(1);
                hbox.PackStart(_x____x____x_x___xx__x_x);
                
                _xx_xx__x_x_xxx_xxxx_x_x.PackStart(hbox);
                // The menu button is packed into the date row, so it is hidden whenever that row
                // is hidden.
                hbox.PackStart(menuButton);
                
                menuButton._______xx__xx__x_____x_x += (sender, args) => {
                    var menu = __x_xxxxxxxx___x_x_xx_xx.____xx_xxxxxx_xx___x___(menuButton);
                    // On Mac the button's _____xx_x__xx_x_xxxxxxx flag is set while the menu is
                    // open and cleared from the menu's Closed event. On other platforms the flag
                    // is left alone.
                    if (WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac) {
                        menuButton._____xx_x__xx_x_xxxxxxx = true;
                        menu.Closed += (closedSender, closedArgs) => {
                            menuButton._____xx_x__xx_x_xxxxxxx = false;
                        };
                    }
                };
                
                // Any mode not matched by the three cases selects rb1 and hides the date row,
                // which hides the pickers and the menu button too.
                switch (currentMode)
                {
                    case WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.__xxx__xxxxx_x_xx___:
                        rb2.Active = true;
                        break;
                    case WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.__xxxx_x__xx_x___xx_x_x:
                        rb3.Active = true;
                        break;
                    case WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.________xx__x_xxx_xx_x_x:
                        rb4.Active = true;
                        break;
                    default:
                        rb1.Active = true;
                        hbox.Visible = false;
                        break;
                }

                if (currentMode != WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.______x_x___xxxxx_xx____x_) {
                    _xx_x_x_xx__x____xxx__xx._x__xx_x__xxx___x___xx__ = rangeStart;
                    _x____x____x_x___xx__x_x._x__xx_x__xxx___x___xx__ = rangeEnd;
                }
                

                // Every later report passes this stored mode, and the group handler updates it
                // before it reports.
                ____________xx_xxxx_x_x_ = currentMode;
                
                // Maps the active button back to a mode. Any active button other than rb2, rb3 or
                // rb4, including rb1, maps to ______x_x___xxxxx_xx____x_.
                rb2.Group.ActiveRadioButtonChanged += (sender, args) => {
                    if (rb2.Group.ActiveRadioButton == rb2) {
                        ____________xx_xxxx_x_x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.__xxx__xxxxx_x_xx___;
                    }
                    else if (rb2.Group.ActiveRadioButton == rb3) {
                        ____________xx_xxxx_x_x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.__xxxx_x__xx_x___xx_x_x;

                    }
                    else if (rb2.Group.ActiveRadioButton == rb4) {
                        ____________xx_xxxx_x_x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.________xx__x_xxx_xx_x_x;
                    }
                    else {
                        ____________xx_xxxx_x_x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxxxx__x__x__xxxxx.______x_x___xxxxx_xx____x_;
                    }

                    // With rb1 active the pickers are hidden, and DateTime.MinValue is sent for
                    // both ends in place of their values.
                    if (rb2.Group.ActiveRadioButton == rb1) {
                        hbox.Visible = false;
                        __xx__x____x__x___x___x_(System.DateTime.MinValue, System.DateTime.MinValue, ____________xx_xxxx_x_x_);
                    }
                    else {
                        hbox.Visible = true;
                        __xx__x____x__x___x___x_(_xx_x_x_xx__x____xxx__xx._x__xx_x__xxx___x___xx__, _x____x____x_x___xx__x_x._x__xx_x__xxx___x___xx__, ____________xx_xxxx_x_x_);
                    }
                    
                    // This runs only after the row's visibility has changed: the rectangle is
                    // recomputed from the anchor button and passed with this.Screen.
                    var rect = _xxx_xxxxx____xxxxx___.__xx_xxx__xx_xxx_xxx_xxx(_xx__xxxx_xxx__xxxxxx);
                    
                    _x___xx__x___xxx_x_xxxx_(rect, this.Screen);
                };

                // Editing either picker reports both pickers' current values with the stored mode,
                // whichever button is active.
                _xx_x_x_xx__x____xxx__xx._xxxxxx___x_xxxx__xxx_x += (sender, args) => {
                    __xx__x____x__x___x___x_(_xx_x_x_xx__x____xxx__xx._x__xx_x__xxx___x___xx__, _x____x____x_x___xx__x_x._x__xx_x__xxx___x___xx__, ____________xx_xxxx_x_x_);
                };

                _x____x____x_x___xx__x_x._xxxxxx___x_xxxx__xxx_x += (sender, args) => {
                    __xx__x____x__x___x___x_(_xx_x_x_xx__x____xxx__xx._x__xx_x__xxx___x___xx__, _x____x____x_x___xx__x_x._x__xx_x__xxx___x___xx__, ____________xx_xxxx_x_x_);
                };
            }

            /// <summary>
            /// Adds the first four characters of key into one char, so key must have at least four
            /// characters. It then XORs each character of text with (ckey + i*7) % 255, a mask from
            /// 0 to 254. For example, with key characters summing to 300, index 2 is XORed with
            /// (300 + 14) % 255 = 59. XOR undoes itself, so running the output through again with
            /// the same key gives back the input.
            /// </summary>
            private static string DecodeText(string text, string key){
                var ckey = (char)(key[0] + key[1] + key[2] + key[3]);
        
                var ntext = text.ToCharArray();
                for (var i = 0; i < ntext.Length; i++) {
                    ntext[i] = (char)(ntext[i] ^ (((ckey + i*7)) % 255));
                }
        
                return new string(ntext);
            }
        }
    }
}
