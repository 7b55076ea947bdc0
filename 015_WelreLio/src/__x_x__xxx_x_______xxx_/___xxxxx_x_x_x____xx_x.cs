/*
 * Builds a window that edits ten colour values of a style and shows the result on sample text in
 * an embedded editor widget. Three style objects work together: a set of nullable per-slot
 * overrides, a baseline style that each colour picker compares against, and a working style whose
 * colours ApplyOverrides fills from the overrides or from the editor's defaults. Choosing a list
 * entry, pasting or importing goes through LoadStyle, which copies a style's colours into the
 * overrides; UpdateSwatches and ApplyStyleToSample then push them to the swatches and into the
 * sample paragraph. A colour picked in a swatch's picker changes one override, re-applies the
 * sample and refills the list, and FillStyleList marks which catalogued style matches the
 * overrides. BuildLayout runs from the constructor and must finish first, as most other methods
 * read the wrapper view, list and swatches it creates.
 */
using System;
using System.Text;
using Ixlerio;
using Ixlerio._x_xx_x____x_x_x_xx__xx;
using Ixlerio._xxxxx_____x_x_x_xx_____;
using WelreLio.__x_x__x__x___xx__x_x_.__x_xx___x__xx__x__._xx________x__xx_x__;
using WelreLio.__x_x__x__x___xx__x_x_.__x_xx___x__xx__x__.___xxxxxx_x__xxxx_x_;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x__x__xx_x_x___xxx;
using WelreLio._x_x_xxx_x___x__x__x_x_;
using WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___;
using WelreLio._xx___x__x__.___xx__xx_x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	/// <summary>
	/// Derives from a window base whose Title, Content, header method and boolean property are used
	/// here; that property is overridden below to follow the popup menu state.
	/// </summary>
	public class ___xxxxx_x_x_x____xx_x : _xxx_x_xx_x_xx_x___x_x
    {
		/// <summary>
		/// Assigned through the out parameter of the widget factory in BuildLayout, so it is null
		/// until that call returns.
		/// </summary>
		private IIxlerioWrapperView wrapperView;
		private Widget previewWidget;
		private ListBox styleList;

		/// <summary>
		/// Holds the result of calling a method on the constructor argument, not the argument
		/// itself, and is handed to the organizer in BuildLayout.
		/// </summary>
		public _x_xx_____xxx___x__xx_x_ _x_x_____xx_x_x___xx__x_ { get; private set; }

		/// <summary>
		/// Working style: ApplyOverrides rewrites its ten colours, FillStyleList rewrites its name,
		/// and its serialised form is what the copy method puts on the clipboard.
		/// </summary>
		public __xx___xx__xx___x__x_ _____xx_x_x_xx_xx__x____ { get; private set; }
		/// <summary>
		/// Baseline style, refreshed from the selected, pasted or imported style; each picker
		/// handler compares the picked colour with this style's colour for the same slot.
		/// </summary>
		public __xx___xx__xx___x__x_ __x____x__xx_xxx____ { get; private set; }

		/// <summary>
		/// Overrides, one nullable SKColor per slot; a null slot makes ApplyOverrides fall back to
		/// the editor default and makes UpdateSwatches set the swatch flag instead of a colour.
		/// </summary>
		public _x_xx_x____x_xxxxxx__xxx __x__xx_x_x_xx_x__xxx_x { get; private set; }

		/// <summary>
		/// Set to true by the reset method and back to false as soon as a picker reports a colour.
		/// </summary>
		public bool ____xxx__x_xxx_xxxx___x { get; private set; }

		/// <summary>
		/// Captured in BuildLayout from the style built from the defaults, then reused by the reset
		/// method as the value of the entry it writes.
		/// </summary>
		public string __x_xxxxxx__xxx_xxx_x_x { get; private set; }

		#region Form Fields

		/// <summary>
		/// The ten swatch fields are filled by AddColorRow, one per slot; UpdateSwatches
		/// dereferences all ten, so every row must be added before it runs.
		/// </summary>
		private _xxx__xxxxxx__x_xx__x_xx slot1Swatch;
		private _xxx__xxxxxx__x_xx__x_xx slot2Swatch;
		private _xxx__xxxxxx__x_xx__x_xx slot3Swatch;
		private _xxx__xxxxxx__x_xx__x_xx slot4Swatch;
		private _xxx__xxxxxx__x_xx__x_xx slot5Swatch;
		private _xxx__xxxxxx__x_xx__x_xx slot6Swatch;
		private _xxx__xxxxxx__x_xx__x_xx slot7Swatch;
		private _xxx__xxxxxx__x_xx__x_xx slot8Swatch;
		private _xxx__xxxxxx__x_xx__x_xx slot9Swatch;
		private _xxx__xxxxxx__x_xx__x_xx slot10Swatch;
		private __x_x_x_x_xx_xxx__xx__x menuButton;
		/// <summary>
		/// Replaced on each menu-button click.
		/// </summary>
		private Menu popupMenu;
		/// <summary>
		/// Only ever set on Windows; the overridden property at the end returns its negation.
		/// </summary>
		private bool menuOpen;

		#endregion

		/// <summary>
		/// At most one picker is live: the click handler disposes the previous one before creating
		/// another.
		/// </summary>
		private __x_xxxxx_x_xx_x_x___xxx colorPicker;

        private ___x____x_xxxx_x__x_____ host = ___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_.___xxx______x_xx_x_xx_;

        private ____xx__x_______x___xxx_ styleCatalog = new ____xx__x_______x___xxx_();

        /// <summary>
        /// Paragraph of the preview text in which the style span is looked up and written;
        /// BuildLayout, ApplyStyleToSample and the reset method all use this index.
        /// </summary>
        private int sampleParagraphIndex = 1;

        /// <summary>
        /// Used only by the text import method to show a message when parsing fails.
        /// </summary>
        protected readonly WelreLio._x__x__xx_______xxxxx__x.__x_x___xxxxxx_xxxx_xx ___x_xxx__x_________x = _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_;

        /// <summary>
        /// XORs each character with a mask derived from the key, so running the result through
        /// again with the same key restores the input.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            // The four characters are summed as ints and the cast to char keeps the low 16 bits of
            // that sum.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so the mask is (seed + 7*i) % 255, which is
                // in 0..254 and only flips the low eight bits; with a seed of 300, index 0 uses
                // 45, index 1 uses 52 and index 36 uses 552 % 255 = 42.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

		public ___xxxxx_x_x_x____xx_x(_x_xx_____xxx___x__xx_x_ source) {
            // A null argument is replaced by a newly constructed default before its method is
            // called.
            if (source == null) {
                source = new _x_xx_____xxx___x__xx_x_();
            }
			this._x_x_____xx_x_x___xx__x_ = source._xxx_xx_x_x_x_x______x__();
			this._____xx_x_x_xx_xx__x____ = new __xx___xx__xx___x__x_();
			this.__x____x__xx_xxx____ = new __xx___xx__xx___x__x_();
            this.__x__xx_x_x_xx_x__xxx_x = new _x_xx_x____x_xxxxxx__xxx();

			// Layout comes last because it reads the property and the three style objects assigned
			// just above.
			this.BuildLayout();
		}

		/// <summary>
		/// Makes a 24 by 24 button whose tooltip is the translated text for the given key.
		/// </summary>
		private static __x_x_x_x_xx_xxx__xx__x CreateMenuButton(string text, string tooltipKey)
		{
			return new __x_x_x_x_xx_xxx__xx__x(text, null) {
				TooltipText = _x__x__xx_______xxxxx__x.Translator.GetText(tooltipKey, 0, false),
				WidthRequest = 24,
				HeightRequest = 24
			};
		}

		/// <summary>
		/// Builds the two columns, then fills the sample text, seeds overrides from the host
		/// defaults, fills the list, sets the baseline and writes the starting style into the
		/// sample; later steps depend on the earlier ones in this order.
		/// </summary>
		private void BuildLayout() {
			this.previewWidget = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.___xxxx_xx_x_x_xx___x_x(default(Ixlerio.__xxxx_xx_xxx__xx_xxx__), true, out this.wrapperView);
			this.wrapperView.Organizer.__x_xxxx_xxx___x__xx___(this._x_x_____xx_x_x___xx__x_, false);
			this.wrapperView._x_xxxx__xx_xxxxx_xxxxxx += this.___x___xx_x_xx__xx_____x;
			// Every mouse-down in the preview editor has its argument flag set to true.
			this.wrapperView.EditorMouseDown += this.OnWrapperViewEvent;
            this.wrapperView.Organizer.___x_xx_xx_____x__xx_ = 140;

            this.Title = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("CgtpLM\u001Fl^$!1\u000F\n\u000C\u001D\u0012PÑåçöÄ", ""), 0, false);

            // Passes a translated text and a one-element array of translated text to the base
            // class.
            this._______xx__x__x_xx____x_(
                _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("@|dcqK\u0002rJ1$6", "¼P\u0004ðÒê®"), 0, false), 
                new[] {
                    _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("ÍãéÐÄÜ\u0097\u0083¦\u00A0¶¹\u008F", "À\u00ADï1\u0089?J¢x"), 0, false),
                }
            );

            // The window content is a horizontal box: the left column holds the swatches and the
            // list, the right one the preview.
            var hb = new HBox();
            this.Content = hb;
            var leftColumn = new VBox();
            hb.PackStart(leftColumn);
            var tableColorView = new VBox();
            hb.PackStart(tableColorView);

            _x_xx___xxx___xx__xx_x colorsTitle = new _x_xx___xxx___xx__xx_x(_x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "5®Ý/D8\u0095\u0085À"), 0, false));
            colorsTitle.Font = colorsTitle.Font.WithWeight(FontWeight.Bold);
            colorsTitle.MarginTop = 20;
            leftColumn.PackStart(colorsTitle);

            // The order of the AddColorRow calls below is the top-to-bottom order of the rows.
            var swatchBox = new VBox() { MarginLeft = 20, MarginRight = 20 };
            leftColumn.PackStart(swatchBox);
            this.AddColorRow(ColorSlot.Slot1, swatchBox);
            this.AddColorRow(ColorSlot.Slot2, swatchBox);
            this.AddColorRow(ColorSlot.Slot3, swatchBox);
            this.AddColorRow(ColorSlot.Slot4, swatchBox);
            this.AddColorRow(ColorSlot.Slot5, swatchBox);
            this.AddColorRow(ColorSlot.Slot6, swatchBox);
            this.AddColorRow(ColorSlot.Slot7, swatchBox);
            this.AddColorRow(ColorSlot.Slot8, swatchBox);
            this.AddColorRow(ColorSlot.Slot9, swatchBox);
            this.AddColorRow(ColorSlot.Slot10, swatchBox);

            _x_xx___xxx___xx__xx_x stylesTitle = new _x_xx___xxx___xx__xx_x(_x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("ÜöÇÁÛÜì\u009D±µ²\u0080¸\u009B\u009Fol>Gl@NFS-<\u001B>8\t\u000E\u0001", "8\u007FÏ\u0011"), 0, false));
            // Takes its font from colorsTitle, so both titles share the same bold font.
            stylesTitle.Font = colorsTitle.Font.WithWeight(FontWeight.Bold);
            var menuRow = new HBox() { MarginTop = 10 };
            menuRow.PackStart(stylesTitle);
            this.menuButton = CreateMenuButton(DecodeString("3\u0006\u0010>ñëøö±âÈÇÐ¶¦\u00A0ù\u0097\u0088\u008D\u0094\u009Fq'RbjQC]Io\t,\"4\u000B\u0005\\\tîà", ""), DecodeString("", "§l\u0099(2æWÀQ¦3Ì"));
            this.menuButton.__xxx_xxxx_x_x_xx_____x_ = true;
            this.menuButton._x_x___xx_xx__x____x_xx += this.OnMenuButtonClicked;
            menuRow.PackEnd(this.menuButton);
            leftColumn.PackStart(menuRow);

            // Fixed 150 by 180 list; its entries come from FillStyleList.
            this.styleList = new _xxxx_xxx___xxxxxx__xxx_() { WidthRequest = 150, HeightRequest = 180 };
            this.FillStyleList();
            // Subscribed after the first fill, so any selection raised by that fill does not reach
            // OnStyleSelectionChanged; the second fill further down runs with the handler
            // attached.
            this.styleList.SelectionChanged += this.OnStyleSelectionChanged;
            leftColumn.PackStart(this.styleList);

            this.wrapperView.Organizer.__x_xx_____xxx_x_x__x__();
            this.previewWidget.WidthRequest = 800;
            this.previewWidget.HeightRequest = 291;
            // The preview is framed with a one-pixel border and packed to expand and fill the
            // right column.
            FrameBox previewFrame = new FrameBox(this.previewWidget) { BorderWidth = 1, BorderColor = __xxxxxxxxxxx_x___xx._______x_x__x_xxxxxxx___ };
            tableColorView.PackStart(previewFrame, true, true);

            // The sample text has to be in the organizer before the span lookups at the end of
            // this method, which read the paragraph at sampleParagraphIndex.
            string sampleText = this.BuildSampleText();
            this.wrapperView.Organizer.__xxx_x_____xx__xx___x_._xx_xxxx__xxx__xxxx___x_(this.wrapperView.Organizer.__xxx_x_____xx__xx___x_._x_xx___x_x_x___x_xxx_x, sampleText);

            // Uses the same host lookup as BuildSampleText, then turns the result into an override
            // set holding the defaults.
            _x_xx_x____x_xxxxxx__xxx defaults = this.host.__x_xxxx___xxxx_x_xxx._x_x_xx_xxxx_x_xx_xx_x(this.host.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__)._xx_x_xx_x____xx__xxx_();

            _x_xxx_xx_____x____xxx_ newStyle = new _x_xxx_xx_____x____xxx_();
            // Fills newStyle from the defaults; the second argument is true here as in
            // ApplyStyleToSample.
            defaults._x__x____x___xxxxx_x___x(newStyle, true);
            // Reads a string from the filled style by two keys and keeps it for the reset method.
            this.__x_xxxxxx__xxx_xxx_x_x = newStyle.__xx__x__x__xx_x_xx____x(DecodeString("ÌÞ¤¡±", ""), DecodeString("GD^L-)c\"5\u0007\u001E\u0019\u000B", ""));
            // Loads the overrides back from newStyle, so they start out equal to the host
            // defaults.
            this.__x__xx_x_x_xx_x__xxx_x._x____xxxx_xx_xxxxxx_x_x(newStyle);
            // ApplyOverrides must run before the refill, because FillStyleList compares catalogued
            // styles against the overrides and names the working style.
            this.ApplyOverrides(this.__x__xx_x_x_xx_x__xxx_x);
            this.FillStyleList();

            // Reads the entry FillStyleList just selected and makes it the baseline for the
            // pickers.
            __xx___xx__xx___x__x_ selectedStyle = (__xx___xx__xx___x__x_)this.styleList.SelectedItem;
            this.__x____x__xx_xxx____.__x_xxx__xxxxxxxx_x_x_(selectedStyle);

            int start, length;
            // Searches the sample paragraph for an existing style span and returns its start and
            // length.
            Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.__x__xxx___x_xx_x_x_xxxx(this.wrapperView.Organizer.__xxx_x_____xx__xx___x_._xx_____xxx_x_x_x_x____x(this.sampleParagraphIndex), out start, out length);
            __xxx__xx______x_____ from = new __xxx__xx______x_____(this.sampleParagraphIndex, start);
            __xxx__xx______x_____ to = new __xxx__xx______x_____(this.sampleParagraphIndex, start + length);
            // The starting style is written over that span only when the overrides' flag is false.
            if (!this.__x__xx_x_x_xx_x__xxx_x.___xx_x______x___xxx_xx) {
                bool applied;
                this.wrapperView.Organizer.___xxx__x_xxxx_xxxx__xx_(newStyle.ToString(), from, to, out applied, true);
            }
            // Swatches are painted last, once the overrides hold their starting values.
            this.UpdateSwatches();
        }

        private void OnMenuButtonClicked(object sender, EventArgs e)
        {
            // Builds a fresh popup menu attached to the menu button on each click.
            this.popupMenu = MainMenu.___x__xxxxx_______xxxx_x(this.menuButton);
            // Open-state tracking is Windows-only; on other platforms menuOpen stays false and the
            // overridden property stays true.
            if (global::WelreLio.Common.PlatformInfo.IsWindows) {
                this.menuButton.____xxxxx_xxx__xx___x_ = true;
                this.menuOpen = true;
                // Each new menu gets its own Closed handler, which clears the button flag and
                // menuOpen again.
                this.popupMenu.Closed += delegate (object menuSender, EventArgs menuArgs) {
                    this.menuButton.____xxxxx_xxx__xx___x_ = false;
                    this.menuOpen = false;
                };
            }
        }

        private void OnWrapperViewEvent(object sender, _x_x__x_x__xx_xxxx__x_xx args)
        {
            args.____x_x_____xx_x__x_xxx_ = true;
        }

		/// <summary>
		/// Adds one caption-plus-swatch row for a slot, wires its click handling and stores the
		/// swatch in that slot's field.
		/// </summary>
		private void AddColorRow(ColorSlot slot, VBox container)
        {
            HBox row = new HBox();

            string label = null;
            // Picks the translated caption for the slot; every enum value has a case, so label is
            // never left null.
            switch (slot)
            {
                case ColorSlot.Slot1:
                    label = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("ôÞß©£´ôµ\u0089\u008D\u009A\u0098QdvwD\u0006iYO!, 6\u0015\t\n6\u0013ïåã", ""), 0, false);
                    break;
                case ColorSlot.Slot2:
                    label = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("lFWQ+,|\r\u0001\u0005\u0002\u0010(ëïüý±äÌ×Ð¥»¿¢°\u0081¯\u009C\u0096m{", "Luª»?òDWÎýEgÖ"), 0, false);
                    break;
                case ColorSlot.Slot3:
                    label = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "\u009B<À\u0084"), 0, false);
                    break;
                case ColorSlot.Slot4:
                    label = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", ""), 0, false);
                    break;
                case ColorSlot.Slot5:
                    label = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("±\u0095eg}~\u000EsOWP&\u001E9=2\u0003C2\u0012ðúäÅñÒêÜÈ¤¯½¹¨\u008A\u008F±\u0096mg}", "ö¶ê]ÍÞëAÚïZËÐ"), 0, false);
                    break;
                case ColorSlot.Slot6:
                    label = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("Hz{MGH\u0018i%)><4\u000F\u000B\u0018\u0019\u00ADÌøêìÒÿÛÌ\u0080¨³¼¹\u0097\u0083\u0086\u0094fJ\u007F{qW", ""), 0, false);
                    break;
                case ColorSlot.Slot7:
                    label = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("æÀÑÛÑ¢â\u0087»\u0083\u0084\u008A¢\u0095`av4gA]EI\u0016$%\u0015\t\t\u000B6\u0013ïåã", "¦æV¾\u0089"), 0, false);
                    break;
                case ColorSlot.Slot8:
                    label = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "[¾v5\u008Cè²Ú©RM\u0082\rä"), 0, false);
                    break;
                case ColorSlot.Slot9:
                    label = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("´\u009E\u009Fjbs5vHR[[\u0011$67\u0004F)\u001F\u000F÷ÿÑöÌÒÃÛþ¢©º¿\u00AD\u0089\u0098\u009A\u009F@e}wm", ""), 0, false);
                    break;
                case ColorSlot.Slot10:
                    label = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u0081¥²¶\u008E\u008FÁ¢\u009Cg`vNIMBS\u0013\u0002\" *\u0014$\u0001\u0019\tîäÝññÃîÛ×\u00AD»", "¾Î\u008C«xº"), 0, false);
                    break;
            }

            _x_xx___xxx___xx__xx_x caption = new _x_xx___xxx___xx__xx_x(label) {
                WidthRequest = 150 };
            row.PackStart(caption);
            // The swatch starts as SKColor.Empty and gets its real colour from UpdateSwatches.
            _xxx__xxxxxx__x_xx__x_xx swatch = this.CreateSwatch(SkiaSharp.SKColor.Empty);
            row.PackStart(swatch);
            container.PackStart(row);

            // The row always gets a click handler; on Mac the swatch and caption each get their
            // own handler too, and each call builds a separate closure for the same swatch and
            // slot.
            row.ButtonReleased += this.CreateSwatchClickHandler(swatch, slot);
            if (global::WelreLio.Common.PlatformInfo.IsMac) {
                swatch.ButtonReleased += this.CreateSwatchClickHandler(swatch, slot);
                caption.ButtonReleased += this.CreateSwatchClickHandler(swatch, slot);
            }
            // The stored field is what UpdateSwatches later paints for this slot.
            switch (slot)
            {
                case ColorSlot.Slot1:
                    this.slot1Swatch = swatch;
                    break;
                case ColorSlot.Slot2:
                    this.slot2Swatch = swatch;
                    break;
                case ColorSlot.Slot3:
                    this.slot3Swatch = swatch;
                    break;
                case ColorSlot.Slot4:
                    this.slot4Swatch = swatch;
                    break;
                case ColorSlot.Slot5:
                    this.slot5Swatch = swatch;
                    break;
                case ColorSlot.Slot6:
                    this.slot6Swatch = swatch;
                    break;
                case ColorSlot.Slot7:
                    this.slot7Swatch = swatch;
                    break;
                case ColorSlot.Slot8:
                    this.slot8Swatch = swatch;
                    break;
                case ColorSlot.Slot9:
                    this.slot9Swatch = swatch;
                    break;
                case ColorSlot.Slot10:
                    this.slot10Swatch = swatch;
                    break;
            }
        }

        /// <summary>
        /// Paints each swatch from its override: a present value is shown at full opacity and
        /// clears the swatch flag, while a null override sets the flag and leaves the colour as it
        /// was.
        /// </summary>
        private void UpdateSwatches()
        {
            if (this.__x__xx_x_x_xx_x__xxx_x.__xxxxx_x_x_x_x_x_x_x_x != null)
            {
                this.slot1Swatch.______xx__x_xx_x_x_x___x = false;
                // WithAlpha(255) drops any transparency, so a colour with alpha 64 is shown fully
                // opaque.
                this.slot1Swatch._x_x_xxx_x_x_xxx_xxxx_ = ____xx__xx_x__xx_x_xxxx_._x_x__xx_xx___x_x___x__(this.__x__xx_x_x_xx_x__xxx_x.__xxxxx_x_x_x_x_x_x_x_x.Value.WithAlpha(255));
            }
            else
            {
                this.slot1Swatch.______xx__x_xx_x_x_x___x = true;
            }
            if (this.__x__xx_x_x_xx_x__xxx_x._xx_xx__x__x___x_xxxx_x != null)
            {
                this.slot2Swatch.______xx__x_xx_x_x_x___x = false;
                this.slot2Swatch._x_x_xxx_x_x_xxx_xxxx_ = ____xx__xx_x__xx_x_xxxx_._x_x__xx_xx___x_x___x__(this.__x__xx_x_x_xx_x__xxx_x._xx_xx__x__x___x_xxxx_x.Value.WithAlpha(255));
            }
            else
            {
                this.slot2Swatch.______xx__x_xx_x_x_x___x = true;
            }
            if (this.__x__xx_x_x_xx_x__xxx_x._x___xxxxxx___x___x__x != null)
            {
                this.slot3Swatch.______xx__x_xx_x_x_x___x = false;
                this.slot3Swatch._x_x_xxx_x_x_xxx_xxxx_ = ____xx__xx_x__xx_x_xxxx_._x_x__xx_xx___x_x___x__(this.__x__xx_x_x_xx_x__xxx_x._x___xxxxxx___x___x__x.Value.WithAlpha(255));
            }
            else
            {
                this.slot3Swatch.______xx__x_xx_x_x_x___x = true;
            }
            if (this.__x__xx_x_x_xx_x__xxx_x.__xx_xx___x_x_x____x_x != null)
            {
                this.slot4Swatch.______xx__x_xx_x_x_x___x = false;
                this.slot4Swatch._x_x_xxx_x_x_xxx_xxxx_ = ____xx__xx_x__xx_x_xxxx_._x_x__xx_xx___x_x___x__(this.__x__xx_x_x_xx_x__xxx_x.__xx_xx___x_x_x____x_x.Value.WithAlpha(255));
            }
            else
            {
                this.slot4Swatch.______xx__x_xx_x_x_x___x = true;
            }
            if (this.__x__xx_x_x_xx_x__xxx_x._____xx_xx_x_x_xxx___xx_ != null)
            {
                this.slot5Swatch.______xx__x_xx_x_x_x___x = false;
                this.slot5Swatch._x_x_xxx_x_x_xxx_xxxx_ = ____xx__xx_x__xx_x_xxxx_._x_x__xx_xx___x_x___x__(this.__x__xx_x_x_xx_x__xxx_x._____xx_xx_x_x_xxx___xx_.Value.WithAlpha(255));
            }
            else
            {
                this.slot5Swatch.______xx__x_xx_x_x_x___x = true;
            }
            if (this.__x__xx_x_x_xx_x__xxx_x.___x_x____x_xxx___xxxx_x != null)
            {
                this.slot6Swatch.______xx__x_xx_x_x_x___x = false;
                this.slot6Swatch._x_x_xxx_x_x_xxx_xxxx_ = ____xx__xx_x__xx_x_xxxx_._x_x__xx_xx___x_x___x__(this.__x__xx_x_x_xx_x__xxx_x.___x_x____x_xxx___xxxx_x.Value.WithAlpha(255));
            }
            else
            {
                this.slot6Swatch.______xx__x_xx_x_x_x___x = true;
            }
            if (this.__x__xx_x_x_xx_x__xxx_x._x_xxxxx_x_xxx__x_x_x__ != null)
            {
                this.slot7Swatch.______xx__x_xx_x_x_x___x = false;
                this.slot7Swatch._x_x_xxx_x_x_xxx_xxxx_ = ____xx__xx_x__xx_x_xxxx_._x_x__xx_xx___x_x___x__(this.__x__xx_x_x_xx_x__xxx_x._x_xxxxx_x_xxx__x_x_x__.Value.WithAlpha(255));
            }
            else
            {
                this.slot7Swatch.______xx__x_xx_x_x_x___x = true;
            }
            if (this.__x__xx_x_x_xx_x__xxx_x.__xx_xx__xx_x_x__x_x__x_ != null)
            {
                this.slot8Swatch.______xx__x_xx_x_x_x___x = false;
                this.slot8Swatch._x_x_xxx_x_x_xxx_xxxx_ = ____xx__xx_x__xx_x_xxxx_._x_x__xx_xx___x_x___x__(this.__x__xx_x_x_xx_x__xxx_x.__xx_xx__xx_x_x__x_x__x_.Value.WithAlpha(255));
            }
            else
            {
                this.slot8Swatch.______xx__x_xx_x_x_x___x = true;
            }
            if (this.__x__xx_x_x_xx_x__xxx_x.__xx_____x___xx__x_x != null)
            {
                this.slot9Swatch.______xx__x_xx_x_x_x___x = false;
                this.slot9Swatch._x_x_xxx_x_x_xxx_xxxx_ = ____xx__xx_x__xx_x_xxxx_._x_x__xx_xx___x_x___x__(this.__x__xx_x_x_xx_x__xxx_x.__xx_____x___xx__x_x.Value.WithAlpha(255));
            }
            else
            {
                this.slot9Swatch.______xx__x_xx_x_x_x___x = true;
            }
            if (this.__x__xx_x_x_xx_x__xxx_x._x_x__xx_____xx_x_xxxxxx != null)
            {
                this.slot10Swatch.______xx__x_xx_x_x_x___x = false;
                this.slot10Swatch._x_x_xxx_x_x_xxx_xxxx_ = ____xx__xx_x__xx_x_xxxx_._x_x__xx_xx___x_x___x__(this.__x__xx_x_x_xx_x__xxx_x._x_x__xx_____xx_x_xxxxxx.Value.WithAlpha(255));
            }
            else
            {
                this.slot10Swatch.______xx__x_xx_x_x_x___x = true;
            }
        }

        /// <summary>
        /// Wraps an SKColor in a 12 by 14 swatch widget; the three integer constructor arguments
        /// are passed as they stand.
        /// </summary>
        private _xxx__xxxxxx__x_xx__x_xx CreateSwatch(SkiaSharp.SKColor color)
        {
            return new _xxx__xxxxxx__x_xx__x_xx(____xx__xx_x__xx_x_xxxx_._x_x__xx_xx___x_x___x__(color), 6, 6, 8) { HeightRequest = 14, WidthRequest = 12 };
        }

        /// <summary>
        /// Returns a handler that opens a colour picker for one slot, writes the chosen colour into
        /// that slot's override and highlights the row while the picker exists.
        /// </summary>
        private System.EventHandler<ButtonEventArgs> CreateSwatchClickHandler(_xxx__xxxxxx__x_xx__x_xx swatch, ColorSlot slot)
        {
			return (sender, args) =>
            {
                WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___ originalColor;

                if (this.colorPicker != null)
                {
                    // Disposing the previous picker also runs its Disposed handler, which restores
                    // the background of that picker's row.
                    this.colorPicker.Dispose();
                }
                // This default is overwritten by every case of the switch below, because it covers
                // all ten slots.
                originalColor = new WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___();

                switch (slot)
                {
                    case ColorSlot.Slot1:
                        originalColor = ToPickerColor(this.__x____x__xx_xxx____._x_x___x___x_____xxx_xx_);
                        break;
                    case ColorSlot.Slot2:
                        originalColor = ToPickerColor(this.__x____x__xx_xxx____._x_x__x__xx__x_x_xx___x);
                        break;
                    case ColorSlot.Slot3:
                        originalColor = ToPickerColor(this.__x____x__xx_xxx____._xxxx___x__xx__x_xx__x_);
                        break;
                    case ColorSlot.Slot4:
                        originalColor = ToPickerColor(this.__x____x__xx_xxx____._xxx__xx__x_xx__x_____xx);
                        break;
                    case ColorSlot.Slot5:
                        originalColor = ToPickerColor(this.__x____x__xx_xxx____.__xx__xx_xx____xx__x_x__);
                        break;
                    case ColorSlot.Slot6:
                        originalColor = ToPickerColor(this.__x____x__xx_xxx____.__xx___x_x__xx_x_x_x__x);
                        break;
                    case ColorSlot.Slot7:
                        originalColor = ToPickerColor(this.__x____x__xx_xxx____._xxxxx__x_xx_xx___xx_xxx);
                        break;
                    case ColorSlot.Slot8:
                        originalColor = ToPickerColor(this.__x____x__xx_xxx____.__xxx_x_xxx___xxxx__x_x);
                        break;
                    case ColorSlot.Slot9:
                        originalColor = ToPickerColor(this.__x____x__xx_xxx____.__x_xx__xxx_xxx____x__x_);
                        break;
                    case ColorSlot.Slot10:
                        originalColor = ToPickerColor(this.__x____x__xx_xxx____._xxx___x_x__x_x_x_x_xx_);
                        break;
                }

                // The picker is anchored to the swatch and gets the swatch's current colour,
                // converted to picker form, along with the baseline colour as the original.
                this.colorPicker = new __x_xxxxx_x_xx_x_x___xxx(swatch, new WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___?(_____x______xx______xxxx._x__xx_xx__x_xx_x_______(swatch._x_x_xxx_x_x_xxx_xxxx_)), originalColor, true, 0, -8);
                // Runs whenever the picker reports a colour: it updates the swatch, then the
                // matching override, then the sample and the list.
                this.colorPicker.__x_xxxxx__x_______xx_xx += delegate {
                    this.____xxx__x_xxx_xxxx___x = false;

                    swatch.______xx__x_xx_x_x_x___x = false;
                    // The swatch shows the picked colour first; the override below is read back
                    // from the swatch, except when the pick equals the original.
                    swatch._x_x_xxx_x_x_xxx_xxxx_ = _____x______xx______xxxx.__x__xx___xx__xxxxx_x_x(this.colorPicker._x_x_x___x_xxx_x__x____x);

                    switch (slot)
                    {
                        case ColorSlot.Slot1:
                            // A pick equal to the baseline stores the baseline SKColor itself
                            // rather than a round-trip conversion; for example, re-picking the
                            // baseline's red sets the override to exactly that baseline value.
                            if (this.colorPicker._x_x_x___x_xxx_x__x____x == originalColor)
                            {
                                this.__x__xx_x_x_xx_x__xxx_x.__xxxxx_x_x_x_x_x_x_x_x = this.__x____x__xx_xxx____._x_x___x___x_____xxx_xx_;
                            }
                            else
                            {
                                this.__x__xx_x_x_xx_x__xxx_x.__xxxxx_x_x_x_x_x_x_x_x = ____xx__xx_x__xx_x_xxxx_._xxxx_xx__xx__x_x___xx_(swatch._x_x_xxx_x_x_xxx_xxxx_);
                            }
                            break;
                        case ColorSlot.Slot2:
                            if (this.colorPicker._x_x_x___x_xxx_x__x____x == originalColor)
                            {
                                this.__x__xx_x_x_xx_x__xxx_x._xx_xx__x__x___x_xxxx_x = this.__x____x__xx_xxx____._x_x__x__xx__x_x_xx___x;
                            }
                            else
                            {
                                this.__x__xx_x_x_xx_x__xxx_x._xx_xx__x__x___x_xxxx_x = ____xx__xx_x__xx_x_xxxx_._xxxx_xx__xx__x_x___xx_(swatch._x_x_xxx_x_x_xxx_xxxx_);
                            }
                            break;
                        case ColorSlot.Slot3:
                            if (this.colorPicker._x_x_x___x_xxx_x__x____x == originalColor)
                            {
                                this.__x__xx_x_x_xx_x__xxx_x._x___xxxxxx___x___x__x = this.__x____x__xx_xxx____._xxxx___x__xx__x_xx__x_;
                            }
                            else
                            {
                                this.__x__xx_x_x_xx_x__xxx_x._x___xxxxxx___x___x__x = ____xx__xx_x__xx_x_xxxx_._xxxx_xx__xx__x_x___xx_(swatch._x_x_xxx_x_x_xxx_xxxx_);
                            }
                            break;
                        case ColorSlot.Slot4:
                            if (this.colorPicker._x_x_x___x_xxx_x__x____x == originalColor)
                            {
                                this.__x__xx_x_x_xx_x__xxx_x.__xx_xx___x_x_x____x_x = this.__x____x__xx_xxx____._xxx__xx__x_xx__x_____xx;
                            }
                            else
                            {
                                this.__x__xx_x_x_xx_x__xxx_x.__xx_xx___x_x_x____x_x = ____xx__xx_x__xx_x_xxxx_._xxxx_xx__xx__x_x___xx_(swatch._x_x_xxx_x_x_xxx_xxxx_);
                            }
                            break;
                        case ColorSlot.Slot5:
                            if (this.colorPicker._x_x_x___x_xxx_x__x____x == originalColor)
                            {
                                this.__x__xx_x_x_xx_x__xxx_x._____xx_xx_x_x_xxx___xx_ = this.__x____x__xx_xxx____.__xx__xx_xx____xx__x_x__;
                            }
                            else
                            {
                                this.__x__xx_x_x_xx_x__xxx_x._____xx_xx_x_x_xxx___xx_ = ____xx__xx_x__xx_x_xxxx_._xxxx_xx__xx__x_x___xx_(swatch._x_x_xxx_x_x_xxx_xxxx_);
                            }
                            break;
                        case ColorSlot.Slot6:
                            if (this.colorPicker._x_x_x___x_xxx_x__x____x == originalColor)
                            {
                                this.__x__xx_x_x_xx_x__xxx_x.___x_x____x_xxx___xxxx_x = this.__x____x__xx_xxx____.__xx___x_x__xx_x_x_x__x;
                            }
                            else
                            {
                                this.__x__xx_x_x_xx_x__xxx_x.___x_x____x_xxx___xxxx_x = ____xx__xx_x__xx_x_xxxx_._xxxx_xx__xx__x_x___xx_(swatch._x_x_xxx_x_x_xxx_xxxx_);
                            }
                            break;
                        case ColorSlot.Slot7:
                            if (this.colorPicker._x_x_x___x_xxx_x__x____x == originalColor)
                            {
                                this.__x__xx_x_x_xx_x__xxx_x._x_xxxxx_x_xxx__x_x_x__ = this.__x____x__xx_xxx____._xxxxx__x_xx_xx___xx_xxx;
                            }
                            else
                            {
                                this.__x__xx_x_x_xx_x__xxx_x._x_xxxxx_x_xxx__x_x_x__ = ____xx__xx_x__xx_x_xxxx_._xxxx_xx__xx__x_x___xx_(swatch._x_x_xxx_x_x_xxx_xxxx_);
                            }
                            break;
                        case ColorSlot.Slot8:
                            if (this.colorPicker._x_x_x___x_xxx_x__x____x == originalColor)
                            {
                                this.__x__xx_x_x_xx_x__xxx_x.__xx_xx__xx_x_x__x_x__x_ = this.__x____x__xx_xxx____.__xxx_x_xxx___xxxx__x_x;
                            }
                            else
                            {
                                this.__x__xx_x_x_xx_x__xxx_x.__xx_xx__xx_x_x__x_x__x_ = ____xx__xx_x__xx_x_xxxx_._xxxx_xx__xx__x_x___xx_(swatch._x_x_xxx_x_x_xxx_xxxx_);
                            }
                            break;
                        case ColorSlot.Slot9:
                            if (this.colorPicker._x_x_x___x_xxx_x__x____x == originalColor)
                            {
                                this.__x__xx_x_x_xx_x__xxx_x.__xx_____x___xx__x_x = this.__x____x__xx_xxx____.__x_xx__xxx_xxx____x__x_;
                            }
                            else
                            {
                                this.__x__xx_x_x_xx_x__xxx_x.__xx_____x___xx__x_x = ____xx__xx_x__xx_x_xxxx_._xxxx_xx__xx__x_x___xx_(swatch._x_x_xxx_x_x_xxx_xxxx_);
                            }
                            break;
                        case ColorSlot.Slot10:
                            if (this.colorPicker._x_x_x___x_xxx_x__x____x == originalColor)
                            {
                                this.__x__xx_x_x_xx_x__xxx_x._x_x__xx_____xx_x_xxxxxx = this.__x____x__xx_xxx____._xxx___x_x__x_x_x_x_xx_;
                            }
                            else
                            {
                                this.__x__xx_x_x_xx_x__xxx_x._x_x__xx_____xx_x_xxxxxx = ____xx__xx_x__xx_x_xxxx_._xxxx_xx__xx__x_x___xx_(swatch._x_x_xxx_x_x_xxx_xxxx_);
                            }
                            break;
                    }

					// Re-applies the overrides to the sample, then refills the list so the match
					// against catalogued styles is checked again.
					this.ApplyStyleToSample();
					this.FillStyleList();
				};

				// The swatch's parent is the HBox row that AddColorRow packed it into.
				var row = (HBox) swatch.Parent;
				Xwt.Drawing.Color savedBackground = row.BackgroundColor;
				row.BackgroundColor = __xxxxxxxxxxx_x___xx._x_x_x_x_xxx_x__xxx_xx_;
				// Restores the saved background once this picker is disposed, whether by a later
				// click or otherwise.
				this.colorPicker.Disposed += delegate {
					row.BackgroundColor = savedBackground;
				};
				this.colorPicker.Show();
			};
		}

		/// <summary>
		/// Loads the chosen list entry into the overrides and the sample.
		/// </summary>
		private void OnStyleSelectionChanged(object sender, EventArgs e)
		{
			__xx___xx__xx___x__x_ selectedStyle = (__xx___xx__xx___x__x_)this.styleList.SelectedItem;
			// Group header rows are added with a null item, so selecting one does nothing.
			if (selectedStyle == null) {
				return;
			}
			// An entry with this one name does not become the baseline, but it is still loaded
			// below.
			if (selectedStyle._x__x_x___x_xx_x__x___xx != DecodeString("´\u008Buy{v", ""))
			{
				this.__x____x__xx_xxx____.__x_xxx__xxxxxxxx_x_x_(selectedStyle);
			}
			this.LoadStyle(selectedStyle);
		}

		public void ___x___xx_x_xx__xx_____x(float x, float y, __xxx__xx______x_____ position)
		{

	    }

		/// <summary>
		/// Rebuilds the list as three groups of catalogued styles, sets the working style's name to
		/// the last style that matches the overrides, and selects that entry.
		/// </summary>
		private void FillStyleList()
        {
            this.styleList.Items.Clear();
			bool noMatch = true;
            string[] styleNames = this.styleCatalog._x_x____x__xx_x__x_xx__();

            // Only styles whose group equals one of these three keys are listed; any other group
            // is left out.
            foreach (string group in new[] { DecodeString("", "\u0096#ÈÈ@ïÓ:FÑ3\u0001\u0014F["), DecodeString("Blfp", "àÆ±¬z\t¶"), DecodeString("%\u001F\u001F", "{#\u0006¾") })
			{
				// The header text is translated from a fixed prefix joined with the group key.
				string header = _x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("CgtpLM\u001Fl^$!1\u000F\n\u000C\u001D\u0012PÂþüïÑ", "]Â9\u00AD\u007F9Ënß¡`\u0014å¾Ò\u009Bl") + group, 0, false);

				// Header rows carry a null item, which the selection handler and
				// SelectCurrentStyle both skip.
				this.styleList.Items.Add(null, header);
				foreach (string styleName in styleNames)
				{
					// Every group loops over all names, so each style is looked up three times per
					// refill.
					__xx___xx__xx___x__x_ style = this.styleCatalog.__xx_x_xx____xxxxxx___(styleName);
					if (style._xxx_x___x_xxx_xxxxxx_x == group)
					{
						this.styleList.Items.Add(style, DecodeString("¥¬³º", "") + styleName);
						// Later matches overwrite the name, so if two listed styles match, the one
						// further down the list wins.
						if (style._x_xxxx_x_x__x_xx____(this.__x__xx_x_x_xx_x__xxx_x)) {
							noMatch = false;
							this._____xx_x_x_xx_xx__x____._x__x_x___x_xx_x__x___xx = style._x__x_x___x_xx_x__x___xx;
						}
					}
				}
			}
			// With no match, the working style is inserted at the top under a translated name, so
			// SelectCurrentStyle still finds an entry to select.
			if (noMatch)
			{
				this._____xx_x_x_xx_xx__x____._x__x_x___x_xx_x__x___xx = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "\u0016©¯ÕV!"), 0, false);
				this.styleList.Items.Insert(0, this._____xx_x_x_xx_xx__x____, this._____xx_x_x_xx_xx__x____._x__x_x___x_xx_x__x___xx);
			}
			this.SelectCurrentStyle();
		}

		/// <summary>
		/// Selects and scrolls to the first entry whose name equals the working style's; if none
		/// matches, the selection is left as it was.
		/// </summary>
		private void SelectCurrentStyle()
		{
			foreach (__xx___xx__xx___x__x_ style in this.styleList.Items)
			{
				if (style != null && style._x__x_x___x_xx_x__x___xx == this._____xx_x_x_xx_xx__x____._x__x_x___x_xx_x__x___xx)
				{
					this.styleList.SelectedItem = style;
					this.styleList.ScrollToRow(this.styleList.SelectedRow);
					break;
				}
			}
		}

        /// <summary>
        /// Returns false while a popup menu tracked on Windows is open, and true otherwise.
        /// </summary>
        public override bool ______x__xxx_xx___x__xxx
        {
            get
            {
                return !this.menuOpen;
            }
        }

        /// <summary>
        /// Builds a picker colour with alpha fixed at 255; for example, an SKColor of (R10, G20,
        /// B30, A128) becomes (255, 10, 20, 30).
        /// </summary>
        private static WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___ ToPickerColor(SkiaSharp.SKColor color)
        {
            return WelreLio._x_x_xxx_x___x__x__x_x_.___xx_x____x_x____xx___.___xxx_xx__x___xxxx__(255, (int)color.Red, (int)color.Green, (int)color.Blue);
        }

        /// <summary>
        /// Writes the overrides into the sample paragraph as a serialised style, then refreshes the
        /// working style's colours.
        /// </summary>
        private void ApplyStyleToSample()
        {
            int start, length;
            // The returned style is used only as a present-or-null test; start and length mark the
            // span to replace.
            _x_xxx_xx_____x____xxx_ existingStyle = Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.__x__xxx___x_xx_x_x_xxxx(this.wrapperView.Organizer.__xxx_x_____xx__xx___x_._xx_____xxx_x_x_x_x____x(this.sampleParagraphIndex), out start, out length);
            __xxx__xx______x_____ from = new __xxx__xx______x_____(this.sampleParagraphIndex, start);
            __xxx__xx______x_____ to = new __xxx__xx______x_____(this.sampleParagraphIndex, start + length);
            _x_xxx_xx_____x____xxx_ style = new _x_xxx_xx_____x____xxx_();
            // The new style is filled from the current overrides before it is serialised.
            this.__x__xx_x_x_xx_x__xxx_x._x__x____x___xxxxx_x___x(style, true);
            bool applied;
            // With an existing span the text goes over [start, start + length); with none it goes
            // in as a zero-length range at the end of the paragraph.
            if (existingStyle != null)
            {
                this.wrapperView.Organizer.___xxx__x_xxxx_xxxx__xx_(style.ToString(), from, to, out applied, true);
            }
            else
            {
                __xxx__xx______x_____ end = new __xxx__xx______x_____(this.sampleParagraphIndex, this.wrapperView.Organizer.__xxx_x_____xx__xx___x_._xx_____xxx_x_x_x_x____x(this.sampleParagraphIndex).Length);
                this.wrapperView.Organizer.___xxx__x_xxxx_xxxx__xx_(style.ToString(), end, end, out applied, true);
            }
            // Runs after the sample is written, so the working style's colours match what was just
            // applied.
            this.ApplyOverrides(this.__x__xx_x_x_xx_x__xxx_x);
            this.wrapperView.Organizer._x__xx___xxxxxxxxxx__xx_();
        }

        /// <summary>
        /// Copies a style's ten colours into the overrides, replaces the working style and
        /// refreshes swatches and sample.
        /// </summary>
        private void LoadStyle(__xx___xx__xx___x__x_ style)
        {
            // The style's colours are plain SKColor values, so after these assignments all ten
            // overrides have a value and none falls back to a default.
            this.__x__xx_x_x_xx_x__xxx_x.__xxxxx_x_x_x_x_x_x_x_x = style._x_x___x___x_____xxx_xx_;
            this.__x__xx_x_x_xx_x__xxx_x._xx_xx__x__x___x_xxxx_x = style._x_x__x__xx__x_x_xx___x;
            this.__x__xx_x_x_xx_x__xxx_x._x___xxxxxx___x___x__x = style._xxxx___x__xx__x_xx__x_;
            this.__x__xx_x_x_xx_x__xxx_x.__xx_xx___x_x_x____x_x = style._xxx__xx__x_xx__x_____xx;
            this.__x__xx_x_x_xx_x__xxx_x.___x_x____x_xxx___xxxx_x = style.__xx___x_x__xx_x_x_x__x;
            this.__x__xx_x_x_xx_x__xxx_x._____xx_xx_x_x_xxx___xx_ = style.__xx__xx_xx____xx__x_x__;
            this.__x__xx_x_x_xx_x__xxx_x._x_xxxxx_x_xxx__x_x_x__ = style._xxxxx__x_xx_xx___xx_xxx;
            this.__x__xx_x_x_xx_x__xxx_x.__xx_____x___xx__x_x = style.__x_xx__xxx_xxx____x__x_;
            this.__x__xx_x_x_xx_x__xxx_x.__xx_xx__xx_x_x__x_x__x_ = style.__xxx_x_xxx___xxxx__x_x;
            this.__x__xx_x_x_xx_x__xxx_x._x_x__xx_____xx_x_xxxxxx = style._xxx___x_x__x_x_x_x_xx_;

            // The working style is replaced with the result of this method on the loaded style.
            this._____xx_x_x_xx_xx__x____ = style._xx_xx__x_x_x_xx___x__xx();
            this.UpdateSwatches();
            this.ApplyStyleToSample();
        }

        /// <summary>
        /// Sets each working-style colour to its override when present, else to the editor's
        /// default for that slot.
        /// </summary>
        private void ApplyOverrides(_x_xx_x____x_xxxxxx__xxx overrides)
        {
            _xx_xxxxx_xx___x__x__x defaults = this.wrapperView.Organizer._x______xxxx_xx_x__x___;

            // For example, with a null slot-1 override and an editor default of blue, the working
            // style's slot-1 colour becomes blue.
            this._____xx_x_x_xx_xx__x____._x_x___x___x_____xxx_xx_ = overrides.__xxxxx_x_x_x_x_x_x_x_x.HasValue ? overrides.__xxxxx_x_x_x_x_x_x_x_x.Value : defaults._x_xx__xx_xx___x__xxx_x;
            this._____xx_x_x_xx_xx__x____._x_x__x__xx__x_x_xx___x = overrides._xx_xx__x__x___x_xxxx_x.HasValue ? overrides._xx_xx__x__x___x_xxxx_x.Value : defaults._____x_x____xx_xx_x_xx_x;
            this._____xx_x_x_xx_xx__x____._xxxx___x__xx__x_xx__x_ = overrides._x___xxxxxx___x___x__x.HasValue ? overrides._x___xxxxxx___x___x__x.Value : defaults.___x__x_xxx_x_x_x_x_xx_x;
            this._____xx_x_x_xx_xx__x____._xxx__xx__x_xx__x_____xx = overrides.__xx_xx___x_x_x____x_x.HasValue ? overrides.__xx_xx___x_x_x____x_x.Value : defaults._xxx_x______x__x_xx_;
            this._____xx_x_x_xx_xx__x____.__xx___x_x__xx_x_x_x__x = overrides.___x_x____x_xxx___xxxx_x.HasValue ? overrides.___x_x____x_xxx___xxxx_x.Value : defaults._x_xxxxx_xx__x_x___xx_x_;
            this._____xx_x_x_xx_xx__x____.__xx__xx_xx____xx__x_x__ = overrides._____xx_xx_x_x_xxx___xx_.HasValue ? overrides._____xx_xx_x_x_xxx___xx_.Value : defaults._x___x_x__x__xxx__x;
            this._____xx_x_x_xx_xx__x____._xxxxx__x_xx_xx___xx_xxx = overrides._x_xxxxx_x_xxx__x_x_x__.HasValue ? overrides._x_xxxxx_x_xxx__x_x_x__.Value : defaults.___x_______xx___xx___x__;
            // Slot 9 falls back to the same default as slot 2; slots 8 and 10 likewise reuse the
            // defaults of slots 1 and 4.
            this._____xx_x_x_xx_xx__x____.__x_xx__xxx_xxx____x__x_ = overrides.__xx_____x___xx__x_x.HasValue ? overrides.__xx_____x___xx__x_x.Value : defaults._____x_x____xx_xx_x_xx_x;
            this._____xx_x_x_xx_xx__x____.__xxx_x_xxx___xxxx__x_x = overrides.__xx_xx__xx_x_x__x_x__x_.HasValue ? overrides.__xx_xx__xx_x_x__x_x__x_.Value : defaults._x_xx__xx_xx___x__xxx_x;
            this._____xx_x_x_xx_xx__x____._xxx___x_x__x_x_x_x_xx_ = overrides._x_x__xx_____xx_x_xxxxxx.HasValue ? overrides._x_x__xx_____xx_x_xxxxxx.Value : defaults._xxx_x______x__x_xx_;
        }

        /// <summary>
        /// Sets the flag, replaces the overrides with a new empty set and, when a sample span
        /// exists, writes a style holding only the stored string over it.
        /// </summary>
        public void _xx___xx___x_x_xx___xxxx()
        {
            this.____xxx__x_xxx_xxxx___x = true;
            this.__x__xx_x_x_xx_x__xxx_x = new _x_xx_x____x_xxxxxx__xxx();
            this.UpdateSwatches();
            int start, length;
            // With no style span in the sample, the overrides are loaded from the one-entry style
            // and the method returns without touching the sample or refreshing the editor.
            if (Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.__x__xxx___x_xx_x_x_xxxx(this.wrapperView.Organizer.__xxx_x_____xx__xx___x_._xx_____xxx_x_x_x_x____x(this.sampleParagraphIndex), out start, out length) == null)
            {
                _x_xxx_xx_____x____xxx_ emptyStyle = new _x_xxx_xx_____x____xxx_();
                emptyStyle.__xxx______xx_x__x__xx_(DecodeString("", ""), DecodeString("273\u0013\0\u001AVõàôãöÖ", "\u008E`Y\tÒ"), this.__x_xxxxxx__xxx_xxx_x_x);
                this.__x__xx_x_x_xx_x__xxx_x._x____xxxx_xx_xxxxxx_x_x(emptyStyle);
                return;
            }
            __xxx__xx______x_____ from = new __xxx__xx______x_____(this.sampleParagraphIndex, start);
            __xxx__xx______x_____ to = new __xxx__xx______x_____(this.sampleParagraphIndex, start + length);
            _x_xxx_xx_____x____xxx_ style = new _x_xxx_xx_____x____xxx_();
            style.__xxx______xx_x__x__xx_(DecodeString("", "m¯\u000B=ªîô¢`"), DecodeString("\u0019îäúûó\u0089ÜÛÝ´¯½", ""), this.__x_xxxxxx__xxx_xxx_x_x);
            // Overrides are loaded from the one-entry style before it is written, so they match
            // what the sample gets.
            this.__x__xx_x_x_xx_x__xxx_x._x____xxxx_xx_xxxxxx_x_x(style);
            bool applied;
            this.wrapperView.Organizer.___xxx__x_xxxx_xxxx__xx_(style.ToString(), from, to, out applied, true);
            this.wrapperView.Organizer._x__xx___xxxxxxxxxx__xx_();
        }

        /// <summary>
        /// Puts the working style's serialised text on the clipboard.
        /// </summary>
        public void _xxxx_x_xx_xx_xxx_xx__x_()
        {
            Clipboard.SetText(this._x__x___x_x_____xx_x__());
        }

        /// <summary>
        /// Parses the clipboard text into a style; it returns null when there is no text or parsing
        /// throws, and in the second case logs the exception with the text.
        /// </summary>
        public __xx___xx__xx___x__x_ ___x_xxx___x____xx__xx_()
        {
            string clipboardText;
            if (!Clipboard.ContainsText())
            {
                return null;
            }
            clipboardText = Clipboard.GetText();
            __xx___xx__xx___x__x_ style = null;
	        try {
                style = __xx___xx__xx___x__x_.__xxxxx_x__xxxx_x_xxx__x(clipboardText);
	        } catch (Exception ex) {
		        __xxx_____xxx_x_x_xx_xx.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("ÙâøüÉÉÞ\u009A±©½¥´\u008A\u008CÒ\u009Ama\u007FtrEYV\u00194\"6!V", "^iûÅ\u0097ïÊ^+Ý\u009ABe\u0003²") + String.Format("{0}", ex) + DecodeString("¡\u009F\u0094íÍ", "") + clipboardText, new Object[0]), 658);
	        }
			return style;
        }

        /// <summary>
        /// Applies a style parsed from the clipboard: its colours go into the overrides, it becomes
        /// the baseline and the list is refilled; nothing happens when parsing gave null.
        /// </summary>
        public void _x_xxxxxx_x__xx_xx_xxxx_() {
            __xx___xx__xx___x__x_ style = this.___x_xxx___x____xx__xx_();
            if (style != null)
            {
                this.LoadStyle(style);
                this.__x____x__xx_xxx____.__x_xxx__xxxxxxxx_x_x_(style);
                this.FillStyleList();
            }
        }

        /// <summary>
        /// Serialises the working style, the same text the copy method places on the clipboard.
        /// </summary>
        public string _x__x___x_x_____xx_x__()
        {
            return this._____xx_x_x_xx_xx__x____._x______x___x___x_();
        }

		/// <summary>
		/// Parses styleText; on failure it shows a translated message and logs the error, on
		/// success it sets baseline and overrides from the result and refills the list.
		/// </summary>
		public void _x_xx_x__xxx_xxxxx__(string styleText)
		{
            __xx___xx__xx___x__x_ style = null;
			try {
                style = __xx___xx__xx___x__x_.__xxxxx_x__xxxx_x_xxx__x(styleText);
			}
			catch (Exception ex) {
				___x_xxx__x_________x._xxx_x_xxxxx_x_xxxx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("^HICYZj\u001F3;\u000C\u0002:\u001D\u0019îï¿ÑòÖÂÆÏ\u0092¨¢¤»µ\u009E\u009C\u0098nl}", "\u0006×3\tk"), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "\u0005k×\u008Câ"), 1, false));
                __xxx_____xxx_x_x_xx_xx._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("", "\u00ADâ\u001AïY") + String.Format("{0}", ex) + DecodeString("&\u001E\u0017lB", "EÔ+æe§") + styleText, new Object[0]), 686);
			}
			if (style != null)
			{
                // Parses the text a second time for the working style; LoadStyle below replaces
                // the working style again from the first parse.
                _____xx_x_x_xx_xx__x____ = __xx___xx__xx___x__x_.__xxxxx_x__xxxx_x_xxx__x(styleText);
				this.__x____x__xx_xxx____.__x_xxx__xxxxxxxx_x_x_(style);
                this.LoadStyle(style);
				this.FillStyleList();
			}
		}

		/// <summary>
		/// Joins a fixed lead string, the host's first paragraph and each following paragraph in
		/// the host range, each followed by the same decoded separator.
		/// </summary>
		private string BuildSampleText() {
			StringBuilder sb = new StringBuilder();
			_xx___xxxx_x_xx__x__x__x range = this.host.__x_xxxx___xxxx_x_xxx._x_x_xx_xxxx_x_xx_xx_x(this.host.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__);
			int firstIndex = range._x_xx___xx_____x____xx;
			int lastIndex = range._xxx_x__xxx_xxx_xxx_____;
			string firstText = this.host.__x_xxxx___xxxx_x_xxx.__xxx_x_____xx__xx___x_._xx_____xxx_x_x_x_x____x(firstIndex);
			string errInfo;
			// When the first paragraph is recognised as a template, only the part from the first
			// '|' on is kept; for example "abc|def" becomes "|def".
			if (Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.__x___xxx_x___xxxx_x_x__(firstText, out errInfo) != Ixlerio._xxx_xx_xxxx_xxx_xxxx_x.NoTemplate) {
				int p = firstText.IndexOf('|');
				string rest = firstText.Substring(p, firstText.Length - p);
				sb.Append(Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.__x__xx_xxx__xx_xx__xxxx);
				sb.Append(rest + DecodeString("Ð", "þÈÃOÛG¾Ûû\nfr"));
			} else {
				sb.Append(Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.__x__xx_xxx__xx_xx__xxxx);
				sb.Append(firstText + DecodeString("\u0099", "Gu\u0019½U§\u0097q´xo 9"));
			}
			// Appends the rest of the range inclusively; for a range from 4 to 6 these are
			// paragraphs 5 and 6 after paragraph 4.
			for (int i = firstIndex + 1; i <= lastIndex; i++) {
				sb.Append(this.host.__x_xxxx___xxxx_x_xxx.__xxx_x_____xx__xx___x_._xx_____xxx_x_x_x_x____x(i));
				sb.Append(DecodeString("Q", "\u0001Öé\u0099X¶4yº"));
			}
			return sb.ToString();
		}

		#region Logger

		/// <summary>
		/// Shared logger used by the clipboard and import failure paths.
		/// </summary>
		protected static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger __xxx_____xxx_x_x_xx_xx = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(DecodeString("/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å¼\u0096um|BuAFW})&\":;", "ôg>à\u0003\u0008ºlIB£þ82Õ$û\u0017"));

		#endregion

		/// <summary>
		/// The slots are the shared key for the parallel switches in AddColorRow, UpdateSwatches,
		/// the picker handler, LoadStyle and ApplyOverrides; a new slot needs a case or line in
		/// each of them.
		/// </summary>
		private enum ColorSlot : int {
			Slot1,
			Slot2,
			Slot3,
			Slot4,
			Slot5,
			Slot6,
			Slot7,
			Slot8,
			Slot9,
			Slot10,
		}
	}
}
