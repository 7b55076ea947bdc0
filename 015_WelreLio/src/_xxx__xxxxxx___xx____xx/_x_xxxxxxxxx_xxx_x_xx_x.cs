/*
 * Builds menu item trees from XML and saves, restores and reads keyboard shortcuts for the menu
 * commands held in shared static collections. The XML reader turns each child node into a menu
 * item: it filters the node against the UI-testing flag, picks the item kind from a type attribute
 * and recurses into the node's children for nesting kinds. Shortcuts live in a text file with one
 * entry per line. The writer saves the first key binding of each flagged menu, and the loader
 * clears every menu's bindings and three lookup tables before rebuilding them. A separate reader
 * returns a menu-to-binding map and leaves shared state alone. A default shortcut file can be
 * copied out of the assembly's embedded resources, and the loader prefers a second path whenever a
 * file exists there.
 */
namespace WelreLio._xxx__xxxxxx___xx____xx
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Xml;
	using Xwt;
	using Xwt.Backends;
	using XXX;
	using XXX.XX;
	using WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_;

	public partial class _x_xxxxxxxxx_xxx_x_xx_x
	{
		/// <summary>
		/// Recursive parser that returns one menu item per accepted child of node, in document
		/// order. Nesting kinds call back into this method with their own node, so a menu tree is
		/// built depth-first. An empty node yields an empty list.
		/// </summary>
		private static List<_x____xx_x_xxxx_x__xx_> __xxx_x__x_xxxxxxx__x(XmlNode node)
		{
			List<_x____xx_x_xxxx_x__xx_> list = new List<_x____xx_x_xxxx_x__xx_>();
			foreach (XmlNode item in node.ChildNodes)
			{
				_x____xx_x_xxxx_x__xx_ menuItem = new _x____xx_x_xxxx_x__xx_();
				// The type attribute is read without a null check, so every child must be an
				// element that carries it; otherwise Attributes or the indexer gives null and
				// reading Value throws.
				string value = item.Attributes[_x___x_xx__xxxxxx__xxx_("»\u008F\u008D`", "")].Value;
				XmlAttribute filterAttribute = item.Attributes[_x___x_xx__xxxxxx__xxx_("dW#=68,\u0008*\u001A\u0016õíý", "ÍË\u0082\u0018ÃÉ")];
				// The filter attribute gates a node on the UI-testing flag. A node with no filter
				// attribute is always kept. A node tagged with the first value is dropped while
				// testing is enabled, and a node tagged with the second value is dropped while
				// testing is disabled. Example: with testing enabled, a node carrying the first
				// value fails the left conjunct and is skipped.
				if (filterAttribute == null || (!(filterAttribute.Value == _x___x_xx__xxxxxx__xxx_("@ux", "þÕ/\tCqû]Ì<")) || !global::WelreLio.Common.RuntimeOptions.UiTestingEnabled) && (!(filterAttribute.Value == _x___x_xx__xxxxxx__xxx_("$\u0013ïìàáî", "ýûû}Þt¤\u008A¥.O")) || global::WelreLio.Common.RuntimeOptions.UiTestingEnabled))
				{
					// Both text attributes are optional and default to an empty string, so later
					// code can rely on non-null text even for kinds that never set anything else.
					XmlAttribute firstTextAttribute = item.Attributes[_x___x_xx__xxxxxx__xxx_("p^HTZ", "\u0097\u009F;°\tê\u001ElNßêJ3")];
					XmlAttribute secondTextAttribute = item.Attributes[_x___x_xx__xxxxxx__xxx_("¯\u0089\u008CrfJthB", "\u001D\u001CÊæ")];
					menuItem._xx_xxx__x__x____xx_x = ((firstTextAttribute != null) ? firstTextAttribute.Value : "");
					menuItem._xxx__x____xxx___xxxx = ((secondTextAttribute != null) ? secondTextAttribute.Value : "");
					// The command attribute is fetched once for all kinds, but only some kinds
					// read it. For those kinds (Command, the text-size and nav kinds, the style
					// and insert kinds), a missing attribute throws when Value is read.
					XmlAttribute commandAttribute = item.Attributes[_x___x_xx__xxxxxx__xxx_("«\u008D", "¾#n\u0092Óó")];
					// A type value that matches no case still reaches list.Add below. It keeps its
					// default kind, with only the two text fields filled.
					switch (value)
					{
					case "Command":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x.___xxx___xxxx__x__x_xx;
						// The command attribute is resolved to a command object by the same lookup
						// the shortcut loaders use. Its label comes from GetText with a fixed
						// prefix joined to that attribute value.
						menuItem.___xx_____x__x_____x____ = ___x__x___x_x___xx_xx__x(commandAttribute.Value);
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("æÃÞ×\u00A0¦«ø", "\u001B$úkX33") + commandAttribute.Value, 0, false);
						break;
					case "Separator":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._x__x_xxx______xx_x_x___;
						break;
					case "WindowList":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._x_x__x__xx__xx_xx_x_x_;
						break;
					case "TabList":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x.__x__xx__xxx___xx___xxxx;
						break;
					case "RecentBrainsList":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._____xxx__x__x__x_x_x___;
						break;
					case "PlexTextSize":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._xxx____xx_______xxx;
						// The size and nav kinds keep the raw command attribute as a string rather
						// than resolving it to a command object.
						menuItem.__xxx__xxxxx_xxxxx__x__ = commandAttribute.Value;
						break;
					case "NotesTextSize":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._xx_xxx____xx_xxx__xx___;
						menuItem.__xxx__xxxxx_xxxxx__x__ = commandAttribute.Value;
						break;
					case "TypesNav":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._xx_x____xxxxxxx____x;
						menuItem.__xxx__xxxxx_xxxxx__x__ = commandAttribute.Value;
						break;
					case "TagsNav":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._xx_x____x_____xx_x__x;
						menuItem.__xxx__xxxxx_xxxxx__x__ = commandAttribute.Value;
						break;
					case "Tags":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._x_xxx_x___x_xxx_x__xx;
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("0áåç·ôÆÉÆ", ""), 1, false);
						break;
					case "ReplaceTag":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._x_x____x_xx_x____xx__x;
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("ÄáøñÂÄÕ\u0096ë®¢¡¼\u008A\u009DÞ¥\u009BvauxG}QP", ""), 1, false);
						break;
					case "ThoughtType":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x.___x_x__________xxxx_xxx;
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("#\u0010\u0012ö¤ÅððÓÊÜÏ\u0096°\u00A0²", ""), 1, false);
						break;
					case "SavedReports":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._xx_xxxx_xx__xxx___x;
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("eJXHj\u00183/\u0005\u0003<\u0010\u000Cìøåë", ""), 1, false);
						break;
					case "LinkType":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._xx______xx_x__x__x__xx_;
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("Àñõ×\u0087üÞÐ®\u0098ªª\u0084", ""), 1, false);
						break;
					case "SelectionTags":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._x__x__x_x__xx_x_x__xx;
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("q&$$v\u000C\u0003\u0001\u0011\u0018öàÿùÊÄËÀ", ""), 1, false);
						break;
					case "SelectionType":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._x_xx__x_xxx_xx__x___x_;
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("°`bf4rMCS^0\"=74\u001E\u001E\u0010", "þ¡ió\r-wÅ°\u0082"), 1, false);
						break;
					case "SelectionPrivacy":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x.__x_x__xxx__x_x__x__x___;
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("", ""), 0, false);
						break;
					case "CustomBrainColors":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._____xx__xx__xx__xxxxx__;
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("nO_M\u0011\u00058'/\r\u00042\u0005\u001FìâÐõÍÇÝÅ", "t£?Ë\u009Cäé\u0005®"), 1, false);
						break;
					case "CustomTabColors":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._x_xxxxxx__x_____x_x_x;
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("", ""), 1, false);
						break;
					case "WordCountLabel":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x.__x_xxxxxx__x_xx_xx_x__x;
						break;
					case "ShowHiddenBrainsCheckbox":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._x_x____x_x_x_x_x_x__;
						break;
					case "NotesHtmlStyles":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._x__xxxx___xx__xx_x_xx__;
						// This kind only recurses. Its children become its sub-items, and it has
						// no command or label of its own.
						menuItem._x___x__xx____xx_xx____ = __xxx_x__x_xxxxxxx__x(item);
						break;
					case "NotesToplevelStyleJustButton":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._xxx_x__xx_x__x_xxxx;
						// The style attribute is optional. When it is absent, the value falls back
						// to a property read from the item's command field, which at this point
						// has not yet been assigned from the command attribute.
						XmlAttribute buttonStyleAttribute = item.Attributes[_x___x_xx__xxxxxx__xxx_("NfsvrLVRN('!\u001F9", "")];
						menuItem.__xxx__xxxxx_xxxxx__x__ = ((buttonStyleAttribute == null) ? menuItem.___xx_____x__x_____x____.________xx_x_x_xxx____xx : buttonStyleAttribute.Value);
						menuItem._x___x__xx____xx_xx____ = __xxx_x__x_xxxxxxx__x(item);
						menuItem.___xx_____x__x_____x____ = ___x__x___x_x___xx_xx__x(commandAttribute.Value);
						break;
					case "NotesToplevelStyle":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x.___x___x_xxx___xxx_x_xx_;
						XmlAttribute styleAttribute = item.Attributes[_x___x_xx__xxxxxx__xxx_("WMJQ[W?-'3\u000E\u0006&\u0012", "")];
						menuItem.__xxx__xxxxx_xxxxx__x__ = ((styleAttribute == null) ? menuItem.___xx_____x__x_____x____.________xx_x_x_xxx____xx : styleAttribute.Value);
						menuItem._x___x__xx____xx_xx____ = __xxx_x__x_xxxxxxx__x(item);
						menuItem.___xx_____x__x_____x____ = ___x__x___x_x___xx_xx__x(commandAttribute.Value);
						break;
					case "AddAttachment":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._xx_____xx_x_x___xx_____;
						// Unlike the style kinds, this extra attribute is read directly, so a node
						// of this kind without it throws.
						menuItem.__xxx__xxxxx_xxxxx__x__ = item.Attributes[_x___x_xx__xxxxxx__xxx_("¦\u009E\u009Bakgo}WC^Vv\"", "")].Value;
						menuItem._x___x__xx____xx_xx____ = __xxx_x__x_xxxxxxx__x(item);
						menuItem.___xx_____x__x_____x____ = ___x__x___x_x___xx_xx__x(commandAttribute.Value);
						break;
					case "Insert":
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x._x_xxx______xxx__xx_x__x;
						menuItem.__xxx__xxxxx_xxxxx__x__ = item.Attributes[_x___x_xx__xxxxxx__xxx_("", "Õ\u008A\u0015]2?")].Value;
						menuItem._x___x__xx____xx_xx____ = __xxx_x__x_xxxxxxx__x(item);
						menuItem.___xx_____x__x_____x____ = ___x__x___x_x___xx_xx__x(commandAttribute.Value);
						break;
					case "SubMenu":
						// The name attribute is required, because its Value builds both the label
						// lookup key and the stored string. The second attribute is optional, and
						// its linked value is resolved only when present.
						XmlAttribute menuNameAttribute = item.Attributes[_x___x_xx__xxxxxx__xxx_("º\u0092fm\u007Fs[I[_R*\u00026", "\u0081Þëª]Ý\u0085*¥")];
						XmlAttribute subMenuAttribute = item.Attributes[_x___x_xx__xxxxxx__xxx_("", "Aþ·Ôc!\u000B\u0018º")];
						menuItem._xx_xx___x____x_x__x_x__ = _xxxxx_xxxx_x___x__xxx_x.___x_xx_xxxx_x_xxxxx_;
						menuItem._x___x__xx____xx_xx____ = __xxx_x__x_xxxxxxx__x(item);
						if (subMenuAttribute != null)
						{
							menuItem._x__xxx_xx_x__x_x____x = _xx_x_xx_xx___x_x__x_x_x(subMenuAttribute.Value);
						}
						menuItem._xxx_xxx_x____x__xxx_x__ = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("|]Q3c", "\u009Bå³ûÓ\u000E") + menuNameAttribute.Value, 1, false);
						menuItem.__xxx__xxxxx_xxxxx__x__ = menuNameAttribute.Value;
						break;
					}
					// Every accepted node is added, whatever its kind, so the list length equals
					// the number of children that passed the filter.
					list.Add(menuItem);
				}
			}
			return list;
		}

		/// <summary>
		/// Deletes the file at the path given by the same getter that the loader checks first. This
		/// makes the next load fall back to the other path.
		/// </summary>
		public static void _x_x__x____x__xx_xx__xx_()
		{
			string path = __x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx._xx___xx____x_x_x___xxx_();
			if (File.Exists(path))
			{
				File.Delete(path);
			}
		}

		/// <summary>
		/// Saves shortcuts to the same path used by the deleting method above.
		/// </summary>
		public static void _x__xxx___x_x_xxxx__x__()
		{
			_x__xxx___x_x_xxxx__x__(__x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx._xx___xx____x_x_x___xxx_());
		}

		/// <summary>
		/// Serializes shortcuts to path. Only menus whose boolean flag is set are considered, and a
		/// menu gets a line only if one of its input bindings is a key binding.
		/// </summary>
		public static void _x__xxx___x_x_xxxx__x__(string path)
		{
			IEnumerable<_x_x_x__xx__xxx___x_xx__> menus = from menu in _____x___x_x_x__x_x_____
				where menu.__xx_xxxx_x_xx_x_xx____x
				select menu;
			string content = "";
			// Each line is built from the menu's name property plus fixed separators and the key
			// text. The whole file is accumulated in memory before anything is written.
			foreach (_x_x_x__xx__xxx___x_xx__ item in menus)
			{
				string line = "";
				line += item.________xx_x_x_xxx____xx;
				line += _x___x_xx__xxxxxx__xxx_("\u008D", ".©KÎèüÅ\u0099Å");
				___xx_xx______xx_xx_x_x_ keyBinding = null;
				// Only the first key binding in the menu's list is saved. Other binding kinds and
				// any further key bindings are left out of the file.
				foreach (IInputBinding inputBinding in item.__x_x____x___x___xx_x_x_)
				{
					if (inputBinding is ___xx_xx______xx_xx_x_x_)
					{
						line += _x___x_xx__xxxxxx__xxx_("", "þ·,ó9Â\u001D1");
						keyBinding = inputBinding as ___xx_xx______xx_xx_x_x_;
						break;
					}
				}
				if (keyBinding != null)
				{
					line += _x___x_xx__xxxxxx__xxx_("\u001D", "");
					// The modifier text comes from a helper and is placed directly before the
					// key's configuration string. The loader's parser has to accept the same
					// ordering.
					string modifiers = __xx__xx_xxxxxx__x_xx__x(keyBinding._xxx___x____xx_x_x___x__);
					line += modifiers;
					line += keyBinding.__xxx__x_xx_xx_______.ConfigurationString;
					line += _x___x_xx__xxxxxx__xxx_("ö", "");
					line += Environment.NewLine;
					content += line;
				}
			}
			// The old file is removed before writing. If no menu qualifies, the result is an empty
			// file rather than no file.
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			using StreamWriter streamWriter = new StreamWriter(path);
			streamWriter.Write(content);
		}

		/// <summary>
		/// Copies an embedded resource to the path used by the loader's default branch. The
		/// resource name depends on the UI-testing flag, so test runs and normal runs get different
		/// default files.
		/// </summary>
		public static void _x_xx_x_x__xx____xx_xxx()
		{
			string path = __x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx._xx__xxx__xx_x_x_xx_xx_();
			Assembly assembly = Assembly.GetAssembly(typeof(_x_xxxxxxxxx_xxx_x_xx_x));
			string name = (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled ? _x___x_xx__xxxxxx__xxx_("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÃÿèêÒïÝÕ¦\u00A0¾°\u00ADº»\u009A\u0094,}hc", "yzÎP§»n©¿\u0006") : _x___x_xx__xxxxxx__xxx_("¦\u0091dJ}wtJ\u0005v\\3,::,M#\u001F\u0008\nòÏýõÆÀÞÐÍ\u009A\u0081²¹Ï\u009C\u0097\u0082", "w\u0090¤F\u00A0B·®^\u0080"));
			using Stream stream = assembly.GetManifestResourceStream(name);
			using Stream destination = File.Create(path);
			stream.CopyTo(destination);
		}

		/// <summary>
		/// Chooses which shortcut file to load. It starts with the path from the first getter, and
		/// a file existing at the second getter's path takes precedence, with a log message naming
		/// that path.
		/// </summary>
		public static void __xx_____x_xx_xxx_xxxx_x()
		{
			string text = __x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx._xx__xxx__xx_x_x_xx_xx_();
			if (File.Exists(__x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx._xx___xx____x_x_x___xxx_()))
			{
				text = __x__x_xx__x_x_xx___x_x._x__x_x_xxx__x_x___xx_xx._xx___xx____x_x_x___xxx_();
				_xx___x____x_xx____x____.__xx_x_x_x_xx_xx____x__(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_xx__xxxxxx__xxx_("\u000C(/15\r\rQ\u001B\nõùûöËÓÕÓ\u009E¬¢£¯\u0095È\u008D\u009F\u0093ae}}R\u0008IDR)k)i\u001DI", "TµpÅX]\u009C"), new object[1] { text }));
			}
			__xx_____x_xx_xxx_xxxx_x(text);
		}

		/// <summary>
		/// Replaces the whole shortcut state from the file at path. Every menu's bindings and the
		/// three lookup collections are cleared first, so menus the file does not mention end up
		/// with no bindings. A missing file makes ReadAllLines throw after the clearing.
		/// </summary>
		public static void __xx_____x_xx_xxx_xxxx_x(string path)
		{
			foreach (_x_x_x__xx__xxx___x_xx__ item in _____x___x_x_x__x_x_____)
			{
				item.__x_x____x___x___xx_x_x_.Clear();
			}
			string[] array = File.ReadAllLines(path);
			for (int i = 0; i < array.Length; i++)
			{
				// Trimming first lets the prefix check and the split ignore leading and trailing
				// whitespace on a line.
				array[i] = array[i].Trim();
			}
			____xx_xx__xxx___xx_xxx_.Clear();
			___xxx_x____xx_xx_x_x_.Clear();
			__xxx__xx_xxxxx_x_____xx.Clear();
			foreach (string text in array)
			{
				// Lines starting with this prefix are skipped before they are parsed.
				if (text.StartsWith(_x___x_xx__xxxxxx__xxx_("ø", "8-I-ù+Ê~\"H")))
				{
					continue;
				}
				// Empty pieces are dropped, so "A||B" still gives two parts. "A|B|C" gives three
				// parts and "A|" gives one, and both are skipped by the length check.
				string[] parts = text.Split(new char[1] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length != 2)
				{
					continue;
				}
				string menuName = parts[0].Trim();
				string key = parts[1].Trim();
				_x_x_x__xx__xxx___x_xx__ menu;
				try
				{
					// Name resolution signals an unknown menu by throwing. The line is then logged
					// with the name and skipped, so one bad entry does not stop the rest of the
					// file.
					menu = ___x__x___x_x___xx_xx__x(menuName);
				}
				catch (Exception)
				{
					_xx___x____x_xx____x____.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_xx__xxxxxx__xxx_("/\u0003\n\u0010ô\u00ADæþÃÍÙÙÙå¥½ª\u0094\u009CÏ\u0094\u0094khztF\u0006\u000FuR)&37\u0004G\u0015E\u0001£îþýì\u0086ÃÛÏâ¬¨¾\u00AD\u0091ÂÓ©i``gwKK\u0013S/8:\"}\u0006\u0002\u001C\u001Dééé»", "z'Ií73¦"), new object[1] { menuName }));
					continue;
				}
				// A key text that the parser cannot turn into a binding gives null and the line is
				// skipped silently. The read-only method below logs this case instead.
				IInputBinding inputBinding = _x__x__xx_x__x_x_x_____(key);
				if (inputBinding == null)
				{
					continue;
				}
				___xx_xx______xx_xx_x_x_ keyBinding = inputBinding as ___xx_xx______xx_xx_x_x_;
				if (keyBinding != null)
				{
					// Key bindings for menus of these two types are also recorded in their own
					// lists as key and modifier pairs. Duplicates are kept.
					if (menu is __xxx_x______x__x__xxxx_)
					{
						___xxx_x____xx_xx_x_x_.Add(new KeyValuePair<KeyboardKey, KeyboardKeyModifiers>(keyBinding.__xxx__x_xx_xx_______, keyBinding._xxx___x____xx_x_x___x__));
					}
					else if (menu is ___x_xxxx__x___xx_____xx)
					{
						__xxx__xx_xxxxx_x_____xx.Add(new KeyValuePair<KeyboardKey, KeyboardKeyModifiers>(keyBinding.__xxx__x_xx_xx_______, keyBinding._xxx___x____xx_x_x___x__));
					}
					// Builds a two-level lookup from key to modifiers to menus. Example: two lines
					// binding different menus to the same key with the same modifiers leave both
					// menus in one list.
					if (!____xx_xx__xxx___xx_xxx_.ContainsKey(keyBinding.__xxx__x_xx_xx_______))
					{
						____xx_xx__xxx___xx_xxx_.Add(keyBinding.__xxx__x_xx_xx_______, new Dictionary<KeyboardKeyModifiers, List<_x_x_x__xx__xxx___x_xx__>>());
					}
					if (!____xx_xx__xxx___xx_xxx_[keyBinding.__xxx__x_xx_xx_______].ContainsKey(keyBinding._xxx___x____xx_x_x___x__))
					{
						____xx_xx__xxx___xx_xxx_[keyBinding.__xxx__x_xx_xx_______].Add(keyBinding._xxx___x____xx_x_x___x__, new List<_x_x_x__xx__xxx___x_xx__>());
					}
					____xx_xx__xxx___xx_xxx_[keyBinding.__xxx__x_xx_xx_______][keyBinding._xxx___x____xx_x_x___x__].Add(menu);
				}
				// Any binding, key or not, is attached to the resolved menu, which is what the
				// writer later iterates.
				menu.__x_x____x___x___xx_x_x_.Add(inputBinding);
			}
		}

		/// <summary>
		/// Parses a shortcut file into a menu-to-binding map without touching shared state, using
		/// the same line rules as the loader. A missing file gives an empty dictionary. A menu
		/// named on two valid lines makes Add throw.
		/// </summary>
		public static Dictionary<_x_x_x__xx__xxx___x_xx__, IInputBinding> ___xx__x___x_x__xx_xx_x_(string path)
		{
			Dictionary<_x_x_x__xx__xxx___x_xx__, IInputBinding> dictionary = new Dictionary<_x_x_x__xx__xxx___x_xx__, IInputBinding>();
			if (File.Exists(path))
			{
				string[] array = File.ReadAllLines(path);
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = array[i].Trim();
				}
				foreach (string text in array)
				{
					if (text.StartsWith(_x___x_xx__xxxxxx__xxx_("\u0089", "Ikg\u008EEü\u0017\u008Eî_aIJd")))
					{
						continue;
					}
					string[] parts = text.Split(new char[1] { '|' }, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length != 2)
					{
						continue;
					}
					string menuName = parts[0].Trim();
					string key = parts[1].Trim();
					_x_x_x__xx__xxx___x_xx__ menu;
					try
					{
						menu = ___x__x___x_x___xx_xx__x(menuName);
					}
					catch (Exception)
					{
						_xx___x____x_xx____x____.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_xx__xxxxxx__xxx_("/\u0003\n\u0010ô\u00ADæþÃÍÙÙÙå¥½ª\u0094\u009CÏ\u0094\u0094khztF\u0006\u000FuR)&37\u0004G\u0015E\u0001£îþýì\u0086ÃÛÏâ¬¨¾\u00AD\u0091ÂÓ©i``gwKK\u0013S/8:\"}\u0006\u0002\u001C\u001Dééé»", "S©§Åk\u0082´\u0088Öþ"), new object[1] { menuName }));
						continue;
					}
					IInputBinding inputBinding = _x__x__xx_x__x_x_x_____(key);
					if (inputBinding == null)
					{
						// Unlike the loader, an unparsable key is logged with the menu name before
						// the line is skipped.
						_xx___x____x_xx____x____.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_xx__xxxxxx__xxx_("vH3'=v/\u0001\n\u0016\u0010îà®üòÓßÅ\u0098Ý¯£°²\u008C\u008EÞ×·h}ao\u0002KYYZ,\"4z\u001AX\u0012V\u0014÷«üìÌË\u0080\u0095ï¨£¡¨¶\u0088\u008AÔ\u0092mzdl?DDZ_+'7y", "_\u0095¡\u009CdU{"), new object[1] { menuName }));
					}
					else
					{
						dictionary.Add(menu, inputBinding);
					}
				}
			}
			return dictionary;
		}
	}
}
