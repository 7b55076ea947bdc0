/*
 * Builds a dialog with an options column on the left and a preview on the right, for saving the
 * given topics to a file in the format picked from a list. Each option checkbox is loaded from,
 * and written back to, static members of _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx, and
 * most toggles then call RefreshPreview to rebuild the preview document from the topics' text.
 * UpdateFormat runs after each format or filter change: it shows either the rendered preview or a
 * plain text view, fills that text view for Markdown and plain text, and shows only the controls
 * that apply to the chosen format. OnSave asks for a file name and then calls ExportAsync, which
 * can rewrite link references in the preview document before handing off to the writer for the
 * selected format. The PDF and HTML writers work from the preview document, and the Markdown and
 * plain text writers save whatever the text view holds.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Ixlerio._xx_x_x_xx_xxxxxx__x_x._x_x_xx__xx_x_xxxxx;
    using WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_;
    using WelreLio.___xx_x_x_x_x__xx____x__;
    using WelreLio.___xx_x_x_x_x__xx____x__._x____xxx__xxx_xx___x_;
    using WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_;
    using WelreLio.___xx_x_x_x_x__xx____x__._x_xxx_xx_x_xxx_xxxx__;
    using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
    using Xwt;
    using Ixlerio._xx_x_x_xx_xxxxxx__x_x;
    using Ixlerio.__xxx__x_x___xxx___x__x_;
    using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;

    /// <summary>
    /// Dialog that exports one or more topics to PDF, HTML, Markdown or plain text.
    /// </summary>
    public class _xx_xxx_x__xx_xx_xxxx_x : _x___x__xxxxxxxxx__x_
    {
        /// <summary>
        /// The topics to export, in the order they are written into the preview; a count above one
        /// adds the multi-topic options to the panel.
        /// </summary>
        private readonly IReadOnlyList<System.Guid> topicIds;
        /// <summary>
        /// Used to look up each topic's text, its folder and its thought, and to resolve links at
        /// export time.
        /// </summary>
        private readonly WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx brain;

        /// <summary>
        /// The rendered preview used for PDF and HTML; its document is the source for the PDF and
        /// HTML exporters and for the Markdown and plain text generation in UpdateFormat.
        /// </summary>
        private Ixlerio.__xxx__x_x___xxx___x__x_.IIxlerioWrapperView previewView;
        /// <summary>
        /// Holds generated Markdown or plain text; SaveMarkdown and SavePlainText write out its
        /// whole document, so anything typed into it is saved too.
        /// </summary>
        private Ixlerio.__xxx__x_x___xxx___x__x_.IIxlerioWrapperView textView;
        private FrameBox previewFrame;
        private FrameBox textFrame;
        private Widget previewWidget;
        private Widget textWidget;
        private VBox previewBox;
        private VBox textBox;
        /// <summary>
        /// The theme applied to both views, with the dark mode setting, when they are created, when
        /// dark mode is toggled and when exporting to PDF.
        /// </summary>
        private Ixlerio.__xxx__x_x___xxx___x__x_.__x_xx____xxxxx_xxxx__x theme;
        private ListBox formatList;
        private CheckBox contentCheck;
        /// <summary>
        /// The content checkbox state from before a text format disabled it, restored when a rich
        /// format is chosen again.
        /// </summary>
        private bool savedContentState;
        private const int PreviewHeight = 600;

        private _____xx___x_____x_x__x_x sizeButton;
        private CheckBox separatorCheck;
        private _xxxx_x___xx_xxxxx___xxx sizeLabel;

        /// <summary>
        /// Shorthand for the preview view's document, which RefreshPreview clears and refills and
        /// which every exporter reads.
        /// </summary>
        private Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x_xxx_xxx__xxx__xx__x PreviewDocument =>
            previewView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__;

        /// <summary>
        /// A field initializer, so the title text is fetched before the constructor body runs and
        /// is ready when BuildUi sets Title.
        /// </summary>
        private string dialogTitle =
            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "",
                "R\u000CÖ\u000F\"î\u0099µÍ_áÈyE"));

        /// <summary>
        /// Controls that apply only to PDF; UpdateFormat shows them only when Pdf is selected.
        /// </summary>
        private List<Widget> listWidgets = new List<Widget>();
        /// <summary>
        /// Controls shown only for Markdown, where the selection-only filter applies.
        /// </summary>
        private List<Widget> filterWidgets = new List<Widget>();

        public _xx_xxx_x__xx_xx_xxxx_x(WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx brain,
            IReadOnlyList<System.Guid> topicIds,
            Ixlerio.__xxx__x_x___xxx___x__x_.__x_xx____xxxxx_xxxx__x theme)
        {
            // The fields must be set before BuildUi, which reads topicIds to decide which options
            // to add and theme to style both views.
            this.brain = brain;
            this.topicIds = topicIds;
            this.theme = theme;

            BuildUi();
        }

        /// <summary>
        /// Makes a 24 by 24 icon button whose tooltip is looked up in the localization table.
        /// </summary>
        private static _____xx___x_____x_x__x_x CreateButton(
            string icon,
            string tooltip)
        {
            return new _____xx___x_____x_x__x_x(icon)
            {
                TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(tooltip),
                WidthRequest = 24,
                HeightRequest = 24
            };
        }

        /// <summary>
        /// Label text built from a localized caption, a fixed fragment, the preview view's current
        /// size value and a closing fragment; it reads previewView, so it can only be used after
        /// BuildUi has created that view.
        /// </summary>
        private string SizeText =>
            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "ÆàñûñÂ\u0082ðÈ¤©»³\u0099\u008B\u0088\u0087\u0094df{8IASFj)=+",
                "Dc*°")) +
            Unscramble(
                "RO",
                ":\u001Dð ") +
            previewView._x_x_xxxx_xxx_x_xxxxx_x_.__x__x_xxx__x_x__xx_x___.ToString() +
            Unscramble(
                "©",
                "");

        /// <summary>
        /// Passes four fixed style values to the preview view; it is run once during setup and
        /// again after every size change.
        /// </summary>
        private void ApplyPreviewStyle()
        {
            previewView._x_x_xxxx_xxx_x_xxxxx_x_._xx____xxx__xxx_xx__x_x_(
                Ixlerio._x__xxxx_x__xxx_xxx.___x__xxxxx_xx_x__x__x_x,
                Ixlerio._x__xxxx_x__xxx_xxx.__xxx__x__x__x_xx__x_xx,
                Ixlerio._x__xxxx_x__xxx_xxx.__x__xxxxxx_x_xx___xxx_,
                Ixlerio._x__xxxx_x__xxx_xxx.__xx_____x_x____x__xxx_);
        }

        /// <summary>
        /// Style is reapplied after the size changes so the preview shows the new size.
        /// </summary>
        private void OnPreviewSizeChanged()
        {
            ApplyPreviewStyle();
        }

        // ============================================================
        //  UI  — left: options, right: preview
        // ============================================================

        private void BuildUi()
        {
            // Everything below is built in one pass; the checkbox handlers use previewView and
            // textView, which are created later in this method, and they can only fire once the
            // dialog is shown.
            Title = dialogTitle;

            //   left  = options    right = preview
            var root = new HBox();
            Content = root;

            var left = new VBox();
            root.PackStart(left);

            var right = new VBox { Spacing = 0 };
            root.PackStart(right);

            // With several topics a count caption heads the panel; the separator, combine and page
            // break options below are added under the same condition.
            if (topicIds.Count > 1)
            {
                var countLabel = new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                    "òÔ¥§½¾Î¤\u009C\u0090\u009DpnVvCRCPR7d\u00186,\u0012\u001F\u0001\u0018öàÿùí",
                    "+{)æ\r²\u0007%"))) { MarginBottom = 20 };
                left.PackStart(countLabel);
            }

            // ── content options ──────────────────
            var optionsHeader = new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "",
                "\u0014©Ê\u001EQ")));
            optionsHeader.Font = optionsHeader.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            left.PackStart(optionsHeader);

            var nameCheck = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "ù\u00ADª¾¶\u0087É\u00AD\u0087\u0099e\u007Fw]OD[XY->\u007F\u000C7\t\u0018\u0013\u0013öÝùãòÀß",
                "Ã^MNòý\u00055Z")));
            left.PackStart(nameCheck);
            // Each checkbox starts from its stored setting, and its handler writes the new state
            // back and rebuilds the preview so the change shows at once.
            nameCheck.State = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_xxx_x_______xx___x_x ? CheckBoxState.On : CheckBoxState.Off;
            nameCheck.Toggled += delegate
            {
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_xxx_x_______xx___x_x = nameCheck.State == CheckBoxState.On;
                RefreshPreview();
            };

            var labelCheck = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "MyvrJK\u001Dy3-.\"8 \u0004\u0011\u000Cíâàá²÷ÂÞÍØ®¹\u0098º\u0080\u008C\u009C\u0084",
                "j\u000BÖ¼\u00063e å")));
            left.PackStart(labelCheck);
            labelCheck.State = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_xxx_xx___________xx ? CheckBoxState.On : CheckBoxState.Off;
            labelCheck.Toggled += delegate
            {
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_xxx_xx___________xx = labelCheck.State == CheckBoxState.On;
                RefreshPreview();
            };

            // Kept in a field because UpdateFormat disables it and restores it as the format
            // changes.
            contentCheck = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "«\u009F\u009Cict4bZJWI!\u000F=:\u0015\n\u000B\u001B\u0008\u00ADÆøöôÕìÚß\u008F¬¾£·\u008A\u0082\u0080",
                "ò¿Çu@û\u0017^\u009D¬")));
            left.PackStart(contentCheck);
            contentCheck.State = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x__x____xx_xx___x__ ? CheckBoxState.On : CheckBoxState.Off;
            contentCheck.Toggled += delegate
            {
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x__x____xx_xx___x__ = contentCheck.State == CheckBoxState.On;
                RefreshPreview();
            };

            if (topicIds.Count > 1)
            {
                // Stored in a field so the page break handler further down can enable or disable
                // it; both exist only when more than one topic is shown, so that handler never
                // sees a null field.
                separatorCheck = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                    "wS $ 1s'\u0019\u0017\u0018ôâÊúÿÖÇÔÖËè\u0085»©\u008B\u0093\u009F\u0099\u008AgaFnNLC",
                    "\u0013hß×¶ø¦")));
                left.PackStart(separatorCheck);
                separatorCheck.State = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xxx_x_x__x_x____x__x ? CheckBoxState.On : CheckBoxState.Off;
                separatorCheck.Toggled += delegate
                {
                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xxx_x_x__x_x____x__x = separatorCheck.State == CheckBoxState.On;
                    RefreshPreview();
                };
            }

            var resolveLinksCheck = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "öÐ¡«¡²ò\u00A0\u0098\u0094\u0099tbJz\u007FVGTVKh\u0018'>5\u000C\u0012#\u0016êùôòÕýýúÎ",
                "Íìæ\u0011y²\u0005")));
            left.PackStart(resolveLinksCheck);
            resolveLinksCheck.State = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x__x_xxx___xxx_x____x__ ? CheckBoxState.On : CheckBoxState.Off;
            // Only the setting is stored; link references are resolved at export time in
            // ExportAsync, so the preview is not rebuilt.
            resolveLinksCheck.Toggled += delegate
            {
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x__x_xxx___xxx_x____x__ = resolveLinksCheck.State == CheckBoxState.On;
            };

            var darkModeCheck = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "",
                "Þ\u009A\u0081v 2\u00AD>-57b")));
            left.PackStart(darkModeCheck);
            darkModeCheck.State = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.______x_____x__xxx_x__x ? CheckBoxState.On : CheckBoxState.Off;
            // Dark mode restyles both views and recomputes both boxes' background colors from the
            // views' styles, but leaves the preview content as it is.
            darkModeCheck.Toggled += delegate
            {
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.______x_____x__xxx_x__x = darkModeCheck.State == CheckBoxState.On;
                previewView._x_x_xxxx_xxx_x_xxxxx_x_.__xx__x___x_x_xx____x__(
                    theme,
                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.______x_____x__xxx_x__x);
                textView._x_x_xxxx_xxx_x_xxxxx_x_.__xx__x___x_x_xx____x__(
                    theme,
                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.______x_____x__xxx_x__x);
                previewBox.BackgroundColor = __x___xxxx__x_xxx_x__xxx.__xx____xx_x__xxx__x___(
                    previewView._x_x_xxxx_xxx_x_xxxxx_x_.___xx__x____xxx___xx____._x____xx__x___x__x___xx_);
                textBox.BackgroundColor = __x___xxxx__x_xxx_x__xxx.__xx____xx_x__xxx__x___(
                    textView._x_x_xxxx_xxx_x_xxxxx_x_.___xx__x____xxx___xx____._x____xx__x___x__x___xx_);
            };

            if (topicIds.Count > 1)
            {
                var combineCheck = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                    "\u0094¾¿\u0089\u0083\u0094ÔA{uvj@h\\Y4%*8)J&\u0007\u0015ôîÚýóÖÍÙÌë§¯¸¾\u00AD\u008F³\u0098\u0090rhzoQ",
                    "ô \u0015¦nÛ")));
                left.PackStart(combineCheck);
                combineCheck.State = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_xxx_xx__x___x_xx_x__x ? CheckBoxState.On : CheckBoxState.Off;
                combineCheck.Toggled += delegate
                {
                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_xxx_xx__x___x_xx_x__x = combineCheck.State == CheckBoxState.On;
                    RefreshPreview();
                };
            }

            // format
            var formatHeader = new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "?ëèüøù\u008BïÁß\u00A0¼ª\u0092²\u0087\u009E\u009F\u009Co|!PrVFSM",
                "ë\\Ò`\u0093\u008DîIä®×d")))
            { MarginTop = 20 };
            formatHeader.Font = formatHeader.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            left.PackStart(formatHeader);

            formatList = new ____xxxx_xx_xxx____xxxxx();
            // The list height depends on a static flag: 80 when it is set, 108 otherwise.
            formatList.WidthRequest = 200;
            formatList.HeightRequest = 80;
            if (!WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x)
            {
                formatList.HeightRequest = 108; // 4 items × ~27 px
            }
            formatList.Items.Add(Ixlerio._x_x__x______xx_xxx___.Pdf, WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "",
                "íÊÈ$s½®-ít\u000C\u0086")));
            formatList.Items.Add(Ixlerio._x_x__x______xx_xxx___.Html, WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "&\0\u0011\u001B\u0011â¢ÐèÄÉÛÓù«¨§´\u0085\u0089\u009AÛ´PF^",
                "\u008B\u009A`Û\r¨õ")));
            formatList.Items.Add(Ixlerio._x_x__x______xx_xxx___.Markdown, WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "",
                "(&Î\u008Dâ\nÉdz")));
            formatList.Items.Add(Ixlerio._x_x__x______xx_xxx___.PlainText, WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "ÉýúÎÆ×\u0099ý·©²®\u0084¬\u0080\u0095\u0088hi}n\u000F|JNI",
                "")));
            // The stored format is selected before the SelectionChanged handler is attached, so
            // setting it here does not run OnFormatChanged.
            formatList.SelectedItem = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x___x_x_xx_____xx__xx;
            formatList.SelectionChanged += OnFormatChanged;
            left.PackStart(formatList);

            var sizeHeader = new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "",
                "")))
            { MarginTop = 30 };
            sizeHeader.Font = sizeHeader.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            left.PackStart(sizeHeader);

            var sizeRow = new HBox();
            sizeLabel = new _xxxx_x___xx_xxxxx___xxx("");
            // The size button opens a popup slider (see OnSizeButtonClicked) whose result drives
            // the preview text size and the label beside it.
            sizeButton = CreateButton(Unscramble(
                "{^X\u0006930\u000EI*\u0010\u000Fèþþè±ïÀÕÜ§ºþ\u0083±\u008A\u0080\u0091\u009Bp'F~{R\u0002cV$0\u001B3%\u00108\u001B\u0003å©þûû",
                "¼Jv±2\u0015lÚ"),
                Unscramble(
                ")\u001D\u001Aîæ÷¹Ý×ÉÒÎ¤\u008C\u00A0µ¨\u0089\u008E\u009C\u008D/\\jniwBH\\",
                ""));
            sizeButton._x_x_x_xx_x_x__x_xx_x_x = true;
            sizeButton._xx_xx__x_xx_x__x += OnSizeButtonClicked;
            sizeRow.PackStart(sizeButton);
            sizeRow.PackStart(sizeLabel);
            left.PackStart(sizeRow);

            // PDF-only controls
            listWidgets.Add(sizeHeader);
            // The size controls go on the PDF-only list because the size value is passed to the
            // PDF exporter as the text size.
            listWidgets.Add(sizeRow);

            if (topicIds.Count > 1)
            {
                var pageBreakCheck = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                    "\u0002$57\r\u000E^4\u000CàíçÿåÇÌÃÐ¡¥¦÷°\u0086\u0089\u0090¾vnsrS",
                    "\u0011sõËF\u0005mÜ>Ü")));
                left.PackStart(pageBreakCheck);
                listWidgets.Add(pageBreakCheck);
                pageBreakCheck.State = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.____x_xx_x_x__xx_x_xxx_x ? CheckBoxState.On : CheckBoxState.Off;
                pageBreakCheck.Toggled += delegate
                {
                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.____x_xx_x_x__xx_x_xxx_x = pageBreakCheck.State == CheckBoxState.On;
                    // While page breaks are on the separator checkbox is disabled; RefreshPreview
                    // still writes a separator between topics whenever either setting is on.
                    separatorCheck.Sensitive = !_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.____x_xx_x_x__xx_x_xxx_x;
                    RefreshPreview();
                };
            }

            var splitPagesCheck = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "ÈúûÍÇÈ\u0098þ¶®³\u00AD\u0085£\u0081\u0096\u0089in|m\u000EwORY\r?<::\u0014+\u001B\u0014öìâ",
                ".`ò\u000B¢")));
            left.PackStart(splitPagesCheck);
            listWidgets.Add(splitPagesCheck);
            splitPagesCheck.State = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_x__xx__xx_x___xxxx ? CheckBoxState.On : CheckBoxState.Off;
            splitPagesCheck.Toggled += delegate
            {
                // Only the setting is stored; it is passed to the PDF exporter and does not affect
                // the preview.
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_x__xx__xx_x___xxxx = splitPagesCheck.State == CheckBoxState.On;
            };

            // ====================== filters panel ======================
            var filterHeader = new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                ")\u001D\u001Aîæ÷¹Ý×ÉÒÎ¤\u008C\u00A0µ¨\u0089\u008E\u009C\u008D/Endv@DEW\u000F7:<3\r\u0019",
                "o¦¢´\u009DÃ\u0003\\n")))
            { MarginTop = 30 };
            filterHeader.Font = filterHeader.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            left.PackStart(filterHeader);

            var selectionOnlyCheck = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "",
                "")));
            left.PackStart(selectionOnlyCheck);
            selectionOnlyCheck.State = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_x__x_____xx_xxx_x_x_x ? CheckBoxState.On : CheckBoxState.Off;
            selectionOnlyCheck.Toggled += delegate
            {
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_x__x_____xx_xxx_x_x_x = selectionOnlyCheck.State == CheckBoxState.On;
                // Calls UpdateFormat rather than only RefreshPreview, because the Markdown text
                // view has to be regenerated from the selection or from the whole document.
                UpdateFormat();
            };

            filterWidgets.Add(filterHeader);
            filterWidgets.Add(selectionOnlyCheck);


            // ====================== preview ======================

            // preview view = rendered topics; text view = generated text
            previewWidget = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x_x_xx__x_xx_xxxxx____(default(Ixlerio.__x_xxx__xxxxx___x__xxx_), true, out previewView);
            // Applies the theme and dark mode setting first, so the background color read for
            // previewBox below matches that style.
            previewView._x_x_xxxx_xxx_x_xxxxx_x_.__xx__x___x_x_xx____x__(
                theme,
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.______x_____x__xxx_x__x);
            previewView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__.____xx___xxx_xxxxx_xxxxx = Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.TreeAndLines;
            previewView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__._x_xxx__xxx___x__x_x_x__ = true;
            previewView._x_x_xxxx_xxx_x_xxxxx_x_.___xxx_x_____x_xx__x_xx = true;
            previewView._x_x_xxxx_xxx_x_xxxxx_x_.___xx__xx__x__xx_xx____ = false;
            // The preview's size comes from the stored setting, which OnSizeButtonClicked keeps in
            // step with the view.
            previewView._x_x_xxxx_xxx_x_xxxxx_x_.__x__x_xxx__x_x__xx_x___ = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___xx__xx_x__x_x_____x_x;
            // Width is 612, the same page width passed to the PDF exporter, plus the margin
            // constant on both sides; the text view gets the same width so switching views keeps
            // the layout steady.
            double width = 612 + 2 * Ixlerio.__xxx__x_x___xxx___x__x_._xxxx___x___x__xx_xxxxxx._______x_____x_xxx_xxxxx;
            previewWidget.WidthRequest = width;
            previewWidget.HeightRequest = 600;

            ApplyPreviewStyle();

            previewBox = new VBox { BackgroundColor = __x___xxxx__x_xxx_x__xxx.__xx____xx_x__xxx__x___(
                previewView._x_x_xxxx_xxx_x_xxxxx_x_.___xx__x____xxx___xx____._x____xx__x___x__x___xx_) };
            previewBox.PackStart(previewWidget);
            previewFrame = new FrameBox(previewBox) { BorderWidth = 1, BorderColor = _x_xx__xxxx_x_xxxxxxx__.___xx_x_x___x_xxx___x__ };
            right.PackStart(previewFrame, true, true);

            // Set only now, because SizeText reads the preview view created above.
            sizeLabel.Text = SizeText;

            // The text view is set up like the preview but with a different display mode and a
            // fixed size of 80, and it is initially hidden or shown by UpdateFormat.
            textWidget = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x_x_xx__x_xx_xxxxx____(default(Ixlerio.__x_xxx__xxxxx___x__xxx_), true, out textView);
            textView._x_x_xxxx_xxx_x_xxxxx_x_.__xx__x___x_x_xx____x__(
                theme,
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.______x_____x__xxx_x__x);
            textView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__.____xx___xxx_xxxxx_xxxxx = Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.List;
            textView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__._x_xxx__xxx___x__x_x_x__ = true;
            textView._x_x_xxxx_xxx_x_xxxxx_x_.___xxx_x_____x_xx__x_xx = true;
            textView._x_x_xxxx_xxx_x_xxxxx_x_.___xx__xx__x__xx_xx____ = false;
            textView._x_x_xxxx_xxx_x_xxxxx_x_._x__x_x__xxx__x___xx____ = true;
            textView._x_x_xxxx_xxx_x_xxxxx_x_.__x__x_xxx__x_x__xx_x___ = 80;
            textWidget.WidthRequest = width;
            textWidget.HeightRequest = 600;
            textBox = new VBox { BackgroundColor = __x___xxxx__x_xxx_x__xxx.__xx____xx_x__xxx__x___(
                textView._x_x_xxxx_xxx_x_xxxxx_x_.___xx__x____xxx___xx____._x____xx__x___x__x___xx_) };
            textBox.PackStart(textWidget);

            textFrame = new FrameBox(textBox) { BorderWidth = 1, BorderColor = _x_xx__xxxx_x_xxxxxxx__.___xx_x_x___x_xxx___x__ };
            right.PackStart(textFrame, true, true);

            // The save action runs OnSave and the cancel action only closes the dialog.
            _x___xxx_xxxxxxxxx_x_xx_(
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                    "",
                    "IHé0;\u0099è®3Õ©")),
                OnSave);
            __x___x_x____x_____x_(
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                    "3\r\u000BòâúµáÅßÄÛ",
                    "")),
                () => Close());
            // Called last, after both views, both frames and contentCheck exist, to fill the
            // preview and show the right view and controls for the stored format.
            UpdateFormat();

            Shown += OnShown;
        }

        // ====================================================================
        // Format selection
        // ====================================================================

        private void OnFormatChanged(object sender, System.EventArgs e) { _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x___x_x_xx_____xx__xx = (Ixlerio._x_x__x______xx_xxx___)formatList.SelectedItem; UpdateFormat(); }

        /// <summary>
        /// The list only holds the four format values added in BuildUi, so this cast cannot meet a
        /// value of another type while an item is selected.
        /// </summary>
        private Ixlerio._x_x__x______xx_xxx___ SelectedFormat =>
            (Ixlerio._x_x__x______xx_xxx___)formatList.SelectedItem;

        private void UpdateFormat()
        {
            // Text formats cannot carry the topic content, so that option is disabled and remembered

            if (SelectedFormat == Ixlerio._x_x__x______xx_xxx___.Markdown || SelectedFormat == Ixlerio._x_x__x______xx_xxx___.PlainText)
            {
                // Sensitive doubles as a flag for whether the state is already saved, so moving
                // between Markdown and plain text does not overwrite the remembered state with the
                // forced Off.
                if (contentCheck.Sensitive)
                {
                    savedContentState = contentCheck.State == CheckBoxState.On;
                    contentCheck.State = CheckBoxState.Off;
                    contentCheck.Sensitive = false;
                }
            }
            else
            {
                // Restores only when coming back from a text format; a switch between PDF and HTML
                // leaves the checkbox untouched.
                if (!contentCheck.Sensitive)
                {
                    contentCheck.Sensitive = true;
                    contentCheck.State = savedContentState ? CheckBoxState.On : CheckBoxState.Off;
                }
            }

            var showListOptions = false;
            var showFilters = false;
            var showText = false;
            // RefreshPreview runs synchronously until its first await, which only occurs when the
            // content setting is on, so with that setting off the preview document is already
            // refilled when the cases below read it.
            RefreshPreview();
            switch (SelectedFormat)
            {
                case Ixlerio._x_x__x______xx_xxx___.Pdf:
                    showListOptions = true;
                    break;
                case Ixlerio._x_x__x______xx_xxx___.Markdown:
                    showFilters = true;
                    string markdown;
                    // With the selection-only setting on, Markdown covers only the range between
                    // the two positions returned for the document's current selection; otherwise
                    // it covers the whole document.
                    if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_x__x_____xx_xxx_x_x_x)
                    {
                        PreviewDocument._____x_x_xxx_xxx____x_(PreviewDocument.__x_x_x_xx_xx_x____xxx, false, out var start, out var end);
                        markdown = PreviewDocument._x_xx____x_xx__xxx_xxx__(start._xxxx__x_x_____x____xx_, end._xxxx__x_x_____x____xx_, null);
                    }
                    else
                    {
                        markdown = PreviewDocument.___xx____xxx_x_____xx__x(PreviewDocument.__x_x_x_xx_xx_x____xxx);
                    }
                    SetTextViewText(markdown);
                    showText = true;
                    break;
                case Ixlerio._x_x__x______xx_xxx___.PlainText:
                {
                    // Plain text takes the whole document's text and passes it through two
                    // conversion calls in turn before showing it.
                    var rawText = PreviewDocument.___xx____xxx_x_____xx__x(PreviewDocument.__x_x_x_xx_xx_x____xxx);
                    rawText = Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._____x__xx____x_x___xxxx._xx____xx__xxx__xx__x__x(rawText);
                    rawText = Ixlerio.__x_xx_x___xxx__xx__x__.__xxxxxx__xxxx_x___xxx(rawText, true, false);
                    SetTextViewText(rawText);
                    showText = true;
                    break;
                }
            }

            // Only one view is shown at a time: the hidden one gets height 0 and no border, the
            // visible one height 600 and a one-pixel border.
            if (showText)
            {
                previewWidget.HeightRequest = 0;
                textWidget.HeightRequest = 600;
                previewFrame.BorderWidth = 0;
                textFrame.BorderWidth = 1;
            }
            else
            {
                previewWidget.HeightRequest = 600;
                textWidget.HeightRequest = 0;
                previewFrame.BorderWidth = 1;
                textFrame.BorderWidth = 0;
            }

            textWidget.Visible = showText;
            previewWidget.Visible = !showText;

            // PDF options and the Markdown filters are hidden for every other format; HTML shows
            // neither group.
            foreach (var widget in listWidgets)
            {
                widget.Visible = showListOptions;
            }
            foreach (var widget in filterWidgets)
            {
                widget.Visible = showFilters;
            }
        }

        // ====================================================================
        // Text view
        // ====================================================================

        private void SetTextViewText(string text)
        {
            // Replaces the text view document's content at the position given by its own property
            // with the new text.
            textView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__.___xxxxxxx___x_x__xxxx(
                textView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__.__x_x_x_xx_xx_x____xxx,
                text);
        }

        private void OnSizeButtonClicked(object sender, EventArgs e)
        {
            // The popup's value is the size scaled by 0.01 and shifted by 0.5, so size 100 opens
            // at 0.5 and size 60 at 0.1.
            var popup = new _x______x_xx__xxxx___xxx(sizeButton,
                previewView._x_x_xxxx_xxx_x_xxxxx_x_.__x__x_xxx__x_x__xx_x___ * 0.01 - 0.5,
                (Action<double>)(value =>
                {
                    // Undoes that mapping: a value of 0.9 gives (0.9 + 0.5) × 100 = 140; a value
                    // of 1.0 gives 150, which is capped to 140; the int cast truncates any
                    // fraction.
                    var size = (int)((value + 0.5) * 100);
                    if (size > 140)
                    {
                        size = 140;
                    }
                    // The view and the stored setting are both updated so the next RefreshPreview,
                    // SizeText and the PDF export see the same size.
                    previewView._x_x_xxxx_xxx_x_xxxxx_x_.__x__x_xxx__x_x__xx_x___ = size;
                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___xx__xx_x__x_x_____x_x = size;
                    sizeLabel.Text = SizeText;
                    OnPreviewSizeChanged();
                }));
            var location = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x__x_x__x_x_xx__xx____x(sizeButton);
            // The popup is placed just below the button by adding the button's screen height to
            // its position.
            location.Y += sizeButton.ScreenBounds.Height;
            popup.Location = location;
            popup.Show();
        }

        /// <summary>
        /// Each character is XORed with ((seed + i × 7) modulo 255), since % binds tighter than ^;
        /// for example a seed of 300 gives 59 for the character at i = 2, since (300 + 14) mod 255
        /// = 59. The seed is the sum of the key's first four characters, truncated to a char, so
        /// the key needs at least four characters or key[3] throws.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        // ====================================================================
        // Preview
        // ====================================================================

        private async Task RefreshPreview()
        {
            // Set before each write in per-topic mode and reset after, so each topic's text goes
            // to the target chosen for that topic.
            System.Guid targetId = default;

            // The preview document and the view are reset before rebuilding, so the preview never
            // keeps text from an earlier refresh.
            PreviewDocument._xx___x___xx_x__xx_xxxx();
            previewView._x_x_xxxx_xxx_x_xxxxx_x_._xxxx_xxx___x__xx__x_xxx();
            // The separator text is only non-empty when page breaks are on; with just the
            // separator setting on, only the two fixed fragments around it are written.
            var separator = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.____x_xx_x_x__xx_x_xxx_x
                ? Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._____x__xx____x_x___xxxx._xx_x_x_xxxxxx_xxx_x_
                : "";
            // one page per topic unless all topics are combined
            var perTopic =
                !(_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_xxx_xx__x___x_xx_x__x)
            && (SelectedFormat == Ixlerio._x_x__x______xx_xxx___.Pdf
                || SelectedFormat == Ixlerio._x_x__x______xx_xxx___.Html);
            // Tracks whether the previous topic added anything, so a separator is placed only
            // between topics that produced text and never before the first one.
            var nothingWritten = true;         // previous topic wrote nothing
            var builder = new StringBuilder();
            var index = 0;

            __xxxx_x_x__x___xxxxxxxx converter = null;
            // The converter is only built when the content setting is on, and it is only used
            // under the same test inside the loop.
            if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x__x____xx_xx___x__)
            {
                converter = new __xxxx_x_x__x___xxxxxxxx(brain, null,
                    Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.TreeAndLines,
                    default(Ixlerio.__x_xxx__xxxxx___x__xxx_),
                    false,
                    false,
                    false);
            }

            foreach (var topicId in topicIds)
            {
                if (perTopic)
                {
                    // The first topic writes at the document's own position property; every later
                    // topic writes at the position returned by the call with 0.
                    if (index == 0)
                    {
                        targetId = PreviewDocument.__x_x_x_xx_xx_x____xxx;
                    }
                    else
                    {
                        targetId = PreviewDocument._xxx_xx_____x_x_x______(0);
                    }
                    // In per-topic mode each topic builds its own text; a separator added below
                    // then sits at the start of that topic's text.
                    builder.Clear();
                }

                // separator BEFORE each subsequent topic (between, not trailing)
                if (!nothingWritten)
                {
                    if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xxx_x_x__x_x____x__x || _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.____x_xx_x_x__xx_x_xxx_x)
                    {
                        builder.Append(
                            Unscramble(
                                "4",
                                "\u009F\u008CNÃTf¥áµ") +
                            separator +
                            Unscramble(
                                "Qh",
                                "u\u0086õi\u0019)µöù6"));
                    }
                }
                // Reset after the separator check, so it reflects only what the current topic
                // adds.
                nothingWritten = true;

                if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_xxx_x_______xx___x_x)
                {
                    var thought = brain._x__x_xx___x_xx__xx_x__(topicId).Thought;
                    if (thought != null)
                    {
                        builder.Append(
                            Unscramble(
                                "\u0006\u000C",
                                "FÜ°QKå") +
                            Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._____x__xx____x_x___xxxx._xx__xx_xx__x_____x_x_x_(thought._xx_____x_xxxxx_x_x_xxxx, false) +
                            Unscramble(
                                "q",
                                "²jJ\u0014\"\u0085"));
                        nothingWritten = false;
                    }
                }

                if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_xxx_xx___________xx)
                {
                    var thought = brain._x__x_xx___x_xx__xx_x__(topicId).Thought;
                    // Unlike the name branch above, this one reads Label without first checking
                    // thought for null.
                    if (thought.Label != null)
                    {
                        builder.Append(
                            Unscramble(
                                "¬µ¾\u0084",
                                "") +
                            Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._____x__xx____x_x___xxxx._xx__xx_xx__x_____x_x_x_(thought.Label, false) +
                            Unscramble(
                                "u",
                                ""));
                        nothingWritten = false;
                    }
                }

                // The topic's text in Markdown; the two out values are discarded.
                var text = brain.__xx_xxxxx___x_x_x(topicId, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.Markdown, out _, out _, true);
                // point attachment links at the topic's own folder
                text = text.Replace(
                    Unscramble("ü\u0080", "\u0083Bðê")
                    + WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.DatabaseFolderHelpers.____xx__xx_x__xxx_xx_x__
                    + Unscramble("V", "th¹â\u001C\u0085?¼¡Yß")
                    + WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.DatabaseFolderHelpers.____x__xx_x_x__x_x_xx_x
                    + Unscramble("Ô", "RÁÂ%³C\u0006â\u0093e"),
                    Unscramble("ó\u009DÚª¦´âðÉ", "±\u0094>*ðJô\u0017¹Õ")
                    + brain.___xxxxxx___xx_xxxxx_x_x(topicId).Replace('\\', '/')
                    + Unscramble("²", "V\u0015ºw!-ã")
                    + WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.DatabaseFolderHelpers.____xx__xx_x__xxx_xx_x__
                    + Unscramble("ë", "\u0099ÏëoãUMö¸l")
                    + WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.DatabaseFolderHelpers.____x__xx_x_x__x_x_xx_x
                    + Unscramble("\u0008", "?>æÂ|v¦¬l\u0013"));
                // Blank text adds nothing, leaves nothingWritten as it is, and so adds no
                // separator before the next topic.
                if (!string.IsNullOrWhiteSpace(text))
                {
                    builder.Append(text);
                    // A line ending is added when the text does not already end with one, so the
                    // next topic's text starts on a new line.
                    if (!text.EndsWith(
                        Unscramble(
                            "N",
                            "âÐ|\u0014RIü\u000B")))
                    {
                        builder.Append(
                            Unscramble(
                                "\u009B",
                                "V\u0008¼vyò"));
                    }
                    nothingWritten = false;
                }

                if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x__x____xx_xx___x__)
                {
                    // The converter is run for each topic in Markdown and its result appended;
                    // this content does not set nothingWritten, so it alone does not cause a
                    // separator.
                    converter._xxxx_xx___x_xx_xx_(topicId, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.Markdown, false);
                    await converter._____x_x_xx_xxx_xxxxxx_x._x_______xxxxx_x_xxxx__(topicId, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.Markdown, false, false);
                    var content = converter._____x_x_xx_xxx_xxxxxx_x._x__xxx____x_____xxxxxx();
                    builder.Append(content);
                }

                // In per-topic mode each topic's text is written as soon as it is built; otherwise
                // everything is written once after the loop.
                if (perTopic)
                {
                    PreviewDocument.___xxxxxxx___x_x__xxxx(
                        targetId,
                        builder.ToString());
                }
                index++;
                targetId = default;
            }

            // Combined output goes to the document's own position in one write.
            if (!perTopic)
                PreviewDocument.___xxxxxxx___x_x__xxxx(PreviewDocument.__x_x_x_xx_xx_x____xxx, builder.ToString());
        }

        private void OnShown(object sender, System.EventArgs args) { }

        private void OnSave()
        {
            var extension = "";
            var filterName = "";

            // Each format gets its own extension and filter label; both stay empty if nothing is
            // selected.
            switch (formatList.SelectedItem)
            {
                case Ixlerio._x_x__x______xx_xxx___.Pdf:
                    extension = Unscramble(
                        "`%8\u0005",
                        "cïñ\t$cT3Å");
                    filterName = Unscramble(
                        "¦¹C,UsMM",
                        "");
                    break;
                case Ixlerio._x_x__x______xx_xxx___.Html:
                    extension = Unscramble(
                        "\u00A0ýèÎÆ",
                        "\u0091Gö¾FIî\u009E§Ê");
                    filterName = Unscramble(
                        "ÉÜÂÚ½âÂÞÜ",
                        "%\u001CqÎÎÕ");
                    break;
                case Ixlerio._x_x__x______xx_xxx___.Markdown:
                    extension = Unscramble(
                        "à¸¸",
                        "ë\u00AD¼x\u0082KØ\u001B");
                    filterName = Unscramble(
                        "",
                        "¹C)$\u0097®0küÑ");
                    break;
                case Ixlerio._x_x__x______xx_xxx___.PlainText:
                    extension = Unscramble(
                        "\u0001BE0",
                        "ìÙ%C`\u0014\u0085²¼");
                    filterName = Unscramble(
                        "",
                        "4\u0099\u0099m3ð");
                    break;
            }

            var dlg = new SaveFileDialog(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "X\\[]K4\u0003'40\u000C\r_+\u001Aêè÷ïäÀÜÒú¬\u00AD¿µ\u0086¼\u0086\u0082\u0091`",
                "\u000B[Z\\=ì\u0002X`úBd")));

            // Several topics use a localized default name; a single topic uses that topic's
            // thought property as the file name.
            var defaultName = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                "",
                "\u0090+KªjÄmÖ"));
            if (topicIds.Count == 1)
            {
                defaultName =
                    brain._x__x_xx___x_xx__xx_x__(topicIds[0]).Thought._xx_____x_xxxxx_x_x_xxxx;
            }

            // The dialog offers one filter, for the chosen extension only, and makes it active.
            dlg.InitialFileName = defaultName + extension;
            var filter = new FileDialogFilter(filterName, Unscramble("Å", "ý³5\t\u0016÷V{Rc") + extension);
            dlg.Filters.Add(filter);
            dlg.ActiveFilter = filter;

            if (dlg.Run(______xxxxx__x____xxxxxx.MainWindow))
            {
                var fileName = dlg.FileName;
                // Adds the extension when the chosen name lacks it, ignoring case, so a name that
                // already ends in it in other case is kept.
                if (!fileName.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase))
                {
                    fileName += extension;
                }
                // An existing file is only replaced when the call returns Overwrite; any other
                // answer shows a message and skips the export.
                if (File.Exists(fileName) && WelreLio.___xx_x_x_x_x__xx____x__.WebLinks._xxxx___xxx___x___x___x_(fileName) != ___xx_x_x_____x_x_x_x_xx.Overwrite)
                {
                    _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                            "",
                            "åÙõ()ü4\u000BÊ")),
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                            "\u0008=7\u0014\u0002\0\u0001*êïæ¶ÙÏÁÑ÷\u00ADª»²º",
                            "=HüÈ\u0006cAf"),
                            fileName));
                }
                else
                {
                    // base name of the export, taken from the selected save path
                    var selectedBaseName = Path.GetFileNameWithoutExtension(fileName);

                    // Not awaited, so the dialog closes while the export carries on.
                    ExportAsync(formatList.SelectedItem, fileName, selectedBaseName);
                }

                // The dialog closes whenever the file dialog was confirmed, whether or not an
                // export was started.
                Close();
            }
        }

        private async Task ExportAsync(
            object format,
            string fileName,
            string baseName)
        {
            // Counts references whose lookup failed or gave no item; a message is shown when the
            // count is above zero.
            var unresolvedCount = 0;

            // replace link references in the preview with the text they point to
            if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x__x_xxx___xxx_x____x__)
            {
                var text = PreviewDocument.___xx____xxx_x_____xx__x(PreviewDocument.__x_x_x_xx_xx_x____xxx);
                var matches = Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._____x__xx____x_x___xxxx._xxxx_x_x___x_x_____x_.Matches(text);
                if (matches.Count > 0)
                {
                    var builder = new StringBuilder();
                    var position = 0;
                    foreach (Match match in matches)
                    {
                        // Copies the text between the previous match and this one unchanged.
                        builder.Append(text.Substring(position, match.Index - position));
                        // The reference drops the match's first and last characters: a match at
                        // index 5 of length 10 gives the 8 characters from index 6.
                        var reference = text.Substring(match.Index + 1, match.Length - 2);
                        System.Guid topicId = default, entryId = default;
                        WelreLio.___xx_x_x_x_x__xx____x__.WebLinks._x_x_x__xx____xx_x__xxxx(reference, ref topicId, ref entryId);
                        // A reference without a topic is looked up in the topic given by the brain
                        // property.
                        if (topicId == default(System.Guid))
                        {
                            topicId = brain.____xxxx_x_xx_x__x____;
                        }
                        // Starts as the reference itself, so an unresolved link keeps its original
                        // text inside the new wrapper.
                        var replacement = reference;
                        var result = await brain._xxxxx__x__x_x___xxx_x._x_xxxx______x_xxx_x__xx.__x__x_xx__x_x__xxxxxxx(
                            topicId,
                            entryId,
                            WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xxxxxxx_xxxxxx.Text);
                        if (result._x_x__xx_____x__x__x_x__() && result.Item != null)
                        {
                            replacement = result.Item;
                        }
                        else
                        {
                            unresolvedCount++;
                        }
                        builder.Append(string.Concat(Unscramble("ä", "\u0085õ\u0003NúÑÏJ"), replacement, Unscramble("\u001C", "")));
                        // Moves past the match so the next copy begins right after it.
                        position = match.Index + match.Length;
                    }
                    // Copies the text after the last match, then replaces the document content in
                    // one write.
                    builder.Append(text.Substring(position));
                    PreviewDocument.___xxxxxxx___x_x__xxxx(PreviewDocument.__x_x_x_xx_xx_x____xxx, builder.ToString());
                }
            }

            if (unresolvedCount > 0)
            {
                // The count is passed as 1 with the count formatted twice, once in each of two
                // formats, for the localized message.
                _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                        "",
                        "_@G\u0005")),
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                        "¬\u0086\u0097\u0091jk=YSMNBX\0$1,\r\u0002\0\u0001RÅëøôúÂùÛü§½\u0084¿±\u0090\u008B\u009B\u008EUlrBlI_",
                        "9ï\u001B¤\u000B\u0082J6\u0018ú"),
                        1,
                        new[]
                        {
                            unresolvedCount.ToString(Unscramble("\u0084á", "")),
                            unresolvedCount.ToString(Unscramble("¢Ã", ""))
                        }));
            }

            // A format that is not one of the four values does nothing.
            if (format is Ixlerio._x_x__x______xx_xxx___ selected)
            {
                switch (selected)
                {
                    case Ixlerio._x_x__x______xx_xxx___.Pdf:
                        ExportPdf(baseName, fileName);
                        break;
                    case Ixlerio._x_x__x______xx_xxx___.Html:
                        ExportHtml(baseName, fileName);
                        break;
                    case Ixlerio._x_x__x______xx_xxx___.Markdown:
                        SaveMarkdown(baseName, fileName);
                        break;
                    case Ixlerio._x_x__x______xx_xxx___.PlainText:
                        SavePlainText(baseName, fileName);
                        break;
                }
            }
        }

        internal void ExportPdf(string baseName, string fileName)
        {
            // The PDF exporter is built over the preview document and takes the preview view's
            // property and the current theme and dark mode, so its output follows the preview's
            // styling.
            var exporter = Ixlerio.__xxx__x_x___xxx___x__x_.__x_______x_____x_.____x_xx_xx___x__x_xxxxx(PreviewDocument);
            ((Ixlerio.__xxx__x_x___xxx___x__x_._xx_x_______xx_xxxxxxxx)exporter).____xx_xxxxx_x___x_x____ =
                previewView._x_x_xxxx_xxx_x_xxxxx_x_.____xx_xxxxx_x___x_x____;
            ((Ixlerio.__xxx__x_x___xxx___x__x_._xx_x_______xx_xxxxxxxx)exporter).__xx__x___x_x_xx____x__(
                theme, _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.______x_____x__xxx_x__x);
            // A progress entry is created and announced before the export starts, then updated
            // from the callbacks below.
            WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___ progress = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.___xx__xx__x__xx___x_xx(
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                    "",
                    "9LÆjsÑ+\u001D\u000FI\u008971,")),
                brain.__xx_x_x___xxxx_xx____,
                default(WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x),
                WelreLio.___xx_x_x_x_x__xx____x__._x___x_xxx_x__xx_x_x____.Export);
            _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(progress);

            // The export uses a 612 by 792 page, the preview's current size as text size and the
            // stored split pages setting.
            exporter.__xxxx_xx__x_____xx__xx_(
                fileName,
                baseName,
                _x__x_x__x__x_x_____.___x___x_xxx_x_xx_x_,
                612,                             // page width
                792,                             // page height
                previewView._x_x_xxxx_xxx_x_xxxxx_x_.__x__x_xxx__x_x__xx_x___,   // text size
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_x__xx__xx_x___xxxx,
                (page, fraction) =>
                {
                    // The fraction is turned into a whole percent, so 0.456 reports 45.
                    progress._xxx_xx__xxx___x__ = (int)(fraction * 100);
                    _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(progress);
                    Console.WriteLine(
                        Unscramble(
                            "@SX\u0005IKJ.:;39D",
                            "-&Lp}é\u0017´©") + string.Format("{0}", page) +
                        Unscramble(
                            "^õíôÿÒ\u0088\u0087",
                            "Ç\u009FÐFùÖæY\"L|\u000F}") +
                        (fraction * 100).ToString(
                            Unscramble(
                                "M;",
                                "\u0014Ã/û®¬")) + Unscramble(
                            "EN",
                            ""));
                }, () => {
                    // On completion the progress entry is marked completed and the finished file
                    // is handed to the call with its name.
                    progress.___xxx_x_x____xxxxx___x =
                        WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Completed;
                    _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(progress);
                    ____x___x_xx___xxx_xx_xx._xxx_x_xx_xxxxxx_x__xxxx(fileName);   // open PDF
                });
        }

        internal void ExportHtml(string baseName, string fileName)
        {
            // The HTML export writes into the folder of the chosen file.
            var directory = Path.GetDirectoryName(fileName);  // e.g. c:\tmp\

            // build per-topic specs for multi-topic file

            var specs = new List<WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_____x_xx_x__x__xxx_x>();
            // One spec per topic, each in Markdown with the None value, in topic order.
            foreach (var id in topicIds)
            {
                specs.Add(new WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_____x_xx_x__x__xxx_x(id,
                    WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.Markdown,
                    WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_x_x___x_x__xxxx__xxx.None));
            }
            // Both helper results depend on the preview document and the target folder, and are
            // passed to the document's HTML export with the preview view's style.
            var combinedKeys = __xxxx_x_x__x___xxxxxxxx._x_x__x__x_x___xx_xx_xxx(brain, false, PreviewDocument, specs, directory);
            var subAssignment = __xxxx_x_x__x___xxxxxxxx._xxx___x____x_x________x(previewView._x_x_xxxx_xxx_x_xxxxx_x_.___xxx__x__xx___x__xx___._x__xx__xx_xxx_x__x___xx, brain, PreviewDocument, directory);

            PreviewDocument._x___x_xx__x_xx_xxxxx_(fileName,
                    baseName,
                    previewView._x_x_xxxx_xxx_x_xxxxx_x_.___xx__x____xxx___xx____,
                    subAssignment,
                    combinedKeys
            );

            // The call gets a fixed prefix joined to the file name, with true.
            ____x___x_xx___xxx_xx_xx.__x_xxxxx_xxxx____(Unscramble(
                "", "cÚ¥5jø\u0019Ê'") + fileName, true);
        }

        internal void SaveMarkdown(string baseName, string fileName)
        {
            // Saves the text view's whole document, not the preview, so the output matches what
            // UpdateFormat last put in the text view.
            string text = textView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__.___xx____xxx_x_____xx__x(textView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__.__x_x_x_xx_xx_x____xxx);
            // UTF8Encoding(true) writes the UTF-8 byte order mark at the start of the file.
            System.IO.File.WriteAllText(fileName, text, new System.Text.UTF8Encoding(true));
            ____x___x_xx___xxx_xx_xx._xxx_x_xx_xxxxxx_x__xxxx(fileName);
        }

        internal void SavePlainText(string baseName, string fileName)
        {
            // Same as SaveMarkdown: the text view's whole text is written as UTF-8 with a byte
            // order mark and then handed to the same call with the file name.
            string text = textView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__.___xx____xxx_x_____xx__x(textView._x_x_xxxx_xxx_x_xxxxx_x_.____x_x___x_x__.__x_x_x_xx_xx_x____xxx);
            System.IO.File.WriteAllText(fileName, text, new System.Text.UTF8Encoding(true));
            ____x___x_xx___xxx_xx_xx._xxx_x_xx_xxxxxx_x__xxxx(fileName);
        }
    }
}
