/*
 * Loads a note into this editor from one of two sources and writes edits back to the same source.
 * One source is a store item, identified by a Guid and a kind. The other is a file on disk. Both
 * load paths and the reset path run the same steps in the same order: release the current state,
 * set _xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x and ___x_xx___xxxx_xxxxx_x_x, refresh the
 * path property, and refresh the title when the text type changes. The commit methods read those
 * three fields to decide where edited note text, names and labels go. ___x__x_x_xxxx__x_x___ is
 * set while a store save runs and __x_xxxxx__xxxxx__xxx__x marks the last item switch; together
 * they keep saves and view snapshots away from a load in progress.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using WelreLio._xxxxx___xx_________x_x_x;
using WelreLio.__xxxxxxx__xx____xx;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxxxx_x___x;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x._xx_x_xx____xx_x_x_xx_x_;
using Ixlerio._x____x__xxx__xx_xxxx__;
using Ixlerio._xxxx_x_xx___x___x_xxxxx;
using Ixlerio._xxxx______x_xxxx_x_xxx;
using Ixlerio._xx__xx__x___x___x_x_x;
using Ixlerio._xx_xxxxxxxx__xxxx___xx;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______;

public partial class ____x_xx__xx____x__xxxx_ : VBox, IIxlerioNotesEditor
{
    /// <summary>
    /// Writes the note text back only when the editor's test for the note field passes. Store items
    /// are saved through ____x___x_x__xx___xx_x__. File notes are written to their path. If neither
    /// applies, the method throws.
    /// </summary>
    private void __xxxxxx_xx___xx_xx___xx()
    {
        // ___x__x_x_xxxx__x_x___ is true only while the store save below runs, so a call that
        // arrives during that save is skipped rather than saved a second time.
        if (_x________xx_x_xxx____x._xx_xxx___xxxx___xx___xx(__x__xx__x____x_xx___x_x) && !___x__x_x_xxxx__x_x___)
        {
            var noteText = _x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(__x__xx__x____x_xx___x_x);
            // The field is reset with false before the save or write, so a save that throws is not
            // retried by the next call to this method.
            _x________xx_x_xxx____x._x___xxx___xx__xxx__x_(__x__xx__x____x_xx___x_x, false);
            if (__x_xx_xxx_xxx_x___xxx_x)
            {
                ___x__x_x_xxxx__x_x___ = true;
                // The finally block lowers the flag even when the store save throws; without it
                // every later commit and same-item load would be skipped.
                try
                {
                    ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).___xx_x___x_xx_xxxx_____(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x, noteText, false, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.___xx_x_xx______x_______);
                }
                finally
                {
                    ___x__x_x_xxxx__x_x___ = false;
                }
            }
            else if (___x_xx___xxxx_xxxxx_x_x != null)
            {
                // The file branch is used only when __x_xx_xxx_xxx_x___xxx_x is false and a note
                // file is open; the write honours the file's read-only attribute.
                _xxxx_x___x__x_xxxx_xxx(___x_xx___xxxx_xxxxx_x_x._xxxxx_x___xxxxx_xx_xxxx, noteText);
            }
            else
            {
                // Reached when the field needs saving but there is neither a store item nor an
                // open file.
                throw new System.Exception(_xxx_x__xx_xx__xxxxx_x_("û¨¼§£Á\u008C\u0080\u0095\u0088hi}n\u0001[GYH(/r7\u0005\u0011\u000B\u0007\\áï±üöÔÙÍ", "\uE212\uE21B\uE213\uE208"));
            }
        }
    }

    /// <summary>
    /// Commits the edited name. A blank name is reverted instead of saved, except for one kind.
    /// </summary>
    private void _x_x___x_xx_xxx_xxx_x__x()
    {
        if (__x_xx_xxx_xxx_x___xxx_x && _x________xx_x_xxx____x._xx_xxx___xxxx___xx___xx(_x_x_____xxxxx___xx___x_))
        {
            var nameText = _xx_x_x_x____xxxx_xx_x_._______xxx_x__x__xx_xx_();
            // Whitespace-only names are rejected for every kind except __xxx__x_xx_xx___xx. The
            // control reloads the stored value without saving, and the field's flag is left as it
            // was.
            if (nameText.Trim().Length == 0 && _xxxxxxx_____x_xxxx____x != WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.__xxx__x_xx_xx___xx)
            {
                _xx_x_x_x____xxxx_xx_x_._____xx_x__x_x_xxxxx___(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x, needSave: false);
                return;
            }
            // The flag is reset only once the text is going to be used.
            _x________xx_x_xxx____x._x___xxx___xx__xxx__x_(_x_x_____xxxxx___xx___x_, false);
            // Only the __xxx_xxxxx____xx_x_x kind goes through the thought record; every other
            // kind goes through the link record.
            if (_xxxxxxx_____x_xxxx____x == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.__xxx_xxxxx____xx_x_x)
            {
                var thought = ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__xxx__x____x__xx_xx___x(_xxxxxx__xx_xx__x_____);
                // The edit is compared with __xxxxx_____x_x_x_x__x_ and not with Name, so an
                // unchanged entry is not renamed.
                if (nameText != thought.Thought.__xxxxx_____x_x_x_x__x_)
                {
                    var name = thought.Thought.Name;
                    // When the predicate accepts the full Name, the part of Name before the first
                    // occurrence of __xxxxx_____x_x_x_x__x_ is kept as a prefix. Example: Name
                    // "a/b", old value "b", edit "c" gives "a/c".
                    if (WelreLio.__xxxxxx_x_x___x_xx___x._x_x_xx__xxxx___xx__xx__._xxx_x___x_x___xx_xxx_xx(name))
                    {
                        nameText = name.Substring(0, name.IndexOf(thought.Thought.__xxxxx_____x_x_x_x__x_)) + nameText;
                    }
                    // The new name is passed together with the old Name and the old value, so the
                    // static method receives both the before and after state.
                    _x_x_xx__x___x__xxxx_._xxxx__x____xxx_x_xx_x_x(____x___x_x__xx___xx_x__, _xxxxxx__xx_xx__x_____, thought.Thought.Kind, nameText, thought.Thought.Name, thought.Thought.__xxxxx_____x_x_x_x__x_);
                    return;
                }
            }
            else
            {
                // The second argument is true here and in no other call shown. A rename is sent
                // only when the link's value differs from the edit.
                var link = ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._x_x__xxx____x_x_xxxx_xx(_xxxxxx__xx_xx__x_____, true);
                if (nameText != link.Link.__xxxxx_____x_x_x_x__x_)
                {
                    ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._____xx_xxxx_xx__x__xxxx(nameText, _xxxxxx__xx_xx__x_____);
                }
            }
        }
    }

    /// <summary>
    /// Commits the edited label. Only items of kind __xxx_xxxxx____xx_x_x have one.
    /// </summary>
    private void __xx__xxx_xxxx_xx___xxx()
    {
        if (__x_xx_xxx_xxx_x___xxx_x && _x________xx_x_xxx____x._xx_xxx___xxxx___xx___xx(_xx__x_x__x__x_x_xxx__x_))
        {
            var labelText = _xx_x_x_x____xxxx_xx_x_.__xxx_xx_xxx_x______x__x();
            _x________xx_x_xxx____x._x___xxx___xx__xxx__x_(_xx__x_x__x__x_x_xxx__x_, false);
            if (_xxxxxxx_____x_xxxx____x == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.__xxx_xxxxx____xx_x_x)
            {
                var thought = ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__xxx__x____x__xx_xx___x(_xxxxxx__xx_xx__x_____);
                // The label is written only when it differs from the stored thought label.
                if (labelText != thought.Thought.Label)
                {
                    ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._x__xxx_xx__xxxxxx____(labelText, _xxxxxx__xx_xx__x_____);
                }
            }
            else
            {
                // Any other kind reaching this point is an error. The current kind is appended to
                // the decoded message.
                throw new System.Exception(_xxx_x__xx_xx__xxxxx_x_("" + unchecked((char)57900) + unchecked((char)57887) + unchecked((char)57877) + unchecked((char)57884) + unchecked((char)57877) + unchecked((char)57887) + unchecked((char)57876) + unchecked((char)57873) + unchecked((char)57832) + unchecked((char)57857) + unchecked((char)57828) + unchecked((char)57898) + unchecked((char)57891) + unchecked((char)57900) + unchecked((char)57887) + unchecked((char)57884) + unchecked((char)57882) + unchecked((char)57874) + unchecked((char)57873) + unchecked((char)57806) + unchecked((char)57827) + unchecked((char)57792) + unchecked((char)57867) + unchecked((char)57792) + unchecked((char)57893) + unchecked((char)57873) + unchecked((char)57860) + unchecked((char)57869), "") + _xxxxxxx_____x_xxxx____x);
            }
        }
    }

    /// <summary>
    /// Sets the view's path property from the open note. With no note file, or when the file's
    /// ___x_x_xxxxx__x___x__x_ equals ____x______x_______, it is constant __xxxx__xx_x_x___x__xx, a
    /// decoded piece and constant __xxxxx_xx_____xx_ joined. Otherwise it is __xxxxx_xx_____xx_
    /// alone.
    /// </summary>
    private void _x_x___x__xx__xx_x__x_x()
    {
        if (___x_xx___xxxx_xxxxx_x_x == null || ___x_xx___xxxx_xxxxx_x_x.___x_x_xxxxx__x___x__x_ == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.____x______x_______)
        {
            __x____x____xx__x_xxx__.__xx__xxxxx_xxxx____x_ = WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxx__xx_x_x___x__xx + _xxx_x__xx_xx__xxxxx_x_("£", "~úÆL÷x") + WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxx_xx_____xx_;
        }
        else
        {
            __x____x____xx__x_xxx__.__xx__xxxxx_xxxx____x_ = WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxx_xx_____xx_;
        }
    }

    /// <summary>
    /// Shows the title on the application thread, then sets the view flag from the current text
    /// type.
    /// </summary>
    private void _x_xxx__xxxx_x__x__xx_()
    {
        Xwt.Application.ExecuteOnApplicationThread(delegate
        {
            _x_x__x_xxx_xxx_x_xxx___._x__xxxx_xx_____x__x_xx_(isTitleVisible: true);
        }, true);
        // The flag is true only for the __xx_xxx_xx_xxxxxx__ text type, which load from file
        // chooses for files whose extension is not the decoded one.
        __x____x____xx__x_xxx__._x_____xx_xxx_xx_xx__xxx = _x________xx_x_xxx____x._x_xx__x_x__x_x_x______x == Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_.__xx_xxx_xx_xxxxxx__;
    }

    /// <summary>
    /// Clears the view by passing null, two default SKRect values and zero.
    /// </summary>
    public void ___xxxxxx_xxx__________()
    {
        __x____x____xx__x_xxx__.__xxxx__xx_xxx_x_x__(null, default(SKRect), default(SKRect), 0f);
    }

    /// <summary>
    /// Returns the editor to an empty state with no item and no file. Load from text calls it
    /// first.
    /// </summary>
    internal void _xx__x__xx___x_xxxx_xxx()
    {
        _xx__xx__xxx__xx__xx_xx();
        ___x____xx___x_x_xx__xx_(ALock: false);
        ___xxxxxx_xxx__________();
        _xx_x_x_x____xxxx_xx_x_._x_xxxx_x_xx__xx_x_xx__();
        // The change is measured before the type is overwritten, so the title refresh below runs
        // only when the type actually changes.
        var textTypeChanged = _x________xx_x_xxx____x._x_xx__x_x__x_x_x______x != Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_.__x___xx_xxxxx__x___x;
        _x________xx_x_xxx____x._x_xx__x_x__x_x_x______x = Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_.__x___xx_xxxxx__x___x;
        // The id becomes Guid.Empty, which makes the snapshot method return early and makes a
        // later load from store treat any id as a new item.
        _xxxxxx__xx_xx__x_____ = Guid.Empty;
        _xxxxxxx_____x_xxxx____x = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.__x__________xx___;
        // ___x_xx___xxxx_xxxxx_x_x must be null before the path property is refreshed, so that the
        // refresh takes its first branch.
        ___x_xx___xxxx_xxxxx_x_x = null;
        _x_x___x__xx__xx_x__x_x();
        if (textTypeChanged)
        {
            _x_xxx__xxxx_x__x__xx_();
        }
    }

    /// <summary>
    /// Resets the editor, puts the given text into the note field and sets _x___x__xxx_x__xx_xx_xx_
    /// to true. The other load paths set that flag to false, except that load from file sets it to
    /// true for read-only files.
    /// </summary>
    internal void _xxxxx__x_____xx__x__x_(string noteText)
    {
        _xx__x__xx___x_xxxx_xxx();
        _x________xx_x_xxx____x._xxxxx_xx_x___x_x_xxx__x(__x__xx__x____x_xx___x_x, noteText);
        _x________xx_x_xxx____x._x___x__xxx_x__xx_xx_xx_ = true;
    }

    /// <summary>
    /// Loads a note from a file on disk. The text type comes from the file extension. The note
    /// field's folder is set to the file's parent directory.
    /// </summary>
    internal void ___x__x____x__xxxx__x___(WelreLio._x_xx__xx_____xxx___x__x._xxxx_x_x_x___xxxx_xxx_x noteFile)
    {
        _xx__xx__xxx__xx__xx_xx();
        var sameFile = false;
        Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_ textType;
        string noteText;
        // The comparison uses ?. so that with no open file the left side is null. It then matches
        // only when the new file's value is also null.
        if (___x_xx___xxxx_xxxxx_x_x?._xx_xx__xx_xxx_________ == noteFile._xx_xx__xx_xxx_________)
        {
            // Result not used here.
            _x________xx_x_xxx____x._xx_xxx___xxxx___xx___xx(__x__xx__x____x_xx___x_x);
            sameFile = true;
        }
        // _xx__x__x_xx_____xx_xx_ stays false through the load. It becomes true only after the
        // read-only check succeeds, so a failed check leaves it false.
        ___x____xx___x_x_xx__xx_(ALock: false);
        _xx__x__x_xx_____xx_xx_ = false;
        // The extension is lowercased before the comparison, so the match ignores letter case.
        if (Path.GetExtension(noteFile._xxxxx_x___xxxxx_xx_xxxx).ToLower() == _xxx_x__xx_xx__xxxxx_x_("\u008DÇÕ", "4]#î´{\tøÅwÊ"))
        {
            textType = Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_.__x___xx_xxxxx__x___x;
        }
        else
        {
            textType = Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_.__xx_xxx_xx_xxxxxx__;
        }
        var textTypeChanged = _x________xx_x_xxx____x._x_xx__x_x__x_x_x______x != textType;
        _x________xx_x_xxx____x._x_xx__x_x__x_x_x______x = textType;
        _x________xx_x_xxx____x._xx__x_x__xxx_xx____xx_(__x__xx__x____x_xx___x_x, Directory.GetParent(noteFile._xxxxx_x___xxxxx_xx_xxxx).FullName);
        var fullName = noteFile._xxxxx_x___xxxxx_xx_xxxx;
        // This is null when the file cannot be read, and that null then goes into the note field.
        noteText = _______xx_xx_x__xxx_(fullName);
        // When the same file is reopened with identical text, only the view is reset; the field
        // content is left in place.
        if (sameFile && noteText == _x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(__x__xx__x____x_xx___x_x))
        {
            ___xxxxxx_xxx__________();
        }
        else
        {
            ___xxxxxx_xxx__________();
            _xx_x_x_x____xxxx_xx_x_._x_xxxx_x_xx__xx_x_xx__();
            _x________xx_x_xxx____x._xxxxx_xx_x___x_x_xxx__x(__x__xx__x____x_xx___x_x, noteText);
        }
        // The id, kind and file are assigned after the text so that the path refresh below sees
        // the new file.
        _xxxxxx__xx_xx__x_____ = noteFile._x_x____x_x_x____x____;
        _xxxxxxx_____x_xxxx____x = noteFile._xxxxx_x_x__xxx____x___;
        ___x_xx___xxxx_xxxxx_x_x = noteFile;
        _x_x___x__xx__xx_x__x_x();
        if (textTypeChanged)
        {
            _x_xxx__xxxx_x__x__xx_();
        }
        _xx_x_x_x____xxxx_xx_x_.______x________xx_xxxxx_();
        // The flag is first cleared and then set to true below only when the file is read-only.
        _x________xx_x_xxx____x._x___x__xxx_x__xx_xx_xx_ = false;
        try
        {
            FileInfo fileInfo = new FileInfo(noteFile._xxxxx_x___xxxxx_xx_xxxx);
            if (fileInfo.IsReadOnly)
            {
                _x________xx_x_xxx____x._x___x__xxx_x__xx_xx_xx_ = true;
            }
            // Reached only when reading the file attributes succeeds.
            _xx__x__x_xx_____xx_xx_ = true;
        }
        catch (System.Exception exIo)
        {
            // Failures of the read-only check are logged and the load still completes, with
            // _xx__x__x_xx_____xx_xx_ left false.
            __xxx_x__x_x_xxxxx_x_x._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxx_x__xx_xx__xxxxx_x_("\t+9\u0004\u0018\u001B\u001F\u0012ê«õüÔÓÇÛÛã¸´¹»Ë\u0082\u009A\u0097z*bl~RH\u0014T$i", "\tÈ¾»\u008AÃ4=q") + noteFile._xxxxx_x___xxxxx_xx_xxxx + _xxx_x__xx_xx__xxxxx_x_("\r\u001E", "\u000F}.|\u0013và©ÀÂ") + $"{exIo}", Array.Empty<object>()), 1734);
        }
    }

    /// <summary>
    /// Reads the whole file as UTF-8. It returns null on any exception, including a missing file or
    /// denied access.
    /// </summary>
    private string _______xx_xx_x__xxx_(string filePath)
    {
        try
        {
            using StreamReader streamReader = new StreamReader(filePath, Encoding.UTF8);
            return streamReader.ReadToEnd();
        }
        catch (System.Exception)
        {
        }
        return null;
    }

    /// <summary>
    /// Writes note text to a file. A file whose read-only attribute is set is left unchanged and
    /// the user is told why. Other failures are only logged.
    /// </summary>
    private void _xxxx_x___x__x_xxxx_xxx(string filePath, string noteText)
    {
        // This stays null when the file does not exist; GetValueOrDefault then reads null as not
        // read-only.
        bool? isReadOnly = default(bool?);
        if (File.Exists(filePath))
        {
            try
            {
                FileInfo fileInfo = new FileInfo(filePath);
                isReadOnly = fileInfo.IsReadOnly;
                if (isReadOnly.GetValueOrDefault())
                {
                    // Two localized texts are shown; the second has the file name filled in. The
                    // return skips the write.
                    _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("«\u0087\u008Eky<\\RUAGh*>==", "Í¤\u0091êmÉ"), 0, false), WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxx_x__xx_xx__xxxxx_x_("BgabxJ_dP%0`\u00079\u0002\u000E>\u0016\u0013ÿËý÷Ç", "?drê\u007Fépçä"), new string[1] { Path.GetFileName(filePath) }));
                    return;
                }
            }
            catch (System.Exception exIo)
            {
                // When the attribute check throws, the error is logged and the write is still
                // attempted.
                __xxx_x__x_x_xxxxx_x_x._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxx_x__xx_xx__xxxxx_x_("ÄðìóíÐÂÝ×à\u00A0«¡¨\u008A\u0084\u0096Ørboq1LD]A\u001F595/\u0007I\u001F\u0011^", "£®8öGlÑÊyÑô") + filePath + _xxx_x__xx_xx__xxxxx_x_("(9", "") + $"{exIo}", Array.Empty<object>()), 1762);
            }
        }
        try
        {
            using StreamWriter streamWriter = new StreamWriter(filePath, append: false, new UTF8Encoding(encoderShouldEmitUTF8Identifier: true));
            streamWriter.Write(noteText);
        }
        catch (System.Exception exIo2)
        {
            // Write errors are logged with a different logging method from the attribute check and
            // are not rethrown, so the caller cannot tell that the save failed.
            __xxx_x__x_x_xxxxx_x_x.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxx_x__xx_xx__xxxxx_x_("" + unchecked((char)57824) + unchecked((char)57803) + unchecked((char)57812) + unchecked((char)57817) + unchecked((char)57814) + unchecked((char)57863) + unchecked((char)57833) + unchecked((char)57824) + unchecked((char)57833) + unchecked((char)57833) + unchecked((char)57818) + unchecked((char)57891) + unchecked((char)57816) + unchecked((char)57813) + unchecked((char)57784) + unchecked((char)57857) + unchecked((char)57813) + unchecked((char)57787) + unchecked((char)57857) + unchecked((char)57870) + unchecked((char)57869) + unchecked((char)57877) + unchecked((char)57871) + unchecked((char)57893) + unchecked((char)57829) + unchecked((char)57827) + unchecked((char)57802) + unchecked((char)57823) + unchecked((char)57828) + unchecked((char)57822) + unchecked((char)57802) + unchecked((char)57829) + unchecked((char)57845) + unchecked((char)57849) + unchecked((char)57850) + unchecked((char)57781) + unchecked((char)57872) + unchecked((char)57839) + unchecked((char)57857) + unchecked((char)57878) + unchecked((char)57807) + unchecked((char)57871) + unchecked((char)57888) + unchecked((char)57827) + unchecked((char)57879) + unchecked((char)57537) + unchecked((char)57553) + unchecked((char)57526) + unchecked((char)57803) + unchecked((char)57562) + unchecked((char)57559) + unchecked((char)57519) + unchecked((char)57559) + unchecked((char)57538) + unchecked((char)57549) + unchecked((char)57533) + unchecked((char)57526) + unchecked((char)57527) + unchecked((char)57529) + unchecked((char)57514) + unchecked((char)57561) + unchecked((char)57527) + unchecked((char)57529) + unchecked((char)57515) + unchecked((char)57517) + unchecked((char)57518) + unchecked((char)57515) + unchecked((char)57896) + unchecked((char)57581) + unchecked((char)57544) + unchecked((char)57558) + unchecked((char)57523) + unchecked((char)57522) + unchecked((char)57538) + unchecked((char)57540) + unchecked((char)57509) + unchecked((char)57490) + unchecked((char)57521) + unchecked((char)57576) + unchecked((char)57520) + unchecked((char)57839) + unchecked((char)57812) + unchecked((char)57808) + unchecked((char)57827) + unchecked((char)57806) + unchecked((char)57806) + unchecked((char)57814) + unchecked((char)57801) + unchecked((char)57892) + unchecked((char)57846) + unchecked((char)57808) + unchecked((char)57838) + unchecked((char)57835) + unchecked((char)57815) + unchecked((char)57789) + unchecked((char)57572) + unchecked((char)57567) + unchecked((char)57527) + unchecked((char)57564) + unchecked((char)57555) + unchecked((char)57566) + unchecked((char)57841) + unchecked((char)57896) + unchecked((char)57837) + unchecked((char)57889) + unchecked((char)57889) + unchecked((char)57882) + unchecked((char)57836) + unchecked((char)57894) + unchecked((char)57569) + unchecked((char)57446) + unchecked((char)57424) + unchecked((char)57436) + unchecked((char)57423) + unchecked((char)57442) + unchecked((char)57413) + unchecked((char)57436) + unchecked((char)57423) + unchecked((char)57417) + unchecked((char)57362) + unchecked((char)57435) + unchecked((char)57375) + unchecked((char)57421) + unchecked((char)57406) + unchecked((char)57401) + unchecked((char)57403) + unchecked((char)57408) + unchecked((char)57399) + unchecked((char)57868) + unchecked((char)57433) + unchecked((char)57431) + unchecked((char)57356) + unchecked((char)57429) + unchecked((char)57434) + unchecked((char)57428) + unchecked((char)57358) + unchecked((char)57435) + unchecked((char)57451) + unchecked((char)57437) + unchecked((char)57440) + unchecked((char)57755) + unchecked((char)57792) + unchecked((char)57792) + unchecked((char)57875) + unchecked((char)57780) + unchecked((char)57749) + unchecked((char)57776) + unchecked((char)57752) + unchecked((char)57751) + unchecked((char)57757) + unchecked((char)57428) + unchecked((char)57411) + unchecked((char)57418) + unchecked((char)57424) + unchecked((char)57428) + unchecked((char)57791) + unchecked((char)57339) + unchecked((char)57495) + unchecked((char)57508) + unchecked((char)57385) + unchecked((char)57436) + unchecked((char)57437) + unchecked((char)57806) + unchecked((char)57809) + unchecked((char)57814) + unchecked((char)57827) + unchecked((char)57819) + unchecked((char)57759) + unchecked((char)57816) + unchecked((char)57792) + unchecked((char)57823) + unchecked((char)57796) + unchecked((char)57832) + unchecked((char)57831) + unchecked((char)57875) + unchecked((char)57665) + unchecked((char)57632) + unchecked((char)57660) + unchecked((char)57641) + unchecked((char)57636) + unchecked((char)57653) + unchecked((char)57638) + unchecked((char)57612) + unchecked((char)57632) + unchecked((char)57659) + unchecked((char)57627) + unchecked((char)57636) + unchecked((char)57838) + unchecked((char)57799) + unchecked((char)57825) + unchecked((char)57810) + unchecked((char)57809) + unchecked((char)57818) + unchecked((char)57803) + unchecked((char)57869) + unchecked((char)57782) + unchecked((char)57798) + unchecked((char)57841) + unchecked((char)57796) + unchecked((char)57779) + unchecked((char)57806) + unchecked((char)57778) + unchecked((char)57806) + unchecked((char)57760), "0Èæ\u0003F\u000B") + filePath + _xxx_x__xx_xx__xxxxx_x_("24\0BVVY3>871\\M", "EXs\u0001Ñ1ª:²Û\u0002") + $"{exIo2}", Array.Empty<object>()), 1773);
        }
    }

    /// <summary>
    /// Loads a store item into the editor. It returns whether the loaded note text has any
    /// non-whitespace content.
    /// </summary>
    internal bool ____xxx_xxx___xxxx_x_x_x(Guid itemId, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x itemKind, bool keepCurrent = false)
        {
            // Guid.Empty is reserved for the no-item state that reset sets, so it cannot be
            // loaded.
            if (itemId == Guid.Empty)
            {
                throw new System.Exception(_xxx_x__xx_xx__xxxxx_x_("!\u0008\u001E\u0019\u0011ñ¬ÿõÀÌ\u008FØÒ°®¡ù\u0086\u0088\u009CÕ»qbv7eJ^AEcgq;>\n\u0001T7íèôÒóÕØÊ\u0092èè¦¸®\u0090\u008E\u0093\u009D", "úÒ\u001Ev&\tn\rM"));
            }
            _xx__xx__xxx__xx__xx_xx();
            _x________xx_x_xxx____x._x___x__xxx_x__xx_xx_xx_ = false;
            bool sameItem = false;
            if (_xxxxxx__xx_xx__x_____ == itemId)
            {
                _x________xx_x_xxx____x._xx_xxx___xxxx___xx___xx(__x__xx__x____x_xx___x_x);
                // For the same id, while a store save is running or when keepCurrent is set, the
                // current text is kept and only tested. This returns before the lock call and
                // before any field changes after _x___x__xxx_x__xx_xx_xx_.
                if (___x__x_x_xxxx__x_x___ || keepCurrent)
                {
                    return !string.IsNullOrWhiteSpace(_x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(__x__xx__x____x_xx___x_x));
                }
                sameItem = true;
            }
            ___x____xx___x_x_xx__xx_(ALock: false);
            _xx__x__x_xx_____xx_xx_ = false;
            bool textTypeChanged = _x________xx_x_xxx____x._x_xx__x_x__x_x_x______x != Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_.__x___xx_xxxxx__x___x;
            try
            {
                // The time is stamped only when the id changes. The snapshot method skips
                // snapshots taken less than one second after the switch.
                if (_xxxxxx__xx_xx__x_____ != itemId)
                {
                    _xxxxxx__xx_xx__x_____ = itemId;
                    __x_xxxxx__xxxxx__xxx__x = DateTime.UtcNow;
                }
                _xxxxxxx_____x_xxxx____x = itemKind;
                // Clearing the file makes the commit and path logic treat the note as a store
                // item.
                ___x_xx___xxxx_xxxxx_x_x = null;
                // The name and date outputs are discarded. reload true is passed in every load.
                var noteText = ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._x_xx_x_xxxxx_______x_x(itemId, itemKind, out string _, out DateTime _, reload: true);
                _x________xx_x_xxx____x._x_xx__x_x__x_x_x______x = Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_.__x___xx_xxxxx__x___x;
                _x________xx_x_xxx____x._xx__x_x__xxx_xx____xx_(__x__xx__x____x_xx___x_x, ____x___x_x__xx___xx_x__._x__x_____x__x___x_xxx__(itemId));
                _xx_x_x_x____xxxx_xx_x_._____x______x_xx_x___(itemId, itemKind);
                bool noteReloaded;
                // Identical text on the same item keeps the field as it is and skips the image
                // step below.
                if (sameItem && noteText == _x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(__x__xx__x____x_xx___x_x))
                {
                    noteReloaded = false;
                    ___xxxxxx_xxx__________();
                    _xx_x_x_x____xxxx_xx_x_.______x________xx_xxxxx_();
                }
                else
                {
                    noteReloaded = true;
                    ___xxxxxx_xxx__________();
                    _xx_x_x_x____xxxx_xx_x_._x_xxxx_x_xx__xx_x_xx__();
                    _x________xx_x_xxx____x._xxxxx_xx_x___x_x_xxx__x(__x__xx__x____x_xx___x_x, noteText);
                }
                _xx_x_x_x____xxxx_xx_x_._____xx_x__x_x_xxxxx___(itemId, itemKind, false);
                _xx_x_x_x____xxxx_xx_x_._xxxxxx___xx___xx___xx_x(itemId, itemKind);
                // sameItem is passed on, so the control can tell a reopen from a switch.
                _xx_x_x_x____xxxx_xx_x_.____x_xx_x__xx___xxx(itemId, itemKind, sameItem, forceCreateThoughtNoteDefIfNotExists: true);
                _x_x___x__xx__xx_x__x_x();
                if (textTypeChanged)
                {
                    _x_xxx__xxxx_x__x__xx_();
                }
                if (noteReloaded)
                {
                    // Runs only when the text was replaced.
                    ___x__x__xxx_x____xxx(false);
                }
                _xx__x__x_xx_____xx_xx_ = true;
                // The view flag is the inverse of the store's boolean; the catch block below
                // forces it to true.
                __x____x____xx__x_xxx__._xx__xxx_____x_x__xxx__x._x___x__xxx_x__xx_xx_xx_ = !((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__)._x_x__xxx_xxxx_xx_xxx_x_();
                // Runs on every successful load, so image references in the text are updated as
                // soon as the item is opened.
                ___x_xx___x_xx_x_xx____x();
                return !string.IsNullOrWhiteSpace(noteText);
            }
            catch (System.Exception ex)
            {
                // The error is logged with only its message and the view flag is set, then the
                // original exception is rethrown to the caller.
                __xxx_x__x_x_xxxxx_x_x.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxx_x__xx_xx__xxxxx_x_("9çäøþÆ\u0089ÄØ\u009E©£²¾ÁÅÏ\u0085\u0098qxztF\u0008]S\\ $<5\u0019G\u0003\u001A\u0018æ¦±ëþÐÄÚÜâ\u00AD¹¤¿\u0087\u0080\u0096\u009E,)Uo}@\\GS.&uv", "Ï*²Ò9\u001F\u001E¹") + ex.Message, Array.Empty<object>()), 1853);
                __x____x____xx__x_xxx__._xx__xxx_____x_x__xxx__x._x___x__xxx_x__xx_xx_xx_ = true;
                throw;
            }
        }

    /// <summary>
    /// Finds image references in the note with the pattern ____xx_xx_xx__x_____xx__. It rewrites
    /// each reference and moves each named file into a subfolder. When at least one reference
    /// matched, it saves the rewritten text.
    /// </summary>
    private void ___x_xx___x_xx_x_xx____x()
    {
        string noteText = _x________xx_x_xxx____x.__x_xxx_xx____xx_xxxx___(__x__xx__x____x_xx___x_x);
        List<string> imageNames = new List<string>();
        // Group 2 is taken as the image name. The whole match becomes group 1, then a decoded
        // piece, then group 2 and group 3, so any text outside those groups is dropped from the
        // match.
        string updatedText = ____xx_xx_xx__x_____xx__.Replace(noteText, delegate (Match match)
        {
            imageNames.Add(match.Groups[2].Value);
            return match.Groups[1].Value + _xxx_x__xx_xx__xxxxx_x_("Ï", "") + match.Groups[2].Value + match.Groups[3].Value;
        });
        // With no matches, neither the text nor the files are changed.
        if (imageNames.Count > 0)
        {
            string itemFolder = ____x___x_x__xx___xx_x__._x__x_____x__x___x_xxx__(_xxxxxx__xx_xx__x_____);
            // The target is itemFolder/A/B, where A is __xxxx__xx_x_x___x__xx and B is
            // __xxxxx_xx_____xx_. CreateDirectory does nothing when the folder already exists.
            string targetFolder = Path.Combine(itemFolder, WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxx__xx_x_x___x__xx, WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxx_xx_____xx_);
            Directory.CreateDirectory(targetFolder);
            foreach (string imageName in imageNames)
            {
                // The source is one path segment made of B followed by the name. Example: B "x"
                // and name "p.png" give itemFolder/A/xp.png, which moves to itemFolder/A/x/p.png.
                string sourcePath = Path.Combine(itemFolder, WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxx__xx_x_x___x__xx, WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxx_xx_____xx_ + imageName);
                if (File.Exists(sourcePath))
                {
                    string targetPath = Path.Combine(targetFolder, imageName);
                    File.Move(sourcePath, targetPath);
                    // The event is raised once per moved file, with the new path.
                    ____x__x___xxxx___xxx__x(null, new _xx_x__x__xxx_xxx______(targetPath));
                }
                else
                {
                    // A missing source is only logged. A name that appears twice is moved on its
                    // first pass, so the second pass lands here.
                    __xxx_x__x_x_xxxxx_x_x._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxx_x__xx_xx__xxxxx_x_("YqQI@\u001A(%.18D\r\u001B\u0015å§ùôï\u0083ÄÞÌ\u009F\u00A0¢¡µ\u0086É\u0091\u0083Þ", "0îN©[w\u0015\u0008¦¡¯") + sourcePath, Array.Empty<object>()), 1886);
                }
            }
            // The rewritten text is saved even when some moves failed, so its references may point
            // to files that were not moved.
            _x________xx_x_xxx____x._xxxxx_xx_x___x_x_xxx__x(__x__xx__x____x_xx___x_x, updatedText);
            ((_xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).___xx_x___x_xx_xxxx_____(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x, updatedText, false, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.___xx_x_xx______x_______);
            // The log entry records how many references matched, not how many files were moved.
            __xxx_x__x_x_xxxxx_x_x.______x_x_xxxx__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxx_x__xx_xx__xxxxx_x_("\uE1E1\uE1BD\uE1F8\uE1E2\uE1C0", "#åÉ¹ÊÞß") + $"{imageNames.Count}" + _xxx_x__xx_xx__xxxxx_x_("àª§¦¬\u008F\u008B\u0092\u009Dd'gx}DOB\u0018V(m", "") + $"{_x_xx_xxxx_xxx_xxxxx__x}", Array.Empty<object>()), 1892);
        }
    }

    /// <summary>
    /// Passes the current item to the control method that is also called during load.
    /// </summary>
    public void _xx__xxx___xxxx_xxx_x___()
    {
        _xx_x_x_x____xxxx_xx_x_._xxxxxx___xx___xx___xx_x(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x);
    }

    /// <summary>
    /// Calls the two control methods also used during load, with fromNotifyProperty true. It does
    /// nothing unless __x_xx_xxx_xxx_x___xxx_x is true.
    /// </summary>
    public void __xx_x_x_xxx_x_____x_x_x()
    {
        if (__x_xx_xxx_xxx_x___xxx_x)
        {
            // needSave is true only when both fields are true.
            _xx_x_x_x____xxxx_xx_x_._____xx_x__x_x_xxxxx___(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x, _xx_xxxxx___xxx_xxxx_xx && _x_xx___xx___xx__x_xxx_x);
            _xx_x_x_x____xxxx_xx_x_.____x_xx_x__xx___xxx(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x, fromNotifyProperty: true, forceCreateThoughtNoteDefIfNotExists: true);
        }
    }

    /// <summary>
    /// Records a snapshot of the current view for the open store item, keyed by its id.
    /// </summary>
    private void _xxx_xxxxxxxxx_xxxxx___x()
    {
        // Skipped for one second after an item switch, for file notes and when there is no item,
        // so a snapshot is not stored against the wrong item or no item.
        if ((DateTime.UtcNow - __x_xxxxx__xxxxx__xxx__x).TotalSeconds < 1.0 || ___x_xx___xxxx_xxxxx_x_x != null || _xxxxxx__xx_xx__x_____ == Guid.Empty)
        {
            return;
        }
        Application.ExecuteOnApplicationThread(delegate
        {
            // The snapshot is built on the application thread from two view properties, the width
            // of a measured size and a fourth view property.
            _xx_xxxxx___x___x_xxx_x value = new _xx_xxxxx___x___x_xxx_x(__x____x____xx__x_xxx__._xx___x___x_x_xxxxx_xxxx, ____xxx__xx_____x_x___xx.__xxx__x_____x_x_xx_xxx_, ____xxx__xx_____x_x___xx._x___xx_xxxxx_______x().Width, __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x);
            // The indexer assignment stores the snapshot under the current id, with one entry per
            // item.
            _xxxxx_xxxx_xx__xxxx____[_xxxxxx__xx_xx__x_____] = value;
        }, true);
    }
}
