/*
 * Handles drag-and-drop into this editor and what follows when a range is acted on. The drag-over
 * method _xx__xxxx_xx__x____x__xx stores the hover position and checks the payload through
 * _xx_x________xx_xxxx_xxx. The drop method ___xx___x___xx_x____x_x_ repeats that check against
 * the stored position, builds a batch from a file list or a single path, and hands it to the views
 * from GetBrainViews. The range handlers pull a Guid out of a range's text to reach a thought.
 * When there is no Guid, they treat the text as a file path, then as a temporary file, and last as
 * content rendered to an image. The two static methods render content through the same kind of
 * editor, one into a file and one into an SKImage.
 */
using Ixlerio;
using Ixlerio._x_xx__xxxx_x__x__x___;
using Ixlerio._xx__xx___x___xx__x_xx_x;
using SkiaSharp;
using System;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio.__x__x_xx____x______x_x_.___xxx___x_xxx_x_x_xxxx;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x_x_________xx_____x;

public partial class _xx__x_x_x__xx__xxx___xx : VBox, IIxlerioNotesEditor
{
    /// <summary>
    /// Returns false with no side effects when the guard flag is set, when __xx___xxx_xxxxxx____xx_
    /// is false, or when the payload check fails; past that point it either throws or returns true.
    /// The check reads ____x_xx_x___xxxxx__xxx, so the position it uses is whatever the last
    /// _xx__xxxx_xx__x____x__xx call stored.
    /// </summary>
    private bool ___xx___x___xx_x____x_x_(object data)
    {
        if (_xxxx__xxx__xxxx_xx___xx._x_x_xx_xx_xxxx__xx_xxx || !__xx___xxx_xxxxxx____xx_)
        {
            return false;
        }
        if (!_xx_x________xx_xxxx_xxx(data, out _))
        {
            return false;
        }
        __xx____x__x__x_x_xxx_xx collections = __x____x_xxx_x_xx__xxxxx.__x_xxxx_x_xxxxxx__x___x(true, DragDropAction.All);
        _xxx_xx_x_x_xxxxxxx___ dataRef = new _xxx_xx_x_x_xxxxxxx___(_x_xx_xx__xx______x_x_, _xxxxx_x___xxxxxxxxxx, ______x_x__xxxx_xx__x__x.None);
        _xxxx__xxx__xxxx_xx___xx.___xx_x_xxxx__x_x__x__((_x______x_xx____x_x_x_xx)null, (_xxxx_xxxxxxxxxx__xx_)null);
        ___x__xxx____xxxxx_x__xx batch = null;
        // A file list is used as given, with forceAllNew taken from the payload. A single path is
        // wrapped in a one-element array, and forceAllNew is always false for it.
        if (_xxx_x__x__x__x___x_x.___xxxxx_xxxxxx__x__x_xx(data))
        {
            bool forceAllNew;
            string[] source = _xxx_x__x__x__x___x_x.__xxx__x__xx_xx__x__xx__(data, out forceAllNew);
            batch = ((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._x_x___x_x_x_xx_xxxx_x_x((string)null, dataRef, _xxx_x_xx_xxxx_x_xxxxxx._x_xx_x_x_x____xxxx__x__(collections, source), __xx__x_x___xxxxx_____x_.Default, forceAllNew, source);
        }
        else if (_xxx_x__x__x__x___x_x._x_xxx_xxx_x_x_x_x_xx_x_(data))
        {
            string text = _xxx_x__x__x__x___x_x._xx__x_xxxxxx_xx__xxxxx(data);
            // The earlier check only succeeds for a single path when this same test holds. This
            // throw is therefore reached only if the test gives a different answer between the two
            // calls.
            if (!___xx_xx___xx_xx__x_xxx.__x_xxxxx__xx_x__xx_xx_x(text))
            {
                throw new Exception(_xx_xx___xx__xxxx_x_x__("¢\u0098}x3y@F\u000FYS(2r;\u0005G\n\u0007\u0013óúôü¿ÇÃ\u0094Ú¶½±´¶\u0088\u0089\u009D\u008E\"~xrp\u0005EG\u001A(;o7}19>", "\u0084½ÆíÑ"));
            }
            batch = ((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._x_x___x_x_x_xx_xxxx_x_x(((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._x_______x__x__x_xx(dataRef), dataRef, _xxx_x_xx_xxxx_x_xxxxxx._x_xx_x_x_x____xxxx__x__(collections, new string[1] { text }), __xx__x_x___xxxxx_____x_.Default, false, new string[1] { text });
        }
        else
        {
            // A payload matching neither test already made the earlier check return false, so this
            // throw also needs the tests to disagree between calls.
            throw new Exception(_xx_xx___xx__xxxx_x_x__("\u008D±\u0083\u0095\u0084\u009E`~t|?B_[Kb-1#?E\u0005\u001DZÎþêäïÍÏ×ú¯ª¾¹¹\u0097\u008Fµ\u008Aa`AeyQKEQP(", "åÀÍd|\u0007\u0081¥õu9"));
        }
        // The condition inside the loop does not depend on the view. Either every view receives
        // the batch or none does, and the batch is never null here because both other branches
        // throw.
        foreach (_x____xxx_x____xx___xxx allItem in __x_xx__xxxx_x___xxxx__.GetBrainViews(((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_).______xx_x_x_x_xxxx__x))
        {
            if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xx_xx__xxx_x_xx_xx__xx)
            {
                allItem.__xxxx___x_x_x__x__xx_x.___x___x___xx_xxx_x__xxx(batch);
            }
        }
        return true;
    }

    /// <summary>
    /// Sizes above 50,000,000 pick the first message pair and pass 1 for the second piece. Anything
    /// at or below that, including exactly 50,000,000, zero and negatives, picks the other pair and
    /// passes 2.
    /// </summary>
    public void __x_xxx___x__xxxxx__xxx_(long size)
    {
        if (size > 50000000)
        {
            __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("", ""), 0, false), _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("", "G> /\u0092"), 1, false));
        }
        else
        {
            __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("\n$&<\u0013\"\n\u001C\u0008ìø¿ÙûÂÈÐò¯¨·²\u0097\u0096¸\u009C\u0095Nhbp{", ")!ë\u000EMvW"), 0, false), _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("", "ê¼\u009Cñâe?W\u001Aêøñ\u001B®"), 2, false));
        }
    }

    public void _xxx_xx__x__x_x___xx_x(Guid id, _xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ kind, string name, string value)
    {
        ___xxx_________x_x______.____xx_x_____xx_x____xxx(id, kind, name, value);
    }

    /// <summary>
    /// Null or empty input returns false, so an empty list never counts as valid. Otherwise the
    /// loop stops at the first path that fails the test; for example, three paths where the second
    /// fails return false after two checks.
    /// </summary>
    private bool _xx_x__x_xx_xxxx_xx___xx(string[] paths)
    {
        if (paths == null || paths.Length == 0)
        {
            return false;
        }
        foreach (string text in paths)
        {
            if (!___xx_xx___xx_xx__x_xxx._x__x_xx_x_xxxxx___x_x_(text, out _))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// result stays false unless a branch sets it, so an unrecognized payload reports false with
    /// isFolder false. A file list yields true when any path fails the per-path test, or when the
    /// value derived from the stored position differs from _x__x____xxxxxxx_xxxxxx. A single path
    /// must pass the folder test and also meet that position condition.
    /// </summary>
    private bool _xx_x________xx_xxxx_xxx(object data, out bool isFolder)
    {
        bool result = false;
        isFolder = false;
        if (_xxx_x__x__x__x___x_x.___xxxxx_xxxxxx__x__x_xx(data))
        {
            string[] inputFileNames = _xxx_x__x__x__x___x_x.__xxx__x__xx_xx__x__xx__(data, out _);
            if (!_xx_x__x_xx_xxxx_xx___xx(inputFileNames) || __xxxx_x__xx_xx_x_____x_._x__x__x___x___x_xx_____(____x_xx_x___xxxxx__xxx) != _x__x____xxxxxxx_xxxxxx)
            {
                result = true;
            }
        }
        else if (_xxx_x__x__x__x___x_x._x_xxx_xxx_x_x_x_x_xx_x_(data))
        {
            string path = _xxx_x__x__x__x___x_x._xx__x_xxxxxx_xx__xxxxx(data);
            isFolder = ___xx_xx___xx_xx__x_xxx.__x_xxxxx__xx_x__xx_xx_x(path);
            if (isFolder && __xxxx_x__xx_xx_x_____x_._x__x__x___x___x_xx_____(____x_xx_x___xxxxx__xxx) != _x__x____xxxxxxx_xxxxxx)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Uses the same guard as the drop method. It stores position before running the payload check,
    /// because that check reads the stored field, and it sets action to None on every false return.
    /// </summary>
    private bool _xx__xxxx_xx__x____x__xx(object data, _x______x_xx____x_x_x_xx position, float x, float y, out __xx__x_xxxx__x_xxx_x__x action)
    {
        if (_xxxx__xxx__xxxx_xx___xx._x_x_xx_xx_xxxx__xx_xxx || !__xx___xxx_xxxxxx____xx_)
        {
            action = __xx__x_xxxx__x_xxx_x__x.None;
            return false;
        }
        ____x_xx_x___xxxxx__xxx = position;
        if (!_xx_x________xx_xxxx_xxx(data, out var flag))
        {
            action = __xx__x_xxxx__x_xxx_x__x.None;
            return false;
        }
        // Both ends come from the same helper. The second end is rebuilt from its
        // __x_xxx__x____xxx_x_xxx minus one and 0, so a value of 10 gives new(9, 0) and a value of
        // 0 gives new(-1, 0).
        __xxxx_x__xx_xx_x_____x_.___x_xx_xx___x___xxxxx__(_xxxx___xx_xxxxxx___xx, true, out _x______x_xx____x_x_x_xx item, out _);
        __xxxx_x__xx_xx_x_____x_.___x_xx_xx___x___xxxxx__(_x__x____xxxxxxx_xxxxxx, true, out _x______x_xx____x_x_x_xx item2, out _);
        item2 = new _x______x_xx____x_x_x_xx(item2.__x_xxx__x____xxx_x_xxx - 1, 0);
        _xxxx__xxx__xxxx_xx___xx.___xx_x_xxxx__x_x__x__((_x______x_xx____x_x_x_xx)null, new _xxxx_xxxxxxxxxx__xx_(item, item2));
        // A path that passed the folder test is always offered as Copy. Otherwise the helper is
        // called with true, and its result is cast by numeric value, so the two enums must keep
        // matching values.
        if (flag)
        {
            action = __xx__x_xxxx__x_xxx_x__x.Copy;
        }
        else
        {
            DragDropAction dragDropAction = __x____x_xxx_x_xx__xxxxx.___xxx__xxxx_____x_x___(!flag, DragDropAction.All);
            action = (__xx__x_xxxx__x_xxx_x__x)dragDropAction;
        }
        return true;
    }

    private void _xxxxx____xx__x_xxxx_x_(object sender, __x__xxx___xxxx___xxx__ args)
    {
        // Does nothing when the range carries no Guid marker.
        Guid? guid = __x__xx_xx_xxxx___xx(args._____xx_____x__x___x___x);
        if (!guid.HasValue)
        {
            return;
        }
        // int.Parse throws FormatException or OverflowException if the text is not a plain int,
        // and nothing here catches it.
        int num = int.Parse(__xxxx_x__xx_xx_x_____x_._xx__x_xxxxx__xx_xx__xx(args._x_xx_xx__xxx_____xx_xxx));
        ((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_)._x__x_x_x_x_x_xx__xxxxx(num, guid.Value);
        // Passing the same position as both ends leaves a single point at the end of
        // _x__x____xxxxxxx_xxxxxx once the work is done.
        __xxxx_x__xx_xx_x_____x_.___x_xx_xx___x___xxxxx__(_x__x____xxxxxxx_xxxxxx, true, out _x______x_xx____x_x_x_xx end, out _);
        _xxxx__xxx__xxxx_xx___xx.__x_x_x__x_x_xx_xx____(end, end, false);
        ___xxx_________x_x______.__xx_x_xxx__xx___xx___x(___xx__xxx_x_xx_xxx__x, _xxxxx_x___xxxxxxxxxx);
    }

    /// <summary>
    /// Finds the first occurrence of a marker built from a prefix, the Thought name and a suffix,
    /// then reads everything after it up to the first terminator. For example, a 7-character marker
    /// found at index 5 leaves the Guid text starting at index 12. A missing marker gives null. A
    /// missing terminator makes Remove(-1) throw ArgumentOutOfRangeException, and malformed Guid
    /// text makes Guid.Parse throw FormatException.
    /// </summary>
    private Guid? __x__xx_xx_xxxx___xx(_xxxx_xxxxxxxxxx__xx_ range)
    {
        string text = _xxx_____xxx___xxxxx_x._x____xx___x_____xx_x__ + ___xx_xx_x_x____xx_x_xxx.Thought.ToString() + _xx_xx___xx__xxxx_x_x__("\u009E", "½\u001Eôà\t^ß\u0081Þø");
        string text2 = __xxxx_x__xx_xx_x_____x_._xxxx__x_xx_x_xxx___(range.___xx__xxxx_x_x__, range._xxxx___xx__x__xxxx_x_xx, false);
        int num = text2.IndexOf(text);
        if (num == -1)
        {
            return null;
        }
        num += text.Length;
        string text3 = text2.Substring(num);
        int num2 = text3.IndexOf(_xx_xx___xx__xxxx_x_x__("\u0085", "Ò\u0082Ù}?Óf\u0092\u00AD"));
        return Guid.Parse(text3.Remove(num2));
    }

    /// <summary>
    /// Tries a Guid first, then a file path, then an extension with a temporary path, and last a
    /// render of the text. Each branch passes its image to __x____x_xxx_x_xx__xxxxx with a callback
    /// that disposes that image and calls _xxxxx__x__x_____xx_xxx_.
    /// </summary>
    private void _x__xx______xx_x_x_____(object sender, __x_xx_xx__x__xxxx_x_x__ args)
    {
        Guid? guid = __x__xx_xx_xxxx___xx(args._xxx_xx__x___xxxx_x_xxx);
        if (guid.HasValue)
        {
            _xxx_x_x_xx___xxx____ thought = ((_xxx_x_xx_xxxx_x_xxxxxx)_x_xx_x__xxx__xx__x__x_).____x_xxx____x__xxxx__x(guid.Value);
            _x_x_xxx__x_xxx__x_xx__ currentThoughtData = _x_xx_x__xxx__xx__x__x_.____x___xxx____x__xxx___(thought);
            Image icon = ___x_xx___xxxxxxx__x_x_.___x___x__x__xx_x__xx___(currentThoughtData, 32);
            __x____x_xxx_x_xx__xxxxx.__xxxxxx_xx__x_xx_x__xx_(_xx_x_xx_xx___xxxx_xx__x, currentThoughtData, icon, delegate
            {
                icon.Dispose();
                _xxxx__xxx__xxxx_xx___xx._xxxxx__x__x_____xx_xxx_();
            });
        }
        else
        {
            // Reads the range text with true as the last argument, where __x__xx_xx_xxxx___xx
            // passes false.
            string text = __xxxx_x__xx_xx_x_____x_._xxxx__x_xx_x_xxx___(args._xxx_xx__x___xxxx_x_xxx.___xx__xxxx_x_x__, args._xxx_xx__x___xxxx_x_xxx._xxxx___xx__x__xxxx_x_xx, true);
            if (__xxx___xxx_xx___xx_x__._x__xx_x__x__xx_x__xx__x(text, out var filePath))
            {
                // Path.Combine returns filePath unchanged when it is already rooted. The cut that
                // follows drops everything from the first occurrence of the searched string
                // onward.
                filePath = System.IO.Path.Combine(__xxxx_x__xx_xx_x_____x_.__x___x___x__x_x__xx_xxx(_x__x____xxxxxxx_xxxxxx), filePath);
                int num = filePath.IndexOf(_xx_xx___xx__xxxx_x_x__("\u000E", ""));
                if (num != -1)
                {
                    filePath = filePath.Remove(num);
                }
                Image image = null;
                try
                {
                    if (System.IO.File.Exists(filePath))
                    {
                        // The loaded image is boxed to 64 and the original is disposed at once, so
                        // only the sized copy is kept. A load failure is logged with code 509 and
                        // leaves image null.
                        Image loaded = __x_xxx_xx_x_xxxxxxxx_._____x_x_x__xxx__x_xx_.____x___xx_x__x_x____x_x(filePath, -1, -1);
                        image = loaded.WithBoxSize(64.0);
                        loaded.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    _x_x_x___x_xx____xx___x.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(string.Concat(_xx_xx___xx__xxxx_x_x__("ÉëùÄØÛßÒªë¥±\u0089\u008B\u008BÕ\u0090kjvpN@\u000E\\Q\"-4x9\t\u001FT\u001Fðè÷·ÿËÈ\u0093Þ³§¿ö»\u0096\u0084\u009FÙ", "¤á;Ê5\u0013Q"), filePath, _xx_xx___xx__xxxx_x_x__("ª·", ""), $"{ex}")), 509);
                }
                // Falls back to an embedded resource whenever loading failed or the file was
                // missing.
                if (image == null)
                {
                    image = Xwt.Drawing.Image.FromResource(_xx_xx___xx__xxxx_x_x__("\u0089\u008C\u008E°\u008B`aa8YAXYM/7`\u001C1\u0002\r\u0014\u000BQÃàäïÛ\u0087ÀÙÙ", "\u0089Ìì\u009A~&"));
                }
                // The file's existence is checked again here. If the file is gone, the image is
                // not handed on, and the path is logged with code 521 instead.
                if (System.IO.File.Exists(filePath))
                {
                    __x____x_xxx_x_xx__xxxxx.__xxxx_xx__x_____x_xxx(_xx_x_xx_xx___xxxx_xx__x, image, filePath, delegate
                    {
                        image.Dispose();
                        _xxxx__xxx__xxxx_xx___xx._xxxxx__x__x_____xx_xxx_();
                    });
                    return;
                }
                _x_x_x___x_xx____xx___x.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(_xx_xx___xx__xxxx_x_x__("DsuM[YYYe(!;\u0006H\u001C\u0002\u001Cöÿ²´\u0080ÁÇÙÙã®¾½¬Æ\u0083\u009B\u008F#oiqlR\r", "\u0095YºcÑ") + filePath), 521);
            }
            else if (__xxx___xxx_xx___xx_x__._____xxxx__xx___x__xx_(text, out var extension, out var tempPath))
            {
                // The icon is built from the temporary path at size 32, and the extension travels
                // with it.
                Image image2 = ___x_xx___xxxxxxx__x_x_.__x_xx___x__xx___x_____x(tempPath, 32);
                __x____x_xxx_x_xx__xxxxx._x_x_x_x_xx_xx_xxx__x__x(_xx_x_xx_xx___xxxx_xx__x, image2, extension, tempPath, delegate
                {
                    image2.Dispose();
                    _xxxx__xxx__xxxx_xx___xx._xxxxx__x__x_____xx_xxx_();
                });
            }
            else
            {
                // Builds a fresh editor for the text, appending the suffix string when the text
                // does not already end with the checked string. The editor gets the value of
                // __x___x___x__x_x__xx_xxx for _x__x____xxxxxxx_xxxxxx and the scale of
                // _xxxx__xxx__xxxx_xx___xx.
                ____xx___xx_xx__xxxx_x__ belleRenDto = new ____xx___xx_xx__xxxx_x__(__x___xxxx__xxxx_x___x_.Web, false);
                if (!text.EndsWith(_xx_xx___xx__xxxx_x_x__("N", "")))
                {
                    text += _xx_xx___xx__xxxx_x_x__("Í", "");
                }
                belleRenDto.__xxxx___x_x_____x_xx(belleRenDto.______xx_x_____xx_____, text);
                belleRenDto.___xx_____x__xx__xx_____(belleRenDto.______xx_x_____xx_____, __xxxx_x__xx_xx_x_____x_.__x___x___x__x_x__xx_xxx(_x__x____xxxxxxx_xxxxxx));
                __x____xx_xx__xxxxx_x_x_ belleRenEditor = __x____xx_xx__xxxxx_x_x_.__x____xx_xxx_____x__x_x(belleRenDto);
                ((___xxx___x__xx___xx_xx_x)belleRenEditor).__x_x__xxx__x_x_xxxxxx_x = _xxxx__xxx__xxxx_xx___xx.__x_x__xxx__x_x_xxxxxx_x;
                ((___xxx___x__xx___xx_xx_x)belleRenEditor).________x__xxxx__x______(_x__xx__x___xxx_xx_xx_(), false);
                string text3 = __x_xxx_xx_x_xxxxxxxx_.__x_xx____xx_xx_____x__x.___x_x__x____x_x_xx___xx(_xx_xx___xx__xxxx_x_x__("", "SÊ\u0013ë´ø\u0011Qª\u0098»¾â3"));
                // Renders 400 by 400 into text3 with an empty first callback. The second callback
                // queues the image load and hand-off through Xwt.Application.Invoke, so that work
                // runs on the Xwt UI loop.
                belleRenEditor._____x______x_x_x_xx_xxx(text3, 400, 400, 0, 1, 0, delegate
                {
                }, delegate
                {
                    Xwt.Application.Invoke(delegate
                    {
                        Image image3 = __x_xxx_xx_x_xxxxxxxx_._____x_x_x__xxx__x_xx_.____x___xx_x__x_x____x_x(text3, -1, -1);
                        __x____x_xxx_x_xx__xxxxx.___x_xxx_xxx_xx_______x_(_xx_x_xx_xx___xxxx_xx__x, image3, text, delegate
                        {
                            image3.Dispose();
                            _xxxx__xxx__xxxx_xx___xx._xxxxx__x__x_____xx_xxx_();
                        });
                    }, true);
                });
            }
        }
    }

    internal void _x__x_x_x_x__x_x____x___()
    {
        _x__xx__xx__x_x___x_x_x._____xxx____xx__xx_xxx_ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x__xxx_xxx_x____x_xxx;
        _xxxx__xxx__xxxx_xx___xx._xx___x__x_xxx___xxx___x();
    }

    /// <summary>
    /// Renders content into filePath. The size factor is doubled from whatever the new editor
    /// starts with, so a starting value of 1.5 becomes 3. The render's status comes back through
    /// result, and a null Action&lt;int, float&gt; is passed.
    /// </summary>
    public static void _xx____x__x___xxxxx_xxx_(string content, string folder, string filePath, int width, int height, int padding, byte mode, out int result, float scale, __xxx____x___xxxx_xxx___ style)
    {
        ____xx___xx_xx__xxxx_x__ item = new ____xx___xx_xx__xxxx_x__(__x___xxxx__xxxx_x___x_.Web, false);
        item.__xxxx___x_x_____x_xx(item.______xx_x_____xx_____, content);
        item.___xx_____x__xx__xx_____(item.______xx_x_____xx_____, folder);
        __x____xx_xx__xxxxx_x_x_ expFormulaEditor = __x____xx_xx__xxxxx_x_x_.__x____xx_xxx_____x__x_x(item);
        ((___xxx___x__xx___xx_xx_x)expFormulaEditor)._x__x__xx__xxxx_xx = ((___xxx___x__xx___xx_xx_x)expFormulaEditor)._x__x__xx__xxxx_xx * 2f;
        ((___xxx___x__xx___xx_xx_x)expFormulaEditor).__x_x__xxx__x_x_xxxxxx_x = scale;
        ((___xxx___x__xx___xx_xx_x)expFormulaEditor).________x__xxxx__x______(style, false);
        expFormulaEditor._____x______x_x_x_xx_xxx(filePath, width, height, padding, 1, mode, out result, (Action<int, float>)null);
    }

    /// <summary>
    /// Uses the same setup as the file variant, but sizeFactor is set directly instead of doubled.
    /// The rendered SKImage is returned instead of written, with 0f and false passed to the render.
    /// </summary>
    public static SKImage _xx_x____xxxxxx_x___x___(string content, string folder, int width, int height, int padding, byte mode, float scale, float sizeFactor, __xxx____x___xxxx_xxx___ style)
    {
        ____xx___xx_xx__xxxx_x__ item = new ____xx___xx_xx__xxxx_x__(__x___xxxx__xxxx_x___x_.Web, false);
        item.__xxxx___x_x_____x_xx(item.______xx_x_____xx_____, content);
        item.___xx_____x__xx__xx_____(item.______xx_x_____xx_____, folder);
        __x____xx_xx__xxxxx_x_x_ expFormulaEditor = __x____xx_xx__xxxxx_x_x_.__x____xx_xxx_____x__x_x(item);
        ((___xxx___x__xx___xx_xx_x)expFormulaEditor)._x__x__xx__xxxx_xx = sizeFactor;
        ((___xxx___x__xx___xx_xx_x)expFormulaEditor).__x_x__xxx__x_x_xxxxxx_x = scale;
        ((___xxx___x__xx___xx_xx_x)expFormulaEditor).________x__xxxx__x______(style, false);
        return expFormulaEditor.____xx__x__xx__xxxx_x(width, height, padding, 0f, mode, false);
    }
}
