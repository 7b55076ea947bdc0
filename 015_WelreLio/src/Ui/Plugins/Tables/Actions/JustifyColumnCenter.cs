/*
 * Asks the editor to centre one table column. The column comes from the clicked header when a
 * header context is set, and otherwise from the selection start. In the header case the action is
 * shown only for column headers and its title gets an extra suffix.
 */
using Ixlerio;
using Ixlerio.Actions;
using Ixlerio.Text;
using WelreLio.Desktop.Commands;
using Xwt;

namespace WelreLio.UI.Plugins.Tables.Actions {
	[ActionId( "NotesTable.JustifyColumnCenter" )]
	public class JustifyColumnCenter : EditorAction {
		public override string Title {
			get {
				if( HeaderContext == null ) {
					return base.Title;
				}
				return base.Title + Decode( "^JDUQQ!", "\u0096\rE3²¼Ù\u0013" );
			}
		}

		public override string ToolTip {
			get {
				return base.ToolTip + Decode( "Ída9\u0088ö¨L­wùæÍÄM", "¢Á~noC" );
			}
		}

		public override bool IsVisible( ActionQuery query ) {
			if( HeaderContext != null ) {
				return HeaderContext.IsColumn;
			}
			return base.IsVisible( query );
		}

		private static string Decode( string text, string key ) {
			// Sums the first four key characters into a char seed, then XORs each character with
			// (seed + 7i) % 255; a seed of 300 gives masks 45, 52, 59.
			char seed = (char)( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
			char[] chars = text.ToCharArray();
			for( int i = 0; i < chars.Length; i++ ) {
				chars[ i ] = (char)( chars[ i ] ^ (seed + i * 7) % 255 );
			}
			return new string( chars );
		}

		public override bool IsEnabled( ActionQuery query ) {
			return HeaderContext != null || base.IsEnabled( query ) && IsInTable;
		}

		public override void Execute( ActionContext context, bool fromHeader ) {
			TextPosition position = context.Editor.Selection.Start;
			if( fromHeader && HeaderContext != null ) {
				position = HeaderContext.Position;
			}
			context.Editor.AlignColumn( position, CellAlignment.Center );
		}
	}
}
