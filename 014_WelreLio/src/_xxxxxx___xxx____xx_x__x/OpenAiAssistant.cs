/*
 * Wraps a chat-completion client. It sends one system message and one user message, either as a
 * single awaited reply or as a stream of text fragments, and turns service errors into exceptions
 * whose text comes from a fixed code-to-message table. Every literal string, including prompt
 * templates, log text and table entries, is stored scrambled and rebuilt at run time by
 * Unscramble. The prompt builders join those rebuilt fragments with caller text. The line helpers
 * at the end reshape reply text split on '\n'. Each instance holds one service object, while the
 * logger and error table are static and are built once when the type initializes.
 */
namespace WelreLio._xxxxxx___xxx____xx_x__x {
	public class OpenAiAssistant {
		/// <summary>
		/// Created once in the constructor and shared by both the awaited and the streaming calls,
		/// so one instance issues all its requests through the same service and HttpClient.
		/// </summary>
		private OpenAI.Managers.OpenAIService openAiService;
		/// <summary>
		/// The HttpClient comes from the caller and is passed straight to the service, so
		/// connection settings and its lifetime are decided outside this class.
		/// </summary>
		public OpenAiAssistant(string apiKey, System.Net.Http.HttpClient httpClient) {
			openAiService = new OpenAI.Managers.OpenAIService( new OpenAI.OpenAiOptions{ ApiKey = apiKey }, httpClient );
		}
		/// <summary>
		/// Restores a stored string by XOR-ing each character with a keystream built from the key.
		/// XOR undoes itself, so the same routine also produces the stored form from plain text.
		/// Empty text yields an empty string.
		/// </summary>
		private static string Unscramble( string text, string key ) {
			// Only the first four key characters count, and key[0] to key[3] are read directly, so
			// the key needs at least four characters. The cast to char keeps the sum modulo 65536.
			char seed = (char)(key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ]);
			char[] chars = text.ToCharArray();
			for( int i = 0; i < chars.Length; i++ ) {
				// `%` binds tighter than `^`, so each character is XOR-ed with (seed + 7i) mod
				// 255. With a seed of 100, positions 0, 1 and 2 use 100, 107 and 114, and position
				// 23 uses (100 + 161) % 255 = 6.
				chars[ i ] = (char)(chars[ i ] ^ (seed + i * 7) % 255);
			}
			return new string( chars );
		}
		/// <summary>
		/// This is a static field initializer, so the logger's name is unscrambled once when the
		/// type first initializes. Unscramble is static and has no state, so it is usable this
		/// early.
		/// </summary>
		private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Log = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger( Unscramble( "", "z®#{h®\u008B" ) );
		/// <summary>
		/// Sends the two-message request and returns the text of the first choice. Temperature is
		/// passed through unchanged. Failures surface as plain System.Exception after being logged.
		/// </summary>
		public async System.Threading.Tasks.Task<string> CompleteAsync( string systemPrompt, string userPrompt, float temperature, string model, System.Threading.CancellationToken cancellationToken ) {
			// The request is started here but not awaited yet, so the log call below runs while
			// the request is already in flight.
			System.Threading.Tasks.Task<OpenAI.ObjectModels.ResponseModels.ChatCompletionCreateResponse> completionTask = openAiService.ChatCompletion.CreateCompletion(
				   new OpenAI.ObjectModels.RequestModels.ChatCompletionCreateRequest {
					   Messages = new System.Collections.Generic.List<OpenAI.ObjectModels.RequestModels.ChatMessage>()
					   {
						OpenAI.ObjectModels.RequestModels.ChatMessage.FromSystem( systemPrompt ),
						OpenAI.ObjectModels.RequestModels.ChatMessage.FromUser( userPrompt )
					   },
					   Model = model,
					   Temperature = temperature
				   }, default( string ), cancellationToken );
			OpenAiAssistant.Log._x_x__xxxxx_xxxxxxx( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( Unscramble( "", "¹ÄÄ<b¥µ" ) + model + Unscramble( "CZU", "" ) ), 39 );
			// Awaiting here is where cancellation or transport exceptions from the service call
			// surface.
			OpenAI.ObjectModels.ResponseModels.ChatCompletionCreateResponse response = await completionTask;
			if( response.Successful ) {
				// First throws InvalidOperationException if a successful response carries no
				// choices.
				return System.Linq.Enumerable.First( response.Choices ).Message.Content;
			} else if( response.Error == null ) {
				// Covers an unsuccessful response that carries no error object, so there is no
				// code to look up. A fixed message is logged and thrown instead.
				OpenAiAssistant.Log.__xx__x_xxxxx_x_xxx__x_( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( Unscramble( "\u0089½±µ£\u00A0Ð\u0085\u009BwxqhV\tVVW))7z\u0016\u0001\u001B\u001E]ñåù÷ÏÐÀ\u0095Ù±¸¾ª", "®ÕêW»" ) ), 48 );
				throw new System.Exception( Unscramble( "LNL@ZK-j\u0014*-\t\u001FZ", "" ) );
			} else {
				// The log line keeps the service's own code and message. The exception thrown next
				// carries only the mapped text.
				OpenAiAssistant.Log.__xx__x_xxxxx_x_xxx__x_( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( Unscramble( "·pb`TU\u0003XTIJ#> {\u0004\u0008\u0019\u001B\u001Bá¶³", "¸\u0093ØÓöW\u0019ä\r" ) + response.Error.Code + Unscramble( "éý÷", "" ) + response.Error.Message ), 52 );
				// Callers see the table text for the code, or GetErrorMessage's fallback text when
				// the code is not in the table.
				throw new System.Exception( GetErrorMessage( response.Error.Code ) );
			}
		}
		/// <summary>
		/// Yields the reply as it arrives, one non-empty fragment at a time. It is an async
		/// iterator, so nothing is sent and nothing is logged until the caller starts enumerating.
		/// There is no cancellation token parameter.
		/// </summary>
		public async System.Collections.Generic.IAsyncEnumerable<string> CompleteStreamAsync( string systemPrompt, string userPrompt, float temperature, string model ) {
			// Unlike CompleteAsync, the temperature below is divided by 100, so a caller passing
			// 70 sends 0.7. The Stream flag is set on the request as well as using the streaming
			// call.
			System.Collections.Generic.IAsyncEnumerable<OpenAI.ObjectModels.ResponseModels.ChatCompletionCreateResponse> stream = this.openAiService.ChatCompletion.CreateCompletionAsStream(
				   new OpenAI.ObjectModels.RequestModels.ChatCompletionCreateRequest {
					   Messages = new System.Collections.Generic.List<OpenAI.ObjectModels.RequestModels.ChatMessage>() {
						   OpenAI.ObjectModels.RequestModels.ChatMessage.FromSystem( systemPrompt ),
						   OpenAI.ObjectModels.RequestModels.ChatMessage.FromUser( userPrompt )
					   },
					   Model = model,
					   Temperature = temperature / 100f,
					   Stream = true
				   }, 
				   default( string ),
				   true
			);
			OpenAiAssistant.Log._x_x__xxxxx_xxxxxxx( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( OpenAiAssistant.Unscramble( "\u008C\u0092\u008C\u0086\u008Fjdv8^vd\u0014X#%<w*\nL<\näæÎß½ÓÂÆÑàª¡±¹\u008FÊ", "ª\u009Aa9Uõx÷" ) + model + OpenAiAssistant.Unscramble( "´\u008F\u0086", "Â) \u008E" ) ), 70 );
			// Errors are found per chunk. A failure after some fragments have already been yielded
			// leaves the caller with partial text before the exception.
			await foreach( OpenAI.ObjectModels.ResponseModels.ChatCompletionCreateResponse chunk in stream ) {
				if( chunk.Successful ) {
					// FirstOrDefault plus `?.` gives null instead of throwing when a chunk has no
					// choices.
					var content = System.Linq.Enumerable.FirstOrDefault( chunk.Choices )?.Delta.Content;
					// Null or empty deltas are skipped, so the consumer never receives blank
					// fragments.
					if( !string.IsNullOrEmpty( content ) ) {
						yield return content;
					}
				} else if( chunk.Error == null ) {
					// Same no-error-object case as in CompleteAsync, raised mid-stream.
					OpenAiAssistant.Log.__xx__x_xxxxx_x_xxx__x_( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( OpenAiAssistant.Unscramble( "²ui}[h\u0008]SL1.!-@\u0001\u000F\u001C\u0010æî±ïöÒÅ\u0094Î¬¢¾¸©\u008BÌ\u0096\u0088pfb", "ó\u0083ð\u0095Á²" ) ), 84 );
					throw new System.Exception( OpenAiAssistant.Unscramble( "", "\u001B¼4Ï\u0005@\u0012" ) );
				} else {
					// Logs the raw code and message, then throws with the mapped text, matching
					// the non-streaming path.
					OpenAiAssistant.Log.__xx__x_xxxxx_x_xxx__x_( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( OpenAiAssistant.Unscramble( "\u0016\u0010\u0002\045£øôéêÃÞÀ\u009B¤¨¹»»\u0081ÖÓ", "\u0087\u0019wA¿ÅMÝ" ) + chunk.Error.Code + OpenAiAssistant.Unscramble( "ôöÂ", "('\"cºY" ) + chunk.Error.Message ), 88 );
					throw new System.Exception( GetErrorMessage( chunk.Error.Code ) );
				}
			}
		}
		/// <summary>
		/// Maps a service error code to the text used in thrown exceptions.
		/// </summary>
		private string GetErrorMessage( string errorCode ) {
			string message;
			// Keys are matched with the dictionary's default comparer, which is ordinal and
			// case-sensitive.
			if( !ErrorMessages.TryGetValue( errorCode, out message ) ) {
				// Codes not in the table get one fixed fallback text rather than null, so the
				// thrown exception always has a message.
				return Unscramble( "¨kg}uVF\u000FSO6$ w", "\u0095®¼üHÅ\u008C" );
			}
			return message;
		}
		/// <summary>
		/// Ten code-to-message pairs, built when the type initializes. The collection initializer
		/// calls Add, so two entries that unscramble to the same key would throw ArgumentException
		/// during type initialization and make the whole class unusable.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<string, string> ErrorMessages = new System.Collections.Generic.Dictionary<string, string>() {
			{ Unscramble( "DA[H&2%\u00073\u0003\u0003\u0013\u000FêÖõïýÀÉ×ß¥", "üh$\u009DÍ" ), Unscramble( "ÓÏØÚÂ\u009D°®ª\u00ADÀ\u008E\u009DÕ\u0088kd2uOII\u001B", ".\u009F1\u009B#" ) },
			{ Unscramble( "", "ÖX\u0018Ø¨m|¶" ), Unscramble( "", "´\u000CÔC1ð\u008C;u\u0087" ) },
			{ Unscramble( "", "c<MÕfr" ), Unscramble( "÷¯ç¯¶¿\u0086\u0099\u0082Øth.fyOORLZ\"m94\u0006\u000C\u001CY", "bz}_\u0019\u0019[" ) },
			{ Unscramble( "", "FaqûÀRf\u0083\u009A²" ), Unscramble( "&\u001EñùÿùíÀ\u008CÖÂ¢\u00ADª²¸\u0080Ë\u009F\u0098y({yvAE\u0012U)*'!r", "×á±\tÑ\tª\u001Fg|\u0013½" ) },
			{ Unscramble( "", "5tpÑGÚ\u0085õ\n" ), Unscramble( "", "P\u0016{º\u001D\neûÛ" ) },
			{ Unscramble( "\u0002\u0018ùêëûèüØÔÉÊ¯¿±¿", "" ), Unscramble( "+\u0019\u001B\u0012ìâôºÈÛÜÃØê", "ÁñÉë70(ëµ\u0096" ) },
			{ Unscramble( "", "" ), Unscramble( "\u0084¼\u0090\u008EÒ\u0095hefb=ASQ\\%#+1r", "y¬Oav" ) },
			{ Unscramble( "", "Ø?¯Æ_u\tåq\u0007mÇ·Û\u0084G" ), Unscramble( "\t=15# P\u0004\u001B÷úöèÒ\u0088ÎÄØä¿½¶À\u0085\u009B\u0086\u0085*", "" ) },
			{ Unscramble( "", "¥Þ\u0015T®S\u0083" ), Unscramble( "h$9:3.\u0010K\u0006\u0010íâêµóÖÞ\u009F", "" ) },
			{ Unscramble( "ZRV(,.\"4\u000B\u0005-\u001Còõáç", "¬ù\"cö\nbÍ\u008B/!" ), Unscramble( "¨gxermQ\u000CC[8$ 79D\u001C\u0013\n\u00A0êïùúÌØÜÝÛè", "\u008F2÷A\u0080e\tû" ) },
		};
		/// <summary>
		/// Builds the user prompt by wrapping text in template fragments. hasContext takes
		/// precedence over target: with context, the target is ignored. Without context and without
		/// a target, neither name nor context is used. Otherwise the target's Name is inserted.
		/// Prompt types that no branch handles return null.
		/// </summary>
		public string BuildPrompt( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x promptType, string text, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_xxx_xxxx__xx__ mode, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx target, bool hasContext, string context ) {
				// Both conditions must hold here. A null target with hasContext true falls through
				// to the context branch instead.
				if( target == null &&  ! hasContext ) {
					switch( promptType ) {
						case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.___x__x_x__x_xxxx___xxx: {
							// Compares the mode enum with the literal 0, its zero-valued member.
							// Any other mode value takes the second template.
							if(mode == 0 ) {
								return Unscramble( "ÜÔÈÕÏ§é±÷\u00AD\u008C\u0081\u009A\u0096c{0c{]X\u0013U4<#?3\u0001K\u0014\u0016ò§úýù\u0083ÞÞÈÖ¥íö", "¥$(\u00AD¢" ) + text + Unscramble( "ST_äøà»ÕÀÄß\u009E¨£¡¿Á\u0081\u009B\u0093\u0090v,rn\u0001MNUUd'7/\u0005\u000BN\u001A\u001A£þùý¿ÒÈÌÏâ¦¥£²\u008C\u0082\u0096Ô\u0008\u0003", "Z\u0088d*\u008F" );
							}
							// In C#, concatenating a null string adds nothing, so a null text
							// still gives a string here rather than throwing.
							return Unscramble( "", "" ) + text + Unscramble( "", "[T\u0014bV\u00908WX" );
						}
						case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.__xxx_x__xx___x___x_x___: {
							if( mode == 0 ) {
								return Unscramble( "", "Á!íàÞÍ\u000E" ) + text + Unscramble( "´³®¡", "" );
							}
							return Unscramble( "", "" ) + text + Unscramble( "]¨\u0087\u009E", "¿pº\u0094ÙâsÉÖÇ" );
						}
						case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.____x_xxx___xxx_x_xxxx_x: {
							// This prompt type has one template and ignores mode.
							return Unscramble( "ûÁÓµ\u00ADï·ýÑÛÂÙug/.-\u0014\u000BEV2#n&)\u000E\u0007\u0010\n\u0006¦âú»ÖÁÕ\u0097Øª\u00A0¿µ\u0096\u0081\u0081\u0091ÝqccsB\u0008ZET*,r\u0014\u0001\u0015\u0005\u0011\u0013ôä±þðÔÀÕÏ¶\u00A0¾°äÅÎ", "®¢&5mþ½*,\u009C" ) + text + Unscramble( "\u0011\u0014KB", "Ù±ÃãÂÓÏ×Üô}" );
						}
						default: {
							return null;
						}
					}
				}
				// Reached with any target, including a non-null one, whose Name is then not used.
				if( hasContext ) {
					switch( promptType ) {
						case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.___x__x_x__x_xxxx___xxx: {
							if( mode == 0 ) {
								// Text is inserted twice, around the context, so a long text
								// counts twice toward the request size.
								return Unscramble( "YSMNBXd*r*\t\n\u0007\u0019\u001DñªåýçÒ\u008DÛÎ¶¥¹¹»Å\u008A\u009C\u0088\"}xr>QCCS\"hm", "jË\rÖîúÕ§" ) + text + Unscramble( "ebu>\u0016\u001EQ\u000F\u0016òå´öÍÛÕ\u0097×±©¾©Á\u0089\u009BÖ\u0098do{:MMYSQd$4y\u0014\u000F\u000BU\u0008æòå¸ðÓÙØÒ¬¬þ÷\u008B\u0096\u0089Ó\u008Ejl0qqI@\\M(&(v)\u000B\u001B\u001B\u001Aó§èúî\u0083ÉÞÖË£µ\u00A0û\u0083\u008B\u009F\u0082\u008A&/", "" ) + text + Unscramble( "", "îa\u0085\u000C\u0002R" ) + context + Unscramble( "Ò\u000E\u0001", "" );
							}
							return Unscramble( "rJZ'91{\u0003I\u0003\u001E\u0013ìàòè\u0081ÜÊÎÉä¤§\u00AD\u008C\u008E\u0080\u0090Üpcsm\0KGFH0j>-+F\u0008\u000C\u001Aïùüòí\u0085ÃÕ\u009Aã", "ä]þï" ) + text + Unscramble( "I^YâòúµëÊÞÙ\u0098Ò©¿±û\u008B\u009D\u0095\u009A\u008D&l`;GHS_\u001E))%?\rH\0\u0010]ðã÷¹ÔÂÖÁ\u009C¬¿¥´¶\u0088\u0088ÚÛVyt8kNH\u0014]-%<8)\u000C\u0002\u0014Zõçÿÿþ×\u008BÔÖ²ç\u00ADº²\u0097\u008F\u0089\u008C flziW\n\u0013", "òSÈ\\^j`¬" ) + text + Unscramble( "", "" ) + context + Unscramble( "þÝÔ", "" );
						}
						case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.__xxx_x__xx___x___x_x___: {
							if( mode == 0 ) {
								return Unscramble( "", "0,\u001A6:»ü\u0081qé3å" ) + text + Unscramble( "«¾·ËÖÉ\u0093Î©\u00ADï°²\u0088\u0087\u009D\u008Ehfh6iK[[Z3g(:.C\t\u001E\u0016\u000Bãõà»ÃËßÂÊåî", "Ù\u0091°m" ) + text + Unscramble( "ox{\0\u001C\u0004W:Ê¬ÝÕõ\u0088ÆØÞ¨¾¶¼À\u0093\u0086\u0090\u0091$b|9YH[G\u001C1/\"(0\u0008\u001E\u0011A¢", "ewl\u0004LÓ" ) + context + Unscramble( "\u0097ÊÍ", "0ló)\u0098z\u0014\u001BKû" );
							}
							return Unscramble( "(\0\u001Cáóëµý\u0083ÆØËËæ¢²û\u0091\u009C\u0092Ú\u008Ai}}xQ\tD__1l2(\u0004H\n\u000E\u001CéûþüÓ\u0087ÁÓ\u0086ãè", "\u0080AÓÕãr" ) + text + Unscramble( "", "<Ä-É¿\u008DM5Z\rÐ¤Ü" ) + text + Unscramble( "52\u0005NFNa\u000C\0v\u0013+?R\u0010îäâàøÆ\u008AÅÐÚ«í½µÂ\u0090\u009F\u0082\u008C&\u007FqhRF^D[\u007Fl", "j3¤Ô´Y\u0099" ) + context + Unscramble( "¬\u0083\u009A", "\u0096WÏÄ8ñËH¢F>\u000FuÈF" );
						}
						case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.____x_xxx___xxx_x_xxxx_x: {
							// Again mode is ignored. Text appears once here, followed by the
							// context.
							return Unscramble( "(ôäàþ\u0082È\u0090\u0082\u008Eõì§µÁÐßÆÝrca~\u0001[Z[P%9+y\u000F\tN\u0001\u0014æª÷÷óÊÂÃÒ¬®ð£±\u0095\u0085\u0090Úwzyyy\u0005aRH*, !3D\r\u001D\u000BíæúáõÍÍ\u008B\u0098\u009D", "§=l.|pSÇ" ) + text + Unscramble( "QT¡Ýüó½ÐÃ×\u0099¦¨¢¹³\u0094\u0083\u009F\u009F saeu@Y\u0011^P4m74\u000C\u001D\u0015\u000F\n¥ûûÿÏ\u0088ÈÓÓ¡¹³\u00AD\u0089\u0089\u0089Õ\u0085k~`9RB]ES-94b\u007F", "©u\u0083ÐW\u0017" ) + context + Unscramble( "Ð\u000C\u0007", "K¶b\u009A\u008D" );
						}
						default: {
							return null;
						}
					}
				}
				// Reached only when target is non-null and hasContext is false, so this
				// dereference cannot see a null target.
				string name = target.Name;
				switch( promptType ) {
					case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.___x__x_x__x_xxxx___xxx: {
						if(mode == 0 ) {
							return Unscramble( "\u001E0E\u0018\u001B\u001F¡ëàøéÁÓÆ\u0099¯¡î÷", "MÈfÚp&W" ) + name + Unscramble( "\u0082\u008B\u008EÖÎ¦«¥½ÿ\u0087Í\u0087\u0092nc}ym\u0006YQC6i?\"*\t\u0005\u001D\u001F¡îàä½ÐÃ×\u0099´¨¾¼¿ÃÈ", "" ) + text + Unscramble( "", "¥*ú¨»¾ðB\u001Eìñ¡ãÐ\u0098{Z" );
						}
						return Unscramble( "^p\u0005X[_a+ 8)\u0001\u0013\u0006Yïá®·", "" ) + name + Unscramble( "", "" ) + text + Unscramble( "n\u007Fz\u0003\u001D\u001BV\níÿú¹ÍÈÜÐ\u009Cª¾´µ¬Æ\u008C\u0080Ûfkrp?JHB^.i?1~\u0011\u0004\u0016Zõí÷â½ËÞÆÕ©©«ûÖé", "d\u0095 2\u000801[" );
					}
					case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.__xxx_x__xx___x___x_x___: {
						if(mode == 0 ) {
							return Unscramble( "", "º\u0089\u007Fmí+dËQ\u0001éÒ@" ) + name + Unscramble( "", "±\u0016\\c4Õ" ) + text + Unscramble( ";\u000E-$", "|#Á·\u0018^äª{£" );
						}
						return Unscramble( "", "+7Üõªß¶\u0085ìõ2RY\u001A·<V" ) + name + Unscramble( "wpC\t\u0003\u001D\u001Eòè´ú\u0082ÅÙÄÊå£µú\u0092\u009D\u008DÛ\u0089j|zyR\u0008[^\\0k3+\u0005G\u000B\r\u001Dîúýýì\u0086ÂÒ\u0081âë", "îYS¹v=\u009D¨± \u000C" ) + text + Unscramble( "ËÞýô", "\u009EÌr\u000C\u0006" );
					}
					case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.____x_xxx___xxx_x_xxxx_x: {
						return Unscramble( "µj+fqE\u0007MZR7/),\u007F\t\u000BTY", "\t?V^G¾'\"uz" ) + name + Unscramble( "", "\u0007Ç\u008DÆ»ñë" ) + text + Unscramble( "\u0098ïÂÅ", "" );
					}
				}
				// Prompt types outside the three handled cases end here with null.
				return null;
		}
		/// <summary>
		/// Returns fixed instruction text for two prompt types and null for every other, so callers
		/// must expect null before using it as a system prompt.
		/// </summary>
		public string GetInstructions( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x promptType ) {
			if( promptType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.___x__x_x__x_xxxx___xxx ) {
				return Unscramble( "\u007F=õãðìöÉÃ¾²\u0083\u00AD¦²°\u0091\u0099\u0081\u009Fq%0VhLMGS.&E_T%\u0019\u001B\u0003ïéïµßÌÇÜÝÒ©¿µ¯\u008B\u009F\u0095×¿o\u007F4]M[SR\u001E\u00089 ?\u0014\u0005e\u007FtÇêæøÌÎÀÔ\u009C\u008A¹½¹±\u0082ÍÜ°B\\I1\u0015/$wT,*?%:\0L6\u0002ñíýÿøÊÈ×³ÉÎ\u0089§½\u008D\u008EÑ»aiwzr\u0003}TKKfee\u001CV@z~wÉíøÿ\u0081üÎÞÒ¡ë\u0093°\u0092\u0097\u0081\u0087\u0088\u000E\u0002\u001BWASGZR\"&q\u00196\u0014M\u0015\u0015æ©ÃçÿÆÉ\u0093÷´»ª£°îâû¶r`dynL\u000BsP2g\u001D=3\u0014`xq+îè´ÙÍÇÕÎß·¨ÙÓè¼¸·ÝMcg\u007FM\u0008NB\u001D\n.%y9\u0008\u001C\u001E[ðªÛÞÔ\u0086ìÝÉ²¦¢£Ôìå¤\u0088knxc>g^\\N)-=%}*\n\u0006\u0010ïéïù¼îÏÜ×Í¯¬¸Ñë¨\u0095\u0085\u0091u}uxG\tuYY,\"6?\u0013\u0001\u0001\u0011w\u008D\u0082ÖðÓÓÜÜÞ¶¾´¼ÿ§\u009D\u0091\u0089w\u007Fc}?uTGO'$p\u007F\u001F+C2;Ð¥¼¡´®¢»ü¡µ¢¬ü¢\u009C\u0098\u0099tna{0\u0003kTJP5=58\u0007I5\u0019\u0019ìâöÿÓÁÁÑ·ÍÂÛ\u009D\u0085\u0095\u0099\u009C\u0088~n`9gKGQY1@XQ\u0019K\\A>¢Úäå÷ÎÉ\u0093ÿ\u00A0¯£³ý\u0093\u0082\u0086\u0091!IibxVIGK.\"<uzC,\u001D\u0019\rãþ\u009E\u0092«ïßÂÌå\u0086\u0087é¥È\u009B\u0083\u008Fgcu{O\u0008JXZ-%7*@\0\u0007\u0003\u0015íí±ì÷ÃÄÆ\u009B\u00A0¬££þÃÌ\u009F\u0095wmudj\u0004&:3\t-=3z\u0017K\u0005\u0011áó®öóÖÆÕ\u0098×§½¤¾\u008CÉ\u0099\u0091Þg-piMGU\u0017V,8s;\u000FH\u000E\u001F\u000FçùóÿÔ\u0087ÃÜØã«¸ªÕïä¼\u0094t*P8]TLZ_b\u00075 ~'\u0003\u0016\u0013ïï¯¡\u00AD\u0093\u008BúØ¤çýõ\u0099\u008D\u008D\u0098\u0096et.FyUOC][f\0=?B/\u001C\u001E\u0019íø\u0099\u0093àÁÝÕÏ¥\u00AD¦Óéî\u00AD\u009C\u008Amg2XIUMG]%>[QVo.\u001B\u0015áæâóû¯¥º÷¨¤¦¢¼\u0096\u0092Ò¸hzld|B_80IN\u000FxmS)Q/\u001EôùüôÅ£¹¾·\u0087ááú²\u0098\u0086\u0084\u0094q\u0006\u001A\u0013(k@RX**?<@/\u000F\u0003\u0019£Èýíú¬¤½²\u0081¦´²°\u0084\u0081\u0096ÚVhs~j\u0005n_O$BF_T!F@:\u00A0Ïïâ÷ÆÓÔ²¶ÏÄ\u0092ô£ÄÁÏ½\u000C\u0004\u001D\u0012d\u0004\u0001\u0006\te\u0002:=\t\u001C\u0007\u0017\nï\u0081\u009BÚÒÆÝÝÙ°æñ\u0099©\u008F\u008C\u0080\u0092ld\u001B\u0011\u0016›`]I#*<2~\n\u0002S\u000Eéí¯ÞèÀØÝ×⃝ÍÇÜíÚßÇØGuo{x\u0003iPVF)#t6\u000B\r]\u0016\u0017÷¬ðõÍÄÆÅÔ«¥ØÐéÕÞÄÄ$C}kI]A[\u001C\u0002##x\u000ER]D[ëçóþúÀÂÇ°ÈÁ\u008E¿¯Ä\u00AD\u0080\u0098okj6[HBUQ4gz`eS`xq>ïÿ´ÒÌÍÙÖ\u009E\u0083\u00A0º½\u0089\u009CÏÇÅ7\u0006\u001A\u0013b@NDV,\"r\u001D\u0001\u0003\u001C\u001C\\îãõµþÏß\u0094Ø\u00AD¥¼¾\u00AD\u008C\u0083\u009Dð\u000B\0Se\u007FVD\u0013v &+?3\u0003K\u0013\u0017ä§ÞüðÌÞ\u0091ÞÓ¯¨§û\u008B\u0087\u0084\u0098ÞNlz|C[:>7\r)!?F\u001BO\u0001\u0015åÿ²úÏÒÂÑ\u009C««¡¨º\u0088Í\u009D\u009D#k1|mICQ\u001B* $w?\u000BL\u0012\u0013óëý÷ûÐ\u008BßÐ¤ç¯¼®éãø°op.T<aXPV[f\u00031,B+\u001F\u0012\u0017ëë³\u00AD\u0091\u009F\u008FþÜ\u00A0ëáù¥\u0089\u0089\u009C\u0092ax2JEQKGY'j\u001C1;F+\u0018\u0012åáä\u009D\u0097àÍÁÖ¸è\u008E\u00A0´\u0085\u009F\u009B\u0096o\u0002\u0006\u001F\\IN^P!g\u000B4.\u000B\u000B\u0003\u000Cu\u008F\u0084ÖþÑÚÙÒ\u009E\u0086£¿¿\u008C\u0089\u0081üô\u000CHvhVA[LX6k\u00155\t\u0003\u000B\u0007v\u008AÃÿöðÐÌÀÒ\u00AD§£ûþ¤\u009A\u009A\u009Bv`\u007Fy\u0014,%pU/+ $9\u0001a{p\u0089Æçç¼åØÐÖÜ£í\u0092·\u008B\u008E\u0098\u0083Þ28-+( 9>}*\"05\u0013\u000C\nV8üû÷ëÉÂÀÖÙÉÃ\u0098¶¬\u0096\u0084\u0086\u009Awc~vl\n\ruM+($>1\u000Bfzs\u209DÅæäüÇÇ×\u0099¯©î¡´\u0086Ê¹\u008Ddta{\u2001)#8yR#!=:B,\u0011\u0005\u0016äþç\u0090¨¡íÓÎ·¢·ù£\u0088\u0082\u0090\u0091ee\u0018\u0010)dF@_(j\u0008=>\u0001\u0008\u0006q\u008B\u0080ÔòìÒÅÇÀ¤ºï\u0091±\u008D\u008F\u0097\u008B\u000B\u0001\u0006RtG@\u0012k53/;Vj'\u0018\u0014\u001AõùûõÇÚº¾·\u0087©\u00A0©\u0088\u008DÏµ\u0092ii~{O\"&?y!9%0\u0014\u001D\u000B\u0007\\ÄæøüúÔ§½õ£¿±»þ¤\u009A\u009A\u009Bv`\u007Fy\u0014,%v\u0017s\u000Bo\u001E<\u0013\0\u0017\0å\u008D\u0087\u009CÚ\u008Cë\u009C\u0089\u0087\u0085ÇÝ\u008D\u008B\u008D\u0095\u0098\u008D*-UmKHD^Q+FZS'E^C8¤ØæëÉÌË\u0095ù¢\u00AD½½ÿ\u0091\u0084\u0080\u0093#KwlzTOAI,,\"wxE*\u001F\u001Bóíü\u009C\u0094\u00ADíÝÌ²ç\u0084\u0081ï§Ê\u0085\u008Dreas}M\nTVX/#1(B\u000E\u0019\u0001\u0017ëë³îÉÍÆÄ\u009D¦®¡\u00ADÀÁÎ\u0099\u0093qowjT\u0006$<5\u000B/#=x\u0015M\u0003\u0013ãý°ôñÐÀ×\u009A©©¿¦¸\u008AË\u009B\u009F!i/roKEW\u0019(.:u=\rJ\u0010\u0011\råÿõýÖ\u0089ÝÞÚå\u00ADº¨ëáæ¾\u0092r,R:cZNXYd\u00057.@%\u0001\u0010\u0015íí±¯¯\u0091\u008DüÚ¦éã÷\u009B\u008B\u008B\u009A\u0094gz0D{SIA_%h\u0002?9D-\u001E\u0010çïú", "x\u0001¯LËéË" );
			}
			if( promptType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.__xxx_x__xx___x___x_x___ ) {
				return Unscramble( "", "\u009AP\u007FH" );
			}
			return null;
		}
		/// <summary>
		/// Joins the caller's texts into a request string whose order and use of arguments depend
		/// on the prompt type. Null arguments concatenate as empty strings.
		/// </summary>
		public string BuildRequest( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x promptType, string firstText, string secondText, string thirdText, string fourthText )  {
			if( promptType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.___x__x_x__x_xxxx___xxx ) {
				// All four texts are used, in the order first, second, fourth, third.
				return Unscramble( "¢\u0095`,uuMD@AT*,r0\u0013G\u000FU(æòå¸ÐÓÙØÒ¬¬ð¸°Å\u0098\u009B\u009F\"}\u007FgwF\u000C\\\\aj\u000E 4\u0005\u001F\u001B\u0016î¥´\u009F\u0096", "OýgBÆ\rÁ\u0086Ëª\u0091É~" ) + firstText + Unscramble( "\u0089\u0080", "ô:eî5zG" ) + secondText + Unscramble( "2\u001D\u000C\u00A0êûæè\u0083ØÔËÏ©£°û\u0087\u0091\u009C\u0082\u008Do{qw[\tYY\u001E1$6z\r\t\u0001\u0011\u0008åì÷¹À", "Æ\u0015;TÓ\u0096" ) + fourthText + Unscramble( "5Vi", "Ø\u0080ºA\"" ) + Unscramble( "", "-n*Xö\u0018§K\u001EÚ¯1" ) + thirdText + Unscramble( "67\u0002H^S\u001E<#&z\u000C\u001D\u001C\u0002]ñø÷¹ÓÓÏÛØ¢¸µø«\u0087\u008FÔ\u0098kkcy|RHFHb/?%~\u000C\u0002\u0017\u001FïüîâôËÅ\u0092Ö¦ç¯¹°Ã\u0099\u0084\u009Ath~|\u007FP\u0004;2", "" ) + Unscramble( "¤\u009F\u009B&}ftT@TRZe)+;\u000C\u0018\u0003\u0013]ëþæõÉÉË\u0095Õ°êåø³\u0083\u009B\u0091\u0097p*u}zV\u0001\u0014Y7=p#6\0L\u0007\u001Fùü¯ùèÐÇÛ×¥ç·º©Ã\u0084\u0094\u009Dd'zz<NKZ]\u001F+8'/B\u000B\u0015W\u001Fñ¬ÿÿÀÛÛ\u0096\u008Bä§·¯\u0085\u008B\u009DÕ\u0098anb7*-", "ÙÀ4\"\u008F\u0095" ) + Unscramble( "I[;lfd\u0017W+/?/\u0005\rO\u0017\u0013ý«ýíÈÂÜ\u0095È¦²¥ø¶\u0088Í\u008D\u0094vx1jzVAM\u001B-=82,E\u0018\u001B\u001Bï¨ûþø\u0084ß×Á´ç¡\u00A0¨\u008F\u0083\u009F\u009D nzfyOL\u001F\u0018v(m-4\u0017\u001BP\u0005\u001BöüüôÒÍ\u0083\u0096ù\u008Bë\u009C\u0096´Ç\u009C\u0090\u008Cajf9AIW\u0015S%j%0:F\u0019\u001B\u000Bëêã·÷ËÏßÏ¥\u00AD«ö´\u008AË\u0086\u0091d(\u007FdrRBV\\$g+-=\u000E\u001A\u001D\u001DQ", "pMöX/b" );
			}
			if( promptType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.__xxx_x__xx___x___x_x___ ) {
				// Second comes before first here, and thirdText is not used by this type.
				return secondText + Unscramble( "", "üÆe§cÉ\u0093" ) + firstText + Unscramble( "®¡", "âhoéãÁ8" ) + Unscramble( "", "Î°òä\u0089\t\u0002" ) + fourthText + Unscramble( "\u0007d\u007F", "!Ö\u008Eà?Ì" ) + Unscramble( "zTa1 #/D\u0019\u0017\nðèàæù\u008F\u008AÔÙÜ®í¸²\u008C\u008CÐ\u009A\u008Buy4yGNYY\u001E2%'2A\tO\u0017\u000EðîàðÓÌ\u008EÖÔ¢¸°»«\u0083\u009FÔ\u009Dlf}whCI\u0014Y;i$?;E\u001F\u0006\u0018¬üàæôÇ\u008CÁ\u0099®¦£°òéà", "Í0\u008F¥V´£\u008Brt" ) + Unscramble( "", "" ) + Unscramble( "lW#?1{\u000F\u001C\u0003\u0003^çé³ûÕ\u0088ÃÓÜ·¿òîÀ\u0094\u009B\u0097\u0088k{{zS\u0007G[\u001C7\"4x9\u000F\u0003\u001D\u0008êìô·ñÐØßÓ¯\u00ADãö¿\u0091\u009FÒ\u0097n|/{rVN\u0012M(& unVD", "" );
			}
			if( promptType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x.____x_xxx___xxx_x_xxxx_x ) {
				// Only secondText is used, with one trailing fragment.
				return secondText + Unscramble( "*ìîü¹ÃÕËÔÈª¤¶ø¾Æ\u0081\u009D\u0088w*xv?REQ\u001B1<=:?\u0017\u0015_Zôûê¶ü\u0084Ë\u0098Ùà¤¦´®\u0082\u0089\u0085\u009Dr).Qs\u0003D^L\u001F3>1{\u0016\u0001\u0015W\u001E¨ì³ùÉÉÝ×Þ°®\u00A0ù\u0086\u0088\u009CÕ\u0090mxfj\u000E", "\u00A0¼«t`\u009A" );
			}
			// Any other prompt type gives null.
			return null;
		}
		/// <summary>
		/// Prepends a fixed fragment to text for two prompt types. Other types get a different
		/// fixed string, and text is dropped.
		/// </summary>
		public string GetPrefix( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x______xx__x__xx_x_x promptType, string text ) {
			// The unsigned cast folds a range test into one compare: underlying values 1 and 2
			// give 0 and 1, which pass. Value 0 gives -1, which becomes 4294967295 and fails, and
			// 3 gives 2, which also fails.
			if( (uint)(int)( promptType - 1) <= 1 ) {
				return Unscramble( "", "\u0007aõq`\u001F" ) + text;
			}
			return Unscramble( "", "PÃÅ\u008C7.t\u0086ò" );
		}
		/// <summary>
		/// Maps five model enum members to the library's model id strings. Anything else, including
		/// an undefined cast value, throws ArgumentOutOfRangeException carrying the value.
		/// </summary>
		public string GetModelId( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxxx_x_xxxxxx___x__ model ) {
			switch( model ) {
				case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxxx_x_xxxxxx___x__._xxx________x_x__x__x___: {
					return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo;
				}
				case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxxx_x_xxxxxx___x__.__xxxx___x_____x_xxx__x: {
					return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_16k;
				}
				case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxxx_x_xxxxxx___x__.__x_xx_xx____xx__xx___x_: {
					return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_1106;
				}
				case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxxx_x_xxxxxx___x__._x_xx___x_xx_x_xx__x_x: {
					return OpenAI.ObjectModels.Models.Gpt_4_turbo;
				}
				case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxxx_x_xxxxxx___x__._xxxx_x_x_x_x_xx__x___xx: {
					return OpenAI.ObjectModels.Models.Gpt_4o;
				}
				default: {
					throw new System.ArgumentOutOfRangeException( nameof( model ), model, default( string ) );
				}
			}
		}
		/// <summary>
		/// Removes one of two two-character markers from the start of each '\n'-separated line. A
		/// '\r' before '\n' is kept, because only '\n' splits.
		/// </summary>
		public string StripLinePrefixes( string text ) {
			string[] lines = text.Split( '\n' );
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			foreach( string line in lines ) {
				// The two marker strings are unscrambled again on every line. Substring(2) assumes
				// each marker is exactly two characters long.
				if( line.StartsWith( Unscramble( "ÀÑ", "ÑÓãa\u0095pâß\u008EÐ" ) ) || line.StartsWith( Unscramble( "~z", "\u0016\u0094J^Mè" ) ) ) {
					builder.Append( line.Substring( 2 ) );
				} else {
					builder.Append( line );
				}
				// A newline follows every line, the last included, so "a\nb" comes back as
				// "a\nb\n", one character longer.
				builder.Append( '\n' );
			}
			return builder.ToString();
		}
		/// <summary>
		/// Drops everything up to and including the first '\n'. Null or empty input is returned
		/// as-is, and a single line with no newline becomes an empty string.
		/// </summary>
		public string RemoveFirstLine( string text ) {
			if( string.IsNullOrEmpty( text ) ) {
				return text;
			}
			int index = text.IndexOf( '\n' );
			if( index == -1 ) {
				return string.Empty;
			}
			// For "a\nb\nc" the index is 1, so the result is "b\nc".
			return text.Substring( index + 1 );
		}
		
		/// <summary>
		/// Removes at most one leading tab per line, so "\t\tx" becomes "\tx". Null or empty input
		/// is returned unchanged.
		/// </summary>
		public string RemoveLeadingTabs( string text ) {
			if( string.IsNullOrEmpty( text ) ) {
				return text;
			}
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			string[] lines = text.Split( '\n' );
			foreach( string line in lines ) {
				// The length check keeps empty lines, such as the one after a trailing '\n', from
				// indexing past their end.
				if( line.Length > 0 && line[ 0 ] == '\t' ) {
					builder.Append( line.Substring( 1 ) + "\n" );
				} else {
					// Lines without a leading tab are kept but still get "\n" appended, so the
					// output always ends with one more newline than the input.
					builder.Append( line + "\n" );
				}
			}
			return builder.ToString();
		}
	}
}
