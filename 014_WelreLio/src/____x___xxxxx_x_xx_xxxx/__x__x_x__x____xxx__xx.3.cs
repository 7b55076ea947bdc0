/*
 * Holds three operations of a partial class, and each changes one stored attachment through the
 * brain object passed in. One renames it, one changes its location, and one updates its file
 * modification time and data length. Each checks a boolean flag on brain and, when it is false,
 * returns the generic factory's parameterless result without loading anything; the location setter
 * does this only after its length checks. Inside a try, each loads the attachment by id, edits
 * properties, saves it through the same store method and records a modification entry. Exceptions
 * are logged with a numeric code and returned as a result carrying the exception message, unless a
 * debugger is attached.
 */
namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
    using ____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
    using ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
    using System;
    using System.Collections.Generic;

    public partial class __x__x_x__x____xxx__xx
    {
        /// <summary>
        /// Renames the attachment, and renames the thought found under its SourceId unless that
        /// thought already has a ChangedName entry among its fetched modifications. The work is
        /// synchronous and Task.FromResult only wraps the result, so a rethrow under a debugger
        /// escapes this call directly instead of faulting the returned task.
        /// </summary>
        public System.Threading.Tasks.Task<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x> _x__x___xx_xxx_x_x__x__x(__x__xxxxxxxxx_xxx____x brain, System.Guid attachmentId, string newName)
        {
            // When the flag is off, nothing is loaded or saved and the caller gets the factory
            // result in an already completed task.
            if (!brain._____x_x_xx___xx______x._xxxx_xx_x_x__x_x_x__x_)
            {
                return System.Threading.Tasks.Task.FromResult<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x>(WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x>.___x__x_x_xxxxx_xxxx__xx());
            }

            try
            {
                brain.________x_x_x__x__xxx_x(__xxxx__xxx__x_xx____xx_("", "·\\]/\u0098ÊgÃ¿Ñ\u000Eå"));
                WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x attachment = brain._x____x_xxx_xxxx__x_x._xx___x_x_x_xxx___xxx__x<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>(attachmentId);
                // This call and the matching one after the change both receive the attachment and
                // Update, so the edit, the save and the modification record sit between them; new
                // steps on the attachment belong inside that pair.
                brain.__xxxx_____xx___xxxx_xx.__xxxx__xx__x_xx__x__xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>(attachment, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);
                // The normalized value, not the caller's raw string, is what gets stored and later
                // reused for the thought's label and name.
                newName = _x_x_xxx_xx___x_xxxx_xx.__x____xxxxxxx_______xx_(newName);
                // The previous name is captured before the assignment so the modification record
                // can hold both the old and the new value.
                string oldName = attachment.Name;
                attachment.Name = newName;
                // Saves with the flags true, true, false; the content update further down passes
                // true, false, false instead.
                brain._x____x_xxx_xxxx__x_x._____x_xxx_x__xx_____xx_<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>(attachment, true, true, false);
                ____x_____xx_x_x_x__x_xx(brain, (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___x_xxxxxx__xxxxx)attachment, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.ChangedName, oldName, attachment.Name);
                brain.__xxxx_____xx___xxxx_xx.__x_x__xxx_x_xxxxx___x__<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>(attachment, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);
                brain._xxx_x__xxx__xxxx_xx____.__xxxxx_x____xx_xxx_xx_x(new Guid?(attachment.SourceId), false);
                WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ thought = brain._x____x_xxx_xxxx__x_x._xx___x_x_x_xxx___xxx__x<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(attachment.SourceId);
                // FirstOrDefault with a predicate yields null when nothing matches, so the thought
                // is renamed only when none of the entries fetched for thought.Id with 20 and
                // false is a ChangedName. Otherwise only a message around thought.Name is logged
                // with code 4023, and the attachment rename above stays saved.
                if (System.Linq.Enumerable.FirstOrDefault<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x>(brain._x____x_xxx_xxxx__x_x._xx__xx__x_____xx_xxxxx(thought.Id, 20, false), modification => modification.ModType == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.ChangedName) != null)
                {
                    _xx__x___xx_xxx_xx____x_._xx__x__x__xx_xx_xxxx_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_("YqQ\u000CA_/)\"?3\u0003K", "îA¡E\u00877ý8«v\u0097/") + thought.Name + __xxxx__xxx__x_xx____xx_("Ó\u0098czus>JB\u0013[5<.55\t\u000E\u001C\r\u00A0åëöýÖÙÔ\u0098Ö²í¼º\u0091É\u0091\u009B\u008Cclpb\u0002KURPe>64\0\u0005\n\u0012", ")\u0005\u001E§æ®xlN_S")), 4023);
                }
                else
                {
                    // Passes an object built from thought.Id to the same member that the location
                    // setter feeds with an object built from the attachment id.
                    brain.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.__xx_xx_x_xxxx__xx____x_(WelreLio.____x___xxxxx_x_xx_xxxx._x___xxxxx_xxxx______x._x__xx___xxxx__xx__xx__.__x___xxxxx__xxxx__xx__x(thought.Id));
                    // Opens a second Update pair, this one on the thought, closed after its name
                    // change is recorded.
                    brain.__xxxx_____xx___xxxx_xx.__xxxx__xx__x_xx__x__xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(thought, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);
                    // An empty label means neither the name transformation nor the ChangedLabel
                    // record happens.
                    string label = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxxxx__x_x_____x_x_x_x._xx__x_x_xxxx__x___x_x_(newName);
                    if (label.Length > 0)
                    {
                        // When a label was found, the thought's name becomes a second helper's
                        // version of newName, so the thought's name can differ from the
                        // attachment's.
                        newName = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxxxx__x_x_____x_x_x_x.__xx__xx_xxx__xxx__xxxx_(newName);
                        string oldLabel = thought.Label;
                        thought.Label = label;
                        // ChangedLabel is recorded before the thought is saved below; that single
                        // save covers both the label and the name.
                        ____x_____xx_x_x_x__x_xx(brain, (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___x_xxxxxx__xxxxx)thought, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.ChangedLabel, oldLabel, thought.Label);
                    }
                    string oldThoughtName = thought.Name;
                    thought.Name = newName;
                    brain._x____x_xxx_xxxx__x_x._____x_xxx_x__xx_____xx_<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(thought, true, true, false);
                    ____x_____xx_x_x_x__x_xx(brain, (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___x_xxxxxx__xxxxx)thought, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.ChangedName, oldThoughtName, thought.Name);
                    brain.__xxxx_____xx___xxxx_xx.__x_x__xxx_x_xxxxx___x__<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(thought, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);
                    // Ends by passing the thought's id in a one-element array to the member the
                    // location setter calls with SourceId.
                    brain._xxx_x__xxx__xxxx_xx____._xx___x_____xx___xxxx(new System.Guid[] { thought.Id});
                }

                // The result wraps a new one-element list holding the renamed attachment.
                return System.Threading.Tasks.Task.FromResult<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x>(WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x._x____x_xx_x__xx_xx_xxx(new System.Collections.Generic.List<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>() { attachment}));
            }
            catch (System.Exception ex)
            {
                // Any exception is logged with code 4048 and the exception as format argument;
                // steps that already ran, such as the attachment save, are not reversed here.
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_("ç\u0093×", "\u0017ez¥=\u0010"), new object[] { ex }), 4048);
                // With a debugger attached, the exception is rethrown with its stack intact.
                // Otherwise its message goes back in a one-element string array through the same
                // generic factory the flag check uses.
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return System.Threading.Tasks.Task.FromResult<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x>(WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x>.__xxxx__xx___x__x__x_x_x(new string[] { ex.Message}));
            }
        }

        /// <summary>
        /// Sets an attachment's location after two length checks, then refreshes the related source
        /// and attachment through brain.
        /// </summary>
        public WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_ __xx__xx_x__x__x__x_x___(__x__xxxxxxxxx_xxx____x brain, System.Guid attachmentId, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x attachmentType, string location)
        {
            // Runs before the try and the flag check, so a 1025-character location is rejected for
            // any attachment type, with the location appended to the message. A null location
            // throws here instead of being turned into a result.
            if (location.Length > 1024)
            {
                return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new string[] { __xxxx__xxx__x_xx____xx_("'\u0019\0\u001AááýòðÑ\u008CßÕ¢©»¿²\u008AË\u0097\u0081bmjrx@\u000B_X8g\"02\u0004\u001E\u0019Vu\u008C", "") + location});
            }

            // The field-defined limit applies only to the two attachment types tested below, and
            // only to lengths up to 1024, since longer ones already returned. With the field at N,
            // a location of N+1 characters fails for those two types but passes for others.
            if (location.Length > _xxxx_xxxx____x_xx__xx_x)
            {
                if (attachmentType == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x._xx__xx____x_xx_x___xx || attachmentType == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x._x___xxxxx_xx_xx_xxxxxxx)
                {
                    // The message embeds the limit, formatted with string.Format, and the rejected
                    // location.
                    return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new string[]{ __xxxx__xxx__x_xx____xx_("\\P_SZ(*+;(C\u000F\t\u001B\u001Aãéñÿ\u0082ÄÑÏ\u009E¬¢§¿\u0093\u0086\u008E\u009AÝkm~\u007F\u0001DJXZ0#r6\u0006G", "ØAÌ6§Í3ëWáÜ") + string.Format("{0}", (object)_xxxx_xxxx____x_xx__xx_x) + __xxxx__xxx__x_xx____xx_("\u008D\u00A0»", "\u000C\u0008»Óß,ª÷D") + location});
                }
            }

            // The flag is checked only after the length checks, so oversized input is reported
            // even when the flag is off.
            if (!brain._____x_x_xx___xx______x._xxxx_xx_x_x__x_x_x__x_)
            {
                return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_>.___x__x_x_xxxxx_xxxx__xx();
            }

            try
            {
                WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x attachment = brain._x____x_xxx_xxxx__x_x._xx___x_x_x_xxx___xxx__x<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>(attachmentId);
                brain.________x_x_x__x__xxx_x(__xxxx__xxx__x_xx____xx_("", "ç\u0005Ù\u00954ñ!"));
                // A parameterless call, then an object built from attachmentId handed to a second
                // member of the same sub-object, both before the Update pair opens.
                brain.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___.__x__x_xxxxxx_x__x_x();
                brain.__xxxx_____xx___xxxx_xx._xx_x____x__xxx____x___._xx_x_xxx_xx_x__xxxxx(new WelreLio.____x___xxxxx_x_xx_xxxx._x___xxxxx_xxxx______x._____x____x_____x_x____(attachmentId));
                brain.__xxxx_____xx___xxxx_xx.__xxxx__xx__x_xx__x__xx<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>(attachment, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);
                // The old location is kept for the ChangedLocation record, which stores both
                // values.
                string oldLocation = attachment.Location;
                attachment.Location = location;
                brain._x____x_xxx_xxxx__x_x._____x_xxx_x__xx_____xx_<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>(attachment, true, true, false);
                ____x_____xx_x_x_x__x_xx(brain, (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___x_xxxxxx__xxxxx)attachment, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.ChangedLocation, oldLocation, attachment.Location);
                brain.__xxxx_____xx___xxxx_xx.__x_x__xxx_x_xxxxx___x__<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>(attachment, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x__x__x___xxx___x_x___.Update);
                // After the pair closes, a method of this class is called with SourceId and true.
                // Then SourceId and the attachment id go to the same brain members the other two
                // methods use.
                _xx_xx_x_x__x___xx_____x(brain, attachment.SourceId, true);
                brain._xxx_x__xxx__xxxx_xx____._xx___x_____xx___xxxx(new System.Guid[] { attachment.SourceId});
                brain._xxx_x__xxx__xxxx_xx____.__xxxxx_x____xx_xxx_xx_x(new Guid?(attachment.SourceId), false);
                brain._xxx_x__xxx__xxxx_xx____.__x_xx_x__xx_xxxxxxx_x_(new System.Guid[] { attachment.Id});
                // Success carries null rather than the attachment, unlike the rename's result.
                return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_._x__x_x_x_x______x_x__xx(null);
            }
            catch (System.Exception ex)
            {
                // Same handling as the rename's catch, with code 4095.
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_("\u00874v", "¤í(BoÈ$b"), new object[] { ex }), 4095);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new string[] { ex.Message});
            }
        }

        /// <summary>
        /// Stores the caller's modification time and data length as given, with no range check. No
        /// Update pair is opened here, unlike in the rename and location methods.
        /// </summary>
        public WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_ _xx___x_xx__x___xxx__xx(__x__xxxxxxxxx_xxx____x brain, System.Guid attachmentId, System.DateTime modificationDateTime, long dataLength)
        {
            if (!brain._____x_x_xx___xx______x._xxxx_xx_x_x__x_x_x__x_)
            {
                return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_>.___x__x_x_xxxxx_xxxx__xx();
            }

            try
            {
                WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x attachment = brain._x____x_xxx_xxxx__x_x._xx___x_x_x_xxx___xxx__x<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>(attachmentId);
                attachment.FileModificationDateTime = modificationDateTime;
                attachment.DataLength = dataLength;
                // Saved with the second flag false, unlike the rename and location saves.
                brain._x____x_xxx_xxxx__x_x._____x_xxx_x__xx_____xx_<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x>(attachment, true, false, false);
                // The modification type comes from a helper given the attachment and
                // ChangedContent rather than being passed directly. No old or new values are kept,
                // so both are null.
                ____x_____xx_x_x_x__x_xx(brain, (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___x_xxxxxx__xxxxx)attachment, __xxx_xxx___x___xxx_xxx_(attachment, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.ChangedContent), null, null);
                // These are the same two refresh calls the location setter ends with: SourceId as
                // a nullable Guid with false, then the attachment id in an array.
                brain._xxx_x__xxx__xxxx_xx____.__xxxxx_x____xx_xxx_xx_x(new Guid?(attachment.SourceId), false);
                brain._xxx_x__xxx__xxxx_xx____.__x_xx_x__xx_xxxxxxx_x_(new System.Guid[] { attachment.Id});
                return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_._x__x_x_x_x______x_x__xx(null);
            }
            catch (System.Exception ex)
            {
                // Same handling as the other catches, with code 4129.
                _xx__x___xx_xxx_xx____x_.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(__xxxx__xxx__x_xx____xx_("/k\u001F", "æ×ë©\u0018ÌX\\<öØ±\u009Cü"), new object[] { ex }), 4129);
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x(new string[] { ex.Message});
            }
        }
    }
}
