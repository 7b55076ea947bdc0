/*
 * BrainSession holds one brain opened in a session and the services it works with. The constructor
 * stores the injected services and registers the session with the brain manager. OpenBrain then
 * builds a fresh history and navigator, gets the BrainContext from the manager and hands the
 * session to the view. Brain, BrainId and Storage return null or Guid.Empty until that context
 * exists. Other members build thought URLs from a cleaned, capitalized name, keep the brain's
 * database version settings from moving backwards, and save and load view state as JSON in a file
 * whose path comes from the brain id.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xx_xx_x_x_x___x_x_x;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._xx_x_____x___x;
using WelreLio._xx_x_____x___x._______xx__xxx;
using WelreLio._xx_x_____x___x._x_xxxx_x_x_xx_xx_x__xx;
using WelreLio._xx_x_____x___x._xx_x___x_x_x__xxx__x_;

namespace WelreLio._xx_x_____x___x
{
    public partial class BrainSession
    {
        private static readonly _____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger;
        public static readonly string StaticText1;
        public const string NullText = null;
        public static readonly string StaticText2;
        public static readonly string StaticText3;
        public static readonly string StaticText4;
        public static readonly string StaticText5;
        /// <summary>
        /// UpdateTabName and UpdateTabBrainStatus are public delegate fields that stay null when
        /// nothing is attached; the Raise and Refresh methods then do nothing.
        /// </summary>
        public UpdateTabNameHandler UpdateTabName;
        public UpdateTabBrainStatusHandler UpdateTabBrainStatus;
        private static readonly __xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___[] PlatformEntries;
        /// <summary>
        /// This is the same limit as the literal 75 that ToUrlName truncates to.
        /// </summary>
        private const int MaxUrlNameLength = 75;
        private const bool DefaultFlag = true;
        private readonly _____x__x__x__xxx_______.___x____xx_____x_____x_x appContext;
        private readonly ___x___xxxxx_xxxxx_xx brainManager;
        private readonly _xxxxx_x____xxxx_xxxx__x versionStore;
        private readonly _____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._x_____x_xx___xxx__x____ brainFileService;
        private readonly __xxx__xx_x_x______x_xxx pathProvider;
        private readonly _x_xx__xxx__xxxxx_xx contentService;
        private readonly ____x_x___x___xxxxx__x__ exchangeService;
        private readonly _____x__x__x__xxx_______.____x__xxxxxxx__xxxx_ coreService;
        private readonly _____x__x__x__xxx_______.___x_____xx_x_x_xxxx___.IBrainFilePathResolverFactory filePathResolverFactory;
        private readonly _____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_._xx_x_xxxxxx____x____xx_ brainRegistry;
        private readonly _xx_xx_x____xx______xxx_ workService;
        private static readonly Regex Pattern;
        private const int DefaultCount = 8;
        /// <summary>
        /// StatusChanged is a static delegate field, not an event, so every session shares it and
        /// any code may replace or invoke it.
        /// </summary>
        public static EventHandler<_xxxxxxxxx_____x__x__xxx._xx__xx___xx_x_xx__x_x_> StatusChanged;
        public event EventHandler<_x_xxxxx__xx_x_xx_x_x_xx> ItemChanged;
        private void OnItemChanged(_x_xxxxx__xx_x_xx_x_x_xx args)
        {
            if (this.ItemChanged != null)
            {
                this.ItemChanged.Invoke(this, args);
            }
        }
        public event EventHandler<_x__xxx_xxx_x____x_x_> SelectionChanged;
        private void OnSelectionChanged(_x__xxx_xxx_x____x_x_ args)
        {
            this.SelectionChanged?.Invoke(this, args);
        }
        public event EventHandler Reloaded;
        private void OnReloaded(EventArgs args)
        {
            // Copying the handler to a local means an unsubscribe on another thread between the
            // null check and the call cannot leave a null delegate to invoke.
            EventHandler handler = this.Reloaded;
            if (handler != null)
            {
                handler.Invoke(this, args);
            }
        }
        private void RaiseUpdateTabName()
        {
            if (this.UpdateTabName != null)
            {
                // The value is read through Brain, which is null until OpenBrain sets
                // BrainContext, so raise this only after a brain is open.
                this.UpdateTabName.Invoke(Brain._______xx__xxx__xxx__x);
            }
        }
        public void RefreshTabBrainStatus()
        {
            if (this.UpdateTabBrainStatus != null)
            {
                this.UpdateTabBrainStatus.Invoke(Brain.Availability);
            }
        }
        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters cut to a char, so the key
            // must have at least four characters; characters after the fourth do not change the
            // result.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            // Modulo binds tighter than XOR, so character i is XORed with (seed + 7*i) % 255. For
            // a seed of 300, index 0 uses 45 and index 1 uses 52. Running the output through again
            // with the same key restores the input. The mask is at most 254, so bits above the low
            // byte pass through unchanged.
            return new string(text.ToCharArray().Select<char, char>((Func<char, int, char>)((c, i) => (char)((int)c ^ ((int)seed + i * 7) % (int)byte.MaxValue))).ToArray<char>());
        }
        private static string Capitalize(string word)
        {
            // Empty words, which Split yields for adjacent separators, come back unchanged.
            if (word.Length < 1)
            {
                return word;
            }
            if (word.Length == 1)
            {
                return word.ToUpper();
            }
            // Text with no lowercase letters, such as "ABC", matches its upper-case form and
            // becomes "Abc". Digit-only words also take this branch but come out unchanged.
            if (word.ToUpper().Equals(word))
            {
                return word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1).ToLower();
            }
            // Mixed-case words keep their inner capitals and only gain an upper-case first letter,
            // so "eBook" becomes "EBook".
            return word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1);
        }
        public static string ToUrlName(string name)
        {
            // Truncation to 75 happens before the filter, so the result can be shorter than 75
            // once characters are dropped.
            name = name.Substring(0, Math.Min(name.Length, 75));
            // Only letters, digits and plain spaces survive; punctuation, underscores, tabs and
            // other whitespace are removed.
            name = new string(Enumerable.ToArray<char>(Enumerable.Where<char>((IEnumerable<char>)name, (Func<char, bool>)((c) =>
            {
                if (!char.IsLetterOrDigit(c))
                {
                    return c == ' ';
                }
                return true;
            }))));
            // The words are split on the characters that Unscramble returns for this literal.
            string[] words = name.Split(Unscramble("¤", "\u0005°2\u009Cì¾^T").ToCharArray());
            for (int index = 0; index < words.Length; index++)
            {
                words[index] = Capitalize(words[index]);
            }
            // The words are joined with no separator, so each one's capital marks where it starts.
            name = string.Join("", words);
            // UrlEncode escapes anything outside the unreserved ASCII set, such as accented
            // letters, so the name is safe to use as a URL path segment.
            return WebUtility.UrlEncode(name);
        }
        public string GetThoughtUrl(__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought, string owner, bool alwaysFull = false)
        {
            // The short form, made of the thought id and URL name, is used only for thoughts in
            // this session's own brain, unless alwaysFull forces the full form.
            if (!alwaysFull && thought.BrainId == BrainId)
            {
                return _x_x_x_______x____x__xx.__x_x__xx__xxxxxxx_x____ + _____x__x__x_xx___x_x_._____xxxx_xx___xxx____._xx___x_x_xx_x____x_x_x_(thought.Id) + "/" + ToUrlName(thought._xx__xxxxxx__x______xx);
            }
            // The full form needs the owner, so a null owner is logged and yields an empty string
            // rather than a partial URL.
            if (owner == null)
            {
                Logger.__x__x__xx__x_xx_x_xx_x_(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Unscramble("", "¡\u009BÅ@\u00A0\u0080ñÙg"), Array.Empty<object>()), 133);
                return "";
            }
            // The full form joins the owner, the thought's brain id and the thought id with fixed
            // separators, then adds the cleaned name.
            return _x_x_x_______x____x__xx.__x_x__xx__xxxxxxx_x____ + owner + Unscramble("¥", "a®Ù\u00A0#\u001B\n\u008DæßÕÚÕ;") + _____x__x__x_xx___x_x_._____xxxx_xx___xxx____._xx___x_x_xx_x____x_x_x_(thought.BrainId) + Unscramble("\u001F", "\u0005×zØøû\u001Dj\u0099ãÚèÕ") + _____x__x__x_xx___x_x_._____xxxx_xx___xxx____._xx___x_x_xx_x____x_x_x_(thought.Id) + "/" + ToUrlName(thought._xx__xxxxxx__x______xx);
        }
        public bool IsActive
        {
            get;
            private set;
        }
        public bool IsSuspended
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
        public __x_xxx___x____x__xx_xxx._x___xxx__x______x___x__ View
        {
            get;
            private set;
        }
        public _x_xxxx_x_x_xx_xx_x__xx._xx_xxx____xxxx___xx_x_ Presenter
        {
            get;
            private set;
        }
        public _____xx_x_xxxxx_xxxxxx_ BrainContext
        {
            get;
            private set;
        }
        /// <summary>
        /// Brain returns null before OpenBrain, so callers must check it.
        /// </summary>
        public __x_xxxxx_x_x____x_xxxx_ Brain
        {
            get
            {
                if (this.BrainContext != null)
                {
                    return this.BrainContext.___xxxx_x__xx__x_xx__xx;
                }
                return null;
            }
        }
        /// <summary>
        /// BrainId gives Guid.Empty when no brain is open. GetThoughtUrl compares against this
        /// value.
        /// </summary>
        public Guid BrainId
        {
            get
            {
                if (this.BrainContext == null)
                {
                    return Guid.Empty;
                }
                return this.BrainContext.___xxxx_x__xx__x_xx__xx.____xxx______x_xx______x;
            }
        }
        /// <summary>
        /// BrainData has no null check, unlike Brain, so it needs BrainContext to be set already.
        /// </summary>
        private __xxx_xx_x_x_x__xxxxxx_x.__x___x__x____x_xx__x_ BrainData
        {
            get
            {
                return this.BrainContext.___xxxx_x__xx__x_xx__xx._x_xx__x__xxx_x_x__x;
            }
        }
        public _xxx__xxx__x_xxxxxxx History
        {
            get;
            set;
        }
        public ___x______x__x_x_xx__x_x Navigator
        {
            get;
            set;
        }
        public string Title
        {
            get;
            set;
        }
        public __xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.____xx__xx___x_x_xx_xxx ActiveEntry
        {
            get;
            private set;
        }
        /// <summary>
        /// ActiveThought is null while no entry is active.
        /// </summary>
        public __xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ ActiveThought
        {
            get
            {
                if (this.ActiveEntry == null)
                {
                    return null;
                }
                return this.ActiveEntry.__xxx_xxx__x__xxxxx_xxx_;
            }
        }
        public ____xxxx___x_xxxxxx__x_x Storage
        {
            get
            {
                if (this.BrainContext != null)
                {
                    return this.BrainContext.____x__x___x_x_xxx_x__xx;
                }
                return null;
            }
        }
        private byte[] utf8Bom = new byte[3] { 239, 187, 191 };
        private object syncRoot = new object();
        private object saveLock = new object();
        private Dictionary<Guid, DateTime> lastChangeTimes = new Dictionary<Guid, DateTime>();
        public BrainSession(___x____xx_____x_____x_x appContext, ___x___xxxxx_xxxxx_xx brainManager, _xxxxx_x____xxxx_xxxx__x versionStore, ___x_____xx_x_x_xxxx___._x_____x_xx___xxx__x____ brainFileService, __xxx__xx_x_x______x_xxx pathProvider, __x_xxx___x____x__xx_xxx._x___xxx__x______x___x__ view, _x_xxxx_x_x_xx_xx_x__xx._xx_xxx____xxxx___xx_x_ presenter, _x_xx__xxx__xxxxx_xx contentService, ____x_x___x___xxxxx__x__ exchangeService, _____x__x__x__xxx_______.____x__xxxxxxx__xxxx_ coreService, _____x__x__x__xxx_______.___x_____xx_x_x_xxxx___.IBrainFilePathResolverFactory filePathResolverFactory, _____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_._xx_x_xxxxxx____x____xx_ brainRegistry, _xx_xx_x____xx______xxx_ workService)
        {
            // Each instance gets a new SessionId, which OpenBrain writes to the log with the brain
            // id.
            SessionId = Guid.NewGuid();
            this.appContext = appContext;
            this.brainManager = brainManager;
            this.versionStore = versionStore;
            this.brainFileService = brainFileService;
            this.pathProvider = pathProvider;
            this.contentService = contentService;
            this.exchangeService = exchangeService;
            View = view;
            Presenter = presenter;
            this.coreService = coreService;
            this.filePathResolverFactory = filePathResolverFactory;
            this.brainRegistry = brainRegistry;
            this.workService = workService;
            // Registration comes last, so anything the manager does with the session sees every
            // field already assigned.
            brainManager.__xxx_xxx______x_x___xx_(this);
        }
        public void OpenBrain(__x_xxxxx_x_x____x_xxxx_ brain)
        {
            // Opening a brain replaces the history and navigator, so navigation state from an
            // earlier brain is dropped.
            this.History = new _xxx__xxx__x_xxxxxxx();
            this.Navigator = new ___x______x__x_x_xx__x_x(this);
            Logger._xxxxxx__xx_xxx_xxxx___x(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Unscramble("^pLXZ[-!5?3\u0003K0\u000BáîàÖóÍÞÔÀËî¶ä¦ËÉ²\u0085\u009Foc]\u007F\nR\u0001J\u0017", ""), SessionId, brain.____xxx______x_xx______x), 225);
            // After this step, Brain, BrainId and Storage reflect the opened brain.
            this.BrainContext = brainManager._xxxx_x___xxx_xxx_xxx_x(brain);
            // The extra call is made only when the brain's flag is set and the value it needs is
            // not null.
            if (brain._xxxx__x__x_x_x_______x_._xx___x______xxx_x_xx__x && brain._xx_x____xx___xxxx__x_xx != null)
            {
                this._xxxx_____xx__xxxxx__xxx(brain._xx_x____xx___xxxx__x_xx);
            }
            // The view is optional and is told last, once the context it will read is in place.
            if (this.View != null)
            {
                this.View.___xxxxx____xxxxx___x(this);
            }
        }
        public void UpdateDatabaseVersions(string legacyVersionText, string localVersionText)
        {
            // Version settings are only kept when this flag on the brain is set; otherwise the
            // method does nothing.
            if (!Brain._xxxx__x__x_x_x_______x_._xx___x______xxx_x_xx__x)
            {
                return;
            }
            versionStore.GetRequiredVersions(Brain.UserId, Brain.____xxx______x_xx______x, out string storedLegacyText, out string storedLocalText);
            Version storedLegacy;
            // Stored or incoming text that cannot be parsed is replaced by a fixed fallback
            // Version, so the comparisons below always have values to work with.
            if (!Version.TryParse(storedLegacyText, out storedLegacy))
            {
                storedLegacy = new Version(Unscramble("", "ôE_ú«b\u00A0"));
            }
            Version storedLocal;
            if (!Version.TryParse(storedLocalText, out storedLocal))
            {
                storedLocal = new Version(Unscramble("", "V´\u0091yñâ"));
            }
            Version legacy;
            if (!Version.TryParse(legacyVersionText, out legacy))
            {
                legacy = new Version(Unscramble("^[L\u00ADº¿¨", "\u0010²9rL\u0005]0Á\u0092\r·v"));
            }
            Version local;
            if (!Version.TryParse(localVersionText, out local))
            {
                local = new Version(Unscramble("", ""));
            }
            // A version never moves backwards. If 1.9 arrives while 2.1 is stored, the text
            // becomes the stored "2.1". Because 1.9 still differs from 2.1, "2.1" is written back,
            // so the setting keeps its value.
            if (legacy < storedLegacy)
            {
                legacyVersionText = storedLegacyText;
            }
            if (local < storedLocal)
            {
                localVersionText = storedLocalText;
            }
            // The comparisons use the parsed values, not the replaced text. Settings are fetched
            // and the registry is notified only when at least one version differs.
            if (legacy != storedLegacy || local != storedLocal)
            {
                List<_x___x_xx_xx___xxx__xx_> settings = this.__x__xx_x__xxx__x_xxx_()._xxxx_xx_x_______x_x__x_;
                if (legacy != storedLegacy)
                {
                    this.____x_xx_x__xx_xxxxxx_x_(settings, BrainSettingKey.LEGACY_DB_VERSION, legacyVersionText);
                }
                if (local != storedLocal)
                {
                    this.____x_xx_x__xx_xxxxxx_x_(settings, BrainSettingKey.LOCAL_DB_VERSION, localVersionText);
                }
                // The registry is called once, after one or both settings have changed.
                brainRegistry._xx__xx______xx__xx__xx_(Brain._xxxx__x__x_x_x_______x_);
            }
        }
        public void LoadViewState()
        {
            string path = pathProvider._xxxx_x__x_x__x_x__xx__(Brain.____xxx______x_xx______x);
            __x_xxx___x____x__xx_xxx.__xx__x__xxx__xxxx__x_x_ viewState = null;
            string json = null;
            // With no file, viewState stays null and the view applies its defaults.
            if (File.Exists(path))
            {
                try
                {
                    json = File.ReadAllText(path);
                    viewState = JsonConvert.DeserializeObject<__x_xxx___x____x__xx_xxx.__xx__x__xxx__xxxx__x_x_>(json);
                }
                catch (Exception ex)
                {
                    // A read or parse failure is logged but not thrown. viewState stays null,
                    // while json keeps whatever text was read, for the log below.
                    Logger.__xx_xx_xx_x__xxxx__x(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Unscramble("\u0010$\0\u000F\u0001\u000C\u0016éã´øÃÜ×ßÊå»»³\u008D\u008DÏ\u0092\u0098vias@DFLT*,r\t\u000C\u0002\u0016%\u0019ñùøëëÃÃÀî±¬¢\u0084ª\u0084\u0098\u0096Ú", "") + path + Unscramble("\u000C", "g\u001Cºí$:ëì") + $"{ex}", Array.Empty<object>()), 288);
                }
            }
            try
            {
                _x_x_xx__x_xx_____x____x(viewState);
            }
            catch (Exception ex)
            {
                // A failure while applying the state is logged with the exception and the raw
                // JSON.
                Logger.__x__x__xx__x_xx_x_xx_x_(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Unscramble("", "ââ\u0095?\u000Ca\u0081aÅ") + $"{ex}" + Unscramble("", "3\n6\u007F?´K\u009EÄW!\u001B©Ç") + json, Array.Empty<object>()), 295);
                // If a loaded state caused the failure, a second attempt with null falls back to
                // defaults; that call is not guarded, so its own failure propagates.
                if (viewState != null)
                {
                    Logger._____x_x___x_xxxxx_x_x_x(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Unscramble("|PH13868F\u001A\u001D\u000Fê©àûûÝÿÇÛµ\u00ADï·®Ä\u0085\u0087\u0095m", ""), Array.Empty<object>()), 297);
                    this._x_x_xx__x_xx_____x____x(null);
                }
                else
                {
                    Logger._____x_x___x_xxxxx_x_x_x(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Unscramble("McjMQ\u007FZX<\u0018&8\u0014\u0002N\u0001\u0014ñïæ¸úÞÎÑË¶\u00A0¿¹þ\u0092\u0085\u0087\u0092\"y|rfvXRN$h!#1\u0008GR\rèõáâõÍÍ", ""), Array.Empty<object>()), 300);
                    // If even a null state failed, the bare throw rethrows the original exception
                    // with its stack trace.
                    throw;
                }
            }
        }
        public void SaveViewState()
        {
            // Saving needs both a view and its focused item, because the item's id and type are
            // written.
            if (this.View == null || this.View._x__xxxx_x_xx___xxx_x_ == null)
            {
                return;
            }
            string path = pathProvider._xxxx_x__x_x__x_x__xx__(Brain.____xxx______x_xx______x);
            // The view's state object is changed in place before it is serialized, so the view
            // sees the focus and history fields set here.
            __x_xxx___x____x__xx_xxx.__xx__x__xxx__xxxx__x_x_ viewState = this.View.__xx_xxxx_x___xxx_xxx_xx;
            viewState.FocusedItemId = this.View._x__xxxx_x_xx___xxx_x_.Id;
            viewState.FocusedItemType = this.View._x__xxxx_x_xx___xxx_x_.___x___xxx___xx_xx_x_x_;
            viewState.ActiveThoughtId = this.View.___x_xxx_xxx_x_____x__x_;
            // The past thought ids from History are saved so LoadViewState can restore them with
            // the rest of the state.
            viewState.PastThoughtIds = this.History.___xx_x____xxx_xxxx_x_x();
            try
            {
                string json = JsonConvert.SerializeObject(viewState);
                // WriteAllText replaces the whole file on each save.
                File.WriteAllText(path, json);
            }
            catch (Exception ex)
            {
                // Save failures are logged and swallowed, so callers cannot tell whether the state
                // was written.
                Logger.__xx_xx_xx_x__xxxx__x(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Unscramble("\u000C(4;\u0015\u0018\u001A\u0015ï¨ì÷èÃÃÆ\u0099·¯§¹¹Ã\u0099\u0094\u008Aifb|fJDV\u0018o*(,\u000B\u0007\u001B\u0003\u001E\rñéýîôÛÊÄî°ª¦¼À", "é^ç\u0019FæZg\u0094") + path + Unscramble("\u000E", "$\u001D\u0081k×Á") + $"{ex}", Array.Empty<object>()), 327);
            }
        }
    }
}
