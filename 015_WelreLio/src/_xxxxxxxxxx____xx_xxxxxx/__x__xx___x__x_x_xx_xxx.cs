/*
 * Builds a window that exports one or more thoughts from _brain, with a column of options on the
 * left and two stacked views on the right: one renders the composed content, the other shows plain
 * source text, and only one of them is visible at a time. Each option starts from a static
 * property on __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx and writes its changes back there.
 * Most options then rebuild the preview, restyle it or rerun UpdateFormat. RebuildPreviewAsync
 * composes text for each thought into the preview model, and UpdateFormat derives the source text
 * from that model for the third and fourth format entries. OnExport asks for a file path and
 * passes it to ExportAsync, which can rewrite references in the model before calling one of four
 * writers chosen by the selected format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx {
    /// <summary>
    /// The whole layout is built once, from the constructor. The fields hold the controls and views
    /// that event handlers and the export methods need to reach after construction.
    /// </summary>
    public class __x__xx___x__x_x_xx_xxx : __xx__xx___x____x_______ {
        /// <summary>
        /// The thoughts to export, in the order their text is composed. A count above one adds the
        /// options that only make sense for several thoughts.
        /// </summary>
        private IReadOnlyList<Guid> _thoughtIds;
        /// <summary>
        /// Supplies thought names, labels and content. It is cast to __xxxxx_xxx__x_x_xxx_xxx
        /// wherever those lookups are needed.
        /// </summary>
        private WelreLio._x_x___x_xx_xx_xx______x.__x_xxx_x_xx_xx__x__x_x_ _brain;
        /// <summary>
        /// Both views are assigned through out parameters in BuildContent, so they stay null until
        /// that method reaches widget creation.
        /// </summary>
        private Ixlerio.IIxlerioWrapperView _previewView;
        private Ixlerio.IIxlerioWrapperView _sourceView;
        private Xwt.FrameBox _previewFrame;
        private Xwt.FrameBox _sourceFrame;
        private Xwt.Widget _previewWidget;
        private Xwt.Widget _sourceWidget;
        /// <summary>
        /// The background of each box is copied from its view's colour set at creation, and copied
        /// again whenever the dark background option changes.
        /// </summary>
        private Xwt.VBox _previewBox;
        private Xwt.VBox _sourceBox;
        /// <summary>
        /// Passed, together with the dark background flag, to both views and to the document
        /// exporter.
        /// </summary>
        private Ixlerio.__x___x_xx_x_x_xxxx_xxx_.____xxxx_x___xx____x___x _styleSource;
        private Xwt.ListBox _formatList;
        private Xwt.ComboBox _themeCombo;
        private Xwt.ComboBox _variantCombo;
        private Xwt.CheckBox _includeContentCheckBox;
        /// <summary>
        /// Holds the include-content state saved when UpdateFormat disables that checkbox, so the
        /// state can be restored when the checkbox is enabled again.
        /// </summary>
        private bool _includeContentWasChecked;
        /// <summary>
        /// Height given to whichever of the two views is visible; the hidden view gets 0.
        /// </summary>
        private const int PreviewHeight = 600;
        private _x_xx______x_x_xxx___x_x _zoomButton;
        private Xwt.CheckBox _separatorCheckBox;
        private ____x_x_xx_x_x_xxx__x__x _zoomLabel;

        /// <summary>
        /// The preview view's model: RebuildPreviewAsync fills it, and UpdateFormat, reference
        /// resolution and the exporters read it. It can only be used after BuildContent has
        /// assigned _previewView.
        /// </summary>
        private Ixlerio.____x_x_xxxxxx___x_x._xxxxxxx_______x_xx_ CurrentModel {
            get {
                return _previewView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx;
            }
        }
        private string _title = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", ""), 0, false);

        /// <summary>
        /// Controls shown only for the first format entry. UpdateFormat sets their visibility on
        /// every format change.
        /// </summary>
        private List<Xwt.Widget> _formattingWidgets = new List<Xwt.Widget>();
        /// <summary>
        /// Controls shown only for the third format entry.
        /// </summary>
        private List<Xwt.Widget> _textOptionWidgets = new List<Xwt.Widget>();

        /// <summary>
        /// The fields must be set before BuildContent runs. It reads _thoughtIds.Count to decide
        /// which options exist, and it hands _styleSource to both views.
        /// </summary>
        public __x__xx___x__x_x_xx_xxx(WelreLio._x_x___x_xx_xx_xx______x.__x_xxx_x_xx_xx__x__x_x_ brain, IReadOnlyList<Guid> thoughtIds, Ixlerio.__x___x_xx_x_x_xxxx_xxx_.____xxxx_x___xx____x___x styleSource) {
            _brain = brain;
            _thoughtIds = thoughtIds;
            _styleSource = styleSource;
            BuildContent();
        }

        /// <summary>
        /// Makes a fixed 24 by 24 icon button. The tooltip argument is passed through GetText
        /// before it is displayed, so callers give the untranslated key.
        /// </summary>
        private static _x_xx______x_x_xxx___x_x CreateIconButton(string icon, string tooltip) {
            return new _x_xx______x_x_xxx___x_x(icon, null) { TooltipText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(tooltip, 0, false), WidthRequest = 24, HeightRequest = 24 };
        }

        /// <summary>
        /// Label text made of a translated caption, a fixed fragment, the preview's current zoom
        /// value and a closing fragment. It is read again after every zoom change so the label
        /// tracks the view.
        /// </summary>
        private string ZoomText {
            get {
                return WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("\f&71\u000b\f\\:òâïáùçÅÒÍÒ££\u00a0õ¶\u008c\u0088\u0083\u00adowq", ""), 0, false) + Decode("ØÉ", "\u001eT1?£â¾") +
                        _previewView.__x_x______x__xxxx_x_xx._xxx_x__x___x__xx__x_x_ + Decode(")", "káÄù\u009b&øb");
            }
        }

        /// <summary>
        /// Looks up a style by the theme name and variant flag held in the static settings, then
        /// pushes that style's value to the preview view. ExportDocument repeats the same lookup,
        /// so the exported document uses the style shown in the preview.
        /// </summary>
        private void ApplyStyle() {
            Ixlerio.____x_x_xxxxxx___x_x._x__xxxxxxx_______x_xxx_ style = Ixlerio.____x_x_xxxxxx___x_x._xx_x_xxxxxx_x_x_____xxx._x__xxxxxx___xxxx_x_x_xx(
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx___x_____xx_xx___x,
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxxxx_x_xxxx_xx__x);
            _previewView.__x_x______x__xxxx_x_xx._x_x____x__xxx_xxxx__xxx(style._x__x_xx____x_xx_x____x_, style._x__x_xx____x_xx_x____x_, style._x__x_xx____x_xx_x____x_, style._x__x_xx____x_xx_x____x_);
        }

        /// <summary>
        /// Theme, variant and zoom changes come through here. It only restyles the view; the
        /// composed text is left alone.
        /// </summary>
        private void RefreshStyle() {
            ApplyStyle();
        }

        /// <summary>
        /// Builds the window in one pass. The order of steps matters, because later steps use
        /// views, boxes and checkboxes created earlier, as noted below.
        /// </summary>
        private void BuildContent() {
            Title = _title;
            Xwt.HBox root = new Xwt.HBox();
            Content = root;
            Xwt.VBox options = new Xwt.VBox();
            root.PackStart(options);
            Xwt.VBox previews = new Xwt.VBox() {
                Spacing = 0
            };
            root.PackStart(previews);
            // The options that exist only for several thoughts are this note, separator, combine
            // and divider. All of them are created under the same count check, so the divider
            // handler can rely on _separatorCheckBox existing.
            if (_thoughtIds.Count > 1) {
                ____x_x_xx_x_x_xxx__x__x multipleLabel = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("¿jk}wx\u0008nF^#=5\u00131\u0006\u0019\u001e\u001fïü¡ßó×ßÀÌ£³§º²\u0090", "\\;hû\u001eê\u000b\u0007òÙÚò\u0080"), 0, false)) {
                    MarginBottom = 20
                };
                options.PackStart(multipleLabel);
            }
            ____x_x_xx_x_x_xxx__x__x formattingLabel = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "\u0093\u008dÂTòÅ V"), 0, false));
            formattingLabel.Font = formattingLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            options.PackStart(formattingLabel);
            Xwt.CheckBox nameCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "³äM.\"æu\u001Fã"), 0, false));
            options.PackStart(nameCheckBox);
            // Every checkbox follows the same pattern: its initial state is copied from a static
            // setting, and its Toggled handler writes the new state back before doing anything
            // else.
            nameCheckBox.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxx_xx____xx__xxx___x__ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            nameCheckBox.Toggled += (sender, e) => {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxx_xx____xx__xxx___x__ = nameCheckBox.State == Xwt.CheckBoxState.On;
                RebuildPreviewAsync();
            };
            Xwt.CheckBox labelCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("÷Ó\u00a0¤\u00a0±ó§\u0099\u0097\u0098umKy~QFWW4i\u001a=3\u0016\r\u0019\f3çïñ÷Ñ", "ád3:g<q\u0086E"), 0, false));
            options.PackStart(labelCheckBox);
            labelCheckBox.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx__xxxx_x___x_xx_xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            labelCheckBox.Toggled += (sender, e) => {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx__xxxx_x___x_xx_xx = labelCheckBox.State == Xwt.CheckBoxState.On;
                RebuildPreviewAsync();
            };
            _includeContentCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("÷Ó\u00a0¤\u00a0±ó§\u0099\u0097\u0098kzojº\u00adn{ubYnc)tukYZ^r", ""), 0, false));
            options.PackStart(_includeContentCheckBox);
            _includeContentCheckBox.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___xx__xxxxxxx_x__x__x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            _includeContentCheckBox.Toggled += (sender, e) => {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___xx__xxxxxxx_x__x__x = _includeContentCheckBox.State == Xwt.CheckBoxState.On;
                RebuildPreviewAsync();
            };
            if (_thoughtIds.Count > 1) {
                _separatorCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("³neeî", "\u0099«\rZìUÁ"), 0, false));
                options.PackStart(_separatorCheckBox);
                _separatorCheckBox.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx__________xxx__x_x_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
                _separatorCheckBox.Toggled += (sender, e) => {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx__________xxx__x_x_ = _separatorCheckBox.State == Xwt.CheckBoxState.On;
                    RebuildPreviewAsync();
                };
            }
            // This option changes nothing in the preview, so no rebuild follows. Only ExportAsync
            // reads the setting, and it does so when rewriting references at export time.
            Xwt.CheckBox resolveReferencesCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "\u001bk¤XV%\u0086Å1"), 0, false));
            options.PackStart(resolveReferencesCheckBox);
            resolveReferencesCheckBox.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x_x_x__x____x___xxx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            resolveReferencesCheckBox.Toggled += (sender, e) => {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x_x_x__x____x___xxx = resolveReferencesCheckBox.State == Xwt.CheckBoxState.On;
            };
            Xwt.CheckBox darkBackgroundCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("ÇãðôðÁ\u0083÷É§¨¤²\u009a\u008a\u008f\u0086\u0097ggd9IMEG_\u0011)(3", "À°\u008b\u0086"), 0, false));
            options.PackStart(darkBackgroundCheckBox);
            darkBackgroundCheckBox.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x_xxx__xxxx_x__x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            // The style source is reapplied to both views with the new flag. Each box's background
            // is then read again from its view's colour set, so the area around each widget
            // matches. _sourceView is assigned later in BuildContent; this is safe because the
            // handler only runs after construction has finished.
            darkBackgroundCheckBox.Toggled += (sender, e) => {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x_xxx__xxxx_x__x = darkBackgroundCheckBox.State == Xwt.CheckBoxState.On;
                _previewView.__x_x______x__xxxx_x_xx._x_xxx_x_x_xxx_xxx_x_x_(_styleSource, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x_xxx__xxxx_x__x);
                _sourceView.__x_x______x__xxxx_x_xx._x_xxx_x_x_xxx_xxx_x_x_(_styleSource, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x_xxx__xxxx_x__x);
                _previewBox.BackgroundColor = _x__x_x______xx__xxx__x._xx_xxxx_x____xxxx_____(_previewView.__x_x______x__xxxx_x_xx.__x_xx_xx__xxx_xx_xxx___._x_x___xxx__xxxx___x_);
                _sourceBox.BackgroundColor = _x__x_x______xx__xxx__x._xx_xxxx_x____xxxx_____(_sourceView.__x_x______x__xxxx_x_xx.__x_xx_xx__xxx_xx_xxx___._x_x___xxx__xxxx___x_);
            };
            if (_thoughtIds.Count > 1) {
                // When this is on, RebuildPreviewAsync writes all thoughts into a single model
                // entry instead of one entry per thought.
                Xwt.CheckBox combineCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("AervNO\u0001uO!*&<$\b\r\0\u0011æäå¶ÒÓÁÀÒ\u0096¡¿¢¹\u008d\u0098§\u009b`euXxfC]N$&;%", "\u0014+í×Èv\u0092Ô"), 0, false));
                options.PackStart(combineCheckBox);
                combineCheckBox.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx_xxxx_xxxxxxxxxx_ ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
                combineCheckBox.Toggled += (sender, e) => {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx_xxxx_xxxxxxxxxx_ = combineCheckBox.State == Xwt.CheckBoxState.On;
                    RebuildPreviewAsync();
                };
            }
            ____x_x_xx_x_x_xxx__x__x formatLabel = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("µ\u0091akar2`XTYK#\t;8\u0017\u0004\u0015\u0019\n«ÊüèÌÉÛ", "úè\n\u0004B"), 0, false)) {
                MarginTop = 20
            };
            formatLabel.Font = formatLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            options.PackStart(formatLabel);
            // The list is 80 or 108 high, depending on the solid-background feature flag.
            _formatList = new _xx_xx__xxxxxx_x__xxxxx() {
                WidthRequest = 200, HeightRequest = (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds) ? 80 : 108
            };
            // The four entries, in this order, have matching cases in UpdateFormat, OnExport and
            // ExportAsync. Later comments call them the first to fourth entry.
            _formatList.Items.Add(Ixlerio._x______xx__x____x_xx_._xx_xx__xx_x___xxx__xxx__, WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("\u009c¶\u0087\u0081\u009b\u009c-Ic}~RHpT!<=20\u0011B#>Ç", "\u009dªªå#©É"), 0, false));
            _formatList.Items.Add(Ixlerio._x______xx__x____x_xx_._xxx_xxx_xxx_xxx__xx, WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "Õ\u0094Í\u009fNêè\\"), 0, false));
            _formatList.Items.Add(Ixlerio._x______xx__x____x_xx_._xx__x____xxxx_______, WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("¢\u0084\u0095\u0097lm?[mCL@^\u0006&3\"3\u0000\u0002\aTÌéýýùËÜÜ", "êÝSÊ\u0017W30ö4\u0010úÎ"), 0, false));
            _formatList.Items.Add(Ixlerio._x______xx__x____x_xx_._xx___x__x_____xxx_, WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("£\u0087\u0094\u0090kl<ZRBOAY\u0007%2-2\u0003\u0003\u0000UÖìèã", "ÅÙë\u0082\u00817M"), 0, false));
            // The saved selection is set before the SelectionChanged handler is attached. That
            // way, restoring it does not run OnFormatChanged and UpdateFormat while the views do
            // not exist yet.
            _formatList.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x____xxx____xx__x___x_;
            _formatList.SelectionChanged += OnFormatChanged;
            options.PackStart(_formatList);
            ____x_x_xx_x_x_xxx__x__x styleLabel = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("±\u0095eg}~\u000Ed\\P]7/\u00157<\u0013\u0000\u0011\u0015ö§ÀÓØêÜÇÓ®¦¼", ""), 0, false)) {
                MarginTop = 30
            };
            styleLabel.Font = styleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            options.PackStart(styleLabel);
            Xwt.HBox themeRow = new Xwt.HBox();
            ____x_x_xx_x_x_xxx__x__x themeLabel = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("¶\u0090`d`q3tYW_%5+;?\u0006\u0019_(\u001eáèÇòØÌ", ""), 0, false) + Decode("\u0006", "§¹ãö5\u0085Oe\u0005"));
            themeRow.PackStart(themeLabel);
            _themeCombo = new __x_xxxx_xx_xx___x__xx_();
            // Lists the name of every style in the style registry. The selected text is stored as
            // the theme name that ApplyStyle and ExportDocument look up.
            foreach (var styleName in Ixlerio.____x_x_xxxxxx___x_x._xx_x_xxxxxx_x_x_____xxx._xxxxxxxxxx__x__x_x___xx.Select(style => style._x_xxxx_xxxxxx_xx_xxxx_)) {
                _themeCombo.Items.Add(styleName);
            }
            _themeCombo.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx___x_____xx_xx___x;
            _themeCombo.SelectionChanged += (sender, e) => {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx___x_____xx_xx___x = _themeCombo.SelectedText;
                RefreshStyle();
            };
            themeRow.PackStart(_themeCombo);
            options.PackStart(themeRow);
            Xwt.HBox variantRow = new Xwt.HBox();
            ____x_x_xx_x_x_xxx__x__x variantLabel = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "óC¨Ê\u009cÔ"), 0, false) + Decode("¡", ""));
            variantRow.PackStart(variantLabel);
            _variantCombo = new __x_xxxx_xx_xx___x__xx_();
            _variantCombo.Items.Add(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "w\u009aøI\u0093w"), 0, false));
            _variantCombo.Items.Add(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("ÚÌÍßÕ¦æ\u009f¤¸\u0082\u008e\u0080\u009cokje3hJ\\]3$/%9", "=wÅ$üV²¯ê"), 0, false));
            // The boolean variant setting chooses one of two translated strings as the selection.
            // The handler below turns the selected text back into the boolean by comparing it with
            // a translated string.
            _variantCombo.SelectedItem = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxxxx_x_xxxx_xx__x ?
                WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("I}zNFW\u0019n7)5?\u0013\r\u0001\u0015\u0018÷¥ÞøÎÃÝÖÝ³¯", "ÑeÀ\u0015¥þÚ"), 0, false)
                : WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("ÖðÁËÁÒ\u0092\u0093¸´¾º\u0094\u0088\u009a\u0098fy?HpTYFZ+=", "ª'\u0097)DÛ½\u0095ý("), 0, false);
            _variantCombo.SelectionChanged += (sender, e) => {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxxxx_x_xxxx_xx__x = _variantCombo.SelectedText == WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode(";ïìøôÅ\u0087àÅÛ£©¡¿\u008f\u008b\u008a\u0085ÓIm}~RKNFX", "íºôáI"), 0, false);
                RefreshStyle();
            };
            variantRow.PackStart(_variantCombo);
            options.PackStart(variantRow);
            Xwt.HBox zoomRow = new Xwt.HBox();
            _zoomLabel = new ____x_x_xx_x_x_xxx__x__x("");
            // Opens the zoom popup. Its value range is shifted from the stored zoom; see
            // OnZoomClicked.
            _zoomButton = CreateIconButton(Decode("ßúüâÕÏÜÒí\u008e´«´\u0092\u0082\u0084ÕJgp\u007fzU\u0003`T-%26,K:\u001a\u001fö¦ßúøÜÿ×Á´\u0094§¯¹Í\u009a\u009f\u009f", "°Pd&Ø\u0005"),
                Decode("ðÒ£¥¿°ð¦\u009e\u0096\u009bvlTx}PAVT5f\u001b3%\u00108\u001b\u0003å", "=]\u008d\u008cKÐ"));
            _zoomButton._xxx_____xx_xxxxxx_xx___ = true;
            _zoomButton._x_x___xxxxxxx__________ += OnZoomClicked;
            zoomRow.PackStart(_zoomLabel);
            zoomRow.PackStart(_zoomButton);
            options.PackStart(zoomRow);
            // The style label, the theme, variant and zoom rows, and the divider and embed options
            // further down are visible only for the first format entry.
            _formattingWidgets.Add(styleLabel);
            _formattingWidgets.Add(themeRow);
            _formattingWidgets.Add(variantRow);
            _formattingWidgets.Add(zoomRow);
            if (_thoughtIds.Count > 1) {
                Xwt.CheckBox dividerCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("üÖ§¡»¼Ìª\u0082\u0092\u009FrhPtA\\]RP1b\u0003;\u0006\r-\u0004\u0018åàá", "îw&,\u0094u\u009F"), 0, false));
                options.PackStart(dividerCheckBox);
                _formattingWidgets.Add(dividerCheckBox);
                dividerCheckBox.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxxxxxx_xxxx_x__xx_xx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
                dividerCheckBox.Toggled += (sender, e) => {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxxxxxx_xxxx_x__xx_xx = dividerCheckBox.State == Xwt.CheckBoxState.On;
                    // Turning the divider on disables the separator option. RebuildPreviewAsync
                    // inserts the divider text between thoughts when either of the two is on.
                    _separatorCheckBox.Sensitive = !__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxxxxxx_xxxx_x__xx_xx;
                    RebuildPreviewAsync();
                };
            }
            // This flag is read only by ExportDocument, so toggling it does not rebuild the
            // preview.
            Xwt.CheckBox embedCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("(\u001A\u001Bíçè¸ÞÖÎÓÍ¥\u0083¡¶©\u008E\u008F\u009F\u008C.Worym_\\ZZ4\u000B;4\u0016\u000C\u0002", "ËÌ\u008Bù\u0092ô\b\b"), 0, false));
            options.PackStart(embedCheckBox);
            _formattingWidgets.Add(embedCheckBox);
            embedCheckBox.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x_x_x_xx_xxx_x_xxxx_x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            embedCheckBox.Toggled += (sender, e) => {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x_x_x_xx_xxx_x_xxxx_x = embedCheckBox.State == Xwt.CheckBoxState.On;
            };
            ____x_x_xx_x_x_xxx__x__x textLabel = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("\u009c¶\u0087\u0081\u009b\u009c-Ic}~RHpT!<=20\u0011B>\u001BóãëùêÊäÂÍ©¨\u00a0¦", "ÚKOc^\u0082]\u008E?"), 0, false)) {
                MarginTop = 30
            };
            textLabel.Font = textLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            options.PackStart(textLabel);
            Xwt.CheckBox fullContentCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "&3Z`\u00823¢#\u0087"), 0, false));
            options.PackStart(fullContentCheckBox);
            fullContentCheckBox.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x___x_x_xxxx_xxxx ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            // Calls UpdateFormat instead of only rebuilding, because this setting decides how
            // UpdateFormat pulls the third-format text out of the model.
            fullContentCheckBox.Toggled += (sender, e) => {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x___x_x_xxxx_xxxx = fullContentCheckBox.State == Xwt.CheckBoxState.On;
                UpdateFormat();
            };
            _textOptionWidgets.Add(textLabel);
            _textOptionWidgets.Add(fullContentCheckBox);
            // Creates the preview widget and returns its view through the out parameter.
            // CurrentModel, ApplyStyle and ZoomText all depend on _previewView, so every use of
            // them comes after this line.
            _previewWidget = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xxx_xxxx_xx_xxx__x__x(Ixlerio.___x_x__xxxx_xx_____xx_.__x_xxx_xxxx_x_x___x__, true, out _previewView);
            _previewView.__x_x______x__xxxx_x_xx._x_xxx_x_x_xxx_xxx_x_x_(_styleSource, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x_xxx__xxxx_x__x);
            _previewView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._x_xxxxx_xx___x___x__x__ = Ixlerio.____x_x_xxxxxx___x_x.__x___x_x___x_______x__x.________x__x_x__x_;
            _previewView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._x_xx_x_x_x_xx__xxxx = true;
            _previewView.__x_x______x__xxxx_x_xx._x_xx___xx_x_x__xxxxx__x = true;
            _previewView.__x_x______x__xxxx_x_xx.__x__x_x_xxx_x__x__xx__x = false;
            // The preview starts at the zoom value saved in the static settings.
            _previewView.__x_x______x__xxxx_x_xx._xxx_x__x___x__xx__x_x_ = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx__xxxxxx_x_x_x__x__;
            // The width is 612 plus twice the value of the static on _x______xxx__xxxxxxxx__x; a
            // value of 36 would give 684. Both views get this width, so switching between them
            // keeps the column size.
            double previewWidth = 612 + 2 * Ixlerio.__x___x_xx_x_x_xxxx_xxx_._x______xxx__xxxxxxxx__x._xx_x__x__x_x__x_xx_x_x_;
            _previewWidget.WidthRequest = previewWidth;
            _previewWidget.HeightRequest = 600;
            // ApplyStyle reads _previewView, so it can only run after the widget has been created.
            ApplyStyle();
            _previewBox = new Xwt.VBox {
                BackgroundColor =
                        _x__x_x______xx__xxx__x._xx_xxxx_x____xxxx_____(_previewView.__x_x______x__xxxx_x_xx.__x_xx_xx__xxx_xx_xxx___._x_x___xxx__xxxx___x_)
            };
            _previewBox.PackStart(_previewWidget);
            _previewFrame = new Xwt.FrameBox(_previewBox) {
                BorderWidth = 1, BorderColor = _xx_xxxx__x_____xx_x__x.__xx__x_x__xxx__________
            };
            previews.PackStart(_previewFrame, true, true);
            _zoomLabel.Text = ZoomText;
            // The source view is set up the same way as the preview, with two differences: a
            // different mode value and an extra flag set true. Its zoom is fixed at 80 instead of
            // following the saved zoom.
            _sourceWidget = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xxx_xxxx_xx_xxx__x__x(Ixlerio.___x_x__xxxx_xx_____xx_.__x_xxx_xxxx_x_x___x__, true, out _sourceView);
            _sourceView.__x_x______x__xxxx_x_xx._x_xxx_x_x_xxx_xxx_x_x_(_styleSource, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x_xxx__xxxx_x__x);
            _sourceView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._x_xxxxx_xx___x___x__x__ = Ixlerio.____x_x_xxxxxx___x_x.__x___x_x___x_______x__x.__x_xx_xxxx_x__x_x_xx___;
            _sourceView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._x_xx_x_x_x_xx__xxxx = true;
            _sourceView.__x_x______x__xxxx_x_xx._x_xx___xx_x_x__xxxxx__x = true;
            _sourceView.__x_x______x__xxxx_x_xx.__x__x_x_xxx_x__x__xx__x = false;
            _sourceView.__x_x______x__xxxx_x_xx._xx_xxx__xxx_xx__xxx__xx = true;
            _sourceView.__x_x______x__xxxx_x_xx._xxx_x__x___x__xx__x_x_ = 80;
            _sourceWidget.WidthRequest = previewWidth;
            _sourceWidget.HeightRequest = 600;
            _sourceBox = new Xwt.VBox {
                BackgroundColor =
                        _x__x_x______xx__xxx__x._xx_xxxx_x____xxxx_____(_sourceView.__x_x______x__xxxx_x_xx.__x_xx_xx__xxx_xx_xxx___._x_x___xxx__xxxx___x_)
            };
            _sourceBox.PackStart(_sourceWidget);
            _sourceFrame = new Xwt.FrameBox(_sourceBox) {
                BorderWidth = 1, BorderColor = _xx_xxxx__x_____xx_x__x.__xx__x_x__xxx__________
            };
            previews.PackStart(_sourceFrame, true, true);
            // Adds an export button wired to OnExport and a second button that closes the window.
            _x__xxx___xx_x____x__xxx(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("~6>%71H>\u0015\r\u00e7", "yãX\u0086"), 0, false), OnExport);
            _x_xx___x__xx_xxx_______(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "ß0W>©"), 0, false), () => Close());
            // UpdateFormat runs last because it needs both views, both frames and
            // _includeContentCheckBox. It also starts the first preview build.
            UpdateFormat();
            Shown += OnShown;
        }

        /// <summary>
        /// Stores the chosen format in the static settings so the next window opens with it
        /// selected, then refreshes layout and content.
        /// </summary>
        private void OnFormatChanged(object sender, EventArgs e) {
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x____xxx____xx__x___x_ = (Ixlerio._x______xx__x____x_xx_)_formatList.SelectedItem;
            UpdateFormat();
        }

        private Ixlerio._x______xx__x____x_xx_ SelectedFormat {
            get {
                return (Ixlerio._x______xx__x____x_xx_)_formatList.SelectedItem;
            }
        }

        /// <summary>
        /// Reacts to the selected format. The third and fourth entries disable the include-content
        /// option. UpdateFormat then rebuilds the preview, fills the source view where needed, and
        /// swaps which view and which option groups are visible.
        /// </summary>
        private void UpdateFormat() {
            if (SelectedFormat == Ixlerio._x______xx__x____x_xx_._xx__x____xxxx_______ ||
                        SelectedFormat == Ixlerio._x______xx__x____x_xx_._xx___x__x_____xxx_) {
                // The state is saved only when the checkbox is still enabled. Switching directly
                // between the third and fourth entries therefore keeps the state saved first,
                // instead of overwriting it with the forced Off.
                if (_includeContentCheckBox.Sensitive) {
                    _includeContentWasChecked = _includeContentCheckBox.State == Xwt.CheckBoxState.On;
                    _includeContentCheckBox.State = Xwt.CheckBoxState.Off;
                    _includeContentCheckBox.Sensitive = false;
                }
            } else {
                // Re-enabling happens only once, coming out of a disabled period, and restores the
                // saved state.
                if (_includeContentCheckBox.Sensitive == false) {
                    _includeContentCheckBox.Sensitive = true;
                    _includeContentCheckBox.State = _includeContentWasChecked ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
                }
            }

            bool showFormatting = false, showTextOptions = false, showSource =
                false;
            // An async method runs synchronously until its first incomplete await. Unless the
            // include-content option makes RebuildPreviewAsync await, the model is already
            // refilled when the switch below reads it.
            RebuildPreviewAsync();
            switch (SelectedFormat) {
                case Ixlerio._x______xx__x____x_xx_._xx_xx__xx_x___xxx__xxx__:
                    showFormatting = true;
                    break;
                case Ixlerio._x______xx__x____x_xx_._xx__x____xxxx_______:
                    showTextOptions = true;
                    string text;
                    // With full content on, this case finds the start and end of the current entry
                    // and reads the text between those two positions. Otherwise it reads the
                    // entry's stored text directly.
                    if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x___x_x_xxxx_xxxx) {
                        Ixlerio.____x_x_xxxxxx___x_x.___xx_____xxx___xxx start, end;
                        CurrentModel.__x___xxx_xx__xxx_x_x__x(CurrentModel._xx___x____x__x_xx______, false, out start, out end);
                        text = CurrentModel.__xx__xxx_xx_xxx______xx(start.__xxx__xxxx_xx_xxxxx_x,
                            end.__xxx__xxxx_xx_xxxxx_x, null);
                    } else {
                        text = CurrentModel._x_______xx_x___xxx__xx_(
                            CurrentModel._xx___x____x__x_xx______);
                    }

                    ShowSource(text);
                    showSource = true;
                    break;
                // The fourth entry takes the current entry's text and passes it through two
                // transforms in turn, the second called with true and false, before showing the
                // result as source.
                case Ixlerio._x______xx__x____x_xx_._xx___x__x_____xxx_:
                    var markup =
                                CurrentModel._x_______xx_x___xxx__xx_(CurrentModel._xx___x____x__x_xx______);
                    markup = Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x.____xxxxx__xx_x_x_____(
                        markup);
                    markup = Ixlerio.___xx_xx__xxx____xx_x_x._x___xx___xx__xx___x___x(markup, true, false);
                    ShowSource(markup);
                    showSource = true;
                    break;
            }

            // Only one view takes space at a time. The hidden one gets zero height and a
            // zero-width frame border, so the visible one sits alone in the column.
            if (showSource) {
                _previewWidget.HeightRequest = 0;
                _sourceWidget.HeightRequest = PreviewHeight;
                _previewFrame.BorderWidth = 0;
                _sourceFrame.BorderWidth = 1;
            } else {
                _previewWidget.HeightRequest = PreviewHeight;
                _sourceWidget.HeightRequest = 0;
                _previewFrame.BorderWidth = 1;
                _sourceFrame.BorderWidth = 0;
            }

            _sourceWidget.Visible = showSource;
            _previewWidget.Visible = !showSource;
            // The formatting options show only for the first entry and the text options only for
            // the third. The second entry shows neither group.
            foreach (var widget in _formattingWidgets) {
                widget.Visible = showFormatting;
            }

            foreach (var widget in _textOptionWidgets) {
                widget.Visible = showTextOptions;
            }
        }

        /// <summary>
        /// Replaces the text of the source view's current entry. ExportText and ExportMarkup later
        /// write exactly what is shown there.
        /// </summary>
        private void ShowSource(string text) {
            _sourceView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx.____x__x_x_x__x__x_x___x(
                _sourceView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._xx___x____x__x_xx______,
                text);
        }

        /// <summary>
        /// The popup works in a range shifted by 0.5 from the stored zoom: zoom 100 starts the
        /// popup at 0.5. The callback maps back with (value + 0.5) * 100, truncated, so 0.25
        /// becomes 75 and 1.0 would become 150, which is clamped to 140. The new zoom goes to both
        /// the view and the settings, then the label and style are refreshed.
        /// </summary>
        private void OnZoomClicked(object sender, EventArgs e) {
            var popup = new ____xxxxx_xx____xxxx_xx(_zoomButton,
                _previewView.__x_x______x__xxxx_x_xx._xxx_x__x___x__xx__x_x_ * .01 - .5, value => {
                    int zoom = (int)((value + 0.5) * 100);
                    if (zoom > 140) {
                        zoom = 140;
                    }
                    _previewView.__x_x______x__xxxx_x_xx._xxx_x__x___x__xx__x_x_ = zoom;
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xx__xxxxxx_x_x_x__x__ = zoom;
                    _zoomLabel.Text = ZoomText;
                    RefreshStyle();
                });
            // Places the popup at the button's screen position, moved down by the button's height,
            // so it opens just below the button.
            Xwt.Point location = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__xxx___x_xxxx__xxx__x(_zoomButton);
            location.Y += _zoomButton.ScreenBounds.Height;
            popup.Location = location;
            popup.Show();
        }

        /// <summary>
        /// Refills the preview model from the thoughts. Depending on the settings, each thought
        /// contributes its name, its label, its content text and the output of the content
        /// exporter. Text goes into one entry per thought, or into a single combined entry. Callers
        /// do not await it, so the part after the first incomplete await runs later on.
        /// </summary>
        private async Task RebuildPreviewAsync() {
            // The model and view are reset first, so a rebuild never keeps text from the previous
            // pass.
            CurrentModel._xxxx_xx__x_xxxx____x__x();
            _previewView.__x_x______x__xxxx_x_xx._x__xx_xx_x___xx_xxxx_();
            // The divider option picks the divider constant; otherwise a fixed fragment is used.
            // Either way, the text is inserted only when the separator or divider option is on.
            string divider = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxxxxxx_xxxx_x__xx_xx
                ? Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._______x__x__x_xx_____x
                : Decode("", "\u0097áy/Äðí");

            // Separate entries are used only when combining is off and the first or second format
            // entry is selected. Every other case builds one combined entry.
            bool separateNotes =
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx_xxxx_xxxxxxxxxx_ == false &&
                        (SelectedFormat == Ixlerio._x______xx__x____x_xx_._xx_xx__xx_x___xxx__xxx__ ||
                        SelectedFormat == Ixlerio._x______xx__x____x_xx_._xxx_xxx_xxx_xxx__xx);

            bool isFirst = true;
            StringBuilder builder = new StringBuilder();
            int index = 0;
            // Created only when include-content is on. The same flag guards its use inside the
            // loop.
            _xxx_xxx_x_x_xx_x contentExporter = null;
            if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___xx__xxxxxxx_x__x__x) {
                contentExporter = new _xxx_xxx_x_x_xx_x(_brain, null,
                    Ixlerio.____x_x_xxxxxx___x_x.__x___x_x___x_______x__x.________x__x_x__x_, Ixlerio.___x_x__xxxx_xx_____xx_.__x_xxx_xxxx_x_x___x__, false,
                    false, false);
            }

            foreach (var thoughtId in _thoughtIds) {
                // In separate mode, the first thought reuses the model's current entry and each
                // later thought takes the id returned by __x_xxxx_xx_x_x_____xxxx.
                Guid targetId = Guid.Empty;
                if (separateNotes) {
                    if (index == 0) {
                        targetId = CurrentModel._xx___x____x__x_xx______;
                    } else {
                        targetId =
                                    CurrentModel.__x_xxxx_xx_x_x_____xxxx();
                    }

                    // Clearing here gives each entry only its own thought's text. The divider
                    // appended next therefore opens the new entry instead of following the
                    // previous one.
                    builder.Clear();
                }

                // isFirst is false here only when the previous thought appended a name, a label or
                // content. Thoughts that produced nothing therefore add no divider before the next
                // one.
                if (isFirst == false) {
                    if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx__________xxx__x_x_ ||
                                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxxxxxx_xxxx_x__xx_xx) {
                        builder.Append(Decode("\u009a", "0\u009c&\u009d1o6#ÁR\t\u000cJ¨\u0091¼K") + divider +
                                    Decode("ÿö", ""));
                    }
                }

                // Reset for each thought, then cleared by whichever of name, label or content is
                // appended below.
                isFirst = true;
                WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__ nameThought =
                    null;
                // The name is appended only if the option is on and the lookup returns a thought.
                // The text passes through the same escaping call as the label, with false, between
                // fixed fragments.
                if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxx_xx____xx__xxx___x__) {
                    nameThought = ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx) _brain).___xx__x_xx___xxx___x_x_(thoughtId).Thought;
                    if (nameThought != null) {
                        builder.Append(Decode("\u0095\u009d", "") + Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._xxx__xx_x__xx_xxx__xx__(
                                    nameThought.____xxxx____xx___x_xxx_x, false) + Decode("q", "\u0088Bû´5Õ,é÷É\u0091Kâ"));
                        isFirst = false;
                    }
                }

                WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__ labelThought;
                if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx__xxxx_x___x_xx_xx) {
                    labelThought = ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx) _brain).___xx__x_xx___xxx___x_x_(thoughtId).Thought;
                    if (labelThought.Label != null) {
                        builder.Append(Decode("ËÌÕÝ", "î¤næ\u008B%\u0083") + Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._xxx__xx_x__xx_xxx__xx__(
                                    labelThought.Label, false) + Decode("\u0005", "±±;p.c"));
                        isFirst = false;
                    }
                }

                // Fetches the thought's content text. The attachment path and modified time are
                // returned through out parameters but are not used here.
                string content =
                            ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx) _brain).
                            _xxx_x_xxxxxx__xx___xx__(thoughtId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__.__xxxx_x__xx__xx_x__, out string attachmentPath, out DateTime modified, true);
                // Replaces every occurrence of a token built from two static strings with a longer
                // token. The longer token includes the string _x_xx_xxx_xx_xxx__x_xx_x returns for
                // this thought, with every backslash turned into a forward slash.
                content = content.Replace(Decode("-_", "è\u009BË åÑ0dÑ") + WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._xxxxxxx__x_x__x_xxx_xx + Decode("\u001A", "*\u0010\u0087sTê¾G -ºðÁ") + WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_x_x__x__xxxx____x_xx +
                            Decode("S", "\u0089)\u0012·GO"),
                        Decode("\u001C`)?1\u0001Q]V", "") + _brain._x_xx_xxx_xx_xxx__x_xx_x(thoughtId).Replace('\\', '/') +
                        Decode("w", "éö\rj\u009DÎk\u008E9w") +
                        WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._xxxxxxx__x_x__x_xxx_xx + Decode("z", "") +
                        WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_x_x__x__xxxx____x_xx + Decode("$", "\u0089;\u008Bº\"E"));
                // Blank content is skipped. Non-blank content always ends with the terminator
                // fragment, and one is appended only when it is missing, so two thoughts never run
                // together.
                if (string.IsNullOrWhiteSpace(content) == false) {
                    builder.Append(content);
                    if (content.EndsWith(Decode(";", "")) == false) {
                        builder.Append(Decode("ñ", "\u00ad7\u009fw"));
                    }
                    isFirst = false;
                }

                // Here the method awaits. The exporter is first given the thought, then asked to
                // produce its output asynchronously, and the resulting text is appended after the
                // content.
                if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___xx__xxxxxxx_x__x__x) {
                    contentExporter._x_x___x__x___xx___x_x__(thoughtId,
                        WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__.__xxxx_x__xx__xx_x__, false);
                    await contentExporter.__x_xxxxxx__xxxx_xx__xx._x__x___x______xxx_xx__x(thoughtId,
                        WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__.__xxxx_x__xx__xx_x__, false, false);
                    string extra = contentExporter.__x_xxxxxx__xxxx_xx__xx._xxx_xxxx__xxx___xxx_x__();
                    builder.Append(extra);
                }

                // In separate mode each thought's text is written into its own entry as soon as it
                // is complete.
                if (separateNotes) {
                    CurrentModel.____x__x_x_x__x__x_x___x(targetId, builder.ToString());
                }

                index += 1;
            }

            // In combined mode everything collected is written once, into the current entry.
            if (separateNotes == false) {
                CurrentModel.____x__x_x_x__x__x_x___x(
                            CurrentModel._xx___x____x__x_xx______, builder.ToString());
            }
        }

        private void OnShown(object sender, EventArgs args) {
        }

        /// <summary>
        /// Reversible character transform. The seed is the sum of the first four key characters,
        /// truncated to a char; any further key characters are ignored. Character i is XORed with
        /// (seed + 7i) % 255, so keys summing to 10 XOR positions 0, 1, 2 with 10, 17, 24. Applying
        /// the same key twice restores the input.
        /// </summary>
        private static string Decode(string data, string key) {
            char seed = (char) (key[0] + key[1] + key[2] +
                                                      key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] =
                            (char) (chars[i] ^
                                    (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Picks an extension and a filter label for the selected format, asks for a save path, and
        /// starts the export. The window then closes whenever the dialog was accepted, whether or
        /// not the export started.
        /// </summary>
        private void OnExport() {
            string extension = null;
            string filterName = null;
            switch (_formatList.SelectedItem) {
                case Ixlerio._x______xx__x____x_xx_._xx_xx__xx_x___xxx__xxx__:
                    extension = Decode("ë¼·¼", "");
                    filterName = Decode("", "·\u009b¶@\"tï\u001fT");
                    break;
                case Ixlerio._x______xx__x____x_xx_._xxx_xxx_xxx_xxx__xx:
                    extension = Decode("Ù\u0096r`x", "");
                    filterName = Decode("", "");
                    break;
                case Ixlerio._x______xx__x____x_xx_._xx__x____xxxx_______:
                    extension = Decode("\u0003Y_", "");
                    filterName = Decode("4áõåñóÔÄ\u0091þÖª¨", "À+\u009eî\u00a0M");
                    break;
                case Ixlerio._x______xx__x____x_xx_._xx___x__x_____xxx_:
                    extension = Decode("\u0089ÚÍÈ", "");
                    filterName = Decode("", "\u0004?\u0081ñ;H");
                    break;
            }

            Xwt.SaveFileDialog dialog = new Xwt.SaveFileDialog(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("Gq`xlQhZ[-'(x\u000e\u0001\u0007\u0017\u001aôÁçùùçÃÐÔÐ¡\u0099½¯\u008e\u008c", "\u0004\u0015\"Æ5FÌRR"), 0, false));
            string defaultName =
                        WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("[OLXT%g\u0013%;\u0004\u0018\u0016>îëúûøÊß\u009Cì®³§¡°\u0086\u008E", "I\u009DåR¯Æ¦"), 0, false);
            // For a single thought, the default file name is that thought's name property. For
            // several thoughts it is a translated default.
            if (_thoughtIds.Count == 1) {
                defaultName = ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_brain).___xx__x_xx___xxx___x_x_(_thoughtIds[0]).Thought.____xxxx____xx___x_xxx_x;
            }

            dialog.InitialFileName = defaultName + extension;
            var filter = new Xwt.FileDialogFilter(filterName, new[] {
                Decode("Á", "{»çÌ?Ô¶»\u00145êÃ?") + extension
            });
            dialog.Filters.Add(filter);
            dialog.ActiveFilter = filter;
            // Everything below runs only if the dialog returns true. A cancelled dialog leaves the
            // window open.
            if (dialog.Run(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x) == true) {
                string path = dialog.FileName;
                // The extension is added when the chosen name does not already end with it,
                // ignoring case; "Notes" with extension ".x" becomes "Notes.x".
                if (path.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase) ==
                            false) {
                    path += extension;
                }

                // An existing file is exported over only when the path check returns the expected
                // value. Any other result shows a message with the path and skips the export.
                if (File.Exists(path) &&
                            WelreLio.____xx__x__x__x__x.__xx___x_x__xxxx__x_xxxx.__xxx__x___x__xxxxx__x(path) != WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__xx_x_xxxx_xx_x__x__x.________x_x__x_x____x__) {
                    __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                                WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("G{bxl\u000biAH.:\u001b?)\b\u000e", ""), 0, false),
                                WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("óØÐ±©½®·\u0081\u008a\u0081ÓCe\u007f\u007fmGL]X ", "\u008bB+·Å\u0099QN"),
                                    new string[] { path }));
                } else {
                    var name = Path.GetFileNameWithoutExtension(path);
                    // ExportAsync is not awaited. Close runs once it reaches its first incomplete
                    // await, or once it finishes if it never waits.
                    ExportAsync(_formatList.SelectedItem, path, name);
                }

                Close();
            }
        }

        /// <summary>
        /// When reference resolution is on, every reference in every model entry is first replaced
        /// by the linked item's name, and failed lookups are counted and reported. Then the method
        /// calls the writer matching the format.
        /// </summary>
        private async Task ExportAsync(object format,
                    string path, string name) {
            int unresolved = 0;
            if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x_x_x__x____x___xxx) {
                // Entries with no matches are left untouched. The others are rebuilt piece by
                // piece from the original text.
                foreach (Guid thoughtId in CurrentModel._xxxx____xxxx__x_xxxx_x_) {
                    string note = CurrentModel._x_______xx_x___xxx__xx_(thoughtId);
                    MatchCollection matches = Ixlerio.____x_x_xxxxxx___x_x._x____xx____x_xxx_xx_x._xx_xx_xxx__x___x__x_xx_.Matches(note);
                    if (matches.Count <= 0) {
                        continue;
                    }

                    StringBuilder builder = new StringBuilder();
                    int position = 0;
                    // Text between matches is copied as is. The reference is the match without its
                    // first and last character. For a five-character match at index 2, the text
                    // from position to 2 is copied, the reference is the three characters from
                    // index 3, and position moves to 7.
                    foreach (Match match in matches) {
                        builder.Append(note.Substring(position, match.Index - position));
                        string reference = note.Substring(match.Index + 1, match.Length - 2);
                        Guid brainId = Guid.Empty;
                        Guid linkedId = Guid.Empty;
                        WelreLio.____xx__x__x__x__x.__xx___x_x__xxxx__x_xxxx.___xxxxxxx_x__x___xxx_x(reference, ref brainId, ref linkedId);
                        // A reference that carries no brain id is looked up in _brain's own id.
                        if (brainId == default(Guid)) {
                            brainId = ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_brain)._x___x_xx___x_x__xx___x_;
                        }

                        string replacement = reference;
                        // A lookup that fails or returns no item keeps the raw reference text and
                        // adds to the unresolved count shown after the loop.
                        var result = await ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_brain).__x____x__xx_x_xx_xx__x._xxx_____xxxx____x_x__xx._x___xx___xxxxxxxxx_____(
                            brainId, linkedId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_x__xx_xxxx_____xxx___.Name);
                        if (result._x_xx_x__xx_xxx__xx_x() && result.Item != null) {
                            replacement = result.Item;
                        } else {
                            unresolved += 1;
                        }

                        // The resolved name, or the raw reference, is wrapped in two fixed
                        // fragments. The note therefore keeps a marked span in place of each
                        // match.
                        builder.Append(Decode("B", "bÕ]ÔBó³\u008E#$") + replacement + Decode("Ì", "\u0083÷:0°\u001Am©bL*ì<ö¤"));
                        position = match.Index + match.Length;
                    }

                    // Copies the text after the last match, then writes the rebuilt note back into
                    // the same entry, so the export reads the resolved text.
                    builder.Append(note.Substring(position));
                    CurrentModel.____x__x_x_x__x__x_x___x(thoughtId, builder.ToString());
                }
            }

            // The count is passed twice, formatted with two different format strings, and the
            // message is chosen with the value 1.
            if (unresolved > 0) {
                __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                    WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("\u0082¤µ·\u008D\u008EÞ´\u008Ccl`~fFSBS \"'t'\t\u0006\u001A\u0018àßýÞÅÓúÝÓ¶\u00AD¹¬\u0088\u0083\u008F¡\u0089oy", ""), 0, false),
                    WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("\u00173\0\u0004\0\u0011SÇù÷øÔÂêÚß¶§´¶«È«\u0095\u0092oouLpaH@o*&%06\u0011;\u0016\u0018Ôúãå", ""), 1,
                        new string[] { unresolved.ToString(Decode("i\u001E", "éõùM\n×\t")), unresolved.ToString(Decode(")^", "")) }));
            }

            // The type check skips the dispatch when format is null or not a format value.
            if (format is Ixlerio._x______xx__x____x_xx_) {
                switch ((Ixlerio._x______xx__x____x_xx_) format) {
                    case Ixlerio._x______xx__x____x_xx_._xx_xx__xx_x___xxx__xxx__:
                        ExportDocument(name, path);
                        break;
                    case Ixlerio._x______xx__x____x_xx_._xxx_xxx_xxx_xxx__xx:
                        ExportPackage(name, path);
                        break;
                    case Ixlerio._x______xx__x____x_xx_._xx__x____xxxx_______:
                        ExportText(name, path);
                        break;
                    case Ixlerio._x______xx__x____x_xx_._xx___x__x_____xxx_:
                        ExportMarkup(name, path);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the preview model as a document. It uses the preview's style, zoom and dark
        /// background, plus the embed setting, and reports progress through a shared progress
        /// object.
        /// </summary>
        internal void ExportDocument(string name,
                    string path) {
            var exporter = Ixlerio.__x___x_xx_x_x_xxxx_xxx_.___x_xxx_x_x__x_xx__xxx._x_xx__xx_x___xxx__xxx__(CurrentModel);
            exporter.___x____xxx___x___x_xxxx = _previewView.__x_x______x__xxxx_x_xx.___x____xxx___x___x_xxxx;
            exporter._x_xxx_x_x_xxx_xxx_x_x_(_styleSource,
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.______x_xxx__xxxx_x__x);
            // The progress object is created and registered before the export starts, so the
            // callbacks below only update it.
            WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x progress = WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x.___xx__xx____x__xx____(
                WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "±_\u0094Ï@"), 0, false),
                ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx) _brain).
                ___xxxx_xxxx_xxx_x_xx__x, WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x._________x_xx____x__, WelreLio.____xx__x__x__x__x._xxxx_____x_x_x_xxxx_xxx._x_______x___xxx___x_x_);
            __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
            Ixlerio.____x_x_xxxxxx___x_x._x__xxxxxxx_______x_xxx_ style = Ixlerio.____x_x_xxxxxx___x_x._xx_x_xxxxxx_x_x_____xxx._x__xxxxxx___xxxx_x_x_xx(
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__xx___x_____xx_xx___x, 
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxxxx_x_xxxx_xx__x);
            exporter._xxx___x_xxx__xxxx___(path, name, 
                        __xxx__x_xx_xxx_x_xx_xx_._x_xx_____x____xx__xxxx, style, 
                        _previewView.__x_x______x__xxxx_x_xx._xxx_x__x___x__xx__x_x_, 
                        __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_x_x_x_xx_xxx_x_xxxx_x, 
                        delegate(int page, float fraction) {
                            // The fraction is turned into a whole percentage by truncation: 0.375
                            // gives 37.
                            progress.__xxxx_xxxxxx_x__xxxx_x = (int) (fraction * 100);
                            __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
                            Console.WriteLine(Decode("", "mGÅÈ±ïZ") + $"{page}" + Decode("\u000fF\\#.!yH", "") +
                                (fraction * 100).ToString(Decode("å\u0083", "©f'tÌ")) + Decode("ãä", "M0Vòû×"));
                        }, delegate {
                            // On completion the progress object is set to its finished state and
                            // published again, then the written path is passed on.
                            progress.___x_xx_xx___x_xx____x_ = WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x._______x_xxx____x__;
                            __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
                            _x__xxx_x_x__xxxx__xxx__.____xx_______x_xx_xx_x_(path);
                        });
        }

        /// <summary>
        /// Builds one entry for each thought, covering all its parts. The related files and the
        /// resources the view uses are collected into the target folder, and the model is saved at
        /// path with both dictionaries.
        /// </summary>
        internal void ExportPackage(string name,
                    string path) {
            // The files and resources are placed in the folder that contains the chosen path.
            string folder = Path.GetDirectoryName(path);

            List<WelreLio._x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_._xx__x___x___x__x__xx> entries =
                        new List<WelreLio._x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_._xx__x___x___x__x__xx>();

            foreach (var thoughtId in _thoughtIds) {
                entries.Add(new WelreLio._x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_._xx__x___x___x__x__xx(
                            thoughtId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__.__xxxx_x__xx__xx_x__, WelreLio._x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_._xxxxx__x__x__xx_xx_xxx.All));
            }

            Dictionary<string, string> files = _xxx_xxx_x_x_xx_x.__x_x_x____x_x___x__xx_(
                _brain, false, _previewView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx, entries,
                folder);

            Dictionary<string, string> resources = _xxx_xxx_x_x_xx_x._____x_x__x_x__x_xxx___(
                _previewView.__x_x______x__xxxx_x_xx.___xx__xxx_x_xxxxxxx__x_.___xx_xxxx___xxx, 
                _brain, CurrentModel, folder);

            CurrentModel.___xxx__x_xxxxxx___x_(path, name, 
                    _previewView.__x_x______x__xxxx_x_xx.__x_xx_xx__xxx_xx_xxx___, resources, 
                    files);
            // Called with a fixed prefix joined to the path, and true.
            _x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx(Decode("17\t\tIU®", "") + path, true);
        }

        /// <summary>
        /// Writes the source view's current entry, which UpdateFormat filled, exactly as shown.
        /// UTF8Encoding(true) makes the file start with a UTF-8 byte order mark.
        /// </summary>
        internal void ExportText(string name,
                    string path) {
            string text = _sourceView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._x_______xx_x___xxx__xx_(
                _sourceView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._xx___x____x__x_xx______);
            File.WriteAllText(path, text, new UTF8Encoding(true));
            _x__xxx_x_x__xxxx__xxx__.____xx_______x_xx_xx_x_(path);
        }

        /// <summary>
        /// Identical to ExportText: the markup text was already produced by UpdateFormat and placed
        /// in the source view, so it is only written out here.
        /// </summary>
        internal void ExportMarkup(string name,
                    string path) {
            string text = _sourceView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._x_______xx_x___xxx__xx_(
                _sourceView.__x_x______x__xxxx_x_xx.____x_xx___x____xxx_x_xx._xx___x____x__x_xx______);
            File.WriteAllText(path, text, new UTF8Encoding(true));
            _x__xxx_x_x__xxxx__xxx__.____xx_______x_xx_xx_x_(path);
        }
    }
}
