/*
 * Builds menus from a collection of entries and keeps static registries of settings objects and
 * toolbar icons. The menu builder runs each entry through up to three filters, expands each entry
 * that passes into menu items, drops separators that would be redundant, styles each item by its
 * kind and then adds it to the target menu. Two registration routines scan the assembly for
 * attributed subclasses, create one instance of each and store it in static maps that the key and
 * type lookups read. A lookup finds only what a registration has already added, so registration
 * has to run first. A loader parses an embedded XML resource and fills many static fields, one for
 * each selected node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Xwt;
using WelreLio._x_x__x__xx____xxx____x;
using WelreLio.______xx_x_x_x__x__xx___.MyCfg;
using CalsaVia;
using WelreLio_____xx_x_xx_x__x_______x___xx___x___;
using WelreLio___xxx__x__x_xx____x__xxx_x__xxx;
using WelreLio.___x__xx_xx____x___x_xx_;
using WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x;
using WelreLio._xx_xx_____x___x__.__xx___xx____x_xx;
using static WelreLio.___x__xx_xx____x___x_xx_._xx_.__x__x_xxx______x__x_xx._x__x___xx______xxx_x;
using static WelreLio.___x__xx_xx____x___x_xx_._xxxx_.___xx_x___x_x__xxx_x_;
using WelreLio.___x__xx_xx____x___x_xx_._xx____x_xx_x_x____x;
using ______x__x_____x_x___x__;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public partial class __xxx_x______xx_x__x____
    {
        /// <summary>
        /// Set Context Menu to Context Menu if Possible
        /// </summary>
        public static void _x_____xxx_x__x___(__xx_x_x_xxx_xxx_xx_ _xx__x_xx_x__xx_xx___xx, Menu __xxx__xxx____xx__x_xx_, IEnumerable<__xx_x_x_xxx_xxx_xx_>_x_____xx_x_xxxxxxx_xx__, __x__xxx______x_x_x_____ ___xxxxx_x_xxxx__xx___xx, bool ___x__xxx_x_xxxxxxx_x__x, bool _____x_xxx__xx_x___x__x_ = true )
        {
            // The extra check below runs only when a first entry is supplied; a null one skips it,
            // and a null one also changes which styling string submenus get further down.
            if (_xx__x_xx_x__xx_xx___xx != null)
            {
                // The property is compared with two decoded strings, and a match with either one
                // leads to the same step.
                if(_xx__x_xx_x__xx_xx___xx._xxxx__x___xx___x__xxx == __x_xxxxxx_x_xxx_xx___("ÏÿôëÖÉ×î©§º±µ\u0090", "") || _xx__x_xx_x__xx_xx___xx._xxxx__x___xx___x__xxx == __x_xxxxxx_x_xxx_xx___("ÜÎËÚÅØ\u00A0\u0087»·\u008B", "xs>p\u008AïÈ\u0083`³¹&²à\u009B"))
                {
                    _ = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx;
                }
            }

            // Items are collected for all entries first, so the separator rule below can look at
            // each item's neighbours in the final list before anything is added to the menu.
            List<MenuItem> _______xx_xx_____x___xx = new List<MenuItem>();

            // The helper is built once, before the loop, and passed to the check for kind-zero
            // entries.
            ______x____x___xxx_x_ __xx__x_xxx_____xx___ = new ______x____x___xxx_x_(_x_x__x__xx____xxx____x.__x_x_xxxx_xxxxxx__x_xxx);

            // Each filter that fails uses continue, so an entry adds items only if it passes every
            // filter that applies to it.
            foreach (__xx_x_x_xxx_xxx_xx_ ___xx__xxx__xxx_xx__ in _x_____xx_x_xxxxxxx_xx__)
            {
                // This compares references, not contents, so the next filter applies only when the
                // caller passed that exact static collection instance.
                if (_x_____xx_x_xxxxxxx_xx__ == _xx_x_xx_xx_xxxxx_xxx_)
                {
                    // The flag is checked first, and the member is checked for null, before the
                    // member is passed to the check; if the check returns true, the entry is left
                    // out.
                    if (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxxxx______x_x_x_x__)
                    {
                        if (___xx__xxx__xxx_xx__._xx__x___xxx_xxx_x___xx != null)
                        {
                            if(_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xxx_xx_xxx___xxx__xxx(___xx__xxx__xxx_xx__._xx__x___xxx_xxx_x___xx.__x__xxx_x___xx_xxx_xx) == true)
                            {
                                continue;
                            }
                        }

                    }
                }

                // For entries of this kind with a non-null member, a false result from the check
                // against the passed argument drops the entry; a null member lets it through.
                if (___xx__xxx__xxx_xx__._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx._x_____x____x____xxxx___)
                {
                    if(___xx__xxx__xxx_xx__._xx___x__xx_xx_xxx___x__ != null)
                    {
                        if (___xx__xxx__xxx_xx__._xx___x__xx_xx_xxx___x__._xxxxxx__x_x___xxxx__xx_(___xxxxx_x_xxxx__xx___xx) == false)
                        {
                            continue;
                        }
                    }
                }

                // Kind-zero entries stay only if their member's check against the helper built
                // above returns true; this branch calls the check without a null test.
                if (___xx__xxx__xxx_xx__._x_xxx___xx_____xx__xx_x == 0)
                {
                    if (___xx__xxx__xxx_xx__._xx__x___xxx_xxx_x___xx._xx___xxx___x__x_x_xx(__xx__x_xxx_____xx___) == false)
                    {
                        continue;
                    }
                }
                
               
                // AddRange keeps the order of the entries, and one entry may add several items,
                // including separators.
                _______xx_xx_____x___xx.AddRange(_____x_xxx_xx_x___xxx_xx( ___xxxxx_x_xxxx__xx___xx,___xx__xxx__xxx_xx__));
            }


            // Add Menu Items
            if (_____x_xxx__xx_x___x__x_)
            {
                // Clearing is optional; with false the new items are added after the menu's
                // existing ones, and the separator rule below does not see those existing items.
                __xxx__xxx____xx__x_xx_.Items.Clear();
            }

            // The loop works by index because the separator rule has to know each item's position
            // and its previous item.
            for (int _______x___xx = 0; _______x___xx < _______xx_xx_____x___xx.Count; _______x___xx++)
            {
                MenuItem _x_x__xx___xxx_xxx_x__ = _______xx_xx_____x___xx[_______x___xx];

                // A separator is skipped when it is first, last, or right after another separator
                // in the collected list; for example, [Sep, A, Sep, Sep, B, Sep] keeps indexes 1,
                // 2 and 4, which gives A, Sep, B.
                if (_x_x__xx___xxx_xxx_x__ is SeparatorMenuItem && (_______x___xx == 0 || _______x___xx == _______xx_xx_____x___xx.Count - 1 || (_______x___xx > 0 && _______xx_xx_____x___xx[_______x___xx - 1] is SeparatorMenuItem)))
                    continue;

                // Submenu items are styled as submenus even if they are also separators, because
                // this test comes before the separator test.
                if (_x_x__xx___xxx_xxx_x__.SubMenu != null)
                {
                    // Either a non-null first entry or the bool parameter chooses the first
                    // styling pair; inside each pair, the static flag chooses between two strings.
                    if(_xx__x_xx_x__xx_xx___xx != null || ___x__xxx_x_xxxxxxx_x__x)
                    {
                        _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx__x_xxxxxx___x___x(_x_x__xx___xxx_xxx_x__.SubMenu, _xxxxxxxx_xx__x___xx_x__._x__xx_x_xxx_x_xxxxxxx_x ? __x_xxxxxx_x_xxx_xx___("^@ZD{R .\u0001,\u0002*\u000B\u001B\tÊþôõ", "¦!×zîé\u0084´ÍØi¤") : __x_xxxxxx_x_xxx_xx___("tV!% \u0016\r\r\u0015$\u000BçÁöôÔáÛÓÐ", "Æí\"aÃa7µ÷ß\u0080÷\u000F"));
                    }
                    else
                    {
                        _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx__x_xxxxxx___x___x(_x_x__xx___xxx_xxx_x__.SubMenu, _xxxxxxxx_xx__x___xx_x__._x__xx_x_xxx_x_xxxxxxx_x ? __x_xxxxxx_x_xxx_xx___("@j`rmHJPh,:\u001C=1\u0013$\0\u001Eï", "ûTbQã5#¿\u009Cø!ý") : __x_xxxxxx_x_xxx_xx___("", "\u008BóÌ}¥\u0099E"));
                    }
                }
                else if (_x_x__xx___xxx_xxx_x__ is SeparatorMenuItem)
                {
                    // Separators get the separator styling call, with a string chosen by the same
                    // static flag.
                    _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxxxxx____x_x__xxx_xx(_x_x__xx___xxx_xxx_x__ as SeparatorMenuItem, _xxxxxxxx_xx__x___xx_x__._x__xx_x_xxx_x_xxxxxxx_x ? __x_xxxxxx_x_xxx_xx___("öØ²¬\u0083º¸\u0086§\u0094\u0096uTke}QKEWM", "") : __x_xxxxxx_x_xxx_xx___("", "Î\u0081ÂÒjüº"));
                }
                else
                {
                    // Any other plain item gets the same styling call, with its own pair of
                    // strings.
                    _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxxxxx____x_x__xxx_xx(_x_x__xx___xxx_xxx_x__, _xxxxxxxx_xx__x___xx_x__._x__xx_x_xxx_x_xxxxxxx_x ? __x_xxxxxx_x_xxx_xx___("", "»¶rñ") : __x_xxxxxx_x_xxx_xx___("", ")ß¾\u0015Ô"));
                }

                // Each item is added only after it has been styled, so it already has its final
                // look when it goes into the menu.
                __xxx__xxx____xx__x_xx_.Items.Add(_x_x__xx___xxx_xxx_x__);
            }
        }

        /// <summary>
        /// Get a registered settings object by its key
        /// </summary>
        public static __x_xx__xx_x_xx_x_x__xx __xx___xxx_x_xx_x_x__xx_(string _xx_x___xxx__x_x____xx__)
        {
            // A missing key is checked here so the exception can carry the requested key between
            // two decoded message parts.
            if (!__xx_xxxx_xx_____xx_xx.ContainsKey(_xx_x___xxx__x_x____xx__))
            {
                throw new Exception(__x_xxxxxx_x_xxx_xx___("íÚÑ®«¿¼ÿÄ", "M\u0089\u00AD*b\u000CT[¼Ål") + _xx_x___xxx__x_x____xx__ + __x_xxxxxx_x_xxx_xx___("", "I\u0087D/t"));
            }

            return __xx_xxxx_xx_____xx_xx[_xx_x___xxx__x_x____xx__];
        }

        /// <summary>
        /// Get a registered settings object by its type
        /// </summary>
        public static T __xx___xxx_x_xx_x_x__xx_<T>() where T : __x_xx__xx_x_xx_x_x__xx
        {
            // There is no presence check here, unlike the string lookup. The cast works because
            // registration stores each instance under its own runtime type, so the entry for
            // typeof(T) is an instance of T.
            return (T)__xx_x___x_x__x__xx_x___[typeof(T)];
        }

        /// <summary>
        /// Get a registered toolbar icon by its key
        /// </summary>
        public static _xxx_xxx_x___xx___xx___ ______xxx_x_x______xxxx(string __xx_____xx_____xxx___x)
        {
            // Same pattern as the settings lookup: an unknown key throws a general Exception that
            // includes the key.
            if (!___xx_xxx___xxx_x_xxxxx_.ContainsKey(__xx_____xx_____xxx___x))
            {
                throw new Exception(__x_xxxxxx_x_xxx_xx___("0áåçÚÏÉÚÐÄ·\u0082°¶»\u008A\u0088\u0086Û!", "úíô\u009F") + __xx_____xx_____xxx___x + __x_xxxxxx_x_xxx_xx___("", "´Lã¿VÇ"));
            }

            return ___xx_xxx___xxx_x_xxxxx_[__xx_____xx_____xxx___x];
        }

        /// <summary>
        /// Register every settings type of this assembly that carries the settings attribute
        /// </summary>
        private static void __xx_xx____x_xxxx__xx_x()
        {
            // Only the assembly that defines the base type is scanned, so subclasses in other
            // assemblies are never registered.
            Type baseType = typeof(__x_xx__xx_x_xx_x_x__xx);
            List<Type> settingsTypes = new List<Type>();

            foreach (Type type in Assembly.GetAssembly(baseType).GetTypes())
            {
                // IsSubclassOf leaves out the base type itself and includes indirect subclasses.
                if (type.IsSubclassOf(baseType))
                {
                    settingsTypes.Add(type);
                }
            }

            foreach (Type settingsType in settingsTypes)
            {
                // Subclasses without the attribute are skipped; this overload of
                // GetCustomAttribute also searches inherited attributes.
                ___x_x_x__x_xxx__xxxxxx_Attribute attribute = (___x_x_x__x_xxx__xxxxxx_Attribute)Attribute.GetCustomAttribute(settingsType, typeof(___x_x_x__x_xxx__xxxxxx_Attribute));

                if (attribute != null)
                {
                    // Each attributed type needs a public parameterless constructor; if it has
                    // none, GetConstructor returns null and the Invoke call fails.
                    __x_xx__xx_x_xx_x_x__xx settings = settingsType.GetConstructor(new Type[0]).Invoke(new object[0]) as __x_xx__xx_x_xx_x_x__xx;
                    // The attribute's key is copied onto the instance before registration, so the
                    // object carries the key it is registered under.
                    settings.__x__xxx_x___xx_xxx_xx = attribute.__xxxx__x__xx__x_x___xx_;

                    // Add throws on a duplicate key, so two attributed types with the same key
                    // stop registration at the second one.
                    __xx_xxxx_xx_____xx_xx.Add(attribute.__xxxx__x__xx__x_x___xx_, settings);
                    // This second map holds the same instance under its runtime type, for the
                    // generic lookup.
                    __xx_x___x_x__x__xx_x___.Add(settings.GetType(), settings);
                }
            }
        }

        /// <summary>
        /// Register every toolbar icon type of this assembly that carries the toolbar icon attribute
        /// </summary>
        private static void _x_x___xx__x_xx_xxxx_x__()
        {
            // Same scan as the settings registration, but for the toolbar icon base type and its
            // own attribute.
            Type baseType = typeof(_xxx_xxx_x___xx___xx___);
            List<Type> iconTypes = new List<Type>();

            foreach (Type type in Assembly.GetAssembly(baseType).GetTypes())
            {
                if (type.IsSubclassOf(baseType))
                {
                    iconTypes.Add(type);
                }
            }

            foreach (Type iconType in iconTypes)
            {
                _x__x_xx___xx__xxxxxx__xAttribute attribute = (_x__x_xx___xx__xxxxxx__xAttribute)Attribute.GetCustomAttribute(iconType, typeof(_x__x_xx___xx__xxxxxx__xAttribute));

                if (attribute != null)
                {
                    // Icons are created through the parameterless constructor and need one, as
                    // settings do.
                    _xxx_xxx_x___xx___xx___ icon = iconType.GetConstructor(new Type[0]).Invoke(new object[0]) as _xxx_xxx_x___xx___xx___;
                    // Icons are registered only by key, and the key is not copied onto the
                    // instance; they get no type map.
                    ___xx_xxx___xxx_x_xxxxx_.Add(attribute._x___xx_____xxx__x_xx__x, icon);
                }
            }
        }

        /// <summary>
        /// Load the built in entries from the embedded xml resource
        /// </summary>
        private static void _xxx__x_x_xxxxx_xx_x_xx_()
        {
            string xmlText = "";

            // GetManifestResourceStream returns null if no resource has the decoded name, and the
            // StreamReader constructor then throws.
            using (Stream resourceStream = Assembly.GetAssembly(typeof(__xxx_x______xx_x__x____)).GetManifestResourceStream(__x_xxxxxx_x_xxx_xx___("", "{6k;K\u000Eá-")))
            {
                using (StreamReader reader = new StreamReader(resourceStream))
                {
                    // The whole resource is read into memory before parsing; both using blocks
                    // dispose the reader and stream right after.
                    xmlText = reader.ReadToEnd();
                }
            }

            XmlDocument document = new XmlDocument();
            // LoadXml parses all the text at once, and malformed XML throws before any field is
            // assigned.
            document.LoadXml(xmlText);

            // Each field gets the helper's result for one node selected by a decoded XPath;
            // SelectSingleNode returns null when nothing matches, so the helper gets null for a
            // missing section.
            _x___xxxx_x_xxx__x__x_x_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("L'\u0014\u0016\n©ÀõòÌ", "|¶CìõÏ\\\u0094\n\u0005")));
            _x_xx_xxxx_xx_____x_xx_x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", ";1äkÔ")));
            _x__xx_x_x_xxxx_xx___xx_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("ï\u008A«»©Ìº\u0095\u009EThay~BX", "")));
            _x_xx_____xxx__x__xx_xx = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("é\u0080±µ\u0097Æ¼\u0092\u0098r^qzPJXcQ* 1;\u0013", "Ðû2ÇUªÈå\u0018")));
            __xx_xx_xx__xx_x_xxxxx__ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "")));
            _xx__xxxx___x____xx__x_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("\u0003~_/=`\u00152\t\u001B\u0013\u001AôÓáúðÁËÃ", "s\u0019õ©×1\u0095zù\u00A0\u00A0")));
            ____x_x_______xx = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("2iN\\Lo\u0015+40\u000F\u00132\u0017\u0012öì÷ïöÆßÛÜ¤¾", "\u0085LÛo\u000E2")));
            ______xx__xxxx_xx______x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("Ú±aeg6sBBP_7\u0008#96\u00089\u001B\u0014îëñå", "Od\u0019)÷\u0004o±²DH\u0016Ï")));
            ___xxxx_x__x___x_x__x_x_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "«'îY}²ûí8éø")));
            __xxx______xx__xxx_xx_x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "çå\u00A0J\u0016[\u00A0ª")));
            _x___xx_x_xx_x_xxxx__xx = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "\u008Aõ³Y©àÕ§`")));
            ___xx_x_x___x____xx_x_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("ø\u0093\u0080\u0082\u0086ÕReuo]JBG_9<", "Ôï\u0019ù¦1o")));
            _x_xxxxxx_x_xx_xx_x_xx = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("¿ÚûËÙ\u009Cî¤°»\u0093³\u0090\u0099\u008Bºnf{seP", "\u000C\u0019Ú\u0090ÑÒ´¼")));
            ___xx_xx_x_xxx___xxxx_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "")));
            _____x_x_x_x_xx___xxx__ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("\u0081øÙ\u00AD¿þ\u0096°\u0092\u0088\u0087¯j~}}\\IC@^:=", "U\u0008fê;\u0016Ck¿")));
            _x__x_xxx____xxxx___x_x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "\u0014â\u000B¿Î»(\u008A#¦\u0003q%")));
            _xx___x_xx_x___x__x_xx_x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("ù\u0090\u0081\u0085\u0087ÖOg{sniN\\M)( ", "%¸É/44A")));
            _xx_x_xx_xx_xxxxx_xxx_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "bõð¼\u0084/ó")));
            _xxx__xx_xx___x_x_x____x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("\u001Cw$&:y\t\u000C\u0004\u0007\u001EèóÏöèÊÅßË", "")));
            _xxx_x_xxx_xxxxxxx____x_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("Ç¢\u0093\u0093p#GrN]H^I\r(=7", "")));
            ___xx__xx_x_x_x_xxx = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("W2ããá´öÁßÂÙ\u00AD¸\u009A¾", "ê^4úå")));
            _xx__xx______xx_xxx_x__x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("Ã¾\u009Fl|?UlDE]s%", "")));
            ______x__x____xxxxx__xx_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "(f}vÞ\u0010")));
            ___x_xx___x___x__x__xxx_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "")));
            _x__x__xxx_x_x_x____xxx = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("Ù°`bf5mAA]i=;7\u001A\u000F\t\u001A\u0010\u0004÷", "íz\u001Ep/")));
            _xxx_xxxx_x__xxxxx____x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "\u001AWG\u0013+Øëâ¾\u000FªØa¢")));
            // Every assignment reads from the same parsed document, and none depends on a field
            // set before it.
            _x_xx_xx_xxxxxxxxxx___ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("\u0003~_/=`\u00058\u0008\u000E\u0011\réèàÖóÍÞÔÀË", "G\u0099¤¦\u000CGòQ\u001Euì9\u008B")));
            _xx__xx__x__xx__x_x_x_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "\rñÇê)Adô?Üaì\u001F")));
            __x___xxx_xxxx_xx_x_x__x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "Ü*#V\u0081¾ÜJ")));
            __xx__x_x__xxxx____x_x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "NÕ\u0005pg\u0012÷@")));
            ___xx__xxxx__x_xxxx__xx_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("Ê¡\u0096\u0094w&Yy|JTg[#\u001C 91\u0006\n\0", "ú\u00960$3à«\u0099/v")));
            _x__x_xxxx____xxx__xxx = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("ä\u009F¼\u008E\u0092Á§\u0099td`maDZ\\S-9", "\u0001ÕQ£çÅ")));
            _xx__xx_xxx_xxxxxx_xxxxx = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("\u001EuZ(8{\u000F\r-\u001F;\u0017öøÒùÕÁÀØÎ", "\u00A0â\u008B\"\u0013D")));
            ___xxx_xx________xx___ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "y\nèßD")));
            _______x_x_xx___x__xx = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("Ê¡\u0096\u0094w&Cr\u007FWO[{\"<&93\u0017", "")));
            _x_xx__x__x____x_x______ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("J!\u0016\u0014ô§Û÷ÿÈÎñÖ®³«\u00AD¨", "ºz\u0083¬JxÌcÄ")));
            _____x__xxxxxxxxx_xxxx_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("W2ããá´çßÕÙÊ\u0086£½®\u0084\u0090\u009B", "_:\rÑu\u0006\tzÃ\u009CG\u008Fk")));
            __xxx_x___xxxxx__xx_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("J!\u0016\u0014ô§ÊàøÊßóÚ´®¡»¯", "À\u001B^+¥¡\u0097\u00AD±T")));
            _x_x_xx_x_xx__x__xxx_x_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "R5b{\u0002\nÕ\u00A0\\\u0081Ñ")));
            __xxx__x_xxxxx_xxxxxx_x_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "*\"Àª^aJÏ")));
            __xxxxx__x____xx_xxx___x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___(";VGGE\u0018p*86)$\u000C\u0006\u0002\u0012ößýöÌÅÏÇ", "?ðc\u0080°\u0090¨F")));
            __xx__xx__xxx_x____xxx_x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("í\u0084µ¹«Ê¯\u009C\u0097rhscPJXVI\u0004,&\"2\u0016?\u001D\u0016ìåïç", "")));
            _xxxx_____xx_xx__x___x__ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("ì\u0087´¶ªÉ¿\u0091\u009Aofh[pK]UX6\u0007?#;\u00168\u001C\u0015íêîä", "MM´t<¬!\u007F")));
            ____x_xxx_xxxx___xx_____ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "v1¯Ä\u001E4\u0085")));
            __x__x___x___xx_xxx__x_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("}\u0014\u0005\t\u001BZ(æòåÖðÒÈÇï\u00AD¦¼µ¿\u0097", "T3?\u008B¯%")));
            __xxx_x____xxxxx__x_x_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "\niÙ\u0003`² >")));
            __xx__x_xxx____x__x__x_x = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("\u000CgTVJi\u001959\u000E\u000C$\u001F\u001BèéÒùÕÁÀØÎ", "")));
            // This is the last field filled from the document.
            _xx_xx_x_xx_xxxxxxxx_xx_ = _x__xx___x__xx_xx_x____(document.SelectSingleNode(__x_xxxxxx_x_xxx_xx___("", "ÔO£\u0082Ë«õ")));
        }
    }
}
