/*
 * Builds Xwt menus from a collection of links and holds three start-up routines that fill the
 * class's static state. The menu builder filters links through up to three checks and turns each
 * remaining link into menu items with a helper. It then trims redundant separators and, when a
 * flag is set, hands each item to a helper with a key before adding it. Two reflection scans
 * create one instance of each attributed subclass of two base types and register them in static
 * collections, which the three lookup methods read by name or by type. A further routine parses an
 * XML resource embedded in the assembly and converts selected nodes into a long run of static
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xwt;
using System.Xml;
using System.IO;
using System.Reflection;
using WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public partial class _xx__xx_x__x___xx__xxx
    {
        /// <summary>
        /// Items for all links are collected first and added to the menu afterwards, so the
        /// separator trimming works on the whole list. currentLink and forward choose the key given
        /// to submenu items, and context is passed both to each link's check and to the helper that
        /// builds its items.
        /// </summary>
        public static void ____xxx_xx_x__xx__xxx___(____x_x_x_x_xxxxx___x_x_ currentLink, Menu menu, IEnumerable<____x_x_x_x_xxxxx___x_x_> links, __x___x_x__xxxx_xx_x___x context, bool forward, bool clearItems = true)
        {
            if (null != currentLink)
            {
                if (currentLink.___x_x__xxxx_x_xx__xxx_x == __xxxx__x___x___x_______("k[X7:53\n\r\u0003\u0006\u001Déü", "56¬\u0015¹¿\u0016¦b") || currentLink.___x_x__xxxx_x_xx__xxx_x == __xxxx__x___x___x_______("", ""))
                {
                    _ = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx;
                }
            }
            List<MenuItem> items = new List<MenuItem>();

            // One filter is built per call and shared by the check on every link in the loop
            // below.
            _x_xx_x___x____x___x___ filter = new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.____x_xx_x____x_______);
            foreach (____x_x_x_x_xxxxx___x_x_ link in links)
            {
                // A link is dropped here only when all four of these hold. First, links is the
                // very same collection object as _xxx_x_x____xxxxx__x_x, which is a reference
                // comparison and not a content comparison. Second, the flag on
                // _x___x_x__x_xxxx_xx_ is set. Third, the link has a __xxx____xxx_xxx______.
                // Fourth, the predicate returns true for that object's __x__x__xxx___xxxxxx_x__.
                // Any other collection passes this check.
                if (links != _xxx_x_x____xxxxx__x_x || !_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__x__xxx_xxx_xx__xx_x_x || link.__xxx____xxx_xxx______ == null || !_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.____xx_xxxx___x__xxx_x(link.__xxx____xxx_xxx______.__x__x__xxx___xxxxxx_x__))
                {
                    // Links of kind _x___x_xxxx____x__x__x are kept only if they have no
                    // _xx___xx____x_xx_x______ or it accepts the context; links of any other kind
                    // pass.
                    if (link._x_xxxxx_x_xx_x__x_xxxxx != _xxx__x_x_xxxx__x___x___._x___x_xxxx____x__x__x || link._xx___xx____x_xx_x______ == null || link._xx___xx____x_xx_x______.___x_x___x_xxxx_x_x_x_x_(context))
                    {
                        // Only links whose kind is the enum's default value face the filter, and
                        // for them __xxx____xxx_xxx______ is dereferenced, so it must be set;
                        // every non-default kind skips the filter.
                        if (link._x_xxxxx_x_xx_x__x_xxxxx != default(_xxx__x_x_xxxx__x___x___) || link.__xxx____xxx_xxx______._x__x_xx__xx_x__x_xxxxx_(filter))
                        {
                            // One link can yield several items, so the result is added as a range;
                            // any separators in the combined list come from these results.
                            List<MenuItem> rt = _x_x____xx__xx__xx__xx_x(context, link);
                            items.AddRange(rt);
                        }
                    }
                }
            }

            // When clearItems is false, existing entries stay and the new items go after them; the
            // separator trimming below never looks at those existing entries.
            if (clearItems)
            {
                menu.Items.Clear();
            }

            // Separators are dropped at the first and last position of the collected list, and
            // when the previous collected entry is itself a separator; other items are always
            // kept. For example, collected [Sep, A, Sep, Sep, B, Sep] yields A, Sep, B: index 0 is
            // first, index 3 follows a separator and index 5 is last.
            for (int i = 0; i < items.Count; ++i)
            {
                MenuItem mi = items[i];
                // The previous-entry test looks at items, not at what was added to the menu. A
                // separator that follows a dropped separator is therefore dropped too, as in [Sep,
                // Sep, A], where both separators go.
                if (!(mi is SeparatorMenuItem) || (i != 0 && i != items.Count - 1 && !(i > 0 && items[i - 1] is SeparatorMenuItem)))
                {
                    // The helpers on __xxxx__x_x_x_xx___x_x_ run before the item is added to the
                    // menu. A submenu item gets one of two keys, while a separator and any other
                    // item each get their own key.
                    if (_xxx_x__x__x__xxxx__xx__._xx_____x_xxx___xxxxxxx)
                    {
                        if (mi.SubMenu != null)
                        {
                            // The first key is used when either a current link was given or
                            // forward is true; the second is used only when currentLink is null
                            // and forward is false.
                            if (currentLink != null || forward)
                            {
                                _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x____x_____xxxxx_x__x_(mi.SubMenu, __xxxx__x___x___x_______("", "Zd¯GOÖ·½\u0002ª"));
                            }
                            else
                            {
                                _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x____x_____xxxxx_x__x_(mi.SubMenu, __xxxx__x___x___x_______("", "\u0096¨a7>\u000B®\rÚçq"));
                            }
                        }
                        else if (mi is SeparatorMenuItem)
                        {
                            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x_x__xxxx__xxxxx__x_x_(mi as SeparatorMenuItem, __xxxx__x___x___x_______("\t5)\t$\u001F\u0013\u001BÈéýïòÍß×Ï¥¿½«", "b'\r¶¯\u0019Eæ{È\u008DëØ\u008Aþ"));
                        }
                        else
                        {
                            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x_x__xxxx__xxxxx__x_x_(mi, __xxxx__x___x___x_______("", "c²PÎÞf\u001B5"));
                        }
                    }
                    menu.Items.Add(mi);
                }
            }
        }

        /// <summary>
        /// Names are those copied from each attribute by the subclass scan. An unknown name raises
        /// a plain Exception whose message includes the name, rather than returning null.
        /// </summary>
        public static __x___xxx_xx____x_xxx__x _xxx__xx__xx__x_xxxxx__x(string name)
        {
            if (!_x_x_____xxxxx_xx__xxxxx.ContainsKey(name))
            {
                throw new Exception(__xxxx__x___x___x_______("\u0001&=:?\u000B\u0008SX", "\u0007\u0085ÆîT") + name + __xxxx__x___x___x_______("", "ZdÕG\\dØ\u001F"));
            }

            return _x_x_____xxxxx_xx__xxxxx[name];
        }

        /// <summary>
        /// The collection is keyed by each instance's runtime type, so T must be the exact
        /// registered class. Asking for an intermediate base class misses, even if a registered
        /// class derives from it. No membership check is made before the cast.
        /// </summary>
        public static T _xxx__xx__xx__x_xxxxx__x<T>()
where T : __x___xxx_xx____x_xxx__x
        {
            return (T)_xx___x___x_x__x_x_x[typeof(T)];
        }

        /// <summary>
        /// Keys come from the attribute read in the second scan; as with the name lookup above, a
        /// missing key raises an Exception carrying the name.
        /// </summary>
        public static __xx_xx___xx__xxxxx ___x_xx____x_____xx_xxxx(string name)
        {
            if (!_x_x__x_x_x__x_xxxxxxx_x.ContainsKey(name))
            {
                throw new Exception(__xxxx__x___x___x_______(".\u000F\u001F\r<éãàþÚÝøÖÐ¡\u00A0¶¨ÁÊ", "") + name + __xxxx__x___x___x_______("", "5¿¢°X\u0096qù=K]o"));
            }

            return _x_x__x_x_x__x_xxxxxxx_x[name];
        }

        /// <summary>
        /// Types are gathered in a first pass and instantiated in a second. IsSubclassOf takes
        /// direct and indirect subclasses but excludes the base type itself. Only the assembly that
        /// declares the base type is searched.
        /// </summary>
        static void __x_xx_x_xxx_xx__xx__x_()
        {
            Type baseType = typeof(__x___xxx_xx____x_xxx__x);
            List<Type> types = new List<Type>();
            foreach (Type type in Assembly.GetAssembly(baseType).GetTypes())
            {
                if (type.IsSubclassOf(baseType))
                {
                    types.Add(type);
                }
            }

            foreach (var type in types)
            {
                // Subclasses without the attribute are skipped silently and never registered.
                _x_x__xxx_x_x_x____x_xxxAttribute attr = (_x_x__xxx_x_x_x____x_xxxAttribute)Attribute.GetCustomAttribute(type, typeof(_x_x__xxx_x_x_x____x_xxxAttribute));
                if (null != attr)
                {
                    // This requires a public parameterless constructor: GetConstructor returns
                    // null without one, and the Invoke call then throws. One instance per class is
                    // created and shared by all later lookups.
                    __x___xxx_xx____x_xxx__x pars = type.GetConstructor(new Type[] { }).Invoke(new object[] { }) as __x___xxx_xx____x_xxx__x;
                    // The attribute's name is copied onto the instance, so each instance carries
                    // the key under which the name lookup finds it.
                    pars.__x__x__xxx___xxxxxx_x__ = attr.__xxx__x_x_x_x_x___x_xx;
                    _x_x_____xxxxx_xx__xxxxx.Add(attr.__xxx__x_x_x_x_x___x_xx, pars);
                    // Each instance is stored twice, under its attribute name and under GetType(),
                    // so both lookups return the same object and the generic lookup must use the
                    // concrete class.
                    _xx___x___x_x__x_x_x.Add(pars.GetType(), pars);
                }
            }
        }

        /// <summary>
        /// This is the same two-pass scan for __xx_xx___xx__xxxxx subclasses, with three
        /// differences. The key comes from the attribute's __xx__xxx____x_____x__x_, the key is not
        /// copied onto the instance, and nothing is registered by type. These instances are
        /// therefore reachable only by name.
        /// </summary>
        static void ___x_xx___x___x__xx_x_x_()
        {
            Type baseType = typeof(__xx_xx___xx__xxxxx);
            List<Type> types = new List<Type>();
            foreach (Type type in Assembly.GetAssembly(baseType).GetTypes())
            {
                if (type.IsSubclassOf(baseType))
                {
                    types.Add(type);
                }
            }

            foreach (var type in types)
            {
                _____xxx__x___x_xxx__xAttribute attr = (_____xxx__x___x_xxx__xAttribute)Attribute.GetCustomAttribute(type, typeof(_____xxx__x___x_xxx__xAttribute));
                if (null != attr)
                {
                    // As in the first scan, each attributed class needs a public parameterless
                    // constructor or the Invoke call throws.
                    __xx_xx___xx__xxxxx pars = type.GetConstructor(new Type[] { }).Invoke(new object[] { }) as __xx_xx___xx__xxxxx;
                    _x_x__x_x_x__x_xxxxxxx_x.Add(attr.__xx__xxx____x_____x__x_, pars);
                }
            }
        }


        /// <summary>
        /// The whole resource is read into a string before parsing, and every field below is set
        /// from one XPath query against that single document. Malformed XML makes LoadXml throw
        /// before any field is assigned.
        /// </summary>
        static void __xx__x___xxxx_x_x_xxx()
        {
            string disk_xml = "";
            // The resource is looked up in the assembly that declares _xx__xx_x__x___xx__xxx. If
            // it is absent, GetManifestResourceStream returns null and the StreamReader
            // constructor throws.
            using (System.IO.Stream stream = Assembly.GetAssembly(typeof(_xx__xx_x__x___xx__xxx)).GetManifestResourceStream(__xxxx__x___x___x_______("ÇòÄêÝ×Ôªå\u0096¼\u0093\u008C\u009A\u009A\u008C*FwwU\tVXP", ".!3\u0011f´@$\u0099")))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                {
                    disk_xml = reader.ReadToEnd();
                }
            }
            var xml_doc = new XmlDocument();
            xml_doc.LoadXml(disk_xml);

            // Each field takes the result of _x_x_xxxxx_xx_x__xx_xxx_ on the first node matching
            // its path. SelectSingleNode gives null when nothing matches, and that null goes to
            // the converter unchanged.
            _x_xxxx___xx__x___x___x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "XB¶|½5")));
            __x__x__xx___xx_xx_x_x_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("ÕOl~b1hMZT\u0015' :?\u0005\u0019", "\u00100Æó÷Q½ØM")));
            __x___x____xxxxxx______x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "\u0091ñ\\Ý\u009A3")));
            __x___x___x_x__x_x____x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "|\u0014zY£µ$\u0019§")));
            ____x_xxxx___xxx_x_xx___ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("J!\u0016\u0014ô§ÜóüÖÈÚí¯¨¢·½\u0091", "ie\u0088\u000EmÏý")));
            __xx__x_x_x__x__x____xxx = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "°\u009FÃbÍ\u0093")));
            ____x__x_xx_xx__xx_x___ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "é¬å\tg\u0001z&8å\u008E")));
            // The paths written out in full sit under the root element x_x_x_x_x_____x_x and name
            // one child each; the remaining paths are built at run time by
            // __xxxx__x___x___x_______.
            ___xxx__x_xx_x_x____xxx_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode("x_x_x_x_x_____x_x/_x_xxxxxx_xx_xx__x_x_xx_"));
            _x___x___xx_xxx_xx_x_xx = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "~häHÏ\u0008ù\u008C\u009Aíúó4,")));
            ____xxx__xxxxxx_x_xxx__x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode("x_x_x_x_x_____x_x/___xxxxx_x_x_____xxx___x"));
            _xxxx_xx_xx___x_x___x_x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("D?\u001Cîò¡×îÂÃßûÐ¨¹±£\u0096", "@´6@lZ¬o")));
            ___xx__x_x_xx_x__x___x__ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("`\u001B8\n\u001E])ìâöÖóÍÞÔÀË", "`\u0017\u001B¼}¼lg©j'Å¯%\u0083N¦Ý")));
            ____xxxxxxxxxxx_xxx_x_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("â\u0099¾\u008C\u009Cß£\u009B~yQuV[ItQ+86\"\u0015", ":ÛÖàZ\u001F\u0085y·6")));
            _x__x____xxx_____x___x_x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("ä\u009F¼\u008E\u0092Á»\u0093pnaZOIZPD7", "")));
            ___xx__xx___xx_x_x___xx_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("1hI]On\u0006 \"8\u0017?\u001B\rìâÍúò×ÏÉÌ", "çÒuíR¬\u0007\u009BÙ")));
            __xx_x__xx___xxx_x_xx = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("Á¸\u0099j~=WOSKFs6>\u001E>\u001D\t\u0018\u001A\u001FñÊÿùêÀÔÇ", "\u00069@oä\"bÃÁ\u0092")));
            _x_xx__xxx_xx______xx__x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("O*\u000B\u001B\t¬ÄþìúÕàÑÕ¶\u00A0¿¹", "S\u0012%Õ\u0001")));
            _xxx_x_x____xxxxx__x_x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "ñç6ÖÊª>§")));
            _x_xxxxxx_xx_xx__x_x_xx_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode("x_x_x_x_x_____x_x/_x___x_x_xxxx_x_xxxxxx"));
            _xx_xx_xxx__x_xx____xx_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("ò©\u008E\u009C\u008C.\\gyhCCFp#( ", "!L=3J~P")));
            ___xxxxx_x_x_____xxx___x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("Ç¢\u0093\u0093p#GrN]H^I\r/", "7\u001C4aW")));
            __xx__xxx_xx__x__x__x_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("¬Çôöê\u0089ïÆÚ«§\u0099³", "âHP\u00083¨D ¦\u001C\u0081õ¸")));
            _x__x_x__x______xxxx_x_x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("u,\r\u0001\u0003RÈâüòãÈÀÁÙ»¾", "ÏÑÔãf\u0094\nñr^!ñ")));
            _x____xx_xxx__xx__xxx = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("Í¤\u0095\u0099\u008B)A}uI`SXP", "\u0096 u¶á\u00129\u001Eñq&jñ")));
            ____x_x_x__x_x_x_____xx = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("`\u001B8\n\u001E]5ééåÁåÓÏò×Ñ²¨¬¯", "")));
            _xxx__x_xxxxx_xx_x_x_xx_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("ö\u00AD\u0082\u0080\u0080ÓPjuZOIZPD7", "")));
            __xxx_xxx_xx_xx__xx__x_x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("Ä¿\u009Co} ExHNQM)( \u00163\r\u001E\u0014\0\u000B", "\u0086N;Û\u0080«ö")));
            ____x___xx___xx_xx_x__x_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode("x_x_x_x_x_____x_x/__xxxxxxx_x_xx__x__xxx"));
            __x_x_x_x_x_x___xxxx____ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("Æ½\u0092\u0090s\"]u@FHtQ+86\"\u0015", "")));
            _x___x_x_xxxx_x_xxxxxx = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode("x_x_x_x_x_____x_x/_x_xx_x__xx____xxxxx_xx"));
            _xxxx__xxx__x__________ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "æW1\u000E\u000Bû\u000E")));
            _xxx_x__x____x___x_x__x_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "ÃÒÐ\u0015½")));
            __x_x_xxx__x__xxxx_x_x_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("ä\u009F¼\u008E\u0092Á¡\u0093@d^pSSoVH*%?+", "ï\u0018|Gß \u009CÓ^àk´")));
            _x__xx______xxxx__xxxxx_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "S+(0Êu")));
            __x__xx__x_xx_xxx__xxx_x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "-DÚ=$Qýþ\u008FQ.")));
            __xx__xx_x________xx_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("<WDFZ\u0019i%)><#\u0008\0\u0001\u0019ûþ", "")));
            _x__xxxx_x_xx___x___x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode("x_x_x_x_x_____x_x/_x__xxxx_x_xx___x___x"));
            _x_x_xx_xxx_xx_xxx___x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode("x_x_x_x_x_____x_x/_x_x_xx_xxx_xx_xxx___x"));
            ___x_x_x_x_x_xxx_x__xx__ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("%\\}qS\u0002`R/,<>0\0-\u0010\u000Eèçáå", "")));
            _xxx______xx__xx_x_x_xx_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("`\u001B8\n\u001E]?õëâÛó×ÏÂýÛ¯¹»©¶\u0086\u009F\u009B\u009Cg\u007F", "")));
            _x_xx_x__xx____xxxxx_xx = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("", "ÞùYË±\u001A¿\u007FÛ")));
            ____x_x_xx__xxxx_____xxx = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("9PAEG\u0016\u0003(#%=\0\u001E?\u0017\u000BãþÑÿËÝßÅêª£¿¸\u0080\u009A", "É¾M@-,+¢EþÞ°¸\u001Ajr")));
            _xxxxxxx_x_xx__x__xxx = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("W2ããá´ðÌÑÛÒ¼\u008F¼·\u0091\u0089\u008C\u0082³jxviuG@Z_%9", "«+k6Ð^Ú%\u008DÆö¾Í")));
            __xx_x_x_xx_xxx_xx_x_x_ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("1hI]On\u001D#\"/\u0005(\u001D\u0014ðæíáÒÌÞÔËë©¢¸¹\u0083\u009B", "")));
            _x_xxx_xx_xx__x___xx_x_x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("\0{X*>}\r\u0005\u001F\u001A;\u0013÷ïâÌðÉÁÖÚ°", "")));
            _xxxxxx_xx_xx_x_x_x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("è\u0083°²\u0096Å¿\u0097tb}AtFGTy\\2$;5\u0011", "ö6±èe2\u0086\u000C\u0098º")));
            __xxxxxx_____x____xxx___ = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("%\\}qS\u0002`Z %5\u00036\0\u0001\u0016;âüæùó×", "Ï\u007F=}¶³n\u0008")));
            // This is the last field filled from the document; the XmlDocument itself is held only
            // by a local variable of this routine.
            _x_xxxxxx______xx_xxx_x = _x_x_xxxxx_xx_x__xx_xxx_(xml_doc.SelectSingleNode(__xxxx__x___x___x_______("©Àñõ×\u0086ûÒÇ§£²¨\u0085ª\u0086\u0098\u0099lbt[B\\FYS7", "VérÓu")));
        }
    }
}
