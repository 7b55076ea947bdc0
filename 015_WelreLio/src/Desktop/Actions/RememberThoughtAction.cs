/*
 * Brings back a forgotten active thought. It is enabled only when that thought has a
 * ForgottenDateTime, and available only when the workspace brain also allows remembering it. After
 * remembering, it refreshes the thought view.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Desktop.Actions;
[Action("Thought.RememberThought")]
public class RememberThoughtAction : BrainAction
{
    public override bool IsAvailable(ActionParameters parameters) =>
        IsEnabled(parameters) && Workspace.Brain.CanRemember(BrainAction.ActiveThought.BrainId, BrainAction.ActiveThought.Id);

    public override bool IsEnabled(ActionParameters parameters)
    {
        if (!BrainAction.HasActiveThought)
            return false;

        // GetThoughtInfo may carry a null Thought, which leaves the action disabled.
        Thought thought = BrainAction.Brain.GetThoughtInfo(BrainAction.ActiveThought.Id).Thought;
        if (thought != null)
            return thought.ForgottenDateTime.HasValue;

        return false;
    }

    /// <summary>
    /// The string key is a decoded prefix plus TextKeySuffix. The active thought's name, or an
    /// empty string when none is active, is passed as the format argument.
    /// </summary>
    public override string GetText(ActionParameters parameters) =>
        Strings.Get(Decode("", "8½\u0011XWÞñ\u00A0") + TextKeySuffix,
                    new string[] { BrainAction.ActiveThought == null ? "" : BrainAction.ActiveThought.Name });

    protected override void DoIt(ActionParameters parameters)
    {
        BrainAction.Brain.RememberThought(BrainAction.ActiveThought.Id);
        // The view is refreshed only when one exists.
        if (BrainAction.Brain.ThoughtView != null)
            BrainAction.Brain.ThoughtView.Refresh();
    }

    /// <summary>
    /// Seed is the sum of the first four key characters. Each character is XORed with (seed +
    /// index*7) % 255.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        return new string(chars);
    }
}
