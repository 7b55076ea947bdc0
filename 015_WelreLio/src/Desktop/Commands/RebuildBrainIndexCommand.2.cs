/*
 * Asks the user to confirm a full search-index rebuild of the active brain, quoting an estimated
 * duration worked out from its item count, and then starts the rebuild through the app's search
 * indexer. Execute stores the item count in _itemCount before RebuildIndex runs, and the progress
 * callback later divides by it. RebuildIndex builds one sticky progress notification and four
 * callbacks that share it. The indexer receives them in this order: started, finished, progress,
 * failed. Finished and failed both switch that notification to Finished and then post a separate
 * normal-lifetime message.
 */
using System;
using System.Linq;
using WelreLio.Common;
using WelreLio.Diagnostics.Logging;
using WelreLio.Indexing;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands;

[Command("Brain.RebuildBrainIndex")]
public class RebuildBrainIndexCommand : AppCommand
{
    private readonly static ILogger Log = LogManager.GetLogger(Decode("¿\u009A\u009CCzn\u007Fs\noWJ+3!%r \u0005\u001C\u0015\u001EèéçµðÌÒÂ×©¨\u0091¨\u0080\u0081\u0081¿\u0093aikYNEBWS ", "\u009BÉÍ¸"));

    /// <summary>
    /// Total item count of the active brain, captured in Execute and used as the denominator for
    /// progress percentages.
    /// </summary>
    private long _itemCount;

    public override bool CanExecute(CommandContext context)
    {
        // Only an active brain is required; the index is rebuilt for that brain.
        return AppCommand.HasActiveBrain;
    }

    protected override void Execute(CommandContext context)
    {
        _itemCount = IndexStatistics.CountItems(((BrainData)AppCommand.ActiveBrain).Entry);
        // Linear estimate from the item count: for example, 30000 items give 30000 * 4.0 / 60000.0
        // = 2.0.
        double elapsedMinutes = _itemCount * 4.0 / 60000.0;
        // The same label is the first button and the value compared against Ask's result, so only
        // that choice starts the rebuild.
        string title = Lp.Get(Decode("hDLK)#z\u0014)", "XÛ\u0080uha-ÊÃÝ"), 0, false);
        if (App.UserInterface.Ask(Lp.Get(Decode("@e|u~HI\u001Ay0(99p7\t\u0011\u000FèäëÔïÅÂÜð®£«\u00AD", ""), 0, false), string.Format(Lp.Get(Decode("ÕìÄÅÝé¤©½µµ\u0081\u0099Üºnfi\u007FoIyW[5.\"1\u0015\r\u000E\u0014\0", "]Î\u0099ÑÚ"), 0, false), (object)elapsedMinutes.ToString(Decode("ûõ", "\"\u0095±T"))), new string[2]
       {
           title,
           Lp.Get(Decode("5\u000Bñøüô\u008FëÎØÞ¡§", ""), 0, false)
       }) == title)
        {
            RebuildIndex();
        }
    }

    /// <summary>
    /// Reads the key's first four characters and sums them into a seed. Each character of text is
    /// XORed with (seed + i * 7) % 255; the % binds tighter than ^. With seed 100, position 2 uses
    /// 114. Applying it twice with the same key returns the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }

    private void RebuildIndex()
    {
        IUserInterface userInterface = App.UserInterface;
        // One notification object is created here and captured by every handler below, so they all
        // update and re-show the same entry instead of stacking new ones.
        Notification progressWindow = Notification.Create(string.Format(Lp.Get(Decode("çÞÒÓ¯\u009Bª·¯\u0087\u0083\u0097\u008B/J}wtJb\\]%?';;", ""), 0, false), (object)((BrainData)AppCommand.ActiveBrain).Entry.Name), ((BrainData)AppCommand.ActiveBrain).Session, ((BrainData)AppCommand.ActiveBrain).Entry.Id, Notification.NotificationKind.Progress, NotificationLifetime.Sticky);

        Action<Guid> indexingStartedHandler = delegate (Guid _)
        {
            userInterface.ShowNotification(progressWindow);
        };
        // The three counts are indexed items, text not indexed and binary not indexed, and they
        // are passed straight into the summary format.
        Action<Guid, int, int, int> indexingFinishedHandler = delegate (Guid _, int indexed, int notIndexedText, int notIndexedBinary)
        {
            progressWindow.Kind = Notification.NotificationKind.Finished;
            userInterface.ShowNotification(progressWindow);
            string progress = string.Format(
                Lp.Get(Decode("NQ", "\u0095GÃ\u009Cx"), 0, false),
                indexed, notIndexedText, notIndexedBinary
            );
            App.UserInterface.ShowNotification(
                Notification.Create(
                    progress,
                    ((BrainData)AppCommand.ActiveBrain).Session,
                    ((BrainData)AppCommand.ActiveBrain).Entry.Id,
                    Notification.NotificationKind.Message,
                    NotificationLifetime.Normal
                )
            );
        };
        Action<Guid, int, int, int> indexingProgressHandler = delegate (Guid _, int indexed, int notIndexedText, int notIndexedBinary)
        {
            // The sum of all three counts is the processed total, and the result is capped at 99
            // so the bar stays below 100 until the finished handler changes Kind. For example, 180
            // processed of 200 gives 90.
            progressWindow.Percentage = (int)Math.Min((indexed + notIndexedText + notIndexedBinary) * 100d / _itemCount, 99d);
            App.UserInterface.ShowNotification(progressWindow);
        };
        // On failure the progress notification is closed the same way as on success, the error
        // text is logged, and the user gets a message naming the brain.
        Action<Guid, string> indexingFailedHandler = delegate (Guid _, string error)
        {
            progressWindow.Kind = Notification.NotificationKind.Finished;
            userInterface.ShowNotification(progressWindow);
            Log.Error(LogText.Format(Decode("tF+", "F\r£ÉþV\u009D1Q\"!") + error + Decode("«", "YmOo\u0096©\u0010b"), Array.Empty<object>()), 47);
            string message = string.Format(Lp.Get(Decode("", ""), 0, false), (object)((BrainData)AppCommand.ActiveBrain).Entry.Name);
            App.UserInterface.ShowNotification(
                Notification.Create(
                    message,
                    ((BrainData)AppCommand.ActiveBrain).Session,
                    ((BrainData)AppCommand.ActiveBrain).Entry.Id,
                    Notification.NotificationKind.Message,
                    NotificationLifetime.Normal
                )
            );
        };

        // The Guid passed to each handler is ignored. Every handler rereads ActiveBrain for the
        // session and id rather than using the values passed here.
        App.SearchIndexer.RebuildIndex(((BrainData)AppCommand.ActiveBrain).Entry.Id, ((BrainData)AppCommand.ActiveBrain).Session, indexingStartedHandler, indexingFinishedHandler, indexingProgressHandler, indexingFailedHandler);
    }
}
