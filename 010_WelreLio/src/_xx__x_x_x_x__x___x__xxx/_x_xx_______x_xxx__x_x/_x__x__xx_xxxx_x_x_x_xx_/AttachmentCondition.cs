/*
 * Evaluates one condition against an attachment. Field selects which text to extract, Operator
 * selects how that text is compared with the fixed Value, and the result says whether the
 * attachment matches. The evaluation method first turns the attachment into a string through the
 * provider, its Name, a Label or a HasValue flag. It then treats null as empty and applies a
 * substring, regex, equality or ordering test. All three fields are readonly after construction,
 * so one instance can be evaluated repeatedly, and a Field or Operator value with no matching case
 * throws.
 */
namespace WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._x__x__xx_xxxx_x_x_x_xx_
{
    using System;
    using JetBrains.Annotations;
    using Microsoft.EntityFrameworkCore;
    using WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x;
    using WelreLio._xxxxx_xx____x__xx_x_x_;

    public class AttachmentCondition : IEvaluatable
    {
        public readonly _xx____xx_xxx_x_xx_xxxxx Field;

        public readonly __xxxxx___xxx_x_x__x__x Operator;

        [NotNull]
        public readonly string Value;

        public AttachmentCondition(_xx____xx_xxx_x_xx_xxxxx field, __xxxxx___xxx_x_x__x__x comparison, [NotNull] string value)
        {
            Field = field;
            Operator = comparison;
            Value = value;
        }

        [UsedImplicitly]
        [Pure]
        public bool __x_xx__xxxxxx____x___x_([NotNull] __x_x___x___x__xx_xx_x provider, [NotNull] WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.IAttachmentSource attachment)
        {
            // text may stay null in the label case when the attachment is not of the checked type;
            // the null is turned into an empty string after the switch.
            string text;
            switch (Field)
            {
                case _xx____xx_xxx_x_xx_xxxxx._xxxxx__xxxxxx_x__xx__:
                    // Asks the provider for text by attachment Id. It passes the first kind value
                    // when the attachment is of the type also tested in the later cases and the
                    // second kind value otherwise. Both out results are discarded and the last
                    // argument is false.
                    text = provider.__xx_xxxx_x__xx_xx__x(attachment.Id, attachment is WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x ? WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.Thought : WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.Link, out string _, out DateTime _, false);
                    break;

                case _xx____xx_xxx_x_xx_xxxxx._xxxxx____x_x__x____x_x_:
                    text = attachment.Name;
                    break;

                case _xx____xx_xxx_x_xx_xxxxx.___x__xx__xx_x__xxx___x:

                    // Attachments of another type yield null, which later compares as "": a
                    // substring test for "x" then fails, while an equality test against ""
                    // succeeds.
                    var thought = attachment as WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x;
                    text = thought != null ? thought.Label : null;
                    break;

                case _xx____xx_xxx_x_xx_xxxxx._x_x__x___x___x__xx____x:

                    var forgottenThought = attachment as WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x;
                    // Produces "True" or "False" through bool.ToString, so an equality Value must
                    // use that capitalization; an attachment of another type gives "False".
                    text = (forgottenThought == null ? (DateTime?)null : forgottenThought.ForgottenDateTime).HasValue.ToString();
                    break;

                default:

                    // A Field value outside the four handled cases ends evaluation with a general
                    // Exception whose message ends with the field's name.
                    throw new Exception(string.Concat(Decode("µ\u0089\u0086\u0094\u0092`gw}\0AGPP'j%!/\u0003M", "\u0015ðpj\u009F¾¡"), $"{Field}"));
            }

            // Null becomes "", so every operator below works on a non-null string.
            var comparedText = text ?? "";
            switch (Operator)
            {
                case __xxxxx___xxx_x_x__x__x.__xxxxx_x_____xx__x:

                    // Contains is ordinal and case-sensitive: "Report" does not contain "report".
                    // An empty Value matches every text.
                    return comparedText.Contains(Value);
                case __xxxxx___xxx_x_x__x__x._xxxxxx_x_xx_____x__x___:
                    return !comparedText.Contains(Value);

                case __xxxxx___xxx_x_x__x__x._xx__xxxx_x_xx__x_xx__x:

                    // The regex is rebuilt on every evaluation, case-insensitive and multiline so
                    // ^ and $ also match at line breaks. An invalid pattern in Value throws
                    // ArgumentException here rather than at construction.
                    var regex = new System.Text.RegularExpressions.Regex(Value, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
                    return regex.IsMatch(comparedText);
                case __xxxxx___xxx_x_x__x__x.__x__x______xx_xx_xxxx__:

                    var excludingRegex = new System.Text.RegularExpressions.Regex(Value, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
                    return !excludingRegex.IsMatch(comparedText);
                case __xxxxx___xxx_x_x__x__x._x_x_xxx_xx___xx_xxxx_x:
                    // Equals is ordinal and case-sensitive, unlike the two regex cases.
                    return comparedText.Equals(Value);
                case __xxxxx___xxx_x_x__x__x._x__x__xxx____x__x_x____:
                    return !comparedText.Equals(Value);
                case __xxxxx___xxx_x_x__x__x.______x_xxxxx__x__x_xx_:
                    // CompareTo(string) follows the current culture's ordering rules rather than
                    // ordinal order. For text "b" and Value "a" the result is positive, so this
                    // case returns true.
                    return comparedText.CompareTo(Value) > 0;
                case __xxxxx___xxx_x_x__x__x.__x__xx______x__x_x_xxxx:
                    return comparedText.CompareTo(Value) < 0;
                case __xxxxx___xxx_x_x__x__x.___xx________x_x__xxx_xx:
                    return comparedText.CompareTo(Value) >= 0;
                case __xxxxx___xxx_x_x__x__x.__xxxxxxxxxx_xx__xxx_xx:
                    return comparedText.CompareTo(Value) <= 0;
                default:
                    // An Operator value outside the ten handled cases throws in the same way, with
                    // the operator's name at the end of the message.
                    throw new Exception(string.Concat(Decode("R`}}MN]][f+=>\u000E\rP\u0018\u000EàþòîÎÚ\u008F", "b8f{"), $"{Operator}"));
            }
        }

        /// <summary>
        /// Applies the same transform as in the entity classes, XORing each char with (seed + 7 *
        /// i) mod 255, where seed is the sum of the first four key characters.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
