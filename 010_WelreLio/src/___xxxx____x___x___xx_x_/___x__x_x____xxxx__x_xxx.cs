/*
 * Holds the shared base state for an open brain context: static paths, patterns and alias tables
 * built from strings decoded at type initialization, the services injected through the
 * constructor, and session-derived properties such as Brain, BrainId and CurrentState.
 * Construction registers the instance with the BrainContextRegistry. OpenBrain delegates to an
 * abstract open hook, and if that hook fails it unregisters the instance and rethrows. Link
 * building goes from the instance GetUrl through a private overload that picks a local scheme link
 * for items in the current brain or a server link otherwise, with ToSlug and Capitalize building
 * the title suffix. Events are raised through small helpers that read each delegate once before
 * invoking it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___._x_x_xxx_xxx_x__x_x_xxxx_.___xxx__x_xxxxxxxx;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_xx___x__x_x__x_xxxx__.___x__xxxx_x____xxxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x__x___xxx__xxxxx_x;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x__x___xxx__xxxxx_x._____xx_xxx_xxx_x;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x__x___xxx__xxxxx_x._x__xx_x__xx_x__xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x__x___xxx__xxxxx_x._x__xxx___xx___x_x_x_.___x__xxx_xxx___xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__._xxxxxx_xxx_x_x_xxxxx;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__x_x__xxx____x___x____xx_xxx__xxx____x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__x_x_x__xx___x_x_x__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx_x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x._x_x___xxx_xxxx_xxx__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x._xxxxxxx_x_x___xxx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx___xx___x____x__xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x_x__x___x__xx__x_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x__x__x_xx_x;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x_xx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xxxxx__x_x_xx_xx_x;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x__xx_x__x;
using WelreLio.___xxxx____x___x___xx_x_._xx_x_xx_xxx___xx__x_x_x;
using WelreLio.___xxxx____x___x___xx_x_._xx_x_xx_xxx___xx__x_x_x._x__x_xx_xxxxxxxx_x__;
using WelreLio.___xxxx____x___x___xx_x_._xx_x_xx_xxx___xx__x_x_x.__xx___xx_____x_x_x_x;
using WelreLio.___xxxx____x___x___xx_x_.IAttachmentServices;
using WelreLio.___xxxx____x___x___xx_x_.IAttachmentServices._xx_x_xxx_x_x_x___x_xx_x;
using WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_;
using WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.___x___x_xxx__x__;
using WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.__x__x_xx__xx_x_x;
using WelreLio.___xxxx____x___x___xx_x_.___x_xxx_x___xxxx_____x;
using WelreLio.___xxxx____x___x___xx_x_.__x__x_xx__x___x_x__xx__;
using WelreLio.___xxxx____x___x___xx_x_.__xxx___x_x_xxx__xx_x_xx_x;
using WelreLio.__xx_xx_xxxx___xxx_x_x__;
using WelreLio.__xx_xx_xxxx___xxx_x_x__.__x___xxxx___xx___xx_;
using WelreLio.__xx_xx_xxxx___xxx_x_x__._xxxx_x_xx___x___x_x__xx___xxxxx_x;
using ___x___x___x_____x_xx_x_ = WelreLio.___xxxx____x___x___xx_x_.__x__x_xx__x___x_x__xx__.ImportRequest;
using ____x_xx_x__xx__xx_xxx_x = WelreLio.___xxxx____x___x___xx_x_.__xxx___x_x_xxx__xx_x_xx_x.AttachmentsChangedEventArgs;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    public abstract partial class ___x__x_x____xxxx__x_xxx
    {
        /// <summary>
        /// RootPath falls back to this when the environment variable named by RootPathVariable is
        /// not set. It must stay above RootPath: static readonly fields initialize in textual
        /// order, and if it came later RootPath would read it while it is still null.
        /// </summary>
        public static readonly string DefaultRootPath =
            Decode("", "\u008Cà¸\u0081'ÿY");

        public const string NoValue = null;

        private static readonly string RootPathVariable =
            Decode("", "Cj[ÃÚ³&F");

        /// <summary>
        /// Read once, at type initialization, so changing the environment variable later has no
        /// effect on RootPath, LogFolder or LogFilePath.
        /// </summary>
        private static readonly string RootPath =
            Environment.GetEnvironmentVariable(RootPathVariable) ?? DefaultRootPath;

        /// <summary>
        /// Built with backslash separators and a trailing backslash, so LogFilePath can append the
        /// file name directly without adding another separator.
        /// </summary>
        public static readonly string LogFolder =
            $@"{RootPath}\{Decode("", "\u0088ÛÄUÖØó&=ï<")}\";

        public static readonly string LogFilePath =
            $@"{LogFolder}{Decode("", "l²\u0016vdü,#Â%{\u000F((!¶")}.log";

        private const int FirstLimit = 100;

        private const int SecondLimit = 100;

        /// <summary>
        /// Kept as a pattern string rather than a Regex, so that PrimaryRegex can compile a fresh
        /// instance on each read.
        /// </summary>
        private static readonly string PrimaryPattern =
            Decode("", "eV\u0096áäCâFó¹XyÞØ¯³ .Ab<Ö/¡>Î«¡n: ,b8¿Ü.8«\u0088È« ;Í<Å/<Ý>Å/p!<:Àö");

        private static readonly string SecondaryPattern =
            Decode("", "ÙjÉ#É,;öö\u0002?£(\u0090÷Äâ\t^I;Ô<ð[·8\u0011ðX@!Ò¿Ì§@ à\u0002/?\u0013öö\u0002?%{\u000Bý]\u0010Áõ");

        /// <summary>
        /// Maps each of three keys to its alias strings; one key has two aliases and the others
        /// have one each. A collection initializer calls Add, so two keys that decode to the same
        /// string would throw during type initialization and make every static member of the class
        /// unusable.
        /// </summary>
        public static readonly Dictionary<string, string[]> KeyAliases = new Dictionary<string, string[]>
        {
            {
                Decode("", "\u0082²]|®/g"),
                new string[1]
                {
                    Decode("", "m«ù\u0088÷&ó7\u0005:¹È")
                }
            },
            {
                Decode("", "\u0005ÌÿÏá\u009E«Ù"),
                new string[2]
                {
                    Decode("", "Ú¯Êms¸\u0017å\u001E'\r\u0011ÐN"),
                    Decode("", "\u0018ÔïYò»Ô\u009B·\u007F\\EË/")
                }
            },
            {
                Decode("", "4÷ 1õ\u009FæÏv"),
                new string[1]
                {
                    Decode("", "î\u001Dç/º¼òYúÛ¡p+Å¦")
                }
            }
        };

        protected readonly BrainContextRegistry Registry;

        public Guid InstanceId { get; private set; }

        public UpdateTabNameHandler UpdateTabName;
        public UpdateTabBrainStatusHandler UpdateTabBrainStatus;
        public bool IsLoaded { get; private set; }

        public bool IsSyncing { get; private set; }

        public double Progress { get; set; }

        /// <summary>
        /// Eleven attachment kinds. Static readonly fixes the array reference but still lets
        /// derived classes write its elements.
        /// </summary>
        protected static readonly WelreLio.Core.Model.AttachmentType[] SupportedKinds =
        {
            WelreLio.Core.Model.AttachmentType.__xx___x__xxxx_x__xxxx____,
            WelreLio.Core.Model.AttachmentType.__xxx__x_xxxx__x___,
            WelreLio.Core.Model.AttachmentType.______xx____xxxx___x,
            WelreLio.Core.Model.AttachmentType.__xxxxx__x_x_xx_xx___,
            WelreLio.Core.Model.AttachmentType.__x_x__x_xxx_x_x_____,
            WelreLio.Core.Model.AttachmentType.__x______xxxx___xxx_x,
            WelreLio.Core.Model.AttachmentType.__xx_______x__x_xxxx_,
            WelreLio.Core.Model.AttachmentType.__xxxxx___xx_x__xx_x_,
            WelreLio.Core.Model.AttachmentType.________x__x_x__x___,
            WelreLio.Core.Model.AttachmentType.__x_______x__x__x___,
            WelreLio.Core.Model.AttachmentType.__x__xxx__x______x_x_
        };

        protected const bool DefaultFlag = true;

        protected readonly IUserInteraction UserInteraction;

        protected readonly IClientLogic ClientLogic;
        private readonly ISyncDataStore SyncDataStore;

        protected readonly WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x._xxxxx_x__xx___xxxx_ _xx__x_x__x____x__xxx___;

        private readonly ___xx___xxxxx_xxx_x_x Loader;

        /// <summary>
        /// ToSlug applies this cap before filtering, so the slug is built from at most the first 75
        /// input characters; URL encoding can make the final output longer than 75.
        /// </summary>
        private const int MaxSlugLength = 75;

        private readonly object EntryLock = new object();
        private readonly object LoadLock = new object();

        private readonly object StateLock = new object();

        private readonly Dictionary<Guid, DateTime> LastTouched = new Dictionary<Guid, DateTime>();

        protected readonly _x_xxx___x_x_xxx_xx_xx__ Host;

        protected readonly WelreLio.Core.IO.IBrainFilePathResolverFactory
            BrainFilePathResolverFactory;

        private readonly WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription __x_x_____xx_xx__x_x____;
        protected readonly WelreLio.Client.IFileSystemEventProcessor EventProcessor;

        private readonly WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______.ISettingsStore SettingsStore;

        protected readonly WelreLio.ISearcher Searcher;

        protected readonly WelreLio.Client.IActivationPreventer ActivationPreventer;

        protected string WorkingPath;

        /// <summary>
        /// Public and settable by any code. CurrentState applies it on every read while a session
        /// is open.
        /// </summary>
        public Func<WelreLio._xxxxxx__x_xxxxx__xxx__.__x_x_x_xxx_x__xxx__xx, WelreLio._xxxxxx__x_xxxxx__xxx__.__x_x_x_xxx_x__xxx__xx> StateTransform;

        /// <summary>
        /// Unlike PrimaryRegex and SecondaryRegex, this is one shared instance built once, and its
        /// options make matching case-insensitive.
        /// </summary>
        private static readonly Regex NameRegex =
            new Regex(Decode("\u001A", "ê<#p²u7J×^\u001Bô"),
                RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private const int PrefixLength = 8;

        /// <summary>
        /// A public static delegate field rather than an event, so any code can replace or invoke
        /// it, and every instance shares it.
        /// </summary>
        public static EventHandler<___x___x___x_____x_xx_x_> GlobalNotification;

        /// <summary>
        /// Each read constructs and compiles a new Regex from PrimaryPattern. A caller matching
        /// many strings should read the property once and reuse the returned instance rather than
        /// reading it per match.
        /// </summary>
        public static Regex PrimaryRegex
        {
            get
            {
                //Collection will be modified in multiple threads, so we don't want to use same regex
                return new Regex(PrimaryPattern, RegexOptions.Compiled);
            }
        }

        /// <summary>
        /// Each read builds a new compiled instance, just as PrimaryRegex does, but from
        /// SecondaryPattern.
        /// </summary>
        public static Regex SecondaryRegex
        {
            get
            {
                //Collection will be modified in multiple threads, so we don't want to use same regex
                return new Regex(SecondaryPattern, RegexOptions.Compiled);
            }
        }

        public event EventHandler<____x_xx_x__xx__xx_xxx_x> ItemEvent;

        /// <summary>
        /// The null-conditional call reads the handler list once, so a handler that unsubscribes
        /// concurrently cannot cause a null reference between the check and the call. Handlers run
        /// synchronously on the caller's thread.
        /// </summary>
        protected void _____x_xx______xx_xxx(____x_xx_x__xx__xx_xxx_x args)
        {
            ItemEvent?.Invoke(this, args);
        }

        /// <summary>
        /// Sums the first four key characters into a seed, which the char cast truncates to 16
        /// bits. It then XORs each data character with (seed + index * 7) % 255; modulo binds
        /// tighter than XOR, so every mask lies between 0 and 254. For a seed of 10, positions 0, 1
        /// and 2 use masks 10, 17 and 24. The output is as long as data, XOR makes a second pass
        /// with the same key restore the input, and a key shorter than four characters throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Example: for seed 300 at index 40 the mask is (300 + 280) % 255 = 70.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        public event EventHandler<___x___x___x_____x_xx_x_> Notification;

        private void OnNotification(___x___x___x_____x_xx_x_ args)
        {
            Notification?.Invoke(this, args);
        }

        public event EventHandler Changed;

        private void OnChanged(EventArgs args)
        {
            Changed?.Invoke(this, args);
        }

        /// <summary>
        /// Throws only when a handler is attached and no session is open. The null-conditional call
        /// skips evaluating Brain.Name when UpdateTabName is null, but otherwise Brain is null and
        /// reading Name fails.
        /// </summary>
        private void RaiseUpdateTabName()
        {
            UpdateTabName?.Invoke(Brain.Name);
        }

        /// <summary>
        /// Passes Brain as it is, so handlers receive null when no session is open.
        /// </summary>
        public void RaiseUpdateTabBrainStatus()
        {
            UpdateTabBrainStatus?.Invoke(Brain);
        }

        /// <summary>
        /// Empty input is returned unchanged and a single character is upper-cased. An all-upper
        /// word keeps only its first letter upper, so "NASA" becomes "Nasa". Any other word gets
        /// its first letter raised and the rest left alone, so "iPhone" becomes "IPhone".
        /// Digit-only words such as "42" pass the all-upper test and come back unchanged.
        /// </summary>
        private static string Capitalize(string word)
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
                return word.Substring(0, 1).ToUpper() +
                       word.Substring(1, word.Length - 1).ToLower();
            }

            return word.Substring(0, 1).ToUpper() +
                   word.Substring(1, word.Length - 1);
        }

        /// <summary>
        /// Truncates, keeps only letters, digits and spaces, splits on the decoded separator
        /// characters, capitalizes each piece, joins the pieces with no separator and URL-encodes
        /// the result. A null title throws at Substring. Adjacent separators produce empty pieces,
        /// which Capitalize returns unchanged and the join drops.
        /// </summary>
        public static string ToSlug(string title)
        {
            title = title.Substring(0, Math.Min(title.Length, MaxSlugLength));
            // Filtering runs after truncation, so removing punctuation does not make room for more
            // characters. char.IsLetterOrDigit also keeps non-ASCII letters.
            title = new string(title.Where(character => char.IsLetterOrDigit(character) || character == ' ').ToArray());
            string[] words = title.Split(Decode("}", "Ñg§|0\u001B\u0081q?\u0010Mg").ToCharArray());
            for (int index = 0; index < words.Length; index++)
            {
                words[index] = Capitalize(words[index]);
            }

            title = string.Join("", words);
            // Any spaces left after the split become '+', and non-ASCII letters become
            // percent-encoded sequences.
            return WebUtility.UrlEncode(title);
        }

        /// <summary>
        /// Passes this context's BrainId as the current brain, together with the item's BrainId and
        /// Id read through interface casts and the item's title field for the slug. An item from
        /// the open brain therefore gets a local link unless forceRemote is set.
        /// </summary>
        public string GetUrl(
            __x___x_x_xxx_x_xx_x item,
            string                                 serverUrl, bool forceRemote = false)
        {
            return GetUrl(BrainId,
                ((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IBrainEntity)item).BrainId,
                ((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)item).Id, item.___xx_x__xxxxxx_xxxxxxx,
                serverUrl, forceRemote);
        }

        /// <summary>
        /// Always produces the server form, because it passes forceRemote true, and the link has no
        /// slug because the title is null. With a null serverUrl it logs and returns an empty
        /// string.
        /// </summary>
        public static string GetUrl(Guid brainId, Guid itemId,
            string serverUrl)
        {
            return GetUrl(Guid.Empty, brainId, itemId, null,
                serverUrl, true);
        }

        /// <summary>
        /// With forceRemote false and brainId equal to currentBrainId, the link is the brain scheme
        /// plus the short item id. Otherwise it is the scheme, serverUrl, a fixed segment, the
        /// short brain id, another fixed segment and the short item id. A non-null title appends
        /// '/' and its slug in both forms. With no session open the instance caller passes
        /// Guid.Empty, so only an item whose BrainId is also Guid.Empty takes the local form.
        /// </summary>
        private static string GetUrl(Guid currentBrainId, Guid brainId,
            Guid itemId, string title,
            string serverUrl, bool forceRemote = false)
        {
            if (!forceRemote && brainId == currentBrainId)
            {
                return
                    $"{WelreLio._xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x.BrainUrlScheme}{WelreLio._x_xxxx___xx_xx_xx_x_.GuidHelpers.ToShortGuid(itemId)}{(title != null ? "/" + ToSlug(title) : "")}";
            }

            // This check comes after the local branch, so a missing server URL matters only for
            // links that leave the current brain.
            if (serverUrl == null)
            {
                Log.___xx_____xx__xx_x_xx_x_(
                    _x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("", "Æ:jÈzO\u001CS")));
                return "";
            }

            return
                $"{WelreLio._xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x.BrainUrlScheme}{serverUrl}{Decode("\"", "»v¬Öä{/'lódñJ£x³l¨BòÄ\u009BhÂ¤kgüç/ÄÏg~YÜÃ4òúÃ®ÑÔÈÞ¥²>r%wÃqÀs3ÏSÚ²9Lß¥+ÑÚ\u00874")}{WelreLio._x_xxxx___xx_xx_xx_x_.GuidHelpers.ToShortGuid(brainId)}{Decode("k", "\u009BJög×Pv§")}{WelreLio._x_xxxx___xx_xx_xx_x_.GuidHelpers.ToShortGuid(itemId)}{(title != null ? "/" + ToSlug(title) : "")}";
        }

        public WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.IAttachmentServices Context { get; private set; }

        public WelreLio.___xxxx____x___x___xx_x_._xx_x_xx_xxx___xx__x_x_x.IBrainView View { get; private set; }

        public OpenBrainSession Session { get; protected set; }

        public OpenBrainInfo Brain
        {
            get { return Session?.Brain; }
        }

        /// <summary>
        /// Returns Guid.Empty instead of throwing when no session is open, and the instance GetUrl
        /// passes that value on as the current brain id.
        /// </summary>
        public Guid BrainId
        {
            get
            {
                if (Session != null)
                {
                    return Session.Brain.Id;
                }

                return Guid.Empty;
            }
        }

        /// <summary>
        /// Unlike Brain and BrainId, this reads Session directly, so it throws
        /// NullReferenceException when no session is open.
        /// </summary>
        protected WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__.ClientBrainOperations BrainOperations
        {
            get { return Session.Brain.BrainOperations; }
        }

        public string SoftwareVersion { get; protected set; }

        public ActiveThoughtSelection ThoughtSelection { get; protected set; }

        public NavigationHistory _x___xx_xx_xx_xxxx_x_x_x { get; protected set; }

        protected WelreLio.Core.Model.Attachment CurrentObject { get; set; }

        public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx._x___x__xx_____x__x__xx_ Selection { get; private set; }

        public __x___x_x_xxx_x_xx_x __x_____x__x__x__xxx_xx_
        {
            get { return Selection?._x______xxx__xxx_x_; }
        }

        /// <summary>
        /// StateTransform runs on every read and its result is not cached, so any cost or side
        /// effect it has repeats each time. Without a session the transform is skipped and null is
        /// returned.
        /// </summary>
        public WelreLio._xxxxxx__x_xxxxx__xxx__.__x_x_x_xxx_x__xxx__xx CurrentState
        {
            get
            {
                if (Session == null)
                {
                    return null;
                }

                if (StateTransform != null)
                {
                    return StateTransform(Session.ClientState);
                }

                return Session.ClientState;
            }
        }

        /// <summary>
        /// Stores each dependency without null checks and assigns a fresh InstanceId. Registration
        /// is the last step of this base constructor, which runs before any derived constructor
        /// body. The registry therefore receives the instance while fields that a derived class
        /// sets in its own constructor are still unassigned.
        /// </summary>
        protected ___x__x_x____xxxx__x_xxx(IUserInteraction services, BrainContextRegistry registry,
            IClientLogic clientLogic, ISyncDataStore syncDataStore,
            WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x._xxxxx_x__xx___xxxx_ fileStore,
            ___xx___xxxxx_xxx_x_x loader,
            WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.IAttachmentServices context,
            WelreLio.___xxxx____x___x___xx_x_._xx_x_xx_xxx___xx__x_x_x.IBrainView options,
            WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription cache,
            WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______.ISettingsStore settingsStore,
            _x_xxx___x_x_xxx_xx_xx__ host, WelreLio.Client.IFileSystemEventProcessor fileSystemEventProcessor,
            WelreLio.Core.IO.IBrainFilePathResolverFactory brainFilePathResolverFactory,
            WelreLio.ISearcher searcher, WelreLio.Client.IActivationPreventer activationPreventer)
        {
            InstanceId = Guid.NewGuid();
            UserInteraction = services;
            Registry = registry;
            ClientLogic = clientLogic;
            SyncDataStore = syncDataStore;
            _xx__x_x__x____x__xxx___ = fileStore;
            Loader = loader;
            Context = context;
            View = options;
            __x_x_____xx_xx__x_x____ = cache;
            SettingsStore = settingsStore;
            Host = host;
            EventProcessor = fileSystemEventProcessor;
            BrainFilePathResolverFactory = brainFilePathResolverFactory;
            Searcher = searcher;
            ActivationPreventer = activationPreventer;
            registry.RegisterBrainContext(this);
        }

        /// <summary>
        /// OpenBrain wraps this override point, and any exception it throws leaves the instance
        /// unregistered from the registry.
        /// </summary>
        protected abstract void _x____xxx_x__x_x_xxxxx__(OpenBrainInfo settings,
            string path = null,
            bool readOnly = false);

        /// <summary>
        /// On failure this logs the brain id, SoftwareVersion and the full exception text, then
        /// unregisters the context. A null SoftwareVersion appears as empty text in the message.
        /// </summary>
        public void OpenBrain(OpenBrainInfo settings,
            string path = null, bool readOnly = false)
        {
            try
            {
                _x____xxx_x__x_x_xxxxx__(settings, path, readOnly);
            }
            catch (Exception exception)
            {
                Log.___xx_____xx__xx_x_xx_x_(
                    _x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                        Decode("\u0014&=3:\r\u0018\u0006\u001Còîàò¼áØÐÑÑæ©¡¾Â\u009D\u009F×\u009B~nqkV@_Y\u001E!9!3\u000F\u000FO?\u0013íÿ²ÿÏÕ\u008E", "ò{½\u0015\u000CGV\u0095Â7°") +
                        $"{settings.Id}" +
                        Decode("", "·Ì&\u0083_V") + SoftwareVersion + Decode("", "\u009AÙÅmÍ\u0082") + $"{exception}"));
                // Pairs with the RegisterBrainContext call made by the constructor. The bare throw
                // that follows rethrows with the original stack trace.
                Registry.UnregisterBrainContext(this, false);
                throw;
            }
        }

        /// <summary>
        /// Each call overwrites SoftwareVersion with the result of RandomString(3, 7);
        /// SoftwareVersion stays null until this is called.
        /// </summary>
        protected void InitSoftwareVersion()
        {
            SoftwareVersion = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.RandomString(3, 7);
        }

        public void UpdateRequiredVersions(string clientVersion, string formatVersion)
        {
            // Returns without reading or writing anything unless the access context flag is set.
            if (!Brain.AccessContext.___x_x___xx__xx__xxxx_)
            {
                return;
            }

            ClientLogic._x___x___xxx_x______xx_x(Brain.UserId, Brain.Id,
                out string storedClientVersion, out string storedFormatVersion);

            // A null or unparsable stored value falls back to a fixed default for comparison only.
            // If the requested version is lower than that default, the raw stored string is still
            // what gets written back.
            if (!Version.TryParse(storedClientVersion, out Version storedClient))
            {
                storedClient = new Version(Decode("bwPI^[L", ""));
            }

            if (!Version.TryParse(storedFormatVersion, out Version storedFormat))
            {
                storedFormat = new Version(Decode("VCDU²§\u00A0", "J\u00AD68É\u0013HÈ\u0011çãÒ"));
            }

            if (!Version.TryParse(clientVersion, out Version requestedClient))
            {
                requestedClient = new Version(Decode("Y^GPµ¢£", "Üõv .\u009B^"));
            }

            if (!Version.TryParse(formatVersion, out Version requestedFormat))
            {
                requestedFormat = new Version(Decode("\u008AïøáæóÔ", ",\u0083ò\u0018"));
            }

            // A requested version below the stored one is replaced by the stored string, so the
            // settings never move to a lower version. For example, stored 2.1 and requested 1.9
            // leaves clientVersion as "2.1".
            if (requestedClient < storedClient)
            {
                clientVersion = storedClientVersion;
            }

            if (requestedFormat < storedFormat)
            {
                formatVersion = storedFormatVersion;
            }

            // Inequality decides the write, not an increase. In the example above 1.9 differs from
            // 2.1, so "2.1" is written back unchanged, while stored 2.1 with requested 2.3 writes
            // "2.3". Version also compares component counts, so "2.1" and "2.1.0" count as
            // different.
            if (requestedClient != storedClient || requestedFormat != storedFormat)
            {
                if (requestedClient != storedClient)
                {
                    SetBrainSetting(WelreLio.Core.Model.BrainSettingKey.MinimumVersionRecommended, clientVersion);
                }

                if (requestedFormat != storedFormat)
                {
                    SetBrainSetting(WelreLio.Core.Model.BrainSettingKey.MinimumVersionRequired, formatVersion);
                }

                // Runs once after both settings have been set, and is skipped when neither version
                // differs.
                SettingsStore._x_x___xx______(Brain.AccessContext);
            }
        }

        /// <summary>
        /// The params modifier lets callers pass trailing strings one by one or as an array. When
        /// none are given, the override receives an empty array.
        /// </summary>
        public abstract WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult _x_x____x_x_x_x___xxxx__(string command,
            WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.ImportTarget request,
            Dictionary<string, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource> values,
            ImportConflictResolution options, bool silent,
            params string[] arguments);

        protected abstract WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult ___xx______x_x_x_xx__x_x(
            WelreLio.___xxxx____x___x___xx_x_.__x__x_xx__x___x_x__xx__.ImportRequest notification);

        public abstract WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientOperationResult _xxx______xx_xx_xx____x(
            Guid itemId);

        /// <summary>
        /// Overrides must assign both out values on every path, including early returns, as the
        /// language requires.
        /// </summary>
        protected abstract void _x_xx_xxxx_x_x__x_xxxx__(Guid itemId, string name,
            out string firstPath, out string secondPath);

        public abstract WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientOperationResult ___x__x__xx_x_x_xxx__x_(List<Guid> itemIds);

        protected abstract HashSet<string> ____xx__xxxxx__xxx_x__(Guid itemId);

        public abstract void _x__x_xxxx__xx__x_x_x_(Guid itemId,
            WelreLio.Core.Model.Attachment.SourceKind kind);
        /// <summary>
        /// A call through this base type with the argument omitted uses false, whatever default an
        /// override declares.
        /// </summary>
        public abstract string _x_x_xx_x__x__xxx(bool detailed = false);

        protected abstract void _xxx__x__xx_x__xx__xx_(bool active);
        protected abstract void _x____x_x_xxxx__x____xx(string path);
        protected abstract string _x_____xx___xxxxxxx__xxx(string path);

        protected abstract void _x__xxx_xx_xxxxxxxxxx_x_(WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.SyncEvent change,
            string name,
            WelreLio.Core.Model.Attachment.SourceKind kind);

        protected abstract string ___x_x_x______xxx____xxx(Guid itemId);
    }
}
