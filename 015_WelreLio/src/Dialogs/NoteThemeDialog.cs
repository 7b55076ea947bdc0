/*
 * Runs a dialog where the user sets ten colors for the note block under the notes pane caret, with
 * a live Markdown preview, a grouped list of stored themes and clipboard import and export.
 * BuildLayout copies that block into a preview editor, reads its style tag into Style and builds
 * one clickable swatch row per ColorSlot. Three objects hold the shared state: Style keeps the
 * per-slot nullable colors written back into the preview tag, CurrentTheme holds the fully
 * resolved colors after editor defaults fill the gaps, and OriginalTheme gives the reference
 * colors the color picker treats as defaults. Picking a color, choosing a theme, pasting or
 * importing each changes Style first and then calls UpdatePreview and RefreshThemeList or
 * ApplyTheme, so the swatches, preview tag and list selection stay in step.
 */
using System;
using System.Linq;
using System.Text;
using SkiaSharp;
using Xwt;
using Xwt.Drawing;
using Ixlerio;
using Ixlerio.Wrapper;
using Ixlerio.Markup;
using WelreLio.Common;
using WelreLio.Drawing;
using WelreLio.Diagnostics.Logging;

using Color = Xwt.Drawing.Color;

namespace WelreLio.Dialogs
{
    /// <summary>
    /// Its work is driven by BuildLayout, which runs once from the constructor; the public Reset,
    /// clipboard and import methods assume that layout already exists.
    /// </summary>
    public class NoteThemeDialog : DialogWindow
    {
        /// <summary>
        /// Filled through the out parameter of CreateEditor in BuildLayout; every preview edit goes
        /// through its Editor.
        /// </summary>
        IIxlerioWrapperView previewView;
        Widget previewWidget;
        /// <summary>
        /// Holds null-item category header rows mixed with ColorTheme rows, so readers of
        /// SelectedItem or Items must allow null.
        /// </summary>
        ListBox themeList;
        /// <summary>
        /// The ten swatch fields are set only by AddColorRow, so RefreshSwatches needs every slot's
        /// row added before it runs.
        /// </summary>
        ColorSwatch textSwatch;
        ColorSwatch headingSwatch;
        ColorSwatch backgroundSwatch;
        ColorSwatch secondarySwatch;
        ColorSwatch linkSwatch;
        ColorSwatch highlightSwatch;
        ColorSwatch codeSwatch;
        ColorSwatch quoteSwatch;
        ColorSwatch emphasisSwatch;
        ColorSwatch listMarkerSwatch;
        IconButton themeButton;
        /// <summary>
        /// Replaced on every press of themeButton.
        /// </summary>
        Xwt.Menu themeMenu;
        /// <summary>
        /// Set only on Mac, while the theme popup is open; CanClose reads it.
        /// </summary>
        private bool menuOpen;

        /// <summary>
        /// At most one picker is kept; opening another disposes the previous one first.
        /// </summary>
        ColorPickerWindow colorPicker;

        public NoteThemeDialog(EditorSettings settings)
        {
            // A null argument falls back to a freshly constructed EditorSettings, so Settings is
            // never null.
            if (settings == null)
            {
                settings = new EditorSettings();
            }
            // The dialog works on the result of Clone, not on the caller's instance.
            Settings = settings.Clone();
            CurrentTheme = new ColorTheme();
            OriginalTheme = new ColorTheme();
            Style = new NoteStyle();
            // Must come last, because the layout reads Settings, Style and both themes created
            // above; the field initializers for notesPane and themeStore have already run by this
            // point.
            BuildLayout();
        }

        /// <summary>
        /// Applied to the preview editor in BuildLayout.
        /// </summary>
        public EditorSettings Settings { get; private set; }

        /// <summary>
        /// The resolved color set: FillMissingColors writes every slot, and ApplyTheme swaps in a
        /// clone of the chosen theme. SerializeTheme exports this object.
        /// </summary>
        public ColorTheme CurrentTheme { get; private set; }

        /// <summary>
        /// The picker's per-slot default color comes from here; choosing that exact color stores
        /// this theme's color in Style.
        /// </summary>
        public ColorTheme OriginalTheme { get; private set; }

        /// <summary>
        /// Per-slot nullable colors; a slot without a value shows as an unset swatch and is filled
        /// from editor defaults in CurrentTheme.
        /// </summary>
        public NoteStyle Style { get; private set; }

        /// <summary>
        /// True after ResetToDefault and false again once any color is picked.
        /// </summary>
        public bool IsDefault { get; private set; }

        /// <summary>
        /// One attribute read from the caret block's style tag; ResetToDefault writes it back so a
        /// reset keeps it.
        /// </summary>
        public string StyleTagExtra { get; private set; }

        /// <summary>
        /// Maps each character by XOR with a value that depends on its position; running the same
        /// key over the result again restores the input, since XOR undoes itself.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            // The seed is the sum of the first four key characters, so the key must have at least
            // four; the cast to char wraps sums above 65535.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            // % binds tighter than ^, so each character is XORed with (seed + 7·i) mod 255, a
            // value in 0..254. For a seed of 300 that is 45 at i = 0 and 52 at i = 1.
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so Workspace.Current must already
        /// have a notes pane when the dialog is created.
        /// </summary>
        private NotesPane notesPane = Workspace.Current.NotesPane;
        private ThemeStore themeStore = new ThemeStore();
        /// <summary>
        /// The preview document line searched for the style tag by BuildLayout, UpdatePreview and
        /// ResetToDefault.
        /// </summary>
        int styleLine = 1;
        protected readonly MessageService messages = DesktopServices.Messages;

        /// <summary>
        /// Builds a 24 by 24 icon button with a localized tooltip, passing null as the button's
        /// second argument.
        /// </summary>
        static IconButton CreateIconButton(string iconName, string tooltipKey)
        {
            return new IconButton(iconName, null) { TooltipText = Localizer.GetText(tooltipKey, 0, false), WidthRequest = 24, HeightRequest = 24 };
        }

        void BuildLayout()
        {
            // The preview editor must exist first, because every later step in the layout edits or
            // reads previewView.
            previewWidget = DesktopServices.EditorFactory.CreateEditor(EditorKind.Markdown, true, out previewView);
            previewView.Editor.ApplySettings(Settings, false);
            var view = previewView;
            // Chains OnEditorClick onto any handler already in Clicked instead of replacing it;
            // OnEditorClick does nothing.
            view.Clicked = (ClickHandler)Delegate.Combine(view.Clicked, new ClickHandler(OnEditorClick));
            // OnLinkClicking marks each link click handled, so links in the preview are consumed
            // here.
            previewView.LinkClicking += new EventHandler<LinkClickEventArgs>(OnLinkClicking);
            previewView.Editor.LeftMargin = 140;
            Title = Localizer.GetText(Unscramble("ÛÏÌØÔ¥ç\u0084¶¼\u0089\u0089§\u0092gdu9JLX__", ""), 0, false);
            SetHelpTopic(Localizer.GetText(Unscramble("sMK2\":u#\u0019\0\u001B\u0007", "Ú×V(Ùc@©¿\u0015"), 0, false), new string[] { Localizer.GetText(Unscramble("", "\u0087ßK\u001D"), 0, false) });
            var mainBox = new HBox();
            Content = mainBox;

            var leftColumn = new VBox();
            mainBox.PackStart(leftColumn);

            var rightColumn = new VBox();
            mainBox.PackStart(rightColumn);

            var titleLabel = new DialogLabel(Localizer.GetText(Unscramble("ëßÜ¨¤µ÷´\u0086\u008C\u0099\u0099PcwtE\tmZP,8\"", "ÌeW&U\u0001Ïm"), 0, false));
            titleLabel.Font = titleLabel.Font.WithWeight(FontWeight.Bold);
            titleLabel.MarginTop = 20;
            leftColumn.PackStart(titleLabel);

            var colorRows = new VBox() { MarginLeft = 20, MarginRight = 20 };
            leftColumn.PackStart(colorRows);

            // Row order here sets the on-screen order; each call also stores that slot's swatch in
            // its field.
            AddColorRow(ColorSlot.Text, colorRows);
            AddColorRow(ColorSlot.Heading, colorRows);
            AddColorRow(ColorSlot.Background, colorRows);
            AddColorRow(ColorSlot.Secondary, colorRows);
            AddColorRow(ColorSlot.Link, colorRows);
            AddColorRow(ColorSlot.Highlight, colorRows);
            AddColorRow(ColorSlot.Code, colorRows);
            AddColorRow(ColorSlot.Quote, colorRows);
            AddColorRow(ColorSlot.Emphasis, colorRows);
            AddColorRow(ColorSlot.ListMarker, colorRows);

            var themesLabel = new DialogLabel(Localizer.GetText(Unscramble("", "Çw}Ö¦Þ "), 0, false));
            themesLabel.Font = titleLabel.Font.WithWeight(FontWeight.Bold);
            var themesHeader = new HBox() { MarginTop = 10 };
            themesHeader.PackStart(themesLabel);

            themeButton = CreateIconButton(Unscramble("æÑ¥\u0085¼´µ\u008DÄµ\u009Dslzzl\rc\\YX#>z\u0019\u0017\u001D\u0004\u0018\u0010ö¢ÒùÕÁÀØ\u0093´¥µ", "kT}u}³Y,®\u0093"), Unscramble("", "'à\\>Ìµãà"));
            themeButton.HasMenu = true;
            themeButton.Pressed += new EventHandler<EventArgs>(OnThemeButtonPressed);

            themesHeader.PackEnd(themeButton);

            leftColumn.PackStart(themesHeader);
            // Created before the first RefreshThemeList call, which fills it.
            themeList = new ThemeListBox();
            themeList.WidthRequest = 150;
            themeList.HeightRequest = 180;
            // At this point Style is still empty, so this first fill matches themes against no
            // colors; the call after Style is read rebuilds the list correctly.
            RefreshThemeList();
            themeList.SelectionChanged += new EventHandler(OnThemeSelectionChanged);
            leftColumn.PackStart(themeList);
            // Initialized only after the settings and handlers above are attached, and before any
            // text is placed in the document.
            previewView.Editor.Initialize();
            previewWidget.WidthRequest = 800;
            previewWidget.HeightRequest = 291;

            var previewFrame = new FrameBox(previewWidget) { BorderWidth = 1, BorderColor = DialogColors.FrameBorder };
            rightColumn.PackStart(previewFrame, true, true);

            var previewText = BuildPreviewText();
            // Replaces the whole preview document with a copy of the caret block from
            // BuildPreviewText.
            previewView.Editor.Document.Replace(previewView.Editor.Document.FullRange, previewText);
            // The style of the block at the notes pane caret is the starting point for editing.
            var activeStyle = notesPane.Editor.GetBlockAt(notesPane.Editor.Caret.Position.Line).GetStyle();
            var tag = new StyleTag();
            // Serializing into a tag lets StyleTagExtra and Style both be read from one place.
            activeStyle.WriteTo(tag, true);
            StyleTagExtra = tag.GetAttribute(Unscramble("\u0007\u001Bãäê", "I'¯SÇ\n \nC»êôåJ£°¯\u0012"), Unscramble("\u0011\u0016ìòãû±ÔÃÕÌ×µ", ""));

            // Style now holds the caret block's colors, with null for each slot that tag leaves
            // out.
            Style.ReadFrom(tag);

            // Fills CurrentTheme before the list rebuild, so a "custom" entry inserted by
            // RefreshThemeList carries complete colors.
            FillMissingColors(Style);
            RefreshThemeList();
            // Becomes the picker's reference set, either the matching stored theme or the custom
            // CurrentTheme entry.
            var selectedTheme = (ColorTheme)themeList.SelectedItem;
            OriginalTheme.CopyFrom(selectedTheme);

            int tagStart, tagLength;
            // Only the start and length of the tag on styleLine are needed here; the found tag
            // itself is discarded.
            StyleTagParser.FindTag(previewView.Editor.Document.GetLine(styleLine), out tagStart, out tagLength);

            var from = new TextPosition(styleLine, tagStart);
            var to = new TextPosition(styleLine, tagStart + tagLength);
            // An empty Style leaves the preview's existing tag text untouched.
            if (!Style.IsEmpty)
            {
                bool changed;
                previewView.Editor.ReplaceText(tag.ToString(), from, to, out changed, true);
            }

            // Swatches are synced last, after Style has its final value.
            RefreshSwatches();
        }

        /// <summary>
        /// Opens the theme menu under the button; only on Mac does the dialog also track its open
        /// state.
        /// </summary>
        void OnThemeButtonPressed(object sender, EventArgs e)
        {
            themeMenu = ThemeMenuFactory.Popup(themeButton);
            if (OsInfo.IsMac)
            {
                themeButton.IsActive = true;
                menuOpen = true;
                // Each menu gets its own Closed handler, which clears the pressed look and lets
                // CanClose return true again.
                themeMenu.Closed += delegate { themeButton.IsActive = false; menuOpen = false; };
            }
        }

        void OnLinkClicking(object sender, LinkClickEventArgs e)
        {
            // Handled is set before any other code can act, so no preview link is followed.
            e.Handled = true;
        }

        /// <summary>
        /// Builds one caption-and-swatch row for a slot, wires its click handlers and stores the
        /// swatch in that slot's field.
        /// </summary>
        void AddColorRow(NoteThemeDialog.ColorSlot slot, VBox container)
        {
            var row = new HBox();
            string caption = null;
            // An unknown slot leaves caption null, so its label has no text.
            switch (slot)
            {
                case NoteThemeDialog.ColorSlot.Text:
                    caption = Localizer.GetText(Unscramble("Ó÷ÄÀÜÝï\u009C®´±\u0081¿\u009A\u009Clm!PrVNUK/2 1\u001F\u000C\u0006\u001E\n", "/«\u001B¡µ\u0099["), 0, false);
                    break;
                case NoteThemeDialog.ColorSlot.Heading:
                    caption = Localizer.GetText(Unscramble("ZLM_U&f\u001B7?\u0008\u000E&\u0011åêë»ÞÂÉÚßÍ©¸º¿¡\u0086\u009C\u0098\u008C", "6Y\u0098õ\u008F"), 0, false);
                    break;
                case NoteThemeDialog.ColorSlot.Background:
                    caption = Localizer.GetText(Unscramble("", "XÛßyqyÎÖUup1\u0080"), 0, false);
                    break;
                case NoteThemeDialog.ColorSlot.Secondary:
                    caption = Localizer.GetText(Unscramble("0\u0012ãåÿð°ñÍÑÖ¤\u009C§³°\u0081Å¾\u0090omLyqKY", ""), 0, false);
                    break;
                case NoteThemeDialog.ColorSlot.Link:
                    caption = Localizer.GetText(Unscramble("(\u001A\u001Bíçè¸ÉÅÉÞÜ\u0094¯«¸¹Í¬\u0098\u008Ass\\zkeEC]X4\"!5\u0006*\u001F\u001B\u0011÷", "À9Ï¢wY*"), 0, false);
                    break;
                case NoteThemeDialog.ColorSlot.Highlight:
                    caption = Localizer.GetText(Unscramble("#\u0007\u0014\u0010ìí¿ÌþÄÁÑïª¬½²ð£\u0085\u0081\u0089v[\u007F`\\DOX]3':89'\u0004\u001E\u0016ò", "l`TFîé\"¯\u0008\u0011Õ¸\u00A0"), 0, false);
                    break;
                case NoteThemeDialog.ColorSlot.Code:
                    caption = Localizer.GetText(Unscramble("\u0003'40\u000C\r_,\u001EäáñÏÊÌÝÒ\u0090\u0083¥¡©\u0095º\u0080\u0081±lbvYND@D", ".uï³Ú3Øå"), 0, false);
                    break;
                case NoteThemeDialog.ColorSlot.Quote:
                    caption = Localizer.GetText(Unscramble("CgtpLM\u001Fl^$!1\u000F\n\u000C\u001D\u0012PÃåáéÕëÀÚÈ©¥\u0094¶\u0092\u0082\u0089\u0087\u0093qevZOKAG", "Íj'§8øÙÔ¬ÞTëÌK\u000F"), 0, false);
                    break;
                case NoteThemeDialog.ColorSlot.Emphasis:
                    caption = Localizer.GetText(Unscramble("«\u009F\u009Cict4uIMZX\u0010#74\u0005I(\u001C\u000EðþÒ÷óÓÀÚù£ª»°¬\u008A\u0099\u009D\u009EAf|xl", ""), 0, false);
                    break;
                case NoteThemeDialog.ColorSlot.ListMarker:
                    caption = Localizer.GetText(Unscramble("£\u0087\u0094\u0090kl<MAEBPh+/<=q \u0004\u0006\u0008öÊÿûëÈÂÿÓ¯\u00AD\u008C¹±\u008B\u0099", "ù\u0087º«£"), 0, false);
                    break;
                default:
                    break;
            }

            var captionLabel = new DialogLabel(caption) { WidthRequest = 150 };
            row.PackStart(captionLabel);

            // Starts with SKColor.Empty; RefreshSwatches sets the real color or unset state later.
            var swatch = CreateSwatch(SKColor.Empty);
            row.PackStart(swatch);

            container.PackStart(row);
            // The whole row opens the picker on button release.
            row.ButtonReleased += CreateSwatchClickHandler(swatch, slot);

            // On Windows the swatch and label get their own release handlers as well as the row.
            if (OsInfo.IsWindows)
            {
                swatch.ButtonReleased += CreateSwatchClickHandler(swatch, slot);
                captionLabel.ButtonReleased += CreateSwatchClickHandler(swatch, slot);
            }

            // Without this assignment RefreshSwatches would find a null field for the slot.
            switch (slot)
            {
                case NoteThemeDialog.ColorSlot.Text:
                    textSwatch = swatch;
                    break;
                case NoteThemeDialog.ColorSlot.Heading:
                    headingSwatch = swatch;
                    break;
                case NoteThemeDialog.ColorSlot.Background:
                    backgroundSwatch = swatch;
                    break;
                case NoteThemeDialog.ColorSlot.Secondary:
                    secondarySwatch = swatch;
                    break;
                case NoteThemeDialog.ColorSlot.Link:
                    linkSwatch = swatch;
                    break;
                case NoteThemeDialog.ColorSlot.Highlight:
                    highlightSwatch = swatch;
                    break;
                case NoteThemeDialog.ColorSlot.Code:
                    codeSwatch = swatch;
                    break;
                case NoteThemeDialog.ColorSlot.Quote:
                    quoteSwatch = swatch;
                    break;
                case NoteThemeDialog.ColorSlot.Emphasis:
                    emphasisSwatch = swatch;
                    break;
                case NoteThemeDialog.ColorSlot.ListMarker:
                    listMarkerSwatch = swatch;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Repeats one pattern for all ten slots: a slot with a value shows that color, and a slot
        /// without one marks its swatch unset.
        /// </summary>
        void RefreshSwatches()
        {
            if (Style.TextColor.HasValue)
            {
                textSwatch.IsUnset = false;
                // WithAlpha(255) forces the swatch opaque, so a translucent style color still
                // shows as a solid sample.
                textSwatch.SwatchColor = ColorConversion.ToXwtColor(Style.TextColor.Value.WithAlpha(255));
            }
            else
            {
                textSwatch.IsUnset = true;
            }

            if (Style.HeadingColor.HasValue)
            {
                headingSwatch.IsUnset = false;
                headingSwatch.SwatchColor = ColorConversion.ToXwtColor(Style.HeadingColor.Value.WithAlpha(255));
            }
            else
            {
                headingSwatch.IsUnset = true;
            }

            if (Style.BackgroundColor.HasValue)
            {
                backgroundSwatch.IsUnset = false;
                backgroundSwatch.SwatchColor = ColorConversion.ToXwtColor(Style.BackgroundColor.Value.WithAlpha(255));
            }
            else
            {
                backgroundSwatch.IsUnset = true;
            }

            if (Style.SecondaryColor.HasValue)
            {
                secondarySwatch.IsUnset = false;
                secondarySwatch.SwatchColor = ColorConversion.ToXwtColor(Style.SecondaryColor.Value.WithAlpha(255));
            }
            else
            {
                secondarySwatch.IsUnset = true;
            }

            if (Style.LinkColor.HasValue)
            {
                linkSwatch.IsUnset = false;
                linkSwatch.SwatchColor = ColorConversion.ToXwtColor(Style.LinkColor.Value.WithAlpha(255));
            }
            else
            {
                linkSwatch.IsUnset = true;
            }

            if (Style.HighlightColor.HasValue)
            {
                highlightSwatch.IsUnset = false;
                highlightSwatch.SwatchColor = ColorConversion.ToXwtColor(Style.HighlightColor.Value.WithAlpha(255));
            }
            else
            {
                highlightSwatch.IsUnset = true;
            }

            if (Style.CodeColor.HasValue)
            {
                codeSwatch.IsUnset = false;
                codeSwatch.SwatchColor = ColorConversion.ToXwtColor(Style.CodeColor.Value.WithAlpha(255));
            }
            else
            {
                codeSwatch.IsUnset = true;
            }

            if (Style.QuoteColor.HasValue)
            {
                quoteSwatch.IsUnset = false;
                quoteSwatch.SwatchColor = ColorConversion.ToXwtColor(Style.QuoteColor.Value.WithAlpha(255));
            }
            else
            {
                quoteSwatch.IsUnset = true;
            }

            if (Style.EmphasisColor.HasValue)
            {
                emphasisSwatch.IsUnset = false;
                emphasisSwatch.SwatchColor = ColorConversion.ToXwtColor(Style.EmphasisColor.Value.WithAlpha(255));
            }
            else
            {
                emphasisSwatch.IsUnset = true;
            }

            if (Style.ListMarkerColor.HasValue)
            {
                listMarkerSwatch.IsUnset = false;
                listMarkerSwatch.SwatchColor = ColorConversion.ToXwtColor(Style.ListMarkerColor.Value.WithAlpha(255));
            }
            else
            {
                listMarkerSwatch.IsUnset = true;
            }
        }

        /// <summary>
        /// Width 12 and height 14 are requested after construction; the constructor's numeric
        /// arguments are passed as they stand.
        /// </summary>
        ColorSwatch CreateSwatch(SKColor color)
        {
            var swatch = new ColorSwatch(ColorConversion.ToXwtColor(color), 6, 6, 8);
            swatch.HeightRequest = 14;
            swatch.WidthRequest = 12;
            return swatch;
        }

        /// <summary>
        /// Returns a new closure per row, capturing that row's swatch and slot, so each handler
        /// edits only its own slot.
        /// </summary>
        EventHandler<ButtonEventArgs> CreateSwatchClickHandler(ColorSwatch swatch, NoteThemeDialog.ColorSlot slot)
        {
            return delegate(object sender, ButtonEventArgs e)
            {

                // Stays default(ArgbColor) for a slot no case matches.
                ArgbColor defaultColor = default(ArgbColor);

                // Disposing the old picker keeps at most one open and also restores its row's
                // background through the Disposed handler.
                if (colorPicker != null)
                    colorPicker.Dispose();

                // The default offered by the picker is OriginalTheme's color for this slot, made
                // opaque by ToArgbColor.
                switch (slot)
                {
                    case NoteThemeDialog.ColorSlot.Text:
                        defaultColor = ToArgbColor(OriginalTheme.TextColor);
                        break;
                    case NoteThemeDialog.ColorSlot.Heading:
                        defaultColor = ToArgbColor(OriginalTheme.HeadingColor);
                        break;
                    case NoteThemeDialog.ColorSlot.Background:
                        defaultColor = ToArgbColor(OriginalTheme.BackgroundColor);
                        break;
                    case NoteThemeDialog.ColorSlot.Secondary:
                        defaultColor = ToArgbColor(OriginalTheme.SecondaryColor);
                        break;
                    case NoteThemeDialog.ColorSlot.Link:
                        defaultColor = ToArgbColor(OriginalTheme.LinkColor);
                        break;
                    case NoteThemeDialog.ColorSlot.Highlight:
                        defaultColor = ToArgbColor(OriginalTheme.HighlightColor);
                        break;
                    case NoteThemeDialog.ColorSlot.Code:
                        defaultColor = ToArgbColor(OriginalTheme.CodeColor);
                        break;
                    case NoteThemeDialog.ColorSlot.Quote:
                        defaultColor = ToArgbColor(OriginalTheme.QuoteColor);
                        break;
                    case NoteThemeDialog.ColorSlot.Emphasis:
                        defaultColor = ToArgbColor(OriginalTheme.EmphasisColor);
                        break;
                    case NoteThemeDialog.ColorSlot.ListMarker:
                        defaultColor = ToArgbColor(OriginalTheme.ListMarkerColor);
                        break;

                    default:
                        break;
                }

                // The picker starts at the swatch's present color, with the slot default passed
                // alongside.
                colorPicker = new ColorPickerWindow(swatch, ColorUtil.ToArgb(swatch.SwatchColor), defaultColor, true, 0, -8);
                // Runs each time the user confirms a color, as long as this picker lives.
                colorPicker.ColorChosen += delegate
                {
                    // Any pick cancels the reset state set by ResetToDefault.
                    IsDefault = false;
                    swatch.IsUnset = false;
                    swatch.SwatchColor = ColorUtil.FromArgb(colorPicker.SelectedColor);

                    switch (slot)
                    {
                        case NoteThemeDialog.ColorSlot.Text:
                            // When the pick equals the default, Style takes OriginalTheme's own
                            // color, alpha included. With an original text color of alpha 128 and
                            // RGB 10,20,30, the default is 255,10,20,30, and picking exactly that
                            // stores the alpha-128 color.
                            if (colorPicker.SelectedColor == defaultColor)
                                Style.TextColor = OriginalTheme.TextColor;
                            else
                                Style.TextColor = ColorConversion.ToSKColor(swatch.SwatchColor);
                            break;
                        case NoteThemeDialog.ColorSlot.Heading:
                            if (colorPicker.SelectedColor == defaultColor)
                                Style.HeadingColor = OriginalTheme.HeadingColor;
                            else
                                Style.HeadingColor = ColorConversion.ToSKColor(swatch.SwatchColor);
                            break;
                        case NoteThemeDialog.ColorSlot.Background:
                            if (colorPicker.SelectedColor == defaultColor)
                                Style.BackgroundColor = OriginalTheme.BackgroundColor;
                            else
                                Style.BackgroundColor = ColorConversion.ToSKColor(swatch.SwatchColor);
                            break;
                        case NoteThemeDialog.ColorSlot.Secondary:
                            if (colorPicker.SelectedColor == defaultColor)
                                Style.SecondaryColor = OriginalTheme.SecondaryColor;
                            else
                                Style.SecondaryColor = ColorConversion.ToSKColor(swatch.SwatchColor);
                            break;
                        case NoteThemeDialog.ColorSlot.Link:
                            if (colorPicker.SelectedColor == defaultColor)
                                Style.LinkColor = OriginalTheme.LinkColor;
                            else
                                Style.LinkColor = ColorConversion.ToSKColor(swatch.SwatchColor);
                            break;
                        case NoteThemeDialog.ColorSlot.Highlight:
                            if (colorPicker.SelectedColor == defaultColor)
                                Style.HighlightColor = OriginalTheme.HighlightColor;
                            else
                                Style.HighlightColor = ColorConversion.ToSKColor(swatch.SwatchColor);
                            break;
                        case NoteThemeDialog.ColorSlot.Code:
                            if (colorPicker.SelectedColor == defaultColor)
                                Style.CodeColor = OriginalTheme.CodeColor;
                            else
                                Style.CodeColor = ColorConversion.ToSKColor(swatch.SwatchColor);
                            break;
                        case NoteThemeDialog.ColorSlot.Quote:
                            if (colorPicker.SelectedColor == defaultColor)
                                Style.QuoteColor = OriginalTheme.QuoteColor;
                            else
                                Style.QuoteColor = ColorConversion.ToSKColor(swatch.SwatchColor);
                            break;
                        case NoteThemeDialog.ColorSlot.Emphasis:
                            if (colorPicker.SelectedColor == defaultColor)
                                Style.EmphasisColor = OriginalTheme.EmphasisColor;
                            else
                                Style.EmphasisColor = ColorConversion.ToSKColor(swatch.SwatchColor);
                            break;
                        case NoteThemeDialog.ColorSlot.ListMarker:
                            if (colorPicker.SelectedColor == defaultColor)
                                Style.ListMarkerColor = OriginalTheme.ListMarkerColor;
                            else
                                Style.ListMarkerColor = ColorConversion.ToSKColor(swatch.SwatchColor);
                            break;

                        default:
                            break;
                    }

                    // The preview is rewritten first, then the list is rebuilt against the new
                    // Style so its selection moves to a matching theme or to the custom entry.
                    UpdatePreview();
                    RefreshThemeList();
                };
                // The swatch's parent is the HBox row built by AddColorRow.
                var row = (HBox)swatch.Parent;
                var previousBackground = row.BackgroundColor;
                row.BackgroundColor = DialogColors.SelectedRow;
                // Highlights the row while the picker is alive and restores the saved background
                // when it is disposed.
                colorPicker.Disposed += delegate
                {
                    row.BackgroundColor = previousBackground;
                };
                colorPicker.Show();
            };
        }

        /// <summary>
        /// Applies the theme chosen in the list to Style, the swatches and the preview.
        /// </summary>
        void OnThemeSelectionChanged(object sender, EventArgs e)
        {
            var theme = (ColorTheme)themeList.SelectedItem;
            // Category header rows carry a null item and are ignored.
            if (theme != null)
            {
                // Every theme except the one whose name equals this string also becomes the
                // picker's reference set.
                if (theme.Name != Unscramble("þ±¸¦¶\u008D", "Þ]¶Ês\u009A\u0004!Ã"))
                {
                    OriginalTheme.CopyFrom(theme);
                }
                ApplyTheme(theme);
            }
        }

        /// <summary>
        /// Blocks closing while the Mac theme menu is open; on other platforms menuOpen stays
        /// false.
        /// </summary>
        public override bool CanClose
        {
            get
            {
                return !menuOpen;
            }
        }

        /// <summary>
        /// Chained onto the preview's Clicked in BuildLayout; it takes no action.
        /// </summary>
        public void OnEditorClick(float x, float y, TextPosition position)
        {
        }

        /// <summary>
        /// Rebuilds the list under three category headers, naming CurrentTheme after a stored theme
        /// that matches Style, or inserting CurrentTheme as a custom entry at the top.
        /// </summary>
        void RefreshThemeList()
        {
            themeList.Items.Clear();
            // Stays true unless some stored theme matches Style.
            var isCustom = true;
            var themeNames = themeStore.GetThemeNames();
            // Each category pass walks every theme name, so each theme is loaded once per
            // category, three times in all.
            foreach (var category in new string[] { Unscramble("", "\u0017Ë1ES\u0091}Ö«°àâ»"), Unscramble("\u00146,\u000E", "ï`G¸"), Unscramble("¦\u0092\u0080", "Ô\u008BÉ¶\u0091") })
            {

                var categoryTitle = Localizer.GetText(Unscramble("", "¸\u0092©\u001B\u008C") + category, 0, false);
                // A null item marks a header row, which OnThemeSelectionChanged and
                // SelectCurrentTheme skip.
                themeList.Items.Add(null, categoryTitle);

                foreach (var themeName in themeNames)
                {
                    ColorTheme theme = themeStore.LoadTheme(themeName);
                    if (theme.Category == category)
                    {
                        var displayName = Unscramble("¶½\u0084\u008B", "/\u00A0éÜ$\tb\r") + themeName;
                        themeList.Items.Add(theme, displayName);
                        // When several themes match, the last one listed wins, because each match
                        // overwrites the name.
                        if (theme.Matches(Style))
                        {
                            isCustom = false;
                            CurrentTheme.Name = theme.Name;
                        }
                    }
                }
            }

            // The entry is the CurrentTheme object itself, so later changes to CurrentTheme also
            // change the list item.
            if (isCustom)
            {
                CurrentTheme.Name = Localizer.GetText(Unscramble("", "\u0085ùß\u000B¤¯\u008B"), 0, false);
                themeList.Items.Insert(0, CurrentTheme, CurrentTheme.Name);
            }   

            // Selection is done by name, after all rows exist.
            SelectCurrentTheme();
        }

        /// <summary>
        /// Selects the first theme row whose name equals CurrentTheme.Name, skipping header rows;
        /// with no match the selection is left unchanged.
        /// </summary>
        void SelectCurrentTheme()
        {
            foreach (var item in themeList.Items)
            {
                var theme = item as ColorTheme;

                if (theme == null)
                    continue;

                if (theme.Name == CurrentTheme.Name)
                {
                    themeList.SelectedItem = theme;
                    themeList.ScrollToRow(themeList.SelectedRow);
                    break;
                }
            }
        }

        /// <summary>
        /// Drops the source alpha and forces 255, so defaults given to the picker are always
        /// opaque.
        /// </summary>
        static ArgbColor ToArgbColor(SKColor color)
        {
            return ArgbColor.FromArgb(255, color.Red, color.Green, color.Blue);
        }

        /// <summary>
        /// Writes Style into the preview's style tag, then re-resolves CurrentTheme and reformats.
        /// </summary>
        void UpdatePreview()
        {

            int tagStart, tagLength;
            // The returned tag only decides between replacing it and appending; the new text
            // always comes from Style.
            var existingTag = StyleTagParser.FindTag(previewView.Editor.Document.GetLine(styleLine), out tagStart, out tagLength);
            var from = new TextPosition(styleLine, tagStart);
            var to = new TextPosition(styleLine, tagStart + tagLength);

            var tag = new StyleTag();
            Style.WriteTo(tag, true);

            bool changed;
            // With an existing tag, its span on styleLine is replaced by the new tag text.
            if (existingTag != null)
            {
                previewView.Editor.ReplaceText(tag.ToString(), from, to, out changed, true);
            }
            else 
            {
                // With no tag found, the new tag is appended at the end of styleLine.
                var lineEnd = new TextPosition(styleLine, previewView.Editor.Document.GetLine(styleLine).Length);
                previewView.Editor.ReplaceText(tag.ToString(), lineEnd, lineEnd, out changed, true);
            }

            // Keeps CurrentTheme in step with Style, using editor defaults for any slot Style
            // leaves null.
            FillMissingColors(Style);
            previewView.Editor.Reformat();
        }

        /// <summary>
        /// Copies all ten colors of theme into Style, then refreshes the swatches and preview.
        /// </summary>
        void ApplyTheme(ColorTheme theme)
        {
            Style.TextColor = theme.TextColor;
            Style.HeadingColor = theme.HeadingColor;
            Style.BackgroundColor = theme.BackgroundColor;
            Style.SecondaryColor = theme.SecondaryColor;
            Style.HighlightColor = theme.HighlightColor;
            Style.LinkColor = theme.LinkColor;
            Style.CodeColor = theme.CodeColor;
            Style.EmphasisColor = theme.EmphasisColor;
            Style.QuoteColor = theme.QuoteColor;
            Style.ListMarkerColor = theme.ListMarkerColor;
            // Works on a clone, so later edits and fills leave the list's theme object unchanged.
            CurrentTheme = theme.Clone();
            RefreshSwatches();
            UpdatePreview();
        }

        /// <summary>
        /// Resolves each slot to style's color or an editor default and stores it in CurrentTheme,
        /// leaving style unchanged.
        /// </summary>
        void FillMissingColors(NoteStyle style)
        {
            var defaults = previewView.Editor.DefaultColors;
            // Several slots share defaults: with everything null, Text and Quote both get
            // DefaultText, Heading and Emphasis get DefaultAccent, and Secondary and ListMarker
            // get DefaultMuted.
            CurrentTheme.TextColor = style.TextColor.HasValue ? style.TextColor.Value : defaults.DefaultText;
            CurrentTheme.HeadingColor = style.HeadingColor.HasValue ? style.HeadingColor.Value : defaults.DefaultAccent;
            CurrentTheme.BackgroundColor = style.BackgroundColor.HasValue ? style.BackgroundColor.Value : defaults.DefaultBackground;
            CurrentTheme.SecondaryColor = style.SecondaryColor.HasValue ? style.SecondaryColor.Value : defaults.DefaultMuted;
            CurrentTheme.HighlightColor = style.HighlightColor.HasValue ? style.HighlightColor.Value : defaults.DefaultHighlight;
            CurrentTheme.LinkColor = style.LinkColor.HasValue ? style.LinkColor.Value : defaults.DefaultLink;
            CurrentTheme.CodeColor = style.CodeColor.HasValue ? style.CodeColor.Value : defaults.DefaultCode;
            CurrentTheme.EmphasisColor = style.EmphasisColor.HasValue ? style.EmphasisColor.Value : defaults.DefaultAccent;
            CurrentTheme.QuoteColor = style.QuoteColor.HasValue ? style.QuoteColor.Value : defaults.DefaultText;
            CurrentTheme.ListMarkerColor = style.ListMarkerColor.HasValue ? style.ListMarkerColor.Value : defaults.DefaultMuted;
        }

        /// <summary>
        /// Clears every color so the block falls back to editor defaults, keeping only
        /// StyleTagExtra in the preview tag.
        /// </summary>
        public void ResetToDefault()
        {
            IsDefault = true;
            // A new NoteStyle has no colors, so RefreshSwatches marks every swatch unset.
            Style = new NoteStyle();
            RefreshSwatches();

            int tagStart, tagLength;
            var existingTag = StyleTagParser.FindTag(previewView.Editor.Document.GetLine(styleLine), out tagStart, out tagLength);

            // With no tag in the preview, only Style is rebuilt from the extra attribute; the
            // preview text and CurrentTheme are left as they were.
            if (existingTag == null)
            {
                var emptyTag = new StyleTag();
                emptyTag.SetAttribute(Unscramble("Ê¤®¿¿", "Ó\u001E]oF\u0017"), Unscramble("\u009DiaavL\u0004G^Z1$ ", "9\u000CÀøÞX\u0018"), StyleTagExtra);
                Style.ReadFrom(emptyTag);
                return;
            }

            // With a tag present, its span is replaced by a tag that carries only the extra
            // attribute.
            var from = new TextPosition(styleLine, tagStart);
            var to = new TextPosition(styleLine, tagStart + tagLength);

            var tag = new StyleTag();
            tag.SetAttribute(Unscramble("B\\&'7", "\u0096ùßÅæzæCp\u00848"), Unscramble("¶½\u008E´É\u009Bg", "ûºô\u0097ÎÆÚ¼P*@S"), StyleTagExtra);

            Style.ReadFrom(tag);

            bool changed;
            previewView.Editor.ReplaceText(tag.ToString(), from, to, out changed, true);
            previewView.Editor.Reformat();
        }

        /// <summary>
        /// Exports CurrentTheme's resolved colors, not the nullable Style values.
        /// </summary>
        public void CopyThemeToClipboard()
        {
            Clipboard.SetText(SerializeTheme());
        }

        /// <summary>
        /// Returns null when the clipboard has no text or its text cannot be deserialized.
        /// </summary>
        public ColorTheme GetThemeFromClipboard()
        {
            bool hasText = Clipboard.ContainsText();
            if (hasText)
            {
                string text = Clipboard.GetText();
                ColorTheme theme = null;
                try
                {
                    // Any exception from Deserialize is caught below, so bad clipboard text is
                    // logged rather than thrown.
                    theme = ColorTheme.Deserialize(text);
                }
                catch (Exception ex)
                {
                    // Logs the exception text followed by the clipboard text.
                    Log.Warn(LogFormat.Format(Unscramble("*óçíúøÉ\u008BÂØ²´§»»Ã\u0089\u009D\u0091peatnG\nE]G2G", "\u0092æf\u009A>öDH¶") + $"{ex}{Unscramble("", "\u000BÈgc\u0016äëù\u0002")}{text}", new object[] { }), 658);

                }

                return theme;

            }

            return null;
        }

        /// <summary>
        /// Applies a theme from the clipboard and makes it the picker's reference set; when nothing
        /// usable is there, nothing changes.
        /// </summary>
        public void PasteThemeFromClipboard()
        {
            var theme = GetThemeFromClipboard();
            if (theme != null)
            {
                ApplyTheme(theme);
                // Runs after ApplyTheme, so the picker defaults follow the pasted theme.
                OriginalTheme.CopyFrom(theme);
                RefreshThemeList();
            }
        }

        public string SerializeTheme()
        {
            return CurrentTheme.Serialize();
        }

        /// <summary>
        /// Applies a theme from serialized text; text that fails to deserialize shows an error
        /// message and is logged, with no other change.
        /// </summary>
        public void ImportTheme(string text)
        {
            ColorTheme theme = null;
            try
            {
                theme = ColorTheme.Deserialize(text);
            }
            catch (Exception ex)
            {
                // The error is shown to the user before the details are logged.
                messages.ShowError(Localizer.GetText(Unscramble("\u000F;8\u000C\u0008\t[(âèýýËÎÈÙÞì\u0080½§±\u0097\u0098£\u009BpzuGlJN__,", "êm\u009AXÕ½ß`|vý\u0096"), 0, false), Localizer.GetText(Unscramble("", ""), 1, false));
                Log.Error(LogFormat.Format(Unscramble("\"\u0007\u001A\u001A\u0019¤åýí\u0080×ÏÇÏ¦ê¿·«\u0083\u009EÔ\u0088ws}}?@DX^lC", "") + $"{ex}{Unscramble("", "åÊC6\u0099\u008F?/¥ä#[ì^")}{text}", new object[] { }), 686);

            }

            // theme stays null after a failed parse, so nothing is applied.
            if (theme != null)
            {
                // ApplyTheme below sets CurrentTheme again to a clone of theme.
                CurrentTheme = ColorTheme.Deserialize(text);
                OriginalTheme.CopyFrom(theme);
                ApplyTheme(theme);
                RefreshThemeList();
            }
        }

        /// <summary>
        /// Builds the preview text from the caret block: a tag-prefixed first line, then the rest
        /// of the block line by line.
        /// </summary>
        string BuildPreviewText()
        {
            var builder = new StringBuilder();
            var block = notesPane.Editor.GetBlockAt(notesPane.Editor.Caret.Position.Line);
            int startLine = block.StartLine;
            int endLine = block.EndLine;
            string firstLine = notesPane.Editor.Document.GetLine(startLine);
            string header;
            // When the first line does not parse as a valid header, only the part from its first
            // '|' on, including the '|', follows the tag prefix.
            if (StyleTagParser.TryParseHeader(firstLine, out header) != TagParseResult.Valid)
            {
                int separator = firstLine.IndexOf('|');
                string rest = firstLine.Substring(separator, firstLine.Length - separator);
                builder.Append(StyleTagParser.TagPrefix);
                builder.Append(rest + Unscramble("w", ""));
            }
            else
            {
                builder.Append(StyleTagParser.TagPrefix);
                // A valid header line is kept whole after the prefix.
                builder.Append(firstLine + Unscramble("×", "Mb|±"));
            }

            // endLine is inclusive; each following line of the block is added with a separator
            // string after it.
            for (int line = startLine + 1; line <= endLine; line++)
            {
                builder.Append(notesPane.Editor.Document.GetLine(line));
                builder.Append(Unscramble("í", "ÑccO]¹"));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Created once for the whole class, when the type is first used.
        /// </summary>
        protected static readonly ILogger Log = LogManager.GetLogger(Unscramble("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002}U5-<\u00025\u0001\u0006\u0017=éæâúû", ""));

        /// <summary>
        /// Each slot is handled by name in AddColorRow, the click handler, RefreshSwatches,
        /// ApplyTheme and FillMissingColors, so a new slot needs a case or line in each.
        /// </summary>
        enum ColorSlot
        {
            Text,
            Heading,
            Background,
            Secondary,
            Link,
            Highlight,
            Code,
            Quote,
            Emphasis,
            ListMarker
        }
    }
}
