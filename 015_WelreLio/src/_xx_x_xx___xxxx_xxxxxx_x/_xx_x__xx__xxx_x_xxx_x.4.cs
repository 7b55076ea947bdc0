/*
 * Turns XML menu descriptions into trees of menu items, and loads, saves, deletes and installs a
 * line-based key binding file. ParseMenuNodes walks the child nodes of an element recursively,
 * keeps or drops each one by comparing an optional attribute against a static platform flag, and
 * maps its type attribute to a kind value plus extra fields. The binding methods work on a shared
 * static command collection whose members each hold a list of input bindings. Loading clears those
 * lists and three shared lookup collections, then refills them from "name|binding" lines. Saving
 * writes one line for each flagged command that owns a CommandedKeyBinding. A path helper supplies
 * two file paths: the install method copies an embedded resource to one, and the load entry point
 * prefers the other when that file exists.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using Xwt;
using _xx_x_x_x_xx__x_xxxx;
using _xx_x___x__xx__x____;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public partial class _xx_x__xx__xxx_x_xxx_x
    {
        /// <summary>
        /// Builds one menu item for each kept child of parentNode, in document order, recursing
        /// into children for the nested kinds. A node with no children yields an empty list. Every
        /// child is expected to carry the type attribute, because its Value is read before any
        /// check.
        /// </summary>
        private static List<____x_x__x_xx___x_______> ParseMenuNodes(XmlNode parentNode)
        {
            var menu = new List<____x_x__x_xx___x_______>();

            // ChildNodes yields every node kind, not only elements, so each child is read through
            // its Attributes collection as if it were an element.
            foreach (XmlNode childitem in parentNode.ChildNodes)
            {
                var menuitem = new ____x_x__x_xx___x_______();
                var type = childitem.Attributes[_xxx___xx_xxxx_xxx_x("Vp`r", ">Ko\t\u0012W#Kòæ")].Value;

                // This attribute is optional; when it is absent the node is always kept.
                var hasOsSpecificTranslation = childitem.Attributes[_xxx___xx_xxxx_xxx_x("", "_\"øbÑÈ}þ¿@")];

                // A node is kept when the attribute is missing, or when it is neither (first
                // marker value while the platform flag is true) nor (second marker value while the
                // flag is false). For example, with the flag true, a node carrying the first
                // marker is dropped, one carrying the second is kept, and one carrying any other
                // value is also kept.
                if (hasOsSpecificTranslation == null
                    ||
                    (!(hasOsSpecificTranslation.Value == _xxx___xx_xxxx_xxx_x("£\u0094\u009F", "")
                    && WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x)
                     &&
                    !(hasOsSpecificTranslation.Value == _xxx___xx_xxxx_xxx_x("ÚýõÆÆÇÄ", "ÛË~g%ÛÁ")
                    && !WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x))
                   )
                {
                    // Both optional attributes fall back to an empty string rather than null, so
                    // later code can use the two fields without null checks.
                    var nametransactionkey = childitem.Attributes[_xxx___xx_xxxx_xxx_x("|BD(.", "")];
                    var activationkeystring = childitem.Attributes[_xxx___xx_xxxx_xxx_x(">úýâöÚÄØÒ", "\u0096[Ê¾JX±ª\u008F")];
                    menuitem._____xxxxxx___x_x_xx_xx_ = nametransactionkey == null ? "" : nametransactionkey.Value;
                    menuitem._x______x__x___xxx__x = activationkeystring == null ? "" : activationkeystring.Value;
                    // id may be null. Only the cases that read id.Value depend on it being
                    // present.
                    var id = childitem.Attributes[_xxx___xx_xxxx_xxx_x("ëÍ", "_4\u001Fï\u008C.\u0096JL¬yåï")];

                    // A type that matches no case skips the switch, keeps only the two strings set
                    // above, and is still added at 163.
                    switch (type)
                    {
                        case "Command":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.____x____xx_x__xxxxxx;
                            // The id is resolved through the same lookup the loaders wrap in
                            // try/catch at 289 and 357. Here a failure is not caught and leaves
                            // the whole parse.
                            menuitem.___x_xx_x__xxxx__x__xxxx = __xxx_xxxx_x__xx__x_____(id.Value);
                            // The localization key is a fixed prefix joined to the raw id, so each
                            // command id needs its own text entry.
                            menuitem._xxxx__xxx_x_xx_x_xxxx_ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("", "\u0096X?\u009FÛfÖG") + id.Value, 0, false);
                            break;
                        case "Separator":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.___xxx_xx____xxxx_x__xx_;
                            break;
                        case "WindowList":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.__xx_x____xxx_xxx_xx_xx_;
                            break;
                        case "TabList":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_._x_xxx_x_x_x_xxxx_x___;
                            break;
                        case "RecentBrainsList":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_._xxx_x_xx_x_x_x_x_x___x;
                            break;
                        case "PlexTextSize":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.__x_x_xx____xxx___xxxxx;
                            // For these size and navigation kinds the raw id string is stored as
                            // is, with no lookup.
                            menuitem._xxxxx_x__xxxxx_x_xx_x__ = id.Value;
                            break;
                        case "NotesTextSize":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_._xx_xxxxxx__x_xxx_x_x_;
                            menuitem._xxxxx_x__xxxxx_x_xx_x__ = id.Value;
                            break;
                        case "TypesNav":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_._xx_xx_xx_x___xxxx_x__xx;
                            menuitem._xxxxx_x__xxxxx_x_xx_x__ = id.Value;
                            break;
                        case "TagsNav":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.____xx_x_x_x_xxx__xx;
                            menuitem._xxxxx_x__xxxxx_x_xx_x__ = id.Value;
                            break;
                        case "Tags":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.__xxxxx_xx_xx__xx_xx_x;
                            // The text comes from a fixed key rather than from the node, so every
                            // item of this type shows the same label.
                            menuitem._xxxx__xxx_x_xx_x_xxxx_ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("", "P2\u0091¡e«lrnõ\u0083*"), 1, false);
                            break;
                        case "ReplaceTag":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.____x_xx__xxxxxx_x__x;
                            menuitem._xxxx__xxx_x_xx_x_xxxx_ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("×ôÏÄÑÙÚë\u0098»µ\u0094\u008F\u0087\u0082ÓWicv@KJb\\#", "\u009CØù%µ¥)<ú\u0081c"), 1, false);
                            break;
                        case "ThoughtType":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_._x_x__x_x_xxx__x__x_xxxx;
                            menuitem._xxxx__xxx_x_xx_x_xxxx_ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("", ""), 1, false);
                            break;
                        case "SavedReports":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_._x_x_x__xx________x___x_;
                            menuitem._xxxx__xxx_x_xx_x_xxxx_ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("cPR6d\u00029)\u0003\t&\u001Eòæâãí", "´µqRlóm\u001D¥ë=\u008B×"), 1, false);
                            break;
                        case "LinkType":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.____xx_xx_x_x____x;
                            menuitem._xxxx__xxx_x_xx_x_xxxx_ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("©\u008E\u009C\u008C/DfxvpRB\\", "4ð[d{\u0088·\u001F"), 1, false);
                            break;
                        case "SelectionTags":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.__xxxx___xx____xx_xxxx_;
                            menuitem._xxxx__xxx_x_xx_x_xxxx_ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("Ìíáã³÷ÎÞÜ£³§º²·\u008B\u0096\u008B", "pWiP2Ê/"), 1, false);
                            break;
                        case "SelectionType":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_._xx_xxx___xxxx__xxxxx__;
                            menuitem._xxxx__xxx_x_xx_x_xxxx_ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("°`bf4rMCS^0\"=74\u001E\u001E\u0010", ""), 1, false);
                            break;
                        case "SelectionPrivacy":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.____x___xx_xxx_xxxx__;
                            menuitem._xxxx__xxx_x_xx_x_xxxx_ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("", ""), 0, false);
                            break;
                        case "WordCountLabel":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_._x_x_x__xxxx___x_____x;
                            break;
                        case "ShowHiddenBrainsCheckbox":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.__xx_____xx_xx_xx_x____;
                            break;
                        case "NotesHtmlStyles":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.__x__xx__xx___xx__xx____;
                            // Child elements become a nested list through the same filtering and
                            // mapping rules, so the platform filter also applies at every depth.
                            menuitem._x__x_____x___x___x_x_ = ParseMenuNodes(childitem);
                            break;
                        case "NotesToplevelStyleJustButton":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.____x_xx_x_xx_x__xxx___;
                            var attr = childitem.Attributes[_xxx___xx_xxxx_xxx_x("Êâ÷úÎÀÊÖÊ¬£½\u0093\u0085", "")];
                            menuitem._xxxxx_x__xxxxx_x_xx_x__ = attr == null ? menuitem.___x_xx_x__xxxx__x__xxxx.__x_x_x_xx__x_x__xxx_xxx : attr.Value;
                            // The children are parsed only after the value field is set. The
                            // command lookup below runs after both.
                            menuitem._x__x_____x___x___x_x_ = ParseMenuNodes(childitem);
                            menuitem.___x_xx_x__xxxx__x__xxxx = __xxx_xxxx_x__xx__x_____(id.Value);
                            break;
                        case "NotesToplevelStyle":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_._x__xx_xxx_x__xx_x__xxx;
                            var attr2 = childitem.Attributes[_xxx___xx_xxxx_xxx_x("", "\u0016%TBm ÍóaU!Ú}é")];
                            menuitem._xxxxx_x__xxxxx_x_xx_x__ = attr2 == null ? menuitem.___x_xx_x__xxxx__x__xxxx.__x_x_x_xx__x_x__xxx_xxx : attr2.Value;
                            menuitem._x__x_____x___x___x_x_ = ParseMenuNodes(childitem);
                            menuitem.___x_xx_x__xxxx__x__xxxx = __xxx_xxxx_x__xx__x_____(id.Value);
                            break;
                        case "AddAttachment":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_.__x____xx__xxxx_xxxx__;
                            // For this type the attribute is required: a missing one makes .Value
                            // fail, unlike the optional attributes at 38–41.
                            menuitem._xxxxx_x__xxxxx_x_xx_x__ = childitem.Attributes[_xxx___xx_xxxx_xxx_x("ÎæóöòÌÖÒÎ¨§¡\u009F¹", "Ç¶¸K\r÷A\u009B'\u000CÛ")].Value;
                            menuitem._x__x_____x___x___x_x_ = ParseMenuNodes(childitem);
                            menuitem.___x_xx_x__xxxx__x__xxxx = __xxx_xxxx_x__xx__x_____(id.Value);
                            break;
                        case "Insert":
                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_._xx_xxxxxxxx___x__x_xx__;
                            menuitem._xxxxx_x__xxxxx_x_xx_x__ = childitem.Attributes[_xxx___xx_xxxx_xxx_x("7íêñû÷ßÍÇÓ®¦\u0086²", "È¤ö\u0017à8¬Ò")].Value;
                            menuitem._x__x_____x___x___x_x_ = ParseMenuNodes(childitem);
                            menuitem.___x_xx_x__xxxx__x__xxxx = __xxx_xxxx_x__xx__x_____(id.Value);
                            break;
                        case "SubMenu":
                            // title is required, since it is read at 158 and 159 without a check.
                            // image is optional.
                            var title = childitem.Attributes[_xxx___xx_xxxx_xxx_x("ÖÎËÎÚÔ¾ª¦°\u008F\u0089§\u0091", "¦Qý¤ï<\u008AÆ\u0017J")];
                            var image = childitem.Attributes[_xxx___xx_xxxx_xxx_x("Bgabx\\_zX.#\"0.", "³¶\u0086\u0010¤V")];

                            menuitem.__xxxx_x_xx_________x__ = __x_x_____xx_x_xx__x_._x____xx__xx____xxxx___;
                            menuitem._x__x_____x___x___x_x_ = ParseMenuNodes(childitem);
                            if (image != null)
                            {
                                // The image is resolved only when the attribute exists; otherwise
                                // the field keeps whatever the item's constructor gave it.
                                menuitem._x_xx_x_xx_xx_x___x___x = _____x__x___x__xxxxx_(image.Value);
                            }

                            // The displayed text is looked up from a prefix plus the title, while
                            // the raw title is kept in the value field at 159.
                            menuitem._xxxx__xxx_x_xx_x_xxxx_ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xxx___xx_xxxx_xxx_x("âÓÓ±å", "À,\u0003¿Ë¶@b,\u000BU\u007FVj") + title.Value, 1, false);
                            menuitem._xxxxx_x__xxxxx_x_xx_x__ = title.Value;
                            break;
                    }

                    // Each node that passes the filter at 29 is added, whether or not its type
                    // matched a case.
                    menu.Add(menuitem);
                }
            }

            return menu;
        }

        /// <summary>
        /// Removes the binding file at this path. When no file exists, it does nothing.
        /// </summary>
        public static void _xx_x__xx_xx_x___xx_x()
        {
            var exportfile = _x__x_x_xx____x____xx_xx.__xx__x_x_x_xx_x_x_x__x_._x___xx_x______xxx_xxx_();
            if (File.Exists(exportfile))
            {
                File.Delete(exportfile);
            }
        }

        /// <summary>
        /// Saves to the same path that the delete method removes and that the loader at 246 checks
        /// first.
        /// </summary>
        public static void _x__x__xxxx_x_x___x__x_x()
        {
            _x__x__xxxx_x_x___x__x_x(_x__x_x_xx____x____xx_xx.__xx__x_x_x_xx_x_x_x__x_._x___xx_x______xxx_xxx_());
        }

        /// <summary>
        /// Each line is built as the command name, a separator, a marker, a second separator, the
        /// converted modifiers, the key's ConfigurationString and a closing string. Only commands
        /// that pass the filter and own a CommandedKeyBinding produce output.
        /// </summary>
        public static void _x__x__xxxx_x_x___x__x_x(string targetPath)
        {
            // Where is lazy, so the filter runs while the foreach enumerates the shared
            // collection.
            var boundkeys = __x_xxx__xxxx__x__x_xx__.Where(command => command._xxx__xxxx_xxxx___xxxxx_);

            // All text is built in memory before the file is touched, so an exception inside the
            // loop leaves any existing file unchanged.
            string lines = "";
            foreach (var cmd in boundkeys)
            {
                string line = "";
                line += cmd.__x_x_x_xx__x_x__xxx_xxx;
                line += _xxx___xx_xxxx_xxx_x("ø", "");
                
                CommandedKeyBinding alter = null;
                // The loop stops at the first CommandedKeyBinding. Later key bindings of the same
                // command are not written.
                foreach (var item in cmd._x______xxxxx_xx_xx_xxxx)
                {
                    if (item is CommandedKeyBinding)
                    {
                        line += _xxx___xx_xxxx_xxx_x("t#464\u0003\u001B\u0014", "");
                        alter = item as CommandedKeyBinding;
                        break;
                    }
                }
                // When the command has no key binding, the partly built line is dropped and
                // nothing is written for it.
                if (alter != null)
                {
                    line += _xxx___xx_xxxx_xxx_x("Ì", "æ}fÌt´");
                    // The modifiers are turned into text by a helper and placed before the key's
                    // ConfigurationString on the same line.
                    var id = ___xx___xx_xxxxx__x__x(alter.___x___x___x_x_x__xx_x__);
                    line += id;
                    line += alter.___xx___x_xx__xxxx__xxx_.ConfigurationString;
                    line += _xxx___xx_xxxx_xxx_x("F", "\u0018$°.\u0080¿\u008AëR°i¬oF@0s¡ÌV");
                    line += Environment.NewLine;

                    lines += line;
                }
            }

            // The existing file is deleted, then StreamWriter creates a new one. When no command
            // qualifies, the result is an empty file.
            if (File.Exists(targetPath))
            {
                File.Delete(targetPath);
            }
            using (StreamWriter writer = new StreamWriter(targetPath))
            {
                writer.Write(lines);
            }
		}

		/// <summary>
		/// Copies an embedded resource from this assembly to the path the loader uses by default.
		/// The static platform flag chooses between two resource names.
		/// </summary>
		public static void _x__x__x_x___xxxx___()
		{
            var targetPath = _x__x_x_xx____x____xx_xx.__xx__x_x_x_xx_x_x_x__x_.___x____x_x____x__xxx___();
            var assembly = Assembly.GetAssembly(typeof(_xx_x__xx__xxx_x_xxx_x));
            var sres = WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x
                ? _xxx___xx_xxxx_xxx_x("ÚýùáØÐÑÑè\u0089±¨\u0089\u009D\u009F\u0087ÐOcdnVkYYZ,\"4)>?\u0006\u0018Sðóæ", "\u0092\u0091\u00AD¼¶YØa")
                : _xxx___xx_xxxx_xxx_x("", "äXç\u0014;Ð÷\u00831£Z");
            // The named resource must exist in the assembly; GetManifestResourceStream returns
            // null otherwise, and CopyTo then has no stream to read.
            using (var resourceStream = assembly.GetManifestResourceStream(sres))
            using (var fileStream = File.Create(targetPath))
            {
                resourceStream.CopyTo(fileStream);
            }
        }

        /// <summary>
        /// Loads from the default path unless the file at the other path exists. In that case it
        /// switches to that file and shows a message, with code 1170, that names it.
        /// </summary>
        public static void _xxx__xx__x___x_xx_x___x()
        {
            var keyboardCfg = _x__x_x_xx____x____xx_xx.__xx__x_x_x_xx_x_x_x__x_.___x____x_x____x__xxx___();

            if (File.Exists(_x__x_x_xx____x____xx_xx.__xx__x_x_x_xx_x_x_x__x_._x___xx_x______xxx_xxx_()))
            {
                keyboardCfg = _x__x_x_xx____x____xx_xx.__xx__x_x_x_xx_x_x_x__x_._x___xx_x______xxx_xxx_();
                _xxxxx__x_x__x_x__xx_x_.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_("File {0} is not identical with the original file that " +
                           "would be written once this file has been executed. You are " +
                           "loading KS from the original installation path and this " +
                           "installation has already been performed. To repeat this " +
                           "installation, please delete the file under the teleplasm path: " +
                           "<br/><br/>{0}", new object[] { keyboardCfg }), 1170);
            }
            // The message at 249 does not stop the load; the file picked above is still read.
            _xxx__xx__x___x_xx_x___x(keyboardCfg);
        }

        /// <summary>
        /// Replaces all current bindings with those read from configPath. File.ReadAllLines throws
        /// when the file is missing, and nothing here catches it.
        /// </summary>
        public static void _xxx__xx__x___x_xx_x___x(string configPath)
        {
            foreach (var cmd in __x_xxx__xxxx__x__x_xx__)
            {
                // Every command's binding list is emptied first, so a reload replaces bindings
                // instead of adding to them, and commands absent from the file end up with none.
                cmd._x______xxxxx_xx_xx_xxxx.Clear();
            }

            var lines = File.ReadAllLines(configPath);
            for (int i = 0; i < lines.Length; i++)
            {
                // Lines are trimmed before the marker test at 278, so leading spaces do not hide a
                // marker line.
                lines[i] = lines[i].Trim();
            }

            // The three shared lookups are rebuilt from scratch on each load, kept in step with
            // the command lists cleared above.
            ___xx_xxx_xx_xx___xxxxxx.Clear();
            _xxx_xx_xx___x_x____x_xx.Clear();
            ___x____xxxx_xx_xxxxx__x.Clear();

            foreach (var line in lines)
            {
                // Lines that begin with the marker string are skipped entirely.
                if (!line.StartsWith(_xxx___xx_xxxx_xxx_x("Û", "û\u008Ao\u0003Q+T")))
                {
                    // RemoveEmptyEntries drops empty pieces before the count check. "A|B" gives
                    // two columns; "A||B" also gives two; "A|" gives one and is skipped; a blank
                    // line gives none.
                    var columns = line.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    if (columns.Length == 2)
                    {
                        string namestring = columns[0].Trim(),
                        commandstr = columns[1].Trim();

                        _xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ baseordmvalue;
                        try
                        {
                            // A name the lookup cannot resolve is reported with code 1209 and its
                            // line is skipped; the load carries on.
                            baseordmvalue = __xxx_xxxx_x__xx__x_____(namestring);
                        }
                        catch (Exception)
                        {
                            _xxxxx__x_x__x_x__xx_x_._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xxx___xx_xxxx_xxx_x("_SZ@D\u001D6.3=\t\t\tU\u0015íúäì¿ÄÄÚß«§·ùþ¬\u008B\u009D\u0095p`~p>FC^W &+v&T\u0016\\YÎè®øý×ÉÙÑÑ¡í·´\u008F\u0084\u0091\u0099\u009A&hlrQ]C\u0019", "-`¼Ï\u0091|Kªí\u0089"), new object[] { namestring }), 1209);
                            continue;
                        }

                        // A binding string that parses to null is ignored without any message,
                        // unlike the export reader at 367.
                        IInputBinding baseklass = _x_xx_xx__x_x_____x_x__(commandstr);
                        if (baseklass != null)
                        {
                            var keymodifier = baseklass as CommandedKeyBinding;
                            if (keymodifier != null)
                            {
                                // Key bindings for these two command kinds are also recorded as
                                // key and modifier pairs in two separate lists. These are lists,
                                // so a pair can appear more than once.
                                if (baseordmvalue is _xxx_____x__x___xx___xx_._x_xx___x_x____xx__xxx)
                                {
                                    _xxx_xx_xx___x_x____x_xx.Add(new KeyValuePair<KeyboardKey, KeyboardKeyModifiers>(
                                        keymodifier.___xx___x_xx__xxxx__xxx_, keymodifier.___x___x___x_x_x__xx_x__));
                                }
                                else if (baseordmvalue is _xxx_____x__x___xx___xx_._xxx__x__xx_xx___x__x__)
                                {
                                    ___x____xxxx_xx_xxxxx__x.Add(new KeyValuePair<KeyboardKey, KeyboardKeyModifiers>(
                                        keymodifier.___xx___x_xx__xxxx__xxx_, keymodifier.___x___x___x_x_x__xx_x__));
                                }

                                // Builds a two-level index from key, then modifiers, to a list of
                                // commands. For example, two lines that bind the same key and
                                // modifiers to commands A and B leave both A and B in that list,
                                // in file order.
                                if (!___xx_xxx_xx_xx___xxxxxx.ContainsKey(keymodifier.___xx___x_xx__xxxx__xxx_))
                                {
                                    ___xx_xxx_xx_xx___xxxxxx.Add(keymodifier.___xx___x_xx__xxxx__xxx_, new Dictionary<KeyboardKeyModifiers, List<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>>());
                                }
                                if (!___xx_xxx_xx_xx___xxxxxx[keymodifier.___xx___x_xx__xxxx__xxx_].ContainsKey(keymodifier.___x___x___x_x_x__xx_x__))
                                {
                                    ___xx_xxx_xx_xx___xxxxxx[keymodifier.___xx___x_xx__xxxx__xxx_].Add(keymodifier.___x___x___x_x_x__xx_x__, new List<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>());
                                }
                                ___xx_xxx_xx_xx___xxxxxx[keymodifier.___xx___x_xx__xxxx__xxx_][keymodifier.___x___x___x_x_x__xx_x__].Add(baseordmvalue);
                            }
                            // Every parsed binding, key or not, is appended to its command's own
                            // list.
                            baseordmvalue._x______xxxxx_xx_xx_xxxx.Add(baseklass);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// the key of the dictionary is binded method, the value is the parameters and keyboard combination string
        /// </summary>
        public static Dictionary<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_, IInputBinding> ____xx___xx_xx_xxxxxxx__(string filePath)
        {
            // Reads a binding file into a new dictionary without touching the shared command
            // state. When the file is missing, the dictionary stays empty.
            var d = new Dictionary<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_, IInputBinding>();
            if (File.Exists(filePath))
            {
                var lines = File.ReadAllLines(filePath);
                for (int i = 0; i < lines.Length; i++)
                {
                    // Trimming, marker skipping and column splitting follow the same rules as the
                    // loader at 266–283.
                    lines[i] = lines[i].Trim();
                }
                foreach (var line in lines)
                {
                    if (!line.StartsWith(_xxx___xx_xxxx_xxx_x("ë", "Ý²\u001C\u001C=µÄ")))
                    {
                        var columns = line.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        if (columns.Length == 2)
                        {
                            string namestring = columns[0].Trim(),
                            commandstr = columns[1].Trim();

                            _xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ baseordmvalue;
                            try
                            {
                                baseordmvalue = __xxx_xxxx_x__xx__x_____(namestring);
                            }
                            catch (Exception)
                            {
                                // An unresolved name is reported with code 1273 and its line
                                // skipped.
                                _xxxxx__x_x__x_x__xx_x_._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xxx___xx_xxxx_xxx_x("3\u000Föäà¹ÒÂÏÑÕ\u00AD\u00ADñ±±\u0096\u0098\u0080Ûac\u007F|vHJ\u001A\u001B\u0001&=:?\u000B\u0008S\u0001±õ¯òòÁØ\u0092×¯³î°¤\u008A\u0099\u0085Ö Te|lSC__\u001F/#$.\u0016I\u0012\u001E\u0010áåýý\u008F", "ö»üÆò\u0013®©6B5°@Õ\u0088"), new object[] { namestring }), 1273);
                                continue;
                            }


                            IInputBinding baseklass = _x_xx_xx__x_x_____x_x__(commandstr);
                            // A binding string that fails to parse is reported with code 1280 and
                            // left out of the result.
                            if (baseklass == null)
                            {
                                _xxxxx__x_x__x_x__xx_x_._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xxx___xx_xxxx_xxx_x("±\u0089qec8mCLPR,.p>0\u0015\u0019\u0007ZãááòôÊÌ\u009C\u0099\u0089©¾\u00A0¨Ã\u0088\u0098\u0096dn`r<X\u001AL\u0018V5m:.\u000E\u0005^W-îåãêÈÆÈ\u0096Ôª»§\u00ADÀ\u0085\u0087\u009B\u0098meu7", "\u0017£\u0097¢¨Õ\n"), new object[] { namestring }), 1280);
                            }
                            else
                            {
                                // Dictionary.Add throws ArgumentException when a second line names
                                // a command already added, and this method does not catch it.
                                d.Add(baseordmvalue, baseklass);
                            }
                        }
                    }
                }
            }
            return d;
		}
	}
}
