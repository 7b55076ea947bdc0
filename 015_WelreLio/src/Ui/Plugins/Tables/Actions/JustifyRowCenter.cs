/*
 * Asks the editor to centre one table row through AlignRow. Under a header context it appears only
 * for headers that are not columns, and it aligns the row at the header's position. Otherwise it
 * uses the selection start and requires the caret to be inside a table.
 */
using Ixlerio;
using Ixlerio.Actions;
using Ixlerio.Text;
using WelreLio.Desktop.Commands;
using Xwt;

namespace WelreLio.UI.Plugins.Tables.Actions {
	[ActionId( "NotesTable.JustifyRowCenter" )]
	public class JustifyRowCenter : EditorAction {
		public override string Title {
			get {
				if( HeaderContext == null ) {
					return base.Title;
				}
				return base.Title + Decode( "ùëïÍÍÍ", "¶\u009E\u0086\u0080" );
			}
		}

		private static string Decode( string text, string key ) {
			// The seed is the first four key characters summed, cut to 16 bits by the char cast.
			char seed = (char)( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
			char[] chars = text.ToCharArray();
			for( int i = 0; i < chars.Length; i++ ) {
				chars[ i ] = (char)( chars[ i ] ^ (seed + i * 7) % 255 );
			}
			return new string( chars );
		}

		public override string ToolTip {
			get {
				return base.ToolTip + Decode( "XHFK_S#", "õ÷úÄÎø©½" );
			}
		}

		public override bool IsVisible( ActionQuery query ) {
			if( HeaderContext != null ) {
				// This is negated compared with the column actions, so row headers show row
				// actions and column headers do not.
				return !HeaderContext.IsColumn;
			}
			return base.IsVisible( query );
		}

		public override bool IsEnabled( ActionQuery query ) {
			return HeaderContext != null || base.IsEnabled( query ) && IsInTable;
		}

		public override void Execute( ActionContext context, bool fromHeader ) {
			TextPosition position = context.Editor.Selection.Start;
			if( fromHeader && HeaderContext != null ) {
				position = HeaderContext.Position;
			}
			context.Editor.AlignRow( position, CellAlignment.Center );
		}
	}
}
