/*
 * Tests one field of a thought or link against a target string. Evaluate first reads the chosen
 * field from the source: the notes text through the brain context, the name, the thought's label,
 * or whether the thought has a forgotten time. A missing value becomes an empty string. The chosen
 * operator then compares that text with Target, and Evaluate throws on any field or operator it
 * does not handle.
 */
using System;
using System.Text.RegularExpressions;
using WelreLio.Core.Model;

namespace WelreLio.Client.Model.DynamicContent
{
    using Core = global::WelreLio.Core; // WelreLio.Client.Core hides the core's namespace here

    public class Expression : IEvaluatable
    {
        public readonly Field      Field;
        public readonly FieldOperator FieldOperator;
        public readonly string        Target;

        public Expression(Field field, FieldOperator fieldOperator, string target)
        {
            Field      = field;
            FieldOperator = fieldOperator;
            Target     = target;
        }

        public bool Evaluate(BrainContext context, IAttachmentSource src)
        {
            string fieldText;

            switch (Field)
            {
                case Field.Notes:
                    // Passes the source kind so the notes are looked up for either a thought or a
                    // link. The two out values are discarded, and only the returned text is used.
                    fieldText = context.GetMarkdownForNotes(
                        src.Id
                      , src is Core.Model.Thought
                            ? Attachment.SourceKind.Thought
                            : Attachment.SourceKind.Link
                      , out _
                      , out _
                      , false);
                    break;
                case Field.Name:
                    fieldText = src.Name;
                    break;
                case Field.Label:
                    // A link has no label, so the as-cast yields null, which the check below turns
                    // into an empty string.
                    fieldText = (src as Core.Model.Thought)?.Label;
                    break;
                case Field.IsForgotten:
                    // Produces the text "True" or "False". For a link the null-propagation gives a
                    // null DateTime?, so HasValue is false. Equals therefore needs a Target of
                    // exactly "True" or "False", in that casing.
                    fieldText = ((src as Core.Model.Thought)?.ForgottenDateTime).HasValue.ToString();
                    break;
                default:
                    throw new Exception($"Unhandled field type {Field}");
            }

            if (fieldText == null)
            {
                fieldText = "";
            }

            switch (FieldOperator)
            {
                case FieldOperator.Contains:
                    // Contains and Equals are ordinal and case-sensitive, unlike the regex cases
                    // below.
                    return fieldText.Contains(Target);
                case FieldOperator.DoesNotContain:
                    return !fieldText.Contains(Target);
                case FieldOperator.ContainsRegEx:
                    // A new Regex is built on every call. Multiline lets ^ and $ match at each
                    // line of multi-line notes, and IgnoreCase ignores letter case. A Target that
                    // is not a valid pattern throws ArgumentException here.
                    Regex r1 = new Regex(Target, RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    return r1.IsMatch(fieldText);
                case FieldOperator.DoesNotContainRegEx:
                    Regex r2 = new Regex(Target, RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    return !r2.IsMatch(fieldText);
                case FieldOperator.Equals:
                    return fieldText.Equals(Target);
                case FieldOperator.NotEquals:
                    return !fieldText.Equals(Target);
                case FieldOperator.GreaterThan:
                    // string.CompareTo orders culture-sensitive text, not numbers: "10" is less
                    // than "9" because '1' sorts before '9'.
                    return fieldText.CompareTo(Target) > 0;
                case FieldOperator.LessThan:
                    return fieldText.CompareTo(Target) < 0;
                case FieldOperator.GreaterThanOrEquals:
                    return fieldText.CompareTo(Target) >= 0;
                case FieldOperator.LessThanOrEquals:
                    return fieldText.CompareTo(Target) <= 0;
                default:
                    throw new Exception($"Unhandled field operator {FieldOperator}");
            }
        }
    }
}
