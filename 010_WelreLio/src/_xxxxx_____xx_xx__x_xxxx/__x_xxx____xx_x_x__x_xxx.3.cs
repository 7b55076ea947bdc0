/*
 * Builds texts for thoughts and links, prepares item content before it goes to the store, and
 * collects file paths from folders and text. The description and label methods branch on item
 * kind. A link whose own field is empty gets a text formatted from the names of its two endpoint
 * thoughts. The content method rewrites keys in the text and copies referenced files into the
 * item's folder under fresh Guid names. It then swaps old ids for new ones in the text and passes
 * the result to a static store call. The path helpers bring separators and case to one form so
 * that file sets can be compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    public partial class __x_xxx____xx_x_x__x_xxx
    {

        /// <summary>
        /// Returns the empty string for kinds matched by neither branch. A thought gives a field of
        /// its record. A link gives its own field when that is set. Otherwise it gives a text
        /// formatted from both endpoint names, and each name falls back to its Guid string when the
        /// thought lookup returns null.
        /// </summary>
        public string _x__xxx___xx_____xx__x__(Guid itemId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ itemKind)
        {
            var explanation = "";

            if (itemKind == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.___xx____xxx___xx_xxxxx_x)
                explanation = _xx__x_xxxxx___x_x_x(itemId).Thought.__x_x_xxx___x_x___x__x__;

            if (itemKind == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.________xx__x___xx_)
            {
                var link = _xx____xx_x__x_x_____x_x(itemId).Link;

                if (string.IsNullOrEmpty(link.__x_x_xxx___x_x___x__x__))
                {
                    // The lookup runs twice: the first call only tests for null, and the second
                    // reads the field. A missing thought yields its Guid in the default "D" form,
                    // such as "0f8fad5b-d9cb-469f-a165-70867728950e".
                    var nameA = _xx__x_xxxxx___x_x_x(link.ThoughtIdA) == null ? link.ThoughtIdA.ToString() : _xx__x_xxxxx___x_x_x(link.ThoughtIdA).Thought.__x_x_xxx___x_x___x__x__;
                    var nameB = _xx__x_xxxxx___x_x_x(link.ThoughtIdB) == null ? link.ThoughtIdB.ToString() : _xx__x_xxxxx___x_x_x(link.ThoughtIdB).Thought.__x_x_xxx___x_x___x__x__;
                    // The names go to GetText in the order A, B, as the two arguments of the text
                    // fetched by key.
                    explanation = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(___xx_xx_xx__xx_xxxxx_("åÂÚÏ§§¤\u0081·\u0080\u009BÝ¶kg{YqQIw_')::)0\u0002\u0006\u0015å", "EaMc_JRf{P?]W!R\u001EB\u001D:ûW"), new string[] { nameA, nameB });
                }
                else
                {
                    explanation = link.__x_x_xxx___x_x___x__x__;
                }
            }

            return explanation;

        }

        /// <summary>
        /// Follows the same branches as the method above. For a thought it reads Label instead, and
        /// the formatted fallback uses a different text key. A link that has its own field set
        /// returns the same value from both methods.
        /// </summary>
        public string _xxxx__x_x___x____xxx_xx(Guid itemId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ itemKind)
        {
            var label = "";

            if (itemKind == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.___xx____xxx___xx_xxxxx_x)
                label = _xx__x_xxxxx___x_x_x(itemId).Thought.Label;

            if (itemKind == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.________xx__x___xx_)
            {
                var link = _xx____xx_x__x_x_____x_x(itemId).Link;

                if (string.IsNullOrEmpty(link.__x_x_xxx___x_x___x__x__))
                {
                    var nameA = _xx__x_xxxxx___x_x_x(link.ThoughtIdA) == null ? link.ThoughtIdA.ToString() : _xx__x_xxxxx___x_x_x(link.ThoughtIdA).Thought.__x_x_xxx___x_x___x__x__;
                    var nameB = _xx__x_xxxxx___x_x_x(link.ThoughtIdB) == null ? link.ThoughtIdB.ToString() : _xx__x_xxxxx___x_x_x(link.ThoughtIdB).Thought.__x_x_xxx___x_x___x__x__;
                    label = ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(___xx_xx_xx__xx_xxxxx_("ÖÍÕÙÍÄ¿\u009B¼°°¬\u009B°Ä¹¨®³Ö¾¼´ÆÄÏË®×¬°\u00A0§ü0<7êë\r\u0003\t\u007F»õ¢ðæîÞýûé\u00ACë»­¡ì¼¨°ï¹´ÅûöðÈÒÆàÙÕÙÉîëðéùüîÂÇÙ\u00ADÃÙÉÙ¥»×àÔÄÐÉçÝãÙåØèØÁòý«¸Ç¿Ëñã´þõñÆ·ô­½Ú®´­ÍÅ¾¤®¨\u0086ù¨ËÀêâõçÇ¿ÅÀÄ÷ò±ÑÞÙÛÒíÞÜìèâÄò¹££ÄÁ®øÔ¿±ÓÆà»Á", "WÂÙÔ1¬~^§"), new string[] { nameA, nameB });
                }
                else
                {
                    label = link.__x_x_xxx___x_x___x__x__;
                }
            }

            return label;
        }

        /// <summary>
        /// Unlike the two methods above, this always formats from the endpoint names and ignores
        /// the link's own field, even when that field is set.
        /// </summary>
        public string __xx____xx____xx_xx_(Guid linkId)
        {
            var link = _xx____xx_x__x_x_____x_x(linkId).Link;
            var nameA = _xx__x_xxxxx___x_x_x(link.ThoughtIdA) == null ? link.ThoughtIdA.ToString() : _xx__x_xxxxx___x_x_x(link.ThoughtIdA).Thought.__x_x_xxx___x_x___x__x__;
            var nameB = _xx__x_xxxxx___x_x_x(link.ThoughtIdB) == null ? link.ThoughtIdB.ToString() : _xx__x_xxxxx___x_x_x(link.ThoughtIdB).Thought.__x_x_xxx___x_x___x__x__;
            return ___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(___xx_xx_xx__xx_xxxxx_("h]W4\" !\n\n\u000F\u0006V3ïãÿÕÍÝÕóÛ£\u00AD¦¶\u0095¼\u0086\u0082\u0091`", "sJá\u008B<à©\u0088ÌB"), new string[] { nameA, nameB });
        }

        /// <summary>
        /// Passes the text, a static field and two fixed strings to a static helper of another
        /// class, and returns that helper's result unchanged.
        /// </summary>
        public static string __xx__xxxx____xxxx__x_x_(string text)
        {
            return WelreLio._xxx__xxx__xx__x__x_xxxx._____xxxxxx____xx_____x_.__xx_xxx___x____x__x_x_(___x__xx__x_xxxxxxxxxxxx, text, ___xx_xx_xx__xx_xxxxx_("\u0014W\"4>n", "tt1¸TÑúçÃ®¬¹Ò"), ___xx_xx_xx__xx_xxxxx_("·", "¨é%ß\u009Ci"));
        }

        /// <summary>
        /// The flag picks which of two static root strings goes in front. The path has one fixed
        /// sequence replaced before the root is joined to it, so the result is root + rewritten
        /// path.
        /// </summary>
        public static string _x__x__xx__xx_xxxxx___xx(string path, bool useAlternateRoot)
        {
            if (useAlternateRoot)
                return __x___xx_xx___xxxx_x_x_ + path.Replace(___xx_xx_xx__xx_xxxxx_("\u0080", "ô}¤ÅW¡´Ð"), ___xx_xx_xx__xx_xxxxx_("à", ""));

            return ___xxx___xx_xxx_xxxxxxx + path.Replace(___xx_xx_xx__xx_xxxxx_("õ", "åV M\r|o"), ___xx_xx_xx__xx_xxxxx_("ß", ""));
        }

        /// <summary>
        /// Runs three passes in this order. First the root-prefixed key path becomes a fixed
        /// constant, then the static wrapper above runs, then a further helper. The key replacement
        /// runs on the raw text, before either later pass sees it.
        /// </summary>
        public static string _______xx______x_x_x__xx(string text, string key, bool useAlternateRoot)
        {
            text = text.Replace(_x__x__xx__xx_xxxxx___xx(key, useAlternateRoot), ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx.__xxx_x___x_x_x___xx_x);

            text = __xx__xxxx____xxxx__x_x_(text);
            text = WelreLio._xxx__xxx__xx__x__x_xxxx._____xxxxxx____xx_____x_._xxxx_xxx_____xxxx__xx_(text);

            return text;
        }

        /// <summary>
        /// The content type chooses the work. Two types get key rewriting and an extra call. A
        /// third type gets file copying and id remapping. Every type ends in the store call with
        /// the possibly rewritten text. The flag only reaches the key rewriting, where it picks the
        /// root.
        /// </summary>
        public ___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx ____xxx_xxxxx_x_x__x_xx(Guid itemId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ itemKind, string text, bool useAlternateRoot, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_______x__xx___xxx_x__ contentType)
        {
            // The key is computed for every type but is read only by the key-rewriting branch.
            var itemKey = ______xx___xx_x____xxx_(itemId);

            if (contentType == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_______x__xx___xxx_x__.____x_xx_x_xxxx_xx_xx || contentType == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_______x__xx___xxx_x__.________xx___x_)
            {  // Replace the familiar keys in the text with their real values.
                text = _______xx______x_x_x__xx(text, itemKey, useAlternateRoot);
                // This call and the store call at the end both receive the text after rewriting.
                _____x_xx_x____xxx_xx__(itemId, text);
            }

            if (contentType == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_______x__xx___xxx_x__.________x___xxxx)
            {
                // Referenced files are copied first, so the text already points to the new file
                // names when the attachments are read below.
                text = __xxxxx_xx_x_x_xxx_x_(itemId, itemKind, text);
                // Keeps attachments of one type whose name field ends with a fixed suffix,
                // compared without regard to case or culture, and whose flag is false.
                var attachments = System.Linq.Enumerable.Where(_xxxxx__xxxx_x_x_xx_x_x(itemId, itemKind, true, false).Item, candidate => candidate.___x_xxx_xx_xxx_xx____xx == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx.____xx_xxx_x___xxx && candidate._xxxxx______xxx_.EndsWith(___xx_xx_xx__xx_xxxxx_("\u001FU[", "xFI)æ/}Ý\\"), StringComparison.InvariantCultureIgnoreCase) && !candidate._xxxxx__x_xxx_xxx___x_x_);

                // Only proceed if we actually have something to do.
                string fullText = "";
                if (attachments.Any())
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append(text);
                    // Each attachment's file is read whole and appended, followed by a separator.
                    // Example: text "T" with contents "a" and "b" and separator S gives "TaSbS".
                    foreach (var attachment in attachments)
                    {
                        var file = __xx___x__x_xx___x_x____(attachment._xx_x_xxxxxx_x___x_x);
                        var content = "";
                        // The using block disposes each reader after its file is read, so no
                        // handle stays open across iterations.
                        using (StreamReader reader = new StreamReader(file._x__x__x___x__x_xx_xx_xx))
                        {
                            content = reader.ReadToEnd();
                        }

                        builder.Append(content);
                        builder.Append(___xx_xx_xx__xx_xxxxx_("\u0002", "¹ÉÑ²"));
                    }

                    fullText = builder.ToString();
                }
                else
                {
                    fullText = text;
                }

                // The attached contents are scanned along with the text, so files referenced
                // inside the attachments are also found and copied.
                var replacements = __xx_xxx__x___x_xx___x_(itemId, itemKind, fullText);

                // Both strings get the same swaps. Guid.ToString gives lowercase "D" form, so only
                // references written in that form are replaced.
                foreach (var oldId in replacements.Keys)
                {
#pragma warning disable RECS0002 // Convert anonymous method to method group
                    text = text.Replace(oldId.ToString(), replacements[oldId].ToString());
#pragma warning restore RECS0002 // Convert anonymous method to method group
#pragma warning disable RECS0002 // Convert anonymous method to method group
                    fullText = fullText.Replace(oldId.ToString(), replacements[oldId].ToString());
#pragma warning restore RECS0002 // Convert anonymous method to method group
                }

                // The combined text, with attachment contents appended, is stored here. Only the
                // plain text, without those contents, reaches the final store call.
                _xxx__x___xx__x_xx(itemId, fullText);
            }

            return ____xx_xxxx_x_x_x_____xx.__x____x_x____xxx_xx__(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, itemId, itemKind, text, contentType);
        }

        /// <summary>
        /// Returns a map from old attachment Guid to new Guid, filled only for files that were
        /// actually copied. Names that fail any check leave no entry.
        /// </summary>
        private Dictionary<Guid, Guid> __xx_xxx__x___x_xx___x_(Guid itemId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ itemKind, string text)
        {
            Dictionary<Guid, Guid> replacements = new Dictionary<Guid, Guid>();
            var fileNames = ____xxxx_x___xx__xx____x(text);

            var folder = __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx.__x_xx_xx_xx_xxx_xxxx_xx(itemId);
            foreach (var fileName in fileNames)
            {
                var path = Path.Combine(folder, fileName);
                Guid attachmentId = Guid.Empty;

                // The checks short-circuit in order. Files already present in the folder are
                // skipped first, then names whose part before the extension does not parse as a
                // Guid. Only then does the store check run. Example:
                // "3f2c9a1e-0b7d-4c55-9e2a-1d6b8f0a4c21.png" gives that Guid.
                if (!File.Exists(path) && Guid.TryParse(Path.GetFileNameWithoutExtension(path), out attachmentId) && !____xx_xxxx_x_x_x_____xx.____xx__xx_xx_xxxx__xx__(__x_x_xxxx_xxx_xx__x_xx, itemId, itemKind, path, attachmentId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._______x_x___xx_xxxxx_x).___x_x_x_______x_x_x_x__())
                {
                    var source = _xxxx_xx_xxxxx___xx_xx__(attachmentId);
                    if (source != null)
                        if (File.Exists(source._xx__xx_x____xx_xx__xxxx))
                        {
                            // The new name keeps the source file's extension, so only the Guid
                            // part differs between old and new references.
                            var newId = Guid.NewGuid();
                            replacements.Add(attachmentId, newId);

                            // We found a match, let's update our record.
                            var newFileName = newId.ToString() + Path.GetExtension(source._xx__xx_x____xx_xx__xxxx);
                            var newPath = Path.Combine(folder, newFileName);
                            // Directory.CreateDirectory does nothing when the folder exists.
                            // File.Copy does not create folders, so the folder must exist before
                            // the copy.
                            Directory.CreateDirectory(folder);
                            File.Copy(source._xx__xx_x____xx_xx__xxxx, newPath);
                            // Registers the copied file against the item so that later listings
                            // include it.
                            __xxxxx_xx___x__x_x_xxx(newPath, itemId, itemKind);
                        }
                }
            }

            return replacements;
        }

        // Gets a list of the attachments found in the text.
        private HashSet<string> ____xxxx_x___xx__xx____x(string text)
        {
            // The set keeps one entry per name, however often the text repeats it, so the loop in
            // the caller handles each file once.
            HashSet<string> fileNames = new HashSet<string>();

            Regex regex = new Regex(___xx_xx_xx__xx_xxxxx_("Ã>Ô=Ã=Ì¾Ã?ó¬¾·¬»×ùò¡÷~[Ûò¸Ì¯ÐÞÌÜ©~w|©¾ ³±¶¤¶­¥", "¶JhÚ\u0095Ò#\u0002º"), RegexOptions.None);
            foreach (Match oMatch in regex.Matches(text))
            {
                var fileName = oMatch.Groups[1].Value; // Val[0] is the whole match.
                fileNames.Add(fileName);
            }

            return fileNames;
        }

        /// <summary>
        /// Copies each file named in the text from the item's source folder into its target folder
        /// under a fresh Guid name with the same extension, then registers the copy. It also
        /// rewrites the reference in the text. Names with no file in the source folder keep their
        /// original reference.
        /// </summary>
        private string __xxxxx_xx_x_x_xxx_x_(Guid itemId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ itemKind, string text)
        {
            var fileNames = _x_____xx__x_x_x_xxxx___(text);

            foreach (var fileName in fileNames)
            {
                var sourceFolder = __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._x___x_xx_xxxxx__x___x_(itemId);
                var targetFolder = __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx.__x_xx_xx_xx_xxx_xxxx_xx(itemId);
                var sourcePath = Path.Combine(sourceFolder, fileName);
                var extension = Path.GetExtension(sourcePath);
                // A new name is generated for every match, but it is used only when the source
                // file exists.
                var newFileName = Guid.NewGuid().ToString() + extension;
                var targetPath = Path.Combine(targetFolder, newFileName);

                if (File.Exists(sourcePath))
                {
                    Directory.CreateDirectory(targetFolder);
                    File.Copy(sourcePath, targetPath);
                    __xxxxxx__x_x_x_xxxxx__(targetPath, itemId, itemKind, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._______x_x___xx_xxxxx_x);
                    // The old reference is a fixed prefix plus the old name. It becomes a composed
                    // string of fixed pieces, two constants and the new name, so later lookups
                    // follow the copy.
                    text = text.Replace(___xx_xx_xx__xx_xxxxx_("Æ»\u0093pna6", "ö¾¯zîþÔ¥«º\u009BÍ\u009BâÃ") + fileName, ___xx_xx_xx__xx_xxxxx_("G", "¿\u0084ÛÕßØ¥ûÓÐ\u008BÇð") + ___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._________x_x_x___xx____ + ___xx_xx_xx__xx_xxxxx_("ë", "ªü¥\u0018¦.¢ëáµÂÓ¦¸") + ___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xx___xxx__xx______x___ + ___xx_xx_xx__xx_xxxxx_("÷", "BÎÇùÀè¯Þ") + newFileName);

                }
            }

            return text;
        }

        // Gets a list of the attachments found in the text.
        private HashSet<string> _x_____xx__x_x_x_xxxx___(string text)
        {
            // The same set-based collection as above, but with a different pattern, feeding the
            // copy step that runs before the attachments are read.
            HashSet<string> fileNames = new HashSet<string>();

            Regex regex = new Regex(___xx_xx_xx__xx_xxxxx_("Ò½ÒÌÞÔËãéå\u008FëÏÐ±Ú¸g rFY\u0011M\u001Aeuaj\u001BL.\u000E[\u001BÙð¦ä\u008Dü\u009E\u0098\u0085\u0082ç\u0097¹ò\u0080°\u008FÏ~'J(2\u001Fl\u0019}#d6\n%Q\u0011^!±¥¶×°âÊ\u009Fß\u009D¼ÿç¡¿ÄÙ\u0088n`rbyAZMRO!1'-\u0005\u0015\u0017\u001E\u0018¬¥½°ý\u0081", "ô;Ò\u008B"), RegexOptions.None);
            foreach (Match oMatch in regex.Matches(text))
            {
                var fileName = oMatch.Groups[1].Value; // Val[0] is the whole match.
                fileNames.Add(fileName);
            }

            return fileNames;
        }

        /// <summary>
        /// Only one kind reaches the store. Any other kind is ignored without error.
        /// </summary>
        public void __x_x_x_x__x_xxxxxxxxxx(Guid itemId, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_x_xxx____x__x_x__x_ itemKind)
        {
            if (itemKind == ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_x_xxx____x__x_x__x_.___xx____xxx___xx_xxxxx_x)
            {
                ____xx_xxxx_x_x_x_____xx.____x_xx_____xxx_xx_xxx_(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, itemId, false);
            }
        }

        public void _____xxx_x_xxxxx___x_xx(Guid itemId, int value)
        {
            ____xx_xxxx_x_x_x_____xx.__x_____x__x____xx_x_x__(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, itemId, value);
        }

        /// <summary>
        /// A missing folder gives an empty set rather than an error. Files whose names start with a
        /// fixed prefix, compared without regard to case, are left out. Every kept path is
        /// normalized.
        /// </summary>
        private HashSet<string> ___xx__xx_xxx_xxx_xx_xx_(Guid itemId)
        {
            var files = new HashSet<string>();

            var folder = __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx.__x_xx_xx_xx_xxx_xxxx_xx(itemId);
            if (!Directory.Exists(folder))
                return files; // Blank

            foreach (var path in Directory.GetFiles(folder))
            {
                if (!Path.GetFileName(path).StartsWith(___xx_xx_xx__xx_xxxxx_("£", "P\u00ADc,{7fLâ"), StringComparison.InvariantCultureIgnoreCase))
                {
                    files.Add(_x_xxxxx_xxxxxxx___x_x_x(path));
                }
            }

            return files;
        }

        /// <summary>
        /// Lists the source folder with the same rules, and also leaves out names that start with a
        /// prefix derived from one content type.
        /// </summary>
        private HashSet<string> __x_xx__xx_x___xx_xx__x(Guid itemId)
        {
            var files = new HashSet<string>();

            var folder = __x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._x___x_xx_xxxxx__x___x_(itemId);
            if (!Directory.Exists(folder))
                return files; // Blank

            foreach (var path in Directory.GetFiles(folder))
            {
                var fileName = Path.GetFileName(path);
                if (!fileName.StartsWith(___xx_xx_xx__xx_xxxxx_("¨", "ÌÝP\u008BYCëè"), StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!fileName.StartsWith(___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x.___xxx_xx___xx_xxx_____(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_______x__xx___xxx_x__.____x_xx_x_xxxx_xx_xx), StringComparison.InvariantCultureIgnoreCase))
                    {
                        files.Add(_x_xxxxx_xxxxxxx___x_x_x(path));
                    }
                }
            }

            return files;
        }

        /// <summary>
        /// Example: "C:\Dir\A.PNG" becomes "c:/dir/a.png", so set lookups ignore both separator
        /// style and case.
        /// </summary>
        private string _x_xxxxx_xxxxxxx___x_x_x(string path)
        {
            path = path.Replace('\\', '/');
            return path.ToLowerInvariant();
        }

        public ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxxxx_x__x_x___xx_xx_x _xxxxxx_xxxxxxxx_______x(Guid itemId)
        {
            // A failed result gives null instead of an item, so callers must test for null.
            var result = ____xx_xxxx_x_x_x_____xx._xxx_x_x__x_xx___x__x_x_(__x_x_xxxx_xxx_xx__x_xx, itemId);
            if (result.___x_x_x_______x_x_x_x__())
                return result.Item;

            return null;
        }

        public void __xx__x___xx_xx__xxxxx(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxxxx_x__x_x___xx_xx_x explanation)
        {
            ____xx_xxxx_x_x_x_____xx.__x__x__x_xx_xxxx___xxxx(explanation);
        }

        /// <summary>
        /// Returns true when either of two fixed substrings occurs anywhere in the text.
        /// </summary>
        private bool ___x__xxxx_x__xxxxxxx_xx(string text)
        {
            return (text.IndexOf(___xx_xx_xx__xx_xxxxx_("5", "²OY±i²[·\t//×C\u0099ï")) > -1) ||
            (text.IndexOf(___xx_xx_xx__xx_xxxxx_("\u0088", "çÙú\u001BÝíÖ¹ø£")) > -1);
        }

        /// <summary>
        /// Collects paths from pattern matches in the text. The argument stands in for a fixed
        /// constant in each value. All values are normalized, so the set holds lowercase paths with
        /// forward slashes.
        /// </summary>
        private HashSet<string> ___x____x___xxxx___xxxx(string text, string replacement)
        {
            HashSet<string> paths = new HashSet<string>();

            // After this swap only the alternate root appears in the text, so removing that root
            // from each value below strips occurrences of both roots.
            text = text.Replace(___xxx___xx_xxx_xxxxxxx, __x___xx_xx___xxxx_x_x_);

            Regex regex = new Regex(___xx_xx_xx__xx_xxxxx_("á£¥½ØÎÛÔ(6957Y\u0004@H\"uh~sNT[^©", "bâÃÀÒì"), RegexOptions.IgnoreCase);
            foreach (Match match in regex.Matches(text))
            {
                foreach (Group group in match.Groups)
                {
                    // Groups include group 0, the whole match, so the full match and each capture
                    // can each add a path. Unmatched optional groups have length 0 and are
                    // skipped.
                    if (group.Length >= 4 ) // At least 4 chars long.
                    {
                        var value = group.Value;
                        value = value.Replace(___xx_xx_xx__xx_xxxxx_("@>ÒçññçãøûÑÓÖþ6\u0018¶â²²½éÜ×ÝÚüÑãáÜÅÔÜÛä´?EØ¯¦¸ÌÁ¸ÂÐÕ<\u00165>", "¹\u0093²gÔ\u0016ôZz"), "");
                        value = value.Replace(___xx_xx_xx__xx_xxxxx_("791dG", "\u0006²JA"), "");
                        value = value.Replace(___xx_xx_xx__xx_xxxxx_("?", "njbÜ"), "");
                        value = value.Replace(___xx_xx_xx__xx_xxxxx_("\u0010", "×x»&ÔÍ\t°"), "");
                        value = value.Replace(__x___xx_xx___xxxx_x_x_, "");
                        value = value.Replace(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx.__xxx_x___x_x_x___xx_x, replacement);

                        paths.Add(_x_xxxxx_xxxxxxx___x_x_x(value));
                    }
                }
            }

            return paths;
        }
    }     // class
} // namespace
