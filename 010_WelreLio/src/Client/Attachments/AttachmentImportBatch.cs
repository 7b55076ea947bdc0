/*
 * Builds the list of attachment import items from a set of dropped or pasted paths. The
 * constructor does all the work eagerly. First it tries to resolve each path whose junction policy
 * is Resolve, downgrading it to Copy when that fails. Then it normalizes each path and adds one
 * item per path. Each recursive, non-Link directory is walked breadth-first into nested items that
 * share that path's destination. The properties only read the finished item list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Storage;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Attachments
{
    public sealed class AttachmentImportBatch
    {
        /// <summary>
        /// The logger name is produced at type initialization by running Decode over an encoded
        /// literal.
        /// </summary>
        private static readonly ILogger Logger =
            LogManager.GetLogger(Decode("\u0018;?#\u001A\u000E\u001F\u0013ªÈýëÅ\u0089ïÁÈ¢©¹µº\u0088\u0099·\u0089fkeqpHbD^0($>1\u000B+\u0001\u0015ôø", "sjqüÇ\u009F\u0008"));

        /// <summary>
        /// Read-only wrapper over the live list, so callers cannot add or remove items.
        /// </summary>
        public IReadOnlyCollection<AttachmentImportItem> Items => _items.AsReadOnly();

        private readonly List<AttachmentImportItem> _items;
        public Dictionary<string, JunctionPolicy> JunctionPolicies { get; private set; }
        public IllustrationState Illustration { get; private set; }
        public bool IsSilent { get; private set; }

        /// <summary>
        /// True when no item is a file, which includes an empty batch.
        /// </summary>
        public bool AllDirectories => _items.Count(item => !item.IsDirectory) == 0;

        /// <summary>
        /// Recomputed on every enumeration by flattening each item's own issues.
        /// </summary>
        public IEnumerable<AttachmentIssue> Issues =>
            _items.SelectMany(item => item.Issues);

        public AttachmentOptions.DeleteMode DeleteMode { get; private set; }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key characters. For example, with seed 100 the character at index 3 is XORed with 121.
        /// Output length always equals input length.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Clears only the read-only bit and keeps every other attribute, and it writes nothing
        /// when the bit is already clear.
        /// </summary>
        private static void RemoveReadOnlyAttribute(string filePath)
        {
            var attributes = File.GetAttributes(filePath);
            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                attributes = attributes & ~FileAttributes.ReadOnly;
                File.SetAttributes(filePath, attributes);
            }
        }

        /// <summary>
        /// Touches the file system during construction, so building a batch can be slow or throw
        /// I/O exceptions.
        /// </summary>
        public AttachmentImportBatch(IEnumerable<string> paths,
            Dictionary<string, JunctionPolicy> junctionPolicies, IllustrationState illustration,
            IAttachmentStore attachmentStore, IUserNotifier notifier, Func<IAttachmentDestination> destinationFactory,
            AttachmentOptions.DeleteMode deleteMode = AttachmentOptions.DeleteMode.Prompt,
            string sourceName = null, bool isSilent = false)
        {
            _items = new List<AttachmentImportItem>();
            JunctionPolicies = junctionPolicies;
            Illustration = illustration;
            DeleteMode = deleteMode;
            IsSilent = isSilent;

            // Replace Junction points to existing directories, with those directories.
            string resolvedPath = null;
            // ToList takes a snapshot of the Resolve keys, so the loop can reassign
            // JunctionPolicies entries without invalidating a live dictionary enumerator.
            foreach (var junctionPoint in JunctionPolicies.Where(entry => entry.Value == JunctionPolicy.Resolve)
                .Select(entry => entry.Key).ToList())
            {
                if (File.Exists(junctionPoint))
                {
                    // The read-only bit is cleared before resolving the file link.
                    RemoveReadOnlyAttribute(junctionPoint);
                    // A file that resolves successfully skips the directory check below.
                    if (JunctionResolver.ResolveFileLink(junctionPoint) == LinkResolveResult.Success)
                        continue;

                    notifier.ShowWarning(
                        Localizer.GetText(Decode("", ""), 0, false),
                        Localizer.GetText(Decode("Äúýùï\u008AèÝÉ©¢ª\u009C²\u0090\u009E\u0094\u0099dHhXsUOU~V*(\u0019:\u001B\u000B\u0015;\u0011æçöþ", ""), 0, false));
                    // On failure the path is downgraded to Copy, so the later import copies it
                    // instead of resolving it.
                    JunctionPolicies[junctionPoint] = JunctionPolicy.Copy;
                    Logger.Warn(
                        LogText.Format(string.Concat(
                            Decode("*èèìëÇÊÄÒÚå©«¹\u0084\u0098\u009B\u009F\u0092k,drHDJ\u0016Y!'7-\t\t\tU", "¬\u0010\\f¹\u0003Í"),
                            junctionPoint,
                            Decode(";<eC]]\u001F+,-{\0\u000CP\u0005\u001Bäè¾õÏÄÖ\u0096Ò¶ë»·À\u0092\u009D\u0090Üfr2xNHZ]Y1j0(/\n\u0004\u0017\u001Aöàÿù", "D÷>\u009A}$\u007FÖUJ4²|E")),
                            Array.Empty<object>()),
                        82);
                    // Stops at the first failure, so any remaining Resolve entries are left as
                    // they were and are not attempted.
                    break;
                }

                // Reached for a non-file path, and it only acts when that path exists as a
                // directory whose junction cannot be resolved.
                if (Directory.Exists(junctionPoint) && JunctionResolver.ResolveDirectoryJunction(junctionPoint, ref resolvedPath) != LinkResolveResult.Success)
                {
                    notifier.ShowWarning(
                        Localizer.GetText(Decode("\u0018\u0016\u0019\u001D\u000B®ÐïçòÊÄÖìÖ²¡±", ""), 0, false),
                        Localizer.GetText(Decode("C\u007FftP\u0007sXN,)7\u0013\u000F\u001B\u001B\u0013\u001CàÄôÔÏÑËÑúª¦´\u0095¾\u009F\u008F\u0091·liz}{", "2¼{\u009Bè¿aÜ´7"), 0, false));
                    JunctionPolicies[junctionPoint] = JunctionPolicy.Copy;
                    Logger.Warn(
                        LogText.Format(string.Concat(
                            Decode("áÕ§±\u00A0²½\u0091\u0089\u0097ÚgqsrnQE\\Ta?'?1\u0001K\u0016\u001CìâúüòÄ\u008A", ""),
                            resolvedPath,
                            Decode("\0\u0015z*&4x2\u0007\u0014T\u0019ç©âòÿÁ\u0081ÜÔ\u00AD±ï¹¯Ä\u0082\u009CÙt{j6\u007F]\u000BSW/3&0.C\u000B\u0001\u0008\u0013ïîõïËÆÞ", "±\u0092G¢")),
                            Array.Empty<object>()),
                        92);
                    break;
                }
            }

            // Each path must, after prefix trimming, be a key in JunctionPolicies, or the indexer
            // throws KeyNotFoundException.
            foreach (var relativeFilePath in paths)
            {
                var filePath = relativeFilePath;
                if (filePath.StartsWith(
                    Decode("\u001Aêæô¢°\u0089", "P²s\u0006âçF.\u0096"), StringComparison.InvariantCultureIgnoreCase))
                {
                    // Drops the matched prefix, which is seven characters long, the same length as
                    // the encoded literal above.
                    filePath = filePath.Substring(7);

                    if (Platform.IsWindows)
                    {
                        // On Windows only, one leading character is removed and then one separator
                        // character is replaced throughout.
                        if (filePath.StartsWith(Decode("K", ""), StringComparison.InvariantCultureIgnoreCase))
                            filePath = filePath.Substring(1);
                        filePath = filePath.Replace(
                            Decode("\u009E", ""), Decode("ÿ", "2L×M&\u0082\u008A"));
                    }
                }

                // One destination is created per top-level path, and it is shared with every
                // nested item found beneath that path.
                var destination = destinationFactory();
                // The second argument is false only when the path's policy is Link.
                var item = new AttachmentImportItem(filePath, JunctionPolicies[filePath] != JunctionPolicy.Link, deleteMode, sourceName);
                item.Destination = destination;
                _items.Add(item);

                // Only directories that are not linked and whose import mode is Recursive are
                // expanded.
                if (item.IsDirectory && JunctionPolicies[filePath] != JunctionPolicy.Link && item.ImportMode == ImportMode.Recursive)
                {
                    // Relative paths are cut from the parent, so they keep the top directory's
                    // name. For example, with filePath C:\a\docs the parent is C:\a. Then
                    // C:\a\docs\x.txt is cut at index 5, giving docs\x.txt, which becomes
                    // docs/x.txt.
                    var topLvlPath = new DirectoryInfo(filePath).Parent.FullName;
                    var iteratePaths = new Queue<string>();
                    iteratePaths.Enqueue(filePath);
                    while (iteratePaths.Count > 0)
                    {
                        var subpath = iteratePaths.Dequeue();
                        // A queued directory that has vanished is logged and skipped rather than
                        // aborting the walk.
                        if (!Directory.Exists(subpath))
                        {
                            Logger.Error(
                                LogText.Format(string.Concat(Decode("", ""), subpath), Array.Empty<object>()), 127);
                            continue;
                        }

                        foreach (var subFilePath in Directory.EnumerateFiles(subpath))
                        {
                            // Names starting with a dot are skipped.
                            if (Path.GetFileName(subFilePath)[0] == '.') continue;
                            var fileRelativeToTover =
                                subFilePath.Substring(
                                    topLvlPath.EndsWith(Path.DirectorySeparatorChar.ToString())
                                        ? topLvlPath.Length
                                        : topLvlPath.Length + 1);
                            // Relative paths always use forward slashes, even where the platform
                            // separator is a backslash.
                            if (Path.DirectorySeparatorChar == '\\') fileRelativeToTover = fileRelativeToTover.Replace('\\', '/');
                            AttachmentImportItem subItem = new AttachmentImportItem(subFilePath, true, deleteMode, sourceName)
                            {
                                RelativePath = fileRelativeToTover,
                                IsNested = true,
                                Destination = destination
                            };
                            // A relative path longer than 150 characters is flagged but the item
                            // is still added.
                            if (fileRelativeToTover.Length > 150)
                                subItem.MarkPathTooLong();
                            _items.Add(subItem);
                        }

                        foreach (var relativeDirectory in Directory.EnumerateDirectories(subpath))
                        {
                            if (Path.GetFileName(relativeDirectory)[0] == '.') continue;
                            var fileRelativeToTover = relativeDirectory
                                .Substring(topLvlPath.EndsWith(Path.DirectorySeparatorChar.ToString())
                                    ? topLvlPath.Length
                                    : topLvlPath.Length + 1);
                            if (Path.DirectorySeparatorChar == '\\') fileRelativeToTover = fileRelativeToTover.Replace('\\', '/');
                            // Subdirectories become items themselves and are also queued, which
                            // gives a breadth-first traversal.
                            AttachmentImportItem subItem = new AttachmentImportItem(relativeDirectory, true, deleteMode, sourceName)
                            {
                                RelativePath = fileRelativeToTover,
                                IsNested = true,
                                Destination = destination
                            };
                            if (fileRelativeToTover.Length > 150)
                                subItem.MarkPathTooLong();
                            _items.Add(subItem);
                            iteratePaths.Enqueue(relativeDirectory);
                        }
                    }
                }
            }
        }
    }
}
