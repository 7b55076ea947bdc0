/*
 * Builds the preferences dialog's two-way link between its widgets and the shared App.Settings
 * object. BindPreferences gives each control its starting state from the stored setting and only
 * then attaches a change handler, so loading values can't write anything back. Most handlers copy
 * the new control state into App.Settings and then refresh the parts of the workspace that depend
 * on it: the active brain, every BrainView's Plex, or all window titles. Some settings change
 * other controls' Sensitive or Opacity. Sync and offline mode are not written directly but
 * published as EventHub requests. Proxy and server edits are pushed at once through
 * App.Connection.ApplySettings.
 */
using System;
using System.IO;
using System.Linq;
using Xwt;
using WelreLio.Core;
using WelreLio.Display;
using WelreLio.Input;

namespace WelreLio.UI
{
    public partial class PreferencesWindow : DialogWindowBase, ITabbedWindow
    {
        /// <summary>
        /// Every control follows the same order: assign its state from App.Settings, then subscribe
        /// its handler. Subscribing after the assignment means the initial value can't re-enter a
        /// handler and trigger a redraw, a relayout or an event publish. Several settings are also
        /// copied into initial* fields before any handler can change them, so those fields hold the
        /// values the dialog opened with.
        /// </summary>
        private void BindPreferences()
        {
            // The slider works in tenths of the stored value. AnimationSpeed 1.5 shows as 15.
            animationSpeedSlider.Value = App.Settings.AnimationSpeed * 10f;
            animationSpeedSlider.ValueChanged += (sender, e) =>
            {
                // This reverses the factor of ten in double arithmetic before narrowing to float.
                // A slider value of 7 stores 0.7.
                App.Settings.AnimationSpeed = (float)(animationSpeedSlider.Value / 10d);
            };
            // Uses the same tenfold scale as animation speed. LineThickness 2.0 puts the slider at
            // 20.
            lineThicknessSlider.Value = App.Settings.LineThickness * 10f;
            lineThicknessSlider.ValueChanged += (sender, e) =>
            {
                App.Settings.LineThickness = (float)(lineThicknessSlider.Value / 10d);
                // Only the active brain is redrawn. The null-conditional call does nothing when no
                // brain is active.
                Workspace.ActiveBrain?.Redraw();
            };
            // The stored spacing is mapped to a slider position by SpacingToSliderValue, and the
            // handler maps positions back with SliderValueToSpacing.
            spacingSlider.Value = SpacingToSliderValue(App.Settings.ThoughtSpacing);
            spacingSlider.ValueChanged += (sender, e) =>
            {
                // The slider is forced onto multiples of five. Math.Round uses banker's rounding:
                // 12.6/5 = 2.52 gives 15, 12.5/5 = 2.5 rounds to 2 and gives 10, and 17.5/5 = 3.5
                // rounds to 4 and gives 20.
                int step = 5;
                double snapped = Math.Round(spacingSlider.Value / step) * step;
                // The assignment only happens when the value is off-grid. If it raises
                // ValueChanged again, the nested call sees an already snapped value and skips this
                // branch, so the recursion stops after one level.
                if (spacingSlider.Value != snapped)
                {
                    spacingSlider.Value = snapped;
                }
                double spacing = SliderValueToSpacing(spacingSlider.Value);
                // Writing and redrawing only when the mapped spacing actually changed means drags
                // within one five-unit step, and the nested call from snapping, cause no extra
                // redraws.
                if (App.Settings.ThoughtSpacing != spacing)
                {
                    App.Settings.ThoughtSpacing = spacing;
                    Workspace.ActiveBrain?.Redraw();
                }
            };
            // The stored font size is set on the slider before InitializeFontSizeSlider runs, so
            // that method starts from the current value.
            fontSizeSlider.Value = App.Settings.FontSize;
            InitializeFontSizeSlider();

            // The interval box is enabled only while auto-save is on. The same rule is applied
            // here at load and again in the toggle handler.
            autoSaveCheckBox.State = App.Settings.AutoSave ? CheckBoxState.On : CheckBoxState.Off;
            autoSaveIntervalBox.Sensitive = App.Settings.AutoSave;
            autoSaveCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.AutoSave = autoSaveCheckBox.State == CheckBoxState.On;
                autoSaveIntervalBox.Sensitive = App.Settings.AutoSave;
            };
            // This runs after the auto-save checkbox and its handler are set up.
            InitializeAutoSaveInterval();

            confirmDeleteCheckBox.State = App.Settings.ConfirmDelete ? CheckBoxState.On : CheckBoxState.Off;
            confirmDeleteCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ConfirmDelete = confirmDeleteCheckBox.State == CheckBoxState.On;
            };
            showToolTipsCheckBox.State = App.Settings.ShowToolTips ? CheckBoxState.On : CheckBoxState.Off;
            showToolTipsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowToolTips = showToolTipsCheckBox.State == CheckBoxState.On;
            };
            playSoundsCheckBox.State = App.Settings.PlaySounds ? CheckBoxState.On : CheckBoxState.Off;
            playSoundsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.PlaySounds = playSoundsCheckBox.State == CheckBoxState.On;
            };
            // Turning update checks off disables the beta option but leaves IncludeBetaUpdates as
            // stored, so it comes back unchanged when checks are turned on again.
            checkForUpdatesCheckBox.State = App.Settings.CheckForUpdates ? CheckBoxState.On : CheckBoxState.Off;
            checkForUpdatesCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.CheckForUpdates = checkForUpdatesCheckBox.State == CheckBoxState.On;
                includeBetaCheckBox.Sensitive = App.Settings.CheckForUpdates;
            };
            includeBetaCheckBox.State = App.Settings.IncludeBetaUpdates ? CheckBoxState.On : CheckBoxState.Off;
            // This mirrors the toggle handler's rule at load time, so the beta box opens with the
            // right sensitivity.
            includeBetaCheckBox.Sensitive = App.Settings.CheckForUpdates;
            includeBetaCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.IncludeBetaUpdates = includeBetaCheckBox.State == CheckBoxState.On;
            };
            restoreWindowsCheckBox.State = App.Settings.RestoreWindows ? CheckBoxState.On : CheckBoxState.Off;
            restoreWindowsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.RestoreWindows = restoreWindowsCheckBox.State == CheckBoxState.On;
            };
            openLastBrainCheckBox.State = App.Settings.OpenLastBrain ? CheckBoxState.On : CheckBoxState.Off;
            openLastBrainCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.OpenLastBrain = openLastBrainCheckBox.State == CheckBoxState.On;
            };
            spellCheckCheckBox.State = App.Settings.SpellCheck ? CheckBoxState.On : CheckBoxState.Off;
            spellCheckCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.SpellCheck = spellCheckCheckBox.State == CheckBoxState.On;
            };
            // The tray option is bound only on Windows. On other platforms the checkbox is neither
            // loaded nor given a handler.
            if (WelreLio.Core.Platform.IsWindows)
            {
                minimizeToTrayCheckBox.State = App.Settings.MinimizeToTray ? CheckBoxState.On : CheckBoxState.Off;
                minimizeToTrayCheckBox.Toggled += (sender, e) =>
                {
                    App.Settings.MinimizeToTray = minimizeToTrayCheckBox.State == CheckBoxState.On;
                };
            }
            showDistantThoughtsCheckBox.State = App.Settings.ShowDistantThoughts ? CheckBoxState.On : CheckBoxState.Off;
            showDistantThoughtsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowDistantThoughts = showDistantThoughtsCheckBox.State == CheckBoxState.On;
                // Relayout is needed because showing distant thoughts changes which thoughts are
                // placed, not just how they look. It is skipped when no view is active.
                if (Workspace.ActiveView != null)
                {
                    Workspace.ActiveView.Plex.Relayout();
                }
                // Distant labels only matter while distant thoughts are shown, so their checkbox
                // follows this setting. Its own stored value is kept.
                showDistantLabelsCheckBox.Sensitive = App.Settings.ShowDistantThoughts;
            };
            showDistantLabelsCheckBox.State = App.Settings.ShowDistantLabels ? CheckBoxState.On : CheckBoxState.Off;
            // Sets the starting sensitivity to match the handler above.
            showDistantLabelsCheckBox.Sensitive = App.Settings.ShowDistantThoughts;
            showDistantLabelsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowDistantLabels = showDistantLabelsCheckBox.State == CheckBoxState.On;
                if (Workspace.ActiveView != null)
                {
                    Workspace.ActiveView.Plex.Relayout();
                }
            };
            autoCompleteCheckBox.State = App.Settings.AutoComplete ? CheckBoxState.On : CheckBoxState.Off;
            autoCompleteCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.AutoComplete = autoCompleteCheckBox.State == CheckBoxState.On;
            };
            smartPasteCheckBox.State = App.Settings.SmartPaste ? CheckBoxState.On : CheckBoxState.Off;
            smartPasteCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.SmartPaste = smartPasteCheckBox.State == CheckBoxState.On;
            };
            autoLinkUrlsCheckBox.State = App.Settings.AutoLinkUrls ? CheckBoxState.On : CheckBoxState.Off;
            autoLinkUrlsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.AutoLinkUrls = autoLinkUrlsCheckBox.State == CheckBoxState.On;
            };
            autoCapitalizeCheckBox.State = App.Settings.AutoCapitalize ? CheckBoxState.On : CheckBoxState.Off;
            autoCapitalizeCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.AutoCapitalize = autoCapitalizeCheckBox.State == CheckBoxState.On;
            };
            // The checkbox is loaded from SyncEnabled, but the handler doesn't write that setting.
            // It only publishes a ToggleSync request through EventHub, and whatever handles that
            // event applies the change.
            syncEnabledCheckBox.State = App.Settings.SyncEnabled ? CheckBoxState.On : CheckBoxState.Off;
            syncEnabledCheckBox.Toggled += (sender, e) =>
            {
                EventHub.Get<PreferenceEvents.SyncToggleRequested>().Publish(new PreferenceMessage(PreferenceAction.ToggleSync));
            };
            showFullPathInTitleCheckBox.State = App.Settings.ShowFullPathInTitle ? CheckBoxState.On : CheckBoxState.Off;
            showFullPathInTitleCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowFullPathInTitle = showFullPathInTitleCheckBox.State == CheckBoxState.On;
                // Each open brain window rebuilds its title so the path display follows the new
                // setting. The false argument is passed to every window.
                foreach (BrainWindow window in Workspace.GetWindows())
                {
                    window.UpdateTitle(false);
                }
            };
            // The dock-icon option is bound only on macOS.
            if (WelreLio.Core.Platform.IsMac)
            {
                showDockIconCheckBox.State = App.Settings.ShowDockIcon ? CheckBoxState.On : CheckBoxState.Off;
                showDockIconCheckBox.Toggled += (sender, e) =>
                {
                    App.Settings.ShowDockIcon = showDockIconCheckBox.State == CheckBoxState.On;
                };
            }
            confirmOpenLinksCheckBox.State = App.Settings.ConfirmOpenLinks ? CheckBoxState.On : CheckBoxState.Off;
            confirmOpenLinksCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ConfirmOpenLinks = confirmOpenLinksCheckBox.State == CheckBoxState.On;
            };
            showSplashScreenCheckBox.State = App.Settings.ShowSplashScreen ? CheckBoxState.On : CheckBoxState.Off;
            showSplashScreenCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowSplashScreen = showSplashScreenCheckBox.State == CheckBoxState.On;
            };
            sendUsageStatisticsCheckBox.State = App.Settings.SendUsageStatistics ? CheckBoxState.On : CheckBoxState.Off;
            sendUsageStatisticsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.SendUsageStatistics = sendUsageStatisticsCheckBox.State == CheckBoxState.On;
            };
            hardwareAccelerationCheckBox.State = App.Settings.HardwareAcceleration ? CheckBoxState.On : CheckBoxState.Off;
            hardwareAccelerationCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.HardwareAcceleration = hardwareAccelerationCheckBox.State == CheckBoxState.On;
            };

            globalHotkeyCheckBox.State = App.Settings.GlobalHotkeyEnabled ? CheckBoxState.On : CheckBoxState.Off;
            // The entry is filled even when the hotkey is disabled. That keeps the stored gesture
            // visible once the option is turned on.
            hotkeyEntry.Text = App.Settings.GlobalHotkey;
            // Opacity 0 hides the hotkey widgets but keeps their place in the layout, so enabling
            // the option doesn't shift other controls.
            if (!App.Settings.GlobalHotkeyEnabled)
            {
                hotkeyLabel.Opacity = 0d;
                hotkeyEntry.Opacity = 0d;
                hotkeyHintLabel.Opacity = 0d;
            }
            globalHotkeyCheckBox.Toggled += (sender, e) =>
            {
                // The enabled flag is stored, the three hotkey widgets are shown or hidden
                // together, and the status display is refreshed for the new state.
                bool isEnabled = globalHotkeyCheckBox.State == CheckBoxState.On;
                App.Settings.GlobalHotkeyEnabled = isEnabled;
                hotkeyLabel.Opacity = isEnabled ? 1 : 0;
                hotkeyEntry.Opacity = isEnabled ? 1 : 0;
                hotkeyHintLabel.Opacity = isEnabled ? 1 : 0;
                UpdateHotkeyStatus();
            };
            hotkeyEntry.Changed += (sender, e) =>
            {
                // Only text that KeyGesture.IsValid accepts is saved. While the user types a
                // partial or invalid gesture, GlobalHotkey keeps the last valid value.
                if (KeyGesture.IsValid(hotkeyEntry.Text))
                {
                    App.Settings.GlobalHotkey = hotkeyEntry.Text;
                }
                // The status is refreshed on every edit, valid or not, so it can reflect the text
                // as typed.
                UpdateHotkeyStatus();
            };
            // Sets the initial status once all hotkey widgets hold their loaded values.
            UpdateHotkeyStatus();

            useAccentColorCheckBox.State = App.Settings.UseAccentColor ? CheckBoxState.On : CheckBoxState.Off;
            useAccentColorCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.UseAccentColor = useAccentColorCheckBox.State == CheckBoxState.On;
                // The appearance preview is updated at once, alongside the stored accent-color
                // flag.
                UpdateAppearancePreview();
            };

            // Both theme flags are captured before the combo can change them.
            initialFollowSystemTheme = App.Settings.FollowSystemTheme;
            initialDarkTheme = App.Settings.DarkTheme;
            // Without system appearance support the combo has two rows: index 0 is light and index
            // 1 is dark. FollowSystemTheme is neither shown nor changed in this branch.
            if (!App.SystemIntegration.SupportsSystemAppearance())
            {
                themeComboBox.SelectedIndex = App.Settings.DarkTheme ? 1 : 0;
                themeComboBox.SelectionChanged += (sender, e) =>
                {
                    App.Settings.DarkTheme = themeComboBox.SelectedIndex == 1;
                };
            }
            else
            {
                // With system appearance support there are three rows: 0 follows the system, 1 is
                // light, 2 is dark. For example, FollowSystemTheme false with DarkTheme true
                // selects 2.
                if (App.Settings.FollowSystemTheme)
                {
                    themeComboBox.SelectedIndex = 0;
                }
                else
                {
                    themeComboBox.SelectedIndex = App.Settings.DarkTheme ? 2 : 1;
                }
                themeComboBox.SelectionChanged += (sender, e) =>
                {
                    // Choosing "follow system" returns before touching DarkTheme, so the last
                    // explicit light/dark choice stays stored.
                    if (themeComboBox.SelectedIndex == 0)
                    {
                        App.Settings.FollowSystemTheme = true;
                        return;
                    }
                    App.Settings.FollowSystemTheme = false;
                    // Index 1 stores light and index 2 stores dark, and either one clears
                    // FollowSystemTheme.
                    App.Settings.DarkTheme = themeComboBox.SelectedIndex == 2;
                };
            }

            // The toolbar icon size is captured before its handler can change it.
            initialLargeToolbarIcons = App.Settings.LargeToolbarIcons;
            largeToolbarIconsCheckBox.State = App.Settings.LargeToolbarIcons ? CheckBoxState.On : CheckBoxState.Off;
            largeToolbarIconsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.LargeToolbarIcons = largeToolbarIconsCheckBox.State == CheckBoxState.On;
            };
            showThoughtIconsCheckBox.State = App.Settings.ShowThoughtIcons ? CheckBoxState.On : CheckBoxState.Off;
            showThoughtIconsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowThoughtIcons = showThoughtIconsCheckBox.State == CheckBoxState.On;
                // Icon visibility only needs a repaint, so RefreshViews is called without a
                // relayout.
                RefreshViews();
            };
            showBackgroundImageCheckBox.State = App.Settings.ShowBackgroundImage ? CheckBoxState.On : CheckBoxState.Off;
            showBackgroundImageCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowBackgroundImage = showBackgroundImageCheckBox.State == CheckBoxState.On;
                UpdateAppearancePreview();
            };
            animateTransitionsCheckBox.State = App.Settings.AnimateTransitions ? CheckBoxState.On : CheckBoxState.Off;
            animateTransitionsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.AnimateTransitions = animateTransitionsCheckBox.State == CheckBoxState.On;
            };
            showTagsCheckBox.State = App.Settings.ShowTags ? CheckBoxState.On : CheckBoxState.Off;
            showTagsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowTags = showTagsCheckBox.State == CheckBoxState.On;
                RefreshViews();
            };
            showNotesIndicatorCheckBox.State = App.Settings.ShowNotesIndicator ? CheckBoxState.On : CheckBoxState.Off;
            showNotesIndicatorCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowNotesIndicator = showNotesIndicatorCheckBox.State == CheckBoxState.On;
                RefreshViews();
            };
            showAttachmentIconsCheckBox.State = App.Settings.ShowAttachmentIcons ? CheckBoxState.On : CheckBoxState.Off;
            showAttachmentIconsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowAttachmentIcons = showAttachmentIconsCheckBox.State == CheckBoxState.On;
                RefreshViews();
            };
            showShadowsCheckBox.State = App.Settings.ShowShadows ? CheckBoxState.On : CheckBoxState.Off;
            showShadowsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowShadows = showShadowsCheckBox.State == CheckBoxState.On;
                // Shadow changes invalidate every view that GetViews returns for Guid.Empty, not
                // just the active one.
                foreach (BrainView view in Workspace.GetViews(Guid.Empty))
                {
                    view.Plex.Invalidate(true);
                }
            };
            // The combo index is cast straight to LinkCurveStyle, so the combo rows must be in the
            // enum's order.
            linkStyleComboBox.SelectedIndex = (int)App.Settings.LinkStyle;
            linkStyleComboBox.SelectionChanged += (sender, e) =>
            {
                App.Settings.LinkStyle = (LinkCurveStyle)linkStyleComboBox.SelectedIndex;
                foreach (BrainView view in Workspace.GetViews(Guid.Empty))
                {
                    // Each view reapplies the link style to its Plex so existing links take the
                    // new curve.
                    view.Plex.ApplyLinkStyle();
                }
            };
            labelAlignmentComboBox.SelectedIndex = (int)App.Settings.LabelAlignment;
            labelAlignmentComboBox.SelectionChanged += (sender, e) =>
            {
                // As with link style, the row order must match the enum values of TextAlignment.
                App.Settings.LabelAlignment = (Ixlerio.TextAlignment)labelAlignmentComboBox.SelectedIndex;
            };
            // The font family is matched by its text, and the handler stores the selected text as
            // it appears in the combo.
            fontFamilyComboBox.SelectedItem = App.Settings.FontFamily;
            fontFamilyComboBox.SelectionChanged += (sender, e) =>
            {
                App.Settings.FontFamily = fontFamilyComboBox.SelectedText;
            };
            // The selection is made by localized label text, so the combo items must be the same
            // localized strings.
            clockFormatComboBox.SelectedItem = App.Settings.Use24HourClock ? Localization.GetText(DecodeText("\"\u0004\u0015\u0017íî¾ÇìÀÊÖÈ¤¦¬³®Ê§\u0093\u0097e{lwmA", ""), 0, false) : Localization.GetText(DecodeText("7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß¨ouzg}J^", "B\u0011.ñi\u000CUäo"), 0, false);
            clockFormatComboBox.SelectionChanged += (sender, e) =>
            {
                // Use24HourClock is true only when the selected text equals the localized label
                // given here.
                App.Settings.Use24HourClock = clockFormatComboBox.SelectedText == Localization.GetText(DecodeText("", ""), 0, false);
            };
            offlineModeCheckBox.State = App.Settings.OfflineMode ? CheckBoxState.On : CheckBoxState.Off;
            offlineModeCheckBox.Toggled += (sender, e) =>
            {
                // The event is published only when the checkbox and the stored OfflineMode
                // disagree. The setting itself isn't written here; the change is left to whatever
                // handles OfflineModeChangeRequested.
                if (App.Settings.OfflineMode != (offlineModeCheckBox.State == CheckBoxState.On))
                {
                    EventHub.Get<PreferenceEvents.OfflineModeChangeRequested>().Publish(new PreferenceMessage(PreferenceAction.ToggleOfflineMode));
                }
            };
            showLinkLabelsCheckBox.State = App.Settings.ShowLinkLabels ? CheckBoxState.On : CheckBoxState.Off;
            showLinkLabelsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowLinkLabels = showLinkLabelsCheckBox.State == CheckBoxState.On;
                RefreshViews();
            };
            if (WelreLio.Core.Platform.IsMac)
            {
                // The checkbox means "smooth scrolling on" while the setting stores the opposite
                // flag. DisableSmoothScrolling true shows the box unchecked, and checking it
                // stores false.
                smoothScrollingCheckBox.State = !App.Settings.DisableSmoothScrolling ? CheckBoxState.On : CheckBoxState.Off;
                smoothScrollingCheckBox.Toggled += (sender, e) =>
                {
                    App.Settings.DisableSmoothScrolling = !(smoothScrollingCheckBox.State == CheckBoxState.On);
                    RefreshViews();
                };
            }
            // The shape combo uses the same index-to-enum mapping, so its rows must follow
            // ThoughtShape's order.
            thoughtShapeComboBox.SelectedIndex = (int)App.Settings.ThoughtShape;
            thoughtShapeComboBox.SelectionChanged += (sender, e) =>
            {
                App.Settings.ThoughtShape = (ThoughtShape)thoughtShapeComboBox.SelectedIndex;
            };
            // Parent and child label combos both map row index to LabelVisibility, and both
            // trigger a repaint.
            parentLabelComboBox.SelectedIndex = (int)App.Settings.ParentLabelVisibility;
            parentLabelComboBox.SelectionChanged += (sender, e) =>
            {
                App.Settings.ParentLabelVisibility = (LabelVisibility)parentLabelComboBox.SelectedIndex;
                RefreshViews();
            };
            childLabelComboBox.SelectedIndex = (int)App.Settings.ChildLabelVisibility;
            childLabelComboBox.SelectionChanged += (sender, e) =>
            {
                App.Settings.ChildLabelVisibility = (LabelVisibility)childLabelComboBox.SelectedIndex;
                RefreshViews();
            };

            Options.StartupMode startupMode = App.Settings.StartupMode;
            // A StartupMode other than the three listed cases leaves the combo's selection
            // unchanged.
            switch (startupMode)
            {
            case Options.StartupMode.Home:
                startupModeComboBox.SelectedItem = homeItem;
                break;
            case Options.StartupMode.LastVisited:
                startupModeComboBox.SelectedItem = lastVisitedItem;
                break;
            case Options.StartupMode.Blank:
                startupModeComboBox.SelectedItem = blankItem;
                break;
            }
            startupModeComboBox.SelectionChanged += (sender, e) =>
            {
                // The selected item is compared with each stored item object in turn. If none
                // matches, StartupMode keeps its old value.
                if (startupModeComboBox.SelectedItem.Equals(blankItem))
                {
                    App.Settings.StartupMode = Options.StartupMode.Blank;
                    return;
                }
                if (startupModeComboBox.SelectedItem.Equals(lastVisitedItem))
                {
                    App.Settings.StartupMode = Options.StartupMode.LastVisited;
                    return;
                }
                if (startupModeComboBox.SelectedItem.Equals(homeItem))
                {
                    App.Settings.StartupMode = Options.StartupMode.Home;
                }
            };
            // Scroll-wheel behaviour is a single flag that maps to one of two item objects.
            scrollWheelComboBox.SelectedItem = App.Settings.ScrollWheelZooms ? zoomItem : scrollItem;
            scrollWheelComboBox.SelectionChanged += (sender, e) =>
            {
                App.Settings.ScrollWheelZooms = scrollWheelComboBox.SelectedItem.Equals(zoomItem);
            };

            // The three localized labels are computed once and captured by the handler below,
            // which compares against these same strings. The combo's items must therefore be the
            // identical texts.
            string hiddenText = Localization.GetText(DecodeText("[OLXT%g\0%;\u0003\t\u0001\u001Fïëêå³êÎÄÜ²", "ÝR*ÄûBR"), 0, false);
            string dockedText = Localization.GetText(DecodeText("ÚÌÍßÕ¦æ\u009F¤¸\u0082\u008E\u0080\u009Cokje3eGEX94", "Â{\u0087Ø\u001BBAÐjz"), 0, false);
            string floatingText = Localization.GetText(DecodeText("ÆàñûñÂ\u0082ãÈ¤®ª¤¸\u008A\u0088\u0097\u008A/GazdbYW\\\u00157*4(\u0006\u0019", "i\u0014ºJ\u000Eõ×ÂA"), 0, false);
            // Two flags give three states. When the pane is hidden, PreviewPaneFloating is
            // ignored; otherwise it picks floating or docked.
            if (!App.Settings.ShowPreviewPane)
            {
                previewPaneComboBox.SelectedItem = hiddenText;
            }
            else if (!App.Settings.PreviewPaneFloating)
            {
                previewPaneComboBox.SelectedItem = dockedText;
            }
            else
            {
                previewPaneComboBox.SelectedItem = floatingText;
            }
            previewPaneComboBox.SelectionChanged += (sender, e) =>
            {
                string selected = previewPaneComboBox.SelectedItem.ToString();
                // Each choice writes both flags. Hidden also clears PreviewPaneFloating, so a
                // later switch to shown starts docked.
                if (selected == dockedText)
                {
                    App.Settings.ShowPreviewPane = true;
                    App.Settings.PreviewPaneFloating = false;
                    return;
                }
                if (selected == floatingText)
                {
                    App.Settings.ShowPreviewPane = true;
                    App.Settings.PreviewPaneFloating = true;
                    return;
                }
                if (selected == hiddenText)
                {
                    App.Settings.ShowPreviewPane = false;
                    App.Settings.PreviewPaneFloating = false;
                }
            };

            // A stored page size that isn't in the combo is replaced by Letter's ToString text
            // before selecting, so the selection always names an existing item.
            if (!pageSizeComboBox.Items.Contains(App.Settings.PageSize))
            {
                App.Settings.PageSize = Options.PaperSize.Letter.ToString();
            }
            pageSizeComboBox.SelectedItem = App.Settings.PageSize;
            pageSizeComboBox.SelectionChanged += (sender, e) =>
            {
                // The page size is stored as the selected item's string form, the same form the
                // list check above tests.
                App.Settings.PageSize = pageSizeComboBox.SelectedItem.ToString();
            };
            // The native-dialog option is bound only when the checkbox field isn't null.
            if (useNativeFileDialogsCheckBox != null)
            {
                useNativeFileDialogsCheckBox.State = App.Settings.UseNativeFileDialogs ? CheckBoxState.On : CheckBoxState.Off;
                useNativeFileDialogsCheckBox.Toggled += (sender, e) =>
                {
                    App.Settings.UseNativeFileDialogs = useNativeFileDialogsCheckBox.State == CheckBoxState.On;
                };
            }
            // The login state is captured before the handler can change it.
            initialStartAtLogin = App.Settings.StartAtLogin;
            startAtLoginCheckBox.State = App.Settings.StartAtLogin ? CheckBoxState.On : CheckBoxState.Off;
            startAtLoginCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.StartAtLogin = startAtLoginCheckBox.State == CheckBoxState.On;
                // The setting is stored and applied to the system right away, so the change takes
                // effect without closing the dialog.
                App.SystemIntegration.SetStartAtLogin(App.Settings.StartAtLogin);
            };
            // The GPU rendering flag is captured. The handler below only stores the new value and
            // refreshes nothing.
            initialUseGpuRendering = App.Settings.UseGpuRendering;
            gpuRenderingCheckBox.State = App.Settings.UseGpuRendering ? CheckBoxState.On : CheckBoxState.Off;
            gpuRenderingCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.UseGpuRendering = gpuRenderingCheckBox.State == CheckBoxState.On;
            };
            wrapLongLabelsCheckBox.State = App.Settings.WrapLongLabels ? CheckBoxState.On : CheckBoxState.Off;
            wrapLongLabelsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.WrapLongLabels = wrapLongLabelsCheckBox.State == CheckBoxState.On;
                // Wrapping changes label sizes, so the layout is rebuilt before the views are
                // repainted.
                RefreshLayout();
                RefreshViews();
            };
            showTypeIconsCheckBox.State = App.Settings.ShowTypeIcons ? CheckBoxState.On : CheckBoxState.Off;
            showTypeIconsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowTypeIcons = showTypeIconsCheckBox.State == CheckBoxState.On;
                RefreshViews();
            };
            // The language is captured before its handler can change it.
            initialLanguage = App.Settings.Language;
            // The combo rows are linked to Localization.Languages purely by position. IndexOf
            // returns -1 for a language that isn't in the list.
            languageComboBox.SelectedIndex = Localization.Languages.IndexOf(App.Settings.Language);
            languageComboBox.SelectionChanged += (sender, e) =>
            {
                App.Settings.Language = Localization.Languages[languageComboBox.SelectedIndex];
            };
            initialSpellingLanguage = App.Settings.SpellingLanguage;
            // The spelling language uses the same position link with SpellChecker.Languages.
            spellingLanguageComboBox.SelectedIndex = Ixlerio.SpellChecker.Languages.IndexOf(App.Settings.SpellingLanguage);
            spellingLanguageComboBox.SelectionChanged += (sender, e) =>
            {
                App.Settings.SpellingLanguage = Ixlerio.SpellChecker.Languages[spellingLanguageComboBox.SelectedIndex];
            };

            dataFolderLabel.Text = App.GetDataFolder();
            moveDataFolderButton.Clicked += (sender, e) =>
            {
                // The move happens only when the dialog's answer equals the localized confirmation
                // text. Any other answer leaves the data folder where it is.
                if (App.Dialogs.Ask(Localization.GetText(DecodeText("", "»¶©¹}x\u00A0%\u0012#\u008At"), 0, false), Localization.GetText(DecodeText("", "\u0092§\u001C}Û,"), 1, false), new string[] { Localization.GetText(DecodeText("", ""), 0, false), Localization.GetText(DecodeText("f^FM/)`\u001A\u0017", "Q\u0098\u0015%"), 0, false) }) == Localization.GetText(DecodeText("", "´t/lv_\""), 0, false))
                {
                    SelectFolderDialog dialog = new SelectFolderDialog(Localization.GetText(DecodeText("\u000B?<\u0008\u0004\u0015WÐõëóùÑÏßÛÚµã\u0087¾\u008E\u008C\u0093\u0083¼tl}uQo_[Z >\u00173\0\u0004\0\u0011)íÿþü", "`\u0085>+\u0019@^%"), 0, false));
                    // Cancelling the folder picker returns without moving anything.
                    if (!dialog.Run(Workspace.MainFrame))
                    {
                        return;
                    }
                    // The second argument is false for this move.
                    App.MoveDataFolder(dialog.Folder, false);
                }
            };

            // The custom backup path is captured. The label shows App.Paths.BackupFolder, the
            // folder currently in effect.
            initialBackupPath = App.Settings.CustomBackupPath;
            backupPathLabel.Text = App.Paths.BackupFolder;
            chooseBackupFolderButton.Clicked += (sender, e) =>
            {
                SelectFolderDialog dialog = new SelectFolderDialog(Localization.GetText(DecodeText("eANZR#e\u0002+\u0005\u0001\u000B\u0007\u0019íéôë±õÈØÞ¡½\u0092¥¿\u008C\u0082\u0080¼metrlaERV./\u001B?)\u0008\u000E", "]©z\u009F\u009B"), 0, false));
                if (!dialog.Run(Workspace.MainFrame))
                {
                    return;
                }
                // The stored backup path is a fixed subfolder inside the chosen folder, not the
                // chosen folder itself. The label and the setting both get the combined path.
                string backupPath = Path.Combine(dialog.Folder, DecodeText("", "\u0003\u0004*%"));
                backupPathLabel.Text = backupPath;
                App.Settings.CustomBackupPath = backupPath;
            };
            // A null CustomBackupPath means the default location, so the checkbox starts checked
            // exactly when no custom path is stored.
            defaultBackupLocationCheckBox.State = App.Settings.CustomBackupPath == null ? CheckBoxState.On : CheckBoxState.Off;
            UpdateBackupControls();
            defaultBackupLocationCheckBox.Toggled += (sender, e) =>
            {
                // Checking the box clears any custom path.
                if (defaultBackupLocationCheckBox.State == CheckBoxState.On && App.Settings.CustomBackupPath != null)
                {
                    App.Settings.CustomBackupPath = null;
                }
                else if (defaultBackupLocationCheckBox.State == CheckBoxState.Off && App.Dialogs.Ask(Localization.GetText(DecodeText("CgtpLM\u001FhM#+1)\u0007\u0007\u0013\u0012\r«ÏûûÏÏÊáÒ¶\u00A0»·\u0087£\u0087\u0087\u0099g\u007F}kYpOGR*$6", "Y\u008CÃ]ëM\u008E"), 0, false), Localization.GetText(DecodeText("I}zNFW\u0019n7)5?\u0013\r\u0001\u0015\u0018÷¥ÑñÁÉÉÐë¬¸º±±\u0081©\u009D\u0089fiewm_zUI, >0", "[·\u001DÜ:k\u0086"), 1, false), new string[] { Localization.GetText(DecodeText("¶\u008Ew~~v1eLZX'%", ""), 0, false), Localization.GetText(DecodeText("8ôüûùó\u008Aäù", "Âª1Û'{"), 0, false) }) == Localization.GetText(DecodeText("¼sy`tL\u0007sVP&)?", "dEÄ\u0090ê\u009FL"), 0, false))
                {
                    // Unchecking asks for confirmation. If the answer equals the given localized
                    // text, the box is forced back on. If that assignment raises Toggled again,
                    // the nested call finds no custom path to clear and does nothing but refresh
                    // the controls.
                    defaultBackupLocationCheckBox.State = CheckBoxState.On;
                }
                // The controls are refreshed on every toggle, whichever branch ran.
                UpdateBackupControls();
            };

            useProxyCheckBox.State = App.Settings.UseProxy ? CheckBoxState.On : CheckBoxState.Off;
            useProxyCheckBox.Toggled += (sender, e) =>
            {
                // Proxy changes are stored, the dependent controls are enabled or disabled, and
                // the connection is reconfigured at once.
                App.Settings.UseProxy = useProxyCheckBox.State == CheckBoxState.On;
                UpdateProxyControls();
                App.Connection.ApplySettings();
            };
            proxyAuthenticationCheckBox.State = App.Settings.ProxyRequiresAuthentication ? CheckBoxState.On : CheckBoxState.Off;
            proxyAuthenticationCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ProxyRequiresAuthentication = proxyAuthenticationCheckBox.State == CheckBoxState.On;
                UpdateProxyControls();
                App.Connection.ApplySettings();
            };
            proxyHostEntry.Text = App.Settings.ProxyHost;
            proxyHostEntry.Changed += (sender, e) =>
            {
                // Each keystroke in the proxy entries stores the text and calls ApplySettings, so
                // the connection is reconfigured while the user types, including with partial host
                // or port text.
                App.Settings.ProxyHost = proxyHostEntry.Text;
                App.Connection.ApplySettings();
            };
            proxyPortEntry.Text = App.Settings.ProxyPort;
            proxyPortEntry.Changed += (sender, e) =>
            {
                App.Settings.ProxyPort = proxyPortEntry.Text;
                App.Connection.ApplySettings();
            };
            proxyUserNameEntry.Text = App.Settings.ProxyUserName;
            proxyUserNameEntry.Changed += (sender, e) =>
            {
                App.Settings.ProxyUserName = proxyUserNameEntry.Text;
                App.Connection.ApplySettings();
            };
            // The password is read from and written to the entry's Password property, not Text.
            proxyPasswordEntry.Password = App.Settings.ProxyPassword;
            proxyPasswordEntry.Changed += (sender, e) =>
            {
                App.Settings.ProxyPassword = proxyPasswordEntry.Password;
                App.Connection.ApplySettings();
            };
            // Dependent controls are updated once all proxy fields hold their loaded values.
            UpdateProxyControls();
            // Enumerable.Single throws unless exactly one ProtocolItem has the stored
            // ProxyProtocol value. The protocol list must therefore contain each value once and
            // include the stored one.
            proxyProtocolComboBox.SelectedItem = proxyProtocolComboBox.Items.Single(item => (item as ProtocolItem).Value == App.Settings.ProxyProtocol);
            proxyProtocolComboBox.SelectionChanged += (sender, e) =>
            {
                // The protocol choice is stored only. Unlike the other proxy controls, it doesn't
                // call ApplySettings here.
                App.Settings.ProxyProtocol = ((ProtocolItem)proxyProtocolComboBox.SelectedItem).Value;
            };

            initialUseCustomServer = App.Settings.UseCustomServer;
            customServerCheckBox.State = App.Settings.UseCustomServer ? CheckBoxState.On : CheckBoxState.Off;
            customServerCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.UseCustomServer = customServerCheckBox.State == CheckBoxState.On;
                UpdateServerControls();
                App.Connection.ApplySettings();
            };
            initialServerAddress = App.Settings.ServerAddress;
            // The entry shows FormatServerAddress's version of the address, but the handler stores
            // the raw entry text, so the first edit replaces the stored form with the formatted
            // one.
            serverAddressEntry.Text = FormatServerAddress(App.Settings.ServerAddress);
            serverAddressEntry.Changed += (sender, e) =>
            {
                App.Settings.ServerAddress = serverAddressEntry.Text;
                App.Connection.ApplySettings();
            };
            // Server controls are updated after the checkbox and address are loaded.
            UpdateServerControls();

            // The stored scale is formatted with a fixed format string so it matches one of the
            // combo's text items.
            textScaleComboBox.SelectedItem = App.Settings.TextScale.ToString(DecodeText("jOX", ""));
            textScaleComboBox.SelectionChanged += (sender, e) =>
            {
                float scale;
                // The selected text is parsed with the current culture. If parsing fails, neither
                // the setting nor the views change.
                if (float.TryParse(textScaleComboBox.SelectedItem.ToString(), out scale))
                {
                    App.Settings.TextScale = scale;
                    foreach (BrainView view in Workspace.GetViews(Guid.Empty))
                    {
                        // The scale is pushed directly into every view's renderer, so text resizes
                        // without rebuilding the layout.
                        view.Plex.Renderer.TextScale = scale;
                    }
                }
            };
            lineSpacingComboBox.SelectedItem = App.Settings.LabelLineSpacing;
            lineSpacingComboBox.SelectionChanged += (sender, e) =>
            {
                // The combo holds boxed floats. The cast requires the selected item to be a float,
                // and it throws for any other item type.
                App.Settings.LabelLineSpacing = (float)lineSpacingComboBox.SelectedItem;
                foreach (BrainView view in Workspace.GetViews(Guid.Empty))
                {
                    // Line spacing affects cached label measurements, so each renderer's cache is
                    // cleared.
                    view.Plex.Renderer.ClearCache();
                }
            };
            maxLabelWidthComboBox.SelectedItem = App.Settings.MaxLabelWidth;
            maxLabelWidthComboBox.SelectionChanged += (sender, e) =>
            {
                // The items must be boxed ints for this cast. Each view then recomputes its label
                // width.
                App.Settings.MaxLabelWidth = (int)maxLabelWidthComboBox.SelectedItem;
                foreach (BrainView view in Workspace.GetViews(Guid.Empty))
                {
                    view.Plex.UpdateLabelWidth();
                }
            };
            expansionComboBox.SelectedItem = App.Settings.ChildExpansion;
            expansionComboBox.SelectionChanged += (sender, e) =>
            {
                // Expansion mode changes which children are placed, so the layout is refreshed
                // rather than just repainted.
                App.Settings.ChildExpansion = (ExpansionMode)expansionComboBox.SelectedItem;
                RefreshLayout();
            };
            textSmoothingComboBox.SelectedItem = App.Settings.TextSmoothing;
            textSmoothingComboBox.SelectionChanged += (sender, e) =>
            {
                // Each view reapplies smoothing itself, not through its Plex renderer.
                App.Settings.TextSmoothing = (Ixlerio.TextSmoothing)textSmoothingComboBox.SelectedItem;
                foreach (BrainView view in Workspace.GetViews(Guid.Empty))
                {
                    view.ApplyTextSmoothing();
                }
            };
            highlightSearchResultsCheckBox.State = App.Settings.HighlightSearchResults ? CheckBoxState.On : CheckBoxState.Off;
            highlightSearchResultsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.HighlightSearchResults = highlightSearchResultsCheckBox.State == CheckBoxState.On;
            };
            boldActiveLabelCheckBox.State = App.Settings.BoldActiveLabel ? CheckBoxState.On : CheckBoxState.Off;
            boldActiveLabelCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.BoldActiveLabel = boldActiveLabelCheckBox.State == CheckBoxState.On;
                // Bold active labels change text rendering, so each renderer's cached output is
                // discarded.
                foreach (BrainView view in Workspace.GetViews(Guid.Empty))
                {
                    view.Plex.Renderer.ClearCache();
                }
            };
            confirmQuitCheckBox.State = App.Settings.ConfirmQuit ? CheckBoxState.On : CheckBoxState.Off;
            confirmQuitCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ConfirmQuit = confirmQuitCheckBox.State == CheckBoxState.On;
            };
            rememberSearchesCheckBox.State = App.Settings.RememberSearches ? CheckBoxState.On : CheckBoxState.Off;
            rememberSearchesCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.RememberSearches = rememberSearchesCheckBox.State == CheckBoxState.On;
            };
            searchInNotesCheckBox.State = App.Settings.SearchInNotes ? CheckBoxState.On : CheckBoxState.Off;
            searchInNotesCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.SearchInNotes = searchInNotesCheckBox.State == CheckBoxState.On;
            };
            searchInAttachmentsCheckBox.State = App.Settings.SearchInAttachments ? CheckBoxState.On : CheckBoxState.Off;
            searchInAttachmentsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.SearchInAttachments = searchInAttachmentsCheckBox.State == CheckBoxState.On;
            };

            // UpdateHistoryControls runs before either handler is attached, so loading the history
            // widgets can't write back to KeepHistory or LimitHistory.
            UpdateHistoryControls();
            keepHistoryCheckBox.Toggled += (sender, e) =>
            {
                // The change is ignored while the checkbox is insensitive, so only user-enabled
                // states are stored.
                if (keepHistoryCheckBox.Sensitive)
                {
                    App.Settings.KeepHistory = keepHistoryCheckBox.State == CheckBoxState.On;
                    UpdateHistoryControls();
                }
            };
            unlimitedHistoryCheckBox.Toggled += (sender, e) =>
            {
                // The checkbox means "unlimited" while the setting stores LimitHistory, so
                // checking it stores false.
                App.Settings.LimitHistory = !(unlimitedHistoryCheckBox.State == CheckBoxState.On);
                UpdateHistoryControls();
            };

            showJumpsCheckBox.State = App.Settings.ShowJumps ? CheckBoxState.On : CheckBoxState.Off;
            showJumpsCheckBox.Toggled += (sender, e) =>
            {
                // Jump visibility changes what is laid out. The jump-labels checkbox follows it
                // and keeps its own stored value.
                App.Settings.ShowJumps = showJumpsCheckBox.State == CheckBoxState.On;
                RefreshLayout();
                showJumpLabelsCheckBox.Sensitive = App.Settings.ShowJumps;
            };
            showJumpLabelsCheckBox.State = App.Settings.ShowJumpLabels ? CheckBoxState.On : CheckBoxState.Off;
            // Sets the starting sensitivity to match the jumps handler.
            showJumpLabelsCheckBox.Sensitive = App.Settings.ShowJumps;
            showJumpLabelsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowJumpLabels = showJumpLabelsCheckBox.State == CheckBoxState.On;
                RefreshLayout();
            };
            selectOnHoverCheckBox.State = App.Settings.SelectOnHover ? CheckBoxState.On : CheckBoxState.Off;
            selectOnHoverCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.SelectOnHover = selectOnHoverCheckBox.State == CheckBoxState.On;
            };
            underlineUrlsCheckBox.State = App.Settings.UnderlineUrls ? CheckBoxState.On : CheckBoxState.Off;
            underlineUrlsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.UnderlineUrls = underlineUrlsCheckBox.State == CheckBoxState.On;
                foreach (BrainView view in Workspace.GetViews(Guid.Empty))
                {
                    view.Plex.Renderer.ClearCache();
                }
            };
            autoHideToolbarCheckBox.State = App.Settings.AutoHideToolbar ? CheckBoxState.On : CheckBoxState.Off;
            autoHideToolbarCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.AutoHideToolbar = autoHideToolbarCheckBox.State == CheckBoxState.On;
            };
            showSiblingsCheckBox.State = App.Settings.ShowSiblings ? CheckBoxState.On : CheckBoxState.Off;
            showSiblingsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowSiblings = showSiblingsCheckBox.State == CheckBoxState.On;
                RefreshLayout();
            };
            // Click behaviour is a single flag mapped to one of two item objects.
            clickBehaviorComboBox.SelectedItem = App.Settings.SingleClickActivates ? singleClickItem : doubleClickItem;
            clickBehaviorComboBox.SelectionChanged += (sender, e) =>
            {
                App.Settings.SingleClickActivates = clickBehaviorComboBox.SelectedItem.Equals(singleClickItem);
            };
            autoExpandNotesCheckBox.State = App.Settings.AutoExpandNotes ? CheckBoxState.On : CheckBoxState.Off;
            autoExpandNotesCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.AutoExpandNotes = autoExpandNotesCheckBox.State == CheckBoxState.On;
            };
            alwaysOnTopCheckBox.State = App.Settings.AlwaysOnTop ? CheckBoxState.On : CheckBoxState.Off;
            alwaysOnTopCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.AlwaysOnTop = alwaysOnTopCheckBox.State == CheckBoxState.On;
            };
            showGridCheckBox.State = App.Settings.ShowGrid ? CheckBoxState.On : CheckBoxState.Off;
            // The grid is drawn as background, so each view is invalidated rather than its cache
            // cleared.
            showGridCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowGrid = showGridCheckBox.State == CheckBoxState.On;
                foreach (BrainView view in Workspace.GetViews(Guid.Empty))
                {
                    view.Plex.Invalidate(true);
                }
            };
            roundedCornersCheckBox.State = App.Settings.RoundedCorners ? CheckBoxState.On : CheckBoxState.Off;
            roundedCornersCheckBox.Toggled += (sender, e) =>
            {
                // Corner style is part of the cached rendering, so each renderer's cache is
                // cleared.
                App.Settings.RoundedCorners = roundedCornersCheckBox.State == CheckBoxState.On;
                foreach (BrainView view in Workspace.GetViews(Guid.Empty))
                {
                    view.Plex.Renderer.ClearCache();
                }
            };
            showPinsCheckBox.State = App.Settings.ShowPins ? CheckBoxState.On : CheckBoxState.Off;
            // Pins, types and events each change which items appear, so each of their handlers
            // rebuilds the layout.
            showPinsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowPins = showPinsCheckBox.State == CheckBoxState.On;
                RefreshLayout();
            };
            showTypesCheckBox.State = App.Settings.ShowTypes ? CheckBoxState.On : CheckBoxState.Off;
            showTypesCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowTypes = showTypesCheckBox.State == CheckBoxState.On;
                RefreshLayout();
            };
            showEventsCheckBox.State = App.Settings.ShowEvents ? CheckBoxState.On : CheckBoxState.Off;
            showEventsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowEvents = showEventsCheckBox.State == CheckBoxState.On;
                RefreshLayout();
            };
            // The remaining options only store their flags. Nothing is refreshed, so any effect
            // comes from code that reads the setting later.
            autoSaveNotesCheckBox.State = App.Settings.AutoSaveNotes ? CheckBoxState.On : CheckBoxState.Off;
            autoSaveNotesCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.AutoSaveNotes = autoSaveNotesCheckBox.State == CheckBoxState.On;
            };
            pasteAsPlainTextCheckBox.State = App.Settings.PasteAsPlainText ? CheckBoxState.On : CheckBoxState.Off;
            pasteAsPlainTextCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.PasteAsPlainText = pasteAsPlainTextCheckBox.State == CheckBoxState.On;
            };
            openLinksInBrowserCheckBox.State = App.Settings.OpenLinksInBrowser ? CheckBoxState.On : CheckBoxState.Off;
            openLinksInBrowserCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.OpenLinksInBrowser = openLinksInBrowserCheckBox.State == CheckBoxState.On;
            };
            showWordCountCheckBox.State = App.Settings.ShowWordCount ? CheckBoxState.On : CheckBoxState.Off;
            showWordCountCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowWordCount = showWordCountCheckBox.State == CheckBoxState.On;
            };
            showLineNumbersCheckBox.State = App.Settings.ShowLineNumbers ? CheckBoxState.On : CheckBoxState.Off;
            showLineNumbersCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.ShowLineNumbers = showLineNumbersCheckBox.State == CheckBoxState.On;
            };
            markdownShortcutsCheckBox.State = App.Settings.EnableMarkdownShortcuts ? CheckBoxState.On : CheckBoxState.Off;
            markdownShortcutsCheckBox.Toggled += (sender, e) =>
            {
                App.Settings.EnableMarkdownShortcuts = markdownShortcutsCheckBox.State == CheckBoxState.On;
            };
        }
    }
}
