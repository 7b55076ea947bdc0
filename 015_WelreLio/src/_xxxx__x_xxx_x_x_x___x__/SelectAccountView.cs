/*
 * Builds a colour-scheme editing view: a left column of ten labelled colour rows, a menu button
 * and a list of stored schemes, beside a wrapped editor widget whose text comes from a range of
 * lines read through the application object. Ten nullable colours live in Settings. They are
 * loaded from a value the application supplies, written into line settingsLine of the wrapped
 * editor by WriteSettings, and merged with the editor theme into CurrentScheme by
 * UpdateCurrentScheme. Choosing a list row runs ApplyScheme, which copies all ten colours into
 * Settings, refreshes the swatches and writes. A colour popup edits a single slot, then writes and
 * refills the list. The constructor must create Settings and the scheme objects before BuildUi,
 * and the swatch fields exist only after AddColorRow has run for every slot.
 */
using System;
using System.Text;
using Xwt;
using SkiaSharp;
using Ixlerio;
using Ixlerio.______x_xx____xxx_xx_x_;
using Ixlerio.______x__xx___xxx______;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._x__xx________xx___x___x;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>
    /// Three scheme-like objects are kept apart. Settings holds one nullable colour per slot, and a
    /// null slot makes UpdateCurrentScheme fall back to the theme colour. CurrentScheme holds the
    /// effective colours plus the name used to pick the list row. SelectedScheme holds the colours
    /// each picker starts from.
    /// </summary>
    public class SelectAccountView : ___xxxx_x_xx_x_____x__x
    {
        /// <summary>
        /// Filled through the out parameter of the platform call in BuildUi, at the same moment as
        /// wrapperWidget. Every later read or write of the settings line goes through this view's
        /// editor member.
        /// </summary>
        private IIxlerioWrapperView wrapperView;
        private Widget wrapperWidget;
        private ListBox schemeList;
        /// <summary>
        /// One swatch per ColorSlot, assigned in AddColorRow. UpdateSwatches dereferences all ten,
        /// so BuildUi has to add every row before it calls UpdateSwatches.
        /// </summary>
        private _x_x_____x_x__xxx__x_x__ firstSwatch;
        private _x_x_____x_x__xxx__x_x__ secondSwatch;
        private _x_x_____x_x__xxx__x_x__ thirdSwatch;
        private _x_x_____x_x__xxx__x_x__ fourthSwatch;
        private _x_x_____x_x__xxx__x_x__ fifthSwatch;
        private _x_x_____x_x__xxx__x_x__ sixthSwatch;
        private _x_x_____x_x__xxx__x_x__ seventhSwatch;
        private _x_x_____x_x__xxx__x_x__ eighthSwatch;
        private _x_x_____x_x__xxx__x_x__ ninthSwatch;
        private _x_x_____x_x__xxx__x_x__ tenthSwatch;
        private __xxxxxx_x__xxxx_xx___xx menuButton;
        private Menu menu;
        /// <summary>
        /// Set only on Windows while the menu from the menu button is shown. The overridden
        /// property at the end of the class returns its negation.
        /// </summary>
        private bool menuOpen;
        /// <summary>
        /// Each click handler disposes the popup held here before creating a replacement, so this
        /// field references at most one popup. Disposal also restores the highlighted row
        /// background.
        /// </summary>
        private _xxxxx_x___x_x_x__x__x colorPopup;
        public __xxx_x_x_xx___xxxx_x_x Configuration { get; private set; }
        public _xx_x____x_x_xxx_x_xxx_x CurrentScheme { get; private set; }

        /// <summary>
        /// Applies a character mask. The first four characters of key are summed and the sum is
        /// truncated to a char. Each character of text is then XORed with (sum + 7 * index) % 255.
        /// XOR with the same mask undoes itself, so applying the method twice with the same key
        /// returns the input. Only key[0] to key[3] influence the result; any later key characters
        /// are ignored.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The char cast truncates the sum to 16 bits, so a larger sum wraps. For example, four
            // characters of value 20000 sum to 80000, which becomes 80000 - 65536 = 14464.
            var keyStr = (char)(key[0] + key[1]
                + key[2] + key[3]);

            var data = text.ToCharArray();
            for (int i = 0; i < data.Length; i++)
            {
                // Worked mask: with a key sum of 400, index 0 uses 400 % 255 = 145 and index 1
                // uses 407 % 255 = 152. The mask always lies in 0..254, so only the low byte of
                // each character can change.
                data[i] = (char)(data[i] ^ ((keyStr + i * 7) % 255));
            }
            return new string(data);
        }

        public _xx_x____x_x_xxx_x_xxx_x SelectedScheme { get; private set; }
        public _x__xx_xxx__xxxxxx_x___x Settings { get; private set; }
        public bool IsDefault { get; private set; }
        public string AccountName { get; private set; }
        /// <summary>
        /// Static member read once per instance through a field initializer, before the constructor
        /// body runs. BuildUi and BuildSelectionText read both the settings value and the document
        /// lines from this object.
        /// </summary>
        private _x_x_xx_xxxx__x___xx_xx_ application = DesktopMainWindow.___x___xxxxxx_x_xxx_xx__._xxx__xxxxx_xxx___x_x__x;
        private __xx_xx_x__x_xxx_xx_ schemeStore = new __xx_xx_x__x_xxx_xx_();
        /// <summary>
        /// Line index shared by BuildUi, WriteSettings and ResetSettings. All three locate the
        /// settings entry on this single line of the wrapped editor's text, and WriteSettings
        /// appends to this line when no entry is found.
        /// </summary>
        private int settingsLine = 1;
        /// <summary>
        /// Used only by ImportScheme, to show a message when the pasted code fails to parse.
        /// </summary>
        protected readonly ___x____xx_____x_____x_x alerts = _x_xx__xx__x_xxx___x_xx_.Dialogs;
        /// <summary>
        /// Static, so it is created once for the type. It is written to only from the parse-failure
        /// paths in GetClipboardScheme and ImportScheme.
        /// </summary>
        protected static readonly ILogger Log = __x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("~Y]}4,=5L-\u0015\u0004\u0015ñãã´ïÇÛÓÎ\u0090£·´\u0085£\u0087\u0094\u0090kl", "qÍýì\u0080[Ñ"));

        /// <summary>
        /// A null configuration is replaced by a new instance, so the call on it below never
        /// receives null. All properties are assigned before BuildUi, because BuildUi hands
        /// Configuration to the wrapper and then loads Settings and updates SelectedScheme.
        /// </summary>
        public SelectAccountView(__xxx_x_x_xx___xxxx_x_x configuration)
        {
            if(configuration == null)
            {
                configuration = new __xxx_x_x_xx___xxxx_x_x();
            }
            Configuration = configuration._x___xx_x_x_x_xxxx__x_();
            CurrentScheme = new _xx_x____x_x_xxx_x_xxx_x();
            SelectedScheme = new _xx_x____x_x_xxx_x_xxx_x();
            Settings = new _x__xx_xxx__xxxxxx_x___x();
            BuildUi();
        }

        /// <summary>
        /// Icon buttons get a fixed 24 by 24 request. The tooltip key goes through the same text
        /// lookup, with the same 0 and false arguments, that every other label in this view uses.
        /// </summary>
        private static __xxxxxx_x__xxxx_xx___xx CreateButton(string icon, string tooltip)
        {
            return new __xxxxxx_x__xxxx_xx___xx(icon, (string)null)
            {
                TooltipText = __xx__x___x__x__x_x____x.GetText(tooltip, 0, false),
                WidthRequest = 24,
                HeightRequest = 24
            };
        }

        /// <summary>
        /// Lays out both columns first, then seeds the editor. It hands BuildSelectionText's text
        /// to the editor document, loads the account name and Settings from the application's
        /// value, and, unless a Settings flag is set, writes that value over the settings range on
        /// settingsLine. It finishes by refreshing the swatches.
        /// </summary>
        private void BuildUi()
        {
            // The platform call returns the widget and, through the out argument, the view that
            // owns its editor. The configuration and event hooks below dereference wrapperView, so
            // this call must come first.
            wrapperWidget = _x_xx__xx__x_xxx___x_xx_.Platform._x_x_xx_x__xx_x___x_x(__xx__xxxx_x_____xxxxxx.DefaultWidget, true, out wrapperView);
            wrapperView._xxx_xx__x___x_x_x____x.____xx______x_x_xx___x_x(Configuration, false);
            wrapperView._xx_x__x___x___xxx__xx__ += OnWrapperClick;
            wrapperView.___x__x_x_x_xxxx_xxx += OnWrapperRequest;
            wrapperView._xxx_xx__x___x_x_x____x._x_xx__x_x_x_xx_x_x_xxx = 140;
            base.Title = __xx__x___x__x__x_x____x.GetText(Decode("", "³&\u0084x2Ã\\»\u0019"), 0, false);
            __xx__xxx_x__x_xxx_xxxxx(__xx__x___x__x__x_x____x.GetText(Decode("mAEBP", ""), 0, false), new[] { __xx__x___x__x__x_x____x.GetText(Decode("EmHMG", " \u0016±n£k\u008AìËî"), 0, false) });

            // The horizontal box holds two vertical columns: controls on the left, the framed
            // editor on the right.
            var hpane = new HBox();
            Content = hpane;

            var vpaneLeft = new VBox();
            hpane.PackStart(vpaneLeft);
            var vpaneRight = new VBox();
            hpane.PackStart(vpaneRight);

            var lbl1 = new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(Decode("", "U\u009Dao\u0090É"), 0, false));
            lbl1.Font = lbl1.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            lbl1.MarginTop = 20;
            vpaneLeft.PackStart(lbl1);

            var fbox = new VBox() { MarginLeft = 20, MarginRight = 20 };
            vpaneLeft.PackStart(fbox);

            // Rows are packed top to bottom in enum order. Each call stores its swatch in the
            // field matching the slot.
            AddColorRow(SelectAccountView.ColorSlot.First, fbox);
            AddColorRow(SelectAccountView.ColorSlot.Second, fbox);
            AddColorRow(SelectAccountView.ColorSlot.Third, fbox);
            AddColorRow(SelectAccountView.ColorSlot.Fourth, fbox);
            AddColorRow(SelectAccountView.ColorSlot.Fifth, fbox);
            AddColorRow(SelectAccountView.ColorSlot.Sixth, fbox);
            AddColorRow(SelectAccountView.ColorSlot.Seventh, fbox);
            AddColorRow(SelectAccountView.ColorSlot.Eighth, fbox);
            AddColorRow(SelectAccountView.ColorSlot.Ninth, fbox);
            AddColorRow(SelectAccountView.ColorSlot.Tenth, fbox);

            var lbl4 = new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(Decode("", "ìüæñãé"), 0, false));
            // The font is derived from lbl1's font, not from lbl4's own.
            lbl4.Font = lbl1.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            var hbox1 = new HBox() { MarginTop = 10 };
            hbox1.PackStart(lbl4);
            menuButton = CreateButton(Decode("¢\u0095`Na{HF\u0001rX7 &6\u0010I'\u0018\u001Däïâ¶ÝÓÙÀÔ¬ºþ\u0096½\u0091\u0085\u009C\u0094,y~p", "xPEè\u0003v\u008DÖ3"), Decode("*\u001C\u001Dïåö¶ËÎÂÁÜª½\u0080¥±\u0095\u0089\u0081\u008Eklc9_FXZU/;", "æãì."));
            menuButton.___xxxxxx____x______x___ = true;
            menuButton.___xx___xx__xxx______x += OnMenuButtonClicked;
            hbox1.PackEnd(menuButton);
            vpaneLeft.PackStart(hbox1);

            // The list is given a fixed 150 by 180 request.
            schemeList = new _xx__xxxx_xx_x_________();
            schemeList.WidthRequest = 150;
            schemeList.HeightRequest = 180;
            // This first fill runs before SelectionChanged is attached, so it cannot reach
            // OnSchemeSelectionChanged or write settings.
            FillSchemeList();
            schemeList.SelectionChanged += OnSchemeSelectionChanged;
            vpaneLeft.PackStart(schemeList);

            wrapperView._xxx_xx__x___x_x_x____x._xxx____x_x_____x_x_x_x();

            wrapperWidget.WidthRequest = 800;
            wrapperWidget.HeightRequest = 291;
            // The editor widget gets a fixed 800 by 291 request and a one-pixel frame. It is
            // packed with expand and fill set, so it takes the right column's spare space.
            var contentContainer = new FrameBox(wrapperWidget) { BorderWidth = 1, BorderColor = GuiColors.__xxx_____x_xx___x____xx };
            vpaneRight.PackStart(contentContainer, true, true);

            // The editor text has to exist before the settings range on settingsLine is located
            // further down.
            var clipboard = BuildSelectionText();
            wrapperView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxx_xxxxx__xx_x_x_x___(wrapperView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxxxx__x_x_xx_xx_, clipboard);

            // The value read from the application is loaded into arr. arr then serves three uses:
            // the account-name lookup, loading Settings, and the replacement text written on
            // settingsLine.
            var overrideValue = application._xxxx_x_x__xx_x____x_x__._x__xxxx____x_x_xxx___x_(application._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx).____xxx___x_______x_xxx();
            var arr = new ____x_x___xx_x__xxxx__xx();
            overrideValue._________x_____xxxx___(arr, true);

            // Read with two decoded keys. ResetSettings later writes AccountName back under
            // entries built from other decoded constants.
            AccountName = arr.__x_xxx_xx_xx__xxx_x(Decode("mAEBP", "Þ¿Ù\u00A0¤)"), Decode("ïüöÔÅÁ\u009BÊ\u00AD¯¦±\u0093", "\u008Cº&\u001Ff~OÌVs\u0089vS"));

            Settings._______xxxx__x_xx_x_x_x_(arr);
            // Settings is loaded before this second FillSchemeList, so stored schemes are matched
            // against the loaded colours. UpdateCurrentScheme first gives CurrentScheme its
            // effective colours, which the inserted current-settings row carries.
            UpdateCurrentScheme(Settings);
            FillSchemeList();

            // Both outcomes of FillSchemeList leave a row carrying CurrentScheme's name in the
            // list: either a matching stored scheme or CurrentScheme itself. SelectCurrentScheme
            // therefore has selected that row before it is read here.
            var sel = ((_xx_x____x_x_xxx_x_xxx_x)schemeList.SelectedItem);
            SelectedScheme.__x__x__xx_x_xxxxxxx__(sel);

            int startIndex;
            int count;
            // The parser returns the start column and length of the settings entry within
            // settingsLine. Both positions below lie on that line, so the replaced range never
            // spans lines.
            __xx__xx_xxxxx_x_x_x_x__.___xx__x_xxxxx____x_xxx(wrapperView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x.__x_x__xx_xxxxxxx__xxx(settingsLine), out startIndex, out count);

            var selStart = new _xxx_________x_x____xxx_(settingsLine, startIndex);
            var selEnd = new _xxx_________x_x____xxx_(settingsLine, startIndex + count);
            // When this Settings flag is set, the editor keeps the text from BuildSelectionText.
            // Otherwise the entry is replaced by arr's text, and the duplicate result is not used.
            if(!Settings._xxxx_xxxx___x__x__x_xx_)
            {
                bool isDup;
                wrapperView._xxx_xx__x___x_x_x____x.______xxxxxxxxxxx___x_x_(arr.ToString(), selStart, selEnd, out isDup, true);
            }

            // Runs last, after Settings is loaded. Each swatch then shows the loaded colour, or is
            // flagged when its slot is null.
            UpdateSwatches();
        }

        /// <summary>
        /// A new menu is built on every click. Only on Windows are the button flag and menuOpen
        /// tracked, and the Closed handler clears both. On other platforms menuOpen stays false, so
        /// the overridden property keeps returning true.
        /// </summary>
        private void OnMenuButtonClicked(object sender, EventArgs e)
        {
            menu = MainMenu._x____xxx____xx_x__x__x_(menuButton);
            if(____x__xxxxxxx__xxxx_.IsWindows)
            {
                menuButton.__x___xx_xxxxxx_xx_xxx = true;
                menuOpen = true;
                menu.Closed += (closedSender, closedArgs) =>
                {
                    menuButton.__x___xx_xxxxxx_xx_xxx = false;
                    menuOpen = false;
                };
            }
        }

        /// <summary>
        /// Every request from the wrapper is answered by setting the flag on its arguments to true,
        /// whatever the request holds.
        /// </summary>
        private void OnWrapperRequest(object sender, ____xxxxxx_xx_x_____x__x args)
        {
            args._xxx__xxxx_xxx_xxx__x_xx = true;
        }

        /// <summary>
        /// Each value selects one label, one swatch field, one Settings colour and one
        /// SelectedScheme colour through parallel switch statements. Adding a slot means extending
        /// every one of those switches, plus UpdateSwatches, ApplyScheme and UpdateCurrentScheme.
        /// </summary>
        private enum ColorSlot
        {
            First = 0,
            Second = 1,
            Third = 2,
            Fourth = 3,
            Fifth = 4,
            Sixth = 5,
            Seventh = 6,
            Eighth = 7,
            Ninth = 8,
            Tenth = 9,
        }

        /// <summary>
        /// Builds one row: a label followed by a swatch that starts at SKColor.Empty, packed into
        /// container as its own horizontal box.
        /// </summary>
        private void AddColorRow(SelectAccountView.ColorSlot slot, VBox container)
        {
            var hbox = new HBox();

            string lbl = null;
            switch(slot)
            {
                case SelectAccountView.ColorSlot.First:
                    lbl = __xx__x___x__x__x_x____x.GetText(Decode("¼ifbz{\r~PZS#\u0019<>\u000F\u000C^1\u0011÷éôèÎÝÁÒþ«§½«", "ãXæÕÛ\u008F%ìOÆpõ\u0093"), 0, false);
                    break;
                case SelectAccountView.ColorSlot.Second:
                    lbl = __xx__x___x__x__x_x____x.GetText(Decode("®\u0098\u0099lhi;HBH]]k.(9>L+\u0011\u0014\u0015âþüïÏÌìÙÑ«¹", "âîézéìäé"), 0, false);
                    break;
                case SelectAccountView.ColorSlot.Third:
                    lbl = __xx__x___x__x__x_x____x.GetText(Decode("", "¢#ìÓlQÄ\u0092"), 0, false);
                    break;
                case SelectAccountView.ColorSlot.Fourth:
                    lbl = __xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false);
                    break;
                case SelectAccountView.ColorSlot.Fifth:
                    lbl = __xx__x___x__x__x_x____x.GetText(Decode("ÒôÅÇÝÞî\u0093¯·°\u0086¾\u0099\u009Dmb SuQYEjP1\u000B;)\u0007\u000E\u0002\u0018\u000BëèÐõÍÇÝ", "SØÈ¡f.¯Ç\u0096"), 0, false);
                    break;
                case SelectAccountView.ColorSlot.Sixth:
                    lbl = __xx__x___x__x__x_x____x.GetText(Decode("NxysIJ\u001Ao#+<2\n\r\t\u001E\u001F¯ÎæäîÐùÝÎ\u0082¦\u00AD¾»\u0091\u0085\u0084\u0096dDaysQ", "æãì."), 0, false);
                    break;
                case SelectAccountView.ColorSlot.Seventh:
                    lbl = __xx__x___x__x__x_x____x.GetText(Decode("", "y×»\u001EªóÞJõpÑpí"), 0, false);
                    break;
                case SelectAccountView.ColorSlot.Eighth:
                    lbl = __xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false);
                    break;
                case SelectAccountView.ColorSlot.Ninth:
                    lbl = __xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false);
                    break;
                case SelectAccountView.ColorSlot.Tenth:
                    lbl = __xx__x___x__x__x_x____x.GetText(Decode("\u0090²\u0083\u0085\u009F\u0090ÐRlvwG}XRS b\u00153\u0013\u001B\u001B5\u0012èþÿ÷ìÎÀÐÿ¬¦¾ª", "\u0099`íìÀ¿"), 0, false);
                    break;
            }
            // Every row label gets the same 150 width request, which lines the swatches up in one
            // column.
            var lbl1 = new ______x_x_xxx______x__x(lbl) { WidthRequest = 150 };
            hbox.PackStart(lbl1);

            var backing = CreateSwatch(SKColor.Empty);
            hbox.PackStart(backing);
            container.PackStart(hbox);

            // On every platform the whole row reacts to a button release. On macOS the swatch and
            // the label also get their own handlers. Each handler first disposes any open popup,
            // so if more than one fires for a click, only the last popup stays referenced.
            hbox.ButtonReleased += CreateColorHandler(backing, slot);
            if(____x__xxxxxxx__xxxx_.IsMac)
            {
                backing.ButtonReleased += CreateColorHandler(backing, slot);
                lbl1.ButtonReleased += CreateColorHandler(backing, slot);
            }

            // The popup handler receives the swatch directly. These fields are read by
            // UpdateSwatches.
            switch (slot)
            {
                case SelectAccountView.ColorSlot.First:
                    firstSwatch = backing;
                    break;
                case SelectAccountView.ColorSlot.Second:
                    secondSwatch = backing;
                    break;
                case SelectAccountView.ColorSlot.Third:
                    thirdSwatch = backing;
                    break;
                case SelectAccountView.ColorSlot.Fourth:
                    fourthSwatch = backing;
                    break;
                case SelectAccountView.ColorSlot.Fifth:
                    fifthSwatch = backing;
                    break;
                case SelectAccountView.ColorSlot.Sixth:
                    sixthSwatch = backing;
                    break;
                case SelectAccountView.ColorSlot.Seventh:
                    seventhSwatch = backing;
                    break;
                case SelectAccountView.ColorSlot.Eighth:
                    eighthSwatch = backing;
                    break;
                case SelectAccountView.ColorSlot.Ninth:
                    ninthSwatch = backing;
                    break;
                case SelectAccountView.ColorSlot.Tenth:
                    tenthSwatch = backing;
                    break;
            }
        }

        /// <summary>
        /// For each slot, a colour in Settings is shown with its alpha forced to 255, and the
        /// swatch flag is cleared. A null slot only sets the flag and leaves the previous colour in
        /// place. For example, a stored colour with alpha 64 appears fully opaque here.
        /// </summary>
        private void UpdateSwatches()
        {
            if(Settings._x______xxx__xx_x___xx_ != null)
            {
                firstSwatch.___xx_xxxx_____x__xx__ = false;
                firstSwatch._xxx_x_xx___xx__xx___x_x = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Settings._x______xxx__xx_x___xx_.Value.WithAlpha(255));
            }
            else
            {
                firstSwatch.___xx_xxxx_____x__xx__ = true;
            }

            if(Settings._x_x_x_x_xx_xx_xxx__xx != null)
            {
                secondSwatch.___xx_xxxx_____x__xx__ = false;
                secondSwatch._xxx_x_xx___xx__xx___x_x = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Settings._x_x_x_x_xx_xx_xxx__xx.Value.WithAlpha(255));
            }
            else
            {
                secondSwatch.___xx_xxxx_____x__xx__ = true;
            }

            if(Settings._xxxx_xx___xx_x_xx____x_ != null)
            {
                thirdSwatch.___xx_xxxx_____x__xx__ = false;
                thirdSwatch._xxx_x_xx___xx__xx___x_x = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Settings._xxxx_xx___xx_x_xx____x_.Value.WithAlpha(255));
            }
            else
            {
                thirdSwatch.___xx_xxxx_____x__xx__ = true;
            }

            if(Settings.___xxx_xxxxx__xxxxx__x != null)
            {
                fourthSwatch.___xx_xxxx_____x__xx__ = false;
                fourthSwatch._xxx_x_xx___xx__xx___x_x = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Settings.___xxx_xxxxx__xxxxx__x.Value.WithAlpha(255));
            }
            else
            {
                fourthSwatch.___xx_xxxx_____x__xx__ = true;
            }

            if(Settings.__xxxxxx_xx_xx___xxx__x_ != null)
            {
                fifthSwatch.___xx_xxxx_____x__xx__ = false;
                fifthSwatch._xxx_x_xx___xx__xx___x_x = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Settings.__xxxxxx_xx_xx___xxx__x_.Value.WithAlpha(255));
            }
            else
            {
                fifthSwatch.___xx_xxxx_____x__xx__ = true;
            }

            if(Settings.____x__x____x__xx__x__ != null)
            {
                sixthSwatch.___xx_xxxx_____x__xx__ = false;
                sixthSwatch._xxx_x_xx___xx__xx___x_x = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Settings.____x__x____x__xx__x__.Value.WithAlpha(255));
            }
            else
            {
                sixthSwatch.___xx_xxxx_____x__xx__ = true;
            }

            if(Settings.__xxxxx__x_xx_xxxx_ != null)
            {
                seventhSwatch.___xx_xxxx_____x__xx__ = false;
                seventhSwatch._xxx_x_xx___xx__xx___x_x = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Settings.__xxxxx__x_xx_xxxx_.Value.WithAlpha(255));
            }
            else
            {
                seventhSwatch.___xx_xxxx_____x__xx__ = true;
            }

            if(Settings._x_____x_xx__x_x___x_x != null)
            {
                eighthSwatch.___xx_xxxx_____x__xx__ = false;
                eighthSwatch._xxx_x_xx___xx__xx___x_x = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Settings._x_____x_xx__x_x___x_x.Value.WithAlpha(255));
            }
            else
            {
                eighthSwatch.___xx_xxxx_____x__xx__ = true;
            }

            if(Settings._xx__xxxxxx_x_____x_xxx != null)
            {
                ninthSwatch.___xx_xxxx_____x__xx__ = false;
                ninthSwatch._xxx_x_xx___xx__xx___x_x = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Settings._xx__xxxxxx_x_____x_xxx.Value.WithAlpha(255));
            }
            else
            {
                ninthSwatch.___xx_xxxx_____x__xx__ = true;
            }

            if(Settings.___xx____x____xxx_xxx_ != null)
            {
                tenthSwatch.___xx_xxxx_____x__xx__ = false;
                tenthSwatch._xxx_x_xx___xx__xx___x_x = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(Settings.___xx____x____xxx_xxx_.Value.WithAlpha(255));
            }
            else
            {
                tenthSwatch.___xx_xxxx_____x__xx__ = true;
            }
        }

        /// <summary>
        /// Converts the colour with the helper and fixes the swatch at 12 wide by 14 tall. The 6, 6
        /// and 8 constructor arguments are passed as they stand.
        /// </summary>
        private _x_x_____x_x__xxx__x_x__ CreateSwatch(SKColor color)
        {
            return new _x_x_____x_x__xxx__x_x__(TitleBarLayoutHelper.___x_____xx_xx_x__x_x(color), 6, 6, 8)
            {
                HeightRequest = 14,
                WidthRequest = 12
            };
        }

        /// <summary>
        /// Returns a new closure on each call, capturing swatch and slot. Every attached event
        /// therefore has its own closure, and each invocation opens a new popup.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateColorHandler(_x_x_____x_x__xxx__x_x__ swatch, SelectAccountView.ColorSlot slot)
        {
            return (sender, args) =>
            {
                colorPopup?.Dispose();
                // The starting colour comes from SelectedScheme, not from Settings or the swatch,
                // and ToPickerColor forces its alpha to 255.
                _xx__xxx__x_x______x_ shownColor = default(_xx__xxx__x_x______x_);
                switch (slot)
                {
                    case SelectAccountView.ColorSlot.First:
                        shownColor = ToPickerColor(SelectedScheme._x__x__xxxx_x_x__xx_x__x);
                        break;
                    case SelectAccountView.ColorSlot.Second:
                        shownColor = ToPickerColor(SelectedScheme._x_xx__xx_xxxx_____x_x);
                        break;
                    case SelectAccountView.ColorSlot.Third:
                        shownColor = ToPickerColor(SelectedScheme.__x_x__x_x_x_x__x__x_x__);
                        break;
                    case SelectAccountView.ColorSlot.Fourth:
                        shownColor = ToPickerColor(SelectedScheme._xx__x___xx_xx_x_____x__);
                        break;
                    case SelectAccountView.ColorSlot.Fifth:
                        shownColor = ToPickerColor(SelectedScheme._xxx_x___xxx__x___x___x);
                        break;
                    case SelectAccountView.ColorSlot.Sixth:
                        shownColor = ToPickerColor(SelectedScheme._x_x_xx_xxxx__x____xx_xx);
                        break;
                    case SelectAccountView.ColorSlot.Seventh:
                        shownColor = ToPickerColor(SelectedScheme.___xx___xxxx__xxx___xx_x);
                        break;
                    case SelectAccountView.ColorSlot.Eighth:
                        shownColor = ToPickerColor(SelectedScheme.__x__x_x_x_x_xxxxxx_x__x);
                        break;
                    case SelectAccountView.ColorSlot.Ninth:
                        shownColor = ToPickerColor(SelectedScheme._x_x__x__xxxx_xx__x___);
                        break;
                    case SelectAccountView.ColorSlot.Tenth:
                        shownColor = ToPickerColor(SelectedScheme.__x_____xx_x_x_x_xx_x_xx);
                        break;
                }

                // The popup is anchored to swatch with offsets 0 and -8. It receives both the
                // swatch's current colour, converted by the helper, and shownColor.
                colorPopup = new _xxxxx_x___x_x_x__x__x(swatch, _xx_x_x______x____xx__.___x_xxx_xx_x_xx__xxxxx_(swatch._xxx_x_xx___xx__xx___x_x), shownColor, true, 0, -8);

                // When the popup raises this callback, the view is marked non-default, and the
                // swatch takes the popup's colour before the slot in Settings is updated.
                colorPopup._xx___xx____x___x____x += () =>
                {
                    _ = colorPopup.__x__x__x_xx__xx__x_x;
                    IsDefault = false;

                    swatch.___xx_xxxx_____x__xx__ = false;
                    swatch._xxx_x_xx___xx__xx___x_x = _xx_x_x______x____xx__._xxxxx_x___x_x_____xxx__(colorPopup.__x__x__x_xx__xx__x_x);

                    // If the returned colour equals shownColor, the slot takes SelectedScheme's
                    // original SKColor rather than the round-tripped swatch value. An unchanged
                    // pick therefore keeps the scheme colour exactly, including the alpha that
                    // ToPickerColor replaced. Any other pick is converted back from the swatch
                    // colour.
                    switch (slot)
                    {
                        case SelectAccountView.ColorSlot.First:
                            if(colorPopup.__x__x__x_xx__xx__x_x == shownColor)
                            {
                                Settings._x______xxx__xx_x___xx_ = SelectedScheme._x__x__xxxx_x_x__xx_x__x;
                            }
                            else
                            {
                                Settings._x______xxx__xx_x___xx_ = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(swatch._xxx_x_xx___xx__xx___x_x);
                            }
                            break;
                        case SelectAccountView.ColorSlot.Second:
                            if(colorPopup.__x__x__x_xx__xx__x_x == shownColor)
                            {
                                Settings._x_x_x_x_xx_xx_xxx__xx = SelectedScheme._x_xx__xx_xxxx_____x_x;
                            }
                            else
                            {
                                Settings._x_x_x_x_xx_xx_xxx__xx = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(swatch._xxx_x_xx___xx__xx___x_x);
                            }
                            break;
                        case SelectAccountView.ColorSlot.Third:
                            if(colorPopup.__x__x__x_xx__xx__x_x == shownColor)
                            {
                                Settings._xxxx_xx___xx_x_xx____x_ = SelectedScheme.__x_x__x_x_x_x__x__x_x__;
                            }
                            else
                            {
                                Settings._xxxx_xx___xx_x_xx____x_ = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(swatch._xxx_x_xx___xx__xx___x_x);
                            }
                            break;
                        case SelectAccountView.ColorSlot.Fourth:
                            if(colorPopup.__x__x__x_xx__xx__x_x == shownColor)
                            {
                                Settings.___xxx_xxxxx__xxxxx__x = SelectedScheme._xx__x___xx_xx_x_____x__;
                            }
                            else
                            {
                                Settings.___xxx_xxxxx__xxxxx__x = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(swatch._xxx_x_xx___xx__xx___x_x);
                            }
                            break;
                        case SelectAccountView.ColorSlot.Fifth:
                            if(colorPopup.__x__x__x_xx__xx__x_x == shownColor)
                            {
                                Settings.__xxxxxx_xx_xx___xxx__x_ = SelectedScheme._xxx_x___xxx__x___x___x;
                            }
                            else
                            {
                                Settings.__xxxxxx_xx_xx___xxx__x_ = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(swatch._xxx_x_xx___xx__xx___x_x);
                            }
                            break;
                        case SelectAccountView.ColorSlot.Sixth:
                            if(colorPopup.__x__x__x_xx__xx__x_x == shownColor)
                            {
                                Settings.____x__x____x__xx__x__ = SelectedScheme._x_x_xx_xxxx__x____xx_xx;
                            }
                            else
                            {
                                Settings.____x__x____x__xx__x__ = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(swatch._xxx_x_xx___xx__xx___x_x);
                            }
                            break;
                        case SelectAccountView.ColorSlot.Seventh:
                            if(colorPopup.__x__x__x_xx__xx__x_x == shownColor)
                            {
                                Settings.__xxxxx__x_xx_xxxx_ = SelectedScheme.___xx___xxxx__xxx___xx_x;
                            }
                            else
                            {
                                Settings.__xxxxx__x_xx_xxxx_ = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(swatch._xxx_x_xx___xx__xx___x_x);
                            }
                            break;
                        case SelectAccountView.ColorSlot.Eighth:
                            if(colorPopup.__x__x__x_xx__xx__x_x == shownColor)
                            {
                                Settings._x_____x_xx__x_x___x_x = SelectedScheme.__x__x_x_x_x_xxxxxx_x__x;
                            }
                            else
                            {
                                Settings._x_____x_xx__x_x___x_x = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(swatch._xxx_x_xx___xx__xx___x_x);
                            }
                            break;
                        case SelectAccountView.ColorSlot.Ninth:
                            if(colorPopup.__x__x__x_xx__xx__x_x == shownColor)
                            {
                                Settings._xx__xxxxxx_x_____x_xxx = SelectedScheme._x_x__x__xxxx_xx__x___;
                            }
                            else
                            {
                                Settings._xx__xxxxxx_x_____x_xxx = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(swatch._xxx_x_xx___xx__xx___x_x);
                            }
                            break;
                        case SelectAccountView.ColorSlot.Tenth:
                            if(colorPopup.__x__x__x_xx__xx__x_x == shownColor)
                            {
                                Settings.___xx____x____xxx_xxx_ = SelectedScheme.__x_____xx_x_x_x_xx_x_xx;
                            }
                            else
                            {
                                Settings.___xx____x____xxx_xxx_ = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(swatch._xxx_x_xx___xx__xx___x_x);
                            }
                            break;
                    }
                    // WriteSettings rewrites the editor line and recomputes CurrentScheme's
                    // colours. FillSchemeList then re-matches stored schemes against the changed
                    // Settings, so the selected row can move to the current-settings row.
                    WriteSettings();
                    FillSchemeList();
                };

                // The cast holds because AddColorRow packs each swatch directly into its row box.
                // The original background is captured before highlighting and restored on
                // disposal, which also happens when the next click disposes this popup.
                var hbox = (HBox)swatch.Parent;
                var origColor = hbox.BackgroundColor;
                hbox.BackgroundColor = GuiColors._x_xxxx__x____xxx__x_x;
                colorPopup.Disposed += (disposedSender, disposedArgs) =>
                {
                    hbox.BackgroundColor = origColor;
                };
                colorPopup.Show();
            };
        }

        /// <summary>
        /// Header rows are added with a null item, so selecting one yields null and changes
        /// nothing.
        /// </summary>
        private void OnSchemeSelectionChanged(object sender, EventArgs e)
        {
            var scheme = (_xx_x____x_x_xxx_x_xxx_x)schemeList.SelectedItem;
            if(scheme != null)
            {
                // SelectedScheme is updated only for schemes whose name differs from the decoded
                // constant. ApplyScheme runs for every non-null row, including the inserted
                // CurrentScheme row.
                if(scheme.__xxxxx_xxx__x_xx___xx__ != Decode("", ""))
                {
                    SelectedScheme.__x__x__xx_x_xxxxxxx__(scheme);
                }
                ApplyScheme(scheme);
            }
        }

        public void OnWrapperClick(float x, float y, _xxx_________x_x____xxx_ position)
        {
        }

        /// <summary>
        /// Rebuilds the list from scratch: one header row per source, each followed by the stored
        /// schemes whose source field equals it, listed under a prefixed name. If any stored scheme
        /// matches Settings, CurrentScheme takes its name. Otherwise CurrentScheme is inserted at
        /// row 0 under a translated label. In both cases SelectCurrentScheme then selects by name.
        /// </summary>
        private void FillSchemeList()
        {
            schemeList.Items.Clear();

            var showingCurrentData = true;

            // Every name is looked up once per source. With two stored names, the loops below
            // perform six lookups. A scheme whose source equals none of the three entries is never
            // listed.
            var names = schemeStore.__x_x_x_x__xxxx__x_x__x();

            var sources = new string[] {
                Decode("ãßÚ¬¿", ""),
                Decode("ìüæñãé", "æxæãì."),
                Decode("kAU", "")
            };

            foreach(var src in sources)
            {
                // Header text is looked up using a decoded prefix joined to the source string.
                var srcDesc = __xx__x___x__x__x_x____x.GetText(Decode("", "²\u000E=Ù©ÈM") + src, 0, false);
                schemeList.Items.Add(null, srcDesc);

                foreach(var n in names)
                {
                    var sel = schemeStore._xxx_x_xx_x_x____xxx_x_(n);
                    if(sel._xx_xxx__x_xxx__xxxxx__x == src)
                    {
                        schemeList.Items.Add(sel, Decode("³º\u0081\u0088", "\u0088\u000C\u001Dá½") + n);

                        // When several stored schemes match, the last one examined supplies
                        // CurrentScheme's name.
                        if(sel.__x_xxx___xxx_xx_xxx__x(Settings))
                        {
                            showingCurrentData = false;
                            CurrentScheme.__xxxxx_xxx__x_xx___xx__ = sel.__xxxxx_xxx__x_xx___xx__;
                        }
                    }
                }
            }

            if(showingCurrentData)
            {
                CurrentScheme.__xxxxx_xxx__x_xx___xx__ = __xx__x___x__x__x_x____x.GetText(Decode("¿jk}wx\u0008yUY.,\u0004?;\u0008\t]9ôûûùð", "H¨é!ÏñR"), 0, false);
                // Inserted at index 0, above the first header, so the unmatched current settings
                // appear first.
                schemeList.Items.Insert(0, CurrentScheme, CurrentScheme.__xxxxx_xxx__x_xx___xx__);
            }

            SelectCurrentScheme();
        }

        /// <summary>
        /// Walks the items in order and selects the first whose name equals CurrentScheme's, then
        /// scrolls to it. Header rows fail the type test and are skipped. When nothing matches, the
        /// selection is left as it was.
        /// </summary>
        private void SelectCurrentScheme()
        {
            var objEnum = schemeList.Items.GetEnumerator();
            while(objEnum.MoveNext())
            {
                var xs = objEnum.Current as _xx_x____x_x_xxx_x_xxx_x;
                if(xs != null && xs.__xxxxx_xxx__x_xx___xx__ == CurrentScheme.__xxxxx_xxx__x_xx___xx__)
                {
                    schemeList.SelectedItem = xs;
                    schemeList.ScrollToRow(schemeList.SelectedRow);
                    return;
                }
            }
        }

        /// <summary>
        /// Copies all ten colours from scheme into Settings and replaces CurrentScheme with the
        /// result of a method on scheme, then refreshes swatches and writes. WriteSettings
        /// re-derives CurrentScheme's colours from Settings and the theme, while the name taken
        /// from scheme is kept.
        /// </summary>
        private void ApplyScheme(_xx_x____x_x_xxx_x_xxx_x scheme)
        {
            Settings._x______xxx__xx_x___xx_ = scheme._x__x__xxxx_x_x__xx_x__x;
            Settings._x_x_x_x_xx_xx_xxx__xx = scheme._x_xx__xx_xxxx_____x_x;
            Settings._xxxx_xx___xx_x_xx____x_ = scheme.__x_x__x_x_x_x__x__x_x__;
            Settings.___xxx_xxxxx__xxxxx__x = scheme._xx__x___xx_xx_x_____x__;
            Settings.____x__x____x__xx__x__ = scheme._x_x_xx_xxxx__x____xx_xx;
            Settings.__xxxxxx_xx_xx___xxx__x_ = scheme._xxx_x___xxx__x___x___x;
            Settings.__xxxxx__x_xx_xxxx_ = scheme.___xx___xxxx__xxx___xx_x;
            Settings._xx__xxxxxx_x_____x_xxx = scheme._x_x__x__xxxx_xx__x___;
            Settings._x_____x_xx__x_x___x_x = scheme.__x__x_x_x_x_xxxxxx_x__x;
            Settings.___xx____x____xxx_xxx_ = scheme.__x_____xx_x_x_x_xx_x_xx;
            CurrentScheme = scheme._x___x_x_x_x__x_x_x____();
            UpdateSwatches();
            WriteSettings();
        }

        /// <summary>
        /// The source alpha is dropped. For example, red 10, green 20, blue 30 with alpha 128
        /// becomes alpha 255 with the same 10, 20 and 30.
        /// </summary>
        private static _xx__xxx__x_x______x_ ToPickerColor(SKColor color)
        {
            return _xx__xxx__x_x______x_.__xx_xx_xxxx_____xxx_x(255, color.Red, color.Green, color.Blue);
        }

        /// <summary>
        /// Finds the existing entry on settingsLine and replaces it with the serialised Settings.
        /// When the parser returns null, the text is inserted as an empty range at the line's end;
        /// for a 30-character line that is column 30. CurrentScheme is then re-derived, and the
        /// editor receives a final call.
        /// </summary>
        private void WriteSettings()
        {
            int startIndex;
            int count;
            var existing = __xx__xx_xxxxx_x_x_x_x__.___xx__x_xxxxx____x_xxx(wrapperView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x.__x_x__xx_xxxxxxx__xxx(settingsLine), out startIndex, out count);

            var selStart = new _xxx_________x_x____xxx_(settingsLine, startIndex);
            var selEnd = new _xxx_________x_x____xxx_(settingsLine, startIndex + count);

            var selection = new ____x_x___xx_x__xxxx__xx();
            Settings._________x_____xxxx___(selection, true);

            bool isDup;
            if(existing != null)
            {
                wrapperView._xxx_xx__x___x_x_x____x.______xxxxxxxxxxx___x_x_(selection.ToString(), selStart, selEnd, out isDup, true);
            }
            else
            {
                // The line length gives the column just past the last character, so start and end
                // coincide and nothing is overwritten.
                var lineEnd = new _xxx_________x_x____xxx_(settingsLine, wrapperView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x.__x_x__xx_xxxxxxx__xxx(settingsLine).Length);
                wrapperView._xxx_xx__x___x_x_x____x.______xxxxxxxxxxx___x_x_(selection.ToString(), lineEnd, lineEnd, out isDup, true);
            }

            UpdateCurrentScheme(Settings);
            wrapperView._xxx_xx__x___x_x_x____x._x___x_xx_xx____xx_x_x_();
        }

        /// <summary>
        /// Each CurrentScheme colour takes the Settings value when it is non-null, otherwise a
        /// colour from the editor's theme object. Some theme members serve two slots: slots one and
        /// eight share one, two and nine share another, and four and ten share a third.
        /// </summary>
        private void UpdateCurrentScheme(_x__xx_xxx__xxxxxx_x___x settings)
        {
            var theme = wrapperView._xxx_xx__x___x_x_x____x.______xxxxx__xxxxxx__x_;
            CurrentScheme._x__x__xxxx_x_x__xx_x__x = settings._x______xxx__xx_x___xx_ ?? theme.___x____xx_x___xx__x__x;
            CurrentScheme._x_xx__xx_xxxx_____x_x = settings._x_x_x_x_xx_xx_xxx__xx ?? theme._x_x_____xxxxxx_xxxxx;
            CurrentScheme.__x_x__x_x_x_x__x__x_x__ = settings._xxxx_xx___xx_x_xx____x_ ?? theme.__xxxx_x___x_x_xxxxx_xx;
            CurrentScheme._xx__x___xx_xx_x_____x__ = settings.___xxx_xxxxx__xxxxx__x ?? theme.__xxxxx____xx___x_x__x__;
            CurrentScheme._x_x_xx_xxxx__x____xx_xx = settings.____x__x____x__xx__x__ ?? theme._xx__x_xx__x___x_x_x_;
            CurrentScheme._xxx_x___xxx__x___x___x = settings.__xxxxxx_xx_xx___xxx__x_ ?? theme.__x_x_xx_x_x___x___x_xx;
            CurrentScheme.___xx___xxxx__xxx___xx_x = settings.__xxxxx__x_xx_xxxx_ ?? theme._x______xxxx_x_xx_xx__xx;
            CurrentScheme._x_x__x__xxxx_xx__x___ = settings._xx__xxxxxx_x_____x_xxx ?? theme._x_x_____xxxxxx_xxxxx;
            CurrentScheme.__x__x_x_x_x_xxxxxx_x__x = settings._x_____x_xx__x_x___x_x ?? theme.___x____xx_x___xx__x__x;
            CurrentScheme.__x_____xx_x_x_x_xx_x_xx = settings.___xx____x____xxx_xxx_ ?? theme.__xxxxx____xx___x_x__x__;
        }

        /// <summary>
        /// Marks the view as default and replaces Settings with a new instance before refreshing
        /// the swatches. With no entry on settingsLine, the account name is loaded into Settings
        /// only. With an entry, the same kind of value is loaded and also written over the entry's
        /// range, followed by the editor call.
        /// </summary>
        public void ResetSettings()
        {
            IsDefault = true;
            Settings = new _x__xx_xxx__xxxxxx_x___x();

            UpdateSwatches();

            int startIndex;
            int count;
            var existing = __xx__xx_xxxxx_x_x_x_x__.___xx__x_xxxxx____x_xxx(wrapperView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x.__x_x__xx_xxxxxxx__xxx(settingsLine), out startIndex, out count);

            if(existing == null)
            {
                var em1 = new ____x_x___xx_x__xxxx__xx();
                em1._xxx___xx__xxxx___x_x__(
                    Decode("\u0085\u0099bkk", ""),
                    Decode("\u000F\u001C\u0016ôåá»êÍÏÆÑ³", ""),
                    AccountName);
                Settings._______xxxx__x_xx_x_x_x_(em1);
            }
            else
            {
                var newNameStart = new _xxx_________x_x____xxx_(settingsLine, startIndex);
                var newNameEnd = new _xxx_________x_x____xxx_(settingsLine, startIndex + count);

                var em = new ____x_x___xx_x__xxxx__xx();
                // The replaced range is the one the parser reported, so only the entry is
                // overwritten and the rest of settingsLine is kept.
                em._xxx___xx__xxxx___x_x__(Decode("ÓÏ×Ð¦", ""), Decode("", "W~ôù¤"), AccountName);
                Settings._______xxxx__x_xx_x_x_x_(em);

                bool isDup;
                wrapperView._xxx_xx__x___x_x_x____x.______xxxxxxxxxxx___x_x_(em.ToString(), newNameStart, newNameEnd, out isDup, true);
                wrapperView._xxx_xx__x___x_x_x____x._x___x_xx_xx____xx_x_x_();
            }
        }

        /// <summary>
        /// Puts the text of GetSchemeCode, which serialises CurrentScheme, on the clipboard.
        /// </summary>
        public void CopySchemeToClipboard()
        {
            Clipboard.SetText(GetSchemeCode());
        }

        /// <summary>
        /// Returns null when the clipboard holds no text or when parsing throws. A parse failure is
        /// logged with the exception and the clipboard text, and is not shown to the user.
        /// </summary>
        public _xx_x____x_x_xxx_x_xxx_x GetClipboardScheme()
        {
            if(Clipboard.ContainsText())
            {
                var clipboardStr = Clipboard.GetText();
                _xx_x____x_x_xxx_x_xxx_x scheme = null;
                try
                {
                    scheme = _xx_x____x_x_xxx_x_xxx_x._xx__xxx__xxx______xxx__(clipboardStr);
                }
                catch(Exception e)
                {
                    Log.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("³\u0098\u009E\u009Albc5lBXBQQ!m77\u000B\u0019\u0012\u0018\u001F÷è³îÄÐÛ¼", "`²r^\u0008") + string.Format("{0}", e) + Decode("Àüõòì", "") + clipboardStr, Array.Empty<object>()), 658);
                }
                return scheme;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// ApplyScheme runs before FillSchemeList, so the list is matched against the pasted
        /// colours. A null result leaves the view unchanged.
        /// </summary>
        public void PasteScheme()
        {
            var cpath = GetClipboardScheme();
            if(cpath != null)
            {
                ApplyScheme(cpath);
                SelectedScheme.__x__x__xx_x_xxxxxxx__(cpath);
                FillSchemeList();
            }
        }

        public string GetSchemeCode()
        {
            return CurrentScheme._xx_____xx_xx___x_xxx_x();
        }

        /// <summary>
        /// A parse failure shows a message, logs the exception with the code, and leaves scheme
        /// null, so nothing else changes. On success, the code is parsed a second time for
        /// CurrentScheme before SelectedScheme and Settings are taken from the first result.
        /// </summary>
        public void ImportScheme(string code)
        {
            _xx_x____x_x_xxx_x_xxx_x scheme = null;
            try
            {
                scheme = _xx_x____x_x_xxx_x_xxx_x._xx__xxx__xxx______xxx__(code);
            }
            catch(Exception e)
            {
                alerts.ShowMessage(__xx__x___x__x__x_x____x.GetText(Decode(" \u0002\u0013\u0015ïà\u00A0ÁýÁÆÔì×£\u00A0±õ«\u0084\u0080\u0098\u008Cr]uiQL`EQ' 67", "*Ø)8Ë\u00AD¾wn"), 0, false), __xx__x___x__x__x_x____x.GetText(Decode("¿jk}wx\u0008yUY.,\u0004?;\u0008\t]3ìøàäéôÊÀÊ¥\u0097¼º¾\u008F\u008F\u009C", "\u0082ßQH"), 1, false));
                Log.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("", "") + string.Format("{0}", e) + Decode("ô+ 9\u0011", "¹Ú\u000F[_\u0014ØÝ") + code, Array.Empty<object>()), 686);
            }
            if(scheme != null)
            {
                CurrentScheme = _xx_x____x_x_xxx_x_xxx_x._xx__xxx__xxx______xxx__(code);
                SelectedScheme.__x__x__xx_x_xxxxxxx__(scheme);
                ApplyScheme(scheme);
                FillSchemeList();
            }
        }

        private string BuildSelectionText()
        {
            var str = new StringBuilder();

            var cb = application._xxxx_x_x__xx_x____x_x__._x__xxxx____x_x_xxx___x_(application._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);

            var activeSelStart = cb._x_x__x____xxxx___xxx__x;
            var activeSelEnd = cb.___x__x__x_x_xx______xx_;

            var activeProfileSelStart = application._xxxx_x_x__xx_x____x_x__._x___x____x_xx__xx_xxx_x.__x_x__xx_xxxxxxx__xxx(activeSelStart);

            string selName;
            // When the parser does not report MatchProfileAsName, only the part from the first '|'
            // onward is kept, including the '|' itself. For "ab|cd" the index is 2 and the kept
            // text is "|cd".
            if(__xx__xx_xxxxx_x_x_x_x__._x__x___xx___xx__x_xx___(activeProfileSelStart, out selName) != _xxx_____x_xxxxx___xxx_x.MatchProfileAsName)
            {
                int eqIndex = activeProfileSelStart.IndexOf('|');
                var nameStr = activeProfileSelStart.Substring(eqIndex, activeProfileSelStart.Length - eqIndex);

                str.Append(__xx__xx_xxxxx_x_x_x_x__._x_x__xxxx___x_x___x___x);
                str.Append(nameStr + Decode("Þ", ")ýeH+©L;"));
            }
            else
            {
                str.Append(__xx__xx_xxxxx_x_x_x_x__._x_x__xxxx___x_x___x___x);
                str.Append(activeProfileSelStart + Decode("Ê", "XÇ)wÁ&"));
            }
            // The loop starts one past the header line and includes activeSelEnd, so a range with
            // equal start and end adds no further lines.
            for(var i = activeSelStart + 1; i <= activeSelEnd; i++)
            {
                str.Append(application._xxxx_x_x__xx_x____x_x__._x___x____x_xx__xx_xxx_x.__x_x__xx_xxxxxxx__xxx(i));
                str.Append(Decode(" ", "C\u00AD.\u000BÃà\u0094\u001D"));
            }
            return str.ToString();
        }

        /// <summary>
        /// Returns false only while a menu opened on Windows is showing.
        /// </summary>
        public override bool __xxxxxxx_x_xxxxxx__ { get => !menuOpen; }
    }
}
