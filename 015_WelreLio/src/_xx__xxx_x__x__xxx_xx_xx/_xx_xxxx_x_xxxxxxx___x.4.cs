/*
 * Turns the child nodes of an XML element into a tree of _x___xx__x___x_x_xxxxx__ items, and
 * saves, restores and loads command input bindings kept in text files. Each binding line must
 * split on '|' into exactly two parts: command text and binding text. __x_xxxxxxx_xxxxx____x_
 * writes the key bindings of flagged commands to the _xx_____x__x_x__x_x__xx_ path,
 * _x_x___x__x__x__xx_xx_xx deletes that file, and ___x____x_xxxx___x_x_xxx copies a
 * platform-specific embedded resource to the __x___xxxx_xxx_x_x_____x path.
 * __xx__x__xxx_x_x_x______ loads the first file when it exists and the resource copy otherwise.
 * Loading rebuilds shared state: each command's binding list, the key-to-modifiers-to-commands
 * table, and two key/modifier lists for particular command subtypes. _xxxxx_x__x_____xxx__ parses
 * the same format into a fresh dictionary and leaves that state alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using Xwt;
using WelreLio.ValviDex.Keyboard;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
    public partial class _xx_xxxx_x_xxxxxxx___x {
        /// <summary>
        /// Converts each child of parentNode into an item, in document order, leaving out children
        /// filtered by platform. Some types call this method again on their own node, so nested
        /// nodes become the item's __xx_xxx___xxx__xx_xxxx list.
        /// </summary>
        static List<_x___xx__x___x_x_xxxxx__> __xx_x__xxx_x_xxx_x___x(XmlNode parentNode) {
            var items = new List<_x___xx__x___x_x_xxxxx__>();

            foreach (XmlNode node in parentNode.ChildNodes) {
                var item = new _x___xx__x___x_x_xxxxx__();

                // The type attribute is required. Reading .Value on a missing attribute throws
                // NullReferenceException, and that ends the whole parse, including any enclosing
                // recursive calls.
                var type = node.Attributes[
                    _xx_xx____x__x_x_xx_x_xx
                        ("ÚììÆ", "2'¾vx\u00A0")]
                    .Value;
                var languageAttribute = node.Attributes[
                    _xx_xx____x__x_x_xx_x_xx
                        ("", "")];
                // && binds tighter than ||. A child is therefore kept when this attribute is
                // absent. When present, the child is skipped only if its value equals the first
                // string while on Windows, or equals the second string while not on Windows. Any
                // other value is kept on every platform.
                if (languageAttribute == null || (languageAttribute.Value !=
                                   _xx_xx____x__x_x_xx_x_xx("íÆÍ",
                                       "ÈË¶U\u0013\u0012[e¹e(f*x?\u00AD") ||
                                   !ApplicationInfo.IsWindows)
                    && (languageAttribute.Value != _xx_xx____x__x_x_xx_x_xx("ÒåýþÎßÜ",
                            "S0ºG") ||
                        ApplicationInfo.IsWindows)) {
                    var textAttribute = node.Attributes[
                        _xx_xx____x__x_x_xx_x_xx
                            ("¦\u0088}gw", "\\Ò\u0011µ\u000BÄ")];

                    var extraTextAttribute = node.Attributes[
                        _xx_xx____x__x_x_xx_x_xx
                            ("", "")];

                    // Missing text attributes become empty strings, so neither field is left null
                    // for items that pass the filter.
                    item._xx_xx_xxx_x___xx_xxx_x = textAttribute == null ? "" : textAttribute.Value;
                    item._xx_x_x_x__xxxx_x_xx_x = extraTextAttribute == null ? "" : extraTextAttribute.Value;

                    // Optional at this point. Only some cases read valueAttribute.Value, and those
                    // cases need the attribute to be present on the node.
                    var valueAttribute = node.Attributes[
                        _xx_xx____x__x_x_xx_x_xx
                            ("\u0093\u0085",
                                "'Q½¤Å\u0003<ý\u0088")];

                    // This switch only fills fields. A type matching no case still produces an
                    // item, with its kind field left at the default, because items.Add comes after
                    // the switch.
                    switch (type) {
                        case "Command":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx.____xxxx_x_xx_x_xxxx__xx;
                            // Parses the value with the same lookup the binding loaders use, which
                            // throws for unknown command text. The display text comes from GetText
                            // with a fixed prefix joined to the raw value string.
                            item._xxx___x___x_xx______xx_ = __x__x__xxx_x________(valueAttribute.Value);
                            item._x_x___x___xxx__x_x_ =
                                _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx(
                                        "y.%\"73\0E",
                                        "\u00B5\u009F\u0097l]2µý") +
                                    valueAttribute.Value, 0, false);

                            break;

                        case "Separator":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx.___xx_xx_x_x_xx_xx__xx;

                            break;

                        case "WindowList":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._x____xx___x__xxx_x_xx_x;

                            break;

                        case "TabList":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._x_xxxx_x_xx_xxx____x__;

                            break;

                        case "RecentBrainsList":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx.____xxxx_xx___xx_____xxx;

                            break;

                        // For the text-size and nav kinds, the raw value string is stored unparsed
                        // in _x__x_x__xx__xx_xx_x_xx.
                        case "PlexTextSize":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._xx_xx_x_xxxxx_x_____xx;
                            item._x__x_x__xx__xx_xx_x_xx = valueAttribute.Value;

                            break;

                        case "NotesTextSize":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._____x_x_xx___xx_x___;
                            item._x__x_x__xx__xx_xx_x_xx = valueAttribute.Value;

                            break;

                        case "TypesNav":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx.___xxxxx__xx___xxx_xxxxx;
                            item._x__x_x__xx__xx_xx_x_xx = valueAttribute.Value;

                            break;

                        case "TagsNav":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._x__xxx___xxxx__x_xxxx__;
                            item._x__x_x__xx__xx_xx_x_xx = valueAttribute.Value;

                            break;

                        case "Tags":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx.___x_x__xx_xxxx__xxxxx;
                            // Fixed display text from GetText with 1 as the second argument.
                            // Command and SelectionPrivacy pass 0 instead.
                            item._x_x___x___xxx__x_x_ =
                                _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx(
                                    "6ççå¹ÊÄËÀ",
                                    "\u0097\u0002lu`©)"), 1, false);

                            break;

                        case "ReplaceTag":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx.______xxx_x_xxxxx__xx_xx;
                            item._x_x___x___xxx__x_x_ =
                                _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx(
                                    "cHCX]-.\u007F\u000C7\t\u0018\u0013\u0013ö§ÂòîÉÍÐß\u0095©¨",
                                    ""), 1, false);

                            break;

                        case "ThoughtType":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx.__xxx____xxx_xxxxx_x__;
                            item._x_x___x___xxx__x_x_ =
                                _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx("Wp|c", ""), 1, false);

                            break;

                        case "SavedReports":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx.__x_xx_x_x__x____x___;
                            item._x_x___x___xxx__x_x_ =
                                _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx(
                                        "Ïìþâ°öÍÅß¥\u009Aª¦²\u0096\u009F\u0081",
                                        "3éä\u0080]\r\u000B©ú¶ô"), 1, false);

                            break;

                        case "LinkType":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._x__xx_x_xxxx_xxx_x__x;
                            item._x_x___x___xxx__x_x_ =
                                _x_xxxx____xxx_x__x_x__x.GetText(
                                        _xx_xx____x__x_x_xx_x_xx(",", "M\t,@JvOf.hÇç"), 1, false);

                            break;

                        case "SelectionTags":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._xxx____xx_xxx_xx___x_x_;
                            item._x_x___x___xxx__x_x_ =
                                _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx(
                                    "\u008F¬¾¢ð¶\u0089\u009F\u009Fa}yxpqMTI",
                                    "Q5xÃ"), 1, false);

                            break;

                        case "SelectionType":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._xxxx__x_____x__x____xx_;
                            item._x_x___x___xxx__x_x_ =
                                _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx(
                                        "",
                                        " o<Ü4º£îå"), 1, false);

                            break;

                        case "SelectionPrivacy":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._xxx_x___x_x_x_x_x__xx_;
                            item._x_x___x___xxx__x_x_ =
                                _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx(
                                        "CprV\u0004b]S#. 2\r\u0007 \u0005\u0017óíðã",
                                        "õô}¥bÆzæi"), 0, false);

                            break;

                        // These two kinds set only the kind field. No text lookup or value is
                        // stored.
                        case "WordCountLabel":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._x_x_x_x__xx__xx_x_xxxx_;
                            break;

                        case "ShowHiddenBrainsCheckbox":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._x__x__xx_xx_xx_x__x___;
                            break;

                        case "NotesHtmlStyles":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._xxx_xx__x_____xxx_x_xx_;
                            // Recursion: this node's children go through the same platform filter
                            // and type switch and become the item's nested list.
                            item.__xx_xxx___xxx__xx_xxxx = __xx_x__xxx_x_xxx_x___x(node);

                            break;

                        case "NotesToplevelStyleJustButton":
                            // Both style kinds store an optional attribute value, a nested list
                            // from the node's children, and a command parsed from valueAttribute.
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx.___xxxx_xxx__x_x_;

                            var buttonValueAttribute = node.Attributes[
                                _xx_xx____x__x_x_xx_x_xx
                                    ("", "\u0091(æ\u0010¬->S0O")];
                            item._x__x_x__xx__xx_xx_x_xx = buttonValueAttribute == null
                                ? item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x
                                : buttonValueAttribute.Value;

                            item.__xx_xxx___xxx__xx_xxxx = __xx_x__xxx_x_xxx_x___x(node);
                            item._xxx___x___x_xx______xx_ = __x__x__xxx_x________(valueAttribute.Value);

                            break;

                        case "NotesToplevelStyle":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._xxxx__x__x_x_x_xx__xx_;

                            var styleValueAttribute = node.Attributes[
                                _xx_xx____x__x_x_xx_x_xx
                                    (")\u0003\u0010\u001Bíáõ÷éÍÄÜð¤",
                                        "É:´¬Ñ\u0089")];
                            item._x__x_x__xx__xx_xx_x_xx = styleValueAttribute == null
                                ? item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x
                                : styleValueAttribute.Value;

                            item.__xx_xxx___xxx__xx_xxxx = __xx_x__xxx_x_xxx_x___x(node);
                            item._xxx___x___x_xx______xx_ = __x__x__xxx_x________(valueAttribute.Value);

                            break;

                        // AddAttachment and Insert read their extra attribute without a null
                        // check, so it must be present. They also take nested children and a
                        // parsed command, like the style kinds.
                        case "AddAttachment":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._xxxxxx__xx____x_____x;
                            item._x__x_x__xx__xx_xx_x_xx = node.Attributes[
                                    _xx_xx____x__x_x_xx_x_xx
                                        ("", "ön^)dv{\u0099\u001B")]
                                .Value;

                            item.__xx_xxx___xxx__xx_xxxx = __xx_x__xxx_x_xxx_x___x(node);
                            item._xxx___x___x_xx______xx_ = __x__x__xxx_x________(valueAttribute.Value);

                            break;

                        case "Insert":
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx.____xxxxxx___xx_x__x___;
                            item._x__x_x__xx__xx_xx_x_xx = node.Attributes[
                                    _xx_xx____x__x_x_xx_x_xx
                                        ("_uBIC_G%?;6\u000E.\n", "<G\r\u0082\u0007\u000C&o±")]
                                .Value;

                            item.__xx_xxx___xxx__xx_xxxx = __xx_x__xxx_x_xxx_x___x(node);
                            item._xxx___x___x_xx______xx_ = __x__x__xxx_x________(valueAttribute.Value);

                            break;

                        case "SubMenu":
                            // SubMenu items keep their children as a nested list. The name
                            // attribute is required, because its Value is used both as the text
                            // lookup suffix and as the stored value.
                            item._xxx_xx_____x__xxx_xxx = _x_x_xxx___x_x_xxx_xxxx._x__xxx_x_____x_xxxxxx_;

                            var subMenuNameAttribute = node.Attributes[_xx_xx____x__x_x_xx_x_xx("", "")];
                            var optionAttribute = node.Attributes[
                                _xx_xx____x__x_x_xx_x_xx
                                    (",\u0019\u0013ðîêíèÆÀÑÐ¦¸", "ª\u000EV`¤Oø»K")];
                            item.__xx_xxx___xxx__xx_xxxx = __xx_x__xxx_x_xxx_x___x(node);

                            // The option attribute is optional. Without it,
                            // _x_xxxxx__x___xxxx_x___ keeps whatever the new item held by default.
                            if (optionAttribute != null) {
                                item._x_xxxxx__x___xxxx_x___ =
                                    _xx____x_xx_xx_x_x___x_x(
                                        optionAttribute.Value);
                            }

                            item._x_x___x___xxx__x_x_ =
                                _x_xxxx____xxx_x__x_x__x.GetText(_xx_xx____x__x_x_xx_x_xx(
                                        "`QU7g",
                                        "") +
                                    subMenuNameAttribute.Value, 1, false);

                            item._x__x_x__xx__xx_xx_x_xx = subMenuNameAttribute.Value;

                            break;
                    }

                    // Every child that passed the platform filter is added here, including ones
                    // whose type matched no case.
                    items.Add(item);
                }
            }

            return items;
        }

        /// <summary>
        /// Deletes the file at the _xx_____x__x_x__x_x__xx_ path if present, so the next
        /// __xx__x__xxx_x_x_x______ call falls back to the resource copy.
        /// </summary>
        public static void _x_x___x__x__x__xx_xx_xx() {
            var path = __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._xx_____x__x_x__x_x__xx_();
            if (File.Exists(path)) {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Saves to the same path that _x_x___x__x__x__xx_xx_xx deletes and that the loader
        /// prefers.
        /// </summary>
        public static void __x_xxxxxxx_xxxxx____x_() {
            __x_xxxxxxx_xxxxx____x_(
                __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._xx_____x__x_x__x_x__xx_());
        }

        /// <summary>
        /// Builds the whole text in memory first, then replaces the file at path. Only commands
        /// that have a key binding produce a line.
        /// </summary>
        public static void __x_xxxxxxx_xxxxx____x_(string path) {
            // Commands whose _x__x_xxxxx_x__x_xx_xx_x flag is false are left out entirely.
            var commands = _x_____x_xx_xx_xx_xx__xx
                .Where(command => command._x__x_xxxxx_x__x_xx_xx_x);

            string content = "";

            foreach (var command in commands) {
                string line = "";

                // The line starts with the command's _xxx_x_x_xxxxxx____x_x text. Both loaders
                // pass that part of a line to __x__x__xxx_x________ to find the command again.
                line += command._xxx_x_x_xxxxxx____x_x;
                line += _xx_xx____x__x_x_xx_x_xx(
                    "\u008D", "o\u0015¿\u00AD4üô\u007F¯");

                CommandedKeyBinding keyBinding = null;
                // Only the first CommandedKeyBinding is written. Other binding kinds and any later
                // key bindings of the same command are not saved.
                foreach (var binding in command.___xxxxx_x__x___x__x_x_) {
                    if (binding is CommandedKeyBinding) {
                        line += _xx_xx____x__x_x_xx_x_xx("-\u0008\r\u0019íèâó", "");

                        keyBinding = binding as CommandedKeyBinding;

                        break;
                    }
                }

                // When no key binding was found, the partly built line is discarded. That command
                // then loads with an empty binding list, because loading clears every command
                // first.
                if (keyBinding != null) {
                    line += _xx_xx____x__x_x_xx_x_xx("8", "\u008F\u0081xÙLÄüK%");
                    // The binding part is the modifiers text from ___x_xx___x_x__xxx_x____
                    // followed by the key's ConfigurationString, wrapped by the surrounding fixed
                    // strings.
                    var modifiersText = ___x_xx___x_x__xxx_x____(
                        keyBinding._____xxxx_x______x_xx__x);

                    line += modifiersText;
                    line += keyBinding._x_xxx_xx__x__x_xx__x___
                        .ConfigurationString;
                    line += _xx_xx____x__x_x_xx_x_xx("â", "6\u0016g\u000Cn¸");

                    line += Environment.NewLine;

                    content += line;
                }
            }

            // With no qualifying commands, content stays empty and the result is an empty file.
            if (File.Exists(path)) {
                File.Delete(path);
            }

            using (var writer = new StreamWriter(path)) {
                writer.Write(content);
            }
        }


        /// <summary>
        /// Copies the embedded resource to the __x___xxxx_xxx_x_x_____x path, with the resource
        /// name chosen by platform. File.Create replaces any existing file. If no resource has that
        /// name, GetManifestResourceStream returns null and CopyTo throws NullReferenceException.
        /// </summary>
        public static void ___x____x_xxxx___x_x_xxx() {
            var path = __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x.__x___xxxx_xxx_x_x_____x();
            var assembly = Assembly.GetAssembly(
                typeof(_xx_xxxx_x_xxxxxxx___x));
            string resourceName = ApplicationInfo.IsWindows
                ? _xx_xx____x__x_x_xx_x_xx(
                    "", "¬ Îyd#Ê\u0092")
                : _xx_xx____x__x_x_xx_x_xx(
                    "}XR|7-:4O,\n\u0005\u0016ðäâ·éÉÞÀÈ\u0081£¿¼¶\u0088\u008A\u0087¤Nkr6k^Y",
                    "áûG\u0004\u0099ÏÂ°W");

            using (var resource = assembly.GetManifestResourceStream(resourceName)) {
                using (var file = File.Create(path)) {
                    resource.CopyTo(file);
                }
            }
        }

        /// <summary>
        /// Picks the file to load. The default is the resource-copy path, replaced by the
        /// _xx_____x__x_x__x_x__xx_ path when that file exists. In that case a log call with the
        /// chosen path and code 0x492 is made.
        /// </summary>
        public static void __xx__x__xxx_x_x_x______() {
            var path = __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x.__x___xxxx_xxx_x_x_____x();
            if (File.Exists(__x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._xx_____x__x_x__x_x__xx_())) {
                path = __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x._xx_____x__x_x__x_x__xx_();
                _x__xxxxx___xxxx__xx____._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                    _xx_xx____x__x_x_xx_x_xx("\r'.24\n\u000CR\u001AõôúúñÊÐÔÜ\u009F¯£¤®\u0096É\u0092\u009E\u0090bdz|Q\tVEQ(l(j\u001CF",
                        "H\u000C\u000FÝ8:G5QÏ2«"), new object[] { path }), 0x492);
            }

            // The default path is not checked for existence, and File.ReadAllLines throws when the
            // file is missing. So the resource copy needs to exist whenever the saved file does
            // not.
            __xx__x__xxx_x_x_x______(path);
        }

        /// <summary>
        /// Replaces all loaded bindings with those read from the file at path.
        /// </summary>
        public static void __xx__x__xxx_x_x_x______(string path) {
            // Every command's bindings and all three lookup tables are cleared before any line is
            // used, so nothing from an earlier load remains.
            foreach (var command in _x_____x_xx_xx_xx_xx__xx) {
                command.___xxxxx_x__x___x__x_x_.Clear();
            }

            var lines = File.ReadAllLines(path);

            for (int i = 0; i < lines.Length; i++) {
                lines[i] = lines[i].Trim();
            }

            ___x_x_x_____xxxx_xxxxxx.Clear();

            __x__xx___xxx____xx_x__.Clear();
            ___xx__xx_xx_x_xx_x____.Clear();

            foreach (string line in lines) {
                // Lines beginning with the string returned by this helper call are skipped.
                if (line.StartsWith(_xx_xx____x__x_x_xx_x_xx("¿", ""))) {
                    continue;
                }

                // RemoveEmptyEntries drops empty pieces. "a||b" still gives two parts and is used.
                // "a|b|c" gives three and a line without '|' gives one, and both are skipped.
                var parts = line.Split(new[] {'|'}, StringSplitOptions
                    .RemoveEmptyEntries);
                if (parts.Length != 2) {
                    continue;
                }

                string commandText = parts[0].Trim();
                string bindingText = parts[1].Trim();

                _x_x_____x__________x_x_.________x__x_x_x_xx__x_ command;

                try {
                    // Unknown command text throws here. The line is logged as a warning with code
                    // 1209 and skipped, and the remaining lines still load.
                    command = __x__x__xxx_x________(commandText);
                }
                catch (Exception) {
                    _x__xxxxx___xxxx__xx____.Warn(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                            _xx_xx____x__x_x_xx_x_xx(
                                "|25!'|\u0011\u000F\u0010\u001C\u0016èê´òÌÙÅÃ\u009E§¥½¾\u0088\u0086\u0088ØÝLk}uSAAQ\u001D'$?4\u0001\t\nU\u0007³÷¿¸ÑÉ\u008DÙÚ¶ª¸¾°\u0082Ì\u0090\u0095odqyz\u0005IKS2<<x",
                                ""),
                            new object[] { commandText }), 1209);

                    continue;
                }

                // Binding text that does not parse yields null, and the line is skipped without
                // any log, unlike in _xxxxx_x__x_____xxx__.
                IInputBinding binding = ___x_x__x___x____xxxxxx_(bindingText);
                if (binding == null) {
                    continue;
                }

                // Key bindings also feed the lookup tables. Other binding kinds only reach the
                // command's own list.
                var keyBinding = binding as CommandedKeyBinding;
                if (keyBinding != null) {
                    // Commands of these two subtypes also have their key/modifier pair recorded in
                    // separate lists. A command of neither subtype is recorded in neither list.
                    if (command is _x_x_____x__________x_x_.___x_x_xx_xxxx_xxxxxx_xx) {
                        __x__xx___xxx____xx_x__.Add(
                            new
                                KeyValuePair<KeyboardKey,
                                    KeyboardKeyModifiers>(
                                    keyBinding._x_xxx_xx__x__x_xx__x___,
                                    keyBinding._____xxxx_x______x_xx__x));
                    }
                    else if (command is _x_x_____x__________x_x_._x___x_______x_____x_x_) {
                        ___xx__xx_xx_x_xx_x____.Add(
                            new
                                KeyValuePair<KeyboardKey,
                                    KeyboardKeyModifiers>(
                                    keyBinding._x_xxx_xx__x__x_xx__x___,
                                    keyBinding._____xxxx_x______x_xx__x));
                    }

                    // Builds the two-level table lazily: key, then modifiers, then a list of
                    // commands. For example, two lines binding different commands to the same key
                    // and modifiers leave one list holding both, in file order. The same line
                    // repeated adds the command twice.
                    if (!___x_x_x_____xxxx_xxxxxx.ContainsKey(
                        keyBinding._x_xxx_xx__x__x_xx__x___)) {
                        ___x_x_x_____xxxx_xxxxxx.Add(
                            keyBinding._x_xxx_xx__x__x_xx__x___,
                            new
                                Dictionary<KeyboardKeyModifiers,
                                    List<_x_x_____x__________x_x_.________x__x_x_x_xx__x_>>());
                    }

                    if (!___x_x_x_____xxxx_xxxxxx[
                        keyBinding._x_xxx_xx__x__x_xx__x___]
                        .ContainsKey(
                            keyBinding._____xxxx_x______x_xx__x)) {
                        ___x_x_x_____xxxx_xxxxxx[
                                keyBinding._x_xxx_xx__x__x_xx__x___]
                            .Add(
                                keyBinding._____xxxx_x______x_xx__x,
                                new
                                    List<_x_x_____x__________x_x_.________x__x_x_x_xx__x_>());
                    }

                    ___x_x_x_____xxxx_xxxxxx[
                            keyBinding._x_xxx_xx__x__x_xx__x___][
                            keyBinding._____xxxx_x______x_xx__x]
                        .Add(command);
                }

                // Every parsed binding, key-based or not, is appended to the command's list in
                // file order.
                command.___xxxxx_x__x___x__x_x_.Add(binding);
            }
        }


        /// <summary>
        /// Parses the file into a new command-to-binding dictionary without changing any shared
        /// state. A missing file gives an empty dictionary.
        /// </summary>
        public static Dictionary<_x_x_____x__________x_x_.________x__x_x_x_xx__x_, IInputBinding> _xxxxx_x__x_____xxx__(
            string path) {
            var result = new
                Dictionary<_x_x_____x__________x_x_.________x__x_x_x_xx__x_, IInputBinding>();

            if (File.Exists(path)) {
                var lines = File.ReadAllLines(path);

                for (int i = 0; i < lines.Length; i++) {
                    lines[i] = lines[i].Trim();
                }

                foreach (string line in lines) {
                    // Lines beginning with this helper's string are skipped. The remaining lines
                    // follow the same two-part '|' rule as __xx__x__xxx_x_x_x______.
                    if (!line.StartsWith(_xx_xx____x__x_x_xx_x_xx("°", "\u0087ô?×P¥¢R\u0083"))) {
                        string[] parts = line.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 2) {
                            string commandText = parts[0].Trim();
                            string bindingText = parts[1].Trim();
                            _x_x_____x__________x_x_.________x__x_x_x_xx__x_ command;

                            try {
                                // Unknown command text throws. It is logged with code 0x4F9, and
                                // the line is skipped.
                                command = __x__x__xxx_x________(commandText);
                            }
                            catch (Exception) {
                                _x__xxxxx___xxxx__xx____.Warn(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                                    _xx_xx____x__x_x_xx_x_xx(
                                        "§\u009B\u0082\u0098\u008C&\u007FqzF@^P\u001E,\"#/\u0015H\r\u001F\u0013àâüþ\u008E\u0087íÚÑ®«¿¼ÿ\u009DÝ\u0089Ûgetk?HB@\u001B'19$*KL \u0011èøÿÿóÃ\u008BÛ×°²ºõ¾\u008A\u0084\u0095\u0091n` ",
                                        ""),
                                    new object[] { commandText }), 0x4F9);

                                continue;
                            }

                            IInputBinding binding = ___x_x__x___x____xxxxxx_(bindingText);
                            // Unlike the loader, an unparsable binding is logged with code 0x500
                            // before the line is dropped.
                            if (binding == null) {
                                _x__xxxxx___xxxx__xx____.Warn(
                                    ___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xx_xx____x__x_x_xx_x_xx(
                                        "ñÉ°¦¢÷¬\u0080\u008D\u0097\u0093ln0~pUYG\u001A#!!24\n\u000C\\YÉéþàè\u0083ÈØÖÛ¯£³û\u0099Ù\u008D×\u0097u-znNE\u001E\u0017m.%#*\u0008\u0006\u0008V\u0014êûçí\u0080ÅÇÛØª¤¶ö",
                                        "§ª?#\u0093\u0018\tÇ0}\"Ò¾\u009E"), new object[] { commandText }), 0x500);
                            }
                            else {
                                // Dictionary.Add throws ArgumentException when a command appears
                                // on two valid lines, so each command may appear at most once in
                                // the file.
                                result.Add(command, binding);
                            }
                        }
                    }
                }
            }

            return result;
        }
    }
}
