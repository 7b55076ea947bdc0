/*
 * Renames the current brain after asking for a new name in an input dialog. The command is visible
 * whenever a brain exists but is enabled only for a writable brain the user owns. A non-blank
 * answer is applied through a BrainView resolved from the service container, which is loaded with
 * the brain, renamed and then closed.
 */
using WelreLio.Core;
using WelreLio.Engine;
using Xwt;

namespace WelreLio.Desktop.Commands;

[Command("Brain.RenameBrain")]
public class RenameBrainCommand : BrainCommand
{
    public override bool IsEnabled(CommandContext context)
    {
        return HasBrain && !CurrentBrain.IsReadOnly
               && IsBrainOwner;
    }

    public override bool IsVisible(CommandContext context)
    {
        return HasBrain;
    }

    protected override void Execute(CommandContext context)
    {
        Brain tab = CurrentBrain;
        
        string tb = null;

        var ib = new InputDialog(
            Strings.Get(Unscramble("Uq~JBS\u0015\u0010,>63\0.\u0001\u001Bèæ¡ÂôÐÇ×", "÷\u0084è«BL9¢"), 0, false),
            Strings.Get(Unscramble("", ""), 0, false),
            CurrentBrain.Name, 1024, (text) =>
            {
                // The callback only stores the text. The rename waits until ShowDialog returns,
                // and it is skipped if tb is still null or blank.
                tb = text;
            }, false);

        ib.ShowDialog(OwnerWindow);
        
        if (!string.IsNullOrWhiteSpace(tb))
        {
            var text = App.Services.Resolve<BrainView>();
            
            text.Load(tab, null, false);
            text.RenameBrain(tb);
            text.Close(false);
        }
    }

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
