/*
 * Defines menu commands that act on attachments of the current selection. The inbox commands walk
 * the selected attachments and hand each one to `ActiveBrain` with a location and type. That
 * location and type come from `_x___xxx______x__x_xxxx_`, or, for some attachment kinds, from the
 * attachment's own properties. The "into brain" commands gather the file and folder attachments of
 * the selected thoughts and pass them all to `ActiveBrain` on a background task. That task reports
 * progress as it goes and shows a summary at the end. The copy and move subclasses differ only in
 * the action value their constructors store in `_attachmentAction`.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    /// <summary>
    /// The attribute carries the command's string identifier, the same text as the class name
    /// without the suffix.
    /// </summary>
    [_xx_xxxx_x__x_x______xx_("Attachment.MoveFromInboxToActionItem")]
    public class MoveFromInboxToActionItemCommand : _xxx_xxxx_xx_xxxx_x_xx_x
    {
        public override string _xxxx_______x_xx__xxxx__(CommandContext context)
        {
            // Both text getters pick their key from the count of selected attachments. This getter
            // fills the text with the current target object, while the getter below passes the
            // literal arguments 1 and false.
            return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xxx_____xxxxx_xx_x(____xxxx___x__x_x_x_____.Count, null), new string[] { _xxx_xxxx_xx_xxxx_x_xx_x.___x_xxxx_xxx___x_xxx_x_._x_x___xx__x_xxxxx_x_x_ });
        }

        public override string ___xx_xx__x___x_xx_x____(CommandContext context)
        {
            return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xxx_____xxxxx_xx_x(____xxxx___x__x_x_x_____.Count, null), 1, false);
        }

        public override bool CanExecute(CommandContext context)
        {
            return _xxx_xxxx_xx_xxxx_x_xx_x.__x_x_x__xx__xx________;
        }

        public override bool IsVisible(CommandContext context)
        {
            return _xxx_xxxx_xx_xxxx_x_xx_x._xxxxxxxx__xxxxx_x___x_;
        }

        public override string IconName
        {
            get
            {
                return base.IconName + DecodeString("®\u009A\u0094f`~p", "\u000CÕJÀÂG&[");
            }
        }

        /// <summary>
        /// Builds each output character by XOR-ing the input character with a mask. The mask is the
        /// sum of the first four key characters, plus seven times the character index, taken modulo
        /// 255. Because `%` binds tighter than `^`, the modulo applies to the mask only, and for
        /// index 2 the mask is `(xorkey + 14) % 255`.
        /// </summary>
        static string DecodeString(string text, string key)
        {
            // The sum of four chars is an int, and the cast back to char keeps only its low 16
            // bits.
            var xorkey = (char)(key[0]+key[1]+key[2]+key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i]^(xorkey+i*7)%255);
            }
            return new string(chars);
        }
        protected override void OnExecute(CommandContext context)
        {
            // Each pass through the loop overwrites this, so only the result for the final
            // attachment survives to the check after the loop.
            WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x lastResult = null;
            foreach (var attachment in ____xxxx___x__x_x_x_____)
            {
                string location;
                WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx attachmentType;
                // The helper fills `location` and `attachmentType` first. The branches below then
                // set both values from the attachment itself for the note and action-item-import
                // kinds.
                _x___xxx______x__x_xxxx_(attachment, true, out location, out attachmentType);
                // Plain and HTML notes are moved as action items, with their location taken from a
                // property of the attachment.
                if (attachment._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.Note || attachment._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.HtmlNote)
                {
                    location = attachment.___x__x_________x___x_x_;
                    attachmentType = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.ActionItem;
                }
                else if (attachment._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.ActionItemImport)
                {
                    location = attachment._x____x_xxxxxxxxxxx__x_;
                    attachmentType = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx.File;
                }
                else
                {
                    // Any other kind raises an exception whose message ends with the kind's value.
                    // Attachments earlier in the loop have already been moved by then, so the list
                    // may end up partly processed.
                    throw new Exception(DecodeString("`R&2!=<\u0012\u0008\u0010[ãýäöýÍÁÖÔµè»¯\u00AD\u0081ÑÒ", "\u001CÍ%&\u0097l\\þ¦pòG") + string.Format("{0}", attachment._xx__x_x_xxx__x_x_xx_x_));
                }
                // Every attachment goes to the same target object, `___x_xxxx_xxx___x_xxx_x_`,
                // passed as the second argument.
                lastResult = ________x__x_x_x_xx__x_.ActiveBrain._x__xxxx_xx__x_xxxxxx_x(attachment._x___xxxxxx_xx_xxxx_x___, _xxx_xxxx_xx_xxxx_x_xx_x.___x_xxxx_xxx___x_xxx_x_, attachmentType, WelreLio.__xx__x___x_xxxx____x_x.__xx_x__x__xxx____x_xx.AttachmentInfo, false, location);
            }
            // The follow-up call runs only if at least one attachment was processed and the flag
            // is set. With an empty selection, `lastResult` stays null and nothing follows.
            if (lastResult != null && __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx__xx_x_xx__xx_x__xx)
            {
                ________x__x_x_x_xx__x_._x_x_xx_xxxxx____._x_xx_x_x_x___x___x__xxx(lastResult);
            }
        }
    }
    [_xx_xxxx_x__x_x______xx_("Attachment.MoveFromInboxToChild")]
    public class MoveFromInboxToChildCommand : _xxx_xxxx_xx_xxxx_x_xx_x
    {
        public override string _xxxx_______x_xx__xxxx__(CommandContext context)
        {
            return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xxx_____xxxxx_xx_x(____xxxx___x__x_x_x_____.Count, null), 0, false);
        }

        public override string ___xx_xx__x___x_xx_x____(CommandContext context)
        {
            return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xxx_____xxxxx_xx_x(____xxxx___x__x_x_x_____.Count, null), 1, false);
        }

        public override bool CanExecute(CommandContext context)
        {
            return _xxx_xxxx_xx_xxxx_x_xx_x.__x_x_x__xx__xx________;
        }

        public override bool IsVisible(CommandContext context)
        {
            return _xxx_xxxx_xx_xxxx_x_xx_x._xxxxxxxx__xxxxx_x___x_;
        }

        /// <summary>
        /// Unlike the action-item command, this one keeps the helper's location and type for every
        /// attachment kind. It also calls a different `ActiveBrain` method, one that takes the
        /// parent id last.
        /// </summary>
        protected override void OnExecute(CommandContext context)
        {
            WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x lastResult = null;
            // The parent id is read once, so every attachment in the loop ends up under the same
            // parent.
            var parentId = _xxx_xxxx_xx_xxxx_x_xx_x.___x_xxxx_xxx___x_xxx_x_.Id;
            foreach (var attachment in ____xxxx___x__x_x_x_____)
            {
                string location;
                WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx attachmentType;
                _x___xxx______x__x_xxxx_(attachment, true, out location, out attachmentType);
                lastResult = ________x__x_x_x_xx__x_.ActiveBrain._xxxx_xxx__xx__x__x(attachmentType, WelreLio.__xx__x___x_xxxx____x_x.__xx_x__x__xxx____x_xx.AttachmentInfo, attachment._x___xxxxxx_xx_xxxx_x___, location, false, parentId);
            }
            if (lastResult != null && __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx__xx_x_xx__xx_x__xx)
            {
                ________x__x_x_x_xx__x_._x_x_xx_xxxxx____._x_xx_x_x_x___x___x__xxx(lastResult);
            }
        }
    }
    [_xx_xxxx_x__x_x______xx_("Attachment.MoveSelectionFromInboxToChild")]
    public class MoveSelectionFromInboxToChildCommand : _xxx_xxxx_xx_xxxx_x_xx_x
    {
        public override bool CanExecute(CommandContext context)
        {
            // Calling `IsVisible` first keeps the command disabled whenever it is hidden, here
            // whenever fewer than two attachments are selected.
            return IsVisible(context) && _xxx_xxxx_xx_xxxx_x_xx_x.__x_x_x__xx__xx________;
        }

        public override bool IsVisible(CommandContext context)
        {
            return _xxx_xxxx_xx_xxxx_x_xx_x._xxxxxxxx__xxxxx_x___x_ && ____xxxx___x__x_x_x_____.Count > 1;
        }
        protected override void OnExecute(CommandContext context)
        {
            // The list is taken before the picker opens, so the callback works on what was
            // selected when the command ran. It does not read the property again later.
            List<WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__> attachments = ____xxxx___x__x_x_x_____;
            // The work happens inside the callback passed to the picker call, not in this method,
            // which returns after making that call.
            _x_xxxx___xx_xx_xxxx_xxx.__xxxxxxxx_x__x_xx______(WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x__xxxx__x_x_.AttachmentBrowser, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x___x_xx__xxx_xx___x_x.WhereAmI, true, ((Action<List<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>>)(targets =>
            {
                // Only the first chosen target is used. An empty list leaves `target` null, and
                // then no attachment is moved.
                var target = targets.Count > 0 ? targets[0] : null;
                if (target != null)
                {
                    foreach (var attachment in attachments)
                    {
                        string location;
                        WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxx_xxxxxxx___x____xxxx attachmentType;
                        _x___xxx______x__x_xxxx_(attachment, true, out location, out attachmentType);
                        // The target is cast to `IAttachmentSource`, so a target that does not
                        // implement it throws `InvalidCastException` at the first attachment.
                        ________x__x_x_x_xx__x_.ActiveBrain._x__xxxx_xx__x_xxxxxx_x(attachment._x___xxxxxx_xx_xxxx_x___, (WelreLio.Core.Model.IAttachmentSource)target, attachmentType, WelreLio.__xx__x___x_xxxx____x_x.__xx_x__x__xxx____x_xx.AttachmentInfo, false, location);
                    }
                }
                return;
            })));
        }
    }
    /// <summary>
    /// Subclasses only set `_attachmentAction` in their constructors. That value then chooses the
    /// progress label, is passed to the bulk `ActiveBrain` call and is part of the built text keys.
    /// </summary>
    public abstract class AttachmentsIntoBrainCommandBase : _xxxx_xxx_x_xx_x_xxxx_
    {
        protected WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xxx_xx__xxxx__xxx_x _attachmentAction;

        /// <summary>
        /// Every read builds a new list by querying `ActiveBrain` for each selected thought. The
        /// counts and the loop in this class therefore each trigger a fresh query, and it keeps
        /// only attachments of the File or FolderWebSite kind.
        /// </summary>
        List<WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__> SelectedFileAttachments
        {
            get
            {
                var result = new List<WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__>();
                foreach (var thoughtId in ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__.__xxxxxxx_xx___xx__x_)
                {
                    var attachments = ________x__x_x_x_xx__x_.ActiveBrain._xxx_x__x_x_xxxx_xx__xx_(thoughtId, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Attachments, false, false).Item;
                    result.AddRange(attachments.FindAll(attachment => attachment._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.File || attachment._xx__x_x_xxx__x_x_xx_x_ == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.FolderWebSite));
                }
                return result;
            }
        }

        public override bool CanExecute(CommandContext context)
        {
            return IsVisible(context) && ________x__x_x_x_xx__x_.____x_xxx_x_x_x__x_x_x__;
        }

        public override bool IsVisible(CommandContext context)
        {
            // The command is hidden unless the flag is set and at least one selected thought has a
            // file or folder attachment.
            return ________x__x_x_x_xx__x_.__xxx__xxxxx__x__xx___ && SelectedFileAttachments.Count > 0;
        }

        public override string IconName
        {
            get
            {
                return base._____x_x_x_xx_x__xx___x + DecodeString("ÝÏÃÐÒ¬®", "b3]¬\u001FñîI[ô");
            }
        }

        public override string _____x_x_x_xx_x__xx___x
        {
            get
            {
                // The key is made by joining fixed text around the name of the current action
                // value.
                return DecodeString("", "") + _attachmentAction.ToString() + DecodeString("°\u008F\u009D\u009Dcsgzrb^EY\\. 15\u0016\u001A9\u0019\nêÎáûÈÆ", "");
            }
        }

        static string DecodeString(string text, string key)
        {
            var xorkey = (char)(key[0]+key[1]+key[2]+key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i]^(xorkey+i*7)%255);
            }
            return new string(chars);
        }
        protected override void OnExecute(CommandContext context)
        {
            // The work runs on a thread-pool task, and the returned task is passed to
            // `EnableExceptionLogging`. The command itself returns without waiting for the work to
            // finish.
            WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.EnableExceptionLogging(Task.Run(() =>
            {
                var doneCount = 0;
                // The total is fixed here, before processing starts. The loop at 215 makes a
                // second query, so the two only match if the selection is unchanged in between.
                var totalCount = SelectedFileAttachments.Count;
                var actionName = _attachmentAction == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xxx_xx__xxxx__xxx_x.InsertAllAttachmentsIntoBrain ? WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", ""), 0, false) : WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "¹\u0082yC\u0095\u000B"), 0, false);
                // The operation started here is ended at the bottom of the task with the same id,
                // after the summary has been shown.
                var operationId = __x____x__x_xx_xxxx_xxx.__xx____xx_x_x____xxx_x.________x__xxx_xxxxx__xx(string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", ""), 0, false), doneCount, totalCount, actionName));
                var progressManager = __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_;
                var progressItem = WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx._xx____xxxxx_x_x__xx(string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("PrCE_P\u0010\u0008#%?.\u001A,\u0019\rýÍûõÅÔçÛÈ¬\u0088£¹¶\u0088Ã¤\u0089lmc}lU", ""), 0, false), (object)doneCount, (object)totalCount, (object)actionName), ________x__x_x_x_xx__x_.ActiveBrain.__xxx____x_xx___x_xx_xx_, ________x__x_x_x_xx__x_.ActiveBrain.___x__x______x_____xx___.____x__xxxxxxx_xxxxx___x, WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.progressBar, WelreLio.____x___xxxxx_x_xx_xxxx._xxxx__xxx__x__xxxx_xxxx.SwitchTime);
                // The progress item is sent to the manager once now, again after each callback and
                // once more after it is marked complete.
                progressManager._xx_xx_xx_____xxxxx_x___(progressItem);
                var sources = new List<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>();
                foreach (var attachment in SelectedFileAttachments)
                {
                    sources.Add(attachment.__xxx___xx_x_xx__x_xx);
                }
                // The callback receives the running count of processed sources. Its latest value
                // becomes `doneCount`, which the summary later uses.
                ________x__x_x_x_xx__x_.ActiveBrain._x__x_xxxx__x_x___x__x(sources, _attachmentAction, ((Action<int>)(processed =>
                {
                    doneCount = processed;
                    // Converting to float avoids integer division, which would give 0 until the
                    // end. For example, 3 of 4 gives (int)(0.75 * 100) = 75.
                    progressItem.__x_xxx_xx__x__xxxx_ = (int)((float)doneCount / (float)totalCount * 100);
                    progressItem.__xxxx_x_x___x_xx___x___ = string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("", "\u0085¹êÂ¥=\u0084Mú¸+`Ú©\u0085'^"), 0, false), (object)doneCount, (object)totalCount, (object)actionName);
                    progressManager._xx_xx_xx_____xxxxx_x___(progressItem);
                    return;
                })));
                // The item is marked complete whatever the final count is, even if some sources
                // were never reported as processed.
                progressItem._xxxx_x_xxxx_xxxx_x_xx__ = WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.complete;
                progressManager._xx_xx_xx_____xxxxx_x___(progressItem);
                var summary = "";
                // If the callback was never called, `doneCount` is still 0 and `remaining` equals
                // the total. For example, total 5 with a last report of 3 gives 2, and the
                // two-part message is used.
                var remaining = totalCount - doneCount;
                if (remaining > 0)
                {
                    summary = string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("\u009C¶\u0087\u0081\u009B\u009C-G~nzi_wT20\u0016>2\0\u001F:\u0014õçÍäüÍÅ\u009Cñ¥¦ª°®", ""), 0, false), (object)doneCount, (object)actionName) + DecodeString("È", "") + string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("PrCE_P\u0010\u0008#%?.\u001A,\u0019\rýÍûõÅÔçÛÈ¬\u0088£¹¶\u0088Ã±\u0089qec", ""), 0, false), (object)remaining, (object)actionName);
                }
                else
                {
                    // Every source was reported processed, so only the done count and the action
                    // name are formatted.
                    summary = string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("GcptpA\u0003yT4,\u001F%\u001D\n\u001C\n<èäêåÔÊßÝû²¦§»ò«\u008F\u0090\u009Ceu", ""), 0, false), (object)doneCount, (object)actionName);
                }
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("/\u001B\u0018ìèé»ÑÌÜÔ÷Í\u0085¢¤¢¤\u0080\u009C\u0092\u008DOc`t`[Q^Pk", "") + _attachmentAction.ToString() + DecodeString("ìÖ²¡±", ""), 0, false), summary);
                __x____x__x_xx_xxxx_xxx.__xx____xx_x_x____xxx_x._xx_x_x_x__xxx_____x_x(operationId);
            }));
        }

        public override string _xxxx_______x_xx__xxxx__(CommandContext context)
        {
            // When the flag is false, the label is formatted from the key in
            // `_____x_x_x_xx_x__xx___x`, and the attachment count is not used.
            if (!________x__x_x_x_xx__x_._x_xx_x__x_xxxx_____xxxx)
            {
                return string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_____x_x_x_xx_x__xx___x, 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(DecodeString("·gzcvy@\u0002|X+-,\"", "c\u0016]$~°"), 0, false));
            }
            var count = SelectedFileAttachments.Count;
            // The count is read through `SelectedFileAttachments` again, so building the label
            // also queries every selected thought.
            return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xxx_____xxxxx_xx_x(count, null), new string[] { count.ToString() ?? "" });
        }

        public override string ___xx_xx__x___x_xx_x____(CommandContext context)
        {
            var count = SelectedFileAttachments.Count;
            return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__x___xxx_____xxxxx_xx_x(count, null), 1, new string[] { count.ToString() ?? "" });
        }
    }
    [_xx_xxxx_x__x_x______xx_("Attachment.MoveSelectionAttachmentsIntoBrain")]
    public class MoveSelectionAttachmentsIntoBrainCommand : AttachmentsIntoBrainCommandBase
    {
        public MoveSelectionAttachmentsIntoBrainCommand()
        {
            // The move variant differs from the copy variant below only in this action value.
            _attachmentAction = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xxx_xx__xxxx__xxx_x.MoveAllAttachmentsIntoBrain;
        }
    }
    [_xx_xxxx_x__x_x______xx_("Attachment.CopySelectionAttachmentsIntoBrain")]
    public class CopySelectionAttachmentsIntoBrainCommand : AttachmentsIntoBrainCommandBase
    {
        public CopySelectionAttachmentsIntoBrainCommand()
        {
            _attachmentAction = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xxx_xx__xxxx__xxx_x.InsertAllAttachmentsIntoBrain;
        }
    }
    [_xx_xxxx_x__x_x______xx_("Attachment.OpenAttachmentToolbar")]
    public class OpenAttachmentToolbarCommand : _x___xx_x____xx__x______
    {
        public override bool IsVisible(CommandContext context)
        {
            return base.IsVisible(context);
        }

        /// <summary>
        /// Both overrides return fixed false values in place of the base values, whatever the state
        /// of the application.
        /// </summary>
        public override bool _x__x_xxxxx_x__x_xx_xx_x
        {
            get
            {
                return false;
            }
        }

        public override bool __xxxx___x____x__xxxx_
        {
            get
            {
                return false;
            }
        }
    }
}
