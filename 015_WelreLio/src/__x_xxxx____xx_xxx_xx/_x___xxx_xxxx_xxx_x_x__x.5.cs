/*
 * Loads note text into an editor buffer from one of two sources, a model owner given by a Guid and
 * an owner type or an attachment file on disk, and writes edits back to that same source. Before
 * each load or reset, __x_xx_x_x_x_x_x__x_x_ flushes pending edits, but only after a previous load
 * has completed. The owner id, owner type and attachment fields record where the current text came
 * from, and they decide which save path runs. Loads also switch the buffer between Markdown and
 * plain text. For model owners, the load moves the files that pattern matches in the text refer to
 * into the owner's folder and rewrites those references.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Ixlerio._____xx__xx_xxxxxx__x_xx;
using Ixlerio._x_xxxx___x____x__xx_x__;
using Newtonsoft.Json;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using Xwt;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public partial class _x___xxx_xxxx_xxx_x_x__x : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// True only while the body is being written to the model. A load for the same owner that
        /// is requested in that window returns early instead of flushing and reloading.
        /// </summary>
        public bool __xx_x___x___xxx_xxxx { get; private set; }

	    internal void __x_xx_x_x_x_x_x__x_x_(bool keepOrganizerState = false)
	    {
	        // This flag is set false at the start of each load and true only when that load
	        // finishes. A failed or partial load therefore leaves nothing to save, and the call is
	        // logged under code 1577 instead.
	        if (_____x___xx_xxx_____x__)
            {
                // keepOrganizerState true skips this call on ___xxx_xxx_xxx_x_xx_x_x_; every
                // caller in this class passes false.
                if (!keepOrganizerState)
                {
                    ___xxx_xxx_xxx_x_xx_x_x_.____x___x__xx____xxx_x_();
                }
	            // The body buffer is flushed first, then the label from the second buffer, then
	            // the one from the third, and the panel call runs last.
	            _x_x_xxxxxx__xxxxxxxxxxx();
	            _x_xx___x_xxx_xxx_x_xx_x();
	            __x___xx___x_x_xx_____x();
	            _xx_x_______x____xxx___x();
	            __x____x_x_x__x_x______._x_xx_x___xxx__xxxxx__xx();
            }
            else
	        {
                ___xxxx_xxxx_x______xxxx.__xxxx__x__xxxxx__xxx
                (
                    _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx
                    (
                        __xxxx___x_x_x___x___xxx("¡\u0099\u0089%\u007FrlHFH\u0016S+?7*@\u0014\u0007\u001B\u001Fæªåðúß\u008DÐÒ¦é¾¸ªÅ\u008A\u009A\u0094kzx7rJMWS//a", "")
                    ), 1577
                );
            }
        }

	    /// <summary>
	    /// Writes the body buffer back when the buffer check reports a change and no body write is
	    /// already in progress. A set model flag sends the text to the model; otherwise it goes to
	    /// the attached file, and with no attachment either it throws.
	    /// </summary>
	    private void _x_xx___x_xxx_xxx_x_xx_x()
	    {
            if (_x___xx__xxxxxx_xxxxxx._xxxx___x__xxxx_xxx_x_(________________xx_x_x_) && !__xx_x___x___xxx_xxxx)
            {
                // The text is captured once, and that same string goes to whichever target is
                // chosen below.
                string content = _x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(________________xx_x_x_);
                _x___xx__xxxxxx_xxxxxx.__x_____x_x___xx_xx__xx_(________________xx_x_x_, false);
                if (__xx_x______xxx__x_xx_xx)
                {
                    try
                    {
                        // The guard is raised before the model call and cleared in finally, so
                        // even a save that throws leaves it false again.
                        __xx_x___x___xxx_xxxx = true;
                        ((_x_x_xx__x_____xxx_xx_) __xxx_xxxxxx_x__x_xxxx_x).____x_xx_xx_xx__x__xxxx
                        (
                            ___xx_x_x__x__x_____x___, _xxxx__xxx_xx__x__xxx_, content, false,
                            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.Editor
                        );
                    }
                    finally
                    {
                        __xx_x___x___xxx_xxxx = false;
                    }
                }
                else
                {
                    // Without the model flag, the body goes to the attachment's path through
                    // __x__x___x_x_xxx_xx___x, which can decline to write a read-only file.
                    if (__xxx___xx_xx_xx____x___ != null)
                    {
                        __x__x___x_x_xxx_xx___x(__xxx___xx_xx_xx____x___.__x__xx_xx__x_x_xxx__xx, content);
                    }
                    else
                    {
                        throw new Exception
                        (
                            __xxxx___x_x_x___x___xxx("Ïüèëß\u008DÐÔ¡¼½²°\u0091Ì\u0080\u0092m||s>KIE_3h-3}\0\u0002\0\rù", "7\u001AÔdL8\u0005Rr¬")
                        );
                    }
                }
            }
	    }

	    /// <summary>
	    /// Saves the label from the second buffer to the current owner. It compares first, so an
	    /// unchanged label causes no rename or update.
	    /// </summary>
	    private void __x___xx___x_x_xx_____x()
	    {
            if (__xx_x______xxx__x_xx_xx && _x___xx__xxxxxx_xxxxxx._xxxx___x__xxxx_xxx_x_(_x_x_xx_xxxxx_x____xxx_))
            {
                string thoughtLabel = __x____x_x_x__x_x______.__x_xxx_xxx___xxxx__x_xx();
                // A blank or whitespace label is refused for every owner type except Link. The
                // panel call runs with the current owner, and the method returns before the buffer
                // call that the other path makes.
                if
                (
                    thoughtLabel.Trim().Length == 0 &&
                    _xxxx__xxx_xx__x__xxx_ != WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Link
                )
                {
                    __x____x_x_x__x_x______.___xxxx_x_x__xxx_xx_x(___xx_x_x__x__x_____x___, _xxxx__xxx_xx__x__xxx_, false);
                    return;
                }
                _x___xx__xxxxxx_xxxxxx.__x_____x_x___xx_xx__xx_(_x_x_xx_xxxxx_x____xxx_, false);
                if (_xxxx__xxx_xx__x__xxx_ == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Thought)
                {
                    WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx_x___xxx_xxx___x_
                        thought = ((_x_x_xx__x_____xxx_xx_) __xxx_xxxxxx_x__x_xxxx_x).__x___xx_x_xxx_xx_x_xx(___xx_x_x__x__x_____x___);
                    // The new label is compared with this part of the Thought, not with its full
                    // Name.
                    if (thoughtLabel != thought.Thought.____x_xxxxxx_x__x_xx_xxx)
                    {
                        string thoughtName = thought.Thought.Name;
                        // When the static check accepts the full name, the text before the first
                        // occurrence of the old part is kept as a prefix. For example, name "7
                        // Old" with part "Old" gives IndexOf 2, prefix "7 ", and new label "New"
                        // becomes "7 New".
                        if (WelreLio.__x___x___xx__x_x_xxxxx._x_xxxxxx_x___x_xxx__x_._x__x_x_x____xxx_xx__(thoughtName))
                        {
                            thoughtLabel = thoughtName.Substring(0, thoughtName.IndexOf(thought.Thought.____x_xxxxxx_x__x_xx_xxx)) + thoughtLabel;
                        }
                        // The rename receives the new label together with the old name and the old
                        // part, so the helper has both the before and after values.
                        _x______x___x___x_x___._x_xx__x____xx__xx__x___(
                            __xxx_xxxxxx_x__x_xxxx_x, ___xx_x_x__x__x_____x___, thought.Thought.Kind, thoughtLabel,
                            thought.Thought.Name, thought.Thought.____x_xxxxxx_x__x_xx_xxx
                        );
                    }
                }
                else
                {
                    // Any owner type other than Thought takes this branch, and the link is looked
                    // up by the current owner id with true.
                    WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.____x___x_x___xxx___x__x link
                        = ((_x_x_xx__x_____xxx_xx_) __xxx_xxxxxx_x__x_xxxx_x).___x____xxxxx_x__x_xxxxx(___xx_x_x__x__x_____x___, true);
                    if (thoughtLabel != link.Link.____x_xxxxxx_x__x_xx_xxx)
                    {
                        ((_x_x_xx__x_____xxx_xx_) __xxx_xxxxxx_x__x_xxxx_x)
                            ._x__x___x_x___x_x_____x_(thoughtLabel, ___xx_x_x__x__x_____x___);
                    }
                }
            }
	    }

	    /// <summary>
	    /// Saves the third buffer's text as a Thought's Label. Only Thought owners are supported,
	    /// and any other owner type throws an exception whose message ends with the type name.
	    /// </summary>
	    private void _xx_x_______x____xxx___x()
	    {
            if (__xx_x______xxx__x_xx_xx && _x___xx__xxxxxx_xxxxxx._xxxx___x__xxxx_xxx_x_(___x_______x__x_x_))
            {
                string label = __x____x_x_x__x_x______._x_x_xxx_xx_x__x_xxx_x_();
                _x___xx__xxxxxx_xxxxxx.__x_____x_x___xx_xx__xx_(___x_______x__x_x_, false);

                if (_xxxx__xxx_xx__x__xxx_ == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Thought)
                {
                    WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx_x___xxx_xxx___x_
                        thought = ((_x_x_xx__x_____xxx_xx_) __xxx_xxxxxx_x__x_xxxx_x).__x___xx_x_xxx_xx_x_xx(___xx_x_x__x__x_____x___);
                    if (label != thought.Thought.Label)
                    {
                        ((_x_x_xx__x_____xxx_xx_) __xxx_xxxxxx_x__x_xxxx_x)
                            .___x_xxx_xxxx_____xxx_xx(label, ___xx_x_x__x__x_____x___);
                    }
                }
                else
                {
                    throw new Exception(string.Concat
                    (
                        __xxxx___x_x_x___x___xxx("", "+6 ÓÍv"),
                        $"{_xxxx__xxx_xx__x__xxx_}"
                    ));
                }
            }
	    }

	    /// <summary>
	    /// For no attachment or an InternalFile attachment, the organizer path is the two
	    /// configured parts joined by a separator; otherwise it is the second part alone. Resets
	    /// and model loads clear the attachment, so they always get the joined form.
	    /// </summary>
	    private void __x__xx_xx___xxxx_x_x()
	    {
            if (__xxx___xx_xx_xx____x___ == null || __xxx___xx_xx_xx____x___.__x__xx______xxxxxx__x__
                == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.InternalFile)
            {
                ___xxx_xxx_xxx_x_xx_x_x_.__xxxx_xxx__x_x_x__x_x_x
                    = WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x +
                      __xxxx___x_x_x___x___xxx("\u0018", "?\u0019$º®") +
                      WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_;
            }
	        else
	        {
                ___xxx_xxx_xxx_x_xx_x_x_.__xxxx_xxx__x_x_x__x_x_x = WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_;
            }
	    }

	    /// <summary>
	    /// Runs after a Markdown/plain-text switch. The first call is made through the application
	    /// thread, then the organizer flag is set true exactly when the new mode is PlainText.
	    /// </summary>
	    private void _x__xxx___x___x_xxx_xx()
        {
            Application.ExecuteOnApplicationThread(delegate
            {
                _x__xxxxx___xx_x__xx__xx._x______x_xxxxxxxx(true);
            }, true);
            ___xxx_xxx_xxx_x_xx_x_x_.__xxx_xxx_x__xx__xx_xx_x
                = _x___xx__xxxxxx_xxxxxx._____xx_x__x__x_x___x == ____x_______xx_x_xxx_xx_.PlainText;
        }

        /// <summary>
        /// Clears with a null item, two empty SkiaSharp rectangles and zero. Reset and both loads
        /// use it before or instead of setting new text.
        /// </summary>
        public void ______x_x__x__x_xxx()
        {
            ___xxx_xxx_xxx_x_xx_x_x_._xxx_xxxx__x___x_xxxxx__(null, SkiaSharp.SKRect.Empty, SkiaSharp.SKRect.Empty, 0);
        }

        /// <summary>
        /// Pending edits are flushed while the old owner fields are still set, so they reach the
        /// old source; only afterwards are the id, type and attachment cleared.
        /// </summary>
        internal void ___xx__xxx_x_x__x_x_xx()
        {
            _x_xx_______x__x__x();
            __x_xx_x_x_x_x_x__x_x_(false);
            ______x_x__x__x_xxx();

            __x____x_x_x__x_x______.___xxx__x__x_x_x___x___();

            // modeChanged is taken before the mode is forced to Markdown, so the switch handler at
            // the end runs only on a real change.
            bool modeChanged = _x___xx__xxxxxx_xxxxxx._____xx_x__x__x_x___x !=
                               ____x_______xx_x_xxx_xx_.Markdown;
            _x___xx__xxxxxx_xxxxxx._____xx_x__x__x_x___x = ____x_______xx_x_xxx_xx_.Markdown;
            ___xx_x_x__x__x_____x___ = Guid.Empty;
            _xxxx__xxx_xx__x__xxx_
                = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.None;
            __xxx___xx_xx_xx____x___ = null;
            __x__xx_xx___xxxx_x_x();
            if (modeChanged) _x__xxx___x___x_xxx_xx();
        }

        /// <summary>
        /// Shows the given text with no owner behind it: the owner id is Guid.Empty and the
        /// attachment is null. The buffer is flagged with the same property that file loads set for
        /// read-only files.
        /// </summary>
        internal void __x___xxx_xxx__x_x__xx(string source)
        {
            ___xx__xxx_x_x__x_x_xx();
            _x___xx__xxxxxx_xxxxxx._x___x_xx_xx___x__x_xx_(________________xx_x_x_, source);
            _x___xx__xxxxxx_xxxxxx._xx_xxx____x_xxxxx_____ = true;
        }

        /// <summary>
        /// Opens an attachment file after flushing the previous source.
        /// </summary>
        internal void _xxx_xxxx__x____x__x__x_(WelreLio._xxx_____xx_x_x_xx__x.__x_x__xxxx__xx__xx___x_ attachment)
        {
            _x_xx_______x__x__x();
            bool sameAttachment = false;
            ____x_______xx_x_xxx_xx_ mediaType;
            // Matching ids mark a reopen of the same attachment, which is used below to keep the
            // buffer when the file text is unchanged.
            if (__xxx___xx_xx_xx____x___?.____xxxx_xxxx__x_x__xx == attachment.____xxxx_xxxx__x_x__xx)
            {
                _x___xx__xxxxxx_xxxxxx._xxxx___x__xxxx_xxx_x_(________________xx_x_x_);
                sameAttachment = true;
            }
            __x_xx_x_x_x_x_x__x_x_(false);

            // The flag stays false until the end of the try below, so if FileInfo throws, the
            // editor never saves back to this file.
            _____x___xx_xxx_____x__ = false;
            // The extension is lower-cased and compared with one fixed value; every other
            // extension opens as plain text.
            if (Path.GetExtension(attachment.__x__xx_xx__x_x_xxx__xx).ToLower() == __xxxx___x_x_x___x___xxx("©ãñ", "¥â,Òhå"))
            {
                mediaType = ____x_______xx_x_xxx_xx_.Markdown;
            }
            else
            {
                mediaType = ____x_______xx_x_xxx_xx_.PlainText;
            }

            bool modeChanged = _x___xx__xxxxxx_xxxxxx._____xx_x__x__x_x___x != mediaType;
            _x___xx__xxxxxx_xxxxxx._____xx_x__x__x_x___x = mediaType;
            // The buffer's base directory is set to the file's parent directory.
            _x___xx__xxxxxx_xxxxxx.__x___x_x__xx_x_xxxxx
                (________________xx_x_x_, Directory.GetParent(attachment.__x__xx_xx__x_x_xxx__xx).FullName);
            // Content is null when the file cannot be read, and null then differs from any
            // non-null buffer text.
            string content = _x_x_xxx_xx___________x(attachment.__x__xx_xx__x_x_xxx__xx);

            // Reopening an unchanged file only clears; otherwise the panel is reset and the file
            // text replaces the buffer.
            if (sameAttachment && content == _x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(________________xx_x_x_))
            {
                ______x_x__x__x_xxx();
            }
            else
            {
                ______x_x__x__x_xxx();
                __x____x_x_x__x_x______.___xxx__x__x_x_x___x___();
                _x___xx__xxxxxx_xxxxxx._x___x_xx_xx___x__x_xx_(________________xx_x_x_, content);
            }

            // Owner id, type and attachment are stored before the path and mode handlers run,
            // because the path handler reads the attachment.
            ___xx_x_x__x__x_____x___ = attachment.___x____xxx___x_x____xxx;
            _xxxx__xxx_xx__x__xxx_ = attachment.__xxx_x__xxxxxx________x;
            __xxx___xx_xx_xx____x___ = attachment;
            __x__xx_xx___xxxx_x_x();
            if (modeChanged) _x__xxx___x___x_xxx_xx();

            __x____x_x_x__x_x______._x_xxxxxxx_xxxxxx_();

            // Read-only is set only when FileInfo reports it, so a writable file opens editable.
            _x___xx__xxxxxx_xxxxxx._xx_xxx____x_xxxxx_____ = false;
            try
            {
                FileInfo fi = new FileInfo(attachment.__x__xx_xx__x_x_xxx__xx);
                if (fi.IsReadOnly)
                {
                    _x___xx__xxxxxx_xxxxxx._xx_xxx____x_xxxxx_____ = true;
                }

                _____x___xx_xxx_____x__ = true;
            }
            catch (Exception e)
            {
                // The failure is logged with the path and exception under code 1743, and the load
                // flag stays false.
                ___xxxx_xxxx_x______xxxx.__xxxx__x__xxxxx__xxx
                (
                    _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx
                    (
                        __xxxx___x_x_x___x___xxx("", "½-¹$\u0083¶¬e") + attachment.__x__xx_xx__x_x_xxx__xx + __xxxx___x_x_x___x___xxx(",=", "\u0008\u009F¥È'ÃòÓ\\uUé³cr") + e
                    ),
                    1743
                );
            }
        }

        /// <summary>
        /// Reads the whole file as UTF-8. Any exception, a missing file included, becomes null
        /// instead of propagating.
        /// </summary>
        private string _x_x_xxx_xx___________x(string path)
        {
            try
            {
                using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

		/// <summary>
		/// Overwrites path with content. An existing read-only file is left alone: a message naming
		/// the file is shown and the method returns. If the read-only check itself throws, the
		/// error is logged under 1771 and the write is still attempted.
		/// </summary>
		private void __x__x___x_x_xxx_xx___x(string path, string content)
	    {
            if (File.Exists(path))
            {
                try
                {
                    var fileInfo = new FileInfo(path);
                    if (fileInfo.IsReadOnly == true)
                    {
                        __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__
                        (
                            WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                                __xxxx___x_x_x___x___xxx("*\u0004\u000Fëù¼ÜÒÕÁÇèª¾½½", "\u0008v9·*}v+a\u0005ä5"), 0, false),
                            WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(
                                __xxxx___x_x_x___x___xxx("ÕòÊß××´\u0091§°«Í¸\u0094\u0099dH`yeeC]]", "AÕý\u00816a©."),
                                new string[] { Path.GetFileName(path) })
                        );
                        return;
                    }
                }
                catch (Exception e)
                {
                    ___xxxx_xxxx_x______xxxx.__xxxx__x__xxxxx__xxx
                    (
                        _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx
                        (
                            __xxxx___x_x_x___x___xxx("oI[Z69=4\u000CI\u0017\u0012\nñåýý\u0081ÚÊ×Ùé¤¼µ\u0099Ç\u009D\u0081\u009Dpn2vF\u0007", "") +
                            path + __xxxx___x_x_x___x___xxx("ÖÓ", "t\u0017Æ\u009A$(h)}") + e
                        ),
                        1771
                    );
                }
            }

            try
            {
                // append false replaces the whole file, and UTF8Encoding(true) writes a byte order
                // mark at its start.
                using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(true)))
                {
                    sw.Write(content);
                }
            }
            catch (Exception e)
            {
                // Write failures are logged under 1782 and not rethrown, so the caller sees no
                // error.
                ___xxxx_xxxx_x______xxxx._x_xxx_xx__x__x____x___x
                (
                    _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx
                    (
                        __xxxx___x_x_x___x___xxx("_ANBPXc>>x,\u0007\u001B\u0011[öæ°", "öË\u0083Ò¢¸!") +
                        path + __xxxx___x_x_x___x___xxx("46\u0002LHT[58:5\u000FRO", "¨´¬\n\u00AD\u0017%ð\u0018,") + e
                    ), 1782
                );
            }
        }

	    /// <summary>
	    /// Loads the note of a model owner and returns whether the loaded text has non-whitespace
	    /// content. Any failure is logged, the organizer is marked read-only, and the exception is
	    /// rethrown.
	    /// </summary>
	    internal bool _xxxx_x_____x_x__xx_x___(
            Guid ownerId, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x ownerType, 
            bool keepCurrent = false)
        {
            // Reset uses Guid.Empty to mean no owner, so it is refused as a load target.
            if (ownerId == Guid.Empty)
            {
                throw new Exception(__xxxx___x_x_x___x___xxx("", "NòéFO,\u0090[Ý9"));
            }

            _x_xx_______x__x__x();
            _x___xx__xxxxxx_xxxxxx._xx_xxx____x_xxxxx_____ = false;

            bool sameOwner = false;
            // For the same owner, with a body write in progress or keepCurrent set, the buffer is
            // kept with no flush or reload, and the result reflects its current text.
            if (___xx_x_x__x__x_____x___ == ownerId)
            {
                _x___xx__xxxxxx_xxxxxx._xxxx___x__xxxx_xxx_x_(________________xx_x_x_);
                if (__xx_x___x___xxx_xxxx | keepCurrent)
                    return !string.IsNullOrWhiteSpace(_x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(________________xx_x_x_));
                sameOwner = true;
            }
            // The flush runs while the fields still describe the previous owner.
            __x_xx_x_x_x_x_x__x_x_(false);

            _____x___xx_xxx_____x__ = false;

            bool modeChanged =
                _x___xx__xxxxxx_xxxxxx._____xx_x__x__x_x___x != ____x_______xx_x_xxx_xx_.Markdown;
            try
            {
                // The timestamp is renewed only when the owner really changes, so reloading the
                // same owner keeps it.
                if (___xx_x_x__x__x_____x___ != ownerId)
                {
					___xx_x_x__x__x_____x___ = ownerId;
                    _x__xx_xx_x__x______xx__ = DateTime.UtcNow;
                }
				_xxxx__xxx_xx__x__xxx_ = ownerType;
                __xxx___xx_xx_xx____x___ = null;

                string content, title;
                bool contentChanged;
                DateTime modified;
                // title and modified are filled in by the model but not used here.
                content = ((_x_x_xx__x_____xxx_xx_) __xxx_xxxxxx_x__x_xxxx_x)._x_x_xxx______xxx_x_x__x(ownerId, ownerType, out title, out modified, true);

                _x___xx__xxxxxx_xxxxxx._____xx_x__x__x_x___x = ____x_______xx_x_xxx_xx_.Markdown;
				_x___xx__xxxxxx_xxxxxx.__x___x_x__xx_x_xxxxx
                    (________________xx_x_x_, __xxx_xxxxxx_x__x_xxxx_x._x_xx____x__x_xxx_xx_x(ownerId));

                __x____x_x_x__x_x______._x___x_______x_x_x_xxx__(ownerId, ownerType);
                // For the same owner with identical text, the buffer is kept; otherwise the panel
                // is reset and the text replaced. contentChanged records which case applied, for
                // the call below.
                if (sameOwner && content == _x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(________________xx_x_x_))
                {
                    contentChanged = false;
                    ______x_x__x__x_xxx();
                    __x____x_x_x__x_x______._x_xxxxxxx_xxxxxx_();
                }
                else
                {
                    contentChanged = true;
                    ______x_x__x__x_xxx();
                    __x____x_x_x__x_x______.___xxx__x__x_x_x___x___();
                    _x___xx__xxxxxx_xxxxxx._x___x_xx_xx___x__x_xx_(________________xx_x_x_, content);
                }

                __x____x_x_x__x_x______.___xxxx_x_x__xxx_xx_x(ownerId, ownerType, false);
                __x____x_x_x__x_x______._x__x__x_x___xxx_xxx_x__(ownerId, ownerType);
                __x____x_x_x__x_x______._xxxxx___x__xxx__xx_(ownerId, ownerType, sameOwner, true);

                __x__xx_xx___xxxx_x_x();
                if (modeChanged) _x__xxx___x___x_xxx_xx();
                // Only a real change of text triggers this call with false.
                if (contentChanged) _xxx_xx_x____xxx_xx__x__(false);

                // The flag is set before the reference rewrite, so saving stays enabled even if
                // that step throws and the catch rethrows.
                _____x___xx_xxx_____x__ = true;

                // The organizer's read-only flag is the inverse of the model's check.
                ___xxx_xxx_xxx_x_xx_x_x_.____x_x__xxxxxx__xx_x._xx_xxx____x_xxxxx_____
                    = !((_x_x_xx__x_____xxx_xx_) __xxx_xxxxxx_x__x_xxxx_x)._x__x__xxx_x___x__x___x();

                __x__xxx_xx_x__________x();

                return !string.IsNullOrWhiteSpace(content);
            }
            catch (Exception e)
            {
                ___xxxx_xxxx_x______xxxx._x_xxx_xx__x__x____x___x
                (
                    _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx
                    (
                        __xxxx___x_x_x___x___xxx("\n23\r\r\u000BV\të«þöÁÃ\u008E\u0098\u009C°¯¥¬¶\u0088\u008AÔ\u0089fkuwqJT\u0014V--5{~\u0016\r\u0005\u0013ïï¯òô×ÊÐÕ¥£àõ\u0099\u009B\u0089\u0094\u0088tna{&\u0003", "Ô\u00AD\u009E+Sû")
                        + e.Message
                    ), 1862
                );
                // On failure, the organizer is read-only and the exception continues to the
                // caller.
                ___xxx_xxx_xxx_x_xx_x_x_.____x_x__xxxxxx__xx_x._xx_xxx____x_xxxxx_____ = true;
                throw;
            }
        }

        /// <summary>
        /// Each match of the static pattern has its group 2 value collected and is rebuilt from
        /// groups 1, 2 and 3, with a fixed string inserted after group 1.
        /// </summary>
        private void __x__xxx_xx_x__________x()
        {
            string markdown =
				_x___xx__xxxxxx_xxxxxx._xxxxx_x_x_x_xxx__x_x(________________xx_x_x_);
            List<string> im = new List<string>();
            string updatedMarkdown =
                ____x____x_x___xx_x_xx_
                    .Replace(markdown, match =>
                    {
                        // The evaluator runs once per match in text order, so im holds the group 2
                        // values in that order, duplicates included.
                        im.Add(match.Groups[2].Value);
                        return match.Groups[1].Value + __xxxx___x_x_x___x___xxx("\"", "") + match.Groups[2].Value +
                               match.Groups[3].Value;
                    });
            // With no match, nothing is moved, saved or logged.
            if (im.Count > 0)
            {
                string sourcePath =
					__xxx_xxxxxx_x__x_xxxx_x._x_xx____x__x_xxx_xx_x(___xx_x_x__x__x_____x___);
                string destPath = Path.Combine(sourcePath,
                    WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x,
                    WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_);

                Directory.CreateDirectory(destPath);
                foreach (string v in im)
                {
                    // The source name joins the second folder part and the value with no
                    // separator. For value v and parts A and B, the source is sourcePath/A/(B+v)
                    // while the target is sourcePath/A/B/v.
                    string file = Path.Combine(sourcePath,
                        WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x,
                        WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__._xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_ + v);

                    if (File.Exists(file))
                    {
                        string destFile = Path.Combine(destPath, v);
                        // File.Move throws when the target file already exists; such an exception
                        // leaves this method and reaches the catch in _xxxx_x_____x_x__xx_x___.
                        File.Move(file, destFile);
                        __xx_________x__xx_xxx_(null,
                            new Ixlerio._____xx__xx_xxxxxx__x_xx.__xx__xx____xxx_xx_xxx(destFile));
                    }
                    else
                    {
                        // A missing file is only logged under 1895, and its reference in the text
                        // is still rewritten.
                        ___xxxx_xxxx_x______xxxx.__xxxx__x__xxxxx__xxx
                        (
                            _x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx
                            (
                                __xxxx___x_x_x___x___xxx(
                                                    "îÈÚÐÏã£¼¹¸\u0083Í\u0092\u0092oo1o~U\rZT6i68+\u000B\u0008S\u001Bõ¨",
                                                    ")<\u0082¸Êþº") + file
                            ), 1895
                        );
                    }
                }
				// The rewritten text replaces the buffer and is saved directly to the model,
				// without the write guard that the body save uses.
				_x___xx__xxxxxx_xxxxxx._x___x_xx_xx___x__x_xx_(________________xx_x_x_, updatedMarkdown);
                ((_x_x_xx__x_____xxx_xx_) __xxx_xxxxxx_x__x_xxxx_x).____x_xx_xx_xx__x__xxxx
                (
                    ___xx_x_x__x__x_____x___, _xxxx__xxx_xx__x__xxx_, updatedMarkdown, false,
                    WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_x_xxxxxxxxxxxx__.Editor
                );
                
                // The log message includes the count of collected references and is written under
                // code 1901.
                ___xxxx_xxxx_x______xxxx.__xxxx__x_x_x_xxx_x_x_x_
                (
                    WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx
                    (
                        __xxxx___x_x_x___x___xxx(
                                               "gGZXYd*<=@\u0001\u0007\r\u0019çª",
                                               "") +
                        im.Count +
                        __xxxx___x_x_x___x___xxx("ó·\u0088\u009B\u009F\u009A\u009Cfiw:HENQX7k;7@",
                                               "\u008E\n9\u0002") +
                        _xxx_xxx_x__xx_xxx_x
                    ), 1901
                );
            }
        }

	    /// <summary>
	    /// Passes the current owner to the panel; after a reset these are Guid.Empty and None.
	    /// </summary>
	    public void _xxx_x__xx____xxxxxxx_xx()
        {
            __x____x_x_x__x_x______._x__x__x_x___xxx_xxx_x__(___xx_x_x__x__x_____x___, _xxxx__xxx_xx__x__xxx_);
        }

	    /// <summary>
	    /// Acts only when the model flag is set. The third argument is true only when both of its
	    /// flags are true.
	    /// </summary>
	    public void ___x_xx_xx_x_xxxxx__xx_()
	    {
            if (__xx_x______xxx__x_xx_xx)
            {
                __x____x_x_x__x_x______.___xxxx_x_x__xxx_xx_x
                    (___xx_x_x__x__x_____x___, _xxxx__xxx_xx__x__xxx_, _xxxxxx_x___xxxx____x__ && _xx_x_x_x_x__xxxxx__xx_);
                __x____x_x_x__x_x______._xxxxx___x__xxx__xx_
                    (___xx_x_x__x__x_____x___, _xxxx__xxx_xx__x__xxx_, true, true);
            }
	    }
    }
}
