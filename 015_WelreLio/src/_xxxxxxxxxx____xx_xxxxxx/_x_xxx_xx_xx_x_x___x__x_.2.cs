/*
 * Turns a tree of XML item nodes into a list of item objects, and saves, deletes, extracts and
 * loads a text file of command bindings. The XML reader walks each node's children, sets a kind
 * per type attribute, and recurses for item types that hold nested items. The binding file holds
 * one command and one binding per line, separated by '|'. Loading clears every command's binding
 * list and three shared lookup collections, then rebuilds them line by line. A separate reader
 * parses the same format into a dictionary without touching shared state.
 */
using Xwt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using WelreLio.Goals.Code;
using WelreLioClient;
using WelreLioClient.Api;
using WelreLioClient.Model;
using System.Reflection;
using static CalsaVia.IO.NativeWindowsOpenSaveSelectionDialogs;
using WelreLio._xxx_x_x_xxx__________x___x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________;
using WelreLioSearch;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class _x_xxx_xx_xx_x_x___x__x_
	{

		/// <summary>
		/// Builds one item per child of parentNode, in document order, and returns an empty list
		/// when there are no children. Nested item types call this method again on their own node,
		/// so the result is a tree as deep as the XML nesting. Nodes that fail the platform test
		/// are dropped entirely.
		/// </summary>
		private static List<_x_xxxxxx_x_x_x_x_xx_xx> _x__xx_xx_xxxxx__xxxx__(XmlNode parentNode)
        {
            var items = new List<_x_xxxxxx_x_x_x_x_xx_xx>();

            foreach (XmlNode itemNode in parentNode.ChildNodes)
            {
                var item = new _x_xxxxxx_x_x_x_x_xx_xx();
                // The type attribute is read without a null check, so every child node must carry
                // it.
                string itemType = itemNode.Attributes[__xxx___xx_x__xxx__xx("\u0090²¢¼", "g¨\u0013¡\r")].Value;

                XmlAttribute platformAttribute = itemNode.Attributes[__xxx___xx_x__xxx__xx("cV <)9/\t-\u001B\u0015ôâü", "íč¿¢\u008bz")];
                // A node with no platform attribute is always kept. For one with a value, the
                // first clause rejects it when it equals the first compared value and
                // AccessibilityEnabled is true. The second clause rejects it when it equals the
                // second value and AccessibilityEnabled is false. Any other value is kept in both
                // modes. So the first value marks nodes kept only when accessibility is off, and
                // the second marks nodes kept only when it is on.
                if (platformAttribute == null || (platformAttribute.Value != __xxx___xx_x__xxx__xx("¾\u009Ba", ":Zº¤Ð©\u0081<ö4") || !global::WelreLio.AppInfo.Features.AccessibilityEnabled) && (platformAttribute.Value != __xxx___xx_x__xxx__xx("õÀÞÓÑ²¿", "ù©?¿") || global::WelreLio.AppInfo.Features.AccessibilityEnabled))
                {
                    XmlAttribute textAttribute = itemNode.Attributes[__xxx___xx_x__xxx__xx("øÆÀ¬¢", "\u0083âM÷&ð\u0084õºs¤")];
                    XmlAttribute extraTextAttribute = itemNode.Attributes[__xxx___xx_x__xxx__xx("éòìçÁæ£¸ÞÇÝÏ¶ÅÌÔÈÁºïÎãæ", "¿`k:8JF\u0092I\u009E,m\t\u0082y\u000FØ")];
                    // Missing text attributes become empty strings rather than null, so later code
                    // can read these two fields without null checks.
                    item._xxx___x__x_xxx_xx_x_x_ = textAttribute == null ? "" : textAttribute.Value;
                    item._xxx_xx__xx_______xx__xx = extraTextAttribute == null ? "" : extraTextAttribute.Value;
                    // valueAttribute may be null here. The cases that read its Value require the
                    // attribute on their nodes, while the other cases never touch it.
                    XmlAttribute valueAttribute = itemNode.Attributes[__xxx___xx_x__xxx__xx("hL", "pØ7\u00A0³å^<\u0091ÊÌ")];
                    // An unrecognised type falls to default. The item is still added further down,
                    // with its text fields filled in and its kind left at the type's default.
                    switch (itemType)
                    {
                        case "Command":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx._xx_xxxxx_____xxx__x_xx;
                            // The command is resolved from the value attribute by
                            // _xxx_xxxxx_xxx___xx____. The label comes from GetText with a fixed
                            // prefix joined to that same value.
                            item._x__x__x_x_x_xx_xx_xx = _xxx_xxxxx_xxx___xx____(valueAttribute.Value);
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText( __xxx___xx_x__xxx__xx("2¡£±ê",  "¥\u0090Í×¬¦")  + valueAttribute.Value, 0, false);
                            break;
                        case "Separator":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx._______xxxxx__xx__xxxx__;
                            break;
                        case "WindowList":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.__x____x__xx_x_x_x_x;
                            break;
                        case "TabList":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.__x__xx___xxxxxx__x__x_;
                            break;
                        case "RecentBrainsList":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx._xx__xxx_x_x_xxxx__xx__;
                            break;
                        case "PlexTextSize":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.___xxx_x___xx__xxx_x___x;
                            item.__xx_x____xxxxxxxx__xxx = valueAttribute.Value;
                            break;
                        case "NotesTextSize":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.____x_x_xxx___x_______x_;
                            item.__xx_x____xxxxxxxx__xxx = valueAttribute.Value;
                            break;
                        case "TypesNav":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.____x__xx_xxx_x__xxxxxxx;
                            item.__xx_x____xxxxxxxx__xxx = valueAttribute.Value;
                            break;
                        case "TagsNav":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.____xxxxxx_x__x_x__x_xx_;
                            item.__xx_x____xxxxxxxx__xxx = valueAttribute.Value;
                            break;
                        case "Tags":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.__x_x___x_x__x__x__x_x;
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText( __xxx___xx_x__xxx__xx(",\r\u0001\u0003SÐêõê", "\u009d«\u00aa¦µ"), 1, false);
                            break;
                        case "ReplaceTag":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx._x____xxxx_x_xx__xxx____;
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText( __xxx___xx_x__xxx__xx("ÄáøñÂÄÕ\u0096ë®¢¡¼\u008A\u009DÞ¥\u009BvauxG}QP",  "°çÜ§ñ¼¿")  , 1, false);
                            break;
                        case "ThoughtType":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx._x_xx___x___x__xxxxxx___;
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText( __xxx___xx_x__xxx__xx("±Þ¾¦¦²³",  "+¨×\u0019ÙA<ï\u0003") , 1, false);
                            break;
                        case "SavedReports":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.__x__xx___xx_x_x__xxxxx_;
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText( __xxx___xx_x__xxx__xx("\u0011\u0006\u0004\u0004V,çûñÿðÌÀØÌ±¿", "Û·Â\u0006J)Å\\iµ!\u0016") , 1, false);
                            break;
                        case "LinkType":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx._x_xx____xxx_x__xxx__x;
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText( __xxx___xx_x__xxx__xx("=\u0012\u0010ð¢ßóÏÃûÏÍ¡", "Ì$I6\u00108_|") , 1, false);
                            break;
                        case "SelectionTags":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.__x___x_______xx__xx_x_;
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText( __xxx___xx_x__xxx__xx("Ejxh\nxWU%$:<3\r>\u0010\u001F\u000C",  "\u0097\u001B]÷\u000E6=g¦À»")  , 1, false);
                            break;
                        case "SelectionType":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.___xxx_xx_xx_x_x__;
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText( __xxx___xx_x__xxx__xx("s \"&t2\r\u0003\u0013\u001Eðâý÷ôÞÞÐ", "~é¯&n\u001Aa\u0001¨")  , 1, false);
                            break;
                        case "SelectionPrivacy":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.__xxx_x_xxxxx____xx_x__x;
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText( __xxx___xx_x__xxx__xx("\u001C=1\u0013C'\u001Eîìóã÷ÊÂãÈ¨¾®µ¤", "ò¸÷\u00ADm\u0085Ô")  , 0, false);
                            break;
                        case "CustomBrainColors":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx._x__x_xx_x__xxx_xxx_x__;
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText( __xxx___xx_x__xxx__xx("\u001D20\u0010B0\u000FòüàûßÖÊÛ×\u0083¨¢º®\u0090",  "|ÀªhØ¼")  , 1, false);
                            break;
                        case "CustomTabColors":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx._xxx_x__xxx____xx__x____;
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText( __xxx___xx_x__xxx__xx("ÕúÈØ\u009Aø·º¤¸³±\u008D\u0091¹me\u007Fem", "ùB\u0098Ãd3eú("), 1, false);
                            break;
                        case "WordCountLabel":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.__x_x_xxxxxxx____x;
                            break;
                        case "ShowHiddenBrainsCheckbox":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.__x_xxx__x_xxx_xxxx_;
                            break;
                        case "NotesHtmlStyles":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.___xx__x_xx_x__xx___;
                            // Recurses into this node so its own children become the item's nested
                            // list.
                            item._x_x_xxx_____xxx_xx_x___ = _x__xx_xx_xxxxx__xxxx__(itemNode);
                            break;
                        case "NotesToplevelStyleJustButton":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.______xxx__x_xx_xxxxx_x;
                            XmlAttribute buttonValueAttribute = itemNode.Attributes[__xxx___xx_x__xxx__xx("qùö÷òù", "¹Ší´£«")];
                            item.__xx_x____xxxxxxxx__xxx = buttonValueAttribute == null ? item._x__x__x_x_x_xx_xx_xx._x__x_____xx_x__x_xx_x_ : buttonValueAttribute.Value;
                            item._x_x_xxx_____xxx_xx_x___ = _x__xx_xx_xxxxx__xxxx__(itemNode);
                            item._x__x__x_x_x_xx_xx_xx = _xxx_xxxxx_xxx___xx____(valueAttribute.Value);
                            break;
                        case "NotesToplevelStyle":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx.__xxx_xx_x_xxxx_xxxxx___;
                            XmlAttribute styleValueAttribute = itemNode.Attributes[__xxx___xx_x__xxx__xx("7íêñû÷ßÍÇÓ®¦\u0086²",  "¡³\\É8")];
                            item.__xx_x____xxxxxxxx__xxx = styleValueAttribute == null ? item._x__x__x_x_x_xx_xx_xx._x__x_____xx_x__x_xx_x_ : styleValueAttribute.Value;
                            item._x_x_xxx_____xxx_xx_x___ = _x__xx_xx_xxxxx__xxxx__(itemNode);
                            item._x__x__x_x_x_xx_xx_xx = _xxx_xxxxx_xxx___xx____(valueAttribute.Value);
                            break;
                        case "AddAttachment":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx._x__x____xxxxx__xxx_x___;
                            // This attribute is read without a null check, so AddAttachment nodes
                            // must supply it.
                            item.__xx_x____xxxxxxxx__xxx = itemNode.Attributes[__xxx___xx_x__xxx__xx("\u0017\r\n\u0011\u001B\u0017ÿíçóÎÆæÒ",  "¸\u00075f@ÔF#")].Value;
                            item._x_x_xxx_____xxx_xx_x___ = _x__xx_xx_xxxxx__xxxx__(itemNode);
                            item._x__x__x_x_x_xx_xx_xx = _xxx_xxxxx_xxx___xx____(valueAttribute.Value);
                            break;
                        case "Insert":
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx._xxxxxx__xx_x__x;
                            // As with AddAttachment, Insert nodes must carry this attribute.
                            item.__xx_x____xxxxxxxx__xxx = itemNode.Attributes[__xxx___xx_x__xxx__xx("ÊôæÎÅÒê±¨¿¹¨ÓÉãÏÃÒÇÔÅÐËÅâï", "$q\u0091-u")].Value;
                            item._x_x_xxx_____xxx_xx_x___ = _x__xx_xx_xxxxx__xxxx__(itemNode);
                            item._x__x__x_x_x_xx_xx_xx = _xxx_xxxxx_xxx___xx____(valueAttribute.Value);
                            break;
                        case "SubMenu":
                            // The name attribute is required, because both the label and the
                            // stored value below read it. The setting attribute is optional and is
                            // only parsed when present.
                            XmlAttribute subMenuNameAttribute = itemNode.Attributes[__xxx___xx_x__xxx__xx("QKHSU)=/!5\u000C\u00048\u001C", "6\u0099åg")];
                            XmlAttribute subMenuSettingAttribute = itemNode.Attributes[__xxx___xx_x__xxx__xx("ÿ¬¤¥½§\u0092¥\u0095\u0095gftj",  "³Õ×ÇŞŞÓ")];
                            item.__x__xx_xx_xxxxx_xxxxxxx = ______x___xx_xx___x__xx._xx_xx____x_xx__x_______;
                            item._x_x_xxx_____xxx_xx_x___ = _x__xx_xx_xxxxx__xxxx__(itemNode);
                            if (subMenuSettingAttribute != null)
                            {
                                item._xx____x__x__x_x_xxxxx = _xxxxx_xxx_x_x_xx_____xx(subMenuSettingAttribute.Value);
                            }
                            item.__x__xxxx_x_xx__x___x_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(__xxx___xx_x__xxx__xx("Gtvj\u0008", "") + subMenuNameAttribute.Value, 1, false);
                            item.__xx_x____xxxxxxxx__xxx = subMenuNameAttribute.Value;
                            break;
                        default:
                            break;

                    }
                    // Added after the switch, so every node that passed the platform test
                    // contributes exactly one item, whatever its type.
                    items.Add(item);
                }
            }

            return items;
        }

        /// <summary>
        /// Deletes the file at the path from ___x__x_xxxx_x_xx_xx_x_x if it exists. When no such
        /// file exists, nothing happens.
        /// </summary>
        public static void _x_xxxx_xxx_xxx__x__xxx_()
        {
            string scriptsPath = __x_x_xx____x____xx_x_x.__xx_xx__xx_xx_xxx___.___x__x_xxxx_x_xx_xx_x_x();
            if (File.Exists(scriptsPath))
            {
                File.Delete(scriptsPath);
            }
        }

        /// <summary>
        /// Saves to the same path that the deleting method removes and that the loader prefers when
        /// present.
        /// </summary>
        public static void __xxx_xxx_x_xx_x_x__x_xx()
        {
            __xxx_xxx_x_xx_x_x__x_xx(__x_x_xx____x____xx_x_x.__xx_xx__xx_xx_xxx___.___x__x_xxxx_x_xx_xx_x_x());
        }

        /// <summary>
        /// Writes one line for each command whose _xxx__x____x_____xx_____ flag is set and which
        /// has at least one binding of type _xx____xx_xx_x_xxx_x_x. Each line holds the command's
        /// _x__x_____xx_x__x_xx_x_ text, fixed separators, the modifiers text and the key's
        /// ConfigurationString. If no command qualifies, the file is written empty.
        /// </summary>
        public static void __xxx_xxx_x_xx_x_x__x_xx(string filePath)
		{
            var scriptedCommands = __x__x_xxxxx__x_x_x_x.Where(
                (command) => command._xxx__x____x_____xx_____);

            string contents = "";
            foreach (var command in scriptedCommands)
            {
                string line = "";
                line += command._x__x_____xx_x__x_xx_x_;
                line += __xxx___xx_x__xxx__xx("a", "A");

                // Only the first matching key binding of a command is saved. Any later bindings,
                // and bindings of other types, are not written.
                _xx____xx_xx_x_xxx_x_x keyBinding = null;
                foreach (var binding in command.__xxx____xxx_x__xxxxx)
                {
                    if (binding is _xx____xx_xx_x_xxx_x_x)
                    {
                        line += __xxx___xx_x__xxx__xx("îÉÊØ®©½²", "\u0003S5\u001Açä");
                        keyBinding = binding as _xx____xx_xx_x_xxx_x_x;
                        break;
                    }
                }

                // Commands without a key binding produce no output line, so loading the saved file
                // leaves them unbound.
                if (keyBinding != null)
                {
                    line += __xxx___xx_x__xxx__xx("\u0099", "î¥\"\u000C\u0082D");
                    // Modifiers are written before the key, matching the order the binding parser
                    // reads back.
                    string modifiersText = _x_xx_x__xxx_x__xx_(keyBinding._x____xx__xx__x_x_x___);
                    line += modifiersText;
                    line += keyBinding._xxx_x_x_xxx_xx___x_x__x.ConfigurationString;
                    line += __xxx___xx_x__xxx__xx("[", "ƢƬ");
                    line += Environment.NewLine;
                    contents += line;
                }
            }

            // Any existing file is removed before writing, so the output contains only the current
            // bindings.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            using (StreamWriter writer = new StreamWriter(filePath))
            {
                writer.Write(contents);
            }
        }

        /// <summary>
        /// Copies an embedded resource from the assembly that declares this class to the path from
        /// _xxxxx__x_x__xxxxxxxx_x_. File.Create overwrites an existing file there. The resource
        /// must exist, since GetManifestResourceStream returns null for an unknown name.
        /// </summary>
        public static void _xxx__x_x_x__xxx_x_xxx_()
		{
            string targetPath = __x_x_xx____x____xx_x_x.__xx_xx__xx_xx_xxx___._xxxxx__x_x__xxxxxxxx_x_();

            var assembly = Assembly.GetAssembly(typeof(_x_xxx_xx_xx_x_x___x__x_));

            // Each accessibility mode extracts a different resource name.
            string resourceName = global::WelreLio.AppInfo.Features.AccessibilityEnabled
                ? __xxx___xx_x__xxx__xx("", "mØ\u001B\u0007\u00A0")
                : __xxx___xx_x__xxx__xx("pCW{2&';r'\u000F\u0002\u0013\u000BéýºÒÌÙÅÃü¬¢·³\u008F\u008F\u009C©°do=nY\\", "Î5\u008A\u0095-o");
            using (Stream resourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                using (Stream fileStream = File.Create(targetPath))
                {
                    resourceStream.CopyTo(fileStream);
                }
            }
        }

        /// <summary>
        /// Loads bindings, preferring the file at ___x__x_xxxx_x_xx_xx_x_x when it exists and
        /// otherwise using the path from _xxxxx__x_x__xxxxxxxx_x_.
        /// </summary>
        public static void _x_xx__xx__x__xxxx__()
        {
            string scriptsPath = __x_x_xx____x____xx_x_x.__xx_xx__xx_xx_xxx___._xxxxx__x_x__xxxxxxxx_x_();
			if(File.Exists(__x_x_xx____x____xx_x_x.__xx_xx__xx_xx_xxx___.___x__x_xxxx_x_xx_xx_x_x()))
			{

				scriptsPath = __x_x_xx____x____xx_x_x.__xx_xx__xx_xx_xxx___.___x__x_xxxx_x_xx_xx_x_x();
				// The message is formatted with the chosen path as its only argument before the
				// load runs.
				_x_xx_xx__xx_x__xx__x_x_._xx_xxx_xxx__x__xx____x(_xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(__xxx___xx_x__xxx__xx("\u0013\t\u000C\u0010\u0012ìî°ôëÖØÜ×¨²ª²ý\u008D\u0085\u0082\u008Cu(m\u007Fs@B\\^3g('3\u000EJ\nH\u0002¨", "\u008B\u0002}T¤"), new object[] { scriptsPath }),  1184);
            }
            _x_xx__xx__x__xxxx__(scriptsPath);

		}

		/// <summary>
		/// Replaces all current bindings with those in filePath. There is no existence check here,
		/// so a missing file makes File.ReadAllLines throw. That happens after every command's
		/// bindings have already been cleared.
		/// </summary>
		public static void _x_xx__xx__x__xxxx__(string filePath)
        {
	         // Commands that do not appear in the file end up with no bindings at all.
	         foreach (var command in __x__x_xxxxx__x_x_x_x)
             {
				 command.__xxx____xxx_x__xxxxx.Clear();
			 }

            var lines = File.ReadAllLines(filePath);
            for (int i = 0; i < lines.Length; i++)
            {
                // Trimming first lets the prefix test below see the first visible character of
                // each line.
                lines[i] = lines[i].Trim();
            }

            // These three collections are rebuilt from scratch, so loading twice does not
            // duplicate entries.
            _x____xxxxx__x_x__xx__xx.Clear();
            _xxx_x_x_xx__x_x__x_x.Clear();
            __xxxx_xxxxx_x_____x___x.Clear();

            foreach (string line in lines)
            {
                if (!line.StartsWith(__xxx___xx_x__xxx__xx("R","ƱƼ")))
                {
                    // Empty entries are removed, so "X|Y" gives two parts, while "X|" or a blank
                    // line gives fewer. "X|Y|Z" gives three. Only lines with exactly two parts are
                    // used.
                    var parts = line.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2)
                    {
                        string commandText = parts[0].Trim();
                        string bindingText = parts[1].Trim();

                        _xx__x_x__xxx__xxx_x_xxx command;
                        try
                        {

                            // An unknown command name makes this call throw. The catch reports it
                            // with the command text and skips the line.
                            command = _xxx_xxxxx_xxx___xx____(commandText);
                        }
                        catch (Exception)
						{
                            _x_xx_xx__xx_x__xx__x_x_._xx_x___xx__xxx____x(_xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(__xxx___xx_x__xxx__xx("%ŝŉőöŏưŰŜŕŚŞŕŰůŞŝŐőŘŇŜśśŐŔő-ŠŨŧŘŇşŒňőœŜŠŊśÔŠşŖŇŒŒŇŤ","1=éû\u0085gTy\u0018"), new object[] { commandText }), 1223); 
                            continue;
						}
                        // A binding text that cannot be parsed yields null, and the line is then
                        // skipped without a report.
                        IInputBinding binding = _xx_x__x_____xxxx_____xx(bindingText);
                        if (binding != null)
                        {
                            var keyBinding = binding as _xx____xx_xx_x_xxx_x_x;
                            if (keyBinding != null)
                            {
                                // Key bindings of two command subtypes are also recorded as key
                                // and modifier pairs in their own lists. Other command types skip
                                // both lists.
                                if (command is ___x__x__x_xx___xx_)
                                {
                                    _xxx_x_x_xx__x_x__x_x.Add(new KeyValuePair<KeyboardKey, KeyboardKeyModifiers>(keyBinding._xxx_x_x_xxx_xx___x_x__x, keyBinding._x____xx__xx__x_x_x___));
                                }
                                else if (command is ___x______x_____xxxxxxx)
                                {
                                    __xxxx_xxxxx_x_____x___x.Add(new KeyValuePair<KeyboardKey, KeyboardKeyModifiers>(keyBinding._xxx_x_x_xxx_xx___x_x__x, keyBinding._x____xx__xx__x_x_x___));
                                }
                                // The lookup is nested as key, then modifiers, then a list of
                                // commands. Several commands can share one key combination, and a
                                // repeated line adds the same command again.
                                if (!_x____xxxxx__x_x__xx__xx.ContainsKey(keyBinding._xxx_x_x_xxx_xx___x_x__x))
                                {
                                    _x____xxxxx__x_x__xx__xx.Add(keyBinding._xxx_x_x_xxx_xx___x_x__x, new Dictionary<KeyboardKeyModifiers, List<_xx__x_x__xxx__xxx_x_xxx>>());
                                }
                                if (!_x____xxxxx__x_x__xx__xx[keyBinding._xxx_x_x_xxx_xx___x_x__x].ContainsKey(keyBinding._x____xx__xx__x_x_x___))
                                {
                                    _x____xxxxx__x_x__xx__xx[keyBinding._xxx_x_x_xxx_xx___x_x__x].Add(keyBinding._x____xx__xx__x_x_x___, new List<_xx__x_x__xxx__xxx_x_xxx>());
                                }
                                _x____xxxxx__x_x__xx__xx[keyBinding._xxx_x_x_xxx_xx___x_x__x][keyBinding._x____xx__xx__x_x_x___].Add(command);
                            }


                            // Every parsed binding, key or not, is appended to the command's own
                            // list.
                            command.__xxx____xxx_x__xxxxx.Add(binding);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Parses a binding file into a map from command to binding and does not change any command
		/// or shared collection. A missing file yields an empty map. Each command may appear only
		/// once, since Dictionary.Add throws on a repeated key.
		/// </summary>
		public static Dictionary<_xx__x_x__xxx__xxx_x_xxx, IInputBinding> _x_x____x_xxxx_xxx__xx_(string filePath)
        {
            var result = new Dictionary<_xx__x_x__xxx__xxx_x_xxx, IInputBinding>();
            if (File.Exists(filePath))
            {
                var lines = File.ReadAllLines(filePath);
                for (int i = 0; i < lines.Length; i++)
                {
                    lines[i] = lines[i].Trim();
                }
                foreach (var line in lines)
                {
                    // Uses the same trimming, prefix skip and two-part split rules as the loader
                    // above.
                    if (!line.StartsWith(__xxx___xx_x__xxx__xx(":", "säJv\\Ù")))
                    {
                        var parts = line.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 2)
                        {
                            string commandText = parts[0].Trim();
                            string bindingText = parts[1].Trim();

                            _xx__x_x__xxx__xxx_x_xxx command;
                            try
                            {

                                command = _xxx_xxxxx_xxx___xx____(commandText);
                            }
                            catch (Exception)
                            {
                                // An unresolvable command is reported with its text and the line
                                // is skipped.
                                _x_xx_xx__xx_x__xx__x_x_._xx_x___xx__xxx____x(_xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(
                                    __xxx___xx_x__xxx__xx("*\u0004\u000Fëù²ëÅÆÊÜÒ¤ê¸¶¯\u0093\u0099Ô\u0099jduqqA\u0003\u0014x-$=60\u0001L\u0008Jü¨ëùø×\u008BÜÖ´ç«\u00ADµ\u0090\u009EßØSlgelJDV\u0018V(=!/B\u000B\u0019\u0019\u001Aìâô´", "mêGÏ¿¸K\u000F"), new object[] { commandText }), 1287);
                                        continue;
                            }
                            IInputBinding binding = _xx_x__x_____xxxx_____xx(bindingText);
                            if (binding == null)
                            {
                                // Unlike the loader, an unparsable binding is reported with the
                                // command text, and the command is left out of the result.
                                _x_xx_xx__xx_x__xx__x_x_._xx_x___xx__xxx____x(_xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(__xxx___xx_x__xxx__xx("\u000f¢¢¢°¹®ö", "íMÕrAò\u00A0"), new object[] { commandText }),  1294); 
                            }
                            else
                            {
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
