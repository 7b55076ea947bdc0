/*
 * Filters collections of thoughts by two flags on this instance, finds thoughts linked through
 * shared comma-separated labels, forwards edits to a store object, and builds attachment records
 * from files. The list overload filters in place, while the Guid overloads resolve ids to thoughts
 * through _xxxxx_x__x_x___ and write back the ids that remain. The recursive label search keeps
 * one visited set across all its calls, and both the label count and the rename use it. Most
 * public methods pass the identifier from _x_xxx___xxx_xx_xx_x___ to the store and return its
 * result. A path walk expands directories breadth-first into a map from path to status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio.__xxx__x______xx_xx_xx_x;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
    public partial class _xx__x_xx__xx_x_____xx
    {
        /// <summary>
        /// Changes the list in place with two independent checks. When _xx_x__x___xxxx___xx_x is
        /// false, thoughts with a ForgottenDateTime are removed. When _x___xx___x__xx_xxx_xxxx is
        /// true, thoughts whose ACType is 1 are removed. Both checks may apply in one call.
        /// </summary>
        public void _x_xxx_x___xxxx_xx____x_(List<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> thoughts)
        {
            if (!this._xx_x__x___xxxx___xx_x)
            {
                thoughts.RemoveAll((______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought) => thought.ForgottenDateTime != null);
            }
            if (this._x___xx___x__xx_xxx_xxxx)
            {
                thoughts.RemoveAll((______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought) => thought.ACType == 1);
            }
        }

        /// <summary>
        /// With the first flag set and the second clear, neither removal would apply, so the ids
        /// stay untouched. Otherwise the ids are resolved to thoughts and the list is cleared and
        /// refilled from the resolved thoughts. Its order and contents then follow what
        /// _xxxxx_x__x_x___ returns, not the input order.
        /// </summary>
        public void _x_xxx_x___xxxx_xx____x_(List<Guid> thoughtIds)
        {
            if (this._xx_x__x___xxxx___xx_x && !this._x___xx___x__xx_xxx_xxxx)
            {
                return;
            }
            List<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> list = this._xxxxx_x__x_x___(thoughtIds, this._xx_x__x___xxxx___xx_x).Thoughts;
            // The flag is checked inside the predicate, so when it is false no element is removed
            // and only the lookup result decides which ids survive.
            list.RemoveAll((______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought) => this._x___xx___x__xx_xxx_xxxx && thought.ACType == 1);
            thoughtIds.Clear();
            thoughtIds.AddRange(from x in list
                                select x.Id);
        }

        /// <summary>
        /// Same steps as the List&lt;Guid&gt; overload, but for a set. The set is copied to a list
        /// only for the lookup, then cleared and refilled by union.
        /// </summary>
        public void _x_xxx_x___xxxx_xx____x_(HashSet<Guid> thoughtIds)
        {
            if (this._xx_x__x___xxxx___xx_x && !this._x___xx___x__xx_xxx_xxxx)
            {
                return;
            }
            List<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> list = this._xxxxx_x__x_x___(thoughtIds.ToList<Guid>(), this._xx_x__x___xxxx___xx_x).Thoughts;
            list.RemoveAll((______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought) => this._x___xx___x__xx_xxx_xxxx && thought.ACType == 1);
            thoughtIds.Clear();
            thoughtIds.UnionWith(from x in list
                                 select x.Id);
        }

        /// <summary>
        /// Collects the ids that _x_xx_x___x_x_xxxx_x__ returns for the thought, drops the excluded
        /// ones, filters the rest with the set overload and reports whether any remain. Example:
        /// ids {A, B}, B excluded, and A has ACType 1 with the second flag set; the result is
        /// false.
        /// </summary>
        private bool __xx_xx____x___x___x___(Guid thoughtId, HashSet<Guid> excludedIds)
        {
            HashSet<Guid> hashSet = new HashSet<Guid>();
            hashSet.UnionWith(from x in this._x_xx_x___x_x_xxxx_x__(thoughtId, false, true, false)
                              where !excludedIds.Contains(x)
                              select x);
            this._x_xxx_x___xxxx_xx____x_(hashSet);
            return hashSet.Count<Guid>() > 0;
        }

        /// <summary>
        /// Counts the thoughts reached by the label search from thoughtId. The starting thought is
        /// never counted because the search skips its own id.
        /// </summary>
        public int _x_xx_xxxx_xxxx_x_____xx(Guid thoughtId, string labels)
        {
            return this._xx_xx_xx_xx_x_xx___(thoughtId, labels, null, 1).Count;
        }

        /// <summary>
        /// oldText is split on commas to find thoughts, but the whole oldText is then replaced in
        /// each name. Example: oldText "red" and name "red car" give newText followed by " car".
        /// All new names go to the store in one call, keyed by thought id.
        /// </summary>
        public void __xx__x_x_xx___xx_x_x(Guid thoughtId, string oldText, string newText)
        {
            HashSet<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> hashSet = this._xx_xx_xx_xx_x_xx___(thoughtId, oldText, null, 1);
            Dictionary<Guid, string> dictionary = new Dictionary<Guid, string>();
            foreach (______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought in hashSet)
            {
                string str = thought.Name;
                str = str.Replace(oldText, newText);
                dictionary.Add(thought.Id, str);
            }
            this.__xxx_x___xx___xxxx_xx_x.___x__xx_xx___x__x__(this.___x_x______x_x__x, dictionary);
        }

        public List<__x_xx___xx_xx__xxxx__> __xx_xx__xx_x__x____xx_(______xx_____xx______xxx._x__xxx_xx___x__x_x_x option, string firstText, string secondText, bool firstFlag, bool secondFlag)
        {
            return this.__xxx_x___xx___xxxx_xx_x._x__x_x__x__xxxxx___x_x_(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, option, firstText, secondText, firstFlag, secondFlag).Item;
        }

        /// <summary>
        /// The progress callback is handed to the store as is, so this method does not decide when
        /// or how often it is called.
        /// </summary>
        public void _xx_xxxxxxx___x__x__x__x(List<__x_xx___xx_xx__xxxx__> items, Action<int> progress)
        {
            this.__xxx_x___xx___xxxx_xx_x.__x_____xxxx___xx_xx_x(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, items, progress);
        }

        /// <summary>
        /// Loads the recorder for thoughtId and scans its data for matches, then recurses into each
        /// match while sharing the visited set. A thought matches if it is not yet visited or
        /// found, is not the start thought, is of Normal kind, and its own trimmed labels contain
        /// one of the requested labels. The label comparison is exact and case-sensitive. The
        /// result is the union of the direct matches and everything the recursive calls find.
        /// </summary>
        private HashSet<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> _xx_xx_xx_xx_x_xx___(Guid thoughtId, string labels, HashSet<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> visited = null, int depth = 1)
        {
            if (visited == null)
            {
                visited = new HashSet<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>();
            }
            _x_________xxx___xx_xxx_.______xxx_x___xxx___x___ newRecorder = this._____x____x______x____x_(thoughtId, false, false);
            HashSet<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> hashSet = new HashSet<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>();
            // Labels are split on commas and trimmed. Example: "a, b,,c" gives "a", "b", "", "c",
            // and the empty entry is skipped by the length check.
            foreach (string text in labels.Split(',').Select(part => part.Trim()).ToList<string>())
            {
                if (text.Length > 0)
                {
                    foreach (______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought in newRecorder.Data.__x___x__________xx_)
                    {
                        if (!visited.Contains(thought) && !hashSet.Contains(thought) && thought.Id != thoughtId && thought.Kind == ______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Normal && thought.___x_xxx_x_xx__x__x_x.Split(',').Select(part => part.Trim()).ToList<string>().Contains(text))
                        {
                            hashSet.Add(thought);
                        }
                    }
                }
            }
            // Every thought in this recorder's data is marked visited after matching and before
            // recursing. Deeper calls therefore ignore thoughts already seen here, and cycles
            // between linked thoughts end.
            foreach (______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ thought in newRecorder.Data.__x___x__________xx_)
            {
                visited.Add(thought);
            }
            HashSet<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____> hashSet2 = new HashSet<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>();
            // The recursive calls run in turn on the same visited set, so a thought reached by an
            // earlier call is never returned again by a later one.
            foreach (______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ found in hashSet)
            {
                hashSet2.UnionWith(this._xx_xx_xx_xx_x_xx___(found.Id, labels, visited, depth + 1));
            }
            hashSet.UnionWith(hashSet2);
            return hashSet;
        }

        /// <summary>
        /// Passes the text, the thought id and the identifier from _x_xxx___xxx_xx_xx_x___ to the
        /// store, and returns the store's result unchanged. The methods down to the next comment
        /// follow the same pattern with other arguments.
        /// </summary>
        public _x_________xxx___xx_xxx_._x__xx____xxxxx_________ _xxxx_xx_xx_xx_x_xxxxxx_(string text, Guid thoughtId)
        {
            return this.__xxx_x___xx___xxxx_xx_x._x__xxx_xx__x_x_x____xxx(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, text);
        }

        public _x_________xxx___xx_xxx_._x__xx____xxxxx_________ __xx_xx_x___x_xx___x____(DateTime dateTime, Guid thoughtId)
        {
            return this.__xxx_x___xx___xxxx_xx_x._____x_x__xx_x_x_x_x_x__(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, dateTime);
        }

        public _x_________xxx___xx_xxx_._x__xx____xxxxx_________ __xx___x_x______x___xx(string text, Guid thoughtId)
        {
            return this.__xxx_x___xx___xxxx_xx_x._x_x___xxxx__xxxx__xxxxx(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, text);
        }

        public _x_________xxx___xx_xxx_._x__xx____xxxxx_________ ___x_x_xxxx__x_xx__xx___(Guid thoughtId, ____x_x____xxxxxx_xx___? value, bool flag)
        {
            return this.__xxx_x___xx___xxxx_xx_x.____x_xx_x__xxxx_xxx_x(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, value, flag);
        }

        public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx ___xx_x________xx__xx__x(List<Guid> thoughtIds)
        {
            return this.__xxx_x___xx___xxxx_xx_x._x_x_____xx__x_xx_x(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtIds);
        }

        public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx ____x____x____x___x_x_x(Guid thoughtId, List<Guid> ids, ____x_x____xxxxxx_xx___? firstValue, ____x_x____xxxxxx_xx___? secondValue)
        {
            // Unlike its neighbours, this call does not pass the identifier from
            // _x_xxx___xxx_xx_xx_x___.
            return this.__xxx_x___xx___xxxx_xx_x.__x_x___x_x_xxxxxx_x(thoughtId, ids, firstValue, secondValue);
        }

        /// <summary>
        /// Mode 0 passes the ids through unchanged. Any other mode first drops the id equal to
        /// __x__x_______x_x_xxx_xx and every id that either filter's __x_x_x_xxxxxx___x___xx_
        /// reports for. After the store call, _x___x_xx_xx_x_x_ runs before the result is returned.
        /// </summary>
        public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx _xxx_x____x___xxxxx__(List<Guid> thoughtIds, int mode)
        {
            ______xx_____xx______xxx._x_x___xxx______xx_xx._xx_x__xx__x_xx_xx___x firstFilter;
            ______xx_____xx______xxx._x_x___xxx______xx_xx.__xxx_x__x____x_x_xxxxx secondFilter;
            if (mode != 0)
            {
                firstFilter = this.____xxxx__xxxxx_xx_x_xx_();
                secondFilter = this._xx___xxx__x_x__x_xxx__();
                // The query builds a new list and assigns it to the parameter, so the caller's
                // list keeps all its ids.
                thoughtIds = (from id in thoughtIds
                              where id != this._x_xxx___xxx_xx_xx_x___.__x__x_______x_x_xxx_xx && !firstFilter.__x_x_x_xxxxxx___x___xx_(id) && !secondFilter.__x_x_x_xxxxxx___x___xx_(id)
                              select id).ToList<Guid>();
            }
            _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx by = this.__xxx_x___xx___xxxx_xx_x._____xxx_xx__xxx_xxx_x_(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtIds, mode);
            this._x___x_xx_xx_x_x_();
            return by;
        }

        public _x_________xxx___xx_xxx_._x__xx____xxxxx_________ _xxx__x____x_xx_x__xxx_(______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x kind, Guid thoughtId)
        {
            return this.__xxx_x___xx___xxxx_xx_x.__x__x___x___xxx__xxxxx_(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, kind);
        }

        public _x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx _x_x___xxxxxxxx___x_xxxx(string filePath, Guid thoughtId, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x location)
        {
            // Same steps as the next method; only the attachment type differs, here InternalFile.
            return this._x_xxx________x_xx___x(filePath, thoughtId, location, ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.InternalFile);
        }

        public _x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx _x___xx_xxx_x_xx____x_(string filePath, Guid thoughtId, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x location)
        {
            return this._x_xxx________x_xx___x(filePath, thoughtId, location, ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.InternalNotesFile);
        }

        /// <summary>
        /// Only the two internal file types are handled. The file name without its extension must
        /// parse as a Guid, or Guid.Parse throws. The file must also exist, since FileInfo.Length
        /// throws otherwise. The full file name is used for both name arguments.
        /// </summary>
        private _x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx _x_xxx________x_xx___x(string filePath, Guid thoughtId, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x location, ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x attachmentType)
        {
            switch (attachmentType)
            {
                case ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.InternalFile:
                case ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.InternalNotesFile:
                    {
                        string text = Path.GetFileName(filePath);
                        Guid id = Guid.Parse(Path.GetFileNameWithoutExtension(filePath));
                        FileInfo fileInfo = new FileInfo(filePath);
                        ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx attachment = new ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx(this.___x_x______x_x__x, thoughtId, location, text, text, fileInfo.Length, new DateTime?(fileInfo.LastWriteTimeUtc), attachmentType, 0.0);
                        // The parsed Guid replaces the generated id, so the record's id matches
                        // the file's name. Example: for
                        // ".../3f2504e0-4f89-11d3-9a0c-0305e82c3301.pdf" the id is that Guid.
                        attachment.Id = id;
                        return this.__xxx_x___xx___xxxx_xx_x.___xx___xx____xxx_____(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, attachment, false, ______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_.Added, null, "");
                    }
                default:
                    // Any other attachment type throws, with the type's name appended to the
                    // message.
                    throw new Exception(_x__x__xxx__x__x__xxx_xx("", "EÈªÕ\u009A&K") + string.Format("{0}", attachmentType));
            }
        }

        /// <summary>
        /// Works as a breadth-first walk that takes paths from the front of a list and appends new
        /// ones at the back. Every path visited, whether file or directory, gets the same status in
        /// the map. Reaching the same path twice makes Dictionary.Add throw. That happens when the
        /// input repeats a path or names a path also found by expanding a directory, since the
        /// duplicate check only looks at paths still waiting.
        /// </summary>
        public Dictionary<string, ______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_> _____xx__xxxxx____x___x_(______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_ status, params string[] paths)
        {
            Dictionary<string, ______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_> dictionary = new Dictionary<string, ______xx_____xx______xxx._xxx__x_xxxx_x___xxxx_x_>();
            List<string> nextAddresses = paths.ToList<string>();
            while (nextAddresses.Count > 0)
            {
                string text = nextAddresses[0];
                nextAddresses.RemoveAt(0);
                // When the path starts with this prefix, its first seven characters are cut off.
                // On Windows the path is also adjusted further before use.
                if (text.StartsWith(_x__x__xxx__x__x__xxx_xx("Z*&4bpI", ""), StringComparison.InvariantCultureIgnoreCase))
                {
                    text = text.Substring(7);
                    if (WelreLio.Common.ClientInfo.IsWindows)
                    {
                        if (text.StartsWith(_x__x__xxx__x__x__xxx_xx("@", "\u000F¾r/¥m\\"), StringComparison.InvariantCultureIgnoreCase))
                        {
                            text = text.Substring(1);
                        }
                        text = text.Replace(_x__x__xxx__x__x__xxx_xx("o", "ÝÏÎÃ"), _x__x__xxx__x__x__xxx_xx("Ù", "%í2@ßKV¬¯\u0012(ù«;"));
                    }
                }
                dictionary.Add(text, status);
                // Only existing directories are expanded. Their files and subdirectories join the
                // queue unless already waiting, while plain files and missing paths are only
                // recorded.
                if (Directory.Exists(text))
                {
                    string[] files = Directory.GetFiles(text);
                    string[] directories = Directory.GetDirectories(text);
                    foreach (string item in files)
                    {
                        if (!nextAddresses.Contains(item))
                        {
                            nextAddresses.Add(item);
                        }
                    }
                    foreach (string item2 in directories)
                    {
                        if (!nextAddresses.Contains(item2))
                        {
                            nextAddresses.Add(item2);
                        }
                    }
                }
            }
            return dictionary;
        }
    }
}
