/*
 * Builds the preferences window in one pass. It sizes the window, makes a tab view its content,
 * then fills six tabs in order (General, Content, Appearance, Assistant, Extensions, Advanced)
 * with combo boxes, check boxes, sliders, text entries and links, and stores each interactive
 * control in a field of the partial class. Shared helpers such as CreateCheckBox, AddOption,
 * AddComboBox and AddSlider place the controls and receive each control's page and change handler.
 * One local, box, is re-pointed at each page or column so the same helper calls land in the right
 * container. Only after every tab exists does it pick the starting tab, set _isInitialized and,
 * when a tab background is present, schedule one redraw.
 */
using System.Globalization;
using System.Linq;
using WelreLio.Common;
using WelreLio.Platform;
using Xwt;

namespace WelreLio.Ui.Wpf;

public partial class PreferencesWindow : AppWindow, ITabbedWindow
{
    /// <summary>
    /// Both parameters are optional. With no arguments the window opens on General and
    /// ApplyArgument is skipped. page is read only at the very end to choose the starting tab, so
    /// any PreferencesPage value without a branch there, General included, leaves the General tab
    /// selected.
    /// </summary>
    private void BuildWindow(PreferencesPage page = PreferencesPage.General, string argument = null)
    {
        // The title is a translated decoded string. The 0 and false arguments to
        // Localizer.Translate are the same ones most other Translate calls in this method pass.
        Title = Localizer.Translate(Decode("sW$ <=O8\u001D\u0013\u001Báù÷÷ÃÂÝ\u009Bèª¾½½", ""), 0, false);
        // The window is a fixed 600 by 650. The column widths requested below are sized against
        // that width: with each page's 15 margin taken from both sides, 570 remains for content.
        Width = 600;
        Height = 650;
        // Padding is zeroed so the tab view fills the client area, and each page VBox supplies its
        // own margin instead.
        Padding = 0;
        // A new tab view is created on every call and then assigned as Content, so running
        // BuildWindow again replaces the previous tab view together with all of its pages.
        _tabView = new PreferencesTabView();
        // DrawTabBackground is handed over as a method group and becomes the tab view's background
        // painter. Whether _tabBackground is set decides, at the end of this method, if an extra
        // redraw is queued.
        _tabView.DrawBackground = DrawTabBackground;
        Content = _tabView;
        // PrepareWindow runs after Content is assigned but before any tab or page control exists,
        // so at that point only the empty tab view is in place.
        PrepareWindow();
        // ApplyArgument runs only for a non-null argument. It runs before _startArgument is
        // updated and before any page control is created. If it reads _startArgument it sees the
        // earlier value, and the control fields still hold whatever they held before this call.
        if (argument != null)
        {
            ApplyArgument();
        }
        // The argument is stored even when it is null, which overwrites any value kept from an
        // earlier call.
        _startArgument = argument;

        // General page
        var generalBox = new VBox { Spacing = 0, Margin = 15 };
        // Each page is a VBox with zero spacing and a 15 margin, so gaps between rows come from
        // margins set on individual controls. AddTab returns the tab object, and generalTab keeps
        // it so the starting-tab selection at the end can point the tab view back at it.
        var generalTab = _tabView.AddTab(Localizer.Translate(Decode("Âäõ÷ÍÎ\u009EçÌ\u00A0ª¶¨\u0084\u0086\u008C\u0093\u008E+@|uJiAR{!.>", "9r\u0086T\u0093JÂª"), 0, false), generalBox);
        // box is the single container that the helper calls below write into. It is reassigned at
        // every page and column boundary, so moving a block of code without its reassignment would
        // put controls on the wrong page.
        var box = generalBox;
        // The true flag goes only to the first section header of each page or column. Every later
        // header in that page or column gets false.
        AddSectionHeader(box, Decode("Ìæ÷ñËÌ\u009Cé²¢¨°®\u0086\u0084\u0092\u009Ds)Y|rGEF", ""), true);

        // This row holds two side-by-side VBoxes. The left one receives the first combo box and
        // the right one the first two check boxes.
        var generalColumns = new HBox { Spacing = 0 };
        box.PackStart(generalColumns);
        // The General columns request 336 and 233.33 units, 569.33 together. That is just under
        // the 570 left inside a 600 wide window once the 15 margin is taken from both sides.
        var generalLeft = new VBox { Spacing = 0, WidthRequest = 336 };
        var generalRight = new VBox { Spacing = 0, WidthRequest = 233.33333333333334 };
        // Both columns are packed with expand set to true, so any extra width is shared between
        // them.
        generalColumns.PackStart(generalLeft, true);
        generalColumns.PackStart(generalRight, true);

        _generalComboBox1 = CreateComboBox();
        // The first item exists only when the capabilities report a system option, and that shifts
        // every later item. With it, the two fixed items sit at indices 1 and 2; without it, at 0
        // and 1. Any code that maps the selected index to a setting has to apply the same
        // condition.
        if (AppSettings.Capabilities.HasSystemOption())
        {
            _generalComboBox1.Items.Add(Localizer.Translate(Decode("", ""), 0, false));
        }
        _generalComboBox1.Items.Add(Localizer.Translate(Decode("ý©¦¢º»Íº\u0083\u009Dfb|pr@OB\u0016s/*</", "óéÐ\u000Bºt\u0011H"), 0, false));
        _generalComboBox1.Items.Add(Localizer.Translate(Decode("", "ü4ü/\u0017Nr¬¯\u001C"), 0, false));
        // The combo goes into the left column with its page, two decoded strings and
        // OnGeneralOptionChanged as change handler. The trailing 20 is the same value every
        // AddComboBox call in this method passes.
        AddComboBox(generalLeft, _generalComboBox1, PreferencesPage.General, Decode("", "øÙ¡[óÀzË\u008F"), Decode("", ""), OnGeneralOptionChanged, 20);

        // CreateCheckBox takes the owning page, two decoded strings and a trailing 0. It only
        // builds the control; AddOption is the call that places it.
        _generalCheckBox1 = CreateCheckBox(PreferencesPage.General, Decode("¬rm}_sPN@_!$+", "KK<'êf\u00182È\u0018"), Decode("z/*>4?\u0017=\u0018\u0016\u001BéúÀòÖÅÕ", ""), 0);
        _generalCheckBox1.MarginBottom = 5;
        // The last AddOption argument is a platform condition. This box and _generalCheckBox10
        // pass SystemInfo.IsWindows, while the rest of the page passes true.
        AddOption(generalRight, _generalCheckBox1, SystemInfo.IsWindows);
        _generalCheckBox2 = CreateCheckBox(PreferencesPage.Content, Decode("9\tìîà", "\u0095@OQ"), Decode("e]_'\u000B\"67\u000B\"\u0012\u0017äÁáÂüÆ", "\u0093ïÎÚ\u0085ö*.-"), 0);
        AddOption(generalRight, _generalCheckBox2, true);

        AddSectionHeader(box, Decode("¶\u0090`d`q3tYW_%5+;?\u0006\u0019_(\u0013ãõ", "~;Så\u009B\u0083"), false);
        // All four items are always added and all use 0 in Translate, so their indices 0 to 3 stay
        // fixed, unlike the first General combo.
        _generalComboBox2 = CreateComboBox();
        _generalComboBox2.Items.Add(Localizer.Translate(Decode("ÆàñûñÂ\u0082ãÈ¤®ª¤¸\u008A\u0088\u0097\u008A/F`dpEG", "e¤÷\u0080-Á"), 0, false));
        _generalComboBox2.Items.Add(Localizer.Translate(Decode("±\u0095eg}~\u000Ew\\PZ&846<\u0003\u001EZ4÷ýüþðÀ", ""), 0, false));
        _generalComboBox2.Items.Add(Localizer.Translate(Decode("", "*ëÓRÈ~\u0005þ$»"), 0, false));
        _generalComboBox2.Items.Add(Localizer.Translate(Decode("\u001B\u000F\u000C\u0018\u0014å§ÀåûÃÉÁß¯«ª¥óª\u0084\u0080\u0094`d_zhWd\\\\", ""), 0, false));
        // This combo is added straight to box rather than to either column, so it sits below the
        // two-column row.
        AddComboBox(box, _generalComboBox2, PreferencesPage.General, Decode("\u0090««\u00AD", ""), Decode("", "ÛAÔ¬þX\u008Fp"), OnGeneralOptionChanged, 20);

        // No StepIncrement is set, so across the 0 to 10 range the step stays at
        // PreferenceSlider's own default.
        _generalSlider1 = new PreferenceSlider { MinimumValue = 0, MaximumValue = 10, MarginTop = 8 };
        AddSlider(box, _generalSlider1, PreferencesPage.General, Decode("\u00072\0\u0014", "\u0005Î4OnJÍ"), Decode("2\u0014èåîâôËÅáÉ¥¢ª", ""));

        // The range 0 to 20000 in steps of 500 gives 41 positions: 0, 500, 1000 and so on up to
        // 20000.
        _generalSlider2 = new PreferenceSlider { MinimumValue = 0, MaximumValue = 20000, StepIncrement = 500, MarginTop = 8 };
        // The label is refreshed on every value change and also once directly below, so it already
        // shows text before the user first moves the slider.
        _generalSlider2.ValueChanged += (sender, e) => UpdateGeneralSlider2Label();
        _generalSlider2Label = new PreferenceLabel { WidthRequest = 140 };
        UpdateGeneralSlider2Label();
        // Unlike the first slider, this one passes its companion label to AddSlider as an extra
        // argument.
        AddSlider(box, _generalSlider2, PreferencesPage.General, Decode("-èîê", "±ç)º\u0094\u00AD_ö\"â"), Decode("Xws@N@}%+/,", "49*wÚÙ"), _generalSlider2Label);

        AddSectionHeader(box, Decode("", "u\u001BÊzüLÙ¿s"), false);
        // The range 0 to 100 in steps of 1 gives 101 positions.
        _generalSlider3 = new PreferenceSlider { MinimumValue = 0, MaximumValue = 100, StepIncrement = 1, MarginTop = 8 };
        _generalSlider3.ValueChanged += (sender, e) => UpdateGeneralSlider3Label();
        _generalSlider3Label = new PreferenceLabel { WidthRequest = 140 };
        // The starting text joins four parts: a translated string, a decoded separator,
        // FormatValue of the default reference value, and a decoded tail. No direct update call
        // follows, as it does for the second slider, so the label shows this default-based text
        // until the first ValueChanged runs UpdateGeneralSlider3Label.
        _generalSlider3Label.Text = string.Concat(
            Localizer.Translate(Decode("", "Öb³¶C[ï\u008D]"), 0, false),
            Decode("b\u007F", ""),
            $"{FormatValue(AppSettings.Defaults.ReferenceValue)}",
            Decode("å", "ñ*UOú~ëUT\n"));
        AddSlider(box, _generalSlider3, PreferencesPage.General, Decode("uU+$1#7\n\u0002", "|í*\u009F"), Decode("2\u0005\u001B\u000EåáäÔñÉÙÞÔ\u0096¡«¢µ", "§óúÏT\u0096û"), _generalSlider3Label);

        _generalSlider4 = new PreferenceSlider { MinimumValue = 0, MaximumValue = 10, MarginTop = 8 };
        // AddSlider returns the row it created, and the 6 bottom margin is set on that row rather
        // than on the slider itself.
        AddSlider(box, _generalSlider4, PreferencesPage.General, Decode("¥\u0090ori}hP", "\u000CÛ\u000Bþ5V/\u0004¸s"), Decode("*íãæýÉÜüÆÜ§¢¼¾", "S\u0085û©")).MarginBottom = 6;

        _generalComboBox3 = CreateComboBox();
        // The three items pass 1, 2 and 3 as the second Translate argument, in display order. The
        // next combo and the numbered Content combos follow the same pattern.
        _generalComboBox3.Items.Add(Localizer.Translate(Decode("ý©¦¢º»Íº\u0083\u009Dfb|pr@OB\u0016k'*\u0004)\u0007\u001A\u0015\u0019\näøúõÏ", ""), 1, false));
        _generalComboBox3.Items.Add(Localizer.Translate(Decode("Hz{MGH\u0018m6.4<\u0012\u0002\0\u0016\u0019ð¤ÅùøößÑÈ§§¤¶ª\u008C\u0083\u009D", "N#é°ÚN(\rúwK"), 2, false));
        _generalComboBox3.Items.Add(Localizer.Translate(Decode("J|}OEV\u0016o4(2>\u0010\u000C\u001E\u0014\u001Bö¢ÇûÆøÝÓÎ¡¥¦¸\u0094\u008E\u0081\u009B", "û¡qþ\u008F\u008DMÖ"), 3, false));
        AddComboBox(box, _generalComboBox3, PreferencesPage.General, Decode("", "Õ\u0001¨FA\u001DOÌq®"), Decode("", "D\u009D\u0092¦2Ò"), OnGeneralOptionChanged, 20);

        _generalComboBox4 = CreateComboBox();
        _generalComboBox4.Items.Add(Localizer.Translate(Decode("/\u001B\u0018ìèé»ÌÑÏ×ÝÍ££·¾\u0091Ç¤\u0096\u0099On{ur[UD[+82.\u0008\u0007\u0001", ""), 1, false));
        _generalComboBox4.Items.Add(Localizer.Translate(Decode("öÐ¡«¡²ò³\u0098\u0094\u009Eeuk{\u007FFY\u001Fl^!\u000474\u000C9\u0002\u0012\ràâçûÕÁÀØ", "n-\u0010\u0007º@ªað"), 2, false));
        _generalComboBox4.Items.Add(Localizer.Translate(Decode("|V'!;<L9\u0002\u0012\u0018àþöôÂÍÜ\u0098é¥¬\u009Bº\u008F\u0089¾\u0087\u0099wn|mASGZR", ""), 3, false));
        AddComboBox(box, _generalComboBox4, PreferencesPage.General, Decode("ùÜÔ·®¸£\u00AD", "¾pF8ÈõÏ"), Decode("", "ÀÔ\u0096\u001A·0â\u001B"), OnGeneralOptionChanged, 20);

        // This option block gets its own two-column row with equal 280 widths, 560 in total. Its
        // column edges therefore do not line up with the 336 and 233 columns above.
        var generalOptions = new HBox { Spacing = 0, MarginTop = 5 };
        box.PackStart(generalOptions);
        var generalOptionsLeft = new VBox { Spacing = 0, WidthRequest = 280 };
        var generalOptionsRight = new VBox { Spacing = 0, WidthRequest = 280 };
        generalOptions.PackStart(generalOptionsLeft, true);
        generalOptions.PackStart(generalOptionsRight, true);

        // Four check boxes go into the left column and four into the right. Each column fills from
        // top to bottom in the order the boxes are added.
        _generalCheckBox3 = CreateCheckBox(PreferencesPage.General, Decode("", "ÖlI¹\u001EÎ\u0091"), Decode("®\u0084\u009Co||_s@BQX4(<&", "/óTt;`\u001B\u0097\u0094yÉÈ"), 0);
        AddOption(generalOptionsLeft, _generalCheckBox3, true);
        _generalCheckBox4 = CreateCheckBox(PreferencesPage.General, Decode("Wb~mxNYG", ""), Decode("=\u0015õíüßóÀÂÑØ´¨¼¦", "f\u0089|\u0007Õ"), 0);
        AddOption(generalOptionsLeft, _generalCheckBox4, true);
        _generalCheckBox5 = CreateCheckBox(PreferencesPage.General, Decode("ªnba|J]C", "ªþýWg¿g"), Decode("", "Ñ}\u0012za*Ò\u001Dp!Ç÷Ñõz"), 0);
        AddOption(generalOptionsLeft, _generalCheckBox5, true);
        _generalCheckBox6 = CreateCheckBox(PreferencesPage.General, Decode("9\u001C\u0014÷îøãí", "N¬N$·3r\"\u0011\u0086VÄ¤"), Decode("'\u0013íþÃþüÉÅÝÝ²\u0081¡", "©$ü©õ^Làð\u0081"), 0);
        AddOption(generalOptionsLeft, _generalCheckBox6, true);
        _generalCheckBox7 = CreateCheckBox(PreferencesPage.General, Decode("GrN]H^I7", "GùôÜ\u0084vþ\u0002ª¶gd¬ "), Decode("", ":ËtÇ\u008AT\u00A0\u008B_j"), 0);
        AddOption(generalOptionsRight, _generalCheckBox7, true);
        _generalCheckBox8 = CreateCheckBox(PreferencesPage.General, Decode("ãÖª¹´²\u0095\u009B", ""), Decode("!\u0006\u001E\u0003\u001BýøÀÿÏÛÆÂÔ²®", ""), 0);
        AddOption(generalOptionsRight, _generalCheckBox8, true);
        _generalCheckBox9 = CreateCheckBox(PreferencesPage.General, Decode("", "È¾ïb¦ðì\u009B"), Decode("", ""), 0);
        AddOption(generalOptionsRight, _generalCheckBox9, true);
        _generalCheckBox10 = CreateCheckBox(PreferencesPage.General, Decode("0\u0003\u001D\u000Cçïúæ", "]\u0016Ø\u0018ð,"), Decode("`O&\t==>\u00149\r\u000BçÝÿÅûËÈÖÈ\u0095\u00AD·¢", "Z\u0086'-Ë"), 0);
        // Like _generalCheckBox1, this box is placed with SystemInfo.IsWindows as its condition.
        AddOption(generalOptionsRight, _generalCheckBox10, SystemInfo.IsWindows);

        AddSectionHeader(box, Decode("", "ìr\u0019×"), false);
        // From here to the end of the page, options are added straight to box in a single column.
        _generalCheckBox11 = CreateCheckBox(PreferencesPage.General, Decode("", "%A#Î`\u001C"), Decode("®\u0081\u0089uouTvHFG", ""), 0);
        AddOption(box, _generalCheckBox11, true);

        AddSectionHeader(box, Decode("", ""), false);
        _generalCheckBox12 = CreateCheckBox(PreferencesPage.General, Decode("", "eÛu\u001C®±"), Decode("", "\u009F\u0010ë2ûÁ"), 0);
        AddOption(box, _generalCheckBox12, true);
        _generalCheckBox13 = CreateCheckBox(PreferencesPage.General, Decode("", "\u0081Dè%Ú\u0093°W\u001Bç"), Decode("½\u0094\u009DkTztnWY~Vr)#0:\u001B", "{Ñ±ë]ë\u007FÛÜ"), 0);
        AddOption(box, _generalCheckBox13, true);

        // Content page
        var contentBox = new VBox { Spacing = 0, Margin = 15 };
        // Each page follows the same sequence: build a VBox, AddTab it, then reassign box to it.
        // Every following helper call lands on that page until the next reassignment.
        var contentTab = _tabView.AddTab(Localizer.Translate(Decode("GcptpA\u0003dI'/5%;\u000B\u000F\u0016\t¯ÊêþüÒÂÝË", ""), 0, false), contentBox);
        box = contentBox;
        AddSectionHeader(box, Decode("+\u001F\u001Cèäõ·ðÕËÓÙ±¯¿»º\u0095Ã\u00A0\u0093l\u007FvpkU", ""), true);

        _contentComboBox1 = CreateComboBox();
        // Unlike the General labels, the Content combo labels are kept in fields, so the exact
        // translated strings stay reachable after construction.
        _contentComboItem1 = Localizer.Translate(Decode("\u00173\0\u0004\0\u0011SÔù÷ÿÅÕËÛß¦¹ÿ\u0097±¥\u0081\u009D\u0098hKrlvPH`S-<7?*", ""), 1, false);
        _contentComboItem2 = Localizer.Translate(Decode("", "ø5*½\u0005\u0086\tbÝ¬#i"), 2, false);
        _contentComboBox1.Items.Add(_contentComboItem1);
        _contentComboBox1.Items.Add(_contentComboItem2);
        AddComboBox(box, _contentComboBox1, PreferencesPage.Content, Decode("3\u0006\u001A\täâåë", "ãÒw9Ï\u000Cë"), Decode("", ""), OnContentOptionChanged, 20);

        // The 20 left margin indents this row under the combo above. The check box is fixed at 200
        // wide so the button after it starts at a stable position.
        var contentRow = new HBox { MarginLeft = 20 };
        _contentCheckBox1 = CreateCheckBox(PreferencesPage.Content, Decode("", "Êáæ3\u0085\u0098LL\u000CÊ¢\"³G"), Decode("ÒíìÒÂÙïª¦¥°¶\u0091¯\u009C\u0094vlhcS@BF", "ù\u0083\n\n"), 0);
        _contentCheckBox1.WidthRequest = 200;
        contentRow.PackStart(_contentCheckBox1);
        // The button is only created and packed here. This method attaches no click handler to it.
        _contentButton = new PreferenceButton(Localizer.Translate(Decode("", ""), 0, false));
        contentRow.PackStart(_contentButton);
        box.PackStart(contentRow);

        _contentCheckBox2 = CreateCheckBox(PreferencesPage.Content, Decode("Ùüô×ÎØÃÍ", ""), Decode("", "N\u000BÍ±uG£Á\u007FÉ"), 0);
        AddOption(box, _contentCheckBox2, true);
        _contentCheckBox3 = CreateCheckBox(PreferencesPage.Content, Decode("", ""), Decode("HscwSMG_\r)<\"\u001E\u0016\u000E\u0013\råãÚýóÖÍÙÌ", ""), 0);
        AddOption(box, _contentCheckBox3, true);
        _contentCheckBox4 = CreateCheckBox(PreferencesPage.Content, Decode("u@@CZ,?!", "Ò\u009Cô¼\u0010\u0005ÞØÔÐ?çS"), Decode("ÅçøøñËÊÖþ²¦¸¼¨\u0082\u0098\u0082", "a0òü"), 0);
        AddOption(box, _contentCheckBox4, true);

        AddSectionHeader(box, Decode("f@Q[Q\"b\u0003(\u0004\u000E\n\u0004\u0018êè÷ê\u008EäÁÛÈ¦¤¥", "²êØ«h"), false);
        _contentComboBox2 = CreateComboBox();
        _contentComboItem3 = Localizer.Translate(Decode("Hz{MGH\u0018m6.4<\u0012\u0002\0\u0016\u0019ð¤ÞöÛÔÌÓú¬\u00AD\u0094¥±\u0095ª\u009A\u0096gz", "\u0090âÞ¹êý\u0094´Êä"), 1, false);
        _contentComboItem4 = Localizer.Translate(Decode("Ìæ÷ñËÌ\u009Cé²¢¨°®\u0086\u0084\u0092\u009Ds)A{XQKVyQ\"\t&4\u0012/\u0019\u001B\u001Bö", "E\u0011pÁáä\u00ADÜ¼Û\u008B"), 2, false);
        _contentComboItem5 = Localizer.Translate(Decode("üÖ§¡»¼Ì¹\u0082\u0092\u0098c\u007FquALC\u0019q+\u0008!;\u0006)\u0001\u00129öäâßÉËËÆ", ""), 3, false);
        _contentComboBox2.Items.Add(_contentComboItem3);
        _contentComboBox2.Items.Add(_contentComboItem4);
        _contentComboBox2.Items.Add(_contentComboItem5);
        AddComboBox(box, _contentComboBox2, PreferencesPage.Content, Decode("", "\u0091\u0085hFo"), Decode("¡\u009B¸vjuXNCjGS3\u000C84:\u0015", "Töo4÷lÁ\u0005cÄ"), OnContentOptionChanged, 20);

        _contentCheckBox5 = CreateCheckBox(PreferencesPage.Content, Decode("^KEF\\.3", "údEx§Ù\u0097îµ\u0098t\u0004|½"), Decode("OQLNBX\u0007$<-\u0005\t\u001A:\u0012Ëåçýí", "b\u008DaÈ"), 0);
        AddOption(box, _contentCheckBox5, true);
        _contentCheckBox6 = CreateCheckBox(PreferencesPage.Content, Decode("K`xiAEF", ""), Decode("", "n¢.\\¿\u0084"), 0);
        AddOption(box, _contentCheckBox6, true);
        _contentCheckBox7 = CreateCheckBox(PreferencesPage.Content, Decode("æÃÝÎ¤¦»", "¤\u009B|èÊs^"), Decode("r@@A|0?3:\u0008\n\u000B\u001B\u0008ÔâôöÑÉÙÑÈ\u008Bº\u0095º®\u0091\u0095", ""), 0);
        AddOption(box, _contentCheckBox7, true);
        _contentCheckBox8 = CreateCheckBox(PreferencesPage.Content, Decode("Af~c{KX", "v\u000E¸ÄÍ"), Decode("NLDEx43/64\u000E\u000F\u001F\u000C\u000CÇþØòÑÝ", "dÚêòËH\u000EhÊK"), 0);
        AddOption(box, _contentCheckBox8, true);
        _contentCheckBox9 = CreateCheckBox(PreferencesPage.Content, Decode("»oizprW", ""), Decode("ÝýóÔëÅÌÞ¥¥¹¾\u008C\u009D½\u0098\u009Aok}xC]YXP\u0001-'? \u0006\u000B\"\u0014éîÛ÷ìÎÝÁ", ""), 0);
        // The 20 left margin indents this option under the one before it. _contentCheckBox11 and
        // several Appearance options are indented the same way.
        _contentCheckBox9.MarginLeft = 20;
        AddOption(box, _contentCheckBox9, true);

        AddSectionHeader(box, Decode("", "\u0082ê\r#@DùÅì("), false);
        _contentComboBox3 = CreateComboBox();
        // These two labels use 0 as the Translate number, unlike the 1, 2, 3 numbering of the
        // other Content combos.
        _contentComboItem6 = Localizer.Translate(Decode("", ""), 0, false);
        _contentComboItem7 = Localizer.Translate(Decode("", "\u007Ftj}ó"), 0, false);
        _contentComboBox3.Items.Add(_contentComboItem6);
        _contentComboBox3.Items.Add(_contentComboItem7);
        AddComboBox(box, _contentComboBox3, PreferencesPage.Content, Decode("ÏüôÕÍÁÂí¶®¤°\u0085\u0090\u009D", "åÔyXvË\u0012%\u0091"), Decode("NfLztG@sM4&-=1\u0006\u0004\u0005", "\u0014û\u0094\\ÃE"), OnContentOptionChanged, 20);

        _contentCheckBox10 = CreateCheckBox(PreferencesPage.Content, Decode("®\u009B\u0095wo\u007FlOTHBR'>#", "\u001Ertè¡²"), Decode("åÂÚÏ§§¤\u0087¬\u0080\u009A\u009A\u009FuzVxlvIRH\" ", "\u0095I_hÈòÛ"), 0);
        AddOption(box, _contentCheckBox10, true);
        _contentCheckBox11 = CreateCheckBox(PreferencesPage.Content, Decode("", ""), Decode("xKPm6.$0\u0005\u0010\u001D3\u0013ñÙôùíÅÅ", "Ãæ¼À×"), 0);
        _contentCheckBox11.MarginLeft = 20;
        AddOption(box, _contentCheckBox11, true);
        _contentCheckBox12 = CreateCheckBox(PreferencesPage.Content, Decode("", "\u0089èPäcGÏ"), Decode("", ""), 0);
        AddOption(box, _contentCheckBox12, true);
        _contentCheckBox13 = CreateCheckBox(PreferencesPage.Content, Decode("", "([îà"), Decode("ÖäüíñÌÉâÕ±¦°·\u0081\u008E\u0082\u0086", ""), 0);
        AddOption(box, _contentCheckBox13, true);
        _contentCheckBox14 = CreateCheckBox(PreferencesPage.Content, Decode("Íúò×ÏßÌï´¨¢²\u0087\u009E\u0083", ""), Decode("÷Ô¢¢ª±¹\u0087¨\u0083\u0097wtkg", "\u00AD0\u0088Lðxc\u008B\rnã"), 0);
        AddOption(box, _contentCheckBox14, true);
        _contentCheckBox15 = CreateCheckBox(PreferencesPage.Content, Decode("\0%?,:\u0008\u0019$\tçÿùòéÖ", ""), Decode("=\u0012äèðÿÇÍñÃÊ¤¯»·\u0084\u0086\u009B¦\u008F`zz\u007FV", "\u0091\u009FRômfê£"), 0);
        // This box is placed with SystemInfo.IsMacOS as its condition, the only Content option
        // tied to that platform.
        AddOption(box, _contentCheckBox15, SystemInfo.IsMacOS);
        _contentCheckBox16 = CreateCheckBox(PreferencesPage.Content, Decode("", "î4\u009Eàµ\u008E\tÀI"), Decode("", "ÂØªÐ\r³\u0099\u00935Á"), 0);
        AddOption(box, _contentCheckBox16, true);

        AddSectionHeader(box, Decode("", "Ùòr%wÉ$\u0096\u009E"), false);
        // The column row is packed into contentBox directly, which is the same object box refers
        // to at this point.
        var contentColumns = new HBox { Spacing = 0 };
        contentBox.PackStart(contentColumns);
        var contentLeft = new VBox { Spacing = 0, WidthRequest = 280 };
        var contentRight = new VBox { Spacing = 0, WidthRequest = 280 };
        contentColumns.PackStart(contentLeft, true);
        contentColumns.PackStart(contentRight, true);

        // box is pointed at the left column and then at the right, so the AddOption calls after
        // each switch fill that column. It is not reset afterwards because the Appearance page
        // reassigns it.
        box = contentLeft;
        _contentCheckBox17 = CreateCheckBox(PreferencesPage.Content, Decode("Ïóæðî", ""), Decode("", ""), 0);
        AddOption(box, _contentCheckBox17, true);
        _contentCheckBox18 = CreateCheckBox(PreferencesPage.Content, Decode("ò°£·«", ""), Decode("¦\u0093\u0081heflxtGWA\u0001)*\u00163\r\u001E\u0014\u0016\u000BÉãÐô×ËÜÒý©¥°±", "\u0089ÌÀÔ©ö°eþ"), 0);
        AddOption(box, _contentCheckBox18, true);

        box = contentRight;
        // The check box and link row exists only on Windows. Elsewhere this method leaves
        // _contentCheckBox19 and _contentLink unassigned, so code that uses them must handle their
        // absence.
        if (SystemInfo.IsWindows)
        {
            var contentLinkRow = new HBox();
            _contentCheckBox19 = CreateCheckBox(PreferencesPage.Content, Decode("", "ª»;;ÎÌ÷\u0006."), Decode("", "^JÆóî\u0094\u0087\"T"), 0);
            contentLinkRow.PackStart(_contentCheckBox19);
            _contentLink = new LinkLabel
            {
                Text = Localizer.Translate(Decode("\u000C&71\u000B\u000C\\)òâèðîÆÄÒÝÌè\u0099»®\u0081\u0081\u0095\u0084¿u@{nQLuA[+8 ", ""), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                Visible = true
            };
            // Clicking the link opens a decoded address through UrlLauncher.Open with true as the
            // second argument. The Appearance and Advanced links use the same pattern.
            _contentLink.NavigateToUrl += (sender, e) => UrlLauncher.Open(Decode("", "zâPIRcià"), true);
            contentLinkRow.PackStart(_contentLink);
            // The whole row, check box plus link, is handed to AddOption as one widget.
            AddOption(box, contentLinkRow, true);
        }
        _contentCheckBox20 = CreateCheckBox(PreferencesPage.Content, Decode("", "}²KeÑuã³6Â&å\u0018¨ã"), Decode("", "\u0018[íLÈ¾ÔL^s"), 0);
        AddOption(box, _contentCheckBox20, true);

        // Appearance page
        var appearanceBox = new VBox { Spacing = 0, Margin = 15 };
        // On this page only the column row goes directly into appearanceBox. Every later control
        // lands in one of the two columns.
        var appearanceTab = _tabView.AddTab(Localizer.Translate(Decode("´\u009E\u009Fjbs5r[UQ[7)=9\u0004\u001BA8\u0012ðîáÜÄÎÚÚÎ", "{8¾~mVA"), 0, false), appearanceBox);
        box = appearanceBox;
        var appearanceColumns = new HBox { Spacing = 0 };
        appearanceBox.PackStart(appearanceColumns);
        var appearanceLeft = new VBox { Spacing = 0, WidthRequest = 280 };
        var appearanceRight = new VBox { Spacing = 0, WidthRequest = 280 };
        // These columns are packed without the expand flag, unlike the General and Content
        // columns, so they are not told to take extra width.
        appearanceColumns.PackStart(appearanceLeft);
        appearanceColumns.PackStart(appearanceRight);

        box = appearanceLeft;
        AddSectionHeader(box, Decode("³\u0097ga{|\u000CyBRX >64\u0002\r\u001CX:áå÷ëÁË", ""), true);
        _appearanceComboBox1 = CreateComboBox();
        // Items.Add pairs a ThemeVariant value with its translated text, so a selection carries a
        // typed value and not only the shown string.
        _appearanceComboBox1.Items.Add(Ixlerio.ThemeVariant.Default, Localizer.Translate(Decode("éÝÚ®¦·ù\u008E\u0097\u0089\u0095\u009Fpl~t{V\u0002`S,8#3", "?¨tQ\u001Bj\u00877\u001FÙ^[\u0091"), 0, false));
        _appearanceComboBox1.Items.Add(Ixlerio.ThemeVariant.Dark, Localizer.Translate(Decode("", ""), 0, false));
        // Change events from the left-column combos go to OnAppearanceOptionChanged.
        AddComboBox(box, _appearanceComboBox1, PreferencesPage.Appearance, Decode("\u0005,>2,\u0004\0", "!;puº\u0082\u008AF(ø$Þ\u0014"), Decode("bTE,?%", "LFt'ì©æã"), OnAppearanceOptionChanged, 20);

        _appearanceComboBox2 = CreateComboBox();
        // These items are plain strings made by formatting 1.2, 1.4, 1.6, 1.8 and 2 with a decoded
        // format. Formatting with ToString uses the current culture, so the decimal separator in
        // the text can differ between machines. Any code that parses a selection back must use the
        // same culture.
        _appearanceComboBox2.Items.Add(1.2.ToString(Decode("ÔÅÂ", "4¹\u0083s9Ô\n\u0081l\u0091Ø+Qé'\u009Ec")));
        _appearanceComboBox2.Items.Add(1.4.ToString(Decode("\u001B\u001C\t", "\u0010Âñfe\u001E")));
        _appearanceComboBox2.Items.Add(1.6.ToString(Decode("W@E", "")));
        _appearanceComboBox2.Items.Add(1.8.ToString(Decode("7 %", "îLáé¹!;")));
        // 2 is an int literal, so this item is formatted by int.ToString rather than
        // double.ToString.
        _appearanceComboBox2.Items.Add(2.ToString(Decode("\0\u0019\u000E", "ocA\u001C?\u008DÌ§")));
        AddComboBox(box, _appearanceComboBox2, PreferencesPage.Appearance, Decode("}$&*$<\u0008", ""), Decode("QMEWj0&-<2\u0004", "\\ðF\u0089ÂT¿²Yóa"), OnAppearanceOptionChanged, 20);

        _appearanceComboBox3 = CreateComboBox();
        // Each ViewMode value is paired with translated text, in the order Automatic, Compact,
        // Standard, Detailed.
        _appearanceComboBox3.Items.Add(ViewMode.Automatic, Localizer.Translate(Decode("µ\u0091akar2sXT^Z4(:8\u0007\u001A^?\u0017áé", "CÄÜ\r=\u009E\n²+Ñ"), 0, false));
        _appearanceComboBox3.Items.Add(ViewMode.Compact, Localizer.Translate(Decode("\u00A0\u0082\u0093\u0095no!FoAMWK%)-0/M+\u0013\u0017\tã", "Æéw¼p¹\r\u0097"), 0, false));
        _appearanceComboBox3.Items.Add(ViewMode.Standard, Localizer.Translate(Decode("", ""), 0, false));
        _appearanceComboBox3.Items.Add(ViewMode.Detailed, Localizer.Translate(Decode("ºolxtE\u0007`E[#)!?\u000F\u000B\n\u0005SÍåþðÎÂ", ""), 0, false));
        AddComboBox(box, _appearanceComboBox3, PreferencesPage.Appearance, Decode("u\\.\"<40", ""), Decode("]xxkBDGs\"'!", "®-\t$À£!tÞp"), OnAppearanceOptionChanged, 20);

        _appearanceComboBox4 = CreateComboBox();
        // The float values 1, 1.3 and 1.6 are paired with their text, so a selection yields a
        // number rather than a string.
        _appearanceComboBox4.Items.Add(1f, Localizer.Translate(Decode("", "âËw×\u001F]"), 0, false));
        _appearanceComboBox4.Items.Add(1.3f, Localizer.Translate(Decode("", "\u00A0â°,t4Çïæ³½"), 0, false));
        _appearanceComboBox4.Items.Add(1.6f, Localizer.Translate(Decode("£\u0087\u0094\u0090kl<IRBHPN&$2=,H!\u0015\tåì", ""), 0, false));
        AddComboBox(box, _appearanceComboBox4, PreferencesPage.Appearance, Decode("t_/-=71", "\u0087o\u001B!5\u0096÷·ûÞ"), Decode("", ""), OnAppearanceOptionChanged, 20);

        _appearanceComboBox5 = CreateComboBox();
        // The first entry uses DefaultZoom as its value, followed by the fixed values 100 and 120.
        // The Translate numbers 1, 2 and 3 follow display order.
        _appearanceComboBox5.Items.Add(DefaultZoom, Localizer.Translate(Decode("EanzrC\u0005bK%!+'9\r\t\u0014\u000BQÇùàúÁÁÝÒÐ±¿\u0095µ\u008F\u009C¼\u009F\u0087`", "ûÚ¶s\u0018ÚcL|e"), 1, false));
        _appearanceComboBox5.Items.Add(100, Localizer.Translate(Decode("¬\u0086\u0097\u0091jk=JSMISO!%1<\u0013I/\u0001\u0008âéùõúÈÙÇý\u00AD§¤\u0084·\u009F\u0089", ""), 2, false));
        _appearanceComboBox5.Items.Add(120, Localizer.Translate(Decode("rT%'=>N7\u001C\u0010\u001AæøôöüÃÞ\u009Aú¶½±´¶\u0088\u0089\u009D\u008EqO\u007FyjvEI_", "`\\û}8.<(\u0011"), 3, false));
        AddComboBox(box, _appearanceComboBox5, PreferencesPage.Appearance, Decode("", ""), Decode("\t;\"<\u0007\u0003\u001F\u001CîóýÓóÍÞâÑÅ£", ""), OnAppearanceOptionChanged, 20);

        var appearanceRow = new HBox { MarginLeft = 20 };
        // The check box and link share one row indented 20. The link is packed after the row is
        // already in box, which still works because the row is a container that can still take
        // children.
        _appearanceCheckBox1 = CreateCheckBox(PreferencesPage.Appearance, Decode("", "\u000FS¬×\\8\u009D.\u000BG"), Decode("\t$++\t\00\u001AöìÖøìÈÍÇô®¼ª¥", "\r`\u0016Æ§þ¸E"), 0);
        appearanceRow.PackStart(_appearanceCheckBox1);
        box.PackStart(appearanceRow);
        _appearanceLink = new LinkLabel
        {
            Text = Localizer.Translate(Decode("ù\u00ADª¾¶\u0087É¾\u0087\u0099bn`|NDKF\u0012\0?\",0\u000B)\u0015\u000FçÏÿåóÄØýÕµ\u00AD¼", ""), 1, false),
            VerticalPlacement = WidgetPlacement.Center,
            MarginLeft = 5,
            MarginTop = 2
        };
        _appearanceLink.NavigateToUrl += (sender, e) => UrlLauncher.Open(Decode("½¨\u0097\u009AË×/pyb2WBTZM'$:u\u0001\u0006\u001DX\u001AêïàµÅÉÛÓ\u0090°¢¿¼Í\u0081\u0081\u0087\u0091e\u007F?pNAA", ""), true);
        appearanceRow.PackStart(_appearanceLink);

        // The entry is indented 40, deeper than the 20 row above it, and requests a width of 150.
        // Its 2 top and bottom margins are replaced on macOS just below.
        _appearanceTextEntry = new PreferenceTextEntry { WidthRequest = 150, MarginLeft = 40, MarginRight = 40, MarginTop = 2, MarginBottom = 2 };
        // On macOS the entry gets 5 above and 7 below instead of 2 and 2. The Assistant key
        // entries receive the same adjustment.
        if (SystemInfo.IsMacOS)
        {
            _appearanceTextEntry.MarginTop = 5;
            _appearanceTextEntry.MarginBottom = 7;
        }
        box.PackStart(_appearanceTextEntry);
        // The info label is created without text, and nothing in this method sets it.
        _appearanceInfoLabel = new PreferenceLabel { MarginLeft = 40 };
        box.PackStart(_appearanceInfoLabel);

        AddSectionHeader(box, Decode("bDUW-.~\u0007,\0\n\u0016\u0008äæìóî\u008AêÜÐ\u00AD¦º¼³\u008D", ""), false);
        _appearanceCheckBox2 = CreateCheckBox(PreferencesPage.Appearance, Decode(":ìàýöêÌÃÝ", ""), Decode("ÔòÊÇÐÌÚ\u0085¸¦¨\u008D\u009B", "éwÏd"), 0);
        AddOption(box, _appearanceCheckBox2, true);
        _appearanceCheckBox3 = CreateCheckBox(PreferencesPage.Appearance, Decode("ÊüðÍÆÚÜÓ\u00AD", "y8bw"), Decode("", ""), 0);
        AddOption(box, _appearanceCheckBox3, true);
        _appearanceCheckBox4 = CreateCheckBox(PreferencesPage.Appearance, Decode("tR*'0,6\t\u0003", "Ån\u008Buøá®¸"), Decode("ÍåôòÕÄÆÑÕ°\u0087»·\u0085\u0094¡\u009B´k}wk", "\u001D\u001Bð\\\t\u008AKòà"), 0);
        AddOption(box, _appearanceCheckBox4, true);

        AddSectionHeader(box, Decode("", "ÉJ1\u0016÷\u0010JÌK"), false);
        _appearanceCheckBox5 = CreateCheckBox(PreferencesPage.Appearance, Decode("", ""), Decode("?\u0013çççýÅóÇÁÐ¦", ""), 0);
        AddOption(box, _appearanceCheckBox5, true);
        _appearanceCheckBox6 = CreateCheckBox(PreferencesPage.Appearance, Decode("", ""), Decode("yY])97?-\t\r\u0013\u0011", ""), 0);
        _appearanceCheckBox6.MarginLeft = 20;
        AddOption(box, _appearanceCheckBox6, true);
        _appearanceCheckBox7 = CreateCheckBox(PreferencesPage.Appearance, Decode("", "2NÙY\u000B¿\u0006"), Decode("6ãùàòúéÅÝÑ²", ""), 0);
        AddOption(box, _appearanceCheckBox7, true);
        _appearanceCheckBox8 = CreateCheckBox(PreferencesPage.Appearance, Decode("", "þÙU\u009Ai"), Decode("", ""), 0);
        AddOption(box, _appearanceCheckBox8, true);
        _appearanceCheckBox9 = CreateCheckBox(PreferencesPage.Appearance, Decode("\u0016\0\r\u0017\u001FóÉáòÛËÄÆÜ²", ""), Decode("|^[W+'6>,\r\u0001\u0002\u0014ëåá", ""), 0);
        AddOption(box, _appearanceCheckBox9, true);
        _appearanceCheckBox10 = CreateCheckBox(PreferencesPage.Appearance, Decode("", "Û\u001BåØµÂ¼\u0001\u009D+"), Decode("j@TRn7%%;\u0015\r-\u0017\u001Eïçû÷ËÔïÛØ\u0096¤½±±\u008D\u0088\u0090¶fdeqpH^", "cAå\u0097ånX§"), 0);
        AddOption(box, _appearanceCheckBox10, true);

        AddSectionHeader(box, Decode("YMJ^V'i\u001E'9\u0005\u000F\u0003\u001D\u0011åèçµíÙÄÞÑ«¿", ">\u0090\",ÎùE"), false);
        _appearanceCheckBox11 = CreateCheckBox(PreferencesPage.Appearance, Decode("±vy}tLZ", "2iÍ\u0095Îï+Øõù:Ï\u0098*"), Decode("", "ûb¶Ghº"), 0);
        AddOption(box, _appearanceCheckBox11, true);
        _appearanceCheckBox12 = CreateCheckBox(PreferencesPage.Appearance, Decode("1õøúõÏÛ", "ªî»)ýá\u0002Q¦¶â\n"), Decode("ÀýûùÎÉÊÀÍ\u0091²¡¡¹\u0090", "f\u008Bì¢`\u008F"), 0);
        AddOption(box, _appearanceCheckBox12, true);
        _appearanceCheckBox13 = CreateCheckBox(PreferencesPage.Appearance, Decode("", "Á>\u00982g"), Decode("", "`¸\u0090*ÕÞ"), 0);
        AddOption(box, _appearanceCheckBox13, true);
        _appearanceCheckBox14 = CreateCheckBox(PreferencesPage.Appearance, Decode("]iTNA[O", ""), Decode("Cg{I@PR$+$", "\t»²\u0098"), 0);
        AddOption(box, _appearanceCheckBox14, true);
        _appearanceCheckBox15 = CreateCheckBox(PreferencesPage.Appearance, Decode("µr}yxpV", "b«+Á"), Decode("´\u0095anbTrGzYWQ#\u0003!6\0\u000C\u0002%\u001BæãôôÈÜÆÙÓ", ""), 0);
        AddOption(box, _appearanceCheckBox15, true);
        _appearanceCheckBox16 = CreateCheckBox(PreferencesPage.Appearance, Decode("", ""), Decode("\u001A4\u0012\r\u001D\u00021íåùÌÐÈÀðÄ·¸°»«¥\u0085\u009D\u0097g^ywjAE@", "t2eG²\u0003§ó"), 0);
        AddOption(box, _appearanceCheckBox16, true);

        // box now targets the right column, and the first header there again receives true.
        box = appearanceRight;
        AddSectionHeader(box, Decode("", ""), true);
        _appearanceCheckBox17 = CreateCheckBox(PreferencesPage.Appearance, Decode("=éôþùýÚ", "<Ö\u009AËôo"), Decode("n,-5%2\u000C\u0002\u00164îúâ÷ñèÂÜÒ³", "uâkw\u0090ñÑ\u0083"), 0);
        AddOption(box, _appearanceCheckBox17, true);
        _appearanceCheckBox18 = CreateCheckBox(PreferencesPage.Appearance, Decode("äÎÝÅÐ¢³", ""), Decode("@|NCKGi-.4*,\u0005\u0002\u0006\u001EÃúÙãÿÉÅÐÉ", "6\\[$º\u0094\u009A5\u000Fàý³ð"), 0);
        AddOption(box, _appearanceCheckBox18, true);
        _appearanceCheckBox19 = CreateCheckBox(PreferencesPage.Appearance, Decode("ºo~dwCP", "\u0015Ò9Ý"), Decode("", "!;\u0003ñTr\u009BßÉ©Të¶"), 0);
        AddOption(box, _appearanceCheckBox19, true);
        _appearanceCheckBox20 = CreateCheckBox(PreferencesPage.Appearance, Decode("¨\u009A\u0089reqn", "¤ìÍ\u008DÛ1mö!i\u008D"), Decode("º\u0090emBwoOO]N.\u0010&02*\u0004\u0010\u001B\u000Bïûñ", "PÎÍ\u0006"), 0);
        _appearanceCheckBox20.MarginLeft = 20;
        AddOption(box, _appearanceCheckBox20, true);

        AddSectionHeader(box, Decode("ÃçôðÌÍ\u009FèÍ£«±©\u0087\u0087\u0093\u0092\u008D(Xg~P`^C[7*29\u0004", ""), false);
        _appearanceCheckBox21 = CreateCheckBox(PreferencesPage.Appearance, Decode("º\u0085\u0098wE}nDZIW^!", "H¦%Û\u0010Ã\u00ADg\u0002("), Decode("", ""), 0);
        AddOption(box, _appearanceCheckBox21, true);
        _appearanceCheckBox22 = CreateCheckBox(PreferencesPage.Appearance, Decode("", ""), Decode("", ">äiVÎß"), 0);
        AddOption(box, _appearanceCheckBox22, true);
        _appearanceCheckBox23 = CreateCheckBox(PreferencesPage.Appearance, Decode("Ñø÷ëéÉÚÐÎ¥«²½", "y\"þé·F\u009F®Ø"), Decode("þÖÉµ§½³\u009E\u0091\u0099\u0081\u0096sIarNGY]U,u", "úû¡\u0014"), 0);
        AddOption(box, _appearanceCheckBox23, true);

        // CreateInfoLabel takes a page, two decoded strings and OnSelectionChanged. The returned
        // widget gets 3 above and 3 below before AddOption places it.
        var appearanceLabel1 = CreateInfoLabel(PreferencesPage.Appearance, Decode("", "i£\u00ADéaÐ4zCÝ4DN"), Decode("÷¤¦»¿²\u008A\u008E\u0096\u00ADigzquPeST%4", ""), OnSelectionChanged);
        appearanceLabel1.MarginBottom = 3;
        appearanceLabel1.MarginTop = 3;
        AddOption(box, appearanceLabel1, true);
        // The two combos that follow info labels are indented 20 and placed with AddOption instead
        // of AddComboBox. This method therefore gives them no page, decoded strings or change
        // handler of their own.
        _appearanceComboBox6 = CreateComboBox();
        _appearanceComboBox6.MarginLeft = 20;
        _appearanceComboBox6.Items.Add(Localizer.Translate(Decode("", ""), 1, false));
        _appearanceComboBox6.Items.Add(Localizer.Translate(Decode("=éæâúû\u008DúÃÝÙ£¿±µ\u0081\u008C\u0083Ù³cc`rMGUSj-#&=\t\u001C!\u0017\u0010áø", ""), 2, false));
        _appearanceComboBox6.Items.Add(Localizer.Translate(Decode("", ""), 3, false));
        AddOption(box, _appearanceComboBox6, true);

        var appearanceLabel2 = CreateInfoLabel(PreferencesPage.Appearance, Decode("", "1\u001AY.×m$_ô\u001D¦\u00948]ý"), Decode("", "bv\u009CYÝD\u0016Oa"), OnSelectionChanged);
        appearanceLabel2.MarginBottom = 3;
        appearanceLabel2.MarginTop = 3;
        AddOption(box, appearanceLabel2, true);
        _appearanceComboBox7 = CreateComboBox();
        _appearanceComboBox7.MarginLeft = 20;
        _appearanceComboBox7.Items.Add(Localizer.Translate(Decode("", "¹õù)Ø§\u00A0"), 1, false));
        _appearanceComboBox7.Items.Add(Localizer.Translate(Decode("", "¼\u0081xìÔ%&1~\u008F°"), 2, false));
        AddOption(box, _appearanceComboBox7, true);

        AddSectionHeader(box, Decode("`BSU/ `\u0005.\u0006\u000C\u0014\n\u001Aèîñè\u008CùÂÞÐ±¥½½", "vAà\u008Bpþæ\u008F\u000C]"), false);
        _appearanceComboBox8 = CreateComboBox();
        // One item is added per FontCatalog entry, in catalog order, using only the entry's Name.
        // An empty catalog leaves the combo with no items.
        foreach (var fontName in Ixlerio.FontCatalog.Default.Entries.Select(entry => entry.Name))
        {
            _appearanceComboBox8.Items.Add(fontName);
        }
        // This combo and the next report changes through OnOptionChanged, unlike the left-column
        // combos.
        AddComboBox(box, _appearanceComboBox8, PreferencesPage.Appearance, Decode("", ":8Ç\u0019\tÊí\u0093[)"), Decode("xNQX\u0017\"(<", "\u0016dgF1ýw5%(ée*è¶"), OnOptionChanged, 20);

        _appearanceComboBox9 = CreateComboBox();
        _appearanceComboBox9.Items.Add(Localizer.Translate(Decode("+\u001F\u001Cèäõ·ðÕËÓÙ±¯¿»º\u0095Ã¤\u0094q~cyvR", "¨ÃÍ5F§bß¾"), 0, false));
        _appearanceComboBox9.Items.Add(Localizer.Translate(Decode("", ""), 0, false));
        AddComboBox(box, _appearanceComboBox9, PreferencesPage.Appearance, Decode("©saabtJL", "¦äÀ\u00AD"), Decode("k#.5\u0018,\u000C\t\u001D\u000Eàüæùó", "»;Ví§"), OnOptionChanged, 20);

        _appearanceCheckBox24 = CreateCheckBox(PreferencesPage.Appearance, Decode("÷ÜÜÒ·£¿¿", ""), Decode("", "£b\u0081Ç*!ÇkS9"), 0);
        AddOption(box, _appearanceCheckBox24, true);
        _appearanceCheckBox25 = CreateCheckBox(PreferencesPage.Appearance, Decode("\"\u000BééúüòÄ", "ß±\u0086ZHÌ\u0087"), Decode("ZtBDZRX\u0008*0<\u000C", "Â@\u0086\u0089"), 0);
        AddOption(box, _appearanceCheckBox25, true);
        _appearanceCheckBox26 = CreateCheckBox(PreferencesPage.Appearance, Decode("@ewKXZT&", "Oáûâ_ç°F01¨ÎfÁ¼\u0085ñ\u0085"), Decode("\u0005=9\r\u001D\u000B\u00131íåùêáÉÊøÙ\u00AD¾¸·±\u0095", ""), 0);
        AddOption(box, _appearanceCheckBox26, true);
        _appearanceCheckBox27 = CreateCheckBox(PreferencesPage.Appearance, Decode("üÁÓ¯¼¦¸º", "\u001Fëf;5@ò!"), Decode("ÀþôòÐÈÖûµ¼®µµ\u0089\u008E\u009C\u008Dr", "Ë\r\u008B%ôSFm"), 0);
        AddOption(box, _appearanceCheckBox27, true);
        _appearanceCheckBox28 = CreateCheckBox(PreferencesPage.Appearance, Decode("", "³9pü\u0004°\u0086Sä\u0085=ô>÷"), Decode("\\{}OPo[X\u000C8!0>\u0008", "ÆG\u0092j²¨191"), 0);
        AddOption(box, _appearanceCheckBox28, true);
        _appearanceCheckBox29 = CreateCheckBox(PreferencesPage.Appearance, Decode("", ""), Decode("KybqAIfP]'/#", ""), 0);
        AddOption(box, _appearanceCheckBox29, true);

        AddSectionHeader(box, Decode("<\u0016çáûü\u008CùÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ¾iecxNI]R", "x\u0003m\u008F·ùé\u00AD"), false);
        _appearanceCheckBox30 = CreateCheckBox(PreferencesPage.Appearance, Decode("íÙÕ³¨¾¹\u00AD\u0082", ""), Decode("âÒÎ©\u00AD°¿´º£", ""), 0);
        AddOption(box, _appearanceCheckBox30, true);
        _appearanceCheckBox31 = CreateCheckBox(PreferencesPage.Appearance, Decode("ÎøòÒËßÖÌ¡", ""), Decode("âØ³³«\u0082µ\u0097\u0082\u009E\u008DtAagqB^EQQ!", "ê3ÏÄT\"\u0081DO@\nG\\"), 0);
        AddOption(box, _appearanceCheckBox31, true);
        _appearanceCheckBox32 = CreateCheckBox(PreferencesPage.Appearance, Decode("", ".Cyõ"), Decode("6\u000C\u0007\u000FçÞùãöÊÙÇù®¤\u00A0¤®", "G:Ó\u0011¸PÐ/Ó"), 0);
        AddOption(box, _appearanceCheckBox32, true);

        // Assistant page
        var assistantBox = new VBox { Spacing = 0, Margin = 15 };
        var assistantTab = _tabView.AddTab(Localizer.Translate(Decode("", "§=\u0006ôÍ[\u00887Ø(ACà\u009Dì"), 0, false), assistantBox);
        box = assistantBox;
        AddSectionHeader(box, Decode("", "Â(G#\u0090¿"), true);

        // The three items are fixed and translated with 0. This combo and every other AddComboBox
        // call on the Assistant page report changes to OnSelectionChanged.
        _assistantComboBox1 = CreateComboBox();
        _assistantComboBox1.Items.Add(Localizer.Translate(Decode("3\u0017äàüý\u008FøÝÓÛ¡¹··\u0083\u0082\u009DÛ½h|s`S", "}ä+é\\\u001Cf\u0082"), 0, false));
        _assistantComboBox1.Items.Add(Localizer.Translate(Decode("ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐIcxbd[URk5(2.\u0004\u001B", "~ì¬h¯P7>\u001A"), 0, false));
        _assistantComboBox1.Items.Add(Localizer.Translate(Decode("3\u0017äàüý\u008FøÝÓÛ¡¹··\u0083\u0082\u009DÛ²a}wk", ""), 0, false));
        AddComboBox(box, _assistantComboBox1, PreferencesPage.Assistant, Decode("", "\u000Cå\u001AT^Ô|#ø;ï\u00087Y"), Decode("", "\u0086ÀÃI\u0012$¤"), OnSelectionChanged, 20);

        _assistantComboBox2 = CreateComboBox();
        // These items are enum member names from ToString, not translated text, so the shown and
        // selected strings are the identifiers themselves.
        _assistantComboBox2.Items.Add(PreferenceOptions.ProcessingMode.Balanced.ToString());
        _assistantComboBox2.Items.Add(PreferenceOptions.ProcessingMode.Fast.ToString());
        _assistantComboBox2.Items.Add(PreferenceOptions.ProcessingMode.Precise.ToString());
        // The && stops evaluation when no device is selected, so Single runs only for a real
        // device id. Single then requires exactly one device with that id and throws
        // InvalidOperationException for none or for several. With NoneId the combo holds three
        // items; with a selected device that supports acceleration it holds four.
        if (AppSettings.SelectedDevice != Hardware.Device.NoneId
            && AppSettings.Computing.Devices.Single(device => device.Id == AppSettings.SelectedDevice).SupportsAcceleration)
        {
            _assistantComboBox2.Items.Add(PreferenceOptions.ProcessingMode.Accelerated.ToString());
        }
        AddComboBox(box, _assistantComboBox2, PreferencesPage.Assistant, Decode("<\0\u0013\u001Fñéà", "sÌOÙ\u0019"), Decode("Cm@JF\\\u0003//;2\u0006\u0006", ""), OnSelectionChanged, 20);

        // This header, check box and note exist only on macOS. Elsewhere this method leaves
        // _assistantCheckBox1 unassigned.
        if (SystemInfo.IsMacOS)
        {
            AddSectionHeader(box, Decode("", "è'\u0018°a?R\tá5"), false);
            _assistantCheckBox1 = CreateCheckBox(PreferencesPage.Assistant, Decode("7\u000B\u0007\u001AìøüùñÅÈ", "\u0003³`PJ6Q[\u0089Ý\n"), Decode("", ""), 0);
            AddOption(box, _assistantCheckBox1, true);
            AddNote(box, Decode("ãÇÔÐ¬\u00ADÿ\u0088\u00AD\u0083\u008B\u0091\u0089fdr}l\u0008n[U1,\"!; \u0002\u0016\u0008æñÊîíÈÊÛ×¥£", "ÝØe\u008BÛ\u0008ØE&ò\u0012R?\u001B"));
        }

        AddSectionHeader(box, Decode(" \u0002\u0013\u0015ïà\u00A0ÅîÆÌÔÊÚ¨®±¨Ì¥\u009F\u0094\u009FjdnzV@_Y", ""), false);
        _assistantComboBox3 = CreateComboBox();
        // One item is added per supported language code, in the order the localizer lists them.
        foreach (var language in Localizer.SupportedLanguages)
        {
            // For the automatic entry, a decoded string is joined with AutomaticLanguage before
            // translating, so the text passed to Translate includes that token. Every other code
            // is shown by its CultureInfo English name, and new CultureInfo throws
            // CultureNotFoundException for a name it does not recognise.
            _assistantComboBox3.Items.Add(language == Localizer.AutomaticLanguage
                ? Localizer.Translate(Decode("", "0\u001B Æy0ã¡") + Localizer.AutomaticLanguage, 0, false)
                : new CultureInfo(language).EnglishName);
        }
        AddComboBox(box, _assistantComboBox3, PreferencesPage.Assistant, Decode("¿\u0095ah|~dDXZU/", "-\u0019ý¯3õMPñ"), Decode("\u007FS0. ?\u0001\u0004\u000B9\u001DííäùøÃ", ""), OnSelectionChanged, 20);

        _assistantComboBox4 = CreateComboBox();
        // Same construction as the previous combo, but over LanguageCatalog.Codes, a separate list
        // that need not match the localizer's.
        foreach (var language in Ixlerio.LanguageCatalog.Codes)
        {
            _assistantComboBox4.Items.Add(language == Localizer.AutomaticLanguage
                ? Localizer.Translate(Decode("\u0083§´°\u008C\u008Dß¨rbhpnFDR]Lh", "") + Localizer.AutomaticLanguage, 0, false)
                : new CultureInfo(language).EnglishName);
        }
        AddComboBox(box, _assistantComboBox4, PreferencesPage.Assistant, Decode("VNKNZT>*&0\u000F\t", "{¯c\u008BÔ~c"), Decode("cG[) 02\u0004\u000B\u0004:\u001CêìçøÇÂ", ""), OnSelectionChanged, 20);
        if (SystemInfo.IsMacOS)
        {
            // On macOS this combo is still built and filled, but it is made insensitive and a note
            // is added below it.
            _assistantComboBox4.Sensitive = false;
            AddNote(box, Decode("", "©Þ¶è=õ}\u0018»\u0093TÀ^Þ"));
        }

        AddSectionHeader(box, Decode("£\u0087\u0094\u0090kl<IRBHPN&$2=,H>\0\u0014ðè÷ò", "\u0018\u008EìT§ê4"), false);
        AddNote(box, Decode("\u009B\u008F\u008C\u0098\u0094d$Ajz@HF^,*5$p'\u001E\u0012\u0013ïÎàúùÁÙþÖ£¦º¼³\u008D", ""));

        // The first key row, indented 20, pairs a 400 wide entry with a button.
        var assistantKeyRow1 = new HBox { MarginLeft = 20 };
        _assistantTextEntry1 = new PreferenceTextEntry { WidthRequest = 400 };
        if (SystemInfo.IsMacOS)
        {
            _assistantTextEntry1.MarginTop = 5;
            _assistantTextEntry1.MarginBottom = 7;
        }
        // ReadOnly stops the user from typing into the entry. This method wires no click handler
        // to the button beside it.
        _assistantTextEntry1.ReadOnly = true;
        assistantKeyRow1.PackStart(_assistantTextEntry1);
        _assistantButton1 = new PreferenceButton(Localizer.Translate(Decode("", "\u0080·9â"), 0, false));
        assistantKeyRow1.PackStart(_assistantButton1);
        assistantBox.PackStart(assistantKeyRow1);

        // This option row and the two below get a 5 bottom margin on Windows and none elsewhere.
        // The first Advanced row follows the same rule.
        var assistantOptionRow1 = new HBox { MarginLeft = 20 };
        _assistantCheckBox2 = CreateCheckBox(PreferencesPage.Assistant, Decode("AmOUORY", "ÞP8ª\u0098\u0011e"), Decode("", ""), 0);
        assistantOptionRow1.PackStart(_assistantCheckBox2);
        assistantBox.PackStart(assistantOptionRow1);
        assistantOptionRow1.MarginBottom = SystemInfo.IsWindows ? 5 : 0;

        var assistantKeyRow2 = new HBox { MarginLeft = 20 };
        _assistantTextEntry2 = new PreferenceTextEntry { WidthRequest = 400 };
        if (SystemInfo.IsMacOS)
        {
            _assistantTextEntry2.MarginTop = 5;
            _assistantTextEntry2.MarginBottom = 7;
        }
        _assistantTextEntry2.ReadOnly = true;
        assistantKeyRow2.PackStart(_assistantTextEntry2);
        // The second key row repeats the first: a read-only 400 wide entry with the macOS margin
        // change, followed by a button with no handler wired here.
        _assistantButton2 = new PreferenceButton(Localizer.Translate(Decode("\u008F»¸\u008C\u0088\u0089Û¬vnt|RB@VY0d\u0002=3\u0003\u000E\0=íåôòì", "ót\u008FÓíôlN\u0098ü¥\u0006\t:Æk¨s%"), 0, false));
        assistantKeyRow2.PackStart(_assistantButton2);
        assistantBox.PackStart(assistantKeyRow2);

        AddSectionHeader(box, Decode("", "¯\u0089ñúã¢¯"), false);
        var assistantOptionRow2 = new HBox { MarginLeft = 20 };
        _assistantCheckBox3 = CreateCheckBox(PreferencesPage.Assistant, Decode("", "\u0013×þB^X\u0097rÆ"), Decode("UtkEnLRHkZ4;1)", "I¹~~¨dQ\u0082"), 0);
        assistantOptionRow2.PackStart(_assistantCheckBox3);
        assistantBox.PackStart(assistantOptionRow2);
        assistantOptionRow2.MarginBottom = SystemInfo.IsWindows ? 5 : 0;

        // This row is indented 40, under the 20-indented check box above it. It holds a label, a
        // 300 wide entry, a second label and a narrow 45 wide entry.
        var assistantServerRow = new HBox { MarginLeft = 40 };
        _assistantLabel1 = new PreferenceLabel(Localizer.Translate(Decode("", ""), 0, false));
        assistantServerRow.PackStart(_assistantLabel1);
        _assistantTextEntry3 = new PreferenceTextEntry { WidthRequest = 300 };
        assistantServerRow.PackStart(_assistantTextEntry3);
        _assistantLabel2 = new PreferenceLabel(Localizer.Translate(Decode("LfwqKL\u001Ci2\"(0.\u0006\u0004\u0012\u001D\u000C¨ÝæôÚÐàØÌ±", ""), 0, false));
        assistantServerRow.PackStart(_assistantLabel2);
        _assistantTextEntry4 = new PreferenceTextEntry { WidthRequest = 45 };
        assistantServerRow.PackStart(_assistantTextEntry4);
        assistantBox.PackStart(assistantServerRow);

        var assistantOptionRow3 = new HBox { MarginLeft = 20 };
        _assistantCheckBox4 = CreateCheckBox(PreferencesPage.Assistant, Decode("»\u0080\u0096yq\\siPB\\^3", "Í\u000B4Þv4"), Decode("V\u007F{c[{UFK,>6) \u001D\u001B\u001E\u0018êÿûúÁÓÇÚÒ", ""), 0);
        assistantOptionRow3.PackStart(_assistantCheckBox4);
        assistantBox.PackStart(assistantOptionRow3);
        assistantOptionRow3.MarginBottom = SystemInfo.IsWindows ? 5 : 0;

        // The credentials row, also indented 40, holds a label, a 180 wide text entry, another
        // label and a password entry of the same width.
        var assistantCredentialsRow = new HBox { MarginLeft = 40 };
        _assistantLabel3 = new PreferenceLabel(Localizer.Translate(Decode("", ""), 0, false));
        assistantCredentialsRow.PackStart(_assistantLabel3);
        _assistantTextEntry5 = new PreferenceTextEntry { WidthRequest = 180 };
        assistantCredentialsRow.PackStart(_assistantTextEntry5);
        _assistantLabel4 = new PreferenceLabel(Localizer.Translate(Decode("", ""), 0, false));
        assistantCredentialsRow.PackStart(_assistantLabel4);
        _assistantPasswordEntry = new PreferencePasswordEntry { WidthRequest = 180 };
        assistantCredentialsRow.PackStart(_assistantPasswordEntry);
        assistantBox.PackStart(assistantCredentialsRow);

        // Extensions page
        _extensionsPanel = new ExtensionsPanel(this);
        // The panel receives this window in its constructor and is used directly as tab content,
        // with no page VBox around it and no 15 margin.
        var extensionsTab = _tabView.AddTab(Localizer.Translate(Decode("¬\u0086\u0097\u0091jk=JSMISO!%1<\u0013I%\u0010\u0005áåðêû", ""), 0, false), _extensionsPanel);
        // Refresh runs every time this tab is selected, so the panel's contents are reloaded on
        // each visit rather than only once at build time.
        extensionsTab.Selected += (sender, e) => _extensionsPanel.Refresh();

        // Advanced page
        var advancedBox = new VBox { Spacing = 0, Margin = 15 };
        var advancedTab = _tabView.AddTab(Localizer.Translate(Decode("ÎøùóÉÊ\u009Aë°¬¶²¬\u0080\u0082\u0090\u009Fq'Uon@^ZW$&;71", "\u0082v«å°°6ø)ÈbD"), 0, false), advancedBox);
        box = advancedBox;
        AddSectionHeader(box, Decode("", ""), true);
        AddNote(box, Decode("", "G\u008En\u00ADh4Cl"));

        AddSectionHeader(box, Decode("", "/\u009Fö\u0007Ï9È[¦È"), false);
        _advancedComboBox = CreateComboBox();
        // Each item is a ComboItem that pairs an EndpointKind with a decoded string, one each for
        // Default, Alternative and Custom.
        _advancedComboBox.Items.Add(new ComboItem(PreferenceOptions.EndpointKind.Default, Decode("²uxzwHRJR\u001Dl\u000C\u0002\rMS\u0001\\", "Ö+-Î¥ÐÝ")));
        _advancedComboBox.Items.Add(new ComboItem(PreferenceOptions.EndpointKind.Alternative, Decode("", "¸\u0014Xñ:%M\u007F")));
        _advancedComboBox.Items.Add(new ComboItem(PreferenceOptions.EndpointKind.Custom, Decode("°®R  t", "£\u00A01\u0082äêÜ<èò`È")));
        // This is the only AddComboBox call whose returned row is kept; it is stored in
        // _advancedComboRow.
        _advancedComboRow = AddComboBox(box, _advancedComboBox, PreferencesPage.Advanced, Decode("", "Ívn.èzHYMêë"), Decode("L}VMMU[", "ªB7èì\u000EI\u009EH"), OnOptionChanged, 20);

        var advancedRow1 = new HBox { MarginLeft = 20 };
        // The check box and its link share a row indented 20, in the same layout as the
        // Windows-only Content row.
        _advancedCheckBox1 = CreateCheckBox(PreferencesPage.Assistant, Decode("àÁüÓÉ°¢¼¾\u0093", ""), Decode("gJ%\u0004;&(\u000C\u0007>\u0008\u001AèÌýÐÇÐ", "§h°q%"), 0);
        advancedRow1.PackStart(_advancedCheckBox1);
        var advancedLink = new LinkLabel
        {
            Text = Localizer.Translate(Decode("3\u0017äàüý\u008FøÝÓÛ¡¹··\u0083\u0082\u009DÛ©wnQlSSAXs3/?\u00196-\u0008\r", "\u0003\u0011?$bJ×ªà¾6ª\n"), 1, false),
            VerticalPlacement = WidgetPlacement.Center,
            MarginLeft = 5,
            Visible = true
        };
        advancedLink.NavigateToUrl += (sender, e) => UrlLauncher.Open(Decode("e`oR\u0013\u001F\u0018I2;}.\t\r\r\u0004\u001Cíå¼úÏÊ\u0081ÑÓ\u00A0¹þ·¯\u0083\u0083\u0095\u0092.kaq2MHM\u0016*,<'", "\u00837É\u0088öþ·Y"), true);
        advancedRow1.PackStart(advancedLink);
        box.PackStart(advancedRow1);
        advancedRow1.MarginBottom = SystemInfo.IsWindows ? 5 : 0;

        var advancedRow2 = new HBox { MarginLeft = 40 };
        // A label and a 300 wide entry form a row indented 40, under the check box row above it.
        _advancedLabel = new PreferenceLabel(Localizer.Translate(Decode("2\u0014åçýþ\u008E÷ÜÐÚ¦¸´¶¼\u0083\u009EÚ´so\u007FYvg]]p'0", "Ö\u001FB>yR\u0017"), 0, false));
        advancedRow2.PackStart(_advancedLabel);
        _advancedTextEntry = new PreferenceTextEntry { WidthRequest = 300 };
        advancedRow2.PackStart(_advancedTextEntry);
        box.PackStart(advancedRow2);

        AddSectionHeader(box, Decode("\u009A\u008C\u008D\u009F\u0095e'@e{CIA_/+*%s0\u0019\u001D\u000CâëëæôÌÅÅÑÑ¡", ""), false);
        AddNote(box, Decode("", "ü\u000C\u0012<Ñw\u0002"));
        // The notes and the two check boxes of this section are added alternately, so each check
        // box sits between notes in the order written.
        _advancedCheckBox2 = CreateCheckBox(PreferencesPage.Advanced, Decode("[drQI^\\3/!:(\n\u0004\u0016", "\u001F²\u0097¥©Sáz.\""), Decode("", "ÆGÛô50\u0080×\"\u0089:«\u0097"), 0);
        AddOption(box, _advancedCheckBox2, true);
        AddNote(box, Decode("¸mj~vG\t~GY%/#=1\u0005\u0008\u0007UÆàãöüÉÉûÛ³¬¸·¯\u0081¹\u0097\u0097em}\u007FsCnJI,&';9\u0007", ""));
        _advancedCheckBox3 = CreateCheckBox(PreferencesPage.Advanced, Decode("^cwjDAQH*&?#7\u000B\u000B", ""), Decode("", "\u0094Èwk£"), 0);
        AddOption(box, _advancedCheckBox3, true);
        AddNote(box, Decode("¾kh|xy\u000B|A_'-=33\u0007\u000E\u0001WÄîýôþÏÏå×û©\u0081½¨\u0096¬\u0088\u0087\u0092gdz~F", "F7;BªmØ(h\u0095"));

        // General is selected first as the fallback. The chain below replaces it only for Content,
        // Appearance, Assistant, Extensions or Advanced. This step must come after every AddTab
        // call, because it uses the tab objects those calls returned.
        _tabView.CurrentTab = generalTab;
        if (page == PreferencesPage.Content)
        {
            _tabView.CurrentTab = contentTab;
        }
        else if (page == PreferencesPage.Appearance)
        {
            _tabView.CurrentTab = appearanceTab;
        }
        else if (page == PreferencesPage.Assistant)
        {
            _tabView.CurrentTab = assistantTab;
        }
        else if (page == PreferencesPage.Extensions)
        {
            _tabView.CurrentTab = extensionsTab;
        }
        else if (page == PreferencesPage.Advanced)
        {
            _tabView.CurrentTab = advancedTab;
        }

        // _isInitialized becomes true only after every control is built and the starting tab is
        // chosen.
        _isInitialized = true;
        if (_tabBackground is not null)
        {
            // When a tab background exists, one redraw of the tab view is queued 50 milliseconds
            // later. The callback returns false, so Xwt does not repeat the timeout and the redraw
            // fires once.
            Application.TimeoutInvoke(50, () =>
            {
                _tabView.QueueDraw();
                return false;
            });
        }
    }
}
