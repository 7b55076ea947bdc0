/*
 * One node of a boolean tree for dynamic content: either a leaf that wraps a single Expression, or
 * an And/Or node that joins two evaluatables, which may themselves be conditions. Evaluate
 * recurses down the tree with the same context and source.
 */
using System;
using WelreLio.Core.Model;

namespace WelreLio.Client.Model.DynamicContent
{
    public class Condition : IEvaluatable
    {
        public readonly IEvaluatable Left;
        public readonly IEvaluatable Right;
        public readonly LogicalOp    LogicalOp;

        public Condition(Expression expression)
        {
            Left              = expression;
            Right             = null;
            LogicalOp = LogicalOp.Undefined;
        }

        public Condition(IEvaluatable left, IEvaluatable right, LogicalOp logicalOp)
        {
            Left      = left;
            Right     = right;
            LogicalOp = logicalOp;
        }

        public bool Evaluate(BrainContext context, IAttachmentSource src)
        {
            // This is the leaf form built by the one-argument constructor. A two-sided node whose
            // operator is neither And nor Or falls through to the throw.
            if (LogicalOp == LogicalOp.Undefined && Right == null)
            {
                return Left.Evaluate(context, src);
            }
            else if (LogicalOp == LogicalOp.And)
            {
                // && and || short-circuit, so Right is not evaluated when Left already decides the
                // result, for example when Left is false under And.
                return Left.Evaluate(context, src) && Right.Evaluate(context, src);
            }
            else if (LogicalOp == LogicalOp.Or)
            {
                return Left.Evaluate(context, src) || Right.Evaluate(context, src);
            }

            throw new Exception($"Invalid condition");
        }
    }
}
