/*
 * Left-aligns the whole table containing the selection. It inherits IsVisible and CanApply
 * unchanged, so neither State nor the caret position is checked here.
 */
using Xwt;

namespace WelreLio.MacroBlocks.NotesTable
{
  [Macro("NotesTable.JustifyTableLeft")]
  public class JustifyTableLeftMacro : NotesTableMacro
  {
    public override string DisplayName
    {
      get
      {
        return base.DisplayName + Unscramble("", "Q\u0018{\u007Fz71\u00ADv");
      }
    }

    public override void Execute(MacroInvocation invocation, bool addStateInfo)
    {
      // The current selection is always used, whatever addStateInfo says.
      invocation.Editor.AlignTable(invocation.Editor.View.Selection, Ixlerio.TextAlignment.Left);
    }

    private static string Unscramble(string text, string key)
    {
      // Only the first four key characters influence the seed; any further characters are ignored.
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (seed + index * 7) % 255);
      return new string(charArray);
    }

    public JustifyTableLeftMacro()
    {
    }
  }
}
