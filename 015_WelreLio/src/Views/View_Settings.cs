/*
 * A settings window that, once closed, writes its border-width and menu-radius sliders back into
 * thoughtMap.settings. It then compares cached values of several settings against the current
 * ones. If any differ, it asks the user a localized question and may schedule an application
 * restart. The constructor runs Initialize, then BuildLayout, and only then subscribes
 * SaveSettingsOnClose to Closed, so closing always ends in the save-and-compare path. Every brain
 * view then resizes its feedbacks, whatever the user answered.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.Views
{
  public partial class View_Settings : TheView, ITabbedWindow
  {
    SettingsPage currentPage;
    /// <summary>
    /// Scale between slider positions and stored values; with 10, a slider step of 1 is a tenth of
    /// a unit.
    /// </summary>
    const int SliderScale = 10;
    /// <summary>
    /// The cached fields hold the values that SaveSettingsOnClose compares against
    /// thoughtMap.settings; a mismatch in any of them triggers the restart question.
    /// </summary>
    bool cachedOfflineMode;
    bool cachedHardwareRendering;
    bool cachedFullScreen;
    bool cachedShowMenuByDefault;
    bool cachedRemoteControl;
    string cachedLanguage;
    string cachedTheme;
    string cachedDataFolder;
    ExternalFramework _framework;
    List<ShortcutBinding> shortcutBindings;
    ShortcutEditor shortcutEditor;
    List<SettingsOption> options;
    Dictionary<int, SettingsOption> optionsById;

    HSlider borderWidthSlider;
    Label borderWithValueText;
    Label scalingValueText;
    HSlider scaleSlider;
    CheckBox fullScreenCheck;
    Button resetUserLabelColorsButton;
    CheckBox useWelreLioTitleCheck;
    CheckBox showMenuByDefaultCheck;
    CheckBox bigIconsByDefaultCheck;
    CheckBox notifyDragGUCheck;
    CheckBox notifyCheckAddParent;
    CheckBox notifyCheckDeleteParent;
    CheckBox notifyCheckClickContentLevel;
    CheckBox notifyCheckLeftRightClick;

    ComboBox comboActivationGestures;
    ComboBox comboKBShortcuts;
    ComboBox comboLandingMode;
    ComboBox comboLeftRightOnLinks;
    ComboBox comboMouseWheel;
    ComboBox comboMultiPageMode;

    CheckBox notifyCheckPlayLabelSound;
    CheckBox notifySetLabelBrightnessCheck;
    CheckBox notifySetLabelColorBrightnessCheck;
    CheckBox notifyHideWikiLabelIconCheck;
    CheckBox notifyHideUserLabelIconCheck;
    CheckBox notifyToolTipInformationCheck;
    CheckBox notifyNoLeftClickContentCentering;
    CheckBox useContextualThoughtMenuCheck;
    CheckBox allowExternalUseCheck;
    CheckBox notifyDragAddFrom;
    CheckBox showDragAndDropTips;
    CheckBox pinIconDragAddOutside;
    CheckBox exitPromptAllMode;
    CheckBox embeddedLinkToOutside;
    CheckBox createOnlyMissing;
    CheckBox enableTagsPs;
    CheckBox noBoldLabel;
    CheckBox animationsCheck;
    CheckBox rotationsCheck;
    CheckBox manualSyncCheck;
    CheckBox absorbManualSyncCheck;
    CheckBox foldersOpenInManualSyncCheck;
    CheckBox showRTCClearErrorCheck;
    CheckBox waitForManualSyncCheck;
    CheckBox rightClickToPauseCheck;
    CheckBox switchToFloatModeCheck;
    CheckBox clearPerspectivesOnModeSwitchCheck;

    ComboBox feedbackPositionCombo;
    ComboBox albumPositionCombo;
    CheckBox setKBShortcutCheck;
    CheckBox setActivationGestureCheck;
    LinkLabel zipLocalDataLink;
    LinkLabel restoreBackupLink;
    TextEntry prefixOnOSText;
    Label noBackupLogText;

    CheckBox showErrorsButtonWithEditLogsCheck;
    CheckBox newLogsFileForEachRuntime;
    CheckBox displayDeeperInfoInUploadLogs;
    CheckBox noTitleInAliasLearning;
    CheckBox writeMinorOrMajor;
    CheckBox showErrorsCountersCheck;
    CheckBox removeColorNuance;
    CheckBox caseInsensitiveGoogleLinks;
    CheckBox forceTimeStampForCreation;
    CheckBox sortParentsAlpha;
    CheckBox usePlus;
    CheckBox backupGlogs;
    CheckBox noEscapeUnicode;
    CheckBox noClipboard;
    CheckBox noErrorsOnDataSource;
    CheckBox useOldTime;
    CheckBox treatLTGTAsNormalText;
    CheckBox noTitleInAliasObfuscation;
    CheckBox dontObfuscateCssClasses;
    CheckBox clearCacheOnDataSourceError;
    CheckBox obfuscateAllHrefs;
    CheckBox dontOptimizeIpod;
    CheckBox donotUseNoop;
    CheckBox useOldDurationFormat;
    CheckBox useOldDateFormat;

    ComboBox seedPlacementCombo;
    ComboBox contextualMenuClickCombo;
    ComboBox deleteLinkKBShortcut;
    ComboBox releaseKeyForActivation;
    ComboBox openRightAreaMouseOverCombo;
    ComboBox fullScreenModeCombo;
    CheckBox autoCheckUpdate;
    CheckBox noTransparencyCheck;
    CheckBox noMouseMoveCheck;
    ComboBox clickColorFunctionCombo;
    ComboBox clickLeftFunctionCombo;
    ComboBox clickMiddleFunctionCombo;
    ComboBox clickRightFunctionCombo;
    TextEntry api;
    TextEntry token;
    Button copyTokenButton;
    Button setTokenButton;
    CheckBox setTokenCheck;
    CheckBox resetSettingsBeforeApply;
    TextEntry minimumSizeEntry;
    TextEntry scaleEntry;
    CheckBox useExternalCalendarCheck;
    TextEntry userNameEntry;
    PasswordEntry passwordEntry;
    Label otherSettings;
    Label generalSettings;
    Label uploadAndSyncSettings;
    Label notificationSettings;

    HSlider menuRadiusSlider;
    HSlider menuSpacingSlider;

    string textGeneral;
    string textDisplay;
    string textInput;
    string textSync;
    string textNotifications;
    string textExtensions;
    string textAdvanced;

    /// <summary>
    /// Of these timing constants, only _actionHintTreatment_ is used here, as the delay before the
    /// restart callback.
    /// </summary>
    const int _screenWidthHintTreatment_ = 80;
    const int _positionHintTreatment_ = 280;
    const int _inputHintTreatment_ = 140;
    const int _timeHintTreatment_ = 250;
    const int _exportHintTreatment_ = 200;
    const int _spacingHintTreatment_ = 150;
    const int _albumHintTreatment_ = 130;
    const int _actionHintTreatment_ = 100;

    string selectedTabName;
    Widget focusedWidget;
    /// <summary>
    /// Allowed scale range is 1 to 3 inclusive.
    /// </summary>
    const double MaxScale = 3d;
    const double MinScale = 1d;
    const int SectionSpacing = 20;
    /// <summary>
    /// Captured in UTC when the instance is created, before the constructor body runs.
    /// </summary>
    DateTime openedAt = DateTime.UtcNow;

    public View_Settings(SettingsTab tab = SettingsTab.General, string actionName = null)
    {
      Initialize(tab, actionName);
      BuildLayout();
      Closed += SaveSettingsOnClose;
      // When a calendar is integrated, a close request only calls UpdateCalendar and does not
      // close the window, so SaveSettingsOnClose does not run on that path.
      onCloseRequested = () =>
      {
        if (_framework.CalendarIntegrated)
          _framework.UpdateCalendar();
        else
          Close();
      };
    }

    void SaveSettingsOnClose(object sender, EventArgs e)
    {
      // The slider holds ten times the border width; for example, a slider at 25 stores 2.5f. The
      // cast to float happens before the division, so the fraction is kept.
      thoughtMap.settings.borderWidth = (float)borderWidthSlider.Value / 10f;
      // The cast truncates, so a slider value of 12.7 is stored as 12.
      thoughtMap.settings.menuRadius = (int)menuRadiusSlider.Value;
      // Because && binds tighter than ||, a change to allowRemoteControl only counts when the IPC
      // proxy is started; any other single mismatch is enough on its own.
      if (cachedHardwareRendering != thoughtMap.settings.hardwareRendering ||
      cachedOfflineMode != thoughtMap.settings.offlineMode ||
      cachedFullScreen != thoughtMap.settings.goFullScreenAtBoot ||
      cachedLanguage != thoughtMap.settings.language ||
      cachedTheme != thoughtMap.settings.theme ||
      cachedShowMenuByDefault != thoughtMap.settings.showMenuByDefault ||
      Framework.IpcProxy.IsStarted && cachedRemoteControl != thoughtMap.settings.allowRemoteControl ||
      cachedDataFolder != thoughtMap.settings.dataFolder)
      {
        // The title and message come from Localizer keys at indices 0 and 1. The answer is the
        // text of the chosen option, which is why it is later compared as a string.
        string answer = thoughtMap.dialogs.ShowQuestion(
          Framework.Localizer.Get(Decrypt("ÅáîúòÃ\u0085âË¥¡«§¹\u008D\u0089\u0094\u008B.UkfhBXE~P4\u000E<:\u000C\u000E\u0015\u0004*êØòñÄíÉÐØ§¿", ""), 0, false),
          Framework.Localizer.Get(Decrypt("SwD@\\]o\u0018=3;\u0001\u0019\u0017\u0017ãâý»ÎÆÙÅÙÍ²\u008B»©¡\u0081\u0091\u0099\u0099c~@tvH[R{#*69\u0015", ""), 1, false),
          new string[]
          {
            Framework.Localizer.Get(Decrypt("", ""), 0, false),
            Framework.Localizer.Get(Decrypt("®\u0086\u008Evf~9PJ", "^Q\u007F½Ö\u0085£"), 0, false)
          });
        // The match relies on Localizer returning the same text for this key as for one of the
        // option labels above; any other answer skips the restart.
        if (answer == Framework.Localizer.Get(Decrypt("÷É·¾¾¶ñ¿\u0088\u0087", "lðQ\u0007UÜ\u0089õ"), 0, false))
        {
          // The restart is deferred by _actionHintTreatment_ instead of being called inside the
          // Closed handler. The rest of this method, including the feedback resizing, runs first.
          UiThread.TimeoutInvoke(_actionHintTreatment_, () =>
          {
            thoughtMap.app.Restart(true);
            return false;
          });
        }
      }

      // This loop runs whether or not the question was shown, so each brain view refreshes its
      // feedback sizes after the new border width and menu radius are saved.
      foreach (View_Brain brainView in WelreLio.Main.GetAllBrainViews(Guid.Empty))
      {
        brainView._ScreenView.SmartResizeAllFeedbacks();
      }
    }
  }
}
