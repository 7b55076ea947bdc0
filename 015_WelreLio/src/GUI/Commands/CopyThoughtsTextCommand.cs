/*
 * Base for commands that copy the selected thoughts, or the central thought when nothing is
 * selected, to the clipboard as formatted plain text. Subclasses choose whether notes are included
 * through the includeNotes flag passed to Execute. It builds a package of the chosen ids, formats
 * it, flushes pending edits and then sets the clipboard text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Engine;
using Xwt;

namespace WelreLio.Gui.Commands;

public abstract class CopyThoughtsTextCommand : BrainCommand
{
    public override bool IsEnabled(CommandArgs args)
    {
        if (HasBrain &&
            Window.IsActive)
        {
            // The command is enabled when more than one thought is selected or the plex has focus.
            // A single selection without plex focus disables it.
            if (!(Selection.SelectedIds.Count() > 1 ||
                  PlexHasFocus))
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// The command is hidden whenever it is disabled.
    /// </summary>
    public override bool IsVisible(
        CommandArgs args)
        => IsEnabled(args);

    public void Execute(bool includeNotes)
    {
        try
        {
            List<Guid> list;
            // With no selection, the central thought is copied instead.
            if (Selection.SelectedIds.Count == 0)
            {
                list = new List<Guid>();
                list.Add(CentralThought.Id);
            }
            else
            {
                list = new List<Guid>(Selection.SelectedIds);
            }

            Exchange.Package package = ((LocalBrain)Brain).CreatePackage(list, false).Item;
            ThoughtTextFormatter formatter =
                new ThoughtTextFormatter(Brain, package);
            // Build must run before GetText so the formatter has content to return.
            formatter.Build();
            Session.FlushEdits(false);
            Xwt.Clipboard.SetText(formatter.GetText(includeNotes));
            Notification notification = Notification.Create(
                list.Count.ToString() + Decode("Ø", "Ñ¾\u001EJ¾x\u0014©eÆo") + Strings.Localize(
                    Decode("^\u007FR[NQXj\u000E60\u0014I-\u001A\u000CúÞù÷êÁÅÀ", "P\u0096»p\u0004U"), 0, false),
                ((LocalBrain)Brain).Id,
                ((LocalBrain)Brain).Info.Name,
                Notification.Kind.Success,
                Origin.Local);
            App.Notifications.Show(notification);
        }
        catch (Exception ex)
        {
            // Any failure in packaging, formatting or clipboard access is reported to the user
            // with the exception message. Nothing is logged here.
            App.Notifications.ShowError(
                Strings.Localize(Decode("èÉÀÉ\u00A0¯ªø\u0098\u0080\u0082\u0086×Bg\u007FoILDG^(3\u000B'.\u000C\u0018", ""), 0, false),
                ex.Message);
        }
    }

    /// <summary>
    /// Uses the same XOR decoding as CopyCommand: the seed is the sum of the first four key
    /// characters, and each character is XORed with (seed + i * 7) % 255.
    /// </summary>
    private static string Decode(string text, string key)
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
