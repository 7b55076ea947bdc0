/*
 * Holds the state for one loaded entry. Each instance gets a fresh Guid, stores its collaborators
 * and registers itself with the registry. ____x__x_x___xxx__xx_x then binds it to an entry
 * resolved through that registry and hands it to the view. Most read-only properties reach through
 * __x__x___xxxxxxx____xxxx and yield null or Guid.Empty until that load has run. Link building
 * turns an item's ids and name into a URL-encoded path, with a shorter form for items of the
 * loaded entry. State is kept as JSON at a path derived from the entry id:
 * _x_x________xx___xx__xxx reads and applies it, and __xxxxxxxx_xxx__x_ writes the view's focus
 * and history back to the same file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    public partial class __x_xxx____xx_x_x__x_xxx
    {
        /// <summary>
        /// Static, so one logger is shared by every instance of the class.
        /// </summary>
        private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger ___xxx____xx_x_xxx____;

        /// <summary>
        /// The three bytes of the UTF-8 byte order mark (EF BB BF).
        /// </summary>
        private byte[] __xx_xxx_x___xxxx_x_x__ = new byte[] { 239, 187, 191 };
        private readonly WelreLio.___xx_xxx_________xx_x__._xx_x_xx_x_x_xx____xxxx ____xxxx__x_x_x__x___x;

        private readonly _x_x__xx_xx_xxxxx_xxxxx_ _x___x_____xx_x_xx_xxxx;

        private readonly _x_xxx_x__x_____xx__xxx _xxx____x__xxxxx_xx_x_x_;

        private readonly WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IFilePathResolver __xx____xxx__xxx_____x;

        private readonly _xx_x_xx_x_xx___xxx__x_x _x___xx_xx______x_xxxxx_;

        private readonly __xx__x_x_xxx___x______ __x_xxx_xx__xx_x_x_xx_;

        private readonly _x____________x_xx_x_x_ _x_xx__x____xxxx__x_x__x;

        private readonly WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x __x_x___xxxx_xxxx__x___;

        private object _xx__x_x_x___xx__x_xxx__ = new object();

        private object _______xxx__x_x___xx__xx = new object();

        private readonly WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IBrainFilePathResolverFactory _xxxxx__xx____x_x_xxx_xx;

        private readonly WelreLio.___xx_xxx_________xx_x__.__x_xx___x_x__x__xxx_._xx__xxx_x_xx__xxx_____x _x_x_x_x_xxxx_x_____x_x;

        private readonly _x_x__x_xx_xxx__xxxxxxxx _xx_xx__xxxxxxxxxxxxx___;

        private System.Collections.Generic.Dictionary<Guid, DateTime> _xxxxxxx_x_xxx__x_x_x_x_ = new Dictionary<Guid, DateTime>();
        /// <summary>
        /// Maximum number of characters of a name kept when building a link slug in
        /// _x__xx_x___xx__xx_x_xxxx.
        /// </summary>
        private const int _xx_x____xxxxx_x_xx__xxx = 75;

        private const int __x_x__x_xx_x__xxx__x__x = 8;

        private static readonly WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx[] _xx__x_xx__xxxx_x_xxxxxx;

        private static readonly Regex ___x__xx__x_xxxxxxxxxxxx = new Regex(___xx_xx_xx__xx_xxxxx_("ò®Ýº\u008C¥¶¬©®×¢½", "»\u009dÉÏåÑ\u008B±Á½\u0096¸·¦"));

        public static readonly string __x_x_xxx_xx_xx_x_xxxxxx;

        public const string _xx_x_xxx_x_xx__xx__xxx_ = null;

        public static readonly string ___xxx___xx_xxx_xxxxxxx;

        public static readonly string __x___xx_xx___xxxx_x_x_;

        public static readonly string __x_________xx__x__x_xxx;

        public static readonly string _x_x___x___xx__x__x_x___;

        private const bool ___x___x____x = true;

        public static EventHandler<WelreLio._xxxxx_____xx_xx__x_xxxx.__xx_xx_x__x___xx___x__x._x_x_x_xx_xxxxxx_xx_xx> ___xxxxx_x_xxx_x_x______;

        public event EventHandler<_______xxx__xx_x_xx_xx> _x_xxxx_x_xx_xxxxx__xx_;

        private void _x_x_xxx_x__xxxxx___x__(_______xxx__xx_x_xx_xx e)
        {
            if (_x_xxxx_x_xx_xxxxx__xx_ != null)
            {
                _x_xxxx_x_xx_xxxxx__xx_(this, e);
            }
        }

        /// <summary>
        /// Transforms text character by character with a keystream derived from the key. Because
        /// XOR is its own inverse, applying it again with the same key gives back the input.
        /// </summary>
        private static string ___xx_xx_xx__xx_xxxxx_(string text, string key)
        {
            // The seed is the sum of the key's first four characters, truncated to 16 bits by the
            // char cast, so a key needs at least four characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // % binds tighter than ^, so each character is XORed with (seed + 7·i) mod 255.
                // For example, a seed of 300 gives 45 at position 0 and 52 at position 1.
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }

        public event EventHandler<_xxxxxx_xxx_x_x__x__x__x> ____x_xx_x____x__x___xx_;

        private void _____x__x______x_xx_x(_xxxxxx_xxx_x_x__x__x__x e)
        {
            this.____x_xx_x____x__x___xx_?.Invoke(this, e);
        }

        public event EventHandler _x_xx_xxx__xxx__xx_xxx__;

        private void _x_xxx___x_x_xx___x__xxx(EventArgs e)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            EventHandler handler = _x_xx_xxx__xxx__xx_xxx__;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public Guid ____xx_____xxxx_x_x_____
        {
            get;
            private set;
        }

        public WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__._x__xxx_x_xxx__x__x_x_x_ _x__x__xxxx__xx__xx____x
        {
            get;
            private set;
        }

        public WelreLio._xxxxx_____xx_xx__x_xxxx._x___xx_x_xxxxxx____xx_._x_xxxxxxx_x_____x__xxx_ _x_x__x_x_x_x___x___
        {
            get;
            private set;
        }

        public _x__x__x_xxx_x_x_xx_xxx_ __x__x___xxxxxxx____xxxx
        {
            get;
            private set;
        }

        /// <summary>
        /// Null until a load has set __x__x___xxxxxxx____xxxx, so callers must check before
        /// dereferencing.
        /// </summary>
        public ___xxx_xx___x__x____xx_x _xxx_x_____xxxx_x__xx_xx
        {
            get
            {
                if (__x__x___xxxxxxx____xxxx != null)
                {
                    return __x__x___xxxxxxx____xxxx.____x__xxxx_xxxxx_____x_;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns Guid.Empty before any load, which is the value compared against item.BrainId
        /// when links are built.
        /// </summary>
        public Guid __x_x_xxxx_xxx_xx__x_xx
        {
            get
            {
                if (__x__x___xxxxxxx____xxxx == null)
                {
                    return Guid.Empty;
                }
                return __x__x___xxxxxxx____xxxx.____x__xxxx_xxxxx_____x_._x_x__x____xx_xx__xx_xxx;
            }
        }

        /// <summary>
        /// Dereferences __x__x___xxxxxxx____xxxx without a check, so it may only be read after a
        /// load has set it.
        /// </summary>
        private WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx_xx_x_xxxxx_xxx_x.__xxxxxxx__x__xx____xx_x ____xx_xxxx_x_x_x_____xx => __x__x___xxxxxxx____xxxx.____x__xxxx_xxxxx_____x_.___x_x__x___xxxxxxx_;

        public __x__x_x__xxxx__xx__xxxx _x_x_xxxxx__x_x_x_xx___
        {
            get;
            set;
        }

        public _xxx_xx___x__x_x_xx__xxx _xxx_x_x_____x__xxx_x_xx
        {
            get;
            set;
        }

        public string _x__x_x__xx_x_xx_x__x_
        {
            get;
            set;
        }

        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_._xxx_x______xxx__xx__xx_ _xxx__xx__x___xx______x_
        {
            get;
            private set;
        }

        /// <summary>
        /// Passes through null when _xxx__xx__x___xx______x_ has not been set.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x _xxx_____xx___x_xxx_xx__
        {
            get
            {
                if (_xxx__xx__x___xx______x_ == null)
                {
                    return null;
                }
                return _xxx__xx__x___xx______x_._xx_xxx___xx__xx_x_xxx_x;
            }
        }

        public WelreLio.___xx_xxx_________xx_x__._xx_x__xxx______xxx__xx_ _x__xxxx_x__xxx_x_xx___x
        {
            get
            {
                if (__x__x___xxxxxxx____xxxx != null)
                {
                    return __x__x___xxxxxxx____xxxx._x_xxx__x_xx_x___xx_xx_;
                }
                return null;
            }
        }

        #region UpdateTabName

        public UpdateTabNameHandler ________xxx_x_________x_;

        /// <summary>
        /// Passes a member of the loaded entry to the subscribed tab-name handler, if there is one.
        /// </summary>
        private void _xx_xxx_x_x_xx_x______()
        {
            if (________xxx_x_________x_ != null)
            {
                ________xxx_x_________x_(_xxx_x_____xxxx_x__xx_xx._x_xx____x_xx____x_____x);
            }
        }

        /// <summary>
        /// Capitalizes one word. Empty returns as is and a single character is upper-cased. An
        /// all-upper word is folded to title case ("ABC" becomes "Abc"). Any other word only gets
        /// its first letter raised ("hello" becomes "Hello", "mIxed" becomes "MIxed").
        /// </summary>
        private static string _xxx_x__xxx___x___xxxxx_(string word)
        {
            if (word.Length < 1)
            {
                return word;
            }
            if (word.Length == 1)
            {
                return word.ToUpper();
            }
            if (word.ToUpper().Equals(word))
            {
                return word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1).ToLower();
            }
            return word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1);
        }

        public static string _x__xx_x___xx__xx_x_xxxx(string text)
        {
            // Truncation comes before filtering, so a 100-character name is cut to its first 75
            // characters and may shrink further in the next step.
            text = text.Substring(0, Math.Min(text.Length, _xx_x____xxxxx_x_xx__xxx));
            // char.IsLetterOrDigit accepts Unicode letters, so accented letters survive here and
            // are percent-escaped by the URL encoding at the end.
            text = new string(text.Where((char c) => char.IsLetterOrDigit(c) || c == ' ').ToArray());
            // Splits on the characters of the decoded separator string. Adjacent separators yield
            // empty entries, which the capitalizer returns unchanged and which add nothing when
            // joined.
            string[] array = text.Split(___xx_xx_xx__xx_xxxxx_("\u0093", "qê5\"ø·Dû").ToCharArray());
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = _xxx_x__xxx___x___xxxxx_(array[i]);
            }
            // Joining with no separator runs the capitalized words together into one token.
            text = string.Join("", array);
            return WebUtility.UrlEncode(text);
        }

        /// <summary>
        /// Builds a link path for an item, ending in its id followed by a URL-encoded slug of its
        /// name.
        /// </summary>
        public string __x_x__xxx____xxxxx_x(WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x item, string linkPrefix, bool forceFullLink = false)
        {
            // Items belonging to the currently loaded entry get the short form unless
            // forceFullLink is set. Before any load the current id is Guid.Empty, so only an item
            // with an empty BrainId matches.
            if (!forceFullLink && item.BrainId == __x_x_xxxx_xxx_xx__x_xx)
            {
                return WelreLio.___xx_xxx_________xx_x__._xxx_x_xx_____xxx_xx_xxx._x__xxx_x__xx_____x_xxx_ + WelreLio._xxx__xxx__xx__x__x_xxxx._xx_xx_xx_xxxx_x___xx__._xxxxx_xx_xxx__xx_x_x_xx(item.Id) + "/" + _x__xx_x___xx__xx_x_xxxx(item.__x_x_xxx___x_x___x__x__);
            }
            // Without a prefix the full form cannot be built, so the problem is logged and an
            // empty string is returned instead of throwing.
            if (linkPrefix == null)
            {
                ___xxx____xx_x_xxx____._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("¼\u0099kbLg}JDePP3*</.\0\u001E\u001C+×À³ÿÙØÊÕÉ¡¯ò¸À\u0095\u008B\u0098\u0093pnZvSS\u000ESS1j!9,\u0012\u0008T\u000FêæåðöÑ\u008CßÓ¯£ï°¯\u008B\u0086Ò\u0096u`jd=FYSP.", "{%@\u0011\u0095\r~:"), Array.Empty<object>()), 133);
                return "";
            }
            // Full form: base constant, prefix, decoded separator, converted BrainId, decoded
            // separator, converted item Id, then "/" and the slug.
            return WelreLio.___xx_xxx_________xx_x__._xxx_x_xx_____xxx_xx_xxx._x__xxx_x__xx_____x_xxx_ + linkPrefix + ___xx_xx_xx__xx_xxxxx_("×", "") + WelreLio._xxx__xxx__xx__x__x_xxxx._xx_xx_xx_xxxx_x___xx__._xxxxx_xx_xxx__xx_x_x_xx(item.BrainId) + ___xx_xx_xx__xx_xxxxx_("Æ", "") + WelreLio._xxx__xxx__xx__x__x_xxxx._xx_xx_xx_xxxx_x___xx__._xxxxx_xx_xxx__xx_x_x_xx(item.Id) + "/" + _x__xx_x___xx__xx_x_xxxx(item.__x_x_xxx___x_x___x__x__);
        }

        public bool __x___x__xxxx__x____x_xx { get; private set; }

        #endregion

        #region UpdateTabBrainStatus
        public UpdateTabBrainStatusHandler _xxxxxx_x_____x_x__x__x;

        /// <summary>
        /// Passes a member of the loaded entry to the subscribed status handler, if any.
        /// </summary>
        public void _x_x__xx_xx___xx___xxx_x()
        {
            if (_xxxxxx_x_____x_x__x__x != null)
            {
                _xxxxxx_x_____x_x__x__x(_xxx_x_____xxxx_x__xx_xx._xxx_x___xxxxx__x_x_x__);
            }
        }

        #endregion
        
        public bool __xxxxx_x_xx_x_x______xx { get; private set; }

        public double _x_x_xxx__x_xxx_______x_ { get; set; }

        #region Constructor
        public __x_xxx____xx_x_x__x_xxx(WelreLio.___xx_xxx_________xx_x__._xx_x_xx_x_x_xx____xxxx brainService, _x_x__xx_xx_xxxxx_xxxxx_ registry, _x_xxx_x__x_____xx__xxx settingsSource, WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IFilePathResolver fileService, _xx_x_xx_x_xx___xxx__x_x statePathProvider, WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__._x__xxx_x_xxx__x__x_x_x_ view, WelreLio._xxxxx_____xx_xx__x_xxxx._x___xx_x_xxxxxx____xx_._x_xxxxxxx_x_____x__xxx_ output, __xx__x_x_xxx___x______ messageService, _x____________x_xx_x_x_ telemetry, WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x input, WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IBrainFilePathResolverFactory pathResolverFactory, WelreLio.___xx_xxx_________xx_x__.__x_xx___x_x__x__xxx_._xx__xxx_x_xx__xxx_____x settingsWriter, _x_x__x_xx_xxx__xxxxxxxx runner)
        {
            // Each instance gets its own identity, which is logged on every load.
            ____xx_____xxxx_x_x_____ = Guid.NewGuid();
            ____xxxx__x_x_x__x___x = brainService;
            _x___x_____xx_x_xx_xxxx = registry;
            _xxx____x__xxxxx_xx_x_x_ = settingsSource;
            __xx____xxx__xxx_____x = fileService;
            _x___xx_xx______x_xxxxx_ = statePathProvider;
            __x_xxx_xx__xx_x_x_xx_ = messageService;
            _x_xx__x____xxxx__x_x__x = telemetry;
            _x__x__xxxx__xx__xx____x = view;
            _x_x__x_x_x_x___x___ = output;
            __x_x___xxxx_xxxx__x___ = input;
            _xxxxx__xx____x_x_xxx_xx = pathResolverFactory;
            _x_x_x_x_xxxx_x_____x_x = settingsWriter;
            _xx_xx__xxxxxxxxxxxxx___ = runner;
            // Registration comes after every field is assigned, so the registry never sees a
            // partly built instance.
            registry.__xxxx_xxx_x__x_xxxxxx_(this);
        }

        #endregion

        #region Load

        /// <summary>
        /// Binds this instance to an entry; the view is told only after the entry has been
        /// resolved.
        /// </summary>
        public void ____x__x_x___xxx__xx_x(___xxx_xx___x__x____xx_x brainEntry)
        {
            // Both per-load objects are created fresh, so anything held from a previous load is
            // dropped; the second one receives this instance.
            _x_x_xxxxx__x_x_x_xx___ = new __x__x_x__xxxx__xx__xxxx();
            _xxx_x_x_____x__xxx_x_xx = new _xxx_xx___x__x_x_xx__xxx(this);
            // The log records this instance's id together with the entry's id.
            ___xxx____xx_x_xxx____.___xxx__xxxx__xxx____xxx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("ó¯¡»¿¼\u0088\u0082\u0088\u0090oo/ToEB\\z/):0$\u0017B\nH\u0002¯\u00ADÖéÃÀÞþÚí·â§È", "\\/õ9\u0082\u0017"), new object[] { ____xx_____xxxx_x_x_____, brainEntry._x_x__x____xx_xx__xx_xxx }), 225);
            // The registry maps the entry to the object that most read-only properties of this
            // class reach through.
            __x__x___xxxxxxx____xxxx = _x___x_____xx_x_xx_xxxx._xxx__x__x_xxx__x__xxxxx(brainEntry);
            // The follow-up step runs only when the entry's settings flag is true and the member
            // it needs is present.
            if (brainEntry._xx_x_x_xx__x_x__x_xx__x._____x__xxxxx__x____ && brainEntry.__xx_x_x_xxx_____x___xxx != null)
            {
                __xx__x___xx_xx__xxxxx(brainEntry.__xx_x_x_xxx_____x___xxx);
            }
            // A view is optional; without one the load still completes.
            if (_x__x__xxxx__xx__xx____x != null)
            {
                _x__x__xxxx__xx__xx____x.___x_____xxxx_x__x___xxx(this);
            }
        }

        /// <summary>
        /// Brings the two stored version settings up to the requested values, writing only when
        /// something differs.
        /// </summary>
        public void __x_x_x__x__xxxx_xxxx_xx(string version, string irregularsVersion)
        {
            // When the settings flag is off, nothing is read or written.
            if (!_xxx_x_____xxxx_x__xx_xx._xx_x_x_xx__x_x__x_xx__x._____x__xxxxx__x____)
            {
                return;
            }
            // Reads the currently stored version texts for the loaded entry from the settings
            // source.
            _xxx____x__xxxxx_xx_x_x_._x_xxxxxxxxx__x_xxx_____(_xxx_x_____xxxx_x__xx_xx.__x___x_xx_x_x__xxxxx__, _xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, out string currentVersionText, out string currentIrregularsText);
            // Text that does not parse is replaced by a fixed fallback Version, so the comparisons
            // below always have two values.
            if (!Version.TryParse(currentVersionText, out Version currentVersion))
            {
                currentVersion = new Version(___xx_xx_xx__xx_xxxxx_("", "Ü¸´TÀÎ¨Ö"));
            }
            if (!Version.TryParse(currentIrregularsText, out Version currentIrregulars))
            {
                currentIrregulars = new Version(___xx_xx_xx__xx_xxxxx_("", "\u0013~Ð¸hýF(\u007Fðc"));
            }
            if (!Version.TryParse(version, out Version requestedVersion))
            {
                requestedVersion = new Version(___xx_xx_xx__xx_xxxxx_("BW°©¾»¬", ""));
            }
            if (!Version.TryParse(irregularsVersion, out Version requestedIrregulars))
            {
                requestedIrregulars = new Version(___xx_xx_xx__xx_xxxxx_("", "\u0082¨ªDdRÛV7\u0099"));
            }
            // A lower request is replaced by the stored text. With 2.1 stored and 1.5 requested,
            // "2.1" is what gets written; with 3.0 requested, "3.0" is written.
            if (requestedVersion < currentVersion)
            {
                version = currentVersionText;
            }
            if (requestedIrregulars < currentIrregulars)
            {
                irregularsVersion = currentIrregularsText;
            }
            // When both pairs compare equal, the settings are neither touched nor saved.
            if (requestedVersion != currentVersion || requestedIrregulars != currentIrregulars)
            {
                List<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.__xxxxxxx_xx__xx_x_xxx> settings = ___xxxx___xx__x__xxx__xx()._x_xxxxxx_x__x___xxx;
                if (requestedVersion != currentVersion)
                {
                    ___x______________x(settings, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.BrainSettingKey.Version, version);
                }
                if (requestedIrregulars != currentIrregulars)
                {
                    ___x______________x(settings, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.BrainSettingKey.IrregularsVersion, irregularsVersion);
                }
                // One save covers either or both changes made above.
                _x_x_x_x_xxxx_x_____x_x._____xxxxx_xxx_x_x_xx(_xxx_x_____xxxx_x__xx_xx._xx_x_x_xx__x_x__x_xx__x);
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Restores saved state from the JSON file for the loaded entry, applying null when no
        /// usable state exists.
        /// </summary>
        public void _x_x________xx___xx__xxx()
        {
            // The same path is used by __xxxxxxxx_xxx__x_, so what is written there is what is
            // read back here.
            string statePath = _x___xx_xx______x_xxxxx_.___xxxx___x_xxxxxx_xxxx_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx);
            WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__._x____x_x_x_x_x_xxxx__ saveLoadInformation = null;
            // Kept outside the try so the raw file text can be logged later if applying fails.
            string text = null;
            if (File.Exists(statePath))
            {
                try
                {
                    text = File.ReadAllText(statePath);
                    saveLoadInformation = JsonConvert.DeserializeObject<WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__._x____x_x_x_x_x_xxxx__>(text);
                }
                catch (Exception ex)
                {
                    // A read or parse failure is logged and swallowed, leaving saveLoadInformation
                    // null so the apply step runs with no saved state.
                    ___xxx____xx_x_xxx____.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("%\u001F\r\u0010\u000C÷ãþö¿ÅÌÁÜª½ð\u00A0¶\u008C\u0080\u0096ÚflcrlLM_S;!!1}4\u0007\u0017\u0001ÐâüæõÐÞÔÖË\u0093¾±©±\u009D\u0091\u0083\u009B&", "ÂÁ¯ß\u00817Þ{÷å") + statePath + ___xx_xx_xx__xx_xxxxx_("ê", "*Õ?\u008B!Î_") + $"{ex}", Array.Empty<object>()), 288);
                }
            }
            try
            {
                // Applies the state, or null when the file was missing or unreadable.
                __xxx__xx__x_xxx_x_x_x_x(saveLoadInformation);
            }
            catch (Exception ex2)
            {
                // The log carries both the exception and the raw file text behind the failed
                // state.
                ___xxx____xx_x_xxx____._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("·\u0081bm\u007FbtKE\u0012Z!2)=(C\u0003\u001FX>öýøâòÅÕÏí±\u00AD§¿ÛÈ", "6IÈª\u0084\u0014ÖúñÐXw") + $"{ex2}" + ___xx_xx_xx__xx_xxxxx_("", "P\u009E@]úF") + text, Array.Empty<object>()), 295);
                // When saved state caused the failure, one retry is made without it. If that retry
                // also throws, the exception leaves this method.
                if (saveLoadInformation != null)
                {
                    ___xxx____xx_x_xxx____._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("ÔèàéÛÀÞÐ\u009E²¥§²Á\u0098\u0083\u0093\u0085VxrnD\u0008NE\u001D*>>5", "\u0014C\u0089¥µ,¥"), Array.Empty<object>()), 297);
                    __xxx__xx__x_xxx_x_x_x_x(null);
                }
                else
                {
                    ___xxx____xx_x_xxx____._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("ØÐ×ÂÌì¯¯©\u008B«\u0087\u0099\u0091Ûwbc}h\u0006HLX'9$>1\u000BL\u0004\u0013õà¯æñÁÓáÍ¡³«õ²\u0096\u0086\u009DÔ sfgsTC__", "« \u00976³)´È?Ì\u0011É"), Array.Empty<object>()), 300);
                    // A failure with no saved state has no fallback, so it is rethrown with its
                    // original stack trace.
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes the view's current focus and thought history to the entry's JSON state file.
        /// </summary>
        public void __xxxxxxxx_xxx__x_()
        {
            // Needs both a view and a focused item; otherwise nothing is written.
            if (_x__x__xxxx__xx__xx____x == null || _x__x__xxxx__xx__xx____x._xx__x_xxx_x_xx__xxx____ == null)
            {
                return;
            }
            string path = _x___xx_xx______x_xxxxx_.___xxxx___x_xxxxxx_xxxx_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx);
            // Takes the view's state object and overwrites four of its fields in place, so the
            // view sees the updated values too.
            WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__._x____x_x_x_x_x_xxxx__ brainFileSaveLoadInformation = _x__x__xxxx__xx__xx____x._xx__x__x_xxxx__x_xxxxx_;
            brainFileSaveLoadInformation.FocusedItemId = _x__x__xxxx__xx__xx____x._xx__x_xxx_x_xx__xxx____.Id;
            brainFileSaveLoadInformation.FocusedItemType = _x__x__xxxx__xx__xx____x._xx__x_xxx_x_xx__xxx____.__xx___x______x_xxx___x;
            brainFileSaveLoadInformation.ActiveThoughtId = _x__x__xxxx__xx__xx____x.__xx_xx_xxxx__xxxxx___x_;
            // The list of past thought ids comes from the object created during load.
            brainFileSaveLoadInformation.PastThoughtIds = _x_x_xxxxx__x_x_x_xx___._xx_______x___xx____x_();
            try
            {
                string value = JsonConvert.SerializeObject((object)brainFileSaveLoadInformation);
                // WriteAllText replaces any existing file with the serialized state.
                File.WriteAllText(path, value);
            }
            catch (Exception ex)
            {
                // Write failures are only logged, so a failed save leaves the previous file as it
                // was.
                ___xxx____xx_x_xxx____.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("", "fV\u0018ñxÚ\u0082") + path + ___xx_xx_xx__xx_xxxxx_("Æ", "±q¼Ê¨ª¸Ê") + $"{ex}", Array.Empty<object>()), 327);
            }
        }
        #endregion
    }
}
