/*
 * Adds a source of one of three kinds (marked File, Text and URL in the code's own comments) to a
 * brain and turns it into a stored node. The public single-node entry point first checks the
 * location length, a state flag on the brain, and for an empty name or location. It then
 * normalises the name and builds a source object. Unless the call is forced, it looks up nodes of
 * the matching node type at the same location and returns an existing one instead of adding. Both
 * public entry points end in a shared routine that picks the parent thought id and position,
 * builds the node with kind-specific size and timestamp, and passes it to a private routine. That
 * routine stores the node, raises change notifications and queues URL-type nodes. Failures in that
 * last step are logged and returned as error responses, or rethrown when a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x___xx_xx_xx______x____;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public partial class __xx_x__x_xxx__x________
    {
    
        #region ---- thPnlAH_T_A ----
            
            // A reduced edition that only adds one node.
            public __x_xx_x_xx__x_x_x__xx __x_x_xxx__xxx_xxxx( WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxxx_x_x__x___x__xx brain,
                                                                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x sourceType, 
                                                                Guid sourceId, 
                                                                string name, 
                                                                string location, 
                                                                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_ kind, 
                                                                Boolean allowDuplicate,
                                                                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x____x_x______xxxx__x position,
                                                                Boolean force = false 
                                                              )
            {
                // Locations longer than 1024 characters are rejected before any other check, with
                // the offending location appended to the error text; a 1025-character location
                // returns an error, while exactly 1024 passes.
                if( location.Length > 1024 ) return(ResponseBase<__x_xx_x_xx__x_x_x__xx>.CreateError(new string[] { _xx___xxx_xxx_x_x_xx_("Ôúã¶íÅßÚ\u0099¥¿\u00AD°¹\u0087\u008F\u0095Ømfv5pFDVLW|m", "\u0016åt\u0011È") + location }));
                
                // When the flag read from the brain's member is false, the method returns that
                // factory response and neither logs nor touches storage.
                if( !brain._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx ) 
                    return(ResponseBase<__x_xx_x_xx__x_x_x__xx>._x__________x_x__xxx_x());
                    
                // Both name and location must be non-empty; a null or "" in either returns a
                // single-message error response.
                if( string.IsNullOrEmpty(name) || string.IsNullOrEmpty(location) ) 
                    return(ResponseBase<__x_xx_x_xx__x_x_x__xx>.CreateError(new string[] { _xx___xxx_xxx_x_x_xx_("¦\u009B\u008Araaq=TJFQ`(<u(\n\u001E\u001D\u001D", "TJ\u001F.à\t\u0013Ê0>") }) );
                    
                // For the URL-labelled kind, a location that lacks the decoded marker text gets a
                // decoded prefix. The duplicate lookup below and the stored node both see this
                // altered location, not the caller's original.
                if(  kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_._xxxx__xxxxxxx_x___xx_x && location.IndexOf(_xx___xxx_xxx_x_x_xx_("ö", "{\u0019uÂ" )) < 0 )
                    location = _xx___xxx_xxx_x_x_xx_("", "ÏoÕz\t¼æ\u009A\u000B") + location;

                // Log the request
                _xx__x_xxx__x__x___x__xx._x_x__xxxxx_xxxxxxx(
                        WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("", "ZèY\u0016¿\u0010"), 
                                                    new object[] { name, location, sourceId }
                         ), 4594
                  );

                // Normalise the name
                name = __xx_x_x_____xxxx____xx_.__xxxxxx__xx_xxxx__x__x_(name);
                
                // Add the node to the system
                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._xxxx_x__x__x_xxx__xxx_x source = new WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._xxxx_x__x__x_xxx__xxx_x(
                                                                                                                                name, 
                                                                                                                                location, 
                                                                                                                                sourceType, 
                                                                                                                                sourceId, 
                                                                                                                                kind, 
                                                                                                                                position, 
                                                                                                                                allowDuplicate
                                                                                                                            );
                                                                                                                            
                // This maps the kind to a node type for the duplicate lookup, using the same
                // pairing the node constructors use later in the shared routine, so the lookup
                // searches the type the new node would get. A kind outside the three keeps the
                // default type here, but the shared routine would throw for it.
                var nodeType = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__xx_x___xx_x_x__x__xxxx;
                     if(  kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_._xx_x__xxxxx_xx_x____x__   ) nodeType = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.____x____xxx_____xxxx___;
                else if( kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_.___x_x_x_x__x_xxxx_xxx_x) nodeType = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx._xx___xx__xx_xx_xxxx___x;
                else if( kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_._xxxx__xxxxxxx_x___xx_x) nodeType = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__xxx_xx__xxxx_x_x_x;
                
                List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx> existing = new List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>();
                
                WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ added;
                // With force set, the whole duplicate check is skipped and the source always goes
                // to the shared add routine.
                if( force == false ) //----------------------------------------------------------------------------------------------
                {
           
                    // If this is not a forced add then check whether the node already exists. If it does then return it instead:
          
                    // Check using the location:
                    using( WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.___x___xxxxxxxxx_x__x__x connection = __xxx___xx_xxx_xx__x._xx__x____x___xxx__x_x__(brain._xxx__x__x_xxx_x_xxxx__x) )
                        existing = connection.______xxxxxxx_xx_x_xxxx_(nodeType, location);
            
                    // Keep only the nodes at this location:
                    existing = existing.Except(existing.Where(_ => _.Location != location)).ToList();
                
                    // At this point existing holds only nodes whose Location equals location
                    // exactly, compared ordinally, so case or trailing-slash differences count as
                    // different locations. When duplicates are not allowed and one of them carries
                    // the same SourceId, a distinct response is returned. With allowDuplicate true
                    // this check is skipped, yet the next step still returns any node found at the
                    // location.
                    if( allowDuplicate != true && existing.FirstOrDefault(_ => _.SourceId == sourceId) != null )
                        return __x_xx_x_xx__x_x_x__xx.__xxx_xxxx_x_xxxxxxx_();
                            
                    // If a node already exists at this location, drop the new one and return the existing node:
                    var origNode = existing.FirstOrDefault();
                    // The first match is taken, so with several nodes at one location the one
                    // returned depends on the order the connection's query yields.
                    if( origNode != null )
                    {
                        // The newly built source is not added; it is handed to this helper before
                        // the existing node is reported.
                        _xx___xxxx____x____x__xx._xx_x_x_____x__xxx_xx(source);
                        // The response carries the existing node's SourceType and SourceId, not
                        // the caller's sourceType and sourceId, plus one value read from the new
                        // source object.
                        return(__x_xx_x_xx__x_x_x__xx._xxx_xxxxx_x______xxx_xx(origNode.SourceType, origNode.SourceId, source._xx_x__x___xxxxxxx_x__xx ));
                    }
                }
            
                // Reached when force is set or when no node exists at the location.
                added = _x_x__xx__xx____x_xxx_(brain, source);
                
                // On success, only the first attachment in the returned data is wrapped into the
                // result.
                if( added.Succeeded() )
                    return __x_xx_x_xx__x_x_x__xx.__xx_x_x___x_____x_x____(added.Data.Attachments.First());
                
                // On failure, the add routine's error strings are passed through unchanged.
                return ResponseBase<__x_xx_x_xx__x_x_x__xx>.CreateError(added.Errors); 
            }
            
            
            // Add or update source and return
            public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ _______xxx_xxx___xx____(
                                                                                                                __xxxxxxx_x_x__x___x__xx brain, 
                                                                                                                Guid sourceId
                                                                                                              )
            {
                // Uses the same brain-state gate as the single-node entry point.
                if( brain._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx == false ) 
                    return ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_>._x__________x_x__xxx_x();
                    
                // The source is loaded by id through a helper rather than built from arguments,
                // and no duplicate check runs on this path.
                var source = _xx___xxxx____x____x__xx._xx_x___x__xx_xx__xxxxxx(sourceId);
                
                return _x_x__xx__xx____x_xxx_(brain, source);
            }
            
            
            // Add or update node and return
            WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ _x_x__xx__xx____x_xxx_(
                                                                                                                           __xxxxxxx_x_x__x___x__xx brain, 
                                                                                                                        WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._xxxx_x__x__x_xxx__xxx_x source )
            {
                // These locals are filled by the branch below. position stays 0 on the parent-name
                // branch and is only computed on the direct-thought branch.
                Guid thoughtId;
                Double position = 0d;
                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx node;
                string parentName, parentLabel;
                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx parent;
                
                // When this source flag is set, the node goes under a parent thought looked up or
                // created by name. Otherwise it attaches directly to the thought id stored on the
                // source.
                if( source._xx_x_xx_x__x__x_x_____ ) 
                {
                    // First we need the string name of the node it's under, and its label
                    switch( source._x_x__xx_x_x_xxxx__x_x_x )
                    {
                        // File kind: the parent name is the value with directory and extension
                        // removed, so a value of "report.pdf" gives a parent named "report", and
                        // no label is set.
                        case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_._xx_x__xxxxx_xx_x____x__:
                            parentName  = System.IO.Path.GetFileNameWithoutExtension(source.___x_xxxx_xx__x_x_x_xxxx);
                            parentLabel = null;
                            break;
                        // Text kind: the value is used as the parent name unchanged.
                        case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_.___x_x_x_x__x_xxxx_xxx_x:
                            parentName  = source.___x_xxxx_xx__x_x_x_xxxx;
                            parentLabel = null;
                            break;
                        // URL kind: two helpers of the same class derive a separate name and label
                        // from the value.
                        case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_._xxxx__xxxxxxx_x___xx_x:
                            parentName  = WelreLio._xx_x__x__x_x__x_x_xx._x___xx_xx_xx______x____._xx____xxx_x_xx____xxxx(source.___x_xxxx_xx__x_x_x_xxxx);
                            parentLabel = WelreLio._xx_x__x__x_x__x_x_xx._x___xx_xx_xx______x____.___xxx___xx____x___xx___(source.___x_xxxx_xx__x_x_x_xxxx);
                            break;
                        default:
                            // Any other kind throws here, before a parent is created or a node is
                            // stored; the kind is appended to the message.
                            throw(new Exception( _xx___xxx_xxx_x_x_xx_("", "\u000Cbî\r°´Ô$!") + source._x_x__xx_x_x_xxxx__x_x_x));
                    }
                    
                    // The helper gets the parent name, two fixed enum values, the source's thought
                    // id as a nullable Guid, a null Guid and two false flags. The first thought it
                    // returns is used as the parent.
                    parent = _x_x____x___xx_____x__(brain, parentName, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.__xxxx__xx_xxx_x_xx_____, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal, new Guid?(source.___xx__x_____xx__xx_x__x), default(Guid?), false, false)
                                                    .Thoughts.First();
                    
                    // The node hangs under the parent's id, not under the thought id stored on the
                    // source.
                    thoughtId = parent.Id;

                    // Only a non-blank label replaces the parent's label, so the File and Text
                    // kinds, which set it to null, leave an existing label untouched.
                    if(!string.IsNullOrWhiteSpace(parentLabel))
                        parent.Label = parentLabel;
                }
                else
                {
                    // No parent lookup here: the node attaches straight to the thought id the
                    // source holds.
                    thoughtId = source.___xx__x_____xx__xx_x__x;
                    
                    // The position is one less than the Item the helper returns for this thought
                    // and source value; an Item of 3 gives position 2.0.
                    position = ____xx_xxx_xxxx____x__(brain._xxx__x__x_xxx_x_xxxx__x, thoughtId, source.__x_x__x_xx_x_xx__x_xx_x).Item - 1d;
                }
                
                
                
                     // The node type passed in each branch matches the mapping used for the
                     // duplicate lookup. Any kind outside the three throws at the end of this
                     // chain.
                     if(source._x_x__xx_x_x_xxxx__x_x_x == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_._xx_x__xxxxx_xx_x____x__                                     ) // File
                    {
                        // The size and last-write time in UTC come from the file on disk. Reading
                        // Length throws FileNotFoundException when the path does not exist, and
                        // this routine has no catch, so that exception reaches the caller.
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(source._xxx__xx_xx_x___x__xx_);
                        node = new WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx(
                                                                brain.__xx__xxx___xxx_x__x___x, 
                                                                thoughtId, 
                                                                source.__x_x__x_xx_x_xx__x_xx_x, 
                                                                source.___x_xxxx_xx__x_x_x_xxxx, 
                                                                source._xxx__xx_xx_x___x__xx_, 
                                                                fileInfo.Length, 
                                                                fileInfo.LastWriteTimeUtc, 
                                                                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.____x____xxx_____xxxx___,
                                                                position
                                                            );
                    }
                    else if(source._x_x__xx_x_x_xxxx__x_x_x == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_.___x_x_x_x__x_xxxx_xxx_x) // Text
                    {
                        // Text nodes get a size of 0 and no timestamp, since there is no file to
                        // read.
                        node = new WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx(
                                                                brain.__xx__xxx___xxx_x__x___x, 
                                                                thoughtId, 
                                                                source.__x_x__x_xx_x_xx__x_xx_x, 
                                                                source.___x_xxxx_xx__x_x_x_xxxx, 
                                                                source._xxx__xx_xx_x___x__xx_,
                                                                0, 
                                                                null, 
                                                                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx._xx___xx__xx_xx_xxxx___x,
                                                                position
                                                            );
                    }
                    else if(source._x_x__xx_x_x_xxxx__x_x_x == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_._xxxx__xxxxxxx_x___xx_x) // URL
                    {
                        // URL nodes also get size 0 and no timestamp. Their node type is the only
                        // one the store routine queues for further processing.
                        node = new WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx(
                                                                brain.__xx__xxx___xxx_x__x___x, 
                                                                thoughtId, 
                                                                source.__x_x__x_xx_x_xx__x_xx_x, 
                                                                source.___x_xxxx_xx__x_x_x_xxxx, 
                                                                source._xxx__xx_xx_x___x__xx_,
                                                                0, 
                                                                null, 
                                                                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__xxx_xx__xxxx_x_x_x,
                                                                position
                                                            );
                    }
                    else
                        throw(new Exception( _xx___xxx_xxx_x_x_xx_(";\u001B\u0019ûúôûëÃÉ\u0094ù£º¹´\u009F\u0091\u0098\u0092\u0099jduyjqUC_{h", "") + source._x_x__xx_x_x_xxxx__x_x_x));

                
                // The source's own position value goes to the store routine, where it is used only
                // for queuing. The Double position computed above is passed to the node
                // constructor instead.
                return _xxx__xxx__xx__x__xxxx__(brain, node, source.__xx_x_x__x_xx_x__xx);
            }           
            
            
            // Updates / Adds node to brain:
            private WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ _xxx__xxx__xx__x__xxxx__(
                                                                                                                                 __xxxxxxx_x_x__x___x__xx brain, 
                                                                                                                                 WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx node, 
                                                                                                                                 WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x____x_x______xxxx__x position =
                                                                                                                                 WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x____x_x______xxxx__x._x___x_xx_x_x__________x 
                                                                                                                               )
            {
                // Every exception raised in the store sequence, including those from the
                // notification and queue calls, ends in the catch below rather than escaping.
                try
                {
                    // Do the add
                    brain.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("\u0013#04L(\u0014\u0013?ñøòùÉÅÊØÉ", "¯s{§18¯r©"), Array.Empty<string>());
                    // These three calls on the brain's members run in this order before the node
                    // itself is passed on: first with the node's SourceId wrapped by a static
                    // factory, then with no arguments, then with the node.
                    brain._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x.__xx__xx__xx__xx___xxx__(WelreLio._xxxxxx___xxx____xx_x__x.___xx______xx_x_xxx__x._x_xx__x__x__x_xxx_x_xxx._xx__x__x___xx_xxx_xxx_(node.SourceId));
                    brain._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x._____x___xxxxxx_x___x__();
                    brain._xxx__x_xxx_xx___xxx_x__.__x_x_____xx__xx_x_x__x_<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(node);
                    
                    // A Created change is raised with a null old value and the node's location as
                    // the new value, after the cast to the other node type.
                    _x___x__xx_x___xxxx_x_x_(brain, (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___)node, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.Created, (string)null, node.Location);
                    // A Delete entry is recorded before an Insert entry for the same node, so a
                    // node that is already present is replaced rather than doubled, as far as that
                    // member handles the pair.
                    brain._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(node, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Delete);
                    brain._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(node, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx.Insert);
                    
                    // The follow-up calls depend on the node's SourceType; any type other than
                    // these two goes straight to the common call below.
                    if(node.SourceType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x._x___x_x_xxx_____x_x__x)
                    {
                        // For this source type, a helper is called with the SourceId and true, and
                        // then the member is called with a one-element id array.
                        ____xx______x__x_xxxx_x(brain, node.SourceId, true);
                        brain._x_x__x_____xxxx__x_xxx.__________x__________xx(new System.Guid[] { node.SourceId });
                    }
                    else if(node.SourceType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x._xx___xx__xx_x_xx____)
                    {
                        // The other recognised source type makes a single member call with the id
                        // in a one-element array.
                        brain._x_x__x_____xxxx__x_xxx._xxxxx_x___xxx__x_xxx__x(new System.Guid[] { node.SourceId });
                    }
                    
                    // This runs for every source type, with the SourceId and false.
                    brain._x_x__x_____xxxx__x_xxx._xxxxxxxxx___xx____x_x_(new Guid?(node.SourceId), false);
                    
                    // Queue it for further processing
                    if(node.Type == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__xxx_xx__xxxx_x_x_x)
                    {
                        // Only URL-type nodes are queued, carrying the brain member, location,
                        // node id and the caller's position. The position defaults to the
                        // parameter's constant when the caller omits it.
                        var queued = new WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._xx___xxxxx_xxx_x__xxx(brain._xxx__x__x_xxx_x_xxxx__x, node.Location, node.Id, position);
                        _x__xx_xxxxxxx__xxx_x_x.__xx_xx_xx_xxx_x_xx_x_x_(queued, true);
                    }
                    
                    // Success wraps the stored node itself.
                    return(WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_.___xx___x_xx__xxxx_xxxxx(node));                       
                }
                catch( Exception ex )
                {
                    // The exception is logged first, whatever happens next.
                    _xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("\u00865q", "i¿\u001B¹\u009F|3"), new object[] { ex } ), 4746);
                    
                    // The bare throw rethrows with the original stack trace, so under a debugger
                    // the caller sees the exception instead of an error response.
                    if (System.Diagnostics.Debugger.IsAttached)
                        throw;

                    // Without a debugger, the caller receives the full exception text, stack trace
                    // included, as the only error message.
                    return ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_>.CreateError(new string[] { ex.ToString() });
                }
            }       
        #endregion
        
    }
}
