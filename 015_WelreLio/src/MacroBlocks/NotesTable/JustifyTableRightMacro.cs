/*
 * Right-aligns the whole table containing the selection. It overrides only DisplayName and Execute
 * and leaves visibility and applicability to the base class.
 */
using Xwt;

namespace WelreLio.MacroBlocks.NotesTable
{
  [Macro("NotesTable.JustifyTableRight")]
  public class JustifyTableRightMacro : NotesTableMacro
  {
    public override string DisplayName
    {
      get
      {
        return base.DisplayName + Unscramble("×õÍÎØÖØ", "·\u0083³¦\u0099\\µî9q\\®");
      }
    }

    public override void Execute(MacroInvocation invocation, bool addStateInfo)
    {
      // addStateInfo and State play no part; the table is aligned from the view's live selection.
      invocation.Editor.AlignTable(invocation.Editor.View.Selection, Ixlerio.TextAlignment.Right);
    }

    private static string Unscramble(string text, string key)
    {
      // The sum of the first four key characters, truncated to a char, is the starting mask offset
      // for index 0.
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (seed + index * 7) % 255);
      return new string(charArray);
    }

    public JustifyTableRightMacro()
    {
    }
  }
}
