/*
 * These partial-class methods each edit one stored attachment for a given brain: its position, its
 * name, its location, or its file modification time together with its data length. Each method
 * first checks a flag on brain and returns a prebuilt response when the flag is false. It then
 * loads the attachment by id, changes fields, saves through the same storage member, records a
 * modification entry and notifies brain members about the attachment and its SourceId. The name
 * method can also rename, and possibly relabel, the thought whose id is SourceId. Any exception is
 * logged with a numeric code, rethrown when a debugger is attached, and otherwise returned as an
 * error response holding the message.
 */
namespace WelreLio._xxxxxx___xxx____xx_x__x;

public partial class __xx_x__x_xxx__x________
{
    /// <summary>
    /// Moves an attachment to a new double position and returns a success response wrapping a
    /// one-item list that holds the attachment. The save always happens, but the modification entry
    /// and every notification after it depend on the old position's text, as tested further down.
    /// </summary>
    public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ ____x_xx__xxxx_x__x_x_(__xxxxxxx_x_x__x___x__xx brain, System.Guid attachmentId, double position)
    {
        // When this flag on brain is false, nothing is loaded or changed and the prebuilt response
        // from _x__________x_x__xxx_x is returned. Every method here starts with the same gate,
        // except that the location method runs its length checks first.
        if (!brain._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx)
        {
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_>._x__________x_x__xxx_x();
        }
        try
        {
            // If the lookup yields null, reading Position on the next line throws, and the catch
            // block turns that into an error response.
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx attachment = brain._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachmentId);
            // The old value is captured as text before the assignment overwrites it, because the
            // modification record takes its old and new values as strings. double.ToString follows
            // the current culture, so 2.5 becomes "2,5" in cultures that use a comma.
            string oldPosition = attachment.Position.ToString();
            attachment.Position = position;
            // The arguments true and false are passed the same way in every save in this class.
            brain._xxx__x_xxx_xx___xxx_x__._xxx___x_xx_x_x__x_x_xxx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachment, true, false);
            // The record and the notifications run only when the old position text differs from
            // this decoded constant. In the other case the save above has still happened, but
            // nothing else follows.
            if(oldPosition != _xx___xxx_xxx_x_x_xx_("W", "öUì.\u0011$h"))
            {
                // Records a ChangedPosition entry with the old and new position text, passing the
                // attachment as the base type that the recorder accepts.
                _x___x__xx_x___xxxx_x_x_(brain, (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___)attachment, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.ChangedPosition, oldPosition, attachment.Position.ToString());
                // From here the calls on brain and on the member under _x_x____x__x___xxxxx_x_
                // follow a fixed order. The location method repeats this sequence, including the
                // new object wrapping the attachment id.
                brain.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("", "üF\u008BÏÍ£ó¾þ»\u008CK\r*Mh("), System.Array.Empty<string>());
                brain._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x._____x___xxxxxx_x___x__();
                brain._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x.___x__xxx________x_xx__x(new WelreLio._xxxxxx___xxx____xx_x__x.___xx______xx_x_xxx__x._x____xx__xx__xxxxx___x_(attachment.Id));
                // Unlike in the name and location methods, both Update calls on this member come
                // after the save rather than bracketing it.
                brain._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachment, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Update);
                brain._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachment, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Update);
                // Calls the class's own helper on SourceId with true, then passes SourceId and the
                // attachment id to three members of brain, in the same order the location method
                // uses.
                ____xx______x__x_xxxx_x(brain, attachment.SourceId, true);
                brain._x_x__x_____xxxx__x_xxx.__________x__________xx(new System.Guid[]{attachment.SourceId});
                brain._x_x__x_____xxxx__x_xxx._xxxxxxxxx___xx____x_x_(new System.Nullable<System.Guid>(attachment.SourceId), false);
                brain._x_x__x_____xxxx__x_xxx._x___xxxxxx_x____xx_x_xx(new System.Guid[]{attachment.Id});
            }
            // The list holds only the single loaded attachment, which already carries the new
            // position.
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_.___xx___x_xx__xxxx_xxxxx(new System.Collections.Generic.List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>()
            {attachment});
        }
        catch(System.Exception ex)
        {
            // Logs the exception under code 4076. Each method here uses its own code, so the log
            // entry shows which edit failed.
            _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("|>h", "\u009ADú-ýM\u0095/à^'"), new object[]{ex}), 4076);
            // With a debugger attached, throw; rethrows the original exception with its stack
            // trace intact instead of returning an error response.
            if(System.Diagnostics.Debugger.IsAttached)
            {
                throw;
            }
            // Otherwise the caller gets an error response that carries only the exception message,
            // not the stack trace.
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_>.CreateError(new string[]{ex.Message});
        }
    }
    /// <summary>
    /// Renames an attachment and, unless the source thought already has a recent name change,
    /// renames that thought too. The work is synchronous and the Task comes from Task.FromResult,
    /// so with a debugger attached the rethrow reaches the caller directly rather than inside a
    /// faulted Task.
    /// </summary>
    public System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_> __xxxxx__x___x_xxx__xxxx(__xxxxxxx_x_x__x___x__xx brain, System.Guid attachmentId, string name)
    {
        if(!brain._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx)
        {
            return System.Threading.Tasks.Task.FromResult<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_>(WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_>._x__________x_x__xxx_x());
        }
        try
        {
            brain.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("", ""), System.Array.Empty<string>());
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx attachment = brain._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachmentId);
            // This Update call comes before the name changes, and its matching call comes after
            // the save, so the pair brackets the edit.
            brain._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachment, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Update);
            // The incoming name is replaced by this helper's result, so everything below uses the
            // processed value rather than the raw argument.
            name = __xx_x_x_____xxxx____xx_.__xxxxxx__xx_xxxx__x__x_(name);
            string oldName = attachment.Name;
            attachment.Name = name;
            brain._xxx__x_xxx_xx___xxx_x__._xxx___x_xx_x_x__x_x_xxx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachment, true, false);
            // Records ChangedName on the attachment with the old and new names, without checking
            // that they differ.
            _x___x__xx_x___xxxx_x_x_(brain, (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___)attachment, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.ChangedName, oldName, attachment.Name);
            brain._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachment, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Update);
            // Notifies brain about SourceId with false before the thought is loaded, so this runs
            // even when the thought rename is skipped.
            brain._x_x__x_____xxxx__x_xxx._xxxxxxxxx___xx____x_x_(new System.Nullable<System.Guid>(attachment.SourceId), false);
            // Loads the thought whose id is the attachment's SourceId, using the same storage
            // lookup as for the attachment.
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx thought = brain._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(attachment.SourceId);
            // Asks storage for the thought's modification entries, passing 20 and false, and looks
            // for any ChangedName entry. If one is found, the thought keeps its name, the skip is
            // logged with code 4115, and the attachment result is still returned as a success.
            if(System.Linq.Enumerable.FirstOrDefault<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x>((System.Collections.Generic.IEnumerable<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x>)brain._xxx__x_xxx_xx___xxx_x__._x_xx_xxxxxx___xx_x___(thought.Id, 20, false), new System.Func<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x, bool>((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x modification) =>
            {
                return modification.ModType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.ChangedName;
            } )) != null)
            {
                _xx__x_xxx__x__x___x__xx._xxxxx_xxxx___x__xxx__(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("", "4êñ3S\u008Ec") + thought.Name + _xx___xxx_xxx_x_x_xx_("\u0094Ù£ºµ³þ\u008A\u0082Ó\u009Bv}qtvHI]Na**5<\u0011\u0018\u0017Yéó®ýýÐ\u008AÐÔÍ£¬°¢Â\u008B\u0095\u0092\u0090&\u007FquCDUS", ""), System.Array.Empty<object>()), 4115);
            }
            else
            {
                // Hands brain's member a new object built from the thought id, then makes the
                // before-edit Update call for the thought, mirroring the attachment's pair.
                brain._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x.__xx__xx__xx__xx___xxx__(WelreLio._xxxxxx___xxx____xx_x__x.___xx______xx_x_xxx__x._x_xx__x__x__x_xxx_x_xxx._xx__x__x___xx_xxx_xxx_(thought.Id));
                brain._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(thought, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Update);
                // A label is derived from the processed name. Only when that label is non-empty is
                // the name rewritten by a second helper and the thought's label replaced, with a
                // ChangedLabel entry. An empty label leaves both thought.Label and the name as
                // they were.
                string label = WelreLio._xx_x__x__x_x__x_x_xx._x___xx_xx_xx______x____.___xxx___xx____x___xx___(name);
                if(label.Length > 0)
                {
                    name = WelreLio._xx_x__x__x_x__x_x_xx._x___xx_xx_xx______x____._xx____xxx_x_xx____xxxx(name);
                    string oldLabel = thought.Label;
                    thought.Label = label;
                    _x___x__xx_x___xxxx_x_x_(brain, (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___)thought, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.ChangedLabel, oldLabel, thought.Label);
                }
                // The thought's old name is captured after any label handling, and the possibly
                // rewritten name is then assigned, saved and recorded as ChangedName.
                string oldThoughtName = thought.Name;
                thought.Name = name;
                brain._xxx__x_xxx_xx___xxx_x__._xxx___x_xx_x_x__x_x_xxx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(thought, true, false);
                _x___x__xx_x___xxxx_x_x_(brain, (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___)thought, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.ChangedName, oldThoughtName, thought.Name);
                // After-edit Update call for the thought, after which brain is told about the
                // thought id alone.
                brain._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(thought, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Update);
                brain._x_x__x_____xxxx__x_xxx.__________x__________xx(new System.Guid[]{thought.Id});
            }
            // Returns the attachment, not the thought, even when the thought was renamed.
            return System.Threading.Tasks.Task.FromResult<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_>(WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_.___xx___x_xx__xxxx_xxxxx(new System.Collections.Generic.List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>()
            {attachment}));
        }
        catch(System.Exception ex)
        {
            // Same error path as the other methods, logged under code 4140, with the error
            // response wrapped in a completed Task.
            _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("¤Ö\u0090", "ß4dgq>\t*)O\"ÜZ"), new object[]{ex}), 4140);
            if(System.Diagnostics.Debugger.IsAttached)
            {
                throw;
            }
            return System.Threading.Tasks.Task.FromResult<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_>(WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_>.CreateError(new string[]{ex.Message}));
        }
    }
    /// <summary>
    /// Points an attachment at a new location string and returns a success response with a null
    /// payload. The location must not be null: its Length is read before the try block, so a null
    /// argument throws straight to the caller.
    /// </summary>
    public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _x__x____xx_x___xxxx_x_x(__xxxxxxx_x_x__x___x__xx brain, System.Guid attachmentId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx attachmentType, string location)
    {
        // Any location over 1024 characters is rejected with an error that names the location,
        // before the brain flag is checked. For example, a 1500-character value fails here
        // whatever the attachment type.
        if(location.Length > 1024)
        {
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[]{_xx___xxx_xxx_x_x_xx_("E\u007FfxCOCPR7j=7<\u0007\u0019\u001D\u0014ì©õïýÀÉ×ß¥è¢·¥Ä\u0087\u0097\u0097f|g8\u0017.", "[Ç#½ùhÕz\u0084§0") + location});
        }
        // A second bound, the field _xx_x_x_xx_xxxxx_x__xxx_, applies only to the two attachment
        // types tested below. Locations of other types pass up to 1024 characters, and the error
        // text embeds both the bound and the location.
        if(location.Length > _xx_x_x_xx_xxxxx_x__xxx_)
        {
            if(attachmentType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx._xx____xxxx_x__xx____x_ || attachmentType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.___xx____xxxx__x____xxx_)
            {
                return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[]{string.Concat(_xx___xxx_xxx_x_x_xx_("", "më\u0089\t§K"), $"{_xx_x_x_xx_xxxxx_x__xxx_}", _xx___xxx_xxx_x_x_xx_("\u001C3J", "½Cþ2\u009Ci\u001D|¥`v"), location)});
            }
        }
        if(!brain._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx)
        {
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>._x__________x_x__xxx_x();
        }
        try
        {
            // attachmentType serves only the length rules above and is never written to the
            // attachment.
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx attachment = brain._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachmentId);
            brain.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("KKH\\\u0014\u0012-;\u0017)\u0010\n\u0011\u0011íâàáÐÌÉÐÌÖ©£", "þª\u009EÕ]Å"), System.Array.Empty<string>());
            // Same sequence as in the position method, except that the wrapped id comes from the
            // attachmentId argument rather than from attachment.Id.
            brain._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x._____x___xxxxxx_x___x__();
            brain._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x.___x__xxx________x_xx__x(new WelreLio._xxxxxx___xxx____xx_x__x.___xx______xx_x_xxx__x._x____xx__xx__xxxxx___x_(attachmentId));
            // Before-edit Update call, whose after-edit partner follows the save.
            brain._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachment, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Update);
            string oldLocation = attachment.Location;
            attachment.Location = location;
            brain._xxx__x_xxx_xx___xxx_x__._xxx___x_xx_x_x__x_x_xxx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachment, true, false);
            // Records ChangedLocation with the old and new locations as given, with no check that
            // they differ.
            _x___x__xx_x___xxxx_x_x_(brain, (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___)attachment, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.ChangedLocation, oldLocation, attachment.Location);
            brain._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachment, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Update);
            // Follows the same order as the position method: the helper on SourceId, then brain
            // members for SourceId and for the attachment id.
            ____xx______x__x_xxxx_x(brain, attachment.SourceId, true);
            brain._x_x__x_____xxxx__x_xxx.__________x__________xx(new System.Guid[]{attachment.SourceId});
            brain._x_x__x_____xxxx__x_xxx._xxxxxxxxx___xx____x_x_(new System.Nullable<System.Guid>(attachment.SourceId), false);
            brain._x_x__x_____xxxx__x_xxx._x___xxxxxx_x____xx_x_xx(new System.Guid[]{attachment.Id});
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_.___x__x_x_xxxxxxxx_x____(null);
        }
        catch(System.Exception ex)
        {
            // Logged under code 4187; the rest of the error path matches the other methods.
            _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("Ú\u0098Ò", "LÑp\u0013ë\u0010¡"), new object[]{ex}), 4187);
            if(System.Diagnostics.Debugger.IsAttached)
            {
                throw;
            }
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[]{ex.Message});
        }
    }
    /// <summary>
    /// Stores a file modification time and a data length on an attachment, records a content change
    /// and returns success with a null payload. The DateTime is wrapped as a nullable, so this
    /// method always leaves FileModificationDateTime holding a value.
    /// </summary>
    public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ __x_x____xx_x_x____(__xxxxxxx_x_x__x___x__xx brain, System.Guid attachmentId, System.DateTime modificationDateTime, long dataLength)
    {
        if(!brain._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx)
        {
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>._x__________x_x__xxx_x();
        }
        try
        {
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx attachment = brain._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachmentId);
            attachment.FileModificationDateTime = new System.Nullable<System.DateTime>(modificationDateTime);
            attachment.DataLength = dataLength;
            brain._xxx__x_xxx_xx___xxx_x__._xxx___x_xx_x_x__x_x_xxx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(attachment, true, false);
            // The modification type passed is not ChangedContent itself but whatever the class's
            // helper returns for this attachment and ChangedContent. The old and new values are
            // null, because no text form is kept for these fields.
            _x___x__xx_x___xxxx_x_x_(brain, (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___)attachment, __xx__xxx_x_xxxxx__xxxx(attachment, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.ChangedContent), (string)null, (string)null);
            // Only brain's notifications for SourceId and for the attachment id follow; none of
            // the Update calls that the other methods make run here.
            brain._x_x__x_____xxxx__x_xxx._xxxxxxxxx___xx____x_x_(new System.Nullable<System.Guid>(attachment.SourceId), false);
            brain._x_x__x_____xxxx__x_xxx._x___xxxxxx_x____xx_x_xx(new System.Guid[]{attachment.Id});
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_.___x__x_x_xxxxxxxx_x____(null);
        }
        catch(System.Exception ex)
        {
            // Logged under code 4221, with the same debugger rethrow and error response as the
            // other methods.
            _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("8z,", "M~U\"5oª!E"), new object[]{ex}), 4221);
            if(System.Diagnostics.Debugger.IsAttached)
            {
                throw;
            }
            return WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>.CreateError(new string[]{ex.Message});
        }
    }
}
