/*
 * Finds markers made of a two-character opening token, a two-character middle token and a
 * one-character closing token, each produced by DecodeString with output the same length as its
 * input. FindMarkers scans left to right and records the whole span plus the text between each
 * pair of tokens, with their start positions. ReplaceMarkers passes that list, the callback, limit
 * and start to MarkdownReplacerBase.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    /// <summary>
    /// 文本标记解析器 - 查找文本中的标记并交由回调替换
    /// </summary>
    public class MarkerParser : MarkdownReplacerBase
    {
        /// <summary>
        /// 查找文本中的所有标记
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static List<MarkdownMatch> FindMarkers(string text)
        {
            var result = new List<MarkdownMatch>();
            var searchStart = 0;

            while (true)
            {
                // 查找下一个开始标记
                var openIndex = text.IndexOf(DecodeString("¿þ", "\u0098s<V\u0010û{"), searchStart);
                // Any missing token ends the whole scan, so a marker without a later closing token
                // also stops every marker after it from being found.
                if (openIndex == -1) break;

                // The middle token is searched from openIndex and the close token from
                // middleIndex, so each token must follow the one before it.
                var middleIndex = text.IndexOf(DecodeString("ý\u008F", "B£~<ö\u009D\t£t\u009D>«F/Ô"), openIndex);
                if (middleIndex == -1) break;

                var closeIndex = text.IndexOf(DecodeString("Ü", "nSeÎToA]1\u000E"), middleIndex);
                if (closeIndex == -1) break;

                // 确保标记内不包含换行符
                var newlineIndex = text.IndexOf('\n', openIndex);
                // A newline strictly between open and close rejects the candidate. Scanning
                // resumes one char past the opening, so an opening inside the rejected span can
                // still match.
                if (newlineIndex > openIndex && newlineIndex < closeIndex)
                {
                    searchStart = openIndex + 1;
                    continue;
                }
                var parenIndex = text.IndexOf('(', middleIndex + 2);
                // A '(' after the first char of the second part but before close also rejects the
                // candidate. A '(' exactly at middleIndex + 2 does not.
                if (parenIndex > middleIndex + 2 && parenIndex < closeIndex)
                {
                    searchStart = openIndex + 1;
                    continue;
                }

                // 构建并添加该标记：[整个标记, 第一部分, 第二部分]，各自带起始位置
                var marker = new MarkdownMatch(new MarkdownMatchGroup[] {
                        new MarkdownMatchGroup(openIndex, text.Substring(openIndex, closeIndex - openIndex + 1)),
                        new MarkdownMatchGroup(openIndex + 2, text.Substring(openIndex + 2, middleIndex - (openIndex + 2))),
                        new MarkdownMatchGroup(middleIndex + 2, text.Substring(middleIndex + 2, closeIndex - (middleIndex + 2)))
                    });
                // With open at 0, middle at 5 and close at 12, the groups are 13 chars from 0
                // (close token included), 3 chars from 2 and 5 chars from 7.
                result.Add(marker);

                // Resuming after the closing token keeps markers from overlapping.
                searchStart = closeIndex + 1;
            }

            return result;
        }

        /// <summary>
        /// 对文本中的标记进行回调处理并替换
        /// </summary>
        /// <param name="text"></param>
        /// <param name="callback"></param>
        /// <param name="limit"></param>
        /// <param name="start"></param>
        /// <returns></returns>
        public static string ReplaceMarkers(string text, System.Func<MarkdownMatch, string> callback, int limit = -1, int start = 0)
        {
            // Markers are found over the whole text whatever start is, and limit and start are
            // passed unchanged to the base routine.
            return MarkdownReplacerBase._x_xx_____x_xxx_xx__x(text, FindMarkers(text), callback, limit, start);
        }

        /// <summary>字符串解密 - 使用异或和位置混淆</summary>
        private static string DecodeString(string encoded, string keySource)
        {
            // 计算密钥 - 使用复合密钥
            char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
            // This is the same routine as in CacheBlockManager. Its output length equals its input
            // length, which the fixed +2 offsets in FindMarkers depend on.
            char[] chars = encoded.ToCharArray();

            // 逐字符解密
            for (int i = 0; i < chars.Length; i++)
            {
                // 异或操作 + 位置相关混淆：与字符串位置进行运算
                chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
