/*
 * Imports outline-formatted clipboard text into the open brain as a new branch of thoughts. The
 * clipboard is read on the calling thread, and the import runs on a background task. One notice
 * event is updated and republished for every progress step and for the final result. When the
 * import yields content, control moves to the application thread. There a form lets the user
 * choose a target thought, and the outline is added beneath it.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Import.Outlines;
using WelreLio.Sys;
using Xwt;

namespace WelreLio.BrainTool.Operations.Edit
{
    [MenuName("Edit.PasteTextOutline")]
    public class PasteTextOutlineOperation : ThoughtOperationBase
    {
        #region implemented abstract members of OperationBase

        /// <summary>
        /// Write access is added on top of availability, so the item can be shown but disabled when
        /// the brain cannot be written.
        /// </summary>
        public override bool CanExecute(IOperationArguments args)
        {
            return IsAvailable(args) && IsBrainWriteable;
        }

        /// <summary>
        /// Can we execute this op.
        /// </summary>
        /// <param name="args">Op arguments.</param>
        /// <returns><c>true</c> if op can be executed; otherwise, <c>false</c>.</returns>
        public override bool IsAvailable(IOperationArguments args)
        {
			// The clipboard text is read and checked again on every availability query, so the
			// result follows the current clipboard contents.
			return HasPasteTarget && !NotesPane.IsEditing && OutlineText.IsOutline(Clipboard.GetText());
        }

        /// <summary>
        /// Execute the specified operation.
        /// </summary>
        /// <param name="args">Op arguments</param>
        protected override void Execute(IOperationArguments args)
        {
            // The text is captured before Task.Run, so the background work only uses this string
            // and never touches the clipboard itself.
            string textOutline = Clipboard.GetText();
            // Execute returns as soon as the task starts; the task is handed to
            // TaskLogging.EnableExceptionLogging instead of being awaited.
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    // The same notice instance is reused for every progress message and the final
                    // message, with only its Text changed before each publish.
                    OperationEvent notice = OperationEvent.Create(String.Empty, OperationEvent.EventKind.Notice, EventFlags.None);
                    // The importer calls the progress callback with text, and each call
                    // republishes the notice with that text.
                    Outcome.Result<TextOutline> outline = DesktopServices.Importers.GetImporter<OutlineImportFormat>().Import(
                                                 Model, textOutline, progressText =>
                                                 {
                                                     notice.Text = progressText;
                                                     DesktopServices.Events.Publish(notice);
                                                 });
                    if (outline.IsFailure())
                    {
                        // A failed import publishes a resource message and stops; no form is
                        // shown.
                        notice.Text = TheResourceHelper.GetString(Decode("Üùâýü¯£é", "w-0«\r\u0091&tµÉí"), 0, false);
                        DesktopServices.Events.Publish(notice);
                    }
                    else if (outline.Item.HasContent)
                    {
                        // The form must run on the application thread, so this block is marshalled
                        // there from the background task.
                        Application.ExecuteOnApplicationThread(() =>
                            {
                                CreateThoughtForm form = new CreateThoughtForm(outline.Item);
                                form.ShowDialog(MainWindow);

                                // A null target means no thought was chosen, so nothing is added
                                // and no notice is published.
                                if (form.TargetThought != null)
                                {
                                    // The return on failure keeps the success message below from
                                    // being published as well.
                                    if (Model.AddOutline(outline.Item.Root, form.TargetThought, true).IsFailure())
                                    {
                                        notice.Text = TheResourceHelper.GetString(Decode("Üùï\x98§ ³", "&(?ø$^"), 0, false);
                                        DesktopServices.Events.Publish(notice);
                                        return;
                                    }
                                    notice.Text = TheResourceHelper.GetString(Decode("Üùï\x98§ ³", "$>³\"ø >s"), 0, false);
                                    DesktopServices.Events.Publish(notice);
                                }
                            }, true);
                    }
                    else
                    {
                        // This branch covers an import that succeeded but produced no content.
                        notice.Text = TheResourceHelper.GetString(Decode("ÐÍ×ÁÇÈí\u009A°««\u0083¢\u0084\u009EqkeqpH~AX!,53;\u0001", String.Empty), 0, false);
                        DesktopServices.Events.Publish(notice);
                    }
                }));
        }

        #endregion

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key characters. For example, with seed 100 the character at index 2 is XORed with 114.
        /// Running it twice with the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
