/*
 * A notes-editor panel that handles clicks, context menus and cached text lookups for thoughts. A
 * clicked link is matched in order against a descriptor prefix, a one-character prefix, a flag on
 * the event args, a check by an external helper, and finally a parsed navigation target. The
 * context-menu entry records the clicked position and any descriptor link, then picks a menu kind
 * from the selection range or the descriptor kind. A static dictionary keyed by (thoughtId, depth)
 * holds the resolve time and count for each pair, so repeat lookups skip the resolve until the
 * thought's last-modified time moves past the stored time. The text builder joins optional header,
 * body and id sections with the thought's text, capped at a fixed number of lines.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using Ixlerio;
using Ixlerio._xxx_x__xxx___x___x_xxx;
using System;
using Ixlerio.__xxxxx__x______x____xx;
using System.Collections.Generic;
using Xwt;
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._x__xx_____x____xx_xx_x_;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public partial class _xx_____x____x_xxx__x_x : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Click handler for links: the branches are tried in order and only the first match runs,
        /// and the flag on args at the end is set by every branch that does not throw.
        /// </summary>
        private void  __x__x_x_xxxxx_____x_x             (object                         sender      ,_xx_xx_x_x__x_xxx__x_xxx  args)
        {     
            // Descriptor links are tested first, so a descriptor link that also passes a later
            // test is still handled here.
            if (args._x_xxxx__xx_xx__xxxx__x.StartsWith(LinkMatching._x_______________x_xx__x.__x_xxx_xxxxxxx_x_____x_))
            {
                // The field is cleared before the new descriptor replaces the stored one.
                ___x___x_xx__xxx__xx._x__x_x_xxxx_x_x__x___x=null;
                 // The descriptor is kept in the property along with the click position from args,
                 // so code outside this method can read the last clicked link.
                 ____x_____x_x_xx_xxxxx__=new _x__xx_____x____xx_xx_x_.LinkMatching._x_______________x_xx__x (args._x_xxxx__xx_xx__xxxx__x );
                         ____x_____x_x_xx_xxxxx__.__x_xxx_xx_x___x__xx___ =args._x______x_xx__xxx_______;
                 // Dispatch on the descriptor's kind; a kind not listed here reaches the default
                 // branch and throws with the kind appended to the message.
                 switch (____x_____x_x_xx_xxxxx__._x__xxx_x_xxx______xxxx_)
                {                 case LinkMatching._xx_xxxx_xx__x_x_x.SwitchBrain :
                        __xx_x_xx_xx_x_xx__xx___(_x____xxxx___x_____xxxxx._x____xx_xxxxxx_x___ ,args.____xxxxxx___x_xxxx_x___  ,args.__xxx_xxx_x_xx____x___  ,null    );        
                        break;
                    case LinkMatching._xx_xxxx_xx__x_x_x.EditNode:
                        // alternateView starts from a setting; when that is off, it can still be
                        // turned on by the check below for the thought named by the descriptor.
                        bool alternateView=__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__xxxxx____x_x_x____xxx_;
                        if (!alternateView)
                        {
                            _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x thoughtOrMacro= ((____x_____xx_x_x_xx___xx)(_xx___xx_x_x_x_xx_x_x)).____xx___x__xx__x_xx____(____x_____x_x_xx_xxxxx__.______xx_xxx__xx_xx_xxx.Value);
                            _xxxxx_xxxx__x_xx____x.__x_x_____xxxxxx_x_xx___ result = _xx___xx_x_x_x_xx_x_x._x___x____x______xxxx_xx(thoughtOrMacro );                             
                            // Both parts must hold: the comparison must return exactly 0 and
                            // _xx_x__x___xxxxxx_xxx_x_ must return false for the resolved thought.
                            if (___x___x_xx__xxx__xx.__x___x_x_xx_x__________(result ,___x___x_xx__xxx__xx.__xxx_x___xx__xx_xx__x_x) == 0  && !_xx_x__x___xxxxxx_xxx_x_(    result  )   ) 
                            {
                                alternateView=true;
                            }
                        }                        
                        if (alternateView)
                        {
                            // The two branches make the same call with the same argument and
                            // differ only in the type argument passed to the generic lookup.
                            _xx_xxxx_xxxxx_xx__xxx_._x__x__xxxxx__x_x_x___x<_xxxx__x__xxx_x_x__x_x_x.____x________xxxx_xxxx__>().__xx__x_xx_xxx__xx_xx___(new _x_x_x_xxx____xx_xxxxx_(_xxx_x_xx_xxx_xx____xx__.___xx_x_x_x__x___xxx_x))   ;                            
                        }else
                        {
                            _xx_xxxx_xxxxx_xx__xxx_._x__x__xxxxx__x_x_x___x<_xxxx__x__xxx_x_x__x_x_x.__x_xx__xx__xx_x__xxx>().__xx__x_xx_xxx__xx_xx___(new _x_x_x_xxx____xx_xxxxx_(_xxx_x_xx_xxx_xx____xx__.___xx_x_x_x__x___xxx_x))   ;
                        }
                        break;
                    case LinkMatching._xx_xxxx_xx__x_x_x.RestructureBrain:
                        // The descriptor value is resolved to an item, and only its CalendarEvent
                        // is used.
                        var calendarEvent = ((____x_____xx_x_x_xx___xx)(_xx___xx_x_x_x_xx_x_x)).____x____x_x_x__x___x__x(____x_____x_x_xx_xxxxx__._xx_xxxxxx___xx___x_x_xx.Value).CalendarEvent;
                        // The bubble can be null, in which case the event is not applied anywhere.
                        var desktopIdeasBubble = __xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_  ;
                        if (desktopIdeasBubble is not null)
                        {
                            desktopIdeasBubble._xxx_x_x_xxx_x___x__x___(calendarEvent)  ;
                        }
                        break;
                    default:throw new Exception( __xxx_x_x_x_x__x_x_xx_x("", "\u0003~+³ÎË)ù\u00A0\u0088õ¯>") + $"{____x_____x_x_xx_xxxxx__._x__xxx_x_xxx______xxxx_}");
                }
            }else if (args._x_xxxx__xx_xx__xxxx__x.StartsWith(__xxx_x_x_x_x__x_x_xx_x("Ò", "öql\u001DJ§")))
            {
                // Substring(1) drops the single prefix character before the rest is forwarded.
                _x_xxx_xxx_x__x_xx_x_x._xx_xxxxx_____xx___x__(args._x_xxxx__xx_xx__xxxx__x .Substring(1));
            }else if (args._____x__x_x___xxx__xx__)
            {
                // The link text is parsed into a navigation type and two Guids written through out
                // parameters.
                _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x____xxx_xxxx_xxx_x nav_type;
                Guid thought_id;                 Guid macro_id;
                nav_type=_xxxxx_xxxx__x_xx____x._xxx__x_xx____x__x___xxx.____x___xxx_x__x_x_x_x_(args._x_xxxx__xx_xx__xxxx__x, out thought_id, out macro_id);
                // A MacroItem link passes a one-element list holding macro_id, with true as the
                // second argument.
                if (nav_type== _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x____xxx_xxxx_xxx_x.MacroItem)
                {
                    ((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).__xx__x_x___xxx_x__xxxx_._xxx__xxxxxx__x__xxx__(new List<Guid>(){macro_id }  ,true);
                }else if (nav_type ==_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x____xxx_xxxx_xxx_x.Thought)
                {
                    // A Thought link acts only when the parsed thought_id equals the id read from
                    // the cast object; otherwise nothing is forwarded in this branch.
                    if (thought_id == ((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).__x___xxxx__x_x______x__)
                    {
                        ((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).__xx__x_x___xxx_x__xxxx_._xxx__xxxxxx__x__xxx__(new List<Guid>(){macro_id }  ,true);
                    }
                }else
                {
                    // Any other navigation type is forwarded with the raw link text.
                    ______xxx_x__xxxxxxx_x_x._x_xxxxx_x__xx_x__x__x_x(args._x_xxxx__xx_xx__xxxx__x ,true);
                }
            }else if (_x_x_xxx__x____x_xx_xx._x___xx_xxx_xxx_xx_x__x.__x__xx___x_xx___x_x____(args._x_xxxx__xx_xx__xxxx__x ) && __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx_x__x_xx_x_xxx__x_x_x&& ___x___x_xx__xxx__xx is not null    && ! _xxxxx_xxxx__x_xx____x._xx_x_x__x__xxxxxxxx__x._x_xxx___x__xxx_xxxx_   (args._x_xxxx__xx_xx__xxxx__x) )
            {
                // Reached only when the helper accepts the text, the setting is on, the field is
                // non-null and the last check rejects the text.
                ___x___x_xx__xxx__xx.__x_xx__x____xx____x_x(args._x_xxxx__xx_xx__xxxx__x );
            }else
            {
                // Fallback branch; the out parameters arrive in the order source_macro_id, then
                // target_id.
                _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x____xxx_xxxx_xxx_x nav_type;
                Guid source_macro_id, target_id;
                nav_type=_xxxxx_xxxx__x_xx____x._xxx__x_xx____x__x___xxx.____x___xxx_x__x_x_x_x_(args._x_xxxx__xx_xx__xxxx__x, out source_macro_id, out target_id);
                // The target stays null unless the type is MacroItem, or Thought with a source
                // equal to the current id.
                Guid? nullable_target_id =null;
                if (nav_type ==_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x____xxx_xxxx_xxx_x.MacroItem)
                {
                    nullable_target_id=target_id;
                }else if (nav_type== _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x____xxx_xxxx_xxx_x.Thought && source_macro_id==((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).__x___xxxx__x_x______x__)
                {
                    nullable_target_id=target_id;
                }
                if (nullable_target_id.HasValue)
                {
                    // The pending target and the click coordinates are stored before the link text
                    // is forwarded below.
                    ___x_x_xx_xxxxx__xxxx_xx =new _xx_____x____x_xxx__x_x._x_xx_xx_x_xx____xx_x__   (nullable_target_id.Value  ,args.____xxxxxx___x_xxxx_x___  ,args.__xxx_xxx_x_xx____x___);
                }
                ______xxx_x__xxxxxxx_x_x._x_xxxxx_x__xx_x__x__x_x   (args._x_xxxx__xx_xx__xxxx__x ,true);
            }
            // Set on every path through the method except the throwing default case.
            args.__x_x__x_xx__x_xx_x_x__=true;
        }
        /// <summary>
        /// Returns true only when the platform check reports IsMac, the setting is on, and the
        /// thought's kind is SavedSearch, FolderNode or DynamicThoughts; any other kind, or either
        /// check failing, gives false.
        /// </summary>
        private bool _xx_x__x___xxxxxx_xxx_x_           (_xxxxx_xxxx__x_xx____x.__x_x_____xxxxxx_x_xx___                      thought   )
        {                        
            if ( ! _xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac || !__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_____xx_x__x__x___x_xx)
            {
                return false ;
            }
            if ( thought.__x___x___x_xxxx_xxx_xx_ !=_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.SavedSearch && thought.__x___x___x_xxxx_xxx_xx_ !=_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.FolderNode && thought.__x___x___x_xxxx_xxx_xx_ !=_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.DynamicThoughts )
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the string built on its first line, and may first run a resolve for that string
        /// and depth; resolvedCount and refreshed report the cached count and whether a resolve
        /// ran.
        /// </summary>
        public string _x_x__x_x_____x__x____xx   (Guid                        thoughtId      ,    int                    depth   ,   out  int    resolvedCount,   out  bool    refreshed    )
        {
            // The string is built from pieces around depth and thoughtId; it is passed by value
            // below, so the value returned is always this one.
            string result=__x_xx___x__xxx____xx_.__xxx_x_xxxx_x_____x____.__xx__xxxxx___x_x__x_x_(__xxx_x_x_x_x__x_x_xx_x("ÚôÖÌ\u009D", "'ÑSH¾\u001B1\u009EW") + depth + __xxx_x_x_x_x__x_x_xx_x("Ø", "gìû¥ß\u0004\u0015") + thoughtId + __xxx_x_x_x_x__x_x_xx_x("\u0080ÅÒ¤", "½;¢\u0013j\nG\u000F"));
            var originalDepth=depth;
            DateTime threoritical_last_modified       ;

            // The time hash is computed for HeaderLabel content, and the thought's last-modified
            // time comes back through the out parameter.
            string time_hash=__xxxx__x___x_xxx__xxx_    (thoughtId ,_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.HeaderLabel     ,out threoritical_last_modified);
            Tuple<Guid,int> key_to_find=new Tuple<Guid, int>(thoughtId,depth);
            Tuple<DateTime,int> already_resolved   ;
            // Resolve when no entry exists for (thoughtId, depth), or when the stored time is
            // earlier than the last-modified time; for example, an entry stored at 10:00 is reused
            // for a thought last modified at 09:59 but refreshed for one modified at 10:01.
            if ( !_x_xx__x___x_xx_x__x_xx_.TryGetValue(key_to_find  ,out already_resolved) ||already_resolved.Item1 <threoritical_last_modified)
            {
                ___xxxx__x_x__x__xx___x_(time_hash      ,_xx___xx_x_x_x_xx_x_x.__x__x___xx______x__(thoughtId)   ,result  ,depth ,originalDepth,10,216  
                    ,out resolvedCount ,1.2f,_x___x_____xx___x_x___x_());
                // The entry is stamped with UtcNow rather than the last-modified time, so the next
                // lookup compares against the moment of this resolve.
                already_resolved=new Tuple<DateTime, int>(DateTime.UtcNow ,resolvedCount);
                _x_xx__x___x_xx_x__x_xx_  [key_to_find]=already_resolved;
                refreshed    =true;
            }else   
            {
                refreshed    =false;
            }
            // On both paths the count is read back from the cache entry, so a cache hit reports
            // the count from the earlier resolve.
            resolvedCount =already_resolved.Item2;
            return result;
        }
        /// <summary>
        /// The dictionary is static, so clearing it drops cached entries for every instance and
        /// forces the next lookup of each key to resolve again.
        /// </summary>
        public static void _x_x______xx_xx__xx_x_xx()          
        {
            _x_xx__x___x_xx_x__x_xx_.Clear();
        }
        /// <summary>
        /// Builds the display text for a thought from optional header, body and id sections
        /// followed by its text, which is cut after its 101st line break.
        /// </summary>
        public string __xxxx__x___x_xxx__xxx_(Guid      thoughtId         ,          _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ contentKind       ,   out       DateTime        lastModified )
        {
            var unreffilteredText=((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)._____xx__x___xxx_xx___xx(      thoughtId,             contentKind       ,out var revision        ,out lastModified ,false         );         
            int lines=0;
            {
                // The loop stops before the last character, so a line break in the final position
                // is never counted.
                for (int i = 0; i < unreffilteredText.Length - 1; i++)
                {
                    if(unreffilteredText[i] =='\n')
                    {
                        lines++;

                        // On the 101st line break the text is cut just after it; for example, a
                        // 150-line text keeps its first 101 lines, each ending in a line break.
                        if(lines > 100   )
                        {

                            unreffilteredText=  unreffilteredText.   Remove(i+1);
                            break;
                        }
                    }
                    
                }
            }

            // The header section is added only while this flag is set; otherwise it stays empty.
            var headerModel="";

            if(__xxxxxxx_xxxxx_xxx_x_)
            {
                headerModel=_______x_xxxxxxxx__xxxx.___x_xx_xxxxx__xx_x_xx(thoughtId,             contentKind       )+__xxx_x_x_x_x__x_x_xx_x("¼", "^ù\u001DA\u0006\u00ADIrìl}");
            }
            
            
            string body="";
            // The body needs both the flag and a non-empty result from the cast object for the
            // same thought and content kind.
            if(_x_xxx______x_x_x_x__xx_ &&   !string.IsNullOrEmpty(   ((____x_____xx_x_x_xx___xx)(_xx___xx_x_x_x_xx_x_x)).__xxx__xx___xx______x_(      thoughtId,             contentKind     ) ))
            {                
                body=_______x_xxxxxxxx__xxxx._x__x_x__xx___xx__x__xxx(      thoughtId,             contentKind       )+__xxx_x_x_x_x__x_x_xx_x("´", "");
            }

            string idHeader=_______x_xxxxxxxx__xxxx.__xxx_x_x_x____x_xx_x_ (thoughtId,contentKind);

            // The separator is appended only to a non-empty id section, so an empty one adds
            // nothing to the result.
            if( idHeader.Length > 0 )
            {
                idHeader=idHeader+__xxx_x_x_x_x__x_x_xx_x("\u000B", "X,÷\u0084");
            }

            // If the text ends with the first marker, its last character is dropped; otherwise a
            // suffix is appended unless the text already ends with the second marker.
            if ( unreffilteredText.EndsWith(__xxx_x_x_x_x__x_x_xx_x("£º", "")))
            {
                unreffilteredText=unreffilteredText.Remove(unreffilteredText.Length-1 )    ;
            }else  if(!unreffilteredText.EndsWith(__xxx_x_x_x_x__x_x_xx_x("Û", "JM¦\u0093Q½ì")))
                unreffilteredText+=__xxx_x_x_x_x__x_x_xx_x("\u0002", "")  ;


            // Sections are joined in a fixed order: header, body, id section, then the trimmed
            // text.
            return  headerModel + body+idHeader+unreffilteredText;


        }

        /// <summary>
        /// Set only inside this class, from the value computed at the context-menu position.
        /// </summary>
        public Ixlerio.__xxxxx__x______x____xx.___xx___x__x_xxx_x_xxxx_ _xx_x_x_x__x_x___x__xx_ { get;private set; }
        public _x__xx_____x____xx_xx_x_.LinkMatching._x_______________x_xx__x ____x_____x_x_xx_xxxxx__ { get;set; }
        /// <summary>
        /// Context-menu entry: records the position, resets and possibly rebuilds the descriptor,
        /// then shows one menu kind and stops.
        /// </summary>
        public void ____xxxx__xxxx_____x_x__(float x    ,float y      ,Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ position   )
        {
            __x__xxx____xxx_xx__x__x   =position;
            _xx_x_x_x__x_x___x__xx_ =   _x_xxx_xxx_x__x_xx_x_x.__xxx_x_xxxxx_xx_x_xx_ ( position );
            // The descriptor is reset on every call so a link from an earlier position is not
            // reused here.
            ____x_____x_x_xx_xxxxx__ =null    ;

            _x_xxx_xxx_x__x_xx_x_x._xx__x__x___x_xx_____x_x(position,out var linkText              ,out var linkTarget          ,out var linkStart  ,out var linkEnd                ,out var isLink      );

            // A descriptor is built only when the link target is non-null and starts with the
            // descriptor prefix.
            if(linkTarget != null && linkTarget.StartsWith(LinkMatching._x_______________x_xx__x.__x_xxx_xxxxxxx_x_____x_))
            {

                ___x___x_xx__xxx__xx._x__x_x_xxxx_x_x__x___x = null;
                ____x_____x_x_xx_xxxxx__ =new(linkTarget)   {__x_xxx_xx_x___x__xx___=position};
            }


            // When this check on the stored position fails, the menu is chosen from the selection
            // range and the method returns without looking at the descriptor.
            if (!__x_x_xxxx_xxx___xx__x__._____x_____x_x_x_(__x__xxx____xxx_xx__x__x, __x__xxx____xxx_xx__x__x   ,false, false))
            {
                __x_x_xxxx_xxx___xx__x__._x_xx__x_x__xx_xx_xxx_x  (    __xx_____xxx_x____x_xxxx   ,false ,out var   rangeStart        ,out _            );
                __x_x_xxxx_xxx___xx__x__._x_xx__x_x__xx_xx_xxx_x  (    _xx__x__x_xx__xx_ ,false      ,out _                 ,out var rangeEnd         );                                
                var others=    _xx_xxxx_xxxxx_xx__xxx_.__xx__x____xxx__x__x__xx (position   ,_x_xxx_xxx_x__x_xx_x_x );
                // Both range bounds are inclusive, so a position exactly at rangeStart or rangeEnd
                // gets the in-range menu kind.
                if(__x__xxx____xxx_xx__x__x   >=rangeStart &&__x__xxx____xxx_xx__x__x   <=rangeEnd )
                {
                    __xx_x_xx_xx_x_xx__xx___(     _x____xxxx___x_____xxxxx._xx_xxxx_xx__xx_x___xx_ ,x,  y, others    );
                }else
                {
                    __xx_x_xx_xx_x_xx__xx___(      _x____xxxx___x_____xxxxx.__x___x_x__x_xxx____xxxx ,x,  y, others    );
                }

                return;
            }



            // With a descriptor, only the EditNode, RestructureBrain and SwitchBrain kinds lead to
            // any action; with no descriptor the default menu is shown.
            if(____x_____x_x_xx_xxxxx__ is not null)
            {
                if(____x_____x_x_xx_xxxxx__._x__xxx_x_xxx______xxxx_ == LinkMatching._xx_xxxx_xx__x_x_x.EditNode)
                {
                    // EditNode makes this call with null and false instead of showing a menu.
                    _xx_xxxx_xxxxx_xx__xxx_._xxx_xx_____x_xxxx_x_x(null,false);
                    return;
                }else if(____x_____x_x_xx_xxxxx__._x__xxx_x_xxx______xxxx_ == LinkMatching._xx_xxxx_xx__x_x_x.RestructureBrain)
                {
                    // The descriptor's value is copied into the bubble's nested field before the
                    // menu opens; this dereferences the bubble with no null check.
                    __xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_._xx_xxxxx___xxxx____._xxx__xx__xx_xxxxx_x___x._x____x_xxx__x_xx__xx_x_ = ____x_____x_x_xx_xxxxx__._xx_xxxxxx___xx___x_x_xx;
                    __xx_x_xx_xx_x_xx__xx___(  _x____xxxx___x_____xxxxx._______xxxxxx_x_xxxx  ,x,  y, null   );
                    return;

                }else if(____x_____x_x_xx_xxxxx__ ._x__xxx_x_xxx______xxxx_ == LinkMatching._xx_xxxx_xx__x_x_x.SwitchBrain)
                {
                    __xx_x_xx_xx_x_xx__xx___(  _x____xxxx___x_____xxxxx._x____xx_xxxxxx_x___ ,x,  y, null   );
                    return;
                }
            }else
            {
                 __xx_x_xx_xx_x_xx__xx___(  _xx_____x____x_xxx__x_x._x____xxxx___x_____xxxxx.____x_xx_xxxx___x_x_x_x  ,x,  y, null   );
            }

        }
        /// <summary>
        /// Acts only when item is of the matching type: the item is stored before its menu is
        /// shown, and any other item is ignored.
        /// </summary>
        public void __x__x___x_xx_x__xxx_xx( float x,float y, Ixlerio.__xxxxx__x______x____xx._x__xxxx_xxxxx_xxx__xxx item      )
        {               
            if(   item is Ixlerio.__xxxxx__x______x____xx.__xx_______xx__xxx__xxx_)
            {   
                ___xx_x_x_xx_____x_xxx_x   =   item;
                __xx_x_xx_xx_x_xx__xx___( _x____xxxx___x_____xxxxx.___xx_x_x_x_x_x___x_xxx, x,y,null);
            }
        }
        public void _xxx___x__xxx_x___x___xx( float x,float y , Ixlerio.__xxxxx__x______x____xx._x__xxxx_xxxxx_xxx__xxx item )
        {
            
            // Inverts the flag on each call.
            ____xx_x_____xxxxx__.                _____x_xx_xxxx_x____xx_                =    !                    ____xx_x_____xxxxx__.                _____x_xx_xxxx_x____xx_;

            }
        
		/// <summary>
		/// Rewrites one span of a thought's stored text: six descriptor fields at indexes 0 to 5
		/// give two Guids, a line index, a start index, a length and a tick count, and Guid.Parse
		/// or int.Parse throws on a malformed field.
		/// </summary>
		void _x_x_xx_____x_xx____xxx(LinkMatching._x_______________x_xx__x descriptor)
		{
            
            var brainContext=Guid.Parse(descriptor.______xxx___xxxx_x_x_xx[0]);
            Guid durableTIDAssociated = Guid.Parse(descriptor.______xxx___xxxx_x_x_xx[1]);

            int atLine=int.Parse(descriptor.______xxx___xxxx_x_x_xx[2]);
            int startIndex=int.Parse(descriptor.______xxx___xxxx_x_x_xx[3]);
            int length=int.Parse(descriptor.______xxx___xxxx_x_x_xx[4]);

            // The sixth field is read as a tick count for the expected timestamp.
            DateTime cutoffTimeStamp=new (long.Parse(descriptor.______xxx___xxxx_x_x_xx[5]));

            // The stored text is read for HeaderLabel content, and its current timestamp comes
            // back through the last out parameter.
            var fixedText=((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)._____xx__x___xxx_xx___xx(   durableTIDAssociated,_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.HeaderLabel      ,out var lastMod,     out var currentTimeStamp             ,false    );

            // Any mismatch with the expected timestamp logs, shows a caption and message, and
            // returns without writing, so a span is never applied to text that changed since the
            // link was made.
            if(    cutoffTimeStamp  !=    currentTimeStamp  )
            {
                _____x_xx_______x__x__._xx___x__x_x__x___x_x__( _x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_x_x_x_x__x_x_xx_x("àÚÈ¦¹ñ¾°\u0094Í", "") + durableTIDAssociated + __xxx_x_x_x_x__x_x_xx_x("\u00A0ðëçù\u0083ÇÞÜÖ\u00A0¤±¿Â\u009A\u0099\u0099\u009Dc-y~L]YXP6l'?\u0019\u001CO\u0001\u001C÷«ñøÌÄÛÙÝ·¯µö", ""), Array.Empty<object>()), 1119  );
                string caption=      _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(__xxx_x_x_x_x__x_x_xx_x("3ëÿ÷êåÃÇÁÓ±ä\u0092¹±\u0088\u0082\u0080·jdzUzHY]T,\u0007?#;(\u0003\u0017\u0013çáêò", ""), 0, false);
                string message=      _xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(__xxx_x_x_x_x__x_x_xx_x("", "2\u008E®ð¦\u0007f"), 1, false);

                __x_xx___x__xxx____xx_._xx_xxx_______x____x__._xxxxxxxx__x_x_x_x___x_x(caption, message      );
                return;
            }

            // Line indexes refer to the text split on '\n'; an atLine outside the split array
            // throws.
            var splitedCloudText=fixedText.Split('\n');

            var currentThoughtObj=((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).____x__xxxxxx___x_xxx(brainContext).Thought ;


            var utoId=_xx_xx___xx_xxx__xx_xx__(currentThoughtObj) ;

            var destNode=splitedCloudText[atLine  ];

            // Substring throws when startIndex plus length runs past the end of the line.
            var str=destNode.Substring(startIndex,length  );

            // The selected span is wrapped in markers with the id from _xx_xx___xx_xxx__xx_xx__
            // placed between them.
            var newValue=   __xxx_x_x_x_x__x_x_xx_x("ï", "") +str+__xxx_x_x_x_x__x_x_xx_x("ê\u0096", "KÊ¸è¹ü«Ü")+utoId    +__xxx_x_x_x_x__x_x_xx_x("õ", "Utò ×XQê");

            // For example, line "abcdef" with start 2 and length 3 gives before "ab", span "cde"
            // and after "f", and the line becomes before, new value, after.
            var before=     destNode     .Remove (startIndex                      );

            var after=destNode    .Substring (startIndex+length);
                                   
            destNode=before   +newValue+after;
            splitedCloudText[atLine]=destNode;


            // Lines are joined back with this separator before the text is saved.
            fixedText  =string.Join  (__xxx_x_x_x_x__x_x_xx_x("Ý", "$Õ\u0083ZÁáèK")  , splitedCloudText    );


((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)._x__xxx_x_xxx_xx_xx___x(durableTIDAssociated, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.HeaderLabel, fixedText, false, _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___.cloudAndName);

// Runs only after the save, and is skipped when the timestamp check returned early.
__x______x__xxx___xx__x_(        ___x_xx__x__xxx_x_xx___  , _xxx_x__x_xx_xxx_x_x_,false     )      ;

		}
		/// <summary>
		/// Forwards the event's value together with the two fields only when the flag is set or the
		/// current item's kind is FolderNode.
		/// </summary>
		void _x_x__x__x_x_xx______xxx	(object sender, _xxxxx__x___x_x_x_____x_ args )
        {
            if ( _xxx_xx_____x_x___x_x__ ||_x_x_x____xxxx_x_xxxxx_.__x___x___x_xxxx_xxx_xx_ == _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.FolderNode)
            {
                ((____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)._x__xx__x__xxx__x__(   args.__x__x_______x__x__x    ,___x_xx__x__xxx_x_xx___  ,  _xxx_x__x_xx_xxx_x_x_ );
            }
		}
    }

     
	
}
