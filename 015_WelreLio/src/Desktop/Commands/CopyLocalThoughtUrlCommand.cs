/*
 * Puts a local URL for the active thought on the clipboard and confirms it with a notification
 * tied to the brain and the thought pane. Any exception in that sequence becomes an error
 * notification carrying its message. The command is visible and enabled exactly while a thought is
 * active.
 */
namespace WelreLio.Desktop.Commands;
using System;
using Xwt;
using WelreLio.Brains;
using WelreLio.Common;
using WelreLio.Common.Entities;
using WelreLio.Commanding;

[Command("Edit.CopyLocalThoughtURL")]
public class CopyLocalThoughtUrlCommand : BrainCommand
{
    public override bool IsEnabled(CommandContext context)
    {
        return HasActiveThought;
    }

    public override bool IsVisible(CommandContext context)
    {
        return HasActiveThought;
    }

    protected override void Execute(CommandContext context)
    {

        try
        {
            // If ActiveThought is not a Thought, this explicit cast throws, and the catch below
            // reports the failure.
            Thought thought = (Thought)ActiveThought;

            Clipboard.SetText(((Brain)ActiveBrain).GetThoughtUrl(thought, UrlScheme.Get(ActiveBrain), true));

            // The thought's name is the message's only format argument, and the brain id and title
            // attribute the notification to that brain.
            Notification notification = Notification.Create(Localizer.GetText(Decode("-ÞYïÅ\u0018\"3ZN·", "-ÞYïÅ\u0018\"3ZN·"), new string[] { ((Thought)ActiveThought).Name }), ((Brain)ActiveBrain).BrainId, ((Brain)ActiveBrain).Info.Title, Notification.Category.LocalLink, ThoughtPane.Ctxt);

            DesktopApp.Notifier.Show(notification);
        }
        catch (Exception ex)
        {
            // Failures in the casts, URL building, clipboard or notifier end up here and are shown
            // as an error titled with a localized text.
            DesktopApp.Notifier.ShowError(Localizer.GetText(Decode("ÚûÖßÒÝ¤æ\u008A²´\u0090Å±\u0096qq[~rQLZM\u00055<:.", "xx___"), 0, false), ex.Message);
        }
    }

    /// <summary>
    /// Each character is XORed with (seed + 7*i) % 255, where seed is the sum of the key's first
    /// four characters cast to char. For example, a seed of 300 gives mask 45 at index 0 and 52 at
    /// index 1. XOR is its own inverse, so a second pass with the same key restores the input.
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
