namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Application.Tutorials")]
    public class TutorialsCommand: _xxxxxxx_x__xxxx___xx
    {
        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ parameter)
        {
            _x_x_x__xxx__x___x_x_.__xx__x_xx__xxxxx__xx(DecodeString("=(\u0017\u001AKWPñúãµÖÁÕÕÌ¤¥½ô\u0082\u0087\u0082Ù\u0089px|hHICE", ""), true);
        }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
