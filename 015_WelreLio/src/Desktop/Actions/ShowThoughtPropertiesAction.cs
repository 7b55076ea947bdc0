/*
 * Opens a properties window for the plex's central thought. Nothing happens while one is already
 * open. The window is told whether the selected item is a parent switch and starts with that item
 * selected, or with its default selection.
 */
using System;
using WelreLio.Client.Plex;

namespace WelreLio.Desktop.Actions;
[Action("Thought.ShowThoughtProperties")]
public class ShowThoughtPropertiesAction : BrainAction
{
    public override bool IsAvailable(ActionParameters parameters) =>
        BrainAction.HasActiveThought;

    /// <summary>
    /// The text comes from Decode on every read, not from a Strings lookup.
    /// </summary>
    public override string Text => Decode("^KF_X.#`\u0017.\u0002\u0003\u001FV+îâáüÊÝàÅÑµ©¡®\u0088\u008D\u009C", "ý@\u0080^ìá\u0086,CÛ_3¯");

    protected override void DoIt(ActionParameters parameters)
    {
        if (ThoughtPropertiesWindow.Current != null)
            return;

        // isParent stays false with no selection. Otherwise it is true only when the plex reports
        // the selected thought as a Parent switch.
        var isParent = false;
        var selected = BrainAction.Plex.SelectedItem;
        if (selected != null)
            isParent = BrainAction.Plex.GetSwitchKind(selected.ThoughtId) == SwitchKind.Parent;

        var window = new ThoughtPropertiesWindow(BrainAction.Context,
                                                 BrainAction.Brain,
                                                 BrainAction.Plex.CentralThought.Id,
                                                 isParent);

        if (selected != null)
            window.SetSelectedItem(BrainAction.Context, selected);
        else
            window.SetDefaultSelection();

        // Initialize runs on the main window's screen before Show.
        window.Initialize(BrainAction.MainWindow.Screen);
        window.Show();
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
