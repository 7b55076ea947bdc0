/*
 * Combines evaluatables into a tree so that conditions can nest: each node holds Left, an optional
 * Right and an operator, and evaluation recurses into the children with the same brain and source.
 * A leaf wraps one PropertyEvaluatable with the operator that the single-argument constructor
 * sets.
 */
using System;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.____xx_x__xx_xxx__xxxxx
{
    public class CompoundEvaluatable : IEvaluatable
    {
        /// <summary>
        /// For nesting evaluatables 
        /// </summary>
        public readonly IEvaluatable Left; 
        public readonly IEvaluatable Right;
        public readonly __xx__x__xxx_xx__x_x_x Operator;

        /// <summary>
        /// Leaf form: Right is null and the operator is the one that passes Left's result through
        /// unchanged.
        /// </summary>
        public CompoundEvaluatable(PropertyEvaluatable evaluatable)
        {
            Left = evaluatable;
            Right = null;
            Operator = __xx__x__xxx_xx__x_x_x._x__xx___x__x_xxxxx___xx;
        }
        public CompoundEvaluatable(IEvaluatable left, IEvaluatable right, __xx__x__xxx_xx__x_x_x op) 
        { 
            Left = left; 
            Right = right;
            Operator = op;
        }
        /// <summary>
        /// Evaluate this property of the thought
        /// </summary>
        /// <param name="brain">Brain</param> 
        /// <param name="source">Source</param>
        public bool _xx_x__x___x__x_x_xxx_x(_x__xx_______xx____xx_x brain, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.IAttachmentSource source)
        {
            // Pass-through applies only while Right is null, so a node built with that operator
            // and a non-null Right reaches the throw. The next two operators combine with && and
            // || and short-circuit: with Left false under &&, Right is never evaluated, and Right
            // must be non-null whenever Left does not decide the result.
            if (Operator == __xx__x__xxx_xx__x_x_x._x__xx___x__x_xxxxx___xx && Right == null) return Left._xx_x__x___x__x_x_xxx_x(
                brain, source);
            if (Operator == __xx__x__xxx_xx__x_x_x.___x_______xxx_____xx) return Left._xx_x__x___x__x_x_xxx_x(brain, source) && Right._xx_x__x___x__x_x_xxx_x(brain, source);
            if (Operator == __xx__x__xxx_xx__x_x_x._x____xx_xx__xx_xxx___x_) return Left._xx_x__x___x__x_x_xxx_x(brain, source) || Right._xx_x__x___x__x_x_xxx_x(brain, source);
            throw new Exception(Decode("´­Êå²Ýpÿ«", "¯Ï')§6Ñïfí"));
        }

        /// <summary>
        /// Needs a key of at least four chars; here it only produces the exception text.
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
