/*
 * Turns clipboard text that looks like an outline into mind-map content. IsVisible and IsEnabled
 * check the clipboard again on every query. Execute reads the clipboard text once and hands the
 * parsing to a background task. One Operation object carries every progress and result message:
 * each time its Message is overwritten, it is pushed to Services.Operations again. When the parsed
 * outline needs confirmation, the dialog and the import run back on the application thread.
 */
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.DataExchange.Outlines;
using WelreLio.Core.Results;
using WelreLio.Core.Results.Outlines;
using WelreLio.Diagnostics;

namespace WelreLio.Desktop.Commands
{
    [Plugin("Edit.PasteTextOutline")]
    public class PasteTextOutlineCommand : BackgroundMindMapCommand
    {
        /// <summary>
        /// Enabled only when visible and editing is allowed, so a read-only map shows the command
        /// greyed out.
        /// </summary>
        public override bool IsEnabled(MindMap mindMap)
        {
            return IsVisible(mindMap) && MindMapCommand.CanEdit;
        }

        public override bool IsVisible(MindMap mindMap)
        {
            // Each call reads the clipboard anew and asks the parser whether the text is an
            // outline; the command stays hidden while text editing is active.
            return IsUserActive && !TextEditing.IsActive && TextOutlineParser.IsTextOutline(Xwt.Clipboard.GetText());
        }

        protected override void Execute(MindMap mindMap)
        {
            // Read on the calling thread before Task.Run, so the background work uses this
            // snapshot even if the clipboard changes afterwards.
            string text = Xwt.Clipboard.GetText();

            // The task is not awaited, so Execute returns at once and the task object goes to
            // TaskLogging.
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    // Created once and reused; the parse callback and every branch below only
                    // replace its Message and push it again.
                    Operation operation = Operation.CreateMessage("", Operation.OperationKind.Notice, OperationFlags.None);
                    // Parse can report progress through this callback any number of times before
                    // it returns the outcome.
                    Outcome<ParsedOutline> outcome = Services.Locator.Get<TextOutlineImporter>().Parse(MindMapCommand.CurrentBrain, text, delegate (string message)
                    {
                        operation.Message = message;
                        Services.Operations.Push(operation);
                    });

                    // On failure a message is pushed and nothing is imported.
                    if (((IOutcome<Outcome<ParsedOutline>>)outcome).Failed())
                    {
                        operation.Message = Texts.Get(Decode("", "W\u0095Ç\u0089Ö\u000C"), 0, false);
                        Services.Operations.Push(operation);
                        return;
                    }

                    // Only outlines flagged NeedsConfirmation are imported on this path; the other
                    // branch only pushes a message.
                    if (outcome.Item.NeedsConfirmation)
                    {
                        // The dialog and the import run inside this block on the application
                        // thread rather than on the pool thread.
                        Xwt.Application.ExecuteOnApplicationThread(delegate
                        {
                            OutlineConfirmationDialog dialog = new OutlineConfirmationDialog(outcome.Item);
                            dialog.Run(MindMapCommand.ParentWindow);

                            // A null Outline after Run means nothing is imported and no message is
                            // pushed.
                            if (dialog.Outline != null)
                            {
                                // Imports the header from the parse result together with the
                                // outline returned by the dialog, not the parse result's own
                                // outline.
                                if (((IOutcome<OutlineImport>)MindMapCommand.CurrentBrain.ImportOutline(outcome.Item.Header, dialog.Outline, true)).Failed())
                                {
                                    operation.Message = Texts.Get(Decode("'\u0018\u000Cìøå¶ÏÇÞÀÞ\u008D¹µ¥¿\u0091\u0085\u009C\u0094Dhy{{A", ""), 0, false);
                                    Services.Operations.Push(operation);
                                }
                                else
                                {
                                    operation.Message = Texts.Get(Decode("\u00049+\r\u001B\u0004Y.äÿçÿîØÊÄÜ°¢½·³\u0092\u008D\u0096\u0099aow}", "\u000B÷Ôu¯/¦»ñëJãºB¿\u0013"), 0, false);
                                    Services.Operations.Push(operation);
                                }
                            }
                        }, true);
                    }
                    else
                    {
                        operation.Message = Texts.Get(Decode("ÎãåóÑÞ\u009FèÞµ¹±\u0094\u0092\u008C\u0082\u0096\u008AobzHWJSR[!)7", "\u0081¶ée\u0095äm"), 0, false);
                        Services.Operations.Push(operation);
                    }
                }));
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, where the seed is the sum of the first
        /// four key characters. For example, the key "ABCD" gives seed 266, so index 0 uses 11 and
        /// index 1 uses 18. Applying the same key twice restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
