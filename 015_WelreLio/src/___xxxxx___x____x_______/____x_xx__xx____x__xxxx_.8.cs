/*
 * Copies a note's file and image attachments, and images found in the document text, into a
 * subdirectory of a target directory. It returns dictionaries that map each original reference key
 * to the path of its copy. _xx_x_x_________x_x__xx_ drives this for a directory taken from
 * settings: it builds both maps with _xx___x__x___xxxxxxx_xx and _____x___xxxxxxx_xx___x, then
 * hands them, the output path and a title to a fresh object from _xx__xx__x_____x___x_x_x, whose
 * text comes from settings flags. __x__x_xxx__xx_x____ and _xx_xx__x_xx___xx_xxxxxx instead pass a
 * title, a target and a flag to a four-argument _xx_xx__x_xx___xx_xxxxxx overload. The first takes
 * the target from settings; the second asks for it in a save dialog.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using WelreLio.Sys.___;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio.Client;
using Ixlerio._xx_xxxxxxxx__xxxx___xx;
using Ixlerio;
using Ixlerio._xxxx______x_xxxx_x_xxx;
using Ixlerio._x_x_xxxxxx____x_x;
using SkiaSharp;
using WelreLio.__xxx_x__xxx_x____x_x___;
using Xwt;
#nullable enable
namespace WelreLio.___xxxxx___x____x_______;
public partial class ____x_xx__xx____x__xxxx_ : VBox, IIxlerioNotesEditor
{
    /// <summary>
    /// Returns a map from reference keys to paths of copied attachments under
    /// _x___xxx_xxx_x___x_xx_x. With an empty item list the map is empty. Keys are written with the
    /// indexer, so a key produced twice keeps the last path instead of throwing.
    /// </summary>
    internal static Dictionary<string, string> _xx___x__x___xxxxxxx_xx(
        global::WelreLio.__xxx_x__xxx_x____x_x___.__x_xx_x______x__x_x__x_ _xx__xxx_x___xx_x_x_x__,
        bool __xx_xx____x__x_xxxxx_x_, Ixlerio._xx_xxxxxxxx__xxxx___xx.___x_xx_xxx_x_x_x___x_x_ ___x_x_xxxx_xxx_xx_x,
        List<global::WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._xx___xxx___x_____xxx_x> _xxxxx___xxxx_x_xxxxx, string _x___xxx_xxx_x___x_xx_x)
    {
        var _xxxx_xx_xx_xx__xxx_ = new Dictionary<string, string>();
        // Text of the whole range, from index 0 to one below the count. It is used below to test
        // whether a file attachment is referenced at all.
        var s = ___x_x_xxxx_xxx_xx_x.__x_________xx____x___x_(0, ___x_x_xxxx_xxx_xx_x.__x__xx_x_____xx_x_x_x__ - 1, null);
        foreach (var item in _xxxxx___xxxx_x_xxxxx)
        {
            // Looks the note up from the item's two properties. An item whose lookup fails the
            // check below is skipped without affecting the other items.
            var note = ((_xx_x___xx_xx____xx_xxx_)_xx__xxx_x___xx_x_x_x__).___xx_x___x_____x_x_x___(item.__xx_xx_x______x__xxxxxx, item.___x__x_x_x____x_xx___x, true);
            if (!note.___xxx_xxxxx___x_xxx_xxx())
                continue;
            // Attachments are fetched once per note and filtered twice below. ToList snapshots
            // each filter before any file is written.
            var attachments = _xx__xxx_x___xx_x_x_x__._x_x__xxxx_x_xx_x__x_x__(note.Item);
            // Every copy lands in this subdirectory of the target. It is created only just before
            // a copy, so a note with nothing to copy leaves no directory behind.
            var ixlerioDirectory = Path.Combine(_x___xxx_xxx_x___x_xx_x, __x_x_x__x_xx_xxx__x___x);

            // File attachments
            foreach (var attachment in attachments
                         .Where(__xxx__x_x_x____x____x_ => __xxx__x_x_x____x____x_.___x_x_xxxxx__x___x__x_ == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.File)
                         .ToList())
            {
                // The attachment's identifier as text. It names the copied file and is searched
                // for in the document text.
                var noteId = attachment._xx_xx__xx_xxx_________.ToString();
                
                // A file attachment is exported only if the document text contains the reference
                // built from the fixed pieces and this identifier. IndexOf returns -1 when it is
                // absent, so an unreferenced attachment produces neither a copy nor a map entry.
                if (s.IndexOf(_xxx_x__xx_xx__xxxxx_x_("J", "»\u0099+ä&Õü²") + WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxx_xx_____xx_ + _xxx_x__xx_xx__xxxxx_x_("0", "^¡\u0003\u001C\"") + noteId) == -1)
                {
                    continue;
                }
                
                var _x__xx__xx_____xxx_xxx__ = attachment._xxxxx_x___xxxxx_xx_xxxx;
                // Extension with its leading dot, as Path.GetExtension returns it. It is empty
                // when the source path has none, and the fallback copy is then named with no
                // extension.
                var ___xx__xx____x_x___xx__x = Path.GetExtension(_x__xx__xx_____xxx_xxx__);


                // Stays true unless the conversion below succeeds; while true, the raw file is
                // copied instead.
                var _xx_xx_x______xx_x_x____ = true;
                // ToLowerInvariant makes the comparison ignore case, so any casing of this
                // extension takes the conversion path.
                if (___xx__xx____x_x___xx__x.ToLowerInvariant() == _xxx_x__xx_xx__xxxxx_x_("\u009DÍ¤ª¿", "4ðh&s\u0007Ø\u0014"))
                {
                    // Converted output gets a fixed suffix in place of the source extension.
                    var __xxxxx__xxxxxx_x_xxxx___ = noteId + _xxx_x__xx_xx__xxxxx_x_("°ÕÂÔ", "H~íé\u0015~\"P(Í");
                    Directory.CreateDirectory(ixlerioDirectory);
                    var ___x___x_xx_xxxx_x_xxxxxx = Path.Combine(ixlerioDirectory, __xxxxx__xxxxxx_x_xxxx___);

                    try
                    {
                        // Converts the source into the target file. If it throws, no map entry is
                        // written and the flag stays true.
                        _____xx__x_x_x____x____.__xx_xxx____xxxx__xx__(_x__xx__xx_____xxx_xxx__, ___x___x_xx_xxxx_x_xxxxxx);

                        // The flag decides the key form. With the flag set, the key is two
                        // constants plus the attachment's field. Without it, the key also starts
                        // with a prefix and the attachment's path from the editor.
                        if (__xx_xx____x__x_xxxxx_x_)
                        {
                            _xxxx_xx_xx_xx__xxx_[WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxx__xx_x_x___x__xx +
                                _xxx_x__xx_xx__xxxxx_x_("å", "") + WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxx_xx_____xx_ +
                                _xxx_x__xx_xx__xxxxx_x_("¡", "¥T t%ÌÞÚ\u0004") + attachment._x_xx__x_xx_x___x_____x] = __x_x_x__x_xx_xxx__x___x + _xxx_x__xx_xx__xxxxx_x_("\u001A", "ÞÕÜ£8(\u008A¥Æ\u0082") +
                                __xxxxx__xxxxxx_x_xxxx___;
                        }
                        else
                        {
                            // Backslashes become forward slashes so the key has one form on every
                            // platform. For example, a\b.txt becomes a/b.txt before the constants
                            // and the field are appended.
                            var assetKey = _xxx_x__xx_xx__xxxxx_x_("", "p«üì·") + _xx__xxx_x___xx_x_x_x__._x__x_____x__x___x_xxx__(attachment._x_x____x_x_x____x____)
                                .Replace('\\', '/') + _xxx_x__xx_xx__xxxxx_x_("«", "") + WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxx__xx_x_x___x__xx + _xxx_x__xx_xx__xxxxx_x_("N", "") +
                                         WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxx_xx_____xx_ + _xxx_x__xx_xx__xxxxx_x_("\u0099", "") + attachment._x_xx__x_xx_x___x_____x;
                            _xxxx_xx_xx_xx__xxx_[assetKey] = __x_x_x__x_xx_xxx__x___x + _xxx_x__xx_xx__xxxxx_x_("[", "õæ?X\u00963é") + __xxxxx__xxxxxx_x_xxxx___;
                        }

                        // Cleared only after both the conversion and the map entry succeed, which
                        // skips the raw copy.
                        _xx_xx_x______xx_x_x____ = false;
                    }
                    catch (Exception _xxx_xx__xxxx__x_xx_x)
                    {
                        // A failed conversion is logged with the source, the target and the
                        // exception text. It is not rethrown; the raw copy below handles it.
                        __xxx_x__x_x_xxxxx_x_x.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(string.Concat(new string[]
                            {
                                _xxx_x__xx_xx__xxxxx_x_("", ""), _x__xx__xx_____xxx_xxx__, _xxx_x__xx_xx__xxxxx_x_("", ""), ___x___x_xx_xxxx_x_xxxxxx.ToString(), _xxx_x__xx_xx__xxxxx_x_("]©¦²üØÄËÅÈª¥¿âÿ", "ª\rÉû^m¯\u0001\u0012"),
                                $"{_xxx_xx__xxxx__x_xx_x}"
                            })));
                    }
                }

                // Reached for every other extension and for any failed conversion.
                if (_xx_xx_x______xx_x_x____)
                {
                    // Keeps the source extension; for example, identifier 42 with extension .pdf
                    // gives 42.pdf.
                    var _x__x___x_xx___x_xxxx__ = noteId + ___xx__xx____x_x___xx__x;
                    Directory.CreateDirectory(ixlerioDirectory);
                    var _xx_xx__xxx____xx__xxxx = Path.Combine(ixlerioDirectory, _x__x___x_xx___x_xxxx__);
                    // Overwrite is true, so exporting again replaces an earlier copy with the same
                    // identifier instead of throwing.
                    File.Copy(_x__xx__xx_____xxx_xxx__, _xx_xx__xxx____xx__xxxx, true);

                    // Same key scheme as the converted case; only the stored file name differs.
                    if (__xx_xx____x__x_xxxxx_x_)
                    {
                        _xxxx_xx_xx_xx__xxx_[WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxx__xx_x_x___x__xx +
                            _xxx_x__xx_xx__xxxxx_x_("ä", "") + WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxx_xx_____xx_ +
                            _xxx_x__xx_xx__xxxxx_x_("+", "\u0001Q!\u0090Ï") + attachment._x_xx__x_xx_x___x_____x] = __x_x_x__x_xx_xxx__x___x + _xxx_x__xx_xx__xxxxx_x_("o", "æøöiç") +
                            _x__x___x_xx___x_xxxx__;
                    }
                    else
                    {
                        var _xxx_x_xxxxx_____xxx____ = _xxx_x__xx_xx__xxxxx_x_(">6\n\u0008NT\u00AD", "") + _xx__xxx_x___xx_x_x_x__._x__x_____x__x___x_xxx__(attachment._x_x____x_x_x____x____)
                            .Replace('\\', '/') + _xxx_x__xx_xx__xxxxx_x_("\u0086", "m\\'¸Q\u0093\u0004dä¯3") + WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxx__xx_x_x___x__xx +
                                              _xxx_x__xx_xx__xxxxx_x_("\u0002", "Vì\u0088a³ÑæF¹Ì") + WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxx_xx_____xx_ + _xxx_x__xx_xx__xxxxx_x_("¹", "") +
                                              attachment._x_xx__x_xx_x___x_____x;
                        _xxxx_xx_xx_xx__xxx_[_xxx_x_xxxxx_____xxx____] = __x_x_x__x_xx_xxx__x___x + _xxx_x__xx_xx__xxxxx_x_("Ì", "Q3îp¡\u0099\u001A") + _x__x___x_xx___x_xxxx__;
                    }
                }
            }
            // Image attachments
            foreach (var attachment in attachments
                         .Where(__xxx__x_x_x____x____x_ => __xxx__x_x_x____x____x_.___x_x_xxxxx__x___x__x_ == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Image)
                         .ToList())
            {
                // Image attachments are not checked against the document text, so every image of
                // the note is copied.
                var noteId = attachment._xx_xx__xx_xxx_________.ToString();
                // Images always get a fixed suffix, whatever their source extension.
                var _xxx_xx_xxx__xx__xx_xx_ = noteId + _xxx_x__xx_xx__xxxxx_x_("\u0096Ï¨ª", "");
                var _x_xxx_xx_x__xxxxx_xx___ = attachment._xxxxx_x___xxxxx_xx_xxxx;
                // The result is discarded and has no effect on the file name.
                Path.GetExtension(_x_xxx_xx_x__xxxxx_xx___);
                Directory.CreateDirectory(ixlerioDirectory);
                var ___xx__xx___x___x_xxxxx = Path.Combine(ixlerioDirectory, _xxx_xx_xxx__xx__xx_xx_);
                // Overwrites any existing file of the same name.
                File.Copy(_x_xxx_xx_x__xxxxx_xx___, ___xx__xx___x___x_xxxxx, true);

                // Image keys use their own prefix and ignore the flag. The value is two constants
                // plus the copied file name.
                _xxxx_xx_xx_xx__xxx_[_xxx_x__xx_xx__xxxxx_x_("TN\\JE\u0012", "") +
                    attachment._x_xx__x_xx_x___x_____x] = WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxx__xx_x_x___x__xx +
                                                          _xxx_x__xx_xx__xxxxx_x_("X", "²\t-\u008E\u001F(t¼") + WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxx_xx_____xx_ +
                                                          _xxx_x__xx_xx__xxxxx_x_("ª", "¦/¥\n") + _xxx_xx_xxx__xx__xx_xx_;
            }
        }
        return _xxxx_xx_xx_xx__xxx_;
    }

    /// <summary>
    /// Walks every entry of the document object by index and finds regex matches in each. It writes
    /// the data for each match into the subdirectory under a fresh GUID file name. It returns a map
    /// from the match's first group to the new reference.
    /// </summary>
    internal static Dictionary<string, string> _____x___xxxxxxx_xx___x(SKColor _xxx__xxx____x_xx__xx___, _xx_x___xx_xx____xx_xxx_ _xxx_x____x__x__x_xx_xx_,
        Ixlerio._xx_xxxxxxxx__xxxx___xx.___x_xx_xxx_x_x_x___x_x_ _x_x_x_xxxxxx__xxxxx_x_x, string _xxxxxx__x_____xxxxx___)
    {
        var _xxxx_xx_xx_xx__xxx_ = new Dictionary<string, string>();
        for (var __x__xx_x_____xx_x_x_x__ = 0; __x__xx_x_____xx_x_x_x__ < _x_x_x_xxxxxx__xxxxx_x_x.__x__xx_x_____xx_x_x_x__; __x__xx_x_____xx_x_x_x__++)
        {
            var _xx__xx________x______ = _x_x_x_xxxxxx__xxxxx_x_x._xx__xx________x______(__x__xx_x_____xx_x_x_x__);
            // Group 1 becomes the key and group 2 is the input to the stream producer. The same
            // match can occur in several entries.
            foreach (Match __x_xx_x_x___x_xxx____x_ in ____xxxx_x_x___x__x__._xx___xx_____x_x__xx_.Matches(_xx__xx________x______))
            {
                var _x_x____xx_x_xx__xx_x__ = __x_xx_x_x___x_xxx____x_.Groups[1].Value; //note url
                // Duplicates must be caught here because Add below throws on an existing key. The
                // first occurrence wins, and later ones share its file.
                if (_xxxx_xx_xx_xx__xxx_.ContainsKey(_x_x____xx_x_xx__xx_x__)) continue; //already processed
                // A new GUID for each distinct key keeps file names unique, even when two keys
                // carry the same data.
                var __x__xx_x___x_xx____x_xx = Guid.NewGuid(); //new key

                // The SKColor is passed twice along with 1. The returned stream is disposed at the
                // end of this block, after its bytes are copied.
                using (var __xxx___xxx_x_x__x___xx = Ixlerio._xx_xxxxxxxx__xxxx___xx.__x_x_x_x__xxx__x_x_x_x.__x__xxx___xx_xx_x__x_(__x_xx_x_x___x_xxx____x_.Groups[2].Value, _xxx__xxx____x_xx__xx___, _xxx__xxx____x_xx__xx___, 1))
                {
                    // Created before File.Create, which fails if the directory is absent. Calling
                    // it again for each match does nothing once the directory exists.
                    Directory.CreateDirectory(_xxxxxx__x_____xxxxx___ + _xxx_x__xx_xx__xxxxx_x_("'", "a£`¢¸l¼\u0090") + __x_x_x__x_xx_xxx__x___x);
                    // The using declaration closes the file at the end of the enclosing block,
                    // before the stream is disposed.
                    using var __x_xxxx_x_x___x_x_xx___x_ = File.Create(_xxxxxx__x_____xxxxx___ + _xxx_x__xx_xx__xxxxx_x_("ì", "Tæå¢å §CÅ¹") + __x_x_x__x_xx_xxx__x___x +
                                                            _xxx_x__xx_xx__xxxxx_x_("/joat\u000E", "\u009Bîø|") + __x__xx_x___x_xx____x_xx + _xxx_x__xx_xx__xxxxx_x_("/xaq", ""));
                    // Rewinds the stream so copying starts from the first byte, wherever the
                    // producer left the position.
                    __xxx___xxx_x_x__x___xx.Seek(0, SeekOrigin.Begin);
                    __xxx___xxx_x_x__x___xx.CopyTo(__x_xxxx_x_x___x_x_xx___x_);
                }

                // The new reference embeds the same GUID as the file name, so it points at the
                // file just written.
                var newUrl = _xxx_x__xx_xx__xxxxx_x_("\u0011lcm", "") + __x_x_x__x_xx_xxx__x___x +
                             _xxx_x__xx_xx__xxxxx_x_("\u0084ßØ´¯ã", "\tLÄ\u0091Þ") + $"{__x__xx_x___x_xx____x_xx}" + _xxx_x__xx_xx__xxxxx_x_("\n[\\^i", "");
                _xxxx_xx_xx_xx__xxx_.Add(_x_x____xx_x_xx__xx_x__, newUrl);
            }
        }
        return _xxxx_xx_xx_xx__xxx_;
    }

    /// <summary>
    /// Builds a new object of the document type from a member and false. It sets one of its
    /// properties to text assembled from settings flags, so each call reflects the settings at that
    /// moment.
    /// </summary>
    private Ixlerio._xx_xxxxxxxx__xxxx___xx.___x_xx_xxx_x_x_x___x_x_ _xx__xx__x_____x___x_x_x()
    {
        var ___x__x__x_xxx___x_xxx = new Ixlerio._xx_xxxxxxxx__xxxx___xx.___x_xx_xxx_x_x_x___x_x_(_x________xx_x_xxx____x._x_xx__x_x__x_x_x______x, false);
        var _x__xxx_xx_xxxx_xx = new StringBuilder();
        // Each enabled flag appends one piece followed by a separator. The unconditional piece
        // below is always appended.
        if (_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._____xx_x___x_____x__xx_)
            _x__xxx_xx_xxxx_xx.Append(_x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(_x_x_____xxxxx___xx___x_) + _xxx_x__xx_xx__xxxxx_x_("÷", ""));
        if (_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__xx_x__x_x____x_x_x)
            _x__xxx_xx_xxxx_xx.Append(_x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(_xx__x_x__x__x_x_xxx__x_) + _xxx_x__xx_xx__xxxxx_x_("@", "\"ëº\u0081\u0089G"));
        if (_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx___x________xxxxxx__x)
            _x__xxx_xx_xxxx_xx.Append(_x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(__xx__xx___xx__xxxxx_x_) + _xxx_x__xx_xx__xxxxx_x_("z", ""));
        _x__xxx_xx_xxxx_xx.Append(_x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(__x__xx__x____x_xx___x_x));
        // With this flag set, four more pieces are appended, each with its own separator.
        if (_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.______xxx_x___xxx_xx_x)
            _x__xxx_xx_xxxx_xx.Append(_xxx_x__xx_xx__xxxxx_x_("È", "=*«¯\u0013³´íæ") + _x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(__x_x_x____x_xxxx____xxx) +
                                      _xxx_x__xx_xx__xxxxx_x_("º", "") + _x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(___xxx__xxxx_x___x_x__x_) + _xxx_x__xx_xx__xxxxx_x_("\u008D", "LqxQ\u0094§") +
                                      _x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(__x___xxx___xxxxxxxx_x) + _xxx_x__xx_xx__xxxxx_x_("d", "") + _x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(_x_xx_x___xxxxx____xx___));

        // Both calls target the same property of the new object. The first stores the assembled
        // text; the second stores a value derived from the always-present piece.
        ___x__x__x_xxx___x_xxx._xxxxx_xx_x___x_x_xxx__x(___x__x__x_xxx___x_xxx._____x__xx__xxx_x_xxx, _x__xxx_xx_xxxx_xx.ToString());
        ___x__x__x_xxx___x_xxx._xx__x_x__xxx_xx____xx_(___x__x__x_xxx___x_xxx._____x__xx__xxx_x_xxx, _x________xx_x_xxx____x.__x__x__xxx___xx_xxxx_xx(__x__xx__x____x_xx___x_x));
        return ___x__x__x_xxx___x_xxx;
    }

    /// <summary>
    /// Exports the current note into the settings directory. The file name joins a member, a fixed
    /// separator, a name part and a fixed tail.
    /// </summary>
    internal void _xx_x_x_________x_x__xx_()
    {
        var _x___x_xxx_x____x_x___x = _xx__xx__x_x_xxx_xx_x_x_._xx___xx____xxxx_______x._x_xxx_xx_x_xxxx_xx_x__();
        // Created up front because the attachment copies, the image copies and the output all go
        // under it.
        Directory.CreateDirectory(_x___x_xxx_x____x_x___x);
        // The name part is a fixed string when __x_xx_xxx_xxx_x___xxx_x is set. Otherwise it is
        // derived from a property, with a fixed second argument.
        var _x__x__x__x____x_xx___x = __x_xx_xxx_xxx_x___xxx_x ? _xxx_x__xx_xx__xxxxx_x_("×ÏÓËÆ", "") : ___xxxxx_xxxxxx_x_xxx___.___x__xxx_x_x__xx__xxx__(___x_xx___xxxx_xxxxx_x_x._x_xx__x_xx_x___x_____x, _xxx_x__xx_xx__xxxxx_x_("M{uE", ""));
        var _xx_x_xx___x_x__x__x_x = $"{_xxxxxx__xx_xx__x_____}" + _xxx_x__xx_xx__xxxxx_x_("[", "\r\u0090·!ÅC") + _x__x__x__x____x_xx___x + _xxx_x__xx_xx__xxxxx_x_("Û\u0094pf~", "¤Ñ\u0015j\u0093");
        var _x_x_x_x_x_x__x_xx__x_x = Path.Combine(_x___x_xxx_x____x_x___x, _xx_x_xx___x_x__x__x_x);
        // A one-item list for the current note with the All option, so only this note's
        // attachments are gathered.
        var _x___x_x__x_x_xxx__xx_ = new List<global::WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._xx___xxx___x_____xxx_x>();
        _x___x_x__x_x_xxx__xx_.Add(new global::WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._xx___xxx___x_____xxx_x(((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._xx__x__xxxxxxxx___xx._x_xx_x_x_x___xxx___x___.Id,
            ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._xx__x__xxxxxxxx___xx._x_xx_x_x_x___xxx___x___._xxxx____x_x_xxxxxxx___, global::WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xxxxxx____xx_____x.All));
        // true selects the short key form, without the path prefix.
        var _x_____x__xx__xxx_x_xxx = _xx___x__x___xxxxxxx_xx(____x___x_x__xx___xx_x__, true, _x________xx_x_xxx____x, _x___x_x__x_x_xxx__xx_, _x___x_xxx_x____x_x___x);
        var _xxx__xxx____x_xx__xx___ = _____x___xxxxxxx_xx___x(__x____x____xx__x_xxx__._xx_xx__xxxxxxxxx____.__xx__x_x__xx_x_x_xx___, ____x___x_x__xx___xx_x__, _x________xx_x_xxx____x, _x___x_xxx_x____x_x___x);
        // Same title choice as in the other two entry points.
        var _x__x_xx_xx___x_xx__xx = __x_xx_xxx_xxx_x___xxx_x ? _xx_x_x_x____xxxx_xx_x_.__xx__x___xxxx_____xxx(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x) : ___x_xx___xxxx_xxxxx_x_x._x_xx__x_xx_x___x_____x;
        // A fresh object is built for each export, so settings changed since the last run take
        // effect.
        _xx__xx__x_____x___x_x_x()._x__xxx____x_x_x_x_____(_x_x_x_x_x_x__x_xx__x_x, _x__x_xx_xx___x_xx__xx, __x____x____xx__x_xxx__.__xx___xxxx_x__xxx__x_x,
            _xxx__xxx____x_xx__xx___, _x_____x__xx__xxx_x_xxx);
        // Afterwards passes the output path, with a fixed prefix, and true to a helper.
        ___xxxxx_xxxxxx_x_xxx___.__x_xxxx_x__x_xx__x_x_x(_xxx_x__xx_xx__xxxxx_x_("", "\u009DÈ«x\u008D!") + _x_x_x_x_x_x__x_xx__x_x, true);
    }

    /// <summary>
    /// Exports to a target named by a settings value instead of a dialog. It passes true and a
    /// callback to the four-argument overload.
    /// </summary>
    internal void __x__x_xxx__xx_x____()
    {
        var __xx_x_x_xx_x_xxx_xxx__ = _xx__xx__x_x_xxx_xx_x_x_._xx___xx____xxxx_______x._xxxxxxx_x_xxx_xxx_x___(_xxx_x__xx_xx__xxxxx_x_("ß¯µã¥®\u008A\u0084\u0085Öpch", "Ê*ËøÝÁ\u009C\u000EnÙ¤½"));

        var _x__x_xx_xx___x_xx__xx = __x_xx_xxx_xxx_x___xxx_x ? _xx_x_x_x____xxxx_xx_x_.__xx__x___xxxx_____xxx(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x) : ___x_xx___xxxx_xxxxx_x_x._x_xx__x_xx_x___x_____x;
        // Computed before the overload runs, so the callback uses the settings as they were at
        // this call.
        var ___xx_xx_xxx___xxxxxxx_ = Ixlerio._xx_xxxxxxxx__xxxx___xx._x___x__x__x_x_x__xx_xx_._x__x__xxxx__xx_xxx_xx_x(_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xxxx_xxxx_x_xxxxxxx__x_,
            _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._x____xx______x____x__x_);
        _xx_xx__x_xx___xx_xxxxxx(_x__x_xx_xx___x_xx__xx, __xx_x_x_xx_x_xxx_xxx__, true, () =>
        {
            __x_x_xx_xx_x_x__x__x.__xx_xxx___x_xx_xx__xx_x(__xx_x_x_xx_x_xxx_xxx__, ___xx_xx_xxx___xxxxxxx_);
        });
    }

    /// <summary>
    /// Asks for a file in a save dialog and forwards the choice with the flag. Nothing happens if
    /// the dialog is cancelled.
    /// </summary>
    internal void _xx_xx__x_xx___xx_xxxxxx(bool __xx_x____xxx_x__x_xxx_)
    {
        var _xx__x__x_x_xxxx_ = new SaveFileDialog(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("\u0015/.\n\u001E\u0007>èéãùú\u008Aø×Õ¥¤º\u0093µ\u008F\u008Fµ\u0091akarHJ^]]", "uIJG¡4"), 0, false));
        var _x_x_xx_x_x_xxxxxx_x_x = __x_xx_xxx_xxx_x___xxx_x ? _xx_x_x_x____xxxx_xx_x_.__xx__x___xxxx_____xxx(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x) : ___x_xx___xxxx_xxxxx_x_x._x_xx__x_xx_x___x_____x;
        // The suggested name is the title passed through a helper with an empty second argument,
        // then a separator and the current local time in a fixed format.
        _xx__x__x_x_xxxx_.InitialFileName = ___xxxxx_xxxxxx_x_xxx___.___x__xxx_x_x__xx__xxx__(_x_x_xx_x_x_xxxxxx_x_x, "") + _xxx_x__xx_xx__xxxxx_x_("", "§\u0088ÓÓ\u0002ï?x") + DateTime.Now.ToString(_xxx_x__xx_xx__xxxxx_x_("ñöïä\u0089æÿ\u0094¤£î½´Î\u0087\u009CÕst", "ßÐÍ\nø¨û ")) + _xxx_x__xx_xx__xxxxx_x_("", "");
        var _x_xxxx___x_x_xx_x_x__x = new FileDialogFilter(_xxx_x__xx_xx__xxxxx_x_("\u000C',Q>\u0016êè", ",¯®ÑÆ\u008A"), _xxx_x__xx_xx__xxxxx_x_("", "·Á&4\u009C"));
        _xx__x__x_x_xxxx_.Filters.Add(_x_xxxx___x_x_xx_x_x__x);
        _xx__x__x_x_xxxx_.ActiveFilter = _x_xxxx___x_x_xx_x_x__x;
        // Run returns false on cancel, and the method returns without writing anything.
        if (!_xx__x__x_x_xxxx_.Run(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___)) return;
        var _xxx__x_x___xxxx_ = _xxx_x__xx_xx__xxxxx_x_("\u0091¶©²", "B9hÛ\"\u009E,¤");
        var _x__x__xx_xxxx_x_ = _xx__x__x_x_xxxx_.FileName;
        // The required extension is appended only when missing, compared ignoring case. A name
        // that already ends in it, even in upper case, is kept as is.
        if (!_x__x__xx_xxxx_x_.EndsWith(_xxx__x_x___xxxx_, StringComparison.InvariantCultureIgnoreCase)) _x__x__xx_xxxx_x_ += _xxx__x_x___xxxx_;
        // null is passed as the callback, unlike the settings-driven entry point.
        _xx_xx__x_xx___xx_xxxxxx(_x_x_xx_x_x_xxxxxx_x_x, _x__x__xx_xxxx_x_, __xx_x____xxx_x__x_xxx_, null);
    }
}
