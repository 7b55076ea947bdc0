/*
 * Builds an export window that gathers the notes of a list of thought IDs into one Markdown
 * document, previews it, and writes it out as PDF, HTML, Markdown or plain text. Init lays out
 * option controls on the left and two read-only views on the right: a rendered preview backed by
 * Document, and a source view filled by ShowCode. Each option is read from
 * AppGlobals.ExportSimpleOptions and written back to it, and toggles that change content call
 * UpdateContentAsync, which rebuilds Document from the brain schema. UpdateFormat picks the
 * visible view and option group. Save asks for a path and hands off to ExportAsync, which can
 * resolve links and then calls one of the four writers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Model;
using Ixlerio;
using Ixlerio.Views;
using Ixlerio.Markdown;

namespace WelreLio.Export
{
    public class WindowExportSimple : WindowExportBase
    {
        /// <summary>
        /// Thought IDs in export order. A count above one adds the multi-thought controls in Init:
        /// tips, separator, merge and new page.
        /// </summary>
        IReadOnlyList<Guid> _kThoughtIDs;
        BrainSchema _kBrainSchema;
        IIxlerioWrapperView _kIxlerioWrapperView_Left;
        IIxlerioWrapperView _kIxlerioWrapperView_Right;
        FrameBox _FrameBox_Left;
        FrameBox _FrameBox_Right;
        Widget _Widget_Left;
        Widget _Widget_Right;
        VBox _VBox_Left;
        VBox _VBox_Right;
        IxlerioStyle _kStyle;
        ListBox _ListBox_Export;
        CheckBox _CheckBox_Plex;
        /// <summary>
        /// Plex checkbox state kept while Markdown or Text has the box disabled. UpdateFormat
        /// restores it when another format is chosen.
        /// </summary>
        bool _lastValue;
        const int _cReferenceImageSizeExport = 600;
        ImageButton _Button_Zoom;
        CheckBox _CheckBox_Separator;
        LocalizedLabel _Label_Zoom;

        /// <summary>
        /// The preview view's document is the export source. UpdateContentAsync fills it, and
        /// ExportAsync, ExportPdf and ExportHtml read it.
        /// </summary>
        MarkdownDocument Document
        {
            get
            {
                return _kIxlerioWrapperView_Left.Core.Document;
            }
        }

        string _sWindowTitle = LanguageTool.GetStr(Decode("ZLM_U&f\u000C$8\u0005\u001F\u0017=ïäûøùÍÞ\u009FìÖ²¡±", ""), 0, false);

        /// <summary>
        /// Widgets shown only for PDF. UpdateFormat switches the visibility of the whole list at
        /// once, and does the same with the Markdown list below.
        /// </summary>
        List<Widget> _PdfOptionWidgets = new List<Widget>();
        List<Widget> _MarkdownOptionWidgets = new List<Widget>();

        /// <summary>
        /// The inputs are stored before Init runs, because Init reads _kThoughtIDs.Count and
        /// _kStyle while it builds the controls.
        /// </summary>
        public WindowExportSimple(BrainSchema brainState, IReadOnlyList<Guid> history, IxlerioStyle style)
        {
            _kBrainSchema = brainState;
            _kThoughtIDs = history;
            _kStyle = style;

            Init();
        }

        /// <summary>
        /// Creates a fixed 24 by 24 icon button whose tooltip is looked up through LanguageTool by
        /// key.
        /// </summary>
        private static ImageButton CreateImageButton(string sImage, string sTooltipKey)
        {
            return new ImageButton(sImage, (string)null) { TooltipText = LanguageTool.GetStr(sTooltipKey, 0, false), WidthRequest = 24d, HeightRequest = 24d };
        }

        /// <summary>
        /// XORs each character with a mask. The seed is the sum of the first four key characters,
        /// and position i uses (seed + 7 * i) % 255, because % binds tighter than ^. A seed of 100
        /// gives masks 100, 107 and 114 for the first three characters. Running the result through
        /// again with the same key returns the input, since XOR with the same mask cancels.
        /// </summary>
        private static string Decode(string sText, string sKey)
        {
            char seed = (char)(sKey[0] + sKey[1] + sKey[2] + sKey[3]);
            char[] chars = sText.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Text for the zoom label, made of a localized prefix, the preview's current Zoom and
        /// fixed pieces from Decode. It is rebuilt after each zoom change.
        /// </summary>
        string ZoomLabelText
        {
            get
            {
                return LanguageTool.GetStr(Decode("\u0095±¾\u008A\u0082\u0093Õ@xtykCi[X7$59*K8\u0016\u0002õÛæìø", "Þf\u009FìM\u000F®¨î"), 0, false) + Decode("øé", "UÁ#\u0088jy§\u0094UØ±ð") + _kIxlerioWrapperView_Left.Core.Zoom.ToString() + Decode("Ù", "9\u0016»ñjGêö");
            }
        }

        /// <summary>
        /// Pushes the PageMargins values onto the preview in top, right, bottom, left order. It
        /// runs at setup and again after every zoom change, so the margins follow the new zoom.
        /// </summary>
        void ApplyMargins()
        {
            _kIxlerioWrapperView_Left.Core.SetPageMargins(PageMargins.Top, PageMargins.Right, PageMargins.Bottom, PageMargins.Left);
        }

        private void OnZoomChanged()
        {
            ApplyMargins();
        }

        /// <summary>
        /// Builds the window in a fixed order: option controls, preview view, source view, then
        /// buttons. UpdateFormat runs last because it reads _CheckBox_Plex, both views and both
        /// option widget lists, which must all exist first.
        /// </summary>
        void Init()
        {
            Title = _sWindowTitle;
            var hb = new HBox();
            Content = hb;

            var left = new VBox();
            hb.PackStart(left);

            var right = new VBox() { Spacing = 0 };
            hb.PackStart(right);

            // The tips label appears only when several thoughts are exported.
            if (_kThoughtIDs.Count > 1)
            {
                var thTips = new LocalizedLabel(LanguageTool.GetStr(Decode("\u009B\u008F\u008C\u0098\u0094d$RjzGYQ\u007F-*%:;\u000B\u0018]3ïûûäèÇßÛÖ®´", "ðqX%ò¾¹\u000CJH¨Á"), 0, false))
                {
                    MarginBottom = 20d
                };
                left.PackStart(thTips);
            }

            LocalizedLabel contentLbl = new LocalizedLabel(LanguageTool.GetStr(Decode("", "I¸2\u0082ÊS°1`\u0016="), 0, false));
            contentLbl.Font = contentLbl.Font.WithWeight(FontWeight.Bold);
            left.PackStart(contentLbl);

            CheckBox cbName = new LocalizedCheckBox(LanguageTool.GetStr(Decode("¡\u0085\u0092\u0096mn>Tl@MG_\u0005',#0\u0001\u0005\u0006WÔïáàûËÞåÑËª¨§", ""), 0, false));
            left.PackStart(cbName);
            // Each option box starts from the stored setting and writes back when toggled, so the
            // choice outlives this window in AppGlobals.
            cbName.State = AppGlobals.ExportSimpleOptions.IncludeName ? CheckBoxState.On : CheckBoxState.Off;
            cbName.Toggled += (sender, e) =>
            {
                AppGlobals.ExportSimpleOptions.IncludeName = cbName.State == CheckBoxState.On;
                // Starts a rebuild of the preview document without waiting; the returned task is
                // discarded.
                _ = UpdateContentAsync();
            };

            CheckBox cbLabel = new LocalizedCheckBox(LanguageTool.GetStr(Decode("\u0095±¾\u008A\u0082\u0093Õ@xtykCi[X7$59*K8\u001B\u0015ôïçâÑÅÉ×Õ³", "Ì7Ç\u0006ÊªÝé®"), 0, false));
            left.PackStart(cbLabel);
            cbLabel.State = AppGlobals.ExportSimpleOptions.IncludeLabel ? CheckBoxState.On : CheckBoxState.Off;
            cbLabel.Toggled += (sender, e) =>
            {
                AppGlobals.ExportSimpleOptions.IncludeLabel = cbLabel.State == CheckBoxState.On;
                _ = UpdateContentAsync();
            };

            _CheckBox_Plex = new LocalizedCheckBox(LanguageTool.GetStr(Decode("$\u000E\u000F\u0019\u0013ä¤ÒêúÇÙÑÿ\u00ADª¥º»\u008B\u0098Ý¶kg{d_KH~_/<&93\u0017", "\u008E\u0003eiò»IÈ\t¦"), 0, false));
            left.PackStart(_CheckBox_Plex);
            _CheckBox_Plex.State = AppGlobals.ExportSimpleOptions.IncludePlex ? CheckBoxState.On : CheckBoxState.Off;
            _CheckBox_Plex.Toggled += (sender, e) =>
            {
                AppGlobals.ExportSimpleOptions.IncludePlex = _CheckBox_Plex.State == CheckBoxState.On;
                _ = UpdateContentAsync();
            };

            if (_kThoughtIDs.Count > 1)
            {
                // The separator option exists only with more than one thought. The new-page
                // handler also changes it, and both boxes are created under the same condition.
                _CheckBox_Separator = new LocalizedCheckBox(LanguageTool.GetStr(Decode("q", "2qay?+Ññ¥"), 0, false));
                left.PackStart(_CheckBox_Separator);
                _CheckBox_Separator.State = AppGlobals.ExportSimpleOptions.AddSeparator ? CheckBoxState.On : CheckBoxState.Off;
                _CheckBox_Separator.Toggled += (sender, e) =>
                {
                    AppGlobals.ExportSimpleOptions.AddSeparator = _CheckBox_Separator.State == CheckBoxState.On;
                    _ = UpdateContentAsync();
                };
            }

            CheckBox cbResolveLinks = new LocalizedCheckBox(LanguageTool.GetStr(Decode("ëßÜ¨¤µ÷£\u0095\u008B\u0094\u0088aO}zUJK[Hm\u001F\"=\u0008\u0003\u000F \u0013íü÷ÿêðþÿÉ", "\u001DüÒÂøq_âR"), 0, false));
            left.PackStart(cbResolveLinks);
            cbResolveLinks.State = AppGlobals.ExportSimpleOptions.ResolveLinks ? CheckBoxState.On : CheckBoxState.Off;
            cbResolveLinks.Toggled += (sender, e) =>
            {
                // No refresh here, because link resolution only happens in ExportAsync at save
                // time.
                AppGlobals.ExportSimpleOptions.ResolveLinks = cbResolveLinks.State == CheckBoxState.On;
            };

            CheckBox cbThemeColors = new LocalizedCheckBox(LanguageTool.GetStr(Decode("ËÿüÈÄÕ\u0097\u0083µ«´¨\u0086®\u009E\u009Bujk{h\r}YQK#\u001D5<\u0007", "r(¯EÚÑBÝ"), 0, false));
            left.PackStart(cbThemeColors);
            cbThemeColors.State = AppGlobals.ExportSimpleOptions.UseThemeColors ? CheckBoxState.On : CheckBoxState.Off;
            cbThemeColors.Toggled += (sender, e) =>
            {
                AppGlobals.ExportSimpleOptions.UseThemeColors = cbThemeColors.State == CheckBoxState.On;
                // Both views are restyled and their container backgrounds read again, since the
                // colors depend on the theme-colors flag.
                _kIxlerioWrapperView_Left.Core.ApplyStyle(_kStyle, AppGlobals.ExportSimpleOptions.UseThemeColors);
                _kIxlerioWrapperView_Right.Core.ApplyStyle(_kStyle, AppGlobals.ExportSimpleOptions.UseThemeColors);
                _VBox_Left.BackgroundColor = ColorHelper.ToXwtColor(_kIxlerioWrapperView_Left.Core.Colors.Background);
                _VBox_Right.BackgroundColor = ColorHelper.ToXwtColor(_kIxlerioWrapperView_Right.Core.Colors.Background);
            };

            if (_kThoughtIDs.Count > 1)
            {
                // Merge is offered only for several thoughts. When it is off and the format is PDF
                // or HTML, UpdateContentAsync puts each thought in its own section.
                CheckBox cbMerge = new LocalizedCheckBox(LanguageTool.GetStr(Decode("mYVR*+}\u0019\u0013\r\u000E\u0002\u0018ÀäñìÍÂÀÁ\u0092\u008E¿½¬¶²\u0085\u009B\u008EdbeL~DAQt$\n?9*\0\u0002\u0007\t", "4i;P÷\u008Cq^"), 0, false));
                left.PackStart(cbMerge);
                cbMerge.State = AppGlobals.ExportSimpleOptions.MergeThoughts ? CheckBoxState.On : CheckBoxState.Off;
                cbMerge.Toggled += (sender, e) =>
                {
                    AppGlobals.ExportSimpleOptions.MergeThoughts = cbMerge.State == CheckBoxState.On;
                    _ = UpdateContentAsync();
                };
            }

            LocalizedLabel formatLbl = new LocalizedLabel(LanguageTool.GetStr(Decode("", ""), 0, false)) { MarginTop = 20d };
            formatLbl.Font = formatLbl.Font.WithWeight(FontWeight.Bold);
            left.PackStart(formatLbl);

            _ListBox_Export = new LocalizedListBox();
            _ListBox_Export.WidthRequest = 200d;
            _ListBox_Export.HeightRequest = 80d;
            if (!PlatformInfo.IsWindows)
            {
                _ListBox_Export.HeightRequest = 108d;
            }
            // Items use ExportFormat values as keys. SelectedFormat and Save cast SelectedItem
            // back to ExportFormat.
            _ListBox_Export.Items.Add(ExportFormat.Pdf, LanguageTool.GetStr(Decode("~()#9:J(\0\u001CáóëÑóÀßÜÝÑ²ã\u0084\u009F¤", "QXÁÎÑ¶H\u00962"), 0, false));
            _ListBox_Export.Items.Add(ExportFormat.Html, LanguageTool.GetStr(Decode("", ""), 0, false));
            _ListBox_Export.Items.Add(ExportFormat.Markdown, LanguageTool.GetStr(Decode("§\u0083\u0090\u0094o` VnFKE]{).!6\u0007\u0007\u0004Y3äþøþÎßÁ", "æ1\u0087D\u0086"), 0, false));
            _ListBox_Export.Items.Add(ExportFormat.Text, LanguageTool.GetStr(Decode("", "ùþ\u009Cª\u0013"), 0, false));
            // The last chosen format is restored before the handler is attached, so this
            // assignment does not call UpdateFormat; Init calls it explicitly at the end instead.
            _ListBox_Export.SelectedItem = AppGlobals.ExportSimpleOptions.SelectedFormat;
            _ListBox_Export.SelectionChanged += ListBox_Export_SelectionChanged;
            left.PackStart(_ListBox_Export);

            LocalizedLabel pdfLbl = new LocalizedLabel(LanguageTool.GetStr(Decode("\u00102\u0003\u0005\u001F\u0010PÆþöûÕÍëÙÞ±¦··\u0094É¾±ºK{fpOI]", "dÈ?ç|@\u008044>·"), 0, false)) { MarginTop = 30d };
            pdfLbl.Font = pdfLbl.Font.WithWeight(FontWeight.Bold);
            left.PackStart(pdfLbl);

            HBox zoomBox = new HBox();
            _Label_Zoom = new LocalizedLabel("");
            _Button_Zoom = CreateImageButton(Decode("", ""), Decode("ÙÍÊÞÖ§é\u008D§¹\u0082\u009E\u0094¼od{xyM^\u001FlZ>9\u00072\u0018\u000C", "~±b\u000B]\n"));
            _Button_Zoom.Flat = true;
            _Button_Zoom.Clicked += Button_Zoom_Clicked;
            zoomBox.PackStart(_Button_Zoom);
            zoomBox.PackStart(_Label_Zoom);
            left.PackStart(zoomBox);
            // The zoom row and its heading belong to the PDF-only group.
            _PdfOptionWidgets.Add(pdfLbl);
            _PdfOptionWidgets.Add(zoomBox);

            if (_kThoughtIDs.Count > 1)
            {
                CheckBox cbNewPage = new LocalizedCheckBox(LanguageTool.GetStr(Decode("x*+=78H.\u0006\u001EãýõÓñÆÙÞß¯¼á\u0086¼\u0083\u008E°\u008Bdide", "\u0017É{ß¿´\u0082Ù:ê"), 0, false));
                left.PackStart(cbNewPage);
                _PdfOptionWidgets.Add(cbNewPage);
                cbNewPage.State = AppGlobals.ExportSimpleOptions.NewPagePerThought ? CheckBoxState.On : CheckBoxState.Off;
                cbNewPage.Toggled += (sender, e) =>
                {
                    AppGlobals.ExportSimpleOptions.NewPagePerThought = cbNewPage.State == CheckBoxState.On;
                    // A page break per thought takes the place of the visual separator, so the
                    // separator box is disabled while this is on.
                    _CheckBox_Separator.Sensitive = !AppGlobals.ExportSimpleOptions.NewPagePerThought;
                    _ = UpdateContentAsync();
                };
            }

            CheckBox cbPrintBackground = new LocalizedCheckBox(LanguageTool.GetStr(Decode("k_\\($5w#\u0015\u000B\u0014\u0008æÎþûêËÈÚÏì\u0099±°»«\u0099\u009E\u0098g{VxqQIA", "Ð\u0099\u0099+q³+ne"), 0, false));
            left.PackStart(cbPrintBackground);
            _PdfOptionWidgets.Add(cbPrintBackground);
            cbPrintBackground.State = AppGlobals.ExportSimpleOptions.PrintBackground ? CheckBoxState.On : CheckBoxState.Off;
            cbPrintBackground.Toggled += (sender, e) =>
            {
                // Only ExportPdf reads this option, so the preview is not refreshed.
                AppGlobals.ExportSimpleOptions.PrintBackground = cbPrintBackground.State == CheckBoxState.On;
            };

            LocalizedLabel markdownLbl = new LocalizedLabel(LanguageTool.GetStr(Decode("", "ìe\u0010Æ"), 0, false)) { MarginTop = 30d };
            markdownLbl.Font = markdownLbl.Font.WithWeight(FontWeight.Bold);
            left.PackStart(markdownLbl);

            CheckBox cbNormalizeMarkdown = new LocalizedCheckBox(LanguageTool.GetStr(Decode("mYVR*+}\u0019\u0013\r\u000E\u0002\u0018ÀäñìÍÂÀÁ\u0092\u0080¥¿®º\u0094\u0099\u00A0\u0094@e|upH`UI)", ""), 0, false));
            left.PackStart(cbNormalizeMarkdown);
            cbNormalizeMarkdown.State = AppGlobals.ExportSimpleOptions.NormalizeMarkdown ? CheckBoxState.On : CheckBoxState.Off;
            cbNormalizeMarkdown.Toggled += (sender, e) =>
            {
                AppGlobals.ExportSimpleOptions.NormalizeMarkdown = cbNormalizeMarkdown.State == CheckBoxState.On;
                // UpdateFormat both rebuilds the document and regenerates the Markdown source
                // text, which is the text this flag changes.
                UpdateFormat();
            };
            _MarkdownOptionWidgets.Add(markdownLbl);
            _MarkdownOptionWidgets.Add(cbNormalizeMarkdown);

            // Preview view: rendered, read-only, vertical scrolling only, zoom taken from the
            // saved options.
            _Widget_Left = AppGlobals.ViewFactory.CreateView(ViewKind.Default, true, out _kIxlerioWrapperView_Left);
            _kIxlerioWrapperView_Left.Core.ApplyStyle(_kStyle, AppGlobals.ExportSimpleOptions.UseThemeColors);
            _kIxlerioWrapperView_Left.Core.Document.Mode = RenderMode.Preview;
            _kIxlerioWrapperView_Left.Core.Document.ReadOnly = true;
            _kIxlerioWrapperView_Left.Core.ShowVerticalScrollbar = true;
            _kIxlerioWrapperView_Left.Core.ShowHorizontalScrollbar = false;
            _kIxlerioWrapperView_Left.Core.Zoom = AppGlobals.ExportSimpleOptions.Zoom;
            // The 612 matches the page width that ExportPdf passes to WritePdf, plus the scroll
            // margin on both sides, so the preview is as wide as the PDF page. Both views use this
            // width.
            double dViewWidth = 612 + 2 * IxlerioHTMLScrolledContainer.MarginScroll;
            _Widget_Left.WidthRequest = dViewWidth;
            _Widget_Left.HeightRequest = 600d;
            ApplyMargins();

            _VBox_Left = new VBox() { BackgroundColor = ColorHelper.ToXwtColor(_kIxlerioWrapperView_Left.Core.Colors.Background) };
            _VBox_Left.PackStart(_Widget_Left);

            _FrameBox_Left = new FrameBox(_VBox_Left) { BorderWidth = 1, BorderColor = ThemeColors.Border };

            right.PackStart(_FrameBox_Left, true, true);

            // Set only after the preview exists, because ZoomLabelText reads its Zoom.
            _Label_Zoom.Text = ZoomLabelText;

            // Source view: shows raw text for the Markdown and Text formats, word-wrapped at a
            // fixed zoom of 80. Only ShowCode fills it.
            _Widget_Right = AppGlobals.ViewFactory.CreateView(ViewKind.Default, true, out _kIxlerioWrapperView_Right);
            _kIxlerioWrapperView_Right.Core.ApplyStyle(_kStyle, AppGlobals.ExportSimpleOptions.UseThemeColors);
            _kIxlerioWrapperView_Right.Core.Document.Mode = RenderMode.Source;
            _kIxlerioWrapperView_Right.Core.Document.ReadOnly = true;
            _kIxlerioWrapperView_Right.Core.ShowVerticalScrollbar = true;
            _kIxlerioWrapperView_Right.Core.ShowHorizontalScrollbar = false;
            _kIxlerioWrapperView_Right.Core.WordWrap = true;
            _kIxlerioWrapperView_Right.Core.Zoom = 80;
            _Widget_Right.WidthRequest = dViewWidth;
            _Widget_Right.HeightRequest = 600d;

            _VBox_Right = new VBox() { BackgroundColor = ColorHelper.ToXwtColor(_kIxlerioWrapperView_Right.Core.Colors.Background) };
            _VBox_Right.PackStart(_Widget_Right);

            _FrameBox_Right = new FrameBox(_VBox_Right) { BorderWidth = 1, BorderColor = ThemeColors.Border };

            right.PackStart(_FrameBox_Right, true, true);

            // Save is the action button; Cancel only closes the window.
            AddActionButton(LanguageTool.GetStr(Decode("ͳöáëÔĹÝJNåÜ\u0082å´\u0019%\u0016*Þ'´\u0010IÕ¼uXqÔÃƽ×ß\u000eㄴ\u007f\u00156\u0014\u0002", "ÐþÌ\u0012Ü\u0013´e"), 0, false), Save);
            AddCancelButton(LanguageTool.GetStr(Decode("ÐþÌ\u0012Ü\u0013´e", "R¼d>\u001B?\u0085Ì³"), 0, false), () => { Close(); });

            UpdateFormat();

            Shown += OnShown;
        }

        /// <summary>
        /// Stores the new format and reruns UpdateFormat to switch views and option groups.
        /// </summary>
        void ListBox_Export_SelectionChanged(object sender, EventArgs e)
        {
            AppGlobals.ExportSimpleOptions.SelectedFormat = (ExportFormat)_ListBox_Export.SelectedItem;

            UpdateFormat();
        }

        ExportFormat SelectedFormat
        {
            get
            {
                return (ExportFormat)_ListBox_Export.SelectedItem;
            }
        }

        /// <summary>
        /// Adapts the controls to the selected format, then refreshes the content. For Markdown and
        /// Text the Plex box is turned off and disabled, and its previous state goes into
        /// _lastValue. The Sensitive checks make the save and the restore happen once per format
        /// change, not on every call.
        /// </summary>
        void UpdateFormat()
        {
            if ((SelectedFormat == ExportFormat.Markdown) || (SelectedFormat == ExportFormat.Text))
            {
                if (_CheckBox_Plex.Sensitive == true)
                {
                    _lastValue = _CheckBox_Plex.State == CheckBoxState.On;
                    _CheckBox_Plex.State = CheckBoxState.Off;
                    _CheckBox_Plex.Sensitive = false;
                }

            }
            else
            {
                if (_CheckBox_Plex.Sensitive == false)
                {
                    _CheckBox_Plex.Sensitive = true;
                    _CheckBox_Plex.State = _lastValue ? CheckBoxState.On : CheckBoxState.Off;
                }
            }

            bool showPdfOptions = false;
            bool showMarkdownOptions = false;
            bool showCode = false;

            // The rebuild runs synchronously up to its first await, which is reached only when
            // Plex output is included. Without Plex, Document is already rebuilt when the Markdown
            // and Text cases below read it.
            _ = UpdateContentAsync();

            switch (SelectedFormat)
            {
                case ExportFormat.Pdf:
                    {
                        showPdfOptions = true;
                        break;
                    }
                case ExportFormat.Markdown:
                    {
                        showMarkdownOptions = true;
                        string sText;
                        if (AppGlobals.ExportSimpleOptions.NormalizeMarkdown)
                        {
                            MarkdownPart head, body;
                            // With normalization, the document is split into head and body parts
                            // and joined again with a null dictionary, which yields rewritten
                            // Markdown. Without it, the raw root text is used.
                            Document.SplitMarkdown(Document.RootID, false, out head, out body);
                            sText = Document.JoinMarkdown(head.Text, body.Text, (Dictionary<string, string>)null);
                        }
                        else
                        {
                            sText = Document.GetText(Document.RootID);
                        }
                        ShowCode(sText);
                        showCode = true;
                        break;
                    }
                case ExportFormat.Text:
                    {
                        // Text output: the root Markdown is converted to plain text, then passed
                        // through TextCleaner with the flags shown.
                        string sText = Document.GetText(Document.RootID);
                        sText = MarkdownTools.ToPlainText(sText);
                        sText = TextCleaner.Clean(sText, true, false);
                        ShowCode(sText);
                        showCode = true;
                        break;
                    }
            }

            // Only one view is visible. The hidden one gets zero height and no border, so the
            // visible one has the 600-unit height and the frame.
            if (showCode)
            {
                _Widget_Left.HeightRequest = 0d;
                _Widget_Right.HeightRequest = 600d;
                _FrameBox_Left.BorderWidth = 0;
                _FrameBox_Right.BorderWidth = 1;
            }
            else
            {
                _Widget_Left.HeightRequest = 600d;
                _Widget_Right.HeightRequest = 0d;
                _FrameBox_Left.BorderWidth = 1;
                _FrameBox_Right.BorderWidth = 0;
            }
            _Widget_Right.Visible = showCode;
            _Widget_Left.Visible = !showCode;

            foreach (Widget widget in _PdfOptionWidgets)
            {
                widget.Visible = showPdfOptions;
            }
            foreach (Widget widget in _MarkdownOptionWidgets)
            {
                widget.Visible = showMarkdownOptions;
            }
        }

        /// <summary>
        /// Replaces the source view's whole root text. ExportMarkdown and ExportText read it back
        /// from here, so they save exactly what the view shows.
        /// </summary>
        void ShowCode(string sText)
        {
            _kIxlerioWrapperView_Right.Core.Document.SetText(_kIxlerioWrapperView_Right.Core.Document.RootID, sText);
        }

        /// <summary>
        /// Opens a slider popup under the zoom button. The slider works on value = zoom / 100 -
        /// 0.5, so zoom 100 shows as 0.5. The callback reverses this and caps the result at 140:
        /// slider 0.8 gives 130, and slider 1.0 gives 150, which becomes 140. No lower limit is
        /// applied here.
        /// </summary>
        void Button_Zoom_Clicked(object sender, EventArgs e)
        {
            WindowFrame popup = new SliderPopup(_Button_Zoom, _kIxlerioWrapperView_Left.Core.Zoom * 0.01 - 0.5, (double value) =>
            {
                int zoom = (int)((value + 0.5) * 100d);
                if (zoom > 140)
                {
                    zoom = 140;
                }
                _kIxlerioWrapperView_Left.Core.Zoom = zoom;
                AppGlobals.ExportSimpleOptions.Zoom = zoom;
                _Label_Zoom.Text = ZoomLabelText;
                OnZoomChanged();
            });
            Point location = AppGlobals.ViewFactory.GetScreenLocation(_Button_Zoom);
            // Puts the popup just below the button by adding the button's height to its screen
            // position.
            location.Y = location.Y + _Button_Zoom.ScreenBounds.Height;
            popup.Location = location;
            popup.Show();
        }

        /// <summary>
        /// Rebuilds Document for all thoughts. With separate sections (PDF or HTML, merge off), the
        /// first thought fills the root and each later one gets a new section, written as soon as
        /// it is built. Otherwise all text collects in one builder and goes to the root at the end.
        /// </summary>
        private async Task UpdateContentAsync()
        {
            Guid kSectionID = default;
            // Clearing the document and the preview cache first keeps sections from the previous
            // rebuild from remaining.
            Document.Clear();
            _kIxlerioWrapperView_Left.Core.ClearCache();

            // A page break when each thought gets its own page; otherwise a fixed separator string
            // from Decode.
            string sSeparator = AppGlobals.ExportSimpleOptions.NewPagePerThought ? MarkdownTools.PageBreak : Decode("Þ×/", "5\u001Fø¦");

            bool bSeparateSections = !AppGlobals.ExportSimpleOptions.MergeThoughts && (SelectedFormat == ExportFormat.Pdf || SelectedFormat == ExportFormat.Html);
            bool bEmpty = true;

            StringBuilder sb = new StringBuilder();

            int iCounter = 0;

            // One exporter serves every thought in this rebuild. It stays null unless Plex output
            // is on, and the later use checks the same flag.
            PlexExporter plexExporter = null;
            if (AppGlobals.ExportSimpleOptions.IncludePlex)
            {
                plexExporter = new PlexExporter(_kBrainSchema, null, RenderMode.Preview, ViewKind.Default, false, false, false);
            }

            foreach (Guid kThoughtID in _kThoughtIDs)
            {
                if (bSeparateSections)
                {
                    if (iCounter == 0)
                    {
                        kSectionID = Document.RootID;
                    }
                    else
                    {
                        kSectionID = Document.AddSection(0, default(Guid?));
                    }

                    sb.Clear();
                }

                // Here bEmpty still describes the previous thought, so a separator is written only
                // when that thought produced a name, label or notes. Plex HTML does not clear
                // bEmpty, so a thought with only Plex output gets no separator after it. In
                // section mode the builder was just cleared, so the separator opens the new
                // section.
                if (bEmpty == false)
                {
                    if (AppGlobals.ExportSimpleOptions.AddSeparator || AppGlobals.ExportSimpleOptions.NewPagePerThought)
                    {
                        sb.Append(Decode("¡", ".eú\u001D:/") + sSeparator + Decode("!8", ""));
                    }
                }
                // Reset for the current thought. Each part appended below marks it as not empty.
                bEmpty = true;

                if (AppGlobals.ExportSimpleOptions.IncludeName)
                {
                    BrainTypes.Thought thought = _kBrainSchema.GetThoughtInfo(kThoughtID).Thought;
                    // A missing thought record only skips the name.
                    if (thought != null)
                    {
                        sb.Append(Decode("öü", "") + MarkdownTools.Escape(thought.Name, false) + Decode("d", ""));
                        bEmpty = false;
                    }
                }

                if (AppGlobals.ExportSimpleOptions.IncludeLabel)
                {
                    BrainTypes.Thought thought = _kBrainSchema.GetThoughtInfo(kThoughtID).Thought;
                    if (thought.Label != null)
                    {
                        sb.Append(Decode("ÍÖß$", "caé@Â%") + MarkdownTools.Escape(thought.Label, false) + Decode("!", "Vd¾±²mº\u007F³õr¼\u001F'"));
                        bEmpty = false;
                    }
                }

                string sBrainID;
                DateTime dtModified;
                string sNotes = _kBrainSchema.GetNotes(kThoughtID, BrainTypes.NoteOptions.AccessMode.Export, out sBrainID, out dtModified, true);

                // Rewrites a relative reference built from the Root and Files folder names into
                // one that includes this thought's folder. Backslashes in that folder path become
                // forward slashes.
                sNotes = sNotes.Replace(Decode("@\u000C", "\u001CV¿êLÐcb\u0016") + BrainFolders.Names.Root + Decode("¿", "¿\u00AD\u0003 qÜ") + BrainFolders.Names.Files + Decode("\u0008", "ï«S8â?´\u001BB¦ö¡\u0011O"), Decode("bn+=7\u0007S_X", "L\tK\u009EÕg´'")
                    + _kBrainSchema.GetThoughtFolder(kThoughtID).Replace('\\', '/') + Decode("Ä", "!\"ÙÎJ{Ú°ÜOî")
                    + BrainFolders.Names.Root + Decode("b", "'Ô\u0099·")
                    + BrainFolders.Names.Files + Decode("m", "¬³åûGVêÄ+¿\u00A02"));

                // Notes that are only whitespace count as empty and add nothing.
                if ((string.IsNullOrWhiteSpace(sNotes)) == false)
                {
                    sb.Append(sNotes);

                    // Adds a fixed closing string unless the notes already end with it, so every
                    // thought's notes end the same way before the next part.
                    if (!sNotes.EndsWith(Decode("\u009C", "c{0\u0087üV*Â")))
                    {
                        sb.Append(Decode("\u008D", ""));
                    }
                    bEmpty = false;
                }

                if (AppGlobals.ExportSimpleOptions.IncludePlex)
                {
                    // Selects and renders the thought's Plex view, then appends its HTML. This
                    // await is the only point where the rebuild yields.
                    plexExporter.SelectThought(kThoughtID, BrainTypes.NoteOptions.AccessMode.Export, false);
                    await plexExporter.Renderer.RenderAsync(kThoughtID, BrainTypes.NoteOptions.AccessMode.Export, false, false);
                    string sPlexHtml = plexExporter.Renderer.GetHtml();

                    sb.Append(sPlexHtml);
                }

                if (bSeparateSections)
                {
                    Document.SetText(kSectionID, sb.ToString());
                }

                iCounter++;
                // Reset so the next thought gets its own section ID.
                kSectionID = default(Guid);
            }

            if (!bSeparateSections)
            {
                Document.SetText(Document.RootID, sb.ToString());
            }
        }

        private void OnShown(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Maps the selected format to a file extension and filter name, then opens a save dialog
        /// with a suggested name. When a file is chosen, the extension is ensured, a non-writable
        /// existing file is refused with a message, and otherwise the export starts. The window
        /// closes in both cases; cancelling the dialog leaves it open.
        /// </summary>
        void Save()
        {
            string sExtension = null;
            string sFilterName = null;
            object selected = _ListBox_Export.SelectedItem;
            if (selected is ExportFormat)
            {
                switch ((ExportFormat)selected)
                {
                    case ExportFormat.Pdf:
                        sExtension = Decode("\u008CÙÔÑ", "");
                        sFilterName = Decode("ÙÔÑ¾ãÅßß", "");
                        break;
                    case ExportFormat.Html:
                        sExtension = Decode("(e`vN", "Òk\u0087@\u0086n\u00ADeCpÏ");
                        sFilterName = Decode("\u009F\u008A¨\u00A0Ó¼keu", "\u0010¾\u0097q¼Í");
                        break;
                    case ExportFormat.Markdown:
                        sExtension = Decode("\u0001[Y", "´Y\u008B\u0095");
                        sFilterName = Decode("\u001C9-\r\t\u001B\u000Cì©ÖþòÀ", "\u000E\u0086ÜßcÏ§Q");
                        break;
                    case ExportFormat.Text:
                        sExtension = Decode("v+\u001E\u0019", "+t\u0007±}Hryx(\u001AA©½\u0011");
                        sFilterName = Decode("¸\u0096\u0082v)V~r@", "");
                        break;
                }
            }

            var dlg = new SaveFileDialog(LanguageTool.GetStr(Decode("ÚÞÝÛÉ¶\u008D¹¶²\u008A\u008BÝ©geutjcE__\u0005!.:2\u0003?\u001B\rìâ", "%\u0099Ç\u0019AX"), 0, false));

            string sSuggestedFilename = LanguageTool.GetStr(Decode("\u0092´\u0085\u0087\u009D\u009E/K}s|PNvV#2#02\u0017D$\u0016\u000BïùøþÆ", ""), 0, false);
            // Only a single-thought export suggests the thought's name as the file name. With
            // several thoughts the localized default name is kept.
            if (_kThoughtIDs.Count == 1)
            {
                sSuggestedFilename = _kBrainSchema.GetThoughtInfo(_kThoughtIDs[0]).Thought.Name;
            }

            dlg.InitialFileName = sSuggestedFilename + sExtension;
            var fileFilter = new FileDialogFilter(sFilterName, new string[] { Decode("Ò", "U\u009C\u0008þÙW") + sExtension });
            dlg.Filters.Add(fileFilter);
            dlg.ActiveFilter = fileFilter;

            if (dlg.Run(MainWindow.Frame))
            {
                var resulted = dlg.FileName;
                // The extension is appended unless the chosen name already ends with it, compared
                // case-insensitively, so "Notes.PDF" keeps its name.
                if (!resulted.EndsWith(sExtension, StringComparison.InvariantCultureIgnoreCase))
                    resulted += sExtension;

                // An existing file that CheckFileAccess does not report as Writable is not
                // overwritten; the user gets a message naming the path instead.
                if (File.Exists(resulted) == true && FileTools.CheckFileAccess(resulted) != BrainTypes.FileState.Writable)
                {
                    AppGlobals.Notifier.ShowMessage(LanguageTool.GetStr(Decode("Ay`vR\tkGN,8\u00051+\n\u0008", "\r3úÈZ"), 0, false), LanguageTool.GetStr(Decode("", "tè\u000EíÖæÈ\u0007"), new string[] { resulted }));
                }
                else
                {
                    string nameOnly = Path.GetFileNameWithoutExtension(resulted);
                    // Started without waiting. The window closes right after, while the export
                    // keeps using this object's views and document.
                    _ = ExportAsync(_ListBox_Export.SelectedItem, resulted, nameOnly);
                }

                Close();
            }
        }

        /// <summary>
        /// Optionally resolves links in the root text, reports any failures, then calls the writer
        /// for the format. Link resolution rewrites Document before the writers run, so the output
        /// contains the resolved targets.
        /// </summary>
        private async Task ExportAsync(object format, string sFilename, string sTitle)
        {
            int iFailedLinks = 0;

            if (AppGlobals.ExportSimpleOptions.ResolveLinks)
            {
                string sText = Document.GetText(Document.RootID);
                MatchCollection matches = MarkdownTools.LinkRegex.Matches(sText);
                if (matches.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    int iPosition = 0;
                    foreach (Match match in matches)
                    {
                        // Copies the text between the previous match and this one unchanged.
                        sb.Append(sText.Substring(iPosition, match.Index - iPosition));
                        // The link body is the match without its first and last character: a match
                        // at index 10 with length 8 yields Substring(11, 6).
                        string sLink = sText.Substring(match.Index + 1, match.Length - 2);
                        Guid kBrainID = default;
                        Guid kThoughtID = default;
                        FileTools.ParseLink(sLink, ref kBrainID, ref kThoughtID);
                        // A link without a brain ID refers to the current brain.
                        if (kBrainID == default(Guid))
                        {
                            kBrainID = _kBrainSchema.ID;
                        }
                        // A failed lookup keeps the original link text and counts toward the
                        // warning below.
                        string sReplacement = sLink;
                        var result = await _kBrainSchema.Services.Links.ResolveLinkAsync(kBrainID, kThoughtID, BrainTypes.LinkTarget.Url);
                        if (result.Succeeded() && result.Item != null)
                        {
                            sReplacement = result.Item;
                        }
                        else
                        {
                            iFailedLinks++;
                        }
                        sb.Append(Decode("W", "") + sReplacement + Decode("Â", "\u001DG0W"));
                        // The next copy starts after this match. The text after the last match is
                        // appended once the loop ends.
                        iPosition = match.Index + match.Length;
                    }
                    sb.Append(sText.Substring(iPosition));
                    Document.SetText(Document.RootID, sb.ToString());
                }
            }

            // One message after all links, with the failure count passed to the localized text.
            if (iFailedLinks > 0)
            {
                AppGlobals.Notifier.ShowMessage(LanguageTool.GetStr(Decode("ÞÈÉÃÙÚê\u0088\u00A0¼\u0081\u0093\u008B±\u0093g~\u007F|NS\0s]*&4<\u000B\t*\u0011\u000FÖáÿâùÍØäß£\u009D½º®", "\u0094Ô<ô¨r\u0096`B×u5ç{!Ûô\t\u000B"), 0, false), LanguageTool.GetStr(Decode("", "áIz\u008C5_"), 1, new string[] { iFailedLinks.ToString(Decode("l\u0019", "\u0092\u000C>E2ö&ÝÒ:\u0098")), iFailedLinks.ToString(Decode("Ú«", "\u0013e¨sNÕ")) }));
            }

            if (format is ExportFormat)
            {
                switch ((ExportFormat)format)
                {
                    case ExportFormat.Pdf:
                        ExportPdf(sTitle, sFilename);
                        break;
                    case ExportFormat.Html:
                        ExportHtml(sTitle, sFilename);
                        break;
                    case ExportFormat.Markdown:
                        ExportMarkdown(sTitle, sFilename);
                        break;
                    case ExportFormat.Text:
                        ExportText(sTitle, sFilename);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the document as PDF on 612 by 792 pages, using the preview's scale and zoom and
        /// reporting progress through a ProgressTask. Progress 0.375 shows as 37 percent, because
        /// the cast truncates. The completion callback marks the task finished and opens the file.
        /// </summary>
        internal void ExportPdf(string sTitle, string sFilename)
        {
            IxlerioPdfExporter exporter = IxlerioPdfExporter.Create(Document);
            exporter.Scale = _kIxlerioWrapperView_Left.Core.Scale;
            exporter.ApplyStyle(_kStyle, AppGlobals.ExportSimpleOptions.UseThemeColors);
            ProgressTask progress = ProgressTask.Create(LanguageTool.GetStr(Decode("", "XÔ§\u0017uO\tö\u00AD\u0094:Yqî\u008F"), 0, false), _kBrainSchema.BrainName, ProgressTask.TaskState.Running, ProgressKind.Determinate);
            AppGlobals.Notifier.UpdateProgress(progress);
            exporter.WritePdf(sFilename, sTitle, PdfLayout.Default, 612, 792, _kIxlerioWrapperView_Left.Core.Zoom, AppGlobals.ExportSimpleOptions.PrintBackground, (int iPage, float fProgress) =>
            {
                progress.Percent = (int)(fProgress * 100f);
                AppGlobals.Notifier.UpdateProgress(progress);
                Console.WriteLine(Decode("\u008D\u00A0\u00ADÒ\u009Cyx`diAO\u0012", "mµ¬\u000EGWè") + $"{iPage}" + Decode("\u0089ÀÖÙ\u00A0¿óò", "JJ§mJ\u0083ô") + (fProgress * 100f).ToString(Decode("\u000Cx", "c®µz2\u001Fn")) + Decode("ÐÕ", ""));
            }, () =>
            {
                progress.State = ProgressTask.TaskState.Finished;
                AppGlobals.Notifier.UpdateProgress(progress);
                FileOpener.OpenFile(sFilename);
            });
        }

        /// <summary>
        /// Exports the images for each thought and the theme resources into the target file's
        /// folder. It then saves the HTML with the mappings these calls return, and opens it
        /// through a URL built from a fixed prefix and the path.
        /// </summary>
        internal void ExportHtml(string sTitle, string sFilename)
        {
            string sFolder = Path.GetDirectoryName(sFilename);
            List<PlexImages.ImageRequest> requests = new List<PlexImages.ImageRequest>();
            Dictionary<string, string> images, resources;
            foreach (Guid kThoughtID in _kThoughtIDs)
            {
                requests.Add(new PlexImages.ImageRequest(kThoughtID, BrainTypes.NoteOptions.AccessMode.Export, PlexImages.ImageSize.Default));
            }
            images = PlexExporter.ExportImages(_kBrainSchema, false, _kIxlerioWrapperView_Left.Core.Document, requests, sFolder);
            resources = PlexExporter.ExportResources(_kIxlerioWrapperView_Left.Core.Theme.Css, _kBrainSchema, Document, sFolder);
            Document.SaveHtml(sFilename, sTitle, _kIxlerioWrapperView_Left.Core.Colors, resources, images);
            FileOpener.OpenUrl(Decode("gacs'\u000B\u0004", "*rÞ\u0085æ0+\u0088§IPþÄD") + sFilename, true);
        }

        /// <summary>
        /// Saves the source view's text, which is the Markdown that UpdateFormat produced, as UTF-8
        /// with a byte order mark, then opens the file.
        /// </summary>
        internal void ExportMarkdown(string sTitle, string sFilename)
        {
            string sText = _kIxlerioWrapperView_Right.Core.Document.GetText(_kIxlerioWrapperView_Right.Core.Document.RootID);
            File.WriteAllText(sFilename, sText, new UTF8Encoding(true));
            FileOpener.OpenFile(sFilename);
        }

        /// <summary>
        /// Works like ExportMarkdown, except the source view holds the plain text built for the
        /// Text format.
        /// </summary>
        internal void ExportText(string sTitle, string sFilename)
        {
            string sText = _kIxlerioWrapperView_Right.Core.Document.GetText(_kIxlerioWrapperView_Right.Core.Document.RootID);
            File.WriteAllText(sFilename, sText, new UTF8Encoding(true));
            FileOpener.OpenFile(sFilename);
        }
    }
}
