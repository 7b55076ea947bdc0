/*
 * Combines filter conditions into a binary tree, and Evaluate walks that tree recursively against
 * one thought or link in a brain. A leaf wraps a single PropertyCondition with no junction, and
 * inner nodes join two IEvaluatable children with And or Or.
 */
using System;
using WelreLio.Client.Database;
using WelreLio.Sys.Framework.Client;

namespace WelreLio.Client.Database.Filters
{
    public class CompositeCondition : IEvaluatable
    {
        public readonly IEvaluatable Left;
        public readonly IEvaluatable Right;
        public readonly ConditionJunction Junction;

        public CompositeCondition(PropertyCondition condition)
        {
            this.Left = condition;
            this.Right = null;
            this.Junction = ConditionJunction.None;
        }

        public CompositeCondition(IEvaluatable left, IEvaluatable right, ConditionJunction junction)
        {
            this.Left = left;
            this.Right = right;
            this.Junction = junction;
        }

        /// <summary>
        /// And and Or short-circuit, so Right is skipped whenever Left alone decides: with Or and
        /// Left true, Right is never called. A None junction with a non-null Right, or any other
        /// junction value, reaches the exception.
        /// </summary>
        public bool Evaluate(BrainContext brain, IAttachmentSource source)
        {
            if (this.Junction == ConditionJunction.None && this.Right == null)
            {
                return Left.Evaluate(brain, source);
            }
            if (this.Junction == ConditionJunction.And)
            {
                return Left.Evaluate(brain, source) && this.Right.Evaluate(brain, source);
            }
            if (this.Junction == ConditionJunction.Or)
            {
                return Left.Evaluate(brain, source) || this.Right.Evaluate(brain, source);
            }
            throw new Exception(DecodeString("ÊäçùóÏÉ\u0094Ø\u00AD§´¾ª\u008C\u0083\u009D", "w0\u0019ÂÄ¨\u007F/X"));
        }

        /// <summary>
        /// Uses the same decoding as the other classes: a seed from four key characters, then a
        /// per-index XOR.
        /// </summary>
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
