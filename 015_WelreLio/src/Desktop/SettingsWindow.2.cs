/*
 * Builds the whole settings window in one pass: it sizes the window, installs a TabbedPanel as its
 * content, and then fills six tabs in a fixed order: General, Behavior, Appearance, Advanced,
 * Extensions and Experimental. Each tab except Extensions is a VBox with a 15-unit margin, filled
 * through the class's helpers such as CreateCheckBox, CreateComboBox, AddLabeledComboBox,
 * AddLabeledSlider, AddToTabContent, AddHeaderLabel and AddNoteLabel. Each created control is
 * stored in a field so the rest of the partial class can reach it after construction. A single
 * local container reference is moved from tab to tab and from column to column, so the order of
 * statements decides where every control appears. At the end it selects the requested tab, sets
 * isConstructed, and may schedule one delayed redraw of the tab strip.
 */
using System;
using System.Globalization;
using System.Linq;
using WelreLio.Core;
using WelreLio.Model;
using Xwt;

namespace WelreLio.Desktop
{
    public partial class SettingsWindow : TabbedContainer, ITabbedWindow
    {
        /// <summary>
        /// Runs once per window and must finish before anything reads the control fields, since
        /// every field it assigns is still unset until its statement runs. page picks the tab shown
        /// first, and any value not matched below falls back to General. extension is optional:
        /// when it is non-null, SelectExtension runs, and the argument is then stored in
        /// selectedExtension whether or not it is null.
        /// </summary>
        private void Construct(TabbedPage page = TabbedPage.General, string extension = null)
        {
            // The title comes from BL.T applied to a DecodeString result, with the same trailing 0
            // and false arguments used for most captions in this method.
            base.Title = BL.T(DecodeString("©\u009D\u009Aoev6OTHR^0,>4;\u0016B'\u0013õäê", "Ùß.\u0006Ã`"), 0, false);
            // The fixed 600 width leaves room for the two 280-wide columns on the Behavior and
            // Appearance tabs: 280 + 280 = 560, plus 15 + 15 of box margin, gives 590.
            base.Width = 600;
            base.Height = 650;
            // The window itself has no padding, so each tab box sets its own Margin of 15 instead.
            base.Padding = 0;

            // mainTabs must exist before RefreshTabs and SelectExtension run and before any AddTab
            // call. It is created empty, and every tab is appended further down.
            mainTabs = new TabbedPanel();
            // The background drawing delegate is attached before any tab exists. The delayed
            // QueueDraw at the end of the method is what forces it to run again once construction
            // is done.
            mainTabs.DrawBackground = DrawTabBackground;
            Content = mainTabs;

            // RefreshTabs is called while mainTabs still holds no tabs from this method, because
            // all AddTab calls come later.
            RefreshTabs();
            // SelectExtension is only called for a non-null argument. At that moment
            // selectedExtension still holds whatever it held before, because the new value is
            // assigned on the next statement.
            if (extension != null)
            {
                SelectExtension();
            }
            // Stored after the optional selection step, so a null argument leaves
            // selectedExtension null even if an earlier value existed.
            selectedExtension = extension;

            // The current target container. Helpers receive it as their first argument, and it is
            // reassigned for each tab and for each column. Moving one of these assignments would
            // move every following control into a different tab or column.
            VBox box;

            // Spacing 0 leaves the vertical gaps to the helpers and to explicit margins such as
            // the sliders' MarginTop of 8.
            VBox generalBox = new VBox { Spacing = 0 };
            generalBox.Margin = 15;
            // The returned TabbedPanelTab is kept in a local only so the matching tab can be
            // selected at the end of the method.
            TabbedPanelTab generalTab = mainTabs.AddTab(BL.T(DecodeString("'\u0003\u0010\u0014\u0010á£ÄéÇÏÕÅÛ«¯¶©Ï¤\u0080\u0099\u0096Dbw\\DMC", ""), 0, false), generalBox);
            box = generalBox;
            // AddHeaderLabel gets true only for the first header placed in a container: the start
            // of each tab and the top of the Appearance right column. Every later header in the
            // same container gets false.
            AddHeaderLabel(box, DecodeString("8êëý÷ø\u0088ýÆÞ¤¬¢²°\u0086\u0089\u0080ÔWzueWKXVH'),3", "¶ïðä¦~7Ã"), true);
            // Every CreateCheckBox call in this method passes the tab's TabbedPage value, two
            // DecodeString results and a trailing 0. The returned widget is stored in its field
            // before being handed to AddToTabContent.
            generalCheck1 = CreateCheckBox(TabbedPage.General, DecodeString("ËÖÉÁó¯¼ª¤»\u0085\u0088\u0097", "\u0095.K\u008F"), DecodeString("", "£ß\u0091b.á\u00A0b¿\u009DÌü"), 0);
            // Most rows pass true as the last argument of AddToTabContent. This one passes
            // DeviceInfo.IsMac, so its handling depends on the platform.
            AddToTabContent(box, generalCheck1, DeviceInfo.IsMac);

            generalCombo1 = CreateComboBox();
            // The extra item is added only when the capability check passes, which shifts every
            // later index by one. Example: without support, the first unconditional item is index
            // 0 and the next is index 1; with support, they are indices 1 and 2. Any code that
            // maps the selected index to a setting has to apply the same condition.
            if (Preferences.Capabilities.SupportsExtraMode())
            {
                generalCombo1.Items.Add(BL.T(DecodeString("x*+=78H=\u0006\u001EäìâòðÆÉÀ\u0094\u0080½»¹", ""), 0, false));
            }
            generalCombo1.Items.Add(BL.T(DecodeString("\u0084®¯¹³\u0084Ä¡\u008AeakgyMITK\u0011\n$33\u0016", "SSÆS°»\u0013"), 0, false));
            generalCombo1.Items.Add(BL.T(DecodeString("&\0\u0011\u001B\u0011â¢ÃèÄÎÊÄØª¨·ªÎ£\u008F\u0087\u0097", "\u0005\u009D\u0014«Ü\u00816mÑnaõ_ôØ@¨"), 0, false));
            // The four General combos all share generalLabelGroup, while the sliders below are
            // added through AddLabeledSlider without a label group.
            AddLabeledComboBox(box, generalCombo1, TabbedPage.General, DecodeString("(÷îàÐÎÓËÇÚ¢©´", ""), DecodeString("øÛß¬\u00AD", "ÑÀÏJ\u001A^AÜ¼"), generalLabelGroup);
            AddHeaderLabel(box, DecodeString("", ""), false);

            // Four plain text items with no associated values, so the selection can only be read
            // back by index 0 to 3 or by text.
            generalCombo2 = CreateComboBox();
            generalCombo2.Items.Add(BL.T(DecodeString("¶\u0090`d`q3tYW_%5+;?\u0006\u0019_6\u0010ôàõ÷", ""), 0, false));
            generalCombo2.Items.Add(BL.T(DecodeString("@bsuO@\0eN&,4*:\u0008\u000E\u0011\u0008¬ÆåãòÌÂÖ", ""), 0, false));
            generalCombo2.Items.Add(BL.T(DecodeString("¥\u0081\u008E\u009A\u0092b\"ChDNJDX*(7*N*\u0007\u001B\u0018Îëá", "\u0094tÄ\u0014DuF¢@\"º"), 0, false));
            generalCombo2.Items.Add(BL.T(DecodeString("", "MB_;ÛÔ]"), 0, false));
            AddLabeledComboBox(box, generalCombo2, TabbedPage.General, DecodeString("ïª¨¬", ""), DecodeString("v\\&&;9(/\u000B\u0008\u0017\nò", "+VÇèÜü"), generalLabelGroup);

            // A range of 0 to 10 with no StepIncrement set here, unlike the next two sliders, so
            // its step is whatever SettingsSlider uses by default.
            generalSlider1 = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            AddLabeledSlider(box, generalSlider1, TabbedPage.General, DecodeString("ÿÚØ¼", "\u009B\u0007ÉC½C\u001B«bT¦æ"), DecodeString("ÈþþóÄØÚÕ¯\u009B¿³¸\u0080", "l_Êòû)ønÈÞø"));

            // Step 500 over 0 to 20000 gives 41 positions: 20000 / 500 = 40 steps, plus the zero
            // position.
            generalSlider2 = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 20000,
                StepIncrement = 500,
                MarginTop = 8
            };
            // The handler is attached before the label field is created. That is harmless only
            // because nothing changes the slider's value between here and the label's creation.
            generalSlider2.ValueChanged += (sender, e) =>
            {
                UpdateGeneralSlider2Label();
            };
            // The fixed 140 width stops the row from resizing as the text produced by
            // UpdateGeneralSlider2Label changes length.
            generalSlider2Label = new SettingsLabel { WidthRequest = 140 };
            // Called once by hand so the label has text before the user moves the slider. It must
            // stay after the label is assigned, since the update method is what fills that label.
            UpdateGeneralSlider2Label();
            AddLabeledSlider(box, generalSlider2, TabbedPage.General, DecodeString("", "c\u0090Û\u000B\u0080s"), DecodeString("", "/?Æ\u0095[\u009BÁ#dÜ"), generalSlider2Label);
            AddHeaderLabel(box, DecodeString("SwD@\\]o\u0018=3;\u0001\u0019\u0017\u0017ãâý»ÈËÅÄß×²¾", "¥:ý9 à\u0088\r"), false);

            // Step 1 over 0 to 100 gives 101 positions.
            generalSlider3 = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 100,
                StepIncrement = 1,
                MarginTop = 8
            };
            // Later moves of the slider rewrite the label through UpdateGeneralSlider3Label. The
            // initial text is built directly on the next statement rather than through that
            // method.
            generalSlider3.ValueChanged += (sender, e) =>
            {
                UpdateGeneralSlider3Label();
            };
            generalSlider3Label = new SettingsLabel { WidthRequest = 140 };
            // The text is four parts joined in order: a BL.T caption, a DecodeString result, the
            // FormatSize output for Preferences.Cache.CurrentSize, and another DecodeString
            // result. The cache size is read only once, here. string.Format with "{0}" turns a
            // null argument into an empty string.
            generalSlider3Label.Text = BL.T(DecodeString("ó×¤\u00A0¼½Ï¸\u009D\u0093\u009B`~vtBM\\\u0018i,$'>\u0008\u0013-\u001A\u0010öçÿÏöÂÙÜ", "BºèÑÛNû"), 0, false) + DecodeString("12", "") + string.Format("{0}", FormatSize(Preferences.Cache.CurrentSize)) + DecodeString("Õ", "Þ'0ºÉ\u0007\u0008b\"f");
            AddLabeledSlider(box, generalSlider3, TabbedPage.General, DecodeString("ÝÍÃÜÙË¯¢º", "#\u0008Å«\u0084á"), DecodeString("=\u0018\u0018\u000BâäçÙÎÄÚÛÓ\u0093¢¶\u00AD\u0088", "\u001CT±G_p\u0004,Ô"), generalSlider3Label);

            generalSlider4 = new SettingsSlider
            {
                MinimumValue = 0,
                MaximumValue = 10,
                MarginTop = 8
            };
            // AddLabeledSlider returns the row it created, and only this last slider row gets an
            // extra bottom margin of 6 before the combos that follow.
            AddLabeledSlider(box, generalSlider4, TabbedPage.General, DecodeString("", "zïX\u0080"), DecodeString("", "ß¾\u0010)Ã$77¼")).MarginBottom = 6;

            // These three items pass 1, 2 and 3 as BL.T's second argument, where most captions in
            // this method pass 0.
            generalCombo3 = CreateComboBox();
            generalCombo3.Items.Add(BL.T(DecodeString("", "Í:¨\"L\u0082"), 1, false));
            generalCombo3.Items.Add(BL.T(DecodeString("", ":î\u001F]"), 2, false));
            generalCombo3.Items.Add(BL.T(DecodeString("\u0019\r\n\u001E\u0016ç©ÞçùÅÏÃÝÑ¥¨§õ¶\u0088\u0097§\u008Cc~quVHD^Q+", "V&Þ\u0002m@Û\u0006¶}±"), 3, false));
            AddLabeledComboBox(box, generalCombo3, TabbedPage.General, DecodeString("", "×µ¨\u00121V\u0011"), DecodeString("", "û»|¥=EÄ0ï÷"), generalLabelGroup);

            generalCombo4 = CreateComboBox();
            generalCombo4.Items.Add(BL.T(DecodeString("ÇãðôðÁ\u0083äÉ§¯µ¥»\u008B\u008F\u0096\u0089,]qpWFC]j3-<33\u0010\n\u0006\u0010ïé", "\u0092º^×ø§"), 1, false));
            generalCombo4.Items.Add(BL.T(DecodeString("éÝÚ®¦·ù\u008E\u0097\u0089\u0095\u009Fpl~t{V\u0002g[&\u0001,934\u0019\u0017\nåéúôèÊÅß", "mS\u0001ë³Ç6"), 2, false));
            generalCombo4.Items.Add(BL.T(DecodeString("\u008C¦·±\u008B\u008CÜ©smisoAEQ\\3i\u001A4;*\t\u001E\u0016/ôèçþÌÝÑÃ×ª¢", "±\u0081ÒÂ"), 3, false));
            AddLabeledComboBox(box, generalCombo4, TabbedPage.General, DecodeString("rE[N%!$$", "\u008BÎB\u0089vp"), DecodeString(":\u0014\u001BÊéþöÏÔÈÇÞ¬½±£·\u008A\u0082", "b.äøh\u00A0¼\u0082"), generalLabelGroup);

            // Unlike the first and last General check boxes, checks 2 to 7 are added with true
            // rather than a platform test.
            generalCheck2 = CreateCheckBox(TabbedPage.General, DecodeString("âÕ«¾µ±\u0094\u0094", "`Î\n}b"), DecodeString("", ""), 0);
            AddToTabContent(box, generalCheck2, true);
            generalCheck3 = CreateCheckBox(TabbedPage.General, DecodeString("Ùüô×ÎØÃÍ", "Ëé\u0006Ñ\u0080S×"), DecodeString("«\u0083\u0087\u009Fq@~swFMGU3;", ""), 0);
            AddToTabContent(box, generalCheck3, true);
            generalCheck4 = CreateCheckBox(TabbedPage.General, DecodeString("", ""), DecodeString("ÜþòÓøÛÛ¬®\u00A0²¯ª\u0084", "ØñÒñ^\u008F©"), 0);
            AddToTabContent(box, generalCheck4, true);
            generalCheck5 = CreateCheckBox(TabbedPage.General, DecodeString("%\u0010\u0010óêüïÑ", ""), DecodeString("", "\u0087ô/±\u008EE´°"), 0);
            AddToTabContent(box, generalCheck5, true);
            generalCheck6 = CreateCheckBox(TabbedPage.General, DecodeString("HKED_W2>", ")\u0003\\\u0093EM"), DecodeString("", "È\rY\"ls©"), 0);
            AddToTabContent(box, generalCheck6, true);
            generalCheck7 = CreateCheckBox(TabbedPage.General, DecodeString("4\u000F\u0001\0\u001Bëþâ", ":\u0091¶Ý\u0087=®{ "), DecodeString("", "é\u0018éö£E"), 0);
            AddToTabContent(box, generalCheck7, true);
            generalCheck8 = CreateCheckBox(TabbedPage.General, DecodeString("", "N6¦%d"), DecodeString("_b}\\JHUI\u00160 2\n\n>\u0016\u0014åíýÂøÜß", "Àþë^T.Þè"), 0);
            // Like generalCheck1, this row depends on DeviceInfo.IsMac.
            AddToTabContent(box, generalCheck8, DeviceInfo.IsMac);
            AddHeaderLabel(box, DecodeString("Hz{MGH\u0018m6.4<\u0012\u0002\0\u0016\u0019ð¤ÝññÍÞ", "\u0082qX¿{¶<Å\rtis5\u0006\u0092"), false);
            generalCheck9 = CreateCheckBox(TabbedPage.General, DecodeString("\n$:0\u0011", ""), DecodeString("+\u001A\u0004\u000BáïÞðÎÌÝ", "i\u0006`\u0098¯G"), 0);
            AddToTabContent(box, generalCheck9, true);
            AddHeaderLabel(box, DecodeString("I}zNFW\u0019n7)5?\u0013\r\u0001\u0015\u0018÷¥ÆðÍÂÂÜÒ¦", "ØjÏùóØ"), false);
            generalCheck10 = CreateCheckBox(TabbedPage.General, DecodeString("gS,-#?3\u0001", "Ò·Bf[s"), DecodeString("ü¨¼³\u00A0\u0093´\u0086\u009A\u008BPc}lGOZzR\u0006<46+", "}~Ulõ\u0017 \u0010"), 0);
            AddToTabContent(box, generalCheck10, true);
            generalCheck11 = CreateCheckBox(TabbedPage.General, DecodeString("AuNO]QQ#", "Øã¿\u0098\\à\u009EÇ\u000C"), DecodeString("ÀûÀÇàÎ\u00A0º»¥\u0092\u008A¦\u009D\u0097eiv", ")s±Ið¤AÙæ\u0081}"), 0);
            AddToTabContent(box, generalCheck11, true);

            VBox behaviorBox = new VBox { Spacing = 0 };
            behaviorBox.Margin = 15;
            TabbedPanelTab behaviorTab = mainTabs.AddTab(BL.T(DecodeString("YMJ^V'i\u001E'9\u0005\u000F\u0003\u001D\u0011åèçµàÌØÖÈ¬£¡", "pOÝ\u007F\u0088"), 0, false), behaviorBox);
            box = behaviorBox;
            AddHeaderLabel(box, DecodeString("§\u0083\u0090\u0094o` EnFLTJZ(.1(L=\u0018\u0018\u000Bâäçé", "5÷V`Ñ\u0018Za"), true);
            behaviorCombo1 = CreateComboBox();
            // The Behavior combo items are kept in fields as well as being added to the combo, so
            // the exact strings placed in it stay reachable after construction.
            behaviorCombo1FirstItem = BL.T(DecodeString("wS $ 1s4\u0019\u0017\u001FåõëûÿÆÙ\u009F÷Ñ\u0085¡½¸\u0089¨\u0093\u0083\u0097ph@sM\\W_J", "¬ôç©áÉò\u000F¿2þò"), 1, false);
            behaviorCombo1SecondItem = BL.T(DecodeString("", "ù±\u0005k`p!(<ª¹\u001F4î8"), 2, false);
            behaviorCombo1.Items.Add(behaviorCombo1FirstItem);
            behaviorCombo1.Items.Add(behaviorCombo1SecondItem);
            // All Behavior combos share behaviorLabelGroup, which is separate from the General
            // tab's group.
            AddLabeledComboBox(box, behaviorCombo1, TabbedPage.Behavior, DecodeString("¤\u009F\u0091sj|oQ", ""), DecodeString("_y]IEPQ\0+;?+\u0001?\u001A\u0016õàæá", ""), behaviorLabelGroup);

            // This row is packed straight into the tab with box.PackStart, skipping
            // AddToTabContent, so it gets none of the handling that helper applies. The 20-unit
            // left margin indents it under the combo above.
            HBox behaviorRow = new HBox { MarginLeft = 20 };
            behaviorCheck1 = CreateCheckBox(TabbedPage.Behavior, DecodeString("ÒåûîÅÁÄÄ", "/>¼\\_w\u008B°\u0012 "), DecodeString("YT[[YP\u0010#=,\u0007\u000F\u001A6\u0013íþôàëëÈÚÎ", ""), 0);
            // The 200 width keeps the button in the same horizontal position whatever the check
            // box's caption length is.
            behaviorCheck1.WidthRequest = 200;
            behaviorRow.PackStart(behaviorCheck1);
            // The button is created and packed, but no click handler is attached in this method.
            behaviorButton1 = new THButton(BL.T(DecodeString("", ""), 0, false));
            behaviorRow.PackStart(behaviorButton1);
            box.PackStart(behaviorRow);

            behaviorCheck2 = CreateCheckBox(TabbedPage.Behavior, DecodeString("pC]L'/:&", "¦\u008A\u001CÖÒs"), DecodeString("", ""), 0);
            AddToTabContent(box, behaviorCheck2, true);
            behaviorCheck3 = CreateCheckBox(TabbedPage.Behavior, DecodeString("", "©`¦-eû°ªßÕh\u000F"), DecodeString("gN@R4($2\u0012\u0004\u001F\u00079óíîâøÀÿÚÖµ\u00A0¦¡", "ç5ì\u001Cá9\u008Fæq,üd"), 0);
            AddToTabContent(box, behaviorCheck3, true);
            behaviorCheck4 = CreateCheckBox(TabbedPage.Behavior, DecodeString("\u007FZV5 &!/", "qñÛë\u0094\u0080Ê.y"), DecodeString("°\u0094td}w~BjFZ4 $6,\u0016", ",oV\u0003Û\n'ú;\u0089"), 0);
            AddToTabContent(box, behaviorCheck4, true);
            AddHeaderLabel(box, DecodeString("ÙÍÊÞÖ§é\u009E§¹\u0085\u008F\u0083\u009Dndkf2`E_LZ(9", ""), false);

            behaviorCombo2 = CreateComboBox();
            // Three items, stored in fields in the same order they are added, so
            // behaviorCombo2Item1 to Item3 match indices 0 to 2.
            behaviorCombo2Item1 = BL.T(DecodeString("DnoysD\u0004aJZ (&>\u000C\n\u0015\u0004PÊâ×èÀÏîØÙ\u0080¹½©¦\u008E\u0082\u0090\u008F", "$\u0092Yï1"), 1, false);
            behaviorCombo2Item2 = BL.T(DecodeString("", ""), 2, false);
            behaviorCombo2Item3 = BL.T(DecodeString("ÕñþÊÂÓ\u0095\u0092»µ±»\u0097\u0089\u009D\u0099gz>Xpa^R]\0&+\u0012/\u000B\u001B4\u0010ìâý", "\\¦ÅÈëPÞØ"), 3, false);
            behaviorCombo2.Items.Add(behaviorCombo2Item1);
            behaviorCombo2.Items.Add(behaviorCombo2Item2);
            behaviorCombo2.Items.Add(behaviorCombo2Item3);
            AddLabeledComboBox(box, behaviorCombo2, TabbedPage.Behavior, DecodeString("wT,=59*", "QZl\u001C"), DecodeString(".\u0006+\u0004\u001CãÊüýäÕÁÅúª¦´«", "\n÷,3j"), behaviorLabelGroup);

            behaviorCheck5 = CreateCheckBox(TabbedPage.Behavior, DecodeString("<éãàþÌÝ", "î¨ä\u0003ÁýTúÇ¶"), DecodeString("", "\u0086\u0085ùSkë}î"), 0);
            AddToTabContent(box, behaviorCheck5, true);
            behaviorCheck6 = CreateCheckBox(TabbedPage.Behavior, DecodeString("ûÐ¨¹±µ\u0096", ";g¢sÉ"), DecodeString("", "<\u001D|è\u000Fª=ð"), 0);
            AddToTabContent(box, behaviorCheck6, true);
            behaviorCheck7 = CreateCheckBox(TabbedPage.Behavior, DecodeString("", "sãM?]Þ\u009FÂj$û"), DecodeString("Ë÷ÉÚõÏ¶¨³¿³\u0080\u0082\u0087\u00ADjl~YqQI@s2\r\"&)\u001D", ""), 0);
            AddToTabContent(box, behaviorCheck7, true);
            behaviorCheck8 = CreateCheckBox(TabbedPage.Behavior, DecodeString("", "%¸Õ\u0093øÞq"), DecodeString("", ""), 0);
            AddToTabContent(box, behaviorCheck8, true);
            behaviorCheck9 = CreateCheckBox(TabbedPage.Behavior, DecodeString("", "#¯#Y\u0001ímì\n?g"), DecodeString("", "rþûC³±äö\u0014\u001F"), 0);
            // The margin is set before AddToTabContent so the check box appears indented under the
            // one above it.
            behaviorCheck9.MarginLeft = 20;
            AddToTabContent(box, behaviorCheck9, true);
            AddHeaderLabel(box, DecodeString("\u007F+(<89K<\u0001\u001FçíýóóÇÎÁ\u0097\u0083¨\u00A0¡¹\u008D\u009E¡\u008AeqgpkP", "æ!/\u0004IÍéÖA<"), false);

            behaviorCombo3 = CreateComboBox();
            // Both items pass 0 to BL.T, unlike the other combos on this tab, whose items pass 1,
            // 2 and so on.
            behaviorCombo3Item1 = BL.T(DecodeString("\u00151>\n\u0002\u0013UÒûõñû×ÉÝÙ¤»á\u0085µ\u008B\u009C¢\u008Bd~fsj", "ö[¦Xª§\u009Eû"), 0, false);
            behaviorCombo3Item2 = BL.T(DecodeString("9íêþöÇ\u0089þÇÙ¥¯£½±\u0085\u0088\u0087ÕLztv", "wFÜâ\u0080\u0015cú«"), 0, false);
            behaviorCombo3.Items.Add(behaviorCombo3Item1);
            behaviorCombo3.Items.Add(behaviorCombo3Item2);
            AddLabeledComboBox(box, behaviorCombo3, TabbedPage.Behavior, DecodeString("", "â\\l\r"), DecodeString("", ""), behaviorLabelGroup);

            behaviorCheck10 = CreateCheckBox(TabbedPage.Behavior, DecodeString("³\u0098\u0090rhzor[UAW ; ", ""), DecodeString("_LDE]Q2\u001D&>\u0014\0\u0015\0\rÃãáÉÄÉÝÕÕ", ""), 0);
            AddToTabContent(box, behaviorCheck10, true);
            behaviorCheck11 = CreateCheckBox(TabbedPage.Behavior, DecodeString("²\u0097nsk{hsXTNV#:'", ""), DecodeString("ÇúÃüÁß·¡ª¡®¢\u0084\u0080ªdi}uu", ""), 0);
            // Indented by 20 in the same way as behaviorCheck9.
            behaviorCheck11.MarginLeft = 20;
            AddToTabContent(box, behaviorCheck11, true);
            behaviorCheck12 = CreateCheckBox(TabbedPage.Behavior, DecodeString("", "³zÉÝ¥Ëþ1\u0014"), DecodeString("", ""), 0);
            AddToTabContent(box, behaviorCheck12, true);
            behaviorCheck13 = CreateCheckBox(TabbedPage.Behavior, DecodeString("", ""), DecodeString("", "$¨Ì$K\u0092âp"), 0);
            AddToTabContent(box, behaviorCheck13, true);
            behaviorCheck14 = CreateCheckBox(TabbedPage.Behavior, DecodeString("", ""), DecodeString("", ""), 0);
            AddToTabContent(box, behaviorCheck14, true);
            behaviorCheck15 = CreateCheckBox(TabbedPage.Behavior, DecodeString("", ""), DecodeString("", ""), 0);
            // Only this Behavior row passes DeviceInfo.IsLinux to AddToTabContent.
            AddToTabContent(box, behaviorCheck15, DeviceInfo.IsLinux);
            behaviorCheck16 = CreateCheckBox(TabbedPage.Behavior, DecodeString("", "þÐ\u0004Ä;Üä"), DecodeString("", "#\u0011(¯y\u0012)"), 0);
            AddToTabContent(box, behaviorCheck16, true);
            AddHeaderLabel(box, DecodeString("òÔ¥§½¾Î·\u009C\u0090\u009AaywwCB]\u001Bs7\"4*", "êü[s#"), false);

            // The column pair is packed straight into behaviorBox, which is also the current box
            // at this point, so it lands after every Behavior control added so far.
            HBox behaviorColumns = new HBox { Spacing = 0 };
            behaviorBox.PackStart(behaviorColumns);
            VBox behaviorLeftColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            VBox behaviorRightColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            // Both columns are packed with expand set to true, so they share any extra width. The
            // Appearance columns further down are packed without this flag.
            behaviorColumns.PackStart(behaviorLeftColumn, true);
            behaviorColumns.PackStart(behaviorRightColumn, true);
            // From here on, helper calls target the left column until box is switched to the right
            // column.
            box = behaviorLeftColumn;
            behaviorCheck17 = CreateCheckBox(TabbedPage.Behavior, DecodeString("", ""), DecodeString("gB,*\u0012%?\u000C\u0002\05ïÉÿæñÍÈÓÍ©¨\u00A0\u0090¤\u008A\u009E", "Qe\u001D`a/8d\u0087"), 0);
            AddToTabContent(box, behaviorCheck17, true);
            behaviorCheck18 = CreateCheckBox(TabbedPage.Behavior, DecodeString("ùÉ¬®\u00A0", "NþA(\u009BEpösV[\u0099="), DecodeString("", "\u0090]¬m¤¢&"), 0);
            AddToTabContent(box, behaviorCheck18, true);
            box = behaviorRightColumn;
            behaviorCheck19 = CreateCheckBox(TabbedPage.Behavior, DecodeString("jX[_3", "}\t¼á\u001B\u0091Ûb«\u008C"), DecodeString("dZ^$\n=74\n%\u0013\u0014åÎàÁýÁ", "\u0010Ð3\u0018mA"), 0);
            AddToTabContent(box, behaviorCheck19, true);
            // This row is only built on macOS. On other platforms this method never assigns
            // behaviorCheck20 or behaviorLinkLabel, so any code that uses them has to allow for
            // that.
            if (DeviceInfo.IsMac)
            {
                HBox macRow = new HBox();
                behaviorCheck20 = CreateCheckBox(TabbedPage.Behavior, DecodeString("AatFX", "çxbKµeð"), DecodeString("", "bf«üñ\u0018\u0018)$^"), 0);
                macRow.PackStart(behaviorCheck20);
                behaviorLinkLabel = new LinkLabel
                {
                    Text = BL.T(DecodeString("üÖ¤¡»¼Ì¹\u0082\u0092\u0098c\u007FquALC\u0019j*902\u0004\u001B.\u00050ëþáüåÑËÛÈ°", "î\u0098Ícö1}\u0015"), 1, false),
                    MarginLeft = 5,
                    Visible = true
                };
                // The DecodeString call inside the handler runs on every click, and its result
                // goes to Host.OpenUrl with true as the second argument.
                behaviorLinkLabel.NavigateToUrl += (sender, e) =>
                {
                    Host.OpenUrl(DecodeString("XCJ5v|u\u0016\u001F\u0018X\tìîðëÁÎÀ\u009Bß¬§þ¼°\u0085\u009EÛ\u008Fl\u007FrpzU\0]U$&", ""), true);
                };
                macRow.PackStart(behaviorLinkLabel);
                // The check box and the link are grouped in one HBox so they sit on the same line
                // while going through AddToTabContent as a single widget.
                AddToTabContent(box, macRow, true);
            }
            behaviorCheck21 = CreateCheckBox(TabbedPage.Behavior, DecodeString("", "\u001C\u000BRmË\u0018æp'È"), DecodeString("", "*\u001Cq\u0085¡Fo"), 0);
            AddToTabContent(box, behaviorCheck21, true);

            VBox appearanceBox = new VBox { Spacing = 0 };
            appearanceBox.Margin = 15;
            TabbedPanelTab appearanceTab = mainTabs.AddTab(BL.T(DecodeString("´\u009E\u009Fjbs5r[UQ[7)=9\u0004\u001BA8\u0012ðîáÜÄÎÚÚÎ", "JE4-ì£J"), 0, false), appearanceBox);
            box = appearanceBox;
            HBox appearanceColumns = new HBox { Spacing = 0 };
            appearanceBox.PackStart(appearanceColumns);
            VBox appearanceLeftColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            VBox appearanceRightColumn = new VBox { Spacing = 0, WidthRequest = 280 };
            // Both 280-wide columns are packed with the default PackStart overload, unlike the
            // Behavior columns, which are packed with expand set to true.
            appearanceColumns.PackStart(appearanceLeftColumn);
            appearanceColumns.PackStart(appearanceRightColumn);
            box = appearanceLeftColumn;
            AddHeaderLabel(box, DecodeString("", "G)¼â3/C"), true);

            appearanceCombo1 = CreateComboBox();
            // This uses the ComboBox Items.Add overload that takes a value and a label, so the
            // Theme value of the selected item can be read directly instead of being mapped from
            // its index.
            appearanceCombo1.Items.Add(Ixlerio.Theme.Light, BL.T(DecodeString("ÊüýÏÅÖ\u0096ï´¨²¾\u0090\u008C\u009E\u0094\u009Bu#GrOY\\R", ""), 0, false));
            appearanceCombo1.Items.Add(Ixlerio.Theme.Dark, BL.T(DecodeString("·\u0093ce\u007Fp0u^V\\$:*8>\u0001\u0018\\4õëúüßÌÆÄÕÑ", "çß¯|\u0012M"), 0, false));
            AddLabeledComboBox(box, appearanceCombo1, TabbedPage.Appearance, DecodeString("", "µ\u0088KV\u000E"), DecodeString("", "Pª\tÙ\u0091\u001B½¦05"), appearanceLabelGroup);

            appearanceCombo2 = CreateComboBox();
            // The scale items are plain strings with no attached value, each formatted with a
            // DecodeString result as its format string. The last literal, 2, is an int, so
            // int.ToString handles its format while the first four go through double.ToString.
            // Reading a choice back means using its index (0 to 4) or parsing the text.
            appearanceCombo2.Items.Add(1.2.ToString(DecodeString("\0\u0019\u000E", "")));
            appearanceCombo2.Items.Add(1.4.ToString(DecodeString("ÁÖ0", "?\u001C(nÄiÖ")));
            appearanceCombo2.Items.Add(1.6.ToString(DecodeString("ñæÿ", "Þi£Õ0óZ\u009Bp\u0090ûà")));
            appearanceCombo2.Items.Add(1.8.ToString(DecodeString("×ÀÅ", "¦o\u008ECê÷_Ã©")));
            appearanceCombo2.Items.Add(2.ToString(DecodeString("¢·\u0090", "")));
            AddLabeledComboBox(box, appearanceCombo2, TabbedPage.Appearance, DecodeString("ðÛ«©¡»\u008D", "`QÒ3\u0087¸á¼ÝNG"), DecodeString("ÚôÊÎáÉ¡¤§»»", ""), appearanceLabelGroup);

            appearanceCombo3 = CreateComboBox();
            // Each item carries a LineStyle value, so the selection maps straight to the enum
            // whatever the displayed caption is.
            appearanceCombo3.Items.Add(LineStyle.Straight, BL.T(DecodeString("\u0005!.:2\u0003E\"\u000BåáëçùÍÉÔË\u0091\u008E¤°¾", "%V¥ }qA"), 0, false));
            appearanceCombo3.Items.Add(LineStyle.Curved, BL.T(DecodeString("qU\"&>?q6\u001F\u0011\u001DçûõùýÀß\u009Dû£§¹³", "¡N.\u0017FO"), 0, false));
            appearanceCombo3.Items.Add(LineStyle.Angled, BL.T(DecodeString("hZ[-'(x\r\u0016\u000E\u0014\u001CòâàöùÐ\u0084óÝÓ©º", "¿Pz¡"), 0, false));
            appearanceCombo3.Items.Add(LineStyle.Flowing, BL.T(DecodeString("", "ÙqÝ'¡ÜZsV"), 0, false));
            AddLabeledComboBox(box, appearanceCombo3, TabbedPage.Appearance, DecodeString("", ""), DecodeString("¾\u0099\u0097u`faU@E_", "Á\u0004WÍs(\u0089dÌ´\u008F¸£H"), appearanceLabelGroup);

            appearanceCombo4 = CreateComboBox();
            // The values are float literals: 1, 1.3 and 1.6.
            appearanceCombo4.Items.Add(1f, BL.T(DecodeString("\"\u0004\u0015\u0017íî¾ÇìÀÊÖÈ¤¦¬³®Ê¸\u009F\u0098md", "\u0007utu\u0086A"), 0, false));
            appearanceCombo4.Items.Add(1.3f, BL.T(DecodeString("\u0080¢³µ\u008F\u0080À¥\u008EamwkEIMPOm\u00074<6\u0013\0", "\u001DP¼\u009AW"), 0, false));
            appearanceCombo4.Items.Add(1.6f, BL.T(DecodeString("", "¿fºwG¦ö"), 0, false));
            AddLabeledComboBox(box, appearanceCombo4, TabbedPage.Appearance, DecodeString("©\u0090\u0092aysu", "(Ec\u001E²o"), DecodeString("", ""), appearanceLabelGroup);

            appearanceCombo5 = CreateComboBox();
            // Two items carry the WidthValue1 and WidthValue2 members as values, and the third
            // carries the literal 120. Their captions pass 1, 2 and 3 to BL.T.
            appearanceCombo5.Items.Add(WidthValue1, BL.T(DecodeString("nXYS)*z\u000B\u0010\u000C\u0016\u0012\u000CàâðÿÒ\u0086îÂÉ¥¨º´\u0085\u0089\u009A\u0086ºkefJI]K", "jÖôó¢\u0013\u00875?"), 1, false));
            appearanceCombo5.Items.Add(WidthValue2, BL.T(DecodeString("5\u0011\u001EêâóµòÛÕÑÛ·©½¹\u0084\u009BÁ·\u0089qmprLMABN\u0002$<-3\u000E\u0014\u0010", ""), 2, false));
            appearanceCombo5.Items.Add(120, BL.T(DecodeString("®\u0098\u0099lhi;LQOW]M##7>\u0011G1\u0003\näïû÷ÄÆÛÅû«¥¦\u008A\u0089\u009D\u008B", "&&Æ×"), 3, false));
            AddLabeledComboBox(box, appearanceCombo5, TabbedPage.Appearance, DecodeString("", "óæ18\u00AD"), DecodeString("YkRLWS/,>#-#\u0003\u001D\u000EÒáõó", "Qå¼$S¸"), appearanceLabelGroup);

            // Like the Behavior row with the button, this row goes through box.PackStart directly
            // rather than AddToTabContent, and its left margin of 20 indents it.
            HBox appearanceRow = new HBox { MarginLeft = 20 };
            appearanceCheck1 = CreateCheckBox(TabbedPage.Appearance, DecodeString("1\u0018êîàøÌ", "\u0002]ú\u001CÑôq^öî\u0087¯Ê"), DecodeString("2\r\u000CòâùßÃÝÕñÑ·¡²®¯\u0087\u009B\u0093\u008E", "0\u0004!\u001Cz\r"), 0);
            appearanceRow.PackStart(appearanceCheck1);
            box.PackStart(appearanceRow);
            appearanceLinkLabel = new LinkLabel
            {
                Text = BL.T(DecodeString("\u008F»¸\u008C\u0088\u0089Û¬vnt|RB@VY0d\u0012-,\u0012\u0002\u0019?ãýõÑñ×ÁÒÎ\u008F§»³®", "GêOJóÔ"), 1, false),
                MarginLeft = 5,
                MarginTop = 2
            };
            // Each click evaluates its DecodeString call anew and opens the result through
            // Host.OpenUrl.
            appearanceLinkLabel.NavigateToUrl += (sender, e) =>
            {
                Host.OpenUrl(DecodeString("", "\u0002³øÐ6\u001EF"), true);
            };
            appearanceRow.PackStart(appearanceLinkLabel);
            // The 40-unit margins on both sides indent the entry further than the check-box row
            // above it.
            appearanceTextEntry = new SettingsTextEntry
            {
                WidthRequest = 150,
                MarginLeft = 40,
                MarginRight = 40,
                MarginTop = 2,
                MarginBottom = 2
            };
            // On Linux the vertical margins become 5 and 7, replacing the 2 and 2 set in the
            // initializer. The same platform values are used for the two text entries on the
            // Advanced tab.
            if (DeviceInfo.IsLinux)
            {
                appearanceTextEntry.MarginTop = 5;
                appearanceTextEntry.MarginBottom = 7;
            }
            box.PackStart(appearanceTextEntry);
            // The label is created with no text here, so its content has to be set after
            // construction.
            appearanceLabel = new SettingsLabel { MarginLeft = 40 };
            box.PackStart(appearanceLabel);
            AddHeaderLabel(box, DecodeString("¼ifbz{\rzC]Y#?15\u0001\u000C\u0003Y?ëåþûÕÁÀØ", "ÏÙ¼\u0092P\u0098Ì"), false);

            appearanceCheck2 = CreateCheckBox(TabbedPage.Appearance, DecodeString("gC]V#=980", "O\\\u009EÛ\u007Fôª"), DecodeString("", ""), 0);
            AddToTabContent(box, appearanceCheck2, true);
            appearanceCheck3 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", "ôÍ\u000C\u008EÎ|ny"), DecodeString("ÀåùùõæÙÁÉ®º", "ÙáöÏ¹Yð"), 0);
            AddToTabContent(box, appearanceCheck3, true);
            appearanceCheck4 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", "(òì4n\u007F"), DecodeString("ëÃÖÐËª¤³³\u0096¥\u0099\u0099\u009BuBzSM_UE", ""), 0);
            AddToTabContent(box, appearanceCheck4, true);
            AddHeaderLabel(box, DecodeString("\u000E893\t\nZ+ðìöòìÀÂÐß²æ\u0087³¼\u0080\u008E\u0080¸olIyrPN@", "[3By\u0092E"), false);
            appearanceCheck5 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", ""), DecodeString("", "§!\u001Emé®"), 0);
            AddToTabContent(box, appearanceCheck5, true);
            appearanceCheck6 = CreateCheckBox(TabbedPage.Appearance, DecodeString("Bty{C_uU&\u000F?8*\0\u001E", "_Ã)½Ïë\u001E."), DecodeString("", ""), 0);
            // Indented by 20 so it appears under the row before it.
            appearanceCheck6.MarginLeft = 20;
            AddToTabContent(box, appearanceCheck6, true);
            appearanceCheck7 = CreateCheckBox(TabbedPage.Appearance, DecodeString("Bty{C_uU&\u000F?8*\0\u001E", ""), DecodeString("", "5@Îiv"), 0);
            AddToTabContent(box, appearanceCheck7, true);
            appearanceCheck8 = CreateCheckBox(TabbedPage.Appearance, DecodeString("\u0016\0\r\u0017\u001FóÉáòÛËÄÆÜ²", ""), DecodeString("", "\u00ADB16C®#«+ã"), 0);
            AddToTabContent(box, appearanceCheck8, true);
            appearanceCheck9 = CreateCheckBox(TabbedPage.Appearance, DecodeString("\u00182?\u0001\t\u0001;ïìÉùòÐÎÀ", "è£\u0080C\u001Cw"), DecodeString("", ""), 0);
            AddToTabContent(box, appearanceCheck9, true);
            appearanceCheck10 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", ""), DecodeString("", "`á\u0015),+U\u0006T"), 0);
            AddToTabContent(box, appearanceCheck10, true);
            AddHeaderLabel(box, DecodeString("lFWQ+,|\t\u0012\u0002\u0008\u0010\u000Eæäòýì\u0088âÄÏ«¦¾¤", ""), false);
            appearanceCheck11 = CreateCheckBox(TabbedPage.Appearance, DecodeString("ãÃÎ¨§¡¥", "×º´e5!"), DecodeString("ÚôÖÌÃû×«§\u0080¿\u008D\u008D\u008C\u0082¼afryDF[bX<?", "¾ÄÒ>u\u008Fú-"), 0);
            AddToTabContent(box, appearanceCheck11, true);
            appearanceCheck12 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", "àÕg¾\u0007áHxç"), DecodeString("JgmOtCTN7\u001B$7+\u0003\u001E", "F2~\u0014\u0012³"), 0);
            AddToTabContent(box, appearanceCheck12, true);
            appearanceCheck13 = CreateCheckBox(TabbedPage.Appearance, DecodeString("ÒÔßÛÖ®´", ""), DecodeString("1\u0002\nêÞöôÀÅÆØÚ\u0088¢¼²\u0093", ""), 0);
            AddToTabContent(box, appearanceCheck13, true);
            appearanceCheck14 = CreateCheckBox(TabbedPage.Appearance, DecodeString("àÆÉ\u00AD¤¼ª", ""), DecodeString("", "ßÌX>Tm\u001C\u0008h-H"), 0);
            AddToTabContent(box, appearanceCheck14, true);
            appearanceCheck15 = CreateCheckBox(TabbedPage.Appearance, DecodeString("&\0\u0003\u0017êâà", "Ö'\u00A0Ê\u0098\u0080"), DecodeString("", "SÜÑFºâP\u0087¢\u0004"), 0);
            AddToTabContent(box, appearanceCheck15, true);
            appearanceCheck16 = CreateCheckBox(TabbedPage.Appearance, DecodeString("yM0\"=7\u0013", "Êt\u0019ÝA7\u009Eo"), DecodeString("ò¬ºµ¥ª©\u0085\u009D\u0091Wy\u007Fy[]XA[\"<\u000C>4\u0008\u000F&\u0011ïòéýè", "¶NÓâ·Øk\u000E"), 0);
            AddToTabContent(box, appearanceCheck16, true);

            // All later Appearance controls go to the right column, which gets its own first
            // header with the true flag.
            box = appearanceRightColumn;
            AddHeaderLabel(box, DecodeString("lFWQ+,|\t\u0012\u0002\u0008\u0010\u000Eæäòýì\u0088éÝÈ²¥±®", "\u008E\u000C_.vLîT\u0011"), true);
            appearanceCheck17 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", "Mæ\u0012\u0087«;°ù"), DecodeString("\u00ADnckgpJDTvP4 57.\0\u001E\u001C\r", "\u0002°)\u001D¿µ\tN"), 0);
            AddToTabContent(box, appearanceCheck17, true);
            appearanceCheck18 = CreateCheckBox(TabbedPage.Appearance, DecodeString("®\u0098\u008Bpkol", "F\u0083¨x_fAmó\"àM?o"), DecodeString("", "ö1\u001Clåó\u0083,ç+Òßw"), 0);
            AddToTabContent(box, appearanceCheck18, true);
            appearanceCheck19 = CreateCheckBox(TabbedPage.Appearance, DecodeString("cGFL/+(", ""), DecodeString("JHHYx]1!57(\u0008", ""), 0);
            AddToTabContent(box, appearanceCheck19, true);
            appearanceCheck20 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", "N\u0084Ö/÷õ\n"), DecodeString("¹\u0091dbCtnHN^OQ\u0011%15+\u0007\u0011\u0014\nìúö", "\u0083öG0\u0092ùB!óìÕ"), 0);
            // Indented by 20 under the check box before it.
            appearanceCheck20.MarginLeft = 20;
            AddToTabContent(box, appearanceCheck20, true);
            AddHeaderLabel(box, DecodeString("", ""), false);
            appearanceCheck21 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", "ÊV«{\u0017%\u0089"), DecodeString("", "òEC5Û\u00A0\u0092k¸\u000C"), 0);
            AddToTabContent(box, appearanceCheck21, true);
            appearanceCheck22 = CreateCheckBox(TabbedPage.Appearance, DecodeString("ßâýíïÃÀÞ°¯±´»", ""), DecodeString("2\0\0\u00011íåùÍÁÕÉÐÈ\u008A¤\u0081·¯\u0093\u009D£\u0092mn~o", "Ç\u00931Ôñy"), 0);
            AddToTabContent(box, appearanceCheck22, true);
            appearanceCheck23 = CreateCheckBox(TabbedPage.Appearance, DecodeString("¬rm}_sPN@_!$+", "Qº5¸Åmw"), DecodeString("C}lRBF^\u0001<\"$1\u0017-\u001D\u001EÒëýùñÈ\u0099", "år\t¯Ú"), 0);
            AddToTabContent(box, appearanceCheck23, true);

            // The two labels above the right-column combos join advancedLabelGroup, the group the
            // Advanced tab's combo labels use, rather than appearanceLabelGroup.
            Label appearanceComboLabel1 = CreateSettingLabel(TabbedPage.Appearance, DecodeString("", "ØÃOÍ$Ô}"), DecodeString("\u000677\u0014\u000E\u0001\u001B\u0019çÞù÷êÁÅÀõ£¤µ¤", "\u0088¾G¼âÊ"), advancedLabelGroup);
            appearanceComboLabel1.MarginBottom = 3;
            appearanceComboLabel1.MarginTop = 3;
            // Each label and its combo are added as two separate widgets, unlike the tabs' other
            // combos, which go through AddLabeledComboBox as one labelled row.
            AddToTabContent(box, appearanceComboLabel1, true);
            appearanceCombo6 = CreateComboBox();
            // The 20-unit indent places the combo under its separate label.
            appearanceCombo6.MarginLeft = 20;
            // Items pass 1, 2 and 3 to BL.T and carry no attached values, so the selection is read
            // back by index 0 to 2.
            appearanceCombo6.Items.Add(BL.T(DecodeString("", "7²j=\u0097g¸:\u008F¿Ü8&Â"), 1, false));
            appearanceCombo6.Items.Add(BL.T(DecodeString("pR#%?0p5\u001E\u0016\u001CäúêøþÁØ\u009Cô¥©º¼³\u008D\u008F\u0095¬hh{rtWdPUZ5", "æ?Ò;\u0012\t£±r"), 2, false));
            appearanceCombo6.Items.Add(BL.T(DecodeString("6\u0010áëáò²óØÔÞÚ´¨º¸\u0087\u009AÞº\u009Bhy}tLLTcV*942\u0015&\u000E\u001B\u0018÷", "¥Ìì\u0013\u0098>0¶^"), 3, false));
            AddToTabContent(box, appearanceCombo6, true);

            Label appearanceComboLabel2 = CreateSettingLabel(TabbedPage.Appearance, DecodeString("", ""), DecodeString("ÑõÉÄÅÜÒ¤\u0086¸¶´\u0095¤\u009Aµl~tk", "åì\u0083<-n!-\u0003"), advancedLabelGroup);
            appearanceComboLabel2.MarginBottom = 3;
            appearanceComboLabel2.MarginTop = 3;
            AddToTabContent(box, appearanceComboLabel2, true);
            appearanceCombo7 = CreateComboBox();
            appearanceCombo7.MarginLeft = 20;
            // This combo has two items, so its valid selection indices are 0 and 1.
            appearanceCombo7.Items.Add(BL.T(DecodeString("", "*ð&bjH|Þ\n"), 1, false));
            appearanceCombo7.Items.Add(BL.T(DecodeString("t^_)#4t1\u001A\n\u0010\u0018öîüúÅÔ\u0080öÐª©º±±\u0081¡\u009D\u0095hyXvQIYQH", "\u000CæxÄØ\u000E=\u0018"), 2, false));
            AddToTabContent(box, appearanceCombo7, true);
            AddHeaderLabel(box, DecodeString("&\0\u0011\u001B\u0011â¢ÃèÄÎÊÄØª¨·ªÎ·\u009C\u009C\u0092pb|~", "µk+\u0016^"), false);

            appearanceCheck24 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", "Ës\u0016wª\u009BC´ Åû\u0094ÈÙ"), DecodeString("ÚôÂÄÚÒØ\u0090¢¦µ\u0085", "¶\u0083N\u000BFM3¦.<7:4û"), 0);
            AddToTabContent(box, appearanceCheck24, true);
            appearanceCheck25 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", ",9\u0014T¥\u0019#×Ð"), DecodeString("", ""), 0);
            AddToTabContent(box, appearanceCheck25, true);
            appearanceCheck26 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", ""), DecodeString("", ""), 0);
            AddToTabContent(box, appearanceCheck26, true);
            appearanceCheck27 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", "71\u0092ÆÀuÞ\u0091a"), DecodeString("", ""), 0);
            AddToTabContent(box, appearanceCheck27, true);
            appearanceCheck28 = CreateCheckBox(TabbedPage.Appearance, DecodeString("ÚãññÒÄÚÜ", "áS¢²5\"úµRåÌ\u0005\u0012Ñ\u0087"), DecodeString("", "ºøà'ÔÊ"), 0);
            AddToTabContent(box, appearanceCheck28, true);
            appearanceCheck29 = CreateCheckBox(TabbedPage.Appearance, DecodeString("", "Kµmwé"), DecodeString("", "Eêp°ýr\u000C\u0084Ù\u0091ìo"), 0);
            AddToTabContent(box, appearanceCheck29, true);
            AddHeaderLabel(box, DecodeString("ý©¦¢º»Íº\u0083\u009Dfb|pr@OB\u0016|*$$9\r\u0008\u0002\u0013", "Äu\u0092ìò°0Ùi>&"), false);
            appearanceCheck30 = CreateCheckBox(TabbedPage.Appearance, DecodeString("ÙÍÁßÔÒ¥¹¶", ""), DecodeString("", ""), 0);
            AddToTabContent(box, appearanceCheck30, true);
            appearanceCheck31 = CreateCheckBox(TabbedPage.Appearance, DecodeString("½jddyMHBS", "-°·iV\u001D¤&v\u0004"), DecodeString("ÑéüâøóÂÆÑ¯²º\u0093³\u0091\u0087\u0090\u008Ctn`r", "\rãd,\u0088>¶b\u0081"), 0);
            AddToTabContent(box, appearanceCheck31, true);
            appearanceCheck32 = CreateCheckBox(TabbedPage.Appearance, DecodeString("F`zjCGNDY", ""), DecodeString("", "ÀY1âÙRÁu"), 0);
            AddToTabContent(box, appearanceCheck32, true);

            VBox advancedBox = new VBox { Spacing = 0 };
            advancedBox.Margin = 15;
            TabbedPanelTab advancedTab = mainTabs.AddTab(BL.T(DecodeString("ÉýúÎÆ×\u0099î·©µ¿\u0093\u008D\u0081\u0095\u0098v\"@cR\\J[", "îÍwY\u008DtØVðû"), 0, false), advancedBox);
            box = advancedBox;
            // The Advanced tab's first header, so it gets true like the first header of every
            // other tab box.
            AddHeaderLabel(box, DecodeString("*\u001C\u001Dïåö¶ÏÔÈÒÞ°¬¾´»\u0096Â¦\u008Afhdrm", ""), true);

            advancedCombo1 = CreateComboBox();
            // The first two items are built from DecodeString calls with empty arguments, and all
            // three pass 0 to BL.T.
            advancedCombo1.Items.Add(BL.T(DecodeString("", ""), 0, false));
            advancedCombo1.Items.Add(BL.T(DecodeString("", ""), 0, false));
            advancedCombo1.Items.Add(BL.T(DecodeString("àÂÓÕ¯\u00A0à\u0085®\u0086\u008C\u0094\u008Aeimpo\rdTNZ4", "Å\u00A0\u000F/Ý¬Öà7É"), 0, false));
            AddLabeledComboBox(box, advancedCombo1, TabbedPage.Advanced, DecodeString("q[VX4\"=", "HîÈ$y\u0083ÜSk\u0019\u0019Gâáí"), DecodeString("", "++cçÔ|L"), advancedLabelGroup);

            advancedCombo2 = CreateComboBox();
            // The items are the enum names as text, in this fixed order, so index 0 to 2 is Local,
            // Cloud and Server, and index 3 exists only when Enterprise is added below. Reading
            // the setting back means parsing the name or using this index order, not the enum's
            // numeric values.
            advancedCombo2.Items.Add(DataStore.Kind.Local.ToString());
            advancedCombo2.Items.Add(DataStore.Kind.Cloud.ToString());
            advancedCombo2.Items.Add(DataStore.Kind.Server.ToString());
            // When ProductId equals NoneId, the catalog lookup is skipped and Enterprise is never
            // offered.
            if (Preferences.ProductId != ProductCatalog.Product.NoneId)
            {
                // LINQ Single throws InvalidOperationException if no catalog product, or more than
                // one, has this Id. Construction then stops at this point, leaving the remaining
                // tabs unbuilt and isConstructed unset.
                if (Preferences.Catalog.Products.Single(product => product.Id == Preferences.ProductId).IncludesEnterprise)
                {
                    advancedCombo2.Items.Add(DataStore.Kind.Enterprise.ToString());
                }
            }
            AddLabeledComboBox(box, advancedCombo2, TabbedPage.Advanced, DecodeString("ðÜ×Ûµ\u00AD¼", "±\u001E\nË`iÕ9¥"), DecodeString("", ""), advancedLabelGroup);
            // The header, advancedCheck1 and its note exist only on Linux. Elsewhere this method
            // leaves advancedCheck1 unassigned.
            if (DeviceInfo.IsLinux)
            {
                AddHeaderLabel(box, DecodeString("", ""), false);
                advancedCheck1 = CreateCheckBox(TabbedPage.Advanced, DecodeString("", "j-Îç"), DecodeString("", ""), 0);
                AddToTabContent(box, advancedCheck1, true);
                AddNoteLabel(box, DecodeString("ZLM_U&f\u001F$8\u0002\u000E\0\u001Cîäëæ²àÅßËÚ´»±\u009E\u008C\u008C\u0082\u0090\u0087CudwC@^RZ", "T\u001B\n¤V\n"));
            }
            AddHeaderLabel(box, DecodeString(":ìíÿõÆ\u0086ÿÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086ÒHdqxLNTTH*%?", ""), false);

            languageCombo = CreateComboBox();
            // The items follow the order of BL.AvailableLanguages, so a selected index maps back
            // to the language at the same position in that sequence.
            foreach (string language in BL.AvailableLanguages)
            {
                // The default language shows a BL.T caption built from a DecodeString result
                // joined with the language name. Every other language shows its CultureInfo
                // English name. Example: with languages "en" and "de" and default "en", item 0 is
                // the BL.T result and item 1 is "German". new CultureInfo throws
                // CultureNotFoundException for a name it does not recognise.
                languageCombo.Items.Add(language == BL.DefaultLanguage ? BL.T(DecodeString("ZLM_U&f\u001F$8\u0002\u000E\0\u001Cîäëæ²", "nNnòñ\u009C\u000BÕú?") + BL.DefaultLanguage, 0, false) : new CultureInfo(language).EnglishName);
            }
            AddLabeledComboBox(box, languageCombo, TabbedPage.Advanced, DecodeString("¦\u009E\u009Bakgo}WC^V", ",}·\u0089SØ"), DecodeString("äÚÏ§»¶¶½\u0080\u00A0\u0092\u0094e|qp{", "4f\r\u0006\u009D/\\ë"), advancedLabelGroup);

            spellCheckLanguageCombo = CreateComboBox();
            // The item order follows SpellChecker.Languages, but each entry is still compared with
            // the interface's BL.DefaultLanguage to decide which one gets the special caption.
            foreach (string language in Ixlerio.SpellChecker.Languages)
            {
                spellCheckLanguageCombo.Items.Add(language == BL.DefaultLanguage ? BL.T(DecodeString("1\u0015âæþÿ±ößÑÝ§»µ¹½\u0080\u009FÝ", "") + BL.DefaultLanguage, 0, false) : new CultureInfo(language).EnglishName);
            }
            AddLabeledComboBox(box, spellCheckLanguageCombo, TabbedPage.Advanced, DecodeString("iCP[-!57)\r\u0004\u001C", ""), DecodeString("", "÷x@<\u0087ê'n"), advancedLabelGroup);
            if (DeviceInfo.IsLinux)
            {
                // On Linux the combo is filled but disabled, and a note is added below it.
                spellCheckLanguageCombo.Sensitive = false;
                AddNoteLabel(box, DecodeString("\u0094¾¿\u0089\u0083\u0094ÔR{uq{WI]Y$;a\u001B<\u00078\u0002\u001CìëíýùÀÁôÀÏª¬½µ\u0087\u008D", "\u0081ázò[\"\u008F"));
            }
            AddHeaderLabel(box, DecodeString("qU\"&>?q6\u001F\u0011\u001DçûõùýÀß\u009Déµ§½·º\u0081", ""), false);
            AddNoteLabel(box, DecodeString("ÉýúÎÆ×\u0099î·©µ¿\u0093\u008D\u0081\u0095\u0098v\"Qh@AApR(/7+,\u0008\r\u0014\u0008êåÿ", "á\u001CÄÊ\u0012&"));

            // The path row holds a read-only entry and a button. Nothing in this method attaches a
            // handler to the button, and the user cannot type into the entry.
            HBox advancedRow1 = new HBox { MarginLeft = 20 };
            advancedTextEntry1 = new SettingsTextEntry();
            advancedTextEntry1.WidthRequest = 400;
            if (DeviceInfo.IsLinux)
            {
                advancedTextEntry1.MarginTop = 5;
                advancedTextEntry1.MarginBottom = 7;
            }
            advancedTextEntry1.ReadOnly = true;
            advancedRow1.PackStart(advancedTextEntry1);
            advancedButton1 = new THButton(BL.T(DecodeString("ÏûøÌÈÉ\u009Bì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$B}sCN@}-%42,", ""), 0, false));
            advancedRow1.PackStart(advancedButton1);
            // The row is packed into advancedBox directly. At this point that is the same
            // container as box, so the order matches the helper-added rows above.
            advancedBox.PackStart(advancedRow1);

            HBox advancedRow2 = new HBox { MarginLeft = 20 };
            advancedCheck2 = CreateCheckBox(TabbedPage.Advanced, DecodeString("Vx|h@OJ", "t h\u0008\u009C¢Ü"), DecodeString("", "²\u0014\u008DÊÖöÛ"), 0);
            advancedRow2.PackStart(advancedCheck2);
            advancedBox.PackStart(advancedRow2);
            // The extra 5-unit bottom margin applies only on macOS. Every other platform gets 0.
            advancedRow2.MarginBottom = DeviceInfo.IsMac ? 5 : 0;

            HBox advancedRow3 = new HBox { MarginLeft = 20 };
            advancedTextEntry2 = new SettingsTextEntry();
            advancedTextEntry2.WidthRequest = 400;
            if (DeviceInfo.IsLinux)
            {
                advancedTextEntry2.MarginTop = 5;
                advancedTextEntry2.MarginBottom = 7;
            }
            // Like advancedTextEntry1, this entry is read-only, so its text can only be set from
            // code.
            advancedTextEntry2.ReadOnly = true;
            advancedRow3.PackStart(advancedTextEntry2);
            advancedButton2 = new THButton(BL.T(DecodeString("", ""), 0, false));
            advancedRow3.PackStart(advancedButton2);
            advancedBox.PackStart(advancedRow3);
            AddHeaderLabel(box, DecodeString("", ""), false);

            HBox advancedRow4 = new HBox { MarginLeft = 20 };
            advancedCheck3 = CreateCheckBox(TabbedPage.Advanced, DecodeString("KPFHNm 8'3\u000F\u000F\u001C", ""), DecodeString("ÅäûõÞÜÂ¸\u009Bª¤«\u0081\u0099", "\u0006yÒ>þJòp²âû\u009Bãé"), 0);
            advancedRow4.PackStart(advancedCheck3);
            advancedBox.PackStart(advancedRow4);
            advancedRow4.MarginBottom = DeviceInfo.IsMac ? 5 : 0;

            // Indented by 40 to sit under the check box in the row above. It holds two label and
            // entry pairs, with entry widths of 300 and 45.
            HBox advancedRow5 = new HBox { MarginLeft = 40 };
            advancedLabel1 = new SettingsLabel(BL.T(DecodeString("(\u001A\u001Bíçè¸ÍÖÎÔÜ²¢\u00A0¶¹\u0090Ä¡\u008Ao\u007FwTxGXTKL", "Ã¤\u0002\u0002j"), 0, false));
            advancedRow5.PackStart(advancedLabel1);
            advancedTextEntry3 = new SettingsTextEntry { WidthRequest = 300 };
            advancedRow5.PackStart(advancedTextEntry3);
            advancedLabel2 = new SettingsLabel(BL.T(DecodeString("", "\u008AúÀxmg"), 0, false));
            advancedRow5.PackStart(advancedLabel2);
            advancedTextEntry4 = new SettingsTextEntry { WidthRequest = 45 };
            advancedRow5.PackStart(advancedTextEntry4);
            advancedBox.PackStart(advancedRow5);

            HBox advancedRow6 = new HBox { MarginLeft = 20 };
            advancedCheck4 = CreateCheckBox(TabbedPage.Advanced, DecodeString("", "·½E\u001EEN³¯?t"), DecodeString("øÝÙÅ½\u0099·¨\u0095\u008E\u009C\u0090\u008FE~fqEIZ\\_\">871", "FØÝ«*/°xÀÂ_G"), 0);
            advancedRow6.PackStart(advancedCheck4);
            advancedBox.PackStart(advancedRow6);
            advancedRow6.MarginBottom = DeviceInfo.IsMac ? 5 : 0;

            // Indented by 40 under advancedCheck4. The password entry comes last in the row, after
            // the second label.
            HBox advancedRow7 = new HBox { MarginLeft = 40 };
            advancedLabel3 = new SettingsLabel(BL.T(DecodeString("üÖ¤¡»¼Ì¹\u0082\u0092\u0098c\u007FquALC\u0019n7#+#4\u001B\n\u0004\u0013åæ÷", "Tv0½ªb,þºNÖr»\u0097³7T"), 0, false));
            advancedRow7.PackStart(advancedLabel3);
            advancedTextEntry5 = new SettingsTextEntry { WidthRequest = 180 };
            advancedRow7.PackStart(advancedTextEntry5);
            advancedLabel4 = new SettingsLabel(BL.T(DecodeString("GcptpA\u0003dI'/5%;\u000B\u000F\u0016\t¯ØýùåÝûÓÊ³°¡§¸", ""), 0, false));
            advancedRow7.PackStart(advancedLabel4);
            advancedPasswordEntry = new SettingsPasswordEntry { WidthRequest = 180 };
            advancedRow7.PackStart(advancedPasswordEntry);
            advancedBox.PackStart(advancedRow7);

            // The panel receives the window itself and is added as the tab content directly,
            // without a margin box.
            extensionsPanel = new ExtensionsPanel(this);
            TabbedPanelTab extensionsTab = mainTabs.AddTab(BL.T(DecodeString("XJK]WXh\u001D&>\u0004\u000C\u0002\u0012\u0010æéà´êÍÖÔÒ¥¹¶", "Õ\u0017¹u°\u0082¶¼ø"), 0, false), extensionsPanel);
            // Refresh runs every time the tab is selected, not only once, so the list is rebuilt
            // on each visit. Selecting this tab at the end of the method also goes through this
            // handler.
            extensionsTab.Selected += (sender, e) =>
            {
                extensionsPanel.Refresh();
            };

            VBox experimentalBox = new VBox { Spacing = 0 };
            experimentalBox.Margin = 15;
            TabbedPanelTab experimentalTab = mainTabs.AddTab(BL.T(DecodeString("=éæâúû\u008DúÃÝÙ£¿±µ\u0081\u008C\u0083Ù»~}qiKDUYJ$ ", ""), 0, false), experimentalBox);
            box = experimentalBox;
            // The Experimental tab interleaves header, note and check-box rows in this exact
            // order, so each note appears under the row it follows.
            AddHeaderLabel(box, DecodeString("", "æÀ$\u000Cjâ"), true);
            AddNoteLabel(box, DecodeString("", "iÖU\u007F\u00AD"));
            AddHeaderLabel(box, DecodeString("*\u001C\u001Dïåö¶ÏÔÈÒÞ°¬¾´»\u0096Â§\u0088m|r{{VD\\U5!!1", "dñÇP\r±J"), false);
            AddNoteLabel(box, DecodeString("ý©¦¢º»Íº\u0083\u009Dfb|pr@OB\u0016k4\"!9\u000E\u000C\u0003\u001F\u0011êøúôÆí×ÆÑ¥¢¼¼\u0084", "³Ö\u0096\u0098<#"));
            experimentalCheck1 = CreateCheckBox(TabbedPage.Experimental, DecodeString("yFT7+<2-\r\u0003\u001C\u000Eèæè", "\u009Eów#M6ÍÔ\u000C\u001Bè`^×"), DecodeString("", "£ó¤´\u0012½\u008E>"), 0);
            AddToTabContent(box, experimentalCheck1, true);
            AddNoteLabel(box, DecodeString("", "~{\u0094Äi\u008Eë*"));
            experimentalCheck2 = CreateCheckBox(TabbedPage.Experimental, DecodeString("JWCFX--<>2\u000B\u001F\u001B\u0017ç", "\rz\u00A0õ=E\u009F"), DecodeString("", ""), 0);
            AddToTabContent(box, experimentalCheck2, true);
            AddNoteLabel(box, DecodeString("0\u0012ãåÿð°õÞÖÜ¤ºª¸¾\u0081\u0098Ü½h{ntqA\u007F]}/\u000B'&(&\u0012\u0001\u0014\u001Eïãñÿ", "s\u00A0\u001DC3\u001D)¼q"));

            // General is selected first as the fallback. The chain below replaces it only for the
            // five other named pages, so General and any unmatched value keep the General tab.
            mainTabs.SelectedTab = generalTab;
            if (page == TabbedPage.Behavior)
            {
                mainTabs.SelectedTab = behaviorTab;
            }
            else if (page == TabbedPage.Appearance)
            {
                mainTabs.SelectedTab = appearanceTab;
            }
            else if (page == TabbedPage.Advanced)
            {
                mainTabs.SelectedTab = advancedTab;
            }
            else if (page == TabbedPage.Extensions)
            {
                mainTabs.SelectedTab = extensionsTab;
            }
            else if (page == TabbedPage.Experimental)
            {
                mainTabs.SelectedTab = experimentalTab;
            }

            // Set only after every tab and field exists, so code that checks it can tell a fully
            // built window from one still under construction.
            isConstructed = true;
            // When a tab background is set, one redraw is scheduled 50 milliseconds later. The
            // callback returns false, which tells TimeoutInvoke not to repeat it, so it runs once.
            if (tabBackground != null)
            {
                Application.TimeoutInvoke(50, () =>
                {
                    mainTabs.QueueDraw();
                    return false;
                });
            }
        }
    }
}
