/*
 * Builds a tabbed window in code. It sets the title and size, installs a tab container as the
 * window content, then creates six tabs. Five of them are filled row by row through a few
 * row-building helpers on this class, and the fifth shows an object constructed from this window.
 * The local `page` names the box the next rows go into and is reassigned whenever a new tab or
 * column starts, so statement order is row order on screen. Each row factory call carries the
 * section value of its tab, and the same values decide at the end which tab starts selected.
 */
using System;
using System.Globalization;
using System.Linq;
using WelreLio;
using WelreLio._x_xx_xx___xx_xx_xxxxx_;
using WelreLio._x_xx_xx___xx_xx_xxxxx_._xx___xxxxx_;
using Xwt;
using Xwt.Drawing;
// using Localizer = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using PlatformInfo = WelreLio.Common.ClientInfo;
using ModeOption = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xx___xx_xxxxx_x_xx___;
using SkinEntry = WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______._xxxx__xxx____xx___xxx_x;
using PageLayoutOption = WelreLio._x_____x_xxxxxx__xx___x.____xx_x___xx_x__xxx___x;
using IxlerioMode = Ixlerio._____xx_____x_x___xxxx_x;
using IxlerioLanguages = Ixlerio.___x____x_xx_xxx_xxx_xxx;

#pragma warning disable CS1591
#pragma warning disable CS1587


namespace WelreLio._xxx__xx_x_xx__xx___x_x
{

    public partial class __x____xxx_x__xxxxxx____ : __xxxx_xx_x__x___x_x_xx, ITabbedWindow
    {
        /// <summary>
        /// initialSection picks the starting tab through the if-chain at the end, and its default
        /// is the first tab's section value. initialOption defaults to null; when it is non-null an
        /// extra call runs before it is stored.
        /// </summary>
        private void __x_x_xx__x__x_x_x(
            __x__xx____x__x_x___x_x_ initialSection = __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
            string initialOption = null)
        {
            // Every visible text below follows this call shape: Localizer.GetText with the string
            // helper's result as key, an integer, and false.
            Title = Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                "\0(.\u001E\u001A-\u000B\b´¿Â³ù\u0091\u00934\u0092Ãª~wgpW\u001C\u0005n", "eHwd8Òú¶\u001E+úü¥&\u0008\u0012n"), 0, false);
            // A fixed 600 by 650 size with zero window padding. The tab pages supply their own
            // 15-unit margins, and the two 280-wide columns on later tabs fit inside it: 2 × 280 +
            // 2 × 15 = 590.
            Width = 600;
            Height = 650;
            Padding = 0;

            // The container is created and configured before it becomes Content and before any tab
            // is added, so every tab created below goes into this one instance.
            __x___xxx_xxx_xx_xx__xxx = new ___xxx_x__x__x__x_xx_();
            __x___xxx_xxx_xx_xx__xxx.___x____xxxx_xxx_xxxx = __x__xx_x____xx__xx____x;
            // Content must be set before pages are built only in the sense that the tab creator is
            // called on this instance below; replacing it later would drop all tabs.
            Content = __x___xxx_xxx_xx_xx__xxx;

            // Runs after the container exists but before any page or row is built.
            __xx____x_x_x__x____xx();

            // The extra call happens only for a non-null option; with the default null it is
            // skipped.
            if (initialOption != null)
            {
                ____xx___x_xxxx_xx___();
            }
            // Assigned in both cases, so a null argument overwrites any earlier value with null.
            _x_xxx________x____ = initialOption;

            // Insertion target shared by every row helper below; reassigning it is the only thing
            // that moves later rows to another tab or column.
            VBox page;

            // Spacing 0 leaves gaps between rows to each row's own margins, and the margin of 15
            // insets the whole page inside its tab.
            VBox generalBox = new VBox
            {
                Spacing = 0
            };
            generalBox.Margin = 15;
            // The tab creator takes the tab text and the page box and returns the tab object, kept
            // in a local so the selection at the end can refer to it.
            ___x____xxxxx_xx__xxxxx generalTab = __x___xxx_xxx_xx_xx__xxx.___xxx__xxxxx_x____x__x(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "ïÛØ¬¨©û\u008C\u0091\u008F\u0097\u009Drb`vyP\u0004}WP-\u000C:?$\u000C\u0015\u001B", "Æ\u00AD÷?õ\u0017îäÜ\t\u0086\u009C`²!"), 0, false),
                generalBox);
            // From here on every row lands on the first tab until `page` changes.
            page = generalBox;

            // Heading-style calls take the page, a text and a flag; on every page or column only
            // the first such call passes true and all later ones pass false.
            _______xx_x___x_x___(page, _x_xxxxx_x_x_____x__x__x("", " U\u0011Ñ\u008FÚ"), true);

            // Row factories take the tab's section value, two strings and 0; the result is stored
            // in a field and then appended to the page by the add helper on the next statement.
            ___xx___xx___xx_x___xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("5\u0014\u000B\u00075íþôêùÇÎÑ", ""),
                _x_xxxxx_x_x_____x__x__x("ò×Ò¶¬·¯µ\u0080\u009E\u0093\u0091qY}oNL", ""), 0);
            // Most rows pass true as the add helper's third argument; this one passes the Windows
            // check instead, so its handling depends on the platform.
            _xxxxxxxx___xxx_xx__x___(page, ___xx___xx___xx_x___xx, PlatformInfo.IsWindows);

            // The selector factory returns an object whose Items are filled here, before the
            // selector is attached to the page.
            _xxx_x__x____xx___xxxxxx = _x_xx_xx_x__xxxxx___x_xx();
            // When this condition holds an extra item is inserted first, so the two fixed items
            // below sit at positions 1 and 2; otherwise they sit at 0 and 1. Anything that maps a
            // selected position to a meaning has to allow for this shift.
            if (___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x_x__xx_____x__xx___xx_())
            {
                _xxx_x__x____xx___xxxxxx.Items.Add(
                    Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", ""), 0, false));
            }
            // Always added, after the conditional item if there is one.
            _xxx_x__x____xx___xxxxxx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "û¯¬¸´\u0085Ç\u00A0\u0085\u009B`hf~LJUD\u0010\t%42\u0015",
                    "ìé\u0089_¢þÓèéûH¤\u0017"), 0, false));
            _xxx_x__x____xx___xxxxxx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", ""), 0, false));

            // Selector rows take the page, the filled selector, the section value, two strings and
            // a trailing field; every selector row on this tab passes the same trailing field.
            __xxx__xxx_xxx__xx__xxxx(
                page,
                _xxx_x__x____xx___xxxxxx,
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("\"\ràþÚôÕÍÝÐÜ§®", ""),
                _x_xxxxx_x_x_____x__x__x("JMI^_", ""),
                ___x______x__x_x__x_____);

            // A later heading on the same page, so its flag is false.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("¢\u0084\u0095\u0097lm?HmCKQI''32-K<\u001F\u001Fù", "ú³\u0019\u001F\u00AD\\òØn\u001ANÄn"), false);

            // Four items with no values attached, so they are told apart only by position 0 to 3
            // and their text.
            _x_xx___xx_x______xx_xxx = _x_xx_xx_x__xxxxx___x_xx();
            _x_xx___xx_x______xx_xxx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "àÂÓÕ¯\u00A0à\u0085®\u0086\u008C\u0094\u008Aeimpo\rd^JR'!", "ï_T\u0001BJÂ:,"), 0, false));
            _x_xx___xx_x______xx_xxx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "ôÞß©£´ô±\u009A\u008A\u0090\u0098wi}yD[\u0001yH0';7\u0005", "\t\u0014`3åTk"), 0, false));
            _x_xx___xx_x______xx_xxx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "!\u0005\u0012\u0016îï¡ÆïÁÍ×Ë¥©\u00AD°¯Í§\u0098\u0096dJoe", ""), 0, false));
            // The fourth item goes last, at position 3.
            _x_xx___xx_x______xx_xxx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", ""), 0, false));

            // Same tab section value and same trailing field as the selector row above.
            __xxx__xxx_xxx__xx__xxxx(
                page,
                _x_xx___xx_x______xx_xxx,
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("Óæôà", ""),
                _x_xxxxx_x_x_____x__x__x("´\u0092\u0098gxxonHIXK1", "×85«Ï|¥}\u0083"),
                ___x______x__x_x__x_____);

            // Range 0 to 10 with no step set here, so the step is whatever this type starts with.
            _x_xxxx__xx_xx_x_x_x__x = new __x_xxx__xx____x_xx_xx
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            // This overload of the value-row helper is called without a trailing widget.
            __xxx_x_x_________x__(
                page,
                _x_xxxx__xx_xx_x_x_x__x,
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("CvDP", "Øà\u0089Ï\u0088<QJé¾HJ¹\u009Fe"),
                _x_xxxxx_x_x_____x__x__x("", ""));

            // Range 0 to 20000 in steps of 500; on that grid there are 41 possible values (0, 500,
            // …, 20000).
            _x____x_xx_x_xxx__xxxx__ = new __x_xxx__xx____x_xx_xx
            {
                MinimumValue = 0,
                MaximumValue = 20000,
                StepIncrement = 500,
                MarginTop = 8
            };
            // The handler is attached before the direct call below, so the same method runs once
            // at build time and again on every later change.
            _x____x_xx_x_xxx__xxxx__.ValueChanged += (sender, e) => _xxxx__xxx_xx_xx__xxxxxx();
            // The label field is assigned here, between attaching the handler and the direct call;
            // nothing changes the value in between, so the handler cannot run before this
            // assignment.
            _________xx_x_x__xxxxxx_ = new _x_xx__xx_x__xxx_xx_x_x
            {
                WidthRequest = 140
            };
            // Called directly once so its effect is in place before the user touches the control;
            // the handler alone would not run until the first value change.
            _xxxx__xxx_xx_xx__xxxxxx();
            // The label goes in as the trailing argument, together with the value control.
            __xxx_x_x_________x__(
                page,
                _x____x_xx_x_xxx__xxxx__,
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("úÝÝÇ", ""),
                _x_xxxxx_x_x_____x__x__x("¬bdu}mbHXZ;", "Å×.0>ÅÝ/¼×¼"),
                _________xx_x_x__xxxxxx_);

            // Non-first heading, flag false.
            _______xx_x___x_x___(page, _x_xxxxx_x_x_____x__x__x("", ""), false);

            // Range 0 to 100 in steps of 1; its ValueChanged handler calls a different method from
            // the one wired above.
            _x____xx_x____xxx_xx = new __x_xxx__xx____x_xx_xx
            {
                MinimumValue = 0,
                MaximumValue = 100,
                StepIncrement = 1,
                MarginTop = 8
            };
            _x____xx_x____xxx_xx.ValueChanged += (sender, e) => _x_xx_x_xxxxx_xxx_x_x__();
            // Same label type and width as the earlier companion label; here its text is set
            // directly rather than by a handler.
            _x__x_xx_xxxx___x_xx___ = new _x_xx__xx_x__xxx_xx_x_x
            {
                WidthRequest = 140
            };
            // The text joins four parts: the GetText result, a fixed piece, the formatted result
            // of a method applied to a field, and a final fixed piece. string.Format with "{0}"
            // turns a null result into an empty string instead of throwing, and it formats the
            // value with the current culture.
            _x__x_xx_xxxx___x_xx___.Text =
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "û¯¬¸´\u0085Ç\u00A0\u0085\u009B`hf~LJUD\u0010\u0011$</\u0006\0\u001B5\u0012èþÿ÷÷ÎÊÁÔ", "Ú\u001BþÊ\";Ç"), 0, false) +
                _x_xxxxx_x_x_____x__x__x("\u008B\u0098", "") +
                string.Format("{0}", ____x_xxx__xx_xx_xxxxxx(___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx_x_x_x____x_x____x_x_)) +
                _x_xxxxx_x_x_____x__x__x("¥", "¨\r\u009D-¨\\©\u0089ÀýéV\u0085²");
            // This value row passes the label built above as its trailing argument.
            __xxx_x_x_________x__(
                page,
                _x____xx_x____xxx_xx,
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("", "é6ìI:ßãú"),
                _x_xxxxx_x_x_____x__x__x("", "\u0014uýð\u009F_"),
                _x__x_xx_xxxx___x_xx___);

            // Same 0 to 10 range as the first value control. The row helper's return value is cast
            // to Widget so that only this row gets a bottom margin of 6.
            ____x_x_xxxx_x__xx_xx__x = new __x_xxx__xx____x_xx_xx
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            ((Widget) __xxx_x_x_________x__(
                page,
                ____x_x_xxxx_x__xx_xx__x,
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("çÒ®½¨¾©\u0097", "I\u0003wï«l\u001C"),
                _x_xxxxx_x_x_____x__x__x("¹\u009C\u0094vmylLVLWR,.", "-0åª´aÇ\u008FQ½ßË\u0015\u000EÒ"))).MarginBottom = 6;

            // Items here pass 1, 2 and 3 as GetText's integer argument, where most other texts
            // pass 0.
            _____xx_xxxx_xxxxx_x_xxx = _x_xx_xx_x__xxxxx___x_xx();
            _____xx_xxxx_xxxxx_x_xxx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "\u009A\u008C\u008D\u009F\u0095e'@e{CIA_/+*%s0\n\u0015)òâýðò×ËÅÑÐ¨", "è\u0008G¦o%*"), 1, false));
            _____xx_xxxx_xxxxx_x_xxx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "\u00AD\u0082ñ\u0012&"), 2, false));
            _____xx_xxxx_xxxxx_x_xxx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "ÀâóõÏÀ\u0080åÎ¦¬´ªº\u0088\u008E\u0091\u0088-^p\u007FOTHG^,=1#7\n\u0002", "¥\u0010Ê\u0004d"), 3, false));
            // A selector row on the first tab, using that tab's shared trailing field.
            __xxx__xxx_xxx__xx__xxxx(
                page,
                _____xx_xxxx_xxxxx_x_xxx,
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("ùÜÔ·®¸£\u00AD", ".\u0007\to¨|ÙÑÝ\u009EÁ"),
                _x_xxxxx_x_x_____x__x__x("", ""),
                ___x______x__x_x__x_____);

            // Same item pattern as the previous selector: three texts with GetText integers 1, 2
            // and 3.
            _x_____x______x__xxx_xx = _x_xx_xx_x__xxxxx___x_xx();
            _x_____x______x__xxx_xx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "\u0088º»\u008D\u0087\u0088Ø\u00ADwiu\u007FSMAUX7e\u00068\u0007.\r\u001A\u0012ÓøôëúÈÙÕÏ«¦¾", ""), 1, false));
            _x_____x______x__xxx_xx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "'\u0003\u0010\u0014\u0010á£ÄéÇÏÕÅÛ«¯¶©Ï¼\u008E\u0091´fc}JSM\\SS0*&0\u000F\t", ""), 2, false));
            _x_____x______x__xxx_xx.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "5\u0011\u001EêâóµòÛÕÑÛ·©½¹\u0084\u009BÁ¢\u009CbEpuOx]SN!%&8\u0014\u000E\u0001\u001B", "\u008EtÙ\u0094Zs<ÀmIÑ"), 3, false));
            // Appended after the previous selector row, so it appears directly below it.
            __xxx__xxx_xxx__xx__xxxx(
                page,
                _x_____x______x__xxx_xx,
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("ãÖª¹´²\u0095\u009B", "ý ±ç"),
                _x_xxxxx_x_x_____x__x__x("", "Ì\u001A÷¸Å¦VÐ"),
                ___x______x__x_x__x_____);

            // A run of factory rows follows; each result goes into its own field and is appended
            // at once, so their on-screen order is the statement order.
            _x__xx______x____xx_xx__ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("", "¢kõFÜÐ>Çô8d"),
                _x_xxxxx_x_x_____x__x__x("", "çl\u0098Õ\u0005â"), 0);
            // Flag true: this row is added the ordinary way.
            _xxxxxxxx___xxx_xx__x___(page, _x__xx______x____xx_xx__, true);

            _____x_xxx_xx_xxx___x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("h+%$?7\u0012\u001E", "ÌËÙÉÜCxN\u0007\u00AD;"),
                _x_xxxxx_x_x_____x__x__x("Og{snmEVP#&::.\u0010", "» 6î\u009Ed\u0017ª U"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _____x_xxx_xx_xxx___x, true);

            _xx____x_x_xxx_x_x_xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("}XXK\"$')", " WÍãÇ"),
                _x_xxxxx_x_x_____x__x__x("\"\u0010\u0010ñÞýùÎÀÞÐÍ\u008C¢", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _xx____x_x_xxx_x_x_xx, true);

            _xx_xxxx__x__x____x_xx__ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("-èèûòô×Ù", ""),
                _x_xxxxx_x_x_____x__x__x("5\u0012êÿ÷áÔôËÛÏª¾¸®º", "Zñ²w¬Âå\u001E¢"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _xx_xxxx__x__x____x_xx__, true);

            _xx_x____xx____x_xx_xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("NIGZQU08", "æýKé¦"),
                _x_xxxxx_x_x_____x__x__x("µ\u0085\u009B\u008COks}s`BFz!=9!;1\u0004\u001C\u000Fæàû", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _xx_x____xx____x_xx_xx, true);

            _xx_x_x____x_xxx__x_xxx_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("gR.=(>)\u0017", "\u00910Á¯crÇ¸\u0090/É"),
                _x_xxxxx_x_x_____x__x__x("OGQDdV$(<-\u0012", "\u0095ÁbaF_âú"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _xx_x_x____x_xxx__x_xxx_, true);

            _x_xxxx_x__xxxx_x_xxx_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("JUHwW'(\"\u0003'\u0015\t'\u0015ÓíáòøÖÿ×Á´", "ØG¿?ªæÎ¥Ö="), 0);
            // The last row of this group again passes the Windows check as its flag.
            _xxxxxxxx___xxx_xx__x___(page, _x_xxxx_x__xxxx_x_xxx_, PlatformInfo.IsWindows);

            // Starts a new group on the same page; non-first heading, flag false.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("!\u0005\u0012\u0016îï¡ÆïÁÍ×Ë¥©\u00AD°¯Í¦\u0098\u0096kt", "ºKÒ\u008C¨\"\u000BÓë\u0095L"), false);

            __x__x_xxx_x__xxx_x_x__x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("ÅùùõÖ", "îíq;\u0091AALÖ±\u0080"),
                _x_xxxxx_x_x_____x__x__x("", "<GÞ_yé"), 0);
            _xxxxxxxx___xxx_xx__x___(page, __x__x_xxx_x__xxx_x_x__x, true);

            // Another group heading, flag false.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("Ó÷ÄÀÜÝï\u0098½³»\u0081\u0099\u0097\u0097bm|8IMFWU))+", ""), false);

            _xx___xxx_xx___x___x___x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("K}o~_^gS->\u0004?1\u0010\u000B\u001B\u000EÎæÊàøÊß", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _xx___xxx_xx___x___x___x, true);

            _xxx__x_xxx___xxxxxx_xx_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxxxx__xx__x___xx_xx_x,
                _x_xxxxx_x_x_____x__x__x("IMFWU))+", "9bê\u0096M\n"),
                _x_xxxxx_x_x_____x__x__x("ª`ixIUI]BN\u000B%\u001F6\u000E\u0003\u000F\u000C", ""), 0);
            // Final row of the first tab.
            _xxxxxxxx___xxx_xx__x___(page, _xxx__x_xxx___xxxxxx_xx_, true);

            // Second tab, built like the first: a VBox with no spacing, a margin of 15, wrapped by
            // the tab creator.
            VBox secondBox = new VBox
            {
                Spacing = 0
            };
            secondBox.Margin = 15;
            // Kept in a local so the final selection can pick this tab.
            ___x____xxxxx_xx__xxxxx secondTab = __x___xxx_xxx_xx_xx__xxx.___xxx__xxxxx_x____x__x(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "¦îËí\u008A'\u000B\u0099M"), 0, false),
                secondBox);
            // Rows now go to the second tab.
            page = secondBox;

            // First heading of this page, so its flag is true.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("\u001B\u000F\u000C\u0018\u0014å§ÀåûÃÉÁß¯«ª¥ó°\u0083\u009D\u008Cf`{e", ""), true);

            // The selector is created first; its two item texts are fetched next.
            _x____x____xxx__x_x_xxx_ = _x_xx_xx_x__xxxxx___x_xx();
            // Both item texts are stored in fields before being added, so the same string
            // instances stay reachable through those fields once they are items.
            _x____x_x__xxx__xxx__xxx = Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                "-\u0019\u0016\u0012êë½ÊÓÍÉÓÏ¡¥±¼\u0093É¡\u009B¿hbqraDZ\\J&\u001E97*\u0001\u0005\0", "ã\u009D#Ä"), 1, false);
            _x____xxxxx_x_xxx__x____ = Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                "", "'ea\u0005!×ë\u008DàK$Ó¿²"), 2, false);
            _x____x____xxx__x_x_xxx_.Items.Add(_x____x_x__xxx__xxx__xxx);
            _x____x____xxx__x_x_xxx_.Items.Add(_x____xxxxx_x_xxx__x____);
            // Rows on this tab use the second section value and this tab's own shared trailing
            // field.
            __xxx__xxx_xxx__xx__xxxx(
                page,
                _x____x____xxx__x_x_xxx_,
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("~YWJ!% (", "?ü\\\u0091YÈ_xE\u007F¿'Ã"),
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxx__x__xxx_xxx_x____);

            // A compound row: the factory result and a second widget are packed side by side in an
            // HBox indented by 20, and the HBox, not the factory result, is what goes on the page.
            HBox optionRow = new HBox
            {
                MarginLeft = 20
            };
            // Created through the usual factory but not passed to the add helper; it reaches the
            // page only through the HBox.
            ___x_x__xxx__x____x_x_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("ôÏÁÀÛ«¾¢", "s÷Íg\u001BL"),
                _x_xxxxx_x_x_____x__x__x("ïÆÉµ§¢\u0082µ\u008B\u009E\u0095\u0091uK`xiASFt%);", "Æ\u008E\nMâ¬*\u00AD2Êýw$"), 0);
            // A fixed width of 200 sets where the second widget in the row starts.
            ___x_x__xxx__x____x_x_.WidthRequest = 200;
            optionRow.PackStart(___x_x__xxx__x____x_x_);
            // This widget is constructed with its text instead of coming from the row factory.
            ___x__xx____x__x__xxx_xx = new __x_xx___xx_x___x__x_xx_(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "X@³Qu]0\u00A0¿{¯"), 0, false));
            optionRow.PackStart(___x__xx____x__x__xxx_xx);
            // Packed with PackStart directly, bypassing the add helper used for ordinary rows.
            page.PackStart(optionRow);

            ____x__xxx_x_xx__xxx_x_x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("[T\\@[\\0\"18\u000C\u000B\u00176\u001DóãåùóÏ×Ñ", ""), 0);
            // Back to ordinary rows, appended below the compound row.
            _xxxxxxxx___xxx_xx__x___(page, ____x__xxx_x_xx__xxx_x_x, true);

            __xx__xx____xx__xxx___x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("(ëåäÿ÷ÒÞ", "a\u0007¢qãÊ5\u001B"),
                _x_xxxxx_x_x_____x__x__x("4\u001F÷ãçùëÃáÕÈ¶\u008A¢²¿\u0091\u0089\u0097®jfepvQ", "T\u0016~\u008C\t&?\u007FH[©è¡"), 0);
            _xxxxxxxx___xxx_xx__x___(page, __xx__xx____xx__xxx___x, true);

            ___x_____xxx___xx_xx_xxx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("}XXK\"$')", "þ\u009CX5âJñP\u0083ªV"),
                _x_xxxxx_x_x_____x__x__x("", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, ___x_____xxx___xx_xx_xxx, true);

            // Non-first heading, flag false.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x(":ìíÿõÆ\u0086ÿÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086ÒGd|mEIZ", "=Ú²³£\u0085÷"), false);

            // Three item texts are stored in fields, fetched with GetText integers 1, 2 and 3,
            // then added in that order.
            ________x____x__x__x = _x_xx_xx_x__xxxxx___x_xx();
            __xxx_____x_xxxxxx__ = Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                "\0\"35\u000F\0@%\u000EæìôêúÈÎÑÈì\u0086¾\u0093¬\u0084\u008B²\u0094fMbxncE__2", "\u008FZaø\u0090"), 1, false);
            ____x_____xxx__xxx____x = Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                "0\u0012ãåÿð°õÞÖÜ¤ºª¸¾\u0081\u0098Ü¶oL}wzeEV}2(>\u00135\u000F\u000F\u0002", ""), 2, false);
            __x___x____x____x_xx_x_ = Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", ""), 3, false);
            ________x____x__x__x.Items.Add(__xxx_____x_xxxxxx__);
            ________x____x__x__x.Items.Add(____x_____xxx__xxx____x);
            ________x____x__x__x.Items.Add(__x___x____x____x_xx_x_);
            // Selector row using this tab's shared trailing field.
            __xxx__xxx_xxx__xx__xxxx(
                page,
                ________x____x__x__x,
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("åÂÚÏ§§¤", "Àû¯:ì4\u009Es@\u0098"),
                _x_xxxxx_x_x_____x__x__x("", "`ì\n>\"m\u0099"),
                _x_xxx__x__xxx_xxx_x____);

            // Ordinary rows resume below the selector.
            _xxx___xxx_xxx__xxx___xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("ôÑ«¸¶´\u0095", "`¬Df-c\u001BîN\u009C"),
                _x_xxxxx_x_x_____x__x__x("", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _xxx___xxx_xxx__xxx___xx, true);

            _____x___xxxx___xx__xx_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("", "¾ÎrÙì"),
                _x_xxxxx_x_x_____x__x__x("]W^P[W## \u001F\u0007\u001D\u0011\u001E\u0012öÛûÿÏçßÓÓ\u00AD¥µ", "¶ç¶Æ:ûzø\u0096Ád"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _____x___xxxx___xx__xx_, true);

            _x_xxx__x__xx_____xxx___ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("ÎûõÖÌÞÃ", "e\u0018ªeèÒ<û"),
                _x_xxxxx_x_x_____x__x__x("\u00ADnbcZV]QTV()=.6\0\n\u00183ëÿ÷êéÔëØÌ·³", "\u001DñÍ\"§"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x_xxx__x__xx_____xxx___, true);

            _x_x__xxx__xxx_x___x___x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("×ôÌÝÕÙÊ", "àÂº6\u008F¬`*\u001C0\u000F×Jq"),
                _x_xxxxx_x_x_____x__x__x("", "Ð)J\u007Fýé"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x_x__xxx__xxx_x___x___x, true);

            _____xxx_x_xx_xxxxx_x___ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("½ic`~L]", ""),
                _x_xxxxx_x_x_____x__x__x("", "£¬>?\u000F["), 0);
            // MarginLeft 20 indents this row relative to the rows above; it is set before the add
            // call.
            _____xxx_x_xx_xxxxx_x___.MarginLeft = 20;
            _xxxxxxxx___xxx_xx__x___(page, _____xxx_x_xx_xxxxx_x___, true);

            // Non-first heading, flag false.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("\u0095±¾\u008A\u0082\u0093ÕSxt~zTHZX':~\u00141\u000B\u0018\u0016\u0014õØýóëÍÎÅÊ", ""), false);

            // Two item texts stored in fields, both fetched with integer 0, then added in order.
            _xx_xxx_xx__x_x_____x__ = _x_xx_xx_x__xxxxx___x_xx();
            ______xx_x_xx__xxx_x_xx = Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", ""), 0, false);
            _xxx_x_x__x_xxx_xx_xx__ = Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "\u001EyÒhnZN"), 0, false);
            _xx_xxx_xx__x_x_____x__.Items.Add(______xx_x_xx__xxx_x_xx);
            _xx_xxx_xx__x_x_____x__.Items.Add(_xxx_x_x__x_xxx_xx_xx__);
            // Selector row with this tab's section value and trailing field.
            __xxx__xxx_xxx__xx__xxxx(
                page,
                _xx_xxx_xx__x_x_____x__,
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("", "\u0016ºT\u0093èuâ+8Ãþ7"),
                _x_xxxxx_x_x_____x__x__x("ÈàÖðÊÉÚùË²¬·³\u008F\u008C\u009E\u0083", "í»`}õ!ù<ÍT£\u0087à\u0099"),
                _x_xxx__x__xxx_xxx_x____);

            _x_x__xxxx_xxx_xx_x_xxxx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("", "±\u000585²1Òf½9\u0019 è±»§ú"),
                _x_xxxxx_x_x_____x__x__x("", "ì\u009F9\u0006Ý"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x_x__xxxx_xxx_xx_x_xxxx, true);

            _x___x__x__x__xxx__xx__ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("", "CDOúÝ_[Ð¸\u008DOF"),
                _x_xxxxx_x_x_____x__x__x("\u000C\u0007\u000C!\n\u001AðäñìÑïßÅí\u00A0\u00AD¡¹\u0089", ""), 0);
            // Indented by 20, like the other dependent rows on this tab.
            _x___x__x__x__xxx__xx__.MarginLeft = 20;
            _xxxxxxxx___xxx_xx__x___(page, _x___x__x__x__xxx__xx__, true);

            _x_xxxxxx_xx_xx__x____ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("", "\u00A0ë(\u001F2"),
                _x_xxxxx_x_x_____x__x__x("", "\u000E²æ/Ìç"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x_xxxxxx_xx_xx__x____, true);

            _xx_xxxxx_x_xxxxx_x__xxx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("", "ð\u000C×Ús3ÕÌ"),
                _x_xxxxx_x_x_____x__x__x("\u00064\u000C\u001D!\u001C\u0019ÒåáöÀÇÑÞÒ¶", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _xx_xxxxx_x_xxxxx_x__xxx, true);

            ___x__x_____x_xxxxx___x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("", "'\u00030¾û÷Ï4"), 0);
            _xxxxxxxx___xxx_xx__x___(page, ___x__x_____x_xxxxx___x, true);

            _x__xxx___xxxxxxx__x_xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("°\u0095l}uyju^VL(-8%", "Â\u0003ñ<¾¥Ï`³Ñp"),
                _x_xxxxx_x_x_____x__x__x("°\u0091fnv}ECoAH\")95:\u0008\u0019$\tçÿùòé", "ÖÛJø8"), 0);
            // This row's flag is the macOS check, not the Windows one.
            _xxxxxxxx___xxx_xx__x___(page, _x__xxx___xxxxxxx__x_xx, PlatformInfo.IsMacOS);

            _x_x_x__xx___xxxxxx_____ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("O|tUMABm6.$0\u0005\u0010\u001D", "¦ ñS\u0083Ã\u007F"),
                _x_xxxxx_x_x_____x__x__x("", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x_x_x__xx___xxxxxx_____, true);

            // The last heading before the columns, flag false.
            _______xx_x___x_x___(page, _x_xxxxx_x_x_____x__x__x("", "µÞÄ\u0007FX\u0081ßQ£a["), false);

            // The rest of the second tab is split into two columns inside an HBox, packed below
            // everything added so far.
            HBox secondColumns = new HBox
            {
                Spacing = 0
            };
            secondBox.PackStart(secondColumns);

            // Each column requests 280; both are packed with PackStart(widget, true), so they may
            // expand to share any extra width.
            VBox secondLeft = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            VBox secondRight = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            secondColumns.PackStart(secondLeft, true);
            secondColumns.PackStart(secondRight, true);

            // Rows now go into the left column; everything added before stays above the column
            // HBox in the tab's VBox.
            page = secondLeft;

            _x__xx___x_x__xx_x__xx_x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("zH+/#", "ðÅS+"),
                _x_xxxxx_x_x_____x__x__x("¾\u008D\u0095`HcyvH^{U\u00039 ;7\u0006\r\u0007\u0013îæÊîôÐ", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x__xx___x_x__xx_x__xx_x, true);

            ___xx_x_xxxx_xxx_xxxx__ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("l^Y]M", ""),
                _x_xxxxx_x_x_____x__x__x("éÊÊÐ\u00AD®´°\u008C\u008F\u008F\u0089¹ncMzrWO_Lp(\t;.\0\u0005\u00154\u0012ìïø", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, ___xx_x_xxxx_xxx_xxxx__, true);

            // Switching `page` moves the following rows into the right column.
            page = secondRight;

            _xxx_x____x__x_______x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("?\u0003\u0016àþ", "ûYÔFF#gû#Ç9ÀÒ¼"),
                _x_xxxxx_x_x_____x__x__x("j@TR|7-:4/\t\u0002\u00134êßóû", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _xxx_x____x__x_______x, true);

            // The row with the link is built only on Windows. On other platforms this method does
            // not assign the two fields set inside the block, so code that uses them must allow
            // for that.
            if (PlatformInfo.IsWindows)
            {
                HBox linkRow = new HBox();
                // The factory widget and the link share an HBox that is added as one row.
                __x_xx_xx_xx_xxx____x_ = __xx__xxx_x__x_x_x__x_x_(
                    __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                    _x_xxxxx_x_x_____x__x__x("çÛÞØ¶", "ÊÙ\u00ADV>óÙì¿Ö¸\u001C$ÎF-A"),
                    _x_xxxxx_x_x_____x__x__x("", "`¾er=ÐS\u0081\t\u0089¬\u0004Y"), 0);
                linkRow.PackStart(__x_xx_xx_xx_xxx____x_);

                // Visible is set to true explicitly, and MarginLeft 5 separates the link from the
                // widget before it.
                _xxxx___x___x_x__xxxxxx = new LinkLabel
                {
                    Text = Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "AEÆ¢øQar2"), 1, false),
                    MarginLeft = 5,
                    Visible = true
                };
                // The click handler ignores its event arguments and passes a fixed string and true
                // to a static method.
                _xxxx___x___x_x__xxxxxx.NavigateToUrl += (sender, e) =>
                    ____xxxxx_xxx__xx___x_x_._xx____x___xx__x_xxx_xx_(_x_xxxxx_x_x_____x__x__x(
                        "Ô·¾¡âðÉ\u009A\u0083\u008C-~y}}TL]Ul*?:q\u0001\u0003\u0010\t®üàãþÌÎÁ\u0094©©¨º", ""), true);
                linkRow.PackStart(_xxxx___x___x_x__xxxxxx);

                // The whole HBox goes through the ordinary add helper as a single row.
                _xxxxxxxx___xxx_xx__x___(page, linkRow, true);
            }

            // Added after the optional link row, so it is the last row of the right column on
            // every platform.
            _x_xxx_______x_xx_xx__xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("", "Ô@\u008477¦\u0086"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x_xxx_______x_xx_xx__xx, true);

            // Third tab, again a VBox with margin 15, split at once into two columns.
            VBox thirdBox = new VBox
            {
                Spacing = 0
            };
            thirdBox.Margin = 15;
            // Kept in a local for the final tab selection.
            ___x____xxxxx_xx__xxxxx thirdTab = __x___xxx_xxx_xx_xx__xxx.___xxx__xxxxx_x____x__x(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐHb`~QlT^J*>", ""), 0, false),
                thirdBox);
            page = thirdBox;

            HBox thirdColumns = new HBox
            {
                Spacing = 0
            };
            thirdBox.PackStart(thirdColumns);

            VBox thirdLeft = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            VBox thirdRight = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            // Unlike the second tab, the columns are packed without the expand argument, so extra
            // width is not shared in the same way.
            thirdColumns.PackStart(thirdLeft);
            thirdColumns.PackStart(thirdRight);

            // Rows start in the third tab's left column.
            page = thirdLeft;

            // First heading of this column, flag true.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("<\u0016çáûü\u008CùÂÒØ\u00A0¾¶´\u0082\u008D\u009CØº`bvh@D", "Ëï\u0090,ln\u0094xo"), true);

            // Items pair an enum value with its text; only the values 0 and 3 of that enum are
            // offered, so a stored value of 1 or 2 matches no item.
            ____x__xx_xxxx___x__xxx_ = _x_xx_xx_x__xxxxx___x_xx();
            ____x__xx_xxxx___x__xxx_.Items.Add((IxlerioMode) 0,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "ö\u0015\u00155ÒN"), 0, false));
            ____x__xx_xxxx___x__xxx_.Items.Add((IxlerioMode) 3,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "3\u0017äàüý\u008FøÝÓÛ¡¹··\u0083\u0082\u009DÛ±qgfpcHB@Q-", "ß\u0008`/\u0095ì"), 0, false));
            // Rows on this tab use the third section value and this tab's shared trailing field.
            __xxx__xxx_xxx__xx__xxxx(
                page,
                ____x__xx_xxxx___x__xxx_,
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("", "î\u001BC\u007F\n4ß"),
                __x_xxxxxx_x___x___x_x_);

            // Items are plain strings made by number formatting: 1.2, 1.4, 1.6 and 1.8 as doubles
            // and 2 as an int, each with a format from the helper.
            __x__xx___xx_xxxxxxxx___ = _x_xx_xx_x__xxxxx___x_xx();
            // ToString(format) uses the current culture, so the decimal separator in the item text
            // can differ between machines; anything parsing these items back must use the same
            // culture.
            __x__xx___xx_xxxxxxxx___.Items.Add((1.2).ToString(_x_xxxxx_x_x_____x__x__x("4%\"", "âÃÐ\u008C¿")));
            __x__xx___xx_xxxxxxxx___.Items.Add((1.4).ToString(_x_xxxxx_x_x_____x__x__x("ÖÃÄ", "²\u0017ÏMÎX")));
            __x__xx___xx_xxxxxxxx___.Items.Add((1.6).ToString(_x_xxxxx_x_x_____x__x__x("ª\u008F\u0098", "-\t\u0011S")));
            __x__xx___xx_xxxxxxxx___.Items.Add((1.8).ToString(_x_xxxxx_x_x_____x__x__x("nK\\", "ãÎ\u0088#µ¶\u009EZ-|2Ë`cN")));
            __x__xx___xx_xxxxxxxx___.Items.Add(2.ToString(_x_xxxxx_x_x_____x__x__x("ðéþ", "Å=äØ\u0091\u0083ú¿jQ\u009Cl\u00A0Ð")));
            __xxx__xxx_xxx__xx__xxxx(
                page,
                __x__xx___xx_xxxxxxxx___,
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("TvHHgK#*999", ""),
                __x_xxxxxx_x___x___x_x_);

            // Four layout values 0 to 3 paired with texts; the value, not the position, identifies
            // each item.
            __x__xx_xx__xx___xx_x__ = _x_xx_xx_x__xxxxx___x_xx();
            __x__xx_xx__xx___xx_x__.Items.Add((PageLayoutOption) 0,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "µ\u0091akar2sXT^Z4(:8\u0007\u001A^?\u0017áé", ""), 0, false));
            __x__xx_xx__xx___xx_x__.Items.Add((PageLayoutOption) 1,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "Hãª\u0080éQÞXâN¯ç®Y\u0015\u009C"), 0, false));
            __x__xx_xx__xx___xx_x__.Items.Add((PageLayoutOption) 2,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "ý¦i\u0084ëg\u0008fäV5r"), 0, false));
            __x__xx_xx__xx___xx_x__.Items.Add((PageLayoutOption) 3,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "üÖ§¡»¼Ì¹\u0082\u0092\u0098c\u007FquALC\u0019w+ :4\u0004", "DÒî²ÓôiW_\r\u0003\u0005°Ù"), 0, false));
            __xxx__xxx_xxx__xx__xxxx(
                page,
                __x__xx_xx__xx___xx_x__,
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", "sXÇ²\u0083À\u0094¯ra¾"),
                _x_xxxxx_x_x_____x__x__x("", "\u0005FÏ.\u0091\r"),
                __x_xxxxxx_x___x___x_x_);

            // Float values 1, 1.3 and 1.6 paired with texts. Values compared against these must be
            // floats: 1.3 as a double is not equal to 1.3f widened to double.
            _xx_x___x__x______x__xx = _x_xx_xx_x__xxxxx___x_xx();
            _xx_x___x__x______x__xx.Items.Add(1f,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "·\u0093ce\u007Fp0u^V\\$:*8>\u0001\u0018\\*íæâù", "n«åó\u0088½.ï´z&à"), 0, false));
            _xx_x___x__x______x__xx.Items.Add(1.3f,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "\u0005!.:2\u0003E\"\u000BåáëçùÍÉÔË\u0091\u008B¨°²\u0097\u0084", "¤`Ré¹"), 0, false));
            _xx_x___x__x______x__xx.Items.Add(1.6f,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "hZ[-'(x\r\u0016\u000E\u0014\u001CòâàöùÐ\u0084ýÙÍ¡¨", ""), 0, false));
            __xxx__xxx_xxx__xx__xxxx(
                page,
                _xx_x___x__x______x__xx,
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("hSS!935", "×K¾MA½\u0013Ì"),
                _x_xxxxx_x_x_____x__x__x("o\\WU/\u001E=!\u0007", "\u009DSNê»¶»@"),
                __x_xxxxxx_x___x___x_x_);

            // Two item values come from fields and the third is the literal 120, each paired with
            // its own text.
            __x_______x_x__xxx_x_x = _x_xx_xx_x__xxxxx___x_xx();
            __x_______x_x__xxx_x_x.Items.Add(_x_x_xx_x_xxx_xxxxx_x_xx,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "<w¦-\u00A0ÆK"), 1, false));
            __x_______x_x__xxx_x_x.Items.Add(_x_xxxx__x_xxxxxx__x,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "¼ifbz{\rzC]Y#?15\u0001\u000C\u0003Y?ñøòùÉÅÊØÉ·\u008D½·\u0094´\u0087\u008F\u0099", ""), 2, false));
            __x_______x_x__xxx_x_x.Items.Add(120,
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "ÊüýÏÅÖ\u0096ï´¨²¾\u0090\u008C\u009E\u0094\u009Bu#UoVHS_S \"')'\u0007\u0001\u0002.íñ÷", "\u0013.wÕá¦"), 3, false));
            __xxx__xxx_xxx__xx__xxxx(
                page,
                __x_______x_x__xxx_x_x,
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("ÙÀÂÖÈ\u00A0¤", ""),
                _x_xxxxx_x_x_____x__x__x("", "ÞÅLá7÷z"),
                __x_xxxxxx_x___x___x_x_);

            // A help row with a factory widget and a LinkLabel, indented by 20 and packed straight
            // onto the page without the add helper.
            HBox helpRow = new HBox
            {
                MarginLeft = 20
            };
            // Like the compound row on the second tab, this factory result reaches the page only
            // through the HBox.
            _x____x______x_xx_xx__ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", "\\·\u008C²!\u0004/7Õå"),
                _x_xxxxx_x_x_____x__x__x("", "\u0094®|§¬¼hÒM"), 0);
            helpRow.PackStart(_x____x______x_xx_xx__);
            page.PackStart(helpRow);

            // The link gets MarginLeft 5 and MarginTop 2.
            _x__xx____x____xxxx__x_ = new LinkLabel
            {
                Text = Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "ÔÈÞU\u0014Ýv"), 1, false),
                MarginLeft = 5,
                MarginTop = 2
            };
            // Like the Windows-only link, the handler passes a fixed string and true to the same
            // static method.
            _x__xx____x____xxxx__x_.NavigateToUrl += (sender, e) =>
                ____xxxxx_xxx__xx___x_x_._xx____x___xx__x_xxx_xx_(_x_xxxxx_x_x_____x__x__x(
                    "DGN1r`y*\u0013\u001C\\\rèâìçýÊÄ\u009FÛÐ«â°´\u0081\u009Aß\u0093\u009Frh9oKDU\u001AX*>>;\u0015E\u0006\u0018\u001Bë",
                    "\u000F£Ê®Éã"), true);
            helpRow.PackStart(_x__xx____x____xxxx__x_);

            // An entry-type widget 150 wide with 40 on each side.
            _x____xx_____x____x_x_x_ = new _x__x_xx_x_xx_xxxx______
            {
                WidthRequest = 150,
                MarginLeft = 40,
                MarginRight = 40,
                MarginTop = 2,
                MarginBottom = 2
            };
            // On macOS its top and bottom margins become 5 and 7, the same override the read-only
            // entries on the fourth tab get.
            if (PlatformInfo.IsMacOS)
            {
                _x____xx_____x____x_x_x_.MarginTop = 5;
                _x____xx_____x____x_x_x_.MarginBottom = 7;
            }
            // Packed directly onto the column.
            page.PackStart(_x____xx_____x____x_x_x_);

            // A label indented by 40 below the entry, with no text assigned here.
            _x_xx__x___xx_x_xxxxxxx = new _x_xx__xx_x__xxx_xx_x_x
            {
                MarginLeft = 40
            };
            page.PackStart(_x_xx__x___xx_x_xxxxxxx);

            // Non-first heading, flag false.
            _______xx_x___x_x___(page, _x_xxxxx_x_x_____x__x__x("", "wëu»(RT{n\u0002"), false);

            _x_x_x__x_xx_xxxxxx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("²\u0094kdqc{fYAI.:", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x_x_x__x_xx_xxxxxx, true);

            _xx_x__xx_xxx____x_x_xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", "&\u0015¡÷"),
                _x_xxxxx_x_x_____x__x__x("]JDZP\u0001<\"$1\u0017", "½T\u009DoY#ÊñÏ\u0014+f"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _xx_x__xx_xxx____x_x_xx, true);

            _x___x_xx___xx_x___xx_x_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x___x_xx___xx_x___xx_x_, true);

            // Another group heading, flag false.
            _______xx_x___x_x___(page, _x_xxxxx_x_x_____x__x__x("", "ï^Ô\u0080S"), false);

            _x__x__x___xx__xx____ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("ò¤©«³¯¥\u0085\u0096¿ng{so", "Ç\u0008{o\u0015À6¤c"),
                _x_xxxxx_x_x_____x__x__x("", "6FÓó%TÇ-t]"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x__x__x___xx__xx____, true);

            _xx__xx________x______xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", "=öyf\u009C"),
                _x_xxxxx_x_x_____x__x__x("", "wø2¬Í¡\u001F\u009EÉY"), 0);
            // Indented by 20 under the row above.
            _xx__xx________x______xx.MarginLeft = 20;
            _xxxxxxxx___xxx_xx__x___(page, _xx__xx________x______xx, true);

            ___xxx_xxx_x_xxxxxxxxx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", "Ý\u008Eu¹çbN"),
                _x_xxxxx_x_x_____x__x__x("4á÷þðøïÃßÓÌ", "ÜYUíÓµû"), 0);
            _xxxxxxxx___xxx_xx__x___(page, ___xxx_xxx_x_xxxxxxxxx, true);

            _xx__xxx___x_____xxx_xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", "\u009A|öÛ\u009C"),
                _x_xxxxx_x_x_____x__x__x("ÞÂÉÚÔÖ¨¦§", "L\u000F_áû\r:4ËØc"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _xx__xxx___x_____xxx_xx, true);

            _x_x_x____xxx__x_xx___xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", "hð\u000Cn±GìÊ\u0008Þ\u008Cä"),
                _x_xxxxx_x_x_____x__x__x("zXQ-%9<\u0004*\u000B\u001B\u0008êåÿë", "í.×; ºz"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x_x_x____xxx__x_xx___xx, true);

            __xx______xx_xxxx_x__x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("õ¡ª¶¼\u0092¦\u0080\u0091ºkdf|R", "f¬bH\u0087èhá\u0016ÌÅ"),
                _x_xxxxx_x_x_____x__x__x(
                    "^t@NbK)1/!9!\u000B\u0012\u0013\u0013ïãÿèãÇÔâÐ©¥½±\u0084\u008C¢\u0093\u0093qe|tR", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, __xx______xx_xxxx_x__x, true);

            // Group heading, flag false.
            _______xx_x___x_x___(page, _x_xxxxx_x_x_____x__x__x("", ""), false);

            ___x____x_xxxx_xxxx__xxx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("íÙÄÞÑ«¿", ""),
                _x_xxxxx_x_x_____x__x__x("", "ÞUä=Èh\u0097ý\u0002"), 0);
            _xxxxxxxx___xxx_xx__x___(page, ___x____x_xxxx_xxxx__xxx, true);

            ___x___x___x__x______xxx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", "û¦Óê«\u0013oõð\u0094{"),
                _x_xxxxx_x_x_____x__x__x("", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, ___x___x___x__x______xxx, true);

            _x__x_x_x___x__x_x_x_x_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("íÙÄÞÑ«¿", "º\"\u0084A"),
                _x_xxxxx_x_x_____x__x__x("", "T¦\u0007¾\u009EÞÂ"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x__x_x_x___x__x_x_x_x_, true);

            _x_x___x___xxx__x__xx___ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("çßÂÔ«¥¡", "¿\u0090%32ÐM\u009Aî¢xöå"),
                _x_xxxxx_x_x_____x__x__x("aI%+\"64\u0006\t\u001A", "¼ä]3\u007F<¸.\u0014\u008A8X¶h"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x_x___x___xxx__x__xx___, true);

            ____xx___x_x__xx__xx__xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("éÝÀÒ\u00AD§£", "Y\r\u008B´\u000CÂ'f"),
                _x_xxxxx_x_x_____x__x__x("XIJ[U\u0001)*\u00054\u000C\u0004\u00146\nëïñéðÌÓØÙ«¥§³\u008E\u0086", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, ____xx___x_x__xx__xx__xx, true);

            __xxxxx_xx_x_x___xxx_xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("ô²½¹¸°\u0096", ""),
                _x_xxxxx_x_x_____x__x__x(
                    "îÀÆÙ±¾\u009D±±\u008D¸\u0084\u0094mOilmGN@x* <3\n\r\u0003\u0006\u001Déü", "\u0087qö·³ÛzÌ\u0016"), 0);
            _xxxxxxxx___xxx_xx__x___(page, __xxxxx_xx_x_x___xxx_xx, true);

            // Rows move to the third tab's right column.
            page = thirdRight;

            // First heading of this column, so its flag is true even though the left column
            // already had one.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("µ\u0091akar2sXT^Z4(:8\u0007\u001A^3\u0017öüÿûØ", ""), true);

            __x___xx__xx_x_xxx____ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", "£\u0017k\u00A0.UcÒ@`#È"),
                _x_xxxxx_x_x_____x__x__x("¦\u0094flb{wKI}U3%.:\u0011\r\u0005\u0019\n", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, __x___xx__xx_x_xxx____, true);

            ____xx__xxxxx_x_____xx__ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("K\u007FnTGS@", "Ër¬$"),
                _x_xxxxx_x_x_____x__x__x("ØôöûÃßáÕ¦¬¢¤½\u008A\u009E\u0096»q@dvrLO@", "úºÂ\u0012ú*\u0092"), 0);
            _xxxxxxxx___xxx_xx__x___(page, ____xx__xxxxx_x_____xx__, true);

            __x____xx_______xx_xxx_x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("èÚÉ±¤®¯", "H3(\tä\u008F"),
                _x_xxxxx_x_x_____x__x__x("4\u0006\u001A\u000BÎëãóûÉÚÚ", "gèEÑ{êé¿å!µh\u00046m"), 0);
            _xxxxxxxx___xxx_xx__x___(page, __x____xx_______xx_xxx_x, true);

            ____xxx__x_xxxx_xx_x__ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("HziQDNO", ")Ûg\u009F\u000E"),
                _x_xxxxx_x_x_____x__x__x("", "ÌuÔ5"), 0);
            // Indented by 20 under the row above.
            ____xxx__x_xxxx_xx_x__.MarginLeft = 20;
            _xxxxxxxx___xxx_xx__x___(page, ____xxx__x_xxxx_xx_x__, true);

            // Non-first heading in this column, flag false.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("DnoysD\u0004aJZ (&>\u000C\n\u0015\u0004PÐÿöèèÆÛÓÏ¢ª±¼", ""), false);

            _____x__x__x_x_xxxx___ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("\u000F';3.'\u0004\u001F\táäúÁóÌÆÓÙÍµ", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _____x__x__x_x_xxxx___, true);

            __x__x__x_x_xxxx__xx_xx_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", "}\u0086÷4ÐEïgæcW8\u0010"),
                _x_xxxxx_x_x_____x__x__x("R``aQMEYm!5)0(*\u0004!\u0017\u000FóýÃòÌÍßÀ", "Ç:è\u0016¤¡SX!;Æé"), 0);
            _xxxxxxxx___xxx_xx__x___(page, __x__x__x_x_xxxx__xx_xx_, true);

            ___x_x__x___x_xxx____xx_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("¥\u009Buy{iGjEEM*>\u00124\u0005;\u000C\u0004\u0012èç\u00A0", "mDâcá1±¿Bñæ¾"), 0);
            _xxxxxxxx___xxx_xx__x___(page, ___x_x__x___x_xxx____xx_, true);

            // This helper returns a Label; margins of 3 above and below are set before it is
            // added. Its trailing argument is the field the fourth tab's selector rows pass, not
            // the one this tab's selectors pass.
            Label firstChoiceLabel = __xxx______x______xx_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("", "Ï¼øÛÏÌ\u0013"),
                _xxxxx__x__xx__x__x_xx__);
            firstChoiceLabel.MarginBottom = 3;
            firstChoiceLabel.MarginTop = 3;
            _xxxxxxxx___xxx_xx__x___(page, firstChoiceLabel, true);

            _xx_xxxxx_x_xx_x__xx_x_ = _x_xx_xx_x__xxxxx___x_xx();
            // The selector is indented by 20 under its label and added with the plain add helper
            // instead of the selector-row helper, so no section value or strings go with it.
            _xx_xxxxx_x_xx_x__xx_x_.MarginLeft = 20;
            // Three items with GetText integers 1, 2 and 3.
            _xx_xxxxx_x_xx_x__xx_x_.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐKhzoKF^RZ\u0011$</\u0006\0\u001B8\u001Céîá", "Oþ¤\u008Dw,aÑ,"), 1, false));
            _xx_xxxxx_x_xx_x__xx_x_.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "aERV./a\u0006/\u0001\r\u0017\u000Båéíðï\u008DçÔÖË¯¢º¾\u0086½\u0098\u0098\u008Bae`UCDUD", "I2TU\"\u0080`ÚÀÐ\u0098"), 2, false));
            _xx_xxxxx_x_xx_x__xx_x_.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "ú¬\u00AD¿µ\u0086Æ¿\u0084\u0098cia\u007FOKJE\u0013\t.<-\t\u0008\0\u0010\u0018×âþíøÎÙúÚ¯¬£", "çP³Ò:J?"), 3, false));
            _xxxxxxxx___xxx_xx__x___(page, _xx_xxxxx_x_xx_x__xx_x_, true);

            // Second label and selector pair, built the same way as the first.
            Label secondChoiceLabel = __xxx______x______xx_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("^a|Rn@AY1,0;:", "½ü\u001B5û\u008FPF!¹8ì"),
                _x_xxxxx_x_x_____x__x__x("»lnm~uMM}QQ->\u001D5,\u0006\u0004\u0012\r", "Cè\u009C0N7ì]"),
                _xxxxx__x__xx__x__x_xx__);
            secondChoiceLabel.MarginBottom = 3;
            secondChoiceLabel.MarginTop = 3;
            _xxxxxxxx___xxx_xx__x___(page, secondChoiceLabel, true);

            // Two items with GetText integers 1 and 2, indented by 20 like the selector above.
            _xxx_x__x_x_xxx_x_x__x_x = _x_xx_xx_x__xxxxx___x_xx();
            _xxx_x__x_x_xxx_x_x__x_x.MarginLeft = 20;
            _xxx_x__x_x_xxx_x_x__x_x.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "²\u0094d`|}\u000Fx]S[!977\u0003\u0002\u001D[?ïãòóöÈÊøÒ¬¢£\u009E°«\u0083\u0087\u009Fq", "A\u0006«\u0004!«ò"), 1, false));
            _xxx_x__x_x_xxx_x_x__x_x.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "qU\"&>?q6\u001F\u0011\u001DçûõùýÀß\u009Dù\u00AD¡¬½´\u008A\u008C¾\u0090oc|_sjDF\\3", " l\u0089\u001FZÙ"), 2, false));
            _xxxxxxxx___xxx_xx__x___(page, _xxx_x__x_x_xxx_x_x__x_x, true);

            // Non-first heading, flag false.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("DnoysD\u0004aJZ (&>\u000C\n\u0015\u0004PÕþúôÕÁÁÑ", ""), false);

            _x_xxxxxx_x_xx__x_x_xx_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("âË©©º¼²\u0084", "\u0008\u000B[DÜÉâ,"),
                _x_xxxxx_x_x_____x__x__x("µjh~lDBz\\H//", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x_xxxxxx_x_xx__x_x_xx_, true);

            _____xxx_xxxxxx_xxx__xxx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("sXXVK/#3", "B }C\u0018¸Û"),
                _x_xxxxx_x_x_____x__x__x("¼\u0092ggg}EkOWY/", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _____xxx_xxxxxx_xxx__xxx, true);

            __x_xx__xxxx__xx_x_xx_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("Hflzh@N~P.,=\u00142\u0007'\u0014\u0016\u000Bïâúè", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, __x_xx__xxxx__xx_x_xx_, true);

            ___x___xxxx___x___x_x_xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("\u0001!51\u0011\u000F\u00178ôóïöôÎÏßÌÌ", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, ___x___xxxx___x___x_x_xx, true);

            _x_xxxx_xxx_xx___x__xxxx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("¨rn`auMM", "\u001F.ãÇzI½Ó"),
                _x_xxxxx_x_x_____x__x__x("ÅðÄÈÙôÒ§\u0085£¨·\u0087\u0083", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x_xxxx_xxx_xx___x__xxxx, true);

            _____x__x_x_x_x__x_xx_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("|AS/<&8:", ""),
                _x_xxxxx_x_x_____x__x__x("", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, _____x__x_x_x_x__x_xx_, true);

            // Last group heading of the right column, flag false.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("YMJ^V'i\u001E'9\u0005\u000F\u0003\u001D\u0011åèçµáÅÙÇÜª\u00AD¡¾", ""), false);

            __x______xxxxxx_xx___x_x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("\0&8(=\t\u000C\u0006\u001F", "²\u001B+J\u008Ff\u009FR"),
                _x_xxxxx_x_x_____x__x__x("+å÷âôÿÆÿãô", "Èy\u0013$ÌZx5+pãÌ"), 0);
            _xxxxxxxx___xxx_xx__x___(page, __x______xxxxxx_xx___x_x, true);

            _x___x__x_x_xxx__x____xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("", "Ï)6®fÃ\u0085âã,ú£n\u0089"),
                _x_xxxxx_x_x_____x__x__x("uM@N$\u001F&\"5\u000B\u001E\u0006?ïõãôè×Ãßß", "®Î;lG·þ"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _x___x__x_x_xxx__x____xx, true);

            __x_xx_____x__xxxxx___x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x,
                _x_xxxxx_x_x_____x__x__x("RtvVO[Z0-", "(·Dì"),
                _x_xxxxx_x_x_____x__x__x("\u0091©¼¢¸³\u0082\u0086\u0091n}{UrHD@J", ""), 0);
            _xxxxxxxx___xxx_xx__x___(page, __x_xx_____x__xxxxx___x, true);

            // Fourth tab, a VBox with margin 15.
            VBox fourthBox = new VBox
            {
                Spacing = 0
            };
            fourthBox.Margin = 15;
            // Kept in a local for the final tab selection.
            ___x____xxxxx_xx__xxxxx fourthTab = __x___xxx_xxx_xx_xx__xxx.___xxx__xxxxx_x____x__x(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "`å}\u0092±H"), 0, false),
                fourthBox);
            // This page is also the box the later rows are packed into by name, so `page` and
            // fourthBox are the same object for the rest of this tab.
            page = fourthBox;

            // First heading on the fourth tab, flag true.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("ÜöÇÁÛÜì\u0099¢²¸\u0080\u009E\u0096\u0094alc9KUHRN$;", "1h&Ø\u008Fè"), true);

            // Three texts with no values, all fetched with GetText integer 0.
            _x_xxxxxxxx_xx__xx_xx__ = _x_xx_xx_x__xxxxx___x_xx();
            _x_xxxxxxxx_xx__xx_xx__.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "«\u009F\u009Cict4qZJPX6.<:\u0005\u0014@4\u0010ôëèë", ""), 0, false));
            _x_xxxxxxxx_xx__xx_xx__.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "\u000C&71\u000B\u000C\\)òâèðîÆÄÒÝÌè\u0082º·\u009B¯\u0082\u0092\u009BS}pzVLC", "\u0005)ó&"), 0, false));
            _x_xxxxxxxx_xx__xx_xx__.Items.Add(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "\u0085¡®º²\u0083Å¢\u008BdnjdxJHWJn\t+#9\u0011", "\u00A0\u001E[§¥"), 0, false));
            // Rows on this tab use the fourth section value and this tab's shared trailing field.
            __xxx__xxx_xxx__xx__xxxx(
                page,
                _x_xxxxxxxx_xx__xx_xx__,
                __x__xx____x__x_x___x_x_._xx___xx__xxx_xxxxxxx_x_,
                _x_xxxxx_x_x_____x__x__x("£\u008Damg\u007FR", "JÇôïáV "),
                _x_xxxxx_x_x_____x__x__x("", "mÔø&¡9;+\u0098ûQ/:;"),
                _xxxxx__x__xx__x__x_xx__);

            // Items are the names that ToString gives enum values 1, 2 and 3; a number with no
            // named member would show as its digits.
            _xx____x_x_x_x__x______ = _x_xx_xx_x__xxxxx___x_xx();
            _xx____x_x_x_x__x______.Items.Add(((ModeOption) 1).ToString());
            _xx____x_x_x_x__x______.Items.Add(((ModeOption) 2).ToString());
            _xx____x_x_x_x__x______.Items.Add(((ModeOption) 3).ToString());
            // A fourth option is added only when the current entry differs from the compared entry
            // and the matching entry in the collection has its flag set. The outer check keeps the
            // lookup from running when the two are equal.
            if (___xx__xx__xx___xxx_x_x._xx_xxxxx__x_x__x_xxx_x != SkinEntry._xx____x_x_xxx_x_xxxxx)
            {
                // Single throws InvalidOperationException when no entry or more than one matches,
                // so the collection must hold exactly one entry for the current value.
                if (___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._x_xx_xxxxx_x__x_x_x
                    .Single(skin => skin._x_x__x_xxxxxx_x__xxx_xx == ___xx__xx__xx___xxx_x_x._xx_xxxxx__x_x__x_xxx_x)
                    .__xxxxx__x_xxxx__xxx__x_)
                {
                    _xx____x_x_x_x__x______.Items.Add(((ModeOption) 4).ToString());
                }
            }
            // Added after the optional fourth item, so the selector holds three or four items.
            __xxx__xxx_xxx__xx__xxxx(
                page,
                _xx____x_x_x_x__x______,
                __x__xx____x__x_x___x_x_._xx___xx__xxx_xxxxxxx_x_,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("¢\u008Ebl`~aAQYP  ", "©î\u0017H\u001Aª-"),
                _xxxxx__x__xx__x__x_xx__);

            // Only on macOS: a heading, one row and a note line.
            if (PlatformInfo.IsMacOS)
            {
                _______xx_x___x_x___(page,
                    _x_xxxxx_x_x_____x__x__x(".\u0018\u0019\u0013éêºËÐÌÖÒÌ\u00A0¢°¿\u0092Æ¿\u0093\u008Fccaw@FLS", "ë¹Ôï§:èA\u008B\u0010"), false);
                _xx_x___x_x__xxxxxx_x___ = __xx__xxx_x__x_x_x__x_x_(
                    __x__xx____x__x_x___x_x_._xx___xx__xxx_xxxxxxx_x_,
                    _x_xxxxx_x_x_____x__x__x("", "#J\u0017,-À"),
                    _x_xxxxx_x_x_____x__x__x("öÓ\u00AD¹´ª©\u0083¨\u009A\u009Eqmh", "Ò\täôA"), 0);
                _xxxxxxxx___xxx_xx__x___(page, _xx_x___x_x__xxxxxx_x___, true);
                // The note helper takes the page and a text and appends it below the row just
                // added.
                _xxxx___x_xxxxxxxx_____x(page, _x_xxxxx_x_x_____x__x__x("", "\\úõ\u0005$Zâ<\u008C"));
            }

            _______xx_x___x_x___(page, _x_xxxxx_x_x_____x__x__x("", "Ö\u009DZs::%\u008F+y\u00A0²n"), false);

            // One item per entry in Localizer.Languages, in the same order, so item positions
            // follow that list.
            _x_x___xx_xxx_xxx____xx_ = _x_xx_xx_x__xxxxx___x_xx();
            foreach (string language in Localizer.Languages)
            {
                // The default language shows a GetText text whose key is the helper's result with
                // the default language name appended. Every other entry shows
                // CultureInfo.EnglishName, so each must be a culture name CultureInfo accepts.
                _x_x___xx_xxx_xxx____xx_.Items.Add(language == Localizer.DefaultLanguage
                    ? Localizer.GetText(
                        _x_xxxxx_x_x_____x__x__x("", "g´%\u009A×,@N\u009AÒ") + Localizer.DefaultLanguage, 0, false)
                    : new CultureInfo(language).EnglishName);
            }
            // Selector row on the fourth tab with its shared trailing field.
            __xxx__xxx_xxx__xx__xxxx(
                page,
                _x_x___xx_xxx_xxx____xx_,
                __x__xx____x__x_x___x_x_._xx___xx__xxx_xxxxxxx_x_,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("æØÉ¡¹´¸\u0083\u0082¢\u0094\u0092c~s~E", ""),
                _xxxxx__x__xx__x__x_xx__);

            _____x___x__x_xx___xx__x = _x_xx_xx_x__xxxxx___x_xx();
            // Same labelling rule, but the entries come from another list while the default is
            // still Localizer.DefaultLanguage, so an entry gets the special text only if that list
            // holds the same name.
            foreach (string language in IxlerioLanguages._xxx_xxxx__xx__x_xx_x_x_)
            {
                _____x___x__x_xx___xx__x.Items.Add(language == Localizer.DefaultLanguage
                    ? Localizer.GetText(
                        _x_xxxxx_x_x_____x__x__x("", "2ªyÑIPú") + Localizer.DefaultLanguage, 0, false)
                    : new CultureInfo(language).EnglishName);
            }
            __xxx__xxx_xxx__xx__xxxx(
                page,
                _____x___x__x_xx___xx__x,
                __x__xx____x__x_x___x_x_._xx___xx__xxx_xxxxxxx_x_,
                _x_xxxxx_x_x_____x__x__x("ËáöýÏÃËÙË¯¢º", "º«1ïï\u0001\u000E"),
                _x_xxxxx_x_x_____x__x__x("", ""),
                _xxxxx__x__xx__x__x_xx__);

            // On macOS this selector is disabled through Sensitive and a note line follows it; it
            // is still built and filled.
            if (PlatformInfo.IsMacOS)
            {
                _____x___x__x_xx___xx__x.Sensitive = false;
                _xxxx___x_xxxxxxxx_____x(page, _x_xxxxx_x_x_____x__x__x(
                    "ÊüýÏÅÖ\u0096ï´¨²¾\u0090\u008C\u009E\u0094\u009Bu#YzAz@RR)/;?\u0002\u0003*\u000E\rèêû÷ÅÃ", ""));
            }

            // Non-first heading, flag false.
            _______xx_x___x_x___(page, _x_xxxxx_x_x_____x__x__x("", "^\u0002Î«j=åM\u008F"), false);

            // A note line right under the heading.
            _xxxx___x_xxxxxxxx_____x(page, _x_xxxxx_x_x_____x__x__x(
                "ÇãðôðÁ\u0083äÉ§¯µ¥»\u008B\u008F\u0096\u0089,KbvwKj\\V%-=\u001A2\u0007\n\u0006\u0010ïé", "òÐæØ`<w"));

            // A row with a read-only entry 400 wide and a widget beside it, in an HBox indented by
            // 20.
            HBox firstPathRow = new HBox
            {
                MarginLeft = 20
            };
            _x_xx_x__xxxxxxx_x_xxxx_ = new _x__x_xx_x_xx_xxxx______();
            _x_xx_x__xxxxxxx_x_xxxx_.WidthRequest = 400;
            // Same macOS margin override as the entry on the third tab.
            if (PlatformInfo.IsMacOS)
            {
                _x_xx_x__xxxxxxx_x_xxxx_.MarginTop = 5;
                _x_xx_x__xxxxxxx_x_xxxx_.MarginBottom = 7;
            }
            // ReadOnly keeps the user from typing into the entry, so its text has to be set from
            // code.
            _x_xx_x__xxxxxxx_x_xxxx_.ReadOnly = true;
            firstPathRow.PackStart(_x_xx_x__xxxxxxx_x_xxxx_);
            // The neighbouring widget is constructed with its text.
            _xxxxxx_x_xx_____x_xxxx = new __x_xx___xx_x___x__x_xx_(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", ""), 0, false));
            firstPathRow.PackStart(_xxxxxx_x_xx_____x_xxxx);
            // Rows on this tab from here are packed into fourthBox by name, which is the box
            // `page` names.
            fourthBox.PackStart(firstPathRow);

            // A factory row wrapped in its own HBox so it shares the 20 indent.
            HBox firstOptionRow = new HBox
            {
                MarginLeft = 20
            };
            _x___x_x___x_x__xxx__x__ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_._xx___xx__xxx_xxxxxxx_x_,
                _x_xxxxx_x_x_____x__x__x("l2\"&:\u0005\u000C", ""),
                _x_xxxxx_x_x_____x__x__x("", "T'n$_á\u009E\u0093ü\""), 0);
            firstOptionRow.PackStart(_x___x_x___x_x__xxx__x__);
            fourthBox.PackStart(firstOptionRow);
            // Bottom margin 5 on Windows and 0 elsewhere, set after the row is already packed.
            firstOptionRow.MarginBottom = PlatformInfo.IsWindows ? 5 : 0;

            // Second read-only entry row, built like the first.
            HBox secondPathRow = new HBox
            {
                MarginLeft = 20
            };
            ____x_xxx__xxx__x_ = new _x__x_xx_x_xx_xxxx______();
            ____x_xxx__xxx__x_.WidthRequest = 400;
            if (PlatformInfo.IsMacOS)
            {
                ____x_xxx__xxx__x_.MarginTop = 5;
                ____x_xxx__xxx__x_.MarginBottom = 7;
            }
            // Read-only, like the first entry.
            ____x_xxx__xxx__x_.ReadOnly = true;
            secondPathRow.PackStart(____x_xxx__xxx__x_);
            // Its neighbour widget is constructed with text, like the one in the first row.
            _xx__xxxxxxx__x_x_x_____ = new __x_xx___xx_x___x__x_xx_(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "qU\"&>?q6\u001F\u0011\u001DçûõùýÀß\u009Dé¤¤ªµ©¢\u0084\u009E\u009Ddz", "|\u009DNÌ\u000BcÌ"), 0, false));
            secondPathRow.PackStart(_xx__xxxxxxx__x_x_x_____);
            fourthBox.PackStart(secondPathRow);

            // A heading between the two groups, flag false.
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("!\u0005\u0012\u0016îï¡ÆïÁÍ×Ë¥©\u00AD°¯Íº\u0083\u0097x~]phWC__L", "\u009BÕÅ.Å;J"), false);

            // Option row indented by 20, with the same Windows-only bottom margin as the first.
            HBox secondOptionRow = new HBox
            {
                MarginLeft = 20
            };
            __x__xx____xx_xxxx__x__x = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_._xx___xx__xxx_xxxxxxx_x_,
                _x_xxxxx_x_x_____x__x__x("", "õqwXkø@2^°ö"),
                _x_xxxxx_x_x_____x__x__x("n1,\0%1\u001D\u0015 \u001Fóþêä", "C\rÞ\u000C\u0007\u0082Þh"), 0);
            secondOptionRow.PackStart(__x__xx____xx_xxxx__x__x);
            fourthBox.PackStart(secondOptionRow);
            secondOptionRow.MarginBottom = PlatformInfo.IsWindows ? 5 : 0;

            // Indented by 40, one level deeper than the option row above: a label, an entry 300
            // wide, a second label and an entry 45 wide.
            HBox firstFieldsRow = new HBox
            {
                MarginLeft = 40
            };
            _____xxxxx___xxx__xx__xx = new _x_xx__xx_x__xxx_xx_x_x(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", "»é¯Ã,\u0083"), 0, false));
            firstFieldsRow.PackStart(_____xxxxx___xxx__xx__xx);
            __x_xxx___xxxxx_xx____x = new _x__x_xx_x_xx_xxxx______
            {
                WidthRequest = 300
            };
            firstFieldsRow.PackStart(__x_xxx___xxxxx_xx____x);
            _xxxxx_x_xxxx_xx_x___ = new _x_xx__xx_x__xxx_xx_x_x(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "DnoysD\u0004aJZ (&>\u000C\n\u0015\u0004PÕþüâØøÀÄÉ", "¡À\u001C\u0081\u001BÝY"), 0, false));
            firstFieldsRow.PackStart(_xxxxx_x_xxxx_xx_x___);
            __xxx__xx__x____xxxx___ = new _x__x_xx_x_xx_xxxx______
            {
                WidthRequest = 45
            };
            firstFieldsRow.PackStart(__xxx__xx__x____xxxx___);
            fourthBox.PackStart(firstFieldsRow);

            // Another option row indented by 20, with the Windows-only bottom margin.
            HBox thirdOptionRow = new HBox
            {
                MarginLeft = 20
            };
            _xx_x___xxx_x_xx_xx__x_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_._xx___xx__xxx_xxxxxxx_x_,
                _x_xxxxx_x_x_____x__x__x("ÇìÊÔÊé¤¼»¿³\u0083\u0098", "h\u001D>ÓtLbVb"),
                _x_xxxxx_x_x_____x__x__x("eN,2(\n:\u0017\u0018\u001D\tçúÑâêÍÉÝÎ¨«®¢´\u008B\u0085", ""), 0);
            thirdOptionRow.PackStart(_xx_x___xxx_x_xx_xx__x_);
            fourthBox.PackStart(thirdOptionRow);
            thirdOptionRow.MarginBottom = PlatformInfo.IsWindows ? 5 : 0;

            // Indented by 40: two labels, each followed by a 180-wide input; the second input is a
            // different type from the first.
            HBox secondFieldsRow = new HBox
            {
                MarginLeft = 40
            };
            _xx____x_x__xxx_x_xx__ = new _x_xx__xx_x__xxx_xx_x_x(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", ""), 0, false));
            secondFieldsRow.PackStart(_xx____x_x__xxx_x_xx__);
            ______x_xx_x_xx__x_xx__x = new _x__x_xx_x_xx_xxxx______
            {
                WidthRequest = 180
            };
            secondFieldsRow.PackStart(______x_xx_x_xx__x_xx__x);
            _x_xx___xxxxx_xxx_x_xx = new _x_xx__xx_x__xxx_xx_x_x(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", ""), 0, false));
            secondFieldsRow.PackStart(_x_xx___xxxxx_xxx_x_xx);
            _____x_xx_xxxx____x__xx_ = new __x_xxx_x_xx_x___xxxx__x
            {
                WidthRequest = 180
            };
            secondFieldsRow.PackStart(_____x_xx_xxxx____x__xx_);
            fourthBox.PackStart(secondFieldsRow);

            // The fifth tab's content is an object constructed with this window, not a VBox of
            // rows.
            __xxxx_x_xxx_xxx_x__xx_x = new ____xxx_xx_x__x____x__xx(this);
            ___x____xxxxx_xx__xxxxx fifthTab = __x___xxx_xxx_xx_xx__xxx.___xxx__xxxxx_x____x__x(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x("", ""), 0, false),
                __xxxx_x_xxx_xxx_x__xx_x);
            // When this tab's event fires, a method on the content object runs. The lambda reads
            // the field when it is invoked, so it uses whatever object the field holds at that
            // moment.
            fifthTab.__xx__x__xxxxxxxx__x__xx += (sender, e) => __xxxx_x_xxx_xxx_x__xx_x.__x_x_x___x___xxx_x__();

            // Sixth tab, a VBox with margin 15.
            VBox sixthBox = new VBox
            {
                Spacing = 0
            };
            sixthBox.Margin = 15;
            ___x____xxxxx_xx__xxxxx sixthTab = __x___xxx_xxx_xx_xx__xxx.___xxx__xxxxx_x____x__x(
                Localizer.GetText(_x_xxxxx_x_x_____x__x__x(
                    "EanzrC\u0005bK%!+'9\r\t\u0014\u000BQÃõäþÐÀÝÒÐ±\u00AD¿", ""), 0, false),
                sixthBox);
            page = sixthBox;

            // Each heading and row on this tab is followed by a note line.
            _______xx_x___x_x___(page, _x_xxxxx_x_x_____x__x__x("", "4¬µÅÚìd9\u0001"), true);
            _xxxx___x_xxxxxxxx_____x(page, _x_xxxxx_x_x_____x__x__x(
                "6\u0010áëáò²óØÔÞÚ´¨º¸\u0087\u009AÞ²\u0086vhfrOL^C_)\t+*\r\t\u0006\u0018\u0018à", "ïªñå\u0083ò\u001C³"));
            _______xx_x___x_x___(page,
                _x_xxxxx_x_x_____x__x__x("5\u0011\u001EêâóµòÛÕÑÛ·©½¹\u0084\u009BÁ¢\u008FjyqvD[GYR0\"<>", ""), false);
            _xxxx___x_xxxxxxxx_____x(page, _x_xxxxx_x_x_____x__x__x("", "ç\u00ADQú\u000Fq"));

            // Rows on the sixth tab carry their own section value.
            ___xxx_x____x___x__x__x_ = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.___x_x__xx__x____xx__,
                _x_xxxxx_x_x_____x__x__x("", ""),
                _x_xxxxx_x_x_____x__x__x("\u0088º©\u0080\u008A\u0083\u0093µd~wm@ZJdX*/7+\t\t\t", "Þª\u0086¼\u008F\u000Bº¬ûÕ;,ãã"), 0);
            _xxxxxxxx___xxx_xx__x___(page, ___xxx_x____x___x__x__x_, true);
            _xxxx___x_xxxxxxxx_____x(page, _x_xxxxx_x_x_____x__x__x("", "\u0092jîjsß\u008Cär&D"));

            _______xx_xxxxx_xxx___xx = __xx__xxx_x__x_x_x__x_x_(
                __x__xx____x__x_x___x_x_.___x_x__xx__x____xx__,
                _x_xxxxx_x_x_____x__x__x("", "éMT5\u0019:ß"),
                _x_xxxxx_x_x_____x__x__x("j\\O\"(==\u000B\t)\u001B7ëúä", "³FÚY\u0095"), 0);
            _xxxxxxxx___xxx_xx__x___(page, _______xx_xxxxx_xxx___xx, true);
            _xxxx___x_xxxxxxxx_____x(page, _x_xxxxx_x_x_____x__x__x("", "Íh'\u0081u\u009Cwá"));

            // The first tab is selected first. Each matching section value then selects its own
            // tab, and a value with no branch leaves the first tab selected. The fifth tab's value
            // is used only here, since that tab's content is not built from rows.
            __x___xxx_xxx_xx_xx__xxx._x_x_x__xx___xx___x_xx_x = generalTab;
            if (initialSection == __x__xx____x__x_x___x_x_.__xxx__xxxxx______x__x_x)
            {
                __x___xxx_xxx_xx_xx__xxx._x_x_x__xx___xx___x_xx_x = secondTab;
            }
            else if (initialSection == __x__xx____x__x_x___x_x_.__x__x__xx_xxxxxx_x_x__x)
            {
                __x___xxx_xxx_xx_xx__xxx._x_x_x__xx___xx___x_xx_x = thirdTab;
            }
            else if (initialSection == __x__xx____x__x_x___x_x_._xx___xx__xxx_xxxxxxx_x_)
            {
                __x___xxx_xxx_xx_xx__xxx._x_x_x__xx___xx___x_xx_x = fourthTab;
            }
            else if (initialSection == __x__xx____x__x_x___x_x_._x_xx____xx__x__xx____x_)
            {
                __x___xxx_xxx_xx_xx__xxx._x_x_x__xx___xx___x_xx_x = fifthTab;
            }
            else if (initialSection == __x__xx____x__x_x___x_x_.___x_x__xx__x____xx__)
            {
                __x___xxx_xxx_xx_xx__xxx._x_x_x__xx___xx___x_xx_x = sixthTab;
            }

            // Set only after every tab exists and the starting tab is chosen, so anything
            // triggered while widgets were being created and filled ran before it was set.
            __xxxx_xx____x_xx_xxx = true;

            // The `is null` pattern cannot be redirected by an overloaded == operator on the
            // field's type.
            if (!(_x___x_x_x__xx____xxx_ is null))
            {
                // TimeoutInvoke runs the callback on the UI loop after about 50 milliseconds.
                // Returning false stops it from repeating, so the container is redrawn once.
                Application.TimeoutInvoke(50, () =>
                {
                    __x___xxx_xxx_xx_xx__xxx.QueueDraw();
                    return false;
                });
            }
        }
    }
}
