/*
 * Two dialogs sharing one base class, each built entirely by a private Build call in its
 * constructor. The first shows a message and its details in a word-wrapped label, with one or two
 * buttons depending on a flag. The second shows a version, its notes and an optional bold line. It
 * also offers a checkbox whose toggling writes either a flag or the version into static settings.
 * Both classes carry an identical Decode routine that turns each encoded literal back into text
 * before it is used as a lookup key, resource or label.
 */
using System;
using System.Drawing;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using Ixlerio;
using Label = Xwt.Label;
using WelreLio.___x___xxxxxxx__x____xxx_.___xxx_x;
using WelreLio.Client.Refe___x_x_xx_Positions_;

using WelreLio.______xx_xxx__x___x_x_x.Vis_x_____x_x_xx__x_xxx___x____x___x.EntityMenu;
using WelreLio.___xx__x___x__xxx__xxx.This.___xxxxxx_x_______x____;
using Ixlerio.Xwt.___xxxxxx_x_______x____;
using WelreLio.___xx__x___x__xxx__xxx;
using WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_;
using WelreLio.___xx__x___x__xxx__xxx.This.______x_x_____x_x__x_x_x___xx_x__;

namespace WelreLio.___xx__x___x__xxx__xxx {
	/// <summary>
	/// Message dialog with a fixed width of 600; everything is set up before the constructor
	/// returns.
	/// </summary>
	public class ____xx_x_xxxx__xxx_xxxxx : _x____xx_xx_xxx__xxxx_x_ {

		public ____xx_x_xxxx__xxx_xxxxx( bool singleButton, string message, string details ) {
			 Build( singleButton, message, details );
		}

		void Build( bool singleButton, string message, string details ) {

			Title = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText( Decode( "", "" ), 0 );

			// The message and details are joined with a newline, so the details always start on
			// their own line below the message, even when details is empty.
			Xwt.Label label = new ___xx_____x_x_x__xx_x_( WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText( Decode( "", "" ), 1, string.Join( '\n', message, details ) ) );

			// Word wrapping lets long text break inside the fixed dialog width instead of widening
			// the dialog.
			label.Wrap = WrapMode.Word;

			// The flag only decides whether one button or two are registered; the label and title
			// are the same in both cases.
			if ( singleButton ) {
				_x__x__x_x__xxx______x_x( WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText( Decode( "aY@V2i\u001C0/\u0017\u000B\u0003\u000C", "" ), 0 ) );
			} else {
				_x__x__x_x__xxx______x_x( WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText( Decode( "", "" ), 0 ), WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText( Decode( "JdoKY\u001Ck%4:4.\u0017", "" ), 0 ) );
			}

			Content = label;

			Width = 600;
		}

		/// <summary>
		/// XORs each character with a mask of (seed + i * 7) % 255, where seed is the sum of the
		/// first four key characters. For example, seed 300 at i = 2 gives (300 + 14) % 255 = 59.
		/// The key must have at least four characters or indexing throws IndexOutOfRangeException.
		/// The output has the same length as the input, and applying it twice with the same key
		/// restores the text.
		/// </summary>
		static string Decode( string text, string key ) {
			char seed = ( char )( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
			char[ ] chars = text.ToCharArray( );
			for ( int i = 0; i < chars.Length; i++ ) {
				chars[ i ] = ( char )( chars[ i ] ^ ( seed + i * 7 ) % 255 );
			}
			return new string( chars );
		}
	}

	/// <summary>
	/// Version dialog: stores the constructor arguments in fields and then builds its contents from
	/// them.
	/// </summary>
	public class ___x_x__xx_xxx_xx__xx_xx : _x____xx_xx_xxx__xxxx_x_ {
		System.Version version;
		string title;
		string notes;
		string buttonText;
		bool hideCheckBox;
		bool highlighted;

		CheckBox skipCheckBox;

		WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_._x_x__xx_xx_x_x__xx_x__x notesLabel;

		public ___x_x__xx_xxx_xx__xx_xx( System.Version version, string title, string notes, string buttonText, bool hideCheckBox, bool highlighted ) {
			this.version = version;
			this.title = title;
			this.notes = notes;
			this.buttonText = buttonText;
			this.hideCheckBox = hideCheckBox;
			this.highlighted = highlighted;
			Build();
		}

		void Build( ) {
			
			Title = title;
			Width = 450;

			// Registers two buttons: one with the caller's text and one whose text comes from a
			// lookup.
			_x__x__x_x__xxx______x_x( buttonText, WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText( Decode( "", "\u0092ËÊ\u0081¦\u00AD}" ), 0 ) );

			Xwt.VBox box = new VBox {
				Spacing = 20
			};

			Content = box;

			Xwt.Label versionLabel =  new ___xx_____x_x_x__xx_x_( WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText( Decode( "ºolxtE\u0007eGZ$86t7\r\u001D\u0005\u0014ëåÓïÁÎÂÔÞ¯¯", "" ), 0, version.ToString( ) ) );
			box.PackStart( versionLabel );

			// Kept in a field rather than a local so that Dispose can release it after the base
			// window.
			notesLabel = new WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_._x_x__xx_xx_x_x__xx_x__x( Ixlerio.__xxxx__xx__x_xxxxxx___.__x__xxx___x_x_x_x_xxxx_.WordEllipsis, false, true, false );
			notesLabel._x_x_xxxxx__xx__xxx_x_x_.____x_x_xxx__xxxx_xx_xx_.___xxxxx__x__x__x_xx__xx ( 0, 0, 5, 5 );
			notesLabel.BackgroundColor = _x_x_____x____xx___xx_._xxxxx__x_x__x__xxxxx_x;
			notesLabel.MarginLeft = 10;
			notesLabel.MarginBottom = 10;
			notesLabel._xxx_x_xx_xx____xx____x = notes;
			box.PackStart( notesLabel );

			// Each time the notes label raises this event, a new timer runs every 500 ms and
			// resets Height to 0 on each tick. Every timer has its own counter, so it ticks at
			// most ten times: --remaining goes 9 … 0, and returning false at 0 stops it.
			notesLabel.__xxx__x_x_x___xxxxx___ += ( object sender, Ixlerio._x____x_x_xx_xxxx__xxxx.___xxx_x__xx__x______ e ) => {
				int remaining = 10;
				Xwt.Application.TimeoutInvoke( 500, delegate {
					// Returning false ends the timer early, so it never sets Height on a dialog
					// that has already been disposed.
					if ( IsDisposed ) return false;
					Height = 0;
					return --remaining > 0;
				} );
			};

			if ( highlighted ) {
				Xwt.Label d = new ___xx_____x_x_x__xx_x_( WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText( Decode( "ÑõÂÆÞß\u0091\u0093½°º\u0096\u008CÞ¤\u009Bt{}xGZbRO0%!?\u0005", "\u0081ÙRçYö" ), 0 ) );
				d.Font = d.Font.WithWeight( FontWeight.Bold );
				box.PackStart( d );
			}

			if ( !hideCheckBox ) {
				// The highlighted flag picks both the checkbox caption and which setting the
				// toggle handler writes.
				skipCheckBox = new __xxx_x___xxxx_____x_xxx( WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText( highlighted ? Decode( "ó×¤\u00A0¼½Ï½\u009F\u0092\u009Cqi=UODVeU+<\u0014+\u0005\u0002;\u0005\u0018âþôë", "ð\u00939ùi\u0096$TÏa" ) : Decode( "LfwqKL\u001Cl0#/!9M.\u001E6\u0010òßñöËÇÔöÙ¤¥½", "®ö]\u0005vmÔ\u0008" ), 0 ) );
				skipCheckBox.Toggled += ( object sender, System.EventArgs e ) => {
					if ( highlighted ) {
						_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx___x_____x__x___x_x = skipCheckBox.State == CheckBoxState.On;
					} else {
						// Checking stores this dialog's version, and unchecking clears the stored
						// value to null.
						_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx_xx____x_xx_x___ = skipCheckBox.State == CheckBoxState.On ? version : null;
					}
				};
				box.PackStart( skipCheckBox );
			}
		}

		/// <summary>
		/// The base window is disposed first, then the notes label this dialog created.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
			notesLabel.Dispose( );
		}

		static string Decode( string text, string key ) {
			char seed = ( char )( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
			char[ ] chars = text.ToCharArray( );
			for ( int i = 0; i < chars.Length; i++ ) {
				chars[ i ] = ( char )( chars[ i ] ^ ( seed + i * 7 ) % 255 );
			}
			return new string( chars );
		}
	}
}
