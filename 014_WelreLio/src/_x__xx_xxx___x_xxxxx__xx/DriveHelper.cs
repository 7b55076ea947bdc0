using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public static class DriveHelper
    {
        public static string _xxx_xxx_x_x__x___xx_xx_(string value)
        {
            byte[] hash = _md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(value.ToLower()));
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                builder.Append(hash[i].ToString(Decode("/l", "!4Õ,ã")));
            }
            return builder.ToString();
        }

        public static async System.Threading.Tasks.Task __xxxx___x___xx___xx_xx_(string key,
            string filePath, int size, System.Action onCompleted,
            System.Action onFailed)
        {
            lock (_pendingLock)
            {
                if (_pendingKeys.Contains(key))
                {
                    return;
                }
                _pendingKeys.Add(key);
            }
            string url = string.Format(Decode("wRYD\u0001mf7%?\u0013\r\u0007\u001Bó¦ìùð\u008BÊÄØ´¦¼ú§Ó\u0097Î\u008B=|?h:Q\u0017A_\u0019\"p`kV", ""), key, size);
            System.Net.Http.HttpResponseMessage response = await new System.Net.Http.HttpClient().GetAsync(url);
            if (response.IsSuccessStatusCode)
            {
                using (System.IO.FileStream stream = System.IO.File.Create(filePath))
                {
                    await response.Content.CopyToAsync(stream);
                }
                lock (_pendingLock)
                {
                    _pendingKeys.Remove(key);
                }
                if (onCompleted != null)
                {
                    onCompleted();
                }
            }
            else
            {
                if (onFailed != null)
                {
                    onFailed();
                }
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly System.Collections.Generic.List<string> _pendingKeys =
            new System.Collections.Generic.List<string>();

        private static readonly object _pendingLock = new object();

        private static readonly System.Security.Cryptography.MD5 _md5 =
            System.Security.Cryptography.MD5.Create();
    }
}
