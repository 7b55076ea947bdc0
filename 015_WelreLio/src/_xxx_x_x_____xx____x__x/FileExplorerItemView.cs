/*
 * Draws one file explorer entry on an Xwt canvas: a 64-pixel icon, a bold title with detail lines
 * beside it, and thin rules along the top and bottom edges. SetItem must run before drawing,
 * because it fills the icon, title and details and then queues a redraw. OnDraw measures the text
 * through LayoutText and feeds the result back as the height request. A press either hands the
 * item to the controller or, on a double press, opens it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x {
	public class FileExplorerItemView : Canvas {
		private _x____x___xxx___xx__xx _controller;

		private garvabex._x__xxx_xx_x__xxx_x_xx_ _item;
		private Image _icon;
		private string _title;
		private List<string> _details = new List<string>();

		private const int IconSize = 64;


		public FileExplorerItemView( _x____x___xxx___xx__xx controller ) {
			this._controller = controller;
			this.ButtonPressed += OnButtonPressed;
		}

		public void SetItem( garvabex._x__xxx_xx_x__xxx_x_xx_ item ) {
			_item = item;

			bool isBrain = item.____x_x__x_x_____xx_x__x == garvabex._x____x___x__x__xx_xx__.FileExplorerItemType.BRAIN;

			// Releases the previous icon before fetching a new one, so repeated SetItem calls
			// leave only the current image held.
			if( _icon != null ) {
				_icon.Dispose();
				_icon = null;
			}

			_icon = __xxx__xxxxxx_xx_x_xxx.__x__xxxxx___xx_xx_xxx( item, IconSize );

			if( isBrain ) {
				_title = item.__xx__xxxx___x_x__xxxxxx;
			} else {
				_title = Path.GetFileName( item._x__xx__xxxxxxxx_xx___ );
			}

			this._details.Clear();

			if( isBrain ) {
				this._details.Add( item.___x__x_x__xx__x_x___x );
			} else {
				if( item.____x_x__x_x_____xx_x__x == garvabex._x____x___x__x__xx_xx__.FileExplorerItemType.FILE || item.____x_x__x_x_____xx_x__x == garvabex._x____x___x__x__xx_xx__.FileExplorerItemType.NOT_SUPPORTED_FILE ) {
					this._details.Add( WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( DecodeString( @"|€éßÿ«úð`", "¦i($¤gÊ\u0087³ÜG=?-" ), 0, false ) );
				} else if( item.____x_x__x_x_____xx_x__x == garvabex._x____x___x__x__xx_xx__.FileExplorerItemType.DIR || item.____x_x__x_x_____xx_x__x == garvabex._x____x___x__x__xx_xx__.FileExplorerItemType.FOLDER ) {
					string parentPath = item._x__xx__xxxxxxxx_xx___;
					// Separators are normalised only to find the last one; the substring is cut
					// from the original string, so "C:\a\b" gives index 4 and "C:\a". A separator
					// at index 0, or none at all, keeps the full path.
					int lastSeparator = parentPath.Replace( '\\', '/' ).LastIndexOf( '/' );
					if( lastSeparator > 0 ) {
						parentPath = parentPath.Substring( 0, lastSeparator );
					}
					this._details.Add( parentPath );
				}

				// Size and both dates are listed only for an existing file. A path that is neither
				// a file nor a directory gets one extra line instead.
				if( File.Exists( item._x__xx__xxxxxxxx_xx___ ) ) {
					FileInfo fileInfo = new FileInfo( item._x__xx__xxxxxxxx_xx___ );
					long fileSize = fileInfo.Length;
					string sizeText = __x_x_____xx___x___xx_xx.___xx_x_x_x__xxx_x_xxxx_._xx_x_x_x__xxx_x_xx_xxx<WelreLio.___xx__xxx____xx_xxx___.INativeClientUtilities>()._x_xxxx____xx_xx____xxx( fileSize );
					this._details.Add( sizeText );
					this._details.Add( WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( DecodeString( "½\u0092\u008Duls~\u000ChDC_&$>?\u000F\u001CA;\u0012àâôðÅÃ", "Uµ>§" ), 0, false ) + DecodeString( "\u000E\u001B", "" ) + WelreLio.garvabex.__x_____xxxx__xxxx_xxxx_._xx_xxx__x____xx_xx__x_x( fileInfo.LastWriteTime, true ) );
					this._details.Add( WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( DecodeString( "ýÒÍ¶\u00AD´¿Ï©\u009B\u0082\u009Cfd~\u007FO\\\u0001uO!*&<\u0004", "\u001DI]ìÒ³Þ" ), 0, false ) + DecodeString( "wt", "×\u009Dïç¯" ) + WelreLio.garvabex.__x_____xxxx__xxxx_xxxx_._xx_xxx__x____xx_xx__x_x( fileInfo.CreationTime, true ) );
				} else if( !Directory.Exists( item._x__xx__xxxxxxxx_xx___ ) ) {
					this._details.Add( WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( DecodeString( @"êßØæÿ", "Á\u0094à\\Êç×Á\u00ADäþ\u008737¨9\u0092" ), 0, false ) );
				}
			}
			this.QueueDraw();
		}

        private void OnButtonPressed( object sender, Xwt.ButtonEventArgs e ) {

			e.Handled = true;

			// When this check on the event holds, the item becomes the controller's current item
			// and the controller's flag picks one of two follow-up calls. Otherwise only a double
			// press acts: brains open by their value, and all other items open by their path.
			if( __x_xx__xx___xxxx__x_.__x_x_x___xx___xxx_x__( e ) ) {
				_controller.__xxx_x_xxxx___xxxx___ = _item;

				if( _controller.__x__x_x_xx____x_xxx__xx ) {
					_x_____x_x__x_xx_xxx_xx.___xxx__xx___xx_____x__x( null );
				} else {
					_x_____x_x__x_xx_xxx_xx.__xxxxxx__x_x___x__xx_xx( null, true );
				}

			} else {
				if( e.MultiplePress == 2 ) {
					if( _item.____x_x__x_x_____xx_x__x == garvabex._x____x___x__x__xx_xx__.FileExplorerItemType.BRAIN ) {
						__xxx__xxxxxx_xx_x_xxx.______xx_xx_xxx_x__xx__( _item.___x__x_x__xx__x_x___x, true );
					} else {
						__xxx__xxxxxx_xx_x_xxx.___x___xxx__xxxxx__x_( _item._x__xx__xxxxxxxx_xx___ );
					}
				}
			}
		}

		protected override void OnDraw( Xwt.Drawing.Context ctx, Rectangle dirtyRect ) {
			
			ctx.DrawImage( _icon, 10, 10, IconSize, IconSize );

			double height = this.LayoutText( ctx, this.Bounds, true );
			// The height is only known after laying out the text, so it is set while drawing and
			// follows the item's content.
			this.HeightRequest = height;
			((DrawingPath)ctx).MoveTo( 0, 0 );
			((DrawingPath)ctx).LineTo( this.Bounds.Width, 0 );

			((DrawingPath)ctx).MoveTo( 0, this.Bounds.Height );
			((DrawingPath)ctx).LineTo( this.Bounds.Width, this.Bounds.Height );

			ctx.SetColor( _x_xx____xxxxxxxx_xx__._xx___x__x_xxxxx_x_xx__ );
			ctx.SetLineWidth( 0.5 );
			ctx.Stroke();
		}

		/// <summary>
		/// Returns the total height and draws only when draw is true. Text starts 84 pixels in and
		/// 10 down, and the single reused layout keeps the title's width for the detail lines.
		/// Example: a 16-high title and two 14-high lines give y 54, which is raised to the icon's
		/// bottom at 74 and then returned as 84 after the margin.
		/// </summary>
		private double LayoutText( Context ctx, Rectangle bounds, bool draw ) {

			using( TextLayout layout = new TextLayout() ) {
				ctx.SetColor( _x_xx____xxxxxxxx_xx__.__xx_xxx_xxx___x____x__ );

				double y = 10;
				double x = IconSize + 20;

				layout.Font = this.Font.WithWeight( FontWeight.Bold );
				layout.Text = _title;
				layout.Width = bounds.Width - x - 10;
				if( draw ) {
					ctx.DrawTextLayout( layout, x, y );
				}

				y += layout.GetSize().Height;

				layout.Font = this.Font;

				foreach( string s in this._details ) {
					layout.Text = s;
					if( draw ) {
						ctx.DrawTextLayout( layout, x, y );
					}
					y += layout.GetSize().Height;
				}

				y = Math.Max( y, IconSize + 10 );
				y += 10;

				return y;
			}
		}

		/// <summary>
		/// Uses the same XOR scheme as the copy in FileExplorerIcons.
		/// </summary>
		private static string DecodeString( string encoded, string key ) {
			char seed = ( char ) ( key[0] + key[1] + key[2] + key[3] );
			char[] chars = encoded.ToCharArray();
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char) (chars[i] ^ (char) ((seed + (i * 7)) % 255));
			return new string( chars );
		}
	}
}
