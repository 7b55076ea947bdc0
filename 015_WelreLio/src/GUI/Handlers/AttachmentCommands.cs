/*
 * Command handlers for attachments. Three of them move the selected Inbox attachments through
 * IBrainStore: onto the inbox thought, into a new child of it, or onto a child the user picks. The
 * first two send the last returned change message when auto sync is on. An abstract handler
 * gathers the external file and directory attachments of the selected items. It transfers them
 * into the brain on a background task, in the Mode that its Move or Copy subclass sets in its
 * constructor, and reports progress through an operation, an activity entry and a final
 * notification. A toolbar handler that is never checkable or checked completes the set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Model;
using WelreLio.Data;

namespace WelreLio.GUI.Handlers 
{
    /// <summary>
    /// Handles the moving of the selected attachments of the user's Inbox onto the inbox target.
    /// </summary>
    [Handler( "Attachment.MoveFromInboxToActionItem" )]
    public class MoveInboxToActionItemHandler: InboxAttachmentHandler 
    {
        public override string GetLabel(CommandContext context) 
        {
            // The inbox thought's name is passed as the single format argument, so the label can
            // name the destination.
            return Localizer.GetText( GetLabelKey( SelectedAttachments.Count, null ), new string[] { InboxAttachmentHandler.InboxThought.Name } );
        }

        public override string GetTooltip(CommandContext context) 
        {
            // Uses the same count-based key as the label, but with the arguments 1 and false
            // instead of a format array.
            return Localizer.GetText( GetLabelKey( SelectedAttachments.Count, null ), 1, false );
        }

        public override bool IsEnabled(CommandContext context) 
        {
            return InboxAttachmentHandler.IsInboxEnabled;
        }

        public override bool IsVisible(CommandContext context) 
        {
            return InboxAttachmentHandler.IsInboxVisible;
        }

        public override string CommandKey 
        {
            get 
            {
                // Appends a masked suffix to the base key, so this handler gets its own command
                // key.
                return base.CommandKey + Decode( "èØÖÛ¯£³", "" );
            }
        }

        protected override void Execute(CommandContext context) 
        {
            Changes.Message message = null;
            foreach (Attachment attachment in SelectedAttachments) 
            {
                string content;
                Attachments.LinkKind kind;
                // The content and kind computed here are replaced below for every type the loop
                // accepts, so this call's outputs are not used for those attachments.
                GetAttachmentContent( attachment, true, out content, out kind );
                
                // Internal files and directories are linked by name, and external URLs by
                // location. Any other type stops the loop with an exception, after the attachments
                // before it have already been added.
                if( attachment.Type == Attachments.AttachmentType.InternalFile ||
                    attachment.Type == Attachments.AttachmentType.InternalDirectory )
                { 
                    content = attachment.Name;
                    kind = Attachments.LinkKind.Name;
                }
                else if( attachment.Type == Attachments.AttachmentType.ExternalUrl )
                {
                    content = attachment.Location;
                    kind = Attachments.LinkKind.Url;
                }
                else
                {
                    throw new Exception( Decode( "ÝáóåÔÎÑÍ¥£î´¨\u0097\u008B\u0092\u0090mb`a<WSA]\u0005f", "" ) + $"{attachment.Type}");
                }

                // Each iteration overwrites message, so after the loop it holds only the result
                // for the last attachment.
                message = ((IBrainStore)Session.Brain).AddAttachment( attachment.Id, InboxAttachmentHandler.InboxThought, kind, AttachmentOrigin.None, false, content );
            }

            // With no selected attachments, message stays null and nothing is sent.
            if( message != null && Desktop.Settings.AutoSync )
                Session.Sync.Send( message );
        }

        private static string Decode(string text, string key) 
        {
            char a = (char)( key[0] + key[1] + key[2] + key[3] );
            char[] chars = text.ToCharArray();

            for( int i = 0; i < chars.Length; i++ ) 
            {
                chars[i] = (char)( chars[i] ^ ( a + ( i * 7 ) ) % 255 );
            }

            return new string( chars );
        }
    }

    /// <summary>
    /// Handles the moving of the selected attachments of the user's Inbox into a new child item.
    /// </summary>
    [Handler( "Attachment.MoveFromInboxToChild" )]
	public class MoveInboxToChildHandler: InboxAttachmentHandler 
    {
        public override string GetLabel(CommandContext context) 
        {
            // Label and tooltip share one key, chosen from the selection count, and differ only in
            // the second argument, 0 or 1.
            return Localizer.GetText( GetLabelKey( SelectedAttachments.Count, null ), 0, false );
        }

        public override string GetTooltip(CommandContext context) 
        {
            return Localizer.GetText( GetLabelKey( SelectedAttachments.Count, null ), 1, false );
        }

        public override bool IsEnabled(CommandContext context) 
        {
            return InboxAttachmentHandler.IsInboxEnabled;
        }

        public override bool IsVisible(CommandContext context) 
        {
            return InboxAttachmentHandler.IsInboxVisible;
        }

        protected override void Execute(CommandContext context) 
        {
            Changes.Message message = null;
            // The inbox thought's Id is passed to AddChild as its last argument, so each new child
            // is created against the inbox thought.
            Guid targetChildType = InboxAttachmentHandler.InboxThought.Id;

            foreach ( Attachment attachment in SelectedAttachments ) 
            {
                string content;
                Attachments.LinkKind kind;
                GetAttachmentContent( attachment, true, out content, out kind );
                // As in the handler above, only the message from the last AddChild call survives
                // for the sync check below.
                message = ((IBrainStore)Session.Brain).AddChild( kind, AttachmentOrigin.None, attachment.Id, content, false, targetChildType );
            }

            if( message != null && Desktop.Settings.AutoSync )
                Session.Sync.Send( message );
		}
	}

    /// <summary>
    /// Handles the moving of the selected attachments onto a chosen child of the user's inbox.
    /// </summary>
    [Handler( "Attachment.MoveSelectionFromInboxToChild" )]
    public class MoveSelectionFromInboxToChildHandler: InboxAttachmentHandler 
    {
        public override bool IsEnabled(CommandContext context) 
        {
            // Enablement requires visibility first, so the command can never be enabled while
            // hidden.
            return IsVisible(context) && InboxAttachmentHandler.IsInboxEnabled;
        }

        public override bool IsVisible(CommandContext context) 
        {
            // Shown only when more than one attachment is selected; a single selection hides this
            // command.
            return InboxAttachmentHandler.IsInboxVisible && SelectedAttachments.Count > 1;
        }

        protected override void Execute(CommandContext context) 
        {
            // The selection is read once into a local, so the picker callback works on the list as
            // it was when Execute ran.
            var attachments = SelectedAttachments;

            TargetPicker.Show( Attachments.Relation.Children, Attachments.PickerScope.Inbox, true, children =>
            {
                // Only the first picked child is used. An empty pick leaves target null, and the
                // callback then does nothing.
                var target = children.Count > 0 ? children[0] : null;

                if( target!= null )
                    foreach ( Attachment attachment in attachments ) 
                    {
                        string content;
                        Attachments.LinkKind kind;
                        GetAttachmentContent( attachment, true, out content, out kind );
                        
                        ((IBrainStore)Session.Brain).AddAttachment(
                            attachment.Id, 
                            target, 
                            kind, 
                            AttachmentOrigin.None, 
                            false, 
                            content );
                    }
            } );
        }
    }

    /// <summary>
    /// Handles the transfer of the external attachments of the selected items into the user's brain.
    /// </summary>
    public abstract class TransferAttachmentsIntoBrainHandler: CommandHandler 
    {
        /// <summary>
        /// Assigned by each concrete subclass in its constructor; TitleKey and Execute both branch
        /// on it.
        /// </summary>
        protected Attachments.TransferMode Mode;

        /// <summary>
        /// Rebuilt on every access by querying the brain for each selected id. IsVisible, GetLabel,
        /// GetTooltip and Execute each trigger a fresh scan.
        /// </summary>
        private List<Attachment> ExternalAttachments
        {
            get
            {
                var attachments = new List<Attachment>();

                foreach ( var selectedId in Session.Selection.SelectedIds )
                {
                    var ids = ((IBrainStore)Session.Brain).GetAttachmentIds( selectedId, Attachments.ItemId.Scope.Brain, false ).Item;
                    var found = Session.Brain.GetAttachments( ids );
                    // Keeps only ExternalFile and ExternalDirectory attachments; internal ones and
                    // URLs are dropped.
                    attachments.AddRange( found.FindAll( attachment => ( attachment.Type == Attachments.AttachmentType.ExternalFile ||
                                                                         attachment.Type == Attachments.AttachmentType.ExternalDirectory ) ) );
                }

                return attachments;
            }
        }

        public override bool IsEnabled(CommandContext context) 
        {
            return IsVisible(context) && Session.CanEdit;
        }

        public override bool IsVisible(CommandContext context) 
        {
            // Visible only with an open brain and at least one external attachment among the
            // selected items.
            return Session.IsBrainOpen && ExternalAttachments.Count > 0;
        }

        public override string CommandKey 
        {
            get 
            {
                return base.TitleKey + Decode( "", "" );
            }
        }

        /// <summary>
        /// The key embeds Mode.ToString() between two masked parts, so the Move and Copy subclasses
        /// resolve different title keys.
        /// </summary>
        public override string TitleKey { get => Decode( "QvMJO[Xm\u000B%,>\u0005\u0005\u0019\u001Eìý¾", "\u0018µ´\u008F}¾rßëÜµ\u0081\n") + Mode.ToString() + Decode( "\u000B:\n\u0008\u0017\u000FëæþÖêÑÍÐÒ¬\u00AD¡¢®\u00AD\u0085\u0086\u0096Czn\u007Fs", "" ); }

        protected override void Execute(CommandContext context) 
        {
            // The transfer runs on a thread-pool task wrapped for exception logging, so Execute
            // returns at once.
            WelreLio.Threading.TaskLogging.EnableExceptionLogging( Task.Run( () =>
            {
                int done = 0;
                // total and the id list below come from two separate scans of ExternalAttachments.
                int total = ExternalAttachments.Count;
                // The destination text is chosen by Mode: Copy uses one localized text, and any
                // other mode uses the other.
                string target = Mode == Attachments.TransferMode.Copy ? Localizer.GetText( Decode( "", "" ), 0, false ) : Localizer.GetText( Decode( "ëßÜ¨¤µ÷\u00AD\u0088\u0098\u0090³vH}iYaGYY0\u0003?,0$\u001F\u0015\u0012ì§ÝøèÀÈ", "\u0094d÷¾æý{mVÏ\u0091" ), 0, false );

                // The returned operationId must reach Desktop.Operations.End at the end of the
                // task to close this operation.
                var operationId = Desktop.Operations.Begin( string.Format( Localizer.GetText( Decode( "", "" ), 0, false ), done, total, target ) );

                // Track the progress of this operation in the activity feed.
                var activity = Desktop.Activity;
                // The entry is created InProgress on the open brain's inbox thought; done is still
                // 0 here.
                var history = ActivityEntry.Create( string.Format( Localizer.GetText( Decode( "\u008C¦·±\u008B\u008CÜ´n~jYogDB@\u0006.\"0/*\u0004\u0005\u0017=ôìýõ\u008CùÂØÙ·©\u00A0©", "\u000CÚluaAÏ~¾\u001F" ), 0, false ), done, total, target ), ((IBrainStore)Session.Brain).BrainId, ((IBrainStore)Session.Brain).Inbox.ThoughtId, ActivityEntry.Status.InProgress, EntryVisibility.Public );
                activity.Update( history );

                // TransferAttachments takes item ids rather than Attachment objects, so the ids
                // are collected first.
                var ids = new List<Attachments.ItemId>();
                foreach ( Attachment attachment in ExternalAttachments )
                {
                    ids.Add( attachment.ItemId );
                }

                // The callback reports a running count of transferred items. The closure writes it
                // into done, which the code after the call reads again.
                Session.Brain.TransferAttachments( ids, Mode, transferred =>
                {
                    done = transferred;

                    // Update the progress in % and message.
                    history.Progress = (int)( ( (float)( done ) / total ) * 100 );
                    // The progress percentage is done divided by total as a float, times 100,
                    // truncated to int: 3 of 4 gives 75.
                    history.Message = string.Format( Localizer.GetText( Decode("nXYS)*z\u0016\r\u001F\u00158\u000CÆãããçÁÃÓÎ\u008D¥¦¶¢\u0095\u008F\u009C\u0092*[`vGUKFO", "\u0008ÕVõ"), 0, false ), done, total, target );
                    activity.Update( history );
                } );

                // Mark the entry as completed.
                history.State = ActivityEntry.Status.Completed;
                // Completion is recorded once TransferAttachments returns, using the last count
                // its callback reported.
                activity.Update( history );

                var progressMessage = "";
                // Example: total 5 and done 3 give rest 2. The notification then joins a done
                // message and a remaining message with a masked separator. When rest is 0, only
                // the done message is used.
                var rest = total - done;
                if ( rest > 0 )
                    progressMessage = string.Format( Localizer.GetText( Decode("¥\u0081\u008E\u009A\u0092b\"^uWM`D~+;+\u001F\t\u000B\u000B\u00065íþþÚíÇÄÚ\u0095\u008A¬±³»\u0097", "·4E°\u008E_\u0083\u000C"), 0, false ), done, target ) + Decode("¾", "$ø¥Û") + string.Format( Localizer.GetText( Decode( "", "CÍ\\\u000B2LN\u0084\u001D\\" ), 0, false ), rest, target );
                else
                    progressMessage = string.Format( Localizer.GetText( Decode("\u00151>\n\u0002\u0013UÏææòÑ×ïÜÊ¸\u008E¦º¸\u0097¢\u009C\u008DnJ}wtJ\u0005z\\!#+'", "" ), 0, false ), done, target );
                // The notification title key is built around Mode.ToString(), like TitleKey.
                Desktop.Activity.Notify( Localizer.GetText( Decode( "", "" ) + Mode.ToString() + Decode("þØÌÓ£", "Y~°\"ÓüÓo¯"), 0, false ), progressMessage );

                // Closes the operation begun at the start of the task.
                Desktop.Operations.End( operationId );
            } ) );
        }

        public override string GetLabel(CommandContext context) 
        {
            // When transfer is unavailable, the label is the title text formatted with one extra
            // localized string, and the attachment count is not computed.
            if( !Session.IsTransferAvailable )
            {
                return string.Format( Localizer.GetText( TitleKey, 0, false ), Localizer.GetText( Decode( "", "" ), 0, false ) );
            }

            var count = ExternalAttachments.Count;

            // The count serves both to pick the key variant and as its format argument.
            return Localizer.GetText( GetLabelKey( count, null ), new string[] { count.ToString() } );
        }

        public override string GetTooltip(CommandContext context) 
        {
            var count = ExternalAttachments.Count;
            // Same key as the label, but with 1 as the second argument and the count passed as its
            // format argument.
            return Localizer.GetText( GetLabelKey( count, null ), 1, new string[] { count.ToString() } );
        }

        /// <summary>
        /// Same routine as in the first handler. It sums the first four key characters into a base
        /// value, then XORs character i with (base + 7i) mod 255. With a base of 10, index 2 uses
        /// 24. Applying it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string text, string key) 
        {
            char a = (char)( key[0] + key[1] + key[2] + key[3] );
            char[] chars = text.ToCharArray();

            for( int i = 0; i < chars.Length; i++ ) 
            {
                chars[i] = (char)( chars[i] ^ ( a + ( i * 7 ) ) % 255 );
            }

            return new string( chars );
        }
    }

    /// <summary>
    /// Handles the moving of the external attachments of the selected items into the user's brain.
    /// </summary>
    [Handler("Attachment.MoveSelectionAttachmentsIntoBrain")]
    public class MoveSelectionAttachmentsIntoBrainHandler: TransferAttachmentsIntoBrainHandler 
    {
        public MoveSelectionAttachmentsIntoBrainHandler()
            :base()
        {
            // Move is the only state this subclass adds; all behaviour comes from the base class.
            Mode = Attachments.TransferMode.Move;
        }
    }

    /// <summary>
    /// Handles the copying of the external attachments of the selected items into the user's brain.
    /// </summary>
    [Handler("Attachment.CopySelectionAttachmentsIntoBrain")]
    public class CopySelectionAttachmentsIntoBrainHandler: TransferAttachmentsIntoBrainHandler 
    {
        public CopySelectionAttachmentsIntoBrainHandler()
            :base()
        {
            // Copy selects the Copy destination text in Execute and the Copy title key.
            Mode = Attachments.TransferMode.Copy;
        }
    }

    [Handler( "Attachment.OpenAttachmentToolbar" )]
    public class OpenAttachmentToolbarHandler: ToolbarCommandHandler 
    {
        public override bool IsVisible(CommandContext context) 
        {
            // Visibility is left entirely to the toolbar base class.
            return base.IsVisible(context);
        }

        /// <summary>
        /// Neither checkable nor ever checked, so it acts as a plain toolbar command.
        /// </summary>
        public override bool IsCheckable 
        {
            get 
            {
                return false;
            }
        }

        public override bool IsChecked 
        {
            get 
            {
                return false;
            }
        }
    }
}
