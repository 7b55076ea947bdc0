/*
 * Tracks whether the last clipboard action was a cut or a copy, refreshes views for move and copy
 * items, and applies single-item transfers either to the clipboard or to a given attachment
 * source. ItemsCopied and ItemsCut set a shared cut flag, which ClearCutOnPaste, SaveTransfer and
 * MoveTransfer then read, so their behaviour depends on which of the two was called last. A
 * class-level name attribute and a holder for a TransferWrapper sit alongside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.Transfers;
using WelreLio.TransferManagement;


namespace ValviDex
{
    public class BrainTransfer
    {
        /// <summary>
        /// False until ItemsCut is called; ItemsCopied resets it.
        /// </summary>
        bool cut;

        /// <summary>
        /// Only the five listed move and copy kinds reach ReloadAffected; items of any other kind
        /// are dropped.
        /// </summary>
        void ReloadIfAffectingMe(List<TransferItem> results)
        {
            TransferNotifier.Current.ReloadAffected(results.Where(
                x => x.Kind == TransferTypes.Kind.Move || x.Kind == TransferTypes.Kind.Copy || x.Kind == TransferTypes.Kind.MoveAsChild || x.Kind == TransferTypes.Kind.CopyAsLink || x.Kind == TransferTypes.Kind.CopyAsChild).ToList());
        }
        public void ItemsCopied(List<TransferItem> items)
        {
            cut = false;
            ReloadIfAffectingMe(items);
        }

        public void ItemsCut(List<TransferItem> items)
        {
            cut = true;
            ReloadIfAffectingMe(items);
        }

        /// <summary>
        /// Copied content is kept on the clipboard so it can be pasted again; cut content is
        /// cleared after a paste.
        /// </summary>
        public void ClearCutOnPaste()
        {
            if (cut)
            {
                Clipboard.Clear();
            }
        }

        public void SaveTransfer(TransferItem item)
        {
            TransferManager manager = DesktopState.TransferManager;
            TransferTypes.Operation t;
            // The three copy kinds map to Operation.Copy; every other kind, including Move and
            // MoveAsChild, becomes Move.
            if (item.Kind == TransferTypes.Kind.CopyAsChild || item.Kind == TransferTypes.Kind.Copy ||
                item.Kind == TransferTypes.Kind.CopyAsLink)
            {
                t = TransferTypes.Operation.Copy;
            }
            else
            {
                t = TransferTypes.Operation.Move;
            }
            // Notification is requested only when the item came from welrelio currently open on the
            // desktop. The cast throws if the source is not a BrainSource.
            bool notify = ((TransferTypes.BrainSource)item.Source).BrainId == DesktopState.CurrentBrain.BrainId;
            TransferResults.CreateResult result = manager.ApplyTransfer(
                manager.GetTransferData(t, new string[] { item.ItemId }),
                TransferAffinity.Clipboard, false, notify, new string[] { item.ItemId });

            // Runs only for a cut that succeeded with at least one attachment; it marks the item
            // as cut, drops it from ClipboardItems, then accepts the transaction.
            if (result.IsSuccessful() && result.Data.Attachments.Count > 0 && cut)
            {
                CutTracker.MarkCut(item.ItemId);
                ClipboardItems.Remove(item.ItemId);
                manager.Accept(item.TransactionId, true);
            }
        }

        public TransferResults.CreateResult MoveTransfer(TransferTypes.IAttachmentSource source, TransferItem item)
        {
            TransferManager manager = DesktopState.TransferManager;
            TransferTypes.Operation t;
            if (item.Kind == TransferTypes.Kind.CopyAsChild || item.Kind == TransferTypes.Kind.Copy || item.Kind == TransferTypes.Kind.CopyAsLink)
            {
                t = TransferTypes.Operation.Copy;
            }
            else
            {
                t = TransferTypes.Operation.Move;
            }
            // Notification is requested when the item's brain matches the target source's brain;
            // the cast throws if the item's source is not a BrainSource.
            bool notify = ((TransferTypes.BrainSource)item.Source).BrainId == source.BrainId;
            var result = manager.ApplyTransferTo(source, manager.GetTransferData(t, new string[] { item.ItemId }),
                TransferAffinity.Link, notify, new string[] { item.ItemId });

            // Unlike SaveTransfer, a successful cut here only accepts the transaction and leaves
            // CutTracker and ClipboardItems untouched.
            if (result.IsSuccessful() && result.Data.Attachments.Count > 0 && cut)
            {
                manager.Accept(item.TransactionId, true);
            }

            return result;
        }
    }

    /// <summary>
    /// May be applied to classes only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NameAttribute : Attribute
    {
        public string Name { get; private set; }
        public NameAttribute(string name)
        {
            Name = name;
        }
    }

    public class WrappedTransfer
    {
        public TransferWrapper TransferWrapper { get; set; }
        public WrappedTransfer(TransferWrapper transferWrapper)
        {
            TransferWrapper = transferWrapper;
        }
    }
}
