/*
 * Asks the editor to centre the whole table that holds the selection start. It ignores the header
 * context and fromHeader, and keeps the inherited visibility and enabled checks.
 */
using Ixlerio;
using Ixlerio.Actions;
using Ixlerio.Text;
using WelreLio.Desktop.Commands;
using Xwt;

namespace WelreLio.UI.Plugins.Tables.Actions {
	[ActionId( "NotesTable.JustifyTableCenter" )]
	public class JustifyTableCenter : EditorAction {
		public override string ToolTip {
			get {
				return base.ToolTip + Decode( "èÏÉàÎÏÏ", "RÒ÷B©" );
			}
		}

		public override void Execute( ActionContext context, bool fromHeader ) {
			context.Editor.AlignTable( context.Editor.Selection.Start, CellAlignment.Center );
		}

		private static string Decode( string text, string key ) {
			// The key must have at least four characters; a shorter key throws
			// IndexOutOfRangeException.
			char seed = (char)( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
			char[] chars = text.ToCharArray();
			for( int i = 0; i < chars.Length; i++ ) {
				chars[ i ] = (char)( chars[ i ] ^ (seed + i * 7) % 255 );
			}
			return new string( chars );
		}
	}
}
