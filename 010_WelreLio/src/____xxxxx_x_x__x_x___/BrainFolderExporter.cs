using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using static WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________;

namespace WelreLio.____xxxxx_x_x__x_x___;

public class BrainFolderExporter
{
    private const int MaxNameLength = 25;

    private class TreeEntry : IComparable<object>
    {
        public TreeEntry(Guid thoughtId, List<Guid> path, string sortKey)
        {
            ThoughtId = thoughtId;
            Path = path;
            _sortKey = sortKey;
        }

        public bool IsJump { get; set; }
        public Guid ThoughtId { get; private set; }
        public List<Guid> Path { get; private set; }
        private string _sortKey;
        public int CompareTo(object other)
        {
            return _x__xx_x_x__xxxx____xx_x(_sortKey, ((TreeEntry) other)._sortKey);
        }
    }

    private readonly __x___xxxxxxxxxxx_xxxx__ _storage;
    private readonly global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___ _brain;
    private List<TreeEntry> _entries = [];

    public BrainFolderExporter(__x___xxxxxxxxxxx_xxxx__ storage, global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._x_x__x_x_x___x_xx___ brain)
    {
        _storage = storage;
        _brain = brain;
    }

    private static readonly global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger = global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(Decode("", ""));

    public void _x_xxx_x_xx__xx__x_x_x()
    {
        _entries = new List<TreeEntry>();
        List<Guid> allIds = _brain._xx___x_x_xx_x_x_xxxxxx.Select((global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought) => thought.Id).ToList();
        List<Guid> visited = [];
        Dictionary<Guid, TreeEntry> entriesById = new Dictionary<Guid, TreeEntry>();
        foreach (var rootId in allIds.Where((id) => GetParents(id).Count == 0))
        {
         visited.Add(rootId);
         List<Guid> rootPath = [rootId];
         var rootEntry = CreateEntry(rootId, rootPath);
         _entries.Add(rootEntry);
         entriesById.Add(rootId, rootEntry);
        }

        for (var index = 0; index < visited.Count; index++)
        {
         AddChildren(visited[index], visited, _entries, entriesById);
        }

        while (_entries.Count != allIds.Count)
        {
         Guid startId = allIds.First((id) => !entriesById.ContainsKey(id));
         HashSet<Guid> seen = new HashSet<Guid>();

         HashSet<Guid> current = new HashSet<Guid>();
         current.Add(startId);

         Guid cycleRootId = Guid.Empty;
         while (true)
         {
            HashSet<Guid> next = new HashSet<Guid>();
            foreach (var candidateId in current)
            {
               List<Guid> parentIds = GetParents(candidateId).Select((global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought) => thought.Id).ToList();
               if (parentIds.FirstOrDefault((id) => seen.Contains(id)) != Guid.Empty)
               {
                  cycleRootId = candidateId;
                  break;
               }

               foreach (Guid parentId in parentIds)
               {
                  next.Add(parentId);
               }

               seen.Add(candidateId);
            }

            if (cycleRootId != Guid.Empty)
            {
               break;
            }

            current = next;
         }

         visited.Add(cycleRootId);
         List<Guid> cyclePath = new List<Guid>();
         cyclePath.Add(cycleRootId);
         var cycleEntry = CreateEntry(cycleRootId, cyclePath);
         _entries.Add(cycleEntry);
         entriesById.Add(cycleRootId, cycleEntry);
         for (var index = visited.Count - 1; index < visited.Count; index++)
         {
            AddChildren(visited[index], visited, _entries, entriesById);
         }
        }

        foreach (Guid thoughtId in allIds)
        {
         var parents = GetParents(thoughtId);
         if (parents.Count != 0 && entriesById.ContainsKey(thoughtId))
         {
            List<Guid> path = entriesById[thoughtId].Path;
            if (path.Count >= 2)
            {
               var primaryParentId = path[^2];
               foreach (var otherParent in parents.Where((parent) => parent.Id != primaryParentId))
               {
                  List<Guid> jumpPath = [];
                  var otherParentEntry = entriesById[otherParent.Id];
                  jumpPath.AddRange(otherParentEntry.Path);
                  jumpPath.Add(thoughtId);
                  var jumpEntry = CreateEntry(thoughtId, jumpPath);
                  jumpEntry.IsJump = true;
                  _entries.Add(jumpEntry);
               }
            }
         }
        }

        _entries.Sort();
    }

    public string __x___xx__xx_xxx_xxxxxxx(bool includeDetails)
    {
        StringBuilder builder = new StringBuilder();
        string newLine = global::WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows ? Decode("£¿", "·\u0006ªFÙ") : Decode("ü", "÷\u0098Z\u000C\u001Fõ");
        foreach (TreeEntry entry in _entries)
        {
         var depth = entry.Path.Count;
         for (var level = 0; level < depth - 1; level++)
         {
            builder.Append(Decode("\u0007", "ÁL£\\Á\u000C»â"));
         }

         if (entry.IsJump)
         {
            builder.Append(JumpPrefix);
         }

         builder.Append(GetThoughtName(entry.ThoughtId) + newLine);
         if (!entry.IsJump & includeDetails)
         {
            string indent = "";
            for (var level = 0; level < depth; level++)
            {

               indent += Decode("b", "\u0094öÉ\u0016zta\"p®Ø");
            }

            foreach (string url in GetUrls(entry.ThoughtId))
            {
               builder.Append(indent + LinkPrefix + url + newLine);
            }

            var notes = GetNotesText(entry.ThoughtId);
            if (!string.IsNullOrWhiteSpace(notes))
            {

               foreach (string line in notes.Split('\n'))
               {
                  builder.Append(indent + NotePrefix + line + newLine);
               }
            }
         }
        }

        return builder.ToString();
    }

    private static readonly string SortKeySeparator = Decode("li`/-7\"\"ÍÏ¨£\u0080", "l\u00A0©\u0095\u000C\u007F<ïðß");
    private static readonly string JumpPrefix = Decode("mu", "$\u0006VÍø©m2\u008Fï\u00A0º)h");
    private static readonly string NotePrefix = Decode("Y[", "");
    private static readonly string LinkPrefix = Decode("\u007F{", "zµ\"\u0002k");
    private static readonly bool PreferParentWithMostChildren = true;

    public void _x__x__x__x_x_x__x(string targetFolder, global::WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx progress, global::WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx_xxxx____xx___xx__x reporter, CancellationToken cancellationToken, Action<string, string> createLink, Action<global::WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._x_x________xx___xxxxx, string, string> exportNotes)
    {
        System.IO.Directory.CreateDirectory(targetFolder);

        Dictionary<Guid, string> namesById = new Dictionary<Guid, string>();
        Dictionary<Guid, string> pathsById = new Dictionary<Guid, string>();
        HashSet<string> usedPaths = new HashSet<string>();
        List<TreeEntry> jumpEntries = [];
        progress._xx______xxxx_x_x_x_x__x = global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.__x_x_xxx_____xxxxx_x_;
        progress._xxx_____xxx_xxx = global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.____x_x__x_xx__xx____x;
        progress._x__x____xx_x__x_x_____x = global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("?ùøàäéàÂÓÕ¯\u00A0à\u0096®\u0086\u008B\u0085\u0091n`HzpGOCK~()\u00122\u000E\u000C\u0003", "¢f\u009EÒY"), 0, false);
        progress._x_x_xx_xx_x__xxx_xx__ = 5;
        reporter.___x___xxx__x_x_x_x_xxx_(progress);
        var total = _entries.Count;
        var done = 0;
        foreach (TreeEntry entry in _entries)
        {
         StringBuilder parentPath = new StringBuilder();
         if (entry.Path.Count > 1)
         {
            for (var index = 0; index < entry.Path.Count - 1; index++)
            {
               parentPath.Append(namesById[entry.Path[index]] + Decode("\"", "1~oí\u0015WË²\u000C"));
            }
         }

         string prefix = parentPath.ToString();
         string name = GetUniqueFolderName(prefix, entry.ThoughtId, usedPaths);
         string relativePath = prefix + name;
         if (!entry.IsJump)
         {
            namesById.Add(entry.ThoughtId, name);
            pathsById.Add(entry.ThoughtId, relativePath);
            usedPaths.Add(relativePath);
            System.IO.Directory.CreateDirectory(targetFolder + Decode("L", "\u00ADì.\u009A²Ç#v\u001E") + relativePath);
            ExportThoughtContents(entry.ThoughtId, targetFolder + Decode("6", "") + relativePath, createLink, exportNotes);
         }
         else
         {
            jumpEntries.Add(entry);
         }

         done++;
         progress._x_x_xx_xx_x__xxx_xx__ = 5 + (int) (93d * (done / (double) total));
         reporter.___x___xxx__x_x_x_x_xxx_(progress);

         if (cancellationToken.IsCancellationRequested)
         {
            return;
         }
        }

        progress._x__x____xx_x__x_x_____x = global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("WaPH\\Ax*+=78H.\u0006\u001EãýùùùãÃßÞ¤º\u0083¿³\u008F\u0098", "Ü\u007F\u0004±|\""), 0, false);
        progress._x_x_xx_xx_x__xxx_xx__ = 98;
        progress._xxx_____xxx_xxx = global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.____x_xxx___x___x___x_x;
        reporter.___x___xxx__x_x_x_x_xxx_(progress);

        foreach (TreeEntry jumpEntry in jumpEntries)
        {
         Guid parentId = jumpEntry.Path[jumpEntry.Path.Count - 2];
         string jumpName = GetUniqueFolderName(pathsById[parentId], jumpEntry.ThoughtId, usedPaths);
         string jumpPath = pathsById[parentId] + Decode(":", "\u0018MdKâ") + jumpName;
         usedPaths.Add(jumpPath);
         createLink(targetFolder + Decode("â", "") + jumpPath, targetFolder + Decode("\u0095", "Ú$\u009E\u001DKiL\u000EÕÑû7üé[") + pathsById[jumpEntry.ThoughtId]);

         if (cancellationToken.IsCancellationRequested)
         {
            return;
         }
        }
    }

    private void ExportThoughtContents(Guid thoughtId, string folder, Action<string, string> createLink, Action<global::WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._x_x________xx___xxxxx, string, string> exportNotes)
    {
        string assetsFolderName = Decode("", "ñÊM-\u000Ezà¶(ü");
        foreach (var attachment in GetInternalAttachments(thoughtId))
        {
         var attachmentRecord = _storage.____x__x_x__x_xx_xx____x(attachment.Id);
         var attachmentInfo = _storage.___x__x__xx___x_x____xx_(attachmentRecord);
         if (attachmentInfo._xxxx_x_xx_xx___x_xxx == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.InternalFile)
         {
            if (System.IO.File.Exists(attachmentInfo._xx___x_x__xx__x_x_____x))
            {
               string targetFile = folder + Decode("©", "\u008Fê«`²x¨ú\u0013") + attachmentInfo._x__x_xx____x_xxxx_x__x;
               if (!System.IO.File.Exists(targetFile))
               {
                  System.IO.File.Copy(attachmentInfo._xx___x_x__xx__x_x_____x, targetFile);
               }
               else
               {
                  Logger._xxxx_x_x__xx_xx_x__x_(__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("°\u0094rboqe\u0003I^HV#)ts\u0006\u001C\0\u001B\u0017æíçÿ\u0081ÉÛÂÜ§£¿¼\u008E\u0093Î\u0087\u0099gd`}\0JAFHc&83:\n\u0014]A¢", "") + targetFile, System.Array.Empty<object>()), 317);
               }
            }
            else
            {
               Logger._xxxx_x_x__xx_xx_x__x_(__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("Fnbp<GETK\u001F(\" {\u0007\u0011\u0019\u0004\n¿¬", "\u008B#®¢tÖ") + attachmentInfo._xx___x_x__xx__x_x_____x, System.Array.Empty<object>()), 320);
            }
         }
         else if (attachmentInfo._xxxx_x_xx_xx___x_xxx == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.InternalDirectory)
         {
            if (System.IO.Directory.Exists(attachmentInfo._xx___x_x__xx__x_x_____x))
            {
               ____xxxxxx_x__xx________._x_x_xx__xx__xxx__xxxx(attachmentInfo._xx___x_x__xx__x_x_____x, folder + Decode("B", "+\u001Dm·ü") + attachmentInfo._x__x_xx____x_xxxx_x__x, true, true);
            }
            else
            {
               Logger._xxxx_x_x__xx_xx_x__x_(__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("", "") + attachmentInfo._xx___x_x__xx__x_x_____x, System.Array.Empty<object>()), 326);
            }
         }
        }

        foreach (var attachment in GetExternalAttachments(thoughtId))
        {
         var attachmentRecord = _storage.____x__x_x__x_xx_xx____x(attachment.Id);
         var attachmentInfo = _storage.___x__x__xx___x_x____xx_(attachmentRecord);
         createLink(folder + Decode("\u0083", "bâÁ¥\u00A0\u008B'") + attachmentInfo._x__x_xx____x_xxxx_x__x, attachmentInfo._xx___x_x__xx__x_x_____x);
        }

        var notes = _storage._____xxxxxx_x__xxxx_xx(thoughtId, global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.____xxxx_x_xx_xxx_xxxx__, false, true, false, assetsFolderName);

        exportNotes(notes, folder, assetsFolderName);

        foreach (var attachment in GetNoteAssetAttachments(thoughtId))
        {
         var attachmentRecord = _storage.____x__x_x__x_xx_xx____x(attachment.Id);
         var attachmentInfo = _storage.___x__x__xx___x_x____xx_(attachmentRecord);
         if (System.IO.File.Exists(attachmentInfo._xx___x_x__xx__x_x_____x))
         {
            string assetsFolder = folder + Decode(" ", "þÉÒs¶\u008DÄ") + assetsFolderName;
            System.IO.Directory.CreateDirectory(assetsFolder);
            System.IO.File.Copy(attachmentInfo._xx___x_x__xx__x_x_____x, assetsFolder + Decode("\u001B", "ï¯.fa\u008Bì'+$p\u0017\u0014") + attachmentInfo._x__x_xx____x_xxxx_x__x);
         }
         else
         {
            Logger._xxxx_x_x__xx_xx_x__x_(__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("\u0093\u008B\u009F\u0097\u008A!i|exP\u000BTP,\"n</C\u0007\u0018\u000B\u000Cïãó»\u008F\u0089ÙÐÐª¾¶¾ÁÀ", "Ú²øW\nÉQìr") + attachmentInfo._xx___x_x__xx__x_x_____x + Decode("7", "q\u000Ev(÷\u000F"), System.Array.Empty<object>()), 349);
         }
        }

        foreach (var attachment in GetUrlAttachments(thoughtId))
        {
         var attachmentRecord = _storage.____x__x_x__x_xx_xx____x(attachment.Id);
         var attachmentInfo = _storage.___x__x__xx___x_x____xx_(attachmentRecord);
         string shortcutText = Decode("MTJ_WK.\":\u00064\u000C\u0018\u0005\u001B\nòÐ\u009EÎðå\u008D", "Õ·{\r]<\u009F~çFõ¢ñ") + attachmentInfo.___x_xxxx__xxx___x__xxx;
         System.IO.File.WriteAllText(folder + Decode("¤", "ËÑ\u0090]") + SanitizeName(attachmentInfo._x__x_xx____x_xxxx_x__x) + Decode("\u0092¶¸½", "«G1\u0098½N\u0094\u009EXªHLªå"), shortcutText, new UTF8Encoding());
        }
    }

    private string SanitizeName(string name)
    {
        name = __xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________.__x_x_xxx_____xxxxx_x_(name, false, true);

        if (name.Length > MaxNameLength)
        {
         name = name[..MaxNameLength].Trim();
        }

        return name.Trim();
    }

    private string GetUniqueFolderName(string prefix, Guid thoughtId, HashSet<string> usedPaths)
    {
        string name = GetThoughtName(thoughtId);

        name = SanitizeName(name);

        var length = name.Length;
        while (length > 0 && (name[length - 1] == '.' || name[length - 1] == ' '))
        {
         length--;
        }

        if (length == 0)
        {
         name = Decode("ù", "ö»\t\u0019\u009E8÷°");
        }
        else
        {
         name = length == name.Length ? name : name.Remove(length);
        }

        if (!usedPaths.Contains(prefix + name))
        {
         return name;
        }

        var counter = 2;
        while (true)
        {
         var candidate = name + Decode("ÀÏ", "") + counter + Decode("ü", "àD\u0006ªÁ");
         if (!usedPaths.Contains(prefix + candidate))
         {
            return candidate;
         }

         counter++;
        }
    }

    private void AddChildren(Guid parentId, List<Guid> visited, List<TreeEntry> entries, Dictionary<Guid, TreeEntry> entriesById)
    {
        foreach (var child in GetChildren(parentId))
        {
         if (!entriesById.ContainsKey(child.Id))
         {
            Guid chosenParentId = Guid.Empty;
            var visitedParentCount = 0;
            foreach (var parent in GetParents(child.Id))
            {
               if (visited.Contains(parent.Id))
               {
                  visitedParentCount++;
                  chosenParentId = parent.Id;
               }
            }

            if (visitedParentCount == 0)
            {
               throw new Exception(Decode("", "Ð÷\u0015[«åÉ"));
            }
            else if (visitedParentCount != 1)
            {
               var fewestChildren = -1;
               var mostChildren = -1;
               foreach (var candidate in GetParents(child.Id))
               {
                  if (visited.Contains(candidate.Id))
                  {
                     var childCount = GetChildren(candidate.Id).Count;
                     if (PreferParentWithMostChildren)
                     {
                        if (mostChildren == -1 || childCount > mostChildren)
                        {
                           mostChildren = childCount;
                           chosenParentId = candidate.Id;
                        }
                     }
                     else
                     {
                        if (fewestChildren == -1 || childCount < fewestChildren)
                        {
                           fewestChildren = childCount;
                           chosenParentId = candidate.Id;
                        }
                     }
                  }
               }
            }

            List<Guid> path = [];
            var parentEntry = entriesById[chosenParentId];
            if (parentEntry != null && parentEntry.Path != null)
            {
               path.AddRange(parentEntry.Path);
            }

            Guid childId = child.Id;
            path.Add(childId);
            var childEntry = CreateEntry(childId, path);
            entries.Add(childEntry);
            entriesById.Add(childId, childEntry);
            visited.Add(childId);
         }
        }
    }

    private string GetThoughtName(Guid thoughtId, bool useName = false)
    {
        if (useName)
        {
         return _brain._xx___x_x_xx_x_x_xxxxxx.Single((global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought) => thought.Id == thoughtId).Name;
        }

        return _brain._xx___x_x_xx_x_x_xxxxxx.Single((global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ thought) => thought.Id == thoughtId)._x__xx_xxxxxx____xxxxx_x;
    }

    private List<global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_> GetChildren(Guid parentId)
    {
        List<Guid> childIds = _brain.____x__xx__x_xxx_xxxxx_.Where((global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_ link) => link.Kind == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__x_x_x__x___x_xx____.Thought && link.Relation == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx___x_xxx_xxxx_x__xx.____x___x__x___xxxx_x_ && link.ThoughtIdA == parentId).Select((global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_ link) => link.ThoughtIdB).ToList();
        return _brain._xx___x_x_xx_x_x_xxxxxx.Where((thought) => childIds.Contains(thought.Id)).ToList();
    }

    private List<global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_> GetParents(Guid childId)
    {
        List<Guid> parentIds = _brain.____x__xx__x_xxx_xxxxx_.Where((global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_ link) => link.Kind == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__x_x_x__x___x_xx____.Thought && link.Relation == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx___x_xxx_xxxx_x__xx.____x___x__x___xxxx_x_ && link.ThoughtIdB == childId).Select((global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_ link) => link.ThoughtIdA).ToList();
        return _brain._xx___x_x_xx_x_x_xxxxxx.Where((thought) => parentIds.Contains(thought.Id)).ToList();
    }

    private List<global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x> GetUrlAttachments(Guid thoughtId)
    {
        return _brain._xxx_____x___x_x_x__xx_.Where((attachment) => attachment.SourceId == thoughtId && attachment.Type == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.ExternalUrl).ToList();
    }

    private List<global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x> GetNoteAssetAttachments(Guid thoughtId)
    {
        return _brain._xxx_____x___x_x_x__xx_.Where((attachment) => attachment.SourceId == thoughtId && (attachment.Type == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.NoteAsset || attachment.Type == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.MarkdownImage)).ToList();
    }

    private List<global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x> GetInternalAttachments(Guid thoughtId)
    {
        return _brain._xxx_____x___x_x_x__xx_.Where((attachment) => attachment.SourceId == thoughtId && (attachment.Type == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.InternalFile || attachment.Type == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.InternalDirectory)).ToList();
    }

    private List<global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x> GetExternalAttachments(Guid thoughtId)
    {
        return _brain._xxx_____x___x_x_x__xx_.Where((attachment) => attachment.SourceId == thoughtId && (attachment.Type == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.ExternalFile || attachment.Type == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.ExternalDirectory)).ToList();
    }

    private List<global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x> GetIconAttachments(Guid thoughtId)
    {
        return _brain._xxx_____x___x_x_x__xx_.Where((attachment) => attachment.SourceId == thoughtId && attachment.Type == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.Icon).ToList();
    }

    private List<string> GetUrls(Guid thoughtId)
    {
        return _brain._xxx_____x___x_x_x__xx_.Where((attachment) => attachment.SourceId == thoughtId && attachment.Type == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.ExternalUrl).Select((attachment) => attachment.Location).ToList();
    }

    private string GetNotesText(Guid thoughtId)
    {
        global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x notesAttachment = _brain._xxx_____x___x_x_x__xx_.Where((attachment) => attachment.SourceId == thoughtId && attachment._x_x_______xx__x_____).OrderByDescending((attachment) => attachment.ModificationDateTime).FirstOrDefault();
        if (notesAttachment == null)
        {
         return "";
        }

        using (var content = _storage._xx___x_x__x_x______x__x(notesAttachment.Id))
        {
         if (!content.__xxx_xxx___xxx__xxx_x_x)
         {
            return "";
         }

         using (var reader = new System.IO.StreamReader(content.__x__xxxx____x_x_____xx_))
         {
            return reader.ReadToEnd();
         }
        }
    }
    private TreeEntry CreateEntry(Guid thoughtId, List<Guid> path)
    {
        string sortKey = "";
        foreach (Guid id in path)
        {
         sortKey += GetThoughtName(id, true) + SortKeySeparator;
        }

        return new TreeEntry(thoughtId, path, sortKey.ToLower());
    }

    private static string Decode(string text, string key)
    {
        char seed = (char) (key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (var index = 0; index < chars.Length; index++)
        {
         chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
        }

        return new string(chars);
    }
}
