/*
 * Builds menus from lists of entries and keeps static registries of graphics objects and handlers,
 * which are found by reflection and then looked up by name or type. The menu builder filters the
 * entries and turns each remaining one into menu items through another helper. It then drops
 * redundant separators and, when a static flag is set, styles each item before adding it. The two
 * reflection scanners fill the registries that the lookup methods read, so they must run before
 * any lookup. The XML loader reads one embedded resource and assigns many static fields, each from
 * one selected node passed through the same converter.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Collections.Generic;

using Xwt;

using WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public partial class _xxx__x_xx__x_x_x__xx_x_
	{
		/// <summary>
		/// Fills menu in two passes: first it collects the items of every entry that passes three
		/// filters, then it copies them into the menu, dropping separators at either end and runs
		/// of adjacent separators. parentEntry and isSubMenu only choose the styling of items that
		/// carry a submenu, and clearExisting false appends to whatever the menu already holds.
		/// </summary>
		public static void _xx__x_x_xx_x__xx_xxxx__ (__x_x___xxxxx__x__xx_x parentEntry, Menu menu, IEnumerable<__x_x___xxxxx__x__xx_x> entries, __x_xx__xx__xxxx_x_x__xx graphics, bool isSubMenu, bool clearExisting = true)
		{
			// Items are gathered first so that the separator pass can see the whole list,
			// including the last index and the previous item.
			List<MenuItem> listOfItems = new List<MenuItem> ();
			// One context is built per call and shared by every entry's check in the third filter.
			____x____xx____x_x_xxx_x context = new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_._xx_x___x__xx__x_xxx__x_);
			
			foreach (__x_x___xxxxx__x__xx_x entry in entries) {

				// First filter: an entry is skipped only when entries is that particular static
				// collection (a reference comparison), the static flag is set, the entry has the
				// object, and the predicate accepts that object's name field. For any other
				// collection this filter passes everything.
				if (!(entries == ____x_x_x__xxxx_x___xx && ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__x__x_x____x__xx_x__xx && entry._xxx_xx_xx_xx_x_xxxxx___ != null && ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_____xx___xx_x_x__(entry._xxx_xx_xx_xx_x_xxxxx___.__x_xxx__xxx______xxx_xx)))
				{
					// Second filter: only entries of that one kind are checked, and only when they
					// have the object; that object's check is given graphics.
					if (entry._x_xx_x_x_x__xx_xxx__x_x != ___xx____x____x_x__x__x_.__xxx__xx__x_xxx____xx_ || entry.___xx_xx_x_x___xxx_xx__ == null || entry.___xx_xx_x_x___xxx_xx__._x_x_x_xx_xx_x__x_xx_x__(graphics))
					{
						// Third filter: entries whose kind is not None pass directly, and None
						// entries pass only if their object's check accepts the shared context.
						if (entry._x_xx_x_x_x__xx_xxx__x_x != ___xx____x____x_x__x__x_.None || entry._xxx_xx_xx_xx_x_xxxxx___._xx_x_xxxx__x__x___x_xxx(context))
						{
							// One entry may produce several items, and all of them are appended in
							// order.
							List<MenuItem> items = __x__xx_xx__x__xx__x_x_ (graphics, entry);
							listOfItems.AddRange(items);
						}
					}
				}
			}
			
			// Clearing runs only after every item is built, so an exception thrown while building
			// leaves the menu unchanged.
			if (clearExisting)
			{
				menu.Items.Clear ();
			}
			
			for (int i=0; i<listOfItems.Count; i++)
			{
				MenuItem item = listOfItems [i];
				// A separator is kept only when it is not first, not last and not directly after
				// another separator in the collected list; the i <= 0 term never holds here
				// because i != 0 is already required. Example: Sep, A, Sep, Sep, B, Sep yields A,
				// Sep, B, because index 0 and index 5 are at the ends and index 3 follows index 2.
				// Positions are counted in the collected list, so with clearExisting false a
				// leading separator is still dropped even after existing items.
				if (!(item is SeparatorMenuItem) || (i != 0 && i != listOfItems.Count - 1 && (i <= 0 || !(listOfItems[i-1] is SeparatorMenuItem))))
				{
					// When the static flag is set, each kept item gets one of four stylings:
					// submenu items are chosen first, then separators, then plain items.
					if (___xx__xx__xx___xxx_x_x._x_x_xxxxx__x__xxxxx_x_x)
					{
						if (item.SubMenu != null)
						{
							// A submenu item gets the nested styling when a parentEntry is given
							// or isSubMenu is true, and the top-level styling otherwise.
							if (parentEntry != null || isSubMenu)
							{
								___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x__xx__x_x__x__x___(item.SubMenu, __x__xxx_xxx_xx_x__x__ ("¤\u0086\u009C\u009E±kowJUEcPR6\u0003%=2", "¬0\u0014ï¨\u000E¬Bn["));
							} else
							{
								___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x__xx__x_x__x__x___(item.SubMenu, __x__xxx_xxx_xx_x__x__ ("\u0005)==\u0010\u000B\u000F\u0017-ï÷ÃðòÖãÅÝÒ", "»@fÞL&"));
							}
						} else if (item is SeparatorMenuItem)
						{
							___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x_x___x_xxx_xx_x_x_xxx_(item as SeparatorMenuItem, __x__xxx_xxx_xx_x__x__ ("èÒÈª\u0085\u00A0²¸©\u008E\u009C\u008CRm\u007FwoE_]K", "Ùâ¼3\u00AD\u0096áÛØ\u001Aëæ'"));
						} else
						{
							___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x_x___x_xxx_xx_x_x_xxx_(item, __x__xxx_xxx_xx_x__x__ ("8âøúÕðÂÈùÞ¬¼\u0099£»\u0088", "=\u0081On0OÍ(ýq\u0081äzç"));
						}
					}

					// Filtering and styling never change the order of the items.
					menu.Items.Add(item);
				}
			}
		}
		
		/// <summary>
		/// Returns the graphics object that the first scanner registered under graphicsName, and
		/// throws a plain Exception whose message includes the name when none is registered.
		/// </summary>
		public static _______xxxx____x_xxx____ __x________xxx_x____x__x (string graphicsName)
		{
			if (!_xx_x_xxxx__x_xxxx_xxx_x.ContainsKey (graphicsName))
			{
				throw new Exception (__x__xxx_xxx_xx_x__x__ ("", ">\u000Cu£\u0014(") + graphicsName + __x__xxx_xxx_xx_x__x__ ("", "\tEf\u0007§N®¬\u00868Cø\u001Eö"));
			}
			
			return _xx_x_xxxx__x_xxxx_xxx_x [graphicsName];
		}

		/// <summary>
		/// Looks up the key registered from graphics.GetType(), so T must be the exact concrete
		/// class, not a base class of it.
		/// </summary>
		public static T __x________xxx_x____x__x<T>() where T : _______xxxx____x_xxx____
		{
			return (T)_______x___x_x____xxx_x[typeof(T)];
		}

		/// <summary>
		/// Returns the handler that the second scanner registered under handlerName, and throws
		/// with the name in the message when it is missing.
		/// </summary>
		public static _x__xx___xxxx_xx_x_x____ __xx_x_xx____xxxx____xx_ (string handlerName)
		{
			if (!_x_xx_xx_x_____xx__x__xx.ContainsKey(handlerName))
			{
				throw new Exception (__x__xxx_xxx_xx_x__x__ ("ª\u008B\u009B\u0089Gd|mE_Z}]-.==-FO", "ªìvÙ<>»uRS") + handlerName + __x__xxx_xxx_xx_x__x__ ("", "\u001EÌ¹\u001B\u0081sá"));
			}
			
			return _x_xx_xx_x_____xx__x__xx [handlerName];
		}

		/// <summary>
		/// Scans only the assembly that defines the graphics base type, for classes derived from it
		/// directly or indirectly; IsSubclassOf excludes the base type itself. Each class that
		/// carries the attribute is created once, named from the attribute, and registered both by
		/// that name and by its runtime type. Classes without the attribute are ignored.
		/// </summary>
		static void __xxxxx_x____xx__x__xx_ ()
		{
			Type type = typeof(_______xxxx____x_xxx____);
			
			List<Type> types = new List<Type> ();
			Type[] allTypes = Assembly.GetAssembly(type).GetTypes();
			
			foreach (Type t in allTypes) {
				if (t.IsSubclassOf(type)) {
					types.Add (t);
				}
			}
			
			foreach (Type tt in types) {
				_x_xx_xxx____x__xxxx_xxxAttribute attri = (_x_xx_xxx____x__xxxx_xxxAttribute)Attribute.GetCustomAttribute (tt, typeof(_x_xx_xxx____x__xxxx_xxxAttribute));
				
				if (attri != null) {
					// GetConstructor with an empty type array finds the public parameterless
					// constructor; a type without one yields null here, and the Invoke call then
					// throws.
					_______xxxx____x_xxx____ graphics = tt.GetConstructor (new Type[0]).Invoke (new object[0]) as _______xxxx____x_xxx____;
					// The name is set from the attribute before registration, so each stored
					// object carries the key it is found under.
					graphics.__x_xxx__xxx______xxx_xx = attri._xxxxx_x_xx__x_x_____xx_;
					_xx_x_xxxx__x_xxxx_xxx_x.Add (attri._xxxxx_x_xx__x_x_____xx_, graphics);
					_______x___x_x____xxx_x.Add(graphics.GetType(), graphics);
				}
			}
		}

		/// <summary>
		/// Runs the same scan for handler types in their base type's assembly, but registers each
		/// attributed handler only under the attribute's key, not by type.
		/// </summary>
		static void _xx__x_xx_x_x_xx_xx_x_xx ()
		{
			Type type = typeof(_x__xx___xxxx_xx_x_x____);
			
			List<Type> types = new List<Type> ();
			Type[] allTypes = Assembly.GetAssembly(type).GetTypes();
			
			foreach (Type t in allTypes) {
				if (t.IsSubclassOf(type)) {
					types.Add (t);
				}
			}
			
			foreach (Type tt in types) {
				_xx___xxx_x____x_xxx__xxAttribute attri = (_xx___xxx_x____x_xxx__xxAttribute)Attribute.GetCustomAttribute (tt, typeof(_xx___xxx_x____x_xxx__xxAttribute));

				if (attri != null) {
					_x__xx___xxxx_xx_x_x____ handler = tt.GetConstructor (new Type[0]).Invoke (new object[0]) as _x__xx___xxxx_xx_x_x____;
					_x_xx_xx_x_____xx__x__xx.Add (attri._x_xxxx_____x_xx___xxxxx, handler);
				}
			}
		}

		/// <summary>
		/// Loads the embedded resource named by the decoded string, parses it as XML, and assigns
		/// each static field below from one node selected by a decoded path.
		/// </summary>
		static void _x_xxx_x__xx_x__x_xxxxxx ()
		{
			string configContent = "";
			
			// GetManifestResourceStream returns null when no resource has that name, and the
			// StreamReader constructor then throws ArgumentNullException.
			using (Stream stream = Assembly.GetAssembly(typeof(_xxx__x_xx__x_x_x__xx_x_)).
				GetManifestResourceStream(__x__xxx_xxx_xx_x__x__("", "")))
			{
				using (StreamReader reader = new StreamReader (stream))
				{
					configContent = reader.ReadToEnd ();
				}
			}

			XmlDocument doc = new XmlDocument();
			// LoadXml throws XmlException on malformed content, which leaves every field below
			// unassigned by this call.
			doc.LoadXml(configContent);

			// SelectSingleNode returns the first matching node, or null when nothing matches, and
			// every result goes through the same converter.
			_xxx__xx___xxx__x___x__ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("°ëÈÚÎí\u0084±¾°", "éMK\u001Dý.\u000B9ë1_\u008F")));
			____xxx_x____xxxxxx_xx_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "Ô©Pê\u009E²\u009Bû")));
			__xx__xxx___x_x__x____xx = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "\u008E9-\u009C¼iè!")));
			_xxxxxx__xxxx___xxx_xxx_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "")));
			__xxxx_xxxx_______xxx_x_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "JÖÐ³\u0016À7")));
			_xxxxxxx_____x______xxxx = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "")));
			__x_x__x__x____x_x_xx_x = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "4¶¡&!\u0006»ò")));
			__x___x__xx_x______x_xx_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "")));
			___x_x__xxxxxx__xx____x_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "Áã\u009DÚöüÚ@¾¡räúe")));
			_x____x_xxxx__x_x____ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("ÿ\u009A»\u008B\u0099ÜªfoSxpQIKN", "")));
			_x_x__xxx______x__xxxx_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("å\u009C½±\u0093Â¶\u0089bc\u007F[pHYQC6", "e§0\u008Db")));
			_xx_x__x__xxx______x___ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "¿¨¸úNôø")));
			_xxx_x_x_x_xx__xx_xx_xx = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("\rdUYKj\u00186\"\u0015-\u0001\u0002\u000FýÈý÷ÔÂÖÁ", "ÒÈ\u008E÷")));
			_x_x_x_xxxx___xxx_____ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "")));
			__x_x__x_xx_x___x_x_xx_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("Û¶fdd7QIYQH\u0016 $;;&\u0003\u001D\u000Eäðû", "\u008Fo§NÂÒ´\u0086V")));
			_x_x_xx_x__xx_____xxxx_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "\u0001Sï^K1¯\u0018³")));
			_xx_x__xxxxx__x__xxxxxx = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("j\u000164\u0014G!\u0019\táøßüÎÓÇÚÒ", "")));
			// This field is the collection that the menu builder's first filter compares by
			// reference, so only menus built from it are subject to that filter.
			____x_x_x__xxxx_x___xx = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("\u007F\u001A;\u000B\u0019\\.éçúñõÐèÝ×´¢¶¡", "ÄsÖAYÙ7}âÉ")));
			_x__x__xx_x_xxx__xx_x___ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "y0\u0013%í\tb")));
			___x_x_xxxxx____x_xxxx__ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("©Àñõ×\u0086äßÑ°«»®¨\u008B\u0080\u0098", "¾\u0003¬\u0018¾Él,Y±\u009A/Á")));
			_xx__x_xxx___xxx__x_x_xx = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "N\u000Bh_\n»s$Dn\u009Dp<\u0015¦Î")));
			_xxxx_xxx__x_x_xxx_xx_xx = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("h\u000302\u0016E3\n\u001EïãÝÿ", "¿OeÒW")));
			__x_x_____x___xx_x__x___ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("Û¶fdd7SOC_x-'$2&\u0011", "$y<\u001BV°ðPÖ¬\u009D\u0017")));
			_xx_____xx_xx__x_x_____x = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "X\u0094/\u0093¸s¬ô")));
			_____x_xxx__x___x_xxx___ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("ù\u0090\u0081\u0085\u0087ÖMaa}I][Wz/):0$\u0017", ".\u0002o7ç]\u0010")));
			_x___x__xx_x____x__x___x = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "nî\u001E#ï\u008FúÖ")));
			____x_x__x_xx = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("VÍâàà³ðÏÝÝÜ²¤»µ¡\u0086\u009E\u0083\u009B~y", "í2O\n\u0091êã\u0083þm")));
			_xxxx__x__xx__x___x___xx = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "kFö«5¯7\u0095\u0086²¤")));
			______x____xx_xx_x_xx_x_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "O<þ\u0089DÛDK\u0001I$f")));
			__xxx__xx_xx_x_x___x___ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "¡Í°rië\u00AD")));
			_xx__x__xx__x__xxx_x____ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("\rdUYKj\u0005=8\u000E\u0010;\u0017\u001FÐäýõÂÆÜ", "i¡ç/")));
			____x___x_xx___x_x______ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("Ê¡\u0096\u0094w&BrnJ^G{\"<&93\u0017", "é;¿\u0001¦¨¶\u009F")));
			_x_xx_xxxxx_x_xxx_xxxx_x = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "")));
			__xx____xx_xxx______xx_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("Û¶fdd7MC][I6\r1#;7\r\u001D\u001DäÉìâôËÅÁ", "\u0005CÇäh~xHUf")));
			________xx_x_x__xxxx__ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("é\u0080±µ\u0097Æ£\u0092\u009Ftn|ZA]YXP6", "\u0086íïb¹\u009Aoq")));
			_x__xx__xxx___xxxx_xxxxx = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("X3àâæµõÉÍÚØ\u0087¤¼\u00AD\u0085\u009F\u009A", "")));
			__xx__x_x__xx________x__ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("F=\u0012\u0010ð£ÖìÄÆÛõÒª¿·¡\u0094", "àÏ\u0016¢\"å#")));
			___xxx_x______x_x__x___ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("{\u0016\u0007\u0007\u0005X;óéýîàËÛßÒª¸", "=sÚÈV{9ö_^\u0002\u0090")));
			_xx___xxxxxx__x_xx_x = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("o\n+;)L>\u0018\u0015\u001AêäúþãÊÄÞÑ«¿", "\u0012XfoD>")));
			_x_x__x__xx__x__xx_xx__ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("ö\u00AD\u0082\u0080\u0080ÓB~~unHZPO\u0006.8,0\u00149\u001B\u0014îëñå", "")));
			_x_x___x__xx_x_x_x_xx_x_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "i+ìâ¢\u0013\u008E")));
			___x_x_xx__xxx__xx_x_x__ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "`Cé\u0016Ý:$Z")));
			_____x____x_x___xx_____ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", ">®\u0017£\u0095òðJ")));
			__x______x_xxx_xx___x__ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "")));
			_x_x_x_x_xxxxxx__x___x_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("[6ççå¸ÊÀÔÇô®¼ª¥\u0089\u008B\u0084\u009E\u009B`z", "ç\u00064RöA\u0083«?ÓÆa®E")));
			_____x_xx___x_xxxx_xx__ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("", "£@M-\u00AD")));
			__x_x_x__x__xxxx_xx___x_ = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("$_|NR\u0001a]!&4\u000C7\u0003\0\u0011:áýùøðÖ", "¸Ê(_®Ys\u0092E")));
			__xxx__xxx_xxx__x__x_x = ___x_xx_x____x__x__x___x(doc.SelectSingleNode(__x__xxx_xxx_xx_x__x__("+FwwU\u0008ePE!%0*;$\u0004\u001A\u001Fëç÷ÖýÑÅÜÔ²", "")));
		}
	}
}
