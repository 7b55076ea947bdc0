/*
 * Manages file-backed attachments of items in a brain store. It resolves each attachment's path on
 * disk, imports external files and folders, and exports attachments to outside locations. It also
 * handles dropped files and links, and copies or renames item content together with the resource
 * files that content references. Many methods read attachment lists from the store object
 * __xx_xx_x_x_xx________x_, give each entry a resolved path through FileLocations, then act on the
 * disk and report through Results wrappers whose failure side carries error strings. Disk-changing
 * work runs inside the disposable scope from _xxxx_xx_______xx__xxxx_._x_x_x_xx__x_xx_x__x(null),
 * and name clashes are settled by asking the user through _xx__xx__xxxxx__xxxxx_xx. Folder changes
 * queue work through the injected jobQueue.
 */
using System;
using System.Collections.Generic;
using Core = WelreLio._xx__xx__x_x_x___x__xxx_;
using Results = WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_;
using Model = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using Storage = WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_;
using Logging = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using FileHelper = WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x;
using Drops = WelreLio.__x__x_xx____x______x_x_.__xx__x__xxx_x__x_x_;
using Search = WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x;
using Attach = WelreLio.__x__x_xx____x______x_x_.___x_xx__x______x__x____;
using Searching = WelreLio.____x_x____xx_xxxxxxx_;

namespace WelreLio.__x__x_xx____x______x_x_
{
    /// <summary>
    /// Extends _xxx_x_xx_xxxx_x_xxxxxx and receives all its collaborators through the constructor.
    /// Its overrides supply folder paths, backup-file sets, drop handling and deletion checks for
    /// the base type, while its public methods serve import, export, path lookups and search.
    /// </summary>
    public class __x_x___x__x_x___xx____ : _xxx_x_xx_xxxx_x_xxxxxx
    {
        /// <summary>
        /// Work queue used only by ____xxxxx_x__xxxxxxx_x_, which enqueues a source id and type
        /// whenever folder attachments are imported or exported.
        /// </summary>
        private readonly __xx_x__x____xxx_xx_xxx_ jobQueue;

        /// <summary>
        /// Path resolver read from the store member on every access. It yields null when that
        /// member is null, so every FileLocations call below assumes a store is open. A few methods
        /// reach the same member directly, without the null-conditional.
        /// </summary>
        private Storage.___xx__x___x_x_x_x___x_ FileLocations => _xxx_x____x__xxxxx_x___?._xxx_xx_xxxxxx_xxxxx_x__;

        /// <summary>
        /// UTF-8 byte order mark written to the start of text files that lack one.
        /// </summary>
        private readonly byte[] utf8Bom = new byte[] { 239, 187, 191 };

        /// <summary>
        /// Forwards every dependency except jobQueue to the base constructor in the base's
        /// parameter order, where previewProvider comes after editorHost. jobQueue is kept on this
        /// instance.
        /// </summary>
        public __x_x___x__x_x___xx____(Core.___xxxx_x__x___xx__x__x userInterface, _xx_____xx_xxxxx___x settings, IClientLogic clientLogic, Core._xxxxxxxxx_xxx__xxx__x.ISyncDataStore syncDataStore, Storage.___x_____x_xx__xx___x__x locations, _x__xxxxxxx___x___x itemCache, Search.______xxxxx_x____xx_xx searchIndex, Attach._xxxx__xxx_x__xx_x__xx_ attachmentIndex, __xx_x__x____xxx_xx_xxx_ jobQueue, __xxxxxx_x__xx___x_x____ previewProvider, Core._x_x___x_x_xx_xx_x_xx__x clipboard, Storage.IBrainFilePathResolverFactory filePathResolverFactory, Searching.ISearcher searcher, Core._xxxxxxxxxx____x____x_.___xx___xxxx_x_xxxxx_x_x thumbnailCache, _x_xx_xxxxx_xx_xx____xx editorHost, IActivationPreventer activationPreventer)
            : base(userInterface, settings, clientLogic, syncDataStore, locations, itemCache, searchIndex, attachmentIndex,
                 clipboard, thumbnailCache, editorHost, previewProvider, filePathResolverFactory, searcher, activationPreventer)
        {
            this.jobQueue = jobQueue;
        }

        /// <summary>
        /// Prepares per-brain state when a brain is opened. It rebuilds two helpers, runs a setup
        /// step, logs the open and derives a value from the brain. It optionally passes a brain
        /// property on, then notifies a listener. The string parameter is not read.
        /// </summary>
        protected override void ____xx_xxx___xx___xxxxx(______x____xx_xx_xx__xxx brain, string unused = null, bool reopened = false)
        {
            // Both helpers are rebuilt on every open, replacing any instance left from a
            // previously opened brain; the second is handed this instance.
            __xx___x_xxxx__x_x_x__x_ = new _x_xx_xxx___x__xxxx_x__x();
            __x___xx_xxx__xx_xxx_x_ = new __x_xxx__xxxxxxx_xxxx__x(this);
            _____xxxx__x_x_xxx___xx();
            // Logs three values, __x_x__xxx_xx_x_xx__x_x_, the brain's __xxxxxxx_x__x___x_xxxxx
            // and _x_xx_____x_x__xxxxx_x, through a template produced by Unscramble; the trailing
            // integer is passed to the logger as given.
            Logger._x__xx_x_xxxx_x__x_x_x_x(Logging._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Unscramble("PNNZ\\]/#+11\u0001M6\tãàþÔñËØÖÂµà´æ\u00A0ÍË°\u008B`aa_y\u000CP\u0003Dig\u001B&=\u0004\u000F2\u0017\u0011òèìï\u008AÒ\u0082Ê\u0097", ""), new object[] { __x_x__xxx_xx_x_xx__x_x_, brain.__xxxxxxx_x__x___x_xxxxx, _x_xx_____x_x__xxxxx_x }), 53);
            _xxx_xxx_____x___xxxx_ = _xxxx____xxx__x__x__xxxx.__xxx_xxxxxxx_x____xx_x(brain);

            // The follow-up call runs only when the brain's flag is set and the property is
            // present, so a null property is never passed on.
            if (brain._x_x_x___x___x_xxx_x__x_._____xx_x___x_x_x_x_x__ && brain.__xxxxxx____x___x_xx_ is not null)
            {
                __xxxx__x_x_x_xxx__xxx_x(brain.__xxxxxx____x___x_xx_);
            }

            // Null-conditional, so nothing is notified when the member is unset; reopened is
            // forwarded unchanged.
            _xx_xx__xx___xxxxxx_xx_x?._xx__xxx__xxx__xxx__xxx_(this, reopened);
        }

        /// <summary>
        /// Applies a character-wise XOR. The seed is the sum of the key's first four chars, and
        /// char i is XORed with (seed + 7*i) % 255, because % binds tighter than ^. Running it
        /// twice with the same key restores the input. Example: seed 100 gives masks 100, 107 and
        /// 114 for i = 0, 1 and 2, and at i = 23 the mask wraps to (100 + 161) % 255 = 6.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The sum is cast to char, so it wraps modulo 65536 before it is used.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is always below 255, so only the low 8 bits of each char change and the
                // high byte passes through untouched.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Loads one source's attachments with the base loader, flag true. On failure it converts
        /// that result through _xx_xx_x_xxxxxx_xx_____x instead of building a new one. On success
        /// it returns the attachments with resolved file paths, in loader order.
        /// </summary>
        public Results._xxx_xx__x___x_xx__xxx<List<Core._x_x_xxx__x_xxx__x_xx__>> _xxx____x___xxxxx_(Guid sourceId, Model._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ sourceType)
        {
            var attachmentsResult = ___xxxx__xx_x_xxx_xx__xx(sourceId, sourceType, true);

            if (((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<List<Model._xxx_x_x_xx___xxx____>>>)attachmentsResult)._x__x____x___x___x__xx_())
            {
                return ((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<List<Model._xxx_x_x_xx___xxx____>>>)attachmentsResult)._xx_xx_x_xxxxxx_xx_____x<Results._xxx_xx__x___x_xx__xxx<List<Core._x_x_xxx__x_xxx__x_xx__>>>();
            }

            return Results._xxx_xx__x___x_xx__xxx<List<Core._x_x_xxx__x_xxx__x_xx__>>._xxxxxxx_xx___x__x__xx(__xx__x___x___xxx_____(attachmentsResult.Item));
        }

        /// <summary>
        /// Lists the attachments of one source whose resolved path lies strictly below pathPrefix,
        /// ordered by Position and then Name.
        /// </summary>
        public List<Core._x_x_xxx__x_xxx__x_xx__> __x_x_xx__xxx_xxx___x_(Guid sourceId, Model._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ sourceType, string pathPrefix)
        {
            // Reads the store directly, not through the base loader used by _xxx____x___xxxxx_.
            var result = __xx_xx_x_x_xx________x_._x_xxxx_______x________x(______xx_x_x_x_xxxx__x, sourceId, sourceType);

            // A failed read yields an empty list, which callers cannot tell apart from a source
            // with no matching attachments.
            if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)result)._x__x____x___x___x__xx_())
            {
                return new List<Core._x_x_xxx__x_xxx__x_xx__>();
            }

            // Sorting happens before paths are added, so the filtered list keeps Position order
            // with ties broken by Name. Example: positions (2, b), (1, z), (1, a) come out as a,
            // z, b.
            var ordered = System.Linq.Enumerable.ToList(System.Linq.Enumerable.ThenBy(System.Linq.Enumerable.OrderBy(result.Data.Attachments, (Model._xxx_x_x_xx___xxx____ attachment) => attachment.Position), (Model._xxx_x_x_xx___xxx____ attachment) => attachment.Name));

            // Keeps paths that start with the prefix but are not equal to it, so the prefix entry
            // itself drops out. With prefix X\docs, X\docs\a.txt stays and X\docs goes.
            // StartsWith(string) compares culture-sensitively and case-sensitively.
            return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(__xx__x___x___xxx_____(ordered), (Core._x_x_xxx__x_xxx__x_xx__ attachment) => attachment._xx___x__xx_xxx_xxx__x__.StartsWith(pathPrefix) && attachment._xx___x__xx_xxx_xxx__x__ != pathPrefix));
        }

        /// <summary>
        /// Adds the file path to the attachment.
        /// </summary>
        public Core._x_x_xxx__x_xxx__x_xx__ ____x___xxx____x__xxx___(Model._xxx_x_x_xx___xxx____ attachment)
        {
            // A null input gives a null result, so callers such as CopyMissingResources can test
            // the returned value instead of the input.
            if (attachment is null)
            {
                return null;
            }

            // The path stays empty when the store's _____x__xx__x_x___x___x_ flag is set or the
            // attachment has no Location; otherwise FileLocations resolves it. Callers that test
            // File.Exists see an empty path as missing.
            var filePath = _xxx_x____x__xxxxx_x___._____x__xx__x_x___x___x_ || attachment.Location == null ? "" : FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);

            return new Core._x_x_xxx__x_xxx__x_xx__(attachment, filePath);
        }

        /// <summary>
        /// Adds the file path to each attachment.
        /// </summary>
        public List<Core._x_x_xxx__x_xxx__x_xx__> __xx__x___x___xxx_____(List<Model._xxx_x_x_xx___xxx____> attachments)
        {
            // Builds one entry per input, in the same order, using the same empty-path rule as
            // ____x___xxx____x__xxx___; an empty list gives an empty list.
            var withPaths = new List<Core._x_x_xxx__x_xxx__x_xx__>();

            foreach (var attachment in attachments)
            {
                var filePath = _xxx_x____x__xxxxx_x___._____x__xx__x_x___x___x_ || attachment.Location == null ? "" : FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);

                var withPath = new Core._x_x_xxx__x_xxx__x_xx__(attachment, filePath);

                withPaths.Add(withPath);
            }

            return withPaths;
        }

        /// <summary>
        /// Collects the first capture group of every match of an Unscramble-produced pattern in
        /// text. The HashSet drops repeats, so a name referenced many times is handled once.
        /// </summary>
        private HashSet<string> ExtractReferencedFileNames(string text)
        {
            var fileNames = new HashSet<string>();

            // The pattern is built anew on each call with no options, so matching is
            // case-sensitive.
            var regex = new System.Text.RegularExpressions.Regex(Unscramble(",_Páíçûý\u0087ÂÒ\u0090\u00AD¦³¾\u0085\u0094²ÚÔ_;? a\nhT\u0011%\u0017*`\"K6DV»È½Ñÿ\u0088ÊîÁõµâ\u008DíÉÒ³ÔGi\"p@_\u001FO\u0014\u001Bwcl\u001DN,\u0010U\u0019Ûö\u00A0æ\u008Fò\u0080\u009A\u0087\u0084á\u0095»Ì\u008E²\u008DÌ7qO4\tXAQA3.0)\u001C\r\u001E\u0012\0ðüöäøÏË\u009D\u0092ìã\u008Cþ", "½o\u0005>"), System.Text.RegularExpressions.RegexOptions.None);
            foreach (System.Text.RegularExpressions.Match match in regex.Matches(text))
            {
                // Groups[1] is the first parenthesised group; if that group did not take part in a
                // match, its Value is an empty string and that is still added.
                var fileName = match.Groups[1].Value;
                fileNames.Add(fileName);
            }

            return fileNames;
        }

        /// <summary>
        /// Handles each file name referenced in content that is missing from the source's resource
        /// folder, is named by a Guid, and for which the store call with that Guid and type
        /// Resource does not succeed. For such a name, it copies the file of the attachment with
        /// that Guid into the folder under a fresh Guid. It returns the old-to-new Guid pairs so
        /// the caller can rewrite references.
        /// </summary>
        private Dictionary<Guid, Guid> CopyMissingResources(Guid sourceId, Model._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ sourceType, string content)
        {
            var prevIdsToNew = new Dictionary<Guid, Guid>();

            var fileNames = ExtractReferencedFileNames(content);
            // This is the same folder that GetBackupFiles scans, so the files copied here later
            // appear among the candidates checked by RemoveUnreferencedBackups.
            var folder = FileLocations._x_x___x_xx_xxxx__x__(sourceId);

            foreach (var fileName in fileNames)
            {
                var filePath = System.IO.Path.Combine(folder, fileName);

                Guid previousId;
                // Three gates, in order: the file is absent locally, its name without extension
                // parses as a Guid, and the store call does not succeed. Because &&
                // short-circuits, the store is only called for absent, Guid-named files. Example:
                // <guid>.png passes the parse, while logo.png is skipped.
                if (!System.IO.File.Exists(filePath) && System.Guid.TryParse(
                    System.IO.Path.GetFileNameWithoutExtension(filePath), out previousId) &&
                    !((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)
                    __xx_xx_x_x_xx________x_._xx_x_x__x___x_x_xxxxx__(______xx_x_x_x_xxxx__x, sourceId, sourceType, filePath, previousId, Model.__xxxx_xx_xx___xxx___xxx.Resource)).__xx_x__x____xx__x_x__xx())
                {
                    // The parsed Guid is used as an attachment id; a null lookup result passes
                    // through ____x___xxx____x__xxx___ as null and the reference is skipped.
                    var original = ____x_xxx____x__xxxx__x(previousId);

                    var originalWithPath = ____x___xxx____x__xxx___(original);

                    // Copies only when the source attachment resolves to a path that exists on
                    // disk; otherwise no pair is recorded and the reference stays as it is.
                    if (originalWithPath is not null && System.IO.File.Exists(originalWithPath._xx___x__xx_xxx_xxx__x__))
                    {
                        var newId = System.Guid.NewGuid();

                        // The pair is recorded before the copy; fileNames holds distinct names, so
                        // each name is visited once.
                        prevIdsToNew.Add(previousId, newId);

                        // Keeps the original extension. A source at X\old.png copied under id N
                        // becomes N.png, so the new name is again a Guid followed by the
                        // extension.
                        var newFileName = newId.ToString() + System.IO.Path.GetExtension(originalWithPath._xx___x__xx_xxx_xxx__x__);

                        var newFilePath = System.IO.Path.Combine(folder, newFileName);

                        // Creates the folder on demand because it may not exist yet;
                        // CreateDirectory does nothing when it already exists.
                        System.IO.Directory.CreateDirectory(folder);

                        // File.Copy without the overwrite flag throws if the target already
                        // exists.
                        System.IO.File.Copy(originalWithPath._xx___x__xx_xxx_xxx__x__, newFilePath);

                        // Registers the new copy with this source through
                        // __x_xx___x_x_xxxxxxxxxxx.
                        __x_xx___x_x_xxxxxxxxxxx(newFilePath, sourceId, sourceType);
                    }
                }
            }

            return prevIdsToNew;
        }

        /// <summary>
        /// Supplies the source folder from FileLocations._x___xx_xx_xxx__xxx___x, the same folder
        /// that __xx_x__xx__xxxxxx___xxx and __x___x_x_x_x______x_xx use.
        /// </summary>
        protected override string _xxxx__xxx_xx_x__xxxxx__(Guid sourceId)
        {
            return FileLocations._x___xx_xx_xxx__xxx___x(sourceId);
        }

        /// <summary>
        /// Returns normalized paths of the files directly inside the source folder, without
        /// searching subfolders. A missing folder gives an empty set.
        /// </summary>
        protected override HashSet<string> __xx_x__xx__xxxxxx___xxx(Guid sourceId)
        {
            var ids = new HashSet<string>();

            var folder = FileLocations._x___xx_xx_xxx__xxx___x(sourceId);

            if (!System.IO.Directory.Exists(folder))
            {
                return ids;
            }

            foreach (var filePath in System.IO.Directory.GetFiles(folder))
            {
                var fileName = System.IO.Path.GetFileName(filePath);

                // Skips names that begin with an Unscramble-produced prefix or with the prefix
                // produced for Rename mode; both comparisons ignore case under the invariant
                // culture.
                if (!fileName.StartsWith(Unscramble("P", ""), System.StringComparison.InvariantCultureIgnoreCase) && !fileName.StartsWith(Storage.__xxxxxxx__xxxxx_xxx___x._x_x_xxxxx_x_x_x_xx_x___(Model.__x__xx__xx_x_xx_xxx_xx.Rename), System.StringComparison.InvariantCultureIgnoreCase))
                {
                    // Paths pass through _____x___x_xxx___x__xx, so the set entries share one
                    // form.
                    ids.Add(_xxx_x_xx_xxxx_x_xxxxxx._____x___x_xxx___x__xx(filePath));
                }
            }

            return ids;
        }

        /// <summary>
        /// Rename chooses a name inside the source folder and records it before the store call.
        /// Copy builds a text from newName and the description files, duplicates referenced
        /// resources under new Guids, and rewrites those Guids in the name. Every mode ends with
        /// the store call carrying the final newName and the mode. Modes other than Rename and Copy
        /// pass newName through unchanged.
        /// </summary>
        public override Results._x_xx_x__x___x___x_xx_ _xxx_________xx_x_____x(Guid sourceId, Model._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ sourceType, string newName, bool keepExtension, Model.__x__xx__xx_x_xx_xxx_xx mode)
        {
            if (mode == Model.__x__xx__xx_x_xx_xxx_xx.Rename)
            {
                var folder = _xxxx__xxx_xx_x__xxxxx__(sourceId);

                // The name returned by the helper replaces newName, both for the call below and
                // for the final store call.
                newName = _xxx_x_xx_xxxx_x_xxxxxx._x_x__x______x_xxx__x_xx(newName, folder, keepExtension);

                __x_x____xx_x___xx_(sourceId, newName);
            }

            if (mode == Model.__x__xx__xx_x_xx_xxx_xx.Copy)
            {
                // newName is replaced by the result of __x_xxx_x_x____xxx__x__ for this source,
                // given an Unscramble-produced argument, before any Guid rewriting.
                newName = __x_xxx_x_x____xxx__x__(sourceId, sourceType, newName, Unscramble("áÙÉ¡¸", "ÔØl\u0095í4D\u0004l"));

                // Description attachments must meet three conditions: they are internal files of
                // this source, their Location ends with an Unscramble-produced suffix compared
                // case-insensitively, and their ___xx__x_x__xx__x_xx_xx flag is false.
                var descriptions = System.Linq.Enumerable.Where(__xx_xx_x_x_xx________x_._x_xxxx_______x________x(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, sourceId, sourceType).Data.Attachments, (Model._xxx_x_x_xx___xxx____ attachment) => attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile
                     && attachment.Location.EndsWith(Unscramble("2NN", ""), System.StringComparison.InvariantCultureIgnoreCase)
                     && !attachment.___xx__x_x__xx__x_xx_xx);

                string content = "";

                Dictionary<Guid, Guid> prevToNewItemId;

                // Any() runs the lazy Where once, and the foreach below runs the filter again over
                // the same attachment list.
                if (System.Linq.Enumerable.Any(descriptions))
                {
                    var builder = new System.Text.StringBuilder();

                    // content starts with newName, so Guids in the name are scanned for references
                    // together with those in the descriptions.
                    builder.Append(newName);

                    foreach (var description in descriptions)
                    {
                        // The description's Id opens a file result whose stream is read to the
                        // end; disposing the reader also disposes that stream.
                        Results.__x_xx__xxxx__xx_x_x__xx descriptionFile = _x__xxx_x__x__xx_xxxxxx(((Model.___x_xx_x__xxx__x__x___)description).Id);

                        string descriptionText = "";
                        using (var reader = new System.IO.StreamReader(descriptionFile.____xx_xxx_xx__x___x___))
                        {
                            descriptionText = reader.ReadToEnd();
                        }
                        builder.Append(descriptionText);
                        // An Unscramble-produced separator follows every description, including
                        // the last.
                        builder.Append(Unscramble("±", ""));
                    }

                    content = builder.ToString();
                }
                else
                {
                    // Without descriptions, only the name is scanned for referenced files.
                    content = newName;
                }

                // Must run after content is complete, because only names found in content are
                // checked for missing resources.
                prevToNewItemId = CopyMissingResources(sourceId, sourceType, content);

                // Rewrites every old Guid in both strings. Replace is ordinal and case-sensitive,
                // and Guid.ToString() gives the lowercase hyphenated form, so only that form is
                // replaced. Example: the pair A to B turns A.png into B.png.
                foreach (var previousId in prevToNewItemId.Keys)
                {
                    newName = newName.Replace(previousId.ToString(), prevToNewItemId[previousId].ToString());
                    content = content.Replace(previousId.ToString(), prevToNewItemId[previousId].ToString());
                }

                // Runs after the rewrite so that the fresh copies, named by the new Guids, are
                // found in content and kept; candidates whose names do not appear are passed on.
                RemoveUnreferencedBackups(sourceId, content);

                // The final name goes through _xx_xxxxx_x__x__xxxx___ only in Copy mode, after the
                // Guid rewrite.
                newName = _xx_xxxxx_x__x__xxxx___(newName);
            }

            // All modes reach this call with the store id, the source and the possibly changed
            // newName.
            return __xx_xx_x_x_xx________x_.___xx____x__xxxx__x_xx__(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, sourceId, sourceType, newName, mode);
        }

        /// <summary>
        /// Checks every file from GetBackupFiles against content. A file whose name without
        /// extension occurs in content is kept. Every other file is passed by its Guid to the
        /// store's __xx__xx_x___x____x___x_, or logged when its name is not a Guid.
        /// </summary>
        private void RemoveUnreferencedBackups(Guid sourceId, string content)
        {
            var backupFiles = GetBackupFiles(sourceId);

            var referencedFiles = new HashSet<string>();

            // Normalized with the same helper that produced the set entries, so the substring test
            // below works on text in the same form.
            content = _xxx_x_xx_xxxx_x_xxxxxx._____x___x_xxx___x__xx(content);

            foreach (var backupFile in backupFiles)
            {
                var name = System.IO.Path.GetFileNameWithoutExtension(backupFile);

                // Substring test: a name counts as referenced wherever it appears, even inside a
                // longer token. String.Contains is ordinal and case-sensitive.
                if (content.Contains(name))
                {
                    referencedFiles.Add(backupFile);
                }
            }

            // ExceptWith leaves only the unreferenced files; running it after the loop avoids
            // changing the set while iterating over it.
            backupFiles.ExceptWith(referencedFiles);

            foreach (var backupFile in backupFiles)
            {
                // Only Guid-named files reach the store; any other file is logged with its path
                // and left in place.
                if (System.Guid.TryParse(System.IO.Path.GetFileNameWithoutExtension(backupFile), out var backupId))
                {
                    __xx_xx_x_x_xx________x_.__xx__xx_x___x____x___x_(______xx_x_x_x_xxxx__x, backupId);
                }
                else
                {
                    Logger._x_______xx_____x___xx(Logging._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Unscramble(",îâöåùÀÞÔÜ\u009F\u00A0¤¸¾Â\u008C\u009E\u0094\u0091sc`~PLT\u0017W+l\u0017?\r\r\u001B\u0013(êþáüÄêÏÇ×§¥¦¶\u0091\u0089\u0099\u0091\u0088Jgp\u007FzUl@O#*8:;\u000B\u0018\0Zöáãú½ÆÎ\u0092Ð§©¡§¹\u0087ÐÑ", "tý6ÐÆ") + backupFile
                    , System.Array.Empty<object>()), 269);
                }
            }
        }

        /// <summary>
        /// Returns normalized paths of the files directly inside the source's resource folder,
        /// excluding names that begin with an Unscramble-produced prefix, compared
        /// case-insensitively. A missing folder gives an empty set.
        /// </summary>
        private HashSet<string> GetBackupFiles(Guid sourceId)
        {
            var backupFiles = new HashSet<string>();

            var folder = FileLocations._x_x___x_xx_xxxx__x__(sourceId);
            if (!System.IO.Directory.Exists(folder))
            {
                return backupFiles;
            }

            foreach (var filePath in System.IO.Directory.GetFiles(folder))
            {
                if (!System.IO.Path.GetFileName(filePath).StartsWith(Unscramble("l", "Õ\u001FÁ\u008B\rªMÓ²î\u000EøÛ"), System.StringComparison.InvariantCultureIgnoreCase))
                {
                    backupFiles.Add(_xxx_x_xx_xxxx_x_xxxxxx._____x___x_xxx___x__xx(filePath));
                }
            }

            return backupFiles;
        }

        /// <summary>
        /// Supplies the source folder and a file name made of an Unscramble-produced prefix
        /// followed by name; both out values are set on every call.
        /// </summary>
        protected override void __x___x_x_x_x______x_xx(Guid sourceId, string name, out string folder, out string fileName)
        {
            folder = FileLocations._x___xx_xx_xxx__xxx___x(sourceId);
            fileName = Unscramble("\u0010q)91(M", "GEIb¶ÌÃ") + name;
        }

        /// <summary>
        /// Goes through every attachment returned by __xxxxxx_x_xxxxx_xxx_. For each whose file
        /// exists and whose first byte is not 239, it prepends the UTF-8 byte order mark and then
        /// reports the new write time and length to the store. total counts all attachments, and
        /// fixedCount counts the rewritten ones.
        /// </summary>
        public void __x_x__x_x___x___xxxx__x(out int total, out int fixedCount)
        {
            // Both out values are set first because C# requires them to be assigned before the
            // early return on a failed load, where they stay 0.
            total = 0;
            fixedCount = 0;

            Results._xxx_xx__x___x_xx__xxx<List<Model._xxx_x_x_xx___xxx____>> attachmentsResult = __xxxxxx_x_xxxxx_xxx_();

            if (((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<List<Model._xxx_x_x_xx___xxx____>>>)attachmentsResult)._x__x____x___x___x__xx_())
            {
                return;
            }

            var attachments = __xx__x___x___xxx_____(attachmentsResult.Item);
            // total includes attachments whose file is missing or already begins with 239, so
            // fixedCount never exceeds total.
            total = attachments.Count;
            foreach (Core._x_x_xxx__x_xxx__x_xx__ attachment in attachments)
            {
                string filePath = attachment._xx___x__xx_xxx_xxx__x__;
                // Empty paths from the path rule and missing files fail File.Exists and are
                // skipped without being counted as fixed.
                if (System.IO.File.Exists(filePath))
                {
                    try
                    {
                        // ReadByte returns -1 for an empty file, which differs from 239, so an
                        // empty file is rewritten to just the three marker bytes.
                        int firstByte = 0;
                        using (System.IO.FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            firstByte = stream.ReadByte();
                        }

                        if (firstByte != utf8Bom[0])
                        {
                            // The whole file is read into memory before it is reopened, because
                            // writing the marker at offset 0 would overwrite bytes not yet read.
                            var fileBytes = System.IO.File.ReadAllBytes(filePath);

                            // FileMode.Open with ReadWrite starts at position 0 without
                            // truncating, so writing 3 + n bytes over an n-byte file extends it by
                            // exactly 3. Example: a 10-byte file becomes 13 bytes, the marker
                            // followed by the original 10.
                            using (System.IO.FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
                            {
                                stream.Write(utf8Bom, 0, utf8Bom.Length);
                                stream.Write(fileBytes, 0, fileBytes.Length);
                            }

                            // Counted only after the write stream has closed; an exception during
                            // the write skips the count and goes to the catch.
                            fixedCount++;

                            // A new FileInfo is read after the rewrite, so LastWriteTimeUtc and
                            // Length describe the file as it is now.
                            var fileInfo = new System.IO.FileInfo(filePath);

                            __xx_xx_x_x_xx________x_._xxx__x_x_xx__x_x_x__x_x(______xx_x_x_x_xxxx__x, attachment._x_x_xx____x_x_x_xx___xx, fileInfo.LastWriteTimeUtc, fileInfo.Length);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Failures are logged with the path and exception message, and the loop
                        // continues with the next attachment.
                        Logger.__xxx_x_xx__xxxxxx_(Logging._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Unscramble("ôØ©««±ü\u0097\u0085Ñ\u0099dc.WSn\nEW\u001F $8>B\u0008\u0004W", "Àk\u0010vÁL\u0098ê") + filePath + Unscramble("", "\u0002ÒT¶^") + ex.Message,
                        System.Array.Empty<object>()), 327);
                    }
                }
            }
        }

        /// <summary>
        /// Queues work for this source together with the store's _x_x_x___x___x_xxx_x__x_ value;
        /// this class calls it after folder attachments are imported or exported.
        /// </summary>
        public override void ____xxxxx_x__xxxxxxx_x_(Guid sourceId, Model._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ sourceType)
        {
            jobQueue._xxxxx_____xx__xx___x___(sourceId, sourceType, _xxx_x____x__xxxxx_x___._x_x_x___x___x_xxx_x__x_);
        }

        /// <summary>
        /// Looks up the attachment for key. An unknown key gives null; a known one gives its
        /// resolved path, without the empty-path rule of ____x___xxx____x__xxx___.
        /// </summary>
        protected override string _x_xx___x_xxxxx__x_xx_x_(string key)
        {
            var attachment = _xx_x_xx_x___x_____x_x_x(key);
            if (attachment is null)
            {
                return null;
            }

            return FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);
        }

        /// <summary>
        /// Imports one attachment's file or folder into the source folder. It validates the
        /// location, resolves a name clash with an existing internal sibling by asking the user,
        /// then hands the copy or move to the store. It returns the new path, an empty string on
        /// cancel, or a failure.
        /// </summary>
        public Results._xxx_xx__x___x_xx__xxx<string> _x___x_xx___xx__xxx__xx(Model._xxx_x_x_xx___xxx____ attachment, Model.____xxxxx__xxx___x__x_x_ mode)
        {
            // Location must exist as a file or a directory; otherwise the user sees a message and
            // a failure is returned before anything else is checked.
            if (!System.IO.File.Exists(attachment.Location) && !System.IO.Directory.Exists(attachment.Location))
            {
                _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "\u008E¬\u0089Z+"), 0, false),
                    Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "RÌ¯[¢;¢"), 1, false));

                return Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x(new string[] { Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "rú]\u009EÂJoËD\tè;ä!Ç"), 0, false) });
            }

            // Internal attachments must first pass _xx_xx_x_x_xxxxxx_xx____ on their stored path
            // with both flags true; any result other than Ok returns a failure with a null error
            // list.
            if (attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile || attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder)
            {
                var currentPath = FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);

                if (_xx_xx_x_x_xxxxxx_xx____(currentPath, true, true) != Model._xx__x___x_x_x__x_xxx_xx.Ok)
                {
                    return Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x((List<string>)null);
                }
            }

            var location = attachment.Location;

            // _xxx_x_xx_xxxx_x_xxxxxx checks the type against the location and supplies the error
            // text when the check fails.
            if (!_xxx_x_xx_xxxx_x_xxxxxx.__x_xx_x_____xxxx_x____(attachment.Type, location, out string error))
            {
                return Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x(new string[] { error });
            }

            string fileName = "";

            // Both branches take the last path segment, so X\docs\a.txt yields a.txt either way.
            // That segment becomes the stored name unless a same-named sibling forces a change.
            fileName = attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.ExternalFolder ?
                                        System.IO.Path.GetFileName(location) :
                                        new System.IO.DirectoryInfo(location).Name;

            // Siblings are the attachments of the same source, loaded with the flag false; a
            // failed load returns its errors.
            var siblingsResult = ___xxxx__xx_x_xxx_xx__xx(attachment.SourceId, attachment.SourceType, false);

            if (((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<List<Model._xxx_x_x_xx___xxx____>>>)siblingsResult)._x__x____x___x___x__xx_())
            {
                return Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x(((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<List<Model._xxx_x_x_xx___xxx____>>>)siblingsResult).Errors);
            }

            // Only internal files and folders are compared, by lowercased name. SingleOrDefault
            // returns null when none matches and throws if two match.
            var existing = System.Linq.Enumerable.SingleOrDefault(__xx__x___x___xxx_____(siblingsResult.Item),
                (Core._x_x_xxx__x_xxx__x_xx__ sibling) => (sibling._xxx_x_xxx___xx__xxx_xx_ == Model.__xxxx_xx_xx___xxx___xxx.InternalFile ||
                 sibling._xxx_x_xxx___xx__xxx_xx_ == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder) &&
                 sibling.__xxx__x_xx_x__xx_x___xx.ToLower() == attachment.Name.ToLower());

            if (existing is not null)
            {
                string title = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("J|}OEV\u0016y/!1\u001E\u001A\0\u0003\u0003=êâõöÈËÛ\u0098é\u00AD¿¾¼", "\u000E«\u00AD¦»¯\u00A0r\u008E("), 0, false);
                string message = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("áÅÒÖ®¯á\u0090´\u0088\u008E·\u0081h{{UrJM^P#3`\u00019\u001B\u001E", ""), new string[] { attachment.Name });
                string replaceLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", ""), 0, false);
                string cancelLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("4\u001E\u001Féãô´çÁÃÓø¼¢¡\u00AD£\u0088\u0080\u0093\u0090mhf7sSAE", "Êy\u0082©\u0089Cá"), 0, false);
                string keepBothLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "~\u008A\u0004Ï©Ò"), 0, false);

                // The dialog returns the label that was chosen, and it is compared by value.
                // Anything other than the replace or keep-both label is treated as cancel.
                string choice = _xx__xx__xxxxx__xxxxx_xx._xx__x__x__xxxxxx___xxx(title, message, new string[] { cancelLabel, keepBothLabel, replaceLabel });
                if (choice == replaceLabel)
                {
                    // Replace first removes the existing sibling through _x__xxx_xx_xx__xxxx_x
                    // with true; if the removal fails, its errors are returned and nothing is
                    // imported.
                    var deleteResult = _x__xxx_xx_xx__xxxx_x(existing._x_x_xx____x_x_x_xx___xx, true);
                    if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)deleteResult)._x__x____x___x___x__xx_())
                    {
                        return Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x(((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)deleteResult).Errors);
                    }
                }
                else if (choice == keepBothLabel)
                {
                    // Keep both derives a free name from the existing sibling's path with
                    // _x_x_____x_xx____xxx_x__ and keeps only the file-name part, because the
                    // folder is combined below.
                    fileName = System.IO.Path.GetFileName(FileHelper._x_x_____x_xx____xxx_x__(existing._xx___x__xx_xxx_xxx__x__));
                }
                else
                {
                    // Cancel returns success with an empty string, which callers can tell apart
                    // from a real path.
                    return Results._xxx_xx__x___x_xx__xxx<string>._xxxxxxx_xx___x__x__xx("");
                }
            }

            string newPath = null;

            // The disposable scope wraps all the disk changes below and is released even when a
            // branch returns early.
            using (_xxxx_xx_______xx__xxxx_._x_x_x_xx__x_xx_x__x(null))
            {
                var folder = _xxx_x____x__xxxxx_x___._xxx_xx_xxxxxx_xxxxx_x__._x_xxxxx__x___xx__x_____(attachment.SourceId);
                // Creates the destination folder up front; CreateDirectory does nothing when the
                // folder already exists.
                System.IO.Directory.CreateDirectory(folder);

                if (attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.ExternalFile || attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.ExternalFolder)
                {
                    // The destination is the source folder plus the chosen name. Example: folder F
                    // and name a.txt give F\a.txt, or F plus the keep-both name if the clash was
                    // resolved that way.
                    newPath = System.IO.Path.Combine(folder, fileName);

                    var importResult = __xx_xx_x_x_xx________x_._xx_x___x_x___xxxx__(______xx_x_x_x_xxxx__x, ((Model.___x_xx_x__xxx__x__x___)attachment).Id, location, newPath, mode);
                    if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)importResult).__xx_x__x____xx__x_x__xx())
                    {
                        if (attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.ExternalFolder)
                        {
                            // A successful folder import is followed by queued work for the
                            // source.
                            ____xxxxx_x__xxxxxxx_x_(attachment.SourceId, attachment.SourceType);
                        }
                    }
                    else if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)importResult)._x__x____x___x___x__xx_())
                    {
                        // Only the first error is shown. Either outcome then falls through to the
                        // success return carrying newPath.
                        _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "\u0001wf\u0080`ËíD¶"), 0, false), ((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)importResult).Errors[0], new string[] { Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "\ns\u0001PT.*"), 0, false) });
                    }
                }
                else
                {
                    // Internal types reach this point after the lock check and are refused with a
                    // message that names the type.
                    return Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x(new string[] {
                                    string.Concat(Unscramble("", ""), $"{attachment.Type}")
                    });
                }
            }

            return Results._xxx_xx__x___x_xx__xxx<string>._xxxxxxx_xx___x__x__xx(newPath);
        }

        /// <summary>
        /// Imports many attachments with a single store call. Each attachment is checked on its
        /// own, failures are collected in result, and only valid ones are passed on with their
        /// chosen file names and source locations. Same-named internal siblings get a keep-both
        /// name without a prompt. The returned result may carry errors even when some items went
        /// through.
        /// </summary>
        public Results._xxx_xx__x___x_xx__xxx<string> ___xxx__xx_xxx_xx_x__x__(List<Model._xxx_x_x_xx___xxx____> attachments, Model.____xxxxx__xxx___x__x_x_ mode, Action<int> progress)
        {
            var result = new Results._xxx_xx__x___x_xx__xxx<string>();

            var ids = new List<Guid>();
            var newFileNames = new Dictionary<Guid, string>();
            var sourceLocations = new Dictionary<Guid, string>();

            foreach (var attachment in attachments)
            {
                var isValid = true;

                // A missing Location adds an error and marks the item invalid, but the checks go
                // on so every problem with the item is reported.
                if (!System.IO.File.Exists(attachment.Location) && !System.IO.Directory.Exists(attachment.Location))
                {
                    ((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>)result).Errors.AddRange(((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<int>>)Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<int>>.__xx_x__x_xx____x_xx___x(new string[] {
                        Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "ëÂ!½höÎg¿"), 0, false) })).Errors);
                    isValid = false;
                }

                // Only Move needs the current stored file to pass _xx_xx_x_x_xxxxxx_xx____, here
                // with the second flag false.
                if (mode == Model.____xxxxx__xxx___x__x_x_.Move)
                {
                    var currentPath = FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);

                    if (_xx_xx_x_x_xxxxxx_xx____(currentPath, true, false) != Model._xx__x___x_x_x__x_xxx_xx.Ok)
                    {
                        ((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>)result).Errors.AddRange(((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<int>>)Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<int>>.__xx_x__x_xx____x_xx___x((List<string>)null)).Errors);
                        isValid = false;
                    }
                }

                var location = attachment.Location;

                if (!_xxx_x_xx_xxxx_x_xxxxxx.__x_xx_x_____xxxx_x____(attachment.Type, location, out string error))
                {
                    ((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>)result).Errors.Add(error);
                    isValid = false;
                }

                var fileName = "";

                fileName = attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.ExternalFolder ?
                                            System.IO.Path.GetFileName(location) :
                                            new System.IO.DirectoryInfo(location).Name;

                // Siblings are loaded for every item; a failed load returns at once, and the
                // errors gathered so far are dropped along with result.
                var siblingsResult = ___xxxx__xx_x_xxx_xx__xx(attachment.SourceId, attachment.SourceType, false);

                if (((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<List<Model._xxx_x_x_xx___xxx____>>>)siblingsResult)._x__x____x___x___x__xx_())
                {
                    return Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x(((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<List<Model._xxx_x_x_xx___xxx____>>>)siblingsResult).Errors);
                }

                var existing = System.Linq.Enumerable.SingleOrDefault(__xx__x___x___xxx_____(siblingsResult.Item),
                     (Core._x_x_xxx__x_xxx__x_xx__ sibling) => (sibling._xxx_x_xxx___xx__xxx_xx_ == Model.__xxxx_xx_xx___xxx___xxx.InternalFile
                     || sibling._xxx_x_xxx___xx__xxx_xx_ == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder)
                      && sibling.__xxx__x_xx_x__xx_x___xx.ToLower() == attachment.Name.ToLower());

                // A clash is resolved by keep-both naming without asking, unlike the single-item
                // import.
                if (existing is not null)
                {
                    fileName = System.IO.Path.GetFileName(FileHelper._x_x_____x_xx____xxx_x__(existing._xx___x__xx_xxx_xxx__x__));
                }

                // The three collections are keyed by the attachment's Id, so each Id must appear
                // only once in attachments, or Dictionary.Add throws.
                if (isValid)
                {
                    ids.Add(((Model.___x_xx_x__xxx__x__x___)attachment).Id);
                    newFileNames.Add(((Model.___x_xx_x__xxx__x__x___)attachment).Id, fileName);
                    sourceLocations.Add(((Model.___x_xx_x__xxx__x__x___)attachment).Id, location);
                }
            }

            using (_xxxx_xx_______xx__xxxx_._x_x_x_xx__x_xx_x__x(null))
            {
                // The batch call receives false, where the export batch passes true, plus the
                // progress callback, which is forwarded untouched.
                var moveResult = __xx_xx_x_x_xx________x_.___xxx_x___x_____xxxxx_(______xx_x_x_x_xxxx__x, ids, newFileNames, sourceLocations, mode, false, progress);
                // Only the store's first error is formatted into the message added to result.
                if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)moveResult)._x__x____x___x___x__xx_())
                {
                    ((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>)result).Errors.AddRange(((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<int>>)Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<int>>.__xx_x__x_xx____x_xx___x(new string[] { string.Format(Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\u0088¦©\u008D\u009BÞ¢\u0090cud~A]US{7><(", "7üÓÅá8dd\u001A"), 0, false),
                                        ((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)moveResult).Errors[0]) })).Errors);
                }
            }

            return result;
        }

        /// <summary>
        /// Exports one internal attachment to targetPath. It checks the stored file, asks the user
        /// when the target exists, then has the store copy or move from the stored path. It returns
        /// the final target path, an empty string on cancel, or a failure.
        /// </summary>
        public Results._xxx_xx__x___x_xx__xxx<string> _xxxxxxxx___xxxx_x_xx_(Model._xxx_x_x_xx___xxx____ attachment, string targetPath, Model.____xxxxx__xxx___x__x_x_ mode)
        {
            using (_xxxx_xx_______xx__xxxx_._x_x_x_xx__x_xx_x__x(null))
            {
                if (attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile || attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder)
                {
                    var currentPath = FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);
                    // The stored file must pass _xx_xx_x_x_xxxxxx_xx____ with both flags true; any
                    // other result returns a failure with a null error list.
                    if (_xx_xx_x_x_xxxxxx_xx____(currentPath, true, true) != Model._xx__x___x_x_x__x_xxx_xx.Ok)
                    {
                        return Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x((List<string>)null);
                    }
                }

                // An existing file or folder at targetPath triggers the replace, keep-both or
                // cancel prompt.
                if (System.IO.File.Exists(targetPath) || System.IO.Directory.Exists(targetPath))
                {
                    string title = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("YMJ^V'i\u0008<0\u0006/\t\u0011\u000CòÎûõÄÅÙÔÊë\u0098º®\u008D\u008D", ""), 0, false);
                    string message = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("@bsuO@\0sU//\u0014 6\u0015\u00197\u0014ìïüþýÑ\u0082çß¹¼", ""), new string[] { attachment.Name });
                    string replaceLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("O{xLHI\u001Bz*&4\u001D'\u000F\u001E\08íçöû÷ÆØ\u009Dè¤¸£·¾\u0081", ""), 0, false);
                    string cancelLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("çÃÐÔÐ¡ã\u0092²\u008E\u008Cµ\u008F\u0097uyWtLO\\^]1b\0.\u000E\u0018", "¸E)|².\u0001ý*.\u008A"), 0, false);
                    string keepBothLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("?ëèüøù\u008BêÚÖ¤\u008D·¿®\u0090¨\u009D\u0097gdfui\n`W\\0\u0005!!4", "\u001Aõ1:×pëG\u001E"), 0, false);

                    string choice = _xx__xx__xxxxx__xxxxx_xx._xx__x__x__xxxxxx___xxx(title, message, new string[] { cancelLabel, keepBothLabel, replaceLabel });
                    if (choice == replaceLabel)
                    {
                        // Replace deletes the target first, with the file helper for InternalFile
                        // and the folder helper with true otherwise; a false return stops with a
                        // message containing targetPath.
                        if (!(attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile ? Storage.__xxxxxxx__xxxxx_xxx___x.__x_x_xx____x__x_____x_x(targetPath) : Storage.__xxxxxxx__xxxxx_xxx___x.___xx_x_x_x_x__x_x_x_x__(targetPath, true)))
                        {
                            return Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x(new string[] { Unscramble("", "") + targetPath + Unscramble("W", "%\u0080§,Õ3") });
                        }
                    }
                    else if (choice == keepBothLabel)
                    {
                        // Keep both swaps targetPath for a free variant from
                        // _x_x_____x_xx____xxx_x__.
                        targetPath = FileHelper._x_x_____x_xx____xxx_x__(targetPath);
                    }
                    else
                    {
                        // Cancel returns success with an empty string.
                        return Results._xxx_xx__x___x_xx__xxx<string>._xxxxxxx_xx___x__x__xx("");
                    }
                }

                // The source is the attachment's stored path.
                var sourcePath = _xxx_x____x__xxxxx_x___._xxx_xx_xxxxxx_xxxxx_x__._xx_xxx_x__x__xx_x__x_x(attachment);

                if (attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile || attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder)
                {
                    // The store's result is not examined; the method returns targetPath whatever
                    // the store reports.
                    __xx_xx_x_x_xx________x_._xx_x___x_x___xxxx__(______xx_x_x_x_xxxx__x, ((Model.___x_xx_x__xxx__x__x___)attachment).Id, sourcePath, targetPath, mode);
                    if (attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder)
                    {
                        // An exported folder queues work for its source.
                        ____xxxxx_x__xxxxxxx_x_(attachment.SourceId, attachment.SourceType);
                    }
                }
                else
                {
                    // External attachments are refused with a message that names the type.
                    return Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x(new string[] { string.Concat(Unscramble("ÃÿîþÊÄÐ\u009B£½¤¶½\u008D\u0081\u0096\u0094v)dnn@\u000C", ""), $"{attachment.Type}") });
                }

                return Results._xxx_xx__x___x_xx__xxx<string>._xxxxxxx_xx___x__x__xx(targetPath);
            }
        }

        /// <summary>
        /// Exports many attachments into targetFolder with a single store call. Clashes are
        /// resolved per item by asking the user to skip, keep both or replace. Only internal files
        /// and folders that pass their checks are passed on with target and source paths.
        /// </summary>
        public Results._xxx_xx__x___x_xx__xxx<string> ___x_xxxxxxx___xx_xx_x__(List<Model._xxx_x_x_xx___xxx____> attachments, string targetFolder, Model.____xxxxx__xxx___x__x_x_ mode, Action<int> progress)
        {
            var result = new Results._xxx_xx__x___x_xx__xxx<string>();

            var ids = new List<Guid>();
            var targetPaths = new Dictionary<Guid, string>();
            var sourcePaths = new Dictionary<Guid, string>();

            foreach (var attachment in attachments)
            {
                // Each target is targetFolder plus the attachment's Name; the keep-both choice may
                // change it.
                var targetPath = System.IO.Path.Combine(targetFolder, attachment.Name);
                var isValid = true;

                if (attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile || attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder)
                {
                    var currentPath = FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);
                    // A failing lock check records the stored path as an error and marks the item
                    // invalid, yet the prompt below still runs for that item.
                    if (_xx_xx_x_x_xxxxxx_xx____(currentPath, true, true) != Model._xx__x___x_x_x__x_xxx_xx.Ok)
                    {
                        ((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>)result).Errors.Add(Unscramble("", "") + currentPath);
                        isValid = false;
                    }
                }

                if (System.IO.File.Exists(targetPath) || System.IO.Directory.Exists(targetPath))
                {
                    string title = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ÚÌÍßÕ¦æ\u0089¿±\u0081®\u008A\u0090r|LysBG[Z4i\u001A<(\u000F\u000F", ""), 0, false);
                    string message = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", ""), new string[] { attachment.Name });
                    string replaceLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", ""), 0, false);
                    string skipLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", ""), 0, false);
                    string keepBothLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("lFWQ+,|\u001F\t\u000B\u000B0\u0004êùåÛðÈËØÒ¡½þ\u009C»\u0080\u009C±\u0095va", "p&\u000F\u0082»@ÙåD"), 0, false);

                    // Here the first option is skip rather than cancel, so declining affects only
                    // this item and the loop moves on.
                    string choice = _xx__xx__xxxxx__xxxxx_xx._xx__x__x__xxxxxx___xxx(title, message, new string[] { skipLabel, keepBothLabel, replaceLabel });
                    if (choice == replaceLabel)
                    {
                        if (!(attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile ? Storage.__xxxxxxx__xxxxx_xxx___x.__x_x_xx____x__x_____x_x(targetPath) : Storage.__xxxxxxx__xxxxx_xxx___x.___xx_x_x_x_x__x_x_x_x__(targetPath, true)))
                        {
                            // A failed delete is logged and the item is skipped; the batch is not
                            // aborted.
                            Logger.__xxx_x_xx__xxxxxx_(Logging._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Unscramble("»ai)a<QOAT^%(t>\u001A\0\u0003\u0003\u0017ëë³ûÕÜÎÕÕ©®¼\u00ADÀ", "=kjåAF") + targetPath + Unscramble("ø", "G\u000EµËó\u0094\u001B"), System.Array.Empty<object>()), 584);
                            continue;
                        }
                    }
                    else if (choice == keepBothLabel)
                    {
                        targetPath = FileHelper._x_x_____x_xx____xxx_x__(targetPath);
                    }
                    else
                    {
                        continue;
                    }
                }

                // Only internal files and folders are exported; any other type adds an error
                // naming that type.
                if (attachment.Type != Model.__xxxx_xx_xx___xxx___xxx.InternalFile && attachment.Type != Model.__xxxx_xx_xx___xxx___xxx.InternalFolder)
                {
                    ((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>)result).Errors.Add(string.Concat(Unscramble("", ""), $"{attachment.Type}"));
                }
                else if (isValid)
                {
                    ids.Add(((Model.___x_xx_x__xxx__x__x___)attachment).Id);
                    targetPaths.Add(((Model.___x_xx_x__xxx__x__x___)attachment).Id, targetPath);
                    sourcePaths.Add(((Model.___x_xx_x__xxx__x__x___)attachment).Id, _xxx_x____x__xxxxx_x___._xxx_xx_xxxxxx_xxxxx_x__._xx_xxx_x__x__xx_x__x_x(attachment));
                }
            }

            using (_xxxx_xx_______xx__xxxx_._x_x_x_xx__x_xx_x__x(null))
            {
                // The batch call receives true, where the import batch passes false.
                var exportResult = __xx_xx_x_x_xx________x_.___xxx_x___x_____xxxxx_(______xx_x_x_x_xxxx__x, ids, targetPaths, sourcePaths, mode, true, progress);
                if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)exportResult)._x__x____x___x___x__xx_())
                {
                    ((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>)result).Errors.AddRange(((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>)Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<string>>.__xx_x__x_xx____x_xx___x(new string[] { string.Format(Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("uEL*>}\u000F\u000F\r\u0017\u0006\u0018çÿ÷ýåÕÜÚÎ", ";\u001B\u009D<\u0003ë»"), 0, false),
                                        ((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)exportResult).Errors[0]) })).Errors);
                }

                // Every InternalFolder in the input queues work, including items skipped above.
                foreach (var attachment in attachments)
                {
                    if (attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder)
                    {
                        ____xxxxx_x__xxxxxxx_x_(attachment.SourceId, attachment.SourceType);
                    }
                }

                // Returns success carrying targetFolder; the errors gathered in result are not
                // part of the returned value.
                return Results._xxx_xx__x___x_xx__xxx<string>._xxxxxxx_xx___x__x__xx(targetFolder);
            }
        }

        public string __xxxx__x_xxxxxx_x__xx(Guid sourceId)
        {
            // Supplies the folder path for the source from FileLocations._x_xxxxx__x___xx__x_____.
            return FileLocations._x_xxxxx__x___xx__x_____(sourceId);
        }

        public string _x__x_x_x__xx__xxxx__xx_()
        {
            // Returns the parent directory of that folder, computed for the store's own id.
            return System.IO.Directory.GetParent(FileLocations._x_xxxxx__x___xx__x_____(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx)).FullName;
        }

        public override string __x__xx_xxx___x_xx____xx(bool includeHidden = false)
        {
            // Resolves the attachment picked by __xxxx__x_xx_xx_x_x_x__x to its stored path, or
            // returns null when none is picked; the out flag is discarded.
            var attachment = __xxxx__x_xx_xx_x_x_x__x(includeHidden, out bool _);

            if (attachment is not null)
            {
                return FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);
            }
            return null;
        }

        protected override void _xx__xx____xxx__x___x__(string location)
        {
            // Reads the store's top-level Brain source, whose id is the store id itself. A failed
            // read does nothing.
            var result = __xx_xx_x_x_xx________x_._x_xxxx_______x________x(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, _xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, Model._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Brain);

            if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)result).__xx_x__x____xx__x_x__xx())
            {
                // Matches Location to location by exact, ordinal and case-sensitive equality. Each
                // match is passed to _x__xxx_xx_xx__xxxx_x with true, and its stored path is then
                // handed to _xxx________xx_xxx_xx___.
                foreach (var attachment in System.Linq.Enumerable.Where(result.Data.Attachments, (Model._xxx_x_x_xx___xxx____ candidate) => candidate.Location == location))
                {
                    _x__xxx_xx_xx__xxxx_x(((Model.___x_xx_x__xxx__x__x___)attachment).Id, true);

                    var filePath = FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);
                    _xxx________xx_xxx_xx___(filePath);
                }
            }
        }

        protected override void _xx_xx_xx_xx_xx____xx___(Results._xxxxx_x___xx_x___x_xx__ document, string attachmentKey, Model._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ sourceType)
        {
            // Loads the attachments, with paths, of the document's item; if the load does not
            // succeed, the method returns without acting.
            var result = _xxx____x___xxxxx_(document.Data._xx_xxx_xx__xxxxx_xxx_.Value, sourceType);

            if (!((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<List<Core._x_x_xxx__x_xxx__x_xx__>>>)result).__xx_x__x____xx__x_x__xx())
            {
                return;
            }

            foreach (var attachment in result.Item)
            {
                // Only the first attachment whose key equals attachmentKey ignoring case is passed
                // to _x__xxx_xx_xx__xxxx_x; the method stops right after it.
                if (attachment._xx_xx___xx_xx__x__x_x_.Equals(attachmentKey, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    _x__xxx_xx_xx__xxxx_x(attachment._x_x_xx____x_x_x_xx___xx, true);
                    return;
                }
            }
        }

        public override Results.___x__xxx____xxxxx_x__xx _x_x___x_x_x_xx_xxxx_x_x(string targetItemId, Search._xxx_xx_x_x_xxxxxxx___ target, Dictionary<string, Model.__xx____x__x__x_x_xxx_xx> actions, __xx__x_x___xxxxx_____x_ conflictChoice, bool flag, params string[] paths)
        {
            // When the store's _xx_x________x_____x___x flag is off and the target already has
            // attachments, the drop is refused with a message before any path is examined.
            if (!_xxx_x____x__xxxxx_x___._x_x_x___x___x_xxx_x__x_._xx_x________x_____x___x
                && System.Linq.Enumerable.Any(___xxxx__xx_x_xxx_xx__xx(target._xx_x__x_x_xxx__x_xx__xx, target.___x___x_x__xxx__x__x___, false).Item))
            {
                _xx__xx__xxxxx__xxxxx_xx._xxxx____xx__x_x___xxx__(Model.__x___x___x_x____xxx__xx.AttachmentsNotAvailable);

                return Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(new string[] { Unscramble("¥\u0083\u009D\u009D fza}@B\\]Q2>t:\u0010\u000CP\u0013\u0017öíñöÄÌ", "R¹¸\u001F,÷Õ\u0087çÕD%¿") });
            }

            var externalPaths = new List<string>();

            foreach (string path in paths)
            {
                // A path is kept as external unless it parses as an item path naming this same
                // target item, brain name and brain folder; paths pointing back into the target
                // itself are dropped.
                if (!_x_xxx___x__xxx___x__xxx.___x_x_x__x__xxx__x__(path, out string brainName, out string brainFolder, out Guid itemId, out string _)
                    || !(target._xx_x__x_x_xxx__x_xx__xx == itemId)
                    || !(_x_xxx___x__xxx___x__xxx._xx__xx_xx___x_x__xx_x__(_xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx) == brainName)
                    || !(_x_xxx___x__xxx___x__xxx.__xxx_x_xxx___x____x__x_(_xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx, ______xx_x_x_x_xxxx__x) == brainFolder))
                {
                    externalPaths.Add(path);
                }
            }

            // A non-null targetItemId marks the target as Existing, and a null one as New.
            var targetKind = targetItemId != null ? Model.__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx.Existing : Model.__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx.New;

            // The target is supplied by a lambda, so its object is only created when the drop
            // handler invokes it.
            return _xx_x_x_xxxxx_xx__x_xx__(new Drops._x_xxxxx_xx_xxx_xxx____(externalPaths, actions, conflictChoice, ___xxxx_xxxx_xx__xxx__x_, _xx__xx__xxxxx__xxxxx_xx,
                () => new Drops.__x_x___x_x____x_x___(target._xx_x__x_x_xxx__x_xx__xx, target.___x___x_x__xxx__x__x___), targetKind, targetItemId, flag));
        }

        /// <summary>
        /// Turns a drop into attachments. It refuses drops the store cannot take, probes dropped
        /// files, and shows warnings. It then walks the items with top-level folders first,
        /// creating links or internal attachments and resolving name clashes. Afterwards it removes
        /// moved source folders and announces the created attachments.
        /// </summary>
        protected override Results.___x__xxx____xxxxx_x__xx _xx_x_x_xxxxx_xx__x_xx__(Drops._x_xxxxx_xx_xxx_xxx____ drop)
        {
            List<Model._xxx_x_x_xx___xxx____> created;

            var store = _xxx_x____x__xxxxx_x___._x_x_x___x___x_xxx_x__x_;

            if (!store._xx_x________x_____x___x)
            {
                // With the flag off, files and folders are refused unless the drop holds exactly
                // one item whose target type is Brain.
                if (!(drop._x_x____x___xxx__xx_x_xx.Count == 1 && System.Linq.Enumerable.Single(drop._x_x____x___xxx__xx_x_xx)._x___x_x__x__xx_x_x___x._x__x_xxxxxx__xxx___x_x_ == Model._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Brain))
                {
                    if (System.Linq.Enumerable.Any(drop._x_x____x___xxx__xx_x_xx, (Drops._x_x_xx_xxxx___xxx_xxx__ item) => item.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.File || item.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.Folder))
                    {
                        _xx__xx__xxxxx__xxxxx_xx._xxxx____xx__x_x___xxx__(Model.__x___x___x_x____xxx__xx.FilesNotAvailable);
                        return Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(new string[] { Unscramble("\"\u0002\u001E\u001C\u00A0æúáýÀÂÜÝÑ²¾ôº\u0090\u008CÐ\u0093\u0097ulvwGM", "aÏBð#M\\") });
                    }
                }
            }

            foreach (var item in System.Linq.Enumerable.Where(drop._x_x____x___xxx__xx_x_xx, (Drops._x_x_xx_xxxx___xxx_xxx__ candidate) => candidate.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.File))
            {
                try
                {
                    // Flagged file items are probed by opening and closing them for reading; an
                    // IOException such as a sharing violation aborts the whole drop with a
                    // message.
                    if (item.___xx__xxxx_x_xx_____x_x)
                    {
                        System.IO.File.OpenRead(item._xx___x__x____xx_xxxxx__).Dispose();
                    }
                }
                catch (System.IO.IOException)
                {
                    _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "s\u0085n\u0090î%t\tlÑñ"), 0, false), Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ÓïÖÄÀ\u0097\u0085µ¼º®¢\u0089\u0092\u009Dstg{{eC]]", "Åwkí"), 1, false), new string[] { Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("]SY@T,g\u001F\u001C", "$õ\u0099kÙ9,"), 0, false) });
                    Logger._x_______xx_____x___xx(Logging._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Unscramble("", "¼VÚÂàW") + item._xx___x__x____xx_xxxxx__, System.Array.Empty<object>()), 713);
                    return Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(new string[] { Unscramble("", "lÇËSþ_§\u0085wj") + item._xx___x__x____xx_xxxxx__ });
                }
            }

            created = new List<Model._xxx_x_x_xx___xxx____>();

            using (_xxxx_xx_______xx__xxxx_._x_x_x_xx__x_xx_x__x(null))
            {
                // The next checks show warnings for problems recorded in the drop's list; only
                // this first one shows a different notice when the drop's _xxx__x__xxx_xxxx_xx_x_x
                // flag is set.
                if (System.Linq.Enumerable.Contains(drop._xxxx__xxxxx_xxxxxx__xx, __xxxxx__________x__xx__._xx_xx_x_xx__xx__x_xxxx))
                {
                    if (!drop._xxx__x__xxx_xxxx_xx_x_x)
                    {
                        _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "Ô6¢\u009DéN¬e\u0011"), 0, false), Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\u008B§®\u008C\u0098ß¾ikkPd@OT\\Z\"\05#.\u000C\u001E\u0010\ní", "ßÞØ7³\u0095"), 0, false));
                    }
                    else
                    {
                        var notification = Core.___xx_x_xx_xxx__x_xx_xxx._xx___xxx_x___x_xx_xx__x(Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("Ìâåñ×\u0082æÈ\u00AD\u008D·µ¸\u0081\u008F\u0097\u009DLiwZxJLFQ", "\ni¡t\u008F\u0088PéÙ"), 0, false), __x_x__xxx_xx_x_xx__x_x_, Core.___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Warning, Core.____x_x_x_x____x_x___xx.None);
                        _xx__xx__xxxxx__xxxxx_xx._xx__xx_xxxx_xx_x___x_x(notification);
                    }
                }

                if (System.Linq.Enumerable.Contains(drop._xxxx__xxxxx_xxxxxx__xx, __xxxxx__________x__xx__.__xxx_xxxx_____x__xxxx_x))
                {
                    _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("©\u0081\u0088m{>RlWCA{\"+*%.\r\u0005\u0015?éëë", "<~\u008A§3`[¿\u0092Êµ"), 0, false), Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", ""), 1, false));
                }

                if (System.Linq.Enumerable.Contains(drop._xxxx__xxxxx_xxxxxx__xx, __xxxxx__________x__xx__.__xx___xxx__xxx___xxx__))
                {
                    var names = new System.Text.StringBuilder();
                    // Names of unflagged file and folder items are joined, each followed by an
                    // Unscramble-produced separator, and appended to the message.
                    foreach (var item in System.Linq.Enumerable.Where(drop._x_x____x___xxx__xx_x_xx, (Drops._x_x_xx_xxxx___xxx_xxx__ candidate) => candidate.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.File || candidate.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.Folder))
                    {
                        if (!item.___xx__xxxx_x_xx_____x_x)
                        {
                            names.Append(item._x___xxxxx_x_xxx____xx + Unscramble("Õ", "ûï`\u0093k¬"));
                        }
                    }

                    _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "Þ@²\u0085yD\u00A0~}ùå$"), 0, false),
                        Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble(";÷þüè\u008FîÆÚØ\u0082¤¾½\u0085\u0095\u00A0\u0094\u0091axWaCBKQq\"2", ""), 0, new string[] { 150.ToString() }) + Unscramble("êí", "\u0085Ml¡$XíR©°ã") + names.ToString());
                }

                // When the drop's _xxx__x__xxx_xxxx_xx_x_x flag is false, the drop ends here as a
                // failure, after the warnings have been shown.
                if (!drop._xxx__x__xxx_xxxx_xx_x_x)
                {
                    return Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(new string[] { Unscramble("", "S\u0005\u000B\u007F7") });
                }

                // OrderByDescending on a bool puts true first and is stable, so top-level folders
                // come first and everything else keeps its order. Example: file a, folder B,
                // nested c, folder D become B, D, a, c.
                foreach (var item in System.Linq.Enumerable.OrderByDescending(drop._x_x____x___xxx__xx_x_xx, (Drops._x_x_xx_xxxx___xxx_xxx__ candidate) => !candidate.__xx_x_x___xx__x_x__xx_ && candidate.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.Folder))
                {
                    // Items marked by earlier steps, such as children of a skipped folder, are
                    // passed over.
                    if (item._xxx__xxx_x_x_xx_x___xx)
                    {
                        continue;
                    }

                    Model.__xx____x__x__x_x_xxx_xx action;
                    // The action is looked up by path, then by a variant with one
                    // Unscramble-produced substring replaced; a path found under neither throws
                    // with the path and the first key.
                    if (drop._xxxxx__xx__xxxxxxx_x___.ContainsKey(item._xx___x__x____xx_xxxxx__))
                    {
                        action = drop._xxxxx__xx__xxxxxxx_x___[item._xx___x__x____xx_xxxxx__];
                    }
                    else
                    {
                        var alternativePath = item._xx___x__x____xx_xxxxx__.Replace(Unscramble("%", ""), Unscramble("Ù6;", "ô\u0006¼EøÓ\u0095"));
                        if (drop._xxxxx__xx__xxxxxxx_x___.ContainsKey(alternativePath))
                        {
                            action = drop._xxxxx__xx__xxxxxxx_x___[alternativePath];
                        }
                        else
                        {
                            throw new System.Exception(Unscramble("ÑãêÄÏÛ×¤¦»\u0092´\u0097\u009B\u009D\u008Ah|fys`BQM`.=u1\n\u0019\u0002\u0011\u0011á\u00ADÿþÛ\u0089Ð", "\u0080ßËdÌ\u008Ft") + item._xx___x__x____xx_xxxxx__ + Unscramble("è¯»½ÂÂÀÊ´ç¥°¥Ã\u0083\u0082Ø`", "TÆ#J\u000C¶²Û") + System.Linq.Enumerable.FirstOrDefault(drop._xxxxx__xx__xxxxxxx_x___.Keys) + Unscramble("\u0091", "ÓN\u0017¸àp\u000EÈ"));
                        }
                    }

                    // URLs and items whose action is Link become links and skip the clash and file
                    // handling below.
                    if (item.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.Url || action == Model.__xx____x__x__x_x_xxx_xx.Link)
                    {
                        // The parent id comes from one of two target fields, chosen by the
                        // target's __xx____xx_____x__x_xx flag.
                        var parentId = item._x___x_x__x__xx_x_x___x.__xx____xx_____x__x_xx ? item._x___x_x__x__xx_x_x___x._xxxx__xx__x___x______x : item._x___x_x__x__xx_x_x___x.__x___xx__xx_x_xxxxx_xx_;
                        var linkResult = _xxxx_xx_xx_x____x__xx_x(item._xx____x_xxx___xxxxx____, item._xx___x__x____xx_xxxxx__, item._x___x_x__x__xx_x_x___x._x__x_xxxxxx__xxx___x_x_, parentId, item.__xxx_x_xxx_xx__xxx_x__, item._x___x_x__x__xx_x_x___x.__xx____xx_____x__x_xx, drop._xxxx_xx_xxx__x_xx_xx, item.__x_x_x__x_x_xx___x_x_);
                        if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)linkResult).__xx_x__x____xx__x_x__xx())
                        {
                            // The current selection is saved, both selection holders are pointed
                            // at the new link's source, and the saved selection is restored if one
                            // existed; the refresh call runs in either case.
                            Guid? previousSelection = __xx___x_xxxx__x_x_x__x_._____x_xxxxx__x__x_xxx();
                            created.AddRange(linkResult.Data.Attachments);
                            __xx___x_xxxx__x_x_x__x_._x___x_x_x_x_x_xxx__(linkResult.Data.Attachments[0].SourceId);
                            __x___xx_xxx__xx_xxx_x_._x___x_x__x__x_xxxxx____(linkResult.Data.Attachments[0].SourceId);
                            if (previousSelection.HasValue)
                            {
                                __xx___x_xxxx__x_x_x__x_._x___x_x_x_x_x_xxx__(previousSelection.Value);
                                __x___xx_xxx__xx_xxx_x_._x___x_x__x__x_xxxxx____(previousSelection.Value);
                            }
                            _xx_xx__xx___xxxxxx_xx_x.__x_x_xx_x_______x______(true);
                        }
                        else
                        {
                            // A failed link only marks the item so later steps pass it over; no
                            // error is returned.
                            item._xxx__xxx_x_x_xx_x___xx = true;
                        }
                        continue;
                    }

                    // Clash handling applies only to top-level items with a non-Link action whose
                    // target __xx____xx_____x__x_xx flag is off.
                    if (!item.__xx_x_x___xx__x_x__xx_ && !item._x___x_x__x__xx_x_x___x.__xx____xx_____x__x_xx && action != Model.__xx____x__x__x_x_xxx_xx.Link)
                    {
                        Guid existingId;
                        string existingPath = null;
                        var siblingsResult = ___xxxx__xx_x_xxx_xx__xx(item._x___x_x__x__xx_x_x___x.__x___xx__xx_x_xxxxx_xx_, item._x___x_x__x__xx_x_x___x._x__x_xxxxxx__xxx___x_x_, false);
                        if (((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<List<Model._xxx_x_x_xx___xxx____>>>)siblingsResult)._x__x____x___x___x__xx_())
                        {
                            return Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(((Results.__xx_x_xx__x_xxx_x_x____<Results._xxx_xx__x___x_xx__xxx<List<Model._xxx_x_x_xx___xxx____>>>)siblingsResult).Errors);
                        }

                        // Compares the internal files and folders of the target source by
                        // lowercased name; SingleOrDefault throws if two match.
                        var existing = System.Linq.Enumerable.SingleOrDefault(siblingsResult.Item, (Model._xxx_x_x_xx___xxx____ sibling) => (sibling.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile || sibling.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder) && sibling.Name.ToLower() == item._xx__x_xx_xx_____xxxx__x.ToLower());
                        if (existing is not null)
                        {
                            existingId = ((Model.___x_xx_x__xxx__x__x___)existing).Id;
                            existingPath = FileLocations._xx_xxx_x__x__xx_x__x_x(existing);
                        }
                        else
                        {
                            existingId = Guid.Empty;
                        }

                        if (!string.IsNullOrEmpty(existingPath))
                        {
                            // A choice stored in the drop is used as is; only the default value
                            // leads to the prompt, so a choice carried by the drop applies to
                            // every clash.
                            __xx__x_x___xxxxx_____x_ choice = drop._____x__x_x__x__x_x_x_x;
                            if (choice == default(__xx__x_x___xxxxx_____x_))
                            {
                                string title = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\u0080¢³µ\u008F\u0080À³\u0095hnWaITZvS-,=1<\u0012C \u0012öåõ", "ÅÇ\u001B\u001Cïb\u0091"), 0, false);
                                string message = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\u008B¿¼\u0088\u0084\u0095×GacsX\\BAM\u0003( 30\n\t\u0005V+ãõà", "\u000BîÂ\u0013ï]UÏ\u000C\\"), new string[] { item._xx____x_xxx___xxxxx____ });
                                string replaceLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("´\u009E\u009Fjbs5d@\\R{=% .\"\u0007\u0001\u0010\u0011íèæ·òÂÞÙÝ\u00A0¯", "qY\u0004\"g*xä%"), 0, false);
                                string skipLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ÒôÅÇÝÞî\u0081§¹¹¦\u0092\u0098\u008BtDa{zOCRL\u0011\u00159;+", "\u008A\u0081-]ú³NV"), 0, false);
                                string keepBothLabel = Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("", "VÝV v\u001F_÷AÁ)"), 0, false);

                                string answer = _xx__xx__xxxxx__xxxxx_xx._xx__x__x__xxxxxx___xxx(title, message, new string[] { skipLabel, keepBothLabel, replaceLabel });
                                if (answer == replaceLabel)
                                {
                                    choice = __xx__x_x___xxxxx_____x_._x______xx__x_x__x__xxxx;
                                }
                                else if (answer == keepBothLabel)
                                {
                                    choice = __xx__x_x___xxxxx_____x_.__xx_xx__x_x_xxx_xx_xxx;
                                }
                                else
                                {
                                    choice = __xx__x_x___xxxxx_____x_._x__x__xx_x_x__x_x_x_xx_;
                                }
                            }

                            if (choice == __xx__x_x___xxxxx_____x_._x______xx__x_x__x__xxxx)
                            {
                                // Replace removes the existing sibling first; a failed removal
                                // ends the drop with its errors.
                                var deleteResult = _x__xxx_xx_xx__xxxx_x(existingId, true);
                                if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)deleteResult)._x__x____x___x___x__xx_())
                                {
                                    return Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)deleteResult).Errors);
                                }
                            }
                            else if (choice == __xx__x_x___xxxxx_____x_.__xx_xx__x_x_xxx_xx_xxx)
                            {
                                // Keep both takes the file-name part of a free variant of the
                                // existing path.
                                var uniqueName = System.IO.Path.GetFileName(FileHelper._x_x_____x_xx____xxx_x__(existingPath));
                                if (item.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.Folder)
                                {
                                    // Children are renamed first because the filter compares
                                    // against the item's old relative path. Example: with old name
                                    // Docs and uniqueName U, child Docs\a.txt becomes U\a.txt.
                                    foreach (var child in System.Linq.Enumerable.Where(drop._x_x____x___xxx__xx_x_xx, (Drops._x_x_xx_xxxx___xxx_xxx__ candidate) => candidate.__xx_x_x___xx__x_x__xx_ && candidate._x___xxxxx_x_xxx____xx.StartsWith(item._x___xxxxx_x_xxx____xx)))
                                    {
                                        child._x___xxxxx_x_xxx____xx = uniqueName + child._x___xxxxx_x_xxx____xx.Substring(item._x___xxxxx_x_xxx____xx.Length);
                                    }
                                }
                                item._x___xxxxx_x_xxx____xx = uniqueName;
                                item._xx____x_xxx___xxxxx____ = uniqueName;
                            }
                            else
                            {
                                // Skip marks the folder's nested items and the item itself, so
                                // none of them is added.
                                if (item.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.Folder)
                                {
                                    foreach (var child in System.Linq.Enumerable.Where(drop._x_x____x___xxx__xx_x_xx, (Drops._x_x_xx_xxxx___xxx_xxx__ candidate) => candidate.__xx_x_x___xx__x_x__xx_ && candidate._x___xxxxx_x_xxx____xx.StartsWith(item._x___xxxxx_x_xxx____xx)))
                                    {
                                        child._xxx__xxx_x_x_xx_x___xx = true;
                                    }
                                }
                                item._xxx__xxx_x_x_xx_x___xx = true;
                                continue;
                            }
                        }
                    }

                    // The item's own step must succeed before an attachment is created; a false
                    // return aborts the drop, and attachments created before it stay.
                    if (!item._xxxxx_x_xx_____x_xx_(this, _xx_____xx___xxxx__xxx_x._x____x_xx_x__x_xx_xx_x))
                    {
                        return Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>.__xx_x__x_xx____x_xx___x(new string[] { Unscramble("", "\u0019\u0095Ç_÷") });
                    }

                    Model.__xxxx_xx_xx___xxx___xxx type;
                    // Nested items become NestedFile or NestedFolder, and top-level ones
                    // InternalFile or InternalFolder.
                    if (item.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.File)
                    {
                        type = item.__xx_x_x___xx__x_x__xx_ ? Model.__xxxx_xx_xx___xxx___xxx.NestedFile : Model.__xxxx_xx_xx___xxx___xxx.InternalFile;
                    }
                    else
                    {
                        type = item.__xx_x_x___xx__x_x__xx_ ? Model.__xxxx_xx_xx___xxx___xxx.NestedFolder : Model.__xxxx_xx_xx___xxx___xxx.InternalFolder;
                    }

                    // The new attachment takes the store's value minus one, so it sorts ahead of
                    // it in Position order: a value of 5 gives 4.
                    double position = __xx_xx_x_x_xx________x_.____xx_x__xx_xxxx_xx___x(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, item._x___x_x__x__xx_x_x___x.__x___xx__xx_x_xxxxx_xx_, item._x___x_x__x__xx_x_x___x._x__x_xxxxxx__xxx___x_x_).Item - 1d;

                    var attachment = new Model._xxx_x_x_xx___xxx____(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, item._x___x_x__x__xx_x_x___x.__x___xx__xx_x_xxxxx_xx_, item._x___x_x__x__xx_x_x___x._x__x_xxxxxx__xxx___x_x_, item._xx__x_xx_xx_____xxxx__x, item._x___xxxxx_x_xxx____xx, item.__xx_xxx_xxxxxx_xxx_, new DateTime?(item._xxxx_x_x___xxx_x__x___), type, position);

                    Results.___x__xxx____xxxxx_x__xx addResult;
                    if (item.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.File)
                    {
                        // The source file stays open only while the store reads it; the using
                        // block closes it before the Move clean-up below.
                        using (System.IO.FileStream stream = System.IO.File.OpenRead(item._xx___x__x____xx_xxxxx__))
                        {
                            addResult = __xx_xx_x_x_xx________x_.___x____x_xx_x___xxxxx_(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, attachment, true, action, stream, item._xx___x__x____xx_xxxxx__);
                        }

                        // For Move, the stored copy takes the source's creation, write and access
                        // times before the source is deleted, so those times survive the move.
                        if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)addResult).__xx_x__x____xx__x_x__xx() && action == Model.__xx____x__x__x_x_xxx_xx.Move)
                        {
                            var storedPath = FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);
                            System.IO.File.SetCreationTime(storedPath, System.IO.File.GetCreationTime(item._xx___x__x____xx_xxxxx__));
                            System.IO.File.SetLastWriteTime(storedPath, System.IO.File.GetLastWriteTime(item._xx___x__x____xx_xxxxx__));
                            System.IO.File.SetLastAccessTime(storedPath, System.IO.File.GetLastAccessTime(item._xx___x__x____xx_xxxxx__));

                            // A failed delete does not undo the add; the user is told only if the
                            // source still exists, and the error is logged in every case.
                            try
                            {
                                System.IO.File.Delete(item._xx___x__x____xx_xxxxx__);
                            }
                            catch (System.Exception ex)
                            {
                                if (System.IO.File.Exists(item._xx___x__x____xx_xxxxx__))
                                {
                                    _xx__xx__xxxxx__xxxxx_xx._x__x_xxx__xx_x_x__xx_(Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("hFI-;~\0?\u0017\u0002\u001A\u0014æÜæâñÁ", "äò2#C\u0014(Arõ"), 0, false), Core._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("\\RUAG\u0012\0%!1:\u0002$\u001A\u0008öìñóÑÃáÜÌ¤¬\u0089¿±\u0081¦\u0093\u0080cmCy~ONV", "\u0012\u0012è\u000C"), 0, false));
                                }
                                Logger.__xxx_x_xx__xxxxxx_(Logging._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(string.Concat(Unscramble("ûÛÙ»º´»«\u0083\u0089Ô\u009E{ithkOBZ\u001B5!9;;E\u0008\u0016\u0016äüæøú\u0084", "Hí3E^e¿"), item._xx___x__x____xx_xxxxx__, Unscramble("ôõ", "\u0080\u009A´þ"), $"{ex}"), System.Array.Empty<object>()), 909);
                            }

                            // Both members are checked for null, then notified with false and a
                            // set holding the one source id.
                            if (_xx_xx__xx___xxxxxx_xx_x != null && _xx_xx__xx___xxxxxx_xx_x.______xx__xxxx_______xxx != null)
                            {
                                var sourceIds = new HashSet<Guid>();
                                sourceIds.Add(attachment.SourceId);
                                _xx_xx__xx___xxxxxx_xx_x.______xx__xxxx_______xxx._x___x__xxxx_x__x_____xx(false, sourceIds);
                            }
                        }
                    }
                    else
                    {
                        // Folders and other non-file items are added with a null stream and their
                        // source path.
                        addResult = __xx_xx_x_x_xx________x_.___x____x_xx_x___xxxxx_(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, attachment, true, action, null, item._xx___x__x____xx_xxxxx__);
                    }

                    if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)addResult).__xx_x__x____xx__x_x__xx())
                    {
                        created.AddRange(addResult.Data.Attachments);
                    }
                    else
                    {
                        // The first failed add ends the drop with that result; attachments created
                        // earlier stay.
                        return addResult;
                    }
                }

                // After all adds, top-level Move folders that were not skipped are deleted with
                // their contents; the indexer expects each folder path to be a key in the action
                // table.
                foreach (var folder in System.Linq.Enumerable.Where(drop._x_x____x___xxx__xx_x_xx, (Drops._x_x_xx_xxxx___xxx_xxx__ candidate) => candidate.__xxx_x_xxx_xx__xxx_x__ == Model.__xx__xx_xxxx_xx___x_x.Folder && !candidate.__xx_x_x___xx__x_x__xx_ && !candidate._xxx__xxx_x_x_xx_x___xx && drop._xxxxx__xx__xxxxxxx_x___[candidate._xx___x__x____xx_xxxxx__] == Model.__xx____x__x__x_x_xxx_xx.Move))
                {
                    System.IO.Directory.Delete(folder._xx___x__x____xx_xxxxx__, true);
                }
            }

            // Runs only when the drop held items; the first item's target flag decides whether
            // each distinct source of the created attachments is passed to
            // _x__x_x__xx____xxx__x_xx.
            if (System.Linq.Enumerable.Any(drop._x_x____x___xxx__xx_x_xx))
            {
                if (System.Linq.Enumerable.First(drop._x_x____x___xxx__xx_x_xx)._x___x_x__x__xx_x_x___x.__xx____xx_____x__x_xx)
                {
                    foreach (Guid sourceId in System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(created, (Model._xxx_x_x_xx___xxx____ attachment) => attachment.SourceId)))
                    {
                        _x__x_x__xx____xxx__x_xx(sourceId);
                    }
                }
                // Raises a change carrying the created list, which is empty if every item was
                // skipped.
                _x__xxxxxxx__x_xxx___xx_(new ___xx_xxxx_x_xx__x_x_() { __xx___xxx__x__x____xxx = _xxx__x_x_x_______x_xx._____xxxx_xxx__x___x___x, _x_xxxxx_x__x_x___x_x__x = created });
            }

            // The static handler, if set, receives this and the drop before the success result
            // with the created list is returned.
            _xxx_x_xx_xxxx_x_xxxxxx._xx_xx_x__x_xx_x_x_x_xx?.Invoke(this, drop);

            return Results.___x__xxx____xxxxx_x__xx.___x_x_x_x_x_xxx__xx_xxx(created);
        }

        /// <summary>
        /// Loads one thought's file and folder attachments before the store call. Each internal
        /// attachment that exists as a file is made writable and must pass _xx_xx_x_x_xxxxxx_xx____
        /// with false, true. A failed load or the first non-Ok result returns a failure with a null
        /// error list.
        /// </summary>
        public override Results._x_xx_x__x___x___x_xx_ ___xx_xxxx_____xx____x_(Guid thoughtId)
        {
            using (_xxxx_xx_______xx__xxxx_._x_x_x_xx__x_xx_x__x(null))
            {
                var result = __xx_xx_x_x_xx________x_._x_xxxx_______x________x(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, thoughtId, Model._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Thought);

                if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)result)._x__x____x___x___x__xx_())
                {
                    return Results.__xx_x_xx__x_xxx_x_x____<Results._x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x((List<string>)null);
                }

                foreach (var attachment in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(result.Data.Attachments, (Model._xxx_x_x_xx___xxx____ candidate) => candidate.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile || candidate.Type == Model.__xxxx_xx_xx___xxx___xxx.ExternalFile || candidate.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder || candidate.Type == Model.__xxxx_xx_xx___xxx___xxx.ExternalFolder)))
                {
                    // External attachments pass the filter but get no check, and internal folders
                    // fail File.Exists below, so only internal files are checked.
                    if (attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile || attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder)
                    {
                        var filePath = FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);
                        if (System.IO.File.Exists(filePath))
                        {
                            var fileInfo = new System.IO.FileInfo(filePath);
                            // The read-only flag is cleared before the check and stays cleared
                            // even if the check then fails.
                            fileInfo.IsReadOnly = false;
                            if (_xx_xx_x_x_xxxxxx_xx____(filePath, false, true) != Model._xx__x___x_x_x__x_xxx_xx.Ok)
                            {
                                return Results.__xx_x_xx__x_xxx_x_x____<Results._x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x((List<string>)null);
                            }
                        }
                    }
                }

                // The single id goes in a one-element list, so single and batch versions use the
                // same store call.
                return __xx_xx_x_x_xx________x_._xxxxx____xxxxx_xx_x___x(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, new List<Guid>() { thoughtId });
            }
        }

        /// <summary>
        /// Applies the single-thought checks to each id in order; any failed load or check returns
        /// before the store call, so no thought is passed on unless every one passes.
        /// </summary>
        public override Results._x_xx_x__x___x___x_xx_ _xx___________xx_x_xxxx(List<Guid> thoughtIds)
        {
            using (_xxxx_xx_______xx__xxxx_._x_x_x_xx__x_xx_x__x(null))
            {
                foreach (var thoughtId in thoughtIds)
                {
                    var result = __xx_xx_x_x_xx________x_._x_xxxx_______x________x(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, thoughtId, Model._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Thought);

                    if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)result)._x__x____x___x___x__xx_())
                    {
                        return Results.__xx_x_xx__x_xxx_x_x____<Results._x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x((List<string>)null);
                    }

                    foreach (var attachment in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(result.Data.Attachments, (Model._xxx_x_x_xx___xxx____ candidate) => candidate.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile || candidate.Type == Model.__xxxx_xx_xx___xxx___xxx.ExternalFile || candidate.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder || candidate.Type == Model.__xxxx_xx_xx___xxx___xxx.ExternalFolder)))
                    {
                        if (attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFile || attachment.Type == Model.__xxxx_xx_xx___xxx___xxx.InternalFolder)
                        {
                            var filePath = FileLocations._xx_xxx_x__x__xx_x__x_x(attachment);
                            if (System.IO.File.Exists(filePath))
                            {
                                var fileInfo = new System.IO.FileInfo(filePath);
                                fileInfo.IsReadOnly = false;
                                if (_xx_xx_x_x_xxxxxx_xx____(filePath, false, true) != Model._xx__x___x_x_x__x_xxx_xx.Ok)
                                {
                                    return Results.__xx_x_xx__x_xxx_x_x____<Results._x_xx_x__x___x___x_xx_>.__xx_x__x_xx____x_xx___x((List<string>)null);
                                }
                            }
                        }
                    }
                }

                return __xx_xx_x_x_xx________x_._xxxxx____xxxxx_xx_x___x(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, thoughtIds);
            }
        }

        /// <summary>
        /// Tracks one attachment of the current thought, the first whose Name begins with a fixed
        /// prefix. When that attachment changes, or when force is set, it stores the new one,
        /// notifies the editor host, and passes on the stored path of the attachment being left.
        /// </summary>
        protected override void ___xxx_x__xx__xx_____x(bool force)
        {
            Model._xxx_x_x_xx___xxx____ previous = null;
            Model._xxx_x_x_xx___xxx____ current = null;

            // A lookup happens only when the nullable id has a value; otherwise current stays null
            // and the else branch may clear the stored attachment.
            if (_x____xxxx_xxx___._x___xxxx_____x_x_x_xx__.HasValue)
            {
                var result = __xx_xx_x_x_xx________x_._x__xxxxx_______xxxx_x__(_xxx_x____x__xxxxx_x___.__xxxxxxx_x__x___x_xxxxx, _x____xxxx_xxx___._x___xxxx_____x_x_x_xx__.Value, Model._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Thought);

                if (((Results.__xx_x_xx__x_xxx_x_x____<Results.___x__xxx____xxxxx_x__xx>)result).__xx_x__x____xx__x_x__xx())
                {
                    // Picks the first attachment whose Name starts with an Unscramble-produced
                    // prefix; a null Name counts as no match through ?? false.
                    current = System.Linq.Enumerable.FirstOrDefault(result.Data.Attachments, (Model._xxx_x_x_xx___xxx____ attachment) => attachment.Name?.StartsWith(Unscramble("õèüûîÄÜÖÈï", "")) ?? false);
                }
            }

            if (current is not null)
            {
                // ReferenceEquals means a newly loaded but equal object counts as a change, and
                // force runs the switch even when the reference is the same.
                if (!ReferenceEquals(current, _xx__xx_xxx_xxx_x__xxx_) || force)
                {
                    // With no stored attachment, the fallback from __xxxx__x_xx_xx_x_x_x__x
                    // becomes previous, so its path is still reported below.
                    previous = _xx__xx_xxx_xxx_x__xxx_ ?? __xxxx__x_xx_xx_x_x_x__x(false, out bool _);
                    _xx__xx_xxx_xxx_x__xxx_ = current;
                    _xx_xx__xx___xxxxxx_xx_x._x_xx_x_x_xx______xx__x_(false);
                }
            }
            else if (_xx__xx_xxx_xxx_x__xxx_ is not null)
            {
                // No current match clears the stored attachment and notifies with false.
                previous = _xx__xx_xxx_xxx_x__xxx_;
                _xx__xx_xxx_xxx_x__xxx_ = null;
                _xx_xx__xx___xxxxxx_xx_x._x_xx_x_x_xx______xx__x_(false);
            }

            if (previous is not null)
            {
                // The stored path of the attachment being replaced or cleared is passed on; when
                // nothing changed, previous is null and no call is made.
                _xx_xx__xx___xxxxxx_xx_x._xxx_x_xx____xxxx_xxxx__(FileLocations._xx_xxx_x__x__xx_x__x_x(previous));
            }
        }

        protected override string ___x_xx_xx__x_xxx_____x(Guid attachmentId)
        {
            // Resolves a path from the attachment id alone through
            // FileLocations._x__x_x_x_xx_x_xx__x__x_.
            return FileLocations._x__x_x_x_xx_x_xx__x__x_(attachmentId);
        }

        public async System.Threading.Tasks.Task<List<Core._x_xx_xx_x_xxx__xx_xx_x_>> ______x_x_x_x__x_xxx_x__(string query, int maxResults, Model._xxxxxxx__xxx_xxxx_xx__x options, Action<List<Core._x_xx_xx_x_xxx__xx_xx_x_>> onResults, System.Threading.CancellationTokenSource cancellation)
        {
            // Delegates to the searcher with this instance and a final null argument, returning
            // only the result list; onResults and cancellation are forwarded unchanged.
            return (await _x_xxxxxx_xx__xx___x__x.__xxx__x_x____x____xxx_(query, maxResults, this, onResults, cancellation, options, null))._x_x_x_xxx_xxxx__x_x_xx;
        }

        public async System.Threading.Tasks.Task<List<Core._x_xx_xx_x_xxx__xx_xx_x_>> _xxx__xx_x_x____xx__xxx_(string query, int maxResults, List<Guid> itemIds, Model._xxxxxxx__xxx_xxxx_xx__x options, Action<List<Core._x_xx_xx_x_xxx__xx_xx_x_>> onResults, System.Threading.CancellationTokenSource cancellation)
        {
            // Limits the search to itemIds within the store identified by
            // _x__x_x____xxxx_xxx_x_xx, returning only the result list.
            return (await _x_xxxxxx_xx__xx___x__x._x_xxx___xx_x_xx__x___xx(query, maxResults, _xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx, itemIds, onResults, cancellation, options, null))._x_x_x_xxx_xxxx__x_x_xx;
        }

        /// <summary>
        /// Static logger shared by all instances and named by an Unscramble-produced string;
        /// Unscramble is static, so this initializer can call it.
        /// </summary>
        protected static readonly Logging.ILogger Logger = Logging._x__xx_xx_x_xx___x_x_x_.GetLogger(Unscramble("øÛß\u0083º®¿³Ê¨\u009E\u0090df{8YAXYM/7\u000C'=\n\u00042\u0017\u0011òèìï", "ú\u0002KdÞ"));
    }
}
