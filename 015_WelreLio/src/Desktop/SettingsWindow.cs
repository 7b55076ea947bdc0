/*
 * Builds the whole settings window. It sets the window's title, size and padding, puts a tab view
 * in as the content, and then creates six pages in order: General, Editing, Display, Advanced,
 * Extensions and Assistant. It fills each page with section titles, combo boxes, check boxes,
 * sliders, entries and links, and stores most controls in fields so that other members can load
 * and save their values. Combo rows are tied to one of several change handlers through
 * AddComboRow. After every page exists, the method selects the requested starting tab, marks the
 * content as ready and, if a focus target is set, queues a delayed redraw. Several rows are
 * created or adjusted only on Windows or only on macOS, so some fields stay unassigned on the
 * other platform.
 */
using System.Globalization;
using System.Linq;

using Xwt;

using WelreLio.Common;
using WelreLio.Model;

namespace WelreLio.Desktop
{
    public partial class SettingsWindow : AppWindow, ITabbedWindow
    {
        /// <summary>
        /// Builds every page in one pass and selects the tab named by initialTab. An unmatched
        /// value, including the General default, leaves the General page selected. focusKey is only
        /// stored and passed on to the focus preparation; its use happens elsewhere.
        /// </summary>
        private void BuildPages(SettingsTab initialTab = SettingsTab.General, string focusKey = null)
        {
            // The window title comes from the localizer, using a key produced by Decode. This is
            // set before any content is created.
            base.Title = Localizer.GetText(Decode("\u00AD\u0099\u0096\u0092ij:KPLVRL \"0?\u0012F;\u001F\tèî", "Z\u0080ì\"þIph"), 0, false);
            // With a fixed width of 600, Padding 0 and a page margin of 15 on each side, 570 units
            // remain for the columns laid out below.
            base.Width = 600;
            base.Height = 650;
            base.Padding = 0;

            // A new tab view is created on each call, and the page-building code below adds every
            // page to this instance.
            tabView = new SettingsTabView();
            // The tab view delegates its background painting to DrawTabBackground instead of
            // drawing it itself.
            tabView.DrawBackground = DrawTabBackground;
            Content = tabView;
            // Called once the tab view is the window content and before any page or control is
            // created.
            InitializeStyles();
            // PrepareFocus runs only when a key was given. pendingFocusKey is assigned on the next
            // statement either way, so a null argument clears any key left from an earlier call.
            if (focusKey != null)
            {
                PrepareFocus();
            }
            pendingFocusKey = focusKey;

            #region General

            // Spacing 0 puts rows directly under each other; the gaps come from each control's own
            // margins.
            var generalBox = new VBox { Spacing = 0 };
            generalBox.Margin = 15;
            // AddPage returns the tab item, which is kept so the matching initial tab can be
            // selected at the end of the method.
            SettingsTabItem generalPage = tabView.AddPage(Localizer.GetText(Decode("", ""), 0, false), generalBox);
            // box is the container that the following Add* helpers write into. It is reassigned
            // whenever the target page or column changes, so each row lands wherever box pointed
            // when that row was added.
            VBox box = generalBox;
            // The true argument is passed only to the first section title on each page or column;
            // every later title passes false.
            AddSectionTitle(box, Decode("&\0\u0011\u001B\u0011â¢ÃèÄÎÊÄØª¨·ªÎ°\u0087\u009B\u0098k|", "qü\u0091b?E"), true);

            // The two-column row is packed into the page before its columns are filled; widgets
            // added later still appear inside it.
            var generalTopRow = new HBox { Spacing = 0 };
            box.PackStart(generalTopRow);
            var generalTopLeft = new VBox { Spacing = 0, WidthRequest = 336 };
            // The widths 336 and 233.33 sum to 569.33, just under the 570 units left by the
            // 600-unit window minus the 15-unit page margins on both sides.
            var generalTopRight = new VBox { Spacing = 0, WidthRequest = 233.33333333333334 };
            // Packing with expand set to true lets both columns share any extra width beyond their
            // requested sizes.
            generalTopRow.PackStart(generalTopLeft, true);
            generalTopRow.PackStart(generalTopRight, true);

            // The number of items in this combo depends on the license. It holds three items when
            // AppSession.License.IsActive() is true and two otherwise, so item positions move by
            // one between the two cases. Code that maps a selected index to a value must check the
            // same license state.
            generalCombo1 = CreateComboBox();
            if (AppSession.License.IsActive())
            {
                generalCombo1.Items.Add(Localizer.GetText(Decode("", "5sÕ\u0007[\\gY´\u0083"), 0, false));
            }
            generalCombo1.Items.Add(Localizer.GetText(Decode("", ""), 0, false));
            generalCombo1.Items.Add(Localizer.GetText(Decode("", "R¥\u0015Iç"), 0, false));
            // AddComboRow places the combo in the left column with two decoded keys and an indent
            // of 20. It attaches OnGeneralSettingChanged, the handler shared by most combo rows on
            // this page.
            AddComboRow(generalTopLeft, generalCombo1, SettingsTab.General, Decode("Y`\u007FSaABX6-3:\u0005", ""), Decode("î©\u00AD¢³", "È@>søýÜ\u000Cîº="), OnGeneralSettingChanged, 20);

            generalCheck1 = CreateCheckBox(SettingsTab.General, Decode("", "-kg¥\u001B"), Decode("", ""), 0);
            // A bottom margin of 5 is set only on this check box, separating it from the one
            // stacked beneath it in the right column.
            generalCheck1.MarginBottom = 5;
            // This row passes OsInfo.IsWindows where most rows pass true, so how the row is
            // handled depends on the platform.
            AddRow(generalTopRight, generalCheck1, OsInfo.IsWindows);

            generalCheck2 = CreateCheckBox(SettingsTab.Editing, Decode("", "\u0008j\u0084k\u000EÈJ=ð°Æçí"), Decode("", "n¯x©bøÓ`Ò§Ë\u008B"), 0);
            AddRow(generalTopRight, generalCheck2, true);

            AddSectionTitle(box, Decode("ÆàñûñÂ\u0082ãÈ¤®ª¤¸\u008A\u0088\u0097\u008A/Xcse", "wVw="), false);
            // The four items are added in a fixed order, so a selected index of 0 to 3 corresponds
            // to the order of these Add calls.
            generalCombo2 = CreateComboBox();
            generalCombo2.Items.Add(Localizer.GetText(Decode("ÈúûÍÇÈ\u0098í¶®´¼\u0092\u0082\u0080\u0096\u0099w%\\vRJOY", "Ê¤@Ü\u008Eý"), 0, false));
            generalCombo2.Items.Add(Localizer.GetText(Decode("", "»ã\u0092ª\u0093ü"), 0, false));
            generalCombo2.Items.Add(Localizer.GetText(Decode("i]Z.&7y\u000E\u0017\t\u0015\u001Fóíáõø×\u0085ÿÐ®£\u0083´¬", "Ø+ø0Jç;/'¶r"), 0, false));
            generalCombo2.Items.Add(Localizer.GetText(Decode("", ""), 0, false));
            AddComboRow(box, generalCombo2, SettingsTab.General, Decode("?\u001A\u0018ü", ""), Decode("p^$(%;*)\r\n\u0015ôü", ""), OnGeneralSettingChanged, 20);

            // No StepIncrement is set, so the slider's default step applies over the range 0 to
            // 10.
            animationSlider = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8,
            };
            AddSliderRow(box, animationSlider, SettingsTab.General, Decode("Sft`", "x\u0004DBá\u0080"), Decode("'\u0003\u001D\u0016ãýùøðöÜÖß¥", "\u0011ë\u000E["));

            // With a range of 0 to 20000 in steps of 500, the slider has 41 positions: 0, 500,
            // 1000 and so on up to 20000.
            memorySlider = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 20000,
                StepIncrement = 500,
                MarginTop = 8,
            };
            // The handler is attached before the label exists. Slider changes only happen after
            // construction, by which point memoryLabel has been assigned on the next line.
            memorySlider.ValueChanged += (sender, e) => UpdateMemoryLabel();
            memoryLabel = new InfoLabel { WidthRequest = 140 };
            // This direct call fills the label for the slider's initial value, because
            // ValueChanged has not fired yet at this point.
            UpdateMemoryLabel();
            AddSliderRow(box, memorySlider, SettingsTab.General, Decode("Ðëëí", "É\tØÔ"), Decode("ÒíýþÄÚëÓÑ¥²", "\u00AD\u00A0ÂtR+95Ý"), memoryLabel);

            AddSectionTitle(box, Decode("", ""), false);
            // The range 0 to 100 with a step of 1 gives 101 whole-number positions.
            historySlider = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 100,
                StepIncrement = 1,
                MarginTop = 8,
            };
            // Every later slider move rewrites historyLabel through UpdateHistoryLabel, replacing
            // the text set just below.
            historySlider.ValueChanged += (sender, e) => UpdateHistoryLabel();
            historyLabel = new InfoLabel { WidthRequest = 140 };
            // The initial label text joins four pieces: a localized string, a decoded piece, the
            // data folder path as formatted by FormatPath, and a final decoded piece. It stays as
            // built here until the history slider first changes.
            historyLabel.Text = string.Concat(
                Localizer.GetText(Decode("t^_)#4t1\u001A\n\u0010\u0018öîüúÅÔ\u0080áÔ¬¿¶°«¥\u0082\u0098\u008EndFq{RE", "ü»·¿\u0094Vª"), 0, false),
                Decode("\u0017\u0014", "ó¨\u0091þaÄ\u001D\\"),
                $"{FormatPath(AppSession.Paths.DataFolder)}",
                Decode("®", ""));
            AddSliderRow(box, historySlider, SettingsTab.General, Decode("", "æü9ºyAº,"), Decode("6\u0001\u001F\u0002\u0019íøÐõÍÝÂØê\u00AD¯¦±", "À{ë:Þ_\u009Cê"), historyLabel);

            scrollSlider = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8,
            };
            // AddSliderRow returns the row it added, and the extra bottom margin of 6 is applied
            // to that row rather than to the slider.
            AddSliderRow(box, scrollSlider, SettingsTab.General, Decode("\u0016!?\"9\r\u0018\0", "ø\u0088.\u0092 ¬"), Decode("", "")).MarginBottom = 6;

            // The second argument to GetText goes 1, 2, 3 across the three items, matching the
            // order in which they are added.
            generalCombo3 = CreateComboBox();
            generalCombo3.Items.Add(Localizer.GetText(Decode("\u000C&71\u000B\u000C\\)òâèðîÆÄÒÝÌè\u0099µ¼²\u009B\u0095\u0084\u009BhyuoKF^", "\u0099pZã\u0087\u000B"), 1, false));
            generalCombo3.Items.Add(Localizer.GetText(Decode("MyvrJK\u001Dj3-)3/\u0001\u0005\u0011\u001Có©ÚôûóØÔËÚ¨¹µ¯\u008B\u0086\u009E", "¨Ë©êËÐi\u001D"), 2, false));
            generalCombo3.Items.Add(Localizer.GetText(Decode("&\0\u0011\u001B\u0011â¢ÃèÄÎÊÄØª¨·ªÎ³\u008F\u0092¬vna|NSOAU,$", "<kvDü,Â\u0088"), 3, false));
            AddComboRow(box, generalCombo3, SettingsTab.General, Decode("h+%$?7\u0012\u001E", "çR\u0099h!"), Decode("´\u0086\u0089¥\u008EaxwwTFZ\\S-", "1VO\nf¾é¥^"), OnGeneralSettingChanged, 20);

            generalCombo4 = CreateComboBox();
            generalCombo4.Items.Add(Localizer.GetText(Decode("|V'!;<L9\u0002\u0012\u0018àþöôÂÍÜ\u0098é¥¬\u009Bº\u008F\u0089¾\u0087\u0099wn|mASGZR", "é\u00A0¾îÇ"), 1, false));
            generalCombo4.Items.Add(Localizer.GetText(Decode("¯\u009B\u0098mgh8MVNT\\2\" 69\u0010D%\u0019\u0018ÏîûõòÛÕÄÛ«¸²®\u0088\u0087\u0081", "\u0003â\u0012óA1"), 2, false));
            generalCombo4.Items.Add(Localizer.GetText(Decode("\u0003'40\u000C\r_(\rãëñéÇÇÓÒÍë\u0098²½¨\u008B\u0080\u0098\u00ADwi`\u007FO\\NBT+%", "pøG\u00963"), 3, false));
            AddComboRow(box, generalCombo4, SettingsTab.General, Decode("z]S6-9,,", "*\u00ADÎ\u0087Ôã<z\u000C"), Decode("", ""), OnGeneralSettingChanged, 20);

            // The second two-column block uses equal requests of 280. Together that is 560,
            // leaving 10 of the 570 available units unrequested.
            var generalOptionsRow = new HBox { Spacing = 0, MarginTop = 5 };
            box.PackStart(generalOptionsRow);
            var generalOptionsLeft = new VBox { Spacing = 0, WidthRequest = 280 };
            var generalOptionsRight = new VBox { Spacing = 0, WidthRequest = 280 };
            generalOptionsRow.PackStart(generalOptionsLeft, true);
            generalOptionsRow.PackStart(generalOptionsRight, true);

            // The options are split into four on the left (checks 3 to 6) and four on the right
            // (checks 7 to 10), each added with AddRow.
            generalCheck3 = CreateCheckBox(SettingsTab.General, Decode("", ""), Decode("", "³xX¢c"), 0);
            AddRow(generalOptionsLeft, generalCheck3, true);
            generalCheck4 = CreateCheckBox(SettingsTab.General, Decode("", "\rêév"), Decode("", "É[ÛR\n#\u0088"), 0);
            AddRow(generalOptionsLeft, generalCheck4, true);
            generalCheck5 = CreateCheckBox(SettingsTab.General, Decode(" \u0013íü÷ÿêÖ", "\"\\Ç.\u0011\u0003>{L¯R¾"), Decode("ÆúáýÀÂÜÝÑ²\u008E»®\u008C\u009D¹\u0099\u009AonuoM[C", ""), 0);
            AddRow(generalOptionsLeft, generalCheck5, true);
            generalCheck6 = CreateCheckBox(SettingsTab.General, Decode("¥\u0090ori}hP", "âµås\u0098º\u0095"), Decode("*èèùÆõÁÆØÖØµ\u0084º", "\\ô¬{i\u0084êÐc~\u0001"), 0);
            AddRow(generalOptionsLeft, generalCheck6, true);

            generalCheck7 = CreateCheckBox(SettingsTab.General, Decode("", "Ü\u0097¸¸2.³"), Decode("", ""), 0);
            AddRow(generalOptionsRight, generalCheck7, true);
            generalCheck8 = CreateCheckBox(SettingsTab.General, Decode("ÐãýìÇÏÚÆ", ""), Decode("", "îñe\u0087ÜÒf\u0008;"), 0);
            AddRow(generalOptionsRight, generalCheck8, true);
            generalCheck9 = CreateCheckBox(SettingsTab.General, Decode("¡\u0094k~uqTT", "Í8\u000Eác/\tÎ\u0097"), Decode("ÄòæÑÿÛÛ¥§¸¥", "j9\u001EÎC"), 0);
            AddRow(generalOptionsRight, generalCheck9, true);
            generalCheck10 = CreateCheckBox(SettingsTab.General, Decode("Pc}lGOZF", "ÀDÊ4KP"), Decode("äËÚ\u0085¡±º\u0090½\u0089\u0087\u009BRbF~LMUEj 4'", "\u0092)R£Á«\u0083Úu"), 0);
            // Like generalCheck1, this row passes OsInfo.IsWindows rather than true.
            AddRow(generalOptionsRight, generalCheck10, OsInfo.IsWindows);

            AddSectionTitle(box, Decode("\u0086\u00A0±»±\u0082Â£\u0088goue{KOVIo\u0004&86\u0017", ""), false);
            generalCheck11 = CreateCheckBox(SettingsTab.General, Decode(">\u0010îìý", ""), Decode("%\u0018\u0006\rçíÜþðÎß", ""), 0);
            AddRow(box, generalCheck11, true);

            AddSectionTitle(box, Decode("½hicyz\n{@\\&\"<02\0\u000F\u0002V+ïàñ÷ËÇÕ", "òÄ\u0088¹ëÄ+\u008Ab"), false);
            generalCheck12 = CreateCheckBox(SettingsTab.General, Decode("", "1¯ë\u001B²Å£î\u0011"), Decode("", "~À2h÷¡Mkz="), 0);
            AddRow(box, generalCheck12, true);
            generalCheck13 = CreateCheckBox(SettingsTab.General, Decode("", "mßv¡_qåE\u0001-\u0092"), Decode("\u00029\u0006\u0001\"\u000C\u001EôùçÔÌäßÙÚ¤µ", "\u0088¦PÕýD"), 0);
            AddRow(box, generalCheck13, true);

            #endregion

            #region Editing

            // The Editing page repeats the General page pattern: a VBox with a 15 margin and no
            // spacing, registered through AddPage.
            var editingBox = new VBox { Spacing = 0 };
            editingBox.Margin = 15;
            SettingsTabItem editingPage = tabView.AddPage(Localizer.GetText(Decode("", "(\u000F8O;\u009A"), 0, false), editingBox);
            // Reassigning box moves all following helper calls from the General page to the
            // Editing page.
            box = editingBox;
            AddSectionTitle(box, Decode("\\vGA[\\l\u0019\"28\0\u001E\u0016\u0014âíü¸ÉÌÄÇÞ¨³½", "Ü\u0089ø¸äÇ\u0083aR\u0015²çe"), true);

            editingCombo1 = CreateComboBox();
            // The option strings are kept in fields rather than only placed in the combo, so other
            // members can compare against or reuse exactly the text that was inserted.
            editingOption1 = Localizer.GetText(Decode("", ""), 1, false);
            editingOption2 = Localizer.GetText(Decode("t^_)#4t1\u001A\n\u0010\u0018öîüúÅÔ\u0080úÒ\u0080¦¸»´§\u008E\u0080\u0092uoEppSJ\\O", "\u0002dÌüÝy¢"), 2, false);
            editingCombo1.Items.Add(editingOption1);
            editingCombo1.Items.Add(editingOption2);
            // Editing rows use OnEditingSettingChanged, keeping this page's changes separate from
            // the General handler.
            AddComboRow(box, editingCombo1, SettingsTab.Editing, Decode("", "îe§Ç"), Decode("", ")bºp"), OnEditingSettingChanged, 20);

            // This row is built by hand instead of with AddRow so that a check box with a fixed
            // width of 200 and a button can sit side by side, indented by 20.
            var editingButtonRow = new HBox { MarginLeft = 20 };
            editingCheck1 = CreateCheckBox(SettingsTab.Editing, Decode("|GYH##&*", "\u0018dö´GÊÍtÅ"), Decode("YT[[YP\u0010#=,\u0007\u000F\u001A6\u0013íþôàëëÈÚÎ", "%eQ>ÏÒ"), 0);
            editingCheck1.WidthRequest = 200;
            editingButtonRow.PackStart(editingCheck1);
            // The button is created with localized text only. Any click handler is attached
            // elsewhere, since none is wired here.
            editingButton = new SettingsButton(Localizer.GetText(Decode("$\u000E\u000F\u0019\u0013ä¤ÁêúÀÈÆÞ¬ªµ¤ð±\u0083\u0094\u009DnlSxsHM]^2", "!\u0002\u001C!º¼"), 0, false));
            editingButtonRow.PackStart(editingButton);
            box.PackStart(editingButtonRow);

            editingCheck2 = CreateCheckBox(SettingsTab.Editing, Decode("(ëåäÿ÷ÒÞ", ""), Decode("éÚÂÒ©ª¦°\u0083\u0086\u0082\u0099\u0085GjbpTFB\\F&", "×!s<Ð"), 0);
            AddRow(box, editingCheck2, true);
            editingCheck3 = CreateCheckBox(SettingsTab.Editing, Decode("D\u007FqPK[N2", "_I\u0082äÄ·"), Decode(",\u0017\u000FëÿñãûéÍÀÎ\u0082ºª·©\u0081\u008F¦\u0091n}h~i", ""), 0);
            AddRow(box, editingCheck3, true);
            editingCheck4 = CreateCheckBox(SettingsTab.Editing, Decode("¹\u009C\u0094vmyll", ""), Decode("", "\u0003Ø_SØ¼²"), 0);
            AddRow(box, editingCheck4, true);

            AddSectionTitle(box, Decode("", "hG\u0012\u000BúáêÒg)s"), false);
            editingCombo2 = CreateComboBox();
            editingOption3 = Localizer.GetText(Decode("ÆàñûñÂ\u0082ãÈ¤®ª¤¸\u008A\u0088\u0097\u008A/GaRoELsW$\u0003<:,%\u0003\u001D\u001D\u000C", "iÒÑtÇß\u0084@d8\u0092\u0006,"), 1, false);
            editingOption4 = Localizer.GetText(Decode("@bsuO@\0eN&,4*:\u0008\u000E\u0011\u0008¬ÆþÓìÄËòÔ¥\u008C½¹\u00AD¢\u0082\u009E\u009Cr", "!$Ey\u008E\u0002þº"), 2, false);
            editingOption5 = Localizer.GetText(Decode("\u0018\n\u000B\u001D\u0017\u0018¨ÝæþÄÌÂÒÐ¦©\u00A0ô®\u0086«\u0084\u009CbM}~eZ@F{-'7*", "Ôèx&ê1iQ\u0011"), 3, false);
            editingCombo2.Items.Add(editingOption3);
            editingCombo2.Items.Add(editingOption4);
            editingCombo2.Items.Add(editingOption5);
            AddComboRow(box, editingCombo2, SettingsTab.Editing, Decode("mZR7/?,", "D\u0087\u0014NãÏ"), Decode("wQ\u0002?5<#\u0007\u00143\u000CêüÕóÍÍÜ", "Û\u0001ãw\u00127d¸\u0083ÞJÌ<"), OnEditingSettingChanged, 20);

            editingCheck5 = CreateCheckBox(SettingsTab.Editing, Decode("}*\"'?\u000F\u001C", ""), Decode("tXKWI!\u0008=7\u0014\u0002\0\u00013íÂþîúÔ", "\u00A0íÐÁO"), 0);
            AddRow(box, editingCheck5, true);
            editingCheck6 = CreateCheckBox(SettingsTab.Editing, Decode("ÐõÏÜÊØÉ", "1«¹ü\u0095ÏÍÆys\u00A0þ¢Õ"), Decode("ÓíÔÆÍÝÙ\u00AD¾\u0095½«\u0087\u0084\u0098\u0088TbtvPVHZR,.", ""), 0);
            AddRow(box, editingCheck6, true);
            editingCheck7 = CreateCheckBox(SettingsTab.Editing, Decode("", "?8°)\u000C="), Decode("", "\u0085\u0097DJ'oì¤Îgî½\n"), 0);
            AddRow(box, editingCheck7, true);
            editingCheck8 = CreateCheckBox(SettingsTab.Editing, Decode("÷Ô¬½µ¹ª", ""), Decode("\u001B'9*%\u001F\u0006\u0018ãïãðò×ÙðËó¯¾\u00A0", "Ï\u008Btxin"), 0);
            AddRow(box, editingCheck8, true);
            editingCheck9 = CreateCheckBox(SettingsTab.Editing, Decode("çÄÜÍ¥©º", ""), Decode("", "\u0082¦\u0081Ç_5¬ú"), 0);
            // A left margin of 20 indents this check box under the one before it, a layout used
            // for the dependent options on these pages.
            editingCheck9.MarginLeft = 20;
            AddRow(box, editingCheck9, true);

            AddSectionTitle(box, Decode("qU\"&>?q6\u001F\u0011\u001DçûõùýÀß\u009Dù®¦»³³\u0090»\u0080\u009Cwajan", "ÊKð.ÚÆ\u008B\u009C"), false);
            // This combo is filled from two stored option strings, editingOption6 and
            // editingOption7, just like the other Editing combos.
            editingCombo3 = CreateComboBox();
            editingOption6 = Localizer.GetText(Decode("ÒôÅÇÝÞî\u0097¼°º\u0086\u0098\u0094\u0096cb};OKEFhM#;=>\u0015", "ó.Ö\u009DØzhy"), 0, false);
            editingOption7 = Localizer.GetText(Decode("", "ÅJÕü\u0015M&R"), 0, false);
            editingCombo3.Items.Add(editingOption6);
            editingCombo3.Items.Add(editingOption7);
            AddComboRow(box, editingCombo3, SettingsTab.Editing, Decode("@e\u007FlzHYdI'?92)\u0016", "DÕ\u0090XÊ-7üi"), Decode("", "·LI\u008D¦\nÞYo.$"), OnEditingSettingChanged, 20);

            editingCheck10 = CreateCheckBox(SettingsTab.Editing, Decode("", ""), Decode("", ""), 0);
            AddRow(box, editingCheck10, true);
            editingCheck11 = CreateCheckBox(SettingsTab.Editing, Decode("\\IC@^,=\0%;\u0013\u0005\u0016\rò", ""), Decode("", "¡&5\u0082\u00862A}"), 0);
            editingCheck11.MarginLeft = 20;
            AddRow(box, editingCheck11, true);
            editingCheck12 = CreateCheckBox(SettingsTab.Editing, Decode("", ""), Decode("Hecqu@RC\u000C-+?<%\u001F\u0006\u0018ãïãðò×Ù", "Ü¹æ\u008B*ÕÏ8\u00987O&"), 0);
            AddRow(box, editingCheck12, true);
            editingCheck13 = CreateCheckBox(SettingsTab.Editing, Decode("", ""), Decode("\u0011!? \u000E\u0001\n'\u0012ôåíøüÍÇÁ", ""), 0);
            AddRow(box, editingCheck13, true);
            editingCheck14 = CreateCheckBox(SettingsTab.Editing, Decode("O|tUMABm6.$0\u0005\u0010\u001D", "TmcæI»"), Decode("ÌýõûÁÈÖÞ\u0083º\u00A0¡®\u0081\u0099", "GLþöumú"), 0);
            AddRow(box, editingCheck14, true);
            editingCheck15 = CreateCheckBox(SettingsTab.Editing, Decode("", "\u0093yY`¶Þ"), Decode("", "ù}}à!÷{\u0008Ú_K/Ä"), 0);
            // Only this Editing row passes OsInfo.IsMac, tying it to macOS.
            AddRow(box, editingCheck15, OsInfo.IsMac);
            editingCheck16 = CreateCheckBox(SettingsTab.Editing, Decode("", "\u0094ï¹g½wð%sù\u009D\u0013³A"), Decode("ÕþöìÈÍØùÓ\u0085¿¦¸\u0083\u008F", "\u008DTÙÉ"), 0);
            AddRow(box, editingCheck16, true);

            // box still points at editingBox here, so this title goes into the page before the
            // two-column row that follows it.
            AddSectionTitle(box, Decode("ÿ«¨¼¸¹Ë¼\u0081\u009FdlbrpFI@\u0014\u000E<'3/", ""), false);
            var editingBottomRow = new HBox { Spacing = 0 };
            // The row is packed directly into editingBox. This does not depend on box, which is
            // reassigned to the columns just afterwards.
            editingBox.PackStart(editingBottomRow);
            var editingBottomLeft = new VBox { Spacing = 0, WidthRequest = 280 };
            var editingBottomRight = new VBox { Spacing = 0, WidthRequest = 280 };
            editingBottomRow.PackStart(editingBottomLeft, true);
            editingBottomRow.PackStart(editingBottomRight, true);

            box = editingBottomLeft;
            editingCheck17 = CreateCheckBox(SettingsTab.Editing, Decode("", "î,Üf¸GùûÏ#^"), Decode("\u0005$\n\u00080\u000BáîàæÓÍëÁÈÓ¯®µ¯\u008B\u0086\u009E²\u0086oy", ""), 0);
            AddRow(box, editingCheck17, true);
            editingCheck18 = CreateCheckBox(SettingsTab.Editing, Decode("\0\"5\u0001\u0019", "9_ª\u000Cád&\nÍ¹"), Decode("\u001F8\u0018\u000E\u0003\u001C\u0006æÚýýççÃÐø\u00AD§¤²°\u0091£\u009D¾m|r{{f@ZY*", "ËYFæjÁh"), 0);
            AddRow(box, editingCheck18, true);

            box = editingBottomRight;
            // editingCheck19 and editingLink are created only on Windows. On other platforms these
            // fields are not assigned by this method, so any other use of them has to allow for
            // that.
            if (OsInfo.IsWindows)
            {
                var editingLinkRow = new HBox();
                editingCheck19 = CreateCheckBox(SettingsTab.Editing, Decode("ÅåðúÔ", ""), Decode("lP3.<>\u0011(\u0003:\u0011ðÿöß×ÍÁÂÎ", ""), 0);
                editingLinkRow.PackStart(editingCheck19);
                editingLink = new LinkLabel
                {
                    Text = Localizer.GetText(Decode("\u000F;8\u000C\u0008\t[,ñï÷ýíÃÃ×Þ±ç\u0084¸«\u0086\u0084\u0096\u0089Cz]xkVIvL$&;%", "qj×\u0097n"), 1, false),
                    VerticalPlacement = WidgetPlacement.Center,
                    MarginLeft = 5,
                    Visible = true,
                };
                // Clicking the link calls ExternalLinks.Open with a decoded address and true,
                // inside the lambda instead of using the label's own navigation target.
                editingLink.NavigateToUrl += (sender, e) =>
                {
                    ExternalLinks.Open(Decode("ìÿæé\u009A\u0088\u0081ÂË´ä¥°º\u0084\u009F\u0095\u0092m$rwr\tI[X1f$8+\u0006\u0004\u0016\t¬ááðò", "8qóæØ\u009C\u009C¦L"), true);
                };
                editingLinkRow.PackStart(editingLink);
                AddRow(box, editingLinkRow, true);
            }
            // check 20 is added after the Windows-only block, so it is the last row of the right
            // column on every platform.
            editingCheck20 = CreateCheckBox(SettingsTab.Editing, Decode("0òåñé", "SUòãd%"), Decode("»\u0087\u0099\u008ADopuTF[Er*\t 8\t\t\u001D9\u0015ðþ", ""), 0);
            AddRow(box, editingCheck20, true);

            #endregion

            #region Display

            var displayBox = new VBox { Spacing = 0 };
            displayBox.Margin = 15;
            SettingsTabItem displayPage = tabView.AddPage(Localizer.GetText(Decode("", "$¯|\u008A"), 0, false), displayBox);
            // This assignment is replaced two statements later by displayLeft. It only matters for
            // code placed between those two lines.
            box = displayBox;

            var displayRow = new HBox { Spacing = 0 };
            displayBox.PackStart(displayRow);
            var displayLeft = new VBox { Spacing = 0, WidthRequest = 280 };
            var displayRight = new VBox { Spacing = 0, WidthRequest = 280 };
            // Unlike the other two-column rows, these columns are packed without expand, so they
            // keep their requested width of 280 instead of sharing extra space.
            displayRow.PackStart(displayLeft);
            displayRow.PackStart(displayRight);

            box = displayLeft;
            AddSectionTitle(box, Decode("", "\u0080º\u0017\\cÌå"), true);

            smoothingCombo = CreateComboBox();
            // Items.Add(value, label) stores the TextSmoothing enum value alongside the localized
            // text, so the selection can be read back as the enum whatever the display language
            // is.
            smoothingCombo.Items.Add(Ixlerio.TextSmoothing.Default, Localizer.GetText(Decode("ÃçôðÌÍ\u009FèÍ£«±©\u0087\u0087\u0093\u0092\u008D(^}vREU", ""), 0, false));
            smoothingCombo.Items.Add(Ixlerio.TextSmoothing.Subpixel, Localizer.GetText(Decode("", "k*ìºWU\u0007R\u009BéF\u0013$x:q"), 0, false));
            AddComboRow(box, smoothingCombo, SettingsTab.Display, Decode("ÓþÌÌÂÖÒ", "\r\u001B\u0008d¶fÈ("), Decode("êÌÍÔ·½", ""), OnDisplaySettingChanged, 20);

            spacingCombo = CreateComboBox();
            // Each item is a number formatted as a string with a decoded format string. The
            // formatting uses the current culture, so the decimal separator can vary by locale,
            // and any code parsing these strings back has to use the same culture. The last value
            // is an integer, 2, formatted the same way.
            spacingCombo.Items.Add(1.2.ToString(Decode("\u008Cíú", "")));
            spacingCombo.Items.Add(1.4.ToString(Decode("\rj{", "5ÒóAÄìv¹s\u001E")));
            spacingCombo.Items.Add(1.6.ToString(Decode("öãä", "\"Ë5£DÕ")));
            spacingCombo.Items.Add(1.8.ToString(Decode("QF_", "")));
            spacingCombo.Items.Add(2.ToString(Decode("", "´CBu{ÎzðÚ")));
            AddComboRow(box, spacingCombo, SettingsTab.Display, Decode("Ì÷÷ÅÕÏÙ", ""), Decode("¸\u0092moBh~EDZ\\", "ÉJ¬4\tZÂÀõ3"), OnDisplaySettingChanged, 20);

            // Each LinkShape value is stored as the item value next to its localized label, the
            // same value and label pattern used for smoothing.
            linkShapeCombo = CreateComboBox();
            linkShapeCombo.Items.Add(LinkShape.Straight, Localizer.GetText(Decode("ÎøùóÉÊ\u009Aë°¬¶²¬\u0080\u0082\u0090\u009Fq'X~z@", ""), 0, false));
            linkShapeCombo.Items.Add(LinkShape.Curved, Localizer.GetText(Decode("\u00A0\u0082\u0093\u0095no!FoAMWK%)-0/M+\u0013\u0017\tã", "\u0018>Û²Xkë\u009D="), 0, false));
            linkShapeCombo.Items.Add(LinkShape.Angled, Localizer.GetText(Decode("÷Ó\u00A0¤\u00A0±ó´\u0099\u0097\u009Fdzjx~AX\u001C{%+!\"", "ìÇ¶HV¶["), 0, false));
            linkShapeCombo.Items.Add(LinkShape.Rounded, Localizer.GetText(Decode("ª\u009C\u009Dhdu7pUKSY1/?;:\u0015C=\u0015îàþò", "Í\u0087£õÍGy]"), 0, false));
            AddComboRow(box, linkShapeCombo, SettingsTab.Display, Decode("àËÛÙ±«½", "Ý¿\u0018ñSaå]ÉµQ2"), Decode("?\u001A\u0016õàæáÕÀÅß", "\u0092z¯®ä¶ÇÉ"), OnDisplaySettingChanged, 20);

            scaleCombo = CreateComboBox();
            // Scale items store float values of 1, 1.3 and 1.6, so the selection can be read as a
            // number directly without parsing the label.
            scaleCombo.Items.Add(1f, Localizer.GetText(Decode("", "\u001E¹¢ãvWH\u0007;"), 0, false));
            scaleCombo.Items.Add(1.3f, Localizer.GetText(Decode("BduwMN\u001EgL *6(\u0004\u0006\u000C\u0013\u000EªÆ÷ýÉÒÃ", "Ç\téKõ\u0012¡"), 0, false));
            scaleCombo.Items.Add(1.6f, Localizer.GetText(Decode("", "îÈ$\u0003)¡\u009B®½Ïñ[s"), 0, false));
            AddComboRow(box, scaleCombo, SettingsTab.Display, Decode("5\u001Cîâüôð", "¢Gú\u008D\u001Bþ"), Decode("", ""), OnDisplaySettingChanged, 20);

            zoomCombo = CreateComboBox();
            // The first zoom item stores the defaultZoom field, followed by the fixed values 100
            // and 120. If defaultZoom equals 100 or 120, two items carry the same value.
            zoomCombo.Items.Add(defaultZoom, Localizer.GetText(Decode("®\u0098\u0099lhi;LQOW]M##7>\u0011G1\u0003\näïû÷ÄÆÛÅû«¥¦\u008A\u0089\u009D\u008B", "¹!¿Py["), 1, false));
            zoomCombo.Items.Add(100, Localizer.GetText(Decode("x*+=78H=\u0006\u001EäìâòðÆÉÀ\u0094\u0080¼»·¾\u008C\u0086\u0097\u0097u{IysPx[C%", "\\w¡Æ\u0094\u000B~\u0003"), 2, false));
            zoomCombo.Items.Add(120, Localizer.GetText(Decode("sW$ <=O8\u001D\u0013\u001Báù÷÷ÃÂÝ\u009Bý·¾°»·\u008B\u0088\u009A\u008FpL~vkuDN^", "7j`5S*\\«º\u0014Ó¨kØ\u008Cï"), 3, false));
            AddComboRow(box, zoomCombo, SettingsTab.Display, Decode("3\u001Eììâöò", "k~°Ùµ\tZÁ,¾"), Decode("", "$aD\u0095\n"), OnDisplaySettingChanged, 20);

            // A check box and a link share this row, which is packed into the left column before
            // the link is added to it.
            var displayLinkRow = new HBox { MarginLeft = 20 };
            displayCheck1 = CreateCheckBox(SettingsTab.Display, Decode("4\u001Fïíý÷ñ", ""), Decode("", "\u000BÙ\u009E^\u0090»àgx"), 0);
            displayLinkRow.PackStart(displayCheck1);
            box.PackStart(displayLinkRow);
            displayLink = new LinkLabel
            {
                Text = Localizer.GetText(Decode("²\u0094d`|}\u000Fx]S[!977\u0003\u0002\u001D[?öùå÷òâÌÀÞ\u0084¦¢º¿\u0091¢\u009C\u008Egz", ""), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                MarginTop = 2,
            };
            // The click handler passes the decoded argument and true to ExternalLinks.Open,
            // matching the other link labels.
            displayLink.NavigateToUrl += (sender, e) =>
            {
                ExternalLinks.Open(Decode("", ""), true);
            };
            displayLinkRow.PackStart(displayLink);

            // The left and right margins of 40 place the entry two indent levels in, under the
            // check-and-link row above it.
            displayEntry = new SettingsEntry
            {
                WidthRequest = 150,
                MarginLeft = 40,
                MarginRight = 40,
                MarginTop = 2,
                MarginBottom = 2,
            };
            // On macOS, the entries on this page and the Advanced page get extra top and bottom
            // margins of 5 and 7 instead of the default spacing.
            if (OsInfo.IsMac)
            {
                displayEntry.MarginTop = 5;
                displayEntry.MarginBottom = 7;
            }
            box.PackStart(displayEntry);
            // The info label is indented 40 to line up with the entry above it and is created
            // without text here.
            displayInfoLabel = new InfoLabel { MarginLeft = 40 };
            box.PackStart(displayInfoLabel);

            AddSectionTitle(box, Decode("", "\u0005¬´j'Éö"), false);
            displayCheck2 = CreateCheckBox(SettingsTab.Display, Decode("Aigx}WC^V", ""), Decode("", "bOçAÓjèùb"), 0);
            AddRow(box, displayCheck2, true);
            displayCheck3 = CreateCheckBox(SettingsTab.Display, Decode("", "B|-÷\u0097\u0006ß"), Decode("Òû÷ËÇðÏ³»\u00A0¤", "µy\tX2Ó,þ.ôk£|"), 0);
            AddRow(box, displayCheck3, true);
            displayCheck4 = CreateCheckBox(SettingsTab.Display, Decode("", ""), Decode("¹\u0091gozyuDBEtV(('\u0014\u000C!\u001F\u0001\u001B÷", ""), 0);
            AddRow(box, displayCheck4, true);

            AddSectionTitle(box, Decode("²\u0094d`|}\u000Fx]S[!977\u0003\u0002\u001D[4æëõýíçÃÐý\u00AD¦¤²¬", "¥ÙF16Õ\u0016Ü0°ê"), false);
            displayCheck5 = CreateCheckBox(SettingsTab.Display, Decode("", "Æyíê"), Decode(":\u0014âäúòøðÂÆÕ¥", "\nìÜ\u009F\u008FPµ"), 0);
            AddRow(box, displayCheck5, true);
            displayCheck6 = CreateCheckBox(SettingsTab.Display, Decode("", ""), Decode("ÜòÀÆÄÜÚ\u008A¬¶¾\u008E", "ºe÷}ß¹¶\\xü@"), 0);
            displayCheck6.MarginLeft = 20;
            AddRow(box, displayCheck6, true);
            displayCheck7 = CreateCheckBox(SettingsTab.Display, Decode("¿\u009BgiqicGTqQ*86(", "þLO]ø'"), Decode("", ""), 0);
            AddRow(box, displayCheck7, true);
            displayCheck8 = CreateCheckBox(SettingsTab.Display, Decode("fP]'/#\u00191\u0002+\u001B\u0014öìâ", "ÂH¾dµ\u0095PR"), Decode("", ""), 0);
            AddRow(box, displayCheck8, true);
            displayCheck9 = CreateCheckBox(SettingsTab.Display, Decode("ÎèõÿÇÛñÙÚ\u0083£¼®\u0084\u009A", "\u0082Ûñ61Ø\u009Cr"), Decode("j(!=5\t\u000C\u0014:\u001BëøúõÏÛ", "\u0093crÕ"), 0);
            AddRow(box, displayCheck9, true);
            displayCheck10 = CreateCheckBox(SettingsTab.Display, Decode("", ""), Decode("", "\u0084Ð8ò$ÂÀq×"), 0);
            AddRow(box, displayCheck10, true);

            AddSectionTitle(box, Decode("³\u0097ga{|\u000CyBRX >64\u0002\r\u001CX2ôÿûöÎÔ", "sÂ\u0007ºlp«¥\u009CGX"), false);
            displayCheck11 = CreateCheckBox(SettingsTab.Display, Decode("3óþø÷ñÕ", ""), Decode("ÅýíÅÔâÜÒ¨\u0099´´º\u0085\u0099µ\u009Fikr}qRyQC6", "µ\u00AD§\u0080éÇ\u0087g"), 0);
            AddRow(box, displayCheck11, true);
            displayCheck12 = CreateCheckBox(SettingsTab.Display, Decode("!\u0005\u0008êåÿë", ""), Decode("|1?=\n\r\u0006\u001C\u0001-öååýì", "ËºJlâ"), 0);
            AddRow(box, displayCheck12, true);
            displayCheck13 = CreateCheckBox(SettingsTab.Display, Decode("ÀæéÍÄÜÊ", "þ\u0010f\u001Aº"), Decode("", "¨Þº\u0010¹»ÍV"), 0);
            AddRow(box, displayCheck13, true);
            displayCheck14 = CreateCheckBox(SettingsTab.Display, Decode("", ""), Decode("sWKYP \"4;4", "m\u0080ÛV«tw"), 0);
            AddRow(box, displayCheck14, true);
            displayCheck15 = CreateCheckBox(SettingsTab.Display, Decode("", ".4Ö££d"), Decode("Ö÷ÀÁÃ÷Ó\u00A0\u009Bº¶\u008E\u0082\u00A0\u0080\u0091fn`KEDARR*>871", ""), 0);
            AddRow(box, displayCheck15, true);
            displayCheck16 = CreateCheckBox(SettingsTab.Display, Decode("ñµ¸ºµ\u008F\u009B", ""), Decode("kGCRL1\0:4\n=\u001F\u0019\u0013ÁóæëÁÄÚöÔª¦µ\u008C·\u0089\u0098\u0093\u0093w", ""), 0);
            AddRow(box, displayCheck16, true);

            // The right column of the Display page starts here. Its first section title again
            // passes true, as the first title on each column does.
            box = displayRight;
            AddSectionTitle(box, Decode("", ""), true);
            displayCheck17 = CreateCheckBox(SettingsTab.Display, Decode("øª¹¡´¾\u009F", "\u0099kàÖSõ"), Decode("óÃÐÞ°¥¹¹»«\u0083\u0081\u0097ce\\~pN_", "N\u0013âb\u00043¢"), 0);
            AddRow(box, displayCheck17, true);
            displayCheck18 = CreateCheckBox(SettingsTab.Display, Decode("YMXBU!>", "|^\u0004>\u0099WW¢\rß1H\u0087Ke"), Decode("ÓíáòøÖþÜÝ¥µ½¶³\u0091\u008F°\u008BIsoyu@Y", "\u001AêA;¹G.á+\u0096"), 0);
            AddRow(box, displayCheck18, true);
            displayCheck19 = CreateCheckBox(SettingsTab.Display, Decode("", "zØx\u0094UðÈ\u0096è\u0010\u000CÍ$§"), Decode("", "gHv\r\u008AlX"), 0);
            AddRow(box, displayCheck19, true);
            displayCheck20 = CreateCheckBox(SettingsTab.Display, Decode("ðÒ±¹¼¶§", ""), Decode("", "ÑaSÚ\u001CT¿\u001AjÍ¦\u0092#MÈ¢"), 0);
            // Check 20 is indented by 20 under check 19.
            displayCheck20.MarginLeft = 20;
            AddRow(box, displayCheck20, true);

            AddSectionTitle(box, Decode("", "ÞPX¢_Ö%,l"), false);
            displayCheck21 = CreateCheckBox(SettingsTab.Display, Decode("¦\u0089g{Yyj@^U[\"-", "\u0085i\u0092rîØóN"), Decode("", "J\u0099îØààa"), 0);
            AddRow(box, displayCheck21, true);
            displayCheck22 = CreateCheckBox(SettingsTab.Display, Decode("uTKGu->4*9\u0007\u000E\u0011", "Þ³Ð¼"), Decode("Wc}nlN@^h\"86=+/\u0003$\u0014òüàÀ÷ËÈÜÍ", ""), 0);
            AddRow(box, displayCheck22, true);
            displayCheck23 = CreateCheckBox(SettingsTab.Display, Decode("GjEUg[H&879<\u0003", "Ô~;\u0083ã]S\u000E"), Decode("ÀüÓÓÁÇÙ\u0080¿£«°\u0094¬\u009A\u009FPicwsJ\u001F", "FC\u0004\u0005Y×¯"), 0);
            AddRow(box, displayCheck23, true);

            // CreateCaption makes a label tied to OnOptionChanged. The two margins of 3 space it
            // out, and the indented combo that follows is added with plain AddRow instead of
            // AddComboRow.
            Label firstCaption = CreateCaption(SettingsTab.Display, Decode("¬rm}_sPN@_!$+", "\u0090¦\u001B§éÙ"), Decode("·ggd~qKIWn)':15\u0010%\u0013\u0014åô", ""), OnOptionChanged);
            firstCaption.MarginBottom = 3;
            firstCaption.MarginTop = 3;
            AddRow(box, firstCaption, true);
            // This combo receives no handler in this method, because AddRow takes no handler
            // argument, unlike AddComboRow.
            displayCombo1 = CreateComboBox();
            displayCombo1.MarginLeft = 20;
            displayCombo1.Items.Add(Localizer.GetText(Decode("êÜÝ¯¥¶ö\u008F\u0094\u0088\u0092\u009Eqo\u007F{zU\u0003y^,=980\0\u0008'\u0012îýèþéêÊßÜ³", ""), 1, false));
            displayCombo1.Items.Add(Localizer.GetText(Decode("", ""), 2, false));
            displayCombo1.Items.Add(Localizer.GetText(Decode("pR#%?0p5\u001E\u0016\u001CäúêøþÁØ\u009Cô¥©º¼³\u008D\u008F\u0095¬hh{rtWdPUZ5", "ë_\u0091WÙ²l-\\\t¶"), 3, false));
            AddRow(box, displayCombo1, true);

            Label secondCaption = CreateCaption(SettingsTab.Display, Decode("9\0\u001FóÁáâøÖÍÓÚ¥", "\u0081\u007Flþ{^"), Decode("ÏÿóÂÃÆØÚ\u0088¢¼²\u0093®\u0080»\u0093pna", "\u00197Uæ\u001DÏÎ\u0092ë;úïÞL"), OnOptionChanged);
            secondCaption.MarginBottom = 3;
            secondCaption.MarginTop = 3;
            AddRow(box, secondCaption, true);
            displayCombo2 = CreateComboBox();
            displayCombo2.MarginLeft = 20;
            displayCombo2.Items.Add(Localizer.GetText(Decode("", ":\u0085]\u008C"), 1, false));
            displayCombo2.Items.Add(Localizer.GetText(Decode("ù\u00ADª¾¶\u0087É¾\u0087\u0099bn`|NDKF\u0012\0&8;4\u000F\u0003\u00137ëçûä×ËâÜÎ¤»", ""), 2, false));
            AddRow(box, displayCombo2, true);

            AddSectionTitle(box, Decode("", "O03(¬c\u00858"), false);
            fontCombo = CreateComboBox();
            // One item is added per font family name, in the order FontCatalog.Families returns
            // them. Item positions therefore depend on that catalog rather than on a fixed list.
            foreach (string fontName in Ixlerio.Typography.FontCatalog.Families.Select(family => family.Name))
            {
                fontCombo.Items.Add(fontName);
            }
            // The font and layout combos and the Assistant model combo use OnViewSettingChanged
            // instead of OnDisplaySettingChanged.
            AddComboRow(box, fontCombo, SettingsTab.Display, Decode("fO-%&0\u000E\0", "\u0086·J\u00AD9¦\u0094"), Decode("", "ðL\u0083\u0093`ÝÌ\u000C½'"), OnViewSettingChanged, 20);

            displayCombo3 = CreateComboBox();
            displayCombo3.Items.Add(Localizer.GetText(Decode("ÎøùóÉÊ\u009Aë°¬¶²¬\u0080\u0082\u0090\u009Fq'@xlQ^RS5", ""), 0, false));
            displayCombo3.Items.Add(Localizer.GetText(Decode("¼ifbz{\rzC]Y#?15\u0001\u000C\u0003Y2äâ÷éÂÉßÓ", "\"\u0093éYMÒà\u0004"), 0, false));
            AddComboRow(box, displayCombo3, SettingsTab.Display, Decode("%\u000EêäåññÁ", "Â X:"), Decode("·\u008F\u0092\u0099Ky{|NSOAU,$", ""), OnViewSettingChanged, 20);

            displayCheck24 = CreateCheckBox(SettingsTab.Display, Decode("ÊÓÁÁÂÔª¬", "\u0095]¬úp$ð"), Decode("", ""), 0);
            AddRow(box, displayCheck24, true);
            displayCheck25 = CreateCheckBox(SettingsTab.Display, Decode(")òîàáõÍÍ", ""), Decode("", "ÑJf*\u009Dï\r WÉ\\\u008DDó"), 0);
            AddRow(box, displayCheck25, true);
            displayCheck26 = CreateCheckBox(SettingsTab.Display, Decode("bK)):<2\u0004", "§ä¼è>ý\u008EÜ¢Nëí\u008D\u0092"), Decode("", "01º\\%Ù"), 0);
            AddRow(box, displayCheck26, true);
            displayCheck27 = CreateCheckBox(SettingsTab.Display, Decode("k0 >#7\u000B\u000B", "9lg.Cç&Jy\u0080°\u0015BeÂ"), Decode("", "Ö½WÊåº"), 0);
            AddRow(box, displayCheck27, true);
            displayCheck28 = CreateCheckBox(SettingsTab.Display, Decode("ûÀÐ®³§»»", ""), Decode("", ""), 0);
            AddRow(box, displayCheck28, true);
            displayCheck29 = CreateCheckBox(SettingsTab.Display, Decode("ÅîÊÄÅÑÑ¡", ""), Decode("×íÖÅÕÕ\u008A¬±³»\u0097", "Ïûge"), 0);
            AddRow(box, displayCheck29, true);

            AddSectionTitle(box, Decode("¢\u0084\u0095\u0097lm?HmCKQI''32-K/\u001F\u0013ñêà÷ïÀ", "Ijt¾ßøa\u0013R"), false);
            displayCheck30 = CreateCheckBox(SettingsTab.Display, Decode("©\u009D\u0091peatnG", "°aðçCÍ´â3"), Decode("", "r¬òQ"), 0);
            AddRow(box, displayCheck30, true);
            displayCheck31 = CreateCheckBox(SettingsTab.Display, Decode("", "¥\u0017\u008Bt1"), Decode("", "#¹ªZ\u0087>à"), 0);
            AddRow(box, displayCheck31, true);
            displayCheck32 = CreateCheckBox(SettingsTab.Display, Decode("", "jÉÂF¡.ð£C\u0007"), Decode("\u0013+\",:1\u0004\0\u0013íüäÔñÉÃÁÉ", "8·ó_ÈVA\u0010¹"), 0);
            AddRow(box, displayCheck32, true);

            #endregion

            #region Advanced

            var advancedBox = new VBox { Spacing = 0 };
            advancedBox.Margin = 15;
            // The Advanced page is the fourth page added and follows the same VBox pattern as the
            // first three.
            SettingsTabItem advancedPage = tabView.AddPage(Localizer.GetText(Decode("})&\":;M:\u0003\u001D\u0019ãÿñõÁÌÃ\u0099í¼¿§¿\u008C", "~&Ú¹F0\u0012Ö*S}"), 0, false), advancedBox);
            box = advancedBox;
            AddSectionTitle(box, Decode("", ""), true);

            advancedCombo = CreateComboBox();
            advancedCombo.Items.Add(Localizer.GetText(Decode("CgtpLM\u001FhM#+1)\u0007\u0007\u0013\u0012\r«ÍÿíÀÑÜ", "I¤#õØ"), 0, false));
            advancedCombo.Items.Add(Localizer.GetText(Decode("\u008B¿¼\u0088\u0084\u0095×QzjpxVN\\Z%4`\u001A2\u000F\u00137\n\u001AãØäÿÃÝÕÄ", "x[>½f\u009Eòß"), 0, false));
            advancedCombo.Items.Add(Localizer.GetText(Decode("", ""), 0, false));
            AddComboRow(box, advancedCombo, SettingsTab.Advanced, Decode("ÝÿòüÐÎÁ", "ä0F-\u008C\u0089C·Â"), Decode(">ìîñòæÈÜàÌ§«¥½¬©\u0083§\u008Fbxemo", "Ó\u000Câº"), OnOptionChanged, 20);

            // The update channels are added as their enum names through ToString(), so reading the
            // selection means turning the string back into a Preferences.UpdateChannel value.
            channelCombo = CreateComboBox();
            channelCombo.Items.Add(Preferences.UpdateChannel.Release.ToString());
            channelCombo.Items.Add(Preferences.UpdateChannel.Beta.ToString());
            channelCombo.Items.Add(Preferences.UpdateChannel.Alpha.ToString());
            // The Internal channel is offered only when a current server is set and that server
            // allows preview.
            if (AppSession.CurrentServer != ServerRegistry.Server.None)
            {
                // Single throws an InvalidOperationException if no entry in
                // AppSession.Servers.All, or more than one, has the current server's key. The
                // lookup therefore needs exactly one match.
                if (AppSession.Servers.All.Single(server => server.Key == AppSession.CurrentServer).AllowsPreview)
                {
                    channelCombo.Items.Add(Preferences.UpdateChannel.Internal.ToString());
                }
            }
            AddComboRow(box, channelCombo, SettingsTab.Advanced, Decode("óÝÐÚ¶¬£", ""), Decode("¸\u0084\u009Fb~t[wGCZ^.", "²\u009Fü\u009EdN^"), OnOptionChanged, 20);

            // The Mac-only block adds a section, advancedCheck1 and a hint. On other platforms
            // advancedCheck1 is not assigned here.
            if (OsInfo.IsMac)
            {
                AddSectionTitle(box, Decode("¸mj~vG\t~GY%/#=1\u0005\u0008\u0007UÒìâññ×ÁÒÔ¢\u00AD", "\"(Ú×k"), false);
                advancedCheck1 = CreateCheckBox(SettingsTab.Advanced, Decode("", "¡Ó\u000E<úç:8>S"), Decode("pU/;*$+\u0001.\u001C\u001Còà÷", "¼\u0085\u008AfT\u000C&Ræz"), 0);
                AddRow(box, advancedCheck1, true);
                AddHint(box, Decode("\0\"35\u000F\0@%\u000EæìôêúÈÎÑÈì\u008A¿¹\u00AD\u0080\u009E\u0085\u009FGguey\\iKJ-)&88\0", "\u0082Ý¦=Ì´§2Ì"));
            }

            AddSectionTitle(box, Decode("õÑÞª¢³õ²\u009B\u0095\u0091\u009BthzxGZ\u001E{Q&-?3\u001B\t\u001B\u001F\u0012ê", ""), false);
            languageCombo = CreateComboBox();
            // Items follow the order of Localizer.Languages, so the selected index maps back to a
            // code by position in that list.
            foreach (string code in Localizer.Languages)
            {
                // The default language gets a localized label whose lookup key has the language
                // code appended before GetText runs. Other codes show CultureInfo's English name.
                // A code that .NET does not recognize makes the CultureInfo constructor throw a
                // CultureNotFoundException.
                languageCombo.Items.Add(code == Localizer.DefaultLanguage
                    ? Localizer.GetText(Decode("", "õ\u0013VFâà¼\u001EmñQ<ø") + Localizer.DefaultLanguage, 0, false)
                    : new CultureInfo(code).EnglishName);
            }
            AddComboRow(box, languageCombo, SettingsTab.Advanced, Decode("", "8\u00914Â"), Decode("", "µ\u0088ßó\u000E"), OnOptionChanged, 20);

            spellingCombo = CreateComboBox();
            foreach (string code in Ixlerio.SpellChecker.Languages)
            {
                // This list comes from SpellChecker.Languages, but each code is still compared
                // with Localizer.DefaultLanguage to decide which entry gets the localized label.
                spellingCombo.Items.Add(code == Localizer.DefaultLanguage
                    ? Localizer.GetText(Decode("\u0001%26\u000E\u000FA&\u000Fáí÷ëÅÉÍÐÏí", "\nùÉwME¹\u0097\u000C=O¾") + Localizer.DefaultLanguage, 0, false)
                    : new CultureInfo(code).EnglishName);
            }
            AddComboRow(box, spellingCombo, SettingsTab.Advanced, Decode("", ""), Decode("+\u000FãáøøÊÌÓÜò¤¢´¯\u0080\u008F\u008A", ""), OnOptionChanged, 20);
            if (OsInfo.IsMac)
            {
                // On macOS the spelling combo is filled but made insensitive, so it shows a value
                // without accepting changes, and a hint is added below it.
                spellingCombo.Sensitive = false;
                AddHint(box, Decode("", "`\u000E\\Ü{Ïx\np"));
            }

            AddSectionTitle(box, Decode("6\u0010áëáò²óØÔÞÚ´¨º¸\u0087\u009AÞ¤\u008Ai\u007Fu|G", "MÛ®\u009ALþÅ+o\u0004"), false);
            AddHint(box, Decode("PrCE_P\u0010\u0015>6<\u0004\u001A\n\u0018\u001Eáø¼ÛÒÆÇÛú¬¦µ½\u00ADª\u0082\u0097\u009Awc~v", "5+¯\u0004FU³À"));

            // The data folder row is packed straight into advancedBox. That matches box at this
            // point, because box was set to advancedBox for this page.
            var dataFolderRow = new HBox { MarginLeft = 20 };
            dataFolderEntry = new SettingsEntry();
            dataFolderEntry.WidthRequest = 400;
            if (OsInfo.IsMac)
            {
                dataFolderEntry.MarginTop = 5;
                dataFolderEntry.MarginBottom = 7;
            }
            // The entry is read-only, so the path can only be changed by code, such as through the
            // button placed next to it.
            dataFolderEntry.ReadOnly = true;
            dataFolderRow.PackStart(dataFolderEntry);
            dataFolderButton = new SettingsButton(Localizer.GetText(Decode("\u0019\r\n\u001E\u0016ç©ÞçùÅÏÃÝÑ¥¨§õ±\u008C\u009C\u0092\u009DrK{wFLB", "Ùí\u009EöfÚ\u0018{"), 0, false));
            dataFolderRow.PackStart(dataFolderButton);
            advancedBox.PackStart(dataFolderRow);

            var backupOptionRow = new HBox { MarginLeft = 20 };
            // advancedCheck2 sits alone in its own indented row so it lines up with the folder
            // rows around it.
            advancedCheck2 = CreateCheckBox(SettingsTab.Advanced, Decode("", ""), Decode("j+990\u000E\0*\u001C\u000Eæéå÷íß", "ÞÄ¡÷ñ\u000BÁçDú"), 0);
            backupOptionRow.PackStart(advancedCheck2);
            advancedBox.PackStart(backupOptionRow);
            // Only on Windows does this row get a bottom margin of 5; on other platforms it gets
            // 0. The proxy and authentication rows below repeat this rule.
            backupOptionRow.MarginBottom = OsInfo.IsWindows ? 5 : 0;

            var backupFolderRow = new HBox { MarginLeft = 20 };
            backupFolderEntry = new SettingsEntry();
            backupFolderEntry.WidthRequest = 400;
            if (OsInfo.IsMac)
            {
                backupFolderEntry.MarginTop = 5;
                backupFolderEntry.MarginBottom = 7;
            }
            backupFolderEntry.ReadOnly = true;
            backupFolderRow.PackStart(backupFolderEntry);
            backupFolderButton = new SettingsButton(Localizer.GetText(Decode("", ""), 0, false));
            backupFolderRow.PackStart(backupFolderButton);
            advancedBox.PackStart(backupFolderRow);

            AddSectionTitle(box, Decode(";ïìøôÅ\u0087àÅÛ£©¡¿\u008F\u008B\u008A\u0085ÓU~|bX{JBI-%5*", "Ã\u009A,ôm"), false);
            // The proxy settings form a nested layout: a check box indented 20, host and port
            // fields indented 40, an authentication check box at 20, and user and password fields
            // at 40.
            var proxyRow = new HBox { MarginLeft = 20 };
            useProxyCheck = CreateCheckBox(SettingsTab.Advanced, Decode("", "ßaû\u0085\u0016Í"), Decode("\u0002-\0<\u0001\u0015ùñÜóïÒÎÀ", "W±C\u000B"), 0);
            proxyRow.PackStart(useProxyCheck);
            advancedBox.PackStart(proxyRow);
            proxyRow.MarginBottom = OsInfo.IsWindows ? 5 : 0;

            var proxyAddressRow = new HBox { MarginLeft = 40 };
            proxyHostLabel = new InfoLabel(Localizer.GetText(Decode("", "ÄÙÊÎp»}4ñ"), 0, false));
            proxyAddressRow.PackStart(proxyHostLabel);
            proxyHostEntry = new SettingsEntry { WidthRequest = 300 };
            proxyAddressRow.PackStart(proxyHostEntry);
            proxyPortLabel = new InfoLabel(Localizer.GetText(Decode("7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß¨rhvlLLXE", "»,0[,Ëö\r"), 0, false));
            proxyAddressRow.PackStart(proxyPortLabel);
            // The port entry is only 45 wide, which fits a short number next to the 300-wide host
            // entry.
            proxyPortEntry = new SettingsEntry { WidthRequest = 45 };
            proxyAddressRow.PackStart(proxyPortEntry);
            advancedBox.PackStart(proxyAddressRow);

            var proxyAuthRow = new HBox { MarginLeft = 20 };
            proxyAuthCheck = CreateCheckBox(SettingsTab.Advanced, Decode("", "Ié·âb^{ïu?Õ"), Decode("IRHVLn&;$1-\u0003\u001E5\u000EöáõùêÌÏÒÎ¨§¡", ".Lr,iË¡"), 0);
            proxyAuthRow.PackStart(proxyAuthCheck);
            advancedBox.PackStart(proxyAuthRow);
            proxyAuthRow.MarginBottom = OsInfo.IsWindows ? 5 : 0;

            var proxyCredentialsRow = new HBox { MarginLeft = 40 };
            proxyUserLabel = new InfoLabel(Localizer.GetText(Decode("J|}OEV\u0016o4(2>\u0010\u000C\u001E\u0014\u001Bö¢ÃèÎÐÖãÎ¡¹¼¸\u008D\u0082", ""), 0, false));
            proxyCredentialsRow.PackStart(proxyUserLabel);
            proxyUserEntry = new SettingsEntry { WidthRequest = 180 };
            proxyCredentialsRow.PackStart(proxyUserEntry);
            proxyPasswordLabel = new InfoLabel(Localizer.GetText(Decode("", ""), 0, false));
            proxyCredentialsRow.PackStart(proxyPasswordLabel);
            // PasswordEntry is Xwt's masked text field, so the proxy password is not shown as
            // typed, unlike the plain SettingsEntry used for the user name.
            proxyPasswordEntry = new PasswordEntry { WidthRequest = 180 };
            proxyCredentialsRow.PackStart(proxyPasswordEntry);
            advancedBox.PackStart(proxyCredentialsRow);

            #endregion

            #region Extensions

            // The Extensions page is a separate panel given this window rather than a box filled
            // here.
            extensionsPanel = new ExtensionsPanel(this);
            SettingsTabItem extensionsPage = tabView.AddPage(Localizer.GetText(Decode("i]Z.&7y\u000E\u0017\t\u0015\u001Fóíáõø×\u0085ùÜ¹¥¡´®\u0087", ""), 0, false), extensionsPanel);
            // Refresh runs on every selection of the Extensions tab, not once at build time, so
            // the panel reloads its content each time the tab is opened.
            extensionsPage.Selected += (sender, e) =>
            {
                extensionsPanel.Refresh();
            };

            #endregion

            #region Assistant

            // The Assistant page is the sixth and last page and follows the same VBox pattern as
            // the first four.
            var assistantBox = new VBox { Spacing = 0 };
            assistantBox.Margin = 15;
            SettingsTabItem assistantPage = tabView.AddPage(Localizer.GetText(Decode("", ""), 0, false), assistantBox);
            box = assistantBox;
            AddSectionTitle(box, Decode("ºolxtE\u0007`E[#)!?\u000F\u000B\n\u0005SËý÷ëÖÎËÂ", ""), true);
            AddHint(box, Decode("åÁÎÚÒ£å\u0082«\u0085\u0081\u008B\u0087\u0099jhwj\u000EbVEY1#<=1\u0012\u000C\u0018>úùüö÷ËÉ×", "\u001B,dõ^©\u009FH\u0094°¬"));

            AddSectionTitle(box, Decode("9íêþöÇ\u0089þÇÙ¥¯£½±\u0085\u0088\u0087ÕBcB}kRDZ\\1", "9U\u0002ìÇ\u0085&:\u0084YÓÝ8Ø"), false);
            modelCombo = CreateComboBox();
            // Each model item wraps an AssistantModel value and a decoded string in a ModelOption.
            // The selection therefore carries the enum value itself instead of a position or a
            // label.
            modelCombo.Items.Add(new ModelOption(Preferences.AssistantModel.Standard, Decode("", "\u0089\"ÞÉ\u0015*«ó")));
            modelCombo.Items.Add(new ModelOption(Preferences.AssistantModel.Advanced, Decode("", "\n¸\u0017Õ\u00A0¡")));
            modelCombo.Items.Add(new ModelOption(Preferences.AssistantModel.Latest, Decode("£»¦Ô5g", "")));
            // Keeping the row returned by AddComboRow in modelRow lets other members reach the
            // whole row, not only the combo inside it.
            modelRow = AddComboRow(box, modelCombo, SettingsTab.Assistant, Decode("âÃâÝË²¤º¼\u0091", ""), Decode("", "j\u0088Î\u008EØ¿±"), OnViewSettingChanged, 20);

            var assistantLinkRow = new HBox { MarginLeft = 20 };
            // This check box shares its row with a link label, built by hand like the other
            // check-and-link rows.
            assistantCheck1 = CreateCheckBox(SettingsTab.Advanced, Decode("", ""), Decode("l3\"\r /\u0017\u0005\u001C7\u000FããÕòéÌÉ", ""), 0);
            assistantLinkRow.PackStart(assistantCheck1);
            var assistantLink = new LinkLabel
            {
                Text = Localizer.GetText(Decode("", "º7õ\u0016\u0003"), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                Visible = true,
            };
            // The click handler opens a decoded address through ExternalLinks.Open, in the same
            // way as the other links on these pages.
            assistantLink.NavigateToUrl += (sender, e) =>
            {
                ExternalLinks.Open(Decode("«¾¥¨åÉÂ\u0083\u008Ct$epzD_UR,g383J\u0008\u001C\u0019ò§àæøÊÊÛ\u0094¡·§ø·\u0086\u0093Ü\u0090ek~", "#~ÖK}\u001F\u00AD"), true);
            };
            assistantLinkRow.PackStart(assistantLink);
            box.PackStart(assistantLinkRow);
            assistantLinkRow.MarginBottom = OsInfo.IsWindows ? 5 : 0;

            // The key label and its 300-wide entry are indented 40, under the check box row
            // indented 20 above them.
            var apiKeyRow = new HBox { MarginLeft = 40 };
            apiKeyLabel = new InfoLabel(Localizer.GetText(Decode("9íêþöÇ\u0089þÇÙ¥¯£½±\u0085\u0088\u0087ÕLztv^OlDR\t,)", "\u000F1ûAb¼"), 0, false));
            apiKeyRow.PackStart(apiKeyLabel);
            apiKeyEntry = new SettingsEntry { WidthRequest = 300 };
            apiKeyRow.PackStart(apiKeyEntry);
            box.PackStart(apiKeyRow);

            AddSectionTitle(box, Decode("\u008D¹¶²\u008A\u008BÝªplvrl@BP_2f\u001B$2\u0011\t\u001E\u001CóïáúèÊÄÖ", ""), false);
            AddHint(box, Decode("îØÙÓ©ªú\u008B\u0090\u008C\u0096\u0092\u008Cccw~Q\u0007dEQ0.??\u0012\0\0\u0019\tíåõÜØ×ÂÔÕ\u00AD¯µ", "JñE)Ô\u00ADÆ \u0006"));
            // Each check box in this section comes after a hint, so each explanation sits above
            // the option it describes.
            assistantCheck2 = CreateCheckBox(SettingsTab.Assistant, Decode(",\réøö÷ÇÚØØÑ±¥½½", "´#¨÷å¸v²<"), Decode("", ""), 0);
            AddRow(box, assistantCheck2, true);
            AddHint(box, Decode("òÔ¥§½¾Î·\u009C\u0090\u009AaywwCB]\u001Bx*90:3\u0003%\u0015\tæþñåû÷ÉÝÞ¤º¦¸º¡\u0093\u0082\u0095`aasy", ""));
            assistantCheck3 = CreateCheckBox(SettingsTab.Assistant, Decode("XauTJCSN,$=-\t\t\t", "x®&¾TEµ\""), Decode("\u000B?.\u0005\t\u001E\u001CÔèÊúÐÊÙÅ", "Û¯·\u000CB¶\u0007"), 0);
            AddRow(box, assistantCheck3, true);
            AddHint(box, Decode("8êëý÷ø\u0088ýÆÞ¤¬¢²°\u0086\u0089\u0080ÔF`cv|IIgU\u0005'\u0003?.\u0010.\n\tìæçûùÇ", "\n´sJ÷Æ¶3"));

            #endregion

            // Selecting General first gives a default; the chain below replaces it only when
            // initialTab matches one of the other five pages.
            tabView.SelectedTab = generalPage;
            if (initialTab == SettingsTab.Editing)
            {
                tabView.SelectedTab = editingPage;
            }
            else if (initialTab == SettingsTab.Display)
            {
                tabView.SelectedTab = displayPage;
            }
            else if (initialTab == SettingsTab.Advanced)
            {
                tabView.SelectedTab = advancedPage;
            }
            else if (initialTab == SettingsTab.Extensions)
            {
                tabView.SelectedTab = extensionsPage;
            }
            else if (initialTab == SettingsTab.Assistant)
            {
                tabView.SelectedTab = assistantPage;
            }

            // isContentReady is set only after every page and control exists and the initial tab
            // is selected.
            isContentReady = true;
            // The test uses focusTarget, not the focusKey argument; focusTarget is not assigned
            // anywhere in this method.
            if (focusTarget is not null)
            {
                // Xwt runs the callback once after 50 milliseconds, giving the window time to
                // finish its layout before the tab view redraws.
                Application.TimeoutInvoke(50, () =>
                {
                    tabView.QueueDraw();
                    // Returning false tells Xwt not to repeat the timeout, so the redraw is
                    // requested only once.
                    return false;
                });
            }
        }
    }
}
