/*
 * Answers display-text and attachment-source queries for records whose lookups return a Thought or
 * a Link, all through the shared store object and its context field. It also keeps attachment
 * files on disk in step with saved text. When text is saved, helper methods find referenced file
 * names with regular expressions and copy those files into a record's attachment folder under
 * fresh GUID names. The references in the text are then rewritten to the new names before the
 * store saves it. Folder-listing helpers return paths in one normalized form (forward slashes,
 * lower case) so they can be compared as sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;
using WelreLio._x__x_xx___x___xxx__xxx_;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public partial class _x__xx_______xx____xx_x
    {
        #region Public methods

        #region Other queries

        /// <summary>
        /// Resolves an attachment source for an id that may belong to either kind of record, trying
        /// the Thought lookup first and then the Link lookup.
        /// </summary>
        public _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.IAttachmentSource _xxxxxx_______xxxxxxx_xx(Guid __x_x______x__xxxxx_xxx_)
        {
            // A non-null Thought result wins, so a Link with the same id is never consulted in
            // that case.
            IAttachmentSource source = ___x_____xxx__x_x______.___x___xx_xxxxxxxxxx_xxx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, __x_x______x__xxxxx_xxx_).Thought;
            if (source != null)
            {
                return source;
            }

            // The Link lookup's result is returned as it is, so the caller gets whatever that
            // lookup yields when neither kind matches.
            source = ___x_____xxx__x_x______.__x_xxx____xx_x_x_x_x__(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, __x_x______x__xxxxx_xxx_).Link;
            return source;
        }

        /// <summary>
        /// Chooses the source of the text by the kind value: 2 reads the field from the id's
        /// Thought and 3 reads from the id's Link. Any other kind returns the empty string set on
        /// the next line.
        /// </summary>
        public string ____xxx__x____xx___x___(Guid ___xx_xxxxxx_xx_xxx__xxx, __x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__ __xx_x_xx_____xxx____x)
        {
            string text = "";
            if (__xx_x_xx_____xxx____x == (__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__)2)
            {
                // Assumes the lookup returns a result with a non-null Thought for kind 2; nothing
                // here guards against a missing record.
                text = _xx_xx__x_x_x_x__x_x____(___xx_xxxxxx_xx_xxx__xxx).Thought.____x______x___xx____x__;
            }
            else if (__xx_x_xx_____xxx____x == (__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__)3)
            {
                // Kind 3 fetches the Link record for the id. Its two endpoint ids are used only
                // when the link's own text is empty.
                ___x________xxxxx__xx link = _xxx_xxx___x_x___x__x__x(___xx_xxxxxx_xx_xxx__xxx).Link;
                if (string.IsNullOrEmpty(link.____x______x___xx____x__))
                {
                    string str = _xx_xx__x_x_x_x__x_x____(link.ThoughtIdA) == null ? link.ThoughtIdA.ToString() : _xx_xx__x_x_x_x__x_x____(link.ThoughtIdA).Thought.____x______x___xx____x__;
                    string str2 = _xx_xx__x_x_x_x__x_x____(link.ThoughtIdB) == null ? link.ThoughtIdB.ToString() : _xx_xx__x_x_x_x__x_x____(link.ThoughtIdB).Thought.____x______x___xx____x__;

                    text = Translator.GetText(_xx__xxxx_x_xxx_x_x_("öÓ\u00AD¾´¶«°\u0084\u0091\u008C-FxvthB@^\u0006,66+\t\u0018'\u0013õäê", "£qy'æÀ\u0092ÙÎ"), new string[]
					{
						str,
						str2
					});
                }
                else
                {
                    text = link.____x______x___xx____x__;
                }
                text = link.____x______x___xx____x__ == null ? "" : link.____x______x___xx____x__;
            }
            return text;
        }

        /// <summary>
        /// Has the same branching as the previous method, except that kind 2 returns the Thought's
        /// Label instead of the other text field. The Link branch is the same in both.
        /// </summary>
        public string ___xx__xx_______xxxx__(Guid __x__xx_x___x_xx__xxxxx_, __x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__ _xxx_x__xxx___x__xxxxx_x)
        {
            string text = "";
            if (_xxx_x__xxx___x__xxxxx_x == (__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__)2)
            {
                text = _xx_xx__x_x_x_x__x_x____(__x__xx_x___x_xx__xxxxx_).Thought.Label;
            }
            else if (_xxx_x__xxx___x__xxxxx_x == (__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__)3)
            {
                ___x________xxxxx__xx link = _xxx_xxx___x_x___x__x__x(__x__xx_x___x_xx__xxxxx_).Link;
                if (string.IsNullOrEmpty(link.____x______x___xx____x__))
                {
                    string str = _xx_xx__x_x_x_x__x_x____(link.ThoughtIdA) == null ? link.ThoughtIdA.ToString() : _xx_xx__x_x_x_x__x_x____(link.ThoughtIdA).Thought.____x______x___xx____x__;
                    string str2 = _xx_xx__x_x_x_x__x_x____(link.ThoughtIdB) == null ? link.ThoughtIdB.ToString() : _xx_xx__x_x_x_x__x_x____(link.ThoughtIdB).Thought.____x______x___xx____x__;

                    text = Translator.GetText(_xx__xxxx_x_xxx_x_x_("öÓ\u00AD¾´¶«°\u0084\u0091\u008C-FxvthB@^\u0006,66+\t\u0018'\u0013õäê", "£qy'æÀ\u0092ÙÎ"), new string[]
                    {
						str,
						str2
					});
                }
                else
                {
                    text = link.____x______x___xx____x__;
                }
                text = link.____x______x___xx____x__ == null ? "" : link.____x______x___xx____x__;
            }
            return text;
        }

        /// <summary>
        /// Builds a two-part caption for a link from the text of both endpoints and fills the two
        /// slots of a translated format string. Each endpoint falls back to its GUID string when
        /// its lookup returns null. For example, if endpoint B is not found, the second slot shows
        /// B's GUID in the default hyphenated form.
        /// </summary>
        public string __xxxx_x_x__x_x__x__xx_x(Guid __x_x__xx_xxx__xx__xx_)
        {
            ___x________xxxxx__xx link = _xxx_xxx___x_x___x__x__x(__x_x__xx_xxx__xx__xx_).Link;

            // The endpoint lookup runs twice per endpoint, once for the null test and once to read
            // the value, so it should have no side effects.
            string text = _xx_xx__x_x_x_x__x_x____(link.ThoughtIdA) == null ? link.ThoughtIdA.ToString() : _xx_xx__x_x_x_x__x_x____(link.ThoughtIdA).Thought.____x______x___xx____x__;
            string text2 = _xx_xx__x_x_x_x__x_x____(link.ThoughtIdB) == null ? link.ThoughtIdB.ToString() : _xx_xx__x_x_x_x__x_x____(link.ThoughtIdB).Thought.____x______x___xx____x__;

            string format = _xx__xxxx_x_xxx_x_x_("ÙÎÆÛÓÓ°\u009D»¼\u0097É¢\u009C\u0092oE}mEcKS]6&%\u000C6\u0012\u0001\u0011", "9\u0091øÖ]ãl[\u0097G\u0010\u0094ø6ÜÚt¡");
            return Translator.GetText(format, new string[]
			{
				text,
				text2
			});
        }

        #endregion

        #region  HTML links

        /// <summary>
        /// Hands the text to a static helper together with a shared static field and two fixed
        /// strings. The result is whatever that helper returns.
        /// </summary>
        public static string ___xx_xx__x__x_x__x__x_(string ___xx_x___x_x__xxxxxx__)
        {
            return _xxx__xx_x__xxxxx__x_x__.____xx__x___xxx_x_xx___(_x_xx_x_xx_xxxxx_x___xx_, ___xx_x___x_x__xxxxxx__, _xx__xxxx_x_xxx_x_x_("\u0088ÛÞ°ºê", "\u0006\u0092ÇN«ð"), _xx__xxxx_x_xxx_x_x_("d", "\u0011\u001A[½ÆÔDýt|\u0099?Ó"));
        }

        /// <summary>
        /// Builds a reference string from one of two static prefixes, picked by the flag, followed
        /// by the input with a fixed substring replaced. Each branch uses its own replacement pair,
        /// so both branches must stay in step with the code that parses these references.
        /// </summary>
        public static string _x__x____x___x__xx_xx_x_(string ____xx____x_x_x_xxxxx_, bool _xx_xxxxxx_x_x__xxxxx__)
        {
            if (_xx_xxxxxx_x_x__xxxxx__)
            {
                return ___x____xxxxxx_xx_xx___x + ____xx____x_x_x_xxxxx_.Replace(_xx__xxxx_x_xxx_x_x_("\u0086", ""), _xx__xxxx_x_xxx_x_x_("\u009C", "\u001BÕôÍ\u001C¨>0W¾Z4%²¿"));
            }
            return _x_xxx_xxxxxx__x__xxx_xx + ____xx____x_x_x_xxxxx_.Replace(_xx__xxxx_x_xxx_x_x_("&", "\u001CË6\\Í/ñ_"), _xx__xxxx_x_xxx_x_x_("§", "pH¢-¨\u00ADº\u0094i"));
        }

        #endregion

        /// <summary>
        /// Normalizes saved text in three ordered steps. It first swaps every exact prefix+id
        /// reference for a constant, then applies the conversion above, then applies a final
        /// helper. The first step must run first because it matches the exact string the reference
        /// builder produces, which later steps may no longer contain.
        /// </summary>
        public static string __xx__x___xx_xxxxxx_xx_(string _xxxx__xx__xxxx_x_xx__, string _xx_x_x_xx_xxxx_____x__x, bool _x_x_xx_x__xx_x____xxx__)
        {
            _xxxx__xx__xxxx_x_xx__ = _xxxx__xx__xxxx_x_xx__.Replace(_x__x____x___x__xx_xx_x_(_xx_x_x_xx_xxxx_____x__x, _x_x_xx_x__xx_x____xxx__), __x__xx_x__xx__xx__xx___.__x__xx_x_x_x_x____xxx_x);
            _xxxx__xx__xxxx_x_xx__ = ___xx_xx__x__x_x__x__x_(_xxxx__xx__xxxx_x_xx__);
            _xxxx__xx__xxxx_x_xx__ = _xxx__xx_x__xxxxx__x_x__._xx__xxx_xx_xxxxxx_x__(_xxxx__xx__xxxx_x_xx__);
            return _xxxx__xx__xxxx_x_xx__;
        }

        #endregion

        #region Attachment files

        /// <summary>
        /// Saves text for a record and returns the store's save result. Mode 1 normalizes id
        /// references and also stores the text through a separate call. Mode 4 copies referenced
        /// files, merges matching attachment contents, remaps missing GUID-named files and stores
        /// the merged text. In every mode the final call saves the possibly rewritten text with the
        /// original mode.
        /// </summary>
        public _xxxx_xxxx_x_x__x_xxx_x ___x________x____x___xx_(Guid _xxxxx__xx_x_xx_xx_xxx, __x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__ _xx_x_xxxx_x____x___x_x_, string _xx___x_xx_x___xx_xx__x, bool ___xx_x____x_x_x_x_x_xx_, _x_xx_xxx___x__x_xx_x__x __xx_x___x___xx_xx_xxx_)
        {
            // The id string is derived once and used only by the mode 1 normalization, which
            // searches the text for references built from it.
            string id = ___x__x_xx_____x_x___x_x(_xxxxx__xx_x_xx_xx_xxx);
            if (__xx_x___x___xx_xx_xxx_ == (_x_xx_xxx___x__x_xx_x__x)1 || __xx_x___x___xx_xx_xxx_ == (_x_xx_xxx___x__x_xx_x__x)1)
            {
                _xx___x_xx_x___xx_xx__x = __xx__x___xx_xxxxxx_xx_(_xx___x_xx_x___xx_xx__x, id, ___xx_x____x_x_x_x_x_xx_);

                _xxx_x_____xx______x_(_xxxxx__xx_x_xx_xx_xxx, _xx___x_xx_x___xx_xx__x);
            }

            if (__xx_x___x___xx_xx_xxx_ == (_x_xx_xxx___x__x_xx_x__x)4)
            {
                // Copies the files named in the text into the attachment folder under new names
                // first, so the later steps see the rewritten references.
                _xx___x_xx_x___xx_xx__x = __x____x__x_x_____x__x(_xxxxx__xx_x_xx_xx_xxx, _xx_x_xxxx_x____x___x_x_, _xx___x_xx_x___xx_xx__x);

                // Keeps only attachments of type 1 whose name ends with a fixed suffix (ignoring
                // case) and whose flag is false. The Where is lazy, so the filter runs again for
                // Any and for the foreach.
                IEnumerable<___xx_x___x_x_xx_xx_x_x> files = __x_x_____xxxxx_x__xx_x(_xxxxx__xx_x_xx_xx_xxx, _xx_x_xxxx_x____x___x_x_, true, false).Item.Where(attachment => attachment.___xxx___xx_xxxxxx__xx_ == (_xxx__xx_x____x___xx_xxx)1 && attachment.___x__x__x__xxx_xx_x_x_x.EndsWith(_xx__xxxx_x_xxx_x_x_(".jj", "Èù\u000F.{o«\u008FRÂ"), StringComparison.InvariantCultureIgnoreCase) && !attachment.__xxx__x_xx__xxx_x_x_xx_);
                string newText = "";
                if (files.Any())
                {
                    // Builds the merged text as the original text followed by each matching file's
                    // full contents, each followed by a fixed separator string. With no matches,
                    // the merged text is just the original.
                    StringBuilder stringBuilder = new StringBuilder();

                    stringBuilder.Append(_xx___x_xx_x___xx_xx__x);
                    foreach (___xx_x___x_x_xx_xx_x_x file in files)
                    {
                        _x___x__x__xxx_x_xx_xx__ cachedUrlAndOrFile = __x_x__xx_xx_x__x___x___(file._xxxx_____x__x__x__x___);
                        string source = "";
                        // Opens the cached file path with StreamReader's default encoding
                        // detection. A missing cached file throws here and aborts the whole save.
                        using (StreamReader streamReader = new StreamReader(cachedUrlAndOrFile._x___x_xxx__x_xxx___x_))
                        {
                            source = streamReader.ReadToEnd();
                        }
                        stringBuilder.Append(source);
                        stringBuilder.Append(_xx__xxxx_x_xxx_x_x_("]", "\u001B\u0013[Í\u0091ñÛ[ì±K:A"));
                    }

                    newText = stringBuilder.ToString();
                }
                else
                {
                    newText = _xx___x_xx_x___xx_xx__x;
                }

                // The map is built from the merged text, so references that appear only inside
                // merged attachment contents are copied too.
                Dictionary<Guid, Guid> dictionary = __xxx___xxx____xx__x(_xxxxx__xx_x_xx_xx_xxx, _xx_x_xxxx_x____x___x_x_, newText);
                foreach (Guid guid in dictionary.Keys)
                {
                    // Each old GUID is replaced in both the original and the merged text so they
                    // stay consistent. Guid.ToString gives the lowercase hyphenated form, so only
                    // references written that way are rewritten.
                    _xx___x_xx_x___xx_xx__x = _xx___x_xx_x___xx_xx__x.Replace(guid.ToString(), dictionary[guid].ToString());
                    newText = newText.Replace(guid.ToString(), dictionary[guid].ToString());
                }
                // Stores the merged text separately. The returned save below uses the original
                // text with the GUIDs remapped.
                __x___x_xxx_x__xxx_xx__x(_xxxxx__xx_x_xx_xx_xxx, newText);
            }

            return ___x_____xxx__x_x______.__x_xx_x_x_x_xxx____x___(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, _xxxxx__xx_x_xx_xx_xxx, _xx_x_xxxx_x____x___x_x_, _xx___x_xx_x___xx_xx__x, __xx_x___x___xx_xx_xxx_);
        }

        /// <summary>
        /// Returns a map from old to new GUIDs for referenced files that are missing from the
        /// record's attachment folder but can be recovered elsewhere. Example: a reference to
        /// "&lt;g&gt;.png" with no such local file, where g parses as a GUID and the attachment
        /// with id g has an existing file at P, copies P into the folder as "&lt;new&gt;.png" and
        /// records g to new.
        /// </summary>
        private Dictionary<Guid, Guid> __xxx___xxx____xx__x(Guid _x___xx_xx___xx_xx___x, __x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__ _xx_xx_x____x__x__xxxxxx, string _x___x__x_______xx____)
        {

            Dictionary<Guid, Guid> dictionary = new Dictionary<Guid, Guid>();

            // Duplicate references collapse in the set, so each file name is examined once.
            HashSet<string> filesReferenced = _xx__x__xxx_x_xx_x_xx_x(_x___x__x_______xx____);
            string attachmentFolderPath = _x_x_xx_x_xx____________.___x___x______xx_x_x.____x_xxx__xx_xx_xxx_x_x(_x___xx_xx___xx_xx___x);
            foreach (string text in filesReferenced)
            {
                string text2 = Path.Combine(attachmentFolderPath, text);
                Guid guid;
                // The conditions short-circuit: the store query, with type 12, runs only when the
                // file is absent and its name without extension parses as a GUID. A true result
                // from that query skips the name.
                if (!File.Exists(text2) && Guid.TryParse(Path.GetFileNameWithoutExtension(text2), out guid) && !((__x__x_x_x___x__xx_x_xx_<_xxx_xx_x_x_x____xx_x__>)___x_____xxx__x_x______._x____x__xx__xx__x__x_xx(_x_xx______xx_x_x_xxxx_, _x___xx_xx___xx_xx___x, _xx_xx_x____x__x__xxxxxx, text2, guid, (_xxx__xx_x____x___xx_xxx)12))._x_x___xxxxx__xxxx___x__())
                {
                    // Skips the name when no attachment exists for the GUID or its file path is
                    // missing on disk.
                    ___xx_x___x_x_xx_xx_x_x attachment = ____x____x__xxxx_x___xx_(guid);
                    if (attachment != null && File.Exists(attachment.__xx__xxx__x_______xx__))
                    {
                        Guid guid2 = Guid.NewGuid();
                        dictionary.Add(guid, guid2);
                        string fileName = (guid2.ToString() + Path.GetExtension(attachment.__xx__xxx__x_______xx__));
                        string destFileName = Path.Combine(attachmentFolderPath, fileName);
                        // CreateDirectory does nothing if the folder already exists; it is needed
                        // because File.Copy fails when the target folder is absent.
                        Directory.CreateDirectory(attachmentFolderPath);
                        // File.Copy is called without overwrite, so an existing destination would
                        // throw. The fresh GUID name keeps this from happening in practice.
                        File.Copy(attachment.__xx__xxx__x_______xx__, destFileName);
                        // Registers the copied file for this record and kind so the store knows
                        // about the new file name.
                        _xx__x_x_x____x__x_xxxxx(destFileName, _x___xx_xx___xx_xx___x, _xx_xx_x____x__x__xxxxxx);
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Collects capture group 1 of every regex match in the text as a set of referenced file
        /// names. Empty text or no matches gives an empty set.
        /// </summary>
        private HashSet<string> _xx__x__xxx_x_xx_x_xx_x(string _xxx___xxx_x_xx___xx__)
        {
            HashSet<string> hashSet = new HashSet<string>();
            Regex regex = new Regex(_xx__xxxx_x_xxx_x_x_("\u009Eáþ³¿\u0091\u008D¯Õom=~sDKVI\u001Dgg\rmIR3TÆæ£óÁØ\u0092Ì\u0095äöàí\u009AÏ¯\u0091Ú\u0098[v f\u000Fr\0\u001A\u0007\u0004a\u0015;L\u000E2\rIù¦É©\u008D\u009Eï\u0098ú¢ç·\u0085¤Ò\u0090Ù\u00A03'(Y2`L\u0019]\u001F2ae#9B[\nïïóáøÆÛÎÓ°\u00A0²¦ª\u0084\u0096\u0096\u0091f.';6\u007F\u0003", ""), RegexOptions.None);
            foreach (object obj in regex.Matches(_xxx___xxx_x_xx___xx__))
            {
                string value = ((Match)obj).Groups[1].Value;
                hashSet.Add(value);
            }
            return hashSet;
        }

        /// <summary>
        /// For each referenced name, copies that file from the source folder to the destination
        /// folder under a new GUID name with the same extension. It registers the copy with type 12
        /// and rewrites the reference in the text to a composed path ending in the new name. Names
        /// whose source file is missing keep their original reference.
        /// </summary>
        private string __x____x__x_x_____x__x(Guid __x____x_x_x____xx_xx_x, __x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__ _x__xx_______x__x_xxx_x, string _xx___x_xxx_x_xxxxxx__x_)
        {
            foreach (string str in ___xxx_x___x__xx__xxx__x(_xx___x_xxx_x_xxxxxx__x_))
            {
                // Both folder paths depend only on the id, so they have the same value on each
                // pass of the loop.
                string sourcePath = _x_x_xx_x_xx____________.___x___x______xx_x_x.___xxxxxx____xxxx_xxx_x(__x____x_x_x____xx_xx_x);
                string destPath = _x_x_xx_x_xx____________.___x___x______xx_x_x.____x_xxx__xx_xx_xxx_x_x(__x____x_x_x____xx_xx_x);
                string path = Path.Combine(sourcePath, str);
                string extension = Path.GetExtension(path);
                string fileName = (Guid.NewGuid().ToString() + extension);
                string text = Path.Combine(destPath, fileName);
                if (File.Exists(path))
                {
                    Directory.CreateDirectory(destPath);
                    File.Copy(path, text);
                    __x__x__xx_xxx_x_xx_xxx(text, __x____x_x_x____xx_xx_x, _x__xx_______x__x_xxx_x, (_xxx__xx_x____x___xx_xxx)12);
                    // String.Replace rewrites every occurrence of the old reference, so repeated
                    // references to one file all point to the single new copy.
                    _xx___x_xxx_x_xxxxxx__x_ = _xx___x_xxx_x_xxxxxx__x_.Replace(_xx__xxxx_x_xxx_x_x_("3lFDRMj", "") + str, _xx__xxxx_x_xxx_x_x_("û", "") + _x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx.____xx_x_x_x_x_xxx__x + _xx__xxxx_x_xxx_x_x_("s", "Ë~&ëÏøãy") + _x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._xxx_x__x_xxx_x__xx___x_ + _xx__xxxx_x_xxx_x_x_("&", "AæÂ\u001E") + fileName);
                }
            }
            return _xx___x_xxx_x_xxxxxx__x_;
        }

        /// <summary>
        /// Uses the same group-1 extraction as the earlier scanner but with a different pattern.
        /// Its names are resolved against the source folder by the copying method above.
        /// </summary>
        private HashSet<string> ___xxx_x___x__xx__xxx__x(string __x__xxxx___x_x_xx___x__)
        {
            HashSet<string> hashSet = new HashSet<string>();
            Regex regex = new Regex(_xx__xxxx_x_xxx_x_x_("z\u0005zT6,#\u000BqM7CW¸É¢Ðü\u0089ÍïÂøºã\u008EìÎÓ°ÕFf#sAX\u001EL\u0015dv`m\u001AO/\u0011Z\u0018Ø÷§ç\u008Có\u009F\u009B\u0084\u0085æ\u0094¸Í\u0081³\u008EÈy&I)\r\u001Eo\u0018z\"g7\u0005$W_\t'¬¡àùùÙÛÖØ±´¥¦º\u0098\u0098\u0084\u009E}ofp4\r\u0005\u0018ei", "\u0003æWä\u0091\r\u00ADÑ"), RegexOptions.None);
            foreach (object obj in regex.Matches(__x__xxxx___x_x_xx___x__))
            {
                string value = ((Match)obj).Groups[1].Value;
                hashSet.Add(value);
            }
            return hashSet;
        }

        /// <summary>
        /// Acts only when the value is 2; every other value is a no-op. The store call receives a
        /// fixed false argument.
        /// </summary>
        public void _xxx_x__x______xx_____(Guid __xxx_xxx_xx__x_x_xx_xxx, _x___x_xx_x_xxxxx_x_xx__ __x___x_____x____xx_xx_)
        {
            if (__x___x_____x____xx_xx_ == (_x___x_xx_x_xxxxx_x_xx__)2)
            {
                ___x_____xxx__x_x______._xx_x_x__xxxxx_xx_xxx_(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, __xxx_xxx_xx__x_x_xx_xxx, false);
            }
        }

        public void ___xxx______x_xxx_x_xx_x(Guid _x_x_xxx___xxxx_x_____x, int _x_xxx__x_____xx_xx____)
        {
            ___x_____xxx__x_x______.___x_____xx___x_xxxxx_xx(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_, _x_x_xxx___xxxx_x_____x, _x_xxx__x_____xx_xx____);
        }

        /// <summary>
        /// Lists the destination attachment folder as normalized paths, skipping file names that
        /// start with a fixed prefix (ignoring case). A missing folder gives an empty set, not an
        /// exception.
        /// </summary>
        private HashSet<string> __x_x__x__x_x__x____xxx_(Guid __x_x__xx_____xxxx__x__x)
        {
            HashSet<string> hashSet = new HashSet<string>();
            string attachmentFolderPath = _x_x_xx_x_xx____________.___x___x______xx_x_x.____x_xxx__xx_xx_xxx_x_x(__x_x__xx_____xxxx__x__x);
            if (!Directory.Exists(attachmentFolderPath))
            {
                return hashSet;
            }
            string[] files = Directory.GetFiles(attachmentFolderPath);
            foreach (string text in files)
            {
                if (!Path.GetFileName(text).StartsWith(_xx__xxxx_x_xxx_x_x_("i", ""), StringComparison.InvariantCultureIgnoreCase))
                {
                    hashSet.Add(_x_____x___xx_x__xx__xx(text));
                }
            }
            return hashSet;
        }

        /// <summary>
        /// Does the same for the source folder but skips two prefixes. The second prefix is
        /// computed by a helper for value 1, so it follows that helper's naming.
        /// </summary>
        private HashSet<string> ___xx_xxx_xxx______x__(Guid _xx__x__xxxx_x___x__x_x_)
        {
            HashSet<string> hashSet = new HashSet<string>();
            string attachmentFolderPath = _x_x_xx_x_xx____________.___x___x______xx_x_x.___xxxxxx____xxxx_xxx_x(_xx__x__xxxx_x___x__x_x_);
            if (!Directory.Exists(attachmentFolderPath))
            {
                return hashSet;
            }
            string[] files = Directory.GetFiles(attachmentFolderPath);
            foreach (string text in files)
            {
                string fileName = Path.GetFileName(text);
                if (!fileName.StartsWith(_xx__xxxx_x_xxx_x_x_("p", "Ä¸øç\u0096)"), StringComparison.InvariantCultureIgnoreCase) && !fileName.StartsWith(_x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx.__x__xxx_xxxxxx___xx_x_((_x_xx_xxx___x__x_xx_x__x)1), StringComparison.InvariantCultureIgnoreCase))
                {
                    hashSet.Add(_x_____x___xx_x__xx__xx(text));
                }
            }
            return hashSet;
        }

        /// <summary>
        /// Normalizes a path so that set membership ignores separators and case, for example
        /// "C:\Files\A.PNG" becomes "c:/files/a.png".
        /// </summary>
        private string _x_____x___xx_x__xx__xx(string _xx____x_xx_x__xxxx_x)
        {
            _xx____x_xx_x__xxxx_x = _xx____x_xx_x__xxxx_x.Replace('\\', '/');
            return _xx____x_xx_x__xxxx_x.ToLowerInvariant();
        }

        #endregion

        /// <summary>
        /// Returns the item only when the store's optional result passes its check, and null
        /// otherwise.
        /// </summary>
        public __xx_x_x__xx__x_x_xx_x__ __x___xxx___x__xx_xx_x__(Guid _x__x_x_x_xxx__x__x_xxxx)
        {
            _xxx_x__x_x__x_xx_______<__xx_x_x__xx__x_x_xx_x__> optional = ___x_____xxx__x_x______._xx_x_x_x_x_x___xxxx___(_x_xx______xx_x_x_xxxx_, _x__x_x_x_xxx__x__x_xxxx);
            if (((__x__x_x_x___x__xx_x_xx_<_xxx_x__x_x__x_xx_______<__xx_x_x__xx__x_x_xx_x__>>)optional)._x_x___xxxxx__xxxx___x__())
            {
                return optional.Item;
            }
            return null;
        }

        public void __x__xx__x_xxxx_xx_x__xx(__xx_x_x__xx__x_x_xx_x__ ___x__xxxxx_xxxxxxxx_x__)
        {
            ___x_____xxx__x_x______.___xx_xx_xxx_xxxxxxx_(___x__xxxxx_xxxxxxxx_x__);
        }

        /// <summary>
        /// Returns true when either of two fixed substrings occurs in the text. IndexOf(string)
        /// compares using the current culture.
        /// </summary>
        private bool _xxx____xx_xxxxxxx___xxx(string __x___xx__xxx___x__xxxxx)
        {
            return __x___xx__xxx___x__xxxxx.IndexOf(_xx__xxxx_x_xxx_x_x_("+#7.\u0017VU\u001Bòæçû±ÓØÞÛÚµ¾½µ\u0085Î", "")) > -1 || __x___xx__xxx___x__xxxxx.IndexOf(_xx__xxxx_x_xxx_x_x_(" &0+,[O\u0016\tãàþºî×ÃÐß²»¦¸ºÆ", "\u0017ó,\u000C@£")) > -1;
        }

        /// <summary>
        /// Extracts normalized file references from the text. The text first has one prefix form
        /// replaced by the other, so the case-insensitive regex only needs to match one form.
        /// </summary>
        private HashSet<string> __x____x__x_xxx_x_xx___x(string __x_xxx___xxx_xxx___x, string _xx___x_xx__xxxx_____x__)
        {
            HashSet<string> hashSet = new HashSet<string>();
            __x_xxx___xxx_xxx___x = __x_xxx___xxx_xxx___x.Replace(_x_xxx_xxxxxx__x__xxx_xx, ___x____xxxxxx_xx_xx___x);
            Regex regex = new Regex(_xx__xxxx_x_xxx_x_x_("õ\u0097\u0099\u0091Ä# !<\"\r\t\u001BEh4<6aDB_R@¯ª½", "áÛÜCj5qM)"), RegexOptions.IgnoreCase);
            foreach (object obj in regex.Matches(__x_xxx___xxx_xxx___x))
            {
                // Iterates every group, including group 0, the whole match. Groups shorter than 4
                // characters are ignored, and longer ones may add both the full match and its
                // captures to the set.
                foreach (Group group in ((Match)obj).Groups)
                {
                    if (group.Length >= 4)
                    {
                        string value = group.Value;
                        // Strips several fixed substrings and the prefix, then swaps a constant
                        // for the caller's replacement string. These steps run before
                        // normalization, so the removals match the original casing.
                        value = value.Replace(_xx__xxxx_x_xxx_x_x_("àèÂ\u0095\u008D", "U¦OH\u0002\u0083ÑVþ"), "");
                        value = value.Replace(_xx__xxxx_x_xxx_x_x_("ëíÅ\u0090\u0093", "Ä\u0088\u008F»\\§"), "");
                        value = value.Replace(_xx__xxxx_x_xxx_x_x_("%", ""), "");
                        value = value.Replace(_xx__xxxx_x_xxx_x_x_("Ë", "Y\u001B@5£P"), "");
                        value = value.Replace(___x____xxxxxx_xx_xx___x, "");
                        value = value.Replace(__x__xx_x__xx__xx__xx___.__x__xx_x_x_x_x____xxx_x, _xx___x_xx__xxxx_____x__);
                        hashSet.Add(_x_____x___xx_x__xx__xx(value));
                    }
                }
            }
            return hashSet;
        }
    }
}
