/*
 * Keeps per-brain undo and redo histories of change records and replays them against the brain's
 * data connection and blob store. Records come in through the recording method, which may fold a
 * record into the newest undo entry instead of pushing it, and which empties the redo history. The
 * stepping method first moves records between the two stacks, then applies their change lists on
 * one connection, moves attachment files through the blob store, and may stamp a thumbnail-date
 * setting. All state lives in dictionaries keyed by the brain's _xx__x_xx_xxxxxx_x__ string, so
 * brains with different keys have separate histories, suspend flags and last-activity times.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
namespace WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_
{
    /// <summary>
    /// Holds no locks around its dictionaries, so concurrent calls for the same brain can
    /// interleave.
    /// </summary>
    public sealed class _xx_x_xxxxxx____x____xx_
    {
        private static readonly ILogger Logger = __x__xx_x_xxxx__x_x_x__x.GetLogger(Decrypt("&\u0011åÅüôõÍ\u0084ò×Í£ã\u0081µ\u0086\u0086Þ¢\u0090bbF~FF}VP$+6(", "H@Ä%¸\u009CÁ@8\u0080"));
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly ICoreBlobStore _blobStore;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;
        /// <summary>
        /// Undo history per brain, oldest record first and newest last; undo takes records from the
        /// end.
        /// </summary>
        private readonly Dictionary<string, List<__x_x____x_x___xx_x__x>> _undoStacks = new Dictionary<string, List<__x_x____x_x___xx_x__x>>();
        /// <summary>
        /// Redo history per brain, where index 0 is the next record to redo; records are inserted
        /// at the front as they are undone.
        /// </summary>
        private readonly Dictionary<string, List<__x_x____x_x___xx_x__x>> _redoStacks = new Dictionary<string, List<__x_x____x_x___xx_x__x>>();
        /// <summary>
        /// A missing key counts the same as false, meaning recording is active.
        /// </summary>
        private readonly Dictionary<string, bool> _suspended = new Dictionary<string, bool>();
        private readonly Dictionary<string, DateTime> _lastActivity = new Dictionary<string, DateTime>();
        public _xx_x_xxxxxx____x____xx_(IBrainDataConnectionManager connectionManager, ICoreBlobStore blobStore, IBrainFilePathResolverFactory pathResolverFactory)
        {
            _connectionManager = connectionManager;
            _blobStore = blobStore;
            _pathResolverFactory = pathResolverFactory;
        }
        /// <summary>
        /// Creates an empty list the first time a brain is seen, so callers can index the
        /// dictionary directly afterwards.
        /// </summary>
        private List<__x_x____x_x___xx_x__x> GetStack(Dictionary<string, List<__x_x____x_x___xx_x__x>> stacks, __x___x_x__x_x_xx_x_x_ brain)
        {
            if (!stacks.ContainsKey(brain._xx__x_xx_xxxxxx_x__))
            {
                stacks.Add(brain._xx__x_xx_xxxxxx_x__, new List<__x_x____x_x___xx_x__x>());
            }
            return stacks[brain._xx__x_xx_xxxxxx_x__];
        }
        /// <summary>
        /// Inserts at the front so that undoing newest-first leaves the redo list in the order the
        /// records will be redone.
        /// </summary>
        private void MoveToRedo(__x___x_x__x_x_xx_x_x_ brain, __x_x____x_x___xx_x__x record)
        {
            _undoStacks[brain._xx__x_xx_xxxxxx_x__].Remove(record);
            GetStack(_redoStacks, brain).Insert(0, record);
        }
        private void MoveToUndo(__x___x_x__x_x_xx_x_x_ brain, __x_x____x_x___xx_x__x record)
        {
            _redoStacks[brain._xx__x_xx_xxxxxx_x__].Remove(record);
            GetStack(_undoStacks, brain).Add(record);
        }
        /// <summary>
        /// XORs each character with a mask built from the sum of the first four key characters plus
        /// seven times the position, modulo 255. For example, a key sum of 300 gives the character
        /// at index 2 the mask (300 + 14) % 255 = 59. Because XOR undoes itself, the same call both
        /// encodes and decodes.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char obj = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (obj + i * 7) % 255);
            }
            return new string(array);
        }
        /// <summary>
        /// A suspended brain drops the record completely: no merge, no push, no activity update and
        /// no redo clearing.
        /// </summary>
        public void __x_xx__x___xxxxx_xx____(__x___x_x__x_x_xx_x_x_ brain, __x_x____x_x___xx_x__x record)
        {
            if (_suspended.ContainsKey(brain._xx__x_xx_xxxxxx_x__) && _suspended[brain._xx__x_xx_xxxxxx_x__])
            {
                return;
            }
            // Makes sure the undo list exists, because TryMergeWithPrevious and the Add below
            // index the dictionary directly.
            GetStack(_undoStacks, brain);
            _lastActivity[brain._xx__x_xx_xxxxxx_x__] = DateTime.UtcNow;
            bool flag = false;
            // A failure while merging, including SingleOrDefault finding more than one match, is
            // only logged, and the record is then pushed as its own entry.
            try
            {
                flag = TryMergeWithPrevious(brain, record);
            }
            catch (Exception ex)
            {
                Logger.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decrypt("", "ò\u0092g\u0098*<") + string.Format("{0}", ex), new object[0]));
            }
            if (!flag)
            {
                _undoStacks[brain._xx__x_xx_xxxxxx_x__].Add(record);
            }
            // Any new record makes the redo history invalid, so it is cleared even when the record
            // was merged.
            if (_redoStacks.ContainsKey(brain._xx__x_xx_xxxxxx_x__))
            {
                _redoStacks[brain._xx__x_xx_xxxxxx_x__].Clear();
            }
        }
        /// <summary>
        /// Returns copies of both lists, so later pushes or moves do not change a snapshot that has
        /// already been handed out.
        /// </summary>
        public _x_x____xxxxx__xx_xx__xx _x__x_xx____xxxx_x_xxx(__x___x_x__x_x_xx_x_x_ brain)
        {
            List<__x_x____x_x___xx_x__x> undoList = GetStack(_undoStacks, brain).ToList();
            List<__x_x____x_x___xx_x__x> redoList = GetStack(_redoStacks, brain).ToList();
            return new _x_x____xxxxx__xx_xx__xx(undoList, redoList);
        }
        private List<__x_x____x_x___xx_x__x> TakeUndo(__x___x_x__x_x_xx_x_x_ brain, int count)
        {
            Logger._xxxxxx__xx_xxx_xxxx___x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decrypt("", "") + brain.__xx_xxx__xx_xxx__xxx_ + Decrypt("\u001E\u0019", "\u0094SA\t®\u0011") + count + Decrypt("x", ""), new object[0]));
            List<__x_x____x_x___xx_x__x> list = new List<__x_x____x_x___xx_x__x>();
            List<__x_x____x_x___xx_x__x> list2 = GetStack(_undoStacks, brain).ToList();
            // With a negative count, Count + count is the index of the oldest record taken. For
            // example, five records and count -2 take indexes 4 and then 3, newest first.
            for (int num = list2.Count - 1; num >= list2.Count + count; num--)
            {
                list.Add(list2[num]);
                MoveToRedo(brain, list2[num]);
            }
            return list;
        }
        private List<__x_x____x_x___xx_x__x> TakeRedo(__x___x_x__x_x_xx_x_x_ brain, int count)
        {
            Logger._xxxxxx__xx_xxx_xxxx___x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decrypt("", "K;\u008CEná\u001D#") + brain.__xx_xxx__xx_xxx__xxx_ + Decrypt("ÿú", "Ü\u008E(@pUwmØËÖ\u0096%") + count + Decrypt("q", "É\u0087¾HóûyyEj"), new object[0]));
            List<__x_x____x_x___xx_x__x> list = new List<__x_x____x_x___xx_x__x>();
            List<__x_x____x_x___xx_x__x> list2 = GetStack(_redoStacks, brain).ToList();
            // Takes the first count entries from the front of the redo list. A count of zero takes
            // nothing.
            for (int i = 0; i <= count - 1; i++)
            {
                list.Add(list2[i]);
                MoveToUndo(brain, list2[i]);
            }
            return list;
        }
        /// <summary>
        /// Empties only the two histories; the suspend flag and last-activity time for the brain
        /// are left as they are.
        /// </summary>
        public void _xx__xx______xx__xx__xx_(__x___x_x__x_x_xx_x_x_ brain)
        {
            GetStack(_undoStacks, brain).Clear();
            GetStack(_redoStacks, brain).Clear();
        }
        public void ____x___xxxxx_x_x_x_x_(__x___x_x__x_x_xx_x_x_ brain)
        {
            if (_suspended.ContainsKey(brain._xx__x_xx_xxxxxx_x__))
            {
                _suspended[brain._xx__x_xx_xxxxxx_x__] = true;
            }
            else
            {
                _suspended.Add(brain._xx__x_xx_xxxxxx_x__, value: true);
            }
        }
        /// <summary>
        /// Does nothing for a brain that was never suspended, because a missing key already means
        /// recording is active.
        /// </summary>
        public void _x___xx___xx___x____x_(__x___x_x__x_x_xx_x_x_ brain)
        {
            if (_suspended.ContainsKey(brain._xx__x_xx_xxxxxx_x__))
            {
                _suspended[brain._xx__x_xx_xxxxxx_x__] = false;
            }
        }
        /// <summary>
        /// A negative steps value undoes that many records and any other value redoes that many.
        /// Undo applies each record's __x_xx_x_xx__x_xxx_x_x__ changes, while redo applies its
        /// _x_x___x__xxx_x_x_xxxxx changes. Each record's ___x_xxxx_xxxxxx___xxx_x is gathered into
        /// the returned object.
        /// </summary>
        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<__xx__x__x____xx_x> _x_xxx___xx____xxxxxxx_x(__x___x_x__x_x_xx_x_x_ brain, int steps)
        {
            List<__x____x_xxxxx__xxxx_x__> list = new List<__x____x_xxxxx__xxxx_x__>();
            __xx__x__x____xx_x obj = new __xx__x__x____xx_x();
            List<__x_x____x_x___xx_x__x> list2;
            if (steps < 0)
            {
                list2 = TakeUndo(brain, steps);
                foreach (__x_x____x_x___xx_x__x item in list2)
                {
                    list.AddRange(item.__x_xx_x_xx__x_xxx_x_x__);
                    obj.___x__x_____xxx_xx___x_x(item.___x_xxxx_xxxxxx___xxx_x);
                }
            }
            else
            {
                list2 = TakeRedo(brain, steps);
                foreach (__x_x____x_x___xx_x__x item2 in list2)
                {
                    list.AddRange(item2._x_x___x__xxx_x_x_xxxxx);
                    obj.___x__x_____xxx_xx___x_x(item2.___x_xxxx_xxxxxx___xxx_x);
                }
            }
            // Set when any applied attachment matches the source type and one of the two names
            // checked below; this triggers the thumbnail-date stamp after the loop.
            bool flag = false;
            WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._____x__xxxx____x_xxx_xx pathResolver = _pathResolverFactory._x_xx_xx_x___x___xx_____(brain);
            // The stacks have already been updated at this point, so an exception while applying
            // changes leaves the records on the opposite stack.
            using (__xx___x_xxx__x__x_x__ connection = _connectionManager._xxxxxx____xxx__x_xx_xxx(brain))
            {
                foreach (__x____x_xxxxx__xxxx_x__ item3 in list)
                {
                    // Changes with this flag go straight to the connection. All other changes must
                    // be attachment operations, or the method throws.
                    if (item3._x___xx_x_x_xxx___x___x_)
                    {
                        connection.___x__________xxxxxx____(item3);
                    }
                    else
                    {
                        if (!item3._x_x_xx_xxx_x_x_xxxx_x_)
                        {
                            throw new InvalidOperationException(Decrypt("ûÛÙ»º´»«\u0083\u0089Ô\u0098lg|yqB\r@B2,jw", "KåH5ß\u0016ö") + $"{item3._xxxx_x_x__x__x_xxxxx___}");
                        }
                        // Parses the attachment from the change's JSON payload before the switch,
                        // so the path resolver and the name check both work on the parsed object.
                        ___x_____xxx__x_x_______ attachment = JsonConvert.DeserializeObject<___x_____xxx__x_x_______>(item3._xxx_xx__xx__xxxx_xx___x);
                        if (attachment.SourceType == ___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_._xx__x_x_xx____xx__x_x && (attachment.Name == ___x_____xxx__x_x_______._____x___xx__x_xxx__xxxx || attachment.Name == ___x_____xxx__x_x_______.___xxxxxxxxxxx_x______))
                        {
                            flag = true;
                        }
                        string text = pathResolver._xx_x_xxxx_xx____x______(attachment);
                        switch (item3._xxxx_x_x__x__x_xxxxx___)
                        {
                            // The two trash cases cast the payload to a Guid and the two path
                            // cases cast it to a string; a payload of the other type makes the
                            // cast throw.
                            case __x__xxx__x_xxxx__x__xxx.RestoreAttachmentFromTrash:
                                _blobStore.__xx__x__xx__xx__xx_x___(brain, attachment, (Guid)item3._xx__xxxx__xxx_xx_x___);
                                break;
                            case __x__xxx__x_xxxx__x__xxx.MoveAttachmentToTrash:
                                _xxx__xxx__x_x__xx_xx_._x_______x_x_x_xxxxxx_(new _x_xxx_xxx___x_xx_xx___(text));
                                _blobStore.______x__xxx__xxx_x__(brain, attachment, (Guid)item3._xx__xxxx__xxx_xx_x___);
                                break;
                            case __x__xxx__x_xxxx__x__xxx.MoveAttachmentToPath:
                                _xxx__xxx__x_x__xx_xx_._x_______x_x_x_xxxxxx_(new _x_xxx_xxx___x_xx_xx___(text));
                                _blobStore.__xxx_xx_____x___xx_____(brain, attachment, (string)item3._xx__xxxx__xxx_xx_x___);
                                break;
                            case __x__xxx__x_xxxx__x__xxx.RestoreAttachmentFromPath:
                                _xxx__xxx__x_x__xx_xx_._x_______x_x_x_xxxxxx_(new _x_xxx_xxx___x_xx_xx___(text));
                                _blobStore.___xx____x_x____xxx_xx_(brain, attachment, (string)item3._xx__xxxx__xxx_xx_x___);
                                break;
                            default:
                                throw new InvalidOperationException(Decrypt("", "¬{øW¨!íU\u009A¿\u007FwI") + $"{item3._xxxx_x_x__x__x_xxxxx___}");
                        }
                    }
                }
                // Called once, after every change in the batch has been applied on the shared
                // connection.
                connection.____x_x_x__x_x_x_xx_xxx();
            }
            // The setting is written on a second connection, which is opened only after the first
            // one has been disposed.
            if (flag)
            {
                Guid guid = _x___x_xx_xx___xxx__xx_._x_xx_xx_xx_x_xx___x__x_(brain.__xx_xxx__xx_xxx__xxx_, BrainSettingKey.ThumbnailDate);
                using (__xx___x_xxx__x__x_x__ connection2 = _connectionManager._xxxxxx____xxx__x_xx_xxx(brain))
                {
                    _x___x_xx_xx___xxx__xx_ obj2 = connection2.__xx________x_x_x___x_<_x___x_xx_xx___xxx__xx_>(guid);
                    // Updates the existing ThumbnailDate setting if there is one; otherwise it
                    // creates and inserts a new one. Either way the value is the current UTC time.
                    if (obj2 != null)
                    {
                        obj2.Value = _xxxx_xxxxxxxx______x___._x_x__x_xxxxx_x_xxxx_x__(DateTime.UtcNow);
                        connection2.___xx_xxxxx_xx_x_x_x<_x___x_xx_xx___xxx__xx_>(obj2, hasBeenUpdated: true, canSyncLocationBasedOnMachineID: true, overwriteRemoteSystem: false);
                    }
                    else
                    {
                        obj2 = _x___x_xx_xx___xxx__xx_.____xx_xx__x_x_xx(brain.__xx_xxx__xx_xxx__xxx_, BrainSettingKey.ThumbnailDate);
                        obj2.Value = _xxxx_xxxxxxxx______x___._x_x__x_xxxxx_x_xxxx_x__(DateTime.UtcNow);
                        connection2._xx_xx_xx_x_x_x_xx_x____<_x___x_xx_xx___xxx__xx_>(obj2);
                    }
                    connection2.____x_x_x__x_x_x_xx_xxx();
                }
            }
            // Records activity only after the changes were applied; if a step throws earlier, the
            // time is not updated.
            _lastActivity[brain._xx__x_xx_xxxxxx_x__] = DateTime.UtcNow;
            return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<__xx__x__x____xx_x>.__xxxxxxx____xx___x____x(obj);
        }
        public void ___x__x__x____x____xx__x(__x___x_x__x_x_xx_x_x_ brain)
        {
            _lastActivity[brain._xx__x_xx_xxxxxx_x__] = DateTime.UtcNow;
        }
        /// <summary>
        /// Returns DateTime.MinValue for a brain with no recorded activity, so any real time
        /// compares as later.
        /// </summary>
        public DateTime _xx___x__xx__x__x__x_x_(__x___x_x__x_x_xx_x_x_ brain)
        {
            if (_lastActivity.ContainsKey(brain._xx__x_xx_xxxxxx_x__))
            {
                return _lastActivity[brain._xx__x_xx_xxxxxx_x__];
            }
            return DateTime.MinValue;
        }
        /// <summary>
        /// Folds the incoming record into the newest undo entry only if every test passes. The
        /// record must have the specific kind value and exactly one Update change carrying one of
        /// two flags. The previous entry must have the same kind and exactly one Update change
        /// carrying a third flag. Both must also share one identical single ID in either their move
        /// lists or their add lists.
        /// </summary>
        private bool TryMergeWithPrevious(__x___x_x__x_x_xx_x_x_ brain, __x_x____x_x___xx_x__x record)
        {
            if (record.__x___xxxx_x_xx_x__x_x__ != Decrypt("Scpt\u000ChTS\u007F1829\t\u0005\n\u0018\t", "\u000E\u009B4(ÞD"))
            {
                return false;
            }
            __x____x_xxxxx__xxxx_x__ change = record._x_x___x__xxx_x_x_xxxxx.SingleOrDefault((__x____x_xxxxx__xxxx_x__ c) => c._xxxx_x_x__x__x_xxxxx___ == __x__xxx__x_xxxx__x__xxx.Update && (c._xxx__xx___xxxx__x_x_x_x<_xxxx_x_x__xxx___xx___>(_xxxx_x_x__xxx___xx___.__x_x__xxx____xxx_x_xx__) || c._xxx__xx___xxxx__x_x_x_x<_xxxx_x_x__xxx___xx___>(_xxxx_x_x__xxx___xx___._x_x_xx_____x___x_xx_x_x)));
            if (change == null)
            {
                return false;
            }
            // Indexing the dictionary directly is valid here because the caller has already
            // created the list for this brain.
            __x_x____x_x___xx_x__x previous = _undoStacks[brain._xx__x_xx_xxxxxx_x__].LastOrDefault();
            if (previous == null || previous.__x___xxxx_x_xx_x__x_x__ != record.__x___xxxx_x_xx_x__x_x__)
            {
                return false;
            }
            __x____x_xxxxx__xxxx_x__ previousChange = previous._x_x___x__xxx_x_x_xxxxx.SingleOrDefault((__x____x_xxxxx__xxxx_x__ c) => c._xxxx_x_x__x__x_xxxxx___ == __x__xxx__x_xxxx__x__xxx.Update && c._xxx__xx___xxxx__x_x_x_x<_xxxx_x_x__xxx___xx___>(_xxxx_x_x__xxx___xx___.__xx_x_x___x__xxxx___x_));
            if (previousChange == null)
            {
                return false;
            }
            // Although the names suggest otherwise, prevMoveList and prevAddList come from the
            // incoming record, and the sets ending in 2 come from the previous entry.
            HashSet<Guid> prevMoveList = new HashSet<Guid>(record.___x_xxxx_xxxxxx___xxx_x.__x__x_x_xxxx____xx__xx_.Select(l => l.__xxxxx__xx__xx_____xxxx));
            HashSet<Guid> moveList2 = new HashSet<Guid>(previous.___x_xxxx_xxxxxx___xxx_x.__x__x_x_xxxx____xx__xx_.Select(l => l.__xxxxx__xx__xx_____xxxx));
            HashSet<Guid> prevAddList = new HashSet<Guid>(record.___x_xxxx_xxxxxx___xxx_x.____x__x__xxx__xxxxx__x.Select(l => l.__xxxxx__xx__xx_____xxxx));
            HashSet<Guid> addList2 = new HashSet<Guid>(previous.___x_xxxx_xxxxxx___xxx_x.____x__x__xxx__xxxxx__x.Select(l => l.__xxxxx__xx__xx_____xxxx));
            // Merging needs only one of the two pairs to match. For example, both move sets being
            // {G} is enough, even if the add sets differ or are empty.
            if ((prevMoveList.Count != 1 || moveList2.Count != 1 || prevMoveList.Single() != moveList2.Single()) && (prevAddList.Count != 1 || addList2.Count != 1 || prevAddList.Single() != addList2.Single()))
            {
                return false;
            }
            ___x_____xxx__x_x_______ attachment = JsonConvert.DeserializeObject<___x_____xxx__x_x_______>(change._xxx_xx__xx__xxxx_xx___x);
            ___x_____xxx__x_x_______ previousAttachment = JsonConvert.DeserializeObject<___x_____xxx__x_x_______>(previousChange._xxx_xx__xx__xxxx_xx___x);
            // Prefix test ignoring case. For example, a previous location "docs" with a new
            // location "DOCS/notes.txt" merges, but the reverse does not.
            if (attachment.Location.StartsWith(previousAttachment.Location, StringComparison.OrdinalIgnoreCase))
            {
                previous.__xxx__xxxx_xx_x_x___x__(record);
                return true;
            }
            return false;
        }
    }
}
