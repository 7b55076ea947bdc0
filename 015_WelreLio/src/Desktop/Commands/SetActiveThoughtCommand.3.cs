/*
 * Activates the selected thought in the active brain view. The command supplies its own localized
 * label and stays out of the menu. It is visible in outline mode only when something is selected,
 * and visible in mind-map mode at all times.
 */
using WelreLio.Core;
using WelreLio.Engine;
using Xwt;

namespace WelreLio.Desktop.Commands;

[Command("Brain.SetActiveThought")]
public class SetActiveThoughtCommand : CommandBase
{
    public override string GetText(CommandContext context)
    {
        return Strings.Get(
            Unscramble("?ìçüùñÂ\u0083öÉ£\u00A0¾ù\u008D\u0080\u0098²\u0099v`frJMCF])<", "e\u007FÈÎÌ\u008En"),
            0, false);
    }

    public override bool ShowInMenu => false;

    public override bool IsVisible(CommandContext context)
    {
        return (HasSelection && Plex.Settings.ViewMode == PlexView.ViewModeKind.Outline) ||
               Plex.Settings.ViewMode == PlexView.ViewModeKind.MindMap;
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

    protected override void Execute(CommandContext context)
    {
        // With no active entity, the command returns without touching the view.
        if (ActiveEntity == null) return;
        ((BrainView) ActiveDocument)
            .ActivateThought(ActiveEntity.Id, true, null);
    }
}
