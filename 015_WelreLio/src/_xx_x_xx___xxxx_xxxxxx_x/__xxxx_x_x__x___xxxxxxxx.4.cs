/*
 * Moves note text between the editor control and two kinds of backing content: entries looked up
 * by Guid and kind through a store object, or a file on disk whose extension chooses HTML or
 * Markdown. Every load resets editor state first, then replaces or keeps the text, records the
 * current id, kind and source, recomputes the base path, and reruns format-dependent setup only
 * when the format changed. The save methods copy edited text or label back to the store after a
 * per-key check on the editor passes. Scroll state is cached per entry id and restored on a later
 * load. A static helper wires a button to a popup that edits the instance's clamped factor
 * property.
 */
using System;
using System.IO;
using System.Text;
using SkiaSharp;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public partial class __xxxx_x_x__x___xxxxxxxx : VBox, Ixlerio.__xxx__x_x___xxx___x__x_.IIxlerioNotesEditor
    {
        /// <summary>
        /// Writes the edited text back to the current entry. Nothing happens unless the instance
        /// flag is set and the editor check on this key passes.
        /// </summary>
        private void ___xx__x_x_xx_x_xxxxxxxx()
        {
            if (_xx___x_xx_xx_x_x___x_xx && ____xx___xx_x_____._xx____xx_x______x_x__x_(____xx__x_xxx_xx____xx__))
            {
                var text = _____x_x_xx_xxx_xxxxxx_x.___xx_xx_xxx_x_xxxxx___();
                // Blank text on a kind other than Link does not update the entry. The method
                // returns before the second editor call on this key, and the component call gets
                // the id, kind and false.
                if (text.Trim().Length == 0 && ___x_x_x___x_xx_xx_x___ != WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.Link)
                {
                    _____x_x_xx_xxx_xxxxxx_x.__x_x__x_x_x___x______xx(___xx_x_____x_xxx_xxx, ___x_x_x___x_xx_xx_x___, false);
                    return;
                }
                // The same key goes to this second editor call only after the check above
                // succeeded and the text was found usable.
                ____xx___xx_x_____._x_____xx_x__xx___x___x_(____xx__x_xxx_xx____xx__);
                if (___x_x_x___x_xx_xx_x___ == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.Thought)
                {
                    var thoughtEntry = ___xx_xx_____xx____x_xxx._x__x_xx___x_xx__xx_x__(___xx_x_____x_xxx_xxx);
                    // Updates only when the text differs from the entry's stored value, so an
                    // unchanged text causes no write.
                    if (text != thoughtEntry.Thought._xx_____x_xxxxx_x_x_xxxx)
                    {
                        string name = thoughtEntry.Thought.Name;
                        // When the static predicate accepts the name, the part of the name before
                        // the stored value becomes a prefix of the new text. For example, name
                        // "Project/Idea", stored value "Idea" and text "Plan" give "Project/Plan".
                        if (WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x._x___x____x_xx____xxx_xx(name))
                        {
                            text = name.Substring(0, name.IndexOf(thoughtEntry.Thought._xx_____x_xxxxx_x_x_xxxx)) + text;
                        }
                        // The entry's kind, its current name and its stored value go to the static
                        // update along with the new text, so the update sees both the old and the
                        // new values.
                        __x__xxxxxxxxxxx_x_xx_xx.____x_xxxx__x__x_xxx__x_(___xx_xx_____xx____x_xxx, ___xx_x_____x_xxx_xxx, thoughtEntry.Thought.Kind, text, thoughtEntry.Thought.Name, thoughtEntry.Thought._xx_____x_xxxxx_x_x_xxxx);
                    }
                }
                else
                {
                    // Handles every kind other than Thought: the entry is read as a link and
                    // stored only when the text differs from its stored value.
                    var linkEntry = ___xx_xx_____xx____x_xxx._x_x_xx____xx__xxx_xxxxx(___xx_x_____x_xxx_xxx);
                    if (text != linkEntry.Link._xx_____x_xxxxx_x_x_xxxx)
                    {
                        ___xx_xx_____xx____x_xxx.____xxxx__xx_xx__xx_x_x_(text, ___xx_x_____x_xxx_xxx);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the edited label in the same way as the text save above, but it uses a different
        /// editor key and a different getter on the component.
        /// </summary>
        private void __xxx_xxxxxx___x__xxxx_()
        {
            if (_xx___x_xx_xx_x_x___x_xx && ____xx___xx_x_____._xx____xx_x______x_x__x_(_x__xx_x__xxx_xx_x__x_x))
            {
                var text = _____x_x_xx_xxx_xxxxxx_x._xxxxx___x_x___xx_____x();
                // The second editor call on the key runs before the kind is checked, so it also
                // runs when the throw below follows.
                ____xx___xx_x_____._x_____xx_x__xx___x___x_(_x__xx_x__xxx_xx_x__x_x);
                if (___x_x_x___x_xx_xx_x___ == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.Thought)
                {
                    var thoughtEntry = ___xx_xx_____xx____x_xxx._x__x_xx___x_xx__xx_x__(___xx_x_____x_xxx_xxx);
                    if (text != thoughtEntry.Thought.Label)
                    {
                        ___xx_xx_____xx____x_xxx.__xx_____xx_xxx_x___xxxx(text, ___xx_x_____x_xxx_xxx);
                    }
                }
                else
                {
                    // Only Thought entries take a label here. Any other kind throws, and the
                    // current kind value is added to the message.
                    throw new Exception(__xxx__xx__xxx_xxxx_xx_x("ùÐÎÖ¨ªô·\u0083\u008B\u0095\u009BÞue{nNM\u0010Y[3)!z\t\t\u001F\u0006\u0018ê«ôöÒ\u0087ÀÚÒî¾¹·ª\u0081\u0085\u0080Ûwsa}%\u0006", "") + string.Format("{0}", ___x_x_x___x_xx_xx_x___));
                }
            }
        }

        /// <summary>
        /// Sets the editor's base path from the current file source.
        /// </summary>
        private void _xxx_xxx_____x_xx_x_xx_()
        {
            // This branch applies when there is no file source, as after an entry load or a reset,
            // or when the source reports Internal. The path joins the two folder-helper values
            // with the helper string between them. Other sources use the second folder value
            // alone.
            if (_x_x___x____x__xxx__x == null || _x_x___x____x__xxx__x._x_xxx___xxxxx_____xx__ == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.Internal)
            {
                _x_xxxxxxxx_xxx_xx_._xx__xxx_xx__xx_____x_ = WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.DatabaseFolderHelpers.____xx__xx_x__xxx_xx_x__ + __xxx__xx__xxx_xxxx_xx_x("d", "Óþ{ü9_¶ÖP©þ") + WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.DatabaseFolderHelpers.____x__xx_x_x__x_x_xx_x;
            }
            else
            {
                _x_xxxxxxxx_xxx_xx_._xx__xxx_xx__xx_____x_ = WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.DatabaseFolderHelpers.____x__xx_x_x__x_x_xx_x;
            }
        }

        /// <summary>
        /// Runs format-dependent setup after the document format has changed.
        /// </summary>
        private void _x_______x_xxx___()
        {
            // The component call runs through Application.ExecuteOnApplicationThread rather than
            // directly.
            Application.ExecuteOnApplicationThread(new Action(() =>
                {
                    ____xx_xx_xxx__xxx___xx_._x_x_xxxx_x_xxx___xxx_(true);
                    return;
                }), true);
            // The flag is true only for Markdown, and it is read after the caller has already
            // stored the new format.
            _x_xxxxxxxx_xxx_xx_._x__x_x__xxx__x___xx____ = ____xx___xx_x_____.____xx___xxx_xxxxx_xxxxx == Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.Markdown;
        }
        /// <summary>
        /// Passes null, two empty rectangles and zero to the editor. Every load path calls this
        /// before it keeps or replaces the content.
        /// </summary>
        public void _xx_xxx_x_xxx_xxxxx_xxx()
        {
            _x_xxxxxxxx_xxx_xx_._xxx_x_x__x_x__x______(null, SKRect.Empty, SKRect.Empty, 0f);
        }
        /// <summary>
        /// Returns the editor to an empty state. The document format is set to Html, the id to
        /// Guid.Empty, the kind to None and the source to null.
        /// </summary>
        internal void _x____x___x__x_x_x__xx_()
        {
            ____x____x_xxx_x_____x_x();
            _x___xxxx__x_xxx__(false);
            _xx_xxx_x_xxx_xxxxx_xxx();
            _____x_x_xx_xxx_xxxxxx_x.__xxx_xxxxxxxxx_xxx_x();
            // The format is compared before it is overwritten, so the setup in the method above
            // runs only on an actual switch away from Markdown.
            var formatChanged = !(____xx___xx_x_____.____xx___xxx_xxxxx_xxxxx == Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.Html);
            ____xx___xx_x_____.____xx___xxx_xxxxx_xxxxx = Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.Html;
            ___xx_x_____x_xxx_xxx = Guid.Empty;
            ___x_x_x___x_xx_xx_x___ = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.None;
            _x_x___x____x__xxx__x = null;
            // The source is null by now, so the path takes the combined folder branch.
            _xxx_xxx_____x_xx_x_xx_();
            if (formatChanged)
            {
                _x_______x_xxx___();
            }
        }
        /// <summary>
        /// Shows content that has no backing entry or file. It resets first, then sets the text and
        /// the same flag that a read-only file sets.
        /// </summary>
        internal void _xx_x_xx_xx__x__x__x_xxx(string content)
        {
            _x____x___x__x_x_x__xx_();
            ____xx___xx_x_____.___xxxxxxx___x_x__xxxx(_xx__x_x__x_x___x_xx__xx, content);
            ____xx___xx_x_____._x_xxx__xxx___x__x_x_x__ = true;
        }

        /// <summary>
        /// Loads a file-backed source into the editor.
        /// </summary>
        internal void ___x__xx_x_x_x__xxx__xxx(WelreLio.___xx_x_x_x_x__xx____x__.___xxxxxxxxxxx_xxxxx source)
        {
            ____x____x_xxx_x_____x_x();
            bool sameSource;
            Guid? previousId = _x_x___x____x__xxx__x?._xxxx_x_xxx_x_x____xx__x;
            Guid newId = source._xxxx_x_xxx_x_x____xx__x;
            Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x format;
            // The nested conditional is true only when a previous source exists and its id equals
            // the new one. A first load, with a null source, always counts as a different source.
            if (previousId.HasValue ? previousId.HasValue ? previousId.GetValueOrDefault() == newId : true : false)
            {
                // Only a reload of the same source calls the editor check on the content key. Its
                // result is discarded.
                ____xx___xx_x_____._xx____xx_x______x_x__x_(_xx__x_x__x_x___x_xx__xx);
                sameSource = true;
            }
            else
            {
                sameSource = false;
            }
            _x___xxxx__x_xxx__(false);
            // The loaded flag stays false until the file's attributes have been read at the end.
            // If that read throws, the flag stays false.
            _x__x___x_xx_x___xxxx__x = false;
            string text;
            // The lowercased extension is compared with a single helper string. A match selects
            // Html, and every other extension, including none, selects Markdown.
            var extension = Path.GetExtension(source.________x________xxx_xx).ToLower();
            if (extension == __xxx__xx__xxx_xxxx_xx_x("F\u0002\u0012", "\t&ý;0íÎ\u0082äe"))
            {
                format = Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.Html;
            }
            else
            {
                format = Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.Markdown;
            }
            var formatChanged = !(____xx___xx_x_____.____xx___xxx_xxxxx_xxxxx == format);
            ____xx___xx_x_____.____xx___xxx_xxxxx_xxxxx = format;
            // Relative references in the content resolve against the folder that holds the file.
            ____xx___xx_x_____._xxx____x_x____xx__x(_xx__x_x__x_x___x_xx__xx, Directory.GetParent(source.________x________xxx_xx).FullName);
            // A failed read yields null rather than an exception.
            text = _x___xx_x_x_xxx_xx____x(source.________x________xxx_xx);
            // When the same source comes back with identical text, the editor keeps its content
            // and only the reset call runs. Any other case clears the component and loads the new
            // text.
            if (sameSource && text == ____xx___xx_x_____.___xx____xxx_x_____xx__x(_xx__x_x__x_x___x_xx__xx))
            {
                _xx_xxx_x_xxx_xxxxx_xxx();
            }
            else
            {
                _xx_xxx_x_xxx_xxxxx_xxx();
                _____x_x_xx_xxx_xxxxxx_x.__xxx_xxxxxxxxx_xxx_x();
                ____xx___xx_x_____.___xxxxxxx___x_x__xxxx(_xx__x_x__x_x___x_xx__xx, text);
            }
            // The id and kind come from the source, so the save methods above work against the
            // entry the source names.
            ___xx_x_____x_xxx_xxx = source._x____x_x________xx____x;
            ___x_x_x___x_xx_xx_x___ = source.___xx_x_xxxxxx__x_x_xx_x;
            _x_x___x____x__xxx__x = source;
            _xxx_xxx_____x_xx_x_xx_();
            if (formatChanged)
            {
                _x_______x_xxx___();
            }
            // The read-only flag is cleared here and set again below only if the file's attributes
            // say read-only.
            _____x_x_xx_xxx_xxxxxx_x.__x______xxx_x_____x__xx();
            ____xx___xx_x_____._x_xxx__xxx___x__x_x_x__ = false;
            try
            {
                var fileInfo = new FileInfo(source.________x________xxx_xx);
                if (fileInfo.IsReadOnly)
                {
                    ____xx___xx_x_____._x_xxx__xxx___x__x_x_x__ = true;
                }
                _x__x___x_xx_x___xxxx__x = true;
            }
            catch (Exception ex)
            {
                // Attribute errors are logged with the path and the exception, and they are not
                // rethrown. The content stays loaded but is not marked as loaded.
                ____xx_x_xxx_xxx_xxx__xx._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__xxx__xx__xxx_xxxx_xx_x("", "áÈ°kL;") + source.________x________xxx_xx + __xxx__xx__xxx_xxxx_xx_x("63", "") + string.Format("{0}", ex) ));
            }
        }

        /// <summary>
        /// Reads the whole file as UTF-8. StreamReader still honours a byte-order mark if one is
        /// present. Any exception returns null, and callers then compare or load null text.
        /// </summary>
        private string _x___xx_x_x_xxx_xx____x(string path)
        {
            string content = null;
            try
            {
                using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
                {
                    content = reader.ReadToEnd();
                }
                return content;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Overwrites a file with the content.
        /// </summary>
        private void __xx_xx__xxx_xx____x_xxx(string path, string content)
        {
            // Only an existing file is checked for read-only. If the file is read-only, a
            // localized message naming the file is shown and nothing is written.
            if (File.Exists(path))
            {
                try
                {
                    bool isReadOnly = new FileInfo(path).IsReadOnly;
                    bool? readOnly = new bool?(isReadOnly);
                    bool expected = true;
                    // The nullable comparison reduces to isReadOnly being true.
                    if (readOnly.GetValueOrDefault() == expected & readOnly.HasValue)
                    {
                        _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("", ")\u0081ù5\u0002£]"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xxx__xx__xxx_xxxx_xx_x("", "\u0093\u0093fF#,²"), new string[]
                                {
                        Path.GetFileName(path)
                                }));
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // A failed attribute check is logged, and the write is still attempted.
                    ____xx_x_xxx_xxx_xxx__xx._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__xxx__xx__xxx_xxxx_xx_x("", "") + path + __xxx__xx__xxx_xxxx_xx_x(" \u0001", "") + string.Format("{0}", ex) ));
                }
            }
            try
            {
                // Passing false means the file is replaced, not appended to. UTF8Encoding(true)
                // writes a byte-order mark. Write failures are logged and not thrown.
                using (StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(true)))
                {
                    writer.Write(content);
                }
            }
            catch (Exception ex)
            {
                ____xx_x_xxx_xxx_xxx__xx._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__xxx__xx__xxx_xxxx_xx_x("ðÜ\u00AD§·½À\u0093\u0081Õ\u008Fe}w9TH\u000E", "¶\u009EqïP³\"ú\u0086óî") + path + __xxx__xx__xxx_xxxx_xx_x("¬¾ºÄÐÌÓÍ°¢½·ÚÇ", "É÷Ìý:;»") + string.Format("{0}", ex) ));
            }
        }
        /// <summary>
        /// Loads the entry with this id and kind, and returns whether its text has any
        /// non-whitespace content.
        /// </summary>
        internal bool _xxxx_xx___x_xx_xx_(Guid id, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____ kind, bool force = false)
        {
            // Guid.Empty marks the state with no entry loaded, so an empty id is refused with an
            // exception.
            if (id == Guid.Empty)
            {
                throw new Exception(__xxx__xx__xxx_xxxx_xx_x("#\u0006\0\u001B\u0013÷ªý÷þÂ\u008DÚÔ¶¬£÷¸\u008A\u009EÓ½w`t9[H\\GCaeo5<\u0008\u0007R5ïæêÐñÓÞÈ\u0090\u0096æ¤º¨\u0096\u008C\u0091\u0093", "{\u0084ló\u00ADÎ¼¾ÏX%Nh"));
            }
            ____x____x_xxx_x_____x_x();
            ____xx___xx_x_____._x_xxx__xxx___x__x_x_x__ = false;
            bool sameEntry = false;
            // Reopening the current entry runs the editor check on the content key. If the
            // instance flag or force is set, the method returns without reloading, judged on the
            // text already in the editor. Because | is used, both operands are evaluated.
            if (___xx_x_____x_xxx_xxx == id)
            {
                ____xx___xx_x_____._xx____xx_x______x_x__x_(_xx__x_x__x_x___x_xx__xx);
                if (_x_xx_x_x__xx_xxx_x__x | force)
                {
                    return !string.IsNullOrWhiteSpace(____xx___xx_x_____.___xx____xxx_x_____xx__x(_xx__x_x__x_x___x_xx__xx));
                }
                sameEntry = true;
            }
            _x___xxxx__x_xxx__(false);
            _x__x___x_xx_x___xxxx__x = false;
            // As in the reset method, the format is compared before it is forced to Html below.
            bool formatChanged = !(____xx___xx_x_____.____xx___xxx_xxxxx_xxxxx == Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.Html);
            try
            {
                // The timestamp is renewed only when the id changes. The scroll-save method below
                // needs one second to pass from this moment.
                if (___xx_x_____x_xxx_xxx != id)
                {
                    ___xx_x_____x_xxx_xxx = id;
                    _xx____xxxxxxx_________ = DateTime.UtcNow;
                }
                ___x_x_x___x_xx_xx_x___ = kind;
                _x_x___x____x__xxx__x = null;
                // The last argument is true, and the label and modified values returned through
                // out are not used here.
                string text = ___xx_xx_____xx____x_xxx.__xx_xxxxx___x_x_x(id, kind, out var label, out var modified, true);
                ____xx___xx_x_____.____xx___xxx_xxxxx_xxxxx = Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x.Html;
                // The base folder comes from the store for this id. Entry content is always
                // treated as Html.
                ____xx___xx_x_____._xxx____x_x____xx__x(_xx__x_x__x_x___x_xx__xx, ___xx_xx_____xx____x_xxx.___xxxxxx___xx_xxxxx_x_x(id));
                _____x_x_xx_xxx_xxxxxx_x.__x__x_xx_xx___x_xxx_xxx(id, kind);
                bool needsScroll;
                // Identical text on the same entry leaves the editor content and scroll position
                // alone. New or changed text is loaded and then scrolled to its cached position.
                if (sameEntry && text == ____xx___xx_x_____.___xx____xxx_x_____xx__x(_xx__x_x__x_x___x_xx__xx))
                {
                    needsScroll = false;
                    _xx_xxx_x_xxx_xxxxx_xxx();
                    _____x_x_xx_xxx_xxxxxx_x.__x______xxx_x_____x__xx();
                }
                else
                {
                    needsScroll = true;
                    _xx_xxx_x_xxx_xxxxx_xxx();
                    _____x_x_xx_xxx_xxxxxx_x.__xxx_xxxxxxxxx_xxx_x();
                    ____xx___xx_x_____.___xxxxxxx___x_x__xxxx(_xx__x_x__x_x___x_xx__xx, text);
                }
                _____x_x_xx_xxx_xxxxxx_x.__x_x__x_x_x___x______xx(id, kind, false);
                _____x_x_xx_xxx_xxxxxx_x._xxx_xx_xx_xx_x_xxxx__xx(id, kind);
                // sameEntry is passed on, so this call can tell a reload from a newly opened
                // entry.
                _____x_x_xx_xxx_xxxxxx_x._x_______xxxxx_x_xxxx__(id, kind, sameEntry, true);
                // The source was cleared above, so the combined folder path is used.
                _xxx_xxx_____x_xx_x_xx_();
                if (formatChanged)
                {
                    _x_______x_xxx___();
                }
                if (needsScroll)
                {
                    _xx_x___xxx__x____xxx___(false);
                }
                _x__x___x_xx_x___xxxx__x = true;
                // The nested object's read-only flag is the negation of the store predicate.
                _x_xxxxxxxx_xxx_xx_.____x_x___x_x__._x_xxx__xxx___x__x_x_x__ = !___xx_xx_____xx____x_xxx._x___x___xxx__xxxxx_x();
                return !string.IsNullOrWhiteSpace(text);
            }
            catch (Exception ex)
            {
                // A failure during the load is logged, and the nested object is marked read-only
                // before the exception is rethrown to the caller.
                ____xx_x_xxx_xxx_xxx__xx._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(__xxx__xx__xxx_xxxx_xx_x("æÆÇÙÙ§ê¥·ÿ\u008A\u0082\u0095\u009F#'1kzRY]U%i\"2?\u0001\u0003\u001D\u0016ø¨âùùÁ\u0087\u0092Ê¡±§»»Ã\u008E\u0098\u008Baebpx\r\nt@\\#= 2\r\u0007JW", "ÙP½¸_\u009Er³") + ex.Message) );
                _x_xxxxxxxx_xxx_xx_.____x_x___x_x__._x_xxx__xxx___x__x_x_x__ = true;
                throw;
            }
        }
        /// <summary>
        /// Passes the current id and kind to the component call that a load also makes.
        /// </summary>
        public void ____x__x__x__x_xxx_x___x()
        {
            _____x_x_xx_xxx_xxxxxx_x._xxx_xx_xx_xx_x_xxxx__xx(___xx_x_____x_xxx_xxx, ___x_x_x___x_xx_xx_x___);
        }

        /// <summary>
        /// Does nothing unless the instance flag is set. The third argument is true only when both
        /// of the other flags are set.
        /// </summary>
        public void _x___xx_xxxxx_xx___xx_()
        {
            if (_xx___x_xx_xx_x_x___x_xx)
            {
                _____x_x_xx_xxx_xxxxxx_x.__x_x__x_x_x___x______xx(___xx_x_____x_xxx_xxx, ___x_x_x___x_xx_xx_x___, _xx_xxxxx___x__x_xx___ && _x_____xxxxxxx_xx______x);
                _____x_x_xx_xxx_xxxxxx_x._x_______xxxxx_x_xxxx__(___xx_x_____x_xxx_xxx, ___x_x_x___x_xx_xx_x___, true, true);
            }
        }
        /// <summary>
        /// Saves the current scroll state for the entry. It requires at least one second since the
        /// id last changed, no file source and a non-empty id. For example, an entry opened at 0.2
        /// s and saved at 0.9 s is skipped.
        /// </summary>
        private void _____x___xxxxx_xxxx_x__()
        {
            if ((DateTime.UtcNow - _xx____xxxxxxx_________).TotalSeconds >= 1d && _x_x___x____x__xxx__x == null && ___xx_x_____x_xxx_xxx != Guid.Empty)
            {
                // The state is built and stored on the application thread, reading the bounds
                // width and the editor values at that moment.
                Application.ExecuteOnApplicationThread(new Action(() =>
                    {
                        _xxx_x________x_x_xx_xxx state = new _xxx_x________x_x_xx_xxx(_x_xxxxxxxx_xxx_xx_._xx____xx_x_x_xxxx_x___, _x_xxx_xxxxxx_x_x___xx.__x___xx__x__x___x_xx_, _x_xxx_xxxxxx_x_x___xx.___xx______xxx_x___().Width, _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x);
                        // The indexer replaces any earlier state for the same id, so each entry
                        // keeps one cached state.
                        __xxxx_xx_xxx____x_xx___[___xx_x_____x_xxx_xxx] = state;
                        return;
                    }), true);
            }
        }

        /// <summary>
        /// Passes the same editor value for the content key as both arguments, with false.
        /// </summary>
        private void _xx__xx_x_______xx_xxxxx()
        {
            _x_xxxxxxxx_xxx_xx_._xx_x_____x__x__x______x(____xx___xx_x_____._xx__xx___xxx_xxxxx__(_xx__x_x__x_x___x_xx__xx), ____xx___xx_x_____._xx__xx___xxx_xxxxx__(_xx__x_x__x_x___x_xx__xx), false);
        }
        /// <summary>
        /// Works out the vertical offset to show for the current entry, then scrolls there on the
        /// application thread.
        /// </summary>
        public void _xx_x___xxx__x____xxx___(bool __x_x__xx_xx_xx____xxx = false)
        {
            float scrollTop;
            // Because && binds tighter than ||, a file source always resets to the top. Otherwise
            // the reset happens only when the setting is off and the argument is false.
            if (_x_x___x____x__xxx__x != null || !_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._____xx_x___x__xxxxxxxx_ && !__x_x__xx_xx_xx____xxx)
            {
                _xx__xx_x_______xx_xxxxx();
                scrollTop = 0f;
            }
            else
            {
                var bounds = _x_xxx_xxxxxx_x_x___xx.___xx______xxx_x___();
                SKRect rect;
                // Without a cached state for the id, the view resets and starts at offset zero.
                if (__xxxx_xx_xxx____x_xx___.ContainsKey(___xx_x_____x_xxx_xxx))
                {
                    var cached = __xxxx_xx_xxx____x_xx___[___xx_x_____x_xxx_xxx];
                    // The cached pixel offset is reused only when the width is unchanged. At
                    // another width, a nonzero cached position is mapped to a rectangle through
                    // the editor, and an empty rectangle falls back to a reset at zero.
                    if (bounds.Width == cached._x______xx___xxx_xx_xxx_)
                    {
                        scrollTop = cached.__x_x_____xx__________x;
                    }
                    else if (cached._x_xxx___x__x__x_xx____ == 0)
                    {
                        scrollTop = 0f;
                    }
                    else
                    {
                        rect = _x_xxxxxxxx_xxx_xx_.____xxxx_x___xxx_xx_xx(new Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx(cached._x_xxx___x__x__x_xx____, 0));
                        if (rect == SKRect.Empty)
                        {
                            _xx__xx_x_______xx_xxxxx();
                            scrollTop = 0f;
                        }
                        else
                        {
                            scrollTop = rect.Top;
                        }
                    }
                    // The cached state is applied only when this editor call returns false. A true
                    // result resets the view instead.
                    bool restorePosition = !____xx___xx_x_____.___x_xxx_xx_x__x_x__xx_x(cached.___x_xx____xxxx_x___x_x._x___x__xx__x_x_x_____xx, cached.___x_xx____xxxx_x___x_x.______xx_x__x_xx___xx___, false, false);
                    if (restorePosition)
                    {
                        _x_xxxxxxxx_xxx_xx_._xxxxx__x_xx_x___xxx__x_(cached.___x_xx____xxxx_x___x_x, false);
                    }
                    else
                    {
                        _xx__xx_x_______xx_xxxxx();
                    }
                }
                else
                {
                    _xx__xx_x_______xx_xxxxx();
                    scrollTop = 0f;
                }
            }
            // The scroll runs only if the check on the widget passes. The target rectangle spans
            // one screen height starting at the computed offset, and the flag set just before it
            // applies to this move.
            Application.ExecuteOnApplicationThread(new Action(() =>
                {
                    if (__x___xxxx__x_xxx_x__xxx._xxxx___x__xxx_x__xxx(_x_xxxxxxx_xxx__x____x_x))
                    {
                        _x_xxxxxxxx_xxx_xx_.__xx__xx_x__xxx___xxxx__ = true;
                        _x_xxx_xxxxxx_x_x___xx.__xxx_xx__x_xx___xx__(new SKRect{ Left = 0, Top = scrollTop, Right = 1, Bottom = scrollTop + (float)_x_xxxxxxx_xxx__x____x_x.ScreenBounds.Height});
                    }
                    return;
                }), true);
        }

        /// <summary>
        /// Passes the position straight to the editor call.
        /// </summary>
        internal void __xx___x____xx_x_xxxx___(int position)
        {
            _x_xxxxxxxx_xxx_xx_._____x___xxx__xx__xx___x(position);
        }
        /// <summary>
        /// Attaches a click-style handler to the button that opens a popup for the factor property
        /// of the editor containing the button.
        /// </summary>
        public static void _xx____x___xxxxx_x__x___(_____xx___x_____x_x__x_x _xx____xxx__xxx__x_xxxx)
        {
            // The captured popup variable is shared by every run of this handler for this button,
            // so the previous popup can be checked before another opens.
            _x______x_xx__xxxx___xxx popup = null;
            _xx____xxx__xxx__x_xxxx._xx_xx__x_xx_x__x += new EventHandler<EventArgs>((object sender, EventArgs e) =>
                {
                    // No new popup opens while the previous one exists and reports its flag as
                    // set.
                    if (popup != null && popup._xxx___x_xxxx____x____x)
                    {
                        return;
                    }
                    // If the button is not inside an editor of this type, the handler does
                    // nothing.
                    __xxxx_x_x__x___xxxxxxxx editor = __xx____x__xxxxx___x_x_x(_xx____xxx__xxx__x_xxxx);
                    if (editor == null)
                    {
                        return;
                    }
                    // The popup works in a range shifted down by 0.5 and writes back with 0.5
                    // added. A factor of 1.0 opens at 0.5, and a popup value of 0.7 sets 1.2.
                    // Together with the setter's clamp, this gives the popup a range of 0 to 1.
                    popup = new _x______x_xx__xxxx___xxx(editor, editor._xx_x_x__x___xxxxx___x - 0.5, new Action<double>((double value) =>
                        {
                            editor._xx_x_x__x___xxxxx___x = value + 0.5;
                            return;
                        }));
                    Point location = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x__x_x__x_x_xx__xx____x(_xx____xxx__xxx__x_xxxx);
                    // The popup's Y position is moved down by the button's height, so it opens
                    // just below the button.
                    location.Y += _xx____xxx__xxx__x_xxxx.ScreenBounds.Height;
                    popup.Location = location;
                    ((WindowFrame)(popup)).Show();
                    return;
                }
            );
        }
        /// <summary>
        /// Reaches the editor three Parent levels above the button. The as cast yields null when
        /// that ancestor has another type.
        /// </summary>
        static __xxxx_x_x__x___xxxxxxxx __xx____x__xxxxx___x_x_x(_____xx___x_____x_x__x_x button)
        {
            return button.Parent.Parent.Parent as __xxxx_x_x__x___xxxxxxxx;
        }
        /// <summary>
        /// Factor kept per store with a global fallback. A stored value of zero counts as unset, so
        /// the global setting is returned instead.
        /// </summary>
        public double _xx_x_x__x___xxxxx___x
        {
            get
            {
                if (___xx_xx_____xx____x_xxx != null)
                {
                    if (___xx_xx_____xx____x_xxx._____x_xx___xxxx__xx__xx != 0d)
                    {
                        return ___xx_xx_____xx____x_xxx._____x_xx___xxxx__xx__xx;
                    }
                    return _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxx______x___x_x____x_;
                }
                return _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxx______x___x_x____x_;
            }
            set
            {
                // Without a store, nothing is saved, but the refresh call below still runs.
                if (___xx_xx_____xx____x_xxx != null)
                {
                    double factor = value;
                    // Values are clamped to the range 0.5 to 1.5, so 2.0 is saved as 1.5. The
                    // clamped value goes to both the store and the global setting, which makes it
                    // the default for stores that are unset.
                    if (factor < 0.5)
                    {
                        factor = 0.5;
                    }
                    if (factor > 1.5)
                    {
                        factor = 1.5;
                    }
                    ___xx_xx_____xx____x_xxx._____x_xx___xxxx__xx__xx = factor;
                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxx______x___x_x____x_ = factor;
                }
                __x__xxxxxx_xxx_x_x_xxx_();
            }
        }
    }
}
