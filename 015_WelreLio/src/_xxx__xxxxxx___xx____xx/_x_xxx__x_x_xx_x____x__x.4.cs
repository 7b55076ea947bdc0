/*
 * Saves and loads the text, name and label of the item shown in a notes editor widget, either
 * through a service object when a flag field is set or by writing an external file on disk.
 * LoadNotes (items keyed by a GUID) and LoadExternalFile (file objects) reset editor state, choose
 * Markdown or plain text, and set the editor's base folder. Both replace the editor text only when
 * it differs from what is already shown. ClearNotes returns the widget to an empty Markdown state.
 * The current id, content type and external file live in shared fields, so UpdateAttachmentFolder
 * and OnEditorFormatChanged run after those fields change.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xwt;
using SkiaSharp;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._x_xxx__xx_xxx___;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using ThoughtContentType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_;
using NoteFormat = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___;
using AttachmentKind = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_;
using EditorFormat = Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x__x_xx_xxxxxx___x_;

namespace WelreLio._xxx__xxxxxx___xx____xx;

public partial class _x_xxx__x_x_xx_x____x__x : VBox, IIxlerioNotesEditor
{
    private void SaveNotes()
    {
        // Proceeds only when the helper's check on the notes control passes and no save is already
        // running; the second flag is the one raised around the service call below.
        if (_xxx__xxx____xx__xxxxxxx._xx_xxx__x_x___x_x_x__xx(____xxx__xx__xx___xx__x) && !_x_xx_xxxxx__x__xx_x__)
        {
            string notes = _xxx__xxx____xx__xxxxxxx._xx_xx____xx_x_______x(____xxx__xx__xx___xx__x);
            // Called with retrieveContent false after the text has already been captured, so the
            // text saved below is the one read on the previous line.
            _xxx__xxx____xx__xxxxxxx.___xxxx_x_x__x___xxx_x_x(____xxx__xx__xx___xx__x, retrieveContent: false);
            if (_____x__xx_x___xx_x_x__x)
            {
                // The flag stays raised only for the duration of the service call, and the finally
                // block lowers it even if the call throws. While it is raised, LoadNotes returns
                // early for the same id instead of replacing the editor content.
                _x_xx_xxxxx__x__xx_x__ = true;
                try
                {
                    ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._x___xx__x__x___x__xx___(___xxx_x_xxx_x_x___xxx__, _xxxx_x_x_xx_x__xxxxxx, notes, show: false, NoteFormat.Markdown);
                }
                finally
                {
                    _x_xx_xxxxx__x__xx_x__ = false;
                }
            }
            else
            {
                // Without the service flag, the text goes to the external file's path, and the
                // return skips the exception below.
                if (_xx___xxxxx_xx__x_xx___x != null)
                {
                    WriteFileText(_xx___xxxxx_xx__x_xx___x._x_xx_xx_x__xxxx__xxx___, notes);
                    return;
                }

                // Reached when neither the service nor an external file is available, so there is
                // nowhere to save.
                throw new Exception(_x___x_x_xx_____xx__xx_("ÌÚ¦¶", "ûÝÊÉ"));
            }
        }
    }

    private void SaveName()
    {
        // Names are saved only through the service and only when the name control's check passes.
        if (!_____x__xx_x___xx_x_x__x || !_xxx__xxx____xx__xxxxxxx._xx_xxx__x_x___x_x_x__xx(__x_xxx_xxx__x___xxx__))
        {
            return;
        }

        string newName = __xxx____x_xxx___xxx__x_._x_xxx_xx_xxx_x_x_x_xxxx();
        // A blank or whitespace-only name is not saved for any type except Link. Instead, the
        // current id and type are handed back to the helper with force false.
        if (newName.Trim().Length == 0 && _xxxx_x_x_xx_x__xxxxxx != ThoughtContentType.Link)
        {
            __xxx____x_xxx___xxx__x_._xx___x__xx_xx_xx_x__x_(___xxx_x_xxx_x_x___xxx__, _xxxx_x_x_xx_x__xxxxxx, force: false);
            return;
        }

        _xxx__xxx____xx__xxxxxxx.___xxxx_x_x__x___xxx_x_x(__x_xxx_xxx__x___xxx__, retrieveContent: false);
        if (_xxxx_x_x_xx_x__xxxxxx == ThoughtContentType.Note)
        {
            ServiceResults.__x_x_xx_x_x__x_xxxx_x_x thoughtInfo = ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).____x_x_xxxxxx____xx_(___xxx_x_xxx_x_x___xxx__);
            if (newName != thoughtInfo.Thought._xxx___x_x___x__x_xxxx_x)
            {
                string fullName = thoughtInfo.Thought.Name;
                // When the full name passes the static check, everything before the first
                // occurrence of the short name is kept as a prefix. For example, full name
                // "A/B/Item", short name "Item" and new name "New" give "A/B/New".
                if (____x__x__x___x_xx____xx._x_x___x_____xx___x__x__(fullName))
                {
                    newName = fullName.Substring(0, fullName.IndexOf(thoughtInfo.Thought._xxx___x_x___x__x_xxxx_x)) + newName;
                }

                // Both the old full name and the old short name are passed along with the new name
                // and the item's kind.
                _xxxxxx__x__xxxxxx_xxx__.___x__xxx__xxx_x_x_xxx(_x__x___xxx__x__x____x_, ___xxx_x_xxx_x_x___xxx__, thoughtInfo.Thought.Kind, newName, thoughtInfo.Thought.Name, thoughtInfo.Thought._xxx___x_x___x__x_xxxx_x);
                return;
            }
        }
        else
        {
            // Any type other than Note is looked up as a link with retrieveContent true and
            // renamed only when the name differs.
            ServiceResults._xx__x___x__x_xx__xxxxxx linkInfo = ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).____x_xx__x__xx____x_x_x(___xxx_x_xxx_x_x___xxx__, retrieveContent: true);
            if (newName != linkInfo.Link._xxx___x_x___x__x_xxxx_x)
            {
                ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).__x_x_xx_xx_xxxxxx___x(newName, ___xxx_x_xxx_x_x___xxx__);
            }
        }
    }

    private void SaveLabel()
    {
        // Labels follow the same guard as names: the service flag must be set and the label
        // control's check must pass.
        if (!_____x__xx_x___xx_x_x__x || !_xxx__xxx____xx__xxxxxxx._xx_xxx__x_x___x_x_x__xx(_x____xxx____xxx___xxxx_))
        {
            return;
        }

        string label = __xxx____x_xxx___xxx__x_.__x___x__x_x_____x_x_xx();
        _xxx__xxx____xx__xxxxxxx.___xxxx_x_x__x___xxx_x_x(_x____xxx____xxx___xxxx_, retrieveContent: false);
        // Only the Note type carries a label here. Any other type throws, and the current type is
        // appended to the message.
        if (_xxxx_x_x_xx_x__xxxxxx == ThoughtContentType.Note)
        {
            ServiceResults.__x_x_xx_x_x__x_xxxx_x_x thoughtInfo = ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).____x_x_xxxxxx____xx_(___xxx_x_xxx_x_x___xxx__);
            if (label != thoughtInfo.Thought.Label)
            {
                ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).___x_x_x_xx_x_________xx(label, ___xxx_x_xxx_x_x___xxx__);
            }
        }
        else
        {
            throw new Exception(_x___x_x_xx_____xx__xx_("vMES//o:<\u0006\u000E\u001EYóïáàðÇ\u008AßÝÉ£¿ô³\u0083\u0099\u0080\u0092\u0090&k{i\u0002G_Y\u00131$</\u0006\0\u001BV\týû÷£\u0080", "à/ÌH\u00A0Ù\u0001\"") + $"{_xxxx_x_x_xx_x__xxxxxx}");
        }
    }

    private void UpdateAttachmentFolder()
    {
        // With no external file, or a file whose attachment kind is Unknown, the property gets
        // both constants joined by a separator. Otherwise it gets only the second constant.
        if (_xx___xxxxx_xx__x_xx___x == null || _xx___xxxxx_xx__x_xx___x._x_xx__xxxxxx_x_xxx_xxx_ == AttachmentKind.Unknown)
        {
            _xxx___x_x____x____x_xx_._x__x_xxxxx__xxx = __x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxxx_xxx___xxxx__xx_x + _x___x_x_xx_____xx__xx_("\u001A", "Ô£\u000E®©&\u0099E") + __x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._x_x_xx_xx_xx__x___xxxx_;
            return;
        }

        _xxx___x_x____x____x_xx_._x__x_xxxxx__xxx = __x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._x_x_xx_xx_xx__x___xxxx_;
    }

    private void OnEditorFormatChanged()
    {
        // The helper call is marshalled onto the Xwt application thread, so this method may be
        // invoked from any thread.
        Xwt.Application.ExecuteOnApplicationThread(delegate
        {
            _xx_xxx____xxxxx_xxx__xx._xx_x____xxx_xx__xx(true);
        }, true);
        // The property becomes true exactly when the editor format is PlainText.
        _xxx___x_x____x____x_xx_._xxx__x_xxxxxx__x_xxx__ = _xxx__xxx____xx__xxxxxxx.___x_xxxxxxx_x_xx___x_xx == EditorFormat.PlainText;
    }

    public void _x_x_x____xxxxxx__x_x_()
    {
        // Passes null, two empty rectangles and zero. The load paths call this before the editor
        // content is kept or replaced.
        _xxx___x_x____x____x_xx_.__x_xxxxxxx____xx_xx_x(null, SKRect.Empty, SKRect.Empty, 0f);
    }

    internal void ClearNotes()
    {
        ____xx____xxxx____xx___x();
        _x_xxxx_x__xxx___xx___(optimistic: false);
        _x_x_x____xxxxxx__x_x_();
        __xxx____x_xxx___xxx__x_._xx_x_xx_x____xx_x_x___();
        // Whether the format changed is captured before the reset to Markdown, so
        // OnEditorFormatChanged runs only on a real switch.
        bool formatChanged = _xxx__xxx____xx__xxxxxxx.___x_xxxxxxx_x_xx___x_xx != EditorFormat.Markdown;
        _xxx__xxx____xx__xxxxxxx.___x_xxxxxxx_x_xx___x_xx = EditorFormat.Markdown;
        // With the id reset to Guid.Empty, the next LoadNotes for any real id takes the new-item
        // path.
        ___xxx_x_xxx_x_x___xxx__ = Guid.Empty;
        _xxxx_x_x_xx_x__xxxxxx = ThoughtContentType.Unknown;
        _xx___xxxxx_xx__x_xx___x = null;
        // Runs after the file field is nulled, so the first branch of UpdateAttachmentFolder is
        // taken.
        UpdateAttachmentFolder();
        if (formatChanged)
        {
            OnEditorFormatChanged();
        }
    }

    internal void ShowReadOnlyText(string text)
    {
        // Clearing first leaves the id empty and the type Unknown, so the saves that check the
        // type or service flag have no item to write to.
        ClearNotes();
        _xxx__xxx____xx__xxxxxxx._x_x_xxxxx______x_xxxxxx(____xxx__xx__xx___xx__x, text);
        _xxx__xxx____xx__xxxxxxx._xx_x__x_xxxx_x_xx_x_x_ = true;
    }

    internal void LoadExternalFile(_x__xx_x_x_xx_x_x____xxx file)
    {
        ____xx____xxxx____xx___x();
        bool sameFile = false;
        EditorFormat format;
        // A matching key on the current external file marks this as the same file. The change
        // check runs, and the content comparison below may then keep the editor text. A null
        // current file makes the left side null.
        if (_xx___xxxxx_xx__x_xx___x?._xx____x__x__x____x__x_ == file._xx____x__x__x____x__x_)
        {
            _xxx__xxx____xx__xxxxxxx._xx_xxx__x_x___x_x_x__xx(____xxx__xx__xx___xx__x);
            sameFile = true;
        }

        _x_xxxx_x__xxx___xx___(optimistic: false);
        // The field stays false until the load finishes, and it stays false if the read-only probe
        // below fails.
        ____x_xxxx_xxxxx_xx_x__ = false;
        // The extension is lower-cased, so the comparison ignores case; any other extension loads
        // as plain text.
        if (Path.GetExtension(file._x_xx_xx_x__xxxx__xxx___).ToLower() == _x___x_x_xx_____xx__xx_("\u000EJJ", "+®ÝhØNl\u0090Ý8\u007FÍ"))
        {
            format = EditorFormat.Markdown;
        }
        else
        {
            format = EditorFormat.PlainText;
        }

        bool formatChanged = _xxx__xxx____xx__xxxxxxx.___x_xxxxxxx_x_xx___x_xx != format;
        _xxx__xxx____xx__xxxxxxx.___x_xxxxxxx_x_xx___x_xx = format;
        // The base folder is the file's parent directory.
        _xxx__xxx____xx__xxxxxxx.__x_x__x_x__x_x_x___xx_x(____xxx__xx__xx___xx__x, Directory.GetParent(file._x_xx_xx_x__xxxx__xxx___).FullName);
        string content = ReadFileText(file._x_xx_xx_x__xxxx__xxx___);
        // When the same file is reloaded with identical text, the editor content is left in place
        // and only the helper reset runs.
        if (sameFile && content == _xxx__xxx____xx__xxxxxxx._xx_xx____xx_x_______x(____xxx__xx__xx___xx__x))
        {
            _x_x_x____xxxxxx__x_x_();
        }
        else
        {
            _x_x_x____xxxxxx__x_x_();
            __xxx____x_xxx___xxx__x_._xx_x_xx_x____xx_x_x___();
            _xxx__xxx____xx__xxxxxxx._x_x_xxxxx______x_xxxxxx(____xxx__xx__xx___xx__x, content);
        }

        // The fields are set after the content, and before UpdateAttachmentFolder, which reads the
        // new file's attachment kind.
        ___xxx_x_xxx_x_x___xxx__ = file.___xxxx___xxx___xxxx__;
        _xxxx_x_x_xx_x__xxxxxx = file._xx_xxxxx___xx_xx__x_x_;
        _xx___xxxxx_xx__x_xx___x = file;
        UpdateAttachmentFolder();
        if (formatChanged)
        {
            OnEditorFormatChanged();
        }

        __xxx____x_xxx___xxx__x_.__xx_x_xx__x__xxxxx___x_();
        // The flag is cleared first and raised only if the file is marked read-only on disk.
        _xxx__xxx____xx__xxxxxxx._xx_x__x_xxxx_x_xx_x_x_ = false;
        try
        {
            if (new FileInfo(file._x_xx_xx_x__xxxx__xxx___).IsReadOnly)
            {
                _xxx__xxx____xx__xxxxxxx._xx_x__x_xxxx_x_xx_x_x_ = true;
            }

            ____x_xxxx_xxxxx_xx_x__ = true;
        }
        catch (Exception ex)
        {
            // A failure while probing the file is logged with its path and exception and is not
            // rethrown.
            ___xxxx__xx_x___x__x_x.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_x_xx_____xx__xx_("°\u0084gnbmIH@\u0015[&>%11\u0001M\u0006\u001Eãí½øðÉÕ\u0093Éµ©»³ý\u008B\u008DÒ", "<)Ü³.@Y\u000E]") + file._x_xx_xx_x__xxxx__xxx___ + _x___x_x_xx_____xx__xx_("8)", "Èý\r.\u0097h") + ex));
        }
    }

    private string ReadFileText(string path)
    {
        try
        {
            using StreamReader streamReader = new StreamReader(path, Encoding.UTF8);
            // Reads the whole file as UTF-8. Any exception yields null instead of propagating, so
            // callers get null for a missing or unreadable file.
            return streamReader.ReadToEnd();
        }
        catch (Exception)
        {
            return null;
        }
    }

    private void WriteFileText(string path, string content)
    {
        bool? isReadOnly = null;
        if (File.Exists(path))
        {
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                isReadOnly = fileInfo.IsReadOnly;
                // An existing read-only file is not written. A message naming the file is shown
                // and the method returns.
                if (isReadOnly == true)
                {
                    __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._x_x_x_xx_x__xxxxxxxx_xx(_xx___x_xx__x__xx_xxxxx_.GetText(_x___x_x_xx_____xx__xx_("\u00068#7-H(\u0006\tíûÄþêÉÉ", "ÑÆ7sù\u0092"), 0, false), _xx___x_xx__x__xx_xxxxx_.GetText(_x___x_x_xx_____xx__xx_("äÌæì\u007fåáç©", "[Q\u001Fø\u0084¯d"), Path.GetFileName(path)));
                    return;
                }
            }
            catch (Exception ex)
            {
                // If the file's attributes can't be read, the failure is logged and the write
                // below is still attempted.
                ___xxxx__xx_x___x__x_x.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_x_xx_____xx__xx_("\u0088Øé¿éÈó", "éßkçõ´\u001E") + path + _x___x_x_xx_____xx__xx_("\u0095\u0096", "íÐY¸") + $"{ex}"));
            }
        }

        try
        {
            using StreamWriter streamWriter = new StreamWriter(path, append: false, new UTF8Encoding(encoderShouldEmitUTF8Identifier: true));
            streamWriter.Write(content);
        }
        catch (Exception ex)
        {
            // Write failures are logged, not thrown, so SaveNotes returns normally even when
            // nothing was written.
            ___xxxx__xx_x___x__x_x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_x_xx_____xx__xx_("±îб÷ýÖÌ\u009f\u009eã×­ÌÑä", "ô̳ÜÚúÛ¾¾²") + path + _x___x_x_xx_____xx__xx_("37\u0001MWUX4?;6\u000E]N", "û°") + $"{ex}"));
        }
    }

    internal bool LoadNotes(Guid thoughtId, ThoughtContentType contentType, bool force = false)
    {
        // An empty id is rejected, because Guid.Empty is the value ClearNotes uses to mean no
        // item.
        if (thoughtId == Guid.Empty)
        {
            throw new Exception(_x___x_x_xx_____xx__xx_("ZAI@ZHc&>9;F\u0003\u001B\u000Fçú°ññ×\u008CôÏ¨¬á\u0093°\u0094\u009F\u008BÙ,(lwqH\u000B~V!#\u000B8,\u0017\u0013YQ_ïãçïÇÈÔ", "Ê@3Ú\té"));
        }

        ____xx____xxxx____xx___x();
        _xxx__xxx____xx__xxxxxxx._xx_x__x_xxxx_x_xx_x_x_ = false;
        bool sameThought = false;
        if (___xxx_x_xxx_x_x___xxx__ == thoughtId)
        {
            _xxx__xxx____xx__xxxxxxx._xx_xxx__x_x___x_x_x__xx(____xxx__xx__xx___xx__x);
            // For the same id, if a save is running or force is set, nothing is reloaded. The
            // result then only says whether the current editor text is non-blank.
            if (_x_xx_xxxxx__x__xx_x__ || force)
            {
                return !string.IsNullOrWhiteSpace(_xxx__xxx____xx__xxxxxxx._xx_xx____xx_x_______x(____xxx__xx__xx___xx__x));
            }

            sameThought = true;
        }

        _x_xxxx_x__xxx___xx___(optimistic: false);
        ____x_xxxx_xxxxx_xx_x__ = false;
        bool formatChanged = _xxx__xxx____xx__xxxxxxx.___x_xxxxxxx_x_xx___x_xx != EditorFormat.Markdown;
        try
        {
            // The timestamp is refreshed only when the id changes, so reloading the same item
            // keeps it.
            if (___xxx_x_xxx_x_x___xxx__ != thoughtId)
            {
                ___xxx_x_xxx_x_x___xxx__ = thoughtId;
                _x_____xx_xx_xxxxxx_x___ = DateTime.UtcNow;
            }

            _xxxx_x_x_xx_x__xxxxxx = contentType;
            _xx___xxxxx_xx__x_xx___x = null;
            // The content is requested as Markdown, and the editor format is set to Markdown below
            // whatever the previous format was.
            string notes = ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._x___x_x____xxx_xxxxxx__(thoughtId, contentType, out string _, out DateTime _, returnMarkdown: true);
            _xxx__xxx____xx__xxxxxxx.___x_xxxxxxx_x_xx___x_xx = EditorFormat.Markdown;
            _xxx__xxx____xx__xxxxxxx.__x_x__x_x__x_x_x___xx_x(____xxx__xx__xx___xx__x, _x__x___xxx__x__x____x_.__xx__xxxx___x_x_x_x_xx_(thoughtId));
            __xxx____x_xxx___xxx__x_._x_xx__xxx_x_xx__(thoughtId, contentType);
            bool contentReplaced;
            // The same item with identical text keeps the editor content; otherwise the editor is
            // reset and refilled.
            if (sameThought && notes == _xxx__xxx____xx__xxxxxxx._xx_xx____xx_x_______x(____xxx__xx__xx___xx__x))
            {
                contentReplaced = false;
                _x_x_x____xxxxxx__x_x_();
                __xxx____x_xxx___xxx__x_.__xx_x_xx__x__xxxxx___x_();
            }
            else
            {
                contentReplaced = true;
                _x_x_x____xxxxxx__x_x_();
                __xxx____x_xxx___xxx__x_._xx_x_xx_x____xx_x_x___();
                _xxx__xxx____xx__xxxxxxx._x_x_xxxxx______x_xxxxxx(____xxx__xx__xx___xx__x, notes);
            }

            __xxx____x_xxx___xxx__x_._xx___x__xx_xx_xx_x__x_(thoughtId, contentType, force: false);
            __xxx____x_xxx___xxx__x_._xx_xxxxx_xx___xxxxx(thoughtId, contentType);
            // forceSave is true only when the same item is being reloaded.
            __xxx____x_xxx___xxx__x_.____x__x__xx__x_xxx_xxx(thoughtId, contentType, forceSave: sameThought, numHasReadContentFromFile: true);
            UpdateAttachmentFolder();
            if (formatChanged)
            {
                OnEditorFormatChanged();
            }

            // The call below runs only when the editor text was actually replaced.
            if (contentReplaced)
            {
                _xxx__xx_xxx_xx_x___xx_(force: false);
            }

            ____x_xxxx_xxxxx_xx_x__ = true;
            // The property is set to the negation of the service query.
            _xxx___x_x____x____x_xx_.___x_x_x_x_x_xxx__xxx_xx._xx_x__x_xxxx_x_xx_x_x_ = !((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._xxx___x_xxx__x_xx____x();
            MovePastedImages();
            // True when the loaded text has non-whitespace content. For example, "  \n" returns
            // false.
            return !string.IsNullOrWhiteSpace(notes);
        }
        catch (Exception ex)
        {
            ___xxxx__xx_x___x__x_x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_x_xx_____xx__xx_("áÏÜÐ¦®ñ¬°Æ\u0081\u009B\u009Ag*<8lCY@R,.p%;\u0004\u0008\u001C\u0014íñ¯ûòÀÎ\u009E\u0099³¦¸¼²\u0084Ê\u0095\u0091sflyyG\u0004\u0011}G%($/\u000B\u0006\u001EM^", "\u00ADl\u0014y±-¥PRµÒ£ØC") + ex.Message));
            _xxx___x_x____x____x_xx_.___x_x_x_x_x_xxx__xxx_xx._xx_x__x_xxxx_x_xx_x_x_ = true;
            throw;
        }
    }

    private void MovePastedImages()
    {
        string notes = _xxx__xxx____xx__xxxxxxx._xx_xx____xx_x_______x(____xxx__xx__xx___xx__x);
        List<string> imageNames = new List<string>();
        // For each regex match, group 2 is recorded as an image name. The match is rebuilt as
        // group 1, a fixed string, group 2 and group 3.
        string updatedNotes = __xx_xxxxxx__xxx__xxxx__.Replace(notes, (Match match) =>
        {
            imageNames.Add(match.Groups[2].Value);
            return match.Groups[1].Value + _x___x_x_xx_____xx__xx_("í", "") + match.Groups[2].Value + match.Groups[3].Value;
        });
        // With no matches, no files are moved and neither the editor nor the service is touched.
        if (imageNames.Count <= 0)
        {
            return;
        }

        string thoughtFolder = _x__x___xxx__x__x____x_.__xx__xxxx___x_x_x_x_xx_(___xxx_x_xxx_x_x___xxx__);
        string imageFolder = Path.Combine(thoughtFolder, __x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxxx_xxx___xxxx__xx_x, __x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._x_x_xx_xx_xx__x___xxxx_);
        Directory.CreateDirectory(imageFolder);
        foreach (string item in imageNames)
        {
            // The source is the second constant prefixed to the name, inside the first-constant
            // folder; the destination is inside the combined subfolder. With constants A and B and
            // name "x.png", thoughtFolder/A/Bx.png moves to thoughtFolder/A/B/x.png.
            string source = Path.Combine(thoughtFolder, __x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxxx_xxx___xxxx__xx_x, __x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._x_x_xx_xx_xx__x___xxxx_ + item);
            if (File.Exists(source))
            {
                string destination = Path.Combine(imageFolder, item);
                File.Move(source, destination);
                _xx______x_xxx_x_xx_x___(null, new _xxxx___x_xx_xx___xxx(destination));
            }
            else
            {
                // A missing source is logged and skipped, but its reference was already rewritten
                // in updatedNotes.
                ___xxxx__xx_x___x__x_x.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_x_xx_____xx__xx_("¯äÕø", ",õçÔ´·rØ\u009Eß\u0087t") + source));
            }
        }

        // The rewritten text replaces the editor content and is saved through the service as
        // Markdown. The log line reports how many references matched.
        _xxx__xxx____xx__xxxxxxx._x_x_xxxxx______x_xxxxxx(____xxx__xx__xx___xx__x, updatedNotes);
        ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_)._x___xx__x__x___x__xx___(___xxx_x_xxx_x_x___xxx__, _xxxx_x_x_xx_x__xxxxxx, updatedNotes, show: false, NoteFormat.Markdown);
        ___xxxx__xx_x___x__x_x.__xx_x_x_x_xx_xx____x__(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_x_xx_____xx__xx_("ÿò·¾", "ÝÎÒÛ") + $"{imageNames.Count}" + _x___x_x_xx_____xx__xx_("×àßÀ\u008b¨¨²", "\u0080pfíÎb") + $"{_x__xxxx__x_x_xx_xxx_xx_}"));
    }

    public void ____xx_x_____x_xxx__xx()
    {
        // Passes the current id and type to the helper.
        __xxx____x_xxx___xxx__x_._xx_xxxxx_xx___xxxxx(___xxx_x_xxx_x_x___xxx__, _xxxx_x_x_xx_x__xxxxxx);
    }

    public void __xx__xx_xx__x_xxx_____x()
    {
        // Runs only in service mode. The force argument is true only when both fields are true,
        // and forceSave is always true.
        if (_____x__xx_x___xx_x_x__x)
        {
            __xxx____x_xxx___xxx__x_._xx___x__xx_xx_xx_x__x_(___xxx_x_xxx_x_x___xxx__, _xxxx_x_x_xx_x__xxxxxx, _x____x_xxx_x____x___x__ && ____x_x_x__x__x_x___xx_x);
            __xxx____x_xxx___xxx__x_.____x__x__xx__x_xxx_xxx(___xxx_x_xxx_x_x___xxx__, _xxxx_x_x_xx_x__xxxxxx, forceSave: true, numHasReadContentFromFile: true);
        }
    }
}
