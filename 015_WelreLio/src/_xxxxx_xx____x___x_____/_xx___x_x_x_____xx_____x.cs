/*
 * A window that exports a chosen set of items in one of four formats (blockBlobScripture,
 * wholeScripture, topicHTML, topicMarkdown) and shows a live preview first. BuildLayout builds a
 * left column of option controls and a right column holding two preview views. Each option is read
 * from a shared options object and written back when toggled. Most toggles then call
 * RefreshContent, which rebuilds the block preview from each item's title, label, notes and
 * optional guide text. UpdateFormatView decides which preview is visible and fills the second view
 * with HTML or Markdown taken from the block document. OnSave asks for a path, and ExportAsync can
 * rewrite link references before handing off to one of the four Export methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxx_xx____x___x_____
{
    /// <summary>
    /// Holds the data source, item ids and style given at construction for the whole life of the
    /// window; every preview rebuild and export reads them again instead of caching any results.
    /// </summary>
    public class _xx___x_x_x_____xx_____x : _xx___xx____x_xxx__x__x
    {
        /// <summary>
        /// The three fields must be assigned before BuildLayout runs, because building the layout
        /// reads _itemIds.Count to decide which options exist and applies _style to both preview
        /// views.
        /// </summary>
        public _xx___x_x_x_____xx_____x(___xxxx____x___x___xx_x_._____xxx__x_x____x___x_ dataSource, IReadOnlyList<Guid> itemIds, Ixlerio.____xxxxxx__x___x__x___._x__xx___xxx_xxxxxx_____ style)
        {
            _dataSource = dataSource;
            _itemIds = itemIds;
            _style = style;

            // Builds every control, both preview views and the buttons, then calls
            // UpdateFormatView once so the preview matches the stored format before the window is
            // shown.
            BuildLayout();
        }

        /// <summary>
        /// Every icon button is a fixed 24 by 24 pixels. Only the tooltip goes through
        /// localization, and the constructor's second argument is always null here.
        /// </summary>
        private static ____x__x_xxxx____xx_xx__ CreateIconButton(string icon, string tooltip)
        {
            return new ____x__x_xxxx____xx_xx__(icon, null)
            {
                TooltipText = _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(tooltip),
                WidthRequest = 24,
                HeightRequest = 24
            };
        }

        /// <summary>
        /// Builds the text from the same localized caption as the window title plus the block
        /// view's current zoom value between two fixed fragments. It reads the live view each time,
        /// so callers must assign it again after every zoom change.
        /// </summary>
        private string ZoomText => _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("µ\u0091akar2`XTYK#\t;8\u0017\u0004\u0015\u0019\n«ØúîÍÍ", " \u001E\u0005®(æh")) + Decode("{h", "[îLª£ÇßÕ\u0008\tB\u009A") + _blockView._x_xxx_x_x__xxx_xx_xxx_._x__x__x_x__xx___x___x.ToString() + Decode("\u007F", "");

        #region UI
        /// <summary>
        /// The block view's document. Every preview rebuild, link rewrite and block or whole export
        /// goes through this one object, so it exists only after BuildLayout has created
        /// _blockView.
        /// </summary>
        private Ixlerio._x_x__xxx_x_xx_xx_x_x_x._x_____xx_x__x_x__x_ BlockDocument => _blockView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_;

        /// <summary>
        /// Looks up the page size by the stored page-size name and orientation flag, then pushes it
        /// into the block view. The zoom callback calls this too, so page layout is refreshed after
        /// each zoom change.
        /// </summary>
        private void ApplyPageSize()
        {
            var pageSize = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx__x__x__x_x_x___x__xx.___xxx__xx____x_x_x_x__x(
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxx_x_xx_x__x_x__,
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x___x_xx_xxx_xx___);
            _blockView._x_xxx_x_x__xxx_xx_xxx_._xx__x_____x_xx__x__xx_(pageSize.___xxx_xx_xx_xxxx__xxx, pageSize.___xxx_xx_xx_xxxx__xxx, pageSize.___xxx_xx_xx_xxxx__xxx, pageSize.___xxx_xx_xx_xxxx__xxx);
        }
        #endregion


        #region  状态属性
        /// <summary>
        /// Its count decides the layout: more than one id adds extra options, and exactly one id
        /// lets OnSave use that item's name as the default file name.
        /// </summary>
        private IReadOnlyList<Guid> _itemIds;

        /// <summary>
        /// Many calls cast this to a more specific type to reach GetThought, ReadNotes, BrainId and
        /// Brain, so the object passed in must support that cast.
        /// </summary>
        private ___xxxx____x___x___xx_x_._____xxx__x_x____x___x_ _dataSource;
        /// <summary>
        /// Applied to both preview views and to the pager in ExportBlock, always together with the
        /// stored dark flag.
        /// </summary>
        private Ixlerio.____xxxxxx__x___x__x___._x__xx___xxx_xxxxxx_____ _style;

        /// <summary>
        /// Shows the block formats, and its document is where RefreshContent writes item content.
        /// It stays null until BuildLayout creates it.
        /// </summary>
        private Ixlerio.IIxlerioWrapperView _blockView;
        /// <summary>
        /// Shows the topic formats; UpdateFormatView loads HTML or Markdown into its current page,
        /// and the topic exports read it back.
        /// </summary>
        private Ixlerio.IIxlerioWrapperView _wholeView;

        // 每页显示的最大区域高度（单位：像素）
        private const int PreviewHeight = 600;

        /// <summary>
        /// The frames around the two previews; UpdateFormatView sets the visible one to a border of
        /// 1 and the hidden one to 0.
        /// </summary>
        private Xwt.FrameBox _blockFrame;
        private Xwt.FrameBox _wholeFrame;
        private Widget _blockWidget;
        private Widget _wholeWidget;
        private VBox _blockBox;
        private VBox _wholeBox;
        /// <summary>
        /// Each entry is keyed by a format enum value, so SelectedItem is cast straight to that
        /// enum in several places.
        /// </summary>
        private ListBox _formatList;
        private ComboBox _pageSizeCombo;
        private ComboBox _orientationCombo;
        /// <summary>
        /// Kept as a field because UpdateFormatView disables and unchecks it for the topic formats.
        /// </summary>
        private CheckBox _guideCheckBox;
        /// <summary>
        /// Remembers the guide checkbox state from just before UpdateFormatView disabled it, so the
        /// same state can be restored when a block format is chosen again.
        /// </summary>
        private bool _guideWasChecked;


        private ____x__x_xxxx____xx_xx__ _zoomButton;
        /// <summary>
        /// Created only when there is more than one item, so it stays null for a single item. The
        /// only code that touches it (the cb_1 handler) exists only in that same case.
        /// </summary>
        private CheckBox _separatorCheckBox;


        private _xxxx__xxx_xx_____xxx_ _zoomLabel;


        /// <summary>
        /// Shown only while blockBlobScripture is selected. UpdateFormatView sets Visible on each
        /// entry on every call.
        /// </summary>
        private List<Xwt.Widget> _blockOnlyWidgets = new List<Xwt.Widget>();

        /// <summary>
        /// Shown only while topicHTML is selected.
        /// </summary>
        private List<Xwt.Widget> _htmlOnlyWidgets = new List<Xwt.Widget>();

        #endregion


        /// <summary>
        /// Field initializers run before the constructor body, so this text is ready when
        /// BuildLayout assigns Title.
        /// </summary>
        private string _title = _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("µ\u0091akar2`XTYK#\t;8\u0017\u0004\u0015\u0019\n«ØúîÍÍ", " \u001E\u0005®(æh"));

        /// <summary>
        /// Only reapplies the page size; it does not rebuild content, so page size, orientation and
        /// zoom changes never call RefreshContent.
        /// </summary>
        private void OnPageSettingChanged()
        {
            ApplyPageSize();
        }

        #region 构造方法
        /// <summary>
        /// Uses an HBox with two columns: vbox9 holds the options, and vbox1 holds the framed
        /// previews. Each option checkbox follows one pattern: its initial state comes from the
        /// shared options, its Toggled handler writes the new state back, and most handlers then
        /// rebuild the preview.
        /// </summary>
        private void BuildLayout()
        {
            Title = _title;


            var hbox = new HBox();
            Content = hbox;


            // The left column; every option control is packed here from top to bottom.
            var vbox9 = new VBox();
            hbox.PackStart(vbox9);


            // The right column; zero spacing keeps the two stacked preview frames flush, since one
            // of them always has zero height.
            var vbox1 = new VBox()
            {
                Spacing = 0,
            };
            hbox.PackStart(vbox1);




            _xxxx__xxx_xx_____xxx_ label1, label2, label4, hint1;
            HBox hbox3;
            double previewWidth;


            // This extra heading at the top appears only when several items are exported together.
            if (_itemIds.Count > 1)
            {
                var label100 = new _xxxx__xxx_xx_____xxx_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "")))
                {
                    MarginBottom = 20,
                };
                vbox9.PackStart(label100);
            }


            label1 = new _xxxx__xxx_xx_____xxx_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ðÒ£¥¿°ð¦\u009E\u0096\u009BvlTx}PAVT5f\0&)\r\u0004\u001C\n", "\u001BÂ\u007FW.ä")));
            label1.Font = label1.Font.WithWeight(FontWeight.Bold);
            vbox9.PackStart(label1);


            // Toggling this stores the flag that makes RefreshContent put each item's title in
            // front of its content, then rebuilds the preview.
            CheckBox titleCheckBox = new __x___x_x__xx__xxxx_x_x_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\u0096°\u0081\u008B\u0081\u0092ÒGywxTBjZ_6'46+H9\u001C\u0014÷îøãÊÌØßß²", "")));
            vbox9.PackStart(titleCheckBox);
            titleCheckBox.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x___xx___x__xx____xx__ ? CheckBoxState.On : CheckBoxState.Off;
            titleCheckBox.Toggled += (sender, e) =>
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x___xx___x__xx____xx__ = titleCheckBox.State == CheckBoxState.On;
                RefreshContent();
            };


            // Controls whether RefreshContent adds the item label, which it does only when both
            // the record and its Label are non-null.
            CheckBox labelCheckBox = new __x___x_x__xx__xxxx_x_x_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "ÞÚásØJ%jÛ")));
            vbox9.PackStart(labelCheckBox);
            labelCheckBox.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_xx__xx___xx_x_xx ? CheckBoxState.On : CheckBoxState.Off;
            labelCheckBox.Toggled += (sender, e) =>
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_xx__xx___xx_x_xx = labelCheckBox.State == CheckBoxState.On;
                RefreshContent();
            };


            // When on, RefreshContent builds a guide object and adds its generated text for each
            // item. The handler shares the Toggled event with UpdateFormatView, which also changes
            // this box's state.
            _guideCheckBox = new __x___x_x__xx__xxxx_x_x_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ÉýúÎÆ×\u0099ý·©²®\u0084¬\u0080\u0095\u0088hi}n\u000FdFXV7\n<=-\u0002\0\u0001\u0015ìäâ", "")));
            vbox9.PackStart(_guideCheckBox);
            _guideCheckBox.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxx_x_x_x___xxx_xxxx ? CheckBoxState.On : CheckBoxState.Off;
            _guideCheckBox.Toggled += (sender, e) =>
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxx_x_x_x___xxx_xxxx = _guideCheckBox.State == CheckBoxState.On;
                RefreshContent();
            };


            // Separator option, only shown for several items. RefreshContent adds a separator
            // fragment before an item when the previous item wrote something and this option or
            // cb_1 is on.
            if (_itemIds.Count > 1)
            {
                _separatorCheckBox = new __x___x_x__xx__xxxx_x_x_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\u000B?<\u0008\u0004\u0015WÃõëôèÆîÞÛÊ«¨º¯Ì¡\u009F\u0085\u0097|bzoCEbBR ?", "Õw¾C)«F")));
                vbox9.PackStart(_separatorCheckBox);
                _separatorCheckBox.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xxx_xxxxxxx__x_xx____ ? CheckBoxState.On : CheckBoxState.Off;
                _separatorCheckBox.Toggled += (sender, e) =>
                {
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xxx_xxxxxxx__x_xx____ = _separatorCheckBox.State == CheckBoxState.On;
                    RefreshContent();
                };
            }


            // The handler only stores the flag and does not refresh. The flag is read later by
            // ExportAsync, which decides from it whether link references are rewritten before
            // writing the file.
            CheckBox resolveLinksCheckBox = new __x___x_x__xx__xxxx_x_x_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "rôOqïÆô'")));
            vbox9.PackStart(resolveLinksCheckBox);
            resolveLinksCheckBox.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__x_xxxxxx_x___x_xxx_x ? CheckBoxState.On : CheckBoxState.Off;
            resolveLinksCheckBox.Toggled += (sender, e) =>
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__x_xxxxxx_x___x_xxx_x = resolveLinksCheckBox.State == CheckBoxState.On;
            };


            // Dark-mode toggle. It reapplies the style to both views and recolors both background
            // boxes from each view's own colors. It does not call RefreshContent, because the
            // content itself is unchanged.
            CheckBox darkCheckBox = new __x___x_x__xx__xxxx_x_x_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("¦\u0080\u0091\u009B\u0091a#WiGHDRz*/&7\u0004\u0006\u001BX*ìâæüðÆÉÐ", "\u0005ñk\u0080W¿F)·")));
            vbox9.PackStart(darkCheckBox);
            darkCheckBox.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx__x_xx____x_x____x ? CheckBoxState.On : CheckBoxState.Off;
            darkCheckBox.Toggled += (sender, e) =>
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx__x_xx____x_x____x = darkCheckBox.State == CheckBoxState.On;
                _blockView._x_xxx_x_x__xxx_xx_xxx_._x_x____xxx_x_xxxxx_xxxx(_style, _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx__x_xx____x_x____x);
                _wholeView._x_xxx_x_x__xxx_xx_xxx_._x_x____xxx_x_xxxxx_xxxx(_style, _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx__x_xx____x_x____x);
                _blockBox.BackgroundColor = __xxxx__xx____x_x_x____x._x__x___xxx_xxxx_x__xx(_blockView._x_xxx_x_x__xxx_xx_xxx_._x_x____xx__x__x_xxxx_x_._xx__xx_x_x_xx_x_x_x____);
                _wholeBox.BackgroundColor = __xxxx__xx____x_x_x____x._x__x___xxx_xxxx_x__xx(_wholeView._x_xxx_x_x__xxx_xx_xxx_._x_x____xx__x__x_xxxx_x_._xx__xx_x_x_xx_x_x_x____);
            };


            // When on, RefreshContent writes all items into one page instead of one page per item,
            // and this applies only to the two block formats.
            if (_itemIds.Count > 1)
            {
                CheckBox singlePageCheckBox = new __x___x_x__xx__xxxx_x_x_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "©é^ÂÂ\u0002F")));
                vbox9.PackStart(singlePageCheckBox);
                singlePageCheckBox.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_x___x_x_xxx______x_ ? CheckBoxState.On : CheckBoxState.Off;
                singlePageCheckBox.Toggled += (sender, e) =>
                {
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_x___x_x_xxx______x_ = singlePageCheckBox.State == CheckBoxState.On;
                    RefreshContent();
                };
            }




            label2 = new _xxxx__xxx_xx_____xxx_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\u001A\u000C\r\u001F\u0015æ¦ÌäøÅß×ý¯¤»¸¹\u008D\u009Eß¾oucth", "¸\u000Câ¶½Å¡6ßòd\u008E¡")))
            {
                MarginTop = 20,
            };
            label2.Font = label2.Font.WithWeight(FontWeight.Bold);
            vbox9.PackStart(label2);


            // The list starts 80 pixels tall and grows to 108 (80 + 28) when the AppDescription
            // flag is false.
            _formatList = new _x_x_xx___x___x_xx_____x()
            {
                WidthRequest = 200,
                HeightRequest = 80,
            };
            if (!_xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_)
            {
                _formatList.HeightRequest = 80 + 28;
            }
            _formatList.Items.Add(Ixlerio._____x_xx___x_x_xx___xxx.blockBlobScripture, _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\u008C¦·±\u008B\u008CÜºsmnbx`DQL-\" !r3.7", "")));
            _formatList.Items.Add(Ixlerio._____x_xx___x_x_xx___xxx.wholeScripture, _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ª\u009C\u009Dhdu7cUKTH&\u000E>;*\u000B\u0008\u001A\u000F¬ÁÄÚÒ", "¼ïîS\u000E8B\u0003")));
            _formatList.Items.Add(Ixlerio._____x_xx___x_x_xx___xxx.topicHTML, _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("7\u0013àäàñ³çÙ×Ø´¢\u008Aº¿\u0096\u0087\u0094\u0096t)CtnHN^OQ", "%÷©¬Ë\u0089")));
            _formatList.Items.Add(Ixlerio._____x_xx___x_x_xx___xxx.topicMarkdown, _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("x*+=78H.\u0006\u001EãýõÓñÆÙÞß¯¼á\u0082¸\u009C\u009F", "qå~f3\u00A0Ù2")));
            // The stored format is selected before the handler is attached, so this assignment
            // does not run OnFormatSelectionChanged. BuildLayout calls UpdateFormatView itself at
            // the end instead.
            _formatList.SelectedItem = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x_xx___x____xx_xxxx__;
            _formatList.SelectionChanged += OnFormatSelectionChanged;

            vbox9.PackStart(_formatList);



            hint1 = new _xxxx__xxx_xx_____xxx_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\u00AD\u0099\u0096\u0092ij:XPLQC[\u0001#0/\u000C\r\u0001\u0002SÔÏÔÖÐÓÇÚÒ°", "¨eæô\u000BÄ©³")))
            {
                MarginTop = 30,
            };
            hint1.Font = hint1.Font.WithWeight(FontWeight.Bold);
            vbox9.PackStart(hint1);


            hbox3 = new HBox();
            label4 = new _xxxx__xxx_xx_____xxx_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "")) + Decode("³", ""));
            hbox3.PackStart(label4);

            _pageSizeCombo = new _xx_____xx___x_x_xxxxx_x();

            // The combo lists the name of every entry in the page-size table, and the selected
            // name is stored as text. ApplyPageSize later looks the size up by that same name.
            foreach (var name in Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx__x__x__x_x_x___x__xx._x__x_xx_x_x_xx____x_x_x.Select(pageSize => pageSize._x_x_x_x_x__xx_x_x_x_xx_)){
                _pageSizeCombo.Items.Add(name);
            }

            _pageSizeCombo.SelectedItem = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxx_x_xx_x__x_x__;
            // Storing the selected text and then calling OnPageSettingChanged updates only the
            // page layout of the block preview.
            _pageSizeCombo.SelectionChanged += (sender, e) =>
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxx_x_xx_x__x_x__ = _pageSizeCombo.SelectedText;
                OnPageSettingChanged();
            };


            hbox3.PackStart(_pageSizeCombo);

            vbox9.PackStart(hbox3);




            var hbox31 = new HBox();

            var label31 = new _xxxx__xxx_xx_____xxx_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "")) + Decode("\u0093", ""));
            hbox31.PackStart(label31);


            // Two orientation choices. The stored flag comes from comparing the selected display
            // text with one localized string, so no index or key is kept.
            _orientationCombo = new _xx_____xx___x_x_xxxxx_x();
            _orientationCombo.Items.Add(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("®\u0098\u0099lhi;LQOW]M##7>\u0011G \u0018\u000CñþòóÕ", "ìq§ä§æÊ©ñ")));
            _orientationCombo.Items.Add(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ÊüýÏÅÖ\u0096ï´¨²¾\u0090\u008C\u009E\u0094\u009Bu#XzLMCT_5)", "")));
            _orientationCombo.SelectedItem = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x___x_xx_xxx_xx___ ? _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "")) : _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "`BCw\u0097«µ}¼\u001E\u009Bt#"));
            _orientationCombo.SelectionChanged += (sender, e) =>
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x___x_xx_xxx_xx___ = _orientationCombo.SelectedText == _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\r962\n\u000B]*óíéóïÁÅÑÜ³é\u0082´²\u0087\u0099\u0092\u0099pb", ""));
                OnPageSettingChanged();
            };

            hbox31.PackStart(_orientationCombo);

            vbox9.PackStart(hbox31);




            var hbox32 = new HBox();

            // Starts empty and gets its text only after _blockView exists, because ZoomText reads
            // the view's zoom.
            _zoomLabel = new _xxxx__xxx_xx_____xxx_("");
            _zoomButton = CreateIconButton(Decode("", "ÝÙ&Ù<D¶IIª\u00A0)"), Decode("ÆàñûñÂ\u0082ðÈ¤©»³\u0099\u008B\u0088\u0087\u0094df{8IASFj)=+", " è'RIEY@\u0012I\u0015"));
            _zoomButton._x__xx__xxx___x____xx__ = true;
            // Clicking opens the zoom popup that changes only the block view's zoom.
            _zoomButton.____xx______xxxx_xx_ += OnZoomButtonClicked;


            hbox32.PackStart(_zoomLabel);
            hbox32.PackStart(_zoomButton);

            vbox9.PackStart(hbox32);






            // The heading, page-size row, orientation row and zoom row apply only to the block
            // format, so UpdateFormatView hides them for all other formats.
            _blockOnlyWidgets.Add(hint1);
            _blockOnlyWidgets.Add(hbox3);
            _blockOnlyWidgets.Add(hbox31);
            _blockOnlyWidgets.Add(hbox32);



            // Shown only for several items, and only for the block format. When on, RefreshContent
            // uses a different separator name, and the separator checkbox is disabled because this
            // option already triggers separators.
            if (_itemIds.Count > 1) {
                CheckBox cb_1 = new __x___x_x__xx__xxxx_x_x_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\u008A¼½\u008F\u0085\u0096ÖCukthFn^[J+(:/L9\u0011\u0010\u001BÇþöûÊÛ", "ì°Jæ©Òyûj;V\u000Bª")));
                vbox9.PackStart(cb_1);
                _blockOnlyWidgets.Add(cb_1);
                cb_1.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xxxx__xxxx__x_xxx ? CheckBoxState.On : CheckBoxState.Off;
                cb_1.Toggled += (sender, e) =>
                {
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xxxx__xxxx__x_xxx = cb_1.State == CheckBoxState.On;
                    _separatorCheckBox.Sensitive = !_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xxxx__xxxx__x_xxx;
                    RefreshContent();
                };

            }



            // Stored only; ExportBlock passes this flag to the pager, and nothing in the preview
            // uses it.
            CheckBox pageOptionCheckBox = new __x___x_x__xx__xxxx_x_x_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("NxysIJ\u001Ax0,1#;!\u0003\u0010\u000Fìíáâ³ôÊÕÜ\u008E²£·¹\u0091¬\u009E\u0097tb|", "5\u0086\tE\u0092\u000B")));
            vbox9.PackStart(pageOptionCheckBox);
            _blockOnlyWidgets.Add(pageOptionCheckBox);
            pageOptionCheckBox.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxxxxxx_____xx_____xx ? CheckBoxState.On : CheckBoxState.Off;
            pageOptionCheckBox.Toggled += (sender, e) =>
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxxxxxx_____xx_____xx = pageOptionCheckBox.State == CheckBoxState.On;
            };


            var label9 = new _xxxx__xxx_xx_____xxx_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("ÊüýÏÅÖ\u0096ü´¨µ¯\u0087\u00AD\u009F\u0094\u008Bkhzo\u000CdQEU!#$4.\u0018\u001B\u001F\u0012êø", "\u0091/wV¡.P1ÆQúU\u001E")))
            {
                MarginTop = 30
            };
            label9.Font = label9.Font.WithWeight(FontWeight.Bold);
            vbox9.PackStart(label9);


            // When on, the HTML preview covers only the current selection in the block document
            // instead of the whole page. The handler calls UpdateFormatView so the HTML is
            // generated again right away.
            CheckBox rangeCheckBox = new __x___x_x__xx__xxxx_x_x_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("«\u009F\u009Cict4bZJWI!\u000F=:\u0015\n\u000B\u001B\u0008\u00ADÉþöéÃßÀï\u00AD\u008A¿º³\u008A\u0082¾\u009Bpb", "*Ó\u0087j436;\u0012ÔÕ.")));
            vbox9.PackStart(rangeCheckBox);
            rangeCheckBox.State = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxxx_xx__xx_x___xxx ? CheckBoxState.On : CheckBoxState.Off;
            rangeCheckBox.Toggled += (sender, e) =>
            {
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxxx_xx__xx_x___xxx = rangeCheckBox.State == CheckBoxState.On;
                UpdateFormatView();
            };


            _htmlOnlyWidgets.Add(label9);
            _htmlOnlyWidgets.Add(rangeCheckBox);


            {
                // Creates the block preview widget through the window manager and receives its
                // view through the out argument. Every _blockView use below depends on this call
                // having run first.
                _blockWidget = _x_xxx____x___x__x_____x.WindowManager._xxx_x_xxxxxx____x_xx__(
                            Ixlerio.__xxxxx__x___xxxx___x__x.topic, true, out _blockView);

                _blockView._x_xxx_x_x__xxx_xx_xxx_._x_x____xxx_x_xxxxx_xxxx(_style,
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx__x_xx____x_x____x);

                _blockView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_._xxxxxxx__x__x_x_____xx = Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__xxxx__xxx__xx_xx_xxx.blockBlobScripture;

                _blockView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_._x_x_x______xxx__xx_xxx = true;

                _blockView._x_xxx_x_x__xxx_xx_xxx_.__x_xxxxxxxx___xx_x_xxxx = true;

                _blockView._x_xxx_x_x__xxx_xx_xxx_.__xxxxxx_x_x_xx_x_xxx___ = false;

                // Restores the zoom the user last chose, which the zoom popup callback stores in
                // the shared options.
                _blockView._x_xxx_x_x__xxx_xx_xxx_._x__x__x_x__xx___x___x = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx___x_xx____x_x___x_;


                // The width is 612 plus the view's margin on both sides. For example, a margin of
                // 20 gives 612 + 40 = 652 pixels. The whole view reuses this width so the two
                // previews line up.
                previewWidth = 612 + 2 * Ixlerio._xxxx______x_xxxx_x_xxx._xxxx_x__x_x___xx__x___._xxxxx_x_xx_xx_xx__x_xx;
                _blockWidget.WidthRequest = previewWidth;
                _blockWidget.HeightRequest = PreviewHeight;

                // Runs once the block view exists so its first layout already uses the stored page
                // size and orientation.
                ApplyPageSize();

                // The box takes the view's background color so the area around the page matches;
                // the dark toggle updates it later.
                _blockBox = new VBox()
                {
                    BackgroundColor = __xxxx__xx____x_x_x____x._x__x___xxx_xxxx_x__xx(_blockView._x_xxx_x_x__xxx_xx_xxx_._x_x____xx__x__x_xxxx_x_._xx__xx_x_x_xx_x_x_x____)
                };

                _blockBox.PackStart(_blockWidget);

                _blockFrame = new FrameBox(_blockBox)
                {
                    BorderWidth = 1,
                    BorderColor = ___xxx__x___x___x_xx_._x_xx_x___xx_x____xxx_x,
                };

                // The frame expands and fills in both directions, so the visible preview takes all
                // the space left in the right column.
                vbox1.PackStart(_blockFrame, true, true);

            }

            // Placed after the block view is set up, because ZoomText reads _blockView.
            _zoomLabel.Text = ZoomText;


            {
                // The second view gets the same setup as the block view, except that its document
                // type is wholeScripture, an extra flag is set, and its zoom is fixed at 80. The
                // zoom popup never changes this view.
                _wholeWidget = _x_xxx____x___x__x_____x.WindowManager._xxx_x_xxxxxx____x_xx__(
                            Ixlerio.__xxxxx__x___xxxx___x__x.topic, true, out _wholeView);

                _wholeView._x_xxx_x_x__xxx_xx_xxx_._x_x____xxx_x_xxxxx_xxxx(_style,
                    _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx__x_xx____x_x____x);

                _wholeView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_._xxxxxxx__x__x_x_____xx = Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__xxxx__xxx__xx_xx_xxx.wholeScripture;


                _wholeView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_._x_x_x______xxx__xx_xxx = true;

                _wholeView._x_xxx_x_x__xxx_xx_xxx_.__x_xxxxxxxx___xx_x_xxxx = true;

                _wholeView._x_xxx_x_x__xxx_xx_xxx_.__xxxxxx_x_x_xx_x_xxx___ = false;


                _wholeView._x_xxx_x_x__xxx_xx_xxx_._x__x__x_xx__xx__xx__x_x = true;
                _wholeView._x_xxx_x_x__xxx_xx_xxx_._x__x__x_x__xx___x___x = 80;




                _wholeWidget.WidthRequest = previewWidth;
                _wholeWidget.HeightRequest = PreviewHeight;

                _wholeBox = new VBox()
                {
                    BackgroundColor = __xxxx__xx____x_x_x____x._x__x___xxx_xxxx_x__xx(_wholeView._x_xxx_x_x__xxx_xx_xxx_._x_x____xx__x__x_xxxx_x_._xx__xx_x_x_xx_x_x_x____)
                };

                _wholeBox.PackStart(_wholeWidget);

                _wholeFrame = new FrameBox(_wholeBox)
                {
                    BorderWidth = 1,
                    BorderColor = ___xxx__x___x___x_xx_._x_xx_x___xx_x____xxx_x,
                };

                vbox1.PackStart(_wholeFrame, true, true);



            }







            // Attaches OnSave to the first button. The second button below only closes the window.
            ___xxxxxx_x_xx_(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "/\u008E.É\u001AStõ")), OnSave);

            __xxxx_xxxx__xxx__xx___(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "")), () =>
            {
                Close();
            });

            // Must come after both views and all widget lists exist, because it rebuilds content,
            // resizes both previews and sets visibility.
            UpdateFormatView();


            Shown += OnShown;
        }
        #endregion



        #region 内部方法

        /// <summary>
        /// Stores the new format in the shared options before UpdateFormatView, so the chosen
        /// format is kept for the next time the window opens.
        /// </summary>
        private void OnFormatSelectionChanged(object sender, EventArgs e)
        {
            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x_xx___x____xx_xxxx__ =

                (Ixlerio._____x_xx___x_x_xx___xxx)_formatList.SelectedItem;
            UpdateFormatView();
        }

        /// <summary>
        /// Reverses a per-character XOR. The seed is the sum of the key's first four characters,
        /// and character i is XORed with (seed + 7·i) % 255; for example, index 2 uses (seed + 14)
        /// % 255. Because XOR undoes itself, running the same data and key through this twice gives
        /// back the input.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        #endregion


        #region 业务处理
        /// <summary>
        /// Unboxes the list selection to the format enum; a null selection would throw
        /// NullReferenceException, so the list must always hold a selection.
        /// </summary>
        private Ixlerio._____x_xx___x_x_xx___xxx SelectedFormat => (Ixlerio._____x_xx___x_x_xx___xxx)_formatList.SelectedItem;


        /// <summary>
        /// Sensitive doubles as a marker that the guide state is already saved, so repeated calls
        /// keep the value first remembered. For example, with the guide on, picking HTML saves
        /// true, unchecks the box and disables it; picking Markdown then changes nothing; picking a
        /// block format enables the box and turns it on again.
        /// </summary>
        private void UpdateFormatView()
        {
            if(SelectedFormat == Ixlerio._____x_xx___x_x_xx___xxx.topicMarkdown ||
                SelectedFormat == Ixlerio._____x_xx___x_x_xx___xxx.topicHTML){
                if (_guideCheckBox.Sensitive)
                {
                    _guideWasChecked = _guideCheckBox.State == CheckBoxState.On;
                    _guideCheckBox.State = CheckBoxState.Off;
                    _guideCheckBox.Sensitive = false;
                }
            }else{
                if (!_guideCheckBox.Sensitive)
                {
                    _guideCheckBox.Sensitive = true;
                    _guideCheckBox.State = _guideWasChecked ? CheckBoxState.On : CheckBoxState.Off;
                }
            }


            bool showScripture = false, showSection = false,  showTopic = false;

            // This call is not awaited. Its body runs synchronously up to its first await, which
            // happens only when the guide option is on. Otherwise the block document already holds
            // the new content when the branches below read it.
            RefreshContent();
            switch (SelectedFormat)
            {
                // For blockBlobScripture the block-only options are shown. wholeScripture matches
                // no case, so it shows the block preview with neither option group.
                case Ixlerio._____x_xx___x_x_xx___xxx.blockBlobScripture:
                    showScripture = true;
                    break;
                case Ixlerio._____x_xx___x_x_xx___xxx.topicHTML: {
                    showSection = true;
                    string innerHtml;

                    // In range mode the document returns the selection on the current page as
                    // start and end positions, and only the HTML between them is exported.
                    // Otherwise the whole current page is converted to HTML.
                    if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxxx_xx__xx_x___xxx)
                    {
                        BlockDocument._x____xxxx__xxxxxxxx__x(
                            BlockDocument.__xxxxxxx__x_xxx_____xx_, false, out var start, out var end);

                        innerHtml = BlockDocument.__xx___xx_x_x_xx_x_xx__(
                            start._xxxx__x___xxx_x__x___x_, end._xxxx__x___xxx_x__x___x_, null);

                    }
                    else
                    {
                        innerHtml = BlockDocument.__xxx_x__xxx_x__x_____(
                            BlockDocument.__xxxxxxx__x_xxx_____xx_);
                    }
                    
                    SetWholeContent(innerHtml);
                    showTopic = true;

                    break;
                }
                case Ixlerio._____x_xx___x_x_xx___xxx.topicMarkdown:
                {

                    // The Markdown preview takes the current page's text and converts it in two
                    // steps, through the document helper and then IxlerioUtils, before loading it
                    // into the whole view.
                    string innerText = BlockDocument.__xxx_x__xxx_x__x_____(
                        BlockDocument.__xxxxxxx__x_xxx_____xx_);
                    innerText = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x.__x___x_xx_x___xx__xxxx_(innerText);
                    innerText = Ixlerio.IxlerioUtils._xx_xxx_xx_x_xxx_xxxxx_(innerText, true, false);
                    SetWholeContent(innerText);
                    showTopic = true;
                    break;
                }
            }


            // The preview is switched by height as well as Visible: the hidden widget gets height
            // 0 and the hidden frame a border of 0, so only the shown preview takes space.
            if (showTopic)
            {
                _blockWidget.HeightRequest = 0;
                _wholeWidget.HeightRequest = PreviewHeight;
                _blockFrame.BorderWidth = 0;
                _wholeFrame.BorderWidth = 1;
            }
            else
            {
                _blockWidget.HeightRequest = PreviewHeight;
                _wholeWidget.HeightRequest = 0;
                _blockFrame.BorderWidth = 1;
                _wholeFrame.BorderWidth= 0;
            }

            _wholeWidget.Visible = showTopic;
            _blockWidget.Visible = !showTopic;

            foreach (var widget in _blockOnlyWidgets)
            {
                widget.Visible = showScripture;
            }

            foreach (var widget2 in _htmlOnlyWidgets)
            {
                widget2.Visible = showSection;
            }
        }

        /// <summary>
        /// Replaces the content of the whole view's current page; both topic formats use this, and
        /// their exports read the same page back.
        /// </summary>
        private void SetWholeContent(string content)
        {
            _wholeView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_._x_x___x__x__xxxx_____x_(
                _wholeView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_.__xxxxxxx__x_xxx_____xx_, content);
        }
        /// <summary>
        /// The popup works on a shifted scale: its starting value is zoom × 0.01 − 0.5, so a zoom
        /// of 100 starts at 0.5. The callback reverses this: 0.75 gives 125, and 1.0 would give 150
        /// but is capped at 140.
        /// </summary>
        private void OnZoomButtonClicked(object sender, EventArgs e)
        {
            var dlg = new _xxxxxxx__x__x__x_xxxxxx(
                            _zoomButton,
                            _blockView._x_xxx_x_x__xxx_xx_xxx_._x__x__x_x__xx___x___x * 0.01 - 0.5,
                            value =>
                            {
                                int zoom = (int)((value + 0.5) * 100);
                                if (zoom > 140)
                                {
                                    zoom = 140;
                                }
                                // The new zoom goes to the view, to the stored options for the
                                // next session and to the label, and the page size is applied
                                // again.
                                _blockView._x_xxx_x_x__xxx_xx_xxx_._x__x__x_x__xx___x___x = zoom;
                                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx___x_xx____x_x___x_ = zoom;
                                _zoomLabel.Text = ZoomText;
                                OnPageSettingChanged();
                            });


            WindowFrame frame = dlg;
            // Places the popup at the button's screen position moved down by the button's height,
            // so it opens just below the button.
            var location = _x_xxx____x___x__x_____x.WindowManager._xx__x_x___x__xx__xxxx(_zoomButton);
            location.Y = location.Y + _zoomButton.ScreenBounds.Height;
            frame.Location = location;
            frame.Show();
        }

        /// <summary>
        /// Clears the block document and the view, then adds each item's content. With
        /// clearContent, each item is written to its own page and the builder is cleared per item.
        /// Otherwise every item is appended to one builder and written once to the current page at
        /// the end. shouldInsert is false after an item added something, which decides whether the
        /// next item is preceded by a separator.
        /// </summary>
        private async Task RefreshContent()
        {


            BlockDocument._xx_xx____x__x____xx();

            _blockView._x_xxx_x_x__xxx_xx_xxx_._xxx_x_xxxx_xxx__xxxx_();


            // The separator name depends on the cb_1 option: either a name from the document
            // helper or a fixed fragment.
            var roleName = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xxxx__xxxx__x_xxx ?
                    Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x.__x__________xx_xx_x__xx 
                    : Decode("¬¥¢", "Ú*ªÑEÅa\u000C½üè");

            // Each item gets its own page only for the two block formats and only while the
            // single-page option is off.
            bool clearContent = !_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_x___x_x_xxx______x_ 
                && (SelectedFormat == Ixlerio._____x_xx___x_x_xx___xxx.blockBlobScripture || SelectedFormat == Ixlerio._____x_xx___x_x_xx___xxx.wholeScripture);

            bool shouldInsert = true;
            StringBuilder thinkWordsBuilder = new StringBuilder();
            int total = 0;

            ____xx__xx_____x_x___xxx guide = null;
            if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxx_x_x_x___xxx_xxxx){
                // A guide is built only while the guide option is on; the per-item guide step
                // below checks the same flag before using it.
                guide = new ____xx__xx_____x_x___xxx(
                    _dataSource, null,
                    Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__xxxx__xxx__xx_xx_xxx.blockBlobScripture,
                    Ixlerio.__xxxxx__x___xxxx___x__x.topic,
                    false, false, false);
            }


            foreach (var 条目id in _itemIds)
            {
                var 页id = Guid.Empty;
                if (clearContent)
                {
                    // 首个
                    if (total == 0)
                    {
                        // The first item reuses the page already in the cleared document; each
                        // later item uses the page id returned by the document call with (0,
                        // null).
                        页id = BlockDocument.__xxxxxxx__x_xxx_____xx_;
                    }
                    else
                    {
                        页id = BlockDocument._____xxx_xx_x__x_xxx___x(0, null);
                    }

                    thinkWordsBuilder.Clear();
                }


                // The flag still holds the previous item's result here, so a separator is added
                // only after an item that wrote something. In one-page-per-item mode it lands at
                // the top of the new page.
                if (!shouldInsert)
                {
                    if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xxx_xxxxxxx__x_xx____
                        || _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x_xxxx__xxxx__x_xxx)
                    {
                        thinkWordsBuilder.Append(Decode("\u008A", "") + roleName + Decode("0K", "O\u000E\u009BAf¨yÈ&E"));
                    }
                }

                // Reset so this item's own title, label or notes decide whether the next item gets
                // a separator.
                shouldInsert = true;

                if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x___xx___x__xx____xx__)
                {
                    // The title comes from the item's thought name, passed through the document
                    // helper and wrapped in fixed fragments. It is skipped when GetThought returns
                    // no Thought.
                    var thought = ((___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx)_dataSource).GetThought(条目id).Thought;
                    if (thought != null)
                    {
                        thinkWordsBuilder.Append(Decode("®´", "") + Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._xxx__x_x__xxxx__x__x___(thought.___xx_x__xxxxxx_xxxxxxx, false) + Decode("3", "ê|\u0012¿VQ%<¦<"));
                        shouldInsert = false;
                    }
                }


                if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_x_xx__xx___xx_x_xx)
                {
                    var record = ((___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx)_dataSource).GetThought(条目id).Thought;
                    if (record != null && record.Label != null)
                    {
                        thinkWordsBuilder.Append(Decode("Ø )1", "Ï\u00A0\u009Aðò%") + Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._xxx__x_x__xxxx__x__x___(record.Label, false) + Decode("\u0011", ">6,z\u00A0\u0099\u0098"));
                        shouldInsert = false;
                    }
                }








                // Reads the item's notes for the wholeScripture kind and discards the two out
                // values.
                var innerText = ((___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx)_dataSource).ReadNotes(

                    条目id, _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.wholeScripture, out string _, out DateTime _, true

                );



                // Rewrites a relative path fragment built from two FileUtils values into one that
                // starts with this item's attachments folder. Backslashes in that folder become
                // forward slashes, so the references point into that item's folder.
                innerText = innerText.Replace(Decode("\u0088ô", "=nfÃ5þ§«\r\u0095\u0001ÛÆ´") + _xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils._____x__x_x_xx__xxx_x___ + Decode(":", "ëùv¸uxF2\u0094àz") + _xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils._x_x________xxxx__x_x + Decode("¾", ""), Decode("âî«½·\u0087ÓßØ", "") + _dataSource.GetAttachmentsFolder(条目id).Replace('\\', '/') + Decode("\u0017", "â<JÎ\u001FdP8") + _xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils._____x__x_x_xx__xxx_x___ + Decode("Ú", "") + _xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils._x_x________xxxx__x_x + Decode("C", "2hs^a\u0005öýÍ"));


                // Notes that are empty or only whitespace add nothing and leave shouldInsert as it
                // was. Other notes are appended, and a fixed fragment follows when they do not end
                // with the checked suffix.
                if (!string.IsNullOrWhiteSpace(innerText))
                {
                    thinkWordsBuilder.Append(innerText);
                    if (!innerText.EndsWith(Decode("{", "¼(1[RùN-Ñ")))
                    {
                        thinkWordsBuilder.Append(Decode("a", "\u0082ðÎ)Ó\u001Dca\u0015·Æ¤M"));
                    }

                    shouldInsert = false;

                }


                if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxx_x_x_x___xxx_xxxx)
                {
                    // The guide first loads the item, then awaits its processing, and only after
                    // that returns the text added here. This await is where RefreshContent stops
                    // running synchronously.
                    guide._xxx_xxxx____x_x__xx(条目id, _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.wholeScripture, false);

                    await guide._x__x_xxxxxx____xxxx__x._____x_x_xx_______xx_xx_(条目id, _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.wholeScripture, false, false);


                    var guideInnerText = guide._x__x_xxxxxx____xxxx__x._x__xx_x__xx_xxxx__xxxxx();


                    thinkWordsBuilder.Append(guideInnerText);
                }



                if (clearContent)
                {
                    // Writes this item's text to the page chosen at the top of the loop.
                    BlockDocument._x_x___x__x__xxxx_____x_(页id, thinkWordsBuilder.ToString());
                }

                // Counts the items processed so far; it is used only to tell the first item from
                // later ones.
                total++;

            }



            // In one-page mode all items' text, including separators, goes into the current page
            // in a single write.
            if (!clearContent)
            {
                BlockDocument._x_x___x__x__xxxx_____x_(BlockDocument.__xxxxxxx__x_xxx_____xx_, thinkWordsBuilder.ToString());
            }
        }


        private void OnShown(object sender, EventArgs args){

        }

        /// <summary>
        /// Picks the extension and filter name for the selected format, asks for a path, and starts
        /// the export.
        /// </summary>
        private void OnSave()
        {
            string typeExt = null;

            string typeName = null;
            
            switch (_formatList.SelectedItem)
            {
                case Ixlerio._____x_xx___x_x_xx___xxx.blockBlobScripture:
                    typeExt = Decode("\u0002C^'", "ºÞl&S'\\Ë\u0091\t»¤");
                    typeName = Decode("\u008F¢«Ô½jft", "");
                    break;
                case Ixlerio._____x_xx___x_x_xx___xxx.wholeScripture:
                    typeExt= Decode("À\u009D\u0088ig", "\u0015}ní©Õ\u0003");
                    typeName= Decode("~i\t\u0007r\u001F\t\u000B\u000B", "E±dÚ%\u0086\u008E^~");
                    break;
                case Ixlerio._____x_xx___x_x_xx___xxx.topicHTML:
                    typeExt = Decode("u\u000F\r", "Á2?(");
                    typeName = Decode("õÞ´¦°´\u0095\u0087Ð±\u0097jh", "");
                    break;
                case Ixlerio._____x_xx___x_x_xx___xxx.topicMarkdown:
                    typeExt = Decode("¼íØÓ", "");
                    typeName = Decode("_waT\u0007h\\P&", "¼çJ\u001Cñ\u001B");
                    break;
            }



            var dlg = new SaveFileDialog(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\t+*\u000E\u001A\u001B2\u0014åçýþ\u008EôËÙÙ\u00A0¾\u0097±³\u0083©\u009D\u009AoevLvRAQ", "")));

            var fileName = _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("§\u0083\u0090\u0094o` VnFKE]{).!6\u0007\u0007\u0004Y+ëøúîÍÍË", ""));

            // With exactly one item, the default file name is that item's name instead of the
            // localized generic name.
            if (_itemIds.Count == 1)
            {
                fileName = ((___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx)_dataSource).GetThought(_itemIds[0]).Thought.___xx_x__xxxxxx_xxxxxxx;
            }

            dlg.InitialFileName = fileName + typeExt;
            // The filter pattern is a fixed prefix plus the extension; it is also the active
            // filter so the dialog starts on it.
            var txtFilter = new FileDialogFilter(typeName, Decode("r", "M^\u0011\u009Ba\u001BkÅ\u00AD=ßw\u008F¶f¡") + typeExt);
            dlg.Filters.Add(txtFilter);
            dlg.ActiveFilter = txtFilter;

            // Note that Xwt FileDialog returns 'true' for success and 'false' for cancellation.
            if (dlg.Run(_xx_x___xxx__x_x_x_xx_x_.Current))
            {

                var path = dlg.FileName;


                // The extension is added only when it is missing, compared without regard to case.
                // For example, "notes" becomes "notes" plus the extension, while a name already
                // ending in it in capitals is kept.
                if (!path.EndsWith(typeExt, StringComparison.InvariantCultureIgnoreCase))
                {
                    path = path + typeExt;
                }


                // An existing file whose path status is not self only produces a message showing
                // the path, and nothing is exported. In every case the window closes after the
                // dialog is accepted.
                if (File.Exists(path) && _xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x.__xx__xx__x_x_xx__x_x_x_(path) != _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.PathStatus.self)
                {
                    _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(
                        _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "R¦¢q_j")),
                        _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("|)# >\u000C\u001D&\u001E\u001Bò¢ÕóÍÍãÙÞ¯®¶", ""), new[] { path })
                    );
                }
                else
                {
                    var label = Path.GetFileNameWithoutExtension(path);
                    // This call is not awaited, so the window closes right away while link
                    // resolution and writing may still be running.
                    ExportAsync(_formatList.SelectedItem, path, label);
                }

                Close();
            }

        }


        /// <summary>
        /// When the link option is on, every page of the block document is searched for reference
        /// matches, and each one is replaced by the name looked up for it. For example, a match at
        /// index 5 of length 8 copies text[0..5), takes characters 6 to 11 as the reference, and
        /// continues from 13. Only block document pages are rewritten; the topic exports read the
        /// whole view's page.
        /// </summary>
        private async Task ExportAsync(object format, string path, string label)
        {
            int failedCount = 0;

            if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__x_xxxxxx_x___x_xxx_x)
            {
                foreach (var pageId in BlockDocument._xx______xx__x_x__xxxx__)
                {
                    var pageText = BlockDocument.__xxx_x__xxx_x__x_____(pageId);
                    var matches = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._xxx_xx_xxx_x__________x.Matches(pageText);
                    if (matches.Count <= 0)
                    {
                        continue;
                    }

                    var builder = new StringBuilder();
                    int position = 0;

                    foreach (Match match in matches)
                    {
                        builder.Append(pageText.Substring(position, match.Index - position));
                        string reference = pageText.Substring(match.Index + 1, match.Length - 2);

                        Guid brainId = Guid.Empty;
                        Guid thoughtId = Guid.Empty;
                        // The reference is parsed into a brain id and a thought id. An empty brain
                        // id then defaults to the data source's own brain.
                        _xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x.__xxxxxx_x_x___x_xxxx_(reference, ref brainId, ref thoughtId);
                        if (brainId == Guid.Empty)
                        {
                            brainId = ((___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx)_dataSource).BrainId;
                        }

                        string linkText = reference;
                        var result = await ((___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx)_dataSource).Brain.______x____xx_xxxx__x_x_.___xx_xx_x__xx_x___x___(
                            brainId, thoughtId, _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xxx_x_xxx_xx__x__x.Name);

                        // Only a successful lookup with a non-null Item replaces the text. Any
                        // other result keeps the raw reference and adds one to the failure count.
                        if (((_xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<_xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<string>>)result).__x_xxxx_xx_xx_x___xx__x() && result.Item != null)
                        {
                            linkText = result.Item;
                        }
                        else
                        {
                            failedCount++;
                        }

                        builder.Append(Decode("â", "ú~ÝsI_Ê\u008C") + linkText + Decode(".", "ùßo½À\u0001^â@Ê`\u0019"));
                        position = match.Index + match.Length;
                    }

                    builder.Append(pageText.Substring(position));
                    BlockDocument._x_x___x__x__xxxx_____x_(pageId, builder.ToString());
                }
            }

            // After all pages are processed, one message reports the failure count, which is
            // formatted twice with different format strings.
            if (failedCount > 0)
            {
                _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(
                    _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("eANZR#e\u0011+\u0005\u0006\u001A\u00108ìéäõúÈÙ\u009Aý£\u00A0¼²º±\u0083´\u009Fv]xxkBDGm$*\u001A$1\u0017", "ßâ+3")),
                    _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("\u0083§´°\u008C\u008Dß»rboaygERMR## u$\u0008\u0019\u001B\u001BáØüÝÄÜûÞÒ±¬º\u00AD·\u0082\u008C\u00A0\u008Ehx", "\u008B:\tøÆ"), 1,
                        new[] { failedCount.ToString(Decode("Â£", "4\u007Fvb*hx+«g")), failedCount.ToString(Decode("ü\u0089", "")) }));
            }

            // The four Export methods run synchronously. An unlisted format writes nothing.
            switch (format)
            {
                case Ixlerio._____x_xx___x_x_xx___xxx.blockBlobScripture:
                    ExportBlock(label, path);
                    break;
                case Ixlerio._____x_xx___x_x_xx___xxx.wholeScripture:
                    ExportWhole(label, path);
                    break;
                case Ixlerio._____x_xx___x_x_xx___xxx.topicHTML:
                    ExportTopicHtml(label, path);
                    break;
                case Ixlerio._____x_xx___x_x_xx___xxx.topicMarkdown:
                    ExportTopicMarkdown(label, path);
                    break;
            }


        }

        /// <summary>
        /// Builds a pager from the block document, copies one setting from the block view, and
        /// applies the style with the dark flag. It looks the page size up again from the stored
        /// options and exports with the block view's current zoom and the page option. Progress and
        /// completion come back through the two callbacks.
        /// </summary>
        internal void ExportBlock(string label, string path)
        {

            var pager = Ixlerio.____xxxxxx__x___x__x___._xx_x_xxx_xxx_x__x___xxx.__xxxxx_xxx___x__x_x____(
                BlockDocument);


            ((Ixlerio.____xxxxxx__x___x__x___._x_xx_xxxx_xxx_xx____x)pager)._xx_x_xxx__x__xxxxx_xx__ = _blockView._x_xxx_x_x__xxx_xx_xxx_._xx_x_xxx__x__xxxxx_xx__;
            ((Ixlerio.____xxxxxx__x___x__x___._x_xx_xxxx_xxx_xx____x)pager)._x_x____xxx_x_xxxxx_xxxx(_style, _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx__x_xx____x_x____x);


            var progress = _xxxxxx__x_xxxxx__xxx__.Notice.Create(
                _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Decode("", "")),
                ((___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx)_dataSource).DisplayName,
                _xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.Running,
                _xxxxxx__x_xxxxx__xxx__.NoticeOptions.Export);
            _x_xxx____x___x__x_____x.Dialogs.ShowNotification(progress);

            var pageSize = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx__x__x__x_x_x___x__xx.___xxx__xx____x_x_x_x__x(
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x____xxx_x_xx_x__x_x__,
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x___x_xx_xxx_xx___);

            
            pager._x_xx__xx___xx_x__x__x__(
                path,
                label,
                _xxxx_x_x_xx_x___x____x._x____xx_x_x__xx____xx,
                pageSize,
                _blockView._x_xxx_x_x__xxx_xx_xxx_._x__x__x_x__xx___x___x,
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xxxxxxxxx_____xx_____xx,
                (int chaptersProcessed, float percentage) =>
                {
                    // The pager reports progress as a fraction, stored as a whole percent
                    // truncated by the cast: 0.375 becomes 37 and 0.999 becomes 99.
                    progress._xx___x___x_xxxxxx_xxxxx = (int)(percentage * 100);
                    _x_xxx____x___x__x_____x.Dialogs.ShowNotification(progress);
                    Console.WriteLine(Decode("H[`\rQC2&\"#;\u0001L", "ÓW¼0=á\t·\u009E") + $"{chaptersProcessed}" + Decode("³êÀÏÊÅ\u009Dì", "\u0082ân¿»/A") + $"{(percentage * 100).ToString(Decode("Þ¦", ""))}" + Decode("|I", ""));
                },
                () => {
                    // On completion the notice is set to Done and shown again before the path goes
                    // to the final helper.
                    progress._x_xx____x_x__xxxx___ = _xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.Done;
                    _x_xxx____x___x__x_____x.Dialogs.ShowNotification(progress);
                    _x_xx_xx__x__x_x_xx____._x__x_xx_x__xx_x_x____(path);
                });


        }




        internal  void ExportWhole(string label, string path)
        {
            // Everything written besides the main file goes into the folder of the chosen path.
            var folderPath = Path.GetDirectoryName(path);



            // One import target per item, always with the wholeScripture kind and the unknown
            // value.
            var builders = new List<___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.ImportTarget>();

            foreach (var 条目id in _itemIds)
            {
                builders.Add(

                    new ___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.ImportTarget(
                        条目id, _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.wholeScripture, ___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_._x___xx_x__xxx_x__xxx___.unknown)

                );
            }


            // Both helpers write into folderPath and return name lists, which the document's
            // export call then receives together with the view's colors.
            var packNames = ____xx__xx_____x_x___xxx._xx___xx_xx_xx_x___x_xx_(
                    _dataSource, false,
                    _blockView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_,
                    builders, folderPath);

            var blobNames =
                ____xx__xx_____x_x___xxx._x_x_____xx__x__x_x___(
                    _blockView._x_xxx_x_x__xxx_xx_xxx_.__xx_x_x_x__x_x___xx_x._xx___xx_xx_x_x_xx__x_x,
                    _dataSource, BlockDocument,
                    folderPath);




            BlockDocument._xxxxx__x__xx_x__xx__x_(
                path, label, _blockView._x_xxx_x_x__xxx_xx_xxx_._x_x____xx__x__x_xxxx_x_, blobNames, packNames);

            // Passed after the file is written, with the path behind a fixed prefix and the flag
            // true.
            _x_xx_xx__x__x_x_xx____.___x_x_x__xxx_xx_x___x_(Decode("", "") + path, true);



        }



        /// <summary>
        /// Reads the whole view's current page, which UpdateFormatView filled, and writes it as
        /// UTF-8. UTF8Encoding(true) makes File.WriteAllText write a byte order mark first.
        /// </summary>
        internal  void ExportTopicHtml(string label, string path)
        {


            var html = _wholeView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_.__xxx_x__xxx_x__x_____(
                _wholeView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_.__xxxxxxx__x_xxx_____xx_);

            File.WriteAllText(path, html, new UTF8Encoding(true));

            _x_xx_xx__x__x_x_xx____._x__x_xx_x__xx_x_x____(path);
        }


        /// <summary>
        /// Same as the HTML export. The Markdown converted earlier for the preview is written
        /// unchanged, with a UTF-8 byte order mark.
        /// </summary>
        internal void ExportTopicMarkdown(string label, string path)
        {
            var content = _wholeView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_.__xxx_x__xxx_x__x_____(
                _wholeView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_.__xxxxxxx__x_xxx_____xx_);

            File.WriteAllText(path, content, new UTF8Encoding(true));

            _x_xx_xx__x__x_x_xx____._x__x_xx_x__xx_x_x____(path);
        }



        #endregion
    }
}
