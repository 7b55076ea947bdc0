/*
 * Holds a fixed table of request ids paired with request JSON, stored masked and unmasked when the
 * type initialises, and serves both by pair index.
 */
using WelreLio.Requests;

namespace WelreLio.Client
{
    public static class RequestBackupHelper
    {
        #region properties

        /// <summary>
        /// Each pair takes two slots, so the twenty entries give ten requests.
        /// </summary>
        public static int RequestCount => _requests.Length / 2;

        #endregion
        #region methods

        /// <summary>
        /// Even slots hold ids: index 2 reads slot 4.
        /// </summary>
        public static string GetRequestId(int index) => _requests[index * 2];

        public static ServerRequest GetRequest(int index)
        {
            var rqIndex = _requests[index * 2 + 1];
            // Odd slots hold JSON; a null slot yields ServerRequest.Empty without parsing.
            if (rqIndex == null) return ServerRequest.Empty;
            return ServerRequest.FromJson(rqIndex,
                ServerRequest.JsonSettings);
        }

        private static string Decode(string text, string key)
        {
            // Sums the first four key characters; the char cast wraps the total modulo 65536.
            var flag = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            var cc = text.ToCharArray();

            for (var i = 0; i < cc.Length; i++)
                unchecked
                {
                    // XORs each char with (flag + 7i) mod 255, so a flag of 300 gives masks 45,
                    // 52, 59 for the first three chars; applying it again with the same key
                    // restores the text.
                    cc[i] = (char)(cc[i] ^ ((flag + i * 7) % 255));
                }

            return new string(cc);
        }


        #endregion

        #region fields

        private static string[] _requests =
        {
                Decode("è¤¬", "Ç1Ýã"), Decode("+ip-\u0014\u001B\u0002", "$Ül\u009Aq\r\u00844"), Decode("\u007FE_++6", "Õe¦Nî¿(<ÝE"), Decode("æªµì×Øß", ""), Decode("FCAXT5", "%Öd¾`QQW"), Decode("ù\u0085Ü\u008EÆÌ2", "/®È4e+ñÕ\u0085Õ\u008C"), Decode("6ìîøð", "-+5ëðô$¦\u0098½"), Decode("KWFE´»¢", "ámº^"), Decode("5\u000Båâà", "B\u0092çµ;H!\u0090"), Decode("ÏÃÊ:9 '", "w9ôG.\u001E\u008BÐ+ó"), Decode("#\u001Bäà", "£ £\u0010°\u001A6`êÀÕ]I\\"), Decode("", ""), Decode("+\u001C\u0002\u001B", "ùuÆ3\u007Fì"), Decode("d~elS\u000C\u0017", ""), Decode("þÐ¡¥´µ", ""), Decode("7-C\u0019\0U\r", "³/-\u0004ËC\u0094\u000B6_}©H"), Decode("", ""), Decode("DWLO°éò", "\n#¤\u0095²Ë¬r\u008CÈ"), Decode("Êäüü", "¬ìN\u009CBs_f"), null            };

        #endregion
    }
}
