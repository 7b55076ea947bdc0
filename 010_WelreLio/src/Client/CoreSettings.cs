/*
 * Holds the app's stored preferences and run-state flags as typed properties over string keys.
 * Each property reads its key through GetValue<T> and writes through UpdateValue. Initialize gives
 * every key constant an initial value with InitNonNullableValue or InitNullableValue, copies the
 * editor-facing values into the static IxlerioPreferences, and fills five backing fields that some
 * getters return instead of reading the store. After that, setters keep the store, those editor
 * flags and the cached fields matching. ApplicationIsRunning also times the current run in memory
 * and writes the elapsed whole seconds when it is switched off.
 */
using System;
using WelreLio.Core.Model;
using WelreLio.Core;
using Ixlerio;
using WelreLio.Client.Data;
using WelreLio.Client.Exceptions;

namespace WelreLio.Client
{
    /// <summary>
    /// Settings group for the app's preferences and run-state flags. Every key string below is the
    /// name a value is stored under, so a key must stay exactly as written, including its spelling,
    /// or values saved under the old text are no longer read. Setters that also assign a
    /// IxlerioPreferences member keep the stored value and the text editor in step, and Initialize
    /// repeats those assignments once at startup.
    /// </summary>
    public partial class CoreSettings : SettingGroup
    {
        #region Public properties

        // UI

        private const string Preferences_FontSize = "preferences.fontsize";
       
        /// <summary>
        /// Read and written as a double, while the font size key above it is a float; each key in
        /// this class is initialized and read with the same type, so any new read of an existing
        /// key should use the type its Init call uses.
        /// </summary>
        private const string Preferences_NotesSize = "preferences.notessize";

        private const string Preferences_ActivateLastCreatedThought = "preferences.activatelastcreatedthought";

        /// <summary>
        /// Stored flag behind ApplicationIsRunning; Initialize starts it at false, and the setter
        /// writes it only after the run time for the session has been handled.
        /// </summary>
        private const string Application_IsRunning = "application.isrunning";

        /// <summary>
        /// Starts as true in Initialize, as does the last-exit flag below, so on a first start both
        /// flags read true.
        /// </summary>
        private const string Application_SurvivedMinimalTime = "application.survivedminimaltime";

        private const string Application_LastExitWasNormal = "application.lastexitwasnormal";

        private const string Application_DoFileSearches = "application.dofilesearches";

        private const string Application_DarkMode = "application.darkmode";

        private const string Application_AutoDarkMode = "application.autodarkmode";

        private const string Application_CompactWindowTitle = "application.compactwindowtitle";
        
        /// <summary>
        /// Written only inside ApplicationIsRunning's setter, with whole seconds or 0; the
        /// LastRunTimeSeconds property exposes it without a setter.
        /// </summary>
        private const string Application_LastRunTimeSeconds = "application.lastruntimeseconds";

        private const string Application_SchemaVersion = "application.schemaversion";

        private const string Application_MinAppVersion = "application.minappversion";

        private const string Preferences_BundledBinariesVersion = "preferences.bundledbinariesversion";

        /// <summary>
        /// Starts as null, as do the working directory, the default move target and the four proxy
        /// text keys, so readers of these properties must allow for null.
        /// </summary>
        private const string Preferences_UserBrainDataDirectory = "preferences.userbraindatadirectory";

        private const string Preferences_UserWorkingDirectory = "preferences.userworkingdirectory";

        private const string Preferences_UseProxy = "preferences.useproxy";

        private const string Preferences_ProxyAddress = "preferences.proxyaddress";

        /// <summary>
        /// The port is stored and returned as a string; no parsing or range check happens in this
        /// class.
        /// </summary>
        private const string Preferences_ProxyPort = "preferences.proxyport";

        private const string Preferences_ProxyAuthenticationRequired = "preferences.proxyauthenticationrequired";

        private const string Preferences_ProxyUsername = "preferences.proxyusername";

        private const string Preferences_ProxyPassword = "preferences.proxypassword";

        private const string Preferences_CacheTextAsBitmaps = "preferences.cachetextasbitmaps";

        /// <summary>
        /// The key text is spelled differently from the constant's name; the text is what is
        /// stored, so it stays as it is.
        /// </summary>
        private const string Preferences_InterfaceLanguage = "preferences.intefacelanguage";

        private const string Preferences_SpellcheckLanguage = "preferences.spellchecklanguage";

        private const string Preferences_TodoSortOrder = "preferences.todosortorder";

        private const string Preferences_ContextSensitive = "preferences.contextsensitive";

        private const string NotesEditor_ShowWordCount = "noteseditor.showwordcount";

        private const string Preferences_AutoCapitalize= "preferences.autocapitalize";

        /// <summary>
        /// Backs the PlexCycleSeconds property rather than a property named after the key; its
        /// initial value is 0.5f.
        /// </summary>
        private const string Preferences_AnimationSpeed = "preferences.animationspeed";

        private const string Preferences_ShowAttachmentsAsList = "preferences.showattachmentsaslist";

        private const string Preferences_ShowModificationDateTimeInList = "preferences.showmodificationdatetimeinlist";

        private const string Preferences_ShowLabelForActiveThought = "preferences.showlabelforactivethought";

        private const string Preferences_CurvedLinks = "preferences.curvedlinks";

        private const string Preferences_AlwaysShowThoughtOrLinkNameOnEvent = "preferences.alwaysshowthoughtorlinknameonevent";

        private const string Preferences_ThoughtSpacing = "preferences.thoughtspacing";

        /// <summary>
        /// Read by NotesIndicators; it starts false, as does the events indicator key below.
        /// </summary>
        private const string Preferences_NotesIndicator = "preferences.notesindicator";

        private const string Preferences_EventsIndicator = "preferences.eventsindicator";

        private const string Preferences_UseCompactToolbarsForNotes = "preferences.usecompacttoolbarsfornotes";

        private const string Preferences_AnimatePopups = "preferences.animatepopups";

        private const string Preferences_ShowSiblings = "preferences.showsiblings";

        private const string Preferences_ShowTextShadows = "preferences.showtextshadows";

        private const string Preferences_WeekStartsOnMonday = "preferences.weekstartsonmonday";

        /// <summary>
        /// TagPresentation and TagIconPresentation both store a TagPresentPreferences value as an
        /// int under separate keys, with different initial members: Tokenized here and
        /// TokenizedByColor for the icon key.
        /// </summary>
        private const string Preferences_TagPresentation = "preferences.tagpresentation";

        private const string Preferences_TagIconPresentation = "preferences.tagiconpresentation";

        /// <summary>
        /// Stored as an int; its property returns a field loaded in Initialize rather than reading
        /// this key on each get.
        /// </summary>
        private const string Preferences_NotesMentionedThoughtNames = "preferences.notesmentionedthoughtnames";

        private const string Preferences_DownloadGravitars = "preferences.downloadgravitars";

        /// <summary>
        /// Read as an int by WanderDelay with initial value 0; no unit or range is applied in this
        /// class.
        /// </summary>
        private const string Preferences_WanderDelay = "preferences.wanderdelay";

        private const string Preferences_ReplaceURL = "preferences.replaceurl";

        private const string Preferences_PasteWithoutFormatting = "preferences.pastewithoutformatting";

        private const string Preferences_PasteWithoutColors = "preferences.pastewithoutcolors";

        private const string Preferences_UseCustomDateFormat = "preferences.usecustomdateformat";

        /// <summary>
        /// Kept as text with the initial value "yyyy/MM/dd HH:mm"; nothing here checks it, and
        /// whether it is used is held under the separate UseCustomDateFormat key, which starts
        /// false.
        /// </summary>
        private const string Preferences_CustomDateFormat = "preferences.customdateformat";

        private const string Preferences_ShowPdfThumbnails = "preferences.showpdfthumbnails";

        private const string Preferences_DefaultMoveFileFolderTarget = "preferences.defaultmovefilefoldertarget";

        /// <summary>
        /// A float with initial value 1.6f; NotesEmojiSize also copies it into
        /// IxlerioPreferences.EmojiHeightModifier.
        /// </summary>
        private const string Preferences_NotesEmojiSize = "preferences.notesemojisize";

        private const string Preferences_NotesAttachmentFontSize = "preferences.notesattachmentfontsize";

        private const string Preferences_AnimateCursor = "preferences.animatecursor";

        private const string Preferences_BlinkCursor = "preferences.blinkcursor";

        private const string Preferences_NotesIncludeTitleOnExport = "preferences.notesincludetitleonexport";

        private const string Preferences_NotesIncludeAttachmentsOnExport = "preferences.notesincludeattachmentsonexport";

        private const string Preferences_NotesIncludeLinksAndMentionsOnExport = "preferences.notesincludelinksandmentionsonexport";

        /// <summary>
        /// Separate from the export title key above: NotesIncludeTitle and
        /// NotesIncludeTitleOnExport read different keys, and both start true.
        /// </summary>
        private const string Preferences_NotesIncludeTitle = "preferences.notesincludetitle";

        private const string Preferences_NotesLinkSelectAdjacentText = "preferences.noteslinkselectadjacenttext";

        private const string Preferences_NotesShowIcon = "preferences.notesshowicon";

        private const string Preferences_NotesIncludeAttachments = "preferences.notesincludeattachments";

        private const string Preferences_NotesIncludeMappedLinks = "preferences.notesincludemappedlinks";

        private const string Preferences_NotesIncludeBacklinks = "preferences.notesincludebacklinks";

        private const string Preferences_NotesIncludeUnlinkedMentions = "preferences.notesincludeunlinkedmentions";

        private const string Preferences_NotesOpenAttachmentsOnClick = "preferences.notesopenattachmentsonclick";

        private const string Preferences_NotesUseLinkIcons = "preferences.notesuselinkicons";

        private const string Preferences_NotesOutlineBrainLinks = "preferences.notesoutlinebrainlinks";

        private const string Preferences_NotesUnderlineNonBrainLinks = "preferences.notesunderlinenonbrainlinks";

        private const string Preferences_PreventWidowAndOrphan = "preferences.preventwidowandorphan";

        private const string Preferences_PreventOrphanHeader = "preferences.preventorphanheader";

        /// <summary>
        /// The key text has no notes part although the constant and the NotesSmartQuotes property
        /// do; the text is what is stored, and the setter also drives
        /// IxlerioPreferences.AutoSmartQuotes.
        /// </summary>
        private const string Preferences_NotesSmartQuotes = "preferences.smartquotes";
        
        /// <summary>
        /// Read and written by AutoRenamingLinks, whose name differs from this constant's; initial
        /// value true.
        /// </summary>
        private const string Preferences_NotesRenamingLinks = "preferences.renaminglinks";

        private const string Preferences_HideNotesSystemTags = "preferences.hidenotessystemtags";

        private const string Preferences_NotesLineSpacing = "preferences.noteslinespacing";

        private const string Preferences_RestoreNotesCursorAndScroll = "preferences.restorenotescursorandscroll";

        private const string Preferences_HighlightLinesOnHover = "preferences.highlightlinesonhover";

        /// <summary>
        /// Stored as a plain int with initial value 0; no enum cast or range check is applied in
        /// this class.
        /// </summary>
        private const string Preferences_NotesLayout = "preferences.noteslayout";

        private const string Preferences_OpenPropertiesOnActiveThoughtClick = "preferences.openpropertiesonactivethoughtclick";

        private const string Preferences_AutoPlayMedia = "preferences.autoplaymedia";

        private const string Preferences_DoubleClickMaximizesPlex = "preferences.doubleclickmaximizesplex";

        /// <summary>
        /// Its setter copies the flag to IxlerioPreferences.EmailAndPhoneNumberRecognition, and
        /// Initialize copies the stored value there at startup.
        /// </summary>
        private const string Preferences_EmailAndPhoneNumberRecognition = "preferences.emailandphonenumberrecognition";

        /// <summary>
        /// In-memory start time of the current run, set when ApplicationIsRunning becomes true and
        /// cleared when it becomes false. It is never stored, so a new CoreSettings instance starts
        /// with null and the setter's last branch applies until true is set.
        /// </summary>
        private DateTime? startRunningTime;

        // User settings

        public static bool IsDefaultDarkMode;

        /// <summary>
        /// The getter reads only the stored flag; the setter first handles the run-time bookkeeping
        /// and then stores the flag itself.
        /// </summary>
        public bool ApplicationIsRunning
        {
            get
            { 
                // Returns the stored value, which stays true if a run set it and never set it back
                // to false; the in-memory start time plays no part in this read.
                return GetValue<bool>(Application_IsRunning); 
            }

            set
            {
                // Setting true, even when the flag is already true, restarts the timer; an earlier
                // start time is replaced without recording anything.
                if (value)
                {
                    startRunningTime = DateTime.UtcNow;
                }
                else if (startRunningTime != null)
                {
                    // UtcNow is used at both ends, so a local clock shift such as a daylight
                    // saving change does not alter the measured span.
                    TimeSpan diff = DateTime.UtcNow - startRunningTime.Value;
                    // The cast drops the fraction: a run of 90.7 seconds is stored as 90, and one
                    // under a second as 0.
                    UpdateValue(Application_LastRunTimeSeconds, (int)diff.TotalSeconds);
                    // Clearing the start time means a second false in a row takes the else branch
                    // below and overwrites the recorded time with 0.
                    startRunningTime = null;
                }
                else
                {
                    // Reached when false is set with no start time held by this instance, such as
                    // before any true was set, so the run-time key is set to 0 rather than kept
                    // from earlier.
                    UpdateValue(Application_LastRunTimeSeconds, 0);
                }

                // Written last in all three branches, after the run-time key.
                UpdateValue(Application_IsRunning, value);
            }
        }

        public bool LastExitWasNormal
        {
            get { return GetValue<bool>(Application_LastExitWasNormal); }
            set { UpdateValue(Application_LastExitWasNormal, value); }
        }
       
        public bool ApplicationSurvivedMinimalTime
        {
            get { return GetValue<bool>(Application_SurvivedMinimalTime); }
            set { UpdateValue(Application_SurvivedMinimalTime, value); }
        }

        public bool DoFileSearches
        {
            get { return GetValue<bool>(Application_DoFileSearches); }
            set { UpdateValue(Application_DoFileSearches, value); }
        }

        /// <summary>
        /// The initial value comes from the static IsDefaultDarkMode as it stands when Initialize
        /// runs; this class reads that field nowhere else.
        /// </summary>
        public bool DarkMode
        {
            get { return GetValue<bool>(Application_DarkMode); }
            set { 
                UpdateValue(Application_DarkMode, value);
            }
        }

        /// <summary>
        /// Stored separately from DarkMode and starting true; nothing in this class makes either
        /// flag change the other.
        /// </summary>
        public bool AutoDarkMode
        {
            get { return GetValue<bool>(Application_AutoDarkMode); }
            set
            {
                UpdateValue(Application_AutoDarkMode, value);
            }
        }

        public bool CompactWindowTitle
        {
            get { return GetValue<bool>(Application_CompactWindowTitle); }
            set
            {
                UpdateValue(Application_CompactWindowTitle, value);
            }
        }

        /// <summary>
        /// Has no setter: the value comes only from ApplicationIsRunning's setter, so it holds the
        /// length of the last run switched off through that setter, or 0.
        /// </summary>
        public int LastRunTimeSeconds
        {
            get { return GetValue<int>(Application_LastRunTimeSeconds); }
        }

        public string BundledBinariesVersion
        {
            get { return GetValue<string>(Preferences_BundledBinariesVersion); }
            set { UpdateValue(Preferences_BundledBinariesVersion, value); }
        }

        public string MinAppVersion
        {
            get { return GetValue<string>(Application_MinAppVersion); }
            set { UpdateValue(Application_MinAppVersion, value); }
        }

        // UI
        public bool DoubleClickMaximizesPlex
        {
            // Plain stored flag, initial value false.
            get { return GetValue<bool>(Preferences_DoubleClickMaximizesPlex); }
            set { UpdateValue(Preferences_DoubleClickMaximizesPlex, value); }
        }

        public bool AutoPlayMedia
        {
            get { return GetValue<bool>(Preferences_AutoPlayMedia); }
            set { UpdateValue(Preferences_AutoPlayMedia, value); }
        }

        public bool OpenPropertiesOnActiveThoughtClick
        {
            get { return GetValue<bool>(Preferences_OpenPropertiesOnActiveThoughtClick); }
            set { UpdateValue(Preferences_OpenPropertiesOnActiveThoughtClick, value); }
        }

        /// <summary>
        /// A float with initial value 1.2f; neither its setter nor Initialize copies it into
        /// IxlerioPreferences.
        /// </summary>
        public float NotesLineSpacing
        {
            get { return GetValue<float>(Preferences_NotesLineSpacing); }
            set { UpdateValue(Preferences_NotesLineSpacing, value); }
        }

        public int NotesLayout
        {
            get { return GetValue<int>(Preferences_NotesLayout); }
            set { UpdateValue(Preferences_NotesLayout, value); }
        }

        public bool RestoreNotesCursorAndScroll
        {
            get { return GetValue<bool>(Preferences_RestoreNotesCursorAndScroll); }
            set { UpdateValue(Preferences_RestoreNotesCursorAndScroll, value); }
        }

        /// <summary>
        /// The getter reads only the store, never the editor flag, so a change made directly on
        /// IxlerioPreferences.HighlightLinesOnHover is not seen here.
        /// </summary>
        public bool HighlightLinesOnHover
        {
            get { return GetValue<bool>(Preferences_HighlightLinesOnHover); }
            set
            {
                UpdateValue(Preferences_HighlightLinesOnHover, value);
                IxlerioPreferences.HighlightLinesOnHover = value;
            }
        }

        /// <summary>
        /// The stored key for this property is the short smart quotes key; the editor flag it
        /// drives is named AutoSmartQuotes.
        /// </summary>
        public bool NotesSmartQuotes
        {
            get { return GetValue<bool>(Preferences_NotesSmartQuotes); }
            set
            {
                UpdateValue(Preferences_NotesSmartQuotes, value);
                IxlerioPreferences.AutoSmartQuotes = value;
            }
        }

        public bool EmailAndPhoneNumberRecognition
        {
            get { return GetValue<bool>(Preferences_EmailAndPhoneNumberRecognition); }
            set
            {
                UpdateValue(Preferences_EmailAndPhoneNumberRecognition, value);
                IxlerioPreferences.EmailAndPhoneNumberRecognition = value;
            }
        }

        public bool AutoRenamingLinks
        {
            get { return GetValue<bool>(Preferences_NotesRenamingLinks); }
            set { UpdateValue(Preferences_NotesRenamingLinks, value); }
        }

        /// <summary>
        /// Stored as an int and cast on each read; an int with no matching member casts without
        /// error, and the initial value is DisplayEmotions.
        /// </summary>
        public NotesShowIcon NotesShowIcon
        {
            get { return (NotesShowIcon)GetValue<int>(Preferences_NotesShowIcon); }
            set { UpdateValue(Preferences_NotesShowIcon, (int)value); }
        }

        /// <summary>
        /// Only stores the value; no editor flag is set alongside it.
        /// </summary>
        public bool HideNotesSystemTags
        {
            get { return GetValue<bool>(Preferences_HideNotesSystemTags); }
            set
            {
                UpdateValue(Preferences_HideNotesSystemTags, value);
            }
        }

        public bool NotesIncludeTitle
        {
            get { return GetValue<bool>(Preferences_NotesIncludeTitle); }
            set { UpdateValue(Preferences_NotesIncludeTitle, value); }
        }

        public bool NotesLinkSelectAdjacentText
        {
            get { return GetValue<bool>(Preferences_NotesLinkSelectAdjacentText); }
            set { UpdateValue(Preferences_NotesLinkSelectAdjacentText, value); }
        }

        public bool NotesIncludeAttachments
        {
            get { return GetValue<bool>(Preferences_NotesIncludeAttachments); }
            set { UpdateValue(Preferences_NotesIncludeAttachments, value); }
        }

        public bool NotesIncludeMappedLinks
        {
            get { return GetValue<bool>(Preferences_NotesIncludeMappedLinks); }
            set { UpdateValue(Preferences_NotesIncludeMappedLinks, value); }
        }

        public bool NotesIncludeBacklinks
        {
            get { return GetValue<bool>(Preferences_NotesIncludeBacklinks); }
            set { UpdateValue(Preferences_NotesIncludeBacklinks, value); }
        }

        public bool NotesIncludeUnlinkedMentions
        {
            get { return GetValue<bool>(Preferences_NotesIncludeUnlinkedMentions); }
            set { UpdateValue(Preferences_NotesIncludeUnlinkedMentions, value); }
        }

        public bool NotesOpenAttachmentsOnClick
        {
            get { return GetValue<bool>(Preferences_NotesOpenAttachmentsOnClick); }
            set { UpdateValue(Preferences_NotesOpenAttachmentsOnClick, value); }
        }

        /// <summary>
        /// One stored bool drives two editor flags in opposite senses: true sets
        /// RequireModifiedKeyToFollowLinkWhenEditing to true and HideLinkIcons to false, and false
        /// does the reverse. Initialize applies the same pair from the stored value.
        /// </summary>
        public bool NotesUseLinkIcons
        {
            get { return GetValue<bool>(Preferences_NotesUseLinkIcons); }
            set { 
                UpdateValue(Preferences_NotesUseLinkIcons, value);
                IxlerioPreferences.RequireModifiedKeyToFollowLinkWhenEditing = value;
                IxlerioPreferences.HideLinkIcons = !value;
            }
        }

        /// <summary>
        /// Writes the store, then IxlerioPreferences.OutlineBrainLinks; initial value false, while
        /// the underline flag below starts true.
        /// </summary>
        public bool NotesOutlineBrainLinks
        {
            get { return GetValue<bool>(Preferences_NotesOutlineBrainLinks); }
            set {
                UpdateValue(Preferences_NotesOutlineBrainLinks, value); 
                IxlerioPreferences.OutlineBrainLinks = value;
            }
        }

        public bool NotesUnderlineNonBrainLinks
        {
            get { return GetValue<bool>(Preferences_NotesUnderlineNonBrainLinks); }
            set {
                UpdateValue(Preferences_NotesUnderlineNonBrainLinks, value);
                IxlerioPreferences.UnderlineNonBrainLinks = value;
            }
        }

        public bool NotesIncludeTitleOnExport
        {
            get { return GetValue<bool>(Preferences_NotesIncludeTitleOnExport); }
            set { UpdateValue(Preferences_NotesIncludeTitleOnExport, value); }
        }

        public bool NotesIncludeAttachmentsOnExport
        {
            get { return GetValue<bool>(Preferences_NotesIncludeAttachmentsOnExport); }
            set { UpdateValue(Preferences_NotesIncludeAttachmentsOnExport, value); }
        }

        public bool NotesIncludeLinksAndMentionsOnExport
        {
            get { return GetValue<bool>(Preferences_NotesIncludeLinksAndMentionsOnExport); }
            set { UpdateValue(Preferences_NotesIncludeLinksAndMentionsOnExport, value); }
        }

        /// <summary>
        /// Drives EnableWidowAndOrphanProtection; the orphan header setting below is a separate key
        /// and editor flag, and both start true.
        /// </summary>
        public bool PreventWidowAndOrphan
        {
            get { return GetValue<bool>(Preferences_PreventWidowAndOrphan); }
            set {
                UpdateValue(Preferences_PreventWidowAndOrphan, value);
                IxlerioPreferences.EnableWidowAndOrphanProtection = value;
            }
        }

        public bool PreventOrphanHeader
        {
            get { return GetValue<bool>(Preferences_PreventOrphanHeader); }
            set {
                UpdateValue(Preferences_PreventOrphanHeader, value);
                IxlerioPreferences.EnableOrphanHeaderProtection = value;
            }
        }

        /// <summary>
        /// The float goes straight into EmojiHeightModifier with no scaling, so the initial 1.6f
        /// reaches the editor as 1.6f.
        /// </summary>
        public float NotesEmojiSize
        {
            get { return GetValue<float>(Preferences_NotesEmojiSize); }
            set {
                UpdateValue(Preferences_NotesEmojiSize, value);
                IxlerioPreferences.EmojiHeightModifier = value;
            }
        }

        public int NotesAttachmentFontSize
        {
            get { return GetValue<int>(Preferences_NotesAttachmentFontSize); }
            set { UpdateValue(Preferences_NotesAttachmentFontSize, value); }
        }

        /// <summary>
        /// One stored flag sets both cursor animation flags, so through this class they cannot be
        /// set to different values.
        /// </summary>
        public bool AnimateCursor
        {
            get { return GetValue<bool>(Preferences_AnimateCursor); }
            set { 
                UpdateValue(Preferences_AnimateCursor, value);
                IxlerioPreferences.AnimateCursorMovement = value;
                IxlerioPreferences.AnimateCursorDuringTyping = value;
            }
        }

        public bool BlinkCursor
        {
            get { return GetValue<bool>(Preferences_BlinkCursor); }
            set { 
                UpdateValue(Preferences_BlinkCursor, value);
                IxlerioPreferences.BlinkCursor = value;
            }
        }

        /// <summary>
        /// Uses the only key here with the noteseditor prefix; the others start with application or
        /// preferences.
        /// </summary>
        public bool ShowWordCount
        {
            get { return GetValue<bool>(NotesEditor_ShowWordCount); }
            set { UpdateValue(NotesEditor_ShowWordCount, value); }
        }

        public string DefaultMoveFileFolderTarget
        {
            get { return GetValue<string>(Preferences_DefaultMoveFileFolderTarget); }
            set { UpdateValue(Preferences_DefaultMoveFileFolderTarget, value); }
        }

        public bool ShowPdfThumbnails
        {
            get { return GetValue<bool>(Preferences_ShowPdfThumbnails); }
            set { UpdateValue(Preferences_ShowPdfThumbnails, value); }
        }

        public bool PasteWithoutFormatting
        {
            get { return GetValue<bool>(Preferences_PasteWithoutFormatting); }
            set { UpdateValue(Preferences_PasteWithoutFormatting, value); }
        }

        public bool PasteWithoutColors
        {
            get { return GetValue<bool>(Preferences_PasteWithoutColors); }
            set { UpdateValue(Preferences_PasteWithoutColors, value); }
        }

        public bool UseCustomDateFormat
        {
            get { return GetValue<bool>(Preferences_UseCustomDateFormat); }
            set { UpdateValue(Preferences_UseCustomDateFormat, value); }
        }

        public string CustomDateFormat
        {
            get { return GetValue<string>(Preferences_CustomDateFormat); }
            set { UpdateValue(Preferences_CustomDateFormat, value); }
        }

        public bool ReplaceURL
        {
            get { return GetValue<bool>(Preferences_ReplaceURL); }
            set {
                UpdateValue(Preferences_ReplaceURL, value);
                IxlerioPreferences.ReplaceURLWithTitle = value;
            }
        }

        public bool ShowAttachmentsAsList
        {
            get { return GetValue<bool>(Preferences_ShowAttachmentsAsList); }
            set { UpdateValue(Preferences_ShowAttachmentsAsList, value); }
        }

        public bool ShowModificationDateTimeInList
        {
            get { return GetValue<bool>(Preferences_ShowModificationDateTimeInList); }
            set { UpdateValue(Preferences_ShowModificationDateTimeInList, value); }
        }

        public bool AutoCapitalize
        {
            get { return GetValue<bool>(Preferences_AutoCapitalize); }
            set { UpdateValue(Preferences_AutoCapitalize, value); }
        }

        public bool ActivateLastCreatedThought
        {
            get { return GetValue<bool>(Preferences_ActivateLastCreatedThought); }
            set { UpdateValue(Preferences_ActivateLastCreatedThought, value); }
        }

        public bool CacheTextAsBitmaps
        {
            get { return GetValue<bool>(Preferences_CacheTextAsBitmaps); }
            set { UpdateValue(Preferences_CacheTextAsBitmaps, value); }
        }

        /// <summary>
        /// Reads and writes the animation speed key as a float; its initial value is 0.5f.
        /// </summary>
        public float PlexCycleSeconds
        {
            get { return GetValue<float>(Preferences_AnimationSpeed); }
            set { UpdateValue(Preferences_AnimationSpeed, value); }
        }

        public float ThoughtSpacing
        {
            get { return GetValue<float>(Preferences_ThoughtSpacing); }
            set { UpdateValue(Preferences_ThoughtSpacing, value); }
        }

        public float FontSize
        {
            get { return GetValue<float>(Preferences_FontSize); }
            set { UpdateValue(Preferences_FontSize, value); }
        }

        public double NotesSize
        {
            get { return GetValue<double>(Preferences_NotesSize); }
            set { UpdateValue(Preferences_NotesSize, value); }
        }

        public int SchemaVersion
        {
            get { return GetValue<int>(Application_SchemaVersion); }
            set { UpdateValue(Application_SchemaVersion, value); }
        }

        public bool CurvedLinks
        {
            get { return GetValue<bool>(Preferences_CurvedLinks); }
            set { UpdateValue(Preferences_CurvedLinks, value); }
        }

        public bool AlwaysShowThoughtOrLinkNameOnEvent
        {
            get { return GetValue<bool>(Preferences_AlwaysShowThoughtOrLinkNameOnEvent); }
            set { UpdateValue(Preferences_AlwaysShowThoughtOrLinkNameOnEvent, value); }
        }

        public bool NotesIndicators
        {
            get { return GetValue<bool>(Preferences_NotesIndicator); }
            set { UpdateValue(Preferences_NotesIndicator, value); }
        }

        public bool EventsIndicators
        {
            get { return GetValue<bool>(Preferences_EventsIndicator); }
            set { UpdateValue(Preferences_EventsIndicator, value); }
        }

        public bool UseCompactToolbarsForNotes
        {
            get { return GetValue<bool>(Preferences_UseCompactToolbarsForNotes); }
            set { UpdateValue(Preferences_UseCompactToolbarsForNotes, value); }
        }

        public bool ShowSiblings
        {
            get { return GetValue<bool>(Preferences_ShowSiblings); }
            set { UpdateValue(Preferences_ShowSiblings, value); }
        }

        /// <summary>
        /// Backing field for ShowTextShadows. The getter returns this field, not the stored value,
        /// so it reads false until Initialize loads the key, and a value written to the key other
        /// than through this setter is not seen here.
        /// </summary>
        private bool showTextShadows;
        public bool ShowTextShadows
        {
            get { return showTextShadows; }
            set {
                // Field and store are both written so the getter and the saved value stay equal.
                showTextShadows = value;
                UpdateValue(Preferences_ShowTextShadows, value); }
        }

        public bool WeekStartsOnMonday
        {
            get { return GetValue<bool>(Preferences_WeekStartsOnMonday); }
            set { UpdateValue(Preferences_WeekStartsOnMonday, value); }
        }

        /// <summary>
        /// Cached TagPresentPreferences value; it holds the enum's default until Initialize casts
        /// the stored int into it.
        /// </summary>
        private TagPresentPreferences tagPresentation;
        public TagPresentPreferences TagPresentation
        {
            get { return tagPresentation; }
            set { 
                tagPresentation = value;
                // Stored as the enum's int value; Initialize reads it back with GetValue<int> and
                // the same cast.
                UpdateValue(Preferences_TagPresentation, (int)value); }
        }

        /// <summary>
        /// Cached like tagPresentation: loaded last in Initialize and otherwise changed only by
        /// this setter.
        /// </summary>
        private NotesMentionedThoughtNamesPreferences notesMentionedThoughtNames;
        public NotesMentionedThoughtNamesPreferences NotesMentionedThoughtNames
        {
            get { return notesMentionedThoughtNames; }
            set { 
                notesMentionedThoughtNames = value;
                UpdateValue(Preferences_NotesMentionedThoughtNames, (int)value); }
        }

        /// <summary>
        /// Separate cache from tagPresentation, with its own key and a different initial member.
        /// </summary>
        private TagPresentPreferences tagIconPresentation;
        public TagPresentPreferences TagIconPresentation
        {
            get { return tagIconPresentation; }
            set { 
                tagIconPresentation = value;
                UpdateValue(Preferences_TagIconPresentation, (int)value); }
        }

        public bool DownloadGravitars
        {
            get { return GetValue<bool>(Preferences_DownloadGravitars); }
            set { UpdateValue(Preferences_DownloadGravitars, value); }
        }

        public int WanderDelay
        {
            get { return GetValue<int>(Preferences_WanderDelay); }
            set { UpdateValue(Preferences_WanderDelay, value); }
        }

        public bool ContextSensitive
        {
            get { return GetValue<bool>(Preferences_ContextSensitive); }
            set { UpdateValue(Preferences_ContextSensitive, value); }
        }

        /// <summary>
        /// Cached flag, false until Initialize loads it; the setter updates it together with the
        /// store.
        /// </summary>
        private bool showLabelForActiveThought;
        public bool ShowLabelForActiveThought
        {
            get { return showLabelForActiveThought; }
            set { 
                showLabelForActiveThought = value;
                UpdateValue(Preferences_ShowLabelForActiveThought, value); }
        }

        public string InterfaceLanguage
        {
            get { return GetValue<string>(Preferences_InterfaceLanguage); }
            set { UpdateValue(Preferences_InterfaceLanguage, value); }
        }

        public string SpellcheckLanguage
        {
            get { return GetValue<string>(Preferences_SpellcheckLanguage); }
            set { UpdateValue(Preferences_SpellcheckLanguage, value); }
        }

        public ReportSortOrder TodoSortOrder
        {
            get { return (ReportSortOrder)GetValue<int>(Preferences_TodoSortOrder); }
            set { UpdateValue(Preferences_TodoSortOrder, (int)value); }
        }

        public string UserBrainDataDirectory
        {
            get { return GetValue<string>(Preferences_UserBrainDataDirectory); }
            set { UpdateValue(Preferences_UserBrainDataDirectory, value); }
        }

        public string UserWorkingDirectory
        {
            get { return GetValue<string>(Preferences_UserWorkingDirectory); }
            set { UpdateValue(Preferences_UserWorkingDirectory, value); }
        }

        public bool UseProxy
        {
            get { return GetValue<bool>(Preferences_UseProxy); }
            set { UpdateValue(Preferences_UseProxy, value); }
        }

        public string ProxyAddress
        {
            get { return GetValue<string>(Preferences_ProxyAddress); }
            set { UpdateValue(Preferences_ProxyAddress, value); }
        }

        public string ProxyPort
        {
            get { return GetValue<string>(Preferences_ProxyPort); }
            set { UpdateValue(Preferences_ProxyPort, value); }
        }

        public bool ProxyAuthenticationRequired
        {
            get { return GetValue<bool>(Preferences_ProxyAuthenticationRequired); }
            set { UpdateValue(Preferences_ProxyAuthenticationRequired, value); }
        }

        public string ProxyUsername
        {
            get { return GetValue<string>(Preferences_ProxyUsername); }
            set { UpdateValue(Preferences_ProxyUsername, value); }
        }

        public string ProxyPassword
        {
            get { return GetValue<string>(Preferences_ProxyPassword); }
            set { UpdateValue(Preferences_ProxyPassword, value); }
        }

        #endregion

        /// <summary>
        /// Sets no values itself; all initial values come from Initialize.
        /// </summary>
        public CoreSettings(IClientDataConnectionManager clientDataConnectionManager) : base(clientDataConnectionManager)
        {
        }

        /// <summary>
        /// This sets a default for every key, then pushes the editor-related values to
        /// IxlerioPreferences and loads the cached fields. The order of these three steps matters.
        /// </summary>
        protected override void Initialize()
        {
            // Each key is given an initial value typed the same way its property reads it;
            // enum-backed keys are given as ints because their properties read GetValue<int>.
            InitNonNullableValue<bool>(Preferences_AutoCapitalize, true);
            InitNonNullableValue<bool>(Preferences_ActivateLastCreatedThought, false);
            InitNonNullableValue<int>(Preferences_WanderDelay, 0);
            InitNonNullableValue<float>(Preferences_AnimationSpeed, 0.5f);
            // The int literal 16 becomes 16f through the float type argument, so FontSize reads
            // 16f on a first start.
            InitNonNullableValue<float>(Preferences_FontSize, 16);
            InitNonNullableValue<double>(Preferences_NotesSize, 0.78);
            InitNonNullableValue<bool>(Preferences_ShowAttachmentsAsList, false);
            InitNonNullableValue<bool>(Preferences_ShowModificationDateTimeInList, true);
            InitNonNullableValue<bool>(Preferences_CacheTextAsBitmaps, true);
            InitNonNullableValue<bool>(Application_DoFileSearches, true);
            // Reads the static IsDefaultDarkMode at this moment, so it must be set before
            // Initialize runs to decide this initial value.
            InitNonNullableValue<bool>(Application_DarkMode, IsDefaultDarkMode);
            InitNonNullableValue<bool>(Application_AutoDarkMode, true);
            InitNonNullableValue<bool>(Application_CompactWindowTitle, false);
            InitNonNullableValue<bool>(Preferences_CurvedLinks, true);
            InitNonNullableValue<bool>(Preferences_AlwaysShowThoughtOrLinkNameOnEvent, true);
            InitNonNullableValue<float>(Preferences_ThoughtSpacing, 0f);
            InitNonNullableValue<bool>(Preferences_NotesIndicator, false);
            InitNonNullableValue<bool>(Preferences_EventsIndicator, false);
            InitNonNullableValue<bool>(Preferences_UseCompactToolbarsForNotes, true);
            InitNonNullableValue<bool>(Preferences_AnimatePopups, true);
            InitNonNullableValue<bool>(Preferences_ShowSiblings, true);
            InitNonNullableValue<bool>(Preferences_ShowTextShadows, true);
            InitNonNullableValue<bool>(Preferences_WeekStartsOnMonday, false);
            // Enum members are passed as their int values; saved data keeps those numbers, not the
            // member names.
            InitNonNullableValue<int>(Preferences_NotesMentionedThoughtNames, (int)NotesMentionedThoughtNamesPreferences.ShowHowReferenced);
            InitNonNullableValue<int>(Preferences_TagPresentation, (int) TagPresentPreferences.Tokenized);
            InitNonNullableValue<int>(Preferences_TagIconPresentation, (int)TagPresentPreferences.TokenizedByColor);
            InitNonNullableValue<bool>(Preferences_DownloadGravitars, true);
            InitNonNullableValue<bool>(Preferences_ContextSensitive, true);
            InitNonNullableValue<bool>(Preferences_ShowLabelForActiveThought, false);
            // String keys use InitNullableValue; the interface language starts as the literal text
            // "Auto-detected".
            InitNullableValue<string>(Preferences_InterfaceLanguage, "Auto-detected");
            // Takes the first entry of SpellChecker.SupportedSpellcheckLanguages; that collection
            // must hold at least one entry when Initialize runs, or indexing at 0 throws.
            InitNullableValue<string>(Preferences_SpellcheckLanguage, SpellChecker.SupportedSpellcheckLanguages[0]);
            InitNonNullableValue<int>(Preferences_TodoSortOrder, (int)ReportSortOrder.ByNameAscending);
            InitNonNullableValue<bool>(Preferences_ReplaceURL, true);
            InitNonNullableValue<bool>(Preferences_PasteWithoutFormatting, false);
            InitNonNullableValue<bool>(Preferences_PasteWithoutColors, true);
            InitNonNullableValue<bool>(Preferences_UseCustomDateFormat, false);
            InitNullableValue<string>(Preferences_CustomDateFormat, "yyyy/MM/dd HH:mm");
            InitNonNullableValue<bool>(Preferences_ShowPdfThumbnails, true);
            // Explicit null initial value, like the directory and proxy text keys further down.
            InitNullableValue<string>(Preferences_DefaultMoveFileFolderTarget, null);
            InitNonNullableValue<bool>(NotesEditor_ShowWordCount, true);
            InitNonNullableValue<int>(Preferences_NotesShowIcon, (int)NotesShowIcon.DisplayEmotions);
            InitNonNullableValue<float>(Preferences_NotesLineSpacing, 1.2f);
            InitNonNullableValue<float>(Preferences_NotesEmojiSize, 1.6f);
            // An int, unlike the float FontSize; initial value 80.
            InitNonNullableValue<int>(Preferences_NotesAttachmentFontSize, 80);
            InitNonNullableValue<int>(Preferences_NotesLayout, 0);
            InitNonNullableValue<bool>(Preferences_AnimateCursor, true);
            InitNonNullableValue<bool>(Preferences_RestoreNotesCursorAndScroll, true);
            InitNonNullableValue<bool>(Preferences_BlinkCursor, true);
            InitNonNullableValue<bool>(Preferences_HighlightLinesOnHover, true);
            InitNonNullableValue<bool>(Preferences_HideNotesSystemTags, true);
            InitNonNullableValue<bool>(Preferences_NotesIncludeTitle, true);
            InitNonNullableValue<bool>(Preferences_NotesLinkSelectAdjacentText, true);
            InitNonNullableValue<bool>(Preferences_NotesIncludeAttachments, true);
            InitNonNullableValue<bool>(Preferences_NotesIncludeMappedLinks, true);
            InitNonNullableValue<bool>(Preferences_NotesIncludeBacklinks, true);
            InitNonNullableValue<bool>(Preferences_NotesIncludeUnlinkedMentions, true);
            InitNonNullableValue<bool>(Preferences_NotesOpenAttachmentsOnClick, false);
            // Starts false, so after the copy below HideLinkIcons starts true and
            // RequireModifiedKeyToFollowLinkWhenEditing false, unless the store already holds
            // true.
            InitNonNullableValue<bool>(Preferences_NotesUseLinkIcons, false);
            InitNonNullableValue<bool>(Preferences_NotesOutlineBrainLinks, false);
            InitNonNullableValue<bool>(Preferences_NotesUnderlineNonBrainLinks, true);
            InitNonNullableValue<bool>(Preferences_NotesIncludeTitleOnExport, true);
            InitNonNullableValue<bool>(Preferences_NotesIncludeAttachmentsOnExport, false);
            InitNonNullableValue<bool>(Preferences_NotesIncludeLinksAndMentionsOnExport, false);
            InitNonNullableValue<bool>(Preferences_PreventWidowAndOrphan, true);
            InitNonNullableValue<bool>(Preferences_PreventOrphanHeader, true);
            InitNonNullableValue<bool>(Preferences_NotesSmartQuotes, true);
            InitNonNullableValue<bool>(Preferences_NotesRenamingLinks, true);
            InitNonNullableValue<bool>(Preferences_OpenPropertiesOnActiveThoughtClick, true);
            InitNonNullableValue<bool>(Preferences_AutoPlayMedia, true);
            InitNonNullableValue<bool>(Preferences_DoubleClickMaximizesPlex, false);
            InitNonNullableValue<bool>(Preferences_EmailAndPhoneNumberRecognition, true);

            // Userdata 
            InitNullableValue<string>(Preferences_BundledBinariesVersion, "0.0.0.0");

            // Brain data 
            InitNonNullableValue<int>(Application_SchemaVersion, 0);

            // Application
            InitNonNullableValue<int>(Application_LastRunTimeSeconds, 0);
            InitNullableValue<string>(Application_MinAppVersion, "0.0.0.0");
            // Starts false, so ApplicationIsRunning reads false until its setter stores true.
            InitNonNullableValue<bool>(Application_IsRunning, false);
            InitNonNullableValue<bool>(Application_SurvivedMinimalTime, true);
            InitNonNullableValue<bool>(Application_LastExitWasNormal, true);
            InitNullableValue<string>(Preferences_UserBrainDataDirectory, null);
            InitNullableValue<string>(Preferences_UserWorkingDirectory, null);
            // Proxy use starts off, with address, port and credentials null and authentication not
            // required.
            InitNonNullableValue<bool>(Preferences_UseProxy, false);
            InitNullableValue<string>(Preferences_ProxyAddress, null);
            InitNullableValue<string>(Preferences_ProxyPort, null);
            InitNonNullableValue<bool>(Preferences_ProxyAuthenticationRequired, false);
            InitNullableValue<string>(Preferences_ProxyUsername, null);
            InitNullableValue<string>(Preferences_ProxyPassword, null);
            
            // These lines use the property getters, which read the store through GetValue, so they
            // must follow the Init calls above. They assign the editor flags directly instead of
            // calling the setters, which would also write each value back to the store.
            IxlerioPreferences.EmojiHeightModifier = NotesEmojiSize;
            IxlerioPreferences.AnimateCursorMovement = AnimateCursor;
            IxlerioPreferences.AnimateCursorDuringTyping = AnimateCursor;
            IxlerioPreferences.BlinkCursor = BlinkCursor;
            IxlerioPreferences.HighlightLinesOnHover = HighlightLinesOnHover;
            IxlerioPreferences.EnableWidowAndOrphanProtection = PreventWidowAndOrphan;
            IxlerioPreferences.EnableOrphanHeaderProtection = PreventOrphanHeader;
            IxlerioPreferences.ReplaceURLWithTitle = ReplaceURL;
            // Same inversion as the NotesUseLinkIcons setter: a stored true requires the modifier
            // key and shows the icons.
            IxlerioPreferences.RequireModifiedKeyToFollowLinkWhenEditing = NotesUseLinkIcons;
            IxlerioPreferences.HideLinkIcons = !NotesUseLinkIcons;
            IxlerioPreferences.EmailAndPhoneNumberRecognition = EmailAndPhoneNumberRecognition;
            // Set to a fixed false; no key or property in this class controls this flag.
            IxlerioPreferences.HideTagsWhenNotFocussed = false;
            IxlerioPreferences.AutoSmartQuotes = NotesSmartQuotes;
            IxlerioPreferences.OutlineBrainLinks = NotesOutlineBrainLinks;
            IxlerioPreferences.UnderlineNonBrainLinks = NotesUnderlineNonBrainLinks;
            // Cached fields are loaded through GetValue directly, because their getters return the
            // fields themselves and would only give the defaults these lines are replacing.
            showTextShadows = GetValue<bool>(Preferences_ShowTextShadows);
            tagPresentation = (TagPresentPreferences)GetValue<int>(Preferences_TagPresentation);
            tagIconPresentation = (TagPresentPreferences)GetValue<int>(Preferences_TagIconPresentation);
            showLabelForActiveThought = GetValue<bool>(Preferences_ShowLabelForActiveThought);

            // The stored int is cast to the enum without a range check, and from here on the
            // property returns this field.
            notesMentionedThoughtNames = (NotesMentionedThoughtNamesPreferences)GetValue<int>(Preferences_NotesMentionedThoughtNames);
        }
    }
}
