/*
 * Builds and runs an export dialog for a list of thoughts. Option check boxes and combos take
 * their starting state from a shared static settings object and write changes back to it, and most
 * of them then regenerate the main view's document through UpdateContentAsync. The constructor
 * stores the brain, thought ids and context, then calls BuildContent once; BuildContent creates
 * the options column, the main and preview views and the dialog buttons, and finally calls
 * UpdateTarget to decide which view and option groups are visible. UpdateContentAsync fills
 * MainDocument from each thought's name, label, notes and optional export, and UpdateTarget
 * derives the preview text from that document for the two preview-based targets. OnSave asks for a
 * path with a target-specific extension and passes it to CreateAsync before closing the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public partial class _x_xxxxxxxxx_xxx_x_xxxxx : _____xxx_xxxxx___xx_xx_
    {
        /// <summary>
        /// Thought ids to export. With more than one id, BuildContent adds the count label and the
        /// separator, combine and rule check boxes; with exactly one, OnSave proposes that
        /// thought's name as the file name. An empty list makes UpdateContentAsync write an empty
        /// document.
        /// </summary>
        private IReadOnlyList<Guid> _thoughtIds;

        #region Main Panel Fields
        /// <summary>
        /// Source of thoughts, notes and paths; several methods cast it to another type to look up
        /// a thought by id.
        /// </summary>
        private WelreLio._xx__x_x_x_x__x___x__xxx.__x_x___x___x__xx_xx_x _brain;
        /// <summary>
        /// The main view holds MainDocument, which UpdateContentAsync fills. The preview holds text
        /// that UpdateTarget derives from that document for the preview-based targets.
        /// </summary>
        private Ixlerio.IIxlerioWrapperView _mainView, _previewView;
        /// <summary>
        /// Each view's widget sits in a VBox inside a FrameBox. UpdateTarget gives the visible pane
        /// PaneHeight and a one-pixel border, and gives the other pane zero for both.
        /// </summary>
        private FrameBox _mainFrame, _previewFrame;
        private Widget _mainWidget, _previewWidget;
        private VBox _mainBox, _previewBox;
        /// <summary>
        /// Passed to both views, and to the layout in CreateVisualization, together with the theme
        /// setting.
        /// </summary>
        private Ixlerio.______xxxx_xx__xx_x____._x__x__x_xxx__xxx_x_ _context;
        private ListBox _targetList;
        private ComboBox _styleCombo;
        private ComboBox _layoutCombo;
        /// <summary>
        /// Kept as a field because UpdateTarget disables and re-enables it when the target changes.
        /// </summary>
        private CheckBox _exportCheck;
        /// <summary>
        /// Remembers the export check box state while the box is disabled for a preview-based
        /// target, so switching back can restore it.
        /// </summary>
        private Boolean _exportCheckState;
        /// <summary>
        /// Height in pixels of whichever pane is visible; the hidden pane is set to 0.
        /// </summary>
        private const int PaneHeight = 600;
        #endregion

        /// <summary>
        /// Kept as a field because OnZoomClicked places the popup relative to it.
        /// </summary>
        private _xxx_xxx_xx__xx__xxxx_xx _zoomButton;
        private CheckBox _separatorCheck;

        private __xx____x__x_x_xx___x_ _zoomLabel;

        /// <summary>
        /// Document of the main view. UpdateContentAsync rewrites its entries, and UpdateTarget,
        /// CreateAsync and the writers read from it.
        /// </summary>
        private Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxxxx____x_x_x___xx_xx_ MainDocument { get { return _mainView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_; } }

        private string _title = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("ÅáîúòÃ\u0085ñË¥¦º°\u0098\u008C\u0089\u0084\u0095eiz;HJ^]]", "JÚD\u0018(í9`I\u009FÄÂö4"), 0, false);
        /// <summary>
        /// Widgets shown only while the target is NewBrainVisualization; UpdateTarget sets their
        /// Visible flag.
        /// </summary>
        List<Widget> _styleWidgets = new List<Widget>();
        /// <summary>
        /// Widgets shown only while the target is NewBrainVisualizationFromTagOrKnowledge.
        /// </summary>
        List<Widget> _tagWidgets = new List<Widget>();

        /// <summary>
        /// BuildContent reads all three fields, so they must be assigned before it runs.
        /// </summary>
        public _x_xxxxxxxxx_xxx_x_xxxxx(WelreLio._xx__x_x_x_x__x___x__xxx.__x_x___x___x__xx_xx_x brain, IReadOnlyList<Guid> thoughtIds, Ixlerio.______xxxx_xx__xx_x____._x__x__x_xxx__xxx_x_ context)
        {
            _brain = brain;
            _thoughtIds = thoughtIds;
            _context = context;

            BuildContent();
        }

        /// <summary>
        /// The text is used as given, while the tooltip goes through GetText first; the button
        /// requests a 24 by 24 pixel size.
        /// </summary>
        static _xxx_xxx_xx__xx__xxxx_xx CreateButton (string text, string tooltip)
        {
            _xxx_xxx_xx__xx__xxxx_xx button = new _xxx_xxx_xx__xx__xxxx_xx (text, (string)null) {
                TooltipText = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(tooltip, 0, false),
                WidthRequest = 24,
                HeightRequest = 24
            };
            return button;
        }

        /// <summary>
        /// XORs each character with a mask that starts at a seed, grows by 7 per position and is
        /// taken modulo 255. The seed is the sum of the first four key characters, wrapped to 16
        /// bits by the char cast. With a seed of 300, character 0 is XORed with 45 and character 1
        /// with 52 (307 % 255). Because XOR with the same mask undoes itself, passing the result
        /// through again with the same key returns the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The modulo binds tighter than the XOR, so the mask is (seed + i * 7) % 255 and
                // lies in 0 to 254.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        #region Options Panel
        /// <summary>
        /// Built from a localized caption, the main view's current zoom value and a suffix.
        /// BuildContent and the zoom popup callback assign it to the label after each change.
        /// </summary>
        String ZoomText { get { return WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "\u0006 1;1\u0002B0\u0008äéûóÙËÈÇÔ¥©ºû\u0088\u0086\u0092\u0085«i}k" , "Ò)Lù<\u0092S_õ®" ), 0, false) + Decode ( "\u008B\u0098" , "!%\r^(;d#" ) + _mainView.__x__xx_xxxxxx__xx___x_._xx_xxxxxx________x_xxx_.ToString() + Decode ( "|" , "ÁËK\u0080·Ò\u0017¾!µM" ); } }

        /// <summary>
        /// Looks up a style from the saved style name and layout flag, then hands one of its
        /// properties to the main view in all four parameter positions.
        /// </summary>
        void ApplyStyle()
        {
            var style = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._x__x_xx__xx_x__x_xx_._x_xxx_x____x__x_x____xx ( __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxx_xxx_xxxx_____xx , __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____xx__xx_x_xxxxxxxx_x_ );
            _mainView.__x__xx_xxxxxx__xx___x_.___x_____xx_xxxxx_x__xxx ( style.___x_xx__xxxxx_x_x_x_xx_ , style.___x_xx__xxxxx_x_x_x_xx_ , style.___x_xx__xxxxx_x_x_x_xx_ , style.___x_xx__xxxxx_x_x_x_xx_ );
        }

        /// <summary>
        /// Called by the style combo, the layout combo and the zoom callback, so each of them
        /// re-applies the style after it updates its setting.
        /// </summary>
        void RefreshStyle()
        {
            ApplyStyle();
        }
        #endregion

        /// <summary>
        /// Builds the options column on the left and the views column on the right. The target
        /// list's SelectedItem, each check box's State and each combo's selection are set before
        /// their handlers are attached. As a result, these first assignments run neither
        /// UpdateTarget nor UpdateContentAsync before the views exist. UpdateTarget runs at the end
        /// because it needs both views, their frames and the export check box.
        /// </summary>
        void BuildContent()
        {
            Title = _title;

            HBox rootBox = new HBox();
            Content = rootBox;

            VBox optionsBox = new VBox();
            rootBox.PackStart(optionsBox);

            VBox viewsBox = new VBox() { Spacing = 0 };
            rootBox.PackStart(viewsBox);


            // Options

            if (_thoughtIds.Count > 1)
            {
                // Added only for a multi-thought export; the bottom margin separates it from the
                // options header.
                __xx____x__x_x_xx___x_ countLabel = new __xx____x__x_x_xx___x_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "\u007F+(<89K/\u0001\u001FàüêÒòÇÞßÜ®³à\u009C²\u0090\u009E\u0083\u008DcsgzrP" , "" ), 0, false)) { MarginBottom = 20 };
                optionsBox.PackStart(countLabel);
            }

            var optionsLabel = new __xx____x__x_x_xx___x_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "uQ^*\"3u!\u001B\u0015\u0016\nàÈüùÔÅÊØÉê\u0084¢\u00AD\u0089\u0088\u0080\u0086" , "Ò\u008C¹\u0018" ), 0, false));
            optionsLabel.Font = optionsLabel.Font.WithWeight (FontWeight.Bold);
            optionsBox.PackStart (optionsLabel);

            CheckBox nameCheck = new __xx_x_x__x__x_x___xxx_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "" ), 0, false));
            optionsBox.PackStart (nameCheck);
            // Each check box below follows the same pattern: its state comes from the saved
            // setting, and toggling it stores the new value. Most handlers then regenerate the
            // document.
            nameCheck.State = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____xx___x___x_xx_xxx ? CheckBoxState.On : CheckBoxState.Off;
            nameCheck.Toggled += delegate
            {
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____xx___x___x_xx_xxx = nameCheck.State == CheckBoxState.On;
                UpdateContentAsync();
            };

            var labelCheck = new __xx_x_x__x__x_x___xxx_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "ôÞß©£´ô¢\u009A\u008A\u0097\u0089`H|yTEJXIj\u001F:6\u0015\0\u0006\u00010âèôôì" , "" ), 0, false));
            optionsBox.PackStart (labelCheck);
            labelCheck.State = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx__xx_xxxxxx___x_x___ ? CheckBoxState.On : CheckBoxState.Off;
            labelCheck.Toggled += delegate
            {
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx__xx_xxxxxx___x_x___ = labelCheck.State == CheckBoxState.On;
                UpdateContentAsync();
            };

            _exportCheck = new __xx_x_x__x__x_x___xxx_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "\u0089SëD\u001C" ), 0, false));
            optionsBox.PackStart (_exportCheck);
            _exportCheck.State = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_x_x___xxx____x__x ? CheckBoxState.On : CheckBoxState.Off;
            _exportCheck.Toggled += delegate
            {
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_x_x___xxx____x__x = _exportCheck.State == CheckBoxState.On;
                UpdateContentAsync();
            };

            if (_thoughtIds.Count > 1)
            {
                _separatorCheck = new __xx_x_x__x__x_x___xxx_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "x*+=78H.\u0006\u001EãýõÓñÆÙÞß¯¼á\u009E²\u0096\u0082\u0088\u0096o|nzOQGWJ" , "BsÝ¨\u0011U\u0011ìqìQ\"g\u0081" ), 0, false));
                optionsBox.PackStart (_separatorCheck);
                _separatorCheck.State = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xxx_x__xxxx____xx____xx ? CheckBoxState.On : CheckBoxState.Off;
                _separatorCheck.Toggled += delegate
                {
                    __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xxx_x__xxxx____xx____xx = _separatorCheck.State == CheckBoxState.On;
                    UpdateContentAsync();
                };
            }

            var linksCheck = new __xx_x_x__x__x_x___xxx_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "-\u0019\u0016\u0012êë½ÙÓÍÎÂØ\u0080¤±¬\u008D\u0082\u0080\u0081ÒQxwNEEz]S6-9,\n4!\u0007" , "" ), 0, false));
            optionsBox.PackStart (linksCheck);
            linksCheck.State = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____x_____x_xx_x_xx__x ? CheckBoxState.On : CheckBoxState.Off;
            // Stores the setting without regenerating; CreateAsync reads it at save time to decide
            // whether to rewrite links.
            linksCheck.Toggled += delegate
            {
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____x_____x_xx_x_xx__x = linksCheck.State == CheckBoxState.On;
            };

            var themeCheck = new __xx_x_x__x__x_x___xxx_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "ÚÌÍßÕ¦æ\u008C¤¸\u0085\u009F\u0097½nkz{xJ_\u001Cn(.:0\u000C\u0002\r\u0014" , "ùÆ'¶-Çr" ), 0, false));
            optionsBox.PackStart (themeCheck);
            themeCheck.State = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___xx__x_xx___xx_x___ ? CheckBoxState.On : CheckBoxState.Off;
            // Changes only appearance. Both views get the new theme flag and each box takes its
            // background colour from its view again, so the document is not regenerated.
            themeCheck.Toggled += delegate
            {
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___xx__x_xx___xx_x___ = themeCheck.State == CheckBoxState.On;
                _mainView.__x__xx_xxxxxx__xx___x_.__x___xxxxxx____x__xx___ (_context, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___xx__x_xx___xx_x___);
                _previewView.__x__xx_xxxxxx__xx___x_.__x___xxxxxx____x__xx___ (_context, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___xx__x_xx___xx_x___);

                _mainBox.BackgroundColor = _x__xxx_xx____xx__x__x._x_x__xxx__x_x_x____ ( _mainView.__x__xx_xxxxxx__xx___x_.___x_xxx_xx_x_xxx___xxxx.___xxx_xx__x_xxx_xxxx__ );
                _previewBox.BackgroundColor = _x__xxx_xx____xx__x__x._x_x__xxx__x_x_x____ ( _previewView.__x__xx_xxxxxx__xx___x_.___x_xxx_xx_x_xxx___xxxx.___xxx_xx__x_xxx_xxxx__ );
            };

            if (_thoughtIds.Count > 1)
            {
                // When this setting is on, UpdateContentAsync writes all thoughts into a single
                // entry instead of one entry per thought.
                var combineCheck = new __xx_x_x__x__x_x___xxx_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "Ëê_\u0098" ), 0, false));
                optionsBox.PackStart (combineCheck);
                combineCheck.State = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_xxx_xx__xxx_x__xx___ ? CheckBoxState.On : CheckBoxState.Off;
                combineCheck.Toggled += delegate
                {
                    __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_xxx_xx__xxx_x__xx___ = combineCheck.State == CheckBoxState.On;
                    UpdateContentAsync();
                };
            }

            var formatLabel = new __xx____x__x_x_xx___x_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "\u009DÉ¼\u0098_" ), 0, false)) { MarginTop = 20 };
            formatLabel.Font = formatLabel.Font.WithWeight(FontWeight.Bold);
            optionsBox.PackStart(formatLabel);

            _targetList = new _________xx_x_x_x__xx_x();

            _targetList.WidthRequest = 200;
            _targetList.HeightRequest = 80;
            // When that flag is false, the list requests 108 pixels of height instead of 80.
            if (!WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx) _targetList.HeightRequest = 108;

            // Items are keyed by the target enum value, so OnTargetChanged, SelectedTarget and
            // OnSave can cast SelectedItem back to it.
            _targetList.Items.Add(Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualization,
                WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "\u0091µ\u0082\u0086\u009E\u009F.D|p}WOuW\\3 15\u0016G 38" , "\u0016 NQr\u00072" ), 0, false));
            _targetList.Items.Add(Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromDirectory,
                WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "ÉýúÎÆ×\u0099ý·©²®\u0084¬\u0080\u0095\u0088hi}n\u000F`{{q" , "ÙÌ#Ãõ'ãþSÃCÀç\u008D" ), 0, false));
            _targetList.Items.Add(Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromTagOrKnowledge,
                WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "ÆàñûñÂ\u0082ðÈ¤©»³\u0099\u008B\u0088\u0087\u0094df{8PEYY]/0 " , "f-½1Hd±" ), 0, false));
            _targetList.Items.Add(Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromFile,
                WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "ù;ò\u001Dj9Äú" ), 0, false));

            // Restores the last used target from the settings.
            _targetList.SelectedItem = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xx_xx_x_x_x_x___x_;

            _targetList.SelectionChanged += OnTargetChanged;

            optionsBox.PackStart(_targetList);


            // Style

            var styleHeader = new __xx____x__x_x_xx___x_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "\n<=\u000F\u0005\u0016V<ôèõïÇíßÔË¨©½®Ï¸«°²uxzuO[" , "ÅðGPûâ\n;¬ãÌ" ), 0, false)) { MarginTop = 30 };
            styleHeader.Font = styleHeader.Font.WithWeight(FontWeight.Bold);
            optionsBox.PackStart(styleHeader);

            var styleRow = new HBox();
            var styleLabel = new __xx____x__x_x_xx___x_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "Hz{MGH\u0018m6.4<\u0012\u0002\0\u0016\u0019ð¤ÁùøÃþÝÁ§" , "" ), 0, false) + Decode ( "i" , "" ));
            styleRow.PackStart(styleLabel);

            _styleCombo = new ______xx_xx_x____x_x_xxx();
            // Adds one item per known style, by name. The handler stores SelectedText, so the
            // saved value is a style name that ApplyStyle looks up again.
            foreach (string styleName in Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._x__x_xx__xx_x__x_xx_.____x_xx__xxx____x_xxxx.Select(style => style._x_x_xxxx___xxxx_xx____x))
                _styleCombo.Items.Add(styleName);

            _styleCombo.SelectedItem = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxx_xxx_xxxx_____xx;

            _styleCombo.SelectionChanged += delegate
            {
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxx_xxx_xxxx_____xx = _styleCombo.SelectedText;
                RefreshStyle();
            };

            styleRow.PackStart(_styleCombo);

            optionsBox.PackStart(styleRow);


            var layoutRow = new HBox();

            var layoutLabel = new __xx____x__x_x_xx___x_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "V}Æ\tÙÎ\u0005" ), 0, false) + Decode ( "«" , "×rZì¡8®µ" ));
            layoutRow.PackStart(layoutLabel);

            _layoutCombo = new ______xx_xx_x____x_x_xxx();

            _layoutCombo.Items.Add(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "ãÇÔÐ¬\u00ADÿ\u0088\u00AD\u0083\u008B\u0091\u0089fdr}l\u0008}[I6;1>*" , "U:mª»" ), 0, false));

            _layoutCombo.Items.Add(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "\u001B\u000F\u000C\u0018\u0014å§ÀåûÃÉÁß¯«ª¥ó¨\u008A\u009C\u009Drknfx" , "\u0097^09ú¢" ), 0, false));

            // The saved layout flag chooses which of the two items starts selected.
            _layoutCombo.SelectedItem = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____xx__xx_x_xxxxxxxx_x_ ? WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "ÇãðôðÁ\u0083äÉ§¯µ¥»\u008B\u008F\u0096\u0089,EqyzVORJ$" , "Ëvå[%\u0091\u0018à" ), 0, false) : WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "\u0084´Ë§\u001CO¯l" ), 0, false);

            _layoutCombo.SelectionChanged += delegate
            {
                // The flag becomes true when the selected text equals the localized string
                // compared here, and false for any other choice.
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____xx__xx_x_xxxxxxxx_x_ = _layoutCombo.SelectedText == WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "ÇãðôðÁ\u0083äÉ§¯µ¥»\u008B\u008F\u0096\u0089,EqyzVORJ$" , ":Ï\u000EkEË\\\u009B" ), 0, false);
                RefreshStyle();
            };

            layoutRow.PackStart(_layoutCombo);

            optionsBox.PackStart(layoutRow);

            var zoomRow = new HBox();

            _zoomLabel = new __xx____x__x_x_xx___x_("");
            // The button changes nothing directly; it opens the zoom popup through OnZoomClicked.
            _zoomButton = CreateButton (Decode ( "GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÃüùøÃÞ\u009Aï\u00AD¦¼µ¿\u0097Â¥\u0093g~>Gr@Tg_9<\u001C?'\u0001E\u0002\u0017ç" , "" ), Decode ( "ºolxtE\u0007sE[$86\u001E\u000E\u000B\u001A\u001B\u0018êÿ¼ÍÅßÚæÕ¹¯" , "Ö\u0001£\u0083úQþB\u001Bö" ));
            _zoomButton._xx__x___xx____x_xx__x__ = true;

            _zoomButton._xxx_x_xxxxxxx__xxx_ += OnZoomClicked;

            zoomRow.PackStart(_zoomLabel);
            zoomRow.PackStart(_zoomButton);

            optionsBox.PackStart(zoomRow);

            // The style header and the style, layout and zoom rows form the group that
            // UpdateTarget shows only for NewBrainVisualization.
            _styleWidgets.Add(styleHeader);
            _styleWidgets.Add(styleRow);
            _styleWidgets.Add(layoutRow);
            _styleWidgets.Add(zoomRow);

            if (_thoughtIds.Count > 1)
            {
                // Also added to the style group, so it is hidden together with it for other
                // targets.
                CheckBox ruleCheck = new __xx_x_x__x__x_x___xxx_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "Â\u0001!Ã\u009B@" ), 0, false));
                optionsBox.PackStart(ruleCheck);
                _styleWidgets.Add(ruleCheck);
                ruleCheck.State = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx__x__x___x___xx_x_xx_ ? CheckBoxState.On: CheckBoxState.Off;
                ruleCheck.Toggled += delegate
                {
                    __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx__x__x___x___xx_x_xx_ = ruleCheck.State == CheckBoxState.On;
                    // With this setting on, UpdateContentAsync inserts the separator between
                    // thoughts whatever the separator setting says, so that check box is disabled
                    // while this one is checked. _separatorCheck exists here because both boxes
                    // are created under the same multi-thought condition.
                    _separatorCheck.Sensitive = !__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx__x__x___x___xx_x_xx_;
                    UpdateContentAsync();
                };
            }

            var includeCheck = new __xx_x_x__x__x_x___xxx_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "(èh{LÖ6Ð"), 0, false));
            optionsBox.PackStart(includeCheck);
            _styleWidgets.Add(includeCheck);
            includeCheck.State = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xxxx____x_x_x_x__ ? CheckBoxState.On: CheckBoxState.Off;
            // Stores the setting without regenerating; CreateVisualization passes it to the layout
            // when writing.
            includeCheck.Toggled += delegate
            {
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xxxx____x_x_x_x__ = includeCheck.State == CheckBoxState.On;
            };

            // Tags
            var tagsHeader = new __xx____x__x_x_xx___x_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("\0\"35\u000F\0@6\u000EæëåýÛÉÎÁÖ§§¤ù\u0093\u0084\u009E\u0098\u009Em~~XnQE\\T2", "ç#\u00018\u001D±"), 0, false)) { MarginTop = 30 };
            tagsHeader.Font = tagsHeader.Font.WithWeight(FontWeight.Bold);
            optionsBox.PackStart(tagsHeader);

            CheckBox tagCheck = new __xx_x_x__x__x_x___xxx_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "°J4LRº"), 0, false));
            optionsBox.PackStart(tagCheck);
            tagCheck.State = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xx_xxx_xxxx__x__xx__xx ? CheckBoxState.On : CheckBoxState.Off;
            // Calls UpdateTarget rather than UpdateContentAsync because this setting changes how
            // the tag preview is derived from the document.
            tagCheck.Toggled += delegate
            {
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xx_xxx_xxxx__x__xx__xx = tagCheck.State == CheckBoxState.On;
                UpdateTarget();
            };

            _tagWidgets.Add(tagsHeader);
            _tagWidgets.Add(tagCheck);

            // Creates the main view's widget and returns the view through the out parameter. The
            // assignments below set its document format, three flags and its starting zoom from
            // the saved value.
            _mainWidget = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xxxxx__xxxx__x_xx_x_xx (Ixlerio._xx_xxx__x_xxxxx__x__x__.Default, true, out _mainView);
            _mainView.__x__xx_xxxxxx__xx___x_.__x___xxxxxx____x__xx___ (_context, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___xx__x_xx___xx_x___);
            _mainView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._x_x_xxxxxx__x_x___xx_x = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._______x__x__xx_x_x_x___.Markdown;
            _mainView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._x_xx_x__x_____xxx__x_ = true;
            _mainView.__x__xx_xxxxxx__xx___x_._x__xx_x__xxx_x_x______x = true;
            _mainView.__x__xx_xxxxxx__xx___x_.__x__xxx__xxxx_xxx_ = false;
            _mainView.__x__xx_xxxxxx__xx___x_._xx_xxxxxx________x_xxx_ = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_x__xxxx__xx_xx___xx_;

            // Width shared by both panes: 612 plus the constant on each side, for example 652 when
            // the constant is 20.
            var paneWidth = 612 + 2 * Ixlerio.______xxxx_xx__xx_x____.__x____xx_x__xx_x_xx_xx_.__xx_____x__x____xxx__xx;
            _mainWidget.WidthRequest = paneWidth;
            _mainWidget.HeightRequest = PaneHeight;


            // Styles the main view once here; later changes go through RefreshStyle.
            ApplyStyle();


            _mainBox = new VBox { BackgroundColor = _x__xxx_xx____xx__x__x._x_x__xxx__x_x_x____ ( _mainView.__x__xx_xxxxxx__xx___x_.___x_xxx_xx_x_xxx___xxxx.___xxx_xx__x_xxx_xxxx__ ) };
            _mainBox.PackStart(_mainWidget);
            _mainFrame = new FrameBox (_mainBox) {
                BorderWidth = 1,
                BorderColor = __xx___x____x_x__xx_x_.__xx_x___xx_xxx_xx_x__xx };
            viewsBox.PackStart (_mainFrame, true, true);

            _zoomLabel.Text = ZoomText;

            // Set up like the main view, but with a different document format, one extra flag and
            // a fixed zoom of 80 that OnZoomClicked does not change.
            _previewWidget = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xxxxx__xxxx__x_xx_x_xx (Ixlerio._xx_xxx__x_xxxxx__x__x__.Default, true, out _previewView);
            _previewView.__x__xx_xxxxxx__xx___x_.__x___xxxxxx____x__xx___ (_context, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___xx__x_xx___xx_x___);
            _previewView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._x_x_xxxxxx__x_x___xx_x = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._______x__x__xx_x_x_x___.Quote;
            _previewView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._x_xx_x__x_____xxx__x_ = true;
            _previewView.__x__xx_xxxxxx__xx___x_._x__xx_x__xxx_x_x______x = true;
            _previewView.__x__xx_xxxxxx__xx___x_.__x__xxx__xxxx_xxx_ = false;
            _previewView.__x__xx_xxxxxx__xx___x_.___xx__xx___x__x_xxx_xx = true;
            _previewView.__x__xx_xxxxxx__xx___x_._xx_xxxxxx________x_xxx_ = 80;

            _previewWidget.WidthRequest = paneWidth;
            _previewWidget.HeightRequest = PaneHeight;

            _previewBox = new VBox { BackgroundColor = _x__xxx_xx____xx__x__x._x_x__xxx__x_x_x____ ( _previewView.__x__xx_xxxxxx__xx___x_.___x_xxx_xx_x_xxx___xxxx.___xxx_xx__x_xxx_xxxx__ ) };
            _previewBox.PackStart(_previewWidget);
            _previewFrame = new FrameBox (_previewBox) {
                BorderWidth = 1,
                BorderColor = __xx___x____x_x__xx_x_.__xx_x___xx_xxx_xx_x__xx };
            viewsBox.PackStart (_previewFrame, true, true);

            // The first button saves through OnSave; the second closes the dialog without saving.
            ____xxxx_____xx_xx__x__x (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "\u0004¹å}ùµ" ), 0, false), (Action)OnSave);
            _x__xx_xx_x__xxxxx__x (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "" ), 0, false), (Action)delegate { Close (); });

            // Sets the starting pane and option visibility for the restored target and fills the
            // document for the first time.
            UpdateTarget();

            Shown += OnShown;
        }


        /// <summary>
        /// Saves the chosen target so the next dialog starts with it, then refreshes panes and
        /// content.
        /// </summary>
        void OnTargetChanged(object sender, EventArgs e)
        {
            __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xx_xx_x_x_x_x___x_ = (Ixlerio._xxx___xx__x_xx_xx_x_x_)_targetList.SelectedItem;
            UpdateTarget();
        }

        /// <summary>
        /// Reads the target from the list on each access, not from the settings.
        /// </summary>
        Ixlerio._xxx___xx__x_xx_xx_x_x_ SelectedTarget {get{return (Ixlerio._xxx___xx__x_xx_xx_x_x_)_targetList.SelectedItem;}}

        /// <summary>
        /// Decides which pane and which option groups are visible for the selected target and fills
        /// the preview. It regenerates the main document first because both preview cases read
        /// their text from it.
        /// </summary>
        void UpdateTarget()
        {
            // Appending the export is not offered for targets written from the preview
            if (SelectedTarget == Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromTagOrKnowledge || SelectedTarget == Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromFile)
            {
                // The state is saved only while the box is still enabled, so moving between the
                // two preview targets does not overwrite the remembered state with Off. For
                // example, with export on, switching to the file target saves true, clears the box
                // and disables it. Switching on to the tag target changes nothing. Switching back
                // to the first target enables the box and checks it again.
                if (_exportCheck.Sensitive)
                {
                    _exportCheckState = _exportCheck.State == CheckBoxState.On;
                    _exportCheck.State = CheckBoxState.Off;
                    _exportCheck.Sensitive = false;
                }
            }
            else if (!_exportCheck.Sensitive)
            {
                _exportCheck.Sensitive = true;
                _exportCheck.State = _exportCheckState ? CheckBoxState.On : CheckBoxState.Off;
            }

            // Set visibility of style and tag options
            bool showStyleOptions = false, showTagOptions = false, showPreview = false;

            // Not awaited. The method runs synchronously up to its first await, which is reached
            // only when the export setting is on. Without export, the document is therefore
            // complete before the preview reads it below.
            UpdateContentAsync();

            // NewBrainVisualizationFromDirectory sets none of the flags, so it shows the main pane
            // with neither option group.
            switch (SelectedTarget)
            {
                case Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualization:
                    showStyleOptions = true;
                    break;
                case Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromTagOrKnowledge:
                    showTagOptions = true;
                    string previewText;
                    // With the tag setting on, the root entry is split into head and body and the
                    // two parts are joined for the preview; otherwise the root entry's text is
                    // used as it is.
                    if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xx_xxx_xxxx__x__xx__xx)
                    {
                        Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ head, body;
                        MainDocument.__xxx_x___x___x__x__xx_x(MainDocument._xx__x_xxxx_x_x_xxx__x_, false, out head, out body);
                        previewText = MainDocument.__x___x_x_x__x_xxx__xx(head.__xx____xx______x__x____, body.__xx____xx______x__x____, (Dictionary<string, string>)null);
                    }
                    else
                        previewText = MainDocument.__x___xxxxx_xx_x__xxx(MainDocument._xx__x_xxxx_x_x_xxx__x_);

                    SetPreviewText(previewText);
                    showPreview = true;
                    break;
                case Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromFile:
                {
                    // The root entry's text passes through two conversions before it reaches the
                    // preview; ExportText later writes this preview text to the file.
                    String text = MainDocument.__x___xxxxx_xx_x__xxx(MainDocument._xx__x_xxxx_x_x_xxx__x_);
                    text = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x.___xxx____xxxx__x__x_xx ( text );
                    text = Ixlerio._xxxx_x__xx____x__x__x__.___xx___xx_x_xxx_xx_____ ( text , true , false );
                    SetPreviewText(text);
                    showPreview = true;
                    break;
                }
            }
            // Only one pane is laid out at a time: the visible one gets PaneHeight and a border,
            // and the other gets zero height and no border.
            if (showPreview)
            {
                // Open pane
                _mainWidget.HeightRequest = 0;
                _previewWidget.HeightRequest = PaneHeight;
                _mainFrame.BorderWidth = 0;
                _previewFrame.BorderWidth = 1;
            }
            else
            {
                _mainWidget.HeightRequest = PaneHeight;
                _previewWidget.HeightRequest = 0;
                _mainFrame.BorderWidth = 1;
                _previewFrame.BorderWidth = 0;
            }
            _previewWidget.Visible = showPreview;
            _mainWidget.Visible = !showPreview;

            foreach ( Widget widget in _styleWidgets ) widget.Visible = showStyleOptions;
            foreach ( Widget widget in _tagWidgets ) widget.Visible = showTagOptions;
        }

        /// <summary>
        /// Replaces the text of the preview document's root entry; ExportFile and ExportText read
        /// it back from there.
        /// </summary>
        void SetPreviewText (String text)
        {
            _previewView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._xxxxx_x______x___x_xx__ (_previewView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._xx__x_xxxx_x_x_xxx__x_, text);
        }

        /// <summary>
        /// The popup works on an offset value. It opens at zoom * 0.01 - 0.5, and the callback maps
        /// back with (zoom + 0.5) * 100, truncated and capped at 140. Zoom 100 opens the popup at
        /// 0.5; a returned 0.7 gives 120, and 1.0 would give 150, which is capped to 140. No lower
        /// bound is applied.
        /// </summary>
        void OnZoomClicked(object sender, EventArgs e)
        {
            WindowFrame zoomPopup = new _xxx__x___x___x__x__x_x_ (_zoomButton, _mainView.__x__xx_xxxxxx__xx___x_._xx_xxxxxx________x_xxx_ * 0.01 - 0.5, delegate (double zoom)
            {
                int value = (int) ((zoom + 0.5) * 100);
                if (value > 140) value = 140;
                _mainView.__x__xx_xxxxxx__xx___x_._xx_xxxxxx________x_xxx_ = value;
                // Saved so that the next dialog's main view starts with this zoom.
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_x__xxxx__xx_xx___xx_ = value;

                _zoomLabel.Text = ZoomText;


                RefreshStyle();
            });

            // Places the popup just below the button by adding the button's height to its screen
            // location.
            Point location = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._x_xxx__x___x_x_x_xx_xxx (_zoomButton);
            location.Y += _zoomButton.ScreenBounds.Height;

            zoomPopup.Location = location;
            zoomPopup.Show();
        }


        /// <summary>
        /// Clears the main document and refills it from the thoughts in list order. In per-thought
        /// mode each thought gets its own entry: the first uses the root entry, each later one uses
        /// the entry the document returns for 0, and the builder is cleared for each thought.
        /// Otherwise all text builds up in one builder and goes into the root entry after the loop.
        /// </summary>
        async Task UpdateContentAsync()
        {
            MainDocument.____x_xxx___x___xx_x_x_();

            _mainView.__x__xx_xxxxxx__xx___x_._xx__xxx__xxx_____x_x_();
            // The rule setting chooses between the document's separator constant and a second
            // decoded string.
            String separator = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx__x__x___x___xx_x_xx_ ? Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x.__xx_x_x_____xx_xxx_x_x_ : Decode("", "");

            // Per-thought entries are written unless the combine setting is on, and only for
            // NewBrainVisualization or NewBrainVisualizationFromDirectory; the two preview targets
            // get a single entry.
            bool perThought = !__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_xxx_xx__xxx_x__xx___ &&
                           (SelectedTarget == Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualization || SelectedTarget == Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromDirectory);

            bool first = true;
            var builder = new StringBuilder ();
            var index = 0;
            // Created once for the whole loop and only when the export setting is on; the same
            // setting guards its use below.
            _xx_xx_x_xxxx____x_x__ exporter = null;

            if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_x_x___xxx____x__x)
            {
                exporter = new _xx_xx_x_xxxx____x_x__ (_brain, null, Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._______x__x__xx_x_x_x___.Markdown, Ixlerio._xx_xxx__x_xxxxx__x__x__.Default, false, false, false);
            }

            foreach (Guid thoughtId in _thoughtIds)
            {
                // Entry of the document written for this thought
                Guid entryId = Guid.Empty;
                if (perThought)
                {
                    if (index == 0)
                        entryId = MainDocument._xx__x_xxxx_x_x_xxx__x_;
                    else
                        entryId = MainDocument.__x_xxxxx___xx__xx___x_ (0);

                    // Clearing happens before the separator is added, so each per-thought entry
                    // after the first can still begin with a separator.
                    builder.Clear ();
                }
                // first is reset to true on each pass and cleared only when a name, label or notes
                // are added. The check here therefore tells whether the previous thought produced
                // any of these, and no separator is added before the first thought. A thought with
                // only exported text adds no separator before the next one.
                if (!first)
                {
                    if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xxx_x__xxxx____xx____xx || __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx__x__x___x___xx_x_xx_)
                    {
                        builder.Append (Decode("«", "") + separator + Decode("©\u00A0", ""));
                    }
                }

                first = true;

                if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____xx___x___x_xx_xxx)
                {
                    // Looks the thought up in the brain; a missing thought adds nothing.
                    var thought = ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx) _brain)._xxx__xxxx_xxxx_x_x_x__(thoughtId).Thought;
                    if (thought != null)
                    {
                        builder.Append (Decode(" *", "ú³ïdèW½õ") + Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x.____xxx_xx_xxx__x(thought._x__x________x___x__x___, false) + Decode("ò", "º\u001Cb¿"));
                        first = false;
                    }
                }

                if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx__xx_xxxxxx___x_x___)
                {
                    var thought = ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx) _brain)._xxx__xxxx_xxxx_x_x_x__(thoughtId).Thought;
                    // Needs both the thought and its label to be non-null.
                    if (thought != null && thought.Label != null)
                    {
                        builder.Append (Decode("»¼\u0085\u008D", "+|¹7\u001C.t") + Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x.____xxx_xx_xxx__x(thought.Label, false) + Decode("\u00A0", "K¶¬û&"));
                        first = false;
                    }
                }

                // Markdown notes
                String notes = ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx) _brain).__xx_xxxx_x__xx_xx__x(thoughtId, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.Markdown, out _, out _, true);
                // Rewrites a token built from two constants into a form that also embeds the
                // thought's path from the brain, with backslashes turned into forward slashes.
                notes = notes.Replace (Decode ( "Æ\u008A" , "" ) + WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__._xx__x__x___xxx__xxx_xx + Decode ( "¢" , "dQds\u008C\u008C4Ï*þq-Õ¨?" ) + WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__._xxx_x___x__x__xxxx_xx + Decode ( "q" , "" ), Decode ( "ô\u0098Ñ×©©éõÎ" , "Ñ\u0087\u0085Ê\u0006(·7çN2ì×" ) + _brain._x_x_xxxx_x__xxxx_xxx(thoughtId).Replace ('\\', '/') + Decode ( "À" , "" ) + WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__._xx__x__x___xxx__xxx_xx + Decode ( "\u008B" , "" ) + WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__._xxx_x___x__x__xxxx_xx + Decode ( "x" , "" ));

                // Notes that are empty or only whitespace are skipped and do not count as content
                // for the separator check.
                if (!String.IsNullOrWhiteSpace (notes))
                {
                    builder.Append (notes);
                    // Some space after
                    if (!notes.EndsWith (Decode ( "Ü" , "ÔÏFë_o\u007F\u0013" )))
                        builder.Append (Decode ( "¼" , "" ));
                    first = false;
                }
                // Export: append Thought
                if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x__x_x_x___xxx____x__x)
                {
                    // The exporter prepares the thought, the awaited call produces its output, and
                    // the resulting text is appended after that thought's notes.
                    exporter._xxxxx___xx_x__xxx__x_x (thoughtId, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.Markdown, false);
                    await exporter.___x_xxx___x_x__xxxxxxx._xx____xxx_____x__x____x (thoughtId, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.Markdown, false, false);
                    String exported = exporter.___x_xxx___x_x__xxxxxxx.__xxx____xx___xx_xx_xx_ ();
                    builder.Append (exported);
                }

                // In per-thought mode each thought's text is written to its entry right away.
                if (perThought)
                {
                    MainDocument._xxxxx_x______x___x_xx__(entryId, builder.ToString());
                }
                ++index;
            }

            // In combined mode the whole builder goes into the root entry once.
            if (!perThought)
                MainDocument._xxxxx_x______x___x_xx__(MainDocument._xx__x_xxxx_x_x_xxx__x_, builder.ToString());
        }

        void OnShown(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Picks the extension and filter name from the selected target and asks for a path. It
        /// then either refuses an existing file of another kind or starts CreateAsync; once the
        /// file dialog is accepted, the window closes in both cases.
        /// </summary>
        void OnSave()
        {
            string extension = null;
            string filterName = null;
            if (_targetList.SelectedItem is Ixlerio._xxx___xx__x_xx_xx_x_x_ target)
            {
                switch (target)
                {
                    case Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualization:
                        extension = Decode ( "²ÓÎ×" , "®!¸\u0014\u00A0*n\"ÑR" );
                        filterName = Decode ( "¿²»%JzvD" , "\u0019Ý\u0082vs{n" );
                        break;
                    case Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromDirectory:
                        extension = Decode ( "\u0086ÇÂÐ¨" , "¾/³\u0007\u0012E¸" );
                        filterName = Decode ( "ÞÉéç\u0092ÿ©««" , "rÇ\u001D?j" );
                        break;
                    case Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromTagOrKnowledge:
                        extension = Decode ( "Pèè" , "êá\u000E£\u0092=," );
                        filterName = Decode ( "\r&<>8\u000C\u001D\u001FX9ïáñ" , "\u00814Ü\u00AD\u0098ë" );
                        break;
                    case Ixlerio._xxx___xx__x_xx_xx_x_x_.NewBrainVisualizationFromFile:
                        extension = Decode ( "" , "k°age\u0018" );
                        filterName = Decode ( "" , "" );
                        break;
                }
            }

            var dialog = new SaveFileDialog (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "" ), 0, false));
            var initialName = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "" ), 0, false);
            // With exactly one thought, its name is proposed as the file name; otherwise a
            // localized default is used.
            if (_thoughtIds.Count == 1) initialName = ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx) _brain)._xxx__xxxx_xxxx_x_x_x__(_thoughtIds[0]).Thought._x__x________x___x__x___;
            dialog.InitialFileName = initialName + extension;
            // The filter pattern is a prefix followed by the extension, and it is made the active
            // filter.
            var filter = new FileDialogFilter (filterName, new [] { Decode ( "î" , "" ) + extension });
            dialog.Filters.Add(filter);
            dialog.ActiveFilter = filter;

            // Returns true when the user accepts; cancelling leaves the export window open.
            if (dialog.Run (_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_))
            {
                String path = dialog.FileName;
                // The comparison ignores case. A typed "notes" gets the extension appended, while
                // a name that already ends with it, in any case, is kept.
                if (!path.EndsWith (extension, StringComparison.InvariantCultureIgnoreCase))
                    path += extension;

                // An existing file of another kind is not overwritten
                if (File.Exists(path) && WelreLio._xxxxx_xx____x__xx_x_x_.___xx_xxxxxxxx___xxx_xx.__x__xxx_xx_xxxxxx__xx_x (path) != WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx.Brain)
                {
                    // The message text is formatted with the path.
                    __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "" , "\u000CÐ\u0097+V°\u000CÁCaò¼¦×" ), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "êßÙÊ\u00A0¢§\u008C\u0088\u008D\u0098Ø»l`vVNKDSY" , "" ), new[] { path }));
                }
                else
                {
                    String name = Path.GetFileNameWithoutExtension(path);
                    // CreateAsync is not awaited, so its work continues after Close below.
                    CreateAsync (_targetList.SelectedItem, path, name);
                }
                Close ();
            }
        }
    }
}
