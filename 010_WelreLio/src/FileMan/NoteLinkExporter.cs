using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Model;
using WelreLio.Model.Entities;
using WelreLio.Model.Entities.Data;
using WelreLio.Model.Storage;

namespace WelreLio.FileMan
{
    /// <summary>
    /// Exports thoughts with their attachments and notes into a folder hierarchy
    /// </summary>
    public class NoteLinkExporter
    {
        /// <summary>
        /// Maximum length of a single file or folder name
        /// </summary>
        private const int MaxNameLength = 25;

        private static readonly ILogger Logger = LogManager.GetLogger(
            Decrypt("ÞùýÝÔÌÝÕì\u008A¿¥»Ë¤\u009A\u009Fphbtv\\iKJ.:;3/", "àÆ¥=t%,\u008B{"));

        private readonly Brain _brain;

        private readonly BrainData _data;

        /// <summary>
        /// List of the paths of all thoughts to be exported, sorted by their titles
        /// </summary>
        private System.Collections.Generic.List<NoteLinkExporter.ExportPath> _paths =
            new System.Collections.Generic.List<NoteLinkExporter.ExportPath>();

        /// <summary>
        /// Separates the titles in the sort key of a path
        /// </summary>
        private static readonly string SortKeySeparator =
            Decrypt("\t\n\rp\0\u0014\u0007\u0005(,UL]", "\\_+B¯\u008A\u0012[");

        /// <summary>
        /// Marks relocated thoughts in the outline
        /// </summary>
        private static readonly string RelocatedMarker =
            Decrypt("øÂ", "Å08\u00AD\u008BS¿ª\u001EFbaÛ\u000F");

        private static readonly string NotesLinePrefix =
            Decrypt("\u0015\u001F", "vd'6");

        private static readonly string WebLinkLinePrefix =
            Decrypt("\u009C\u009E", "\u0085LÑ\u00144¦µ5<GÓ²\u0093-");

        private static readonly bool PreferParentWithMostChildren = true;

        /// <summary>
        /// Represents a single path in the computed list of paths to be exported.
        /// A thought with several parents may have several paths, all but one of
        /// them are relocated below other parents
        /// </summary>
        private class ExportPath : System.IComparable<object>
        {
            /// <summary>
            /// Property for sorting
            /// </summary>
            private string _sortKey;

            /// <summary>
            /// If true this path places the thought below a parent other than
            /// the one of its main path
            /// </summary>
            public bool IsRelocated { get; set; }

            /// <summary>
            /// The thought we are exporting
            /// </summary>
            public System.Guid ThoughtId { get; private set; }

            /// <summary>
            /// The ids from the root down to this thought
            /// </summary>
            public System.Collections.Generic.List<System.Guid> PathIds { get; private set; }

            public ExportPath(
                System.Guid thoughtId,
                System.Collections.Generic.List<System.Guid> pathIds, string sortKey)
            {
                ThoughtId = thoughtId;
                PathIds = pathIds;
                _sortKey = sortKey;
            }

            public int CompareTo(object other)
            {
                return
                    Utilities.NaturalCompare(
                        _sortKey,
                        ((NoteLinkExporter.ExportPath)other)
                        ._sortKey);
            }
        }

        private static string Decrypt(string cipherText, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = cipherText.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char) (chars[index] ^ ((seed + (index * 7)) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Create an indented outline of all paths, optionally with the web links
        /// and notes of each thought
        /// </summary>
        public string CreateOutline(bool includeContent)
        {
            System.Text.StringBuilder outline = new System.Text.StringBuilder();

            string lineEnd = (Platform.IsWindows) ? Decrypt("XV", "Ò\u0018Ï\u009AiÙ") : Decrypt("\u0002", "");
            foreach (NoteLinkExporter.ExportPath path in _paths)
            {
                int depth = path.PathIds.Count;

                // indent by the depth of the path
                for (int level = 0; level < depth - 1; level++)
                {
                    outline.Append(Decrypt("±", "ÓDr.8¶r"));
                }

                // mark relocated thoughts
                if (path.IsRelocated)
                {
                    outline.Append(RelocatedMarker);
                }
                outline.Append(GetTitle(path.ThoughtId) + lineEnd);

                // Store the web links and notes of the thought if requested
                if (!path.IsRelocated & includeContent)
                {
                    // indentation of the content lines
                    string indent = "";

                    string notes;

                    for (int level = 0; level < depth; level++)
                    {
                        indent += Decrypt("Ì", "jn°<¤ÉðÚÐ¢K");
                    }

                    // web links of the thought
                    foreach (string location in GetWebLinkLocations(path.ThoughtId))
                    {
                        outline.Append(indent + WebLinkLinePrefix + location + lineEnd);
                    }

                    notes = GetNotesContent(path.ThoughtId);
                    // print line by line as every line needs the path indentation
                    if (!string.IsNullOrWhiteSpace(notes))
                    {
                        foreach (string line in notes.Split('\n', System.StringSplitOptions.None))
                        {
                            outline.Append(indent + NotesLinePrefix + line + lineEnd);
                        }
                    }
                }
            }

            return outline.ToString();
        }

        /// <summary>
        /// Constructor requiring a Brain instance and the data to export
        /// </summary>
        public NoteLinkExporter(
            Brain brain,
            BrainData data)
        {
            _brain = brain;
            _data = data;
        }

        public void ComputePaths()
        {
            _paths =
                new System.Collections.Generic.List<NoteLinkExporter.ExportPath>();

            System.Collections.Generic.List<System.Guid> thoughtIds =
                _data.Thoughts.Select(
                    (Thought thought) =>
                    {
                        return ((Entity)thought).Id;
                    }).ToList();
            // thoughts whose children are waiting to be expanded
            System.Collections.Generic.List<System.Guid> pending = new System.Collections.Generic.List<System.Guid>();

            // the path of every thought already placed
            System.Collections.Generic.Dictionary<System.Guid, NoteLinkExporter.ExportPath> pathsById = new System.Collections.Generic.Dictionary<System.Guid, NoteLinkExporter.ExportPath>();
            
            foreach (System.Guid rootId in thoughtIds.Where((System.Guid id) => { return GetParents(id).Count == 0; }))
            {
                // root thoughts go into the base list for processing
                pending.Add(rootId);

                // the path of a root thought holds only the thought itself
                System.Collections.Generic.List<System.Guid> rootPath = new System.Collections.Generic.List<System.Guid>();
                rootPath.Add(rootId);

                NoteLinkExporter.ExportPath exportPath = CreatePath(rootId, rootPath);
                _paths.Add(exportPath);
                pathsById.Add(rootId, exportPath);
            }

            // for each thought we process all its children expanding the paths
            for (int index = 0; index < pending.Count; index++)
            {
                ExpandChildren(pending[index], pending, _paths, pathsById);
            }

            // thoughts that are only reachable through a cycle in the graph have not
            // been placed yet, so we start again from such a thought
            while (_paths.Count != thoughtIds.Count)
            {
                System.Guid startId = thoughtIds.First((System.Guid id) => { return !pathsById.ContainsKey(id); });

                // walk up the parents level by level until a parent is found that
                // was already visited; the thought linking to it lies on the cycle
                // and becomes a new root

                // store of visited thoughts
                System.Collections.Generic.HashSet<System.Guid> visited = new System.Collections.Generic.HashSet<System.Guid>();

                // thoughts to be visited at the current level
                System.Collections.Generic.HashSet<System.Guid> currentLevel = new System.Collections.Generic.HashSet<System.Guid>();
                currentLevel.Add(startId);

                // id of the thought that breaks the cycle
                System.Guid cycleId = System.Guid.Empty;

                for (; ; )
                {
                    System.Collections.Generic.HashSet<System.Guid> nextLevel = new System.Collections.Generic.HashSet<System.Guid>();
                    foreach (System.Guid candidateId in currentLevel)
                    {
                        // collect the parents of the candidate
                        System.Collections.Generic.List<System.Guid> parentIds =
                            GetParents(candidateId).Select((Thought thought) =>
                            {
                                return ((Entity)thought).Id;
                            }).ToList();

                        // check if one of the parents was already visited
                        if (parentIds.FirstOrDefault((System.Guid id) => { return visited.Contains(id); }) != System.Guid.Empty)
                        {
                            cycleId = candidateId;
                            break;
                        }

                        // Not found - so the next level checks the parents
                        foreach (System.Guid parentId in parentIds)
                        {
                            nextLevel.Add(parentId);
                        }
                        
                        visited.Add(candidateId);
                    }

                    if (cycleId != System.Guid.Empty)
                    {
                        break;
                    }
                    
                    currentLevel = nextLevel;
                }

                // the cycle is broken by treating this thought as a root
                pending.Add(cycleId);

                // path is simply the single thought
                System.Collections.Generic.List<System.Guid> cyclePath = new System.Collections.Generic.List<System.Guid>();
                cyclePath.Add(cycleId);
                NoteLinkExporter.ExportPath cycleExportPath = CreatePath(cycleId, cyclePath);

                _paths.Add(cycleExportPath);
                pathsById.Add(cycleId, cycleExportPath);

                //perform normal expansion
                for (int index = pending.Count - 1; index < pending.Count; index++)
                {
                    ExpandChildren(pending[index], pending, _paths, pathsById);
                }
            }

            // thoughts with several parents are also listed below their other parents
            foreach (System.Guid thoughtId in thoughtIds)
            {
                System.Guid pathParentId;
                System.Collections.Generic.List<Thought> parents = GetParents(thoughtId);
                if (parents.Count > 0)
                {
                    // got parents
                    if (pathsById.ContainsKey(thoughtId))
                    {
                        System.Collections.Generic.List<System.Guid> pathIds = pathsById[thoughtId].PathIds;

                        if (pathIds.Count >= 2)
                        {
                            pathParentId = pathIds[pathIds.Count - 2];
                            foreach (Thought parent in parents.Where((Thought thought) => { return ((Entity)thought).Id != pathParentId; }))
                            {
                                // the relocated path is the path of the other parent followed by the thought
                                System.Collections.Generic.List<System.Guid> relocatedIds = new System.Collections.Generic.List<System.Guid>();
                                NoteLinkExporter.ExportPath parentPath = pathsById[((Entity)parent).Id];
                                relocatedIds.AddRange(parentPath.PathIds);
                                relocatedIds.Add(thoughtId);

                                NoteLinkExporter.ExportPath relocatedPath = CreatePath(thoughtId, relocatedIds);
                                relocatedPath.IsRelocated = true;
                                _paths.Add(relocatedPath);
                            }
                        }
                    }
                }
            }

            _paths.Sort();
        }

        /// <summary>
        /// Adds a path for every child of the supplied thought that has none yet
        /// </summary>
        private void ExpandChildren(System.Guid thoughtId, System.Collections.Generic.List<System.Guid> pending, System.Collections.Generic.List<NoteLinkExporter.ExportPath> paths, System.Collections.Generic.Dictionary<System.Guid, NoteLinkExporter.ExportPath> pathsById)
        {
            // examine each child
            foreach (Thought child in GetChildren(thoughtId))
            {
                // if we don't have a path for that then add one
                if (!pathsById.ContainsKey(((Entity)child).Id))
                {
                    // the parent whose path is extended
                    System.Guid parentId = System.Guid.Empty;
                    int placedParentCount = 0;

                    // find out how many already processed thoughts are parents of this thought
                    foreach (Thought parent in GetParents(((Entity)child).Id))
                    {
                        if (pending.Contains(((Entity)parent).Id))
                        {
                            placedParentCount++;
                            parentId = ((Entity)parent).Id;
                        }
                    }

                    if (placedParentCount == 0)
                    {
                        throw new System.Exception(Decrypt("»\u0091adwzN\tUEL*>swA\u0006\0V\råù÷÷ÔÔ\u008EÚÒã¾¹½ÿ\u0085\u0098\u0086\u0089fde8oG_QU6i<>-\u0011", "9±\u0007\u0006³["));
                    }

                    if (placedParentCount > 1)
                    {
                        // several parents are available: pick the one with the most
                        // or the fewest children, depending on the setting
                        int fewestChildren = -1;
                        int mostChildren = -1;
                        foreach (Thought candidate in GetParents(((Entity)child).Id))
                        {
                            if (pending.Contains(((Entity)candidate).Id))
                            {
                                int childCount = GetChildren(((Entity)candidate).Id).Count;
                                if (PreferParentWithMostChildren)
                                {
                                    if (mostChildren == -1 || childCount > mostChildren)
                                    {
                                        mostChildren = childCount;
                                        parentId = ((Entity)candidate).Id;
                                    }
                                }
                                else
                                {
                                    if (fewestChildren == -1 || childCount < fewestChildren)
                                    {
                                        fewestChildren = childCount;
                                        parentId = ((Entity)candidate).Id;
                                    }
                                }
                            }
                        }
                    }

                    // the path of the child is the path of the chosen parent
                    // followed by the child itself
                    System.Collections.Generic.List<System.Guid> pathIds = new System.Collections.Generic.List<System.Guid>();
                    
                    NoteLinkExporter.ExportPath parentPath = pathsById[parentId];
                    if (parentPath != null)
                    {
                        if (parentPath.PathIds != null)
                        {
                            pathIds.AddRange(parentPath.PathIds);
                        }
                    }
                    
                    System.Guid childId = ((Entity)child).Id;
                    pathIds.Add(childId);
                    NoteLinkExporter.ExportPath childPath = CreatePath(childId, pathIds);
                    paths.Add(childPath);
                    pathsById.Add(childId, childPath);
                    pending.Add(childId);
                }
            }
        }

        /// <summary>
        /// Returns the title of a thought, either its name or its display name
        /// </summary>
        private string GetTitle(System.Guid thoughtId, bool useName = false)
        {
            if (useName)
            {
                return _data.Thoughts.Single((Thought thought) => { return ((Entity)thought).Id == thoughtId; }).Name;
            }
            return _data.Thoughts.Single((Thought thought) => { return ((Entity)thought).Id == thoughtId; }).DisplayName;
        }

        /// <summary>
        /// Returns the children of the supplied thought.
        /// </summary>
        private System.Collections.Generic.List<Thought> GetChildren(System.Guid parentId)
        {
            System.Collections.Generic.List<System.Guid> childIds = _data.Links.Where((Link link) => { return link.Kind == LinkKind.Child && link.Relation == LinkRelation.Normal && link.ThoughtIdA == parentId; }).Select((Link link) => { return link.ThoughtIdB; }).ToList();
            return _data.Thoughts.Where((Thought thought) => { return childIds.Contains(((Entity)thought).Id); }).ToList();
        }

        /// <summary>
        /// Returns the parents of the supplied thought.
        /// </summary>
        private System.Collections.Generic.List<Thought> GetParents(System.Guid childId)
        {
            System.Collections.Generic.List<System.Guid> parentIds = _data.Links.Where((Link link) => { return link.Kind == LinkKind.Child && link.Relation == LinkRelation.Normal && link.ThoughtIdB == childId; }).Select((Link link) => { return link.ThoughtIdA; }).ToList();
            return _data.Thoughts.Where((Thought thought) => { return parentIds.Contains(((Entity)thought).Id); }).ToList();
        }

        /// <summary>
        /// Return all web links of the supplied thought.
        /// </summary>
        private System.Collections.Generic.List<Attachment> GetWebLinks(System.Guid thoughtId)
        {
            return _data.Attachments.Where((Attachment attachment) => { return attachment.SourceId == thoughtId && attachment.Type == AttachmentType.WebLink; }).ToList();
        }

        /// <summary>
        /// Return all files belonging to the notes of the supplied thought.
        /// </summary>
        private System.Collections.Generic.List<Attachment> GetNotesAssets(System.Guid thoughtId)
        {
            return _data.Attachments.Where((Attachment attachment) => { return attachment.SourceId == thoughtId && (attachment.Type == AttachmentType.NotesResource || attachment.Type == AttachmentType.NotesAsset); }).ToList();
        }

        /// <summary>
        /// Return all files and folders stored inside welrelio for the supplied thought.
        /// </summary>
        private System.Collections.Generic.List<Attachment> GetInternalAttachments(System.Guid thoughtId)
        {
            return _data.Attachments.Where((Attachment attachment) => { return attachment.SourceId == thoughtId && (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder); }).ToList();
        }

        /// <summary>
        /// Return all external files and folders referenced by the supplied thought.
        /// </summary>
        private System.Collections.Generic.List<Attachment> GetExternalAttachments(System.Guid thoughtId)
        {
            return _data.Attachments.Where((Attachment attachment) => { return attachment.SourceId == thoughtId && (attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.ExternalFolder); }).ToList();
        }

        /// <summary>
        /// Return all icon attachments of the supplied thought.
        /// </summary>
        private System.Collections.Generic.List<Attachment> GetIconAttachments(System.Guid thoughtId)
        {
            return _data.Attachments.Where((Attachment attachment) => { return attachment.SourceId == thoughtId && attachment.Type == AttachmentType.Icon; }).ToList();
        }

        /// <summary>
        /// Returns the locations of all web links of the supplied thought
        /// </summary>
        private System.Collections.Generic.List<string> GetWebLinkLocations(System.Guid thoughtId)
        {
            return _data.Attachments.Where((Attachment attachment) => { return attachment.SourceId == thoughtId && attachment.Type == AttachmentType.WebLink; }).Select((Attachment attachment) => { return attachment.Location; }).ToList();
        }

        /// <summary>
        /// Returns the content of the latest notes of a thought
        /// </summary>
        private string GetNotesContent(System.Guid thoughtId)
        {
            Attachment notes = _data.Attachments.Where((Attachment attachment) => { return attachment.SourceId == thoughtId && attachment.IsNotes; }).OrderByDescending((Attachment attachment) => { return ((ModifiableEntity)attachment).ModificationDateTime; }).FirstOrDefault();
            if (notes == null)
            {
                return "";
            }

            using (AttachmentStream file = _brain.OpenAttachment(((Entity)notes).Id))
            {
                if (file.Exists)
                {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(file.Stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }

            return "";
        }
        
        /// <summary>
        /// Create a new path for a thought given the ids leading to it
        /// </summary>
        private NoteLinkExporter.ExportPath CreatePath(System.Guid thoughtId, System.Collections.Generic.List<System.Guid> pathIds)
        {
            string sortKey = "";
            foreach (System.Guid id in pathIds)
            {
                sortKey = sortKey + GetTitle(id, true) + SortKeySeparator;
            }

            return new NoteLinkExporter.ExportPath(thoughtId, pathIds, sortKey.ToLower());
        }

        /// <summary>
        /// Turns a title into a valid file name, truncating long names
        /// </summary>
        private string ToShortName(string name)
        {
            name = Utilities.ToValidFileName(name, false, true);

            if (name.Length > MaxNameLength)
            {
                name = name.Substring(0, (MaxNameLength)).Trim();
            }

            return (name.Trim());
        }

        /// <summary>
        /// Returns a valid name for the supplied thought that is unique below the supplied parent path.
        /// </summary>
        /// <param name="parentPath">Path of the parent folder.</param>
        /// <param name="thoughtId">Thought id.</param>
        /// <param name="usedPaths">Paths already generated.</param>
        /// <returns>Unique name for the thought.</returns>
        private string GetUniqueName(string parentPath,System.Guid thoughtId, System.Collections.Generic.HashSet<string> usedPaths)
        {
            string name = GetTitle(thoughtId, false);
            name = ToShortName(name);

            int length = name.Length;
            while (length > 0 && (name[length - 1] == '.' || name[length - 1] == ' '))
            {
                length--;
            }

            if (length == 0)
            {
                name = Decrypt("á", "(S\u0084Ì\u0085");
            }
            else
            {
                name = length == name.Length ? name : name.Remove(length);
            }


            if (!usedPaths.Contains(parentPath + name))
            {
                return name;
            }

            // Make unique by appending a number.
            int number = 2;

            for (;;)
            {
                string candidate = name + Decrypt("32", "\u0092ÚG^Ì")+$"{number}" + Decrypt("\u009F", "Û;`?\u001A®ï");

                if (!usedPaths.Contains(parentPath + candidate))
                {
                    return candidate;
                }

                number++;
            }
        }

        /// <summary>
        /// Creates a folder for every path below the target folder and writes the content
        /// of each thought into it. Relocated paths are written as links to the main folder.
        /// </summary>
        /// <param name="targetFolder">The folder to export into</param>
        /// <param name="progress">The progress shown to the user</param>
        /// <param name="progressReporter">Receives each progress update</param>
        /// <param name="cancellationToken">Stops the export when cancelled</param>
        /// <param name="createLink">Callback creating a link at the first path to the second path</param>
        /// <param name="writeNotes">Callback writing the exported notes of a thought</param>
        public void Export(string targetFolder, ProgressInfo progress, ProgressReporter progressReporter, System.Threading.CancellationToken cancellationToken, System.Action<string, string> createLink, System.Action<NotesFileType, string, string> writeNotes)
        {
            System.IO.Directory.CreateDirectory(targetFolder);

            // folder name of each thought
            System.Collections.Generic.Dictionary<System.Guid, string> folderNames = new System.Collections.Generic.Dictionary<System.Guid, string>();

            // relative folder path of each thought
            System.Collections.Generic.Dictionary<System.Guid, string> folderPaths = new System.Collections.Generic.Dictionary<System.Guid, string>();
            System.Collections.Generic.HashSet<string> usedPaths = new System.Collections.Generic.HashSet<string>();
            System.Collections.Generic.List<NoteLinkExporter.ExportPath> relocatedPaths = new System.Collections.Generic.List<NoteLinkExporter.ExportPath>();

            progress.State = ProgressState.Running;
            progress.SubState = ProgressState.None;
            progress.Message = Localizer.GetText(Decrypt("'\u0011\0\u0018\u000CñÈúûÍÇÈ\u0098þ¶®³\u00AD\u0089\u0089\u0089³\u0093howkSf@Qz*&4+", ""), 0, false);
            progress.Percent = 5;
            progressReporter.Report(progress);

            int total = _paths.Count;
            int done = 0;
            foreach (NoteLinkExporter.ExportPath path in _paths)
            {
                System.Text.StringBuilder parentBuilder = new System.Text.StringBuilder();
                string parentPath, name, fullPath;
                if (path.PathIds.Count > 1)
                {
                    for (int index = 0; index < path.PathIds.Count - 1; index++)
                    {
                        parentBuilder.Append(folderNames[path.PathIds[index]] + Decrypt("\t", ""));
                    }
                }

                parentPath = parentBuilder.ToString();
                name = GetUniqueName(parentPath, path.ThoughtId, usedPaths);
                fullPath = parentPath + name;

                if (!path.IsRelocated)
                {
                    folderNames.Add(path.ThoughtId, name);
                    folderPaths.Add(path.ThoughtId, fullPath);
                    usedPaths.Add(fullPath);
                    System.IO.Directory.CreateDirectory(targetFolder + Decrypt("P", "%¨$\u008DKÎÝ¶") + fullPath);
                    WriteThoughtContent(path.ThoughtId, targetFolder + Decrypt("§", "ê?5)\nÍ]Ü") + fullPath, createLink, writeNotes);
                }
                else
                {
                    relocatedPaths.Add(path);
                }

                done++;
                progress.Percent = 5 + (int)(93d * ((double)done / (double)total));
                progressReporter.Report(progress);
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
            }

            progress.Message = Localizer.GetText(Decrypt("}G6\"&/&\0\u0011\u001B\u0011â¢ÐèÄÉÛßÓ£\u008D½µ\u0084\u0082\u009C¹\u0095j`a", "C\u001E\u0008Î¸à\n"), 0, false);
            progress.Percent = 98;
            progress.SubState = ProgressState.Finishing;
            progressReporter.Report(progress);

            // relocated thoughts become links to their main folder
            foreach (NoteLinkExporter.ExportPath path in relocatedPaths)
            {
                System.Guid parentId = path.PathIds[path.PathIds.Count - 2];
                string name = GetUniqueName(folderPaths[parentId], path.ThoughtId, usedPaths);
                string linkPath = folderPaths[parentId] + Decrypt("÷", "\u0004÷Ã\u0019") + name;
                usedPaths.Add(linkPath);
                createLink.Invoke(targetFolder + Decrypt("J", "Xð¢y+\u001B\u000BK\u0015\u0017Ë\u00A0¿_") + linkPath, targetFolder + Decrypt("î", "") + folderPaths[path.ThoughtId]);
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Write the attachments, links, notes and web links of a thought into its folder.
        /// </summary>
        /// <param name="thoughtId">The thought to write</param>
        /// <param name="folder">The folder of the thought.</param>
        /// <param name="createLink">Callback creating a link at the first path to the second path</param>
        /// <param name="writeNotes">Callback writing the exported notes of the thought</param>
        private void WriteThoughtContent(System.Guid thoughtId, string folder, System.Action<string, string> createLink, System.Action<NotesFileType, string, string> writeNotes)
        {
            // The name used for the notes and their files.
            string notesName = Decrypt("ÿ¶°\u0092\u0088\u0087Öbyb}kU", "");
            NotesFileType notesFileType;

            // files and folders stored inside welrelio are copied
            foreach (Attachment attachment in GetInternalAttachments(thoughtId))
            {
                Attachment stored = _brain.GetAttachment(((Entity)attachment).Id);
                AttachmentInfo info = _brain.GetAttachmentInfo(stored);

                if (info.Type == AttachmentType.InternalFile)
                {
                    if (System.IO.File.Exists(info.FullPath))
                    {
                        string target = folder + Decrypt("Q", "KV\u0003Ù)\"ü\u008F²") + info.FileName;
                        if (!System.IO.File.Exists(target))
                        {
                            System.IO.File.Copy(info.FullPath, target);
                        }
                        else
                        {
                            Logger.Warning(
                                LogMessage.Format(
                                    Decrypt("¿j\u007FqzFP\u0010TQ5%6>A@\u000B\u0003\rèâñøÔÂ\u008EÔÈ·«²°²\u0083\u0083\u0080ÛqorwmB\rYT1=p;7\u000E\t\u001F\u0003¨²¯", "lp!\u0001Ø¤ 6q\u001F") + target),
                                318);
                        }
                    }
                    else
                    {
                        Logger.Warning(
                            LogMessage.Format(
                                Decrypt("\u008F¹»»Å\u0088\u009C\u009Fq)~xj\u0005IKS2<uv","*þVJ3\u007F:\u009D") + info.FullPath),
                            321);
                    }
                }
                else if (info.Type == AttachmentType.InternalFolder)
                {
                    if (System.IO.Directory.Exists(info.FullPath))
                    {
                        Utilities.CopyDirectory(info.FullPath, folder + Decrypt("N","") + info.FileName, true, true);
                    }
                    else
                    {
                        Logger.Warning(LogMessage.Format(Decrypt("FhbqyQ\nUWZ5m:4\u0016I\u0015\u000F\u0017öø©º", "ÏAôù}¤") + info.FullPath), 327);
                    }
                }
            }

            // external files and folders are linked
            foreach (Attachment attachment in GetExternalAttachments(thoughtId))
            {
                Attachment stored = _brain.GetAttachment(((Entity)attachment).Id);
                AttachmentInfo info = _brain.GetAttachmentInfo(stored);
                createLink.Invoke(folder + Decrypt("ø","jÀ\u000B¡±Ä!^z\u0001") + info.FileName, info.FullPath);
            }

            notesFileType = _brain.ExportNotes(thoughtId, Attachment.NotesFormat.Html, false, true, false, notesName);
            writeNotes.Invoke(notesFileType, folder, notesName);

            // files used by the notes are copied next to them
            foreach (Attachment attachment in GetNotesAssets(thoughtId))
            {
                Attachment stored = _brain.GetAttachment(((Entity)attachment).Id);
                AttachmentInfo info = _brain.GetAttachmentInfo(stored);

                if (System.IO.File.Exists(info.FullPath))
                {
                    string assetFolder = folder + Decrypt("Ö", "/ÂZ\u00ADË\u000E»à\"5") + notesName;
                    System.IO.Directory.CreateDirectory(assetFolder);
                    System.IO.File.Copy(info.FullPath, assetFolder + Decrypt("\u009F", "Ñêë\u0008ì¨\u001A") + info.FileName);
                }
                else
                {
                    Logger.Warning(LogMessage.Format(Decrypt("ðª¸¶©Á\u0089\u009C\u0085\u0098q,usMM\u000F_Nd&;*\u0013\u000E\0\u0012\\®ªøÿñÉßÑßâá", "¯È5\u0011Å%\u0082·$") + info.FullPath + Decrypt("<", "\u0010Í\u008E¨mm0")), 350);
                }
            }

            // web links are written as shortcut files
            foreach (Attachment attachment in GetWebLinks(thoughtId))
            {
                Attachment stored = _brain.GetAttachment(((Entity)attachment).Id);
                AttachmentInfo info = _brain.GetAttachmentInfo(stored);

                string content = Decrypt("v}U6,\"9;\u0011?\u001B\u0015óüìãéù¡çë\u008Cú", "x\u001CÀ×¥ÅW") + info.Url;
                System.IO.File.WriteAllText(folder + Decrypt("8", "¾u÷ê\u0017\"\u009BÁ") + ToShortName(info.FileName) + Decrypt("ªþàõ", "}ÙfÆ^Û'ú"), content, new System.Text.UTF8Encoding());
            }
        }
    }
}
