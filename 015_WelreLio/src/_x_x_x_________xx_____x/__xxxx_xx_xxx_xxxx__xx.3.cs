/*
 * Builds the whole content of a preferences window in one pass. It sets the title and a fixed
 * size, installs a PreferencesTabView as the content, and fills six tabs with headings, lists,
 * numeric range controls, entries, buttons and links, keeping most controls in fields of the
 * partial class so other members can reach them. A single local `box` is pointed at one page or
 * column after another, and each helper call packs into whatever `box` holds at that moment. Once
 * every tab exists, the tab chosen by initialSection is made current, a completion flag is set,
 * and a one-shot redraw may be queued.
 */
using System;
using System.Globalization;
using System.Linq;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
    public partial class __xxxx_xx_xxx_xxxx__xx : _xxx__xxx___xx___x_xxx, ITabbedWindow
    {
        /// <summary>
        /// Neither argument is validated. initialSection only decides which tab is current at the
        /// end: five section values map to the second through sixth tabs, and the default value, or
        /// any other value, leaves the first tab current. initialItem is written to a field whether
        /// or not it is null, so a call without an item replaces any item stored before. A non-null
        /// item also causes one extra call, which is made before the field is written.
        /// </summary>
        private void _xx_x___xxx_xxx_____(___x_xx_xx___xx____x_xxx initialSection = ___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, string initialItem = null)
        {
            // Most visible text here goes through `_x_x__x_xx_xx__x___x___` with a string made by
            // `_xx__xx_x___x_xx______x` from two literal parts, an integer and false. The integer
            // is 0 for standalone text. It is 1, 2 and 3 for the successive entries of several
            // lists below, so the argument follows each entry's position in the list where that
            // pattern is used.
            Title = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("ðÒ£¥¿°ðµ\u009E\u0096\u009Cg{uy}@_\u001Dn(<#3", ""), 0, false);

            // The window has a fixed width of 600 and height of 650. Each page adds a 15-unit
            // margin on both sides, which leaves 570 units across for the column pairs below.
            // Padding 0 puts the tab view directly against the window border.
            Width = 600;
            Height = 650;
            Padding = 0;

            // The tab view must exist before any page, because every tab is made by calling
            // `___x_x__xx_xxx_xxxx_x_` on it with a title and a widget. The PreferencesTabPage it
            // returns is kept in a local so the matching tab can be selected at the end of the
            // method.
            __x________xx_x___x_xxx_ = new PreferencesTabView();
            // A member of this class is given to the tab view before the view becomes the window
            // content and before any tab is added to it.
            __x________xx_x___x_xxx_._x___x___xxx_x_xx_x_x_ = _x_x_x____xx_______x_xxx;
            Content = __x________xx_x___x_xxx_;

            // This runs before any control of this method has been created and before the
            // initialItem field is updated.
            _x__xx______x_x_x___x_x();

            // The extra call happens only for a non-null initialItem. It comes before the
            // assignment that follows, so during the call the field still holds the previous item.
            if (initialItem != null)
            {
                ____x_xxx_x_x__xx_x_____();
            }

            __x_xx_x_xx__x_x_x__x_x = initialItem;

            // First page. `box` is only an alias that the helpers pack into, and reassigning it
            // moves all later calls to another page or column. A call placed after the wrong
            // reassignment therefore lands on the wrong page. The heading helper
            // `__x_x___xxx_xx_x_xxxxx_x` gets true for the first heading packed into each page or
            // top-level column and false for every later heading. Every page keeps that pattern.
            VBox firstPage = new VBox { Spacing = 0, Margin = 15 };
            PreferencesTabPage firstTab = __x________xx_x___x_xxx_.___x_x__xx_xxx_xxxx_x_(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "ä\u0085yù`ê"), 0, false), firstPage);
            VBox box = firstPage;
            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐQdz\u007FM^", "z·fç\u0001E\u001B¶"), true);

            // The first page splits into two columns with requested widths of 336 and about
            // 233.33. Together that is 569.33, which fits inside the 570 left by the 600-wide
            // window minus two 15-unit page margins. Both columns are packed with the expand flag,
            // so any spare width is shared between them.
            HBox firstColumns = new HBox { Spacing = 0 };
            box.PackStart(firstColumns);
            VBox firstLeftColumn = new VBox { Spacing = 0, WidthRequest = 336 };
            VBox firstRightColumn = new VBox { Spacing = 0, WidthRequest = 233.33333333333334 };
            firstColumns.PackStart(firstLeftColumn, true);
            firstColumns.PackStart(firstRightColumn, true);

            // `_x__xx_xxx_xxx_x_x_xxx_` creates every list on these pages. Entries go in through
            // Items, either as a single label or, on later pages, as a value followed by a label.
            _xxx___x_xxx_xxxxx__x = _x__xx_xxx_xxx_x_x_xxx_();
            // The first entry exists only when NativeUtilities reports true, so entry positions
            // are not fixed. With that entry, the three entries sit at positions 0, 1 and 2.
            // Without it, the two remaining entries move down to 0 and 1. Anything that reads this
            // list by position has to handle both layouts.
            if (__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.______x__xx_x_____xxxx_())
            {
                _xxx___x_xxx_xxxxx__x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("~()#9:J;\0\u001CæâüðòÀÏÂ\u0096þ³¹»", "@jþ\u0090,M£û»\u0003E"), 0, false));
            }
            _xxx___x_xxx_xxxxx__x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("[OLXT%g\0%;\u0003\t\u0001\u001Fïëêå³èÂÕÑ´", "·98õ²Ï\u0017{@\u001Eè1"), 0, false));
            _xxx___x_xxx_xxxxx__x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("~()#9:J;\0\u001CæâüðòÀÏÂ\u0096û§¿¿", ""), 0, false));
            // `___x______xx_xx_x___xx` packs a list into a container along with the section value,
            // two strings, a class member and 20. The member argument changes from page to page:
            // `_xxxxxx__xxx_xx______` here, `_xx_xxxxxxxx_xxx__x_x_` on the second page, and other
            // members later. The 20 is the same in every call to this helper.
            ___x______xx_xx_x___xx(firstLeftColumn, _xxx___x_xxx_xxxxx__x, ___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("xG^0\0>#;\u0017\n\u0012\u0019ä", "ë¤ÀÛ\u00ADñÛÝà"), _xx__xx_x___x_xx______x("gR$%*", "\u0005\u0015FÒ8"), _xxxxxx__xxx_xx______, 20);

            // `_xxxx__xxx_x_x_xxx__x__x` takes a section, two strings and 0, and its result is
            // stored in a field. Creating and packing are separate steps, which is why margins
            // such as the bottom margin of 5 can be set before `__xxx_____x_xxx_x_xx___x` packs
            // the control. The last argument of that packing helper is true for most controls, but
            // here it is the IsWindows test.
            ___xxxxxxx___xx_x_xx__xx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("ÏÒÍÝÿÓ°®\u00A0¿\u0081\u0084\u008B", "AØ;Eå<ìç¸"), _xx__xx_x___x_xx______x("`E\\H^%9\u00032\u000C\r\u001F\0*ìøÿÿ", ""), 0);
            ___xxxxxxx___xx_x_xx__xx.MarginBottom = 5;
            __xxx_____x_xxx_x_xx___x(firstRightColumn, ___xxxxxxx___xx_x_xx__xx, WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows);
            _xxxxx_x_xxxxxx_xx_x_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x(",\u0002\u0016\u001CÂõïüòíËÜÝö¨\u0099µ¹", "\\rÐÄ\u008D[\u0015"), 0);
            __xxx_____x_xxx_x_xx___x(firstRightColumn, _xxxxx_x_xxxxxx_xx_x_, true);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("#\u0007\u0014\u0010ìí¿ÈíÃËÑÉ§§³²\u00ADË¼\u009F\u009Fz", ""), false);
            // All four entries of this list pass 0 as the integer argument. The numbered lists
            // further down use 1, 2 and 3 instead.
            __xx___xx_x___x__xxxxx_x = _x__xx_xxx_xxx_x_x_xxx_();
            __xx___xx_x___x__xxxxx_x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("âÄÕ×\u00AD®þ\u0087¬\u0080\u008A\u0096\u0088ggsrm\u000Bb\\H,)#", "\u001DÝO\\\u00ADc"), 0, false));
            __xx___xx_x___x__xxxxx_x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("RtEG]^n\u0017<0:\u0006\u0018\u0014\u0016\u001CãþºÔ×ÝÜÞÐ\u00A0", ""), 0, false));
            __xx___xx_x___x__xxxxx_x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("ÒôÅÇÝÞî\u0097¼°º\u0086\u0098\u0094\u0096cb};QJDUu^6", ""), 0, false));
            __xx___xx_x___x__xxxxx_x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "ë?=ñ£ÜÄ»"), 0, false));
            ___x______xx_xx_x___xx(box, __xx___xx_x___x__xxxxx_x, ___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("ûÞÜ¸", "nðxÓ\\íæö\u0086ef³\u00ADï\u001F\u008F"), _xx__xx_x___x_xx______x("", "S\u009FÈn\u0011ÏÁ"), _xxxxxx__xxx_xx______, 20);

            // A numeric control limited to 0 through 10. `______xx__xxx_xxx_x____x` packs it with
            // the section and two strings. As the next two uses show, that helper also accepts an
            // extra widget as its last argument.
            __x___x___xxx_xxxxxx___ = new ___x___xx____xx_xxxxx_x_ { MinimumValue = 0, MaximumValue = 10, MarginTop = 8 };
            ______xx__xxx_xxx_x____x(box, __x___x___xxx_xxxxxx___, ___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("\u0092¥µ¯", "Z¶§\nø"), _xx__xx_x___x_xx______x("", "8\u0099m\u0018¶:"));

            // The range is 0 to 20000 in steps of 500, so stepping across the full range takes 40
            // increments. The limits are set in the initializer, before ValueChanged is
            // subscribed, and nothing changes the value afterwards in this method. The first run
            // of `__xxx_x___x__xxx_xx_xxx` is therefore the direct call two statements below.
            __xx_____xx_____x_x_xx__ = new ___x___xx____xx_xxxxx_x_ { MinimumValue = 0, MaximumValue = 20000, StepIncrement = 500, MarginTop = 8 };
            __xx_____xx_____x_x_xx__.ValueChanged += (sender, e) => __xxx_x___x__xxx_xx_xxx();
            // The 140-wide label is created before the direct call on the next line. It is then
            // passed as the extra widget of the packing call that follows.
            __x____x__xxx_____xx__x = new __xx_xx___xx_xx__xx___ { WidthRequest = 140 };
            // This runs once for the starting value, in addition to every later ValueChanged.
            // Moving it above the label's creation would run it before that label exists.
            __xxx_x___x__xxx_xx_xxx();
            ______xx__xxx_xxx_x____x(box, __xx_____xx_____x_x_xx__, ___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("|__9", "Ïz\u0019ÈOÐÅ6jkçß¼ç\u00064"), _xx__xx_x___x_xx______x("", "\n;ýôCvæKÞ\u0086\u0091"), __x____x__xxx_____xx__x);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("ÇãðôðÁ\u0083äÉ§¯µ¥»\u008B\u008F\u0096\u0089,]xxkBDGI", ""), false);
            // The range is 0 to 100 in steps of 1. Unlike the control above, its handler
            // `_x_xx_xxx__xx_x__x__x__x` is only subscribed here and never called directly, so it
            // first runs when the value changes.
            _xxx_x___xx_xxxx____xxx = new ___x___xx____xx_xxxxx_x_ { MinimumValue = 0, MaximumValue = 100, StepIncrement = 1, MarginTop = 8 };
            _xxx_x___xx_xxxx____xxx.ValueChanged += (sender, e) => _x_xx_xxx__xx_x__x__x__x();
            __x_x__xxxx__x_x______x = new __xx_xx___xx_xx__xx___ { WidthRequest = 140 };
            // The label text is assembled once from four parts. The first is a text from
            // `_x_x__x_xx_xx__x___x___`. The second is a converted literal. The third is the
            // result of `_x_xx_xx__xx_xxxxx__x_x` for a member of `__x_xxx_xx_x_xxxxxxxx_`,
            // formatted through string interpolation, which uses the current culture. The last is
            // another converted literal.
            __x_x__xxxx__x_x______x.Text = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "³Jªü/ÏÄU@"), 0, false) + _xx__xx_x___x_xx______x("çÄ", "") + $"{_x_xx_xx__xx_xxxxx__x_x(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx___xx_x_x_x_xxxx____)}" + _xx__xx_x___x_xx______x("³", "\u0010µek\u0091_yi¹");
            ______xx__xxx_xxx_x____x(box, _xxx_x___xx_xxxx____xxx, ___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("ÙñÏÀÕÏ«¦¾", ""), _xx__xx_x___x_xx______x("\u001E97*\u0001\u0005\08íååúðòÅ×Î©", "\u001B¼Æ«¯\u0084H"), __x_x__xxxx__x_x______x);

            _x___x_x_x_xx_xxx___ = new ___x___xx____xx_xxxxx_x_ { MinimumValue = 0, MaximumValue = 10, MarginTop = 8 };
            // The packing helper returns a widget. Its bottom margin is set to 6 directly on the
            // returned value, without storing it.
            ______xx__xxx_xxx_x____x(box, _x___x_x_x_xx_xxx___, ___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("", "\u009CW\\ïdï¤¢¸\u009B\u000Fú0"), _xx__xx_x___x_xx______x("", "£(\u00ADL)°ÂÀ")).MarginBottom = 6;

            // The entries get 1, 2 and 3 as the integer argument, in the order they are added. The
            // next list follows the same numbering.
            ___xxx___xxx___xx_xx__x = _x__xx_xxx_xxx_x_x_xxx_();
            ___xxx___xxx___xx_xx__x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("\u0081¥²¶\u008E\u008FÁ¦\u008F`jvhDFLSNj\u001F3>0\u0015\u000B\u0006\u0019íþðìöÉÃ", ""), 1, false));
            ___xxx___xxx___xx_xx__x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("\u001B\u000F\u000C\u0018\u0014å§ÀåûÃÉÁß¯«ª¥ó°\u008A\u0095©sm|ssPJFP/)", "öV!ðÌMëxàÓ\t"), 2, false));
            ___xxx___xxx___xx_xx__x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("\u000F;8\u000C\u0008\t[,ñï÷ýíÃÃ×Þ±ç\u0084¶¹µ\u009E\u0096\u0089ggdvjLC]", "û¬àÁ`i\u0004\u0014µb\""), 3, false));
            ___x______xx_xx_x___xx(box, ___xxx___xxx___xx_xx__x, ___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("ÄÿñÐËÛÎ²", "\u001AýË¬Ð)"), _xx__xx_x___x_xx______x("vHWgL ?64\u0015\t\u001B\u001F\u0012ê", "\u001Bò2á3Ôp"), _xxxxxx__xxx_xx______, 20);

            _x_x_xx_xxx_xxxx__xxxx_ = _x__xx_xxx_xxx_x_x_xxx_();
            _x_x_xx_xxx_xxxx__xxxx_.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("\u0019\r\n\u001E\u0016ç©ÞçùÅÏÃÝÑ¥¨§õ¶\u0088\u0097¾\u009DicDiGZUYJ$8:5\u000F", "\\Ûù+éFþ\u0016\u007F\u00AD"), 1, false));
            _x_x_xx_xxx_xxxx__xxxx_.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("½hicyz\n{@\\&\"<02\0\u000F\u0002V+çêÝøÍÇàÅÛ¶©½®\u0080\u009C\u0086\u0099\u0093", "îBûÌ~"), 2, false));
            _x_x_xx_xxx_xxxx__xxxx_.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("BduwMN\u001EgL *6(\u0004\u0006\u000C\u0013\u000EªßóþéÄÁÛì±¯¢½±\u0092\u008C\u0080\u0092ld", "ÐÇK\"å\u0002×áÉ¤w»Òv"), 3, false));
            ___x______xx_xx_x___xx(box, _x_x_xx_xxx_xxxx__xxxx_, ___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("\u0016!?\"9\r\u0018\0", "õ[\u0014ÜÚÕû¸z"), _xx__xx_x___x_xx______x("", "½rç\u001FX2\u007F"), _xxxxxx__xxx_xx______, 20);

            // A second column pair with two columns of 280 each. That makes 560 in all, within the
            // 570 available. Both columns expand, and there is a 5-unit gap above the pair.
            HBox secondColumns = new HBox { Spacing = 0, MarginTop = 5 };
            box.PackStart(secondColumns);
            VBox secondLeftColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            VBox secondRightColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            secondColumns.PackStart(secondLeftColumn, true);
            secondColumns.PackStart(secondRightColumn, true);

            // Four controls go into the left column and four into the right column. Each VBox
            // stacks its children from top to bottom in the order PackStart is called, so the
            // creation order below is the display order.
            _x_x_xxx__x_xxxxx___xx_x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("", "º\u008E\u001AþÌ@¡"), _xx__xx_x___x_xx______x("5\u0001\u001BëøàÓÏÌÆÕÜ°¤\u00A0ª", "ÊÛC\u00863©\u0082"), 0);
            __xxx_____x_xxx_x_xx___x(secondLeftColumn, _x_x_xxx__x_xxxxx___xx_x, true);
            _x__xx___x_x_x_x_xxx_x_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("ôÏÁÀÛ«¾¢", "ËÙ\u000Fëw'°ë\u009Fð½Ì"), _xx__xx_x___x_xx______x("", "QAçÀ\u008FB±"), 0);
            __xxx_____x_xxx_x_xx___x(secondLeftColumn, _x__xx___x_x_x_x_xxx_x_, true);
            ___x_x__xxxxx_x__x_xxxxx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x("sM4&-=1\u0006\u0004\u0005;\u0010óãàÒÌÍÙÔß±£¡©", "MÅ\u009F\u007F5ëüÎðt"), 0);
            __xxx_____x_xxx_x_xx___x(secondLeftColumn, ___x_x__xxxxx_x__x_xxxxx, true);
            _xx__xxx_xxxx__x__xxx__ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("fQ/2)=(\u0010", ""), _xx__xx_x___x_xx______x("", "\u008CbvË'\u0094U!õ"), 0);
            __xxx_____x_xxx_x_xx___x(secondLeftColumn, _xx__xxx_xxxx__x__xxx__, true);
            __x__xx_xx_xxxxxxx___x_x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x("ÑáÿàÒÄÎÖÖ\u0087§½\u0097¾\u0090\u0082\u0084\u009CU``czL_", ""), 0);
            __xxx_____x_xxx_x_xx___x(secondRightColumn, __x__xx_xx_xxxxxxx___x_x, true);
            __xxxx_x_____xxx_x_x____ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("º\u009D\u0093qlzmS", "s(·\u009B\u001FCeôÍW97\u0013"), _xx__xx_x___x_xx______x("", "\u0016m}Ò"), 0);
            __xxx_____x_xxx_x_xx___x(secondRightColumn, __xxxx_x_____xxx_x_x____, true);
            __x_xxxxx___x__x_xxxxx__ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x(" \u0013íü÷ÿêÖ", "¥g\u0013Të±\u008BM-f"), _xx__xx_x___x_xx______x("", "MÀl°×¦»\u0012"), 0);
            __xxx_____x_xxx_x_xx___x(secondRightColumn, __x_xxxxx___x__x_xxxxx__, true);
            _xxx_xxx_x__x_xxx_xx__x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("@sM\\W_J6", "Úa¢5§O[¨^\u009C"), _xx__xx_x___x_xx______x("", "<°y\u000Cð\u008Dm/C:"), 0);
            // This last control of the right column is the only one in the pair that passes
            // IsWindows instead of true to the packing helper.
            __xxx_____x_xxx_x_xx___x(secondRightColumn, _xxx_xxx_x__x_xxx_xx__x, WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows);

            // Below the column pair, `box` still points at the first page. These headings and
            // controls are therefore placed on the page itself and span its full width.
            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("^HICYZj\u001B <\u0006\u0002\u001C\u0010\u0012àïâ¶ÓÏÃßÈ", ""), false);
            _x___x_____xxx_xxx__x__x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("úÔª\u00A0¡", "½¬2\u001A\u009E7"), _xx__xx_x___x_xx______x("", "\u009FðJê°\u0091*è/:s.M"), 0);
            __xxx_____x_xxx_x_xx___x(box, _x___x_____xxx_xxx__x__x, true);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("®\u0098\u0099lhi;LQOW]M##7>\u0011G$\u001E\u0013ààúôÄ", "6cbî%ª\u0088>\u009FÆ;Î"), false);
            _x___xxxx_x___xx__x____x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("æÐ\u00AD¢¢¼²\u0086", "7?¯\u008Ceä¿VkãÃ"), _xx__xx_x___x_xx______x("iCA\\=8\u00011\u000F\u0010:\u001D\u0013öíùìÐÈèÂÞ¬½", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, _x___xxxx_x___xx__x____x, true);
            ___x______x_xx_x____xx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, _xx__xx_x___x_xx______x("", "Ç:Éòx¯`\u0010ÐM\u0018"), _xx__xx_x___x_xx______x("^uruvXRH5;\08\u0010\u000B\u0005\u0016\u0018ù", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, ___x______x_xx_x____xx, true);

            // Second page. From here `box` refers to this page, so every following helper call
            // packs into it until `box` is reassigned.
            VBox secondPage = new VBox { Spacing = 0, Margin = 15 };
            PreferencesTabPage secondTab = __x________xx_x___x_xxx_.___x_x__xx_xxx_xxxx_x_(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", ""), 0, false), secondPage);
            box = secondPage;
            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("³\u0097ga{|\u000CyBRX >64\u0002\r\u001CX)ìäçþÈÓÝ", "dæ\u0097\u0015"), true);
            // Both entry texts are kept in fields and also added to the list, so the class holds
            // the exact strings that were added, numbered 1 and 2.
            __xxxxx_xxx_xx__x_x_x_x_ = _x__xx_xxx_xxx_x_x_xxx_();
            _xxx__x_x_x_x_____x_x_x_ = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("ÍùöòÊË\u009Dê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&@x^HBQR\u0001$:<*\u0006>\u0019\u0017\náåà", "ëåß×\u008C}¨Üþô\u00AD"), 1, false);
            ____x_x_xx__xxxxxxxxx_x = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("\u0005!.:2\u0003E\"\u000BåáëçùÍÉÔË\u0091\u0089£\u0097·\u008B\u008A\u009B¶\u009Drdb~vA_BY-8", "9|©á\u0001ê"), 2, false);
            __xxxxx_xxx_xx__x_x_x_x_.Items.Add(_xxx__x_x_x_x_____x_x_x_);
            __xxxxx_xxx_xx__x_x_x_x_.Items.Add(____x_x_xx__xxxxxxxxx_x);
            // On this page the list-packing helper receives `_xx_xxxxxxxx_xxx__x_x_` as its member
            // argument, in place of the first page's member.
            ___x______xx_xx_x___xx(box, __xxxxx_xxx_xx__x_x_x_x_, ___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("ÎÉÇÚÑÕ°¸", "m08Ä>X,"), _xx__xx_x___x_xx______x("", "qQG»\u0089wöÙÀ`\u0019"), _xx_xxxxxxxx_xxx__x_x_, 20);

            // This row is indented by a left margin of 20. It holds a 200-wide control and a
            // `_xxxx__xx_xx_x__x_x____x` constructed with a text. Both are added with plain
            // PackStart, not the packing helper, and the row joins the page only after it has been
            // filled.
            HBox indentedRow = new HBox { MarginLeft = 20 };
            _xx_x_x_x_xxxxxx_xx_xx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("n)':15\u0010\u0018", ""), _xx__xx_x___x_xx______x("úµ´ºº±·\u0082\u009E\u008DgozVsM^T@K\u000B(:.", "à`\u009CÛ¤"), 0);
            _xx_x_x_x_xxxxxx_xx_xx.WidthRequest = 200;
            indentedRow.PackStart(_xx_x_x_x_xxxxxx_xx_xx);
            _xxx__xx_xx_x__x_x_xx_x_ = new _xxxx__xx_xx_x__x_x____x(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("9íêþöÇ\u0089þÇÙ¥¯£½±\u0085\u0088\u0087ÕWev\u007FsCn[V/(>3-", ""), 0, false));
            indentedRow.PackStart(_xxx__xx_xx_x__x_x_xx_x_);
            box.PackStart(indentedRow);

            _____xx_xx_x__xxxxxxxx_x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("", "õÉªnT\u0081"), _xx__xx_x___x_xx______x("ÜÑßÝÔ¡³§¶½\u008F\u0086\u0088»awga}OCK]", "LMå\u001E\u00AD¹Ü°"), 0);
            __xxx_____x_xxx_x_xx___x(box, _____xx_xx_x__xxxxxxxx_x, true);
            ___xx___x__x___x___xxxx_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("JMCF])<<", "ÜûGý®\u0004\t^"), _xx__xx_x___x_xx______x("¼fxzl@\\Jz\\7?\u0011+\u0005\u0006\u001A\u0010\u0018×âþíøÎÙ", "²\u0010c×÷"), 0);
            __xxx_____x_xxx_x_xx___x(box, ___xx___x__x___x___xxxx_, true);
            _x__x__x_xx_xx____xxxxxx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x("4\u0018\tëàüûÅïÝ×Ë\u00AD¿³«\u0093", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, _x__x__x_xx_xx____xxxxxx, true);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("!\u0005\u0012\u0016îï¡ÆïÁÍ×Ë¥©\u00AD°¯Í©\u009E\u0096tb`a", "s\u0003Ê$Ï\u0081\u000C\u000CW¡"), false);
            _xx____x___xx_xx___xxx = _x__xx_xxx_xxx_x_x_xxx_();
            // Three entry texts are kept in fields before being added, numbered 1, 2 and 3 in the
            // same order.
            _______x__xxx__xx___xxxx = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "iWÞ\u009D\"\u0091\t"), 1, false);
            __xxx___x_xx_xxxx_x_xxx_ = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", ""), 2, false);
            __xxx_xx_x__x_x_____x_ = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("µ\u0091akar2sXT^Z4(:8\u0007\u001A^8\u0010ÁþòýàÆËòÏ«»\u0094°\u008C\u0082\u009D", ""), 3, false);
            _xx____x___xx_xx___xxx.Items.Add(_______x__xxx__xx___xxxx);
            _xx____x___xx_xx___xxx.Items.Add(__xxx___x_xx_xxxx_x_xxx_);
            _xx____x___xx_xx___xxx.Items.Add(__xxx_xx_x__x_x_____x_);
            ___x______xx_xx_x___xx(box, _xx____x___xx_xx___xxx, ___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("\t>6+\u0003\u0003\0", "±G,%-M"), _xx__xx_x___x_xx______x("¾\u0096Duor]MNuJP6\u000B=7\u0007\u001A", ""), _xx_xxxxxxxx_xxx__x_x_, 20);
            _x_____x_x_x____xx_x_x_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("", "»Q´,\u0015âÔ"), _xx__xx_x___x_xx______x("", "\u009BïBè¬7"), 0);
            __xxx_____x_xxx_x_xx___x(box, _x_____x_x_x____xx_x_x_, true);
            __x_xxx_xx_xx_xxx_xxx___ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x("", ";È\u0088D\u001C"), 0);
            __xxx_____x_xxx_x_xx___x(box, __x_xxx_xx_xx_xxx_xxx___, true);
            __x_xxxxx_xx_x___x_xxx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("ZOIZPR7", "T\u0094uº"), _xx__xx_x___x_xx______x("", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, __x_xxxxx_xx_x___x_xxx, true);
            ____x___xxxxx__xx__x_xx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("ÝÊÂÇß¯¼", "Rª5l"), _xx__xx_x___x_xx______x("", "µ\u001DùÝUÎÔ"), 0);
            __xxx_____x_xxx_x_xx___x(box, ____x___xxxxx__xx__x_xx, true);
            __xx___xxx_x___xx_xx_xxx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("YNF[SS0", "×ðÍ\u0083\u0003"), _xx__xx_x___x_xx______x("", "çl=\u001Fû3A\u0090"), 0);
            // A left margin of 20 indents this control relative to the ones above it. The same
            // indent is used at several places on later pages.
            __xx___xxx_x___xx_xx_xxx.MarginLeft = 20;
            __xxx_____x_xxx_x_xx___x(box, __xx___xxx_x___xx_xx_xxx, true);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("", "¸¬\u008F¹\u001CÕ¢i:w"), false);
            __x__x__xx_x_x_xx___xx_x = _x__xx_xxx_xxx_x_x_xxx_();
            // The two entry texts are stored in fields first and then added, in the same order.
            _xx__x_xxx_xxxx__xx_xxx_ = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", ""), 0, false);
            __xx_x__x_xxx__xxxx__x__ = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("±\u0095eg}~\u000Ew\\PZ&846<\u0003\u001EZ4òìþ", ""), 0, false);
            __x__x__xx_x_x_xx___xx_x.Items.Add(_xx__x_xxx_xxxx__xx_xxx_);
            __x__x__xx_x_x_xx___xx_x.Items.Add(__xx_x__x_xxx__xxxx__x__);
            ___x______xx_xx_x___xx(box, __x__x__xx_x_x_xx___xx_x, ___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("", "`t]¨ó"), _xx__xx_x___x_xx______x("ÏéÍùõÀÁðÌË§®¼¶\u0087\u0087\u0084", "-Ä(f¯k{ö¹!WôY"), _xx_xxxxxxxx_xxx__x_x_, 20);
            __xxx___x__x_xx___x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("ÀåÿìúÈÙäÉ§¿¹²©\u0096", "¿rÞrx\u0084"), _xx__xx_x___x_xx______x("z/):02\u0017:\u0003\u001D\tïèãèäÆÂäÛ¤¾°²", "ÁæHHS\"Ò,\"9Æ&"), 0);
            __xxx_____x_xxx_x_xx___x(box, __xxx___x__x_xx___x, true);
            ____________xx__x__x_xx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("\u00AD\u009A\u0092pn|mpUKCU&=\"", ""), _xx__xx_x___x_xx______x("FyB{@\\6.+\"/%\u0005\u0003+\u001Açÿ÷ó", ""), 0);
            // This control is indented by 20, like the earlier indented control on this page.
            ____________xx__x__x_xx.MarginLeft = 20;
            __xxx_____x_xxx_x_xx___x(box, ____________xx__x__x_xx, true);
            ___xxx_xx_xx___xx___x__ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("ËàøéÁÅÆé²¢¸¼¹\u0094\u0099", ""), _xx__xx_x___x_xx______x("`][Ym(*+\u0014\u0005\u0003\u0007\u0014=÷þðû÷ËÈÚÏ±", "\u0018]¢\tÅSóM\u0006ë"), 0);
            __xxx_____x_xxx_x_xx___x(box, ___xxx_xx_xx___xx___x__, true);
            _x_x__xx_xx_x_xxxxxxxx_x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("", "\u0088$g¯\u00ADQâ"), _xx__xx_x___x_xx______x("\u00A0\u0092m~@sxqDFW#&.?1\u0017", ".\u00107~³"), 0);
            __xxx_____x_xxx_x_xx___x(box, _x_x__xx_xx_x_xxxxxxxx_x, true);
            _x_x__xxx_____xx_xxx____ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("", "ÇÛø:"), _xx__xx_x___x_xx______x("", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, _x_x__xxx_____xx_xxx____, true);
            __x__x__x__x_xxxxx_xx_x_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("O|tUMABm6.$0\u0005\u0010\u001D", ""), _xx__xx_x___x_xx______x("\u00AD\u0082\u0094\u0098ahv~`\\[W^,&77\u00147\u001C\u0010\nêïæ", "ô7´\u0008þ)7y:ºô"), 0);
            // This control passes IsMacOS as the last packing argument. It is the only control on
            // this page tied to that test.
            __xxx_____x_xxx_x_xx___x(box, __x__x__x__x_xxxxx_xx_x_, WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS);
            __xx_x___x_x____x___x___ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x("é²¢¸¼¹\u0094¥\u009F¹tsovt", "bwëóÑª\u008C@ý=\u008Cè¢|"), 0);
            __xxx_____x_xxx_x_xx___x(box, __xx_x___x_x____x___x___, true);

            // This heading and the column pair that follows both go onto the second page. The
            // columns are packed into secondPage directly, which is also what `box` refers to at
            // this point.
            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("Hz{MGH\u0018m6.4<\u0012\u0002\0\u0016\u0019ð¤Þì÷Ãß", "Ç\u001AGâö%\u0080"), false);
            HBox thirdColumns = new HBox { Spacing = 0 };
            secondPage.PackStart(thirdColumns);
            VBox thirdLeftColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            VBox thirdRightColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            thirdColumns.PackStart(thirdLeftColumn, true);
            thirdColumns.PackStart(thirdRightColumn, true);

            // `box` moves to the left column and later to the right column. Each helper call
            // between those two reassignments fills the column `box` currently names.
            box = thirdLeftColumn;
            _xx__x__xxxx__xxx_xxxx_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("þÌ×£¿", "ã«ØI\u0087\u0017;Ññö"), _xx__xx_x___x_xx______x("ÌßÃ×ù°¨¹¹\u00ADª\u0082²\u008Areyt\u007FQE\\T\u00040&\"", "ö^ÏzQ©.]"), 0);
            __xxx_____x_xxx_x_xx___x(box, _xx__x__xxxx__xxx_xxxx_, true);
            _x_x__xx_x__xx_xxxx____ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("¸\u008Anhf", ""), _xx__xx_x___x_xx______x("ùÚº\u00A0½¾¤\u0080¼\u009F\u009FzH~s]JBG_/<\08\u0019\u000B\u001E\u0010\u0015åÄâüÿÈ", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, _x_x__xx_x__xx_xxxx____, true);

            box = thirdRightColumn;
            // On Windows only, the right column gets a row holding a control and a link. On other
            // platforms this method does not assign the two fields set inside this block, so they
            // keep whatever value they already had.
            if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows)
            {
                HBox linkRow = new HBox();
                _x_xxxxx__xx_x_x_xxx_xx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("1ñäöè", "iS7\u008A"), _xx__xx_x___x_xx______x("CqPO[_2\t<\u001B2\u0011\u0018\u0017<öâàáï", "iKÄ\u009DY6ÂÙ:W\u001Bw"), 0);
                linkRow.PackStart(_x_xxxxx__xx_x_x_xxx_xx);
                _xx___x__x_xx_x__x_x__xx = new LinkLabel
                {
                    Text = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "¿@\u0082\u000EÐ`àU3"), 1, false),
                    VerticalPlacement = WidgetPlacement.Center,
                    MarginLeft = 5,
                    Visible = true
                };
                // Clicking the link calls OpenUrl with a converted string and true. The link's own
                // Uri is never set, so this handler is what supplies the target.
                _xx___x__x_xx_x__x_x__xx.NavigateToUrl += (sender, e) => ___x_xx___xxxxxxx__x_x_.OpenUrl(_xx__xx_x___x_xx______x("]H7:kwp\u0011\u001A\u0003UöáõõìÄÅÝ\u0094¢§¢ù¹\u008B\u0088\u0081ÖugzuuAX\u001FP.!!", "oý|K¤ÛÒ[#nï"), true);
                linkRow.PackStart(_xx___x__x_xx_x__x_x__xx);
                __xxx_____x_xxx_x_xx___x(box, linkRow, true);
            }
            _x_xxxx__xx___x_xx_x____ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____, _xx__xx_x___x_xx______x("ßãöÀÞ", "íånN\u0001d\u00AD\u001A"), _xx__xx_x___x_xx______x("¨kefY|EBAU6:\u001F9\u001C\u0017\r\u001A\u0014òÄæåé", "GüdS'Ö\u001A"), 0);
            __xxx_____x_xxx_x_xx___x(box, _x_xxxx__xx___x_xx_x____, true);

            // The third page has one column pair of 280 each. Unlike the earlier pairs, these
            // columns are packed without the expand flag.
            VBox thirdPage = new VBox { Spacing = 0, Margin = 15 };
            PreferencesTabPage thirdTab = __x________xx_x___x_xxx_.___x_x__xx_xxx_xxxx_x_(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", ""), 0, false), thirdPage);
            box = thirdPage;
            HBox pageColumns = new HBox { Spacing = 0 };
            thirdPage.PackStart(pageColumns);
            VBox leftColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            VBox rightColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            pageColumns.PackStart(leftColumn);
            pageColumns.PackStart(rightColumn);

            box = leftColumn;
            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("", "¬º)¼\u0004´áÞ"), true);
            ___xx___x_xx_xxx_x_x__xx = _x__xx_xxx_xxx_x_x_xxx_();
            // These entries carry an enum value as well as a label. Only the underlying values 0
            // and 3 are offered, so values 1 and 2 have no entry.
            ___xx___x_xx_xxx_x_x__xx.Items.Add((Ixlerio.___xx_x_x___xxxx______xx)0, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("J|}OEV\u0016o4(2>\u0010\u000C\u001E\u0014\u001Bö¢ÀóÌØÃÓ", "\u001Bq`!\u0004\u008FÙ@ª#·Ï"), 0, false));
            ___xx___x_xx_xxx_x_x__xx.Items.Add((Ixlerio.___xx_x_x___xxxx______xx)3, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("£\u0087\u0094\u0090kl<IRBHPN&$2=,H \u0001\u0017öàÓøòÐÁÝ", "Vgï:<\u000E"), 0, false));
            ___x______xx_xx_x___xx(box, ___xx___x_xx_xxx_x_x__xx, ___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "Ì,N\u0080võ"), _xx__xx_x___x_xx______x(">\u0018ùèûá", ""), _____xx__x_xx______x___x, 20);

            __xx_x_xx___x_x_xx_x_xx = _x__xx_xxx_xxx_x_x_xxx_();
            // There are five entries, from 1.2 to 2 in steps of 0.2, and each is formatted with a
            // converted format string. double.ToString(string) formats with the current culture,
            // so the decimal separator shown follows that culture. These entries are plain strings
            // with no separate value.
            __xx_x_xx___x_x_xx_x_xx.Items.Add(1.2.ToString(_xx__xx_x___x_xx______x(">;,", "")));
            __xx_x_xx___x_x_xx_x_xx.Items.Add(1.4.ToString(_xx__xx_x___x_xx______x("pi~", "\u0085ð'¢j}")));
            __xx_x_xx___x_x_xx_x_xx.Items.Add(1.6.ToString(_xx__xx_x___x_xx______x("", "Sô\u0003\\ªx")));
            __xx_x_xx___x_x_xx_x_xx.Items.Add(1.8.ToString(_xx__xx_x___x_xx______x("ÚßÈ", "t~?¸Õ\u000EX©ëàó")));
            __xx_x_xx___x_x_xx_x_xx.Items.Add(2.ToString(_xx__xx_x___x_xx______x("îËÜ", "")));
            ___x______xx_xx_x___xx(box, __xx_x_xx___x_x_xx_x_xx, ___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x("", "\u0084(¿ß=\u0004kÑ¨%Ç"), _____xx__x_xx______x___x, 20);

            __x_x__x___xx__x_x_x_ = _x__xx_xxx_xxx_x_x_xxx_();
            // The entries carry the ExpansionMode values 0 through 3, one entry per value, in
            // ascending order.
            __x_x__x___xx__x_x_x_.Items.Add((WelreLio.__x__x_xx____x______x_x_.ExpansionMode)0, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("\u007F+(<89K<\u0001\u001FçíýóóÇÎÁ\u0097\u0088®ª°", "ðt\u001E·Èaû\u0015_}Û"), 0, false));
            __x_x__x___xx__x_x_x_.Items.Add((WelreLio.__x__x_xx____x______x_x_.ExpansionMode)1, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "´;vsD«\u000C\u009B%"), 0, false));
            __x_x__x___xx__x_x_x_.Items.Add((WelreLio.__x__x_xx____x______x_x_.ExpansionMode)2, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("BduwMN\u001EgL *6(\u0004\u0006\u000C\u0013\u000EªÉ÷õÏÐ", "\u0094|è\u000Cã×r"), 0, false));
            __x_x__x___xx__x_x_x_.Items.Add((WelreLio.__x__x_xx____x______x_x_.ExpansionMode)3, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "\u000C\u001Cµà\u00A0Æèá|0\u0085Ë"), 0, false));
            ___x______xx_xx_x___xx(box, __x_x__x___xx__x_x_x_, ___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x("", "\u0016Ñ?\u0012-2]·"), _____xx__x_xx______x___x, 20);

            __x_______x__xx__x_____x = _x__xx_xxx_xxx_x_x_xxx_();
            // The entries carry the float values 1, 1.3 and 1.6 next to their labels. Those values
            // are what distinguish the entries, not their positions.
            __x_______x__xx__x_____x.Items.Add(1f, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x(";ïìøôÅ\u0087àÅÛ£©¡¿\u008F\u008B\u008A\u0085ÓVarvM", "\u001A~\u008EX¸)?È"), 0, false));
            __x_______x__xx__x_____x.Items.Add(1.3f, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("ù\u00ADª¾¶\u0087É¾\u0087\u0099bn`|NDKF\u0012\u000E/51*\u000B", "W\u0096p_$MèX¬!"), 0, false));
            __x_______x__xx__x_____x.Items.Add(1.6f, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", ""), 0, false));
            ___x______xx_xx_x___xx(box, __x_______x__xx__x_____x, ___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "yÃe+*\u00A0ü"), _xx__xx_x___x_xx______x(">ïæúþÍÌÖÖ", "cxb=\u001Bâ5"), _____xx__x_xx______x___x, 20);

            _x_x__x_xx_x_x_x________ = _x__xx_xxx_xxx_x_x_xxx_();
            // The first entry's value is the member `___xx__xxx_x_xxxx_x_`, not a literal. The
            // other two entries use 100 and 120. The labels are numbered 1, 2 and 3.
            _x_x__x_xx_x_x_x________.Items.Add(___xx__xxx_x_xxxx_x_, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("\u009B\u008F\u008C\u0098\u0094d$Ajz@HF^,*5$p$\u0018\u0007\u001BâàâóóÐØôÖ®³\u009D¼¦\u0086", ""), 1, false));
            _x_x__x_xx_x_x_x________.Items.Add(100, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x(")\u001D\u001Aîæ÷¹Î×ÉÕß³\u00AD¡µ¸\u0097Å³\u008Duil~pAEFJ\u0006( !\u000F\n\u0010\u0014", ""), 2, false));
            _x_x__x_xx_x_x_x________.Items.Add(120, WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x(",\u0006\u0017\u0011ëì¼ÉÒÂÈÐÎ¦¤²½¬È¬\u0080\u008FbiyuzHYG}-'$\u00047\u001F\t", "nIËä\u0082~ÑÐ_Ü "), 3, false));
            ___x______xx_xx_x___xx(box, _x_x__x_xx_x_x_x________, ___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("[FDTJ^*", "\\\u0005mMh\u008E"), _xx__xx_x___x_xx______x("3\rôæíýñÆÄÅËù©£\u00A0\u0088\u008B\u0093\u0095", ""), _____xx__x_xx______x___x, 20);

            // An indented row holding a control and a link. The row is packed into the column
            // before the link is added to it, and adding the link afterwards still places it
            // inside the row.
            HBox indentedLinkRow = new HBox { MarginLeft = 20 };
            _x_xx___x___xxxx___x_xx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("åÌÞÒÌ¤\u00A0", "oý±\u0083\u009A"), _xx__xx_x___x_xx______x("æÙÀÎ®¥\u008B·©\u0081\u00AD\u009D\u008Bli{XrPNA", "¢g\u008A\u0011.OÂ·"), 0);
            indentedLinkRow.PackStart(_x_xx___x___xxxx___x_xx);
            box.PackStart(indentedLinkRow);
            // This link sets no Visible flag and has a top margin of 2, unlike the other links in
            // this method.
            _____xxx____xx_xxxxx = new LinkLabel
            {
                Text = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("%\u0001\u000E\u001A\u0012ã¥ÂëÅÁËÇÙ\u00AD©´«ñ¥\u0098\u0087\u008FlgUykCk[I/($\u00191\u0011\t\0", "öuâ\u0012\u00817\u0002>ýÔü´K"), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                MarginTop = 2
            };
            _____xxx____xx_xxxxx.NavigateToUrl += (sender, e) => ___x_xx___xxxxxxx__x_x_.OpenUrl(_xx__xx_x___x_xx______x("ÄÇÎ±òàùª\u0093\u009CÜ\u008Dimmd|ME\u001CZ/*a13\0\u0019^\u001C\u001Eòè¹ïËÄÕ\u009AØª¾¾»\u0095Å\u0086\u0098\u009Bj", ""), true);
            indentedLinkRow.PackStart(_____xxx____xx_xxxxx);

            // A 150-wide `______x___x_x_xx__xx___x` with 40-unit side margins. On macOS its top
            // and bottom margins change from 2 and 2 to 5 and 7. The fourth page applies the same
            // 5 and 7 change to its read-only fields.
            __x_x__xxx_xx_xx__x___xx = new ______x___x_x_xx__xx___x { WidthRequest = 150, MarginLeft = 40, MarginRight = 40, MarginTop = 2, MarginBottom = 2 };
            if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
            {
                __x_x__xxx_xx_xx__x___xx.MarginTop = 5;
                __x_x__xxx_xx_xx__x___xx.MarginBottom = 7;
            }
            box.PackStart(__x_x__xxx_xx_xx__x___xx);
            // This widget is indented by 40 so it lines up with the field above it.
            _x___xxxxxxx_xx__xx_x = new __xx_xx___xx_xx__xx___ { MarginLeft = 40 };
            box.PackStart(_x___xxxxxxx_xx__xx_x);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("Ws@D@Q\u0013\u001497?\u0005\u0015\u000B\u001B\u001Fæù¿ÙñÏÀÕÏ«¦¾", "¾\u0093<\u0084¿¾nÍ"), false);
            _xxx_xxx_x_x__x__x_xx_x_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("iA_P%?;6\u000E", "\ræ>õñV\u0002"), _xx__xx_x___x_xx______x("ý\u00AD£¼¹«\u0083®\u0081\u0089pec", "eåñ\u007F¸Õ½9û"), 0);
            __xxx_____x_xxx_x_xx___x(box, _xxx_xxx_x_x__x__x_xx_x_, true);
            _xx___xx__x_xxxx__x__x__ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "_ÒH=\u0010:1"), _xx__xx_x___x_xx______x("ÝÊÄÚÐ\u0081¼¢¤±\u0097", "ý|\u0089\u009B÷lÉ¥"), 0);
            __xxx_____x_xxx_x_xx___x(box, _xx___xx__x_xxxx__x__x__, true);
            _x_x_xxx_x__x______xx_xx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "NÁ\u0091º\u0088>Nè"), _xx__xx_x___x_xx______x("ÈîéýèÏÃÖÐË\u008A¤º¾\u0091¦\u009E¿\u0091phf", "F?$ÖÅÓ~"), 0);
            __xxx_____x_xxx_x_xx___x(box, _x_x_xxx_x__x______xx_xx, true);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x(":ìíÿõÆ\u0086ÿÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086ÒLns}EUo[X\u0005%>,:\u0014", "\u0004\u0012küfÞ"), false);
            __xxx_xx_x__x___x_x___ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("kOP\\Z4\u000C:?$\u0006\u001F\u0003\u001B÷", "t\u007Fþ0"), _xx__xx_x___x_xx______x("", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, __xxx_xx_x__x___x_x___, true);
            __x_x__x_xxxx__xxx__ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "\u0011zÀÅ|Ô÷\u0002"), _xx__xx_x___x_xx______x("`^TR0(6\u0016\0\n\n\u001A", ""), 0);
            __x_x__x_xxxx__xxx__.MarginLeft = 20;
            __xxx_____x_xxx_x_xx___x(box, __x_x__x_xxxx__xxx__, true);
            _x_xx_x_____x__xxxx_xxx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x("", "\u0017éÞR<D"), 0);
            __xxx_____x_xxx_x_xx___x(box, _x_xx_x_____x__xxxx_xxx, true);
            __xx__xx_xxx__xx__x__x__ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("®\u0088\u0095\u009FfxPv{`B[O';", "8Ê°3«¨f\u0090"), _xx__xx_x___x_xx______x("", "br*`P\u000Cm"), 0);
            __xxx_____x_xxx_x_xx___x(box, __xx__xx_xxx__xx__x__x__, true);
            __xx__xx_x_xxxx_x___xxx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "PzÞw£nþeIÓ÷ë:¿$"), _xx__xx_x___x_xx______x("", "'Ïz`\u0095Ð\u0095"), 0);
            __xxx_____x_xxx_x_xx___x(box, __xx__xx_x_xxxx_x___xxx, true);
            _xxx__xx_xxxxxx__x_xxx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "£ó*Ê Ý"), _xx__xx_x___x_xx______x("x^Z \u001C!3\u0017\t\u001B\u0013?åèùõÉÉÅÆý\u00AD®\u0084¶³\u008F\u0083\u009F\u009EgGtvkOBZH", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, _xxx__xx_xxxxxx__x_xxx, true);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("ËÿüÈÄÕ\u0097\u0090µ«³¹\u0091\u008F\u009F\u009Bet ZlWC^VL", "ñ¡\u0082yAIMòÆÐU%"), false);
            _xx____x__x_xxx_xxxx__x_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("ÜêÕÁÀØÎ", ""), _xx__xx_x___x_xx______x("", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, _xx____x__x_xxx_xxxx__x_, true);
            __x_____x__xxx__x_x___x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("i]@R-'#", "\u000E¶~â{¹\u008B"), _xx__xx_x___x_xx______x("", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, __x_____x__xxx__x_x___x, true);
            _x__xx_x_x_x__x__x___x__ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("íÙÄÞÑ«¿", ""), _xx__xx_x___x_xx______x("\u001F\u0010\u0018\u001C(äæîûôÊÌþÐ®¬½", "Y\u0007\u009AcÜ"), 0);
            __xxx_____x_xxx_x_xx___x(box, _x__xx_x_x_x__x__x___x__, true);
            _x_xxx_xx___xxx_____ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("ÖÐÓÇÚÒ°", "\u0018\u0015c\tcX©ó"), _xx__xx_x___x_xx______x("", "\npÑ\u0094µm"), 0);
            __xxx_____x_xxx_x_xx___x(box, _x_xxx_xx___xxx_____, true);
            _xxx_xxxx__xx___xx_xxxxx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("9\rðâý÷Ó", "Zì\u0095\u0099\u001Bç"), _xx__xx_x___x_xx______x("", "ûÎõçÈ\r·>\u001C?¯"), 0);
            __xxx_____x_xxx_x_xx___x(box, _xxx_xxxx__xx___xx_xxxxx, true);
            __xxxx_xxxxxxx__x__xx__x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("üÊµ¡\u00A0¸®", "\u0095iâÑOdÛ\u0011{"), _xx__xx_x___x_xx______x("", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, __xxxx_xxxxxxx__x__xx__x, true);

            // Right column of the third page. The first heading packed here passes true because it
            // starts a new column.
            box = rightColumn;
            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("ñÕ¢¦¾¿ñ¶\u009F\u0091\u009Dfxtv|C^\u001A\u007F+: ;?\u001C", "¤Ù\u0086°Ê#"), true);
            _xxxx_xx_x_xx__xxxxxxxx_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("øª¹¡´¾\u009F", "Fïi\u001Dh"), _xx__xx_x___x_xx______x(".ìíõåòÌÂÖô®º¢·±¨\u0082\u009C\u0092r", "\u0011Å5o^Ãx\r"), 0);
            __xxx_____x_xxx_x_xx___x(box, _xxxx_xx_x_xx__xxxxxxxx_, true);
            ___xxx__xxxx_xx________x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x("l \"7?\u0013=\u0001\u0012\u0018öøñöÒÂïÆõ·«½±¼\u0095", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, ___xxx__xxxx_xx________x, true);
            __xx_xx___x_x_x_xx__x__ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("ÈúéÑÄÎÏ", "\u0015Cû8åþå\u009C¢Ab}V"), _xx__xx_x___x_xx______x("", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, __xx_xx___x_x_x_xx__x__, true);
            _xx____x__x_xxxxxxxx____ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("òÔ·»¾¸\u0099", "A[[¾\u0017rE"), _xx__xx_x___x_xx______x("Lbv|mF\\^X,=?\u000F7\u0003\u0003=\u0015ãêäþèÀ", ""), 0);
            _xx____x__x_xxxxxxxx____.MarginLeft = 20;
            __xxx_____x_xxx_x_xx___x(box, _xx____x__x_xxxxxxxx____, true);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("", "Âl×&¶\u000Fvã"), false);
            _xxxxxxx_xx_xxx__xxx_xxx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("ÙàÿÓáÁÂØ¶\u00AD³º\u0085", "\u0002£\u0011Õ\u0005a\u000B\u0081hª6mÙñ½¸ëþ"), _xx__xx_x___x_xx______x("YqQI@y.%?7>\u0010?\u001D\u0016ìåïçï", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, _xxxxxxx_xx_xxx__xxx_xxx, true);
            _x__xxx__xx___xxx_x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x(":\u0005\u0018öÂüíÅÕÈÔß¦", "Ìý[I"), _xx__xx_x___x_xx______x("}]S4\u00068642\u000C\u0006\u001CçýÙùÎÊÜÆÊ\u0096¡¡²²\u0093", "»¼mH\u000CÓN'\u000BÔëjÂX!"), 0);
            __xxx_____x_xxx_x_xx___x(box, _x__xxx__xx___xxx_x, true);
            __xx_xx____x_xxxxx_x_xx_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("ÒýðîêÄÅÝÍ\u00A0¬·¾", "ñ3\u0088ÙEë"), _xx__xx_x___x_xx______x("¨gzdxl@oFH2'=\u00173\08\u0011\u000Bïëâ§", "´v.¡\u001BÉ+BFj"), 0);
            __xxx_____x_xxx_x_xx___x(box, __xx_xx____x_xxxxx_x_xx_, true);

            // `_xxx_____x___xx_x___xx__` returns a Label built from the section, two strings and
            // `__xx__x_x_xx_xxx__xx_x`. Its margins of 3 above and below are set before it is
            // packed.
            Label firstHeading = _xxx_____x___xx_x___xx__(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("\u0008\u0017\u000E\00îóëçúÂÉÔ", ""), _xx__xx_x___x_xx______x("", "b¥BJ*o\u0004QD"), __xx__x_x_xx_xxx__xx_x);
            firstHeading.MarginBottom = 3;
            firstHeading.MarginTop = 3;
            __xxx_____x_xxx_x_xx___x(box, firstHeading, true);
            // The list under this label is indented by 20, and its entries are numbered 1 to 3.
            ___xx_xx_x__xx__x_x_x___ = _x__xx_xxx_xxx_x_x_xxx_();
            ___xx_xx_x__xx__x_x_x___.MarginLeft = 20;
            ___xx_xx_x__xx__x_x_x___.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("¸mj~vG\t~GY%/#=1\u0005\u0008\u0007UÏìþã÷ÊÂÖÞ\u0095\u00A0\u00A0£º\u008C\u009F¼\u0098lm|", "Æ÷\u0001=qÃ$¿\t¹6"), 1, false));
            ___xx_xx_x__xx__x_x_x___.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "Äb³\u0086\u0007µI]6"), 2, false));
            ___xx_xx_x__xx__x_x_x___.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "×c'²Vç}u"), 3, false));
            __xxx_____x_xxx_x_xx___x(box, ___xx_xx_x__xx__x_x_x___, true);

            Label secondHeading = _xxx_____x___xx_x___xx__(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x(")ðïãÑñÒÈÆÝ£ªµ", ""), _xx__xx_x___x_xx______x("nXR!\"999)\u0005\u001D\u0011òÁáØòÐÎÁ", "°1?\u000C\u001F\u001C_òbf<ú²"), __xx__x_x_xx_xxx__xx_x);
            secondHeading.MarginBottom = 3;
            secondHeading.MarginTop = 3;
            __xxx_____x_xxx_x_xx___x(box, secondHeading, true);
            // The same label-and-indented-list arrangement as above, here with two entries
            // numbered 1 and 2.
            _xxxxxx__x_x___x_xx_xx__ = _x__xx_xxx_xxx_x_x_xxx_();
            _xxxxxx__x_x___x_xx_xx__.MarginLeft = 20;
            _xxxxxx__x_x___x_xx_xx__.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("ÆàñûñÂ\u0082ãÈ¤®ª¤¸\u008A\u0088\u0097\u008A/Kc\u007F~OB\\^\u000C. >/*\u0004?\u0017\u000Bãþ", "j\u0018µJÏ"), 1, false));
            _xxxxxx__x_x___x_xx_xx__.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "à©F\u0087M\u00ADöÁ¶\u001BDí\u0098x5"), 2, false));
            __xxx_____x_xxx_x_xx___x(box, _xxxxxx__x_x___x_xx_xx__, true);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("YMJ^V'i\u001E'9\u0005\u000F\u0003\u001D\u0011åèçµòÛÙÙÊ¬¢´", ""), false);
            _xxxxx____xxxx_x_x_xx = _x__xx_xxx_xxx_x_x_xxx_();
            // The list gets one entry per element of the source sequence, in source order, using
            // the selected member as the text. An empty source leaves the list empty.
            foreach (string name in Ixlerio._x_xx__xxxx_x__x__x___._xxx_xxx_x_x_xx_x___xx_x._xxx__xxx_x_xx__xxx_____.Select(item => item._x_____x__xx_xxxxxxx_x_x))
            {
                _xxxxx____xxxx_x_x_xx.Items.Add(name);
            }
            // The lists in this part of the column pass `_____xxxxxx_xx___xx_xxx_` as the member
            // argument. The sixth page uses the same member.
            ___x______xx_xx_x___xx(box, _xxxxx____xxxx_x_x_xx, ___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("õÞÚÔµ¡¡±", "±Ö%÷ÉWU+Ò¶"), _xx__xx_x___x_xx______x("\u00ADdkvIHRJ", ""), _____xxxxxx_xx___xx_xxx_, 20);
            __x_xx____xx_____x_x_ = _x__xx_xxx_xxx_x_x_xxx_();
            __x_xx____xx_____x_x_.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "Ù\u001Dpl"), 0, false));
            __x_xx____xx_____x_x_.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("XJK]WXh\u001D&>\u0004\u000C\u0002\u0012\u0010æéà´íÉÁÒÎ§ª¢¼", ""), 0, false));
            ___x______xx_xx_x___xx(box, __x_xx____xx_____x_x_, ___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("JSAABT*,", ""), _xx__xx_x___x_xx______x("", "-ºÆî\u0080"), _____xxxxxx_xx___xx_xxx_, 20);
            _xxx_x__x_x_xx__xx_xx__ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "û{\u0001Mµ©È"), _xx__xx_x___x_xx______x("4êèþìÄÂúÜÈ¯¯", "Lð:\u0006ªÍ\u0093%"), 0);
            __xxx_____x_xxx_x_xx___x(box, _xxx_x__x_x_xx__xx_xx__, true);
            _______xxx___x__x__xxxxx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "ÜvP\u009C\u0084=pä2"), _xx__xx_x___x_xx______x("", "êv\u009C@EÞâæ"), 0);
            __xxx_____x_xxx_x_xx___x(box, _______xxx___x__x__xxxxx, true);
            _x_x_x__xx_x_xxx______xx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "Y\u0097\\òx"), _xx__xx_x___x_xx______x("", "ÄÛHøÌo!\u0014¼"), 0);
            __xxx_____x_xxx_x_xx___x(box, _x_x_x__xx_x_xxx______xx, true);
            __xxx_x_x_x____xx_x___x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "ßh3Ò\u008Fém\u008Du"), _xx__xx_x___x_xx______x("", "jå¶#c\u0017Nx©\u0083"), 0);
            __xxx_____x_xxx_x_xx___x(box, __xxx_x_x_x____xx_x___x, true);
            ___x____x__x_x_xx_x_x___ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x(")ìèüíàÆËùÏ´£³·", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, ___x____x__x_x_xx_x_x___, true);
            ___xxxx_x_______x_x__xx = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("ûÀÐ®³§»»", "\u0005BÝ\u0086ó¯+LÆi3."), _xx__xx_x___x_xx______x("", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, ___xxxx_x_______x_x__xx, true);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("¼ifbz{\rzC]Y#?15\u0001\u000C\u0003Y=éåãøÎÉÝÒ", "á>·!],\u001Bo"), false);
            __xx_x_x__xx_x_x_xxx____ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("", "R\u0088Ö\u0012ÔqÉ¦~\n"), _xx__xx_x___x_xx______x("", "{^@)ÁT\u0095É\u0014"), 0);
            __xxx_____x_xxx_x_xx___x(box, __xx_x_x__xx_x_x_xxx____, true);
            ______xxxx__xx_xxx_x__ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("$\u0002\u001C\u000Cáåðêû", "9¹\u0013a"), _xx__xx_x___x_xx______x("XneiA|[M((;!\u001A\u000C\u0018\u001C\u0019\u000Bòäúü", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, ______xxxx__xx_xxx_x__, true);
            _xx__x____xx_xx_x___x___ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_, _xx__xx_x___x_xx______x("?ïãáúðÇßÐ", "}ï\u0011ý:v®"), _xx__xx_x___x_xx______x("[sjTBy\\H+%$,\u001C\t\u0001\u001B\tñ", ""), 0);
            __xxx_____x_xxx_x_xx___x(box, _xx__x____xx_xx_x___x___, true);

            VBox fourthPage = new VBox { Spacing = 0, Margin = 15 };
            // Fourth page. The heading, list and label helpers here receive
            // `__xx__x_x_xx_xxx__xx_x` as their member argument.
            PreferencesTabPage fourthTab = __x________xx_x___x_xxx_.___x_x__xx_xxx_xxxx_x_(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("MyvrJK\u001Dj3-)3/\u0001\u0005\u0011\u001Có©Ýìï×ÏÜ", ""), 0, false), fourthPage);
            box = fourthPage;
            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("", ""), true);
            _xx___x_xx___xxxxxxxx__x = _x__xx_xxx_xxx_x_x_xxx_();
            _xx___x_xx___xxxxxxxx__x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("AervNO\u0001fO!-7+\u0005\t\r\u0010\u000F\u00ADËýïþßÞ", "\u001AàÐ9RzI\u0096"), 0, false));
            _xx___x_xx___xxxxxxxx__x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("0\u0012ãåÿð°õÞÖÜ¤ºª¸¾\u0081\u0098Ü¶odvPoANgI$&:0/", "È|'\u0008.2dàhì\u0007UÞ"), 0, false));
            _xx___x_xx___xxxxxxxx__x.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("Ìæ÷ñËÌ\u009Cé²¢¨°®\u0086\u0084\u0092\u009Ds)@pjFX", "òØÎítw»·g\u0006l"), 0, false));
            ___x______xx_xx_x___xx(box, _xx___x_xx___xxxxxxxx__x, ___x_xx_xx___xx____x_xxx._x_xx___xxxx_xxxxxxxxxx_, _xx__xx_x___x_xx______x("uWJTH&9", "Ê\u0013kÖ\u0085Ó"), _xx__xx_x___x_xx______x("\u0082\u00A0ªµ¶¢\u0084\u0080¬qlnbxWd\\j4&<!)\u0013", "Ä¾Îo\u0001o\u001BÄáC"), __xx__x_x_xx_xxx__xx_x, 20);

            _xxxxx__xx_xx_xxx_____xx = _x__xx_xxx_xxx_x_x_xxx_();
            // Each entry is the text Enum.ToString produces for the values 1, 2 and 3. For a value
            // with no named member, ToString gives the number instead.
            _xxxxx__xx_xx_xxx_____xx.Items.Add(((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxx_x_x__xxxxxxxxxx__)1).ToString());
            _xxxxx__xx_xx_xxx_____xx.Items.Add(((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxx_x_x__xxxxxxxxxx__)2).ToString());
            _xxxxx__xx_xx_xxx_____xx.Items.Add(((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxx_x_x__xxxxxxxxxx__)3).ToString());
            // A fourth entry, for value 4, is added only when the current member differs from the
            // reference value and the one matching entry in the collection has its flag set.
            // Single throws InvalidOperationException if no entry matches or more than one does,
            // so this step depends on exactly one entry matching.
            if (__x_xxx_xx_x_xxxxxxxx_.__xxxx_x___xxxxx_______ != WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____.__xxxx_xx_xx______x___x)
            {
                if (__x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x.___x__x_xxxxxx_x_x_xx_xx.Single(entry => entry.__x__xx__xx__xx_xxxx__xx == __x_xxx_xx_x_xxxxxxxx_.__xxxx_x___xxxxx_______)._x_____x_x_x____x__x___x)
                {
                    _xxxxx__xx_xx_xxx_____xx.Items.Add(((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxx_x_x__xxxxxxxxxx__)4).ToString());
                }
            }
            ___x______xx_xx_x___xx(box, _xxxxx__xx_xx_xxx_____xx, ___x_xx_xx___xx____x_xxx._x_xx___xxxx_xxxxxxxxxx_, _xx__xx_x___x_xx______x("ISNPLZ5", "¼¢\u008578\\u\tà3\u0006"), _xx__xx_x___x_xx______x("6\u001A\u0015\u0019\u000BãÎüúÌÇÕÛ", ""), __xx__x_x_xx_xxx__xx_x, 20);

            // A macOS-only heading, control and note. On other platforms this method leaves the
            // field assigned inside the block untouched.
            if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
            {
                __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("", "\u009Dé\u0099¦£Õ¸{"), false);
                ___xxxxxx___x_xxxxxx_x_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._x_xx___xxxx_xxxxxxxxxx_, _xx__xx_x___x_xx______x("", "D_4ýý\u009B¯ýè"), _xx__xx_x___x_xx______x("\u001380\u0016\t\u0001\u000CäÍáóïÃÒ", "ì:ÙO\u009C.pé§(mÀ"), 0);
                __xxx_____x_xxx_x_xx___x(box, ___xxxxxx___x_xxxxxx_x_, true);
                _x___x_x__x_x__xx__xxxx(box, _xx__xx_x___x_xx______x("/\u001B\u0018ìèé»ÌÑÏ×ÝÍ££·¾\u0091Ç³\u0098\u0090uhfmGl^RL\"5\u0016\"\u0011\u0004\u000E\u001F\u0013áï", "É\"\u000Bt:ª\u0008úq"));
            }

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("\u0082¤µ·\u008D\u008EÞ§\u008CckqiGGSRMk\0<9\0\u0004\u0006\u000C\u001Cðâý÷", "ÀñV½¨C:\u009D"), false);
            __xx_x___x_x__xxxxxxx = _x__xx_xxx_xxx_x_x_xxx_();
            // One entry per language, in the order of Languages. The default language is labelled
            // with a text whose key is a converted literal with DefaultLanguage appended. Every
            // other language shows CultureInfo.EnglishName. new CultureInfo throws
            // CultureNotFoundException for a name the runtime does not recognize.
            foreach (string language in WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.Languages)
            {
                __xx_x___x_x__xxxxxxx.Items.Add(language == WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.DefaultLanguage
                    ? WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("k_\\($5w0\u0015\u000B\u0013\u0019ñïÿûúÕ\u0083", "ÒÚ÷\u0089\u0090") + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.DefaultLanguage, 0, false)
                    : new CultureInfo(language).EnglishName);
            }
            ___x______xx_xx_x___xx(box, __xx_x___x_x__xxxxxxx, ___x_xx_xx___xx____x_xxx._x_xx___xxxx_xxxxxxxxxx_, _xx__xx_x___x_xx______x("°khsuI]OAU,$", "Fã<\u0096\\ÍS9Ã\u0087Ã%ô\u000F"), _xx__xx_x___x_xx______x("4êÿ÷ëÆÆÍÐð¢¤¶\u00AD¾\u0081\u0088", "\u001CÂèµh£\u000B¹"), __xx__x_x_xx_xxx__xx_x, 20);
            _x__xx_xx___xxxx__x___ = _x__xx_xxx_xxx_x_x_xxx_();
            // The same labelling rule is applied to the `________xx_x_xx_xx__x___` sequence,
            // including the special case for the default language.
            foreach (string language in Ixlerio._xxxx__xxxxxxxx__xx_xx.________xx_x_xx_xx__x___)
            {
                _x__xx_xx___xxxx__x___.Items.Add(language == WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.DefaultLanguage
                    ? WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "`7Q8\rkU") + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx.DefaultLanguage, 0, false)
                    : new CultureInfo(language).EnglishName);
            }
            ___x______xx_xx_x___xx(box, _x__xx_xx___xxxx__x___, ___x_xx_xx___xx____x_xxx._x_xx___xxxx_xxxxxxxxxx_, _xx__xx_x___x_xx______x("ÜøýÄÀÚÀ\u00A0¼¦¹³", "¯(\u008F)mA"), _xx__xx_x___x_xx______x("ó×ËÙÐ\u00A0¢´»´ª\u008C\u009A\u009Cvkv}", "W»:Sk\u0096¦\u009Aä^I~"), __xx__x_x_xx_xxx__xx_x, 20);
            // On macOS this second language list is still built and packed, but it is made
            // insensitive and a note is added below it.
            if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
            {
                _x__xx_xx___xxxx__x___.Sensitive = false;
                _x___x_x__x_x__xx__xxxx(box, _xx__xx_x___x_xx______x("|V'!;<L9\u0002\u0012\u0018àþöôÂÍÜ\u0098ð¥¨\u0081©\u0085\u008B\u0082\u0096\u0094ahy\\XWBTU-/5", ""));
            }

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("", ""), false);
            _x___x_x__x_x__xx__xxxx(box, _xx__xx_x___x_xx______x("", "à&J.\u0092\u000BÛ"));

            // A read-only 400-wide field next to a `_xxxx__xx_xx_x__x_x____x`, indented by 20. The
            // row goes onto fourthPage directly, which `box` also refers to. On macOS the field's
            // vertical margins become 5 and 7.
            HBox entryRow = new HBox { MarginLeft = 20 };
            _x__xxx__xx__x____xx__xx = new ______x___x_x_xx__xx___x();
            _x__xxx__xx__x____xx__xx.WidthRequest = 400;
            if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
            {
                _x__xxx__xx__x____xx__xx.MarginTop = 5;
                _x__xxx__xx__x____xx__xx.MarginBottom = 7;
            }
            _x__xxx__xx__x____xx__xx.ReadOnly = true;
            entryRow.PackStart(_x__xxx__xx__x____xx__xx);
            _x__x_xxxxxxx_xxxx_xxxxx = new _xxxx__xx_xx_x__x_x____x(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("\u009B\u008F\u008C\u0098\u0094d$Ajz@HF^,*5$p6\t\u001F\u001FâüÉùñÀÎÀ", "M%È¤É¦\nÓ\u0002&\u008F-"), 0, false));
            entryRow.PackStart(_x__x_xxxxxxx_xxxx_xxxxx);
            fourthPage.PackStart(entryRow);

            HBox optionRow = new HBox { MarginLeft = 20 };
            _x____x_xx_xx_xx__x___x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._x_xx___xxxx_xxxxxxxxxx_, _xx__xx_x___x_xx______x("", ""), _xx__xx_x___x_xx______x("", ""), 0);
            optionRow.PackStart(_x____x_xx_xx_xx__x___x);
            fourthPage.PackStart(optionRow);
            // The bottom margin is 5 on Windows and 0 elsewhere. The later option rows and the
            // sixth page's link row repeat the same rule.
            optionRow.MarginBottom = WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ? 5 : 0;

            // A second read-only 400-wide field and its `_xxxx__xx_xx_x__x_x____x`, laid out with
            // the same margins and macOS adjustment as the first.
            HBox secondEntryRow = new HBox { MarginLeft = 20 };
            _x__xx___x_x___xxx____x_ = new ______x___x_x_xx__xx___x();
            _x__xx___x_x___xxx____x_.WidthRequest = 400;
            if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS)
            {
                _x__xx___x_x___xxx____x_.MarginTop = 5;
                _x__xx___x_x___xxx____x_.MarginBottom = 7;
            }
            _x__xx___x_x___xxx____x_.ReadOnly = true;
            secondEntryRow.PackStart(_x__xx___x_x___xxx____x_);
            _xxxxx_____x_x_x_x_x_x_ = new _xxxx__xx_xx_x__x_x____x(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "!1\u009EÆC\u0001"), 0, false));
            secondEntryRow.PackStart(_xxxxx_____x_x_x_x_x_x_);
            fourthPage.PackStart(secondEntryRow);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("", "¦Ë\u000BÜÙhNÌ¶Èfh"), false);
            HBox secondOptionRow = new HBox { MarginLeft = 20 };
            _x____xx__xxx_____x__x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._x_xx___xxxx_xxxxxxxxxx_, _xx__xx_x___x_xx______x("", "ZÑò\u0082Ù~"), _xx__xx_x___x_xx______x("º\u0085\u0098U~|bX{JDK!9", "\"=~\u0012wG'2õ¬¡¶$µç¤"), 0);
            secondOptionRow.PackStart(_x____xx__xxx_____x__x);
            fourthPage.PackStart(secondOptionRow);
            secondOptionRow.MarginBottom = WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ? 5 : 0;

            // This row is indented by 40, one level deeper than the option row above. It holds a
            // labelled 300-wide field and a labelled 45-wide field, in that order.
            HBox fieldsRow = new HBox { MarginLeft = 40 };
            _x_xx_xx_x_x_xx_xxxxx_ = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "\u0091èñ÷\u009E\u00AD+N¨;k"), 0, false));
            fieldsRow.PackStart(_x_xx_xx_x_x_xx_xxxxx_);
            ___x_xx___xx__xx__xxx__x = new ______x___x_x_xx__xx___x { WidthRequest = 300 };
            fieldsRow.PackStart(___x_xx___xx__xx__xxx__x);
            ______xxx__x____xxxx_x__ = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("ÿ«¨¼¸¹Ë¼\u0081\u009FdlbrpFI@\u0014\u0011: .$4\u0004\0\r", ""), 0, false));
            fieldsRow.PackStart(______xxx__x____xxxx_x__);
            ___xx_x_xx__xx_xxxxx__x = new ______x___x_x_xx__xx___x { WidthRequest = 45 };
            fieldsRow.PackStart(___xx_x_xx__xx_xxxxx__x);
            fourthPage.PackStart(fieldsRow);

            HBox thirdOptionRow = new HBox { MarginLeft = 20 };
            _____xx_x__x_x_x__x__x_x = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._x_xx___xxxx_xxxxxxxxxx_, _xx__xx_x___x_xx______x("£\u0088mqiD{QXZT&;", "\u001B'ãÍ\"\u0083XÔw"), _xx__xx_x___x_xx______x("", ""), 0);
            thirdOptionRow.PackStart(_____xx_x__x_x_x__x__x_x);
            fourthPage.PackStart(thirdOptionRow);
            thirdOptionRow.MarginBottom = WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ? 5 : 0;

            // A second row at the same 40-unit depth. It holds a 180-wide field and a 180-wide
            // `_xxx__x__x__x_x__x_xx_x`, each preceded by its label.
            HBox secondFieldsRow = new HBox { MarginLeft = 40 };
            __xxxx__x__x_____xx____ = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "\u0098ÂM.Rgþcà\u0005f"), 0, false));
            secondFieldsRow.PackStart(__xxxx__x__x_____xx____);
            ______x__xx__x_x___x_x_x = new ______x___x_x_xx__xx___x { WidthRequest = 180 };
            secondFieldsRow.PackStart(______x__xx__x_x___x_x_x);
            _x_xxx__x_x_x__x___xx_x_ = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("BduwMN\u001EgL *6(\u0004\u0006\u000C\u0013\u000EªÛàöØÞþÔÏ°½¾ª»", "9¼ø\u0017"), 0, false));
            secondFieldsRow.PackStart(_x_xxx__x_x_x__x___xx_x_);
            _x__x__x___x__xx_x___xxx = new _xxx__x__x__x_x__x_xx_x { WidthRequest = 180 };
            secondFieldsRow.PackStart(_x__x__x___x__xx_x___xxx);
            fourthPage.PackStart(secondFieldsRow);

            // The fifth tab's content is a PreferencesShortcutsPanel given this window, not a
            // VBox. When the tab raises `_xxxxx_x_x_x_x__x__xxx_`, the panel's
            // `___x_x____xx_xx__x_xx_xx` runs.
            __x__x__xxxxxx__xxx_xx = new PreferencesShortcutsPanel(this);
            PreferencesTabPage fifthTab = __x________xx_x___x_xxx_.___x_x__xx_xxx_xxxx_x_(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("`BSU/ `\u0005.\u0006\u000C\u0014\n\u001Aèîñè\u008CâÕÎÜª\u00AD¡¾", "\u00A0dÇW'3\u001DM"), 0, false), __x__x__xxxxxx__xxx_xx);
            fifthTab._xxxxx_x_x_x_x__x__xxx_ += (sender, e) => __x__x__xxxxxx__xxx_xx.___x_x____xx_xx__x_xx_xx();

            VBox sixthPage = new VBox { Spacing = 0, Margin = 15 };
            PreferencesTabPage sixthTab = __x________xx_x___x_xxx_.___x_x__xx_xxx_xxxx_x_(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("", "ùSø\u0085WÉ%ç"), 0, false), sixthPage);
            box = sixthPage;
            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("", ""), true);
            // The sixth page starts with a heading that passes true and then a note packed by
            // `_x___x_x__x_x__xx__xxxx`.
            _x___x_x__x_x__xx__xxxx(box, _xx__xx_x___x_xx______x("\"\u0004\u0015\u0017íî¾ÇìÀÊÖÈ¤¦¬³®Ê®\u008A\u0089dzf{xJ_SU\u0005?>9=\n\u0004\u0014\u001C", "¶é[j0\u0099!P¸+º"));
            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("\u009A\u008C\u008D\u009F\u0095e'@e{CIA_/+*%s%\u0002!\u001CôóçûûÐ", "!æ|Zák\u001B\u000B=9R\u009E_9"), false);
            _x_xxxx_x_xx__x_xx_x__x_ = _x__xx_xxx_xxx_x_x_xxx_();
            // The entries are `_x__x_xx__x_x_x_xxx___xx` objects, each pairing an AiModelKind with
            // a converted string. Only the underlying values 1, 5 and 7 are offered.
            _x_xxxx_x_xx__x_xx_x__x_.Items.Add(new _x__x_xx__x_x_x_xxx___xx((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.AiModelKind)1, _xx__xx_x___x_xx______x("PVY]V+353~M+#.¬¼à¿", "Fê\"Ë$Â\u0098\u0017(±")));
            _x_xxxx_x_xx__x_xx_x__x_.Items.Add(new _x__x_xx__x_x_x_xxx___xx((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.AiModelKind)5, _xx__xx_x___x_xx______x("", "\u0011+\r~÷")));
            _x_xxxx_x_xx__x_xx_x__x_.Items.Add(new _x__x_xx__x_x_x_xxx___xx((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.AiModelKind)7, _xx__xx_x___x_xx______x("LBM\r\u0013A", "Ý;\\\u0095Îïv")));
            // Unlike every other list-packing call in this method, this one keeps the helper's
            // return value in a field.
            _x___xx_x__x__xx_x_____ = ___x______xx_xx_x___xx(box, _x_xxxx_x_xx__x_xx_x__x_, ___x_xx_xx___xx____x_xxx.__xxx__x_xxxxx_xxx_xxxx, _xx__xx_x___x_xx______x("ÂãÂýëÒÄÚÜ±", "I¯â§¨þ\u0096;¶"), _xx__xx_x___x_xx______x("³\u0090Lgksq", ""), _____xxxxxx_xx___xx_xxx_, 20);

            HBox sixthLinkRow = new HBox { MarginLeft = 20 };
            __xxx__x_xx_xx__xxx____ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx._x_xx___xxxx_xxxxxxxxxx_, _xx__xx_x___x_xx______x("ÍúÉÄÜÛßÓ£¸", ""), _xx__xx_x___x_xx______x("]|s^QXFV-\u0008>02\"\u0003:\u001D\u0006", "À4^´S\u0011B1"), 0);
            sixthLinkRow.PackStart(__xxx__x_xx_xx__xxx____);
            LinkLabel sixthLink = new LinkLabel
            {
                Text = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("\u0003'40\u000C\r_(\rãëñéÇÇÓÒÍë\u0099\u00A0¿¢\u009D\u009C\u0082\u0092hCc\u007FOiF}X=", "µ{Z»òÔG\u008B\u00AD¾\u0016³"), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                Visible = true
            };
            // The link's click handler calls OpenUrl with its own converted string and true, as
            // the other links do. No Uri is set on the LinkLabel.
            sixthLink.NavigateToUrl += (sender, e) => ___x_xx___xxxxxxx__x_x_.OpenUrl(_xx__xx_x___x_xx______x("\u0014÷þá¢°\u0089ÚÃÌì½¸²¼\u0097\u008D\u009A\u0094,j\u007Fz1ACPIn'?33\u0005\u0002_\u0018ðî£þùÚ\u0087ÙÝÓ¶", "UÖÁ\u008EØÁ^Y\u008D´½"), true);
            sixthLinkRow.PackStart(sixthLink);
            box.PackStart(sixthLinkRow);
            sixthLinkRow.MarginBottom = WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ? 5 : 0;

            // An indented row at depth 40 holding a label and a 300-wide field. It is packed into
            // the sixth page below the link row.
            HBox sixthFieldsRow = new HBox { MarginLeft = 40 };
            _x__xxxx__x_x__xx_xxxx_ = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx__xx_x___x_xx______x("\u0085¡®º²\u0083Å¢\u008BdnjdxJHWJn\u0008>02\"\u00030\u0008\u0016Íèí", "þ¬\u0093\u0082ä¤C"), 0, false));
            sixthFieldsRow.PackStart(_x__xxxx__x_x__xx_xxxx_);
            _xx_____xxx_x_x_xxx_____ = new ______x___x_x_xx__xx___x { WidthRequest = 300 };
            sixthFieldsRow.PackStart(_xx_____xxx_x_x_xxx_____);
            box.PackStart(sixthFieldsRow);

            __x_x___xxx_xx_x_xxxxx_x(box, _xx__xx_x___x_xx______x("°\u0092bf~\u007F1v_Q]';59=\0\u001F].óçúôñÁØÚÖ¯³§»»", "ÔÌ3 â\u009B"), false);
            _x___x_x__x_x__xx__xxxx(box, _xx__xx_x___x_xx______x("BduwMN\u001EgL *6(\u0004\u0006\u000C\u0013\u000EªßàöÕÅÂÐÏ«¥¾¬¶\u0088\u008A±\u0083sfpqqCI", "\u0018õ\u001CÛ+ÖFl5¨]"));
            __x_xxxxx__x____x_x_x_x_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx.__xxx__x_xxxxx_xxx_xxxx, _xx__xx_x___x_xx______x("]bxkG@VI)' \"4\n\u000C", "ûCêÞRd\rô9\u0097\u0090"), _xx__xx_x___x_xx______x("8êùðúóÃåÕÉ¦¾±¥»·\u0089\u009D\u009Eg{yyy", "³\u0011Êìääw\r÷^âc0"), 0);
            __xxx_____x_xxx_x_xx___x(box, __x_xxxxx__x____x_x_x_x_, true);
            _x___x_x__x_x__xx__xxxx(box, _xx__xx_x___x_xx______x("pR#%?0p5\u001E\u0016\u001CäúêøþÁØ\u009Cý©´¯·°\u0086¢\u0090\u008AdpogyqO_\\Z4$:<'\u0011\0\u001B\u001Fìâöþ", "g\u008A[æ&ç³~oª"));
            _x_x_xx___x__x__xxx__x_ = _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx.__xxx__x_xxxxx_xxx_xxxx, _xx__xx_x___x_xx______x("¥\u008AorlyyPB^WK/#3", ""), _xx__xx_x___x_xx______x("", "tåsFÚ\u0007\u008F"), 0);
            __xxx_____x_xxx_x_xx___x(box, _x_x_xx___x__x__xxx__x_, true);
            _x___x_x__x_x__xx__xxxx(box, _xx__xx_x___x_xx______x("i]Z.&7y\u000E\u0017\t\u0015\u001Fóíáõø×\u0085öÐ³¦¬¹¹·\u0085µ\u0097Ln}aY[Z]YV((0", "ãÚÞ\u008FÜ#þ"));

            // The first tab is made current, and is then replaced if initialSection matches one of
            // the five values checked. For example, the section value used for the third page's
            // controls selects thirdTab, while the default argument matches none of them and keeps
            // firstTab. This selection can only happen after every tab local has been assigned
            // above.
            __x________xx_x___x_xxx_.CurrentTab = firstTab;
            if (initialSection == ___x_xx_xx___xx____x_xxx._xx______x_x__xxx_xx____)
            {
                __x________xx_x___x_xxx_.CurrentTab = secondTab;
            }
            else if (initialSection == ___x_xx_xx___xx____x_xxx._xx_x_x_xx_____xx_x_)
            {
                __x________xx_x___x_xxx_.CurrentTab = thirdTab;
            }
            else if (initialSection == ___x_xx_xx___xx____x_xxx._x_xx___xxxx_xxxxxxxxxx_)
            {
                __x________xx_x___x_xxx_.CurrentTab = fourthTab;
            }
            else if (initialSection == ___x_xx_xx___xx____x_xxx.__x____xxx_xxx____xxxxxx)
            {
                __x________xx_x___x_xxx_.CurrentTab = fifthTab;
            }
            else if (initialSection == ___x_xx_xx___xx____x_xxx.__xxx__x_xxxxx_xxx_xxxx)
            {
                __x________xx_x___x_xxx_.CurrentTab = sixthTab;
            }

            // The flag becomes true only after all pages are built and a tab is current. The
            // platform-dependent fields may still be unassigned at that point.
            _xxx______xxx__x_xxx____ = true;
            if (_xxx__x_____xx__x__xx_ != null)
            {
                // Application.TimeoutInvoke runs the callback on the UI loop after 50
                // milliseconds. Returning false stops it from repeating, so the tab view is
                // redrawn once. This is scheduled only when the checked field is not null.
                Application.TimeoutInvoke(50, () =>
                {
                    __x________xx_x___x_xxx_.QueueDraw();
                    return false;
                });
            }
        }
    }
}
