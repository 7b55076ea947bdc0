/*
 * Changes an attachment's name, location or file metadata through a shared context, and a rename
 * can also rename the attachment's source item. Each method first checks a flag on the context and
 * returns early when it is false. It then loads the attachment by id, sets the new values, saves
 * with a true argument and passes the change kind with the old and new values to a shared helper.
 * The name and location edits wrap these steps between two calls that each get the entity and
 * Update, and every method then clears cache entries keyed on the source id or attachment id. Any
 * exception is logged and rethrown only while a debugger is attached; otherwise it becomes a
 * failure result that carries the exception message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x.___x_xx__xx__xxxx__x_;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public partial class __xx_x___x_x___xx_x__xx
    {
        /// <summary>
        /// The work runs synchronously and is wrapped with Task.FromResult. The only payload on
        /// success is the renamed attachment.
        /// </summary>
        public Task<_x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__> __xx___x_x_xx_xxx_x_x__(__x_xx___x____xxx_x_x context, Guid attachmentId, string newName)
        {
            if (!context._x_x__xxxx_x__x___xxx_xx.____xx_x___xx_x__x_x____)
            {
                // This early exit uses a different result factory from the catch block, so callers
                // can tell a refused call from a failed one.
                return Task.FromResult(_x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__>.___xx_x_xxxx_x__x_x__x__());
            }

            try
            {
                context._xx__x___x__x___x_x___x(__x_x___x_______x____("n,-?y\r\0\u00182\u000EõéìþðÁÅÆ÷¡ª«", "}=ªÕY£\u0081"));

                // --- Change the name
                var attachment = context._xxxxxx___x___x___x___._x__x___xxxxx__x_x__xx__<_x__x_xx__x_x_xxx_xx_x>(attachmentId);
                context._xx_x___xx_x_x_xx__x___.___xxxx_____x_xxxx__x<_x__x_xx__x_x_xxx_xx_x>(attachment, _x_x__xx__x_xx_xx_____xx.Update);

                // The name is cleaned before it is stored, so the attachment and the change record
                // both get the cleaned value, not the raw argument.
                newName = ImportHelpers._xxx______xxxx_x______(newName);

                // The old name is captured before the assignment so that the change helper gets
                // the value from before and after the edit.
                var oldAttachmentName = attachment.Name;

                attachment.Name = newName;
                context._xxxxxx___x___x___x___.__x____x__xxxxx_x______<_x__x_xx__x_x_xxx_xx_x>(attachment, true);

                __xxx_x_x__xx__x_x_xx_(context,
                    attachment,
                    _x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.ChangedName,
                    oldAttachmentName,
                    attachment.Name);

                context._xx_x___xx_x_x_xx__x___._xx_x_x___xxx_____x__x<_x__x_xx__x_x_xxx_xx_x>(attachment, _x_x__xx__x_xx_xx_____xx.Update);


                // Clear any existing relevancy cache
                context.__xx__xxx_____xxxxx_.___x_x____x__x___xxx(new(attachment.SourceId));

                // The source item is loaded by the attachment's SourceId. The rest of the method
                // assumes that it exists.
                var thought = context._xxxxxx___x___x___x___._x__x___xxxxx__x_x__xx__<_x_x__xxxx_xxxx_____x>(attachment.SourceId);

                // Only the 20 entries returned for the source item are searched. A ChangedName
                // entry found among them stops the source item from being renamed again.
                var recentNameChange = context._xxxxxx___x___x___x___._x_x__xx_xx_____x__x_x_(thought.Id, 20)
                    .FirstOrDefault(entry => entry.ModType == _x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.ChangedName);
                if (recentNameChange != null)
                {
                    // When a recent rename is found, the source item is left alone and a message
                    // naming it is logged. The attachment rename above is already saved either
                    // way.
                    ____x__x_xxxxxxxxx_xx_xx._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__x_x___x_______x____("ÑÉÙ\u0094É§§±º·\u008B\u008BÓ", "ãã²%ÝPV") + thought.Name + __x_x___x_______x____("", "")), 4127);
                }
                else
                {
                    context._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx._x_xxxx_______xxxxxx_xx_(_x____xxxxx_x_xx___x___x._xx_xx_xx_____xx______x(thought.Id));

                    context._xx_x___xx_x_x_xx__x___.___xxxx_____x_xxxx__x<_x_x__xxxx_xxxx_____x>(thought, _x_x__xx__x_xx_xx_____xx.Update);
                    // A label is derived from the new name. An empty result means that the name
                    // carries no label and the source item's label stays unchanged.
                    var label = _x_x__x____x___xxx_xx_._xxx_x___x_xx_x_xx__xx_x(newName);
                    if (label.Length > 0)
                    {
                        newName = _x_x__x____x___xxx_xx_._xxxxx_x_xxx_xxxx____x__(newName);
                        var oldLabel = thought.Label;

                        thought.Label = label;
                        __xxx_x_x__xx__x_x_xx_(context,
                            thought,
                            _x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.ChangedLabel,
                            oldLabel,
                            thought.Label);
                    }


                    // The old name is captured after any label change, so the name and label edits
                    // are each recorded with their own old and new values.
                    var oldThoughtName = thought.Name;
                    thought.Name = newName;
                    context._xxxxxx___x___x___x___.__x____x__xxxxx_x______<_x_x__xxxx_xxxx_____x>(thought, true);

                    __xxx_x_x__xx__x_x_xx_(context,
                       thought,
                       _x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.ChangedName,
                       oldThoughtName,
                       thought.Name);

                    context._xx_x___xx_x_x_xx__x___._xx_x_x___xxx_____x__x<_x_x__xxxx_xxxx_____x>(thought, _x_x__xx__x_xx_xx_____xx.Update);


                    // Clear any existing relevancy cache
                    context.__xx__xxx_____xxxxx_._x____xx___xx____xxx__xx([thought.Id]);
                }


                // The list holds only the attachment, even when the source item was also renamed.
                return Task.FromResult(_x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__._xxxx__x_x____xxxx_x(
                    new List<_x__x_xx__x_x_xxx_xx_x>
                    {
                        attachment,
                    }));
            }
            catch (Exception exception)
            {
                ____x__x_xxxxxxxxx_xx_xx._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__x_x___x_______x____("N\u000C>", "H\u0004\u008EZÂå"),
                    exception), 4152);

                // With a debugger attached, "throw;" rethrows with the original stack. Without
                // one, the exception is returned as a failure result holding only its message.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return Task.FromResult(_x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(new[] { exception.Message }));
            }
        }

        /// <summary>
        /// Moves an attachment to a new location string and records a ChangedLocation entry.
        /// </summary>
        public _x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ _x_xxxxx_xx_x___x______(__x_xx___x____xxx_x_x context, Guid attachmentId, _x_xx__x_xxxx__x_xxxxx_x attachmentType, string location)
        {
            // These length checks run before the flag check and outside the try, so an over-long
            // location is rejected whatever the context state. A null location throws here instead
            // of returning a result.
            if (location.Length > 1024)
            {
                return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>._xxx_______x____x_x_xxxx(new[] { __x_x___x_______x____("z6=146\u0008\t\u001D\u000E¡äàõüÐÂÝ×à¢¶¶¹\u0086\u008E\u0094\u009C jom<OO__K.c^Q", "j\u0007`i,r²é´}¡") + location, });
            }
            // This stricter limit applies only to the two listed attachment types. Because the
            // 1024 check runs first, it only has an effect when the threshold is below 1024. The
            // error message includes the threshold and the location that was rejected.
            if (location.Length > ___xx__x_xxxxxx__x___x_x
                &&
                    (
                        attachmentType == _x_xx__x_xxxx__x_xxxxx_x.PasteInInclusion ||
                        attachmentType == _x_xx__x_xxxx__x_xxxxx_x.PropInc))
            {
                return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>._xxx_______x____x_x_xxxx(new[] { __x_x___x_______x____("vJ1-02\u000C\r\u0001\u0002]áóñüÅÃËÑ\u009C®«©ø¶\u0088\u0099\u0091\u0089mk}8qG@Q\u001B.,>0*\rL\u001C\u001C¡", "\u00148¡I]S") + $"{___xx__x_xxxxxx__x___x_x}" + __x_x___x_______x____("áÜ×", "+¬\"Õ") + location });
            }

            if (!context._x_x__xxxx_x__x___xxx_xx.____xx_x___xx_x__x_x____)
            {
                return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>.___xx_x_xxxx_x__x_x__x__();
            }

            try
            {
                var attachment = context._xxxxxx___x___x___x___._x__x___xxxxx__x_x__xx__<_x__x_xx__x_x_xxx_xx_x>(attachmentId);

                // This literal is passed to the same context method that the rename passes its
                // decoded string to.
                context._xx__x___x__x___x_x___x("Doc.MoveLoc");

                context._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx.___xxx__xxx___x__xxxx_x_();

                context._xx_x___xx_x_x_xx__x___.__x_xx_____xx_x_xx_xxxxx._x____x__x_x__xxx__xxxxx(new _xx___xx_xx__xxx__x_xxx_(attachmentId));

                context._xx_x___xx_x_x_xx__x___.___xxxx_____x_xxxx__x<_x__x_xx__x_x_xxx_xx_x>(attachment, _x_x__xx__x_xx_xx_____xx.Update);

                // The old location is kept for the change record before it is overwritten.
                var oldLocation = attachment.Location;
                attachment.Location = location;

                context._xxxxxx___x___x___x___.__x____x__xxxxx_x______<_x__x_xx__x_x_xxx_xx_x>(attachment, true);

                __xxx_x_x__xx__x_x_xx_(context,
                    attachment,
                    _x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.ChangedLocation,
                    oldLocation,
                    attachment.Location);

                context._xx_x___xx_x_x_xx__x___._xx_x_x___xxx_____x__x<_x__x_xx__x_x_xxx_xx_x>(attachment, _x_x__xx__x_xx_xx_____xx.Update);

                // This runs after the save and the closing Update call, so it sees the stored
                // location.
                _x__xx______x__xx__x__(context, attachment.SourceId, true);

                // Clear any existing relevancy cache
                context.__xx__xxx_____xxxxx_._x____xx___xx____xxx__xx([attachment.SourceId]);
                // Three separate cache clears follow a move: by source id as a list, by source id
                // as a new object, and by attachment id. Removing one can leave stale entries for
                // that key.
                context.__xx__xxx_____xxxxx_.___x_x____x__x___xxx(new(attachment.SourceId));
                context.__xx__xxx_____xxxxx_.__xx___xxx__x_______x__x([attachment.Id]);

                // On success, null is passed as the result payload.
                return _x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__
                    .__xx__xx__x__xx_x_xx_x__(null);
            }
            catch (Exception exception)
            {
                ____x__x_xxxxxxxxx_xx_xx._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__x_x___x_______x____("§Ó\u0097", "ÐÜÝ§"),
                    exception), 4199);

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>
                    ._xxx_______x____x_x_xxxx(new[] { exception.Message });
            }
        }

        /// <summary>
        /// Updates only the file's modification time and data length. Unlike the other two methods,
        /// it makes no Update calls before and after the change.
        /// </summary>
        public _x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ _xxx_x_x_xxx___x_xxx_x_x(__x_xx___x____xxx_x_x context, Guid attachmentId, DateTime modificationDateTime, long dataLength)
        {
            if (!context._x_x__xxxx_x__x___xxx_xx.____xx_x___xx_x__x_x____)
            {
                return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>
                    .___xx_x_xxxx_x__x_x__x__();
            }

            try
            {
                var attachment = context._xxxxxx___x___x___x___._x__x___xxxxx__x_x__xx__<_x__x_xx__x_x_xxx_xx_x>(attachmentId);
                attachment.FileModificationDateTime = modificationDateTime;
                attachment.DataLength = dataLength;
                context._xxxxxx___x___x___x___.__x____x__xxxxx_x______<_x__x_xx__x_x_xxx_xx_x>(attachment, true);

                // The change kind comes from a helper that gets the attachment and ChangedContent.
                // Null old and new values are passed because two fields change at once.
                __xxx_x_x__xx__x_x_xx_(context, attachment,
                    _xx_x_x____x__x_xx(attachment, _x_x__x___x____xx__xxxx_.__x____xx__xx__x___x__xx.ChangedContent),
                    null,
                    null);

                // Clear any existing relevancy cache
                context.__xx__xxx_____xxxxx_.___x_x____x__x___xxx(new(attachment.SourceId));
                // The source-id list clear used after a move is not made here; only the source-id
                // object and attachment-id entries are cleared.
                context.__xx__xxx_____xxxxx_.__xx___xxx__x_______x__x([attachment.Id]);

                return _x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__
                    .__xx__xx__x__xx_x_xx_x__(null);
            }
            catch (Exception exception)
            {
                ____x__x_xxxxxxxxx_xx_xx._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__x_x___x_______x____("x:l", "b\u0004ÉÒ\ráà([õ"),
                    exception), 4233);

                // This keeps the same debugger rule as the other methods: rethrow while debugging,
                // otherwise return the exception message as a failure.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                return _x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__>
                    ._xxx_______x____x_x_xxxx(new[] { exception.Message });
            }
        }
    }
}
