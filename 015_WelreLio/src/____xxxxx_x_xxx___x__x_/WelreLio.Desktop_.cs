/*
 * Builds menu contents from lists of entries, and fills static registries and fields. Command
 * objects and handler objects are found by reflection over their assembly and stored by name, and
 * commands are also stored by type. A block of static fields is loaded from an XML document
 * embedded in the assembly. The lookup methods return only what the reflection scans have added,
 * so those scans must run first, and an unknown name throws. Menu building filters entries by kind
 * and a shared context, expands each surviving entry into menu items, drops redundant separators
 * and applies a window-manager style to every item it adds.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace WelreLio.____xxxxx_x_xxx___x__x_ {
    public partial class __x_x____xx_x_x_____x {
        
        /// <summary>
        /// Fills menu from entries in two passes. The first pass filters the entries and expands
        /// each one into items. The second pass drops redundant separators, styles each kept item
        /// and appends it. With clearExisting false, the new items go after whatever the menu
        /// already holds, and the separator checks look only at the new items, not at the existing
        /// ones.
        /// </summary>
        public static void __x_____xxxxx_____x_x_x(__xxx_x___xx___xxxxxxx__ sourceEntry, Xwt.Menu menu, System.Collections.Generic.IEnumerable<__xxx_x___xx___xxxxxxx__> entries, _xx__x_xx_x_____x_x_xxx kind, bool forceSubMenuStyle, bool clearExisting=true) {
            if ((sourceEntry != null)) {
                if ((sourceEntry._xx_xxxx__x_xxxx_____xx_ == ______xxxx__xxx_x___xx("", ""))) {
                    _ = _xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__;
                }
                else {
                    if ((sourceEntry._xx_xxxx__x_xxxx_____xx_ == ______xxxx__xxx_x___xx("", ""))) {
                        _ = _xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__;
                    }
                }
            }
            // All items are collected before the menu is touched, so the menu is cleared only
            // after every entry has been evaluated.
            System.Collections.Generic.List<Xwt.MenuItem> items = new System.Collections.Generic.List<Xwt.MenuItem>();
            // One context object is built once and passed to every entry's check in the loop
            // below.
            _xxxx_xx_xx_xx___x_x context = new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._xxx______xxxxxxxxx__x__);
            foreach (__xxx_x___xx___xxxxxxx__ entry in entries) {
                // This is a reference comparison, so the extra skip rule applies only when the
                // caller passes that exact collection object, not an equal copy of it.
                if (((object)(entries) == (object)(__xxxx___xxx__x__xxxxx_x))) {
                    if ((___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___xxxx_x___xxx_x_xxxx && ((entry.__xxxxx_x_xxxxxxxx_xx_ != null) && ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___xxx_xxx___xxx_x_x_(entry.__xxxxx_x_xxxxxxxx_xx_.__xxx_xxx___xxxx_x_x__x)))) {
                        continue;
                    }
                }
                // An entry passes this first test if its type field differs from that one enum
                // value, or if it has no object to ask, or if that object accepts kind. An entry
                // of that type whose object rejects kind is left out.
                if (((entry.___xx___x______x_x_x__x != _x_xx_x___x_x__xx____xxx._xx_x__x_____x__x___) 
                            || ((entry.__xxxx_x__xx_xxx__xx__ == null) 
                            || entry.__xxxx_x__xx_xxx__xx__.______xxxxx____x_x_xxx_x(kind)))) {
                    // A non-default type field is enough to pass; an entry with the default value
                    // is kept only if its object accepts the shared context.
                    if (((entry.___xx___x______x_x_x__x != default(_x_xx_x___x_x__xx____xxx)) 
                                || entry.__xxxxx_x_xxxxxxxx_xx_._x__xx__x_x__xxx__xxxxxx(context))) {
                        // One entry can expand into several items, which are appended in the order
                        // they are returned.
                        System.Collections.Generic.List<Xwt.MenuItem> entryItems = ____x____x__xxxxxxx___(kind, entry);
                        items.AddRange(entryItems);
                    }
                }
            }
            // Clearing happens here, after filtering, so a call that yields no items still empties
            // the menu when clearExisting is true.
            if (clearExisting) {
                menu.Items.Clear();
            }
            for (int i = 0; (i < items.Count); i = (i + 1)) {
                Xwt.MenuItem item = items[i];
                // A separator is kept only if it is neither first nor last and the item just
                // before it in the collected list is not a separator. For example, [Sep, A, Sep,
                // Sep, B, Sep] keeps A, the separator at index 2 and B. Index 0 is first, index 3
                // follows a separator and index 5 is last. The i <= 0 part is never true here
                // because i != 0 has already been required.
                if ((!(item is Xwt.SeparatorMenuItem) 
                            || ((i != 0) 
                            && ((i != (items.Count - 1)) 
                            && ((i <= 0) || !(items[(i - 1)] is Xwt.SeparatorMenuItem)))))) {
                    // Items with a submenu get a submenu style, and which style applies depends on
                    // whether a source entry was given or forceSubMenuStyle is set. Within each
                    // case, the style string also depends on the window manager's flag.
                    if ((item.SubMenu != null)) {
                        if (((sourceEntry != null) 
                                    || forceSubMenuStyle)) {
                            ___x__x___xxx__xxxx_____.WindowManager._xxxxxxxxx____x___xxx_xx(item.SubMenu, (___x__x___xxx__xxxx_____.____xxxxx_____x_xxxx_ ? ______xxxx__xxx_x___xx("", "") : ______xxxx__xxx_x___xx("", "")));
                        }
                        else {
                            ___x__x___xxx__xxxx_____.WindowManager._xxxxxxxxx____x___xxx_xx(item.SubMenu, (___x__x___xxx__xxxx_____.____xxxxx_____x_xxxx_ ? ______xxxx__xxx_x___xx("", "") : ______xxxx__xxx_x___xx("", "")));
                        }
                    }
                    else {
                        // Separators and plain items are styled through the same method, but each
                        // is given its own style string.
                        if ((item is Xwt.SeparatorMenuItem)) {
                            ___x__x___xxx__xxxx_____.WindowManager.__x_xx__x_xxxxxxxx_x___((item as Xwt.SeparatorMenuItem), (___x__x___xxx__xxxx_____.____xxxxx_____x_xxxx_ ? ______xxxx__xxx_x___xx("", "") : ______xxxx__xxx_x___xx("", "")));
                        }
                        else {
                            ___x__x___xxx__xxxx_____.WindowManager.__x_xx__x_xxxxxxxx_x___(item, (___x__x___xxx__xxxx_____.____xxxxx_____x_xxxx_ ? ______xxxx__xxx_x___xx("", "") : ______xxxx__xxx_x___xx("", "")));
                        }
                    }
                    // Items are styled before they are added, so each appended item already
                    // carries its style.
                    menu.Items.Add(item);
                }
            }
        }
        
        /// <summary>
        /// Looks up a registered command by name. A name that is not registered throws a plain
        /// System.Exception whose message includes commandName, rather than returning null.
        /// </summary>
        public static WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._xx__x____xx____xxxxxx __x_____xx_x_x_x_xxx_x_(string commandName) {
            if ((!_x___xxxx___xx_x__xx_x__.ContainsKey(commandName))) {
                throw new System.Exception((______xxxx__xxx_x___xx("", "") + (commandName + ______xxxx__xxx_x___xx("", ""))));
            }
            return _x___xxxx___xx_x__xx_x__[commandName];
        }
        
        /// <summary>
        /// Looks up the single registered instance of exactly type T. There is no ContainsKey guard
        /// here, so an unregistered T fails in the indexer, and the cast gives back the instance
        /// under its own type.
        /// </summary>
        public static T __x_____xx_x_x_x_xxx_x_<T>() where T : WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._xx__x____xx____xxxxxx {
            return ((T)(_xxx__xxxx__x____xxxx__[typeof(T)]));
        }
        
        /// <summary>
        /// Looks up a registered handler by name; an unknown name throws in the same way as the
        /// command lookup.
        /// </summary>
        public static __xxxx__xx_xxxx_x_xx_xx_ _x_x_xx__x____xxx___x__(string handlerName) {
            if ((!_x_xxx_xxxxxxxxx_x_xx___.ContainsKey(handlerName))) {
                throw new System.Exception((______xxxx__xxx_x___xx("", "") + (handlerName + ______xxxx__xxx_x___xx("", ""))));
            }
            return _x_xxx_xxxxxxxxx_x_xx___[handlerName];
        }
        
        /// <summary>
        /// Registers one instance of each command subclass that carries the attribute, storing it
        /// under the attribute's name and under its runtime type.
        /// </summary>
        private static void _xxxx__xx__xxxx_xxx_xx() {
            System.Type baseType = typeof(WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._xx__x____xx____xxxxxx);
            System.Collections.Generic.List<System.Type> types = new System.Collections.Generic.List<System.Type>();
            // Only the assembly that defines the base type is scanned. IsSubclassOf covers direct
            // and indirect subclasses and leaves out the base type itself.
            foreach (System.Type type in System.Reflection.Assembly.GetAssembly(baseType).GetTypes()) {
                if (type.IsSubclassOf(baseType)) {
                    types.Add(type);
                }
            }
            foreach (System.Type type in types) {
                // Subclasses without the attribute are skipped and never instantiated.
                _xxxxx__xx_x_xx__x_____Attribute attribute = ((_xxxxx__xx_x_xx__x_____Attribute)(System.Attribute.GetCustomAttribute(type, typeof(_xxxxx__xx_x_xx__x_____Attribute))));
                if ((attribute != null)) {
                    // GetConstructor with an empty type array finds only a public parameterless
                    // constructor. An annotated type needs one, or this line fails, and it must
                    // also not be abstract.
                    WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._xx__x____xx____xxxxxx instance = type.GetConstructor(new System.Type[0]).Invoke(new object[0]) as WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__._xx__x____xx____xxxxxx;
                    // The name from the attribute is copied onto the instance, so the object knows
                    // the key it is stored under.
                    instance.__xxx_xxx___xxxx_x_x__x = attribute.__xx_x_xx_xxx_xx_xx_xxxx;
                    _x___xxxx___xx_x__xx_x__.Add(attribute.__xx_x_xx_xxx_xx_xx_xxxx, instance);
                    // The same instance goes into both registries, so the name lookup and the type
                    // lookup return one shared object.
                    _xxx__xxxx__x____xxxx__.Add(instance.GetType(), instance);
                }
            }
        }
        
        /// <summary>
        /// Registers handler subclasses the same way, but keys them only by the attribute's value.
        /// Nothing is copied onto the instance, and there is no type-keyed registry.
        /// </summary>
        private static void ___x_x__x_xx___xx_x_x() {
            System.Type baseType = typeof(__xxxx__xx_xxxx_x_xx_xx_);
            System.Collections.Generic.List<System.Type> types = new System.Collections.Generic.List<System.Type>();
            foreach (System.Type type in System.Reflection.Assembly.GetAssembly(baseType).GetTypes()) {
                if (type.IsSubclassOf(baseType)) {
                    types.Add(type);
                }
            }
            foreach (System.Type type in types) {
                __x___xxx____x____x_xx_Attribute attribute = ((__x___xxx____x____x_xx_Attribute)(System.Attribute.GetCustomAttribute(type, typeof(__x___xxx____x____x_xx_Attribute))));
                if ((attribute != null)) {
                    __xxxx__xx_xxxx_x_xx_xx_ instance = type.GetConstructor(new System.Type[0]).Invoke(new object[0]) as __xxxx__xx_xxxx_x_xx_xx_;
                    _x_xxx_xxxxxxxxx_x_xx___.Add(attribute.____x____xx__xx_x____x_x, instance);
                }
            }
        }
        
        /// <summary>
        /// Loads the embedded XML resource from this class's assembly, then sets 48 static fields.
        /// Each field is the result of the converter applied to one node picked by path.
        /// </summary>
        private static void __x___xxxx___x_x__x___() {
            string xml = "";
            // GetManifestResourceStream returns null when the resource name is not found, and
            // StreamReader then throws on the null stream.
            using (System.IO.Stream stream = System.Reflection.Assembly.GetAssembly(typeof(__x_x____xx_x_x_____x)).GetManifestResourceStream(______xxxx__xxx_x___xx("", ""))) {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(stream)) {
                    xml = reader.ReadToEnd();
                }
            }
            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            // LoadXml throws on malformed text, in which case none of the fields below are
            // assigned.
            document.LoadXml(xml);
            // The fields are assigned in order from one parsed document, and each one comes from
            // the first node that matches its path.
            __x_x_x_xxx_______x_xx_ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            __x_x_x___x__xxx_xxx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x_xxx___xx_x__x___x_xxx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x_xx_xxxx__x_____x__ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x_x__x__x_x_xxxxx_xxx__ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _xxx___xx_x_x__xxxx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            ____x___xx___xxxx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x__xx________x_x______x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            ___xx__xxx_x_x_xxx__xx_ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            __x__x_x_____xx____x_xx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _xxx_______xxxx_xx_x_x_x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            ___x_xxx___xxx__xxx_x_x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x_____x__x_xxxx_x____ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x_xx_x_x___x_____x_xx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _xx____x__xxx__x___xx__ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x______xxxxx___xxx_x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            ___xxxx___xx____x___xxxx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            __xxxx___xxx__x__xxxxx_x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            ____xx_x_xx_x____xxx_ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            ___x__x__x__x____xx___x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _xxx__xxx_x_xxxxx__xxxx_ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _xx_xx___x____x_____x__ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x___x_x___x_xxxx____x_x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _____xxx_x__x__x_____x_x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _____x_______x___x_x_x_x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _xx_xx__x_xxxx_x_xx_x_x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _xx__xx___xxxxxx_x_x_xx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            ______xx_xxx_xxx____xx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _xxx______xxx_xx_xx__x__ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x_x_x_x__xxx___x_xx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _xxxxx_x__xxx_xx___xxxx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            ____xx_xx_xxxx_____x_x_ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x__xx_xxxxx_x__x__x_ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            ___xxx_x__xx_____xxx_xxx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x_x___xxxx_x_xx_xxxx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            __x___x____x_xx__x_xxxxx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            __x_x__x_x_______x_xx_xx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            __xx____xx_xxxx__xx_x_xx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            ___x____xxxx_x__xxx_xx__ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x___x_x_x__x__x_xxx_xx_ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            ___xx_xx__x_xxx__x_xx_ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x_xx_xx___x_xx__x__xx__ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            __xxxx__x__xx________x__ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            __xxx___x_xx_______xx_xx = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _x__xxxxxxxxx__xx__x__x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _xx___x___xx___x__x__x_ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            _xxxxx_xx__x_xx___x_x_ = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
            __x_x_xxxxx_x_x_x_xx__x = __x__xx_xxxx__x__x___x__(document.SelectSingleNode(______xxxx__xxx_x___xx("", "")));
        }
    }
}
