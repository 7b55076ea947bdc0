/*
 * Menu command that makes the current active thought the activated thought of the active brain. It
 * is kept out of the toolbar and shown only in network view modes.
 */
using WelreLio.Common;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands;

[Command("Brain.SetActiveThought")]
public class SetActiveThoughtCommand : AppCommand
{   
    public override string GetTitle(CommandContext context)
    {
        // The title comes from localized text rather than a fixed string.
        return Lp.Get(Decode("ÕÀÚÚÏëÑÐÑÕããëèîóã®±ìïñ'BæÑãÚñÝ½º¸", "\u0004µ´¿ö\u0018ÛX"), 0, false);
    }

    public override bool ShowInToolbar
    {
        get
        {
            return false;
        }
    }

    public override bool IsVisible(CommandContext context)
    {        
        return AppCommand.HasActiveWindow && AppCommand.ActiveWindow.View.ViewMode == BrainView.ViewModes.NetworkView || AppCommand.ActiveWindow.View.ViewMode == BrainView.ViewModes.NetworkView2;
    }

    protected override void Execute(CommandContext context)
    {
        // With no active thought there is nothing to activate, so the command silently does
        // nothing.
        if(AppCommand.ActiveThought == null)
        {
            return;
        }
        ((BrainData)AppCommand.ActiveBrain).ActivateThought(AppCommand.ActiveThought.Id, true, null);
    }

    /// <summary>
    /// Same scheme as the other commands: seed is the sum of the key's first four characters, and
    /// each character is XORed with (seed + i * 7) % 255.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] data = text.ToCharArray();
        for (int i = 0; i < data.Length; i++)
            data[i] = (char)(data[i] ^ (seed + i * 7) % 255);
        return new string(data);
    }
}
