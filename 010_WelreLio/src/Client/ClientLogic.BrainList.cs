/*
 * Keeps the client's list of brains and pending sync jobs, read from the local client data store,
 * and derives connection links and file paths from them. RefreshBrains is the main entry: in one
 * connection it reads pending jobs, brain entries and server access entries, then reloads each
 * brain whose connection is online or logged in, and appends one link per server entry to the
 * server link list. ValidateData runs a folder check only when the local store has no pending jobs
 * and no brains, and reports any failure to the log and to the user. ContainsBrain and
 * GetAccessibleBrainFilePaths read the brain list cached by the last refresh, so before any
 * refresh they see an empty list.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Client.Connections;
using WelreLio.Client.Data;
using WelreLio.Client.Models;
using WelreLio.Core;
using WelreLio.Core.Configuration;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Sys.Logging;
using BrainEntry = WelreLio.Client.Model.ClientBrain;
using PendingEntry = WelreLio.Client.Model.PersistedClientSyncJob;
using ServerBrainEntry = WelreLio.Client.Model.ClientBrainAccessEntry;
using MessageNotifier = WelreLio.Desktop.IMessageService;
using IBrainFilePathResolverFactory = WelreLio.Core.IO.IBrainFilePathResolverFactory;

namespace WelreLio.Client
{
    /// <summary>
    /// Implements generic client logic using an <see cref="IBrainDataConnectionManager"/>.
    /// </summary>
    public partial class ClientLogic : IClientLogic
    {
        /// <summary>
        /// Built once in the constructor and never reassigned afterwards.
        /// </summary>
        private readonly string _instanceKey;

        /// <summary>
        /// Resolution through the dependency resolver is deferred until Value is first read, so the
        /// configuration need not be registered when this object is constructed.
        /// </summary>
        private readonly Lazy<AppConfiguration?> _configuration;

        private readonly DataConnectionManager _dataConnectionManager;

        private readonly IBrainDataConnectionManager _brainDataConnectionManager;

        private readonly FolderResolver _folderResolver;

        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

        private readonly MessageNotifier _messageNotifier;
        private readonly IDependencyResolver _dependencyResolver;
        private readonly IClientDataConnectionManager _clientDataConnectionManager;
        private readonly ICoreBlobStore _blobStore;
        private readonly IAllowProProvider _allowProProvider;
        private readonly ApplicationFolderResolver _applicationFolderResolver;

        /// <summary>
        /// Stays null until LoadPendingEntries runs; after that it is replaced wholesale on every
        /// load rather than merged.
        /// </summary>
        private List<PendingEntry>? _pendingEntries;

        /// <summary>
        /// Only ever appended to in this part of the class, by RefreshBrains, one link per server
        /// access entry.
        /// </summary>
        private readonly List<BrainLink> _brainLinks;

        /// <summary>
        /// Starts empty and is swapped for a freshly loaded list by RefreshBrains, so readers
        /// holding an older read-only view keep seeing the previous list.
        /// </summary>
        private List<BrainEntry> _brainEntries = new List<BrainEntry>();

        private readonly object _dataLock = new object();
        private readonly Dictionary<Guid, SmartConnectionPurpose> _connectionPurposes = new Dictionary<Guid, SmartConnectionPurpose>();
        private readonly Dictionary<Guid, SmartConnectionInfo> _connectionInfos = new Dictionary<Guid, SmartConnectionInfo>();
        private readonly Dictionary<Guid, SmartConnectionTag> _connectionTags = new Dictionary<Guid, SmartConnectionTag>();

        public IReadOnlyCollection<BrainLink> ServerBrainLinks
        {
            get
            {
                // AsReadOnly wraps the live list rather than copying it, so callers see links that
                // later refreshes add.
                return this._brainLinks.AsReadOnly();
            }
        }
        public IReadOnlyCollection<PendingEntry>? PendingEntries
        {
            get
            {
                // Copied to a local first so the null check and the wrap act on the same list even
                // if a load replaces the field in between.
                List<PendingEntry>? pendingEntries = this._pendingEntries;
                if (pendingEntries == null)
                {
                    // A null result means pending jobs have not been loaded yet, which differs
                    // from an empty collection meaning none exist.
                    return null;
                }
                return pendingEntries.AsReadOnly();
            }
        }

        public IReadOnlyCollection<BrainEntry> BrainEntries
        {
            get
            {
                return this._brainEntries.AsReadOnly();
            }
        }

        public ClientLogic(DataConnectionManager dataConnectionManager, IBrainDataConnectionManager brainDataConnectionManager, FolderResolver folderResolver, IBrainFilePathResolverFactory filePathResolverFactory, MessageNotifier messageNotifier, IDependencyResolver dependencyResolver, IClientDataConnectionManager clientDataConnectionManager, ICoreBlobStore blobStore, IAllowProProvider allowProProvider, ApplicationFolderResolver applicationFolderResolver)
        {
            this._dataConnectionManager = dataConnectionManager;
            this._brainDataConnectionManager = brainDataConnectionManager;
            this._folderResolver = folderResolver;
            this._filePathResolverFactory = filePathResolverFactory;
            this._messageNotifier = messageNotifier;
            this._dependencyResolver = dependencyResolver;
            this._clientDataConnectionManager = clientDataConnectionManager;
            this._blobStore = blobStore;
            this._allowProProvider = allowProProvider;

            this._applicationFolderResolver = applicationFolderResolver;

            this._configuration = new Lazy<AppConfiguration?>(() => dependencyResolver.Resolve<AppConfiguration>());

            this._brainLinks = new List<BrainLink>();

            // The key is built by alternating numbers and characters: the loop starts at 69302 and
            // subtracts 7324 while the value stays above 42329, giving 69302, 61978, 54654 and
            // 47330. Four iterations therefore read characters at positions zero to three, so the
            // decrypted string must have at least four characters.
            StringBuilder builder = new StringBuilder(___xx_x_xxxxxxxxx____x_);
            int position = 0;
            string characters = DecryptString("Áõ\u0097\u0095ÁÏ³°¤ää×", "¿Ù\u000Fîí×");
            for (int value = 69302; value > 42329; value -= 7324)
            {
                builder.Append(value.ToString());
                builder.Append(characters[position]);
                position++;
            }
            this._instanceKey = builder.ToString();
        }

        public bool ContainsBrain(Guid brainId, Guid ownerId)
        {
            // Both ids must match on the same entry; a matching brain id under another owner does
            // not count.
            return this.BrainEntries.Any((entry) => entry.BrainId == brainId && entry.OwnerId == ownerId);
        }

        public void EnsureLinkEntry(Guid firstId, Guid secondId, Guid thirdId)
        {
            using var connection = _clientDataConnectionManager.OpenConnection();
            var entry = LinkEntry.Create(firstId, secondId, thirdId);
            // Adds the entry only when no row with its key exists, so repeated calls with the same
            // three ids leave one row and skip SaveChanges.
            if (connection.Find<LinkEntry>(entry.Key) == null)
            {
                connection.Add<LinkEntry>(entry);
                connection.SaveChanges();
            }
        }

        public static bool ContainsDataFolders(string rootPath)
        {
            // A missing root returns false without enumerating anything.
            if (Directory.Exists(rootPath))
            {
                try
                {
                    foreach (string directory in Directory.EnumerateDirectories(rootPath))
                    {
                        // A match needs two levels: a top-level directory whose name fits the
                        // first pattern and, inside it, a subdirectory whose name fits the second;
                        // the first such pair ends the search.
                        if (_xx_x_xx____xxx__x__.IsMatch(Path.GetFileName(directory)))
                        {
                            foreach (string subDirectory in Directory.EnumerateDirectories(directory))
                            {
                                if (__x_______x_xxx_x__xxx__.IsMatch(Path.GetFileName(subDirectory)))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // When listing is denied, the check falls back to probing exact names: a
                    // prefix plus two digits from 00 to 09, so index 3 probes the name ending in
                    // "03". Only access errors take this path; other exceptions from enumeration
                    // propagate.
                    string prefix = DecryptString("Ú", "");
                    for (int index = 0; index < 10; index++)
                    {
                        if (Directory.Exists(Path.Combine(rootPath, prefix + $"{index:D2}")))
                            return true;
                    }
                }
            }

            return false;
        }
        public void LoadPendingEntries()
        {
            using (var connection = _clientDataConnectionManager.OpenConnection())
            {
                this._pendingEntries = connection.GetAll<PendingEntry>();
            }
        }

        public bool ValidateData()
        {
            using (var connection = _clientDataConnectionManager.OpenConnection())
            {
                // Validation runs only on an empty store; if any pending job or brain exists, the
                // method skips the check and returns true.
                if (connection.GetAll<PendingEntry>().Count == 0 && connection.GetAll<BrainEntry>().Count == 0)
                {
                    _xxxx_x__________x___x_.Information(LogFormatter.Format(DecryptString("ØÔÓËØÌ·£¿¿ÿ\u0092\u0082Ô\u0089fyewmC\rY^6(p3?\u0011\r]", "£¡§´©¯±µÞÌÁÛÐ²¹"), Array.Empty<object>()), 254);
                    try
                    {
                        this.ValidateData(connection);
                    }
                    catch (ClientLogic.InvalidFolderException ex)
                    {
                        StringBuilder errors = new StringBuilder();
                        string folder = _folderResolver.GetFolderPath();
                        // The counter text is fetched once and reused in every line of the error
                        // report.
                        int n = 0; string counter = Localizer.GetText(DecryptString("HI6M;I∕Å°\u008E ¶Õè±\u008Cb|rv\\", "2Ü# àE"), 1, false);

                        // FolderPairs and BackupNumbers are walked in parallel through n, so
                        // BackupNumbers needs at least as many items as FolderPairs or the indexer
                        // throws inside this handler.
                        foreach (Tuple<int, int> item in ex.FolderPairs)
                        {
                            int number = ex.BackupNumbers[n];
                            n++;

                            // Each path nests two prefixed two-digit folders under the resolved
                            // data folder; a pair (3, 7) yields folders ending in "03" and "07".
                            // The backup path keeps the first folder but takes its second part
                            // from the matching backup number.
                            string filePath = Path.Combine(folder, DecryptString("F", "MøTx\u000BD\u0001") + $"{item.Item1:D2}"
                                                           , DecryptString("6", "\u0007\bö@") + $"{item.Item2:D2}");

                            string backupFilePath = Path.Combine(folder, DecryptString("\u0087", ")ÇPèÔ½ÔÏ") + $"{item.Item1:D2}"
                                                                 , DecryptString("Å", "Ï²Ô0ì\u0006º") + $"{number:D2}");

                            errors.Append(filePath + DecryptString("ä", "#ÕÏû`ÒÐ~\u001D\u0004M") + counter + DecryptString("\u0016", "Î2d\u0001\u001A\u001C#Ëh\u0013íì\u001Bù§qîô·9Çdñ¨6£èQ¢¯_q\u0011{\u001DÖ½u`¨\u0012\u0012\u0019-4j\u008Fe°\u00185Oâ\u007FÔãÈ·Í\u0000\u009A\u0010fid&m|\nC\" 4IV]\u0011\u0015æ\u009AúÄË´Ç¶k\u0011-%\u00057$ådQÖ}·u`çýûÛÆ£,B0Ó\u001E#`H>?ô3¡ã\u008Ctfvc\u0002~\u007F9\u009B.í\u0082¹~)S*ªÑì\u0000v\u008A@ìÿV«ô8Ë) =Þ\u0005]GH£öÉÀ%÷m0/Ý´ oDø650ï\u0087>_×*þ\fÆKä7èsyã@583%hg~ù\u001Bh§Ï/´à$´¿@\u0019í§½½\u0092AÅ\u0015,\u0016.@&[a_Û2bO*\u0003é5¸W?i") + backupFilePath + DecryptString("\u0092", "Ì\nIx"));
                        }

                        // The full report is logged before the user sees it, so the log holds the
                        // same folder list as the dialog.
                        _xxxx_x__________x___x_.Error(LogFormatter.Format(DecryptString("À«ý6ôÃ\u009F®S\u007FáþÉÍ]/f6¯\u0016\u001BÖ@Û7øÞ¸ç¤CL,\"éC0ÅÉ+¬Ý\u008FåþóÖÐ¥\t3pcqùúÜåÛû²üéqj<9#", "Dâw?÷8\u0099Âæ") + errors, Array.Empty<object>()), 273);

                        _messageNotifier.ShowError(Localizer.GetText(DecryptString("¯\u0083\u008Aou PnQEClV2!1", "\u008Aä\u0004w7g"), 0, false), Localizer.GetText(DecryptString("wK2(<{\u001E\u0011\u000B\u0018\u00164ãô×ôÌÏÜÞÝ±¿", "\u001Ac1\u0083îöÃ:«"), new string[]
                        {
                            errors.ToString()
                        }));
                        // A folder failure reports false to the caller instead of throwing.
                        return false;
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is logged with the whole exception, while the user is
                        // shown only its message.
                        _xxxx_x__________x___x_.Error(LogFormatter.Format(DecryptString("ÞÈ\u008DÑÃ¡¬\u00A0£·\u008A\u0082Ó\u008Dcz0t\u007FPK[Na?'?1\u0001K\u0006\u000Bùîàò¼×Å\u0091ÊÚµ¹»©\u0087É\u009D\u0092\u008Ag-pzVH\u001E\u0017", "nC\f\v\u0003Â¥¬£Ç\"") + ex, Array.Empty<object>()), 281);

                        _messageNotifier.ShowError(Localizer.GetText(DecryptString("ZT_[Il\u000C\"%1\u00178\u001A\u000Eíí", "q\u0008ÜÈ\n&(\u0083æ&Q=Ä\u001Aß"), 0, false), Localizer.GetText(DecryptString("5\u0005\u000Cêþ½ßÓÚÀÄé¶²»·\u0087³\u0081§\u0099w\u007F}kEjKA]\u0007+%9", "Ô\u008D×6æ¤³É\u009Dv"), new string[]
                        {
                            ex.Message
                        }));
                        return false;
                    }
                }
            }

            return true;
        }

        public void RefreshBrains()
        {
            List<ServerBrainEntry> serverList;
            using (var connection = _clientDataConnectionManager.OpenConnection())
            {
                // Pending jobs are loaded through their own connection, separate from the one
                // opened above.
                LoadPendingEntries();
                _brainEntries = LoadBrainEntries(connection);
                serverList = connection.GetAll<ServerBrainEntry>();
            }
            // Runs after the store reads, so the brain list and server list are already in memory
            // when the reset happens.
            ResetState();
            foreach (BrainEntry item in _brainEntries)
            {
                try
                {
                    BrainLink brainLink = CreateBrainLink(item.OwnerId, item.BrainId, false);

                    BrainConnectionInfo.Status status = _brainDataConnectionManager.GetStatus(brainLink);

                    // Only online or logged-in brains are reloaded; the continue skips the
                    // warning, and any other status falls through to it with the status included.
                    if (status == BrainConnectionInfo.Status.Online || status == BrainConnectionInfo.Status.LoggedIn)
                    {
                        using (var dataConnection = _brainDataConnectionManager.OpenBrainConnection(brainLink))
                        {
                            dataConnection.Reload();
                            continue;
                        }
                    }

                    _xxxx_x__________x___x_.Warning(LogFormatter.Format(DecryptString("hSW.(:u5\r\u0003\u0005\u0011\u001Eêäîþ\u0082ËÂÖ×«ì", "IÊÝ9-ÅxØ\u0019\u008A") + item.BrainId + DecryptString("\u0084ÍÝËà²½°®Ã", "XíÒ\u008Bp\u000C") + item.OwnerId + DecryptString("", "") + status + DecryptString("\u000B", "h½c\u009B\u0008µµ\u000B¶S"), Array.Empty<object>()), 325);
                }
                catch (Exception ex)
                {
                    _xxxx_x__________x___x_.Error(LogFormatter.Format(DecryptString("\u0018b¿`¨°$ÐêÊµ@³·³³Ô|òÒ7l¨+e¬¤ E4±V5¿H¤f\b{x}", "\u008A>/Ø8S÷*.Hqæ\u009Du\u0089") + item.BrainId + DecryptString("", "À+n ©×{¡Mz\u001E¬eoTÆRàknö-ã_ÞxöNtc¦¿") + item.OwnerId + DecryptString("§°ÒæÆÉÃÎ¨§¡ìý", "vÒöIüÆ\u0086,") + ex, Array.Empty<object>()), 330);
                }
            }
            // Every server access entry becomes a link even if it is not in the local brain list;
            // a failed link creation is logged and skipped.
            foreach (ServerBrainEntry item in serverList)
            {
                try
                {
                    BrainLink brainLink = CreateBrainLink(item.OwnerId, item.BrainId, false);
                    _brainLinks.Add(brainLink);
                }
                catch (Exception ex)
                {
                    _xxxx_x__________x___x_.Error(LogFormatter.Format(DecryptString("ÎîÿñÁÏ\u0092Í¯ç©°¨Ã\u008B\u0092\u009Bet}VsM^T@Kf+;)B\u000B\u0002\u0016\u0017ëÍæîÎûÖØÞä¯§¼À\u0093\u0081Õ\u0099|hwiTNA[\u0006c1a%", "c»»\u00AD\u0097ÊßÀî"), new object[] { ex }), 339);
                }
            }
        }

        public List<string> GetAccessibleBrainFilePaths()
        {
            List<string> filePaths = new List<string>();
            // Reads the list cached by RefreshBrains, so it returns an empty list until a refresh
            // has run.
            foreach (BrainEntry entry in _brainEntries)
            {
                try
                {
                    BrainLink brainLink = CreateBrainLink(entry.OwnerId, entry.BrainId, false);
                    BrainConnectionInfo.Status status = _brainDataConnectionManager.GetStatus(brainLink);
                    // Accepts Pro or LoggedIn, unlike RefreshBrains, which accepts Online or
                    // LoggedIn; an online brain that is neither Pro nor logged in yields no path
                    // here.
                    if (status == BrainConnectionInfo.Status.Pro || status == BrainConnectionInfo.Status.LoggedIn)
                    {
                        filePaths.Add(_filePathResolverFactory.GetBrainFilePath(brainLink));
                    }
                }
                catch (Exception ex)
                {
                    _xxxx_x__________x___x_.Error(LogFormatter.Format(DecryptString("'ÛÚÅÊÔ×\b^ÝîíÆúÅÍ\u0096Ë\u0093\"\"Jb.6xfw~plõ×Ü·µìS11?+", "3_µ§Ëí\u000CZÄPW") + entry.BrainId + DecryptString("", "\u0095,å6\u0013÷]") + entry.OwnerId + DecryptString("", "$ÈsE") + ex, Array.Empty<object>()), 364);
                }
            }

            return filePaths;
        }
    }
}
