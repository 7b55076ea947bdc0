/*
 * Builds the list of attachment candidates for a set of locations, expanding selected folders into
 * one candidate per file and subfolder beneath them. Before the list is built, the constructor
 * looks at the Modes entries set to SelectedFolder and may switch the first qualifying one to
 * MatchesWildcard, showing a message and logging it. Each location then becomes an
 * AttachmentCandidate with its own destination from the factory. When a valid folder candidate has
 * a mode other than None, its contents are walked breadth-first and added as nested candidates
 * that share its destination. The batch then reports overall validity and the combined errors of
 * its items.
 */
using System;
namespace WelreLio.____xx_x_xxxxx_xxxxx___.____xx__xxxx_xx_xxx_xxxx
{
    public sealed class AttachmentBatch
    {
        /// <summary>
        /// Wraps the private list in a read-only view, so callers can enumerate items in insertion
        /// order but cannot add or remove any.
        /// </summary>
        public System.Collections.Generic.IReadOnlyCollection<AttachmentCandidate> Items
        {
            get
            {
                return _items.AsReadOnly();
            }
        }

        /// <summary>
        /// Holds the same dictionary the caller passed in, so the mode changes made by the
        /// constructor are also visible through the caller's reference.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_> Modes
        {
            get;
            private set;
        }

        public __xxxx__x_x_xx_x__xx_x Context
        {
            get;
            private set;
        }

        /// <summary>
        /// Turns an encoded literal back into text: seed is the sum of the first four key
        /// characters, and each character at index i is XORed with (seed + 7 * i) % 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, with seed 300 the character at index 2 is XORed
                // with (300 + 14) % 255 = 59.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public bool IsAutomatic
        {
            get;
            private set;
        }

        public bool AllValid
        {
            get
            {
                // True when no item reports IsValid false, so an empty batch counts as valid.
                return System.Linq.Enumerable.Count<AttachmentCandidate>((System.Collections.Generic.IEnumerable<AttachmentCandidate>)_items, (AttachmentCandidate item) =>
                {
                    return !item.IsValid;
                }) == 0;
            }
        }

        public System.Collections.Generic.IEnumerable<__xxx__x____xxxxx__xx_x> Errors
        {
            get
            {
                // Concatenates each item's errors lazily in item order; a nested item's errors
                // come after those of the items added before it.
                return System.Linq.Enumerable.SelectMany<AttachmentCandidate, __xxx__x____xxxxx__xx_x>((System.Collections.Generic.IEnumerable<AttachmentCandidate>)_items, (AttachmentCandidate item) =>
                {
                    return item.Errors;
                });
            }
        }

        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x____x_x______xxxx__x Options
        {
            get;
            private set;
        }

        /// <summary>
        /// Clears only the ReadOnly bit and keeps every other attribute, writing the attributes
        /// back only when that bit was set.
        /// </summary>
        private static void RemoveReadOnlyAttribute(string path)
        {
            System.IO.FileAttributes attributes = System.IO.File.GetAttributes(path);
            if ((attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
            {
                attributes &= ~System.IO.FileAttributes.ReadOnly;
                System.IO.File.SetAttributes(path, attributes);
            }
        }

        /// <summary>
        /// Precondition: after prefix handling, every location must be a key in modes, because the
        /// lookups below use the indexer and would throw KeyNotFoundException otherwise.
        /// </summary>
        public AttachmentBatch(System.Collections.Generic.IEnumerable<string> locations, System.Collections.Generic.Dictionary<string, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_> modes, __xxxx__x_x_xx_x__xx_x context, WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.______xxx_x__x___xx____ settings, WelreLio._xxxxxx___xxx____xx_x__x._x____xxxxxx____x_x_x__x messages, System.Func<IAttachmentDestination> destinationFactory, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x____x_x______xxxx__x options = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x____x_x______xxxx__x.____________x_x_xx_xx__xx, string description = null, bool isAutomatic = false)
        {
            _items = new System.Collections.Generic.List<AttachmentCandidate>();
            Modes = modes;
            Context = context;
            Options = options;
            IsAutomatic = isAutomatic;
            string folderName = null;
            // The matching keys are copied with ToList first because the loop writes into Modes,
            // and changing a dictionary while enumerating it directly would throw.
            foreach (string path in System.Linq.Enumerable.ToList<string>(System.Linq.Enumerable.Select<System.Collections.Generic.KeyValuePair<string, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_>, string>(System.Linq.Enumerable.Where<System.Collections.Generic.KeyValuePair<string, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_>>(Modes, (System.Collections.Generic.KeyValuePair<string, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_> pair) =>
            {
                return pair.Value == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.SelectedFolder;
            }), (System.Collections.Generic.KeyValuePair<string, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_> pair) =>
            {
                return pair.Key;
            })))
            {
                // A file path has its read-only flag cleared before the helper runs on it; if the
                // helper reports Failed, the next entry is tried.
                if (System.IO.File.Exists(path))
                {
                    RemoveReadOnlyAttribute(path);
                    if (WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xxxx_x__x_x__x_x_xx_x__(path) == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx.Failed)
                    {
                        continue;
                    }
                    messages.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("\u001B\u0017\u001E\u001C\u0008¯ßîäóÍÅÕí©³¢°", "\u008CæÚüË¡"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode(">ðûÿå°æÃÃÓ¤¬\u0086¸®\u0090\u008E\u0093\u009DNnBykAOtP,\"\u00034%\u0001\u000F=\u0017\u001Cíèð", "©ã=°"), 0, false));
                    // Each branch handles at most one entry, since it breaks right after switching
                    // that entry to MatchesWildcard.
                    Modes[path] = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.MatchesWildcard;
                    Log.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("e", "ÏÏ\u0090Ïé¹ì°òµ\u0095À¿£¿°ú£éé¥é¯æ\u008Btmpoq¢ðþè\u0001ôù Ï\u008Cÿû") + path + Decode("Þ×¸oaq;OHI\u0017\\ l!?\0\u000CB\u0019\u0013èò²öÒ\u0087ÇÛ\u009C¶¹´ø½\u009FÍ\u0095\u0095l~y}m\u0006LDK. 36*\u000C\u0003\u001D", "HJªØ¾h"), System.Array.Empty<object>()), 73);
                    break;
                }
                // Directories get the same treatment, but through a helper that also writes
                // folderName, and that value is what gets logged.
                if (System.IO.Directory.Exists(path) && WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_.____xxx_x_x_x_x____x__(path, ref folderName) != WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx.Failed)
                {
                    messages.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("x69=+N0\u000F\u0007\u0012êäöÌöÒÁÑ", "í]O¢\u009B{Èágç¬è"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", "þuV\u0011çÓìVI"), 0, false));
                    Modes[path] = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.MatchesWildcard;
                    Log.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("", "¹\u0086ª¨³") + folderName + Decode("ÿø\u0099\u008F\u0081\u0091Ûnkh8}C\rF^#-}80\t\u0015S\u0015ó¨æø½ÑØ×\u0099¢¾î´²\u008C\u009E\u0099\u009Dr'oelOCRYK/\":", ""), System.Array.Empty<object>()), 83);
                    break;
                }
            }
            using (System.Collections.Generic.IEnumerator<string> enumerator = locations.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string entry = enumerator.Current;
                    string location = entry;
                    // A matching prefix is seven characters long, which is why exactly seven are
                    // cut off; the extra stripping and replacement below run only when the client
                    // flag is set.
                    if (location.StartsWith(Decode(" $8>XF_", ""), System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        location = location.Substring(7);
                        if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x)
                        {
                            if (location.StartsWith(Decode("»", ""), System.StringComparison.InvariantCultureIgnoreCase))
                            {
                                location = location.Substring(1);
                            }
                            location = location.Replace(Decode("\u0018", ""), Decode("ý", "2õu\u0004'ãdË\n\u009FÇ"));
                        }
                    }
                    // Each top-level location gets a fresh destination from the factory, and its
                    // nested items reuse that same instance.
                    IAttachmentDestination destination = destinationFactory();
                    // Names are truncated only for locations whose mode is not None.
                    AttachmentCandidate candidate = new AttachmentCandidate(location, Modes[location] != WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.None, options, description);
                    candidate.Destination = destination;
                    _items.Add(candidate);
                    // Only a valid folder with a mode other than None is expanded; files and URLs
                    // add just their own candidate.
                    if (candidate.IsValid && Modes[location] != WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_.None && candidate.Kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_.Folder)
                    {
                        // Relative names are measured from the parent, so they begin with the
                        // selected folder's own name.
                        string parentPath = new System.IO.DirectoryInfo(location).Parent.FullName;
                        // Breadth-first walk: for each folder, its files are added first, then its
                        // subfolders, and each subfolder is queued for a later visit.
                        System.Collections.Generic.Queue<string> pending = new System.Collections.Generic.Queue<string>();
                        pending.Enqueue(location);
                        while (pending.Count > 0)
                        {
                            string folder = pending.Dequeue();
                            // A folder that no longer exists when it is dequeued is logged and
                            // skipped, and the walk goes on.
                            if (!System.IO.Directory.Exists(folder))
                            {
                                Log.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("ÜñìÕÄÚÜâ\u00AD¹¥»\u0086\u0098\u009C\u0088{)g~rI\u000CQ_a;$?-\u0014\u000E\u0016C\u00A0", "ZQÕ\u0010ß¦") + folder, System.Array.Empty<object>()), 118);
                            }
                            else
                            {
                                foreach (string file in System.IO.Directory.EnumerateFiles(folder))
                                {
                                    // Names starting with a dot are skipped; for folders this also
                                    // means their contents are never visited.
                                    if (System.IO.Path.GetFileName(file)[0] != '.')
                                    {
                                        // The separator after the parent is skipped unless the
                                        // parent already ends with one, as a drive root does; with
                                        // parent C:\a, the file C:\a\b\c.txt becomes b/c.txt once
                                        // backslashes are turned into forward slashes.
                                        string relativeFile = file.Substring(parentPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? parentPath.Length : (parentPath.Length + 1));
                                        if (System.IO.Path.DirectorySeparatorChar == '\\')
                                        {
                                            relativeFile = relativeFile.Replace('\\', '/');
                                        }
                                        // Nested files are always created with name truncation on,
                                        // whatever the mode of the top-level location.
                                        AttachmentCandidate fileCandidate = new AttachmentCandidate(file, true, options, description);
                                        fileCandidate.DisplayName = relativeFile;
                                        fileCandidate.IsNested = true;
                                        fileCandidate.Destination = destination;
                                        // Beyond 150 characters the relative path makes the item
                                        // invalid, even though the candidate itself already
                                        // limited its Name.
                                        if (relativeFile.Length > 150)
                                        {
                                            fileCandidate.MarkNameTooLong();
                                        }
                                        _items.Add(fileCandidate);
                                    }
                                }
                                // Subfolders get the same relative naming and length check as
                                // files and are also added as candidates of their own.
                                foreach (string subfolder in System.IO.Directory.EnumerateDirectories(folder))
                                {
                                    if (System.IO.Path.GetFileName(subfolder)[0] != '.')
                                    {
                                        string relativeFolder = subfolder.Substring(parentPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? parentPath.Length : (parentPath.Length + 1));
                                        if (System.IO.Path.DirectorySeparatorChar == '\\')
                                        {
                                            relativeFolder = relativeFolder.Replace('\\', '/');
                                        }
                                        AttachmentCandidate folderCandidate = new AttachmentCandidate(subfolder, true, options, description);
                                        folderCandidate.DisplayName = relativeFolder;
                                        folderCandidate.IsNested = true;
                                        folderCandidate.Destination = destination;
                                        if (relativeFolder.Length > 150)
                                        {
                                            folderCandidate.MarkNameTooLong();
                                        }
                                        _items.Add(folderCandidate);
                                        pending.Enqueue(subfolder);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filled only in the constructor: top-level candidates in location order, each followed by
        /// its nested items in breadth-first order.
        /// </summary>
        private readonly System.Collections.Generic.List<AttachmentCandidate> _items;

        /// <summary>
        /// One static logger shared by every batch, named with a string decoded by the same
        /// routine.
        /// </summary>
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Log = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(Decode("ÏÊÌòÅß¬¢ý\u0099\u008E\u009A\u008AØ¼qxryIEJXI\u0007978\u0014\u000E\u0001\u001B3óïãùëÏÂÚü°¦¥§", "\u0082¢·¾<G\u0099Pv6Ö"));
    }
}
