/*
 * Resolves attachment sources, display names and labels for thoughts and links, and saves note
 * text for an item. Each lookup goes through one shared helper, always passing the same static
 * member, and takes the Thought or Link result according to the kind. Saving legacy notes first
 * copies referenced files into the item's notes folder and rewrites their references. It then
 * appends the text of matching attachments, copies older attachment files under fresh Guids and
 * rewrites those Guids before storing. Paths from the folder listings are normalized so that file
 * sets compare regardless of case or slash direction.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_;
using WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_;

namespace WelreLio._xx_xx_x__xx______x____x
{
    public partial class __x_xx____x_xxx__xx_x_xx
    {
        /// <summary>
        /// Chooses the lookup by the request's kind and returns only the matching part of its
        /// result, so a Thought request never returns a link.
        /// </summary>
        public IAttachmentSource __x_xxx_xxxx_xxxx_x__(__x__xx_xx___xxxx_xx____ request)
        {
            if (request._xx__xx_x_____xx_xx__xx == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought)
            {
                return _xxxx_xx___x_xxxx___x___.____x_xx_x__xx__xx_x___(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, request._______x_xxx_x_x_x_x_xx_).Thought;
            }
            else if (request._xx__xx_x_____xx_xx__xx == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Link)
            {
                return _xxxx_xx___x_xxxx___x___._x__xx_xxxx_xxxxxxxxx_x(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, request._______x_xxx_x_x_x_x_xx_).Link;
            }
            else
            {
                // Any kind other than Thought or Link ends here, and the message carries the
                // kind's value to show which one was rejected.
                throw new Exception(___x__xx_x_x_x_x___x___x("", "G¾¨¥Püg;¢ëô&") + String.Format("{0}", request._xx__xx_x_____xx_xx__xx));
            }
        }

        /// <summary>
        /// Resolves a bare id without knowing its kind, so the order of the two lookups matters.
        /// </summary>
        public IAttachmentSource __x_xxx_xxxx_xxxx_x__(Guid id)
        {
            IAttachmentSource source;
            // The Thought lookup runs first, so an id that resolves as a thought never reaches the
            // Link lookup.
            source = _xxxx_xx___x_xxxx___x___.____x_xx_x__xx__xx_x___(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, id).Thought;
            if (source != null)
            {
                return source;
            }
            // Returned as is, so this may be null when neither lookup finds the id.
            source = _xxxx_xx___x_xxxx___x___._x__xx_xxxx_xxxxxxxxx_x(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, id).Link;
            return source;
        }

        /// <summary>
        /// Returns the display name for a thought or a link, or "" for any other kind.
        /// </summary>
        public String _x__x___x_xxx__x_x__x_x_(Guid id, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ kind)
        {
            String name = "";

            if (kind == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought)
            {
                // The result of this lookup is dereferenced directly, so the thought must exist.
                name = _x______x__xx__x_x_xxxxx(id).Thought._xx___x_xx_xxx__xxx_xx__;
            }
            else if (kind == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Link)
            {
                __x_xxxx__x_xx_x_xx___x link = _x_xxxxxxx_xx_xx__xx__(id).Link;
                // A link with an empty or null name of its own gets a name built from the names of
                // its two end thoughts.
                if (String.IsNullOrEmpty(link._xx___x_xx_xxx__xxx_xx__))
                {
                    // When an end thought cannot be found, its Guid string stands in for its name.
                    // For example, a missing thought A gives text such as "3f2a…" in place of A's
                    // name.
                    String nameA = _x______x__xx__x_x_xxxxx(link.ThoughtIdA) == null ? link.ThoughtIdA.ToString() : _x______x__xx__x_x_xxxxx(link.ThoughtIdA).Thought._xx___x_xx_xxx__xxx_xx__;
                    String nameB = _x______x__xx__x_x_xxxxx(link.ThoughtIdB) == null ? link.ThoughtIdB.ToString() : _x______x__xx__x_x_xxxxx(link.ThoughtIdB).Thought._xx___x_xx_xxx__xxx_xx__;

                    name = _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("", ""), new string[] { nameA, nameB });
                }
                else
                {
                    name = link._xx___x_xx_xxx__xxx_xx__;
                }

                // Only the link branch maps null to "". The thought branch returns whatever name
                // the thought holds.
                name = name == null ? "" : name;
            }

            return name;
        }

        /// <summary>
        /// Mirrors the name method, except that a thought yields its Label instead of its name. The
        /// link branch is identical, so links have no separate label.
        /// </summary>
        public String ____x__xxx__x_x__xx__x__(Guid id, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ kind)
        {
            String label = "";

            if (kind == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought)
            {
                label = _x______x__xx__x_x_xxxxx(id).Thought.Label;
            }
            else if (kind == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Link)
            {
                __x_xxxx__x_xx_x_xx___x link = _x_xxxxxxx_xx_xx__xx__(id).Link;
                if (String.IsNullOrEmpty(link._xx___x_xx_xxx__xxx_xx__))
                {
                    String nameA = _x______x__xx__x_x_xxxxx(link.ThoughtIdA) == null ? link.ThoughtIdA.ToString() : _x______x__xx__x_x_xxxxx(link.ThoughtIdA).Thought._xx___x_xx_xxx__xxx_xx__;
                    String nameB = _x______x__xx__x_x_xxxxx(link.ThoughtIdB) == null ? link.ThoughtIdB.ToString() : _x______x__xx__x_x_xxxxx(link.ThoughtIdB).Thought._xx___x_xx_xxx__xxx_xx__;

                    label = _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("", ""), new string[] { nameA, nameB });
                }
                else
                {
                    label = link._xx___x_xx_xxx__xxx_xx__;
                }

                label = label == null ? "" : label;
            }

            return label;
        }

        /// <summary>
        /// Always builds the text from both end thoughts with its own format key, even when the
        /// link has a name of its own.
        /// </summary>
        public String ___x__xxx__x_xxxxxx_____(Guid linkId)
        {
            __x_xxxx__x_xx_x_xx___x link = _x_xxxxxxx_xx_xx__xx__(linkId).Link;
            // As in the name methods, a thought that cannot be found contributes its Guid string.
            String nameA = _x______x__xx__x_x_xxxxx(link.ThoughtIdA) == null ? link.ThoughtIdA.ToString() : _x______x__xx__x_x_xxxxx(link.ThoughtIdA).Thought._xx___x_xx_xxx__xxx_xx__;
            String nameB = _x______x__xx__x_x_xxxxx(link.ThoughtIdB) == null ? link.ThoughtIdB.ToString() : _x______x__xx__x_x_xxxxx(link.ThoughtIdB).Thought._xx___x_xx_xxx__xxx_xx__;

            return _x___xx__x_____x__xxxxxx.GetText(___x__xx_x_x_x_x___x___x("", "v\u001B|D ^¼"), new string[] { nameA, nameB });
        }

        /// <summary>
        /// Passes the text, together with a static member and two constant strings, to a single
        /// helper call, and returns that call's result.
        /// </summary>
        public static String _x__xx_x__xx_xxxxxx_____(String text)
        {
            return _x__xx__x_xxx________xxx._x______xx__xx_xx_xx_(___xx_xxx_____x___xx_x__, text, ___x__xx_x_x_x_x___x___x("\u0004GRDN~", ""), ___x__xx_x_x_x_x___x___x("»", ""));
        }
        /// <summary>
        /// Picks one of two static prefix fields by the flag and appends the name, with one
        /// substring replaced, to form the marker that the next method removes.
        /// </summary>
        public static String __x____x______x____x__x_(String name, Boolean useFirstPrefix)
        {
            if (useFirstPrefix)
            {
                return _____x___x_x_xx______x__ + name.Replace(___x__xx_x_x_x_x___x___x("\u0086", "\u0008Ã0Þ\u008FtSþQÊ«a§7¶"), ___x__xx_x_x_x_x___x___x("\u001E", ""));
            }
            return ___xxx_x__xxxxx__xxxxxx + name.Replace(___x__xx_x_x_x_x___x___x("$", "½®\u008F|:\u000E"), ___x__xx_x_x_x_x___x___x("±", "B\u0006;\u001By¯P\u0017+£ùÎº"));
        }

        public static String _____x_xxxx____x__xxxx__(String text, String name, Boolean useFirstPrefix)
        {
            // The marker must be replaced before the two later transformations run, because it is
            // matched against the text as the caller supplied it.
            text = text.Replace(__x____x______x____x__x_(name, useFirstPrefix), _x__xx_x_x_x_xxx_x______.__x___x_____x______x);
            text = _x__xx_x__xx_xxxxxx_____(text);
            text = _x__xx__x_xxx________xxx._xx___x_xx___xx_x___xx_x(text);
            return text;
        }

        /// <summary>
        /// Saves text for an item; both note formats are handled before the final store call, which
        /// always runs.
        /// </summary>
        public LogicBasicResponse _x__x__xxx____x_xxxx__(Guid id, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ kind, String text, Boolean useFirstPrefix, _x_x_x___x__x___x__x_xx format)
        {
            String name = __x___x_x___x__xx_x_x__x(id);

            if (format == _x_x_x___x__x___x__x_xx.Notes || format == _x_x_x___x__x___x__x_xx.Notes)
            {
                // For Notes, the name marker is removed and the text is normalized before it is
                // stored, and the same rewritten text reaches the final store call.
                text = _____x_xxxx____x__xxxx__(text, name, useFirstPrefix);
                __xx__xx_x__x_xx__x__(id, text);
            }

            if (format == _x_x_x___x__x___x__x_xx.LegacyNotes)
            {
                // Copies referenced files into the notes folder first, so the text below already
                // points at the new file names.
                text = ___xx__xx__x___x__x__x_(id, kind, text);

                // Keeps only internal-file attachments whose name ends with a constant suffix,
                // compared case-insensitively, and whose flag is not set.
                IEnumerable<_xxxxxx_xx_xxx_xx___x_xx> attachments = _x__xx_xx_x_xx__xxxxx_(id, kind, true, false).Item.Where(attachment => attachment._xxxx_x____xxxx__x___xx == _x_xx__x___x_x_x_x____x_.InternalFile && attachment._x______x____x__xxx__xx_.EndsWith(___x__xx_x_x_x_x___x___x("v2\u0002", "\u009AÐS\u0099ø¦"), StringComparison.InvariantCultureIgnoreCase) && !attachment._x_x__x_x_x__x__x_x___xx);
                String combinedText = "";
                if (attachments.Any())
                {
                    // there are 1 or more attachments, need to load their content and append.
                    StringBuilder builder = new StringBuilder();
                    // The note text comes first, and each attachment's content follows with a
                    // constant separator after it.
                    builder.Append(text);
                    foreach (_xxxxxx_xx_xxx_xx___x_xx attachment in attachments)
                    {
                        _xxx__x_xxxx____xx_x_ file = ____xx_xx_x_xx____x_x_x(attachment._x_xxxx____xx_x__xx_x___);
                        String content = "";
                        // Disposing the reader closes the file stream it wraps.
                        using (StreamReader reader = new StreamReader(file._x___x__x_x_x_xx_xxxx_))
                        {
                            content = reader.ReadToEnd();
                        }
                        builder.Append(content);
                        builder.Append(___x__xx_x_x_x_x___x___x("ö", "ÈæÞn}êq\u0097j"));
                    }
                    combinedText = builder.ToString();
                }
                else
                {
                    combinedText = text;
                }

                // Scans the combined text, attachment contents included, so references that appear
                // only inside attachments are also copied.
                Dictionary<Guid, Guid> mapping = __xxx__x___xx_x_xxx___xx(id, kind, combinedText);

                // Each old Guid is replaced in both strings. `text` goes to the final store call,
                // while `combinedText`, which keeps the appended contents, goes to the separate
                // store call below.
                foreach (Guid oldId in mapping.Keys)
                {
                    text = text.Replace(oldId.ToString(), mapping[oldId].ToString());
                    combinedText = combinedText.Replace(oldId.ToString(), mapping[oldId].ToString());
                }

                __x_x__xxx_xxx__xxx__x__(id, combinedText);
            }

            return _xxxx_xx___x_xxxx___x___._xx__x_xx_xx_x__x_xx___x(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, id, kind, text, format);
        }

        /// <summary>
        /// Returns the old-to-new Guid map for every referenced file that had to be copied from an
        /// existing attachment.
        /// </summary>
        private Dictionary<Guid, Guid> __xxx__x___xx_x_xxx___xx(Guid id, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ kind, String text)
        {
            Dictionary<Guid, Guid> mapping = new Dictionary<Guid, Guid>();
            HashSet<String> fileNames = __xx_xxxx_xxxx__xx_x_x_x(text);
            String folder = _xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_.___x__xx_xx_xx__x_xx___x(id);

            foreach (String fileName in fileNames)
            {
                String path = Path.Combine(folder, fileName);
                Guid oldId;
                // A file is handled only when it is absent from the notes folder, its name without
                // extension parses as a Guid, and registering it as a NotesAsset under that Guid
                // does not succeed.
                if (!File.Exists(path)
                    && Guid.TryParse(Path.GetFileNameWithoutExtension(path), out oldId)
                    && !((LogicResponse<__xx_xxxxx_x___x_xx__x__>)_xxxx_xx___x_xxxx___x___._x______xxxx_xx__x_x_(____x_xxxx_____xxx_xxxx_, id, kind, path, oldId, _x_xx__x___x_x_x_x____x_.NotesAsset)).Succeeded())
                {
                    _xxxxxx_xx_xxx_xx___x_xx attachment = _x_x__x_x_xx___x_xx__x__(oldId);
                    // Without a known attachment or its file on disk, nothing can be copied, so no
                    // mapping is recorded for that name.
                    if (attachment == null || !File.Exists(attachment.__xxxxx__xxxxxxxxxxx__x_))
                    {
                        continue;
                    }

                    // record the mapping
                    Guid newId = Guid.NewGuid();
                    mapping.Add(oldId, newId);

                    // copy the file
                    String newFileName = newId.ToString() + Path.GetExtension(attachment.__xxxxx__xxxxxxxxxxx__x_);
                    String destination = Path.Combine(folder, newFileName);

                    // Creating the folder does nothing when it already exists, and it must come
                    // before the copy.
                    Directory.CreateDirectory(folder);
                    File.Copy(attachment.__xxxxx__xxxxxxxxxxx__x_, destination);

                    // Registers the copied file for the item, so the rewritten reference in the
                    // text resolves.
                    _xx_xxx_x_xxxxxxx_xxx__x(destination, id, kind);
                }
            }

            return mapping;
        }

        /// <summary>
        /// Collects capture group 1 of every regex match. The set removes duplicate names, so each
        /// file is handled once.
        /// </summary>
        private HashSet<String> __xx_xxxx_xxxx__xx_x_x_x(String text)
        {
            HashSet<String> fileNames = new HashSet<String>();

            Regex regex = new Regex(___x__xx_x_x_x_x___x___x("W:7DFZT`l'5u6\u000B\u000C\u0013\u001EñÕ¿¿Å\u0095\u0081\u008Aûì\u008E®û»¹\u0090Ê\u0084,S?;$e\u0006tXm!\u0013.h\u001EG*HR¿Ì¹ÝÃ\u0084ÖêÅñ±þ\u0081ÑÅÖ·ÐCm>||S\u001BK\u0010\u001F{\u007F`!J(\u0014Qå×ê©\u00ADÛñ\u009A\u0093²§·«©\u0080\u008E\u0083\u0086hywkmSKO](.f\u007FsN7[", "ÞXóß{Sn\u0090\\Ý¬æÖº"), RegexOptions.None);

            foreach (Match match in regex.Matches(text))
            {
                String fileName = match.Groups[1].Value;
                fileNames.Add(fileName);
            }

            return fileNames;
        }

        /// <summary>
        /// Rewrites file references in legacy text to point at fresh copies in the notes folder.
        /// </summary>
        private String ___xx__xx__x___x__x__x_(Guid id, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ kind, String text)
        {
            // get list of files that are known attachments
            foreach (String fileName in ___xxx__x_xx____(text))
            {
                // Files are copied from the item's source folder into its notes folder, which is
                // the folder that the Guid-mapping method uses.
                String sourceFolder = _xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_._xxxxxx__xx_xx____xx____(id);
                String targetFolder = _xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_.___x__xx_xx_xx__x_xx___x(id);

                String sourcePath = Path.Combine(sourceFolder, fileName);
                String extension = Path.GetExtension(sourcePath);
                // Each copy gets a new Guid name, so repeated saves never collide with earlier
                // copies.
                String newFileName = Guid.NewGuid().ToString() + extension;
                String targetPath = Path.Combine(targetFolder, newFileName);

                // When the source file does not exist, no copy is made and the reference in the
                // text stays as it was.
                if (File.Exists(sourcePath))
                {

                    // now copy the file and modify the values
                    Directory.CreateDirectory(targetFolder);
                    File.Copy(sourcePath, targetPath);

                    __xxxx_____xxx_xx_x__xx(targetPath, id, kind, _x_xx__x___x_x_x_x____x_.NotesAsset);

                    // Replaces the old prefixed reference with a reference built from constant
                    // parts, two static path members and the new file name.
                    text = text.Replace(___x__xx_x_x_x_x___x___x(" AyiAX\u001D", "") + fileName, ___x__xx_x_x_x_x___x___x("ù", "") + _x___xx_x__xxx__xxxxxx.___xxx_x__xxx_x_xx__xxxx + ___x__xx_x_x_x_x___x___x("\u0004", "ÑÄ³à\u0082*") + _x___xx_x__xxx__xxxxxx._xx_xxx___xx_xxxxx_ + ___x__xx_x_x_x_x___x___x("1", "") + newFileName);
                }
            }

            return text;
        }

        /// <summary>
        /// Same extraction as the other file-name method, but with a different pattern. Group 1 is
        /// the file name, and duplicates are merged.
        /// </summary>
        private HashSet<String> ___xxx__x_xx____(String text)
        {
            HashSet<String> fileNames = new HashSet<String>();

            Regex regex = new Regex(___x__xx_x_x_x_x___x___x(" «ÄþìúÕñ\u009B\u0093\u0099ùýî\u009FÈª\u0092×dTk/c\u0008w\u0003\u0017x\tb\u0010<I\r/\u0002´ú£Î¬\u008E\u0093ð\u0095ù§à²\u0086\u0099Ý\u008DÚ¥6 -Z\u000FoQ\u001AX\u00187g'L3_[DÅ¦Ôø\u008DÁóÎ\u008Dñ·\u008Dö÷\u0096\u0083\u0093\u0087toshcL]SG1?7+9\u000C\nZS¯¢Ó¿", "\u008B\u000CÅ\u001FòT¥'"), RegexOptions.None);
            foreach (Match match in regex.Matches(text))
            {
                String fileName = match.Groups[1].Value;
                fileNames.Add(fileName);
            }

            return fileNames;
        }

        /// <summary>
        /// Acts only on the Target part, passing false to the store call; any other part does
        /// nothing.
        /// </summary>
        public void _x_______x__x_xxxx__xx_x(Guid id, _xxx_xx_x_xxxx__x_x_x part)
        {
            if (part == _xxx_xx_x_xxxx__x_x_x.Target)
            {
                _xxxx_xx___x_xxxx___x___.___xxxxxx_xxxxx_xx__xxxx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, id, false);
            }
        }

        public void __xx_xxx_xx____x_xxx_xx_(Guid id, Int32 value)
        {
            _xxxx_xx___x_xxxx___x___.______xx__x__x_xx_____(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, id, value);
        }

        /// <summary>
        /// Lists the normalized paths in the item's notes folder, skipping names that start with a
        /// constant prefix, compared case-insensitively. A missing folder gives an empty set.
        /// </summary>
        private HashSet<String> _x__xxxx__x_xxx_x_xxxx_(Guid id)
        {
            HashSet<String> files = new HashSet<String>();

            String folder = _xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_.___x__xx_xx_xx__x_xx___x(id);
            if (!Directory.Exists(folder))
            {
                return files;
            }

            foreach (String path in Directory.GetFiles(folder))
            {
                String fileName = Path.GetFileName(path);
                if (!fileName.StartsWith(___x__xx_x_x_x_x___x___x("\u0097", ""), StringComparison.InvariantCultureIgnoreCase))
                {
                    files.Add(_x_x__xx___x__xx_x__xxx_(path));
                }
            }

            return files;
        }

        /// <summary>
        /// Lists the normalized paths in the item's source folder. Names starting with either a
        /// constant prefix or the Notes-format prefix are excluded.
        /// </summary>
        private HashSet<String> ___x___x_xx____x_x_xx__x(Guid id)
        {
            HashSet<String> files = new HashSet<String>();

            String folder = _xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_._xxxxxx__xx_xx____xx____(id);
            if (!Directory.Exists(folder))
            {
                return files;
            }

            foreach (String path in Directory.GetFiles(folder))
            {
                String fileName = Path.GetFileName(path);
                if (!fileName.StartsWith(___x__xx_x_x_x_x___x___x("µ", "é0z\u0007Aßù®ú?<\u001C$"), StringComparison.InvariantCultureIgnoreCase)
                        && !fileName.StartsWith(_x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(_x_x_x___x__x___x__x_xx.Notes), StringComparison.InvariantCultureIgnoreCase))
                {
                    files.Add(_x_x__xx___x__xx_x__xxx_(path));
                }
            }

            return files;
        }

        /// <summary>
        /// Normalizes a path for set comparison. For example, "C:\Data\A.TXT" becomes
        /// "c:/data/a.txt".
        /// </summary>
        private String _x_x__xx___x__xx_x__xxx_(String path)
        {
            path = path.Replace('\\', '/');
            return path.ToLowerInvariant();
        }

        public __xxxxxxxxxx_xxx____xx_x _xxx_x__xxx___x_x___x___(Guid id)
        {
            // Collapses a failed lookup to null, so callers test for null instead of inspecting
            // the response.
            LogicGenericResponse<__xxxxxxxxxx_xxx____xx_x> result = _xxxx_xx___x_xxxx___x___.___xx_x___xxx__xxx_x__xx(____x_xxxx_____xxx_xxxx_, id);
            if (((LogicResponse<LogicGenericResponse<__xxxxxxxxxx_xxx____xx_x>>)result).Succeeded())
            {
                return result.Item;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Passes the item straight to the store, with no check or change.
        /// </summary>
        public void __xx_x_xx_xx________xxx(__xxxxxxxxxx_xxx____xx_x item)
        {
            _xxxx_xx___x_xxxx___x___._x_x_xx__xx____x__x__x(item);
        }
    }
}
