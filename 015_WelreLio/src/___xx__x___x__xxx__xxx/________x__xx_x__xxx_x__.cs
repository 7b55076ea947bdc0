/*
 * Builds a small window that pages through tips read from an embedded resource, one title and body
 * at a time. LoadTips parses the resource once into two static lists that every instance shares.
 * The current position lives in a static settings index, so the previous and next buttons, the
 * initial display and Dispose all move the same counter. _xx__x__x_x_x__x________ must run before
 * the window is shown, because it loads the tips and creates the labels that ShowTip fills. A
 * lock-guarded static flag records whether a window is currently on screen; OnShown sets it, and
 * OnClosed and Dispose clear it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Xwt.Drawing;
using Ixlerio;
using Ixlerio.Xwt.Xtensions;
using Xwt;
using WelreLio.Client.Refe___x_x_xx_SjakkColors_;
using WelreLio.___x___xxxxxxx__x____xxx_.Sessions._xxxx_xxx_Local_;
using WelreLio.______xx_xxx__x___x_x_x.Vis_x_____x_x_xx__x_xxx___x____x___x;
using Ixlerio.Xwt.___xxxxxx_x_______x____;
using WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_;
using WelreLio.___xx__x___x__xxx__xxx.This.______x_x_____x_x__x_x_x___xx_x__;
using Label = Xwt.Label;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public class ________x__xx_x__xxx_x__ : _xxxx___x___xx__x__xx__x {
		/// <summary>
		/// Reads and writes go through shownLock, so callers on any thread see a consistent value.
		/// </summary>
		public static bool __x_xx__xx_x__x_xx__x_xx { 
			get { lock ( shownLock ) return isShown;  }
			private set { lock ( shownLock ) isShown = value;  }
		}


		/// <summary>
		/// Static lists filled once per process. Entry n of titles is meant to pair with entry n of
		/// texts.
		/// </summary>
		static List<string> titles;
		static List<string> texts;


		Label titleLabel;
		WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_._x_x__xx_xx_x_x__xx_x__x textLabel;
		Label counterLabel;

		CheckBox showCheckBox;

		/// <summary>
		/// Window height is this base plus whatever height the text label reports, so the window
		/// grows to fit each tip.
		/// </summary>
		const int BaseHeight = 65;

		static bool isShown;
		static readonly object shownLock = new object();

		public ________x__xx_x__xxx_x__( Xwt.Widget parent ) : base( parent ) {
		}

		/// <summary>
		/// Runs only while titles is null, so later calls do nothing.
		/// </summary>
		static void LoadTips( ) {
			
			if ( titles == null ) {
				string df;
				using ( System.IO.StreamReader reader = new System.IO.StreamReader( System.Reflection.Assembly.GetAssembly( typeof( ________x__xx_x__xxx_x__ ) ).GetManifestResourceStream( Decode( "9\u001C\u001EÀûñþð\u008BèÖÉª¼\u00A0¦ó°\u0082\u0082\u008AUmwbBAE\u001Fl\u0013i:-(", "" ) ) ) ) df = reader.ReadToEnd( );

				// Each replacement picks one of two texts depending on a static platform flag.
				// This is applied to the whole resource before it is split.
				df = df.Replace( Decode( "", "" ), WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx ? Decode( "äÃÑ", "\n²\u0008âLzóT\u001Eg\u00ADB©ó" ) : Decode( "qM2+", "Dù_\u0094\u00AD\u009C" ) );
				df = df.Replace( Decode( "¸¶", "" ), Decode( "\u0097", "Õò\u009C8ü" ) );

				titles = new List<string>( );
				texts = new List<string>( );
				// The text is split on '\n' only, so any '\r' stays at the end of a line until
				// Trim removes it from a finished body.
				string[] d = df.Split( '\n' );
				string ddd = "";

				foreach ( string s in d ) {
					// Decode keeps the length, so the title marker is two characters; Substring(2)
					// removes exactly that marker.
					if ( s.StartsWith( Decode( "º\u0080", "\u0083_\u008F'" ) ) ) {
						string dd = s.Substring( 2 );
						titles.Add( dd );
						// A new title closes the body collected so far. That body is trimmed and
						// stored only if something was collected.
						if ( ddd.Length > 0 ) {
							texts.Add( ddd.Trim( ) );
						}
						ddd = "";
					} else {
						// Lines with this six-character prefix are kept without the prefix, and
						// only when the platform flag is set; otherwise they are dropped.
						if ( s.StartsWith( Decode( "ùúÁæã\u008D", "" ) ) ) {
							if ( WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx ) ddd += s.Substring( 6 ).Trim( ) + Decode( "ó", "Õ\u009BÓ´n\u0080c" );
						} else {
							if ( s.StartsWith( Decode( "", "" ) ) ) {
								if ( WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac ) ddd += s.Substring( 8 ).Trim( ) + Decode( "¼", "sÕÇ¥\u0095zÅ" );
							} else {
								// Ordinary lines are appended with a separator, so a body keeps
								// its line structure until it is trimmed.
								ddd += s + Decode( "Ù", "úø2\u00AD" );
							}
						}
					}
				}
				// The last body has no following title to close it, so it is flushed after the
				// loop.
				if ( ddd.Length > 0 ) {
					texts.Add( ddd.Trim( ) );
				}
			}
		}

		public void _xx__x__x_x_x__x________( ) {
			LoadTips( );

			Width = 400;
			Height = BaseHeight;

			BackgroundColor = _x_x_____x____xx___xx_._xx_x_xx_xxxxxxxx_xx__xx;

			Xwt.VBox da = new VBox{ Margin = 1 };
			Content = da;

			Xwt.VBox contentBox = new VBox {
				Margin = 10,
				Spacing = 0
			};
			da.PackStart( contentBox );

			Xwt.HBox dsa = new HBox {
				Spacing = 0
			};
			contentBox.PackStart( dsa );

			titleLabel = new ___xx_____x_x_x__xx_x_ {
				VerticalPlacement = WidgetPlacement.Center
			};
			titleLabel.Font = titleLabel.Font.WithWeight( Xwt.Drawing.FontWeight.Bold );
			dsa.PackStart( titleLabel );

			textLabel = new WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_._x_x__xx_xx_x_x__xx_x__x( Ixlerio.__xxxx__xx__x_xxxxxx___.__x__xxx___x_x_x_x_xxxx_.WordEllipsis, false, true, false );
			textLabel._x_x_xxxxx__xx__xxx_x_x_.____x_x_xxx__xxxx_xx_xx_.___xxxxx__x__x__x_xx__xx ( 0, 0, 5, 5 );
			textLabel.BackgroundColor = _x_x_____x____xx___xx_._xx_x_xx_xxxxxxxx_xx__xx;
			textLabel.MarginLeft = 10;
			textLabel.MarginBottom = 10;
			contentBox.PackStart( textLabel );

			// Resizes the window whenever the label reports a new size. For example, a reported
			// 120 gives a height of 65 + 120 = 185.
			textLabel.__xxx__x_x_x___xxxxx___ += ( object sender, Ixlerio._x____x_x_xx_xxxx__xxxx.___xxx_x__xx__x______ e ) => {
				Height = BaseHeight + e._xx_xxxx__xx__x___x__;
			};

			showCheckBox = new __xxx_x___xxxx_____x_xxx( WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText( Decode( ":ìíÿõÆ\u0086ûßÍ·å\u0081±\u008F\u0090º\u009C\u008CwJfJTF\\AI3", "~ì¯c\u0004)£" ), 0 ) );
			// The checkbox starts from the stored setting and writes every toggle straight back to
			// it.
			showCheckBox.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x____x___xx__xxxxxx__ ? CheckBoxState.On : CheckBoxState.Off;
			showCheckBox.Toggled += ( object sender, System.EventArgs e ) => {
				_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x____x___xx__xxxxxx__ = showCheckBox.State == CheckBoxState.On;
			};
			contentBox.PackStart( showCheckBox );

			counterLabel = new ___xx_____x_x_x__xx_x_ {
				VerticalPlacement = WidgetPlacement.Center,
				MarginRight = 5,				
			};
			___xxxx_____x__x_____x previousButton = new ___xxxx_____x__x_____x( Decode( "", "" ), null ) { VerticalPlacement = WidgetPlacement.Center, MinWidth = 18, MinHeight = 18 };
			___xxxx_____x__x_____x nextButton = new ___xxxx_____x__x_____x( Decode( "ÁôÆèÃÙÖ¨ã\u0090¾\u0091\u0082\u0084\u0098\u008E(DyzELC\u0019|08'5\u000F\u001BA8\u0018üÿ¼éÎÀ", "î\r6cùIÑ" ), null ) { VerticalPlacement = WidgetPlacement.Center, MinWidth = 18, MinHeight = 18 };
			previousButton._______xx__xx__x_____x_x += ( object sender, System.EventArgs e ) => {
				// Stepping back from 0 gives -1, which wraps to the last tip. With 5 tips, 0
				// becomes 4.
				_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__--;
				if ( _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__ == -1 ) _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__ = titles.Count - 1;
				ShowTip( _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__ );
			};
			nextButton._______xx__xx__x_____x_x += ( object sender, System.EventArgs e ) => {
				// Stepping past the last tip wraps to 0. With 5 tips, 4 becomes 5, which equals
				// Count and is reset to 0.
				_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__++;
				if ( _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__ == titles.Count ) _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__ = 0; 
				ShowTip( _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__ );
			};

			dsa.PackEnd( nextButton );
			dsa.PackEnd( previousButton );
			dsa.PackEnd( counterLabel );

			// The stored index may be out of range, for example after Dispose has moved it past
			// the last tip. In that case the window starts again at the first tip.
			if ( _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__ >= titles.Count ||  _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__ < 0 ) {
				_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__ = 0;
			}
			ShowTip( _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__ );
		}

		static string Decode( string text, string key ) {
			char seed = ( char )( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
			char[ ] chars = text.ToCharArray( );
			for ( int i = 0; i < chars.Length; i++ ) {
				chars[ i ] = ( char )( chars[ i ] ^ ( seed + i * 7 ) % 255 );
			}
			return new string( chars );
		}

		/// <summary>
		/// Fills the title, body and counter for one index; the index must be valid for both lists.
		/// </summary>
		private void ShowTip( int index ) {

			titleLabel.Text = titles[ index ];
			string body = texts[ index ].Replace( Decode( "+", "" ), Decode( "¼", "g\u001A×Cü\u009BH¸" ) );
			textLabel._xxx_x_xx_xx____xx____x = body;	
			// The counter is one-based. Index 0 of 12 tips shows 1, then a separator, then 12,
			// each number formatted with a format string.
			counterLabel.Text = ( index + 1 ).ToString( Decode( "rs", "" ) ) + Decode( "suA", "bþ{v\u000F³\u0098/1`béÊ" ) + titles.Count.ToString( Decode( "\u001Ak", "M\u008CM-\u0012|" ) );
		}

		protected override void OnShown( ) {
			base.OnShown( );
			__x_xx__xx_x__x_xx__x_xx = true;
		}

		protected override void OnClosed( ) {
			base.OnClosed( );
			__x_xx__xx_x__x_xx__x_xx = false;
		}

		/// <summary>
		/// Advancing the stored index means the next window opens on the following tip. If that
		/// passes the end, the range check in the build method resets it to 0.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
			textLabel.Dispose( );
			_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx___x___x_x____xx__++;
			__x_xx__xx_x__x_xx__x_xx = false;
		}
	}
}
