namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Notes.MarkdownReference")] 

    public class _xxx_x_x__x_xxxx_x_xxxx_: __x____xxxxx_xxx__xx__xx
    {        
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x notesPanel)
        {          
            ___x_xx_xx_x__xx______xx._xxx_xxx_xx____xx_____x(Decode("pkR]G\u0001mf' )K\u0018\u001B\u001Fãúîÿó\u008AÈÝÔï£¡¶¯Ì\u0087\u0090\u008Akcabr\u000EC_^P", ""), true);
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
