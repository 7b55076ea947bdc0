/*
 * Turns a graph of thoughts joined by parent-child links into a tree of folders, then renders that
 * tree as indented outline text or as a directory tree on disk. BuildFolders must run first. It
 * fills _folders with one primary entry per thought under a single chosen parent, plus alias
 * entries under its other parents, and sorts them by a key built from the names along each path.
 * GetOutlineText and ExportToFolder both walk _folders in that order. The export creates a
 * directory per primary entry, fills it through ExportThought, and afterwards asks the caller to
 * create links for the alias entries. Thought, link and attachment lookups go through _brainData,
 * while attachment locations and contents come from _store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using BrainStore = WelreLio._xx__x_x_x_x__x___x__xxx.__x_x___x___x__xx_xx_x;
using BrainData = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.____x___xxx_______x__xx;
using Thought = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x;
using Attachment = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__;
using AttachmentType = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x;
using AttachmentDataKind = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x;
using LinkKind = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___x___x_xxx____xx_;
using LinkRelation = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xx_x_______xxx____x_x_;
using AttachmentLocation = WelreLio._xxxxx_xx____x__xx_x_x_.__xx_x__xxxxx_xx___x_x_;
using ExportProgress = WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx;
using ProgressReporter = WelreLio._xxxxx_xx____x__xx_x_x_._xxx____xx____x____xxxxx;
using ProgressStage = WelreLio._xxxxx_xx____x__xx_x_x_._xxxxx_x_xx_x__x__xx____;
using DataEntry = WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._xxx__xx_xx_x__x____xx_;
using Platform = WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx;
// using Localization = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x; (joined: the global alias Localization names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using FileUtilities = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x;
using ILogger = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger;
using LogManager = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx;
using MessageFormat = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____;

namespace WelreLio.Sync
{
    /// <summary>
    /// Its only layout state is _folders, so calling BuildFolders again discards the previous
    /// layout before building a new one.
    /// </summary>
    public class SyncManager
    {
        /// <summary>
        /// Shared by all instances; ExportThought uses it to record attachments it skips because
        /// their source or target is not usable.
        /// </summary>
        private static readonly ILogger _logger = LogManager.GetLogger(DecodeString("ÉÌÎðË¡®\u00A0û\u009F\u008C\u0098\u0094ÖHnkg}QIYAz>=;)\u0016\u000C\u0002", "á}GöÓ\u0084±\u008A"));

        private readonly BrainStore _store;
        private readonly BrainData _brainData;

        /// <summary>
        /// Neither argument is checked; a null one fails with NullReferenceException only when
        /// BuildFolders, GetOutlineText or an export first reads it.
        /// </summary>
        public SyncManager(BrainStore store, BrainData brainData)
        {
            _store = store;
            _brainData = brainData;
        }

        /// <summary>
        /// Empty until BuildFolders runs, so before that GetOutlineText returns an empty string and
        /// ExportToFolder only creates the target directory and reports progress.
        /// </summary>
        private List<GroupFolder> _folders = new List<GroupFolder>();

        /// <summary>
        /// Placement runs in three passes: a breadth-first walk down from every parentless thought,
        /// a loop that picks a root in each group that never reaches such a top, and a pass adding
        /// alias entries for extra parents. After the first two passes _folders holds one non-alias
        /// entry per placed thought, which is what the while condition counts. group_folders.Add
        /// throws on a duplicate, so no thought is placed twice.
        /// </summary>
        public void BuildFolders()
        {
            this._folders = new List<GroupFolder>();

            // Collect the ids of all the thoughts.
            List<Guid> all_containing = _brainData._x_x_xx_xxx__x__xxxxx.Select(t => t.Id).ToList();

            // Serves both as the work queue and as the set of placed thoughts: AddChildren appends
            // to it while the loop below reads it, and treats membership as already placed when
            // choosing a parent.
            List<Guid> todo = new List<Guid>();

            // The containing thoughts but grouped together (by containment path list). This dictionary is to build
            // up the files to create.
            Dictionary<Guid, GroupFolder> group_folders = new Dictionary<Guid, GroupFolder>();

            // Add the tops to the list
            foreach (Guid top in all_containing.Where(k => GetParents(k).Count == 0))
            {
                todo.Add(top);
                List<Guid> container_path = new List<Guid>();
                container_path.Add(top);
                GroupFolder folder = CreateFolder(top, container_path);
                this._folders.Add(folder);
                group_folders.Add(top, folder);
            }

            // Place the children of everything placed so far
            for (int i = 0; i < todo.Count; i++)
            {
                AddChildren(todo[i], todo, _folders, group_folders);
            }

            // Everything left in the all_containing is not connected in a chain to a top so we apply brute force
            // search.
            while (this._folders.Count != all_containing.Count)
            {
                // An unplaced thought has no placed parent, because AddChildren would otherwise
                // have placed it, so following its parents upward never reaches a top and must
                // eventually revisit a thought.
                var remaining_roots = all_containing.First(k => !group_folders.ContainsKey(k));
                // Holds the thoughts already visited in this upward walk.
                HashSet<Guid> root_found = new HashSet<Guid>();

                HashSet<Guid> process_children = new HashSet<Guid>();
                process_children.Add(remaining_roots);

                Guid found_this = Guid.Empty;

                while (true)
                {
                    // So we have a collection of ids to process for their containers
                    HashSet<Guid> next_gen = new HashSet<Guid>();

                    foreach (Guid p in process_children)
                    {
                        var containing = GetParents(p).Select(t => t.Id).ToList();

                        // Stops at the first thought whose parent was already visited in this
                        // walk. Example: for a loop A to B to C back to A with D under C, starting
                        // at D visits D, C, B, then A; A's parent C is already in root_found, so A
                        // becomes the new root.
                        if (containing.FirstOrDefault(k => root_found.Contains(k)) != Guid.Empty)
                        {
                            // We found the root
                            found_this = p;
                            // The break leaves only the inner foreach; the check below then ends
                            // the generation loop.
                            break;
                        }

                        foreach(Guid c in containing)
                        {
                            next_gen.Add(c);
                        }

                        root_found.Add(p);
                    }

                    if (found_this != Guid.Empty)
                    {
                        break;
                    }

                    // Each generation replaces the previous one, and the walk continues until a
                    // revisit is seen.
                    process_children = next_gen;
                }

                todo.Add(found_this);

                List<Guid> container_path = new List<Guid>();
                container_path.Add(found_this);
                GroupFolder folder = CreateFolder(found_this, container_path);
                this._folders.Add(folder);
                group_folders.Add(found_this, folder);

                for (int i = todo.Count - 1; i < todo.Count; i++)
                {
                    AddChildren(todo[i], todo, _folders, group_folders);
                }
            }

            // Runs after every thought is placed, so group_folders has an entry for every parent
            // looked up here.
            foreach (var found_this in all_containing)
            {
                var containing = GetParents(found_this);

                // Find the parent if 1) more than one parent 2) already in the group folders
                if (containing.Count != 0 && group_folders.ContainsKey(found_this))
                {
                    var path = group_folders[found_this].ContainmentPath;

                    // There is a better path. Create a node to contain the current root so its easier to organise.
                    if (path.Count >= 2)
                    {
                        // The second-to-last path entry is the parent chosen during placement, and
                        // every other parent gets an alias. Example: X placed as [A, X] with a
                        // second parent B placed as [B] gets an alias with path [B, X].
                        var parent = path[path.Count - 2];

                        foreach (var c in containing.Where(k => k.Id != parent))
                        {
                            var tempList = new List<Guid>();
                            var vc = group_folders[c.Id];
                            tempList.AddRange(vc.ContainmentPath);
                            tempList.Add(found_this);
                            var cfolder = CreateFolder(found_this, tempList);
                            // Aliases are not added to group_folders, so nothing is ever placed
                            // beneath an alias; the export turns each one into a link.
                            cfolder.IsAlias = true;
                            this._folders.Add(cfolder);
                        }
                    }
                }
            }

            // A child's sort key extends its parent's key. The outline indentation and the
            // export's parent-before-child lookups rely on the comparer ordering a key before the
            // keys that extend it.
            this._folders.Sort();
        }

        /// <summary>
        /// Emits one entry per folder, indented by one unit per ancestor. With includeDetails,
        /// primary entries also get their URLs and note lines one level deeper. Example: a folder
        /// with path [A, B, C] gets two indent units before its name and three padding units before
        /// each URL or note line.
        /// </summary>
        public string GetOutlineText(bool includeDetails)
        {
            StringBuilder sb = new StringBuilder();

            // nl ends every emitted line; the Platform flag chooses which of two decoded strings
            // it is.
            string nl = Platform._____xx_xx___x_xx__x_x_x ? DecodeString("\u0086\u0098", "vd.\u0082(è") : DecodeString("q", "");

            // Build it in order of the containment path list. 
            foreach (GroupFolder gf in this._folders)
            {
                int count = gf.ContainmentPath.Count;

                for (int i = 0; i < count - 1; i++)
                {
                    sb.Append(DecodeString(",", "o\u008Eý)J\""));
                }

                if (gf.IsAlias)
                {
                    sb.Append(AliasPrefix);
                }

                sb.Append(GetName(gf.ThoughtId, false) + nl);

                // Aliases show only their name, so a thought's details appear once, under its
                // primary place.
                if (!gf.IsAlias && includeDetails)
                {
                    string padding = "";
                    for (int i = 0; i < count; i++)
                    {
                        padding += DecodeString("©", "VRê\rñ");
                    }

                    foreach (string nt in GetUrls(gf.ThoughtId))
                    {
                        sb.Append(padding + UrlPrefix + nt + nl);
                    }

                    string desc = GetNotes(gf.ThoughtId);

                    if (!String.IsNullOrWhiteSpace(desc))
                    {
                        // Each note line is emitted separately so that every one carries the
                        // padding and NotePrefix.
                        var texts = desc.Split('\n');

                        foreach (var text in texts)
                        {
                            sb.Append(padding + NotePrefix + text + nl);
                        }
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Needs BuildFolders to have run. createLink receives the path to create inside the
        /// export, then the existing path it points to; copyData receives the notes entry, the
        /// thought's directory and props. Progress goes from 5 up to 98 across the folders.
        /// Cancellation is checked after each folder and each link and simply returns, leaving
        /// anything already written in place.
        /// </summary>
        public void ExportToFolder(string targetFolder, ExportProgress progress, ProgressReporter reporter, System.Threading.CancellationToken cancellationToken, Action<string, string> createLink, Action<DataEntry, string, string> copyData)
        {
            Directory.CreateDirectory(targetFolder);

            // Maps each exported thought to its unique name alone; descendants use it to rebuild
            // their directory paths.
            Dictionary<Guid, string> id_to_file_name = new Dictionary<Guid, string>();
            // Maps each exported thought to its full path relative to targetFolder; the link phase
            // uses it for link targets and for the parent location of each alias link.
            Dictionary<Guid, string> file_name_only = new Dictionary<Guid, string>();
            // Every relative path already taken. MakeUniqueName checks it so that siblings with
            // the same shortened name get numbered variants.
            HashSet<string> file_names = new HashSet<string>();

            // Alias entries are held back so that links are made only after every primary folder
            // exists.
            List<GroupFolder> thought_properties_to_copy = new List<GroupFolder>();

            progress._xx__x____x___xx__xx_xx_ = ProgressStage.Running;
            progress._x______xxx_x_x_xx_ = ProgressStage.Starting;
            progress.__xxx__x_xx_xx_x__xx___ = Localization.GetText(DecodeString("\u0018\u001C\u001B\u001D\u000BôÃçôðÌÍ\u009FûÍ£¬\u00A0²\u008C\u008E¶\u0098\u0092bhfhcGTqW)) ", "ᘒᘮᘰᘨﷶ﷜﷠﷤翺"), 0, false);

            progress.__x_xxx__xxxxx_x_x_xxxx_ = 5;
            reporter._x__xx____x______x__xx__(progress);

            // Create a folder for each thought and copy its content
            int total = _folders.Count;
            int count = 0;
            foreach (GroupFolder gd in this._folders)
            {
                // Joins the names of all ancestors with a separator. Each ancestor must already be
                // in id_to_file_name, which relies on _folders listing parents before descendants;
                // otherwise the lookup throws KeyNotFoundException.
                var directory_path = new StringBuilder();
                if (gd.ContainmentPath.Count > 1)
                {
                    for (int i = 0; i < gd.ContainmentPath.Count - 1; i++)
                    {
                        directory_path.Append(id_to_file_name[gd.ContainmentPath[i]] + DecodeString("B", "\u001DÚ°Ä÷\u0082QÐi"));
                    }
                }
                var relative_path = directory_path.ToString();

                // Uniqueness is judged against the full relative path, so the same name may repeat
                // under different parents.
                var name = MakeUniqueName(relative_path, gd.ThoughtId, file_names);

                var zizz = relative_path + name;

                if (!gd.IsAlias)
                {
                    id_to_file_name.Add(gd.ThoughtId, name);
                    file_name_only.Add(gd.ThoughtId, zizz);
                    file_names.Add(zizz);

                    // Only primary entries get a real directory and content.
                    Directory.CreateDirectory(targetFolder + DecodeString("\u0099", "ü\u0082\u000F(¥ÙUé") + zizz);

                    ExportThought(gd.ThoughtId, targetFolder + DecodeString("í", "筜筿") + zizz, createLink, copyData);
                }
                else
                {
                    thought_properties_to_copy.Add(gd);
                }
                count++;

                // Example: with 10 folders, after the 4th one the value is 5 + (int)(93 * 0.4) =
                // 42, and after the last it is 98. total cannot be zero here, because the loop
                // runs only when there are folders.
                progress.__x_xxx__xxxxx_x_x_xxxx_ = 5 + ((int)(93.0 * ((double)count / (double)total)));
                reporter._x__xx____x______x__xx__(progress);

                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
            }

            progress.__xxx__x_xx_xx_x__xx___ = Localization.GetText(DecodeString("", "×+}Fï£Gü\u0008\u009AIkG"), 0, false);
            progress.__x_xxx__xxxxx_x_x_xxxx_ = 98;
            // This is reported before the link phase; the end of that phase sends no further
            // update.
            progress._x______xxx_x_x_xx_ = ProgressStage.Finishing;
            reporter._x__xx____x______x__xx__(progress);

            // Create links for the thoughts that also appear under other parents
            foreach (GroupFolder gf in thought_properties_to_copy)
            {
                // An alias path always has at least two entries, because it is the extra parent's
                // path with the thought appended, so this entry is that extra parent.
                Guid parentid = gf.ContainmentPath[gf.ContainmentPath.Count - 2];

                var pathed = MakeUniqueName(file_name_only[parentid], gf.ThoughtId, file_names);

                var targetFolderPath = file_name_only[parentid] + DecodeString("\u00AD", "8Fu\u008E\u0015Ìº|nu") + pathed;
                file_names.Add(targetFolderPath);
                // The link sits in the extra parent's folder and points at the thought's primary
                // folder; both paths are prefixed with targetFolder.
                createLink(targetFolder + DecodeString("\u0089", "塢") + targetFolderPath, targetFolder + DecodeString("V", "1D\u008Euñ f") + file_name_only[gf.ThoughtId]);

                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Fills one thought's directory in four steps. It copies internal files and directories,
        /// asks createLink to link external ones, hands the notes to copyData and copies note
        /// assets into a subdirectory named by props, then writes one UTF-8 file per web link.
        /// Missing sources are logged and skipped rather than thrown.
        /// </summary>
        private void ExportThought(Guid thoughtId, string folder, Action<string, string> createLink, Action<DataEntry, string, string> copyData)
        {
            // props is passed to the notes request and to copyData, and also names the
            // subdirectory that receives note assets.
            string props = DecodeString("\ue120\ue159", "è\u0094\u009AÇi");

            // Copy internal files and folders
            foreach (Attachment pp in GetInternalAttachments(thoughtId))
            {
                // Each attachment is fetched again from _store by id before its location is
                // resolved. The location supplies the type checked below, the source path and the
                // file name used in the export.
                Attachment pdp = _store._xx_xx_____x_xx_xx__x__x(pp.Id);
                AttachmentLocation pdl = _store.____xx_xx_xxxx__xx(pdp);

                if (pdl._xxx___x____xxxxxx____x_ == AttachmentType.InternalFile)
                {
                    if (File.Exists(pdl._______x___xxx___x_x__xx))
                    {
                        var targetPath = folder + DecodeString("í", "5jYÉútpxI¾´") + pdl.___x_xx_x_x_x_xxx_x__xxx;

                        // An existing target is left untouched and logged, so among attachments
                        // with the same file name the first copy wins.
                        if (!File.Exists(targetPath))
                        {
                            File.Copy(pdl._______x___xxx___x_x__xx, targetPath);
                        }
                        else
                        {
                            _logger.___xx__xx__xx__xx_x_x___(MessageFormat._x_x_x_____xx_xxxx_x_xxx(DecodeString("Gaf~CMI\u0017]*<:?\u0005HG\u0012\u0008ôçûúÁÓË\u0095Ý·¾°»·\u008B\u0088\u009A\u008F#xt{pTI\u0014V-:$w2\u000C\u0007\u0016\u0016ø¡µ¶", "\r\u00148¬g") + targetPath));
                        }
                    }
                    else
                    {
                        _logger.___xx__xx__xx__xx_x_x___(MessageFormat._x_x_x_____xx_xxxx_x_xxx(DecodeString("\u007F)++u8\u000C\u000F\u0002X\u0011éù´þÚÀÃÃ\u0084å", "pá\u0080fµ\u000BBs¬1\u00896") + pdl._______x___xxx___x_x__xx));
                    }
                }
                else if (pdl._xxx___x____xxxxxx____x_ == AttachmentType.InternalDirectory)
                {
                    if (Directory.Exists(pdl._______x___xxx___x_x__xx))
                    {
                        // Copies the whole directory under the thought's folder, using the
                        // attachment's name.
                        FileUtilities._x________xxxx__xxx___xx(
                            pdl._______x___xxx___x_x__xx,
                            folder + DecodeString("à", "\u008D¡á¾\u00A08¾íý\t") + pdl.___x_xx_x_x_x_xxx_x__xxx,
                            true, true);
                    }
                    else
                    {
                        _logger.___xx__xx__xx__xx_x_x___(MessageFormat._x_x_x_____xx_xxxx_x_xxx(DecodeString("ÿ¯«ª°®Ã\u008E\u009E\u009Ds'`zh\u0003OIQL2wt", "ÓÓë&Ùg\u009B·Ô\u0012") + pdl._______x___xxx___x_x__xx));
                    }
                }
            }

            // Link external files and folders
            foreach (Attachment xa in GetExternalAttachments(thoughtId))
            {
                Attachment pdp = _store._xx_xx_____x_xx_xx__x__x(xa.Id);
                AttachmentLocation pdl = _store.____xx_xx_xxxx__xx(pdp);
                // External items are not copied; the link is named after the attachment and points
                // at its original location.
                createLink(folder + DecodeString("\u0008", "") + pdl.___x_xx_x_x_x_xxx_x__xxx, pdl._______x___xxx___x_x__xx);
            }

            // Copy Data
            DataEntry datafolder = _store.__xxxxx_x_xx___x_x_x__xx(thoughtId, AttachmentDataKind.Notes, false, true, false, props);

            // The notes entry is requested for AttachmentDataKind.Notes under the props name and
            // passed to copyData as is.
            copyData(datafolder, folder, props);

            // Copy Files
            foreach (Attachment fa in GetNoteAssets(thoughtId))
            {
                Attachment pdp = _store._xx_xx_____x_xx_xx__x__x(fa.Id);
                AttachmentLocation pdl = _store.____xx_xx_xxxx__xx(pdp);

                if (File.Exists(pdl._______x___xxx___x_x__xx))
                {
                    var targetPath = folder + DecodeString("²", "") + props;
                    // The assets directory is created only when an asset's source exists;
                    // CreateDirectory does nothing if the directory is already there.
                    Directory.CreateDirectory(targetPath);
                    File.Copy(pdl._______x___xxx___x_x__xx, targetPath + DecodeString("\u0005", "") + pdl.___x_xx_x_x_x_xxx_x__xxx);
                }
                else
                {
                    _logger.___xx__xx__xx__xx_x_x___(MessageFormat._x_x_x_____xx_xxxx_x_xxx(DecodeString("VpRHG\u001B#:#2*E\n\u001A\u0016ä¨æå½ÉÂÁÊ©©©õñÃ\u0083\u0096\u0096oukq<\u000B", "~ÚàÝ\u0019$&\u0013ø") + pdl._______x___xxx___x_x__xx + DecodeString("\u000E", "-\u0018or a\"K.Õ")));
                }
            }

            // Write a file for each web link
            foreach (Attachment xx in GetUrlAttachments(thoughtId))
            {
                Attachment pdp = _store._xx_xx_____x_xx_xx__x__x(xx.Id);

                AttachmentLocation pdl = _store.____xx_xx_xxxx__xx(pdp);

                // The file body is a decoded prefix followed by a value read from the link's
                // location.
                var zap = (DecodeString("5<\u0012÷ïãöúÒþÜÔ°½³¢ª¸æ¦¨N4", "bÞAë\u001C)") + pdl.__xxxxx_x_x___xxxxxx___);

                // The file name is the shortened attachment name plus a decoded suffix; new
                // UTF8Encoding() writes no byte-order mark.
                File.WriteAllText(folder + DecodeString("þ", "g\u0008\u009BÆÒ²ù") + ShortenName(pdl.___x_xx_x_x_x_xxx_x__xxx) + DecodeString("\u0099Ë·\u00A0", "|nñÚÄ[J©îè"), zap, new UTF8Encoding());
            }
        }

        /// <summary>
        /// Cleans the name through FileUtilities, then cuts it to MaxNameLength characters.
        /// Example: a 30-character result keeps its first 25, and spaces left at either end are
        /// trimmed, so the result may be shorter than 25.
        /// </summary>
        private string ShortenName(string name)
        {
            name = FileUtilities._xx____x_____x_xx_xx(name, false, true);

            if (name.Length > MaxNameLength)
            {
                name = name.Substring(0, MaxNameLength).Trim();
            }

            return name.Trim();
        }

        /// <summary>
        /// Limits each exported name segment to keep nested paths short; the numbered variants from
        /// MakeUniqueName can exceed it.
        /// </summary>
        private const int MaxNameLength = 25;

        /// <summary>
        /// XORs each character with a mask derived from the key, so applying it twice with the same
        /// key restores the input. k is the sum of the first four key characters, truncated to 16
        /// bits. Character i is XORed with (k + 7 * i) % 255, because % binds tighter than ^.
        /// Example: if k is 300, character 0 uses mask 45 and character 1 uses mask 52. Masks stay
        /// below 255, so only the low eight bits change.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            var k = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (k + (i * 7)) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Builds a name from the thought's display name that is unused under folderPath. Trailing
        /// dots and spaces are stripped, a name emptied this way falls back to a decoded default,
        /// and a taken name gets numbered variants from 2 upward. Example: "Plan..." becomes
        /// "Plan"; if folderPath + "Plan" is used, 2 is tried, then 3. The result is not added to
        /// usedNames, so callers add it themselves.
        /// </summary>
        private string MakeUniqueName(string folderPath, Guid thoughtId, HashSet<string> usedNames)
        {
            string s = GetName(thoughtId, false);
            s = ShortenName(s);

            // Strip off the end of the name - things like nothing, ., etc
            int i = s.Length;
            for (; i > 0 && (s[i - 1] == '.' || s[i - 1] == ' '); i--);

            if (i == 0)
            {
                s = DecodeString("\u008C", "");
            }
            else
            {
                s = i == s.Length ? s : s.Remove(i);
            }

            if (!usedNames.Contains(folderPath + s))
            {
                return s;
            }

            int v = 2;

            while (true)
            {
                string his = s + DecodeString("dc", "´+µ®Sü¿") + v + DecodeString("I", "Hì÷3+}\u0088Ü");

                if (!usedNames.Contains(folderPath + his))
                {
                    return his;
                }

                v++;
            }
        }

        /// <summary>
        /// Places the children of the given thought that have not been placed yet.
        /// </summary>
        private void AddChildren(Guid parentId, List<Guid> todo, List<GroupFolder> folders, Dictionary<Guid, GroupFolder> groupFolders)
        {
            // Children already placed are skipped, which keeps each thought to one primary folder
            // and stops the walk from looping around cycles.
            foreach (Thought c in GetChildren(parentId))
            {
                if (!groupFolders.ContainsKey(c.Id))
                {
                    Guid rootid = Guid.Empty;
                    int root_count = 0;
                    foreach (Thought p in GetParents(c.Id))
                    {
                        if (todo.Contains(p.Id))
                        {
                            root_count++;
                            rootid = p.Id;
                        }
                    }

                    if (root_count == 0)
                    {
                        // Raised when none of the child's parents has been placed yet.
                        throw new Exception(DecodeString("@|}HKNZ\u001D!9 6\u0012GCU\u0012ìªáùíÃÃÀÈâ¦¾÷ª\u008D\u0089Ó\u0099w{brpQ\u000CC[3-!\"}\u0008\u0002\u0001\r", "鎳鎵렶룙뀫肥岩堜帶暊晪煟碨筸粢苜措讁貄"));
                    }

                    if (root_count != 1)
                    {
                        // Multiple choices - pick one where overal children are least or most
                        int lowestCount = -1;
                        int highestCount = -1;
                        // Among placed parents, PreferLargestParent selects the one with the most
                        // children. On a tie the first in GetParents order is kept, because the
                        // comparison is strict. Example: placed parents with 3 and 5 children put
                        // the child under the one with 5.
                        foreach (Thought p in GetParents(c.Id))
                        {
                            if (todo.Contains(p.Id))
                            {
                                var others = GetChildren(p.Id);
                                var count = others.Count;

                                if (PreferLargestParent)
                                {
                                    if (highestCount == -1 || count > highestCount)
                                    {
                                        highestCount = count;
                                        rootid = p.Id;
                                    }
                                }
                                else
                                {
                                    if (lowestCount == -1 || count < lowestCount)
                                    {
                                        lowestCount = count;
                                        rootid = p.Id;
                                    }
                                }
                            }
                        }
                    }

                    var l = new List<Guid>();

                    // rootid is a placed parent here, so the lookup succeeds; the new path copies
                    // the parent's path and appends the child.
                    var v = groupFolders[rootid];
                    if (v != null && v.ContainmentPath != null)
                    {
                        l.AddRange(v.ContainmentPath);
                    }

                    var id = c.Id;
                    l.Add(id);
                    var root = CreateFolder(id, l);
                    folders.Add(root);
                    groupFolders.Add(id, root);
                    todo.Add(id);
                }
            }
        }

        /// <summary>
        /// With forSorting it reads Name for sort keys; otherwise it reads the property used for
        /// display and file names. Single throws if the id matches no thought or more than one.
        /// </summary>
        private string GetName(Guid thoughtId, bool forSorting = false)
        {
            if (forSorting)
            {
                return _brainData._x_x_xx_xxx__x__xxxxx.Single(k => k.Id == thoughtId).Name;
            }

            return _brainData._x_x_xx_xxx__x__xxxxx.Single(k => k.Id == thoughtId)._x__x________x___x__x___;
        }

        /// <summary>
        /// A Normal link with relation Child runs from ThoughtIdA as parent to ThoughtIdB as child,
        /// and GetParents reads the same links the other way. Results follow the order of the
        /// thought list, and ids with no matching thought are dropped.
        /// </summary>
        private List<Thought> GetChildren(Guid parentId)
        {
            var ids = _brainData._x______x_x_x_xxxx__.Where(k => k.Kind == LinkKind.Normal && k.Relation == LinkRelation.Child && k.ThoughtIdA == parentId).Select(k => k.ThoughtIdB).ToList();

            return _brainData._x_x_xx_xxx__x__xxxxx.Where(k => ids.Contains(k.Id)).ToList();
        }

        private List<Thought> GetParents(Guid childId)
        {
            var ids = _brainData._x______x_x_x_xxxx__.Where(k => k.Kind == LinkKind.Normal && k.Relation == LinkRelation.Child && k.ThoughtIdB == childId).Select(k => k.ThoughtIdA).ToList();

            return _brainData._x_x_xx_xxx__x__xxxxx.Where(k => ids.Contains(k.Id)).ToList();
        }

        private List<Attachment> GetUrlAttachments(Guid thoughtId)
        {
            return _brainData.___x_xx_x___xx___x.Where(k => k.SourceId == thoughtId && k.Type == AttachmentType.ExternalUrl).ToList();
        }

        private List<Attachment> GetNoteAssets(Guid thoughtId)
        {
            return _brainData.___x_xx_x___xx___x.Where(k => k.SourceId == thoughtId && (k.Type == AttachmentType.NotesAsset || k.Type == AttachmentType.NotesImage)).ToList();
        }

        private List<Attachment> GetInternalAttachments(Guid thoughtId)
        {
            return _brainData.___x_xx_x___xx___x.Where(k => k.SourceId == thoughtId && (k.Type == AttachmentType.InternalFile || k.Type == AttachmentType.InternalDirectory)).ToList();
        }

        private List<Attachment> GetExternalAttachments(Guid thoughtId)
        {
            return _brainData.___x_xx_x___xx___x.Where(k => k.SourceId == thoughtId && (k.Type == AttachmentType.ExternalFile || k.Type == AttachmentType.ExternalDirectory)).ToList();
        }

        /// <summary>
        /// Uses the same filter as GetUrlAttachments but returns only each attachment's Location,
        /// for the outline text.
        /// </summary>
        private List<string> GetUrls(Guid thoughtId)
        {
            return _brainData.___x_xx_x___xx___x.Where(k => k.SourceId == thoughtId && k.Type == AttachmentType.ExternalUrl).Select(k => k.Location).ToList();
        }

        /// <summary>
        /// Picks the thought's most recently modified attachment whose flag is set and returns its
        /// whole content as text. It returns an empty string when there is none or the stream's
        /// flag is false; both the stream and the reader are disposed when done.
        /// </summary>
        private string GetNotes(Guid thoughtId)
        {
            var item = _brainData.___x_xx_x___xx___x.Where(k => k.SourceId == thoughtId && k._x_______xx_____xx_x__x_).OrderByDescending(k => k.ModificationDateTime).FirstOrDefault();

            if (item == null) {
                return "";
            }

            using (var stream = _store._xx_xx_xxx___x__xx_xx(item.Id)) {
                if (!stream.____xxxxx__xx_xxx_x_x_x) {
                    return "";
                }

                using (var str = new StreamReader(stream.__xx__x_x____xx_xxxxx__x)) {
                    return str.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// The sort key joins the sort names along the path, each followed by SortKeySeparator,
        /// then lowercases the result. Example: names Alpha and Beta on path [A, B] give alpha,
        /// separator, beta, separator. The list is stored by reference, so each caller passes a
        /// fresh list.
        /// </summary>
        private GroupFolder CreateFolder(Guid thoughtId, List<Guid> containmentPath)
        {
            string sp = "";
            foreach (var p in containmentPath)
            {
                sp += GetName(p, true) + SortKeySeparator;
            }

            var object_thing = new GroupFolder(thoughtId, containmentPath, sp.ToLower());

            return object_thing;
        }

        private static readonly string SortKeySeparator = DecodeString("", "\u0007ë^h%\\");

        private static readonly string NotePrefix = DecodeString("ÉË", "EOpß×Ê\u0019î\u0090");

        private static readonly string UrlPrefix = DecodeString("·\u0083", "Ì£\u0093\u0098²");

        private static readonly string AliasPrefix = DecodeString("üÆ", "+Wà|Ä¨Ã\u0010²");

        /// <summary>
        /// When true, AddChildren puts a multi-parent child under the placed parent with the most
        /// children; when false, under the one with the fewest.
        /// </summary>
        private static readonly bool PreferLargestParent = true;

        /// <summary>
        /// One placement of a thought: its path from a top or loop root down to itself, and whether
        /// it is an alias. IComparable&lt;in T&gt; is contravariant, so this serves as
        /// IComparable&lt;GroupFolder&gt; and the default comparer of List.Sort uses CompareTo.
        /// </summary>
        private class GroupFolder : IComparable<object>
        {
            private string _sortKey;

            /// <summary>
            /// Set only by the alias pass of BuildFolders; alias entries get no details in the
            /// outline and become links in the export.
            /// </summary>
            public bool IsAlias { get; set; } = false;
            public Guid ThoughtId { get; private set; }
            public List<Guid> ContainmentPath { get; private set; }

            public GroupFolder(Guid thoughtId, List<Guid> containmentPath, string sortKey)
            {
                ThoughtId = thoughtId;
                ContainmentPath = containmentPath;
                _sortKey = sortKey;
            }

            /// <summary>
            /// The argument is cast, so comparing with anything other than a GroupFolder throws
            /// InvalidCastException.
            /// </summary>
            public int CompareTo(object other)
            {
                return FileUtilities._x_xx_x__x__x__x__x_xxx_(this._sortKey, ((GroupFolder)other)._sortKey);
            }
        }
    }
}
