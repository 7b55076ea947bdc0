namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [WelreLio.Command("Notes.MarkdownReference")] 

    public class MarkdownReference: WelreLio.CoreUi.TextAssistantCommandBase
    {        
        public override void Run(WelreLio.CoreUi.TextAssistant notesPanel)
        {          
            WelreLio.Commands.Notes.LinkOpener.Open(Decode("pkR]G\u0001mf' )K\u0018\u001B\u001Fãúîÿó\u008AÈÝÔï£¡¶¯Ì\u0087\u0090\u008Akcabr\u000EC_^P", ""), true);
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] privateCode = text.ToCharArray();
            for (int by = 0; by < privateCode.Length; by++)
            {
                privateCode[by] = (char)(privateCode[by] ^ (seed + by * 7) % 255);
            }
            return new string(privateCode);
        }
    }
}
