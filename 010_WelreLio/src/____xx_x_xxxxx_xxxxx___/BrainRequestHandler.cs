/*
 * Routes incoming brain requests to the matching action and, for an open request, makes sure a
 * current local copy of the file exists before opening it. HandleRequest switches on the request
 * kind: an open request starts DownloadAndOpenAsync without awaiting it, refresh and restart kinds
 * post an INFO item to the host, a web request goes to the openWeb callback, and clipboard kinds
 * do nothing. DownloadAndOpenAsync asks the downloader for the server modification time, downloads
 * only when the local file is missing or older, then opens it. A progress item appears only if a
 * server call outlasts a shared 500 ms delay. Factory holds the shared services, and Create adds
 * the owner id and callbacks for each handler.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxx__x__x_x_xxx;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;


namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
	public sealed class BrainRequestHandler
	{
		/// <summary>
		/// Built once when the type is first used; its name comes from Unscramble at that point.
		/// </summary>
		private static readonly ILogger Logger = __x__x__x_xxx_xxxx_x_x__.GetLogger(
			Unscramble( "\"\u0015áÉàøÉÉ\u0080öÐª¯¿¬ñ«\u0082\u0096\u0092ooPlkGN\\V''$\u001F;\t\u001C\u0016\u0008" , "¦é>§\u0011\u0087¡¡" ) );

		/// <summary>
		/// Obtained from the client logic for this handler's owner id, so every download runs in
		/// that owner's scope.
		/// </summary>
		private readonly _x_xxx_xxx_x_xx____xx_xx.__xx_x_x_xxx___x___xxxx _downloader;
		private readonly _x____xxxxxx____x_x_x__x _host;
		private readonly IClientLogic _clientLogic;
		private readonly IGraphicsManager _graphicsManager;
		private readonly Guid _ownerId;
		private readonly Action<string> _openFile;
		private readonly Action<string> _openWeb;
		
		/// <summary>
		/// Private, so handlers are only built through Factory.Create.
		/// </summary>
		private BrainRequestHandler( _x____xxxxxx____x_x_x__x host , IClientLogic clientLogic , IGraphicsManager graphicsManager , Guid ownerId , 
		Action<string> openFile , Action<string> openWeb )
		{
			_host = host;
			_clientLogic = clientLogic;
			_graphicsManager = graphicsManager;
			_ownerId = ownerId;
			_openFile = openFile;
			_openWeb = openWeb;
			_downloader = clientLogic.
				_x__x___x_xxx_x_x_x__x( ownerId );
		}
		/// <summary>
		/// Task.Run moves the host's blocking dialog call onto the thread pool, so the async flow
		/// can await it. The result is the text of the chosen button, which callers compare with
		/// the text they passed in.
		/// </summary>
		private
			Task< string > AskAsync( string title ,
				string message , params string [] buttons ) => Task.Run( ( ) => _host.
					__xxx_______xx_x_x___x_( title , message , buttons ) ) ;
		public void HandleRequest(
			_____xx_xx__x_x_xx__x__ request )
		{
			 switch  ( request._x_x_xxxx_xx_xx__x_x_xxx )
			{
				// The task is handed to EnableExceptionLogging and not awaited, so HandleRequest
				// returns before the download finishes.
				case  ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx .
					OPEN_BRAIN:
				 __________x__x__xx_x_xxx.EnableExceptionLogging( DownloadAndOpenAsync( request ) ) ;
				return ;
				 case  ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx .
					REDIRECT:
				case  ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx .
					REFRESH:
				 _host.__x__xx___xx______xx_x( ______x______xx_x_____xx._xxxxxx___x___xx__xx___x(
					__x____x____x___xxx__x_x.GetText( Unscramble( "ÓÀßÀÛ¦\u00ADá\u0093¥\u0090\u008E\u0080\u0097`dNbiEHZT%):\u00160\n\t\u001A\u001D\u001B" , "÷T¼\u0095\"üãS#¯\u000B\u0096" ) , 0 , false ) ,
					______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.INFO ,
					___xxxx_xxx__x_xxx_x_xx.NONE ) ) ;
				return ;
				 case	___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx .
					RESTART :
				 _host.__x__xx___xx______xx_x( ______x______xx_x_____xx._xxxxxx___x___xx__xx___x(
					__x____x____x___xxx__x_x.GetText( Unscramble( "`QH1(72p,\u0002\u0007\u001FóæîúÙÍÙ×Ú´¨¼¬\u009D\u0097\u009E\u0090\u009Bhjk{h`FX[T#)" , "" ) , 0 , false ) ,
					______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.INFO ,
					___xxxx_xxx__x_xxx_x_xx.NONE ) ) ;
				return ;
				case  ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx .
					OPEN_BRAIN_WEB:
				 _openWeb( request . _x__x_xx_xxxxx__x_______ );
				return ;
				// These kinds, and any value not listed, return without action.
				case  ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx .
					PASTE:
				case  ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx .
					COPY:
				case  ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx .
					CUT:
				return ;
			}
		}
		private async Task DownloadAndOpenAsync(
			_____xx_xx__x_x_xx__x__ request )
		{
			// Read once and passed in as a button label, so the dialog result can be compared with
			// this same string.
			string openAnswer = __x____x____x___xxx__x_x.GetText( Unscramble( "\u000B%#*\n\u0002]5ñíá" , "\u001A\u0011á<" ) , 0 , false );
			// Stays null until a server call is slow. Every path that shows it also closes it and
			// resets it to null, so the finally block never closes it twice.
			______x______xx_x_____xx progress = null;
			try
			{
				FileInfo localFile =
					new ( request ._____x___xx_x__x_xx_xxxx );
				 // Single throws when no brain or more than one brain matches both the id and the
				 // owner. That exception ends in the catch block below.
				 _x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__ brain = _clientLogic.
					__x__x__x___x___x___x.Single( candidate =>
					 candidate . __x_____xxxxx___xxxxx_xx ==
					 ( ( ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ ) request . _____x_____xxx_x_x____x ) .
					 BrainId && candidate . _xxx___x__x___xx__xxx__x ==
					 _ownerId ) ;
				 // The server is asked only when the file is missing or the request's
				 // CreationDateTime is earlier than the brain's timestamp. Otherwise control falls
				 // straight to opening the existing file.
				 if ( !localFile . Exists ||
					 ( ( ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ ) request . _____x_____xxx_x_x____x ) .
						 CreationDateTime < brain . __x_x_xx_____x_x___xxxxx )
				{ 
					 // Started once and shared by both waits, so the 500 ms counts from the first
					 // server call. For example, if the time query takes 700 ms, the delay has
					 // already finished, and the progress item appears at once unless the download
					 // has also completed.
					 Task delay =
						 Task . Delay( 500 ) ;
					 Task< BrainLogicResponses._____xx_xxx__x__x_xx_x<DateTime>> modifiedTask =
						_downloader._xx_x__xxxx_____xx__x(
							 ( ( ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ ) request . _____x_____xxx_x_x____x ) .
							 BrainId , request . _x_xx_x_x__xxxxxxx_xxxxx ) ;
					// WhenAny returns the delay when it finishes first, which means the query is
					// still running.
					if ( await Task . WhenAny( modifiedTask , delay ) != modifiedTask )
					{
						progress = ______x______xx_x_____xx._xxxxxx___x___xx__xx___x(
							__x____x____x___xxx__x_x.GetText( Unscramble( "Ofr~r@mGN +';8\n\u001F:\u001Cì÷ëç²àÂÔÛÔ¯£³\u009D\u008D\u009B¼\u0096\u008Ac~`MG[C^Q+" , "" ) , 0 , false ) ,
							______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.RUNNING ,
							___xxxx_xxx__x_xxx_x_xx.INDETERMINATE );
						_host.__x__xx___xx______xx_x( progress );
					}
					 BrainLogicResponses._____xx_xxx__x__x_xx_x<DateTime> modified =
						await modifiedTask;
					// On failure an existing local copy can still be opened if the user picks the
					// open button. With no local copy the host only shows a message, and both
					// outcomes end the method.
					if ( ( ( BrainLogicResponses.ResponseBase<BrainLogicResponses._____xx_xxx__x__x_xx_x<DateTime>> ) modified ).Failed( ) )
					{
						if ( progress != null )
						{
							progress . _x_x___xx_x_x________xx =
								______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.CLOSED;
							_host.__x__xx___xx______xx_x( progress );
							progress = null;
						}
						if ( localFile . Exists )
						{
							if ( await
								 AskAsync( __x____x____x___xxx__x_x.GetText( Unscramble( "ò©¯½·\u0087¨\u0084\u0083\u009Feey~L]xRR5)!t)\r\u000E\u0012\u000EÑû" , "¾£<!ç\u00A0Ù¶â¿Ñ\n" ) , 0 , false ) ,
								 __x____x____x___xxx__x_x.GetText( Unscramble( "d_UW))\u0012.\u0015\t\u000C\u001E\u0010áåæÑÅËÞÐÎí\u008F£ª°\u0094®\u009C\u009E`axvx" , "" ) , 0 , false ) ,
									openAnswer ,
								 __x____x____x___xxx__x_x.GetText( Unscramble( "" , "" ) , 0 , false ) ) ==
								openAnswer )
							{
								_openFile(
									request . _____x___xx_x__x_xx_xxxx ) ;
								return ;
							}
						}
						else
						{
							_host.
								__xxx_xx_xx_xxxxxxx___xx( __x____x____x___xxx__x_x.GetText( Unscramble( "¬\u0087\u008D\u009F\u0091`Mgn@KG[X*?\u001A<\u000C\u0017\u000B\u0007RËïðüìóÝ" , "" ) , 0 , false ) ,
									__x____x____x___xxx__x_x.GetText( Unscramble( "øÓ¡£½½\u009E\u0092\u0099\u0095\u0098kgtvknHXK';~\u00141\u0010\0\u00174îüËùêÊÇÝØ¤" , "¶GvA<\u009D{*b\u001AÊ\u001B^[" ) , 0 , false ) ) ;
						}
						return ;
					}
					// The server's modification time. It is also written onto the file below.
					DateTime lastModified =
						modified . Item ;
					// Both times go through the same conversion helper before the comparison, and
					// a download happens only when the server time is strictly later.
					if ( !localFile.Exists ||
						__________x__x__xx_x_xxx._x_xx_x__x_x___x__xx_( lastModified ) > __________x__x__xx_x_xxx._x_xx_x__x_x___x__xx_( localFile .LastWriteTimeUtc ) )
					{
						 Task< BrainLogicResponses._xx___x____x_x__xx___xx> downloadTask =
							_downloader._x_x__x__xx_x_x__x__x__x(
								( ( ___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ ) request . _____x_____xxx_x_x____x ) .
								BrainId , request . _x_xx_x_x__xxxxxxx_xxxxx ) ;
						if ( await Task.WhenAny( downloadTask , delay ) != downloadTask )
						{
							// The first stage may already have shown the item. In that case it is
							// reused and only its text field is replaced.
							if ( progress == null )
							{
								progress = ______x______xx_x_____xx._xxxxxx___x___xx__xx___x( "" ,
									______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.RUNNING ,
									___xxxx_xxx__x_xxx_x_xx.INDETERMINATE ) ;
							}
							progress . _x___xx__x___x_x_x_x__xx =
								__x____x____x___xxx__x_x.GetText( Unscramble( "" , " Ð?¬÷\u0012ó" ) , 0 , false );
							_host.__x__xx___xx______xx_x( progress );
						}
						 BrainLogicResponses._xx___x____x_x__xx___xx download =
							await downloadTask;
						// Handled like the failed time query above: close the progress item, then
						// offer the stale local copy or show a message.
						if ( ( ( BrainLogicResponses.ResponseBase<BrainLogicResponses._xx___x____x_x__xx___xx> ) download ).Failed( ) )
						{
							if ( progress != null )
							{
								progress . _x_x___xx_x_x________xx =
									______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.CLOSED;
								_host.__x__xx___xx______xx_x( progress );
								progress = null;
							}
							if ( localFile . Exists )
							{
								if ( await
									 AskAsync( __x____x____x___xxx__x_x.GetText( Unscramble( "" , "®Ñ8ë\u001D" ) , 0 , false ) ,
									 __x____x____x___xxx__x_x.GetText( Unscramble( "oFR^R \r'.\0\u000B\u0007\u001B\u0018êÿÚüÌ×ËÇ\u0092\u0086¸£·\u00AD¢\u0082\u0083\u0095oep|vHJ" , "\u0001Rº\u0014Ýéc:Z" ) , 0 , false ) ,
										openAnswer ,
									 __x____x____x___xxx__x_x.GetText( Unscramble( "" , "Áï\u0012\u0081D" ) , 0 , false ) ) ==
									openAnswer )
								{
									_openFile(
										request . _____x___xx_x__x_xx_xxxx ) ;
									return ;
								}
							}
							else
							{
								_host.
									__xxx_xx_xx_xxxxxxx___xx( __x____x____x___xxx__x_x.GetText( Unscramble( ";\u0012æâþüáÓÚÔß«§´¶«®\u0088\u0098\u008Bfx?PzGIGn2" , "\u001B<f¸\\Ù$\u0006" ) , 0 , false ) ,
										__x____x____x___xxx__x_x.GetText( Unscramble( "¼\u0097bnbp]W^P[W+(:/*\u000C\u001C\u0007\u001B÷¢ÐõÔÄËøÒ°\u008F½®\u008E\u008B\u0081\u0094\u0098" , "" ) , 0 , false ) ) ;
							}
							return ;
						}
						// File.Create needs the parent folder to exist, so it is created first.
						// This call does nothing when the folder is already there.
						System.IO.Directory.CreateDirectory( System.IO.Path.
							GetDirectoryName( request .
								_____x___xx_x__x_xx_xxxx ) ) ;
						 // The inner using closes the output file before the download stream is
						 // disposed. The calls that follow therefore see a complete, closed file.
						 using ( download . _xxx___xxxx_x_x_x__xxx__ )
						{
							 using ( System.IO.Stream output =
								System.IO.File.Create( request .
									_____x___xx_x__x_xx_xxxx ) )
							{
								await
									download . _xxx___xxxx_x_x_x__xxx__ .
										CopyToAsync( output ) ;
							}
						}
						// Both of these calls receive the path only after the new content is fully
						// on disk.
						_graphicsManager . _x__x_xxx__xx_xx___ .
							__xx_xxx__x_xx_xx__xx( request . _____x___xx_x__x_xx_xxxx ) ;
						 Ixlerio._x__xx__xx__x_x___xx_x_x._xx__x_xx_x__xxx__xx_x__._xx_xxx_x_xxxx__x_xx___.
							_x_x___xx___x__x__xx__xx( request .
								_____x___xx_x__x_xx_xxxx , ( string ) null ) ;
						// Stamping the file with the server time makes a later check at the
						// comparison above find equal times and skip the download.
						System.IO.File.SetLastWriteTimeUtc( request .
							_____x___xx_x__x_xx_xxxx , lastModified ) ;
					}
				}
				 // Reached when the local copy was current, or after a successful download.
				 _openFile(
					 request ._____x___xx_x__x_xx_xxxx ) ;
			}
			catch (Exception bbu)
			{
				 // The log text joins the request field with the exception, and 216 is passed
				 // through unchanged.
				 Logger.__xx__x_xxxxx_x_xxx__x_ (
					__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_ (
						$"{Unscramble( " \u0014\u0010\u001Fñüæùó\u0084ÄÂÜ®®\u00A0²ü¢\u009E\u0085\u0099cocprW\n" , "z\u008Bbü\u0005ú" )}{request .
							_x_xx_x_x__xxxxxxx_xxxxx}{Unscramble( "·´" , "" )}{bbu}" ) , 216 );
				// Closed here so the progress item is gone before the error message appears.
				// Setting it to null keeps the finally block from closing it again.
				if ( progress != null )
				{
					progress . _x_x___xx_x_x________xx =
						______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.CLOSED ;
					_host.__x__xx___xx______xx_x( progress ) ;
					progress = null ;
				}
				_host.__xxx_xx_xx_xxxxxxx___xx(
							 __x____x____x___xxx__x_x.GetText( Unscramble( "" , "\u000F\u0098v!°¡" ) , 0 , false ) ,
							 __x____x____x___xxx__x_x.GetText( Unscramble( "" , "/+qÎ\u00079Q\u0087W" ) , 0 , false ) ,
							 __x____x____x___xxx__x_x.GetText( Unscramble( "\n:\")\u000B\u0005\\6Ë" , "ßÍÕÄù±\u001F\u000CÌgñ" ) , 0 , false ) ) ;
			}
			finally
			{
				// Covers normal completion and the early returns inside the try block.
				if ( progress != null )
				{
					progress . _x_x___xx_x_x________xx =
						______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.CLOSED ;
					_host.__x__xx___xx______xx_x( progress ) ;
					progress = null ;
				}
			}
		}
		/// <summary>
		/// Sums the first four key characters into a seed. Each character is then XORed with (seed
		/// + i * 7) % 255, because % binds tighter than ^. For example, with seed 100 the character
		/// at i = 2 is XORed with 114. The mask depends only on the seed and the position, so
		/// applying the same key twice restores the input.
		/// </summary>
		private static string Unscramble( string text , string key )
		{
			char seed = ( char ) ( key [ 0 ] + key [ 1 ] + key [ 2 ] + key [ 3 ] ) ;
			char [] chars = text.ToCharArray( ) ;
			for ( int i = 0 ; i < chars.Length ; i++ )
			{
				chars [ i ] = ( char ) ( chars [ i ] ^ ( seed + i * 7 ) % 255 ) ;
			}
			return new string( chars ) ;
		}
		/// <summary>
		/// Holds the services shared by all handlers so callers only supply what differs for each
		/// owner.
		/// </summary>
		public sealed class Factory
		{
			private readonly _x____xxxxxx____x_x_x__x _host;
			private readonly IClientLogic _clientLogic;
			private readonly IGraphicsManager _graphicsManager;
			
			public Factory(
				 _x____xxxxxx____x_x_x__x
					 host,
				 IClientLogic clientLogic,
				 IGraphicsManager graphicsManager ) =>

				( _host , _clientLogic ,
				 _graphicsManager ) =
				 ( host , clientLogic ,
				graphicsManager ) ;
			/// <summary>
			/// Each call builds a new handler, which also asks the client logic for a new
			/// downloader for ownerId.
			/// </summary>
			public BrainRequestHandler Create(
				Guid ownerId ,
				 Action< string > openFile ,
				Action< string > openWeb) => new
				(
				 _host ,
				_clientLogic ,
				_graphicsManager ,
				ownerId , openFile,
				openWeb
				);
		}
	}
}
