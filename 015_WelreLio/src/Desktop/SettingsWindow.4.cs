/*
 * Builds every widget of the settings window in one pass and stores each control in a field so
 * that other members of this partial class can read and write it. The window is given a TabPanel
 * with six pages, created in this order: appearance, behavior, view, language, shortcuts and
 * advanced. Each page is a VBox filled through the helper methods AddHeading, AddCombo,
 * AddSliderRow, CreateCheckBox, AddWidget and AddNote, and the local variable box is repointed as
 * the layout moves between pages and columns. Some rows exist only on one platform, and some combo
 * items depend on system or catalog state. At the end a starting tab is selected, contentBuilt is
 * set, and a redraw is scheduled when a background image is present.
 */
using System.Globalization;
using System.Linq;
using WelreLio.Common;
using WelreLio.Model;
using Xwt;

namespace WelreLio.Desktop;

public partial class SettingsWindow : TheWindow, ITabbedWindow
{
    /// <summary>
    /// Takes the tab to show first and an optional focus target. Everything below runs on each
    /// call, so every control field is replaced with a fresh instance. Any handlers or values set
    /// on the previous instances do not carry over, and the controls have to be filled from
    /// preferences again after this returns.
    /// </summary>
    void BuildLayout(SettingsTab selectedTab = SettingsTab.Appearance, string focus = null)
    {
        Title = Localizer.GetText(Decode("", "pÆR$n}Ò½×\u0087©Dà,"), 0, false);
        // The window is a fixed 600 by 650. The column widths further down (336 + 233.33 on the
        // appearance page, 280 + 280 elsewhere) are sized to fit inside this width once the
        // 15-pixel page margins are taken off.
        Width = 600.0;
        Height = 650.0;
        Padding = 0;
        tabPanel = new TabPanel();
        // The tab panel draws its own background through DrawTabBackground. The delayed QueueDraw
        // at the end of this method exists so that this drawer runs again once a background image
        // is set.
        tabPanel.BackgroundDrawer = DrawTabBackground;
        Content = tabPanel;
        // ApplyWindowStyle runs after Content is assigned, so the tab panel is already part of the
        // window when the style is applied.
        ApplyWindowStyle();
        // PrepareFocus is only called when a focus target was passed, and it runs before
        // initialFocus is updated. During that call the field still holds the value from any
        // earlier call.
        if (focus != null)
        {
            PrepareFocus();
        }

        // Stored even when focus is null, so a call without a target clears any focus request left
        // from an earlier build.
        initialFocus = focus;
        VBox appearanceBox = new VBox { Spacing = 0 };
        appearanceBox.Margin = 15;
        TabPage appearanceTab = tabPanel.AddTab(Localizer.GetText(Decode("\u001A\u000C\r\u001F\u0015æ¦ßäøÂÎÀÜ®¤«¦ò¯\u0085\u009E\u0093AijSyFF", "\u008A'\r\u009FÇmÏ»·"), 0, false), appearanceBox);
        // box is the target of the helper calls that follow. It is reassigned at every page and
        // column switch, so each helper call packs into whatever box points at when that call
        // runs.
        VBox box = appearanceBox;
        AddHeading(box, Decode("Uq~JBS\u0015\u0012;51;\u0017\t\u001D\u0019äû¡ÁôÊÏÝÎ", "[ß\u008BJ"), true);
        HBox columns = new HBox { Spacing = 0 };
        box.PackStart(columns);
        // Two columns of unequal width share the first appearance row. Both are packed with expand
        // set to true, so any spare width is shared between them.
        VBox leftColumn = new VBox { Spacing = 0, WidthRequest = 336 };
        VBox rightColumn = new VBox { Spacing = 0, WidthRequest = 233.33333333333334 };
        columns.PackStart(leftColumn, true);
        columns.PackStart(rightColumn, true);
        themeCombo = CreateComboBox();
        // The system-theme entry is added only when the platform supports it. This shifts the
        // index of every later theme item by one: with support, the item added next is index 1,
        // and without it that same item is index 0. Code that maps SelectedIndex to a theme has to
        // allow for both layouts.
        if (App.SystemInfo.SupportsSystemTheme())
        {
            themeCombo.Items.Add(Localizer.GetText(Decode("ZLM_U&f\u001F$8\u0002\u000E\0\u001Cîäëæ²âßÅ×", "$E;yR\u0084ÄUb"), 0, false));
        }
        themeCombo.Items.Add(Localizer.GetText(Decode("^HICYZj\u001B <\u0006\u0002\u001C\u0010\u0012àïâ¶ÓÏÊÜÏ", "\\\\\u009CÄJ\u0088W¸f7"), 0, false));
        themeCombo.Items.Add(Localizer.GetText(Decode("", ""), 0, false));
        AddCombo(leftColumn, themeCombo, SettingsTab.Appearance, Decode("?\u0002\u001D\rÏãàþÐÏÑÔÛ", ""), Decode("\u00A0\u0093fgt", "ÓÛ\u0098¬«Òú\u0083\u009Bê}k8\n"), LabelWidthAppearance, 20);
        // The last argument of CreateCheckBox is 0 for every check box on every page.
        trayIconCheck = CreateCheckBox(SettingsTab.Appearance, Decode("\u001F\"=-/\u0003\0\u001Eðïñôû", "½¢;®§JqE\u009E\u0004"), Decode("ËàûíÅÈÆî©©ªº«·\u0083\u0085\u0094e", "Áà-¸üdBÔ\u0015"), 0);
        trayIconCheck.MarginBottom = 5;
        // The flag passed to AddWidget is Platform.IsWindows here, while nearly every other row
        // passes true. The tray-icon row is therefore handled differently on non-Windows
        // platforms.
        AddWidget(rightColumn, trayIconCheck, Platform.IsWindows);
        // The launch-at-startup check is tagged SettingsTab.Behavior but is packed into the right
        // column of the appearance page. Anything that uses the tab argument to find a control's
        // page will point to Behavior for this control.
        launchAtStartupCheck = CreateCheckBox(SettingsTab.Behavior, Decode("¡\u0081\u0094ay", "\u007Fl²PO"), Decode("ÛóÅÍíÄÜ\u00AD¥\u009C¸\u008D\u0082§\u009B¨ei", ""), 0);
        AddWidget(rightColumn, launchAtStartupCheck, true);
        AddHeading(box, Decode("¡\u0085\u0092\u0096mn>Gl@JVH$&,3.J;\u001E\u001Cø", "ôÍâ@\u0007Êd.àE\u0012"), false);
        densityCombo = CreateComboBox();
        densityCombo.Items.Add(Localizer.GetText(Decode("µ\u0091akar2sXT^Z4(:8\u0007\u001A^9\u0011÷áòö", "±(ä3\tJ\u0096*°®"), 0, false));
        densityCombo.Items.Add(Localizer.GetText(Decode("4\u001E\u001Féãô´ñÚÊÐØ¶®¼º\u0085\u0094Àº\u0089pg{wE", ""), 0, false));
        densityCombo.Items.Add(Localizer.GetText(Decode("GcptpA\u0003dI'/5%;\u000B\u000F\u0016\t¯ÅæøùéÊÂ", "_\"ó\u008D¾;o"), 0, false));
        densityCombo.Items.Add(Localizer.GetText(Decode("ú¬\u00AD¿µ\u0086Æ¿\u0084\u0098cia\u007FOKJE\u0013\n$ 4\u0001\u000B>\u0019\tðÅÿý", "\u00ADù ötjËh\u0080\u0001Ír"), 0, false));
        AddCombo(box, densityCombo, SettingsTab.Appearance, Decode("xCSE", "Å§=}\u008F¿7ø%§"), Decode("·\u009Fdhe{jiMJU4<", ""), LabelWidthAppearance, 20);
        // Without a StepIncrement the zoom slider uses whatever default step SettingsSlider has
        // over its 0 to 10 range.
        zoomSlider = new SettingsSlider { MinimumValue = 0, MaximumValue = 10, MarginTop = 8 };
        AddSliderRow(box, zoomSlider, SettingsTab.Appearance, Decode("", "É´\u0090Ô¬\u0018"), Decode("", ""));
        // Range 0 to 20000 with a step of 500 gives 41 positions: 0, 500, 1000 and so on up to
        // 20000.
        animationSlider = new SettingsSlider { MinimumValue = 0, MaximumValue = 20000, StepIncrement = 500, MarginTop = 8 };
        // The handler is attached before animationLabel exists. It runs only when the value
        // changes, and no value is set on the slider in between, so the label is assigned before
        // the handler can first run.
        animationSlider.ValueChanged += delegate
            {
                UpdateAnimationLabel();
            };
        animationLabel = new SettingsLabel { WidthRequest = 140 };
        // Called directly once so the label has text before the user moves the slider. Without
        // this call it would stay empty until the first ValueChanged event.
        UpdateAnimationLabel();
        // Passing the label as the extra argument makes AddSliderRow place it beside the slider.
        // The zoom and contrast rows pass no label.
        AddSliderRow(box, animationSlider, SettingsTab.Appearance, Decode("\u0017\"0$", ""), Decode("&\u0019\u0011âèæßÇÅÑÎ", ""), animationLabel);
        AddHeading(box, Decode("rT%'=>N7\u001C\u0010\u001AæøôöüÃÞ\u009Aïª¦¥°¶\u0091\u009F", "\u0012¤f\u0019-ï£Pì"), false);
        // Range 0 to 100 with a step of 1 gives 101 positions. Each one is a whole number, so the
        // value from FormatNumber never needs rounding to a step.
        scrollSpeedSlider = new SettingsSlider { MinimumValue = 0, MaximumValue = 100, StepIncrement = 1, MarginTop = 8 };
        scrollSpeedSlider.ValueChanged += delegate
            {
                UpdateScrollSpeedLabel();
            };
        scrollSpeedLabel = new SettingsLabel { WidthRequest = 140 };
        // Unlike the animation label, the first text here is built inline from
        // App.Preferences.ScrollSpeed rather than from the slider value. The slider has not been
        // set yet, so the preference is the only source for the starting value. Afterwards,
        // UpdateScrollSpeedLabel keeps the label current through ValueChanged.
        scrollSpeedLabel.Text =
            Localizer.GetText(Decode("GcptpA\u0003dI'/5%;\u000B\u000F\u0016\t¯ÜçùèÃÃÆú¯«»¸²´\u0083\u0095\u008Ch", "J³¸L¨\u0086¶óO"), 0, false) +
            Decode("±²", "SXez2âÏÁ") + $"{FormatNumber(App.Preferences.ScrollSpeed)}" + Decode("\u0086", "\u0016ñø¢\u0005#ãË");
        AddSliderRow(box, scrollSpeedSlider, SettingsTab.Appearance, Decode("", "rx\u0099]*"), Decode("\u00014\u000C\u001F\u0016\u0010\u000BÅâøîÏÇçÞÚ±¤", "á\u00151-àV\u0080+Ð"), scrollSpeedLabel);
        contrastSlider = new SettingsSlider { MinimumValue = 0, MaximumValue = 10, MarginTop = 8 };
        // AddSliderRow returns the row it created, so the extra bottom margin applies to the whole
        // contrast row and not just to the slider.
        AddSliderRow(box, contrastSlider, SettingsTab.Appearance, Decode("Qd|oF@[E", ""), Decode("2\u0005\u001B\u000EåáäÄîÄÏÚÔ¦", "+øÕlë×\u001A¦\n")).MarginBottom = 6;
        backgroundCombo = CreateComboBox();
        // The background items pass 1, 2 and 3 as the second argument of Localizer.GetText, while
        // most other calls in this method pass 0. The icon-size, date-format, time-format,
        // click-mode, paste-mode and link-label calls follow the same 1-2-3 pattern.
        backgroundCombo.Items.Add(Localizer.GetText(Decode("O{xLHI\u001Bl1/7=-\u0003\u0003\u0017\u001Eñ§ÄöùõÞÖÉ¤¦»·©\u008D\u0084\u009C", "K\u000E?r3sq"), 1, false));
        backgroundCombo.Items.Add(Localizer.GetText(Decode("AervNO\u0001fO!-7+\u0005\t\r\u0010\u000F\u00ADÞðÿÏÔÈÇÞ¬½±£·\u008A\u0082", "¦\u009D1\u008FíÎ7¡¡ûÂ"), 2, false));
        backgroundCombo.Items.Add(Localizer.GetText(Decode("\t=:\u000E\u0006\u0017Y.÷éõÿÓÍÁÕØ·å\u0086¸\u0087·\u009C\u0090\u008FaefxTNA[", "ùÈÐ¹"), 3, false));
        // Like the other combos here, this one is filled with plain strings and has no values
        // attached. The selected entry can only be identified by its index (0 to 2) or by its
        // text.
        AddCombo(box, backgroundCombo, SettingsTab.Appearance, Decode("", ""), Decode("", ""), LabelWidthAppearance, 20);
        iconSizeCombo = CreateComboBox();
        iconSizeCombo.Items.Add(Localizer.GetText(Decode("\u001E\u0008\t\u0003\u0019\u001AªÛàüÆÂÜÐÒ\u00A0¯¢ö\u008B\u0087\u008A½\u0098ldAjzUHZO#=980", "áñL:i¡\u0092Ï\u000C\t"), 1, false));
        iconSizeCombo.Items.Add(Localizer.GetText(Decode("½hicyz\n{@\\&\"<02\0\u000F\u0002V+çêÝøÍÇàÅÛ¶©½®\u0080\u009C\u0086\u0099\u0093", "GÆU\u0096"), 2, false));
        iconSizeCombo.Items.Add(Localizer.GetText(Decode("\u008C¦·±\u008B\u008CÜ©smisoAEQ\\3i\u001A4;*\t\u001E\u0016/ôèçþÌÝÑÃ×ª¢", "\u0008þ\u000B¶"), 3, false));
        AddCombo(box, iconSizeCombo, SettingsTab.Appearance, Decode("\u0016!?\"9\r\u0018\0", "¢23:Ú%\u0007Ú.«"), Decode("", "/\u00106¸Øw"), LabelWidthAppearance, 20);
        // A second two-column area, with two 280-wide columns and a top gap of 5, placed below the
        // combos. Four checks go on the left and four on the right.
        HBox optionColumns = new HBox { Spacing = 0, MarginTop = 5 };
        box.PackStart(optionColumns);
        VBox optionsLeft = new VBox { Spacing = 0, WidthRequest = 280 };
        VBox optionsRight = new VBox { Spacing = 0, WidthRequest = 280 };
        optionColumns.PackStart(optionsLeft, true);
        optionColumns.PackStart(optionsRight, true);
        showToolbarCheck = CreateCheckBox(SettingsTab.Appearance, Decode("", "=E\u009E+R¸"), Decode("", ""), 0);
        AddWidget(optionsLeft, showToolbarCheck, true);
        showStatusBarCheck = CreateCheckBox(SettingsTab.Appearance, Decode("", ""), Decode("'\u001F\u0003\u001BöÅýþÈËÎÂÒ¶¸", "g]>f"), 0);
        AddWidget(optionsLeft, showStatusBarCheck, true);
        showTooltipsCheck = CreateCheckBox(SettingsTab.Appearance, Decode("z]S6-9,,", "²·§\u001CkT²\u001AoK"), Decode("", "Çb¸ú\tö>.øGèw"), 0);
        AddWidget(optionsLeft, showTooltipsCheck, true);
        smoothScrollingCheck = CreateCheckBox(SettingsTab.Appearance, Decode("Ùüô×ÎØÃÍ", "2\u0011ãfÈ¬à"), Decode("", ""), 0);
        AddWidget(optionsLeft, smoothScrollingCheck, true);
        animationsCheck = CreateCheckBox(SettingsTab.Appearance, Decode("", "z,ßÐ¶Í\u0016"), Decode("\u0083¿±\u0092\u00A0\u0092\u0098geVxldOGS7-\u001B>2\u0011\u000C\u001A\r", ""), 0);
        AddWidget(optionsRight, animationsCheck, true);
        highContrastCheck = CreateCheckBox(SettingsTab.Appearance, Decode("ÜçùèÃÃÆÊ", "\\yÍä\u000FòPùkD"), Decode("·\u0094m~t`kuHZH+=9!;", "úS`F×"), 0);
        AddWidget(optionsRight, highContrastCheck, true);
        compactModeCheck = CreateCheckBox(SettingsTab.Appearance, Decode("", ""), Decode("", "Gbn31\u0003\u0018V"), 0);
        AddWidget(optionsRight, compactModeCheck, true);
        nativeTitleBarCheck = CreateCheckBox(SettingsTab.Appearance, Decode("÷ÂÞÍØ®¹§", "?Gªr9\u008C\u0085t"), Decode("", "ù\u0081Â;\u00A0ºSâaÔç\u0097$>"), 0);
        // The native title bar check is the second control on this page that passes
        // Platform.IsWindows to AddWidget instead of true.
        AddWidget(optionsRight, nativeTitleBarCheck, Platform.IsWindows);
        AddHeading(box, Decode("", "ÈÛaG\u0098¢"), false);
        showHiddenCheck = CreateCheckBox(SettingsTab.Appearance, Decode("Û÷ËÇÀ", "\u0003$wøl¼\u000Föoì¬Ï¿ë"), Decode("", "ºÝ)êçÕôç\u0093"), 0);
        AddWidget(box, showHiddenCheck, true);
        AddHeading(box, Decode("3\u0017äàüý\u008FøÝÓÛ¡¹··\u0083\u0082\u009DÛ¨mfwuIIK", ""), false);
        confirmExitCheck = CreateCheckBox(SettingsTab.Appearance, Decode("o+$5;7\u000B\t", ""), Decode("ùÓ±¬\u00AD¨±\u0081\u009F\u0080ªnba|J]\u007FY{3)=.", "ØcÊ±3d\u0090<yË"), 0);
        AddWidget(box, confirmExitCheck, true);
        restoreWindowCheck = CreateCheckBox(SettingsTab.Appearance, Decode("fP-\"\"<2\u0006", "y\u0081ÀvE2"), Decode("c^'\"\u0003#?\u0017\u0018\05ïÅàøùÅÒ", ""), 0);
        AddWidget(box, restoreWindowCheck, true);

        // The behavior page repeats the pattern of the appearance page: a VBox with zero spacing
        // and a 15-pixel margin, added as a tab, after which box is repointed to it.
        VBox behaviorBox = new VBox { Spacing = 0 };
        behaviorBox.Margin = 15;
        TabPage behaviorTab = tabPanel.AddTab(Localizer.GetText(Decode("", "¿<[Ö\u000E\u000B¢"), 0, false), behaviorBox);
        box = behaviorBox;
        AddHeading(box, Decode("o[X,(){\u000C\u0011\u000F\u0017\u001D\rãã÷þÑ\u0087äßÑ°«»®\u0092", "®ôc$\u0014ß1\n7"), true);
        clickModeCombo = CreateComboBox();
        // The click-mode labels are kept in fields as well as added to the combo. The exact
        // strings remain available after layout, for example for comparing against the selected
        // text.
        singleClickText = Localizer.GetText(Decode("ÙÍÊÞÖ§é\u009E§¹\u0085\u008F\u0083\u009Dndkf2lDrTV%&\u00158\u0016\0\u0006\u0012*íãæýÉÜ", ""), 1, false);
        doubleClickText = Localizer.GetText(Decode("°\u0092bf~\u007F1v_Q]';59=\0\u001F]5ïËãÿþÏêÑÍ©±«\u0081´\u008C\u009F\u0096\u0090t", "yÙò®²$"), 2, false);
        clickModeCombo.Items.Add(singleClickText);
        clickModeCombo.Items.Add(doubleClickText);
        AddCombo(box, clickModeCombo, SettingsTab.Behavior, Decode("Toa`{K^B", ""), Decode("\u000C$\u001246\u0005\u00065\u0018öàæòÊÍÃÆÝ©¼", "¹²¬*!¡S2\u000E\u0084"), LabelWidthBehavior, 20);
        // The auto-save row is built by hand, with a 200-wide check and a button beside it in an
        // HBox indented by 20. It is packed with box.PackStart and does not go through AddWidget.
        HBox autoSaveRow = new HBox { MarginLeft = 20 };
        autoSaveCheck = CreateCheckBox(SettingsTab.Behavior, Decode("÷ÂÞÍØ®¹§", "ÑPß¡WVy1,¿Ûx"), Decode("", "\u0094GR°ynA"), 0);
        autoSaveCheck.WidthRequest = 200;
        autoSaveRow.PackStart(autoSaveCheck);
        // Only the button is created here. No click handler is attached in this method.
        autoSaveButton = new SettingsButton(Localizer.GetText(Decode("ÊüýÏÅÖ\u0096ï´¨²¾\u0090\u008C\u009E\u0094\u009Bu#@tEN\\R}*!>;\u000F\u000C\u001C", ""), 0, false));
        autoSaveRow.PackStart(autoSaveButton);
        box.PackStart(autoSaveRow);
        confirmDeleteCheck = CreateCheckBox(SettingsTab.Behavior, Decode("!\u0014ìÿöðëÕ", "ñQÕ\\ê`"), Decode("rO5'\"7)\r\u0008\u0013\u0015ìþÍôìÊÞÐÔÖ¼¨", "®*ý\\Ö'\u000BfHã\u0015"), 0);
        AddWidget(box, confirmDeleteCheck, true);
        confirmUnlinkCheck = CreateCheckBox(SettingsTab.Behavior, Decode("bU+>51\u0014\u0014", "\u009D>Ì\u008D+ëz\u000B¸^g\rÅã"), Decode("JqmIQOAY\u000F+\",\u001C\u0014\u0008\u0015\u000FçíÄÿñÐËÛÎ", "%Ç\r\u0011w[\u009F&õÝ\t"), 0);
        AddWidget(box, confirmUnlinkCheck, true);
        confirmForgetCheck = CreateCheckBox(SettingsTab.Behavior, Decode("", "¡ã\u0019,ðs"), Decode("", "[\u001DÏF'²È"), 0);
        AddWidget(box, confirmForgetCheck, true);
        AddHeading(box, Decode("", "5\r>]9\u0010\u0089^Ã¼"), false);
        pasteModeCombo = CreateComboBox();
        // The three paste-mode strings are kept in fields for the same reason as the click-mode
        // strings. Their order in the combo is child, parent, jump, which gives indices 0, 1 and
        // 2.
        pasteAsChildText = Localizer.GetText(Decode("aERV./a\u0006/\u0001\r\u0017\u000Båéíðï\u008DåßüÍ§ª\u0095µ\u0086\u00AD\u0082\u0098\u008E@dx~Q", "\u0099%F ¡ö\u009B\r9z="), 1, false);
        pasteAsParentText = Localizer.GetText(Decode("<\u0016çáûü\u008CùÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ²kHa{FiARy6$\"\u001F\t\u000B\u000B\u0006", ""), 2, false);
        pasteAsJumpText = Localizer.GetText(Decode("9íêþöÇ\u0089þÇÙ¥¯£½±\u0085\u0088\u0087ÕLdUj~AlZ_\u0006;?'\u0018\u000C\0\u0016\t", "\u001Eæ#U\u009Eæ"), 3, false);
        pasteModeCombo.Items.Add(pasteAsChildText);
        pasteModeCombo.Items.Add(pasteAsParentText);
        pasteModeCombo.Items.Add(pasteAsJumpText);
        AddCombo(box, pasteModeCombo, SettingsTab.Behavior, Decode("VsM^TVK", ""), Decode("", "\u0006þ·\t\u0019\n"), LabelWidthBehavior, 20);
        openLinksCheck = CreateCheckBox(SettingsTab.Behavior, Decode("ÌùóÐÎÜÍ", "\u0085VaR-£¦"), Decode("yC^ <*\u00152\n\u001F\u0017\u0017ôÈàÝóÕÏÃ", "\nÆ$7\u007FNkÈ"), 0);
        AddWidget(box, openLinksCheck, true);
        selectNewCheck = CreateCheckBox(SettingsTab.Behavior, Decode("6\u0013íþôöë", ""), Decode(",\0\u000FãêøòðÑèÖÎ\u00A0¡£¥\u008A\u008C\u008E\u009C¶qma\u007FsC", "6Äõ|\u00AD¥%\u009B\t"), 0);
        AddWidget(box, selectNewCheck, true);
        trackHistoryCheck = CreateCheckBox(SettingsTab.Behavior, Decode("Af~c{KX", "#\u0014ðÙãô"), Decode("", "q\rªý¯XÝ\u0086"), 0);
        AddWidget(box, trackHistoryCheck, true);
        expandNotesCheck = CreateCheckBox(SettingsTab.Behavior, Decode("|)# >\u000C\u001D", "\u000F×ïh;.j¨\u0015Ú"), Decode("BppQl@O#*8:;\u000B\u0018\0;òÄæåé", "\na\t\u009C\u0019&<ïj"), 0);
        AddWidget(box, expandNotesCheck, true);
        // A left margin of 20 shows this check as a sub-option of the expand-notes check above it.
        // The indentation is visual only; nothing here links the two checks' enabled states.
        expandNotesAlwaysCheck = CreateCheckBox(SettingsTab.Behavior, Decode("íÚÒ·¯¿¬", "ÞK\u0002\u0082¢yJ"), Decode("ôÆÚË\u0082¾¥¹¼\u008E\u0080\u0091\u0095wG~|v@DWZ6 ?9\u001A\u0004\u0018\u0016;ïìÛÿðÁâÜõ©´º", "Õ\u0003fhµE\u00888klP"), 0);
        expandNotesAlwaysCheck.MarginLeft = 20;
        AddWidget(box, expandNotesAlwaysCheck, true);
        AddHeading(box, Decode("", ""), false);
        searchScopeCombo = CreateComboBox();
        // The two scope strings go into fields and then into the combo, so index 0 is the all
        // scope and index 1 the current scope.
        searchAllText = Localizer.GetText(Decode("", ""), 0, false);
        searchCurrentText = Localizer.GetText(Decode("ÎøùóÉÊ\u009Aë°¬¶²¬\u0080\u0082\u0090\u009Fq'_g{K", "zE\u0089A!¯\u009E¯·"), 0, false);
        searchScopeCombo.Items.Add(searchAllText);
        searchScopeCombo.Items.Add(searchCurrentText);
        AddCombo(box, searchScopeCombo, SettingsTab.Behavior, Decode("", ""), Decode("\n\"\u00106\u0008\u000B\u00047\tðêññÍÂÀÁ", "R\u0083e\nG¹Ð&"), LabelWidthBehavior, 20);
        searchNotesCheck = CreateCheckBox(SettingsTab.Behavior, Decode("I~vkCC@k0,&>;\u0012\u001F", "[\u009Dë%ëºä¦¡K\u00A0]T"), Decode("", "u\u0095÷íZºêlÐÜ¹"), 0);
        AddWidget(box, searchNotesCheck, true);
        searchAttachmentsCheck = CreateCheckBox(SettingsTab.Behavior, Decode("", "Zü\u0018Ý\u009BH¤9CöUi\u008F"), Decode("ÙôñÎ×ÉÅÓ¤¿¼\u0090²\u0096¸\u0097\u0098skg", "Å©\u001EûÈ\rË\r"), 0);
        // Indented by 20 under the search-notes check, in the same way as the expand-notes
        // sub-option.
        searchAttachmentsCheck.MarginLeft = 20;
        AddWidget(box, searchAttachmentsCheck, true);
        searchTagsCheck = CreateCheckBox(SettingsTab.Behavior, Decode("Ch`ayM^aJZ0$1,\u0011", ""), Decode("", ""), 0);
        AddWidget(box, searchTagsCheck, true);
        fuzzySearchCheck = CreateCheckBox(SettingsTab.Behavior, Decode("", "\u009EQù¾\u001C÷"), Decode("", "ð\u001C@~\u0004"), 0);
        AddWidget(box, fuzzySearchCheck, true);
        searchArchivedCheck = CreateCheckBox(SettingsTab.Behavior, Decode("", ""), Decode("¶\u0097`lts{AnAU6;*$", ""), 0);
        AddWidget(box, searchArchivedCheck, true);
        spotlightCheck = CreateCheckBox(SettingsTab.Behavior, Decode("¦\u0083\u009D\u008EggdGl@ZZ_6;", "n\u0099Î\u000Fðû¡!"), Decode("", "É¤-&ê\u009D"), 0);
        // This check passes Platform.IsMac to AddWidget. It is the only behavior-page row whose
        // flag depends on macOS.
        AddWidget(box, spotlightCheck, Platform.IsMac);
        searchHistoryCheck = CreateCheckBox(SettingsTab.Behavior, Decode("", "o\u0092Vhn\u0082¿t#Þ\\ç$þ¸\u0017B"), Decode("¾\u0087\u0099rbwnoIoAH\")9", "i\u0091\u0088kpc×8"), 0);
        AddWidget(box, searchHistoryCheck, true);
        AddHeading(box, Decode("", "næ¡ÛÂçÈ\u009DSØ"), false);
        HBox updateColumns = new HBox { Spacing = 0 };
        // The update columns are packed into behaviorBox directly, because box is about to be
        // repointed at the columns themselves. After this point, box means a column and not the
        // page.
        behaviorBox.PackStart(updateColumns);
        VBox updateLeft = new VBox { Spacing = 0, WidthRequest = 280 };
        VBox updateRight = new VBox { Spacing = 0, WidthRequest = 280 };
        updateColumns.PackStart(updateLeft, true);
        updateColumns.PackStart(updateRight, true);
        box = updateLeft;
        checkUpdatesCheck = CreateCheckBox(SettingsTab.Behavior, Decode("", "#UÝ\tÏc\u0095L\u00A0iÃ\u00AD?"), Decode("'\u0002ìêÒåÿÌÂÀõ¯\u0089¿¦±\u008D\u0088\u0093\u008DhgaSeM_", "k\u0084\u0098ë'îGF"), 0);
        AddWidget(box, checkUpdatesCheck, true);
        betaUpdatesCheck = CreateCheckBox(SettingsTab.Behavior, Decode(";\u000Fêìâ", "\u009EÊY±\u009Ae¤x"), Decode("", "9\u0080\u0013Puð\"a"), 0);
        AddWidget(box, betaUpdatesCheck, true);
        // From here on, helpers add to the right update column. This includes the optional
        // hardware row and the usage-statistics check.
        box = updateRight;
        // The hardware-acceleration check and its link are created only on Windows. On other
        // platforms their fields are not assigned by this method, so any code that reads them has
        // to handle that case.
        if (Platform.IsWindows)
        {
            HBox accelerationRow = new HBox();
            hardwareAccelerationCheck = CreateCheckBox(SettingsTab.Behavior, Decode("æÄßÛ·", "yeéà¶Mk/l$N\u001CØ"), Decode("i+>11\u0005\u0014/\u00061ìÿâýÚÐÈÚÏ±", "NÆ%\u0003³ùt\u0090"), 0);
            accelerationRow.PackStart(hardwareAccelerationCheck);
            hardwareAccelerationLink = new LinkLabel
            {
                Text = Localizer.GetText(Decode("³\u0097ga{|\u000CyBRX >64\u0002\r\u001CX)ëþññÅÔïÆñ¬¿¢½\u009A\u0090\u0088\u009A\u008Fp", ";g\u0004QJK¡k9"), 1, false),
                VerticalPlacement = WidgetPlacement.Center,
                MarginLeft = 5,
                Visible = true
            };
            // Clicking the link opens its target through WebLink.Open with true as the second
            // argument. The same pattern is used for the custom-font and integration links.
            hardwareAccelerationLink.NavigateToUrl += (sender, e) =>
            {
                WebLink.Open(Decode("GBI4q}v\u0017\u0010\u0019[\u0008ëïóêþÏÃ\u009AØ\u00AD¤ÿ³±\u0086\u009FÜ\u008Em|s\u007F{V\u0001ZT''", "R\u0015%¢ãÈG\u008Dõa?"), true);
            };
            accelerationRow.PackStart(hardwareAccelerationLink);
            // The check and the link are wrapped in one HBox, so AddWidget receives the whole row
            // as a single widget.
            AddWidget(box, accelerationRow, true);
        }
        usageStatisticsCheck = CreateCheckBox(SettingsTab.Behavior, Decode("¹\u0089mia", ""), Decode("Wc}naDMZI->\"\u00171$\u001F\u0015\u0012ìúÜþíÑ", "Å\u0086óÃiÖ\\\u0090¿î¸ù"), 0);
        AddWidget(box, usageStatisticsCheck, true);

        VBox viewBox = new VBox { Spacing = 0 };
        viewBox.Margin = 15;
        // The view page has no top-level heading of its own. Its headings go into the two columns
        // created next.
        TabPage viewTab = tabPanel.AddTab(Localizer.GetText(Decode("¬\u0086\u0097\u0091jk=JSMISO!%1<\u0013I \u001A\u0008æùÔüöÒÂÆ", "\u0083áºÈ!C\u0017"), 0, false), viewBox);
        HBox viewColumns = new HBox { Spacing = 0 };
        viewBox.PackStart(viewColumns);
        VBox viewLeft = new VBox { Spacing = 0, WidthRequest = 280 };
        VBox viewRight = new VBox { Spacing = 0, WidthRequest = 280 };
        // Unlike the other column pairs, these two are packed without the expand flag, so they
        // keep their requested 280 widths.
        viewColumns.PackStart(viewLeft);
        viewColumns.PackStart(viewRight);
        box = viewLeft;
        AddHeading(box, Decode("", "§á\u0002DHmB0.\u0086EO\u009F"), true);
        linkStyleCombo = CreateComboBox();
        // This combo uses the two-argument Items.Add, which attaches a LinkStyle value to each
        // label. The selection can then be read back as a value instead of an index. The layout,
        // text-scale, thought-width and font-family combos below follow the same value pattern
        // where two arguments are given.
        linkStyleCombo.Items.Add(Ixlerio.LinkStyle.Curved, Localizer.GetText(Decode("«\u009F\u009Cict4qZJPX6.<:\u0005\u0014@&\u0015îúýý", ""), 0, false));
        linkStyleCombo.Items.Add(Ixlerio.LinkStyle.Straight, Localizer.GetText(Decode("~()#9:J;\0\u001CæâüðòÀÏÂ\u0096ò³¡\u00A0²¡\u0086\u009C\u0082\u0093h", ""), 0, false));
        AddCombo(box, linkStyleCombo, SettingsTab.View, Decode("(\u0013\u0013áùóõ", "\u0086Äs°½§\u0001à\r"), Decode("\u000B/,3\u0016\u001E", "TÎz©"), LabelWidthView, 20);
        lineWidthCombo = CreateComboBox();
        // The line widths are added as formatted strings only, five of them from 1.2 to 2 in steps
        // of 0.2. Because no numeric value is attached, the selection has to be parsed back from
        // the text or mapped from index 0 to 4.
        lineWidthCombo.Items.Add(1.2.ToString(Decode("èñÖ", "¯KñëQÙ'¼¹\u0088#ä")));
        lineWidthCombo.Items.Add(1.4.ToString(Decode("O¨½", "U9}sd¹\u00AD\u0093\u001A¡£\u0088ÃÛ»")));
        lineWidthCombo.Items.Add(1.6.ToString(Decode("äõÒ", "\u008BÁÛ«Ý@xÅ0\u008Aò9")));
        lineWidthCombo.Items.Add(1.8.ToString(Decode("½º«", "£Þ\u001Að-°³")));
        // The last item uses the integer 2, so its ToString call is the int overload with the same
        // format argument and not the double one.
        lineWidthCombo.Items.Add(2.ToString(Decode("Y^G", "")));
        AddCombo(box, lineWidthCombo, SettingsTab.View, Decode("²\u0099jn`xL", ""), Decode("@ztD{_W^-%5", "\n\u0089/Iç"), LabelWidthView, 20);
        layoutCombo = CreateComboBox();
        layoutCombo.Items.Add(LayoutMode.Normal, Localizer.GetText(Decode("µ\u0091akar2sXT^Z4(:8\u0007\u001A^?\u0017áé", "O\u0083ï/\u000CJ\u0095"), 0, false));
        layoutCombo.Items.Add(LayoutMode.Wide, Localizer.GetText(Decode("", ""), 0, false));
        layoutCombo.Items.Add(LayoutMode.Tall, Localizer.GetText(Decode("üÖ§¡»¼Ì¹\u0082\u0092\u0098c\u007FquALC\u0019|  <-", "D+YïDDå"), 0, false));
        layoutCombo.Items.Add(LayoutMode.Outline, Localizer.GetText(Decode("", "lVÌÌFtú§n#Ö\u0019Eæ"), 0, false));
        AddCombo(box, layoutCombo, SettingsTab.View, Decode("ÝÄÆÊÄÜ¨", ""), Decode("#\u0016êùôòÕáÌÙÓ", "\u0010ºÜÏ±ºÍß"), LabelWidthView, 20);
        textScaleCombo = CreateComboBox();
        // The scale values are floats: 1 for the base size, 1.3 and 1.6. The selected item's value
        // can be used as a multiplier without converting the text.
        textScaleCombo.Items.Add(1f, Localizer.GetText(Decode("\u0081¥²¶\u008E\u008FÁ¦\u008F`jvhDFLSNj\u0018?8\u000C\u000B", ""), 0, false));
        textScaleCombo.Items.Add(1.3f, Localizer.GetText(Decode("qU\"&>?q6\u001F\u0011\u001DçûõùýÀß\u009D÷¤¬¦£°", ""), 0, false));
        textScaleCombo.Items.Add(1.6f, Localizer.GetText(Decode("@bsuO@\0eN&,4*:\u0008\u000E\u0011\u0008¬ÅñåùÀ", ""), 0, false));
        AddCombo(box, textScaleCombo, SettingsTab.View, Decode("", "Üfë«ð\u0097ëçm-\\G"), Decode("¸hcysrAUS", "½îÂ\u008EAÝ_"), LabelWidthView, 20);
        thoughtWidthCombo = CreateComboBox();
        // The first width item carries AutomaticWidth instead of a number. Code reading the value
        // must test for that constant before treating the value as a width in the same units as
        // 100 and 120.
        thoughtWidthCombo.Items.Add(AutomaticWidth, Localizer.GetText(Decode("", "\u0098y×ïö\u008BV,,\u0095Õ²·"), 1, false));
        thoughtWidthCombo.Items.Add(100, Localizer.GetText(Decode("?ëèüøù\u008BüÁß§\u00AD½³³\u0087\u008E\u0081×@|{w~LFWW44\u0008:2\u00179\u0018\u0002\u001A", "\u0014¡«\u001ADÎô>\\?"), 2, false));
        thoughtWidthCombo.Items.Add(120, Localizer.GetText(Decode("\u0082¤µ·\u008D\u008EÞ§\u008CckqiGGSRMk\r'.\0\u000B\u0007\u001B\u0018êÿáßÏÉÚæÕ¹¯", "§¡s\n£V%\u008EM"), 3, false));
        AddCombo(box, thoughtWidthCombo, SettingsTab.View, Decode("oJXX6*>", "@ç_\u00A0^tÐ"), Decode("Fza}@B\\]Q2>\u00124\u000C\u001D#\u001E\u0004à", "¤Rm¢\u00830mI#âe¡/Ö\u0080"), LabelWidthView, 20);
        // The custom-font row holds the check and a help link. The entry and the info label go on
        // separate rows below it, indented to 40 so they sit under the check.
        HBox customFontRow = new HBox { MarginLeft = 20 };
        customFontCheck = CreateCheckBox(SettingsTab.View, Decode("", ""), Decode("\u008D\u00A0¯\u0097\u0085\u009C¼askSsQGPLq)91(", "\u001Av³\u008Aækô"), 0);
        customFontRow.PackStart(customFontCheck);
        box.PackStart(customFontRow);
        customFontLink = new LinkLabel
        {
            Text = Localizer.GetText(Decode("", "Æ«¦Q\u0013î\u0098ïð¯¬R½"), 1, false),
            VerticalPlacement = WidgetPlacement.Center,
            MarginLeft = 5,
            MarginTop = 2
        };
        customFontLink.NavigateToUrl += (sender, e) =>
        {
            WebLink.Open(Decode("\u0099\u008Ctw4:3T]F\u0016K.(6)\u0003\0\u001EY\u001Dêá¼þÎËÜ\u0099Ù¥¿·ô\u0094\u008E\u0083\u0090Ñbd`tAS\u0003\\R%%", ""), true);
        };
        customFontRow.PackStart(customFontLink);
        // The entry gets margins on all four sides. On macOS the top and bottom margins are then
        // replaced with 5 and 7, a change repeated for the data-folder and backup-folder entries.
        customFontEntry = new SettingsTextEntry { WidthRequest = 150, MarginLeft = 40, MarginRight = 40, MarginTop = 2, MarginBottom = 2 };
        if (Platform.IsMac)
        {
            customFontEntry.MarginTop = 5;
            customFontEntry.MarginBottom = 7;
        }
        box.PackStart(customFontEntry);
        // The info label is created without text. Nothing in this method sets its text, so it
        // stays blank until other code writes to it.
        customFontInfoLabel = new SettingsLabel { MarginLeft = 40 };
        box.PackStart(customFontInfoLabel);
        AddHeading(box, Decode("áÅÒÖ®¯á\u0086¯\u0081\u008D\u0097\u008Bdflsn\nj\\P-&:<3\r", "X\tõNxë"), false);
        showThoughtIconsCheck = CreateCheckBox(SettingsTab.View, Decode("", ""), Decode("", ""), 0);
        AddWidget(box, showThoughtIconsCheck, true);
        showThoughtTagsCheck = CreateCheckBox(SettingsTab.View, Decode("\u00AD\u009D\u0093ohd~qK", ""), Decode("", "·8¹\u0088ñÓuì¾µw"), 0);
        AddWidget(box, showThoughtTagsCheck, true);
        showTypeLabelsCheck = CreateCheckBox(SettingsTab.View, Decode("J|pMFZ\\S-", "½¯¼à»"), Decode("{S& ;:4\u0003\u0003\u00065ééëæÓÍâÞÎÚ´", "\u00168\u0096Nûª"), 0);
        AddWidget(box, showTypeLabelsCheck, true);
        AddHeading(box, Decode("·\u0093ce\u007Fp0u^V\\$:*8>\u0001\u0018\\1åæêðîâÄÕþÐ©¹±©", ""), false);
        showLinksCheck = CreateCheckBox(SettingsTab.View, Decode("", "4«°K\u008DtÈf"), Decode("", ""), 0);
        AddWidget(box, showLinksCheck, true);
        showLinkLabelsCheck = CreateCheckBox(SettingsTab.View, Decode("", ""), Decode("", "=W®`\u001Bö£"), 0);
        // Indented by 20 under the show-links check, in the same sub-option style as on the
        // behavior page.
        showLinkLabelsCheck.MarginLeft = 20;
        AddWidget(box, showLinkLabelsCheck, true);
        animateLinksCheck = CreateCheckBox(SettingsTab.View, Decode("", "ÑÄW¤B\u001DÑ_\u008E^_"), Decode("", "Z\u009C\u000BÒÊºRSi#"), 0);
        AddWidget(box, animateLinksCheck, true);
        showDistantThoughtsCheck = CreateCheckBox(SettingsTab.View, Decode("", "ú$§Ç"), Decode("èÐÛÔª¤º°\u0091", "È8y0E`¯-++~Î\u001E\u009D[×"), 0);
        AddWidget(box, showDistantThoughtsCheck, true);
        showSiblingsCheck = CreateCheckBox(SettingsTab.View, Decode("", "\u00AD>ë\u0008¨D®n"), Decode("j(!=5\t\u000C\u0014:\u001BëøúõÏÛ", "G\u0090`\u0007:"), 0);
        AddWidget(box, showSiblingsCheck, true);
        showJumpsCheck = CreateCheckBox(SettingsTab.View, Decode("\u007F[$(6( \u0006\u000B0\u0012ëÿ÷ë", "cLk\u001C\"~Ë÷Ë"), Decode("ÀæòøôÙÛÏ¡³«\u0097½\u0080\u0081\u009D\u0091nl}TrG\u007F_TV(&1?/\u000C\u001E\u0003\u0017êâà", ""), 0);
        AddWidget(box, showJumpsCheck, true);
        AddHeading(box, Decode("¯\u009B\u0098mgh8MVNT\\2\" 69\u0010D>\u0008\u000Bïâúè", ""), false);
        showNotesIndicatorCheck = CreateCheckBox(SettingsTab.View, Decode("q58:5\u000F\u001B", "cG¦ì÷"), Decode("VpRHGw+';\u0004;\t\t\u0010\u000EÀìå÷þÁÅÆí¥¿º", "b^Xþ(\u007F~\u007FÞB#"), 0);
        AddWidget(box, showNotesIndicatorCheck, true);
        showAttachmentIndicatorCheck = CreateCheckBox(SettingsTab.View, Decode("", "\u0003Â\u009E^X8G\u000CÚ"), Decode("mFN.\u001B\"7/\u0010:\u0007\u0016ôâý", "\u0008ÆÛ\u0081Ð\nD!V"), 0);
        AddWidget(box, showAttachmentIndicatorCheck, true);
        showEventIndicatorCheck = CreateCheckBox(SettingsTab.View, Decode("ÝéÔÎÁÛÏ", "¦V³áªB°\u0080ú¹zE\u0081\u007F"), Decode("¤\u0099\u0087\u0095Pl~vsLBTv(&$%", "\rÈÕ:[ÕÄ\nüÝ"), 0);
        AddWidget(box, showEventIndicatorCheck, true);
        showPinsCheck = CreateCheckBox(SettingsTab.View, Decode("", "Â#1¿Ú\u0083\u00929³L"), Decode("", ""), 0);
        AddWidget(box, showPinsCheck, true);
        showHistoryBarCheck = CreateCheckBox(SettingsTab.View, Decode("LzeqpH^", ""), Decode("¼lifz\\JObQ/)+\u001B)\u000E\u0008\u0014\n-ãîûüÌÀÄÞÑ«", ""), 0);
        AddWidget(box, showHistoryBarCheck, true);
        showBreadcrumbsCheck = CreateCheckBox(SettingsTab.View, Decode("f@CW*\" ", "0\u00AD$'«È\u00908"), Decode("\n$\"=-\u0012!\u001D\u0015éÜàøðàÔÇÈ\u00A0«»\u0095µ\u008D\u0087\u0096\u00ADigzquP", ",@·\u001F©\u0098voØHå¬3"), 0);
        AddWidget(box, showBreadcrumbsCheck, true);
        // The remaining view controls go into the right column. The left column now holds the
        // link, layout and font rows and the thought, link and indicator checks.
        box = viewRight;
        AddHeading(box, Decode("^HICYZj\u001B <\u0006\u0002\u001C\u0010\u0012àïâ¶ÛÏÞÄ×£°", "å!u\u009D¯\u001Að"), true);
        showClockCheck = CreateCheckBox(SettingsTab.View, Decode("aE@J-)6", "\u008F~UÁläs"), Decode("", "\u0004Úö°\u008D"), 0);
        AddWidget(box, showClockCheck, true);
        use24HourClockCheck = CreateCheckBox(SettingsTab.View, Decode("", "\u009DÒÁ-ûa\u0097"), Decode("YwwDB\\`R'/#+<\t\u001F\u0011:ñÀäöòÌÏÀ", "\u000FâÑG?¼Äµ"), 0);
        AddWidget(box, use24HourClockCheck, true);
        showSecondsCheck = CreateCheckBox(SettingsTab.View, Decode("#\u0007\u0006\u000Cïëè", "'µ\u007F\u000Bè6ÜPE"), Decode("¯ldeTAUEQS4$", "\u0082´i\\È'"), 0);
        AddWidget(box, showSecondsCheck, true);
        showWeekNumbersCheck = CreateCheckBox(SettingsTab.View, Decode("¾kz`{\u007F\\", ""), Decode("", "G~@W"), 0);
        // The week-number check is indented under the clock checks as a sub-option.
        showWeekNumbersCheck.MarginLeft = 20;
        AddWidget(box, showWeekNumbersCheck, true);
        AddHeading(box, Decode("", ";\u009AjpnÀÊ"), false);
        relativeDatesCheck = CreateCheckBox(SettingsTab.View, Decode("ÌÓÂÜüÒ·¯£¾¾\u0085\u0088", ""), Decode("", "¢Y~Å\u00806r"), 0);
        AddWidget(box, relativeDatesCheck, true);
        showCreatedDateCheck = CreateCheckBox(SettingsTab.View, Decode("", ""), Decode("", ""), 0);
        AddWidget(box, showCreatedDateCheck, true);
        showModifiedDateCheck = CreateCheckBox(SettingsTab.View, Decode("", "?¦®?~2\u00852(-ýä"), Decode("", "¯\u001Cä\"tU"), 0);
        AddWidget(box, showModifiedDateCheck, true);
        // The date-format caption is a standalone label from CreateLabel, sized with
        // LabelWidthLanguage even though it is on the view page. The combo under it is added with
        // AddWidget and not AddCombo, so the caption and the list sit on separate lines.
        Label dateFormatLabel = CreateLabel(SettingsTab.View, Decode("", "¾çÁo«¦]\u0082yð"), Decode("", ""), LabelWidthLanguage);
        // The chained assignment sets the same value of 3 on both the top and bottom margins.
        dateFormatLabel.MarginTop = dateFormatLabel.MarginBottom = 3;
        AddWidget(box, dateFormatLabel, true);
        dateFormatCombo = CreateComboBox();
        dateFormatCombo.MarginLeft = 20;
        dateFormatCombo.Items.Add(Localizer.GetText(Decode("wS $ 1s4\u0019\u0017\u001FåõëûÿÆÙ\u009FõÚ¨¹½´\u008C\u008C\u0094£\u0096ixssVgQZ[6", "M«kÎço)\u009E"), 1, false));
        dateFormatCombo.Items.Add(Localizer.GetText(Decode("©\u009D\u009Aoev6OTHR^0,>4;\u0016B>\u001FïüæùóÁÏæÑ¯²©½¨\u00AD\u008B\u009C\u009Ds", "qr(á7\u0016wz"), 2, false));
        dateFormatCombo.Items.Add(Localizer.GetText(Decode("ª\u009C\u009Dhdu7pUKSY1/?;:\u0015C9\u001EìýùøðÀÈçÒ®½¨¾©ª\u008A\u009F\u009Cr", ""), 3, false));
        AddWidget(box, dateFormatCombo, true);
        Label timeFormatLabel = CreateLabel(SettingsTab.View, Decode("\\crllBG_3..58", ""), Decode("", "GÌ$2¾"), LabelWidthLanguage);
        timeFormatLabel.MarginTop = timeFormatLabel.MarginBottom = 3;
        AddWidget(box, timeFormatLabel, true);
        timeFormatCombo = CreateComboBox();
        timeFormatCombo.MarginLeft = 20;
        timeFormatCombo.Items.Add(Localizer.GetText(Decode("\\vGA[\\l\u0019\"28\0\u001E\u0016\u0014âíü¸ÞÈÂÑÒ©©©\u0099µ\u008D\u0081\u0082±nIaayP", "hEe\u0005xé\u009D±¼õÁþ"), 1, false));
        timeFormatCombo.Items.Add(Localizer.GetText(Decode("öÐ¡«¡²ò³\u0098\u0094\u009Eeuk{\u007FFY\u001F{S/.?2\u000C\u000E<\u001E\u0010îÿÚôïÇÛÓÎ", "Ê5Ëæø\u0008¦¤e"), 2, false));
        AddWidget(box, timeFormatCombo, true);
        AddHeading(box, Decode("", "\u0082l\u001EÏåÓ4sk4ì"), false);
        fontFamilyCombo = CreateComboBox();
        // Every registered font face adds its Name, in the order the registry lists them. Repeated
        // names are not filtered out, so they would appear more than once.
        foreach (string family in Ixlerio.Text.FontRegistry.Families.Select(face => face.Name))
        {
            fontFamilyCombo.Items.Add(family);
        }
        // LabelWidthCompact is used for the font rows so their labels fit in the narrower right
        // column.
        AddCombo(box, fontFamilyCombo, SettingsTab.View, Decode("", "A[\u000F+\u000C¾\u0099o"), Decode("-åì÷ÊÉÝË", "ö+Ì\u008Eì(\u0094Ê`N"), LabelWidthCompact, 20);
        fontStyleCombo = CreateComboBox();
        fontStyleCombo.Items.Add(Localizer.GetText(Decode("_KH\\XYk\u001C!?\u0007\r\u001D\u0013\u0013çîá·ðÈÜÁÎ¢£¥", ""), 0, false));
        fontStyleCombo.Items.Add(Localizer.GetText(Decode("", "F\u009BèÖ\u001BU\u000Eú"), 0, false));
        AddCombo(box, fontStyleCombo, SettingsTab.View, Decode("", "í\u0012§¸~ÀÚ\u001D?"), Decode("", " ûFÅ"), LabelWidthCompact, 20);
        boldTitlesCheck = CreateCheckBox(SettingsTab.View, Decode("", "\u000FÕ\tï²"), Decode("6èîøîÆÌäÞÊ©©", "ÈeJ\u0007+»\u0087Ó"), 0);
        AddWidget(box, boldTitlesCheck, true);
        italicNotesCheck = CreateCheckBox(SettingsTab.View, Decode("EnJDEQQ!", "´\u008A¡4"), Decode("ÎàöðÖÎÔôÞ¤¨¸", "*È§ì1Uë\u008BK"), 0);
        AddWidget(box, italicNotesCheck, true);
        smoothFontsCheck = CreateCheckBox(SettingsTab.View, Decode(".÷åýîÈÆÈ", "íêâÂ\u00ADz\u0018ÞU"), Decode("", "jò\u0095Òý\u0012¦¤"), 0);
        AddWidget(box, smoothFontsCheck, true);
        wrapTitlesCheck = CreateCheckBox(SettingsTab.View, Decode("#\u0008èæûÿóÃ", ""), Decode("", "¯ën\u008C\u0085"), 0);
        AddWidget(box, wrapTitlesCheck, true);
        truncateTitlesCheck = CreateCheckBox(SettingsTab.View, Decode("`EW+8:4\u0006", "3L2~,\u0083jKô»\u0091:ô"), Decode("3\u0002\u0016\u0016÷ÆàñÓÑÚÙÙÑ", "(e\u0089M7\u009D"), 0);
        AddWidget(box, truncateTitlesCheck, true);
        uppercaseTypesCheck = CreateCheckBox(SettingsTab.View, Decode("", "s\u001FEúÐ\u000CÃü\u001B"), Decode("", ""), 0);
        AddWidget(box, uppercaseTypesCheck, true);
        AddHeading(box, Decode("7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß»ln~wsBXU", ""), false);
        showGridCheck = CreateCheckBox(SettingsTab.View, Decode("", "Oð°ãìYÝÂ¹J"), Decode("", "Ê\u008FÌ5k+Ø©"), 0);
        AddWidget(box, showGridCheck, true);
        snapToGridCheck = CreateCheckBox(SettingsTab.View, Decode("4\u0012ìüñõÀÚË", "\u0003Éy1'ÃmÏ"), Decode("", ""), 0);
        AddWidget(box, snapToGridCheck, true);
        showRulerCheck = CreateCheckBox(SettingsTab.View, Decode("ïßÓ±ª\u00A0·¯\u0080", ""), Decode("&\u001C÷ÿ÷ÎÉÓÆÚÉ·\u0089¾´°\u0094\u009E", "búö\"\u0006¼ô"), 0);
        AddWidget(box, showRulerCheck, true);

        VBox languageBox = new VBox { Spacing = 0 };
        languageBox.Margin = 15;
        // The language page also holds the data-folder, backup and proxy sections below the
        // language rows.
        TabPage languageTab = tabPanel.AddTab(Localizer.GetText(Decode("ñÕ¢¦¾¿ñ¶\u009F\u0091\u009Dfxtv|C^\u001Ah;:$23", "FKò1\u0084£¾Éê\"W"), 0, false), languageBox);
        box = languageBox;
        AddHeading(box, Decode("", ""), true);
        spellingModeCombo = CreateComboBox();
        spellingModeCombo.Items.Add(Localizer.GetText(Decode("SwD@\\]o\u0018=3;\u0001\u0019\u0017\u0017ãâý»ÝÏÝÐÁÌ", "%\u0086ï{\u000C"), 0, false));
        spellingModeCombo.Items.Add(Localizer.GetText(Decode("", "ÇÚF\u001F\u009E3ÍþÓe¯"), 0, false));
        spellingModeCombo.Items.Add(Localizer.GetText(Decode("aERV./a\u0006/\u0001\r\u0017\u000Båéíðï\u008DäÔÎÚ´", "ø08Ã\u0080¯z2T"), 0, false));
        AddCombo(box, spellingModeCombo, SettingsTab.Language, Decode(",ðãïáùÐ", "<\u0081\u0098#-"), Decode("S\u007F{FGuU3\u001D?2<\u0010\u000E\u00016îÔúôî×ßÁ", "\u0091\u009F=¡ê!"), LabelWidthLanguage, 20);
        dictionaryScopeCombo = CreateComboBox();
        // Each scope item is the enum member's name from ToString, with no value attached. The
        // selection must therefore be mapped back by name, for example with Enum.Parse, or by
        // index.
        dictionaryScopeCombo.Items.Add(Options.DictionaryScope.Personal.ToString());
        dictionaryScopeCombo.Items.Add(Options.DictionaryScope.Brain.ToString());
        dictionaryScopeCombo.Items.Add(Options.DictionaryScope.Computer.ToString());
        // The Team scope is offered only when a brain is active and the catalog marks it as
        // shared. EmptyId is checked first because no catalog entry is expected to carry it.
        if (App.ActiveBrainId != BrainCatalog.Entry.EmptyId)
        {
            // Enumerable.Single throws when the catalog has no brain with the active Id, or more
            // than one. This line therefore requires exactly one matching entry whenever
            // ActiveBrainId is set.
            if (App.Catalog.Brains.Single(brain => brain.Id == App.ActiveBrainId).IsShared)
            {
                dictionaryScopeCombo.Items.Add(Options.DictionaryScope.Team.ToString());
            }
        }
        AddCombo(box, dictionaryScopeCombo, SettingsTab.Language, Decode("«viuoGZ", "6öðàR"), Decode("?\u0001\u001C\u001Eòè×óÃÇÞÒÒ", "\u0015ü`÷3©Ò7¹Í"), LabelWidthLanguage, 20);
        // The system-spelling check and its note exist only on macOS. On other platforms
        // systemSpellingCheck is not assigned by this method.
        if (Platform.IsMac)
        {
            AddHeading(box, Decode("", ""), false);
            systemSpellingCheck = CreateCheckBox(SettingsTab.Language, Decode("", ""), Decode(" \u0005\u001F\u000B\u001AôûñÞÌÌÂÐÇ", "nDw9hèv \u001FN\u0088"), 0);
            AddWidget(box, systemSpellingCheck, true);
            AddNote(box, Decode("ù\u00ADª¾¶\u0087É¾\u0087\u0099bn`|NDKF\u0012\0%?+:\u0014\u001B\u0011>ììâðçàÔÃÖ\u00A0¡¡³¹", "(µ\u0086YÊLT"));
        }
        AddHeading(box, Decode("", ""), false);
        interfaceLanguageCombo = CreateComboBox();
        foreach (string code in Localizer.Languages)
        {
            // For the system language, the label is a localized prefix followed by the raw code.
            // Every other code is shown by its CultureInfo English name; for example, a code of
            // "fr" appears as "French". The CultureInfo constructor throws
            // CultureNotFoundException for a code it does not recognise.
            interfaceLanguageCombo.Items.Add(code == Localizer.SystemLanguage
                ? Localizer.GetText(Decode("\u00173\0\u0004\0\u0011SÔù÷ÿÅÕËÛß¦¹ÿ", "µ¯£J¤ç ") + Localizer.SystemLanguage, 0, false)
                : new CultureInfo(code).EnglishName);
        }
        AddCombo(box, interfaceLanguageCombo, SettingsTab.Language, Decode("", "AîAY;Ô\u0012º>_Ö\u0003"), Decode("", "c~È\u0017\u001E;"), LabelWidthLanguage, 20);
        spellingLanguageCombo = CreateComboBox();
        foreach (string code in Ixlerio.SpellChecker.AvailableLanguages)
        {
            // The same naming rule applies to the spell-checker languages, so an unknown code here
            // also throws while the window is being built.
            spellingLanguageCombo.Items.Add(code == Localizer.SystemLanguage
                ? Localizer.GetText(Decode("", "O\u0008ç\u0094Ú5sw") + Localizer.SystemLanguage, 0, false)
                : new CultureInfo(code).EnglishName);
        }
        AddCombo(box, spellingLanguageCombo, SettingsTab.Language, Decode("ÃùþÅÇÛÃ¡³§º²", "\u00998\u0019¤w4¦±,T¢"), Decode("úÀÒÒ©¯»¿\u0082\u0083£\u0097\u0093byr}D", "ãðikÙe\u001FÂÊ~\u001Eh"), LabelWidthLanguage, 20);
        if (Platform.IsMac)
        {
            // On macOS the spelling-language list is still filled but made insensitive, and a note
            // is added below it.
            spellingLanguageCombo.Sensitive = false;
            AddNote(box, Decode("¨\u009A\u009Bnfw9NWIU_3-!58\u0017E?\u0018ãÔþððÏÉÙÝÜ\u00AD\u0088¬«\u008E\u0088\u0099\u0099\u009Bb", "Nñ¥\u0007J\u000F!\rE\u0080å'2"));
        }
        AddHeading(box, Decode("", "qnÏ¨\u008D"), false);
        AddNote(box, Decode("", "s.\u0093ÖF¬¾"));
        // The data-folder row pairs a read-only entry with a button. The path can only change
        // through code such as the button's handler, not by typing. This row and the folder, proxy
        // and credential rows that follow are packed into languageBox directly, which is the same
        // box as box on this page.
        HBox dataFolderRow = new HBox { MarginLeft = 20 };
        dataFolderEntry = new SettingsTextEntry();
        dataFolderEntry.WidthRequest = 400;
        if (Platform.IsMac)
        {
            dataFolderEntry.MarginTop = 5;
            dataFolderEntry.MarginBottom = 7;
        }
        // ReadOnly is set after the macOS margin adjustment. The order of these two steps has no
        // effect on each other.
        dataFolderEntry.ReadOnly = true;
        dataFolderRow.PackStart(dataFolderEntry);
        dataFolderButton = new SettingsButton(Localizer.GetText(Decode("", "&ÊL]!\u0006xX\u009C«{¬\u0011"), 0, false));
        dataFolderRow.PackStart(dataFolderButton);
        languageBox.PackStart(dataFolderRow);
        HBox backupRow = new HBox { MarginLeft = 20 };
        useBackupFolderCheck = CreateCheckBox(SettingsTab.Language, Decode("", ""), Decode("", ">>2â\u0019\u000Be×á"), 0);
        backupRow.PackStart(useBackupFolderCheck);
        languageBox.PackStart(backupRow);
        // On Windows, each check row above an indented entry row gets 5 extra pixels underneath.
        // The proxy and integration rows use the same rule.
        backupRow.MarginBottom = Platform.IsWindows ? 5 : 0;
        HBox backupFolderRow = new HBox { MarginLeft = 20 };
        backupFolderEntry = new SettingsTextEntry();
        backupFolderEntry.WidthRequest = 400;
        if (Platform.IsMac)
        {
            backupFolderEntry.MarginTop = 5;
            backupFolderEntry.MarginBottom = 7;
        }
        backupFolderEntry.ReadOnly = true;
        backupFolderRow.PackStart(backupFolderEntry);
        backupFolderButton = new SettingsButton(Localizer.GetText(Decode("\u009B\u008F\u008C\u0098\u0094d$Ajz@HF^,*5$p6\t\u001F\u001FâüÉùñÀÎÀ", "Ð´\u0094ÅÐ\u008A¤"), 0, false));
        backupFolderRow.PackStart(backupFolderButton);
        languageBox.PackStart(backupFolderRow);
        AddHeading(box, Decode("", "ÇQû\u0007ÙÐ²"), false);
        HBox proxyRow = new HBox { MarginLeft = 20 };
        useProxyCheck = CreateCheckBox(SettingsTab.Language, Decode("\r\u0016\u0004\n\0ÓâúáõÍÍÂ", "\u009B\u0084Cù#x::ªHü"), Decode("¹\u0080\u009FR{\u007FogvIAL$:", "&Ä$ÝëÀ\u000CÓ¾"), 0);
        proxyRow.PackStart(useProxyCheck);
        languageBox.PackStart(proxyRow);
        proxyRow.MarginBottom = Platform.IsWindows ? 5 : 0;
        // The host and port fields share one row indented to 40, under the proxy check. The port
        // entry is only 45 wide, which is room for a short number.
        HBox proxyServerRow = new HBox { MarginLeft = 40 };
        proxyHostLabel = new SettingsLabel(Localizer.GetText(Decode("", "üª¤\u008D6×\u0094"), 0, false));
        proxyServerRow.PackStart(proxyHostLabel);
        proxyHostEntry = new SettingsTextEntry { WidthRequest = 300 };
        proxyServerRow.PackStart(proxyHostEntry);
        proxyPortLabel = new SettingsLabel(Localizer.GetText(Decode("ÙÍÊÞÖ§é\u009E§¹\u0085\u008F\u0083\u009Dndkf2sX^@F\u0016\"&/", "\u0082\u0004AÕÌ"), 0, false));
        proxyServerRow.PackStart(proxyPortLabel);
        proxyPortEntry = new SettingsTextEntry { WidthRequest = 45 };
        proxyServerRow.PackStart(proxyPortEntry);
        languageBox.PackStart(proxyServerRow);
        HBox proxyAuthRow = new HBox { MarginLeft = 20 };
        proxyAuthCheck = CreateCheckBox(SettingsTab.Language, Decode("", ""), Decode("@eq]Ua_0=&$8\u0017*\u0007\rèâàáõÀËÅÑÐ¨", "\u001B\u0012+·MöøÏwZ&\u0002"), 0);
        proxyAuthRow.PackStart(proxyAuthCheck);
        languageBox.PackStart(proxyAuthRow);
        proxyAuthRow.MarginBottom = Platform.IsWindows ? 5 : 0;
        HBox proxyCredentialsRow = new HBox { MarginLeft = 40 };
        proxyUserLabel = new SettingsLabel(Localizer.GetText(Decode("", "\u001DtÄ\u00808ÉÉ*]d"), 0, false));
        proxyCredentialsRow.PackStart(proxyUserLabel);
        proxyUserEntry = new SettingsTextEntry { WidthRequest = 180 };
        proxyCredentialsRow.PackStart(proxyUserEntry);
        proxyPasswordLabel = new SettingsLabel(Localizer.GetText(Decode("", "êº\u0002p¦\u001B¾"), 0, false));
        proxyCredentialsRow.PackStart(proxyPasswordLabel);
        // The password field uses SettingsPasswordEntry rather than SettingsTextEntry, while the
        // user name beside it uses a plain entry. Both are 180 wide.
        proxyPasswordEntry = new SettingsPasswordEntry { WidthRequest = 180 };
        proxyCredentialsRow.PackStart(proxyPasswordEntry);
        languageBox.PackStart(proxyCredentialsRow);

        // The shortcuts page is a whole panel that receives this window, rather than a VBox filled
        // here.
        shortcutsPanel = new ShortcutsPanel(this);
        TabPage shortcutsTab = tabPanel.AddTab(Localizer.GetText(Decode("", ""), 0, false), shortcutsPanel);
        // The panel is reloaded every time its tab is activated, not only once. Its contents
        // therefore reflect any changes made since it was last shown.
        shortcutsTab.Activated += (sender, e) =>
        {
            shortcutsPanel.Reload();
        };

        VBox advancedBox = new VBox { Spacing = 0 };
        advancedBox.Margin = 15;
        // The advanced page is the last tab added, after the shortcuts panel.
        TabPage advancedTab = tabPanel.AddTab(Localizer.GetText(Decode("ÏûøÌÈÉ\u009Bì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$T`oC_]V''$62", "$¡£\"\u009B\u009FyÒ"), 0, false), advancedBox);
        box = advancedBox;
        AddHeading(box, Decode("¿jk}wx\u0008}F^$,\"20\u0006\t\0TÎþêäëÍÎÅ", "Í9\u009CX¬Hý"), true);
        AddNote(box, Decode("", "XÉ¢\u0012BÝ}.V¶\u0088iÜ¡"));
        AddHeading(box, Decode("·\u0093ce\u007Fp0u^V\\$:*8>\u0001\u0018\\8éÔëáèÊÄÖË", "g@\u001A2å"), false);
        actionCombo = CreateComboBox();
        // Each action item wraps a ClickAction value with a text string. The selected item carries
        // the action directly, so no index mapping is needed.
        actionCombo.Items.Add(new ActionItem(Options.ClickAction.Activate, Decode("K{fpMNTPXcb\u0016\u0008\u000BKY\u001BR", "")));
        actionCombo.Items.Add(new ActionItem(Options.ClickAction.Preview, Decode("ÎÀÃ³\u0091\u008CçÏ³ª\u00A0", "")));
        actionCombo.Items.Add(new ActionItem(Options.ClickAction.Edit, Decode("\u009C²½ÝÃ\u0091", "¾\u008C°ßÖ\u000E ·ÕìEe+Íµ")));
        // Unlike the other AddCombo calls, this one keeps the returned row in actionRow. The whole
        // row, label included, stays reachable after layout.
        actionRow = AddCombo(box, actionCombo, SettingsTab.Advanced, Decode("7\u0014×îæíÉÉÉÆ", "0ÄI86Õê«"), Decode("?ìÁüþÄÄ", "§åG©Ú^\u001F\u0090\u0081B¯Ë:"), LabelWidthCompact, 20);
        HBox integrationRow = new HBox { MarginLeft = 20 };
        integrationCheck = CreateCheckBox(SettingsTab.Advanced, Decode("\u001D\n9\u0014\u000C\u000Bïãóè", "\u0099ù¦\".\u001E´´6Y¤zF"), Decode("", "i\u007F;Ç}"), 0);
        integrationRow.PackStart(integrationCheck);
        // This link is a local variable and not a field. After this method returns, it can only be
        // reached through the row it is packed into.
        LinkLabel integrationLink = new LinkLabel
        {
            Text = Localizer.GetText(Decode("", "r\u0082\u0088\\£j"), 1, false),
            VerticalPlacement = WidgetPlacement.Center,
            MarginLeft = 5,
            Visible = true
        };
        integrationLink.NavigateToUrl += (sender, e) =>
        {
            WebLink.Open(Decode("", "¢Z~Ä\u0017\u009EI"), true);
        };
        integrationRow.PackStart(integrationLink);
        box.PackStart(integrationRow);
        integrationRow.MarginBottom = Platform.IsWindows ? 5 : 0;
        HBox integrationKeyRow = new HBox { MarginLeft = 40 };
        // The key row is indented to 40 under the integration check, matching the proxy rows on
        // the language page.
        integrationLabel = new SettingsLabel(Localizer.GetText(Decode("rT%'=>N7\u001C\u0010\u001AæøôöüÃÞ\u009Aô²¬¾\u0096·¤\u009C\u009A±gp", ""), 0, false));
        integrationKeyRow.PackStart(integrationLabel);
        integrationEntry = new SettingsTextEntry { WidthRequest = 300 };
        integrationKeyRow.PackStart(integrationEntry);
        box.PackStart(integrationKeyRow);
        AddHeading(box, Decode("", "´T%ï"), false);
        AddNote(box, Decode("©\u009D\u009Aoev6OTHR^0,>4;\u0016B'\u0008îýíúø×ÃÝÖ´®\u00A0²\u0099\u009B\u009A\u009D\u0099iikq", ""));
        loggingCheck = CreateCheckBox(SettingsTab.Advanced, Decode("", "e¬¾ñ\u0090~\t\u008AÀ#+"), Decode("", "öíî\u0081¢®"), 0);
        AddWidget(box, loggingCheck, true);
        AddNote(box, Decode("¿jk}wx\u0008}F^$,\"20\u0006\t\0TÅáü÷ÿÈÎúØ²£¹´®\u0086¸\u0094\u0096db||rDoIHS'$:>\u0006", "H,DCùå"));
        diagnosticsCheck = CreateCheckBox(SettingsTab.Advanced, Decode("", "¼\u0016_~÷"), Decode("", "y\u008EÌþGb"), 0);
        AddWidget(box, diagnosticsCheck, true);
        // The page ends with a note placed after the diagnostics check, in the same way that notes
        // follow the other checks on this page.
        AddNote(box, Decode("", "[¯÷×\u00890Ëy1\u0017Ê"));

        // The appearance tab is set first as the default. Only the branches below change it, so
        // SettingsTab.Appearance and any value not tested here both open on appearance.
        tabPanel.SelectedTab = appearanceTab;
        if (selectedTab == SettingsTab.Behavior)
        {
            tabPanel.SelectedTab = behaviorTab;
        }
        else if (selectedTab == SettingsTab.View)
        {
            tabPanel.SelectedTab = viewTab;
        }
        else if (selectedTab == SettingsTab.Language)
        {
            tabPanel.SelectedTab = languageTab;
        }
        else if (selectedTab == SettingsTab.Shortcuts)
        {
            tabPanel.SelectedTab = shortcutsTab;
        }
        else if (selectedTab == SettingsTab.Advanced)
        {
            tabPanel.SelectedTab = advancedTab;
        }

        // contentBuilt is set only after every control and the tab selection exist. Code that
        // checks this flag can rely on all the fields that were built unconditionally being
        // assigned.
        contentBuilt = true;
        if (backgroundImage != null)
        {
            // Xwt calls the callback after 50 ms. Returning false stops it from repeating, so a
            // single extra redraw is queued and the background drawer runs again with the image.
            // Without a background image, no timer is created.
            Application.TimeoutInvoke(50, () =>
            {
                tabPanel.QueueDraw();
                return false;
            });
        }
    }
}
