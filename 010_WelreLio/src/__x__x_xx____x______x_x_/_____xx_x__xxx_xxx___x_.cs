namespace WelreLio.__x__x_xx____x______x_x_;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

/// <summary>
/// Assembles the thought hierarchy and exports it.
/// </summary>
public class _____xx_x__xxx_xxx___x_
{
    /// <summary>
    /// The max name length.
    /// </summary>
    private const int MaxNameLength = 25;

    /// <summary>
    /// The local data access.
    /// </summary>
    private readonly __x_x___x__x_x___xx____ localData;

    /// <summary>
    /// The remote data access.
    /// </summary>
    private readonly WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_.___x___xxx__x_x_x_xxx_xx remoteData;

    /// <summary>
    /// Contains the items.
    /// </summary>
    private List<Item> items = new List<Item>();

    /// <summary>
    /// Initializes a new instance of the <see cref="_____xx_x__xxx_xxx___x_"/> class.
    /// </summary>
    /// <param name="localDataAccess">Local data.</param>
    /// <param name="remoteDataAccess">Remote data.</param>
    public _____xx_x__xxx_xxx___x_(
        __x_x___x__x_x___xx____ localDataAccess,
        WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_.___x___xxx__x_x_x_xxx_xx remoteDataAccess)
    {
        localData = localDataAccess;
        remoteData = remoteDataAccess;
    }

    /// <summary>
    /// Assembles the names of the thoughts.
    /// </summary>
    public void __xxx__xxxxxx__xx_x_x_xx()
    {
        // Reset the item list.
        items = new();

        // Get a list of all thoughts.
        List<Guid> thoughtIds = remoteData.__xx_x_xxx_xx_x__x__xx__.Select(thought => thought.Id).ToList();

        // Create a local queue for thoughts to add to the item list.
        List<Guid> queue = new();

        // Create an item map for speed.
        Dictionary<Guid, Item> itemMap = new();

        // Queue root thoughts.
        foreach (Guid rootId in thoughtIds.Where(thoughtId => GetParents(thoughtId).Count == 0))
        {
            queue.Add(rootId);
            List<Guid> rootParents = new()
            {
                rootId,
            };
            Item rootItem = CreateItem(rootId, rootParents);
            items.Add(rootItem);
            itemMap.Add(rootId, rootItem);
        }

        // Assemble the remaining items.
        for (int index = 0; index < queue.Count; index++)
        {
            AddChildren(
                queue[index],
                queue,
                items,
                itemMap);
        }

        // Create leftover items.
        while (items.Count != thoughtIds.Count)
        {
            // Find a thought that has not been added yet.
            Guid startId = thoughtIds.First(thoughtId => !itemMap.ContainsKey(thoughtId));

            // Create a list of already visited thoughts.
            HashSet<Guid> visited = new();

            // Create a list of thoughts to visit.
            HashSet<Guid> toVisit = new();

            // Add the initial thought.
            toVisit.Add(startId);

            // Find one of its connections that was already visited. This is our anchor. This is
            // the most important part of this code. Everything else is just to make the code
            // more efficient when dealing with a large number of thoughts.
            Guid anchorId = Guid.Empty;
            while (true)
            {
                // Create a list of thoughts to visit next.
                HashSet<Guid> nextToVisit = new();

                // Loop through all new thoughts to check.
                foreach (Guid currentId in toVisit)
                {
                    // Get a list of connected thoughts.
                    List<Guid> connectedIds = GetParents(currentId).Select(thought => thought.Id).ToList();

                    // See if we've found our anchor.
                    if (connectedIds.FirstOrDefault(connectedId => visited.Contains(connectedId)) != Guid.Empty)
                    {
                        anchorId = currentId;
                        break;
                    }

                    // Add the new thoughts to the new list.
                    foreach (Guid connectedId in connectedIds)
                    {
                        nextToVisit.Add(connectedId);
                    }

                    // Register that we've successfully visited this thought.
                    visited.Add(currentId);
                }

                // Check if we're done.
                if (anchorId != Guid.Empty)
                {
                    break;
                }

                // Swap the lists.
                toVisit = nextToVisit;
            }

            queue.Add(anchorId);
            List<Guid> anchorParents = new()
            {
                anchorId
            };
            Item anchorItem = CreateItem(anchorId, anchorParents);
            items.Add(anchorItem);
            itemMap.Add(anchorId, anchorItem);

            // Assemble the items below the anchor.
            for (int index = queue.Count - 1; index < queue.Count; index++)
            {
                AddChildren(
                    queue[index],
                    queue,
                    items,
                    itemMap);
            }
        }

        // Cleanup the entries.
        foreach (Guid thoughtId in thoughtIds)
        {
            List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> parents = GetParents(thoughtId);
            if (parents.Count == 0 || !itemMap.ContainsKey(thoughtId))
            {
                continue;
            }

            // Get the parents.
            List<Guid> parentIds = itemMap[thoughtId].ParentIds;
            if (parentIds.Count < 2)
            {
                continue;
            }

            // Get the ID of the parent.
            Guid primaryParentId = parentIds[parentIds.Count - 2];
            foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ parent in parents.Where(otherParent => otherParent.Id != primaryParentId))
            {
                List<Guid> subthoughtParents = new();
                Item parentItem = itemMap[parent.Id];
                subthoughtParents.AddRange(parentItem.ParentIds);
                subthoughtParents.Add(thoughtId);
                Item subthought = CreateItem(thoughtId, subthoughtParents);
                subthought.IsSubthought = true;
                items.Add(subthought);
            }
        }

        // Order the items.
        items.Sort();
    }

    /// <summary>
    /// Decodes the specified text.
    /// </summary>
    /// <param name="text">The encoded text.</param>
    /// <param name="key">The secret key.</param>
    /// <returns>The decoded text.</returns>
    private static string DecodeString(string text, string key)
    {
        // Create the key.
        char keyValue = (char)(key[0] + key[1] + key[2] + key[3]);

        // Loop through each character in the string.
        char[] characters = text.ToCharArray();
        for (int index = 0; index < characters.Length; index++)
        {
            characters[index] = (char)(characters[index] ^ ((keyValue + index * 7) % 255));
        }

        return new string(characters);
    }

    /// <summary>
    /// Gets the name of the thought in the current item list.
    /// </summary>
    /// <param name="includeDetails">True to include links and wiki text.</param>
    /// <returns>The name of the thought.</returns>
    public string _xxx_____xx_xx_x______(bool includeDetails)
    {
        // Create the string.
        StringBuilder builder = new();
        string lineEnd = WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ? DecodeString("==", "î\u0003qÌ0\u0094ñgs") : DecodeString("û", ")qO\u0008N/ÝCw\u0086");

        // Create the item list.
        foreach (Item item in items)
        {
            // Indent each element.
            int depth = item.ParentIds.Count;
            for (int level = 0; level < (depth - 1); level++)
            {
                builder.Append(DecodeString("N", "\u000E\u009DÓÇîã%"));
            }

            // Add a marker if it's a subthought.
            if (item.IsSubthought)
            {
                builder.Append(SubthoughtPrefix);
            }

            // Add the name.
            builder.Append(GetThoughtName(item.ThoughtId, false) + lineEnd);

            // Create the indentation for the details.
            if (!item.IsSubthought & includeDetails)
            {
                string indent = "";
                for (int level = 0; level < depth; level++)
                {
                    indent = indent + DecodeString("\u0091", "\u00853-²c¾# \u0018·");
                }

                // Add the links.
                foreach (string location in GetIdentifierLocations(item.ThoughtId))
                {
                    builder.Append(indent + LinkPrefix + location + lineEnd);
                }

                // Add the general wiki info.
                string wikiText = GetWikiText(item.ThoughtId);
                if (!string.IsNullOrWhiteSpace(wikiText))
                {
                    foreach (string wikiLine in wikiText.Split('\n'))
                    {
                        builder.Append(indent + NotePrefix + wikiLine + lineEnd);
                    }
                }
            }
        }

        // Return this info.
        return builder.ToString();
    }

    /// <summary>
    /// Exports the thoughts to disk.
    /// </summary>
    /// <param name="exportPath">
    /// The path to export to.
    /// </param>
    /// <param name="progressData">
    /// Shared data for the export.
    /// </param>
    /// <param name="progressObserver">
    /// Object to alert with the current progress.
    /// </param>
    /// <param name="cancellationToken">
    /// The cancel flag.
    /// </param>
    /// <param name="exportNote">
    /// An anonymous method that can handle the export of each thought.
    /// </param>
    /// <param name="exportMetadata">
    /// An anonymous method that can handle the export of each subthought.
    /// </param>
    public void __xxx___x___x_xx_xxx__xx(
        string exportPath,
        WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx progressData,
        WelreLio._xx__xx__x_x_x___x__xxx_.___xxxx_x__x___xx__x__x progressObserver,
        CancellationToken cancellationToken,
        Action<string, string> exportNote,
        Action<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_xx____x__xxx__x_x_, string, string> exportMetadata)
    {
        // Create the folder if it does not exist.
        Directory.CreateDirectory(exportPath);

        // Create lists for converted paths and names.
        Dictionary<Guid, string> folderNames = new();
        Dictionary<Guid, string> folderPaths = new();
        HashSet<string> usedPaths = new();

        // Create a list of items that need to export subthoughts.
        List<Item> subthoughts = new();

        // Let the observer (if any) know that we're starting.
        progressData.______x__xx_xxxxx____xx_ = WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx.Running;
        progressData.____x___xx___x_x_x____x_ = WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx.None;
        progressData.__x__xx_x___xx___xxx___x = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", "dÇ1\u001E{"));
        progressData.__x__xx_xx____x_xx____ = 5;
        progressObserver._xx__xx_xxxx_xx_x___x_x(progressData);

        // For each item.
        int itemCount = items.Count;
        int exportedCount = 0;
        foreach (Item item in items)
        {
            // Get the directory to which to export.
            StringBuilder parentPathBuilder = new();
            if (item.ParentIds.Count > 1)
            {
                // Go over each parent and build a directory structure.
                for (int level = 0; level < item.ParentIds.Count - 1; level++)
                {
                    parentPathBuilder = parentPathBuilder.Append(folderNames[item.ParentIds[level]] + DecodeString("\r", "¢+âq\n\u000B"));
                }
            }

            string parentPath = parentPathBuilder.ToString();

            // Generate an unconverted name.
            string folderName = GetUniqueFileName(parentPath, item.ThoughtId, usedPaths);

            // Generate a converted and combined name.
            string folderPath = parentPath + folderName;

            // Add the item for future referencing.
            if (!item.IsSubthought)
            {
                folderNames.Add(item.ThoughtId, folderName);
                folderPaths.Add(item.ThoughtId, folderPath);
                usedPaths.Add(folderPath);

                // Create directory.
                Directory.CreateDirectory(exportPath + DecodeString("<", "=¼l¬åCï¸,§é\u0017ßÐ") + folderPath);

                // Export the thought.
                ExportThought(item.ThoughtId, exportPath + DecodeString("É", "ToUÍæ\u0018J§\u0099") + folderPath, exportNote, exportMetadata);
            }
            else
            {
                // Add it to the list of subthoughts to export.
                subthoughts.Add(item);
            }

            // Increase the count.
            exportedCount = exportedCount + 1;

            // Let the observer (if any) know that we've progressed.
            progressData.__x__xx_xx____x_xx____ = 5 + (int)(93.0 * (exportedCount / (double)itemCount));
            progressObserver._xx__xx_xxxx_xx_x___x_x(progressData);

            // Check if we need to cancel.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
        }

        // Let the observer (if any) know that we've progressed.
        progressData.__x__xx_x___xx___xxx___x = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", "îXì\n«í]\u000B^y"));
        progressData.__x__xx_xx____x_xx____ = 98;
        progressData.____x___xx___x_x_x____x_ = WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx.Indeterminate;
        progressObserver._xx__xx_xxxx_xx_x___x_x(progressData);

        // Export all subthoughts.
        foreach (Item subthought in subthoughts)
        {
            // Get the parent name.
            Guid parentId = subthought.ParentIds[subthought.ParentIds.Count - 2];

            // Generate an unconverted name.
            string subthoughtName = GetUniqueFileName(folderPaths[parentId], subthought.ThoughtId, usedPaths);

            // Generate a converted and combined name.
            string subthoughtPath = folderPaths[parentId] + "\\" + subthoughtName;

            // Add it to the deny list.
            usedPaths.Add(subthoughtPath);

            // Let the previous function export the item.
            exportNote(exportPath + "\\" + subthoughtPath, exportPath + DecodeString("Ç", "6ê\u0089>ù7ÁÊ\n\u0017°ÅÂ") + folderPaths[subthought.ThoughtId]);

            // Check if we need to cancel.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Exports a thought and its subthoughts to disk.
    /// </summary>
    /// <param name="thoughtId">
    /// The ID of the thought to export,
    /// </param>
    /// <param name="thoughtPath">
    /// The path to which to export.
    /// </param>
    /// <param name="exportNote">
    /// Function for exporting thoughts.
    /// </param>
    /// <param name="exportMetadata">
    /// Function for exporting subthoughts.
    /// </param>
    private void ExportThought(
        Guid thoughtId,
        string thoughtPath,
        Action<string, string> exportNote,
        Action<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_xx____x__xxx__x_x_, string, string> exportMetadata)
    {
        // Create a variable that points to the meta directory.
        string metaDirectory = DecodeString("", "");

        // Export content items and notes.
        foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____ attachment in GetFileAttachments(thoughtId))
        {
            WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____ localAttachment = localData.____x_xxx____x__xxxx__x(attachment.Id);
            WelreLio._xx__xx__x_x_x___x__xxx_._x_x_xxx__x_xxx__x_xx__ attachmentInfo = localData.____x___xxx____x__xxx___(localAttachment);
            if (attachmentInfo._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__x_x_x__x________xxx_xx)
            {
                // Check if the file exists.
                if (File.Exists(attachmentInfo._xx___x__xx_xxx_xxx__x__))
                {
                    // Determine the actual path to copy to.
                    string targetPath = thoughtPath + DecodeString("/", "ç\\±\niM`Û") + attachmentInfo.__xxx__x_xx_x__xx_x___xx;

                    // Make sure the item does not already exist.
                    if (!File.Exists(targetPath))
                    {
                        // Copy the file.
                        File.Copy(attachmentInfo._xx___x__xx_xxx_xxx__x__, targetPath);
                    }
                    else
                    {
                        Logger._x_______xx_____x___xx(
                            WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                                DecodeString("ôÐ±¯°¼¦Æ\u008E\u009B\u008Bjou87BXDW+*1#;E\r\u0007\u000EàëçûøÊß\u0092Ë¥¤¡§¸Ã\u0087\u009E\u008Bt'b|wFFH\u0011\u0005f", "") + targetPath));
                    }
                }
                else
                {
                    Logger._x_______xx_____x___xx(
                        WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                            DecodeString("ù¯¡±û\u0086\u0086\u0095\u0084Þhb`;GQYDJ\u007Fl", "IR{¨Ä\u001C") + attachmentInfo._xx___x__xx_xxx_xxx__x__));
                }
            }
            else if (attachmentInfo._xxx_x_xxx___xx__xxx_xx_ == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__x_x_x__x_______x_xx__)
            {
                // Check if the folder exists.
                if (Directory.Exists(attachmentInfo._xx___x__xx_xxx_xxx__x__))
                {
                    WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x._xxx_xx___xxx_xx____x_x(
                        attachmentInfo._xx___x__xx_xxx_xxx__x__,
                        thoughtPath + DecodeString("Î", "C¸\nÛr¯6Ø") + attachmentInfo.__xxx__x_xx_x__xx_x___xx,
                        true,
                        true);
                }
                else
                {
                    Logger._x_______xx_____x___xx(
                        WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                            DecodeString("Df|s{W\u000CWU$;o82\u0010K\u0017\u0001éôú¯¼", "\u0019eþ\u0084¹Rª") + attachmentInfo._xx___x__xx_xxx_xxx__x__));
                }
            }
        }

        // Export notes.
        foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____ note in GetNoteAttachments(thoughtId))
        {
            WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____ localNote = localData.____x_xxx____x__xxxx__x(note.Id);
            WelreLio._xx__xx__x_x_x___x__xxx_._x_x_xxx__x_xxx__x_xx__ noteInfo = localData.____x___xxx____x__xxx___(localNote);
            exportNote(thoughtPath + DecodeString("í", "o;ì+\u0006\u0015") + noteInfo.__xxx__x_xx_x__xx_x___xx, noteInfo._xx___x__xx_xxx_xxx__x__);
        }

        // Metadata.
        WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_xx____x__xxx__x_x_ metadata = localData._xx_xxx___x_x_x_xx_____(thoughtId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.__x_xx_xx__xx_x__x_, false, true, false, metaDirectory);
        exportMetadata(metadata, thoughtPath, metaDirectory);

        // Export account (if any).
        foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____ account in GetAccountAttachments(thoughtId))
        {
            WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____ localAccount = localData.____x_xxx____x__xxxx__x(account.Id);
            WelreLio._xx__xx__x_x_x___x__xxx_._x_x_xxx__x_xxx__x_xx__ accountInfo = localData.____x___xxx____x__xxx___(localAccount);
            if (File.Exists(accountInfo._xx___x__xx_xxx_xxx__x__))
            {
                string accountDirectory = thoughtPath + DecodeString("ç", "1Ì\u00937") + metaDirectory;
                Directory.CreateDirectory(accountDirectory);
                File.Copy(accountInfo._xx___x__xx_xxx_xxx__x__, accountDirectory + DecodeString("S", "\u008D\u008Fª´©ìNûHH+E§,â\u001F") + accountInfo.__xxx__x_xx_x__xx_x___xx);
            }
            else
            {
                Logger._x_______xx_____x___xx(
                    WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                        DecodeString("", "8Å÷ÐW:\u0008Hö") + accountInfo._xx___x__xx_xxx_xxx__x__ + DecodeString("¦", "è¬¯J")));
            }
        }

        // Cloud identifiers (if any).
        foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____ identifier in GetIdentifierAttachments(thoughtId))
        {
            WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____ localIdentifier = localData.____x_xxx____x__xxxx__x(identifier.Id);
            WelreLio._xx__xx__x_x_x___x__xxx_._x_x_xxx__x_xxx__x_xx__ identifierInfo = localData.____x___xxx____x__xxx___(localIdentifier);

            // Get the identifier.
            string content = DecodeString("", "") + identifierInfo._xx_xx___xx_xx__x__x_x_;

            // Save it to disk.
            File.WriteAllText(thoughtPath + DecodeString("\u0010", "Zû=«l") + ToFileName(identifierInfo.__xxx__x_xx_x__xx_x___xx) + DecodeString("½ïÓÄ", "pÞ£\u00A0"), content, new UTF8Encoding());
        }
    }

    /// <summary>
    /// Creates a file name from the thought name,
    /// </summary>
    /// <param name="name">The thought name.</param>
    /// <returns>A valid file name.</returns>
    private string ToFileName(string name)
    {
        // Remove all illegal characters.
        name = WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.___x_xxxxx___x_x_xxxx__(name, false, true);

        // Trim the string to the max length.
        if (name.Length > MaxNameLength)
        {
            name = name.Substring(0, MaxNameLength).Trim();
        }

        // Return this string.
        return name.Trim();
    }

    /// <summary>
    /// Converts an unecoded name to a unique file name.
    /// </summary>
    /// <param name="parentPath">The path of the parent folder.</param>
    /// <param name="thoughtId">The ID of the thought whose name to convert.</param>
    /// <param name="usedNames">The list of names to check.</param>
    /// <returns>The name converted to disk format.</returns>
    private string GetUniqueFileName(string parentPath, Guid thoughtId, HashSet<string> usedNames)
    {
        // Convert the raw name.
        string name = GetThoughtName(thoughtId);

        // Convert to file system encoding.
        name = ToFileName(name);

        // Remove trailing dots and spaces, used for "multi part" folder extensions.
        int length = name.Length;
        while (length > 0 && (name[length - 1] == '.' || name[length - 1] == ' '))
        {
            length--;
        }

        // Check if we ended up with an empty name.
        if (length == 0)
        {
            name = DecodeString("\u0086", "\u0010»fyéºa®\u0092");
        }
        else
        {
            name = length == name.Length ? name : name.Remove(length);
        }

        // Check if the name is already in use.
        if (!usedNames.Contains(parentPath + name))
        {
            return name;
        }

        // Create a unique alternative name by appending numbers.
        for (int number = 2; true; number++)
        {
            string alternativeName = name + DecodeString("54", "#Sõ¨§\u0003»") + number + DecodeString("Ý", "\u001E¸y¤");

            // Check if the new name is in use. If not, we can safely return this name.
            if (!usedNames.Contains(parentPath + alternativeName))
            {
                return alternativeName;
            }
        }
    }

    /// <summary>
    /// Function that optimizes adding items to the item list, but can be used anywhere.
    /// </summary>
    /// <param name="thoughtId">
    /// The current thought to check.
    /// </param>
    /// <param name="queue">
    /// The current items in the queue.
    /// </param>
    /// <param name="itemList">
    /// References the final item list.
    /// </param>
    /// <param name="itemMap">
    /// References the sorted item list.
    /// </param>
    private void AddChildren(
        Guid thoughtId,
        List<Guid> queue,
        List<Item> itemList,
        Dictionary<Guid, Item> itemMap)
    {
        // Loop through all children.
        foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ child in GetChildren(thoughtId))
        {
            // Only continue if we haven't added this item yet.
            if (!itemMap.ContainsKey(child.Id))
            {
                // Define some variables.
                Guid parentId = Guid.Empty;
                int matchCount = 0;

                // Find one of its parent that is already in a queue.
                foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ parent in GetParents(child.Id))
                {
                    if (queue.Contains(parent.Id))
                    {
                        matchCount = matchCount + 1;
                        parentId = parent.Id;
                    }
                }

                // Verify we found one.
                if (matchCount == 0)
                {
                    throw new Exception(DecodeString("ÇýþÉÄÏÙ\u009C¦¸£·\u00ADÆÀÔ\u0095l*aymCC@Hb&>w*\r\tS\u0019ôúýóóÐ\u008BÂØ²¢\u00A0¡ü\u008F\u0083\u0082\u008C", "\t-îf¯"));
                }

                // If there are multiple matches, get the preferred parent. Else we just proceed
                // with the one we found. Subsequent iterations will fix the rest.
                if (matchCount != 1)
                {
                    int fewestChildren = -1;
                    int mostChildren = -1;

                    // Find the preferred parent.
                    foreach (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ candidate in GetParents(child.Id))
                    {
                        if (queue.Contains(candidate.Id))
                        {
                            int childCount = GetChildren(candidate.Id).Count;
                            if (PreferMostChildren)
                            {
                                // Find if this is the parent with the most children.
                                if (mostChildren == -1 || childCount > mostChildren)
                                {
                                    mostChildren = childCount;
                                    parentId = candidate.Id;
                                }
                            }
                            else
                            {
                                // Find if this is the parent with the fewest children.
                                if (fewestChildren == -1 || childCount < fewestChildren)
                                {
                                    fewestChildren = childCount;
                                    parentId = candidate.Id;
                                }
                            }
                        }
                    }
                }

                // Get the parents.
                List<Guid> parentIds = new();
                Item parentItem = itemMap[parentId];
                if (parentItem != null && parentItem.ParentIds != null)
                {
                    parentIds.AddRange(parentItem.ParentIds);
                }

                // Add to the parents.
                Guid childId = child.Id;
                parentIds.Add(childId);

                // Add the item.
                Item childItem = CreateItem(childId, parentIds);
                itemList.Add(childItem);
                itemMap.Add(childId, childItem);

                // Add it to the queue.
                queue.Add(childId);
            }
        }
    }

    /// <summary>
    /// Gets the name of a thought.
    /// </summary>
    /// <param name="thoughtId">The ID of the thought.</param>
    /// <param name="usePlainName">Indicates if the plain name should be used.</param>
    /// <returns>The name of the thought.</returns>
    private string GetThoughtName(Guid thoughtId, bool usePlainName = false)
    {
        if (usePlainName)
        {
            return remoteData.__xx_x_xxx_xx_x__x__xx__.Single(thought => thought.Id == thoughtId).Name;
        }
        else
        {
            return remoteData.__xx_x_xxx_xx_x__x__xx__.Single(thought => thought.Id == thoughtId)._______xx______xx_______;
        }
    }

    /// <summary>
    /// Gets the children of a thought.
    /// </summary>
    /// <param name="thoughtId">The ID of the thought to get children for.</param>
    /// <returns>The children.</returns>
    private List<_xx_xx_x__x_x_xx_xx_xxx_> GetChildren(Guid thoughtId)
    {
        // Get all connection IDs going to another thought.
        List<Guid> childIds = remoteData._xxx_x__x_x__xxx__xxxx_.Where(
            link =>
                link.Kind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x__x_x_____x_____x._x_x_x__xx__xxxx_x___x
             && link.Relation == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x._x_x_x__xx__xxxx_x___x
             && link.ThoughtIdA == thoughtId).Select(link => link.ThoughtIdB).ToList();

        // Match against the IDs.
        return remoteData.__xx_x_xxx_xx_x__x__xx__.Where(thought => childIds.Contains(thought.Id)).ToList();
    }

    /// <summary>
    /// Gets the parents of a thought.
    /// </summary>
    /// <param name="thoughtId">The ID of the thought to get parents for.</param>
    /// <returns>The parents.</returns>
    private List<_xx_xx_x__x_x_xx_xx_xxx_> GetParents(Guid thoughtId)
    {
        // Get all connection IDs coming from another thought.
        List<Guid> parentIds = remoteData._xxx_x__x_x__xxx__xxxx_.Where(
            link =>
                link.Kind == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x__x_x_____x_____x._x_x_x__xx__xxxx_x___x
             && link.Relation == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x._x_x_x__xx__xxxx_x___x
             && link.ThoughtIdB == thoughtId).Select(link => link.ThoughtIdA).ToList();

        // Match against the IDs.
        return remoteData.__xx_x_xxx_xx_x__x__xx__.Where(thought => parentIds.Contains(thought.Id)).ToList();
    }

    /// <summary>
    /// Gets the identifier attachments of a thought.
    /// </summary>
    /// <param name="thoughtId">The ID of the thought to get attachments for.</param>
    /// <returns>The attachments.</returns>
    private List<_xxx_x_x_xx___xxx____> GetIdentifierAttachments(Guid thoughtId)
    {
        // Find attachments.
        return remoteData._xx_x_x_x_x_____xxx__x_x.Where(
            attachment =>
                attachment.SourceId == thoughtId && attachment.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__x_x__x__xx_xxxx_x___x).ToList();
    }

    /// <summary>
    /// Gets the account attachments of a thought.
    /// </summary>
    /// <param name="thoughtId">The ID of the thought to get attachments for.</param>
    /// <returns>The attachments.</returns>
    private List<_xxx_x_x_xx___xxx____> GetAccountAttachments(Guid thoughtId)
    {
        // Find attachments.
        return remoteData._xx_x_x_x_x_____xxx__x_x.Where(
            attachment =>
                attachment.SourceId == thoughtId && (
                    attachment.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__x_x__x_______xxx_xx__ ||
                    attachment.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__x_x__x__xx_xx_xxxxxx_x_)).ToList();
    }

    /// <summary>
    /// Gets the file and folder attachments of a thought.
    /// </summary>
    /// <param name="thoughtId">The ID of the thought to get attachments for.</param>
    /// <returns>The attachments.</returns>
    private List<_xxx_x_x_xx___xxx____> GetFileAttachments(Guid thoughtId)
    {
        // Find attachments.
        return remoteData._xx_x_x_x_x_____xxx__x_x.Where(
            attachment =>
                attachment.SourceId == thoughtId && (
                    attachment.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__x_x_x__x________xxx_xx ||
                    attachment.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__x_x_x__x_______x_xx__)).ToList();
    }

    /// <summary>
    /// Gets the notes of a thought.
    /// </summary>
    /// <param name="thoughtId">The ID of the thought to get notes for.</param>
    /// <returns>The notes.</returns>
    private List<_xxx_x_x_xx___xxx____> GetNoteAttachments(Guid thoughtId)
    {
        // Find notes.
        return remoteData._xx_x_x_x_x_____xxx__x_x.Where(
            attachment =>
                attachment.SourceId == thoughtId && (
                    attachment.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__x_x__x_x________x__xxx_ ||
                    attachment.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__x_x___x___xx_x_x___xx)).ToList();
    }

    /// <summary>
    /// Gets the other attachments of a thought.
    /// </summary>
    /// <param name="thoughtId">The ID of the thought to get attachments for.</param>
    /// <returns>The attachments.</returns>
    private List<_xxx_x_x_xx___xxx____> GetOtherAttachments(Guid thoughtId)
    {
        // Find attachments.
        return remoteData._xx_x_x_x_x_____xxx__x_x.Where(
            attachment =>
                attachment.SourceId == thoughtId && attachment.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx._xxx_xx_xx_____xxxxxx_x).ToList();
    }

    /// <summary>
    /// Gets the locations of the identifier attachments of a thought.
    /// </summary>
    /// <param name="thoughtId">The ID of the thought to get locations for.</param>
    /// <returns>The locations.</returns>
    private List<string> GetIdentifierLocations(Guid thoughtId)
    {
        // Find locations.
        return remoteData._xx_x_x_x_x_____xxx__x_x.Where(
            attachment =>
                attachment.SourceId == thoughtId && attachment.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__x_x__x__xx_xxxx_x___x).Select(
                        attachment => attachment.Location).ToList();
    }

    /// <summary>
    /// Gets the wikitext for the given thought.
    /// </summary>
    /// <param name="thoughtId">The ID of the thought.</param>
    /// <returns>The wikitext, or an empty string if it does not exist.</returns>
    private string GetWikiText(Guid thoughtId)
    {
        // Find a match in the database.
        _xxx_x_x_xx___xxx____ wikiAttachment = remoteData._xx_x_x_x_x_____xxx__x_x.Where(
                attachment =>
                    attachment.SourceId == thoughtId && attachment.___xx__x_x__xx__x_xx_xx)
                .OrderByDescending(
                    attachment =>
                        attachment.ModificationDateTime)
                .FirstOrDefault();

        // Check if it was found.
        if (wikiAttachment == null)
        {
            return "";
        }

        // Look up note on disk.
        using (WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__x_xx__xxxx__xx_x_x__xx noteFile = localData._x__xxx_x__x__xx_xxxxxx(wikiAttachment.Id))
        {
            if (!noteFile._xx_____xx__x_x___x_)
            {
                return "";
            }

            // Open an input stream.
            using StreamReader reader = new(noteFile.____xx_xxx_xx__x___x___);
            return reader.ReadToEnd();
        }
    }

    /// <summary>
    /// Adds a new item to the list.
    /// </summary>
    /// <param name="thoughtId">The ID of the thought in the list.</param>
    /// <param name="parentIds">The parent list.</param>
    /// <returns>The item.</returns>
    private Item CreateItem(Guid thoughtId, List<Guid> parentIds)
    {
        // Create name.
        string sortKey = "";
        foreach (Guid parentId in parentIds)
        {
            sortKey = sortKey + GetThoughtName(parentId, true) + NameSeparator;
        }

        // Add item.
        return new(thoughtId, parentIds, sortKey.ToLower());
    }

    /// <summary>
    /// Add logging functionality.
    /// </summary>
    private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Logger = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(DecodeString("ÇòÄêÝ×Ôªå\u0091¶\u0092\u0082À½\u0095ayskCOWpD3%#,:\u0014", "Ö*?S\u0095»åÙ]\u0088x"));

    /// <summary>
    /// Separator used for naming concatenation.
    /// </summary>
    private static readonly string NameSeparator = DecodeString("(5,Sasff\t\u0003to|", "`\u0005\\F=8r\n[");

    /// <summary>
    /// Marks a subthought in the names export.
    /// </summary>
    private static readonly string SubthoughtPrefix = DecodeString("\u0014\u001E", "+*ãý<5\u000C=ð,ÑÌûµ");

    /// <summary>
    /// Prefix for a wiki line in the names export.
    /// </summary>
    private static readonly string NotePrefix = DecodeString("2\u0006", "ø\u0084`Aì]KÔ=YË");

    /// <summary>
    /// Prefix for a link in the names export.
    /// </summary>
    private static readonly string LinkPrefix = DecodeString("P¢", "wèTÆó\u00A0");

    /// <summary>
    /// Indicates if the parent with the most children is preferred.
    /// </summary>
    private static readonly bool PreferMostChildren = true;

    /// <summary>
    /// Represents an item.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0090:Use 'new(...)'", Justification = "New style for the new generation.")]
    private class Item : IComparable<object>
    {
        /// <summary>
        /// Name of the element for optimization.
        /// </summary>
        private string sortKey;

        /// <summary>
        /// True if this is a subthought.
        /// </summary>
        public bool IsSubthought { get; set; }

        /// <summary>
        /// The ID of the last element.
        /// </summary>
        public Guid ThoughtId { get; private set; }

        /// <summary>
        /// The parent IDs.
        /// </summary>
        public List<Guid> ParentIds { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Item"/> class.
        /// </summary>
        /// <param name="thoughtId">The ID of the item.</param>
        /// <param name="parentIds">The parent IDs.</param>
        /// <param name="key">The string for optimization.</param>
        public Item(Guid thoughtId, List<Guid> parentIds, string key)
        {
            ThoughtId = thoughtId;
            ParentIds = parentIds;
            sortKey = key;
        }

        /// <summary>
        /// Custom compare function for string optimizations.
        /// </summary>
        /// <param name="other">The other element to compare against.</param>
        /// <returns>-1, 0 or 1.</returns>
        public int CompareTo(object other)
        {
            return WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.___xx__xx_x_xx__x__x_xx_(sortKey, ((Item)other).sortKey);
        }
    }
}
