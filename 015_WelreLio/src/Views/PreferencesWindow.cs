/*
 * Loads the saved preferences from App.Settings into the controls of the preferences window, and
 * gives each control a handler that writes the user's change back into App.Settings. Each control
 * gets its saved state first and its Toggled, ValueChanged, SelectionChanged, Changed or Clicked
 * handler only afterwards, so the initial assignment never runs a handler. Many handlers then act
 * on what is open: they redraw the active brain, rebuild, invalidate or reload each brain view,
 * update the toolbar or preview, reconnect sync, or publish an event through EventHub. Some
 * settings are first copied into original* fields, so those fields keep the values from when the
 * window was bound.
 */
using System;
using System.IO;
using System.Linq;
using Xwt;

namespace WelreLio.Views
{
    public partial class PreferencesWindow : PreferencesWindowBase, ITabbedWindow
    {
        /// <summary>
        /// Attaches every handler with +=, so a second call would attach a second copy of each;
        /// every change would then be written, and its side effects run, twice.
        /// </summary>
        private void BindSettings()
        {
            // The margin and line-spacing sliders work in tenths. A stored 1.5 shows as slider
            // position 15, and the handler divides position 15 by 10 and casts to float, which
            // stores 1.5f again.
            leftMarginSlider.Value = App.Settings.LeftMargin * 10;
            leftMarginSlider.ValueChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.LeftMargin = (float)(leftMarginSlider.Value / 10);
            };
            lineSpacingSlider.Value = App.Settings.LineSpacing * 10;
            // Unlike the margin handler, this one also redraws the active brain. The
            // null-conditional call skips the redraw when no brain is active.
            lineSpacingSlider.ValueChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.LineSpacing = (float)(lineSpacingSlider.Value / 10);
                Shell.ActiveBrain?.Redraw();
            };
            // ZoomToSlider and SliderToZoom convert between the stored zoom and a slider position.
            // The handler snaps the position to a multiple of interval_steps before converting it
            // back.
            zoomSlider.Value = ZoomToSlider(App.Settings.Zoom);
            zoomSlider.ValueChanged += delegate (object? sender, EventArgs e)
            {
                int interval_steps = 5;
                // Math.Round rounds halves to even by default. Position 23 gives 4.6, which rounds
                // to 5, so 25. Position 22.5 gives 4.5, which rounds to the even 4, so 20.
                // Position 27.5 gives 5.5, which rounds to 6, so 30.
                double new_value = Math.Round(zoomSlider.Value / interval_steps) * interval_steps;
                if (zoomSlider.Value != new_value)
                {
                    // Assigning the snapped value raises ValueChanged again. That nested call
                    // finds the value already on a multiple of 5 and does nothing, which ends the
                    // recursion.
                    zoomSlider.Value = new_value;
                    double zoom = SliderToZoom(zoomSlider.Value);
                    // Skips the settings write and the redraw when the snapped position maps to
                    // the zoom that is already stored.
                    if (App.Settings.Zoom != zoom)
                    {
                        App.Settings.Zoom = zoom;
                        Shell.ActiveBrain?.Redraw();
                    }
                }
            };
            if (Shell.ActiveBrain != null)
            {
                _ = Shell.ActiveBrain.FontName;
            }
            else
            {
                _ = App.Settings.FontName;
            }
            thoughtSizeSlider.Value = App.Settings.ThoughtSize;
            // Runs after the slider values above have been assigned. No handler for
            // thoughtSizeSlider is attached in this method, so moving it changes no setting here.
            UpdateSliderLabels();
            autoBackupCheck.State = App.Settings.AutoBackup ? CheckBoxState.On : CheckBoxState.Off;
            // The automatic-backup options are enabled only while automatic backup is on. This
            // holds both at load time and after each toggle below.
            autoBackupOptions.Sensitive = App.Settings.AutoBackup;
            autoBackupCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.AutoBackup = autoBackupCheck.State == CheckBoxState.On;
                autoBackupOptions.Sensitive = App.Settings.AutoBackup;
            };
            // Called after the backup check and options have their states, and before the later
            // controls are bound.
            UpdateBackupControls();
            confirmDeleteCheck.State = App.Settings.ConfirmDelete ? CheckBoxState.On : CheckBoxState.Off;
            confirmDeleteCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ConfirmDelete = confirmDeleteCheck.State == CheckBoxState.On;
            };
            showTooltipsCheck.State = App.Settings.ShowTooltips ? CheckBoxState.On : CheckBoxState.Off;
            showTooltipsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowTooltips = showTooltipsCheck.State == CheckBoxState.On;
            };
            spellCheckCheck.State = App.Settings.SpellCheck ? CheckBoxState.On : CheckBoxState.Off;
            spellCheckCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.SpellCheck = spellCheckCheck.State == CheckBoxState.On;
            };
            animateCheck.State = App.Settings.Animate ? CheckBoxState.On : CheckBoxState.Off;
            animateCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.Animate = animateCheck.State == CheckBoxState.On;
                // Slow animation depends on animation. Its check is disabled while Animate is off,
                // both here and at load time, but its own stored AnimateSlowly value is left
                // untouched.
                animateSlowlyCheck.Sensitive = App.Settings.Animate;
            };
            animateSlowlyCheck.State = App.Settings.AnimateSlowly ? CheckBoxState.On : CheckBoxState.Off;
            animateSlowlyCheck.Sensitive = App.Settings.Animate;
            animateSlowlyCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.AnimateSlowly = animateSlowlyCheck.State == CheckBoxState.On;
            };
            showDistantThoughtsCheck.State = App.Settings.ShowDistantThoughts ? CheckBoxState.On : CheckBoxState.Off;
            showDistantThoughtsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowDistantThoughts = showDistantThoughtsCheck.State == CheckBoxState.On;
            };
            showSiblingsCheck.State = App.Settings.ShowSiblings ? CheckBoxState.On : CheckBoxState.Off;
            showSiblingsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowSiblings = showSiblingsCheck.State == CheckBoxState.On;
            };
            showJumpsCheck.State = App.Settings.ShowJumps ? CheckBoxState.On : CheckBoxState.Off;
            showJumpsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowJumps = showJumpsCheck.State == CheckBoxState.On;
            };
            // When a feature flag like this one is off, its check keeps whatever state it was
            // created with and gets no handler, so this window cannot change the setting.
            if (WelreLio.Common.Features.BetaEnabled)
            {
                betaFeaturesCheck.State = App.Settings.BetaFeatures ? CheckBoxState.On : CheckBoxState.Off;
                betaFeaturesCheck.Toggled += delegate (object? sender, EventArgs e)
                {
                    App.Settings.BetaFeatures = betaFeaturesCheck.State == CheckBoxState.On;
                };
            }
            showTimeAgoCheck.State = App.Settings.ShowTimeAgo ? CheckBoxState.On : CheckBoxState.Off;
            showTimeAgoCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowTimeAgo = showTimeAgoCheck.State == CheckBoxState.On;
                // Timestamps are refreshed only in the active view, and only when one exists. The
                // compact option stays enabled only while relative times are shown.
                if (Shell.ActiveView != null)
                {
                    Shell.ActiveView.Renderer.RefreshTimestamps();
                }
                timeAgoCompactCheck.Sensitive = App.Settings.ShowTimeAgo;
            };
            // Both the initial Sensitive value and the one in the handler above come from
            // ShowTimeAgo, so the compact check is enabled exactly when relative times are on.
            timeAgoCompactCheck.State = App.Settings.TimeAgoCompact ? CheckBoxState.On : CheckBoxState.Off;
            timeAgoCompactCheck.Sensitive = App.Settings.ShowTimeAgo;
            timeAgoCompactCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.TimeAgoCompact = timeAgoCompactCheck.State == CheckBoxState.On;
                if (Shell.ActiveView != null)
                {
                    Shell.ActiveView.Renderer.RefreshTimestamps();
                }
            };
            wrapTextCheck.State = App.Settings.WrapText ? CheckBoxState.On : CheckBoxState.Off;
            wrapTextCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.WrapText = wrapTextCheck.State == CheckBoxState.On;
            };
            showIconsCheck.State = App.Settings.ShowIcons ? CheckBoxState.On : CheckBoxState.Off;
            showIconsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowIcons = showIconsCheck.State == CheckBoxState.On;
            };
            showTagsCheck.State = App.Settings.ShowTags ? CheckBoxState.On : CheckBoxState.Off;
            showTagsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowTags = showTagsCheck.State == CheckBoxState.On;
            };
            showTypesCheck.State = App.Settings.ShowTypes ? CheckBoxState.On : CheckBoxState.Off;
            showTypesCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowTypes = showTypesCheck.State == CheckBoxState.On;
            };
            gpuRenderingCheck.State = App.Settings.GpuRendering ? CheckBoxState.On : CheckBoxState.Off;
            gpuRenderingCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                EventHub.Get<Events.SettingToggledEvent>().Publish(new SettingChange(SettingKind.Rendering));
            };
            showToolbarCheck.State = App.Settings.ShowToolbar ? CheckBoxState.On : CheckBoxState.Off;
            showToolbarCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowToolbar = showToolbarCheck.State == CheckBoxState.On;
                // The toolbar setting affects window layout, so each window from Shell.GetWindows
                // gets UpdateLayout(false) right after the value is stored.
                foreach (BrainWindow window in Shell.GetWindows())
                {
                    window.UpdateLayout(false);
                }
            };
            if (WelreLio.Common.Features.ProEdition)
            {
                autoLinkCheck.State = App.Settings.AutoLink ? CheckBoxState.On : CheckBoxState.Off;
                autoLinkCheck.Toggled += delegate (object? sender, EventArgs e)
                {
                    App.Settings.AutoLink = autoLinkCheck.State == CheckBoxState.On;
                };
            }
            pasteAsPlainTextCheck.State = App.Settings.PasteAsPlainText ? CheckBoxState.On : CheckBoxState.Off;
            pasteAsPlainTextCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.PasteAsPlainText = pasteAsPlainTextCheck.State == CheckBoxState.On;
            };
            openLastBrainCheck.State = App.Settings.OpenLastBrain ? CheckBoxState.On : CheckBoxState.Off;
            openLastBrainCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.OpenLastBrain = openLastBrainCheck.State == CheckBoxState.On;
            };
            checkForUpdatesCheck.State = App.Settings.CheckForUpdates ? CheckBoxState.On : CheckBoxState.Off;
            checkForUpdatesCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.CheckForUpdates = checkForUpdatesCheck.State == CheckBoxState.On;
            };
            sendUsageStatisticsCheck.State = App.Settings.SendUsageStatistics ? CheckBoxState.On : CheckBoxState.Off;
            sendUsageStatisticsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.SendUsageStatistics = sendUsageStatisticsCheck.State == CheckBoxState.On;
            };
            useProxyCheck.State = App.Settings.UseProxy ? CheckBoxState.On : CheckBoxState.Off;
            proxyEntry.Text = App.Settings.ProxyAddress;
            // When no proxy is used, the three proxy widgets are made fully transparent by setting
            // Opacity to 0, not disabled. The toggle handler sets them back to 1 or 0 to match the
            // check.
            if (!App.Settings.UseProxy)
            {
                proxyLabel.Opacity = 0;
                proxyEntry.Opacity = 0;
                proxyHint.Opacity = 0;
            }
            useProxyCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                bool y = useProxyCheck.State == CheckBoxState.On;
                App.Settings.UseProxy = y;
                proxyLabel.Opacity = y ? 1 : 0;
                proxyEntry.Opacity = y ? 1 : 0;
                proxyHint.Opacity = y ? 1 : 0;
                UpdateProxyControls();
            };
            proxyEntry.Changed += delegate (object? sender, EventArgs e)
            {
                // Stores the address only when AddressValidator accepts it. Invalid text stays in
                // the entry while the setting keeps the last accepted address. UpdateProxyControls
                // runs in both cases.
                if (WelreLio.Web.AddressValidator.IsValid(proxyEntry.Text))
                {
                    App.Settings.ProxyAddress = proxyEntry.Text;
                }
                UpdateProxyControls();
            };
            // Brings the proxy controls in line with the loaded state once, before any user edit.
            UpdateProxyControls();
            showSearchBarCheck.State = App.Settings.ShowSearchBar ? CheckBoxState.On : CheckBoxState.Off;
            showSearchBarCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowSearchBar = showSearchBarCheck.State == CheckBoxState.On;
                UpdateToolbar();
            };
            // The original values are captured before the layout handlers are attached, so they
            // cannot reflect changes made in this window.
            originalCompactLayout = App.Settings.CompactLayout;
            originalWideLayout = App.Settings.WideLayout;
            // The combo uses two index schemes. Without compact-layout support, 0 means normal and
            // 1 means wide. With support, 0 means compact, 1 normal and 2 wide. For example,
            // WideLayout true shows index 1 in the first case and index 2 in the second.
            if (!App.Platform.SupportsCompactLayout())
            {
                layoutCombo.SelectedIndex = App.Settings.WideLayout ? 1 : 0;
                layoutCombo.SelectionChanged += delegate (object? sender, EventArgs e)
                {
                    App.Settings.WideLayout = layoutCombo.SelectedIndex == 1;
                };
            }
            else
            {
                if (App.Settings.CompactLayout)
                {
                    layoutCombo.SelectedIndex = 0;
                }
                else
                {
                    layoutCombo.SelectedIndex = App.Settings.WideLayout ? 2 : 1;
                }
                layoutCombo.SelectionChanged += delegate (object? sender, EventArgs e)
                {
                    // Choosing compact returns early and leaves WideLayout as it is. Any later
                    // choice of index 1 or 2 clears CompactLayout and sets WideLayout from the
                    // index.
                    if (layoutCombo.SelectedIndex == 0)
                    {
                        App.Settings.CompactLayout = true;
                        return;
                    }
                    App.Settings.CompactLayout = false;
                    App.Settings.WideLayout = layoutCombo.SelectedIndex == 2;
                };
            }
            // The original status-bar value is recorded before the status-bar handler is attached.
            originalShowStatusBar = App.Settings.ShowStatusBar;
            showStatusBarCheck.State = App.Settings.ShowStatusBar ? CheckBoxState.On : CheckBoxState.Off;
            showStatusBarCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowStatusBar = showStatusBarCheck.State == CheckBoxState.On;
            };
            showNotesPaneCheck.State = App.Settings.ShowNotesPane ? CheckBoxState.On : CheckBoxState.Off;
            showNotesPaneCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowNotesPane = showNotesPaneCheck.State == CheckBoxState.On;
                // Settings that change how thoughts are drawn call RefreshBrains after storing the
                // value.
                RefreshBrains();
            };
            showNavigationButtonsCheck.State = App.Settings.ShowNavigationButtons ? CheckBoxState.On : CheckBoxState.Off;
            showNavigationButtonsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowNavigationButtons = showNavigationButtonsCheck.State == CheckBoxState.On;
                UpdateToolbar();
            };
            singleClickActivateCheck.State = App.Settings.SingleClickActivate ? CheckBoxState.On : CheckBoxState.Off;
            singleClickActivateCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.SingleClickActivate = singleClickActivateCheck.State == CheckBoxState.On;
            };
            showGatesCheck.State = App.Settings.ShowGates ? CheckBoxState.On : CheckBoxState.Off;
            showGatesCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowGates = showGatesCheck.State == CheckBoxState.On;
                RefreshBrains();
            };
            curvedLinksCheck.State = App.Settings.CurvedLinks ? CheckBoxState.On : CheckBoxState.Off;
            curvedLinksCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.CurvedLinks = curvedLinksCheck.State == CheckBoxState.On;
                RefreshBrains();
            };
            showLinkLabelsCheck.State = App.Settings.ShowLinkLabels ? CheckBoxState.On : CheckBoxState.Off;
            showLinkLabelsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowLinkLabels = showLinkLabelsCheck.State == CheckBoxState.On;
                RefreshBrains();
            };
            showShadowsCheck.State = App.Settings.ShowShadows ? CheckBoxState.On : CheckBoxState.Off;
            showShadowsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowShadows = showShadowsCheck.State == CheckBoxState.On;
                foreach (BrainView view in Shell.GetBrainViews(Guid.Empty))
                {
                    view.Renderer.Invalidate(true);
                }
            };
            // The combo index and the enum value are used as each other, so the combo's item order
            // must match the enum's numbers. An int cast to an enum never fails, so an index with
            // no matching member would be stored as an undefined value.
            linkStyleCombo.SelectedIndex = (int)App.Settings.LinkStyle;
            linkStyleCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.LinkStyle = (Drawing.LinkStyle)linkStyleCombo.SelectedIndex;
                foreach (BrainView view in Shell.GetBrainViews(Guid.Empty))
                {
                    view.Renderer.ResetLinks();
                }
            };
            // Like the link-style combo, this one relies on the item order matching the numbers of
            // Ixlerio.AnimationSpeed.
            animationSpeedCombo.SelectedIndex = (int)App.Settings.AnimationSpeed;
            animationSpeedCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.AnimationSpeed = (Ixlerio.AnimationSpeed)animationSpeedCombo.SelectedIndex;
            };
            // The combo is loaded with SelectedItem from the stored string, and the handler stores
            // SelectedText.
            dateFormatCombo.SelectedItem = App.Settings.DateFormat;
            dateFormatCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.DateFormat = dateFormatCombo.SelectedText;
            };
            // The clock combo is selected by localized text rather than by index.
            clockFormatCombo.SelectedItem = App.Settings.Use24HourClock ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false) : global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("CgtpLM\u001FhM#+1)\u0007\u0007\u0013\u0012\r«ÜüèÕÚÎßÉ", "\u0017þS\u009Dò"), 0, false);
            clockFormatCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                // Use24HourClock becomes true only when the selected text equals the one localized
                // string compared here. Any other selection stores false.
                App.Settings.Use24HourClock = clockFormatCombo.SelectedText == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("áÅÒÖ®¯á\u0086¯\u0081\u008D\u0097\u008Bdflsn\ngSW$4-4,\u0006", ""), 0, false);
            };
            nativeMenusCheck.State = App.Settings.NativeMenus ? CheckBoxState.On : CheckBoxState.Off;
            nativeMenusCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                // This handler does not store NativeMenus. It only publishes RestartNeededEvent
                // when the check differs from the stored value. With a stored false, checking it
                // publishes once, and unchecking it again publishes nothing.
                if (App.Settings.NativeMenus != (nativeMenusCheck.State == CheckBoxState.On))
                {
                    EventHub.Get<Events.RestartNeededEvent>().Publish(new SettingChange(SettingKind.Interface));
                }
            };
            showPinsCheck.State = App.Settings.ShowPins ? CheckBoxState.On : CheckBoxState.Off;
            showPinsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowPins = showPinsCheck.State == CheckBoxState.On;
                RefreshBrains();
            };
            if (WelreLio.Common.Features.ProEdition)
            {
                // The check shows the inverse of the stored flag. With HidePrivateThoughts false
                // the check is On, and unchecking it stores true.
                showPrivateCheck.State = !App.Settings.HidePrivateThoughts ? CheckBoxState.On : CheckBoxState.Off;
                showPrivateCheck.Toggled += delegate (object? sender, EventArgs e)
                {
                    App.Settings.HidePrivateThoughts = !(showPrivateCheck.State == CheckBoxState.On);
                    RefreshBrains();
                };
            }
            // As with the other index-based combos, the order of the shape items must match the
            // numbers of Drawing.ThoughtShape.
            thoughtShapeCombo.SelectedIndex = (int)App.Settings.ThoughtShape;
            thoughtShapeCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.ThoughtShape = (Drawing.ThoughtShape)thoughtShapeCombo.SelectedIndex;
            };
            // The parent and child alignment combos both map their index straight to
            // Drawing.Alignment and refresh the brains after each change.
            parentAlignmentCombo.SelectedIndex = (int)App.Settings.ParentAlignment;
            parentAlignmentCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.ParentAlignment = (Drawing.Alignment)parentAlignmentCombo.SelectedIndex;
                RefreshBrains();
            };
            childAlignmentCombo.SelectedIndex = (int)App.Settings.ChildAlignment;
            childAlignmentCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.ChildAlignment = (Drawing.Alignment)childAlignmentCombo.SelectedIndex;
                RefreshBrains();
            };
            // There is no default branch. A ColorMode outside these three cases leaves the combo's
            // selection as it was.
            switch (App.Settings.ColorMode)
            {
                case Common.Options.ColorMode.autoOnBackground:
                    colorModeCombo.SelectedItem = autoColorItem;
                    break;
                case Common.Options.ColorMode.light:
                    colorModeCombo.SelectedItem = lightColorItem;
                    break;
                case Common.Options.ColorMode.dark:
                    colorModeCombo.SelectedItem = darkColorItem;
                    break;
            }
            // Items are matched with Equals against the three known items. A selection matching
            // none of them leaves ColorMode unchanged.
            colorModeCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                if (colorModeCombo.SelectedItem.Equals(darkColorItem))
                {
                    App.Settings.ColorMode = Common.Options.ColorMode.dark;
                }
                else if (colorModeCombo.SelectedItem.Equals(lightColorItem))
                {
                    App.Settings.ColorMode = Common.Options.ColorMode.light;
                }
                else if (colorModeCombo.SelectedItem.Equals(autoColorItem))
                {
                    App.Settings.ColorMode = Common.Options.ColorMode.autoOnBackground;
                }
            };
            // Two combo items stand for the two states of UseImageBackground. The handler stores
            // true only for imageBackgroundItem.
            backgroundCombo.SelectedItem = App.Settings.UseImageBackground ? imageBackgroundItem : plainBackgroundItem;
            backgroundCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.UseImageBackground = backgroundCombo.SelectedItem.Equals(imageBackgroundItem);
            };
            {
                // The braces limit the three localized mode strings to this block, but the handler
                // closure still holds them for comparing the selection later.
                string full = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "C<ô\u00AD«§\u0082"), 0, false);
                string readOnly = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(">èéãùú\u008AûÀÜ¦¢¼°²\u0080\u008F\u0082ÖAkyteP", "\u0082¤ðbuT«Pþ"), 0, false);
                string noSynchro = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0084®¯¹³\u0084Ä¡\u008AeakgyMITK\u0011\t#8\"$\u001B\u0015\u0012+õèòîÄÛ", "#YÛh¢q\u001F¨ÆqÞ\u0085ðã"), 0, false);
                // Reads the two flags in order. If not restricted, the mode is full whatever
                // CloudSyncDisabled holds. If restricted but sync is not disabled, it is
                // read-only. Restricted with sync disabled is no sync.
                if (!App.Settings.CloudRestricted)
                {
                    cloudModeCombo.SelectedItem = full;
                }
                else if (!App.Settings.CloudSyncDisabled)
                {
                    cloudModeCombo.SelectedItem = readOnly;
                }
                else
                {
                    cloudModeCombo.SelectedItem = noSynchro;
                }
                cloudModeCombo.SelectionChanged += delegate (object? sender, EventArgs e)
                {
                    // ToString of the selected item is compared with == for string equality. Each
                    // mode sets both flags: read-only gives true/false, no sync true/true, and
                    // full false/false. Text matching none of the three changes nothing.
                    string new_mode = cloudModeCombo.SelectedItem.ToString();
                    if (new_mode == readOnly)
                    {
                        App.Settings.CloudRestricted = true;
                        App.Settings.CloudSyncDisabled = false;
                        return;
                    }
                    if (new_mode == noSynchro)
                    {
                        App.Settings.CloudRestricted = true;
                        App.Settings.CloudSyncDisabled = true;
                        return;
                    }
                    if (new_mode == full)
                    {
                        App.Settings.CloudRestricted = false;
                        App.Settings.CloudSyncDisabled = false;
                    }
                };
            }
            // A stored scope that is not among the combo items is replaced with the name of
            // Scope.all. That replacement is saved to settings even if the user never touches this
            // combo.
            if (!searchScopeCombo.Items.Contains(App.Settings.SearchScope))
            {
                App.Settings.SearchScope = Common.Options.Scope.all.ToString();
            }
            searchScopeCombo.SelectedItem = App.Settings.SearchScope;
            searchScopeCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.SearchScope = searchScopeCombo.SelectedItem.ToString();
            };
            // The tray-icon check may be null. In that case ShowTrayIcon is neither shown nor
            // changeable here.
            if (trayIconCheck != null)
            {
                trayIconCheck.State = App.Settings.ShowTrayIcon ? CheckBoxState.On : CheckBoxState.Off;
                trayIconCheck.Toggled += delegate (object? sender, EventArgs e)
                {
                    App.Settings.ShowTrayIcon = trayIconCheck.State == CheckBoxState.On;
                };
            }
            // The original StartAtLogin value is recorded before the handler below can change it.
            originalStartAtLogin = App.Settings.StartAtLogin;
            startAtLoginCheck.State = App.Settings.StartAtLogin ? CheckBoxState.On : CheckBoxState.Off;
            startAtLoginCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.StartAtLogin = startAtLoginCheck.State == CheckBoxState.On;
                // Each toggle stores the value and passes it to App.Platform.SetStartAtLogin at
                // once, not when the window closes.
                App.Platform.SetStartAtLogin(App.Settings.StartAtLogin);
            };
            // The original RunInBackground value is recorded before the handler below can change
            // it.
            originalRunInBackground = App.Settings.RunInBackground;
            runInBackgroundCheck.State = App.Settings.RunInBackground ? CheckBoxState.On : CheckBoxState.Off;
            runInBackgroundCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.RunInBackground = runInBackgroundCheck.State == CheckBoxState.On;
            };
            showAttachmentIconsCheck.State = App.Settings.ShowAttachmentIcons ? CheckBoxState.On : CheckBoxState.Off;
            showAttachmentIconsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowAttachmentIcons = showAttachmentIconsCheck.State == CheckBoxState.On;
                // Attachment-icon changes update the preview and refresh the brains. Note-icon
                // changes only refresh the brains.
                UpdatePreview();
                RefreshBrains();
            };
            showNoteIconsCheck.State = App.Settings.ShowNoteIcons ? CheckBoxState.On : CheckBoxState.Off;
            showNoteIconsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowNoteIcons = showNoteIconsCheck.State == CheckBoxState.On;
                RefreshBrains();
            };
            // The original language is captured before the combo can change it.
            originalLanguage = App.Settings.Language;
            // IndexOf returns -1 when the stored language is not in Localizer.Languages. The
            // handler then indexes the list with the combo's SelectedIndex.
            languageCombo.SelectedIndex = Common.Localizer.Languages.IndexOf(App.Settings.Language);
            languageCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.Language = Common.Localizer.Languages[languageCombo.SelectedIndex];
            };
            // The original spelling language is captured before the combo can change it.
            originalSpellingLanguage = App.Settings.SpellingLanguage;
            // Same pattern as the language combo, but against SpellChecker.Dictionaries. A
            // spelling language missing from the list gives index -1.
            spellingLanguageCombo.SelectedIndex = Ixlerio.SpellChecker.Dictionaries.IndexOf(App.Settings.SpellingLanguage);
            spellingLanguageCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.SpellingLanguage = Ixlerio.SpellChecker.Dictionaries[spellingLanguageCombo.SelectedIndex];
            };
            // The label shows the folder returned by App.GetDataFolder at bind time. Nothing in
            // this method updates it after ChangeDataFolder runs.
            dataFolderLabel.Text = App.GetDataFolder();
            changeDataFolderButton.Clicked += delegate (object? sender, EventArgs e)
            {
                // Shows a question with two localized answers. The folder picker opens only when
                // the returned answer equals the localized text compared here.
                if (App.Dialogs.Ask(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("PrCE_P\u0010\u0015>6<\u0004\u001A\n\u0018\u001Eáø¼ÚÈÆÀÒÙ\u0090¾¾ª¾\u0081\u0088¸\u0094`keqpHzUI, >0", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u00AD\u0099\u0096\u0092ij:KPLVRL \"0?\u0012F,\u001E\u001Cêì÷ÊÔÈÜÔÛ¦\u0086¾»¾\u0092\u0084\u009B\u0095TkcvvHJ", ""), 1, false), new string[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("/\u0001\u000Föæþ¹ÝÄÂÐß\u00AD", "¹Ì\"ÄÍà¤O\u0005"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÜÐØÇÕ¯æ\u0080\u009D", ""), 0, false) }) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "Ûét\u0013ýüô"), 0, false))
                {
                    SelectFolderDialog openFolderDialog = new(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u0091AU+§g&wºE"), 0, false));
                    // Run returns false when the picker is dismissed. The handler then returns and
                    // the data folder is left as it was.
                    if (!openFolderDialog.Run(Shell.MainWindow))
                    {
                        return;
                    }
                    App.ChangeDataFolder(openFolderDialog.Folder, false);
                }
            };
            // The original BackupFolder setting is recorded before the backup handlers below are
            // attached.
            originalBackupFolder = App.Settings.BackupFolder;
            // The entry shows App.Locations.BackupFolder, which can hold a path even when
            // Settings.BackupFolder is null. Null means the default folder, as the check below
            // shows.
            backupFolderEntry.Text = App.Locations.BackupFolder;
            chooseBackupFolderButton.Clicked += delegate (object? sender, EventArgs e)
            {
                SelectFolderDialog openFolderDialog = new(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u0096ÖÀþ"), 0, false));
                if (!openFolderDialog.Run(Shell.MainWindow))
                {
                    return;
                }
                // The entry and the setting both get the chosen folder combined with a fixed
                // subfolder name, not the chosen folder itself.
                string backupPath = Path.Combine(openFolderDialog.Folder, Unscramble("", "0H.*Pkpäµ(OÆ\u001B±"));
                backupFolderEntry.Text = backupPath;
                App.Settings.BackupFolder = backupPath;
            };
            // A null BackupFolder means the default is in use, so the check starts On exactly when
            // no custom folder is stored.
            defaultBackupFolderCheck.State = App.Settings.BackupFolder == null ? CheckBoxState.On : CheckBoxState.Off;
            UpdateBackupFolderControls();
            defaultBackupFolderCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                // Turning the check On clears a custom folder to null. Turning it Off stores
                // nothing: the setting stays null until a folder is picked with the button. If the
                // question's answer matches the compared text, the check is set back to On.
                if (defaultBackupFolderCheck.State == CheckBoxState.On && App.Settings.BackupFolder != null)
                {
                    App.Settings.BackupFolder = null;
                }
                else if (defaultBackupFolderCheck.State == CheckBoxState.Off && App.Dialogs.Ask(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ßËÈÜØÙë\u009C¡¿\u0087\u008D\u009D\u0093\u0093fi`4b@NXZ!\u001C=+\u000B\u000E\0\u00128êøôûëÉßÍì£»¾¾°\u0082", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("&\0\u0011\u001B\u0011â¢ÃèÄÎÊÄØª¨·ªÎ¤\u0086\u0094\u0092cnEvRLG[[\u0007##=<\u0012\u0002\u0006\u0002Õèâù÷ËË", "^ÎÍg>í\u0096\u001Fmý"), 1, false), new string[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("·\u0089p\u007F}w\u000EdO[_&&", "÷Ù;èlë"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false) }) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "Û÷7:«¦É\u001E"), 0, false))
                {
                    // Setting State raises Toggled again. In that nested call the check is On and
                    // BackupFolder is still null, so neither branch runs and only
                    // UpdateBackupFolderControls is called. The outer call then calls it once
                    // more.
                    defaultBackupFolderCheck.State = CheckBoxState.On;
                }
                UpdateBackupFolderControls();
            };
            cloudSyncCheck.State = App.Settings.CloudSync ? CheckBoxState.On : CheckBoxState.Off;
            cloudSyncCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                // Each cloud-sync toggle stores the value, updates the dependent controls and
                // reconnects through App.Sync.
                App.Settings.CloudSync = cloudSyncCheck.State == CheckBoxState.On;
                UpdateSyncControls();
                App.Sync.Reconnect();
            };
            autoSyncCheck.State = App.Settings.AutoSync ? CheckBoxState.On : CheckBoxState.Off;
            autoSyncCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.AutoSync = autoSyncCheck.State == CheckBoxState.On;
                UpdateSyncControls();
                App.Sync.Reconnect();
            };
            syncServerEntry.Text = App.Settings.SyncServer;
            // Changed fires on each edit, so every keystroke in the server, path, user or password
            // entry stores the new text and calls App.Sync.Reconnect.
            syncServerEntry.Changed += delegate (object? sender, EventArgs e)
            {
                App.Settings.SyncServer = syncServerEntry.Text;
                App.Sync.Reconnect();
            };
            syncPathEntry.Text = App.Settings.SyncPath;
            syncPathEntry.Changed += delegate (object? sender, EventArgs e)
            {
                App.Settings.SyncPath = syncPathEntry.Text;
                App.Sync.Reconnect();
            };
            syncUserEntry.Text = App.Settings.SyncUser;
            syncUserEntry.Changed += delegate (object? sender, EventArgs e)
            {
                App.Settings.SyncUser = syncUserEntry.Text;
                App.Sync.Reconnect();
            };
            // The password field uses the entry's Password property both when loading and when
            // storing.
            syncPasswordEntry.Password = App.Settings.SyncPassword;
            syncPasswordEntry.Changed += delegate (object? sender, EventArgs e)
            {
                App.Settings.SyncPassword = syncPasswordEntry.Password;
                App.Sync.Reconnect();
            };
            // Brings the sync controls in line with the loaded sync settings before the provider
            // combo is bound.
            UpdateSyncControls();

            // SingleOrDefault throws InvalidOperationException if more than one item carries the
            // stored tag. When no item matches, the first item is used, which requires a non-empty
            // combo, and its tag is written back to settings.
            object? selectedProvider = syncProviderCombo.Items.SingleOrDefault(x => (x as ComboItem)!.Tag == App.Settings.SyncProvider);
            if (selectedProvider == null)
            {
                selectedProvider = syncProviderCombo.Items[0];
                App.Settings.SyncProvider = ((ComboItem)selectedProvider).Tag;
            }
            syncProviderCombo.SelectedItem = selectedProvider;
            syncProviderCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.SyncProvider = ((ComboItem)syncProviderCombo.SelectedItem).Tag;
            };
            // The original SyncAttachments value is captured before its handler is attached.
            originalSyncAttachments = App.Settings.SyncAttachments;
            syncAttachmentsCheck.State = App.Settings.SyncAttachments ? CheckBoxState.On : CheckBoxState.Off;
            syncAttachmentsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.SyncAttachments = syncAttachmentsCheck.State == CheckBoxState.On;
                UpdateAttachmentControls();
                App.Sync.Reconnect();
            };
            // The original attachment folder is captured before its entry gets a handler.
            originalAttachmentFolder = App.Settings.AttachmentFolder;
            // The entry shows DisplayPath of the stored folder, but the handler stores the raw
            // entry text. Any edit therefore saves the text as displayed.
            attachmentFolderEntry.Text = DisplayPath(App.Settings.AttachmentFolder);
            attachmentFolderEntry.Changed += delegate (object? sender, EventArgs e)
            {
                App.Settings.AttachmentFolder = attachmentFolderEntry.Text;
                App.Sync.Reconnect();
            };
            UpdateAttachmentControls();
            // The scale is formatted with a fixed format string so the text matches one of the
            // combo items; a scale with no matching item leaves the selection unset.
            fontScaleCombo.SelectedItem = App.Settings.FontScale.ToString(Unscramble("\u007Fxm", ""));
            fontScaleCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                // float.TryParse uses the current culture. When parsing fails, the stored scale
                // and the views stay unchanged. When it succeeds, each brain view's layout gets
                // the new scale directly.
                if (float.TryParse(fontScaleCombo.SelectedItem.ToString(), out float scale))
                {
                    App.Settings.FontScale = scale;
                    foreach (BrainView view in Shell.GetBrainViews(Guid.Empty))
                    {
                        view.Renderer.Layout.Scale = scale;
                    }
                }
            };
            lineWidthCombo.SelectedItem = App.Settings.LineWidth;
            lineWidthCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                // The cast unboxes SelectedItem, so each item must be a boxed float. An item of
                // another numeric type would throw InvalidCastException.
                App.Settings.LineWidth = (float)lineWidthCombo.SelectedItem;
                foreach (BrainView view in Shell.GetBrainViews(Guid.Empty))
                {
                    view.Renderer.Layout.Rebuild();
                }
            };
            maxVisibleThoughtsCombo.SelectedItem = App.Settings.MaxVisibleThoughts;
            maxVisibleThoughtsCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                // Same unboxing rule as the line-width combo, with int: the items must be boxed
                // ints.
                App.Settings.MaxVisibleThoughts = (int)maxVisibleThoughtsCombo.SelectedItem;
                foreach (BrainView view in Shell.GetBrainViews(Guid.Empty))
                {
                    view.Renderer.ReloadThoughts();
                }
            };
            // The label-position combo holds Drawing.LabelPosition values as items. A change only
            // updates the preview.
            labelPositionCombo.SelectedItem = App.Settings.LabelPosition;
            labelPositionCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.LabelPosition = (Drawing.LabelPosition)labelPositionCombo.SelectedItem;
                UpdatePreview();
            };
            textQualityCombo.SelectedItem = App.Settings.TextQuality;
            textQualityCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                // After the text quality is stored, each brain view updates its text rendering.
                App.Settings.TextQuality = (Ixlerio.TextQuality)textQualityCombo.SelectedItem;
                foreach (BrainView view in Shell.GetBrainViews(Guid.Empty))
                {
                    view.UpdateTextRendering();
                }
            };
            expandOnHoverCheck.State = App.Settings.ExpandOnHover ? CheckBoxState.On : CheckBoxState.Off;
            expandOnHoverCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ExpandOnHover = expandOnHoverCheck.State == CheckBoxState.On;
            };
            showBordersCheck.State = App.Settings.ShowBorders ? CheckBoxState.On : CheckBoxState.Off;
            showBordersCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowBorders = showBordersCheck.State == CheckBoxState.On;
                foreach (BrainView view in Shell.GetBrainViews(Guid.Empty))
                {
                    view.Renderer.Layout.Rebuild();
                }
            };
            confirmLinkCreationCheck.State = App.Settings.ConfirmLinkCreation ? CheckBoxState.On : CheckBoxState.Off;
            confirmLinkCreationCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ConfirmLinkCreation = confirmLinkCreationCheck.State == CheckBoxState.On;
            };
            dragToLinkCheck.State = App.Settings.DragToLink ? CheckBoxState.On : CheckBoxState.Off;
            dragToLinkCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.DragToLink = dragToLinkCheck.State == CheckBoxState.On;
            };
            autoCompleteCheck.State = App.Settings.AutoComplete ? CheckBoxState.On : CheckBoxState.Off;
            autoCompleteCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.AutoComplete = autoCompleteCheck.State == CheckBoxState.On;
            };
            searchNotesCheck.State = App.Settings.SearchNotes ? CheckBoxState.On : CheckBoxState.Off;
            searchNotesCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.SearchNotes = searchNotesCheck.State == CheckBoxState.On;
            };
            // Called before the auto-correct and uppercase handlers are attached. Any state it
            // gives those checks therefore cannot run them.
            UpdateSpellingControls();
            autoCorrectCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                // Toggles made while the check is disabled are ignored, so AutoCorrect changes
                // only through an enabled check.
                if (autoCorrectCheck.Sensitive)
                {
                    App.Settings.AutoCorrect = autoCorrectCheck.State == CheckBoxState.On;
                    UpdateSpellingControls();
                }
            };
            checkUppercaseCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                // The check shows the inverse of IgnoreUppercase: On means uppercase words are
                // checked, so IgnoreUppercase becomes false.
                App.Settings.IgnoreUppercase = !(checkUppercaseCheck.State == CheckBoxState.On);
                UpdateSpellingControls();
            };
            showThumbnailsCheck.State = App.Settings.ShowThumbnails ? CheckBoxState.On : CheckBoxState.Off;
            showThumbnailsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowThumbnails = showThumbnailsCheck.State == CheckBoxState.On;
                UpdatePreview();
                // Large thumbnails depend on thumbnails: the large option is enabled only while
                // ShowThumbnails is on, both here and at load time below.
                largeThumbnailsCheck.Sensitive = App.Settings.ShowThumbnails;
            };
            largeThumbnailsCheck.State = App.Settings.LargeThumbnails ? CheckBoxState.On : CheckBoxState.Off;
            largeThumbnailsCheck.Sensitive = App.Settings.ShowThumbnails;
            largeThumbnailsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.LargeThumbnails = largeThumbnailsCheck.State == CheckBoxState.On;
                UpdatePreview();
            };
            playSoundsCheck.State = App.Settings.PlaySounds ? CheckBoxState.On : CheckBoxState.Off;
            playSoundsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.PlaySounds = playSoundsCheck.State == CheckBoxState.On;
            };
            boldActiveThoughtCheck.State = App.Settings.BoldActiveThought ? CheckBoxState.On : CheckBoxState.Off;
            boldActiveThoughtCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.BoldActiveThought = boldActiveThoughtCheck.State == CheckBoxState.On;
                // Bolding the active thought rebuilds each brain view's layout after the value is
                // stored.
                foreach (BrainView view in Shell.GetBrainViews(Guid.Empty))
                {
                    view.Renderer.Layout.Rebuild();
                }
            };
            rememberWindowPositionCheck.State = App.Settings.RememberWindowPosition ? CheckBoxState.On : CheckBoxState.Off;
            rememberWindowPositionCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.RememberWindowPosition = rememberWindowPositionCheck.State == CheckBoxState.On;
            };
            showThoughtLabelsCheck.State = App.Settings.ShowThoughtLabels ? CheckBoxState.On : CheckBoxState.Off;
            showThoughtLabelsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowThoughtLabels = showThoughtLabelsCheck.State == CheckBoxState.On;
                UpdatePreview();
            };
            // Two combo items stand for the two states of DoubleClickToEdit. The handler stores
            // true only for doubleClickItem.
            clickModeCombo.SelectedItem = App.Settings.DoubleClickToEdit ? doubleClickItem : singleClickItem;
            clickModeCombo.SelectionChanged += delegate (object? sender, EventArgs e)
            {
                App.Settings.DoubleClickToEdit = clickModeCombo.SelectedItem.Equals(doubleClickItem);
            };
            showBreadcrumbsCheck.State = App.Settings.ShowBreadcrumbs ? CheckBoxState.On : CheckBoxState.Off;
            showBreadcrumbsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowBreadcrumbs = showBreadcrumbsCheck.State == CheckBoxState.On;
            };
            keepHistoryCheck.State = App.Settings.KeepHistory ? CheckBoxState.On : CheckBoxState.Off;
            keepHistoryCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.KeepHistory = keepHistoryCheck.State == CheckBoxState.On;
            };
            highlightSelectionCheck.State = App.Settings.HighlightSelection ? CheckBoxState.On : CheckBoxState.Off;
            highlightSelectionCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.HighlightSelection = highlightSelectionCheck.State == CheckBoxState.On;
                // Highlight changes invalidate each brain view's renderer. Link-arrow changes
                // rebuild each view's layout instead.
                foreach (BrainView view in Shell.GetBrainViews(Guid.Empty))
                {
                    view.Renderer.Invalidate(true);
                }
            };
            showLinkArrowsCheck.State = App.Settings.ShowLinkArrows ? CheckBoxState.On : CheckBoxState.Off;
            showLinkArrowsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowLinkArrows = showLinkArrowsCheck.State == CheckBoxState.On;
                foreach (BrainView view in Shell.GetBrainViews(Guid.Empty))
                {
                    view.Renderer.Layout.Rebuild();
                }
            };
            showSiblingLinksCheck.State = App.Settings.ShowSiblingLinks ? CheckBoxState.On : CheckBoxState.Off;
            showSiblingLinksCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowSiblingLinks = showSiblingLinksCheck.State == CheckBoxState.On;
                // The sibling-link, child-count and date checks only update the preview after
                // storing their value.
                UpdatePreview();
            };
            showChildCountCheck.State = App.Settings.ShowChildCount ? CheckBoxState.On : CheckBoxState.Off;
            showChildCountCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowChildCount = showChildCountCheck.State == CheckBoxState.On;
                UpdatePreview();
            };
            showDatesCheck.State = App.Settings.ShowDates ? CheckBoxState.On : CheckBoxState.Off;
            showDatesCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowDates = showDatesCheck.State == CheckBoxState.On;
                UpdatePreview();
            };
            openLinksExternallyCheck.State = App.Settings.OpenLinksExternally ? CheckBoxState.On : CheckBoxState.Off;
            openLinksExternallyCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.OpenLinksExternally = openLinksExternallyCheck.State == CheckBoxState.On;
            };
            // The remaining checks store their value with no further side effect.
            warnOnLargeFilesCheck.State = App.Settings.WarnOnLargeFiles ? CheckBoxState.On : CheckBoxState.Off;
            warnOnLargeFilesCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.WarnOnLargeFiles = warnOnLargeFilesCheck.State == CheckBoxState.On;
            };
            compressBackupsCheck.State = App.Settings.CompressBackups ? CheckBoxState.On : CheckBoxState.Off;
            compressBackupsCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.CompressBackups = compressBackupsCheck.State == CheckBoxState.On;
            };
            diagnosticLoggingCheck.State = App.Settings.DiagnosticLogging ? CheckBoxState.On : CheckBoxState.Off;
            diagnosticLoggingCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.DiagnosticLogging = diagnosticLoggingCheck.State == CheckBoxState.On;
            };
            showWelcomeCheck.State = App.Settings.ShowWelcome ? CheckBoxState.On : CheckBoxState.Off;
            showWelcomeCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.ShowWelcome = showWelcomeCheck.State == CheckBoxState.On;
            };
            enableAssistantCheck.State = App.Settings.EnableAssistant ? CheckBoxState.On : CheckBoxState.Off;
            enableAssistantCheck.Toggled += delegate (object? sender, EventArgs e)
            {
                App.Settings.EnableAssistant = enableAssistantCheck.State == CheckBoxState.On;
            };
        }
    }
}
