/*
 * Part of a notes editor control that accepts dropped files and links, reacts to hovering and
 * clicking on links in its text, and renders text to an image file or a SkiaSharp image. For a
 * drop, the drag-over handler first stores the hovered position in a shared field and calls the
 * shared acceptance check, which reads that field. The drop handler later runs the same check,
 * builds one drop result and hands it to each listener. The hover handler picks one preview per
 * link: an embedded id, a file path, a titled URL, or else the link text rendered to a temporary
 * picture. The two static methods build a throwaway document and view to do the same kind of
 * rendering without an editor instance.
 */
using Ixlerio;
using Ixlerio.Drawing;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using WelreLio;
using WelreLio.Core;
using WelreLio._xx__x_xxx__xxxxxxxxx_.__xxxxxx;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx____xxx__xx_xxxxxx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx;
using WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___;
using WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xxxx_xx_xx_xx___x___;
using WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____;
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______;

public partial class _xx__x_x__xxx___x_xxxxxx : VBox, Ixlerio._xxxxxx_xxxxx_xx_xx.IIxlerioNotesEditor
{
    /// <summary>
    /// Drop handler. It returns false without side effects while the first flag is set or the
    /// second is clear, or when the acceptance check rejects the data. A true return only means the
    /// drop was processed; it stays true even when no listener receives the result.
    /// </summary>
    private bool _x__x_xxx_xx_xx_xx_____(object data)
    {
        if (__x____x_____x_xx__x_x._xx__xx_x__x__x____xx_x_ || !_xx___xxx____xx__x__xx_x)
        {
            return false;
        }
        if (!_x___xxx_xxxx____xx(data, out var _))
        {
            return false;
        }
        // The allowed actions are worked out once here and then reused to build the result in both
        // the file branch and the URL branch.
        WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x allowedActions = __x_xxx___xxxxxx__x____.__xxxxxxxx_x____xxxxx_x(true, DragDropAction.All);
        WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____._xx____x__xx__x___xxxx_x source = new WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____._xx____x__xx__x___xxxx_x(_xx_xx____x_xx__x____x, _____xx___xx_x_x___xxx_x, (WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____._x_x_xxxx__x_x_x_x__x)(-1));
        // This member is called with two nulls here, while the drag-over handler calls it with a
        // computed range, so the state set during hovering is replaced before the result is built.
        __x____x_____x_xx__x_x._____x_x_____xxx_xx_x__((Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___)null, (Ixlerio.__x__x_xx__xx___x_x__xx._xx__x___x_x_x__xxx_x_xx)null);
        WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx result = null;
        // Files are checked before URLs, the same order the acceptance check uses, so data that
        // carries both is always handled as files.
        if (_x_xxxxxxx_xxxxxx__x_._____xx_x__x___xxxx_x__(data))
        {
            string[] files = _x_xxxxxxx_xxxxxx__x_._x_xxx__x_x__xxxxxx_x(data, out var isLink);
            // The file branch passes null as the first argument and forwards the link flag
            // reported by the file extraction, unlike the URL branch, which derives its first
            // argument from the source and always passes false.
            result = ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_)._xxxxx__x_____xx___xx_xx((string)null, source, WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx._x____x_xxx_x_x___xx__x(allowedActions, files), (WelreLio.____xxxxx_x_x__x_x___.__xxx__x__xx_xxxx___xx_)0, isLink, files);
        }
        else if (_x_xxxxxxx_xxxxxx__x_._xxxxxxxxxxx_xx__xxxxx_(data))
        {
            string url = _x_xxxxxxx_xxxxxx__x_._xx_xxxx__xx___x__xx(data);
            // The URL is checked again here; if it fails, an exception is thrown instead of
            // returning false.
            if (!Ixlerio._____xx_xxxx__xxxx_xxx._xx_xxx__x__xx_xx_xxx_x_(url))
            {
                throw new Exception(___xx_xx___x_xx_xx_xx__x("", ""));
            }
            result = ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_)._xxxxx__x_____xx___xx_xx(((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_)._x_x_xx_xxx_xx__x__x___x(source), WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx._x____x_xxx_x_x___xx__x(allowedActions, new string[] { url }), (WelreLio.____xxxxx_x_x__x_x___.__xxx__x__xx_xxxx___xx_)0, false, new string[] { url });
        }
        else
        {
            throw new Exception(___xx_xx___x_xx_xx_xx__x("", "»\u001F\u0006Q>"));
        }
        // Each listener gets the same result object, but only while the static flag tested inside
        // the loop is true; when it is false the loop still runs and calls nothing.
        foreach (var listener in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_)._xxxx____x__xx____x_x_x))
        {
            if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x_xxx_xx_x___xx___x_xx)
            {
                listener.__xxx_x________xxxxx_x_._x__x_____xx_x_xx__xxx_(result);
            }
        }
        return true;
    }

    /// <summary>
    /// Shows one of two message pairs depending on the size passed in. The comparison is strict:
    /// 60,000,000 takes the first branch with texts 0 and 1, while exactly 50,000,000 falls through
    /// to texts 0 and 2.
    /// </summary>
    public void _____xxxx__xxx_x___x_x(long _x_xx__xxx_x___x_xxx___)
    {
        if (_x_xx__xxx_x___x_xxx___ > 50000000)
        {
            ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("\u008c*ò\u0097\u009c\u008fÿ\u008etqsUU\u0093\u0007S\u0089USý§Ä\u009aËbr\bùäôýåüîêÂéµ£ÚÊÜ\u00AD", "UA\u0092\u000Cü½\u009D"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x(";\u0013÷ïâÝûÏÙÛÉì\u0088´³»\u0081¥\u009E\u009BelYdJJC\u007F[3/*", "$0\u000C\u0015"), 1, false));
            return;
        }
        ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("£\u009B\u008FfyT|vRBF\u0015\u0003-42:,\u0001\u0012\u001DäÁüÂòËçÓË§¢", "Kdà]"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("{¯»ß\u00ADÎO£Ö\u0010±òøÅÿÀ¤É´ü§\u0094ÄÊ¤å¨ÌÞ¿\u0013í\u0091öÙ³¯÷iÇAhòÊ", "ÄAª´Xt2«ð"), 2, false));
    }

    /// <summary>
    /// Forwards all four arguments unchanged to the helper held in the field; nothing is checked
    /// here.
    /// </summary>
    public void __x___xxxxxxxxxxxxx_____(System.Guid ___xx_x_xxx__xxxx_x__xx_, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x ___xx___xxxxx_______x_, string _x_xxxx_xx_xx__xxxx__x, string _xxx_xxx_xxx__x__x_x)
    {
        _xxxx_xxxx_xx_x_xx_xx_._x_xxx__x_xxxx___xx_x___(___xx_x_xxx__xxxx_x__xx_, ___xx___xxxxx_______x_, _x_xxxx_xx_xx__xxxx__x, _xxx_xxx_xxx__x__x_x);
    }

    /// <summary>
    /// True only when the array is non-empty and every entry passes the per-file check. Null or an
    /// empty array gives false, and the first failing entry ends the loop.
    /// </summary>
    private bool _x__xxxx__x_x__xx_xxxx(string[] files)
    {
        if (files == null || files.Length == 0)
        {
            return false;
        }
        string[] array = files;
        foreach (string file in array)
        {
            if (!Ixlerio._____xx_xxxx__xxxx_xxx._xxx____x____xxxx_xxx___(file, out var _))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Shared acceptance rule for drag-over and drop. For files, the data is accepted when some
    /// file fails the per-file check or when the stored position maps to something other than the
    /// compared field. For a URL, the URL must be valid and the same position test must hold. Any
    /// other data is rejected. The position comes from the field the drag-over handler writes, so a
    /// drop is judged against the last hovered position.
    /// </summary>
    private bool _x___xxx_xxxx____xx(object data, out bool isValidLink)
    {
        bool accepted = false;
        // The out flag is reset first so it stays false for files and for rejected data; only the
        // URL branch sets it.
        isValidLink = false;
        if (_x_xxxxxxx_xxxxxx__x_._____xx_x__x___xxxx_x__(data))
        {
            string[] files = _x_xxxxxxx_xxxxxx__x_._x_xxx__x_x__xxxxxx_x(data, out var _);
            // Example: two files that both pass the check, dropped where the position maps to the
            // compared field, are rejected; if one of them fails the check, the drop is accepted
            // wherever it lands.
            if (!_x__xxxx__x_x__xx_xxxx(files) || __x__xx__x__xxx____xx._xxxxxx____xx_xxxxx_x__x(___xxxx_xxxx____xx_x) != ____xx__x_x__xx____xx__)
            {
                accepted = true;
            }
        }
        else if (_x_xxxxxxx_xxxxxx__x_._xxxxxxxxxxx_xx__xxxxx_(data))
        {
            string url = _x_xxxxxxx_xxxxxx__x_._xx_xxxx__xx___x__xx(data);
            isValidLink = Ixlerio._____xx_xxxx__xxxx_xxx._xx_xxx__x__xx_xx_xxx_x_(url);
            if (isValidLink && __x__xx__x__xxx____xx._xxxxxx____xx_xxxxx_x__x(___xxxx_xxxx____xx_x) != ____xx__x_x__xx____xx__)
            {
                accepted = true;
            }
        }
        return accepted;
    }

    /// <summary>
    /// Drag-over handler. It reports effect 0 and false while the editor flags block input or the
    /// data is rejected; otherwise it computes a range from two stored items and hands it to the
    /// editor before choosing the effect.
    /// </summary>
    private bool _xx____x_x_x__xxxx___x(object data, Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ position, float x, float y, out Ixlerio._x_x_x___xxxx_xx______x_ effect)
    {
        if (__x____x_____x_xx__x_x._xx__xx_x__x__x____xx_x_ || !_xx___xxx____xx__x__xx_x)
        {
            effect = (Ixlerio._x_x_x___xxxx_xx______x_)0;
            return false;
        }
        // The position must be stored before the acceptance check, because that check reads this
        // field rather than taking the position as an argument.
        ___xxxx_xxxx____xx_x = position;
        if (!_x___xxx_xxxx____xx(data, out var isValidLink))
        {
            effect = (Ixlerio._x_x_x___xxxx_xx______x_)0;
            return false;
        }
        __x__xx__x__xxx____xx._x____x____x_xx_xx_x_x__(_xxxxx___x___xxxx__xxx_, true, out Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ start, out _);
        __x__xx__x__xxx____xx._x____x____x_xx_xx_x_x__(____xx__x_x__xx____xx__, true, out Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ end, out _);
        // The end is rebuilt with its first coordinate reduced by one and its second set to 0, so
        // the range stops before the item the end was taken from.
        end = new Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___(end._x_____x_xxxxxxxxx____xx - 1, 0);
        __x____x_____x_xx__x_x._____x_x_____xxx_xx_x__((Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___)null, new Ixlerio.__x__x_xx__xx___x_x__xx._xx__x___x_x_x__xxx_x_xx(start, end));
        // A valid link always gives effect 1. Otherwise the effect is the helper's action cast to
        // the effect type; the first argument is always true in this branch, because the link flag
        // is known to be false.
        if (isValidLink)
        {
            effect = (Ixlerio._x_x_x___xxxx_xx______x_)1;
        }
        else
        {
            DragDropAction id = __x_xxx___xxxxxx__x____.____xxx____xxx_xxxx__x_(!isValidLink, DragDropAction.All);
            effect = (Ixlerio._x_x_x___xxxx_xx______x_)id;
        }
        return true;
    }

    /// <summary>
    /// Click handler. It does nothing unless the clicked range holds an embedded Guid. int.Parse
    /// throws if the text read for the other argument is not an integer. After the call that uses
    /// both values, the caret is collapsed to the start of the stored item and a refresh call
    /// follows.
    /// </summary>
    private void _x____xxxxx__x_____xx___(object sender, Ixlerio._xxxxxx_xxxxx_xx_xx._xxxx____x__xxx_x____xx e)
    {
        System.Guid? guid = _x_x_xx__x_xx_xx_xx_xxx_(e._xxx___x______x____x__x);
        if (guid.HasValue)
        {
            int num = int.Parse(__x__xx__x__xxx____xx.____xx__xxx_____xx___xxx(e.___x_xxx______x__xxx));
            ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).__xxx_xxxxx_xxx_xx_xx__(num, guid.Value);
            __x__xx__x__xxx____xx._x____x____x_xx_xx_x_x__(____xx__x_x__xx____xx__, true, out Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ start, out _);
            __x____x_____x_xx__x_x.____xxx__xx__xx___x__xxx(start, start, false);
            _xxxx_xxxx_xx_x_xx_xx_.___x___x_xx_x_xxx__x_x_x(_x___x_xx__x_xxx_xxx____, _____xx___xx_x_x___xxx_x);
        }
    }

    /// <summary>
    /// Finds an embedded Guid in the text of a range. The marker is a prefix string, the text of
    /// enum value 2 and a suffix character. The Guid is the text between the end of the first
    /// marker match and the next delimiter, and the result is null only when no marker is found.
    /// </summary>
    private System.Guid? _x_x_xx__x_xx_xx_xx_xxx_(Ixlerio.__x__x_xx__xx___x_x__xx._xx__x___x_x_x__xxx_x_xx range)
    {
        string text = WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xxxxxx_x__x__xxx._x_xxx__x__x_______xx___ + ((WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___._x_xx____x_x_xx______xx)2).ToString() + ___xx_xx___x_xx_xx_xx__x("L", "");
        string text2 = __x__xx__x__xxx____xx._xx___x_______x____x__(range.__xx_x_____xxxx__xx_xxx_, range._xxxx_x____xxxx___xx_xx, false);
        int num = text2.IndexOf(text);
        if (num == -1)
        {
            return null;
        }
        num += text.Length;
        string text3 = text2.Substring(num);
        int length = text3.IndexOf(___xx_xx___x_xx_xx_xx__x("D", ""));
        // If the delimiter is missing, IndexOf returns -1 and Remove throws
        // ArgumentOutOfRangeException; text that is not a Guid makes Guid.Parse throw
        // FormatException.
        return System.Guid.Parse(text3.Remove(length));
    }

    /// <summary>
    /// Hover handler. It tries the previews in a fixed order and stops at the first that applies.
    /// Each preview passes a callback that disposes its image and then calls the same editor
    /// method, so the image lives until the preview closes.
    /// </summary>
    private void _x_xxxxx__x__x____x____(object sender, Ixlerio._xxxxxx_xxxxx_xx_xx.__xx_xxxx___xx____x_xxxx e)
    {
        System.Guid? guid = _x_x_xx__x_xx_xx_xx_xxx_(e._x_x____xx______xx_xxx_x);
        if (guid.HasValue)
        {
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x thought = ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).____x__x_x__x_xx_xx____x(guid.Value);
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x__xxx_xx_xx_xxx__ thoughtInfo = _xxxxxxx___x_x_xxx___x_.___x__x__xx___x_x____xx_(thought);
            Xwt.Drawing.Image icon = DistribHelpers.__xxxx_xxx_____x__xxx_x_(thoughtInfo, 32);
            // The icon is built at size 32 from the resolved item's info and disposed only inside
            // the closing callback, not after this call returns.
            __x_xxx___xxxxxx__x____._xxxxxx___x___xx_x___x_x(___x__xx____x____x__xx_, thoughtInfo, icon, delegate
            {
                icon.Dispose();
                __x____x_____x_xx__x_x.___x__x__xxxx_x__xxx__();
            });
            return;
        }
        string linkText = __x__xx__x__xxx____xx._xx___x_______x____x__(e._x_x____xx______xx_xxx_x.__xx_x_____xxxx__xx_xxx_, e._x_x____xx______xx_xxx_x._xxxx_x____xxxx___xx_xx, true);
        if (Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_.__x__x__xxxxxx__x(linkText, out string path))
        {
            // A parsed path is taken relative to the directory of the stored item. Everything from
            // the first occurrence of the marker onward is cut off before the file is tested.
            path = Path.Combine(__x__xx__x__xxx____xx.__xx___xxxx_x_x_x_xxxx_(____xx__x_x__xx____xx__), path);
            int index = path.IndexOf(___xx_xx___x_xx_xx_xx__x("Ò", "Õ\tÍE,ý\u00032ó"));
            if (index != -1)
            {
                path = path.Remove(index);
            }
            Xwt.Drawing.Image preview = null;
            try
            {
                if (File.Exists(path))
                {
                    // The loaded image is scaled into a 64-unit box and the original is disposed
                    // at once; only the scaled copy is kept.
                    Xwt.Drawing.Image image = ___xxxx_x_x_xx__x_____x.Images._xx_xxxxxx___x_xxx__x___(path, -1, -1);
                    preview = image.WithBoxSize(64d);
                    image.Dispose();
                }
            }
            catch (Exception ex)
            {
                // A load failure is logged with code 518 together with the path and the exception,
                // and the preview stays null so the fallback below is used.
                _x___xx_____xx___x_x_x_x.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(___xx_xx___x_xx_xx_xx__x("ÊîþÁÛÆÐ¯©î¢´\u008A\u0086\u0094ØlhoquMM\u0011QR'*1{\u0004\u0006\u0002W\u001A÷íôºÀÆË\u0096Ù¶¤¢ù\u0086\u0095\u0081\u0098Ü", ""), path, ___xx_xx___x_xx_xx_xx__x("ÈÙ", ""), $"{ex}"), Array.Empty<object>()), 518);
            }
            if (preview == null)
            {
                preview = Xwt.Drawing.Image.FromResource(___xx_xx___x_xx_xx_xx__x("è«¯\u0093ª¾\u008F\u0083Ú¿fyzlpV\u0003}V#.5$p \u0001\u0003\u000Eø¦ÿøú", "~½\u0016j\u0081é\u000B"));
            }
            // File.Exists is checked again here, so a path that does not exist shows no preview at
            // all, even though a fallback image was loaded; it is only logged, with code 530.
            if (File.Exists(path))
            {
                __x_xxx___xxxxxx__x____._x__x_x__x__x_xxxx___xx(___x__xx____x____x__xx_, preview, path, delegate
                {
                    preview.Dispose();
                    __x____x_____x_xx__x_x.___x__x__xxxx_x__xxx__();
                });
                return;
            }
            _x___xx_____xx___x_x_x_x.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(___xx_xx___x_xx_xx_xx__x("", "ç\u0093«¨ÐO\täÏÛK=%ù") + path, Array.Empty<object>()), 530);
            return;
        }
        if (Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_.__x___x___xxx____xxx_x__(linkText, out string title, out string url))
        {
            // A titled URL gets an icon of size 32 derived from the URL, shown with the title and
            // the URL.
            Xwt.Drawing.Image icon = DistribHelpers._x_x_x__xxx_xxxxxxx(url, 32);
            __x_xxx___xxxxxx__x____.___x__xxx_x_xxxxxxx___(___x__xx____x____x__xx_, icon, title, url, delegate
            {
                icon.Dispose();
                __x____x_____x_xx__x_x.___x__x__xxxx_x__xxx__();
            });
            return;
        }
        // Fallback preview. The link text itself is rendered through a new document with kind 2
        // and the stored item's directory as its second value, after a suffix is appended when the
        // text lacks the tested ending.
        Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx document = new Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx((Ixlerio.__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x)2, false);
        if (!linkText.EndsWith(___xx_xx___x_xx_xx_xx__x("_", "")))
        {
            linkText += ___xx_xx___x_xx_xx_xx__x(")", "ØG~\u0084É^\u0002HÛ");
        }
        document._xxxxxx_xxx___xxxx_xx_x(document._xxx_xx__x___xx_xxx_xx__, linkText);
        document.__xxxxx_xx__xxxx__xx__x_(document._xxx_xx__x___xx_xxx_xx__, __x__xx__x__xxx____xx.__xx___xxxx_x_x_x_xxxx_(____xx__x_x__xx____xx__));
        Ixlerio._xxxxxx_xxxxx_xx_xx._xx__xx__xx___x__xxxxx_ view = Ixlerio._xxxxxx_xxxxx_xx_xx._xx__xx__xx___x__xxxxx_._x___x____xxxx___x_xx_x(document);
        ((Ixlerio._xxxxxx_xxxxx_xx_xx.___xx_x___x_xxx__xxxxx_)view)._xxxxx____x___xx__xxxx = __x____x_____x_xx__x_x._xxxxx____x___xx__xxxx;
        ((Ixlerio._xxxxxx_xxxxx_xx_xx.___xx_x___x_xxx__xxxxx_)view).___xx_x_x_x_xx_xxx(_x_x_xx__x_xxx___xx____x(), false);
        // The render writes to a temporary file at 400 by 400 with an empty progress callback.
        string imageFile = ___xxxx_x_x_xx__x_____x.TempFiles._x_xx__xx_xx__xx_xxx__(___xx_xx___x_xx_xx_xx__x("EznqzAOf\\83`%2\u0004", ""));
        view._x_xx__xx__xxx___xx___(imageFile, 400, 400, 0, 1, (byte)0, (int progress, float fraction) =>
        {
        }, delegate
        {
            // The completion callback hands the work to the UI thread through
            // Xwt.Application.Invoke before the image file is loaded and shown.
            Xwt.Application.Invoke(delegate
            {
                Xwt.Drawing.Image rendered = ___xxxx_x_x_xx__x_____x.Images._xx_xxxxxx___x_xxx__x___(imageFile, -1, -1);
                __x_xxx___xxxxxx__x____.____xxxx_xxx_xx__xxx(___x__xx____x____x__xx_, rendered, linkText, delegate
                {
                    rendered.Dispose();
                    __x____x_____x_xx__x_x.___x__x__xxxx_x__xxx__();
                });
            }, true);
        });
    }

    /// <summary>
    /// Copies the current value of the static setting into the field first, then calls the editor
    /// method, so that call already sees the new value.
    /// </summary>
    internal void _xx_x__xx_x_xxxxx_x__x__()
    {
        __x_xx_xx_x___xx__xx_x.___x__xx_x_x____x__xx_ = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx___x__xxx_xxxx__xx;
        __x____x_____x_xx__x_x._xx__xxxx__xxxx____xx__x();
    }

    /// <summary>
    /// Static render to a file. It builds a kind-2 document from the two strings, doubles the
    /// view's scale-like property from its default, sets the second property from the float
    /// argument and applies the style object before rendering.
    /// </summary>
    public static void _____xx_x____x_xx___x__(string ___x__xxx_xx__xxxxx_x__, string __xxxx_x___x___x____xxx, string _x_xxx__x___xx__xxxxxx, int ___x__x_xx_x___x_x_x____, int ___xx_x_x____xxxxxx, int ____xx___xx_x_xx__x__xx_, byte ___xxx__x______xx____x, out int _xxxxxxx_x_x__x___x, float _x____x_x__x__xxxxx_x_x, Ixlerio._xxxxxx_xxxxx_xx_xx._xx_xx_xxxx__x___x__xx_x _x_xx_x_xx__xxx___xx_x_)
    {
        Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx obj = new Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx((Ixlerio.__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x)2);
        obj._xxxxxx_xxx___xxxx_xx_x(obj._xxx_xx__x___xx_xxx_xx__, ___x__xxx_xx__xxxxx_x__);
        obj.__xxxxx_xx__xxxx__xx__x_(obj._xxx_xx__x___xx_xxx_xx__, __xxxx_x___x___x____xxx);
        Ixlerio._xxxxxx_xxxxx_xx_xx._xx__xx__xx___x__xxxxx_ obj2 = Ixlerio._xxxxxx_xxxxx_xx_xx._xx__xx__xx___x__xxxxx_._x___x____xxxx___x_xx_x(obj);
        ((Ixlerio._xxxxxx_xxxxx_xx_xx.___xx_x___x_xxx__xxxxx_)obj2)._xx___xxxx_x__x_xxx_x_x_ = ((Ixlerio._xxxxxx_xxxxx_xx_xx.___xx_x___x_xxx__xxxxx_)obj2)._xx___xxxx_x__x_xxx_x_x_ * 2f;
        ((Ixlerio._xxxxxx_xxxxx_xx_xx.___xx_x___x_xxx__xxxxx_)obj2)._xxxxx____x___xx__xxxx = _x____x_x__x__xxxxx_x_x;
        ((Ixlerio._xxxxxx_xxxxx_xx_xx.___xx_x___x_xxx__xxxxx_)obj2).___xx_x_x_x_xx_xxx(_x_xx_x_xx__xxx___xx_x_, false);
        // The render passes the caller's size and format values plus a fixed 1, returns its count
        // through the out parameter and gets no progress callback.
        obj2._x_xx__xx__xxx___xx___(_x_xxx__x___xx__xxxxxx, ___x__x_xx_x___x_x_x____, ___xx_x_x____xxxxxx, ____xx___xx_x_xx__x__xx_, 1, ___xxx__x______xx____x, out _xxxxxxx_x_x__x___x, (Action<int, float>)null);
    }

    /// <summary>
    /// Static counterpart that returns an SKImage. Unlike the file version, it sets the property to
    /// the supplied value instead of doubling the default, and it passes 0f and false to the render
    /// call.
    /// </summary>
    public static SKImage __x__xx_x____x_xxxx____x(string __xxx__x_x_xxx_____x___x, string ______x_x_x____xx___x___, int ____x__xxxx__xx__xxxx, int _x__x_x_x_____xxxx_xxx__, int _xxxx_x__xxx__xxxxxxxx_x, byte __xxx_x___xx_x_____x_x, float __x______xx_xx_x__x_____, float __x__x__xx_xx_xx_xxx___x, Ixlerio._xxxxxx_xxxxx_xx_xx._xx_xx_xxxx__x___x__xx_x _____x__x_xxxxxxx__xxx_x)
    {
        Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx obj = new Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx((Ixlerio.__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x)2);
        obj._xxxxxx_xxx___xxxx_xx_x(obj._xxx_xx__x___xx_xxx_xx__, __xxx__x_x_xxx_____x___x);
        obj.__xxxxx_xx__xxxx__xx__x_(obj._xxx_xx__x___xx_xxx_xx__, ______x_x_x____xx___x___);
        Ixlerio._xxxxxx_xxxxx_xx_xx._xx__xx__xx___x__xxxxx_ obj2 = Ixlerio._xxxxxx_xxxxx_xx_xx._xx__xx__xx___x__xxxxx_._x___x____xxxx___x_xx_x(obj);
        ((Ixlerio._xxxxxx_xxxxx_xx_xx.___xx_x___x_xxx__xxxxx_)obj2)._xx___xxxx_x__x_xxx_x_x_ = __x__x__xx_xx_xx_xxx___x;
        ((Ixlerio._xxxxxx_xxxxx_xx_xx.___xx_x___x_xxx__xxxxx_)obj2)._xxxxx____x___xx__xxxx = __x______xx_xx_x__x_____;
        ((Ixlerio._xxxxxx_xxxxx_xx_xx.___xx_x___x_xxx__xxxxx_)obj2).___xx_x_x_x_xx_xxx(_____x__x_xxxxxxx__xxx_x, false);
        return obj2._x_x_xxxx_____x___x___x_(____x__xxxx__xx__xxxx, _x__x_x_x_____xxxx_xxx__, _xxxx_x__xxx__xxxxxxxx_x, 0f, __xxx_x___xx_x_____x_x, false);
    }

    /// <summary>
    /// Turns link text into a temporary file path. After one character is replaced, the pattern
    /// must match exactly once; zero or several matches give null.
    /// </summary>
    private string _xxx___x_xx_x__xx_xx_xx(string input)
    {
        input = input.Replace(___xx_xx___x_xx_xx_xx__x("\u001E", "ÀÓ<q\u001D¹¼"), ___xx_xx___x_xx_xx_xx__x("n", "XwC.\u001F¸%²$Ã"));
        MatchCollection matchCollection = _____x_xx_xx_xx__x____xx.Matches(input);
        System.Guid brainId = default;
        System.Guid thoughtId = default;
        if (matchCollection.Count == 1)
        {
            string value = matchCollection[0].Groups[1].Value;
            string text = matchCollection[0].Groups[2].Value;
            // Both lookups must succeed, and the second one uses the id filled in by the first, so
            // their order matters; if either fails the method returns null.
            if (___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x.___xxxxx_xx__xx__xxx__(value, ref brainId) && ___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._x_xxxx____xx____x__x_x_(brainId, text, ref thoughtId))
            {
                string value2 = matchCollection[0].Groups[4].Value;
                string value3 = matchCollection[0].Groups[5].Value;
                // Group 4 must be a valid Guid or Guid.Parse throws. Groups 4 and 5 are then
                // joined with a separator into the name passed to the temp-file helper.
                Guid from = Guid.Parse(value2);
                string text2 = value2 + ___xx_xx___x_xx_xx_xx__x("²", "") + value3;
                return ___xxxx_x_x_xx__x_____x.TempFiles._xx_xx_x___x___xxxxx___(thoughtId, from, text2);
            }
        }
        return null;
    }
}
