/*
 * Builds Xwt menu items for history navigation, open windows, the active window's tabs, a sorted
 * list of brains and bookmarks, all read from static state on _xx__x_xx_x_____x_x_xxx rather than
 * from the arguments. Each builder creates its items fresh on every call and wires a click handler
 * that captures the objects it needs. History clicks call _xx_xx_x__x_x_x_xxxx__x with a signed
 * offset and then pass a notice to ___x__x___xxx__xxxx_____. Window and tab entries are checkboxes
 * ticked by reference identity with the current selection. The bookmark builder hands its submenu
 * to ___xxx____xxx__xx__xx__ to be filled after its own fixed entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__x___x___x____x_x_xx___.__x__x_____xx__x_xx.__x____xx__x__xxx___x;
using WelreLio.__x___x___x____x_x_xx___.__x__x_____xx__x_xx.__x____xx__x__xxx___x.______x___;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public partial class __x_x____xx_x_x_____x
    {
        /// <summary>
        /// Returns one item, or one parent with a submenu, for the back (back true) or forward
        /// list. With no brain, or with at most one history entry, the result is just
        /// __x__xxxx_x_xx_xxxxxx_xx(context). Otherwise the submenu starts with that context item
        /// and then holds the built entries from index 1 on, so entry 0 is never added. For
        /// example, a back list that reverses to [C, B, A] gets offsets -1, -2 and -3, and the
        /// submenu shows the context item, then B(-2), then A(-3).
        /// </summary>
        static List<Xwt.MenuItem> CreateHistoryItems(__xxx_x___xx___xxxxxxx__ context, bool back){
            List<Xwt.MenuItem> result=new List<Xwt.MenuItem>();
            _xxx_xxxxxxxx____xx___x brain=_xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__;
            if(brain!=null){
                var history=brain.__xxxx__x_x__x_x___x_x();
                if(back)
                {
                    var list1=history._xxx__x_xxxxxx_xxxx___xx;
                    // Reversal makes position i carry offset -(i+1), so the entry one step back
                    // comes first.
                    list1.Reverse();
                    List<Xwt.MenuItem> list2=new List<Xwt.MenuItem>();
                    int step=-1;
                    for(int i=0;i<list1.Count;i++){
                        // Copying step into a loop-local offset gives each click handler its own
                        // value. Capturing step directly would make every handler see its final
                        // value.
                        int offset=step;
                        string label=list1[i]._x_xx_xxx_x_xxxxxx_x____;
                        var item=new Xwt.MenuItem(_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("", ""), new string[]{label}));
                        item.Clicked+=delegate {
                            // The negative offset moves back that many steps.
                            brain._xx_xx_x__x_x_x_xxxx__x(offset);
                            // For offset -1 the notice shows the entry's label. Otherwise it shows
                            // the step count as a positive number plus a suffix, so offset -3
                            // gives 3 followed by that suffix.
                            var notice = _xxxx______xxxxxx_x.___x____x_x__xxx_xxxxxxx(_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("îÏÂËÞ¡¨ú\u009E\u0086\u0080\u0084Ù«hi{", ""), new string[]{offset==-1?label:(-offset)+______xxxx__xxx_x___xx("c+2,6\t\u0003\u0007", "Ì¹®\u000E\u001C^<=å[")}),_xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__.___x___xxxx___xx_xx____,_xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx,_xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Navigation,default(_x___xx_x_x_x_x___x_xxx));
                            ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(notice);
                        };
                        list2.Add(item);
                        step--;
                    }
                    // An empty or single-entry list still yields exactly one item, so the result
                    // never comes back empty.
                    if(list2.Count<=1){
                        var single=__x__xxxx_x_xx_xxxxxx_xx(context);
                        result.Add(single);
                    }else{
                        var parent=new Xwt.MenuItem(_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("Duyk\u000By]^.", ""), 0, false));
                        result.Add(parent);
                        parent.SubMenu=new _xx_____x_x_xxxx__xxx_();
                        var first=__x__xxxx_x_xx_xxxxxx_xx(context);
                        parent.SubMenu.Items.Add(first);
                        // Starting at 1 skips list2[0], whose place is taken by the context item
                        // added just above.
                        for(int i=1;i<list2.Count;i++)
                        {
                            parent.SubMenu.Items.Add(list2[i]);
                        }
                    }
                }else{
                    // Forward entries keep their given order and get positive offsets 1, 2, 3 in
                    // that order.
                    var forwardList=history.__xxxx_xxxx__xx___xx__xx;
                    List<Xwt.MenuItem> items=new List<Xwt.MenuItem>();
                    int counter=1;
                    for(int i=0;i<forwardList.Count;i++){
                        string label=forwardList[i]._x_xx_xxx_x_xxxxxx_x____;
                        var item=new Xwt.MenuItem(_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("óØÓ¨\u00AD½¾Ï\u00AD\u008B\u009F\u0089+^v~N", "2\u0019Ç\u009DeE"), new string[]{label}));
                        // This loop-local copy of counter plays the same role as offset in the
                        // back branch, one value per handler.
                        int offset=counter;
                        item.Clicked+=delegate {
                            brain._xx_xx_x__x_x_x_xxxx__x(offset);
                            // Offset 1 shows the label. Any larger offset shows the number
                            // followed by a suffix.
                            var notice = _xxxx______xxxxxx_x.___x____x_x__xxx_xxxxxxx(_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("\u000C-<%<\u0003\u000E\\<äîú»ÎÆÎÞ", "B²Wôû3¥t\t}©\u001C"), new string[]{offset==1?label:offset+______xxxx__xxx_x___xx("", "±µÝw1\u0093üxL²S")}),_xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__.___x___xxxx___xx_xx____,_xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx,_xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Navigation,default(_x___xx_x_x_x_x___x_xxx));
                            ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(notice);
                        };
                        items.Add(item);
                        counter++;
                    }
                    // This uses the same collapse rule as the back branch: zero or one entries
                    // produce the single context item.
                    if(items.Count<=1){
                        var single=__x__xxxx_x_xx_xxxxxx_xx(context);
                        result.Add(single);
                    }else{
                        var parent=new Xwt.MenuItem(_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("¹\u009Em\u007F?JzBB", ""), 0, false));
                        result.Add(parent);
                        parent.SubMenu=new _xx_____x_x_xxxx__xxx_();
                        var first=__x__xxxx_x_xx_xxxxxx_xx(context);
                        parent.SubMenu.Items.Add(first);
                        // Index 0 is skipped here too.
                        for(int i=1;i<items.Count;i++)
                        {
                            parent.SubMenu.Items.Add(items[i]);
                        }
                    }
                }
            }else{
                // Without a brain, only the context item is offered.
                result.Add(__x__xxxx_x_xx_xxxxxx_xx(context));
            }
            return result;
        }
        /// <summary>
        /// Adds one unchecked checkbox per window, then ticks the one that is the current window.
        /// Clicking presents that window as an Xwt.WindowFrame. The cast throws if the object is
        /// not one.
        /// </summary>
        static List<Xwt.MenuItem> CreateWindowItems(){
            List<Xwt.MenuItem> result=new List<Xwt.MenuItem>();
            foreach(var window in _xx__x_xx_x_____x_x_xxx._xxx_x__x_xx_xx_xx_x_x_x)
            {
                var checkbox=___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__(window._____x_xx_xxxx_xxxx_x__x._x___x_xx_______x_xxx___._xx_xx_x__x_x___xx__x_x_,false);
                checkbox.Clicked+=(sender, args) => {
                    ((Xwt.WindowFrame)window).Present();
                };
                // The casts to object force a reference comparison, so an overloaded == on either
                // type is not used.
                checkbox.Checked=(object)window==(object)_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__;
                result.Add(checkbox);
            }
            return result;
        }
        /// <summary>
        /// Lists the tabs of the current window as checkboxes, or returns an empty list when there
        /// is no current window.
        /// </summary>
        static List<Xwt.MenuItem> CreateTabItems()
        {
            List<Xwt.MenuItem> result=new List<Xwt.MenuItem>();
            if(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__==null)
            {
                return result;
            }
            // The window is held in a local so each handler changes the tab of the window that was
            // current when the menu was built, even if another window becomes current later.
            var activeWindow = _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__;
            foreach(var tab in activeWindow._____x_xx_xxxx_xxxx_x__x._xx_x___xxx__x_x__xx___x._xxx_______xx___xx___x_x)
            {
                var checkbox=___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__(tab._xx_xx_x__x_x___xx__x_x_,false);
                checkbox.Clicked+=(sender, args)=>{
                    // Clicking only assigns the tab as that window's selected tab. Any reaction to
                    // the change happens in the setter.
                    activeWindow._____x_xx_xxxx_xxxx_x__x._x___x_xx_______x_xxx___=tab;
                };
                // A reference comparison ticks only the tab that is already selected.
                checkbox.Checked=(object)tab==(object)activeWindow._____x_xx_xxxx_xxxx_x__x._x___x_xx_______x_xxx___;
                result.Add(checkbox);
            }
            return result;
        }
        /// <summary>
        /// Returns null when there is no host. The label item is built before that check, so in
        /// that case it is discarded. When _xxx_x__xxxxx_x_x___xxxx is set, an item with an empty
        /// submenu is returned.
        /// </summary>
        static Xwt.MenuItem CreateBrainsMenu(__xxx_x___xx___xxxxxxx__ context)
        {
            _x_x__x_xxxx___x_x__xxx host = _xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__;
            var menuItem = new Xwt.MenuItem(_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("TEI[\u001Bo\"<4<\r\u0003\u001D\u001B\töú", "nÐ6£ÕJ`è{f¹"), 0, false));
            if(host==null)
            {
                return null;
            }
            menuItem.SubMenu=new _xx_____x_x_xxxx__xxx_();
            if(_x___xx__xx_xx____x___x._xxx_x__xxxxx_x_x___xxxx){
                return menuItem;
            }
            var brains = ((_xxx_xxxxxxxx____xx___x)host).__xx_x_x__xx___x__xxx();
            // Sorting by Name uses the default string comparer. ToArray is needed because brains
            // is read through Length below.
            brains=brains.OrderBy(brain =>brain.Name).ToArray();
            // With no entries, one disabled item fills the submenu so it is not shown empty.
            if(brains.Length==0){
                var empty = new Xwt.MenuItem(_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("ÅûÕÃÁÎï\u0086\u00A0\u0085¼\u0092\u008E\u0096«dx`diW", "Q\u009Eí¹&\nÔ»±X\u008A"), 0, false));
                empty.Sensitive=false;
                menuItem.SubMenu.Items.Add(empty);
                return menuItem;
            }
            foreach(var entry in brains)
            {
                var brainInfo = entry;
                ___x____xx_x_xxxx____xxx checkbox =___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__(brainInfo.Name,false);
                // The null check on ___xx__x_xx_x_________ comes first, so comparing Ids cannot
                // throw when nothing is open. Only the entry whose Id matches is ticked.
                if(_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_.__x_xxx__x___xx_x__xx_x.___xx__x_xx_x_________!=null&&brainInfo.Id==_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_.__x_xxx__x___xx_x__xx_x.___xx__x_xx_x_________.__x__xxx_xxxxxxx_x__xx_x){
                    checkbox.Checked=true;
                }
                checkbox.Clicked+=(object sender, EventArgs args)=>{
                    // The object returned by the host for this entry is passed on to
                    // _xx___x_xxxxx_xxx_xx_xx.
                    var opened = host.__x__xx_x_x____x__xxxx_(brainInfo);
                    _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_.__x_xxx__x___xx_x__xx_x._xx___x_xxxxx_xxx_xx_xx(opened);
                };
                menuItem.SubMenu.Items.Add(checkbox);
            }
            return menuItem;
        }
        /// <summary>
        /// The scope picks between a global and a local variant, which differ in label, excluded
        /// Ids, the add entry and the parent and root Ids passed on. Returns null when there is no
        /// brain or its _x__xx_xx_____xxx__xx_x is null.
        /// </summary>
        static Xwt.MenuItem CreateBookmarksMenu(__xxx_x___xx___xxxxxxx__ context,_x_xx_x___x_x__xx____xxx scope)
        {
            _xxx_xxxxxxxx____xx___x brain = _xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__;
            bool isGlobal=scope==_x_xx_x___x_x__xx____xxx.__xxx__xx_x___x_xxx_x_x_;
            var menuItem =new Xwt.MenuItem(_xxx__x__x__x_x_xx_x_x__.GetText(isGlobal?______xxxx__xxx_x___xx("êßÚÓ¤¢·ôµ\u0080\u0080\u0083\u009Amx=HDXCW^!\u001F3>", "\u001Bô÷¡¨Í\u0010ì@Û\u0015\u0019ØÕU"):______xxxx__xxx_x___xx("", "÷/éµzvP\u00AD&"), 0, false));
            if(brain==null || brain.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x ==null){
                return null;
            }
            menuItem.SubMenu=new _xx_____x_x_xxxx__xxx_();
            // When this flag is set, the menu keeps an empty submenu and none of the bookmark
            // queries below run.
            if(_x___xx__xx_xx____x___x._xxx_x__xxxxx_x_x___xxxx){
                return menuItem;
            }
            // Global scope excludes nothing. Local scope excludes the Ids of every thought in the
            // Data collection returned for the Id of
            // _xxxxx__x___x__xx__x__x._x__xx_xx_____xxx__xx_x.
            System.Collections.Generic.List<System.Guid> excludedIds = isGlobal ? new System.Collections.Generic.List<System.Guid>() : brain.__xx_x__x__xx_x___x__xx(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x__xx_xx_____xxx__xx_x).Id, false, true).Data._x_____x_x___x__xx__x_x_.Select(thought=>thought.Id).ToList();
            // canAdd is computed for both scopes, but only the local branch uses it.
            bool canAdd = brain.______xxxx__xxxx__xx___(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___xxx_____x___x_xx.ChildOfParentBookmarkId,((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x__xx_xx_____xxx__xx_x).Id);
            var bookmarks = brain.__x___x_x_xx______xx__();
            
            // Only local scope gets an add entry. It is disabled rather than hidden when canAdd is
            // false.
            if(!isGlobal)
            {
                var addItem = new Xwt.MenuItem(_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("", "$¸\u0084mE\u0082i¸äû"), 0, false));
                if(canAdd)
                {
                    addItem.Clicked+=(object sender ,  EventArgs args) => {
                        // When _x__x_xxxx__xxx_xx_x_x_ is false, the handler shows a message
                        // through ___x_xx_x______xxx__xxx_ and returns, so no command is created.
                        if(!___x__x___xxx__xxxx_____._x__x_xxxx__xxx_xx_x_x_)
                        {
                            ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("ºvnw\\DNZ\\S-d\u0004(8\u0014\u000C\u0010\u001EÖæÀåñ", "Ì\nj»!)\u0095"), 0, false),_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("", ""), 0, false));
                            return;
                        }
                        // The command is built with the Id of the brain's _x__xx_xx_____xxx__xx_x
                        // and the Child and NewBookmark values. It is then run at once.
                        var command =new _xxx_x_x__xxxxx_x___x___(_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_,((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)brain.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x).Id,WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__.Child,WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.NewBookmark);
                        command.__xxx_xxx_xxx_x__x__x_x_();
                    };
                }else{
                    addItem.Sensitive=false;
                }
                menuItem.SubMenu.Items.Add(addItem);
                // The item from __xxxx____xxx_x_____xx__ is added only when bookmarks exist, so it
                // never sits alone under the add entry.
                if(bookmarks._______xxx_x_x_xxxx_xx__>0)
                {
                     menuItem.SubMenu.Items.Add(__xxxx____xxx_x_____xx__());
                }
            }
            // When the count exceeds __xxxx_x__xxxx_xx__xxx_, a disabled notice is added,
            // formatted with the limit as {0} and the count as {1}. For example, a limit of 50 and
            // 72 bookmarks yields 50 and 72.
            if(bookmarks._______xxx_x_x_xxxx_xx__>__xxxx_x__xxxx_xx__xxx_){
                var limitItem = new Xwt.MenuItem();
                limitItem.Sensitive=false;
                limitItem.Label=string.Format(_xxx__x__x__x_x_xx_x_x__.GetText(______xxxx__xxx_x___xx("", "Ø\u008C\u0082!Ku*\u0006Km§\ná^"), 0, false), __xxxx_x__xxxx_xx__xxx_, bookmarks._______xxx_x_x_xxxx_xx__);
                menuItem.SubMenu.Items.Add(limitItem);
            }
            // Global scope takes its parent Id from _x___xxx_x_xxxx_x__x__xx, which may be null.
            // Local scope uses the Id of _______xx__x_x_xxx_xx__, so that object must not be null
            // here.
            System.Nullable<System.Guid> parentId = isGlobal ? brain.__x__xx___x___x__x__x_x_._x___xxx_x_xxxx_x__x__xx : new System.Nullable<System.Guid>(brain.__x__xx___x___x__x__x_x_._______xx__x_x_xxx_xx__.Id);
            // A root Id is supplied only for global scope. Local scope passes null.
            System.Nullable<System.Guid> rootId = isGlobal ? brain.__x__xx___x___x__x__x_x_.__xx____xxxxxxxx_xx_x_xx : (System.Nullable<System.Guid>)null;
            // The submenu entries after the fixed ones come from this call. It receives the
            // bookmarks' nested ___x__xxxxx_xxxxx_x_x collection, starting value 0, the excluded
            // Ids, both parent and root Ids, and false.
            ___xxx____xxx__xx__xx__(menuItem,((WelreLio.__xxx_xxxxx_xxxx__xxx_._x_xx__x__x____x_xx__x<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>)((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__xx_x_x__xxxx_xx_x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>)bookmarks).____x____x_x___xx_____x_).___x__xxxxx_xxxxx_x_x,0,excludedIds,parentId,rootId,false);

            return menuItem;
        }
    }
}
