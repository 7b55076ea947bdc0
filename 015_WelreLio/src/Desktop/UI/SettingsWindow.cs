/*
 * Builds the whole settings window in one pass: it sets the title and size, puts a TabContainer in
 * as the window content, then creates six pages (General, Editing, Display, Advanced, Extensions,
 * Privacy) and the controls on them. Each control is stored in a field so that other members of
 * the partial class can read it. Rows are placed through shared helpers such as CreateCheckBox,
 * CreateComboBox, AddRow, AddComboBoxRow, AddSliderRow, AddHeaderContent and AddNote, which all
 * take the box they fill as an argument. One local VBox variable acts as a cursor for the box that
 * those helpers currently fill, and label group fields are shared across rows. Once every page
 * exists, the method picks the initial tab, sets _isFilled, and schedules a redraw when title bar
 * content is present.
 */
using System.Globalization;
using System.Linq;
using Xwt;
using WelreLio.Common;
using WelreLio.Rendering;

namespace WelreLio.Desktop.UI
{
    public partial class SettingsWindow : BaseWindow, ITabbedWindow
    {
        /// <summary>
        /// Fills the window. vInitialTab chooses the page that is shown first and defaults to
        /// General. vInitialText defaults to null; when it is not null the method calls
        /// SelectSetting, and the value is stored in _vTitle either way. The many Loc.Get calls all
        /// pass false as their last argument. Their middle argument is 0 for titles, headings and
        /// single labels, and 1, 2, 3 in sequence for the items of several combo boxes.
        /// </summary>
        void Fill(SettingsTab vInitialTab = SettingsTab.General, string vInitialText = null)
        {
            // The title text is looked up through Loc.Get from a Decrypt result, in the same way
            // as every other visible string in this method.
            Title = Loc.Get(Decrypt("\u0083§´°\u008C\u008Dß¨rbhpnFDR]Lh\u0019=/\u000E\u000C", "êÕ9Í\u00A0zí"), 0, false);
            // The window has a fixed starting size of 600 by 650. The two-column pages further
            // down request 280 per column inside a 15 margin, so the columns fit within this
            // width.
            Width = 600;
            Height = 650;
            // With zero padding the tab container reaches the edges of the window. Each page adds
            // its own margin of 15 instead.
            Padding = 0;

            // Every page is added to _container through AddTab. The value that AddTab returns for
            // each page is kept in a local variable so that the selection block at the end can
            // choose it.
            _container = new TabContainer();
            // The container calls back into OnDrawTitleBarOverContent when it draws over the title
            // bar area. This is why the end of the method queues an extra redraw when
            // _titleBarContent is set.
            _container.DrawOverTitleBarContent = OnDrawTitleBarOverContent;
            Content = _container;

            AddAllPages();

            // SelectSetting runs only for a non-null vInitialText. A null value skips the call.
            if (vInitialText != null)
            {
                SelectSetting();
            }

            // The assignment is unconditional, so a null vInitialText also stores null in _vTitle.
            _vTitle = vInitialText;

            // vBox is reused as the current target for AddRow, AddHeaderContent and AddNote. Each
            // page, and each column inside the Editing and Display pages, reassigns it. Moving a
            // block of rows between pages or columns therefore means checking which box vBox
            // points at when those rows are reached.
            VBox vBox;

            // General -----------------------------
            var boxGeneral = (vBox = new VBox()
            {
                Spacing = 0
            });
            // The assignment expression above stores the same new VBox in both vBox and
            // boxGeneral, so this margin applies to the General page itself.
            vBox.Margin = 15;
            // generalTab is the fallback selection at the end of the method. It is used whenever
            // vInitialTab is not one of the other page values.
            var generalTab = _container.AddTab(Loc.Get(Decrypt("ÁåòöÎÏ\u0081æÏ¡\u00AD·«\u0085\u0089\u008D\u0090\u008F*G}vKf@Qz&/=", "vhÜÉ}ÉË"), 0, false), boxGeneral);

            // The last argument of AddHeaderContent is true only for the first header of a page or
            // column: here, at the start of the Editing page, at the top of both Display columns,
            // and at the start of the Advanced and Privacy pages. Every later header passes false.
            AddHeaderContent(vBox, Decrypt("\u0007#040\u0001C$\tçïõåûËÏÖÉï\u009D¼³¯\u00AD\u0085\u0086\u009Csnnux", "\u0014ü-\u0005"), true);
            // CreateCheckBox takes the owning SettingsTab, two Decrypt strings and a trailing 0.
            // Every check box in this method is created with that same trailing 0.
            _generalCheckBox1 = CreateCheckBox(SettingsTab.General, Decrypt("xG^0\0>#;\u0017\n\u0012\u0019ä", "I\u001DÖï{\u0015ºQwng"), Decrypt("N{vRHSCi,\"75\u0016<\u0006\u0002\u0011á", ""), 0);
            // Unlike most rows, which pass true, this row passes PlatformInfo.IsMac as AddRow's
            // flag. Whatever AddRow does with that flag therefore depends on the platform.
            AddRow(vBox, _generalCheckBox1, PlatformInfo.IsMac);

            _generalCombo1 = CreateComboBox();
            // The first item is added only when AppState.RecentBrains.HasAny() is true. As a
            // result the combo holds either three or two items. With recent entries, the item
            // added on the next-but-one line sits at index 1; without them it sits at index 0. Any
            // index-based reading of this combo sees shifted positions depending on this check.
            if (AppState.RecentBrains.HasAny())
            {
                _generalCombo1.Items.Add(Loc.Get(Decrypt("", ""), 0, false));
            }
            _generalCombo1.Items.Add(Loc.Get(Decrypt("?ëèüøù\u008BüÁß§\u00AD½³³\u0087\u008E\u0081×Mah~i", "R×÷Y\u001D"), 0, false));
            _generalCombo1.Items.Add(Loc.Get(Decrypt("°\u0092bf~\u007F1v_Q]';59=\0\u001F]>àúä", ""), 0, false));
            // AddComboBoxRow takes the target box, the combo, the page, two Decrypt strings and a
            // label group. All four General combos pass the same _generalLabelGroup, so their row
            // labels are grouped together.
            AddComboBoxRow(vBox, _generalCombo1, SettingsTab.General, Decrypt("ÆéÄÚæØÉ¡¹´¸\u0083\u0082", ""), Decrypt("\u0092¥±¶\u0087", ""), _generalLabelGroup);

            AddHeaderContent(vBox, Decrypt("ÚÌÍßÕ¦æ\u009F¤¸\u0082\u008E\u0080\u009Cokje3tGWA", "¼õ¡JÏém\u0099"), false);
            _generalCombo2 = CreateComboBox();
            // These four items are added unconditionally, so their indexes 0 to 3 are fixed.
            _generalCombo2.Items.Add(Loc.Get(Decrypt("ÿ«¨¼¸¹Ë¼\u0081\u009FdlbrpFI@\u0014\u000F'=;<\u0008", "\u0005\"ËÈsã\u009A=d5V"), 0, false));
            _generalCombo2.Items.Add(Loc.Get(Decrypt("_KH\\XYk\u001C!?\u0007\r\u001D\u0013\u0013çîá·ïÒÚÙÕ\u00AD¯", ""), 0, false));
            _generalCombo2.Items.Add(Loc.Get(Decrypt("", "\u00ADâï7Þ\u000C4\u0096"), 0, false));
            _generalCombo2.Items.Add(Loc.Get(Decrypt("", "Í\u0087ùËÈø\u0018D"), 0, false));
            AddComboBoxRow(vBox, _generalCombo2, SettingsTab.General, Decrypt("JMMW", "Yàop\u0019"), Decrypt("ðÞ¤¨¥»ª©\u008D\u008A\u0095w}", "ÚTªÚ2\u0080èz"), _generalLabelGroup);

            // No StepIncrement is set here, so the slider's default step applies across the range
            // 0 to 10.
            _generalSlider1 = new SettingsSlider()
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            // This slider row is added without a separate value label, unlike the two sliders that
            // follow.
            AddSliderRow(vBox, _generalSlider1, SettingsTab.General, Decrypt("o*(,", "Ë³ëÓ\u009Eý·\u001F¥"), Decrypt("0\u0016\u0016ëìàòÍÇãÇÛ\u00A0¨", "\n\u0005\u001BGB«r"));

            // A step of 500 across 0 to 20000 gives 41 positions: 0, 500, 1000, and so on up to
            // 20000.
            _generalSlider2 = new SettingsSlider()
            {
                MinimumValue = 0,
                MaximumValue = 20000,
                StepIncrement = 500,
                MarginTop = 8
            };
            // The handler refreshes the text label each time the value changes. It refers to
            // _generalSlider2Label, which is assigned on the next line.
            _generalSlider2.ValueChanged += (sender, e) => UpdateGeneralSlider2Label();
            _generalSlider2Label = new SettingsLabel() { WidthRequest = 140 };
            // The label is filled once here so that it has text before the user moves the slider.
            // The call has to stay after the label is created on the line above.
            UpdateGeneralSlider2Label();
            // The extra label argument puts _generalSlider2Label in the row next to the slider.
            AddSliderRow(vBox, _generalSlider2, SettingsTab.General, Decrypt("\u000E\t\t\u000B", "\u0086tN\u0015Ëíù~"), Decrypt("\u001873\0\u000E\0=åëïì", "Ûgñ\u001A~oêE"), _generalSlider2Label);

            AddHeaderContent(vBox, Decrypt("mYVR*+}\n\u0013\r\t\u0013\u000FáåñüÓ\u0089úÝÓ¶\u00AD¹¬¬", "ÝÎ~ýbÃ"), false);
            // A step of 1 across 0 to 100 gives 101 integer positions.
            _generalSlider3 = new SettingsSlider()
            {
                MinimumValue = 0,
                MaximumValue = 100,
                StepIncrement = 1,
                MarginTop = 8
            };
            // Each value change runs UpdateGeneralSlider3Label. The initial text below is built
            // differently.
            _generalSlider3.ValueChanged += (sender, e) => UpdateGeneralSlider3Label();
            _generalSlider3Label = new SettingsLabel() { WidthRequest = 140 };
            // The starting text joins four parts: a localized label, a separator,
            // AppState.Defaults.Percentage passed through FormatValue, and a suffix. For example,
            // if FormatValue produced "40", the text would read label, separator, "40", suffix.
            // The default value is shown here rather than the slider's current value until the
            // ValueChanged handler replaces the text. string.Format with "{0}" only converts
            // FormatValue's result to a string.
            _generalSlider3Label.Text = Loc.Get(Decrypt("\u00173\0\u0004\0\u0011SÔù÷ÿÅÕËÛß¦¹ÿ\u008C·\u0089\u0098\u0093\u0093wI~tjKCcR&=8", "dºô?\"\\ý\u001Dv"), 0, false)
                + Decrypt("Â ", "")
                + string.Format("{0}", FormatValue(AppState.Defaults.Percentage))
                + Decrypt("\u0004", "byaãem]9ù>");
            AddSliderRow(vBox, _generalSlider3, SettingsTab.General, Decrypt("gC]V#=980", "á¡NTC4l\\"), Decrypt("", "]r¼Îæ\u0080l"), _generalSlider3Label);

            _generalSlider4 = new SettingsSlider()
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            // AddSliderRow returns the row it created. Its bottom margin of 6 adds space before
            // the combo rows that follow.
            AddSliderRow(vBox, _generalSlider4, SettingsTab.General, Decrypt("Z}sVMYLL", "UmÁ\u0089"), Decrypt("Toa`{K^bH^%$:<", "ZIØ\u0083\u0081pBP\u0001FIT\u0018RéXù")).MarginBottom = 6;

            _generalCombo3 = CreateComboBox();
            // In this combo the items pass 1, 2 and 3 as the middle argument of Loc.Get, in item
            // order. The same pattern recurs in several other combos below.
            _generalCombo3.Items.Add(Loc.Get(Decrypt("\u0081¥²¶\u008E\u008FÁ¦\u008F`jvhDFLSNj\u001F3>0\u0015\u000B\u0006\u0019íþðìöÉÃ", "tû\u0091Ã¿ªzÂ"), 1, false));
            _generalCombo3.Items.Add(Loc.Get(Decrypt("", "\u0003^\u0016$$õ"), 2, false));
            _generalCombo3.Items.Add(Loc.Get(Decrypt("", "V,è.XÔ"), 3, false));
            // This row also joins _generalLabelGroup, so it is grouped with the earlier General
            // combo labels.
            AddComboBoxRow(vBox, _generalCombo3, SettingsTab.General, Decrypt("Pc}lGOZF", ""), Decrypt("", "åÀx\u0002\u008B¼fûoI"), _generalLabelGroup);

            _generalCombo4 = CreateComboBox();
            _generalCombo4.Items.Add(Loc.Get(Decrypt("", "Éed\u009EE:}Ù¹8\u0019"), 1, false));
            _generalCombo4.Items.Add(Loc.Get(Decrypt("\u001B\u000F\u000C\u0018\u0014å§ÀåûÃÉÁß¯«ª¥ó°\u008A\u0095°bgaFoAXWW4&:<3\r", ""), 2, false));
            _generalCombo4.Items.Add(Loc.Get(Decrypt("qU\"&>?q6\u001F\u0011\u001DçûõùýÀß\u009Dî\u00A0¯\u0086µ²\u008A»\u0080\u009Crmab|PB]W", "øn\u009D0ó\u008C\"\u000B"), 3, false));
            AddComboBoxRow(vBox, _generalCombo4, SettingsTab.General, Decrypt("4\u000F\u0001\0\u001Bëþâ", ""), Decrypt("\u009F³¾©\u0084\u0081\u009B¬vna|NSOAU,$", "èµdÈÏ/\u0006¤m7D3ñ"), _generalLabelGroup);

            // These check boxes are added one per row with the flag set to true.
            _generalCheckBox2 = CreateCheckBox(SettingsTab.General, Decrypt("", ""), Decrypt("", "d¦ï2í\u009F\u0011©LqJØ\u0016&Ui"), 0);
            AddRow(vBox, _generalCheckBox2, true);
            _generalCheckBox3 = CreateCheckBox(SettingsTab.General, Decrypt("n)':15\u0010\u0018", ""), Decrypt("", "0\t:>d¤cÌà"), 0);
            AddRow(vBox, _generalCheckBox3, true);
            _generalCheckBox4 = CreateCheckBox(SettingsTab.General, Decrypt("", ""), Decrypt("NLDEj)%\"<2\u0004\u00198\u0016", ""), 0);
            AddRow(vBox, _generalCheckBox4, true);
            _generalCheckBox5 = CreateCheckBox(SettingsTab.General, Decrypt(",\u0017éøóóÖÚ", ""), Decrypt("ÉþöëÃÕÀè§§£¾ª\u008C\u009A\u0096", "`²õ\u0081j\u001Bh"), 0);
            AddRow(vBox, _generalCheckBox5, true);
            _generalCheckBox6 = CreateCheckBox(SettingsTab.General, Decrypt("", "\u0093¯[¢îàî\u00AD\u001BÕ¤"), Decrypt("®mcdV@JJZ{+9\u0013:\u0014\u000E\u0018\u0010(ëåäÿ÷Ò", "\u0014¬8\u0005Îßò¯wd"), 0);
            AddRow(vBox, _generalCheckBox6, true);
            _generalCheckBox7 = CreateCheckBox(SettingsTab.General, Decrypt("rE[N%!$$", ""), Decrypt("", ""), 0);
            AddRow(vBox, _generalCheckBox7, true);
            _generalCheckBox8 = CreateCheckBox(SettingsTab.General, Decrypt("Z}sVMYLL", ""), Decrypt("o2-\u000C:8\u0005\u0019&\0ðâÚúÎÆÄÕÝÍ\u0092¨¬¯", ""), 0);
            // Like the first General check box, this row passes PlatformInfo.IsMac instead of
            // true.
            AddRow(vBox, _generalCheckBox8, PlatformInfo.IsMac);

            AddHeaderContent(vBox, Decrypt("", "u@ü]\u0015s\u0087"), false);
            _generalCheckBox9 = CreateCheckBox(SettingsTab.General, Decrypt("jDZP1", "Ü\u000EøBz"), Decrypt("°\u008Fp\u007FusRLBXI", ""), 0);
            AddRow(vBox, _generalCheckBox9, true);

            AddHeaderContent(vBox, Decrypt("¾kh|xy\u000B|A_'-=33\u0007\u000E\u0001WÔîãððÊÄÔ", "¢Ì\u0012yÒ+"), false);
            _generalCheckBox10 = CreateCheckBox(SettingsTab.General, Decrypt("SgxyOC_]", "%¡\u0092\u00AD\u008CöQXÛÏÉ"), Decrypt("lXL#0#\u00046\n\u001B'\u0012îýèþéëÅ÷Ï¥©º", "ê\u0012CìCÉÀLh="), 0);
            AddRow(vBox, _generalCheckBox10, true);
            _generalCheckBox11 = CreateCheckBox(SettingsTab.General, Decrypt("ÙýöÇÅÙÙÛ", "%¿8pM82²"), Decrypt("", "~éÉ\u0004ª"), 0);
            AddRow(vBox, _generalCheckBox11, true);

            // Editing -----------------------------
            var boxEditing = (vBox = new VBox()
            {
                Spacing = 0
            });
            vBox.Margin = 15;
            // editingTab is selected at the end when vInitialTab is SettingsTab.Editing.
            var editingTab = _container.AddTab(Loc.Get(Decrypt("", "\u000B^`r½2\u0096Ò|=\u0011"), 0, false), boxEditing);

            AddHeaderContent(vBox, Decrypt("", "\u0083_°2SÝÜ\u0088.\u000CÒ"), true);
            _editingCombo1 = CreateComboBox();
            // Both item strings are kept in fields as well as added to the combo. Other members
            // can therefore compare against the exact localized text without calling Loc.Get
            // again.
            _editingCombo1Item1 = Loc.Get(Decrypt("", "B)+\u009B¹®"), 1, false);
            _editingCombo1Item2 = Loc.Get(Decrypt("uQ^*\"3u2\u001B\u0015\u0011\u001B÷éýùÄÛ\u0081ùÓ\u0087§»º\u008B¦\u008D\u0081\u0095rnFqORI]H", ""), 2, false);
            _editingCombo1.Items.Add(_editingCombo1Item1);
            _editingCombo1.Items.Add(_editingCombo1Item2);
            // Editing combos share _editingLabelGroup, separate from the group used on the General
            // page.
            AddComboBoxRow(vBox, _editingCombo1, SettingsTab.Editing, Decrypt("", ""), Decrypt("\u009A²\u00A0\u0086\u0098\u009BkFmauUOePP3*</", "ÀGB\u008BÑä"), _editingLabelGroup);

            // This HBox is indented by 20 and packed straight into vBox rather than through
            // AddRow. It places a check box and a button side by side.
            var editingOptionBox = new HBox() { MarginLeft = 20 };
            _editingCheckBox1 = CreateCheckBox(SettingsTab.Editing, Decrypt("\\gyhCCFJ", "\u001C\tprM"), Decrypt("±\u008Cr|`{ILDG^(3\r:2\u0017\u000F\t\u000C2ããá", "£é9,Å"), 0);
            // A fixed width of 200 on the check box sets where the button starts horizontally.
            _editingCheckBox1.WidthRequest = 200;
            editingOptionBox.PackStart(_editingCheckBox1);
            // The button is created with a localized caption and stored in _editingButton. No
            // click handler is attached in this method.
            _editingButton = new SettingsButton(Loc.Get(Decrypt("", ""), 0, false));
            editingOptionBox.PackStart(_editingButton);
            vBox.PackStart(editingOptionBox);

            _editingCheckBox2 = CreateCheckBox(SettingsTab.Editing, Decrypt("$\u001F\u0011ðëûîÒ", "(ç+5fz%\u0083\u008F"), Decrypt("", ""), 0);
            AddRow(vBox, _editingCheckBox2, true);
            _editingCheckBox3 = CreateCheckBox(SettingsTab.Editing, Decrypt("", "\u000CîÔñ\u0005uÓÃÈ\u0093"), Decrypt("*\u0011\réñïáùïËÂÌü´¨µ¯\u0087\u008D¤\u009F\u0091sj|o", ""), 0);
            AddRow(vBox, _editingCheckBox3, true);
            _editingCheckBox4 = CreateCheckBox(SettingsTab.Editing, Decrypt("4\u000F\u0001\0\u001Bëþâ", "'²Ô±i\u00949"), Decrypt("¿l}\u007FtpGIsI#?9#?\u0017\u001F", "jÊ\u0088>s"), 0);
            AddRow(vBox, _editingCheckBox4, true);

            AddHeaderContent(vBox, Decrypt("¸mj~vG\t~GY%/#=1\u0005\u0008\u0007UÁæþãûËØ", "¾u\u000B½\u00ADv"), false);
            _editingCombo2 = CreateComboBox();
            // As with the first Editing combo, all three item strings are stored in fields before
            // they are added, and items 1 to 3 pass 1, 2 and 3 to Loc.Get.
            _editingCombo2Item1 = Loc.Get(Decrypt("", ""), 1, false);
            _editingCombo2Item2 = Loc.Get(Decrypt("", "æ_\u0088@ì"), 2, false);
            _editingCombo2Item3 = Loc.Get(Decrypt(";ïìøôÅ\u0087àÅÛ£©¡¿\u008F\u008B\u008A\u0085ÓJbWh@OnXY\09=)&\u000E\u0002\u0010\u000F", "¬\"\u00AD\u0003\u0098n"), 3, false);
            _editingCombo2.Items.Add(_editingCombo2Item1);
            _editingCombo2.Items.Add(_editingCombo2Item2);
            _editingCombo2.Items.Add(_editingCombo2Item3);
            AddComboBoxRow(vBox, _editingCombo2, SettingsTab.Editing, Decrypt("ýª¢§¿\u008F\u009C", "\u008E)±U`±\u0007!âø"), Decrypt("", "-b¼\u0083s¾á"), _editingLabelGroup);

            _editingCheckBox5 = CreateCheckBox(SettingsTab.Editing, Decrypt("K`xiAEF", "»â\u0019PêCk\u001B"), Decrypt("Wytvj@o\\T5-!\"\u0012\n#\u001D\u000Fåõ", ""), 0);
            AddRow(vBox, _editingCheckBox5, true);
            _editingCheckBox6 = CreateCheckBox(SettingsTab.Editing, Decrypt("H}wTB@A", ""), Decrypt("mGN +'33\u0010/\u0017\ráîâæËËÏß÷Ï££½µ\u0085", ""), 0);
            AddRow(vBox, _editingCheckBox6, true);
            _editingCheckBox7 = CreateCheckBox(SettingsTab.Editing, Decrypt("mZR7/?,", "ÂßV5ëÔ"), Decrypt("«hhyThWKRPR## \u000C\n\u000C\u001E9\u0011ñéàÓÒíÂÆÉ½", "_6\u0012Q%Ô\u0096"), 0);
            AddRow(vBox, _editingCheckBox7, true);
            _editingCheckBox8 = CreateCheckBox(SettingsTab.Editing, Decrypt("Af~c{KX", ""), Decrypt("", "Åº\u008DÛ\u0001Q\u0093]%ìWw2"), 0);
            AddRow(vBox, _editingCheckBox8, true);
            _editingCheckBox9 = CreateCheckBox(SettingsTab.Editing, Decrypt("", "o\u0017Ù\u007F\"T\u000Cõ"), Decrypt("ÒààáÜÐßÓÚ¨ª«»¨®\u0085\u0095\u0091fnmthJE_|^2(\u00155\u0006=\u0019\u001A\u001BÌâßóÒÜ", ""), 0);
            // The left margin of 20 indents this check box under the rows above it.
            _editingCheckBox9.MarginLeft = 20;
            AddRow(vBox, _editingCheckBox9, true);

            AddHeaderContent(vBox, Decrypt("\u0080¢³µ\u008F\u0080À¥\u008EamwkEIMPOm\t>6+\u0003\u0003\0+ðìæþûÒß", ""), false);
            _editingCombo3 = CreateComboBox();
            // These two items pass 0 to Loc.Get, unlike the numbered items of the other Editing
            // combos.
            _editingCombo3Item1 = Loc.Get(Decrypt("", "7¹3}÷\u0085}\u0019"), 0, false);
            _editingCombo3Item2 = Loc.Get(Decrypt("", "-\u0017@y9+¹"), 0, false);
            _editingCombo3.Items.Add(_editingCombo3Item1);
            _editingCombo3.Items.Add(_editingCombo3Item2);
            AddComboBoxRow(vBox, _editingCombo3, SettingsTab.Editing, Decrypt("VsM^TVK\u0016?1-\u000B\u000C\u0007\u0004", "ßWäøY6r0q"), Decrypt("¤\u009Cºmal}\\P_SZ(*+;(", "Û\u0094B9b\u0016"), _editingLabelGroup);

            _editingCheckBox10 = CreateCheckBox(SettingsTab.Editing, Decrypt("´\u0091hyquVyBRH,)$)", "\tfs\u0015d[P"), Decrypt("pU/<*8)4\u0019\u0017\u000FéâùæÚÌØâÝÞ´®¼", "rK\u008Eæþh7^S"), 0);
            AddRow(vBox, _editingCheckBox10, true);
            _editingCheckBox11 = CreateCheckBox(SettingsTab.Editing, Decrypt("", ""), Decrypt("", "cÝ_Ò¡3¼\u0083H7"), 0);
            // The left margin of 20 indents this row beneath the check box just before it.
            _editingCheckBox11.MarginLeft = 20;
            AddRow(vBox, _editingCheckBox11, true);
            _editingCheckBox12 = CreateCheckBox(SettingsTab.Editing, Decrypt("", ""), Decrypt("Ôé×ÅáÔÞ¿\u0080±¿\u008B\u0088±\u0083\u008Agn|vGGDD", ""), 0);
            AddRow(vBox, _editingCheckBox12, true);
            _editingCheckBox13 = CreateCheckBox(SettingsTab.Editing, Decrypt("ÇäüíÅÉÚåÎ¦¼¸½¨\u0095", "z\u001Cüð5ö"), Decrypt("\u000B7\t\u001A$\u001FäÝøâóÇÂÒÓ\u00AD»", "\u000Cä}éçn§\u0001Ê"), 0);
            AddRow(vBox, _editingCheckBox13, true);
            _editingCheckBox14 = CreateCheckBox(SettingsTab.Editing, Decrypt("", ""), Decrypt("2\u0013çé÷þÄÌíÄÒ³¸·«", "ûFÎf\u0017Åp\u0085³ª"), 0);
            AddRow(vBox, _editingCheckBox14, true);
            _editingCheckBox15 = CreateCheckBox(SettingsTab.Editing, Decrypt("", "R^R«b"), Decrypt("\"\u0003\u0017\u0019çîôüÞÒÙÕØª¤µ¹ªµ\u009E\u0096\u008Cklg", "\u007F}à\u0089x]"), 0);
            // This row's AddRow flag is PlatformInfo.IsLinux instead of true.
            AddRow(vBox, _editingCheckBox15, PlatformInfo.IsLinux);
            _editingCheckBox16 = CreateCheckBox(SettingsTab.Editing, Decrypt("§\u0084\u009C\u008Ddf{FoA][\\74", "Ç÷½gÊ²"), Decrypt("®thbrG^\u007FY\u007F1829\t", "EE\u009FÔ4ç\u0013UÍ"), 0);
            AddRow(vBox, _editingCheckBox16, true);

            AddHeaderContent(vBox, Decrypt("x*+=78H=\u0006\u001EäìâòðÆÉÀ\u0094\u008E¼§³¯", "WÅv¨ñ"), false);
            // The two-column block is packed into boxEditing, which is also what vBox points at
            // here. It therefore appears below every Editing row added so far.
            var editingColumns = new HBox() { Spacing = 0 };
            boxEditing.PackStart(editingColumns);
            var editingLeftColumn = new VBox() { Spacing = 0, WidthRequest = 280 };
            var editingRightColumn = new VBox() { Spacing = 0, WidthRequest = 280 };
            // Both columns are packed with the expand argument set to true, so they can share
            // extra width. The Display page columns further down are packed without it.
            editingColumns.PackStart(editingLeftColumn, true);
            editingColumns.PackStart(editingRightColumn, true);

            // From here on, AddRow calls fill the left column until vBox is moved to the right
            // column.
            vBox = editingLeftColumn;
            _editingCheckBox17 = CreateCheckBox(SettingsTab.Editing, Decrypt("ÑÑÄÖÈ", "gOµ2*ËÔò\u0006V"), Decrypt("", "°\u0088:êÃ~»9CË\u00A0ÍÄ"), 0);
            AddRow(vBox, _editingCheckBox17, true);
            _editingCheckBox18 = CreateCheckBox(SettingsTab.Editing, Decrypt("", "(\u0014½hvãì\u0017iP*µ"), Decrypt("6ãñùú÷ßÉãÖ¤°\u008E¸¹§\u0084\u009C\u008Ddf{Ys`DG[,\"\r95\0\u0001", ""), 0);
            AddRow(vBox, _editingCheckBox18, true);

            // vBox now targets the right column, so the rows that follow stack there.
            vBox = editingRightColumn;
            _editingCheckBox19 = CreateCheckBox(SettingsTab.Editing, Decrypt("ÑÑÄÖÈ", "}Uëß²\u000B9"), Decrypt("²kmuUlDE]t %*\u001F30\n\u0010", "I}ÛX£"), 0);
            AddRow(vBox, _editingCheckBox19, true);
            // The check box and link in this block exist only on macOS. On other platforms this
            // method leaves _editingCheckBox20 and _editingLinkLabel unassigned.
            if (PlatformInfo.IsMac)
            {
                var macOptionBox = new HBox();
                _editingCheckBox20 = CreateCheckBox(SettingsTab.Editing, Decrypt("ÐÒÅÑÉ", "«é¨aP\u0003¶i¾îå+\u0013É\u0012"), Decrypt("×åäû÷ÃÞõÈ\u008F¦¥¤»\u00A0\u009A\u0096\u0094vz", ""), 0);
                macOptionBox.PackStart(_editingCheckBox20);
                _editingLinkLabel = new LinkLabel()
                {
                    Text = Loc.Get(Decrypt("¾kh|xy\u000B|A_'-=33\u0007\u000E\u0001WÔèûöôÆÙðËò©¸§¾§\u009F\u0095\u0099\u008Au", "¾}Æ÷|È\u0004xÉbò"), 1, false),
                    MarginLeft = 5,
                    Visible = true
                };
                // Clicking the link opens a Decrypt-produced address through Browser.Open with
                // true as its second argument. The handler does not read the event arguments.
                _editingLinkLabel.NavigateToUrl += (sender, e) => Browser.Open(Decrypt("", "=1ß\u0091®÷£\u008Eò®"), true);
                macOptionBox.PackStart(_editingLinkLabel);
                // The whole HBox, holding the check box and the link, is added as one row of the
                // right column.
                AddRow(vBox, macOptionBox, true);
            }
            // This check box is added on every platform and lands below the macOS-only row when
            // that row exists.
            _editingCheckBox21 = CreateCheckBox(SettingsTab.Editing, Decrypt("\r=82,", "LáZ¹)t\u008CZ\u0005{ýD¤²É#"), Decrypt("`R.?\u000E5>\u000B\u001E\u001C\róÈà×îÂÃßËó¯¾\u00A0", "%)åþ\u009D"), 0);
            AddRow(vBox, _editingCheckBox21, true);

            // Display -----------------------------
            var boxDisplay = (vBox = new VBox()
            {
                Spacing = 0
            });
            vBox.Margin = 15;
            // displayTab is selected at the end when vInitialTab is SettingsTab.Display.
            var displayTab = _container.AddTab(Loc.Get(Decrypt("", "ìò$¦_"), 0, false), boxDisplay);

            var displayColumns = new HBox() { Spacing = 0 };
            boxDisplay.PackStart(displayColumns);
            var displayLeftColumn = new VBox() { Spacing = 0, WidthRequest = 280 };
            var displayRightColumn = new VBox() { Spacing = 0, WidthRequest = 280 };
            // The columns are packed without an expand argument, unlike the Editing columns. Each
            // column requests a width of 280.
            displayColumns.PackStart(displayLeftColumn);
            displayColumns.PackStart(displayRightColumn);

            // The Display left column receives everything from the theme combo down to the last
            // check box before vBox switches to the right column.
            vBox = displayLeftColumn;
            AddHeaderContent(vBox, Decrypt("", "ÐÎH÷ü¥\u0095cn3t"), true);
            _themeCombo = CreateComboBox();
            // Theme items are added as value and label pairs keyed by Ixlerio.ThemeKind. The
            // selected item can therefore be mapped back to a theme value, not just to text.
            _themeCombo.Items.Add(Ixlerio.ThemeKind.Default, Loc.Get(Decrypt("\0\"35\u000F\0@%\u000EæìôêúÈÎÑÈì\u009A¹º®\u0089\u0089", "\u000C´\u0019j*\u0008¾"), 0, false));
            _themeCombo.Items.Add(Ixlerio.ThemeKind.Dark, Loc.Get(Decrypt("ÝÉÆÂÚÛí\u009A£½¹\u0083\u009F\u0091\u0095`ob6RSA@R\u0001&<\"3\u000B", "RÏ·¿\u0096¾"), 0, false));
            // Display combos share _displayLabelGroup.
            AddComboBoxRow(vBox, _themeCombo, SettingsTab.Display, Decrypt("oJXX6*>", "ëþFö\u0012"), Decrypt("¿\u009B{fec", ""), _displayLabelGroup);

            _uizoomCombo = CreateComboBox();
            // The five zoom items are plain strings, produced by formatting 1.2, 1.4, 1.6 and 1.8
            // as double values and 2 as an int. Each uses a Decrypt result as its format string.
            _uizoomCombo.Items.Add(1.2.ToString(Decrypt("¾»¬", "ì§Ô%I\u000EÑ")));
            _uizoomCombo.Items.Add(1.4.ToString(Decrypt("éÎ×", "\u0015g\u000FN¨Ð\u000C")));
            _uizoomCombo.Items.Add(1.6.ToString(Decrypt("¶£¤", "")));
            _uizoomCombo.Items.Add(1.8.ToString(Decrypt("²§\u00A0", "öÆ'\u009DEäèü")));
            _uizoomCombo.Items.Add(2.ToString(Decrypt("½º«", "ó\u009A´J)á\u00A0¦\u0098b")));
            AddComboBoxRow(vBox, _uizoomCombo, SettingsTab.Display, Decrypt("Ì÷÷ÅÕÏÙ", ""), Decrypt("\"\u001C\u0012æÙáùüÏÃÓ", "20n\u009DçR\u0092"), _displayLabelGroup);

            _comboRenderingMethod = CreateComboBox();
            // Items are keyed by RenderingMethodEnum values. There are four entries, in the order
            // AUTO, SOFTWARE, GPU_HARDWARE_ACCELERATION and EXTERNAL_GL.
            _comboRenderingMethod.Items.Add(RenderingMethodEnum.AUTO, Loc.Get(Decrypt("=éæâúû\u008DúÃÝÙ£¿±µ\u0081\u008C\u0083Ù¶oiq", "xâf·*s/Z"), 0, false));
            _comboRenderingMethod.Items.Add(RenderingMethodEnum.SOFTWARE, Loc.Get(Decrypt("", "0q\u007F´gK"), 0, false));
            _comboRenderingMethod.Items.Add(RenderingMethodEnum.GPU_HARDWARE_ACCELERATION, Loc.Get(Decrypt("", "óØÞ\u00A0\n\t7"), 0, false));
            _comboRenderingMethod.Items.Add(RenderingMethodEnum.EXTERNAL_GL, Loc.Get(Decrypt(" \u0002\u0013\u0015ïà\u00A0ÅîÆÌÔÊÚ¨®±¨Ì\u00A0\u009E\u009B\u0097hh", "KÁ\u0087Ï?@¨¾²"), 0, false));
            AddComboBoxRow(vBox, _comboRenderingMethod, SettingsTab.Display, Decrypt("", "ñ>§\u0005®9\u0019&ê¾È)\u007F"), Decrypt("", "ä\u0006ðãõI}"), _displayLabelGroup);

            _fontScaleCombo = CreateComboBox();
            // Font scale items are keyed by float factors of 1, 1.3 and 1.6, each paired with a
            // localized label.
            _fontScaleCombo.Items.Add(1f, Loc.Get(Decrypt("", ""), 0, false));
            _fontScaleCombo.Items.Add(1.3f, Loc.Get(Decrypt("", "+>©¾$\u0098Õ"), 0, false));
            _fontScaleCombo.Items.Add(1.6f, Loc.Get(Decrypt("\u0003'40\u000C\r_(\rãëñéÇÇÓÒÍë\u0080²¨\u0086\u008D", "\u0003¨ÖÄ®\u0092"), 0, false));
            AddComboBoxRow(vBox, _fontScaleCombo, SettingsTab.Display, Decrypt("½ggue\u007FI", ""), Decrypt("", "¸ë=\u0086ïx8\u009D"), _displayLabelGroup);

            _frameRateCombo = CreateComboBox();
            // Frame rate items are keyed by the LowFrameRate and MediumFrameRate members and by
            // the literal 120. Their labels pass 1, 2 and 3 to Loc.Get.
            _frameRateCombo.Items.Add(LowFrameRate, Loc.Get(Decrypt("&\0\u0011\u001B\u0011â¢ÃèÄÎÊÄØª¨·ªÎ¦\u009A\u0081\u009Dgc\u007F|NS]sS->\u00021%\u0003", ""), 1, false));
            _frameRateCombo.Items.Add(MediumFrameRate, Loc.Get(Decrypt("@bsuO@\0eN&,4*:\u0008\u000E\u0011\u0008¬ÈäãÿÆÄÞß¯¼¼\u0090²\u008A\u009F¡\u0090{m", ""), 2, false));
            _frameRateCombo.Items.Add(120, Loc.Get(Decrypt("", ""), 3, false));
            AddComboBoxRow(vBox, _frameRateCombo, SettingsTab.Display, Decrypt("%\u000C\u001E\u0012\u000Cäà", "uGDa\u000F\u001EJ"), Decrypt("kEL^%%9>\u000C\u001D\u00031\u0011ëøÀóÛÍ", "î\u0012KÝêÈ\u009CÓfþy"), _displayLabelGroup);

            // The HBox is indented by 20 and packed into the column before the link is added to
            // it. Children packed after that point still appear inside the same box.
            var displayOptionBox = new HBox() { MarginLeft = 20 };
            _displayCheckBox1 = CreateCheckBox(SettingsTab.Display, Decrypt("}$&*$<\u0008", "¦ $O\u007F4o\u0088aa"), Decrypt("ÃòýáóÎîÐÌÚ\u0080¢¦¶\u0083\u009D¾\u0098\u008Ac~", "£\n\u001B·)¶p²ï×"), 0);
            displayOptionBox.PackStart(_displayCheckBox1);
            vBox.PackStart(displayOptionBox);
            _displayLinkLabel = new LinkLabel()
            {
                Text = Loc.Get(Decrypt("", ""), 1, false),
                MarginLeft = 5,
                MarginTop = 2
            };
            // The link opens a Decrypt-produced address with Browser.Open. Like the Editing link,
            // it ignores the sender and event arguments.
            _displayLinkLabel.NavigateToUrl += (sender, e) => Browser.Open(Decrypt("\u0005\0\u000Fò³¿¸éÒÛ\u009DÎ©\u00AD\u00AD¤¼\u008D\u0085Ü\u009Ane rrGX\u001D]!3+x(\n\u0007\u0014U\u0019éÿùúÖ\u0084ÙÙØª", "Í\u008Cê(ªÂÍ"), true);
            displayOptionBox.PackStart(_displayLinkLabel);

            // The text entry is indented by 40, deeper than the option row above it at 20, so it
            // appears nested under that option.
            _displayTextEntry = new SettingsTextEntry()
            {
                WidthRequest = 150,
                MarginLeft = 40,
                MarginRight = 40,
                MarginTop = 2,
                MarginBottom = 2
            };
            // On Linux the entry gets larger vertical margins, 5 above and 7 below, instead of 2
            // and 2. The folder entries on the Advanced page receive the same Linux adjustment.
            if (PlatformInfo.IsLinux)
            {
                _displayTextEntry.MarginTop = 5;
                _displayTextEntry.MarginBottom = 7;
            }
            vBox.PackStart(_displayTextEntry);
            // The note label is created empty here at the same 40 indent. No text is set in this
            // method.
            _displayNoteLabel = new SettingsLabel() { MarginLeft = 40 };
            vBox.PackStart(_displayNoteLabel);

            AddHeaderContent(vBox, Decrypt("¼ifbz{\rzC]Y#?15\u0001\u000C\u0003Y?ëåþûÕÁÀØ", ""), false);
            _displayCheckBox2 = CreateCheckBox(SettingsTab.Display, Decrypt("k_QR'9=4\u000C", "Â|\u008D]ó§P»O#J"), Decrypt("\u00AD\u009D\u0093ohdr]P^@U3", "~Òù¡\u0096}0\u0099Ð"), 0);
            AddRow(vBox, _displayCheckBox2, true);
            _displayCheckBox3 = CreateCheckBox(SettingsTab.Display, Decrypt("îØÔ©ª¦°\u008F\u0089", "IpªK&oOí\u0082"), Decrypt("", ""), 0);
            AddRow(vBox, _displayCheckBox3, true);
            _displayCheckBox4 = CreateCheckBox(SettingsTab.Display, Decrypt("", "/1«A\u009E·:0"), Decrypt("", ""), 0);
            AddRow(vBox, _displayCheckBox4, true);

            AddHeaderContent(vBox, Decrypt("", ""), false);
            _displayCheckBox5 = CreateCheckBox(SettingsTab.Display, Decrypt("", "Ï°[öJ\u001CÛÔÕê"), Decrypt("", "§\u0017ëø¤ômÚ±"), 0);
            AddRow(vBox, _displayCheckBox5, true);
            _displayCheckBox6 = CreateCheckBox(SettingsTab.Display, Decrypt("", "\u009EÃsö.2Ã\u001DQÒnäÜ~Û"), Decrypt("DzxN\\TRr$.66", "u\u0090ÂD"), 0);
            // The left margin of 20 indents this check box under the preceding one.
            _displayCheckBox6.MarginLeft = 20;
            AddRow(vBox, _displayCheckBox6, true);
            _displayCheckBox7 = CreateCheckBox(SettingsTab.Display, Decrypt("", "\\\u009A®`\u0089ªûU*GÏ"), Decrypt("4á÷þðøïÃßÓÌ", "ÓùUV\u0016]"), 0);
            AddRow(vBox, _displayCheckBox7, true);
            _displayCheckBox8 = CreateCheckBox(SettingsTab.Display, Decrypt("´ajv|Rf@Qz,%%=-", "bY\u00AD\u0093ÃýÀMâ!¸"), Decrypt("ðØ£¬¢¼²\u0088\u0099", ""), 0);
            AddRow(vBox, _displayCheckBox8, true);
            _displayCheckBox9 = CreateCheckBox(SettingsTab.Display, Decrypt("£\u0097\u0098em}Ws@m]V4\"<", "²ýæTG\u000Er2"), Decrypt("", "{;HKë\u009F©\u0088;"), 0);
            AddRow(vBox, _displayCheckBox9, true);
            _displayCheckBox10 = CreateCheckBox(SettingsTab.Display, Decrypt("", "[¤\u007FDN\u0084euUÀ~"), Decrypt("ó«\u00ADµ\u0087¬\u008C\u009A\u0092\u008EgKqtuIE]Q2\t!2\u0008\n\u0007\u001B\u0017ëâêØùÍÞØ×Ñµ", "=R«\u0080:_\u0002Hì"), 0);
            AddRow(vBox, _displayCheckBox10, true);

            AddHeaderContent(vBox, Decrypt("äÎÏÙÓ¤ä\u0081ªº\u0080\u0088\u0086\u009Emitk1i]@R-'#", "´Ðå5ÌJý¸í¡\u0008"), false);
            _displayCheckBox11 = CreateCheckBox(SettingsTab.Display, Decrypt("\u007FGJ,#=)", "ÆwÅ,\u0011ô"), Decrypt("C{oGZ|^P.\u001F66\u0004\u000B\u001B7\u0019îêñüÎÓúÐÄ·", ""), 0);
            AddRow(vBox, _displayCheckBox11, true);
            _displayCheckBox12 = CreateCheckBox(SettingsTab.Display, Decrypt("\u007FGJ,#=)", ""), Decrypt("+\u0004\u000C\u0010ÕàõéÖøÅØÊ\u00A0¿", ""), 0);
            AddRow(vBox, _displayCheckBox12, true);
            _displayCheckBox13 = CreateCheckBox(SettingsTab.Display, Decrypt("", ""), Decrypt("", ""), 0);
            AddRow(vBox, _displayCheckBox13, true);
            _displayCheckBox14 = CreateCheckBox(SettingsTab.Display, Decrypt("", "ö++\u0082ØÌ¸\u008E×è"), Decrypt("õÝÑ×®ª¸²½\u008E", ""), 0);
            AddRow(vBox, _displayCheckBox14, true);
            _displayCheckBox15 = CreateCheckBox(SettingsTab.Display, Decrypt("$\u0002\réèàæ", ""), Decrypt("_LIFZ|*/\u00021\u000F\t\u000B;\tîèôêÍÃÎÛÜ¬\u00A0¤¾±\u008B", "{K\u0003PÈ\u000Fç¹H."), 0);
            AddRow(vBox, _displayCheckBox15, true);
            _displayCheckBox16 = CreateCheckBox(SettingsTab.Display, Decrypt("ÂäïËÆÞÄ", "Ú8Ã¶Ô"), Decrypt("", "¡gzÊ\u00A0èo°_»"), 0);
            AddRow(vBox, _displayCheckBox16, true);

            // All remaining Display rows go into the right column.
            vBox = displayRightColumn;
            AddHeaderContent(vBox, Decrypt("I}zNFW\u0019n7)5?\u0013\r\u0001\u0015\u0018÷¥ÖðÓ×ÂÔÅ", "5ÞÕ#\u0008q\u0090ïÈâp"), true);
            _displayCheckBox17 = CreateCheckBox(SettingsTab.Display, Decrypt("", "nó\u0016áª"), Decrypt("\u00059:\0\u001E\u001F\u0013ïíÁùïÉÊÞõ©©¥¦", "S\u009Evçðá\u008C²ß"), 0);
            AddRow(vBox, _displayCheckBox17, true);
            _displayCheckBox18 = CreateCheckBox(SettingsTab.Display, Decrypt("", ""), Decrypt("ÄøÊÏ×Ë\u0095©ª°®\u0090\u0089\u009E\u008AeF}\\hBFX[L", ""), 0);
            AddRow(vBox, _displayCheckBox18, true);
            _displayCheckBox19 = CreateCheckBox(SettingsTab.Display, Decrypt("", "@ä¸â"), Decrypt("¢\u0090opCtnHN^OQ", "çfn5®z\\z"), 0);
            AddRow(vBox, _displayCheckBox19, true);
            _displayCheckBox20 = CreateCheckBox(SettingsTab.Display, Decrypt("", "Ñ@ú»\u0081GbÍ\u008D£qf"), Decrypt("", "Ì\u00AD\nlÉV3I\u0085"), 0);
            // The left margin of 20 nests this row under the check box added just before it.
            _displayCheckBox20.MarginLeft = 20;
            AddRow(vBox, _displayCheckBox20, true);

            AddHeaderContent(vBox, Decrypt("", "\u009BëJÍbí@æJÌ"), false);
            _displayCheckBox21 = CreateCheckBox(SettingsTab.Display, Decrypt("=\u001C\u0013\u000FÍåæüÒÁÏÖÙ", "?\u0084Ãà\u0080"), Decrypt("ÚôÖÌÃôÑ¨¼²¹\u0095¼\u0080\u0099\u0091gmai", "ÕWV\u0011Aô\u009B/NÞÆ\nHû\u0005"), 0);
            AddRow(vBox, _displayCheckBox21, true);
            _displayCheckBox22 = CreateCheckBox(SettingsTab.Display, Decrypt("MlC_}U6,\"1?\u0006\t", ""), Decrypt("", "\u0091ºê,Ùñ"), 0);
            AddRow(vBox, _displayCheckBox22, true);
            _displayCheckBox23 = CreateCheckBox(SettingsTab.Display, Decrypt("\u001B&9\u0011#\u001F\u000C\u001AôëõøÇ", "\u0095DY\u001B\u008Bä[<%¶"), Decrypt("", "Åè¶\u0008²®®"), 0);
            AddRow(vBox, _displayCheckBox23, true);

            // Here the label and the combo are separate rows rather than one AddComboBoxRow. The
            // label joins _sideLabelGroup, and margins of 3 above and below separate it from its
            // neighbours.
            Label firstComboLabel = CreateLabel(SettingsTab.Display, Decrypt("Ñø÷ëéÉÚÐÎ¥«²½", "\u0008)ìf·2ù\u0098"), Decrypt("", "o\u0093õ¢"), _sideLabelGroup);
            firstComboLabel.MarginBottom = 3;
            firstComboLabel.MarginTop = 3;
            AddRow(vBox, firstComboLabel, true);
            _displayCombo1 = CreateComboBox();
            // The left margin of 20 places the combo under its label row. Its items pass 1, 2 and
            // 3 to Loc.Get.
            _displayCombo1.MarginLeft = 20;
            _displayCombo1.Items.Add(Loc.Get(Decrypt("", "çÅYGÛ¸Ê"), 1, false));
            _displayCombo1.Items.Add(Loc.Get(Decrypt("", "ú\u009E\u0086Ä>"), 2, false));
            _displayCombo1.Items.Add(Loc.Get(Decrypt("\u0002$57\r\u000E^'\u000CàêöèÄÆÌÓÎê\u0086··\u0094\u008E\u0081\u009B\u0099`_zvU@FAr\"'4+", "Hãr§CÇp\u0008\t5i\u0097\u0001D>"), 3, false));
            AddRow(vBox, _displayCombo1, true);

            // This second label follows the same pattern, with its combo packed on the following
            // rows.
            Label secondComboLabel = CreateLabel(SettingsTab.Display, Decrypt("", ""), Decrypt("", "\u009B!Ý·ÞgÆfÆ"), _sideLabelGroup);
            secondComboLabel.MarginBottom = 3;
            secondComboLabel.MarginTop = 3;
            AddRow(vBox, secondComboLabel, true);
            _displayCombo2 = CreateComboBox();
            // The second combo has two items, indented by 20 like the first.
            _displayCombo2.MarginLeft = 20;
            _displayCombo2.Items.Add(Loc.Get(Decrypt("Ws@D@Q\u0013\u001497?\u0005\u0015\u000B\u001B\u001Fæù¿ÛóÏÎßÒ¬®\u009C¾°\u008E\u009Fº\u0094Lfdrm", "Û\u001Cþ\u001C|¤ê"), 1, false));
            _displayCombo2.Items.Add(Loc.Get(Decrypt("+\u001F\u001Cèäõ·ðÕËÓÙ±¯¿»º\u0095Ã·\u0097jizqqAa]U):\u00199\u0010\n\u0018\u0016\t", ""), 2, false));
            AddRow(vBox, _displayCombo2, true);

            AddHeaderContent(vBox, Decrypt("ÞÈÉÃÙÚê\u009B\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7pUG[H*$6", ""), false);
            _displayCheckBox24 = CreateCheckBox(SettingsTab.Display, Decrypt("/ôäúïËÇ×", "Ø<¨Á½\u0017»×Â\u000B"), Decrypt("7ëïÿïÅÍûßÉ¨®", ""), 0);
            AddRow(vBox, _displayCheckBox24, true);
            _displayCheckBox25 = CreateCheckBox(SettingsTab.Display, Decrypt("", "/\"e8Ì\u0099m\u0097%H+L\\ð"), Decrypt("", ""), 0);
            AddRow(vBox, _displayCheckBox25, true);
            _displayCheckBox26 = CreateCheckBox(SettingsTab.Display, Decrypt("\\asO\\FXZ", ""), Decrypt("ÕÍÉÝÍÛ£\u0081½µ\u0089\u009A±\u0099\u009AKhzoKF^D", ""), 0);
            AddRow(vBox, _displayCheckBox26, true);
            _displayCheckBox27 = CreateCheckBox(SettingsTab.Display, Decrypt("", "\u00A0\u000BTGùú\u00158éÃhEÕò"), Decrypt("zT\"$:28%\u001F\u0006\u0018ãïãðò×Ù", ""), 0);
            AddRow(vBox, _displayCheckBox27, true);
            _displayCheckBox28 = CreateCheckBox(SettingsTab.Display, Decrypt("'\u000CìâçóÏÏ", "hµP\tSGÍ\u0081\u000F#Øt?À"), Decrypt("ªlh|m`FKyO4#37", "1Ã¾J\u0010b\u001D"), 0);
            AddRow(vBox, _displayCheckBox28, true);
            _displayCheckBox29 = CreateCheckBox(SettingsTab.Display, Decrypt("zCQQ2$:<", "n§Õ>ú1}\u001Bf"), Decrypt("", "¬8©9»ñ\u001F\u008A"), 0);
            AddRow(vBox, _displayCheckBox29, true);

            AddHeaderContent(vBox, Decrypt("", "¶æ!ùþ×ÂC"), false);
            _displayCheckBox30 = CreateCheckBox(SettingsTab.Display, Decrypt("", ""), Decrypt("î¦º½¹¼\u0083¸¦·", ""), 0);
            AddRow(vBox, _displayCheckBox30, true);
            _displayCheckBox31 = CreateCheckBox(SettingsTab.Display, Decrypt("", ""), Decrypt("", ""), 0);
            AddRow(vBox, _displayCheckBox31, true);
            _displayCheckBox32 = CreateCheckBox(SettingsTab.Display, Decrypt("", "AÏIeql.\u0089¡\u000F"), Decrypt("E}P^ToV2%;.\u0016*\u001F\u001B\u0011÷ÿ", "Ú\u0099¶é)6Wo"), 0);
            AddRow(vBox, _displayCheckBox32, true);

            // Advanced -----------------------------
            var boxAdvanced = (vBox = new VBox()
            {
                Spacing = 0
            });
            vBox.Margin = 15;
            // advancedTab is selected at the end when vInitialTab is SettingsTab.Advanced.
            var advancedTab = _container.AddTab(Loc.Get(Decrypt("®\u0098\u0099lhi;LQOW]M##7>\u0011G#\u000E\rñéþ", "@\u0087ÓOiÞÉ\u0097"), 0, false), boxAdvanced);

            AddHeaderContent(vBox, Decrypt("t^_)#4t1\u001A\n\u0010\u0018öîüúÅÔ\u0080àÌ§«¥½¬", ""), true);
            _advancedCombo = CreateComboBox();
            _advancedCombo.Items.Add(Loc.Get(Decrypt("ìÆ×Ñ«¬ü\u0089\u0092\u0082\u0088\u0090\u008Eaeq|S\toYK\"3\"", "L9\r\u0016Ê"), 0, false));
            _advancedCombo.Items.Add(Loc.Get(Decrypt("", "5»*\u008C(\u00AD×Î\u008E"), 0, false));
            _advancedCombo.Items.Add(Loc.Get(Decrypt("?ëèüøù\u008BüÁß§\u00AD½³³\u0087\u008E\u0081×Omyso", "¿³ñ\u0016Ë¬xk(\u0011"), 0, false));
            // The Advanced combos use _sideLabelGroup, the same group as the two label rows on the
            // Display page.
            AddComboBoxRow(vBox, _advancedCombo, SettingsTab.Advanced, Decrypt("", ""), Decrypt("", ""), _sideLabelGroup);

            _memoryCacheCombo = CreateComboBox();
            // Cache size items are the names of CacheSettings.CacheSize members produced by
            // ToString, so the combo text follows the enum member names.
            _memoryCacheCombo.Items.Add(CacheSettings.CacheSize.Low.ToString());
            _memoryCacheCombo.Items.Add(CacheSettings.CacheSize.Medium.ToString());
            _memoryCacheCombo.Items.Add(CacheSettings.CacheSize.High.ToString());
            // VeryHigh is offered only when a device is current and that device reports
            // HasLargeMemory. For example, with Device.None the combo has 3 items, and with a
            // large-memory device it has 4. Single throws InvalidOperationException if no entry,
            // or more than one entry, in AppState.Graphics.Devices has a Key equal to
            // CurrentDevice.
            if (AppState.CurrentDevice != GraphicsDevices.Device.None)
            {
                if (AppState.Graphics.Devices.Single(device => device.Key == AppState.CurrentDevice).HasLargeMemory)
                {
                    _memoryCacheCombo.Items.Add(CacheSettings.CacheSize.VeryHigh.ToString());
                }
            }
            AddComboBoxRow(vBox, _memoryCacheCombo, SettingsTab.Advanced, Decrypt("", ")\u0086ÐVäÜ\u0081ñêK*"), Decrypt("", ".ë~ªaL~"), _sideLabelGroup);

            // The header, check box and note in this block are added only on Linux. Elsewhere
            // _linuxCheckBox is not assigned by this method.
            if (PlatformInfo.IsLinux)
            {
                AddHeaderContent(vBox, Decrypt("äÎÏÙÓ¤ä\u0081ªº\u0080\u0088\u0086\u009Emitk1vHF]-;=60\u0006\t", ""), false);
                _linuxCheckBox = CreateCheckBox(SettingsTab.Advanced, Decrypt("zTJY)?9:\u000C\n\u0015", "âýøPM2\u0088û¸"), Decrypt("MzrPOCNZ\u0003#1)\u0005\u0010", ""), 0);
                AddRow(vBox, _linuxCheckBox, true);
                AddNote(vBox, Decrypt("", "dÌw©n\u000B~_²+DF"));
            }

            AddHeaderContent(vBox, Decrypt("Hz{MGH\u0018m6.4<\u0012\u0002\0\u0016\u0019ð¤Ý÷üÇÁÝÁ£½¹¸°", "î\u000B-ä4åéRÌ\u00ADGµ´U"), false);
            _languageCombo = CreateComboBox();
            // Items follow the order of Loc.AvailableLanguages, so a combo index maps back to a
            // position in that sequence. The entry equal to Loc.SystemLanguage gets a localized
            // label whose key is a Decrypt string with the language name appended. Every other
            // entry shows CultureInfo.EnglishName; for example "fr-FR" displays as "French
            // (France)". The CultureInfo constructor throws CultureNotFoundException for a name it
            // does not recognise.
            foreach (string language in Loc.AvailableLanguages)
            {
                _languageCombo.Items.Add(language == Loc.SystemLanguage
                    ? Loc.Get(Decrypt("\u0094¾¿\u0089\u0083\u0094ÔR{uq{WI]Y$;a", "1úò±") + Loc.SystemLanguage, 0, false)
                    : new CultureInfo(language).EnglishName);
            }
            AddComboBoxRow(vBox, _languageCombo, SettingsTab.Advanced, Decrypt("ÒÊÏÒÖ¨²®¢´\u008B\u0085", ""), Decrypt("", ""), _sideLabelGroup);

            _spellCheckLanguageCombo = CreateComboBox();
            // This is built the same way from Ixlerio.SpellChecker.Languages. The same
            // system-language check decides which entry gets the localized label.
            foreach (string language in Ixlerio.SpellChecker.Languages)
            {
                _spellCheckLanguageCombo.Items.Add(language == Loc.SystemLanguage
                    ? Loc.Get(Decrypt("0\u0012ãåÿð°õÞÖÜ¤ºª¸¾\u0081\u0098Ü", "") + Loc.SystemLanguage, 0, false)
                    : new CultureInfo(language).EnglishName);
            }
            AddComboBoxRow(vBox, _spellCheckLanguageCombo, SettingsTab.Advanced, Decrypt("", ""), Decrypt("BhzJAWS'*;\u001B?\u000B\u000B\u0006\u001Bæí", "\u0088â?f\u009Bàë"), _sideLabelGroup);
            // On Linux the spell check combo stays visible but is set insensitive, so it cannot be
            // changed, and a note is added under it.
            if (PlatformInfo.IsLinux)
            {
                _spellCheckLanguageCombo.Sensitive = false;
                AddNote(vBox, Decrypt("3\u0017äàüý\u008FøÝÓÛ¡¹··\u0083\u0082\u009DÛ±ehAiEKBVT&):\u001D'\u0016\u0001\u0015\u0012ììô", "\u0095£+\u0013µÏ"));
            }

            AddHeaderContent(vBox, Decrypt("", "\t¥,ôk\u008CbD(6,"), false);
            AddNote(vBox, Decrypt("", ""));

            // The folder rows are packed into boxAdvanced, which is also what vBox points at on
            // this page. They therefore stack after the rows added through the helpers.
            var folderBox = new HBox() { MarginLeft = 20 };
            _folderEntry = new SettingsTextEntry();
            _folderEntry.WidthRequest = 400;
            if (PlatformInfo.IsLinux)
            {
                _folderEntry.MarginTop = 5;
                _folderEntry.MarginBottom = 7;
            }
            // The entry is read-only, so its text can only be set by code.
            _folderEntry.ReadOnly = true;
            folderBox.PackStart(_folderEntry);
            // The button sits to the right of the 400-wide entry. No click handler is attached to
            // it in this method.
            _folderButton = new SettingsButton(Loc.Get(Decrypt("ÊüýÏÅÖ\u0096ï´¨²¾\u0090\u008C\u009E\u0094\u009Bu#G~NLSCx* 7?\u0013", ""), 0, false));
            folderBox.PackStart(_folderButton);
            boxAdvanced.PackStart(folderBox);

            var secondFolderOptionBox = new HBox() { MarginLeft = 20 };
            _secondFolderCheckBox = CreateCheckBox(SettingsTab.Advanced, Decrypt("\u00ADrbfzEL", "H$#o´W4\u0093qev\u0018"), Decrypt("", "ÀÈ7\u0007@G"), 0);
            secondFolderOptionBox.PackStart(_secondFolderCheckBox);
            boxAdvanced.PackStart(secondFolderOptionBox);
            // On macOS the check box row gets a bottom margin of 5 before the entry row that
            // follows. On other platforms the margin is 0.
            secondFolderOptionBox.MarginBottom = PlatformInfo.IsMac ? 5 : 0;

            var secondFolderBox = new HBox() { MarginLeft = 20 };
            _secondFolderEntry = new SettingsTextEntry();
            _secondFolderEntry.WidthRequest = 400;
            if (PlatformInfo.IsLinux)
            {
                _secondFolderEntry.MarginTop = 5;
                _secondFolderEntry.MarginBottom = 7;
            }
            // The second folder entry mirrors the first: width 400, read-only, extra margins on
            // Linux, and a button beside it.
            _secondFolderEntry.ReadOnly = true;
            secondFolderBox.PackStart(_secondFolderEntry);
            _secondFolderButton = new SettingsButton(Loc.Get(Decrypt("", "ÆxAEZQç\u008BwÂ"), 0, false));
            secondFolderBox.PackStart(_secondFolderButton);
            boxAdvanced.PackStart(secondFolderBox);

            AddHeaderContent(vBox, Decrypt("", ""), false);
            var proxyOptionBox = new HBox() { MarginLeft = 20 };
            // The proxy check box is created here without any event wiring. Its effect on the
            // host, port and credential rows below is not set in this method.
            _useProxyCheckBox = CreateCheckBox(SettingsTab.Advanced, Decrypt("ªpfhnM@XGS//<", "YÅ\u0017ÄMíMr¤¯\u0081d"), Decrypt("", ""), 0);
            proxyOptionBox.PackStart(_useProxyCheckBox);
            boxAdvanced.PackStart(proxyOptionBox);
            proxyOptionBox.MarginBottom = PlatformInfo.IsMac ? 5 : 0;

            // Host and port sit on one row indented by 40, under the check box at 20. The port
            // entry is only 45 wide, next to the 300-wide host entry.
            var proxyAddressBox = new HBox() { MarginLeft = 40 };
            _proxyHostLabel = new SettingsLabel(Loc.Get(Decrypt("", "´IBÛå|"), 0, false));
            proxyAddressBox.PackStart(_proxyHostLabel);
            _proxyHostEntry = new SettingsTextEntry() { WidthRequest = 300 };
            proxyAddressBox.PackStart(_proxyHostEntry);
            _proxyPortLabel = new SettingsLabel(Loc.Get(Decrypt("*\u001C\u001Dïåö¶ÏÔÈÒÞ°¬¾´»\u0096Â£\u0088mqiGqWX", ""), 0, false));
            proxyAddressBox.PackStart(_proxyPortLabel);
            _proxyPortEntry = new SettingsTextEntry() { WidthRequest = 45 };
            proxyAddressBox.PackStart(_proxyPortEntry);
            boxAdvanced.PackStart(proxyAddressBox);

            // The authentication check box follows the same macOS bottom margin rule as the proxy
            // check box.
            var proxyAuthOptionBox = new HBox() { MarginLeft = 20 };
            _proxyAuthCheckBox = CreateCheckBox(SettingsTab.Advanced, Decrypt("", "¼;Ñ\u0007D\u0017"), Decrypt("", "z\u000BÑô¬\u0007\u0086oP"), 0);
            proxyAuthOptionBox.PackStart(_proxyAuthCheckBox);
            boxAdvanced.PackStart(proxyAuthOptionBox);
            proxyAuthOptionBox.MarginBottom = PlatformInfo.IsMac ? 5 : 0;

            var proxyCredentialsBox = new HBox() { MarginLeft = 40 };
            _proxyUserLabel = new SettingsLabel(Loc.Get(Decrypt("", ""), 0, false));
            proxyCredentialsBox.PackStart(_proxyUserLabel);
            _proxyUserEntry = new SettingsTextEntry() { WidthRequest = 180 };
            proxyCredentialsBox.PackStart(_proxyUserEntry);
            _proxyPasswordLabel = new SettingsLabel(Loc.Get(Decrypt("BduwMN\u001EgL *6(\u0004\u0006\u000C\u0013\u000EªÛàöØÞþÔÏ°½¾ª»", "'e\no»yx¬"), 0, false));
            proxyCredentialsBox.PackStart(_proxyPasswordLabel);
            // The password uses SettingsPasswordEntry, while the user name uses a plain
            // SettingsTextEntry. Both are 180 wide.
            _proxyPasswordEntry = new SettingsPasswordEntry() { WidthRequest = 180 };
            proxyCredentialsBox.PackStart(_proxyPasswordEntry);
            boxAdvanced.PackStart(proxyCredentialsBox);

            // Extensions -----------------------------
            _extensionsPage = new ExtensionsPage(this);
            var extensionsTab = _container.AddTab(Loc.Get(Decrypt("sW$ <=O8\u001D\u0013\u001Báù÷÷ÃÂÝ\u009B÷¦³³·¾\u0094\u0089", "\u0004b¨(\u0004\u001Bß_÷"), 0, false), _extensionsPage);
            // Each time the Extensions tab is selected, the page runs Refresh again, not only the
            // first time it is shown.
            extensionsTab.Selected += (sender, e) => _extensionsPage.Refresh();

            // Privacy -----------------------------
            var boxPrivacy = (vBox = new VBox()
            {
                Spacing = 0
            });
            vBox.Margin = 15;
            // privacyTab is selected at the end when vInitialTab is SettingsTab.Privacy.
            var privacyTab = _container.AddTab(Loc.Get(Decrypt("ËÿüÈÄÕ\u0097\u0090µ«³¹\u0091\u008F\u009F\u009Bet PdSOCQR## :\u000E", ")\u000C\u0080ÙG¥ªí"), 0, false), boxPrivacy);

            AddHeaderContent(vBox, Decrypt("", ""), true);
            // On this page notes and check boxes alternate, with each note added to vBox directly
            // after the row it accompanies.
            AddNote(vBox, Decrypt("k_\\($5w0\u0015\u000B\u0013\u0019ñïÿûúÕ\u0083ñÃ²¬¢¾³\u0080\u0082\u0087\u009BnLhgrDE]_%", "±¸}G\u0098ãÆâ²ð·"));
            AddHeaderContent(vBox, Decrypt("", ""), false);
            AddNote(vBox, Decrypt("¹lm\u007FuF\u0006\u007FDX\". <\u000E\u0004\u000B\u0006R×øþíýÊÈÇÓ\u00AD¦¤¾°\u0082©\u008B\u008Anhyy{A", ""));
            _usageStatisticsCheckBox = CreateCheckBox(SettingsTab.Privacy, Decrypt("\t\u0016\u0004\u0007\u001BìâýýóÌÞØÖØ", ""), Decrypt("aE@[#$*\u001E<\u0016\u000F\u0005\u0018òâÜðòÇÏÃÑÑ¡", "\u0003Æ\u007FÛÍ"), 0);
            AddRow(vBox, _usageStatisticsCheckBox, true);
            AddNote(vBox, Decrypt(",\u0006\u0017\u0011ëì¼ÉÒÂÈÐÎ¦¤²½¬È©\u009D\u0088bh}}WG_PL#;5\u0005;\u000B\u0008\u0016\u0008èæèÓåÔÇÓÐ®¢ª", ""));
            _crashReportsCheckBox = CreateCheckBox(SettingsTab.Privacy, Decrypt("\0)\r\u001C\u0012\u001B\u001BöäüõÕÁÁÑ", "P¯^õ²Æ²3ö\u009A"), Decrypt("", ""), 0);
            AddRow(vBox, _crashReportsCheckBox, true);
            AddNote(vBox, Decrypt("ðÒ£¥¿°ðµ\u009E\u0096\u009Cg{uy}@_\u001D~(;.41\u0001?\u001D=ïËçæèæÒÁÔÞ¯£±¿", "åK¨Ú\u0084¨&\u000C\u009B©É\u001B"));

            // generalTab is set first as the default. The chain below replaces it only for
            // Editing, Display, Advanced, Extensions or Privacy. For example, SettingsTab.Display
            // ends with displayTab selected, while SettingsTab.General keeps generalTab.
            _container.SelectedTab = generalTab;
            if (vInitialTab == SettingsTab.Editing)
            {
                _container.SelectedTab = editingTab;
            }
            else if (vInitialTab == SettingsTab.Display)
            {
                _container.SelectedTab = displayTab;
            }
            else if (vInitialTab == SettingsTab.Advanced)
            {
                _container.SelectedTab = advancedTab;
            }
            else if (vInitialTab == SettingsTab.Extensions)
            {
                _container.SelectedTab = extensionsTab;
            }
            else if (vInitialTab == SettingsTab.Privacy)
            {
                _container.SelectedTab = privacyTab;
            }

            // _isFilled is set only after every page and the initial selection are in place.
            _isFilled = true;
            // When title bar content exists, a single redraw of the container is queued 50
            // milliseconds later. Returning false from the Xwt timeout callback stops it from
            // repeating, so it runs exactly once.
            if (_titleBarContent != null)
            {
                Application.TimeoutInvoke(50, () =>
                {
                    _container.QueueDraw();
                    return false;
                });
            }
        }
    }
}
