/*
 * Builds the whole preferences window in one pass and leaves the controls in fields of this
 * partial class for other members to read and write. It sets the title and size, installs a
 * SettingsTabView as the window content, and then adds six pages in a fixed order: general, brain,
 * display, advanced, account and assistant. Each page except the account page is a VBox with a
 * margin of 15. The rows on these pages are filled through the shared helpers AddSectionHeader,
 * AddComboRow, AddSliderRow, AddOption and AddNote, with the local `box` naming the container that
 * currently receives rows. After the pages are built, the method selects the tab given by
 * `initialPage`, marks the window initialized and, if a widget is highlighted, schedules one
 * redraw.
 */
using System;
using System.Globalization;
using System.Linq;
using Xwt;
using WelreLio.Core;
using WelreLio.Model;

namespace WelreLio.Preferences
{
	public partial class PreferencesWindow : SettingsWindowBase, ITabbedWindow
	{
		/// <summary>
		/// `initialPage` only decides which tab is selected at the very end, and any value not
		/// matched there, including General, leaves the general page selected. `highlight` decides
		/// whether PrepareHighlight runs and is stored in `highlightText`. Every widget below is
		/// created and placed in the same order on each call, apart from the rows guarded by
		/// Platform, AppState.Features and server checks.
		/// </summary>
		private void InitializeContent(PreferencesPage initialPage = PreferencesPage.General, string highlight = null)
		{
			Title = Localizer.Translate(DecodeString("", "dÀ=¯\u0085íìæ1"), 0, false);
			// The window gets a fixed 600 by 650 size and zero padding. Spacing around the content
			// comes from the margin of 15 set on each page box further down, not from the window
			// itself.
			Width = 600;
			Height = 650;
			Padding = 0;
			tabView = new SettingsTabView();
			// DrawTabBackground is handed to the tab view as its background painter before the tab
			// view becomes the window content.
			tabView.BackgroundPainter = DrawTabBackground;
			Content = tabView;
			// ApplyTheme runs once `tabView` exists and is the window content, but before any page
			// or row has been added to it.
			ApplyTheme();
			// PrepareHighlight runs only when a non-null highlight is passed. It runs before
			// `highlightText` is assigned, so during that call `highlightText` still holds the
			// value it had before this method started.
			if(highlight != null)
			{
				PrepareHighlight();
			}
			// `highlightText` is assigned on every call, so calling with the default null clears
			// any earlier highlight text.
			highlightText = highlight;
			// `box` is the container that every AddSectionHeader, AddComboRow, AddSliderRow,
			// AddOption and AddNote call below targets. It is reassigned for each page and for
			// each column within a page, so a row always lands in whichever container `box` names
			// at the moment of the call.
			VBox box;

			var generalBox = new VBox
			{
				Spacing = 0
			};
			generalBox.Margin = 15;
			// `generalPage` is kept in a local so the selection logic at the end can make it the
			// default tab.
			var generalPage = tabView.AddPage(Localizer.Translate(DecodeString("$\u000E\u000F\u0019\u0013ä¤ÁêúÀÈÆÞ¬ªµ¤ð©\u0083\u009C\u0091CgtQ{@@", "\u001CäôjF:\u0085í"), 0, false), generalBox);
			box = generalBox;
			// The `true` argument here matches the pattern of the whole method: the first
			// AddSectionHeader on each page, or at the top of a column, gets `true`, and every
			// later header gets `false`.
			AddSectionHeader(box, DecodeString("µ\u0091akar2sXT^Z4(:8\u0007\u001A^ \u0017ëèüí", ""), true);
			// Builds two side-by-side columns inside the general box. Both are packed with expand
			// set to true, and each requests its own width, so the left column asks for more room
			// than the right one.
			var generalColumns = new HBox { Spacing = 0 };
			box.PackStart(generalColumns);
			var generalLeft = new VBox { Spacing = 0, WidthRequest = 336 };
			var generalRight = new VBox { Spacing = 0, WidthRequest = 233.33333333333334 };
			generalColumns.PackStart(generalLeft, true);
			generalColumns.PackStart(generalRight, true);
			// The number of entries in generalCombo1 depends on AppState.Features.IsAvailable().
			// When it returns true the combo holds three entries; when it returns false it holds
			// two. Any code that maps selection indexes to settings has to allow for this: index 0
			// names the first entry in the first case and the second entry in the second case.
			generalCombo1 = CreateComboBox();
			if(AppState.Features.IsAvailable())
				generalCombo1.Items.Add(Localizer.Translate(DecodeString("õÑÞª¢³õ²\u009B\u0095\u0091\u009BthzxGZ\u001EvK1#", "ðxcä\u0015¹±d"), 0, false));
			generalCombo1.Items.Add(Localizer.Translate(DecodeString("", ""), 0, false));
			generalCombo1.Items.Add(Localizer.Translate(DecodeString("", "Ø»Gr0dÞ"), 0, false));
			// Each AddComboRow call on the general page passes the shared `generalLabels` group
			// and a final width value of 20. The rows on the brain, display, advanced and
			// assistant pages pass their own label groups instead.
			AddComboRow(generalLeft, generalCombo1, PreferencesPage.General, DecodeString("ÁèÇÛùÙÊ\u00A0¾µ»\u0082\u008D", ""), DecodeString("'\u0012äåê", "~»\u001B\u001EÔ_Ì\u0003!5Kµ"), generalLabels, 20d);
			// Every CreateCheckBox call in this method passes 0 as its last argument, together
			// with a page tag and two DecodeString results.
			generalCheck1 = CreateCheckBox(PreferencesPage.General, DecodeString("ÎÑÌÂþÐ±©¡¼\u0080\u008B\u008A", ""), DecodeString("J\u007FznDOGm(&+9*0\u0002\u0006\u0015å", ""), 0);
			// This check is the only one in the right-hand general column that gets an explicit
			// bottom margin of 5.
			generalCheck1.MarginBottom = 5;
			// This check is passed `Platform.IsMac` as the last AddOption argument rather than the
			// literal `true` used for most rows, so the call differs by platform.
			AddOption(generalRight, generalCheck1, Platform.IsMac);
			generalCheck2 = CreateCheckBox(PreferencesPage.Brain, DecodeString("", ""), DecodeString("ZpDBlG]*$\u001F92\u0003$\u001A/ãë", "\u008Fr,ãÒK\u001F"), 0);
			AddOption(generalRight, generalCheck2, true);
			AddSectionHeader(box, DecodeString("\u0008:;\r\u0007\u0008X-öîôüÒÂÀÖÙ°ä\u0081´º\u009E", "¦*g\u0014¹¶"), false);
			generalCombo2 = CreateComboBox();
			generalCombo2.Items.Add(Localizer.Translate(DecodeString("`BSU/ `\u0005.\u0006\u000C\u0014\n\u001Aèîñè\u008CçßÅÓ¤\u00A0", ""), 0, false));
			generalCombo2.Items.Add(Localizer.Translate(DecodeString("þ¨©£¹ºÊ»\u0080\u009Cgm}ssGNA\u0017\u000F2:95\r\u000F", "0¢\u008C[OÜ)f\u0088"), 0, false));
			generalCombo2.Items.Add(Localizer.Translate(DecodeString("YMJ^V'i\u001E'9\u0005\u000F\u0003\u001D\u0011åèçµïÀÞÓó¤¼", "âÁ·ÀtÂô\u0018¯O"), 0, false));
			generalCombo2.Items.Add(Localizer.Translate(DecodeString("", "\u000B¢ÙE\n&\r"), 0, false));
			AddComboRow(box, generalCombo2, PreferencesPage.General, DecodeString("cV$0", "1\u009F\u0095Ì<§·"), DecodeString("dBHTI/>\u001D9&\t\u0018\0", ""), generalLabels, 20d);
			// generalSlider1 runs from 0 to 10 and sets no StepIncrement, so its step is whatever
			// SettingsSlider uses by default. It is added without a value label, unlike the two
			// sliders that follow.
			generalSlider1 = new SettingsSlider
			{
				MinimumValue = 0,
				MaximumValue = 10,
				MarginTop = 8
			};
			AddSliderRow(box, generalSlider1, PreferencesPage.General, DecodeString("", ""), DecodeString("", "y[\u009Eé"));
			// The delay slider runs from 0 to 20000 in steps of 500. Counting both ends, that
			// gives 41 positions: 0, 500, 1000 and so on up to 20000.
			delaySlider = new SettingsSlider
			{
				MinimumValue = 0,
				MaximumValue = 20000,
				StepIncrement = 500,
				MarginTop = 8
			};
			// The ValueChanged handler is attached before `delayLabel` exists. It only runs on
			// later value changes, so the label is created in time for it.
			delaySlider.ValueChanged += (sender, e) =>
			{
				UpdateDelayLabel();
			};
			delayLabel = new SettingsLabel { WidthRequest = 140 };
			// This explicit call gives `delayLabel` its text right after the label is created.
			// Without it, the label would stay empty until the user first moved the slider.
			UpdateDelayLabel();
			// Unlike the row for generalSlider1, this AddSliderRow call also receives
			// `delayLabel`, which is the label that UpdateDelayLabel keeps current.
			AddSliderRow(box, delaySlider, PreferencesPage.General, DecodeString("ä×§±", "^%\u000C%³i=\u0081\u0010"), DecodeString("", "n¦lÅ!/&c¿q\u00AD\u0083¨"), delayLabel);
			AddSectionHeader(box, DecodeString("ËÿüÈÄÕ\u0097\u0090µ«³¹\u0091\u008F\u009F\u009Bet AtL_VPK5", "\u0004¡Î\u001Bó*<"), false);
			// The percent slider runs from 0 to 100 in steps of 1, which gives 101 positions.
			percentSlider = new SettingsSlider
			{
				MinimumValue = 0,
				MaximumValue = 100,
				StepIncrement = 1,
				MarginTop = 8
			};
			percentSlider.ValueChanged += (sender, e) =>
			{
				UpdatePercentLabel();
			};
			percentLabel = new SettingsLabel { WidthRequest = 140 };
			// The first text of `percentLabel` is built here once. It combines the Translate
			// result, a DecodeString piece, FormatSize applied to AppState.Storage.CacheLimit, and
			// a final DecodeString piece. UpdatePercentLabel is not called here, unlike the delay
			// row; the handler above calls it only when the slider value changes.
			percentLabel.Text = Localizer.Translate(DecodeString("¦\u0080\u0091\u009B\u0091a#DiGOUE[+/6)O<\u0007\u0019\u0008ããæÚÏËÛØÒ\u0094£µ¬·", "b\u0086¡X\u0094t"), 0, false) + DecodeString("\0a", "{^^\u0002^R½\u0095öþþÞ>") + $"{FormatSize(AppState.Storage.CacheLimit)}" + DecodeString("\u0016", "");
			AddSliderRow(box, percentSlider, PreferencesPage.General, DecodeString("PvvKL@R-'", "Y\u0007ÖÙ- \u001E²8_\u000F$<y"), DecodeString("\u0095\u00A0\u00A0£º\u008C\u009F±\u0096m}bxJMOFQ", ""), percentLabel);
			// generalSlider2 uses the same 0 to 10 range as generalSlider1 with the default step.
			// The row returned by AddSliderRow is cast to Widget so that its bottom margin can be
			// set to 6.
			generalSlider2 = new SettingsSlider
			{
				MinimumValue = 0,
				MaximumValue = 10,
				MarginTop = 8
			};
			((Widget)AddSliderRow(box, generalSlider2, PreferencesPage.General, DecodeString("ËÎÂÁÜª½£", ""), DecodeString("", ""))).MarginBottom = 6;
			// In this combo, and in several later ones, successive entries pass 1, 2 and 3 as
			// Translate's second argument. The combos in the brain, display, advanced and
			// assistant sections pass 0 for most entries.
			generalCombo3 = CreateComboBox();
			generalCombo3.Items.Add(Localizer.Translate(DecodeString("", "÷\u00161\\XTt"), 1, false));
			generalCombo3.Items.Add(Localizer.Translate(DecodeString("", ""), 2, false));
			generalCombo3.Items.Add(Localizer.Translate(DecodeString("", "à9¼ÐÚÏ"), 3, false));
			AddComboRow(box, generalCombo3, PreferencesPage.General, DecodeString("Va\u007FbyMX@", ""), DecodeString("", "\u0088qPV\u00A0\"lL¨"), generalLabels, 20d);
			generalCombo4 = CreateComboBox();
			generalCombo4.Items.Add(Localizer.Translate(DecodeString("", ""), 1, false));
			generalCombo4.Items.Add(Localizer.Translate(DecodeString("\u001A\u000C\r\u001F\u0015æ¦ßäøÂÎÀÜ®¤«¦ò·\u008B\u0096±ch`EnFYTVK'9=4\u000C", "Ó\u0099þñr\u0011a<"), 2, false));
			generalCombo4.Items.Add(Localizer.Translate(DecodeString("\u0094¾¿\u0089\u0083\u0094ÔR{uq{WI]Y$;a\u0002<\u0003\"\u0011\u0016î×üðïÆÄÅÙË¯¢º", ""), 3, false));
			AddComboRow(box, generalCombo4, PreferencesPage.General, DecodeString("]xxkBDGI", "ÝõgÍE)©"), DecodeString("@zE`SXP\u0015>6)\u0004\u0006\u001B\u0017\tíäü", "ÜJzr~ü"), generalLabels, 20d);
			// A second two-column row, placed 5 below the rows above it. Each column requests 280
			// and is packed with expand set to true. Checks 3 to 6 go into the left column and
			// checks 7 to 10 into the right, four in each.
			var generalChecks = new HBox { Spacing = 0, MarginTop = 5 };
			box.PackStart(generalChecks);
			var generalChecksLeft = new VBox { Spacing = 0, WidthRequest = 280 };
			var generalChecksRight = new VBox { Spacing = 0, WidthRequest = 280 };
			generalChecks.PackStart(generalChecksLeft, true);
			generalChecks.PackStart(generalChecksRight, true);
			generalCheck3 = CreateCheckBox(PreferencesPage.General, DecodeString("ßúöÕÀÆÁÏ", ""), DecodeString("", ""), 0);
			AddOption(generalChecksLeft, generalCheck3, true);
			generalCheck4 = CreateCheckBox(PreferencesPage.General, DecodeString("ÍÈÈÛÒÔ·¹", "\u008C\n&Ü\u0017\u0084O?ÄËCé5"), DecodeString("", ""), 0);
			AddOption(generalChecksLeft, generalCheck4, true);
			generalCheck5 = CreateCheckBox(PreferencesPage.General, DecodeString("", "zc\u0099F7'+("), DecodeString("", ""), 0);
			AddOption(generalChecksLeft, generalCheck5, true);
			generalCheck6 = CreateCheckBox(PreferencesPage.General, DecodeString("àÓ\u00AD¼·¿ª\u0096", "¥xn(\u008B"), DecodeString(",îâãÈËËÜÞÐ¢¿\u009A´", ""), 0);
			AddOption(generalChecksLeft, generalCheck6, true);
			generalCheck7 = CreateCheckBox(PreferencesPage.General, DecodeString("n)':15\u0010\u0018", ""), DecodeString("", " RG¢¤\u001BÒ\u00ADLÀÉ"), 0);
			AddOption(generalChecksRight, generalCheck7, true);
			generalCheck8 = CreateCheckBox(PreferencesPage.General, DecodeString("BuK^UQ44", "EQ%ZºÔ<éB[ó\"1"), DecodeString("", "qã±¸\u0088Ïný¿è¥"), 0);
			AddOption(generalChecksRight, generalCheck8, true);
			generalCheck9 = CreateCheckBox(PreferencesPage.General, DecodeString("HKED_W2>", "\u001C«\u0090ÃÚK"), DecodeString("", "v/±m\u0001"), 0);
			AddOption(generalChecksRight, generalCheck9, true);
			generalCheck10 = CreateCheckBox(PreferencesPage.General, DecodeString("ÎÉÇÚÑÕ°¸", "úõDe¼²ä\u0007s?h«"), DecodeString("ÝüóÞÈÎÓË\u0094¾¾°\u0088\u008C¸\u0094\u0096db|Ay[^", "½ì(µ\u0090X4¦ï¥¢T\u0092º\u0089"), 0);
			// generalCheck10 is the one entry in this grid whose AddOption argument is
			// `Platform.IsMac`; the other seven pass `true`.
			AddOption(generalChecksRight, generalCheck10, Platform.IsMac);
			// This header is followed by a single check, generalCheck11, before the next header
			// begins.
			AddSectionHeader(box, DecodeString("", ""), false);
			generalCheck11 = CreateCheckBox(PreferencesPage.General, DecodeString("´iief", "(4¥öR\u0005l=T\u00A0"), DecodeString("×îÐßÕÓò¬¢¸©", "pÍkêOâ\u0080"), 0);
			AddOption(box, generalCheck11, true);
			AddSectionHeader(box, DecodeString("ÎøùóÉÊ\u009Aë°¬¶²¬\u0080\u0082\u0090\u009Fq'D~s@@ZT$", "\u0089ÇWáÅW(\u0012#[¤"), false);
			generalCheck12 = CreateCheckBox(PreferencesPage.General, DecodeString("ÉÍÆ×Õ©©«", ""), DecodeString("æÂÂÝº¹\u0082°°\u0091¹\u009C\u0094vmylPHhB^,=", ""), 0);
			AddOption(box, generalCheck12, true);
			generalCheck13 = CreateCheckBox(PreferencesPage.General, DecodeString("ÕáâóñÍÅ×", ""), DecodeString("", ""), 0);
			AddOption(box, generalCheck13, true);

			// The brain page repeats the general page's pattern: a VBox with spacing 0 and a
			// margin of 15, added as a tab and then made the target of `box`.
			var brainBox = new VBox
			{
				Spacing = 0
			};
			brainBox.Margin = 15;
			var brainPage = tabView.AddPage(Localizer.Translate(DecodeString("AervNO\u0001fO!-7+\u0005\t\r\u0010\u000F\u00ADÈôðþÐÄÛÉ", "\nJ¦\nKÕµN~ëÌ"), 0, false), brainBox);
			box = brainBox;
			AddSectionHeader(box, DecodeString("", "Íw²ãÎ"), true);
			brainCombo1 = CreateComboBox();
			// The two entry texts are kept in fields as well as being added to the combo. This
			// lets other members of the class work with exactly these strings after construction,
			// for example when matching them against the combo's selected item.
			brainCombo1ItemA = Localizer.Translate(DecodeString("", "V,=è"), 1, false);
			brainCombo1ItemB = Localizer.Translate(DecodeString("", "r¨S®TM\u0006á\u0003Ì\u00A0"), 2, false);
			brainCombo1.Items.Add(brainCombo1ItemA);
			brainCombo1.Items.Add(brainCombo1ItemB);
			AddComboRow(box, brainCombo1, PreferencesPage.Brain, DecodeString("", "Q=íÍã\u0099"), DecodeString("p(\u000E82\u0001\u00021\u0014\nìúöÎÉÇÚÑÕ°", ""), brainLabels, 20d);
			// This row is packed with `box.PackStart` directly instead of through AddOption. Its
			// indent comes from its own MarginLeft of 20, and the check inside it requests a width
			// of 200 before the action button.
			var brainRow = new HBox { MarginLeft = 20 };
			brainCheck1 = CreateCheckBox(PreferencesPage.Brain, DecodeString("\u001B>2\u0011\u000C\u001A\ró", "&½¶´\u001E8*\u0010"), DecodeString("`_BLP+\u0019<4\u0017\u000E\u0018\u0003=êâçÿÙÜâÓÓ±", "òß\u0012>VS"), 0);
			brainCheck1.WidthRequest = 200;
			brainRow.PackStart(brainCheck1);
			brainButton = new ActionButton(Localizer.Translate(DecodeString("x*+=78H=\u0006\u001EäìâòðÆÉÀ\u0094\u0095§¨±±\u0081¨\u009D\u0094liarn", ""), 0, false));
			brainRow.PackStart(brainButton);
			box.PackStart(brainRow);
			brainCheck2 = CreateCheckBox(PreferencesPage.Brain, DecodeString("~YWJ!% (", "ü_\u00985"), DecodeString("", ""), 0);
			AddOption(box, brainCheck2, true);
			brainCheck3 = CreateCheckBox(PreferencesPage.Brain, DecodeString("", ""), DecodeString("ðÛË¯»µ¯\u0087¥\u0091\u0084\u008AE\u007FqzVLTcV*942\u0015", ""), 0);
			AddOption(box, brainCheck3, true);
			brainCheck4 = CreateCheckBox(PreferencesPage.Brain, DecodeString("3\u0006\u001A\täâåë", "ã\u009E\\\u00880"), DecodeString("3\u0011òâÿõÀÌèÄÜ²¢¦¸\u0092\u0094", "[ÇÙz5î\u0080e"), 0);
			AddOption(box, brainCheck4, true);
			AddSectionHeader(box, DecodeString("RtEG]^n\u0017<0:\u0006\u0018\u0014\u0016\u001CãþºØÍÇÄÒÐ±", "\u0012©·¢¿²h<X"), false);
			brainCombo2 = CreateComboBox();
			// brainCombo2ItemA and brainCombo2ItemC pass identical DecodeString arguments and
			// differ only in the number given to Translate (1 versus 3). Whether the two stored
			// strings come out equal therefore depends only on how Translate treats that number.
			brainCombo2ItemA = Localizer.Translate(DecodeString("0\u0012ãåÿð°õÞÖÜ¤ºª¸¾\u0081\u0098Ü¶oL}wzeEV}2(>\u00135\u000F\u000F\u0002", ""), 1, false);
			brainCombo2ItemB = Localizer.Translate(DecodeString("", "O\u009CÍs\u008F\u001BQ©f"), 2, false);
			brainCombo2ItemC = Localizer.Translate(DecodeString("0\u0012ãåÿð°õÞÖÜ¤ºª¸¾\u0081\u0098Ü¶oL}wzeEV}2(>\u00135\u000F\u000F\u0002", ""), 3, false);
			brainCombo2.Items.Add(brainCombo2ItemA);
			brainCombo2.Items.Add(brainCombo2ItemB);
			brainCombo2.Items.Add(brainCombo2ItemC);
			AddComboRow(box, brainCombo2, PreferencesPage.Brain, DecodeString("", ""), DecodeString("", "Ãjªm»^"), brainLabels, 20d);
			brainCheck5 = CreateCheckBox(PreferencesPage.Brain, DecodeString("+\0\u0018\táåæ", ""), DecodeString("", "\u0003\u008A~¨"), 0);
			AddOption(box, brainCheck5, true);
			brainCheck6 = CreateCheckBox(PreferencesPage.Brain, DecodeString("n[U6,>#", "ø\u0014d»\u008B_ÅÏ"), DecodeString("", ""), 0);
			AddOption(box, brainCheck6, true);
			brainCheck7 = CreateCheckBox(PreferencesPage.Brain, DecodeString("ºnf{ssP", "&M\u008DøÄ"), DecodeString("ÄöÊÛòÎµ©¬¾°\u0081\u0085\u0086®imaXrPNAp3\u0002#%(\u001A", "n¨\u001DcÜ¾ÙL\u0017UU"), 0);
			AddOption(box, brainCheck7, true);
			brainCheck8 = CreateCheckBox(PreferencesPage.Brain, DecodeString("\u0003( !9\r\u001E", ""), DecodeString("", "NC)¡$&DP4AOÁ»\u000B"), 0);
			AddOption(box, brainCheck8, true);
			brainCheck9 = CreateCheckBox(PreferencesPage.Brain, DecodeString(".\u001B\u0015öìþã", ""), DecodeString("", ""), 0);
			// A MarginLeft of 20 indents brainCheck9 beneath the check above it. brainCheck11 uses
			// the same indent further down.
			brainCheck9.MarginLeft = 20;
			AddOption(box, brainCheck9, true);
			AddSectionHeader(box, DecodeString("", "éý¦ ²a¿¦"), false);
			brainCombo3 = CreateComboBox();
			brainCombo3ItemA = Localizer.Translate(DecodeString("°\u0092bf~\u007F1v_Q]';59=\0\u001F])éçøÆïÁÝÛÜ·", "ïWgFóBÂH"), 0, false);
			brainCombo3ItemB = Localizer.Translate(DecodeString("\u0001%26\u000E\u000FA&\u000Fáí÷ëÅÉÍÐÏí\u0085¡½±", "B,¬*g"), 0, false);
			brainCombo3.Items.Add(brainCombo3ItemA);
			brainCombo3.Items.Add(brainCombo3ItemB);
			AddComboRow(box, brainCombo3, PreferencesPage.Brain, DecodeString("", ""), DecodeString("PHnXR!\"\u0011#*\u0004\u000F\u001B\u0017äæû", ""), brainLabels, 20d);
			brainCheck10 = CreateCheckBox(PreferencesPage.Brain, DecodeString("", ""), DecodeString("", "#\u0008Añ"), 0);
			AddOption(box, brainCheck10, true);
			brainCheck11 = CreateCheckBox(PreferencesPage.Brain, DecodeString("", "q\u0095c®¡?"), DecodeString("", " 2b)\u001Eç3\u0016Ç"), 0);
			brainCheck11.MarginLeft = 20;
			AddOption(box, brainCheck11, true);
			brainCheck12 = CreateCheckBox(PreferencesPage.Brain, DecodeString("[pHYQU6\u0019\"2(\u000C\t\u0004\t", "eÖÄ\u0017\u001B\u00AD'_¦\u0005·"), DecodeString("TiWEaT^?\01?\u000B\u00081\u0003\näïû÷ÄÆÛÅ", ""), 0);
			AddOption(box, brainCheck12, true);
			brainCheck13 = CreateCheckBox(PreferencesPage.Brain, DecodeString("-\u001A\u0012÷ïÿìÏÔÈÂÒ§¾£", "_\u009F\u008FßDBµ"), DecodeString("", ""), 0);
			AddOption(box, brainCheck13, true);
			brainCheck14 = CreateCheckBox(PreferencesPage.Brain, DecodeString("", "§%Ùô3æÃ"), DecodeString("", "ÞMË&ûÁÏ^?iO("), 0);
			AddOption(box, brainCheck14, true);
			brainCheck15 = CreateCheckBox(PreferencesPage.Brain, DecodeString("", ""), DecodeString("æÇÓÝÛ¢¨°\u009A\u0096\u009D\u0091\u0094\u0096khzor[UAW ;", "G¸x+á"), 0);
			// brainCheck15 is the only check on the brain page whose AddOption argument is
			// `Platform.IsLinux`.
			AddOption(box, brainCheck15, Platform.IsLinux);
			brainCheck16 = CreateCheckBox(PreferencesPage.Brain, DecodeString("", "Þ0e*\u009CÒ&"), DecodeString("", "¤aê4\u0089´w"), 0);
			AddOption(box, brainCheck16, true);
			AddSectionHeader(box, DecodeString("+\u001F\u001Cèäõ·ðÕËÓÙ±¯¿»º\u0095Ã»\u008Fkoc", "\u0004\u000B\u0099Æ"), false);
			// At this point `box` still equals `brainBox`, so these columns follow the last
			// header. The two columns are then made the targets of `box` in turn: two checks go
			// into the left column, and the platform row plus brainCheck20 go into the right.
			var brainColumns = new HBox { Spacing = 0 };
			brainBox.PackStart(brainColumns);
			var brainLeft = new VBox { Spacing = 0, WidthRequest = 280 };
			var brainRight = new VBox { Spacing = 0, WidthRequest = 280 };
			brainColumns.PackStart(brainLeft, true);
			brainColumns.PackStart(brainRight, true);
			box = brainLeft;
			brainCheck17 = CreateCheckBox(PreferencesPage.Brain, DecodeString("ÄæñÅÕ", ""), DecodeString("¯}eq[RFG[O\u000C$\u0010(/\n\u0004\u0017\u001AöàÿùÛÝÅÇ", "ÔüUÕ<g\u008BçW\r\u008BÑ"), 0);
			AddOption(box, brainCheck17, true);
			brainCheck18 = CreateCheckBox(PreferencesPage.Brain, DecodeString("\u008F³¦°®", "Ñ\u008Fbü\u000EÙ¬uà"), DecodeString("\u00A0\u0095\u0083jgxbzvAQC\u0003'4\u00141\u000B\u0018\u0016\u0014õÇáÒòÑÉÞÜ\u0083«§¶·", "}c6Ö\u001AQ"), 0);
			AddOption(box, brainCheck18, true);
			box = brainRight;
			// `brainCheck19` and `brainHelpLink` are only created and assigned on macOS. On every
			// other platform this method leaves those fields untouched, so any code that reads
			// them must cope with their not having been set here.
			if(Platform.IsMac)
			{
				var macRow = new HBox();
				brainCheck19 = CreateCheckBox(PreferencesPage.Brain, DecodeString("", "æ¥¼§Ý"), DecodeString("", ""), 0);
				macRow.PackStart(brainCheck19);
				brainHelpLink = new LinkLabel
				{
					Text = Localizer.Translate(DecodeString("û¯¬¸´\u0085Ç\u00A0\u0085\u009B`hf~LJUD\u0010\u0011#&9\t\r\u001C7\u000EÉäçêÅâØÐÒ·¹", "«ð\u0093\u008FÓ$¨Î"), 1, false),
					VerticalPlacement = WidgetPlacement.Center,
					MarginLeft = 5,
					Visible = true
				};
				// Activating the link calls UrlLauncher.Open with a DecodeString result and
				// `true`. The handler does nothing else.
				brainHelpLink.NavigateToUrl += (sender, e) =>
				{
					UrlLauncher.Open(DecodeString("", "qÈh\\í°U\u001AÍ\u001A0î\u008An®ÊE"), true);
				};
				macRow.PackStart(brainHelpLink);
				// The whole row, with its check and link, goes through AddOption as a single
				// widget rather than each part being added separately.
				AddOption(box, macRow, true);
			}
			brainCheck20 = CreateCheckBox(PreferencesPage.Brain, DecodeString("", ""), DecodeString("", "íï´èä\u001E-v"), 0);
			AddOption(box, brainCheck20, true);

			// The display page holds no direct rows. Everything on it goes into a left and a right
			// column of 280 each, and unlike the earlier pages these columns are packed without
			// the expand argument.
			var displayBox = new VBox
			{
				Spacing = 0
			};
			displayBox.Margin = 15;
			var displayPage = tabView.AddPage(Localizer.Translate(DecodeString("", ""), 0, false), displayBox);
			box = displayBox;
			var displayColumns = new HBox { Spacing = 0 };
			displayBox.PackStart(displayColumns);
			var displayLeft = new VBox { Spacing = 0, WidthRequest = 280 };
			var displayRight = new VBox { Spacing = 0, WidthRequest = 280 };
			displayColumns.PackStart(displayLeft);
			displayColumns.PackStart(displayRight);
			box = displayLeft;
			AddSectionHeader(box, DecodeString("ó×¤\u00A0¼½Ï¸\u009D\u0093\u009B`~vtBM\\\u0018z!%7+\u0001\u000B", "\u008A\u009D\\3¯"), true);
			renderingCombo = CreateComboBox();
			// The rendering, title, zoom and size combos add each entry as a value paired with a
			// label. The scale, language and font combos add text alone, so only the paired combos
			// carry a typed value for each entry.
			renderingCombo.Items.Add(Ixlerio.TextRendering.Default, Localizer.Translate(DecodeString("£\u0087\u0094\u0090kl<IRBHPN&$2=,H>\u001D\u0016òåõ", "¥dÔ\t\u001F)"), 0, false));
			renderingCombo.Items.Add(Ixlerio.TextRendering.Subpixel, Localizer.Translate(DecodeString("/\u001B\u0018ìèé»ÌÑÏ×ÝÍ££·¾\u0091Ç½\u0082\u0092rdWtN\\]Y", ""), 0, false));
			AddComboRow(box, renderingCombo, PreferencesPage.Display, DecodeString("", ""), DecodeString("ÁõâÍÜÄ", ""), displayLabels, 20d);
			scaleCombo = CreateComboBox();
			// Five scale entries are created, 1.2, 1.4, 1.6, 1.8 and 2, each formatted with a
			// DecodeString format string. `ToString(string)` uses the current culture's number
			// format, so the text of these entries, such as the decimal separator, can vary
			// between locales.
			scaleCombo.Items.Add(1.2.ToString(DecodeString("avo", "zpJ\u001CpqR")));
			scaleCombo.Items.Add(1.4.ToString(DecodeString("=:+", "\u0002íÄX¥\u009B7\u000Bc%")));
			scaleCombo.Items.Add(1.6.ToString(DecodeString("þûì", "")));
			scaleCombo.Items.Add(1.8.ToString(DecodeString("/\u0008\u001D", "÷mNkq³ôî¶àÜN")));
			scaleCombo.Items.Add(2.ToString(DecodeString("_XM", "\u009F>ê¦~¾sQº")));
			AddComboRow(box, scaleCombo, PreferencesPage.Display, DecodeString("}$&*$<\u0008", "!×Ã}Ç¬.¼½"), DecodeString("", "óo¯\u0017\u0094©c"), displayLabels, 20d);
			titleModeCombo = CreateComboBox();
			// There is one entry per TitleDisplay value used here, in the order Always, Hover,
			// Selected, Never. That means selection index 3 corresponds to Never.
			titleModeCombo.Items.Add(TitleDisplay.Always, Localizer.Translate(DecodeString("XJK]WXh\u001D&>\u0004\u000C\u0002\u0012\u0010æéà´éÁËÓ", " ¹¯\u0092yS\n2\u0005v²»q\u008C"), 0, false));
			titleModeCombo.Items.Add(TitleDisplay.Hover, Localizer.Translate(DecodeString("", "\u0093JõêO\u0080}ò\u001FâÈp¿fá"), 0, false));
			titleModeCombo.Items.Add(TitleDisplay.Selected, Localizer.Translate(DecodeString("#\u0007\u0014\u0010ìí¿ÈíÃËÑÉ§§³²\u00ADË®\u0096\u0096m~", "ÄÅW\u0085º\u0090A\""), 0, false));
			titleModeCombo.Items.Add(TitleDisplay.Never, Localizer.Translate(DecodeString("", ""), 0, false));
			AddComboRow(box, titleModeCombo, PreferencesPage.Display, DecodeString("5\u001Cîâüôð", "\u0019ºr,S\u00AD\u0005Ù"), DecodeString("", "¼?U\u0085^\u0013"), displayLabels, 20d);
			zoomCombo = CreateComboBox();
			// The zoom entries are keyed by the float values 1, 1.3 and 1.6. Code that looks up an
			// entry by value has to pass a float, not a double.
			zoomCombo.Items.Add(1f, Localizer.Translate(DecodeString("aERV./a\u0006/\u0001\r\u0017\u000Båéíðï\u008DùÜÙÓª", "\u0080ðnE;_â#»"), 0, false));
			zoomCombo.Items.Add(1.3f, Localizer.Translate(DecodeString("àÂÓÕ¯\u00A0à\u0085®\u0086\u008C\u0094\u008Aeimpo\rgT\\V3 ", "C°\u000F¡J.\u0089û³öÈ"), 0, false));
			zoomCombo.Items.Add(1.6f, Localizer.Translate(DecodeString("¸mj~vG\t~GY%/#=1\u0005\u0008\u0007UÎèâðû", "6\u001FZMï\u0087í1"), 0, false));
			AddComboRow(box, zoomCombo, PreferencesPage.Display, DecodeString("}$&*$<\u0008", "SáX¬¶\u0002Ó"), DecodeString("ÌýøôÌÿÚÀ¤", "ñe¥\u008C¼åÐ"), displayLabels, 20d);
			sizeCombo = CreateComboBox();
			// The first size entry is keyed by DefaultTextSize, and the other two by the fixed
			// values 100 and 120.
			sizeCombo.Items.Add(DefaultTextSize, Localizer.Translate(DecodeString("\u001D\t\u0006\u0002\u001A\u001B\u00ADÚãýùÃßÑÕ¡¬£ù\u009F\u0091\u0098\u0092\u0099jduyjVj\\T5\u001B&,8", ""), 1, false));
			sizeCombo.Items.Add(100, Localizer.Translate(DecodeString("\u0094¾¿\u0089\u0083\u0094ÔR{uq{WI]Y$;a\u0017)\u0010\n\u0011\u0011íâàáïåÅßÌì¯·±", ""), 2, false));
			sizeCombo.Items.Add(120, Localizer.Translate(DecodeString("", "ã\u0003B\u0014"), 3, false));
			AddComboRow(box, sizeCombo, PreferencesPage.Display, DecodeString("×òðÀÞÒÖ", ""), DecodeString("Ôè×ËÒÐÒ££\u00A0¨¤\u0086\u009E\u0083\u00ADowq", ""), displayLabels, 20d);
			// This row pairs displayCheck1 with a link, is indented 20, and is packed directly
			// into the left column without using AddOption.
			var displayRow = new HBox { MarginLeft = 20 };
			displayCheck1 = CreateCheckBox(PreferencesPage.Display, DecodeString(",\u0017\u0017åõïù", "p½þ>cåº$\u008C¢.\u009A\u000FGòG"), DecodeString("ÁüããñÈèÒÎ¤\u008E\u00A0¤°\u0085\u009F¼\u0096um|", ""), 0);
			displayRow.PackStart(displayCheck1);
			box.PackStart(displayRow);
			displayLink = new LinkLabel
			{
				Text = Localizer.Translate(DecodeString("", "ëÝ\nÙM"), 1, false),
				VerticalPlacement = WidgetPlacement.Center,
				MarginLeft = 5,
				MarginTop = 2
			};
			displayLink.NavigateToUrl += (sender, e) =>
			{
				UrlLauncher.Open(DecodeString("\u0005\0\u000Fò³¿¸éÒÛ\u009DÎ©\u00AD\u00AD¤¼\u008D\u0085Ü\u009Ane rrGX\u001D]!3+x(\n\u0007\u0014U\u0019éÿùúÖ\u0084ÙÙØª", ")\u000BîJYË-"), true);
			};
			displayRow.PackStart(displayLink);
			// The entry sits 40 in from both sides with small vertical margins. On Linux the top
			// and bottom margins are replaced with 5 and 7. The same override is applied to both
			// folder entries on the advanced page.
			displayEntry = new SettingsTextEntry
			{
				WidthRequest = 150,
				MarginLeft = 40,
				MarginRight = 40,
				MarginTop = 2,
				MarginBottom = 2
			};
			if(Platform.IsLinux)
			{
				displayEntry.MarginTop = 5;
				displayEntry.MarginBottom = 7;
			}
			box.PackStart(displayEntry);
			// `displayHint` starts with no text, and nothing in this method gives it any.
			displayHint = new SettingsLabel { MarginLeft = 40 };
			box.PackStart(displayHint);
			AddSectionHeader(box, DecodeString("Uq~JBS\u0015\u0012;51;\u0017\t\u001D\u0019äû¡×óÍÆÓÍ©¨\u00A0", "<×°Lì8Vx&\u009BÝÚGs"), false);
			displayCheck2 = CreateCheckBox(PreferencesPage.Display, DecodeString("", ""), DecodeString("9\u0011ïàõïÇêÅÅÍª¾", "|\u008Eà\u008C\\"), 0);
			AddOption(box, displayCheck2, true);
			displayCheck3 = CreateCheckBox(PreferencesPage.Display, DecodeString("«\u009F\u0091mfz|sM", "55Ü£Fj+Èw\u0003"), DecodeString("K|~pNoFH2'=", ""), 0);
			AddOption(box, displayCheck3, true);
			displayCheck4 = CreateCheckBox(PreferencesPage.Display, DecodeString("?ëåþûÕÁÀØ", ""), DecodeString("UMLZM,.)=(/\u0003\u001F\u001D\u000CÉãÜôÔÌÂ", "\u0003lWVSÝÛÐ"), 0);
			AddOption(box, displayCheck4, true);
			AddSectionHeader(box, DecodeString("DnoysD\u0004aJZ (&>\u000C\n\u0015\u0004PÍéòþÄÚîØÙ\u0082¤½\u00AD\u0085\u0095", "\u0085TWÎPp"), false);
			displayCheck5 = CreateCheckBox(PreferencesPage.Display, DecodeString("½\u0099eowkaIJsS,>4*", ",Ú\ráäR"), DecodeString("ÊäòôêÂÈàÒ¶¥µ", "öÒSfL\u0007 um3Ã«f"), 0);
			AddOption(box, displayCheck5, true);
			displayCheck6 = CreateCheckBox(PreferencesPage.Display, DecodeString("", "B\tþlÝ\u008C¿Ù\u009E\u009Dåc\u000BgD"), DecodeString("_sGGG]%\u000B/79\u000F", "ó\u008EÙ¹{BC±YÞ©³"), 0);
			// A MarginLeft of 20 indents displayCheck6 under displayCheck5. displayCheck20 is
			// indented the same way in the right column.
			displayCheck6.MarginLeft = 20;
			AddOption(box, displayCheck6, true);
			displayCheck7 = CreateCheckBox(PreferencesPage.Display, DecodeString("", "X\u008EëØ\u001B0Lßn"), DecodeString("", "á6ËJ;ü»\u009E"), 0);
			AddOption(box, displayCheck7, true);
			displayCheck8 = CreateCheckBox(PreferencesPage.Display, DecodeString("", "oÅyãE"), DecodeString("", "\u0096Ô¦°uõ\u008DÈº"), 0);
			AddOption(box, displayCheck8, true);
			displayCheck9 = CreateCheckBox(PreferencesPage.Display, DecodeString("", "d\u0093æñ\u0094²"), DecodeString("\u001B;0\n\u0004\u001A\u001D\u001BËèúïËÆÞÄ", ""), 0);
			AddOption(box, displayCheck9, true);
			displayCheck10 = CreateCheckBox(PreferencesPage.Display, DecodeString("t&+5=-'\u0003\u0010=íæäòì", ""), DecodeString("", ":äes7õ!mê\u0083\nL"), 0);
			AddOption(box, displayCheck10, true);
			AddSectionHeader(box, DecodeString("ÈúûÍÇÈ\u0098í¶®´¼\u0092\u0082\u0080\u0096\u0099w%]iTNA[O", "§ÈAÚ½\u007F-¦kV"), false);
			displayCheck11 = CreateCheckBox(PreferencesPage.Display, DecodeString("¸\u008Erd{uQ", "áYRjWeì"), DecodeString("d^LZ5\u0001=5\t:\u0015\u001B\u001BæøÒþËÉÌÓÓ°\u009F·¡\u0094", "}ò\\]\u00AD\u0008Xáa+"), 0);
			AddOption(box, displayCheck11, true);
			displayCheck12 = CreateCheckBox(PreferencesPage.Display, DecodeString("ÅáìöÉÃÇ", ""), DecodeString("|1?=\n\r\u0006\u001C\u0001-öååýì", "\u008F©±R"), 0);
			AddOption(box, displayCheck12, true);
			displayCheck13 = CreateCheckBox(PreferencesPage.Display, DecodeString("", "vû¢H\u0082lÆ\u001F"), DecodeString("", ""), 0);
			AddOption(box, displayCheck13, true);
			displayCheck14 = CreateCheckBox(PreferencesPage.Display, DecodeString("nX[_R*8", "\u008FY\u0083´¾ÍzÅ"), DecodeString("Qyu{rFDVY*", "Í\u0011ã?´Ö\u0090aa$û"), 0);
			AddOption(box, displayCheck14, true);
			displayCheck15 = CreateCheckBox(PreferencesPage.Display, DecodeString("H~auLDB", "áU\u009968Áø~è"), DecodeString("ÜÍÆÇÙý\u00AD®\u0081°°\u0088\u0088º\u008EnhtjMCN[\\, $>1\u000B", "9UCÇ>^\u0004Á\u001B\u0004æt"), 0);
			AddOption(box, displayCheck15, true);
			displayCheck16 = CreateCheckBox(PreferencesPage.Display, DecodeString("ÔÒÝÙØÐ¶", "ì5F3ª7¼i"), DecodeString("âÜÊ¥µº\u0099µ\u008D\u0081¤\u0088oiKmhQKRL|.$8?6\u0001\u001F\u0002\u0019íø", ""), 0);
			AddOption(box, displayCheck16, true);
			// From here on, rows go into the right display column. It starts with its own `true`
			// header, following the first-header pattern.
			box = displayRight;
			AddSectionHeader(box, DecodeString("`BSU/ `\u0005.\u0006\u000C\u0014\n\u001Aèîñè\u008CíÙÄÎ©\u00ADª", "¤½lU\u000ED\u0088."), true);
			displayCheck17 = CreateCheckBox(PreferencesPage.Display, DecodeString("ÜöÕÝØÚ»", "\u0004PÖm¢ðè"), DecodeString("", "PK:\u0086Hi>¦õ"), 0);
			AddOption(box, displayCheck17, true);
			displayCheck18 = CreateCheckBox(PreferencesPage.Display, DecodeString("|V5=8:\u001B", ""), DecodeString("ØôöûÃßáÕ¦¬¢¤½\u008A\u009E\u0096»q@dvrLO@", ""), 0);
			AddOption(box, displayCheck18, true);
			displayCheck19 = CreateCheckBox(PreferencesPage.Display, DecodeString("ìÆÅÍ¨ª«", ";ÍÀÞyÇ"), DecodeString("", "Á¥n÷´\u0015\u0011"), 0);
			AddOption(box, displayCheck19, true);
			displayCheck20 = CreateCheckBox(PreferencesPage.Display, DecodeString("nXKO*,-", ""), DecodeString("", ""), 0);
			displayCheck20.MarginLeft = 20;
			AddOption(box, displayCheck20, true);
			AddSectionHeader(box, DecodeString("(\u001A\u001Bíçè¸ÍÖÎÔÜ²¢\u00A0¶¹\u0090Ä¤\u008BeuG{hFXWY\\#", ""), false);
			displayCheck21 = CreateCheckBox(PreferencesPage.Display, DecodeString("", ""), DecodeString("", "KÅ4^>I\u0018\u00AD\u0006"), 0);
			AddOption(box, displayCheck21, true);
			displayCheck22 = CreateCheckBox(PreferencesPage.Display, DecodeString("Ed{We]N$:)7>\u0001", ""), DecodeString("ªigxZtJ@fX2 +!\u0015\r:\u001E\u0008\nöÚýõÆÆÇ", ""), 0);
			AddOption(box, displayCheck22, true);
			displayCheck23 = CreateCheckBox(PreferencesPage.Display, DecodeString("ßâýíïÃÀÞ°¯±´»", "GÉÅ³v3é¯¿]ì\"D"), DecodeString("", ""), 0);
			AddOption(box, displayCheck23, true);
			// Each caption is created with the `optionLabels` group and given top and bottom
			// margins of 3. It is then followed by a combo indented 20, which is added through
			// AddOption rather than AddComboRow, so that combo gets no label of its own.
			var firstCaption = CreateCaption(PreferencesPage.Display, DecodeString("", "ò\u0090Lð\"¼$\u008D°H?"), DecodeString("", ""), optionLabels);
			firstCaption.MarginBottom = 3;
			firstCaption.MarginTop = 3;
			AddOption(box, firstCaption, true);
			displayCombo1 = CreateComboBox();
			displayCombo1.MarginLeft = 20;
			displayCombo1.Items.Add(Localizer.Translate(DecodeString(")\u001D\u001Aîæ÷¹Î×ÉÕß³\u00AD¡µ¸\u0097Å¿\u009Co|fysAOfQ/2)=(-\u000B\u001C\u001D\u000C", "C/\rí\\Zòø=ò#"), 1, false));
			displayCombo1.Items.Add(Localizer.Translate(DecodeString("\u0087£°´°\u0081Ã¤\u0089fltjzHNQHl\u000459*\u000C\u0003\u001D\u001FåÜçùèÃÃÆ÷¡ª«¦", "ý\u0081]æû\u0006"), 2, false));
			displayCombo1.Items.Add(Localizer.Translate(DecodeString("@bsuO@\0eN&,4*:\u0008\u000E\u0011\u0008¬ÄõùêÌÃÝß¥\u009C§¹¨\u0083\u0083\u0086·`eje", "[ÑimÕtã\u0092f\u008EGËjI\u008E"), 3, false));
			AddOption(box, displayCombo1, true);
			var secondCaption = CreateCaption(PreferencesPage.Display, DecodeString("", ""), DecodeString("", "¾sv$¾\u0001òæÎ÷\t¬\u0018\u0010"), optionLabels);
			secondCaption.MarginBottom = 3;
			secondCaption.MarginTop = 3;
			AddOption(box, secondCaption, true);
			displayCombo2 = CreateComboBox();
			displayCombo2.MarginLeft = 20;
			displayCombo2.Items.Add(Localizer.Translate(DecodeString("", "¾¤\u008Eú\u008E\u0094oqqI@þ¨æ"), 1, false));
			displayCombo2.Items.Add(Localizer.Translate(DecodeString("hZ[-'(x\r\u0016\u000E\u0014\u001CòâàöùÐ\u0084òÔÖ¥¦½µ\u0085¥\u0099\u0099\u0095uDzUM]UD", ""), 2, false));
			AddOption(box, displayCombo2, true);
			AddSectionHeader(box, DecodeString("\u000E893\t\nZ+ðìöòìÀÂÐß²æ\u009F¤´\u008A\u009F\u009B\u0097f", ""), false);
			fontCombo = CreateComboBox();
			// The font combo is filled from FontManager.Families, one entry per family name, in
			// the order that enumeration returns them. If no families are returned, the combo
			// stays empty.
			foreach(string fontName in Ixlerio.Fonts.FontManager.Families.Select(family => family.Name))
				fontCombo.Items.Add(fontName);
			AddComboRow(box, fontCombo, PreferencesPage.Display, DecodeString("|AS/<&8:", "½\u009F?\u008F¬B"), DecodeString("", ""), fontLabels, 20d);
			// displayCombo3 shares the `fontLabels` group with the font combo row above it.
			displayCombo3 = CreateComboBox();
			displayCombo3.Items.Add(Localizer.Translate(DecodeString("7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß¨ouzg}J^", "\u008Ao¾º¥@êz"), 0, false));
			displayCombo3.Items.Add(Localizer.Translate(DecodeString("7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß´aijf\u007FBZT", "úÎø°\\"), 0, false));
			AddComboRow(box, displayCombo3, PreferencesPage.Display, DecodeString("", ""), DecodeString("¤\u009Ado^jvCC@Z6 ?9", "Â\u0015OÍ\u009Bå#"), fontLabels, 20d);
			displayCheck24 = CreateCheckBox(PreferencesPage.Display, DecodeString("ßäôÊßÛ×§", "\u000E®\u008FCâ"), DecodeString("N`vpVNTlV2!1", "Dù\u0011·§3"), 0);
			AddOption(box, displayCheck24, true);
			displayCheck25 = CreateCheckBox(PreferencesPage.Display, DecodeString("", ""), DecodeString("1\u0011åááÿÇåÑÕÛ©", "k\u00ADèv\u0012u"), 0);
			AddOption(box, displayCheck25, true);
			displayCheck26 = CreateCheckBox(PreferencesPage.Display, DecodeString("", "ô\u000BT\u0082IOoåP"), DecodeString("", "æ¬\u009C!ØI(H\u0018"), 0);
			AddOption(box, displayCheck26, true);
			displayCheck27 = CreateCheckBox(PreferencesPage.Display, DecodeString("", "ä9?õJ\u0094¶çz\u0014$/Ô\u001F"), DecodeString("", "¯p0Ïbp\u0096»ü»\u0089,ðý¼ê"), 0);
			AddOption(box, displayCheck27, true);
			displayCheck28 = CreateCheckBox(PreferencesPage.Display, DecodeString("", "¹¥\u0089Þã24\u0083®¦R±è"), DecodeString("", ""), 0);
			AddOption(box, displayCheck28, true);
			displayCheck29 = CreateCheckBox(PreferencesPage.Display, DecodeString("", ""), DecodeString("D`iHF@}Y\".4*", ""), 0);
			AddOption(box, displayCheck29, true);
			AddSectionHeader(box, DecodeString("³\u0097ga{|\u000CyBRX >64\u0002\r\u001CX>èââûÏÆÜÑ", "\n7ÌéìW\u0084"), false);
			displayCheck30 = CreateCheckBox(PreferencesPage.Display, DecodeString("÷×«¹²¸¿\u0097\u0088", "\u001Aßµ\u0005fqdQ"), DecodeString("", "\"ÄàÒßü_\u000BøOx"), 0);
			AddOption(box, displayCheck30, true);
			displayCheck31 = CreateCheckBox(PreferencesPage.Display, DecodeString("°\u0096kyrx\u007FWH", "ö¯káþ\u0090"), DecodeString("wOFH&\u001D8,7\t\u0018\0=íûýöêÑÅÝÝ", "bBý\u0084\u009C*Dà["), 0);
			AddOption(box, displayCheck31, true);
			displayCheck32 = CreateCheckBox(PreferencesPage.Display, DecodeString("", "£Þyê"), DecodeString("\u000B\u0003\u001A\u0004\u0012)ìøûõÔÜìÙÑ«¹¡", ""), 0);
			AddOption(box, displayCheck32, true);

			// The advanced page mixes the helpers with rows packed straight into `advancedBox`.
			// This works because `box` equals `advancedBox` for the whole page, so both kinds of
			// rows end up in the same VBox in call order.
			var advancedBox = new VBox
			{
				Spacing = 0
			};
			advancedBox.Margin = 15;
			var advancedPage = tabView.AddPage(Localizer.Translate(DecodeString("})&\":;M:\u0003\u001D\u0019ãÿñõÁÌÃ\u0099í¼¿§¿\u008C", ""), 0, false), advancedBox);
			box = advancedBox;
			AddSectionHeader(box, DecodeString("", "&Ûg[67"), true);
			advancedCombo = CreateComboBox();
			advancedCombo.Items.Add(Localizer.Translate(DecodeString("", "¹\u0090\u0018HúÒÀ"), 0, false));
			advancedCombo.Items.Add(Localizer.Translate(DecodeString("ñÕ¢¦¾¿ñ¶\u009F\u0091\u009Dfxtv|C^\u001At,%)\u0011,\0\t&\nåéûóî", ""), 0, false));
			advancedCombo.Items.Add(Localizer.Translate(DecodeString("F`q{qB\u0002cH$.*$8\n\u0008\u0017\n®ÉëãùÑ", ""), 0, false));
			AddComboRow(box, advancedCombo, PreferencesPage.Advanced, DecodeString("", "\u00852t¶;pE"), DecodeString("", "»Iþ\u009E\u0012æ"), optionLabels, 20d);
			// The three channel names come from enum ToString, which produces the member names.
			// Code that maps a selected string back to a channel must compare against these exact
			// names.
			channelCombo = CreateComboBox();
			channelCombo.Items.Add(Settings.ReleaseChannel.Stable.ToString());
			channelCombo.Items.Add(Settings.ReleaseChannel.Beta.ToString());
			channelCombo.Items.Add(Settings.ReleaseChannel.Preview.ToString());
			// The Internal entry is added only when two conditions hold: the current server key is
			// not the default key, and the matching server allows internal builds. With the
			// default key the combo always holds exactly three entries.
			if(AppState.ServerKey != ServerDirectory.Server.DefaultKey)
			{
				// Single requires exactly one server in the list with this key. If there is no
				// match, or more than one, it throws InvalidOperationException, and the rest of
				// the window is not built.
				if(AppState.ServerList.Servers.Single(server => server.Key == AppState.ServerKey).AllowsInternalBuilds)
				{
					channelCombo.Items.Add(Settings.ReleaseChannel.Internal.ToString());
				}
			}
			AddComboRow(box, channelCombo, PreferencesPage.Advanced, DecodeString("ÚæùÅß×Ê", "\u0090\u001B|g2®/\u0093"), DecodeString("&\nåéûóÞÌÊÜ×¥«", "¨Ñ\u0093e\u0084q3Ë"), optionLabels, 20d);
			// The Linux-only header, `linuxCheck` and note are created only on Linux. On other
			// platforms `linuxCheck` is not assigned by this method.
			if(Platform.IsLinux)
			{
				AddSectionHeader(box, DecodeString("", "S½\u007FÊò®"), false);
				linuxCheck = CreateCheckBox(PreferencesPage.Advanced, DecodeString("ñÍÝÐÒ¶¦³·\u0083\u0082", "\u0011·T\u0084cCD¶çº"), DecodeString("\u001380\u0016\t\u0001\u000CäÍáóïÃÒ", "\u000Eï&,\\\u0090ªÚ$Ì"), 0);
				AddOption(box, linuxCheck, true);
				AddNote(box, DecodeString("", ""));
			}
			AddSectionHeader(box, DecodeString("¦\u0080\u0091\u009B\u0091a#DiGOUE[+/6)O$\0\u0015\u001CèâèøÔÎÁÛ", "äúd\u009E"), false);
			languageCombo = CreateComboBox();
			foreach(string language in Localizer.Languages)
			{
				// Only the system language gets a translated label, and its language code is
				// appended before Translate is called, so Translate receives the combined string.
				// Every other code is shown by CultureInfo's English name. For example, with
				// system language "de", the "de" entry uses the translated form while "fr" shows
				// "French". An unrecognized code makes CultureInfo throw CultureNotFoundException.
				languageCombo.Items.Add(language == Localizer.SystemLanguage ? Localizer.Translate(DecodeString("\u0085¡®º²\u0083Å¢\u008BdnjdxJHWJn", "") + Localizer.SystemLanguage, 0, false) : new CultureInfo(language).EnglishName);
			}
			AddComboRow(box, languageCombo, PreferencesPage.Advanced, DecodeString("", "O&\n¹Yð /Áâ¯®e×"), DecodeString("!\u0001\u0002\u0018öíóúÅëÏÛÛ¶«¶½", ""), optionLabels, 20d);
			spellingCombo = CreateComboBox();
			foreach(string language in Ixlerio.SpellChecker.Languages)
			{
				// The spelling list is compared against Localizer.SystemLanguage, which is the
				// same value the UI language list uses, even though the codes come from
				// Ixlerio.SpellChecker.Languages.
				spellingCombo.Items.Add(language == Localizer.SystemLanguage ? Localizer.Translate(DecodeString("û¯¬¸´\u0085Ç\u00A0\u0085\u009B`hf~LJUD\u0010", "") + Localizer.SystemLanguage, 0, false) : new CultureInfo(language).EnglishName);
			}
			AddComboRow(box, spellingCombo, PreferencesPage.Advanced, DecodeString("", "\u008C§&åe\"t\t"), DecodeString("", "·¬\u001AV\u0005´"), optionLabels, 20d);
			if(Platform.IsLinux)
			{
				// On Linux the spelling combo is still filled and added but is made insensitive,
				// and an extra note is placed after it.
				spellingCombo.Sensitive = false;
				AddNote(box, DecodeString("\u009F\u008B\u0088\u009C\u0098\u0099(]f~DLBRP&) t,\t\u000C%\ráçþúÈÂÍÞù»º½¹¶\u0088\u0088\u0090", "7\u0085ê4p[RV"));
			}
			AddSectionHeader(box, DecodeString("ÅáîúòÃ\u0085âË¥¡«§¹\u008D\u0089\u0094\u008B.TzznBMT", "âüØÈ9pS±\u0092"), false);
			AddNote(box, DecodeString("ÿ«¨¼¸¹Ë¼\u0081\u009FdlbrpFI@\u0014\u0003:.?3\"\u0004\u001E\u001DåõÂúÿÂÞØ×Ñ", "rDû\t\u000FÈ"));
			var folderRow = new HBox { MarginLeft = 20 };
			folderEntry = new SettingsTextEntry();
			folderEntry.WidthRequest = 400;
			if(Platform.IsLinux)
			{
				folderEntry.MarginTop = 5;
				folderEntry.MarginBottom = 7;
			}
			// Both folder entries are read-only. Their text therefore has to be set by code,
			// because the user cannot type into them.
			folderEntry.ReadOnly = true;
			folderRow.PackStart(folderEntry);
			folderButton = new ActionButton(Localizer.Translate(DecodeString("\u009C¶\u0087\u0081\u009B\u009C-Zc}yC_QU!,#y\r\0\0\u0016\u0019õÎàúùÁÙ", "£ÂÁ°\u0086\u000E$"), 0, false));
			folderRow.PackStart(folderButton);
			advancedBox.PackStart(folderRow);
			var folderOptionRow = new HBox { MarginLeft = 20 };
			folderCheck = CreateCheckBox(PreferencesPage.Advanced, DecodeString("", "èËï¥"), DecodeString("\u000C\r\u001B\u001B\u001E\u0010âÈúèÄËÛÙÏ½", "fM¢\u0005vÉ\u0084"), 0);
			folderOptionRow.PackStart(folderCheck);
			advancedBox.PackStart(folderOptionRow);
			// On macOS, the check rows for the folder, proxy and assistant options get a bottom
			// margin of 5; on other platforms they get 0.
			folderOptionRow.MarginBottom = Platform.IsMac ? 5 : 0;
			var secondFolderRow = new HBox { MarginLeft = 20 };
			secondFolderEntry = new SettingsTextEntry();
			secondFolderEntry.WidthRequest = 400;
			if(Platform.IsLinux)
			{
				secondFolderEntry.MarginTop = 5;
				secondFolderEntry.MarginBottom = 7;
			}
			secondFolderEntry.ReadOnly = true;
			secondFolderRow.PackStart(secondFolderEntry);
			secondFolderButton = new ActionButton(Localizer.Translate(DecodeString("", ""), 0, false));
			secondFolderRow.PackStart(secondFolderButton);
			advancedBox.PackStart(secondFolderRow);
			AddSectionHeader(box, DecodeString("", "¹ç\u0013\u0098-æºmÙ\n©"), false);
			var proxyRow = new HBox { MarginLeft = 20 };
			proxyCheck = CreateCheckBox(PreferencesPage.Advanced, DecodeString("", ""), DecodeString("\u001B&93\u0018\u001E\0\u0006ÕèæíÇÛ", "Þá\u0014ye$²e\r8"), 0);
			proxyRow.PackStart(proxyCheck);
			advancedBox.PackStart(proxyRow);
			proxyRow.MarginBottom = Platform.IsMac ? 5 : 0;
			// The host and port rows are indented 40, below the proxy check's 20, so they sit
			// nested under it. The port entry requests only 45 of width, compared with 300 for the
			// host entry.
			var proxyAddressRow = new HBox { MarginLeft = 40 };
			proxyHostLabel = new SettingsLabel(Localizer.Translate(DecodeString("#\u0007\u0014\u0010ìí¿ÈíÃËÑÉ§§³²\u00ADË¼\u0081\u0095zpQszWI@I", "\u00ADPD%\u0013ÙtG"), 0, false));
			proxyAddressRow.PackStart(proxyHostLabel);
			proxyHostEntry = new SettingsTextEntry { WidthRequest = 300 };
			proxyAddressRow.PackStart(proxyHostEntry);
			proxyPortLabel = new SettingsLabel(Localizer.Translate(DecodeString("\u001A\u000C\r\u001F\u0015æ¦ßäøÂÎÀÜ®¤«¦ò³\u0098\u009E\u0080yWagh", ""), 0, false));
			proxyAddressRow.PackStart(proxyPortLabel);
			proxyPortEntry = new SettingsTextEntry { WidthRequest = 45 };
			proxyAddressRow.PackStart(proxyPortEntry);
			advancedBox.PackStart(proxyAddressRow);
			var proxyAuthRow = new HBox { MarginLeft = 20 };
			proxyAuthCheck = CreateCheckBox(PreferencesPage.Advanced, DecodeString("v_[C;\u001A5#*\u000C\u0002\u0014\t", ""), DecodeString("#\u0008îðöÄøÕÞÛË¥´\u008F\u00A0¨\u008B\u008F\u009F\u008CidoauLD", ""), 0);
			proxyAuthRow.PackStart(proxyAuthCheck);
			advancedBox.PackStart(proxyAuthRow);
			proxyAuthRow.MarginBottom = Platform.IsMac ? 5 : 0;
			var proxyCredentialsRow = new HBox { MarginLeft = 40 };
			proxyUserLabel = new SettingsLabel(Localizer.Translate(DecodeString("", "òî¶¨u9Qv\u0019)"), 0, false));
			proxyCredentialsRow.PackStart(proxyUserLabel);
			proxyUserEntry = new SettingsTextEntry { WidthRequest = 180 };
			proxyCredentialsRow.PackStart(proxyUserEntry);
			proxyPasswordLabel = new SettingsLabel(Localizer.Translate(DecodeString("ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐV\u007F{c[yQDM2#!>", "*ao\u0085é"), 0, false));
			proxyCredentialsRow.PackStart(proxyPasswordLabel);
			// The proxy password uses PasswordField rather than SettingsTextEntry, unlike every
			// other text field in this window.
			proxyPasswordEntry = new PasswordField { WidthRequest = 180 };
			proxyCredentialsRow.PackStart(proxyPasswordEntry);
			advancedBox.PackStart(proxyCredentialsRow);

			// The account page is the only page that is not a VBox with a margin of 15. The
			// AccountPanel receives this window in its constructor.
			accountPanel = new AccountPanel(this);
			var accountPage = tabView.AddPage(Localizer.Translate(DecodeString("F`q{qB\u0002cH$.*$8\n\u0008\u0017\n®ÌëìþÌËÃÜ", "\u009C¢\u0018ªÌàëÁ2¦}"), 0, false), accountPanel);
			// Refresh runs each time the account page raises Selected, not only the first time, so
			// the panel's contents are reloaded on every visit to the tab.
			accountPage.Selected += (sender, e) =>
			{
				accountPanel.Refresh();
			};

			var assistantBox = new VBox
			{
				Spacing = 0
			};
			assistantBox.Margin = 15;
			var assistantPage = tabView.AddPage(Localizer.Translate(DecodeString("", "\u001BT\u008ALM³%¹\u0093µ>í"), 0, false), assistantBox);
			box = assistantBox;
			AddSectionHeader(box, DecodeString("", "\u0088e\rE"), true);
			AddNote(box, DecodeString("", "áHÔj\u0018BÝ»\u009BàBká"));
			AddSectionHeader(box, DecodeString(":ìíÿõÆ\u0086ÿÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086ÒEbA|TSG[[0", "=Aî\u0011%Àvj"), false);
			modelCombo = CreateComboBox();
			// Each model entry wraps a Settings.AssistantModel value together with a DecodeString
			// text in a ModelOption, so the selected item carries its model value directly.
			modelCombo.Items.Add(new ModelOption(Settings.AssistantModel.Fast, DecodeString("@fiMF[C%#n}\u001B3>\\L\u0010¯", "üÐ !L\u0018")));
			modelCombo.Items.Add(new ModelOption(Settings.AssistantModel.Balanced, DecodeString("", "¸\u000BÁ@")));
			modelCombo.Items.Add(new ModelOption(Settings.AssistantModel.Best, DecodeString("\u009C²½ÝÃ\u0091", "C°e\u0082¤A§Â'")));
			// The row returned by AddComboRow is kept in `modelRow`, so the whole row can be
			// reached after construction. This row uses the `fontLabels` group.
			modelRow = AddComboRow(box, modelCombo, PreferencesPage.Assistant, DecodeString("¥\u0082¡\u009Cu|fxzW", "ì\u000EG¢)/l\u0097¦"), DecodeString("9\u0016ËâðþÎ", "ÇËÆ\u001Edá¶¥×G0î"), fontLabels, 20d);
			var assistantRow = new HBox { MarginLeft = 20 };
			assistantCheck1 = CreateCheckBox(PreferencesPage.Assistant, DecodeString("¸h[jbiMEUJ", "Wè\u000C\u00AD¤eÛ\u008F\u0017K#"), DecodeString("", "ý¶\u0011ªÌà\u0089"), 0);
			assistantRow.PackStart(assistantCheck1);
			var assistantLink = new LinkLabel
			{
				Text = Localizer.Translate(DecodeString("dNOYS$d\u0001*:\0\u0008\u0006\u001Eìêõä°ðßÖù´»»¹°«\u009B\u0097\u0097@aDsd", ""), 1, false),
				VerticalPlacement = WidgetPlacement.Center,
				MarginLeft = 5,
				Visible = true
			};
			assistantLink.NavigateToUrl += (sender, e) =>
			{
				UrlLauncher.Open(DecodeString("ìÿæé\u009A\u0088\u0081ÂË´ä¥°º\u0084\u009F\u0095\u0092m$rwr\tI[X1f?';\u000B\r\u001AWàøæ»öÁÒ\u009FÑ¥«¾", ">+ô&)óÁ$Í\t ä!u"), true);
			};
			assistantRow.PackStart(assistantLink);
			box.PackStart(assistantRow);
			assistantRow.MarginBottom = Platform.IsMac ? 5 : 0;
			// The API key row is indented 40, nesting it under assistantCheck1's row, which is
			// indented 20. Like the proxy rows, it is packed with `box.PackStart` directly.
			var apiKeyRow = new HBox { MarginLeft = 40 };
			apiKeyLabel = new SettingsLabel(Localizer.Translate(DecodeString("ÀâóõÏÀ\u0080åÎ¦¬´ªº\u0088\u008E\u0091\u0088-Ea}qgDuK+\u00025.", "½cB!\u00141Ã1q%í¥z|"), 0, false));
			apiKeyRow.PackStart(apiKeyLabel);
			apiKeyEntry = new SettingsTextEntry { WidthRequest = 300 };
			apiKeyRow.PackStart(apiKeyEntry);
			box.PackStart(apiKeyRow);
			AddSectionHeader(box, DecodeString(";ïìøôÅ\u0087àÅÛ£©¡¿\u008F\u008B\u008A\u0085ÓQ~|oCDJEU+$&0\u000E\0", ""), false);
			AddNote(box, DecodeString("hZ[-'(x\r\u0016\u000E\u0014\u001CòâàöùÐ\u0084åÊÐ³¯¸¾\u0091\u0081\u009F\u0098\u008Aocs^ZY\\VW+)7", ""));
			assistantCheck2 = CreateCheckBox(PreferencesPage.Assistant, DecodeString("", "ý½Qâè8\tº\u009214Þ?\u0082"), DecodeString("<\u0016õìö÷ÇáÑÅÚ²\u00AD¡¿³\u008D\u0081\u0092\u0098we}}", "/Æú\u0087L\u0001¨-"), 0);
			AddOption(box, assistantCheck2, true);
			AddNote(box, DecodeString("\u0085¡®º²\u0083Å¢\u008BdnjdxJHWJn\u0003'&=\u0001\u0006\u00140\u001EôéãúÐÌâÒÐ¡©¡³\u008F\u008Fª\u008E\u008DimztDL", "0NÑqZ\u001E\u00A0"));
			assistantCheck3 = CreateCheckBox(PreferencesPage.Assistant, DecodeString("Ùæô×ËÜÒÍ\u00AD£¼®\u0088\u0086\u0088", "ew\u0016\u009AêÔ%\u00A0ºý¹6"), DecodeString("", "\u0007®?\u00AD3\u00A0]\u008B"), 0);
			AddOption(box, assistantCheck3, true);
			AddNote(box, DecodeString("", "Å\u000FåÒ5×"));

			// The general page is selected first as the default. The chain below then replaces it
			// only for Brain, Display, Advanced, Account or Assistant, so General and any other
			// value both end on the general page.
			tabView.SelectedPage = generalPage;
			if(initialPage == PreferencesPage.Brain)
			{
				tabView.SelectedPage = brainPage;
			}
			else if(initialPage == PreferencesPage.Display)
			{
				tabView.SelectedPage = displayPage;
			}
			else if(initialPage == PreferencesPage.Advanced)
			{
				tabView.SelectedPage = advancedPage;
			}
			else if(initialPage == PreferencesPage.Account)
			{
				tabView.SelectedPage = accountPage;
			}
			else if(initialPage == PreferencesPage.Assistant)
			{
				tabView.SelectedPage = assistantPage;
			}
			// `isInitialized` becomes true only after every page has been built and the starting
			// tab has been chosen. It is therefore still false during all the widget creation and
			// during the SelectedPage assignments above.
			isInitialized = true;
			// The check reads `highlightedWidget` after all rows and the starting tab exist. When
			// it is set, a single redraw of the tab view is queued 50 milliseconds later, and the
			// callback returns false so that Xwt does not repeat the timeout.
			if(highlightedWidget != null)
			{
				Application.TimeoutInvoke(50, () =>
				{
					tabView.QueueDraw();
					return false;
				});
			}
		}
	}
}
