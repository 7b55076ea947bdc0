/*
 * Builds Xwt menus from collections of entries, registers handler instances found by reflection,
 * and fills many static fields from an embedded XML resource. The menu builder filters each entry
 * through several conditions, expands each surviving entry into MenuItems, drops separators that
 * would sit at either end or next to another separator, optionally styles each item, and then
 * appends the items to the menu. Two registration routines scan the assembly of a base type for
 * subclasses that carry a specific attribute. They create each one with its parameterless
 * constructor and store it under the attribute's value, and the first routine also stores it under
 * its runtime type. The lookup methods only read those collections, so registration must run
 * before any lookup. The XML loader parses the whole resource once and passes each selected node
 * to __xx_x__xxx_x_xxx_x___x, storing each result in its own field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Xwt;
using WelreLio.ValviDex.Keyboard;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class _xx_xxxx_x_xxxxxxx___x
    {
        /// <summary>
        /// Rebuilds or extends menu from items: items are gathered into a temporary list first, and
        /// the menu is touched only after every entry has been expanded. This lets separator
        /// pruning see the full sequence. context is passed both to entry conditions and to item
        /// creation, and isSubMenu only affects which style string a nested submenu gets.
        /// </summary>
        public static void _xxx__x____x__xxxxxx(_x___xx__x___x_x_xxxxx__ parentItem, Menu menu, IEnumerable<_x___xx__x___x_x_xxxxx__> items, _x__x__x___x_x__xxxx_x context, bool isSubMenu, bool clearItems = true)
        {
            if (parentItem != null)
            {
                // The parent's _x__x_x__xx__xx_xx_x_xx is compared with two strings produced by
                // _xx_xx____x__x_x_xx_x_xx, and a match on either one sets flag.
                bool flag = parentItem._x__x_x__xx__xx_xx_x_xx == _xx_xx____x__x_x_xx_x_xx("tV#2=087\u0002\u001E\r\u0018îù", "$\t'ÝE") || parentItem._x__x_x__xx__xx_xx_x_xx == _xx_xx____x__x_x_xx_x_xx("", "");
                if (flag)
                {
                    // The value read here is discarded, so this branch has an effect only through
                    // evaluating that static member.
                    _ = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x;
                }
            }
            List<MenuItem> list = new List<MenuItem>();
            // One check object is built before the loop and shared by every entry's check on the
            // default-kind path.
            ___xxxxx____x_____xxx__x checkContext = new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x._x_x_x_x___xxxxxxxx___x_);
            foreach (_x___xx__x___x_x_xxxxx__ entry in items)
            {
                // An entry is skipped here only when all four hold: items is the very same
                // collection instance as _xx____xx_xx___xxxx__x_ (a reference comparison, not
                // content), the static flag is on, the entry's _xxx___x___x_xx______xx_ is
                // non-null, and the check on that member's _xxx_x_x_xxxxxx____x_x returns false.
                // Any other collection passes this test unchanged.
                if (items != _xx____xx_xx___xxxx__x_ || !__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xx____xxx____x_x_xxx_x || entry._xxx___x___x_xx______xx_ == null || !__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xx_xx________xx___x___(entry._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x))
                {
                    // The entry's own condition object is consulted only when its kind is
                    // _x__xxx_x_____x_xxxxxx_ and the object is non-null. Entries of any other
                    // kind, or without a condition, pass.
                    if (entry._xxx_xx_____x__xxx_xxx != _x_x_xxx___x_x_xxx_xxxx._x__xxx_x_____x_xxxxxx_ || entry._x_xxxxx__x___xxxx_x___ == null || entry._x_xxxxx__x___xxxx_x___._xxxx_xx___x___xxxx___x_(context))
                    {
                        // Entries whose kind is not the default enum value pass directly. For
                        // default-kind entries the result of the check against checkContext
                        // decides, so _xxx___x___x_xx______xx_ must be non-null for them.
                        if (entry._xxx_xx_____x__xxx_xxx != default(_x_x_xxx___x_x_xxx_xxxx) || entry._xxx___x___x_xx______xx_._x_xx__xxxx___xxxx_xxxxx(checkContext))
                        {
                            // A single entry may expand into zero, one or several items, and they
                            // are appended in the order returned.
                            List<MenuItem> list2 = __x____xxxx_x______x__xx(context, entry);
                            list.AddRange(list2);
                        }
                    }
                }
            }
            // With clearItems false, the new items go after whatever the menu already holds.
            // Pruning looks only at the new list, so a separator there may still end up next to an
            // existing one.
            if (clearItems)
            {
                menu.Items.Clear();
            }
            for (int i = 0; i < list.Count; i++)
            {
                MenuItem menuItem = list[i];
                // Non-separators are always kept. A separator is kept only when it is neither
                // first nor last in the list and list[i - 1] is not a separator. The test reads
                // the list, not what has been added so far. Example: [Sep, A, Sep, Sep, B, Sep]
                // keeps index 2 only and gives A, Sep, B, while [A, Sep, Sep] keeps index 1 and
                // ends as A, Sep.
                if (!(menuItem is SeparatorMenuItem) || (i != 0 && i != list.Count - 1 && (i <= 0 || !(list[i - 1] is SeparatorMenuItem))))
                {
                    // Styling happens only while this static flag is set. Items are still added to
                    // the menu either way.
                    if (__x____x__x_xx_xxxx_xxx._x_xxxxxx___xx_x__x____)
                    {
                        if (menuItem.SubMenu != null)
                        {
                            // The non-short-circuit | evaluates both operands. A submenu inside a
                            // parent item or a submenu call gets one style string, and a top-level
                            // submenu gets the other.
                            if (parentItem != null | isSubMenu)
                            {
                                __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._____xx_x__x___xx_xxxxxx(menuItem.SubMenu, _xx_xx____x__x_x_xx_x_xx("\r1%5(\u0003\u0017\u001FÒýíÛøÊÞûÍ¥ª", "º½\u00A00\u0017½E³:"));
                            }
                            else
                            {
                                __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._____xx_x__x___xx_xxxxxx(menuItem.SubMenu, _xx_xx____x__x_x_xx_x_xx("x\"8:\u00150\u0002\u0008 \u0014òÄõùëìØÖ×", "c\u008E\u009A¯"));
                            }
                        }
                        else if (menuItem is SeparatorMenuItem)
                        {
                            // Separators are passed with their own type, so the styling call can
                            // tell them apart from ordinary items, which take the branch below.
                            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx_xxxx__x_xxx_xxx__xxx(menuItem as SeparatorMenuItem, _xx_xx____x__x_x_xx_x_xx("\u008F³«\u008Bª\u0081\u0091\u0099In|lsB^TN\">>*", "W\rhþÖÝl\u009BJ5\u0013"));
                        }
                        else
                        {
                            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx_xxxx__x_xxx_xxx__xxx(menuItem, _xx_xx____x__x_x_xx_x_xx("", "\u007FÇ:3ÄèP"));
                        }
                    }
                    menu.Items.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// Looks up a registered instance by name. A missing name throws a plain Exception whose
        /// message embeds name, rather than the collection's own lookup error. It finds nothing
        /// unless ____x_xxx_x__xxx_xxx__xx has already run.
        /// </summary>
        public static _x_x_____x__________x_x_.________x__x_x_x_xx__x_ __x__x__xxx_x________(string name)
        {
            bool flag = !_x_x_x_x__x_xx_xx_xxxx_x.ContainsKey(name);
            if (flag)
            {
                throw new Exception(_xx_xx____x__x_x_xx_x_xx("ëÀÛÐ¥¥¶ùÂ", "\u0015ý:[>w") + name + _xx_xx____x__x_x_xx_x_xx("", "ø÷QôÃóV.W"));
            }
            return _x_x_x_x__x_xx_xx_xxxx_x[name];
        }

        /// <summary>
        /// Looks up by the exact runtime type each instance was stored under during registration.
        /// Asking for a base type therefore does not return an instance of a derived type, and
        /// there is no explicit missing-key check here.
        /// </summary>
        public static T __x__x__xxx_x________<T>() where T : _x_x_____x__________x_x_.________x__x_x_x_xx__x_
        {
            return (T)__x__x__x_xxxxx_x_x____[typeof(T)];
        }

        /// <summary>
        /// Lookup in the second registry, with the same ContainsKey-then-index pattern and the same
        /// plain-Exception behaviour when a name is absent.
        /// </summary>
        public static __x_x_x_x_x_x__x___xx__x _xx____x_xx_xx_x_x___x_x(string name)
        {
            bool flag = !_xxx_xxx__xxx_x_x_xx_x__.ContainsKey(name);
            if (flag)
            {
                throw new Exception(_xx_xx____x__x_x_xx_x_xx("\u000233\u0011(\u001D\u0017ôâöáÔÂÄÕÔÚ´íö", "<æ¾m8²") + name + _xx_xx____x__x_x_xx_x_xx("¶»ÌÆÄ\u0097Øª¹½¾", "`\u001CBÕ\u0098÷\n"));
            }
            return _xxx_xxx__xxx_x_x_xx_x__[name];
        }

        /// <summary>
        /// Registers every attributed subclass of the base type in two collections: one keyed by
        /// the attribute's name value and one keyed by the instance's type.
        /// </summary>
        private static void ____x_xxx_x__xxx_xxx__xx()
        {
            Type typeFromHandle = typeof(_x_x_____x__________x_x_.________x__x_x_x_xx__x_);
            List<Type> list = new List<Type>();
            // Only the assembly that defines the base type is scanned. IsSubclassOf excludes the
            // base type itself but includes indirect subclasses.
            foreach (Type type in Assembly.GetAssembly(typeFromHandle).GetTypes())
            {
                bool flag = type.IsSubclassOf(typeFromHandle);
                if (flag)
                {
                    list.Add(type);
                }
            }
            foreach (Type type2 in list)
            {
                // Subclasses without the attribute are skipped and never reach either collection.
                _xx_xxxx_x__x_x______xx_Attribute attribute = (_xx_xxxx_x__x_x______xx_Attribute)Attribute.GetCustomAttribute(type2, typeof(_xx_xxxx_x__x_x______xx_Attribute));
                bool flag2 = attribute != null;
                if (flag2)
                {
                    // GetConstructor with an empty type array finds only a public parameterless
                    // constructor. If a marked type lacks one, the Invoke call on a null result
                    // throws, and an abstract marked type throws when invoked.
                    _x_x_____x__________x_x_.________x__x_x_x_xx__x_ instance = type2.GetConstructor(new Type[0]).Invoke(new object[0]) as _x_x_____x__________x_x_.________x__x_x_x_xx__x_;
                    // The instance takes its name from the attribute, so the key used below and
                    // the instance's own name field always match.
                    instance._xxx_x_x_xxxxxx____x_x = attribute.__x_xx___xxx_x_x____xxx_;
                    // Add is used rather than assignment, so every attribute value must be
                    // distinct across the marked types.
                    _x_x_x_x__x_xx_xx_xxxx_x.Add(attribute.__x_xx___xxx_x_x____xxx_, instance);
                    // The type key comes from instance.GetType(), which backs the generic lookup
                    // above.
                    __x__x__x_xxxxx_x_x____.Add(instance.GetType(), instance);
                }
            }
        }

        /// <summary>
        /// Same scan for a second base type. Instances here are keyed only by the attribute value
        /// and are not given a name field or a type index.
        /// </summary>
        private static void _x___xx___xxx__xx___x_x_()
        {
            Type typeFromHandle = typeof(__x_x_x_x_x_x__x___xx__x);
            List<Type> list = new List<Type>();
            foreach (Type type in Assembly.GetAssembly(typeFromHandle).GetTypes())
            {
                bool flag = type.IsSubclassOf(typeFromHandle);
                if (flag)
                {
                    list.Add(type);
                }
            }
            foreach (Type type2 in list)
            {
                ___xx_xx__xx_xx_xx_x___xAttribute attribute = (___xx_xx__xx_xx_xx_x___xAttribute)Attribute.GetCustomAttribute(type2, typeof(___xx_xx__xx_xx_xx_x___xAttribute));
                bool flag2 = attribute != null;
                if (flag2)
                {
                    // As above, each marked subclass needs a public parameterless constructor for
                    // this call to succeed.
                    __x_x_x_x_x_x__x___xx__x instance = type2.GetConstructor(new Type[0]).Invoke(new object[0]) as __x_x_x_x_x_x__x___xx__x;
                    _xxx_xxx__xxx_x_x_xx_x__.Add(attribute.___xx_x___x_xxx_x_x___x_, instance);
                }
            }
        }

        /// <summary>
        /// Reads one embedded resource as text and distributes parts of it into static fields, one
        /// node per field.
        /// </summary>
        private static void ____xxxx___xx_x__xx_x___()
        {
            string text = "";
            // The resource must exist under this name. A null stream is passed straight to the
            // StreamReader, and the using blocks close both objects once the text has been read.
            using (Stream manifestResourceStream = Assembly.GetAssembly(typeof(_xx_xxxx_x_xxxxxxx___x)).GetManifestResourceStream(_xx_xx____x__x_x_xx_x_xx("\u00036\0.\u0001\u001Bèæ¡Òø×ÀÆÖ°é\u0083°²\u0096Ä\u0089\u0095l", ";sbFËÁú.\u000F")))
            {
                using (StreamReader streamReader = new StreamReader(manifestResourceStream))
                {
                    text = streamReader.ReadToEnd();
                }
            }
            XmlDocument xmlDocument = new XmlDocument();
            // Setting XmlResolver to null stops LoadXml from fetching external DTDs or entities,
            // so only the resource's own text is parsed.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(text);
            // SelectSingleNode returns the first match or null, so a path with no match hands null
            // to __xx_x__xxx_x_xxx_x___x and leaves the outcome to that method.
            _x____xx_xx__x___xxxx__ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("u,\r\u0001\u0003RÉêû÷", "\u0003÷±\u00AD½®×\r\u0008")));
            ___x__x______x_x_____x__ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("n\u0005*8(K&\u0013\u0010îÓáúðÁËÃ", "Í\u0089\u0094U»¯")));
            __x__xx_xxxxxx_xxx_xx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "6ç¿ôc\u0098v²<n")));
            __x_x__xx______x____ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "")));
            ___x__xx_xx__x_xx__xxx_x = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "ý\u0089\u0081Ìéö`ù.")));
            ____xx__xxxxxx_xxx__x_xx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "")));
            __x_____x_xx___xx_x_x_x = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("ßº\u009Bhx;IGH\\[G\u0006#>*\0\u000B\u001B\"\u0012ëçðøÒ", "Ì-9½&\u001D")));
            _x___xx__xx__x_x_xxx___ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("\u0088ãÐÒ¶å\u0082½³\u0083\u008E\u0080¹qkxvKIBXY#;", "")));
            _______xx______x_x_xx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("Ý´dfz9IEIqV.3+-(", "=\u0001óÀÂ\u0083")));
            ___xx__xxxx_x_xxxxx_x__ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "")));
            _xx_x_xxx_xxx__x___xx_xx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("ç\u0082³³\u0091Ä°\u008B`aaUrJ_WA4", "")));
            __xxxxxx__xx_xxx_x_xxx__ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("s.\u000F\u001F\rPÖáñãáÆÞÃÛ½¸", "Ù\u0001Ô¬\u009Eñ")));
            _____x__xxxxx_xxxx_xxxxx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("®Åêøè\u008Bÿ×Á´\u0082\u00A0¡®\u009A©\u009E\u0096tbva", "?\u0099þ©Äf")));
            ___xx__x_______x_xx_____ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("Y0áåç¶îÈÚÐÏ\u0080¥¿¬º\u009E\u0099", "éè¬ö¦\u0015\\")));
            _x_x_xx__xxxxxx__x__xx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "òëØ¯\u008DéÐ¹f*h(")));
            ___xxx_____xx_xxxxx_x_x_ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "\u0019SG\u0002¦¤µpkVO_\u000C")));
            ___xxxxxx___xx_xxxxxx___ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "±>¸[¾")));
            // This is the field the menu builder compares by reference with its items argument, so
            // only this exact instance triggers the extra filter there.
            _xx____xx_xx___xxxx__x_ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("à\u009B¸\u008A\u009EÝ\u00ADigzquPh]W4\"6!", "ª\u0086ÃÚá³ÉI/\u0007óÞ")));
            _xx_xxx_xx_x_xxx_x_xx_ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "va\u007F]B")));
            __x__x_xxx___x_x______xx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("j\u000164\u0014G;\u001E\u0012ñìúíéÄÁÛ", "ß\u008FëéÀ¦ø")));
            ___x_xx_xx___xxxxxx__ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("o\n+;)L>\u0019\u0017\náåàÒÆ", "\u000F\u001DZ¹~")));
            ___xxxx__xxxx_xx__xx_x_x = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx(":QFDD\u0017}4,=5+\r", "×0\u0098t")));
            ___xx_x__xx__xxxx___x_ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "")));
            _xx_xx_x_xxx_x___x____ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "")));
            ____xx_xx________x__x_x = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("Ø³cca4n@^\\j<<6\u0019\u000E\u0006\u001B\u0013\u0005ð", "")));
            _x__x________xxx_xx_xx__ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "")));
            __x__x__x_x__xxx___x_x_ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("æ\u009D²°\u0090Ã\u00A0\u009FnlscwJBpU/<*.)", "uô@\u001F?\u000F¼÷~7±")));
            _xxx____xxx____x_x_xxx_ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "\u008Er:(\u001Bû\u0094")));
            ____x__x___x___xx__x_x__ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("L'\u0014\u0016\n©ÄúùÍÑóØÐ±©«®", "¯,\u0010w\tîtJ\u00A0")));
            _xx__xx__xx_x__x__xx__xx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "")));
            __xx___xxx_xx_xx___xx_x_ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "t.¾\u001B#D\nÙ")));
            ______xx___xx_x___x_xxx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("H#\u0010\u0012ö¥ÃýïÉßÀú¡½¹¸°\u0096", "")));
            _xx__x_xx_xxxx_x__x__x = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("ä\u009F¼\u008E\u0092Á¡\u0093@d^pSSoVH*%?+", "5´6«Îñ")));
            _xx____xx_x____xxx__x_xx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "1\u0019U3÷\u009BÜb")));
            __xx__xxx__xxx_x_x_x_xxx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "ºµ2\u001B3âÎ\u009B")));
            __x_xxx_x_x_x___x__xx_x_ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "")));
            _xx_x____x_xx___x__xxx__ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "f4vw\u0006G+")));
            _xxxx_x___x____xx__x____ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "\u009AeBÔjO")));
            _xxx_xxx__x_xx_x_xxx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("\u0006}RP0c\u00073\u000C\r\u0003\u001F\u0013áÊñíÉÈÀÆ", "Q}\u009E»\u0001=")));
            _xxx_____xx_x_xxxx_x__ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("SÎïÿí°àØØ×\u008C¦¤²\u00AD\u00A0\u0088\u009A\u008Em{DxqINRH", "+¢ÑÜ\u000C ö")));
            _xx__x___xx__xx__x__x_x_ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx(":QFDD\u0017q)91('\r\u0019\u0003\u0011÷ØüõÍÊÎÄ", "j¿ùðà7¼\u0004 \n\u0097?i")));
            _xxx_____xxx__x____x_xx_ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "\\'EñZ÷")));
            _x_x__xxx_x_____xx_x_x_x = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("\u0089àÑÕ·æ\u0082²¿\u0089\u0080\u008A¹md`v}Qb\\N$;\u001B92\u0008\t\u0013\u000B", "")));
            _x_x__x_xx_xx_x_xx______ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("Ë¦\u0097\u0097t'ZziVJqV-7/6(-\u0005\u0005\u001D\u000CÒâû÷ÀÈÂ", "")));
            ____xx__x_____x_xx_xxxx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("Â¹\u009Em\u007F>Lz^YzT6,#\u00031\n\0\u0011\u001Bó", "")));
            ___x_xxxxx_x___x_xx____ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "{ßÔxÆ e")));
            _xx__xx__xxx___xxx_xx___ = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("", "}µcMÙ%÷E")));
            // The assignments run strictly in sequence with no per-field handling, so an exception
            // on any node leaves that field and every later one at its previous value.
            __xx_xxx___xxx___xx__xxx = __xx_x__xxx_x_xxx_x___x(xmlDocument.SelectSingleNode(_xx_xx____x__x_x_xx_x_xx("O*\u000B\u001B\t¬ÁôáýÉÌÆß\u0080\u00A0¾³·\u008B\u008B²\u0099v`\u007Fym", "E§²Àäf®\u0014&q9µ")));
        }
    }
}
