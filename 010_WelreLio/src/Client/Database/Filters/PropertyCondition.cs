/*
 * Tests one property of a thought or link against a string Value using one operator. Evaluate
 * first reduces the chosen property to text, with a missing value becoming an empty string, and
 * then applies the operator, so every comparison here is textual.
 */
using System;
using System.Text.RegularExpressions;
using WelreLio.Client.Database;
using WelreLio.Sys.Framework.Client;

namespace WelreLio.Client.Database.Filters
{
    public class PropertyCondition : IEvaluatable
    {
        public readonly FilterProperty Property;
        public readonly FilterOperator Operator;
        public readonly string Value;

        public PropertyCondition(FilterProperty property, FilterOperator filterOperator, string value)
        {
            this.Property = property;
            this.Operator = filterOperator;
            this.Value = value;
        }

        public bool Evaluate(BrainContext brain, IAttachmentSource source)
        {
            string text;
            switch (this.Property)
            {
                case FilterProperty.Notes:
                    string notesPath;
                    DateTime modified;
                    // A source that is not a Thought is looked up as a link for its notes.
                    Attachment.SourceKind ownerType = source is Thought ? Attachment.SourceKind.Thought : Attachment.SourceKind.Link;
                    text = brain.GetNotes(source.Id, ownerType, out notesPath, out modified, false);
                    break;
                case FilterProperty.Name:
                    text = source.Name;
                    break;
                case FilterProperty.Label:
                    // Only thoughts have labels, so for a link the text becomes empty.
                    Thought labelled = source as Thought;
                    text = labelled?.Label;
                    break;
                case FilterProperty.IsForgotten:
                    Thought thought = source as Thought;
                    // The text is "True" or "False" from bool.ToString, and a non-thought yields
                    // "False"; because EqualTo is an exact ordinal comparison, Value must be
                    // written as "True" with that casing to match forgotten thoughts.
                    DateTime? forgotten = thought?.ForgottenDateTime;
                    text = forgotten.HasValue.ToString();
                    break;
                default:
                    throw new Exception(DecodeString("ÍñÎÌÚß®¬´÷¸\u008C\u0089\u009F\u009E\"}ig{\u0005", "à,\u009FëÅ5Ù\u001DéÊp\u0083¿") + string.Format("{0}", (object)Property));
            }
            // Null text becomes empty so the operators below can call instance methods on it; as a
            // result, a missing label satisfies DoesNotContain for any non-empty Value.
            if (text == null)
            {
                text = "";
            }
            switch (Operator)
            {
                case FilterOperator.Contains:
                    return text.Contains(Value);
                case FilterOperator.DoesNotContain:
                    return !text.Contains(Value);
                case FilterOperator.Matches:
                    // The pattern is built again on each evaluation and ignores case, and ^ and $
                    // anchor at each line of multi-line notes.
                    Regex matchRegex = new Regex(Value, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    return matchRegex.IsMatch(text);
                case FilterOperator.DoesNotMatch:
                    Regex mismatchRegex = new Regex(Value, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    return !mismatchRegex.IsMatch(text);
                case FilterOperator.EqualTo:
                    return text.Equals(Value);
                case FilterOperator.NotEqualTo:
                    return !text.Equals(Value);
                // Ordering uses culture-sensitive string comparison rather than numbers:
                // "10".CompareTo("9") is negative, so "10" counts as less than "9".
                case FilterOperator.GreaterThan:
                    return text.CompareTo(Value) > 0;
                case FilterOperator.LessThan:
                    return text.CompareTo(Value) < 0;
                case FilterOperator.GreaterThanOrEqual:
                    return text.CompareTo(Value) >= 0;
                case FilterOperator.LessThanOrEqual:
                    return text.CompareTo(Value) <= 0;
                default:
                    throw new Exception(DecodeString("\u00ADnoo{xOOU\u0018Y/(8?B\u0006\0\u0012\u000Cäøüè\u0081", "!U\u0010rÓ\u000C\u001F") + string.Format("{0}", (object)Operator));
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
