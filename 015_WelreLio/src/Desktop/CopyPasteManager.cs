/*
 * Filters clipboard-related menu actions into the shared tab clipboard actions and runs a chosen
 * action through the note generator. The two Build methods differ only in the flag they set first:
 * the main-menu path marks the Xwt clipboard as holding this application's data, and the
 * context-menu path clears that mark. The flag then gates clearing the system clipboard and the
 * follow-up steps after a note is generated, so the most recent Build call decides both.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client.Data;
using WelreLio.Client.Interfaces;
using WelreLio.Client.Interfaces.ViewModels.Modelless;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Sys;
using Xwt;

namespace WelreLio.Desktop
{
    public class CopyPasteManager
    {
        /// <summary>
        /// Stays false until a Build method runs, so before that ClearClipboard and the follow-up
        /// steps do nothing.
        /// </summary>
        private bool IsXwtClipboardContainWelreLioData { get; set; }

        private void BuildClipboard(List<MenuAction> contextMenuActions)
        {
            // Keeps only Copy, Clipboard, Cut, New and Paste triggers, in input order; an empty
            // input gives an empty list that is still passed on.
            List<MenuAction> clipboardTriggers =
                contextMenuActions
                    .Where(
                        t =>
                            t.Trigger == MenuAction.TriggerOptionType.Copy ||
                            t.Trigger == MenuAction.TriggerOptionType.Clipboard ||
                            t.Trigger == MenuAction.TriggerOptionType.Cut ||
                            t.Trigger == MenuAction.TriggerOptionType.New ||
                            t.Trigger == MenuAction.TriggerOptionType.Paste)
                    .ToList();

            TabViewModelBase.ClipboardActions.SetActions(clipboardTriggers);
        }

        public void BuildClipboardContextMenu(List<MenuAction> contextMenuActions)
        {
            IsXwtClipboardContainWelreLioData = false;
            BuildClipboard(contextMenuActions);
        }

        public void BuildClipboardMainMenu(List<MenuAction> contextMenuActions)
        {
            IsXwtClipboardContainWelreLioData = true;
            BuildClipboard(contextMenuActions);
        }

        public void ClearClipboard()
        {
            // The system clipboard is cleared only when the last Build call came from the main
            // menu.
            if (IsXwtClipboardContainWelreLioData)
            {
                Clipboard.Clear();
            }
        }

        public void DoAction(MenuAction welreLioMenuItem)
        {
            var viewModel = ViewModelLocator.NoteGenerator;
            MenuAction.AttachmentsSourceType attacmentType;

            // Cut, Paste and New use no attachment source; every other trigger, such as Copy or
            // Clipboard, uses only the note as its source.
            if (welreLioMenuItem.Trigger == MenuAction.TriggerOptionType.Cut ||
                welreLioMenuItem.Trigger == MenuAction.TriggerOptionType.Paste ||
                welreLioMenuItem.Trigger == MenuAction.TriggerOptionType.New)
            {
                attacmentType = MenuAction.AttachmentsSourceType.NoSource;
            }
            else
            {
                attacmentType = MenuAction.AttachmentsSourceType.OnlyNoteSource;
            }

            // The cast requires ConfigData to be BrainConfigData, and any other type throws. The
            // new thought is selected only when the action targets the active brain.
            bool makeThoughtSelectedAfter =
                   ((MenuAction.BrainConfigData)welreLioMenuItem.ConfigData).BrainId == ViewModelLocator.ActiveBrain.BrainId;

            var result =
                viewModel.GenerateNote(
                    NoteGenerationViewModel.BuildAttachmentSources(attacmentType, new[] { welreLioMenuItem.ActionID }),
                    NoteGenerationMethod.Action, false, makeThoughtSelectedAfter, new[] { welreLioMenuItem.ActionID });

            // All three follow-up steps need success, at least one attachment and the main-menu
            // flag, so a successful result with zero attachments records nothing.
            if (((ClientResults.Result<ClientResults.ThoughtResult>)result).IsSuccess() && result.Data.Attachments.Count > 0 && IsXwtClipboardContainWelreLioData)
            {
                TestStepsManager.MarkActionAsSuccessful(welreLioMenuItem.ActionID);
                TabControlManager.RaiseActionInvoked(welreLioMenuItem.ActionID);
                viewModel.LogAttachedNoteUse(welreLioMenuItem.ActionName, true);
            }
        }

        /// <summary>
        /// Chooses the source the same way as DoAction but generates from the given attachment,
        /// comparing the action's brain with the attachment's brain, and returns the result
        /// whatever its outcome.
        /// </summary>
        public ClientResults.ThoughtResult DoAttachmentAction(MenuAction.IAttachmentSource attacmentWelreLio, MenuAction welreLioMenuItem)
        {
            var viewModel = ViewModelLocator.NoteGenerator;
            MenuAction.AttachmentsSourceType attacmentType;

            if (welreLioMenuItem.Trigger == MenuAction.TriggerOptionType.Cut ||
                welreLioMenuItem.Trigger == MenuAction.TriggerOptionType.Paste ||
                welreLioMenuItem.Trigger == MenuAction.TriggerOptionType.New)
            {
                attacmentType = MenuAction.AttachmentsSourceType.NoSource;
            }
            else
            {
                attacmentType = MenuAction.AttachmentsSourceType.OnlyNoteSource;
            }

            bool makeThoughtSelectedAfter =
                   ((MenuAction.BrainConfigData)welreLioMenuItem.ConfigData).BrainId == attacmentWelreLio.BrainId;

            var result =
                viewModel.GenerateNoteFromAttachment(attacmentWelreLio,
                    NoteGenerationViewModel.BuildAttachmentSources(attacmentType, new[] { welreLioMenuItem.ActionID }),
                    NoteGenerationMethod.NoteExtract, makeThoughtSelectedAfter, new[] { welreLioMenuItem.ActionID });

            // Only usage is logged here; unlike DoAction, the action is not marked successful and
            // no invoked event is raised.
            if (((ClientResults.Result<ClientResults.ThoughtResult>)result).IsSuccess() && result.Data.Attachments.Count > 0 && IsXwtClipboardContainWelreLioData)
            {
                viewModel.LogAttachedNoteUse(welreLioMenuItem.ActionName, true);
            }

            return result;
        }
    }
}
