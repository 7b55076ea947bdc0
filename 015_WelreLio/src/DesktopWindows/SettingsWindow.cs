/*
 * Builds the whole settings dialog in one method. It sets the title and size, installs a tab view
 * as the content, then fills six tabs: General, Editing, Display, Advanced, Accounts and
 * Integration. Each tab gets section headers, combo boxes, sliders, check boxes, links and text
 * fields, and most of these widgets are stored in fields that other members of the partial class
 * read. A single `box` variable names the container being filled and is switched at each tab and
 * column, so helper calls such as AddOption, AddComboRow and AddSliderRow append widgets in
 * statement order. When everything exists, the requested tab is selected, isInitialized is set and
 * a one-shot repaint may be scheduled.
 */
using System.Globalization;
using System.Linq;
using WelreLio.Shared;
using Xwt;

namespace WelreLio.DesktopWindows {
	public partial class SettingsWindow : BaseDialog, ITabbedWindow {
		/// <summary>
		/// Creates every widget of the dialog in one pass. initialPage picks the tab shown first,
		/// and a non-null brainId triggers PrepareBrainSettings and is stored in currentBrainId.
		/// Because this method assigns the widget fields, it must run before any member that reads
		/// them.
		/// </summary>
		private void BuildContent(SettingsPage initialPage = SettingsPage.General, string brainId = null) {
			// The title comes from Localization.GetText applied to a DecodeString result, and
			// nearly all visible text below is produced the same way.
			Title = Localization.GetText(DecodeString("\u000F;8\u000C\u0008\t[,ñï÷ýíÃÃ×Þ±ç\u0084¾ª\u0089\u0089", "\u009E¨s\u0090wëdx"), 0, false);
			// With each tab's 15-pixel margin on both sides, 600 leaves 570 pixels of content
			// width, and the column widths requested below are sized against that figure.
			Width = 600;
			Height = 650;
			// Zero padding lets the tab view reach the window edges; the spacing inside each tab
			// comes from that tab's own Margin.
			Padding = 0;
			tabs = new SettingsTabView();
			// The tab view paints its background through DrawTabBackground. The tabBackground
			// check at the end of this method decides whether a delayed repaint is queued.
			tabs.DrawBackground = DrawTabBackground;
			Content = tabs;
			// InitializeWindow runs once the tab view is the window content but before any tab has
			// been added to it.
			InitializeWindow();
			// PrepareBrainSettings runs before currentBrainId is assigned, so while it runs the
			// field still holds its previous value.
			if (brainId != null) {
				PrepareBrainSettings();
			}
			// The field is assigned even when brainId is null, so every build replaces any earlier
			// brain id.
			currentBrainId = brainId;

			// General
			var generalBox = new VBox { Spacing = 0 };
			generalBox.Margin = 15;
			// AddTab returns a tab object, kept in generalTab so the starting-tab selection at the
			// end can refer to it.
			var generalTab = tabs.AddTab(Localization.GetText(DecodeString("", "Æ«SbüÕj `ü\u0016´à´"), 0, false), generalBox);
			// box is the container that every following helper call fills. It is reassigned for
			// each tab and column, so the order of statements is the order of widgets on screen.
			VBox box = generalBox;
			// The last argument is true only for the opening header of each tab and of the Display
			// tab's right column; every later header passes false.
			AddSectionHeader(box, DecodeString("ËÿüÈÄÕ\u0097\u0090µ«³¹\u0091\u008F\u009F\u009Bet BuMN^O", "4u}hfÓ\u000C"), true);

			var generalRow = new HBox { Spacing = 0 };
			box.PackStart(generalRow);
			var generalLeft = new VBox { Spacing = 0, WidthRequest = 336 };
			// Worked example: 336 + 233.33 = 569.33, just under the 570 pixels left by 600 minus
			// two 15-pixel margins. That gives roughly a 59/41 split between the two columns.
			var generalRight = new VBox { Spacing = 0, WidthRequest = 233.33333333333334 };
			// Both columns are packed with the expand flag, so any width beyond their requests is
			// shared between them.
			generalRow.PackStart(generalLeft, true);
			generalRow.PackStart(generalRight, true);

			// The combo starts empty and items are appended in order, so an item's position is
			// what a selected index refers to.
			generalCombo1 = CreateComboBox();
			// This first item exists only when the shell reports itself available. When it is
			// missing, each later item of generalCombo1 moves up by one index.
			if (AppGlobals.Shell.IsAvailable()) {
				generalCombo1.Items.Add(Localization.GetText(DecodeString("", ""), 0, false));
			}
			generalCombo1.Items.Add(Localization.GetText(DecodeString("\0\"35\u000F\0@%\u000EæìôêúÈÎÑÈì\u0085¹°¶\u0091", ""), 0, false));
			generalCombo1.Items.Add(Localization.GetText(DecodeString("¾kh|xy\u000B|A_'-=33\u0007\u000E\u0001WÄæüþ", "\u001C9ÕÏ"), 0, false));
			// AddComboRow places the combo in the left column with texts from the two DecodeString
			// calls and wires OnGeneralOptionChanged. The final 20 is the same in every combo row
			// built by this method.
			AddComboRow(generalLeft, generalCombo1, SettingsPage.General, DecodeString("8\u0007\u001EðÀþãû×ÊÒÙ¤", ""), DecodeString("\u009D¸²³\u0080", "ý\u0099¡\u0090!!|"), OnGeneralOptionChanged, 20);

			// CreateCheckBox takes the page the option belongs to and two texts. The trailing 0 is
			// the same for every check box created here.
			generalCheck1 = CreateCheckBox(SettingsPage.General, DecodeString("wZUEw+86(\u0007\t\u000C\u0013", "ó\u0085Æá\u001BÞS¥Z"), DecodeString("aF]G_&8\u00043\u000F\u000C\0\u0001)íÿþü", "Óe\u0014ÔtÒt"), 0);
			generalCheck1.MarginBottom = 5;
			// Most options pass true as AddOption's flag, but this one passes Platform.IsWindows,
			// so its handling differs between platforms.
			AddOption(generalRight, generalCheck1, Platform.IsWindows);
			generalCheck2 = CreateCheckBox(SettingsPage.Editing, DecodeString("", "þ\u0014H\tÐCªFVL"), DecodeString("", "kcöúçï"), 0);
			AddOption(generalRight, generalCheck2, true);

			// Each new section header goes straight into the tab's box, below the two-column row
			// above, not inside either column.
			AddSectionHeader(box, DecodeString("", "²\u0096rÓTÀ"), false);
			generalCombo2 = CreateComboBox();
			generalCombo2.Items.Add(Localization.GetText(DecodeString("èÚÛ\u00AD§¨ø\u008D\u0096\u008E\u0094\u009CsmauxW\u0005|V2*/9", ""), 0, false));
			generalCombo2.Items.Add(Localization.GetText(DecodeString("", ""), 0, false));
			generalCombo2.Items.Add(Localization.GetText(DecodeString("áÅÒÖ®¯á\u0086¯\u0081\u008D\u0097\u008Bdflsn\nf[W$\n/%", "a&¡|j"), 0, false));
			generalCombo2.Items.Add(Localization.GetText(DecodeString("", "mÛjtõ¸\u008E°"), 0, false));
			AddComboRow(box, generalCombo2, SettingsPage.General, DecodeString("", "æ\u0081ws5J\u0084¡"), DecodeString("", ""), OnGeneralOptionChanged, 20);

			// This slider ranges from 0 to 10 with the slider's default step. No change handler or
			// value label is attached to it here.
			generalSlider1 = new SettingsSlider();
			generalSlider1.MinimumValue = 0;
			generalSlider1.MaximumValue = 10;
			generalSlider1.MarginTop = 8;
			// AddSliderRow is called without a label widget here, unlike the two value-labelled
			// sliders that follow.
			AddSliderRow(box, generalSlider1, SettingsPage.General, DecodeString("ÅðÆÒ", "Nà×\u008E·¯y³H2"), DecodeString("", "ÄZ°q#"));

			generalSlider2 = new SettingsSlider();
			generalSlider2.MinimumValue = 0;
			// A step of 500 over 0 to 20000 gives 41 positions: 0, 500, 1000 and so on up to
			// 20000.
			generalSlider2.MaximumValue = 20000;
			generalSlider2.StepIncrement = 500;
			generalSlider2.MarginTop = 8;
			// The label is rebuilt on each value change. This handler is attached before
			// generalSlider2Label is created, and the explicit call after the label exists gives
			// it its first text.
			generalSlider2.ValueChanged += (s, e) => { UpdateGeneralSlider2Label(); };
			// A fixed width of 140 stops the slider row from resizing as the label text changes
			// length.
			generalSlider2Label = new InfoLabel { WidthRequest = 140 };
			UpdateGeneralSlider2Label();
			AddSliderRow(box, generalSlider2, SettingsPage.General, DecodeString("ôÇ×Á", "<ªÝß\u0084wï-º"), DecodeString("", "ó%âÚÛf¯5a\u008A\u0014ë\u0010"), generalSlider2Label);

			AddSectionHeader(box, DecodeString("\u00A0\u0082\u0093\u0095no!FoAMWK%)-0/M>\u0019\u0017\náåàè", ""), false);
			generalSlider3 = new SettingsSlider();
			generalSlider3.MinimumValue = 0;
			// A step of 1 over 0 to 100 gives 101 positions.
			generalSlider3.MaximumValue = 100;
			generalSlider3.StepIncrement = 1;
			generalSlider3.MarginTop = 8;
			generalSlider3.ValueChanged += (s, e) => { UpdateGeneralSlider3Label(); };
			generalSlider3Label = new InfoLabel { WidthRequest = 140 };
			// The first text is composed here from a localized part, a DecodeString text,
			// AppGlobals.Storage.Limit formatted by FormatValue and a closing DecodeString text.
			// After that, each value change replaces it through UpdateGeneralSlider3Label.
			generalSlider3Label.Text = Localization.GetText(DecodeString("'\u0003\u0010\u0014\u0010á£ÄéÇÏÕÅÛ«¯¶©Ï¼\u0087\u0099\u0088bdgYNDZ[S\u0013\"6-\u0008", "¼iäX²<"), 0, false)
				+ DecodeString("IZ", "")
				+ $"{FormatValue(AppGlobals.Storage.Limit)}"
				+ DecodeString("s", "l\u0005Ý\u0007A¦Ç½³Õé\u0018Ì");
			AddSliderRow(box, generalSlider3, SettingsPage.General, DecodeString("", "/\u001D] ,\u000F·îy"), DecodeString("", "\u0085M¼î\u0008¢"), generalSlider3Label);

			generalSlider4 = new SettingsSlider();
			generalSlider4.MinimumValue = 0;
			generalSlider4.MaximumValue = 10;
			generalSlider4.MarginTop = 8;
			// AddSliderRow returns the row it built, so its bottom margin can be set directly to
			// part it from the combo below.
			AddSliderRow(box, generalSlider4, SettingsPage.General, DecodeString("k.\"!<\n\u001D\u0003", "\u0095Èvj\u001D×É|8"), DecodeString("", "")).MarginBottom = 6;

			generalCombo3 = CreateComboBox();
			// For these three items GetText gets a second argument of 1, 2 and 3, rather than the
			// 0 passed with most other texts.
			generalCombo3.Items.Add(Localization.GetText(DecodeString("", "Ê'\u008F\r"), 1, false));
			generalCombo3.Items.Add(Localization.GetText(DecodeString("", "ñ'(ÏÓ\u009Eª\u0008]"), 2, false));
			generalCombo3.Items.Add(Localization.GetText(DecodeString("\u0093·\u0084\u0080\u009C\u009D,Ybrx@^VT\"-<x\t\u0005\u000C\"\u000BåôëûèÂÞØ×Ñ", "\u0019¢*ñn³á»ñ;ªS"), 3, false));
			AddComboRow(box, generalCombo3, SettingsPage.General, DecodeString("úÝÓ¶\u00AD¹¬¬", "9fë#\rs¶B\u000Eß\u0015"), DecodeString("»\u0097\u009AU~viDF[WI-$<", "XGèg®º.Ù\u0099DÏ\u000C"), OnGeneralOptionChanged, 20);

			generalCombo4 = CreateComboBox();
			generalCombo4.Items.Add(Localization.GetText(DecodeString("7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß¬a`GvsMzC]L## :\u0016\0\u001F\u0019", ""), 1, false));
			generalCombo4.Items.Add(Localization.GetText(DecodeString("/\u001B\u0018ìèé»ÌÑÏ×ÝÍ££·¾\u0091Ç¤\u0096\u0099On{ur[UD[+82.\u0008\u0007\u0001", "·\u0084\u0007(²ÁÑº·NËà"), 2, false));
			generalCombo4.Items.Add(Localization.GetText(DecodeString("", "¦¤ãñ\u008D\u001A2ª)"), 3, false));
			AddComboRow(box, generalCombo4, SettingsPage.General, DecodeString("", "ýÈÁ¸l"), DecodeString("Ýñð×ÆÃÝê³\u00AD¼³³\u0090\u008A\u0086\u0090nf", "óà\u000B©¸³Ç"), OnGeneralOptionChanged, 20);

			// This is a second two-column row: 280 + 280 = 560, which fits inside the 570-pixel
			// content width.
			var generalOptionsRow = new HBox { Spacing = 0, MarginTop = 5 };
			box.PackStart(generalOptionsRow);
			var generalOptionsLeft = new VBox { Spacing = 0, WidthRequest = 280 };
			var generalOptionsRight = new VBox { Spacing = 0, WidthRequest = 280 };
			generalOptionsRow.PackStart(generalOptionsLeft, true);
			generalOptionsRow.PackStart(generalOptionsRight, true);

			// Four check boxes go into the left column and four into the right, in the order they
			// are created.
			generalCheck3 = CreateCheckBox(SettingsPage.General, DecodeString("$\u001F\u0011ðëûîÒ", ""), DecodeString("", "\u0083ÛºüÇÝÀ\u0095tÒ$"), 0);
			AddOption(generalOptionsLeft, generalCheck3, true);
			generalCheck4 = CreateCheckBox(SettingsPage.General, DecodeString("#\u0016êùôòÕÛ", ""), DecodeString("\0:(\u0006\u00198\u0016\u001BïîõïÍÛÃ", "Ð\u009AÖ\u000C\u0011Ó®LVÙ&"), 0);
			AddOption(generalOptionsLeft, generalCheck4, true);
			generalCheck5 = CreateCheckBox(SettingsPage.General, DecodeString("äßÑ°«»®\u0092", ""), DecodeString("Ý×ÞÐÛ×«¨º¯¡\u0086\u0085\u0099\u008AOcprAHDXL6", "?Lè()\u008A"), 0);
			AddOption(generalOptionsLeft, generalCheck5, true);
			generalCheck6 = CreateCheckBox(SettingsPage.General, DecodeString("", "b\u0012~fß~´õ{K°©"), DecodeString("\u00ADnbcHKK\\^P\"?\u001A4", "\\]`ä\u0084L\u009D4"), 0);
			AddOption(generalOptionsLeft, generalCheck6, true);
			generalCheck7 = CreateCheckBox(SettingsPage.General, DecodeString("", ""), DecodeString("ZxxiiMQ_-\u000E $\u001C\u0007\u001F\u001B\u000FåÓæúéÄÂÅ", "æ\u0095Ó¸UEæ\u008C¦"), 0);
			AddOption(generalOptionsRight, generalCheck7, true);
			generalCheck8 = CreateCheckBox(SettingsPage.General, DecodeString("-èèûòô×Ù", "U\u0097ÇÄi$\u00ADb"), DecodeString("ÇäüíÅßÚæÙ\u00AD¹¸¬¶\u0090\u0088", "PË\u0004d"), 0);
			AddOption(generalOptionsRight, generalCheck8, true);
			generalCheck9 = CreateCheckBox(SettingsPage.General, DecodeString("", "ô¯\u0097\u001Dì¦\u008E\rÒtÔóeå"), DecodeString("Ay[^bP^\"\"#(", ""), 0);
			AddOption(generalOptionsRight, generalCheck9, true);
			generalCheck10 = CreateCheckBox(SettingsPage.General, DecodeString("òÅÛÎ¥¡¤¤", "øñùÁ¯"), DecodeString("NQLs[[$>\u0007#\u0011\r;\u0019/áåöüÒóËÍÈ", "Jï]\u0083N¨£Ì\u0086NG"), 0);
			// The last check box of the right column also depends on Platform.IsWindows, like
			// generalCheck1.
			AddOption(generalOptionsRight, generalCheck10, Platform.IsWindows);

			AddSectionHeader(box, DecodeString("", ""), false);
			// This section holds a single check box packed directly into the tab's box.
			generalCheck11 = CreateCheckBox(SettingsPage.General, DecodeString(":\u0014êàá", ""), DecodeString("", "\u0095y¬\t¶Ú"), 0);
			AddOption(box, generalCheck11, true);

			AddSectionHeader(box, DecodeString("¬\u0086\u0097\u0091jk=JSMISO!%1<\u0013I:\u001C\u0011ææøöú", ""), false);
			// The next two check boxes also sit directly in the tab's box, under the last General
			// section header.
			generalCheck12 = CreateCheckBox(SettingsPage.General, DecodeString("", ""), DecodeString("^JZUB1\u001A88)1\u0004\u001C\u000FæàûÙóáÝ××´", "t^ýN\u008F"), 0);
			AddOption(box, generalCheck12, true);
			generalCheck13 = CreateCheckBox(SettingsPage.General, DecodeString("v@]RR,\"6", "Ý´ø\u0096G$©\u0080"), DecodeString("", ""), 0);
			AddOption(box, generalCheck13, true);

			// Editing
			var editingBox = new VBox { Spacing = 0 };
			editingBox.Margin = 15;
			// The Editing tab begins here. box switches to editingBox, so the helper calls that
			// follow fill it.
			var editingTab = tabs.AddTab(Localization.GetText(DecodeString("", "\u0090J=@\n\u008B"), 0, false), editingBox);
			box = editingBox;
			AddSectionHeader(box, DecodeString("ÇãðôðÁ\u0083äÉ§¯µ¥»\u008B\u008F\u0096\u0089,]xxkBDGI", "£\u0093\u0086ÅT\u001Bß"), true);

			editingCombo1 = CreateComboBox();
			// The item texts are kept in fields as well as added to the combo, so other members
			// can compare the selected text with the same strings.
			editingCombo1Item1 = Localization.GetText(DecodeString("", "´\u0080\u009AÒ/Br"), 1, false);
			editingCombo1Item2 = Localization.GetText(DecodeString("y-*>6\u0007I>\u0007\u0019åïãýñÅÈÇ\u0095\u008D§\u0093»·\u0086\u0087²\u0099v`frJMCF])<", "\u0085lì^úc«5×"), 2, false);
			editingCombo1.Items.Add(editingCombo1Item1);
			editingCombo1.Items.Add(editingCombo1Item2);
			AddComboRow(box, editingCombo1, SettingsPage.Editing, DecodeString("-èèûòô×Ù", "\u0089zZ\u001B±"), DecodeString("\u00171%\u0001\u001D\u0018éÈóã÷ÓÉçÒ®½¨¾©", "\u008D`\u000B_\u0092y"), OnEditingOptionChanged, 20);

			// The check box and the button share one row indented by 20. The check box's width of
			// 200 keeps the button at a fixed horizontal position.
			var editingButtonRow = new HBox { MarginLeft = 20 };
			editingCheck1 = CreateCheckBox(SettingsPage.Editing, DecodeString("", "\u00938\u009D|¶x#"), DecodeString("]P_GU,\u001C'9(\u0003\u0003\u0006:ïéúðä×çÔÖÊ", "~\u0014Î¼O"), 0);
			editingCheck1.WidthRequest = 200;
			editingButtonRow.PackStart(editingCheck1);
			// The button is created with its text only; no click handler is attached in this
			// method.
			editingButton = new ActionButton(Localization.GetText(DecodeString("Ìæ÷ñËÌ\u009Cé²¢¨°®\u0086\u0084\u0092\u009Ds)Zz{DFT{P+ 55\u0006\u001A", ""), 0, false));
			editingButtonRow.PackStart(editingButton);
			box.PackStart(editingButtonRow);

			// Each option here goes straight into editingBox through AddOption, one below another.
			editingCheck2 = CreateCheckBox(SettingsPage.Editing, DecodeString("", ""), DecodeString("", ""), 0);
			AddOption(box, editingCheck2, true);
			editingCheck3 = CreateCheckBox(SettingsPage.Editing, DecodeString("", ""), DecodeString("eHFP6&:0\u0010\u0002\u0019\u0005;\rãìàþÆýØØË¢¤§", "ï$AÎì`~usÕ"), 0);
			AddOption(box, editingCheck3, true);
			editingCheck4 = CreateCheckBox(SettingsPage.Editing, DecodeString("ÕààãúÌßÁ", ""), DecodeString("", ""), 0);
			AddOption(box, editingCheck4, true);

			AddSectionHeader(box, DecodeString("_KH\\XYk\u001C!?\u0007\r\u001D\u0013\u0013çîá·ãÈÀÁÙ\u00AD¾", "u´#Í\u0016!Hä²qÆ"), false);
			editingCombo2 = CreateComboBox();
			// The three item texts are stored in fields too, and GetText gets 1, 2 and 3 as its
			// second argument.
			editingCombo2Item1 = Localization.GetText(DecodeString("NxysIJ\u001Ak0,62,\0\u0002\u0010\u001Fò¦ÀøÙÖÊÕø®£\u008A§³\u0093¬\u0098\u0094et", "u·\u0018Äô+"), 1, false);
			editingCombo2Item2 = Localization.GetText(DecodeString("", "¯#ÍgâÙ"), 2, false);
			editingCombo2Item3 = Localization.GetText(DecodeString("", "â\u0091XÇi!}M\u0098"), 3, false);
			editingCombo2.Items.Add(editingCombo2Item1);
			editingCombo2.Items.Add(editingCombo2Item2);
			editingCombo2.Items.Add(editingCombo2Item3);
			AddComboRow(box, editingCombo2, SettingsPage.Editing, DecodeString("", "uæÛ\u000F6ë\u008Eë\u000E¿@ÔÜM"), DecodeString("¯\u0089ª\u0087\u009DcJ|}dUAEz*&4+", "\u0096\u0091þ¹\rÈÄ"), OnEditingOptionChanged, 20);

			editingCheck5 = CreateCheckBox(SettingsPage.Editing, DecodeString("", ""), DecodeString("", "_M\rp\u0092Õp<W¬\u0094#"), 0);
			AddOption(box, editingCheck5, true);
			editingCheck6 = CreateCheckBox(SettingsPage.Editing, DecodeString("K`xiAEF", ""), DecodeString("", ""), 0);
			AddOption(box, editingCheck6, true);
			editingCheck7 = CreateCheckBox(SettingsPage.Editing, DecodeString(";\u0010èùñõÖ", "\u0005o ã\u009A}Ñ6'"), DecodeString("", "\u0019¬ô\u0084@Òoeº¼l"), 0);
			AddOption(box, editingCheck7, true);
			editingCheck8 = CreateCheckBox(SettingsPage.Editing, DecodeString("uR*?77\u0014", "x\u009F¦w\u000F"), DecodeString("ÚøøéäØÇÛ¢\u00A0¢³³\u0090\u0098³\u008AMa|b", ":³c8F>\u0008\u0088¦È"), 0);
			AddOption(box, editingCheck8, true);
			editingCheck9 = CreateCheckBox(SettingsPage.Editing, DecodeString("", "¢\u0090-ä«qpø"), DecodeString("=\u001D\u0013ôËåìþÅÅÙÞ¬½\u009D¸º\u008C\u008A\u009A\u0099c}yxpaMG_\0&+\u00024\t\u000E;\u0017Ìîýá", ""), 0);
			// A left margin of 20 sets this option in under the one before it; editingCheck11 gets
			// the same indent.
			editingCheck9.MarginLeft = 20;
			AddOption(box, editingCheck9, true);

			AddSectionHeader(box, DecodeString("\u0002$57\r\u000E^'\u000CàêöèÄÆÌÓÎê\u0088½·\u0094\u0082\u0080\u0081¬vndpEP]", "%0Ë%Çë\u0019æ1W"), false);
			editingCombo3 = CreateComboBox();
			// Both item texts of editingCombo3 are stored in fields before they are added, as with
			// the two combos above.
			editingCombo3Item1 = Localization.GetText(DecodeString("AervNO\u0001fO!-7+\u0005\t\r\u0010\u000F\u00ADÙù÷èößÑÍ«¬§", "ÂøvÒùò¼\u00950\u0006"), 0, false);
			editingCombo3Item2 = Localization.GetText(DecodeString("*\u001C\u001Dïåö¶ÏÔÈÒÞ°¬¾´»\u0096Â¼\u008Agg", "\u000Cøül1Ë)çÞ\u0004«"), 0, false);
			editingCombo3.Items.Add(editingCombo3Item1);
			editingCombo3.Items.Add(editingCombo3Item2);
			AddComboRow(box, editingCombo3, SettingsPage.Editing, DecodeString("", ""), DecodeString("IcWwKJ[vJ1-02\u000C\r\u0001\u0002", "¸¼æ©\u0010\u001B"), OnEditingOptionChanged, 20);

			editingCheck10 = CreateCheckBox(SettingsPage.Editing, DecodeString("", ""), DecodeString("MzrWO_Lo4(\"2\u0007\u001E\u00031\u0011÷ßöûÓËÇ", "¯¹³ðj¤"), 0);
			AddOption(box, editingCheck10, true);
			editingCheck11 = CreateCheckBox(SettingsPage.Editing, DecodeString("\0%?,:\u0008\u0019$\tçÿùòéÖ", "\u0018ä\u0098\u00ADðÖ¦¾"), DecodeString("", ""), 0);
			editingCheck11.MarginLeft = 20;
			AddOption(box, editingCheck11, true);
			editingCheck12 = CreateCheckBox(SettingsPage.Editing, DecodeString("¹mgdrpQ|A_7!*!.", "C^±§\n\u009D\u00A0z\u0018AV&"), DecodeString("", ""), 0);
			AddOption(box, editingCheck12, true);
			editingCheck13 = CreateCheckBox(SettingsPage.Editing, DecodeString("±\u0096o|jxitYWO)\"9&", "!Y\u0017a²Þxm\u0081*"), DecodeString("", "uþà[aÓj_+\u008B\u0011\u009Cxn"), 0);
			AddOption(box, editingCheck13, true);
			editingCheck14 = CreateCheckBox(SettingsPage.Editing, DecodeString("", "èç>7ÃÜîË\u0001ú"), DecodeString("", "X\r\u007Fe\u00A0²X8Ï"), 0);
			AddOption(box, editingCheck14, true);
			editingCheck15 = CreateCheckBox(SettingsPage.Editing, DecodeString("", "¬¿K\u001E¹¼"), DecodeString("I~xDLKSY\u0005?&8\u0003\u000F\u0003\u0010\u0012÷ÚãýéÏÈÃ", ""), 0);
			// This option passes Platform.IsMac as AddOption's flag, so its handling depends on
			// running on macOS.
			AddOption(box, editingCheck15, Platform.IsMac);
			editingCheck16 = CreateCheckBox(SettingsPage.Editing, DecodeString("", ""), DecodeString("}F^4 5 \u0011\u000B-\u0007\u000Eàëç", "¼®\"\u009Fd'§"), 0);
			AddOption(box, editingCheck16, true);

			AddSectionHeader(box, DecodeString("pR#%?0p5\u001E\u0016\u001CäúêøþÁØ\u009Cö´¯«§", ""), false);
			var editingColumns = new HBox { Spacing = 0 };
			// editingBox is the same object box points to, so the columns land directly after the
			// header just added.
			editingBox.PackStart(editingColumns);
			var editingLeft = new VBox { Spacing = 0, WidthRequest = 280 };
			var editingRight = new VBox { Spacing = 0, WidthRequest = 280 };
			editingColumns.PackStart(editingLeft, true);
			editingColumns.PackStart(editingRight, true);

			// box now points to the left column. Two check boxes go there before box moves on to
			// the right column.
			box = editingLeft;
			editingCheck17 = CreateCheckBox(SettingsPage.Editing, DecodeString("ÉùüþÐ", "\u0013Òþ¡y{\nÕ÷>\u0010Ë"), DecodeString("", "ÚWÜ¿aS\u0003ò"), 0);
			AddOption(box, editingCheck17, true);
			editingCheck18 = CreateCheckBox(SettingsPage.Editing, DecodeString("éÙÜÞ°", "¯\u008E17(\u001B%"), DecodeString("", "ÐZ\u000FÎ"), 0);
			AddOption(box, editingCheck18, true);

			box = editingRight;
			// editingCheck19 and editingLink are assigned only on Windows. On other platforms this
			// method leaves them unset, so code that uses them must allow for that.
			if (Platform.IsWindows) {
				var editingLinkRow = new HBox();
				editingCheck19 = CreateCheckBox(SettingsPage.Editing, DecodeString("iY\\^0", "ðïÓq#òhæ"), DecodeString("", "ßdÆÂ\u009EÔ¶^À"), 0);
				editingLinkRow.PackStart(editingCheck19);
				editingLink = new LinkLabel {
					Text = Localization.GetText(DecodeString("\0\"35\u000F\0@%\u000EæìôêúÈÎÑÈì\u009D¿¢½\u008D\u0089\u0080»qD\u007Fbm@iE_/<<", "Î-«\u009C\u000CK\u0082\u0094º^ýäë"), 1, false),
					VerticalPlacement = WidgetPlacement.Center,
					MarginLeft = 5,
					Visible = true
				};
				// Each activation of the link opens the DecodeString address through
				// UrlLauncher.Open.
				editingLink.NavigateToUrl += (s, e) => {
					UrlLauncher.Open(DecodeString("\u0006\u0001\u0008ó°¾·èÑÚ\u009AÏª¬²¥¿\u008C\u0082Ý\u0099md?sqF_\u001CN.=,>8\u0017F\u001B\u0017æè", "¤Tá\u0093Ä¨îí"), true);
				};
				editingLinkRow.PackStart(editingLink);
				// The whole row, not just the check box, is passed to AddOption, so the link stays
				// beside its check box.
				AddOption(box, editingLinkRow, true);
			}
			editingCheck20 = CreateCheckBox(SettingsPage.Editing, DecodeString("àÂÕ¡¹", "\"\u001Dn\u0002î/"), DecodeString("", "ód©Ãîs*"), 0);
			AddOption(box, editingCheck20, true);

			// Display
			var displayBox = new VBox { Spacing = 0 };
			displayBox.Margin = 15;
			// The Display tab uses two 280-pixel columns. Unlike the other column rows in this
			// method, these columns are packed without the expand flag.
			var displayTab = tabs.AddTab(Localization.GetText(DecodeString("ÏûøÌÈÉ\u009Bì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$_wkC^q_+=?%", ""), 0, false), displayBox);
			var displayColumns = new HBox { Spacing = 0 };
			displayBox.PackStart(displayColumns);
			var displayLeft = new VBox { Spacing = 0, WidthRequest = 280 };
			var displayRight = new VBox { Spacing = 0, WidthRequest = 280 };
			displayColumns.PackStart(displayLeft);
			displayColumns.PackStart(displayRight);

			box = displayLeft;
			// box points to the left column, which opens with its own header flagged true.
			AddSectionHeader(box, DecodeString("\u0003'40\u000C\r_(\rãëñéÇÇÓÒÍë\u008B¶´\u0084\u009A\u008E\u009A", "Å\u009BB£ü\n¸q"), true);
			displayCombo1 = CreateComboBox();
			// Items are added as value-and-label pairs: the combo stores the TextRendering value
			// and shows the localized text.
			displayCombo1.Items.Add(Ixlerio.TextRendering.Default, Localization.GetText(DecodeString("", "}ÈËI7\u001CÞ\u001Ad"), 0, false));
			displayCombo1.Items.Add(Ixlerio.TextRendering.Subpixel, Localization.GetText(DecodeString("", "Á}m\u0088ê²"), 0, false));
			AddComboRow(box, displayCombo1, SettingsPage.Display, DecodeString("", "\u000Cy\u001C!\u0093®"), DecodeString("Êìíô×Ý", "\u008C>ÊðFÝQ\u008E"), OnDisplayOptionChanged, 20);

			displayCombo2 = CreateComboBox();
			// These items are plain strings made by ToString with a format from DecodeString.
			// double.ToString follows the current culture, so the decimal separator matches the
			// user's locale, and code reading the selection gets text rather than a number.
			displayCombo2.Items.Add(1.2.ToString(DecodeString("", "»µÀq\u008AAJ?\u0001\u001Ag&Î")));
			displayCombo2.Items.Add(1.4.ToString(DecodeString("\u0007\u0010u", "")));
			displayCombo2.Items.Add(1.6.ToString(DecodeString("`yn", "!¥*_¶~Ïõ")));
			displayCombo2.Items.Add(1.8.ToString(DecodeString("ÜÝÊ", "zÒ1n¨\u009F")));
			// 2 is an int, so this line uses the integer ToString overload rather than the double
			// overload used for the four items above.
			displayCombo2.Items.Add(2.ToString(DecodeString("Ì*;", "\u0002+ðÞ_¼¤ ?\u0004Û")));
			AddComboRow(box, displayCombo2, SettingsPage.Display, DecodeString("ÚÁÅ×Ë¡«", ""), DecodeString("A}uGz@V],\"4", "\u009Dô÷\u0082"), OnDisplayOptionChanged, 20);

			displayCombo3 = CreateComboBox();
			// Each item pairs a LayoutStyle value with a localized label, four items in all.
			displayCombo3.Items.Add(WelreLio.Model.LayoutStyle.Standard, Localization.GetText(DecodeString("", "¦ßÏ\u0082nF4#r"), 0, false));
			displayCombo3.Items.Add(WelreLio.Model.LayoutStyle.Compact, Localization.GetText(DecodeString("", "¸6Ã\u0013\t"), 0, false));
			displayCombo3.Items.Add(WelreLio.Model.LayoutStyle.Wide, Localization.GetText(DecodeString("bDUW-.~\u0007,\0\n\u0016\u0008äæìóî\u008Aé×Õ¯°", "\rSvO"), 0, false));
			displayCombo3.Items.Add(WelreLio.Model.LayoutStyle.Outline, Localization.GetText(DecodeString(":ìíÿõÆ\u0086ÿÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086ÒMe~pNB", ">ßÙ\u0086YC\u009BìJ°åL^["), 0, false));
			AddComboRow(box, displayCombo3, SettingsPage.Display, DecodeString("Îõùû×Íß", ""), DecodeString("GrN]H^I\r(=7", "ó\u008A:Z©ß\u009A"), OnDisplayOptionChanged, 20);

			displayCombo4 = CreateComboBox();
			// The stored values are the floats 1, 1.3 and 1.6, each shown with its own label.
			displayCombo4.Items.Add(1f, Localization.GetText(DecodeString("", "Jà\\O¢xL\u0097"), 0, false));
			displayCombo4.Items.Add(1.3f, Localization.GetText(DecodeString("", "òBAéùnY+"), 0, false));
			displayCombo4.Items.Add(1.6f, Localization.GetText(DecodeString("EanzrC\u0005bK%!+'9\r\t\u0014\u000BQÊìæüÇ", ""), 0, false));
			AddComboRow(box, displayCombo4, SettingsPage.Display, DecodeString("ÆíáóïÅÇ", ""), DecodeString("¸hcysrAUS", ""), OnDisplayOptionChanged, 20);

			displayCombo5 = CreateComboBox();
			// The first item's value is AutoZoomValue; the other two carry the fixed values 100
			// and 120.
			displayCombo5.Items.Add(AutoZoomValue, Localization.GetText(DecodeString("]IFBZ[m\u001A#=9\u0003\u001F\u0011\u0015áìã¹ßÑØÒÙ©¥ª¸©\u0097\u00AD\u009D\u0097u[flx", "´ö±»Aüä\u0089X"), 1, false));
			displayCombo5.Items.Add(100, Localization.GetText(DecodeString("DnoysD\u0004aJZ (&>\u000C\n\u0015\u0004PÄøçûÂÀÂÓÓ°¸\u0094¶\u008E\u0093½\u009C\u0086a", ""), 2, false));
			displayCombo5.Items.Add(120, Localization.GetText(DecodeString("k_\\($5w0\u0015\u000B\u0013\u0019ñïÿûúÕ\u0083õÏ¶¨³¿³\u0080\u0082\u0087\u0089Df~cMLVV", "ìÜ\u0083á"), 3, false));
			AddComboRow(box, displayCombo5, SettingsPage.Display, DecodeString("°\u009BhhfzN", "?\u0099ó+'jH`Ê?ÕÑ[=pÛ"), DecodeString("i[B\\'#?<\u000E\u0013\u001D3\u0013íþÂñåÃ", "Ô:\u008A\u008E>åÜ"), OnDisplayOptionChanged, 20);

			// This indented row holds a check box and a link. The row is packed into the column
			// before the link is added to it.
			var displayLinkRow = new HBox { MarginLeft = 20 };
			displayCheck1 = CreateCheckBox(SettingsPage.Display, DecodeString("RyMOCYS", "ìc\u000B¹úFëæD£ZW\u0012\u0090Û"), DecodeString("\u008F¦©\u0095\u0087\u0082²\u009CqiUuSENBs+?7*", ""), 0);
			displayLinkRow.PackStart(displayCheck1);
			box.PackStart(displayLinkRow);
			displayLink = new LinkLabel {
				Text = Localization.GetText(DecodeString("", "TT\u000C\u009B\u0089)h¶ðôf"), 1, false),
				VerticalPlacement = WidgetPlacement.Center,
				MarginLeft = 5,
				MarginTop = 2
			};
			displayLink.NavigateToUrl += (s, e) => {
				// Each activation of this link opens another DecodeString address through
				// UrlLauncher.Open.
				UrlLauncher.Open(DecodeString("i|{f'\u000B\u0004EN7i:=9\u0001\u0018\u0010\u0011\u0011¨îûö\u008DÍßÔÍê¨²®\u0084Å\u009B\u009F\u0090`!uuSENB\u0010-%46", "æñºm\u0005±\u0013ÒØ"), true);
			};
			displayLinkRow.PackStart(displayLink);

			// The entry is indented by 40 on both sides and requests a width of 150. The label
			// below shares the same 40-pixel left indent.
			displayEntry = new TextField { WidthRequest = 150, MarginLeft = 40, MarginRight = 40, MarginTop = 2, MarginBottom = 2 };
			// On macOS the vertical margins grow to 5 and 7, the same adjustment made for the two
			// folder fields on the Advanced tab.
			if (Platform.IsMac) {
				displayEntry.MarginTop = 5;
				displayEntry.MarginBottom = 7;
			}
			box.PackStart(displayEntry);
			// No text is given to this label here, so it stays empty until another member sets it.
			displayEntryLabel = new InfoLabel { MarginLeft = 40 };
			box.PackStart(displayEntryLabel);

			AddSectionHeader(box, DecodeString("ÉýúÎÆ×\u0099î·©µ¿\u0093\u008D\u0081\u0095\u0098v\"RtHENBT+%", ""), false);
			// The following check boxes are stacked in the left column under their section
			// headers, in creation order.
			displayCheck2 = CreateCheckBox(SettingsPage.Display, DecodeString("ðÖÖ«¬\u00A0²\u008D\u0087", "Å9ÔÝM\u0082zÂDTb"), DecodeString("~($9:\u0016\u000C3\u0002\u000Cöãá", "ø`ùëA"), 0);
			AddOption(box, displayCheck2, true);
			displayCheck3 = CreateCheckBox(SettingsPage.Display, DecodeString("ìÚÒ¯¨¤¾±\u008B", "è0\u0019{1cíçÙ"), DecodeString("", ""), 0);
			AddOption(box, displayCheck3, true);
			displayCheck4 = CreateCheckBox(SettingsPage.Display, DecodeString(":ìàýöêÌÃÝ", ""), DecodeString("bX_W2!=<\n\u001D<\u001E\u0010àÿÜôéÇÙÓÏ", "é_%»8"), 0);
			AddOption(box, displayCheck4, true);

			AddSectionHeader(box, DecodeString("", "\\}Jw\u0093"), false);
			displayCheck5 = CreateCheckBox(SettingsPage.Display, DecodeString("!\u0015\u0016\u001AàþÒôÅîÀÙÉ¡¹", "ÏSTñ\u0017\u0097\u0091n ÈnÀ`º"), DecodeString("", "!\u0084N?d\u009Aò¡B"), 0);
			AddOption(box, displayCheck5, true);
			displayCheck6 = CreateCheckBox(SettingsPage.Display, DecodeString("", ""), DecodeString("", "7ú-\\.´\u001D\u0014"), 0);
			// A left margin of 20 sets displayCheck6 in under displayCheck5.
			displayCheck6.MarginLeft = 20;
			AddOption(box, displayCheck6, true);
			displayCheck7 = CreateCheckBox(SettingsPage.Display, DecodeString("\u0010:\u0007\t\u0011\tÃçôÑñÊØÖÈ", ""), DecodeString("", ""), 0);
			AddOption(box, displayCheck7, true);
			displayCheck8 = CreateCheckBox(SettingsPage.Display, DecodeString("", "ëÄ\u0004lÁØó_¾8\u008B"), DecodeString("¨\u0090\u009Bkkg{wP", ""), 0);
			AddOption(box, displayCheck8, true);
			displayCheck9 = CreateCheckBox(SettingsPage.Display, DecodeString("", "ÂÓÀ\u0089rQc²"), DecodeString("¨k`ztJMK{X*?;6\u000E\u0014", "Ö\u0082TPn÷[,"), 0);
			AddOption(box, displayCheck9, true);
			displayCheck10 = CreateCheckBox(SettingsPage.Display, DecodeString("ô¦«µ½\u00AD§\u0083\u0090½lee}m", "Nx©Lý"), DecodeString("PvBHdI+?1#;'\r\u0010\u0011íááýîåÅÖì®«§»·\u0086\u008E¼\u009DnsgzrP", "ËÙ,F¨"), 0);
			AddOption(box, displayCheck10, true);

			AddSectionHeader(box, DecodeString("ðÒ£¥¿°ðµ\u009E\u0096\u009Cg{uy}@_\u001Du1<&93\u0017", "îÅÚ%¥\t\u00AD|"), false);
			displayCheck11 = CreateCheckBox(SettingsPage.Display, DecodeString("\r9$>1\u000B\u001F", ")»{á!½«\u001Få"), DecodeString("", "'51\u00AD@Ü\t©ò"), 0);
			AddOption(box, displayCheck11, true);
			displayCheck12 = CreateCheckBox(SettingsPage.Display, DecodeString("", "\u0087{Ì\u0097"), DecodeString("", "\u0006/Â'\u001DéM"), 0);
			AddOption(box, displayCheck12, true);
			displayCheck13 = CreateCheckBox(SettingsPage.Display, DecodeString("", "óüyX8!\u0082t"), DecodeString("(\u0005\u0003\u0011×éýûÌÁÁÑñ\u00AD¥¹ª", "8Ê×\u008E\u0083:Döó4ÎÁÑ¤"), 0);
			AddOption(box, displayCheck13, true);
			displayCheck14 = CreateCheckBox(SettingsPage.Display, DecodeString("\u000B;&0\u000F\t\u001D", "®¤-Ã?ù"), DecodeString("", ""), 0);
			AddOption(box, displayCheck14, true);
			displayCheck15 = CreateCheckBox(SettingsPage.Display, DecodeString("ò´¿»¶\u008E\u0094", ""), DecodeString("", ""), 0);
			AddOption(box, displayCheck15, true);
			displayCheck16 = CreateCheckBox(SettingsPage.Display, DecodeString("", "µ\u009E?G÷Ùh"), DecodeString("<\u0012ðïãìÓÏÃßî²¦¾\u0092¦\u0091\u009E\u0092\u0099vJx~rAx[U4/'\"", "ò%(5õ4\u00A0ðJ"), 0);
			AddOption(box, displayCheck16, true);

			// box moves to the right column, which gets its own header flagged true.
			box = displayRight;
			AddSectionHeader(box, DecodeString("VpAKAR\u0012\u001384>:\u0014\u0008\u001A\u0018çú¾Ó÷ÖÜßÛ¸", ""), true);
			displayCheck17 = CreateCheckBox(SettingsPage.Display, DecodeString("òÔ·»¾¸\u0099", ""), DecodeString("", ""), 0);
			AddOption(box, displayCheck17, true);
			displayCheck18 = CreateCheckBox(SettingsPage.Display, DecodeString("<\u0016õýøúÛ", "\u0003Ã§\n#!"), DecodeString("ãÝÑ¢¨¦\u008E\u008C\u008D\u0095\u0085\u008Debf~cZyC_)%0)", "SL4Ýugú$â1\u008E"), 0);
			AddOption(box, displayCheck18, true);
			displayCheck19 = CreateCheckBox(SettingsPage.Display, DecodeString("Ó÷ÖÜßÛ¸", "uþ/ójSáQJ\u009D0"), DecodeString("ÃÿñÒáÒÈª¬\u00A0¡³", "ÝÒèö\u0019¾\u001C\\ûÚ"), 0);
			AddOption(box, displayCheck19, true);
			displayCheck20 = CreateCheckBox(SettingsPage.Display, DecodeString("¼it~y}Z", ""), DecodeString("", "½ô<Þ\u008C\u0019"), 0);
			// A left margin of 20 sets displayCheck20 in under displayCheck19.
			displayCheck20.MarginLeft = 20;
			AddOption(box, displayCheck20, true);

			AddSectionHeader(box, DecodeString("\u0080¢³µ\u008F\u0080À¥\u008EamwkEIMPOm\u001F\"=-/\u0003\0\u001Eðïñôû", "æ8bC\u000Eç(Î8ê"), false);
			displayCheck21 = CreateCheckBox(SettingsPage.Display, DecodeString("", "I\u009B½3í¼)"), DecodeString("", ""), 0);
			AddOption(box, displayCheck21, true);
			displayCheck22 = CreateCheckBox(SettingsPage.Display, DecodeString("", "¨Û®\rÉq\u008A@"), DecodeString("", "\u0092F²g;WxY"), 0);
			AddOption(box, displayCheck22, true);
			displayCheck23 = CreateCheckBox(SettingsPage.Display, DecodeString("7\u001A\u0015\u00057ëøöèÇÉÌÓ", ""), DecodeString("ÅûÖØÜÈ¤\u008Bº¤®\u008B\u0099³\u0097e[ldrHG\0", "6´\u0088$\u0080âí"), 0);
			AddOption(box, displayCheck23, true);

			// CreateLabel takes a page, two texts and OnTextOptionChanged, and returns a widget.
			// Margins of 3 above and below space it from its neighbours.
			var displayLabel1 = CreateLabel(SettingsPage.Display, DecodeString("", ""), DecodeString("ÎïÿìöÉÃÑß\u0096¡¿¢¹\u008D\u0098½\u009Bolc", "fæäQ:\u0080z?"), OnTextOptionChanged);
			displayLabel1.MarginBottom = 3;
			displayLabel1.MarginTop = 3;
			AddOption(box, displayLabel1, true);
			// displayCombo6 is packed with AddOption rather than AddComboRow, so no change handler
			// is passed for it in this method. Its left margin of 20 places it under the label
			// above.
			displayCombo6 = CreateComboBox();
			displayCombo6.MarginLeft = 20;
			displayCombo6.Items.Add(Localization.GetText(DecodeString("", "9é\u001C$æ"), 1, false));
			displayCombo6.Items.Add(Localization.GetText(DecodeString("\u000E893\t\nZ+ðìöòìÀÂÐß²æ\u0082³³\u0090\u0082\u009D\u0097dl[~rQLZM\u000E&#0/", ""), 2, false));
			displayCombo6.Items.Add(Localization.GetText(DecodeString("", "8_á\u008DÓÄoÀ!L"), 3, false));
			AddOption(box, displayCombo6, true);

			var displayLabel2 = CreateLabel(SettingsPage.Display, DecodeString("ÊÕÈÆò¬½µ¥¸\u0084\u008F\u0096", "Áºâ@?t\u008CµZ"), DecodeString("ÔòÌÏØÓ¯¯\u0083¿³\u008F\u0098»\u0097Og{sn", "®ªòKhì\u0093ª"), OnTextOptionChanged);
			displayLabel2.MarginBottom = 3;
			displayLabel2.MarginTop = 3;
			AddOption(box, displayLabel2, true);
			// displayCombo7 follows the same pattern with two items, placed under displayLabel2.
			displayCombo7 = CreateComboBox();
			displayCombo7.MarginLeft = 20;
			displayCombo7.Items.Add(Localization.GetText(DecodeString("", "Ä\u0008w\u009CÛ|i\\5\u007F±\r°"), 1, false));
			displayCombo7.Items.Add(Localization.GetText(DecodeString("ÆàñûñÂ\u0082ãÈ¤®ª¤¸\u008A\u0088\u0097\u008A/Kc\u007F~OB\\^\u000C. >/*\u0004?\u0017\u000Bãþ", "\u0003ñ[2åDÌ\u0083i`½\u0007â¨´\u00A0"), 2, false));
			AddOption(box, displayCombo7, true);

			AddSectionHeader(box, DecodeString(":ìíÿõÆ\u0086ÿÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086ÒTy{wTN@R", ""), false);
			displayCombo8 = CreateComboBox();
			// One item is added per font family, in the order the catalog lists them; Select keeps
			// only each family's Name.
			foreach (string fontName in Ixlerio.FontCatalog.Current.Families.Select(family => family.Name)) {
				displayCombo8.Items.Add(fontName);
			}
			// The font combo and the combo after it both report changes through
			// OnListOptionChanged.
			AddComboRow(box, displayCombo8, SettingsPage.Display, DecodeString("¨rn`auMM", "PAç\u007Fþ"), DecodeString("ÑéèóÎÍÑ×", "ÌJ¸±Øª4"), OnListOptionChanged, 20);
			displayCombo9 = CreateComboBox();
			displayCombo9.Items.Add(Localization.GetText(DecodeString("çÃÐÔÐ¡ã\u0084©\u0087\u008F\u0095\u0085\u009Bhnqh\u000Cy_EJ7-:.", "\u009BDÛçëÅúb×\u0092"), 0, false));
			displayCombo9.Items.Add(Localization.GetText(DecodeString("@bsuO@\0eN&,4*:\u0008\u000E\u0011\u0008¬ÅñùúÖÏÒÊ¤", "Go\u009F\u00ADôt"), 0, false));
			AddComboRow(box, displayCombo9, SettingsPage.Display, DecodeString("", ""), DecodeString("»\u0093\u009EdG}\u007FxJ_SM)( ", ""), OnListOptionChanged, 20);

			displayCheck24 = CreateCheckBox(SettingsPage.Display, DecodeString("/ôäúïËÇ×", ""), DecodeString("AauqQOWm)3\"0", ""), 0);
			AddOption(box, displayCheck24, true);
			displayCheck25 = CreateCheckBox(SettingsPage.Display, DecodeString("", "\u0019ÆªB."), DecodeString("0îäâàøÆæÐÚÚª", "\u0003\u0098º#¡"), 0);
			AddOption(box, displayCheck25, true);
			displayCheck26 = CreateCheckBox(SettingsPage.Display, DecodeString("", "yÒÀÃÙæ^¦\u0010\u008Fq"), DecodeString("IimyiGO}QQ->\u00155\u0006$\u0015\u0019\nìãýé", "b'\u0094áC^ï{Æ(¥"), 0);
			AddOption(box, displayCheck26, true);
			displayCheck27 = CreateCheckBox(SettingsPage.Display, DecodeString("¼\u0081\u0093l}yyy", ""), DecodeString("", "ó\nõè=\u007F\u008D"), 0);
			AddOption(box, displayCheck27, true);
			displayCheck28 = CreateCheckBox(SettingsPage.Display, DecodeString("HmOC@R,.", "ÕB¼C\u000F³î'³"), DecodeString("BuGEFyQ\"\u0002&+\n\u0008\u001E", "ñ¨O+\u0007e\u009EØ"), 0);
			AddOption(box, displayCheck28, true);
			displayCheck29 = CreateCheckBox(SettingsPage.Display, DecodeString("¨rn`auMM", ""), DecodeString("ÙïÔÃÓ×\u0088¢¯±¹\u0091", ""), 0);
			AddOption(box, displayCheck29, true);

			AddSectionHeader(box, DecodeString("ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐEa}k@FQEZ", "¬C\u0014|Å·ë"), false);
			displayCheck30 = CreateCheckBox(SettingsPage.Display, DecodeString("PvHXMY\\6/", ""), DecodeString("ThdwCJUbl\t", "Ñõ÷Fº"), 0);
			AddOption(box, displayCheck30, true);
			displayCheck31 = CreateCheckBox(SettingsPage.Display, DecodeString("", ""), DecodeString("ÃûÒÜÊáÔ°£½¬\u0094¡\u0081\u0087\u0091e\u007FfpN@", ""), 0);
			AddOption(box, displayCheck31, true);
			displayCheck32 = CreateCheckBox(SettingsPage.Display, DecodeString("ÃëçåþÌËÃÜ", "âE+-æØü"), DecodeString("", "W²Çêëý¸\u0081¢Ö"), 0);
			AddOption(box, displayCheck32, true);

			// Advanced
			var advancedBox = new VBox { Spacing = 0 };
			advancedBox.Margin = 15;
			// The Advanced tab begins here, and box switches to advancedBox.
			var advancedTab = tabs.AddTab(Localization.GetText(DecodeString("[OLXT%g\0%;\u0003\t\u0001\u001Fïëêå³÷ÒÁÍ¥ª", ""), 0, false), advancedBox);
			box = advancedBox;
			AddSectionHeader(box, DecodeString("QuBF^_\u0011\u0016?1=\u0007\u001B\u0015\u0019\u001Dàÿ½ÏÑÌÎÂØ·", "ÝÖ\u008DÒ}óu"), true);

			advancedCombo1 = CreateComboBox();
			advancedCombo1.Items.Add(Localization.GetText(DecodeString("", "y¢\u000B\u0097Tò_\u0095"), 0, false));
			advancedCombo1.Items.Add(Localization.GetText(DecodeString("©\u009D\u009Aoev6OTHR^0,>4;\u0016B<\u0014íñÉäøÁþÂÝ¡³«¦", ""), 0, false));
			advancedCombo1.Items.Add(Localization.GetText(DecodeString("øª«½·¸È½\u0086\u009Eeoc}qEHG\u0015\u000C,&2,", "Á\u000B\"ÍðÊ"), 0, false));
			// Each combo on this tab, apart from any added later with another handler, reports
			// changes through OnTextOptionChanged.
			AddComboRow(box, advancedCombo1, SettingsPage.Advanced, DecodeString("", "²J\u00155¿\u0008"), DecodeString("n\\^!\"\u00168,0\u001C\u0017\u001BõíüÙó÷ßÓË´²¾", ""), OnTextOptionChanged, 20);

			advancedCombo2 = CreateComboBox();
			// Enum ToString yields the member name, so these items show the names Local, Cloud and
			// Hybrid without localization.
			advancedCombo2.Items.Add(Options.StorageMode.Local.ToString());
			advancedCombo2.Items.Add(Options.StorageMode.Cloud.ToString());
			advancedCombo2.Items.Add(Options.StorageMode.Hybrid.ToString());
			// The Server item is added only when a server id is set and that server's entry
			// reports SupportsServerStorage.
			if (AppGlobals.ServerId != WelreLio.Model.Hosting.ServerOption.NoServerId) {
				// Single throws InvalidOperationException when no option, or more than one option,
				// has this id, so ServerOptions must hold exactly one match for
				// AppGlobals.ServerId.
				if (AppGlobals.Configuration.ServerOptions.Single(option => option.Id == AppGlobals.ServerId).SupportsServerStorage) {
					advancedCombo2.Items.Add(Options.StorageMode.Server.ToString());
				}
			}
			AddComboRow(box, advancedCombo2, SettingsPage.Advanced, DecodeString("!\u000Bæèäòí", "BxbW9/õ"), DecodeString("º\u0086\u0099dxvYIIAXX(", ""), OnTextOptionChanged, 20);

			// On macOS only, a header, advancedCheck1 and a note are added. Elsewhere this method
			// leaves advancedCheck1 unassigned.
			if (Platform.IsMac) {
				AddSectionHeader(box, DecodeString("~()#9:J;\0\u001CæâüðòÀÏÂ\u0096ï£¿²´\u0090\u0084\u0091\u0099\u009Dc", "ÓÔ\u001Bvï ú"), false);
				advancedCheck1 = CreateCheckBox(SettingsPage.Advanced, DecodeString("", ""), DecodeString("íÚÒ°¯£®º£\u0083\u0091\u0089ds", ""), 0);
				AddOption(box, advancedCheck1, true);
				AddNote(box, DecodeString("µ\u0091akar2sXT^Z4(:8\u0007\u001A^4\u0011ëÿöè×ÍêØØ¶¬«\u009C\u0098\u0097\u0082\u0094\u0095jnv", "BR#:¢õ;Å"));
			}

			AddSectionHeader(box, DecodeString("^HICYZj\u001B <\u0006\u0002\u001C\u0010\u0012àïâ¶ÓÉÎÕ×«³±£·\u008A\u0082", ""), false);
			languageCombo = CreateComboBox();
			// Entries follow the order of Localization.Languages.
			foreach (string language in Localization.Languages) {
				// For the default language, GetText receives one string made of a DecodeString
				// result with Localization.DefaultLanguage appended. Any other language shows
				// CultureInfo.EnglishName, and a name that CultureInfo does not recognize raises
				// CultureNotFoundException.
				languageCombo.Items.Add(language == Localization.DefaultLanguage
					? Localization.GetText(DecodeString("ëßÜ¨¤µ÷°\u0095\u008B\u0093\u0099vn|zET\0", "") + Localization.DefaultLanguage, 0, false)
					: new CultureInfo(language).EnglishName);
			}
			AddComboRow(box, languageCombo, SettingsPage.Advanced, DecodeString("", "-=Ó\u0085£eHqN"), DecodeString("¦\u0098\u0089`~u{BMcWS#>3>\u0005", "¨½à¨\u000BªÞ"), OnTextOptionChanged, 20);

			spellingLanguageCombo = CreateComboBox();
			// Spell-checker languages are handled the same way. The default test still compares
			// against Localization.DefaultLanguage.
			foreach (string language in Ixlerio.SpellChecker.Languages) {
				spellingLanguageCombo.Items.Add(language == Localization.DefaultLanguage
					? Localization.GetText(DecodeString("¾kh|xy\u000B|A_'-=33\u0007\u000E\u0001W", "") + Localization.DefaultLanguage, 0, false)
					: new CultureInfo(language).EnglishName);
			}
			AddComboRow(box, spellingLanguageCombo, SettingsPage.Advanced, DecodeString("", "|W\u0013Ï_(¸÷I"), DecodeString("ãÇÛ©\u00A0°²\u0084\u008B\u0084º\u009Ckkf{FM", "d5\u009Fw÷"), OnTextOptionChanged, 20);
			// On macOS the combo is filled but made insensitive, and a note is placed below it.
			if (Platform.IsMac) {
				spellingLanguageCombo.Sensitive = false;
				AddNote(box, DecodeString("ÿ«¨¼¸¹Ë¼\u0081\u009FdlbrpFI@\u0014\u000C),\u0005-\u0001\u0007\u001E\u001AèâíþÙÛÚÝÙÖ¨¨°", "±#\u001DÉñØ6ã\u009Dt¤<3é"));
			}

			AddSectionHeader(box, DecodeString("`BSU/ `\u0005.\u0006\u000C\u0014\n\u001Aèîñè\u008CúÄØÌ¤«¶", ""), false);
			AddNote(box, DecodeString("þ¨©£¹ºÊ»\u0080\u009Cgm}ssGNA\u0017\u00025/<2%\u0005\u001D\u001C\u001AôÁûøÃÝÙØÐ", "\u0013<ów"));

			// Each folder row holds an indented read-only path field, 400 wide, and a button.
			var folderRow1 = new HBox { MarginLeft = 20 };
			folderEntry1 = new TextField();
			folderEntry1.WidthRequest = 400;
			if (Platform.IsMac) {
				folderEntry1.MarginTop = 5;
				folderEntry1.MarginBottom = 7;
			}
			// ReadOnly blocks typing, so the shown path changes only when code sets it.
			folderEntry1.ReadOnly = true;
			folderRow1.PackStart(folderEntry1);
			folderButton1 = new ActionButton(Localization.GetText(DecodeString("Hz{MGH\u0018m6.4<\u0012\u0002\0\u0016\u0019ð¤ÂýóÃÎÀý\u00AD¥´²¬", "6õ\u008CS\u008FÂ9"), 0, false));
			folderRow1.PackStart(folderButton1);
			// advancedBox is the same object as box, so rows added under either name keep their
			// on-screen order.
			advancedBox.PackStart(folderRow1);

			var folderOptionRow = new HBox { MarginLeft = 20 };
			advancedCheck2 = CreateCheckBox(SettingsPage.Advanced, DecodeString("", "òn\u0008aa8q%¯f\u008A|\u0092ø"), DecodeString("", "\u0012àödÓ%µ"), 0);
			folderOptionRow.PackStart(advancedCheck2);
			advancedBox.PackStart(folderOptionRow);
			// The extra 5 pixels below this row apply on Windows only; the proxy and integration
			// rows below use the same rule.
			folderOptionRow.MarginBottom = Platform.IsWindows ? 5 : 0;

			var folderRow2 = new HBox { MarginLeft = 20 };
			folderEntry2 = new TextField();
			folderEntry2.WidthRequest = 400;
			if (Platform.IsMac) {
				folderEntry2.MarginTop = 5;
				folderEntry2.MarginBottom = 7;
			}
			folderEntry2.ReadOnly = true;
			folderRow2.PackStart(folderEntry2);
			folderButton2 = new ActionButton(Localization.GetText(DecodeString("2\u0014åçýþ\u008E÷ÜÐÚ¦¸´¶¼\u0083\u009EÚ¨fft{k`BX_';", ""), 0, false));
			folderRow2.PackStart(folderButton2);
			advancedBox.PackStart(folderRow2);

			AddSectionHeader(box, DecodeString("", "\\Î¦e/\u0003\u0008Ó"), false);
			// The proxy block is a check box row, a host and port row indented by 40, an
			// authentication check box row, and a user and password row indented by 40.
			var proxyRow = new HBox { MarginLeft = 20 };
			proxyCheck = CreateCheckBox(SettingsPage.Advanced, DecodeString("", ""), DecodeString("\r,\u0003=\u0006\u0014úðÃòìÓÉÁ", "!²Ñ²8´!\u0005!À"), 0);
			proxyRow.PackStart(proxyCheck);
			advancedBox.PackStart(proxyRow);
			proxyRow.MarginBottom = Platform.IsWindows ? 5 : 0;

			var proxyServerRow = new HBox { MarginLeft = 40 };
			proxyHostLabel = new InfoLabel(Localization.GetText(DecodeString("", "[ï\u00AD#Á\u009B\u0084!L§°"), 0, false));
			proxyServerRow.PackStart(proxyHostLabel);
			proxyHostEntry = new TextField { WidthRequest = 300 };
			proxyServerRow.PackStart(proxyHostEntry);
			proxyPortLabel = new InfoLabel(Localization.GetText(DecodeString("", "[û\u00AD2"), 0, false));
			proxyServerRow.PackStart(proxyPortLabel);
			// The port field is only 45 wide, next to the 300-wide host field.
			proxyPortEntry = new TextField { WidthRequest = 45 };
			proxyServerRow.PackStart(proxyPortEntry);
			advancedBox.PackStart(proxyServerRow);

			var proxyAuthRow = new HBox { MarginLeft = 20 };
			proxyAuthCheck = CreateCheckBox(SettingsPage.Advanced, DecodeString("", "uOç'ä8Óç?"), DecodeString("OTBLB\u0010,!\"7\u0017\t\0;ôüçóóÐÂÑØ´®¡»", "÷V\u0016º\u001D\u000C7èÖ"), 0);
			proxyAuthRow.PackStart(proxyAuthCheck);
			advancedBox.PackStart(proxyAuthRow);
			proxyAuthRow.MarginBottom = Platform.IsWindows ? 5 : 0;

			var proxyCredentialsRow = new HBox { MarginLeft = 40 };
			// The credentials row follows the same label-then-field layout as the host and port
			// row.
			proxyUserLabel = new InfoLabel(Localization.GetText(DecodeString("", "\u0087KHÁqm`½°"), 0, false));
			proxyCredentialsRow.PackStart(proxyUserLabel);
			proxyUserEntry = new TextField { WidthRequest = 180 };
			proxyCredentialsRow.PackStart(proxyUserEntry);
			proxyPasswordLabel = new InfoLabel(Localization.GetText(DecodeString("\u0008:;\r\u0007\u0008X-öîôüÒÂÀÖÙ°ä\u0081ª°\u009E\u0094¤\u009ApyfwmB", ""), 0, false));
			proxyCredentialsRow.PackStart(proxyPasswordLabel);
			// PasswordField hides typed characters, unlike the TextField used for the user name.
			proxyPasswordEntry = new PasswordField { WidthRequest = 180 };
			proxyCredentialsRow.PackStart(proxyPasswordEntry);
			advancedBox.PackStart(proxyCredentialsRow);

			// Accounts
			accountPanel = new AccountPanel(this);
			var accountTab = tabs.AddTab(Localization.GetText(DecodeString("£\u0087\u0094\u0090kl<IRBHPN&$2=,H&\u0011\u0002àæñåú", "^jÉU\u008FU\u0095¶k9Û"), 0, false), accountPanel);
			// Reload runs each time the Accounts tab is selected, so the panel's contents are
			// refreshed on every visit, not only at build time.
			accountTab.Selected += (s, e) => { accountPanel.Reload(); };

			// Integration
			var integrationBox = new VBox { Spacing = 0 };
			integrationBox.Margin = 15;
			var integrationTab = tabs.AddTab(Localization.GetText(DecodeString("", ""), 0, false), integrationBox);
			// The Integration tab begins here, and box switches to integrationBox.
			box = integrationBox;
			AddSectionHeader(box, DecodeString("uQ^*\"3u2\u001B\u0015\u0011\u001B÷éýùÄÛ\u0081ùË¡¹¤°\u0085\u0090", "\u0084\u0003®ú¼¤¾#\u0008vvx@v"), true);
			AddNote(box, DecodeString("Uq~JBS\u0015\u0012;51;\u0017\t\u001D\u0019äû¡ÓåÔÎÀÐ\u00AD¢\u00A0¡½\u008F¯\u0089\u0088lfg{yG", " Ù\u0089\u008DOß=?Ã"));

			AddSectionHeader(box, DecodeString("aERV./a\u0006/\u0001\r\u0017\u000Båéíðï\u008DëØëÚ²¹½µ\u0085\u009A", "ÇÞt\n\u001Cg2\u008E("), false);
			integrationCombo = CreateComboBox();
			// OptionItem pairs an IntegrationMode value with a DecodeString label, three items in
			// all.
			integrationCombo.Items.Add(new OptionItem(Options.IntegrationMode.Basic, DecodeString("t2=9:7\u001F\t\u0017Z©Åæî½ËÍ\u0092þ\u0090\u0093ãæòÖÅÅÑ", "KZ\u0081\u00142}9")));
			integrationCombo.Items.Add(new OptionItem(Options.IntegrationMode.Standard, DecodeString("", ".,Mx;\u001BelÓØË")));
			integrationCombo.Items.Add(new OptionItem(Options.IntegrationMode.Full, DecodeString("6(+«¹", "B)u\u0090K}\u0086")));
			// The row returned by AddComboRow is kept in integrationComboRow so other members can
			// reach the whole row, not just the combo.
			integrationComboRow = AddComboRow(box, integrationCombo, SettingsPage.Integration, DecodeString("]JyTLK/#3(", ""), DecodeString("û¨\u0085\u00A0²¸\u0088", "½kÊÆ\"\u0017\u0014"), OnListOptionChanged, 20);

			var integrationLinkRow = new HBox { MarginLeft = 20 };
			integrationCheck1 = CreateCheckBox(SettingsPage.Integration, DecodeString("", ""), DecodeString("\u0005$;&\u0019\0\u000EîåÀæøÊêÛò¥¾", "ëø\u0004gé¸,ü"), 0);
			integrationLinkRow.PackStart(integrationCheck1);
			// This link sits beside integrationCheck1 in one indented row, like the link rows on
			// the Editing and Display tabs.
			var integrationLink = new LinkLabel {
				Text = Localization.GetText(DecodeString("+\u001F\u001Cèäõ·ðÕËÓÙ±¯¿»º\u0095Ã¡\u0088fIdkkI@{K''\u0011>\u0015\0\u0015", "^c]P×\rô\u001Cl"), 1, false),
				VerticalPlacement = WidgetPlacement.Center,
				MarginLeft = 5,
				Visible = true
			};
			integrationLink.NavigateToUrl += (s, e) => {
				// Each activation opens a DecodeString address through UrlLauncher.Open.
				UrlLauncher.Open(DecodeString("", ""), true);
			};
			integrationLinkRow.PackStart(integrationLink);
			box.PackStart(integrationLinkRow);
			integrationLinkRow.MarginBottom = Platform.IsWindows ? 5 : 0;

			// The label and entry row is indented by 40, one level deeper than the check box row
			// above it.
			var integrationEntryRow = new HBox { MarginLeft = 40 };
			integrationLabel = new InfoLabel(Localization.GetText(DecodeString("", "ô\u009Cv\u008C"), 0, false));
			integrationEntryRow.PackStart(integrationLabel);
			integrationEntry = new TextField { WidthRequest = 300 };
			integrationEntryRow.PackStart(integrationEntry);
			box.PackStart(integrationEntryRow);

			AddSectionHeader(box, DecodeString("¹lm\u007FuF\u0006\u007FDX\". <\u000E\u0004\u000B\u0006R×øþíýÊÈÇÓ\u00AD¦¤¾°\u0082", "q\u001B\u0082î\u0087ÄÊ(±û"), false);
			AddNote(box, DecodeString("EanzrC\u0005bK%!+'9\r\t\u0014\u000BQÒÿûîÀÅÕÄÖª£§³\u008F\u008Fª\u008E\u008DimztDL", ""));
			// The two check boxes are each followed by a note, so notes and options alternate down
			// the tab.
			integrationCheck2 = CreateCheckBox(SettingsPage.Integration, DecodeString("", "Ì\u0083[þ"), DecodeString("", ""), 0);
			AddOption(box, integrationCheck2, true);
			AddNote(box, DecodeString("òÔ¥§½¾Î·\u009C\u0090\u009AaywwCB]\u001Bx*90:3\u0003%\u0015\tæþñåû÷ÉÝÞ¤º¦¸º¡\u0093\u0082\u0095`aasy", "C8zÀØõ\u009DM)m"));
			integrationCheck3 = CreateCheckBox(SettingsPage.Integration, DecodeString("", ""), DecodeString("", "ñåì\u0082ÒÛJM6ÙÚû"), 0);
			AddOption(box, integrationCheck3, true);
			AddNote(box, DecodeString("ú¬\u00AD¿µ\u0086Æ¿\u0084\u0098cia\u007FOKJE\u0013\0\"!8\u0002\u000B\u000B!\u0013ÇåÝñìÒèÌË®¨¹¹»\u0081", "\"7\n[ß\u009C\u0085"));

			// General is the default. Only the five other pages tested below change it, so any
			// other initialPage value leaves General selected.
			tabs.SelectedTab = generalTab;
			if (initialPage == SettingsPage.Editing) {
				tabs.SelectedTab = editingTab;
			} else if (initialPage == SettingsPage.Display) {
				tabs.SelectedTab = displayTab;
			} else if (initialPage == SettingsPage.Advanced) {
				tabs.SelectedTab = advancedTab;
			} else if (initialPage == SettingsPage.Accounts) {
				tabs.SelectedTab = accountTab;
			} else if (initialPage == SettingsPage.Integration) {
				tabs.SelectedTab = integrationTab;
			}

			// The flag is set only after every widget exists and the starting tab is chosen, so
			// code that checks it sees false throughout the build.
			isInitialized = true;
			// When a tab background is set, a timer fires after 50 milliseconds and queues a
			// repaint of the tab view.
			if (tabBackground is not null) {
				Application.TimeoutInvoke(50, () => {
					tabs.QueueDraw();
					// Returning false stops Xwt from repeating the timeout, so the repaint is
					// queued only once.
					return false;
				});
			}
		}
	}
}
