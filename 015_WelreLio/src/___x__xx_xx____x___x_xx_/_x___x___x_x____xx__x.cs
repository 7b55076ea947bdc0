/*
 * Keeps named snapshots of the current style state (font name, notes style, colour dictionary,
 * wallpaper alignment) together with a copy of the wallpaper, each stored as a file in a backup
 * directory. The file name is the snapshot name, a separator and a hash built from the wallpaper
 * size, the first 2048 wallpaper bytes and the state's JSON. Saving recomputes that hash and only
 * produces a new file when the path changes. Listing rescans the directory until no two files
 * share a name, then builds instances in sorted order and handles the unregistered entry
 * separately. Importing checks a zip file and copies it into the backup directory; restoring
 * unpacks it, applies the stored JSON and refreshes engines and front ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Sys.View;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx;
using WelreLio.___x___________xx_x_xx;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_ {

public class _x___x___x_x____xx__x {
	/// <summary>
	/// Snapshot name without the hash suffix; an empty name makes saving do nothing.
	/// </summary>
	private string name;

	/// <summary>
	/// Text after the last separator in the file name, or empty when there is no separator;
	/// GetHashCode parses it.
	/// </summary>
	private string hash;

	/// <summary>
	/// Current file path; Equals compares instances only by this value.
	/// </summary>
	private string filePath;

	/// <summary>
	/// Set by the listing method on the first file when nothing was selected, and on the file equal
	/// to the selected one.
	/// </summary>
	public bool __xxx_xxxx___x_xx_x_x_x;

	private static readonly ILogger Log = _xx___x_xx__x___x_x_x_x.GetLogger( Decode( "rEQy0(99p!\t\0\u0011õçÿ¸ÉÌÎßÜ", "" ) );

	public string __x_x__x____x__xx____xx => filePath;

	/// <summary>
	/// Set by the listing method only on the entry whose name equals UnregisteredName.
	/// </summary>
	public bool __x_xxx_xx___x__xxx___x_;

	/// <summary>
	/// Localized name for the unregistered snapshot; the listing method compares file names against
	/// it to single out that entry.
	/// </summary>
	private static readonly string UnregisteredName = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
		Decode( "©\u009D\u009Aoev6]TL]U\u0016!5:;K/\u0006\tõçâÅøÐßÛ×§´", "" ), 0, false );

	public string __xxx___xx_x__x__x_xx_ => name;

	/// <summary>
	/// Separates the name from the hash in file names; the last occurrence is used, so a name may
	/// itself contain the separator.
	/// </summary>
	private static readonly string HashSplitter = Decode( "#(!\u000E", "" );

	/// <summary>
	/// Splits only the hash out of the file name; for "work" + separator + "abc" + extension, hash
	/// is "abc" and name stays as passed.
	/// </summary>
	private _x___x___x_x____xx__x( string backupName, string backupFile ) {
		name = backupName;
		filePath = backupFile;
		string fileName = Path.GetFileNameWithoutExtension( backupFile );
		int pos = fileName.LastIndexOf( HashSplitter, StringComparison.Ordinal );
		hash = pos == -1 ? "" : fileName.Substring( pos + HashSplitter.Length );
	}

	/// <summary>
	/// The unregistered info
	/// </summary>
	/// <returns></returns>
	public static _x___x___x_x____xx__x _x_xx_x_xx_x__x___x__() {
		// Goes through the same create-and-save path as any named snapshot.
		return __xxx_xxxxxxx__xxx_x_x__( UnregisteredName );
	}

	/// <summary>
	/// The starting path comes from the bare name without a hash, so the save call that follows
	/// always sees a different path and tries to move to the hashed one.
	/// </summary>
	public static _x___x___x_x____xx__x __xxx_xxxxxxx__xxx_x_x__( string backupName ) {
		_x___x___x_x____xx__x backupInfo = new _x___x___x_x____xx__x( backupName,
			_xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________.__xx____xx__x_x_x___x( backupName ) );
		backupInfo.__x__xx_xxx__x_xxxx_xx_();
		return backupInfo;
	}

	/// <summary>
	/// Save the inner file
	/// </summary>
	public void __x__xx_xxx__x_xxxx_xx_() {
		if ( String.IsNullOrEmpty( name ) ) {
			return;
		}

		// Copies the current style state into a fresh object; its JSON feeds both the hash and the
		// saved settings file.
		__x_xx____x_x_x_xx_xxx oldData = new __x_xx____x_x_x_xx_xxx();
		_xxxx_____xxxx__x_x__xx_ oldState = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx.__xx_xx_x__xxx_x___x._xxxx_xxxx__xx_xxx__x___;
		oldData.FontName = oldState.____xxxxxx_x__xxx_x__x;
		oldData.MarkdownNotesStyle = oldState._x____xxxx_xxxxxx__xxxx_;
		oldData.ColorDict = oldState._x__xx______x_x_x_xx_xx_.___x_x__x_x__xx_x___;
		oldData.WallpaperAlignment = oldState.___xx___xxx_______x_x__x;

		String apid = "";

		// Gets the wallpaper path; when it is null or empty, no wallpaper data goes into the hash.
		string picturedir = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx._xxxxxx_xxxxx_xx__x__x_( false );
		if ( !String.IsNullOrEmpty( picturedir ) ) {
			if ( File.Exists( picturedir ) ) {
				string wallpaperCopy = _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._xx___x_x_xx_x__xx_xx__x( name );
				try {
					// Overwrites any earlier copy for this name; a failed copy is only logged and
					// saving goes on.
					File.Copy( picturedir, wallpaperCopy, true );
				} catch ( System.Exception e ) {
					Log._____x___x___xx_xx_xx_x_(
						_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
							String.Concat( Decode( "ýÁ×ß¨®ò\u00AD\u008FÇ\u008D\u009A\u008C}+exLK^TL&8q,0F", "ÔÎ'ÝsÞií" ), wallpaperCopy,
								Decode( ">\u0008\u000C", "Lq3- ÚB" ), String.Format( "{0}", e ) ) ) );
				}

				FileInfo wallpaperInfo = new FileInfo( picturedir );
				// Fingerprint is the byte length followed by 512 Int32 values as decimal text; a
				// file shorter than 2048 bytes makes ReadHeader return "", leaving only the
				// length.
				apid = wallpaperInfo.Length.ToString() + ReadHeader( picturedir, 512 );
			} else {
				Log.___x_____xx_x__x____xx__(
					_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
						Decode(
							"rȄ0߀ڨi߼_0ܯ}N߹ç[.6Lݓ ލ}\x20ee2,ݟ҉Pނ\x24ef_ݥ×8߽\x2023hܸÚ\x10ec7ެ>ڡ¬ރR~bͱ\x208d1ۑhЍÜۍ\x2094wǽڵ\x00defSςݤáͭR܂ӫ$p\x0000ݨO܌{ބM\x20e8).+ڛ¼$\x2b7b§.0Þڎo\x009ecA,2؞ã1", "«yMç\u0001Y" ) + name +
						Decode( "äê¥°º\u008B\u0088Ô\u0092p*|qlUDZ\\c", "\\r¸<\u0002,¢\u007Fez" ) ) );
			}
		}

		String filemirtah = JsonConvert.SerializeObject( oldData );

		// Joins the wallpaper fingerprint and the JSON, so changing either the settings or the
		// wallpaper's size or first bytes yields a different hash and path.
		apid += filemirtah;

		string hashText = _x__x___xxxxxx__x_xxxxxx.__x___xxxxxx___xxxxxx__( apid ).ToString( Decode( "É", "^¸q)6¤uG\\¢" ) );
		string newFilePath = _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________.__xx____xx__x_x_x___x( name + HashSplitter + hashText );

		// Same state gives the same path, so an unchanged snapshot is left as it is.
		if ( filePath == newFilePath ) {
			return;
		}

		// The old path goes to this helper first; the path, settings file and archive are only
		// updated when it returns true, otherwise an error is logged and filePath stays.
		if ( WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_.__xx_x__x__x__x_x_x__x( filePath ) ) {
			filePath = newFilePath;
			// Writes the JSON without a trailing newline; Newtonsoft's default formatting puts it
			// on one line, which the restore method reads back with ReadLine.
			using ( StreamWriter file = new StreamWriter(
				_xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._xx___xxxxx__xxx__xx_x_( name ), false ) ) {
				file.Write( filemirtah );
			}

			string sourceDir =
				_xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._x_x___x_______x__xx___( name );
			WelreLio._x_______xxx_xxx__x_x_.__xx__x_x_x_xxx_xxx__x_._xxxx_x_x_xx________x___( newFilePath, sourceDir );
			Log._x_xxx______x_xx___x__x(
				_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( Decode( "(ëï±ì÷ÃÀÑ\u009Bå", "sè" ) + name +
					Decode( "S[õèã·íÄÚÖÞï", "\u0093öôôÆ\u008B§Á®" ) ) );

			WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_.____x_xx__xx_xx__xxx__( _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._x_xxxx_x_x_xxxxx___x_x(), true );
		} else {
			Log._____x___x___xx_xx_xx_x_(
				_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
					Decode( "eLZ\u001C6i?!;\u0017\u001B\u0001\u0013õí¯âõÁÆ×\u0099ç", "" ) + name +
					Decode( "××\u009CcnunQL\u0010CV l<6\u0005H\t\u001F\u0011á«ñöÕËÊ\u0095Ò¬¾ñººÆ\u0089\u0091\u0097f~t|1", "" ) ) );
		}
	}

	/// <summary>
	/// Logs and then hands filePath to the same helper that save calls on an old path; the listing
	/// method uses this on a redundant unregistered entry.
	/// </summary>
	public void __xxx__xx_xx__x___x_x__() {
		Log._x_xxx______x_xx___x__x(
			_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
				Decode( "«эږϜ؞Ư/.ZԐm{WpƬ0\x20f626ͳՋ\x20c2P@\u0081;eӞ8\\`ǧ曠թvӌd`šݕ]\u0007\u0563\x0b(", "\\¸6\u0005¸ä/é" ) + name +
				Decode( "\n", "[J\u009FÞhÄÌ%" ) ) );
		WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_.__xx_x__x__x__x_x_x__x( filePath );
	}

	/// <summary>
	/// XORs each character with (seed + 7 * index) % 255, where seed is the sum of the first four
	/// key characters; for a sum of 300 the masks are 45, 52, 59 and so on.
	/// </summary>
	private static string Decode( string text, string key ) {
		char seed = (char)( key[0] + key[1] + key[2] + key[3] );
		char[] chars = text.ToCharArray();
		for ( int i = 0; i < chars.Length; i++ ) {
			chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
		}

		return new string( chars );
	}

	/// <summary>
	/// Restart apps
	/// </summary>
	/// <param name="restartSearch">Update searchApp</param>
	/// <param name="updateFrontEnd">Update frontEnd</param>
	public static void _xxx__x_x_x__xxx_x_xxxxx( bool restartSearch = false, bool updateFrontEnd = false ) {
		// Every engine from the helper gets the second call; the first runs only when
		// restartSearch is set. Front-end widgets are refreshed only when their search owner
		// matches data on both compared values.
		_x____x_xx_____xx_xx_x_ data = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx;
		foreach ( _x____x_xx_____xx_xx_x_ engine in _xxxxxxxx_xx__x___xx_x__._xx__xxxxxx__xxxx_xxx__._xxxxx___x__x__xxxx___x( data.__xx_xx_x__xxx_x___x.__xxx____x_x_xx_x_xxxx_x ) ) {
			if ( restartSearch ) {
				engine.______xxxxxx_x_xx_x_x_x_._x_x_xxx_xxx__xx__xx___x( true );
			}

			engine.______xxxxxx_x_xx_x_x_x_._xx_x_xxxx_____x_xxxx___();
		}

		if ( updateFrontEnd ) {
			foreach ( __x__xxx______x_x_x_____ gui in __x__xxx______x_x_x_____.____xx_xxx__xxxx_x_x_ ) {
				foreach ( _xx__xxxxxxxx_____xx_x_ embedder in gui.___x__x_xx_x__xxxxx_x_xx.__x_xxxx___xxxx___x__x_x.______xx___x_xx____x__ ) {
					Widget widget = embedder._xx__x_x_x___xxx_xx_xxxx;
					if ( widget is __xxx_xxx__xx_x_x__ ) {
						_x_xxxxxxxxx______x_x__ search = ( widget as __xxx_xxx__xx_x_x__ ).__x_xxx_x_xx_x_________;
						if ( search != null && search.__x___xxxx_x___xx_x_xx_x != null &&
						     ( (_x____x_xx_____xx_xx_x_)search.__xxx_xxxx_________x_ ).__x__xxx__xx_x_xx____ == data.__x__xxx__xx_x_xx____ ) {
							if ( ( (_x____x_xx_____xx_xx_x_)search.__xxx_xxxx_________x_ ).__xx_xx_x__xxx_x___x.__xxx____x_x_xx_x_xxxx_x
								    ._x__x_x__x__xx___xx_x_ ==
							    data.__xx_xx_x__xxx_x___x.__xxx____x_x_xx_x_xxxx_x._x__x_x__x__xx___xx_x_ ) {
								// Runs the handler with null sender and arguments.
								search.__x___xxxx_x___xx_x_xx_x._xx_x_x_xx__x_xx_x__x__x( null, null );
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns snapshots sorted by file name, with the unregistered entry first when it is kept, or
	/// an empty array when a duplicate cannot be handled.
	/// </summary>
	public static _x___x___x_x____xx__x[] _xx____x__xxxxx_x____( _x___x___x_x____xx__x selected ) {
		Log._x_xxx______x_xx___x__x(
			_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
				Decode( ",\u0017\rôîàò¼×ÂÔÕÚµí¸²\u0091\u009DÞÙÐ", "ëÑ|1þ©\u0098\u00819Ë\u009B¯K" ) ) );

		string backupDir = _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._x_xx____x_x_xxxx_______();
		List<string> files = null;
		bool noDuplicates = false;
		// Each pass sorts the files and compares neighbours by stripped name; at most one
		// duplicate is handled per pass before the directory is read again.
		while ( !noDuplicates ) {
			files = Directory
				.GetFiles( backupDir, Decode( "í", "A\u00AD\u0081WF\u0097û" ) + WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_._x___x_____x_x__xx_x___x )
				.ToList();
			files.Sort();

			noDuplicates = true;
			for ( int i = 0; i < files.Count - 1; i++ ) {
				String currentName = ___xxxx_xx_x_xxxxxxxxxxx( files[i] );
				String nextName = ___xxxx_xx_x_xxxxxxxxxxx( files[i + 1] );
				if ( currentName == nextName ) {
					Log.___x_____xx_x__x____xx__(
						_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
							Decode( "XFFTLV(*t:B\r\u0005\u0007\u0012ìïòîÄ\u0088ÛÞØ©®èù", "b\u007FíL\u009FRcæ" ) + currentName ) );
					noDuplicates = false;
					FileInfo fileInfo = new FileInfo( files[i] );
					FileInfo apptype = new FileInfo( files[i + 1] );
					// Hands over the older file of the pair by LastWriteTime (files[i] on a tie);
					// true restarts the scan, false logs an error and gives up.
					if ( WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_.__xx_x__x__x__x_x_x__x( fileInfo.LastWriteTime > apptype.LastWriteTime ? files[i + 1] : files[i] ) ) {
						break;
					}

					Log._____x___x___xx_xx_xx_x_(
						_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
							Decode( "\u0084¯»û\u0097Ê\u0095\u009Dlbzp<G_ATV%, >B=\u0018\u0012\u0013à¬", "l%Òc]ý¿DJy¶" ) + currentName ) );
					return new _x___x___x_x____xx__x[] { };
				}
			}
		}

		List<_x___x___x_x____xx__x> backups = new List<_x___x___x_x____xx__x>();
		_x___x___x_x____xx__x unregistered = null;
		for ( int i = 0; i < files.Count; i++ ) {
			_x___x___x_x____xx__x backup = new _x___x___x_x____xx__x( ___xxxx_xx_x_xxxxxxxxxxx( files[i] ), files[i] );
			// With no selection the first sorted file is marked; if that file is the unregistered
			// entry and gets dropped later, nothing stays marked.
			if ( selected == null && i == 0 ) {
				backup.__xxx_xxxx___x_xx_x_x_x = true;
			}

			// Uses the overloaded ==, so an instance from an earlier listing matches by file path.
			if ( backup == selected ) {
				backup.__xxx_xxxx___x_xx_x_x_x = true;
			}

			if ( backup.name == UnregisteredName ) {
				unregistered = backup;
				unregistered.__x_xxx_xx___x__xxx___x_ = true;
			} else {
				backups.Add( backup );
			}
		}

		// An unregistered entry whose hash matches a named snapshot is handed to its own removal
		// method and dropped; if it was selected, the matching snapshot takes the selection.
		if ( unregistered != null ) {
			foreach ( _x___x___x_x____xx__x backup in backups ) {
				if ( backup.hash == unregistered.hash ) {
					if ( selected == unregistered ) {
						backup.__xxx_xxxx___x_xx_x_x_x = true;
					}

					unregistered.__xxx__xx_xx__x___x_x__();
					unregistered = null;
					break;
				}
			}
		}

		if ( unregistered != null ) {
			backups.Insert( 0, unregistered );
		}

		return backups.ToArray();
	}

	/// <summary>
	/// Find inner file from the zip file
	/// </summary>
	/// <param name="zipPath"></param>
	/// <returns></returns>
	public static _x___x___x_x____xx__x _xx____x_xx__xx___xx_x_( string zipPath ) {
		// Returns null for a missing file, a file the zip reader cannot open, or a zip without the
		// required entry.
		if ( !File.Exists( zipPath ) ) {
			return null;
		}

		try {
			bool isValidZip = false;
			using ( FileStream fs = File.OpenRead( zipPath ) ) {
				using ( ZipFile zf = new ZipFile( fs ) ) {
					foreach ( ZipEntry item in zf ) {
						if ( item.Name == Decode( "", "Á¹Ø\u008E§ôÂ\u000C'Þ\u0096" ) ) {
							isValidZip = true;
							break;
						}
					}

					if ( !isValidZip ) {
						Log._____x___x___xx_xx_xx_x_(
							_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
								Decode( "áÁÀÜ¨¢¶ù¢\u0095\u008F\u009C\u0092PcwtE\t\u000E{Sc.0,>H\u0007\u0007\u0014ì©öþòÀ\u008CÕÕ´¦«ö´\u008AË", "×ðúäAÖp!" ) + zipPath ) );
						return null;
					}
				}
			}
		} catch ( System.Exception e ) {
			Log._____x___x___xx_xx_xx_x_(
				_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
					String.Concat( Decode( "π\u0085\x07eƿ.ôñ", "H\u009AÀ÷zAÐØ" ), zipPath,
						Decode( "£´ÞÚÊÕÇÊ¬£½àÁ", "\u001B96\u00037\u0085ª½x=°}=IX" ), String.Format( "{0}", e ) ) ) );
			return null;
		}

		// The name comes from the original path with the hash removed; the copy keeps the full
		// file name, so the hash survives into the new instance.
		string backupName = ___xxxx_xx_x_xxxxxxxxxxx( zipPath );
		string localPath = Path.Combine( _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._x_xx____x_x_xxxx_______(), Path.GetFileName( zipPath ) );

		// Overwrites any file of the same name in the backup directory; a failed copy is not
		// caught here.
		File.Copy( zipPath, localPath, true );
		Log._x_xxx______x_xx___x__x(
			_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
				Decode( "˭É\x208b}]ŉ϶Ɋԧُ`\x09ba6Ũ\"&`аڥԘߛۣݜW؋ɚ݅֐ଲd\x0d79鲸ڗֹKξͽ_", "ÐK\u009C,\t\u0008þ¯2\u001A\u00A0 ¿" ) + backupName +
				Decode( "\x2733\u2777ҏ՗*ʮu\x0020޳ʑ列랄\x20a5JC\x20ed\x06ǨʵБ搐➓Ϡ̸眔鍚chઠݬ化ؤ㝤짘믨디祼", "Jû<à3" ) ) );
		return new _x___x___x_x____xx__x( backupName, localPath );
	}

	/// <summary>
	/// Overwrite the source directory
	/// </summary>
	/// <param name="data"></param>
	public static void _xx_x__x__xx______xx___x( Xwt.ITransferData data ) {
		// Only the first URI is read; when the import returns null, restoring is skipped.
		_xx____x_xx__xx___xx_x_( data.Uris[0].AbsolutePath )?.____xx____xxxx__x_x_x_();
	}

	/// <summary>
	/// True only for non-null data with exactly one URI whose extension equals the backup file
	/// extension.
	/// </summary>
	public static bool _x_xxxxx__x_x_xxxxxxx_( Xwt.ITransferData data ) {
		return data != null && data.Uris != null && data.Uris.Count() == 1 &&
		       Path.GetExtension( data.Uris[0].AbsolutePath ) == WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_._x___x_____x_x__xx_x___x;
	}

	/// <summary>
	/// Reads count Int32 values (4 * count bytes) and joins their decimal texts; any exception,
	/// including running out of bytes, is logged and gives "".
	/// </summary>
	private static String ReadHeader( String path, int count ) {
		try {
			BinaryReader reader = new BinaryReader( new FileStream( path, FileMode.Open, FileAccess.Read ) );
			StringBuilder builder = new StringBuilder();
			for ( int i = 0; i < count; i++ ) {
				builder.Append( reader.ReadInt32().ToString() );
			}

			reader.Close();
			return builder.ToString();
		} catch {
			Log._x_xxx______x_xx___x__x(
				_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
					Decode( "x#'w#~\u0017\t\u0012\u001E¡êæøüÖÒ\u0092ß©««õ", "ùi$³¾dg¬yM" ) + path +
					Decode( "ø", "®Ê5(Æ\u0091åØ" ) ) );
			return "";
		}
	}

	/// <summary>
	/// Return file name without the hash suffix and extension
	/// </summary>
	/// <param name="path"></param>
	/// <returns></returns>
	public static String ___xxxx_xx_x_xxxxxxxxxxx( String path ) {
		// For name + separator + hash + extension this returns name; without a separator the whole
		// name without extension is returned.
		String fileName = Path.GetFileNameWithoutExtension( path );
		int pos = fileName.LastIndexOf( HashSplitter, StringComparison.Ordinal );
		if ( pos != -1 ) {
			fileName = fileName.Substring( 0, pos );
		}

		return fileName;
	}

	/// <summary>
	/// Restore the inner file to the container directory
	/// </summary>
	public void ____xx____xxxx__x_x_x_() {
		string sourceDir =
			_xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._x_x___x_______x__xx___( name );
		// Passes the archive path and this name's source directory with false before anything is
		// read, so the settings file read next comes from that step.
		WelreLio._x_______xxx_xxx__x_x_.__xx__x_x_x_xxx_xxx__x_.__xxxxx__x____xxxx___( filePath,
			sourceDir, false );

		string picturedir = _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._xx___xxxxx__xxx__xx_x_( name );
		if ( !File.Exists( picturedir ) ) {
			throw new Exception( Decode( "", ",\u008D.\u0001{·?ú" ) );
		}

		__x_xx____x_x_x_xx_xxx RestoreInfo = null;

		string brainpath = "";

		using ( StreamReader file = new StreamReader( picturedir ) ) {
			// Only the first line is deserialized; an empty file throws instead of applying null
			// settings.
			if ( ( brainpath = file.ReadLine() ) == null ) {
				throw new Exception( Decode( ":\u001D\u0019îï¿ÔðÇÉàÓ§¤µíþ\u0086\u008D\u009DÚlfd7l@MW\u001A5 *v7\u0017\u0004\u001CYæîâð", "" ) );
			}
		}

		RestoreInfo = JsonConvert.DeserializeObject<__x_xx____x_x_x_xx_xxx>( brainpath );

		_x____x_xx_____xx_xx_x_ new1 = __x__xxx______x_x_x_____._x___x_xxx_xx_x_x__xx_xx;

		string srcDir = _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._xx___x_x_xx_x__xx_xx__x( name );
		// The wallpaper copy is optional; without it the settings are applied with a null stream.
		if ( File.Exists( srcDir ) ) {
			using ( FileStream stream = File.OpenRead( srcDir ) ) {
				new1.___xx__x_x_xx_xx_xxxx_x_( RestoreInfo, stream );
			}
		} else {
			new1.___xx__x_x_xx_xx_xxxx_x_( RestoreInfo, null );
		}

		new1.__xx_xx_x__xxx_x___x.__x_xxxx_xxxxx___x_x__x();

		// Restarts search in every engine but leaves front ends as they are.
		_xxx__x_x_x__xxx_x_xxxxx( true, false );
		WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_.____x_xx__xx_xx__xxx__( _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._x_xxxx_x_x_xxxxx___x_x(), true );

		Log._x_xxx______x_xx___x__x(
			_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
				Decode( "ÑäöºÕÀÊÛØäì", "ie\u0012¤\u008A³µ?@þÒ" ) + name +
				Decode( "ck%8\u0013G\u000F\u0005\u000Cïãôü±", "\u001Cé}À.tÚj\r¨" ) ) );
	}

	public override bool Equals( object obj ) {
		_x___x___x_x____xx__x other = obj as _x___x___x_x____xx__x;
		if ( (object)other == null ) {
			return false;
		}

		return filePath == other.filePath;
	}

	/// <summary>
	/// Two nulls are equal and a null on one side only is unequal; otherwise Equals compares file
	/// paths.
	/// </summary>
	public static bool operator ==( _x___x___x_x____xx__x left, _x___x___x_x____xx__x right ) {
		if ( (object)left == null && (object)right == null ) {
			return true;
		}

		if ( (object)left == null ) {
			return false;
		}

		return left.Equals( right );
	}

	public static bool operator !=( _x___x___x_x____xx__x left, _x___x___x_x____xx__x right ) {
		return !( left == right );
	}

	/// <summary>
	/// Reads the hash suffix as base 16, so "1f" gives 31.
	/// </summary>
	public override int GetHashCode() {
		return Convert.ToInt32( hash, 16 );
	}
}
}
