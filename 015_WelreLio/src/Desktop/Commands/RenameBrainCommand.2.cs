/*
 * Lets the user rename the selected brain entry through an input dialog prefilled with its current
 * name, then saves the new name through a freshly created brain data object.
 */
using System.IO;
using WelreLio.Common;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands;

[Command("Brain.RenameBrain")]
public class RenameBrainCommand : BrainEntryCommand
{
    public override bool CanExecute(CommandContext context)
    {
        // Renaming needs exactly one selected brain that is not read-only. The command stays
        // visible, but disabled, for other selections.
        return HasSelectedBrain && !SelectedBrain.IsReadOnly && IsSingleSelection;
    }

    public override bool IsVisible(CommandContext context)
    {
        return HasSelectedBrain;
    }

    protected override void Execute(CommandContext context)
    {
        BrainEntry brainEntry = SelectedBrain;

        // Set only by the dialog's callback, so it stays null when that callback has not run by
        // the time ShowNear returns.
        string? input = null;

        InputDialog dialog = new InputDialog(
            Lp.Get(Decode("ßåï×´¹¯´¥·¯¬\u00A8wy\u008A{r··", "Y\u001A3É\u0097P#"), 0, false),
            Lp.Get(Decode("\"\u0004\u0015\u0017íî¾ÔìÀÍÇß\u0083º®¿³Ê©\u0080\u0098hfAwpA", "Þ,áyi%_\u001B\u001Fý\u0001\u0080B"), 0, false),
                        SelectedBrain.Name,
            1024,
            delegate (string input_)
            {
                input = input_;
            },
            false
            );
        dialog.ShowNear(AppCommand.MainWindow);

        // Null, empty or whitespace-only input leaves the brain unchanged.
        if (!string.IsNullOrWhiteSpace(input))
        {
            // The rename goes through a new BrainData initialized from the entry: it sets the name
            // and saves, rather than editing the entry directly.
            BrainData clone = App.DataFactory.Create<BrainData>();
            clone.Initialize(brainEntry, null, false);
            clone.SetName(input);
            clone.Save(false);
        }
    }

    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] data = text.ToCharArray();
        for (int i = 0; i < data.Length; i++)
            data[i] = (char)(data[i] ^ (seed + i * 7) % 255);
        return new string(data);
    }
}
