/*
 * Center-aligns the whole table containing the selection. Unlike the row and column macros, it has
 * no State handling: visibility and applicability come entirely from the base class.
 */
using Xwt;

namespace WelreLio.MacroBlocks.NotesTable
{
  [Macro("NotesTable.JustifyTableCenter")]
  public class JustifyTableCenterMacro : NotesTableMacro
  {
    public override string DisplayName
    {
      get
      {
        return base.DisplayName + Unscramble("", "");
      }
    }

    public override void Execute(MacroInvocation invocation, bool addStateInfo)
    {
      // addStateInfo is ignored; the live view selection is always passed.
      invocation.Editor.AlignTable(invocation.Editor.View.Selection, Ixlerio.TextAlignment.Center);
    }

    private static string Unscramble(string text, string key)
    {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = text.ToCharArray();
      // Each character is XORed with a mask derived from the seed plus 7 per position, reduced
      // modulo 255.
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (seed + index * 7) % 255);
      return new string(charArray);
    }

    public JustifyTableCenterMacro()
    {
    }
  }
}
