/*
 * Builds two Xwt context submenus: a style menu and a type menu. The style menu either changes a
 * stored per-target style setting and pushes it to every matching element in every open window, or
 * sets a style override on the currently selected element alone. The type menu lets the user
 * choose or edit the type of the session's current object. Type entries come from a tree that the
 * session returns. A recursive pre-order walk flattens that tree into one submenu and shows depth
 * as image indentation. All menu text passes through the same localization lookup, called with 0
 * and false.
 */
namespace WelreLio._x_x_x_________xx_____x
{
    public partial class __xxx___x_x_xxxxxxx_x_x_
    {
        /// <summary>
        /// In normal mode (forSelection false) a click writes into the settings stored under
        /// target's two key values and propagates them. In selection mode a click sets only the
        /// nullable style override on the selected element. The owner parameter is not read here.
        /// </summary>
        private static Xwt.MenuItem CreateStyleMenu(__x_xxxx__xx________x__x owner, WelreLio.__x__x_xx____x______x_x_.______x____xx_xx_xx__xxx target, bool forSelection)
        {
            Xwt.MenuItem menuItem = new Xwt.MenuItem(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(forSelection ? _x______x__xxxx____xxx_("", "*ÇYç£R-àÒ") : _x______x__xxxx____xxx_("Gtvj\u0008nAH6&=\u0015,\u0004\u0005\u001D9îäàäî", "ãtt=rúÞK¢ñ$"), 0, false));
            menuItem.SubMenu = new ___x_xx_xxx_x_x_x_x_x();
            // Settings are looked up by both key values of target. When nothing is stored, a fresh
            // object is built from the first key only, and it is saved only once a style entry is
            // clicked.
            WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.___xx___x__xxxxx__x___x_ settings = __x_xxx_xx_x_xxxxxxxx_._x_x_x_xx___x_xxx__xx_x_._x_xx__x___x___x_x__xx_x(target.__xxxxxxx_x__x___x_xxxxx, target._x__x_x____xxxx_xxx_x_xx);
            if (settings == null)
            {
                settings = new WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.___xx___x__xxxxx__x___x_(target.__xxxxxxx_x__x___x_xxxxx);
            }
            // The click delegates below capture selectedItem, inherited and settings. inherited is
            // fixed when the menu is built and is not re-read at click time.
            _xxxx__x___xxxx___x___x_ selectedItem = null;
            bool inherited = false;
            int count;
            Xwt.CheckBoxMenuItem defaultItem;
            System.Nullable<__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_> current;
            if (forSelection)
            {
                // Selection mode reads the selected element from the current instance with no null
                // check, so this mode needs an element to be selected.
                selectedItem = __x_xx__xxxx_x___xxxx__.Current._x__x_____x____xx_x___x_.______xxxxx_x___xx__xxx;
                defaultItem = new Xwt.CheckBoxMenuItem(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("ó\u00A0¢¦ô´\u009B\u008A´\u008Fde}YND@D", "u1KÌØ¨0"), 0, false));
                current = selectedItem.__x__x_x__x___xx__x__xx_;
                // An element with no override value counts as inheriting. The leading check item
                // is then ticked, and clicking it resets the override to null.
                inherited = !current.HasValue;
                defaultItem.Checked = inherited;
                menuItem.SubMenu.Items.Add(defaultItem);
                defaultItem.Clicked += delegate (object sender, System.EventArgs e)
                {
                    selectedItem.__x__x_x__x___xx__x__xx_ = default(System.Nullable<__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_>);
                };
                menuItem.SubMenu.Items.Add(new Xwt.SeparatorMenuItem());
            }
            count = WelreLio.__x__x_xx____x______x_x_._x_xx_xx_x_x_x___x_x_x_x._xx_x_x_x_xx_xx___x__;
            if (forSelection)
            {
                // Selection mode leaves out the last index. With a bound of 5, normal mode lists
                // indices 0 to 4 and selection mode lists 0 to 3.
                count--;
            }
            for (int i = 0; i < count; i++)
            {
                Xwt.MenuItem item = new Xwt.MenuItem();
                WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ style = WelreLio.__x__x_xx____x______x_x_._x_xx_xx_x_x_x___x_x_x_x.___x__xxx_x_x_xxx_xxx__x(i);
                // The entry title is a localized prefix joined with the name for index i, and the
                // whole string is looked up again.
                string title = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("0\u0015íçýØüÉÎÁ\u0097", "¿è¿\u000BñU.ª") + WelreLio.__x__x_xx____x______x_x_._x_xx_xx_x_x_x___x_x_x_x._x_xx_x_x__x__x_x_x_x_x(i), 0, false);
                current = settings.__xx_x__xx_xxxxxxxx_xxx_;
                __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ effective;
                // When the stored settings hold no style, a fixed fallback value counts as the
                // effective one. In normal mode the entry equal to that fallback is ticked.
                if (!current.HasValue)
                {
                    effective = __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
                }
                else
                {
                    current = settings.__xx_x__xx_xxxxxxxx_xxx_;
                    effective = current.Value;
                }
                // Normal mode ticks the entry equal to the effective style. Selection mode ticks
                // an entry only when the element has its own override equal to it. When the
                // element inherits, none of these entries is ticked and only the default item is.
                bool isChecked = false;
                if (!forSelection)
                {
                    isChecked = effective == style;
                }
                else if (!inherited)
                {
                    current = selectedItem.__x__x_x__x___xx__x__xx_;
                    isChecked = current.HasValue && current.Value == style;
                }
                // The image is built from the title, a value a static helper derives from the
                // style, the check state, 0 and 16. The shared helper then receives both the image
                // and the item.
                _xxxx__xx_x_xx_x___xx_x icon = new _xxxx__xx_x_xx_x___xx_x(title, ___x_xx___xxxxxxx__x_x_.__xx_x______x_xxx_xxxx__(style), isChecked, 0, 16);
                item.Image = icon;
                _xxxx_________xxx_xxxxxx(icon, item);
                item.Clicked += delegate (object sender, System.EventArgs e)
                {
                    if (!forSelection)
                    {
                        // The setting is changed first and saved under both keys before it is
                        // pushed out. This way every element updated in the loop gets the same
                        // object that is now stored.
                        settings.__xx_x__xx_xxxxxxxx_xxx_ = style;
                        __x_xxx_xx_x_xxxxxxxx_._x_x_x_xx___x_xxx__xx_x_._x___xxx_xxxx___xxx_x_(target.__xxxxxxx_x__x___x_xxxxx, target._x__x_x____xxxx_xxx_x_xx, settings);
                        foreach (__x_xx__xxxx_x___xxxx__ window in __x_xx__xxxx_x___xxxx__.___x_x_x_xx_xxx__xx_x_x_)
                        {
                            foreach (_xxxx__x___xxxx___x___x_ element in window._x__x_____x____xx_x___x_._xxx_____xx_x_xx_x_xxxxx._x_xxxxx_____xx_xx_x___x)
                            {
                                // An element whose own target matches both keys gets the settings
                                // object assigned directly. Any other element whose property casts
                                // to the typed class with a non-null member is handed the settings
                                // together with the second key.
                                if (element._x_x_x__xxxxx_xx__xx_xxx != null && element._x_x_x__xxxxx_xx__xx_xxx.__xxxxxxx_x__x___x_xxxxx == target.__xxxxxxx_x__x___x_xxxxx && element._x_x_x__xxxxx_xx__xx_xxx._x__x_x____xxxx_xxx_x_xx == target._x__x_x____xxxx_xxx_x_xx)
                                {
                                    element._____xxx__x_______xxx_ = settings;
                                }
                                else
                                {
                                    _x_xxxxx_xxx_xxx____xxxx typed = element.____xx_x____x_x_xx_x____ as _x_xxxxx_xxx_xxx____xxxx;
                                    if (typed != null && typed._xx_x___x_xx__xxxxxx___ != null)
                                    {
                                        typed._xx_x___x_xx__xxxxxx___._____xx_xx_x__x_x__x__x_(settings, target._x__x_x____xxxx_xxx_x_xx);
                                    }
                                }
                            }
                            // Each window's view is queued for redraw once, after all of its
                            // elements have been updated.
                            window._x__x_____x____xx_x___x_._xxx_____xx_x_xx_x_xxxxx.QueueDraw();
                        }
                    }
                    else
                    {
                        // Selection mode touches only the selected element and redraws that
                        // element's widget. The stored settings stay unchanged.
                        selectedItem.__x__x_x__x___xx__x__xx_ = style;
                        selectedItem.______xxxx_xx__x__xx_x.QueueDraw();
                    }
                };
                menuItem.SubMenu.Items.Add(item);
            }
            return menuItem;
        }

        /// <summary>
        /// Returns null when no session exists or when the checks below reject the current object,
        /// so callers must handle a null item. The owner parameter is not read.
        /// </summary>
        private static Xwt.MenuItem CreateTypeMenu(__x_xxxx__xx________x__x owner)
        {
            WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx session = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_;
            if (session == null)
            {
                return null;
            }
            Xwt.MenuItem menuItem = new Xwt.MenuItem(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("³cca5vP@R", "ðyÁÒ\u009CÍ38=Y"), 0, false));
            // Because && binds tighter than ||, this returns null when the object is missing, or
            // when both the session's second member kind is Thought and the object's Kind is Tag.
            if (session._xx_xx__xx___xxxxxx_xx_x._xx__x___x__xx_xx_x_x__x == null || session._xx_xx__xx___xxxxxx_xx_x._xx___xxxx__xx___xxxxxx.__xx__x__xxxxxx______xx == _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____.Thought && session._xx_xx__xx___xxxxxx_xx_x._xx__x___x__xx_xx_x_x__x.Kind == _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.Tag)
            {
                return null;
            }
            menuItem.SubMenu = new ___x_xx_xxx_x_x_x_x_x();
            // A missing type id maps to Guid.Empty, which selects the check-item form of the
            // choose entry below.
            System.Guid typeId = session._xx_xx__xx___xxxxxx_xx_x._xx__x___x__xx_xx_x_x__x.TypeId.HasValue ? session._xx_xx__xx___xxxxxx_xx_x._xx__x___x__xx_xx_x_x__x.TypeId.Value : System.Guid.Empty;
            Xwt.MenuItem chooseItem;
            string chooseTitle = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("ª\u009C\u009Dhdu7tOA@[+>\u0001*0\u0016\u0008\u0006\u000Fëìã¹ËËØÊÊ¤¬", "\u008C\u001B\u008F·×¾á«"), 0, false);
            // canEdit is computed once, when the menu is built. Every entry below is disabled
            // rather than hidden when it is false.
            bool canEdit = session._xx_x__xxx__xx____xx__xx(_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxx_xxx_____xxx___x_.Thought, ((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)session._xx_xx__xx___xxxxxx_xx_x._xx__x___x__xx_xx_x_x__x).Id);
            if (typeId == System.Guid.Empty)
            {
                // With no type set, the choose entry comes from the shared check-item helper,
                // called with true.
                chooseItem = _x_x___xxx_x___xxx_x_x.__xx____x__x__x_xxx_x_x(chooseTitle, true);
                if (canEdit)
                {
                    chooseItem.Clicked += delegate (object sender, System.EventArgs e)
                    {
                    };
                }
                else
                {
                    chooseItem.Sensitive = false;
                }
            }
            else
            {
                chooseItem = new Xwt.MenuItem(chooseTitle);
                if (canEdit)
                {
                    // With a type set, a click passes the Id of the session's second member to the
                    // session method.
                    chooseItem.Clicked += delegate (object sender, System.EventArgs e)
                    {
                        session._xxxx_x____x__x_x__x_xxx(session._xx_xx__xx___xxxxxx_xx_x._xx___xxxx__xx___xxxxxx.Id);
                    };
                }
                else
                {
                    chooseItem.Sensitive = false;
                }
            }
            // The choose entry and the edit entry both pass through the same helper before being
            // added.
            __x_xxx__x___xx__x____(chooseItem);
            menuItem.SubMenu.Items.Add(chooseItem);
            Xwt.MenuItem editItem = new Xwt.MenuItem(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("", ""), 0, false));
            if (canEdit)
            {
                editItem.Clicked += delegate (object sender, System.EventArgs e)
                {
                    // When this static flag is false, a message built from two localized strings
                    // is shown instead of the dialog.
                    if (!__x_xxx_xx_x_xxxxxxxx_.__x_x________xxx_xx_x_x_)
                    {
                        __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("5\u0008äíÊòôÐÂÝ×î\u0092¾²®\u0082\u008E\u0094¬oW|z", ""), 0, false), _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("HgyFoUQK/\":u6\u0010\0\u0012\rÄâ÷ÎÀÏÜÿÓ\u0094¹½", "\u0088Æ~@\u0004Ù"), 0, false));
                    }
                    else
                    {
                        // The dialog gets the current instance's value, the object's Id and the
                        // Type member of two enums. Its method is then called.
                        ____xx_xxxx_xxxxxx_xx_xx dialog = new ____xx_xxxx_xxxxxx_xx_xx(__x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x, ((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)session._xx_xx__xx___xxxxxx_xx_x._xx__x___x__xx_xx_x_x__x).Id, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x.Type, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.Type);
                        dialog.___x_x_xx__x____xxxxxxx();
                    }
                };
            }
            else
            {
                editItem.Sensitive = false;
            }
            __x_xxx__x___xx__x____(editItem);
            menuItem.SubMenu.Items.Add(editItem);
            _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_.__xxxxxxxx_____x____xxx tree = session._xxx_x_x_x_x_x_____x_xxx();
            // The tree's count is read through a cast to its base class. The separator and type
            // entries are added only when the count is above zero, and the root's children start
            // at depth 0 with forSelection false.
            if (((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._xx_x_xxxx_x_x_x__xxx_<_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>)tree).____xx_x_x__x__xxx__xxx > 0)
            {
                menuItem.SubMenu.Items.Add(_x___________xx_xxxxx___());
                AddTypeItems(menuItem, ((WelreLio.__x__x_xx_xx_xx___x__x_._xx__xxxxxxx__x___xx_xx_<_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>)((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._xx_x_xxxx_x_x_x__xxx_<_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>)tree)._xx__x_x___x__xx___xx__x).__x_xx_x____xxxxxxxx____, 0, typeId, false);
            }
            return menuItem;
        }

        /// <summary>
        /// Walks the tree recursively in pre-order: each node is added, then its children, all into
        /// the same parent submenu. For root children A (with child A1) and B, the order is A at
        /// offset 0, A1 at offset 16, then B at offset 0. The session is read without a null check,
        /// so the caller must have checked it.
        /// </summary>
        private static void AddTypeItems(Xwt.MenuItem parent, System.Collections.Generic.List<WelreLio.__x__x_xx_xx_xx___x__x_._xx__xxxxxxx__x___xx_xx_<_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>> nodes, int depth, System.Guid selectedTypeId, bool forSelection)
        {
            WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx session = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_;
            // In selection mode the session's check is asked with true. Otherwise it is asked with
            // the second member's kind and Id. This is recomputed on each recursive call.
            bool canEdit = forSelection ? session.__xx__x__x__x_xxxxxx___x(true) : session._xx_x__xxx__xx____xx__xx(session._xx_xx__xx___xxxxxx_xx_x._xx___xxxx__xx___xxxxxx.__xx__x__xxxxxx______xx, session._xx_xx__xx___xxxxxx_xx_x._xx___xxxx__xx___xxxxxx.Id);
            foreach (WelreLio.__x__x_xx_xx_xx___x__x_._xx__xxxxxxx__x___xx_xx_<_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_> node in nodes)
            {
                _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ type = node._xx____xx____xx_x__xxx;
                // The image gets whether this node's type is the selected one, a horizontal offset
                // of depth*16 (depth 2 gives 32), a size of 16 and the session.
                Xwt.Drawing.Image image = new __xxx_x_x_x_x__x_______(type, selectedTypeId == ((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)type).Id, depth * 16, 16, session);
                // On macOS only the selected type becomes a check item. Elsewhere every type is a
                // plain item, and the selection shows only through the image.
                if (!_xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS ? false : selectedTypeId == ((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)type).Id)
                {
                    Xwt.CheckBoxMenuItem checkItem = _x_x___xxx_x___xxx_x_x.__xx____x__x__x_xxx_x_x("", true);
                    checkItem.Image = image;
                    if (canEdit)
                    {
                        checkItem.Clicked += delegate (object sender, System.EventArgs e)
                        {
                            if (forSelection)
                            {
                                // At click time the session check runs again with false, and the
                                // action happens only when it returns true. The selection ids are
                                // copied into a new list before being passed.
                                if (session.__xx__x__x__x_xxxxxx___x(false))
                                {
                                    session.__xx__x__xxx_xx_xxx__(System.Linq.Enumerable.ToList<System.Guid>(session._xx_xx__xx___xxxxxx_xx_x.__xx___xx__xxx_x_xx_x__));
                                }
                            }
                            else
                            {
                                session._xxxx_x____x__x_x__x_xxx(((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)session._xx_xx__xx___xxxxxx_xx_x._xx__x___x__xx_xx_x_x__x).Id);
                            }
                        };
                    }
                    else
                    {
                        checkItem.Sensitive = false;
                    }
                    parent.SubMenu.Items.Add(checkItem);
                }
                else
                {
                    Xwt.MenuItem item = new Xwt.MenuItem();
                    item.Image = image;
                    if (canEdit)
                    {
                        item.Clicked += delegate (object sender, System.EventArgs e)
                        {
                            // Clicking the type that is already selected does the same as the
                            // macOS check item. Any other type passes the id list and the type id
                            // in selection mode, or the object id and the type id otherwise.
                            if (selectedTypeId == ((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)type).Id)
                            {
                                if (forSelection)
                                {
                                    if (session.__xx__x__x__x_xxxxxx___x(false))
                                    {
                                        session.__xx__x__xxx_xx_xxx__(System.Linq.Enumerable.ToList<System.Guid>(session._xx_xx__xx___xxxxxx_xx_x.__xx___xx__xxx_x_xx_x__));
                                    }
                                }
                                else
                                {
                                    session._xxxx_x____x__x_x__x_xxx(((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)session._xx_xx__xx___xxxxxx_xx_x._xx__x___x__xx_xx_x_x__x).Id);
                                }
                            }
                            else if (forSelection)
                            {
                                if (session.__xx__x__x__x_xxxxxx___x(false))
                                {
                                    session._x_xxxx_xx____xx_x_xx_x_(System.Linq.Enumerable.ToList<System.Guid>(session._xx_xx__xx___xxxxxx_xx_x.__xx___xx__xxx_x_xx_x__), ((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)type).Id);
                                }
                            }
                            else
                            {
                                session._xxxx_x_x__x__xxxx_xxx(((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)session._xx_xx__xx___xxxxxx_xx_x._xx__x___x__xx_xx_x_x__x).Id, ((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)type).Id);
                            }
                        };
                    }
                    else
                    {
                        item.Sensitive = false;
                    }
                    // Only plain items go through the image helper. The macOS check item is added
                    // without it.
                    _xxxx_________xxx_xxxxxx(image, item);
                    parent.SubMenu.Items.Add(item);
                }
                // Children are added right after their parent at one more level of indentation.
                // The recursion ends at nodes whose child list is empty.
                AddTypeItems(parent, node.__x_xx_x____xxxxxxxx____, depth + 1, selectedTypeId, forSelection);
            }
        }
    }
}
