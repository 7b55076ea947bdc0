/*
 * Turns thoughts joined by solid specification links into a sorted tree of entries, then writes
 * that tree as an indented text outline or as nested folders on disk. BuildTree must run first: it
 * fills the shared _entries list that BuildOutline and Export both read. It gives each thought one
 * primary path and adds marked duplicate entries for its other parents. Export walks the sorted
 * entries and creates a folder for each primary entry, which ExportAttachments fills with files,
 * shortcuts, notes and URL files. It then makes a shortcut for each duplicate, pointing at that
 * thought's primary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using WelreLio.Core;
using WelreLio.Core.IO;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Data;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Export
{
  public class FolderExporter
  {
    /// <summary>
    /// Length cap applied by ToSafeName, so it limits both folder names and the names of the URL
    /// files.
    /// </summary>
    private const int MaxFileNameLength = 25;

    private readonly BrainStorage _storage;
    private readonly BrainData _brain;
    /// <summary>
    /// Replaced at the start of BuildTree, so calling it again rebuilds the tree instead of
    /// appending to it.
    /// </summary>
    private List<TreeEntry> _entries = new List<TreeEntry>();

    public FolderExporter(BrainStorage storage, BrainData brain)
    {
      _storage = storage;
      _brain = brain;
    }

    /// <summary>
    /// Places thoughts in three passes. Roots and everything reachable from them are placed
    /// breadth-first, then thoughts reachable only through parent cycles are placed, then extra
    /// entries are added for secondary parents.
    /// </summary>
    public void BuildTree()
    {
      _entries = new List<TreeEntry>();
      var
        allIds = _brain.Thoughts.Select((Thought thought) => thought.Id).ToList();
      var visited = new List<Guid>();
      var entriesById = new Dictionary<Guid, TreeEntry>();
      // Roots are thoughts with no parent links; if every thought has a parent, none are placed
      // here and the cycle pass places everything.
      foreach (var rootId in allIds.Where((Guid id) => GetParents(id).Count == 0))
      {
        visited.Add(rootId);
        var path =
          new List<Guid> { rootId };
        var entry =
          CreateEntry(rootId, path);
        _entries.Add(entry);
        entriesById.Add(rootId, entry);
      }

      // AddChildren appends to visited while this loop runs, so the bound is re-read each pass and
      // the loop goes on until no reachable thought is left unexpanded.
      for (var index = 0; index < visited.Count; index++)
      {
        AddChildren(
          visited[index],
          visited,
          _entries,
          entriesById);
      }

      // Thoughts still unplaced have no root above them. Each pass finds one thought on a cycle,
      // makes it a pseudo-root and places what hangs beneath it, until every thought has exactly
      // one primary entry.
      while (_entries.Count != allIds.Count)
      {
        var unvisitedId =
          allIds
            .First((Guid id) => !entriesById.ContainsKey(
              id));
        // Walks upward one level at a time; checkedIds holds the thoughts already expanded.
        // Example: A is parent of B and B is parent of A, starting at A. A's parent B is
        // unchecked, so the frontier becomes {B}; B's parent A is checked, so B becomes the
        // pseudo-root.
        var checkedIds = new HashSet<Guid>();
        var frontier =
          new HashSet<Guid> { unvisitedId };
        var cycleRootId =
          Guid.Empty;
        while (true)
        {
          var nextFrontier = new HashSet<Guid>();
          foreach (var currentId in frontier)
          {
            var parentIds =
              GetParents(
                  currentId)
                .Select((Thought thought) => thought.Id)
                .ToList();
            // Guid.Empty doubles as the "no match" result of FirstOrDefault here.
            if (parentIds.FirstOrDefault((Guid id) => checkedIds.Contains(id)) != Guid.Empty)
            {
              cycleRootId = currentId;
              break;
            }

            foreach (var parentId in parentIds)
            {
              nextFrontier.Add(parentId);
            }

            checkedIds.Add(currentId);
          }

          // The break above only leaves the foreach, so this second test is needed to leave the
          // while loop.
          if (cycleRootId != Guid.Empty) break;
          frontier = nextFrontier;
        }

        visited.Add(cycleRootId);
        var cyclePath =
          new List<Guid> { cycleRootId };
        var cycleEntry =
          CreateEntry(cycleRootId, cyclePath);
        _entries.Add(cycleEntry);
        entriesById.Add(cycleRootId, cycleEntry);
        // Starts at the new pseudo-root's index, so only it and the children appended after it are
        // expanded; earlier visited ids already had their children placed.
        for (var index =
          visited.Count - 1;
          index < visited.Count;
          index++)
        {
          AddChildren(
            visited[index],
            visited,
            _entries,
            entriesById);
        }
      }

      // By now every thought has a primary entry in entriesById, so each secondary parent's path
      // can be looked up. Duplicate entries are not added to entriesById, so nothing is ever
      // placed beneath a duplicate.
      foreach (var thoughtId in allIds)
      {
        var parents =
          GetParents(thoughtId);
        if (parents.Count == 0) continue;

        if (!entriesById.ContainsKey(thoughtId)) continue;

        var pathIds = entriesById[thoughtId].PathIds;
        // Roots and pseudo-roots have a one-element path and get no duplicate entries, even when a
        // pseudo-root has parents inside its cycle.
        if (pathIds.Count < 2)
        {
          continue;
        }

        // The second-to-last path id is the parent this entry was placed under; every other parent
        // gets a duplicate.
        var primaryParentId =
          pathIds[pathIds.Count - 2];
        foreach (var parent in parents.Where((Thought thought) => thought.Id != primaryParentId))
        {
          var duplicatePath =
            new List<Guid>();
          var parentEntry = entriesById[parent.Id];
          duplicatePath.AddRange(parentEntry.PathIds);
          duplicatePath.Add(thoughtId);
          var duplicateEntry =
            CreateEntry(
              thoughtId,
              duplicatePath);
          duplicateEntry.IsDuplicate = true;
          _entries.Add(duplicateEntry);
        }
      }

      // Export looks up the folder name of every ancestor on a path, so it depends on this sort
      // putting each parent's entry before its children.
      _entries.Sort();
    }

    /// <summary>
    /// Emits one line per entry, indented by one unit per ancestor and showing the thought's label.
    /// When includeDetails is set, primary entries are followed by URL and notes lines, indented
    /// one unit deeper than the entry.
    /// </summary>
    public string BuildOutline(bool includeDetails)
    {
      var outline =
        new StringBuilder();
      // The line ending is chosen per platform, so the outline uses native line breaks.
      var lineEnd =
        Platform.IsWindows ? Decode("¹±", "ç\u0012[_\u0092J[´\ndBf") : Decode("\"", "");
      foreach (var entry in _entries)
      {
        var depth = entry.PathIds.Count;
        for (var level = 0;
          level < depth - 1;
          level++)
        {
          // Depth minus one units, so roots start at the left margin.
          outline.Append(Decode(",", ""));
        }

        if (entry.IsDuplicate)
        {
          // Duplicates are marked but never get detail lines, so URLs and notes appear once per
          // thought.
          outline.Append(DuplicatePrefix);
        }

        outline.Append(
          GetThoughtName(
            entry.ThoughtId, false) + lineEnd);
        if (!entry.IsDuplicate &&
          includeDetails)
        {
          var indent = "";
          for (var level = 0; level < depth; level++) indent += Decode("I", "\"\u0011\u00A0lÀÁ´");

          foreach (var url in GetUrls(entry.ThoughtId))
          {
            outline.Append(indent + UrlPrefix + url + lineEnd);
          }

          var notes =
            ReadNotes(entry.ThoughtId);
          if (!string.IsNullOrWhiteSpace(notes))
          {
            // Splits on '\n' only and keeps empty lines, so each note line, blank or not, gets its
            // own prefixed outline line.
            foreach (var line in notes.Split(
              '\n', StringSplitOptions.None))
            {
              outline.Append(
                indent + NotesPrefix + line + lineEnd);
            }
          }
        }
      }

      return outline.ToString();
    }

    /// <summary>
    /// Creates targetFolder and one folder per primary entry, copying attachments into each. After
    /// that pass it adds a shortcut per duplicate entry, reporting progress on the way and stopping
    /// early when cancelled.
    /// </summary>
    public void Export(
      string targetFolder,
      ExportProgress progress,
      IProgressReporter reporter,
      CancellationToken cancellationToken,
      Action<string, string> createShortcut,
      Action<NotesDocument, string, string> writeNotes)
    {
      Directory.CreateDirectory(targetFolder);
      // folderNames holds each thought's own folder name and folderPaths its path relative to
      // targetFolder. usedPaths holds every relative path already taken, shortcuts included, so
      // new names never collide with it.
      var folderNames = new Dictionary<Guid, string>();
      var folderPaths = new Dictionary<Guid, string>();
      var usedPaths = new HashSet<string>();
      var duplicates = new List<TreeEntry>();
      progress.State = ProgressState.Started;
      progress.Stage = ProgressState.Counting;
      progress.Message = Localizer.Translate(
        Decode("sE4$ -$\u000E\u000F\u0019\u0013ä¤ÒêúÇÙÝÕ¥\u008F¿»º\u0080\u009E\u0080»lmV~r@_", "\u0010\u0012/äñ\\8\\"), 0, false);
      // Progress runs 5% after counting, 5 to 98% across the entries, and 98% while linking.
      progress.Percent = 5;
      reporter.Report(progress);
      var total = _entries.Count;
      var done = 0;
      foreach (var entry in _entries)
      {
        var parentPath =
          new StringBuilder();
        // Rebuilds the parent path from the names stored for each ancestor, each followed by a
        // separator. A name that got a counter suffix is therefore reused exactly.
        if (entry.PathIds.Count > 1)
        {
          for (var index = 0;
            index < entry.PathIds.Count - 1;
            index++)
          {
            parentPath.Append(folderNames[entry.PathIds[index]] + Decode("2", "=çW\u00A0\u009D4"));
          }
        }

        var parentFolder = parentPath.ToString();
        // Duplicates also get a name here, but it is not recorded; their real shortcut name is
        // chosen in the linking pass.
        var
          folderName = GetUniqueFolderName(parentFolder, entry.ThoughtId, usedPaths);
        var
          relativePath =
            parentFolder + folderName;
        if (!entry.IsDuplicate)
        {
          folderNames.Add(entry.ThoughtId, folderName);
          folderPaths.Add(entry.ThoughtId, relativePath);
          usedPaths.Add(relativePath);
          Directory.CreateDirectory(
            targetFolder + Decode("Ú", "Xõ\u0096\u0011") + relativePath);
          ExportAttachments(
            entry.ThoughtId,
            targetFolder + Decode("ï", "\u008EPÖ\u000BX×¨¼") + relativePath, createShortcut,
            writeNotes);
        }
        else
        {
          duplicates.Add(entry);
        }

        done++;
        // Example: 200 entries with 100 done gives 5 + (int)(93 × 0.5) = 5 + 46 = 51. total cannot
        // be zero inside the loop.
        progress.Percent = 5 + ((int) (93d * (done / (double) total)));
        reporter.Report(progress);
        // Cancellation is checked after each entry, so folders already written stay on disk.
        if (cancellationToken.IsCancellationRequested)
        {
          return;
        }
      }

      progress.Message =
        Localizer.Translate(Decode("ü¸·¡§¨§\u0083\u0090\u0094o` VnFKEQQ!\u000B;7\u0006\u000C\u0002;\u0017ëçà", "càà\u0094®\u007F`Ý"),
          0, false);
      progress.Percent = 98;
      progress.Stage =
        ProgressState.Linking;
      reporter.Report(progress);
      // Shortcuts are made only after every primary folder exists, so each shortcut target is
      // already in place.
      foreach (var duplicate in duplicates)
      {
        // The secondary parent is a primary entry, so its relative path is in folderPaths.
        var parentId =
          duplicate.PathIds[duplicate.PathIds.Count - 2];
        var shortcutName =
          GetUniqueFolderName(folderPaths[parentId], duplicate.ThoughtId, usedPaths);
        var shortcutPath =
          folderPaths[parentId] + Decode(
            "ò", "ñ\u008Año\u0085") + shortcutName;
        usedPaths.Add(shortcutPath);
        // The first argument is the shortcut's own location and the second is the folder it points
        // to, the same order used for external attachments.
        createShortcut.Invoke(
          targetFolder + Decode(">",
            "ÜuvHÁü¥Tô\rÜ") + shortcutPath,
          targetFolder + Decode("O",
            "ýf\u0019âí\u009D¬Í 3") + folderPaths[
            duplicate.ThoughtId]);
        if (cancellationToken.IsCancellationRequested)
        {
          return;
        }
      }
    }

    /// <summary>
    /// XORs each character with (seed + index × 7) mod 255, where seed is the sum of the key's
    /// first four characters. The % binds tighter than ^, and applying the same key twice returns
    /// the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
      var seed = (char) (key[0] + key[1] + key[2] + key[3]);
      var
        chars = text.ToCharArray();
      for (var index = 0; index < chars.Length; index++)
        chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
      return new string(chars);
    }

    /// <summary>
    /// Copies internal files and folders into the folder and adds shortcuts for external ones. It
    /// writes the Markdown notes through writeNotes, copies note images and resources into an
    /// assets subfolder, and writes each URL attachment as a small text file.
    /// </summary>
    private void ExportAttachments(
      Guid thoughtId,
      string folder,
      Action<
        string, string> createShortcut,
      Action<NotesDocument, string, string> writeNotes)
    {
      // One name is passed to GetNotes and writeNotes and also used as the subfolder name, so the
      // asset paths in the notes match where the assets are copied.
      var assetsFolderName = Decode("\u00A0ûó×ÏÂ\u0095Þµ¾±¯\u0091", ")rî\u0004ß¢ô.Áâ");
      foreach (var reference in GetInternalAttachments(
        thoughtId))
      {
        var attachment = _storage.GetAttachment(
          reference.Id);
        var file =
          _storage.GetAttachmentFile(attachment);
        if (file.Type ==
          AttachmentType.InternalFile)
        {
          if (File.Exists(file.FullPath))
          {
            var target =
              folder + Decode("ý", "") + file.FileName;
            // An existing file is never overwritten; a warning is logged and the copy is skipped.
            if (!File.Exists(target))
            {
              File.Copy(file.FullPath, target);
            }
            else
            {
              Log.Warn(
                LogFormatter.Format(
                  Decode("^J_QZ&0p41\u0015\u0005\u0016\u001E¡\u00A0ëãíÈÂÑØ´¢î´¨\u0097\u008B\u0092\u0090mb`a<QORWM\"m94\u0011\u001DP\u001B\u0017îéÿã\u0088\u0092\u008F", "") + target, Array.Empty<object>()),
                327);
            }
          }
          else
          {
            Log.Warn(
              LogFormatter.Format(
                Decode("³\u0095hn2}OB]\u0015R,>q='\u000F\u001E\0A¢", "x\u0011g\u0005MgK//Ié8") +
                file.FullPath, Array.Empty<object>()), 330);
          }
        }
        else if (file.Type ==
          AttachmentType.InternalFolder)
        {
          // A missing source file or folder is logged and skipped rather than stopping the export.
          if (Directory.Exists(file.FullPath))
          {
            Utils.CopyDirectory(file.FullPath,
              folder + Decode("\u008B", "") + file.FileName, true, true);
          }
          else
          {
            Log.Warn(
              LogFormatter.Format(Decode("", "") +
                file.FullPath, Array.Empty<object>()), 336);
          }
        }
      }

      foreach (var reference in
        GetExternalAttachments(thoughtId))
      {
        var attachment = _storage.GetAttachment(
          reference.Id);
        var file =
          _storage.GetAttachmentFile(attachment);
        createShortcut.Invoke(
          folder + Decode("R", "\u001CY\u0093tà#:$") +
          file.FileName, file.FullPath);
      }

      var notes =
        _storage.GetNotes(
          thoughtId, Attachment.NotesFormat.Markdown, false, true, false, assetsFolderName);
      writeNotes.Invoke(notes, folder,
        assetsFolderName);
      foreach (var reference in GetNotesAssetAttachments(thoughtId))
      {
        var attachment =
          _storage.GetAttachment(reference.Id);
        var file =
          _storage.GetAttachmentFile(attachment);
        if (File.Exists(file.FullPath))
        {
          var assetsFolder =
            folder + Decode("Î", "") + assetsFolderName;
          // Created only when an asset file exists, so thoughts without note assets get no empty
          // assets folder.
          Directory.CreateDirectory(assetsFolder);
          File.Copy(
            file.FullPath,
            assetsFolder + Decode("ÿ", "\u0010~Ûf") +
            file.FileName);
        }
        else
        {
          Log.Warn(
            LogFormatter.Format(
              Decode("", "(®3ZO\u008F\u0092JHãM>") + file.FullPath +
              Decode("ö", "<´a\u008D4¢"), Array.Empty<object>()), 359);
        }
      }

      foreach (var reference in
        GetUrlAttachments(thoughtId))
      {
        var attachment = _storage.GetAttachment(
          reference.Id);
        var file =
          _storage.GetAttachmentFile(attachment);
        // Each URL file holds a fixed prefix followed by the URL.
        var content =
          Decode("wzT5-=88\u00108\u001A\u0016òóíàèþ\u00A0äêóû", "SÄþ\u0015º\u000B\u009B\u0092à])Æ ") +
          file.Url;
        // The file name goes through ToSafeName and gets a fixed suffix. The parameterless
        // UTF8Encoding writes no byte order mark.
        File.WriteAllText(
          folder + Decode("\u0091", "¬×\u0092§cÇlM\u0082") +
          ToSafeName(file.FileName) + Decode("þ¢¬\u0089", "åÁ¢Ð"),
          content, new UTF8Encoding());
      }
    }

    /// <summary>
    /// After sanitizing, cuts the name to MaxFileNameLength and trims it; a 30-character name keeps
    /// its first 25 characters, fewer if it then ends in spaces.
    /// </summary>
    private string ToSafeName(string name)
    {
      name =
        Utils.ToSafeFileName(name, false, true);
      if (name.Length > MaxFileNameLength)
      {
        name = name.Substring(0, MaxFileNameLength).Trim();
      }

      return name.Trim();
    }

    /// <summary>
    /// Builds a name from the thought's label, with trailing dots and spaces stripped because
    /// Windows rejects folder names ending in them. A counter starting at 2 is appended until the
    /// full path is absent from usedPaths. Only usedPaths is checked, not the disk, and the caller
    /// must add the result to it.
    /// </summary>
    private string GetUniqueFolderName(
      string parentFolder,
      Guid thoughtId,
      HashSet<string> usedPaths)
    {
      var name = GetThoughtName(thoughtId, false);
      name =
        ToSafeName(name);
      var
        length = name.Length;
      while (length > 0 &&
        (name[length - 1] == '.' ||
         name[length - 1] == ' '))
        length--;
      // A name made only of dots and spaces falls back to a fixed name.
      if (length == 0)
        name = Decode(".", "¶÷ó`Ön(p·\n$·");
      else
        name = length == name.Length
          ? name
          : name.Remove(length);
      // parentFolder is empty or ends with a separator, so this concatenation matches the relative
      // paths Export stores.
      if (!usedPaths.Contains(parentFolder + name))
      {
        return name;
      }

      var
        counter = 2;
      while (true)
      {
        var
          candidate = name + Decode("ÅÄ", "") + $"{counter}" + Decode("m", "¨ðcG²ûÖ");
        if (!usedPaths.Contains(parentFolder + candidate))
        {
          return candidate;
        }

        counter++;
      }
    }

    /// <summary>
    /// Places each unplaced child of parentId under one of its parents already visited, copies that
    /// parent's path and appends the child to visited for later expansion. Callers pass an id taken
    /// from visited, so parentId itself counts as a visited parent.
    /// </summary>
    private void AddChildren(Guid parentId, List<Guid> visited,
      List<TreeEntry> entries,
      Dictionary<Guid, TreeEntry> entriesById)
    {
      foreach (var child in GetChildren(parentId))
      {
        if (entriesById.ContainsKey(child.Id)) continue;

        var chosenParentId = Guid.Empty;
        int
          visitedParentCount =
            0;
        foreach (var parent in GetParents(child.Id))
        {
          if (visited.Contains(parent.Id))
          {
            visitedParentCount++;
            chosenParentId =
              parent.Id;
          }
        }

        if (visitedParentCount == 0) throw new Exception(Decode("iCTS\")#v8\u0016\u0019\u001D\u000B\u00A0ª®ûó\u0083ÚÐÊÚ¨¹§û\u008D\u0087Ð\u0083\u0096c-wnP[UYJe<2(\u0004\u0006\u001BV\u0011íøæ", "Ô\u0015@úÀÅs)\u001Fäï"));

        // With several visited parents, the one with the most children wins while
        // PreferMostChildren is true. Example: visited parents P with 3 children and Q with 5 give
        // Q. The strict comparison keeps the first parent met on a tie.
        if (visitedParentCount != 1)
        {
          var fewestChildren = -1;
          var mostChildren = -1;
          foreach (var parent in
            GetParents(child.Id))
            if (visited.Contains(parent.Id))
            {
              var
                childCount = GetChildren(parent.Id).Count;
              if (PreferMostChildren)
              {
                if (mostChildren == -1 || childCount > mostChildren)
                {
                  mostChildren = childCount;
                  chosenParentId =
                    parent.Id;
                }
              }
              else if (fewestChildren == -1 || childCount < fewestChildren)
              {
                fewestChildren = childCount;
                chosenParentId =
                  parent.Id;
              }
            }
        }

        var
          path = new List<Guid>();
        // Every visited id was given an entry when it was visited, so this lookup finds the chosen
        // parent.
        var parentEntry = entriesById[chosenParentId];
        if (parentEntry != null)
        {
          if (parentEntry.PathIds != null)
          {
            path.AddRange(parentEntry.PathIds);
          }
        }

        var
          childId =
            child.Id;
        // The path is a new list, so entries never share or change each other's PathIds.
        path.Add(childId);
        var entry =
          CreateEntry(childId, path);
        entries.Add(entry);
        entriesById.Add(childId, entry);
        visited.Add(childId);
      }
    }

    /// <summary>
    /// Single requires the id to occur exactly once among the thoughts. Sort keys use Name, while
    /// folder names and outline text use Label.
    /// </summary>
    private string GetThoughtName(Guid thoughtId, bool useName = false)
    {
      if (useName)
        return _brain.Thoughts.Single((Thought thought) =>
            thought.Id ==
            thoughtId)
          .Name;
      return _brain.Thoughts.Single((Thought thought) =>
        thought.Id ==
        thoughtId).Label;
    }

    /// <summary>
    /// Children are the B ends of solid specification links whose A end is this thought. They come
    /// back in thought-list order, with repeated links collapsed.
    /// </summary>
    private List<Thought> GetChildren(Guid thoughtId)
    {
      var
        childIds =
          (from link in _brain.Links
          where link.Kind
            == LinkKind.Solid
            && link.Relation
            == LinkRelation.Specification
            && link.ThoughtIdA == thoughtId
          select link.ThoughtIdB)
        .ToList();
      return
        (from thought in _brain.Thoughts
        where childIds.Contains(thought.Id)
        select thought)
        .ToList();
    }

    /// <summary>
    /// Mirror of GetChildren: parents are the A ends of solid specification links whose B end is
    /// this thought.
    /// </summary>
    private List<Thought> GetParents(Guid thoughtId)
    {
      var
        parentIds =
          (from link in _brain.Links
          where link.Kind
            == LinkKind.Solid &&
            link.Relation == LinkRelation
                                              .Specification && link.ThoughtIdB == thoughtId
          select link.ThoughtIdA)
        .ToList();
      return
        (from thought in _brain.Thoughts
        where parentIds.Contains(thought.Id)
        select thought)
        .ToList();
    }

    private List<Attachment>
      GetUrlAttachments(Guid thoughtId)
    {
      return
        (from attachment in _brain.Attachments
        where attachment.SourceId == thoughtId &&
          attachment.Type ==
          AttachmentType.Url
        select attachment)
        .ToList();
    }

    private List<Attachment>
      GetNotesAssetAttachments(Guid thoughtId)
    {
      return
        (from attachment in _brain.Attachments
        where attachment.SourceId == thoughtId &&
          (attachment.Type == AttachmentType.NotesImage ||
           attachment.Type == AttachmentType.NotesResource)
        select attachment)
        .ToList();
    }

    private List<Attachment> GetInternalAttachments(
      Guid thoughtId)
    {
      return
        (from attachment in _brain.Attachments
        where attachment.SourceId == thoughtId &&
          (attachment.Type == AttachmentType.InternalFile ||
           attachment.Type == AttachmentType.InternalFolder)
        select attachment)
        .ToList();
    }

    private List<Attachment> GetExternalAttachments(
      Guid thoughtId)
    {
      return
        (from attachment in _brain.Attachments
        where attachment.SourceId == thoughtId && (
          attachment.Type == AttachmentType.ExternalFile ||
          attachment.Type == AttachmentType.ExternalFolder)
        select attachment)
        .ToList();
    }

    /// <summary>
    /// Same filter as GetUrlAttachments, but returns each attachment's Location for the outline.
    /// </summary>
    private List<string> GetUrls(Guid thoughtId)
    {
      return
        (from attachment in _brain.Attachments
        where attachment.SourceId == thoughtId &&
          attachment.Type ==
          AttachmentType.Url
        select attachment.Location)
        .ToList();
    }

    /// <summary>
    /// Reads the most recently modified notes attachment and returns an empty string when there is
    /// none or its file is missing; the file and reader are disposed.
    /// </summary>
    private string ReadNotes(Guid thoughtId)
    {
      var notesAttachment = (from attachment in _brain.Attachments
                                  where attachment.SourceId == thoughtId &&
                                    attachment.IsNotes
                                  orderby
                                    attachment
                                    .ModificationDateTime descending
                                  select attachment).FirstOrDefault();
      if (notesAttachment is null)
      {
        return "";
      }
      using var
        file =
          _storage.OpenFile(notesAttachment
            .Id);
      if (!file
        .Exists)
      {
        return "";
      }

      using var
        reader =
          new StreamReader(file
            .Stream);
      return reader.ReadToEnd();
    }

    /// <summary>
    /// The sort key is every path node's Name, each followed by PathSeparator, then lowercased, so
    /// sorting ignores case and follows the path from the root down.
    /// </summary>
    private TreeEntry CreateEntry(
      Guid thoughtId, List<Guid> pathIds)
    {
      var sortKey = "";
      foreach (var id in pathIds)
      {
        sortKey = sortKey + GetThoughtName(id, true) + PathSeparator;
      }

      return new TreeEntry(thoughtId, pathIds, sortKey.ToLower());
    }

    private static readonly ILogger
      Log = LogManager.GetLogger(
        Decode("", "KZ]Ð\u0088ÆR\u008AZ®4"));

    private static readonly string PathSeparator = Decode("", " 'æ÷§");
    private static readonly string DuplicatePrefix = Decode("PZ", "\u001Bì¢È¼j[");
    private static readonly string NotesPrefix = Decode("ùû", "@1;(¥ðëâñ");
    private static readonly string UrlPrefix = Decode("\u0007\u0013", "íÎÔ\u009A`eXå ,");
    private static readonly bool PreferMostChildren = true;

    /// <summary>
    /// CompareTo casts its argument to TreeEntry and throws if given any other type; comparison is
    /// a natural-order compare of the sort keys.
    /// </summary>
    private class TreeEntry : IComparable<object>
    {
      private string _sortKey;

      public TreeEntry(Guid thoughtId,
        List<Guid> pathIds,
        string sortKey)
      {
        ThoughtId = thoughtId;
        PathIds = pathIds;
        _sortKey = sortKey;
      }

      public bool IsDuplicate { get; set; }

      public Guid ThoughtId { get; }

      /// <summary>
      /// Ids from the root down to ThoughtId; its length is the entry's depth, and its
      /// second-to-last id is the parent the entry sits under.
      /// </summary>
      public List<Guid> PathIds { get; }

      public int CompareTo(object other)
      {
        return Utils.CompareNatural(_sortKey,
          ((TreeEntry)other)._sortKey);
      }
    }
  }
}
