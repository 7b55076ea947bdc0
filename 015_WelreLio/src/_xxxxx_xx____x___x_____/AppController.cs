/*
 * Builds Xwt menus from lists of menu entries, keeps static registries of search and transform
 * providers found by reflection, and loads an embedded XML resource into a set of static fields.
 * The creation methods scan an assembly for attributed subclasses, construct each one and register
 * it under its attribute value; the lookup methods only read those registries, and the name
 * lookups throw when a name is unknown. The menu builder filters entries, expands each into menu
 * items, drops stray separators, styles every item for dark or light mode through the window
 * manager and adds it to the menu. One value filled by the XML loader is what the menu builder
 * compares the entry list against by reference before its skip check.
 */
using System;
using System.Collections.Generic;

using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____;

public partial class AppController
{
	/// <summary>
	/// Add the top - level menus to the menu
	/// </summary>
	public static void _x______x_xx_xx____x_xx( MenuEntry selected, Menu menu, IEnumerable<MenuEntry> entries, _xx_x___xxx__x_x_x_xx_x_ filter, bool inContext, bool clearMenu = true )
	{
		if( selected != null )
		{
			if( selected.Name == __xx__x__xx_xxx___x____x( "1\u0011æùàÿÅüÇÙÈ££¦", "..." ) || selected.Name == __xx__x__xx_xxx___x____x( "|.+:%8\0'\u001B\u0017ë", "@·)\u0019½¿=`" ) )
			{
				_ = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x;
			}
		}

		// Items are gathered into a flat list first, so the separator pass below can see each
		// item's neighbours and the list's ends before anything touches the menu.
		var menuItems = new List<MenuItem>();

		// One matcher is built per call and shared by every entry of the default kind at the check
		// below.
		var matcher = new _xx_xx___x_xxxxx_xx__x__( __x_x__x_xxxxx__x__xx_.__x_x_x___xx__xxxx______ );
		foreach( var entry in entries )
		{
			// This skip applies only when the caller passes the very object held in the field
			// assigned during the XML load (reference identity, not equal contents), the shared
			// flag is on, and the entry has a command that the shared check accepts; entries
			// without a command are never skipped here.
			if( ReferenceEquals( entries, ___xxxx_x_x_xx______x_xx ) && _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_xx_xxxxxxx___xxx__x_ && entry.Command != null && _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx__xx_x_xxx___x____x( entry.Command.__xx_x_x___x____xxx__x ) )
			{
				continue;
			}

			// An entry passes this gate when it is of any kind other than this one, has no
			// condition, or its condition accepts the filter; an entry of this kind whose
			// condition rejects the filter adds nothing.
			if( entry.Kind != MenuEntryKind._x_xxx____x_____xx__x || entry.Condition == null || entry.Condition._____xxx_x_x__xxxxxx_xxx( filter ) )
			{
				// Entries of the enum's default (zero) kind must also satisfy the matcher through
				// their command, otherwise they are left out.
				if( entry.Kind == default( MenuEntryKind ) && !entry.Command.__x___xxx_xx_xx__xx_xx_x( matcher ) )
				{
					continue;
				}

				// One entry may yield several items; they are appended in entry order, so the
				// final menu order follows the input order.
				var entryItems = _xxx__x____x_x__x_xx_x( filter, entry );
				menuItems.AddRange( entryItems );
			}
		}

		// add menuItems to menu items
		if( clearMenu )
		{
			// With clearMenu false the new items are appended after whatever the menu already
			// holds, which lets callers build one menu from several entry lists.
			menu.Items.Clear();
		}

		// A separator is dropped when it is first in the list, last in the list, or directly after
		// another separator in the list; for example, items A, separator, separator, B become A,
		// separator, B, and a separator before the first item is removed.
		for( var i = 0; i < menuItems.Count; i++ )
		{
			var item = menuItems[i];

			//
			// Don't add 2 single separators next to each other
			//
			if ((item is SeparatorMenuItem) && (i == 0 ||
											   i == menuItems.Count - 1 ||
											   (i > 0 &&
												(menuItems[i - 1] is SeparatorMenuItem))))
			{
				// Skip
			}
			else
			{
				// For an item with a submenu the submenu is styled rather than the item itself,
				// and the style argument depends on both the dark-mode setting and whether this is
				// a selection or context menu.
				if( item.SubMenu != null )
				{
					// A selected entry or a context menu picks the first pair of style arguments;
					// a top-level menu with no selection uses the second pair.
					if( selected != null || inContext )
					{
						_x_xxx____x___x__x_____x.WindowManager._x__xxx__x_xx____xxxxx__( item.SubMenu, _x_xxx____x___x__x_____x.IsDarkMode ? __xx__x__xx_xxx___x____x( "_PEV_", "..." ) : __xx__x__xx_xxx___x____x( "@EKD@_=8A", "Ád§¢i»É)¤1\u0093\u0083t" ) );
					}
					else
					{
						_x_xxx____x___x__x_____x.WindowManager._x__xxx__x_xx____xxxxx__( item.SubMenu, _x_xxx____x___x__x_____x.IsDarkMode ? __xx__x__xx_xxx___x____x( "|^4&\u00194\u0006\u000C$\u0018\u000EÈéýïèÜÊÛ", "\u0096º\rÙç\u0001" ) : __xx__x__xx_xxx___x____x( "QMLZM\r(*0\u0008\u000C\u001A<\u001D\u0011óÄàþÏ", "" ) );
					}
				}

				else if( item is SeparatorMenuItem )
				{
					// Separators and ordinary items go through the same styling call, each with
					// its own dark and light argument.
					_x_xxx____x___x__x_____x.WindowManager._xxxxx_xx_xx_____x____xx( item as SeparatorMenuItem, _x_xxx____x___x__x_____x.IsDarkMode ? __xx__x__xx_xxx___x____x( "/\u0013\u000BëÊáñùîÏßÍì£½µ©\u0083\u009D\u009F\u0085", "nÀ[àÈxq´" ) : __xx__x__xx_xxx___x____x( "___________-", "WÄxb\u007F¿Y/\u001E" ) );
				}

				else
				{
					_x_xxx____x___x__x_____x.WindowManager._xxxxx_xx_xx_____x____xx( item, _x_xxx____x___x__x_____x.IsDarkMode ? __xx__x__xx_xxx___x____x( "", "õá\u009DÇ\u0099Õ" ) : __xx__x__xx_xxx___x____x( "ò¬«»®¬\u0087\u008B\u0093°`bfSUMB", "å=ö¤¦>v" ) );
				}

				// Styling happens before the item is added, so it is already set when the item
				// appears in the menu.
				menu.Items.Add( item );
			}
		}
	}

	//
	// Returns the search provider with the given unique name
	//
	public static WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x __xx_x__xx__xxxx_xx_xxx_( string  name )
	{
		// Names are the attribute values registered during search-provider creation; an unknown
		// name raises a general Exception whose message includes the requested name, instead of
		// returning null.
		if( _xx______xxxx__xx____x_.ContainsKey(  name ) == false )
		{
			throw new Exception( __xx__x__xx_xxx___x____x( "ÛðËÀÕÕ¦éò", "\u0093\u0089¯Ë\u000Bl" ) +  name + __xx__x__xx_xxx___x____x( "", "Z<m×8i¢][à" ) );
		}

		return _xx______xxxx__xx____x_[  name ];
	}

	/// <summary>
	/// Providers are stored under their own concrete runtime type at creation, so T must be exactly
	/// that type; a base type does not match a stored key, and the cast assumes the stored object
	/// is a T.
	/// </summary>
	public static T __xx_x__xx__xxxx_xx_xxx_<T>() where T : WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x
	{
		return ( T ) _xx_xxx_____x_x__x[ typeof( T ) ];
	}

	//
	// Returns the transform provider with the given unique name
	//
	public static _x_____x_x__x_xx_xx_ ___xx_xx_xx__x__xx__xx(
												string  name
												)
	{
		// Works like the search-provider lookup but over the transform registry, which is keyed
		// only by name; transforms have no lookup by type.
		if( __x_x_x__xxx_x_xx____x__.ContainsKey(  name ) == false )
		{
			throw new Exception( __xx__x__xx_xxx___x____x( "cPR6\t>6+\u0003\u0015\03ãçôûû×\u008C\u0091", "èÕÍ¡\u0090VuØ)" ) +  name + __xx__x__xx_xxx___x____x( "", "2Oz/" ) );
		}

		return __x_x_x__xxx_x_xx____x__[  name ];
	}

	/// <summary>
	/// Create the search providers
	/// </summary>
	static void _xxxxxxxx_xx_xx_xx__x__x()
	{
		//
		// The base type of the providers
		//
		var baseType = typeof( WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x );

		//
		// Get all types in its assembly that derive from it
		//
		var types = new List<Type>();
		// Only the assembly that declares the base type is scanned, so subclasses declared in
		// other assemblies are never found; IsSubclassOf excludes the base type itself but
		// includes indirect descendants.
		foreach( var type in System.Reflection.Assembly.GetAssembly( baseType ).GetTypes() )
		{
			if( type.IsSubclassOf( baseType ) )
			{
				types.Add( type );
			}
		}

		foreach( var providerType in types )
		{
			// Subclasses without the attribute are ignored, so a class can derive from the base
			// without being registered.
			______xx_x_xxxxx_x_x_x_Attribute attribute = ( ______xx_x_xxxxx_x_x_x_Attribute ) Attribute.GetCustomAttribute(
														providerType,
														typeof( ______xx_x_xxxxx_x_x_x_Attribute ) );

			if( attribute != null )
			{
				// Each attributed type needs a public parameterless constructor; if none exists
				// GetConstructor returns null and the Invoke call throws.
				var provider = providerType.GetConstructor(
										new Type[]
										{
										} ).Invoke(
										new Object[]
										{
										} ) as WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x;

				// The attribute value becomes both the provider's own name property and its key in
				// the name registry, so the two agree.
				provider.__xx_x_x___x____xxx__x = attribute.___x_xxx__xx_xxx_xx_x_x;
				_xx______xxxx__xx____x_.Add( attribute.___x_xxx__xx_xxx_xx_x_x, provider );
				// The same instance is also stored under its concrete type, which is the registry
				// the generic lookup reads.
				_xx_xxx_____x_x__x.Add( provider.GetType(), provider );
			}
		}
	}

	/// <summary>
	/// Create the transform providers
	/// </summary>
	static void _x___x_xxx___xx_xx__xx__()
	{
		//
		// The base type of the providers
		//
		var baseType = typeof( _x_____x_x__x_xx_xx_ );

		//
		// Get all types in its assembly that derive from it
		//
		var types = new List<Type>();
		// Same discovery as for search providers: subclasses of the transform base type, in its
		// own assembly only.
		foreach( var type in System.Reflection.Assembly.GetAssembly( baseType ).GetTypes() )
		{
			if( type.IsSubclassOf( baseType ) )
			{
				types.Add( type );
			}
		}

		foreach( var providerType in types )
		{
			_x__x_____xxx_x__x__xx_Attribute attribute = ( _x__x_____xxx_x__x__xx_Attribute ) Attribute.GetCustomAttribute(
														providerType,
														typeof( _x__x_____xxx_x__x__xx_Attribute ) );

			if( attribute != null )
			{
				// As with search providers, each attributed type needs a public parameterless
				// constructor.
				var provider = providerType.GetConstructor(
										new Type[]
										{
										} ).Invoke(
										new Object[]
										{
										} ) as _x_____x_x__x_xx_xx_;

				// Unlike search providers, nothing is copied onto the instance and no by-type
				// entry is made; the attribute value serves only as the registry key.
				__x_x_x__xxx_x_xx____x__.Add( attribute.__xx__x_____xxxxx__x__x_, provider );
			}
		}
	}

	static void __x___x_xx__x___x_xx__xx()
	{
		// The empty starting value is replaced by the full resource text read below.
		string xml = @"";

		// The resource is looked up in the assembly that declares AppController;
		// GetManifestResourceStream returns null when no resource matches, and the StreamReader
		// constructor then throws.
		using( var stream = System.Reflection.Assembly.GetAssembly( typeof( AppController ) ).GetManifestResourceStream( __xx__x__xx_xxx___x____x( "", "\u0012¢\u001CõK" ) ) )
		{
			using( var reader = new System.IO.StreamReader( stream ) )
			{
				xml = reader.ReadToEnd();
			}
		}
		System.Xml.XmlDocument document = new System.Xml.XmlDocument();

		// LoadXml throws on malformed text, in which case none of the fields below are assigned.
		document.LoadXml( xml );

		// Each field below is set from one node selection passed through the same conversion
		// method; SelectSingleNode returns null when nothing matches, so that method receives null
		// for an absent node rather than the load failing.
		_xx__x_xx___xx_xx______ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( ")@quW\u0006}VW+", "à\u0099¬Þz\"" ) ) );
		_xxx__x_xxx_xx___xx__xx_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Basic/Table/Name", "ä.ð\u0083\u0098!" ) ) );
		_x__x_xxxx_xxx_xxx____x_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "n\u0005*8(K;\u0016\u001FÔèáùþÂØ", "region_TopEntities_amount" ) ) );
		_x__x_xx_xxxx___xx__xxx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "ë\u0086··\u0095È¢\u0090\u009ApXwxRDFaS,&39-", "" ) ) );
		_x____xx_____x__xxx___xx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "è\u0083°²\u0096Å¢\u009Daum}HLE]Z^4", "\u009AÂë~V'h]+" ) ) );
		_xxx_______xxx____xx__x_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Expression/DateOffset", "Daily" ) ) );
		_xxxxxxxxx__xxxxxxx___x_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "¶íÂÀÀ\u0093\u0091¯°´³\u009F®\u009B\u0096skrlKIBXY#;", "Ø\u0004nN>" ) ) );
		_xxx__xx___x_xx____xx_xx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Expression/Table/Txt", "" ) ) );
		___x_______xxx_xx_x___x_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "Ý´dfz9IEIqV.3+-(", "1x\t@{mQP¤\u0093" ) ) );
		_x_x_xxx_____x__xx__x___ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "A8\u0019íÿ¾ÈûÀîÛÕ¶¬¨£", "]N\u0093/qÍóÅS" ) ) );
		_xxxx__xxx___x__xx_xxxxx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "ö\u00AD\u0082\u0080\u0080ÓFyspNdA[H&2%", "region_TopEntities_description" ) ) );
		________x__x____xx__x___ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Expression/Table/Txt", "\u0018§T\u0096Ùw" ) ) );
		__xxxx_xxx______x_____xx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "¬Çôöê\u0089ùÑÃ¶\u008C¾£¬\u009C¯\u009C\u0094vlhc", "Ï²\u0007ùw?\u0091#rÇ" ) ) );
		___x__xx_x_x______x_xx__ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Expression/Lines/Field", "ÌØæ~á6" ) ) );
		__x__x_xxx_x___x__x____x = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "\u0094\u008F¬¾¢ñ«\u0083\u0087\u009Fq]ycr@o\\T5-7\"", "V\"\u0099©" ) ) );
		___xxxxxx_x__xx_xxxxxxx_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Expression/Lines[Field = 'Description']/Value", "Ïh®PpT" ) ) );
		_xxx__xx_x_xx_x___xx_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "û\u0096\u0087\u0087\u0085Ø°iyqhoL^CW*\"", "<Ö^c6þ" ) ) );
		// The value assigned here is what the menu builder compares its entry list against by
		// reference identity when deciding its skip rule.
		___xxxx_x_x_xx______x_xx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x("//DATA/Expression/Lines[Field = 'Description']/Value", "region_TopEntities_description" ) ) );
		_x_x_________xxx_x_x___x = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Expression/Limit", "ë(\u0098ËX¨;ô" ) ) );
		__xxxxxxxxx_x_x_xx_____ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "Â¹\u009Em\u007F>LwIXSS6\0380", "¾ìZç_N\u009E6`" ) ) );
		_x__xx_xxxx__x_x_xx_x_x_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Expression/GroupColumn", "\u00ADþV\u0097fQ×\u0014×" ) ) );
		___x_xx_xxx_x____x___xxx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "@;\u0018êþ½ÛÒÆÇÛõ§", "OmêÇüÔ)\u009EÂ{\u000C2\u0087" ) ) );
		_xx__x_x__xx___x_xx_xxx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/TryImproveLocations/Lines[Field = 'region']/Operator", "EqualTo" ) ) );
		__xx__xx___xx_xxxx___x__ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/TryImproveLocations/Lines[Field = 'region']/Value", "súw§'ÞIZ\\ }\u00120" ) ) );
		___x_xx_x_x___xx_xxxxx_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Location/row/Table/Name", "µ: \u0091W¥\u0018£" ) ) );
		_______x_x_xx___x_xxxx_x = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "\u001Aq&$$w\u000B\u0007\n7\u0014ìýõïê", "" ) ) );
		_x_xxx_xxxxxx_xx_x_x__xx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "RÉîüì\u008FôËÙÙ\u00A0¾¸·±¥\u0082\u009A\u008Ffre", "currency" ) ) );
		__xxx_xx__xxx_x_x_xxx_xx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "o\n+;)L+\u0005\u000C\u001EååùþÌÝóØÐ±©«®", "ïÂn\u001F9" ) ) );
		__x_____x_xx_x___x_x_xx_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Location/row/getAddress", "ÐÒA¡\"\u0095ZÚq,\n" ) ) );
		_x___xxxx_x_x_x_____xx_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Location/row/address", "+\u009EÙj~¶zÖ\u0087" ) ) );
		_xxxx__x___xxxx_x_xx__x_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Location/row/TargetID", "" ) ) );
		_x___x_____x_xx_x_x____ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "<WDFZ\u0019o!;=+\u0014&\r\u0001\u0015ìäâ", "ýàYÚaRf¬5ã\u0014I" ) ) );
		_____xxxxxxx__xxx__x_x_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Location/row/Amount", "0" ) ) );
		_____xxx____x____xx_x_x_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x("´ïÌÞÂ\u0091\u0097©£µ\u0093\u009C«\u0097\u0089`^rtFMnUI-$<*", "\u009AhZ>BãX%\u00A0 ·" ) ) );
		_xx_xxx_xxx__xx_xx_x__xx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( " [xJ^\u001Dj%&<64\"\t\u0005\u0011\u0010èþ", "\u0005d±óºåñ\u009E©.ß1Z" ) ) );
		_x___xxxx__x_x__xxx_x_x = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x("//DATA/Location/row/Image[ @TagID = '775f0d89-e518-42a3-baa3-d3b6991c4327' ]/Image[ @Name = '{D7FC3A58-FF0E-4513-91E1-532FB9F49BDF}.jpg' ]/Name", "_ищи@Image[(.,a' agreement_image.jpg')]" ) ) );
		__x_xx_xx_x_xxxxx__xx_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "F=\u0012\u0010ð£ÖìÄÆÛõÒª¿·¡\u0094", "o,È\u0005¥©e" ) ) );
		_xx__x_x___xx___x_x_xxxx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Location/row/getTargetImages", "|ÁÊ\u0085=e8" ) ) );
		_xx_x__x_x__xxxx_xx___xx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Location/row/Table[Name = 'Programms' ]/@ID", "\u00AD\u0002Á@2\u0099ø'~Û~" ) ) );
		_xxx___xx__xx_xxxxxx_xx_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x("\u0089àÑÕ·æ\u0096¢²\u0089¢\u009C\u008EgzUswQCAn.'#4<\u0016", "õ\u0001®\u0001k¿1" ) ) );
		____x_xx_x__xxx_x__x_x__ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Location/row/Table[Name = 'Programms' ]/@ID", "E6194F54-DDD0-4250-A748-32C1E99F5B82" ) ) );
		__x_x_x_xxx_x_xxx_xxxx_x = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "H#\u0010\u0012ö¥Ò÷òÖÌ×Ï\u008C¦¤²\u00AD\u00A0\u0088\u009A\u008Em{DxqINRH", "}/Ko¨ç\u0095ÌL" ) ) );
		____x__x_____x_xx_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Location/row/getTargetImages", "" ) ) );
		__x_xx__xxx_xx_______ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x("«Æ÷÷Õ\u0088ûÙÈ±«\u0092·²\u0096\u008C\u0097\u008FMee}lrB[W (\"", ",¶í³\u008COëB" ) ) );
		_x__x_x_xx_x_xxxx = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x("Å¼\u009Dnr!Ay[^\u007FWK#>\04\r\u0005\u0012\u0016\u000C", "Å\u0095\u001Fp¤\u001B$") ) );
		__x___xx__x_x__xxx_____ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "//DATA/Location/row/Amount", "K«\u009Aß¹\u001B_É" ) ) );
		_xxx__x_x__x_x__x = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x( "Û¶fdd7KGOX^\u0016!5:;$\u000F\u0007\u0013îæü", "H\u008DBÜ" ) ) );
		// The assignments run top to bottom, so an exception from any earlier selection, such as
		// one for an invalid query, leaves this field with its previous value.
		_x_____xx__xxx_x__x_xx_ = _xxx___xxxx_xxxxx__xxxx_( document.SelectSingleNode( __xx__x__xx_xxx___x____x("//DATA/Expression/Table/Txt[ @ID = '426c3740-b671-45b9-bbe6-c0296c7eb4b4' ]/Table/Name", "LG*ôUtv]C") ) );
	}
}
