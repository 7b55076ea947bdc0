/*
 * Builds menu item descriptions from XML nodes and manages keyboard shortcut files for a shared
 * collection of commands. The recursive node parser turns each child element into an item whose
 * kind is picked by its raw id value, and it reads nested elements into that item's child list.
 * The save routine writes the first key binding of each flagged command as one line. The loader
 * clears every command's bindings and three lookup collections before refilling them from
 * '|'-separated lines, so it replaces state rather than merging into it. A default file can be
 * copied out of an embedded resource, the parameterless loader prefers the custom file over it
 * when that exists, and a separate reader returns a file's bindings as a map without changing any
 * shared state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

using WelreLio.Data;
using WelreLio.Core.Tags;

using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;

using Xwt;
using WelreLio.Core;


namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
	public partial class __x___xxxxxxxxx___xxx_xx
	{
		#region Util Paths
		/// <summary>
		/// Recursively parses the child elements of parentNode into items in document order. An
		/// element dropped by its availability attribute is left out together with all of its
		/// nested children, because the recursion only runs inside the branch that keeps a node.
		/// </summary>
		private static List<_x_xx_x__xxx_x_xx_xx_> ______xx__xx_x__x__xx___( XmlNode parentNode )
		{
			List<_x_xx_x__xxx_x_xx_xx_> items = new List<_x_xx_x__xxx_x_xx_xx_>( );

			foreach( XmlNode childNode in parentNode.ChildNodes )
			{
				_x_xx_x__xxx_x_xx_xx_ item = new _x_xx_x__xxx_x_xx_xx_( );

				// The id attribute is required on every child node: a missing attribute indexes to
				// null, and reading Value then throws, which ends the whole parse. The switch
				// below tests this raw value, not a decoded one.
				string id = childNode.Attributes[ ___x_x_xxx___x_x__x( "Id", "\u009C>7CþòOßt" ) ].Value;
				XmlAttribute availability = childNode.Attributes[ ___x_x_xxx___x_x__x( "Availability", "èQ\u008FFóôÔÄ±\u00AD" ) ];
				// By De Morgan, a node is dropped only when its availability equals the first
				// decoded value while PlatformInfo.SupportsAccessibleText is true, or equals the
				// second decoded value while it is false. A missing availability attribute always
				// keeps the node.
				if( ( availability == null ) || ( ( availability.Value != ___x_x_xxx___x_x__x( "£\u0094\u009F", "aa4dfa52-403d-4b79-b473-042604f6b5bb" ) || !WelreLio.Common.PlatformInfo.SupportsAccessibleText ) && ( availability.Value != ___x_x_xxx___x_x__x( "¬jduwhU", "]g\r*.Ë7bÛ" ) || WelreLio.Common.PlatformInfo.SupportsAccessibleText ) ) )
				{
					XmlAttribute description = childNode.Attributes[ ___x_x_xxx___x_x__x( "ÿÇÃ\u00AD\u00AD", "a036c9ec-1584-4285-9074-51e40e258750" ) ];
					XmlAttribute icon = childNode.Attributes[ ___x_x_xxx___x_x__x( "5\u000F\n÷í×ûÕÉ", "Ë¿mwË6Õâ" ) ];

					// A missing description or icon attribute becomes an empty string, so these
					// two fields are set to non-null values for every kept node.
					item._xx__xxxxx____x_______xx = ( description == null ) ? "" : description.Value;
					item._xxx_xx___xxxx____ = ( icon == null ) ? "" : icon.Value;

					// The action attribute may be absent. Only the cases that read action.Value
					// need it, and for those cases a missing attribute throws.
					XmlAttribute action = childNode.Attributes[ ___x_x_xxx___x_x__x( "êÎ", "7]5ÙhxÈ" ) ];
					// An id that matches no case still yields an item. That item carries only the
					// description and icon, and its kind keeps the default value.
					switch( id )
					{
						case "Command":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.___x_xx_xxxxxxx_x_____x_;
							// The action text names a command, which _xx_x_xxx___x_x____x____
							// resolves. The same text is appended to a decoded prefix to look up
							// the display label.
							item._xx__xxxxx_x_xxxxxx_xx = _xx_x_xxx___x_x____x____( action.Value );
							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "{P+ 55\u0006G", "a25e39a8-3df9-4de6-af15-717240b79d50" ) + action.Value, 0, false );
							break;
						case "Separator":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._xxxx_xx__xx_xx_x_xxxx;
							break;
						case "WindowList":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.______xx_x____xxxxx___xx;
							break;
						case "TabList":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.___xx__x____xxxxxx_xx;
							break;
						case "RecentBrainsList":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._x___xxx____xxxxxxx__xx_;
							break;
						case "PlexTextSize":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._____xx__x__xxx_x___x_xx;
							// These four kinds keep the raw action string as the item's parameter
							// instead of resolving it to a command.
							item._x_x__x_x_x_x____x_x___ = action.Value;
							break;
						case "NotesTextSize":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.___x_xxx_xx_x_xxxxxxx__;
							item._x_x__x_x_x_x____x_x___ = action.Value;
							break;
						case "TypesNav":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._xxxxxxxxxxx__x___x__x_;
							item._x_x__x_x_x_x____x_x___ = action.Value;
							break;
						case "TagsNav":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.___x__xx___x__xx_x_xxx_x;
							item._x_x__x_x_x_x____x_x___ = action.Value;
							break;
						case "Tags":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._xx_x_x_x__xx__x_x___x;
							// The list-style kinds take a fixed label from GetText with 1 as the
							// second argument, while Command and SelectionPrivacy pass 0.
							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "9\u001Eìü¾ÃÿÂß", "a95b9d43-4cc1-4ac4-9bdf-78b191cbc61a" ), 1, false );
							break;
						case "ReplaceTag":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._xxxx_x______xxx__x_x_x_;
							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "", "27e7a846-0335-4bf2-9b8c-b60e9582ac8c" ), 1, false );
							break;
						case "ThoughtType":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.___x___xxx_xxxx__x_xx__x;
							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "\u0019>\u000C\u001C^#\u0016êùôòÕüÖÆØ", "\u000F¼ÇÀ\u0003," ), 1, false );
							break;
						case "SavedReports":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._x_xxxx_x_xxx_____x_xxxx;
							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "\u001F<\u000E\u0012@&\u001DõïõÊúÖÂÆÏ±", ")ã\u0095¯Â\u00970" ), 1, false );
							break;
						case "LinkType":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._x___xxx_x___xxxx__x_x;
							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "~_/=a\u001A4\n\0&\0ðâ", "\u0011\u0095GE" ), 1, false );
							break;
						case "SelectionTags":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._x_____x_xxx_xx_xx__xx;
							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "\u001E?\u000F\u001DA%\u0018èîñíÉÈÀáÝ¤¹", "f0c245b7-f0dc-447b-bad8-87484f75bc5b" ), 1, false );
							break;
						case "SelectionType":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.___x_x_x__x__x_x_x_x__xx;
							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "³cca5qL\\R]1%<45\u0011\u001F\u0013", "qH4\u0011CuÜÐ\u0092\u008Dñ¸4\u009C\u001BþI" ), 1, false );
							break;
						case "SelectionPrivacy":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._xx____xx_xxxxx__xx_xxx_;
							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "|]Q3c\u0007>\u000E\u000C\u0013\u0003\u0017êâÃèÈÞÎÕÄ", "e01ea422-bad8-47ae-a5e7-668fc1fd970b" ), 0, false );
							break;
						case "CustomBrainColors":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._____xxx_xx_xxxxxx_x____;
							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "", "" ), 1, false );
							break;
						case "CustomTabColors":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._xxx_x_xxx__xxxx___x;
							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "mB@@\u0012\0?\",0\u000B9\u0015\u0019ÁæüøìÖ", "28fefe2d-0cf4-4592-a87f-b075458ad683" ), 1, false );
							break;
						case "WordCountLabel":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.__x_xxxx_xx_xxxx___xxx_;
							break;
						case "ShowHiddenBrainsCheckbox":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._xxxxx_xxxx_xx_xx_x__x;
							break;
						case "NotesHtmlStyles":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.__x_xx_x______xxxx___x_x;

							// Nested elements become this item's children through a recursive
							// call, so the recursion depth follows the nesting depth of the XML.
							item.__xxxx_xx_xx___xx_xxx___ = ______xx__xx_x__x__xx___( childNode );

							break;
						case "NotesToplevelStyleJustButton":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_._x__x_x__x_xxxxxx_xxxx_;
							XmlAttribute buttonDescription = childNode.Attributes[ ___x_x_xxx___x_x__x( "kAV]/#+9+\u000F\u0002\u001A2æ", "d14661ea-7c0e-48fa-9ebd-3244ccb4db1b" ) ];
							item._x_x__x_x_x_x____x_x___ = ( buttonDescription == null ) ? item._xx__xxxxx_x_xxxxxx_xx.__xx___x_xx___xx_x_x_x : buttonDescription.Value;

							item.__xxxx_xx_xx___xx_xxx___ = ______xx__xx_x__x__xx___( childNode );

							// Unlike the plain Command case, no label is looked up here. The
							// command is resolved from the action after the child items have been
							// read.
							item._xx__xxxxx_x_xxxxxx_xx = _xx_x_xxx___x_x____x____( action.Value );
							break;

						case "NotesToplevelStyle":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.___x__x_xxxx_x__x__x_xxx;
							XmlAttribute styleDescription = childNode.Attributes[ ___x_x_xxx___x_x__x( "Description", "d60b4ada-9e50-4ce1-bfa2-12377ee6669f" ) ];
							item._x_x__x_x_x_x____x_x___ = ( styleDescription == null ) ? item._xx__xxxxx_x_xxxxxx_xx.__xx___x_xx___xx_x_x_x : styleDescription.Value;

							item.__xxxx_xx_xx___xx_xxx___ = ______xx__xx_x__x__xx___( childNode );

							item._xx__xxxxx_x_xxxxxx_xx = _xx_x_xxx___x_x____x____( action.Value );
							break;

						case "AddAttachment":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.__xx____x__xxx_xxx_x_x_;
							// The parameter attribute is mandatory for this kind: reading Value
							// from a missing attribute throws.
							item._x_x__x_x_x_x____x_x___ = childNode.Attributes[ ___x_x_xxx___x_x__x( "ÛñÆÍßÓ»©»¿²\u008A¢\u0096", "1675365d-523b-4053-9f74-e720c1fe5804" ) ].Value;

							item.__xxxx_xx_xx___xx_xxx___ = ______xx__xx_x__x__xx___( childNode );

							item._xx__xxxxx_x_xxxxxx_xx = _xx_x_xxx___x_x____x____( action.Value );
							break;

						case "Insert":
							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.___xx___xxx___x_xx_x__xx;
							item._x_x__x_x_x_x____x_x___ = childNode.Attributes[ ___x_x_xxx___x_x__x( "Command", "*Ï¿\u0001\u009F¹" ) ].Value;

							item.__xxxx_xx_xx___xx_xxx___ = ______xx__xx_x__x__xx___( childNode );

							item._xx__xxxxx_x_xxxxxx_xx = _xx_x_xxx___x_x____x____( action.Value );
							break;

						case "SubMenu":
							// The submenu type attribute is required, because its value feeds both
							// the label key and the parameter. The states attribute is optional.
							XmlAttribute subMenuType = childNode.Attributes[ ___x_x_xxx___x_x__x( "jBWZ. *6*\u000C\u0003\u001D3å", "\u0081B®³~ñÔ" ) ];
							XmlAttribute states = childNode.Attributes[ ___x_x_xxx___x_x__x( "·\u0094m~t`knLZ_.,\"", "d7832697-f8c6-42b8-8af9-420ea29ad4c9" ) ];

							item._xx_____x____x_xx__x__ = __xx____xx_____x__xx_.___x____x__xxx_xx__x_x_;
							item.__xxxx_xx_xx___xx_xxx___ = ______xx__xx_x__x__xx___( childNode );
							if( states != null )
							{
								// States are parsed only when the attribute exists; otherwise the
								// item's state field keeps its default.
								item.__xxx___x_x__xx_x_xx__ = ____x_x____xx_xx_x_x_x_x( states.Value );
							}

							item._____x_x_xxx_x__x_____x = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText( ___x_x_xxx___x_x__x( "4åéû»", "úFFñ=\u00865_\u000E÷þÜ" ) + subMenuType.Value, 1, false );

							item._x_x__x_x_x_x____x_x___ = subMenuType.Value;
							break;

					}

					// Every kept node is added, including one whose id matched no case.
					items.Add( item );
				}
			}

			return items;
		}
		#endregion Util Paths

		#region Custom Keys

		/// <summary>
		/// Deletes the custom key file, and does nothing when the file is absent. After this, the
		/// parameterless loader falls back to the default file path.
		/// </summary>
		public static void __x_x__x_xxx____x__x_xx_( )
		{
			string filePath = _x__x_x__x_xxxx________x.__x__xx_x___xxx_xx____._xxx__x_x__xxx_x_xx_x__( );

			if( File.Exists( filePath ) )
			{
				File.Delete( filePath );
			}
		}

		/// <summary>
		/// Saves to the custom key file path, which is the same path the parameterless loader
		/// checks first.
		/// </summary>
		public static void _____x_x_xx_x_x_x__xx__x( )
		{
			_____x_x_xx_x_x_x__xx__x( _x__x_x__x_xxxx________x.__x__xx_x___xxx_xx____._xxx__x_x__xxx_x_xx_x__( ) );
		}

		/// <summary>
		/// Writes one line for each command whose _x_xx_xxxx_xxx__x_xxxxxx flag is true. A line is
		/// the command's name and a decoded separator, then, for its first key binding, decoded
		/// text, the modifier string from _x_x_x__xx_xx__xxxx_xxxx, the key's ConfigurationString
		/// and a decoded terminator.
		/// </summary>
		public static void _____x_x_xx_x_x_x__xx__x( string filePath )
		{
			IEnumerable<_xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_> customCommands = __xxxx_x_x_x_x_xx_xx__.Where( command => command._x_xx_xxxx_xxx__x_xxxxxx );

			string content = "";

			foreach( _xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_ command in customCommands )
			{
				string line = "";

				line += command.__xx___x_xx___xx_x_x_x;
				line += ___x_x_xxx___x_x__x( "\u001D", "Â´òösX09\u0082Á2R" );

				// Only the first binding of the key-binding type is used. Other binding kinds are
				// passed over, and any later key bindings are ignored.
				____x__xxx_x_x__x__xx___ keyBinding = null;
				foreach( IInputBinding binding in command.__xx_x_xxxx__x__xxxx_xx )
				{
					if( binding is ____x__xxx_x_x__x__xx___ )
					{
						line += ___x_x_xxx___x_x__x( "±gprx\u007FWH", "°\u009FÈá" );
						keyBinding = binding as ____x__xxx_x_x__x__xx___;
						break;
					}
				}
				// A flagged command with no key binding writes nothing, because its partial line
				// is appended to the content only here.
				if( keyBinding != null )
				{
					line += ___x_x_xxx___x_x__x( "S", "54571de4-8e85-40cf-b91c-8e7461f34cbf" );
					string modifiers = _x_x_x__xx_xx__xxxx_xxxx( keyBinding._x_xx____xxxx_xxxxx___x );
					line += modifiers;
					line += keyBinding.__xxxxxxx___xxxxxx_x_.ConfigurationString;
					line += ___x_x_xxx___x_x__x( "n", "mØ3¹\u0018>" );
					line += Environment.NewLine;

					content += line;
				}
			}

			// The old file is removed and then written again. If no command qualifies, the result
			// is an empty file rather than no file.
			if( File.Exists( filePath ) )
			{
				File.Delete( filePath );
			}
			using( StreamWriter writer = new StreamWriter( filePath ) )
			{
				writer.Write( content );
			}
		}

		/// <summary>
		/// Copies the embedded default shortcut resource to the default file path. One of two
		/// resource names is chosen by PlatformInfo.SupportsAccessibleText, and File.Create
		/// replaces any existing file at that path.
		/// </summary>
		public static void _xxxxx___x_xxxx____x_x_x( )
		{
			string targetPath = _x__x_x__x_xxxx________x.__x__xx_x___xxx_xx____.__x__x_______xxxxxx__xx( );

			Assembly assembly = Assembly.GetAssembly( typeof( __x___xxxxxxxxx___xxx_xx ) );
			string resourceName = WelreLio.Common.PlatformInfo.SupportsAccessibleText ? ___x_x_xxx___x_x__x( "", "ªZ\u0092Õ" ) : ___x_x_xxx___x_x__x( "\u0004?;'\u001E\u0012\u0013ï¦ËóîÏßÝÉî\u008E\u00A0¥©\u0097¨\u0098\u0096dn`ro|gP[\u001125 ", "#l²\u000Ek#" );


			using( Stream resourceStream = assembly.GetManifestResourceStream( resourceName ) )
			{
				using( Stream fileStream = File.Create( targetPath ) )
				{
					resourceStream.CopyTo( fileStream );
				}
			}
		}

		#endregion Custom Keys

		#region Custom Shortcuts

		/// <summary>
		/// Loads from the default file unless the custom key file exists. In that case the custom
		/// file is used, and a message with its path is reported before loading.
		/// </summary>
		public static void __x___xxxxx_x________xx( )
		{
			string filePath = _x__x_x__x_xxxx________x.__x__xx_x___xxx_xx____.__x__x_______xxxxxx__xx( );

			if( File.Exists( _x__x_x__x_xxxx________x.__x__xx_x___xxx_xx____._xxx__x_x__xxx_x_xx_x__( ) ) )
			{
				filePath = _x__x_x__x_xxxx________x.__x__xx_x___xxx_xx____._xxx__x_x__xxx_x_xx_x__( );
				__xxx__xxxx_xxxx__xxx___.__x__x__xx_xx_xx___xx__( _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__( ___x_x_xxx___x_x__x( "ÛñÄÈÚÔ¦è¬£®\u0090\u0084\u009F\u0090{mk6tJ[GM`%';8\n\u0004\u0016\u000B_àÿûö\u0082Ò\u0080Ê\u0090", "?aë\u000Bõ÷M" ), new object[] { filePath } ), 1193 );
			}

			__x___xxxxx_x________xx( filePath );
		}

		/// <summary>
		/// Replaces all shortcut state from the given file. Every command's binding list is emptied
		/// first, so a command that is not listed in the file ends up with no bindings.
		/// </summary>
		public static void __x___xxxxx_x________xx( string filePath )
		{
			foreach( _xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_ existing in __xxxx_x_x_x_x_xx_xx__ )
			{
				existing.__xx_x_xxxx__x__xxxx_xx.Clear( );
			}

			// The file must exist, because ReadAllLines throws otherwise.
			string[] lines = File.ReadAllLines( filePath );
			for( int i = 0; i < lines.Length; i++ )
			{
				lines[ i ] = lines[ i ].Trim( );
			}

			// The three lookup collections are emptied so that entries from an earlier load don't
			// remain alongside the new ones.
			__xx_xxx___x_xxxx_x_xxxx.Clear( );
			__x___x___x_x_xx_x__xx_x.Clear( );
			_xx_xxxx__x_x___x___x_.Clear( );

			foreach( string line in lines )
			{
				// A line starting with the decoded marker is skipped, as is any line that doesn't
				// split into exactly two parts.
				if( line.StartsWith( ___x_x_xxx___x_x__x( "{", "" ) ) )
				{
					continue;
				}
				// Empty entries are dropped, so "A||B" still yields two parts and is accepted,
				// while "A|B|C" yields three and is skipped.
				string[] parts = line.Split( new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries );
				if( parts.Length != 2 )
				{
					continue;
				}
				string commandText = parts[ 0 ].Trim( );
				string bindingText = parts[ 1 ].Trim( );

				_xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_ command;
				try
				{
					command = _xx_x_xxx___x_x____x____( commandText );
				}
				catch
				(Exception)
				{
					// An unknown command name makes the resolver throw. The line is then reported
					// with its command text and skipped, and loading goes on with the next line.
					__xxx__xxxx_xxxx__xxx___._xxxx_xx_x_x__x_x( _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__( ___x_x_xxx___x_x__x( "ù±¸¾ªÿ\u0094\u0088\u0095\u009Fjdv8vH]AOb+99:\u000C\u0002\u0014T¡ÁèøòÖÂÜÞà¤¡¸±\u0082\u0084\u0095Ø{7s;<mE\u0011U^2.<2\u000C\u000EP\u0014\u0011èáòôÅ\u0088ÊÎÔ·¿¡÷", "ï'WN:\u009F¡\t¦\u008B" ), new object[] { commandText } ), 1232 );
					continue;
				}

				IInputBinding binding = __x_xxxx_xx_xxxx_x_x___x( bindingText );
				if( binding == null )
				{
					// Binding text that fails to parse is skipped silently here, unlike in the
					// reader below, which reports it.
					continue;
				}
				if( binding is ____x__xxx_x_x__x__xx___ keyBinding )
				{
					// Key bindings of the two command subtypes are also recorded as key and
					// modifier pairs in separate lists. Other commands go only into the nested
					// table.
					if( command is _xxx_xxxx_xxxxx_x__x___.___x_x_xxx_____x___xx__ )
					{
						__x___x___x_x_xx_x__xx_x.Add( new KeyValuePair<KeyboardKey, KeyboardKeyModifiers>( keyBinding.__xxxxxxx___xxxxxx_x_, keyBinding._x_xx____xxxx_xxxxx___x ) );
					}
					else if( command is _xxx_xxxx_xxxxx_x__x___._x__xxxxxx_x_x_x_x__xx_x )
					{
						_xx_xxxx__x_x___x___x_.Add( new KeyValuePair<KeyboardKey, KeyboardKeyModifiers>( keyBinding.__xxxxxxx___xxxxxx_x_, keyBinding._x_xx____xxxx_xxxxx___x ) );
					}

					// The table maps a key, then its modifiers, to a list of commands. Two lines
					// binding different commands to the same key and modifiers therefore give a
					// list of two, in file order.
					if( !__xx_xxx___x_xxxx_x_xxxx.ContainsKey( keyBinding.__xxxxxxx___xxxxxx_x_ ) )
					{
						__xx_xxx___x_xxxx_x_xxxx.Add( keyBinding.__xxxxxxx___xxxxxx_x_, new Dictionary<KeyboardKeyModifiers, List<_xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_>>( ) );
					}
					if( !__xx_xxx___x_xxxx_x_xxxx[ keyBinding.__xxxxxxx___xxxxxx_x_ ].ContainsKey( keyBinding._x_xx____xxxx_xxxxx___x ) )
					{
						__xx_xxx___x_xxxx_x_xxxx[ keyBinding.__xxxxxxx___xxxxxx_x_ ].Add( keyBinding._x_xx____xxxx_xxxxx___x, new List<_xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_>( ) );
					}
					__xx_xxx___x_xxxx_x_xxxx[ keyBinding.__xxxxxxx___xxxxxx_x_ ][ keyBinding._x_xx____xxxx_xxxxx___x ].Add( command );
				}

				// Every parsed binding, key or otherwise, is attached to its command. A command
				// listed on three valid lines ends up with three bindings.
				command.__xx_x_xxxx__x__xxxx_xx.Add( binding );
			}
		}

		/// <summary>
		/// Reads a shortcut file into a command-to-binding map without touching the lookup
		/// collections or any command's bindings. A missing file gives an empty map.
		/// </summary>
		public static Dictionary<_xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_, IInputBinding> ____x_x_xxx____x__xx___( string filePath )
		{
			Dictionary<_xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_, IInputBinding> bindings = new Dictionary<_xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_, IInputBinding>( );

			if( File.Exists( filePath ) )
			{
				string[] lines = File.ReadAllLines( filePath );
				for( int i = 0; i < lines.Length; i++ )
				{
					lines[ i ] = lines[ i ].Trim( );
				}

				foreach( string line in lines )
				{
					if( line.StartsWith( ___x_x_xxx___x_x__x( "u", "S¡µ«OÄ¢Ëð\u008DÑÀ\u0084n" ) ) )
					{
						continue;
					}
					string[] parts = line.Split( new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries );
					if( parts.Length != 2 )
					{
						continue;
					}
					string commandText = parts[ 0 ].Trim( );
					string bindingText = parts[ 1 ].Trim( );

					_xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_ command;
					try
					{
						command = _xx_x_xxx___x_x____x____( commandText );
					}
					catch
					(Exception)
					{
						__xxx__xxxx_xxxx__xxx___._xxxx_xx_x_x__x_x( _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__( ___x_x_xxx___x_x__x( "áÙÀÖ²ç¼°½\u0087\u0083\u009F\u009F n`eiW\nSQQ\"$:<LI3\u0018\u0013èíýþ\u0081Ó\u009FË\u009D\u00A0¤·ªÀ\u0089\u0081\u0081Üas{jT\t\u000EfW*:!11\u0001M\u001D\u0015òüä·üÌÂ×Ó¯¯á", "" ), new object[] { commandText } ), 1296 );
						continue;
					}

					IInputBinding binding = __x_xxxx_xx_xxxx_x_x___x( bindingText );
					if( binding == null )
					{
						// Unlike the loader, this reader reports an unparsable binding with its
						// command text before skipping the line.
						__xxx__xxxx_xxxx__xxx___._xxxx_xx_x_x__x_x( _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__( ___x_x_xxx___x_x__x( "", "ÖM\u009B$ü" ), new object[] { commandText } ), 1303 );
						continue;
					}

					// Dictionary.Add throws ArgumentException when a command appears on a second
					// valid line, which ends the read.
					bindings.Add( command, binding );
				}
			}
			return bindings;
		}
		#endregion Custom Shortcuts
	}
}
