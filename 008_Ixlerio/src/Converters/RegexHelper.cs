// The regex helper that the converters call as RegexHelper.IsMatch (no file declares it).
using System.Text.RegularExpressions;

namespace Ixlerio
{
    public static class RegexHelper
    {
        public static bool IsMatch(Regex regex, string text)
        {
            return text != null && regex.IsMatch(text);
        }
    }
}
