/*
 * Handles drag-and-drop, link previews and offscreen rendering for a note editor view. The
 * drag-over handler stores the drop position, validates the data and passes a line range to the
 * editor. The drop handler then runs the same validation, which reads that stored position, so it
 * depends on a drag-over call having happened first. It then creates items from the dropped files
 * or URL and hands the result to listeners. Two event handlers pull a GUID out of marked text in a
 * range and act on the matching item, or else build a preview. Two static methods render a
 * one-block document to a file or to an SKImage.
 */
using Ixlerio;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___.__xxx____xx_x_____xx___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public partial class _______x__xx_x_xx______x : VBox, Ixlerio.Notes.IIxlerioNotesEditor
    {
        /// <summary>
        /// Drop handler. It returns false without side effects when the editor flag is set or the
        /// enabling field is false, or when validation rejects the data. Otherwise it creates items
        /// and returns true, or throws if the text is not a URL or the data is neither files nor
        /// text.
        /// </summary>
        private bool ___xxx_xxx___x__xx_x_(object data)
        {
            // The same guard as the drag-over handler, so drop and drag-over refuse data under the
            // same conditions.
            if (_x___x____xxx__x_x__x._xxx_x__xxxxxxxxxxx_x_ || !___x_xxxxx______x__x___)
            {
                return false;
            }
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_ linkMode;
            WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx target;
            WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ created;
            bool isUrl;
            // Validation reads the position stored by the last drag-over call. The isUrl value it
            // returns is not used further here, because the branches below test the data kind
            // again.
            if (!_xx_____xx_x_xx_xxxx_x_(data, out isUrl))
            {
                return false;
            }
            linkMode = _xx__xx__x_x_xxx_x_xx___._x___xxxx_x__x_xx(true, Xwt.DragDropAction.All);
            // The target is built from two editor fields, with -1 cast to the enum as its third
            // value.
            target = new WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx(_xx__xxx_____xx___xx_xx_, _x__xxx___xxxxxxxx_xxx, unchecked((WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_)(-1)));
            // Both arguments are null here, while drag-over passes a computed range in the same
            // call, so the range set during dragging is replaced once the drop is handled.
            _x___x____xxx__x_x__x._xx__xx__x___x_x__x____(null, null);
            created = null;
            if (_______x_x_xx_x_xx___xx._x_x_x_xxxx__x_x_x___x(data))
            {
                string[] files;
                bool filesOption;
                files = _______x_x_xx_x_xx___xx.__xx_______x__xx__x_x_x_(data, out filesOption);
                // For files, the first argument is null and the option flag returned with the file
                // list is passed through. The mode argument comes from the static helper applied
                // to the link mode and the paths.
                created = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xxx_xxxx_x_x__x_____x_x(null, target, WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__.__x__xx_____x__x_x__(linkMode, files), 0, filesOption, files);
            }
            else if (_______x_x_xx_x_xx___xx.___xxxx___xxxx_x__x___x(data))
            {
                string url = _______x_x_xx_x_xx___xx.__xxxxxx_x__xx__x_x__xx(data);
                // The URL is checked again here even though validation already required it, so a
                // mismatch between the two checks ends in an exception, not a silent skip.
                if (!Ixlerio.MarkdownRegexHelper.IsUrl(url))
                {
                    throw new System.Exception(______xx_x__x_xx_xxx__x("NDP[\u0016^%%r6\u000E\u000B\u0017U\u001EæªõêðÖÝÑßâ¨¾÷¿\u0091\u0098\u0092\u0099jduyj\u0005[[_/h&\"}\r\u0018R\u0018\u00A0ÒÜÙ", "ÂÐW/;ðÓ\u0097;I»y\u0089w0X"));
                }
                // For a URL, the first argument is derived from the target, the option is false,
                // and the single URL is wrapped in one-element arrays to match the file path
                // signature.
                created = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._xxx_xxxx_x_x__x_____x_x(((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._x_xxx__x____x_xx____xxx(target), WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__.__x__xx_____x__x_x__(linkMode, new string[]
                {
                    url
                }), 0, false, new string[]
                {
                    url
                });
            }
            else
            {
                throw new System.Exception(______xx_x__x_xx_xxx__x("\u001C>2&\u0015\t\u0010\u000Eäì¯òïËÛ\u0092Ý¡³¯õµ\u008DÊ¾\u008Eeu||xFi^UO*( >&\u001B\u0011\u00101õéáûÕÁÀØ", ""));
            }
            // Every listener returned by the enumeration is visited, but each one is notified only
            // while the static flag holds. The flag is re-read on each pass, and created may be
            // null if the method above returned null.
            foreach(__xxx_xxxx_x_x__x__x_x_x listener in ___xx____xxxxxx_xx_x__x._x__xxx____x_x_____x__x(((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x).__xx_xx_xxxxx___xx_xxx__))
            {
                if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx_x___xx_xx_x__x__x)
                {
                    listener._x_x__x_xxxx__x__xx_.__x____x_xxx__xxx_xxxx_x(created);
                }
            }
            return true;
        }

        /// <summary>
        /// Reports a size check to the user through the static message call. Both branches use text
        /// index 0 for the first string and differ only in the second (index 1 or 2).
        /// </summary>
        public void _xxxx_x___xx__xx_xx___x_(long fileSize)
        {
            // The limit is strictly greater than 50,000,000 bytes, so a size of exactly 50,000,000
            // takes the second message. 50,000,001 takes the first.
            if (fileSize > 50000000L)
            {
                ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("ØòÐÎÁü¤®ºº®Í«\u0095\u009CecGx}DOxKk)\"\u0018:\u0010\u000E\u0015", "Ñ\u0096¨\u0085è\u00A0\tt"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("\u0084¾¬º\u0095¨\u0090\u0092wec6^BIQ_\u000B$10;,\u001F'\u0015îÄîäúÁ", ""), 1, false));
                return;
            }
            ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("G\u007Fc{ViWS5'=x\u001C\0\u000F\u0017\u001DÉêïòùêÙå×Ð\u008A¬¦¼\u0087", "rM×q\tk¹\u0098"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(______xx_x__x_xx_xxx__x("½\u0095vlcRzLX\\Ho\t+28\0\"\u001F\u0018çâÇæÈÌÅýÙÍ¡¨", ""), 2, false));
        }

        /// <summary>
        /// Pure pass-through to the field's method with the same four arguments.
        /// </summary>
        public void ___x_____xxxxx_x_x__xx_x(System.Guid itemId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x itemType, string text, string extra)
        {
            ___xxx_xx_xx__________._x_______x_xxx_xxxx_x_x(itemId, itemType, text, extra);
        }

        /// <summary>
        /// Returns false for a null or empty array or as soon as one path fails the helper check.
        /// It returns true only when every path passes. The resolved value is discarded.
        /// </summary>
        private bool __xxx_x___x_xx_xx__xx_xx(string[] paths)
        {
            if (paths == null || paths.Length == 0)
            {
                return false;
            }
            foreach(string path in paths)
            {
                string resolved;
                if (!Ixlerio.MarkdownRegexHelper._xxxx__x__xxxx_x__x____x(path, out resolved))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Decides whether dropped data is acceptable and reports through isUrl whether it was URL
        /// text. isUrl stays false for file data and for data of neither kind, and data of neither
        /// kind is rejected.
        /// </summary>
        private bool _xx_____xx_x_xx_xxxx_x_(object data, out bool isUrl)
        {
            bool accepted = false;
            isUrl = false;
            if (_______x_x_xx_x_xx___xx._x_x_x_xxxx__x_x_x___x(data))
            {
                string[] files;
                bool option;
                files = _______x_x_xx_x_xx___xx.__xx_______x__xx__x_x_x_(data, out option);
                // File data is accepted when the path check fails or when the block at the stored
                // drop position differs from the field block. The stored position is only updated
                // by the drag-over handler.
                if (!__xxx_x___x_xx_xx__xx_xx(files) || ___x_xxxxxx_x__x_x_x__x_.GetLineBlock(__x_xxxxxx___x__x_xxx__) != __xx_x____xx_x_x_xx__xxx)
                {
                    accepted = true;
                }
            }
            else if (_______x_x_xx_x_xx___xx.___xxxx___xxxx_x__x___x(data))
            {
                string text = _______x_x_xx_x_xx___xx.__xxxxxx_x__xx__x_x__xx(data);
                isUrl = Ixlerio.MarkdownRegexHelper.IsUrl(text);
                // Text is accepted only if it is a URL and the drop position lies in a block other
                // than the field block.
                if (isUrl && ___x_xxxxxx_x__x_x_x__x_.GetLineBlock(__x_xxxxxx___x__x_xxx__) != __xx_x____xx_x_x_xx__xxx)
                {
                    accepted = true;
                }
            }
            return accepted;
        }

        /// <summary>
        /// Drag-over handler. It sets effect to 0 and returns false when refused. Otherwise it
        /// passes a range to the editor and picks the drag effect.
        /// </summary>
        private bool _x____x__x__xxxxx_x_xxx_(object data, Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ position, float x, float y, out Ixlerio.___xxxxx___x_x_xxxx__x effect)
        {
            if (_x___x____xxx__x_x__x._xxx_x__xxxxxxxxxxx_x_ || !___x_xxxxx______x__x___)
            {
                effect = (Ixlerio.___xxxxx___x_x_xxxx__x)0;
                return false;
            }
            // The position is stored before validation, because validation and the later drop both
            // read this field.
            __x_xxxxxx___x__x_xxx__ = position;
            bool isUrl;
            if (!_xx_____xx_x_xx_xxxx_x_(data, out isUrl))
            {
                effect = (Ixlerio.___xxxxx___x_x_xxxx__x)0;
                return false;
            }
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ start, end, unused;
            ___x_xxxxxx_x__x_x_x__x_.GetBlockRange(_x__xxx__x_xx_x_x__x__xx, true, out start, out unused);
            ___x_xxxxxx_x__x_x_x__x_.GetBlockRange(__xx_x____xx_x_x_xx__xxx, true, out end, out unused);
            end = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(end.Line - 1, 0);
            _x___x____xxx__x_x__x._xx__xx__x___x_x__x____(null, new Ixlerio._x__xx__xx__x_x___xx_x_x._x_x_xxx_xx_____xxx_x_x_(start, end));
            if (isUrl)
            {
                // Effect 1 is used for URLs. Otherwise the helper's DragDropAction is cast
                // straight to the effect enum, which relies on both enums sharing numeric values.
                effect = (Ixlerio.___xxxxx___x_x_xxxx__x)1;
            }
            else
            {
                // isUrl is false in this branch, so the helper always receives true here.
                Xwt.DragDropAction action = _xx__xx__x_x_xxx_x_xx___.___xx_x__x_x_xx_xx_(!isUrl, Xwt.DragDropAction.All);
                effect = (Ixlerio.___xxxxx___x_x_xxxx__x)action;
            }
            return true;
        }

        /// <summary>
        /// When the range in the arguments carries an item id, it parses an integer from the text
        /// that the block method returns and passes the integer and id to the field. It then
        /// collapses the editor selection to the start of the field block and calls a method with
        /// two other fields.
        /// </summary>
        private void __x__x_x_____xx__x_x_x_x(object sender, Ixlerio._xx__xxxx_xxxxx_xxx_____.__xxxxx___x__x_x___x__x args)
        {
            System.Nullable<System.Guid> id = __xxxx__x_x_xx_xxx___xx(args.___x______xxx_x_xx__x___);
            if (id.HasValue)
            {
                // int.Parse throws FormatException if the returned text is not an integer.
                int index = int.Parse(___x_xxxxxx_x__x_x_x__x_._x_xxxxx__xx__x_xxx_(args._xxxxxx__xx_xx_xx__xx_x));
                ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x).__x__xx_x_xx_xx_xx_x___x(index, id.Value);
                Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ start, unused;
                ___x_xxxxxx_x__x_x_x__x_.GetBlockRange(__xx_x____xx_x_x_xx__xxx, true, out start, out unused);
                _x___x____xxx__x_x__x._x___xxx______xx_x_xx__x(start, start, false);
                ___xxx_xx_xx__________._xx_xx_xx_xx_x_x_____x(_x___x_xxxx____xxxx__x__, _x__xxx___xxxxxxxx_xxx);
            }
        }

        /// <summary>
        /// Builds a marker from a constant, the name of enum value 2, and a suffix, and finds it in
        /// the range's text. If the marker is absent, the result is null. Otherwise the text after
        /// the marker, up to the next terminator string, is parsed as a GUID.
        /// </summary>
        private System.Nullable<System.Guid> __xxxx__x_x_xx_xxx___xx(Ixlerio._x__xx__xx__x_x___xx_x_x._x_x_xxx_xx_____xxx_x_x_ range)
        {
            // Enum ToString gives the member name for value 2, or "2" if no member has that value.
            string marker = WelreLio.____xx_x_xxxxx_xxxxx___.__xxx____xx_x_____xx___.__xx__xx__x_xxxx___xx__x.____x__xx_____x_x_xx_x_x + ((WelreLio.____xx_x_xxxxx_xxxxx___.__xxx____xx_x_____xx___._x_x___xx_xx_____xxxx_)2).ToString() + ______xx_x__x_xx_xxx__x("s", "f~\u009AÜ:Áº\n\u0007áÜOÉ\u0011¡");
            string text = ___x_xxxxxx_x__x_x_x__x_.GetText(range.__xxx_xx___x_xxxx_xx_xx, range.__xx__xx__xx_xxx__xx_x__, false);
            int index = text.IndexOf(marker);
            if (index == -1)
            {
                return default(System.Nullable<System.Guid>);
            }
            index += marker.Length;
            string rest = text.Substring(index);
            int end = rest.IndexOf(______xx_x__x_xx_xxx__x("\u0080", ""));
            // The id text must be followed by the terminator, and Guid.Parse throws
            // FormatException if that text is not a GUID.
            return new System.Nullable<System.Guid>(System.Guid.Parse(rest.Remove(end)));
        }

        /// <summary>
        /// When the range holds an item id, it shows that item's info with a 32-pixel icon.
        /// Otherwise it tries, in order, a file path, then a label and address pair, then rendering
        /// the raw link text. Each preview gets a callback that disposes its image and then calls
        /// the editor method.
        /// </summary>
        private void ___x_x_xx_xx_x_xxx____xx(object sender, Ixlerio._xx__xxxx_xxxxx_xxx_____.__x____xxx__x_xxx_xxx_x args)
        {
            System.Nullable<System.Guid> id = __xxxx__x_x_xx_xxx___xx(args.__xx_xx__xxx__x__xxx__xx);
            if (id.HasValue)
            {
                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx item = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_xx__xx_x_x_____x__xx_x)._x_xxx_xxx_x___x_xx__x_(id.Value);
                WelreLio._xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__ info = _xx__xx_x_x_____x__xx_x._xx_x_x_xx_xxxxxxxx__xx_(item);
                Xwt.Drawing.Image icon = _xx__x_x__xx_x_____x_x_._x_x____x______xx__x_x(info, 32);
                _xx__xx__x_x_xxx_x_xx___._xx_____xxxx_x__x___xx_x(_x______xx__xx_x_x___x_, info, icon, delegate
                {
                    icon.Dispose();
                    _x___x____xxx__x_x__x._x_x_xx_xx___x__xx__x_xx();
                });
                return;
            }
            {
                // The link text is read with true as the last argument, while the id lookup reads
                // with false.
                string link = ___x_xxxxxx_x__x_x_x__x_.GetText(args.__xx_xx__xxx__x__xxx__xx.__xxx_xx___x_xxxx_xx_xx, args.__xx_xx__xxx__x__xxx__xx.__xx__xx__xx_xxx__xx_x__, true);
                string filePath;
                int cut;
                Xwt.Drawing.Image loaded;
                if (Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.__xxxxxx____xx__xx_xxxx_(link, out filePath))
                {
                    // A relative path is resolved against the value returned for the field block
                    // before the file is checked.
                    filePath = System.IO.Path.Combine(___x_xxxxxx_x__x_x_x__x_._x_xx_x_xx_x____xxx_x___(__xx_x____xx_x_x_xx__xxx), filePath);
                    // Anything from the first occurrence of the cut string onward is removed from
                    // the path before checking for the file.
                    cut = filePath.IndexOf(______xx_x__x_xx_xxx__x("Ì", ""));
                    if (cut != -1)
                    {
                        filePath = filePath.Remove(cut);
                    }
                    Xwt.Drawing.Image preview = null;
                    try
                    {
                        if (System.IO.File.Exists(filePath))
                        {
                            loaded = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x__xxxx_xxxxx_x_______(filePath, -1, -1);
                            // The loaded image is resized to a 64-unit box and the full-size
                            // original is disposed at once, so only the preview is kept.
                            preview = loaded.WithBoxSize(64.0);
                            loaded.Dispose();
                        }
                    }
                    catch(System.Exception ex)
                    {
                        // A load failure is logged with the path and exception and leaves preview
                        // null, so the resource image below is used instead.
                        _x_xxx_x_xx_xxxx_x_x__x.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(______xx_x__x_xx_xxx__x("õÏÝ\u00A0¼§³\u008E\u0086Ï\u0081\u0095l`v:MGNRT*,r0\r\u0006\t\u0010\\ååã¸ûÔÌÓ\u009B£§´÷º\u0097\u0083\u0083Úd{\u007Fz>", "") + filePath + ______xx_x__x_xx_xxx__x("D¥", "") + $"{ex}", System.Array.Empty<object>()), 509);
                    }
                    if (preview == null)
                    {
                        preview = Xwt.Drawing.Image.FromResource(______xx_x__x_xx_xxx__x("\u0017\"4\u001A-\u0007\u0004\u001AUÆìãüêÊÜ\u009Dó¬©¨³®Ê®\u009F\u0089uq!fsC", ""));
                    }
                    // The file is checked again. If it does not exist, no preview is shown and a
                    // separate message with code 521 is logged.
                    if (System.IO.File.Exists(filePath))
                    {
                        _xx__xx__x_x_xxx_x_xx___._x__x_x_x_xxx_x_x_x___x(_x______xx__xx_x_x___x_, preview, filePath, delegate
                        {
                            preview.Dispose();
                            _x___x____xxx__x_x__x._x_x_xx_xx___x__xx__x_xx();
                        });
                        return;
                    }
                    _x_xxx_x_xx_xxxx_x_x__x.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(______xx_x__x_xx_xxx__x("\u000F*:4\u0010\0\u001E\u0010^áþòý\u0081ÛÛ×Ï°ëÿù\u0086\u008E\u0082\u0090Ü`dwj\0IAA\u001C&28++F", "ÓÖ@[ä$\u0019") + filePath, System.Array.Empty<object>()), 521);
                    return;
                }
                string label, address;
                // Reached only when the link did not parse as a file path.
                if (Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.__x____xxxx_x_x__x__x__(link, out label, out address))
                {
                    Xwt.Drawing.Image icon = _xx__x_x__xx_x_____x_x_._xxx_x_xxx_x__x_x__xx__(address, 32);
                    _xx__xx__x_x_xxx_x_xx___._x_x_x__xx_xx_xxxxx__x__(_x______xx__xx_x_x___x_, icon, label, address, delegate
                    {
                        icon.Dispose();
                        _x___x____xxx__x_x__x._x_x_xx_xx___x__xx__x_xx();
                    });
                    return;
                }
                {
                    // Fallback for text that is neither a file path nor a label and address pair:
                    // it is rendered as a one-block document in editing mode 2, with the same base
                    // path as the file case.
                    Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx settings = new Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx((Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode)2, false);
                    // The suffix is appended only when the text does not already end with it, so
                    // it is never doubled.
                    if (!link.EndsWith(______xx_x__x_xx_xxx__x("ñ", "\u00056uKÍN/·\u000F")))
                    {
                        link += ______xx_x__x_xx_xxx__x("©", "ø^Ç\u0084f\u0082l");
                    }
                    settings.__xx_x__x_xxx_x___x__xxx(settings.FirstBlock, link);
                    settings._xx_x_x_x_xxx_xx_x_xx__(settings.FirstBlock, ___x_xxxxxx_x__x_x_x__x_._x_xx_x_xx_x____xxx_x___(__xx_x____xx_x_x_xx__xxx));
                    Ixlerio._xx__xxxx_xxxxx_xxx_____.__x_x_x___x__x_xxx__x_ renderer = Ixlerio._xx__xxxx_xxxxx_xxx_____.__x_x_x___x__x_xxx__x_.___x_x__xx_xx__xxxx_xxx(settings);
                    ((Ixlerio._xx__xxxx_xxxxx_xxx_____._xx_xx_xx___x_xxx_xxxx_x)renderer)._xxxx_x_xx__x____x____ = _x___x____xxx__x_x__x._xxxx_x_xx__x____x____;
                    ((Ixlerio._xx__xxxx_xxxxx_xxx_____._xx_xx_xx___x_xxx_xxxx_x)renderer).______xx___x_x____xxxx(_x__x______x_xx__xx_xxxx(), false);
                    string outputPath = ___xx__x_x__x_______x.___x__x_x_x__x__x_x_xx_x.__xxxx___xx___xxxx___(______xx_x__x_xx_xxx__x("\u007F", "¤@UÚÓE!"));
                    // Renders a 400 by 400 output to a file with an empty progress callback. On
                    // completion, the file is loaded and shown through Xwt.Application.Invoke, so
                    // loading and display run on the UI thread.
                    renderer._x_xx_x____x_xxxx__x___x(outputPath, 400, 400, 0, 1, 0, delegate(int page, float progress)
                    {
                    }, delegate
                    {
                        Xwt.Application.Invoke(delegate
                        {
                            Xwt.Drawing.Image rendered = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x__xxxx_xxxxx_x_______(outputPath, -1, -1);
                            _xx__xx__x_x_xxx_x_xx___.__xx__xx_x_x_xxx_x_x___(_x______xx__xx_x_x___x_, rendered, link, delegate
                            {
                                rendered.Dispose();
                                _x___x____xxx__x_x__x._x_x_xx_xx___x__xx__x_xx();
                            });
                        }, true);
                    });
                }
            }
        }

        /// <summary>
        /// Sets the field's property to the static value first, then calls the editor method.
        /// </summary>
        internal void ___x_xxxx___xxxx_x___xx()
        {
            this._x__x___xxxx__xx___xx_xx._x__x__xx_xx_x__xx_xx_x = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___xx_xx_xxxxx__x_x_xx;
            this._x___x____xxx__x_x__x.__xxx_________xx_x__xx();
        }

        /// <summary>
        /// Static render to a file. The content becomes the first block of a mode 2 document,
        /// resolved against basePath. The renderer's scale property is doubled from its default,
        /// the zoom and colors are set, and the status is returned through result.
        /// </summary>
        public static void _x_x_xx___x_x_x__xxxx_x_(string content, string basePath, string outputPath, int width, int height, int page, byte background, out int result, float zoom, Ixlerio._xx__xxxx_xxxxx_xxx_____.ExportColors handler)
        {
            Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx settings = new Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx((Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode)2, false);
            settings.__xx_x__x_xxx_x___x__xxx(settings.FirstBlock, content);
            settings._xx_x_x_x_xxx_xx_x_xx__(settings.FirstBlock, basePath);
            Ixlerio._xx__xxxx_xxxxx_xxx_____.__x_x_x___x__x_xxx__x_ renderer = Ixlerio._xx__xxxx_xxxxx_xxx_____.__x_x_x___x__x_xxx__x_.___x_x__xx_xx__xxxx_xxx(settings);
            ((Ixlerio._xx__xxxx_xxxxx_xxx_____._xx_xx_xx___x_xxx_xxxx_x)renderer).__x_x__________x__x__x = ((Ixlerio._xx__xxxx_xxxxx_xxx_____._xx_xx_xx___x_xxx_xxxx_x)renderer).__x_x__________x__x__x * 2f;
            ((Ixlerio._xx__xxxx_xxxxx_xxx_____._xx_xx_xx___x_xxx_xxxx_x)renderer)._xxxx_x_xx__x____x____ = zoom;
            ((Ixlerio._xx__xxxx_xxxxx_xxx_____._xx_xx_xx___x_xxx_xxxx_x)renderer).______xx___x_x____xxxx(handler, false);
            renderer._x_xx_x____x_xxxx__x___x(outputPath, width, height, page, 1, background, out result, null);
        }

        /// <summary>
        /// Same setup as the file export, except scale replaces the renderer property outright
        /// instead of doubling it. The image is returned as an SKImage.
        /// </summary>
        public static SkiaSharp.SKImage _xx_xx____x_xxxxxxx_x__x(string content, string basePath, int width, int height, int page, byte background, float zoom, float scale, Ixlerio._xx__xxxx_xxxxx_xxx_____.ExportColors handler)
        {
            Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx settings = new Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx((Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode)2, false);
            settings.__xx_x__x_xxx_x___x__xxx(settings.FirstBlock, content);
            settings._xx_x_x_x_xxx_xx_x_xx__(settings.FirstBlock, basePath);
            Ixlerio._xx__xxxx_xxxxx_xxx_____.__x_x_x___x__x_xxx__x_ renderer = Ixlerio._xx__xxxx_xxxxx_xxx_____.__x_x_x___x__x_xxx__x_.___x_x__xx_xx__xxxx_xxx(settings);
            ((Ixlerio._xx__xxxx_xxxxx_xxx_____._xx_xx_xx___x_xxx_xxxx_x)renderer).__x_x__________x__x__x = scale;
            ((Ixlerio._xx__xxxx_xxxxx_xxx_____._xx_xx_xx___x_xxx_xxxx_x)renderer)._xxxx_x_xx__x____x____ = zoom;
            ((Ixlerio._xx__xxxx_xxxxx_xxx_____._xx_xx_xx___x_xxx_xxxx_x)renderer).______xx___x_x____xxxx(handler, false);
            return renderer.__x_x____xx__x_xx___xxx(width, height, page, 0f, background, false);
        }
    }
}
