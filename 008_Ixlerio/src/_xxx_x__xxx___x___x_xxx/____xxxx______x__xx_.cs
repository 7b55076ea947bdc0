namespace Ixlerio._xxx_x__xxx___x___x_xxx;
public class ____xxxx______x__xx_
    : _xx__xxxxx_x___x__x__x_
{

    public static List<_xx__xxxxx_x___x__x__x_.____xxxxxx_xxxxxx_x_x__> __x_xxxx___xx___xx_x(string text)
    {
        List<_xx__xxxxx_x___x__x__x_.____xxxxxx_xxxxxx_x_x__> result = new List<_xx__xxxxx_x___x__x__x_.____xxxxxx_xxxxxx_x_x__>();
        if (text == null)
        {
            return result;
        }

        int searchFrom = 0;
        while (true)
        {
            int start = text.IndexOf(Decode("~=", ""), searchFrom);
            if (start == -1) break;

            int middle = text.IndexOf(Decode("°Ü", "ðXØË\u001EèØW»"), start);
            if (middle == -1) break;

            int end = text.IndexOf(Decode("n", "_DÂàÛ¨"), middle);
            if (end == -1) break;

            int newline = text.IndexOf('\n', start);
            if (newline > start && newline < end)
            {
                searchFrom = start + 1;
                continue;
            }

            int paren = text.IndexOf('(', middle + 2);
            if (paren > middle + 2 && paren < end)
            {
                searchFrom = start + 1;
                continue;
            }

            ____xxxxxx_xxxxxx_x_x__ match = new ____xxxxxx_xxxxxx_x_x__(new[]
            {
                new ___x_xx____x_xxx_xx__xx_(start, text.Substring(start, end - start + 1)),
                new ___x_xx____x_xxx_xx__xx_(start + 2, text.Substring(start + 2, middle - (start + 2))),
                new ___x_xx____x_xxx_xx__xx_(middle + 2, text.Substring(middle + 2, end - (middle + 2)))
            });
            result.Add(match);
            searchFrom = end + 1;
        }

        return result;
    }

    public static string _x_xx_____xx_x_x__xx___x(string text, Func<_xx__xxxxx_x___x__x__x_.____xxxxxx_xxxxxx_x_x__, string> replacer, int maxCount = -1, int startIndex = 0)
    {
        return _xx__xxxxx_x___x__x__x_._x_xx_____xx_x_x__xx___x(text, ____xxxx______x__xx_.__x_xxxx___xx___xx_x(text), replacer, maxCount, startIndex);
    }

    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1]
                                              + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] =
                (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}
