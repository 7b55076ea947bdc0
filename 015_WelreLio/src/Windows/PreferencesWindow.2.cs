/*
 * Loads the user's stored preferences into the preferences window's controls and keeps them in
 * step. Each control is first set from the matching AppGlobals.Settings value, then given a
 * handler that writes the user's change back to that value. Many handlers also push the change out
 * at once: they redraw or rebuild views, notify the network layer, update the restart notice, or
 * publish an event on EventBus. Some settings are recorded in initial* fields when the window
 * binds its controls. Some controls are enabled or hidden according to another setting, and that
 * link is applied both when the controls are loaded and when that setting is toggled.
 */
using System;
using System.Linq;
using WelreLio.Core;
using Xwt;

namespace WelreLio.Windows;

public partial class PreferencesWindow : TabbedWindowBase
    , ITabbedWindow {
    #region UI DEFINITION

    /// <summary>
    /// Runs top to bottom once per call, and each += adds a new lambda, so calling it a second time
    /// would attach every handler twice. Most controls get their value before their handler is
    /// attached, so the first assignment cannot run the handler and write the setting straight
    /// back.
    /// </summary>
    void BindSettingsControls() {
        // The slider works in tenths of the stored zoom speed: a ZoomSpeed of 1.5 shows as 15, and
        // moving the slider to 12 stores 1.2f.
        zoomSpeedSlider.Value                = AppGlobals.Settings.ZoomSpeed * 10f;
        zoomSpeedSlider.ValueChanged        += ( sender, args ) => {
                                                   // Slider.Value is a double, so the result is cast
                                                   // back to float. Dividing by 10 undoes the scale
                                                   // applied when the slider was loaded.
                                                   AppGlobals.Settings.ZoomSpeed = (float) (zoomSpeedSlider.Value / 10);
                                               };
        // Uses the same tenths scale as zoom speed: a FontScale of 1.2 shows as 12.
        fontScaleSlider.Value                = AppGlobals.Settings.FontScale * 10f;
        fontScaleSlider.ValueChanged        += ( sender, args ) => {
                                                   AppGlobals.Settings.FontScale = (float) (fontScaleSlider.Value / 10);
                                                   // The null-conditional call skips the redraw when no
                                                   // view is current, so changing the scale with no
                                                   // open view only updates the stored value.
                                                   MainWindow.CurrentView?.Redraw();
                                               };
        // The stored speed and the slider position are not the same number; SpeedToSliderValue
        // converts one way and SliderValueToSpeed converts back.
        animationSpeedSlider.Value           = SpeedToSliderValue(AppGlobals.Settings.AnimationSpeed);
        animationSpeedSlider.ValueChanged   += ( sender, args ) => {
                                                   // Snaps the slider to multiples of 5 by rounding the
                                                   // quotient. For a value of 37: 37 / 5 = 7.4, which
                                                   // rounds to 7, and 7 * 5 = 35.
                                                   var step    = 5;
                                                   var snapped = Math.Round(animationSpeedSlider.Value / step) * step;
                                                   // The write-back and redraw are inside this branch,
                                                   // so they run only when the raw value had to be
                                                   // moved onto the grid.
                                                   if (animationSpeedSlider.Value != snapped) {
                                                       animationSpeedSlider.Value = snapped;
                                                       var speed = SliderValueToSpeed(animationSpeedSlider.Value);
                                                       // Compares the converted speed with the stored one,
                                                       // so dragging within the same step does not redraw
                                                       // the current view again.
                                                       if (AppGlobals.Settings.AnimationSpeed != speed) {
                                                           AppGlobals.Settings.AnimationSpeed = speed;
                                                           MainWindow.CurrentView?.Redraw();
                                                       }
                                                   }
                                               };
        // The slider shows MaxVisibleThoughts directly, with no scaling.
        maxThoughtsSlider.Value              = AppGlobals.Settings.MaxVisibleThoughts;
        // The value is set before HookMaxThoughtsSlider attaches the change handler, the same
        // order the inline handlers use.
        HookMaxThoughtsSlider();
        // The interval spin box is enabled only while auto-save is on, both when the window loads
        // and after each toggle.
        autoSaveCheckBox.State               = AppGlobals.Settings.AutoSave ? CheckBoxState.On : CheckBoxState.Off;
        autoSaveIntervalSpin.Sensitive       = AppGlobals.Settings.AutoSave;
        autoSaveCheckBox.Toggled            += ( sender, args ) => {
                                                   AppGlobals.Settings.AutoSave   = autoSaveCheckBox.State == CheckBoxState.On;
                                                   autoSaveIntervalSpin.Sensitive = AppGlobals.Settings.AutoSave;
                                               };
        // InitializeThemeSelector is called here, before the themeComboBox handlers further down
        // are attached.
        InitializeThemeSelector();
        // From here on, most boolean settings follow one pattern: the box shows On when the
        // setting is true, and a toggle stores whether the box is now On.
        showTooltipsCheckBox.State           = AppGlobals.Settings.ShowTooltips ? CheckBoxState.On : CheckBoxState.Off;
        showTooltipsCheckBox.Toggled        += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowTooltips = showTooltipsCheckBox.State == CheckBoxState.On;
                                               };
        confirmDeleteCheckBox.State          = AppGlobals.Settings.ConfirmDelete ? CheckBoxState.On : CheckBoxState.Off;
        confirmDeleteCheckBox.Toggled       += ( sender, args ) => {
                                                   AppGlobals.Settings.ConfirmDelete = confirmDeleteCheckBox.State == CheckBoxState.On;
                                               };
        showStatusBarCheckBox.State          = AppGlobals.Settings.ShowStatusBar ? CheckBoxState.On : CheckBoxState.Off;
        showStatusBarCheckBox.Toggled       += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowStatusBar = showStatusBarCheckBox.State == CheckBoxState.On;
                                               };
        // Turning animation off also disables the selection-animation box, so that sub-option
        // cannot be changed while its parent is off.
        animateCheckBox.State                = AppGlobals.Settings.Animate ? CheckBoxState.On : CheckBoxState.Off;
        animateCheckBox.Toggled             += ( sender, args ) => {
                                                   AppGlobals.Settings.Animate        = animateCheckBox.State == CheckBoxState.On;
                                                   animateSelectionCheckBox.Sensitive = AppGlobals.Settings.Animate;
                                               };
        // Sets both the stored state and the enabled state of the selection-animation box, so it
        // starts disabled when Animate is false.
        animateSelectionCheckBox.State       = AppGlobals.Settings.AnimateSelection ? CheckBoxState.On : CheckBoxState.Off;
        animateSelectionCheckBox.Sensitive   = AppGlobals.Settings.Animate;
        animateSelectionCheckBox.Toggled    += ( sender, args ) => {
                                                   AppGlobals.Settings.AnimateSelection = animateSelectionCheckBox.State == CheckBoxState.On;
                                               };
        showIconsCheckBox.State              = AppGlobals.Settings.ShowIcons ? CheckBoxState.On : CheckBoxState.Off;
        showIconsCheckBox.Toggled           += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowIcons = showIconsCheckBox.State == CheckBoxState.On;
                                               };
        showNotesIndicatorCheckBox.State     = AppGlobals.Settings.ShowNotesIndicator ? CheckBoxState.On : CheckBoxState.Off;
        showNotesIndicatorCheckBox.Toggled  += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowNotesIndicator = showNotesIndicatorCheckBox.State == CheckBoxState.On;
                                               };
        wrapLabelsCheckBox.State             = AppGlobals.Settings.WrapLabels ? CheckBoxState.On : CheckBoxState.Off;
        wrapLabelsCheckBox.Toggled          += ( sender, args ) => {
                                                   AppGlobals.Settings.WrapLabels = wrapLabelsCheckBox.State == CheckBoxState.On;
                                               };
        // When FeatureFlags.BetaFeatures is false, this box gets neither its state nor its handler
        // here.
        if (FeatureFlags.BetaFeatures) {
            betaUpdatesCheckBox.State    = AppGlobals.Settings.BetaUpdates ? CheckBoxState.On : CheckBoxState.Off;
            betaUpdatesCheckBox.Toggled += ( sender, args ) => {
                                               AppGlobals.Settings.BetaUpdates = betaUpdatesCheckBox.State == CheckBoxState.On;
                                           };
        }

        // Shadows affect rendering, so the active view's renderer is invalidated, but only when
        // MainWindow.ActiveView is not null.
        showShadowsCheckBox.State            = AppGlobals.Settings.ShowShadows ? CheckBoxState.On : CheckBoxState.Off;
        showShadowsCheckBox.Toggled         += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowShadows = showShadowsCheckBox.State == CheckBoxState.On;
                                                   if (MainWindow.ActiveView != null)
                                                       MainWindow.ActiveView.Renderer.Invalidate();
                                                   // The soft-shadow option only takes effect with
                                                   // shadows on, so its box is disabled whenever
                                                   // ShowShadows is false.
                                                   softShadowsCheckBox.Sensitive = AppGlobals.Settings.ShowShadows;
                                               };
        softShadowsCheckBox.State            = AppGlobals.Settings.SoftShadows ? CheckBoxState.On : CheckBoxState.Off;
        // Applies the same dependency when the window loads, so soft shadows start disabled when
        // shadows are off.
        softShadowsCheckBox.Sensitive        = AppGlobals.Settings.ShowShadows;
        softShadowsCheckBox.Toggled         += ( sender, args ) => {
                                                   AppGlobals.Settings.SoftShadows = softShadowsCheckBox.State == CheckBoxState.On;
                                                   if (MainWindow.ActiveView != null)
                                                       MainWindow.ActiveView.Renderer.Invalidate();
                                               };
        showLinkLabelsCheckBox.State         = AppGlobals.Settings.ShowLinkLabels ? CheckBoxState.On : CheckBoxState.Off;
        showLinkLabelsCheckBox.Toggled      += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowLinkLabels = showLinkLabelsCheckBox.State == CheckBoxState.On;
                                               };
        showTagsCheckBox.State               = AppGlobals.Settings.ShowTags ? CheckBoxState.On : CheckBoxState.Off;
        showTagsCheckBox.Toggled            += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowTags = showTagsCheckBox.State == CheckBoxState.On;
                                               };
        showAttachmentsCheckBox.State        = AppGlobals.Settings.ShowAttachments ? CheckBoxState.On : CheckBoxState.Off;
        showAttachmentsCheckBox.Toggled     += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowAttachments = showAttachmentsCheckBox.State == CheckBoxState.On;
                                               };
        openLinksInBrowserCheckBox.State     = AppGlobals.Settings.OpenLinksInBrowser ? CheckBoxState.On : CheckBoxState.Off;
        openLinksInBrowserCheckBox.Toggled  += ( sender, args ) => {
                                                   AppGlobals.Settings.OpenLinksInBrowser = openLinksInBrowserCheckBox.State == CheckBoxState.On;
                                               };
        // The box is loaded from HighlightSearchResults. The handler publishes a
        // DisplayToggleEvent with HighlightToggled and does not assign the setting itself.
        highlightSearchCheckBox.State        = AppGlobals.Settings.HighlightSearchResults ? CheckBoxState.On : CheckBoxState.Off;
        highlightSearchCheckBox.Toggled     += ( sender, args ) => {
                                                   // The event type is spelled with its full namespace,
                                                   // and the payload is a SettingChange carrying the
                                                   // kind of change.
                                                   EventBus.GetEvent<WelreLio.Windows.Messages.DisplayToggleEvent>()
                                                           .Publish(new SettingChange(SettingChangeKind.HighlightToggled));
                                               };
        autoTagCheckBox.State                = AppGlobals.Settings.AutoTag ? CheckBoxState.On : CheckBoxState.Off;
        // After storing the new value, every window returned by MainWindow.GetBrainWindows is told
        // about the change through OnAutoTagChanged(false).
        autoTagCheckBox.Toggled             += ( sender, args ) => {
                                                   AppGlobals.Settings.AutoTag = autoTagCheckBox.State == CheckBoxState.On;

                                                   foreach (var window in MainWindow.GetBrainWindows())
                                                       window.OnAutoTagChanged(false);
                                               };
        // Like the beta box, this box is only loaded and hooked up when FeatureFlags.Experimental
        // is set.
        if (FeatureFlags.Experimental) {
            experimentalCheckBox.State    = AppGlobals.Settings.ExperimentalFeatures ? CheckBoxState.On : CheckBoxState.Off;
            experimentalCheckBox.Toggled += ( sender, args ) => {
                                                AppGlobals.Settings.ExperimentalFeatures = experimentalCheckBox.State == CheckBoxState.On;
                                            };
        }

        showWelcomeCheckBox.State            = AppGlobals.Settings.ShowWelcome ? CheckBoxState.On : CheckBoxState.Off;
        showWelcomeCheckBox.Toggled         += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowWelcome = showWelcomeCheckBox.State == CheckBoxState.On;
                                               };
        checkForUpdatesCheckBox.State        = AppGlobals.Settings.CheckForUpdates ? CheckBoxState.On : CheckBoxState.Off;
        checkForUpdatesCheckBox.Toggled     += ( sender, args ) => {
                                                   AppGlobals.Settings.CheckForUpdates = checkForUpdatesCheckBox.State == CheckBoxState.On;
                                               };
        sendUsageStatsCheckBox.State         = AppGlobals.Settings.SendUsageStatistics ? CheckBoxState.On : CheckBoxState.Off;
        sendUsageStatsCheckBox.Toggled      += ( sender, args ) => {
                                                   AppGlobals.Settings.SendUsageStatistics = sendUsageStatsCheckBox.State == CheckBoxState.On;
                                               };
        restoreSessionCheckBox.State         = AppGlobals.Settings.RestoreSession ? CheckBoxState.On : CheckBoxState.Off;
        restoreSessionCheckBox.Toggled      += ( sender, args ) => {
                                                   AppGlobals.Settings.RestoreSession = restoreSessionCheckBox.State == CheckBoxState.On;
                                               };
        // The entry is filled from CustomDateFormat even when custom formats are off, so turning
        // the option on shows the last stored format.
        customDateFormatCheckBox.State       = AppGlobals.Settings.UseCustomDateFormat ? CheckBoxState.On : CheckBoxState.Off;
        dateFormatEntry.Text                 = AppGlobals.Settings.CustomDateFormat;
        // The three format controls are hidden by setting Opacity to 0 rather than by removing
        // them. They stay in the layout, just transparent.
        if (!AppGlobals.Settings.UseCustomDateFormat) {
            dateFormatLabel.Opacity     = 0;
            dateFormatEntry.Opacity     = 0;
            dateFormatHelpLabel.Opacity = 0;
        }
        // Toggling the option stores the flag, makes the three format controls opaque or
        // transparent, and refreshes the preview to match.
        customDateFormatCheckBox.Toggled    += ( sender, args ) => {
                                                   var enabled = customDateFormatCheckBox.State == CheckBoxState.On;
                                                   AppGlobals.Settings.UseCustomDateFormat = enabled;
                                                   dateFormatLabel.Opacity     = enabled ? 1 : 0;
                                                   dateFormatEntry.Opacity     = enabled ? 1 : 0;
                                                   dateFormatHelpLabel.Opacity = enabled ? 1 : 0;
                                                   UpdateDateFormatPreview();
                                               };
        // Only text accepted by DateFormats.IsValidFormat is stored. While the user types an
        // invalid format, the entry keeps the text but the setting keeps the last valid value; the
        // preview is refreshed either way.
        dateFormatEntry.Changed             += ( sender, args ) => {
                                                   if (WelreLio.Text.DateFormats.IsValidFormat(dateFormatEntry.Text))
                                                       AppGlobals.Settings.CustomDateFormat = dateFormatEntry.Text;
                                                   UpdateDateFormatPreview();
                                               };
        // Fills the preview once for the loaded state, since neither handler above has run yet.
        UpdateDateFormatPreview();
        compactLayoutCheckBox.State          = AppGlobals.Settings.CompactLayout ? CheckBoxState.On : CheckBoxState.Off;
        compactLayoutCheckBox.Toggled       += ( sender, args ) => {
                                                   AppGlobals.Settings.CompactLayout = compactLayoutCheckBox.State == CheckBoxState.On;
                                                   // Compact layout changes the window's layout
                                                   // directly through ApplyLayoutSettings, not by
                                                   // redrawing views.
                                                   ApplyLayoutSettings();
                                               };
        // Records the theme settings as they were when the window bound its controls, before any
        // handler here can change them.
        initialUseSystemTheme = AppGlobals.Settings.UseSystemTheme;
        initialDarkMode       = AppGlobals.Settings.DarkMode;
        // The combo has two meanings for its indexes depending on platform support. Without
        // system-theme support, index 0 is light and 1 is dark, so a stored DarkMode of true
        // selects index 1.
        if (!AppGlobals.Platform.SupportsSystemTheme()) {
            themeComboBox.SelectedIndex     = AppGlobals.Settings.DarkMode ? 1 : 0;
            themeComboBox.SelectionChanged += ( sender, args ) => {
                                                  // Only DarkMode is written on this path;
                                                  // UseSystemTheme is not assigned.
                                                  AppGlobals.Settings.DarkMode = themeComboBox.SelectedIndex == 1;
                                              };
        } else {
            // With system-theme support there are three choices: 0 follows the system, 1 is light
            // and 2 is dark. UseSystemTheme takes priority, so it selects 0 whatever DarkMode
            // holds.
            if (AppGlobals.Settings.UseSystemTheme)
                themeComboBox.SelectedIndex = 0;
            else
                themeComboBox.SelectedIndex = AppGlobals.Settings.DarkMode ? 2 : 1;
            themeComboBox.SelectionChanged += ( sender, args ) => {
                                                  // Choosing index 0 sets UseSystemTheme and returns
                                                  // early, leaving DarkMode as it was. Choosing 1 or 2
                                                  // clears UseSystemTheme and sets DarkMode to true
                                                  // only for 2.
                                                  if (themeComboBox.SelectedIndex == 0) {
                                                      AppGlobals.Settings.UseSystemTheme = true;
                                                      return;
                                                  }
                                                  AppGlobals.Settings.UseSystemTheme = false;
                                                  AppGlobals.Settings.DarkMode       = themeComboBox.SelectedIndex == 2;
                                              };
        }
        // Records the starting HighDpi value in the same way as the theme values above.
        initialHighDpi                       = AppGlobals.Settings.HighDpi;
        highDpiCheckBox.State                = AppGlobals.Settings.HighDpi ? CheckBoxState.On : CheckBoxState.Off;
        highDpiCheckBox.Toggled             += ( sender, args ) => {
                                                   AppGlobals.Settings.HighDpi = highDpiCheckBox.State == CheckBoxState.On;
                                               };
        smoothFontsCheckBox.State            = AppGlobals.Settings.SmoothFonts ? CheckBoxState.On : CheckBoxState.Off;
        smoothFontsCheckBox.Toggled         += ( sender, args ) => {
                                                   AppGlobals.Settings.SmoothFonts = smoothFontsCheckBox.State == CheckBoxState.On;
                                                   // Font smoothing, grid, gates and link colouring
                                                   // each call RedrawAllViews after storing the flag.
                                                   RedrawAllViews();
                                               };
        showSidebarCheckBox.State            = AppGlobals.Settings.ShowSidebar ? CheckBoxState.On : CheckBoxState.Off;
        showSidebarCheckBox.Toggled         += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowSidebar = showSidebarCheckBox.State == CheckBoxState.On;
                                                   ApplyLayoutSettings();
                                               };
        singleClickActivateCheckBox.State    = AppGlobals.Settings.SingleClickActivate ? CheckBoxState.On : CheckBoxState.Off;
        singleClickActivateCheckBox.Toggled += ( sender, args ) => {
                                                   AppGlobals.Settings.SingleClickActivate = singleClickActivateCheckBox.State == CheckBoxState.On;
                                               };
        showGridCheckBox.State               = AppGlobals.Settings.ShowGrid ? CheckBoxState.On : CheckBoxState.Off;
        showGridCheckBox.Toggled            += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowGrid = showGridCheckBox.State == CheckBoxState.On;
                                                   RedrawAllViews();
                                               };
        showGatesCheckBox.State              = AppGlobals.Settings.ShowGates ? CheckBoxState.On : CheckBoxState.Off;
        showGatesCheckBox.Toggled           += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowGates = showGatesCheckBox.State == CheckBoxState.On;
                                                   RedrawAllViews();
                                               };
        colorLinksCheckBox.State             = AppGlobals.Settings.ColorLinks ? CheckBoxState.On : CheckBoxState.Off;
        colorLinksCheckBox.Toggled          += ( sender, args ) => {
                                                   AppGlobals.Settings.ColorLinks = colorLinksCheckBox.State == CheckBoxState.On;
                                                   RedrawAllViews();
                                               };
        showThoughtTypesCheckBox.State       = AppGlobals.Settings.ShowThoughtTypes ? CheckBoxState.On : CheckBoxState.Off;
        showThoughtTypesCheckBox.Toggled    += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowThoughtTypes = showThoughtTypesCheckBox.State == CheckBoxState.On;
                                                   // Thought-type display refreshes the renderer of
                                                   // each view returned by
                                                   // MainWindow.GetViews(Guid.Empty), passing true to
                                                   // Refresh.
                                                   foreach (var view in MainWindow.GetViews(Guid.Empty))
                                                       view.Renderer.Refresh(true);
                                               };
        // The combo index is the numeric value of the LinkStyle enum, so the item order must match
        // the enum's values for the cast in the handler to pick the right style.
        linkStyleComboBox.SelectedIndex      = (int) AppGlobals.Settings.LinkStyle;
        linkStyleComboBox.SelectionChanged  += ( sender, args ) => {
                                                   AppGlobals.Settings.LinkStyle = (WelreLio.Rendering.LinkStyle) linkStyleComboBox.SelectedIndex;
                                                   // A link-style change calls ResetLayout on each
                                                   // view's renderer, not just a redraw.
                                                   foreach (var view in MainWindow.GetViews(Guid.Empty))
                                                       view.Renderer.ResetLayout();
                                               };
        // Maps the index to the TextQuality enum in the same way, with no view refresh after the
        // change.
        textQualityComboBox.SelectedIndex    = (int) AppGlobals.Settings.TextQuality;
        textQualityComboBox.SelectionChanged += ( sender, args ) => {
                                                    AppGlobals.Settings.TextQuality = (Ixlerio.TextQuality) textQualityComboBox.SelectedIndex;
                                                };
        // The font combo is matched by item and read back through SelectedText, so the stored
        // family is the displayed text of the chosen item.
        fontComboBox.SelectedItem            = AppGlobals.Settings.FontFamily;
        fontComboBox.SelectionChanged       += ( sender, args ) => {
                                                   AppGlobals.Settings.FontFamily = fontComboBox.SelectedText;
                                               };
        // The stored DayFirst flag chooses between two translated labels. Whichever one is passed
        // becomes the selected item.
        dateOrderComboBox.SelectedItem       = AppGlobals.Settings.DayFirst
                                                   ? Localization.Translate(DecodeText("4\u001E\u001Féãô´ñÚÊÐØ¶®¼º\u0085\u0094À¹\u009DjoazAWK", ""), 0, false)
                                                   : Localization.Translate(DecodeText("", "QDÂõ]ÔÔ"), 0, false);
        dateOrderComboBox.SelectionChanged  += ( sender, args ) => {
                                                   // DayFirst becomes true only when the selected text
                                                   // equals the translated string given here; any other
                                                   // selection stores false.
                                                   AppGlobals.Settings.DayFirst =
                                                       dateOrderComboBox.SelectedText == Localization.Translate(DecodeText("", ""), 0, false);
                                               };
        // LinkThickness is mapped by index to the LineWeight enum, so its items must follow that
        // enum's order.
        linkThicknessComboBox.SelectedIndex  = (int) AppGlobals.Settings.LinkThickness;
        linkThicknessComboBox.SelectionChanged += ( sender, args ) => {
                                                      AppGlobals.Settings.LinkThickness = (WelreLio.Rendering.LineWeight) linkThicknessComboBox.SelectedIndex;
                                                  };
        if (FeatureFlags.Experimental) {
            // The box is inverted against the setting: it shows On when ModernLayout is false, and
            // checking it stores ModernLayout as false.
            classicLayoutCheckBox.State    = !AppGlobals.Settings.ModernLayout ? CheckBoxState.On : CheckBoxState.Off;
            classicLayoutCheckBox.Toggled += ( sender, args ) => {
                                                 AppGlobals.Settings.ModernLayout = !(classicLayoutCheckBox.State == CheckBoxState.On);
                                                 RedrawAllViews();
                                             };
        }

        // Parent and child spacing both map combo indexes onto the Spacing enum and redraw every
        // view after a change.
        parentSpacingComboBox.SelectedIndex    = (int) AppGlobals.Settings.ParentSpacing;
        parentSpacingComboBox.SelectionChanged += ( sender, args ) => {
                                                      AppGlobals.Settings.ParentSpacing = (WelreLio.Rendering.Spacing) parentSpacingComboBox.SelectedIndex;
                                                      RedrawAllViews();
                                                  };
        childSpacingComboBox.SelectedIndex     = (int) AppGlobals.Settings.ChildSpacing;
        childSpacingComboBox.SelectionChanged += ( sender, args ) => {
                                                     AppGlobals.Settings.ChildSpacing = (WelreLio.Rendering.Spacing) childSpacingComboBox.SelectedIndex;
                                                     RedrawAllViews();
                                                 };
        // Declared here but first assigned in the server section further down.
        object selectedServer;
        // Maps the stored alignment onto one of three item objects. A value with no case here
        // leaves the combo's selection as it was.
        switch (AppGlobals.Settings.LabelAlignment) {
            case DisplayOptions.LabelAlignment.Left:
                labelAlignmentComboBox.SelectedItem = leftAlignedItem;
                break;
            case DisplayOptions.LabelAlignment.Center:
                labelAlignmentComboBox.SelectedItem = centeredItem;
                break;
            case DisplayOptions.LabelAlignment.Right:
                labelAlignmentComboBox.SelectedItem = rightAlignedItem;
                break;
        }

        labelAlignmentComboBox.SelectionChanged += ( sender, args ) => {
            // Tests Right, then Center, then Left with Equals on the selected item. If none
            // matches, LabelAlignment is not changed.
            if (labelAlignmentComboBox.SelectedItem.Equals(rightAlignedItem))
                AppGlobals.Settings.LabelAlignment = DisplayOptions.LabelAlignment.Right;
            else if (labelAlignmentComboBox.SelectedItem.Equals(centeredItem))
                AppGlobals.Settings.LabelAlignment = DisplayOptions.LabelAlignment.Center;
            else if (labelAlignmentComboBox.SelectedItem.Equals(leftAlignedItem))
                AppGlobals.Settings.LabelAlignment = DisplayOptions.LabelAlignment.Left;
        };

        // Direction is one boolean shown as one of two items: VerticalLayout true selects
        // verticalLayoutItem, otherwise horizontalLayoutItem.
        layoutDirectionComboBox.SelectedItem = AppGlobals.Settings.VerticalLayout ? verticalLayoutItem : horizontalLayoutItem;
        layoutDirectionComboBox.SelectionChanged += ( sender, args ) => {
                                                        AppGlobals.Settings.VerticalLayout =
                                                            layoutDirectionComboBox.SelectedItem.Equals(verticalLayoutItem);
                                                    };

        // The three translated labels are computed once and captured by the handler below, which
        // compares the selected item's text against these same strings.
        var offOption                = Localization.Translate(DecodeText("", ""), 0, false);
        var spellingOption           = Localization.Translate(DecodeText("\u0085¡®º²\u0083Å¢\u008BdnjdxJHWJn\u0006\"\"=\u001A\u0019", "UL\u0091\u008EõD\u000B"), 0, false);
        var spellingAndGrammarOption = Localization.Translate(DecodeText("\u00160\u0001\u000B\u0001\u0012RÓøôþúÔÈÚØ§ºþ\u0098°\u0089\u0095µ\u0088glEgzDXVI", "õQô\u0016\u0083@W"), 0, false);
        // Two settings are encoded as three choices. SpellCheck false selects the off option
        // whatever GrammarCheck holds; SpellCheck true with GrammarCheck false selects spelling
        // only; both true selects spelling and grammar.
        if (!AppGlobals.Settings.SpellCheck)
            spellCheckComboBox.SelectedItem = offOption;
        else if (!AppGlobals.Settings.GrammarCheck)
            spellCheckComboBox.SelectedItem = spellingOption;
        else
            spellCheckComboBox.SelectedItem = spellingAndGrammarOption;
        spellCheckComboBox.SelectionChanged += ( sender, args ) => {
                                                   // Compares the selected item's ToString text with
                                                   // the captured labels. Each branch sets both flags,
                                                   // so grammar checking is never stored as on while
                                                   // spelling is off.
                                                   var choice = spellCheckComboBox.SelectedItem.ToString();
                                                   if (choice == spellingOption) {
                                                       AppGlobals.Settings.SpellCheck   = true;
                                                       AppGlobals.Settings.GrammarCheck = false;
                                                   } else if (choice == spellingAndGrammarOption) {
                                                       AppGlobals.Settings.SpellCheck   = true;
                                                       AppGlobals.Settings.GrammarCheck = true;
                                                   } else if (choice == offOption) {
                                                       AppGlobals.Settings.SpellCheck   = false;
                                                       AppGlobals.Settings.GrammarCheck = false;
                                                   }
                                               };

        // If the stored IconSize text is not one of the combo's items, it is reset to the name of
        // DisplayOptions.IconSize.Large before selection, so the stored value is replaced on load.
        if (!iconSizeComboBox.Items.Contains(AppGlobals.Settings.IconSize))
            AppGlobals.Settings.IconSize = DisplayOptions.IconSize.Large.ToString();
        iconSizeComboBox.SelectedItem        = AppGlobals.Settings.IconSize;
        iconSizeComboBox.SelectionChanged   += ( sender, args ) => {
                                                   // Stores the item's text, the same string form that
                                                   // the Contains check above looks for.
                                                   AppGlobals.Settings.IconSize = iconSizeComboBox.SelectedItem.ToString();
                                               };
        // The tray-icon box is checked for null and, when it is null, left without state or
        // handler, unlike the other boxes here.
        if (trayIconCheckBox != null) {
            trayIconCheckBox.State    = AppGlobals.Settings.ShowTrayIcon ? CheckBoxState.On : CheckBoxState.Off;
            trayIconCheckBox.Toggled += ( sender, args ) => {
                                            AppGlobals.Settings.ShowTrayIcon = trayIconCheckBox.State == CheckBoxState.On;
                                        };
        }

        // Records the starting LaunchAtLogin value before its handler can change it.
        initialLaunchAtLogin                 = AppGlobals.Settings.LaunchAtLogin;
        launchAtLoginCheckBox.State          = AppGlobals.Settings.LaunchAtLogin ? CheckBoxState.On : CheckBoxState.Off;
        launchAtLoginCheckBox.Toggled       += ( sender, args ) => {
                                                   AppGlobals.Settings.LaunchAtLogin = launchAtLoginCheckBox.State == CheckBoxState.On;
                                                   // The setting is written first and then applied
                                                   // right away through AppGlobals.Platform, so login
                                                   // registration follows each toggle without waiting
                                                   // for a save.
                                                   AppGlobals.Platform.ApplyLaunchAtLogin(AppGlobals.Settings.LaunchAtLogin);
                                               };
        // Records the starting HardwareAcceleration value; the toggle only stores the new flag.
        initialHardwareAcceleration          = AppGlobals.Settings.HardwareAcceleration;
        hardwareAccelerationCheckBox.State   = AppGlobals.Settings.HardwareAcceleration ? CheckBoxState.On : CheckBoxState.Off;
        hardwareAccelerationCheckBox.Toggled += ( sender, args ) => {
                                                    AppGlobals.Settings.HardwareAcceleration = hardwareAccelerationCheckBox.State == CheckBoxState.On;
                                                };
        showThoughtCountsCheckBox.State      = AppGlobals.Settings.ShowThoughtCounts ? CheckBoxState.On : CheckBoxState.Off;
        showThoughtCountsCheckBox.Toggled   += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowThoughtCounts = showThoughtCountsCheckBox.State == CheckBoxState.On;
                                                   // This toggle both updates the restart notice and
                                                   // redraws every view.
                                                   UpdateRestartNotice();
                                                   RedrawAllViews();
                                               };
        dimUnrelatedCheckBox.State           = AppGlobals.Settings.DimUnrelated ? CheckBoxState.On : CheckBoxState.Off;
        dimUnrelatedCheckBox.Toggled        += ( sender, args ) => {
                                                   AppGlobals.Settings.DimUnrelated = dimUnrelatedCheckBox.State == CheckBoxState.On;
                                                   RedrawAllViews();
                                               };
        // The combo index is the language's position in Localization.SupportedLanguages, so the
        // combo items must be in the same order as that list. IndexOf returns -1 for a stored
        // language not in the list.
        initialLanguage                      = AppGlobals.Settings.Language;
        languageComboBox.SelectedIndex       = Localization.SupportedLanguages.IndexOf(AppGlobals.Settings.Language);
        languageComboBox.SelectionChanged   += ( sender, args ) => {
                                                   // Reads the language back by index from the same
                                                   // list, which keeps the stored value one of the
                                                   // supported languages.
                                                   AppGlobals.Settings.Language = Localization.SupportedLanguages[languageComboBox.SelectedIndex];
                                               };
        // The spell-check language follows the same pattern, indexing
        // SpellCheckDictionaries.Available for both display and write-back.
        initialSpellCheckLanguage            = AppGlobals.Settings.SpellCheckLanguage;
        spellLanguageComboBox.SelectedIndex  = Ixlerio.SpellCheckDictionaries.Available.IndexOf(AppGlobals.Settings.SpellCheckLanguage);
        spellLanguageComboBox.SelectionChanged += ( sender, args ) => {
                                                      AppGlobals.Settings.SpellCheckLanguage =
                                                          Ixlerio.SpellCheckDictionaries.Available[spellLanguageComboBox.SelectedIndex];
                                                  };
        // The entry shows the current data folder from AppGlobals.GetDataFolder.
        dataFolderEntry.Text                 = AppGlobals.GetDataFolder();
        changeDataFolderButton.Clicked      += ( sender, args ) => {
                                                   // A confirmation dialog runs first. The folder
                                                   // picker opens only if the answer text equals the
                                                   // translated label compared here.
                                                   if (AppGlobals.Dialogs.Ask(
                                                           Localization.Translate(DecodeText("", "ô'á¼\u001D³>"), 0, false),
                                                           Localization.Translate(DecodeText("\r962\n\u000B]*óíéóïÁÅÑÜ³é\u008D½½\u008D\u008D\u0094«th|t{Ff^[^2$;55\u0008\u0002\u0019\u0017ëë", "GÄ\u008B±\u008D¾"), 1, false),
                                                           new[] {
                                                               Localization.Translate(DecodeText("\0<$#1\u000BB0\u001Bïëêú", "6ªÝ\u0083"), 0, false),
                                                               Localization.Translate(DecodeText("ÈäìëÉÃ\u009Aô\u0089", "\u0087YÎÚ\u00047OìQ"), 0, false)
                                                           }) == Localization.Translate(DecodeText("®\u0086\u008Evf~9Qn", "ÕboE\u0018YÉ"), 0, false)) {
                                                       // If the user cancels the folder dialog, Run returns
                                                       // false and the handler returns without moving
                                                       // anything.
                                                       var dialog = new SelectFolderDialog(Localization.Translate(DecodeText("ºolxtE\u0007`E[#)!?\u000F\u000B\n\u0005S×îþüÃÓìÇÝª¤¢\u009E°\u008A\u0089\u0091\u0089GcptpAy]O.,", "¼í\u0097¼\u001C/ÄF"), 0, false));
                                                       if (!dialog.Run(MainWindow.MainFrame))
                                                           return;

                                                       // RelocateDataFolder receives the chosen folder with
                                                       // false as its second argument. dataFolderEntry is
                                                       // not updated by this handler.
                                                       AppGlobals.RelocateDataFolder(dialog.Folder, false);
                                                   }
                                               };
        // Records the starting custom path. The entry, however, shows
        // AppGlobals.Configuration.FilePath, the file currently in use.
        initialConfigPath                    = AppGlobals.Settings.CustomConfigPath;
        configPathEntry.Text                 = AppGlobals.Configuration.FilePath;
        browseConfigButton.Clicked          += ( sender, args ) => {
                                                   // The config location is chosen as a folder; a fixed
                                                   // file name is appended to it to form the stored
                                                   // path.
                                                   var dialog = new SelectFolderDialog(Localization.Translate(DecodeText("", ""), 0, false));
                                                   if (!dialog.Run(MainWindow.MainFrame))
                                                       return;
                                                   // Path.Combine joins the chosen folder and the fixed
                                                   // name with the platform's separator.
                                                   var filename = System.IO.Path.Combine(dialog.Folder, DecodeText("$\u0015óãæøú", ""));
                                                   configPathEntry.Text                 = filename;
                                                   // Storing a non-null CustomConfigPath is what the
                                                   // default-config box treats as not using the
                                                   // default. This handler does not change that box's
                                                   // state.
                                                   AppGlobals.Settings.CustomConfigPath = filename;
                                               };
        // The default-config box is On exactly when no custom path is stored (null).
        defaultConfigCheckBox.State          = AppGlobals.Settings.CustomConfigPath == null ? CheckBoxState.On : CheckBoxState.Off;
        // Sets the visibility of the path controls for the loaded state before the box's handler
        // exists.
        UpdateConfigPathVisibility();
        defaultConfigCheckBox.Toggled       += ( sender, args ) => {
                                                   // Turning the box on clears a stored custom path.
                                                   // Turning it off asks for confirmation, and when the
                                                   // answer matches the compared label the box is set
                                                   // back to On. The custom path itself is only set by
                                                   // the browse button.
                                                   if (defaultConfigCheckBox.State == CheckBoxState.On
                                                       && AppGlobals.Settings.CustomConfigPath != null)
                                                       AppGlobals.Settings.CustomConfigPath = null;
                                                   else if (defaultConfigCheckBox.State == CheckBoxState.Off
                                                            && AppGlobals.Dialogs.Ask(
                                                                Localization.Translate(DecodeText("", ""), 0, false),
                                                                Localization.Translate(DecodeText("&\0\u0011\u001B\u0011â¢ÃèÄÎÊÄØª¨·ªÎ¤\u0086\u0094\u0092cnEvRLG[[\u0007##=<\u0012\u0002\u0006\u0002Õèâù÷ËË", "qÄ¸s\"èÊ"), 1, false),
                                                                new[] {
                                                                    Localization.Translate(DecodeText("³\u008Dtsa{2`K_[Z*", "¹!ö \u0084¢1@\u0089,éó¿§\u0098"), 0, false),
                                                                    Localization.Translate(DecodeText("", "Ó}ÇÂ%a\u0095h"), 0, false)
                                                                }) == Localization.Translate(DecodeText("", "wc|ÉÏ"), 0, false))
                                                       defaultConfigCheckBox.State = CheckBoxState.On;

                                                   // Runs after either branch, so the path controls
                                                   // always follow the box's final state.
                                                   UpdateConfigPathVisibility();
                                               };
        useProxyCheckBox.State               = AppGlobals.Settings.UseProxy ? CheckBoxState.On : CheckBoxState.Off;
        // Every proxy change stores its value and then calls AppGlobals.Network.SettingsChanged.
        // The network layer is notified on each change, including each keystroke in the text
        // entries.
        useProxyCheckBox.Toggled            += ( sender, args ) => {
                                                   AppGlobals.Settings.UseProxy = useProxyCheckBox.State == CheckBoxState.On;
                                                   // Enabling the proxy or its authentication changes
                                                   // which proxy controls apply, so UpdateProxyControls
                                                   // runs before the network is notified.
                                                   UpdateProxyControls();
                                                   AppGlobals.Network.SettingsChanged();
                                               };
        proxyAuthCheckBox.State              = AppGlobals.Settings.ProxyRequiresAuth ? CheckBoxState.On : CheckBoxState.Off;
        proxyAuthCheckBox.Toggled           += ( sender, args ) => {
                                                   AppGlobals.Settings.ProxyRequiresAuth = proxyAuthCheckBox.State == CheckBoxState.On;
                                                   UpdateProxyControls();
                                                   AppGlobals.Network.SettingsChanged();
                                               };
        proxyHostEntry.Text                  = AppGlobals.Settings.ProxyHost;
        proxyHostEntry.Changed              += ( sender, args ) => {
                                                   AppGlobals.Settings.ProxyHost = proxyHostEntry.Text;
                                                   AppGlobals.Network.SettingsChanged();
                                               };
        // The port is stored as the raw entry text, with no numeric parsing here.
        proxyPortEntry.Text                  = AppGlobals.Settings.ProxyPort;
        proxyPortEntry.Changed              += ( sender, args ) => {
                                                   AppGlobals.Settings.ProxyPort = proxyPortEntry.Text;
                                                   AppGlobals.Network.SettingsChanged();
                                               };
        proxyUserEntry.Text                  = AppGlobals.Settings.ProxyUser;
        proxyUserEntry.Changed              += ( sender, args ) => {
                                                   AppGlobals.Settings.ProxyUser = proxyUserEntry.Text;
                                                   AppGlobals.Network.SettingsChanged();
                                               };
        // The password entry uses its Password property for both loading and storing, not Text.
        proxyPasswordEntry.Password          = AppGlobals.Settings.ProxyPassword;
        proxyPasswordEntry.Changed          += ( sender, args ) => {
                                                   AppGlobals.Settings.ProxyPassword = proxyPasswordEntry.Password;
                                                   AppGlobals.Network.SettingsChanged();
                                               };
        // Sets the proxy controls for the loaded state after all proxy handlers are attached.
        UpdateProxyControls();
        // Finds the one server item whose Url matches the stored URL. SingleOrDefault throws
        // InvalidOperationException if two items share that Url.
        selectedServer = serverComboBox.Items.SingleOrDefault(item => (item as ServerOption).Url == AppGlobals.Settings.ServerUrl);
        // If no item matches, the first item is chosen and its Url written back, so the stored URL
        // and the displayed server always agree after load.
        if (selectedServer == null) {
            selectedServer                = serverComboBox.Items[0];
            AppGlobals.Settings.ServerUrl = ((ServerOption) selectedServer).Url;
        }
        serverComboBox.SelectedItem          = selectedServer;
        serverComboBox.SelectionChanged     += ( sender, args ) => {
                                                   // The handler casts the selected item to
                                                   // ServerOption, so every server item is expected to
                                                   // be one.
                                                   AppGlobals.Settings.ServerUrl = ((ServerOption) serverComboBox.SelectedItem).Url;
                                               };
        // Records the starting local-server flag; toggling it updates the dependent controls and
        // notifies the network.
        initialUseLocalServer                = AppGlobals.Settings.UseLocalServer;
        useLocalServerCheckBox.State         = AppGlobals.Settings.UseLocalServer ? CheckBoxState.On : CheckBoxState.Off;
        useLocalServerCheckBox.Toggled      += ( sender, args ) => {
                                                   AppGlobals.Settings.UseLocalServer = useLocalServerCheckBox.State == CheckBoxState.On;
                                                   UpdateLocalServerControls();
                                                   AppGlobals.Network.SettingsChanged();
                                               };
        initialLocalServerAddress            = AppGlobals.Settings.LocalServerAddress;
        // The entry shows FormatServerAddress applied to the stored address, but the change
        // handler stores the raw entry text. After an edit, the stored value is whatever was
        // typed.
        localServerEntry.Text                = FormatServerAddress(AppGlobals.Settings.LocalServerAddress);
        localServerEntry.Changed            += ( sender, args ) => {
                                                   AppGlobals.Settings.LocalServerAddress = localServerEntry.Text;
                                                   AppGlobals.Network.SettingsChanged();
                                               };
        // Sets the local-server controls for the loaded state once both handlers are attached.
        UpdateLocalServerControls();

        // The combo items are matched as strings formatted with one decimal place: 0.5 becomes
        // "0.5" and 2 becomes "2.0". ToString and TryParse both use the current culture, so the
        // decimal separator round-trips.
        transitionTimeComboBox.SelectedItem  = AppGlobals.Settings.TransitionTime.ToString("0.0");
        transitionTimeComboBox.SelectionChanged += ( sender, args ) => {
                                                       float newTime;

                                                       // If the selected text does not parse, nothing is
                                                       // stored or pushed to views. When it parses, the new
                                                       // time is applied to each view's scene right away.
                                                       if (float.TryParse(transitionTimeComboBox.SelectedItem.ToString(), out newTime)) {
                                                           AppGlobals.Settings.TransitionTime = newTime;

                                                           foreach (var view in MainWindow.GetViews(Guid.Empty))
                                                               view.Renderer.Scene.TransitionTime = newTime;
                                                       }
                                                   };
        // The items are boxed values, so the cast in the handler needs each item to be a boxed
        // float exactly; any other boxed type would throw InvalidCastException.
        textScaleComboBox.SelectedItem       = AppGlobals.Settings.TextScale;
        textScaleComboBox.SelectionChanged  += ( sender, args ) => {
                                                   AppGlobals.Settings.TextScale = (float) textScaleComboBox.SelectedItem;
                                                   foreach (var view in MainWindow.GetViews(Guid.Empty))
                                                       view.Renderer.Scene.Rebuild();
                                               };
        // Sample-count items must be boxed ints for the unboxing cast in the handler. A change
        // calls UpdateSampling on each view's renderer.
        sampleCountComboBox.SelectedItem     = AppGlobals.Settings.SampleCount;
        sampleCountComboBox.SelectionChanged += ( sender, args ) => {
                                                    AppGlobals.Settings.SampleCount = (int) sampleCountComboBox.SelectedItem;
                                                    foreach (var view in MainWindow.GetViews(Guid.Empty))
                                                        view.Renderer.UpdateSampling();
                                                };
        // Render-backend items are unboxed to RenderBackendKind. A change only updates the restart
        // notice and does not touch open views.
        renderBackendComboBox.SelectedItem   = AppGlobals.Settings.RenderBackend;
        renderBackendComboBox.SelectionChanged += ( sender, args ) => {
                                                      AppGlobals.Settings.RenderBackend =
                                                          (WelreLio.Rendering.RenderBackendKind) renderBackendComboBox.SelectedItem;
                                                      UpdateRestartNotice();
                                                  };
        // A colour-profile change is applied to each view through ApplyColorProfile.
        colorProfileComboBox.SelectedItem    = AppGlobals.Settings.ColorProfile;
        colorProfileComboBox.SelectionChanged += ( sender, args ) => {
                                                     AppGlobals.Settings.ColorProfile = (Ixlerio.ColorProfileKind) colorProfileComboBox.SelectedItem;
                                                     foreach (var view in MainWindow.GetViews(Guid.Empty))
                                                         view.ApplyColorProfile();
                                                 };
        reduceMotionCheckBox.State           = AppGlobals.Settings.ReduceMotion ? CheckBoxState.On : CheckBoxState.Off;
        reduceMotionCheckBox.Toggled        += ( sender, args ) => {
                                                   AppGlobals.Settings.ReduceMotion = reduceMotionCheckBox.State == CheckBoxState.On;
                                               };
        showBackgroundCheckBox.State         = AppGlobals.Settings.ShowBackground ? CheckBoxState.On : CheckBoxState.Off;
        // Background visibility, link arrows and thought icons each rebuild every view's scene
        // after the flag is stored.
        showBackgroundCheckBox.Toggled      += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowBackground = showBackgroundCheckBox.State == CheckBoxState.On;
                                                   foreach (var view in MainWindow.GetViews(Guid.Empty))
                                                       view.Renderer.Scene.Rebuild();
                                               };
        rememberWindowSizeCheckBox.State     = AppGlobals.Settings.RememberWindowSize ? CheckBoxState.On : CheckBoxState.Off;
        rememberWindowSizeCheckBox.Toggled  += ( sender, args ) => {
                                                   AppGlobals.Settings.RememberWindowSize = rememberWindowSizeCheckBox.State == CheckBoxState.On;
                                               };
        pasteAsPlainTextCheckBox.State       = AppGlobals.Settings.PasteAsPlainText ? CheckBoxState.On : CheckBoxState.Off;
        pasteAsPlainTextCheckBox.Toggled    += ( sender, args ) => {
                                                   AppGlobals.Settings.PasteAsPlainText = pasteAsPlainTextCheckBox.State == CheckBoxState.On;
                                               };
        autoLinkUrlsCheckBox.State           = AppGlobals.Settings.AutoLinkUrls ? CheckBoxState.On : CheckBoxState.Off;
        autoLinkUrlsCheckBox.Toggled        += ( sender, args ) => {
                                                   AppGlobals.Settings.AutoLinkUrls = autoLinkUrlsCheckBox.State == CheckBoxState.On;
                                               };
        trimWhitespaceCheckBox.State         = AppGlobals.Settings.TrimWhitespace ? CheckBoxState.On : CheckBoxState.Off;
        trimWhitespaceCheckBox.Toggled      += ( sender, args ) => {
                                                   AppGlobals.Settings.TrimWhitespace = trimWhitespaceCheckBox.State == CheckBoxState.On;
                                               };
        // The backup boxes get no state in this method. UpdateBackupControls runs before either
        // backup handler is attached.
        UpdateBackupControls();
        autoBackupCheckBox.Toggled          += ( sender, args ) => {
                                                   // The setting is written only while the box is
                                                   // sensitive, so a toggle while it is disabled leaves
                                                   // AutoBackup unchanged.
                                                   if (autoBackupCheckBox.Sensitive) {
                                                       AppGlobals.Settings.AutoBackup = autoBackupCheckBox.State == CheckBoxState.On;
                                                       UpdateBackupControls();
                                                   }
                                               };
        backupOnExitCheckBox.Toggled        += ( sender, args ) => {
                                                   // Inverted mapping: a checked box stores
                                                   // SkipBackupOnExit as false. The backup controls are
                                                   // refreshed after each toggle.
                                                   AppGlobals.Settings.SkipBackupOnExit = !(backupOnExitCheckBox.State == CheckBoxState.On);
                                                   UpdateBackupControls();
                                               };
        useGpuCheckBox.State                 = AppGlobals.Settings.UseGpu ? CheckBoxState.On : CheckBoxState.Off;
        useGpuCheckBox.Toggled              += ( sender, args ) => {
                                                   // GPU and vsync toggles update the restart notice.
                                                   // Turning the GPU off also disables the vsync box,
                                                   // since vsync depends on it.
                                                   AppGlobals.Settings.UseGpu = useGpuCheckBox.State == CheckBoxState.On;
                                                   UpdateRestartNotice();
                                                   gpuVsyncCheckBox.Sensitive = AppGlobals.Settings.UseGpu;
                                               };
        gpuVsyncCheckBox.State               = AppGlobals.Settings.GpuVsync ? CheckBoxState.On : CheckBoxState.Off;
        // Applies the same dependency on load, so vsync starts disabled when UseGpu is false.
        gpuVsyncCheckBox.Sensitive           = AppGlobals.Settings.UseGpu;
        gpuVsyncCheckBox.Toggled            += ( sender, args ) => {
                                                   AppGlobals.Settings.GpuVsync = gpuVsyncCheckBox.State == CheckBoxState.On;
                                                   UpdateRestartNotice();
                                               };
        showMinimapCheckBox.State            = AppGlobals.Settings.ShowMinimap ? CheckBoxState.On : CheckBoxState.Off;
        showMinimapCheckBox.Toggled         += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowMinimap = showMinimapCheckBox.State == CheckBoxState.On;
                                               };
        showLinkArrowsCheckBox.State         = AppGlobals.Settings.ShowLinkArrows ? CheckBoxState.On : CheckBoxState.Off;
        showLinkArrowsCheckBox.Toggled      += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowLinkArrows = showLinkArrowsCheckBox.State == CheckBoxState.On;
                                                   foreach (var view in MainWindow.GetViews(Guid.Empty))
                                                       view.Renderer.Scene.Rebuild();
                                               };
        playSoundsCheckBox.State             = AppGlobals.Settings.PlaySounds ? CheckBoxState.On : CheckBoxState.Off;
        playSoundsCheckBox.Toggled          += ( sender, args ) => {
                                                   AppGlobals.Settings.PlaySounds = playSoundsCheckBox.State == CheckBoxState.On;
                                               };
        // Toolbar labels, the notes panel, the search panel and the timeline each update the
        // restart notice after storing the flag.
        showToolbarLabelsCheckBox.State      = AppGlobals.Settings.ShowToolbarLabels ? CheckBoxState.On : CheckBoxState.Off;
        showToolbarLabelsCheckBox.Toggled   += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowToolbarLabels = showToolbarLabelsCheckBox.State == CheckBoxState.On;
                                                   UpdateRestartNotice();
                                               };
        // The clock format is one boolean shown as one of two items and read back with Equals
        // against twentyFourHourItem.
        clockFormatComboBox.SelectedItem     = AppGlobals.Settings.Use24HourClock ? twentyFourHourItem : twelveHourItem;
        clockFormatComboBox.SelectionChanged += ( sender, args ) => {
                                                    AppGlobals.Settings.Use24HourClock = clockFormatComboBox.SelectedItem.Equals(twentyFourHourItem);
                                                };
        highlightCurrentCheckBox.State       = AppGlobals.Settings.HighlightCurrent ? CheckBoxState.On : CheckBoxState.Off;
        highlightCurrentCheckBox.Toggled    += ( sender, args ) => {
                                                   AppGlobals.Settings.HighlightCurrent = highlightCurrentCheckBox.State == CheckBoxState.On;
                                               };
        openInNewTabCheckBox.State           = AppGlobals.Settings.OpenInNewTab ? CheckBoxState.On : CheckBoxState.Off;
        openInNewTabCheckBox.Toggled        += ( sender, args ) => {
                                                   AppGlobals.Settings.OpenInNewTab = openInNewTabCheckBox.State == CheckBoxState.On;
                                               };
        showDistantThoughtsCheckBox.State    = AppGlobals.Settings.ShowDistantThoughts ? CheckBoxState.On : CheckBoxState.Off;
        // Showing or hiding distant thoughts refreshes each view's renderer with Refresh(true),
        // the same call the thought-type box uses.
        showDistantThoughtsCheckBox.Toggled += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowDistantThoughts = showDistantThoughtsCheckBox.State == CheckBoxState.On;
                                                   foreach (var view in MainWindow.GetViews(Guid.Empty))
                                                       view.Renderer.Refresh(true);
                                               };
        showThoughtIconsCheckBox.State       = AppGlobals.Settings.ShowThoughtIcons ? CheckBoxState.On : CheckBoxState.Off;
        showThoughtIconsCheckBox.Toggled    += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowThoughtIcons = showThoughtIconsCheckBox.State == CheckBoxState.On;
                                                   foreach (var view in MainWindow.GetViews(Guid.Empty))
                                                       view.Renderer.Scene.Rebuild();
                                               };
        showNotesPanelCheckBox.State         = AppGlobals.Settings.ShowNotesPanel ? CheckBoxState.On : CheckBoxState.Off;
        showNotesPanelCheckBox.Toggled      += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowNotesPanel = showNotesPanelCheckBox.State == CheckBoxState.On;
                                                   UpdateRestartNotice();
                                               };
        showSearchPanelCheckBox.State        = AppGlobals.Settings.ShowSearchPanel ? CheckBoxState.On : CheckBoxState.Off;
        showSearchPanelCheckBox.Toggled     += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowSearchPanel = showSearchPanelCheckBox.State == CheckBoxState.On;
                                                   UpdateRestartNotice();
                                               };
        showTimelineCheckBox.State           = AppGlobals.Settings.ShowTimeline ? CheckBoxState.On : CheckBoxState.Off;
        showTimelineCheckBox.Toggled        += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowTimeline = showTimelineCheckBox.State == CheckBoxState.On;
                                                   UpdateRestartNotice();
                                               };
        warnOnLargeAttachmentsCheckBox.State = AppGlobals.Settings.WarnOnLargeAttachments ? CheckBoxState.On : CheckBoxState.Off;
        warnOnLargeAttachmentsCheckBox.Toggled += ( sender, args ) => {
                                                      AppGlobals.Settings.WarnOnLargeAttachments = warnOnLargeAttachmentsCheckBox.State == CheckBoxState.On;
                                                  };
        autoCompleteCheckBox.State           = AppGlobals.Settings.AutoComplete ? CheckBoxState.On : CheckBoxState.Off;
        autoCompleteCheckBox.Toggled        += ( sender, args ) => {
                                                   AppGlobals.Settings.AutoComplete = autoCompleteCheckBox.State == CheckBoxState.On;
                                               };
        middleClickPanCheckBox.State         = AppGlobals.Settings.MiddleClickPan ? CheckBoxState.On : CheckBoxState.Off;
        middleClickPanCheckBox.Toggled      += ( sender, args ) => {
                                                   AppGlobals.Settings.MiddleClickPan = middleClickPanCheckBox.State == CheckBoxState.On;
                                               };
        invertScrollCheckBox.State           = AppGlobals.Settings.InvertScroll ? CheckBoxState.On : CheckBoxState.Off;
        invertScrollCheckBox.Toggled        += ( sender, args ) => {
                                                   AppGlobals.Settings.InvertScroll = invertScrollCheckBox.State == CheckBoxState.On;
                                               };
        showRecentThoughtsCheckBox.State     = AppGlobals.Settings.ShowRecentThoughts ? CheckBoxState.On : CheckBoxState.Off;
        showRecentThoughtsCheckBox.Toggled  += ( sender, args ) => {
                                                   AppGlobals.Settings.ShowRecentThoughts = showRecentThoughtsCheckBox.State == CheckBoxState.On;
                                               };
        minimizeToTrayCheckBox.State         = AppGlobals.Settings.MinimizeToTray ? CheckBoxState.On : CheckBoxState.Off;
        minimizeToTrayCheckBox.Toggled      += ( sender, args ) => {
                                                   AppGlobals.Settings.MinimizeToTray = minimizeToTrayCheckBox.State == CheckBoxState.On;
                                               };
        showImagesCheckBox.State             = AppGlobals.Settings.ShowImages ? CheckBoxState.On : CheckBoxState.Off;
        // The box is loaded from ShowImages. The handler publishes an ImageViewEvent only when the
        // box's new state differs from the stored setting, and does not assign ShowImages itself.
        showImagesCheckBox.Toggled          += ( sender, args ) => {
                                                   if (AppGlobals.Settings.ShowImages != (showImagesCheckBox.State == CheckBoxState.On))
                                                       EventBus.GetEvent<WelreLio.Windows.Messages.ImageViewEvent>()
                                                               .Publish(new SettingChange(SettingChangeKind.ImageViewUpdated));
                                               };
        scrollZoomCheckBox.State             = AppGlobals.Settings.ScrollZoom ? CheckBoxState.On : CheckBoxState.Off;
        // Scroll-zoom is the last binding; it stores the flag and redraws every view.
        scrollZoomCheckBox.Toggled          += ( sender, args ) => {
                                                   AppGlobals.Settings.ScrollZoom = scrollZoomCheckBox.State == CheckBoxState.On;
                                                   RedrawAllViews();
                                               };
    }
    #endregion
}
