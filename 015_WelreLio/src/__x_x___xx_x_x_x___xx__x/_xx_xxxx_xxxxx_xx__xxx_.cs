/*
 * Reads menu layouts from XML into MenuItemDefinition trees, and moves keyboard shortcuts between
 * command objects and line-based text files. ParseMenuItems walks an element's children
 * recursively, drops items meant for another platform, and maps each type string to a
 * MenuItemType. The shortcut methods share the command collection __xxxxxx___x_x_x_x__x_xx.
 * SaveShortcuts writes bindings out, LoadShortcuts replaces every command's bindings and rebuilds
 * three key lookup collections, and ReadShortcuts parses a file into a dictionary without touching
 * that shared state. When the custom shortcuts file exists it takes precedence over the default
 * one, which ExtractDefaultShortcuts copies out of an embedded resource.
 */
namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public partial class _xx_xxxx_xxxxx_xx__xxx_
    {
        /// <summary>
        /// Builds one MenuItemDefinition per direct child of parentNode, in document order, and
        /// recurses for container types so nested XML becomes nested Children lists. Every child
        /// node must be an element that carries the type attribute. A text or comment node has no
        /// Attributes collection, so reading its type throws and aborts the whole parse.
        /// </summary>
        private static System.Collections.Generic.List<MenuItemDefinition> ParseMenuItems(System.Xml.XmlNode parentNode) {
            System.Collections.Generic.List<MenuItemDefinition> items = new System.Collections.Generic.List<MenuItemDefinition>();
            foreach (System.Xml.XmlNode node in parentNode.ChildNodes) {
                MenuItemDefinition item = new MenuItemDefinition();
                // The type attribute is read unconditionally. It is required on every child, even
                // one the platform check below would discard.
                string itemType = node.Attributes[DecodeString("\u00115#?", "î\u001CaØiº:Mô\u000CJÙQ\u0018")].Value;
                System.Xml.XmlAttribute platformAttribute = node.Attributes[DecodeString("k.($11\u0017\u00015\u0013íüêä", "\u0011xGjä\u001CÂ9_$¨\u0010ºº*")];
                // Platform filter. If the attribute is absent, the item is kept. If it equals the
                // first decoded value, the item is kept only when Platform.IsMac is true. If it
                // equals the second, the item is kept only when IsMac is false. Any other value
                // keeps the item. Skipped items are never added, so their children are never
                // parsed either.
                if (platformAttribute == null || (!(platformAttribute.Value == DecodeString("TAD", "½\u0005J\u000C*!ßÉ\u001AÓ\u001B")) || !WelreLio.Common.Platform.IsMac) && (!(platformAttribute.Value == DecodeString("pG[X,=\"", "êSÅ# _¢\u0080")) || WelreLio.Common.Platform.IsMac)) {
                    System.Xml.XmlAttribute imageAttribute = node.Attributes[DecodeString("ժա鬩ԸҼԸս֡֞ڪܦ۱", "ڷְսճԣڥյիٰ٨ݫ")];
                    System.Xml.XmlAttribute toolTipAttribute = node.Attributes[DecodeString("(\u000C\u000FðèÔöêÄ", "Ñ\u000Cy\u0016²µÇ¬\u00839¬Ô")];
                    // Missing image or tooltip attributes become empty strings rather than null,
                    // so consumers can use these fields without a null check.
                    item.Image = imageAttribute == null ? "" : imageAttribute.Value;
                    item.ToolTip = toolTipAttribute == null ? "" : toolTipAttribute.Value;
                    // The value attribute may be absent. Only the cases that dereference it
                    // (Command, the size and navigation types, and the style, attachment and
                    // insert cases) require it, and those throw if it is missing.
                    System.Xml.XmlAttribute valueAttribute = node.Attributes[DecodeString("iC", "\u008FÀp_°\u001C\u00AD")];
                    // There is no default branch. A type string not listed below still adds the
                    // item, but only Image and ToolTip are set and the other fields keep their
                    // constructor defaults.
                    switch (itemType) {
                    case "Command":
                        item.Type = MenuItemType.Command;
                        // ParseCommand resolves the value to a command object. The same raw value,
                        // prefixed by a decoded key, is also the localization key for the label,
                        // so one attribute drives both the action and its text.
                        item.Command = ParseCommand(valueAttribute.Value);
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("÷Ô¯¤±¹ºË", "® \u00AD8ú©³©\u001A") + valueAttribute.Value, 0, false);
                        break;
                    case "Separator":
                        item.Type = MenuItemType.Separator;
                        break;
                    case "WindowList":
                        item.Type = MenuItemType.WindowList;
                        break;
                    case "TabList":
                        item.Type = MenuItemType.TabList;
                        break;
                    case "RecentBrainsList":
                        item.Type = MenuItemType.RecentBrainsList;
                        break;
                    case "PlexTextSize":
                        item.Type = MenuItemType.PlexTextSize;
                        // These size and navigation types keep the raw value as an opaque
                        // Parameter string and do not resolve a command.
                        item.Parameter = valueAttribute.Value;
                        break;
                    case "NotesTextSize":
                        item.Type = MenuItemType.NotesTextSize;
                        item.Parameter = valueAttribute.Value;
                        break;
                    case "TypesNav":
                        item.Type = MenuItemType.TypesNav;
                        item.Parameter = valueAttribute.Value;
                        break;
                    case "TagsNav":
                        item.Type = MenuItemType.TagsNav;
                        item.Parameter = valueAttribute.Value;
                        break;
                    case "Tags":
                        item.Type = MenuItemType.Tags;
                        // These list-style items get only a localized heading. Their entries are
                        // not read from the XML here.
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(")\u000E\u001C\u000C®Óïòï", "¬\u0095½d.$"), 1, false);
                        break;
                    case "ReplaceTag":
                        item.Type = MenuItemType.ReplaceTag;
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u058e\u0583\u0581\u059fҳҮҨ԰ԫԸԮ", ";&¤QrÐß\u000EÅ\u001Eiº"), 1, false);
                        break;
                    case "ThoughtType":
                        item.Type = MenuItemType.ThoughtType;
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ݾݩݸݸݩ\u0721\u071a\u0713\u071f\u0716\u0721\u0704\u0711\u072d\u0729", "\u077fޯݿݭ\u07bd\u07b3\u07b0\u07a9\u0791\u0797\u0785"), 1, false);
                        break;
                    case "SavedReports":
                        item.Type = MenuItemType.SavedReports;
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ݽ\u074a\u074d\u074c\u074a\u0743\u0741\u0740݌݌ݎݝݓݑݔݝݢ\u0755", "\u0086Ñ$=[\u009Aç"), 1, false);
                        break;
                    case "LinkType":
                        item.Type = MenuItemType.LinkType;
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ѰѼѼѵѴ҉҉ѳҽ҅ѻ҆Ҏ҈҈", "S`µä4à)Ç\""), 1, false);
                        break;
                    case "SelectionTags":
                        item.Type = MenuItemType.SelectionTags;
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("߿ѺѲѼѱԢԪԪԠԫԧԭԴԴԺԸԫԻ", "yíÇkVA"), 1, false);
                        break;
                    case "SelectionType":
                        item.Type = MenuItemType.SelectionType;
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("q&$$v\u000C\u0003\u0001\u0011\u0018öàÿùÊÜÜÖ", "~¡!ú\u0080°mjw\u0093\u008AÏè\n"), 1, false);
                        break;
                    case "SelectionPrivacy":
                        item.Type = MenuItemType.SelectionPrivacy;
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ԯԫԴԾԬԿՍՊՕտրֈֈւֆօֆքփք·ֺֻ··օֆֆԵӥӕөӥӡӓӜӦӥӅӷӠӀӀӆӋөӦӥӣӅӢӕӜӜӟӗӨӞ", "֒ԼԾԨԤԺլզժկկքդ"), 0, false);
                        break;
                    case "CustomBrainColors":
                        item.Type = MenuItemType.CustomBrainColors;
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("kHZNl\n%$*\n\u00011\u0008àááÕòÈÄÀÊ", "ݏݜݞݒݍݖݘݎޅލދގ\u074b\u0753ݱܪ"), 1, false);
                        break;
                    case "CustomTabColors":
                        item.Type = MenuItemType.CustomTabColors;
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("@quW\u0007sBM1#>\u000E\0\n,\u0019\u0011ëùá", "؎؛؛ؙؚؐ\u0601ؙؑ\u0605آآ؞اؙ\u0605ؗآؖ؉؂"), 1, false);
                        break;
                    case "WordCountLabel":
                        item.Type = MenuItemType.WordCountLabel;
                        break;
                    case "ShowHiddenBrainsCheckbox":
                        item.Type = MenuItemType.ShowHiddenBrainsCheckbox;
                        break;
                    case "NotesHtmlStyles":
                        item.Type = MenuItemType.NotesHtmlStyles;
                        // Children are parsed from this node with the same platform filtering and
                        // type mapping, so style groups can nest to any depth.
                        item.Children = ParseMenuItems(node);
                        break;
                    case "NotesToplevelStyleJustButton":
                        item.Type = MenuItemType.NotesToplevelStyleJustButton;
                        System.Xml.XmlAttribute buttonStyleAttribute = node.Attributes[DecodeString("¤\u0080\u0095\u009Ciei{UA@Xt ", "ÀM\u0092HÙM\u0015bIõb\u001C§àöë")];
                        // The Parameter comes from the button-style attribute when one is present.
                        // Children and Command are filled in after the Parameter is chosen.
                        item.Parameter = buttonStyleAttribute == null ? item.Command.Name : buttonStyleAttribute.Value;
                        item.Children = ParseMenuItems(node);
                        item.Command = ParseCommand(valueAttribute.Value);
                        break;
                    case "NotesToplevelStyle":
                        item.Type = MenuItemType.NotesToplevelStyle;
                        System.Xml.XmlAttribute styleAttribute = node.Attributes[DecodeString("¸\u0094`k}qeGY]T,\04", "\u0015ß^¡")];
                        item.Parameter = styleAttribute == null ? item.Command.Name : styleAttribute.Value;
                        item.Children = ParseMenuItems(node);
                        item.Command = ParseCommand(valueAttribute.Value);
                        break;
                    case "AddAttachment":
                        item.Type = MenuItemType.AddAttachment;
                        // The attribute lookup here has no null check, so an AddAttachment element
                        // without this attribute throws.
                        item.Parameter = node.Attributes[DecodeString("9\u0013àëýñåÇÙÝÔ¬\u0080´", "ߎߍߛߓߏߙߝߓߓߊߔߠߜߞޑߑߐߌߛ")].Value;
                        item.Children = ParseMenuItems(node);
                        item.Command = ParseCommand(valueAttribute.Value);
                        break;
                    case "Insert":
                        item.Type = MenuItemType.Insert;
                        // As with AddAttachment, this attribute is required on Insert elements.
                        item.Parameter = node.Attributes[DecodeString("ª\u0082\u0097\u009AockykOBZr&", "<\u0081Q×\u009B.")].Value;
                        item.Children = ParseMenuItems(node);
                        item.Command = ParseCommand(valueAttribute.Value);
                        break;
                    case "SubMenu":
                        // The name attribute is required for SubMenu, since both Text and
                        // Parameter read it. The options attribute is optional.
                        System.Xml.XmlAttribute nameAttribute = node.Attributes[DecodeString("ম\u09bd\u09be\\u09ds\u09a5\u09a5্ঢ়࠾ࠪứ", "ϔϩϯϬϫ\u03f7ϯϯϫϫϴϺͪ͠|mtʋس")];
                        System.Xml.XmlAttribute optionsAttribute = node.Attributes[DecodeString("ج୼ఢႉᵈᮡﹺ`Ҭ˽ࠂ፮❶⊀\ue86c", "oÂ/Êg\u0006ÖI")];
                        item.Type = MenuItemType.SubMenu;
                        item.Children = ParseMenuItems(node);
                        // Options stay at their default unless the attribute is present. When it
                        // is, ParseMenuOptions interprets its text.
                        if (optionsAttribute != null) {
                            item.Options = ParseMenuOptions(optionsAttribute.Value);
                        }
                        // The label is localized from a decoded prefix plus the raw name, while
                        // Parameter keeps the unlocalized name. For example, a name of "Edit"
                        // yields a localization key of prefix + "Edit" and a Parameter of "Edit".
                        item.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Ëèúî\u008C", "²^\u0093áý") + nameAttribute.Value, 1, false);
                        item.Parameter = nameAttribute.Value;
                        break;
                    }
                    items.Add(item);
                }
            }
            return items;
        }
        /// <summary>
        /// Removes the user's custom shortcuts file if there is one. Afterwards the parameterless
        /// LoadShortcuts falls back to the default file path.
        /// </summary>
        public static void DeleteCustomShortcuts() {
            string filePath = Settings.AppPaths.GetCustomShortcutsFilePath();
            if (System.IO.File.Exists(filePath)) {
                System.IO.File.Delete(filePath);
            }
        }
        public static void SaveShortcuts() {
            SaveShortcuts(Settings.AppPaths.GetCustomShortcutsFilePath());
        }
        /// <summary>
        /// Builds the whole file text in memory first, then deletes and rewrites filePath. An
        /// exception while building therefore leaves the old file untouched. Only commands with
        /// IsCustomizable set are considered.
        /// </summary>
        public static void SaveShortcuts(string filePath) {
            System.Collections.Generic.IEnumerable<WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand> customizableCommands = System.Linq.Enumerable.Where<WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand>(__xxxxxx___x_x_x_x__x_xx, new System.Func<WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand, bool>((WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand command) => {
                return command.IsCustomizable;
            } ));
            string content = "";
            foreach (WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand command in customizableCommands) {
                string line = "";
                line += command.Name;
                line += DecodeString("©", "ã");
                KeyboardBinding keyBinding = null;
                string modifiersText;
                // Only the first KeyboardBinding in a command's InputBindings is written. Other
                // binding kinds, and any later keyboard bindings, are not saved.
                foreach (IInputBinding binding in command.InputBindings) {
                    if (binding is KeyboardBinding) {
                        line += DecodeString("", "\u000C;2NÂ\u008A\\Ì");
                        keyBinding = binding as KeyboardBinding;
                        break;
                    }
                }
                // A command without a keyboard binding is dropped, not written as an empty entry.
                // The partly built line is discarded. If no customizable command has a keyboard
                // binding, an empty file is written.
                if (keyBinding != null) {
                    line += DecodeString("c", "\u00ADº\u0012½");
                    modifiersText = ModifiersToString(keyBinding.Modifiers);
                    line += modifiersText;
                    // The chord is serialized as ModifiersToString output followed by the key's
                    // ConfigurationString. This must be text that ParseInputBinding can read back
                    // when LoadShortcuts or ReadShortcuts processes the file.
                    line += keyBinding.Key.ConfigurationString;
                    line += DecodeString("Á", "GA1âìp\u001EÉ7");
                    line += System.Environment.NewLine;
                    content += line;
                }
            }
            if (System.IO.File.Exists(filePath)) {
                System.IO.File.Delete(filePath);
            }
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(filePath)) {
                writer.Write(content);
            }
        }
        /// <summary>
        /// Writes the embedded default shortcuts for the current platform to the default path.
        /// File.Create overwrites any existing file there. The resource name must exist in this
        /// assembly, because GetManifestResourceStream returns null otherwise and CopyTo would then
        /// fail.
        /// </summary>
        public static void ExtractDefaultShortcuts() {
            string filePath = Settings.AppPaths.GetDefaultShortcutsFilePath();
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof(_xx_xxxx_xxxxx_xx__xxx_));
            string resourceName = WelreLio.Common.Platform.IsMac ? DecodeString("\u008E\u0089\u008D\u00AD\u0084\u009Clb=^D[DBR4e\u001B7\u0010\u0012\u001A7\u0015íîøöøÕòãÒ¬ç¤¯ª", "D¯L\u009A\u0084,>ÖTü\u009D7;ò¬") : DecodeString("bU!\t 8\t\t@1\u0019ðáå÷ï\u0088äÚË·½\u0092¾°\u0081\u0085\u009D\u009DqV]v}\u000BXKN", "¤üõ\u009ECSÓ");
            using (System.IO.Stream resourceStream = assembly.GetManifestResourceStream(resourceName)) {
                using (System.IO.Stream fileStream = System.IO.File.Create(filePath)) {
                    resourceStream.CopyTo(fileStream);
                    return;
                }
            }
        }
        /// <summary>
        /// Chooses the custom file when it exists, logging which file is used, and otherwise the
        /// default file. It then delegates to LoadShortcuts(string). The default file is not
        /// checked, so it must already exist, for example after ExtractDefaultShortcuts.
        /// </summary>
        public static void LoadShortcuts() {
            string filePath = Settings.AppPaths.GetDefaultShortcutsFilePath();
            if (System.IO.File.Exists(Settings.AppPaths.GetCustomShortcutsFilePath())) {
                filePath = Settings.AppPaths.GetCustomShortcutsFilePath();
                ___xx_xx___x_xxx__x__x__.Info(WelreLio.Core.Logging.LogFormatter.Format(DecodeString("]w~BDZ\\b*%$*\n\u0001\u001A\0äì¯ÿóÔÞÆ\u0099¢®\u00A0±µ\u008D\u008D\u0082Øfuax<X\u001AL\u0016", "ú¯Ü\u0089\u0099Ècî=\u0080`U_s"), new object[]{filePath}), 1184);
            }
            LoadShortcuts(filePath);
        }
        /// <summary>
        /// Replaces all in-memory shortcut state from filePath. Each command's InputBindings are
        /// cleared before the file is read. If ReadAllLines throws, for example because the file is
        /// missing, every command is left with no bindings.
        /// </summary>
        public static void LoadShortcuts(string filePath) {
            string[] lines;
            foreach (WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand command in __xxxxxx___x_x_x_x__x_xx) {
                command.InputBindings.Clear();
            }
            lines = System.IO.File.ReadAllLines(filePath);
            for (int i = 0; i < lines.Length; i++) {
                lines[i] = lines[i].Trim();
            }
            // These three collections are rebuilt from scratch on each load. They are the
            // global-command chords, the text-edit-command chords, and a
            // key-to-modifiers-to-commands map, so stale chords from an earlier load cannot
            // survive.
            __xx_x_xxxx_xx__xxx_xxxx.Clear();
            ______xxx_x__xxx__xx____.Clear();
            _____x_xx___xxxxx__xxx.Clear();
            foreach (string line in lines) {
                // Lines starting with the decoded prefix are skipped. Empty lines pass this check
                // but split into zero parts and are skipped below.
                if (!line.StartsWith(DecodeString("u", "¯"))) {
                    // RemoveEmptyEntries means "Name||X" still yields two parts. "Name" alone, or
                    // a line with three non-empty fields, fails the two-part check and is ignored
                    // silently.
                    string[] parts = line.Split(new char[]{'|'}, System.StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2) {
                        string commandName = parts[0].Trim();
                        string bindingText = parts[1].Trim();
                        WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand command;
                        try {
                            // An unknown command name makes ParseCommand throw. The line is logged
                            // as a warning and skipped, so one bad entry does not stop the rest of
                            // the file from loading.
                            command = ParseCommand(commandName);
                        } catch (System.Exception) {
                            ___xx_xx___x_xxx__x__x__.Warn(WelreLio.Core.Logging.LogFormatter.Format(DecodeString("9ñøþê¿ÔÈÕß«§·÷·\u008B\u009C\u0086\u008E\"kyyzLBT\u0014a\u0001(82\u0016\u0002\u001C\u001E\u00A0äáøñÂÄÕ\u0098Äö°úû¬\u0086Ð\u009A\u009Frn|rLN\u0010TQ(!24\u0005H\n\u000E\u0014÷ÿá·", "lËøKß"), new object[]{commandName}), 1223);
                            continue;
                        }
                        IInputBinding binding = ParseInputBinding(bindingText);
                        // Unparseable binding text gives null and the line is dropped without a
                        // log, unlike in ReadShortcuts. Non-keyboard bindings are still attached
                        // to the command but stay out of the key lookup collections.
                        if (binding != null) {
                            KeyboardBinding keyBinding = binding as KeyboardBinding;
                            if (keyBinding != null) {
                                // A keyboard chord is recorded in the global or text-edit
                                // collection according to the command's subclass. Commands of any
                                // other subclass go only into the nested map.
                                if (command is WelreLio.__x_x___xx_x_x_x___xx__x.Commands.GlobalCommand) {
                                    ______xxx_x__xxx__xx____.Add(new System.Collections.Generic.KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>(keyBinding.Key, keyBinding.Modifiers));
                                } else if (command is WelreLio.__x_x___xx_x_x_x___xx__x.Commands.TextEditCommand) {
                                    _____x_xx___xxxxx__xxx.Add(new System.Collections.Generic.KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>(keyBinding.Key, keyBinding.Modifiers));
                                }
                                // The nested map allows several commands to share one key and
                                // modifier combination, and they are appended in file order. A
                                // command listed on two lines gets both bindings, and duplicates
                                // are appended to the list.
                                if (!__xx_x_xxxx_xx__xxx_xxxx.ContainsKey(keyBinding.Key)) {
                                    __xx_x_xxxx_xx__xxx_xxxx.Add(keyBinding.Key, new System.Collections.Generic.Dictionary<Xwt.KeyboardKeyModifiers, System.Collections.Generic.List<WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand>>());
                                }
                                if (!__xx_x_xxxx_xx__xxx_xxxx[keyBinding.Key].ContainsKey(keyBinding.Modifiers)) {
                                    __xx_x_xxxx_xx__xxx_xxxx[keyBinding.Key].Add(keyBinding.Modifiers, new System.Collections.Generic.List<WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand>());
                                }
                                __xx_x_xxxx_xx__xxx_xxxx[keyBinding.Key][keyBinding.Modifiers].Add(command);
                            }
                            command.InputBindings.Add(binding);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Parses a shortcuts file into a command-to-binding dictionary without changing any
        /// command or lookup collection. This makes it suitable for inspecting a file before
        /// applying it. A missing file yields an empty dictionary rather than an exception.
        /// </summary>
        public static System.Collections.Generic.Dictionary<WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand, IInputBinding> ReadShortcuts(string filePath) {
            System.Collections.Generic.Dictionary<WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand, IInputBinding> result = new System.Collections.Generic.Dictionary<WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand, IInputBinding>();
            if (System.IO.File.Exists(filePath)) {
                string[] lines = System.IO.File.ReadAllLines(filePath);
                for (int i = 0; i < lines.Length; i++) {
                    lines[i] = lines[i].Trim();
                }
                foreach (string line in lines) {
                    // Line filtering and the two-part split follow the same rules as in
                    // LoadShortcuts.
                    if (!line.StartsWith(DecodeString("Þ", "\u0001\u008B©Ç»·\u0096ÙÙÁ\u00A0:y{V"))) {
                        string[] parts = line.Split(new char[]{'|'}, System.StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 2) {
                            string commandName = parts[0].Trim();
                            string bindingText = parts[1].Trim();
                            WelreLio.__x_x___xx_x_x_x___xx__x.Commands.AppCommand command;
                            try {
                                command = ParseCommand(commandName);
                            } catch (System.Exception) {
                                ___xx_xx___x_xxx__x__x__.Warn(WelreLio.Core.Logging.LogFormatter.Format(DecodeString("ú´¿»©Â\u009B\u0095\u0096\u009Aocs;KG@BJe.:4\u0005\u0001\u0001\u0011S¤ÈýôÍÆÀÑ\u009C¸ú¬ø»\u0089\u0088\u0087Ûmee8z^DGOli\u0003<7\u0015\u001C\u001A\u0014æ¨æøíÑß\u0092Û©©ª¼²\u0084Ä", "\u0787ݙݗݞݎݚݚޘ޺ޤ޶\u07b8޻\u07bb\u07a6ߩ߷ߦߩߩ߳\u07c5\u07cb\u07d8\u07c7\u07f8߬ߩߺ߷\u07a7߯ನ\u0cbb\u0cae෰෰\u0dc4\u0dcb෴ป෷\u0e51๖\u0e4c\u0e26\u0e3c\u0e3e\u0e28ลฮษะूँงక\u0c7c\u0c63రంभफಽଶಽಽ\u0c90ಽew2/7895bjipigdnhmWv\u007f|w\u0080\u0080|\u007f~X\u001a<5.0Ѯ\u088f\u0896Ҩϴ\u0864ҭ̆ޙޕ\u07a7BBMPTFG\u0ce7ವೲರೢ\u0cf2\u0cf0\u0cfew`kmn|w\nbb\u0010 ulw{\x7fԓ);/7Ν\u02da\u0372\u037bŉωΐ\u0397Ѥ˦ϩ\u03f6"), new object[]{commandName}), 1287);
                                continue;
                            }
                            IInputBinding binding = ParseInputBinding(bindingText);
                            // Unlike LoadShortcuts, an unparseable binding is reported with a
                            // warning naming the command, and then skipped.
                            if (binding == null) {
                                ___xx_xx___x_xxx__x__x__.Warn(WelreLio.Core.Logging.LogFormatter.Format(DecodeString("{7><(A\u001A\n\u0017\u0019íåõ¹ÉÉÞÀÈã¨¸¶»\u008F\u0083\u0093Õ#C\u007FhjR\rVR,-999E\u0017C\u0007¡áü¶óÑÇÞ\u0097à\u0094¥¼¬\u0093\u0083\u009F\u009F n`eiW\nSQQ\"$:<L", "óU\u0019Û+"), new object[]{commandName}), 1294);
                            } else {
                                // Dictionary.Add throws ArgumentException if the same command
                                // already has an entry, so a file that lists one command twice
                                // aborts this read instead of keeping both bindings.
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
