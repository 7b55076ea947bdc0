// Gap: the searcher contract's members that the brain client and its base call (010 ___xxxx____x___x___xx_x_/
// _____xxx__x_x____x___x_.cs, ___x__x_x____xxxx__x_xxx.3.cs/.4.cs), on the built WelreLio.Search.Indexing.LuceneSearcher.
// - _x_xx_xxx___xx_x_xxxx_x (NormalizeQuery of the readable 010 Searching/ISearcher.cs) stands in no searcher under this
//   name: its copies (012 __x_xxx____x_xxx___xx__x/.../__xxx_xxxxxxx__xx_x___.3.cs as __xxx_xx____xxxxxx__x__x, Retention/
//   LuceneSearcher.2.cs as EscapeTerm with quote) put a backslash before each query special character and wrap the text
//   in the query's quote marks (hidden literals, taken as the Retention copy gives them); the special characters are those
//   of the copy's character set (012 __x_x_x_x____xxx_x_xxx/__xxx_xxxxxxx__xx_x___.cs).
// - The search of a brain (SearchBrainAsync) and of given brains (SearchThoughtsAsync) stand in the halves that
//   hold them (__xx_xx_xxxx___xxx_x_x__/___xxx_____xx_xx_xx_xx_x/LuceneSearcher.2.cs/.3.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using SearchResult = WelreLio.Search.SearchResult;
using SearchMode = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ThoughtSearchMode;

namespace WelreLio
{
    public partial interface ISearcher
    {
        string _x_xx_xxx___xx_x_xxxx_x(string query);
    }
}

namespace WelreLio.Search.Indexing
{
    public partial class LuceneSearcher
    {
        static readonly HashSet<char> QuerySpecialCharacters = ['+', '-', '&', '|', '!', '(', ')', '{', '}', '[', ']', '^', '~', '*', '?', ':', '"', '\\', '/', '=', '<', '>'];

        public string _x_xx_xxx___xx_x_xxxx_x(string query)
        {
            var escaped = new StringBuilder();
            foreach (var character in query)
            {
                if (QuerySpecialCharacters.Contains(character))
                    escaped.Append('\\');
                escaped.Append(character);
            }
            return DecodeString("\u000F", "\u0089K,,lb\u0017BgcQmþ#I\u0012") + escaped + DecodeString("\u0012", "");
        }
    }
}
