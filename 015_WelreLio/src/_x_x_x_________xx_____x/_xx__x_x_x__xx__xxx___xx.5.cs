/*
 * Links thoughts from the editor and prepares documents for export. The instance method first
 * compares a lookup on the editor's current file with a field of this view and returns early if
 * they differ. It then parses that file and may restore a stored link span. It opens a search
 * dialog whose handlers either link a chosen or newly created thought, insert text, or hand the
 * saved editor state back. Two static helpers scan document text. One copies referenced
 * attachments into a subfolder of the export folder, and the other renders regex-matched fragments
 * to image files; each returns a map from source text to replacement. The last method builds a new
 * document with a header made from settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xwt;
namespace WelreLio._x_x_x_________xx_____x
{
    public partial class _xx__x_x_x__xx__xxx___xx : VBox, Ixlerio._xx__xx___x___xx__x_xx_x.IIxlerioNotesEditor
    {
        /// <summary>
        /// Steps run in a fixed order: guard, parse, optional stored-link restore, cursor handling,
        /// text capture, a validity check, then the dialog. Each early return leaves the editor as
        /// the earlier steps left it.
        /// </summary>
        internal void ___x_x_____x__x__x_()
        {
            // Returns at once unless the lookup on the current file equals this view's field, so
            // everything below runs only for that match.
            if (__xxxx_x__xx_xx_x_____x_._x__x__x___x___x_xx_____(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx) != _x__x____xxxxxxx_xxxxxx)
            {
                return;
            }
            _xxxx__xxx__xxxx_xx___xx._x___xxx_x_x_x_x_xxx_x_x(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x, out string label, out string failure, out Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx firstNote, out Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx secondNote, out bool flag);
            // A non-null failure ends the flow: the same file is passed to the method below, then
            // the method returns without opening any dialog.
            if (failure != null)
            {
                _x__xx_x_x_x___xxx_xx__x(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x);
                return;
            }
            // storedLink stays null unless the editor has no selection, linking is enabled, a
            // stored link exists and its thought still resolves. Later it seeds the dialog search.
            Ixlerio._xx__xx___x___xx__x_xx_x._xx_xxxxx___x_xx_xxxx_x storedLink = null;
            bool linkingEnabled = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__x__xxx_____x_x_xxxx_;
            if (!_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____ && linkingEnabled)
            {
                storedLink = _xxxx__xxx__xxxx_xx___xx.__x____xxx__x_x_x____(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x);
                if (storedLink != null)
                {
                    // A stored link whose Thought is null is dropped, so search seeding falls back
                    // to the selected text instead.
                    if (((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xxx_x_____x_x__x_x____x(storedLink.__x___x_xxxxx___x_x__).Thought == null)
                    {
                        storedLink = null;
                    }
                    else
                    {
                        // For a resolved link the editor is called with the link's two stored
                        // values before any text is read, so the reads below see the result of
                        // this call.
                        _xxxx__xxx__xxxx_xx___xx.__x_x_x__x_x_xx_xx____(storedLink._____xx__xx_xxxx__x_x___, storedLink._xx_x_x__xxx_xx__x__x_x_, false);
                    }
                }
            }
            string selectedText = "";
            var linkAtCursor = string.Empty;
            var editorState = _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_;
            // Read after the stored-link step, so it reflects any change that step made. The
            // dialog handler captures this value, but it also rereads the live property for one of
            // its branches.
            var hasSelection = _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____;
            if (!hasSelection && linkingEnabled)
            {
                // With no selection and linking on, the editor helper is called with (true, true)
                // before text is captured. selectedText can therefore come from what that call
                // sets up, while hasSelection keeps the earlier state.
                _xxxx__xxx__xxxx_xx___xx._x_x_xxxxx_x_xx____xx_x_(true, true);
            }
            _xxxx__xxx__xxxx_xx___xx._x__xx_xxxx___x__x_xx___();
            // selectedText and linkAtCursor are both taken from the editor state after the
            // preceding calls. linkAtCursor is later tested and also spliced into replacement
            // text.
            selectedText = _xxxx__xxx__xxxx_xx___xx.___xxx_xx_x__xx_x___._xxx_xx_xx_xxxxxx_x__x_(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_, false);
            linkAtCursor = __xxxx_x__xx_xx_x_____x_._xxxx__x_xx_x_xxx___(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x, _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____, false);
            // If the check on the file and cursor position fails, two strings looked up with
            // indices 0 and 1 are shown as title and message, and nothing else happens.
            if (!_xxxx__xxx__xxxx_xx___xx._x______x__x_x__x__x____(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x, _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____))
            {
                var title = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__(" sCE<Vz?LJ=bTn'p2 sE !7'!_1&06ÈÊÌÒÑÄ÷óËàÙ½yg'.pV|NJ3vS*Wv?1'!9.'p7$O21sS?B6", ""), 0, false);
                var message = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("\u009A´\u0096\u008C\u0083²\u009Aoy{i\u000C`^A_)%7\t\u0004\u0004\n\u0015\tíäüßÏÕâÜÒ¨", ""), 1, false);
                __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(title, message);
                return;
            }
            {
                // Shown with Show, so this method returns before the user acts. All later work
                // happens in the two handlers, which capture hasSelection, linkIsUrl, linkAtCursor
                // and editorState.
                _x_xx__x_xx__x_x_x__x__x dialog = new _x_xx__x_xx__x_x_x__x__x(__x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x, true, true, true);
                dialog._xxxx_x__xx___xx_____x_x(_x____xxx_x_x___xxx____x(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x, false));
                // When this static test on linkAtCursor is true, selected text never seeds the
                // search and the handler never asks for a link.
                bool linkIsUrl = Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__._x_xx__xx____x_xxxx(linkAtCursor);
                // A resolved stored link wins and seeds the search with its thought's name.
                // Otherwise non-empty selected text seeds it only when the cursor text fails the
                // test above.
                if (storedLink != null)
                {
                    string thoughtName = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xxx_x_____x_x__x_x____x(storedLink.__x___x_xxxxx___x_x__).Thought._______xx______xx_______;
                    dialog.__xxx_xx_xx________xx_x.SearchText = thoughtName;
                    dialog.__xxx_xx_xx________xx_x._xxx___x_x_x_x_xx__x_x_x();
                }
                else if (selectedText != "" && !linkIsUrl)
                {
                    dialog.__xxx_xx_xx________xx_x.SearchText = selectedText;
                    // With a real selection, the same dialog call as in the stored-link case runs.
                    // Without one, a member of the search control is called with 10 cast to the
                    // enum type, false and true.
                    if (hasSelection)
                    {
                        dialog.__xxx_xx_xx________xx_x._xxx___x_x_x_x_xx__x_x_x();
                    }
                    else
                    {
                        dialog.__xxx_xx_xx________xx_x._x__x_xxx__xx__x_x_x_.__x__x_x_xx___x___xxx_x_((Ixlerio._x____xx____x_x__x__xx__)10, false, true);
                    }
                }
                dialog.____xx___x_xx_xx___xxx_ += (object sender, System.EventArgs args) =>
                {
                    // Uses captured values. For example, no selection plus a cursor text failing
                    // the URL test gives true, and any selection gives false whatever the text.
                    bool shouldLink = !hasSelection && !linkIsUrl;
                    // A single chosen item takes precedence over both other dialog outputs. Zero
                    // or two or more chosen items fall through to the string checks.
                    if (dialog._x__x__x_xx___x__xxx_x_.Count == 1)
                    {
                        WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ thought = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xxx_x_____x_x__x_x____x(dialog._x__x__x_xx___x__xxx_x_[0]._xx_x__x_x_xxx__x_xx__xx).Thought;
                        ___xx_x__xx________x____(thought, shouldLink);
                    }
                    else if (dialog.___x__xxx__xx___x_xx != null)
                    {
                        // Creates a thought using the Id of the brain member cast to the thought
                        // type, kind value 1, no Guid and two settings values. Only the first
                        // returned thought is used, and an empty result does nothing.
                        WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.____xx_x__xx___xx_xxxxx result = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._xx__xx____x_xx_xx__x_xx(((WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._x____xxxx_xxx___).Id, WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_.__xxx___xxx_x_x_x_xxx_.__xxx_xx_x___xxxx_xx___(), dialog.___x__xxx__xx___x_xx, (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_)1, default(System.Nullable<System.Guid>), __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx____xx_xx___xx_x_, false, __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x____x_xx_x__x_xx_xx_x);
                        if (result.Thoughts.Count > 0)
                        {
                            ___xx_x__xx________x____(result.Thoughts[0], shouldLink);
                        }
                    }
                    else if (dialog._xxxxxxxx_x_x_x_x_xx_ != null)
                    {
                        // Rereads the live selection rather than the captured hasSelection. With a
                        // selection, the selection is replaced by text assembled around
                        // linkAtCursor and the dialog value; otherwise the value goes through the
                        // other editor method.
                        if (_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____)
                        {
                            _xxxx__xxx__xxxx_xx___xx.____x_xx__xx_x___xxx__(_xx_xx___xx__xxxx_x_x__("\u0005", "Ú5Ñ|*{R") + linkAtCursor + _xx_xx___xx__xxxx_x_x__("¤)", "") + dialog._xxxxxxxx_x_x_x_x_xx_ + _xx_xx___xx__xxxx_x_x__("q", "x\u00839#\u0012Kö#£,"), out _, false);
                        }
                        else
                        {
                            _xxxx__xxx__xxxx_xx___xx._x_xxx__xx__x____xx_xxxx(dialog._xxxxxxxx_x_x_x_x_xx_, false);
                        }
                    }
                };
                // The second handler passes the editorState captured before the dialog opened back
                // to the editor, together with true.
                dialog._xx_x_x__x_xxxxxx_x_x__x += (object sender, System.EventArgs args) =>
                {
                    _xxxx__xxx__xxxx_xx___xx._x_x_____x_xx__x_x_x__x_(editorState, true);
                };
                ((Xwt.WindowFrame)dialog).Show();
            }
        }
        /// <summary>
        /// Copies attachments of the given items into a subfolder of exportFolder and returns a map
        /// from key text to a relative path under that folder. Kind 12 attachments are handled only
        /// when their id appears in the document text, and one extension is converted first. Kind 6
        /// attachments are copied for every item whose lookup succeeds, referenced or not.
        /// relativeKeys chooses between a short key and one built from the brain path.
        /// </summary>
        internal static Dictionary<string, string> _xxxx_x_x__xxx_x_xx__xxx(WelreLio.__x__x_xx____x______x_x_.__x_x___x__x_x___xx____ brain, bool relativeKeys, Ixlerio._x_xx__xxxx_x__x__x___.____xx___xx_xx__xxxx_x__ document, List<WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxx_xx_x_x_xxxxxxx___> items, string exportFolder)
        {
            var replacements = new Dictionary<string, string>();
            string documentText = document._x__xxxxx___xxxx___x_x(0, document._xxx_xxxx__xx_xx_x___xx_ - 1, (Dictionary<string, string>)null);
            foreach (var item in items)
            {
                var attachmentsResult = ((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)brain).___xxxx__xx_x_xxx_xx__xx(item._xx_x__x_x_xxx__x_xx__xx, item.___x___x_x__xxx__x__x___, true);
                // Items whose lookup does not report success are skipped and add nothing to the
                // result.
                if (((WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xx_x_xx__x_xxx_x_x____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>>>)attachmentsResult).__xx_x__x____xx__x_x__xx())
                {
                    List<WelreLio._xx__xx__x_x_x___x__xxx_._x_x_xxx__x_xxx__x_xx__> attachments = brain.__xx__x___x___xxx_____(attachmentsResult.Item);
                    // The folder is created only just before a file is written. Items without
                    // copied files create nothing, and repeated creation of an existing folder
                    // does nothing.
                    string targetFolder = System.IO.Path.Combine(exportFolder, _x____x__x_x_x__x_xx_);
                    foreach (var attachment in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(attachments, (candidate) => {
                                                                                                    return candidate._xxx_x_xxx___xx__xxx_xx_ == (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx)12;
                                                                                                })))
                    {
                        var attachmentId = attachment._x_x_xx____x_x_x_xx___xx.ToString();
                        // Because this is a substring test, an id occurring anywhere in the text
                        // qualifies. Kind 12 attachments not found in the text are neither copied
                        // nor mapped.
                        if (documentText.IndexOf(_xx_xx___xx__xxxx_x_x__("Ò", "Ì¾'Kê\u0007\u00963\u000F«»ÝW") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xxx_x__xx_xx_xxx_x__xx_ + _xx_xx___xx__xxxx_x_x__("®", "NËc\u0004ò\\6Ë>÷ò") + attachmentId) != -1)
                        {
                            string sourcePath = attachment._xx___x__xx_xxx_xxx__x__;
                            var extension = System.IO.Path.GetExtension(sourcePath);
                            bool copyOriginal = true;
                            // The comparison is case-insensitive through ToLowerInvariant. For
                            // this one extension the file goes through the converter and is
                            // written as the id plus a fixed suffix.
                            if (extension.ToLowerInvariant() == _xx_xx___xx__xxxx_x_x__("\u0007GR\\5", "ü:òþÅ"))
                            {
                                string convertedName = attachmentId + _xx_xx___xx__xxxx_x_x__("\u0083ÄÕ¥", "");
                                System.IO.Directory.CreateDirectory(targetFolder);
                                string convertedPath = System.IO.Path.Combine(targetFolder, convertedName);
                                try
                                {
                                    Ixlerio.___xx_xx___xx_xx__x_xxx.__xxxxx__x__xx_x__x___x_(sourcePath, convertedPath);
                                    // Both key shapes map to the folder name joined to the new
                                    // file name. Assignment through the indexer means a later
                                    // attachment with the same key replaces an earlier entry.
                                    if (relativeKeys)
                                    {
                                        replacements[WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_x__xx_______x_x_x__x + _xx_xx___xx__xxxx_x_x__("ê", "|C´Q\u000B") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xxx_x__xx_xx_xxx_x__xx_ + _xx_xx___xx__xxxx_x_x__("5", "]J5=»^Mó³pã=") + attachment.__xxx__x_xx_x__xx_x___xx] = _x____x__x_x_x__x_xx_ + _xx_xx___xx__xxxx_x_x__("%", "\\·ñ\u0004Û\u008Diã") + convertedName;
                                    }
                                    else
                                    {
                                        // The full key uses the brain's path for the attachment,
                                        // with backslashes turned into forward slashes, so a path
                                        // such as a\b becomes a/b inside the key.
                                        string key = _xx_xx___xx__xxxx_x_x__("\u0094\u0090mm592", "ðÏéH") + brain.__xxxx__x_xxxxxx_x__xx(attachment._x_xxx____x___xxx_xxxx_x).Replace('\\', '/') + _xx_xx___xx__xxxx_x_x__("T", "»E\u0084õ") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_x__xx_______x_x_x__x + _xx_xx___xx__xxxx_x_x__(":", "@\u000Bm\\W\u008E\u0019]]R") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xxx_x__xx_xx_xxx_x__xx_ + _xx_xx___xx__xxxx_x_x__("c", "") + attachment.__xxx__x_xx_x__xx_x___xx;
                                        replacements[key] = _x____x__x_x_x__x_xx_ + _xx_xx___xx__xxxx_x_x__("_", "\u001D×\u0001zôâ9") + convertedName;
                                    }
                                    // Cleared only after both the conversion and the map entry
                                    // succeed. On any exception it stays true, and the original
                                    // file is copied instead.
                                    copyOriginal = false;
                                }
                                catch (System.Exception ex)
                                {
                                    // The failure is logged with the source path, target path and
                                    // exception text, and processing continues with the fallback
                                    // copy.
                                    _x_x_x___x_xx____xx___x.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_xx___xx__xxxx_x_x__("?NY_]P4Qbe$ \"ÿ¼·º´Ò¹ºÂ¬¥¶¼£¡¼¾ÖÔð°¼¸æ", "\u0086-È¼Ùd\u008E¿Y") + sourcePath + _xx_xx___xx__xxxx_x_x__("©ñä¾õâô\u009A¨¥®±¸Ä\u009F\u009DÙ", "½\u0086Ýg") + convertedPath + _xx_xx___xx__xxxx_x_x__("¦ãñÂéÒû\u009a¸àÕ­ÝÉÚ«ãÃ%;#~#ëãôÃ×ÙïïÍÞÔ\u0007\u001f%ó[Y", "_ñëø\u0004Ç\u0093Ä") + $"{ex}", System.Array.Empty<object>()), 2544);
                                }
                            }
                            if (copyOriginal)
                            {
                                // The copy keeps the original extension, renames the file to the
                                // attachment id and overwrites an existing target. An exception
                                // from File.Copy is not caught here and leaves the method.
                                var fileName = attachmentId + extension;
                                System.IO.Directory.CreateDirectory(targetFolder);
                                var targetPath = System.IO.Path.Combine(targetFolder, fileName);
                                System.IO.File.Copy(sourcePath, targetPath, true);
                                if (relativeKeys)
                                {
                                    replacements[WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_x__xx_______x_x_x__x + _xx_xx___xx__xxxx_x_x__("º", "\u0006±´)~ãe") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xxx_x__xx_xx_xxx_x__xx_ + _xx_xx___xx__xxxx_x_x__("Ô", "") + attachment.__xxx__x_xx_x__xx_x___xx] = _x____x__x_x_x__x_xx_ + _xx_xx___xx__xxxx_x_x__("¼", "\u0014\u0089±DÜß4") + fileName;
                                }
                                else
                                {
                                    var key = _xx_xx___xx__xxxx_x_x__("ñ÷ÉÉ\u0089\u0095î", "».&\u0087\u0098e¶¤!ÈMYß\u009A") + brain.__xxxx__x_xxxxxx_x__xx(attachment._x_xxx____x___xxx_xxxx_x).Replace('\\', '/') + _xx_xx___xx__xxxx_x_x__("é", "") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_x__xx_______x_x_x__x + _xx_xx___xx__xxxx_x_x__("^", "nZÌÛâ8Ó") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xxx_x__xx_xx_xxx_x__xx_ + _xx_xx___xx__xxxx_x_x__("ò", "BXÑq\na\u00ADH®") + attachment.__xxx__x_xx_x__xx_x___xx;
                                    replacements[key] = _x____x__x_x_x__x_xx_ + _xx_xx___xx__xxxx_x_x__("è", "") + fileName;
                                }
                            }
                        }
                    }
                    // Kind 6 attachments get no text check. Each is copied as its id plus a fixed
                    // suffix and is keyed by a fixed prefix plus its own field.
                    foreach (var linkedFile in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(attachments, (candidate) => {
                                                                                                    return candidate._xxx_x_xxx___xx__xxx_xx_ == (WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx)6;
                                                                                                })))
                    {
                        var fileName = linkedFile._x_x_xx____x_x_x_xx___xx.ToString() + _xx_xx___xx__xxxx_x_x__("«üýý", "");
                        var sourcePath = linkedFile._xx___x__xx_xxx_xxx__x__;
                        System.IO.Directory.CreateDirectory(targetFolder);
                        var targetPath = System.IO.Path.Combine(targetFolder, fileName);
                        System.IO.File.Copy(sourcePath, targetPath, true);
                        replacements[_xx_xx___xx__xxxx_x_x__("%+$#&$?3%=%v(?p7cbe", "") + linkedFile.__xxx__x_xx_x__xx_x___xx] = WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_x__xx_______x_x_x__x + _xx_xx___xx__xxxx_x_x__("7", "ñ;\u0094Vã\u001Dî") + WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xxx_x__xx_xx_xxx_x__xx_ + _xx_xx___xx__xxxx_x_x__("¡", "¾\u001BnFt\u008E!a") + fileName;
                    }
                }
            }
            // Empty items, or items whose lookups all fail, give an empty dictionary.
            return replacements;
        }
        /// <summary>
        /// Scans every line with a shared regex. Group 1 is the source text, and group 2 is
        /// rendered with the given color into an image file named by a fresh Guid in the export
        /// subfolder. The result maps each source to a reference to that file.
        /// </summary>
        internal static Dictionary<string, string> __xx_xxx_x__x_x_xx_x_x_x(SkiaSharp.SKColor color, WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx brain, Ixlerio._x_xx__xxxx_x__x__x___.____xx___xx_xx__xxxx_x__ document, string exportFolder)
        {
            var replacements = new Dictionary<string, string>();
            for (int lineIndex = 0; lineIndex < document._xxx_xxxx__xx_xx_x___xx_; lineIndex++)
            {
                string lineText = document.___xx_x__xx_xx_xxxx_x_xx(lineIndex);
                foreach (System.Text.RegularExpressions.Match match in Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.__x___x_xx_x__x__xx__xx.Matches(lineText))
                {
                    string source = match.Groups[1].Value;
                    // The first occurrence of a source wins: later matches with the same group 1,
                    // on any line, reuse its entry. Each distinct source is rendered once, and Add
                    // never sees a duplicate key.
                    if (!replacements.ContainsKey(source))
                    {
                        System.Guid imageId = System.Guid.NewGuid();
                        string reference;
                        using (System.IO.Stream imageStream = Ixlerio._x_xx__xxxx_x__x__x___._x_xx_x_x_x__x_x___x__._x_xxxxxx_xx_xxxxxx_____(match.Groups[2].Value, color, color, 1f))
                        {
                            System.IO.Directory.CreateDirectory(exportFolder + _xx_xx___xx__xxxx_x_x__("\u009D", "sXe\u0081\u001Bô") + _x____x__x_x_x__x_xx_);
                            using (System.IO.FileStream file = System.IO.File.Create(exportFolder + _xx_xx___xx__xxxx_x_x__("\u0080", "8£»\u0018¹¤ûw") + _x____x__x_x_x__x_xx_ + _xx_xx___xx__xxxx_x_x__("\u0014/($?s", "") + $"{imageId}" + _xx_xx___xx__xxxx_x_x__("5RGW", "")))
                            {
                                // CopyTo reads from the current position, so the rendered stream
                                // is rewound first. A stream left at its end would otherwise
                                // produce an empty file.
                                imageStream.Seek(0L, System.IO.SeekOrigin.Begin);
                                imageStream.CopyTo(file);
                            }
                        }
                        // The reference uses the same folder name and Guid as the file just
                        // written, so it names that file.
                        reference = _xx_xx___xx__xxxx_x_x__("s\u0002=O", "°X\u001C-1\u0098Í}Wî") + _x____x__x_x_x__x_xx_ + _xx_xx___xx__xxxx_x_x__(".enbu\t", "Ã\n\u0082°±Ì\u0091") + $"{imageId}" + _xx_xx___xx__xxxx_x_x__("\u00105\"4s", "\u0098K\tQù\u0018NMôø");
                        replacements.Add(source, reference);
                    }
                }
            }
            return replacements;
        }
        /// <summary>
        /// Creates a fresh document and writes a header of setting-gated fields, then a second
        /// formatted value, both at the same position the document reports.
        /// </summary>
        private Ixlerio._x_xx__xxxx_x__x__x___.____xx___xx_xx__xxxx_x__ ____xxx_xxx__xxx___x_x_x()
        {
            Ixlerio._x_xx__xxxx_x__x__x___.____xx___xx_xx__xxxx_x__ document = new Ixlerio._x_xx__xxxx_x__x__x___.____xx___xx_xx__xxxx_x__(__xxxx_x__xx_xx_x_____x_._x_xxx___x_xx___xx_xx__x, false);
            System.Text.StringBuilder header = new System.Text.StringBuilder();
            // Each enabled setting adds one formatted field and a separator. With every optional
            // setting off, the header holds only the unconditional field.
            if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xxxxx________xxxx)
            {
                header.Append(__xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(_xxxx___xx_xxxxxx___xx) + _xx_xx___xx__xxxx_x_x__("Z", "d\u001D`n78Øpñ\u0088"));
            }
            if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__xx__x_x_x_xx____xx)
            {
                header.Append(__xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(____xxx_xx____xxxx__xxx_) + _xx_xx___xx__xxxx_x_x__("b", "\u001D¥£\u0002¯òÉ¡("));
            }
            if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.______xx___xxxxx_xxxxxxx)
            {
                header.Append(__xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(_x__xxx____xxxx_______x_) + _xx_xx___xx__xxxx_x_x__("Ì", ""));
            }
            header.Append(__xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(_x__x____xxxxxxx_xxxxxx));
            if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx__xx__xx_x_x__x_xx_)
            {
                // This optional group adds four formatted fields joined by separators, preceded by
                // a separator of its own.
                header.Append(_xx_xx___xx__xxxx_x_x__("\u000E", "]¼\\\u008Dy") + __xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(_x_xxxxx__x__xx____x__x_) + _xx_xx___xx__xxxx_x_x__("\u001D", "") + __xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(_xx__x__x__xx__x___x_x_) + _xx_xx___xx__xxxx_x_x__("_", "Cx$u¹j¿\u0091¨MÇ\u001D\u0093®»") + __xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(_x__x_x_xx_____x_xx_xx__) + _xx_xx___xx__xxxx_x_x__("%", "") + __xxxx_x__xx_xx_x_____x_._xxxxxx_xx_x__xxxxx_xx__(_xxxxx__x_xxxx));
            }
            // The header is inserted first, then the second value is written at the same reported
            // position.
            document.__xxxx___x_x_____x_xx(document.______xx_x_____xx_____, header.ToString());
            document.___xx_____x__xx__xx_____(document.______xx_x_____xx_____, __xxxx_x__xx_xx_x_____x_.__x___x___x__x_x__xx_xxx(_x__x____xxxxxxx_xxxxxx));
            return document;
        }
    }
}
