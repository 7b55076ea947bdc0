/*
 * Adds a command that copies the background and foreground colors from the thought on the thought
 * clipboard onto the current thoughts. The command is visible only with a brain window, an active
 * thought and clipboard thought colors, and CanExecute simply mirrors IsVisible. OnExecute
 * deserializes the clipboard package and applies the first thought's two colors in a single
 * SetThoughtColors call. It then shows an informational notification for the current brain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Data;
using Xwt;

namespace WelreLio.Desktop.Commands.Handlers;

[CommandHandler("Edit.PasteThoughtColors")]
public class EditPasteThoughtColorsCommandHandler : ThoughtClipboardCommandHandlerBase
{
    public override bool IsVisible(CommandContext context)
    {
        return CommandHandlerBase.HasBrainWindow && 
               CommandHandlerBase.HasActiveThought && 
               ClipboardHasThoughtColors();
    }

    public override bool CanExecute(CommandContext context)
    {
        return IsVisible(context);
    }

    public override string GetLabel(CommandContext context)
    {
        return Localization.GetText(DecodeString("Generated_Prefix", "Generated_Prefix") + LabelSuffix, 0, false);
    }

    public override string GetToolTip(CommandContext context)
    {
        return Localization.GetText(DecodeString("öÓ®§°¶»È¨\u0090\u0092w$AylRH`S-<7?*&\u0003\u001F\u0015óû", "Generated_Subject_Prompt_JSONKeys"), 1, false);
    }

    protected override void OnExecute(CommandContext context)
    {
        BrainUI brain = AppState.Current.Brain;
        // Only the first thought of the first thought group is used as the color source. Any other
        // thoughts in the package are ignored.
        Transfer.TransferThought source = Transfer.TransferFormat.Package.FromBytes((byte[])ClipboardHelper.GetData(App.ThoughtsClipboardFormat)).ThoughtGroups[0].FirstOrDefault();
        List<Guid> list = new List<Guid>();
        // A non-empty selection takes precedence, and its ids are copied into a new list. With a
        // null or empty selection, only the active thought is recolored.
        if (CommandHandlerBase.Selection.SelectedIds != null && CommandHandlerBase.Selection.SelectedIds.Count > 0)
        {
            foreach (Guid item in CommandHandlerBase.Selection.SelectedIds)
            {
                list.Add(item);
            }
        }
        else
        {
            list.Add(CommandHandlerBase.ActiveThought.Id);
        }
        // All targets are recolored in one call, passing the source thought's background and
        // foreground colors together.
        brain.SetThoughtColors(brain.BrainId, list, source.BackgroundColor, source.ForegroundColor);
        Notification notification = Notification.CreateForBrain(Localization.GetText(DecodeString("µet}t{F\u0004t\\V2c\u0004:\u0011\u001D\u0015#\u0016êùôòÕëÀÚÒ¶¸", "-O5GBzïüý*ó\u0088Ã)\u001A\u008D"), 0, false), ((BrainUI)CommandHandlerBase.CurrentBrain).BrainId, ((BrainUI)CommandHandlerBase.CurrentBrain).Info.Name, Notification.NotificationKind.Information, NotificationPriority.Normal);
        App.Notifications.Show(notification);
    }

    /// <summary>
    /// Each char is XORed with (seed + i * 7) % 255, where seed is the char-wrapped sum of the
    /// key's first four chars. The key therefore needs at least four chars.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
        }
        return new string(array);
    }
}
