/*
 * Builds the preferences window as custom-drawn tabs of framed setting controls, then selects the
 * requested startup tab.
 */
using System;
using System.Globalization;
using System.Linq;

using Xwt;
using Xwt.Drawing;

using WelreLio.Core;
using WelreLio.Core.Sync;

using C = WelreLio.Common;


namespace WelreLio.Desktop
{
	public partial class PreferencesWindow : DesktopWindow, ITabbedWindow
	{
		/// <summary>
		/// Startup tabs without a matching branch fall back to General; isInitialized turns true
		/// only after every tab exists.
		/// </summary>
		private void InitializeComponent(PreferencesTab __startupTab = PreferencesTab.General, string __searchText = null)
		{
			base.Title = C.Translator.Translate(DecodeText("ÏûøÌÈÉ\u009Bì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$EqkJH", ""), 0, false);
			base.Width = 600;
			base.Height = 650;
			base.Padding = 0;

			tabsCustomSystem = new WidgetHolder();
			tabsCustomSystem.DrawFunction = DrawPreferencesCustomTabSystem;

			Content = tabsCustomSystem;

			invokeClientActions();

			if (__searchText != null)
			{
				openSearchWindow();
			}

			lastSearchText = __searchText;

			VBox currentVBox;

			// Tab general
			// -----------------------------------
			VBox generalVBox = new VBox { Spacing = 0 };
			generalVBox.Margin = 15;
			WidgetHolderTab tabGeneral = tabsCustomSystem.AddTab(C.Translator.Translate(DecodeText("^HICYZj\u001B <\u0006\u0002\u001C\u0010\u0012àïâ¶ÓÉÂßú¬\u00AD\u0096²»\u0089", "ËöL\u000B±Æ]ý´Ä'Û\u001A"), 0, false), generalVBox);
			currentVBox = generalVBox;

			addFrame(currentVBox, DecodeText("Ws@D@Q\u0013\u001497?\u0005\u0015\u000B\u001B\u001Fæù¿ÏöÈÉÛÌ", ""), true);
			{
				HBox columnAllBox = new HBox { Spacing = 0 };
				currentVBox.PackStart(columnAllBox);
				VBox column1Vbox = new VBox { Spacing = 0, WidthRequest = 336 };
				VBox column2Vbox = new VBox { Spacing = 0, WidthRequest = 700.0 / 3 };
				columnAllBox.PackStart(column1Vbox, true);
				columnAllBox.PackStart(column2Vbox, true);

				generalComboBox1 = createComboBox();
				if (DesktopApp.Environment.IsDeveloperMode())
				{
					generalComboBox1.Items.Add(C.Translator.Translate(DecodeText("", "<\u0008[=Ì¸H\u008A"), 0, false));
				}
				generalComboBox1.Items.Add(C.Translator.Translate(DecodeText("hZ[-'(x\r\u0016\u000E\u0014\u001CòâàöùÐ\u0084ýÑØ®¹", "JR¾Ðý?"), 0, false));
				generalComboBox1.Items.Add(C.Translator.Translate(DecodeText("ó×¤\u00A0¼½Ï¸\u009D\u0093\u009B`~vtBM\\\u0018y%99", "$\u0099É0**}E"), 0, false));
				addPreferenceComboBox(column1Vbox, generalComboBox1, PreferencesTab.General, DecodeText("\u001F\"=-/\u0003\0\u001Eðïñôû", "â±ÊêVûÒT¬ýr-"), DecodeText("\u0090£·´\u0085", "A\u008D¼9ß®"), saveGeneralSetting, 20);

				generalCheckBox1 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("", ""), DecodeText("", "KÛRÝ2Q"), 0);
				generalCheckBox1.MarginBottom = 5;
				addPreferenceRow(column2Vbox, generalCheckBox1, C.Platform.IsMac);
				generalCheckBox2 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("", "\u0087\u001AÓ^B«"), DecodeText("äÚÞ¤\u008A½·´\u008A¥\u0093\u0094dAaB|F", ""), 0);
				addPreferenceRow(column2Vbox, generalCheckBox2, true);
			}

			addFrame(currentVBox, DecodeText("", ""), false);
			{
				generalComboBox2 = createComboBox();
				generalComboBox2.Items.Add(C.Translator.Translate(DecodeText("ØÊËÝ×Øè\u009D¦¾\u0084\u008C\u0082\u0092\u0090ehg5lFBZ_)", "«ÅHâ\u0087?ªÍàðï"), 0, false));
				generalComboBox2.Items.Add(C.Translator.Translate(DecodeText("ñÕ¢¦¾¿ñ¶\u009F\u0091\u009Dfxtv|C^\u001At7=<>0\0", "×FKLî|ý\u0005"), 0, false));
				generalComboBox2.Items.Add(C.Translator.Translate(DecodeText("ÛÏÌØÔ¥ç\u0080¥»\u0083\u0089\u0081\u009Fljud0hE]^\u000C)?", ""), 0, false));
				generalComboBox2.Items.Add(C.Translator.Translate(DecodeText("", ""), 0, false));
				addPreferenceComboBox(currentVBox, generalComboBox2, PreferencesTab.General, DecodeText("wBPD", ""), DecodeText("ý¥¡¯\u00A0°\u0097¦\u0090\u0081orz", "ÖÈ;Þ²fÞ\u000FààP\u000E"), saveGeneralSetting, 20);

				generalSlider1 = new PreferencesSlider();
				generalSlider1.MinimumValue = 0;
				generalSlider1.MaximumValue = 10;
				generalSlider1.MarginTop = 8;
				addPreferenceSlider(currentVBox, generalSlider1, PreferencesTab.General, DecodeText("bU%?", ""), DecodeText("", "ÏL\"£BU#\u001EsM¥"));

				generalSlider2 = new PreferencesSlider();
				generalSlider2.MinimumValue = 0;
				generalSlider2.MaximumValue = 20000;
				generalSlider2.StepIncrement = 500;
				generalSlider2.MarginTop = 8;
				generalSlider2.ValueChanged += (sender, e) =>
				{
					updateGeneralSlider2Label();
				};
				generalSlider2Label = new PreferencesLabel { WidthRequest = 140 };
				updateGeneralSlider2Label();
				addPreferenceSlider(currentVBox, generalSlider2, PreferencesTab.General, DecodeText("", "¯³4Ì&\u009BÝ_2"), DecodeText("", ":ÜÆõ\u007Fâ\u0003gGSòÂ\u0094T"), generalSlider2Label);
			}

			addFrame(currentVBox, DecodeText("cGTP,-\u007F\u0008-\u0003\u000B\u0011\tççóòí\u008BøÛÕ´¯§¢®", "Ì¡(\u0090"), false);
			{
				generalSlider3 = new PreferencesSlider();
				generalSlider3.MinimumValue = 0;
				generalSlider3.MaximumValue = 100;
				generalSlider3.StepIncrement = 1;
				generalSlider3.MarginTop = 8;
				generalSlider3.ValueChanged += (sender, e) =>
				{
					updateGeneralSlider3Label();
				};
				generalSlider3Label = new PreferencesLabel { WidthRequest = 140 };
				generalSlider3Label.Text = C.Translator.Translate(DecodeText("", "J=¢\u0004§Mqô"), 0, false) + DecodeText("zg", "Ty\u0005mS\t\u001DÂ¬ôÑ") + formatValue(DesktopApp.Settings.DefaultValue) + DecodeText("¸", "3Øø\u0098\u000B©ÁðÞ\tºA:\u0090");
				addPreferenceSlider(currentVBox, generalSlider3, PreferencesTab.General, DecodeText("1\u0019\u0017èíçóÎÆ", ""), DecodeText("2\u0005\u001B\u000EåáäÔñÉÙÞÔ\u0096¡«¢µ", "\u001FÍ¥ÓË\tæú\u0010Á"), generalSlider3Label);

				generalSlider4 = new PreferencesSlider();
				generalSlider4.MinimumValue = 0;
				generalSlider4.MaximumValue = 10;
				generalSlider4.MarginTop = 8;
				addPreferenceSlider(currentVBox, generalSlider4, PreferencesTab.General, DecodeText("KNBA\\*=#", "×Îñ\u0086LÓ\u0087"), DecodeText("\u0016!?\"9\r\u0018 \nàëæøú", "_÷R\u0098p")).MarginBottom = 6;

				generalComboBox3 = createComboBox();
				generalComboBox3.Items.Add(C.Translator.Translate(DecodeText("\u008B¿¼\u0088\u0084\u0095×QzjpxVN\\Z%4`\u0001=\u0004:\u0003\u001D\u000CããàúÖÀßÙ", ""), 1, false));
				generalComboBox3.Items.Add(C.Translator.Translate(DecodeText("~()#9:J;\0\u001CæâüðòÀÏÂ\u0096ë§ª\u0084©\u0087\u009A\u0095\u0099\u008Agy}tL", ""), 2, false));
				generalComboBox3.Items.Add(C.Translator.Translate(DecodeText("", "\u0080\u00ADsõ"), 3, false));
				addPreferenceComboBox(currentVBox, generalComboBox3, PreferencesTab.General, DecodeText(":\u001D\u0013öíùìì", "ª±¨iÔÓ"), DecodeText("", ""), saveGeneralSetting, 20);

				generalComboBox4 = createComboBox();
				generalComboBox4.Items.Add(C.Translator.Translate(DecodeText("!\u0005\u0012\u0016îï¡ÆïÁÍ×Ë¥©\u00AD°¯Í¾\u0090\u009FIda{LQOB]Q2, 2\r\u0007", ""), 1, false));
				generalComboBox4.Items.Add(C.Translator.Translate(DecodeText("(\u001A\u001Bíçè¸ÍÖÎÔÜ²¢\u00A0¶¹\u0090Ä¥\u0099gNmzrsXTKZ(95/\u000B\u0006\u001E", ";´þ}[[\u0016\u0013¢\\"), 2, false));
				generalComboBox4.Items.Add(C.Translator.Translate(DecodeText("½hicyz\n{@\\&\"<02\0\u000F\u0002V+çêÝøÍÇàÅÛ¶©½®\u0080\u009C\u0086\u0099\u0093", "\u00ADm\u008EPX)éa"), 3, false));
				addPreferenceComboBox(currentVBox, generalComboBox4, PreferencesTab.General, DecodeText("y\\T7.8#-", "<?ÔÜð\u0007³\u0012"), DecodeText("", "ÌÂê\u0014P"), saveGeneralSetting, 20);

				// Check boxes in two columns
				HBox optionsColumnsHbox = new HBox { Spacing = 0, MarginTop = 5 };
				currentVBox.PackStart(optionsColumnsHbox);
				VBox optionsColumn1Vbox = new VBox { Spacing = 0, WidthRequest = 280 };
				VBox optionsColumn2Vbox = new VBox { Spacing = 0, WidthRequest = 280 };
				optionsColumnsHbox.PackStart(optionsColumn1Vbox, true);
				optionsColumnsHbox.PackStart(optionsColumn2Vbox, true);

				generalCheckBox3 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("ì×©¸³³\u0096\u009A", "ôeÔ\u0089"), DecodeText("", "øcSc]\u0093BÐ\u008AÇ"), 0);
				addPreferenceRow(optionsColumn1Vbox, generalCheckBox3, true);
				generalCheckBox4 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("ÆñÏÒÉÝÈ°", "T\u0085\u0015£ê6X"), DecodeText("·n|jeTJO[Z!3!'/", "ÝpUV\u009Fmçò"), 0);
				addPreferenceRow(optionsColumn1Vbox, generalCheckBox4, true);
				generalCheckBox5 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("Va\u007FbyMX@", ""), DecodeText("", ""), 0);
				addPreferenceRow(optionsColumn1Vbox, generalCheckBox5, true);
				generalCheckBox6 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("GrN]H^I7", ""), DecodeText("", "\u0007júÅ\u001EyâÊþf\u0080¯?QÅC"), 0);
				addPreferenceRow(optionsColumn1Vbox, generalCheckBox6, true);

				generalCheckBox7 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("", "\u0010\u0091nN1"), DecodeText("®mcdV@JJZ{+9\u0013:\u0014\u000E\u0018\u0010(ëåäÿ÷Ò", ""), 0);
				addPreferenceRow(optionsColumn2Vbox, generalCheckBox7, true);
				generalCheckBox8 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("ØûõÔÏÇÂÎ", "@&ç>\u000BWµArs\u007F"), DecodeText("±\u0096o|jniwN\\J)3'#9", "\u0004\u001B3\u00A0\u009EÅ»Tô"), 0);
				addPreferenceRow(optionsColumn2Vbox, generalCheckBox8, true);
				generalCheckBox9 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("", "\u0083,ø)Ë\u0082J"), DecodeText("", ""), 0);
				addPreferenceRow(optionsColumn2Vbox, generalCheckBox9, true);
				generalCheckBox10 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("m((;24\u0017\u0019", "W!uKð\u0088\u000FBe"), DecodeText("", "\u008CC\u00ADÔïj"), 0);
				addPreferenceRow(optionsColumn2Vbox, generalCheckBox10, C.Platform.IsMac);
			}

			addFrame(currentVBox, DecodeText("", ""), false);
			{
				generalCheckBox11 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("r,\"8)", "ñÀ×³"), DecodeText("", "¨\u001B{j\u0002\u009Bä¬"), 0);
				addPreferenceRow(currentVBox, generalCheckBox11, true);
			}

			addFrame(currentVBox, DecodeText("", "\u0091_Å(ÐÔ[F-LÉ"), false);
			{
				generalCheckBox12 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("[\u007FpAG[W%", ""), DecodeText("", ""), 0);
				addPreferenceRow(currentVBox, generalCheckBox12, true);
				generalCheckBox13 = createPreferenceCheckbox(PreferencesTab.General, DecodeText("~XUZ*$:>", "þM\u0002Ûé\u009A2"), DecodeText("öÍÊÝî°ª\u00A0\u00AD\u0093¨\u0080¸\u0093jos`", "×s\u008EÇ["), 0);
				addPreferenceRow(currentVBox, generalCheckBox13, true);
			}

			// Tab editing
			// -----------------------------------
			VBox editingVBox = new VBox { Spacing = 0 };
			editingVBox.Margin = 15;
			WidgetHolderTab tabEditing = tabsCustomSystem.AddTab(C.Translator.Translate(DecodeText("", ""), 0, false), editingVBox);
			currentVBox = editingVBox;

			addFrame(currentVBox, DecodeText("", "~R'ÀmS"), true);
			{
				editingComboBox1 = createComboBox();
				editingOption1Text = C.Translator.Translate(DecodeText("\u001B\u000F\u000C\u0018\u0014å§ÀåûÃÉÁß¯«ª¥ó«\u0085±\u0095hkdW~PBD\\\u0014/! ;\u000B\u001E", "æ\u001CP\u000C8\tî`ü"), 1, false);
				editingOption2Text = C.Translator.Translate(DecodeText("¤\u008E\u008F\u0099\u0093c%BkEAKGY-)4+q)\u00037\u0017ëêûÖýÑÅÅß\u0095\u00A0\u00A0£º\u008C\u009F", "ñkM6ÒA\"Pl¥"), 2, false);
				editingComboBox1.Items.Add(editingOption1Text);
				editingComboBox1.Items.Add(editingOption2Text);
				addPreferenceComboBox(currentVBox, editingComboBox1, PreferencesTab.Editing, DecodeText("¨ldg~HS]", "ã\u0082»ÚQl\u008B"), DecodeText("", ""), saveEditingSetting, 20);

				HBox editingCheckBox1Hbox = new HBox { MarginLeft = 20 };
				editingCheckBox1 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText(",\u0017éøóóÖÚ", "\r\u0004\\\u000B¾E2±"), DecodeText("ViP^^Uk.\"!<\n\u001D3\u0018\u0010ñéëîìÍÁÃ", ""), 0);
				editingCheckBox1.WidthRequest = 200;
				editingCheckBox1Hbox.PackStart(editingCheckBox1);
				editingButton1 = new PreferencesButton(C.Translator.Translate(DecodeText("", "\u0092Ù(\u0097Ö\"r"), 0, false));
				editingCheckBox1Hbox.PackStart(editingButton1);
				currentVBox.PackStart(editingCheckBox1Hbox);

				editingCheckBox2 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("", "ojk\u008EÍ7-"), DecodeText("", "\u0082\u00A0µw&\"iyrg\u001B"), 0);
				addPreferenceRow(currentVBox, editingCheckBox2, true);
				editingCheckBox3 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("", "ÚSÊÎô"), DecodeText("µ\u0098wcgykCaUH6\n\"2?\u0011\t\u0017.éçúñõÐ", "\u007F-|Ë\u0018Ã"), 0);
				addPreferenceRow(currentVBox, editingCheckBox3, true);
				editingCheckBox4 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("üÇÙÈ££¦ª", ""), DecodeText("§\u0085\u0086\u0096lhoq[QKGQK'?'", ""), 0);
				addPreferenceRow(currentVBox, editingCheckBox4, true);
			}

			addFrame(currentVBox, DecodeText("[OLXT%g\0%;\u0003\t\u0001\u001Fïëêå³çÄÜÍ¥©º", "`\u0082zÁ"), false);
			{
				editingComboBox2 = createComboBox();
				editingComboBox2Text1 = C.Translator.Translate(DecodeText("", ""), 1, false);
				editingComboBox2Text2 = C.Translator.Translate(DecodeText("", "æB\u009FÆVµ\u00AD"), 2, false);
				editingComboBox2Text3 = C.Translator.Translate(DecodeText("\u000E893\t\nZ+ðìöòìÀÂÐß²æ\u0080¸\u0099\u0096\u008A\u0095¸olKdrTm[U%4", "\u0008ÁÖ©Ö\u0097È\u000B"), 3, false);
				editingComboBox2.Items.Add(editingComboBox2Text1);
				editingComboBox2.Items.Add(editingComboBox2Text2);
				editingComboBox2.Items.Add(editingComboBox2Text3);
				addPreferenceComboBox(currentVBox, editingComboBox2, PreferencesTab.Editing, DecodeText("", "(\u0002LÚ"), DecodeText("<\u0014ÅúîñÜÊÏöË¯·\u0088¼°\u0086\u0099", "ù¨dl\u0016ºò"), saveEditingSetting, 20);

				editingCheckBox5 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("mZR7/?,", "K\u0082Ö\u0089M\u000B5\rx¢"), DecodeText("", ""), 0);
				addPreferenceRow(currentVBox, editingCheckBox5, true);
				editingCheckBox6 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("õÒª¿··\u0094", "j\u001DÄj®å-¤h\u0082Û"), DecodeText("", ""), 0);
				addPreferenceRow(currentVBox, editingCheckBox6, true);
				editingCheckBox7 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("", "\u0098T\u001BÜd×a¯q]<O"), DecodeText("", ""), 0);
				addPreferenceRow(currentVBox, editingCheckBox7, true);
				editingCheckBox8 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("Fc}nDF[", "ú¾»\u008Föh"), DecodeText("", "UfÁ;\u009Câ@ñ"), 0);
				addPreferenceRow(currentVBox, editingCheckBox8, true);
				editingCheckBox9 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("ÂçáâøÊß", ""), DecodeText("", ""), 0);
				editingCheckBox9.MarginLeft = 20;
				addPreferenceRow(currentVBox, editingCheckBox9, true);
			}

			addFrame(currentVBox, DecodeText("", "¸¢Î\u0001Øí"), false);
			{
				editingComboBox3 = createComboBox();
				editingComboBox3Text1 = C.Translator.Translate(DecodeText("\u001A\u000C\r\u001F\u0015æ¦ßäøÂÎÀÜ®¤«¦ò°\u0082\u009E\u008FPukcuF]", "\nð\u0084ÞT²qG¼ý\u0019"), 0, false);
				editingComboBox3Text2 = C.Translator.Translate(DecodeText("", "Y¹i\n\u000C"), 0, false);
				editingComboBox3.Items.Add(editingComboBox3Text1);
				editingComboBox3.Items.Add(editingComboBox3Text2);
				addPreferenceComboBox(currentVBox, editingComboBox3, PreferencesTab.Editing, DecodeText("±\u0096o|jxitYWO)\"9&", "\u001E4\\D%´M1\u0015"), DecodeText("ô¬\u008A¼¾½\u008E\u00AD\u0087\u008Ecjxz{KX", ""), saveEditingSetting, 20);

				editingCheckBox10 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("", "Q\u001Efn\u0087)>"), DecodeText("", "MÚ&\u0007O\u0087MüW"), 0);
				addPreferenceRow(currentVBox, editingCheckBox10, true);
				editingCheckBox11 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("³\u0098\u0090rhzor[UAW ; ", ""), DecodeText("\u0087º\u0083¼\u0081\u009Ft`u`mcCAi$)=55", "â«\u009D«7¡"), 0);
				editingCheckBox11.MarginLeft = 20;
				addPreferenceRow(currentVBox, editingCheckBox11, true);
				editingCheckBox12 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("¸lde}qR}F^4 5 -", ""), DecodeText("Hecqu@RC\u000C-+?<%\u001F\u0006\u0018ãïãðò×Ù", ""), 0);
				addPreferenceRow(currentVBox, editingCheckBox12, true);
				editingCheckBox13 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("", ""), DecodeText("", ""), 0);
				addPreferenceRow(currentVBox, editingCheckBox13, true);
				editingCheckBox14 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("9îæûóóÐûÀÜ¶®«¢¯", ""), DecodeText("pQ!/5<:\u0002/\u0006\u0014õúõå", "\nÖÎ\u0085_¸"), 0);
				addPreferenceRow(currentVBox, editingCheckBox14, true);
				editingCheckBox15 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("", "·/,\u0006z\u008AÂ-¦"), DecodeText("âÃ×Ù§®´¼\u009E\u0092\u0099\u0095\u0098kgtvkv_QM+,'", "X¬6lK~ÉÆ\u0080fÃ§Ô"), 0);
				addPreferenceRow(currentVBox, editingCheckBox15, C.Platform.IsLinux);
				editingCheckBox16 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText(")\u001E\u0016\u000BããàËÐÌÆÞÛ²¿", ""), DecodeText("9\u0002\u0012\u0008ìéäÕÏéÛÂÜ§£", "\u0005¼\u0086!ê»8p1Á4"), 0);
				addPreferenceRow(currentVBox, editingCheckBox16, true);
			}

			addFrame(currentVBox, DecodeText("", "z±·ùíÌ\u0016\u0011"), false);
			{
				HBox editingColumnsHbox = new HBox { Spacing = 0 };
				editingVBox.PackStart(editingColumnsHbox);
				VBox editingColumn1Vbox = new VBox { Spacing = 0, WidthRequest = 280 };
				VBox editingColumn2Vbox = new VBox { Spacing = 0, WidthRequest = 280 };
				editingColumnsHbox.PackStart(editingColumn1Vbox, true);
				editingColumnsHbox.PackStart(editingColumn2Vbox, true);

				currentVBox = editingColumn1Vbox;
				editingCheckBox17 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("^lwC_", ""), DecodeText("", "R2±ÑÞ¶\u0018\u001D,["), 0);
				addPreferenceRow(currentVBox, editingCheckBox17, true);
				editingCheckBox18 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("ÿÃÖ\u00A0¾", "\u0010ØxO\u0086³pÑµ"), DecodeText("çÐÀÖ«¤®¾²\u0085\u0095\u008F¿hiWtL]UYJ\n\"\u00175\u0014\n\u0003\u0013>èâñò", "ôîüÉQ\u001A4¼\tÑÏ|"), 0);
				addPreferenceRow(currentVBox, editingCheckBox18, true);

				currentVBox = editingColumn2Vbox;
				if (C.Platform.IsMac)
				{
					HBox editingLinkHbox = new HBox();
					editingCheckBox19 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("`BU!9", ""), DecodeText("\u007F]L#/+&\u001D\u0010'\u001E\r\u000CãÈâþÌÝÃ", "ò\u0088\u0089&*\""), 0);
					editingLinkHbox.PackStart(editingCheckBox19);
					editingLinkLabel = new LinkLabel
					{
						Text = C.Translator.Translate(DecodeText("\u0014>?\t\u0003\u0014TÑúêðøÖÎÜÚ¥´à\u0081³\u0096\u0089\u0099\u009DsF}XsVYT}I## (", ""), 1, false),
						VerticalPlacement = WidgetPlacement.Center,
						MarginLeft = 5,
						Visible = true
					};
					editingLinkLabel.NavigateToUrl += (sender, e) =>
					{
						UrlLauncher.Open(DecodeText("8#*\u0015V\\Uöÿø¸éÌÎÐË¡®\u00A0û¿\u008C\u0087Þ\u009Cod}:hL_RPZ5`=5\u0004\u0006", "¨{WÔ\u0019Pç"), true);
					};
					editingLinkHbox.PackStart(editingLinkLabel);
					addPreferenceRow(currentVBox, editingLinkHbox, true);
				}
				editingCheckBox20 = createPreferenceCheckbox(PreferencesTab.Editing, DecodeText("", "`\u0084§U\u0016\tê"), DecodeText("", "i\u0005ífì"), 0);
				addPreferenceRow(currentVBox, editingCheckBox20, true);
			}

			// Tab appearance
			// -----------------------------------
			VBox appearanceVBox = new VBox { Spacing = 0 };
			appearanceVBox.Margin = 15;
			WidgetHolderTab tabAppearance = tabsCustomSystem.AddTab(C.Translator.Translate(DecodeText("\u0014>?\t\u0003\u0014TÑúêðøÖÎÜÚ¥´à\u009B³\u0097\u008F\u0082½dnzzn", "¿(P\u0018(wW(\u009C"), 0, false), appearanceVBox);
			currentVBox = appearanceVBox;

			HBox appearanceColumnsHbox = new HBox { Spacing = 0 };
			appearanceVBox.PackStart(appearanceColumnsHbox);
			VBox appearanceColumn1Vbox = new VBox { Spacing = 0, WidthRequest = 280 };
			VBox appearanceColumn2Vbox = new VBox { Spacing = 0, WidthRequest = 280 };
			appearanceColumnsHbox.PackStart(appearanceColumn1Vbox);
			appearanceColumnsHbox.PackStart(appearanceColumn2Vbox);

			// Left column
			currentVBox = appearanceColumn1Vbox;
			addFrame(currentVBox, DecodeText("éÝÚ®¦·ù\u008E\u0097\u0089\u0095\u009Fpl~t{V\u0002t_/-=71", ""), true);
			{
				appearanceComboBox1 = createComboBox();
				appearanceComboBox1.Items.Add(Ixlerio.RenderingBackend.Automatic, C.Translator.Translate(DecodeText("=éæâúû\u008DúÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u00ADo`dwG", "ß:#<¦f2ö1?>"), 0, false));
				appearanceComboBox1.Items.Add(Ixlerio.RenderingBackend.Software, C.Translator.Translate(DecodeText("\u0003'40\u000C\r_(\rãëñéÇÇÓÒÍë\u0081¦¶\u0095\u0081¬\u0099\u0091pa}", ""), 0, false));
				addPreferenceComboBox(currentVBox, appearanceComboBox1, PreferencesTab.Appearance, DecodeText("MtvzTLX", ""), DecodeText("gS@/2:", "\u000CÕfâ\u0001¥çU"), saveAppearanceSetting, 20);

				appearanceComboBox2 = createComboBox();
				appearanceComboBox2.Items.Add(1.2.ToString(DecodeText("Í+<", "")));
				appearanceComboBox2.Items.Add(1.4.ToString(DecodeText("", "»tð\u0002¨FÁ¾")));
				appearanceComboBox2.Items.Add(1.6.ToString(DecodeText("y~g", "%\u001B¦b¯tÇ\u0097Á}")));
				appearanceComboBox2.Items.Add(1.8.ToString(DecodeText("ctQ", "§\u001Bí¢ßÖX\u0013\u009B")));
				appearanceComboBox2.Items.Add(2.ToString(DecodeText("«\u008C\u0099", "")));
				addPreferenceComboBox(currentVBox, appearanceComboBox2, PreferencesTab.Appearance, DecodeText("", "þÐ\u0002\u000BûÙ"), DecodeText("^pNB}E] #??", "ÝH!Ê\u008D1h`"), saveAppearanceSetting, 20);

				appearanceComboBox3 = createComboBox();
				appearanceComboBox3.Items.Add(DisplayDensity.Normal, C.Translator.Translate(DecodeText("", ""), 0, false));
				appearanceComboBox3.Items.Add(DisplayDensity.Compact, C.Translator.Translate(DecodeText("ëßÜ¨¤µ÷°\u0095\u008B\u0093\u0099vn|zET\0t^,<4", "\u001Bä}2nØ\u00820"), 0, false));
				appearanceComboBox3.Items.Add(DisplayDensity.Comfortable, C.Translator.Translate(DecodeText("", "¤èó_u\u008CN"), 0, false));
				appearanceComboBox3.Items.Add(DisplayDensity.Spacious, C.Translator.Translate(DecodeText("/\u001B\u0018ìèé»ÌÑÏ×ÝÍ££·¾\u0091Ç¹\u0099\u0092ocq", ""), 0, false));
				addPreferenceComboBox(currentVBox, appearanceComboBox3, PreferencesTab.Appearance, DecodeText("ÍôöúÔÌØ", "ßsfÐ[\u0004Ú\u000FtÏJí"), DecodeText("", "\u0013¨:m\u001B\u0004\u000CsøN;ë>"), saveAppearanceSetting, 20);

				appearanceComboBox4 = createComboBox();
				appearanceComboBox4.Items.Add(1f, C.Translator.Translate(DecodeText("µ\u0091akar2sXT^Z4(:8\u0007\u001A^$\u0013äàÿ", ""), 0, false));
				appearanceComboBox4.Items.Add(1.3f, C.Translator.Translate(DecodeText("<\u0016çáûü\u008CùÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ°`hzoL", ""), 0, false));
				appearanceComboBox4.Items.Add(1.6f, C.Translator.Translate(DecodeText("", "·\u0014Ö&\u008C"), 0, false));
				addPreferenceComboBox(currentVBox, appearanceComboBox4, PreferencesTab.Appearance, DecodeText("åÌÞÒÌ¤\u00A0", "/ì~\u0008\u008E_Y"), DecodeText("", ""), saveAppearanceSetting, 20);

				appearanceComboBox5 = createComboBox();
				appearanceComboBox5.Items.Add(defaultZoomPercent, C.Translator.Translate(DecodeText("", ""), 1, false));
				appearanceComboBox5.Items.Add(100, C.Translator.Translate(DecodeText("¥\u0081\u008E\u009A\u0092b\"ChDNJDX*(7*N&\u001A\u0001\u001DàâüýñÒÞòÔ¬½\u0083¾¤\u0080", "Ðí1ñ³Ø×Ú"), 2, false));
				appearanceComboBox5.Items.Add(120, C.Translator.Translate(DecodeText("@bsuO@\0eN&,4*:\u0008\u000E\u0011\u0008¬ÈäãÿÆÄÞß¯¼¼\u0090²\u008A\u009F¡\u0090{m", ""), 3, false));
				addPreferenceComboBox(currentVBox, appearanceComboBox5, PreferencesTab.Appearance, DecodeText("y \"6(\0\u0004", "\u008C\u0019ç°9«"), DecodeText("", "÷³°¤{ÂeÇ\u008EÞð\u0092"), saveAppearanceSetting, 20);

				HBox appearanceLinkHbox = new HBox { MarginLeft = 20 };
				appearanceCheckBox1 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("Nuy{WM_", "º{\u0017»"), DecodeText("pO2< ;\u0019\u0005\u001F\u0017?ïõãôèíÅÅÝÌ", "ö{Þá¶\u0099\u0084û"), 0);
				appearanceLinkHbox.PackStart(appearanceCheckBox1);
				currentVBox.PackStart(appearanceLinkHbox);
				appearanceLinkLabel = new LinkLabel
				{
					Text = C.Translator.Translate(DecodeText("", "Gçðu\u0015\u0094Ù÷\u0096%ä:>"), 1, false),
					VerticalPlacement = WidgetPlacement.Center,
					MarginLeft = 5,
					MarginTop = 2
				};
				appearanceLinkLabel.NavigateToUrl += (sender, e) =>
				{
					UrlLauncher.Open(DecodeText("\u00A0»¢\u00ADÞÄÝ\u008Ev\u007F!buAI@X))`63\u000EE\u0015\u0017\u001Cõ¢ðúÖÌ\u009DÃ×¨©þ¼\u008E\u009A\u0082\u0097\u0089(e}|N", ""), true);
				};
				appearanceLinkHbox.PackStart(appearanceLinkLabel);

				appearanceTextEntry1 = new PreferencesTextEntry { WidthRequest = 150, MarginLeft = 40, MarginRight = 40, MarginTop = 2, MarginBottom = 2 };
				if (C.Platform.IsLinux)
				{
					appearanceTextEntry1.MarginTop = 5;
					appearanceTextEntry1.MarginBottom = 7;
				}
				currentVBox.PackStart(appearanceTextEntry1);

				appearanceLabel1 = new PreferencesLabel { MarginLeft = 40 };
				currentVBox.PackStart(appearanceLabel1);
			}

			addFrame(currentVBox, DecodeText("", "*(ðuU(Ñq¥E"), false);
			{
				appearanceCheckBox2 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("", ""), DecodeText("!\t\u0007\u0018\u001D÷ïÒííÕÂÆ", "ý\u0090¡0.K"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox2, true);
				appearanceCheckBox3 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("¬\u009A\u0092nkeqpH", "\t2EmrucàÜ\u009B"), DecodeText("", "ètÛ÷\u0001¢Iù"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox3, true);
				appearanceCheckBox4 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("ÅåûôÁÓÇÚÒ", "+zïîÈ~Üó\u0017"), DecodeText("mETR5$&15\u0010'\u001B\u0017åôÁûÔÌÜÔÊ", ""), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox4, true);
			}

			addFrame(currentVBox, DecodeText("\u00151>\n\u0002\u0013UÒûõñû×ÉÝÙ¤»á\u009E¸\u0085\u008F\u0097\u008B@fkPrK_WK", ""), false);
			{
				appearanceCheckBox5 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("ñ¥¦ª°®¢\u0084\u0095¾ohzpn", "þXB \u001Få_Ù"), DecodeText("", "Ô<ÔæU \u008E"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox5, true);
				appearanceCheckBox6 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("xR_!)!\u001B\u000F\u000C)\u0019\u0012ðîà", "y±Ø,ÌÖ¡_¶2\u000F\u0012ä"), DecodeText("", "NáFÜaF(\u0092\u0081m¹T"), 0);
				appearanceCheckBox6.MarginLeft = 20;
				addPreferenceRow(currentVBox, appearanceCheckBox6, true);
				appearanceCheckBox7 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("ÁõöúÀÞòÔ¥\u008E\u00A0¹©\u0081\u0099", "ýNWåròR\u0002Ö"), DecodeText("", "\"JRo\u0080\u001EíÚÜ¼½"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox7, true);
				appearanceCheckBox8 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("jLQS[7\r=>'\u0007\0\u0002\u0018ö", "RÂa«$\u0081ó\u0081"), DecodeText("", "RIe×æ¿\u009C¬"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox8, true);
				appearanceCheckBox9 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("õ¡ª¶¼\u0092¦\u0080\u0091ºkdf|R", "]Ó~\u000E\u00ADo.³"), DecodeText("þÜÕ©©¥°¸®\u008F\u009F\u008Cih`f", "\u007F\u000B\u00ADse:é"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox9, true);
				appearanceCheckBox10 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("Ã÷øÄÂÜôÒ§\u008C¾·«\u0083\u009F", "²\u0081\u0093Ã.â"), DecodeText("F|xFzCQI'91\u0019\u0003\n\u001B\u001B\u0017ëçàÛÏÌúØÑ\u00AD¥¹¼\u0084ª\u008B\u009B\u0088md|j", "\u00AD|4¯ù\u0086¾¹ÇØ"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox10, true);
			}

			addFrame(currentVBox, DecodeText("õÑÞª¢³õ²\u009B\u0095\u0091\u009BthzxGZ\u001ExN1%<4\u0012", ""), false);
			{
				appearanceCheckBox11 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("\\jUA@XN", "SsÜoH?Vò"), DecodeText("1éùñèîÀÞÜí\u00A0\u00A0¶¹\u0095©\u008B\u009C\u009Cfi}nuMWB", ""), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox11, true);
				appearanceCheckBox12 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("ÎøûÿòÊØ", "\u00140âZ/$i\u001Bp"), DecodeText("*\u0007\rïÔãôî×ûÄ×Ë£¾", ""), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox12, true);
				appearanceCheckBox13 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("", ""), DecodeText("ZW]_e[+->3\u000F\u000F#\u001F\u0013ïø", "§W§t&F"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox13, true);
				appearanceCheckBox14 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("", "Ãb\\âütÑcÛ"), DecodeText("*ðââùÿËÏÒÓ", "ÃËðø\u008E>âÔ\u0018ííó1"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox14, true);
				appearanceCheckBox15 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("", "©ÚÂ\u0098\u000B\u001C4q%þ"), DecodeText("fGPQS\u0007#0\u000B\n\u0006\u001E\u00120ðáñÿÓúÊÕÒ£¥»\u00AD\u0089\u0088\u0080", ""), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox15, true);
				appearanceCheckBox16 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("#\u0003\u000Eèçáå", "Y*Ý\u000Bóm\u009B°Û(Bï\u0080\u001A"), DecodeText("", ""), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox16, true);
			}

			// Right column
			currentVBox = appearanceColumn2Vbox;
			addFrame(currentVBox, DecodeText("wS $ 1s4\u0019\u0017\u001FåõëûÿÆÙ\u009FüÖµ½¸º\u009B", ""), true);
			{
				appearanceCheckBox17 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("©\u009D\u0088sfpa", ""), DecodeText("", "§EX\u0006¨9j«8ÑÁi"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox17, true);
				appearanceCheckBox18 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("/\u001B\nðëïì", "UW\u0016¨Q\u0014©»"), DecodeText("OAEV\\2\u0012 19\u0011\u0019\u0012\u0017\rãÌçÒÖÈÜÞÝ¶", ""), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox18, true);
				appearanceCheckBox19 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("1\u0015ðúýùæ", "0¢«ö\u0090Ø"), DecodeText("", "O3*úB#\u009A\u000E\u000B"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox19, true);
				appearanceCheckBox20 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("j\\O3&0!", "½à©å\u000B³\u0099å·}n©"), DecodeText("¶oiqVC[[SQ2\"\u00042\u0004\u0006&\u0018\u001CçÿûïÅ", "³Ûð~«Úið½\u001B$"), 0);
				appearanceCheckBox20.MarginLeft = 20;
				addPreferenceRow(currentVBox, appearanceCheckBox20, true);
			}

			addFrame(currentVBox, DecodeText("", "D«`\u0082DP3"), false);
			{
				appearanceCheckBox21 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("", "v4½d%\u009A"), DecodeText("", "Ú¡\u009B\u008Bö"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox21, true);
				appearanceCheckBox22 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("", "EçãH¾{"), DecodeText("ªigxZtJ@fX2 +!\u0015\r:\u001E\u0008\nöÚýõÆÆÇ", "Tc²\u008Fá_\u001D35{"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox22, true);
				appearanceCheckBox23 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("\u001F\"=-/\u0003\0\u001Eðïñôû", "A¯Î\u008A¸pÕ¬Ã"), DecodeText("gY0>>*:%\u0018\u0006\u0008íûÑùúöÏÁÕ\u00AD¤ý", ""), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox23, true);

				Label appearanceComboBox6Label = createPreferenceLabel(PreferencesTab.Appearance, DecodeText("ÂíÀÞúÔµ\u00AD½°¼\u0087\u008E", "/Ýè¡\u008DÔÊ\u0010ty"), DecodeText("ö§§¤¾±\u008B\u0089\u0097®jfepvQbRW$;", ""), saveSetting);
				appearanceComboBox6Label.MarginBottom = 3;
				appearanceComboBox6Label.MarginTop = 3;
				addPreferenceRow(currentVBox, appearanceComboBox6Label, true);

				appearanceComboBox6 = createComboBox();
				appearanceComboBox6.MarginLeft = 20;
				appearanceComboBox6.Items.Add(C.Translator.Translate(DecodeText("üÖ§¡»¼Ì¹\u0082\u0092\u0098c\u007FquALC\u0019s \"'3\u000E\u0006\n\u0012)ìäçþÈÓàÔÑ¦¹", "{\r'\t.\u008D³ \u0094fä"), 1, false));
				appearanceComboBox6.Items.Add(C.Translator.Translate(DecodeText("\u0083§´°\u008C\u008Dß¨rbhpnFDR]Lh\015\u0016\0\u001F\u0019\u001BáØûõÔÏÇÂó¥¦·ª", "º\u009A\u0001qYf"), 2, false));
				appearanceComboBox6.Items.Add(C.Translator.Translate(DecodeText("", "\u0008Ã\u001Fâ@Î"), 3, false));
				addPreferenceRow(currentVBox, appearanceComboBox6, true);

				Label appearanceComboBox7Label = createPreferenceLabel(PreferencesTab.Appearance, DecodeText("", "ïçû\u0015ÛáÌËÇv\u008A¸1"), DecodeText("óÛ×¦§º´\u0086¤\u0086\u0098\u0096vE}TN\\JE", "\u001D^\\Ø\u0084\u0008ëÌ-æáAJ#"), saveSetting);
				appearanceComboBox7Label.MarginBottom = 3;
				appearanceComboBox7Label.MarginTop = 3;
				addPreferenceRow(currentVBox, appearanceComboBox7Label, true);

				appearanceComboBox7 = createComboBox();
				appearanceComboBox7.MarginLeft = 20;
				appearanceComboBox7.Items.Add(C.Translator.Translate(DecodeText("ëßÜ¨¤µ÷°\u0095\u008B\u0093\u0099vn|zET\0vP*):11\u0001!\u001D\u0015éúÙùÐÊØÖÉ", "Ù#ìÅ\u0019\u001C`"), 1, false));
				appearanceComboBox7.Items.Add(C.Translator.Translate(DecodeText("¸mj~vG\t~GY%/#=1\u0005\u0008\u0007UÁåùôõÌÂÔö¨¦¤¥\u0094\u008A¥\u009D\u008Dd{", ""), 2, false));
				addPreferenceRow(currentVBox, appearanceComboBox7, true);
			}

			addFrame(currentVBox, DecodeText("", "Ïc,ôFl\u0015U"), false);
			{
				fontComboBox = createComboBox();
				foreach (string fontName in Ixlerio.Fonts.FontRegistry.Fonts.Select(font => font.Name))
				{
					fontComboBox.Items.Add(fontName);
				}
				addPreferenceComboBox(currentVBox, fontComboBox, PreferencesTab.Appearance, DecodeText("GlLBGS//", "áonWñ\u007Fìù\u0095W.VÅ"), DecodeText("", "\u008EUË3"), saveSettingLater, 20);

				appearanceComboBox8 = createComboBox();
				appearanceComboBox8.Items.Add(C.Translator.Translate(DecodeText(".\u0018\u0019\u0013éêºËÐÌÖÒÌ\u00A0¢°¿\u0092Æ¿\u0099\u008Fq~rsU", "[UÌì¤Ä Xv.\u0003D\u0097Lµ"), 0, false));
				appearanceComboBox8.Items.Add(C.Translator.Translate(DecodeText("", "dµ2ðÇ·¡\u001E\u000BÂ\u009C>"), 0, false));
				addPreferenceComboBox(currentVBox, appearanceComboBox8, PreferencesTab.Appearance, DecodeText("k0 >#7\u000B\u000B", ""), DecodeText("", "·×\u0081Î"), saveSettingLater, 20);

				appearanceCheckBox24 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("", "²\u0003©õ\u00ADv"), DecodeText("", "±OÌzÀ\u0001vôg"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox24, true);
				appearanceCheckBox25 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("ÐõçûèÊÄÖ", "\u009CÍÅPh\u0002"), DecodeText("%\u001D\u0019íýëóÑÅÉ×Õ", "Ò\u0088DÌHgdMÅ"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox25, true);
				appearanceCheckBox26 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("x]_S0\"<>", "`\u0088¼\u0082PÙ6]³"), DecodeText("ÁáõñÑÏ×õ©©¥¦\u009D\u008D\u008E¼\u009DnsgzrP", "IÍî\u0082BCìÜ"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox26, true);
				appearanceCheckBox27 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("ÍÖÂÜÍ©©©", "¹\u000C°'f\u0099ö¬\u0003Zå?"), DecodeText("´ko\u007FoEMnBI%(:4\u0005\t\u001A\u0006", "&OÜ«ß©F"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox27, true);
				appearanceCheckBox28 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("%\u000EêäåññÁ", ""), DecodeText("", ""), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox28, true);
				appearanceCheckBox29 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("", "?îÏã`~\u0006\u008BÉ"), DecodeText("9\u000Fôãó÷èÂÏÑÙ±", "\u0097õB¦^\u000C"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox29, true);
			}

			addFrame(currentVBox, DecodeText("ÉýúÎÆ×\u0099î·©µ¿\u0093\u008D\u0081\u0095\u0098v\"PvHXMY\\6/", ""), false);
			{
				appearanceCheckBox30 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("", ""), DecodeText("5\u000B\u0005\u0010âéôÍÍê", "s\u0095\u009F¾gGïO("), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox30, true);
				appearanceCheckBox31 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("", "S4\u0096Æ-G"), DecodeText("uM@N$\u001F&\"5\u000B\u001E\u0006?ïõãôè×Ãßß", "±\u0085ç\u0006þ;ÉÕ"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox31, true);
				appearanceCheckBox32 = createPreferenceCheckbox(PreferencesTab.Appearance, DecodeText("", ""), DecodeText("\t\u0001\u0014\u001A\u0010+êþù÷êÒîÛ×\u00AD»£", "VO½õNZ\u009D/"), 0);
				addPreferenceRow(currentVBox, appearanceCheckBox32, true);
			}

			// Tab advanced
			// -----------------------------------
			VBox advancedVbox = new VBox { Spacing = 0 };
			advancedVbox.Margin = 15;
			WidgetHolderTab tabAdvanced = tabsCustomSystem.AddTab(C.Translator.Translate(DecodeText("\u0086\u00A0±»±\u0082Â£\u0088goue{KOVIo\u001B6%)\u0001\u0006", "¨µ31-Z\u0006E0\u0017à"), 0, false), advancedVbox);
			currentVBox = advancedVbox;

			addFrame(currentVBox, DecodeText("üÖ§¡»¼Ì¹\u0082\u0092\u0098c\u007FquALC\u0019k5(2.\u0004\u001B", "\u0082E\u0094\\h"), true);
			{
				advancedComboBox1 = createComboBox();
				advancedComboBox1.Items.Add(C.Translator.Translate(DecodeText("VpAKAR\u0012\u001384>:\u0014\u0008\u001A\u0018çú¾ÖòÒÍÊÉ", "¤|\u009ER"), 0, false));
				advancedComboBox1.Items.Add(C.Translator.Translate(DecodeText("", ""), 0, false));
				advancedComboBox1.Items.Add(C.Translator.Translate(DecodeText("ZLM_U&f\u001F$8\u0002\u000E\0\u001Cîäëæ²íÏÇÝÍ", ""), 0, false));
				addPreferenceComboBox(currentVBox, advancedComboBox1, PreferencesTab.Advanced, DecodeText("<\0\u0013\u001Fñéà", "m\u001BiwhØ"), DecodeText("", ".¬&Îú?Å"), saveSetting, 20);

				advancedComboBox2 = createComboBox();
				advancedComboBox2.Items.Add(C.Settings.SyncMode.Manual.ToString());
				advancedComboBox2.Items.Add(C.Settings.SyncMode.Automatic.ToString());
				advancedComboBox2.Items.Add(C.Settings.SyncMode.Scheduled.ToString());
				if (DesktopApp.CurrentServerId != SyncServer.LocalId)
				{
					if (DesktopApp.Sync.Servers.Single(server => server.Id == DesktopApp.CurrentServerId).SupportsLiveSync)
					{
						advancedComboBox2.Items.Add(C.Settings.SyncMode.Live.ToString());
					}
				}
				addPreferenceComboBox(currentVBox, advancedComboBox2, PreferencesTab.Advanced, DecodeText("", "â^\u009C\u0001å"), DecodeText("ßáüþÒÈ÷Ó£§¾²²", "¹\u001B©\u000Cuaºm\u0017\u0099\u009Cµ±9½ç"), saveSetting, 20);
			}

			if (C.Platform.IsLinux)
			{
				addFrame(currentVBox, DecodeText("CgtpLM\u001FhM#+1)\u0007\u0007\u0013\u0012\r«ÜöèÇÇÝÛÜª¨·", ""), false);
				advancedCheckBox1 = createPreferenceCheckbox(PreferencesTab.Advanced, DecodeText("[wkFH\\X]-)4", ""), DecodeText("", "áP@ÓïÜUÆ\u00989uµ&¶Ââ"), 0);
				addPreferenceRow(currentVBox, advancedCheckBox1, true);
				addPreferenceDescription(currentVBox, DecodeText("F`q{qB\u0002cH$.*$8\n\u0008\u0017\n®ÄáûïÆØÇÝú¨¨¦¼\u009B¬\u0088\u0087\u0092gdz~F", "%¼±n=\u0013"));
			}

			// Languages
			addFrame(currentVBox, DecodeText("DnoysD\u0004aJZ (&>\u000C\n\u0015\u0004PÉãðûÍÁÕ×É\u00AD¤¼", "ýÖ>ìÏ"), false);
			{
				languageCombobox = createComboBox();
				foreach (string language in C.Translator.Languages)
				{
					languageCombobox.Items.Add(language == C.Translator.Language ? C.Translator.Translate(DecodeText("ý©¦¢º»Íº\u0083\u009Dfb|pr@OB\u0016", "") + C.Translator.Language, 0, false) : new CultureInfo(language).EnglishName);
				}
				addPreferenceComboBox(currentVBox, languageCombobox, PreferencesTab.Advanced, DecodeText("", "ÖV%jÔb"), DecodeText("mEF\\2!/69/\u000B\u001F\u001F\nçêñ", "\u008B\u0014¬×Àäé\rÊ²"), saveSetting, 20);

				spellingLanguageCombobox = createComboBox();
				foreach (string language in Ixlerio.SpellChecker.Languages)
				{
					spellingLanguageCombobox.Items.Add(language == C.Translator.Language ? C.Translator.Translate(DecodeText("ðÒ£¥¿°ðµ\u009E\u0096\u009Cg{uy}@_\u001D", "°¤rì-~w") + C.Translator.Language, 0, false) : new CultureInfo(language).EnglishName);
				}
				addPreferenceComboBox(currentVBox, spellingLanguageCombobox, PreferencesTab.Advanced, DecodeText("G}zAKGO]7#>6", ""), DecodeText("RxjzqGCWZ+\u000B/;;\u0016\u000B\u0016\u001D", ""), saveSetting, 20);
				if (C.Platform.IsLinux)
				{
					spellingLanguageCombobox.Sensitive = false;
					addPreferenceDescription(currentVBox, DecodeText("", ""));
				}
			}

			addFrame(currentVBox, DecodeText("¦\u0080\u0091\u009B\u0091a#DiGOUE[+/6)O;\u001B\u0019\u000Fåì÷", "\u0083Ï\u0086\tí"), false);
			{
				addPreferenceDescription(currentVBox, DecodeText("", "¬;´6ÂtÛ\u0084²\u001Dê."));

				HBox advancedTextEntry1Hbox = new HBox { MarginLeft = 20 };
				advancedTextEntry1 = new PreferencesTextEntry();
				advancedTextEntry1.WidthRequest = 400;
				if (C.Platform.IsLinux)
				{
					advancedTextEntry1.MarginTop = 5;
					advancedTextEntry1.MarginBottom = 7;
				}
				advancedTextEntry1.ReadOnly = true;
				advancedTextEntry1Hbox.PackStart(advancedTextEntry1);
				advancedButton1 = new PreferencesButton(C.Translator.Translate(DecodeText("", "»çVF÷ Êù"), 0, false));
				advancedTextEntry1Hbox.PackStart(advancedButton1);
				currentVBox.PackStart(advancedTextEntry1Hbox);

				HBox advancedCheckBox2Hbox = new HBox { MarginLeft = 20 };
				advancedCheckBox2 = createPreferenceCheckbox(PreferencesTab.Advanced, DecodeText("\u0011=?%?\u0002\t", "Æð.\\@¦\u001Cy£"), DecodeText("\u001A;)\t\0\u001E\u0010:ìþöùÕÇÝÏ", ""), 0);
				advancedCheckBox2Hbox.PackStart(advancedCheckBox2);
				currentVBox.PackStart(advancedCheckBox2Hbox);
				advancedCheckBox2Hbox.MarginBottom = C.Platform.IsMac ? 5 : 0;

				HBox advancedTextEntry2Hbox = new HBox { MarginLeft = 20 };
				advancedTextEntry2 = new PreferencesTextEntry();
				advancedTextEntry2.WidthRequest = 400;
				if (C.Platform.IsLinux)
				{
					advancedTextEntry2.MarginTop = 5;
					advancedTextEntry2.MarginBottom = 7;
				}
				advancedTextEntry2.ReadOnly = true;
				advancedTextEntry2Hbox.PackStart(advancedTextEntry2);
				advancedButton2 = new PreferencesButton(C.Translator.Translate(DecodeText("½hicyz\n{@\\&\"<02\0\u000F\u0002V,ãáñøÖïßÛÚ\u00A0¾", "µE¶H\u0018R*©·#«iA÷ï"), 0, false));
				advancedTextEntry2Hbox.PackStart(advancedButton2);
				currentVBox.PackStart(advancedTextEntry2Hbox);
			}

			addFrame(currentVBox, DecodeText("", "\u00ADë®U"), false);
			{
				HBox advancedCheckBox3Hbox = new HBox { MarginLeft = 20 };
				advancedCheckBox3 = createPreferenceCheckbox(PreferencesTab.Advanced, DecodeText("ÛàöØÞýÐÈ·£¿¿¬", ""), DecodeText("+öéÃèÎÐÖåØ¶½·«", "Ù»»-'§F\nr\u0019"), 0);
				advancedCheckBox3Hbox.PackStart(advancedCheckBox3);
				currentVBox.PackStart(advancedCheckBox3Hbox);
				advancedCheckBox3Hbox.MarginBottom = C.Platform.IsMac ? 5 : 0;

				HBox advancedEntriesHbox1 = new HBox { MarginLeft = 40 };
				advancedLabel1 = new PreferencesLabel(C.Translator.Translate(DecodeText("", "½\u0004Ø\u009D±\u001Bw"), 0, false));
				advancedEntriesHbox1.PackStart(advancedLabel1);
				advancedTextEntry3 = new PreferencesTextEntry { WidthRequest = 300 };
				advancedEntriesHbox1.PackStart(advancedTextEntry3);
				advancedLabel2 = new PreferencesLabel(C.Translator.Translate(DecodeText("", "¸äAQÙÔWÅû\u0012J]"), 0, false));
				advancedEntriesHbox1.PackStart(advancedLabel2);
				advancedTextEntry4 = new PreferencesTextEntry { WidthRequest = 45 };
				advancedEntriesHbox1.PackStart(advancedTextEntry4);
				currentVBox.PackStart(advancedEntriesHbox1);

				HBox advancedCheckBox4Hbox = new HBox { MarginLeft = 20 };
				advancedCheckBox4 = createPreferenceCheckbox(PreferencesTab.Advanced, DecodeText("¥\u008EkskJESZ\\R$9", "<«i¤\ti\u0008Ö\u001ASÆ "), DecodeText("", "©bÚä¨ð"), 0);
				advancedCheckBox4Hbox.PackStart(advancedCheckBox4);
				currentVBox.PackStart(advancedCheckBox4Hbox);
				advancedCheckBox4Hbox.MarginBottom = C.Platform.IsMac ? 5 : 0;

				HBox advancedEntriesHbox2 = new HBox { MarginLeft = 40 };
				advancedLabel3 = new PreferencesLabel(C.Translator.Translate(DecodeText("J|}OEV\u0016o4(2>\u0010\u000C\u001E\u0014\u001Bö¢ÃèÎÐÖãÎ¡¹¼¸\u008D\u0082", "\u009D¥®\u001CÜi½-¹â\rP"), 0, false));
				advancedEntriesHbox2.PackStart(advancedLabel3);
				advancedTextEntry5 = new PreferencesTextEntry { WidthRequest = 180 };
				advancedEntriesHbox2.PackStart(advancedTextEntry5);
				advancedLabel4 = new PreferencesLabel(C.Translator.Translate(DecodeText("", ""), 0, false));
				advancedEntriesHbox2.PackStart(advancedLabel4);
				advancedPasswordEntry = new PreferencesPasswordEntry { WidthRequest = 180 };
				advancedEntriesHbox2.PackStart(advancedPasswordEntry);
				currentVBox.PackStart(advancedEntriesHbox2);
			}

			// Tab extensions
			// -----------------------------------
			extensionsPage = new PreferencesExtensionsPage(this);
			WidgetHolderTab tabExtensions = tabsCustomSystem.AddTab(C.Translator.Translate(DecodeText("éÝÚ®¦·ù\u008E\u0097\u0089\u0095\u009Fpl~t{V\u0002x_8* 7/\0", "0è~\u0016K\u008E\u000B"), 0, false), extensionsPage);
			tabExtensions.Selected += (sender, e) =>
			{
				extensionsPage.Refresh();
			};

			// Tab assistant
			// -----------------------------------
			VBox assistantVBox = new VBox { Spacing = 0 };
			assistantVBox.Margin = 15;
			WidgetHolderTab tabAssistant = tabsCustomSystem.AddTab(C.Translator.Translate(DecodeText("", "Xmê\u009CÓïG"), 0, false), assistantVBox);
			currentVBox = assistantVBox;

			addFrame(currentVBox, DecodeText("¿jk}wx\u0008}F^$,\"20\u0006\t\0TÎþêäëÍÎÅ", "úi\u0098þ\u0092q\r\u00AD"), true);
			addPreferenceDescription(currentVBox, DecodeText("äÎÏÙÓ¤ä\u0081ªº\u0080\u0088\u0086\u009Emitk1cUD^0 =20\u0011\r\u001F?ùøã÷ôÊÎÖ", "\u0086u,x\u001D"));

			addFrame(currentVBox, DecodeText("", "Tn\u0017æ¶"), false);
			{
				assistantComboBox1 = createComboBox();
				assistantComboBox1.Items.Add(new ProviderItem(C.Settings.AiProvider.OpenAI, DecodeText("¶q|f{t^NV\u0019h\0\u001E\u0001qW\u0005X", "")));
				assistantComboBox1.Items.Add(new ProviderItem(C.Settings.AiProvider.Anthropic, DecodeText("", "¾Ä]Û\u000F©ªo¾ÑH")));
				assistantComboBox1.Items.Add(new ProviderItem(C.Settings.AiProvider.Ollama, DecodeText("äúå\u0095\u008B©", "RÇb'õÌ\u0095\u0004Á¹")));
				assistantProviderRow = addPreferenceComboBox(currentVBox, assistantComboBox1, PreferencesTab.Assistant, DecodeText("", ""), DecodeText("", "N6:\u0090[à\u001FkÓC"), saveSettingLater, 20);

				HBox assistantLinkHbox = new HBox { MarginLeft = 20 };
				assistantCheckBox1 = createPreferenceCheckbox(PreferencesTab.Assistant, DecodeText("ÒóòÍÛÂÔª¬¡", "\u0010z\u008B}"), DecodeText("", ""), 0);
				assistantLinkHbox.PackStart(assistantCheckBox1);
				LinkLabel assistantLinkLabel = new LinkLabel
				{
					Text = C.Translator.Translate(DecodeText("", "ñ\u00899y\u0097"), 1, false),
					VerticalPlacement = WidgetPlacement.Center,
					MarginLeft = 5,
					Visible = true
				};
				assistantLinkLabel.NavigateToUrl += (sender, e) =>
				{
					UrlLauncher.Open(DecodeText("¦¡¨\u0093ÐÞ×wpy;hKOSJ^/#z8\r\u0004_\u0013\u0011æÿ¼õÑÍÁ×Ôéª¢°Í\u008C\u008B\u008CÑln~i", "Ò*± ¡=QI÷lbw"), true);
				};
				assistantLinkHbox.PackStart(assistantLinkLabel);
				currentVBox.PackStart(assistantLinkHbox);
				assistantLinkHbox.MarginBottom = C.Platform.IsMac ? 5 : 0;

				HBox assistantEntryHbox = new HBox { MarginLeft = 40 };
				assistantLabel1 = new PreferencesLabel(C.Translator.Translate(DecodeText("", ""), 0, false));
				assistantEntryHbox.PackStart(assistantLabel1);
				assistantTextEntry1 = new PreferencesTextEntry { WidthRequest = 300 };
				assistantEntryHbox.PackStart(assistantTextEntry1);
				currentVBox.PackStart(assistantEntryHbox);
			}

			addFrame(currentVBox, DecodeText("ñÕ¢¦¾¿ñ¶\u009F\u0091\u009Dfxtv|C^\u001Ao0&%52\0\u001F\u001B\u0015îüæøú", "Í`m\u001Aü3A¢"), false);
			{
				addPreferenceDescription(currentVBox, DecodeText("ÜöÇÁÛÜì\u0099¢²¸\u0080\u009E\u0096\u0094alc9JWCFX--<>2\u000B\u001F\u001B\u0017çÂöåðÂÃßÝÛ", ""));
				assistantCheckBox2 = createPreferenceCheckbox(PreferencesTab.Assistant, DecodeText("", "L5\u00984Ç\u0018aSk³Å"), DecodeText("öÐ³¦¬¹¹«\u008B\u0083\u009Cwf|pNFDU]M/#3", "\u00170->Ãö\u0093#"), 0);
				addPreferenceRow(currentVBox, assistantCheckBox2, true);
				addPreferenceDescription(currentVBox, DecodeText("", ""));
				assistantCheckBox3 = createPreferenceCheckbox(PreferencesTab.Assistant, DecodeText("ZgsVH]]L.\";/\u000B\u0007\u0017", "(=\u0005£5üùO\u009F"), DecodeText("", "w^iiçoÓ´5}pëé"), 0);
				addPreferenceRow(currentVBox, assistantCheckBox3, true);
				addPreferenceDescription(currentVBox, DecodeText("ïÛØ¬¨©û\u008C\u0091\u008F\u0097\u009Drb`vyP\u0004uQL'/8>6\u00064\u00182ìÿçßÙØÃ×Ôª®¶", ""));
			}

			// Startup tab
			// -----------------------------------
			tabsCustomSystem.SelectedTab = tabGeneral;
			if (__startupTab == PreferencesTab.Editing)
			{
				tabsCustomSystem.SelectedTab = tabEditing;
			}
			else if (__startupTab == PreferencesTab.Appearance)
			{
				tabsCustomSystem.SelectedTab = tabAppearance;
			}
			else if (__startupTab == PreferencesTab.Advanced)
			{
				tabsCustomSystem.SelectedTab = tabAdvanced;
			}
			else if (__startupTab == PreferencesTab.Extensions)
			{
				tabsCustomSystem.SelectedTab = tabExtensions;
			}
			else if (__startupTab == PreferencesTab.Assistant)
			{
				tabsCustomSystem.SelectedTab = tabAssistant;
			}

			isInitialized = true;

			if (ownerWindow is not null)
			{
				Application.TimeoutInvoke(50, () =>
				{
					tabsCustomSystem.QueueDraw();
					return false;
				});
			}
		}
	}
}
