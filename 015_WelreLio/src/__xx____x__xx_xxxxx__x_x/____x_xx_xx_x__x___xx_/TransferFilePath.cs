/*
 * Moves or copies the selected items, either into a folder the user picks or through calls on a
 * static service object that take no folder. An abstract base holds all the logic, and two small
 * subclasses differ only in the operation value their constructors set. A single item is routed by
 * its Type: FileNode and FileEmbedded items need a chosen folder, other types do not, and the
 * item's file and node listeners are notified when the result reports success. Several items must
 * all be cloud/balloon or all file-node/embedded; they are processed in one batch on a background
 * task that reports progress and a final summary through notifications. The last folder chosen is
 * kept in a shared setting and reused as the dialog's starting folder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio._xx__x_x_x_x__x___x__xxx;


namespace WelreLio.__xx____x__xx_xxxxx__x_x.____x_xx_xx_x__x___xx_
{
    public abstract class _xxx_xx___x_____x__xxx__ : _x_xxxx__x__xx__x_x_
    {
        /// <summary>
        /// Operation mode, Move or Copy, assigned by the subclass constructors; it is appended to
        /// labels and passed to every transfer call, so it must be set before any member here runs.
        /// </summary>
        protected ___x__xxxxxxx___xxx_x___.__xxx___x_x_xxx_xx_ _____x__xxx_xx_xxxx___;

        /// <summary>
        /// Would also be true for an empty list, but every caller checks Count &gt; 1 first.
        /// </summary>
        bool AllCloudOrBalloonItems => _xxxx_x_x__xx_xxxx__x_.All(item => item.__xxx____x__xxxx_xxxx_xx.Type == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.CloudFolder || item.__xxx____x__xxxx_xxxx_xx.Type == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.FileBallonComoponent);
        bool AllFileNodeItems => _xxxx_x_x__xx_xxxx__x_.All(item => item.__xxx____x__xxxx_xxxx_xx.Type == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.FileNode || item.__xxx____x__xxxx_xxxx_xx.Type == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.FileEmbedded);

        /// <summary>
        /// With several items this defers to the predicate below; with zero items it is false
        /// because the final Count == 1 test fails.
        /// </summary>
        public override bool _xx__xx_x_x_x____xxxx_(__x_xx_xx__xxx__x__x_xxx target) => _xxxx_x_x__xx_xxxx__x_.Count > 1 ? __x___x_x_x____xx__xxx_x(target) : _xx__x_x__x_x_xx_x___x_x && __xx_xxx_x_xx_xxx_xx____ && _xxxx_x_x__xx_xxxx__x_.Count == 1;
        /// <summary>
        /// A mixed selection, such as one FileNode and one CloudFolder, fails both homogeneity
        /// checks, so the result is false even when the null check passes.
        /// </summary>
        public override bool __x___x_x_x____xx__xxx_x(__x_xx_xx__xxx__x__x_xxx target) => _xxxx_x_x__xx_xxxx__x_.Count > 1 ? __xx_xx__x__x_x_x_x_x_ == null && (AllCloudOrBalloonItems || AllFileNodeItems) : _xx__x_x__x_x_xx_x___x_x;

        /// <summary>
        /// Returns the base class's value of the property overridden below, so the override does
        /// not affect this one.
        /// </summary>
        public override string __xxxxxxxx_xx______x____ => base.______xxxxx____xx_x_x_x;

        /// <summary>
        /// Label is a decoded prefix, then the operation name, then a suffix picked by the
        /// selection; a mixed multi-selection or a single item of an unlisted type throws instead
        /// of returning.
        /// </summary>
        public override string ______xxxxx____xx_x_x_x
        {
            get
            {
                if (_xxxx_x_x__xx_xxxx__x_.Count == 0) return base.______xxxxx____xx_x_x_x;

                string rc = Decode("", "") + _____x__xxx_xx_xxxx___.ToString();

                if (_xxxx_x_x__xx_xxxx__x_.Count > 1)
                {
                    if (AllCloudOrBalloonItems) return rc + Decode("", "");
                    if (AllFileNodeItems) return rc + Decode("eX(.1-\t\u0008\0:\t÷Å÷ÚíÇÄÚ", "·+±¡Ñm³|\u0018eg¨.Åä\u0093");
                    throw new System.Exception(Decode("GwE_^P_7/5x>\u0012\u0019\u0015\u0018êäõùê\u0085ØÊÊ¤", "»{\u001AÀ{îÉ¢"));
                }

                __xx_x__xxxxx_xx___x_x_ y = _xxxx_x_x__xx_xxxx__x_[0];

                if (y._xxx___x____xxxxxx____x_ == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.FileNode) return rc + Decode("", "");
                if (y._xxx___x____xxxxxx____x_ == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.CloudFolder) return rc + Decode("I\u007FqAb\\M/\u0005<45\r", "");
                if (y._xxx___x____xxxxxx____x_ == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.FileEmbedded) return rc + Decode("|.$+3/+\u001E\u00066æÅüôõÍ", "ý»h\u0018\\î\u001Dá");
                if (y._xxx___x____xxxxxx____x_ == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.FileBallonComoponent) return rc + Decode("/\u001F\u001B\u001AàþÚôÕÇíÄÜ\u00AD¥", "R-\u0011ØÍU;Ïahu¹");

                throw new System.Exception(Decode("úØØ¼»·º\u0094\u0082\u008AÕ\u009Dp\u007FszHJK[Hc>((:", ""));
            }
        }

        /// <summary>
        /// Runs the transfer; a null from the folder dialog means the user cancelled, and the
        /// method returns without transferring anything.
        /// </summary>
        protected override void ___x_x____x_x___xxxxx_(__x_xx_xx__xxx__x__x_xxx target)
        {
            if (_xxxx_x_x__xx_xxxx__x_.Count > 1)
            {
                // Stays empty for cloud/balloon batches, which makes TransferSelected take the
                // branch without a destination folder.
                string dstPath = "";
                if (AllFileNodeItems)
                {
                    dstPath = SelectDestinationFolder();
                    if (dstPath == null) return;
                }
                TransferSelected(dstPath);
            }
            else
            {
                var t = _xxxx_x_x__xx_xxxx__x_[0].__xxx____x__xxxx_xxxx_xx;
                List<_x____xxxx_xx______xx_xx> fileListeners;
                List<__xxxxxx___x___xxx_x___> nodeListeners;
                _x_____x___xx___x_____xx._x_x_______xx_x___xxx__<string> result;
                if (t.Type == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.FileNode || t.Type == ___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.FileEmbedded)
                {
                    // get the location
                    var sfd = SelectDestinationFolder();
                    if (sfd == null) return;
                    // Listeners are looked up before the transfer call runs and notified only
                    // after it reports success.
                    fileListeners = _x____xxxx_xx______xx_xx._xx____x_xxxx_____xxx_xx(_xxxx_x_x__xx_xxxx__x_[0]._______x___xxx___x_x__xx);
                    nodeListeners = __xxxxxx___x___xxx_x___.__x_x_x__x_____x_x_x___(_xxxx_x_x__xx_xxxx__x_[0]._______x___xxx___x_x__xx);
                    // Target path is the chosen folder joined with the event's Location; for
                    // example, folder C:\out and Location a.txt give C:\out\a.txt, and
                    // Path.Combine returns Location alone if it is rooted.
                    var sf = System.IO.Path.Combine(sfd, t.Location);
                    result = _xx__x_x___xx___x____xx.__xxxx__x_x__xxx_xxxx_xx._x_____xx_xx__x__xxxxxxx(t, sf, _____x__xxx_xx_xxxx___);
                }
                else
                {
                    fileListeners = _x____xxxx_xx______xx_xx._xx____x_xxxx_____xxx_xx(_xxxx_x_x__xx_xxxx__x_[0]._______x___xxx___x_x__xx);
                    nodeListeners = __xxxxxx___x___xxx_x___.__x_x_x__x_____x_x_x___(_xxxx_x_x__xx_xxxx__x_[0]._______x___xxx___x_x__xx);
                    result = _xx__x_x___xx___x____xx.__xxxx__x_x__xxx_xxxx_xx._x__xx_xxx_xx___x_xx__x_(t, _____x__xxx_xx_xxxx___);
                }
                // The result is cast to an interface to read its success flag; on failure neither
                // listener list is notified.
                if (((_x_____x___xx___x_____xx.___xxx_xxxxx_xxxxx_x_xx<_x_____x___xx___x_____xx._x_x_______xx_x___xxx__<string>>)result).___xx_x_x_x_xxxx__xxxx())
                {
                    foreach (var fileListener in fileListeners)
                    {
                        fileListener._x_xxxx___x_xxxx___x__x(_xxxx_x_x__xx_xxxx__x_[0]._______x___xxx___x_x__xx);
                    }
                    foreach (var nodeListener in nodeListeners)
                    {
                        nodeListener._x_xx___xxx__x__x__xx__(_xxxx_x_x__xx_xxxx__x_[0]._______x___xxx___x_x__xx);
                    }
                }
            }
        }

        /// <summary>
        /// Local variables done and total are captured by the closures below; the event list is
        /// built before Task.Run, so later changes to the selection do not reach the background
        /// work.
        /// </summary>
        void TransferSelected(string destinationFolder)
        {
            int done = 0;
            int total = _xxxx_x_x__xx_xxxx__x_.Count;
            var events =
                _xxxx_x_x__xx_xxxx__x_.Select(item => item.__xxx____x__xxxx_xxxx_xx).ToList();//get the events only

            __x_xxxxx_x_________xx.EnableExceptionLogging(Task.Run(() =>
            {
                string operationName = _____x__xxx_xx_xxxx___ == ___x__xxxxxxx___xxx_x___.__xxx___x_x_xxx_xx_.Copy
                    ? ___xxx_x_xxxx_x____x___x.GetText(Decode("ÏûøÌÈÉ\u009Bñ¬¼´\u0097\u00AD¥\u0082\u0084\u0082Ec}}loC@T\0;1>0K/\u001C\nèíë", ""), 0, false)
                    : ___xxx_x_xxxx_x____x___x.GetText(Decode("QuBF^_\u0011\u000B\"\">-\u001B3\u0018\u000EüÊúöÄÛæØÉ«\u0089\u00A0¸\u0089\u0089À¸\u0093rnv", "_m|Ë¨\u009E\u001E²"), 0, false);
                // Registers the running operation and keeps its Guid so the same entry can be
                // removed when the work ends.
                System.Guid operationId = __x__x____xx__x___x___xx._xxxxxxxx___xxx_xxxxxx.__xxxxxx__x____x_____xx(string.Format(___xxx_x_xxxx_x____x___x.GetText(Decode("", ""), 0, false), done, total, operationName));
                _xxx____xx____x____xxxxx notifications = __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x;
                ____xxxx____x_xx_x_x_xx progress = ____xxxx____x_xx_x_x_xx.____x_x__xx_x_x_xx_x____(
                    string.Format(___xxx_x_xxxx_x____x___x.GetText(Decode("~()#9:J&\u001D\u000FåÈüÖóÓÓ÷ÑÓ£¾\u009Dµ\u0096\u0086²\u0085\u009Foc:KPFWE[6?", "ÉÃDh\u000BT¼¦®-p"), 0, false), done, total, operationName),
                    ((_xxxx__xx_xx___x__x_xxx)_xx__x_x___xx___x____xx.__xxxx__x_x__xxx_xxxx_xx).__xxxxx_x___xx_x____x___,
                    ((_xxxx__xx_xx___x__x_xxx)_xx__x_x___xx___x____xx.__xxxx__x_x__xxx_xxxx_xx)._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx,
                    ____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.InProgress,
                    _xxxxx_x_xx_x__x__xx____.Normal);
                // Publishes the initial InProgress notification at 0 of total before any item is
                // processed.
                notifications._x__xx____x______x__xx__(progress);

                if (!string.IsNullOrEmpty(destinationFolder))
                {
                    // Callback receives a running count of finished items; it overwrites done
                    // rather than adding to it, so done ends as the last count reported.
                    _xx__x_x___xx___x____xx.__xxxx__x_x__xxx_xxxx_xx.__xxx___x_x_xx_xxx__x_(events, destinationFolder, _____x__xxx_xx_xxxx___, count =>
                    {
                        done = count;
                        // Percent is truncated toward zero; for example, done 3 and total 8 give
                        // 37.5, stored as 37. Total is at least 2 here, so there is no division by
                        // zero.
                        progress.__x_xxx__xxxxx_x_x_xxxx_ = (int)((float)done / (float)total * 100);
                        progress.__xxx__x_xx_xx_x__xx___ = string.Format(___xxx_x_xxxx_x____x___x.GetText(Decode("ïÛØ¬¨©û\u0091\u008C\u009C\u0094·rDaeeeC]]L\u000F# 4 \u001B\u0011\u001E\u0010«ÜáõÆÚÊÅÎ", "\u0001.,Pqû"), 0, false), done, total, operationName);
                        notifications._x__xx____x______x__xx__(progress);
                    });
                }
                else
                {
                    // Same progress updating as the branch above, but the call takes no
                    // destination folder.
                    _xx__x_x___xx___x____xx.__xxxx__x_x__xxx_xxxx_xx._x_x_x_x_xxxx__xx__xx(events, _____x__xxx_xx_xxxx___, count =>
                    {
                        done = count;
                        progress.__x_xxx__xxxxx_x_x_xxxx_ = (int)((float)done / (float)total * 100);
                        progress.__xxx__x_xx_xx_x__xx___ = string.Format(___xxx_x_xxxx_x____x___x.GetText(Decode("ÜöÇÁÛÜì\u0084¿¡»ª\u009E°\u0095rpV~r@_zT5'\r$<\r\u0005\\)òèéçùÐÙ", "\u0013\u008F9¼Bª$=SýlmÎ"), 0, false), done, total, operationName);
                        notifications._x__xx____x______x__xx__(progress);
                    });
                }

                // The progress entry is marked Completed whether or not every item succeeded; the
                // outcome is reported separately below.
                progress.____x____x_x___xx__xx___ = ____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.Completed;
                notifications._x__xx____x______x__xx__(progress);

                string summary = "";
                // If the callback never fires, done stays 0 and every item counts as failed; for
                // example, total 5 and a last count of 3 give failed 2.
                int failed = total - done;
                if (failed > 0)
                {
                    summary = string.Format(___xxx_x_xxxx_x____x___x.GetText(Decode("", "iêAÄDMdÌë"), 0, false), done, operationName)
                        + Decode("=", "")
                        + string.Format(___xxx_x_xxxx_x____x___x.GetText(Decode("\u007F+(<89K!\u001C\u000CäÇýÕòÔÒôÐ¬¢½\u009C²\u0097\u0085³\u008Aan`;YQX^J", ""), 0, false), failed, operationName);
                    // Partial failures are shown as a message whose title includes the operation
                    // name; full success instead posts a second, Succeeded progress entry.
                    notifications._x_xx_xxx_xxxx__x__xxxxx(___xxx_x_xxxx_x____x___x.GetText(Decode("RtEG]^n\n!#9,\u00182\u0017\u000FÿËý÷ÇÚùÙÊª\u008E¡»\u0088\u0086Á", "Y\u009Cè7m¬Ü") + _____x__xxx_xx_xxxx___.ToString() + Decode("ÇóÕÄÊ", ""), 0, false), summary);
                }
                else
                {
                    summary = string.Format(___xxx_x_xxxx_x____x___x.GetText(Decode("ÎøùóÉÊ\u009Aö\u00AD¿µ\u0098¬¦\u0083\u0083\u0083D`|rmlBGU\u0003:.?3J#\u0017\u0018äâü", "ÖÐM\u0095·¬YL8\u0081"), 0, false), done, operationName);
                    notifications._x__xx____x______x__xx__(____xxxx____x_xx_x_x_xx.____x_x__xx_x_x_xx_x____(
                        summary,
                        ((_xxxx__xx_xx___x__x_xxx)_xx__x_x___xx___x____xx.__xxxx__x_x__xxx_xxxx_xx).__xxxxx_x___xx_x____x___,
                        ((_xxxx__xx_xx___x__x_xxx)_xx__x_x___xx___x____xx.__xxxx__x_x__xxx_xxxx_xx)._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx,
                        ____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.Succeeded,
                        _xxxxx_x_xx_x__x__xx____.Normal));
                }
                // Unregisters the operation with the Guid obtained at the start.
                __x__x____xx__x___x___xx._xxxxxxxx___xxx_xxxxxx._xxxxx_x_x____xxx_xx___(operationId);
            }));
        }

        /// <summary>
        /// Returns the chosen folder or null on cancel; the shared last-folder setting is updated
        /// only when the dialog succeeds.
        /// </summary>
        private string SelectDestinationFolder()
        {
            var sfd = new Xwt.SelectFolderDialog(___xxx_x_xxxx_x____x___x.GetText(Decode("gTKL'*1u", "@\náýï¨Á\u009Dé¥ØÀY\u008D") + __x__xx__xxxxxxxx_x__xx, 0, false));
            // Falls back to the Desktop when the saved folder is empty or no longer exists, so the
            // dialog never starts in a missing folder.
            if (string.IsNullOrEmpty(__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxxx__x_x__x_x_x_xx_) || !System.IO.Directory.Exists(__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxxx__x_x__x_x_x_xx_))
            {
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxxx__x_x__x_x_x_xx_ = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            }
            sfd.CurrentFolder = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxxx__x_x__x_x_x_xx_;
            sfd.Multiselect = false;
            sfd.CanCreateFolders = true;
            if (sfd.Run())
            {
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxxx__x_x__x_x_x_xx_ = sfd.Folder;
                return sfd.Folder;
            }
            return null;
        }
        /// <summary>
        /// Derives a seed from the sum of the first four key characters, then XORs each character
        /// with (seed + i * 7) % 255. Because % binds tighter than ^, a seed of 100 at index 2 XORs
        /// with 114. Applying the same key again restores the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    [_xx__x_x___xx____x_x_x__("Attachment.MoveFileInOutBrain")]
    public class _____x___x____xx_xx__x_ : _xxx_xx___x_____x__xxx__
    {
        /// <summary>
        /// Sets Move mode, so the base class transfers items as a move.
        /// </summary>
        public _____x___x____xx_xx__x_() => _____x__xxx_xx_xxxx___ = ___x__xxxxxxx___xxx_x___.__xxx___x_x_xxx_xx_.Move;
    }

    [_xx__x_x___xx____x_x_x__("Attachment.CopyFileInOutBrain")]
    public class __xxx_xx_____x____xx___ : _xxx_xx___x_____x__xxx__
    {
        /// <summary>
        /// Sets Copy mode; it also selects the Copy operation label in TransferSelected.
        /// </summary>
        public __xxx_xx_____x____xx___() => _____x__xxx_xx_xxxx___ = ___x__xxxxxxx___xxx_x___.__xxx___x_x_xxx_xx_.Copy;
    }
}
