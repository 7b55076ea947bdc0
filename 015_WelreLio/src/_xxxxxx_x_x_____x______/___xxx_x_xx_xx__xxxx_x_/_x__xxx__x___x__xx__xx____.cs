/*
 * Groups editor commands into two families, attachment commands and media commands. The attachment
 * base exposes static properties that pick the current attachment source from two holders. It also
 * resolves an entry's location and kind from the entry's type, throwing on any unhandled type. The
 * media base enables a command only while current media exists with a non-empty value, then hands
 * execution to ExecuteMedia. The concrete media commands toggle playback, seek by ten seconds or
 * open media through the player.
 */
using System;
using WelreLio._x___xx___x_xx_xx__x____;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x_xxx_xx_x___xx_x__x;
using WelreLio.Data._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx;
using WelreLio._x_x_xx_xx__x___xxxxx._xx_x__xxx_xx_xx_xxx__;
using WelreLio._xxxxxx_x_x_____x______.__x___xx___;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_ {
	public abstract class AttachmentCommand : __x___xx_x_x______xx_x_ {
		
		//Aktueller Attachment-Source
		public static IAttachmentSource CurrentAttachmentSource {
			// Uses the first holder's source when it is non-null; otherwise it falls back to the
			// second holder's value, which may itself be null.
			get {
				if ( _x_x___xx_xx_x____xx_x_x.__x_x___x____xx_____x_ != null ) {
					return _x_x___xx_xx_x____xx_x_x.__x_x___x____xx_____x_;
				}
				else {
					return __xx_xxx__xxx_x_xx_x_x._x_x_x____xx_xx__x_xx_x;
				}
			}
		}
		
		public static bool HasAttachmentSource {
			get {
				// While this flag is set, no source counts, whatever either holder contains.
				if ( __x_x_x_______xx_x_x_xxx._xx____x______x_x_x_x__x ) {
					return false;
				}
				else {
					return _x_x___xx_xx_x____xx_x_x.__x_x___x____xx_____x_ != null || __xx_xxx__xxx_x_xx_x_x._xx_x_x_xxxxx__x_____x_x;
				}
			}
		}
		
		public static bool IsOwnAttachmentSource {
			get {
				// The && short-circuits, so CurrentAttachmentSource is read for the identity check
				// only when HasAttachmentSource is true.
				return HasAttachmentSource && __x_xxxx_xx_x___xxx__.____xx____xx_xx__xx_.___xx_x__x_x______xx_(CurrentAttachmentSource._____xx___xxxxx_x_x_xxxx,CurrentAttachmentSource.Id);
			}
		}

		
		protected void GetAttachmentTarget( _x__xx_xxx___x_xxxxx__xx._xx_x__xxx_xx_xx_xxx__ entry, bool allowSecondary , out string location , out _x___x_xx_x___xxxx__x__x kind ) {
			// Standardwerte
			location = "";
			// The empty location is always overwritten for the three handled types. For the two
			// attachment types, kind keeps this value unless allowSecondary is true.
			kind = _x___x_xx_x___xxxx__x__x._x_xxx___xx_x_x_x__;
			
			// Prüfen ob Attachment
			if( entry._xxxx_x_xx_xx___x_xxx == _x__xxxx_xx__xx_xxx_x_x._x_xx_x_x___x__xxx_ ||
				entry._xxxx_x_xx_xx___x_xxx == _x__xxxx_xx__xx_xxx_x_x._x_xx_x_x______x_x
				){
					// Attachment entries take their location from this field, while DataLink
					// entries read a different field below.
					location = entry._xx___x_x__xx__x_x_____x;
					kind = allowSecondary ? _x___x_xx_x___xxxx__x__x._xxx_xx_xxx_xx__x__x2 : _x___x_xx_x___xxxx__x__x._x_xxx___xx_x_x_x__;
				}
			
			// Prüfen ob DataLink
			if( entry._xxxx_x_xx_xx___x_xxx == _x__xxxx_xx__xx_xxx_x_x.__xx_xx___xx_x_ ){
				location = entry.___x_xxxx__xxx___x__xxx;
				kind = _x___x_xx_x___xxxx__x__x.__xxxxx_x_xxxx_x______;
			}
			
			// Prüfen ob irgentwas anderes (interner error)
			    if( entry._xxxx_x_xx_xx___x_xxx != _x__xxxx_xx__xx_xxx_x_x._x_xx_x_x___x__xxx_ &&
				entry._xxxx_x_xx_xx___x_xxx != _x__xxxx_xx__xx_xxx_x_x._x_xx_x_x______x_x &&
				entry._xxxx_x_xx_xx___x_xxx != _x__xxxx_xx__xx_xxx_x_x.__xx_xx___xx_x_
				){
				// Any type other than the two attachment values and the DataLink value ends here,
				// and the offending type is appended to the decoded message.
				throw new Exception( Decode("\u000B\u000B\t\u000B\näëûóù\u0084ÊÆÍ¡¤¦¸¹\u008D\u009EÑ\u008Cywk/<", "¸ß\u00A0%|\u0081") + $"{entry._xxxx_x_xx_xx___x_xxx}");
			}
		}
/// <summary>
/// XORs each char with (seed + i*7) % 255, where seed is the char sum of the key's first four
/// chars, so the key needs at least four chars. Applying it twice with the same key restores the
/// input.
/// </summary>
private static string Decode(string encoded, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = encoded.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); } return new string(chars); }
	}
	
	
	
	[__x__x________x_x__x__x("Attachment.LearnAboutBrainBox")]
    public class LearnAboutBrainBoxCommand : AttachmentCommand {

		protected override void __xxx_xx__x_xx__x_____x_( ____x__x_xx_x____xxx___x context ) {
			// Sends a string decoded with the local key to this platform call.
			___xxxx_x_x_xx__x_____x.Platform._x___xx___x____xx____x_x(Decode("¦¡¨\u0093\u0099Ë×/pyb2WBTZM'$:u\u0001\u0006\u001DX\u001AêïàµÃÚÎßÓ¦¤ª" , "\u0094£x\u001E`Ï"));
		}
private static string Decode(string encoded, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = encoded.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); } return new string(chars); }
	}
	
	
	
	// Media
	public abstract class MediaCommand : __x___xx_x_x______xx_x_ {
		
		protected abstract void ExecuteMedia( ____x__x_xx_x____xxx___x context );
		
		// Shortcuts
		protected IMediaPlayer MediaPlayer => __xx_xxx__xxx_x_xx_x_x.__xx_xx__x__x_x_xx_xxx_?.Brain?.__xxx_x________xxxxx_x_?._x_x__x___x_______x_x?.____x__x___xx____xxx___x;
		protected _xx__x____x____xxx__x_ CurrentMedia => __xx_xxx__xxx_x_xx_x_x.__xx_xx__x__x_x_xx_xxx_?.Brain?.__xxx_x________xxxxx_x_?._x_x__x___x_______x_x;

        /// <summary>
        /// Gates every media command on current media whose checked string is neither null nor
        /// empty.
        /// </summary>
        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context ) =>
            CurrentMedia != null && !string.IsNullOrEmpty(CurrentMedia._xxxx__x____xxxx__x_xx_x);


        //Übersteuerte Funktionen
		protected override void __xxx_xx__x_xx__x_____x_( ____x__x_xx_x____xxx___x context ){
			// Fixed dispatch step: each concrete media command supplies its own action.
			ExecuteMedia(context);
		}
	}
	
	[__x__x________x_x__x__x("Media.PlayPause")]
	public class PlayPauseCommand : MediaCommand {
		
		protected override void ExecuteMedia( ____x__x_xx_x____xxx___x context ){
			MediaPlayer.__xx__xxx__xxxx____xxxx();
		}
	}
	
	[__x__x________x_x__x__x("Media.Back10Seconds")]
	public class Back10SecondsCommand : MediaCommand {
		
		protected override void ExecuteMedia( ____x__x_xx_x____xxx___x context ){
			// Passes -10, whereas Forward10SecondsCommand passes +10 to the same player method.
			MediaPlayer._xxxxx___x_xxx_x_x__xx_x(-10d);
		}
	}
	
	[__x__x________x_x__x__x("Media.Forward10Seconds")]
	public class Forward10SecondsCommand : MediaCommand {

		protected override void ExecuteMedia( ____x__x_xx_x____xxx___x context ){
			MediaPlayer._xxxxx___x_xxx_x_x__xx_x(10d);
		}
	}



	[__x__x________x_x__x__x("Media.Open")]
	public class OpenMediaCommand : MediaCommand {
		
		protected override void ExecuteMedia( ____x__x_xx_x____xxx___x context ){
			MediaPlayer._xxx___x____xx______x___();
			// Runs after the player call: it resolves a service by its type and passes it this
			// command's context.
			___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<__x_x_x__xxxx__xxxxx_>()._xx_xx__x_x__xx___xxx_xx(context);
		}
	}
}
