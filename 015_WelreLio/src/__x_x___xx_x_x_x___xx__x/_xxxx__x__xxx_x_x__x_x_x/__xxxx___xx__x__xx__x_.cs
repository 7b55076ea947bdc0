/*
 * Moves or copies the selected items between internal and external storage, with two subclasses
 * that fix the transfer mode to Move or Copy. Whether the action shows and is enabled depends on
 * how many items are selected: one item follows the inherited flags, while several items need
 * every item to be external or every item to be internal. Running it on one internal item asks for
 * a target folder; one external item is transferred without a folder. On success, attachment lists
 * read before the transfer are each given the item's identifier. Several items go to
 * TransferMultiple, which runs on a background task and reports progress and a final summary
 * through notifications.
 */
using System.Linq;
using System.IO;
using WelreLio.Infrastructure.AudioPlayer;
using System;
using System.Threading.Tasks;
using WelreLio._xxx__xxxx_x_x_x__x_x_x__x.Base;
using Xwt;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx;
using Action = System.Action;

namespace WelreLio.__x_x___xx_x_x_x___xx__x._xxxx__x__xxx_x_x__x_x_x;

public abstract class __xxxx___xx__x__xx__x_ : ___x___xxxxxxxx_xxxx___
{
    /// <summary>
    /// Transfer mode, set to Move or Copy by each subclass constructor; it is passed to every
    /// transfer call and its ToString text is part of the display text.
    /// </summary>
    protected __x__xx__x_xxxxxx_xx__x.__x__x_xx_x_xx_xxxxxx__x _xx_x__x___x_x_________;

    /// <summary>
    /// True when every selected item's Type is ExternalFile or ExternalFolder; on an empty
    /// selection All returns true.
    /// </summary>
    bool AllExternal => __xx___xxx_xx__xx__x_x_x.All(item => item._x_xx__x_x_xx__xxxx__xx_.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.ExternalFile || item._x_xx__x_x_xx__xxxx__xx_.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.ExternalFolder);

    /// <summary>
    /// Internal counterpart of AllExternal, also true on an empty selection.
    /// </summary>
    bool AllInternal => __xx___xxx_xx__xx__x_x_x.All(item => item._x_xx__x_x_xx__xxxx__xx_.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.InternalFile || item._x_xx__x_x_xx__xxxx__xx_.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.InternalFolder);

    /// <summary>
    /// With several items, visibility is the same as the enabled check; with one item both
    /// inherited flags must hold, and a Count of zero hides the action.
    /// </summary>
    public override bool _xx_x_xxxxxx__x__xxx___(_x_x_x_xxx____xx_xxxxx_ context)
    {
        if (__xx___xxx_xx__xx__x_x_x.Count > 1)
        {
            return __xx__xxx__xxx_xxx_____(context);
        }
        return __x__xxx_x_x_xx__x_xx_ && _x____xxxxx__x_xx____xx && __xx___xxx_xx__xx__x_x_x.Count == 1;
    }

    public override bool __xx__xxx__xxx_xxx_____(_x_x_x_xxx____xx_xxxxx_ context)
    {
        if (__xx___xxx_xx__xx__x_x_x.Count > 1)
        {
            // A mixed selection of internal and external items is refused here, so the batch path
            // only ever sees one direction.
            return _____x_xxx___x_________x == null && (AllExternal || AllInternal);
        }
        return __x__xxx_x_x_xx__x_xx_;
    }

    /// <summary>
    /// Returns the base text rather than this class's override below, so this text carries no mode
    /// prefix.
    /// </summary>
    public override string _xxxx____xxxxx___x_x___x => base.______xxxx__x__x___xxxxx;

    public override string ______xxxx__x__x___xxxxx
    {
        get
        {
            // An empty selection falls back to the base text and skips the indexing further down.
            if (__xx___xxx_xx__xx__x_x_x.Count == 0) return base.______xxxx__x__x___xxxxx;

            // The mode name is appended to the prefix, so Move and Copy subclasses show different
            // text.
            string prefix = Unscramble("", "\tmí®") + _xx_x__x___x_x_________.ToString();

            if (__xx___xxx_xx__xx__x_x_x.Count > 1)
            {
                if (AllExternal) return prefix + Unscramble("í\u00A0\u00A0¶¹\u0095\u0081\u0080\u0098´kx|XSIFX", "");
                if (AllInternal) return prefix + Unscramble("cRR /'3\u000E\u0006 \u0003\tËíÐëÁÎÀ", "·\u001EÏ\u008A");

                // Reached only for a mixed multi-selection, which the enabled check above already
                // rejects.
                throw new System.Exception(Unscramble("", ""));
            }

            // The single-item text is chosen from this item's own type member; any value outside
            // the four listed types reaches the throw at the end.
            var saye = __xx___xxx_xx__xx__x_x_x[0];

            if (saye.__x___x___x_xxxx_xxx_xx_ == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.InternalFile) return prefix + Unscramble("Nfzxk^Fv&\u0005<45\r", "");
            else if (saye.__x___x___x_xxxx_xxx_xx_ == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.ExternalFile) return prefix + Unscramble("", "®\\×f{\r\u0008ª\u0019Ò»");
            else if (saye.__x___x___x_xxxx_xxx_xx_ == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.InternalFolder) return prefix + Unscramble("5\u0015íìêäÒÑßýß\u0082µ¯¼²", "");
            else if (saye.__x___x___x_xxxx_xxx_xx_ == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.ExternalFolder) return prefix + Unscramble(" \u0002\u0018\u001FçûÙùêÊîÁÛ¨¦", "\u000C7´nÛ{ËÐ\u0099cVjð6");

            throw new System.Exception(Unscramble("PbvbQMLBX k3-\u0014\u0006\r\u001D\u0011æäå¸ëßÝÑ", ""));
        }
    }

    protected override void _x__xxx__x__xxx__x_x__(_x_x_x_xxx____xx_xxxxx_ context)
    {
        if (__xx___xxx_xx__xx__x_x_x.Count > 1)
        {
            // Stays empty for an all-external selection, which sends TransferMultiple down its
            // branch without a target folder.
            var basep = "";
            if (AllInternal)
            {
                basep = ChooseFolder();
                // A cancelled dialog returns before any item is transferred.
                if (basep == null) return;
                foreach (var item in __xx___xxx_xx__xx__x_x_x)
                {
                    var ourPlexAttachments = __xxxxxx___xx__xx__xxxx.__xx_x____x_xx_x___(item._x_xx___x__xxxx__x___x);
                    var ourExtendedAttachments = _x_____x_xxx_x__x__xxxx_._____x____xxxxxx____x(item._x_xx___x__xxxx__x___x);
                }
            }
            TransferMultiple(basep);
            return;
        }
        var id = __xx___xxx_xx__xx__x_x_x[0]._x_xx__x_x_xx__xxxx__xx_;
        if (id.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.InternalFile || id.Type == __x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.InternalFolder)
        {
            var path = ChooseFolder();
            if (path == null) return;
            // Both attachment lists are read before the transfer runs and are used only if it
            // reports success.
            var ourPlexAttachments = __xxxxxx___xx__xx__xxxx.__xx_x____x_xx_x___(__xx___xxx_xx__xx__x_x_x[0]._x_xx___x__xxxx__x___x);
            var ourExtendedAttachments = _x_____x_xxx_x__x__xxxx_._____x____xxxxxx____x(__xx___xxx_xx__xx__x_x_x[0]._x_xx___x__xxxx__x___x);
            // Joins the chosen folder with the item's Location, e.g. "/home/u/Desktop" and
            // "a/b.txt" give "/home/u/Desktop/a/b.txt"; a rooted Location is returned unchanged by
            // Path.Combine.
            var pathh = Path.Combine(path, id.Location);
            var ll = ______xxx____x_xx____._x___x_x_____x_xx_____xx.__x___xxxx_xx_x_xx___x_x(id, pathh, _xx_x__x___x_x_________);

            // Attachments are updated only on success; a failed transfer leaves them untouched.
            if (ll.___xxxxx___x___xx__xx_x())
            {
                foreach (var ourAtt in ourPlexAttachments) ourAtt._xx_x_xxx_x__xx_x_x_x_x(__xx___xxx_xx__xx__x_x_x[0]._x_xx___x__xxxx__x___x);
                foreach (var ourExtenAtt in ourExtendedAttachments) ourExtenAtt._x___x_x____x_xx_x_xxxx(__xx___xxx_xx__xx__x_x_x[0]._x_xx___x__xxxx__x___x);
            }
        }
        else
        {
            // External items need no folder choice, so this branch transfers straight away with
            // the current mode.
            var ourPlexAttachments = __xxxxxx___xx__xx__xxxx.__xx_x____x_xx_x___(__xx___xxx_xx__xx__x_x_x[0]._x_xx___x__xxxx__x___x);
            var ourExtendedAttachments = _x_____x_xxx_x__x__xxxx_._____x____xxxxxx____x(__xx___xxx_xx__xx__x_x_x[0]._x_xx___x__xxxx__x___x);
            var ll = ______xxx____x_xx____._x___x_x_____x_xx_____xx._x__xxxx__x__x_x___x__(id, _xx_x__x___x_x_________);
            if (ll.___xxxxx___x___xx__xx_x())
            {
                foreach (var ourAtt in ourPlexAttachments) ourAtt._xx_x_xxx_x__xx_x_x_x_x(__xx___xxx_xx__xx__x_x_x[0]._x_xx___x__xxxx__x___x);
                foreach (var ourExtenAtt in ourExtendedAttachments) ourExtenAtt._x___x_x____x_xx_x_xxxx(__xx___xxx_xx__xx__x_x_x[0]._x_xx___x__xxxx__x___x);
            }
        }
    }

    void TransferMultiple(string targetFolder)
    {
        ___x_xx_____x_____x____<string> result;
        // Shared by the background lambda and the ReportProgress closures; its final value is
        // taken as the success count.
        int done = 0;
        int total = __xx___xxx_xx__xx__x_x_x.Count;

        // The identifiers are copied on the calling thread before Task.Run, so a later change of
        // selection does not alter the running batch.
        var ids = __xx___xxx_xx__xx__x_x_x.Select(item => item._x_xx__x_x_xx__xxxx__xx_).ToList();

        // The method returns at once; the transfer and all notifications happen on the pool
        // thread, with exceptions passed to the logging wrapper.
        _x_x_xxx__x____x_xx_xx.__x___xx__x__xxxx_xx_x.EnableExceptionLogging(Task.Run(() =>
        {
            var actionName = _xx_x__x___x_x_________ == __x__xx__x_xxxxxx_xx__x.__x__x_xx_x_xx_xxxxxx__x.Copy ?
            _xxx_xx_x_x__xx__x_____x.GetText(Unscramble("ó×¤\u00A0¼½Ï¥\u0080\u0080\u0098J~PuQQi_Q!8\u001B7\u0014\u0008,\u0007\u001Dêä¿ÛðÖÄÑß", "l\u0089\u008F2"), 0, false) :
            _xxx_xx_x_x__xx__x_____x.GetText(Unscramble("nXYS)*z\u0016\r\u001F\u00158\u000CÆãããçÁÃÓÎ\u008D¥¦¶¢\u0095\u008F\u009C\u0092*F}oEC", "÷:§P\u0013G¦í+W8"), 0, false);
            // Registers a running task labelled with the initial 0 of total count; it is ended at
            // the bottom of the lambda.
            var taskId = __x_xx___x__xxx____xx_._x____xx_xxxxxxx_xx_x___.___x_x___xxx___xxx_x_x__(
                        string.Format(_xxx_xx_x_x__xx__x_____x.GetText(Unscramble("LfwqKL\u001Ct/1+\u001A. \u0005\u0001\u00019ïáñèëÇÄØü·\u00ADº´Ï¸\u009D\u0099\u009Awi`i", "|\u0098F¬PP\u0012"), 0, false),
                              done, total, actionName));
            var notifier = __x_xx___x__xxx____xx_._xx_xxx_______x____x__;
            var brain = (_x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)______xxx____x_xx____._x___x_x_____x_xx_____xx;
            var notification = _x__x__xxx__x__x__x_x__x.__x_x_x_xx___xxxxxxx_x__(
                string.Format(_xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", "É\u001F6ÀË"), 0, false), done, total, actionName),
                brain.__x___xxxx__x_x______x__,
                brain.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_,
                _x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.InProgress,
                _x_xx_x_xxx_x_xxxxxx_x_x.Normal
                );
            notifier._x___xxx_x_xxxxxx_x_x__x(notification);

            // A non-empty folder means an internal selection heading out to that folder; an empty
            // one selects the call that needs no folder.
            if (!string.IsNullOrEmpty(targetFolder))
            {
                result = ______xxx____x_xx____._x___x_x_____x_xx_____xx._x_x__xx______xx_xxxxxxx(ids, targetFolder, _xx_x__x___x_x_________, ReportProgress);

                void ReportProgress(int progress)
                {
                    done = progress;
                    // Float division keeps the percentage from truncating to zero: done 3 of total
                    // 4 gives 75. total is at least 2 here, because only a multi-selection reaches
                    // this method.
                    notification.__x___xxxxxx_x__xxx__ = (int)((float)done / (float)total * 100f);
                    notification.__x__xx_x__x___xx_xx__x_ = string.Format(_xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", ""), 0, false), done, total, actionName);
                    notifier._x___xxx_x_xxxxxx_x_x__x(notification);
                }
            }
            else
            {
                result = ______xxx____x_xx____._x___x_x_____x_xx_____xx._xxxxxx_xxxxx__x__x___x(ids, _xx_x__x___x_x_________, ReportProgress);

                void ReportProgress(int progress)
                {
                    done = progress;
                    notification.__x___xxxxxx_x__xxx__ = (int)((float)done / (float)total * 100f);
                    notification.__x__xx_x__x___xx_xx__x_ = string.Format(_xxx_xx_x_x__xx__x_____x.GetText(Unscramble("û¯¬¸´\u0085Ç½\u0098\u0088cBfXMYIqW)) \u0013\u000F\u001C\04\u000Fåâü·ðÕÁÒÎ¦¹¢", "ÕÅØKNc\u0089¶\u007F:"), 0, false), done, total, actionName);
                    notifier._x___xxx_x_xxxxxx_x_x__x(notification);
                }
            }
            // The progress notification is marked Completed before the summary is built.
            notification.__x_x__xxx__xx__xx_x_x_x = _x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Completed;
            notifier._x___xxx_x_xxxxxx_x_x__x(notification);
            string message = "";
            // Items never reported as done count as failed: progress reaching 3 of 5 gives 2
            // failed; if no progress is ever reported, all 5 count as failed.
            int failed = total - done;
            if (failed > 0)
            {
                // The summary joins a done-count text and a failed-count text, and both are shown
                // through the warning-style notifier call.
                message = string.Format(_xxx_xx_x_x__xx__x_____x.GetText(Unscramble("ïÛØ¬¨©û\u0091\u008C\u009C\u0094·rDaeeeC]]L\u000F# 4 \u001B\u0011\u001E\u0010«ÄöûÅÍÝ", "÷¯T¯`o ¤©\u0015ù8"), 0, false), done, actionName) + Unscramble("s", "àS{£") + string.Format(_xxx_xx_x_x__xx__x_____x.GetText(Unscramble("\u008A¼½\u008F\u0085\u0096ÖMhxpSQi^HF\0$8>\u0011 \u001E\u0003\u0011ÇþòóÏ\u0086êÄÏ«¹", ""), 0, false), failed, actionName);
                notifier._xxxxxxxx__x_x_x_x___x_x(
                    _xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", "¯çÛU«") + _xx_x__x___x_x_________ + Unscramble("ýÙÃÒ\u00A0", ""), 0, false), message
                    );

            }
            else
            {
                // When nothing failed, a separate notification in the Success state is posted
                // instead of reusing the progress one.
                message = string.Format(_xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", "Ò×îd»µ5Ú\u0084\u0014"), 0, false), done, actionName);
                notifier._x___xxx_x_xxxxxx_x_x__x(
                        _x__x__xxx__x__x__x_x__x.__x_x_x_xx___xxxxxxx_x__(message, brain.__x___xxxx__x_x______x__, brain.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_,
                            _x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Success,
                        _x_xx_x_xxx_x_xxxxxx_x_x.Normal));

            }
            // Ends the task registered earlier; an exception thrown above skips this line.
            __x_xx___x__xxx____xx_._x____xx_xxxxxxx_xx_x___.__x_xx__x___xx_xxxx__x_x(taskId);
        }));
    }

    /// <summary>
    /// Adds the first four key characters into one char, then XORs each text character i with (that
    /// sum + 7·i) % 255. For example, a sum of 100 gives a mask of 114 at i = 2. Because % binds
    /// tighter than ^, the modulo applies to the mask only.
    /// </summary>
    static string Unscramble(string text, string key)
    {
        char eekla = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] jk = text.ToCharArray();
        for(int i = 0; i < jk.Length; i++)
        {
            jk[i] = (char)(jk[i] ^ (eekla + i * 7) % 255);
        }
        return new string(jk);
    }

    /// <summary>
    /// Returns the chosen folder, or null on cancel. The dialog starts in the remembered folder,
    /// which is reset to the Desktop when it is unset or no longer exists, and a confirmed choice
    /// is stored for next time.
    /// </summary>
    string ChooseFolder()
    {
        var folderDialog = new SelectFolderDialog(
            _xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", "[{\rk¸1Èí{ût") + _xxxx__x_xxxxxx______x_, 0, false));
        if (string.IsNullOrEmpty(__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx__xx_xx____xx_x____x_) ||
            !Directory.Exists(__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx__xx_xx____xx_x____x_))
        {
            __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx__xx_xx____xx_x____x_ = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }

        folderDialog.CurrentFolder = __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx__xx_xx____xx_x____x_;
        // A single folder is expected, because every item is combined with the one returned path.
        folderDialog.Multiselect = false;
        folderDialog.CanCreateFolders = true;
        if (folderDialog.Run())
        {
            __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx__xx_xx____xx_x____x_ = folderDialog.Folder;
            return folderDialog.Folder;
        }

        return null;
    }
}

/// <summary>
/// Registered under the name given in the attribute; its only job is to set the mode to Move before
/// any member is used.
/// </summary>
[__xxxx___xxxx____x_xx__("Attachment.MoveFileInOutBrain")]
public class _x_xx_xxx_xx_x_xxxx__x__ : __xxxx___xx__x__xx__x_
{
    public _x_xx_xxx_xx_x_xxxx__x__()
    {
        _xx_x__x___x_x_________ = __x__xx__x_xxxxxx_xx__x.__x__x_xx_x_xx_xxxxxx__x.Move;
    }
}

/// <summary>
/// Copy variant; it differs from the Move class only in the mode set by its constructor.
/// </summary>
[__xxxx___xxxx____x_xx__("Attachment.CopyFileInOutBrain")]
public class _xxxx_x_x_x__xx__xx__x_ : __xxxx___xx__x__xx__x_
{
    public _xxxx_x_x_x__xx__xx__x_()
    {
        _xx_x__x___x_x_________ = __x__xx__x_xxxxxx_xx__x.__x__x_xx_x_xx_xxxxxx__x.Copy;
    }
}
