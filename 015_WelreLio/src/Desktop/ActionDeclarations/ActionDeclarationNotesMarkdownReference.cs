/*
 * Runs an action that opens a fixed web address in the browser; the address is stored encoded and
 * rebuilt by Decode at each run.
 */
using WelreLio.Actions;
using WelreLio.Desktop;
namespace WelreLio.Desktop.ActionDeclarations
{
    [Id("Notes.MarkdownReference")]
    public class ActionDeclarationNotesMarkdownReference : GenericActionDeclaration
    {
        public override void Run(ActionArgument argument)
        {
            WebLauncher.OpenUrl(Decode("ÏÚÁÌ°ðþ÷¨\u0091\u009AÚ\u008Fkosj~OC\u001AX-$\u007F31\u0006\u001F\\\u0017àúäòòÓÅ\u009FÐ®¡¡", "q9´H8¶¯"), true);
        }
        /// <summary>
        /// Sums the code values of the key's first four characters, then XORs the character at
        /// index i with (sum + 7i) mod 255. For example, a sum of 400 gives masks 145, 152 and 159
        /// for indices 0, 1 and 2. The mask stays below 255, so applying it twice with the same key
        /// restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            int num = key[0] + key[1] + key[2] + key[3];
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((uint)(num + i * 7) % 255u));
            }
            return new string(array);
        }
    }
}
