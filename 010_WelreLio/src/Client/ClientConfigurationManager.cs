/*
 * Exposes the client's user settings as typed properties over the key-value store of the
 * ConfigurationManager base. Most getters call Get<T> with one of the static X_ key strings and
 * most setters call Set with the same key. Those keys are built once by Decode when the static
 * fields initialize. SetDefaultProperties registers a default for every key, loads seven settings
 * into private cache fields, and copies display-related values into the static SharedSettings,
 * which later setters keep in step. StrengthColorsIsEnabled also times how long that option stays
 * on and stores the elapsed seconds.
 */
using System;
using Ixlerio;
using WelreLio.Client.DataConnections;
using WelreLio.Core;
using WelreLio.Core.Ocr;

namespace WelreLio.Client
{
    /// <summary>
    /// Holds no storage of its own beyond the strength-colors timer and seven cached settings.
    /// Every other value lives in the base store under an X_ key, so two properties that share a
    /// key would share one entry.
    /// </summary>
    public class ClientConfigurationManager : ConfigurationManager
    {
        /// <summary>
        /// UTC moment at which StrengthColorsIsEnabled was last set to true, or null while no
        /// enabled span is being timed. It lives only in this instance, so a span that is still
        /// running is never written if the option is not turned off through the setter.
        /// </summary>
        private DateTime? mStrengthColorsTimestamp;
        /// <summary>
        /// This field and the next six cache ShowSidePanel, CurrentViewMode, SidePanelDock,
        /// CellDisplayMode, RenderingQuality, ToolPanelDock and IsPresentationMode. Their getters
        /// return the field instead of calling Get. The fields hold default(T), meaning false or
        /// the enum's zero value, until the end of SetDefaultProperties loads them. After that only
        /// their own setters change them.
        /// </summary>
        private bool mShowSidePanel;
        private ViewMode mCurrentViewMode;
        private DockSide mSidePanelDock;
        private DisplayMode mCellDisplayMode;
        private RenderQuality mRenderingQuality;
        private DockSide mToolPanelDock;
        private bool mIsPresentationMode;

        /// <summary>
        /// Besides storing the flag, the setter measures each enabled span with the in-memory
        /// timestamp. The stored flag can read true while the timestamp is null, for example when
        /// the true value came from the store rather than from this setter. Turning the option off
        /// in that state writes 0.
        /// </summary>
        public bool StrengthColorsIsEnabled
        {
            get => Get<bool>(X_StrengthColorsIsEnabled);
            set
            {
                // Turning the option on starts the timer. Setting true again while already on
                // restarts it, so only the later start time counts.
                if (value)
                    mStrengthColorsTimestamp = DateTime.UtcNow;
                else if (mStrengthColorsTimestamp.HasValue)
                {
                    var s = DateTime.UtcNow - mStrengthColorsTimestamp.Value;
                    Set(X_TotalSecondsPassedForStrengthColors, (int)s.TotalSeconds);
                    // Clearing the timestamp makes a second false in a row take the branch that
                    // writes 0.
                    mStrengthColorsTimestamp = null;
                }
                else
                    Set(X_TotalSecondsPassedForStrengthColors, 0);
                // The flag is written in every branch, after the seconds key has been set.
                Set(X_StrengthColorsIsEnabled, value);
            }
        }

        /// <summary>
        /// Turns text into a string of the same length by XORing each character with a
        /// position-dependent mask derived from key. Applying it twice with the same key returns
        /// the original text, because each position always gets the same mask.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The first four key characters are added as ints and the sum is narrowed to char, so
            // it wraps modulo 65536. Characters after the fourth have no effect on the result.
            char seed = (char)(key[0] +
               key[1] +
               key[2] +
               key[3]);
            char[] chars = text.ToCharArray();
            // The mask at position i is (seed + 7*i) % 255, so it always lies between 0 and 254
            // and only the low eight bits of a character can change. For a seed of 250, positions
            // 0, 1 and 2 use masks 250, 2 (257 % 255) and 9 (264 % 255).
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^
                    (seed + i * 7) % 255);
            return new string(chars);
        }

        public bool StatusBarVisible
        {
            get => Get<bool>(X_StatusBarVisible);
            set => Set(X_StatusBarVisible, value);
        }

        public bool ToolbarVisible
        {
            get => Get<bool>(X_ToolbarVisible);
            set => Set(X_ToolbarVisible, value);
        }

        /// <summary>
        /// Its registered default is true, while SkiaBicubic's default comes from the static
        /// SkiaBicubicDefault field at the moment SetDefaultProperties runs.
        /// </summary>
        public bool SkiaAntiAlias
        {
            get => Get<bool>(X_SkiaAntiAlias);
            set => Set(X_SkiaAntiAlias, value);
        }

        public bool SkiaBicubic
        {
            get => Get<bool>(X_SkiaBicubic);
            set => Set(X_SkiaBicubic, value);
        }

        public bool GridVisible
        {
            get => Get<bool>(X_GridVisible);
            set => Set(X_GridVisible, value);
        }

        public bool BorderVisible
        {
            get => Get<bool>(X_BorderVisible);
            set => Set(X_BorderVisible, value);
        }

        /// <summary>
        /// Read-only view of the number the StrengthColorsIsEnabled setter writes. It changes only
        /// when that setter runs, and its registered default is 0.
        /// </summary>
        public int TotalSecondsPassedForStrengthColors => Get<int>(X_TotalSecondsPassedForStrengthColors);

        /// <summary>
        /// String settings such as this one get their defaults through SetDefaultReference rather
        /// than SetDefault. Several of them, such as the last-used paths and the data and backup
        /// folders, default to null.
        /// </summary>
        public string DefaultBrainName
        {
            get => Get<string>(X_DefaultBrainName);
            set => Set(X_DefaultBrainName, value);
        }

        public string DefaultFolderName
        {
            get => Get<string>(X_DefaultFolderName);
            set => Set(X_DefaultFolderName, value);
        }

        public bool AlarmEnabled
        {
            get => Get<bool>(X_AlarmEnabled);
            set => Set(X_AlarmEnabled, value);
        }

        public bool HandleCtrlWheeling
        {
            get => Get<bool>(X_HandleCtrlWheeling);
            set => Set(X_HandleCtrlWheeling, value);
        }

        public bool CoolSave
        {
            get => Get<bool>(X_CoolSave);
            set => Set(X_CoolSave, value);
        }

        /// <summary>
        /// The registered default is 1.2. The setter stores any float as given, with no range check
        /// in this class.
        /// </summary>
        public float CellScale
        {
            get => Get<float>(X_CellScale);
            set => Set(X_CellScale, value);
        }

        public ScrollMode ScrollBehavior
        {
            get => Get<ScrollMode>(X_ScrollBehavior);
            set => Set(X_ScrollBehavior, value);
        }

        /// <summary>
        /// Setters of this form write the store first and then copy the value into the static
        /// SharedSettings. Code that reads SharedSettings therefore sees the change without going
        /// through this instance. SetDefaultProperties seeds those SharedSettings values once at
        /// its end.
        /// </summary>
        public bool ShowHiddenCells
        {
            get => Get<bool>(X_ShowHiddenCells);
            set
            {
                Set(X_ShowHiddenCells, value);
                SharedSettings.ShowHiddenCells = value;
            }
        }

        public bool ShowCellIcons
        {
            get => Get<bool>(X_ShowCellIcons);
            set
            {
                Set(X_ShowCellIcons, value);
                SharedSettings.ShowCellIcons = value;
            }
        }

        public bool CoolSaveCache
        {
            get => Get<bool>(X_CoolSaveCache);
            set => Set(X_CoolSaveCache, value);
        }

        public bool ShowCellShadows
        {
            get => Get<bool>(X_ShowCellShadows);
            set
            {
                Set(X_ShowCellShadows, value);
                SharedSettings.ShowCellShadows = value;
            }
        }

        public bool ShowCellBorders
        {
            get => Get<bool>(X_ShowCellBorders);
            set
            {
                Set(X_ShowCellBorders, value);
                SharedSettings.ShowCellBorders = value;
            }
        }

        /// <summary>
        /// Same two-step write as the other mirrored settings. The store is updated before the
        /// SharedSettings copy, so a Set that throws leaves SharedSettings unchanged.
        /// </summary>
        public bool AnimationsEnabled
        {
            get => Get<bool>(X_AnimationsEnabled);
            set
            {
                Set(X_AnimationsEnabled, value);
                SharedSettings.AnimationsEnabled = value;
            }
        }

        /// <summary>
        /// Its default is false, and the related LongTermCacheStorePath defaults to null. Any code
        /// that needs a store path must be ready to find none until one is set.
        /// </summary>
        public bool UseLongTermCache
        {
            get => Get<bool>(X_UseLongTermCache);
            set => Set(X_UseLongTermCache, value);
        }

        public bool CoolSaveLongTermCacheEnabled
        {
            get => Get<bool>(X_CoolSaveLongTermCacheEnabled);
            set => Set(X_CoolSaveLongTermCacheEnabled, value);
        }

        public bool AutoSaveEnabled
        {
            get => Get<bool>(X_AutoSaveEnabled);
            set => Set(X_AutoSaveEnabled, value);
        }

        public LineStyle BrainCellLineStyle
        {
            get => Get<LineStyle>(X_BrainCellLineStyle);
            set => Set(X_BrainCellLineStyle, value);
        }

        public bool ConfirmDeletion
        {
            get => Get<bool>(X_ConfirmDeletion);
            set => Set(X_ConfirmDeletion, value);
        }

        public bool ConfirmExit
        {
            get => Get<bool>(X_ConfirmExit);
            set => Set(X_ConfirmExit, value);
        }

        public bool RememberWindowPosition
        {
            get => Get<bool>(X_RememberWindowPosition);
            set => Set(X_RememberWindowPosition, value);
        }

        public bool StartMaximized
        {
            get => Get<bool>(X_StartMaximized);
            set => Set(X_StartMaximized, value);
        }

        public bool ShowTooltips
        {
            get => Get<bool>(X_ShowTooltips);
            set => Set(X_ShowTooltips, value);
        }

        public bool ShowNotifications
        {
            get => Get<bool>(X_ShowNotifications);
            set => Set(X_ShowNotifications, value);
        }

        public bool CheckForUpdates
        {
            get => Get<bool>(X_CheckForUpdates);
            set => Set(X_CheckForUpdates, value);
        }

        public bool RestoreLastSession
        {
            get => Get<bool>(X_RestoreLastSession);
            set => Set(X_RestoreLastSession, value);
        }

        public bool SpellCheckEnabled
        {
            get => Get<bool>(X_SpellCheckEnabled);
            set => Set(X_SpellCheckEnabled, value);
        }

        public bool DisplayWebPages
        {
            get => Get<bool>(X_DisplayWebPages);
            set => Set(X_DisplayWebPages, value);
        }

        public bool ShowLinkLabels
        {
            get => Get<bool>(X_ShowLinkLabels);
            set
            {
                Set(X_ShowLinkLabels, value);
                SharedSettings.ShowLinkLabels = value;
            }
        }

        public bool ShowLinkArrows
        {
            get => Get<bool>(X_ShowLinkArrows);
            set
            {
                Set(X_ShowLinkArrows, value);
                SharedSettings.ShowLinkArrows = value;
            }
        }

        public bool OcrIsEnabled
        {
            get => Get<bool>(X_OcrIsEnabled);
            set => Set(X_OcrIsEnabled, value);
        }

        public bool MediaPreviewEnabled
        {
            get => Get<bool>(X_MediaPreviewEnabled);
            set => Set(X_MediaPreviewEnabled, value);
        }

        public bool PlaySounds
        {
            get => Get<bool>(X_PlaySounds);
            set => Set(X_PlaySounds, value);
        }

        public bool ShowDebugInfo
        {
            get => Get<bool>(X_ShowDebugInfo);
            set => Set(X_ShowDebugInfo, value);
        }

        public bool ShowCellImages
        {
            get => Get<bool>(X_ShowCellImages);
            set
            {
                Set(X_ShowCellImages, value);
                SharedSettings.ShowCellImages = value;
            }
        }

        public bool ShowCellText
        {
            get => Get<bool>(X_ShowCellText);
            set
            {
                Set(X_ShowCellText, value);
                SharedSettings.ShowCellText = value;
            }
        }

        /// <summary>
        /// Mirrored as a float into SharedSettings.LinkThickness, and seeded there from the stored
        /// value at the end of SetDefaultProperties. Its default is 1.6.
        /// </summary>
        public float LinkThickness
        {
            get => Get<float>(X_LinkThickness);
            set
            {
                Set(X_LinkThickness, value);
                SharedSettings.LinkThickness = value;
            }
        }

        /// <summary>
        /// Default 80, stored as given with no range check here.
        /// </summary>
        public int ThumbnailSize
        {
            get => Get<int>(X_ThumbnailSize);
            set => Set(X_ThumbnailSize, value);
        }

        /// <summary>
        /// Stored as a double with a default of 5. This class does not interpret the unit.
        /// </summary>
        public double AutoSaveInterval
        {
            get => Get<double>(X_AutoSaveInterval);
            set => Set(X_AutoSaveInterval, value);
        }

        public bool ShowMinimap
        {
            get => Get<bool>(X_ShowMinimap);
            set => Set(X_ShowMinimap, value);
        }

        public bool SmoothScrolling
        {
            get => Get<bool>(X_SmoothScrolling);
            set => Set(X_SmoothScrolling, value);
        }

        public bool UseElasticSearch
        {
            get => Get<bool>(X_UseElasticSearch);
            set => Set(X_UseElasticSearch, value);
        }

        public bool SyncEnabled
        {
            get => Get<bool>(X_SyncEnabled);
            set => Set(X_SyncEnabled, value);
        }

        public bool ShowLineNumbers
        {
            get => Get<bool>(X_ShowLineNumbers);
            set => Set(X_ShowLineNumbers, value);
        }

        /// <summary>
        /// The getter reads the stored value as an int and casts it to CellLineStyle. The setter
        /// and the registered default (CellLineStyle.Straight) both pass the enum itself.
        /// </summary>
        public CellLineStyle PropertyCellLineStyle
        {
            get => (CellLineStyle)Get<int>(X_PropertyCellLineStyle);
            set => Set(X_PropertyCellLineStyle, value);
        }

        /// <summary>
        /// Default 75. Nothing in this class limits the value to 0 through 100.
        /// </summary>
        public int LinkWidthPercentage
        {
            get => Get<int>(X_LinkWidthPercentage);
            set => Set(X_LinkWidthPercentage, value);
        }

        public bool CompactMode
        {
            get => Get<bool>(X_CompactMode);
            set => Set(X_CompactMode, value);
        }

        public bool AlwaysOnTop
        {
            get => Get<bool>(X_AlwaysOnTop);
            set => Set(X_AlwaysOnTop, value);
        }

        public bool HighlightSelection
        {
            get => Get<bool>(X_HighlightSelection);
            set => Set(X_HighlightSelection, value);
        }

        public bool ExpandAllOnOpen
        {
            get => Get<bool>(X_ExpandAllOnOpen);
            set => Set(X_ExpandAllOnOpen, value);
        }

        public bool ReadOnlyMode
        {
            get => Get<bool>(X_ReadOnlyMode);
            set => Set(X_ReadOnlyMode, value);
        }

        /// <summary>
        /// One setting drives two shared flags: both the cell glow and the link glow in
        /// SharedSettings follow this value, here and in SetDefaultProperties.
        /// </summary>
        public bool ShowCellGlow
        {
            get => Get<bool>(X_ShowCellGlow);
            set
            {
                Set(X_ShowCellGlow, value);
                SharedSettings.CellGlowEnabled = value;
                SharedSettings.LinkGlowEnabled = value;
            }
        }

        public bool ShowCellBadges
        {
            get => Get<bool>(X_ShowCellBadges);
            set
            {
                Set(X_ShowCellBadges, value);
                SharedSettings.ShowCellBadges = value;
            }
        }

        public bool ShowBreadcrumbs
        {
            get => Get<bool>(X_ShowBreadcrumbs);
            set => Set(X_ShowBreadcrumbs, value);
        }

        public string LongTermCacheStorePath
        {
            get => Get<string>(X_LongTermCacheStorePath);
            set => Set(X_LongTermCacheStorePath, value);
        }

        public bool ShowSearchBox
        {
            get => Get<bool>(X_ShowSearchBox);
            set => Set(X_ShowSearchBox, value);
        }

        public bool CaseSensitiveSearch
        {
            get => Get<bool>(X_CaseSensitiveSearch);
            set => Set(X_CaseSensitiveSearch, value);
        }

        public bool SearchInProperties
        {
            get => Get<bool>(X_SearchInProperties);
            set => Set(X_SearchInProperties, value);
        }

        public bool UseRegexSearch
        {
            get => Get<bool>(X_UseRegexSearch);
            set => Set(X_UseRegexSearch, value);
        }

        public string SearchEnginePath
        {
            get => Get<string>(X_SearchEnginePath);
            set => Set(X_SearchEnginePath, value);
        }

        public bool ShowPropertyCells
        {
            get => Get<bool>(X_ShowPropertyCells);
            set
            {
                Set(X_ShowPropertyCells, value);
                SharedSettings.ShowPropertyCells = value;
            }
        }

        public bool PropertyCellForeColor_Vertical
        {
            get => Get<bool>(X_PropertyCellForeColor_Vertical);
            set => Set(X_PropertyCellForeColor_Vertical, value);
        }

        public bool PropertyCellsExpanded
        {
            get => Get<bool>(X_PropertyCellsExpanded);
            set => Set(X_PropertyCellsExpanded, value);
        }

        public bool ShowPropertyNames
        {
            get => Get<bool>(X_ShowPropertyNames);
            set => Set(X_ShowPropertyNames, value);
        }

        public bool BackgroundGradientEnabled
        {
            get => Get<bool>(X_BackgroundGradientEnabled);
            set => Set(X_BackgroundGradientEnabled, value);
        }

        public bool BrainBackColor_Vertical
        {
            get => Get<bool>(X_BrainBackColor_Vertical);
            set => Set(X_BrainBackColor_Vertical, value);
        }

        public bool BackgroundImageEnabled
        {
            get => Get<bool>(X_BackgroundImageEnabled);
            set => Set(X_BackgroundImageEnabled, value);
        }

        public float MoleculeWidthRatio
        {
            get => Get<float>(X_MoleculeWidthRatio);
            set => Set(X_MoleculeWidthRatio, value);
        }

        public float BrainBackColor_X
        {
            get => Get<float>(X_BrainBackColor_X);
            set => Set(X_BrainBackColor_X, value);
        }

        public float PropertyCellForeColor_Interval
        {
            get => Get<float>(X_PropertyCellForeColor_Interval);
            set => Set(X_PropertyCellForeColor_Interval, value);
        }

        public double BrainBackColor_Opacity
        {
            get => Get<double>(X_BrainBackColor_Opacity);
            set => Set(X_BrainBackColor_Opacity, value);
        }

        /// <summary>
        /// Stored as given with a default of 0. Nothing here checks the index against any list of
        /// themes.
        /// </summary>
        public int SelectedThemeIndex
        {
            get => Get<int>(X_SelectedThemeIndex);
            set => Set(X_SelectedThemeIndex, value);
        }

        public bool ShowCellCount
        {
            get => Get<bool>(X_ShowCellCount);
            set => Set(X_ShowCellCount, value);
        }

        public bool ShowClock
        {
            get => Get<bool>(X_ShowClock);
            set => Set(X_ShowClock, value);
        }

        public bool FullScreen
        {
            get => Get<bool>(X_FullScreen);
            set => Set(X_FullScreen, value);
        }

        public bool HideMenuBar
        {
            get => Get<bool>(X_HideMenuBar);
            set => Set(X_HideMenuBar, value);
        }

        public bool ShowScrollBars
        {
            get => Get<bool>(X_ShowScrollBars);
            set => Set(X_ShowScrollBars, value);
        }

        public bool ShowZoomControls
        {
            get => Get<bool>(X_ShowZoomControls);
            set => Set(X_ShowZoomControls, value);
        }

        /// <summary>
        /// Cached setting: the setter updates the field before the store, so the getter returns the
        /// new value even though it never calls Get.
        /// </summary>
        public bool ShowSidePanel
        {
            get => mShowSidePanel;
            set
            {
                mShowSidePanel = value;
                Set(X_ShowSidePanel, value);
            }
        }

        public bool LockLayout
        {
            get => Get<bool>(X_LockLayout);
            set => Set(X_LockLayout, value);
        }

        /// <summary>
        /// Cached like ShowSidePanel. Its default is ViewMode.Default, which reaches the field only
        /// once SetDefaultProperties loads it.
        /// </summary>
        public ViewMode CurrentViewMode
        {
            get => mCurrentViewMode;
            set
            {
                mCurrentViewMode = value;
                Set(X_CurrentViewMode, value);
            }
        }

        /// <summary>
        /// Cached setting with a default of DockSide.Left, while ToolPanelDock defaults to
        /// DockSide.Right.
        /// </summary>
        public DockSide SidePanelDock
        {
            get => mSidePanelDock;
            set
            {
                mSidePanelDock = value;
                Set(X_SidePanelDock, value);
            }
        }

        public DisplayMode CellDisplayMode
        {
            get => mCellDisplayMode;
            set
            {
                mCellDisplayMode = value;
                Set(X_CellDisplayMode, value);
            }
        }

        /// <summary>
        /// The only cached setting that also mirrors into SharedSettings. One assignment therefore
        /// updates the field, the store and SharedSettings.RenderQuality, in that order.
        /// </summary>
        public RenderQuality RenderingQuality
        {
            get => mRenderingQuality;
            set
            {
                mRenderingQuality = value;
                Set(X_RenderingQuality, value);
                SharedSettings.RenderQuality = value;
            }
        }

        public DockSide ToolPanelDock
        {
            get => mToolPanelDock;
            set
            {
                mToolPanelDock = value;
                Set(X_ToolPanelDock, value);
            }
        }

        public bool ShowWelcomeScreen
        {
            get => Get<bool>(X_ShowWelcomeScreen);
            set => Set(X_ShowWelcomeScreen, value);
        }

        /// <summary>
        /// Default 0, stored as given with no range check.
        /// </summary>
        public int LastTabIndex
        {
            get => Get<int>(X_LastTabIndex);
            set => Set(X_LastTabIndex, value);
        }

        public bool ShowRecentBrains
        {
            get => Get<bool>(X_ShowRecentBrains);
            set => Set(X_ShowRecentBrains, value);
        }

        /// <summary>
        /// Cached setting with a default of false, loaded into its field at the end of
        /// SetDefaultProperties.
        /// </summary>
        public bool IsPresentationMode
        {
            get => mIsPresentationMode;
            set
            {
                mIsPresentationMode = value;
                Set(X_IsPresentationMode, value);
            }
        }

        /// <summary>
        /// Default is InterfaceManager.DefaultForeColor as read when SetDefaultProperties runs. The
        /// setter mirrors the string into SharedSettings.BrainForeColor.
        /// </summary>
        public string BrainForeColor
        {
            get => Get<string>(X_BrainForeColor);
            set
            {
                Set(X_BrainForeColor, value);
                SharedSettings.BrainForeColor = value;
            }
        }

        public string PropertyCellFontName
        {
            get => Get<string>(X_PropertyCellFontName);
            set => Set(X_PropertyCellFontName, value);
        }

        /// <summary>
        /// Defaults to TextLanguage.English.
        /// </summary>
        public TextLanguage OcrLanguage
        {
            get => Get<TextLanguage>(X_OcrLanguage);
            set => Set(X_OcrLanguage, value);
        }

        public string LastExportPath
        {
            get => Get<string>(X_LastExportPath);
            set => Set(X_LastExportPath, value);
        }

        public string LastImportPath
        {
            get => Get<string>(X_LastImportPath);
            set => Set(X_LastImportPath, value);
        }

        public bool UseCustomDataFolder
        {
            get => Get<bool>(X_UseCustomDataFolder);
            set => Set(X_UseCustomDataFolder, value);
        }

        public string CustomDataFolder
        {
            get => Get<string>(X_CustomDataFolder);
            set => Set(X_CustomDataFolder, value);
        }

        public string BackupFolder
        {
            get => Get<string>(X_BackupFolder);
            set => Set(X_BackupFolder, value);
        }

        public bool AutoBackupEnabled
        {
            get => Get<bool>(X_AutoBackupEnabled);
            set => Set(X_AutoBackupEnabled, value);
        }

        public string LastBrainPath
        {
            get => Get<string>(X_LastBrainPath);
            set => Set(X_LastBrainPath, value);
        }

        public string LastLayoutName
        {
            get => Get<string>(X_LastLayoutName);
            set => Set(X_LastLayoutName, value);
        }

        /// <summary>
        /// Does no work of its own and hands the connection manager to the base class.
        /// </summary>
        public ClientConfigurationManager(IClientDataConnectionManager connectionManager) : base(connectionManager)
        {
        }

        /// <summary>
        /// Runs in three phases: register a default for every key, load the cached fields, then
        /// seed SharedSettings. The later phases depend on the earlier ones, so they must stay in
        /// this order.
        /// </summary>
        protected override void SetDefaultProperties()
        {
            SetDefault<bool>(X_BackgroundGradientEnabled, true);
            SetDefault<bool>(X_BrainBackColor_Vertical, false);
            SetDefault<int>(X_LastTabIndex, 0);
            SetDefault<float>(X_MoleculeWidthRatio, 0.5f);
            SetDefault<float>(X_PropertyCellForeColor_Interval, 16f);
            SetDefault<double>(X_BrainBackColor_Opacity, 0.78);
            SetDefault<bool>(X_PropertyCellForeColor_Vertical, false);
            SetDefault<bool>(X_PropertyCellsExpanded, true);
            SetDefault<bool>(X_ShowPropertyNames, true);
            SetDefault<bool>(X_BackgroundImageEnabled, true);
            SetDefault<bool>(X_SkiaAntiAlias, true);
            // Reads the static SkiaBicubicDefault at call time. Assigning that field after this
            // method has run does not change the default already registered.
            SetDefault<bool>(X_SkiaBicubic, SkiaBicubicDefault);
            SetDefault<bool>(X_GridVisible, true);
            SetDefault<bool>(X_BorderVisible, false);
            SetDefault<bool>(X_ShowCellCount, true);
            SetDefault<bool>(X_ShowClock, true);
            SetDefault<float>(X_BrainBackColor_X, 0f);
            SetDefault<bool>(X_FullScreen, false);
            SetDefault<bool>(X_HideMenuBar, false);
            SetDefault<bool>(X_ShowScrollBars, true);
            // Registers a default for X_ShowStartPage, a key that none of this class's properties
            // reads.
            SetDefault<bool>(X_ShowStartPage, true);
            SetDefault<bool>(X_ShowZoomControls, true);
            SetDefault<bool>(X_ShowSidePanel, true);
            SetDefault<bool>(X_LockLayout, false);
            SetDefault<DisplayMode>(X_CellDisplayMode, DisplayMode.Normal);
            SetDefault<RenderQuality>(X_RenderingQuality, RenderQuality.Default);
            SetDefault<ViewMode>(X_CurrentViewMode, ViewMode.Default);
            SetDefault<DockSide>(X_SidePanelDock, DockSide.Left);
            SetDefault<DockSide>(X_ToolPanelDock, DockSide.Right);
            SetDefault<bool>(X_ShowWelcomeScreen, true);
            SetDefault<bool>(X_ShowRecentBrains, true);
            SetDefault<bool>(X_IsPresentationMode, false);
            // Takes InterfaceManager.DefaultForeColor as it is when this line runs.
            SetDefaultReference<string>(X_BrainForeColor, InterfaceManager.DefaultForeColor);
            // Requires FontRegistry.CustomFonts to hold at least one entry at this point, because
            // index 0 is read directly. That first entry becomes the default font name.
            SetDefaultReference<string>(X_PropertyCellFontName, FontRegistry.CustomFonts[0]);
            SetDefault<TextLanguage>(X_OcrLanguage, TextLanguage.English);
            SetDefault<bool>(X_ShowPropertyCells, true);
            SetDefault<bool>(X_CaseSensitiveSearch, false);
            SetDefault<bool>(X_SearchInProperties, true);
            SetDefault<bool>(X_UseRegexSearch, false);
            // The default string is produced by Decode at call time, just like the keys.
            SetDefaultReference<string>(X_SearchEnginePath, Decode("", "OÃu}\u0082Í«\u0087\u000B"));
            SetDefault<bool>(X_ShowSearchBox, true);
            // A null default, so the path reads as null until a value is set.
            SetDefaultReference<string>(X_LongTermCacheStorePath, null);
            SetDefault<bool>(X_ShowBreadcrumbs, true);
            SetDefault<LineStyle>(X_BrainCellLineStyle, LineStyle.Curve);
            SetDefault<float>(X_CellScale, 1.2f);
            SetDefault<float>(X_LinkThickness, 1.6f);
            SetDefault<int>(X_ThumbnailSize, 80);
            SetDefault<double>(X_AutoSaveInterval, 5d);
            SetDefault<bool>(X_ShowMinimap, true);
            SetDefault<bool>(X_SmoothScrolling, true);
            SetDefault<bool>(X_UseElasticSearch, false);
            SetDefault<bool>(X_SyncEnabled, false);
            SetDefault<bool>(X_ShowLineNumbers, false);
            // Registered with the enum type, while the PropertyCellLineStyle getter later reads
            // this key as an int and casts it.
            SetDefault<CellLineStyle>(X_PropertyCellLineStyle, CellLineStyle.Straight);
            SetDefault<int>(X_LinkWidthPercentage, 75);
            SetDefault<bool>(X_CompactMode, false);
            SetDefault<bool>(X_AlwaysOnTop, false);
            SetDefault<bool>(X_HighlightSelection, true);
            SetDefault<bool>(X_ExpandAllOnOpen, false);
            SetDefault<bool>(X_ReadOnlyMode, false);
            SetDefault<ScrollMode>(X_ScrollBehavior, ScrollMode.Default);
            SetDefault<bool>(X_ShowCellGlow, true);
            SetDefault<bool>(X_ShowHiddenCells, false);
            SetDefault<bool>(X_ShowCellIcons, true);
            SetDefault<bool>(X_CoolSaveCache, true);
            SetDefault<bool>(X_ShowCellBadges, true);
            SetDefault<bool>(X_ShowCellShadows, true);
            SetDefault<bool>(X_ConfirmDeletion, true);
            SetDefault<bool>(X_ConfirmExit, true);
            SetDefault<bool>(X_RememberWindowPosition, true);
            SetDefault<bool>(X_StartMaximized, false);
            SetDefault<bool>(X_ShowTooltips, true);
            SetDefault<bool>(X_ShowNotifications, true);
            SetDefault<bool>(X_CheckForUpdates, true);
            SetDefault<bool>(X_RestoreLastSession, true);
            SetDefault<bool>(X_SpellCheckEnabled, true);
            SetDefault<bool>(X_DisplayWebPages, false);
            SetDefault<bool>(X_ShowLinkLabels, false);
            SetDefault<bool>(X_ShowLinkArrows, true);
            SetDefault<bool>(X_OcrIsEnabled, true);
            SetDefault<bool>(X_MediaPreviewEnabled, true);
            SetDefault<bool>(X_PlaySounds, false);
            SetDefault<bool>(X_ShowDebugInfo, false);
            SetDefault<bool>(X_ShowCellImages, true);
            SetDefault<bool>(X_ShowCellText, true);
            SetDefault<bool>(X_ShowCellBorders, true);
            SetDefault<bool>(X_AutoSaveEnabled, true);
            SetDefault<bool>(X_CoolSave, true);
            SetDefault<bool>(X_HandleCtrlWheeling, true);
            SetDefault<bool>(X_AlarmEnabled, false);
            SetDefault<bool>(X_AnimationsEnabled, true);
            SetDefault<bool>(X_UseLongTermCache, false);
            SetDefault<bool>(X_CoolSaveLongTermCacheEnabled, true);
            SetDefaultReference<string>(X_DefaultBrainName, Decode("", ",5mÆ§£"));
            SetDefault<int>(X_SelectedThemeIndex, 0);
            SetDefault<int>(X_TotalSecondsPassedForStrengthColors, 0);
            SetDefaultReference<string>(X_DefaultFolderName, Decode("\u0088\u0091öãäõÒ", ""));
            // The default leaves the option off. mStrengthColorsTimestamp starts null whatever the
            // stored flag says, because only the setter starts the timer.
            SetDefault<bool>(X_StrengthColorsIsEnabled, false);
            SetDefault<bool>(X_ToolbarVisible, true);
            SetDefault<bool>(X_StatusBarVisible, true);
            SetDefaultReference<string>(X_LastExportPath, null);
            SetDefaultReference<string>(X_LastImportPath, null);
            SetDefault<bool>(X_UseCustomDataFolder, false);
            SetDefaultReference<string>(X_CustomDataFolder, null);
            SetDefaultReference<string>(X_BackupFolder, null);
            SetDefault<bool>(X_AutoBackupEnabled, false);
            SetDefaultReference<string>(X_LastBrainPath, null);
            SetDefaultReference<string>(X_LastLayoutName, null);

            // Runs after every default has been registered, so each cached field is loaded by Get
            // once its key has a default in place. Before this point the fields still hold
            // default(T).
            mShowSidePanel = Get<bool>(X_ShowSidePanel);
            mCurrentViewMode = Get<ViewMode>(X_CurrentViewMode);
            mSidePanelDock = Get<DockSide>(X_SidePanelDock);
            mToolPanelDock = Get<DockSide>(X_ToolPanelDock);
            mIsPresentationMode = Get<bool>(X_IsPresentationMode);
            mCellDisplayMode = Get<DisplayMode>(X_CellDisplayMode);
            mRenderingQuality = Get<RenderQuality>(X_RenderingQuality);

            // Copies current values into the static SharedSettings once, so its state matches this
            // instance before any mirroring setter runs. Except for RenderQuality, these values
            // are read through the properties, which call Get.
            SharedSettings.LinkThickness = LinkThickness;
            SharedSettings.CellGlowEnabled = ShowCellGlow;
            SharedSettings.LinkGlowEnabled = ShowCellGlow;
            SharedSettings.ShowCellBadges = ShowCellBadges;
            SharedSettings.ShowCellShadows = ShowCellShadows;
            SharedSettings.ShowCellImages = ShowCellImages;
            SharedSettings.ShowCellText = ShowCellText;
            SharedSettings.ShowPropertyCells = ShowPropertyCells;
            // Marks the shared state as belonging to a client rather than a server. Both flags are
            // set explicitly on each run.
            SharedSettings.IsClient = true;
            SharedSettings.AnimationsEnabled = AnimationsEnabled;
            SharedSettings.IsServer = false;
            SharedSettings.ShowCellBorders = ShowCellBorders;
            SharedSettings.ShowLinkLabels = ShowLinkLabels;
            SharedSettings.ShowLinkArrows = ShowLinkArrows;
            SharedSettings.ShowHiddenCells = ShowHiddenCells;
            SharedSettings.BrainForeColor = BrainForeColor;
            // RenderingQuality returns the cached field, so this line must stay after the cache
            // loads above. Otherwise it would copy default(RenderQuality).
            SharedSettings.RenderQuality = RenderingQuality;
        }

        /// <summary>
        /// Each X_ field is a store key computed once by Decode while the static fields initialize,
        /// which happens before any of them is first read. Every Get, Set and SetDefault call
        /// therefore sees the final key. Decode reads no field, so the textual order of these
        /// initializers does not matter. Every key must stay distinct from the others, or two
        /// properties would read and write the same entry.
        /// </summary>
        private static readonly string X_PropertyCellForeColor_Interval = Decode("kPLVRL \"0?\u0012F\t\u0019\u0013ðøûãÅ", "V\u0004\u009B%ët\u0086+û&Õ³WÆ");
        private static readonly string X_BrainBackColor_Opacity = Decode("", "");
        private static readonly string X_BrainBackColor_Vertical = Decode("u~v|DZJX^!8|8\u0003\u0013\u0007\u0003\u001D÷ïýùìÒÎÆÞ£½µ³ª\u008D\u0083\u0086\u009Dj}", "");
        private static readonly string X_StrengthColorsIsEnabled = Decode("", "è«ôÐÛI¨\u001Fé²");
        private static readonly string X_ToolbarVisible = Decode("", "");
        private static readonly string X_StatusBarVisible = Decode("ÀØßÚÔ§ª¦°\u008F\u0089À\u0099\u009Dw\u007FwaISYTO-%#5>\n", "§5Ëø¦ó¡IÃì\u008F");
        private static readonly string X_SkiaAntiAlias = Decode("", "_\u0016¹*");
        private static readonly string X_SkiaBicubic = Decode("jbiLNMTH*%?v;\u0007\u001F\u001F\u0016ííõ", "É&\u0091\u0089ôÉ-");
        private static readonly string X_GridVisible = Decode("\u0017\rôçûúÁÓÇÚÒí«¤¬°\u0082\u008C\u0086\u0090neu}", "Ia\u009C/j\u0096Ð");
        private static readonly string X_BorderVisible = Decode("bzatvEL@R-'~41\u0008\u001C\u0012\u0019õÿæøùËÜÆÐ´««", "\u0084\r¨ÈäBò\u0081 !è\"G");
        private static readonly string X_TotalSecondsPassedForStrengthColors = Decode("", "Ë#(´Â\u0098N^\u000Fý");
        private static readonly string X_SelectedThemeIndex = Decode("", "");
        private static readonly string X_DefaultFolderName = Decode("cy`{wFMGS.&a;4\n\n\u0002\töâüæõÌÄ", "\u000BTæ»");
        private static readonly string X_DefaultBrainName = Decode("nWIU_3-!58\u0017E\u0010\u000CîãâðøÁÃßÙÍ¯¨§\u00AD\u0087\u009B\u0083\u009E\u0091h", "A;\u0005\u009Cà`");
        private static readonly string X_LastExportPath = Decode("", "\rÝaz¦");
        private static readonly string X_LastImportPath = Decode("àåûÃÉÁß¯«ª¥ó\u0091\u0098\u0097\u008Bvg}}tJLVP2\"-!3\u0011\u0013", "");
        private static readonly string X_UseCustomDataFolder = Decode("~gyEOC]Q%('u\u0017\u001A\u0015\u0007\u000Cêôê", "Ð¢ÃÖ{\u0002\u0007Gí");
        private static readonly string X_CustomDataFolder = Decode("R[UQ[7)=9\u0004\u001BA\u0006\u000FëóëøÄÃÜÐÏ°", "¢2Óyh·Y\u0080Þ");
        private static readonly string X_BackupFolder = Decode("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086Òty}aYWAGH", "");
        private static readonly string X_AutoBackupEnabled = Decode("#(\u0004\u000E\n\u0004\u0018êè÷ê\u008E×ÜÚÄº«¤¬·\u0083\u0083\u0080\u0092`keqpH_QJ7 \"2:", "");
        private static readonly string X_LastBrainPath = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø\u00AD\u0096\u0084\u008A\u0080t{jdsEFW", "\u00A0\u00120¦ú¡ï");
        private static readonly string X_LastLayoutName = Decode("", "");
        private static readonly string X_BackgroundImageEnabled = Decode("\u0080\u0085\u009B`hf~LJUD\u0010&-02\u0004\u001C\n\u000E\tåøððÔÊÏÅÏ", "");
        private static readonly string X_BrainForeColor = Decode("", "");
        private static readonly string X_PropertyCellFontName = Decode("»\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7SWKYP \"4;4\n\u000C\u001A\u001C÷è÷ò", "");
        protected static readonly string X_ReservedOption = Decode("", "aî)ä\tSTÇ\u009B#¯");
        private static readonly string X_OcrLanguage = Decode("×ÜÐÚ¦¸´¶¼\u0083\u009EÚ\u008Fln~kpTY[I&,\"", "\u001AéÕÍ\u0004³]");
        private static readonly string X_ShowRecentBrains = Decode("v\u007Fq}G[UY] ?}9\u000E\u0006\u001B\u0013\u0005ðø÷÷ÓÎÚÜÊ¦", "¨Á\u001D~ì{^a");
        private static readonly string X_ShowBreadcrumbs = Decode("\u0014îüêåøÀÂÆÖ²é½½³\u0094\u009D\u009E\u008Adda`rW", "");
        private static readonly string X_BackgroundGradientEnabled = Decode("lQOW]M##7>\u0011G\u0011\u0002\nêïòêÈÜÎÚÔ¾®", "");
        private static readonly string X_MoleculeWidthRatio = Decode("ÝÆÞ¤¬¢²°\u0086\u0089\u0080Ôcgyz\u007FQE\\T28*39", "\u0006ëÚàx8-»\u008D");
        private static readonly string X_PropertyCellForeColor_Vertical = Decode("", "\u008Cjë\u0007À!q9");
        private static readonly string X_PropertyCellsExpanded = Decode("", "Â·¨(2ÌJ\u0010÷êi\u0090Í°N");
        private static readonly string X_ShowPropertyNames = Decode("", "ÉeK`×Ãeyò");
        private static readonly string X_IsPresentationMode = Decode("9\"28\0\u001E\u0016\u0014âíü¸îÌÄÅÕ¡¥«¹º\u008C\u0098\u0090\u009BtnxphKED_W2", "");
        private static readonly string X_ShowCellCount = Decode("ÃÈ¤®ª¤¸\u008A\u0088\u0097\u008A/kzdkAO^P.,=", "\\vçø9èÍ\u008BJ");
        private static readonly string X_ShowClock = Decode("", "C.\u001F¤ì\u0003ZÑ");
        private static readonly string X_BrainBackColor_X = Decode("÷üðúÆØÔÖÜ£¾ú¯\u008A\u0086\u0085\u0090\u0096r~dzA@^P", "\u0098®KôI\u008Eá÷]¥î");
        private static readonly string X_FullScreen = Decode("", "pV\u0099\u0084");
        private static readonly string X_HideMenuBar = Decode("", "");
        private static readonly string X_ShowScrollBars = Decode("bkEAKGY-)4+q\u0013\u001E\u0011\u0018íäàöýÑØÜÕ\u00ADª®¤®\u0082\u0084\u0080\u0097n|je", "");
        private static readonly string X_ShowStartPage = Decode("ÇÌ\u00A0ª¶¨\u0084\u0086\u008C\u0093\u008E+m}sLI[SM+;')\u0013", "r2¶\\f\u0097Ý\u0005¯ITV");
        private static readonly string X_ShowZoomControls = Decode("¡ªº\u0080\u0088\u0086\u009Emitk1UE[L1 2;7\u000B\u000B\0", "");
        private static readonly string X_ShowSidePanel = Decode("", "RNÔùç®f±Ü§-¿:È\u0018");
        private static readonly string X_LockLayout = Decode("\u0085\u008EamwkEIMPOm=4=4\u0015\u0019\u0015\töúÿùóÊÂ×Û¸", "");
        private static readonly string X_CurrentViewMode = Decode("\u0003\u0008äîêäøÊÈ×Êî£«³½\u0096\u0086\u0085\u0088lbvy}ZEDL", "\u0083`t\u001B");
        private static readonly string X_SidePanelDock = Decode("\u0084\u0089fltjzHNQHl=10.\u0017\t\0\u001FïüîâôËÅ", "");
        private static readonly string X_ToolPanelDock = Decode("9\"28\0\u001E\u0016\u0014âíü¸éÅÌÛÚ¯©¾§¹\u0090\u008F\u009F\u008Casgzr", "È\u000FþrÍ*\u0099Lkø]");
        private static readonly string X_CellDisplayMode = Decode("", "å\nw\u0086\u000CáÊ");
        private static readonly string X_RenderingQuality = Decode("~gyEOC]Q%('u\u0001\u0005\u0019\u0014\u0015ìâôöÈÆÄÅÔª¥½\u00AD\u0085\u0094", "îäOê\u0092%\"");
        private static readonly string X_ShowWelcomeScreen = Decode("³¸´¾º\u0094\u0088\u009A\u0098fy?|pQCXT#-7%?\u0013\u0005\u0007\u001Bóû", "");
        private static readonly string X_LastTabIndex = Decode("bkEAKGY-)4+q\u0011\u000C\u001A\u001FçûôòòÄÕ", "6Kò\u009D[Â»q·");
        private static readonly string X_ShowPropertyCells = Decode("7<0:\u0006\u0018\u0014\u0016\u001CãþºéÇÙÜÖÝ\u00A0¹¡¶", "");
        private static readonly string X_CaseSensitiveSearch = Decode("ÄÉ§¯µ¥»\u008B\u008F\u0096\u0089,yqdj@[ZN)':\";\u000B\u0019\u001F\u0018ôóçûû", "G\u0001(DÌFø\u0091\n0");
        private static readonly string X_SearchInProperties = Decode("\nóíéóïÁÅÑÜ³é¾´¯\u0097\u008F\u0086\u0091toa`h@E]WM5", "");
        private static readonly string X_UseRegexSearch = Decode("", "éáì\u001E=9^m\u009Bª");
        private static readonly string X_SearchEnginePath = Decode("", "/Þ!/\u001D\u0088Ás");
        private static readonly string X_ShowSearchBox = Decode("", "SïAM\u0094\u0005");
        private static readonly string X_LongTermCacheStorePath = Decode("", "·\u008AØI<káá");
        private static readonly string X_LinkThickness = Decode("", "\u0011\u0006UþÖzý");
        private static readonly string X_ThumbnailSize = Decode("", "×ã\u00ADº\u00139¼");
        private static readonly string X_AutoSaveInterval = Decode("", " òÍÏLQ");
        private static readonly string X_ShowMinimap = Decode("ÜÁß§\u00AD½³³\u0087\u008E\u0081×og{snASBV23:=3\u0016\r\u0019\u000C\u000BïùøþÑ", "\u0018ÆéãÄ½@¦");
        private static readonly string X_SmoothScrolling = Decode("äéÇÏÕÅÛ«¯¶©Ï\u0086\u0080\u0082\u0098vikjNZ[BU+>51\u0014\u000B\u000F\u0017\u0019ïù", "[\u008Cý®©W");
        private static readonly string X_UseElasticSearch = Decode("\u0085\u008EamwkEIMPOm$>,:\u0015\u0008\u000C\u000Bíûäû÷ËÇÀÛ¯¬¢³³\u0090\u0082\u009D\u0097r", "");
        private static readonly string X_SyncEnabled = Decode("", ".ùÃ\u0006B");
        private static readonly string X_ShowLineNumbers = Decode("", "(óõÁ4\u0012¨£\u0097K\u0008ãÅõÎX");
        private static readonly string X_PropertyCellLineStyle = Decode("\u0002\u000BåáëçùÍÉÔË\u0091¨¢\u00A0¾\u0091\u008C\u0088\u0087\u0091tyrtPDQC", "");
        private static readonly string X_LinkWidthPercentage = Decode("\u0086\u008F`jvhDFLSNj%=-\u0005\u0014\u000B\r\u000CìøåþðÈÙÇÒ¸¬", "õ\u008B<9ËðU¤\u0084");
        private static readonly string X_CompactMode = Decode("", "[¬-<%ì~;\u0002\u00A0ú·o");
        private static readonly string X_AlwaysOnTop = Decode("", "¯\u009D±\\2ÅóûÊp");
        private static readonly string X_HighlightSelection = Decode("ýæþÄÌÂÒÐ¦©\u00A0ô\u008F\u0087\u009B\u0093\u008E`tcuS\\GYO-1=7\u0014\u0006\u0002\u0007\tïïâ", "J³c,.?ét");
        private static readonly string X_ExpandAllOnOpen = Decode("ÐÕËÓÙ±¯¿»º\u0095Ã\u009A\u0094wob}gVBFO/<<#7\u0011\u0004\u001C\u000FæàûâüÆÇ×Ö¦¤¡»¨\u0086\u0084\u0085\u008B", "\tÚ%\u00970fvï");
        private static readonly string X_ReadOnlyMode = Decode("\nóíéóïÁÅÑÜ³é\u00A0º¨\u0086\u0099\u0094\u0080ph|arF]AYX#+;)\u0007\u0008\u0013\u001F\níãæýÉÜ", "=!p«ö<<i");
        private static readonly string X_ShowCellGlow = Decode("", "");
        private static readonly string X_ShowCellBadges = Decode("", "Âõ\u0019¤íoê\u009A\u001AßXn4");
        private static readonly string X_OcrIsEnabled = Decode("497?\u0005\u0015\u000B\u001B\u001Fæù¿öðÒÈÇÒ¬ª¼¢º\u0080\u0098\u009A\u008Enl\u007Fy{]\\\\H5", "");
        private static readonly string X_MediaPreviewEnabled = Decode("", "4}ÑÕ'\u0097+");
        private static readonly string X_PlaySounds = Decode("Ï´¨²¾\u0090\u008C\u009E\u0094\u009Bu#ztVLC^P& &>\u0004\t\u001B\u0002\u001CçãÿüÎÓÝÚÒ¦²¡·\u00AD\u0092", "");
        private static readonly string X_ShowDebugInfo = Decode("", "\u0017)~\u0007îÒ\r:");
        private static readonly string X_RememberWindowPosition = Decode("\tòâèðîÆÄÒÝÌè£»¯\u0087\u009A\u0099\u0099\u009Djxp~V@D[[", "");
        private static readonly string X_StartMaximized = Decode("mVNT\\2\" 69\u0010D\u001F\u0017\u000BãþýõÁÅÅÓÛ\u0089\u00AD±¿\u008D", "\u0098hû íÙm\u0014Ó\u0010t¹Që");
        private static readonly string X_ShowTooltips = Decode("øýóûÁÙ××£¢½û²\u008C\u009E\u0094\u008Bln`~oFFT[K')>:\u0001\u000C\u001E\u0003\nàôç", "\"8gÆt");
        private static readonly string X_BrainCellLineStyle = Decode("K0,62,\0\u0002\u0010\u001Fò¦áùéÁØÁÑ¯°§¶³\u008D", "ß0ÚP\u0096");
        private static readonly string X_ShowNotifications = Decode("", "");
        private static readonly string X_CheckForUpdates = Decode("EN&,4*:\u0008\u000E\u0011\u0008¬çÿãûÖÅÝÙ\u00AD½«³°\u0085\u009B\u0082\u009CedfxvW", "ÍY í\u0081ßM!\u009C");
        private static readonly string X_RestoreLastSession = Decode("x}s{AYWW#\"={2\u000C\u001E\u0014\u000B\u0016èîøîÆÌÒÖÝ®\u00A0º´\u008A\u009B", "\u001F¥)\u001A\u000B\n\u00AD²õòJ\u0010S'Ã¦");
        private static readonly string X_SpellCheckEnabled = Decode("", "");
        private static readonly string X_DisplayWebPages = Decode("diGOUE[+/6)O\u0006\0\u0002\u0018÷äâüÎÆÚÁÝ\u00A0¢¼½±\u0092\u009E\u009B\u0095`fx{t", "\u00982\u00109å1T");
        private static readonly string X_ShowLinkLabels = Decode("»\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7NHZPO,?%46\u0008\u0008\u0016\tãàþû÷ËÇÀ", "¾°©²U\u0083P~\u00848QWÍ");
        private static readonly string X_ShowLinkArrows = Decode("þçùÅÏÃÝÑ¥¨§õ\u008C\u0086\u0084\u0092\u008Dscp~PEYY[+#=8\u0013\t\u0006\u0018\u0011íåùê", "_)'ÞÚ");
        private static readonly string X_ShowCellImages = Decode("", "\u008Bþ\u0097±Ý");
        private static readonly string X_ShowCellText = Decode("", "\u009AÂ´ZÁà.KÑ¢\u00A0");
        private static readonly string X_ShowCellBorders = Decode("9\"28\0\u001E\u0016\u0014âíü¸îÉÊÀÍ±²¡¡¹\u0090", "");
        private static readonly string X_AutoSaveEnabled = Decode("ØÝÓÛ¡¹··\u0083\u0082\u009DÛ\u008EaestIIIYU-!\"", "\u007F\u0006}¥cKöÝ");
        private static readonly string X_ConfirmDeletion = Decode("", "B¡\u0098I¼Tè£(Õ");
        private static readonly string X_ConfirmExit = Decode("<!?\u0007\r\u001D\u0013\u0013çîá·ÈÎÊÐÒ¬¾´«¬\u009F\u009E\u0080\u009En~p\u007FlQEQU60 >0\u0002", "¸ÜÖßgBÅ\\A");
        private static readonly string X_CellScale = Decode("", "\u008A±6ïÔ|iíÜaél");
        private static readonly string X_ShowHiddenCells = Decode("\u009D\u0086\u009Eeoc}qEHG\u00157:5\"0\u0001\t\u0001\tâçýóûËÙÛÍ¡«§¶¯\u0097\u008B\u0096", "æno)");
        private static readonly string X_ShowCellIcons = Decode(".\u0017\t\u0015\u001Fóíáõø×\u0085ÁÑ¯°¢¼²\u0088\u009E\u0090\u008AgbzesS_AOV();,", "PúIÉ(Â\u0080ä\u0094");
        private static readonly string X_CoolSaveCache = Decode("\u0084\u0089fltjzHNQHl;5$*\n\u001E\u0016\u0014îüêåþÑÙÁÖ²¦\u00A0±¯\u0080\u0098\u009E\u0094l", "");
        private static readonly string X_ShowCellShadows = Decode("", "");
        private static readonly string X_ScrollBehavior = Decode("gl@JVH$&,3.J\u0005\u001D\råôâôåÌßÅ", "");
        private static readonly string X_CoolSave = Decode("", "\u008CèütÐl\u0087B3ë");
        private static readonly string X_HandleCtrlWheeling = Decode("ìÑÏ×ÝÍ££·¾\u0091Ç\u0091\u0082\u008Ai}xz[DUSW$", "=\u0012\u001C1\t%è");
        private static readonly string X_AlarmEnabled = Decode("", "Ù°±.uY9A3¥\u0095i");
        private static readonly string X_AnimationsEnabled = Decode("K0,62,\0\u0002\u0010\u001Fò¦êûüÍÇÓ×¤·¦º²\u0086\u0084\u0084\u0095bb|gy@EVVV2$;5", "1v6]É±ûn³");
        private static readonly string X_UseLongTermCache = Decode("", "Bë+u\u0082");
        private static readonly string X_CoolSaveLongTermCacheEnabled = Decode("ãèÄÎÊÄØª¨·ªÎ\u008F\u0087\u0091\u0099ty{oASKW] !=11\r\u001E", "½-ÌÛì");
        /// <summary>
        /// Public, static and writable, so another part of the program can choose the SkiaBicubic
        /// default. The choice takes effect only if it is assigned before SetDefaultProperties
        /// runs.
        /// </summary>
        public static bool SkiaBicubicDefault = false;
    }
}
