/*
 * Loads menu definitions from XML, loads keyboard bindings from a line-based text file, and writes
 * bindings back out. ParseMenuItems walks an XML node's children recursively and turns each one
 * into a Menu_Item_Info whose type, texts, command and sub-items come from attributes.
 * LoadBindings, SaveBindings and ReadBindings share the command collection declared in another
 * part of the class. LoadBindings also clears and refills three lookup collections from either the
 * user file or the default file, while ReadBindings parses a file into a new dictionary and
 * changes no shared state. WriteDefaultBindings copies an embedded resource to the default path,
 * which LoadBindings falls back to when no user file exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using WelreLio.Logging;
using WelreLio.Utility;
using Xwt;

namespace WelreLio.Desktop;

using System.Reflection;

public partial class Settings
{
    /// <summary>
    /// Builds one Menu_Item_Info per child element of parentNode, in document order, and calls
    /// itself for item types that carry nested children. The platform filter below drops some
    /// children.
    /// </summary>
    static List<Menu_Item_Info> ParseMenuItems(System.Xml.XmlNode parentNode)
    {
        List<Menu_Item_Info> list = new List<Menu_Item_Info>();
        foreach (System.Xml.XmlNode childNode in parentNode.ChildNodes)
        {
            Menu_Item_Info item = new Menu_Item_Info();
            // The type attribute is dereferenced without a null check, so a child element that
            // lacks it makes the whole parse throw.
            string value = childNode.Attributes[ResolveString("Quc\u007F", "\u0096Gî8b¼\u0011ñ}")].Value;
            XmlAttribute xmlAttribute = childNode.Attributes[ResolveString("", "N}t\u008F\u009CAô#íoÓ")];
            // Platform filter: if the attribute matches the first resolved value the item is
            // skipped on Windows, and if it matches the second it is skipped elsewhere. An absent
            // attribute, or any other value, keeps the item on every platform.
            if (xmlAttribute != null &&
                ((xmlAttribute.Value == ResolveString("¹\u009A`", "ø\u0084 WxeÛþ\u009Ey") && PlatformInfo.IsWindows) ||
                 (xmlAttribute.Value == ResolveString("", "ZAià:") && !PlatformInfo.IsWindows)))
            {
                continue;
            }

            XmlAttribute xmlAttribute2 = childNode.Attributes[ResolveString("î°²¾¼", "vç½¡Qï-t·¤\u001AÄ'")];
            XmlAttribute xmlAttribute3 = childNode.Attributes[ResolveString("vB5:.\u0012<\u0010\n", "s$l/¹ogG\u007F")];
            // Missing label attributes become empty strings rather than null, so later code can
            // use these fields without null checks.
            item.Label_text = ((xmlAttribute2 == null) ? "" : xmlAttribute2.Value);
            item.Opposite_label_text = ((xmlAttribute3 == null) ? "" : xmlAttribute3.Value);
            // One attribute serves several roles. It is the command name for Command and the
            // style, attachment and insert items, and the Parameter for the text-size and
            // navigation items. It may be null, and it is only dereferenced inside the cases that
            // use it.
            XmlAttribute xmlAttribute4 = childNode.Attributes[ResolveString("üØ", "7®øÖO[")];
            // The switch has no default branch. An unrecognised type value leaves Item_type at its
            // default value, and the item is still added to the list.
            switch (value)
            {
                case "Command":
                    item.Item_type = Single_menu_item_type.Function;
                    item.Command = ParseCommand(xmlAttribute4.Value);
                    // The localization key is a resolved prefix joined with the command name, so
                    // each command looks up its own display text.
                    item.Display_text = Localization.GetText(ResolveString("\u000C90\t\n\u001C\u001D®",
                        "\u0082ä!ÆÖ\u0096½fÀ") + xmlAttribute4.Value, 0, false);
                    break;
                case "Separator":
                    item.Item_type = Single_menu_item_type.Separator;
                    break;
                case "WindowList":
                    item.Item_type = Single_menu_item_type.WindowList;
                    break;
                case "TabList":
                    item.Item_type = Single_menu_item_type.TabList;
                    break;
                case "RecentBrainsList":
                    item.Item_type = Single_menu_item_type.RecentBrainsList;
                    break;
                case "PlexTextSize":
                    item.Item_type = Single_menu_item_type.PlexTextSize;
                    item.Parameter = xmlAttribute4.Value;
                    break;
                case "NotesTextSize":
                    item.Item_type = Single_menu_item_type.NotesTextSize;
                    item.Parameter = xmlAttribute4.Value;
                    break;
                case "TypesNav":
                    item.Item_type = Single_menu_item_type.TypesNav;
                    item.Parameter = xmlAttribute4.Value;
                    break;
                case "TagsNav":
                    item.Item_type = Single_menu_item_type.TagsNav;
                    item.Parameter = xmlAttribute4.Value;
                    break;
                case "Tags":
                    item.Item_type = Single_menu_item_type.Tags;
                    item.Display_text = Localization.GetText(ResolveString("\"\u0013\u0013ñ¥ÆøÇÔ", ""), 1, false);
                    break;
                case "ReplaceTag":
                    item.Item_type = Single_menu_item_type.ReplaceTag;
                    item.Display_text = Localization.GetText(ResolveString("^KF_X.#`\u00014\u000C\u001F\u0016\u0010\u000B¨ßñëÎÈÓÒê¤«", "D\u001D\u0016¥N"), 1, false);
                    break;
                case "ThoughtType":
                    item.Item_type = Single_menu_item_type.ThoughtType;
                    item.Display_text = Localization.GetText(ResolveString("£\u0090\u0092q%FqORI]H\u00173!=", "y·`]R"), 1, false);
                    break;
                case "SavedReports":
                    item.Item_type = Single_menu_item_type.SavedReports;
                    item.Display_text = Localization.GetText(ResolveString("", "=Ûk\u0006(Û¿Ç(\u008E"), 1, false);
                    break;
                case "LinkType":
                    item.Item_type = Single_menu_item_type.LinkType;
                    item.Display_text = Localization.GetText(ResolveString("", ""), 1, false);
                    break;
                case "SelectionTags":
                    item.Item_type = Single_menu_item_type.SelectionTags;
                    item.Display_text = Localization.GetText(ResolveString("«\u0088\u009A\u008E-YttzEY]T,\u001D10-", ""), 1, false);
                    break;
                case "SelectionType":
                    item.Item_type = Single_menu_item_type.SelectionType;
                    item.Display_text = Localization.GetText(ResolveString("\u000302\u0016D\"\u001D\u0013ãîàòÍÇäÎÎ\u00A0", ""), 1, false);
                    break;
                case "SelectionPrivacy":
                    item.Item_type = Single_menu_item_type.SelectionPrivacy;
                    item.Display_text = Localization.GetText(ResolveString("", ""), 0, false);
                    break;
                case "CustomBrainColors":
                    item.Item_type = Single_menu_item_type.CustomBrainColors;
                    item.Display_text =
                        Localization.GetText(ResolveString("p!%'w#\u0012\u001D\u0001\u0013îÈãùöÈîÛ×\u00AD»£", "\u001EqTYÜN¥ì"), 1, false);
                    break;
                case "CustomTabColors":
                    item.Item_type = Single_menu_item_type.CustomTabColors;
                    item.Display_text =
                        Localization.GetText(ResolveString("\u009E¿\u008F\u009DÁµ\u0088vx|wuIMuR($ *", "Á\u0016\u000EíLv  !ï"), 1, false);
                    break;
                case "WordCountLabel":
                    item.Item_type = Single_menu_item_type.WordCountLabel;
                    break;
                case "ShowHiddenBrainsCheckbox":
                    item.Item_type = Single_menu_item_type.ShowHiddenBrainsCheckbox;
                    break;
                case "NotesHtmlStyles":
                    item.Item_type = Single_menu_item_type.NotesHtmlStyles;
                    // Children of this element become sub-items under the same rules, including
                    // the platform filter, to any nesting depth.
                    item.Sub_items = ParseMenuItems(childNode);
                    break;
                case "NotesToplevelStyleJustButton":
                {
                    item.Item_type = Single_menu_item_type.NotesToplevelStyleJustButton;
                    XmlAttribute xmlAttribute6 = childNode.Attributes[ResolveString(">\u0016ãæâüæÂÞØ×Ñ\u008F©", "")];
                    item.Parameter = ((xmlAttribute6 == null) ? item.Command.Name : xmlAttribute6.Value);
                    item.Sub_items = ParseMenuItems(childNode);
                    item.Command = ParseCommand(xmlAttribute4.Value);
                    break;
                }
                case "NotesToplevelStyle":
                {
                    item.Item_type = Single_menu_item_type.NotesToplevelStyle;
                    XmlAttribute xmlAttribute5 = childNode.Attributes[ResolveString("", "èHÅæ_w)\u008FC")];
                    item.Parameter = ((xmlAttribute5 == null) ? item.Command.Name : xmlAttribute5.Value);
                    item.Sub_items = ParseMenuItems(childNode);
                    item.Command = ParseCommand(xmlAttribute4.Value);
                    break;
                }
                case "AddAttachment":
                    item.Item_type = Single_menu_item_type.AddAttachment;
                    // This attribute is read without a null check, so AddAttachment elements, and
                    // Insert elements below, must carry it or the parse throws.
                    item.Parameter = childNode.Attributes[ResolveString("", "\u0091x6oÔû\u0001Bù")].Value;
                    item.Sub_items = ParseMenuItems(childNode);
                    item.Command = ParseCommand(xmlAttribute4.Value);
                    break;
                case "Insert":
                    item.Item_type = Single_menu_item_type.Insert;
                    item.Parameter = childNode.Attributes[ResolveString("ÙóÀËÝÑÅ§¹½´\u008C\u00A0\u0094", "Hp@\u009CÖî7R")].Value;
                    item.Sub_items = ParseMenuItems(childNode);
                    item.Command = ParseCommand(xmlAttribute4.Value);
                    break;
                case "SubMenu":
                {
                    XmlAttribute nameAttribute = childNode.Attributes[ResolveString("£\u0099\u009Ed`z`@\\FYS\r/", "¾\u0083ßÍ\u0092íÍ")];
                    var offsetsAttribute = childNode.Attributes[ResolveString("", "")];
                    item.Item_type = Single_menu_item_type.SubMenu;
                    item.Sub_items = ParseMenuItems(childNode);

                    // Offsets are parsed only when the attribute is present. Otherwise the field
                    // keeps whatever value Menu_Item_Info gives it by default.
                    if (offsetsAttribute != null)
                    {
                        item.Offsets = ParseOffsets(offsetsAttribute.Value);
                    }

                    // The name attribute is required here. It supplies both the localization key
                    // suffix and the Parameter, so the two always match.
                    item.Display_text = Localization.GetText(ResolveString("\u001A;\u000B\u0019]", "Vz\u0018nE4ÐC>") + nameAttribute.Value, 1, false);
                    item.Parameter = nameAttribute.Value;
                    break;
                }
            }

            // Every child that survives the platform filter is appended, including children whose
            // type matched no case.
            list.Add(item);
        }

        return list;
    }

    /// <summary>
    /// Removes only the user file, so the next parameterless LoadBindings call reads the default
    /// path instead.
    /// </summary>
    public static void DeleteUserBindings()
    {
        string xmlPath = AppPaths.Bindings.GetUserPath();
        if (System.IO.File.Exists(xmlPath))
        {
            System.IO.File.Delete(xmlPath);
        }
    }

    /// <summary>
    /// Writes to the per-user bindings path, the same path LoadBindings checks first.
    /// </summary>
    public static void SaveBindings()
    {
        SaveBindings(AppPaths.Bindings.GetUserPath());
    }

    public static void SaveBindings(string path)
    {
        // Only commands whose IsCustomized flag is set are considered; all other commands produce
        // no output.
        IEnumerable<CommandRegistry.Command> customizedCommands = ______x_xxx_x_xx_xxxxxxx.Where(command => command.IsCustomized);
        string config = "";
        foreach (CommandRegistry.Command menu in customizedCommands)
        {
            string item = "";
            item += menu.Name;
            item += ResolveString("Ê", "iã.;\u001Aóù´å¹\u0095\u001B\u009B");
            ChordInputBinding chordBinding = null;
            // Only the first chord binding of each command is kept, and bindings of other kinds
            // are ignored.
            foreach (IInputBinding binding in menu.InputBindings)
            {
                if (binding is ChordInputBinding chordInputBinding)
                {
                    item += ResolveString("", "\u0007\u0018`Pü");
                    chordBinding = chordInputBinding;
                    break;
                }
            }

            // A command with no chord binding contributes nothing: its partly built line is
            // discarded and never added to config.
            if (chordBinding != null)
            {
                item += ResolveString("*", "ìÍ°\u0006#");
                string value = FormatModifiers(chordBinding.Modifiers);
                item += value;
                // Each saved line is the command name, a resolved separator and marker text, the
                // FormatModifiers text, the key's ConfigurationString and a resolved suffix,
                // followed by a newline.
                item += chordBinding.Key.ConfigurationString;
                item += ResolveString("6", "hÕ¨\u0084»\u0096\u008A¿;«¼âtKÏ¢0Ñ\u000E");
                item += Environment.NewLine;
                config += item;
            }
        }

        // Any existing file is removed before writing. If nothing is customized, config is empty
        // and the result is an empty file.
        if (System.IO.File.Exists(path))
        {
            System.IO.File.Delete(path);
        }

        using (StreamWriter writer = new StreamWriter(path))
        {
            writer.Write(config);
        }
    }

    public static void WriteDefaultBindings()
    {
        var xmlPath = AppPaths.Bindings.GetDefaultPath();
        Assembly asm = Assembly.GetAssembly(typeof(Settings));
        // The embedded resource name is chosen by platform, so Windows and other platforms get
        // different default binding files.
        string resourceName = PlatformInfo.IsWindows
            ? ResolveString(
                "àÓ§\u008B¢¶·\u008BÂ·\u009Fqbdxn\u000Be]J4<\r?3\0\u0002\u001C\u001EóØÙüò\u008DÞÉÌ", "×)ýµ~ÉmØ")
            : ResolveString(
                "u@JtO%\"<w$\u0002\u001D\u001E\u0008ìú¿ÑñÖØÀù«§´¾°\u0082\u009F¬·cj>cfQ", "A:u0ôü*\u0099G\u0091/3");
        // File.Create overwrites any existing default file. Both streams are disposed when the
        // using block ends, even if the copy throws.
        using (Stream xmlStream = asm.GetManifestResourceStream(resourceName))
        using (var outputFile = System.IO.File.Create(xmlPath))
        {
            xmlStream!.CopyTo(outputFile);
        }
    }

    public static void LoadBindings()
    {
        string text = AppPaths.Bindings.GetDefaultPath();
        // The user file, when present, completely replaces the default file for this load. Its
        // path is logged before loading.
        if (System.IO.File.Exists(AppPaths.Bindings.GetUserPath()))
        {
            text = AppPaths.Bindings.GetUserPath();
            _____x__xx_xxxxx_x____xx.Info(
                LogFormat.Format(
                    ResolveString("£\u0099\u009Cae}}\u0001KZEI+&;#\u0005\u0003N\u001C\u0012óÿå¸ýÏÃÐÒ¬®£÷¸\u0097\u0083\u009EÚy9m9", ""),
                    text),
                1184);
        }

        LoadBindings(text);
    }

    /// <summary>
    /// Rebuilds every command's bindings, and the chord lookup collections, from one file.
    /// </summary>
    public static void LoadBindings(string path)
    {
        // Clearing all commands first means any command not named in the file ends up with no
        // bindings at all.
        foreach (CommandRegistry.Command command in ______x_xxx_x_xx_xxxxxxx)
        {
            command.InputBindings.Clear();
        }

        // ReadAllLines throws if the file cannot be read. By then every command's bindings have
        // already been cleared.
        string[] array = System.IO.File.ReadAllLines(path);
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = array[i].Trim();
        }

        // The three shared collections are cleared so that repeated loads do not pile up entries
        // from earlier files.
        _x_____xx__xxxx______x__.Clear();
        __xxx_x__xxx_x___x_xxxx_.Clear();
        __x_xxxxxx___xx_x__x___x.Clear();
        string[] array2 = array;
        foreach (string text in array2)
        {
            // Lines starting with the resolved prefix are skipped. A blank line splits into zero
            // parts and is dropped by the length check below.
            if (text.StartsWith(ResolveString("ý", "\u001Cì{Z³ñå\u008BA")))
            {
                continue;
            }

            // Each line is expected as name|binding. For example, "A|B" gives two parts and is
            // used, "A|" gives one part and "A|B|C" gives three, and both of those are skipped.
            string[] array3 = text.Split(new char[1] { '|' },
                StringSplitOptions.RemoveEmptyEntries);
            if (array3.Length != 2)
            {
                continue;
            }

            string text2 = array3[0].Trim();
            string achievement_abbr = array3[1].Trim();
            CommandRegistry.Command command;
            // ParseCommand throws for a name it cannot resolve. The line is then logged as a
            // warning and skipped, and later lines still load.
            try
            {
                command = ParseCommand(text2);
            }
            catch (Exception)
            {
                _____x__xx_xxxxx_x____xx.Warning(
                    LogFormat.Format(
                        ResolveString("", "õ£®\u001DWyG¿"),
                        text2), 1223);
                continue;
            }

            // A binding text that ParseInputBinding cannot turn into a binding gives null, and the
            // line is dropped here without any log entry.
            IInputBinding binding = ParseInputBinding(achievement_abbr);
            if (binding == null)
            {
                continue;
            }

            // Only chord bindings are indexed by key and modifiers. Other binding kinds are only
            // attached to their command below.
            if (binding is ChordInputBinding chordBinding)
            {
                // Because of the else-if, a command is added to at most one of the two self-key
                // lists, and the after-chord check is tested first.
                if (command is CommandRegistry.SelfKeyAfterChordCommand)
                {
                    __xxx_x__xxx_x___x_xxxx_.Add(
                        new(chordBinding.Key, chordBinding.Modifiers));
                }
                else if (command is CommandRegistry.SelfKeyCommand)
                {
                    __x_xxxxxx___xx_x__x___x.Add(
                        new(chordBinding.Key, chordBinding.Modifiers));
                }

                // The lookup is nested as key, then modifiers, then a list of commands. Both inner
                // levels are created on demand, so several lines binding the same chord to
                // different commands produce a list with several entries.
                if (!_x_____xx__xxxx______x__.ContainsKey(chordBinding.Key))
                {
                    _x_____xx__xxxx______x__.Add(chordBinding.Key,
                        new Dictionary<KeyboardKeyModifiers, List<CommandRegistry.Command>>());
                }

                if (!_x_____xx__xxxx______x__[chordBinding.Key]
                        .ContainsKey(chordBinding.Modifiers))
                {
                    _x_____xx__xxxx______x__[chordBinding.Key].Add(chordBinding.Modifiers,
                        new List<CommandRegistry.Command>());
                }

                _x_____xx__xxxx______x__[chordBinding.Key][chordBinding.Modifiers]
                    .Add(command);
            }

            // Every parsed binding, chord or not, is attached to its command. A command named on
            // three lines ends up with three bindings.
            command.InputBindings.Add(binding);
        }
    }

    /// <summary>
    /// Parses a bindings file the same way LoadBindings does, but returns the result as a new
    /// dictionary and leaves commands and shared collections untouched. A missing file gives an
    /// empty dictionary.
    /// </summary>
    public static Dictionary<CommandRegistry.Command, IInputBinding> ReadBindings(
        string path)
    {
        var keyToBindings =
            new Dictionary<CommandRegistry.Command, IInputBinding>();
        if (System.IO.File.Exists(path))
        {
            string[] array = System.IO.File.ReadAllLines(path);
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = array[i].Trim();
            }

            string[] array2 = array;
            foreach (string text in array2)
            {
                // Prefix-marked lines are skipped here too. Blank lines and lines without exactly
                // two '|'-separated parts are dropped by the length check below.
                if (text.StartsWith(ResolveString("¡", "bÂ\u0006WU+\u0088ö'2XØ")))
                {
                    continue;
                }

                string[] array3 = text.Split(new char[1] { '|' },
                    StringSplitOptions.RemoveEmptyEntries);
                if (array3.Length != 2)
                {
                    continue;
                }

                string text2 = array3[0].Trim();
                string achievement_abbr = array3[1].Trim();
                CommandRegistry.Command command;
                try
                {
                    // An unresolvable command name is logged with its text and the line is
                    // skipped. Unlike in LoadBindings, a failing line here changes no state.
                    command = ParseCommand(text2);
                }
                catch (Exception)
                {
                    _____x__xx_xxxxx_x____xx.Warning(
                        LogFormat.Format(
                            ResolveString("TjmI_\u0014I'(4>0\u0002L\u001A\u0014ñýû¶ÿÍÅÖÐ®\u00A0àõ\u009F\u008C\u0087\u009C\u0099nc.n,^\nUWZ5m:4\u0016I\u0015\u000F\u0017öø½ºòÃÆÆÍ\u00AD¥µù\u0089\u0089\u009E\u0080\u0088$i{wDN@R\u0012", "S'NHã±\u009E\u008F"),
                            text2), 1287);
                    continue;
                }

                // Unlike LoadBindings, an unparsable binding is logged as a warning before the
                // line is skipped.
                IInputBinding binding = ParseInputBinding(achievement_abbr);
                if (binding == null)
                {
                    _____x__xx_xxxxx_x____xx.Warning(
                        LogFormat.Format(
                            ResolveString("rL7#!z\u0013\r\u000E\u0012\u0014êì²ðÎ×ÛÁ\u009C¡£¿¼¶\u0088\u008AÚÛJdamk\u0006O]U& >0~\u001E\\\u000EZèû¯øèÈÇ\u009C\u0099\u0093¬§¥¬\u008A\u0084\u0096Øii~`h\u0003HXV[/#3u", "Ôñ\u0084ëh"),
                            text2), 1294);
                    continue;
                }

                // The dictionary holds one binding per command. If the same command appears on two
                // valid lines, Dictionary.Add throws ArgumentException.
                keyToBindings.Add(command, binding);
            }
        }

        // The returned dictionary is built fresh on each call and is not stored anywhere by this
        // method.
        return keyToBindings;
    }
}
