/*
 * Pairs a token with its source token, its text and a value, all in readonly fields the
 * constructor assigns unchanged.
 */
using Ixlerio.Tokens;

namespace Ixlerio.Lang {
    public class ObtainedToken {
        public readonly Token Token;
        public readonly Token SourceToken;
        public readonly object Value;
        public readonly string Content;

        /// <summary>
        /// Takes content before value, the reverse of the field order, so callers must pass them in
        /// this order.
        /// </summary>
        public ObtainedToken(Token token, Token sourceToken, string content, object value) {
            Token = token;
            SourceToken = sourceToken;
            Content = content;
            Value = value;
        }
    }
}
