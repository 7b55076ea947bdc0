/*
 * Keeps an editor pane in step with the record or file it shows. It loads text either from a
 * record store by Guid or from a file entry on disk, writes edited text back, and pushes text and
 * label edits into the store. Each loader follows the same pattern: it remembers whether the same
 * record or entry is being reopened, resets the view state, and compares the new text with what is
 * shown so that unchanged text is kept. It then updates the current id, record type and entry
 * fields and refreshes a derived property. A guard flag set around store writes makes a reload of
 * the same record return early. The time of the last id change throttles the step that builds and
 * stores an item for the current id.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using SkiaSharp;
using Xwt;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public partial class _x____xxxxx__xxx____xxx : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Acts only when the check on the first widget reports true and no store write is already
        /// running; it takes the widget's text and passes false back for that widget, so the check
        /// is reset before writing.
        /// </summary>
        void _x__xx_xx__xxxxx_x___x_x()
        {
            if (_x_x______xx_x_xxx__xxx.___x__xx_x___x_x__xx_x_(_xx_x_xxx_x_xx____x____) && !__xx_x_x_x_xxxx__xxx__xx)
            {
                string windowsPlatformString = _x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx_x_xxx_x_xx____x____);
                _x_x______xx_x_xxx__xxx.__x__x_x__x_x_x___x___x(_xx_x_xxx_x_xx____x____, false);

                // With this flag set the text goes to the store under the current id and record
                // type; otherwise it goes to the file of the current entry, and with neither an
                // exception is thrown.
                if (_xxxxxx_x___xxxxx_x_xxxx)
                {
                    // Set for the length of the store write and cleared in finally even if the
                    // write throws. While it is set, reopening the same record in
                    // ___x__xxxx_xx_x_xxx_xxxx returns early instead of reloading the text being
                    // saved.
                    __xx_x_x_x_xxxx__xxx__xx = true;
                    try
                    {
                        (__x_x_x_xxxx_____x____x_ as _______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x).
                        _xxxxx__x_x_x_xxxxx__xx_(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_, windowsPlatformString, false, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_.___x_xxxxx______x_xxxxx_xx_);
                    }
                    finally
                    {
                        __xx_x_x_x_xxxx__xxx__xx = false;
                    }
                }
                else
                {
                    if (___x_x_xx_____x___xx__x != null)
                    {
                        // Writing goes through _xx___xx_x_xx_____x____, which leaves a read-only
                        // file untouched and only shows a message.
                        _xx___xx_x_xx_____x____(___x_x_xx_____x___xx__x.___x__x_xx___x_xxxx_x_xx, windowsPlatformString);
                    }
                    else
                    {
                        throw new Exception($"{_xx_xx__x_______xxxx_(",\u001D\u0007\nü¬÷õÂÝÂÓÓ°ë¡±\u008F\u0092\u0082\u0091Üjnd|R\u0007LP\u001C'##,&", "")}");
                    }
                }
            }
        }

        /// <summary>
        /// Runs only in the store case and when the check on the second widget holds; the check is
        /// reset only on the non-blank branch, so after blank text it stays set.
        /// </summary>
        void _x_xxxx_xxxxx_____x____()
        {
            if (_xxxxxx_x___xxxxx_x_xxxx && _x_x______xx_x_xxx__xxx.___x__xx_x___x_x__xx_x_(_x_x_xxxx__xx_____xx____))
            {
                string codeText = ____xxxx___xx.______x_xxxxxxx_x_x____();
                // Blank or whitespace-only text is not saved for any record type other than the
                // one compared here; the call made instead is the same one the store loader makes
                // after showing a record.
                if (codeText.Trim().Length == 0 && _xx_x___x________xxxxxx_ != __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.___xxx_xx____xxx_x_x___)
                {
                    ____xxxx___xx.__xxx_____xxxxx__xxxxx_(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_, false);
                }
                else
                {
                    _x_x______xx_x_xxx__xxx.__x__x_x__x_x_x___x___x(_x_x_xxxx__xx_____xx____, false);

                    // For this record type the text is compared with a property of the fetched
                    // Thought, and only a change is written, so repeated calls with unchanged text
                    // cause no store update.
                    if (_xx_x___x________xxxxxx_ == __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.______xxx__x_x_x_x___)
                    {
                        __xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx thoughtInfo = (__x_x_x_xxxx_____x____x_ as _______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)._x__xxx_x_x__x_xxxx_xx_(__xx____xx_xxx_xxxx__x_x);
                        if (codeText != thoughtInfo.Thought.__xxxx_xx_xxxx__xx__x_)
                        {
                            string name = thoughtInfo.Thought.Name;
                            // When the predicate on the name holds, the part of the name before
                            // the first occurrence of that property is kept as a prefix: a name
                            // "ab:cd" with property "cd" gives "ab:" followed by the edited text.
                            if (__xxx_xxxxx_xxxx__xxx_._xxx__x_x_____xx____xx__.___x______x_x___x_xxxxx(name))
                            {
                                codeText = name.Substring(0, name.IndexOf(thoughtInfo.Thought.__xxxx_xx_xxxx__xx__x_)) + codeText;
                            }
                            _xx___xx_xx____x_x___._xxxxx____xx_x_x_xxx___x(__x_x_x_xxxx_____x____x_, __xx____xx_xxx_xxxx__x_x, thoughtInfo.Thought.Kind, codeText, thoughtInfo.Thought.Name, thoughtInfo.Thought.__xxxx_xx_xxxx__xx__x_);
                        }
                    }
                    else
                    {
                        // Every other record type is handled as a link: true is passed to the
                        // lookup, and the text is written only when it differs from the link's
                        // property.
                        __xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x__x_xx_x_____x_______ linkInfo = (__x_x_x_xxxx_____x____x_ as _______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x).__xx_x_x_x_xx___xx_xx_x_(__xx____xx_xxx_xxxx__x_x, true);
                        if (codeText != linkInfo.Link.__xxxx_xx_xxxx__xx__x_)
                        {
                            (__x_x_x_xxxx_____x____x_ as _______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)._xxx__xx_______xxx_x___x(codeText, __xx____xx_xxx_xxxx__x_x);
                        }
                    }
                }
            }
        }

        void __xxx_xx___x____xxx__xxx()
        {
            // Same shape for the label taken from the third widget: the check is reset, then only
            // the first record type accepts a label, and any other type throws with the type
            // appended to the message.
            if (_xxxxxx_x___xxxxx_x_xxxx && _x_x______xx_x_xxx__xxx.___x__xx_x___x_x__xx_x_(_x______x_x_xxx_xx_x_x))
            {
                string label = ____xxxx___xx._xxxxxxxx_xxx___x_xx__();
                _x_x______xx_x_xxx__xxx.__x__x_x__x_x_x___x___x(_x______x_x_xxx_xx_x_x, false);
                if (_xx_x___x________xxxxxx_ == __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.______xxx__x_x_x_x___)
                {
                    __xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx thoughtInfo = (__x_x_x_xxxx_____x____x_ as _______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)._x__xxx_x_x__x_xxxx_xx_(__xx____xx_xxx_xxxx__x_x);
                    // An unchanged label is not written.
                    if (label != thoughtInfo.Thought.Label)
                    {
                        (__x_x_x_xxxx_____x____x_ as _______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)._x_x_xx__xx_x__x_x_____(label, __xx____xx_xxx_xxxx__x_x);
                    }
                }
                else
                {
                    throw new Exception($"{_xx_xx__x_______xxxx_("¤\u009Fpdz|\u0002EQU[)l 2\u000E\u001D\u0003\u0012]êîäüÒ\u0087ÆÔÌ³¯¿ø¹\u0089\u009FÔ\u0095ld<lwIXSS6i$..\0VS", "")}{_xx_x___x________xxxxxx_}");
                }
            }
        }

        /// <summary>
        /// Recomputes a property on the shared object from the current entry. With no entry, or an
        /// entry whose property equals the compared constant, the value is the first constant, a
        /// separator from the helper and the second constant joined; otherwise it is just the
        /// second constant. Every load and reset path calls this after replacing the entry.
        /// </summary>
        void _xx___xxx_____xx___x__xx()
        {
            if (___x_x_xx_____x___xx__x == null || ___x_x_xx_____x___xx__x.
                _xx____xxx_xx_xx_xxx_xx == __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.____x_xx_xx__xx______x)
            {
                __xx__xxxxx_x__xx___xxx_._xxx___xx____xx_xx__x__
                = __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__xxx_xx__xx___x__x_x__ + _xx_xx__x_______xxxx_("@", "ý¤\u0088D¥\u009A") + __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__;
            }
            else
            {
                __xx__xxxxx_x__xx___xxx_._xxx___xx____xx_xx__x__
                = __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__;
            }
        }

        /// <summary>
        /// Called only when a load or reset has changed the source type, so these steps are not
        /// repeated on every load.
        /// </summary>
        void ___xxx_xxx_______xxx_x()
        {
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                ___x__x___x_x_xx___xxxx._xxx_x_x__xxx___xx___x__(true);
            }, true);
            // True only for the second source type, which file entries get when their extension
            // does not match.
            __xx__xxxxx_x__xx___xxx_._xx_____x_x____xx__xxx = _x_x______xx_x_xxx__xxx._x_x___xx____xxxxx_xx__ == Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.___xxxx_x_x_xx_xx_x_x;
        }

        public void _______x_____xxxx_x_x__x()
        {
            // Hands the drawing call a null SKImage, two SKRect.Empty values and zero; both
            // loaders call this whether they keep or replace the shown text.
            __xx__xxxxx_x__xx___xxx_._x___xxxxxx_x__x__xxxx_x((SKImage)null, SKRect.Empty, SKRect.Empty, 0);
        }

        /// <summary>
        /// Returns the pane to an empty state: the source type goes back to the first kind, the id
        /// to Guid.Empty, the record type to a fixed value and the entry to null.
        /// </summary>
        internal void _xx__xx__x____x_xx_x_xx()
        {
            _xx_xxx__xx__xxx___xxxxx();
            _xxxxxx___xxx_x__xxx_x_(false);
            _______x_____xxxx_x_x__x();
            ____xxxx___xx._xx_x____xx_xx_x__xxxx_x();
            // Captured before the assignment, so the type-dependent step below runs only if the
            // type actually changed.
            bool flag = !(_x_x______xx_x_xxx__xxx._x_x___xx____xxxxx_xx__ == Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.__x__x__xx_xx__xx_xx);
            _x_x______xx_x_xxx__xxx._x_x___xx____xxxxx_xx__ = Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.__x__x__xx_xx__xx_xx;
            __xx____xx_xxx_xxxx__x_x = System.Guid.Empty;
            _xx_x___x________xxxxxx_ = __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.__xxx_xxx_x_xx_x_x__;
            ___x_x_xx_____x___xx__x = null;
            _xx___xxx_____xx___x__xx();
            if (flag)
            {
                ___xxx_xxx_______xxx_x();
            }
        }

        /// <summary>
        /// Starts from the reset state, then shows the given text and sets the same flag that a
        /// read-only file sets on load.
        /// </summary>
        internal void __x_xx_xxxxxx__xxx___x_x(string text)
        {
            _xx__xx__x____x_xx_x_xx();
            _x_x______xx_x_xxx__xxx.__xx__xx__x_xx_xx_x__x_(_xx_x_xxx_x_xx____x____, text);
            _x_x______xx_x_xxx__xxx._x_x____xxxxxxxx_x_x___x = true;
        }

        /// <summary>
        /// Opens a file entry. If its key matches the current entry, the check on the first widget
        /// is called and the match is remembered, so that unchanged text can be kept below.
        /// </summary>
        internal void ___x_xxxx___x_x___x__x__(__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx entry)
        {
            _xx_xxx__xx__xxx___xxxxx();
            bool flag = false;
            Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__ sourceType;
            string windowsPlatformString;
            // With no current entry the null-conditional yields null, which matches only when the
            // new entry's key also compares equal to null.
            if (___x_x_xx_____x___xx__x?.__x__xxx_xxxxxxx_x__xx_x == entry.__x__xxx_xxxxxxx_x__xx_x)
            {
                _x_x______xx_x_xxx__xxx.___x__xx_x___x_x__xx_x_(_xx_x_xxx_x_xx____x____);
                flag = true;
            }
            _xxxxxx___xxx_x__xxx_x_(false);
            __x_x_x___x__x_xx_____x_ = false;
            // The lower-cased extension chooses the source type: the matching extension gives the
            // first kind, the same one store records use, and any other gives the second kind.
            if (System.IO.Path.GetExtension(entry.___x__x_xx___x_xxxx_x_xx).ToLower() == _xx_xx__x_______xxxx_("\u0005_]", "X\u0092×h\u001FW6\u0081\u00ADøÏLø"))
            {
                sourceType = Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.__x__x__xx_xx__xx_xx;
            }
            else
            {
                sourceType = Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.___xxxx_x_x_xx_xx_x_x;
            }
            bool flag2 = !(_x_x______xx_x_xxx__xxx._x_x___xx____xxxxx_xx__ == sourceType);
            _x_x______xx_x_xxx__xxx._x_x___xx____xxxxx_xx__ = sourceType;
            _x_x______xx_x_xxx__xxx._____x__xxx___x__x_xxxx(_xx_x_xxx_x_xx____x____, System.IO.Directory.GetParent(entry.___x__x_xx___x_xxxx_x_xx).FullName);
            // Null when the file cannot be read, since the reader swallows every exception.
            windowsPlatformString = __x_x_x_x_____x__xx___xx(entry.___x__x_xx___x_xxxx_x_xx);
            // The same entry with identical text keeps the shown text; otherwise the text is
            // replaced, even by null from a failed read.
            if (flag && windowsPlatformString == _x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx_x_xxx_x_xx____x____))
            {
                _______x_____xxxx_x_x__x();
            }
            else
            {
                _______x_____xxxx_x_x__x();
                ____xxxx___xx._xx_x____xx_xx_x__xxxx_x();
                _x_x______xx_x_xxx__xxx.__xx__xx__x_xx_xx_x__x_(_xx_x_xxx_x_xx____x____, windowsPlatformString);
            }
            __xx____xx_xxx_xxxx__x_x = entry.__xx___xxx_x__x_x_x_xx_;
            _xx_x___x________xxxxxx_ = entry.___xxxx_x_x__x_xxxxx_x__;
            ___x_x_xx_____x___xx__x = entry;
            _xx___xxx_____xx___x__xx();
            if (flag2)
            {
                ___xxx_xxx_______xxx_x();
            }
            ____xxxx___xx._x__x_x_xx______x__x___();
            // Cleared here and set again only if the file is read-only. The second flag marks the
            // load complete only after the read-only check succeeds, and a failure of that check
            // is logged instead of thrown.
            _x_x______xx_x_xxx__xxx._x_x____xxxxxxxx_x_x___x = false;
            try
            {
                var fileInfo = new System.IO.FileInfo(entry.___x__x_xx___x_xxxx_x_xx);
                if (fileInfo.IsReadOnly)
                {
                    _x_x______xx_x_xxx__xxx._x_x____xxxxxxxx_x_x___x = true;
                }
                __x_x_x___x__x_xx_____x_ = true;
            }
            catch (System.Exception ex)
            {
                __x_x_x_x_x__x__x___x__x._xxx_xx_x_xx_xxx_xxxx_x_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage($"{_xx_xx__x_______xxxx_("\u0011#\u0001\u000C\0\u0003\u0017êâ³ýÄÜÛßÓ£ë\u00A0¼\u0081\u0083Ã\u009A\u0092hr2jTFZP\u001C,,q", "@ÓÝbu")}{entry.___x__x_xx___x_xxxx_x_xx}{_xx_xx__x_______xxxx_("ÞË", "1;$TUÄõX")}{ex}", Array.Empty<object>()));
            }
        }

        /// <summary>
        /// Reads the whole file as UTF-8 and returns null instead of throwing on any failure, so
        /// callers receive null for unreadable files.
        /// </summary>
        string __x_x_x_x_____x__xx___xx(string filePath)
        {
            try
            {
                string junk = "";
                using (var reader = new System.IO.StreamReader(filePath, System.Text.Encoding.UTF8))
                {
                    junk = reader.ReadToEnd();
                }
                return junk;
            }
            catch (Exception)
            {
                return null;
            }
        }

        void _xx___xx_x_xx_____x____(string filePath, string text)
        {
            // An existing read-only file is not overwritten: a message is shown and the method
            // returns. If the read-only check itself fails, the failure is logged and the write is
            // still attempted.
            if (System.IO.File.Exists(filePath))
            {
                try
                {
                    var fileInfo = new System.IO.FileInfo(filePath);
                    if (fileInfo.IsReadOnly == true)
                    {
                        ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("¶\u0088pfb9[W^\\H\u0015!;:8", "½\u0002Éj0"), 0, false), __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("", "ß\u009Bfí¢l¹×Þq"), System.IO.Path.GetFileName(filePath)));
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    __x_x_x_x_x__x__x___x__x._xxx_xx_x_xx_xxx_xxxx_x_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage($"{_xx_xx__x_______xxxx_("=\u0007åèäïËÆÞ\u0097Ù\u00A0¸§³\u008F\u008FÏ\u0084\u0098dh>uODV\u0016N0*&<@\u0008\u0008U", "§J@Fcùb")}{filePath}{_xx_xx__x_______xxxx_("äÅ", "¾Þ\u0012/ÕyéÕ")}{ex}", Array.Empty<object>()));
                }
            }
            try
            {
                // Overwrites the file (append is false) using UTF8Encoding(true), which writes a
                // byte order mark before the text; a failed write is logged rather than thrown.
                using (var w = new System.IO.StreamWriter(filePath, false, new System.Text.UTF8Encoding(true)))
                {
                    w.Write(text);
                }
            }
            catch (Exception ex)
            {
                __x_x_x_x_x__x__x___x__x.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage($"{_xx_xx__x_______xxxx_("²\u009Ajft|?RB\u0014H#?5w*\nL", "cEåfû|ä\u0087")}{filePath}{_xx_xx__x_______xxxx_("", "&Ncð\u001D\u0083`")}{ex}", Array.Empty<object>()));
            }
        }

        /// <summary>
        /// Opens a store record and returns whether its text is non-blank. Guid.Empty is refused
        /// with an exception, because elsewhere in the class the empty id stands for having no
        /// record.
        /// </summary>
        internal bool ___x__xxxx_xx_x_xxx_xxxx(System.Guid recordId, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_ recordType, bool keepCurrent = false)
        {
            if (recordId == System.Guid.Empty)
            {
                throw new System.Exception($"{_xx_xx__x_______xxxx_(",\u0017\u0013êäæ¹ÌÈÏÑ\u009C\u00AD¥¥½¬Æ\u008B\u009B\u0089#Mdq{\u0008hYK60pz~\u0006\r\u001F\u0016¡Äà÷ùáÆÂÍ¹ïçõµ\u008D\u0099\u0085\u009Dac", "")}");
            }
            _xx_xxx__xx__xxx___xxxxx();
            _x_x______xx_x_xxx__xxx._x_x____xxxxxxxx_x_x___x = false;
            bool flag = false;
            if (__xx____xx_xxx_xxxx__x_x == recordId)
            {
                _x_x______xx_x_xxx__xxx.___x__xx_x___x_x__xx_x_(_xx_x_xxx_x_xx____x____);
                // Reopening the current record while a store write is running, or when keepCurrent
                // is true, skips the whole reload and only reports whether the shown text is
                // non-blank.
                if (__xx_x_x_x_xxxx__xxx__xx || keepCurrent)
                {
                    return System.String.IsNullOrWhiteSpace(_x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx_x_xxx_x_xx____x____)) == false;
                }
                flag = true;
            }
            _xxxxxx___xxx_x__xxx_x_(false);
            __x_x_x___x__x_xx_____x_ = false;
            bool flag2 = !(_x_x______xx_x_xxx__xxx._x_x___xx____xxxxx_xx__ == Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.__x__x__xx_xx__xx_xx);
            try
            {
                // The time is taken only when the id really changes, so repeated loads of the same
                // record do not restart the one-second wait in _x___x____xxxx_____x___.
                if (__xx____xx_xxx_xxxx__x_x != recordId)
                {
                    __xx____xx_xxx_xxxx__x_x = recordId;
                    ______x_xxx_x_xx__x___x = System.DateTime.UtcNow;
                }
                _xx_x___x________xxxxxx_ = recordType;
                ___x_x_xx_____x___xx__x = null;
                // The out values are not used further; only the returned text is compared with
                // what is shown.
                var codeText = (__x_x_x_xxxx_____x____x_ as _______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)._xx_x_xxx_x_xxx__xxxx(recordId, recordType, out string windowsPlatformString2, out System.DateTime _dateUpdatex, true);
                _x_x______xx_x_xxx__xxx._x_x___xx____xxxxx_xx__ = Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.__x__x__xx_xx__xx_xx;
                _x_x______xx_x_xxx__xxx._____x__xxx___x__x_xxxx(_xx_x_xxx_x_xx____x____, __x_x_x_xxxx_____x____x_._xx___x____xxx_xx__xx__x(recordId));
                ____xxxx___xx.___x_x_xxxx__xxx__xx__x_(recordId, recordType);
                bool fileNeedsToBeLoaded;
                // The same record with the same text leaves the shown text alone;
                // fileNeedsToBeLoaded then stays false and the call with false below is skipped.
                if (flag && codeText == _x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx_x_xxx_x_xx____x____))
                {
                    fileNeedsToBeLoaded = false;
                    _______x_____xxxx_x_x__x();
                    ____xxxx___xx._x__x_x_xx______x__x___();
                }
                else
                {
                    fileNeedsToBeLoaded = true;
                    _______x_____xxxx_x_x__x();
                    ____xxxx___xx._xx_x____xx_xx_x__xxxx_x();
                    _x_x______xx_x_xxx__xxx.__xx__xx__x_xx_xx_x__x_(_xx_x_xxx_x_xx____x____, codeText);
                }
                ____xxxx___xx.__xxx_____xxxxx__xxxxx_(recordId, recordType, false);
                ____xxxx___xx._x__x__x__xxxxxxx__x___(recordId, recordType);
                // The third argument tells this call whether the same record was reopened.
                ____xxxx___xx._x_xx_x_x___x_x__xx__(recordId, recordType, flag, true);
                _xx___xxx_____xx___x__xx();
                if (flag2)
                {
                    ___xxx_xxx_______xxx_x();
                }
                if (fileNeedsToBeLoaded)
                {
                    _xxxxx___xx_xxxx___xxx_x(false);
                }
                __x_x_x___x__x_xx_____x_ = true;
                // The shared object's flag is the negation of the store call's result, and it is
                // forced true on failure before the exception is rethrown.
                __xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__._x_x____xxxxxxxx_x_x___x = (__x_x_x_xxxx_____x____x_ as _______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)._xx_xx___x__x__xxx___x() == false;
                // Runs last, after the text is in place, because it rewrites that text and saves
                // it.
                ___x__x__xxxxxx_xx_____x();
                return System.String.IsNullOrWhiteSpace(codeText) == false;
            }
            catch (Exception ex)
            {
                __x_x_x_x_x__x__x___x__x.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage($"{_xx_xx__x_______xxxx_("ÕûÈÄÊÒ\u009D°¤òµ\u008F\u0086\u008AÕÑ$xwmTN@R\u001C1/0<0\u0008\u0001\r[ïæôò²\u0085ßÒÌ¨¦¨ö¹\u008D\u0098\u0093\u009Bmmk8=aSQ\\03':2YJ", "Û¶\u001Aæ³ÞùÝ£\u0015Ù")}{ex.Message}", Array.Empty<object>()));
                __xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__._x_x____xxxxxxxx_x_x___x = true;
                throw;
            }
        }

        void ___x__x__xxxxxx_xx_____x()
        {
            var codeText = _x_x______xx_x_xxx__xxx._____xxxx__x_xx__x_x_x(_xx_x_xxx_x_xx____x____);
            System.Collections.Generic.List<string> idsFound = new System.Collections.Generic.List<string>();
            // Each regex match adds its second group to idsFound and is rebuilt as group one, a
            // helper string, group two and group three, so only the text between groups one and
            // two changes. With no match nothing is moved, written or saved.
            var convertedText = ____x_xx____x_xxxx___xx.Replace(codeText, m =>
            {
                idsFound.Add(m.Groups[2].Value);
                return m.Groups[1].Value + _xx_xx__x_______xxxx_("h", "a\u0016¸\u0017ÝxµË-©U\u0082j") + m.Groups[2].Value + m.Groups[3].Value;
            });
            if (idsFound.Count > 0)
            {
                string folderLocation = __x_x_x_xxxx_____x____x_._xx___x____xxx_xx__xx__x(__xx____xx_xxx_xxxx__x_x);
                string folderLocationOld = System.IO.Path.Combine(folderLocation, __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__xxx_xx__xx___x__x_x__, __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__);
                // Directory.CreateDirectory does nothing when the folder already exists. Each id's
                // source is a file named by the second constant followed by the id inside the
                // first-constant folder; it moves into a folder named by the second constant in
                // that same place, under the bare id.
                System.IO.Directory.CreateDirectory(folderLocationOld);
                foreach (var id in idsFound)
                {
                    string thisFilePath = System.IO.Path.Combine(folderLocation, __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__xxx_xx__xx___x__x_x__, __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__ + id);
                    if (System.IO.File.Exists(thisFilePath))
                    {
                        string destinationFile = System.IO.Path.Combine(folderLocationOld, id);
                        // File.Move throws if the destination already exists, which ends the loop
                        // before the text is saved. For each moved file the event is raised with a
                        // null sender.
                        System.IO.File.Move(thisFilePath, destinationFile);
                        _xxxxx_xxx_____xx_xx_x__(null, new ____xxx______xxx_x_x_x__(destinationFile));
                    }
                    else
                    {
                        // A missing source file is only logged; its match is still rewritten in
                        // the text.
                        __x_x_x_x_x__x__x___x__x._xxx_xx_x_xx_xxx_xxxx_x_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx__x_______xxxx_("", "") + thisFilePath, Array.Empty<object>()));
                    }
                }
                // The converted text replaces the shown text and is saved through the same store
                // call as the save step, and then the number of matches is logged.
                _x_x______xx_x_xxx__xxx.__xx__xx__x_xx_xx_x__x_(_xx_x_xxx_x_xx____x____, convertedText);
                (__x_x_x_xxxx_____x____x_ as _______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)._xxxxx__x_x_x_xxxxx__xx_(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_, convertedText, false, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_.___x_xxxxx______x_xxxxx_xx_);
                __x_x_x_x_x__x__x___x__x._x__xxx_xx_______x_xxxx_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage($"{_xx_xx__x_______xxxx_("", "")}{idsFound.Count}{_xx_xx__x_______xxxx_("", "(y@]¢íg1")}{_xxx___x_x_x____xxx__x_}", Array.Empty<object>()));
            }
        }

        public void _x_x_x_x___xx_xx__x_xx_x()
        {
            // Uses whatever id and record type are current, including Guid.Empty after a reset.
            ____xxxx___xx._x__x__x__xxxxxxx__x___(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_);
        }

        public void __x_x_x____x_xx_x_x__xxx()
        {
            // Only in the store case; the third argument is true only when both fields hold.
            if (_xxxxxx_x___xxxxx_x_xxxx)
            {
                ____xxxx___xx.__xxx_____xxxxx__xxxxx_(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_, _______x___xxx___x_x && ____xxxxx_x_xxx__x__xxxx);
                ____xxxx___xx._x_xx_x_x___x_x__xx__(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_, true, true);
            }
        }

        void _x___x____xxxx_____x___()
        {
            // Skipped within one second of the last id change, while a file entry is open, or when
            // there is no record.
            if ((System.DateTime.UtcNow - ______x_xxx_x_xx__x___x).TotalSeconds < 1 || ___x_x_xx_____x___xx__x != null || __xx____xx_xxx_xxxx__x_x == System.Guid.Empty)
            {
                return;
            }
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                // Built on the application thread and stored under the current id, so a later call
                // for the same id stores a new item under that key.
                var item = new ___xx_xx___x__xxxx____x(__xx__xxxxx_x__xx___xxx_._xx___xx_xxx_xx_x__xx__x, _x___x_xx____x_x_xxx_x__.__x_x__xxxx_xx____xxx__, _x___x_xx____x_x_xxx_x__.__xx___xx_xx__xxx_____x().Width, __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_);
                _xx___xxxxxx_xxxxxx__x_x[__xx____xx_xxx_xxxx__x_x] = item;
            }, true);
        }

        void __xxxx__xxxxx_xx_x_____()
        {
            // Passes the same value read from the first widget twice, with false.
            __xx__xxxxx_x__xx___xxx_._x__xxxx_xx_x_xxx_x_xxxx(_x_x______xx_x_xxx__xxx.___x_xxxx_______x__x_x__(_xx_x_xxx_x_xx____x____), _x_x______xx_x_xxx__xxx.___x_xxxx_______x__x_x__(_xx_x_xxx_x_xx____x____), false);
        }
    }
}
