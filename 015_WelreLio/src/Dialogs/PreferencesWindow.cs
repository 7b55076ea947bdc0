/*
 * Builds the whole tabbed layout of the preferences dialog in one pass. It first sets the window
 * title and size and installs a tab bar as the only content, and it runs state initialisation and
 * argument handling before any control exists. It then fills six tabs in a fixed order: general,
 * display, editor, language, advanced and updates. Each tab is a vertical box of section headers,
 * rows, notes and stored control fields, built through the class's Create* and Add* helpers. At
 * the end it selects the tab that matches the requested page, marks the layout as built and may
 * schedule one delayed redraw of the tab bar.
 */
using System.Linq;
using Xwt;
using WelreLio.Common;
using WelreLio.Model;

namespace WelreLio.Dialogs
{
	public partial class PreferencesWindow : DialogWindow, ITabbedWindow
	{
		/// <summary>
		/// Every tab is always built, whatever page is requested. initialPage only decides which
		/// tab is selected at the end, and args is stored in pendingArguments. With no arguments
		/// the dialog opens on the General tab with no pending arguments.
		/// </summary>
		void BuildLayout (PreferencesPage initialPage = PreferencesPage.General, string args = null)
		{
			// The title goes through Localization.Translate, as the other visible strings built
			// here do. The remaining fixed size is set directly below.
			Title = Localization.Translate (Decrypt ("ÿ«¨¼¸¹Ë¼\u0081\u009FdlbrpFI@\u0014\u0015!;:8", "|¥£õU@ü§"), 0, false);
			Width = 600;
			Height = 650;
			// Window padding is zero so the tab bar reaches the window edges. Each tab box adds
			// its own 15-unit margin instead, which leaves 600 - 2*15 = 570 units of width for
			// content.
			Padding = 0;

			// The tab bar is created and assigned as the sole content before any tab is added.
			// Every later AddTab call and the final SelectedTab assignment go through this field.
			tabBar = new PreferencesTabBar ();
			tabBar.DrawHandler = OnDrawTabBar;
			Content = tabBar;

			// InitializeState runs before ParseArguments and before any control is created, so
			// neither can rely on the control fields assigned further down.
			InitializeState ();

			// Argument parsing is skipped entirely when no argument string was supplied.
			if (args != null) {
				ParseArguments ();
			}

			// The raw argument string is kept in pendingArguments as given, so it is null when no
			// arguments were passed.
			pendingArguments = args;

			// box works as a cursor for the helpers. Each AddRow, AddComboRow, AddSliderRow,
			// AddSectionHeader and AddNote call adds to whatever container box points at. It is
			// reassigned once per tab and once per column.
			VBox box;

			var generalBox = new VBox {
				Spacing = 0
			};
			generalBox.Margin = 15;

			// AddTab returns a tab handle. It is kept in generalTab so the final selection step
			// can make it current; the other tabs are kept the same way.
			var generalTab = tabBar.AddTab (Localization.Translate (Decrypt ("¦\u0080\u0091\u009B\u0091a#DiGOUE[+/6)O$\0\u0019\u0016ÅåößÅÂÂ", "l\u000C\u000C^\u00941Ñ!îîW"), 0, false), generalBox);
			box = generalBox;
			// AddSectionHeader gets true only for the first header of a tab or column. This holds
			// here and at the first headers of the display, editor-left, editor-right, language
			// and updates containers; every later header gets false.
			AddSectionHeader (box, Decrypt ("", "L`\u000Fo¢\u0086"), true);

			generalCheckBox1 = CreateCheckBox (PreferencesPage.General, Decrypt ("7\u001A\u0015\u00057ëøöèÇÉÌÓ", ""), Decrypt ("Bgbf|G_eP.#!\"\u0008\n\u001E\u001D\u001D", ""), 0);
			// Most rows pass true as AddRow's third argument. This one passes
			// RuntimePlatform.IsWindows, which ties the row to running on Windows.
			AddRow (box, generalCheckBox1, RuntimePlatform.IsWindows);

			// The theme combo box is stored in a field so its selection can be read and set
			// outside this method.
			themeComboBox = CreateComboBox ();
			// The first theme item exists only on Windows 11 or later, so item indexes differ
			// between systems. There the two items added below sit at indexes 1 and 2; elsewhere
			// they sit at 0 and 1. Code that maps this combo's selected index must allow for the
			// shift.
			if (DesktopApp.OperatingSystem.IsWindows11OrLater ()) {
				themeComboBox.Items.Add (Localization.Translate (Decrypt ("", ""), 0, false));
			}
			themeComboBox.Items.Add (Localization.Translate (Decrypt ("ñÕ¢¦¾¿ñ¶\u009F\u0091\u009Dfxtv|C^\u001Aw+.8#", "¾!Öþ\u001B\u0011ðñ"), 0, false));
			themeComboBox.Items.Add (Localization.Translate (Decrypt ("_KH\\XYk\u001C!?\u0007\r\u001D\u0013\u0013çîá·äÆÜÞ", ""), 0, false));

			// All general combo rows share GeneralLabelWidth so their labels line up in one
			// column.
			AddComboRow (box, themeComboBox, PreferencesPage.General, Decrypt ("", ".ª\u0089c\u0002"), Decrypt ("\u00050:\u000B\u0008", ""), GeneralLabelWidth);

			AddSectionHeader (box, Decrypt ("", "ý'á\u000E"), false);

			// This combo has four plain text items, so its selection is identified only by index 0
			// to 3.
			generalComboBox1 = CreateComboBox ();
			generalComboBox1.Items.Add (Localization.Translate (Decrypt ("\u008E¸¹³\u0089\u008AÚ«qow}mCCW^1g\u001E8,\u0008\r\u001F", "\u001Cúó¿±%¦6ù*\u009E"), 0, false));
			generalComboBox1.Items.Add (Localization.Translate (Decrypt ("", "þ+\t\u0008×\u0003\tH÷tk"), 0, false));
			generalComboBox1.Items.Add (Localization.Translate (Decrypt ("", "#J\u008D²ÅÛõiÒnÁ\u0094\u008C"), 0, false));
			generalComboBox1.Items.Add (Localization.Translate (Decrypt ("", "\u0002¥Ø\rÑ\u0010¿"), 0, false));

			AddComboRow (box, generalComboBox1, PreferencesPage.General, Decrypt ("Gr@T", "K\u0003üË&ú¿ÉcÞ÷g'\u007F"), Decrypt ("", "\u001Bãª&¹>`®_Y\u0097¥Ek"), GeneralLabelWidth);

			// The zoom slider spans 0 to 10 with no StepIncrement set, so it uses ValueSlider's
			// default step. Unlike the auto-save and shadow sliders, no ValueChanged handler is
			// attached here.
			zoomSlider = new ValueSlider {
				MinimumValue = 0,
				MaximumValue = 10,
				MarginTop = 8
			};

			AddSliderRow (box, zoomSlider, PreferencesPage.General, Decrypt ("¨lbv", "$lîy\u0095ûì!¯Ý<§"), Decrypt ("®\u0098\u0094hmgsNF|FX!/", "_É\u001B«Ð×"));

			// The auto-save slider spans 0 to 20000 in steps of 500, which gives 20000 / 500 + 1 =
			// 41 positions, for example 0, 500, 1000 and so on up to 20000.
			autoSaveSlider = new ValueSlider {
				MinimumValue = 0,
				MaximumValue = 20000,
				StepIncrement = 500,
				MarginTop = 8
			};
			// Every slider change calls OnAutoSaveTimeChanged.
			autoSaveSlider.ValueChanged += (sender, e) => {
				OnAutoSaveTimeChanged ();
			};

			// The value label is created after the handler is attached, so a ValueChanged event
			// raised before this point would run while the label field is still unassigned by this
			// method.
			autoSaveValueLabel = new ValueLabel {
				WidthRequest = 140
			};
			// OnAutoSaveTimeChanged is called once directly, after the label exists. This way it
			// runs before any user change, rather than only when the slider later moves.
			OnAutoSaveTimeChanged ();

			// The value label is passed as the trailing argument so the auto-save row shows it
			// beside the slider. The zoom row above passes no such label.
			AddSliderRow (box, autoSaveSlider, PreferencesPage.General, Decrypt ("", "ý\u00A0\u0095±$Ã\u0002"), Decrypt ("uH^S[7\u000866\0\u0011", ""), autoSaveValueLabel);

			AddSectionHeader (box, Decrypt ("", ""), false);

			// The shadow blur slider spans 0 to 100 in steps of 1, which gives 101 positions.
			shadowBlurSlider = new ValueSlider {
				MinimumValue = 0,
				MaximumValue = 100,
				StepIncrement = 1,
				MarginTop = 8
			};
			// Every slider change calls OnShadowBlurChanged.
			shadowBlurSlider.ValueChanged += (sender, e) => {
				OnShadowBlurChanged ();
			};

			// The shadow value label gets the same fixed 140-unit width as the auto-save label, so
			// both value columns align.
			shadowBlurValueLabel = new ValueLabel {
				WidthRequest = 140
			};
			// The initial text is built here rather than by calling OnShadowBlurChanged. It joins
			// a translated prefix, a separator, the formatted stored preference value and a
			// suffix. It therefore reflects DesktopApp.Preferences.ShadowBlur as it stood when the
			// layout was built.
			shadowBlurValueLabel.Text = Localization.Translate (Decrypt ("", "Ú¼?9\u007F\ralÍV"), 0, false)
			+ Decrypt (",=", "ËÔI,Õ\u001FU")
			+ string.Format ("{0}", FormatShadowBlur (DesktopApp.Preferences.ShadowBlur)) + Decrypt ("O", "ô.\\ê´\u009C¥\u001EÖ\u008EJÖI\u000Bk");

			AddSliderRow (box, shadowBlurSlider, PreferencesPage.General, Decrypt ("", "\u001E¡¨mày\u0095M·²ja\u009Dz"), Decrypt ("\u0011$</\u0006\0\u001B5\u0012èþÿ÷÷ÎÊÁÔ", "Ïª[o½£Ó¨+p("), shadowBlurValueLabel);

			scrollSlider = new ValueSlider {
				MinimumValue = 0,
				MaximumValue = 10,
				MarginTop = 8
			};
			// AddSliderRow returns the row it added. Here that row's bottom margin is set to 6 to
			// separate the scroll slider from the combo rows that follow.
			AddSliderRow (box, scrollSlider, PreferencesPage.General, Decrypt ("", "zå\u0003zRÓY\u008BÖÎÅ£í]"), Decrypt ("", "")).MarginBottom = 6;

			// These three text items are identified only by their index, 0 to 2.
			generalComboBox2 = CreateComboBox ();
			generalComboBox2.Items.Add (Localization.Translate (Decrypt ("§\u0083\u0090\u0094o` EnFLTJZ(.1(L=\u0011\u0010.÷éàÿÏÜÎÂÔ«¥", "\tÁ&ò-m\u0010s\u0010"), 1, false));
			generalComboBox2.Items.Add (Localization.Translate (Decrypt ("ÏûøÌÈÉ\u009Bì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$Eyxv_QH''$6*\u000C\u0003\u001D", "\u0016rò\u0010Ôr¿ö½m"), 2, false));
			generalComboBox2.Items.Add (Localization.Translate (Decrypt ("", "W`Ö±E÷¨¨å`\u0096\u000FÙ"), 3, false));
			AddComboRow (box, generalComboBox2, PreferencesPage.General, Decrypt ("\"\u0015ëþõñÔÔ", "{íÅG\u0083Aáä"), Decrypt ("", "\u00AD×d¿¡p"), GeneralLabelWidth);

			// This is built the same way as the combo above: three text items selected by index
			// and a row aligned with GeneralLabelWidth.
			generalComboBox3 = CreateComboBox ();
			generalComboBox3.Items.Add (Localization.Translate (Decrypt ("\u0082¤µ·\u008D\u008EÞ§\u008CckqiGGSRMk\u00182=(\u000B\0\u0018-öîáüÎÓÏÁÕ¬¤", "½êö'=w\u001C"), 1, false));
			generalComboBox3.Items.Add (Localization.Translate (Decrypt ("ÜöÇÁÛÜì\u0099¢²¸\u0080\u009E\u0096\u0094alc9JDKzY.&\u001F$8\u0017\u000E\u001C\ráóçúò", "\u0097!²-¬\u00A0"), 2, false));
			generalComboBox3.Items.Add (Localization.Translate (Decrypt ("", "«ñ\u0005\u0089wu4_;"), 3, false));
			AddComboRow (box, generalComboBox3, PreferencesPage.General, Decrypt (")ìäçþÈÓÝ", "æÑ¤ ö\u0003óM\u008D\u007FWÁÀ"), Decrypt ("", "í%`\u0013e\u0010ûð¡"), GeneralLabelWidth);

			// Each of the following check boxes is created for the General page and added with a
			// plain true row.
			generalCheckBox2 = CreateCheckBox (PreferencesPage.General, Decrypt ("Ì÷ÉØÓÓ¶º", ""), Decrypt ("", "ÛQå9[?üÙdÜ"), 0);
			AddRow (box, generalCheckBox2, true);
			generalCheckBox3 = CreateCheckBox (PreferencesPage.General, Decrypt ("øÛÕ´¯§¢®", "÷ÎH\u009D8\u000CÏ\u001EkY"), Decrypt ("¢\u009C\u008EgzYyzLORN.:<", "J%À¼=&vr"), 0);
			AddRow (box, generalCheckBox3, true);
			generalCheckBox4 = CreateCheckBox (PreferencesPage.General, Decrypt ("ùÜÔ·®¸£\u00AD", "P³«ý=Lei\t"), Decrypt ("#\u001F\u0011òßúøÍÁÁÑÎ\u008D¥", "t\u001Bçø*B¾T"), 0);
			AddRow (box, generalCheckBox4, true);
			generalCheckBox5 = CreateCheckBox (PreferencesPage.General, Decrypt ("]xxkBDGI", ""), Decrypt ("Af~c{]X`_/;&\"4\u0012\u000E", "yä0s\u0012\u0019"), 0);
			AddRow (box, generalCheckBox5, true);
			generalCheckBox6 = CreateCheckBox (PreferencesPage.General, Decrypt ("", ";=\u000Cãp\u008E\u001CÊ«"), Decrypt ("yYWH\n,6>\u000E/\u001F\u0005?æøúìÄüÇÙÈ££¦", "Exë\u0080Æ>\u0096&y"), 0);
			AddRow (box, generalCheckBox6, true);
			generalCheckBox7 = CreateCheckBox (PreferencesPage.General, Decrypt ("", "{¸÷(êwY"), Decrypt ("ÛóåÐøÚØ¤¨¹¦", ""), 0);
			AddRow (box, generalCheckBox7, true);
			// Like the first general check box, this one's row passes RuntimePlatform.IsWindows.
			generalCheckBox8 = CreateCheckBox (PreferencesPage.General, Decrypt ("", "\u0081?ÕF\\:Ðå"), Decrypt ("", ""), 0);
			AddRow (box, generalCheckBox8, RuntimePlatform.IsWindows);

			AddSectionHeader (box, Decrypt ("¸mj~vG\t~GY%/#=1\u0005\u0008\u0007UÎàþüí", "f÷é´cÑKª"), false);
			generalCheckBox9 = CreateCheckBox (PreferencesPage.General, Decrypt ("Äæøö×", "o\u009E*P!"), Decrypt ("", ""), 0);
			AddRow (box, generalCheckBox9, true);

			AddSectionHeader (box, Decrypt ("", "\u0012EQ®þ/x¶òn\u001Bê\u009B}ºë\u0095"), false);
			generalCheckBox10 = CreateCheckBox (PreferencesPage.General, Decrypt ("", "\u0018\u00AD\"á%ô"), Decrypt (";íÿîïî÷ÃÝÎ\u0094¯¡\u00A0»\u008B\u009E¾\u0096Eqk{h", "t3/£\u0085\u001F\\Ñ"), 0);
			AddRow (box, generalCheckBox10, true);
			generalCheckBox11 = CreateCheckBox (PreferencesPage.General, Decrypt ("qE^_-!!3", "¼|Ç$#ü\u001B"), Decrypt ("", "\u0012xÓ¦\u000Eó"), 0);
			AddRow (box, generalCheckBox11, true);

			// The display tab uses the same pattern: a zero-spacing box with a 15-unit margin,
			// registered with AddTab and then made the current box.
			var displayBox = new VBox {
				Spacing = 0
			};
			displayBox.Margin = 15;
			var displayTab = tabBar.AddTab (Localization.Translate (Decrypt ("5\u0011\u001EêâóµòÛÕÑÛ·©½¹\u0084\u009BÁ´\u0098mmesNZ", ""), 0, false), displayBox);
			box = displayBox;
			AddSectionHeader (box, Decrypt ("", "êb\u0019ð\u0017¯±v"), true);

			displayComboBox1 = CreateComboBox ();
			// The option texts are kept in fields as well as being added as items, so the exact
			// translated strings stay available outside this method.
			displayOption1Text = Localization.Translate (Decrypt ("\u008F»¸\u008C\u0088\u0089Û¬vnt|RB@VY0d\u001E6\u001C\n\u0004\u0017\u0010ÃêäþèÀøÛÕ´¯§¢", ""), 1, false);
			displayOption2Text = Localization.Translate (Decrypt ("bDUW-.~\u0007,\0\n\u0016\u0008äæìóî\u008AäÜú¬®\u00AD¾\u009D\u0080\u009E\u0098\u008EeSfziDBE", ""), 2, false);
			displayComboBox1.Items.Add (displayOption1Text);
			displayComboBox1.Items.Add (displayOption2Text);
			// Display combo rows use DisplayLabelWidth instead of the general tab's width.
			AddComboRow (box, displayComboBox1, PreferencesPage.Display, Decrypt ("©mcf}I\\\\", ""), Decrypt ("\n\"\u00106\u0008\u000B\u00047\u001EðâäüôÏÁÀÛ«¾", "ËÎAi^Ó¤þ"), DisplayLabelWidth);

			var displayCheckBoxLayout = new HBox {
				MarginLeft = 20
			};
			displayCheckBox1 = CreateCheckBox (PreferencesPage.Display, Decrypt ("", "¾B\u0085Á¬"), Decrypt ("", "\r\u0016ñ9ïH¾"), 0);
			// The fixed 200-unit width makes the hint label start at the same offset whatever the
			// check box text is.
			displayCheckBox1.WidthRequest = 200;
			displayCheckBoxLayout.PackStart (displayCheckBox1);
			displayHintLabel = new HintLabel (Localization.Translate (Decrypt ("", ""), 0, false));
			displayCheckBoxLayout.PackStart (displayHintLabel);
			box.PackStart (displayCheckBoxLayout);

			displayCheckBox2 = CreateCheckBox (PreferencesPage.Display, Decrypt ("$\u001F\u0011ðëûîÒ", ""), Decrypt ("", "ú\u001Beø\u001B/"), 0);
			AddRow (box, displayCheckBox2, true);
			displayCheckBox3 = CreateCheckBox (PreferencesPage.Display, Decrypt ("ßúöÕÀÆÁÏ", ""), Decrypt ("®\u0095\u0089lzrnDdNEI\u0007978\u0014\u0002\n!\u0014ìÿöðë", ""), 0);
			AddRow (box, displayCheckBox3, true);
			displayCheckBox4 = CreateCheckBox (PreferencesPage.Display, Decrypt ("|GYH##&*", "aU(I·\u009D¹Y\u0095¦"), Decrypt ("", "²r}\u0005Vý¯ó"), 0);
			AddRow (box, displayCheckBox4, true);

			AddSectionHeader (box, Decrypt ("ÇãðôðÁ\u0083äÉ§¯µ¥»\u008B\u008F\u0096\u0089,J\u007Fyj@BG", ""), false);

			// The three option texts are stored in fields, like those of the first display combo,
			// and added in order at indexes 0 to 2.
			displayComboBox2 = CreateComboBox ();
			displayOption3Text = Localization.Translate (Decrypt ("", ""), 1, false);
			displayOption4Text = Localization.Translate (Decrypt ("", ""), 2, false);
			displayOption5Text = Localization.Translate (Decrypt ("ñÕ¢¦¾¿ñ¶\u009F\u0091\u009Dfxtv|C^\u001At,\r\"69$\u0002\u0017>óçÿÐôÈÎÁ", "\u001CÁ`w\u0016Qkg([û="), 3, false);
			displayComboBox2.Items.Add (displayOption3Text);
			displayComboBox2.Items.Add (displayOption4Text);
			displayComboBox2.Items.Add (displayOption5Text);
			AddComboRow (box, displayComboBox2, PreferencesPage.Display, Decrypt ("", ""), Decrypt (":\u0012ÇøðÿÞÈÉðÉ\u00AD¹\u0096¾²\u0080\u009F", "ß¤\u0015Û"), DisplayLabelWidth);

			displayCheckBox5 = CreateCheckBox (PreferencesPage.Display, Decrypt ("ôÑ«¸¶´\u0095", "\u009B¹Ä\u009Dù"), Decrypt ("", "\u00AD\u0094«å ÚÁ8\u0085ø\u0015\u000BËíp@w"), 0);
			AddRow (box, displayCheckBox5, true);
			displayCheckBox6 = CreateCheckBox (PreferencesPage.Display, Decrypt ("", "ä½\u0011«î:]"), Decrypt ("", "e17ö"), 0);
			AddRow (box, displayCheckBox6, true);
			displayCheckBox7 = CreateCheckBox (PreferencesPage.Display, Decrypt ("ù®¦»³³\u0090", ""), Decrypt ("\u001B'9*%\u001F\u0006\u0018ãïãðò×ýÙÝÑ\u0088¢\u00A0¾\u0091\u00A0\u0083²\u0093vym", "øïòl³Bcý\tô"), 0);
			AddRow (box, displayCheckBox7, true);
			displayCheckBox8 = CreateCheckBox (PreferencesPage.Display, Decrypt ("ÝÊÂÇß¯¼", "e)n¡_\u008BÕT®;áÆE"), Decrypt ("", ""), 0);
			AddRow (box, displayCheckBox8, true);
			displayCheckBox9 = CreateCheckBox (PreferencesPage.Display, Decrypt ("ÂçáâøÊß", ""), Decrypt ("ÑáÿàßÑØÒÙ©¥ª¸©©\u0084\u0096\u0090galwiMD\\}!3+\u00142\u0007>\u0018\u0015\u001AÏãØòÑÝ", ""), 0);
			// The 20-unit left margin indents this check box under the row before it.
			displayCheckBox9.MarginLeft = 20;
			AddRow (box, displayCheckBox9, true);

			AddSectionHeader (box, Decrypt ("", "j\u0001\u0011)Tó6üc"), false);

			displayComboBox3 = CreateComboBox ();
			displayOption6Text = Localization.Translate (Decrypt ("BduwMN\u001EgL *6(\u0004\u0006\u000C\u0013\u000EªØúö×÷ÜÐÊª¯¦", ""), 0, false);
			displayOption7Text = Localization.Translate (Decrypt ("", "ÕmO\n"), 0, false);
			displayComboBox3.Items.Add (displayOption6Text);
			displayComboBox3.Items.Add (displayOption7Text);
			AddComboRow (box, displayComboBox3, PreferencesPage.Display, Decrypt ("°\u0095l}uyju^VL(-8%", ""), Decrypt ("\u00171%\u0001\u001D\u0018éÈäãÿÆÄÞß¯¼", "äêÞ©\u0003 "), DisplayLabelWidth);

			displayCheckBox10 = CreateCheckBox (PreferencesPage.Display, Decrypt ("", "ê\rÄ\u008A-\u000C|"), Decrypt ("", "¼L[ü\u0099kõùê\u0003à"), 0);
			AddRow (box, displayCheckBox10, true);
			displayCheckBox11 = CreateCheckBox (PreferencesPage.Display, Decrypt ("ËàøéÁÅÆé²¢¸¼¹\u0094\u0099", "¿®\u0010\n\\6\u0082];ðâbÆ"), Decrypt ("", "rZµö\u00ADÚ0\u0014zþ"), 0);
			displayCheckBox11.MarginLeft = 20;
			AddRow (box, displayCheckBox11, true);
			displayCheckBox12 = CreateCheckBox (PreferencesPage.Display, Decrypt ("3\u0018\u0010ñéýîñÚÊÀÔ¡¼¡", "¨RL))ÑÛ¦:p\u0001t¯ÉZõ\u0094"), Decrypt ("LaoMy\\VG\u0008)73\0)\u001B\u0002\u001CçãÿüÎÓÝ", ""), 0);
			AddRow (box, displayCheckBox12, true);
			displayCheckBox13 = CreateCheckBox (PreferencesPage.Display, Decrypt ("ø\u00AD§¤²°\u0091¼\u0081\u009Ft`u`m", ""), Decrypt ("ÛçùêôÏÔí¨²£·²\u0082\u0083\u009D\u008B", "øè\u0083#$\u0096àctx"), 0);
			AddRow (box, displayCheckBox13, true);
			displayCheckBox14 = CreateCheckBox (PreferencesPage.Display, Decrypt ("", ""), Decrypt ("", "Ü\u001A÷\u00ADpar"), 0);
			AddRow (box, displayCheckBox14, true);
			displayCheckBox15 = CreateCheckBox (PreferencesPage.Display, Decrypt ("", ""), Decrypt ("", "þN\"gC`\u0084"), 0);
			// This row passes RuntimePlatform.IsLinux, so it depends on running on Linux.
			AddRow (box, displayCheckBox15, RuntimePlatform.IsLinux);
			displayCheckBox16 = CreateCheckBox (PreferencesPage.Display, Decrypt ("", "«ÇÓ\u0004^9"), Decrypt ("aJZ0$1,-\u00071\u0003\näïû", ""), 0);
			AddRow (box, displayCheckBox16, true);

			AddSectionHeader (box, Decrypt ("", "¡¾d\u0013å\u0097â"), false);

			// The two-column area is packed into displayBox, which is still the current box at
			// this point. Later rows go into the columns because box is reassigned.
			var displayColumns = new HBox {
				Spacing = 0
			};
			displayBox.PackStart (displayColumns);
			// Two 280-unit columns request 560 units, which fits within the 570 units left by the
			// window width and the tab margins.
			var displayLeftColumn = new VBox {
				Spacing = 0,
				WidthRequest = 280
			};
			var displayRightColumn = new VBox {
				Spacing = 0,
				WidthRequest = 280
			};
			// Both columns are packed with expand set to true so they share any extra width. The
			// editor tab's columns further down are packed without it.
			displayColumns.PackStart (displayLeftColumn, true);
			displayColumns.PackStart (displayRightColumn, true);

			box = displayLeftColumn;
			displayCheckBox17 = CreateCheckBox (PreferencesPage.Display, Decrypt ("\u00A0\u0082\u0095`~", "¤\u001AXØ\u000Cðng(þ\\["), Decrypt ("æÅ\u00AD©\u0093ª¾\u008F\u0083\u0087´mKahsONUO+&>\u0012&\u000C\u0018", ""), 0);
			AddRow (box, displayCheckBox17, true);
			displayCheckBox18 = CreateCheckBox (PreferencesPage.Display, Decrypt ("\0\"5\u0001\u0019", "R+\u0084M´ä´d`¥\u009Dûø"), Decrypt ("ÎëéñòÏ×Ñë®¬¨\u0096°\u0081¯\u009C\u0094vl~cQKh\\O#$*\u00151\r\u0008\u0019", "¡Ç\u009C}¿á\u0010Ýðäl"), 0);
			AddRow (box, displayCheckBox18, true);

			box = displayRightColumn;
			displayCheckBox19 = CreateCheckBox (PreferencesPage.Display, Decrypt ("l^Y]M", "\"hÐÇ@V\u0003"), Decrypt ("2èìêÔïÅÂÜ÷¡ª«\u009C²·\u008B\u0093", "\u008A\u0093¨³·@\t"), 0);
			AddRow (box, displayCheckBox19, true);

			// The check box and help link are created only on Windows. On other platforms
			// displayCheckBox20 and displayHelpLink are not assigned by this method, so code using
			// them must cope with their absence.
			if (RuntimePlatform.IsWindows) {
				var helpLinkLayout = new HBox ();
				displayCheckBox20 = CreateCheckBox (PreferencesPage.Display, Decrypt ("Îüçóï", "««5ôi\u001D+\u0097n6"), Decrypt ("", "Ä:~\u009A«º\u0097"), 0);
				helpLinkLayout.PackStart (displayCheckBox20);

				displayHelpLink = new LinkLabel {
					Text = Localization.Translate (Decrypt ("9íêþöÇ\u0089þÇÙ¥¯£½±\u0085\u0088\u0087ÕWed{wC^uH\u000F&%$; \u001A\u0016\u0014õû", ""), 1, false),
					MarginLeft = 5,
					Visible = true
				};

				// Activating the link opens a fixed help page through HelpPages.Open.
				displayHelpLink.NavigateToUrl += (sender, e) => {
					HelpPages.Open (Decrypt ("NY@Kxf\u007F )\u0012B\u0007\u0012äêý÷ôÊ\u0085ÑÖ\u00ADèªº¿\u0090Å\u0085\u0097udfpo\u000EC_^P", "ÃT5ØzeªÇs\u0002\u001C"), true);
				};
				helpLinkLayout.PackStart (displayHelpLink);
				// The check box and link share one horizontal row, so the link sits directly after
				// the check box text with a 5-unit gap.
				AddRow (box, helpLinkLayout, true);
			}

			displayCheckBox21 = CreateCheckBox (PreferencesPage.Display, Decrypt ("VTOKG", "Icä\u0087\u008B"), Decrypt ("¾\u009C\u0094tKr{pSC@H\r'\u0012%?\u000C\u0002\06èûû", "\u001BÛ\u0016à±OéÖ"), 0);
			AddRow (box, displayCheckBox21, true);

			// The editor tab holds two 280-unit columns. Here they are packed without the expand
			// flag used on the display tab.
			var editorBox = new VBox {
				Spacing = 0
			};
			editorBox.Margin = 15;
			var editorTab = tabBar.AddTab (Localization.Translate (Decrypt ("´\u009E\u009Fjbs5r[UQ[7)=9\u0004\u001BA8\u0012ðîáÜÄÎÚÚÎ", "ùA\\Y»\u009C»\u00AD"), 0, false), editorBox);
			box = editorBox;

			var editorColumns = new HBox {
				Spacing = 0
			};
			editorBox.PackStart (editorColumns);
			var editorLeftColumn = new VBox {
				Spacing = 0,
				WidthRequest = 280
			};
			var editorRightColumn = new VBox {
				Spacing = 0,
				WidthRequest = 280
			};
			editorColumns.PackStart (editorLeftColumn);
			editorColumns.PackStart (editorRightColumn);

			// Rows up to the column switch go into the left column.
			box = editorLeftColumn;
			AddSectionHeader (box, Decrypt ("bDUW-.~\u0007,\0\n\u0016\u0008äæìóî\u008Aì××¥µ¯¹", ""), true);

			textRenderingComboBox = CreateComboBox ();
			// These items are added with a value and a label, so the selection can map back to a
			// TextRendering value rather than relying on the item index.
			textRenderingComboBox.Items.Add (Ixlerio.TextRendering.Default, Localization.Translate (Decrypt ("\u00AD\u0099\u0096\u0092ij:KPLVRL \"0?\u0012F<\u001F\u0010ôç÷", "ß*\u0010Ï|^ÊÉ\u008Bw"), 0, false));
			textRenderingComboBox.Items.Add (Ixlerio.TextRendering.Smooth, Localization.Translate (Decrypt ("J|}OEV\u0016o4(2>\u0010\u000C\u001E\u0014\u001Bö¢ÞïÍÜÆõÒ¨¾¿·", ""), 0, false));
			AddComboRow (box, textRenderingComboBox, PreferencesPage.Editor, Decrypt ("z!%7+\u0001\u000B", "eÞQ§Ý"), Decrypt ("ñ¥²½¬\u0094", "õªÎNEý\u0016"), EditorLabelWidth);

			lineSpacingComboBox = CreateComboBox ();
			// Line spacing items are plain strings made by formatting numbers, five of them from
			// 1.2 to 2 in steps of 0.2. The selection is therefore only available as text or
			// index, not as a number.
			lineSpacingComboBox.Items.Add (1.2.ToString (Decrypt (">;,", "Ð\u0093çÁÓ{;")));
			lineSpacingComboBox.Items.Add (1.4.ToString (Decrypt ("", "")));
			lineSpacingComboBox.Items.Add (1.6.ToString (Decrypt ("CT±", "\u0088úæ\t\u001E")));
			lineSpacingComboBox.Items.Add (1.8.ToString (Decrypt ("3$!", "Î\u0005jÄ")));
			lineSpacingComboBox.Items.Add (2.ToString (Decrypt ("É/8", "e`/\u0005|÷\u00853-")));
			AddComboRow (box, lineSpacingComboBox, PreferencesPage.Editor, Decrypt ("¾dfjd|H", ""), Decrypt ("ÁýõÇúÀÖÝ¬¢´", "©'òÉé\u000B"), EditorLabelWidth);

			decorationComboBox = CreateComboBox ();
			// Each decoration item carries its DecorationStyle value, so reordering the items does
			// not change what a selection means.
			decorationComboBox.Items.Add (DecorationStyle.None, Localization.Translate (Decrypt ("«\u009F\u009Cict4qZJPX6.<:\u0005\u0014@=\u0015çï", "ÚTiW~"), 0, false));
			decorationComboBox.Items.Add (DecorationStyle.Simple, Localization.Translate (Decrypt ("", "°Òt£ÜÒ{_\u0083"), 0, false));
			decorationComboBox.Items.Add (DecorationStyle.Outlined, Localization.Translate (Decrypt ("hZ[-'(x\r\u0016\u000E\u0014\u001CòâàöùÐ\u0084óÝÓ©º", " À\u0089ÁÅP¸×V0\u0095"), 0, false));
			decorationComboBox.Items.Add (DecorationStyle.Filled, Localization.Translate (Decrypt ("/\u001B\u0018ìèé»ÌÑÏ×ÝÍ££·¾\u0091Ç¹\u0099\u0092ocq", "\\)+º\u0019^LØ"), 0, false));
			AddComboRow (box, decorationComboBox, PreferencesPage.Editor, Decrypt ("òÙ\u00AD¯£¹³", "¡ë÷0Tjg¿[!"), Decrypt ("ÇòÎÝÈÞÉ\u008D¨½·", "\u0099ù2ÍA=k\u008Cì"), EditorLabelWidth);

			fontScaleComboBox = CreateComboBox ();
			// The font scale items carry float values 1, 1.3 and 1.6 alongside their translated
			// labels.
			fontScaleComboBox.Items.Add (1f, Localization.Translate (Decrypt ("9íêþöÇ\u0089þÇÙ¥¯£½±\u0085\u0088\u0087ÕPgpts", "\"\u009B\u00869Þ¾aóí"), 0, false));
			fontScaleComboBox.Items.Add (1.3f, Localization.Translate (Decrypt ("ÝÉÆÂÚÛí\u009A£½¹\u0083\u009F\u0091\u0095`ob6RCI]N/", "ËU¯È:å"), 0, false));
			fontScaleComboBox.Items.Add (1.6f, Localization.Translate (Decrypt ("=éæâúû\u008DúÃÝÙ£¿±µ\u0081\u008C\u0083Ù²g\u007Fs~", "3\u009F=iÕ}q"), 0, false));
			AddComboRow (box, fontScaleComboBox, PreferencesPage.Editor, Decrypt ("", "\u0018¢áF\u008B"), Decrypt ("TupLDgR8,", "q¶/¹5\u0005Wè"), EditorLabelWidth);

			wrapWidthComboBox = CreateComboBox ();
			// Wrap width items carry NarrowWrapWidth, MediumWrapWidth and the literal 120 as
			// values, in that order.
			wrapWidthComboBox.Items.Add (NarrowWrapWidth, Localization.Translate (Decrypt ("", "pRQÛè\tºíò¾"), 1, false));
			wrapWidthComboBox.Items.Add (MediumWrapWidth, Localization.Translate (Decrypt ("", ")®{H\tñ\u0017±\u009E"), 2, false));
			wrapWidthComboBox.Items.Add (120, Localization.Translate (Decrypt ("", "\u007F@\"ÇÊ\u008E©"), 3, false));
			AddComboRow (box, wrapWidthComboBox, PreferencesPage.Editor, Decrypt ("ïÊØØ¶ª¾", "ÃC'z#BSÚÒÀ\u008CAA9"), Decrypt ("<ðÿóúÈÊËÛÈ°\u008C¾¶«µ\u0084\u008E\u009E", ":Ï\\\u0017çgD¶HñZµ\u0084"), EditorLabelWidth);

			// As on the display tab, the check box and help link share an indented horizontal box
			// packed directly into the column.
			var editorLinkLayout = new HBox {
				MarginLeft = 20
			};
			editorCheckBox1 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("s^,,\"62", "øT°6\u0014¼ô&{"), Decrypt (":õôúúñçËÅÝù©¿¹º\u0096§\u009F\u0083\u009Bu", "¾j°\u009FiÕwï\u0004Ó}"), 0);
			editorLinkLayout.PackStart (editorCheckBox1);
			box.PackStart (editorLinkLayout);

			// Unlike the display tab's link, Visible is not set here, and the link is created on
			// every platform.
			editorHelpLink = new LinkLabel {
				Text = Localization.Translate (Decrypt ("", ""), 1, false),
				MarginLeft = 5,
				MarginTop = 2
			};
			// Activating the link opens a fixed help page through HelpPages.Open.
			editorHelpLink.NavigateToUrl += (sender, e) => {
				HelpPages.Open (Decrypt ("Ó¶½\u00A0íñÊ\u009B\u0084\u008D,}xr|WMZTo+ ;r\0\u0004\u0011\n¯ãïáù\u008EÞØÕÚë«»©\u008F\u0088\u0084Ú\u0097hk{", "qÃl\u001AXxï°\u000E[MÊ"), true);
			};
			editorLinkLayout.PackStart (editorHelpLink);

			// The entry is indented 40 units, one level deeper than the check box row above it.
			editorTextEntry = new SettingsTextEntry {
				WidthRequest = 150,
				MarginLeft = 40,
				MarginRight = 40,
				MarginTop = 2,
				MarginBottom = 2
			};
			// On Linux the entry's vertical margins become 5 and 7 in place of 2 and 2. The date
			// preview entries on the language tab apply the same adjustment.
			if (RuntimePlatform.IsLinux) {
				editorTextEntry.MarginTop = 5;
				editorTextEntry.MarginBottom = 7;
			}
			box.PackStart (editorTextEntry);

			// The value label is indented 40 units to line up under the text entry.
			editorValueLabel = new ValueLabel {
				MarginLeft = 40
			};
			box.PackStart (editorValueLabel);

			AddSectionHeader (box, Decrypt ("", "'Þ\tTà"), false);
			editorCheckBox2 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("²\u0094kdqcwJB", "\u007Fj=Ì\u0094«Ý"), Decrypt ("", "Ví_,B§\u009E\u0001"), 0);
			AddRow (box, editorCheckBox2, true);
			editorCheckBox3 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", ""), Decrypt ("ÚóÏÃßø·»£¸¬", "äwØc@³âÇ\u0092\u0015Þ"), 0);
			AddRow (box, editorCheckBox3, true);
			editorCheckBox4 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("¹nncthJE_", "C²Ú(\u0011%ó"), Decrypt ("àÆÑÕ°§»¾\u0088\u0093¢\u009C\u0092ax]whHXPN", ""), 0);
			AddRow (box, editorCheckBox4, true);

			AddSectionHeader (box, Decrypt ("<\u0016çáûü\u008CùÂÒØ\u00A0¾¶´\u0082\u008D\u009CØµ`mw\u007FSiAR{+$&<\u0012", ""), false);
			editorCheckBox5 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", "_²´UÜi;|èýÝB¼\u0014u"), Decrypt ("", "\nÇ.Áè*eÚ\u008Fä¶"), 0);
			AddRow (box, editorCheckBox5, true);
			editorCheckBox6 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", "I\u0013\u0002w"), Decrypt ("", "Ëïð5ç$D\u0092b\u00A0P"), 0);
			// The 20-unit left margin indents this check box under the row before it.
			editorCheckBox6.MarginLeft = 20;
			AddRow (box, editorCheckBox6, true);
			editorCheckBox7 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("-\t\u0012\u001EäúÎøùâÄÝÍ¥µ", "_Õù68ò"), Decrypt ("?\u0018ð÷ëñÐÊÄÚË", ""), 0);
			AddRow (box, editorCheckBox7, true);
			editorCheckBox8 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", "\u001Eðì,8Ù\u0085"), Decrypt ("", "/MP÷?ôË\u0013bwÙ"), 0);
			AddRow (box, editorCheckBox8, true);
			editorCheckBox9 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", "þ`Oúrû\u0001³Üc(H"), Decrypt ("", "\u0001\u00052pD³»"), 0);
			AddRow (box, editorCheckBox9, true);
			editorCheckBox10 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", "$[í#úÙ·#*à\u0080ëõfTÛ"), Decrypt ("\u000193;5\u001E\u001A\u000CàüêÔüÇÀÞÐ®¬½\u0094²\u0087¿\u009F\u0094iiepxnO_LV)#'", ""), 0);
			AddRow (box, editorCheckBox10, true);

			AddSectionHeader (box, Decrypt ("áÅÒÖ®¯á\u0086¯\u0081\u008D\u0097\u008Bdflsn\ndBM)( &", ""), false);
			editorCheckBox11 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("!\u0005\u0008êåÿë", "&\\Ì\u001Fs\u0018"), Decrypt ("ÎèúðïïÃßÓì£¡±¸\u0096¨\u0094\u009D\u009FehzovLHC", "\u0002ÏVXÝÉ \u0001ïæ\u00A0-"), 0);
			AddRow (box, editorCheckBox11, true);
			editorCheckBox12 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("äÂÍ©¨\u00A0¦", ";6Vã?û±ìÇ"), Decrypt ("\u0010-+\t>\u0019\u001AðýÁâñÑÉÀ", "«\u001Fv\u0010\u000CØø"), 0);
			AddRow (box, editorCheckBox12, true);
			editorCheckBox13 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("&\0\u0003\u0017êâà", ""), Decrypt ("\\Q_]k%)/85\r\r=\u0011\u0011íþ", "?òg\u0083\u001C"), 0);
			AddRow (box, editorCheckBox13, true);
			editorCheckBox14 = CreateCheckBox (PreferencesPage.Editor, Decrypt (";\u000Böàÿùí", "¿\u0097ÌPcá\u0019øÌÅà½"), Decrypt ("kO#!88\n\u000C\u0013\u001C", ""), 0);
			AddRow (box, editorCheckBox14, true);
			editorCheckBox15 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", "#\u0007iÇ\u009E¦NÁT)"), Decrypt ("", "\u0012ü¬\u0019Çp("), 0);
			AddRow (box, editorCheckBox15, true);
			editorCheckBox16 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", ""), Decrypt ("ª\u0084\u0082\u009DrsB|rH\u007FAWQ\u00035 )\u0003\n\u00044\u0016ìà÷ÎÉÇÚÑÕ°", ""), 0);
			AddRow (box, editorCheckBox16, true);

			// From here on, rows go into the right column, which starts with its own first header.
			box = editorRightColumn;
			AddSectionHeader (box, Decrypt ("ØÊËÝ×Øè\u009D¦¾\u0084\u008C\u0082\u0092\u0090ehg5f@CGR$5", ""), true);
			editorCheckBox17 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("ý©´¾¹½\u009A", "3±àó(Ü6lÍø\u0086ôÇz"), Decrypt ("", "\r].*!Û\u0003-"), 0);
			AddRow (box, editorCheckBox17, true);
			editorCheckBox18 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("\u000C&%-\u0008\n\u000B", "¬Ër]x{l\u0082Ä"), Decrypt ("", "2öF`7\u001F£µK"), 0);
			AddRow (box, editorCheckBox18, true);
			editorCheckBox19 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("CgflOKH", "+¼\u0089\u0095½Åô-;"), Decrypt ("", "¹©c\u0098ÑÊÏ´G|"), 0);
			AddRow (box, editorCheckBox19, true);
			editorCheckBox20 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", "\"X\u0086Aâ¦`ôÆù"), Decrypt ("", "ªNby\\\u0080<\u0090uzìB"), 0);
			// The 20-unit left margin indents this check box under the row before it.
			editorCheckBox20.MarginLeft = 20;
			AddRow (box, editorCheckBox20, true);

			AddSectionHeader (box, Decrypt ("", ""), false);
			editorCheckBox21 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", "ôÖÈBá\u0092~áÚ¼"), Decrypt ("", "\\¼aL"), 0);
			AddRow (box, editorCheckBox21, true);
			editorCheckBox22 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", "Åþ9§o-e6\u00A0¤¸"), Decrypt ("", "\u0084ÔIÂ¥iæ¼?öj"), 0);
			AddRow (box, editorCheckBox22, true);
			editorCheckBox23 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("¼\u0083\u0092\u008COc`~POQT[", ""), Decrypt ("KETZZN&\t$*,\t\u001F5\u0015æÚóåñÉÀ\u0081", ""), 0);
			AddRow (box, editorCheckBox23, true);

			// The label is created as its own row, using WideLabelWidth and 3-unit margins above
			// and below. The combo under it is added with AddRow instead of AddComboRow because
			// its label is this separate row.
			var firstOptionsLabel = CreateLabel (PreferencesPage.Editor, Decrypt ("@oFXxVK#?2:\u0001\u000C", ")5\u007F7"), Decrypt ("\u0005*8)\r\u0004\u001C\u001CäÓæúéÄÂÅöÞ«¨§", "Jç\u0097~\u001Fïi\u0098\"pá¡±Ç÷"), WideLabelWidth);
			firstOptionsLabel.MarginBottom = 3;
			firstOptionsLabel.MarginTop = 3;
			AddRow (box, firstOptionsLabel, true);

			editorComboBox1 = CreateComboBox ();
			// The 20-unit indent places the combo under its label row. Its three text items are
			// selected by index 0 to 2.
			editorComboBox1.MarginLeft = 20;
			editorComboBox1.Items.Add (Localization.Translate (Decrypt ("<\u0016çáûü\u008CùÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ°`bgsNFJRi,$'>\u0008\u0013 \u0014\u0011æù", ")sÒ\t\u0016µm\u001D\u000B"), 1, false));
			editorComboBox1.Items.Add (Localization.Translate (Decrypt ("ëßÜ¨¤µ÷°\u0095\u008B\u0093\u0099vn|zET\0xY->871\u0003\t \u0013íü÷ÿêëÍÞß²", ""), 2, false));
			editorComboBox1.Items.Add (Localization.Translate (Decrypt ("2\u0014åçýþ\u008E÷ÜÐÚ¦¸´¶¼\u0083\u009EÚ¶fdeqpHHPo*&%06\u0011\"\u0012\u0017äû", ""), 3, false));
			AddRow (box, editorComboBox1, true);

			var secondOptionsLabel = CreateLabel (PreferencesPage.Editor, Decrypt ("", ""), Decrypt ("cKGVW*$6\u00146\u0008\u0006\u00072ìÇÿãûÖ", ""), WideLabelWidth);
			secondOptionsLabel.MarginBottom = 3;
			secondOptionsLabel.MarginTop = 3;
			AddRow (box, secondOptionsLabel, true);

			// This follows the same layout as the combo above: an indented combo under a separate
			// label, here with two text items.
			editorComboBox2 = CreateComboBox ();
			editorComboBox2.MarginLeft = 20;
			editorComboBox2.Items.Add (Localization.Translate (Decrypt ("ZLM_U&f\u001F$8\u0002\u000E\0\u001Cîäëæ²àÆØÛÔ¯£³\u0097\u008B\u0087\u009B\u0084·hC{oGZ", ""), 1, false));
			editorComboBox2.Items.Add (Localization.Translate (Decrypt ("7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß»lnm~uMM}QQ->\u001D5,\u0006\u0004\u0012\r", "ai$\u0084"), 2, false));
			AddRow (box, editorComboBox2, true);

			AddSectionHeader (box, Decrypt ("", "L> \u001B"), false);
			editorCheckBox24 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("äÉ«§¤¾°\u0082", "Ièr\u0010ù©Ï"), Decrypt ("", "KJá®jobÍ"), 0);
			AddRow (box, editorCheckBox24, true);
			editorCheckBox25 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("§\u008Coc`rLN", ""), Decrypt ("VHNXN&,\u001C6<\0\0", ""), 0);
			AddRow (box, editorCheckBox25, true);
			editorCheckBox26 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("{@P.3';;", "¹C\u0085¨è¯\u0014QÁ"), Decrypt ("âÜÚ¬²ª°\u0090\u008A\u0084\u009A\u008BAijXyM^XWQ5", "Ú©ÛKèY\u0007ß"), 0);
			AddRow (box, editorCheckBox26, true);
			editorCheckBox27 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("i2. !5\r\r", "\rs\u0091'\u0013AD"), Decrypt ("", ""), 0);
			AddRow (box, editorCheckBox27, true);
			editorCheckBox28 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("Ty{wTN@R", ""), Decrypt ("", ""), 0);
			AddRow (box, editorCheckBox28, true);
			editorCheckBox29 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", ""), Decrypt ("ZnSBPVw#,0>\u0010", ""), 0);
			AddRow (box, editorCheckBox29, true);

			AddSectionHeader (box, Decrypt ("", "\u000B\u007FÉ\u0085{"), false);
			editorCheckBox30 = CreateCheckBox (PreferencesPage.Editor, Decrypt (";\u0013ïýöôÃÛÔ", "&JN¹$cW"), Decrypt ("êÚ¶¡µ¸\u0087¼¢»", ""), 0);
			AddRow (box, editorCheckBox30, true);
			editorCheckBox31 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", ""), Decrypt ("]uhVLg^J-#&.'\u0007\u001D\u001B\u001Cðÿû÷Ç", "ËkÏ\u0006M^9'\u009F¬."), 0);
			AddRow (box, editorCheckBox31, true);
			editorCheckBox32 = CreateCheckBox (PreferencesPage.Editor, Decrypt ("", "\u00A0:¨Ô]\u0093|Nl"), Decrypt ("=\u0015\u0008öìÇþêÍÃÆÎ\u0082§£¹¯\u0097", "lm³ß÷ù@"), 0);
			AddRow (box, editorCheckBox32, true);

			// The language tab is built with the same margin and AddTab pattern as the earlier
			// tabs.
			var languageBox = new VBox {
				Spacing = 0
			};
			languageBox.Margin = 15;
			var languageTab = tabBar.AddTab (Localization.Translate (Decrypt ("\u0083§´°\u008C\u008Dß¨rbhpnFDR]Lh\u001E-(\u0016\u000C\u001D", "z\u007FÅ\u0008Ñú×^ý"), 0, false), languageBox);
			box = languageBox;
			AddSectionHeader (box, Decrypt ("ó×¤\u00A0¼½Ï¸\u009D\u0093\u009B`~vtBM\\\u0018h4/3-\u0005\u0014", "cæ®¾1\u0080<ñ"), true);

			languageComboBox1 = CreateComboBox ();
			languageComboBox1.Items.Add (Localization.Translate (Decrypt ("¼ifbz{\rzC]Y#?15\u0001\u000C\u0003Y?éûòãÒ", ""), 0, false));
			languageComboBox1.Items.Add (Localization.Translate (Decrypt ("", "{3Ü\u0082"), 0, false));
			languageComboBox1.Items.Add (Localization.Translate (Decrypt ("âÄÕ×\u00AD®þ\u0087¬\u0080\u008A\u0096\u0088ggsrm\u000BbVL$:", "+ÑäÄ"), 0, false));
			AddComboRow (box, languageComboBox1, PreferencesPage.Language, Decrypt ("", ""), Decrypt ("¿lnqrfH\\`L'+%=,)\u0003'\u000Fãûäâî", ""), WideLabelWidth);

			storageComboBox = CreateComboBox ();
			// Storage items are the enum names themselves, not translated strings. Local, Synced
			// and Shared are always present, so the combo holds either three or four items.
			storageComboBox.Items.Add (StorageOptions.StorageMode.Local.ToString ());
			storageComboBox.Items.Add (StorageOptions.StorageMode.Synced.ToString ());
			storageComboBox.Items.Add (StorageOptions.StorageMode.Shared.ToString ());
			// The Server item is considered only when a current id is set, meaning it is not
			// BrainEntry.NoId.
			if (DesktopApp.CurrentBrainId != BrainCatalog.BrainEntry.NoId) {
				// Single requires exactly one registry entry with the current id; none or several
				// matches throw InvalidOperationException. Server is added only when that entry
				// reports SupportsServer.
				if (DesktopApp.BrainRegistry.Entries.Single (entry => entry.Id == DesktopApp.CurrentBrainId).SupportsServer) {
					storageComboBox.Items.Add (StorageOptions.StorageMode.Server.ToString ());
				}
			}
			AddComboRow (box, storageComboBox, PreferencesPage.Language, Decrypt ("UwjthFY", ""), Decrypt ("ÛåøÂÞÔû×§£º¾\u008E", ""), WideLabelWidth);

			// This header, check box and note are created only on Linux. On other platforms
			// languageCheckBox1 is not assigned by this method.
			if (RuntimePlatform.IsLinux) {
				AddSectionHeader (box, Decrypt ("", "ùñ\u009E1¡3+è"), false);

				languageCheckBox1 = CreateCheckBox (PreferencesPage.Language, Decrypt ("ÔîàÿÏÕÃÔÒ\u00A0¯", "u&\u0088`«È\u0088~&"), Decrypt ("$\u0001\u001B\u000FæøçýÚÈÈÆÜ»", "'\u0096¥\u0004"), 0);
				AddRow (box, languageCheckBox1, true);

				AddNote (box, Decrypt ("cGTP,-\u007F\u0008-\u0003\u000B\u0011\tççóòí\u008BïÜÔ²\u00AD½\u00A0¸¡\u0085\u0097\u008BfqJnmHJ[W%#", "ÆÅ^<øóX*£¦"));
			}

			AddSectionHeader (box, Decrypt ("ÜöÇÁÛÜì\u0099¢²¸\u0080\u009E\u0096\u0094alc9RJORV(2.\"4\u000B\u0005", "û\u0083\u001Dûù¸>Ï"), false);
			interfaceLanguageComboBox = CreateComboBox ();
			// There is one item per available language, in the order
			// Localization.AvailableLanguages gives. The default language is shown through
			// Translate, and the whole concatenated string is what gets translated. Any other
			// language shows CultureInfo's EnglishName, for example "fr" gives "French". A name
			// that CultureInfo does not recognise throws CultureNotFoundException.
			foreach (string option in Localization.AvailableLanguages) {
				interfaceLanguageComboBox.Items.Add (option == Localization.DefaultLanguage ? Localization.Translate (Decrypt ("", "°U¤\\¢¤Ø\u001C") + Localization.DefaultLanguage, 0, false) : new System.Globalization.CultureInfo (option).EnglishName);
			}
			AddComboRow (box, interfaceLanguageComboBox, PreferencesPage.Language, Decrypt ("", "f\u0080SýC%"), Decrypt ("%\u001D\u000Eäúé÷þÁçÓ×§²¯²¹", ""), WideLabelWidth);

			translationComboBox = CreateComboBox ();
			// This is built the same way as the interface language list, from
			// TranslationService.KnownLanguages, with the same default-language handling and the
			// same CultureInfo requirement.
			foreach (string language in Ixlerio.TranslationService.KnownLanguages) {
				translationComboBox.Items.Add (language == Localization.DefaultLanguage ? Localization.Translate (Decrypt ("nXYS)*z\u000B\u0010\u000C\u0016\u0012\u000CàâðÿÒ\u0086", "\u009E\t#_") + Localization.DefaultLanguage, 0, false) : new System.Globalization.CultureInfo (language).EnglishName);
			}
			AddComboRow (box, translationComboBox, PreferencesPage.Language, Decrypt ("¹\u0093gj~pZFZ\\S-", "\u0089¬+\u0094V©Ì4"), Decrypt ("", "wÞgGën{\u0019"), WideLabelWidth);

			if (RuntimePlatform.IsLinux) {
				// On Linux the translation combo is still built and filled, but it is made
				// insensitive and followed by a note.
				translationComboBox.Sensitive = false;
				AddNote (box, Decrypt ("ËÿüÈÄÕ\u0097\u0090µ«³¹\u0091\u008F\u009F\u009Bet X}@yA]S*.<>\u0001\u00025\u000F\u000EéíúôÄÌ", "E\u000B\u00A0\u009Eà´"));
			}

			AddSectionHeader (box, Decrypt ("üÖ§¡»¼Ì¹\u0082\u0092\u0098c\u007FquALC\u0019m1#!;\u0006\r", "\"ªd\u0087\u0005"), false);
			AddNote (box, Decrypt ("\u0083§´°\u008C\u008Dß¨rbhpnFDR]Lh\u000F&:\u000B\u00076\u0018\u0012áéáÖÎËÎÂÔ«¥", ""));

			var dateFormatLayout = new HBox {
				MarginLeft = 20
			};

			// The preview entry is read-only and 400 units wide. On Linux it gets the same margin
			// adjustment as the editor text entry.
			dateFormatPreviewEntry = new SettingsTextEntry ();
			dateFormatPreviewEntry.WidthRequest = 400;
			if (RuntimePlatform.IsLinux) {
				dateFormatPreviewEntry.MarginTop = 5;
				dateFormatPreviewEntry.MarginBottom = 7;
			}
			dateFormatPreviewEntry.ReadOnly = true;

			dateFormatLayout.PackStart (dateFormatPreviewEntry);

			dateFormatHintLabel = new HintLabel (Localization.Translate (Decrypt ("©\u009D\u009Aoev6OTHR^0,>4;\u0016B \u001FííìâÛËÇÖÜ²", "\"\u0097Fíl#b"), 0, false));
			dateFormatLayout.PackStart (dateFormatHintLabel);

			// The date rows are packed into languageBox directly. That is the same container as
			// box at this point, so the order of rows is kept.
			languageBox.PackStart (dateFormatLayout);

			var dateOptionLayout = new HBox {
				MarginLeft = 20
			};

			languageCheckBox2 = CreateCheckBox (PreferencesPage.Language, Decrypt ("", "õ\u009BÅ\u008Dñ½"), Decrypt ("|]K+. 2\u0018\n\u0018\u0014\u001B\u000Béÿí", "9µ¹\u0082\u0008¿Æh)"), 0);
			dateOptionLayout.PackStart (languageCheckBox2);

			languageBox.PackStart (dateOptionLayout);
			// Only on Windows does this row get a 5-unit bottom margin; elsewhere the margin is 0.
			// The custom date and custom day rows below do the same.
			dateOptionLayout.MarginBottom = RuntimePlatform.IsWindows ? 5 : 0;

			var shortDateLayout = new HBox {
				MarginLeft = 20
			};

			// The short date preview follows the same read-only, 400-unit and Linux-margin setup
			// as the preview above it.
			shortDatePreviewEntry = new SettingsTextEntry ();
			shortDatePreviewEntry.WidthRequest = 400;
			if (RuntimePlatform.IsLinux) {
				shortDatePreviewEntry.MarginTop = 5;
				shortDatePreviewEntry.MarginBottom = 7;
			}
			shortDatePreviewEntry.ReadOnly = true;
			shortDateLayout.PackStart (shortDatePreviewEntry);

			shortDateHintLabel = new HintLabel (Localization.Translate (Decrypt ("@bsuO@\0eN&,4*:\u0008\u000E\u0011\u0008¬ÚõûûÆØõÕ\u00AD¬ª¤", "O\u001Al.\u0085?"), 0, false));
			shortDateLayout.PackStart (shortDateHintLabel);

			languageBox.PackStart (shortDateLayout);

			AddSectionHeader (box, Decrypt ("", "p\u00AD\u0081\u00062Ôr"), false);

			var customDateLayout = new HBox {
				MarginLeft = 20
			};

			// The custom date check box sits at a 20-unit indent. Its path and format fields below
			// sit at 40, one level deeper.
			customDateCheckBox = CreateCheckBox (PreferencesPage.Language, Decrypt ("", "NÀÎEnxv"), Decrypt ("³\u009E\u0091«qeiaLC_B^0", "Ì>V\u0085Å\r5\"\nY"), 0);
			customDateLayout.PackStart (customDateCheckBox);

			languageBox.PackStart (customDateLayout);

			customDateLayout.MarginBottom = RuntimePlatform.IsWindows ? 5 : 0;

			var customDatePathLayout = new HBox {
				MarginLeft = 40
			};

			customDatePathLabel = new ValueLabel (Localization.Translate (Decrypt ("\u000C&71\u000B\u000C\\)òâèðîÆÄÒÝÌè\u009D¦´\u009A\u0090±\u0093\u009Athgh", ""), 0, false));
			customDatePathLayout.PackStart (customDatePathLabel);

			// The path entry is 300 units wide and the format entry 45 units, and both sit on one
			// line with their labels.
			customDatePathEntry = new SettingsTextEntry {
				WidthRequest = 300
			};
			customDatePathLayout.PackStart (customDatePathEntry);

			customDateFormatLabel = new ValueLabel (Localization.Translate (Decrypt ("³\u0097ga{|\u000CyBRX >64\u0002\r\u001CX-öäêàðÈÜÁ", ""), 0, false));
			customDatePathLayout.PackStart (customDateFormatLabel);

			customDateFormatEntry = new SettingsTextEntry {
				WidthRequest = 45
			};
			customDatePathLayout.PackStart (customDateFormatEntry);

			languageBox.PackStart (customDatePathLayout);

			var customDayLayout = new HBox {
				MarginLeft = 20
			};

			// The custom day block mirrors the custom date block, with one difference: its format
			// field is a FormatComboEntry rather than a plain text entry.
			customDayCheckBox = CreateCheckBox (PreferencesPage.Language, Decrypt ("", ""), Decrypt ("", "\u000CÎ1Xà,e\u0007\u0010ûâ\u00A0"), 0);
			customDayLayout.PackStart (customDayCheckBox);
			languageBox.PackStart (customDayLayout);
			customDayLayout.MarginBottom = RuntimePlatform.IsWindows ? 5 : 0;

			var customDayPathLayout = new HBox {
				MarginLeft = 40
			};

			customDayPathLabel = new ValueLabel (Localization.Translate (Decrypt ("\u001B\u000F\u000C\u0018\u0014å§ÀåûÃÉÁß¯«ª¥ó´\u0099\u009D\u0081x]|soJJ_\\", "Á×·\u000E"), 0, false));
			customDayPathLayout.PackStart (customDayPathLabel);

			// The path and format fields are each 180 units wide.
			customDayPathEntry = new SettingsTextEntry {
				WidthRequest = 180
			};
			customDayPathLayout.PackStart (customDayPathEntry);

			customDayFormatLabel = new ValueLabel (Localization.Translate (Decrypt ("·\u0093ce\u007Fp0u^V\\$:*8>\u0001\u0018\\)òèöìÌÂÙÂÏÐ´©", ""), 0, false));
			customDayPathLayout.PackStart (customDayFormatLabel);

			customDayFormatEntry = new FormatComboEntry {
				WidthRequest = 180
			};
			customDayPathLayout.PackStart (customDayFormatEntry);

			languageBox.PackStart (customDayPathLayout);

			// The advanced tab's content is a separate panel that receives this window.
			advancedPanel = new AdvancedPanel (this);

			var advancedTab = tabBar.AddTab (Localization.Translate (Decrypt ("0\u0012ãåÿð°õÞÖÜ¤ºª¸¾\u0081\u0098Ü²dqmy|VO", "l;\u009F-L\u0007"), 0, false), advancedPanel);
			// The panel is refreshed every time its tab is selected, so what it shows is brought
			// up to date when the tab is opened rather than fixed at layout time.
			advancedTab.Selected += (sender, e) => {
				advancedPanel.Refresh ();
			};

			// The updates tab is mostly notes between headers, plus two check boxes that each have
			// a note after them.
			var updatesBox = new VBox {
				Spacing = 0
			};
			updatesBox.Margin = 15;

			var updatesTab = tabBar.AddTab (Localization.Translate (Decrypt ("\u0007#040\u0001C$\tçïõåûËÏÖÉï\u008D·¦¸\u0096\u0082\u009F\u009Co|nz", "J8Ms\u0091\u001Bæ\u0085"), 0, false), updatesBox);
			box = updatesBox;

			AddSectionHeader (box, Decrypt ("F`q{qB\u0002cH$.*$8\n\u0008\u0017\n®ÈøðîÕÃÔÏ", ""), true);
			AddNote (box, Decrypt ("6\u0010áëáò²óØÔÞÚ´¨º¸\u0087\u009AÞ²\u0086vhfrOL^C_)\t+*\r\t\u0006\u0018\u0018à", "¬\u000E°\u0007I1"));
			AddSectionHeader (box, Decrypt ("", "ê\u0001\u0098KÝÂr"), false);
			AddNote (box, Decrypt ("`BSU/ `\u0005.\u0006\u000C\u0014\n\u001Aèîñè\u008CýÂØË§\u00A0¶©\u0089\u0087\u0080\u0082\u0094kkVbQDN_S!/", "§T\u0086¡OVÌ}BÓ´8"));

			updatesCheckBox1 = CreateCheckBox (PreferencesPage.Updates, Decrypt ("", "Wç!å\u0090"), Decrypt ("", "²h÷;\u0001"), 0);
			AddRow (box, updatesCheckBox1, true);
			AddNote (box, Decrypt ("³\u0097ga{|\u000CyBRX >64\u0002\r\u001CX9íøóûÌÂæÔÎ§½°ªº´\u0088\u009A\u009FfxxvxcUDW# >2:", "R.\u0084ò\u000C"));

			updatesCheckBox2 = CreateCheckBox (PreferencesPage.Updates, Decrypt ("&\u000BïòìùùÐÂÞ×Ë¯£³", "îlp¦)5XN\u009C"), Decrypt ("", ""), 0);
			AddRow (box, updatesCheckBox2, true);
			AddNote (box, Decrypt ("²\u0094d`|}\u000Fx]S[!977\u0003\u0002\u001D[8êùðúóÃùÛÿ\u00AD\u0085¹¤ª\u00A0\u0094\u0083\u0096c`~rz", ""));

			// General is selected first as the fallback. Only the five listed pages replace it, so
			// General or any unlisted value leaves the general tab selected.
			tabBar.SelectedTab = generalTab;
			if (initialPage == PreferencesPage.Display) {
				tabBar.SelectedTab = displayTab;
			} else if (initialPage == PreferencesPage.Editor) {
				tabBar.SelectedTab = editorTab;
			} else if (initialPage == PreferencesPage.Language) {
				tabBar.SelectedTab = languageTab;
			} else if (initialPage == PreferencesPage.Advanced) {
				tabBar.SelectedTab = advancedTab;
			} else if (initialPage == PreferencesPage.Updates) {
				tabBar.SelectedTab = updatesTab;
			}
			// isLayoutBuilt is set last, after every control field and the selected tab have been
			// assigned.
			isLayoutBuilt = true;
			// The redraw is scheduled only when ownerWindow is set.
			if (ownerWindow != null) {
				// After 50 ms the tab bar is queued for one redraw. Returning false tells
				// TimeoutInvoke not to repeat the callback.
				Application.TimeoutInvoke (50, delegate {
					tabBar.QueueDraw ();
					return false;
				});
			}
		}
	}
}
