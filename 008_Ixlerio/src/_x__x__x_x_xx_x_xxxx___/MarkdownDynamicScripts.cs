using System;
using System.Collections.Generic;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___;

/// <summary>
/// X? lý các ??ng scripts trong Markdown.
/// </summary>
public class MarkdownDynamicScripts : DynamicScriptReplacerBase
{
    /// <summary>
    /// Phân tích các ??ng dynamic scripts trong Markdown văn bản.
    /// </summary>
    public static List<DynamicScriptMatch> ParseScripts(string text)
    {
        List<DynamicScriptMatch> results = [];

        if (text == null)
            return results;

        int searchFrom = 0;

        while (true)
        {
            // Tìm phần mở đầu
            int start = text.IndexOf(DecodeString("\u008Fî", "+´©%y"), searchFrom);
            if (start == -1) break;

            // Tìm phần giữa
            int middle = text.IndexOf(DecodeString("Ã\u008D", ""), start);
            if (middle == -1) break;

            // Tìm phần kết thúc
            int end = text.IndexOf(DecodeString("1", ""), middle);
            if (end == -1) break;

            // Ki?m tra newline gi?a phần mở đầu và phần kết thúc
            int newline = text.IndexOf('\n', start);
            if (newline > start && newline < end)
            {
                searchFrom = start + 1;
                continue;
            }

            // Ki?m tra '(' gi?a phần giữa và phần kết thúc
            int paren = text.IndexOf('(', middle + 2);
            if (paren > middle + 2 && paren < end)
            {
                searchFrom = start + 1;
                continue;
            }

            // L?y các thành ph?n
            var parts = new
            {
                Full = text.Substring(start, end - start + 1),
                Label = text.Substring(start + 2, middle - (start + 2)),
                Target = text.Substring(middle + 2, end - (middle + 2))
            };

            results.Add(new DynamicScriptMatch(new DynamicScriptGroup[]
            {
                new DynamicScriptGroup(start, parts.Full),
                new DynamicScriptGroup(start + 2, parts.Label),
                new DynamicScriptGroup(middle + 2, parts.Target)
            }));

            searchFrom = end + 1;
        }

        return results;
    }
    #region Helpers

    /// <summary>
    /// Thay th? các scripts trong Markdown.
    /// </summary>
    public static string ReplaceScripts(
        string text,
        Func<DynamicScriptMatch, string> replacer,
        int limit = -1,
        int startIndex = 0)
    {
        return DynamicScriptReplacerBase._x___x__xxx__xxxx_xxxxx(text, ParseScripts(text), replacer, limit, startIndex);
    }

    private static string DecodeString(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]); var chars = value.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255); }
        return new string(chars);
    }

    #endregion
}
