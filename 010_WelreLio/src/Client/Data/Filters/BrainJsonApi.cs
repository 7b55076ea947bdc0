/*
 * Filters that decide whether a thought or link from a BrainStore passes a condition.
 * AttributeFilter reads one string from the source by FilterField and compares it with a fixed
 * Value by ValueOperator. CombinedFilter wraps one filter or joins two IEvaluatable filters with
 * And or Or. Filters therefore nest into trees that are evaluated depth first against the same
 * store and source.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text.RegularExpressions;
using WelreLio.Client.Data;
using qq = WelreLio.Core.Model;

namespace WelreLio.Client.Data.Filters
{
    public class AttributeFilter : IEvaluatable
    {
        public readonly FilterField Field;
        public readonly ValueOperator Operator;
        public readonly string Value;

        public AttributeFilter(
            FilterField field,
            ValueOperator op,
            string value
            )
        {
            Field = field;
            Operator = op;
            Value = value;
        }

        /// <summary>
        /// Works in two steps: it picks the string for Field, then applies Operator to it, so each
        /// field works with each operator.
        /// </summary>
        public bool Evaluate(BrainStore store, qq.IAttachmentSource source)
        {
            string attribVal;
            switch (Field)
            {
                case FilterField.TypeName:
                    string type;
                    DateTime timeStamp;
                    // The attribute's type and timestamp come back through the out parameters, but
                    // only the value is used; a source that is a Link is looked up as a Link, and
                    // any other source as a Thought.
                    attribVal = store.GetAttributeValue(source.Id,
                        source is qq.Link ?
                        qq.Attachment.SourceKind.Link :
                        qq.Attachment.SourceKind.Thought,
                        out type, out timeStamp);
                    break;
                case FilterField.Name:
                    attribVal = source.Name;
                    break;
                case FilterField.Label:
                    // Only links have labels, so a thought yields null here and then compares as
                    // an empty string.
                    attribVal = (source as qq.Link)?.Label;
                    break;
                case FilterField.IsForgotten:
                    // For a thought the conditional access gives null, null != null is false, and
                    // the value becomes False; a link counts as forgotten once ForgottenDateTime
                    // is set.
                    attribVal = (source as qq.Link)?.ForgottenDateTime != null ? bool.TrueString : bool.FalseString;
                    break;
                default:
                    throw new Exception(
                        DecodeString("QezxNCBPXc,8=3\u0002M\0\u0002òì°", "nDM\u0004BT9Õ") +
                        string.Format("{0}", Field)
                        );
            }

            // Maps a missing value to empty so the operators below never call a method on null;
            // for example, Contains with Value "x" on a thought's label gives false.
            if (attribVal == null)
            {
                attribVal = "";
            }

            switch (Operator)
            {
                case ValueOperator.Contains:
                    // Contains and Equals compare ordinally and case-sensitively, while the regex
                    // operators ignore case.
                    return attribVal.Contains(Value);
                case ValueOperator.NotContains:
                    return !attribVal.Contains(Value);
                case ValueOperator.Matches:
                    // A new Regex is built on each call; a Value that is not a valid pattern
                    // throws ArgumentException here.
                    Regex regex = new Regex(Value, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    return regex.IsMatch(attribVal);
                case ValueOperator.NotMatches:
                    Regex _negRegex = new Regex(Value, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    return !_negRegex.IsMatch(attribVal);

                case ValueOperator.IsEqual:
                    return attribVal.Equals(Value);
                case ValueOperator.IsNotEqual:
                    return !attribVal.Equals(Value);
                case ValueOperator.GreaterThan:
                    // CompareTo orders by the current culture, not by number, so "10" is less than
                    // "9".
                    return attribVal.CompareTo(Value) > 0;
                case ValueOperator.LessThan:
                    return attribVal.CompareTo(Value) < 0;
                case ValueOperator.GreaterThanOrEqual:
                    return attribVal.CompareTo(Value) >= 0;
                case ValueOperator.LessThanOrEqual:
                    return attribVal.CompareTo(Value) <= 0;

                default:
                    throw new Exception(
                        DecodeString("ÃóÌÊÜÝ¬¢ªõº\u008A\u008F\u009D\u009C h~pnB^^J\u001F", "áÞ§.\u0019æi3ès") +
                        string.Format("{0}", Operator)
                        );
            }
        }

        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

    }



    public class CombinedFilter : IEvaluatable
    {
        public readonly IEvaluatable First;
        public readonly IEvaluatable Second;
        public readonly FilterCombinator Combinator;

        public CombinedFilter(
            AttributeFilter filter
            )
        {
            First = filter;
            Second = null;
            Combinator = FilterCombinator.Single;
        }

        public CombinedFilter(
            IEvaluatable first,
            IEvaluatable second,
            FilterCombinator combinator
            )
        {
            First = first;
            Second = second;
            Combinator = combinator;
        }

        public bool Evaluate(BrainStore store, qq.IAttachmentSource source)
        {
            // Single is only valid with no Second. And and Or short-circuit, so Second runs only
            // when First alone does not settle the result. Any other combination reaches the
            // throw.
            if (Combinator == FilterCombinator.Single && Second == null)
            {
                return First.Evaluate(store, source);
            }
            else if (Combinator == FilterCombinator.And)
            {
                return First.Evaluate(store, source) &&
                    Second.Evaluate(store, source);
            }
            else if (Combinator == FilterCombinator.Or)
            {
                return First.Evaluate(store, source) ||
                    Second.Evaluate(store, source);
            }
            throw new Exception(DecodeString("\u001E0\u0013\r\u001F\u0013å¨ìùóÀÂÆÐ¯©", "^\u0095@#Ì=Î\u0014\u0015Ð¡òÕÙÑh"));
        }

        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

    }

}
