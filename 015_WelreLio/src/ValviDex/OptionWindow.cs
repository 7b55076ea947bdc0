/*
 * Fills the options window from the shared App.Configuration object and wires every control so
 * user edits are written straight back to it. Each control is loaded from configuration before its
 * handler is attached, so filling the window runs no handler. Many handlers also cause side
 * effects: redrawing the main window or graph viewers, rebuilding groups, resetting renderers,
 * changing storage compression or resetting the network layer. Some dependent controls have their
 * Sensitive flag tied to a parent setting, both at load and in the parent's handler. Several old*
 * fields record settings as they were when the window opened.
 */
using System;
using System.IO;
using System.Linq;

using Ixlerio;
using Xwt;

using WelreLioString = WelreLio.BrainShared.WelreLioString;

namespace WelreLio.ValviDex
{
    public partial class OptionWindow : TabbedWindow, ITabbedWindow
    {
        /// <summary>
        /// Runs once while the window is built. It sets up each control in the same way: read the
        /// stored value, show it, then subscribe a handler that writes the control's new state back
        /// to App.Configuration. The helpers it calls, such as UpdateStatus, UpdateProxy,
        /// UpdateServer and UpdateSyncOptions, are called after the related controls are loaded, so
        /// they see the current state.
        /// </summary>
        void InitWindow()
        {
            // The configuration stores the GUI scale as a float factor, while the slider works in
            // tenths. A stored 1.2 shows as 12, and the handler divides by 10.0, so moving the
            // slider to 15 stores 1.5.
            GuiScale.Value = (double)(App.Configuration.GuiScale * 10);
            GuiScale.ValueChanged += (sender, e) =>
            {
                App.Configuration.GuiScale = (float)(GuiScale.Value / 10.0);
            };
            // Uses the same tenths mapping as GuiScale. Unlike the GUI scale, a font change also
            // asks the main window to redraw.
            FontScale.Value = (double)(App.Configuration.FontScale * 10);
            FontScale.ValueChanged += (sender, e) =>
            {
                App.Configuration.FontScale = (float)(FontScale.Value / 10.0);
                // Program.Main may be null, for example when no main window exists yet; the
                // null-conditional then skips the redraw, and the new scale is still stored.
                Program.Main?.InvalidateAsync();
            };
            // The stored transparency goes through ToSliderValue for display, and the handler
            // reverses it with FromSliderValue, so those two conversions must stay inverses of
            // each other.
            TransparencyScaleSlider.Value = ToSliderValue(App.Configuration.TransparencyScale);
            TransparencyScaleSlider.ValueChanged += (sender, e) =>
            {
                // The slider is snapped to the nearest multiple of 5. A raw 37 gives 37/5 = 7.4,
                // which rounds to 7 and becomes 35; 38 gives 7.6, which rounds to 8 and becomes
                // 40. Math.Round uses banker's rounding, so 12.5 gives 2.5, which rounds to 2 and
                // becomes 10.
                int by = 5;//取5的倍数
                double cscp = Math.Round(TransparencyScaleSlider.Value / by) * by;
                // The value is written back only when snapping changed it. If setting Value raises
                // ValueChanged again, the second pass finds an already snapped value and stops
                // there.
                if (TransparencyScaleSlider.Value != cscp)
                {
                    TransparencyScaleSlider.Value = cscp;
                }
                double aaa = FromSliderValue(TransparencyScaleSlider.Value);
                // The configuration is stored, and the main window redrawn, only when the
                // converted value really differs. Repeated events for the same slider position
                // therefore do no work.
                if (App.Configuration.TransparencyScale != aaa)
                {
                    App.Configuration.TransparencyScale = aaa;
                    Program.Main?.InvalidateAsync();
                }
            };
            // The stored count is a number that is converted to double for the spin or slider
            // control. UpdateGrapShowCount runs after the value is set.
            GrapShowCount.Value = (double)App.Configuration.ThoughtGrapShowCount;
            UpdateGrapShowCount();
            // ThoughtIndexSelect is enabled only while SaveThoughtIndex is on. It is set here for
            // the initial state, and again in the toggle handler whenever the flag changes.
            LastThoughtIndex.State = App.Configuration.SaveThoughtIndex ? CheckBoxState.On : CheckBoxState.Off;
            ThoughtIndexSelect.Sensitive = App.Configuration.SaveThoughtIndex;
            LastThoughtIndex.Toggled += (sender, e) =>
            {
                App.Configuration.SaveThoughtIndex = LastThoughtIndex.State == CheckBoxState.On;
                ThoughtIndexSelect.Sensitive = App.Configuration.SaveThoughtIndex;
            };
            // ThoughtIndexChanged is called once after the checkbox wiring, so the index selector
            // is set up for the loaded configuration.
            ThoughtIndexChanged();

            LastThoughtIndexCheck.State = App.Configuration.SaveLastThoughtIndex ? CheckBoxState.On : CheckBoxState.Off;
            LastThoughtIndexCheck.Toggled += (sender, e) =>
            {
                App.Configuration.SaveLastThoughtIndex = LastThoughtIndexCheck.State == CheckBoxState.On;
            };
            LastWindowSite.State = App.Configuration.SaveLastWindowSite ? CheckBoxState.On : CheckBoxState.Off;
            LastWindowSite.Toggled += (sender, e) =>
            {
                App.Configuration.SaveLastWindowSite = LastWindowSite.State == CheckBoxState.On;
            };
            CheckOpengl.State = App.Configuration.IsOpenglDrawing ? CheckBoxState.On : CheckBoxState.Off;
            CheckOpengl.Toggled += (sender, e) =>
            {
                App.Configuration.IsOpenglDrawing = CheckOpengl.State == CheckBoxState.On;
            };
            // The IsKeepOff flag also governs whether the AutoRepaint checkbox can be used.
            // Turning it off greys AutoRepaint out but leaves its stored value untouched.
            CheckKeepoff.State = App.Configuration.IsKeepOff ? CheckBoxState.On : CheckBoxState.Off;
            CheckKeepoff.Toggled += (sender, e) =>
            {
                App.Configuration.IsKeepOff = CheckKeepoff.State == CheckBoxState.On;
                AutoRepaint.Sensitive = App.Configuration.IsKeepOff;
            };
            AutoRepaint.State = App.Configuration.IsafterDrawingRepaint ? CheckBoxState.On : CheckBoxState.Off;
            // At load, AutoRepaint's sensitivity is taken from the same IsKeepOff value that the
            // CheckKeepoff handler later keeps in sync.
            AutoRepaint.Sensitive = App.Configuration.IsKeepOff;
            AutoRepaint.Toggled += (sender, e) =>
            {
                App.Configuration.IsafterDrawingRepaint = AutoRepaint.State == CheckBoxState.On;
            };
            SetShowTime.State = App.Configuration.IsShowTime ? CheckBoxState.On : CheckBoxState.Off;
            SetShowTime.Toggled += (sender, e) =>
            {
                App.Configuration.IsShowTime = SetShowTime.State == CheckBoxState.On;
            };
            Startnlp.State = App.Configuration.IsStartnlp ? CheckBoxState.On : CheckBoxState.Off;
            Startnlp.Toggled += (sender, e) =>
            {
                App.Configuration.IsStartnlp = Startnlp.State == CheckBoxState.On;
            };
            Startdeepcheck.State = App.Configuration.IsStartdeep ? CheckBoxState.On : CheckBoxState.Off;
            Startdeepcheck.Toggled += (sender, e) =>
            {
                App.Configuration.IsStartdeep = Startdeepcheck.State == CheckBoxState.On;
            };
            // When the CanAddIdeas feature is off, the AddIdeas checkbox is neither loaded nor
            // wired. Toggling it then changes nothing in the configuration.
            if (BrainShared.Features.CanAddIdeas)
            {
                AddIdeas.State = App.Configuration.IsAddIdeas ? CheckBoxState.On : CheckBoxState.Off;
                AddIdeas.Toggled += (sender, e) =>
                {
                    App.Configuration.IsAddIdeas = AddIdeas.State == CheckBoxState.On;
                };
            }
            // Changing grouping rebuilds the groups of the current viewer's canvas, if a viewer is
            // open. It also enables VisitorTabbed only while grouping is on.
            GroupMemoryspaceSet.State = App.Configuration.IsGroupMemoryspaceSet ? CheckBoxState.On : CheckBoxState.Off;
            GroupMemoryspaceSet.Toggled += (sender, e) =>
            {
                App.Configuration.IsGroupMemoryspaceSet = GroupMemoryspaceSet.State == CheckBoxState.On;
                if (Program.CurrentViewer != null)
                {
                    Program.CurrentViewer.MainCanvas.RebuildGroups();
                }
                VisitorTabbed.Sensitive = App.Configuration.IsGroupMemoryspaceSet;
            };
            VisitorTabbed.State = App.Configuration.IsVisitorTabbed ? CheckBoxState.On : CheckBoxState.Off;
            // VisitorTabbed depends on grouping. It is disabled at load when IsGroupMemoryspaceSet
            // is off, and its own toggle also rebuilds the groups.
            VisitorTabbed.Sensitive = App.Configuration.IsGroupMemoryspaceSet;
            VisitorTabbed.Toggled += (sender, e) =>
            {
                App.Configuration.IsVisitorTabbed = VisitorTabbed.State == CheckBoxState.On;
                if (Program.CurrentViewer != null)
                {
                    Program.CurrentViewer.MainCanvas.RebuildGroups();
                }
            };
            SetThoughtFollowMemory.State = App.Configuration.IsSetThoughtFollowMemory ? CheckBoxState.On : CheckBoxState.Off;
            SetThoughtFollowMemory.Toggled += (sender, e) =>
            {
                App.Configuration.IsSetThoughtFollowMemory = SetThoughtFollowMemory.State == CheckBoxState.On;
            };
            CheckGPU.State = App.Configuration.UseGpuSRGB ? CheckBoxState.On : CheckBoxState.Off;
            CheckGPU.Toggled += (sender, e) =>
            {
                App.Configuration.UseGpuSRGB = CheckGPU.State == CheckBoxState.On;
            };
            ShowMemoryCount.State = App.Configuration.IsShowMemoryCount ? CheckBoxState.On : CheckBoxState.Off;
            ShowMemoryCount.Toggled += (sender, e) =>
            {
                App.Configuration.IsShowMemoryCount = ShowMemoryCount.State == CheckBoxState.On;
            };
            NLPService.State = App.Configuration.IsNLPService ? CheckBoxState.On : CheckBoxState.Off;
            NLPService.Toggled += (sender, e) =>
            {
                App.Configuration.IsNLPService = NLPService.State == CheckBoxState.On;
            };
            // This handler writes no configuration value. It only publishes a LayoutChanged event
            // of kind Layout, for whatever subscribes to layout changes.
            ShowToolbarCheck.State = App.Configuration.ShowToolbar ? CheckBoxState.On : CheckBoxState.Off;
            ShowToolbarCheck.Toggled += (sender, e) =>
            {
                EventHub.GetEvent<AppEvents.LayoutChanged>().Publish(new AppEventArgs(AppEventKind.Layout));
            };
            // After the flag is stored, every brain window from Program.GetBrainWindows resets its
            // renderer with false as the argument, so open windows pick up the new setting.
            CheckSIMD.State = App.Configuration.UseSIMDC ? CheckBoxState.On : CheckBoxState.Off;
            CheckSIMD.Toggled += (sender, e) =>
            {
                App.Configuration.UseSIMDC = CheckSIMD.State == CheckBoxState.On;
                foreach (BrainWindow window in Program.GetBrainWindows())
                {
                    window.ResetRenderer(false);
                }
            };
            // The AI painting checkbox is loaded and wired only when HasExtendedOptions is set.
            // Otherwise it has no effect.
            if (BrainShared.Features.HasExtendedOptions)
            {
                Generate.State = App.Configuration.IsAIPainting ? CheckBoxState.On : CheckBoxState.Off;
                Generate.Toggled += (sender, e) =>
                {
                    App.Configuration.IsAIPainting = Generate.State == CheckBoxState.On;
                };
            }
            FuzzySearch.State = App.Configuration.IsFuzzySearch ? CheckBoxState.On : CheckBoxState.Off;
            FuzzySearch.Toggled += (sender, e) =>
            {
                App.Configuration.IsFuzzySearch = FuzzySearch.State == CheckBoxState.On;
            };
            IsAddScription.State = App.Configuration.IsAddScription ? CheckBoxState.On : CheckBoxState.Off;
            IsAddScription.Toggled += (sender, e) =>
            {
                App.Configuration.IsAddScription = IsAddScription.State == CheckBoxState.On;
            };
            ShowGridCheck.State = App.Configuration.ShowGrid ? CheckBoxState.On : CheckBoxState.Off;
            ShowGridCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowGrid = ShowGridCheck.State == CheckBoxState.On;
            };
            WrapTextCheck.State = App.Configuration.WrapText ? CheckBoxState.On : CheckBoxState.Off;
            WrapTextCheck.Toggled += (sender, e) =>
            {
                App.Configuration.WrapText = WrapTextCheck.State == CheckBoxState.On;
            };
            // When the default tip is off, the three tip widgets are made fully transparent
            // instead of disabled. They stay in the layout, and the toggle handler switches their
            // opacity between 0.0 and 1.0.
            CheckTip.State = App.Configuration.IsDefaultTip ? CheckBoxState.On : CheckBoxState.Off;
            SetTipInputInfo.Text = App.Configuration.tipInputInfo;
            if (!App.Configuration.IsDefaultTip)
            {
                ((Widget)TipInfoLabel).Opacity = 0.0;
                ((Widget)SetTipInputInfo).Opacity = 0.0;
                ((Widget)SetTipAIContext).Opacity = 0.0;
            }
            CheckTip.Toggled += (sender, e) =>
            {
                // The checkbox state is read once into isopt. It is then used for the stored flag
                // and for all three opacities, so they cannot disagree.
                bool isopt = CheckTip.State == CheckBoxState.On;
                App.Configuration.IsDefaultTip = isopt;
                ((Widget)TipInfoLabel).Opacity = isopt == true ? 1.0 : 0.0;
                ((Widget)SetTipInputInfo).Opacity = isopt == true ? 1.0 : 0.0;
                ((Widget)SetTipAIContext).Opacity = isopt == true ? 1.0 : 0.0;
                // TipChanged runs after the flag and the opacities are updated, so it sees the new
                // state.
                this.TipChanged();
            };
            // Text is stored only when Validation.TipText.IsValid accepts it. Invalid input leaves
            // the last valid text in the configuration, while TipChanged still runs for every
            // edit.
            SetTipInputInfo.Changed += (sender, e) =>
            {
                if (Validation.TipText.IsValid(SetTipInputInfo.Text))
                {
                    App.Configuration.tipInputInfo = SetTipInputInfo.Text;
                }
                this.TipChanged();
            };
            // TipChanged is called once at load, so the tip state matches the configuration before
            // the user changes anything.
            TipChanged();
            SaveContentCheck.State = App.Configuration.IsSaveContent ? CheckBoxState.On : CheckBoxState.Off;
            SaveContentCheck.Toggled += (sender, e) =>
            {
                App.Configuration.IsSaveContent = SaveContentCheck.State == CheckBoxState.On;
                ContentSaveChanged();
            };
            // These snapshots keep the content-save flags as they were when the window opened.
            oldContentSave = App.Configuration.IsContentSave;
            oldContentReplace = App.Configuration.IsContentReplace;
            // The TipInfoSave choice list has two layouts. With no stored content it offers two
            // entries: index 0 means keep and index 1 means replace, and only IsContentReplace is
            // written.
            if (!App.Storage.HasContent())
            {
                TipInfoSave.SelectedIndex = App.Configuration.IsContentReplace ? 1 : 0;
                TipInfoSave.SelectionChanged += (sender, e) =>
                {
                    App.Configuration.IsContentReplace = TipInfoSave.SelectedIndex == 1;
                };
            }
            else
            {
                // With stored content there are three entries: 0 maps to IsContentSave, 1 to not
                // saving without replace, and 2 to not saving with replace. For example,
                // IsContentSave false with IsContentReplace true selects index 2.
                if (App.Configuration.IsContentSave)
                {
                    TipInfoSave.SelectedIndex = 0;
                }
                else
                {
                    TipInfoSave.SelectedIndex = App.Configuration.IsContentReplace ? 2 : 1;
                }
                TipInfoSave.SelectionChanged += (sender, e) =>
                {
                    // Picking entry 0 returns before IsContentReplace is touched, so its earlier
                    // value survives until entry 1 or 2 is chosen again.
                    if (TipInfoSave.SelectedIndex == 0)
                    {
                        App.Configuration.IsContentSave = true;
                        return;
                    }
                    App.Configuration.IsContentSave = false;
                    App.Configuration.IsContentReplace = TipInfoSave.SelectedIndex == 2;
                };
            }
            // The saved-login flag is recorded as it was when the window opened.
            oldSaveUserID = App.Configuration.IsSaveUserID;
            CheckLogin.State = App.Configuration.IsSaveUserID ? CheckBoxState.On : CheckBoxState.Off;
            CheckLogin.Toggled += (sender, e) =>
            {
                App.Configuration.IsSaveUserID = CheckLogin.State == CheckBoxState.On;
            };
            CheckPassword.State = App.Configuration.IsSavePassword ? CheckBoxState.On : CheckBoxState.Off;
            // The password, auto-login, keep-signed-in and sync-on-start toggles each call
            // UpdateStatus after storing their flag, so the status display reflects the new value.
            CheckPassword.Toggled += (sender, e) =>
            {
                App.Configuration.IsSavePassword = CheckPassword.State == CheckBoxState.On;
                UpdateStatus();
            };
            // Toggling history saving also calls ContentSaveChanged, the same follow-up used by
            // the save-content checkbox.
            SaveHistoryCheck.State = App.Configuration.SaveHistory ? CheckBoxState.On : CheckBoxState.Off;
            SaveHistoryCheck.Toggled += (sender, e) =>
            {
                App.Configuration.SaveHistory = SaveHistoryCheck.State == CheckBoxState.On;
                ContentSaveChanged();
            };
            ShowHistoryCheck.State = App.Configuration.ShowHistory ? CheckBoxState.On : CheckBoxState.Off;
            ShowHistoryCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowHistory = ShowHistoryCheck.State == CheckBoxState.On;
            };
            AutoLoginCheck.State = App.Configuration.AutoLogin ? CheckBoxState.On : CheckBoxState.Off;
            AutoLoginCheck.Toggled += (sender, e) =>
            {
                App.Configuration.AutoLogin = AutoLoginCheck.State == CheckBoxState.On;
                UpdateStatus();
            };
            KeepSignedInCheck.State = App.Configuration.KeepSignedIn ? CheckBoxState.On : CheckBoxState.Off;
            KeepSignedInCheck.Toggled += (sender, e) =>
            {
                App.Configuration.KeepSignedIn = KeepSignedInCheck.State == CheckBoxState.On;
                UpdateStatus();
            };
            SyncOnStartCheck.State = App.Configuration.SyncOnStart ? CheckBoxState.On : CheckBoxState.Off;
            SyncOnStartCheck.Toggled += (sender, e) =>
            {
                App.Configuration.SyncOnStart = SyncOnStartCheck.State == CheckBoxState.On;
                UpdateStatus();
            };
            // High quality affects drawing. Every graph viewer returned for Guid.Empty has its
            // canvas invalidated with true after the flag is stored.
            HighQualityCheck.State = App.Configuration.HighQuality ? CheckBoxState.On : CheckBoxState.Off;
            HighQualityCheck.Toggled += (sender, e) =>
            {
                App.Configuration.HighQuality = HighQualityCheck.State == CheckBoxState.On;
                foreach (GraphViewer graphViewer in Program.GetGraphViewers(Guid.Empty))
                {
                    graphViewer.MainCanvas.Invalidate(true);
                }
            };
            // The combo index is cast directly to and from the enum. The combo's item order must
            // therefore match the enum's numeric values: index 2 selects the enum member whose
            // value is 2.
            GuiFalutIndex.SelectedIndex = (int)App.Configuration.UIFaultBrainTyep;
            GuiFalutIndex.SelectionChanged += (sender, e) =>
            {
                App.Configuration.UIFaultBrainTyep = (BrainEnums.FalutBrainEnum)GuiFalutIndex.SelectedIndex;
                // After the fault type changes, each graph viewer's canvas redraws its brain
                // through InvalidateBrain.
                foreach (GraphViewer graphViewer3 in Program.GetGraphViewers(Guid.Empty))
                {
                    graphViewer3.MainCanvas.InvalidateBrain();
                }
            };
            // This uses the same index-to-enum mapping as the fault selector; no redraw follows
            // the change.
            AddColorType.SelectedIndex = (int)App.Configuration.AddColorType;
            AddColorType.SelectionChanged += (sender, e) =>
            {
                App.Configuration.AddColorType = (AddColorEnum)AddColorType.SelectedIndex;
            };
            // The stored value is the item itself, and the handler reads back SelectedText, so the
            // stored string must match an item's text for it to show as selected.
            SearchNLPLateAdd.SelectedItem = App.Configuration.NLPTranslationType;
            SearchNLPLateAdd.SelectionChanged += (sender, e) =>
            {
                App.Configuration.NLPTranslationType = SearchNLPLateAdd.SelectedText;
            };
            // The boolean picks one of two localized strings to select. The handler stores true
            // only when the selected text equals the string looked up inside it, and any other
            // selection stores false.
            ExpansionUrl.SelectedItem = (App.Configuration.IsExpansionUrl ? WelreLioString.GetString(DecodeString("", "ðiWãÇÐh$"), 0, false) : WelreLioString.GetString(DecodeString("", "ãe+ØÖ(\u000F"), 0, false));
            ExpansionUrl.SelectionChanged += (sender, e) =>
            {
                App.Configuration.IsExpansionUrl = ExpansionUrl.SelectedText == WelreLioString.GetString(DecodeString("SwD@\\]o\u0018=3;\u0001\u0019\u0017\u0017ãâý»ÐÂÄÕËÜ§½±", "±æû\u0082;b0KÚ"), 0, false);
            };
            IsVerityHelper.State = App.Configuration.IsShowHelperVverify ? CheckBoxState.On : CheckBoxState.Off;
            IsVerityHelper.Toggled += (sender, e) =>
            {
                // The HelperChanged event is published only when the checkbox differs from the
                // stored IsShowHelperVverify. The handler itself does not change that flag.
                if (App.Configuration.IsShowHelperVverify != (IsVerityHelper.State == CheckBoxState.On))
                {
                    EventHub.GetEvent<AppEvents.HelperChanged>().Publish(new AppEventArgs(AppEventKind.Helper));
                }
            };
            ShowStatusCheck.State = App.Configuration.ShowStatus ? CheckBoxState.On : CheckBoxState.Off;
            ShowStatusCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowStatus = ShowStatusCheck.State == CheckBoxState.On;
                UpdateStatus();
            };
            if (BrainShared.Features.HasExtendedOptions)
            {
                // This checkbox is inverted. It is on when CustomTitleBar is false, and checking
                // it stores CustomTitleBar as false.
                UseSystemTitleCheck.State = !App.Configuration.CustomTitleBar ? CheckBoxState.On : CheckBoxState.Off;
                UseSystemTitleCheck.Toggled += (sender, e) =>
                {
                    App.Configuration.CustomTitleBar = !(UseSystemTitleCheck.State == CheckBoxState.On);
                    UpdateStatus();
                };
            }
            // These three combos also map their index directly to an enum. FolderType uses the
            // same StorageSaveEnum as StorageSaveType, and only the storage and folder changes
            // call UpdateStatus.
            LoginSaveType.SelectedIndex = (int)App.Configuration.LoginCtringType;
            LoginSaveType.SelectionChanged += (sender, e) =>
            {
                App.Configuration.LoginCtringType = (BrainEnums.LoginIndexType)LoginSaveType.SelectedIndex;
            };
            StorageSaveType.SelectedIndex = (int)App.Configuration.StorageSaveCtr;
            StorageSaveType.SelectionChanged += (sender, e) =>
            {
                App.Configuration.StorageSaveCtr = (BrainEnums.StorageSaveEnum)StorageSaveType.SelectedIndex;
                UpdateStatus();
            };
            FolderType.SelectedIndex = (int)App.Configuration.FolderOpenType;
            FolderType.SelectionChanged += (sender, e) =>
            {
                App.Configuration.FolderOpenType = (BrainEnums.StorageSaveEnum)FolderType.SelectedIndex;
                UpdateStatus();
            };
            // Each search mode is shown by selecting its matching item. A SearchMode value not
            // listed here leaves the previous selection in place.
            switch (App.Configuration.SearchMode)
            {
                case BrainShared.Types.SearchMode.Normal:
                    SearchModeSelect.SelectedItem = ModeNormalItem;
                    break;
                case BrainShared.Types.SearchMode.Fast:
                    SearchModeSelect.SelectedItem = ModeFastItem;
                    break;
                case BrainShared.Types.SearchMode.Deep:
                    SearchModeSelect.SelectedItem = ModeDeepItem;
                    break;
            }
            SearchModeSelect.SelectionChanged += (sender, e) =>
            {
                // The handler tests Deep, then Fast, then Normal, and returns on the first match.
                // Any other selected item leaves SearchMode unchanged.
                if (SearchModeSelect.SelectedItem.Equals(ModeDeepItem))
                {
                    App.Configuration.SearchMode = BrainShared.Types.SearchMode.Deep;
                    return;
                }
                if (SearchModeSelect.SelectedItem.Equals(ModeFastItem))
                {
                    App.Configuration.SearchMode = BrainShared.Types.SearchMode.Fast;
                    return;
                }
                if (SearchModeSelect.SelectedItem.Equals(ModeNormalItem))
                {
                    App.Configuration.SearchMode = BrainShared.Types.SearchMode.Normal;
                }
            };
            // The NLP search flag is true only when the selected item equals NLPOnItem; any other
            // item stores false.
            NLPModeSelect.SelectedItem = App.Configuration.IsNLPSearch ? NLPOnItem : NLPOffItem;
            NLPModeSelect.SelectionChanged += (sender, e) =>
            {
                App.Configuration.IsNLPSearch = NLPModeSelect.SelectedItem.Equals(NLPOnItem);
            };
            {
                // Three display strings stand for the combinations of two flags. ThoughtTransfer
                // off selects plainText, on without IsSelectDecimal selects chineseText, and on
                // with IsSelectDecimal selects decimalText.
                string plainText = WelreLioString.GetString(DecodeString("", ""), 0, false);
                string chineseText = WelreLioString.GetString(DecodeString("¨\u009A\u009Bnfw9NWIU_3-!58\u0017E3\u0015÷æ÷æ", "MuÐY\u00AD¨²1¤"), 0, false);
                string decimalText = WelreLioString.GetString(DecodeString("", ""), 0, false);
                if (!App.Configuration.ThoughtTransfer)
                {
                    SearchSaveType.SelectedItem = plainText;
                }
                else if (!App.Configuration.IsSelectDecimal)
                {
                    SearchSaveType.SelectedItem = chineseText;
                }
                else
                {
                    SearchSaveType.SelectedItem = decimalText;
                }
                // The handler reverses the mapping by comparing the selected text in the order
                // chineseText, decimalText, plainText. Each branch writes both flags together, so
                // they never end up in a mixed state.
                SearchSaveType.SelectionChanged += (sender, e) =>
                {
                    string selectstring = SearchSaveType.SelectedItem.ToString();
                    if (selectstring == chineseText)
                    {
                        App.Configuration.ThoughtTransfer = true;
                        App.Configuration.IsSelectDecimal = false;
                        return;
                    }
                    if (selectstring == decimalText)
                    {
                        App.Configuration.ThoughtTransfer = true;
                        App.Configuration.IsSelectDecimal = true;
                        return;
                    }
                    if (selectstring == plainText)
                    {
                        App.Configuration.ThoughtTransfer = false;
                        App.Configuration.IsSelectDecimal = false;
                    }
                };
            }
            // If the stored UseScale name is not one of the combo items, it is replaced with the
            // name of ScaleType.Default before selection. This way an unknown stored name falls
            // back to Default, and that name is also written back.
            if (!SearchScaleType.Items.Contains(App.Configuration.UseScale))
            {
                App.Configuration.UseScale = BrainShared.Types.ScaleType.Default.ToString();
            }
            SearchScaleType.SelectedItem = App.Configuration.UseScale;
            SearchScaleType.SelectionChanged += (sender, e) =>
            {
                App.Configuration.UseScale = SearchScaleType.SelectedItem.ToString();
            };
            // SearchTextSet can be null, so it is loaded and wired only when present.
            if (SearchTextSet != null)
            {
                SearchTextSet.State = App.Configuration.SearchReject ? CheckBoxState.On : CheckBoxState.Off;
                SearchTextSet.Toggled += (sender, e) =>
                {
                    App.Configuration.SearchReject = SearchTextSet.State == CheckBoxState.On;
                };
            }
            // The old value is recorded first. Each toggle then applies compression to App.Storage
            // at once, in addition to storing the flag.
            oldCompressStorage = App.Configuration.IsCompressStorage;
            CompressStorage.State = App.Configuration.IsCompressStorage ? CheckBoxState.On : CheckBoxState.Off;
            CompressStorage.Toggled += (sender, e) =>
            {
                App.Configuration.IsCompressStorage = CompressStorage.State == CheckBoxState.On;
                App.Storage.SetCompression(App.Configuration.IsCompressStorage);
            };
            // The image-cache flag is recorded as it was when the window opened, then mirrored
            // directly by the checkbox.
            oldCacheImages = App.Configuration.IsCacheImages;
            CacheImages.State = App.Configuration.IsCacheImages ? CheckBoxState.On : CheckBoxState.Off;
            CacheImages.Toggled += (sender, e) =>
            {
                App.Configuration.IsCacheImages = CacheImages.State == CheckBoxState.On;
            };
            // Icon visibility affects the viewers, so they are refreshed and the status updated
            // after the flag is stored.
            ShowIconsCheck.State = App.Configuration.ShowIcons ? CheckBoxState.On : CheckBoxState.Off;
            ShowIconsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowIcons = ShowIconsCheck.State == CheckBoxState.On;
                RefreshViewers();
                UpdateStatus();
            };
            ShowNotesCheck.State = App.Configuration.ShowNotes ? CheckBoxState.On : CheckBoxState.Off;
            ShowNotesCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowNotes = ShowNotesCheck.State == CheckBoxState.On;
                UpdateStatus();
            };
            // The selected index is the language's position in WelreLioString.Languages, and the
            // handler indexes that same list. The combo entries must keep the list's order:
            // picking the third entry stores Languages[2].
            oldLanguage = App.Configuration.Language;
            LanguageSelect.SelectedIndex = WelreLioString.Languages.IndexOf(App.Configuration.Language);
            LanguageSelect.SelectionChanged += (sender, e) =>
            {
                App.Configuration.Language = WelreLioString.Languages[LanguageSelect.SelectedIndex];
            };
            // Fonts use the same positional mapping against FontHelper.FontNames, so the combo and
            // that list must stay in step.
            oldFontName = App.Configuration.FontName;
            FontSelect.SelectedIndex = FontHelper.FontNames.IndexOf(App.Configuration.FontName);
            FontSelect.SelectionChanged += (sender, e) =>
            {
                App.Configuration.FontName = FontHelper.FontNames[FontSelect.SelectedIndex];
            };
            // The text box shows the current data folder from App.GetDataFolder.
            DataFolderText.Text = App.GetDataFolder();
            MoveDataFolder.Clicked += (sender, e) =>
            {
                // The move starts only when the confirmation dialog returns the expected answer
                // string. Any other answer skips the folder picker.
                if (App.Dialogs.Ask(WelreLioString.GetString(DecodeString("\u00151>\n\u0002\u0013UÒûõñû×ÉÝÙ¤»á\u0095µ\u0085\u0085\u0095\u009CR|`d|CN~V#&:<3\r=\u0010\n\u0011ïãó", "mP©éÛ~Ú\u0015Í"), 0, false), WelreLioString.GetString(DecodeString("ÕñþÊÂÓ\u0095\u0092»µ±»\u0097\u0089\u009D\u0099gz>TvDBT_\u0012< $<\u0003\u000E>\u0016ãæúüóÍýÐÊÑ¯£³", "T\tAò¯]Ó\u0089Ë\u0016û"), 1, false), new string[]
                    {
                        WelreLioString.GetString(DecodeString("ÓíëÒÂÚ\u0095\u0081¨¾´»\u0089", "\u0090#»\"#Xè"), 0, false),
                        WelreLioString.GetString(DecodeString("öÎ¶½¿¹ðª§", ""), 0, false)
                    }) == WelreLioString.GetString(DecodeString("", "#!m4\u0082È"), 0, false))
                {
                    SelectFolderDialog dialog = new SelectFolderDialog(WelreLioString.GetString(DecodeString("^HICYZj\u001B <\u0006\u0002\u001C\u0010\u0012àïâ¶ÌÃÁÑØ¶\u008B¢¶·\u008B\u009Fµ\u0095nmueZLM_U&\u001C&\"1\u0001", "ÎBµS"), 0, false));
                    // Cancelling the folder dialog returns without moving anything. Otherwise
                    // App.MoveDataFolder receives the chosen folder with false as its second
                    // argument.
                    if (!dialog.Run(Program.MainWindow))
                    {
                        return;
                    }
                    App.MoveDataFolder(dialog.Folder, false);
                }
            };
            // The backup folder is recorded as it was when the window opened. The text box shows
            // App.Backup.Folder, the folder in use, instead of the raw configuration value, which
            // may be null.
            oldBackupFolder = App.Configuration.BackupFolder;
            BackupFolderText.Text = App.Backup.Folder;
            SelectBackupFolder.Clicked += (sender, e) =>
            {
                SelectFolderDialog dialog = new SelectFolderDialog(WelreLioString.GetString(DecodeString("", ""), 0, false));
                if (!dialog.Run(Program.MainWindow))
                {
                    return;
                }
                // The stored backup path is the chosen folder combined with a fixed subfolder
                // name, so backups go one level below the folder the user picked.
                string folder = Path.Combine(dialog.Folder, DecodeString("", ""));
                BackupFolderText.Text = folder;
                App.Configuration.BackupFolder = folder;
            };
            // A null BackupFolder means the default location. The checkbox is on exactly when no
            // custom folder is stored.
            DefaultBackupFolder.State = App.Configuration.BackupFolder == null ? CheckBoxState.On : CheckBoxState.Off;
            UpdateBackupFolder();
            DefaultBackupFolder.Toggled += (sender, e) =>
            {
                // Checking the box clears any custom folder to null. Unchecking it asks for
                // confirmation, and when the dialog returns the expected answer the box is
                // switched back on; a custom folder still has to be chosen through
                // SelectBackupFolder.
                if (DefaultBackupFolder.State == CheckBoxState.On && App.Configuration.BackupFolder != null)
                {
                    App.Configuration.BackupFolder = null;
                }
                else if (DefaultBackupFolder.State == CheckBoxState.Off && App.Dialogs.Ask(WelreLioString.GetString(DecodeString("\u000F;8\u000C\u0008\t[,ñï÷ýíÃÃ×Þ±ç\u0093¿¿\u008B\u008B\u0096\u00ADm{{~pBhZH$+;9/\u001D<\u0013\u000Bîîàò", "ÆàÑÑ\u0019\u001DS`\r"), 0, false), WelreLioString.GetString(DecodeString("", "!:)·"), 1, false), new string[]
                    {
                        WelreLioString.GetString(DecodeString("\t'-\u0014\u0008\0[?âäòýó", "\u0092ðk\\s½kêV"), 0, false),
                        WelreLioString.GetString(DecodeString("bRZAS-d\u001E\u0013", ",\u0086C*\u0005Éñ"), 0, false)
                    }) == WelreLioString.GetString(DecodeString("±\u008Fv}\u007Fy0fM]Y$$", "\u0014\u0091fç"), 0, false))
                {
                    // If setting State raises Toggled again, the first branch finds BackupFolder
                    // already null and does nothing more.
                    DefaultBackupFolder.State = CheckBoxState.On;
                }
                // UpdateBackupFolder runs after either branch, so the folder controls match the
                // final checkbox state.
                UpdateBackupFolder();
            };
            // Each proxy setting stores its value, and the two checkboxes also call UpdateProxy.
            // Every change then calls App.Network.Reset, so the network layer picks up the new
            // proxy.
            ProxyLogin.State = App.Configuration.IsProxyLogin ? CheckBoxState.On : CheckBoxState.Off;
            ProxyLogin.Toggled += (sender, e) =>
            {
                App.Configuration.IsProxyLogin = ProxyLogin.State == CheckBoxState.On;
                UpdateProxy();
                App.Network.Reset();
            };
            ProxyAuthCheck.State = App.Configuration.IsProxyAuth ? CheckBoxState.On : CheckBoxState.Off;
            ProxyAuthCheck.Toggled += (sender, e) =>
            {
                App.Configuration.IsProxyAuth = ProxyAuthCheck.State == CheckBoxState.On;
                UpdateProxy();
                App.Network.Reset();
            };
            // The text-box handlers run on every edit, so App.Network.Reset is called once per
            // keystroke in the host, port, user and password fields.
            ProxyHost.Text = App.Configuration.ProxyHost;
            ProxyHost.Changed += (sender, e) =>
            {
                App.Configuration.ProxyHost = ProxyHost.Text;
                App.Network.Reset();
            };
            ProxyPort.Text = App.Configuration.ProxyPort;
            ProxyPort.Changed += (sender, e) =>
            {
                App.Configuration.ProxyPort = ProxyPort.Text;
                App.Network.Reset();
            };
            ProxyUser.Text = App.Configuration.ProxyUser;
            ProxyUser.Changed += (sender, e) =>
            {
                App.Configuration.ProxyUser = ProxyUser.Text;
                App.Network.Reset();
            };
            ProxyPassword.Password = App.Configuration.ProxyPassword;
            ProxyPassword.Changed += (sender, e) =>
            {
                App.Configuration.ProxyPassword = ProxyPassword.Password;
                App.Network.Reset();
            };
            // UpdateProxy is called once after all proxy controls are loaded, so their state
            // matches the stored flags from the start.
            UpdateProxy();
            // The login source whose Key equals LoginTip is looked up. SingleOrDefault throws if
            // two items share that key, so keys must be unique.
            object selectobj = LoginSources.Items.SingleOrDefault(m => (m as LoginSource).Key == App.Configuration.LoginTip);
            // If no item matches, the first item is selected and its key is stored. This requires
            // LoginSources to have at least one item.
            if (selectobj == null)
            {
                selectobj = LoginSources.Items[0];
                App.Configuration.LoginTip = ((LoginSource)selectobj).Key;
            }
            LoginSources.SelectedItem = selectobj;
            LoginSources.SelectionChanged += (sender, e) =>
            {
                App.Configuration.LoginTip = ((LoginSource)LoginSources.SelectedItem).Key;
            };
            // Server settings follow the same pattern as the proxy settings. Each change stores
            // its value and resets the network, and the checkbox also calls UpdateServer.
            oldCustomServer = App.Configuration.UseCustomServer;
            CustomServer.State = App.Configuration.UseCustomServer ? CheckBoxState.On : CheckBoxState.Off;
            CustomServer.Toggled += (sender, e) =>
            {
                App.Configuration.UseCustomServer = CustomServer.State == CheckBoxState.On;
                UpdateServer();
                App.Network.Reset();
            };
            oldServerAddress = App.Configuration.ServerAddress;
            // The address is shown through FormatServer, while the handler stores the raw text box
            // contents, so what the user types is saved as typed.
            ServerAddressText.Text = FormatServer(App.Configuration.ServerAddress);
            ServerAddressText.Changed += (sender, e) =>
            {
                App.Configuration.ServerAddress = ServerAddressText.Text;
                App.Network.Reset();
            };
            UpdateServer();
            // The threshold is formatted with a format string so that it matches one of the item
            // texts; it is selected only if the text matches exactly.
            SearchThreshold.SelectedItem = App.Configuration.SearchThreshold.ToString(DecodeString("bwP", ""));
            SearchThreshold.SelectionChanged += (sender, e) =>
            {
                float eg;
                // Text that float.TryParse rejects is ignored. A parsed value is stored and pushed
                // into each graph viewer's Search.Threshold.
                if (float.TryParse(SearchThreshold.SelectedItem.ToString(), out eg))
                {
                    App.Configuration.SearchThreshold = eg;
                    foreach (GraphViewer graphViewer in Program.GetGraphViewers(Guid.Empty))
                    {
                        graphViewer.MainCanvas.Search.Threshold = eg;
                    }
                }
            };
            // The items must be boxed float values, because the handler unboxes SelectedItem with
            // a float cast. Each viewer's search is then refreshed.
            SearchTopCountFast.SelectedItem = App.Configuration.TopSearchCountFast;
            SearchTopCountFast.SelectionChanged += (sender, e) =>
            {
                App.Configuration.TopSearchCountFast = (float)SearchTopCountFast.SelectedItem;
                foreach (GraphViewer cash in Program.GetGraphViewers(Guid.Empty))
                {
                    cash.MainCanvas.Search.Refresh();
                }
            };
            // The items here must be boxed int values, and the handler resets each viewer's search
            // instead of refreshing it.
            SearchTopCount.SelectedItem = App.Configuration.TopSearchCount;
            SearchTopCount.SelectionChanged += (sender, e) =>
            {
                App.Configuration.TopSearchCount = (int)SearchTopCount.SelectedItem;
                foreach (GraphViewer graphViewer in Program.GetGraphViewers(Guid.Empty))
                {
                    graphViewer.MainCanvas.ResetSearch();
                }
            };
            // The items are enum values that are unboxed back into NLPStatusEnum, and the viewers
            // are refreshed after the change.
            SearchNLPSItem.SelectedItem = App.Configuration.SearchNLPSItem;
            SearchNLPSItem.SelectionChanged += (sender, e) =>
            {
                App.Configuration.SearchNLPSItem = (BrainEnums.NLPStatusEnum)SearchNLPSItem.SelectedItem;
                RefreshViewers();
            };
            // A connected-colour change redraws the brain of every graph viewer through
            // InvalidateAsyncBrain.
            AddColorType2.SelectedItem = App.Configuration.ConnectedColor;
            AddColorType2.SelectionChanged += (sender, e) =>
            {
                App.Configuration.ConnectedColor = (ConnectedColorEnum)AddColorType2.SelectedItem;
                foreach (GraphViewer graphViewer2 in Program.GetGraphViewers(Guid.Empty))
                {
                    graphViewer2.InvalidateAsyncBrain();
                }
            };
            ShowTagsCheck.State = App.Configuration.ShowTags ? CheckBoxState.On : CheckBoxState.Off;
            ShowTagsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowTags = ShowTagsCheck.State == CheckBoxState.On;
            };
            // Search-scope toggles, such as notes here and attachments and tags below, store the
            // flag and then refresh each graph viewer's search, so results reflect the new scope.
            SearchNotesCheck.State = App.Configuration.SearchNotes ? CheckBoxState.On : CheckBoxState.Off;
            SearchNotesCheck.Toggled += (sender, e) =>
            {
                App.Configuration.SearchNotes = SearchNotesCheck.State == CheckBoxState.On;
                foreach (GraphViewer graphViewer in Program.GetGraphViewers(Guid.Empty))
                {
                    graphViewer.MainCanvas.Search.Refresh();
                }
            };
            ConfirmDeleteCheck.State = App.Configuration.ConfirmDelete ? CheckBoxState.On : CheckBoxState.Off;
            ConfirmDeleteCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ConfirmDelete = ConfirmDeleteCheck.State == CheckBoxState.On;
            };
            ShowTooltipsCheck.State = App.Configuration.ShowTooltips ? CheckBoxState.On : CheckBoxState.Off;
            ShowTooltipsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowTooltips = ShowTooltipsCheck.State == CheckBoxState.On;
            };
            AutoSaveCheck.State = App.Configuration.AutoSave ? CheckBoxState.On : CheckBoxState.Off;
            AutoSaveCheck.Toggled += (sender, e) =>
            {
                App.Configuration.AutoSave = AutoSaveCheck.State == CheckBoxState.On;
            };
            CheckUpdatesCheck.State = App.Configuration.CheckUpdates ? CheckBoxState.On : CheckBoxState.Off;
            CheckUpdatesCheck.Toggled += (sender, e) =>
            {
                App.Configuration.CheckUpdates = CheckUpdatesCheck.State == CheckBoxState.On;
            };
            // UpdateSyncOptions runs before the sync handlers are attached, so it sets up the sync
            // controls without triggering them.
            UpdateSyncOptions();
            SyncCheck.Toggled += (sender, e) =>
            {
                // The flag is written only while SyncCheck is sensitive, so a toggle that happens
                // while it is disabled leaves SyncEnabled unchanged.
                if (SyncCheck.Sensitive)
                {
                    App.Configuration.SyncEnabled = SyncCheck.State == CheckBoxState.On;
                    UpdateSyncOptions();
                }
            };
            WorkOfflineCheck.Toggled += (sender, e) =>
            {
                // Work offline is inverted: checking it stores SyncOnline as false.
                // UpdateSyncOptions then updates the dependent controls.
                App.Configuration.SyncOnline = !(WorkOfflineCheck.State == CheckBoxState.On);
                UpdateSyncOptions();
            };
            ShowLinksCheck.State = App.Configuration.ShowLinks ? CheckBoxState.On : CheckBoxState.Off;
            ShowLinksCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowLinks = ShowLinksCheck.State == CheckBoxState.On;
                RefreshViewers();
                // Link labels can be changed only while links are shown. This line keeps the
                // labels checkbox's sensitivity in step with ShowLinks after each toggle.
                ShowLinkLabelsCheck.Sensitive = App.Configuration.ShowLinks;
            };
            ShowLinkLabelsCheck.State = App.Configuration.ShowLinkLabels ? CheckBoxState.On : CheckBoxState.Off;
            // At load, the labels checkbox takes its sensitivity from the stored ShowLinks value.
            ShowLinkLabelsCheck.Sensitive = App.Configuration.ShowLinks;
            ShowLinkLabelsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowLinkLabels = ShowLinkLabelsCheck.State == CheckBoxState.On;
                RefreshViewers();
            };
            RememberExpandedCheck.State = App.Configuration.RememberExpanded ? CheckBoxState.On : CheckBoxState.Off;
            RememberExpandedCheck.Toggled += (sender, e) =>
            {
                App.Configuration.RememberExpanded = RememberExpandedCheck.State == CheckBoxState.On;
            };
            SearchAttachmentsCheck.State = App.Configuration.SearchAttachments ? CheckBoxState.On : CheckBoxState.Off;
            SearchAttachmentsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.SearchAttachments = SearchAttachmentsCheck.State == CheckBoxState.On;
                foreach (GraphViewer graphViewer in Program.GetGraphViewers(Guid.Empty))
                {
                    graphViewer.MainCanvas.Search.Refresh();
                }
            };
            OpenLinksExternallyCheck.State = App.Configuration.OpenLinksExternally ? CheckBoxState.On : CheckBoxState.Off;
            OpenLinksExternallyCheck.Toggled += (sender, e) =>
            {
                App.Configuration.OpenLinksExternally = OpenLinksExternallyCheck.State == CheckBoxState.On;
            };
            ShowDistantThoughtsCheck.State = App.Configuration.ShowDistantThoughts ? CheckBoxState.On : CheckBoxState.Off;
            ShowDistantThoughtsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowDistantThoughts = ShowDistantThoughtsCheck.State == CheckBoxState.On;
                RefreshViewers();
            };
            // The click mode is stored as one flag: true when SingleClickItem is selected, false
            // for any other item.
            ClickActionSelect.SelectedItem = App.Configuration.SingleClickActivates ? SingleClickItem : DoubleClickItem;
            ClickActionSelect.SelectionChanged += (sender, e) =>
            {
                App.Configuration.SingleClickActivates = ClickActionSelect.SelectedItem.Equals(SingleClickItem);
            };
            ShowStartupTipsCheck.State = App.Configuration.ShowStartupTips ? CheckBoxState.On : CheckBoxState.Off;
            ShowStartupTipsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowStartupTips = ShowStartupTipsCheck.State == CheckBoxState.On;
            };
            RestoreTabsCheck.State = App.Configuration.RestoreTabs ? CheckBoxState.On : CheckBoxState.Off;
            RestoreTabsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.RestoreTabs = RestoreTabsCheck.State == CheckBoxState.On;
            };
            // Animation changes invalidate every graph viewer's canvas with true, in the same way
            // as the high-quality toggle.
            SmoothAnimationCheck.State = App.Configuration.SmoothAnimation ? CheckBoxState.On : CheckBoxState.Off;
            SmoothAnimationCheck.Toggled += (sender, e) =>
            {
                App.Configuration.SmoothAnimation = SmoothAnimationCheck.State == CheckBoxState.On;
                foreach (GraphViewer graphViewer in Program.GetGraphViewers(Guid.Empty))
                {
                    graphViewer.MainCanvas.Invalidate(true);
                }
            };
            SearchTagsCheck.State = App.Configuration.SearchTags ? CheckBoxState.On : CheckBoxState.Off;
            SearchTagsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.SearchTags = SearchTagsCheck.State == CheckBoxState.On;
                foreach (GraphViewer graphViewer in Program.GetGraphViewers(Guid.Empty))
                {
                    graphViewer.MainCanvas.Search.Refresh();
                }
            };
            // The jumps, siblings and parents toggles each change what the viewers draw, so each
            // calls RefreshViewers after storing its flag.
            ShowJumpsCheck.State = App.Configuration.ShowJumps ? CheckBoxState.On : CheckBoxState.Off;
            ShowJumpsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowJumps = ShowJumpsCheck.State == CheckBoxState.On;
                RefreshViewers();
            };
            ShowSiblingsCheck.State = App.Configuration.ShowSiblings ? CheckBoxState.On : CheckBoxState.Off;
            ShowSiblingsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowSiblings = ShowSiblingsCheck.State == CheckBoxState.On;
                RefreshViewers();
            };
            ShowParentsCheck.State = App.Configuration.ShowParents ? CheckBoxState.On : CheckBoxState.Off;
            ShowParentsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ShowParents = ShowParentsCheck.State == CheckBoxState.On;
                RefreshViewers();
            };
            // From here to the end, each checkbox only mirrors its configuration flag, with no
            // redraw or other side effect.
            PlaySoundsCheck.State = App.Configuration.PlaySounds ? CheckBoxState.On : CheckBoxState.Off;
            PlaySoundsCheck.Toggled += (sender, e) =>
            {
                App.Configuration.PlaySounds = PlaySoundsCheck.State == CheckBoxState.On;
            };
            AutoCapitalizeCheck.State = App.Configuration.AutoCapitalize ? CheckBoxState.On : CheckBoxState.Off;
            AutoCapitalizeCheck.Toggled += (sender, e) =>
            {
                App.Configuration.AutoCapitalize = AutoCapitalizeCheck.State == CheckBoxState.On;
            };
            TrimWhitespaceCheck.State = App.Configuration.TrimWhitespace ? CheckBoxState.On : CheckBoxState.Off;
            TrimWhitespaceCheck.Toggled += (sender, e) =>
            {
                App.Configuration.TrimWhitespace = TrimWhitespaceCheck.State == CheckBoxState.On;
            };
            ConfirmExitCheck.State = App.Configuration.ConfirmExit ? CheckBoxState.On : CheckBoxState.Off;
            ConfirmExitCheck.Toggled += (sender, e) =>
            {
                App.Configuration.ConfirmExit = ConfirmExitCheck.State == CheckBoxState.On;
            };
            MinimizeToTrayCheck.State = App.Configuration.MinimizeToTray ? CheckBoxState.On : CheckBoxState.Off;
            MinimizeToTrayCheck.Toggled += (sender, e) =>
            {
                App.Configuration.MinimizeToTray = MinimizeToTrayCheck.State == CheckBoxState.On;
            };
            StartMinimizedCheck.State = App.Configuration.StartMinimized ? CheckBoxState.On : CheckBoxState.Off;
            StartMinimizedCheck.Toggled += (sender, e) =>
            {
                App.Configuration.StartMinimized = StartMinimizedCheck.State == CheckBoxState.On;
            };
        }
    }
}
