/*
 * Builds a tree of folders from the thoughts in the model and their parent-child links, then
 * either prints that tree as indented text or writes it to disk as nested directories holding each
 * thought's attachments. The build step gives every thought one main folder under a single chosen
 * parent. Unparented thoughts and thoughts on a loop of links become top-level folders, and marked
 * extra copies are added under a thought's other parents. Both output methods read the sorted
 * folder list the build step leaves in a field, so the build must run first. The export pass
 * creates a directory per main folder, copies or links its attachments, renders it through
 * caller-supplied callbacks, and finally asks the link callback to point each extra copy at the
 * thought's main directory.
 */
using Ixlerio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using Microsoft.EntityFrameworkCore;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
namespace WelreLio._x______xxxx_x_x__x_xx_
{
    /// <summary>
    /// Holds the model, the attachment store and the folder list between the build step and the two
    /// output methods.
    /// </summary>
    public class _xx_____xx___________x_x
    {
        /// <summary>
        /// One entry of the output tree: a thought plus its lineage. Several entries share a
        /// ThoughtId when extra copies are added under other parents.
        /// </summary>
        class Folder : IComparable<object>
        {
            /// <summary>
            /// Lower-cased concatenation of the names along the lineage, built by CreateFolder; it
            /// is the only thing CompareTo looks at.
            /// </summary>
            private readonly string _sortKey;
            /// <summary>
            /// True for the extra copies placed under a thought's non-main parents; these get no
            /// details in the text output and become links instead of directories on export.
            /// </summary>
            public bool IsNested { get; set; }
            public Guid ThoughtId { get; private set; }
            /// <summary>
            /// Starts with a top-level thought and ends with ThoughtId; its count is the depth used
            /// for indentation.
            /// </summary>
            public List<Guid> Lineage { get; private set; }

            public Folder(Guid thoughtId, List<Guid> lineage, string sortKey)
            {
                ThoughtId = thoughtId;
                Lineage = lineage;
                _sortKey = sortKey;
            }

            /// <summary>
            /// Casts the argument to Folder, so sorting works only on lists that hold nothing but
            /// Folder objects; the comparison of the two sort keys is done by the static helper.
            /// </summary>
            public int CompareTo(object other)
            {
                return __x__xxx_xxxxxx_x__xx__x.________x_xxx_x___xx_x__(_sortKey, ((Folder)other)._sortKey);
            }
        }

        /// <summary>
        /// Cap applied by ToFileName, so a 40-character name keeps only its first 25 characters
        /// before trimming.
        /// </summary>
        private const int MaxNameLength = 25;
        /// <summary>
        /// Receives the messages SaveThought writes when an attachment source is missing or a copy
        /// target already exists.
        /// </summary>
        private static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Logger = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(Decode(
"NIMmD\\-%|\u001A\u000F\u0015\u000B[4êïãùíÅÅÍþº¹¿¥ª\u0080\u009E",
"\u008EåI\\\u0082,½¼F"));
        /// <summary>
        /// Appended after every name in a sort key, so lineage [A, B] gives name(A) + separator +
        /// name(B) + separator before lower-casing.
        /// </summary>
        private static readonly string KeySeparator = Decode(
"",
"");
        /// <summary>
        /// Put in front of the text line of every extra copy.
        /// </summary>
        private static readonly string NestedMarker = Decode(
"Ó×",
"Ì\rFÐ´°ðúúO\u0016\u008B¬*\u0016");
        /// <summary>
        /// Put in front of every note line in the detailed text output.
        /// </summary>
        private static readonly string NotePrefix = Decode(
"\u009A\u009E",
"ê²WÂ¶P\u0017òcø*Ní");
        /// <summary>
        /// Put in front of every URL in the detailed text output.
        /// </summary>
        private static readonly string UrlPrefix = Decode(
"\u009D\u009D",
"!\u000B8R");
        /// <summary>
        /// Chooses the rule AddNestedFolders uses when a child has several already placed parents:
        /// true picks the parent with the most children, false the one with the fewest.
        /// </summary>
        private static readonly bool PreferMostChildren = true;
        /// <summary>
        /// Used to look up attachment details, open note content and render a thought; _model
        /// supplies the thoughts, links and attachments.
        /// </summary>
        private readonly _x___xx_x__xx__x_xx_xx _store;
        private readonly WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xxx___xxx_xx___x____xx _model;
        /// <summary>
        /// Replaced and filled by the build method, then read in sorted order by both output
        /// methods.
        /// </summary>
        private List<Folder> _folders = new List<Folder>();
        public _xx_____xx___________x_x(_x___xx_x__xx__x_xx_xx store, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xxx___xxx_xx___x____xx model)
        {
            _store = store;
            _model = model;
        }
        /// <summary>
        /// Runs in three phases: the top-level thoughts and everything reachable below them, then
        /// any remaining looped groups, then the extra copies under other parents, followed by a
        /// sort. Calling it again discards the previous tree.
        /// </summary>
        public void ___x__xxxxxx__x_xx___x_()
        {
            _folders = new List<Folder>();
            var allIds = _model._x_x_xx__x__x__xxx_x____.Select(thought => ((_xx__xx_xxxxx___xxxx_x)thought).Id).ToList();   // IDs of all Thoughts
            var processed = new List<Guid>();   // Thoughts already tabulated, no need to iterate over them multiple times
            var foldersById = new Dictionary<Guid, Folder>();   // Thought IDs already discovered, with their Folder objects

            // Find all unparented items, and add them as the 0th nested folder
            var roots = allIds.Where(id => GetParents(id).Count == 0).ToList();
            // Each root gets a one-element lineage and is marked processed, so the next loop
            // attaches its children.
            foreach (var rootId in roots)
            {
                processed.Add(rootId);

                var lineage = new List<Guid>();
                lineage.Add(rootId);
                var folder = CreateFolder(rootId, lineage);
                _folders.Add(folder);
                foldersById.Add(rootId, folder);
            }

            
            // AddNestedFolders appends to processed, so this index loop also visits thoughts added
            // while it runs, placing them breadth-first from the roots; a foreach would throw on
            // the changing list.
            for (var i = 0; i < processed.Count; i++)
            {
                AddNestedFolders(processed[i], processed, _folders, foldersById);
            }

            // Only main folders exist at this point, one per placed thought, so a shortfall means
            // some thoughts are unreachable from every root. Each such thought has parents that
            // are all unplaced too, so going upward from it must eventually loop.
            while (_folders.Count != allIds.Count)
            {
                // Takes the first unplaced thought in model order.
                var start = allIds.First(id => !foldersById.ContainsKey(id));    // Starting point for branch search
                var covered = new HashSet<Guid>();    // Branch thoughts already covered
                var frontier = new HashSet<Guid>();
                frontier.Add(start);
                var branchRoot = Guid.Empty;

                // Walks upward one level at a time. The first thought found with a parent already
                // covered lies on a loop and becomes the branch root. Example: A and B are each
                // other's parent and the walk starts at A. A's parent B is not covered, so B
                // becomes the next frontier and A is covered. B's parent A is covered, so B is the
                // branch root.
                while (true)
                {
                    var next = new HashSet<Guid>();
                    foreach (var current in frontier)
                    {
                        var parentIds = GetParents(current).Select(thought => ((_xx__xx_xxxxx___xxxx_x)thought).Id).ToList();

                        // FirstOrDefault yields Guid.Empty when no parent is covered, so
                        // inequality with Guid.Empty means a covered parent was found.
                        if (parentIds.FirstOrDefault(id => covered.Contains(id)) != Guid.Empty)
                        {
                            branchRoot = current;
                            // Leaves only the foreach; the check after it ends the outer loop.
                            break;
                        }

                        foreach (var parentId in parentIds)
                        {
                            next.Add(parentId);
                        }

                        covered.Add(current);
                    }

                    if (branchRoot != Guid.Empty)
                    {
                        break;
                    }

                    frontier = next;
                }

                // The branch root becomes a top-level folder with a one-element lineage even
                // though it has parents; phase three skips it because of that length.
                processed.Add(branchRoot);
                var branchLineage = new List<Guid>();
                branchLineage.Add(branchRoot);
                var branchFolder = CreateFolder(branchRoot, branchLineage);
                _folders.Add(branchFolder);
                foldersById.Add(branchRoot, branchFolder);

                // Starts at the branch root's index; because AddNestedFolders keeps appending to
                // processed, the loop goes on over everything newly placed beneath it without
                // revisiting earlier entries.
                for (var j = processed.Count - 1; j < processed.Count; j++)
                {
                    AddNestedFolders(processed[j], processed, _folders, foldersById);
                }
            }

            foreach (var thoughtId in allIds)
            {
                var parents = GetParents(thoughtId);

                // After the loop above, every thought has a main folder, so only the parent count
                // decides whether copies are needed.
                if (parents.Count != 0 && foldersById.ContainsKey(thoughtId))
                {
                    var lineage = foldersById[thoughtId].Lineage;

                    // A one-element lineage marks a top-level folder, which gets no copies even
                    // when it has parents.
                    if (lineage.Count >= 2)
                    {
                        // The second-to-last entry is the parent the thought was placed under; it
                        // is excluded below so the thought is not copied under it a second time.
                        var folderParentId = lineage[lineage.Count - 2];

                        // Add a nested copy of the thought under each of its other parents
                        foreach (var parent in parents.Where(candidate => ((_xx__xx_xxxxx___xxxx_x)candidate).Id != folderParentId))
                        {
                            // A copy's lineage is the other parent's main lineage plus the
                            // thought, so parent lineage [R, P] gives [R, P, T]. Copies are not
                            // added to foldersById, so a thought's children appear only under its
                            // main folder and copies never get copies of their own.
                            var nestedLineage = new List<Guid>();
                            var parentFolder = foldersById[((_xx__xx_xxxxx___xxxx_x)parent).Id];
                            nestedLineage.AddRange(parentFolder.Lineage); 
                            nestedLineage.Add(thoughtId);

                            var nestedFolder = CreateFolder(thoughtId, nestedLineage);
                            nestedFolder.IsNested = true;
                            _folders.Add(nestedFolder);
                        }
                    }
                }
            }

            // Orders all folders by their sort keys. Export reads the names of every ancestor
            // while handling a folder, so it depends on this order placing each ancestor's main
            // folder earlier.
            _folders.Sort();
        }
        /// <summary>
        /// Writes one line per folder in sorted order, indented by depth minus one units. With
        /// includeDetails, each main folder also gets its URLs and note lines, indented one unit
        /// deeper than its name.
        /// </summary>
        public string ___x__xx__x_xx__xx______(bool includeDetails)
        {
            var sb = new StringBuilder();
            // Picks between the two line endings using the static flag.
            var nl = _xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x ? Decode("JD", "|Ø$Í\u009D") : Decode("\r", "");

            foreach (var folder in _folders)
            {
                var depth = folder.Lineage.Count;
                for (var i = 0; i < depth - 1; i++)
                {
                    sb.Append(Decode("\u0014", "\u0085mÑX\u0095Ï?Jdñ"));
                }

                if (folder.IsNested)
                {
                    sb.Append(NestedMarker);
                }

                // The display name comes from GetThoughtName with useName false, a different
                // property from the Name used in sort keys.
                sb.Append(GetThoughtName(folder.ThoughtId, false) + nl);

                // The non-short-circuit & evaluates both bools, which gives the same result as &&
                // here.
                if (!folder.IsNested & includeDetails)
                {
                    var indent = "";

                    // Details get depth units of indent, one more than the name line, so they sit
                    // beneath the name.
                    for (var i = 0; i < depth; i++)
                    {
                        indent += Decode("¤", ",\u0019¬»");
                    }

                    var urls = GetUrls(folder.ThoughtId);
                    foreach (var url in urls)
                    {
                        sb.Append(indent + UrlPrefix + url + nl);
                    }

                    var notes = ReadNotes(folder.ThoughtId);
                    if (!string.IsNullOrWhiteSpace(notes))
                    {
                        // Splits on '\n' only, so a '\r' before it stays at the end of each note
                        // line.
                        foreach (var line in notes.Split('\n'))
                        {
                            sb.Append(indent + NotePrefix + line + nl);
                        }
                    }
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Exports the tree under outputDirectory. createLink receives a link path and its target
        /// path; render receives the rendered content, the thought's directory and the render name.
        /// Folders are handled in sorted order, and progress is reported after each one.
        /// </summary>
        public void __xx_xxxx__x__xxx___xxx(
            string outputDirectory,
            __x___xx___xx_xxx_xx___ progress,
            UserMessageService reporter,
            CancellationToken cancellationToken,
            Action<string, string> createLink,
            Action<__xxx__xxx_x__xx._____xxxxxxx_x_x___x_xx, string, string> render)
        {
            // Directory.CreateDirectory does nothing when the directory already exists.
            Directory.CreateDirectory(outputDirectory);

            // names and paths record the chosen file-system name and relative path of each
            // thought's main folder; usedPaths collects every relative path claimed so far, for
            // GetUniqueName.
            var names = new Dictionary<Guid, string>();
            var paths = new Dictionary<Guid, string>();
            var usedPaths = new HashSet<string>();
            var nestedFolders = new List<Folder>();
            


            progress._x__x_xx__x__xx___xxxxx = _x___x_xxx_x__xx_x_x____.___xxx_xx__xxx___x_;
            progress._____x_xx_xxx____x_xx__x = _x___x_xxx_x__xx_x_x____.___xxx_xx__xxx___x_x___x;
            progress._xxx__xx___x_xxxx_____ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("X\\[]K4\u0003'40\u000C\r_;\rãìàòÌÎöØÒ¡©¡©\u00A0\u0086\u008B°\u0094ii`", "rx¶{mÓ±CE"), 0, false);
            // Progress starts at 5, and the folder loop below raises it to 98.
            progress._xxx_xx__xxx___x__ = 5;

            reporter.___xxxx__x_xxxxxx_x_x___(progress);

            var total = _folders.Count;
            var done = 0;

            foreach (var folder in _folders)
            {
                var prefixBuilder = new StringBuilder();
                // Joins the chosen names of all ancestors, each followed by the separator. The
                // names lookup throws KeyNotFoundException if an ancestor's main folder has not
                // been handled yet.
                for (int i = 0; i < folder.Lineage.Count - 1; i++)
                {
                    prefixBuilder.Append(names[folder.Lineage[i]] + Decode("\u008A", "G|\u0019È£¨J\u00AD3|"));
                }

                var prefix = prefixBuilder.ToString();
                var name = GetUniqueName(prefix, folder.ThoughtId, usedPaths);
                var relativePath = prefix + name;

                // A main folder records its name and path before any later folder needs them as a
                // prefix or link target.
                if (!folder.IsNested)
                {
                    names.Add(folder.ThoughtId, name);
                    paths.Add(folder.ThoughtId, relativePath);
                    usedPaths.Add(relativePath);

                    Directory.CreateDirectory(outputDirectory + Decode("\u0092", "«¡Þ\u0091swwª=\"") + relativePath);

                    SaveThought(folder.ThoughtId, outputDirectory + Decode("v", "") + relativePath, createLink, render);
                }
                else
                {
                    // Nested items are processed after the main items, in case they need to refer to a folder embedded in the main output
                    nestedFolders.Add(folder);
                }

                // done counts main folders and deferred copies alike, so the percentage reaches 98
                // at the end of the loop. For example, total 10 and done 5 give 5 + (int)46.5 =
                // 51.
                done++;

                progress._xxx_xx__xxx___x__ = 5 + (int)(93.0 * ((double)done / (double)total));
                reporter.___xxxx__x_xxxxxx_x_x___(progress);

                // Returning here keeps the directories already written and skips the link phase.
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
            }

            progress._xxx__xx___x_xxxx_____ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "÷v¨ÍI\u009F\u001BÅ\u0011"), 0, false);
            progress._xxx_xx__xxx___x__ = 98;
            progress._____x_xx_xxx____x_xx__x = _x___x_xxx_x__xx_x_x____.________xx_x_x___x____x____;

            reporter.___xxxx__x_xxxxxx_x_x___(progress);

            foreach (var folder in nestedFolders)
            {
                // The second-to-last lineage entry is the parent the copy sits under. paths holds
                // it, and also the thought itself, because every thought's main folder was
                // exported in the loop above.
                var parentId = folder.Lineage[folder.Lineage.Count - 2];

                var name = GetUniqueName(paths[parentId], folder.ThoughtId, usedPaths);
                var relativePath = paths[parentId] + Decode("s", "\u0080ßÐ+ü§") + name;

                usedPaths.Add(relativePath);

                // Places the link at the copy's relative path, pointing at the thought's main
                // directory; what a link is depends on the callback.
                createLink(
                    outputDirectory + Decode("¨", "I¢u&Ô(ye$ç") + relativePath,
                    outputDirectory + Decode("M", "\u000CWZ¤\u001BRãQ!¤") + paths[folder.ThoughtId]);

                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// XORs each character with a mask that starts at a seed taken from the key and grows by 7
        /// per position, taken modulo 255. For example, a seed of 100 gives masks 100, 107 and 114
        /// for the first three characters. Applying it again with the same key restores the input.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            // Adds the first four key characters and casts the sum to char, so it wraps at 65536.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Fills one thought's directory. It copies file and folder attachments, creates links for
        /// linked attachments, and hands the rendered thought to render. It then copies media into
        /// a subfolder named after renderName and writes each URL attachment as a small text file.
        /// </summary>
        private void SaveThought(Guid thoughtId, string directory, Action<string, string> createLink, Action<__xxx__xxx_x__xx._____xxxxxxx_x_x___x_xx, string, string> render)
        {
            var renderName = Decode(
"¸óËß×Êí¦½¦¹\u0097\u0099",
"òËM\u008A\u0017g");

            foreach (var attachment in GetFileAttachments(thoughtId)) // Each of the items in this folder
            {
                var info = _store.___x_xx_x_xxx_x_____x(((_xx__xx_xxxxx___xxxx_x)attachment).Id);

                // GetFileAttachments returns two types, and this branch and the next handle each
                // of them differently.
                if (info._x_xxx___xxxxx_____xx__ == _xx_xx__xxxxx_x_xxxxx_x.____xx___x_x_x__x__xx__)
                {
                    if (File.Exists(info.________x________xxx_xx))
                    {
                        var target = directory + Decode("Â", "°¿Ú¢pd\u000F\u000C") + info._x__x__x_xx_xxxxxx_x__x;

                        // An existing target is never overwritten; only a log entry is made, so
                        // the first attachment copied under a given name is the one kept.
                        if (!File.Exists(target))
                        {
                            File.Copy(info.________x________xxx_xx, target);
                        }
                        else
                        {
                            Logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("OynFKUA\u001F%\"$2\u0007\rP_\u001AðüÿóÂÉÛÓ\u009D¥¿¦¸\u0083\u008F\u0083\u0090\u0092p+`|CH\\Q\u001C.%\",\u007F" + "\n\u0004\u001F\u001Eîð¹\u00AD¾", "\u001DÚ^·j{òo¨¢\u0083É®×") + target));
                        }
                    }
                    else
                    {
                        Logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "C~D¿G") + info.________x________xxx_xx));
                    }
                }
                else if (info._x_xxx___xxxxx_____xx__ == _xx_xx__xxxxx_x_xxxxx_x.____x___xx__x_x_x__x_x__x__)
                {
                    if (Directory.Exists(info.________x________xxx_xx))
                    {
                        // Copies the attachment's directory through the static helper, passing the
                        // two true flags.
                        __x__xxx_xxxxxx_x__xx__x._x_x__xx_x_x_____x_xxxx(info.________x________xxx_xx, directory + Decode("[", "") + info._x__x__x_xx_xxxxxx_x__x, true, true);
                    }
                    else
                    {
                        Logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("\u0084¦¼³»\u0097Ì\u0097\u0095gz0yqQ\u000CVB(;;l}", "") + info.________x________xxx_xx));
                    }
                }
            }

            foreach (var attachment in GetLinkedAttachments(thoughtId))
            {
                var info = _store.___x_xx_x_xxx_x_____x(((_xx__xx_xxxxx___xxxx_x)attachment).Id);

                // The link sits in the thought's directory under the attachment's name and points
                // at the original location; unlike the copies, the source's existence is not
                // checked.
                createLink(directory + Decode("¾", "Â\u009DáOº\t:ZÊê±") + info._x__x__x_xx_xxxxxx_x__x, info.________x________xxx_xx);
            }

            // Renders the thought with renderName, and the callback receives that same name with
            // the thought's directory.
            var rendered = _store._____xx_x___xxxx_x___(thoughtId, __xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.____xxxx__x_x__xxx____x, false, true, false, renderName);
            render(rendered, directory, renderName);

            foreach (var attachment in GetMediaAttachments(thoughtId))
            {
                var info = _store.___x_xx_x_xxx_x_____x(((_xx__xx_xxxxx___xxxx_x)attachment).Id);

                if (File.Exists(info.________x________xxx_xx))
                {
                    // The media subfolder is created once per attachment; CreateDirectory is
                    // harmless when it already exists.
                    var mediaDirectory = directory + Decode("m", "") + renderName;
                    Directory.CreateDirectory(mediaDirectory);
                    File.Copy(info.________x________xxx_xx, mediaDirectory + Decode("\u0087", "") + info._x__x__x_xx_xxxxxx_x__x);
                }
                else
                {
                    Logger._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("\t!!9\u0010J\u0010\u000B\u000Cãù´ýËÅÕ\u0097×¶ì¾³" + "\u0092\u009B\u0086\u0098\u009A%!3sFF@DX kz", "\u00A0é©\u0013\u001BË¡ª¼Ù$,sÑ§\u0082òóÑþôï") + info.________x________xxx_xx + Decode("ä", "óÖ\"àá\u009D,ûBI")));
                }
            }

            foreach (var attachment in GetUrlAttachments(thoughtId))
            {
                var info = _store.___x_xx_x_xxx_x_____x(((_xx__xx_xxxxx___xxxx_x)attachment).Id);
                // The text written is a fixed decoded prefix followed by the attachment property.
                var content = Decode("ip.3+'2\u0006\u001E\"\u0010\u0010ôù÷îÖôºâì\u0089ñ", "N=ãÂE\u008E&^§,") + info.__xxx_x____xxxxxxx_x_xx_;
                // The file name is ToFileName of the attachment name plus a fixed suffix.
                // WriteAllText replaces any existing file, and the parameterless UTF8Encoding
                // writes no byte-order mark.
                File.WriteAllText(directory + Decode("I", "\u008FÓZ¨\u000B") + ToFileName(info._x__x__x_xx_xxxxxx_x__x) + Decode("Þ\u0082\u008Cj", "Än¶\u0007o\u0086µbñ"), content, new UTF8Encoding());
            }
        }

        /// <summary>
        /// Trims after truncating and again at the end, so no leading or trailing whitespace
        /// survives either path. For example, a 30-character name keeps its first 25 characters,
        /// then any trailing spaces are removed.
        /// </summary>
        private string ToFileName(string text)
        {
            text = __x__xxx_xxxxxx_x__xx__x._x___xxx_x__x_xx_xx___(text, false, true);  // Strip HTML tags
            if (text.Length > MaxNameLength)     // Truncate to a maximum of n characters
            {
                text = text.Substring(0, MaxNameLength).Trim();      // Truncate the text
            }

            return text.Trim();
        }

        /// <summary>
        /// Returns only the name part, which the caller joins to the prefix. Uniqueness is checked
        /// on prefix + name against usedPaths, and the method loops until it finds a free
        /// combination.
        /// </summary>
        private string GetUniqueName(string prefix, Guid thoughtId, HashSet<string> usedPaths)
        {
            string name = GetThoughtName(thoughtId, false);

            name = ToFileName(name);

            var length = name.Length;
            // Strips trailing dots and spaces, which Windows file systems do not keep in names;
            // "Plan. " becomes "Plan".
            while (length > 0 && (name[length - 1] == '.' || name[length - 1] == ' '))
            {
                length--;
            }

            // A name made only of dots and spaces, or an empty one, gets the fixed fallback name.
            if (length == 0)
            {
                name = Decode("D", "¦(XBÜ\u001BODbc$¡");
            }
            else
            {
                name = length == name.Length ? name : name.Remove(length);
            }

            var path = prefix + name;
            if (!usedPaths.Contains(path))
            {
                return name;
            }
            else
            {
                // The counter starts at 2, so the first clash gets 2, the next 3, and so on until
                // the path is free.
                int i = 2;
                while (true)
                {
                    #pragma warning disable CA1305 // Specify IFormatProvider
                    var newname = name + Decode("Ü,", "Ö\u0095ä«q'¬") + string.Format("{0}", i) + Decode(",", "");
                    path = prefix + newname;
                    if (!usedPaths.Contains(path))
                    {
                        return newname;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Gives each still unplaced child of parentId a main folder under one of its already
        /// processed parents. Appending to folders, foldersById and processed is what lets the
        /// caller's index loops reach the new children.
        /// </summary>
        private void AddNestedFolders(Guid parentId, List<Guid> processed, List<Folder> folders, Dictionary<Guid, Folder> foldersById)
        {
            // Go through the outbound nest links to sort the nested thoughts into tree folders
            foreach (var child in GetChildren(parentId))
            {
                // Already placed children are skipped, so the first placement of a thought is
                // final and it never gets a second main folder.
                if (!foldersById.ContainsKey(((_xx__xx_xxxxx___xxxx_x)child).Id))
                {
                    var receiverId = Guid.Empty; // The parent that'll receive the nested thought
                    var matches = 0;    // Number of matches

                    // Counts the parents already processed; receiverId ends as the last such
                    // parent, which is the answer when exactly one matches.
                    var parents = GetParents(((_xx__xx_xxxxx___xxxx_x)child).Id);
                    foreach (var parent in parents)
                    {
                        if (processed.Contains(((_xx__xx_xxxxx___xxxx_x)parent).Id))
                        {
                            matches += 1;
                            receiverId = ((_xx__xx_xxxxx___xxxx_x)parent).Id;
                        }
                    }

                    // Throws when none of the child's parents is processed. When parentId is
                    // processed and present among the thoughts, GetParents returns it, so the
                    // count is at least one.
                    if (matches == 0)
                    {
                        throw new Exception(Decode("ÔðÁÄ×Ú®éµ¥¬\u008A\u009EÓ×\"g\u007F7nD^VT5;o93D\u001F\u001A\u001C" + "\u00A0äûçîÆÄÅ\u0098Ï§¿±µ\u0096É\u009C\u009E\u008Dr", "-åÑ³§"));
                    }
                    else if (matches != 1)
                    {
                        // Pick the candidate by its number of nested thoughts
                        int fewestChildren = -1, mostChildren = -1;
                        // With PreferMostChildren true, the processed parent with the most
                        // children wins, and the strict comparison keeps the earlier one in model
                        // order on a tie; parents with 3 and 5 children give the second.
                        foreach (var parent in parents)
                        {
                            if (processed.Contains(((_xx__xx_xxxxx___xxxx_x)parent).Id))
                            {
                                int childCount = GetChildren(((_xx__xx_xxxxx___xxxx_x)parent).Id).Count;

                                if (PreferMostChildren)
                                {
                                    if (mostChildren == -1 || childCount > mostChildren)
                                    {
                                        mostChildren = childCount;
                                        receiverId = ((_xx__xx_xxxxx___xxxx_x)parent).Id;
                                    }
                                }
                                else if (fewestChildren == -1 || childCount < fewestChildren)
                                {
                                    fewestChildren = childCount;
                                    receiverId = ((_xx__xx_xxxxx___xxxx_x)parent).Id;
                                }
                            }
                        }
                    }

                    // Builds a new list from the receiver's lineage plus the child, so the two
                    // folders never share one lineage list.
                    var lineage = new List<Guid>();
                    // The indexer throws KeyNotFoundException for an unknown key; every processed
                    // id was added to foldersById at the same time.
                    var receiver = foldersById[receiverId];
                    if (receiver != null)
                    {
                        if (receiver.Lineage != null)
                        {
                            lineage.AddRange(receiver.Lineage);
                        }
                    }

                    var childId = ((_xx__xx_xxxxx___xxxx_x)child).Id;
                    lineage.Add(childId);

                    var folder = CreateFolder(childId, lineage);
                    folders.Add(folder);
                    foldersById.Add(childId, folder);
                    processed.Add(childId);
                }
            }
        }

        /// <summary>
        /// Single throws InvalidOperationException unless exactly one thought has the id. useName
        /// true returns Name, which sort keys use; false returns the other property, which display
        /// and file names use.
        /// </summary>
        private string GetThoughtName(Guid thoughtId, bool useName = false)
        {
            if (useName)
            {
                return _model._x_x_xx__x__x__xxx_x____.Single(thought => ((_xx__xx_xxxxx___xxxx_x)thought).Id == thoughtId).Name;
            }

            return _model._x_x_xx__x__x__xxx_x____.Single(thought => ((_xx__xx_xxxxx___xxxx_x)thought).Id == thoughtId)._xx_____x_xxxxx_x_x_xxxx;
        }

        // Get the thoughts that are nested by the provided thought
        private List<____xx__xx_x___x_xxxx_x_> GetChildren(Guid parentId)
        {
            // A parent-child link has ThoughtIdA as the parent and ThoughtIdB as the child; only
            // links of kind Normal count.
            var childIds = _model._______xx_x_xx_x_xxxxxx_
                .Where(link => link.Kind == ___xx_xx____x__x_____xx.Normal && link.Relation == _xxxx_x__xx__x_x_x___x_x.Child && link.ThoughtIdA == parentId)
                .Select(link => link.ThoughtIdB).ToList();

            // Returns thoughts in model order rather than link order, and duplicate links yield a
            // single entry.
            return _model._x_x_xx__x__x__xxx_x____.Where(thought => childIds.Contains(((_xx__xx_xxxxx___xxxx_x)thought).Id)).ToList();
        }


        /// <summary>
        /// Mirrors GetChildren, matching on ThoughtIdB and collecting ThoughtIdA.
        /// </summary>
        private List<____xx__xx_x___x_xxxx_x_> GetParents(Guid childId)
        {
            var parentIds = _model._______xx_x_xx_x_xxxxxx_
                .Where(link => link.Kind == ___xx_xx____x__x_____xx.Normal && link.Relation == _xxxx_x__xx__x_x_x___x_x.Child && link.ThoughtIdB == childId)
                .Select(link => link.ThoughtIdA).ToList();

            return _model._x_x_xx__x__x__xxx_x____.Where(thought => parentIds.Contains(((_xx__xx_xxxxx___xxxx_x)thought).Id)).ToList();
        }

        /// <summary>
        /// Collects the attachments of thoughtId with either of the two listed types; SaveThought
        /// copies these into the render subfolder.
        /// </summary>
        private List<__xx__xxx_xx___xxxxx___x> GetMediaAttachments(Guid thoughtId)
        {
            return _model._xxx_xxx_______x__xx_
                .Where(attachment => attachment.SourceId == thoughtId && (attachment.Type == _xx_xx__xxxxx_x_xxxxx_x.__x_x_xx___x_xx_x_xx_x_ || attachment.Type == _xx_xx__xxxxx_x_xxxxx_x.______x_xxxx__xxx___x_))
                .ToList();
        }
        /// <summary>
        /// SaveThought turns these attachments into links to their original location.
        /// </summary>
        private List<__xx__xxx_xx___xxxxx___x> GetLinkedAttachments(Guid thoughtId)
        {
            return _model._xxx_xxx_______x__xx_
                .Where(attachment => attachment.SourceId == thoughtId && (attachment.Type == _xx_xx__xxxxx_x_xxxxx_x._x_x__xxx_x_x_xx_x_x_xx_ || attachment.Type == _xx_xx__xxxxx_x_xxxxx_x._x_x__xxxx_xx_x____xx__x))
                .ToList();
        }

        /// <summary>
        /// SaveThought writes each of these attachments as a text file.
        /// </summary>
        private List<__xx__xxx_xx___xxxxx___x> GetUrlAttachments(Guid thoughtId)
        {
            return _model._xxx_xxx_______x__xx_
                .Where(attachment => attachment.SourceId == thoughtId && attachment.Type == _xx_xx__xxxxx_x_xxxxx_x._xxxxxx_x__xxx__x_xxxxxx_)
                .ToList();
        }

        private List<__xx__xxx_xx___xxxxx___x> GetReferenceAttachments(Guid thoughtId)
        {
            return _model._xxx_xxx_______x__xx_
                .Where(attachment => attachment.SourceId == thoughtId && attachment.Type == _xx_xx__xxxxx_x_xxxxx_x.______xx__xx_xxxx_xx_x_x)
                .ToList();
        }

        /// <summary>
        /// SaveThought tells the two types apart again through the attachment details from _store.
        /// </summary>
        private List<__xx__xxx_xx___xxxxx___x> GetFileAttachments(Guid thoughtId)
        {
            return _model._xxx_xxx_______x__xx_
                .Where(attachment => attachment.SourceId == thoughtId && (attachment.Type == _xx_xx__xxxxx_x_xxxxx_x.____xx___x_x_x__x__xx__ || attachment.Type == _xx_xx__xxxxx_x_xxxxx_x.____x___xx__x_x_x__x_x__x__))
                .ToList();
        }


        /// <summary>
        /// Return the location of all link attachments of a thought
        /// </summary>
        private List<string> GetUrls(Guid thoughtId)
        {
            // Uses the same filter as GetUrlAttachments but returns Location, for the detailed
            // text output.
            return _model._xxx_xxx_______x__xx_
                .Where(attachment => attachment.SourceId == thoughtId && attachment.Type == _xx_xx__xxxxx_x_xxxxx_x._xxxxxx_x__xxx__x_xxxxxx_)
                .Select(attachment => attachment.Location).ToList();
        }

        /// <summary>
        /// Reads only the flagged attachment with the latest ModificationDateTime. It returns an
        /// empty string when there is none or when the opened content's flag is false.
        /// </summary>
        private string ReadNotes(Guid thoughtId)
        {
            var latest = _model._xxx_xxx_______x__xx_
                .Where(attachment => attachment.SourceId == thoughtId && attachment._xx_x_xx_x__x____x____x_)
                .OrderByDescending(attachment => ((_x__x__xxxxxx_x__x_x)attachment).ModificationDateTime)
                .FirstOrDefault();

            if (latest == null)
            {
                return "";
            }

            // The using blocks dispose the reader and the content once the text is read.
            using (var content = _store._xxx___x____x_______x_x(((_xx__xx_xxxxx___xxxx_x)latest).Id))
            {
                if (!content._____xxxx__x_xx___xxx_xx)
                {
                    return "";
                }

                using (var reader = new StreamReader(content._xx_x_xxx_x____x__x___xx))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Builds the sort key from the Name of every thought in the lineage. ToLower uses the
        /// current culture, so names that differ only in case produce the same key.
        /// </summary>
        private Folder CreateFolder(Guid thoughtId, List<Guid> lineage)
        {
            // Create tag paths
            var sortKey = "";
            foreach (var id in lineage)
            {
                sortKey += GetThoughtName(id, true) + KeySeparator;
            }

            return new Folder(thoughtId, lineage, sortKey.ToLower());
        }
    }
}
