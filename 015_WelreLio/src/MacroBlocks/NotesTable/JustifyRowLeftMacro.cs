/*
 * Left-aligns the table row under the selection. State, when set, hides the macro for column
 * states, makes it applicable regardless of the caret and may supply the saved selection to
 * Execute; otherwise the base class rules, plus the caret-in-table requirement.
 */
using Xwt;

namespace WelreLio.MacroBlocks.NotesTable
{
  [Macro("NotesTable.JustifyRowLeft")]
  public class JustifyRowLeftMacro : NotesTableMacro
  {
    public override string Description
    {
      get
      {
        if (this.State == null)
          return base.Description;
        return base.Description + Unscramble("ÊæøùÍÅÕ", "");
      }
    }

    public override string DisplayName
    {
      get
      {
        return base.DisplayName + Unscramble("", "");
      }
    }

    public override bool IsVisible(MacroContext context)
    {
      // Row macros show for states where IsColumn is false.
      return this.State != null ? !this.State.IsColumn : base.IsVisible(context);
    }

    private static string Unscramble(string text, string key)
    {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (seed + index * 7) % 255);
      return new string(charArray);
    }

    public override bool CanApply(MacroContext context)
    {
      // Base.CanApply is evaluated only when State is null.
      return this.State != null || base.CanApply(context) && CaretInTable;
    }

    public override void Execute(MacroInvocation invocation, bool addStateInfo)
    {
      Ixlerio.Editing.TextSelection selection = invocation.Editor.View.Selection;
      // addStateInfo alone has no effect when State is null; the live selection is used.
      if (addStateInfo && this.State != null)
        selection = this.State.SavedSelection;
      invocation.Editor.AlignRow(selection, Ixlerio.TextAlignment.Left);
    }

    public JustifyRowLeftMacro()
    {
    }
  }
}
