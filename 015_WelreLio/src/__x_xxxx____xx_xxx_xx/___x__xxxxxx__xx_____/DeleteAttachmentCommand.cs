/*
 * Registers "Attachment.DeleteAttachment": its two strings come from one text key chosen by item
 * count. Execution picks a list of items and a worker object, deletes through it, then updates
 * dependent state. One item is deleted synchronously and shows a message when the result check
 * returns true. Several items are deleted on a background task that pushes status objects and
 * progress to a connection. Execute does not wait for that task, so the steps after the delete
 * call can run before a multi-item delete finishes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____
{
    [___xx__xxxxx_xxxx_x___xx("Attachment.DeleteAttachment")]
    public class DeleteAttachmentCommand : _x_xxx___x___xxx____x_x
    {
        public override string __x_x_xx_x__x___xx_x(____x______x__xx__x__x context)
        {
            // Both string overrides use the same key built from the collection count; they differ
            // only in the index passed, 0 here and 1 below.
            return _xxxxx__xxxxxxx_xx____xx.GetText(__x_x___xx_____x_xx_xx(_xx__x____x__x___x__xxx.Count, null), 0, false);
        }

        public override string _x___x_x__x_x_xx_____x_x(____x______x__xx__x__x context)
        {
            return _xxxxx__xxxxxxx_xx____xx.GetText(__x_x___xx_____x_xx_xx(_xx__x____x__x___x__xxx.Count, null), 1, false);
        }

        public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x context)
        {
            return _xx_x_xxxx_x_xx_______x;
        }

        protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x context)
        {
            List<__x_x__xxxx__xx__xx___x_> attachments = __x___x_xx_x___x____x;

            // The static chain and its list are preferred; when the chain is null or its list is
            // empty, the inherited collection and the other worker object are used instead.
            _x_x_xx__x_____xxx_xx_ brain = _x_xxx___x___xxx____x_x.__x_x_xxxx__x__xxx_x_x_x?._x_x_xxxxx__x_x__x_xx_x;
            if (_x_xxx___x___xxx____x_x.__x_x_xxxx__x__xxx_x_x_x == null || __x___x_xx_x___x____x.Count == 0)
            {
                attachments = _xx__x____x__x___x__xxx;
                brain = _xxx_xx___xxxx___x_x__x._xx_x_x__x__xxxx______xx;
            }

            this.DeleteAttachments(brain, attachments);

            // After deletion, an empty nested list triggers a call with the nested member cast to
            // Box.
            if (_x___x__x_xxx_xxx__x__xx.__xxx_x_x______x_xx__x__ != null &&
                _x___x__x_xxx_xxx__x__xx.__xxx_x_x______x_xx__x__._x_x___x____xxxxx______x
                    ._xxxx____x__x_xxx_____x_.__x_x_x__xxx__x_x_xxx().Count == 0)
            {
                _x__x_x_xx__xxxxxx_xxx_.___x_______x___xxx____x_((Box)_x___x__x_xxx_xxx__x__xx.__xxx_x_x______x_xx__x__._x__xx__x_x_x_____xx_x_x.____x_x__x_x_x_xx_xxxx__);
            }

            if (_xxx_xx___xxxx___x_x__x.__x___xxx_xx_______xx__x != null &&
                _xxx_xx___xxxx___x_x__x.__x___xxx_xx_______xx__x
                    .__x_xxxx_x__x_xx_xx_xx_ !=
                null)
            {
                // If any item in the chosen list has an id equal to the value the static holder
                // points at, that holder's reference is cleared; with no match, it is left
                // unchanged.
                if (attachments.Find(x =>
                    x.____xxxx_xxxx__x_x__xx ==
                    _xxx_xx___xxxx___x_x__x.__x___xxx_xx_______xx__x.__x_xxxx_x__x_xx_xx_xx_
                        .__x_x_xx_xx_____x_x_x_.Value) != null)
                {
                    _xxx_xx___xxxx___x_x__x.__x___xxx_xx_______xx__x.__x_xxxx_x__x_xx_xx_xx_ = null;
                }
            }
        }

        private void DeleteAttachments(_x_x_xx__x_____xxx_xx_ brain,
            List<__x_x__xxxx__xx__xx___x_> attachments)
        {
            // An empty list does nothing.
            if (attachments.Count == 0)
            {
                return;
            }

            if (attachments.Count == 1)
            {
                // Both lookups by path run before the delete call below.
                var localAttachment = _x_x__x________xx__xx_x_._xx_x___x_x____xx_xx_(attachments[0].__x__xx_xx__x_x_xxx__xx);
                var locations = _xxxx_xxx_x___x__x__x___._x__xx__xxxx__x_x_xx____(attachments[0].__x__xx_xx__x_x_xxx__xx);

                var result = brain._x____xx_xxx_xx__xx(
                    attachments[0].____xxxx_xxxx__x_x__xx,
                    true);
                // Only a true result shows the message, using the first error or a fallback text
                // when Errors is null or empty. Each looked-up location and child is then called
                // with the path.
                if (result.__xxx______x_x__xxx_x())
                {
                    __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(_xxxxx__xxxxxxx_xx____xx.GetText(
                        Unscramble("Fc}nDF[`T!<|\u001D\u0005\u000B\u000B\u0001\u0019",
                            "V\u001BÆÌí\u0012b"), 1, false), result.Errors == null || result.Errors.Count == 0
                        ? _xxxxx__xxxxxxx_xx____xx.GetText(
                            Unscramble("\u0006#=.\u0004\u0006\u001B \u0014áü¼ÝÅËËÁÙ", "Û|Ö\u0016Ë}*"), 1, false)
                        : result.Errors[0]);

                    foreach (var location in locations)
                    {
                        location._xxxxx__x_xxx_x_x___x___(attachments[0].__x__xx_xx__x_x_xxx__xx);
                    }

                    foreach (var child in localAttachment)
                    {
                        child.__x_xxxxxx__xx_xxx_xxx_x(attachments[0].__x__xx_xx__x_x_xxx__xx);
                    }
                }

                return;
            }

            // Several items go to a background task that is handed to EnableExceptionLogging and
            // not awaited, so this method returns before the delete ends.
            __x___x___xx__x_x_xxxxx._xxxxxxxx_x__xx_xx__xxx_.EnableExceptionLogging(Task.Run(() =>
            {
                // The Guid obtained first is passed back at the very end, pairing the two calls
                // around the whole batch.
                System.Guid g = __xx_x___xx_xxx_x____x.___xx_____xx__x__xxx_xxx.__x_x__xx________x__xxx(
                    _xxxxx__xxxxxxx_xx____xx.GetText(
                        Unscramble("", ""), 0, false));

                var connection = __xx_x___xx_xxx_x____x.___x_x__x_x__xx____;

                _x____x_____x_x___xxx_ b = _x____x_____x_x___xxx_._x_x_xx_x_xxxxx_xx_x_(_xxxxx__xxxxxxx_xx____xx.GetText(
                    Unscramble(
                        "ÏáèÂÉÙÕÚ¨¹ú\u009F\u0087\u0085\u0095\u0083\u0097hjUoVHS_S \"')",
                        ""), 0, false),
                    brain.__x_xxx__xxx_xx_x__x___, brain.__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_,
                    _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.__x__x_x___xxx___x_x_xx,
                    _x__xx_xxxx___x_x_xx____.__x___xx___x_x_xx___xx);

                // The status object is pushed once in its first state, again on each progress
                // callback with the new value, then once more after its state is switched.
                connection._xx____x______x_xx_xxxxx(b);

                // Ids are gathered so that all items go through one bulk call.
                List<Guid> ids = new List<Guid>();

                foreach (var attachment in attachments)
                {
                    ids.Add(attachment.____xxxx_xxxx__x_x__xx);
                }

                brain._xx_xxx_xx_____x_x____x(ids, true, progress =>
                {
                    b._xxx_xxxx_x_xxx__xxxx = progress;
                    __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(b);
                });

                b.__x_xx_x___x__xxx_x_x___ = _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.__x__xx_xx__x__xx_x__x;

                connection._xx____x______x_xx_xxxxx(b);

                var search = _xxxxx__xxxxxxx_xx____xx.GetText(
                    Unscramble("", "ÃH¨.´j\u0091°¿\u0090"),
                    0, false);

                // A second, separate status object is built from another text and pushed after the
                // batch.
                __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(_x____x_____x_x___xxx_._x_x_xx_x_xxxxx_xx_x_(
                    search, brain.__x_xxx__xxx_xx_x__x___,
                    brain.__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_,
                    _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.__x_xx__xx_x__xxx_____x_,
                    _x__xx_xxxx___x_x_xx____.__xx__x_xx___x_x_xx__x));

                __xx_x___xx_xxx_x____x.___xx_____xx__x__xxx_xxx.___xx_x_xx___xx_xx_xxxxx(g);
            }));
        }

        private static string Unscramble(string text, string key)
        {
            // Needs a key of at least four characters; index 0 is XORed with seed % 255 and index
            // 1 with (seed + 7) % 255.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] letters = text.ToCharArray();
            for (int i = 0; i < letters.Length; i++)
            {
                letters[i] = (char)(letters[i] ^ (seed + i * 7) % 255);
            }

            return new string(letters);
        }
    }
}
