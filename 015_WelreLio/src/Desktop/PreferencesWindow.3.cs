/*
 * Fills the preferences window's controls from BrainApp.Preferences and wires each one so that a
 * user change is written straight back into that same preferences object, with no separate apply
 * step. Nearly every setting uses the same two steps: copy the stored value into the control, then
 * attach the change handler, so the initial assignment is made before the handler exists. Many
 * handlers also push the change out at once, by redrawing the active window, refreshing or
 * invalidating every brain window, reapplying network settings, or running a command. Some stored
 * values are copied into initial* fields before any handler can alter them, and helpers such as
 * UpdateProxyControls, UpdateSharingControls and UpdateNotesControls keep dependent controls
 * enabled or disabled as settings change.
 */
namespace WelreLio.Desktop {
    using System;
    using System.IO;
    using System.Linq;
    using WelreLio.Common;
    using WelreLio.Model;
    using WelreLio.Net;
    using Xwt;

    public partial class PreferencesWindow : PreferencesWindowBase, ITabbedWindow {
        /// <summary>
        /// Dereferences the window's controls directly, so it must run after they exist. Each call
        /// attaches a fresh set of lambdas; a second call would leave every handler attached twice,
        /// so each change would be written and propagated twice.
        /// </summary>
        private void InitializePreferenceControls()
        {
            // The slider works in tenths of the stored value: a zoom speed of 1.5 shows as 15, and
            // dragging to 12 stores 12 / 10 = 1.2 through the division in the handler below.
            this.zoomSpeedSlider.Value = BrainApp.Preferences.ZoomSpeed * 10f;
            this.zoomSpeedSlider.ValueChanged += (o, e) =>
            {
                BrainApp.Preferences.ZoomSpeed = (float)(this.zoomSpeedSlider.Value / 10d);
            };
            // Uses the same tenths mapping as zoom speed. The handler also redraws the active
            // window so the new width shows at once; the null-conditional call skips the redraw
            // when no window is active.
            this.lineWidthSlider.Value = BrainApp.Preferences.LineWidth * 10f;
            this.lineWidthSlider.ValueChanged += (o, e) =>
            {
                BrainApp.Preferences.LineWidth = (float)(this.lineWidthSlider.Value / 10d);
                WindowManager.ActiveWindow?.Redraw();
            };

            // The stored speed passes through ToSliderValue on the way in and FromSliderValue on
            // the way out, so the slider's scale does not have to match the stored unit.
            this.animationSpeedSlider.Value = ToSliderValue(BrainApp.Preferences.AnimationSpeed);
            this.animationSpeedSlider.ValueChanged += (o, e) =>
            {
                // Slider positions snap to multiples of five. A raw value of 23 gives 23 / 5 =
                // 4.6, which Math.Round turns into 5, so 25. A raw value of 22 gives 4.4, then 4,
                // so 20. Math.Round rounds midpoints to even, so 12.5 gives 2.5, then 2, so 10,
                // while 17.5 gives 3.5, then 4, so 20.
                var step = 5;
                var rounded = Math.Round(this.animationSpeedSlider.Value / step) * step;
                if (this.animationSpeedSlider.Value != rounded)
                {
                    this.animationSpeedSlider.Value = rounded;
                    var speed = FromSliderValue(this.animationSpeedSlider.Value);
                    // Writes the preference and redraws only when the converted speed differs from
                    // the stored one, so a snap that lands on the current speed costs no redraw.
                    if (BrainApp.Preferences.AnimationSpeed != speed)
                    {
                        BrainApp.Preferences.AnimationSpeed = speed;
                        WindowManager.ActiveWindow?.Redraw();
                    }
                }
            };

            // The font size is copied into the slider with no scaling, unlike the tenths-based
            // sliders above, and SetupFontSizeSlider is left to finish that control.
            this.fontSizeSlider.Value = BrainApp.Preferences.FontSize;
            SetupFontSizeSlider();

            // The options box follows AutoBackup both here and in the toggle handler, so the
            // backup options can only be edited while automatic backup is on.
            this.autoBackupCheckBox.State = BrainApp.Preferences.AutoBackup ? CheckBoxState.On : CheckBoxState.Off;
            this.autoBackupOptionsBox.Sensitive = BrainApp.Preferences.AutoBackup;
            this.autoBackupCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.AutoBackup = this.autoBackupCheckBox.State == CheckBoxState.On;
                this.autoBackupOptionsBox.Sensitive = BrainApp.Preferences.AutoBackup;
            };
            SetupBackupControls();

            // Plain checkbox pattern: On maps to true and Off to false, in both directions. Later
            // boxes without their own comment follow it exactly.
            this.showTooltipsCheckBox.State = BrainApp.Preferences.ShowTooltips ? CheckBoxState.On : CheckBoxState.Off;
            this.showTooltipsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowTooltips = this.showTooltipsCheckBox.State == CheckBoxState.On;
            };
            this.confirmDeleteCheckBox.State = BrainApp.Preferences.ConfirmDelete ? CheckBoxState.On : CheckBoxState.Off;
            this.confirmDeleteCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ConfirmDelete = this.confirmDeleteCheckBox.State == CheckBoxState.On;
            };
            this.spellCheckCheckBox.State = BrainApp.Preferences.SpellCheck ? CheckBoxState.On : CheckBoxState.Off;
            this.spellCheckCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.SpellCheck = this.spellCheckCheckBox.State == CheckBoxState.On;
            };
            // Turning AutoSave off also disables the AutoSaveOnExit box. The box keeps its own
            // stored value, which is not cleared here.
            this.autoSaveCheckBox.State = BrainApp.Preferences.AutoSave ? CheckBoxState.On : CheckBoxState.Off;
            this.autoSaveCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.AutoSave = this.autoSaveCheckBox.State == CheckBoxState.On;
                this.autoSaveOnExitCheckBox.Sensitive = BrainApp.Preferences.AutoSave;
            };
            this.autoSaveOnExitCheckBox.State = BrainApp.Preferences.AutoSaveOnExit ? CheckBoxState.On : CheckBoxState.Off;
            // Sets the same sensitivity rule when the window opens, so the dependent box starts
            // out consistent with AutoSave before the user touches anything.
            this.autoSaveOnExitCheckBox.Sensitive = BrainApp.Preferences.AutoSave;
            this.autoSaveOnExitCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.AutoSaveOnExit = this.autoSaveOnExitCheckBox.State == CheckBoxState.On;
            };
            this.restoreSessionCheckBox.State = BrainApp.Preferences.RestoreSession ? CheckBoxState.On : CheckBoxState.Off;
            this.restoreSessionCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.RestoreSession = this.restoreSessionCheckBox.State == CheckBoxState.On;
            };
            this.checkUpdatesCheckBox.State = BrainApp.Preferences.CheckForUpdates ? CheckBoxState.On : CheckBoxState.Off;
            this.checkUpdatesCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.CheckForUpdates = this.checkUpdatesCheckBox.State == CheckBoxState.On;
            };
            this.sendUsageDataCheckBox.State = BrainApp.Preferences.SendUsageData ? CheckBoxState.On : CheckBoxState.Off;
            this.sendUsageDataCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.SendUsageData = this.sendUsageDataCheckBox.State == CheckBoxState.On;
            };
            // The beta-updates box is wired only in beta builds. In other builds its state is
            // never set here and no handler writes BetaUpdates.
            if (Features.IsBetaBuild)
            {
                this.betaUpdatesCheckBox.State = BrainApp.Preferences.BetaUpdates ? CheckBoxState.On : CheckBoxState.Off;
                this.betaUpdatesCheckBox.Toggled += (o, e) =>
                {
                    BrainApp.Preferences.BetaUpdates = this.betaUpdatesCheckBox.State == CheckBoxState.On;
                };
            }
            this.showCalendarCheckBox.State = BrainApp.Preferences.ShowCalendar ? CheckBoxState.On : CheckBoxState.Off;
            this.showCalendarCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowCalendar = this.showCalendarCheckBox.State == CheckBoxState.On;
                if (WindowManager.CalendarWindow != null)
                    WindowManager.CalendarWindow.Plex.RefreshLayout();
                this.showWeekNumbersCheckBox.Sensitive = BrainApp.Preferences.ShowCalendar;
            };
            this.showWeekNumbersCheckBox.State = BrainApp.Preferences.ShowWeekNumbers ? CheckBoxState.On : CheckBoxState.Off;
            this.showWeekNumbersCheckBox.Sensitive = BrainApp.Preferences.ShowCalendar;
            this.showWeekNumbersCheckBox.Toggled += (o, e) =>
            {
                // Writing ShowWeekNumbers refreshes the open calendar window the same way, so the
                // change appears without reopening it.
                BrainApp.Preferences.ShowWeekNumbers = this.showWeekNumbersCheckBox.State == CheckBoxState.On;
                if (WindowManager.CalendarWindow != null)
                    WindowManager.CalendarWindow.Plex.RefreshLayout();
            };
            this.openLinksInBrowserCheckBox.State = BrainApp.Preferences.OpenLinksInBrowser ? CheckBoxState.On : CheckBoxState.Off;
            this.openLinksInBrowserCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.OpenLinksInBrowser = this.openLinksInBrowserCheckBox.State == CheckBoxState.On;
            };
            this.showNotesCheckBox.State = BrainApp.Preferences.ShowNotesOnSelect ? CheckBoxState.On : CheckBoxState.Off;
            this.showNotesCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowNotesOnSelect = this.showNotesCheckBox.State == CheckBoxState.On;
            };
            this.singleClickActivateCheckBox.State = BrainApp.Preferences.SingleClickActivate ? CheckBoxState.On : CheckBoxState.Off;
            this.singleClickActivateCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.SingleClickActivate = this.singleClickActivateCheckBox.State == CheckBoxState.On;
            };
            this.confirmExitCheckBox.State = BrainApp.Preferences.ConfirmExit ? CheckBoxState.On : CheckBoxState.Off;
            this.confirmExitCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ConfirmExit = this.confirmExitCheckBox.State == CheckBoxState.On;
            };
            // The box only shows SyncEnabled. Toggling it does not write the preference; it runs
            // SyncToggleCommand with a ToggleSync context, and that command decides the new state.
            // The box's own state is not passed to the command.
            this.syncCheckBox.State = BrainApp.Preferences.SyncEnabled ? CheckBoxState.On : CheckBoxState.Off;
            this.syncCheckBox.Toggled += (o, e) =>
            {
                ServiceLocator.Get<Commands.SyncToggleCommand>().Execute(new CommandContext(CommandIds.ToggleSync));
            };
            // Each panel from WindowManager.GetPanels is told to update its appearance after the
            // flag changes, so icon size applies to open panels immediately.
            this.largeIconsCheckBox.State = BrainApp.Preferences.LargeIcons ? CheckBoxState.On : CheckBoxState.Off;
            this.largeIconsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.LargeIcons = this.largeIconsCheckBox.State == CheckBoxState.On;
                foreach (var panel in WindowManager.GetPanels())
                    panel.UpdateAppearance(false);
            };
            // Debug logging is exposed only in developer builds, using the same gating as the beta
            // box above.
            if (Features.IsDeveloperBuild)
            {
                this.debugLoggingCheckBox.State = BrainApp.Preferences.DebugLogging ? CheckBoxState.On : CheckBoxState.Off;
                this.debugLoggingCheckBox.Toggled += (o, e) =>
                {
                    BrainApp.Preferences.DebugLogging = this.debugLoggingCheckBox.State == CheckBoxState.On;
                };
            }
            this.rememberWindowCheckBox.State = BrainApp.Preferences.RememberWindowPosition ? CheckBoxState.On : CheckBoxState.Off;
            this.rememberWindowCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.RememberWindowPosition = this.rememberWindowCheckBox.State == CheckBoxState.On;
            };
            this.autoCompleteCheckBox.State = BrainApp.Preferences.AutoComplete ? CheckBoxState.On : CheckBoxState.Off;
            this.autoCompleteCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.AutoComplete = this.autoCompleteCheckBox.State == CheckBoxState.On;
            };
            this.pasteAsPlainTextCheckBox.State = BrainApp.Preferences.PasteAsPlainText ? CheckBoxState.On : CheckBoxState.Off;
            this.pasteAsPlainTextCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.PasteAsPlainText = this.pasteAsPlainTextCheckBox.State == CheckBoxState.On;
            };
            this.smoothScrollingCheckBox.State = BrainApp.Preferences.SmoothScrolling ? CheckBoxState.On : CheckBoxState.Off;
            this.smoothScrollingCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.SmoothScrolling = this.smoothScrollingCheckBox.State == CheckBoxState.On;
            };

            // When a custom server is not in use, the label, entry and status text are hidden with
            // opacity 0 rather than removed, so they keep their space in the layout. The toggle
            // handler sets them back to 1.
            this.customServerCheckBox.State = BrainApp.Preferences.UseCustomServer ? CheckBoxState.On : CheckBoxState.Off;
            this.customServerTextEntry.Text = BrainApp.Preferences.CustomServerUrl;
            if (!BrainApp.Preferences.UseCustomServer)
            {
                this.customServerLabel.Opacity = 0d;
                this.customServerTextEntry.Opacity = 0d;
                this.customServerStatusLabel.Opacity = 0d;
            }
            this.customServerCheckBox.Toggled += (o, e) =>
            {
                // Saves the flag, shows or hides the three server controls to match it, then
                // refreshes the status text so it reflects the new on or off state.
                var enabled = this.customServerCheckBox.State == CheckBoxState.On;
                BrainApp.Preferences.UseCustomServer = enabled;
                this.customServerLabel.Opacity = enabled ? 1 : 0;
                this.customServerTextEntry.Opacity = enabled ? 1 : 0;
                this.customServerStatusLabel.Opacity = enabled ? 1 : 0;
                UpdateCustomServerStatus();
            };
            this.customServerTextEntry.Changed += (o, e) =>
            {
                // Text is stored only when UrlValidator accepts it. Invalid input stays in the
                // entry without overwriting the last valid URL, and the status text is refreshed
                // either way.
                if (UrlValidator.IsValid(this.customServerTextEntry.Text))
                    BrainApp.Preferences.CustomServerUrl = this.customServerTextEntry.Text;
                UpdateCustomServerStatus();
            };
            // Runs once after wiring so the status label matches the loaded settings before any
            // user change.
            UpdateCustomServerStatus();

            this.hideMenuBarCheckBox.State = BrainApp.Preferences.HideMenuBar ? CheckBoxState.On : CheckBoxState.Off;
            this.hideMenuBarCheckBox.Toggled += (o, e) =>
            {
                // The menu bar change is saved and UpdateRestartNotice is called, the same pair
                // used for NativeTitleBar.
                BrainApp.Preferences.HideMenuBar = this.hideMenuBarCheckBox.State == CheckBoxState.On;
                UpdateRestartNotice();
            };

            // The theme values in effect when the window opened are saved before any theme handler
            // can change them.
            this.initialFollowSystemTheme = BrainApp.Preferences.FollowSystemTheme;
            this.initialDarkTheme = BrainApp.Preferences.DarkTheme;
            // The combo uses one of two layouts. Without system-theme support, index 0 means light
            // and index 1 means dark. With support, index 0 follows the system, 1 is light and 2
            // is dark; for example, FollowSystemTheme false with DarkTheme true selects index 2.
            if (!BrainApp.Platform.SupportsSystemTheme())
            {
                this.themeComboBox.SelectedIndex = BrainApp.Preferences.DarkTheme ? 1 : 0;
                this.themeComboBox.SelectionChanged += (o, e) =>
                {
                    BrainApp.Preferences.DarkTheme = this.themeComboBox.SelectedIndex == 1;
                };
            }
            else
            {
                if (BrainApp.Preferences.FollowSystemTheme)
                    this.themeComboBox.SelectedIndex = 0;
                else
                    this.themeComboBox.SelectedIndex = BrainApp.Preferences.DarkTheme ? 2 : 1;
                this.themeComboBox.SelectionChanged += (o, e) =>
                {
                    // Choosing to follow the system writes only FollowSystemTheme and returns, so
                    // DarkTheme keeps its last explicit value. Indexes 1 and 2 clear the follow
                    // flag and set DarkTheme to true only for index 2.
                    if (this.themeComboBox.SelectedIndex == 0)
                    {
                        BrainApp.Preferences.FollowSystemTheme = true;
                        return;
                    }
                    BrainApp.Preferences.FollowSystemTheme = false;
                    BrainApp.Preferences.DarkTheme = this.themeComboBox.SelectedIndex == 2;
                };
            }

            // Hardware acceleration as it was at open is saved before the handler can change it.
            this.initialHardwareAcceleration = BrainApp.Preferences.HardwareAcceleration;
            this.hardwareAccelerationCheckBox.State = BrainApp.Preferences.HardwareAcceleration ? CheckBoxState.On : CheckBoxState.Off;
            this.hardwareAccelerationCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.HardwareAcceleration = this.hardwareAccelerationCheckBox.State == CheckBoxState.On;
            };
            // RefreshBrainWindows is used by the display-related settings, such as link labels,
            // icons, tags and label positions, so open brain windows show the change.
            this.showLinkLabelsCheckBox.State = BrainApp.Preferences.ShowLinkLabels ? CheckBoxState.On : CheckBoxState.Off;
            this.showLinkLabelsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowLinkLabels = this.showLinkLabelsCheckBox.State == CheckBoxState.On;
                RefreshBrainWindows();
            };
            // NativeTitleBar calls UpdateRestartNotice instead of refreshing windows, like
            // HideMenuBar.
            this.nativeTitleBarCheckBox.State = BrainApp.Preferences.NativeTitleBar ? CheckBoxState.On : CheckBoxState.Off;
            this.nativeTitleBarCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.NativeTitleBar = this.nativeTitleBarCheckBox.State == CheckBoxState.On;
                UpdateRestartNotice();
            };
            this.showStatusBarCheckBox.State = BrainApp.Preferences.ShowStatusBar ? CheckBoxState.On : CheckBoxState.Off;
            this.showStatusBarCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowStatusBar = this.showStatusBarCheckBox.State == CheckBoxState.On;
            };
            this.showThoughtIconsCheckBox.State = BrainApp.Preferences.ShowThoughtIcons ? CheckBoxState.On : CheckBoxState.Off;
            this.showThoughtIconsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowThoughtIcons = this.showThoughtIconsCheckBox.State == CheckBoxState.On;
                RefreshBrainWindows();
            };
            this.showAttachmentIconsCheckBox.State = BrainApp.Preferences.ShowAttachmentIcons ? CheckBoxState.On : CheckBoxState.Off;
            this.showAttachmentIconsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowAttachmentIcons = this.showAttachmentIconsCheckBox.State == CheckBoxState.On;
                RefreshBrainWindows();
            };
            this.showTagsCheckBox.State = BrainApp.Preferences.ShowTags ? CheckBoxState.On : CheckBoxState.Off;
            this.showTagsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowTags = this.showTagsCheckBox.State == CheckBoxState.On;
                RefreshBrainWindows();
            };
            // Label wrapping changes thought sizes, so each window from
            // GetBrainWindows(Guid.Empty) invalidates its thoughts with true, rather than just
            // redrawing.
            this.wrapLabelsCheckBox.State = BrainApp.Preferences.WrapLabels ? CheckBoxState.On : CheckBoxState.Off;
            this.wrapLabelsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.WrapLabels = this.wrapLabelsCheckBox.State == CheckBoxState.On;
                foreach (var dw in WindowManager.GetBrainWindows(Guid.Empty))
                    dw.Plex.InvalidateThoughts(true);
            };

            // The combo index is cast straight to ThoughtSortOrder, so the combo's item order must
            // match the enum's numeric values: index 2 means the value 2. After a change, every
            // brain window reapplies its sort.
            this.sortOrderComboBox.SelectedIndex = (int) BrainApp.Preferences.SortOrder;
            this.sortOrderComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.SortOrder = (ThoughtSortOrder) this.sortOrderComboBox.SelectedIndex;
                foreach (var dw in WindowManager.GetBrainWindows(Guid.Empty))
                    dw.Plex.ApplySortOrder();
            };
            // Uses the same index-to-enum cast for StorageLocation. Nothing is reapplied here; the
            // value is only stored.
            this.serverLocationComboBox.SelectedIndex = (int) BrainApp.Preferences.ServerLocation;
            this.serverLocationComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.ServerLocation = (Ixlerio.StorageLocation) this.serverLocationComboBox.SelectedIndex;
            };
            // DateFormat is stored as the selected item's text. The initial selection therefore
            // works only if the stored string equals one of the combo's items.
            this.dateFormatComboBox.SelectedItem = BrainApp.Preferences.DateFormat;
            this.dateFormatComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.DateFormat = this.dateFormatComboBox.SelectedText;
            };
            // The clock combo is filled from localized labels: one label when Use24HourClock is
            // true, another when it is false.
            this.clockFormatComboBox.SelectedItem = BrainApp.Preferences.Use24HourClock
                ? Localization.GetText(DecryptString("", "\u0082æîä\u0011äFb¯5"), 0, false)
                : Localization.GetText(DecryptString("o[X,(){\u000C\u0011\u000F\u0017\u001D\rãã÷þÑ\u0087àØÌ±¾²³\u0095", "uírU'afËé\u008Dä4"), 0, false);
            this.clockFormatComboBox.SelectionChanged += (o, e) =>
            {
                // On change, the 24-hour flag becomes true only when the selected text equals the
                // single localized label compared here. Any other selection stores false.
                BrainApp.Preferences.Use24HourClock = this.clockFormatComboBox.SelectedText == Localization.GetText(DecryptString("", "ñÞ&Ô±\u0002àqæ"), 0, false);
            };
            this.encryptionCheckBox.State = BrainApp.Preferences.EncryptionEnabled ? CheckBoxState.On : CheckBoxState.Off;
            this.encryptionCheckBox.Toggled += (o, e) =>
            {
                // The command runs only when the box state and the stored flag disagree, so a
                // toggle that already matches the preference does nothing. Changing
                // EncryptionEnabled is left to EncryptionToggleCommand.
                if (BrainApp.Preferences.EncryptionEnabled != (this.encryptionCheckBox.State == CheckBoxState.On))
                    ServiceLocator.Get<Commands.EncryptionToggleCommand>().Execute(new CommandContext(CommandIds.ToggleEncryption));
            };
            this.showDistantThoughtsCheckBox.State = BrainApp.Preferences.ShowDistantThoughts ? CheckBoxState.On : CheckBoxState.Off;
            this.showDistantThoughtsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowDistantThoughts = this.showDistantThoughtsCheckBox.State == CheckBoxState.On;
                RefreshBrainWindows();
            };
            if (Features.IsDeveloperBuild)
            {
                // This box is inverted. Checked means animations are on, so the box is On when
                // DisableAnimations is false, and the handler stores the negation.
                this.animationsCheckBox.State = !BrainApp.Preferences.DisableAnimations ? CheckBoxState.On : CheckBoxState.Off;
                this.animationsCheckBox.Toggled += (o, e) =>
                {
                    BrainApp.Preferences.DisableAnimations = !(this.animationsCheckBox.State == CheckBoxState.On);
                    RefreshBrainWindows();
                };
            }
            // Uses the same index-to-enum cast for LinkCurveStyle. Unlike the label positions
            // below, nothing is refreshed here.
            this.linkStyleComboBox.SelectedIndex = (int) BrainApp.Preferences.LinkStyle;
            this.linkStyleComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.LinkStyle = (LinkCurveStyle) this.linkStyleComboBox.SelectedIndex;
            };
            // The thought and link label position combos both cast their index to LabelPosition,
            // so both must list items in that enum's order. Each change refreshes the brain
            // windows.
            this.thoughtLabelPositionComboBox.SelectedIndex = (int) BrainApp.Preferences.ThoughtLabelPosition;
            this.thoughtLabelPositionComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.ThoughtLabelPosition = (LabelPosition) this.thoughtLabelPositionComboBox.SelectedIndex;
                RefreshBrainWindows();
            };
            this.linkLabelPositionComboBox.SelectedIndex = (int) BrainApp.Preferences.LinkLabelPosition;
            this.linkLabelPositionComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.LinkLabelPosition = (LabelPosition) this.linkLabelPositionComboBox.SelectedIndex;
                RefreshBrainWindows();
            };

            // Maps the stored mode to one of three item objects. A stored value outside those
            // three cases leaves the combo's selection as it was.
            switch (BrainApp.Preferences.UpdateCheck)
            {
                case PreferenceTypes.UpdateCheckMode.Never:
                    this.updateModeComboBox.SelectedItem = this.updateNeverItem;
                    break;
                case PreferenceTypes.UpdateCheckMode.Notify:
                    this.updateModeComboBox.SelectedItem = this.updateNotifyItem;
                    break;
                case PreferenceTypes.UpdateCheckMode.Install:
                    this.updateModeComboBox.SelectedItem = this.updateInstallItem;
                    break;
            }
            // Maps back by comparing the selected item to each known item with Equals, checking
            // Install, then Notify, then Never. If none matches, UpdateCheck is left unchanged.
            this.updateModeComboBox.SelectionChanged += (o, e) =>
            {
                if (this.updateModeComboBox.SelectedItem.Equals(this.updateInstallItem))
                {
                    BrainApp.Preferences.UpdateCheck = PreferenceTypes.UpdateCheckMode.Install;
                    return;
                }
                if (this.updateModeComboBox.SelectedItem.Equals(this.updateNotifyItem))
                {
                    BrainApp.Preferences.UpdateCheck = PreferenceTypes.UpdateCheckMode.Notify;
                    return;
                }
                if (this.updateModeComboBox.SelectedItem.Equals(this.updateNeverItem))
                    BrainApp.Preferences.UpdateCheck = PreferenceTypes.UpdateCheckMode.Never;
            };
            // The double-click combo holds two item objects, and only the open-notes item sets
            // DoubleClickOpensNotes. Any other selection stores false.
            this.doubleClickActionComboBox.SelectedItem = BrainApp.Preferences.DoubleClickOpensNotes ? this.openNotesItem : this.activateItem;
            this.doubleClickActionComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.DoubleClickOpensNotes = this.doubleClickActionComboBox.SelectedItem.Equals(this.openNotesItem);
            };

            // The three localized labels are looked up once and captured by the handler, so the
            // initial selection and the later string comparisons use the same text.
            var offText = Localization.GetText(DecryptString("", "qe^ç\u0094þ\u0012$"), 0, false);
            var partialText = Localization.GetText(DecryptString("´\u009E\u009Fjbs5r[UQ[7)=9\u0004\u001BA7\u0011óêëê", "âÓ\u0081¸û,k\u0004Xì4"), 0, false);
            var fullText = Localization.GetText(DecryptString("", "¶\u0007¸\u00A0\u0012_`É±ñ½Æ+"), 0, false);
            // Two flags become three states. If SearchIndexing is false the combo shows off,
            // whatever IndexAttachments holds. Otherwise it shows partial when attachments are not
            // indexed and full when they are.
            if (!BrainApp.Preferences.SearchIndexing)
                this.searchIndexComboBox.SelectedItem = offText;
            else if (!BrainApp.Preferences.IndexAttachments)
                this.searchIndexComboBox.SelectedItem = partialText;
            else
                this.searchIndexComboBox.SelectedItem = fullText;
            this.searchIndexComboBox.SelectionChanged += (o, e) =>
            {
                // Maps the choice back to both flags: partial is indexing on with attachments off,
                // full is both on, and off clears both. Text that matches none of the three
                // changes nothing.
                var selected = this.searchIndexComboBox.SelectedItem.ToString();
                if (selected == partialText)
                {
                    BrainApp.Preferences.SearchIndexing = true;
                    BrainApp.Preferences.IndexAttachments = false;
                    return;
                }
                if (selected == fullText)
                {
                    BrainApp.Preferences.SearchIndexing = true;
                    BrainApp.Preferences.IndexAttachments = true;
                    return;
                }
                if (selected == offText)
                {
                    BrainApp.Preferences.SearchIndexing = false;
                    BrainApp.Preferences.IndexAttachments = false;
                }
            };

            // A stored render mode not among the combo's items is reset to the Auto enum name and
            // saved, so the combo is always given an item it holds.
            if (!this.renderModeComboBox.Items.Contains(BrainApp.Preferences.RenderMode))
                BrainApp.Preferences.RenderMode = PreferenceTypes.RenderModes.Auto.ToString();
            this.renderModeComboBox.SelectedItem = BrainApp.Preferences.RenderMode;
            this.renderModeComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.RenderMode = this.renderModeComboBox.SelectedItem.ToString();
            };
            // The tray icon box may not exist in this window. When it is null, ShowTrayIcon is
            // neither shown nor changeable here.
            if (this.trayIconCheckBox != null)
            {
                this.trayIconCheckBox.State = BrainApp.Preferences.ShowTrayIcon ? CheckBoxState.On : CheckBoxState.Off;
                this.trayIconCheckBox.Toggled += (o, e) =>
                {
                    BrainApp.Preferences.ShowTrayIcon = this.trayIconCheckBox.State == CheckBoxState.On;
                };
            }
            // The value at open is saved first. The handler then writes the preference and passes
            // the new value to BrainApp.Platform.SetLaunchAtStartup, so the system setting is
            // applied at toggle time rather than on close.
            this.initialLaunchAtStartup = BrainApp.Preferences.LaunchAtStartup;
            this.launchAtStartupCheckBox.State = BrainApp.Preferences.LaunchAtStartup ? CheckBoxState.On : CheckBoxState.Off;
            this.launchAtStartupCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.LaunchAtStartup = this.launchAtStartupCheckBox.State == CheckBoxState.On;
                BrainApp.Platform.SetLaunchAtStartup(BrainApp.Preferences.LaunchAtStartup);
            };
            // SingleInstance as it was at open is saved; the handler only stores the new value.
            this.initialSingleInstance = BrainApp.Preferences.SingleInstance;
            this.singleInstanceCheckBox.State = BrainApp.Preferences.SingleInstance ? CheckBoxState.On : CheckBoxState.Off;
            this.singleInstanceCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.SingleInstance = this.singleInstanceCheckBox.State == CheckBoxState.On;
            };
            // Showing the grid affects both the layout options and the drawn canvas, so it calls
            // UpdateLayoutOptions and then refreshes the brain windows. Snap to grid only
            // refreshes.
            this.showGridCheckBox.State = BrainApp.Preferences.ShowGrid ? CheckBoxState.On : CheckBoxState.Off;
            this.showGridCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowGrid = this.showGridCheckBox.State == CheckBoxState.On;
                UpdateLayoutOptions();
                RefreshBrainWindows();
            };
            this.snapToGridCheckBox.State = BrainApp.Preferences.SnapToGrid ? CheckBoxState.On : CheckBoxState.Off;
            this.snapToGridCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.SnapToGrid = this.snapToGridCheckBox.State == CheckBoxState.On;
                RefreshBrainWindows();
            };

            // The selected index is the language's position in Localization.Languages, so the
            // combo must list languages in that order. IndexOf gives -1 when the stored language
            // is not in the list. The handler reads back by index.
            this.initialLanguage = BrainApp.Preferences.Language;
            this.languageComboBox.SelectedIndex = Localization.Languages.IndexOf(BrainApp.Preferences.Language);
            this.languageComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.Language = Localization.Languages[this.languageComboBox.SelectedIndex];
            };
            // Uses the same position-based mapping against Ixlerio.ServerRegions.All, after saving
            // the region that was in effect at open.
            this.initialServerRegion = BrainApp.Preferences.ServerRegion;
            this.serverRegionComboBox.SelectedIndex = Ixlerio.ServerRegions.All.IndexOf(BrainApp.Preferences.ServerRegion);
            this.serverRegionComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.ServerRegion = Ixlerio.ServerRegions.All[this.serverRegionComboBox.SelectedIndex];
            };

            // The label shows the current data folder. The button's handler does not update this
            // label after a move.
            this.dataFolderLabel.Text = BrainApp.GetDataFolder();
            this.moveDataFolderButton.Clicked += (o, e) =>
            {
                var answer = BrainApp.Dialogs.AskQuestion(
                    Localization.GetText(DecryptString("¬\u0086\u0097\u0091jk=JSMISO!%1<\u0013I-\u001D\u001DííôËëÉßÕÜ§\u0085¿´¿\u0091\u0085\u009C\u0094UhbywKK", "ÏéÚT+Þ\u0098"), 0, false),
                    Localization.GetText(DecryptString("ðÒ£¥¿°ðµ\u009E\u0096\u009Cg{uy}@_\u001Dy))!187\u001F\u001D\u000BáàëÙóÀËÅÑÐ¨\u009Aµ©\u008C\u0080\u009E\u0090", "Ã©Iý¤ìQk2{¤\u0083"), 1, false),
                    new[]
                    {
                        Localization.GetText(DecryptString("\u008B¥£ª\u008A\u0082Ý¹cgsrr", "î\"\u00826e\u0092\\z"), 0, false),
                        Localization.GetText(DecryptString("ý³¹\u00A0´\u008CÇ¿¼", "¹è¥w÷\u0008"), 0, false)
                    });
                if (answer == Localization.GetText(DecryptString("", "Ü$éð\u0010½þnÖhÂ"), 0, false))
                {
                    var dialog = new SelectFolderDialog(Localization.GetText(DecryptString("", "Ùrsã$¼0~"), 0, false));
                    // Cancelling the folder dialog returns with nothing changed. Otherwise
                    // BrainApp.MoveDataFolder is passed the chosen folder and false.
                    if (!dialog.Run(WindowManager.MainWindow))
                        return;
                    BrainApp.MoveDataFolder(dialog.Folder, false);
                }
            };

            // The label shows the resolved path from BrainApp.Paths.BackupPath, not the raw
            // preference, because the preference may be null when the default folder is used.
            this.initialBackupFolder = BrainApp.Preferences.BackupFolder;
            this.backupFolderLabel.Text = BrainApp.Paths.BackupPath;
            this.chooseBackupFolderButton.Clicked += (o, e) =>
            {
                var dialog = new SelectFolderDialog(Localization.GetText(DecryptString("", "È\u000FnWK¤QV¾û*"), 0, false));
                if (!dialog.Run(WindowManager.MainWindow))
                    return;
                // A fixed subfolder name is appended to the chosen folder with Path.Combine, and
                // the label and the preference both receive that combined path, so they agree.
                var folderPath = Path.Combine(dialog.Folder, DecryptString("", "¾Ê\u0007]\\\u0018\"j¿`¨å"));
                this.backupFolderLabel.Text = folderPath;
                BrainApp.Preferences.BackupFolder = folderPath;
            };
            // A null BackupFolder means the default location, so the default box is checked
            // exactly when no custom folder is stored. UpdateBackupFolderControls then adjusts the
            // dependent controls before the handler is attached.
            this.defaultBackupFolderCheckBox.State = BrainApp.Preferences.BackupFolder == null ? CheckBoxState.On : CheckBoxState.Off;
            UpdateBackupFolderControls();
            this.defaultBackupFolderCheckBox.Toggled += (o, e) =>
            {
                // Checking the box clears a stored custom folder. Unchecking it asks a question;
                // if the answer equals the compared localized label, the box is switched back on.
                // Either way the dependent controls are updated afterwards.
                if (this.defaultBackupFolderCheckBox.State == CheckBoxState.On && BrainApp.Preferences.BackupFolder != null)
                {
                    BrainApp.Preferences.BackupFolder = null;
                }
                else if (this.defaultBackupFolderCheckBox.State == CheckBoxState.Off
                    && BrainApp.Dialogs.AskQuestion(
                        Localization.GetText(DecryptString("", ""), 0, false),
                        Localization.GetText(DecryptString("ÍùöòÊË\u009Dê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&L~|JLWn/5%<2\u0004.\u0018\n\u001AåùûéÛþÑÅÐ¬¢´", "§·?ê¤'yj²¢\u001Eµ"), 1, false),
                        new[]
                        {
                            Localization.GetText(DecryptString("=óùàôÌ\u0087óÖÐ¦©¿", ""), 0, false),
                            Localization.GetText(DecryptString("¿pxguO\u0006`}", "(\u008D\u0019/4UÎ)"), 0, false)
                        }) == Localization.GetText(DecryptString("", "·\u0096|\u0003"), 0, false))
                {
                    this.defaultBackupFolderCheckBox.State = CheckBoxState.On;
                }
                UpdateBackupFolderControls();
            };

            // Each proxy setting is saved and then pushed with BrainApp.Network.ApplySettings. For
            // the text entries this happens on every change, so each keystroke reapplies the
            // settings.
            this.useProxyCheckBox.State = BrainApp.Preferences.UseProxy ? CheckBoxState.On : CheckBoxState.Off;
            this.useProxyCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.UseProxy = this.useProxyCheckBox.State == CheckBoxState.On;
                // The two proxy checkboxes also call UpdateProxyControls, so the fields that
                // depend on them are enabled or disabled before the network settings are
                // reapplied.
                UpdateProxyControls();
                BrainApp.Network.ApplySettings();
            };
            this.proxyAuthenticationCheckBox.State = BrainApp.Preferences.ProxyRequiresAuthentication ? CheckBoxState.On : CheckBoxState.Off;
            this.proxyAuthenticationCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ProxyRequiresAuthentication = this.proxyAuthenticationCheckBox.State == CheckBoxState.On;
                UpdateProxyControls();
                BrainApp.Network.ApplySettings();
            };
            this.proxyHostTextEntry.Text = BrainApp.Preferences.ProxyHost;
            this.proxyHostTextEntry.Changed += (o, e) =>
            {
                BrainApp.Preferences.ProxyHost = this.proxyHostTextEntry.Text;
                BrainApp.Network.ApplySettings();
            };
            // The port is stored as the raw entry text. Nothing here parses it or checks its
            // range.
            this.proxyPortTextEntry.Text = BrainApp.Preferences.ProxyPort;
            this.proxyPortTextEntry.Changed += (o, e) =>
            {
                BrainApp.Preferences.ProxyPort = this.proxyPortTextEntry.Text;
                BrainApp.Network.ApplySettings();
            };
            this.proxyUserTextEntry.Text = BrainApp.Preferences.ProxyUser;
            this.proxyUserTextEntry.Changed += (o, e) =>
            {
                BrainApp.Preferences.ProxyUser = this.proxyUserTextEntry.Text;
                BrainApp.Network.ApplySettings();
            };
            // The password is copied to and from the entry's Password property and applied in the
            // same way as the other proxy fields.
            this.proxyPasswordEntry.Password = BrainApp.Preferences.ProxyPassword;
            this.proxyPasswordEntry.Changed += (o, e) =>
            {
                BrainApp.Preferences.ProxyPassword = this.proxyPasswordEntry.Password;
                BrainApp.Network.ApplySettings();
            };
            // Runs once after wiring so the proxy fields start with the right enabled state.
            UpdateProxyControls();

            // Finds the item whose Id matches the stored dictionary. SingleOrDefault throws if two
            // items share that Id. With no match, the first item is chosen and its Id saved, so
            // the list must hold at least one item.
            var selectedDictionary = this.dictionaryComboBox.Items.SingleOrDefault(item => (item as DictionaryItem).Id == BrainApp.Preferences.DictionaryId);
            if (selectedDictionary == null)
            {
                selectedDictionary = this.dictionaryComboBox.Items[0];
                BrainApp.Preferences.DictionaryId = ((DictionaryItem) selectedDictionary).Id;
            }
            this.dictionaryComboBox.SelectedItem = selectedDictionary;
            this.dictionaryComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.DictionaryId = ((DictionaryItem) this.dictionaryComboBox.SelectedItem).Id;
            };

            // Sharing as it was at open is saved. Toggling updates the sharing controls and
            // reapplies the network settings.
            this.initialEnableSharing = BrainApp.Preferences.EnableSharing;
            this.sharingCheckBox.State = BrainApp.Preferences.EnableSharing ? CheckBoxState.On : CheckBoxState.Off;
            this.sharingCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.EnableSharing = this.sharingCheckBox.State == CheckBoxState.On;
                UpdateSharingControls();
                BrainApp.Network.ApplySettings();
            };
            this.initialSharingName = BrainApp.Preferences.SharingName;
            // The entry shows the stored name passed through FormatSharingName, while edits store
            // the entry's raw text. Each edit also reapplies the network settings.
            this.sharingNameTextEntry.Text = FormatSharingName(BrainApp.Preferences.SharingName);
            this.sharingNameTextEntry.Changed += (o, e) =>
            {
                BrainApp.Preferences.SharingName = this.sharingNameTextEntry.Text;
                BrainApp.Network.ApplySettings();
            };
            // Runs once after wiring so the sharing controls start consistent with EnableSharing.
            UpdateSharingControls();

            // The default zoom is shown as text produced with a fixed format string, so the combo
            // must hold an item with exactly that text for the initial selection to apply.
            this.zoomComboBox.SelectedItem = BrainApp.Preferences.DefaultZoom.ToString(DecryptString("gpU", "óY\u0094u}\"«ÊþR6Sb°\\"));
            this.zoomComboBox.SelectionChanged += (o, e) =>
            {
                // The selection is parsed with float.TryParse using the current culture. Text that
                // does not parse changes nothing. A parsed value is stored and set as the zoom of
                // every brain window's renderer.
                if (float.TryParse(this.zoomComboBox.SelectedItem.ToString(), out var value))
                {
                    BrainApp.Preferences.DefaultZoom = value;
                    foreach (var dw in WindowManager.GetBrainWindows(Guid.Empty))
                        dw.Plex.Renderer.Zoom = value;
                }
            };
            this.lineThicknessComboBox.SelectedItem = BrainApp.Preferences.LinkThickness;
            this.lineThicknessComboBox.SelectionChanged += (o, e) =>
            {
                // The selected item is unboxed with a cast to float, so the combo's items must be
                // boxed floats; any other boxed type, even a double, throws InvalidCastException.
                // Renderers are then invalidated.
                BrainApp.Preferences.LinkThickness = (float) this.lineThicknessComboBox.SelectedItem;
                foreach (var dw in WindowManager.GetBrainWindows(Guid.Empty))
                    dw.Plex.Renderer.Invalidate();
            };
            this.textSizeComboBox.SelectedItem = BrainApp.Preferences.TextSize;
            this.textSizeComboBox.SelectionChanged += (o, e) =>
            {
                // Text size uses the same unboxing rule, so the items must be boxed ints. Each
                // window then reapplies its text size.
                BrainApp.Preferences.TextSize = (int) this.textSizeComboBox.SelectedItem;
                foreach (var dw in WindowManager.GetBrainWindows(Guid.Empty))
                    dw.Plex.ApplyTextSize();
            };
            this.gridModeComboBox.SelectedItem = BrainApp.Preferences.GridMode;
            this.gridModeComboBox.SelectionChanged += (o, e) =>
            {
                // The grid mode is cast from the selected item and UpdateLayoutOptions is called.
                // Brain windows are not refreshed here.
                BrainApp.Preferences.GridMode = (GridMode) this.gridModeComboBox.SelectedItem;
                UpdateLayoutOptions();
            };
            this.trafficComboBox.SelectedItem = BrainApp.Preferences.TrafficMode;
            this.trafficComboBox.SelectionChanged += (o, e) =>
            {
                // Traffic mode is applied on each brain window itself, not on its Plex. As with
                // the other item casts, each item must be a boxed Ixlerio.TrafficMode.
                BrainApp.Preferences.TrafficMode = (Ixlerio.TrafficMode) this.trafficComboBox.SelectedItem;
                foreach (var dw in WindowManager.GetBrainWindows(Guid.Empty))
                    dw.ApplyTrafficMode();
            };
            this.compactModeCheckBox.State = BrainApp.Preferences.CompactMode ? CheckBoxState.On : CheckBoxState.Off;
            this.compactModeCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.CompactMode = this.compactModeCheckBox.State == CheckBoxState.On;
            };
            this.shadowsCheckBox.State = BrainApp.Preferences.ShowShadows ? CheckBoxState.On : CheckBoxState.Off;
            this.shadowsCheckBox.Toggled += (o, e) =>
            {
                // Shadows, selection highlight and gradients only change how things are drawn, so
                // they invalidate each window's renderer instead of relaying out thoughts.
                BrainApp.Preferences.ShowShadows = this.shadowsCheckBox.State == CheckBoxState.On;
                foreach (var dw in WindowManager.GetBrainWindows(Guid.Empty))
                    dw.Plex.Renderer.Invalidate();
            };
            this.autoPlayMediaCheckBox.State = BrainApp.Preferences.AutoPlayMedia ? CheckBoxState.On : CheckBoxState.Off;
            this.autoPlayMediaCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.AutoPlayMedia = this.autoPlayMediaCheckBox.State == CheckBoxState.On;
            };
            this.showHiddenThoughtsCheckBox.State = BrainApp.Preferences.ShowHiddenThoughts ? CheckBoxState.On : CheckBoxState.Off;
            this.showHiddenThoughtsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowHiddenThoughts = this.showHiddenThoughtsCheckBox.State == CheckBoxState.On;
            };
            this.middleClickCheckBox.State = BrainApp.Preferences.MiddleClickOpensTab ? CheckBoxState.On : CheckBoxState.Off;
            this.middleClickCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.MiddleClickOpensTab = this.middleClickCheckBox.State == CheckBoxState.On;
            };
            this.trackpadGesturesCheckBox.State = BrainApp.Preferences.TrackpadGestures ? CheckBoxState.On : CheckBoxState.Off;
            this.trackpadGesturesCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.TrackpadGestures = this.trackpadGesturesCheckBox.State == CheckBoxState.On;
            };

            // UpdateNotesControls runs before the two notes handlers are attached. This method
            // does not set those boxes' states itself.
            UpdateNotesControls();
            this.notesAutoSaveCheckBox.Toggled += (o, e) =>
            {
                // Toggles are ignored while the auto-save box is disabled, so a state change that
                // arrives then does not write NotesAutoSave.
                if (this.notesAutoSaveCheckBox.Sensitive)
                {
                    BrainApp.Preferences.NotesAutoSave = this.notesAutoSaveCheckBox.State == CheckBoxState.On;
                    UpdateNotesControls();
                }
            };
            this.notesEditableCheckBox.Toggled += (o, e) =>
            {
                // This box is inverted. Checked means editable, so NotesReadOnly stores the
                // negation, and the notes controls are then brought up to date.
                BrainApp.Preferences.NotesReadOnly = !(this.notesEditableCheckBox.State == CheckBoxState.On);
                UpdateNotesControls();
            };

            this.showOutlineCheckBox.State = BrainApp.Preferences.ShowOutline ? CheckBoxState.On : CheckBoxState.Off;
            this.showOutlineCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowOutline = this.showOutlineCheckBox.State == CheckBoxState.On;
                UpdateLayoutOptions();
                this.outlineCollapsedCheckBox.Sensitive = BrainApp.Preferences.ShowOutline;
            };
            this.outlineCollapsedCheckBox.State = BrainApp.Preferences.OutlineCollapsed ? CheckBoxState.On : CheckBoxState.Off;
            this.outlineCollapsedCheckBox.Sensitive = BrainApp.Preferences.ShowOutline;
            this.outlineCollapsedCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.OutlineCollapsed = this.outlineCollapsedCheckBox.State == CheckBoxState.On;
                UpdateLayoutOptions();
            };
            this.autoExpandCheckBox.State = BrainApp.Preferences.AutoExpand ? CheckBoxState.On : CheckBoxState.Off;
            this.autoExpandCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.AutoExpand = this.autoExpandCheckBox.State == CheckBoxState.On;
            };
            this.highlightSelectionCheckBox.State = BrainApp.Preferences.HighlightSelection ? CheckBoxState.On : CheckBoxState.Off;
            this.highlightSelectionCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.HighlightSelection = this.highlightSelectionCheckBox.State == CheckBoxState.On;
                foreach (var dw in WindowManager.GetBrainWindows(Guid.Empty))
                    dw.Plex.Renderer.Invalidate();
            };
            this.showPinsCheckBox.State = BrainApp.Preferences.ShowPins ? CheckBoxState.On : CheckBoxState.Off;
            this.showPinsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowPins = this.showPinsCheckBox.State == CheckBoxState.On;
            };
            // The timeline, siblings, jumps and parents settings each call UpdateLayoutOptions
            // after saving, because they change which parts of the layout are shown.
            this.showTimelineCheckBox.State = BrainApp.Preferences.ShowTimeline ? CheckBoxState.On : CheckBoxState.Off;
            this.showTimelineCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowTimeline = this.showTimelineCheckBox.State == CheckBoxState.On;
                UpdateLayoutOptions();
            };
            // The editor combo holds two item objects, and only the rich-text item sets
            // UseRichTextEditor. Any other selection stores false.
            this.noteEditorComboBox.SelectedItem = BrainApp.Preferences.UseRichTextEditor ? this.richTextItem : this.plainTextItem;
            this.noteEditorComboBox.SelectionChanged += (o, e) =>
            {
                BrainApp.Preferences.UseRichTextEditor = this.noteEditorComboBox.SelectedItem.Equals(this.richTextItem);
            };
            this.autoCorrectCheckBox.State = BrainApp.Preferences.AutoCorrect ? CheckBoxState.On : CheckBoxState.Off;
            this.autoCorrectCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.AutoCorrect = this.autoCorrectCheckBox.State == CheckBoxState.On;
            };
            this.autoLinkUrlsCheckBox.State = BrainApp.Preferences.AutoLinkUrls ? CheckBoxState.On : CheckBoxState.Off;
            this.autoLinkUrlsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.AutoLinkUrls = this.autoLinkUrlsCheckBox.State == CheckBoxState.On;
            };
            // Showing thought types changes the thoughts' content, so each window invalidates its
            // thoughts with true, as the wrap-labels setting does.
            this.showThoughtTypesCheckBox.State = BrainApp.Preferences.ShowThoughtTypes ? CheckBoxState.On : CheckBoxState.Off;
            this.showThoughtTypesCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowThoughtTypes = this.showThoughtTypesCheckBox.State == CheckBoxState.On;
                foreach (var dw in WindowManager.GetBrainWindows(Guid.Empty))
                    dw.Plex.InvalidateThoughts(true);
            };
            this.gradientsCheckBox.State = BrainApp.Preferences.UseGradients ? CheckBoxState.On : CheckBoxState.Off;
            this.gradientsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.UseGradients = this.gradientsCheckBox.State == CheckBoxState.On;
                foreach (var dw in WindowManager.GetBrainWindows(Guid.Empty))
                    dw.Plex.Renderer.Invalidate();
            };
            this.showSiblingsCheckBox.State = BrainApp.Preferences.ShowSiblings ? CheckBoxState.On : CheckBoxState.Off;
            this.showSiblingsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowSiblings = this.showSiblingsCheckBox.State == CheckBoxState.On;
                UpdateLayoutOptions();
            };
            this.showJumpsCheckBox.State = BrainApp.Preferences.ShowJumps ? CheckBoxState.On : CheckBoxState.Off;
            this.showJumpsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowJumps = this.showJumpsCheckBox.State == CheckBoxState.On;
                UpdateLayoutOptions();
            };
            this.showParentsCheckBox.State = BrainApp.Preferences.ShowParents ? CheckBoxState.On : CheckBoxState.Off;
            this.showParentsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowParents = this.showParentsCheckBox.State == CheckBoxState.On;
                UpdateLayoutOptions();
            };
            // The attachment, import, export, report, archive and error-log boxes only store their
            // flags. Nothing here pushes those changes to open windows.
            this.openAttachmentsCheckBox.State = BrainApp.Preferences.OpenAttachmentsExternally ? CheckBoxState.On : CheckBoxState.Off;
            this.openAttachmentsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.OpenAttachmentsExternally = this.openAttachmentsCheckBox.State == CheckBoxState.On;
            };
            this.importMetadataCheckBox.State = BrainApp.Preferences.ImportMetadata ? CheckBoxState.On : CheckBoxState.Off;
            this.importMetadataCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ImportMetadata = this.importMetadataCheckBox.State == CheckBoxState.On;
            };
            this.exportNotesCheckBox.State = BrainApp.Preferences.ExportNotes ? CheckBoxState.On : CheckBoxState.Off;
            this.exportNotesCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ExportNotes = this.exportNotesCheckBox.State == CheckBoxState.On;
            };
            this.showReportsCheckBox.State = BrainApp.Preferences.ShowReports ? CheckBoxState.On : CheckBoxState.Off;
            this.showReportsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.ShowReports = this.showReportsCheckBox.State == CheckBoxState.On;
            };
            this.autoArchiveCheckBox.State = BrainApp.Preferences.AutoArchive ? CheckBoxState.On : CheckBoxState.Off;
            this.autoArchiveCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.AutoArchive = this.autoArchiveCheckBox.State == CheckBoxState.On;
            };
            this.logErrorsCheckBox.State = BrainApp.Preferences.LogErrors ? CheckBoxState.On : CheckBoxState.Off;
            this.logErrorsCheckBox.Toggled += (o, e) =>
            {
                BrainApp.Preferences.LogErrors = this.logErrorsCheckBox.State == CheckBoxState.On;
            };
        }
    }
}
