/*
 * Defines desktop commands that act on thoughts of the open brain: clearing inherited display
 * properties, copying the center thought's id, creating a thought from the search box text, and
 * opening a new-thought dialog for a child, parent, jump or orphan. Each command pairs a
 * CanExecute gate with an Execute step, and both read shared static state through BrainCommand and
 * DesktopApp.Instance. The four create commands all go through
 * CreateThoughtCommand.ShowNewThoughtDialog, which works with the single dialog that DialogManager
 * holds: it either reuses that dialog or replaces it. The search command takes its relation from
 * the modifier keys held at the time it runs.
 */
using System;
using System.Collections.Generic;
using Xwt;
using CoreFx.System.Drawing;
using Ixlerio.Text;
using WelreLio.Client;
using WelreLio.Client.Visualization;
using WelreLio.Core.Entities;

namespace WelreLio.Desktop.Commands
{
    [CommandId("Thought.ClearSelectionInheritableProperties")]
    public class ClearSelectionInheritablePropertiesCommand : BrainCommand
    {
        /// <summary>
        /// Returns true only when the controller allows modification and at least one selected
        /// thought has a background color, a foreground color, a custom shape or a label set. An
        /// empty selection falls through to false.
        /// </summary>
        public override bool CanExecute(CommandArgs args)
        {
            var controller = DesktopApp.Instance.PlexController;
            var thoughts = controller.GetThoughts(BrainCommand.Plex.SelectedThoughtIds,
                    includeRelation: true).Thoughts;
            if (!controller.CanModify(true)) return false;
            foreach (var thought in thoughts)
                if (thought.BackgroundColorInt != null ||
                     thought.ForegroundColorInt != null ||
                     thought.Display.Shape == ThoughtShape.Custom ||
                     thought.Label != null) return true;
            return false;
        }

        protected override void Execute(CommandArgs args)
        {
            var current = DesktopApp.Instance.PlexController;
            var selectedIds = BrainCommand.Plex.SelectedThoughtIds;
            // With a null controller the null-conditional call skips the clear, so nothing
            // happens.
            current?.ClearInheritableProperties(selectedIds);
        }
    }

    [CommandId("Thought.CopyId")]
    public class CopyIdCommand : BrainCommand
    {
        public override bool CanExecute(CommandArgs args)
            => BrainCommand.HasActiveThought;

        protected override void Execute(CommandArgs args)
        {
            Xwt.Clipboard.SetText(((ThoughtBase)BrainCommand.Plex.CenterThought).Id.ToString());
        }
    }

    [CommandId("Thought.CreateFromSearch")]
    public class CreateThoughtFromSearchCommand : BrainCommand
    {
        public override bool CanExecute(CommandArgs args)
        {
            // The command needs an open, editable brain, plus a search box that exists and holds
            // text.
            if (!BrainCommand.IsBrainOpen || !BrainCommand.IsEditable)
                return false;
            return BrainCommand.MainWindow.SearchBox != null &&
                   BrainCommand.MainWindow.SearchBox.HasText;
        }

        protected override void Execute(CommandArgs args)
        {
            // The search results are closed before the thought is created, and focus goes back to
            // the search box at the end.
            DesktopApp.Instance.SearchBox.CloseResults();

            // Creates a Normal thought named by the search text and linked to the active thought
            // by the modifier-chosen relation. The access type and link type come from the user's
            // preferences. Only on success is the first returned thought activated.
            var result = BrainCommand.Brain.CreateThought(
                ((ThoughtBase)DesktopApp.Instance.PlexController.ActiveThought).Id,
                GetRelationFromModifiers(), DesktopApp.Instance.SearchBox.Text,
                ThoughtKind.Normal, null, UiEnvironment.Preferences.DefaultAccessType,
                true, UiEnvironment.Preferences.DefaultLinkTypeId);
            if (result.IsSuccess())
                BrainCommand.Brain.ActivateThought(result.Thoughts[0].Id,
                    migratePreviouslySelectedChild: true);

            DesktopApp.Instance.SearchBox.SetFocus();
        }

        /// <summary>
        /// The combined Alt+Control case must be tested first, since the single-key checks would
        /// otherwise catch it as Alt alone. For example, Alt+Control gives None, Alt gives Parent,
        /// Control gives Jump, and no modifier gives Child.
        /// </summary>
        internal static ThoughtRelation GetRelationFromModifiers()
        {
            if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt) &&
                 Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
                return ThoughtRelation.None;
            if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt)) return ThoughtRelation.Parent;
            if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)) return ThoughtRelation.Jump;

            return ThoughtRelation.Child;
        }
    }

    public abstract class CreateThoughtCommand : BrainCommand
    {
        /// <summary>
        /// Subclasses decide which active-thought kinds allow creation through CanCreateThought;
        /// this method adds the editable and open-brain checks.
        /// </summary>
        public override bool CanExecute(CommandArgs args)
            => CanCreateThought(args) && BrainCommand.IsEditable && BrainCommand.IsBrainOpen;

        public static void ShowNewThoughtDialog(ThoughtRelation relation,
            ThoughtKind kind, bool fromKeyboard,
            Action<List<Thought>> onThoughtsCreated)
        {
            // If any precondition fails, the method returns silently and onThoughtsCreated is
            // never called.
            if (!BrainCommand.IsBrainOpen || !BrainCommand.IsPlexVisible ||
                   !BrainCommand.HasActiveThought || !BrainCommand.IsEditable)
                return;
            var _ = BrainCommand.Brain;
            var plex = BrainCommand.Plex;
            var text = default(string);
            var document = new TextDocument(new StringTextSource()
            );

            var links = default(List<PendingLink>);
            var existingDialog = DialogManager.NewThoughtDialog;
            if (existingDialog != null)
            {
                // When the open dialog already has the same relation and kind, it stays as it is
                // and only gains another ThoughtsCreated handler. Repeated calls stack handlers on
                // it.
                if (existingDialog.Relation == relation &&
                     existingDialog.Kind == kind)
                {
                    existingDialog.ThoughtsCreated += (sender, args) =>
                    {
                        onThoughtsCreated?.Invoke(existingDialog.CreatedThoughts);
                    };
                    return;
                }

                // For a different relation or kind, the typed text, editor document and pending
                // links are saved before the old dialog is closed and disposed, so they can move
                // to the new dialog.
                text = existingDialog.NameEditor.Text;
                document = existingDialog.NameEditor.TextArea.Document;
                links = existingDialog.NameEditor.Links;
                existingDialog.CloseDialog();
                existingDialog.Dispose();
            }

            DialogManager.ResetNewThoughtDialog();

            var dialog =
                new NewThoughtDialog(DesktopApp.Instance, BrainCommand.ActiveThought.Id,
                    relation, kind) { OpenedFromKeyboard = fromKeyboard };

            var removePlaceholder = (Action)null;
            var activeView = plex.ActiveThoughtView;

            // Placement is relative to the active thought view: Parent moves the dialog up by
            // twice its height, Child moves it down by twice its height, and Jump moves it left by
            // 1.5 times its width. With a height of 100 and a view Y of 400, a parent dialog sits
            // at Y 200. A None relation or a missing view uses the default position and shows no
            // placeholder.
            if (activeView != null && relation != ThoughtRelation.None)
            {
                var position = activeView.Position;

                if (relation == ThoughtRelation.Parent)
                    position.Y -= (float)dialog.Height * 2;
                else if (relation == ThoughtRelation.Child)
                    position.Y += (float)dialog.Height * 2;
                else
                    position.X -= (float)dialog.Width * 1.5f;

                dialog.PlaceRelativeTo(position.X, position.Y, BrainCommand.MainWindow.PlexCanvas);

                // The dialog's center in screen coordinates, minus the canvas origin, gives the
                // placeholder point on the canvas. For example, a location of (500,300) and a size
                // of 200×100 give a center of (600,350); with a canvas origin of (100,50) that
                // becomes (500,300).
                var dialogCenter = new PointF((float)(dialog.Location.X + dialog.Width / 2.0),
                    (float)(dialog.Location.Y + dialog.Height / 2.0));
                var canvasOrigin = UiEnvironment.Screen.GetWidgetOrigin(BrainCommand.MainWindow.PlexCanvas);
                var placeholderCenter =
                    new PointF((float)(dialogCenter.X - canvasOrigin.X),
                        (float)(dialogCenter.Y - canvasOrigin.Y));
                plex.ShowPlaceholder(activeView, relation, placeholderCenter, out removePlaceholder);
                // The placeholder is removed when the dialog is hidden.
                dialog.Hidden += (sender, e) => { removePlaceholder(); };
            }
            else dialog.PlaceAtDefaultPosition();

            // The text is set at once, while the saved document and links are restored on a
            // zero-delay UI timeout. That timeout returns false, so it runs once. The fresh empty
            // document is used only when text was carried over.
            if (text != null) dialog.NameEditor.Text = text;

            if (text != null)
                UiDispatcher.TimeoutInvoke(0, () =>
                {
                    dialog.NameEditor.TextArea.SetDocument(document, false);
                    dialog.NameEditor.Links = links;
                    dialog.NameEditor.SetSelection(null);
                    return false;
                });

            // The callback is wired before Show so that creations from the new dialog reach it.
            dialog.ThoughtsCreated += (sender, args) => { onThoughtsCreated?.Invoke(dialog.CreatedThoughts); };
            dialog.Show();
        }
    }

    [CommandId("Thought.CreateChild")]
    public class CreateChildCommand : CreateThoughtCommand
    {
        /// <summary>
        /// Child creation is allowed from Normal, Type or Tag thoughts, while parent and jump
        /// creation allow only Normal or Type.
        /// </summary>
        public override bool CanCreateThought(CommandArgs args)
            => BrainCommand.HasActiveThought && (BrainCommand.ActiveThought.Kind == ThoughtKind.Normal ||
                              BrainCommand.ActiveThought.Kind == ThoughtKind.Type ||
                              BrainCommand.ActiveThought.Kind == ThoughtKind.Tag);

        protected override void Execute(CommandArgs args)
        {
            // The fromKeyboard flag comes from the command source, and no creation callback is
            // passed.
            CreateThoughtCommand.ShowNewThoughtDialog(
                ThoughtRelation.Child, ThoughtKind.Normal, args
                    .Source == CommandSource.Keyboard, null);
        }
    }

    [CommandId("Thought.CreateParent")]
    public class CreateParentCommand : CreateThoughtCommand
    {
        public override bool CanCreateThought(CommandArgs args)
            => BrainCommand.HasActiveThought && (BrainCommand.ActiveThought.Kind == ThoughtKind.Normal ||
                              BrainCommand.ActiveThought.Kind == ThoughtKind.Type);

        protected override void Execute(CommandArgs args)
        {
            // The new parent takes the kind of the plex's center thought instead of always Normal.
            CreateThoughtCommand.ShowNewThoughtDialog(
                ThoughtRelation.Parent, DesktopApp.ActivePlex.CenterThought.Kind,
                args.Source == CommandSource.Keyboard, null);
        }
    }

    [CommandId("Thought.CreateJump")]
    public class CreateJumpCommand : CreateThoughtCommand
    {
        public override bool CanCreateThought(CommandArgs args)
            => BrainCommand.HasActiveThought && (BrainCommand.ActiveThought.Kind == ThoughtKind.Normal ||
                              BrainCommand.ActiveThought.Kind == ThoughtKind.Type);

        protected override void Execute(CommandArgs args)
        {
            CreateThoughtCommand.ShowNewThoughtDialog(
                ThoughtRelation.Jump, ThoughtKind.Normal,
                args.Source == CommandSource.Keyboard, null);
        }
    }

    [CommandId("Thought.CreateOrphan")]
    public class CreateOrphanCommand : CreateThoughtCommand
    {
        public override bool CanCreateThought(CommandArgs args)
            => BrainCommand.HasActiveThought;

        protected override void Execute(CommandArgs args)
        {
            // The None relation places the dialog at its default position with no placeholder.
            CreateThoughtCommand.ShowNewThoughtDialog(
                ThoughtRelation.None, ThoughtKind.Normal,
                args.Source == CommandSource.Keyboard, null);
        }
    }
}
