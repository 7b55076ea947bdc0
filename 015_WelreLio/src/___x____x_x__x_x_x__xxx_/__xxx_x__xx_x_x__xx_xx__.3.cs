/*
 * Builds Xwt menus from collections of entries and keeps the static registries of commands and
 * handlers that the rest of the class looks up. The menu builder filters the entries and expands
 * each remaining one into menu items through ___xx_xxxxxx_x__xxxxxx__. It then drops stray
 * separators and, under a dark theme, styles items through the platform layer before adding them.
 * Commands and handlers are found by reflection over the assembly and stored by name, commands
 * also by type, and the lookup methods read those same collections. _x_xxxx___x__xxx____x parses
 * an embedded XML resource into many static entry collections, and the menu builder compares one
 * of them, _x_x_xx_xxxxx_x_x_x_x, by reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
    public partial class __xxx_x__xx_x_x__xx_xx__ {
        /// <summary>
        /// Fills menu from entries in three stages: filter the entries, expand each survivor into
        /// items, then copy the items into menu.Items while skipping misplaced separators. With
        /// clearItems false the new items are appended after whatever menu already holds. The
        /// separator trimming only looks at the new list, so a separator already at the end of menu
        /// is not taken into account. isNested and parentEntry only affect which dark-theme style a
        /// submenu gets.
        /// </summary>
        public static void __xxx_x_x_x___x_x_xxxxxx(_xxx___xx_____xx parentEntry, Menu menu, IEnumerable<_xxx___xx_____xx> entries,
                __x_xx_x_____xx_x_xxxx_x context, bool isNested, bool clearItems = true) {
            // For a parent entry whose _xxx_x_xx___xx____x__xx matches either of two keys, the
            // static member is read and its value discarded, so this step only has effect through
            // whatever that read does.
            if (parentEntry != null)
                if (parentEntry._xxx_x_xx___xx____x__xx == _xxx_x___xxx__x__xx("", "z\u0017W7\tÞÑ") ||
                    parentEntry._xxx_x_xx___xx____x__xx == _xxx_x___xxx__x__xx("°\u0092fy`\u007FEdFXV", "<Ò»,aá{Nõ'"))
                    _ = __x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x;
            List<MenuItem> list = new List<MenuItem>();
            // One filter object is built per call and shared by every entry's
            // ___x__x_xxx_x_x_xx_x_ check in the loop below.
            _xx___xxxx_xx_x___x____ filter = new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____._____x_x__x___x_x___xx_x);
            foreach (_xxx___xx_____xx entry in entries) {
                // This skip applies only when the caller passes the very collection object stored
                // in _x_x_xx_xxxxx_x_x_x_x by the XML loader. An equal but separate collection is
                // not matched. When it applies, the entry is dropped if the settings flag is on
                // and its command's name passes the settings check.
                if (entries == _x_x_xx_xxxxx_x_x_x_x && _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.___x_x_xx__xx____xxxx && entry._x_x_xxxxxxxxx_xx_x_xxxx != null &&
                                _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_xxxx_x__xx_xx_xx__xx(entry._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx))
                    continue;
                // Entries of this one kind that carry a condition object are dropped when that
                // condition rejects the current context. An entry of this kind with no condition
                // object is kept.
                if (entry.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx._xxx__xx_xxx_x_x__x_xx &&
                                entry.__x_x_x_xx_x___x_xx_x__ != null &&
                                !entry.__x_x_x_xx_x___x_xx_x__._xx_xx____x_____x_xxx_x_(context))
                    continue;
                // An entry with a nonzero kind is always expanded. An entry with kind 0 is
                // expanded only if its command accepts the shared filter.
                if (entry.__xxxx_x__xx____xx__x_xx != 0 || entry._x_x_xxxxxxxxx_xx_x_xxxx.___x__x_xxx_x_x_xx_x_(filter)) {
                    List<MenuItem> entryItems = ___xx_xxxxxx_x__xxxxxx__(context,
                                    entry);
                    list.AddRange(entryItems);
                }
            }
            // Clearing happens only after all entries have been expanded, so an exception during
            // expansion leaves the menu's old items in place.
            if (clearItems) {
                menu.Items.Clear();
            }
            // Indexes refer to the new list, so "first", "last" and "previous" are judged among
            // the new items, not against items already in the menu.
            for (int i = 0; i < list.Count; i++) {
                MenuItem item =
                                list[i];
                // A separator is kept only when it is neither the first nor the last item and the
                // item before it in the list is not a separator. For example, [Sep, A, Sep, Sep,
                // B, Sep] becomes A, Sep, B: index 0 is dropped as first, index 3 because index 2
                // is a separator, and index 5 as last. A separator that follows a dropped
                // separator is still compared with that list entry, not with the last item
                // actually added.
                if (!(item is SeparatorMenuItem) ||
                                i != 0 && i != list.Count - 1 &&
                                i > 0 && !(list[i - 1] is SeparatorMenuItem)) {
                    // Dark-theme styling picks one of three cases in order: items with a submenu
                    // style that submenu, separators get the separator style, and every other item
                    // gets the plain item style.
                    if (_xxxxx_____x_xxxx___x.IsDarkTheme)
                        if (item.SubMenu != null)
                            if (parentEntry != null |
                                            isNested)
                                _xxxxx_____x_xxxx___x.Platform._x__x___xxxx_x___xx_x(
                                                item.SubMenu,
                                                _xxx_x___xxx__x__xx("", "\u0010dÌ)Îõ\u0008¥"));
                            else
                                _xxxxx_____x_xxxx___x.Platform._x__x___xxxx_x___xx_x(
                                                item.SubMenu,
                                                _xxx_x___xxx__x__xx("", "\u0098§Rä\u008C´\"&d"));
                        else if (item is
                                        SeparatorMenuItem)
                            _xxxxx_____x_xxxx___x.Platform
                                            .___x__xx____xx___x_____x(
                                                            item as
                                                                SeparatorMenuItem,
                                                            _xxx_x___xxx__x__xx(
                                                                            "\u0099\u0085\u0099\u0099´nlj[xJ^a\\0&<4(\u000C\u0018",
                                                                            "¹Ô\u0005JQ\u001EÔ'"));
                        else
                            _xxxxx_____x_xxxx___x.Platform
                                            .___x__xx____xx___x_____x(
                                                            item,
                                                            _xxx_x___xxx__x__xx(
                                                                            "4\u0016\u000CîÁüþÄåÊØÈ\u008D¿·´",
                                                                            "©ú&¥Ñ Æßk"));
                    // Light-theme items are added without any styling call.
                    menu.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Returns the command registered under commandName by _x_x__________xx_xx__x_x. A name
        /// that is not registered raises a general Exception whose message embeds the name, rather
        /// than a key lookup error.
        /// </summary>
        public static _xxxxxxx_x__xxxx___xx __xx____x__xxx____x___(string commandName) {
            if (!__x_____x_x__xxxxxx___x_.ContainsKey(commandName))
                throw new Exception(_xxx_x___xxx__x__xx("", "- 3É¹\"\u0002\u0011") +
                                commandName +
                                _xxx_x___xxx__x__xx("T]êäæ¹ÆÈÛÛØ", "ôÆ\n°ãpù@\u000B®È"));
            return __x_____x_x__xxxxxx___x_[commandName];
        }

        /// <summary>
        /// Looks up the single instance registered for the exact type T. There is no presence
        /// check, so an unregistered T is left to the collection's indexer. A registration under a
        /// subclass of T does not match T.
        /// </summary>
        public static T __xx____x__xxx____x___<T>() where T : _xxxxxxx_x__xxxx___xx
                        => (T)__x__xx_xx_x__x__x_xxx[typeof(T)];

        /// <summary>
        /// Returns the handler registered under handlerName by _xxxx_________x_x__x_x__. An unknown
        /// name raises a general Exception whose message embeds the name.
        /// </summary>
        public static _xxx__x__x__x_xxx_x_x___ ___xx_x_x_xx__x_____xxxx(string handlerName) {
            if (!_x_xxxxx__xx____x_xx_xx_.ContainsKey(handlerName))
                throw new Exception(_xxx_x___xxx__x__xx("*\u000B\u001B\tÀåÿìúÞÙüÚ¬\u00AD¼²¬ÅÎ", "") +
                                handlerName +
                                _xxx_x___xxx__x__xx("$-ztV\tVXK+(", "øs\t\u0090áê_"));
            return _x_xxxxx__xx____x_xx_xx_[handlerName];
        }
        /// <summary>
        /// Creates one instance of every attributed command class and registers it twice: under the
        /// attribute's name for __xx____x__xxx____x___(string), and under its runtime type for the
        /// generic overload. The lookups find nothing until this scan has run.
        /// </summary>
        private static void _x_x__________xx_xx__x_x() {
            Type baseType = typeof(_xxxxxxx_x__xxxx___xx);
            List<Type> list = new List<Type>();
            // Only the assembly that declares the command base type is scanned, and IsSubclassOf
            // excludes the base type itself while including indirect subclasses.
            Type[] types = Assembly.GetAssembly(baseType).GetTypes();
            foreach (Type type in types)
                if (type.IsSubclassOf(baseType))
                    list.Add(type);
            foreach (Type type2 in list) {
                __xx_____xx____x__xx__xxAttribute customAttribute =
                                (__xx_____xx____x__xx__xxAttribute)Attribute.GetCustomAttribute(
                                                type2, typeof(__xx_____xx____x__xx__xxAttribute));
                if (customAttribute != null) {
                    // GetConstructor with an empty type array finds only a public parameterless
                    // constructor, so each attributed subclass needs one for Invoke to be reached.
                    _xxxxxxx_x__xxxx___xx command =
                                    type2.GetConstructor(new Type[0]).Invoke(new object[0]) as
                                        _xxxxxxx_x__xxxx___xx;
                    // The name from the attribute is written onto the instance before it is
                    // registered, so a command fetched from either collection carries the name it
                    // is registered under.
                    command.___x_x_______x_xxx_xxxxx =
                                    customAttribute.__xxx_xx_xx_x_xx______xx;
                    __x_____x_x__xxxxxx___x_.Add(customAttribute.__xxx_xx_xx_x_xx______xx,
                                    command);
                    __x__xx_xx_x__x__x_xxx.Add(command.GetType(),
                                    command);
                }
            }
        }
        /// <summary>
        /// Same discovery as for commands, applied to the handler base type and its attribute.
        /// Handlers are registered only by the attribute's name, and no name is written onto the
        /// instance.
        /// </summary>
        private static void _xxxx_________x_x__x_x__() {
            Type baseType = typeof(_xxx__x__x__x_xxx_x_x___);
            List<Type> list = new List<Type>();
            Type[] types = Assembly.GetAssembly(baseType).GetTypes();
            foreach (Type type in types)
                if (type.IsSubclassOf(baseType))
                    list.Add(type);
            foreach (Type type2 in list) {
                ___x_xx_x_xxx_x___x_xx__Attribute attribute =
                                (___x_xx_x_xxx_x___x_xx__Attribute)Attribute.GetCustomAttribute(
                                                type2, typeof(___x_xx_x_xxx_x___x_xx__Attribute));
                if (attribute != null) {
                    _xxx__x__x__x_xxx_x_x___ handler =
                                    type2.GetConstructor(new Type[0]).Invoke(new object[0]) as
                                        _xxx__x__x__x_xxx_x_x___;
                    _x_xxxxx__xx____x_xx_xx_.Add(attribute._x_x_x___xx_xxxx__x__x,
                                    handler);
                }
            }
        }

        private static void _x_xxxx___x__xxx____x() {
            string xml = "";
            // Reads the whole embedded resource as text. If no resource has that name,
            // GetManifestResourceStream returns null and the StreamReader constructor throws
            // before any XML is parsed.
            using (Stream manifestResourceStream = Assembly.GetAssembly(typeof(__xxx_x__xx_x_x__xx_xx__))
                            .GetManifestResourceStream(_xxx_x___xxx__x__xx(
                                            "1\u0004\u00168óéæø³àÎÁÒ´¨¾û\u0091\u0086\u0084\u0084Öxjb",
                                            ";ÓäqýÚ¿ä\u000Bî&$úZ")))
            using (StreamReader streamReader = new StreamReader(manifestResourceStream)) {
                xml = streamReader.ReadToEnd();
            }
            XmlDocument xmlDocument = new XmlDocument();
            // With the resolver set to null, external references in the document are not resolved
            // during loading.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xml);
            // Every assignment below follows one pattern: select a single node by an XPath
            // expression and convert it into an entry collection with _x_xxxxxxx_xxx_x__x__x.
            // SelectSingleNode returns null when nothing matches, and the converter receives that
            // null as is.
            __xx_xx__xxx_xxx_xx_____ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx("Z1æää·ÒÇÄÚ",
                            ",a&Áv")));
            _xxx__xxxxxx_x__xx_xx_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx("Ë¦\u0097\u0097t'BwtJ\u007F]V,%/'",
                            "©ô\u00142\"¸\u000B")));
            ___xx___x__xxxxxx___xx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "Þµei{:LGLeWP*/5)",
                            "I(Ú¥Ï")));
            __xxx__x__x_x__xxxx__x_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "\u009D\u001AµL×5¬Ú")));
            __xxxx__xx_x___x_____xx_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "Û¶fdd7LCLFX*\u001D?82\u0007\r\u0001",
                            "í\u0015\u0015ÜLø")));
            _x_____xx_x_x_x___x_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "k\u000677\u0015H-\u001A\u0011óëòìËÉÂØÙ£»",
                            "Ëâ{\u001AÙUs\r")));
            _xxx_xxx__x_xxx__xx___x_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            ")îÒïHG\u0005")));
            __xxxxx__xx__x_xxxx_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx("",
                            "")));
            __xxxx_xxxxx_xxxxxxx_xx_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "\u0092^}gfßô\u008C0C¸¯\u0002")));
            __xx___xxx__xx___x_xxx__ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "\u0017W\u0087§Àu")));
            _x______xx__xxxxx__xx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "Ë¦\u0097\u0097t'Md|MEqV.3+-(",
                            "")));
            _xx_xx_x__xx_xxx_x__xxxx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "\rdUYKj\u001C??\u0019+\0\u0018\táóæ",
                            "ÎÝÒ¢¼ZªgüÁj")));
            _x_x___xxx___x_x_xxx_xx_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "g\u000233\u0011D&\u001CøóËûèÑÓò×Ñ²¨¬¯",
                            "\u0016Ã¡Ì×~÷Ì\u0096²\u000B")));
            _x__xxxxx__xxxxxxxxx__x_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "UÌíáã²êÄÆÜ³\u0084¡»¨\u0086\u0092\u0085",
                            "õ\u0003R/Ô¦")));
            ___x_____x___xxx_x_____x = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "\u0093\u008E¯¿\u00ADð¨\u0082\u0080\u009Ep^xlsCn[U6,(#",
                            "")));
            _xx_x___x_xx_xx____xx_xx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "")));
            _xx_x__x_x___xxxxx_x_xxx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "×,Ï·\u008Eî3å")));
            // This field is the collection whose object identity the menu builder compares against
            // its entries argument to apply the settings-based skip.
            _x_x_xx_xxxxx_x_x_x_x = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx("",
                            "")));
            _x_x_x__x_x__x_xx__xxx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "1hI]On\u001C'9(\u0003\u0003\u00068ãóçúòÐ",
                            "")));
            _xxxxxx_xx__xx__x__x____ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "æ@[5Êce\u0001LÆ\u0097ú\u001Fåë")));
            _x___x__xx___xxxxxx_____ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "®Åêøè\u008BÿÚÖµ\u00A0¦¡\u0095\u0087",
                            "Uô\u0017 \u0087Ýùo*Y1óQw")));
            ____xx_x_xx_xx__x____x_x = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "ØUÍ¤ÃÁ×óðY")));
            _x_____xxx_x_xxx_x____x = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx("",
                            "SH¿;¸1u8\n\u0091\u0094Â")));
            ___x__x_xxx_xxxxx_x_x_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "ï\u008A«»©Ì¦\u0098\u0096kNmzr",
                            "$ù\\Fý%¬6Ît\u001B$];$X¬")));
            _xx_xx_x_xxx_x_xxx_xx__x = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "a\u00189\r\u001F^4\u0016èæÀâÒÌóØÐ±©«®",
                            "")));
            _xx_xxxxxxxx_xx___x_xx_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "ÂiTMó\u008Ay\u0006")));
            ___xx_xxxxx__xxx_x___x_x = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "\u0093\u008E¯¿\u00ADðµ\u0088\u0098\u009E`~xwqeBZO'1$",
                            "O;èI\\zÕ")));
            _x__x_____xx__x_xx_xxx_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "î\u0085ª¸¨Ëª\u0086\u008D`kg{xJ_qV.3+-(",
                            "")));
            ___x_xxxx_xx_xxx__xx____ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx("",
                            "þç\u008F\u0016\u000CGèr4ôú\u0006Èµ")));
            ____xx_xx___x_xx__x_xxxx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "Ü·gge8WKN\\B\u0015' :?\u0005\u0019",
                            "")));
            __x_xx______xxxxxxxxx =
                            _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                                            "\t`QU7f\u00199<\n\u0014'\u001BãÜàùñÆÊÀ",
                                            "^H\u009BãØ.")));
            _xx__x__x_x_x__x_x_x_xx_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "")));
            ____xx___x____xxx__x_x = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "\u0082ùÞ¬¼ÿ\u0083±¡\u0083¿\u0093q}QtjLC]I",
                            "O¦õÁ\u0081'¶\u000E")));
            _____x__xx____xxx__xx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "\\\u000F\tÌ+À»\u0090ÇÏ[ë\u0017Þ")));
            __xxx__x____x____xx_xx_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "")));
            ____xx__xxxxxx_x__xxx_xx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "Ù°`bf5uIMZX\u0007$<-\u0005\u001F\u001A",
                            ":\u0001²\tm\u009Dô3")));
            __x_x__xx_x_xxxxx_x_xxx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "Ã¾\u009Fl|?Rh@BGy.&;3%\u0010",
                            "£°=[\u0097Ù.aüµÄ")));
            _x__xxxx_xx_x_xx_xxxx_x = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx("",
                            "*ëN\u001Fj")));
            _x__xxxxx_xx_xx_x_xx___ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "k\u000677\u0015H:\u001C\u0011ææøöúçÎÀÒ\u00AD§£",
                            "\u001CGms\u000Cº\u0092 â")));
            ___xxx_xxxx_xxxxxx_x____ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "ì9ß@ú")));
            _xxxx_xxx__xxxxx____xxxx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "",
                            "øß\u0084tÛ")));
            __x_x___x__xx__x__xx___ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "}\u0014\u0005\t\u001BZ?ìçáùüÒãÛÏ§º\u0095³·\u0091\u0083\u0081®mf|u\u007FW",
                            "")));
            ___x__x_x_xxxxxxx__x__ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx("",
                            "ÏU#Ô7")));
            __x___xxxxx__xx_x__xxx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "C>\u001Fïý\u00A0ÃñÐÙÓú¯ª¾´¿\u0097¤\u009E\u008CetZzsOHPJ",
                            "Þ%¸¯')09\u0081sZ")));
            _____x_x_____x_x_xx__xxx = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "û\u0096\u0087\u0087\u0085Øªcu`UM]UDj*#?8\0\u001A",
                            ">É\u0013¹_5íaK")));
            __xxxxxx__x_x__x__x_x_x_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "\naVT4g\u00019)\u0001\u0018&\u0011åêëÔÿ×ÃÞÖÌ",
                            "\u001F±ìgï")));
            _xxx___x___xx_xxx_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "\\7äæú¹ÉÅÉÞÜ\u0094¯«¸¹¢\u0089\u0085\u0091oi}",
                            "ï\u009Err\u0095Ä")));
            // The assignments run in sequence with nothing guarding them, so an exception in any
            // selection or conversion leaves this and the fields after it unassigned.
            _xxx__x___x_xxxx_xx_x_ = _x_xxxxxxx_xxx_x__x__x(xmlDocument.SelectSingleNode(_xxx_x___xxx__x__xx(
                            "Á¸\u0099j~=RE^LZ]1.\u001311\u0002\u0004\u001A\u001CÃêäþñËß",
                            "ñ+7\u009AØ6¯")));
        }
    }
}
