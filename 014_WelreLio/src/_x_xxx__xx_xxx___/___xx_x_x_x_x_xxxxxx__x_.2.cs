/*
 * Exposes session-gated operations for reading and adding ideas and fragments. Every public method
 * first tests a boolean flag on the session (or on the session held by a context) and returns the
 * library's no-access failure result when it is false, without opening a connection. Otherwise it
 * opens a disposable connection from that session, makes one or more calls on it, and wraps the
 * outcome in a success or error result. The idea-adding method also splits the input text into
 * fragments, rewrites each one, and adds them one at a time through a private helper.
 */
namespace WelreLio._x_xxx__xx_xxx___
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using CoreStorage;
    using _xxx_x_x_xxx_xxxxxxxx_x_;
    using ServiceResults;

    public partial class ___xx_x_x_x_x_xxxxxx__x_
    {
        /// <summary>
        /// The check happens outside the try block, so only the connection and query steps are
        /// caught. All work runs synchronously on the caller's thread, and Task.FromResult only
        /// wraps the finished result.
        /// </summary>
        public Task<_xx_xx_______xx___xx_x__> _xx__x__x_xxxxx_xxx_xx(__x_x___x_xx__xxx__x_ archonSession, Guid brainId, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ fragmentKind, string text)
        {
            if (!_x____xxx__xx__x_xxxxxx_(archonSession, brainId, fragmentKind))
            {
                return Task.FromResult<_xx_xx_______xx___xx_x__>(ServiceResultBase<_xx_xx_______xx___xx_x__>._xxx_x_xx_xx_x_xx_x___x());
            }

            // This empty list is replaced by the query's list when the call succeeds.
            var fragmentsResult = new List<_x___x___x_xxxx__xxxx__>();

            try
            {
                // Because the using declaration is scoped to the try block, the connection is
                // disposed before the catch block runs.
                using var connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(archonSession);
                fragmentsResult = connection._x_x___xx__x__x_xx____x_(brainId, text);
            }
            catch (Exception ex)
            {
                // The logged message is the helper's string followed by the full exception text.
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x
                (_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("ÇâúÔè×ËÒÐÒ££\u00A0¨\u00A0\u0090¾\u0096\u0093c-qcAL@CW*\"iz", "") + ex));
                return Task.FromResult<_xx_xx_______xx___xx_x__>(ServiceResultBase<_xx_xx_______xx___xx_x__>.CreateError(new List<string> { ex.Data.ToString() }));
            }

            return Task.FromResult<_xx_xx_______xx___xx_x__>(_xx_xx_______xx___xx_x__.____x_x__x_x_xx_x__x__xx(fragmentsResult));
        }

        /// <summary>
        ///     Gets the thought as a string.
        /// </summary>
        /// <param name="archonSession">The Archon session.</param>
        /// <param name="ideaId">The idea identifier.</param>
        /// <param name="knowledgeDate">The knowledge date.</param>
        /// <returns></returns>
        public _x_xxx_x_x__xxx_x_xx____<string> ___xxxx___xxx_xx___x__xx(__x_x___x_xx__xxx__x_ archonSession,
            Guid ideaId,
            DateTime knowledgeDate)
        {
            // A false flag returns the failure result before any connection is opened.
            if (!archonSession._x__x_x_x___x_x_xx_xx_xx)
            {
                return ServiceResultBase<_x_xxx_x_x__xxx_x_xx____<string>>._xxx_x_xx_xx_x_xx_x___x();
            }

            using var connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(archonSession);
            var thoughtText = connection._x_xxxxx_x_x__x_x_____(ideaId, knowledgeDate);
            // A null result counts as not found and produces the coded error below. An empty
            // string still counts as success.
            if (thoughtText != null)
            {
                return _x_xxx_x_x__xxx_x_xx____<string>._xx_xxx_x_xx_x__x____x_(thoughtText);
            }

            return ServiceResultBase<_x_xxx_x_x__xxx_x_xx____<string>>.CreateError(_xx_xxxxx_____xx_xx_xx__._xx__xxx_x_xxxxx_xx_x___, ___x_xx_x___x_x___xx_xx_("%\u001D\r\u00A0ááàòÇ", "Ý*\nYïy"));
        }

        /// <summary>
        ///     Gets the state observation date of an idea.
        /// </summary>
        /// <param name="archonSession">The Archon session.</param>
        /// <param name="ideaId">Welrelio fragment identifier.</param>
        /// <returns>A success with the observation date or a failure.</returns>
        public _x_xxx_x_x__xxx_x_xx____<DateTime?> _x_xx_xx____xxxxxx_xx_xx(__x_x___x_xx__xxx__x_ archonSession,
            Guid ideaId)
        {
            if (!archonSession._x__x_x_x___x_x_xx_xx_xx)
            {
                return ServiceResultBase<_x_xxx_x_x__xxx_x_xx____<DateTime?>>._xxx_x_xx_xx_x_xx_x___x();
            }

            using var connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(archonSession);
            // Unlike the string getter, a null date is wrapped as a success here, so callers must
            // handle a successful null.
            return _x_xxx_x_x__xxx_x_xx____<DateTime?>._xx_xxx_x_xx_x__x____x_(connection.__x___xxx_x_xx_x_x___xx_(ideaId));
        }
        
        /// <summary>
        /// Gets the idea.
        /// </summary>
        /// <param name="archonSession">The Archon session.</param>
        /// <param name="ideaId">The idea identifier.</param>
        /// <returns></returns>
        public __x_x_xx_x_x__x_xxxx_x_x _x_xxx_xx__x_x_x____xx_(__x_x___x_xx__xxx__x_ archonSession,
            Guid ideaId)
        {
            if (!archonSession._x__x_x_x___x_x_xx_xx_xx)
            {
                return ServiceResultBase<__x_x_xx_x_x__x_xxxx_x_x>._xxx_x_xx_xx_x_xx_x___x();
            }

            using var connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(archonSession);
            // The private helper receives the open connection, which is disposed as soon as this
            // method returns.
            return ___x_x__xx__xxx______x(archonSession, connection, ideaId);
        }

        /// <summary>
        ///     Adds one or more ideas from the given text.
        /// </summary>
        /// <param name="archonContext">The Archon context.</param>
        /// <param name="ideaText">The idea text.</param>
        /// <param name="ideaType">The idea type.</param>
        /// <param name="ideaOrigin">The idea origin.</param>
        /// <param name="relatedIdeaId">The related idea identifier.</param>
        /// <param name="neuronClusterId">Neuron cluster id.</param>
        /// <param name="transformText">If set to <c>true</c> the text of each fragment is transformed before it is added.</param>
        /// <param name="splitIntoFragments">
        ///     If set to <c>true</c> the text is split into several fragments, each of which is added as an idea.
        /// </param>
        /// <returns>
        ///     The added ideas or the errors.
        /// </returns>
        public __x__xxx__xx_x___xx___xx _xx__x_x_x_x___x_x__xx__(___x_____x_xxxx__xxxxxxx archonContext,
            string ideaText,
            __x_xx____x_xx__x_xx_ ideaType,
            __x_xx_____x___xx_x____x ideaOrigin,
            Guid? relatedIdeaId,
            Guid? neuronClusterId,
            bool transformText,
            bool splitIntoFragments)
        {

            // Validate
            if (string.IsNullOrWhiteSpace(ideaText))
            {
                // Text validation runs before the session check, so blank input gets this error
                // even when the flag is false.
                return ServiceResultBase<__x__xxx__xx_x___xx___xx>.CreateError(_xx_xxxxx_____xx_xx_xx__._xx__xxx_x_xxxxx_xx_x___, _xx___x_xx__x__xx_xxxxx_._x__x_x__x__x_xxxx_x_x(
                    ___x_xx_x___x_x___xx_xx_("2\u000C÷ãá´õÀÀÃÚ¬\u0085³´\u0085µ\u008B\u0084\u0089myw}", "\u000EÄÌ×¿ºÝ®ä\u0091·"), 0, false));
            }

            if (!archonContext.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return ServiceResultBase<__x__xxx__xx_x___xx___xx>._xxx_x_xx_xx_x_xx_x___x();
            }

            // do execution

            var addedThoughts = new List<___xxxxx_x_xx___xx__xx_>();

            // Collects the errors of every fragment whose add fails. These errors are returned
            // only if no fragment succeeds.
            var filters = new List<string>();
            string[] fragmentTexts;
            if (splitIntoFragments)
            {
                // Example: "a|x; b" splits into "a|x" and " b", and each piece is then handled on
                // its own.
                fragmentTexts = ideaText.Split(';');
            }
            else
            {
                fragmentTexts = new[] { ideaText };
            }

            foreach (var fragmentText in fragmentTexts)
            {
                if (string.IsNullOrWhiteSpace(fragmentText))
                {
                    continue;
                }

                string[] parts;
                if (splitIntoFragments)
                {
                    // Example: "a|x" gives text "a" and label "x", while "a|b|c" gives label "b"
                    // and ignores "c". With empty entries removed, "|x" yields one part, so the
                    // text falls back to the whole trimmed "|x" with no label.
                    parts = fragmentText.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    parts = new[] { fragmentText };
                }

                string text, label;
                if (parts.Length > 1)
                {
                    text = parts[0].Trim();
                    label = parts[1].Trim();
                }
                else
                {
                    text = fragmentText.Trim();
                    label = null;
                }

                // Reached when the first part is only whitespace, for example " |x", which leaves
                // an empty text. That fragment is skipped.
                if (text.Length == 0)
                {
                    continue;
                }

                // Removes exactly one leading character and puts the helper's string in front.
                // Only the remainder is transformed, never the new prefix.
                if (text.StartsWith(___x_xx_x___x_x___xx_xx_("%", "\u0013S-u]\u0087%é")))
                {
                    // Remove the modifier tag
                    text = ___x_xx_x___x_x___xx_xx_("\u001C", "¸J½oÙºÑÕã") +
                                 (transformText ? __x_xxxxx__xxx__x_____.__xx__x_xx_x___xx_x(text.Substring(1).Trim()) : text.Substring(1).Trim());
                }
                else if (transformText)
                {
                    text = __x_xxxxx__xxx__x_____.__xx__x_xx_x___xx_x(text);
                }

                // Applies only when a non-empty related id is given. The starts-with test is
                // checked first, so a text matching both tests only gets the prepend branch.
                if (relatedIdeaId.HasValue && relatedIdeaId.GetValueOrDefault() != Guid.Empty)
                {
                    if (text.StartsWith(___x_xx_x___x_x___xx_xx_("e", "")))
                    {
                        // Reloads the related idea through the public getter for each matching
                        // fragment. Each reload opens its own connection and rechecks the session
                        // flag.
                        var relatedIdea = _x_xxx_xx__x_x_x____xx_(archonContext.__x_xx_x__xxxxxx_xxx_xx, relatedIdeaId.Value);
                        var relatedThought = relatedIdea.Thought;
                        text = relatedThought._xxx___x_x___x__x_xxxx_x + ___x_xx_x___x_x___xx_xx_("/*", "l\\ÓfÅk\u0013:¬&\tãÎò") + text.Substring(1).Trim();
                    }
                    else if (text.EndsWith(___x_xx_x___x_x___xx_xx_("6", "\nÑ3\u000B\u0091Z\u009AÀ*")))
                    {
                        var relatedIdea = _x_xxx_xx__x_x_x____xx_(archonContext.__x_xx_x__xxxxxx_xxx_xx, relatedIdeaId.Value);
                        var relatedThought = relatedIdea.Thought;
                        // Drops the last character of the text and appends the helper's separator
                        // and the related idea's text.
                        text = text.Substring(0, text.Length - 1).Trim() + ___x_xx_x___x_x___xx_xx_("äï", "ZÙ\u0097ü\u0011,$]ÍÕ¶") +
                                     relatedThought._xxx___x_x___x__x_xxxx_x;
                    }
                }

                // This second helper runs on every fragment after all the prefix, suffix and
                // transform rewriting.
                text = __x_xxxxx__xxx__x_____._x_xx_xx_x__x_xx____x(text);
                __x_x_xx_x_x__x_xxxx_x_x addResult;
                // Each fragment is added on its own, so a failure is recorded and the loop carries
                // on with the next fragment.
                addResult =
                    ___x_xxx__xx_xxxx(archonContext, text, label, ideaType, ideaOrigin, relatedIdeaId, neuronClusterId);
                if (addResult.Succeeded())
                {
                    addedThoughts.Add(addResult.Thought);
                }
                else
                {
                    filters.AddRange(addResult.Errors);
                }
            }

            // Any single success returns only the added thoughts, and the errors of failed
            // fragments are dropped. If every fragment was skipped, for example with input ";;",
            // the error result below carries an empty list.
            if (addedThoughts.Count != 0)
            {
                // Return all the added ideas
                return __x__xxx__xx_x___xx___xx._x____x_x_xxxx____xxx_x_(addedThoughts);
            }
            // Some of the filter didn't pass
            return ServiceResultBase<__x__xxx__xx_x___xx___xx>.CreateError(filters);
        }

        public __x_xx___x__x____x_x___ _x__x____x_x_xx_x_xx___(___x_____x_xxxx__xxxxxxx archonContext,
            Guid brainId,
            List<Guid> ideaIds, 
            __x_xx____x_xx__x_xx_ ideaType)
        {

            // Only the session flag is checked here. The id list goes unchecked to the private
            // helper.
            if (!archonContext.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return ServiceResultBase<__x_xx___x__x____x_x___>._xxx_x_xx_xx_x_xx_x___x();
            }

            return _xxx_x___xxxxx_x_xx_x__(archonContext, brainId, ideaIds, ideaType);
        }
    }
}
