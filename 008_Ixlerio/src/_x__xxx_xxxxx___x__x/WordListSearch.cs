using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Ixlerio._xx__x__xxx_xx_x__xx.xxxx__xx____x_xx_x;
using Ixlerio._xx_xxx__xx_xx__x_x.x_x_xx_x___xx_xx__x;
using WelreLio._xx_x__x__x_x__x_x_xx.xxxx___xx_x__xx_x;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using Ixlerio.Catalogs;
using static WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx;

namespace Ixlerio._x__xxx_xxxxx___x__x
{
    public class WordListSearch
    {
        private static readonly ILogger Logger = __x__x__x_xxx_xxxx_x_x__.GetLogger(Decode("ÞùÙË\u009FìÆ¶¨ú\u009D\u008D\u0087\u0084¤\u009BjhwoKF^\u007F[)<6(", "kÞ5\u0016i"));

        public const int PageSize = 25;

        private static bool _initialized = false;

        public static async Task InitializeAsync()
        {
            if (_initialized)
            {
                return;
            }
            _initialized = true;

            var stopwatch = new Stopwatch();
            stopwatch.Start();

            await LoadListAsync(CatalogKind.Set1);
            await LoadListAsync(CatalogKind.Set2);
            await LoadListAsync(CatalogKind.Set3);
            await LoadListAsync(CatalogKind.Set4);
            await LoadListAsync(CatalogKind.Set5);

            Logger._xxxxx_xxxx___x__xxx__(
                __xxxxxx_xx__x_xx__xxxx_(string.Concat(Decode("", ""), $"{stopwatch.ElapsedMilliseconds}"), Array.Empty<object>()),
                29
            );
        }

        private static readonly string DefaultSuffix = Decode("", "");

        private static Dictionary<CatalogKind, string> _lists = new Dictionary<CatalogKind, string>();

        public static async Task LoadListAsync(CatalogKind listType)
        {
            var @do = ServerSettings.BaseUrl;

            switch (listType)
            {
                case CatalogKind.Set1:
                    @do += WordListPaths.Path5;
                    break;
                case CatalogKind.Set4:
                    @do += WordListPaths.Path7;
                    break;
                case CatalogKind.Set2:
                    @do += WordListPaths.Path4;
                    break;
                case CatalogKind.Set3:
                    @do += WordListPaths.Path6;
                    break;
                case CatalogKind.Set5:
                    @do += WordListPaths.Path8;
                    break;
            }

            _lists[listType] = await WebLoader.DownloadStringAsync(@do, true);
        }

        public static async Task<SearchResult> SearchAsync(CatalogKind listType, string searchText, bool validOnly, string suffix, string detail, int offset)
        {
            if (suffix != null && suffix.Contains(Decode("ä", "\u0090¢ü¾\u001Cúr\u00ADù")))
            {
                suffix = suffix.Substring(0, suffix.IndexOf(Decode("m", "ó]j«\u0010ôkµ\tí\u0093c")));
            }
            var result = new SearchResult();

            var builder = new StringBuilder();

            result.TotalMatches = 0;
            result.Count = 0;
            result.Offset = offset;

            if (!_lists.ContainsKey(listType))
            {
                await LoadListAsync(listType);
            }

            var lines = _lists[listType]?.Split('\n') ?? BuiltInCatalog.GetDefaultEntries();

            var lineSuffix = string.IsNullOrEmpty(suffix) ? DefaultSuffix : suffix;

            var skipped = 0;
            foreach (var line in lines)
            {
                if (searchText != null && !string.IsNullOrEmpty(searchText.Trim()))
                {
                    if (line.IndexOf(searchText, StringComparison.InvariantCultureIgnoreCase) == -1)
                    {
                        continue;
                    }
                }
                if (validOnly && !BuiltInCatalog.IsAvailable(line))
                {
                    continue;
                }

                if (skipped < result.Offset)
                {
                    skipped++;
                }
                else if (result.Count < PageSize)
                {
                    if (result.Count > 0)
                    {
                        builder.Append(Decode("b", ""));
                        builder.Append(Decode("ïäýúÔ", "\u0013\u008E&úeH'Ú"));
                    }

                    builder.Append(line + Decode("", "\u0098=!Þ\u0095<ù©]"));
                    builder.Append(lineSuffix);

                    builder.Append(Decode("+0lRTX^\u007Fk680\u0011A\u0015\u001Bìáãï§\u008A", "YMòwy²dr") + line + Decode("Çgd~vR\u001D\r", "° Hã\u009E<ðJ") + detail + Decode("hxb", "oûc{ò·8¸/¢ô"));

                    result.Items.Add(line);

                    result.Count++;
                }

                result.TotalMatches++;
            }
            result.Text = builder.ToString();

            return result;
        }

        public class SearchResult
        {
            public string Text;
            public int TotalMatches;
            public int Count;
            public int Offset;

            public string GetItem(int index)
            {
                if (index < 0 || index >= Items.Count * 3)
                {
                    return null;
                }
                return Items[index / 3];
            }

            public List<string> Items = new();
        }

        private static string Decode(string text, string key)
        {
            if (key.Length < 4) return text;
            char keySum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^
                                  (keySum + i * 7) % 255);
            }
            return new string(chars);
        }
    }


    public class WordListPaths
    {
        private static string Decode(string text, string key)
        {
            if (key.Length < 4) return text;
            char keySum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^
                                  (keySum + i * 7) % 255);
            }
            return new string(chars);
        }

        public static readonly string Path1 = Decode("\\^]`b`\u007Fo<7\"", "");

        public static readonly string Path2 = Decode("\u0094\u0092\u008D¦¾ºªV@_Y0@BlO2f'\"0\u0008", "b¹3\u0081\u001DÀ");

        public static readonly string Path3 = Decode("", "jDè\u008D±É");

        public static readonly string Path4 = Decode("", "Ç¯<\u0007®,X?´QâX\"");

        public static readonly string Path5 = Decode("æ®¦£°¯¼\u009A\u009E\u0088ukoguWS\u001FLG2", "|Æú{\u000E");

        public static readonly string Path6 = Decode("", "");

        public static readonly string Path7 = Decode("", "¸Ú\u008A8k\u0003Ýf\rþ");

        public static readonly string Path8 = Decode("", "zæ\\÷Ü|Ò`f>\nÑ");

        public static readonly string Path9 = Decode("ypuoJH\u001AO6/", "ûô.êW§\u0090=8#0\u0097");
    }
}
