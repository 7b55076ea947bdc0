/*
 * Holds the state and lifecycle of one open brain in the client: the constructor stores the
 * services, view and presenter and registers the controller with the BrainManager. Open then
 * obtains a BrainContext, may start sync and attaches the view. Brain, BrainId and Store read
 * through Context, so they return null or Guid.Empty until Open has set it. Thought links are
 * built from short GUID text and a cleaned, capitalised name. View state is written to and read
 * back from a per-brain JSON file, and several strings, including the static folder names, are
 * kept encoded and turned back into text by Decode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using SkiaSharp;
using WelreLio.SkiaCommon;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Selections;
using WelreLio.Core.Services;
using WelreLio.Core.Storage;
using WelreLio.Client.Events;
using WelreLio.Client.Presentation;
using WelreLio.Client.Sync;
using WelreLio.Client.Views;

namespace WelreLio.Client
{
    public partial class BrainController
    {
        private static readonly ILogger Log = LogManager.GetLogger(typeof(BrainController));
        /// <summary>
        /// Static readonly strings like this one are decoded once, during type initialisation, so
        /// Decode runs before any instance exists.
        /// </summary>
        public static readonly string HomeAddress = Decode("\n\u0010Þ\u007Fá\u007Fùyû|Ô~ÅzÐ|Ã}Ã}ÞÛ\u0092\u008A\u0096\u008C×l¢mÕ{×nÝorÀtÀt¹n½so\u007Ftõ\u0081\u009Dæ¨\u0080ª©©©ÆÈ_aoh:7NHS\u009E¤\u008D\u0081\u0099U\u0091\u007F¤k£i¡rÙÝî°ÕìÄÅÝù®", "¤¼üÝZa.\u007FV*");
        public const string ProductName = "WelreLio";
        public static readonly string ExportFolderName = Decode("_Ké&mó\u0089FÏÁ_¼ðû\u0090ñ", "e£ö_ò\r;l\u008F");
        public static readonly string ImportFolderName = Decode("SÁªGÞk«\u008FÒó%ï4Ù<,", "¿\u0081áù\u0003¬i\u0089ê Q");
        public static readonly string TempFolderName = Decode("¢ïäÎ£´üÜ©Î$ÓÖõê+Øôæ", "I®\u008Eí¼±\u008Eè");
        public static readonly string BackupFolderName = Decode("É×«Õ£Ï\u008FÅrí@ú\u0014Ôî4", "·¶Ë®Ë\u009FÃüXû\u009Aw");
        public BrainController.UpdateTabNameHandler UpdateTabName;
        public BrainController.UpdateTabBrainStatusHandler UpdateTabBrainStatus;
        /// <summary>
        /// The three thought kinds the controller treats as system kinds; the array is shared by
        /// every instance.
        /// </summary>
        private static readonly ThoughtKind[] SystemKinds = new ThoughtKind[] {ThoughtKind.Tag, ThoughtKind.Type, ThoughtKind.Pin};
        /// <summary>
        /// Caps the input to ToUrlName before filtering, so at most 75 characters of the name can
        /// survive into a URL.
        /// </summary>
        private const int MaxUrlNameLength = 75;
        private const bool DefaultAutoSave = true;
        private readonly CoreServices environment;
        private readonly BrainManager brainManager;
        private readonly BrainVersionStore versionStore;
        private readonly BrainFileSystem fileSystem;
        private readonly ClientPathProvider pathProvider;
        private readonly AttachmentService attachmentService;
        private readonly IconService iconService;
        private readonly SettingsService settingsService;
        private readonly IBrainFilePathResolverFactory filePathResolverFactory;
        private readonly BrainSettingsWriter settingsWriter;
        private readonly ClientNotifier notifier;
        /// <summary>
        /// Built once per type from a decoded pattern string and shared by all controllers.
        /// </summary>
        private static readonly Regex InvalidNameRegex = new Regex(Decode("òaÔÚÚÜÕô", "»3·³¶¸±"));
        private const int MaxRecentItems = 8;
        /// <summary>
        /// A public static field rather than an event, so any code can assign or replace it, and it
        /// is shared by every controller.
        /// </summary>
        public static EventHandler<BrainEventArgs> BrainOpened;
        public event EventHandler<ThoughtChangedEventArgs> ThoughtChanged;
        private void OnThoughtChanged(ThoughtChangedEventArgs args)
        {
            if (ThoughtChanged != null)
                ThoughtChanged(this, args);
        }
        public event EventHandler<LinkChangedEventArgs> LinkChanged;
        private void OnLinkChanged(LinkChangedEventArgs args)
        {
            LinkChanged?.Invoke(this, args);
        }
        public event EventHandler Closed;
        private void OnClosed(EventArgs args)
        {
            // Copying to a local means a handler that unsubscribes between the null check and the
            // call cannot make the invocation throw.
            var handler = Closed;
            if (handler != null)
                handler(this, args);
        }
        /// <summary>
        /// Reads Brain.Name, so it must only run while a Context is set.
        /// </summary>
        private void NotifyTabName()
        {
            if (UpdateTabName != null)
                UpdateTabName(Brain.Name);
        }
        public void NotifyTabBrainStatus()
        {
            if (UpdateTabBrainStatus != null)
                UpdateTabBrainStatus(Brain.Status);
        }
        /// <summary>
        /// Empty input comes back unchanged and a single character is upper-cased. A word that is
        /// entirely upper case is turned into title case ("NASA" becomes "Nasa"). Any other word
        /// only gets its first letter raised ("iPhone" becomes "IPhone").
        /// </summary>
        private static string Capitalize(string word)
        {
            if (word.Length < 1)
                return word;
            if (word.Length == 1)
                return word.ToUpper();
            return word.ToUpper().Equals(word) ? word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1).ToLower() : word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1);
        }
        /// <summary>
        /// Sums the first four characters of key into a 16-bit seed, so key needs at least four
        /// characters. Each character i of text is XORed with (seed + 7*i) % 255; % binds tighter
        /// than ^. For a key starting "abcd" the seed is 394, so index 0 uses mask 139 and index 1
        /// uses mask 146. Applying it twice with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1]
+ key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
        /// <summary>
        /// Produces a compact, URL-encoded slug: the name is cut to 75 characters and stripped of
        /// everything but letters, digits and spaces ("Hello, World!" becomes "Hello World"). It is
        /// then split on a decoded separator, each piece is passed through Capitalize, and the
        /// pieces are joined with no separator.
        /// </summary>
        public static string ToUrlName(string name)
        {
            name = name.Substring(0, Math.Min(name.Length, MaxUrlNameLength));
            name = new string(name.Where((char c) => char.IsLetterOrDigit(c) || c == ' ').ToArray());
            string[] words = name.Split(Decode("\u001C", "l#ÝÎ$k\u0016").ToCharArray());
            for (int i = 0; i < words.Length; i++)
                words[i] = Capitalize(words[i]);
            name = string.Join("", words);
            return WebUtility.UrlEncode(name);
        }
        /// <summary>
        /// A thought in this brain gets the short form: scheme, short thought id, "/", slug. Other
        /// brains, or forceFullUrl, need brainAlias to add the brain's short id. Without an alias
        /// the error is logged and an empty string is returned instead of a partial link.
        /// </summary>
        public string GetThoughtUrl(IThought thought, string brainAlias, bool forceFullUrl = false)
        {
            if (!forceFullUrl && ((IBrainEntity)thought).BrainId == BrainId)
                return BrainLinks.Scheme + GuidText.ToShortString(((IEntity)thought).Id) + "/" + ToUrlName(thought.Name);
            if (brainAlias == null)
            {
                Log.Error(LogMessage.Format(Decode("îËÚÝý´¬½µ¶\u0081\u009F\u0082\u0099nyXrLBeere)+*\u0004\u000B\u001B\u0013\u0019¤ê²ëÅÊÁÁÙ\u008B¥¢¬ÿ\u0080\u0082\u0086Ûskblz\u0006Y\\T7.8#~\t\u0005\u001D\u0011¡îýùð\u0084ÄÆÑ¥µî·®\u0082\u0083\u009F", "¨<óÊR=?\u0007\u0013£EM")));
                return "";
            }
            return BrainLinks.Scheme + brainAlias + Decode("\u0080", "ö\\û`*\u001BÝ©HL\u008B") + GuidText.ToShortString(((IBrainEntity)thought).BrainId) + Decode("\n", "") + GuidText.ToShortString(((IEntity)thought).Id) + "/" + ToUrlName(thought.Name);
        }
        public bool IsLoading
        {
            get;
            private set;
        }
        public bool IsClosing
        {
            get;
            private set;
        }
        public double ZoomLevel
        {
            get;
            set;
        }
        public Guid SessionId
        {
            get;
            private set;
        }
        public BrainView View
        {
            get;
            private set;
        }
        public BrainPresenter Presenter
        {
            get;
            private set;
        }
        public BrainContext Context
        {
            get;
            private set;
        }
        public BrainInfo Brain
        {
            get
            {
                // Returns null rather than throwing while no brain is open.
                return Context == null ? null : Context.Brain;
            }
        }
        public Guid BrainId
        {
            get
            {
                return Context == null ? Guid.Empty : Context.Brain.Id;
            }
        }
        /// <summary>
        /// Unlike Brain and BrainId this dereferences Context directly, so it may only be read
        /// after Open.
        /// </summary>
        private SyncState SyncState
        {
            get
            {
                return Context.Brain.SyncState;
            }
        }
        public ThoughtHistory History
        {
            get;
            set;
        }
        public BrainCommandManager Commands
        {
            get;
            set;
        }
        public string Title
        {
            get;
            set;
        }
        public SelectionInfo Selection
        {
            get;
            private set;
        }
        public IThought SelectedThought
        {
            get
            {
                return Selection == null ? null : Selection.Thought;
            }
        }
        public BrainStore Store
        {
            get
            {
                return Context == null ? null : Context.Store;
            }
        }
        /// <summary>
        /// The three bytes EF BB BF are the UTF-8 byte order mark.
        /// </summary>
        private byte[] utf8Bom = new byte[]{(byte)239, (byte)187, (byte)191};
        private object syncLock = new object();
        private object saveLock = new object();
        private Dictionary<Guid, DateTime> lastModified = new Dictionary<Guid, DateTime>();
        public BrainController(CoreServices environment, BrainManager brainManager, BrainVersionStore versionStore, BrainFileSystem fileSystem, ClientPathProvider pathProvider, BrainView view, BrainPresenter presenter, AttachmentService attachmentService, IconService iconService, SettingsService settingsService, IBrainFilePathResolverFactory filePathResolverFactory, BrainSettingsWriter
        settingsWriter, ClientNotifier notifier)
        {
            // A fresh id per controller instance, logged by Open with the brain id so log lines
            // from different sessions can be told apart.
            SessionId = Guid.NewGuid();
            this.environment = environment;
            this.brainManager = brainManager;
            this.versionStore = versionStore;
            this.fileSystem = fileSystem;
            this.pathProvider = pathProvider;
            this.attachmentService = attachmentService;
            this.iconService = iconService;
            View = view;
            Presenter = presenter;
            this.settingsService = settingsService;
            this.filePathResolverFactory = filePathResolverFactory;
            this.settingsWriter = settingsWriter;
            this.notifier = notifier;
            // Registration comes last, after every field has been assigned, so the manager
            // receives a fully initialised controller.
            brainManager.Register(this);
        }
        public void Open(BrainInfo brain)
        {
            // History and command manager are recreated on every Open, so nothing carries over
            // from a brain opened earlier on the same controller.
            History = new ThoughtHistory();
            Commands = new BrainCommandManager(this);
            Log.Info(LogMessage.Format(Decode("u-#%1>\n\u0004\u000E\u0012ìî°ÕìÄÅÝù®¦»³¥\u0090Ã\u0089É|!/ToEB\\p$o5d!J", "¤¼üÝZa.\u007FV*"), new object[]
            {
                SessionId,
                brain.Id
            }));
            Context = brainManager.OpenBrain(brain);
            if (brain.Settings.SyncEnabled && brain.SyncInfo != null)
#pragma warning disable 4014
                StartSyncAsync(brain.SyncInfo);
#pragma warning restore 4014
            // The view is attached after Context is set, so it can read Brain and Store during
            // Attach.
            if (View != null)
                View.Attach(this);
        }
        public void UpdateVersions(string clientVersion, string formatVersion)
        {
            // Version bookkeeping is only kept for brains with sync enabled; otherwise the method
            // does nothing.
            if (!Brain.Settings.SyncEnabled)
                return;
            string storedClientText, storedFormatText;
            // Stored and running versions are parsed separately, and any text that fails
            // Version.TryParse is replaced by a fixed fallback version.
            versionStore.ReadVersions(Brain.Folder, Brain.Id, out storedClientText, out storedFormatText);
            Version storedClient;
            if (!Version.TryParse(storedClientText, out storedClient))
                storedClient = new Version(Decode("", "é\\üC\u009C^R!#"));
            Version storedFormat;
            if (!Version.TryParse(storedFormatText, out storedFormat))
                storedFormat = new Version(Decode("fsTEBW°", "Ý\u0090ëû\u009C\"Ø"));
            Version client;
            if (!Version.TryParse(clientVersion, out client))
                client = new Version(Decode("", "lÎ\u008D]Äf)R"));
            Version format;
            if (!Version.TryParse(formatVersion, out format))
                format = new Version(Decode("ïÈÝÚË-:", ""));
            // A running version older than the stored one keeps the stored text. For example,
            // stored client 2.1 with running 2.0 still writes "2.1", because the parsed values
            // differ.
            if (client < storedClient)
                clientVersion = storedClientText;
            if (format < storedFormat)
                formatVersion = storedFormatText;
            // Settings are written and saved only when at least one parsed version differs from
            // the stored one.
            if (client != storedClient || format != storedFormat)
            {
                var settings = GetBrainSettings().Items;
                if (client != storedClient)
                    SetSetting(settings, BrainSettingKey.ClientVersion, clientVersion);
                if (format != storedFormat)
                    SetSetting(settings, BrainSettingKey.FormatVersion, formatVersion);
                settingsWriter.Save(Brain.Settings);
            }
        }
        public void LoadViewState()
        {
            string path = pathProvider.GetViewStatePath(Brain.Id);
            BrainViewState state = null;
            string json = null;
            // If the file is missing or unreadable, state stays null and ApplyViewState falls back
            // to its default handling. If the read succeeds but deserialisation fails, json still
            // holds the text for the error log below.
            if (File.Exists(path))
            {
                try
                {
                    json = File.ReadAllText(path);
                    state = JsonConvert.DeserializeObject<BrainViewState>(json);
                } catch (Exception ex)
                {
                    Log.Warn(LogMessage.Format(Decode("", "") + path + Decode("3", "") + string.Format("{0}", ex)));
                }
            }

            try
            {
                ApplyViewState(state);
            } catch (Exception ex)
            {
                Log.Error(LogMessage.Format(Decode("bVVY3>871F\u000E\u0015\u000Eåáä·÷Ë\u008CòÊ±¤¶\u0086±\u0081\u0093¡\u008D`|j,=", "") + string.Format("{0}", ex) + Decode("¡ÁÜ²®¯¹µ\u0099\u008F\u0095¨lbvFhB^T\u0002\u001F", "uì\u009B\u00AD\tÔ»D\u000E") + json));
                // A saved state that cannot be applied is discarded and the defaults are applied
                // instead. If even the null state fails, the exception is rethrown with its
                // original stack trace.
                if (state != null)
                {
                    Log.Debug(LogMessage.Format(Decode("òÂÚÇÅª¤¶ø¨\u008F\u0099\u009CÛsft`LRL@^b(#w0\u0010\0\u001F", "")));
                    ApplyViewState(null);
                }
                else
                {
                    Log.Debug(LogMessage.Format(Decode("ÒêÑÄÖæÑ¡³\u0081\u00AD\u0081\u0093\u008BÕ\u0088lywn\0BVVY3>871F\u001A\u001D\u000Fê©àûûÝÿÇÛµ\u00ADï¸¨\u0088\u0087ÞÙu`}yjMEU", "<\u0014íUA\u0012v")));
                    throw;
                }
            }
        }
        public void SaveViewState()
        {
            // Without a view or a focused item there is nothing meaningful to store, so the
            // existing file is left as is.
            if (View == null || View.FocusedItem == null)
                return;
            string path = pathProvider.GetViewStatePath(Brain.Id);
            // The view's own State object is filled in with the focus, the active thought and the
            // history ids before it is serialised. History must be set, which Open does.
            BrainViewState state = View.State;
            state.FocusedItemId = View.FocusedItem.Id;
            state.FocusedItemType = View.FocusedItem.ItemType;
            state.ActiveThoughtId = View.ActiveThoughtId;
            state.PastThoughtIds = History.GetThoughtIds();
            // Serialisation and write errors are logged as warnings and not rethrown, so a failed
            // save never interrupts the caller.
            try
            {
                string json = JsonConvert.SerializeObject(state);
                File.WriteAllText(path, json);
            } catch (Exception ex)
            {
                Log.Warn(LogMessage.Format(Decode("ÄðìóíÐÂÝ×à¤¯\u00A0»\u008B\u009EÑ\u008Fhnbp<POCQ^*$.2\u000C\u000EP'\u0012àôÃÿÓÛÆÅÉ¡¥¦\u008C\u0093\u0082\u009C¦\u0088e\u007Fw9", "ÛÝ\u007FH\u0005") + path + Decode("n", "") + string.Format("{0}", ex)));
            }
        }
    }
}
