/*
 * Combines filter conditions into a binary tree whose leaves are single conditions and whose inner
 * nodes join two evaluatable children with And or Or. Evaluate walks the tree recursively against
 * one brain context and source, and short-circuits like C# && and ||.
 */
using System;
using WelreLio.Core.Model;

namespace WelreLio.Storage.Entities.Filters
{
    public class ConditionGroup : IEvaluatable
    {
        public readonly IEvaluatable Left;
        public readonly IEvaluatable Right;
        public readonly LogicalOperator Logic;

        public ConditionGroup(FieldCondition condition)
        {
            Left = condition;
            Right = null;
            Logic = LogicalOperator.None;
        }

        public ConditionGroup(IEvaluatable left, IEvaluatable right, LogicalOperator logic)
        {
            Left = left;
            Right = right;
            Logic = logic;
        }

        public bool Evaluate(BrainContext context, IAttachmentSource source)
        {
            // A group acts as a plain wrapper only when the operator is None and there is no right
            // side. None with Right set, or any other operator value, reaches the exception below.
            if (Logic == LogicalOperator.None && Right == null)
                return Left.Evaluate(context, source);

            if (Logic == LogicalOperator.And)
                return Left.Evaluate(context, source)
                    && Right.Evaluate(context, source);

            if (Logic == LogicalOperator.Or)
                return Left.Evaluate(context, source)
                    || Right.Evaluate(context, source);

            throw new Exception(Decode("", "Í-ÌùË\u009F"));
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
