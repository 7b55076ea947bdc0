/*
 * Handles dropping files and text into the notes editor and shows previews for the parts of a note
 * the pointer rests on. The action check stores the drop position in a field and highlights a
 * range; the can-drop test reads that position, and the drop handler re-runs that test, clears the
 * highlight and passes the dropped paths on for import. The preview handler tries four kinds of
 * content in turn: a marked thought ID, a file path, a URL with an icon, and finally arbitrary
 * text rendered as HTML. Each popup callback disposes its image before calling the same method.
 * Two static helpers render HTML to a file or an in-memory image, and a regex parser turns a URL
 * into a lookup key.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;

using Xwt;
using Xwt.Drawing;

using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
using WelreLio._x__x__xx_______xxxxx__x;

using Ixlerio;
using System.Text.RegularExpressions;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    /// <summary>
    /// The editor of notes that can contain text, images, WelreLio objects, files and folders.
    /// </summary>
    public partial class ___x____x_xxxx_x__x_____ : VBox, Ixlerio.Notes.IIxlerioNotesEditor
    {
        /// <summary>
        /// Performs the drop and returns whether anything was imported. It gives up before changing
        /// anything when the first flag is set or the second is clear. It then repeats the can-drop
        /// test, so a drop is rejected in exactly the cases the hover check rejects.
        /// </summary>
        private bool _xx__x__xx_xxxx_xx___xx_(object data)
        {
            if (__x_xxxx___xxxx_x_xxx.__xxx_xxxxxxxxxx__x_x_x_ || !___x__xx_x_xxxxxx___x_x)
            {
                return false;
            }
            bool isLink;
            if (!_x_x_xx_x____x_x_xx____(data, out isLink))
            {
                return false;
            }
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__ dropInfo = _xxx__x__x__xx__xx_x_x_x._x____xxxx__xxxx___x_x_(true, DragDropAction.All);
            WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_ areaInfo = new WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_(__x_x______xxxxxx_xxx_x_, __xxx___xx__xxx__x_____, WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.____x_____xx_xx__xx_x_xx.Undefined);
            // Passes nulls to the same call that the action check uses to show the start-to-target
            // range, which clears the drop highlight before the import runs.
            __x_xxxx___xxxx_x_xxx.___x_xxx_x_xx_xxxxxx_x_(null, null);
            WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_xx_x_x_x____xx_x__ dropped;
            // File drags pass their IDs together with the drag's own link flag. Text drags are
            // treated as a single path that is never a link, and the area info is first converted
            // by a helper.
            if (____x__xx__x_xxxxxx.HasDraggedFiles(data))
            {
                bool isLinkDrop;
                string[] ids = ____x__xx__x_xxxxxx.GetDraggedFiles(data, out isLinkDrop);
                dropped = _x_x_x__xxxxxx_xx__x___x._x_x__xx_xx____xxx_x__x(null, areaInfo, _x_x_x__xxxxxx_xx__x___x._x_xx___x___xxxx___xx_x_(dropInfo, ids), 0, isLinkDrop, ids);
            }
            else
            {
                // The can-drop test only returns true for file or text data, so reaching this
                // branch without text means the drag data changed between the check and the drop.
                if (!____x__xx__x_xxxxxx.HasDraggedText(data))
                {
                    throw new Exception(_xxxxxxxx__x_xxx_x_x__x("\u000F\u000F\r\u0017\u0006\u0018çÿ÷ý\u0080ÃÜÚÌã®°¬¾Æ\u0084\u009AÛL|tjmOIQx-$ ;;\u0011\t7\u0008àïÀæøÖÊÆÐ¯©", "ð\"\u0096°\r\u0086]ì"));
                }
                string path = ____x__xx__x_xxxxxx.GetDraggedText(data);
                // This uses the same predicate that sets isLink in the can-drop test. A text drop
                // that passed that test therefore also passes here.
                if (!Ixlerio.__x_xx_x__x_xx____x___._x___xx__xxx_x_xx___xx(path))
                {
                    throw new Exception(_xxxxxxxx__x_xxx_x_x__x("Rhlo\u0002JQY\u001E*\"?#A\n\nV\u0019öäâéÅÃ\u008EÔÒã«¥¬¾\u0085\u0085\u0099\u009Em~1owCC\u0014R6i9$~\u0004L&(Í", "I\u001B9h\u0084¢\u009C\tI"));
                }
                dropped = _x_x_x__xxxxxx_xx__x___x._x_x__xx_xx____xxx_x__x(_x_x_x__xxxxxx_xx__x___x._xxxxxx_______xxxxxxx_xx(areaInfo), _x_x_x__xxxxxx_xx__x___x._x_xx___x___xxxx___xx_x_(dropInfo, new string[1] { path }), 0, false, new string[1] { path });
            }
            // Once the import has finished, each enumerated item receives the dropped result, but
            // only while the global flag is set.
            foreach (_xxxx___x__x_xx_xxxxx__x item in ___x__xx_x____x___x_xxx_.____x__x___x____xxx_xx_x(_x_x_x__xxxxxx_xx__x___x._x_xx______xx_x_x_xxxx_))
            {
                if (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.__x_xx__x_xxx_x_xx___x_)
                {
                    item._x___xxx____x_x_____x_xx._x___xxx_x_x_____xx___xx(dropped);
                }
            }
            return true;
        }

        /// <summary>
        /// Shows one of two translated messages, chosen by size. The comparison is strict, so
        /// 50,000,001 gets the first message and exactly 50,000,000 falls through to the second.
        /// The translator index differs between them (1 versus 2).
        /// </summary>
        public void _x_x_xxx___x_xx__xx_x(long size)
        {
            if (size > 50000000L)
            {
                _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx__x_xxx_x_x__x("", ""), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx__x_xxx_x_x__x(">\u0018\nàÿÖþÈÜÀÄ\u0093\u0085¯¶¼\u0084®\u0083\u0094\u009BaBaMOHbTN$/", "ªp\rH\u0086Ôë&\u008F"), 1, false));
                return;
            }
            _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx__x_xxx_x_x__x("", "Â),Ø\u0090j¹½\u0019W"), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx__x_xxx_x_x__x("ó«¿·ª¥\u0083\u0087\u0081\u0093v%S}DBJ|Q\"-4\u0011,2\u0002\u001B7ãû÷ò", ""), 2, false));
        }

        /// <summary>
        /// Forwards all four arguments unchanged to the collaborator field, so the editor itself
        /// keeps no state for this call.
        /// </summary>
        public void ____x__xxx__x_x_xxx____x(Guid id, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__ mode, string title, string content)
        {
            _x_xx_xxx_xx___xx___xxx_.___x_______xxxxx____xx_(id, mode, title, content);
        }

        /// <summary>
        /// Returns true only when the array is non-empty and every path passes the resolve check. A
        /// null or empty array returns false, and the first path that fails ends the loop with
        /// false.
        /// </summary>
        private bool __x_x__xx__x_x_xxx_x_x_(string[] paths)
        {
            if (paths == null || paths.Length == 0)
            {
                return false;
            }
            foreach (string path in paths)
            {
                string resolvedPath;
                if (!Ixlerio.__x_xx_x__x_xx____x___.__x____xx_xx___xx_x___x(path, out resolvedPath))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Can the source object be dropped here?
        /// </summary>
        private bool _x_x_xx_x____x_x_xx____(object data, out bool isLink)
        {
            // Stays false for data that is neither files nor text. For files it becomes true if
            // the path check fails or if the value computed from the stored drop position differs
            // from _xx___xxx___x_xxxxx__x. That position is only current after the action check
            // has stored it.
            bool qqq = false;
            isLink = false;
            if (____x__xx__x_xxxxxx.HasDraggedFiles(data))
            {
                bool isLinkDrop;
                string[] paths = ____x__xx__x_xxxxxx.GetDraggedFiles(data, out isLinkDrop);
                if (!__x_x__xx__x_x_xxx_x_x_(paths) || ______x_xx_xx_xx_xxxxxxx.___x_x_x______xxx__xxx_(_x______xxxx__xxxx__x__) != _xx___xxx___x_xxxxx__x)
                {
                    qqq = true;
                }
            }
            else if (____x__xx__x_xxxxxx.HasDraggedText(data))
            {
                // isLink reports the predicate result even when the method returns false. Text
                // becomes droppable only when it is a link and the position comparison also
                // differs.
                string path = ____x__xx__x_xxxxxx.GetDraggedText(data);
                isLink = Ixlerio.__x_xx_x__x_xx____x___._x___xx__xxx_x_xx___xx(path);
                if (isLink && ______x_xx_xx_xx_xxxxxxx.___x_x_x______xxx__xxx_(_x______xxxx__xxxx__x__) != _xx___xxx___x_xxxxx__x)
                {
                    qqq = true;
                }
            }
            return qqq;
        }

        /// <summary>
        /// Can the source object be dropped here? Returns the drop action.
        /// </summary>
        private bool ___xxx__xx__x_x_____(object data, Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position, float x, float y, out Ixlerio.__x___xxxxx_xxxxxx__xxx action)
        {
            // Drop-action check used while dragging. Every rejection path sets the action to None
            // and returns false, so callers always get a defined out value.
            if (__x_xxxx___xxxx_x_xxx.__xxx_xxxxxxxxxx__x_x_x_ || !___x__xx_x_xxxxxx___x_x)
            {
                action = Ixlerio.__x___xxxxx_xxxxxx__xxx.None;
                return false;
            }
            // Must be stored before the can-drop test, because that test reads this field to
            // compare positions.
            _x______xxxx__xxxx__x__ = position;
            if (!_x_x_xx_x____x_x_xx____(data, out var flag))
            {
                action = Ixlerio.__x___xxxxx_xxxxxx__xxx.None;
                return false;
            }
            Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ start, target, end;
            // The end out-values are discarded. Only the start of each field's range is used, and
            // the second call overwrites end.
            ______x_xx_xx_xx_xxxxxxx.___xxxxxx_x_xxxx_xxx_xx_(_x__xxx__xxxxx____, true, out start, out end);
            ______x_xx_xx_xx_xxxxxxx.___xxxxxx_x_xxxx_xxx_xx_(_xx___xxx___x_xxxxx__x, true, out target, out end);
            // Moves the target to the previous first component, clamped at zero, with the second
            // component reset to 0. For example, (5, 7) becomes (4, 0) and (0, 3) becomes (0, 0).
            target = new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(Math.Max(0, target.___xxxxxxxx__xx__xx__x__ - 1), 0);
            __x_xxxx___xxxx_x_xxx.___x_xxx_x_xx_xxxxxx_x_(null, new Ixlerio._xxxxx_____x_x_x_xx_____._x___x_x_x_x_xxx___xx(start, target));
            // Link drops always report Link. In the else branch flag is false, so the helper
            // always receives true there.
            if (flag)
            {
                action = Ixlerio.__x___xxxxx_xxxxxx__xxx.Link;
            }
            else
            {
                Ixlerio.__x___xxxxx_xxxxxx__xxx obj = (Ixlerio.__x___xxxxx_xxxxxx__xxx)_xxx__x__x__xx__xx_x_x_x.____xx__xxxxx_x_x_x_xxx(!flag, DragDropAction.All);
                action = obj;
            }
            return true;
        }

        /// <summary>
        /// Acts only when the event range contains a marked thought ID. The text of the second
        /// range is parsed as an integer and passed to the helper with the ID. The selection is
        /// then collapsed to the start of the field's range, and a refresh is requested.
        /// </summary>
        private void _xx__x_____x_xxxx_xxxx(object sender, Ixlerio._x_xx_x____x_x_x_xx__xx.___xx_xxx_xxx_xxx___x__ e)
        {
            Guid? guid = _xx_xxx__x_xxx_x_x___xxx(e.__xx__xxx_x___xx__x__x_);
            if (guid.HasValue)
            {
                int value = int.Parse(______x_xx_xx_xx_xxxxxxx._xxx_x__x___x____xxxx(e.___xxx_xxx_x_x_xx__xx__x));
                _x_x_x__xxxxxx_xx__x___x._x___xx___xx__xx_x__xx(value, guid.Value);
                Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ start, end;
                ______x_xx_xx_xx_xxxxxxx.___xxxxxx_x_xxxx_xxx_xx_(_xx___xxx___x_xxxxx__x, true, out start, out end);
                __x_xxxx___xxxx_x_xxx.__x__x_xxxxxxx____xx_x_x(start, start, false);
                _x_xx_xxx_xx___xx___xxx_._xxxxx__x__xx_x___x_x__(___x_x______x______x_x_x, __xxx___xx__xxx__x_____);
            }
        }

        /// <summary>
        /// The marker is a prefix, the name of the Thought enum value and a suffix, joined
        /// together. The method finds its first occurrence in the range text and returns null if it
        /// is absent. Otherwise it parses as a Guid everything after the marker up to the first
        /// delimiter that follows.
        /// </summary>
        private Guid? _xx_xxx__x_xxx_x_x___xxx(Ixlerio._xxxxx_____x_x_x_xx_____._x___x_x_x_x_xxx___xx range)
        {
            string qqq = WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xx___xx__x_x__xx_xx_xx.______xxxx____x___xx__x._x_____x____xx_x_x__x_ + WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xx___xx__x_x__xx_xx_xx._x_xx_x_xxxxx_x_x___x__.Thought.ToString() + _xxxxxxxx__x_xxx_x_x__x("\u000F", "ÊU\u001Aå\u000CìÑÜ¤,");
            string text = ______x_xx_xx_xx_xxxxxxx._x_x_x______x_x____xxxxx(range.__xx____xx__xx_x__xxxxx_, range.__x_____xxxx_xxx_x_, false);
            int num = text.IndexOf(qqq);
            if (num == -1)
            {
                return null;
            }
            num += qqq.Length;
            string rest = text.Substring(num);
            int num2 = rest.IndexOf(_xxxxxxxx__x_xxx_x_x__x("#", "1ó\u0012ÒV\u0098$i"));
            return Guid.Parse(rest.Remove(num2));
        }

        /// <summary>
        /// Preview for the range under the pointer. The cases are tried in order, and the first one
        /// that matches shows its popup and returns: thought ID, file path, URL with an icon, or
        /// plain text as a fallback.
        /// </summary>
        private void _x___x__xxxx_x_xx___xxx(object sender, Ixlerio._x_xx_x____x_x_x_xx__xx._xxxx__x___xxxxxxx__xxxx e)
        {
            Guid? guid = _xx_xxx__x_xxx_x_x___xxx(e.___xxxx_xxx_x___xxx_x_x_);
            if (guid.HasValue)
            {
                // The thought's icon is 32 pixels. The popup callback owns the icon and disposes
                // it when the popup closes.
                WelreLio._x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x thought = _x_x_x__xxxxxx_xx__x___x.____x____x__xxxx_x___xx_(guid.Value);
                Xwt.Drawing.Image thoughtIcon = _____x______xx______xxxx._x_x_xx_xx____xx___xx__(thought, 32);
                _xxx__x__x__xx__xx_x_x_x._xxx__xx_xxxxx__x_xx_xx_(_x_x__xx_x_x__x_____x___, thought, thoughtIcon, delegate
                {
                    thoughtIcon.Dispose();
                    __x_xxxx___xxxx_x_xxx.______x____x__x_x_x_____();
                });
                return;
            }
            string text = ______x_xx_xx_xx_xxxxxxx._x_x_x______x_x____xxxxx(e.___xxxx_xxx_x___xxx_x_x_.__xx____xx__xx_x__xxxxx_, e.___xxxx_xxx_x___xxx_x_x_.__x_____xxxx_xxx_x_, true);
            if (Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._______xx_xxx_x_______x(text, out var filePath))
            {
                // A relative path is resolved against the folder of the same field used as the
                // drop target. It is then cut at the first occurrence of the delimiter character,
                // if that character is present.
                filePath = Path.Combine(______x_xx_xx_xx_xxxxxxx.__x___xxxxx___xx_xxxx_xx(_xx___xxx___x_xxxxx__x), filePath);
                int num = filePath.IndexOf(_xxxxxxxx__x_xxx_x_x__x("Ô", "*s{Þ)="));
                if (num != -1)
                {
                    filePath = filePath.Remove(num);
                }
                Xwt.Drawing.Image image = null;
                try
                {
                    // The full image is disposed once the thumbnail is made. A load failure is
                    // logged with the path and the exception, and leaves image null for the
                    // fallback below.
                    if (File.Exists(filePath))
                    {
                        Xwt.Drawing.Image fullImage = _x_x__x_xx_xx_xx__xx._xxxxxxx_x______xxxxxxxx.___x_xxx_x__x_____xx__x_(filePath, -1, -1);
                        // WithBoxSize fits the image into a 64-unit box and returns a new image,
                        // which is why the original can be disposed straight after.
                        image = fullImage.WithBoxSize(64.0);
                        fullImage.Dispose();
                    }
                }
                catch (Exception exception)
                {
                    ___xxxxx______x_xx_xx__._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xxxxxxxx__x_xxx_x_x__x("", "") + filePath + _xxxxxxxx__x_xxx_x_x__x(".;", ")Îá:\u00ADH_") + string.Format("{0}", exception)));
                }
                if (image == null)
                {
                    // An embedded resource image stands in whenever the file is missing or failed
                    // to load.
                    image = Xwt.Drawing.Image.FromResource(_xxxxxxxx__x_xxx_x_x__x("í¨¢\u008C§½\u008A\u0084ß¼eteasS\u0004xU^!('u'\u0004\0\u0003\u0007«üýý", "\u001DìÒÜ\u000C\u0084"));
                }
                // A missing file only produces a log entry with the path. No popup is shown in
                // that case, and the fallback image is not disposed.
                if (File.Exists(filePath))
                {
                    _xxx__x__x__xx__xx_x_x_x.____xxx__x_x__x_x__x_(_x_x__xx_x_x__x_____x___, image, filePath, delegate
                    {
                        image.Dispose();
                        __x_xxxx___xxxx_x_xxx.______x____x__x_x_x_____();
                    });
                }
                else
                {
                    ___xxxxx______x_xx_xx__._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xxxxxxxx__x_xxx_x_x__x("°ff`dtJL\u0012]2&)u/\u0017\u000B\u0003\u000C_«\u00ADòòÎÌ\u0090ÓÑ\u00A0¿ó´\u008E\u009CÏ\u0093\u0085l\u007Fg:", "±8ë$ê\"\u0006\u0005") + filePath));
                }
                return;
            }
            if (Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.__x_x__xx_xx_x__xx____xx(text, out var url, out var iconName))
            {
                // The icon is looked up by the name parsed from the text at 32 pixels, and the
                // popup callback disposes it.
                Xwt.Drawing.Image image2 = _____x______xx______xxxx.__xx___x__xx_x_x_x_x___(iconName, 32);
                _xxx__x__x__xx__xx_x_x_x._xx_x_xx____x_x_xxx__xxx(_x_x__xx_x_x__x_____x___, image2, url, iconName, delegate
                {
                    image2.Dispose();
                    __x_xxxx___xxxx_x_xxx.______x____x__x_x_x_____();
                });
            }
            else
            {
                // Fallback case: the range text is rendered as an HTML document. Relative
                // references resolve against the same folder, and the editor's current zoom and
                // options are applied.
                Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx document = new Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx(Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x.Html, false);
                // Appends the terminator only when the text does not already end with it, so the
                // text never ends up with it twice.
                if (!text.EndsWith(_xxxxxxxx__x_xxx_x_x__x("â", "\u0092\u0007ÚtÉU¨")))
                {
                    text += _xxxxxxxx__x_xxx_x_x__x("\u009E", "F\u0003¼\u008E:f");
                }
                document._xx_xxxx__xxx__xxxx___x_(document._x_xx___x_x_x___x_xxx_x, text);
                document._xx__xx__x_x_x_x___(document._x_xx___x_x_x___x_xxx_x, ______x_xx_xx_xx_xxxxxxx.__x___xxxxx___xx_xxxx_xx(_xx___xxx___x_xxxxx__x));
                Ixlerio._x_xx_x____x_x_x_xx__xx.__x_x__xx___x____xx_xx__ renderer = Ixlerio._x_xx_x____x_x_x_xx__xx.__x_x__xx___x____xx_xx__._xxx_x___x____x__x____x(document);
                ((Ixlerio._x_xx_x____x_x_x_xx__xx._x___xxx___x__xx_____xxx)renderer).__x___x___x__xxx__xxxx__ = __x_xxxx___xxxx_x_xxx.__x___x___x__xxx__xxxx__;
                ((Ixlerio._x_xx_x____x_x_x_xx__xx._x___xxx___x__xx_____xxx)renderer).__x_xxxx_xxx___x__xx___(___x_________x_______xx_(), false);
                string imagePath = _x_x__x_xx_xx_xx__xx.__x___xxx______xxx__xxx_._x_x_x_x_x___xx_x____xx(_xxxxxxxx__x_xxx_x_x__x("", ""));
                // Renders a 400x400 image to a temporary path. The progress callback does nothing.
                // Completion may come off the UI thread, so loading the image and showing the
                // popup are marshalled through Application.Invoke.
                renderer._x__xx_x___x_xx_xxxxxx_(imagePath, 400, 400, 0, 1, 0, (int progress, float value) =>
                {
                }, delegate
                {
                    Xwt.Application.Invoke(delegate
                    {
                        Xwt.Drawing.Image preview = _x_x__x_xx_xx_xx__xx._xxxxxxx_x______xxxxxxxx.___x_xxx_x__x_____xx__x_(imagePath, -1, -1);
                        _xxx__x__x__xx__xx_x_x_x.__xx_x__x____x_x_xx_x_x_(_x_x__xx_x_x__x_____x___, preview, text, delegate
                        {
                            preview.Dispose();
                            __x_xxxx___xxxx_x_xxx.______x____x__x_x_x_____();
                        });
                    }, true);
                });
            }
        }

        /// <summary>
        /// Copies the global value into the field first, because the refresh call that follows runs
        /// after it and sees the new value.
        /// </summary>
        internal void __xxxxxx____x_______x_x()
        {
            ___x_x___x_xx_xx_x___x__.__xxx__x_x_x_x_xx___xx_ = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx___x__x_xx__x__x_xxx;
            __x_xxxx___xxxx_x_xxx._x__xx___xxxxxxxxxx__xx_();
        }

        /// <summary>
        /// Renders HTML to a file, with relative references resolved against folder. The renderer's
        /// pixel scale is doubled from its current value, so a scale of 1 becomes 2. The resulting
        /// page count is returned through pageCount.
        /// </summary>
        public static void _______x__xx__x__x_____x(string html, string folder, string outputPath, int width, int height, int margin, byte format, out int pageCount, float zoom, Ixlerio._x_xx_x____x_x_x_xx__xx._x_xx_____xxx___x__xx_x_ options)
        {
            Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx document = new Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx(Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x.Html, false);
            document._xx_xxxx__xxx__xxxx___x_(document._x_xx___x_x_x___x_xxx_x, html);
            document._xx__xx__x_x_x_x___(document._x_xx___x_x_x___x_xxx_x, folder);
            Ixlerio._x_xx_x____x_x_x_xx__xx.__x_x__xx___x____xx_xx__ renderer = Ixlerio._x_xx_x____x_x_x_xx__xx.__x_x__xx___x____xx_xx__._xxx_x___x____x__x____x(document);
            ((Ixlerio._x_xx_x____x_x_x_xx__xx._x___xxx___x__xx_____xxx)renderer)._xxxx_xxxxxxx_xx_x_xxxx_ = ((Ixlerio._x_xx_x____x_x_x_xx__xx._x___xxx___x__xx_____xxx)renderer)._xxxx_xxxxxxx_xx_x_xxxx_ * 2f;
            ((Ixlerio._x_xx_x____x_x_x_xx__xx._x___xxx___x__xx_____xxx)renderer).__x___x___x__xxx__xxxx__ = zoom;
            ((Ixlerio._x_xx_x____x_x_x_xx__xx._x___xxx___x__xx_____xxx)renderer).__x_xxxx_xxx___x__xx___(options, false);
            renderer._x__xx_x___x_xx_xxxxxx_(outputPath, width, height, margin, 1, format, out pageCount, null);
        }

        /// <summary>
        /// Same setup as the file renderer, but the caller's pixelScale replaces the scale instead
        /// of doubling it. The result is returned as an in-memory SkiaSharp image rather than
        /// written to disk.
        /// </summary>
        public static SkiaSharp.SKImage _xxxx_xx_x_xxxxxxxx_x__(string html, string folder, int width, int height, int margin, byte format, float zoom, float pixelScale, Ixlerio._x_xx_x____x_x_x_xx__xx._x_xx_____xxx___x__xx_x_ options)
        {
            Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx document = new Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx(Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x.Html, false);
            document._xx_xxxx__xxx__xxxx___x_(document._x_xx___x_x_x___x_xxx_x, html);
            document._xx__xx__x_x_x_x___(document._x_xx___x_x_x___x_xxx_x, folder);
            Ixlerio._x_xx_x____x_x_x_xx__xx.__x_x__xx___x____xx_xx__ renderer = Ixlerio._x_xx_x____x_x_x_xx__xx.__x_x__xx___x____xx_xx__._xxx_x___x____x__x____x(document);
            ((Ixlerio._x_xx_x____x_x_x_xx__xx._x___xxx___x__xx_____xxx)renderer)._xxxx_xxxxxxx_xx_x_xxxx_ = pixelScale;
            ((Ixlerio._x_xx_x____x_x_x_xx__xx._x___xxx___x__xx_____xxx)renderer).__x___x___x__xxx__xxxx__ = zoom;
            ((Ixlerio._x_xx_x____x_x_x_xx__xx._x___xxx___x__xx_____xxx)renderer).__x_xxxx_xxx___x__xx___(options, false);
            return renderer.__xxxx_x__x__x_x__x__xx_(width, height, margin, 0f, format, false);
        }

        /// <summary>
        /// Parse URL to get the ID and welreLio ID if defined.
        /// </summary>
        private string _x_x__x__xxx_x__xx_____(string url)
        {
            // Normalizes one character before matching. Only a URL with exactly one regex match is
            // used: groups 1 and 2 resolve the two IDs, and groups 4 and 5 form the link key. Any
            // other input, or a failed ID lookup, returns null.
            url = url.Replace(_xxxxxxxx__x_xxx_x_x__x("ÿ", "Aud\u0088Z\u00184Ûàøa\u0008¯"), _xxxxxxxx__x_xxx_x_x__x("û", "àR¨ø'"));
            MatchCollection matches = _x__x_xxx_xx___x_xx_x__x.Matches(url);
            Guid brainId = default(Guid);
            Guid thoughtId = default(Guid);
            if (matches.Count == 1)
            {
                string brainIdStr = matches[0].Groups[1].Value;
                string idStr = matches[0].Groups[2].Value;
                if (_x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.__xx__x__xxxx_x__xx(brainIdStr, ref brainId) && _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx._x___xxx___xxxx_x____x_(brainId, idStr, ref thoughtId))
                {
                    string linkTypeIdStr = matches[0].Groups[4].Value;
                    string linkIdStr = matches[0].Groups[5].Value;
                    Guid linkTypeId = Guid.Parse(linkTypeIdStr);
                    // The key joins the group 4 text, a separator and the group 5 text. Group 4 is
                    // also parsed on its own as the link-type Guid.
                    string key = string.Concat(linkTypeIdStr, _xxxxxxxx__x_xxx_x_x__x("¤", "ø\u0089ã$=²"), linkIdStr);
                    return _x_x__x_xx_xx_xx__xx.__x___xxx______xxx__xxx_.___xx_x_x__xx____x_xxxxx(thoughtId, linkTypeId, key);
                }
            }
            return null;
        }
    }
}
