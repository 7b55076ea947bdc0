/*
 * Copies the path of the active thought's item folder to the clipboard and creates the folder
 * first if it is absent. The command is enabled only for a local brain on a desktop that supports
 * local files. Its title and tooltip fill a resource format with a localized word. That word
 * depends on whether a thought is selected and, if one is, whether it is private.
 */
namespace WelreLio.Desktop.Commands;
using System;
using System.IO;
using Xwt;
using WelreLio.Brains;
using WelreLio.Common;
using WelreLio.Common.Entities;
using WelreLio.Commanding;

[Command("Edit.CopyPathToItemFolder")]
public class CopyPathToItemFolderCommand : BrainCommand
{
    public override bool IsEnabled(CommandContext context)
    {
        return IsLocalBrain && DesktopApp.SupportsLocalFiles;
    }

    protected override void Execute(CommandContext context)
    {
        // All the work happens in the public static helper, which takes the store and item id
        // explicitly.
        CopyItemFolderPath(ActiveBrain, ActiveThought.Id);
    }

    public override string GetTitle(CommandContext context)
    {
        // Without a thought selection a fixed localized phrase is used, so the visibility test
        // below runs only when a thought is selected.
        if (!HasThoughtSelection)
        {
            return string.Format(Localizer.GetText(ResourceName, 0, false), Localizer.GetText(Decode("Y~QZQP[k\u000310\u0004\u000B\u001B", "Ãê50m\\"), 0, false));
        }

        bool flag = ActiveThought.Visibility == ThoughtInfo.Scope.Private;

        // Resource index 0 holds the title format. The ternary supplies one argument for private
        // thoughts and another for every other visibility.
        return string.Format(Localizer.GetText(ResourceName, 0, false), flag ? Localizer.GetText(Decode("DudmDKV\u0014\u0015  #:\u000C\u001F", ""), 0, false) : Localizer.GetText(Decode("", ""), 0, false));
    }

    public override string GetTooltip(CommandContext context)
    {
        if (!HasThoughtSelection)
        {
            // The branching matches GetTitle but uses resource index 1, the tooltip format.
            return string.Format(Localizer.GetText(ResourceName, 1, false), Localizer.GetText(Decode("{X783>\u0005I!\u0017\u0016æéå", ""), 0, false));
        }

        bool flag = ActiveThought.Visibility == ThoughtInfo.Scope.Private;

        return string.Format(Localizer.GetText(ResourceName, 1, false), flag ? Localizer.GetText(Decode("ËèçèÃÎÕ\u0099ê\u00AD£¦½\u0089\u009C", "\u0083v¾Í1²)6Éê`ê\u0089#\u0013"), 0, false) : Localizer.GetText(Decode("", "\u008D°\"\u0082°äº*"), 0, false));
    }

    /// <summary>
    /// Copies the path of the item folder to the clipboard, creating the folder if needed.
    /// </summary>
    /// <param name="store"></param>
    /// <param name="itemId"></param>
    public static void CopyItemFolderPath(BrainStore store, Guid itemId)
    {
        // The store alone determines the folder path for the given item id.
        string text = store.GetItemFolderPath(itemId);

        // The folder exists before its path reaches the clipboard, so a user who pastes it finds a
        // real directory.
        if (!Directory.Exists(text))
        {
            Directory.CreateDirectory(text);
        }

        Clipboard.SetText(text);
    }
    public override string Description
    {
        get
        {
            // Appends a suffix computed at run time to the base description.
            return base.Description + Decode("", "El13");
        }
    }

    /// <summary>
    /// Uses the same per-character XOR scheme as the other commands, with mask (seed + 7*i) % 255
    /// and seed taken from the key's first four characters.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            int mask = (seed + i * 7) % 255;
            chars[i] = (char)(chars[i] ^ mask);
        }

        return new string(chars);
    }
}
