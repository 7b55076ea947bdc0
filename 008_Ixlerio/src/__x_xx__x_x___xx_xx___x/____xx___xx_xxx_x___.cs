/*
 * Loads several game text data sets into a shared static dictionary, then searches one of them
 * line by line and builds both a list of matching lines and one combined string. Loading goes
 * through one per-kind method that joins a base path with a resource-name suffix and stores the
 * text under its kind. The search method loads its kind on demand, filters lines by keyword and
 * optional validation, skips a requested number of matches and keeps at most 25. Decoded string
 * pieces are placed around the prefix, each line and the suffix in the combined string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Ixlerio.__x_xx__x_x___xx_xx___x
{
    public class ____xx___xx_xxx_x___
    {
        /* 导言
         * 此类负责处理剧情文本相关的任务
         * 包括文本数据集的加载
         * 以及剧情文本的检索与拼接
         */

        /// <summary>
        /// 结果集中最多能包含多少条文本
        /// </summary>
        public const int ___xx_xx__x_x___x_______ = 25;

        //文本数据集是否已经先加载过了，这些文本数据在游戏运行期间都不会被改变，只需要先加载一次即可
        private static bool textLoaded;

        /// <summary>
        /// 加载基础游戏文本数据集
        /// </summary>
        public static async Task __xx_x_xx_x_____x__xx___()
        {
            // The flag is set before any load finishes, so a second call made while loading is in
            // progress returns at once, and the flag stays set even if a load throws.
            if (textLoaded) return;
            textLoaded = true;

            // Measures the total time of the five sequential loads, which is logged in
            // milliseconds below.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            await ____xx_xxx_x_xxx____x__x(_xxx____xx_x_x_x_xxx__x_._x_x_x____x__xxx__x__x_x);
            await ____xx_xxx_x_xxx____x__x(_xxx____xx_x_x_x_xxx__x_._x_x__xxxxx__xx______xx_);
            await ____xx_xxx_x_xxx____x__x(_xxx____xx_x_x_x_xxx__x_.__x_xxx____xx_x___x___x_);
            await ____xx_xxx_x_xxx____x__x(_xxx____xx_x_x_x_xxx__x_._xxx_x_xxx____x__x____x_);
            await ____xx_xxx_x_xxx____x__x(_xxx____xx_x_x_x_xxx__x_.___xxx_x_x_xx_xxx__x_x);

            logger._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("n^OQ*\"5?\u0007\rP\u0011\u0011ëø³öÈÛÛÅ\u009D\u00AD¥ò", "ã®ÄÒá\u0080º\u008En") + $"{stopwatch.ElapsedMilliseconds}"), 29);
        }

        /// <summary>
        /// 加载单个数据
        /// </summary>
        public static async Task ____xx_xxx_x_xxx____x__x(_xxx____xx_x_x_x_xxx__x_ ___x_xx_x__x__x_x__x_xxx)
        {
            // Each known kind adds its own suffix to the base path; any other value leaves the
            // base path unchanged.
            var path = EditorOptions._x_xxx___xxx__x_xxx_;
            switch (___x_xx_x__x__x_x__x_xxx)
            {
                case _xxx____xx_x_x_x_xxx__x_._x_x_x____x__xxx__x__x_x:
                    path += __xxxx_x__x_xxxxxxx____._xxxx__xx___x__xx____x;
                    break;
                case _xxx____xx_x_x_x_xxx__x_._x_x__xxxxx__xx______xx_:
                    path += __xxxx_x__x_xxxxxxx____.________x__xxxxx___xx__x;
                    break;
                case _xxx____xx_x_x_x_xxx__x_._xxx_x_xxx____x__x____x_:
                    path += __xxxx_x__x_xxxxxxx____._x__xxxxxxx_xxx_xx__x__;
                    break;
                case _xxx____xx_x_x_x_xxx__x_.__x_xxx____xx_x___x___x_:
                    path += __xxxx_x__x_xxxxxxx____._x_xx_xx____x__x__xxx_x;
                    break;
                case _xxx____xx_x_x_x_xxx__x_.___xxx_x_x_xx_xxx__x_x:
                    path += __xxxx_x__x_xxxxxxx____._xxxx__x_xxx__x_x_xxx_xx;
                    break;
            }
            // Assigning through the indexer replaces text already stored for this kind instead of
            // throwing on a duplicate key.
            loadedTexts[___x_xx_x__x__x_x__x_xxx] = await MediaHelper._xx____xxx_x___x_xxx(path, true);
        }

        /// <summary>
        /// 获取指定类型的剧情文本集
        /// 当指定的类型没有载入时，会自动载入执行
        /// </summary>
        /// <param name="_x_x_xx____x_x___x_x____">指定的对话类型</param>
        /// <param name="___xxx___xx_x___x_xx_xxx">要搜索的字符串（不区分大小写）</param>
        /// <param name="__x__x_x__xx_x_x_x_x_xx">是否要求每一行通过额外校验</param>
        /// <param name="__x_xxx__x__xxxx___xxxxx">行前缀</param>
        /// <param name="_xx____xx____xxx___x___">行末尾缀</param>
        /// <param name="_x_____xxxxx_x__xx______">需要跳过的匹配行数</param>
        /// <returns>指定的对话类型文本集</returns>
        public static async Task<_xx__x_xxx__x_x_______x> _x_xxx___xx_xx_xx__(_xxx____xx_x_x_x_xxx__x_ _x_x_xx____x_x___x_x____, string ___xxx___xx_x___x_xx_xxx, bool __x__x_x__xx_x_x_x_x_xx, string __x_xxx__x__xxxx___xxxxx, string _xx____xx____xxx___x___, int _x_____xxxxx_x__xx______)
        {
            //处理形参中的预设值
            if (__x_xxx__x__xxxx___xxxxx != null && __x_xxx__x__xxxx___xxxxx.Contains(DecodeString("l"
, "6ùVßô¤Õ\u0004#\u001Bß¦¨õK"
))) __x_xxx__x__xxxx___xxxxx = __x_xxx__x__xxxx___xxxxx.Substring(0, __x_xxx__x__xxxx___xxxxx.IndexOf(DecodeString("ø"
, ""
)));

            //准备
            _xx__x_xxx__x_x_______x result = new _xx__x_xxx__x_x_______x();
            // Collects the combined output across all kept lines; it is read only once, after the
            // loop ends.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            result._x____x______x_________x = 0; //重置计数器
            result._xxx_xxx__xxx_xx_x_x = 0; //结果集文本数量
            // Example: a skip count of 3 with 30 matching lines skips the first 3, keeps the next
            // 25 and only counts the last 2, leaving the counter at 30 and the count at 25.
            result._x___x__xxxxx_x__xx_____ = _x_____xxxxx_x__xx______; //需要跳过的匹配行数

            #region 文本数据处理

            //判断是否需要载入该部分的文本
            if (!loadedTexts.ContainsKey(_x_x_xx____x_x___x_x____)) //如果没有载入该段文本的话
                await ____xx_xxx_x_xxx____x__x(_x_x_xx____x_x___x_x____);


            //获取源文本数据
            var source = loadedTexts[_x_x_xx____x_x___x_x____];
            string[] lines;
            // A null stored text is replaced by fallback lines instead of failing, so callers
            // always get a result object.
            if (source == null)
            {
                //没有找到文本时用空白文本替代，便于游戏继续往下进行
                lines = __xxxx______xxx_xxx_xxx_.___x_x_____x_______x_x__();
            }
            else
            {
                // Splitting on '\n' alone leaves any '\r' at the end of each line, and that
                // character is kept in both the list and the combined string.
                lines = source.Split(new[] { '\n' });
            }

            //确定行前缀
            string prefix = string.IsNullOrEmpty(__x_xxx__x__xxxx___xxxxx) ? defaultPrefix : __x_xxx__x__xxxx___xxxxx;
            int skipped = 0;
            foreach (var line in lines)
            {
                // A null, empty or whitespace-only keyword lets every line through; otherwise the
                // match ignores case using invariant culture.
                if (___xxx___xx_x___x_xx_xxx == null //如果搜索关键词为空白，则不按关键词筛选
                  || string.IsNullOrEmpty(___xxx___xx_x___x_xx_xxx.Trim())
                  || line.IndexOf(___xxx___xx_x___x_xx_xxx
                      , StringComparison.InvariantCultureIgnoreCase) != -1) //或者这一行文本包含指定的被搜索的关键词
                {
                    if (!__x__x_x__xx_x_x_x_x_xx //不要求校验，或者这一行通过了校验
                      || __xxxx______xxx_xxx_xxx_._xx__xxx___x_xxx__x__xx(line))
                    {
                        // Skipping happens only after a line has passed both the keyword check and
                        // the validation check, so the skip count refers to matching lines, not
                        // raw lines.
                        if (skipped < result._x___x__xxxxx_x__xx_____) //还没有跳过足够的匹配行
                            skipped += 1; //跳过这一行
                        else if (result._xxx_xxx__xxx_xx_x_x < ___xx_xx__x_x___x_______) //结果集还没有达到最大条数
                        {
                            if (result._xxx_xxx__xxx_xx_x_x > 0)//如果不是第一条，先加上分隔
                            {
                                // Separator pieces are written only between entries, never before
                                // the first one.
                                builder.Append(DecodeString("á", "\u0090.Ï]éåÖ\u0087\n"));
                                builder.Append(DecodeString("", "¿{\u000CXQ\u009E:y¯Ç`5"));
                            }

                            // Each kept line is written twice into the combined string, once here
                            // and once after the prefix.
                            builder.Append(line + DecodeString("", "á^¢º[á"));

                            //加上前缀
                            builder.Append(prefix);

                            builder.Append(DecodeString("", "\u0003PJ\u000C\u0099`¿¢Cù"));

                            //加上文本
                            builder.Append(line);

                            builder.Append(DecodeString("&GD^V2}m", "\"Æ \u0014."));

                            //加上后缀
                            builder.Append(_xx____xx____xxx___x___);

                            builder.Append(DecodeString("", ""));

                            //加上完整文本到集中
                            result._x_xx___x__xxx__x_x_x.Add(line);
                            //文本数量加一
                            result._xxx_xxx__xxx_xx_x_x += 1;
                        }

                        // This counter also grows for skipped lines and for matches past the
                        // 25-line cap, so it holds the total number of matches.
                        result._x____x______x_________x += 1; //行数自增
                    }
                }
                else
                {
                    continue; //匹配下一行
                }
            }

            result._x__x_xxx_______x__xxx = builder.ToString();

            #endregion 文本数据处理

            return result;
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where the seed is the sum of the
        /// key's first four characters. For example, with a seed of 100, character 0 is XORed with
        /// 100, character 1 with 107 and character 2 with 114. The modulo keeps each mask between 0
        /// and 254, so only the low byte of a character changes, and running the function again
        /// with the same key returns the input.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            // The sum is cast to char, so it wraps at 65536, and the key needs at least four
            // characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger logger = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(
            DecodeString("Èïëù±òÔÄÞì\u008F¿¹ª¶\u0089\u009F\u009Fa}yxpmI_J$:", "°;i.\u008Bæ\u0006ÑÈ")
        );

        /// <summary>
        /// Used whenever the caller passes a null or empty prefix.
        /// </summary>
        private static readonly string defaultPrefix = DecodeString("aT&j -6\u0005\u0006T\u0019ðæçù¾ÃÃË\u009A«½¢¦®Ä\u0084\u0084\u009Cs(n6qEQK\u0019$(){", "ú\rÅgiPé");

        //已载入的文本数据（一个文本类型对应一段数据）
        private static Dictionary<_xxx____xx_x_x_x_xxx__x_, string> loadedTexts = new Dictionary<_xxx____xx_x_x_x_xxx__x_, string>();

        /// <summary>
        /// 剧情文本数据集
        /// </summary>
        public class _xx__x_xxx__x_x_______x
        {
            /// <summary>
            /// Combined output built from all kept lines, with their prefix, suffix and separators.
            /// </summary>
            public string _x__x_xxx_______x__xxx;
            /// <summary>
            /// Number of matching lines found, counted as above.
            /// </summary>
            public int _x____x______x_________x;
            /// <summary>
            /// Number of lines kept, never more than 25.
            /// </summary>
            public int _xxx_xxx__xxx_xx_x_x;
            /// <summary>
            /// Number of matching lines to skip before keeping any.
            /// </summary>
            public int _x___x__xxxxx_x__xx_____;

            /// <summary>
            /// Each kept line is addressed by three consecutive indices. With 2 entries, indices 0
            /// to 5 are valid, index 4 returns entry 1, and index 6 or any negative index returns
            /// null.
            /// </summary>
            public string ____xx__xx_xxx_x__x__x(int __xxx___xx__xxx__xx_xx)
            {
                if (__xxx___xx__xxx__xx_xx < 0)
                    return null;
                if (__xxx___xx__xxx__xx_xx >= _x_xx___x__xxx__x_x_x.Count * 3)
                    return null;
                return _x_xx___x__xxx__x_x_x[__xxx___xx__xxx__xx_xx / 3];
            }

            public List<string> _x_xx___x__xxx__x_x_x = new List<string>();
        }
    }
}
