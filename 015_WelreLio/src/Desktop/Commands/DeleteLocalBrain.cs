/*
 * Deletes a portable or classic brain's local file and its catalog record after the user confirms.
 * The store cache is trimmed first, and if any open store still matches the brain's id, a message
 * is shown and nothing is deleted. Deletion runs on a background task, with a progress marker
 * around it and a sync lock around the catalog delete.
 */
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Desktop.Commands;

[Command("Brain.DeleteLocalBrain")]
public class DeleteLocalBrain : BrainCommand
{
    protected override void Execute(CommandContext context)
    {
        var brain = CurrentBrain;
        App.StoreCache.Trim();
        // Any open store for this id blocks deletion, so the user gets a message instead.
        if (App.OpenStores.Find(brain.Id).Count() > 0)
        {
            App.Dialogs.ShowMessage(
                Localizer.GetText(Decode("J|}OEV\u0016{#!1/\u0007+\u0002\u0016\u0017ë¢ÇóÕÄÊ", "8:n-ª\u009A\u009B"), 0, false),
                Localizer.GetText(Decode("\u000C&71\u000B\u000C\\=åëëáùáØÐÑÑè\u008F¦º\u008B\u0087¹\u0099«uh", "ÄK\u001B\u001D£M,\u001Al÷8"), 0, false));
            return;
        }
        var descriptor = new ConfirmDeleteDialog(brain.Name, false);
        // Only a result equal to the localized confirm label proceeds; every other dialog result
        // cancels.
        if (descriptor.Run(Command.MainWindow) == Localizer.GetText(Decode("{53::2M.\u0014\u0014\u001Aòè", ""), 0, false))
        {
            TaskExtensions.EnableExceptionLogging(Task.Run(() =>
            {
                var busyId = App.Progress.Begin(Localizer.GetText(Decode("ÿ«¨¼¸¹Ë¨\u0096\u0096g}uUlDE]\u0014\u0015!;:8", "Þ^z\u0004¥"), 0, false));
                // The file is removed only if it exists, but the catalog delete below runs either
                // way.
                var brainFile = App.Paths.GetBrainFilePath(brain.FileName, false);
                if (File.Exists(brainFile))
                {
                    File.Delete(brainFile);
                }
                var syncLock = App.Services.Get<ISyncLock>();
                // The lock is acquired with a null tuple and released when the using block ends,
                // after Delete.
                using (syncLock.Acquire((Tuple<Guid, Guid>)null))
                {
                    App.BrainManager.Delete(brain.Id, brain.Name, syncLock, true);
                }
                App.Progress.End(busyId);
            }));
        }
    }

    /// <summary>
    /// Only portable and classic storage types qualify.
    /// </summary>
    public override bool CanExecute(CommandContext context) =>
        HasBrain &&
        (CurrentBrain.StorageType == BrainStorageType.Portable ||
         CurrentBrain.StorageType == BrainStorageType.Classic);

    /// <summary>
    /// These overrides let the command run offline and on brains that are not writable.
    /// </summary>
    public override bool RequiresConnection => false;

    public override bool RequiresWritableBrain => false;

    /// <summary>
    /// Works like CreateBrainWithHelp.Decode: each character is XORed with (sum of the key's first
    /// four characters + 7·index) % 255.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var magickey = (char)(key[0] + key[1] + key[2] + key[3]);
        var arrResult = text.ToCharArray();
        for (var ix = 0; ix < arrResult.Length; ix++)
            arrResult[ix] = (char)(arrResult[ix] ^ (magickey + ix * 7) % 255);
        return new(arrResult);
    }
}
