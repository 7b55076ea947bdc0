/*
 * Rebuilds the search index of the active brain once the user confirms. Execute counts the brain's
 * items into itemCount, turns that count into a time estimate for a question dialog, and calls
 * StartRebuild only when the rebuild button is chosen. StartRebuild creates one in-progress
 * notification and passes the indexer four callbacks. These show the notification, update its
 * percentage from itemCount, and on completion or error mark it completed and post a separate
 * summary or failure message.
 */
using System;
using WelreLio.Core;
using WelreLio.Engine;
using WelreLio.Search;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Commands;

[Command("Brain.RebuildBrainIndex")]
public class RebuildBrainIndexCommand : CommandBase
{
    private static readonly ILogger Logger =
        LogManager.GetLogger(Unscramble("", "o\u000E;\u008D¤Äs;"));

    public override bool IsEnabled(CommandContext context)
    {
        return IsLocalBrain;
    }

    /// <summary>
    /// Execute sets this field before StartRebuild, and the progress callback later reads it as the
    /// denominator, so it must be assigned before any rebuild starts.
    /// </summary>
    private long itemCount;

    protected override void Execute(CommandContext context)
    {
        itemCount = IndexStatistics.CountItems(((BrainView)ActiveDocument).Brain);

        // Example: 30,000 items give 30,000 × 4 / 60,000 = 2.0.
        double seconds = itemCount * 4.0 / 60_000.0;

        string rebuildButton = Strings.Get(Unscramble("", "rý\u0094\u008BWt³M\u000C"), 0, false);

        // AskQuestion returns the text of the chosen button, so the answer is compared with
        // rebuildButton. Any other choice leaves the index untouched.
        if (App.MainWindow.AskQuestion
            (Strings.Get(Unscramble("ðvsj", ""), 0, false),
                string.Format(
                    Strings.Get(
                        Unscramble("*\u001D\u0017\u0014êØ÷øÒÄÆÐÎí\u0089¾¶¹\u008F\u009F\u0099©fhdqsBdZ_'1",
                            "\u0005\u00A0¢ oÄ "), 0, false),
                    seconds.ToString(Unscramble("p\u000C", ""))),
                new[] { rebuildButton, Strings.Get(Unscramble("L`hWE_\u0016|'#7>\u000E", ""), 0, false) })
            == rebuildButton)
        {
            StartRebuild();
        }
    }

    private void StartRebuild()
    {
        // The window is captured once here, and the status updates to the shared notification go
        // through this reference.
        MainWindow window = App.MainWindow;

        Notification notification = Notification.Create(
            string.Format(
                Strings.Get(Unscramble("æÞçÝòúö˜‹óþð¨¬|&y}FYW0*8=<Ó!ìîî °³§·Èé", "\u0014C\u0093mB©"), 0, false),
                ((BrainView)ActiveDocument).Brain.Name),
            ((BrainView)ActiveDocument).ViewId,
            ((BrainView)ActiveDocument).Brain.BrainId,
            Notification.StatusKind.InProgress,
            NotificationLevel.Important);

        App.Indexer.RebuildIndex(((BrainView)ActiveDocument).Brain.BrainId,
            ((BrainView)ActiveDocument).ViewId,
            _ =>
            {
                window.ShowNotification(notification);
            },
            (_, indexed, skipped, failed) =>
            {
                notification.Status = Notification.StatusKind.Completed;
                window.ShowNotification(notification);

                string summary = string.Format(
                    Strings.Get(
                        Unscramble("7\u000EâãÿËúÇß×Ó§»þ\u0095¬\u0084\u0085\u009D³lmuoL@_FV5", ""), 0, false),
                    indexed, skipped, failed);

                App.MainWindow.ShowNotification(Notification.Create(summary,
                    ((BrainView)ActiveDocument).ViewId,
                    ((BrainView)ActiveDocument).Brain.BrainId,
                    Notification.StatusKind.Message,
                    NotificationLevel.Normal));
            },
            (_, indexed, skipped, failed) =>
            {
                // Divides the sum of indexed, skipped and failed items by itemCount and caps the
                // result at 99, so the bar never reads 100 before the completion callback sets the
                // status. For example, 250 of 1,000 items gives 25.
                notification.Progress =
                    (int)Math.Min((indexed + skipped + failed) * 100D / itemCount,
                        99D);

                App.MainWindow.ShowNotification(notification);
            },
            (_, error) =>
            {
                // The error path closes the same notification object as completed, just as success
                // does, before the failure is logged and reported.
                notification.Status = Notification.StatusKind.Completed;
                window.ShowNotification(notification);

                Logger.Error(LogText.Format(
                    Unscramble(
                        "Ë±èíÉÏØÞ¯é¿´½\u0090\u009E\u0081\u009Ff)qyz\u0005X[_a!!28\u001CK\u001F\u0018ù§àúè\u0083ÂÐÎÚæ®»¶\u0092\u0085\u0095\u0083\u009Bb#4^ZJUGJ,#=`A",
                        "")
                    + error + Unscramble("ô", "u\u001F\u0091´wð?")), 46);

                string message = string.Format(
                    Strings.Get(
                        Unscramble("ÙÐÈÙÙí\u00A0\u00AD¡¹\u0089\u008D\u009DØ¿wmzthFKSE\r%16\r\u0017\u0002\u0010\u0008æ", ""),
                        0, false),
                    ((BrainView)ActiveDocument).Brain.Name);

                App.MainWindow.ShowNotification(Notification.Create(message,
                    ((BrainView)ActiveDocument).ViewId,
                    ((BrainView)ActiveDocument).Brain.BrainId,
                    Notification.StatusKind.Message,
                    NotificationLevel.Normal));
            });
    }

    /// <summary>
    /// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the key's first four
    /// characters. With seed 100, the character at index 2 is XORed with 114. Applying the method
    /// twice with the same key restores the input.
    /// </summary>
    private static string Unscramble(string text, string key)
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
