/*
 * Builds the entire preferences window in one pass. It sets the window size, installs a
 * TabbedContent with a custom draw handler, then fills six tab pages (generalTab, behaviorTab,
 * appearanceTab, advancedTab, extensionsTab, assistantTab) with combo boxes, sliders, check boxes,
 * entries and links kept in fields of the partial class. Helpers such as CreateCheckBox,
 * CreateComboBox, AddComboRow, AddSliderRow, AddRow, AddHeading and AddNote place each control
 * into whatever container the local variable box points at, so statement order decides layout.
 * Some rows depend on the host platform or on the signed-in account. Finally it selects the
 * requested tab, sets isLoaded and, if a background image exists, schedules one redraw of the
 * tabs.
 */
using System.Globalization;
using System.Linq;

using Xwt;

using Ixlerio.Text;

using WelreLio.Core;
using WelreLio.Core.Accounts;
using WelreLio.Ui;
using WelreLio.Ui.Settings;

namespace WelreLio.Desktop
{
    public partial class PreferencesWindow : BaseWindow, ITabbedWindow
    {
        /// <summary>
        /// Creates every control in a fixed order and returns nothing; the results live only in
        /// fields, so later code that reads or writes settings depends on this having run first.
        /// initialPage picks which tab is shown at the end, with any value not matched below
        /// falling back to the general tab. initialSection is stored in requestedSection, and
        /// PrepareInitialSection is called only when a section was actually given.
        /// </summary>
        void BuildContent(PreferencesPage initialPage = PreferencesPage.General, string initialSection = null)
        {
            // The window title comes from Localizer.GetText applied to the string DecodeText
            // returns; nearly every visible text in this method is produced through the same
            // two-step DecodeText-then-GetText pattern.
            this.Title = Localizer.GetText(DecodeText("ÙÍÊÞÖ§é\u009E§¹\u0085\u008F\u0083\u009Dndkf2wCETZ", "4+vÇ\u0088è\u0019\u00A0º"), 0, false);
            // Fixed starting size of 600 by 650; the column widths requested further down (336 +
            // 233⅓ on the first row, 280 + 280 elsewhere) plus the 15-unit tab margins on both
            // sides are sized to fit inside this width.
            this.Width = 600;
            this.Height = 650;
            // Padding 0 lets the tab container reach the window edges, so spacing comes only from
            // the per-tab Margin values set later.
            this.Padding = 0;
            tabs = new TabbedContent();
            // DrawTabsBackground is installed before any page is added, so it is in place for the
            // first paint; the delayed QueueDraw at the end of the method relies on this handler
            // to show backgroundImage.
            tabs.DrawHandler = DrawTabsBackground;
            this.Content = tabs;
            // InitializeWindow runs after Content is set but before any tab page or field control
            // is created, so it cannot rely on those fields being assigned yet.
            InitializeWindow();
            // PrepareInitialSection is skipped for a null section; requestedSection is assigned
            // right after, so during that call the field still holds whatever value it had before.
            if (initialSection != null)
            {
                PrepareInitialSection();
            }
            requestedSection = initialSection;

            // Each tab page gets its own VBox with zero spacing; vertical gaps between rows come
            // from margins on the individual controls rather than from the box.
            var generalBox = new VBox
            {
                Spacing = 0
            };
            generalBox.Margin = 15;
            TabPage generalTab = tabs.AddPage(Localizer.GetText(DecodeText("ïÛØ¬¨©û\u008C\u0091\u008F\u0097\u009Drb`vyP\u0004}WP-\u000C:?$\u000C\u0015\u001B", ""), 0, false), generalBox);
            // box is the current target container for all helper calls. It is reassigned at each
            // new tab and each column, so moving a statement across one of those reassignments
            // moves the control to a different tab or column.
            VBox box = generalBox;
            // The third argument is true for the first heading of each tab (and of the right
            // appearance column) and false for every later heading, a pattern kept throughout this
            // method.
            AddHeading(box, DecodeText("", "Û\u0012hõ¦Ý"), true);

            var hbox = new HBox
            {
                Spacing = 0
            };
            box.PackStart(hbox);
            var generalTopLeft = new VBox
            {
                Spacing = 0,
                WidthRequest = 336
            };
            // The right column asks for 233 + 1/3 ≈ 233.33 units, so together with the 336-unit
            // left column the row requests about 569.33 units, which fits the 600-wide window
            // minus the 15-unit margins on each side.
            var generalTopRight = new VBox
            {
                Spacing = 0,
                WidthRequest = 233 + 1.0 / 3
            };
            // Passing true lets both columns take extra space when the row is wider than their
            // requested widths.
            hbox.PackStart(generalTopLeft, true);
            hbox.PackStart(generalTopRight, true);

            opacityCombo = CreateComboBox();
            // On Linux one extra item is inserted first, so this combo holds three items there and
            // two elsewhere; any code mapping the selected index to a setting must shift by one on
            // Linux.
            if (App.Desktop.IsLinux())
            {
                opacityCombo.Items.Add(Localizer.GetText(DecodeText("²\u0094d`|}\u000Fx]S[!977\u0003\u0002\u001D[=öþþ", "G¶6Â¼\u0086\u008A~©´ûTO·"), 0, false));
            }
            opacityCombo.Items.Add(Localizer.GetText(DecodeText("", "\u0097µâ¯÷"), 0, false));
            opacityCombo.Items.Add(Localizer.GetText(DecodeText("", "¸F,±¥;yA\u0092e\u0099"), 0, false));
            // AddComboRow receives the container, the combo, the owning page, two DecodeText
            // strings, the label list for this page and the value 20; every general-tab combo uses
            // generalLabels and 20.
            AddComboRow(generalTopLeft, opacityCombo, PreferencesPage.General, DecodeText("", "v£ËcS\u0091\u001C.6{"), DecodeText("\n\r\t\u001E\u001F", ""), generalLabels, 20);

            previewCheckBox = CreateCheckBox(PreferencesPage.General, DecodeText("", ""), DecodeText("o\\W1),\"\n\r\u0005\u0016\u0016÷ÓçáðÆ", ">Nþ\u00A0 \u0084\u009D"), 0);
            previewCheckBox.MarginBottom = 5;
            // Unlike most rows, this one passes HostPlatform.IsWindows instead of true as the last
            // argument, so its behavior differs between Windows and other platforms.
            AddRow(generalTopRight, previewCheckBox, HostPlatform.IsWindows);
            // Although created on the general tab, this check box is registered under
            // PreferencesPage.Behavior, which is what CreateCheckBox receives.
            sizeCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("8\níéá", "³È§Sä¬\u0091²Àg³P"), DecodeText("", "S\u000EìLE\u0097öµ"), 0);
            AddRow(generalTopRight, sizeCheckBox, true);

            AddHeading(box, DecodeText("o[X,(){\u000C\u0011\u000F\u0017\u001D\rãã÷þÑ\u0087àÛÛ½", ""), false);

            // Four items are added in a fixed order; the position of each item is the only thing
            // distinguishing them, since no values are attached.
            behaviourCombo = CreateComboBox();
            behaviourCombo.Items.Add(Localizer.GetText(DecodeText("\0\"35\u000F\0@%\u000EæìôêúÈÎÑÈì\u0087¿¥³\u0084\u0080", ""), 0, false));
            behaviourCombo.Items.Add(Localizer.GetText(DecodeText("ÛÏÌØÔ¥ç\u0080¥»\u0083\u0089\u0081\u009Fljud0jYGV(&*", ""), 0, false));
            behaviourCombo.Items.Add(Localizer.GetText(DecodeText("", ""), 0, false));
            behaviourCombo.Items.Add(Localizer.GetText(DecodeText("8êëý÷ø\u0088ýÆÞ¤¬¢²°\u0086\u0089\u0080ÔLfbz\u007FI|_O2\u0007!3", "\u0005@àV\r\u001A´"), 0, false));
            AddComboRow(box, behaviourCombo, PreferencesPage.General, DecodeText("\u0010++-", "Oõ\u008El"), DecodeText("-\u0015\u0011\u001FðàçÖÀÑÀÃÉ", ""), generalLabels, 20);

            // The slider runs from 0 to 10 and sets no StepIncrement, so its step size is whatever
            // SettingsSlider uses by default.
            animationSlider = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            AddSliderRow(box, animationSlider, PreferencesPage.General, DecodeText("", "\u0098øyÈ\u0001\"7ù"), DecodeText("\u001F\u000B\u0005\u001E\u001BõáàøÎÔÎ×Ý", "uÖ»V)'e\u0012"));

            // 0 to 20000 in steps of 500 gives 41 positions: 0, 500, 1000, … 20000.
            delaySlider = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 20000,
                StepIncrement = 500,
                MarginTop = 8
            };
            // The handler is attached before delayLabel exists, so nothing between here and the
            // assignment of delayLabel may change the slider's value, or UpdateDelayText would run
            // without its label.
            delaySlider.ValueChanged += (sender, e) =>
            {
                UpdateDelayText();
            };
            delayLabel = new SettingsLabel
            {
                WidthRequest = 140
            };
            // Called once directly because ValueChanged only fires on later changes; without this
            // call the label would stay empty until the user moves the slider.
            UpdateDelayText();
            AddSliderRow(box, delaySlider, PreferencesPage.General, DecodeText("ßúøÜ", ""), DecodeText("ÃúÌÍÕÅú\u00A0\u00A0²£", "YV\u0019Ë£\u0090T"), delayLabel);

            AddHeading(box, DecodeText("", ""), false);

            // 0 to 100 in steps of 1 gives 101 positions.
            limitSlider = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 100,
                StepIncrement = 1,
                MarginTop = 8
            };
            // Same ordering as the delay slider: the handler is wired before limitLabel is
            // assigned, so the slider must not change value in between.
            limitSlider.ValueChanged += (sender, e) =>
            {
                UpdateLimitText();
            };
            limitLabel = new SettingsLabel
            {
                WidthRequest = 140
            };
            // Instead of calling UpdateLimitText, the initial text is built here from four
            // concatenated pieces, the third being FormatLimit applied to App.Limits.DefaultLimit;
            // it stays until the first ValueChanged event replaces it through UpdateLimitText.
            limitLabel.Text = string.Concat(Localizer.GetText(DecodeText("\u0093·\u0084\u0080\u009C\u009D,Ybrx@^VT\"-<x\t\u000C\u0004\u0007\u001EèóÍúðÖÇßïÖ¢¹¼", ""), 0, false), DecodeText("JW", ""), $"{FormatLimit(App.Limits.DefaultLimit)}", DecodeText("\u0015", "±}|\u0084©7Ébx7"));
            AddSliderRow(box, limitSlider, PreferencesPage.General, DecodeText("ÞÈÄÙÚ¶\u00A0¿¹", "bß./Ï\u0098r"), DecodeText("ôÏÁÀÛ«¾\u0092·³\u0093\u0080\u009A¬jnep", "»Ê^»yleÜ6\u0084\u0088Àß"), limitLabel);

            speedSlider = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            // AddSliderRow returns the row it created, which is what lets the bottom margin of 6
            // be set on the whole row rather than on the slider.
            AddSliderRow(box, speedSlider, PreferencesPage.General, DecodeText("ÝøøëÂÄÇÉ", "\u0092\u000CwsC¿×t9vt)"), DecodeText("", "_LaÁhÖÊã")).MarginBottom = 6;

            advancedResultsLimitingComboBox = CreateComboBox();
            // Across this combo and the next, GetText receives 1, 2 and 3 for the three items in
            // order, while most other calls in this method pass 0.
            advancedResultsLimitingComboBox.Items.Add(Localizer.GetText(DecodeText("", ""), 1, false));
            advancedResultsLimitingComboBox.Items.Add(Localizer.GetText(DecodeText("", "êæ\u000B5áj"), 2, false));
            advancedResultsLimitingComboBox.Items.Add(Localizer.GetText(DecodeText("ðÒ£¥¿°ðµ\u009E\u0096\u009Cg{uy}@_\u001Dn /\u001F$8\u0017\u000E\u001C\ráóçúò", "\u007F\u001Da¶+a"), 3, false));
            AddComboRow(box, advancedResultsLimitingComboBox, PreferencesPage.General, DecodeText("Re{nEADD", "ÍáÞwºÅ\u0087\u0018²¡X®"), DecodeText("#\u001FâÜáÿÒÍÁÂÜ°¢½·", ""), generalLabels, 20);

            confidentialLimitResultsComboBox = CreateComboBox();
            confidentialLimitResultsComboBox.Items.Add(Localizer.GetText(DecodeText("\n<=\u000F\u0005\u0016V/ôèòþÐÌÞÔÛ¶â\u0087»\u0086¡\u008C\u0099\u0093U~viDF[WI-$<", ""), 1, false));
            confidentialLimitResultsComboBox.Items.Add(Localizer.GetText(DecodeText("pR#%?0p5\u001E\u0016\u001CäúêøþÁØ\u009Cí¡\u00A0\u0087¶³\u008Dº\u0083\u009Dsb`a}WC^V", "\u000EªÚ\u00A0KÑB\u009D[x3"), 2, false));
            confidentialLimitResultsComboBox.Items.Add(Localizer.GetText(DecodeText("", "eñ\u000E>"), 3, false));
            AddComboRow(box, confidentialLimitResultsComboBox, PreferencesPage.General, DecodeText("Wb~mxNYG", "\u001D¥ß`ó\u0008.á"), DecodeText("æØ§\u008E\u00ADº²³\u0098\u0094\u008BeizthJE_", "ïöWtm\u000Cb;"), generalLabels, 20);

            // Second two-column area of the general tab; MarginTop 5 separates it from the stacked
            // rows above, and the two 280-unit columns total 560 units.
            var generalColumns = new HBox
            {
                Spacing = 0,
                MarginTop = 5
            };
            box.PackStart(generalColumns);
            var generalLeft = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            var generalRight = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            generalColumns.PackStart(generalLeft, true);
            generalColumns.PackStart(generalRight, true);

            // The eleven generalOption check boxes are split four into the left column and four
            // into the right, followed by single full-width rows under two more headings.
            generalOption1 = CreateCheckBox(PreferencesPage.General, DecodeText("¤\u009F\u0091sj|oQ", "[ ¡Ó\u00846A°(æi\u0002|"), DecodeText("", "êyfG"), 0);
            AddRow(generalLeft, generalOption1, true);
            generalOption2 = CreateCheckBox(PreferencesPage.General, DecodeText("\u00ADigzquPX", "BþÂõ\u0008"), DecodeText("", "ÄªöRÞ\\¢º\u0003z"), 0);
            AddRow(generalLeft, generalOption2, true);
            generalOption3 = CreateCheckBox(PreferencesPage.General, DecodeText("SfziDBEK", ""), DecodeText("\u00013:4?\u000B\u0007\u0014\u0016\u000BÅâáõÖàÞÓ×¦\u00AD§µ\u0093\u009B", ">¹ðW´\u000Eñï"), 0);
            AddRow(generalLeft, generalOption3, true);
            generalOption4 = CreateCheckBox(PreferencesPage.General, DecodeText("ÍÈÈÛÒÔ·¹", "\u001B\u009E\"½Z¡Ë"), DecodeText("Ue{lq@R[W++ \u0013\u000F", "\"\\±Õæ.9.Á"), 0);
            AddRow(generalLeft, generalOption4, true);
            generalOption5 = CreateCheckBox(PreferencesPage.General, DecodeText("ÖáÿâùÍØÀ", ""), DecodeText("é©§¸\u009A¼\u0086\u008E\u009E¿nzNuiM]Wm((;24\u0017", "\u0006tçXU«\u0089õ"), 0);
            AddRow(generalRight, generalOption5, true);
            generalOption6 = CreateCheckBox(PreferencesPage.General, DecodeText("üÇÙÈ££¦ª", "¤3öÙ\u009D\u0082};só"), DecodeText("", "*/\u001DÖtí"), 0);
            AddRow(generalRight, generalOption6, true);
            generalOption7 = CreateCheckBox(PreferencesPage.General, DecodeText("0\u0003\u001D\u000Cçïúæ", "÷\u0015\nMü\u0080Í>¢µ"), DecodeText("", "Û\u0013/-$ìlµDQÆ\u0087ì6"), 0);
            AddRow(generalRight, generalOption7, true);
            generalOption8 = CreateCheckBox(PreferencesPage.General, DecodeText("î©§º±µ\u0090\u0098", "\u0003ÖI\u0097T,ó\r"), DecodeText("Xg~aEUVL\u00115#?5\u0007=\u0013\u0013àîàÍÅßÚ", ""), 0);
            // generalOption8 is the only column entry here whose row passes HostPlatform.IsWindows
            // instead of true.
            AddRow(generalRight, generalOption8, HostPlatform.IsWindows);

            AddHeading(box, DecodeText("", "Ïam;\u001F\u0001¾!>äEêg«\u008E"), false);
            generalOption9 = CreateCheckBox(PreferencesPage.General, DecodeText("¿\u0093lbc", "Ù\u009F_\u001BÀ\u0012±z}NE½"), DecodeText("?öøçýûêÄÚÐ±", "MzÚÙÂüå"), 0);
            AddRow(box, generalOption9, true);

            AddHeading(box, DecodeText("\u000E893\t\nZ+ðìöòìÀÂÐß²æ\u009B¿°\u0081\u0087\u009B\u0097d", "Êåw\"p¾\u0088\n\u0003"), false);
            generalOption10 = CreateCheckBox(PreferencesPage.General, DecodeText("FpMBB\\R&", "\u0082w\u009C{\""), DecodeText("óÕ·¦·¦\u008F\u008B\u0085\u0086¬hh{rtWe_}I## ", ""), 0);
            AddRow(box, generalOption10, true);
            generalOption11 = CreateCheckBox(PreferencesPage.General, DecodeText("ñÅÞß\u00AD¡¡³", ""), DecodeText("ÊÁÎÙê´¦¼¡¯¬\u0084¼\u0097ncol", "XçãyÀÚÛ¹\u0081¥ãlf¶\u000F"), 0);
            AddRow(box, generalOption11, true);

            var behaviorBox = new VBox
            {
                Spacing = 0
            };
            behaviorBox.Margin = 15;
            // Second tab; from here on box and the helper calls target behaviorBox until the next
            // reassignment.
            TabPage behaviorTab = tabs.AddPage(Localizer.GetText(DecodeText("ßËÈÜØÙë\u009C¡¿\u0087\u008D\u009D\u0093\u0093fi`4cMGWK-$ ", "4¡\u0018\u00AD]b"), 0, false), behaviorBox);
            box = behaviorBox;
            AddHeading(box, DecodeText("", "Ç\u009Aç\nx+\u0085\u00A0ôW'"), true);

            behaviorModeCombo = CreateComboBox();
            // The item texts are kept in fields as well as added to the combo, so other methods
            // can compare or rebuild entries without calling GetText again.
            behaviorModeFirstText = Localizer.GetText(DecodeText("ÿ«¨¼¸¹Ë¼\u0081\u009FdlbrpFI@\u0014\u000E&\u000C:4\u0007\03\u001AôîøðÈËÅÄß×²", "×ûå\u0002h"), 1, false);
            behaviorModeSecondText = Localizer.GetText(DecodeText("", "\u007FüÇÒ"), 2, false);
            behaviorModeCombo.Items.Add(behaviorModeFirstText);
            behaviorModeCombo.Items.Add(behaviorModeSecondText);
            AddComboRow(box, behaviorModeCombo, PreferencesPage.Behavior, DecodeText("FqORI]H0", ""), DecodeText("RJh^P#,\u000F6(\n\u001C\u0014,\u0017éøóóÖ", "\u0012µÆ\u008E,ñ"), behaviorLabels, 20);

            // A row indented by 20 that pairs a check box of fixed width 200 with a button, so the
            // button lines up at the same horizontal position regardless of the check box text
            // length.
            var behaviorOptionRow = new HBox
            {
                MarginLeft = 20
            };
            behaviorOption1 = CreateCheckBox(PreferencesPage.Behavior, DecodeText("÷ÂÞÍØ®¹§", "û·O\u00A0x_\u0012ü\u0096}ø"), DecodeText("½s~`tO}XXK\"$'\u0019\u000E\u0006\u001B\u0013\u0005ðÆ÷÷Õ", "´\u0017þ4]»a\u009C"), 0);
            behaviorOption1.WidthRequest = 200;
            behaviorOptionRow.PackStart(behaviorOption1);
            // The button is only created and packed here; no Clicked handler is attached in this
            // method.
            behaviorOptionButton = new SettingsButton(Localizer.GetText(DecodeText("})&\":;M:\u0003\u001D\u0019ãÿñõÁÌÃ\u0099êª«´¶\u0084«\u0080\u009B\u0090dbwi", ""), 0, false));
            behaviorOptionRow.PackStart(behaviorOptionButton);
            box.PackStart(behaviorOptionRow);

            verticallyCenterListItemsCheckbox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("âÕ«¾µ±\u0094\u0094", "|ôÔpV\u0003]Z"), DecodeText("ãÜÄØÓ¤¸º¹\u0080\u0084\u0083\u008F¾d|zn@DFLX", "\u0095\u0081Ò¸á\t"), 0);
            AddRow(box, verticallyCenterListItemsCheckbox, true);
            useSmallNodesCheckbox = CreateCheckBox(PreferencesPage.Behavior, DecodeText(",\u0017éøóóÖÚ", "ò0¤°¨\u0087mÅÛ"), DecodeText("¯\u0096\u0088m}smEkOFH\0849+\u0003\t \u0013íü÷ÿê", "¤÷låV\u0003\u0014Ûm8Ø"), 0);
            AddRow(box, useSmallNodesCheckbox, true);
            confirmDeletingPhysicalFilesCheckbox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("", "ËªojèØGû\u008F\u0094"), DecodeText("vV7)\":=\u0007-\u0003\u0019\tïùõéÑ", ":\u001B\u0090LÅ>ÍÃ="), 0);
            AddRow(box, confirmDeletingPhysicalFilesCheckbox, true);

            AddHeading(box, DecodeText("õÑÞª¢³õ²\u009B\u0095\u0091\u009BthzxGZ\u001EtQ+864\u0015", "7ùÕªd\u008F Gø}\u0002G"), false);
            behaviorActionCombo = CreateComboBox();
            // Three action texts stored in fields, passed 1, 2 and 3 as the second GetText
            // argument, and added to the combo in that order.
            behaviorActionFirstText = Localizer.GetText(DecodeText("ÕñþÊÂÓ\u0095\u0092»µ±»\u0097\u0089\u009D\u0099gz>Xpa^R]\0&+\u0012/\u000B\u001B4\u0010ìâý", "ï2Ã«~0ÁM[ò\u0081"), 1, false);
            behaviorActionSecondText = Localizer.GetText(DecodeText("\u009A\u008C\u008D\u009F\u0095e'@e{CIA_/+*%s+\u00056\u000BáàÏûøçØÞÈù¯¡±¨", ""), 2, false);
            behaviorActionThirdText = Localizer.GetText(DecodeText("vP!+!2r3\u0018\u0014\u001E\u001AôèúøÇÚ\u009EøÐ\u0081¾²½\u00A0\u0086\u008B²\u008Fj|UsMM\\", "·¿HrsO@\"x³\u0006ñ"), 3, false);
            behaviorActionCombo.Items.Add(behaviorActionFirstText);
            behaviorActionCombo.Items.Add(behaviorActionSecondText);
            behaviorActionCombo.Items.Add(behaviorActionThirdText);
            AddComboRow(box, behaviorActionCombo, PreferencesPage.Behavior, DecodeText("*\u001F\u0019\nàâç", ""), DecodeText("", "º\r\"Ü\u008A¼·"), behaviorLabels, 20);

            behaviorOption5 = CreateCheckBox(PreferencesPage.Behavior, DecodeText("WtL]UYJ", "d\u001Bò¡y\n)"), DecodeText("", "\"\u0089G\u000Bê³ê"), 0);
            AddRow(box, behaviorOption5, true);
            behaviorOption6 = CreateCheckBox(PreferencesPage.Behavior, DecodeText("", ""), DecodeText("*\u0006\ráäæðò×îÔÌÞ¯¡§\u008C\u008A\u008C\u009E¸\u008Ecc}uE", "¤£ÛG-"), 0);
            AddRow(box, behaviorOption6, true);
            behaviorOption7 = CreateCheckBox(PreferencesPage.Behavior, DecodeText("ÐõÏÜÊØÉ", "\u00AD¸¶vkÇ\u0088"), DecodeText("", "Ç\u0016Zõâõº^_A"), 0);
            AddRow(box, behaviorOption7, true);
            behaviorOption8 = CreateCheckBox(PreferencesPage.Behavior, DecodeText("Fc}nDF[", "¼M®LÜ\u001F"), DecodeText("\02\u000E\u001F.\u0002\tåèúôÅÉÚÆý°\u0086¸««", "\u0084WµÁ\u008EµØHQ"), 0);
            AddRow(box, behaviorOption8, true);
            behaviorOption9 = CreateCheckBox(PreferencesPage.Behavior, DecodeText("2\u0017\u0011òèúï", "u¿Yâz\u0082<Ò¬$<Ã÷"), DecodeText("\u007F[U6\t;\"<\u0007\u0003\u001F\u001CîóÃúøÊÌØÛÞ²¤»µ¦\u0088\u0084\u0092¿hi@rOLyYr,?'", "P<~!\u007F\u0007º7,åµ"), 0);
            // MarginLeft 20 indents this check box under the previous ones, the layout used here
            // to show a dependent option.
            behaviorOption9.MarginLeft = 20;
            AddRow(box, behaviorOption9, true);

            AddHeading(box, DecodeText("ñÕ¢¦¾¿ñ¶\u009F\u0091\u009Dfxtv|C^\u001Ax-'$20\u0011<\u0001\u001F÷áêáî", ""), false);

            dockLocationCombo = CreateComboBox();
            // Both dock location texts are stored in fields and added in order, so index 0
            // corresponds to dockLocationFirstText and index 1 to dockLocationSecondText.
            dockLocationFirstText = Localizer.GetText(DecodeText("=éæâúû\u008DúÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u00ADnbcKPLF^[2", "\u001CLñ\u001Fëº"), 0, false);
            dockLocationSecondText = Localizer.GetText(DecodeText("`BSU/ `\u0005.\u0006\u000C\u0014\n\u001Aèîñè\u008CæÀÒÐ", ""), 0, false);
            dockLocationCombo.Items.Add(dockLocationFirstText);
            dockLocationCombo.Items.Add(dockLocationSecondText);
            AddComboRow(box, dockLocationCombo, PreferencesPage.Behavior, DecodeText("uR*?77\u00147\u001C\u0010\nêïæë", ""), DecodeText("*\u00020\u0016èëä×éÐÊÑÑ\u00AD¢\u00A0¡", "\u009FöïÞ*¢*³"), behaviorLabels, 20);

            defaultDockCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("", "GöÜ+Ï&9"), DecodeText("H}wTB@Al1/'1:\u0011\u001E2\u0014ðÚõöìÆÄ", ""), 0);
            AddRow(box, defaultDockCheckBox, true);
            defaultDockStyleCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("rWQ2(:/2\u001B\u0015\u0001\u0017àûà", ""), DecodeText("", "³áÈ\u001C¯QÌük¾\u0090Ó"), 0);
            // Indented by 20 beneath defaultDockCheckBox, placing it visually under that option.
            defaultDockStyleCheckBox.MarginLeft = 20;
            AddRow(box, defaultDockStyleCheckBox, true);

            confirmExitCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("", "\u0005Ñ§S"), DecodeText("", "\u001E\u0013Ãêm}Yú´`w"), 0);
            AddRow(box, confirmExitCheckBox, true);
            savedWindowPositionsCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("öÓ\u00AD¾´¶«¶\u009F\u0091\u008Djofk", "\u001CÁ\u0088OÏ"), DecodeText("²\u0080\u0080\u0081\u00ADajGrTEMX\\-'!", "ôC«ý\u0096"), 0);
            AddRow(box, savedWindowPositionsCheckBox, true);
            resetTextEntryCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("", ""), DecodeText("ñÖ\u00A0¬´³»\u0081®\u0081\u0095uzue", ""), 0);
            AddRow(box, resetTextEntryCheckBox, true);
            resetTextEntryWhenSearchingCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("", "\u0010\u0008abó©"), DecodeText("gDRRZ!)7\u001B\u0015\u001C\u000E\u0015\u0015éîüíðÕËÃÕ¦½", "*uÝ¤úMp'"), 0);
            // Passes HostPlatform.IsMac as the last argument, unlike the surrounding rows that
            // pass true.
            AddRow(box, resetTextEntryWhenSearchingCheckBox, HostPlatform.IsMac);
            doubleBufferedMenusCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("", ""), DecodeText("V\u007FqmKLGxP\u00048';\u0002\0", "*Àv¤PÈ@"), 0);
            AddRow(box, doubleBufferedMenusCheckBox, true);

            AddHeading(box, DecodeText("", ""), false);

            var behaviorColumns = new HBox
            {
                Spacing = 0
            };
            // The two columns are packed into behaviorBox directly; the following statements then
            // switch box to each column in turn.
            behaviorBox.PackStart(behaviorColumns);
            var behaviorLeft = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            var behaviorRight = new VBox
            {
                Spacing = 0,
                WidthRequest = 280
            };
            behaviorColumns.PackStart(behaviorLeft, true);
            behaviorColumns.PackStart(behaviorRight, true);

            box = behaviorLeft;
            useSystemFontsCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("TVAUE", ""), DecodeText("", "aÔ0¡"), 0);
            AddRow(box, useSystemFontsCheckBox, true);
            customFontCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("", "l\u00A0ñ^É"), DecodeText("ïÈÈÞÓ¬¶¶\u008A\u008D\u008D\u0097·\u0093aO|tUMABr*\u000F=,\u0002\u000B\u000B6\u0010êéú", ""), 0);
            AddRow(box, customFontCheckBox, true);

            box = behaviorRight;
            // The replicate check box and its link are created only on Windows; on other platforms
            // advancedFontReplicateCheckBox and advancedFontReplicateLink are not assigned here,
            // so code that touches them must handle that case.
            if (HostPlatform.IsWindows)
            {
                var advancedFontReplicateHBox = new HBox();
                advancedFontReplicateCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("", ""), DecodeText("{YH'#7*!\u0014#\u001A\tðïÔîúÈÙÇ", "TQ\u009Aîbsó"), 0);
                advancedFontReplicateHBox.PackStart(advancedFontReplicateCheckBox);

                // The link is centered vertically with a 5-unit left gap so it sits on the same
                // line as the check box inside advancedFontReplicateHBox.
                advancedFontReplicateLink = new LinkLabel
                {
                    Text = Localizer.GetText(DecodeText("\u0003'40\u000C\r_(\rãëñéÇÇÓÒÍë\u0098¼¯\u0082\u0080\u008A\u0085¼vA|oRMj@X*?!", ""), 1, false),
                    VerticalPlacement = WidgetPlacement.Center,
                    MarginLeft = 5,
                    Visible = true
                };
                // Clicking the link passes a DecodeText string and true to LinkLauncher.Open; the
                // handler captures nothing from the form, so it behaves the same every time.
                advancedFontReplicateLink.NavigateToUrl += (sender, e) =>
                {
                    LinkLauncher.Open(DecodeText("\t\u001C\u001B\u0006G«¤åî×\u0089ÚÝÙ¡¸°±±È\u008E\u009B\u0096,n~{l\tY[N!!5$s\u000C\u0002\u0015\u0015", ")\u00ADµÔ¼É\u0014Â\u0092 é\u008Eç"), true);
                };
                advancedFontReplicateHBox.PackStart(advancedFontReplicateLink);

                AddRow(box, advancedFontReplicateHBox, true);
            }
            // systemFontCheckBox goes into the right column on every platform, below the
            // Windows-only row when that row exists.
            systemFontCheckBox = CreateCheckBox(PreferencesPage.Behavior, DecodeText("ÛïÊÌÂ", "ôØ²\u0014©"), DecodeText("", ""), 0);
            AddRow(box, systemFontCheckBox, true);

            var appearanceBox = new VBox
            {
                Spacing = 0
            };
            appearanceBox.Margin = 15;
            // Third tab; its content is two side-by-side columns, with headings and rows added to
            // appearanceLeft first and appearanceRight later.
            TabPage appearanceTab = tabs.AddPage(Localizer.GetText(DecodeText("\u0014>?\t\u0003\u0014TÑúêðøÖÎÜÚ¥´à\u009B³\u0097\u008F\u0082½dnzzn", ""), 0, false), appearanceBox);
            box = appearanceBox;
            var appearanceColumns = new HBox
            {
                Spacing = 0
            };
            appearanceBox.PackStart(appearanceColumns);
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
            // Unlike the general and behavior columns, these are packed without the expand flag,
            // so they keep their requested 280-unit widths instead of sharing extra space.
            appearanceColumns.PackStart(appearanceLeft);
            appearanceColumns.PackStart(appearanceRight);

            box = appearanceLeft;
            AddHeading(box, DecodeText("#\u0007\u0014\u0010ìí¿ÈíÃËÑÉ§§³²\u00ADË«\u0096\u0094g{q{", "\u008Eî;®fÁ"), true);

            linkStyleCombo = CreateComboBox();
            // Items.Add(value, label) attaches the LinkStyle value to each entry, so the selection
            // can be read back as the enum rather than as an index.
            linkStyleCombo.Items.Add(Ixlerio.LinkStyle.Straight, Localizer.GetText(DecodeText("", "23\u00AD¶:ÀO\u0094û\u0008ü¹\\âõ"), 0, false));
            linkStyleCombo.Items.Add(Ixlerio.LinkStyle.Curved, Localizer.GetText(DecodeText("0\u0012ãåÿð°õÞÖÜ¤ºª¸¾\u0081\u0098Ü´td{\u007F^KGGT.", "gsªîûG/"), 0, false));
            AddComboRow(box, linkStyleCombo, PreferencesPage.Appearance, DecodeText("Wrp@^RV", "JÑ\u000FäZîgn\u0082?"), DecodeText("]yfIX@", ""), appearanceLabels, 20);

            lineSpacingCombo = CreateComboBox();
            // Five line spacing values from 1.2 to 2 in steps of 0.2, each turned into text with a
            // DecodeText format; ToString with only a format uses the current culture, so the
            // decimal separator follows the user's locale.
            lineSpacingCombo.Items.Add(1.2.ToString(DecodeText("jOX", "ËÁ?\u008DüE×k")));
            lineSpacingCombo.Items.Add(1.4.ToString(DecodeText("¸¡¦", "\u009B[/b")));
            lineSpacingCombo.Items.Add(1.6.ToString(DecodeText("öãä", "?\u00995¸´\u0096")));
            lineSpacingCombo.Items.Add(1.8.ToString(DecodeText("ÃÔ2", "FâíÜ?6Á")));
            lineSpacingCombo.Items.Add(2.ToString(DecodeText("\u001B\u001C\t", " \u0005Ü)õ\u0097þÆ")));
            AddComboRow(box, lineSpacingCombo, PreferencesPage.Appearance, DecodeText("", "å\u0096Ì\t"), DecodeText(" \u001A\u0014äÛÿ÷þÍÅÕ", "\u008DÂ¥vêy(Ò"), appearanceLabels, 20);

            textWrappingCombo = CreateComboBox();
            // Four TextWrapping values attached to their labels, from None through Narrow and
            // Medium to Wide.
            textWrappingCombo.Items.Add(TextWrapping.None, Localizer.GetText(DecodeText("Uq~JBS\u0015\u0012;51;\u0017\t\u001D\u0019äû¡ÞôÀÎ", "ê/Ù\u001D\u0011"), 0, false));
            textWrappingCombo.Items.Add(TextWrapping.Narrow, Localizer.GetText(DecodeText("pR#%?0p5\u001E\u0016\u001CäúêøþÁØ\u009Cø¢¨¸°", "\r¡j\u001B~â¦\u008C\u0012¯"), 0, false));
            textWrappingCombo.Items.Add(TextWrapping.Medium, Localizer.GetText(DecodeText("eANZR#e\u0002+\u0005\u0001\u000B\u0007\u0019íéôë±äÈØÔµ", "%1@\u008Al´"), 0, false));
            textWrappingCombo.Items.Add(TextWrapping.Wide, Localizer.GetText(DecodeText("", ""), 0, false));
            AddComboRow(box, textWrappingCombo, PreferencesPage.Appearance, DecodeText(":áå÷ëÁË", "h¢µ¼\u0089"), DecodeText("U``czL_{Z/)", ""), appearanceLabels, 20);

            scaleCombo = CreateComboBox();
            // Scale entries carry float values 1, 1.3 and 1.6 as their item values.
            scaleCombo.Items.Add(1f, Localizer.GetText(DecodeText("", "\u009AW(Á\rAþ¹QëL\u0091"), 0, false));
            scaleCombo.Items.Add(1.3f, Localizer.GetText(DecodeText("ÞÈÉÃÙÚê\u009B\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7mBJ\\I.", "\u0098®\\ö8>\u008Bh©Y"), 0, false));
            scaleCombo.Items.Add(1.6f, Localizer.GetText(DecodeText("¼ifbz{\rzC]Y#?15\u0001\u000C\u0003Y2äþôÿ", "öd_>+.\u0094coÁ"), 0, false));
            AddComboRow(box, scaleCombo, PreferencesPage.Appearance, DecodeText("", "9~í \u0096+¥\r=/öW"), DecodeText("l]XT,\u001F: \u0004", "¯¦Ç\u000B"), appearanceLabels, 20);

            fontSizeCombo = CreateComboBox();
            // The first entry carries defaultFontPercent and the other two the fixed values 100
            // and 120; the second GetText argument runs 1, 2, 3 across the three items.
            fontSizeCombo.Items.Add(defaultFontPercent, Localizer.GetText(DecodeText("", ""), 1, false));
            fontSizeCombo.Items.Add(100, Localizer.GetText(DecodeText("", "f\u0083Ë%ÀkMò"), 2, false));
            fontSizeCombo.Items.Add(120, Localizer.GetText(DecodeText("\u0019\r\n\u001E\u0016ç©ÞçùÅÏÃÝÑ¥¨§õ£\u009D\u0084\u0096\u009Dn`quVZvXP1\u001F: \u0004", "¦V\u008BÔÜí\u0099"), 3, false));
            AddComboRow(box, fontSizeCombo, PreferencesPage.Appearance, DecodeText("", "¸Fgø²\u0090"), DecodeText("", "]\u0013½¢ÕÏ"), appearanceLabels, 20);

            // Indented row holding the custom background check box followed by its link on the
            // same line.
            var customBackgroundRow = new HBox
            {
                MarginLeft = 20
            };
            customBackgroundCheckBox = CreateCheckBox(PreferencesPage.Appearance, DecodeText("öÝÑ£¿µ·", "É0ÃóR\"\u0007\u009D)Hk"), DecodeText("\u0088§ª\u0094\u0088\u0083±\u009DpnTvRJOAr,>4+", "K\u0092\u0084ie%Äl,¨]"), 0);
            customBackgroundRow.PackStart(customBackgroundCheckBox);
            box.PackStart(customBackgroundRow);
            customBackgroundLink = new LinkLabel
            {
                Text = Localizer.GetText(DecodeText("", "PêpÚnõ,\u007F"), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                MarginTop = 2
            };
            // The link's handler passes a DecodeText string and true to LinkLauncher.Open, just
            // like the other link handlers in this method.
            customBackgroundLink.NavigateToUrl += (sender, e) =>
            {
                LinkLauncher.Open(DecodeText("ny`k\u0018\u0006\u001F@I2b'2\u0004\n\u001D\u0017\u0014ê¥ñöÍ\u0088ÊÚß°åµ¹«\u0083À\u0080\u0092no<~pT@UOo >11", ""), true);
            };
            customBackgroundRow.PackStart(customBackgroundLink);
            // The background entry is indented by 40, deeper than the 20-unit row above it, to sit
            // under that check box.
            customBackgroundEntry = new SettingsTextEntry
            {
                WidthRequest = 150,
                MarginLeft = 40,
                MarginRight = 40,
                MarginTop = 2,
                MarginBottom = 2
            };
            // On Mac the entry gets larger top and bottom margins (5 and 7 instead of 2 and 2);
            // the data and backup folder entries below get the same Mac adjustment.
            if (HostPlatform.IsMac)
            {
                customBackgroundEntry.MarginTop = 5;
                customBackgroundEntry.MarginBottom = 7;
            }
            box.PackStart(customBackgroundEntry);
            // Created empty; its text is left to other methods in the partial class.
            customBackgroundInfoLabel = new SettingsLabel
            {
                MarginLeft = 40
            };
            box.PackStart(customBackgroundInfoLabel);

            AddHeading(box, DecodeText("©\u009D\u009Aoev6OTHR^0,>4;\u0016B2\u0014èåîâôËÅ", "í¥û^g[]"), false);
            appearanceOption1 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("êÜÐ\u00AD¦º¼³\u008D", "\u0008°Ô\u001E¶*õ&¹f"), DecodeText("", "\u0004}=]"), 0);
            AddRow(box, appearanceOption1, true);
            appearanceOption2 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("", "³#ð\u009BÛ\r«"), DecodeText("âËÇÛ×\u0080¿£«°\u0094", ""), 0);
            AddRow(box, appearanceOption2, true);
            appearanceOption3 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("", ""), DecodeText("", "ïDÎé"), 0);
            AddRow(box, appearanceOption3, true);

            AddHeading(box, DecodeText("", ""), false);
            appearanceOption4 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("\0*79\u0001\u00193\u0017äÁáúèÆØ", ""), DecodeText("$\u001A\u0018îüôòÊÌØßß", "öI\r õº"), 0);
            AddRow(box, appearanceOption4, true);
            appearanceOption5 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("", ""), DecodeText("", "tM®*!Ò\u0013Æ"), 0);
            // Indented by 20 to sit under appearanceOption4.
            appearanceOption5.MarginLeft = 20;
            AddRow(box, appearanceOption5, true);
            appearanceOption6 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("£\u0097\u0098em}Ws@m]V4\"<", ""), DecodeText("ÙúÒÙÕÓò¬¢¸©", "\u0087Á\u0083Ç4®\"Ì"), 0);
            AddRow(box, appearanceOption6, true);
            appearanceOption7 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("", "ÔnâßGÝ"), DecodeText("", "\u0089\u001CEêû¤üÜ"), 0);
            AddRow(box, appearanceOption7, true);
            appearanceOption8 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("oKTX&8\u00106; \u0002\u001B\u000Fçû", "dH7C"), DecodeText("Vd}qqMHPv''$>1\u000B\u001F", "\u0096Æ¢\u0003ñ"), 0);
            AddRow(box, appearanceOption8, true);
            appearanceOption9 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("CwxDB\\tR'\u000C>7+\u0003\u001F", ""), DecodeText("", "#\u001B¬àQI"), 0);
            AddRow(box, appearanceOption9, true);

            AddHeading(box, DecodeText("", ""), false);
            appearanceOption10 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("ó³¾¸·±\u0095", ""), DecodeText("YqQI@v(&$\u00058\u0008\u000E\u0011\rÁãäôÿÆÄÅìÚ¾¹", ""), 0);
            AddRow(box, appearanceOption10, true);
            appearanceOption11 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("\r9$>1\u000B\u001F", "AÅ\"\u0019\tèè\"Ü"), DecodeText("8õóáÆñÂØÅéÊ©¹±¨", "\u0089=Nd\u0006²_.Hc"), 0);
            AddRow(box, appearanceOption11, true);
            appearanceOption12 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("º\u008Cpb}wS", ""), DecodeText("PmkI\u007FQU#$999)\u0005\u001D\u0011ò", "\u0089³neç6ÒØm{_\u001E"), 0);
            AddRow(box, appearanceOption12, true);
            appearanceOption13 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("3óþø÷ñÕ", ""), DecodeText("ÐúôôóÅÅÑØ©", "þNÕ`ÊÐ\u0003¶áF|"), 0);
            AddRow(box, appearanceOption13, true);
            appearanceOption14 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("¼\u008Av`\u007Fym", "Ò®\"Pñ\n{"), DecodeText("£\u0080\u0095\u0092oK\u007F|ONBZ^\u000C<=5;\u0017>\u0016\u0019îïáÿéÍÄÜ", ""), 0);
            AddRow(box, appearanceOption14, true);
            appearanceOption15 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("èÞÁÕ¬¤¢", "]la|\\"), DecodeText("ò¬ºµ¥ª©\u0085\u009D\u0091Wy\u007Fy[]XA[\"<\u000C>4\u0008\u000F&\u0011ïòéýè", ""), 0);
            AddRow(box, appearanceOption15, true);

            // Switches to the right appearance column; everything until the next tab is added
            // there.
            box = appearanceRight;
            AddHeading(box, DecodeText("\\vGA[\\l\u0019\"28\0\u001E\u0016\u0014âíü¸ÙÍØÂÕ¡¾", "?\u0091«\u009B\\a\u001B>Û"), true);

            pluginDirectoryFolderCheckBox = CreateCheckBox(PreferencesPage.Appearance, DecodeText("", "!\u0018m¹iõ·Jé\u0087"), DecodeText("", "\u008D\u0014÷$G³nrTÜ8"), 0);
            AddRow(box, pluginDirectoryFolderCheckBox, true);
            checkboxInformalPluginMode = CreateCheckBox(PreferencesPage.Appearance, DecodeText("·\u0093qy|vg", "k§)·\u0081!\u0080"), DecodeText("Uk{xFXdV[#?'8\r\u001B\u00156\rÌøòöÈËÜ", "l\u0005ÄÐe)v@0y:\u001B\u001CÆY\u008D"), 0);
            AddRow(box, checkboxInformalPluginMode, true);
            checkboxDoNotLoadPlugins = CreateCheckBox(PreferencesPage.Appearance, DecodeText("·\u0093qy|vg", "jlÃY\u0099N'D\u0081~"), DecodeText("©jfgZ\u007FWGWU6&", "\u0002\u000C.¾²\u00AD\u00ADØÊÕ¯lLc"), 0);
            AddRow(box, checkboxDoNotLoadPlugins, true);
            pluginDirectoryCheckBox = CreateCheckBox(PreferencesPage.Appearance, DecodeText("", ""), DecodeText("nDP^\u000F(\"<:\n\u001B\u001D-éíáßóÅÈÆÐ¶¢", ""), 0);
            // Indented by 20 under the plugin check boxes above it.
            pluginDirectoryCheckBox.MarginLeft = 20;
            AddRow(box, pluginDirectoryCheckBox, true);

            AddHeading(box, DecodeText("?ëèüøù\u008BüÁß§\u00AD½³³\u0087\u008E\u0081×T{jdTJ_WK&&-0", ""), false);

            differentiateImmutableFoldersCheckbox = CreateCheckBox(PreferencesPage.Appearance, DecodeText("¼\u0083\u0092\u008COc`~POQT[", ""), DecodeText("", ""), 0);
            AddRow(box, differentiateImmutableFoldersCheckbox, true);
            makeImmutableFoldersReadOnlyCheckbox = CreateCheckBox(PreferencesPage.Appearance, DecodeText("¸\u0087\u009EqC\u007FlzTKUX'", ""), DecodeText("áÑ¯°\u0082¼²\u0088¾\u0090\u008Agbz\\rsEAMO\u0011$:?\r\u001E", ""), 0);
            AddRow(box, makeImmutableFoldersReadOnlyCheckbox, true);
            showHiddenFilesCheckbox = CreateCheckBox(PreferencesPage.Appearance, DecodeText("", "êFâ=¼¦"), DecodeText("(äûûùïÁèÇË³¨¼\u0094²\u0087¹\u0092\u008Aokb'", ""), 0);
            AddRow(box, showHiddenFilesCheckbox, true);

            // CreateLabel takes the page, two DecodeText strings and a label list; this label and
            // the next use advancedLabels even though they sit on the appearance tab.
            Label symlinkTargetDisplayLabel = CreateLabel(PreferencesPage.Appearance, DecodeText("+öéáÓÏÜÊÄÛ¥¨·", "æv7ég"), DecodeText("", "ûà\u0004¹PÝ\u009FC"), advancedLabels);
            symlinkTargetDisplayLabel.MarginBottom = 3;
            symlinkTargetDisplayLabel.MarginTop = 3;
            AddRow(box, symlinkTargetDisplayLabel, true);

            // Combo indented by 20 under its label; it holds three plain text items added with
            // second GetText arguments 1, 2 and 3.
            symlinkTargetDisplayCombo = CreateComboBox();
            symlinkTargetDisplayCombo.MarginLeft = 20;
            symlinkTargetDisplayCombo.Items.Add(Localizer.GetText(DecodeText("ÍùöòÊË\u009Dê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&BssPB]W%#\u001A=3\u0016\r\u0019\u000C1çàñè", "1vC\u009E¥*K\u008D"), 1, false));
            symlinkTargetDisplayCombo.Items.Add(Localizer.GetText(DecodeText("DnoysD\u0004aJZ (&>\u000C\n\u0015\u0004PÈéýîÈÇÁÓÙ\u0090£½¬\u0087\u008F\u009A»\u009Dina", "Ôd\u00924°5j"), 2, false));
            symlinkTargetDisplayCombo.Items.Add(Localizer.GetText(DecodeText("", ""), 3, false));
            AddRow(box, symlinkTargetDisplayCombo, true);

            Label extendedFileAttributeDisplayLabel = CreateLabel(PreferencesPage.Appearance, DecodeText("FiDZfXI!948\u0003\u0002", ""), DecodeText("", ",L(ßèÀ÷"), advancedLabels);
            extendedFileAttributeDisplayLabel.MarginBottom = 3;
            extendedFileAttributeDisplayLabel.MarginTop = 3;
            AddRow(box, extendedFileAttributeDisplayLabel, true);

            // Same label-then-indented-combo layout as above, with two items.
            extendedFileAttributeDisplayCombo = CreateComboBox();
            extendedFileAttributeDisplayCombo.MarginLeft = 20;
            extendedFileAttributeDisplayCombo.Items.Add(Localizer.GetText(DecodeText("ôÞß©£´ô±\u009A\u008A\u0090\u0098wi}yD[\u0001uQ-(90\u000E\0\"\u001C\u0012èùØöÑÉÙÑÈ", "\u0097\u00A0m\u000BRñ\u001E"), 1, false));
            extendedFileAttributeDisplayCombo.Items.Add(Localizer.GetText(DecodeText("", "Ìn§óED¡b\u0083ç\u0006ó\u001AÞ\""), 2, false));
            AddRow(box, extendedFileAttributeDisplayCombo, true);

            AddHeading(box, DecodeText("", ")^\t2RIW\u0084\u001Bêë´²"), false);

            fontFamilyCombo = CreateComboBox();
            // One entry per family name, in the order FontCatalog.Families yields them; an empty
            // catalog leaves the combo with no items.
            foreach (string fontName in FontCatalog.Families.Select(family => family.Name))
            {
                fontFamilyCombo.Items.Add(fontName);
            }
            // Combos in the right appearance column and on the assistant tab use secondaryLabels
            // rather than appearanceLabels.
            AddComboRow(box, fontFamilyCombo, PreferencesPage.Appearance, DecodeText("ÝæòÌÝÙÙÙ", "E}H\u0082f²"), DecodeText("", ""), secondaryLabels, 20);

            fontRenderingCombo = CreateComboBox();
            fontRenderingCombo.Items.Add(Localizer.GetText(DecodeText("ÉýúÎÆ×\u0099î·©µ¿\u0093\u008D\u0081\u0095\u0098v\"CuS\\]WT0", "\u0006'\u0091Î3+ÛI"), 0, false));
            fontRenderingCombo.Items.Add(Localizer.GetText(DecodeText("3\u0017äàüý\u008FøÝÓÛ¡¹··\u0083\u0082\u009DÛ°eevjCF^P", ""), 0, false));
            AddComboRow(box, fontRenderingCombo, PreferencesPage.Appearance, DecodeText("<\u0001\u0013ïüæøú", "7£;VíG\u001DHú2"), DecodeText("\u00A0\u0096\u0099cBfrGGDVJ,#=", "=\u000B¿è"), secondaryLabels, 20);

            appearanceOption16 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("æÏ\u00AD¥¦°\u008E\u0080", ":w\tûxD\u0095\u008A½¶"), DecodeText("", "Ó9~Ë\u009Eñè"), 0);
            AddRow(box, appearanceOption16, true);
            appearanceOption17 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("çÌ¬¢§³\u008F\u008F", "ïV6;2¥x\u008D"), DecodeText("", "S\u0094Â«j'åO"), 0);
            AddRow(box, appearanceOption17, true);
            appearanceOption18 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("", ""), DecodeText("", "æ¾zÁ`¦9cð"), 0);
            AddRow(box, appearanceOption18, true);
            appearanceOption19 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("", "^p¹¹\u001D"), DecodeText("$\u001A\u0018îüôòßÑØÒÙ©¥ª¸©\u0097", "gNiNï1\u0087"), 0);
            AddRow(box, appearanceOption19, true);
            appearanceOption20 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("", "7N\u001B»7 a\u009EmÍ\\.\u001Fuì"), DecodeText("¡\u0094acd[OL`DM,*<", ""), 0);
            AddRow(box, appearanceOption20, true);
            appearanceOption21 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("ýÆÒ¬½¹¹¹", ""), DecodeText("", ""), 0);
            AddRow(box, appearanceOption21, true);

            AddHeading(box, DecodeText("\u001A\u000C\r\u001F\u0015æ¦ßäøÂÎÀÜ®¤«¦ò\u00A0\u0086\u0098\u0088bhogx", "É±lv\u001C£Å¶5£"), false);
            appearanceOption22 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("", "¹³Ö~"), DecodeText("öÎÂÕ¡¤«\u0080\u008E¯", "\u0098\u008A^#éY¢ª%"), 0);
            AddRow(box, appearanceOption22, true);
            appearanceOption23 = CreateCheckBox(PreferencesPage.Appearance, DecodeText("dB\\L!%0*;", "ñ\u009DQF\"Ò\u008A²"), DecodeText("C{R\\JaT0#=,\u0014!\u0001\u0007\u0011âþåññÁ", "Õp'¥peJuöF\u0087"), 0);
            AddRow(box, appearanceOption23, true);
            appearanceOption24 = CreateCheckBox(PreferencesPage.Appearance, DecodeText(",\u001A\u0014ôéýøÒÃ", ""), DecodeText("", ""), 0);
            AddRow(box, appearanceOption24, true);

            // Fourth tab; box now targets advancedBox.
            var advancedBox = new VBox
            {
                Spacing = 0
            };
            advancedBox.Margin = 15;
            TabPage advancedTab = tabs.AddPage(Localizer.GetText(DecodeText("", "\u0019uÌ\u0082ü_ÚµË]\u008FÉµz"), 0, false), advancedBox);
            box = advancedBox;
            AddHeading(box, DecodeText("?ëèüøù\u008BüÁß§\u00AD½³³\u0087\u008E\u0081×TxkwiAX", "4Û\u0008c\u0008T\u00ADÍ\u000B*"), true);

            startupCombo = CreateComboBox();
            startupCombo.Items.Add(Localizer.GetText(DecodeText("ÚÌÍßÕ¦æ\u009F¤¸\u0082\u008E\u0080\u009Cokje3eGEX94", ""), 0, false));
            startupCombo.Items.Add(Localizer.GetText(DecodeText("8êëý÷ø\u0088ýÆÞ¤¬¢²°\u0086\u0089\u0080ÔMg|nXWIVo1,.\"8\u0017", ""), 0, false));
            startupCombo.Items.Add(Localizer.GetText(DecodeText("dNOYS$d\u0001*:\0\u0008\u0006\u001Eìêõä°ëÉÅß³", "L\u000FuON\u008B|³"), 0, false));
            AddComboRow(box, startupCombo, PreferencesPage.Advanced, DecodeText("HTOSM%4", "úö%\u0006>_"), DecodeText("=íéðñçÇÝãÍ\u00A0ª¦¼\u0093¨\u0080¦\u0088eyflP", "±Ò\u008BnÃþ¹º"), advancedLabels, 20);

            serviceTierCombo = CreateComboBox();
            // Tier items are the enum member names from ToString, not localized text, and carry no
            // attached values.
            serviceTierCombo.Items.Add(ServiceTier.Basic.ToString());
            serviceTierCombo.Items.Add(ServiceTier.Standard.ToString());
            serviceTierCombo.Items.Add(ServiceTier.Advanced.ToString());
            // Premium is appended only when a user is signed in and that account's IsPremium is
            // true, so the combo has four items for such users and three otherwise.
            if (App.CurrentUserId != UserAccount.NoUserId)
            {
                // Single throws InvalidOperationException unless exactly one account in
                // App.AccountStore.Accounts has the current user id, so a signed-in id with no
                // matching account, or with duplicates, stops the build here.
                if (App.AccountStore.Accounts.Single(account => account.Id == App.CurrentUserId).IsPremium)
                {
                    serviceTierCombo.Items.Add(ServiceTier.Premium.ToString());
                }
            }
            AddComboRow(box, serviceTierCombo, PreferencesPage.Advanced, DecodeText("", ""), DecodeText("", ""), advancedLabels, 20);

            // The integration heading, check box and note exist only on Mac; elsewhere
            // macIntegrationCheckBox is not assigned here.
            if (HostPlatform.IsMac)
            {
                AddHeading(box, DecodeText("MyvrJK\u001Dj3-)3/\u0001\u0005\u0011\u001Có©ÞðîÅÅÃÕÞ¨®±", "Ä\u0085ãÚp¹ä"), false);
                macIntegrationCheckBox = CreateCheckBox(PreferencesPage.Advanced, DecodeText("", "ýñP\u0086dIÅyb"), DecodeText("", ""), 0);
                AddRow(box, macIntegrationCheckBox, true);
                AddNote(box, DecodeText("\\vGA[\\l\u0019\"28\0\u001E\u0016\u0014âíü¸ÞËÅÁÜ²±«\u0090²\u0086\u0098\u0096\u0081E\u007F~y}JDT\\", "ã`5\u009E%Î"));
            }

            AddHeading(box, DecodeText("", "I\u0017Ûwèjï\u008E!:-Y©\u0007é"), false);
            interfaceLanguageCombo = CreateComboBox();
            // One item per entry of Localizer.Languages, in that order; the default language shows
            // GetText of the DecodeText string joined with DefaultLanguage, and every other entry
            // shows CultureInfo.EnglishName.
            foreach (string culture in Localizer.Languages)
            {
                // new CultureInfo throws CultureNotFoundException for a name the runtime does not
                // know, so every non-default entry in Localizer.Languages must be a valid culture
                // name.
                interfaceLanguageCombo.Items.Add(culture == Localizer.DefaultLanguage ? Localizer.GetText(DecodeText("", "þ\u00ADòs\u0013dþY") + Localizer.DefaultLanguage, 0, false) : new CultureInfo(culture).EnglishName);
            }
            AddComboRow(box, interfaceLanguageCombo, PreferencesPage.Advanced, DecodeText("", "Í¨è\u0005¬!!U\u008B|"), DecodeText("5íþôêùÇÎÑ÷£§·¢¿\u0082\u0089", "PìoÏÇ'\u009Agwtáò\u007F"), advancedLabels, 20);

            spellingLanguageCombo = CreateComboBox();
            // Same pattern as the interface language list, but over
            // Ixlerio.SpellCheck.AvailableLanguages; it still compares against
            // Localizer.DefaultLanguage to decide which entry gets the localized default label.
            foreach (string language in Ixlerio.SpellCheck.AvailableLanguages)
            {
                spellingLanguageCombo.Items.Add(language == Localizer.DefaultLanguage ? Localizer.GetText(DecodeText("\u000E893\t\nZ+ðìöòìÀÂÐß²æ", "æÐ\u009Bö@Qè") + Localizer.DefaultLanguage, 0, false) : new CultureInfo(language).EnglishName);
            }
            AddComboRow(box, spellingLanguageCombo, PreferencesPage.Advanced, DecodeText("mGLWQ-13-\t\u0008\0", ""), DecodeText("", ""), advancedLabels, 20);
            // On Mac the spelling combo is built and filled but made insensitive, and an extra
            // note is shown under it.
            if (HostPlatform.IsMac)
            {
                spellingLanguageCombo.Sensitive = false;
                AddNote(box, DecodeText("2\u0014åçýþ\u008E÷ÜÐÚ¦¸´¶¼\u0083\u009EÚ¶biBhzJAWS'*;\u0012&\u0015\0\u0012\u0013ïíë", ""));
            }

            AddHeading(box, DecodeText("", ""), false);
            AddNote(box, DecodeText("±\u0095eg}~\u000Ew\\PZ&846<\u0003\u001EZ9ðèùùØÊÀ×ß³\u0084\u00A0µ¼\u0090\u0082\u009D\u0097", "¬'ð1\u0093\u0005oh"));

            // Data folder row: a read-only 400-wide entry followed by a button, indented by 20 and
            // packed straight into advancedBox.
            var dataFolderRow = new HBox
            {
                MarginLeft = 20
            };
            dataFolderEntry = new SettingsTextEntry();
            dataFolderEntry.WidthRequest = 400;
            if (HostPlatform.IsMac)
            {
                dataFolderEntry.MarginTop = 5;
                dataFolderEntry.MarginBottom = 7;
            }
            // ReadOnly stops typing in the entry; the button is only created here, with no Clicked
            // handler attached in this method.
            dataFolderEntry.ReadOnly = true;
            dataFolderRow.PackStart(dataFolderEntry);
            dataFolderButton = new SettingsButton(Localizer.GetText(DecodeText("", ""), 0, false));
            dataFolderRow.PackStart(dataFolderButton);
            advancedBox.PackStart(dataFolderRow);

            var advancedOptionRow = new HBox
            {
                MarginLeft = 20
            };
            advancedOption1 = CreateCheckBox(PreferencesPage.Advanced, DecodeText("\u001B;9/\u0005\u000C\u0017", ""), DecodeText("§\u0098\u008Cmdz|f@BR]1#!#", "\rà\u0086|\u000Eªy"), 0);
            advancedOptionRow.PackStart(advancedOption1);
            advancedBox.PackStart(advancedOptionRow);
            // A 5-unit bottom margin on Windows and none elsewhere, the same rule used for the
            // proxy and assistant check box rows.
            advancedOptionRow.MarginBottom = HostPlatform.IsWindows ? 5 : 0;

            // The backup folder row repeats the data folder layout: read-only 400-wide entry,
            // Mac-only margins and a button without a handler here.
            var backupFolderRow = new HBox
            {
                MarginLeft = 20
            };
            backupFolderEntry = new SettingsTextEntry();
            backupFolderEntry.WidthRequest = 400;
            if (HostPlatform.IsMac)
            {
                backupFolderEntry.MarginTop = 5;
                backupFolderEntry.MarginBottom = 7;
            }
            backupFolderEntry.ReadOnly = true;
            backupFolderRow.PackStart(backupFolderEntry);
            backupFolderButton = new SettingsButton(Localizer.GetText(DecodeText("", ""), 0, false));
            backupFolderRow.PackStart(backupFolderButton);
            advancedBox.PackStart(backupFolderRow);

            AddHeading(box, DecodeText("", "\u0006Yííì\u001D"), false);

            // Proxy settings are built as rows: the use-proxy check box at indent 20, host and
            // port at indent 40, the authentication check box at 20 and the credentials at 40.
            var useProxyRow = new HBox
            {
                MarginLeft = 20
            };
            useProxyCheckBox = CreateCheckBox(PreferencesPage.Advanced, DecodeText("qZ@ND\u0017.&-\t\t\t\u0006", "O8\u0082\u0017\u000B\u000B¾\u0015¦ÝUZ&"), DecodeText("", "ÃpÄQ·á"), 0);
            useProxyRow.PackStart(useProxyCheckBox);
            advancedBox.PackStart(useProxyRow);
            useProxyRow.MarginBottom = HostPlatform.IsWindows ? 5 : 0;

            var proxyServerRow = new HBox
            {
                MarginLeft = 40
            };
            proxyHostLabel = new SettingsLabel(Localizer.GetText(DecodeText("\u0008:;\r\u0007\u0008X-öîôüÒÂÀÖÙ°ä\u0081ª°\u009E\u0094µ\u009Fgxtkl", "°Æ\u0096>]aü\u0010BÚ"), 0, false));
            proxyServerRow.PackStart(proxyHostLabel);
            proxyHostEntry = new SettingsTextEntry
            {
                WidthRequest = 300
            };
            proxyServerRow.PackStart(proxyHostEntry);
            proxyPortLabel = new SettingsLabel(Localizer.GetText(DecodeText("", ""), 0, false));
            proxyServerRow.PackStart(proxyPortLabel);
            // The port entry is only 45 wide and is a plain text entry, so nothing here limits
            // what the user types to digits.
            proxyPortEntry = new SettingsTextEntry
            {
                WidthRequest = 45
            };
            proxyServerRow.PackStart(proxyPortEntry);
            advancedBox.PackStart(proxyServerRow);

            var proxyAuthenticationRow = new HBox
            {
                MarginLeft = 20
            };
            proxyAuthenticationCheckBox = CreateCheckBox(PreferencesPage.Advanced, DecodeText("§\u008CiumHG]D^P\"?", ""), DecodeText("\u0008-\t\u0015\r)çøåþìÀßòÏµ\u00A0ª¸©\u008D\u0088\u0093\u008Dhga", "BEöÙ\u000EõÐ]G¶ñ"), 0);
            proxyAuthenticationRow.PackStart(proxyAuthenticationCheckBox);
            advancedBox.PackStart(proxyAuthenticationRow);
            proxyAuthenticationRow.MarginBottom = HostPlatform.IsWindows ? 5 : 0;

            var proxyCredentialsRow = new HBox
            {
                MarginLeft = 40
            };
            proxyUserLabel = new SettingsLabel(Localizer.GetText(DecodeText("", "\u0082(h\u0019°Î"), 0, false));
            proxyCredentialsRow.PackStart(proxyUserLabel);
            proxyUserEntry = new SettingsTextEntry
            {
                WidthRequest = 180
            };
            proxyCredentialsRow.PackStart(proxyUserEntry);
            proxyPasswordLabel = new SettingsLabel(Localizer.GetText(DecodeText("\0\"35\u000F\0@%\u000EæìôêúÈÎÑÈì\u0099¢¸¦\u009C¼\u0092\u0089q~\u007Fez", "£c$\u0019²\u00A0Ü"), 0, false));
            proxyCredentialsRow.PackStart(proxyPasswordLabel);
            // The password uses SettingsPasswordEntry while the user name uses an ordinary text
            // entry.
            proxyPasswordEntry = new SettingsPasswordEntry
            {
                WidthRequest = 180
            };
            proxyCredentialsRow.PackStart(proxyPasswordEntry);
            advancedBox.PackStart(proxyCredentialsRow);

            // The extensions panel receives this window and forms a whole tab on its own, without
            // the VBox and margin used by the other tabs.
            extensionsPanel = new ExtensionsPanel(this);
            TabPage extensionsTab = tabs.AddPage(Localizer.GetText(DecodeText("", "è\u0018öZ\u001Dª"), 0, false), extensionsPanel);
            // Reload runs each time the extensions tab becomes selected, so the panel's contents
            // are refreshed on every visit rather than only once at build time.
            extensionsTab.Selected += (sender, e) =>
            {
                extensionsPanel.Reload();
            };

            // Sixth and last tab; box now targets assistantBox.
            var assistantBox = new VBox
            {
                Spacing = 0
            };
            assistantBox.Margin = 15;
            TabPage assistantTab = tabs.AddPage(Localizer.GetText(DecodeText("", "NÐñ´1×b.&|\u009A®"), 0, false), assistantBox);
            box = assistantBox;
            AddHeading(box, DecodeText("÷Ó\u00A0¤\u00A0±ó´\u0099\u0097\u009Fdzjx~AX\u001Cv6\"<#5\u0006\u001D", ""), true);
            AddNote(box, DecodeText("dNOYS$d\u0001*:\0\u0008\u0006\u001Eìêõä°àÔÃß³¡¢³³\u0090\u008A\u009E¼yxcwtJNV", "°IÐU¢¸Ê¤ø\u0008;\u0005\u00A0ùW\u009F"));
            AddHeading(box, DecodeText("ÃçôðÌÍ\u009FèÍ£«±©\u0087\u0087\u0093\u0092\u008D(L}HG]D^P\"?", ""), false);

            assistantModelCombo = CreateComboBox();
            // Each entry is a ModelChoice pairing an AssistantModel value (Fast, Balanced, Best)
            // with a DecodeText string.
            assistantModelCombo.Items.Add(new ModelChoice(AssistantModel.Fast, DecodeText("", "ºÕ¼zâ?K¤")));
            assistantModelCombo.Items.Add(new ModelChoice(AssistantModel.Balanced, DecodeText("\u001E03CA\\×ÿãúð", "~ñttô")));
            assistantModelCombo.Items.Add(new ModelChoice(AssistantModel.Best, DecodeText("HFI\t\u001F]", "")));
            // The row AddComboRow returns is kept in assistantModelRow so other methods can reach
            // the whole row, not just the combo.
            assistantModelRow = AddComboRow(box, assistantModelCombo, PreferencesPage.Assistant, DecodeText("èÙäÛ±¸º´\u0086\u009B", "\n)]\u0019-Ø\u001BÒÂÛ"), DecodeText("AnCzxFF", ""), secondaryLabels, 20);

            var assistantEnabledRow = new HBox
            {
                MarginLeft = 20
            };
            // This check box is registered under PreferencesPage.Advanced even though it is placed
            // on the assistant tab.
            assistantEnabledCheckBox = CreateCheckBox(PreferencesPage.Advanced, DecodeText("TupOELV(*'", ""), DecodeText("«uhWnQ]_Zq5)=\u001B\u0008#\n\u000F", "\"ª¼uÊgöõ"), 0);
            assistantEnabledRow.PackStart(assistantEnabledCheckBox);
            var assistantLink = new LinkLabel
            {
                Text = Localizer.GetText(DecodeText("x*+=78H=\u0006\u001EäìâòðÆÉÀ\u0094\u0094»ª\u0095¨\u0097\u009F\u009D\u0094Nxjx\\M`W@", " >no¹\u009Df}}2f"), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                Visible = true
            };
            // Opens a link through LinkLauncher.Open with true as the second argument, like the
            // other link handlers in this method.
            assistantLink.NavigateToUrl += (sender, e) =>
            {
                LinkLauncher.Open(DecodeText("", "BrººxÎ"), true);
            };
            assistantEnabledRow.PackStart(assistantLink);
            box.PackStart(assistantEnabledRow);
            assistantEnabledRow.MarginBottom = HostPlatform.IsWindows ? 5 : 0;

            var apiKeyRow = new HBox
            {
                MarginLeft = 40
            };
            apiKeyLabel = new SettingsLabel(Localizer.GetText(DecodeText("rT%'=>N7\u001C\u0010\u001AæøôöüÃÞ\u009Aô²¬¾\u0096·¤\u009C\u009A±gp", "kM?>4â\u0005îÕ"), 0, false));
            apiKeyRow.PackStart(apiKeyLabel);
            // The API key is entered in a plain SettingsTextEntry 300 wide, not in a password
            // entry.
            apiKeyEntry = new SettingsTextEntry
            {
                WidthRequest = 300
            };
            apiKeyRow.PackStart(apiKeyEntry);
            box.PackStart(apiKeyRow);

            AddHeading(box, DecodeText("rT%'=>N7\u001C\u0010\u001AæøôöüÃÞ\u009Aï°¦¥µ²\u0080\u009F\u009B\u0095m}yyy", ""), false);
            AddNote(box, DecodeText("", "©bnè&\u0005¸Ñ"));
            // Each of the two assistant check boxes is surrounded by notes packed directly into
            // assistantBox.
            assistantOption1 = CreateCheckBox(PreferencesPage.Assistant, DecodeText("1\u001E\u001C\u000FãäêåõËÄÆÐ®\u00A0", ""), DecodeText("", ""), 0);
            AddRow(box, assistantOption1, true);
            AddNote(box, DecodeText("\u0014>?\t\u0003\u0014TÑúêðøÖÎÜÚ¥´à\u0091µ\u0090\u008B\u0093\u0094eOogxTKC]m##0>\u0010\0\u001E\u0010;ýüÿûÈÆÊÒ", ""));
            assistantOption2 = CreateCheckBox(PreferencesPage.Assistant, DecodeText("º\u0087\u0093qi~|SOAZH*$6", "ôû¥X\u0096±àÝ\u0014"), DecodeText("÷Ó²©\u00ADº¸°\u0084¶\u0096Ma|b", ""), 0);
            AddRow(box, assistantOption2, true);
            AddNote(box, DecodeText("]IFBZ[m\u001A#=9\u0003\u001F\u0011\u0015áìã¹ÚÌßÒØ\u00AD\u00AD\u009B¹\u0099\u008B§\u009B\u008AuMwfqEB\\\\$", ""));

            // The general tab is selected first as the fallback, then replaced if initialPage
            // names one of the other five tabs.
            tabs.CurrentPage = generalTab;
            if (initialPage == PreferencesPage.Behavior)
            {
                tabs.CurrentPage = behaviorTab;
            }
            else if (initialPage == PreferencesPage.Appearance)
            {
                tabs.CurrentPage = appearanceTab;
            }
            else if (initialPage == PreferencesPage.Advanced)
            {
                tabs.CurrentPage = advancedTab;
            }
            else if (initialPage == PreferencesPage.Extensions)
            {
                tabs.CurrentPage = extensionsTab;
            }
            else if (initialPage == PreferencesPage.Assistant)
            {
                tabs.CurrentPage = assistantTab;
            }
            // Set only after every control above has been created, marking the point at which all
            // fields are assigned.
            isLoaded = true;
            // When a background image is present, one redraw is queued after 50 milliseconds so
            // DrawTabsBackground can paint it once the window is laid out.
            if (backgroundImage != null)
            {
                Application.TimeoutInvoke(50, () =>
                {
                    tabs.QueueDraw();
                    // Returning false from the callback given to Application.TimeoutInvoke ends
                    // the timer, so the redraw happens only once.
                    return false;
                });
            }
        }
    }
}
