/*
 * Keeps one note in step between the editor blocks and its storage. Edited content, name and label
 * blocks are pushed out only when their changed flags are set, and notes are loaded either by Guid
 * through the backing store or from a file path. Shared fields hold the current note's id, its
 * state, the optional external file info and a flag that blocks re-entrant saves. The loading
 * methods rewrite these fields together, then recompute the view's path prefix and react to a mode
 * change. Content for a stored note goes to the store's save call, or is written to disk when
 * external file info is set, and loading a stored note also moves matched file references in its
 * text into a per-note target folder.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xwt;
using Ixlerio._xx__xxxx_xxxxx_xxx_____;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public partial class _______x__xx_x_xx______x : VBox, IIxlerioNotesEditor
	{
        /// <summary>
        /// Pushes the content block out once it has been marked changed. While the guard flag is
        /// true this method does nothing, so a change raised by the store call itself cannot start
        /// a second save. The changed flag is cleared before saving, so a failed save is not
        /// retried on the next call unless the block changes again.
        /// </summary>
        void _x___x_xxxx__x__x_x_xx_()
        {
            if (___x_xxxxxx_x__x_x_x__x_.IsBlockChanged(__xx_x____xx_x_x_xx__xxx) && !_xxx__x_xxx______xx__x__)
            {
                string text = ___x_xxxxxx_x__x_x_x__x_._xxx_x_xx_x_x_xxx_____xx(__xx_x____xx_x_x_xx__xxx);
                ___x_xxxxxx_x__x_x_x__x_.SetBlockChanged(__xx_x____xx_x_x_xx__xxx, false);
                // Without this flag the text can only go to the file named by the external file
                // info. With neither the flag nor that info there is nowhere to put the text, so
                // an exception is thrown.
                if (___x_xxxxx______x__x___)
                {
                    _xxx__x_xxx______xx__x__ = true;
                    try
                    {
                        ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx_x_xx_x__x__x_____x_(_x___x_xxxx____xxxx__x__, _x__xxx___xxxxxxxx_xxx, text, false, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.NotesEditor);
                    }
                    finally
                    {
                        // Reset in finally so that an exception from the store call does not leave
                        // saving blocked on later calls.
                        _xxx__x_xxx______xx__x__ = false;
                    }
                }
                else
                {
                    if (_x_xxxxxx_x______x_x != null)
                    {
                        _____x_x_x_______xxxx_(_x_xxxxxx_x______x_x._____x___xx_x__x_xx_xxxx, text);
                        return;
                    }
                    throw new Exception(______xx_x__x_xx_xxx__x("Fgalf\u0006I[X7$59*E\u001F\u001B\u0015ôäë¶óÁÝ×Ëà¥«õ¸\u008A\u0098\u0085\u0081", "Ä(ªkA\u0015²Tu\u00921"));
                }
            }
        }

        /// <summary>
        /// Pushes an edited name from the header to the store, only when the flag is set and the
        /// name block is marked changed.
        /// </summary>
        void ___xxx_xxx___x_xxx_xxx()
        {
            if (___x_xxxxx______x__x___ && ___x_xxxxxx_x__x_x_x__x_.IsBlockChanged(_x__xxx__x_xx_x_x__x__xx))
            {
                string name = ___xxx_xx_xx__________._xxxx_xxxx_______xxx__x();
                // A blank name is rejected for every state except WebLink. The header is reloaded
                // for the current id and state and the changed flag stays set, so the edit is
                // discarded rather than saved.
                if (name.Trim().Length == 0 && _x__xxx___xxxxxxxx_xxx != WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.WebLink)
                {
                    ___xxx_xx_xx__________.___xx___xx_x___x____x(_x___x_xxxx____xxxx__x__, _x__xxx___xxxxxxxx_xxx, false);
                    return;
                }
                ___x_xxxxxx_x__x_x_x__x_.SetBlockChanged(_x__xxx__x_xx_x_x__x__xx, false);
                // For the Name state the rename goes through the thought record; every other state
                // is handled as a link.
                if (_x__xxx___xxxxxxxx_xxx == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Name)
                {
                    WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_x____x__xxxxx_xx___x_ thoughtInfo = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx_xxxx_xx__x__x_xx_xx_(_x___x_xxxx____xxxx__x__);
                    // The comparison is with the thought's short-name property, not its full Name,
                    // so an unchanged name sends nothing.
                    if (name != thoughtInfo.Thought.___x__xx____xxxxx_xxxx)
                    {
                        string fullName = thoughtInfo.Thought.Name;
                        // When the predicate accepts the full name, the part of it before the
                        // first occurrence of the short name is kept as a prefix. Example: full
                        // name "Group/Item", short name "Item" and new name "Other" give IndexOf
                        // 6, prefix "Group/", result "Group/Other".
                        if (WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx.___x_xx_xx_____x_xxxx__(fullName))
                        {
                            name = fullName.Substring(0, fullName.IndexOf(thoughtInfo.Thought.___x__xx____xxxxx_xxxx)) + name;
                        }
                        // Passes the new name together with the old full name and old short name,
                        // so the callee gets both the old and new values.
                        ____x_x__x_xxxxxx______.____x___xx_xx_xx_x_(_xx__xx_x_x_____x__xx_x, _x___x_xxxx____xxxx__x__, thoughtInfo.Thought.Kind, name, thoughtInfo.Thought.Name, thoughtInfo.Thought.___x__xx____xxxxx_xxxx);
                        return;
                    }
                }
                else
                {
                    // Only the link's short-name property is compared, and the rename is issued
                    // only when it differs.
                    WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_xx___x____xx___xxxx_x linkInfo = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xxxxxx__xxxx___x__x_xx(_x___x_xxxx____xxxx__x__, true);
                    if (name != linkInfo.Link.___x__xx____xxxxx_xxxx)
                    {
                        ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx____x__x______x__xxx(name, _x___x_xxxx____xxxx__x__);
                    }
                }
            }
        }

        /// <summary>
        /// Pushes an edited label, gated by the flag and the label block's changed flag. That
        /// changed flag is cleared before any comparison.
        /// </summary>
        void _x_xxxxxx_xx______xxx___()
        {
            if (___x_xxxxx______x__x___ && ___x_xxxxxx_x__x_x_x__x_.IsBlockChanged(_x_xxx_xx__x___x___xx_x))
            {
                string label = ___xxx_xx_xx__________._x____xx__xxxxx_xxx__();
                ___x_xxxxxx_x__x_x_x__x_.SetBlockChanged(_x_xxx_xx__x___x___xx_x, false);
                if (_x__xxx___xxxxxxxx_xxx == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Name)
                {
                    WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_x____x__xxxxx_xx___x_ thoughtInfo = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx_xxxx_xx__x__x_xx_xx_(_x___x_xxxx____xxxx__x__);
                    // An unchanged label sends nothing.
                    if (label != thoughtInfo.Thought.Label)
                    {
                        ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x).___x___x__x_xx__xxxx_xxx(label, _x___x_xxxx____xxxx__x__);
                        return;
                    }
                }
                else
                {
                    // Labels are supported only for the Name state; any other state throws, with
                    // the state value appended to the message.
                    throw new Exception(______xx_x__x_xx_xxx__x("!\u0018öîàò¼ÏËÓÝÓæ¾¼´\u0097\u0085\u0094×\u0090c{qi\u0002AQGN \"s<\u000E\u001AO\u0018\u0012ê¦æñÏÒÉÝÈã¾¨¨ºÜÍ", "ÂF:/\u000F\u0003bØ¯") + $"{_x__xxx___xxxxxxxx_xxx}");
                }
            }
        }

        /// <summary>
        /// Sets a string property on the view. It gets two configured parts joined by a fixed
        /// string when there is no external file or its kind is Internal, and only the second part
        /// otherwise.
        /// </summary>
        void __xx_xx_x_x_x_x_x_xx_xx_()
        {
            if (_x_xxxxxx_x______x_x == null || _x_xxxxxx_x______x_x._x_x_xxxx_xx_xx__x_x_xxx == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.Internal)
            {
                _x___x____xxx__x_x__x.___xxxx_xxxx___xxxxxx_xx = WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xxxxxxx_xx__xx___x__x_ + ______xx_x__x_xx_xxx__x(".", "\u00809ìZù´¶¼\u0082¯ù\u000C") + WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xx_xx____xx_xxxx__xxxx_;
                return;
            }
            _x___x____xxx__x_x__x.___xxxx_xxxx___xxxxxx_xx = WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xx_xx____xx_xxxx__xxxx_;
        }

        /// <summary>
        /// Reacts to a change of editing mode. Every caller in this file assigns Mode first,
        /// because the view flag below reads it.
        /// </summary>
        void __x_____xx_xx____x___x_x()
        {
            Application.ExecuteOnApplicationThread(new Action(() =>
            {
                ___x_x_____xx____x__xx_.___x____xx_x______xx_x_x(true);
            }), true);
            // True exactly when the mode is ExternalFile.
            _x___x____xxx__x_x__x._x_x_x_xxx_xxx__x__xxx_ = (___x_xxxxxx_x__x_x_x__x_.Mode == Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.ExternalFile);
        }

        /// <summary>
        /// Clears the view's state by passing null, two empty rectangles and zero.
        /// </summary>
        public void __x___xx_xx_xx__x__x_()
        {
            _x___x____xxx__x_x__x._xxx__x_xxx___x___xx_x_x(null, default(SKRect), default(SKRect), 0);
        }

        /// <summary>
        /// Resets the editor to an empty clipboard note with no id, state None and no external
        /// file. The mode-change handler runs only if the previous mode was not already
        /// ClipboardNote, which is why the comparison is taken before Mode is assigned.
        /// </summary>
        internal void _xxxx_xxxx_x___xxx__()
        {
            _xx__x__x_x_xx__xxx__x__();
            _xx__x_xxx_x______x_x__(false);
            __x___xx_xx_xx__x__x_();
            ___xxx_xx_xx__________.__x__xxxxxxx_x___xx____();
            bool modeChanged = (___x_xxxxxx_x__x_x_x__x_.Mode != Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.ClipboardNote);
            ___x_xxxxxx_x__x_x_x__x_.Mode = Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.ClipboardNote;
            _x___x_xxxx____xxxx__x__ = Guid.Empty;
            _x__xxx___xxxxxxxx_xxx = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.None;
            _x_xxxxxx_x______x_x = null;
            // Recomputed after the external file info is cleared, so the prefix takes the two-part
            // form.
            __xx_xx_x_x_x_x_x_xx_xx_();
            if (modeChanged)
            {
                __x_____xx_xx____x___x_x();
            }
        }

        //Initialize text
        internal void _x__x____x_xx_xxx___x_x(string text)
        {
            // Clears everything first so the text starts as a fresh clipboard note. The editor
            // flag set below is cleared again by both loading methods.
            _xxxx_xxxx_x___xxx__();
            ___x_xxxxxx_x__x_x_x__x_.__xx_x__x_xxx_x___x__xxx(__xx_x____xx_x_x_xx__xxx, text);
            ___x_xxxxxx_x__x_x_x__x_.____x_____x__x____x___ = true;
        }

        /// <summary>
        /// Opens a note stored as a file. sameNote compares the info's identifier with the one
        /// currently open. When the file text also matches what the editor holds, only the view is
        /// reset and the content block is not rewritten.
        /// </summary>
        internal void _xx__xx_x_xx_xxxxxx__x_x(WelreLio._xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__ info)
        {
            _xx__x__x_x_xx__xxx__x__();
            bool sameNote = false;
            if (_x_xxxxxx_x______x_x != null && _x_xxxxxx_x______x_x._x_xx_x_x__xxxxxxx_xxxxx == info._x_xx_x_x__xxxxxxx_xxxxx)
            {
                ___x_xxxxxx_x__x_x_x__x_.IsBlockChanged(__xx_x____xx_x_x_xx__xxx);
                sameNote = true;
            }
            _xx__x_xxx_x______x_x__(false);
            __x_xxxx_x_xx__xxxxx_x = false;
            // The lowercased extension is compared with one fixed value. A match opens the file in
            // ClipboardNote mode; anything else opens it in ExternalFile mode.
            Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode mode = (Path.GetExtension(info._____x___xx_x__x_xx_xxxx).ToLower() == ______xx_x__x_xx_xxx__x("V\u0012â", "^jbMQ\u0086÷\u0085Õ\u00A0ôÛ") ? Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.ClipboardNote : Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.ExternalFile);
            bool modeChanged = (___x_xxxxxx_x__x_x_x__x_.Mode != mode);
            ___x_xxxxxx_x__x_x_x__x_.Mode = mode;
            // The file's parent folder becomes the editor's base folder for the content block.
            ___x_xxxxxx_x__x_x_x__x_._xx_x_x_x_xxx_xx_x_xx__(__xx_x____xx_x_x_xx__xxx, Directory.GetParent(info._____x___xx_x__x_xx_xxxx).FullName);
            // Null when the file cannot be read.
            string content = _xxx_xx_x__xxxx_x_xxx_x(info._____x___xx_x__x_xx_xxxx);
            if (sameNote && content == ___x_xxxxxx_x__x_x_x__x_._xxx_x_xx_x_x_xxx_____xx(__xx_x____xx_x_x_xx__xxx))
            {
                __x___xx_xx_xx__x__x_();
            }
            else
            {
                __x___xx_xx_xx__x__x_();
                ___xxx_xx_xx__________.__x__xxxxxxx_x___xx____();
                ___x_xxxxxx_x__x_x_x__x_.__xx_x__x_xxx_x___x__xxx(__xx_x____xx_x_x_xx__xxx, content);
            }
            // Id, state and info are stored only after the content is loaded, and the prefix
            // recomputation on the next line depends on info being set.
            _x___x_xxxx____xxxx__x__ = info.__x_x__xxxx_xxx_xxxx__;
            _x__xxx___xxxxxxxx_xxx = info.__xx____xx_x_x_____xxx__;
            _x_xxxxxx_x______x_x = info;
            __xx_xx_x_x_x_x_x_xx_xx_();
            if (modeChanged)
            {
                __x_____xx_xx____x___x_x();
            }
            ___xxx_xx_xx__________._______xxx____x__x_x____();
            // Cleared here and set again only when the file is read-only.
            ___x_xxxxxx_x__x_x_x__x_.____x_____x__x____x___ = false;
            try
            {
                FileInfo fileInfo = new FileInfo(info._____x___xx_x__x_xx_xxxx);
                if (fileInfo.IsReadOnly)
                {
                    ___x_xxxxxx_x__x_x_x__x_.____x_____x__x____x___ = true;
                }
                // Reached only when the read-only check does not throw. On an exception this flag
                // stays false and the error is logged, not rethrown.
                __x_xxxx_x_xx__xxxxx_x = true;
            }
            catch (Exception ex)
            {
                _x_xxx_x_xx_xxxx_x_x__x.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(string.Concat(______xx_x__x_xx_xxx__x("pD /!,6\t\u0003T\u001CçýäþðÂ\u008CÁß\u00A0¬â¹³\u0088\u0092Ò\u008Aui{s=KM\u0012", "úÕ\u0090Óüy¾kx¦\u0089G"), info._____x___xx_x__x_xx_xxxx, ______xx_x__x_xx_xxx__x("\u0090\u0091", "WÒ>B`*Å\u009C"), $"{ex}"), new object[] { }), 1734);
            }
        }

        /// <summary>
        /// Reads the whole file as UTF-8. Any exception, including a missing file, yields null.
        /// </summary>
        string _xxx_xx_x__xxxx_x_xxx_x(string path)
        {
            try
            {
                using (StreamReader reader = new StreamReader(path, System.Text.Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Writes content to path, replacing any existing file.
        /// </summary>
        void _____x_x_x_______xxxx_(string path, string content)
        {
            bool? isReadOnly = null;
            // An existing read-only file is not written: a message naming the file is shown and
            // the method returns. If the read-only check itself throws, the error is logged and
            // the write is still attempted.
            if (File.Exists(path))
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(path);
                    isReadOnly = fileInfo.IsReadOnly;
                    if (isReadOnly.GetValueOrDefault())
                    {
                        ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("", "j\u009E\u0011ªoÎsÓA"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("÷Ô¬½µ¹ª³\u0085\u0096\u008D,[uvzjB_C\u0007!#3", "\u001C\\¿|¤"), new string[]
                            {
                                Path.GetFileName(path)
                            }));
                        return;
                    }
                }
                catch (Exception ex)
                {
                    _x_xxx_x_xx_xxxx_x_x__x.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(string.Concat(______xx_x__x_xx_xxx__x("\t+9\u0004\u0018\u001B\u001F\u0012ê«õüÔÓÇÛÛã¸´¹»Ë\u0082\u009A\u0097z*bl~RH\u0014T$i", ""), path, ______xx_x__x_xx_xxx__x("\r\u001E", ""), $"{ex}"), new object[] { }), 1762);
                }
            }
            try
            {
                // Append is false, so the file is overwritten, and UTF8Encoding(true) writes a
                // byte-order mark at the start. Write failures are logged, not rethrown, so the
                // caller gets no signal.
                using (StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(true)))
                {
                    writer.Write(content);
                }
            }
            catch (Exception ex)
            {
                _x_xxx_x_xx_xxxx_x_x__x.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(string.Concat(______xx_x__x_xx_xxx__x("u[($*2}\u0010\u0004R\náñëµèÌ\u008A", "9Î\u0015\u0016e?É"), path, ______xx_x__x_xx_xxx__x("ÃÇÑ\u009DxdkehJE_\u0002\u001F", "àÅ½\u007F\u0084"), $"{ex}"), new object[] { }), 1773);
            }
        }

        /// <summary>
        /// Loads the stored note with the given id and state into the editor and returns whether
        /// its content is non-blank. An empty Guid is rejected with an exception.
        /// </summary>
        internal bool __x_xx__x_xx_x_xxx_xx_xx(Guid id, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x state, bool force = false)
        {
            if (id == Guid.Empty)
            {
                throw new Exception(______xx_x__x_xx_xxx__x("6\u001Díäþì¿ÊÂÕßâ§¿£»\u0096Ì\u0095\u0095p)WbwA\u0002vW1<6vpD\u0008\u0013\u0015ì§ÂúýÇïÜÈË¿åýû\u008B\u0087\u0083\u0083\u009Bgi", "HA¤G¶"));
            }
            _xx__x__x_x_xx__xxx__x__();
            ___x_xxxxxx_x__x_x_x__x_.____x_____x__x____x___ = false;
            bool sameNote = false;
            // Reloading the note already open is skipped while a save is in progress or when force
            // is true. The result then reflects the text already in the editor.
            if (_x___x_xxxx____xxxx__x__ == id)
            {
                ___x_xxxxxx_x__x_x_x__x_.IsBlockChanged(__xx_x____xx_x_x_xx__xxx);
                if (_xxx__x_xxx______xx__x__ | force)
                {
                    return !string.IsNullOrWhiteSpace(___x_xxxxxx_x__x_x_x__x_._xxx_x_xx_x_x_xxx_____xx(__xx_x____xx_x_x_xx__xxx));
                }
                sameNote = true;
            }
            _xx__x_xxx_x______x_x__(false);
            __x_xxxx_x_xx__xxxxx_x = false;
            // Taken before the try, because Mode is reassigned to ClipboardNote inside it.
            bool modeChanged = (___x_xxxxxx_x__x_x_x__x_.Mode != Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.ClipboardNote);
            try
            {
                // The timestamp is reset only when switching to a different id, so reloading the
                // same note does not restart the one-second window checked by the request method
                // at the end of this file.
                if (_x___x_xxxx____xxxx__x__ != id)
                {
                    _x___x_xxxx____xxxx__x__ = id;
                    _x_xxxxx__xx__xx__xxxxx_ = DateTime.UtcNow;
                }
                _x__xxx___xxxxxxxx_xxx = state;
                _x_xxxxxx_x______x_x = null;
                string content;
                bool contentChanged;
                string outText;
                DateTime modified;
                // Content comes from the store with the final argument set to true.
                content = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x).____x____x_x_____x_x_xx_(id, state, out outText, out modified, true);
                ___x_xxxxxx_x__x_x_x__x_.Mode = Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.ClipboardNote;
                ___x_xxxxxx_x__x_x_x__x_._xx_x_x_x_xxx_xx_x_xx__(__xx_x____xx_x_x_xx__xxx, _xx__xx_x_x_____x__xx_x._xx__xx_xxxxx__x__xxx(id));
                ___xxx_xx_xx__________.__x_______x___xx_xx_x_xx(id, state);
                // If it is the same note with the same text, the content block is left as it is
                // and the header is only refreshed. Otherwise the header is reset and the new text
                // is written into the block.
                if (sameNote && content == ___x_xxxxxx_x__x_x_x__x_._xxx_x_xx_x_x_xxx_____xx(__xx_x____xx_x_x_xx__xxx))
                {
                    contentChanged = false;
                    __x___xx_xx_xx__x__x_();
                    ___xxx_xx_xx__________._______xxx____x__x_x____();
                }
                else
                {
                    contentChanged = true;
                    __x___xx_xx_xx__x__x_();
                    ___xxx_xx_xx__________.__x__xxxxxxx_x___xx____();
                    ___x_xxxxxx_x__x_x_x__x_.__xx_x__x_xxx_x___x__xxx(__xx_x____xx_x_x_xx__xxx, content);
                }
                ___xxx_xx_xx__________.___xx___xx_x___x____x(id, state, false);
                ___xxx_xx_xx__________._xx_xx_xx_xx_x_x_____x(id, state);
                ___xxx_xx_xx__________.__x__xx__x___x__xx___x_(id, state, sameNote, true);
                __xx_xx_x_x_x_x_x_xx_xx_();
                if (modeChanged)
                {
                    __x_____xx_xx____x___x_x();
                }
                // Called, with false, only when the text was replaced.
                if (contentChanged)
                {
                    _xxx___x_xx_x__xx_xxx_x_(false);
                }
                __x_xxxx_x_xx__xxxxx_x = true;
                // Set to the negation of what the store reports.
                _x___x____xxx__x_x__x._x__x_x____xxxx__x_xxxxx.____x_____x__x____x___ = !((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._________xxxx____x_xxx_x();
                // Runs after the text is in the editor, because it reads and rewrites the content
                // block. Its exceptions reach the catch below.
                _xxx__xxx____xx_xxx__xx_();
                return !string.IsNullOrWhiteSpace(content);
            }
            catch (Exception ex)
            {
                // On failure the error is logged, the nested view flag is set to true and the
                // exception is rethrown, so the caller still sees it. Fields assigned before the
                // failure keep their new values.
                _x_xxx_x_xx_xxxx_x_x__x.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(______xx_x__x_xx_xxx__x("¶÷8:,\u001F6p¡ìñ¦¡ï¼Ë¾Äæìíò\u0087\u008F\u009D\u0099mcwr¼·\u0001oh{Ã·¦J^\u000FÙ§§ÁÊç£ïðöûýü§ª¥¥©¯¹üàþíÜÃù¨¼¤µÚã§£ë\u0091LHSaPj¿¬çý¼¡Ð", "ÌÍ1o \u009Bë\u0004V") + ex.Message, new object[] { }), 1853);
                _x___x____xxx__x_x__x._x__x_x____xxxx__x_xxxxx.____x_____x__x____x___ = true;
                throw;
            }
        }

        /// <summary>
        /// Rewrites each match of the stored regex as group 1, a fixed string, group 2 and group 3,
        /// and collects group 2 as a file name. Example: groups "a", "f.png" and "b" give "a", then
        /// the fixed string, then "f.png" and "b".
        /// </summary>
        void _xxx__xxx____xx_xxx__xx_()
        {
            string content = ___x_xxxxxx_x__x_x_x__x_._xxx_x_xx_x_x_xxx_____xx(__xx_x____xx_x_x_xx__xxx);
            List<string> fileNames = new List<string>();
            string newContent = _____xx_x___x_xx___x_x.Replace(content, delegate (Match match)
            {
                fileNames.Add(match.Groups[2].Value);
                return match.Groups[1].Value + ______xx_x__x_xx_xxx__x("\u008F", "àÚS\u0091X)ãË*\u0099") + match.Groups[2].Value + match.Groups[3].Value;
            });
            // Nothing is moved or saved when there are no matches.
            if (fileNames.Count > 0)
            {
                string folder = _xx__xx_x_x_____x__xx_x._xx__xx_xxxxx__x__xxx(_x___x_xxxx____xxxx__x__);
                string targetFolder = Path.Combine(folder, WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xxxxxxx_xx__xx___x__x_, WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xx_xx____xx_xxxx__xxxx_);
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(targetFolder);
                foreach (string fileName in fileNames)
                {
                    // The source name is the second configured part followed directly by the file
                    // name, inside the first part's folder. The target drops that prefix and sits
                    // one folder deeper. Example: with parts P and Q, file "f" moves from
                    // folder/P/Qf to folder/P/Q/f.
                    string sourcePath = Path.Combine(folder, WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xxxxxxx_xx__xx___x__x_, WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xx_xx____xx_xxxx__xxxx_ + fileName);
                    if (File.Exists(sourcePath))
                    {
                        string targetPath = Path.Combine(targetFolder, fileName);
                        // File.Move throws when the target already exists. That exception leaves
                        // the rewritten text unsaved and propagates to the caller.
                        File.Move(sourcePath, targetPath);
                        _x__xx__x_x_xxxxxx_____(null, new Ixlerio._xx__xxxx_xxxxx_xxx_____._x______x____xxxxx__xx(targetPath));
                    }
                    else
                    {
                        // A missing source is only logged, and its reference in the text is
                        // rewritten anyway.
                        _x_xxx_x_xx_xxxx_x_x__x.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(______xx_x__x_xx_xxx__x("\u009F·«\u0083\u009EÔ\u0092nkv}?@DX^b>1$~\u000B\u0003\u0007Zççúøù\u0084ÊÆ\u0099", "©\u00902e)") + sourcePath, new object[] { }), 1886);
                    }
                }
                // The rewritten text replaces the editor block and is saved straight to the store,
                // without going through the changed-flag path.
                ___x_xxxxxx_x__x_x_x__x_.__xx_x__x_xxx_x___x__xxx(__xx_x____xx_x_x_xx__xxx, newContent);
                ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xx_x_xx_x__x__x_____x_(_x___x_xxxx____xxxx__x__, _x__xxx___xxxxxxxx_xxx, newContent, false, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____.NotesEditor);
                // Logs the number of collected file names followed by another field's value.
                _x_xxx_x_xx_xxxx_x_x__x._xxxxx_xxxx___x__xxx__(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(string.Concat(______xx_x__x_xx_xxx__x("@bauF\tQYZe*:\"\u0004\u000CO", "\u0002Ë_Ø\u00995Zâë"), $"{fileNames.Count}", ______xx_x__x_xx_xxx__x("6pMXBU!$+1|\n\u0007\u0010\u001F\u001Aõ\u00ADýõ\u0082", "Éì©¨Ê"), $"{_xx__xxx_____xx___xx_xx_}"), new object[] { }), 1892);
            }
        }

        /// <summary>
        /// Refreshes the header for the current id and state.
        /// </summary>
        public void _x_xx__x__x___xxx____x_x()
        {
            ___xxx_xx_xx__________._xx_xx_xx_xx_x_x_____x(_x___x_xxxx____xxxx__x__, _x__xxx___xxxxxxxx_xxx);
        }

        /// <summary>
        /// Acts only when the flag is set. The header reload gets true only when both other flags
        /// are true.
        /// </summary>
        public void _xx_x_x________xxx_()
        {
            if (___x_xxxxx______x__x___)
            {
                ___xxx_xx_xx__________.___xx___xx_x___x____x(_x___x_xxxx____xxxx__x__, _x__xxx___xxxxxxxx_xxx, __x___xxxx__xxx___x_x__x && _xxx_x____xxx_x__xxxxx_);
                ___xxx_xx_xx__________.__x__xx__x___x__xx___x_(_x___x_xxxx____xxxx__x__, _x__xxx___xxxxxxxx_xxx, true, true);
            }
        }

        /// <summary>
        /// Does nothing within one second of switching to a new id, while external file info is
        /// set, or when no id is set.
        /// </summary>
        void _x_xxxx____x_xxxxx__xx()
        {
            if ((DateTime.UtcNow - _x_xxxxx__xx__xx__xxxxx_).TotalSeconds < 1 || _x_xxxxxx_x______x_x != null || _x___x_xxxx____xxxx__x__ == Guid.Empty) return;
            Application.ExecuteOnApplicationThread(new Action(() =>
            {
                _x____x__xxx___xx__xxx_x request = new _x____x__xxx___xx__xxx_x(_x___x____xxx__x_x__x._______x__xx_xx_xxxxxx_x, _x__xx__xx__x___x_x_xx_x._x_xx___x___x_xx_x_____, _x__xx__xx__x___x_x_xx_x._x__xx_xxxx___xx__x_xxxx().Width, _x___x____xxx__x_x__x.____x_x______xxx____x_xx);
                // Built on the application thread from the view's current values. The entry is
                // keyed by the note id, so a newer request replaces an older one for the same
                // note.
                ______xx_x__xx_xxxx_x_x[_x___x_xxxx____xxxx__x__] = request;
            }), true);
        }
	}
}
