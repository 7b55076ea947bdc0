/*
 * Builds the whole preferences window in one pass: it sizes the window, creates a tab view and
 * fills six pages (general, brain, appearance, account, extensions and assistant). Each control
 * goes into a class field through shared helpers (CreateComboBox, CreateCheckBox, AddComboSetting,
 * AddSliderSetting, AddWidget, AddHeading, AddNote), so the rest of the partial class can read and
 * write settings through those fields. A single `container` variable is repointed at each page or
 * column before that page's controls are added, so the order of statements decides where each
 * control ends up. Every visible string is passed through DecodeText, and most go on through
 * Localizer.GetText. The method ends by choosing the starting tab, setting `_isLayoutBuilt` and,
 * when a highlight is pending, scheduling a redraw.
 */
using System.Globalization;
using System.Linq;
using WelreLio.Core;
using WelreLio.Model;
using Xwt;

namespace WelreLio.Preferences
{
    public partial class PreferencesWindow : BaseWindow, ITabbedWindow
    {
        /// <summary>
        /// Both parameters are optional. With no arguments the General tab is selected and no
        /// section is prepared. Any `initialTab` value that matches none of the branches at the end
        /// also leaves the General tab selected.
        /// </summary>
        private void BuildLayout(PreferencesTab initialTab = PreferencesTab.General,
            string initialSection = null)
        {
            // The title goes through DecodeText and then Localizer.GetText with the same trailing
            // arguments (0, false) that most labels in this method use.
            Title = Localizer.GetText(DecodeText("", "Ú_ÒxëÂ\u001F;ç`"), 0, false);
            // The window size is fixed. With the 15-unit page margins set below, the usable width
            // is 600 - 2 × 15 = 570, which the column widths later in this method are sized to
            // fit.
            Width = 600;
            Height = 650;
            // Zero padding lets the tab view fill the window edge to edge, so the page margins
            // alone set the inset.
            Padding = 0;
            // The tab view must exist before any AddTab call. Its background is drawn by
            // PaintBackground, which is hooked up here before the view becomes the window content.
            _tabView = new PreferencesTabView();
            _tabView.BackgroundPainter = PaintBackground;
            Content = _tabView;
            // InitializeState runs before any control field in this method is assigned, so it sees
            // none of the widgets built below.
            InitializeState();
            // PrepareInitialSection is called only when a section name was given. It runs before
            // `_initialSection` is assigned on the next statement, so during that call the field
            // still holds its value from before this method ran.
            if (initialSection != null)
            {
                PrepareInitialSection();
            }

            _initialSection = initialSection;

            // Every page is a VBox with zero spacing and a 15-unit margin. The same shape is
            // repeated for the brain, appearance, account and assistant pages.
            var generalPage = new VBox
            {
                Spacing = 0,
                Margin = 15
            };
            // The tab returned by AddTab is kept in a local so the selection logic at the end of
            // the method can make it the current tab.
            var generalTab = _tabView.AddTab(
                Localizer.GetText(DecodeText("", "ÒI,\u0096M\\is"), 0, false),
                generalPage);
            // `container` is the target for the helpers that follow. It is reassigned when this
            // method moves on to another page or column, so code inserted here lands on the
            // General page.
            VBox container = generalPage;
            // The third AddHeading argument is true only for the first heading on a page or
            // column. Every other heading passes false.
            AddHeading(container,
                DecodeText(")\u001D\u001Aîæ÷¹Î×ÉÕß³\u00AD¡µ¸\u0097Å¥\u0090ol`a", "¾\u0098±d¹ºy"),
                true);
            // Two side-by-side columns. Their requested widths, 336 + 233.33, add up to about
            // 569.33, just under the 570 units left inside the page margins.
            var generalColumns = new HBox { Spacing = 0 };
            container.PackStart(generalColumns);
            var generalLeft = new VBox
            {
                Spacing = 0,
                WidthRequest = 336
            };
            var generalRight = new VBox
            {
                Spacing = 0,
                WidthRequest = 233.33333333333334
            };
            // Both columns are packed with expand set to true, so any spare width is shared
            // between them.
            generalColumns.PackStart(generalLeft, true);
            generalColumns.PackStart(generalRight, true);
            // The first item is added only for a professional licence. A professional session gets
            // three items and any other gets two, so each item's index shifts by one, and code
            // that reads or sets the selected index must allow for this.
            _startupCombo = CreateComboBox();
            if (_session.License.IsProfessional())
                _startupCombo.Items.Add(Localizer.GetText(
                    DecodeText("ÆàñûñÂ\u0082ãÈ¤®ª¤¸\u008A\u0088\u0097\u008A/Izbr", "b\t&ð\u0094ËÝÏ«ºBÃ\u008E"), 0, false));
            _startupCombo.Items.Add(Localizer.GetText(
                DecodeText("", "¤äÊ©¹q©\u0015ô-Æ³y£"), 0, false));
            _startupCombo.Items.Add(Localizer.GetText(
                DecodeText("vP!+!2r3\u0018\u0014\u001E\u001AôèúøÇÚ\u009Eóß·§", "!àeÊî\u0012Bttï8"), 0, false));
            // AddComboSetting places the combo in the left column, tags it with its tab and wires
            // OnGeneralSettingChanged. Every call in this method passes 20 as the last argument.
            AddComboSetting(generalLeft, _startupCombo, PreferencesTab.General,
                DecodeText("·\u009A\u0095\u0085·hyqiDHSR", "º\u008Dô¥À\u0011"),
                DecodeText("\u009D¸²³\u0080", "¹\u000B§]),÷\u0084Ä!"),
                OnGeneralSettingChanged, 20);
            // Every CreateCheckBox call in this method takes a tab, two strings and a trailing 0.
            _generalCheck1 = CreateCheckBox(PreferencesTab.General,
                DecodeText("", "?\u0098£ÚøS"), DecodeText("", "%/Ô¥\u0086wÛ9I"), 0);
            // A bottom margin of 5 separates this checkbox from the next one in the right column.
            _generalCheck1.MarginBottom = 5;
            // Here the third AddWidget argument is the macOS platform test, whereas most calls
            // pass true. How this checkbox is added therefore depends on running on macOS.
            AddWidget(generalRight, _generalCheck1, Platform.IsMac);
            _generalCheck2 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("t6!5%", "}È]\u0097 Q\u0096|ÎBX"),
                DecodeText("\u00AD\u0085\u0097\u009F@{q~pkM^_\u0008&\u001B7?", ""), 0);
            // This checkbox is added below the first one in the right column, with the same helper
            // but passing true.
            AddWidget(generalRight, _generalCheck2, true);
            AddHeading(container,
                DecodeText("aERV./a\u0006/\u0001\r\u0017\u000Båéíðï\u008DúÝÝÇ", "Úq\u009A>\u00A0Ï¼8.ñ´"),
                false);
            // This four-item combo goes into `container`, not into either column, so it spans the
            // full page width below the two-column block.
            _generalCombo2 = CreateComboBox();
            _generalCombo2.Items.Add(Localizer.GetText(
                DecodeText("", "\u0087v7\u001FX"), 0, false));
            _generalCombo2.Items.Add(Localizer.GetText(
                DecodeText("VpAKAR\u0012\u001384>:\u0014\u0008\u001A\u0018çú¾ØëÑÀÚÔ¤", ""), 0, false));
            _generalCombo2.Items.Add(Localizer.GetText(
                DecodeText("\u000C&71\u000B\u000C\\)òâèðîÆÄÒÝÌè\u0080½µ\u0086¤\u0091\u0087", "\u0015Y5¤màÉ³=¦\u000B\u000Bê\u0095"), 0, false));
            _generalCombo2.Items.Add(Localizer.GetText(
                DecodeText("", "û¨\u001Dì"), 0, false));
            AddComboSetting(container, _generalCombo2, PreferencesTab.General,
                DecodeText("", "\u0088æ¥A_Zà"),
                DecodeText("=åáïàð×æÐÁÐ³¹", "\u0082\u0010çþþª\u0084´i¬¯\u000CeC."),
                OnGeneralSettingChanged, 20);
            // A 0–10 slider. No StepIncrement is set, so the step is whatever SettingSlider uses
            // by default.
            _generalSlider1 = new SettingSlider
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            // This AddSliderSetting call passes no label widget, unlike the interval and percent
            // sliders below.
            AddSliderSetting(container, _generalSlider1, PreferencesTab.General,
                DecodeText("@{{]", "¡Øó¡ÐÊJR¯\u0088ªé\u0096þ"),
                DecodeText("", "Æ\u00AD\u0099¸ð\u0098è"));
            // A 0–20000 range with a step of 500 gives 41 positions (0, 500, 1000, … 20000).
            _intervalSlider = new SettingSlider
            {
                MinimumValue = 0,
                MaximumValue = 20000,
                StepIncrement = 500,
                MarginTop = 8
            };
            // The label is refreshed on every value change. The handler is attached before
            // `_intervalLabel` is created, but nothing between here and its creation changes the
            // slider value, so the handler does not run in that gap.
            _intervalSlider.ValueChanged += (sender, args) =>
            {
                UpdateIntervalLabel();
            };
            _intervalLabel = new SettingLabel
            {
                WidthRequest = 140
            };
            // An explicit first call, made after `_intervalLabel` exists, gives the label text
            // before the user ever moves the slider.
            UpdateIntervalLabel();
            AddSliderSetting(container, _intervalSlider, PreferencesTab.General,
                DecodeText("{^\\8", "\u001EA\u00956sï"),
                DecodeText("", "O!\u0087ád\u0092Dq"),
                _intervalLabel);
            AddHeading(container, DecodeText("", ""), false);
            // A 0–100 range with a step of 1 gives 101 positions.
            _percentSlider = new SettingSlider
            {
                MinimumValue = 0,
                MaximumValue = 100,
                StepIncrement = 1,
                MarginTop = 8
            };
            // As with the interval slider, every value change refreshes the label through
            // UpdatePercentLabel.
            _percentSlider.ValueChanged += (sender, args) =>
            {
                UpdatePercentLabel();
            };
            _percentLabel = new SettingLabel
            {
                WidthRequest = 140
            };
            // The starting label text is put together once, here, from four parts: a localized
            // prefix, a DecodeText piece, the used storage size formatted by FormatSize from
            // `_session.Storage.UsedBytes`, and a closing DecodeText piece. UpdatePercentLabel is
            // not called at build time, so this text stays until the slider first moves.
            _percentLabel.Text = Localizer.GetText(
                                     DecodeText("?ëèüøù\u008BüÁß§\u00AD½³³\u0087\u008E\u0081×U``czL_qV,2#;\u000B\n\u000E\u0005\u0010", "ÎËygª\u0093ön\u001A£"), 0, false) +
                                 DecodeText("¢¿", "ºÉã0#\u0084") +
                                 FormatSize(_session.Storage.UsedBytes) +
                                 DecodeText("î", "ÄY\u0007¦\u009E{ä_²");
            AddSliderSetting(container, _percentSlider, PreferencesTab.General,
                DecodeText("ïÛÕ®«¥±°\u0088", "\u0092$\u0099^ñA¼î«Y\u007FP1olZHâ"),
                DecodeText("", "*¢üÉ¤\u009Em}\u000B\u0007îw"),
                _percentLabel);
            _generalSlider4 = new SettingSlider
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            // AddSliderSetting returns the widget it added, which lets the bottom margin of 6 be
            // set on that widget directly.
            AddSliderSetting(container, _generalSlider4, PreferencesTab.General,
                DecodeText("®jfepvQ_", "\u008E¨õÍ"),
                DecodeText("", "[§n¿IU\u008Dz")).MarginBottom = 6;
            // The second GetText argument runs 1, 2, 3 in item order here, while most other calls
            // in this method pass 0.
            _generalCombo3 = CreateComboBox();
            _generalCombo3.Items.Add(Localizer.GetText(
                DecodeText("", "Ñqûs\u008C,á"), 1, false));
            _generalCombo3.Items.Add(Localizer.GetText(
                DecodeText("®\u0098\u0099lhi;LQOW]M##7>\u0011G$\u0016\u0019ÕþöéÄÆÛ×É\u00AD¤¼", ""), 2, false));
            _generalCombo3.Items.Add(Localizer.GetText(
                DecodeText("", "ßb=\u00935.E\u0087O+Â"), 3, false));
            AddComboSetting(container, _generalCombo3, PreferencesTab.General,
                DecodeText("j-#&=\t\u001C\u001C", ""), DecodeText("", ""),
                OnGeneralSettingChanged, 20);
            _generalCombo4 = CreateComboBox();
            _generalCombo4.Items.Add(Localizer.GetText(
                DecodeText("\u009F\u008B\u0088\u009C\u0098\u0099(]f~DLBRP&) t5\t\u0008?\u001EëåÂëÅÔËÛÈ¢¾¸·±", "D¯\u009CKàý)ü\u0005"), 1, false));
            _generalCombo4.Items.Add(Localizer.GetText(
                DecodeText("éÝÚ®¦·ù\u008E\u0097\u0089\u0095\u009Fpl~t{V\u0002g[&\u0001,934\u0019\u0017\nåéúôèÊÅß", ""), 2, false));
            _generalCombo4.Items.Add(Localizer.GetText(
                DecodeText("", ""), 3, false));
            AddComboSetting(container, _generalCombo4, PreferencesTab.General,
                DecodeText("\u0016!?\"9\r\u0018\0", ""),
                DecodeText("", "\n#inõyæoÞ\u008F¹\u0088¬ý¸7"),
                OnGeneralSettingChanged, 20);
            // A second pair of equal 280-unit columns, 560 in total, with a top margin of 5 to set
            // it apart from the full-width combos and sliders above.
            var generalLowerColumns = new HBox
            {
                Spacing = 0,
                MarginTop = 5
            };
            container.PackStart(generalLowerColumns);
            var generalLowerLeft = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            var generalLowerRight = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            // As with the upper columns, both are packed with expand set to true.
            generalLowerColumns.PackStart(generalLowerLeft, true);
            generalLowerColumns.PackStart(generalLowerRight, true);
            // Four checkboxes go into the left column and four into the right, in the order added.
            _generalCheck3 = CreateCheckBox(PreferencesTab.General,
                DecodeText("#\u0016êùôòÕÛ", "3g.®:\u0093\u008E¸î\u000B¡"), DecodeText("", ""), 0);
            AddWidget(generalLowerLeft, _generalCheck3, true);
            _generalCheck4 = CreateCheckBox(PreferencesTab.General,
                DecodeText("", "\u000CÕ\u0083aci:G"), DecodeText("<\u0016ôâýÜòÇÃÒÙË©¿§", ""), 0);
            AddWidget(generalLowerLeft, _generalCheck4, true);
            _generalCheck5 = CreateCheckBox(PreferencesTab.General,
                DecodeText("FqORI]H0", ""),
                DecodeText("\u007F1829\t\u0005\n\u0018\tÇäç÷ÔîÀÑÕ\u00A0«¥·\u00AD\u0095", "b»EÚÎ\u0003u\u008A"), 0);
            AddWidget(generalLowerLeft, _generalCheck5, true);
            _generalCheck6 = CreateCheckBox(PreferencesTab.General,
                DecodeText("j-#&=\t\u001C\u001C", "\u0098O¡´t¹\"O\"kmù¦"), DecodeText("", "¬ê¾íS7Bô"), 0);
            AddWidget(generalLowerLeft, _generalCheck6, true);
            _generalCheck7 = CreateCheckBox(PreferencesTab.General,
                DecodeText("ÿÚÖµ\u00A0¦¡¯", ">´à×\u008DaË}0{"), DecodeText("", ""), 0);
            AddWidget(generalLowerRight, _generalCheck7, true);
            _generalCheck8 = CreateCheckBox(PreferencesTab.General,
                DecodeText("Qd|oF@[E", "ºÎ¦Ômbä\u00861Ì"), DecodeText("¬\u0099\u0093qiknrMAET0\"$<", ""), 0);
            AddWidget(generalLowerRight, _generalCheck8, true);
            _generalCheck9 = CreateCheckBox(PreferencesTab.General,
                DecodeText("wB^MX.9'", "D\\y\tWÃ\u0019"), DecodeText("SkmhpBP\\P1>", ""), 0);
            AddWidget(generalLowerRight, _generalCheck9, true);
            _generalCheck10 = CreateCheckBox(PreferencesTab.General,
                DecodeText("@sM\\W_J6", "j ô\u0094E\u0012±"),
                DecodeText("é°¯\u0092´º\u0087\u009F\u00A0\u0082soEwMCCP^0\u001D5/*", "\u009A3p~ÐÌ\\\u0099\t\u0015¿6\n"), 0);
            // The last checkbox in the right column is added with the macOS test as its condition,
            // like `_generalCheck1`.
            AddWidget(generalLowerRight, _generalCheck10, Platform.IsMac);
            AddHeading(container, DecodeText("", ")Ó\u0008ã"), false);
            // This checkbox is added straight to the page under its own heading rather than to a
            // column.
            _generalCheck11 = CreateCheckBox(PreferencesTab.General,
                DecodeText("ÂüòÈÙ", "',\u000B0&ÎûÈ"), DecodeText("", "\u00A0\u008F!\u0092¶Ðè¾"), 0);
            AddWidget(container, _generalCheck11, true);
            AddHeading(container,
                DecodeText("\u00AD\u0099\u0096\u0092ij:KPLVRL \"0?\u0012F;\u001F\u0010áçû÷Å", "6ª¾JY"), false);
            _generalCheck12 = CreateCheckBox(PreferencesTab.General,
                DecodeText("", "G7&;\u0089§\u0084ßs}Ø\u0082¾T:M"), DecodeText("", "\u0001\u0097õµ*"), 0);
            AddWidget(container, _generalCheck12, true);
            _generalCheck13 = CreateCheckBox(PreferencesTab.General,
                DecodeText("ÊÌÁÖÖ¨¦ª", "Êd1>\u00A0\u008D¯"),
                DecodeText("¹\u0090\u0099oXfxRS]zR\u000E%?<>\u001F", ""), 0);
            AddWidget(container, _generalCheck13, true);

            // The brain page starts here. From this point `container` points at it, so the General
            // page receives no further widgets.
            var brainPage = new VBox
            {
                Spacing = 0,
                Margin = 15
            };
            var brainTab = _tabView.AddTab(
                Localizer.GetText(DecodeText("", "sÚ1^¨Hy\u00A0M¶oª5ª1Z"), 0, false),
                brainPage);
            container = brainPage;
            AddHeading(container, DecodeText("", "r\u0003'¶r\u001BÔ\u0002"), true);
            // The two option texts are kept in fields as well as added as items, so the exact same
            // strings are available elsewhere in the class.
            _brainCombo1 = CreateComboBox();
            _brainOption1Text = Localizer.GetText(
                DecodeText("nXYS)*z\u000B\u0010\u000C\u0016\u0012\u000CàâðÿÒ\u0086àØþ¨¢±²¡\u0084\u009A\u009C\u008Aa_zvU@FA", "loTù-kZ×\u000F"), 1, false);
            _brainOption2Text = Localizer.GetText(
                DecodeText("|V'!;<L9\u0002\u0012\u0018àþöôÂÍÜ\u0098òª\u0088¾°\u0083\u008C¯\u0096\u0088m}wMHH[RT7", "D\u000Ei|U\\¼%"), 2, false);
            _brainCombo1.Items.Add(_brainOption1Text);
            _brainCombo1.Items.Add(_brainOption2Text);
            AddComboSetting(container, _brainCombo1, PreferencesTab.Brain,
                DecodeText("¹\u009C\u0094vmyll", "ÉÞ3\u0012V\u0094.7dÚ¢éÏ\u0005"),
                DecodeText("", "\u000Eç¬ðòC>\u009Ay%"),
                OnBrainSettingChanged, 20);
            // The row's left margin of 20 indents it under the combo above. The checkbox's fixed
            // width of 200 keeps the button beside it at a steady position.
            var brainCheckRow = new HBox { MarginLeft = 20 };
            _brainCheck1 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("", "GÇ[_Ñz;¥"),
                DecodeText("PoR\\@[i,$'>\u0008\u0013-\u001A\u0012÷ïéìÒÃÃÁ", ":;{\"¿"), 0);
            _brainCheck1.WidthRequest = 200;
            brainCheckRow.PackStart(_brainCheck1);
            // The button is only created and packed here. No click handler is attached in this
            // method.
            _brainButton1 = new SettingButton(Localizer.GetText(
                DecodeText("ÇãðôðÁ\u0083äÉ§¯µ¥»\u008B\u008F\u0096\u0089,]\u007FpyIIpU,%.89\u0017", "ôNgØùk\u009F+"), 0, false));
            brainCheckRow.PackStart(_brainButton1);
            // The row is packed directly into `container`, which at this point is the brain page.
            container.PackStart(brainCheckRow);
            _brainCheck2 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("fQ/2)=(\u0010", "²Þ¢ý%8j\u0097»Î_"),
                DecodeText("rO5'\"7)\r\u0008\u0013\u0015ìþÍôìÊÞÐÔÖ¼¨", "%ÇZëI¶Ç"), 0);
            AddWidget(container, _brainCheck2, true);
            _brainCheck3 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("Toa`{K^B", ""),
                DecodeText("v]1%%;\u0015\r#\u0017\u000EðÈàüÁÓËÑè«¥¤¿·\u0092", "q\u0093õ<YH.Ê*\tyþ"), 0);
            AddWidget(container, _brainCheck3, true);
            _brainCheck4 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("AtL_VPK5", "\u0015Hºüâ"),
                DecodeText("¢\u0082\u0083\u0095oep|XTLBR6(\"$", "tù?9Q\u0006`\u0010"), 0);
            AddWidget(container, _brainCheck4, true);
            AddHeading(container, DecodeText("", "dø\u0088÷"), false);
            // As with `_brainCombo1`, the three item texts are kept in fields before they are
            // added.
            _brainCombo2 = CreateComboBox();
            _brainCombo2Text1 = Localizer.GetText(
                DecodeText("", "Ó°¥{Y"), 1, false);
            _brainCombo2Text2 = Localizer.GetText(
                DecodeText("k_\\($5w0\u0015\u000B\u0013\u0019ñïÿûúÕ\u0083ûÕ\u0086»±°\u009F\u008B\u0088·\u0088myV~r@_", "¿Ø(n"), 2, false);
            _brainCombo2Text3 = Localizer.GetText(
                DecodeText("", "\u009F\u0094«¯Ë«]\u0094?K\u00AD\u000Bd"), 3, false);
            _brainCombo2.Items.Add(_brainCombo2Text1);
            _brainCombo2.Items.Add(_brainCombo2Text2);
            _brainCombo2.Items.Add(_brainCombo2Text3);
            AddComboSetting(container, _brainCombo2, PreferencesTab.Brain,
                DecodeText("", "®2\u0083mÖ\u001D"),
                DecodeText("", "â¤\u0089¿î,pð&TrÐ»\u000C"),
                OnBrainSettingChanged, 20);
            _brainCheck5 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("·\u0094m~tvk", "{*I\u0006[é\u0010"),
                DecodeText("\u001E\"=\u0001\u0013\u000B6\u0013íþôöëéÃüÔ´¬¢", "|¶æ1ôX|ÁãK\u001A\u009F\u000E"), 0);
            AddWidget(container, _brainCheck5, true);
            _brainCheck6 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("µ\u0092kxvtU", ""),
                DecodeText("¨\u0084\u0083\u009FeequVmUC_,  \r\t\r\u00019\ráåû÷Ç", "îFëÈ\u0016P³Ü¤0\u001E2"), 0);
            AddWidget(container, _brainCheck6, true);
            _brainCheck7 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("qV.3+;(", "ª!c\u0003tábC\u0093\r"),
                DecodeText(":\u0018\u0018\tÄøçûÂÀÂÓÓ°\u009Cº¼\u008E©\u0081\u0081\u0099wBa\\MWZL", ""), 0);
            AddWidget(container, _brainCheck7, true);
            _brainCheck8 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("ò×Ñ²¨º¯", ";$sÞðRòíT"),
                DecodeText("@rN_nBI%(:4\u0005\t\u001A\u0006=ðÆøëë", "Ví^p\u0099Á¤ªj\u008E} q"), 0);
            AddWidget(container, _brainCheck8, true);
            _brainCheck9 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText(",\u0019\u0013ðîüí", ""),
                DecodeText("\u0016$<- \u001C\u001B\u0017\u001Eìæ÷÷ÔêÁÑÕ¥£²¹«\u008F\u0082\u009A¿b~tYqBy]V'\0>\u001B7\u0016\u0018", ""), 0);
            _brainCheck9.MarginLeft = 20;
            AddWidget(container, _brainCheck9, true);
            AddHeading(container, DecodeText("", "\u0080yfwÙ\n"), false);
            // Two item texts, both kept in fields.
            _brainCombo3 = CreateComboBox();
            _brainCombo3Text1 = Localizer.GetText(
                DecodeText("", ""), 0, false);
            _brainCombo3Text2 = Localizer.GetText(
                DecodeText("cGTP,-\u007F\u0008-\u0003\u000B\u0011\tççóòí\u008BãÃß¯", ""), 0, false);
            _brainCombo3.Items.Add(_brainCombo3Text1);
            _brainCombo3.Items.Add(_brainCombo3Text2);
            AddComboSetting(container, _brainCombo3, PreferencesTab.Brain,
                DecodeText("", "\u0081Í\u0080Â"),
                DecodeText("_y]IEPQ\0<;7>\u000C\u0006\u0017\u0017ô", "dL²¬Ó\u0001"),
                OnBrainSettingChanged, 20);
            _brainCheck10 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("", "Ô«.è"), DecodeText("", "â,§\u008E¬öTw\u0099"), 0);
            AddWidget(container, _brainCheck10, true);
            _brainCheck11 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("½ic`~L]`E[3%6-\u0012", "èÜ\u0014%W\u0007=;"), DecodeText("", "(âÇ\u0002"), 0);
            // Indented by 20 to sit under `_brainCheck10`.
            _brainCheck11.MarginLeft = 20;
            AddWidget(container, _brainCheck11, true);
            _brainCheck12 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("ª\u009F\u0099\u008Acc`KPLF^[2?", ""), DecodeText("", "ù\u0016ýÇ¢n\u001CÏã"), 0);
            AddWidget(container, _brainCheck12, true);
            _brainCheck13 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("3\u0018\u0010ñéýîñÚÊÀÔ¡¼¡", ""), DecodeText("", "É0YS¶I¸,\u0084X"), 0);
            AddWidget(container, _brainCheck13, true);
            _brainCheck14 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("", "7ÅQ\u0086Ø"),
                DecodeText("ZKOQ_&,4\u0015,\n\u001B\0\u001Fó", "¯)ádÛqH1V\u009C"), 0);
            AddWidget(container, _brainCheck14, true);
            _brainCheck15 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("", ""),
                DecodeText("©\u009E\u0098gmtrzdXG[\" \"33\u0010;\0\u001Cöîëâ", ""), 0);
            // This checkbox is added with the Linux test as its condition, while its neighbours
            // pass true.
            AddWidget(container, _brainCheck15, Platform.IsLinux);
            _brainCheck16 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("÷Ô¬½µ¹ªµ\u009E\u0096\u008Cklgd", "jQ¦R]`\u0008Ïq"),
                DecodeText("-öîäðÅÐáÛý·¾°»·", "\u009Emúv\u001Bq"), 0);
            AddWidget(container, _brainCheck16, true);
            AddHeading(container,
                DecodeText("²\u0094d`|}\u000Fx]S[!977\u0003\u0002\u001D[3÷âôê", "möe-£["), false);
            // The columns are packed straight into `brainPage`. That matches `container` here,
            // since both refer to the same VBox at this point.
            var brainColumns = new HBox { Spacing = 0 };
            brainPage.PackStart(brainColumns);
            // Two equal 280-unit columns, as in the lower General block.
            var brainLeft = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            var brainRight = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            brainColumns.PackStart(brainLeft, true);
            brainColumns.PackStart(brainRight, true);
            // Switching `container` to each column in turn sends the following controls into that
            // column.
            container = brainLeft;
            _brainCheck17 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("\u0085¥°º\u0094", ""), DecodeText("", "òãé\u0087ìLo¯O«ø\ns"), 0);
            AddWidget(container, _brainCheck17, true);
            _brainCheck18 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("iY\\^0", "2w\u0092élH-¿¶æUý"),
                DecodeText("kLLR/ *2\u000E\t\t\u000B;ïìÌùóÐÎÜÍ\u008F©\u008Aº©\u0081\u0086\u0094»lnm~", "$ÃaÜ~í\u0019¯n\u0093¨Z"), 0);
            AddWidget(container, _brainCheck18, true);
            container = brainRight;
            // The checkbox and help link are created only on macOS. On other platforms this method
            // never assigns `_brainCheck19` and `_brainHelpLink`, so any code that uses them has
            // to handle that case.
            if (Platform.IsMac)
            {
                var brainMacRow = new HBox();
                _brainCheck19 = CreateCheckBox(PreferencesTab.Brain,
                    DecodeText("\u000B?:<\u0012", ""),
                    DecodeText("k)873\u0007\u001A1\u00043êùàÿäÞÊØÉ·", "Î¶)\u0090"), 0);
                brainMacRow.PackStart(_brainCheck19);
                _brainHelpLink = new LinkLabel
                {
                    Text = Localizer.GetText(DecodeText("", "\u001C\u001D®t\u00A0!_û¥"), 1, false),
                    VerticalPlacement = WidgetPlacement.Center,
                    MarginLeft = 5,
                    Visible = true
                };
                // Clicking the link does not follow the LinkLabel's own address. The handler opens
                // the DecodeText result through WebLinks.Open, passing true.
                _brainHelpLink.NavigateToUrl += (sender, args) =>
                {
                    WebLinks.Open(
                        DecodeText("«¾¥¨åÉÂ\u0083\u008Ct$epzD_UR,g383J\u0008\u001C\u0019ò§ûùèÇÃ×Êí®\u00A0³³", ""),
                        true);
                };
                brainMacRow.PackStart(_brainHelpLink);
                AddWidget(container, brainMacRow, true);
            }

            // This checkbox is created on every platform. It goes into the right column below the
            // macOS-only row, or first in that column elsewhere.
            _brainCheck20 = CreateCheckBox(PreferencesTab.Brain,
                DecodeText("2ðã÷ë", "û\u0018\u001BNÙ½\u009C_Ú"), DecodeText("", "É}\u0085omayp\u0015Ö"), 0);
            AddWidget(container, _brainCheck20, true);

            // The appearance page follows the same VBox pattern as the other pages.
            var appearancePage = new VBox
            {
                Spacing = 0,
                Margin = 15
            };
            var appearanceTab = _tabView.AddTab(
                Localizer.GetText(
                    DecodeText("§\u0083\u0090\u0094o` EnFLTJZ(.1(L'\u001F\u0003\u001BöÉ÷óÕÇÝ", "Èª\u001ER?ÃbO3ks\u008Bm\u00A0"), 0, false),
                appearancePage);
            container = appearancePage;
            var appearanceColumns = new HBox { Spacing = 0 };
            appearancePage.PackStart(appearanceColumns);
            var appearanceLeft = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            var appearanceRight = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            // Unlike the General and brain columns, these are packed without the expand flag, so
            // they keep their requested 280-unit widths.
            appearanceColumns.PackStart(appearanceLeft);
            appearanceColumns.PackStart(appearanceRight);
            container = appearanceLeft;
            AddHeading(container,
                DecodeText("ÇãðôðÁ\u0083äÉ§¯µ¥»\u008B\u008F\u0096\u0089,Nuy{WM_", "`\u0014EÉÖ"), true);
            _appearanceCombo1 = CreateComboBox();
            // These items use the Xwt overload that pairs a value with display text. The selected
            // item therefore carries an Ixlerio.NodeShape value instead of a bare string.
            _appearanceCombo1.Items.Add(Ixlerio.NodeShape.Default,
                Localizer.GetText(DecodeText("", ""), 0, false));
            _appearanceCombo1.Items.Add(Ixlerio.NodeShape.Rounded,
                Localizer.GetText(
                    DecodeText("(\u001A\u001Bíçè¸ÍÖÎÔÜ²¢\u00A0¶¹\u0090Ä¼\u008DlsgVsO_\\V", ""), 0, false));
            AddComboSetting(container, _appearanceCombo1, PreferencesTab.Appearance,
                DecodeText("0\u001BëéáûÍ", ""), DecodeText("", "þU.×ñ´\u008B¼¢Ê?"),
                OnAppearanceSettingChanged, 20);
            _appearanceCombo2 = CreateComboBox();
            // These items are strings only: 1.2 to 2.0 in steps of 0.2, five entries, each
            // formatted with a DecodeText format string. The ToString overload used takes no
            // IFormatProvider, so the text follows the current culture.
            _appearanceCombo2.Items.Add(1.2.ToString(DecodeText("ùþç", "c\u00A0|IBÚ\"°")));
            _appearanceCombo2.Items.Add(1.4.ToString(DecodeText("þûì", "£H\"À¯ÜX\u007F<")));
            _appearanceCombo2.Items.Add(1.6.ToString(DecodeText("ÅÒ4", "")));
            _appearanceCombo2.Items.Add(1.8.ToString(DecodeText("åòÓ", "")));
            _appearanceCombo2.Items.Add(2.ToString(DecodeText("ðéþ", "\n¥ç)ÏØ8ö\u009B\u0010")));
            AddComboSetting(container, _appearanceCombo2, PreferencesTab.Appearance,
                DecodeText("OjxxVJ^", "\ný\u0016é_®"), DecodeText("", "\u0017n¬®{\u009B1L*¸"),
                OnAppearanceSettingChanged, 20);
            _appearanceCombo3 = CreateComboBox();
            // Each of the four LinkStyle values is stored as the item value, with localized text
            // shown for it.
            _appearanceCombo3.Items.Add(LinkStyle.Straight,
                Localizer.GetText(
                    DecodeText("dNOYS$d\u0001*:\0\u0008\u0006\u001Eìêõä°íÅ×ß", ""), 0, false));
            _appearanceCombo3.Items.Add(LinkStyle.Curved,
                Localizer.GetText(
                    DecodeText("Uq~JBS\u0015\u0012;51;\u0017\t\u001D\u0019äû¡×ÿËÝ×", "F\u000CgW^p¹µL"), 0, false));
            _appearanceCombo3.Items.Add(LinkStyle.Orthogonal,
                Localizer.GetText(
                    DecodeText("&\0\u0011\u001B\u0011â¢ÃèÄÎÊÄØª¨·ªÎ¥\u008B\u0099\u0093s", "A»\u0085ßôy\u007Fuð#J<ã[c\u00167\u0086"), 0, false));
            _appearanceCombo3.Items.Add(LinkStyle.Hidden,
                Localizer.GetText(
                    DecodeText("", "S[i¶¢«K\u0004|µ%¬æ\u0016w"), 0, false));
            AddComboSetting(container, _appearanceCombo3, PreferencesTab.Appearance,
                DecodeText("iPR&804", "ésC\u008D\"Dl·"), DecodeText("¨ldg~HSgVS-", "×¸(D·ÃÍg\u008B"),
                OnAppearanceSettingChanged, 20);
            _appearanceCombo4 = CreateComboBox();
            // The item values are floats (1, 1.3 and 1.6), so reading the selection yields the
            // number directly.
            _appearanceCombo4.Items.Add(1f,
                Localizer.GetText(DecodeText("", "®7r\u0008a$\u0094"), 0, false));
            _appearanceCombo4.Items.Add(1.3f,
                Localizer.GetText(DecodeText("", "ý\u009FWÑ0 ì\u008En"), 0, false));
            _appearanceCombo4.Items.Add(1.6f,
                Localizer.GetText(
                    DecodeText("k_\\($5w0\u0015\u000B\u0013\u0019ñïÿûúÕ\u0083øÚ°®µ", "CÐÙA\u001Fvkx)\u000E"), 0, false));
            AddComboSetting(container, _appearanceCombo4, PreferencesTab.Appearance,
                DecodeText("oJXX6*>", "K\u0005%²ãøÙ¾§ü\u001C4L"),
                DecodeText("×ôÏÍÇæÕ¹¯", "ã\u0092î-ê\\L\u008Fàµ`"),
                OnAppearanceSettingChanged, 20);
            _appearanceCombo5 = CreateComboBox();
            // The first item's value is the DefaultZoomPercent constant, followed by the literals
            // 100 and 120.
            _appearanceCombo5.Items.Add(DefaultZoomPercent,
                Localizer.GetText(
                    DecodeText("ÞÈÉÃÙÚê\u009B\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7aSZT_+'46+\u0015+\u001B\u0015öÚùíû", ""), 1, false));
            _appearanceCombo5.Items.Add(100,
                Localizer.GetText(
                    DecodeText("\u000B?<\u0008\u0004\u0015WÐõëóùÑÏßÛÚµã\u0095¯\u0096\u0088\u0093\u009F\u0093cc`hdF^Cm,66", ""), 2, false));
            _appearanceCombo5.Items.Add(120,
                Localizer.GetText(
                    DecodeText("¢\u0084\u0095\u0097lm?HmCKQI''32-K-\u0007\u000EàëçûøÊßÁÿ¯©º\u0086µ\u0099\u008F", ""), 3, false));
            AddComboSetting(container, _appearanceCombo5, PreferencesTab.Appearance,
                DecodeText("Cn||RFB", "x·\u0081RgÂBq\u000F"),
                DecodeText("\u0017)\u0010\n\u0011\u0011íâàáïåÅßÌì¯·±", ""),
                OnAppearanceSettingChanged, 20);
            // A row indented by 20 that holds a checkbox and, next to it, a help link.
            var appearanceCheckRow = new HBox { MarginLeft = 20 };
            _appearanceCheck1 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("IprFXPT", "\u0017ö×(Þ\u001B´"),
                DecodeText("®\u0081\u0088we|\\~RHrT0$1#\u0010\n\u0018\u0016\t", "MåÏê¶Æ^"), 0);
            appearanceCheckRow.PackStart(_appearanceCheck1);
            container.PackStart(appearanceCheckRow);
            _appearanceHelpLink = new LinkLabel
            {
                Text = Localizer.GetText(
                    DecodeText("ÿ«¨¼¸¹Ë¼\u0081\u009FdlbrpFI@\u0014\u0002=<\"2\t/\u0013\råÁáçñÂÞÿ×Ë£¾", "âî\u000BÞ$F\u0006"), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                MarginTop = 2
            };
            // As with the brain help link, the handler opens a DecodeText result through
            // WebLinks.Open instead of following the label's own address.
            _appearanceHelpLink.NavigateToUrl += (sender, args) =>
            {
                WebLinks.Open(
                    DecodeText("\u000E\u0019\0\u000B¸¦¿àéÒ\u0082ÇÒ¤ª½·´\u008AÅ\u0091\u0096l'ky~W\u0004VX4\"c!5\u000E\u000F\\\u001E\u0010ôàõï\u008FÀÞÑÑ", "íÉ§\u0007â\u0087"),
                    true);
            };
            // The link is packed into the row after the row has already been added to the column.
            // It still appears, because the row is the same object.
            appearanceCheckRow.PackStart(_appearanceHelpLink);
            // The text entry sits indented by 40 under the checkbox row. Its vertical margins are
            // 2 by default.
            _appearanceEntry = new SettingTextEntry
            {
                WidthRequest = 150,
                MarginLeft = 40,
                MarginRight = 40,
                MarginTop = 2,
                MarginBottom = 2
            };
            // On Linux the vertical margins grow to 5 above and 7 below, the same adjustment used
            // for the account entries further down.
            if (Platform.IsLinux)
            {
                _appearanceEntry.MarginTop = 5;
                _appearanceEntry.MarginBottom = 7;
            }

            container.PackStart(_appearanceEntry);
            // This label is packed directly under the entry and shares its 40-unit indent.
            _appearanceEntryLabel = new SettingLabel
            {
                MarginLeft = 40
            };
            container.PackStart(_appearanceEntryLabel);
            AddHeading(container, DecodeText("", ""), false);
            _appearanceCheck2 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", "Ñ½®yc\u0085P"), DecodeText("'\u0003\u001D\u0016ãýõÔë×ßÜÈ", "øó\u000Ek"), 0);
            AddWidget(container, _appearanceCheck2, true);
            _appearanceCheck3 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("4\u0012êçðìöÉÃ", "É\u0016\n\u008Bz\u00ADúºÐçÇ\u0012C"),
                DecodeText("5\u0012ìâøÙÔÚÜÙÏ", "«l0/'\u0010xv1"), 0);
            AddWidget(container, _appearanceCheck3, true);
            _appearanceCheck4 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("o[U.+%10\u0008", "ÍpÚ\u0015\u00135<Ý"),
                DecodeText("ÙñøÎÙØÒ¥¡¤\u009B·\u008B\u0089\u0080µlA\u007Fa{W", "x\u001EZ\u00A0þ[ë"), 0);
            AddWidget(container, _appearanceCheck4, true);
            AddHeading(container,
                DecodeText("±\u0095eg}~\u000Ew\\PZ&846<\u0003\u001EZ3çèôòìäÂ×ü®§»³¯", "$÷þÚ¼Ô\u0004L\t"), false);
            _appearanceCheck5 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", "ÚIaHä¡¹\u009CìK6ðS/"), DecodeText("", "°´\u0004[<\u0008^"), 0);
            AddWidget(container, _appearanceCheck5, true);
            _appearanceCheck6 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", ""), DecodeText("Fx~H^V\\\u000C&,00", "\u001Dì£a%û\u0084"), 0);
            // Indented by 20 to sit under `_appearanceCheck5`.
            _appearanceCheck6.MarginLeft = 20;
            AddWidget(container, _appearanceCheck6, true);
            _appearanceCheck7 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", "-ñwE@\u0018"), DecodeText("", ""), 0);
            AddWidget(container, _appearanceCheck7, true);
            _appearanceCheck8 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", "`,ºWw®w"), DecodeText("êÎÕÖ¨¢¼²\u0093", "Tí+;·D½"), 0);
            AddWidget(container, _appearanceCheck8, true);
            _appearanceCheck9 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("Ã÷øÄÂÜôÒ§\u008C¾·«\u0083\u009F", "øëUQ+*Ñú%\u0087"), DecodeText("", "ìXo\u001E"), 0);
            AddWidget(container, _appearanceCheck9, true);
            _appearanceCheck10 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", ""),
                DecodeText("\u0099±»\u0083½\u0086\u0092uke}]GN_W+';$\u001F\u000B\u0008&\u0014íááýøÀæ××´®¡»¯", "Ã*X\u008BÝªarÖ"), 0);
            AddWidget(container, _appearanceCheck10, true);
            AddHeading(container,
                DecodeText("gCPTP!c\u0004)\u0007\u000F\u0015\u0005\u001Bëïöé\u008FçßÂÔ«¥¡", "\u009C2\u001F5Î°á´îQÅ"), false);
            _appearanceCheck11 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", ""), DecodeText("", ""), 0);
            AddWidget(container, _appearanceCheck11, true);
            _appearanceCheck12 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("t2=980\u0016", "r\u00875\u000CVð\u000Cq\u0006Ö"),
                DecodeText("«\u0084\u008CoTctnW{DWK#>", "`\\äIR\u0086ä"), 0);
            AddWidget(container, _appearanceCheck12, true);
            _appearanceCheck13 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("ö°³§º²\u0090", ":¦«-@ÐºÇ\u000B"),
                DecodeText("\u0019*\u0012\u0002&\u001EìèýþðÂàÚÔª»", "ê\u0092Ûþ"), 0);
            AddWidget(container, _appearanceCheck13, true);
            _appearanceCheck14 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("ÀæéÍÄÜÊ", "\u001Fàà®\r ëÊ"),
                DecodeText("NTN^U#/+67", "Ø´ç§Åó\u0085É?b["), 0);
            AddWidget(container, _appearanceCheck14, true);
            _appearanceCheck15 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", "\u0087*|¦gó"),
                DecodeText("åÊÏÜÐ\u0082¤µ\u0088·\u0089\u0083\u0091µvgs}mtHWT%'9#7\n\u0002", "ùª§T|Ð\u0099"), 0);
            AddWidget(container, _appearanceCheck15, true);
            _appearanceCheck16 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("ÜêÕÁÀØÎ", "Da@\u00AD\u009Bw9Ëd9,J"),
                DecodeText("¥\u009D\u0089g{d[wKGfJ.&\n.)\u0016\n\u0011\rÃïçùø÷ÂÞÍØ®¹", "1\u009D\u001FþÆ¼"), 0);
            AddWidget(container, _appearanceCheck16, true);
            // From here on, controls go into the right appearance column.
            container = appearanceRight;
            AddHeading(container,
                DecodeText("¼ifbz{\rzC]Y#?15\u0001\u000C\u0003Y:ìÿãöÀÑ", ""), true);
            _appearanceCheck17 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("ÜöÕÝØÚ»", "íZ²\u009Dz³©[Èív>"),
                DecodeText("^|}EUB\\R&\u0004>*2\u0007\u00018\u0012ìâã", ""), 0);
            AddWidget(container, _appearanceCheck17, true);
            _appearanceCheck18 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("¸mxbuA^", "\u0002D\u0096 "),
                DecodeText("m##0>\u0010<\u001E\u0013\u001B÷ÿðõÓÍîÅô°ª¾°\u0083\u0094", "\u00ADê\u001A\u008CÎ"), 0);
            AddWidget(container, _appearanceCheck18, true);
            _appearanceCheck19 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("<\u0016õýøúÛ", ""),
                DecodeText("Ùù÷èëÌÆÐ¦¦§¹", "¢¯<ûuÎ¡\u0087\u000B"), 0);
            AddWidget(container, _appearanceCheck19, true);
            _appearanceCheck20 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("áÅÀÊ\u00AD©¶", "Ä7WR\u009B Ï?\r"),
                DecodeText("Dz~DeNDV $%77\u000F\u000B\u001B5íëòìöÐÈ", "Þ\u0087+ze>\u0089N´"), 0);
            // Indented by 20 to sit under `_appearanceCheck19`.
            _appearanceCheck20.MarginLeft = 20;
            AddWidget(container, _appearanceCheck20, true);
            AddHeading(container, DecodeText("", "**Ïu¡Àztt¯"), false);
            _appearanceCheck21 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", "Ç®Kå{G(\u001D\u008DÃ"), DecodeText("", "N\u0095â@Ì»ap%õ2~"), 0);
            AddWidget(container, _appearanceCheck21, true);
            _appearanceCheck22 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("JUHFr,=5%8\u0004\u000F\u0016", "ÈÝ(P\u009E\u0087iÝ"), DecodeText("", ""), 0);
            AddWidget(container, _appearanceCheck22, true);
            _appearanceCheck23 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", "\u0001Ä-Ñ)\u0086"),
                DecodeText("QoblpTHwN0:?%\u001F\u000B\u0008 \u0019óçãú¯", "6g6/$\u0005k9r"), 0);
            AddWidget(container, _appearanceCheck23, true);
            // CreateSettingLabel returns a label tied to OnRestartSettingChanged, and that label
            // serves as the caption for the combo that follows. Combos 6 and 7 are added with
            // AddWidget rather than AddComboSetting, so this method attaches no change handler to
            // the combos themselves.
            var firstOptionLabel = CreateSettingLabel(PreferencesTab.Appearance,
                DecodeText("Ed{We]N$:)7>\u0001", "Óu\u0082D¥[±\u0096\u000B¡"),
                DecodeText("ÉîüíÉÈÀÐØ\u0097¢¾\u00AD¸\u008E\u0099º\u009Anob", ""),
                OnRestartSettingChanged);
            firstOptionLabel.MarginBottom = 3;
            firstOptionLabel.MarginTop = 3;
            AddWidget(container, firstOptionLabel, true);
            _appearanceCombo6 = CreateComboBox();
            // The margin of 20 indents the combo under its caption label.
            _appearanceCombo6.MarginLeft = 20;
            _appearanceCombo6.Items.Add(Localizer.GetText(
                DecodeText("ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐKhzoKF^RZ\u0011$</\u0006\0\u001B8\u001Céîá", ""), 1, false));
            _appearanceCombo6.Items.Add(Localizer.GetText(
                DecodeText("AervNO\u0001fO!-7+\u0005\t\r\u0010\u000F\u00ADÇôöëÏÂÚÞ¦\u009D¸¸«\u0082\u0084\u0087´cdud", "õÊ,\u0018=,\\Ä"), 2, false));
            _appearanceCombo6.Items.Add(Localizer.GetText(
                DecodeText("", "Æ¦MØ$\u009AdûKÂ"), 3, false));
            AddWidget(container, _appearanceCombo6, true);
            // Built the same way as the first caption: a label with OnRestartSettingChanged, then
            // an indented combo.
            var secondOptionLabel = CreateSettingLabel(PreferencesTab.Appearance,
                DecodeText("", ""),
                DecodeText("òÔÖ¥¦½µ\u0085¥\u0099\u0099\u0095uDzUM]UD", "~TÆ\u0018ä;"),
                OnRestartSettingChanged);
            secondOptionLabel.MarginBottom = 3;
            secondOptionLabel.MarginTop = 3;
            AddWidget(container, secondOptionLabel, true);
            _appearanceCombo7 = CreateComboBox();
            _appearanceCombo7.MarginLeft = 20;
            _appearanceCombo7.Items.Add(Localizer.GetText(
                DecodeText("\u0008:;\r\u0007\u0008X-öîôüÒÂÀÖÙ°ä\u0092´¶\u0085\u0086\u009D\u0095dFxvtUdZu-=5$", "´¢g\u008DÂ\u0016o"), 1, false));
            _appearanceCombo7.Items.Add(Localizer.GetText(
                DecodeText("", ""), 2, false));
            AddWidget(container, _appearanceCombo7, true);
            AddHeading(container, DecodeText("", "â?w&\u0010\u0097ÄÔ"), false);
            _themeCombo = CreateComboBox();
            // One item per entry in ThemeCatalog.All, in catalog order, so an item's index matches
            // the theme's position in that sequence.
            foreach (var themeName in Ixlerio.Themes.ThemeCatalog.All.Select(theme => theme.Name))
            {
                _themeCombo.Items.Add(themeName);
            }

            // Both this combo and the next report changes through OnSelectionSettingChanged, not
            // the restart or appearance handlers.
            AddComboSetting(container, _themeCombo, PreferencesTab.Appearance,
                DecodeText("áÊÖ¨¹½µ\u0085", ""), DecodeText("¢\u0098fm\\\u007FgA", "E\u0011HTWj"),
                OnSelectionSettingChanged, 20);
            _appearanceCombo8 = CreateComboBox();
            _appearanceCombo8.Items.Add(Localizer.GetText(
                DecodeText("¶\u0090`d`q3tYW_%5+;?\u0006\u0019_(\u0010ôùæúËÝ", "Ï3@¯ÀIX"), 0, false));
            _appearanceCombo8.Items.Add(Localizer.GetText(
                DecodeText("¶\u0090`d`q3tYW_%5+;?\u0006\u0019_4\u001EèéçøÃÙÕ", "1Ã\u009E_"), 0, false));
            AddComboSetting(container, _appearanceCombo8, PreferencesTab.Appearance,
                DecodeText("", "O\u0082\u0007üÄ\u008B8ã_Å0¦²\u008B\nzjÛ"),
                DecodeText("7\u000F\u0012\u0019ÌøøýñÒÌÀÒ\u00AD§", "O\u008Eû\u008Dwe"),
                OnSelectionSettingChanged, 20);
            _appearanceCheck24 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", "ãêÚ¨Æ5÷"), DecodeText("", "¨©5a²AG1"), 0);
            AddWidget(container, _appearanceCheck24, true);
            _appearanceCheck25 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("u^ZT5!!1", "iEå\u0090Üé4\u0005"), DecodeText("±ndb`xFfPZZ*", "Ìî\u009F\u009DE-ï"), 0);
            AddWidget(container, _appearanceCheck25, true);
            _appearanceCheck26 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("FoMEFP. ", ""), DecodeText("", "1ã%:\u0014+¸¡0\u009C"), 0);
            AddWidget(container, _appearanceCheck26, true);
            _appearanceCheck27 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("çÌ¬¢§³\u008F\u008F", "\u0005Ue÷£\\\u0001§Ì4ÙÝÐ0"),
                DecodeText("\u0014\n\u0008\u001E\u000CäâÏáèÂÉÙÕÚ¨¹§", "<¡Ê´\r\u007F¤û\u0088"), 0);
            AddWidget(container, _appearanceCheck27, true);
            _appearanceCheck28 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("Ôùû÷ÔÎÀÒ", "éö\u00A0\u0003B®Ua"),
                DecodeText("}X\\P1\u000C:?-\u001B\0\u001F\u001Fë", "þÈ_\u0003ß"), 0);
            AddWidget(container, _appearanceCheck28, true);
            _appearanceCheck29 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("", "ßÛ*öòè\"ãý\u000ET"), DecodeText("ßåîÍÍÝò¤©«³¯", "u´¥À\u008Eñh|"), 0);
            AddWidget(container, _appearanceCheck29, true);
            AddHeading(container, DecodeText("", "}Ò¼N\u0081\u0002"), false);
            _appearanceCheck30 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("UqM[PV!5*", "'xY\u001DlÅ>"), DecodeText("¸\u0094\u0088lfmpIqf", "\"{àlþµ²"), 0);
            AddWidget(container, _appearanceCheck30, true);
            _appearanceCheck31 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("gG[I\"(/'8", ""),
                DecodeText("rHCC[\u0012%'2\u000E\u001D\u001B0\u0012öæóíÔÎÀÒ", " (hq\u0007aU®5^"), 0);
            AddWidget(container, _appearanceCheck31, true);
            _appearanceCheck32 = CreateCheckBox(PreferencesTab.Appearance,
                DecodeText("Óû÷ÕÎÜÛ³¬", ""), DecodeText("", "´ò®\u0088_B\rÎû<i"), 0);
            AddWidget(container, _appearanceCheck32, true);

            // The account page starts here. Several rows below are packed into `accountPage`
            // directly, which is the same VBox as `container` on this page.
            var accountPage = new VBox
            {
                Spacing = 0,
                Margin = 15
            };
            var accountTab = _tabView.AddTab(
                Localizer.GetText(DecodeText("", "îÀ\u0092\u0013^ï"), 0, false),
                accountPage);
            container = accountPage;
            AddHeading(container,
                DecodeText("¬\u0086\u0097\u0091jk=JSMISO!%1<\u0013I;\u0005\u0018âþôë", "@\u007FaÇRRR\u008F4»"), true);
            _accountCombo1 = CreateComboBox();
            _accountCombo1.Items.Add(Localizer.GetText(
                DecodeText("", ""), 0, false));
            _accountCombo1.Items.Add(Localizer.GetText(
                DecodeText("òÔ¥§½¾Î·\u009C\u0090\u009AaywwCB]\u001Bs-&(\u001E-\u0003\u0008!\u000Bæèäòí", "NÖ\u0095ûVí,\u001E"), 0, false));
            _accountCombo1.Items.Add(Localizer.GetText(
                DecodeText("", ""), 0, false));
            // Changes here go to OnRestartSettingChanged, as do the update-channel, language and
            // spelling combos that follow.
            AddComboSetting(container, _accountCombo1, PreferencesTab.Account,
                DecodeText("", ""), DecodeText("", "\u008EñÁ\u000F8¨"),
                OnRestartSettingChanged, 20);
            // Three channel names are always listed, taken from the enum's ToString, so the text
            // shown equals the enum member name.
            _updateChannelCombo = CreateComboBox();
            _updateChannelCombo.Items.Add(ServiceOptions.UpdateChannel.Stable.ToString());
            _updateChannelCombo.Items.Add(ServiceOptions.UpdateChannel.Beta.ToString());
            _updateChannelCombo.Items.Add(ServiceOptions.UpdateChannel.Preview.ToString());
            // The Internal channel is offered only when the session uses a server other than the
            // default one.
            if (_session.ServerId != SyncService.ServerEntry.DefaultId)
            {
                // Single throws InvalidOperationException unless exactly one entry in
                // `_session.Account.Servers` has the session's ServerId, so that list must hold
                // the current server exactly once.
                if (_session.Account.Servers
                    .Single(server => server.Id == _session.ServerId)
                    .AllowsInternalBuilds)
                {
                    // Appended last, so when it is present its index is 3, after Stable, Beta and
                    // Preview.
                    _updateChannelCombo.Items.Add(ServiceOptions.UpdateChannel.Internal.ToString());
                }
            }

            AddComboSetting(container, _updateChannelCombo, PreferencesTab.Account,
                DecodeText("1\u001B\u0016\u0018ôâý", "²V:!ç\u0093y"), DecodeText("×ùôöêÀïÛÛ¯¦ªº", ""),
                OnRestartSettingChanged, 20);
            // The heading, checkbox and note appear only on Linux. Elsewhere this method never
            // assigns `_accountCheck1`.
            if (Platform.IsLinux)
            {
                AddHeading(container, DecodeText("", "B%\u0006ÊK"), false);
                _accountCheck1 = CreateCheckBox(PreferencesTab.Account,
                    DecodeText("", "Ò}À\u00A0\u0011¦ë»ko"), DecodeText("", "¥L/¬e\u0001 â"), 0);
                AddWidget(container, _accountCheck1, true);
                AddNote(container, DecodeText("", "äM\u0097PÅÉ"));
            }

            AddHeading(container,
                DecodeText("ÒôÅÇÝÞî\u0097¼°º\u0086\u0098\u0094\u0096cb};PLIPTV<, 2\r\u0007", ""), false);
            _languageCombo = CreateComboBox();
            // Items follow the order of Localizer.Languages, so an index maps back to the same
            // position in that sequence.
            foreach (var language in Localizer.Languages)
            {
                // The default language shows localized text whose key is a DecodeText prefix with
                // the language name appended. Every other language shows its CultureInfo English
                // name: for example "fr" becomes "French". The CultureInfo constructor throws
                // CultureNotFoundException for a name it doesn't recognise.
                _languageCombo.Items.Add(language == Localizer.DefaultLanguage
                    ? Localizer.GetText(
                        DecodeText("¢\u0084\u0095\u0097lm?HmCKQI''32-K", "\u0089kxyÓ+Üèö") +
                        Localizer.DefaultLanguage, 0, false)
                    : new CultureInfo(language).EnglishName);
            }

            AddComboSetting(container, _languageCombo, PreferencesTab.Account,
                DecodeText("", ""), DecodeText("¹\u0099\u008Ac\u007FrzAL|VP\"92=\u0004", "MÄT\u008A\u000B>´\u0011"),
                OnRestartSettingChanged, 20);
            _spellingLanguageCombo = CreateComboBox();
            // Built the same way as the UI language list, but from the spell checker's languages.
            // The default label is still chosen by comparing with Localizer.DefaultLanguage.
            foreach (var language in Ixlerio.SpellChecker.Languages)
            {
                _spellingLanguageCombo.Items.Add(language == Localizer.DefaultLanguage
                    ? Localizer.GetText(
                        DecodeText("", "AÆØ¹/|î") +
                        Localizer.DefaultLanguage, 0, false)
                    : new CultureInfo(language).EnglishName);
            }

            AddComboSetting(container, _spellingLanguageCombo, PreferencesTab.Account,
                DecodeText("SINUW+31#7\n\u0002", "~¯l\u0084¾iÉú\u0080\u0083!@®í"), DecodeText("", ""),
                OnRestartSettingChanged, 20);
            // On Linux the spelling combo is disabled and a note is added below it. The combo is
            // still built and filled.
            if (Platform.IsLinux)
            {
                _spellingLanguageCombo.Sensitive = false;
                AddNote(container,
                    DecodeText("\u0084®¯¹³\u0084Ä¡\u008AeakgyMITK\u0011\u000B,7\u0008\u0012\u000C\u001C\u001B\u001DíéðñäÐßÚÜ\u00AD¥·½", "P^\u00A0q\u009D\u0096^h÷Ôûb\u0014µ"));
            }

            AddHeading(container, DecodeText("", ""), false);
            AddNote(container,
                DecodeText("\u0083§´°\u008C\u008Dß¨rbhpnFDR]Lh\u000F&:\u000B\u00076\u0018\u0012áéáÖÎËÎÂÔ«¥", ""));
            // A row indented by 20 with a read-only 400-unit entry next to a button. The entry can
            // be filled only from code, not by typing.
            var accountEntryRow1 = new HBox { MarginLeft = 20 };
            _accountEntry1 = new SettingTextEntry();
            _accountEntry1.WidthRequest = 400;
            // The same Linux-only vertical margins as the appearance entry.
            if (Platform.IsLinux)
            {
                _accountEntry1.MarginTop = 5;
                _accountEntry1.MarginBottom = 7;
            }

            _accountEntry1.ReadOnly = true;
            accountEntryRow1.PackStart(_accountEntry1);
            _accountButton1 = new SettingButton(Localizer.GetText(
                DecodeText("", "ÒV\u0001ë¤ÓL\u0019"), 0, false));
            accountEntryRow1.PackStart(_accountButton1);
            accountPage.PackStart(accountEntryRow1);
            var accountCheckRow = new HBox { MarginLeft = 20 };
            _accountCheck2 = CreateCheckBox(PreferencesTab.Account,
                DecodeText("", ""), DecodeText("", "^ßW\u008AV^á+ @-\u009E\u001Fo"), 0);
            accountCheckRow.PackStart(_accountCheck2);
            accountPage.PackStart(accountCheckRow);
            // Checkbox rows get a bottom margin of 5 on macOS and 0 elsewhere, and the same rule
            // is used for the proxy, proxy-auth and assistant rows.
            accountCheckRow.MarginBottom = Platform.IsMac ? 5 : 0;
            // A second read-only entry and button row, built the same way as the first.
            var accountEntryRow2 = new HBox { MarginLeft = 20 };
            _accountEntry2 = new SettingTextEntry();
            _accountEntry2.WidthRequest = 400;
            if (Platform.IsLinux)
            {
                _accountEntry2.MarginTop = 5;
                _accountEntry2.MarginBottom = 7;
            }

            _accountEntry2.ReadOnly = true;
            accountEntryRow2.PackStart(_accountEntry2);
            _accountButton2 = new SettingButton(Localizer.GetText(
                DecodeText("", "gÄ\u008C\u001E »®"), 0, false));
            accountEntryRow2.PackStart(_accountButton2);
            accountPage.PackStart(accountEntryRow2);
            AddHeading(container, DecodeText("", "õ\u0093~¨ /Â"), false);
            // The proxy checkbox sits in its own row indented by 20. The host and port fields
            // below it are indented by 40.
            var proxyRow = new HBox { MarginLeft = 20 };
            _proxyCheck = CreateCheckBox(PreferencesTab.Account,
                DecodeText("IRHVLo&>%11\u0001\u001E", "7Ø²V\u000B|"),
                DecodeText("«uhDiMQId[7:6(", "9}äcE\u00ADsZî?®É"), 0);
            proxyRow.PackStart(_proxyCheck);
            accountPage.PackStart(proxyRow);
            proxyRow.MarginBottom = Platform.IsMac ? 5 : 0;
            var proxyAddressRow = new HBox { MarginLeft = 40 };
            _proxyHostLabel = new SettingLabel(Localizer.GetText(
                DecodeText("", ""), 0, false));
            proxyAddressRow.PackStart(_proxyHostLabel);
            // The host entry is 300 units wide and the port entry 45, both in one row after their
            // labels.
            _proxyHostEntry = new SettingTextEntry { WidthRequest = 300 };
            proxyAddressRow.PackStart(_proxyHostEntry);
            _proxyPortLabel = new SettingLabel(Localizer.GetText(
                DecodeText("\u000E893\t\nZ+ðìöòìÀÂÐß²æ\u009F¤²\u009C\u0092¢\u0096s|", "YG.{\u0019\u009C"), 0, false));
            proxyAddressRow.PackStart(_proxyPortLabel);
            _proxyPortEntry = new SettingTextEntry { WidthRequest = 45 };
            proxyAddressRow.PackStart(_proxyPortEntry);
            accountPage.PackStart(proxyAddressRow);
            var proxyAuthRow = new HBox { MarginLeft = 20 };
            // The authentication checkbox follows the same pattern as the proxy checkbox, with its
            // credential row indented by 40.
            _proxyAuthCheck = CreateCheckBox(PreferencesTab.Account,
                DecodeText("£\u0088mqiD{QXZT&;", ""), DecodeText("", "à*qLYS^\u0015"), 0);
            proxyAuthRow.PackStart(_proxyAuthCheck);
            accountPage.PackStart(proxyAuthRow);
            proxyAuthRow.MarginBottom = Platform.IsMac ? 5 : 0;
            var proxyCredentialsRow = new HBox { MarginLeft = 40 };
            _proxyUserLabel = new SettingLabel(Localizer.GetText(
                DecodeText("\u0084®¯¹³\u0084Ä¡\u008AeakgyMITK\u0011\u0016?;#\u001B<\u0003\u0012\u000Cëíþÿ", ""), 0, false));
            proxyCredentialsRow.PackStart(_proxyUserLabel);
            _proxyUserEntry = new SettingTextEntry { WidthRequest = 180 };
            proxyCredentialsRow.PackStart(_proxyUserEntry);
            _proxyPasswordLabel = new SettingLabel(Localizer.GetText(
                DecodeText("0\u0012ãåÿð°õÞÖÜ¤ºª¸¾\u0081\u0098Ü©sgwoMEXAN/5*", ""), 0, false));
            proxyCredentialsRow.PackStart(_proxyPasswordLabel);
            // The password field uses SettingPasswordEntry while the user name uses a plain
            // SettingTextEntry, each 180 units wide.
            _proxyPasswordEntry = new SettingPasswordEntry { WidthRequest = 180 };
            proxyCredentialsRow.PackStart(_proxyPasswordEntry);
            accountPage.PackStart(proxyCredentialsRow);

            // The extensions tab shows a separate ExtensionsPanel, given this window, instead of a
            // VBox filled here.
            _extensionsPanel = new ExtensionsPanel(this);
            var extensionsTab = _tabView.AddTab(
                Localizer.GetText(
                    DecodeText("\u000C&71\u000B\u000C\\)òâèðîÆÄÒÝÌè\u0086±¢\u0080\u0086\u0091\u0085\u009A", "\u0087nP\u0002y(*:"), 0, false),
                _extensionsPanel);
            // The panel reloads every time its tab is activated, not once at build time, so its
            // contents are refreshed on each visit.
            extensionsTab.Activated += (sender, args) =>
            {
                _extensionsPanel.Reload();
            };

            // The assistant page is the last tab added.
            var assistantPage = new VBox
            {
                Spacing = 0,
                Margin = 15
            };
            var assistantTab = _tabView.AddTab(
                Localizer.GetText(
                    DecodeText("1\u0015âæþÿ±ößÑÝ§»µ¹½\u0080\u009FÝ¿zyuewHI]N $", "Ü;T\t\u000C\u001EÉÍ¬\u008F"), 0, false),
                assistantPage);
            container = assistantPage;
            AddHeading(container,
                DecodeText("àÂÓÕ¯\u00A0à\u0085®\u0086\u008C\u0094\u008Aeimpo\reG]M0$1,", ""), true);
            AddNote(container,
                DecodeText("ÉýúÎÆ×\u0099î·©µ¿\u0093\u008D\u0081\u0095\u0098v\"VbQM]_P!%&8\u000C\"\u0016\u0005\u0010âãÿýû", "µ}|Ý\u001FiÈ\u000E"));
            AddHeading(container, DecodeText("", ""), false);
            _assistantModelCombo = CreateComboBox();
            // Each item is a ModelChoice pairing a ServiceOptions.AssistantModel value with a
            // DecodeText string, so the selection carries the model value.
            _assistantModelCombo.Items.Add(new ModelChoice(ServiceOptions.AssistantModel.Small,
                DecodeText("`FI-&;#\u0005\u0003N];ÓÞ¼¬ð\u008F", "qZ£¿ï;\u008Eª\u0092R³")));
            _assistantModelCombo.Items.Add(new ModelChoice(ServiceOptions.AssistantModel.Medium,
                DecodeText("1-Ð¦¦¹ôÒÜ×Ó", "")));
            _assistantModelCombo.Items.Add(new ModelChoice(ServiceOptions.AssistantModel.Large,
                DecodeText("", "")));
            // Unlike most AddComboSetting calls, the returned row is kept in a field, so the class
            // can reach the whole row later and not only the combo.
            _assistantModelRow = AddComboSetting(container, _assistantModelCombo, PreferencesTab.Assistant,
                DecodeText("ÇäÇþÖÝÙÙÙ¶", ""), DecodeText("ÜÍæÝÝ¥«", ""),
                OnSelectionSettingChanged, 20);
            var assistantCheckRow = new HBox { MarginLeft = 20 };
            _assistantCheck1 = CreateCheckBox(PreferencesTab.Assistant,
                DecodeText("¨\u0099¤\u009Bry}uEZ", ""), DecodeText("", "H©e\u0016h|\täI~"), 0);
            assistantCheckRow.PackStart(_assistantCheck1);
            var assistantHelpLink = new LinkLabel
            {
                Text = Localizer.GetText(
                    DecodeText("^HICYZj\u001B <\u0006\u0002\u001C\u0010\u0012àïâ¶ÊÕÈ÷Î±½¿º\u0091\u0095\u0089\u009D»kBun", "\"8\u0083<Îy\u0095aJó"), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                Visible = true
            };
            // Like the other help links, clicking opens a DecodeText result through WebLinks.Open
            // with true.
            assistantHelpLink.NavigateToUrl += (sender, args) =>
            {
                WebLinks.Open(
                    DecodeText("´\u0097\u009E\u0081Â/(ybk\r^Y]]4,=5L\n\u001F\u001AQáãðé\u008EÇßÓÓ¥¢ÿ¸\u0090\u008EÃ\u009E\u0099}&z|LW", "ì\u001A´!Ò="),
                    true);
            };
            assistantCheckRow.PackStart(assistantHelpLink);
            container.PackStart(assistantCheckRow);
            assistantCheckRow.MarginBottom = Platform.IsMac ? 5 : 0;
            // The API key row is indented by 40 under the checkbox row and holds a label and a
            // 300-unit entry.
            var apiKeyRow = new HBox { MarginLeft = 40 };
            _apiKeyLabel = new SettingLabel(Localizer.GetText(
                DecodeText("", "u¦\u009F\u0014/u"), 0, false));
            apiKeyRow.PackStart(_apiKeyLabel);
            _apiKeyEntry = new SettingTextEntry { WidthRequest = 300 };
            apiKeyRow.PackStart(_apiKeyEntry);
            container.PackStart(apiKeyRow);
            AddHeading(container, DecodeText("", "ºúN\u0019"), false);
            AddNote(container,
                DecodeText("õÑÞª¢³õ²\u009B\u0095\u0091\u009BthzxGZ\u001EcL*916\u0004\u001B\u0007\u0019\u0012ðâüþåßÞÙÝª¤´¼", ""));
            _assistantCheck2 = CreateCheckBox(PreferencesTab.Assistant,
                DecodeText("", ""),
                DecodeText("ÍùäÿÇÀÖò\u00A0º«¡¼\u0096\u008E\u00A0\u009ColjdtJL", "º\n[iD\u008E\u008D?\\wA\u0084ÖðM"), 0);
            AddWidget(container, _assistantCheck2, true);
            AddNote(container,
                DecodeText("O{xLHI\u001Bl1/7=-\u0003\u0003\u0017\u001Eñ§ÔþíÄÎßß\u0089©½²ª\u0085\u0099\u0097«dfksoMEU|87\"45\r\u000F\u0015", "\u00A0\u0082\u0088_"));
            _assistantCheck3 = CreateCheckBox(PreferencesTab.Assistant,
                DecodeText("", "©Ñµ\u008C¥"),
                DecodeText("gCBY]*(\04&\u0006<\u001E\rñ", "vïÐë#<ë÷\u0014×"), 0);
            AddWidget(container, _assistantCheck3, true);
            AddNote(container, DecodeText("", "\u0095\u001CUÎzÖUp "));

            // General is selected first, so it stays current when `initialTab` is General or
            // matches no branch below. For example, PreferencesTab.Extensions moves the selection
            // to `extensionsTab`.
            _tabView.SelectedTab = generalTab;
            if (initialTab == PreferencesTab.Brain)
            {
                _tabView.SelectedTab = brainTab;
            }
            else if (initialTab == PreferencesTab.Appearance)
            {
                _tabView.SelectedTab = appearanceTab;
            }
            else if (initialTab == PreferencesTab.Account)
            {
                _tabView.SelectedTab = accountTab;
            }
            else if (initialTab == PreferencesTab.Extensions)
            {
                _tabView.SelectedTab = extensionsTab;
            }
            else if (initialTab == PreferencesTab.Assistant)
            {
                _tabView.SelectedTab = assistantTab;
            }

            // The flag is set only after every tab and control has been built. Controls limited to
            // one platform stay unassigned on the others, even with the flag set.
            _isLayoutBuilt = true;
            // Only when a highlight is waiting does this schedule a redraw of the tab view on the
            // main loop, 50 ms later.
            if (_pendingHighlight is not null)
            {
                Application.TimeoutInvoke(50, () =>
                {
                    _tabView.QueueDraw();
                    // Returning false from the TimeoutInvoke callback stops the timer, so the
                    // redraw happens once.
                    return false;
                });
            }
        }
    }
}
