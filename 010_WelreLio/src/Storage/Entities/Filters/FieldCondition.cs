/*
 * Tests one field of a thought or link against a string operand. It first reads the field as text,
 * turning null into an empty string, and then applies the chosen operator. Notes come through the
 * brain context, while Name, Label and Forgotten come from the source itself.
 */
using WelreLio.Core.Model;

namespace WelreLio.Storage.Entities.Filters
{
    public class FieldCondition : IEvaluatable
    {
        public readonly FilterField Field;
        public readonly FilterOperator Operator;
        public readonly string Operand;

        public FieldCondition(FilterField field, FilterOperator op, string operand)
        {
            Field = field;
            Operator = op;
            Operand = operand;
        }

        public bool Evaluate(BrainContext context, IAttachmentSource source)
        {
            // Label exists only on thoughts, so a link yields null and then empty text. Forgotten
            // becomes the bool text "True" or "False", so IsEqual with operand "True" matches
            // forgotten thoughts.
            string text = Field switch
            {
                FilterField.Notes => context.GetNotes(source.Id, source is Thought ? Attachment.SourceKind.Thought : Attachment.SourceKind.Link, out string _, out System.DateTime _, false),
                FilterField.Name => source.Name,
                FilterField.Label => (source as Thought)?.Label,
                FilterField.Forgotten => ((source as Thought)?.ForgottenDateTime != null).ToString(),
                _ => throw new System.Exception(string.Concat(Decode("ÕéæôòÇÆÔÜ\u009F\u00A0¤±·\u0086É\u0084\u008E\u008Ec-", ""), $"{Field}")),
            };
            if (text == null)
                text = "";

            // Contains and IsEqual compare ordinally and are case-sensitive, while the regex
            // operators ignore case and build a new Regex on every call. Ordering uses
            // string.CompareTo, which is culture-sensitive, so text "b" against operand "a" makes
            // GreaterThan true.
            return Operator switch
            {
                FilterOperator.Contains => text.Contains(Operand),
                FilterOperator.NotContains => !text.Contains(Operand),
                FilterOperator.Matches => new System.Text.RegularExpressions.Regex(Operand, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline).IsMatch(text),
                FilterOperator.NotMatches => !new System.Text.RegularExpressions.Regex(Operand, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline).IsMatch(text),
                FilterOperator.IsEqual => text.Equals(Operand),
                FilterOperator.IsNotEqual => !text.Equals(Operand),
                FilterOperator.GreaterThan => text.CompareTo(Operand) > 0,
                FilterOperator.LessThan => text.CompareTo(Operand) < 0,
                FilterOperator.GreaterThanOrEqual => text.CompareTo(Operand) >= 0,
                FilterOperator.LessThanOrEqual => text.CompareTo(Operand) <= 0,
                _ => throw new System.Exception(string.Concat(Decode("", "\u001Bq\u009F14\u0015%"), $"{Operator}")),
            };
        }

        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
