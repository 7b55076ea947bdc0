/*
 * Left-aligns the table column under the selection. When State is set, it controls visibility
 * through IsColumn, makes the macro always applicable and can supply a saved selection. Otherwise
 * the base class and the caret-in-table check decide.
 */
using Xwt;

namespace WelreLio.MacroBlocks.NotesTable
{
  [Macro("NotesTable.JustifyColumnLeft")]
  public class JustifyColumnLeftMacro : NotesTableMacro
  {
    public override string Description
    {
      get
      {
        if (this.State == null)
          return base.Description;
        return base.Description + Unscramble("", "t«oÈ");
      }
    }

    public override string DisplayName
    {
      get => base.DisplayName + Unscramble("0\u0010îãçûû", ">ÎK&Ç");
    }

    public override bool IsVisible(MacroContext context)
    {
      return this.State != null ? this.State.IsColumn : base.IsVisible(context);
    }

    /// <summary>
    /// Only the first four key characters feed the seed, and the char cast wraps their sum at
    /// 65536; the output has the same length as text.
    /// </summary>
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
      return this.State != null || base.CanApply(context) && CaretInTable;
    }

    public override void Execute(MacroInvocation invocation, bool addStateInfo)
    {
      Ixlerio.Editing.TextSelection selection = invocation.Editor.View.Selection;
      // The saved selection replaces the live one only when the caller asks for state info and
      // State exists; either condition alone keeps the view's current selection.
      if (addStateInfo && this.State != null)
        selection = this.State.SavedSelection;
      invocation.Editor.AlignColumn(selection, Ixlerio.TextAlignment.Left);
    }

    public JustifyColumnLeftMacro()
    {
    }
  }
}
