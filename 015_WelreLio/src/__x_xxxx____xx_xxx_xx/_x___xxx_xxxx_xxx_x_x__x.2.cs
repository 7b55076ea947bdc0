/*
 * Handles drag and drop for a notes editor built on an Xwt vertical box, and supplies static
 * helpers that render HTML text to a file or a SkiaSharp image. The handler that returns a
 * DragDropAction does several things in order. It stores the pointer position, runs the shared
 * acceptance test on the payload (a list of note IDs or a single file name), and gives the editor
 * a line range to mark. The drop method re-runs the acceptance test, resets that range, and builds
 * one link through an object cast to a known type. It then passes the link to each item of a
 * collection. A drag-start method looks for an attachment GUID in a text range; failing that, it
 * tries a local path, a titled service link, and finally an HTML-rendered thumbnail. The
 * acceptance test reads the position field written by the DragDropAction handler, so that handler
 * must run before a drop for the comparison to use a current value.
 */
using System;
using System.IO;
using Ixlerio;
using WelreLio;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio._xxx_____xx_x_x_xx__x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx {
	public partial class _x___xxx_xxxx_xxx_x_x__x : Xwt.VBox, Ixlerio._____xx__xx_xxxxxx__x_xx.IIxlerioNotesEditor {
        /// <summary>
        /// Performs a drop and returns whether it was handled. It returns false with no side
        /// effects when the editor flag is set, when the enable field is false, or when the payload
        /// fails the shared acceptance test. Otherwise it builds a link from the payload and hands
        /// it to the collection items.
        /// </summary>
        private bool __xxx__x___xxx_xx__xxxx(object __xx___xxx_____x_xx_xx) {
            if (___xxx_xxx_xxx_x_xx_x_x_._xxxxxx__x___x__xx_xxxxx || !__xx_x______xxx__x_xx_xx) {
                return false;
            }

            // Despite its name, this receives whether the dropped file passed the extension test;
            // it stays false for note-ID payloads and is not read again here.
            bool fileListEmpty;
            if (!____xxxx_x__x__x___x(__xx___xxx_____x_xx_xx, out fileListEmpty)) {
                return false;
            }

            // The drop value and the target are built before branching because both branches pass
            // them to the link builder.
            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._____xx___x_x__x_xxxxxx dop = __xx____xxxxxx___x_xxx.__xxx_xx_x_x_xxx__xxx_x_(true, Xwt.DragDropAction.All);
            WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._xxxxx____xx______x__x dropTarget = new WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._xxxxx____xx______x__x(_xxx_xxx_x__xx_xxx_x, _xxxx__xxx_xx__x__xxx_, WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.______xxxx__x_x_x_xxx__.Any);
            // This is the same editor method the DragDropAction handler calls with a start–end
            // range; passing null for both arguments here replaces that range.
            ___xxx_xxx_xxx_x_xx_x_x_._x__x_x_xxxxx_x___x____x((Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___)null, (Ixlerio._x_xxxx___x____x__xx_x__.___xxxx___x__xx_________)null);
            WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx droppedLink = null;
            // Note-ID payload: the update flag returned alongside the IDs is forwarded unchanged.
            // The same ID array goes both into the combined drop value and into the last argument.
            if (_x__x____xxx_x____xx__.__xxx_xxxxx___x__xx_(__xx___xxx_____x_xx_xx)) {
                bool update = false;
                string[] noteIDs = _x__x____xxx_x____xx__._______x___x___xxxxx_x__(__xx___xxx_____x_xx_xx, out update);
                droppedLink = ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._xx_xx_xx_x__x_x____xx_x((string)null, dropTarget, WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_.___xxxx_xxx__xx_x_xx_x__(dop, noteIDs), WelreLio.___x_xx_xx_xx_xx_x___x__._xx___x_x__x_x__xx_x_x.Default, update, noteIDs);
            } else if (_x__x____xxx_x____xx__.___xx__xx__xx_xx_x____xx(__xx___xxx_____x_xx_xx)) {
                string filename = _x__x____xxx_x____xx__.__xxx_x_x__xxx__xx__xxxx(__xx___xxx_____x_xx_xx);
                // The acceptance test applies this same check to file payloads; here a failing
                // name raises an exception with the localized message instead of returning false.
                if (!Ixlerio.____x__xx_xx__xx___x_x_.___xxxxx_x__x_xxxx_x_x__(filename)) {
                    throw new System.Exception(Strings.IDS_STR_TEXT_EDITOR_ONLY_SUPPORTED_MD_FILES_CAN_BE_IMPORTED);
                }

                // File payload: unlike the note-ID branch, the first argument is derived from the
                // drop target and the update flag is always false. The file name is wrapped in a
                // one-element array for both array arguments.
                droppedLink = ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)
                    ._xx_xx_xx_x__x_x____xx_x(((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).__x__xxx_xxx___x_x__xx(dropTarget), WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_.___xxxx_xxx__xx_x_xx_x__(dop, new string[]{filename}), WelreLio.___x_xx_xx_xx_xx_x___x__._xx___x_x__x_x__xx_x_x.Default, false, new string[]{filename});
            } else {
                throw new System.Exception(__xxxx___x_x_x___x___xxx("_\u007F}gVHWO'-p3,\n\u001CS\u001Eàüî¶ôÊ\u008BýÏ¥µ¼¼¸\u0086©\u009E\u0095pkkaygXP_p6(&:\u0016\0\u001F\u0019", ""));
            }

            // Every item receives the same link instance. The global flag is re-read for each
            // item; when it is off, no item is updated but the method still returns true.
            foreach (___xx__xx_xx_xx______x__ link in _x___x__x_xxx_xxx__x__xx._x_x_x_x_xx_____xxxx__xx(((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).__x_xxx__xxx_xx_x__x___)) {
                if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.____xxxxxx_____x_x__xx_) {
                    link.__x__xx___xx__x_xx_x_xxx._x___xx_xx_x_xxxxxx_xx(droppedLink);
                }
            }
            return true;
        }
        /// <summary>
        /// Picks between two localized message pairs by size. Any value above 50,000,000 (exactly
        /// 50,000,000 takes the second path) shows texts at indexes 0 and 1 and returns. Smaller
        /// values show index 0 of another key and index 2 of a fourth key.
        /// </summary>
        public void _xxxxxx__x_xxxxxxx_x_xxx(long _xxxxx_xxxx___xxx____xx) {
            if (_xxxxx_xxxx___xxx____xx > 50000000L) {
                __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xxxx___x_x_x___x___xxx("\u000C&$2- \u0008\u001A\u000Eîú¡×ùÀÎÖð\u00AD¦©°\u0095\u0090¾\u009E\u0097Lf|ry", "çn+ÀA\u0005p"), 0, false), WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xxxx___x_x_x___x___xxx("ÔÎÜÊÅø\u00A0¢¦¶\u0092É¯\u0091\u0098ao[tA@K|O\u0017%>\u0014>\u0014\n\u0011", ";1ÞOF~I\u000Fé"), 1, false));
                return;
            }
            __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xxxx___x_x_x___x___xxx("VpRHG~& $8,K-\u0017\u001EäìÆûüÃÎûÊ\u0094¨¡\u0099½\u0091\u008D\u0094", "z\u001B~\u0004Æº\u0092dxf"), 0, false), WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xxxx___x_x_x___x___xxx("", ""), 2, false));
        }
        /// <summary>
        /// Pass-through: all four arguments go unchanged to the held object.
        /// </summary>
        public void __x_x__x__xx__xx_xx___xx(System.Guid _xxxx___x_xxx___xx____xx, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x _xxx__xx_xx_____xx_____, string ______xxx_x___x___x_x__, string __xx____xxxx______xx_x_x) {
            __x____x_x_x__x_x______.__x__x_x___xxxx__xx_x_x(_xxxx___x_xxx___xx____xx, _xxx__xx_xx_____xx_____, ______xxx_x___x___x_x__, __xx____xxxx______xx_x_x);
        }
        /// <summary>
        /// Returns true only when the array is non-empty and every entry resolves; the resolved
        /// value is discarded. For example, two IDs where the second fails to resolve give false,
        /// and null or an empty array also give false.
        /// </summary>
        private bool _xxxxx__x_xx_xxx_x__x_x_(string[] _x__x_xxxx__x___x__x_x__) {
            if (_x__x_xxxx__x___x__x_x__ == null || _x__x_xxxx__x___x__x_x__.Length == 0) {
                return false;
            }
            foreach (string file in _x__x_xxxx__x___x__x_x__) {
                string resolved;
                if (!Ixlerio.____x__xx_xx__xx___x_x_._xxx_____xx_xx_x___x_xx(file, out resolved)) {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// This acceptance test is shared by the drop method and the DragDropAction handler. A
        /// note-ID payload is accepted when its IDs do not all resolve, or when the value derived
        /// from the stored position differs from the field it is compared with. A file payload is
        /// accepted only if its name passes the extension test and that same position comparison
        /// holds. The out flag is true only for a file that passed the extension test, accepted or
        /// not; any other payload gives false for both results.
        /// </summary>
        private bool ____xxxx_x__x__x___x(object __xx_xx_xxxxxxxx_xxxxxxx, out bool ___x_x___xxxx_xxxxx___x_) {
            bool accepted = false;
            ___x_x___xxxx_xxxxx___x_ = false;
            if (_x__x____xxx_x____xx__.__xxx_xxxxx___x__xx_(__xx_xx_xxxxxxxx_xxxxxxx)) {
                bool update;
                string[] noteIDs = _x__x____xxx_x____xx__._______x___x___xxxxx_x__(__xx_xx_xxxxxxxx_xxxxxxx, out update);
                if (!_xxxxx__x_xx_xxx_x__x_x_(noteIDs) || _x___xx__xxxxxx_xxxxxx._x_x__xx__x_xxxxxxx_xx(__xx___x__x____x__xx_xx) != ________________xx_x_x_) {
                    accepted = true;
                }
            } else if (_x__x____xxx_x____xx__.___xx__xx__xx_xx_x____xx(__xx_xx_xxxxxxxx_xxxxxxx)) {
                string filename = _x__x____xxx_x____xx__.__xxx_x_x__xxx__xx__xxxx(__xx_xx_xxxxxxxx_xxxxxxx);
                ___x_x___xxxx_xxxxx___x_ = Ixlerio.____x__xx_xx__xx___x_x_.___xxxxx_x__x_xxxx_x_x__(filename);
                if (___x_x___xxxx_xxxxx___x_ && _x___xx__xxxxxx_xxxxxx._x_x__xx__x_xxxxxxx_xx(__xx___x__x____x__xx_xx) != ________________xx_x_x_) {
                    accepted = true;
                }
            }
            return accepted;
        }
        /// <summary>
        /// Chooses the DragDropAction for a payload at a position, returning None and false when
        /// the editor is flagged, disabled or the payload is not accepted. The position is stored
        /// before the acceptance test because that test reads it.
        /// </summary>
        private bool _xxxxxx______xxxxx_xx__x(object _x_xx_xxxxxx_xxx_xxx_xx_, Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___ __xxxxxx__x_____xxxx_x__, float _xxxx_xxxx_xxxxx____xx__, float _xxxx________xx__xxxxx__, out Ixlerio.__xxx____xxxx_x___x_xxx_ _x_x___xxx_x____x_xxx__) {
            if (___xxx_xxx_xxx_x_xx_x_x_._xxxxxx__x___x__xx_xxxxx || !__xx_x______xxx__x_xx_xx) {
                _x_x___xxx_x____x_xxx__ = Xwt.DragDropAction.None;
                return false;
            }
            __xx___x__x____x__xx_xx = __xxxxxx__x_____xxxx_x__;
            bool isFile;
            if (!____xxxx_x__x__x___x(_x_xx_xxxxxx_xxx_xxx_xx_, out isFile)) {
                _x_x___xxx_x____x_xxx__ = Xwt.DragDropAction.None;
                return false;
            }
            Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___ start, end, unused;
            // Only the first out value of each lookup is used; the second goes into a throwaway
            // variable.
            _x___xx__xxxxxx_xxxxxx.___xxxxxxx____xxxx_x_x_x(_x_x_xx_xxxxx_x____xxx_, true, out start, out unused);
            _x___xx__xxxxxx_xxxxxx.___xxxxxxx____xxxx_x_x_x(________________xx_x_x_, true, out end, out unused);
            // Moves the end back one step: the first component drops by one and the second becomes
            // 0. For example, an end of (12, 7) becomes (11, 0), so the range stops at the start
            // of the earlier line.
            end = new Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___(end._x_x_x___xx___xx_x__x__x - 1, 0);
            ___xxx_xxx_xxx_x_xx_x_x_._x__x_x_xxxxx_x___x____x((Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___)null, new Ixlerio._x_xxxx___x____x__xx_x__.___xxxx___x__xx_________(start, end));
            // isFile is the acceptance test's out flag, so it is true here only for an accepted
            // file. Note-ID payloads get their action from a helper, called with true and All. The
            // drop method passes the same pair to a different helper.
            if (isFile) {
                _x_x___xxx_x____x_xxx__ = Xwt.DragDropAction.Copy;
            } else {
                Xwt.DragDropAction dragAction = __xx____xxxxxx___x_xxx.________x_x_xx_xxx_x_xx(!isFile, Xwt.DragDropAction.All);
                _x_x___xxx_x____x_xxx__ = dragAction;
            }
            return true;
        }
        /// <summary>
        /// Handles an event whose arguments carry a text range and a second value, and does nothing
        /// unless the range holds an attachment GUID. When it does, the method parses an int from
        /// text derived from the second value and passes it with the GUID to the cast object. It
        /// then collapses the editor selection to the start of the range taken from a field and
        /// calls another held object. int.Parse throws if that text is not an integer.
        /// </summary>
        private void _xx_xxx__x___xxx_x_xxx_(object _xx__x___xxxx__xxx__x__, Ixlerio._____xx__xx_xxxxxx__x_xx._________x_x_xx___xx____ _x____xxx_xx_________x_) {
            var dropLinkId = _xx_xxx_x_xxxxx__x_____x(_x____xxx_xx_________x_.___x__x__x_xx__xxxxx___);
            if (dropLinkId != null) {
                var position = int.Parse(_x___xx__xxxxxx_xxxxxx._x______x_x_x__x___xx__x(_x____xxx_xx_________x_._xxx____xxxx_xx______x));
                ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._x__x_xxxx_x_x___xx__xx_(position, dropLinkId.Value);
                Ixlerio._x_xxxx___x____x__xx_x__._x_xxxx_xx_xxx__x_xxx___ start, end;
                _x___xx__xxxxxx_xxxxxx.___xxxxxxx____xxxx_x_x_x(________________xx_x_x_, true, out start, out end);
                // Passing start for both ends leaves an empty selection at the start position.
                ___xxx_xxx_xxx_x_xx_x_x_._xx___x___xx____x___xx_(start, start, false);
                __x____x_x_x__x_x______._x__x__x_x___xxx_xxx_x__(___xx_x_x__x__x_____x___, _xxxx__xxx_xx__x__xxx_);
            }
        }
        /// <summary>
        /// Extracts an attachment GUID from a range. The marker is a constant prefix, then the name
        /// of the Attachment enum member, then a helper-produced suffix. The text after the first
        /// occurrence of the marker is cut at the first occurrence of a second helper-produced
        /// string and parsed. With no marker the result is null; Remove throws when the terminator
        /// is absent, and Guid.Parse throws when the cut text is not a GUID.
        /// </summary>
        private System.Guid? _xx_xxx_x_xxxxx__x_____x(Ixlerio._x_xxxx___x____x__xx_x__.___xxxx___x__xx_________ ___x__x_x________xx_xxxx) {
            string marker = WelreLio.___x_xx_xx_xx_xx_x___x__._x__x_xxxx_____x_x__x_x_.__x_xxxx_xx_x_x__._x_xx_xxx_x__x_x__xxxx_ + WelreLio.___x_xx_xx_xx_xx_x___x__._x__x_xxxx_____x_x__x_x_._xxx__xxx_xx_____x__xx__.Attachment.ToString() + __xxxx___x_x_x___x___xxx("Y", "8°\u000F~EÁÁ*Út");
            string text = _x___xx__xxxxxx_xxxxxx._______x__x_x_xxx__x_xxx(___x__x_x________xx_xxxx.___xx__xx____x___xxx___, ___x__x_x________xx_xxxx.__xx_xxx_xxx__x__xxx_xx, false);
            int index = text.IndexOf(marker);
            if (index == -1) {
                return null;
            }
            index += marker.Length;
            string rest = text.Substring(index);
            int end = rest.IndexOf(__xxxx___x_x_x___x___xxx("d", "Ø\u0001yùG·\u0011"));
            return System.Guid.Parse(rest.Remove(end));
        }
        /// <summary>
        /// Starts a drag for the text in the arguments' range, trying in order an attachment GUID,
        /// a local path, a titled service link and an HTML rendering. Each successful branch passes
        /// an image plus a completion callback. That callback disposes the image and then calls the
        /// same editor method, so the image must stay alive until the callback runs.
        /// </summary>
        private void ________xxxxx___xx_x__(object _xx_x_xxx___xxx___x_x_, Ixlerio._____xx__xx_xxxxxx__x_xx.__x____x__x_xx_x_xxxx _xx_x__xx__xx__x_x_x_x) {
            var noteID = _xx_xxx_x_xxxxx__x_____x(_xx_x__xx__xx__x_x_x_x._xxxx_xx____x_xxx__xxxxx);
            if (noteID.HasValue) {
                var note = ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).__xxx_x___xx_x__x_x___(noteID.Value);
                var att = __xxx_xxxxxx_x__x_xxxx_x._xxx_____x__x__x_x__xx_(note);
                Xwt.Drawing.Image img = ______x__x_xxx_x____x_._________x__xxx__xxx____(att, 32);

                __xx____xxxxxx___x_xxx.__xx_xx_x_x__xxxx_xx__xx(__xx_x_x__x__x_xxx_x_x_x, att, img, () => {
                    img.Dispose();
                    ___xxx_xxx_xxx_x_xx_x_x_.__x____x_x_xxxx___xx_x_();
                });
            }else {
                // Here the text is read with the third argument true, whereas the GUID lookup
                // passes false.
                string currentFile = _x___xx__xxxxxx_xxxxxx._______x__x_x_xxx__x_xxx(_xx_x__xx__xx__x_x_x_x._xxxx_xx____x_xxx__xxxxx.___xx__xx____x___xxx___, _xx_x__xx__xx__x_x_x_x._xxxx_xx____x_xxx__xxxxx.__xx_xxx_xxx__x__xxx_xx, true);
                string localPath;
                if (Ixlerio._x_xxxx___x____x__xx_x__.__xx_x__x__x__xx_x_xxxx.__x__xx___xxx_x___x__(currentFile, out localPath)) {

                    // A relative path is made absolute against the directory derived from the end
                    // field, then truncated at the first occurrence of a helper-produced string,
                    // if present.
                    localPath = System.IO.Path.Combine(_x___xx__xxxxxx_xxxxxx._xxxxxx_x__x___xx___x_x_(________________xx_x_x_), localPath);
                    int index = localPath.IndexOf(__xxxx___x_x_x___x___xxx("Ø", "2êýàp\u009C\u008BÐ"));
                    if (index != -1) {
                        localPath = localPath.Remove(index);
                    }

                    // Loading is best-effort: a missing file leaves the thumbnail null, and any
                    // load failure is logged with code 518 instead of propagating. In both cases
                    // the resource image is used as a fallback.
                    Xwt.Drawing.Image thumbnail = null;
                    try {
                        if (System.IO.File.Exists(localPath)) {
                            var orimg = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____.____x_x_x_____xx__xx_xxx(localPath, -1, -1);
                            // WithBoxSize(64) scales the image to fit a 64-unit box; the full-size
                            // image is disposed once the scaled copy exists.
                            thumbnail = orimg.WithBoxSize(64);
                            orimg.Dispose();
                        }
                    }catch (System.Exception e) {
                        ___xxxx_xxxx_x______xxxx._x_xxx_xx__x__x____x___x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(__xxxx___x_x_x___x___xxx("Z^NQK6 ?9~\u0012\u0004\u001A\u0016ä¨ãùüÀÂÜÞà®£´»\u0086Ê\u0097\u0097r'jg}D\nPV[f)&4\u0012I\u0016\u0005\u0011è¬", "Fòj{/"), localPath, __xxxx___x_x_x___x___xxx("àÁ", "\u001BµQ¸à\u00AD"), $"{e}"), System.Array.Empty<object>()), 518);
                    }

                    if (thumbnail == null) {
                        thumbnail = Xwt.Drawing.Image.FromResource(__xxxx___x_x_x___x___xxx("ãÖ\u00A0\u008E¡»\u0088\u0086Á²\u0098vgguQ\u0006f[\\#.!w%\n\u001E\u0001\u0005\u00ADúÿÿ", "r3ÎCcwB×\r\u009D\u0082"));
                    }

                    // Existence is checked again, and only an existing file is dragged. Otherwise
                    // the path is logged with code 530 and the method returns without a drag.
                    if (System.IO.File.Exists(localPath)) {
                        __xx____xxxxxx___x_xxx.__xx_xx__xxxx_x__x____x_(__xx_x_x__x__x_xxx_x_x_x, thumbnail, localPath, () => {
                            thumbnail.Dispose();
                            ___xxx_xxx_xxx_x_xx_x_x_.__x____x_x_xxxx___xx_x_();
                        });
                        return;
                    }
                    
                    ___xxxx_xxxx_x______xxxx._x_xxx_xx__x__x____x___x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xxxx___x_x_x___x___xxx("ÌëýõÓÁÁÑ\u009D\u00A0¹³¾À\u0094\u009A\u0094\u008Ep+?9FNBP\u001C'%4+\u007F\u0008\u0002\0[çñùäê\u0085", "") + localPath, System.Array.Empty<object>()), 530);
                    return;
                }

                string title;
                string service;
                // Not a local path: the text is tried as a title and service pair, and the service
                // also selects a size-32 icon.
                if (Ixlerio._x_xxxx___x____x__xx_x__.__xx_x__x__x__xx_x_xxxx._xx___xxx_xx__xxxx__x(currentFile, out title, out service)) {
                    Xwt.Drawing.Image img = ______x__x_xxx_x____x_._xxx_xxx_xx___x_____x__(service, 32);
                    __xx____xxxxxx___x_xxx.__x___xx__x_____xxx_x__x(__xx_x_x__x__x_xxx_x_x_x, img, title, service, () => {
                        img.Dispose();
                        ___xxx_xxx_xxx_x_xx_x_x_.__x____x_x_xxxx___xx_x_();
                    });
                    return;
                }

                // Last resort: render the text as HTML, using the end field's base directory, into
                // a 400 by 400 image file at a helper-made path, then drag that image.
                Ixlerio._x_xxxx___x____x__xx_x__.__x__x_xxxxx__x_xxx_x__ req = new Ixlerio._x_xxxx___x____x__xx_x__.__x__x_xxxxx__x_xxx_x__(Ixlerio._x_xxxx___x____x__xx_x__.____x_______xx_x_xxx_xx_.Html, false);
                // When the text does not end with one helper-produced string, another
                // helper-produced string is appended before rendering.
                if (!currentFile.EndsWith(__xxxx___x_x_x___x___xxx("-", ""))) {
                    currentFile += __xxxx___x_x_x___x___xxx("ô", "");
                }
                req._x___x_xx_xx___x__x_xx_(req.__xx_xx_xx_xxxxx__x__xx, currentFile);
                req.__x___x_x__xx_x_xxxxx(req.__xx_xx_xx_xxxxx__x__xx, _x___xx__xxxxxx_xxxxxx._xxxxxx_x__x___xx___x_x_(________________xx_x_x_));

                Ixlerio._____xx__xx_xxxxxx__x_xx._xx_xx__x_x__xx____x__x renderer = Ixlerio._____xx__xx_xxxxxx__x_xx._xx_xx__x_x__xx____x__x.__x_xx_x_x___x__x_xx_xx_(req);
                ((Ixlerio._____xx__xx_xxxxxx__x_xx.____xxx_x_xx__x_xx__xxx)renderer)._xx_xx_x_xxx_xx_x_xx_xx_ = ___xxx_xxx_xxx_x_xx_x_x_._xx_xx_x_xxx_xx_x_xx_xx_;
                ((Ixlerio._____xx__xx_xxxxxx__x_xx.____xxx_x_xx__x_xx__xxx)renderer).____x_xx_x_x___xxx___xx(__xx_x_xx___xxxx__x__x(), false);
                string thumbPath = __xx_x___xx_xxx_x____x._x_xxx____x_____xxxxx_xx._x__x__x_xx____xxx__xx_x(__xxxx___x_x_x___x___xxx("\093>\u0007\u0002\n!\u0019ûþ¿èñÁ", "tzF\u000F@Oå"));
                // The progress callback is empty. The completion callback goes through Xwt
                // Application.Invoke so that loading the written file and starting the drag happen
                // on the UI thread.
                renderer._xx_______x_xx_xx__x(thumbPath, 400, 400, 0, 1, (byte)0, new System.Action<int, float>((index, len) => {
                }), () => {
                    Xwt.Application.Invoke(() => {
                        var tImg = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____.____x_x_x_____xx__xx_xxx(thumbPath, -1, -1);
                        __xx____xxxxxx___x_xxx._x_______x____xx__xx_xx_(__xx_x_x__x__x_xxx_x_x_x, tImg, currentFile, () => {
                            tImg.Dispose();
                            ___xxx_xxx_xxx_x_xx_x_x_.__x____x_x_xxxx___xx_x_();
                        });
                    }, true);
                });
            }
        }
        /// <summary>
        /// Copies a global value into a held object's property, then calls an editor method.
        /// </summary>
        internal void _x__xxxx_x_xx_x__x_x_x__() {
            _x_x___x__xx___x____x__._x____xx_xx_xxx___xxx__x = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x_xx_xxx_xxx_xxx__x__;
            ___xxx_xxx_xxx_x_xx_x_x_.__x_x_xx___xx____();
        }
        /// <summary>
        /// Builds an Html request from the text and base path, and doubles the renderer's existing
        /// value of one float property. It sets the second float and the object argument, then
        /// renders to the output path with the three ints, a fixed 1 and the byte. The out int is
        /// filled by the render call, and no progress callback is passed.
        /// </summary>
        public static void _x__x_x_x_xxxx__x_x__(string _x_xx__xxxx_xx_x__x_xxx, string _xx______x_x_x__xxxxx___, string ____x_xxxx_xx__x_______x, int _x__xxx_x_x____xxxxx_x__, int __x_x_____xx_xxxx____xx_, int _x_xxx___x_xx___x_x_xxx_, byte _xxx__x____xxxx___x__x, out int ___xx__xxx________x_xx__, float _x__x_x___x_xx_, Ixlerio._____xx__xx_xxxxxx__x_xx.____x__xxxx_xx_xx_xxxx _xxx_____x______x___) {
            Ixlerio._x_xxxx___x____x__xx_x__.__x__x_xxxxx__x_xxx_x__ request = new Ixlerio._x_xxxx___x____x__xx_x__.__x__x_xxxxx__x_xxx_x__(Ixlerio._x_xxxx___x____x__xx_x__.____x_______xx_x_xxx_xx_.Html, false);
            request._x___x_xx_xx___x__x_xx_(request.__xx_xx_xx_xxxxx__x__xx, _x_xx__xxxx_xx_x__x_xxx);
            request.__x___x_x__xx_x_xxxxx(request.__xx_xx_xx_xxxxx__x__xx, _xx______x_x_x__xxxxx___);
            Ixlerio._____xx__xx_xxxxxx__x_xx._xx_xx__x_x__xx____x__x renderer = Ixlerio._____xx__xx_xxxxxx__x_xx._xx_xx__x_x__xx____x__x.__x_xx_x_x___x__x_xx_xx_(request);
            ((Ixlerio._____xx__xx_xxxxxx__x_xx.____xxx_x_xx__x_xx__xxx)renderer)._x___x_x_x__x_x______xx = ((Ixlerio._____xx__xx_xxxxxx__x_xx.____xxx_x_xx__x_xx__xxx)renderer)._x___x_x_x__x_x______xx * 2f;
            ((Ixlerio._____xx__xx_xxxxxx__x_xx.____xxx_x_xx__x_xx__xxx)renderer)._xx_xx_x_xxx_xx_x_xx_xx_ = _x__x_x___x_xx_;
            ((Ixlerio._____xx__xx_xxxxxx__x_xx.____xxx_x_xx__x_xx__xxx)renderer).____x_xx_x_x___xxx___xx(_xxx_____x______x___, false);
            renderer._xx_______x_xx_xx__x(____x_xxxx_xx__x_______x, _x__xxx_x_x____xxxxx_x__, __x_x_____xx_xxxx____xx_, _x_xxx___x_xx___x_x_xxx_, 1, _xxx__x____xxxx___x__x, out ___xx__xxx________x_xx__, (System.Action<int, float>)null);
        }
        /// <summary>
        /// Same setup as the file variant, except the float property is set straight from the last
        /// float argument instead of being doubled. This variant returns the rendered SkiaSharp
        /// image; the render call gets the three ints, 0f, the byte and false.
        /// </summary>
        public static SkiaSharp.SKImage _xxx_x___xxx_x____x__xx_(string __x___xx____x_xx_xx_, string __x_x___x___x_xx__xx___x, int __xxx_x_x_x_x_xx_xx_xxx_, int _x_____x_x_xxxx__x__x__x, int _xxx_x_____xxxxxx_xx__x, byte __x__x_x_xxxxx__xx_x_xx_, float _xxx__x_xxx_xxxx___xx_x, float __x_xx_x__x__x___x__x_x, Ixlerio._____xx__xx_xxxxxx__x_xx.____x__xxxx_xx_xx_xxxx _xxx____xx_x___xx_x__x) {
            Ixlerio._x_xxxx___x____x__xx_x__.__x__x_xxxxx__x_xxx_x__ request = new Ixlerio._x_xxxx___x____x__xx_x__.__x__x_xxxxx__x_xxx_x__(Ixlerio._x_xxxx___x____x__xx_x__.____x_______xx_x_xxx_xx_.Html, false);
            request._x___x_xx_xx___x__x_xx_(request.__xx_xx_xx_xxxxx__x__xx, __x___xx____x_xx_xx_);
            request.__x___x_x__xx_x_xxxxx(request.__xx_xx_xx_xxxxx__x__xx, __x_x___x___x_xx__xx___x);
            Ixlerio._____xx__xx_xxxxxx__x_xx._xx_xx__x_x__xx____x__x renderer = Ixlerio._____xx__xx_xxxxxx__x_xx._xx_xx__x_x__xx____x__x.__x_xx_x_x___x__x_xx_xx_(request);
            ((Ixlerio._____xx__xx_xxxxxx__x_xx.____xxx_x_xx__x_xx__xxx)renderer)._x___x_x_x__x_x______xx = __x_xx_x__x__x___x__x_x;
            ((Ixlerio._____xx__xx_xxxxxx__x_xx.____xxx_x_xx__x_xx__xxx)renderer)._xx_xx_x_xxx_xx_x_xx_xx_ = _xxx__x_xxx_xxxx___xx_x;
            ((Ixlerio._____xx__xx_xxxxxx__x_xx.____xxx_x_xx__x_xx__xxx)renderer).____x_xx_x_x___xxx___xx(_xxx____xx_x___xx_x__x, false);
            return renderer._x_x_xxxx____xxx_xxx___(__xxx_x_x_x_x_xx_xx_xxx_, _x_____x_x_xxxx__x__x__x, _xxx_x_____xxxxxx_xx__x, 0f, __x__x_x_xxxxx__xx_x_xx_, false);
        }
	}
}
