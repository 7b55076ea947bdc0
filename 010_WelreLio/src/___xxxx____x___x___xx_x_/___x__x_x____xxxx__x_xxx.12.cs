/*
 * Filters a list of suggestions down to a deduplicated set, and otherwise forwards queries to
 * BrainOperations, scoped by this instance's BrainId. The filter works in two passes. The first
 * pass keeps the first suggestion for each combination of three properties. The second pass drops
 * RenameExisting suggestions whose ID is already covered by a new or duplicate attachment result.
 * The HashSet queries also pass Brain.UserId and a cutoff time, while the callback methods pass
 * only BrainId and an optional ID. A private predicate combines two instance flags with an
 * attachment's ForgottenDateTime and ACType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    public abstract partial class ___x__x_x____xxxx__x_xxx
    {
        /// <summary>
        /// Input order is kept in the result. An empty list returns an empty list, and a null list
        /// throws when the first foreach starts.
        /// </summary>
        public List<WelreLio._xxxxxx__x_xxxxx__xxx__._x__x__xx_____xx_xxx____> _xxx__xx_x_x_x_xx____x_x(List<WelreLio._xxxxxx__x_xxxxx__xxx__._x__x__xx_____xx_xxx____> suggestions)
        {
            var distinctSuggestions = new List<WelreLio._xxxxxx__x_xxxxx__xxx__._x__x__xx_____xx_xxx____>();

            foreach (var suggestion in suggestions)
            {
                // Check if there is already a suggestion with this value that's different from the current one
                var existing = distinctSuggestions.FirstOrDefault(other =>
                other.__x_x_x_x_xxx____xx_____ == suggestion.__x_x_x_x_xxx____xx_____ &&
                other._____x______xxxxxxx__xx_ == suggestion._____x______xxxxxxx__xx_ &&
                other._x_xx__x__x_xx_x_xxx_x_ == suggestion._x_xx__x__x_xx_x_xxx_x_);

                // Only the first suggestion seen for a given combination survives, and later
                // matches are dropped. Each check scans the list built so far.
                if (existing == null)
                {
                    distinctSuggestions.Add(suggestion);
                }
            }

            // Get attachment IDs that need a new rename suggestion. This excludes duplicates, since they are already renamed
            var result = new List<WelreLio._xxxxxx__x_xxxxx__xxx__._x__x__xx_____xx_xxx____>();
            // These IDs come from the already deduplicated list, so a removed duplicate cannot
            // cause a rename to be dropped.
            var newResultIds = distinctSuggestions.Where(other => other.__x_x_x_x_xxx____xx_____ is WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientSearchableEntityKind.NewAttachmentResult or WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientSearchableEntityKind.DuplicateAttachmentResult)
                .Select(other => other._____x______xxxxxxx__xx_)
                .ToList();

            foreach (var suggestion in distinctSuggestions)
            {
                // Every kind other than RenameExisting is kept. For example, [NewAttachmentResult
                // A, RenameExisting A, RenameExisting B] becomes [NewAttachmentResult A,
                // RenameExisting B].
                if (suggestion.__x_x_x_x_xxx____xx_____ != WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ClientSearchableEntityKind.RenameExisting || !newResultIds.Contains(suggestion._____x______xxxxxxx__xx_))
                {
                    result.Add(suggestion);
                }
            }

            return result;
        }

        /// <summary>
        /// These five queries differ only in the BrainOperations method they call. Each passes
        /// BrainId, Brain.UserId and the cutoff unchanged.
        /// </summary>
        public HashSet<Guid> _x_x_x_xx____xx_xx__(DateTime since) { return BrainOperations.______x_x_xxxxx__xxx__(BrainId, Brain.UserId, since); }

        public HashSet<Guid> ____xx___xxx__x_x_xxxx_(DateTime since) { return BrainOperations._x_xx___x_xx_xxx__x_xx_(BrainId, Brain.UserId, since); }

        public HashSet<Guid> _xxxx___________xxx_x_xx(DateTime since) { return BrainOperations._x__x__xx__x_xx__xxxx__x(BrainId, Brain.UserId, since); }

        public HashSet<Guid> __xxxxx_xx_xxxx_xxxx__xx(DateTime since) { return BrainOperations.____x_____x_x_xx__xxx_xx(BrainId, Brain.UserId, since); }

        public HashSet<Guid> _x_x_xxx__x_xx_x______x(DateTime since) { return BrainOperations._xx__xx____x_xxx___xx_xx(BrainId, Brain.UserId, since); }

        /// <summary>
        /// These forward the callback and cancellation source with BrainId, and with the given ID
        /// where there is one. No user ID is passed.
        /// </summary>
        public void _xx__x___xx_x_x__x_xx_xx(Action<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x> callback, CancellationTokenSource cancellationTokenSource) { BrainOperations.__x_x_x__xx_xx__x__x_x_x(BrainId, callback, cancellationTokenSource); }

        public void ____x_x__x__xxxx_x__x(Guid id, Action<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x> callback, CancellationTokenSource cancellationTokenSource) { BrainOperations._____xx__x____xxxxxx___x(BrainId, id, callback, cancellationTokenSource); }

        public void _xxxx_x__x_xxx__xxx_x__(Guid id, Action<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink> callback, CancellationTokenSource cancellationTokenSource) { BrainOperations._xx_x__xx_x_xxx_xx___x(BrainId, id, callback, cancellationTokenSource); }

        public void __xxx_____xxx_xxxxx_x__x(Guid id, Action<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_> callback, CancellationTokenSource cancellationTokenSource) { BrainOperations.____xxx___xx_x_____x__x_(BrainId, id, callback, cancellationTokenSource); }

        public void ___x___xxx_xxx___xxx__x_(Guid id, Action<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.BrainCalendarEvent> callback, CancellationTokenSource cancellationTokenSource) { BrainOperations.___xx_x_xxxx_x___xx_x(BrainId, id, callback, cancellationTokenSource); }

        private bool ms(WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x attachment)
        {
            // If the first flag is false and ForgottenDateTime is set, the result is false
            // regardless of ACType. Otherwise an ACType of 1 is rejected only while the second
            // flag is true.
            if (_x___xxxxxxxxxx_x_xx_xxx || attachment.ForgottenDateTime == null)
            {
                return !_x__xx__x_xxx_xx_xxx___x || attachment.ACType != 1;
            }

            return false;
        }
    }
}
