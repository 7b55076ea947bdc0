/*
 * Builds a tree from a brain's thoughts and their parent-child neighbor links, then writes that
 * tree out either as indented text or as nested folders on disk. BuildTree must run first, because
 * it fills the shared _nodes list that ToText and ExportToFolder both read. Thoughts without
 * parents, and then one entry thought per unreached cycle, seed a breadth-first walk that gives
 * each thought exactly one primary path. Each further parent of a thought becomes a link node.
 * ExportToFolder creates a folder per primary node and fills it through ExportThought, and creates
 * the links only after all folders exist. Many string literals pass through Unscramble before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Data;
using WelreLio.Core.Storage;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using LinkKind = WelreLio.Core.Enums.LinkKind;

namespace WelreLio.Client.Export;

/// <summary>
/// Reads one BrainData given at construction. Before BuildTree is called, ToText and ExportToFolder
/// see an empty node list.
/// </summary>
public class BrainFolderExporter
{
    /// <summary>
    /// Cap applied by ToSafeName: a longer name is cut to 25 characters and trimmed.
    /// </summary>
    private const int MaxNameLength = 25;

    private readonly AttachmentStore _attachmentStore;
    private readonly BrainData _brain;
    /// <summary>
    /// Replaced on each BuildTree call and kept sorted by path key. ExportToFolder looks up each
    /// ancestor's folder name, so it depends on ancestors coming before their descendants in this
    /// list.
    /// </summary>
    private List<TreeNode> _nodes = new List<TreeNode>();

    public BrainFolderExporter(
        AttachmentStore attachmentStore,
        BrainData brain
    )
    {
        _attachmentStore = attachmentStore;
        _brain = brain;
    }

    /// <summary>
    /// Each character is XORed with (seed + i*7) % 255, where seed is the sum of the first four key
    /// characters. For example, if those sum to 300, the character at i=3 uses mask (300+21)%255 =
    /// 66. XOR is its own inverse, so applying this twice with the same key gives the input back.
    /// Keys shorter than four characters return the text unchanged.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        if (key.Length < 4) return text;
        // The cast to char wraps the sum modulo 65536.
        char seed = (char)(key[0]
            + key[1]
            + key[2]
            + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(
                chars[i] ^ ((seed + (i * 7)) % 255)
            );
        }

        return new string(chars);
    }

    public void BuildTree()
    {
        _nodes = new List<TreeNode>();

        // Eerst bouwen we een inheritancetree from top to bottom

        var allIds = _brain.Thoughts.Select(thought => thought.Id).ToList(); // alle deeltjes
        var queue = new List<Guid>();
        var nodeMap = new Dictionary<Guid, TreeNode>();

        // Thoughts with no Child-relation parent become top-level nodes with a one-element path.
        foreach (var rootId
            in allIds
                .Where(
                    id =>
                        GetParents(id).Count == 0
                )
        )
        {
            // globale parent!
            queue.Add(rootId);
            var path = new List<Guid>();
            path.Add(rootId);
            var node = CreateNode(rootId, path);
            _nodes.Add(node);
            nodeMap.Add(rootId, node);
        }


        // The queue grows while this loop runs: AddChildren appends each placed child, and the
        // loop re-reads Count, so this is a breadth-first walk.
        for (int i = 0; i < queue.Count; i++)
            AddChildren(queue[i], queue, _nodes, nodeMap);

        // Thoughts still unplaced here all have parents, but none of their parent chains reach a
        // root, so they hang off a cycle. Each pass places one cycle entry and its subtree. Link
        // nodes are not added yet, so the count compares placed thoughts only.
        while (_nodes.Count != allIds.Count)
        {
            var startId = allIds.First(id => !nodeMap.ContainsKey(id));
            var visited = new HashSet<Guid>();

            var current = new HashSet<Guid>();
            current.Add(startId);

            var cycleRoot = Guid.Empty;
            // Walks upward one generation at a time until a thought in the current generation has
            // a parent already visited. For example, with A parent of B, B of C and C of A,
            // starting at B: level {B} leads to {A}, which leads to {C}, and C's parent B is
            // visited, so C becomes cycleRoot.
            while (true)
            {
                var next = new HashSet<Guid>();
                foreach (var id in current)
                {

                    var parentIds = GetParents(id).Select(thought => thought.Id).ToList();
                    // FirstOrDefault gives Guid.Empty when no parent is visited, and that is read
                    // as no cycle found yet.
                    if (parentIds.FirstOrDefault(parentId => visited.Contains(parentId)) != Guid.Empty)
                    {
                        cycleRoot = id;
                        // This break only leaves the foreach; the check below leaves the while.
                        break;
                    }

                    foreach (var parentId in parentIds) next.Add(parentId);
                    visited.Add(id);
                }



                if (cycleRoot != Guid.Empty) break;
                current = next;
            }

            queue.Add(cycleRoot);

            var cyclePath = new List<Guid>();
            cyclePath.Add(cycleRoot);
            var cycleNode = CreateNode(cycleRoot, cyclePath);
            _nodes.Add(cycleNode);
            nodeMap.Add(cycleRoot, cycleNode);

            // Starts at the entry just appended and keeps going as AddChildren appends more, so
            // only the new subtree is walked.
            for (int i = queue.Count - 1; i < queue.Count; i++)
                AddChildren(queue[i], queue, _nodes, nodeMap);
        }

        // Second pass: the primary parent of each thought is the second-last entry of its path.
        // Every other parent gets a link node whose path is that parent's path plus the thought.
        foreach (var id in allIds)
        {
            var parents = GetParents(id);
            if (parents.Count == 0) continue;
            if (!nodeMap.ContainsKey(id)) continue;

            var idPath = nodeMap[id].IdPath;
            // Roots and cycle entries have one-element paths, so they get no link nodes even if
            // they have parents.
            if (idPath.Count < 2) continue;

            var primaryParentId = idPath[idPath.Count - 2];

            foreach (var parent in parents.Where(p => p.Id != primaryParentId))
            {
                var linkPath = new List<Guid>();
                // By now every thought has a primary node, so each parent is in nodeMap.
                var parentNode = nodeMap[parent.Id];
                linkPath.AddRange(parentNode.IdPath);
                linkPath.Add(id);

                var linkNode = CreateNode(id, linkPath);
                linkNode.IsLink = true;
                _nodes.Add(linkNode);
            }
        }

        // Link nodes sort in among primary nodes by their own path keys.
        _nodes.Sort();
    }

    /// <summary>
    /// Writes one line per node in sorted order. The name is preceded by depth-1 indent units and,
    /// for link nodes, by LinkMarker. With withDetails, primary nodes also get one line per URL and
    /// one per notes line, indented depth units. For a path [R, X, Y], the name gets two units and
    /// its details three.
    /// </summary>
    public string ToText(bool withDetails)
    {
        var text = new StringBuilder();
        // The line terminator depends on the platform.
        var newLine = Platform.IsWindows
            ? Unscramble("Wk", ":0÷÷¸")
            : Unscramble("©", "ÙÝc\u0088\u0080¤/G");

        foreach (var node in _nodes)
        {
            int depth = node.IdPath.Count;
            for (int i = 0; i < depth - 1; i++) text.Append(Unscramble("7", "\u009D\u0011\u001Bt.½"));

            if (node.IsLink)
                text.Append(LinkMarker); // link

            text.Append(GetThoughtName(node.ThoughtId, false) + newLine);
            // Both operands are plain bools, so the non-short-circuit & gives the same result as
            // &&.
            if (!node.IsLink & withDetails)
            {
                var indent = "";
                for (int i = 0; i < depth; i++) indent += Unscramble("È", "");

                foreach (var url in GetUrls(node.ThoughtId))
                    text.Append(indent + UrlPrefix + url + newLine);
                var notes = GetNotesText(node.ThoughtId);
                if (!string.IsNullOrWhiteSpace(notes))
                    foreach (var line in notes.Split('\n'))
                        text.Append(indent + NotesPrefix + line + newLine);
            }
        }

        return text.ToString();
    }

    /// <summary>
    /// Runs two passes. First, each primary node becomes a folder filled by ExportThought, while
    /// link nodes are set aside. Second, each link node becomes a link made by the caller's
    /// createLink(linkLocation, target). Progress goes from 5 to 98 over the first pass.
    /// Cancellation is checked after each item and returns early, leaving already written output in
    /// place.
    /// </summary>
    public void ExportToFolder(
        string folder,
        ProgressInfo progress,
        ProgressReporter reporter,
        CancellationToken cancellationToken, Action<string, string> createLink,
        Action<
            DatabaseExport,
            string, string
        > writeNotes
    )
    {
        Directory.CreateDirectory(folder);
        // folderNames holds each thought's own folder segment, relativePaths its full relative
        // path, and usedPaths every relative path already claimed, so equal names in one parent
        // get numbered.
        var folderNames = new Dictionary<Guid, string>();
        var relativePaths = new Dictionary<Guid, string>();
        var usedPaths = new HashSet<string>();
        var linkNodes = new List<TreeNode>();

        progress.Operation =
            ProgressPhase.Export;
        progress.Phase =
            ProgressPhase.Thoughts;
        progress.Message =
            Localizer.GetText(Unscramble("NjiOUZqU\"&>?q%\u001F\u0011\u001AöàþðØÊÀ×ß³»\u008E¸¹¢\u0082\u009E\u009Cr", "\u0096bËF>"),
                0,
                false
            );
        progress.Percentage = 5;
        reporter.Report(progress);

        int total = _nodes.Count;
        int done = 0;
        foreach (var node in _nodes)
        {
            var parentPath = new StringBuilder();

            // The parent path is built from the folder segments of all ancestors, which requires
            // that they were exported earlier in sorted order.
            if (node.IdPath.Count > 1)
            {
                for (int i = 0; i < node.IdPath.Count - 1; i++)
                    parentPath.Append(folderNames[node.IdPath[i]] + Unscramble("\u0087", ""));
            }

            var parent = parentPath.ToString();
            // A name is also computed for link nodes here but not recorded; the link pass computes
            // it again.
            var name = GetUniqueName(parent, node.ThoughtId, usedPaths);
            var relativePath = parent + name;

            if (!node.IsLink)
                // normaal
            {
                // Add throws on a second primary node for the same thought; BuildTree makes one
                // primary node per thought.
                folderNames.Add(node.ThoughtId, name);
                relativePaths.Add(node.ThoughtId, relativePath);
                usedPaths.Add(relativePath);

                Directory.CreateDirectory(folder + Unscramble("Ö", "\u0016,ÜÚvM") + relativePath);
                ExportThought(
                    node.ThoughtId,
                    folder + Unscramble("7", "") + relativePath,
                    createLink, writeNotes
                );
            }
            else
                linkNodes.Add(node);

            done++;
            // For example, with total 200 and done 100: 5 + (int)(93 * 0.5) = 5 + 46 = 51.
            progress.Percentage = 5 + (int)(93.0 * (done / (double)total));
            reporter.Report(progress);


            if (cancellationToken.IsCancellationRequested) return;
        }

        progress.Message =
            Localizer.GetText(Unscramble("WaPH\\Ax*+=78H.\u0006\u001EãýùùùãÃßÞ¤º\u0083¿³\u008F\u0098", "ÕyÉø\u0088"),
                0,
                false
            );
        progress.Percentage = 98;
        progress.Phase = ProgressPhase.Links;
        reporter.Report(progress);
        // Runs only after all folders exist, so relativePaths has an entry for every link target.
        foreach (var linkNode in linkNodes)
        {
            // The second-last path entry is the extra parent this link belongs under.
            var parentId = linkNode.IdPath[linkNode.IdPath.Count - 2];
            var linkParent = relativePaths[parentId] + Unscramble("z", "5@ãû)Ì\u0018");
            var linkName = GetUniqueName(linkParent, linkNode.ThoughtId, usedPaths);
            var linkPath = linkParent + linkName;

            // Claimed so later links and names under the same parent get a numbered variant.
            usedPaths.Add(linkPath);
            createLink(
                folder + Unscramble("í", "¶Î^Þ\u008F9\u009A") + linkPath,
                folder + Unscramble("-", "") + relativePaths[linkNode.ThoughtId]
            );
            if (cancellationToken.IsCancellationRequested) return;
        }
    }


    /// <summary>
    /// Fills one thought's folder. File and folder attachments are copied in, and file or folder
    /// links become links to their original location. Notes are exported through the store and
    /// handed to writeNotes, notes resources are copied into the notes subfolder, and each URL
    /// attachment becomes a small UTF-8 file. Missing sources are logged as warnings and skipped.
    /// </summary>
    private void ExportThought(
        Guid thoughtId,
        string folder,
        Action<string, string> createLink,
        Action<
            DatabaseExport,
            string, string
        > writeNotes
    )
    {
        // The same name is passed to ExportNotes and writeNotes and used for the resource
        // subfolder, so all three agree on it.
        var notesFolder = Unscramble("*e}mET\u0003TO0/%+", "'Gq$");

        foreach (var fileAttachment in
                 GetFileAttachments(thoughtId))
        {
            var attachment = _attachmentStore.GetAttachment(fileAttachment.Id);
            var info = _attachmentStore.GetInfo(attachment);

            if (info.Type == AttachmentType.File)
            {
                if (File.Exists(info.FullPath))
                {
                    var target
                        = folder + Unscramble("ä", "t~\u000BÍ") + info.FileName;
                    // An existing target is left as is, so when two attachments share a file name
                    // the first copy stays and the second is only logged.
                    if (!File.Exists(target))
                        File.Copy(info.FullPath, target);
                    else
                        Log.Warn(LogMessage.Format(
                            Unscramble("nZO!*6 @\u0004\u0001\u0005\u0015æî±°ûÓÝØÒ¡¨¤²þ\u0084\u0098\u0087\u009Baa}rpQ\u000CA_\"'=2}\t\u0004\u0001\r\u00A0ëçþùÏÓ\u0098\u0082\u009F", "´\u0082»<\u0080æØ") + target
                        ));
                }
                else
                    Log.Warn(LogMessage.Format(
                        Unscramble("", "\u0080uØLá\"¥ØçW") + info.FullPath
                    ));
            }
            else if (info.Type ==
                     AttachmentType.Folder)
            {
                if (Directory.Exists(info.FullPath))
                    SysUtil.CopyDirectory(info.FullPath, folder + Unscramble("r", "v\r\rÌ\u0015¢¯ø") + info.FileName, true, true);
                else
                    Log.Warn(LogMessage.Format(
                        Unscramble("Äæüóû×\u008C×Õ¤»ï¸²\u0090Ë\u0097\u0081h{{,=", "viRP?/¢i#ü\u001AÎ\u008C") + info.FullPath
                    ));
            }
        }


        foreach (var fileLink
                 in GetFileLinks(thoughtId))
        {
            var attachment = _attachmentStore.GetAttachment(fileLink.Id);

            var info = _attachmentStore.GetInfo(attachment);
            // Nothing is copied; the link points at the attachment's stored full path.
            createLink(folder + Unscramble("3", "_DÑ¦ÄXZ\u0017v") + info.FileName, info.FullPath);
        }


        var export = _attachmentStore.ExportNotes(thoughtId, Attachment.ExportMode.Database, false, true, false, notesFolder);
        writeNotes(export, folder, notesFolder);


        #region notes resources

        foreach (var resource in GetNotesResources(thoughtId))
        {
            var attachment = _attachmentStore.GetAttachment(resource.Id);
            var info = _attachmentStore.GetInfo(attachment);
            if (File.Exists(info.FullPath))
            {
                var resourceFolder
                    = folder + Unscramble("\u00A0", "") + notesFolder;
                // CreateDirectory does nothing if the folder already exists, so repeated resources
                // share one subfolder.
                Directory.CreateDirectory(resourceFolder);
                File.Copy(info.FullPath,
                    resourceFolder + Unscramble("7", "") + info.FileName);
            }
            else
                Log.Warn(LogMessage.Format(
                    Unscramble("8\u0012ðîá¹ÁÔÝÐÈã¬¸´ºÆ\u0084\u0087ÛncbkvHJ\u0014\u0016b 791\u0017\t\u0017Z©", "ãÍ\u0006¾·e_\u000B&ÞçîØÅåû\u0085¿") + info.FullPath +
                    Unscramble("\u001A", "ÌDÔMfÍ\u0018uqj¦`9}\u0092")
                ));
        }

        #endregion

        #region web links

        foreach (var urlAttachment in GetUrlAttachments(thoughtId))
        {
            var attachment = _attachmentStore.GetAttachment(urlAttachment.Id);

            var info = _attachmentStore.GetInfo(attachment);

            // The file body is a fixed prefix plus the URL. It is written with new UTF8Encoding(),
            // which emits no byte-order mark.
            var content = Unscramble("[N`ayQDTLl.\"&/\u0001\u001C\u0004*tÐÞß§", "irßDEÆs") + info.Url;
            File.WriteAllText(folder + Unscramble("é", "+FÁ\u0093\u0010aª°%") + ToSafeName(info.FileName) +
                              Unscramble("*~`u", "1V\u0017e=>ØX"), content, new UTF8Encoding());
        }

        #endregion
    }

    /// <summary>
    /// Example: "Project plan for the new house" keeps its first 25 characters, "Project plan for
    /// the new ", and trimming gives "Project plan for the new".
    /// </summary>
    private string ToSafeName(string name)
    {
        name =
            SysUtil.ToValidFileName(name, false, true);
        if (name.Length > MaxNameLength)
            name = name.Substring(0, MaxNameLength).Trim();
        return name.Trim();
    }

    /// <summary>
    /// Builds a folder or link name from the thought's display name that is unique within
    /// parentPath. The first use gets the bare name; later ones get a numbered variant.
    /// </summary>
    private string GetUniqueName(
        string parentPath,
        Guid thoughtId,
        HashSet<string> usedPaths
    )
    {
        var name = GetThoughtName(thoughtId, false);
        name = ToSafeName(name);

        int length = name.Length;
        // Strips trailing dots and spaces, so "Notes.." becomes "Notes". A name made only of these
        // falls back to a fixed literal.
        for (; length > 0 && (name[length - 1] == '.' || name[length - 1] == ' '); length--) ;
        if (length == 0)
            name = Unscramble("\u009B", "");
        else
            name = length == name.Length ? name : name.Remove(length);


        if (!usedPaths.Contains(parentPath + name)) return name;

        // Counting starts at 2, so the second use of a name carries 2, the third 3, and so on.
        int counter = 2;
        while (true)
        {
            var candidate = name + Unscramble("\u001Em", "") + counter + Unscramble("\u001F", "`«\u001B\u000FÌì¨D\u0010");
            if (!usedPaths.Contains(parentPath + candidate)) return candidate;
            counter++;
        }
    }

    /// <summary>
    /// Places every child of parentId that is not yet in nodeMap, under one primary parent chosen
    /// from the child's parents already in the queue. When several qualify, PreferMostChildren
    /// picks the one with the most children. Because the comparison is strict, a tie keeps the
    /// earliest parent in GetParents order. Each placed child is appended to the queue so
    /// BuildTree's loop visits it later.
    /// </summary>
    private void AddChildren(
        Guid parentId, List<Guid> queue,
        List<TreeNode> nodes, Dictionary<Guid, TreeNode>
            nodeMap
    )
    {
        foreach (var child in GetChildren(parentId)
                     .Where(c => !nodeMap.ContainsKey(c.Id)))
        {
            var primaryParentId = Guid.Empty;
            int queuedParents = 0;
            foreach (var parent in GetParents(child.Id).Where(p => queue.Contains(p.Id)))
            {
                queuedParents++;
                // With exactly one queued parent, this is the parent used.
                primaryParentId = parent.Id;
            }

            if (queuedParents == 0)
                throw new Exception(
                    Unscramble("¼\u0098\u0099onuw\u0002LBEQ7l~z\u000F\u0007O\u0006\u001CöîüíÓ\u0087ÁÛ\u009C·¢´ø¼\u0093\u009F\u0086\u009Em~1h~THZOb%9$*", "M\u0006ÙÃ\u0007"));

            // als er meer is nemen we degene die de meeste children heeft

            if (queuedParents != 1)
            {
                int fewestChildren = -1;
                int mostChildren = -1;
                foreach (var parent in GetParents(child.Id).Where(p => queue.Contains(p.Id)))
                {
                    int childCount = GetChildren(parent.Id).Count;

                    if (PreferMostChildren)
                    {
                        if (mostChildren == -1 ||
                            childCount > mostChildren)
                        {
                            mostChildren = childCount;
                            primaryParentId = parent.Id;
                        }
                    }
                    else
                    {
                        if (fewestChildren == -1 || childCount < fewestChildren)
                        {
                            fewestChildren = childCount;
                            primaryParentId = parent.Id;
                        }
                    }
                }
            }

            var path = new List<Guid>();
            var parentNode = nodeMap[primaryParentId];
            if (parentNode != null && parentNode.IdPath != null)
                path.AddRange(parentNode.IdPath);
            var childId = child.Id; path.Add(childId);
            var node = CreateNode(childId, path);
            nodes.Add(node);
            nodeMap.Add(childId, node);
            // Added to nodeMap as well, so later parents in the same walk skip this child.
            queue.Add(childId);
        }
    }

    /// <summary>
    /// With useName true this returns Name, which CreateNode uses for sort keys; otherwise it
    /// returns DisplayName for output. Single throws unless the id occurs exactly once.
    /// </summary>
    private string GetThoughtName(Guid thoughtId, bool useName = false)
    {
        if (useName)
            return _brain.Thoughts.Single(thought => thought.Id == thoughtId).Name;

        return _brain.Thoughts.Single(thought => thought.Id == thoughtId)
            .DisplayName;
    }


    /// <summary>
    /// A Neighbor link with the Child relation runs from parent ThoughtIdA to child ThoughtIdB. The
    /// result follows Thoughts order, and duplicate links give no duplicate entries.
    /// </summary>
    private List<Thought> GetChildren(Guid thoughtId)
    {
        var childIds = _brain.Links
            .Where(link => link.Kind == LinkKind.Neighbor
                   && link.Relation == LinkRelation.Child
                   && link.ThoughtIdA == thoughtId)
            .Select(link => link.ThoughtIdB).ToList();
        return _brain.Thoughts.Where(thought =>
            childIds.Contains(thought.Id)).ToList();
    }


    /// <summary>
    /// The reverse of GetChildren: it collects ThoughtIdA over links whose ThoughtIdB is this
    /// thought.
    /// </summary>
    private List<Thought> GetParents(Guid thoughtId)
    {
        var parentIds = _brain.Links
            .Where(link => link.Kind == LinkKind.Neighbor
                   && link.Relation == LinkRelation.Child
                   && link.ThoughtIdB == thoughtId)
            .Select(link => link.ThoughtIdA).ToList();
        return _brain.Thoughts.Where(thought =>
            parentIds.Contains(thought.Id)).ToList();
    }

    private List<Attachment>
        GetUrlAttachments(Guid thoughtId)
    {
        return _brain.Attachments
            .Where(attachment => attachment.SourceId == thoughtId &&
                                 attachment.Type == AttachmentType.Url).ToList();
    }

    private List<Attachment>
        GetNotesResources(Guid thoughtId)
    {
        return _brain.Attachments
            .Where(attachment => attachment.SourceId == thoughtId &&
                                 (attachment.Type == AttachmentType.NotesResource ||
                                  attachment.Type == AttachmentType.NotesImage))
            .ToList();
    }

    private List<Attachment>
        GetFileAttachments(Guid thoughtId)
    {
        return _brain.Attachments
            .Where(attachment => attachment.SourceId == thoughtId &&
                                 (attachment.Type == AttachmentType.File
                                  ||
                                  attachment.Type == AttachmentType.Folder))
            .ToList();
    }

    private List<Attachment>
        GetFileLinks(Guid thoughtId)
    {
        return _brain.Attachments
            .Where(attachment => attachment.SourceId == thoughtId &&
                                 (attachment.Type == AttachmentType.FileLink ||
                                  attachment.Type == AttachmentType.FolderLink))
            .ToList();
    }

    /// <summary>
    /// Takes each URL from the attachment's Location, while ExportThought reads the URL from the
    /// store's info.
    /// </summary>
    private List<string> GetUrls(Guid thoughtId)
    {
        return _brain.Attachments
            .Where(attachment =>
                attachment.SourceId == thoughtId && attachment.Type ==
                AttachmentType.Url)
            .Select(attachment => attachment.Location)
            .ToList();
    }

    /// <summary>
    /// Picks the markdown attachment with the latest ModificationDateTime. It returns "" when there
    /// is none or when its stream does not exist.
    /// </summary>
    private string GetNotesText(Guid thoughtId)
    {
        // nieuwste notes van deze thought (returns "" als er geen notes zijn)

        var notes = _brain.Attachments.Where(attachment =>
                attachment.SourceId == thoughtId &&
                attachment.IsMarkdownText)
            .OrderByDescending(attachment => attachment.ModificationDateTime)
            .FirstOrDefault();
        if (notes == null) return "";

        using (var stream = _attachmentStore.OpenRead(notes.Id))
        {
            if (!stream.Exists) return "";

            using (var reader = new StreamReader(stream.Stream)) return reader.ReadToEnd();
        }
    }

    /// <summary>
    /// The sort key joins the Name of every thought on the path, each followed by SortKeySeparator,
    /// and is lowercased. A parent's key is therefore a prefix of its children's keys.
    /// </summary>
    private TreeNode CreateNode(Guid thoughtId, List<Guid> idPath)
    {
        var sortKey = "";
        foreach (var id in idPath)
            sortKey = sortKey + GetThoughtName(id, true) + SortKeySeparator;
        return new TreeNode(thoughtId, idPath, sortKey.ToLower());
    }

    /// <summary>
    /// Compares nodes by natural order of their sort keys. CompareTo casts its argument, so
    /// comparing with anything other than a TreeNode throws InvalidCastException.
    /// </summary>
    private class TreeNode : IComparable<object>
    {
        private string _sortKey;
        public bool IsLink { get; set; }
        public Guid ThoughtId { get; private set; }
        public List<Guid> IdPath { get; private set; }

        public TreeNode(Guid thoughtId, List<Guid> idPath,
            string sortKey)
        {
            ThoughtId = thoughtId;
            IdPath = idPath;
            _sortKey = sortKey;
        }

        public int CompareTo(object other)
        {
            return SysUtil.NaturalCompare(_sortKey,
                ((TreeNode)other)._sortKey);
        }
    }

    private static readonly ILogger
        Log =
            LogManager.GetLogger(
                Unscramble("ßúüâÕÏÜÒí\u0089¾ªºÈ¥\u009D\u009Eqkc{w_hLK-;$2,", "Kò\u0080Ì\u0012"));

    private static readonly string SortKeySeparator =
        Unscramble("\u0013\0{\u0006\n\u000E\t;\"6Cº§", "");

    private static readonly string LinkMarker =
        Unscramble("6<", "K\u0010×á³óï¦a´\u000B¼ã\u008F");

    private static readonly string NotesPrefix =
        Unscramble("~z", "\u008FxòXuâóì¯");

    private static readonly string UrlPrefix =
        Unscramble("«§", "\u0090XÏÇÜ");

    /// <summary>
    /// When true, AddChildren picks the queued parent with the most children; when false, the one
    /// with the fewest.
    /// </summary>
    private static readonly bool PreferMostChildren = true;
}
