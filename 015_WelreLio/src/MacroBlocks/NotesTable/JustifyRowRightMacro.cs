/*
 * Right-aligns the table row under the selection by calling AlignRow with TextAlignment.Right. A
 * non-null State controls three things: visibility is the inverse of IsColumn, CanApply returns
 * true, and Execute can use the saved selection. With no State, it falls back to the base class
 * and CaretInTable.
 */
using Xwt;

namespace WelreLio.MacroBlocks.NotesTable
{
  [Macro("NotesTable.JustifyRowRight")]
  public class JustifyRowRightMacro : NotesTableMacro
  {
    public override string Description
    {
      get
      {
        if (this.State == null)
          return base.Description;
        return base.Description + Unscramble("ÝÏÃÐÒ¬®", "Ä\u000EÖõwÕ¥\u001F");
      }
    }

    public override string DisplayName
    {
      get
      {
        return base.DisplayName + Unscramble("2\u001E\u0010áåýý", "aZsA»\u0001C");
      }
    }

    public override bool IsVisible(MacroContext context)
    {
      // The row macro is visible when State reports a non-column state.
      return this.State != null ? !this.State.IsColumn : base.IsVisible(context);
    }

    public override bool CanApply(MacroContext context)
    {
      return this.State != null || base.CanApply(context) && CaretInTable;
    }

    public override void Execute(MacroInvocation invocation, bool addStateInfo)
    {
      Ixlerio.Editing.TextSelection selection = invocation.Editor.View.Selection;
      // The saved selection overrides the view's only when both addStateInfo is true and State is
      // non-null.
      if (addStateInfo && this.State != null)
        selection = this.State.SavedSelection;
      invocation.Editor.AlignRow(selection, Ixlerio.TextAlignment.Right);
    }

    private static string Unscramble(string text, string key)
    {
      // Summing four key characters into a char wraps at 65536 before the per-index offset is
      // added.
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (seed + index * 7) % 255);
      return new string(charArray);
    }

    public JustifyRowRightMacro()
    {
    }
  }
}
