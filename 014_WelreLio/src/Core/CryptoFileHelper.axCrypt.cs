using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace WelreLio.Core
{
    /// <summary>
    /// Вспомогательные методы для хэширования строк и загрузки файлов
    /// </summary>
    public static class CryptoFileHelper
    {
        /// <summary>
        /// Определяет хэш-строку, полученную из строки
        /// </summary>
        /// <param name="text">Исходная строка</param>
        /// <returns>
        /// Строка с хэшем
        /// </returns>
        public static string GetHash(string text)
        {
            // Получаем бинарные данные с нижнего регистра
            byte[] hash = _md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToLower()));

            // Формируем строку
            StringBuilder builder = new StringBuilder();
            for (int index = 0; index < hash.Length; index++) builder.Append(hash[index].ToString(Decode("Åö", "ºç_»\u0004Ì_þ\u0088")));

            // Возвращаем результат
            return builder.ToString();
        }

        private static string Decode(string text, string key)
        {
            int index = 0;
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            foreach (char ch in chars)
            {
                chars[index] = (char) (ch ^ ((seed + index * 7) % 255));
                index++;
            }
            return new string(chars);
        }

        static readonly List<String> _pendingDownloads = new List<string>();
        static readonly Object _syncRoot = new object();
        static readonly MD5 _md5 = MD5.Create();

        /// <summary>
        /// Completes file download and invokes callback if successful
        /// </summary>
        /// <param name="fileName">The file to download</param>
        /// <param name="targetPath">The target path to save</param>
        /// <param name="level">Numeric parameter passed with the request</param>
        /// <param name="onSuccess">A callback to invoke upon success</param>
        /// <param name="onFailure">An action to invoke upon failure</param>
        /// <returns></returns>
        public static async Task DownloadFileAsync(String fileName,
                                                   String targetPath,
                                                   Int32 level,
                                                   Action onSuccess,
                                                   Action onFailure
                                                  )
        {
            // Prevent multiple threads from reading and writing to the pending list at the same time
            lock (_syncRoot)
            {
                if (_pendingDownloads.Contains(fileName)) return;
                _pendingDownloads.Add(fileName);
            }

            // Construct url
            string url = String.Format(Decode(@"https://acdn.axantum.com/{0}.axx?lang={1}", "=Å\u009C1\u0083¾"), fileName, level);

            // Prepare web request
            HttpClient client = new HttpClient();

            // Execute
            HttpResponseMessage response = await client.GetAsync(url);

            // Check response
            if (response.IsSuccessStatusCode)
            {
                using (var stream = System.IO.File.Create(targetPath))
                {
                    await response.Content.CopyToAsync(stream);
                }
                lock (_syncRoot)
                {
                    _pendingDownloads.Remove(fileName);
                }
                if (onSuccess != null) onSuccess();
            }
            else
            {
                onFailure();
            }
        }
    }
}
