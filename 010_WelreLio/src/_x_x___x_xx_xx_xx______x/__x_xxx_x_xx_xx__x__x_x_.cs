/*
 * Manages the files behind thought and brain attachments. It turns attachment records into view
 * objects that carry a resolved file path, and it copies, imports and exports attachment files,
 * asking the user through the dialog service when a target name is already taken. For note content
 * it copies images the note refers to, deletes note-folder files the content no longer mentions,
 * and can prepend a UTF-8 byte order mark to attachment files. It also runs add-attachment
 * requests task by task. Nearly every method goes through PathResolver, which reads from
 * `__x____x__xx_x_xx_xx__x`, so that inherited value must be set before these methods run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio._x_x___x_xx_xx_xx______x._x___xx_xx___x_x_x_xx_;
using WelreLio._x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_;
using WelreLio._x_x___x_xx_xx_xx______x._xxxx_xx_x___xxxx___x;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_;

namespace WelreLio._x_x___x_xx_xx_xx______x
{
    /// <summary>
    /// Most work is delegated to inherited members: the data layer `_xx_xxx__x_xxxxxx__x_x__`, the
    /// dialog service `_xxxxx__xxxxxx_x__x_x_x`, the sibling query `_xx__xx___xx__xxxxx__x__` and
    /// the removal call `___x___xx_x_x____x__xx__`. Results travel back as result wrappers, and
    /// callers test them with `___x___xx_x_x_xx_xxxxx__` (has errors) or `_x_xx_x__xx_xxx__xx_x`
    /// (success).
    /// </summary>
    public class __x_xxx_x_xx_xx__x__x_x_ : __xxxxx_xxx__x_x_xxx_xxx
    {
        /// <summary>
        /// Set once in the constructor and read only by the `___x_xxxx_____xx__x_x_x_` override,
        /// which hands folder refreshing to this object.
        /// </summary>
        private readonly __xxxx_xx__xx_xx_xxx_xxx _folderRefresher;

        /// <summary>
        /// Evaluates to null when `__x____x__xx_x_xx_xx__x` is null. Callers dereference it with a
        /// plain member access, so each of them needs that value to be present.
        /// </summary>
        private _xx_x___xxx__xx__xx__? PathResolver
        {
            get { return __x____x__xx_x_xx_xx__x?.__x__xx__xx_x_xxxx_xxx_; }
        }

        /// <summary>
        /// The three bytes of the UTF-8 byte order mark. `_xxx____x_____xx_xxxxxx` compares only
        /// the first of them to decide whether a file needs the mark.
        /// </summary>
        private readonly byte[] _utf8Bom = new byte[]
        {
            0xEF, 0xBB, 0xBF // UTF-8 BOM
        };

        /// <summary>
        /// Passes every dependency except folderRefresher on to the base class, and keeps
        /// folderRefresher for itself.
        /// </summary>
        public __x_xxx_x_xx_xx__x__x_x_(_x_xx___x_x_xx__xx__x__ dialogService,
            ___x__xxx_x____x__ configuration, IClientLogic clientLogic,
            WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x.ISyncDataStore syncDataStore,
            WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx_x__xxx_x_xx__x__xx_ attachmentProcessor,
            _xxx__x_x_xx_x_xx__xxx_x synchronizer,
            _xxxx_xx__xxx____xx_x___ clientEvents,
            ___x_x_x_______xx_xx____ thoughtCache,
            __xxxx_xx__xx_xx_xxx_xxx folderRefresher,
            ____xxxxx_xx___xxxx__ linkResolver,
            WelreLio.____xx__x__x__x__x._x_______x________x___ brainRepository,
            WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.IBrainFilePathResolverFactory filePathResolverFactory,
            WelreLio._xxxx_x_xx__xxx_xx__xx_x.ISearcher searcher,
            WelreLio.____xx__x__x__x__x._xxx_x___x__xxxx___xxx__.____xxxx_xx____x____xxx undoManager,
            ___x___x_x__xxxxx_xxxx notificationCenter,
            IActivationPreventer activationPreventer) :
            base(dialogService, configuration, clientLogic, syncDataStore,
                attachmentProcessor, synchronizer, clientEvents, thoughtCache,
                brainRepository, undoManager, notificationCenter, linkResolver,
                filePathResolverFactory, searcher, activationPreventer)
        {
            _folderRefresher = folderRefresher;
        }

        /// <summary>
        /// Turns an encoded literal back into text by XOR-ing each char with a mask. Applying the
        /// same key twice restores the input. The key must have at least four chars, or the
        /// indexing throws IndexOutOfRangeException.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The seed is the sum of the first four key chars, cast to char, so it wraps at 65536.
            // For example, key chars with codes 1, 2, 3 and 4 give seed 10.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 0xFF));
            return new string(chars);
        }

        /// <summary>
        /// Sets up per-brain state when a brain is opened. It creates fresh instances of two helper
        /// objects (the second receives this manager), runs `__xxxx___x_x__xxx___x__`, logs the
        /// brain, and derives `__x___xxx_xx_x_xx_x____x` from it. It then calls
        /// `___xx_x_xxxxxx_x__xxxx_x` only when a brain setting is on and the needed value is
        /// present, and finally notifies `_____xxx__xxx____xx_x_x`, if set, with isNewBrain. The
        /// notification comes after all fields are assigned.
        /// </summary>
        protected override void __x___xx____xx__x__xx_x(___x__x_x_xx__x___x brain,
            string? password = null, bool isNewBrain = false)
        {
            __x__xx__xxx__x_xxx__x = new __xx___xxxx___x___x__x();
            __xxxxx_xx_xx_x_xx___x__ = new _x_x_xx_xxxxxxxxxx__x_xx(this);
            __xxxx___x_x__xxx___x__();
            // The log message is formatted from a decoded template, the field
            // `___xxxx_xxxx_xxx_x_xx__x`, a value of the brain and `____xx_xx_xx_xx__xx__x_x`.
            ___xxx__xxx___x__xx_xxx_._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode(
                    "fXT0\"35\t\u001D\u0007\u001B\u001B£ÈãùöÈîÛÕ¶¬¨£ö\u009EÜ\u008EÓ\"KbvwKeW\u0012:y2\u007F}1\u0018\u0013\u001EåÄáûèÆÒÅ\u0090Äô°ý",
                    "²úL5\u0084/\u0003"),
                ___xxxx_xxxx_xxx_x_xx__x, brain._xxx_xx_x_xxx__xx___x_, ____xx_xx_xx_xx__xx__x_x));
            __x___xxx_xx_x_xx_x____x = ____xxxxx_xx_x__x__xx__x._xxx_xx___xxx__x__x___xx(brain);
            if (brain.__xx__xxxx___xx__xx__x_x._xxxx_xx_xx___xx___x_x__ && brain._____xx_____x__xxxx_x__ != null)
                ___xx_x_xxxxxx_x__xxxx_x(brain._____xx_____x__xxxx_x__);
            _____xxx__xxx____xx_x_x?._xx_xxx_xxx_x___xx______(this, isNewBrain);
        }

        /// <summary>
        /// Loads a source's attachments through the inherited `_xx__xx___xx__xxxxx__x__` (third
        /// argument true) and converts them into views. On failure the error result is re-cast into
        /// the list-of-views result type, so callers see the original errors.
        /// </summary>
        public _x_xx__x_xx_xxxx_x__xxxx<List<___xxxx____xx__x____x_x_>> __x___x_xx_x___x___xx_x_(Guid sourceId, AttachmentEntity._x__x__xx_x_x___xxxx__ sourceType)
        {
            var attachmentsResult = _xx__xx___xx__xxxxx__x__(sourceId, sourceType, true);
            if (attachmentsResult.___x___xx_x_x_xx_xxxxx__())
                return attachmentsResult.__x____x__xxx_x__x__xxx_<_x_xx__x_xx_xxxx_x__xxxx<List<___xxxx____xx__x____x_x_>>>();
            return _x_xx__x_xx_xxxx_x__xxxx<List<___xxxx____xx__x____x_x_>>.___x_______x__xxx__xxx_x(_xxx___x__x_xxxx__x_x(attachmentsResult.Item));
        }

        /// <summary>
        /// Returns the views whose paths lie under folderPath, excluding the folder itself. A
        /// failed query gives an empty list and drops the errors.
        /// </summary>
        public List<___xxxx____xx__x____x_x_> _x_x___x___x_x___x__xx_(Guid sourceId,
            AttachmentEntity._x__x__xx_x_x___xxxx__ sourceType, string folderPath)
        {
            var result = _xx_xxx__x_xxxxxx__x_x__.__x_x____x__xxxxxxx_x_x_(_x___x_xx___x_x__xx___x_, sourceId,
                sourceType);

            if (result.___x___xx_x_x_xx_xxxxx__()) return new List<___xxxx____xx__x____x_x_>();

            // Sorts by Position first and by Name only to break ties, so the returned order
            // matches the stored order.
            var attachments = result.Data.Attachments
                .OrderBy(attachment => attachment.Position)
                .ThenBy(attachment => attachment.Name).ToList();
            // The test is a plain StartsWith on the path text with no separator check. With
            // folderPath "A\B", "A\B\c.txt" is kept and "A\B" is dropped, but "A\BC\d.txt" also
            // passes.
            return _xxx___x__x_xxxx__x_x(attachments).Where(attachment =>
                    attachment.__x____xxx___xxxxx_xx__x.StartsWith(folderPath) && attachment.__x____xxx___xxxxx_xx__x != folderPath).ToList();
        }

        /// <summary>
        /// Builds a single view, or returns null for a null attachment.
        /// </summary>
        public ___xxxx____xx__x____x_x_ __xx__x___xxxx_x__x_x_x(AttachmentEntity attachment)
        {
            if (attachment == null)
                return null;

            // The path stays empty when the flag `_x___xx__xxxx___x_____` on
            // `__x____x__xx_x_xx_xx__x` is set or when Location is null. Otherwise PathResolver
            // computes it. PathResolver is not consulted in either empty-path case.
            var path = __x____x__xx_x_xx_xx__x._x___xx__xxxx___x_____ || attachment.Location == null ? "" : PathResolver._x____xxxx__x__xxxx_xx(attachment);
            return new ___xxxx____xx__x____x_x_(attachment, path);
        }

        /// <summary>
        /// Converts a list entry by entry with the same path rule as `__xx__x___xxxx_x__x_x_x`,
        /// keeping input order. It expects a non-null list with non-null entries, because it has no
        /// null check.
        /// </summary>
        public List<___xxxx____xx__x____x_x_> _xxx___x__x_xxxx__x_x(
            List<AttachmentEntity> attachments)
        {
            var views = new List<___xxxx____xx__x____x_x_>();
            foreach (var attachment in attachments)
            {
                string path = __x____x__xx_x_xx_xx__x._x___xx__xxxx___x_____ || attachment.Location == null ? "" : PathResolver._x____xxxx__x__xxxx_xx(attachment);
                var view = new ___xxxx____xx__x____x_x_(attachment, path);
                views.Add(view);
            }

            return views;
        }

        /// <summary>
        /// Collects capture group 1 of every match of the decoded pattern in content. The HashSet
        /// drops repeated names, so an image named twice is handled once by CopyReferencedImages.
        /// </summary>
        private HashSet<string> FindReferencedImageNames(string content)
        {
            var names = new HashSet<string>();
            var regex = new Regex(Decode("\u0098ãü½\u0081\u0093\u008F©Óio?pMFIPO\u001Fey\u0003oKT5VÄè½ñÃÞ\u0094Î\u0097\u009Aøâï\u009CÉ\u00AD\u0093ÔgUt\"`\tp\u0002\u0014y\u0006c\u0013=N\u000C,\u0003Kû\u00A0Ï«\u008F\u0090ñ\u009Aø¤áµ\u0087\u009AÜ\u0092Û¦5!*[\u000CnN\u001B[\u00190ck\u001D;@]\u000CíííïúÄÝÈÑ²®¬¤¨\u0082\u0090\u0094\u0093d 994y\u0005", "\nÛG\u0097mIí`"));
            foreach (Match match in regex.Matches(content))
            {
                var name = match.Groups[1].Value;
                names.Add(name);
            }

            return names;
        }

        /// <summary>
        /// Makes sure every image named in content exists in this source's folder, and returns a
        /// map from old image id to new id. A name is skipped if the file is already there or if
        /// its name without extension is not a Guid. A name is also skipped when the data-layer
        /// call for that path and id with type NoteImage succeeds. Otherwise the original
        /// attachment with that id is looked up, and if its file exists it is copied under a new
        /// Guid name. For example, a missing "1111…png" with an existing original becomes "&lt;new
        /// guid&gt;.png", and the map gains 1111… → new guid.
        /// </summary>
        private Dictionary<Guid, Guid> CopyReferencedImages(Guid sourceId,
            AttachmentEntity._x__x__xx_x_x___xxxx__ sourceType, string content)
        {
            var replacedIds = new Dictionary<Guid, Guid>();
            HashSet<string> imageNames = FindReferencedImageNames(content);
            // Uses `_x__xxx______x_x___xxx_x` of the resolver. GetNoteFolderFiles reads the same
            // folder, so copied images are later seen as note-folder files.
            var folder = PathResolver._x__xxx______x_x___xxx_x(sourceId);
            foreach (string imageName in imageNames)
            {
                string imagePath = Path.Combine(folder, imageName);
                // Already present locally, so nothing has to be copied.
                if (File.Exists(imagePath)) continue;
                if (!Guid.TryParse(Path.GetFileNameWithoutExtension(imagePath), out Guid imageId))
                    continue;
                // A successful call means the image is taken care of for this source, so no copy
                // is made.
                if (_xx_xxx__x_xxxxxx__x_x__.__x__xx___x____________x(_x___x_xx___x_x__xx___x_, sourceId, sourceType, imagePath, imageId, __xxxx_x__x_xxx_x_____x_.NoteImage)._x_xx_x__xx_xxx__xx_x()) continue;
                AttachmentEntity original = _x_x_xx__x__x_x_xx_x_xxx(imageId);
                ___xxxx____xx__x____x_x_ originalView = __xx__x___xxxx_x__x_x_x(original);
                // Nothing is copied or mapped when there is no attachment for the id or its file
                // is gone.
                if (originalView != null && File.Exists(originalView.__x____xxx___xxxxx_xx__x))
                {
                    Guid newId = Guid.NewGuid();
                    replacedIds.Add(imageId, newId);

                    // Keeps the original extension so the new file has the same type. Only the
                    // Guid part changes, which is what the content replacement in
                    // `__x_xxx_xxx__xx_x__xx___` swaps.
                    var newName = newId + Path.GetExtension(originalView.__x____xxx___xxxxx_xx__x);
                    var newPath = Path.Combine(folder, newName);

                    // Creates the folder if it is missing, because the folder may not exist yet
                    // for a new note. The call does nothing when the folder already exists.
                    Directory.CreateDirectory(folder);
                    File.Copy(originalView.__x____xxx___xxxxx_xx__x, newPath);
                    // Registers the copied file for this source through the inherited
                    // `_xxxxxx___x__x_xxx__`.
                    _xxxxxx___x__x_xxx__(newPath, sourceId, sourceType);
                }
            }

            return replacedIds;
        }

        /// <summary>
        /// Folder of a source as returned by the resolver's `_xx________x_x_____x_x_`.
        /// </summary>
        protected override string _x_xxxxxxx___xx_x____xxx(Guid sourceId) => PathResolver._xx________x_x_____x_x_(sourceId);

        /// <summary>
        /// Lists the files in a source's folder under their normalized names. Names beginning with
        /// a decoded prefix, or with the name `__xxxxx____x_xxxxxxxx__` gives for Html content, are
        /// skipped, case-insensitively. A missing folder gives an empty set.
        /// </summary>
        protected override HashSet<string> ___x__xx__xx_xx_x_xx(Guid sourceId)
        {
            var files = new HashSet<string>();
            var folder = PathResolver._xx________x_x_____x_x_(sourceId);
            if (!Directory.Exists(folder)) return files;
            foreach (var file in Directory.GetFiles(folder))
            {
                var fileName = Path.GetFileName(file);
                var value = fileName.StartsWith(Decode("\u0081", "~À\u008FàÇ"), StringComparison.InvariantCultureIgnoreCase) || fileName.StartsWith(__xx___xx___xxxx__x____.__xxxxx____x_xxxxxxxx__(___xx_x__xxxx_xxx__xxxxx.Html), StringComparison.InvariantCultureIgnoreCase);
                if (value)
                    continue;
                // Names are normalized with the same base helper that `DeleteUnusedNoteFiles`
                // applies to content, so set comparisons use one form.
                files.Add(__xxxxx_xxx__x_x_xxx_xxx._xx_xx_xx_xxx_xx__x_____(file));
            }

            return files;
        }

        /// <summary>
        /// Saves a source's content and prepares its files first. Html content gets its paths
        /// rewritten relative to the source folder, or kept absolute when keepAbsolutePaths is set,
        /// and is then handed to `_x____x_x_x_____xxxxxxx_`. Markdown content goes through image
        /// copying and unused-file cleanup. Every content type ends in the same data-layer save.
        /// </summary>
        public override ___x__xxx__xx___xx__x_ __x_xxx_xxx__xx_x__xx___(Guid sourceId,
            AttachmentEntity._x__x__xx_x_x___xxxx__ sourceType, string content, bool keepAbsolutePaths,
            ___xx_x__xxxx_xxx__xxxxx contentType)
        {
            if (contentType == ___xx_x__xxxx_xxx__xxxxx.Html)
            {
                string folder = _x_xxxxxxx___xx_x____xxx(sourceId);
                // The rewritten content replaces content, so the final save stores the rewritten
                // paths.
                content = __xxxxx_xxx__x_x_xxx_xxx.__x_xxx_x_x__xxxxx_x_x_x(content, folder, keepAbsolutePaths);
                _x____x_x_x_____xxxxxxx_(sourceId, content);
            }

            if (contentType == ___xx_x__xxxx_xxx__xxxxx.Markdown)
            {
                // Pre-processes the markdown with `_xxx_x__xx_x__xx_x___` before any image names
                // are scanned.
                content = _xxx_x__xx_x__xx_x___(sourceId, sourceType, content, Decode("", "ÃæKÝE\u0092\u001AX¦·Bõ(7{\u0011Î~"));
                // Picks the source's File attachments whose Location ends with a decoded suffix
                // and that do not have the flag `_xxxx__x__x_x_x_xxx___` set. Their text is
                // scanned together with the note.
                var textAttachments = _xx_xxx__x_xxxxxx__x_x__.__x_x____x__xxxxxxx_x_x_(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, sourceId, sourceType).Data.Attachments
                    .Where(attachment => attachment.Type == __xxxx_x__x_xxx_x_____x_.File &&
                                         attachment.Location.EndsWith(Decode("]\u0017å", "´6²ÕVÍ\u008Añ_"), StringComparison.InvariantCultureIgnoreCase) &&
                                         !attachment._xxxx__x__x_x_x_xxx___);
                // allContent combines the note with those files' text. Images referenced only from
                // such a file then count as used, so they are copied if needed and not deleted as
                // unused.
                string allContent = "";
                Dictionary<Guid, Guid> replacedIds;
                if (textAttachments.Any())
                {
                    var builder = new StringBuilder();
                    builder.Append(content);
                    foreach (var attachment in textAttachments)
                    {
                        // Reaches the attachment Id through the `_xx_xx__xxx____xxx__x` cast and
                        // opens the stored file with `__xx___x_xx__x_xx__xx__`. StreamReader
                        // detects a byte order mark and otherwise reads UTF-8. The using block
                        // releases the file after each read.
                        _x_xx____x_xxx_x__x__xxx file = __xx___x_xx__x_xx__xx__(((_xx_xx__xxx____xxx__x)attachment).Id);
                        string text = "";
                        using (var reader = new StreamReader(file.____xxx_x___xxxx_xx__xx))
                            text = reader.ReadToEnd();
                        builder.Append(text);
                        // A decoded separator goes after each file's text, so the end of one file
                        // does not run into the start of the next.
                        builder.Append(Decode("\u001A", ""));
                    }

                    allContent = builder.ToString();
                }
                else
                {
                    allContent = content;
                }

                // Scans the combined text, so images referenced from the text attachments get
                // copied as well.
                replacedIds = CopyReferencedImages(sourceId, sourceType, allContent);
                // Guid.ToString() writes the lowercase 36-char hyphenated form, so only ids
                // written that way in the text are swapped. Both strings are updated so that the
                // cleanup below sees the new names.
                foreach (Guid oldId in replacedIds.Keys)
                {
                    content = content.Replace(oldId.ToString(), replacedIds[oldId].ToString());
                    allContent = allContent.Replace(oldId.ToString(), replacedIds[oldId].ToString());
                }

                // Runs after the id replacement. Otherwise freshly copied images, whose new names
                // appear only in the updated text, would look unused and be deleted.
                DeleteUnusedNoteFiles(sourceId, allContent);
                // Final transform of the note text with `_xxx_xxx_xx_x___x__x_`, done after
                // cleanup, which used the combined text.
                content = _xxx_xxx_xx_x___x__x_(content);
            }

            return _xx_xxx__x_xxxxxx__x_x__._x______x___xx__xx__xx(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, sourceId, sourceType, content, contentType);
        }

        /// <summary>
        /// Deletes note-folder files whose names do not occur in content. Content is normalized
        /// with the same helper as the file names. A file counts as used when its name without
        /// extension appears anywhere in content as a case-sensitive substring; "abc.png" stays if
        /// content holds "abc" anywhere.
        /// </summary>
        private void DeleteUnusedNoteFiles(Guid sourceId, string content)
        {
            HashSet<string> files = GetNoteFolderFiles(sourceId);
            var usedFiles = new HashSet<string>();
            content = __xxxxx_xxx__x_x_xxx_xxx._xx_xx_xx_xxx_xx__x_____(content);
            foreach (string file in files)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (content.Contains(name))
                    usedFiles.Add(file);
            }

            // What remains in files after removing the used ones is the set of unused files.
            files.ExceptWith(usedFiles);
            foreach (string file in files)
            {
                // Unused files named by a Guid are removed through the data layer by that id. Any
                // other file is only logged with its path and left on disk.
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(file), out Guid attachmentId))
                    _xx_xxx__x_xxxxxx__x_x__.__x_xx___xx_xxx_xx____xx(_x___x_xx___x_x__xx___x_, attachmentId);
                else
                    ___xxx__xxx___x__xx_xxx_._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("àÒ¦²¡½¼\u0092\u0088\u0090Ûec}}?CCWT7'$2,\0\u0008S\u0013ï¨ËóñÁß×ì®²½°¸®\u008B\u0083\u0093dhy{RL^TKv+,3>\u0011(\u0004\u0003\u001FæäþÿÏÜÜ\u0096Ê\u00AD§¾ù\u0082\u0082Î\u009C\u009Bjd`|D\u001D\u000E", "rD´JÒ§\u009F\u009En»±") + file));
            }
        }

        /// <summary>
        /// Lists the note folder (the resolver's `_x__xxx______x_x___xxx_x`), skipping names that
        /// start with a decoded prefix, case-insensitively. A missing folder gives an empty set.
        /// Names are normalized the same way as in `___x__xx__xx_xx_x_xx`.
        /// </summary>
        private HashSet<string> GetNoteFolderFiles(Guid sourceId)
        {
            var files = new HashSet<string>();
            string folder = PathResolver._x__xxx______x_x___xxx_x(sourceId);
            if (!Directory.Exists(folder)) return files;
            foreach (string file in Directory.GetFiles(folder))
            {
                if (!Path.GetFileName(file).StartsWith(Decode("»", ",¡ï×TÈ»R.É`\u0006¡Ô"), StringComparison.InvariantCultureIgnoreCase))
                    files.Add(__xxxxx_xxx__x_x_xxx_xxx._xx_xx_xx_xxx_xx__x_____(file));
            }

            return files;
        }

        /// <summary>
        /// Supplies the source folder and a relative path made of a decoded prefix followed by
        /// fileName. The prefix is prepended to fileName as is.
        /// </summary>
        protected override void _x____x____x____x_x_x__(Guid sourceId, string fileName, out string folder, out string relativePath)
        {
            folder = PathResolver._xx________x_x_____x_x_(sourceId);
            relativePath = Decode("RÏçûóî\u008B", "¡Â\u0091\u0084êç") + fileName;
        }

        /// <summary>
        /// Makes sure each listed attachment file starts with a UTF-8 byte order mark. checkedCount
        /// is the number of views, including views whose files are missing. fixedCount is the
        /// number of files rewritten. A failed query returns with both counts at zero.
        /// </summary>
        public void _xxx____x_____xx_xxxxxx(out int checkedCount, out int fixedCount)
        {
            checkedCount = 0;
            fixedCount = 0;
            var attachmentsResult = __x__xx_x___xxxx_x_xxxx_();
            if (attachmentsResult.___x___xx_x_x_xx_xxxxx__()) return;
            List<___xxxx____xx__x____x_x_> views = _xxx___x__x_xxxx__x_x(attachmentsResult.Item);
            checkedCount = views.Count;
            foreach (___xxxx____xx__x____x_x_ view in views)
            {
                var path = view.__x____xxx___xxxxx_xx__x;
                // Missing files are counted as checked but are not touched.
                if (File.Exists(path))
                    try
                    {
                        // Only the first byte is checked. A file starting with 0xEF is left alone
                        // even if the next two bytes differ. An empty file gives ReadByte −1, so
                        // it receives just the three mark bytes.
                        var firstByte = 0;
                        using (var readStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                            firstByte = readStream.ReadByte();

                        if (firstByte != _utf8Bom[0])
                        {
                            // The whole file is read before writing. The write stream starts at
                            // offset 0 and writes the mark and then the old bytes, so the file
                            // grows by exactly three bytes and no old byte is lost.
                            var content = File.ReadAllBytes(path);
                            using (var writeStream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
                            {
                                writeStream.Write(_utf8Bom, 0, _utf8Bom.Length);
                                writeStream.Write(content, 0, content.Length);
                            }

                            fixedCount = fixedCount + 1;
                            var fileInfo = new FileInfo(path);
                            // Reports the new write time and length to the data layer for this
                            // attachment id, so the stored metadata matches the rewritten file.
                            _xx_xxx__x_xxxxxx__x_x__._x_xx_____x______xx_x_x_(_x___x_xx___x_x__xx___x_, view._x_x__x__x_xx___xx_x_xx_, fileInfo.LastWriteTimeUtc, fileInfo.Length);
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failure on one file is logged with its path and message, and the loop
                        // goes on with the next file.
                        ___xxx__xxx___x__xx_xxx_._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("", "Mò\\Qþ\u0001¯é{") + path + Decode("K\u0016\u000Cå§úú¼", "") + exception.Message));
                    }
            }
        }

        /// <summary>
        /// Hands folder refreshing for the source to the injected refresher, together with the
        /// settings object of `__x____x__xx_x_xx_xx__x`.
        /// </summary>
        public override void ___x_xxxx_____xx__x_x_x_(Guid sourceId, AttachmentEntity._x__x__xx_x_x___xxxx__ sourceType) => _folderRefresher.____xx_x______xx_xxxxx_(sourceId, sourceType, __x____x__xx_x_xx_xx__x.__xx__xxxx___xx__xx__x_x);

        /// <summary>
        /// Resolves a key to an attachment and then to its path. An unknown key gives null.
        /// </summary>
        protected override string? _x_x__xxxxx____x__xx__x_(string attachmentKey)
        {
            var attachment = _xxxx_xx__x___x_xx_xx(attachmentKey);
            if (attachment == null) return null;
            return PathResolver._x____xxxx__x__xxxx_xx(attachment);
        }

        /// <summary>
        /// Brings one attachment's file or folder into the source's attachment folder and returns
        /// the target path. The location must exist, File or Folder types must pass
        /// `_xxx__x_x_x___xxx___x_x`, and the type and location must pass validation. A name clash
        /// with an existing File or Folder sibling is settled through a three-button dialog.
        /// External types are copied with copyMode. Cancel returns a successful result with an
        /// empty string in place of a path.
        /// </summary>
        public _x_xx__x_xx_xxxx_x__xxxx<string> _x_x_xx______x_x_xxxxx(AttachmentEntity attachment,
            _x____xx___x_x__x___ copyMode)
        {
            // A missing location produces a message box and an error result before anything else
            // runs.
            if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
            {
                _xxxxx__xxxxxx_x__x_x_x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(Decode(
                        "ñ¦¹¢¹¸\u0083Ãµ\u008FwkrprCC@\u0015\u0004 <2\u0010\n\u00185\u0015ôæë", "òÆÖ,å´\u008E÷æí¨L"),
                    0, false), _x__x__x_xx_x__x_x.GetText(Decode(
                        "¦\u0097\u008Arihs3e_FX#/#02\u0017D2\u0019\u0011èâàÔÒÌÞú×¶¿º´\u0086®\u0086\u009A\u0098",
                        "Fn8þÀ\t"), 1, false));
                return ___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<string>>
                    ._xx_x__x__x__x_x_____xxx(new[]
                        { _x__x__x_xx_x__x_x.GetText(Decode("\u007F3: $s\"\u0002\u001E\u001CÎèúÓóÖÄÕ", "k\u0013\u0095&"), 0, false) });
            }

            if (attachment.Type == __xxxx_x__x_xxx_x_____x_.File ||
                attachment.Type == __xxxx_x__x_xxx_x_____x_.Folder)
            {
                var filePath = PathResolver._x____xxxx__x__xxxx_xx(attachment);
                if (_xxx__x_x_x___xxx___x_x(filePath, true, true) != _x__xx_x_xxxx_xx_x__x__x.Successful)
                    return ___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<string>>
                        ._xx_x__x__x__x_x_____xxx((List<string>)null);
            }

            // `___x_x_______xxx__` returns false with a message in error when the type and
            // location do not fit together.
            string location = attachment.Location;
            if (!__xxxxx_xxx__x_x_xxx_xxx.___x_x_______xxx__(attachment.Type, location, out var error))
                return ___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<string>>
                    ._xx_x__x__x__x_x_____xxx(new[] { error });

            var name = "";

            // Takes the last path segment as the name: Path.GetFileName for external folders and
            // DirectoryInfo.Name otherwise.
            name = attachment.Type == __xxxx_x__x_xxx_x_____x_.ExternalFolder
                ? Path.GetFileName(location)
                :
                new DirectoryInfo(location).Name;
            var siblingsResult = _xx__xx___xx__xxxxx__x__(attachment.SourceId, attachment.SourceType, false);
            if (siblingsResult.___x___xx_x_x_xx_xxxxx__())
                return ___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<string>>
                    ._xx_x__x__x__x_x_____xxx(siblingsResult.Errors);
            // Name matching is case-insensitive through culture-dependent ToLower. SingleOrDefault
            // throws InvalidOperationException if two siblings match.
            var existing = _xxx___x__x_xxxx__x_x(siblingsResult.Item).SingleOrDefault(sibling =>
                (sibling.___xx_x__xxxx__x_x_____x == __xxxx_x__x_xxx_x_____x_.File ||
                 sibling.___xx_x__xxxx__x_x_____x == __xxxx_x__x_xxx_x_____x_.Folder) &&
                sibling.__xx_xx___xxxx_xxx__x.ToLower() == attachment.Name.ToLower());
            if (existing != null)
            {
                var title = _x__x__x_xx_x__x_x.GetText(Decode(
                    "üÖ¤¡»¼Ì¯\u0099\u009B\u009BCu}hVj_YX)%0.O<\u0006\u0002\u0011á",
                    "¬´æpÛo%s\u0010\u0091o"), 0, false);
                var message = _x__x__x_xx_x__x_x.GetText(Decode("", ""),
                    attachment.Name);
                var replaceButton = _x__x__x_xx_x__x_x.GetText(Decode("",
                    ""), 0, false);
                var cancelButton = _x__x__x_xx_x__x_x.GetText(Decode(
                        "\0\"35\u000F\0@3\u0015ïïÔàöÕÙ÷Ô¬¯¼¾½\u0091Â\u00A0\u008Emy",
                        "ë@¯hF?4 Ê"), 0,
                    false);
                var keepBothButton = _x__x__x_xx_x__x_x.GetText(Decode(
                        "«\u009F\u009Cict4gACSx<\"!-#\u0008\0\u0013\u0010êéå¶ÔÃÈÄù\u00AD½¸", "ª\u0011\u0019\u001B\u001FP]D¢j°U¯"),
                    0, false);
                // The chosen label is compared with each button text, so the three labels have to
                // differ for the branches to be told apart.
                var choice = _xxxxx__xxxxxx_x__x_x_x.__x_x_xxx_xxxx_xx___xx_x(title, message, cancelButton, keepBothButton, replaceButton);
                if (choice == replaceButton)
                {
                    // Replace removes the existing sibling first (second argument true). A failed
                    // removal stops here and returns its errors.
                    var removeResult = ___x___xx_x_x____x__xx__(existing._x_x__x__x_xx___xx_x_xx_, true);
                    if (removeResult.___x___xx_x_x_xx_xxxxx__())
                        return ___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<string>>
                            ._xx_x__x__x__x_x_____xxx(removeResult.Errors);
                }
                else
                {
                    if (choice == keepBothButton)
                    {
                        // Keep both takes a unique path built from the existing file's path by
                        // `__xx_x_x______xxx_x_x_xx` and keeps only its file name.
                        name = Path.GetFileName(______xx_xxxxx___x_x____.__xx_x_x______xxx_x_x_xx(existing.__x____xxx___xxxxx_xx__x));
                    }
                    else
                    {
                        return _x_xx__x_xx_xxxx_x__xxxx<string>.___x_______x__xxx__xxx_x("");
                    }
                }
            }

            string? targetPath = null;
            // The copy runs inside the disposable scope from `_xx___x_x_xxxx_x_xx_x_xx(null)`,
            // which ends when the block exits.
            using (_x__x__xx____xxx_x______._xx___x_x_xxxx_x_xx_x_xx(null))
            {
                var folder = __x____x__xx_x_xx_xx__x.__x__xx__xx_x_xxxx_xxx_._____xxx_x_xxx_xx__x___x(attachment.SourceId);
                // The source's attachment folder may not exist yet; CreateDirectory does nothing
                // when it does.
                Directory.CreateDirectory(folder);
                if (attachment.Type == __xxxx_x__x_xxx_x_____x_.ExternalFile ||
                    attachment.Type == __xxxx_x__x_xxx_x_____x_.ExternalFolder)
                {
                    targetPath = Path.Combine(folder, name);
                    var copyResult = _xx_xxx__x_xxxxxx__x_x__.__x_x_xx_xx__xxx______xx(_x___x_xx___x_x__xx___x_,
                        ((_xx_xx__xxx____xxx__x)attachment).Id, location, targetPath, copyMode);
                    if (copyResult._x_xx_x__xx_xxx__xx_x())
                    {
                        // A copied external folder gets a folder refresh so that its contents are
                        // picked up.
                        if (attachment.Type == __xxxx_x__x_xxx_x_____x_.ExternalFolder)
                            ___x_xxxx_____xx__x_x_x_(attachment.SourceId, attachment.SourceType);
                    }
                    else
                    {
                        if (copyResult.___x___xx_x_x_xx_xxxxx__())
                        {
                            // Only the first error of the copy result is shown.
                            _xxxxx__xxxxxx_x__x_x_x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(
                                    Decode("}M4\"&u7\u0007\u0015\u000F\u000EàïçÿÅíÝÄÒ¶", ""), 0, false),
                                copyResult.Errors[0], _x__x__x_xx_x__x_x.GetText(
                                    Decode("a_ELP(c\u001B\u0010",
                                        "ï:¬Lnû~ð\u0090 þ\u0015U"), 0, false));
                        }
                    }
                }
                else
                {
                    // Only ExternalFile and ExternalFolder reach the copy. Every other type
                    // returns an error made of a decoded text followed by the type.
                    return ___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<string>>
                        ._xx_x__x__x__x_x_____xxx(new[] { Decode("¡\u0081\u0080\u009Ciew:@\\[W^,&77\u0014G\u001A\u000C\u000Cæª", "") + $"{attachment.Type}" });
                }
            }

            return _x_xx__x_xx_xxxx_x__xxxx<string>.___x_______x__xxx__xxx_x(targetPath);
        }

        /// <summary>
        /// Batch form of the single import. Per-attachment problems are collected in result.Errors
        /// and that attachment is left out, instead of stopping the batch. Name clashes always get
        /// a unique name and no dialog. A failed sibling query still returns at once. All valid
        /// attachments then go to one data-layer call that reports progress.
        /// </summary>
        public _x_xx__x_xx_xxxx_x__xxxx<string>
            _x_x_xx______x____x___x(List<AttachmentEntity> attachments,
                _x____xx___x_x__x___ copyMode, Action<int> progress)
        {
            var result = new _x_xx__x_xx_xxxx_x__xxxx<string>();
            var ids = new List<Guid>();
            var names = new Dictionary<Guid, string>();
            var locations = new Dictionary<Guid, string>();
            foreach (var attachment in attachments)
            {
                bool isValid = true;
                if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
                {
                    // Wraps the message in an error result only to take its Errors list.
                    result.Errors.AddRange(___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<int>>._xx_x__x__x__x_x_____xxx(new
                        []
                        {
                            _x__x__x_xx_x__x_x.GetText(Decode(
                                "n@K/5`\u00135\u000F\u000F?\u0017\u000BÀâáõÆ",
                                "~°Y¢ñ«"), 0, false),
                        }).Errors);
                    isValid = false;
                }

                // Only Online mode checks the resolved path, and with a different third flag than
                // the single import uses.
                if (copyMode == _x____xx___x_x__x___.Online)
                {
                    var filePath = PathResolver._x____xxxx__x__xxxx_xx(attachment);
                    if (_xxx__x_x_x___xxx___x_x(filePath, true, false) != _x__xx_x_xxxx_xx_x__x__x.Successful)
                    {
                        result.Errors.AddRange(___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<int>>
                            ._xx_x__x__x__x_x_____xxx((List<string>)null).Errors);
                        isValid = false;
                    }
                }

                var location = attachment.Location;
                if (!__xxxxx_xxx__x_x_xxx_xxx.___x_x_______xxx__(attachment.Type, location,
                        out var error))
                {
                    result.Errors.Add(error);
                    isValid = false;
                }

                var name = "";

                // Runs even when isValid is already false, so every attachment still needs a
                // location that yields a name.
                name = attachment.Type == __xxxx_x__x_xxx_x_____x_.ExternalFolder
                    ? Path.GetFileName(location)
                    :
                    new DirectoryInfo(location).Name;
                var siblingsResult = _xx__xx___xx__xxxxx__x__(attachment.SourceId, attachment.SourceType, false);
                if (siblingsResult.___x___xx_x_x_xx_xxxxx__())
                    return ___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<string>>
                        ._xx_x__x__x__x_x_____xxx(siblingsResult.Errors);

                var existing = _xxx___x__x_xxxx__x_x(siblingsResult.Item).SingleOrDefault(sibling =>
                    (sibling.___xx_x__xxxx__x_x_____x == __xxxx_x__x_xxx_x_____x_.File || sibling.___xx_x__xxxx__x_x_____x == __xxxx_x__x_xxx_x_____x_.Folder) &&
                    sibling.__xx_xx___xxxx_xxx__x.ToLower() == attachment.Name.ToLower());

                if (existing != null)
                    name = Path.GetFileName(______xx_xxxxx___x_x____.__xx_x_x______xxx_x_x_xx(existing.__x____xxx___xxxxx_xx__x));

                if (isValid)
                {
                    // The dictionaries are keyed by attachment Id. Passing the same attachment
                    // twice makes Dictionary.Add throw ArgumentException.
                    ids.Add(((_xx_xx__xxx____xxx__x) attachment).Id);
                    names.Add(((_xx_xx__xxx____xxx__x) attachment).Id, name);
                    locations.Add(((_xx_xx__xxx____xxx__x) attachment).Id, location);
                }
            }

            using (_x__x__xx____xxx_x______._xx___x_x_xxxx_x_xx_x_xx(null))
            {
                // The boolean argument is false here, while the batch export passes true.
                var importResult = _xx_xxx__x_xxxxxx__x_x__.___xx__x_xxxx_x_x__xx___(_x___x_xx___x_x__xx___x_, ids, names, locations,
                    copyMode, false, progress);
                // Only the first error of the call is put into the formatted message.
                if (importResult.___x___xx_x_x_xx_xxxxx__())
                    result.Errors.AddRange(___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<int>>
                        ._xx_x__x__x__x_x_____xxx(new
                            [] { string.Format(_x__x__x_xx_x__x_x.GetText(Decode(
                                "ÉáèÎÚ\u0081ãÓ¡³¢¼\u0083\u0093\u008B\u0091¹vy}k",
                                ""), 0, false), importResult.Errors[0]) }).Errors);
            }

            return result;
        }

        /// <summary>
        /// Writes one File or Folder attachment to targetPath. A locked resolved path fails with an
        /// error result. An existing target is handled by dialog: replace deletes it, keep both
        /// switches to a unique path, and cancel returns success with an empty string. Folders get
        /// a refresh after the copy. Other types return an error.
        /// </summary>
        public _x_xx__x_xx_xxxx_x__xxxx<string>
            _x__xxx_xxx____x____x__x(AttachmentEntity attachment,
                string targetPath, _x____xx___x_x__x___ copyMode)
        {
            using (_x__x__xx____xxx_x______._xx___x_x_xxxx_x_xx_x_xx(null))
            {
                if (attachment.Type == __xxxx_x__x_xxx_x_____x_.File ||
                    attachment.Type == __xxxx_x__x_xxx_x_____x_.Folder)
                {
                    var filePath = PathResolver._x____xxxx__x__xxxx_xx(attachment);
                    if (_xxx__x_x_x___xxx___x_x(filePath, true, true) != _x__xx_x_xxxx_xx_x__x__x.Successful)
                        return ___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<string>>
                            ._xx_x__x__x__x_x_____xxx((List<string>)null);
                }

                // The target is checked both as a file and as a directory, because the attachment
                // may be either.
                if (File.Exists(targetPath) || Directory.Exists(targetPath))
                {
                    var title = _x__x__x_xx_x__x_x.GetText(Decode(
                            "ëßÜ¨¤µ÷¦\u008E\u0082\u0090¹|bamcH@SP*)%v\u000B\u000F\u0019\u0018\u001E",
                            "·uP2¦^ø>\u0016E^'"), 0, false);
                    var message = _x__x__x_xx_x__x_x.GetText(Decode(
                            "áÅÒÖ®¯á\u0090´\u0088\u008E·\u0081h{{UrJM^P#3`\u00019\u001B\u001E",
                            "\u0003iÍk"),
                        attachment.Name);
                    var replaceButton = _x__x__x_xx_x__x_x.GetText(Decode("",
                        ""), 0, false);
                    var cancelButton = _x__x__x_xx_x__x_x.GetText(Decode(
                            "pR#%?0p#\u0005\u001F\u001FÄðæåéçÄÜß¬®\u00AD¡ò°\u009E\u009E\u0088", "\u0012/}u<fðÕÞ÷û"),
                        0, false);
                    var keepBothButton = _x__x__x_xx_x__x_x.GetText(Decode(
                            "àÂÓÕ¯\u00A0à\u0093µ\u008F\u008F´\u0080itzVsML]Q\\2c\u001F>\u0007\u00192\u0018\ní",
                            "^õ;\u0015à÷8?ÕQ\u0010øÃÈ"), 0,
                        false);
                    var choice = _xxxxx__xxxxxx_x__x_x_x.__x_x_xxx_xxxx_xx___xx_x(title, message, cancelButton, keepBothButton, replaceButton);
                    if (choice == replaceButton)
                    {
                        // Replace deletes the target with the file helper for File attachments, or
                        // with the directory helper (second argument true) otherwise. If the
                        // helper reports failure, an error naming targetPath is returned.
                        if (!(attachment.Type == __xxxx_x__x_xxx_x_____x_.File
                                ? __xx___xx___xxxx__x____._xxx___x__x_x_xxxxxxxxx(targetPath)
                                : __xx___xx___xxxx__x____._x_xxx___x________xx__x(
                                    targetPath, true)))
                            return ___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<string>>
                                ._xx_x__x__x__x_x_____xxx(new[]
                                {
                                    Decode("", "âCÀÁK6*Üc\u0008ú\u0094\u0003") +
                                    targetPath + Decode("¯", "")
                                });
                    }
                    else
                    {
                        if (choice == keepBothButton)
                            targetPath = ______xx_xxxxx___x_x____.__xx_x_x______xxx_x_x_xx(
                                targetPath);
                        else
                            return _x_xx__x_xx_xxxx_x__xxxx<string>.___x_______x__xxx__xxx_x("");
                    }
                }

                // The source is the attachment's stored path, not its Location.
                var sourcePath = __x____x__xx_x_xx_xx__x.__x__xx__xx_x_xxxx_xxx_._x____xxxx__x__xxxx_xx(attachment);
                if (attachment.Type == __xxxx_x__x_xxx_x_____x_.File ||
                    attachment.Type == __xxxx_x__x_xxx_x_____x_.Folder)
                {
                    _xx_xxx__x_xxxxxx__x_x__.__x_x_xx_xx__xxx______xx(_x___x_xx___x_x__xx___x_, ((_xx_xx__xxx____xxx__x)attachment).Id, sourcePath, targetPath, copyMode);
                    if (attachment.Type == __xxxx_x__x_xxx_x_____x_.Folder) ___x_xxxx_____xx__x_x_x_(attachment.SourceId, attachment.SourceType);
                }
                else
                {
                    return ___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<string>>
                        ._xx_x__x__x__x_x_____xxx(new[]
                        {
                            "Invalid file-type: the target file was tagged as an unknown attachment type." + $"{attachment.Type}",
                        });
                }

                return _x_xx__x_xx_xxxx_x__xxxx<string>.___x_______x__xxx__xxx_x(targetPath);
            }
        }

        /// <summary>
        /// Batch form of the export into targetFolder. Each target is targetFolder plus the
        /// attachment Name. Conflicts are asked per item: a failed replace is logged and the item
        /// skipped, keep both uses a unique path, and cancel skips only that item. Types other than
        /// File and Folder add an error. Valid items go to a single data-layer call, and afterwards
        /// every Folder attachment's source is refreshed.
        /// </summary>
        public _x_xx__x_xx_xxxx_x__xxxx<string> _x_x_xxx___xxxx_____x___(
            List<AttachmentEntity> attachments,
            string targetFolder,
            _x____xx___x_x__x___ copyMode, Action<int> progress)
        {
            var result = new _x_xx__x_xx_xxxx_x__xxxx<string>();
            var ids = new List<Guid>();
            var targets = new Dictionary<Guid, string>();
            var sources = new Dictionary<Guid, string>();
            foreach (AttachmentEntity attachment in attachments)
            {
                // Path.Combine throws on names with invalid characters.
                string targetPath = Path.Combine(targetFolder, attachment.Name);
                bool isValid = true;
                if (attachment.Type == __xxxx_x__x_xxx_x_____x_.File || attachment.Type == __xxxx_x__x_xxx_x_____x_.Folder)
                {
                    var filePath = PathResolver._x____xxxx__x__xxxx_xx(attachment);
                    // A failed check adds an error naming the path and marks the item invalid, but
                    // the conflict dialog below still runs for it.
                    if (_xxx__x_x_x___xxx___x_x(filePath, true, true) != _x__xx_x_xxxx_xx_x__x__x.Successful)
                    {
                        result.Errors.Add(Decode("pT(.r0\u0013G\u0007\u001B\\öùô¸", "\u000Câ\u0097¯#¡N7\u0001-") + filePath);
                        isValid = false;
                    }
                }

                if (File.Exists(targetPath) || Directory.Exists(targetPath))
                {
                    var title = _x__x__x_xx_x__x_x.GetText(Decode(
                        "\u0089½º\u008E\u0086\u0097Ù¸oaq^Z@CC}*\"56\u0008\u000B\u001BX)íÿþü",
                        "ßdÊ¾\u0089\u0099¥=Í"), 0, false);
                    var message = _x__x__x_xx_x__x_x.GetText(Decode("", "ÕEtMÌ{Ã\u0089³\u009E"),
                        attachment.Name);
                    var replaceButton = _x__x__x_xx_x__x_x.GetText(Decode(
                        "", "\"@Uj["), 0, false);
                    var cancelButton = _x__x__x_xx_x__x_x.GetText(Decode(
                        "\u0096°\u0081\u008B\u0081\u0092ÒBb~|e_GFH\0%?>3\u000F\u000E\0UÑâùç", ""),
                        0, false);
                    var keepBothButton = _x__x__x_xx_x__x_x.GetText(Decode(
                            "\u0008:;\r\u0007\u0008X;íç÷ÜØÎÝÁÿ¬¤·´¶\u0085\u0099Ú°foaZpRE", "Y*ãä5"),
                        0, false);
                    var choice = _xxxxx__xxxxxx_x__x_x_x.__x_x_xxx_xxxx_xx___xx_x(title, message, cancelButton, keepBothButton, replaceButton);
                    if (choice == replaceButton)
                    {
                        if (!(attachment.Type == __xxxx_x__x_xxx_x_____x_.File
                                ? __xx___xx___xxxx__x____._xxx___x__x_x_xxxxxxxxx(targetPath)
                                : __xx___xx___xxxx__x____._x_xxx___x________xx__x(targetPath, true)))
                        {
                            ___xxx__xxx___x__xx_xxx_._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("\u008D´²Ä\u009EÑ\u008Aewbt\u007FF\nT@V59=5\u0005I\u0011\u0003\näïû÷ÄÆÛ\u0096", "hG²l$\u0098X2") + targetPath + Decode("±", "")));
                            continue;
                        }
                    }
                    else if (choice == keepBothButton)
                    {
                        targetPath = ______xx_xxxxx___x_x____.__xx_x_x______xxx_x_x_xx(targetPath);
                    }
                    else
                    {
                        continue;
                    }
                }

                if (attachment.Type != __xxxx_x__x_xxx_x_____x_.File && attachment.Type != __xxxx_x__x_xxx_x_____x_.Folder)
                    result.Errors.Add(Decode("ÒÌßÑÛ×¡ì²®\u0095\u0089\u008C\u009E\u0090`bg:UQ_S\u0007d", "Qá62¨\u009CyI") + attachment.Type);
                else if (isValid)
                {
                    ids.Add(((_xx_xx__xxx____xxx__x) attachment).Id);
                    targets.Add(((_xx_xx__xxx____xxx__x) attachment).Id, targetPath);
                    sources.Add(((_xx_xx__xxx____xxx__x) attachment).Id, PathResolver._x____xxxx__x__xxxx_xx(attachment));
                }
            }

            using (_x__x__xx____xxx_x______._xx___x_x_xxxx_x_xx_x_xx(null))
            {
                // Same data-layer call as the batch import, but with the boolean set to true and
                // the dictionaries holding target and source paths.
                var exportResult = _xx_xxx__x_xxxxxx__x_x__.___xx__x_xxxx_x_x__xx___(_x___x_xx___x_x__xx___x_, ids, targets, sources,
                    copyMode, true, progress);
                if (exportResult.___x___xx_x_x_xx_xxxxx__())
                    result.Errors.AddRange(___xx_xx___x_x_x_x__xxxx<_x_xx__x_xx_xxxx_x__xxxx<string>>
                        ._xx_x__x__x__x_x_____xxx(
                            new[]
                            {
                                string.Format(_x__x__x_xx_x__x_x.GetText(Decode(
                                        "",
                                        ",ª\t\u0007¯=\\¶â"), 0, false),
                                    exportResult.Errors[0])
                            }).Errors);

                // Runs over all given attachments, not only the exported ones, so skipped folders
                // also get a refresh.
                foreach (AttachmentEntity attachment in attachments)
                    if (attachment.Type == __xxxx_x__x_xxx_x_____x_.Folder)
                        ___x_xxxx_____xx__x_x_x_(attachment.SourceId, attachment.SourceType);
                return _x_xx__x_xx_xxxx_x__xxxx<string>.___x_______x__xxx__xxx_x(targetFolder);
            }
        }

        /// <summary>
        /// Folder the resolver's `_____xxx_x_xxx_xx__x___x` returns for a source.
        /// </summary>
        public string _x_xx_xxx_xx_xxx__x_xx_x(Guid sourceId) => PathResolver._____xxx_x_xxx_xx__x___x(sourceId);

        /// <summary>
        /// Parent directory of the folder that the same resolver call returns for the id
        /// `_xxx_xx_x_xxx__xx___x_` of `__x____x__xx_x_xx_xx__x`.
        /// </summary>
        public string _x__xx__x_xxxxx_____x_x_() => Directory.GetParent(PathResolver._____xxx_x_xxx_xx__x___x(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_)).FullName;

        /// <summary>
        /// Path of the attachment returned by `_xxxx_xxxx_xxx_x___xxx__`, or null when there is
        /// none. The out value is discarded.
        /// </summary>
        public override string? _x___xxx_x_x___x__x_xxx_(bool refresh = false)
        {
            var attachment = _xxxx_xxxx_xxx_x___xxx__(refresh, out bool _);
            if (attachment != null)
                return PathResolver._x____xxxx__x__xxxx_xx(attachment);
            return null;
        }

        /// <summary>
        /// Removes brain-level attachments whose Location equals location exactly (case-sensitive),
        /// and passes each one's resolved path to `_x___x_x__x_xx_xxxx_xx__`. A failed query does
        /// nothing.
        /// </summary>
        protected override void _xx__xxxxxxxxx_xxxxxx(string location)
        {
            var result = _xx_xxx__x_xxxxxx__x_x__.__x_x____x__xxxxxxx_x_x_(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_,
                __x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, AttachmentEntity._x__x__xx_x_x___xxxx__.Brain);
            if (result._x_xx_x__xx_xxx__xx_x())
                foreach (AttachmentEntity attachment in result.Data.Attachments.Where(item => item.Location == location))
                {
                    ___x___xx_x_x____x__xx__(((_xx_xx__xxx____xxx__x)attachment).Id, true);
                    // The path is resolved from the in-memory entity after removal, which works
                    // because only the record was removed and the object still holds its fields.
                    var path = PathResolver._x____xxxx__x__xxxx_xx(attachment);
                    _x___x_x__x_xx_xxxx_xx__(path);
                }
        }

        /// <summary>
        /// Removes the first attachment of the thought whose path field matches path, ignoring
        /// case, and then stops. A failed query or no match changes nothing.
        /// </summary>
        protected override void ___x____x_xxxx____xx_(__xxxxx__xxxxx_x_xx__x_ thoughtResult,
            string path, AttachmentEntity._x__x__xx_x_x___xxxx__ sourceType)
        {
            var attachmentsResult = __x___x_xx_x___x___xx_x_(thoughtResult.Data._xxxx__x__xxxx___x__x_.Value, sourceType);
            if (!attachmentsResult._x_xx_x__xx_xxx__xx_x())
                return;
            foreach (___xxxx____xx__x____x_x_ attachment in attachmentsResult.Item)
                if (attachment._x_xx_xxxxx__xxxx_xx_xx_.Equals(path, StringComparison.InvariantCultureIgnoreCase))
                {
                    ___x___xx_x_x____x__xx__(attachment._x_x__x__x_xx___xx_x_xx_, true);
                    return;
                }
        }

        /// <summary>
        /// Starts a transfer of dropped or pasted paths into destination. If the setting
        /// `_x__xx__x____x_____x_xx` is off and the destination already has attachments, a
        /// WriteLocked notice is shown and a failure is returned. Paths that parse as attachments
        /// already belonging to this destination source, brain type and brain name are dropped. The
        /// rest go into a request run by `__xxxx_x_xxxxxx__x__`.
        /// </summary>
        public override __x___x_xx_x_xxx_xx_xxx _xxxx_xxxx_x______x(string sourcePath,
            _xx__x___x___x__x__xx destination,
            Dictionary<string, _x_xxx_x__x_x___xx__xx_x> copyModes,
            _x_xxxx_x__xx_x__x_xxxx_ conflictResolution, bool keepOriginal, params string[] paths)
        {
            if (!__x____x__xx_x_xx_xx__x.__xx__xxxx___xx__xx__x_x._x__xx__x____x_____x_xx &&
                _xx__xx___xx__xxxxx__x__(destination._x_x_x___x___xx_x__xxxx_,
                    destination._x_x_x_x_x___x_____xxx__, false).Item.Any())
            {
                _xxxxx__xxxxxx_x__x_x_x._xxxx________xxxx_x_x_(_x_x_x__x_x___x___x_x___.WriteLocked);
                return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new[]
                {
                    Decode("", "")
                });
            }

            var foreignPaths = new List<string>();
            foreach (var filePath in paths)
            {
                // A path is foreign when parsing fails or when any one of source id, attachment
                // type or brain name differs. Only a full match is left out.
                if (!__x_x_x_x_x_x______xxx._x___x_________xx_x__x_(filePath, out var parsedAttachmentType, out var parsedAttachmentName, out Guid parsedSourceId, out var parsedSourceName) ||
                    destination._x_x_x___x___xx_x__xxxx_ != parsedSourceId ||
                    __x_x_x_x_x_x______xxx._xx_x_____x__xxx_x_xxxxx(__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_) != parsedAttachmentType ||
                    __x_x_x_x_x_x______xxx._xx__xx___________x_x_x(__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, _x___x_xx___x_x__xx___x_) != parsedAttachmentName)
                {
                    foreignPaths.Add(filePath);
                }
            }

            // A given sourcePath means copy; a null one means move.
            var transferMode = sourcePath != null
                ? _x__x_xx___x_xx_____x.___xx_xx_________xxxx__.Copy
                : _x__x_xx___x_xx_____x.___xx_xx_________xxxx__.Move;
            return __xxxx_x_xxxxxx__x__(new _____xxxx_xx_xxx__xx__x(foreignPaths, copyModes, conflictResolution, _xxxxxxx___x_xx_x_x___xx, _xxxxx__xxxxxx_x__x_x_x,
                () => new _xx__x___x__x____x_x___x(destination._x_x_x___x___xx_x__xxxx_, destination._x_x_x_x_x___x_____xxx__), transferMode,
                sourcePath, keepOriginal));
        }

        /// <summary>
        /// Runs an add request. It first checks a capacity setting, then probes that File sources
        /// can be opened, then reports request states and stops unless `__x__xxxx_x_xxxxx___xxx` is
        /// set. After that it adds each task as a link, file or folder, settling name conflicts.
        /// Top-level folders come first so that renaming or skipping a folder reaches its child
        /// tasks in time. Moved sources are then deleted, the added attachments are announced, and
        /// the base event is raised.
        /// </summary>
        protected override __x___x_xx_x_xxx_xx_xxx __xxxx_x_xxxxxx__x__(
            _____xxxx_xx_xxx__xx__x request)
        {
            List<AttachmentEntity> addedAttachments;
            var settings = __x____x__xx_x_xx_xx__x.__xx__xxxx___xx__xx__x_x;

            // When the setting is off, every request with a File or Folder task is refused, except
            // one made of a single task aimed at a Brain-type destination.
            if (!settings._x__xx__x____x_____x_xx)
                if (!(request.__xx___xxx_xxx_x_x__x_x.Count == 1 && request.__xx___xxx_xxx_x_x__x_x.Single().___x___x__xx_xx_x__xxxx_.___x_x__xx___xx___x_x_ == AttachmentEntity._x__x__xx_x_x___xxxx__.Brain))
                    if (request.__xx___xxx_xxx_x_x__x_x.Any(task => task._x___xxxxx_x________x__ == ___x_x______x_x__x___x.File ||
                                                                     task._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Folder))
                    {
                        _xxxxx__xxxxxx_x__x_x_x._xxxx________xxxx_x_x_(_x_x_x__x_x___x___x_x___.DownLoadQueueFull);
                        return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>
                            ._xx_x__x__x__x_x_____xxx(new[] { Decode("ÊúöÄ\u0088ÎÂÉ¥¨º´\u0085\u0089\u009A\u0086Üeyw9DN]T^//5", "%7Bí6ø\u0019") });
                    }

            // Opens and disposes each flagged File source only to find locked files. An
            // IOException shows a message, logs the path and fails the whole request before
            // anything is added.
            foreach (var fileTask in request.__xx___xxx_xxx_x_x__x_x.Where(task => task._x___xxxxx_x________x__ == ___x_x______x_x__x___x.File))
                try
                {
                    if (fileTask._x_xx_x____xx__x_x_xx_) File.OpenRead(fileTask.__x_x_xx_xxx__x_xxx_x__x).Dispose();
                }
                catch (IOException)
                {
                    _xxxxx__xxxxxx_x__x_x_x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(Decode(
                            "\u0087»¢¸¬Ë©\u0081\u0088m{Qt}@_@S//\t?1\u0001", "uwN\u0087\u00ADÄ?\u0015N+Ë\u009FIô¡ï7\u008F"), 0,
                        false), _x__x__x_xx_x__x_x.GetText(Decode(
                            "TjmI_\u001A~0;?%\u001F\u0006\u000F\u0016\tòááñÛÍÇ×",
                            "!º^ÖIV¨z"), 1, false), _x__x__x_xx_x__x_x.GetText(Decode("", "\nb\u0018AF"), 0, false));
                    ___xxx__xxx___x__xx_xxx_._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("\u0090¯Ç«\u008D\u009Fa{fpOI\u000EBT*&4x+\u0014\u0014\u001D\u0015å©äø¾×ÉÒÞá®½¹°Ä", "ËÏ<\u0002mù") + fileTask.__x_x_xx_xxx__x_xxx_x__x));
                    return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new[]
                    {
                        Decode("\u009E\u0091Å©\u008B\u0099gyd~qK\u000CDR($*v)\u0016\u0012\u001B\u0017ç§úú¼ÑÏÐÜ\u009F\u00A0¿»¶Â", "*\u001F¯Þ&") + fileTask.__x_x_xx_xxx__x_xxx_x__x
                    });
                }

            addedAttachments = new List<AttachmentEntity>();
            using (_x__x__xx____xxx_x______._xx___x_x_xxxx_x_xx_x_xx(null))
            {
                // Each listed state in `__xxxxxxxxx__x_x__x___x_` triggers its own notice. The
                // first one is a message box when the request cannot go on, and a warning
                // notification when it can.
                if (request.__xxxxxxxxx__x_x__x___x_.Contains(_x___x___x____x_xx__x__._____xxx_xx_xxx_x__x_xx_))
                {
                    if (!request.__x__xxxx_x_xxxxx___xxx)
                        _xxxxx__xxxxxx_x__x_x_x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(Decode("", ""), 0,
                                false),
                            _x__x__x_xx_x__x_x.GetText(
                                Decode(
                                    ".\0\u000Bïõ\u00A0ÓõÏÏôÀÜ£¨°¾\u0086¤\u0091\u008F²ccsoJ",
                                    "Ò\u0013ù\u008Bt÷*ä"), 0, false));
                    else
                    {
                        var notification = _xx__xxx__x__x_x____x__x.___xx__xx____x__xx____(_x__x__x_xx_x__x_x.GetText(Decode("¾qx~j1s_X~:*52:\0\u0008>\u001BùÄêøúÐÃ", ""), 0, false),
                            ___xxxx_xxxx_xxx_x_xx__x, _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Warning, _xxxx_____x_x_x_xxxx_xxx.None);
                        _xxxxx__xxxxxx_x__x_x_x.___x__x__xxxx_xxxx___x_(notification);
                    }
                }

                if (request.__xxxxxxxxx__x_x__x___x_.Contains(_x___x___x____x_xx__x__._xxxxxx__x_______x__x___))
                    _xxxxx__xxxxxx_x__x_x_x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(Decode("", "\n\u0008ãüaò\u0004"), 0, false),
                        _x__x__x_xx_x__x_x.GetText(Decode("", "¥´\u0085¤Ã"), 1, false));

                if (request.__xxxxxxxxx__x_x__x___x_.Contains(_x___x___x____x_xx__x__._x_xxxx___xx_x_xx__x_x__))
                {
                    // Collects the File and Folder tasks whose `_x_xx_x____xx__x_x_xx_` flag is
                    // false, each followed by a decoded separator, and appends them to a message
                    // whose template gets 150 as its argument.
                    var longPaths = new StringBuilder();

                    foreach (var task in request.__xx___xxx_xxx_x_x__x_x.Where(item =>
                                 item._x___xxxxx_x________x__ == ___x_x______x_x__x___x.File ||
                                 item._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Folder))
                    {
                        if (!task._x_xx_x____xx__x_x_xx_)
                            longPaths.Append(task.__xxx__x__x_x_x___x___x + Decode("ñ", "wÚð¸k"));
                    }

                    var dialogs = _xxxxx__xxxxxx_x__x_x_x;
                    var title = _x__x__x_xx_x__x_x.GetText(Decode("G{bxl\u000BiAH.:\u001B?)\u0008\u000E", "Cõ*\u009E\u0004"),
                        0, false);
                    var messageKey = Decode("YQX^J\u0011\0$8>$\u0006\u001C\u0013\u001B÷Âò÷ÄÛêÎÞ¡®¶\u0094\u0081\u009F", "");
                    var maxLength = 150;
                    dialogs.__x__xxxxxxx_xxx_xx_x_xx(title, _x__x__x_xx_x__x_x.GetText(messageKey, 0, new[] { maxLength.ToString() }) +
                        Decode("Wn", "%KT\u0098\u001B \u001EÎj") + longPaths);
                }

                // Every notice is shown before this check, so the user sees them even when the
                // request stops here.
                if (!request.__x__xxxx_x_xxxxx___xxx)
                    return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>
                        ._xx_x__x__x__x_x_____xxx(new[]
                            { Decode("ÙÍ¡¹³\u00AD\u0089\u0088\u0080²\u008Ek~b7cF@vS->86*\u0003M\u0003\u001Añ©ööòÖÉ", "¨²eõSëC\u0001") });

                // OrderByDescending on a bool puts true first, and the sort is stable. Top-level
                // Folder tasks therefore run before all others, which keep their order. Their
                // conflict handling rewrites or skips child tasks before those children are
                // reached.
                var orderedTasks = request.__xx___xxx_xxx_x_x__x_x.OrderByDescending(
                    task => !task.__x_x_xx__xx_x_x____xxxx &&
                            task._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Folder);
                foreach (var task in orderedTasks)
                {
                    if (task._x_xxxx_xxxxx__xx_xxxxx) continue;

                    _x_xxx_x__x_x___xx__xx_x copyMode;
                    // The copy mode is looked up by source path, then by a path with a decoded
                    // substitution. If neither key exists an exception is thrown whose message
                    // includes the first known key.
                    if (request.__xx_______xxxxx_____xx_.ContainsKey(task.__x_x_xx_xxx__x_xxx_x__x))
                    {
                        copyMode = request.__xx_______xxxxx_____xx_[task.__x_x_xx_xxx__x_xxx_x__x];
                    }
                    else
                    {
                        string alternatePath = task.__x_x_xx_xxx__x_xxx_x__x.Replace(Decode("\u0087", ""), Decode("zT]", "\u007F\u008AÛyý1ø"));
                        if (request.__xx_______xxxxx_____xx_.ContainsKey(alternatePath))
                            copyMode = request.__xx_______xxxxx_____xx_[alternatePath];
                        else
                            throw new Exception(Decode("Ý×ÞÐÛ×«¨º¯¦\u0080\u0083\u0087\u0091ud`rMGt^]1l:)A\u0005\u0006\u0005\u000Eíåõ¹ËÂ×\u0095Ü", "rH\u001AÇhð÷û\tJ~.") + task.__x_x_xx_xxx__x_xxx_x__x +
                                                Decode("Ûâäð±·\u0097\u009F\u0087Úili7wV\u000CS", "kËÕ®xßÇ¡©ß") + request.__xx_______xxxxx_____xx_.Keys.FirstOrDefault() +
                                                Decode("È", "Ì\u008A\u0092¾"));
                    }

                    // A Link task, or any task in Link copy mode, becomes a link. The id of its
                    // destination depends on the destination flag `__xxx_____x_x_x_xx_xx___`.
                    if (task._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Link || copyMode == _x_xxx_x__x_x___xx__xx_x.Link)
                    {
                        Guid destinationId = task.___x___x__xx_xx_x__xxxx_.__xxx_____x_x_x_xx_xx___
                            ? task.___x___x__xx_xx_x__xxxx_._x__xxxx_xxxxxxx__xx_xx
                            : task.___x___x__xx_xx_x__xxxx_._x_x_x__xx_x____x__xx_x_;
                        var linkResult = _x___x_x__xx_x_xx_xx_x_x(task.__x__x___x_x__x_xxx___x_, task.__x_x_xx_xxx__x_xxx_x__x,
                            task.___x___x__xx_xx_x__xxxx_.___x_x__xx___xx___x_x_, destinationId, task._x___xxxxx_x________x__,
                            task.___x___x__xx_xx_x__xxxx_.__xxx_____x_x_x_xx_xx___, request.____xx_x_xxxxxxx__xxx_x_, task.__xxxx___xxxxxx_xx_x);
                        if (linkResult._x_xx_x__xx_xxx__xx_x())
                        {
                            // Saves the current value of `__x__xx__xxx__x_xxx__x`, points it at
                            // the link's source so that `___x__xxx______xxxxxx` runs for that
                            // source, then restores the saved value and runs it again for that
                            // one.
                            Guid? previousId = __x__xx__xxx__x_xxx__x.____xx_x___xxxx___x__x_x();
                            addedAttachments.AddRange(linkResult.Data.Attachments);
                            __x__xx__xxx__x_xxx__x.__xx__x_x_x_xx___xx__x__(linkResult.Data.Attachments[0].SourceId);
                            __xxxxx_xx_xx_x_xx___x__.___x__xxx______xxxxxx(linkResult.Data.Attachments[0].SourceId);
                            if (previousId.HasValue)
                            {
                                __x__xx__xxx__x_xxx__x.__xx__x_x_x_xx___xx__x__(previousId.Value);
                                __xxxxx_xx_xx_x_xx___x__.___x__xxx______xxxxxx(previousId.Value);
                            }

                            _____xxx__xxx____xx_x_x.__xx__xxx___x_x__xx__x__(true);
                        }
                        else
                        {
                            // A failed link only marks the task skipped. The request goes on
                            // without returning an error.
                            task._x_xxxx_xxxxx__xx_xxxxx = true;
                        }

                        continue;
                    }

                    // Name conflicts are checked only for top-level, non-link tasks whose
                    // destination flag is off. Child tasks take their names from the folder
                    // handling below.
                    if (!task.__x_x_xx__xx_x_x____xxxx && !task.___x___x__xx_xx_x__xxxx_.__xxx_____x_x_x_xx_xx___ &&
                        copyMode != _x_xxx_x__x_x___xx__xx_x.Link)
                    {
                        Guid existingId;
                        string? existingPath = null;
                        var siblingsResult = _xx__xx___xx__xxxxx__x__(task.___x___x__xx_xx_x__xxxx_._x_x_x__xx_x____x__xx_x_,
                            task.___x___x__xx_xx_x__xxxx_.___x_x__xx___xx___x_x_, false);
                        if (siblingsResult.___x___xx_x_x_xx_xxxxx__())
                            return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>
                                ._xx_x__x__x__x_x_____xxx(siblingsResult.Errors);
                        var existing = siblingsResult.Item.SingleOrDefault(sibling =>
                            (sibling.Type == __xxxx_x__x_xxx_x_____x_.File || sibling.Type == __xxxx_x__x_xxx_x_____x_.Folder) &&
                            sibling.Name.ToLower() == task.___x_x______xx___xxxx__.ToLower());
                        if (existing != null)
                        {
                            existingId = ((_xx_xx__xxx____xxx__x)existing).Id;
                            existingPath = PathResolver._x____xxxx__x__xxxx_xx(existing);
                        }
                        else
                        {
                            existingId = Guid.Empty;
                        }

                        if (!string.IsNullOrEmpty(existingPath))
                        {
                            // Ask becomes one of the three fixed resolutions from the dialog. Any
                            // choice other than replace or keep both becomes the third value,
                            // which skips the task.
                            _x_xxxx_x__xx_x__x_xxxx_ resolution = request._xxx_x___xx__xxxxxxxx_x;
                            if (resolution == _x_xxxx_x__xx_x__x_xxxx_.Ask)
                            {
                                var title = _x__x__x_xx_x__x_x.GetText(Decode("ÅáîúòÃ\u0085ôÐ¬¢\u008B\u00ADµ\u0090\u009E²\u0097nab|\u007FW\u0004eQK*(", "\u001FËàµeT¨\u0091"), 0, false);
                                var message = _x__x__x_xx_x__x_x.GetText(Decode("\u008B¿¼\u0088\u0084\u0095×GacsX\\BAM\u0003( 30\n\t\u0005V+ãõà", "Ãfm8[^¯ù\u0019\u0095Qè\u0093ïÕ1zV"),
                                    task.__x__x___x_x__x_xxx___x_);
                                var replaceButton = _x__x__x_xx_x__x_x.GetText(Decode("ÅáîúòÃ\u0085ôÐ¬¢\u008B\u00ADµ\u0090\u009E²\u0097nab|\u007FW\u0004c]O*,7>", "Y!\u000Bû\u009DÃ\u0003"), 0, false);
                                var cancelButton = _x__x__x_xx_x__x_x.GetText(Decode("", "n@åFw¤\u008FC¤;"), 0, false);
                                var keepBothButton = _x__x__x_xx_x__x_x.GetText(Decode("ñÕ¢¦¾¿ñ\u00A0\u0084\u0098\u009EFrxkkeBZ]. 3#p.\t\u0016\nÃçûþ", ""), 0, false);
                                var choice = _xxxxx__xxxxxx_x__x_x_x.__x_x_xxx_xxxx_xx___xx_x(title, message, cancelButton, keepBothButton, replaceButton);
                                if (choice == replaceButton)
                                    resolution = _x_xxxx_x__xx_x__x_xxxx_.__x__xxxxxxxx_xxx_;
                                else if (choice == keepBothButton)
                                    resolution = _x_xxxx_x__xx_x__x_xxxx_.____x__xx__x_xxx__xx___;
                                else
                                    resolution = _x_xxxx_x__xx_x__x_xxxx_.__x_x_xx___xx_xx_xx____;
                            }

                            // Replace removes the existing attachment before the new one is added.
                            // A failed removal returns its errors and leaves earlier additions in
                            // place.
                            if (resolution == _x_xxxx_x__xx_x__x_xxxx_.__x__xxxxxxxx_xxx_)
                            {
                                var removeResult = ___x___xx_x_x____x__xx__(existingId, true);
                                if (removeResult.___x___xx_x_x_xx_xxxxx__())
                                    return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>
                                        ._xx_x__x__x__x_x_____xxx(removeResult.Errors);
                            }
                            else if (resolution == _x_xxxx_x__xx_x__x_xxxx_.____x__xx__x_xxx__xx___)
                            {
                                // Keep both gets a unique name from the existing path. Child paths
                                // are rewritten before the folder's own path changes, because the
                                // filter and Substring use the old folder path. If folder "Docs"
                                // becomes U, child "Docs\a.txt" becomes U + "\a.txt".
                                string uniqueName = Path.GetFileName(______xx_xxxxx___x_x____.__xx_x_x______xxx_x_x_xx(existingPath));
                                if (task._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Folder)
                                {
                                    foreach (var child in request.__xx___xxx_xxx_x_x__x_x.Where(item =>
                                                 item.__x_x_xx__xx_x_x____xxxx &&
                                                 item.__xxx__x__x_x_x___x___x.StartsWith(task.__xxx__x__x_x_x___x___x)))
                                        child.__xxx__x__x_x_x___x___x = uniqueName + child.__xxx__x__x_x_x___x___x.Substring(task.__xxx__x__x_x_x___x___x.Length);
                                }

                                task.__xxx__x__x_x_x___x___x = uniqueName;
                                task.__x__x___x_x__x_xxx___x_ = uniqueName;
                            }
                            else
                            {
                                // Skipping a folder marks every child task under its path as
                                // skipped too, so none of its contents are added.
                                if (task._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Folder)
                                {
                                    foreach (var child in request.__xx___xxx_xxx_x_x__x_x.Where(item =>
                                                 item.__x_x_xx__xx_x_x____xxxx &&
                                                 item.__xxx__x__x_x_x___x___x.StartsWith(task.__xxx__x__x_x_x___x___x)))
                                        child._x_xxxx_xxxxx__xx_xxxxx = true;
                                }

                                task._x_xxxx_xxxxx__xx_xxxxx = true;
                                continue;
                            }
                        }
                    }

                    // A task that fails its own check against this manager stops the request with
                    // a decoded error.
                    if (!task.___x____xxxxx__xxx__x_x_(this, __x__x_xx_xx__xx__x___.___xxx_xx__x_xxxx_x_))
                        return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>
                            ._xx_x__x__x__x_x_____xxx(new[] { Decode("\u0012;5'?\u0017\t7\u001FòüæøüÐÂÝ×à¡¯¼°\u0086\u008E", "") });

                    __xxxx_x__x_xxx_x_____x_ attachmentType;

                    // Child tasks become SubFile or SubFolder, and top-level tasks File or Folder.
                    if (task._x___xxxxx_x________x__ == ___x_x______x_x__x___x.File)
                        attachmentType = task.__x_x_xx__xx_x_x____xxxx ? __xxxx_x__x_xxx_x_____x_.SubFile : __xxxx_x__x_xxx_x_____x_.File;
                    else
                        attachmentType = task.__x_x_xx__xx_x_x____xxxx ? __xxxx_x__x_xxx_x_____x_.SubFolder : __xxxx_x__x_xxx_x_____x_.Folder;

                    // Places the new attachment one unit below the value the data layer returns
                    // for the destination. A returned 3 gives position 2.
                    double position = _xx_xxx__x_xxxxxx__x_x__._x_x__xx______xxxx_x__x(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_,
                        task.___x___x__xx_xx_x__xxxx_._x_x_x__xx_x____x__xx_x_, task.___x___x__xx_xx_x__xxxx_.___x_x__xx___xx___x_x_).Item - 1d;
                    var newAttachment = new AttachmentEntity(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_,
                        task.___x___x__xx_xx_x__xxxx_._x_x_x__xx_x____x__xx_x_, task.___x___x__xx_xx_x__xxxx_.___x_x__xx___xx___x_x_,
                        task.___x_x______xx___xxxx__, task.__xxx__x__x_x_x___x___x, task.___xxxxx_xx_xxx_x_______,
                        task.__xxx_xxx____xxx_______, attachmentType, position);

                    __x___x_xx_x_xxx_xx_xxx addResult;
                    if (task._x___xxxxx_x________x__ == ___x_x______x_x__x___x.File)
                    {
                        // The source stream stays open during the add, and the using block closes
                        // it before any move step deletes the source.
                        using (FileStream stream = File.OpenRead(task.__x_x_xx_xxx__x_xxx_x__x))
                            addResult = _xx_xxx__x_xxxxxx__x_x__._x_x____x__xx___xx___x__(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_,
                                newAttachment, true, copyMode, stream, task.__x_x_xx_xxx__x_xxx_x__x);

                        if (addResult._x_xx_x__xx_xxx__xx_x() && copyMode == _x_xxx_x__x_x___xx__xx_x.Move)
                        {
                            // After a successful move, the new file copies the original's
                            // creation, write and access times before the source is deleted.
                            string newPath = PathResolver._x____xxxx__x__xxxx_xx(newAttachment);
                            File.SetCreationTime(newPath, File.GetCreationTime(task.__x_x_xx_xxx__x_xxx_x__x));
                            File.SetLastWriteTime(newPath, File.GetLastWriteTime(task.__x_x_xx_xxx__x_xxx_x__x));
                            File.SetLastAccessTime(newPath, File.GetLastAccessTime(task.__x_x_xx_xxx__x_xxx_x__x));
                            try
                            {
                                File.Delete(task.__x_x_xx_xxx__x_xxx_x__x);
                            }
                            catch (Exception exception)
                            {
                                // A failed delete is reported only when the source still exists.
                                // Either way the attachment stays added.
                                if (File.Exists(task.__x_x_xx_xxx__x_xxx_x__x))
                                    _xxxxx__xxxxxx_x__x_x_x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(Decode("\t!(\u000E\u001AA!\u001Cöåû÷ÇóÇÁÐ¦", "\t\u0080Üåí{Äðã9\u0087é"), 0, false),
                                        _x__x__x_xx_x__x_x.GetText(Decode("]mTBF\u0015\u0001& >;\u0001%\u001D\tõíîòÒÂæÝÏ¥£\u0088¼°\u0086§\u0090\u0081bbBz\u007FHOU", "X?J6!\u0002w"), 0, false));
                                ___xxx__xxx___x__xx_xxx_._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
                                    Decode("", "è\u0006ß·¿G>") + task.__x_x_xx_xxx__x_xxx_x__x + Decode("\u0004e", "ëáç\u0088q\u001B#ùL§") + $"{exception}"));
                            }

                            // Tells the listener about the changed source only when both the
                            // listener and its sub-object exist.
                            if (_____xxx__xxx____xx_x_x != null && _____xxx__xxx____xx_x_x._x___x_xxx_xxxx_xx_xx_ != null)
                            {
                                var changedSources = new HashSet<Guid>();
                                changedSources.Add(newAttachment.SourceId);
                                _____xxx__xxx____xx_x_x._x___x_xxx_xxxx_xx_xx_._xxx_xx_x_______x_____(false, changedSources);
                            }
                        }
                    }
                    else
                    {
                        addResult = _xx_xxx__x_xxxxxx__x_x__._x_x____x__xx___xx___x__(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_,
                            newAttachment, true, copyMode, null, task.__x_x_xx_xxx__x_xxx_x__x);
                    }

                    // The first failed add returns its result at once. Attachments added before it
                    // are kept, and later tasks and the folder deletion below are not run.
                    if (addResult._x_xx_x__xx_xxx__xx_x())
                        addedAttachments.AddRange(addResult.Data.Attachments);
                    else
                        return addResult;
                }

                // Deletes, recursively, the source directory of each top-level, non-skipped Folder
                // task whose copy mode is Move. This happens after all adds, because the
                // children's files are read from inside that directory.
                foreach (var folderTask in request.__xx___xxx_xxx_x_x__x_x.Where(task =>
                             task._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Folder &&
                             !task.__x_x_xx__xx_x_x____xxxx &&
                             !task._x_xxxx_xxxxx__xx_xxxxx &&
                             request.__xx_______xxxxx_____xx_[task.__x_x_xx_xxx__x_xxx_x__x] == _x_xxx_x__x_x___xx__xx_x.Move))
                    Directory.Delete(folderTask.__x_x_xx_xxx__x_xxx_x__x, true);
            }

            if (request.__xx___xxx_xxx_x_x__x_x.Any())
            {
                // The destination flag of the first task decides whether
                // `__xxx___xx_xxx___xx_xx_x` runs for every distinct source that received
                // attachments.
                if (request.__xx___xxx_xxx_x_x__x_x.First().___x___x__xx_xx_x__xxxx_.__xxx_____x_x_x_xx_xx___)
                    foreach (Guid sourceId in addedAttachments.Select(attachment => attachment.SourceId).Distinct())
                        __xxx___xx_xxx___xx_xx_x(sourceId);

                __x___x_x___x__xxxx_x_xx(new _x_xxx_x_____xx_x_x_x__x
                {
                    _x_x_x___xxxx_x_______x_ = __xxxxxx____x__xxxx_xx_x.__xx_x___x__x_xx__x_xx,
                    __x_xx_xxxx____x____xxx_ = addedAttachments
                });
            }

            // The base event is raised even when nothing was added.
            __xxxxx_xxx__x_x_xxx_xxx._x_x__x__x_x______xxx_?.Invoke(this, request);
            return __x___x_xx_x_xxx_xx_xxx.__xx_xx__x_x_xxx_x__x(addedAttachments);
        }

        /// <summary>
        /// Deletes all attachments of one thought. Each existing local File or Folder path has its
        /// read-only flag cleared and must pass `_xxx__x_x_x___xxx___x_x` first. The first failure
        /// returns an error and nothing is deleted. External entries pass the filter but are not
        /// checked.
        /// </summary>
        public override ___x__xxx__xx___xx__x_ _x_x__xxx_xxxxxx____xxxx(Guid thoughtId)
        {
            using (_x__x__xx____xxx_x______._xx___x_x_xxxx_x_xx_x_xx(null))
            {
                var result = _xx_xxx__x_xxxxxx__x_x__.__x_x____x__xxxxxxx_x_x_(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, thoughtId,
                    AttachmentEntity._x__x__xx_x_x___xxxx__.Thought);
                if (result.___x___xx_x_x_xx_xxxxx__())
                    return ___xx_xx___x_x_x_x__xxxx<___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx((List<string>)null);

                foreach (var attachment in result.Data.Attachments.Where(item =>
                             item.Type == __xxxx_x__x_xxx_x_____x_.File || item.Type == __xxxx_x__x_xxx_x_____x_.ExternalFile ||
                             item.Type == __xxxx_x__x_xxx_x_____x_.Folder || item.Type == __xxxx_x__x_xxx_x_____x_.ExternalFolder).ToList())
                {
                    if (attachment.Type == __xxxx_x__x_xxx_x_____x_.File || attachment.Type == __xxxx_x__x_xxx_x_____x_.Folder)
                    {
                        string path = PathResolver._x____xxxx__x__xxxx_xx(attachment);
                        // File.Exists is false for directories, so Folder attachments skip the
                        // read-only and lock steps.
                        if (File.Exists(path))
                        {
                            var fileInfo = new FileInfo(path);
                            fileInfo.IsReadOnly = false;
                            if (_xxx__x_x_x___xxx___x_x(path, false, true) != _x__xx_x_xxxx_xx_x__x__x.Successful)
                                return ___xx_xx___x_x_x_x__xxxx<___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx((List<string>)null);
                        }
                    }
                }

                return _xx_xxx__x_xxxxxx__x_x__._xx_xx_xx_xx_xxxx_____x(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, new List<Guid> { thoughtId });
            }
        }

        /// <summary>
        /// Several thoughts at once. Every thought's files are checked before the single delete
        /// call, so one failure anywhere cancels the whole deletion.
        /// </summary>
        public override ___x__xxx__xx___xx__x_ ____x_xxxx_x_x______x__x(List<Guid> thoughtIds)
        {
            using (_x__x__xx____xxx_x______._xx___x_x_xxxx_x_xx_x_xx(null))
            {
                foreach (Guid thoughtId in thoughtIds)
                {
                    var result = _xx_xxx__x_xxxxxx__x_x__.__x_x____x__xxxxxxx_x_x_(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, thoughtId,
                        AttachmentEntity._x__x__xx_x_x___xxxx__.Thought);
                    if (result.___x___xx_x_x_xx_xxxxx__())
                        return ___xx_xx___x_x_x_x__xxxx<___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx((List<string>)null);

                    foreach (var attachment in result.Data.Attachments.Where(item =>
                                 item.Type == __xxxx_x__x_xxx_x_____x_.File || item.Type == __xxxx_x__x_xxx_x_____x_.ExternalFile ||
                                 item.Type == __xxxx_x__x_xxx_x_____x_.Folder || item.Type == __xxxx_x__x_xxx_x_____x_.ExternalFolder).ToList())
                    {
                        if (attachment.Type == __xxxx_x__x_xxx_x_____x_.File || attachment.Type == __xxxx_x__x_xxx_x_____x_.Folder)
                        {
                            string path = PathResolver._x____xxxx__x__xxxx_xx(attachment);
                            if (File.Exists(path))
                            {
                                var fileInfo = new FileInfo(path);
                                fileInfo.IsReadOnly = false;
                                if (_xxx__x_x_x___xxx___x_x(path, false, true) != _x__xx_x_xxxx_xx_x__x__x.Successful)
                                    return ___xx_xx___x_x_x_x__xxxx<___x__xxx__xx___xx__x_>._xx_x__x__x__x_x_____xxx((List<string>)null);
                            }
                        }
                    }
                }

                return _xx_xxx__x_xxxxxx__x_x__._xx_xx_xx_xx_xxxx_____x(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, thoughtIds);
            }
        }

        /// <summary>
        /// Tracks the current attachment of the thought in `_____x__x_xxxx_x__x_xxxx`: the first
        /// one whose name starts with a decoded prefix. A new one, or force, replaces the cached
        /// `_x_____xxxxx_x___xxxxx__` and notifies the listener. Losing it clears the cache. The
        /// path of the attachment that was replaced is then passed on.
        /// </summary>
        protected override void _x_xx_____x___x_x_xxxx__(bool force)
        {
            AttachmentEntity? previous = null;
            AttachmentEntity? current = null;
            if (_x_x_x_xx_xx__xx___x_x_._____x__x_xxxx_x__x_xxxx.HasValue)
            {
                var result = _xx_xxx__x_xxxxxx__x_x__.__xxxxx_xx__xx__x__xx_x(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_,
                    _x_x_x_xx_xx__xx___x_x_._____x__x_xxxx_x__x_xxxx.Value, AttachmentEntity._x__x__xx_x_x___xxxx__.Thought);
                if (result._x_xx_x__xx_xxx__xx_x())
                    current = result.Data.Attachments.FirstOrDefault(attachment =>
                        attachment.Name?.StartsWith(Decode("", "ÖÇ\u007Fª")) ?? false);
            }

            if (current != null)
            {
                // Compared by reference, so a freshly loaded but equal entity also counts as a
                // change.
                if (!ReferenceEquals(current, _x_____xxxxx_x___xxxxx__) || force)
                {
                    // With no cached value, the previous attachment comes from
                    // `_xxxx_xxxx_xxx_x___xxx__` without refresh.
                    previous = _x_____xxxxx_x___xxxxx__ ?? _xxxx_xxxx_xxx_x___xxx__(false, out bool _);
                    _x_____xxxxx_x___xxxxx__ = current;
                    _____xxx__xxx____xx_x_x.__xx___x_xx_x_xx__x____(false);
                }
            }
            else if (_x_____xxxxx_x___xxxxx__ != null)
            {
                previous = _x_____xxxxx_x___xxxxx__;
                _x_____xxxxx_x___xxxxx__ = null;
                _____xxx__xxx____xx_x_x.__xx___x_xx_x_xx__x____(false);
            }

            // Runs for a replacement as well as for a removal, but not when nothing changed.
            if (previous != null)
                _____xxx__xxx____xx_x_x._x__x_x_x_x_x__xx_xx_xx_(PathResolver._x____xxxx__x__xxxx_xx(previous));
        }

        /// <summary>
        /// Path from the resolver's `_x_xx____xxxx___xxxxxxx` for a source.
        /// </summary>
        protected override string _xx_x_x__xxx___xx_xx_xxx(Guid sourceId) => PathResolver._x_xx____xxxx___xxxxxxx(sourceId);

        /// <summary>
        /// Searches with this manager as context, passing onResults and cancellation through, and
        /// returns the list from the awaited result.
        /// </summary>
        public async System.Threading.Tasks.Task<List<__xx_xxx___x____x_xxxx__>> _xxx__x_xx_xx_______x___(string query, int maxResults,
            _xx_xx__x_xx__xx_____xx filter, Action<List<__xx_xxx___x____x_xxxx__>> onResults,
            System.Threading.CancellationTokenSource cancellation)
        {
            return (await __x_x____x____x_x_xx_xx_._x__x_xx__x_x__xx_xxxxx_(query, maxResults, this, onResults, cancellation,
                filter, null))._x_x_xx_xx__x____xxxx__x;
        }

        /// <summary>
        /// Searches across the given brain ids together with the value `__x_______xxx__x_x___x_` of
        /// `__x____x__xx_x_xx_xx__x`. The list is returned the same way.
        /// </summary>
        public async System.Threading.Tasks.Task<List<__xx_xxx___x____x_xxxx__>> ___x______x_______xxx_x(string query, int maxResults,
            List<Guid> brainIds, _xx_xx__x_xx__xx_____xx filter, Action<List<__xx_xxx___x____x_xxxx__>> onResults,
            System.Threading.CancellationTokenSource cancellation)
        {
            return (await __x_x____x____x_x_xx_xx_._____xx_x_____xx___x__(query, maxResults, __x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_,
                brainIds, onResults, cancellation, filter, null))._x_x_xx_xx__x____xxxx__x;
        }

        /// <summary>
        /// A single logger shared by all instances, created with a decoded name.
        /// </summary>
        protected static readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger ___xxx__xxx___x__xx_xxx_ =
            _xxxxxxxxxx_xx_x___xxx_x.GetLogger(Decode("", ""));
    }
}
