/*
 * Builds desktop menus and keeps registries of action and command objects found by reflection. The
 * menu builder filters a sequence of item descriptors and expands each survivor into Xwt menu
 * items through a helper. It then optionally clears the target menu and adds the items, dropping
 * separators that would be first, last or directly after another separator; under a dark theme
 * each item is styled through a platform call before it is added. The two registration methods
 * scan one assembly, create every attributed subclass of a base type and store it in dictionaries
 * that the lookup methods read. A loader parses an embedded XML resource and fills many static
 * fields, one of which the builder compares against by reference.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Resources;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public partial class MainMenu
	{
		/// <summary>
		/// Fills menu from items; parentItem may be null, and it or isSubMenu decides which style
		/// string submenus get under a dark theme. With clearMenu false the new items are appended
		/// after whatever the menu already holds.
		/// </summary>
		public static void _xx_xxxx_xx_____xxx_xx_ (__x___xx___x__x_xxxxx___ parentItem, Xwt.Menu menu,
			IEnumerable<__x___xx___x__x_xxxxx___> items, DesktopMainWindow context,
			bool isSubMenu,  bool clearMenu = true)
		{
			if (parentItem != null)
			{
				// When the parent item's field matches either of two strings, the CurrentBrain
				// getter is evaluated and its value discarded, so only the getter's own effect
				// takes place.
				if (parentItem.__x__x___x____xx__x___x_ == __xx_x______xx__xx__x_xx("TvCR]PX\u0017\">-8\u000E\u0019", "¥\u008CmrÁ>@\tðÅ²") || parentItem.__x__x___x____xx__x___x_ == __xx_x______xx__xx__x_xx("", "Úxîñéà\u0095Ö\u0004ûV\u0088t"))
				{
					_ = DesktopMainWindow.CurrentBrain;
				}
			}

			// All expanded items are gathered first so the separator pass below can inspect
			// neighbours in one complete list.
			List<Xwt.MenuItem> menuItems = new List<Xwt.MenuItem>();

			// One filter is built from the MainMenu value and reused for every IsEnabled check in
			// the loop.
			___________x_xxxxx_xx_x filter = new ___________x_xxxxx_xx_x (__xxxxxxxx__xx___xx_____.MainMenu);
			foreach (__x___xx___x__x_xxxxx___ item in items)
			{
				//avoid double fixed links
				if (items == __x_x___xx__xx_xxxxx__xx && _x_xx__xx__x_xxx___x_xx_.Settings.___x____x____xxxxx___xx_ == true)
				{
					// This skip applies only when items is the very same object as the list loaded
					// into __x_x___xx__xx_xxxxx__xx, not an equal copy; an item whose action name
					// passes the settings check is then left out.
					if (item.__x___x____x_x____xx_xx_ != null)
					{
						if (_x_xx__xx__x_xxx___x_xx_.Settings.__x_x_x_xx___x___x_x__xx(item.__x___x____x_x____xx_xx_._x__xx_____x_____xx_x_x) == true)
							continue;
					}
				}

				// An item passes when its kind differs from that enum value, when it has no
				// condition object, or when the condition returns true for context.
				if (item.__x_xxx__x_x_x___xx_x != ____x_x__x___x___xx__x__.__xxxx______x__x_xxx_x__ || item.__xx__x_x__x_xxxx__x__x_ == null || item.__xx__x_x__x_xxxx__x__x_.___xxxx____xx__x__x_xxx(context) == true)
				{
					// Only items of kind 0 must also have an action that is enabled under the menu
					// filter; any other kind skips that check.
					if (item.__x_xxx__x_x_x___xx_x != 0 || item.__x___x____x_x____xx_xx_.IsEnabled(filter) == true)
					{
						// One descriptor can expand into several menu items, all appended in
						// order.
						List<Xwt.MenuItem> itemMenuItems = ___x_xxx_xx_xxxxx___xxx_(context, item);
						menuItems.AddRange(itemMenuItems);
					}
				}
			}

			// Clearing happens only after filtering and expansion, so the old items stay in place
			// until the new list is ready.
			if (clearMenu == true)
				menu.Items.Clear();

			for (int index = 0; index < menuItems.Count; index++)
			{
				Xwt.MenuItem menuItem = menuItems[index];
				// A separator is kept only if it is neither first nor last and the raw list entry
				// before it is not a separator; for example [Sep, A, Sep, Sep, B, Sep] yields A,
				// Sep, B. The check reads the built list, not the menu, so with clearMenu false a
				// separator can still follow an existing one.
				if (menuItem as Xwt.SeparatorMenuItem == null || (index != 0 && index != menuItems.Count - 1 && (index <= 0 || (menuItems[index - 1]) as Xwt.SeparatorMenuItem == null))) //avoid two separators back to back
				{
					if (_x_xx__xx__x_xxx___x_xx_.IsDarkTheme == true)
					{
						// Items with a submenu are styled through the submenu; the first string is
						// used for nested menus, the second for a top-level one.
						if (menuItem.SubMenu != null)
						{
							if (parentItem != null || isSubMenu == true)
								_x_xx__xx__x_xxx___x_xx_.Platform.__xx__x_xxx_xx_x__xxx_x_(menuItem.SubMenu, __xx_x______xx__xx__x_xx("8âøúÕðÂÈçÎ\u00A0\u0084µ¹«¬\u0098\u0096\u0097", "\u0092%´\u0010Ë&R¬pÐ<\u001B¤½"));
							else
								_x_xx__xx__x_xxx___x_xx_.Platform.__xx__x_xxx_xx_x__xxx_x_(menuItem.SubMenu, __xx_x______xx__xx__x_xx("ÇëãóÒÉÉÑï\u00AD¹\u009D²°\u0090¥\u0087\u009Fo", "ow!{ÛÓp´þ)d"));
						}
						else if (menuItem as Xwt.SeparatorMenuItem != null)
							_x_xx__xx__x_xxx___x_xx_.Platform.___x___x_x_xx____xx__(menuItem as Xwt.SeparatorMenuItem, __xx_x______xx__xx__x_xx("", ""));
						else
							_x_xx__xx__x_xxx___x_xx_.Platform.___x___x_x_xx____xx__(menuItem, __xx_x______xx__xx__x_xx("CogwnEU]r##!\u0012\u0016\u000C\u001D", "\t>YfË*¯"));
					}

					// Items are added in list order, which is the order of the descriptors.
					menu.Items.Add(menuItem);
				}
			}
		}


		/// <summary>
		/// Returns the registered action for a name; an unknown name throws an Exception whose
		/// message includes the name.
		/// </summary>
		public static _____xx_xx_x__x_x__xx.____xx___x__x__xxxxxxx__ Get(string actionName)
		{
			if (____x__xx_xx__x_xxxxx_xx.ContainsKey(actionName) == false)
			{
				throw new Exception(__xx_x______xx__xx__x_xx("", "") + actionName + __xx_x______xx__xx__x_xx("-6sK_\u0012_/2 1", "\u0015ÈFêö¯T\u008Bp'"));
			}

			return ____x__xx_xx__x_xxxxx_xx[actionName];
		}


		/// <summary>
		/// Looks up by the exact runtime type used as the key at registration, so T must be the
		/// concrete registered class, not a base type; there is no presence check here.
		/// </summary>
		public static T Get<T>() where T : _____xx_xx_x__x_x__xx.____xx___x__x__xxxxxxx__
		{
			return (T)__x_xx______xxx__x___x[typeof(T)];
		}


		/// <summary>
		/// Command counterpart of Get: an unknown command name throws an Exception that includes
		/// the name.
		/// </summary>
		public static ____xx_x_xx_xxx__xx_xx _xxxxx_x_x_xxx_____xxxx_(string commandName)
		{
			if (___xx_x____xxx__x__xx__x.ContainsKey(commandName) == false)
			{
				throw new Exception(__xx_x______xx__xx__x_xx("", "\u008CåôBMÅg\u009Ejü") + commandName + __xx_x______xx__xx__x_xx("", ""));
			}

			return ___xx_x____xxx__x__xx__x[commandName];
		}


		/// <summary>
		/// Registers actions: every subclass of the action base type in that type's own assembly
		/// that carries the attribute is instantiated once. Subclasses without the attribute are
		/// ignored. The base type itself is excluded, because IsSubclassOf is false for a type
		/// compared with itself.
		/// </summary>
		static void _xx_x_x_x___x_xxx______x ()
		{
			Type baseType = typeof (_____xx_xx_x__x_x__xx.____xx___x__x__xxxxxxx__);
			List<Type> types = new List<Type> ();
			foreach (Type type in Assembly.GetAssembly(baseType).GetTypes())
			{
				if (type.IsSubclassOf(baseType) == true)
					types.Add (type);
			}

			foreach (Type type in types)
			{
				_xx__xxx______x_____x_xxAttribute attribute = (_xx__xxx______x_____x_xxAttribute) Attribute.GetCustomAttribute(type, typeof(_xx__xxx______x_____x_xxAttribute));
				if (attribute != null)
				{
					// GetConstructor with an empty type array finds only a public parameterless
					// constructor, so each attributed subclass needs one.
					_____xx_xx_x__x_x__xx.____xx___x__x__xxxxxxx__ action = type.GetConstructor(new Type[] {}).Invoke(new object[] {}) as _____xx_xx_x__x_x__xx.____xx___x__x__xxxxxxx__;
					// The instance gets its own registry name, which the menu builder later passes
					// to the settings check for skipping links.
					action._x__xx_____x_____xx_x_x = attribute._xx___xxx____x_x___x_x_x;
					// The same instance goes into both registries, so Get(name) and Get<T>()
					// return one shared object.
					____x__xx_xx__x_xxxxx_xx.Add(attribute._xx___xxx____x_x___x_x_x, action);
					__x_xx______xxx__x___x.Add(action.GetType(), action);
				}
			}
		}


		/// <summary>
		/// Registers commands the same way, keyed by the attribute's name; unlike actions, the name
		/// is not stored on the instance and there is no by-type registry.
		/// </summary>
		static void ___x____xx______xxx____x ()
		{
			Type baseType = typeof (____xx_x_xx_xxx__xx_xx);
			List<Type> types = new List<Type> ();
			foreach (Type type in Assembly.GetAssembly(baseType).GetTypes())
			{
				if (type.IsSubclassOf(baseType) == true)
					types.Add (type);
			}

			foreach (Type type in types)
			{
				_____xxxx___x_x____x_xx_Attribute attribute = (_____xxxx___x_x____x_xx_Attribute) Attribute.GetCustomAttribute(type, typeof(_____xxxx___x_x____x_xx_Attribute));
				if (attribute != null)
				{
					____xx_x_xx_xxx__xx_xx command = type.GetConstructor(new Type[] {}).Invoke(new object[] {}) as ____xx_x_xx_xxx__xx_xx;
					___xx_x____xxx__x__xx__x.Add(attribute.___xxxxxxx_xxxxxxxx_xx_x, command);
				}
			}
		}


		/// <summary>
		/// Reads the embedded XML resource into memory, parses it, and assigns each static field
		/// from a single node selected in the document.
		/// </summary>
		static void _xxxx______xxxxx_x_xx_ ()
		{
			string xml = "";

			// If the resource is not found, GetManifestResourceStream returns null and the
			// StreamReader constructor throws ArgumentNullException.
			using (Stream stream = Assembly.GetAssembly(typeof(MainMenu)).GetManifestResourceStream(__xx_x______xx__xx__x_xx("", "")))
			{
				using (StreamReader reader = new StreamReader(stream))
				{
					xml = reader.ReadToEnd();
				}
			}

			XmlDocument document = new XmlDocument();
			// LoadXml throws XmlException on malformed text, leaving every field below unassigned.
			document.LoadXml(xml);

			// Each field is built by the same helper from one selected node; SelectSingleNode
			// returns null when nothing matches, and the result then depends on how the helper
			// handles null.
			_xxx_xx_x__xxxxx____xxxx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "")));
			_x_xxxx__xx_x__xxx_xx__x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "")));
			_x____x___x_x_xxxxx_x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", ":)xy'ÉÖ¡\u0090¾1N")));
			___x_x___x_xx__x_xx___x_ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("!XyM_\u001EtZ 9\u0007>\u0003\u001B\u0013\u001F*êãÿøÀÚ", "¾é\u009FÅ!m'@l\u0095ãQ\u0014\r0")));
			__xx_x_____xx_x_x___x_xx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("\u00A0ÛøÊÞ\u009Dê¥¦¼¶´·\u0085\u009E\u0094bf|", "5ÄÙ»# â¥ÌåN")));
			_x_xxx_x__xx___x_xxxxxx_ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "W\u0093WQ\u008C")));
			__x____x_xx_xxx__xxxxx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("Ã¾\u009Fl|?E{D@_C\u0002'\"&<\u0007\u001F&\u0016ïëìôî", "\u0013fúxúB")));
			__xxx_x_x__xxxx_______xx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("¡ØùÍß\u009EëÚª¨·¯\u00A0\u009B\u0091\u009E\u0090Rb{w@HB", "¥\u009E\u0092·uøÁ<©")));
			__xxx_xxxxxxx___x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "")));
			__xxx_x_xx__xx__x_xx_x_ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("M$\u0015\u0019\u000BªÜ÷üâÇÁÂØ¼¿", "TIÕîb\u000Etçµg\u009B\u00A0D?")));
			_x__x___xxx_x___xx_x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "")));
			__x__xx__xx_x________x_x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("X3àâæµñÄÊÎþ«¥¦¼\u0098\u0093", "/\u0085hZ³&")));
			_x_xx_xxx_____xxx__ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "·»\u007FoÊ9Ìí\u0094")));
			_x_x___xx_____xxx_x__x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "")));
			_xxx_____xx__x______x_ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("\u0095\u008C\u00AD¡£òª\u0084\u0086\u009Cr\\fbqAh]W4\"6!", "")));
			__x_x_xxxxx__xxxxxx_x__x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "d~}ÈÈçÀg")));
			_x____x_____x__xxx_xx__x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "p×}Ç(\u0005A")));
			// This field is the list the menu builder compares items with by reference when it
			// decides whether to skip fixed links.
			__x_x___xx__xx_xxxxx__xx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "éùýÇàt\u0090î\u000C½¾")));
			_x__xx_x_xxx__xxxxx_x__x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("t/\u000C\u001E\u0002QÑäüïÆÀÛ÷Þ°¢½·\u0093", "")));
			_x_xxxxx_x_xxxxx_xxx_x_x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("ù\u0090\u0081\u0085\u0087ÖU``czL_{Z/)", "o\u009C\u0086Dw")));
			_xxx_xxxxx___x__xxx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "ZE\u0006pÎ;·")));
			___x_xxxxxx_xxxxxx___x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx(" [xJ^\u001D{2&';\u0015\u0007", "Àn^\u0081è¬.\u0001øuù\u007F\u0003çQ©I")));
			_x_xx_xxxx_xx_xx_x_x_x_ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "")));
			____xxxx__x______x_xxx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "Ï\u00AD~Iø\u008AÍ\u009A")));
			_xx_x__xx__xxxxx_xx__xx_ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("§ÂóóÑ\u0084þÐ®¬\u009A¬¬\u0086©\u009E\u0096tbva", "¥ô¿.#\u0013\u009D\\|aå]ü")));
			__x_xx_x_xxxxx_xxxxxx_xx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "P_½«\u0019¤oæZ\u009D¢<½")));
			_xx___xx_x_x__xx_x__x_xx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("}\u0014\u0005\t\u001BZ/ææôûëÏÂÚø\u00AD§¤²¦\u0091", "")));
			_x_x_xx__x_x____xxx_xx_x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("®Åêøè\u008BêÆÍ¡¤¦¸¹\u008D\u009E²\u0097nskmh", "Ì\u0011ÇÛ\u001DÎ")));
			_x__xxxxx__x___x_xx_x_x_ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("g\u000233\u0011D;\u0017âèöÖóÍÞÔÀË", "")));
			____xxxx___x_xxxxxxx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("Ü·gge8WKN\\B\u0015' :?\u0005\u0019", "PÔ½\u0011:\u000EA%ì\t")));
			_x_xx_xxxxxxx__xx__x___x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("¦ÝòðÐ\u0083úÔ£§·\u0082¼\u0086¿\u009D\u0096mjnd", "´¡¶|\u001AïVþé4")));
			_xxxxxxx_xx_x___xx__xx__ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("\u0008cPR6e\u0003=/\t\u001F\0:áýùøðÖ", "µÃÁë¡¼Þ")));
			__xxxxx__xxxx_xx__x_x___ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "x3P\u001D")));
			_x_x_x_x_x____xx_x_x_xxx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("9PAEG\u0016\u0012\">:.\u0017.\u0010\u000C\u001AÔìúüÇèÓÃ×ª¢\u00A0", "Ê5j«N\u008A\u0013»+ôùQ")));
			___x____x_x__xx_xx_____x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("û\u0096\u0087\u0087\u0085Ø\u00ADclfxJhSCW*\" ", "")));
			________xx__xxx__x_x_x__ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("\u0014\u000F,>\"q1\r\u0011\u0016äËàøéÁÓÆ", "\u0004ê¾\u008Di¿ÇÎÆi¼")));
			_x____xxxxxxxx_xx___x_x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("â\u0099¾\u008C\u009Cß²\u0088cc`XMGDRF1", "\u0081cm{ûIb¾x×")));
			___x__xxx_x_xxxx_x_xx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("z\u0011\u0006\u0004\u0004W:ðèúïãÊÄÞÑ«¿", "S4\u00A0-|\t\u00AD=\u001DnçÍøÅÇBå")));
			__x_______x_x__xx_x____x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("à\u009B¸\u008A\u009EÝ\u00ADhejztJNsZ4.!;/", "À®A\u001FYk")));
			_xxx___xx____xx__xx_xxxx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "5\u0007Ê®\u001BØû*\u0089l»")));
			___x__x___x_xx_x____x = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "\u0018\u0006\u001Bz;R,N")));
			_xx_x_xxxxx_x__xx_xxx_xx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "")));
			_x__xx_xx__x___x__xxx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("s.\u000F\u001F\rPÔèõ÷ÎÐóØÓµ\u00AD°®¯\u0087\u009B\u0093\u008EQc|vCI]", "ç\u0090Û\u0008C%")));
			_x__x__x________xxx____ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "")));
			_xxx___x_xx__x__x__x_x_ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("\u0018s \"&u5\r\u0017\u00023ëÿ÷êôÈÁÙÞ¢¸", "ÞgÍ#rSº")));
			__x_____x__x_xx__xxx_x_ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("ÓIn|l\u000FiAAY0\u001E9=2\u0003,\u0017\u000Fëæþä", "[â\u0003»å\u009E")));
			_xxx_x_x_xx__x_______ = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("[6ççå¸ÊÄÎßß\u0095\u00A0ª»¸¥\u0088\u0086\u0090nf|", "6°ÄÈ\u0092¡²ú\u0002CÛG'Ø)h")));
			___x_xx__x_xxxxxxxx___xx = _xx_x_xxxxxx______x__(document.SelectSingleNode(__xx_x______xx__xx__x_xx("", "")));
		}
	}
}
