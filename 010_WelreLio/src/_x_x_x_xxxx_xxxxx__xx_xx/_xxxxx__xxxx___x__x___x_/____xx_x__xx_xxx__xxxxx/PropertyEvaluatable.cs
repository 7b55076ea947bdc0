/*
 * Tests one property of a source against an operand. It first turns the chosen property into a
 * string, with null treated as empty, then applies the chosen comparison and returns the result.
 * CompoundEvaluatable nodes use it as their leaves and pass it the same brain and source.
 */
using System;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.____xx_x__xx_xxx__xxxxx
{
    public class PropertyEvaluatable : IEvaluatable
    {
        public readonly _x___xx__xx_xx____x_xx__ Property;
        public readonly __xxx__xxxxx_x_xxx____xx Comparison;
        public readonly string Operand;
        public PropertyEvaluatable(_x___xx__xx_xx____x_xx__ property, __xxx__xxxxx_x_xxx____xx comparison, string operand)
        {
            Property = property;
            Comparison = comparison;
            Operand = operand;
        }

        /// <summary>
        /// Evaluate this property of the thought
        /// </summary>
        /// <param name="brain">Brain</param> 
        /// <param name="source">Source</param>
        public bool _xx_x__x___x__x_x_xxx_x(_x__xx_______xx____xx_x brain, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.IAttachmentSource source)
        {
            string text;
            switch (Property)
            {
                case _x___xx__xx_xx____x_xx__.___x___xxxxxx_xx_xx__xx:
                    // Takes the brain method's result for source.Id, passing Thought when source
                    // is a __xx_____x_xx___x___xx_ and Link otherwise; both out values are
                    // discarded.
                    text = brain.___xx_x_xx___xxx_xxxx(source.Id, source is WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ ? WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.Thought : WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.Link, out _, out _, false); 
                    break;
                case _x___xx__xx_xx____x_xx__._xx__xxxxxxx____xxxxx_x: 
                    text = source.Name; 
                    break;
                case _x___xx__xx_xx____x_xx__.__x_x____xx_____x___x_x:
                    // Sources of other types give null here, which becomes an empty string below.
                    text = (source as WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)?.Label;
                    break;
                case _x___xx__xx_xx____x_xx__.___x_x__xxxxx__x_x_xxx_:
                    // Yields "True" or "False" from bool.ToString, and "False" for sources of
                    // other types, so operands must use that spelling; for a source with
                    // ForgottenDateTime set, Equals with "True" holds.
                    text = (source is WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ ? (source as WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_).ForgottenDateTime : default(DateTime?)).HasValue.ToString();
                    break;
                default: throw new Exception(Decode("^|qAIJYY'j71:\n\tT\u000Fûùõ·", "¸ÀøfÊñÿA±T") + string.Format("{0}", Property));
            }
            // Every comparison below then works on a non-null string, so a missing value compares
            // as "".
            if (text == null) text = "";

            // Contains and Equals are ordinal and case-sensitive, while both regex cases ignore
            // case; Contains and the regex cases need a non-null Operand, and the regex cases also
            // need a valid pattern or the Regex constructor throws.
            switch (Comparison)
            {
                case __xxx__xxxxx_x_xxx____xx._x_x__x____x_x__xxx_xx_x: return text.Contains(Operand);
                case __xxx__xxxxx_x_xxx____xx._x__x__x_xxxxxx_xx_xx___: return !text.Contains(Operand);
                case __xxx__xxxxx_x_xxx____xx.___x_xx_xx__x____x__xx_x:
                    // The pattern is compiled anew on every call, and Multiline lets ^ and $ match
                    // at each line break.
                    var matchRegex = new System.Text.RegularExpressions.Regex(Operand, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
                    return matchRegex.IsMatch(text);
                case __xxx__xxxxx_x_xxx____xx._x_xxx_x__xx__xx_x:
                    var noMatchRegex =  new System.Text.RegularExpressions.Regex(Operand, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
                    return !noMatchRegex.IsMatch(text);
                case __xxx__xxxxx_x_xxx____xx.__xx_x_x_xx_xxx_x_x__x: return text.Equals(Operand);
                case __xxx__xxxxx_x_xxx____xx._xxxx_x_x_xxxx__x__x__x_: return !text.Equals(Operand);
                // CompareTo is culture-sensitive, so ordering follows the current culture rather
                // than char codes; a null Operand sorts before any string, so this case then
                // returns true.
                case __xxx__xxxxx_x_xxx____xx._xxxxxx_x__x_____x_x_: return text.CompareTo(Operand) > 0;
                case __xxx__xxxxx_x_xxx____xx.____x_x_____xx____x____x: return text.CompareTo(Operand) < 0;
                case __xxx__xxxxx_x_xxx____xx._xx_x_xx_xxxx_x_x____x: return text.CompareTo(Operand) >= 0;
                case __xxx__xxxxx_x_xxx____xx.__xxxx_x_____xx_x_x_xxxx: return text.CompareTo(Operand) <= 0;
                default: throw new Exception(Decode("¾\u009C\u0091`fkzx@\u000BTP%+*u3\u0013\u000F\u0003\u0019\u000Béÿ´", "®ÄÇ°¥MtÁz\u0089nsªÑ")+string.Format("{0}", Comparison));
            }
        }

        /// <summary>
        /// Needs a key of at least four chars; the exception texts above come from it, with the
        /// unmatched enum value appended.
        /// </summary>
        static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    } 
}
