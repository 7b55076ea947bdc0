/*
 * Applies the foreground and background colors stored in a thought on the clipboard to the
 * selected thoughts of the open brain. The clipboard bytes are read as a brain record in the app's
 * thought format, and the first colors entry of its first item is used. The colors go to every
 * selected thought id, or to the active thought when nothing is selected. One status message is
 * posted after the change.
 */
using WelreLio.Brains;
using WelreLio.Model;
using WelreLio.Model.Transfer;

namespace WelreLio.Desktop.Commands
{
  [Command("Edit.PasteThoughtColors")]
  public class PasteThoughtColorsCommand : PasteCommandBase
  {
    public override bool IsVisible(CommandContext context)
    {
      // The command is visible only when the clipboard holds thoughts; CanExecute adds no further
      // check, so visible always means enabled.
      return BrainCommand.IsBrainOpen && BrainCommand.IsThoughtSelected && this.ClipboardHasThoughts();
    }

    public override bool CanExecute(CommandContext context)
    {
      return this.IsVisible(context);
    }

    public override string GetTitle(CommandContext context)
    {
      // The localizer key is the decoded base name with TitleKeySuffix appended.
      return Localizer.GetText(Decode("ÐõÌÅÎØÙê", "³÷³4\u0015") + TitleKeySuffix, 0, false);
    }

    public override string GetToolTip(CommandContext context)
    {
      return Localizer.GetText(Decode("ïÜ×¬©¡²ó¡\u008F\u009B\u008D/XneiA\u007FZV5 &!\u001F\u000C\u0006\u001E\n\u000C", ""), 1, false);
    }

    protected override void OnExecute(CommandContext context)
    {
      Brain brain = BrainHost.Instance.Brain;
      // Parses the clipboard bytes into a record, takes Items[0], and takes the first
      // ThoughtColors that item enumerates.
      ThoughtColors colors = global::System.Linq.Enumerable.FirstOrDefault<ThoughtColors>((global::System.Collections.Generic.IEnumerable<ThoughtColors>) BrainData.Record.FromBytes((byte[]) ClipboardUtil.GetData(App.ThoughtClipboardFormat)).Items[0]);
      global::System.Collections.Generic.List<global::System.Guid> guidList = new global::System.Collections.Generic.List<global::System.Guid>();
      // A non-empty multi-selection takes precedence: three selected ids give a three-entry list.
      // A null or empty selection falls back to the single active thought.
      if (BrainCommand.Selection.ThoughtIds != null && BrainCommand.Selection.ThoughtIds.Count > 0)
      {
        foreach (System.Guid guid in BrainCommand.Selection.ThoughtIds)
          guidList.Add(guid);
      }
      else
        guidList.Add(BrainCommand.ActiveThought.Id);
      // A single call sets both colors on every id in the list, under the current user.
      brain.SetThoughtColors(brain.CurrentUser, guidList, colors.ForeColor, colors.BackColor);
      StatusMessage message = StatusMessage.CreateForBrain(Localizer.GetText(Decode("", ""), 0, false), ((Brain) BrainCommand.ActiveBrain).CurrentUser, ((Brain) BrainCommand.ActiveBrain).Identity.BrainId, StatusMessage.MessageKind.Edit, MessagePriority.Normal);
      App.StatusBar.Post(message);
    }

    /// <summary>
    /// Works the same as the other Decode routines: it XORs each character with (seed + index*7) %
    /// 255, where the seed is the sum of the key's first four characters.
    /// </summary>
    private static string Decode(string value, string key)
    {
      char ch = (char) ((int) key[0] + (int) key[1] + (int) key[2] + (int) key[3]);
      char[] charArray = value.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ (uint) (((int) ch + index * 7) % (int) byte.MaxValue));
      return new string(charArray);
    }
  }
}
