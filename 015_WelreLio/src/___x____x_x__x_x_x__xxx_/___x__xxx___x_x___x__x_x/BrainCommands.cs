/*
 * Defines four editor commands, each registered under the command id in its attribute. Each
 * command answers the host's enabled and visible checks, supplies its display name, description or
 * resource keys, and does its work when run. One copies a folder path to the clipboard and creates
 * the folder first if needed. Another awaits a lookup keyed by the current item's Id, copies the
 * result and posts a notification. The cut and alternate paste commands use a focused or target
 * object when one qualifies and otherwise fall back to the platform. Each class carries its own
 * private copy of the same character-transform helper.
 */
using System;
using System.IO;

using Xwt;

using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xx_xx_x__xx______x____x;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
	
	#region Class copy command


	///<summary>
	/// Copying the path to the current Thought's Item folder.
	///</summary>
	[__xx_____xx____x__xx__xx("Edit.CopyPathToItemFolder")]
	public class _x_xx___xxxxx_xx_x___x__ : _xxxxxxx_x__xxxx___xx {
		
		/// <summary>
		/// Enabled only when both flags hold; with either one false the command stays disabled.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_( _xx___xxxx_xx_x___x____ context ) {
			return ______x_x_xxxxxx______xx && _xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_;
		}
		
		protected override void _x__xxx___xxx_xx_xxx_x_( _xx___xxxx_xx_x___x____ context ) {
			
			// Delegates to the static helper below, so the same copy logic can be called without a
			// command instance.
			__xxx___x__x_xx____x__( _x_xx____xxx__xx___x__xx, _x__x____x____x_xx___x.Id );
			
		} // OnRun
		
		///<summary>
		/// Determines the command's displayed name.
		///</summary>
		public override string ___x_xxxx___x_x_xxxx__x( _xx___xxxx_xx_x___x____ context ) {
			
			// With this flag off, the name template (entry 0) is filled with one fixed text and
			// the kind check below is skipped.
			if ( !_xx___x_xxxxx__x__x_xx__ )
				return string.Format( _x___xx__x_____x__xxxxxx.GetText( _x___xxxx_xxxx_x__xx_x_, 0, false ), _x___xx__x_____x__xxxxxx.GetText( Decode( "´d{|wzA\u0005}[*\"-!", "Ò\u001F×0\u000CØç" ), 0, false ) );

			// The kind of the current item selects which text fills the template.
			bool isAlternateKind =
				_x__x____x____x_xx___x.______x___xxxxxx____x_x_ == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.___x_x_x ;
		
			return string.Format( _x___xx__x_____x__xxxxxx.GetText( _x___xxxx_xxxx_x__xx_x_, 0, false ), _x___xx__x_____x__xxxxxx.GetText( Decode( isAlternateKind ? "" : "7äûü÷úÁ\u0085þÐ®¬", "\u0080ë'æ" ), 0, false ) );
			
		}
		
		///<summary>
		/// Determines the command's displayed description.
		///</summary>
		public override string __x__x____xx_xxxx_xxx_x( _xx___xxxx_xx_x___x____ context ) {

			// Same structure as the display name, but reads entry 1 of the template key, which
			// holds the description.
			if ( !_xx___x_xxxxx__x__x_xx__ )
				return string.Format( _x___xx__x_____x__xxxxxx.GetText( _x___xxxx_xxxx_x__xx_x_, 1, false ), _x___xx__x_____x__xxxxxx.GetText( Decode( "\u0008) )\0\u000F\nX2æá÷úÔ", "³ÝÆìÊMê" ), 0, false ) );

			bool isAlternateKind =
				_x__x____x____x_xx___x.______x___xxxxxx____x_x_ == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.___x_x_x ;
		
			return string.Format( _x___xx__x_____x__xxxxxx.GetText( _x___xxxx_xxxx_x__xx_x_, 1, false ), _x___xx__x_____x__xxxxxx.GetText( Decode( isAlternateKind ? "º\u009Bu~u|G\u0007d_Q0+;." : "¾\u009Fqzqp{\u000B`ZT*", "q\nG5âîUZ\u008FdM\u0013÷" ), 0, false ) );

		} // DisplayDescription


		/// <summary>
		/// Resolves the folder path for the given Id and makes sure it exists before copying it, so
		/// a pasted path points at a real directory.
		/// </summary>
		public static void __xxx___x__x_xx____x__( __x_xx____x_xxx__xx_x_xx brain, System.Guid thoughtId ) {

			string path = brain._xx_x___xx_xxxx__xxx_( thoughtId );

				if ( !Directory.Exists( path ) )
					Directory.CreateDirectory( path );
				
				// Runs after any directory creation; if CreateDirectory throws, the clipboard is
				// left unchanged.
				Xwt.Clipboard.SetText( path );

		} // CopyItemFolderPath

		/// <summary>
		/// Only the first four key characters are used: their sum, cut to 16 bits, is the seed.
		/// Each character is XORed with (seed + i*7) % 255, and % binds tighter than ^. For a seed
		/// of 300 the masks are 45 at i=0 and 52 at i=1. The mask never exceeds 254, so only the
		/// low byte of each character changes, and running it again with the same key restores the
		/// input.
		/// </summary>
		private static string Decode( string text, string key ) {
			char seed = (char)( key[0] + key[1] + key[2] + key[3] );
			var chars = text.ToCharArray();

		  for ( int i = 0; i < chars.Length; i++ ) {
			chars[ i ] = (char)( chars[ i ] ^ ( seed + i * 7 ) % 255 );
			}

		  return new string(chars);

		}

		#region Properties
		
		///<summary>
		/// Get the description's resource key.
		///</summary>
		public override string _x_xxxx_xxx____x___x_xx_ { 
			// The description key is the base key with a decoded suffix appended.
			get { return base._x_xxxx_xxx____x___x_xx_ + Decode( "õ×«¨º´\u0086", "" ); }
			}

		#endregion


	} // _x_xx___xxxxx_xx_x___x__
	#endregion

	/// <summary>
	/// Copy Current Thought Web URL command.
	/// </summary>
	[__xx_____xx____x__xx__xx("Edit.CopyWebThoughtURL")]
	public class ___xx_xx_x___x___xx_xx__ : _xxxxxxx_x__xxxx___xx {

		/// <summary>
		/// Requires the flag plus a state equal to one of exactly two values.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_( _xx___xxxx_xx_x___x____ context ) {
			return 
				____xx__xxx_xxx_x______ &&
				( _x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x._____x__x_x_x_x_x__xx == __x____x___x_xxxx_x__x.__xx_x__x_xx_xx_____x_x_ ||
				_x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x._____x__x_x_x_x_x__xx == __x____x___x_xxxx_x__x.__x_x_x___x__xx___x ) ;
		} // IsEnabled
		
		public override bool ___x__x_xxx_x_x_xx_x_( _xx___xxxx_xx_x___x____ context ) {
			
			// Visibility follows the flag alone, so the command can show while disabled.
			return ____xx__xxx_xxx_x______;
			
		} // IsVisible

		
		/// <summary>
		/// An async void method gives the caller no task to observe, so every failure, including
		/// the casts, is caught below and reported.
		/// </summary>
		protected override async void _x__xxx___xxx_xx_xxx_x_( _xx___xxxx_xx_x___x____ context ) {
			try {

				// A failed cast throws InvalidCastException, which the catch block turns into a
				// reported error.
				var current = (__xx_xxxxxxxxx_xxxx_xxxx)_x__x____x____x_xx___x;
				var result = await _x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x.__xxxxx___x_x_x__xxx___.___x__xx__xx_x_x__x__x( _x_xx____xxx__xx___x__xx.____x_xxxx_____xxx_xxxx_, ((__xxx__xx_xxxxxxxxx_____)current).Id, ___xxx_x_x____x__xx_x.______x___xx__ );
				
				string message ;

				// A null Item leaves the clipboard untouched and selects the second message
				// instead.
				if ( result.Item != null ) {
					Xwt.Clipboard.SetText( result.Item );
					// This message takes the item's Name as its format argument.
					message = _x___xx__x_____x__xxxxxx.GetText( Decode( "", "Î¥fsì`\u007F" ), new string[] { current.Name } );
				}
				else
					message = _x___xx__x_____x__xxxxxx.GetText( Decode( "", "E\u0010ÂH³" ), 0, false );

				// The notification is built from the message and two values owned by the same
				// object, then handed over for display.
				var notification = _x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_( message, _x_xx____xxx__xx___x__xx.____x_xxxx_____xxx_xxxx_, _x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_, _x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.__xx__x_x_xx_____xx, _x_x___xxxx__xx____xx_x_.__x__xx_xx___x_x__x__x_ );
				_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_( notification );
				
			} catch ( Exception ex ) {
				// Reports a localized text together with the exception's own message.
				_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_( _x___xx__x_____x__xxxxxx.GetText( Decode( "\"\u0013\u000E÷êõü\u008EâÊÜÈí\u0089¾¨¦²\u0085\u009B\u008Edbe]mTBF", "" ), 0, false ), ex.Message );
			}
		}

		private static string Decode( string text, string key ) {
			char seed = (char)( key[0] + key[1] + key[2] + key[3] );
			var chars = text.ToCharArray();

		  for ( int i = 0; i < chars.Length; i++ ) {
			chars[ i ] = (char)( chars[ i ] ^ ( seed + i * 7 ) % 255 );
			}

		  return new string(chars);

		}

	} // ___xx_xx_x___x___xx_xx__


	#region Class cut command

	/// <summary>
	/// Cuts the current selection in a thought.
	/// </summary>
	[__xx_____xx____x__xx__xx("Edit.Cut")]
	public class __xx_xx___x_____xxxx___ : _xxxxxxx_x__xxxx___xx {
			
		/// <summary>
		/// The else-if chain binds to the inner if, so all the branches below apply only while the
		/// outer flag is set. The first branch whose condition holds decides the result.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_( _xx___xxxx_xx_x___x____ context ) {

			if ( __x_x_x___x_xx___x_xx )
				if ( !___x_xx_xxxxxx_xx___xx__ )
					return _xxx__xx__x_x____xx_____._xx_x____x_x_x_____xx != null &&
						_xxx__xx__x_x____xx_____._xx_x____x_x_x_____xx.____x____x_xxx_x__x____ &&
						_xxx__xx__x_x____xx_____._xx_x____x_x_x_____xx.__xxx________xx_xx_x___x.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ ;

				else if ( __xxx_x__xx_x_x__xx_xx__._____x_xxx__xx__xx___x__ )
					return 
						_xxx__xx__x_x____xx_____._xxx_xxxxx___xx_____x_x_._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ ;

				else if ( _xxx__xx__x_x____xx_____._xxxxx_____x_x__x_x_x_xx != null && _xxx__xx__x_x____xx_____._xxxxx_____x_x__x_x_x_xx._x_x_x_x_x__x_x_xx_xx_xx.___x____xx__xx_xxxx__xxx )
					return 
						_xxx__xx__x_x____xx_____._xxxxx_____x_x__x_x_x_xx._x_x_x_x_x__x_x_xx_xx_xx._xxx_x__x____xxxx_xx_xx_.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ ;
				
				
				else if ( _x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_ != null && ( (WindowFrame)_x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_ ).HasFocus ) {
					// && binds tighter than ||, so either pair of flags being true enables the
					// command.
					var tv = _x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_;
					return tv._x____xxx____x_xxx___xxx && tv._x__x_____xx_xxx____x_x
					        || tv.__x_xxxx_xx__xxxxxx_x_ && tv._xxxxxxxxxxxx_x____x__x_;
			}
				
				
				else if ( _xxx__xx__x_x____xx_____._xx_x____x_x_x_____xx != null && _xxx__xx__x_x____xx_____._xx_x____x_x_x_____xx.____x____x_xxx_x__x____ )
					return 
						_xxx__xx__x_x____xx_____._xx_x____x_x_x_____xx.__xxx________xx_xx_x___x.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ ;	
			
			// Reached when the outer flag is off or no branch matched, so the command then
			// defaults to enabled.
			return true;
			
		} // IsEnabled

		public override string ___x_xxxx___x_x_xxxx__x( _xx___xxxx_xx_x___x____ context ) {
			if ( __xxx_x__xx_x_x__xx_xx__._____x_xxx__xx__xx___x__ ) {
			// Under the outer condition, whether this string is empty picks between two texts;
			// without the outer condition the base name is used.
			if (
				__x_x_x___x_xx___x_xx &&
				!string.IsNullOrEmpty(
				_xxx__xx__x_x____xx_____._xxx_xxxxx___xx_____x_x_._xx__x_x______x___xxx_
				) )
				return _x___xx__x_____x__xxxxxx.GetText( Decode( "", "\r¯t¤®¬\u000F" ), 0, false );
			return _x___xx__x_____x__xxxxxx.GetText( Decode( "i^UR'#0u'\r\u0019\u0003PÆùçÜÓÇÂøÒ°®", ")hY?*ëêÛÓ\u0094ê\u00AD\u009C" ), 0, false ); 
			}
		return base.___x_xxxx___x_x_xxxx__x( context );
		}

		public override string __x__x____xx_xxxx_xxx_x( _xx___xxxx_xx_x___x____ context ) {
			if ( __xxx_x__xx_x_x__xx_xx__._____x_xxx__xx__xx___x__ ) {
			// Mirrors the display-name choice, using entry 1 of each resource.
			if ( __x_x_x___x_xx___x_xx && !string.IsNullOrEmpty( _xxx__xx__x_x____xx_____._xxx_xxxxx___xx_____x_x_._xx__x_x______x___xxx_ ) )
				return 
					_x___xx__x_____x__xxxxxx.GetText( Decode( "", "D!HÌ%" ), 1, false );
				return 
					_x___xx__x_____x__xxxxxx.GetText( Decode( "ù®¥¢·³\u0080Å·\u009Dh|!UhPm@V-\t!!9", "Î¿Eæ¬Y\u0080±\u001EèÒ" ), 1, false );
			}
		return base.__x__x____xx_xxxx_xxx_x( context );
		}
		#region Action

		protected override void _x__xxx___xxx_xx_xxx_x_( _xx___xxxx_xx_x___x____ context ) {
			// The method call runs only when both flags hold. A true result means the cut was
			// handled here, so the platform fallback is skipped.
			if ( __x_x_x___x_xx___x_xx && _xxx__xx__x_x____xx_____.____x__x_xx_xx_xxx_x_x_x && _xxx__xx__x_x____xx_____._xxx_xxxxx___xx_____x_x_._x___xx_xx_xx__x__x_x_x() )
				return;

			_xxxxx_____x_xxxx___x.Platform.__x_x_xxx_xx_x_xx_x__xx_( );
		} // OnRun
		#endregion Action

		/// <summary>
		/// Fixed at false for this command.
		/// </summary>
		public override bool _________xxxx__xx_xxx { get { return false; } }

		private static string Decode( string text, string key ) {
			char seed = (char)( key[0] + key[1] + key[2] + key[3] );
			var chars = text.ToCharArray();

		  for ( int i = 0; i < chars.Length; i++ ) {
			chars[ i ] = (char)( chars[ i ] ^ ( seed + i * 7 ) % 255 );
			}

		  return new string(chars);

		}
		}
	#endregion

	#region Class paste alternative command
	///<summary>
	/// Pastes the clipboard in an alternate way.
	///</summary>
	[__xx_____xx____x__xx__xx("Edit.PasteAlternate")]
	public class _x__xx__xx_x____x__xx_xx : _xxxxxxx_x__xxxx___xx {
		
		public override bool ___x__x_xxx_x_x_xx_x_( _xx___xxxx_xx_x___x____ context ) {
			// With no object present the command is hidden rather than failing on a null
			// dereference.
			if ( _xxx__xx__x_x____xx_____ == null )
				return false;
			return _xxx__xx__x_x____xx_____.____x__x_xx_xx_xxx_x_x_x;
		}
		
		public override bool __x__x_x_____x____x_xxx_( _xx___xxxx_xx_x___x____ context ) {
			// Reuses the visibility check, so the null guard also protects this flag read.
			return 
				___x__x_xxx_x_x_xx_x_( context ) &&
				___x_xx_xxxxxx_xx___xx__ ;
		} // IsEnabled

		public override string _x_xxxx_xxx____x___x_xx_ {
			get {
				// Replaces the base resource key entirely instead of appending to it.
				return Decode("SxsHM]^o\r+?)J;\u0013\nôâÏùèÆØßÙË£", "¸ÏÏ·\u0098,ì[\u0013-0" );
			}
		}

		public override string _x___xxxx_xxxx_x__xx_x_ {
			get {
				// The flag picks one of two decoded template keys.
				if ( _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.___x_x_x_x_xx_xxxxxx__x_ )
					return Decode("I~urGCP\u0015\u0007-9#p5\r\0\u000EäßæâõâÄÀÔ¡³º¼²\u0084", "" );
				return Decode("\u007FíúUQ_R\u0007\u001A=3juu<?1 (8<., ..Â", "«aíã\u0002" );
			}
		}

		protected override void _x__xxx___xxx_xx_xxx_x_( _xx___xxxx_xx_x___x____ context ) {
			_xxxx_xx____x_xx__xx target = _x__xxxx_x_x__x_x_xx___x;
			// `is null` ignores any overloaded equality operator. A missing target, or one whose
			// flag is false, sends the paste to the platform instead.
			if ( !( target is null ) && target._xx_x_x___x_________x_x ) {
				target._______x_x__x___xx_x__xx();
			} else {
				_xxxxx_____x_xxxx___x.Platform._x__x_x____x_xxxx___x_( );
			}
		} // OnRun

		private static string Decode(string text, string key ) {
			char seed = (char)( key[0] + key[1] + key[2] + key[3] );
			var chars = text.ToCharArray();

		  for ( int i = 0; i < chars.Length; i++ ) {
			chars[ i ] = (char)( chars[ i ] ^ ( seed + i * 7 ) % 255 );
			}

		  return new string(chars);

		}
	}
	#endregion

}
