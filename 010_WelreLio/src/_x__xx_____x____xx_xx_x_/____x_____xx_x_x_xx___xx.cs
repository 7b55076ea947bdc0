/*
 * Scans entity content for file paths, relocates or re-registers the files behind them, and
 * rewrites the content around them; it also handles thought operations such as creating children,
 * repositioning and moving siblings, creating attachments, checking path lengths and showing
 * search results. ProcessLinkedFiles splits the content around each Guid-named path, then chooses
 * to log it, register it again, or copy it under a new Guid, and ends by calling
 * ReplaceFolderPlaceholder. MoveThoughts works out new positions between neighbouring siblings and
 * applies them one at a time through SetThoughtPosition. Most operations log through
 * _x__xx__x_xx___xxx__xxxx before calling __xx_____xx______xx_x_ with the brain id held in
 * __x_xx__xxxxx__xxxx_xx__.
 */
using CalsaVia;
using WelreLio._xx___xxxx_____xxxxx__;

using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio;
using _xx____xxx____x_x_x_;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;


using System.Text;

namespace WelreLio._x__xx_____x____xx_xx_x_
{
	public abstract partial class ____x_____xx_x_x_xx___xx
	{
	    /// <summary>
	    /// Passes text and key to EncodedStringTable.Decode; every literal message, prefix and
	    /// separator in this class is produced this way.
	    /// </summary>
	    private static string _____x_x__x__x_x__x__xxx(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Content is passed by ref and rewritten in place; the return value is true only when a
        /// re-registration or copy branch rewrote a reference, and the placeholder replacement at
        /// the end does not set it.
        /// </summary>
        private bool ProcessLinkedFiles(Guid entityId, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ entityType, ref string content, bool useAbsolutePaths, bool escapeContent, string? folderPrefix)
        {
            bool changed = false;
            // The raw folder is used for path extraction; it is then reassigned at the later step,
            // and only that reassigned form is used in the StartsWith checks.
            string folder = ___x_xxxxxx___xxx_xx(entityId);
            var paths = __xx____xx___xxxx____x_x(content, folder);
            HashSet<string> knownPaths = __x__xx_xxxx___x_x_xxx_x(entityId);
            // Paths already known for the entity are removed, and the set form means a path that
            // appears several times in the content is handled once.
            paths.ExceptWith(knownPaths);

            folder = ____x__x___xx___x__xxxx_(folder);
            foreach (var path in paths)
            {
                // Paths that begin with either decoded prefix are skipped outright.
                if (path.StartsWith(_____x_x__x__x_x__x__xxx("E@O2s", "\u0082\u001E&f")) || path.StartsWith(_____x_x__x__x_x__x__xxx("", "éNá½\u0010")))
                {
                    continue;
                }
                bool exists = File.Exists(path);
                string? fileName = null;

                // An ArgumentException from the file-name call skips only this path instead of
                // ending the whole loop.
                try
                {
                    fileName = Path.GetFileNameWithoutExtension(path);
                }
                catch (ArgumentException)
                {
                    continue;
                }

                Guid parsedId;
                // Only paths whose file name parses as a Guid are handled, so the later new
                // Guid(fileName) calls get text that has already parsed.
                if (Guid.TryParse(fileName, out parsedId))
                {
                    // IndexOf finds the first occurrence of the Guid text, and start is the
                    // nearest of the three markers before it; for example, markers found at 10, -1
                    // and 4 give start 10, while -1 from all three skips the path.
                    int idIndex = content.IndexOf(fileName);
                    int start = Math.Max(Math.Max(content.LastIndexOf(_x_x_xx___x____xxx__x__x, idIndex), content.LastIndexOf(_x____xx__xx___x__x_x_, idIndex)),
                        content.LastIndexOf(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.______xxx_xx______xxx__x, idIndex));

                    if (start >= 0)
                    {
                        // The content is split into before (up to the marker), prefix (from the
                        // marker to the Guid) and after (from the Guid on), so a rewrite replaces
                        // only the prefix and keeps the file name.
                        string before = content.Substring(0, start);
                        string after = content.Substring(idIndex);
                        string prefix = content.Substring(start, idIndex - start);

                        // A prefix longer than 260 characters, or one holding a newline or a
                        // quote, is not treated as a path; it is logged and the content is left
                        // unchanged.
                        if (prefix.Length > 260 || prefix.Contains('\n') || prefix.Contains('"') || prefix.Contains('\''))
                        {
                            _x__xx__x_xx___xxx__xxxx.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("", "¸ìOô\u0014t¤~a\u0004") + path + _____x_x__x__x_x__x__xxx("", "") + $@"{entityId}"));
                        }
                        else if (!exists)
                        {
                            // A missing file inside the entity folder is registered again but the
                            // content is not touched, and the result of the call is not checked.
                            if (path.StartsWith(folder))
                            {
                                _x__xx__x_xx___xxx__xxxx._x_____xx______xx_x__x_x(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("&\u001EñýÿåûèÅÀÉ¨¦¨\u0098²\u0090\u008E\u0081¸r{jb\\P_SZ(*+;(\u0010JRI_ÔèçïÍÛÙÙÙåª¡µ\u008CÈ\u009B\u0084\u009Cvd):", "") + path));
                                __xx_____xx______xx_x_._xx__xxxx_xx_xx_x______x(__x___xxxx__x_x______x__, entityId, entityType, path, new Guid(fileName), _x_xx__x_xxxx__x_xxxxx_x.____x_x_xx_xx__x__x__);
                            }
                            else
                            {
                                // For a missing file outside the folder, the reference is pointed
                                // at the placeholder only when the registration call reports
                                // success.
                                _x__xx__x_xx___xxx__xxxx._x_____xx______xx_x__x_x(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("jZ59;)\u0007$\u0019\u0004\rìâôÔÎÜÊÅü·¸·\u00AD¡\u0093\u009A\u0094\u009FlfwwTT\u000E\u0016\u000Ec\u00184++\t\u001F\u001D\u0015å©öåñÈ\u008CÇÈ\u00A0»§ìý", "") + path));
                                if (__xx_____xx______xx_x_._xx__xxxx_xx_xx_x______x(__x___xxxx__x_x______x__, entityId, entityType, path, new Guid(fileName), _x_xx__x_xxxx__x_xxxxx_x.____x_x_xx_xx__x__x__)._x___xxx_x_x__x_x_x__x_())
                                {
                                    content = before + WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.______xxx_xx______xxx__x + _____x_x__x__x_x__x__xxx("ö", "") + after;
                                    changed = true;
                                }
                            }
                        }
                        else if (!path.StartsWith(folder))
                        {
                            // An existing file outside the entity folder is copied into it under a
                            // fresh Guid name and registered, and the content is redirected to the
                            // copy.
                            _x__xx__x_xx___xxx__xxxx._x_____xx______xx_x__x_x(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("ÑïâìðÔÈùÒ±º¹¹¹«\u0083\u0087\u009FqHcd{QmGN +';8\n\u001F\u0001Y£´®ÖóÓÓØÖØæ«¦´\u008FÓÐ", "\u0001·dfåO\u0081`ÓèìÓa") + path));

                            Guid newId = Guid.NewGuid();
                            // For example, C:\other\<oldGuid>.png becomes <entity
                            // folder>\<newGuid>.png, with every occurrence of the old Guid in the
                            // file name replaced.
                            string copyPath = Path.Combine(___x_xxxxxx___xxx_xx(entityId), Path.GetFileName(path).Replace(fileName, newId.ToString()));
                            // File.Copy is called without overwrite, and no exception is caught
                            // here, so an IO failure leaves the method before the content is
                            // rewritten for this path.
                            File.Copy(path, copyPath);
                            __xx_x_________xxxx____x(copyPath, entityId, entityType);


                            // Replacing the old Guid across all of after also redirects any later
                            // references to the same file; later iterations then search this
                            // updated content.
                            content = before + WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.______xxx_xx______xxx__x + _____x_x__x__x_x__x__xxx("?", "") + after.Replace(fileName, newId.ToString());
                            changed = true;
                        }
                        else
                        {
                            // An existing file that is already inside the folder but not known is
                            // only logged.
                            _x__xx__x_xx___xxx__xxxx.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("", "") + path));
                        }

                    }
                }
            }
            // A non-null folderPrefix takes precedence; otherwise the replacement is derived from
            // the entity folder and useAbsolutePaths.
            var replacement = folderPrefix ?? _xx__xx_x_x__xx___xx(___x_xxxxxx___xxx_xx(entityId), useAbsolutePaths);
            content = ReplaceFolderPlaceholder(content, replacement, useAbsolutePaths, escapeContent);
            return changed;
        }

        /// <summary>
        /// Both the brain id and the current entity must match for this to be true.
        /// </summary>
        public bool IsCurrentEntity(Guid brainId, Guid entityId )
        {
            return __x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx == brainId && IsCurrentEntity(entityId);
        }

        private bool IsCurrentEntity( Guid entityId )
        {
            // When there is no current entity, the result is false.
            return _xx__xx_xxxxx__x_xxx__x != null && _xx__xx_xxxxx__x_xxx__x.Id == entityId;
        }

        protected WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ CreateChildThought(string name, Guid sourceId, bool option)
        {
            _x__xx__x_xx___xxx__xxxx._x_____xx______xx_x__x_x(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("", "\u000C(v~3É¿\u0004ÉtÜñ@"), name, sourceId));

            // The child is created inside the scope that this call returns, and the scope is
            // disposed after the response is obtained.
            using (_xxx__x_xx_x_x__xx_xxx_x.___x____xxx_xxx_xxx___x(null))
            {
                return __xx_____xx______xx_x_.___x___xx_xx_x__x_____x_(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, sourceId, name, option);
            }
        }

        protected WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ SetThoughtPosition(double position, Guid thoughtId)
        {
            _x__xx__x_xx___xxx__xxxx._x_____xx______xx_x__x_x(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("÷ÎÆ\u0099\u0081³º´¿\u008B\u0087\u0094\u0096t'^zoJ^XWQf9;{\u0019Y\rW\u0018êþ³ûÕÜÎÕÕ©®¼\u00ADÀ®ªÕ\u00875v", "/ñy\nxM"), position, thoughtId));

            WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ response = __xx_____xx______xx_x_._xxx__xx_x_x_x__xxxxx__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, position);
            // The first attachment is passed on only when the call succeeded and returned at least
            // one attachment.
            if (response._x___xxx_x_x__x_x_x__x_() && response.Data.Attachments != null && response.Data.Attachments.Count > 0)
            {
                __xxxx_x_x_______x_xx_x_._xx__xxxxx____x_x__x_xx_(response.Data.Attachments.FirstOrDefault());
            }
            return response;
        }

        public void MoveThoughts(int targetIndex, Guid thoughtId)
        {
            // The lookup result is wrapped as it comes and passed to the list overload.
            _x__x_xx__x_x_xxx_xx_x? thought = ____xx___x__xx__x_xx____(thoughtId);
            var thoughts = new List<_x__x_xx__x_x_xxx_xx_x?> { thought };
            MoveThoughts(targetIndex, thoughts);
        }

        public void MoveThoughts(int targetIndex, List<_x__x_xx__x_x_xxx_xx_x?> thoughts)
        {
            // Siblings are read from the first thought's source, so all thoughts in the list are
            // expected to share that source and type.
            List<_x__x_xx__x_x_xxx_xx_x> siblings = _x_xxx__x__xxx___x__x_x(thoughts[0].SourceId, thoughts[0].SourceType, false).Item;
            List<Guid> siblingIds = siblings.Select(item => item.Id).ToList();
            List<Guid> movedIds = thoughts.Select(item => item.Id).ToList();
            int firstIndex = siblingIds.IndexOf(thoughts[0].Id);

            // The block counts as contiguous only if each thought sits at the sibling index right
            // after the previous one.
            bool contiguous = true;
            int lastIndex = firstIndex;
            for (int i = 1; i < thoughts.Count; i++)
            {
                int index = siblingIds.IndexOf(thoughts[i].Id);
                if (index != lastIndex + 1)
                {
                    contiguous = false;
                    break;
                }
                lastIndex = index;
            }

            // A contiguous block dropped onto itself or just past its end is left as is; for
            // example, thoughts at indices 3 and 4 with targetIndex 3, 4 or 5 do nothing.
            if (contiguous && targetIndex >= firstIndex && targetIndex <= firstIndex + thoughts.Count)
            {
                return;
            }

            _x__x_xx__x_x_xxx_xx_x? previous = null;
            _x__x_xx__x_x_xxx_xx_x? next = null;
            // Moved thoughts are skipped, so previous is the last other sibling before targetIndex
            // and next is the first other sibling at or after it; i still counts the moved
            // thoughts as well.
            for (int i = 0; i < siblings.Count; i++)
            {
                if (!movedIds.Contains(siblings[i].Id))
                {
                    if (i >= targetIndex)
                    {
                        next = siblings[i];
                        break;
                    }
                    previous = siblings[i];
                }
            }

            double start;
            double end;

            if (next == null)
            {
                // With no other sibling on either side there is nothing to place against, so
                // nothing moves.
                if (previous == null)
                {
                    return;
                }
                start = previous.Position;
                // At either end the range reaches 2 past the only neighbour.
                end = previous.Position + 2;
            }
            else if (previous == null)
            {
                start = next.Position - 2;
                end = next.Position;
            }
            else
            {
                start = previous.Position;
                end = next.Position;
            }

            // The range is split evenly; for example, neighbours at 1 and 2 with three thoughts
            // give step 0.25 and positions 1.25, 1.5 and 1.75 in list order.
            double step = (end - start) / (thoughts.Count + 1);

            for (int i = 0; i < thoughts.Count; i++)
            {
                SetThoughtPosition(start + (i + 1) * step, thoughts[i].Id);
            }
        }

        public WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ CreateAttachment(string location, _x_xx__x_xxxx__x_xxxxx_x attachmentType, Guid thoughtId)
        {
            _x__xx__x_xx___xxx__xxxx._x_____xx______xx_x__x_x(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("", ""), location, thoughtId));

            using (_xxx__x_xx_x_x__xx_xxx_x.___x____xxx_xxx_xxx___x(null))
            {
                // As in CreateChildThought, the call runs inside a scope opened with null, and the
                // brain id comes from the shared field.
                return __xx_____xx______xx_x_._xxxx_xxx_xx__xxx__xx__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, attachmentType, location);
            }
        }

        /// <summary>
        /// For the one attachment type handled here, the directory tree is walked and lengths are
        /// measured relative to the parent of path; for other types only the file name is checked,
        /// with 150 characters as the limit in both cases.
        /// </summary>
        protected static bool ValidatePathLength(_x_xx__x_xxxx__x_xxxxx_x attachmentType, string path, out string ? error)
        {
            if (attachmentType == _x_xx__x_xxxx__x_xxxxx_x.___xx____x_xx___xxxx__x)
            {
                var folderName = new DirectoryInfo(path).Name;
                // For example, path C:\data\Docs gives rootLength 8, so C:\data\Docs\a.txt is
                // measured as Docs\a.txt, 10 characters.
                int rootLength = path.Length - folderName.Length;
                var pending = new List<string>();
                var tooLong = new List<string>();

                pending.Add(path);
                while (pending.Count > 0)
                {
                    // Taking the first entry and appending subdirectories makes this a
                    // breadth-first walk.
                    string current = pending.ElementAt(0);
                    pending.Remove(current);

                    // A directory that is already too long is recorded itself and not descended
                    // into.
                    if (current.Length - rootLength > 150)
                    {
                        tooLong.Add(current);
                    }
                    else
                    {
                        foreach (var file in Directory.GetFiles(current))
                        {
                            if (file.Length - rootLength > 150)
                            {
                                tooLong.Add(file);
                                if (tooLong.Count > 10)
                                {
                                    // This break leaves only the file loop; the subdirectories are
                                    // still queued and the outer check then ends the walk, so at
                                    // most 11 entries are collected.
                                    break;
                                }
                            }
                        }
                        foreach (var directory in Directory.GetDirectories(current))
                        {
                            pending.Add(directory);
                        }
                    }

                    if (tooLong.Count > 10)
                    {
                        break;
                    }
                }

                if (tooLong.Count > 0)
                {
                    var list = new StringBuilder();
                    foreach (var item in tooLong)
                    {
                        // Each entry is shown relative to the root, followed by a decoded
                        // separator.
                        list.Append(item.Substring(rootLength) + _____x_x__x__x_x__x__xxx("¿", "®I\u0006·µ\u009F¹Z§"));
                    }
                    // The message is looked up through GetText with the 150 limit as its argument,
                    // and the list of offending paths is appended.
                    error = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_____x_x__x__x_x__x__xxx("b\\GS1d\u001713\u0003+\u001B\u0017æìâÙÿÈÉÀÿ¹«ª³¹©\u008A\u008A", "P\u0096Á~³ÂÁÅ"), 0, 150.ToString()) + _____x_x__x__x_x__x__xxx("RU", "!÷\u0094ª!l\u0087=¦s") + list.ToString();
                    return false;
                }
            }
            else
            {
                string? fileName = Path.GetFileName(path);

                // Only the file name is checked here, not the full path.
                if (fileName.Length > 150)
                {
                    error = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_____x_x__x__x_x__x__xxx("", "\u0014g_p\u0016v"), 0, 150.ToString()) + _____x_x__x__x_x__x__xxx("I@", "ÁAÊuíH\u0016÷\u007F") + fileName;
                    return false;
                }
            }
            // On success error is set to null, so callers can rely on it being assigned.
            error = null;
            return true;
        }

        private static string ReplaceFolderPlaceholder(string content, string replacement, bool useAbsolutePaths, bool escapeContent)
        {
            // Every occurrence of the placeholder is replaced before the optional escaping, so the
            // inserted replacement is escaped as well.
            content = content.Replace(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.______xxx_xx______xxx__x, replacement);

            if (escapeContent)
            {
                content = WelreLio._x_x_xxx__x____x_xx_xx._x_x__x____x___xxx_xx_._x___xxxx_x_x__xx_______(content);
            }

            return content;
        }

        public void ShowSearchResult(ISearchableEntity entity)
        {
            // A matching entity shows only itself, while a link shows both of its end thoughts;
            // any other entity type is ignored.
            if (entity.SearchableEntityType == __xxx___xxxxxxxx_x__x_xx.____xx_xx_xx__xxxxxx)
            {
                __xx__x_x___xxx_x__xxxx_._x___xx_x_xx_______xx__(new Guid[] { entity.Id }, false, true);
            }
            else if(entity.SearchableEntityType == __xxx___xxxxxxxx_x__x_xx.__x_x____xxxx____xx__xx_x_)
            {
                var link = _x_x__x_xx___x__xx___xxx(entity.Id, true).Link;
                if (link != null)
                {
                    __xx__x_x___xxx_x__xxxx_._x___xx_x_xx_______xx__(new Guid[] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
                }
                else
                {
                    // When the link cannot be found, the entity id is logged and nothing is shown.
                    _x__xx__x_xx___xxx__xxxx.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("", "") + $"{entity.Id}"));
                }
            }
        }
	}
}
