/*
 * Wraps chat-completion calls made through the OpenAI .NET library and builds the prompt text sent
 * with them. A caller maps an AIModel to a model id with GetModelName, assembles system and user
 * prompts from a task type, subject, persona and context, then sends them through either the
 * single-response call or the streaming call. Both calls log the model, and on failure they log
 * the error code and message and throw an Exception whose text comes from a shared static table.
 * The prompt, log and error text is rebuilt at run time by a private XOR routine, and a few
 * helpers strip a first line or leading indentation from code text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using OpenAI;
using OpenAI.Managers;
using OpenAI.ObjectModels.RequestModels;
using WelreLio.Utilities.Logging;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;

namespace WelreLio._x_xx__xx_____xxx___x__x {
	
	/// <summary>
	/// Holds one OpenAIService for its lifetime; the prompt builders and text helpers do not touch
	/// it and depend only on their arguments.
	/// </summary>
	public class OpenAIProcessor {
		/// <summary>
		/// Assigned only in the constructor, so every completion call on an instance uses the same
		/// API key and HttpClient.
		/// </summary>
		private OpenAIService _openAIService;
		/// <summary>
		/// Static, so it is created once per type and shared by all instances; its name is produced
		/// by DecodeString while the type initializes.
		/// </summary>
		private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("tOKwN\"#?v\u001C\t\u001F\u0011UÃÀÓøðÑÉÝÎ\u0084¦¨¿³\u0081", "Æ@\u000B\u000ECäË"));
		/// <summary>
		/// Maps API error codes to the messages thrown by GetErrorMessage. The collection
		/// initializer calls Add for each pair, so the decoded keys must be distinct and non-null,
		/// or type initialization fails and the class cannot be used.
		/// </summary>
		private static readonly Dictionary<string, string> ErrorMessages = new Dictionary<string, string>{{DecodeString("", "f\t¢_-\u0098ª\u008BÒF"), DecodeString("½\u0095s\u007Fe8kCU@\u001B+:p#1\nL\u001F\u0015ïï¡", "Ú*zu?2¡¥]\u009Ex")}, {DecodeString("", "\u0008\u0090ðÜÖ"), DecodeString("", "Ä/á\u0008±.\u0080X")}, {DecodeString("»²\u0080\u008E\u009E¦og{I{K^\\]", "åÓ#ùøÒ\u0088µ"), DecodeString("Þø¾ÄÏÐß²»ï¢²Ä\u0098\u0097\u0095dk{sy\u0004F]]%+`", "eðÝ\\~Ù")}, {DecodeString("", "÷ã|r^Þó"), DecodeString("OAXBV.4+u9\u001B\t\u0014\u001D\u001Bãé´öÃÑ\u0090ÃÑ®©½ú\u008D\u0081\u0082\u009F\u0089+", "ú[ûÊO:fc\u0086")}, {DecodeString("", "SÀQw¼³ÝÔÞ2|µ"), DecodeString("tHEN':$2:E\t\u001D\u001Eñçæøé\u0084ÜÓÊà©¡¡ü\u0085\u0085\u0084\u0096d)", "")}, {DecodeString("BX9*+;(<\u0018\u0014\t\nïÿñÿ", "69\u0008º\u008D"), DecodeString("", "\u0081ñ^t^Í")}, {DecodeString("", "\u001F2gP\u00A0oÅ\u001F"), DecodeString("\u0016*&<@\u000B\u0007\u0018\u0015÷ªôàüÃÈÐÞ¦ç", "Þü@(è\"Ög\u00A0,")}, {DecodeString("\u0015\u000B\u0006\u0013öøòýÀÃÕÜÚ·º¤²º", "íÎ¹ð=&âï\""), DecodeString("Db|Nfg\u0015O&8'=-\u0015M\u0015\tç©äøñ\u0085ÎÆÉ¸æ", "\u001FIð±\u0086×®")}, {DecodeString("rdy~M\\D", "þ8\u008CB^U"), DecodeString("ThenGZD\u0017J,!6>A\u0007\u001A\u0002S", ":JT-A\u001Aù\u0098)")}, {DecodeString("", ""), DecodeString("i'8%2-\u0011L\u0003\u001Bøäà÷ù\u0084ÜÓÊàª¯¹º\u008C\u0098\u009C\u009Dd)", "")}};
		public OpenAIProcessor(string apiKey,  HttpClient httpClient){
			 // The HttpClient is handed straight to the service, so its handlers, timeouts and
			 // base settings apply to every request this instance sends.
			 _openAIService=new OpenAIService(new OpenAiOptions() { ApiKey = apiKey },httpClient);  	}
		
		/// <summary>
		/// Sends one system message and then one user message, and returns the text of the first
		/// choice. The temperature is passed through unchanged, whereas GetCompletionStream divides
		/// it by 100.
		/// </summary>
		public async Task<string> GetCompletionAsync(string systemPrompt, string userPrompt, float temperature, string model, CancellationToken cancellationToken) {
			// The request is started here but not awaited yet, so the log call below runs while
			// the request is already in flight.
			var completion=_openAIService.ChatCompletion.CreateCompletion(new ChatCompletionCreateRequest { Messages=new List<ChatMessage> {ChatMessage.FromSystem(systemPrompt),ChatMessage.FromUser(userPrompt)},Model=model,Temperature=temperature }, cancellationToken: cancellationToken);
			Logger.Info(MessageFormatter.Format(DecodeString("÷ßÓË´®\u00A0²ü¢º¸Øcfby<WE\u0011wO##\u0015\u0012B\u001E\u0019\u0003\u0016¥áüþÄÄ\u008F","\u001Eõè§»×ÆbaÙ")+model+DecodeString("\u001D\u0014o","ã\u0010`Þ\u008CE")));
			// The cancellation token was given to the request, so cancelling surfaces here as an
			// exception from the await.
			var response=await completion;
			if (response.Successful) {
				// First() throws InvalidOperationException if a successful response carries no
				// choices.
				return  response.Choices.First().Message.Content; }
			else {
				// A failed response with no error object cannot be mapped to a code, so it gets a
				// fixed message instead of a lookup.
				if (response.Error == null) {
					Logger.Error(MessageFormatter.Format(DecodeString("","¤<\u001A©t\u0001"))); throw new  Exception(DecodeString("ÃóÏÅÝÎ®ç\u008B§®\u008C\u0098ß","")); }
				// The log keeps the raw code and message, but the thrown exception carries only
				// the mapped text from GetErrorMessage.
				Logger.Error(MessageFormatter.Format(DecodeString("¬\u009A\u0094\u0096AN.gyR_TKKf+52\u000E\u000C\u0014M^","Dâ\u001D\u009Fl·ÇåÍ")+ response.Error.Code + DecodeString("±µ¿","éfóM") + response.Error.Message)); throw new  Exception(GetErrorMessage(response.Error.Code)); 		}
			
		}
		   
		/// <summary>
		/// Being an async iterator, this sends nothing until the caller starts enumerating, and it
		/// takes no cancellation token. Temperature is read on a 0 to 100 scale: a caller passing
		/// 70 sends 0.7.
		/// </summary>
		public async IAsyncEnumerable<string> GetCompletionStream(  string systemPrompt,   string userPrompt,  float temperature,  string model) {
		
			var responses=_openAIService.ChatCompletion.CreateCompletionAsStream(
				new ChatCompletionCreateRequest { Messages=new List<ChatMessage> {ChatMessage.FromSystem(systemPrompt),ChatMessage.FromUser(userPrompt)},
					Model=model, Temperature=temperature/100,Stream=true });
			
			Logger.Info(MessageFormatter.Format(DecodeString("\u008F\u0097\u008B\u0083\u008Ciii5]sc\u0011[^*!t/\rI?\u0007\u001BëÍÚºÖÁÛÞ\u009D©¤¶¼\u008CÇ","")+ model+DecodeString("kb}","Ôm®TvQí&±\u00A0")));
			// Each streamed chunk is checked on its own, so text already yielded stays with the
			// caller even if a later chunk fails.
			await foreach (var response in responses)
			{
				
				if (response.Successful)
				{
					// FirstOrDefault with ?. turns a chunk with no choices into null instead of an
					// exception.
					var content = response.Choices.FirstOrDefault()?.Delta.Content;
					// Empty and null deltas, such as role-only or final chunks, are dropped, so
					// the caller only ever receives non-empty fragments.
					if (!string.IsNullOrEmpty(content))
						yield return content;
					// Skips the error handling below for successful chunks.
					continue;
				}
				if (response.Error == null)
				{
					Logger.Error(MessageFormatter.Format(DecodeString("","s\u0003ÞMHuÀhJÀ"))); throw new Exception(DecodeString("",""));
				}
				// Throwing here ends the enumeration; the caller sees the exception from its await
				// foreach.
				Logger.Error(MessageFormatter.Format(DecodeString("²ui}[h\u0008]SL1.!-@\u0001\u000F\u001C\u0010æî«¸","·\u0084Mt")+response.Error.Code+DecodeString("\u001Alh","sÏ¬J:\u008B+9å®Ô")+response.Error.Message)); throw new Exception(GetErrorMessage(response.Error.Code));
			}
		}
		
		/// <summary>
		/// Falls back to a fixed message when the code is null or absent from the table. The null
		/// check is needed because TryGetValue throws ArgumentNullException on a null key.
		/// </summary>
		private string GetErrorMessage(string code)
		{
			return code != null && ErrorMessages.TryGetValue(code, out var message) ? message : DecodeString("","\u0018¥í\u009A\u0011i¹ööÁ2N&G8E}z");
		}

		
		/// <summary>
		/// Picks one of three prompt families. With no persona and no context it uses the plain
		/// texts; whenever includeContext is true it uses the context texts and ignores persona;
		/// otherwise it uses the persona texts. Mode changes the text only for None and
		/// CompileError, and unknown task types return null.
		/// </summary>
		public string BuildSystemPrompt(TaskType taskType, string subject, ResponseMode mode, Persona persona, bool includeContext, string context)
		{
			// Every case in this switch returns, so control never falls through to the persona
			// branch with a null persona.
			if (persona==null && !includeContext) {
				
				switch (taskType)
				{
					case TaskType.None:
						if (mode==ResponseMode.Reasoning)
						return DecodeString("", "") + subject + DecodeString("r{~\u0007\u0019\u0007Zöáûþ½ÉÄÀÜà®º°±\u0090Ê\u0090\u008C bovt\u0003FTNZ*m;=B\u001D\u0018\u0012^ñéëî\u0081ÇÚÂÑ\u00AD¥·÷êí", "õ®\u001B\u0090\u0016X");
						return DecodeString("³\u0085\u009Bgyq;C\tC^S, 2(A\u001C\n\u000E\t¤äçíÌÎÀÐ\u009C·¢°¬ÿ\u008A\u0084\u0087\u008Fp*~mk\u0006HLZ/9<2-E\u0003\u0015Z£", "\u0007V²àì") + subject + DecodeString("", "");
					case TaskType.CompileError:
						if (mode==ResponseMode.Reasoning)
						return DecodeString("\u00A0\u008Fenudj\u0005M\u0013T4%-3/D\u0004\u0014Yóòì¸èÌÚØÛÌæ«»©Â\u009D\u0098\u0092Þ`bxwM^YYYe8<*\u0008\u000BUV_", "Ñ\u0090=Te") + subject + DecodeString("qtkb", "\u007FÓß W");
						return DecodeString("+\u001D\u0013\u001Cðî²ø\u0080ËÇÆÈã¥·ø¬\u0093\u008FÙ\u008Flzx{l\u0006Y\\Z6i1%;E\t\u000B\u001Bìøãóî\u0084ÄÔ\u0083àå", "¡\u000C;\u007FH") + subject + DecodeString("l{Vi", "");
					  case TaskType.DocumentQnA:
						return DecodeString("", "") + subject + DecodeString("ÕÐ\u000C\u0007", "");
					  default:
						return null;
				}


			} 
			// This branch is taken whether or not persona is set, so a persona is never applied
			// together with context.
			if (includeContext) {
				switch (taskType)
				{
					case TaskType.None:
						if (mode==ResponseMode.Reasoning)
						return DecodeString(">öîóíÅ\u0087Ï\u0095Ïª§¸´¾\u0094Í\u0080\u009E{~1wjRA]U'i68,E\u0018\u001B\u001F¡üàæôÇ\u008B\u0090", "¼\u000B½÷èØ") + subject + DecodeString("BKN\u0017\t÷ªæñëÎ\u008DÙÔ°¬ð¾ª\u0080\u0081\u0080Úc}0r\u007FFD\u0013V$>*:}\u000B\rR\rèâ®áùÛÞ\u0091×Ê²¡½µ\u0087ÇÐ¢\u008Dc-`sG\tVXR)#$3\u000F\u000FO\u0002\u0012ôâñê\u0080ÁÁÇ\u009C\u00A0¥¿¬º\u009E\u0099Ô\u009Aaedl?\u0004", "ÜHPê\u0087¹\u0087V") + subject + DecodeString("\u008B\u009C\u0097Ü°¸ó\u009E®È¡¹©%e}yM]KS\u001D0#74@\u000E\0U\u0005ìÿã¸íÃÞÄÔ¬ºµíþ", "") + context + DecodeString("C~q", "CA³5k6Ì0\u0004U^");
						return DecodeString("ãÕËÔÈ¦ê°ø¬\u008F\u0080\u009D\u0097bx1lz^Y\u0014T7=<>0\0L\u0007\u0012àü¯úô×ßÁ\u0099¯²ºõ¹\u009B\u008B\u009C\u0088lb}5sE\n\u0013", "\u001AU\u001B\u0016?áø") + subject + DecodeString("\u0081\u0086\u0091ÚÊ²í£²\u0096\u0081Ð\u009A\u0091th4rVL]D\u001E$8s?\0\u000B\u0007V\u0011áý÷õ\u0080ÈÈ\u0095È«¯ñ¬º\u009E\u0099Ô\u0094v~}qqC\u0003\u0014n1,p#6\0L\u0015\u0015íäàáôÊÌ\u0092Í¯·§¶¯Ã\u008C\u009E\u008A da{hFRE\u0018^$\"!/BK", "") + subject + DecodeString("\u001Fhk0,\u0014G*:\\ÍÅÅ¸öÈÎØÎ¦¬ð£¶\u0080\u0081Ó\u0093l)ixkW\u000CA_28 8.\u0001QR", "¾yÊ:\u0008") + context + DecodeString("åØÓ", "");
						  case TaskType.CompileError:
						if (mode==ResponseMode.Reasoning)
						return DecodeString("\u0005(\u0003\u000C\u0017\nô§ïµòÖÇÓÝÍæ¢²û\u0091\u009C\u0092Ú\u008Ai}}xQ\tVXLe8;?A\u000E\0\u001A\u0011ëüû÷Ç\u0087ÚÚÌª©ëøý", "ÜB¼z\u0089ZB\u0088K1×") + subject + DecodeString("\u0016\u0015b\u001C#2~\u0011\u0004\u0016ZççãúòÓÂÜÞà³¡¥µ\u0080\u0099Ñ\u009Eou.vsM^T@Kf,64\u0017\u001DPU", "=]¯éz^¤PÉ¦¡") + subject + DecodeString("\u0097\u0090ã¨¤¬ÿ¢¢ÔµL^1qqEAA_'i$?;\u0008L\u001A\u0014¡ñàãï\u0084Ù×Ê°¨\u00A0¦¹ÙÊ", "ó[¿¦e\u0004I\u0008") + context + DecodeString("ßò\n", "\\µ{d³r90Ét");
						return DecodeString("^VNSM%g/u0\n\u0019\u0005X\u0010à\u00ADçîÀ\u0084ÄØÎ¬¯\u00A0ú\u0095\u0080\u008E\u0082Ýd~v:DPN[M(.!y\u000F\u0001TU^", "") + subject + DecodeString("", "") + subject + DecodeString("\u0005\u0002\u0015^6>q\u001C\u0010F#;/¢àþôòÐÈÖ\u009Aµ\u00A0ª»ý\u008D\u0085Ò\u0080n}}6oAXBV.4+o|", "âZ\u0095T\"ë") + context + DecodeString("\u0012I@", "\u00ADB©¢È«");
					  case TaskType.DocumentQnA:
						return DecodeString("MSA[S\u001D%kgiPG\u001A\u001A\\»º¡¸èÉßÐ\u009B±¼½º¿\u0097\u0095Ó\u0095l)d\u007F{\u0005J\\V-'8?3\u0003K\u0006\u0016ðîíµéÐÃßß\u009F\u008B¬¦°\u0086\u0086\u0087\u0099Þ`bfvC]D^P\"vsx", "y;Ç\u009Dï6\u008A5\u00A0Ø") + subject + DecodeString("ãæï\u0083®\u0081Ë\u0086\u0091d(iyqHDEP. n!3\u0013\u0003\u0012\u000B_àâæ»ÁÆÞÃÛ½¸ó\u00AD\u0089\u008D\u0081Ö\u009A`bvh@\\FXZd2=,\u0012G\u001C\u0010\u000Fóåÿëú\u009C\u008D", "¶_\u000C\u009F]qðñ") + context + DecodeString("A|w", "jê?Ú4\u0006");
					  default:
						return null;
				}
			
				}
			// Reached only when persona is non-null, because every path with a null persona has
			// already returned above.
			string     name = persona.Name;

				// Only None, CompileError and DocumentQnA have cases here; any other task type
				// falls out of the switch to the final return null.
				switch (taskType)
				{
					case TaskType.None:
						if (mode==ResponseMode.Reasoning)
						return DecodeString("\u0080¾÷ª\u008D\u0089Ó\u0099mgdrfQ\u000C\\\\aj", ";ÞkDAÙ") + name + DecodeString("þÏÊ\u0092\u008Aefzp<B\nBQR/!5)B\u001D\u0015\u000F\n¥ãæîÍÁÁÓ\u009D¢¤\u00A0ù\u0094\u008F\u008BÕ\u0088k{{z\0\u0005", "") + subject + DecodeString("PU\u00A0åûá¼ÔÃÅÐ\u009F«¢¦¾Â\u0080\u0084\u0092\u0093u-uo\u0002LQTVe 6,\u0004\u0004O\u0019\u001B¤ÿúü\u0080ÓËÍÈã¥¤¬³\u008F\u0083\u0091Õ\t\0", "KüAèðdCô®\n");
						return DecodeString("\u00AD\u0085Ò\u008Dim/urJ_WA4g!3|A", "\u0001¬MééSâzøJ\u001A[Ón") + name + DecodeString("¢«®öîÆËÅÝ\u009F§í§²\u008F\u0080\u009C\u0096\u008C&yqcV\t_BJ)%=?A\u001C\u0007\u0017\t¤çûêÔÔ\u008EÚÉ·ê´\u00A0¾\u008B\u009D\u0098\u009Ep*~~?\u0004", "\u0096\u001BßîìÈä¯\u008748º") + subject + DecodeString("", "\u000B\u0005\u000Bs\u0091");
					  case TaskType.CompileError:
						if (mode==ResponseMode.Reasoning)
						return DecodeString("Ëç°ãöÀ\u008CÐÕ¯¼ª®©Ä\u0084\u0094Ù#", "\u009F_ÂÀ:m\u008D") + name + DecodeString("×Ð$xg~GB]A\u001C\"j?-2\u0004\u0008\u0006[íï°äëÇ\u0081ÇÕ±¡¬¥ý\u0082\u0084\u0080Ùu`j6{KG^V7. 2|\u0017\u0005\u0001\u0011\u001C¼\u00AD¶", "íØ0þI¿ñ±") + subject + DecodeString("ÄÃþñ", "");
						return DecodeString("p.g:=9C\t\u001E\u0016\u000Bãõà»ÍÏ\u0090\u0095", "«i>åÚOÃ0") + name + DecodeString("", "ïXoê") + subject + DecodeString("öõèã", "");
					  case TaskType.DocumentQnA:
						// DocumentQnA ignores mode, so Reasoning and normal mode get the same
						// persona text.
						return DecodeString("²m*epz\u0006N[U6,(#~\n\nSX", "") + name + DecodeString("X\u00AD¨øäôÐÎ\u0092Øàòþåü\u0097\u0085ÑÀ07.bsQN\u0011KJ+ 5)\u001BI\u001F\u0019^ñäöºÇÇÃÚÒ³¢¼¾À\u0093\u0081\u0085\u0095g+gjIII\u0015q\"8:<0\u0011\u0003T\u001DíûýöêÑÅÝÝûèí", "\u000BõG2=¹j7") + subject + DecodeString("äãÞÑ", "s_.Å·");
	  
				}


			return null;
		}
		
		
		

		/// <summary>
		/// Returns fixed guidance text for None and CompileError only; every other task type yields
		/// null, so callers must handle a missing guidance block.
		/// </summary>
		public string GetTaskGuidance(TaskType taskType){
				switch (taskType){
					case TaskType.None:
						return DecodeString("\u001C\\RBSM)( _U\"\u000E\u0007\u001D\u0011òøæþÑ\u0085\u0090öÈ¬\u00AD§³\u008E\u0086åÿôD~z`NFN\u0016~+&?<\r\u0008\u001C\u0014\u0008êüô¸ÞÏß\u0094ý\u00AD»³²þ¨\u0099\u0080\u009Fwd\u001A\u001E\u0017fMG[-!!7}-\u0018\u001E\u0018îã®½×âüé\u0091µÏÄ\u0097´\u008C\u008A\u009F\u0085\u009Ac-QcRLB^[+/6Pha(\u0004\u001Cêï²ÚÁÉ×ÚÒã\u009D´««ÆÅÅ¼7#\u001B\u0011\u0016jL_^b\u001D1?1\0L2\u0013óøàäé®¢»÷¡³§º²\u0082\u0086Ñ¹iu.trG\nbH^%(t\u0016\u0017\u001A\u0015\u0002\u0013\u008F\u0085\u009AÕÒÀÄÙÎ¬ë\u0093°\u0092Ç½\u009D\u0093s\u0001\u001B\u0010tOK\u0015~,$4!>\u0014\t~r\u008BÝÇÖ¾íÃÇß\u00ADè®¢ýª\u008E\u0085ÙXg}}:W\u000Bx\u007F\u000Bg\u000F<.\u0013\u0005\u0003\u000Cu\u008F\u0084ÃéËÎØÃ\u009E\u0087¾¼®\u0089\u008D\u009D\u0085ÝKmgsNFNZ\u001D\t.?6\u0012\u000E\u000F\u0019v\u008AËôêðÕÝÕØ§é\u0095¹¹\u008C\u0082\u0096\u009Fp`~p\u0014,%wS2<=??\u0011\u001F\u0017\u001D\u00A0Æþðî×ßÃÝ\u009F\u0095´§¯\u0087\u0084Ðß¿H\"UZs\u0004\u0003\0\u0017OEZ\u001F\0\u001A\u0003\u000F]ÅýûøÔÎÁÛ\u0090ã\u008B´ª°\u0095\u009D\u0095\u0098f*TvxOCQ^0 >0Tlez>äúøÿéÞÎÀ\u0099\u0087«§±¹\u0091àøñF*? Y\u0003yEJV-(t\u001E\u0003\u000E\u001C\u0012^òåçò\u0081éÉÂØ¶©§«\u008E\u0082\u009CÕÚ$M~xRB]?5J\u000C>--F' HÆ©äâìÇÃÕÛ¯èª¸º\u008D\u0085\u0097\u008A!of`tJL\u0012M(\"''|\u0001\u000F\u0002\u000C_\u00A0\u00ADøô×ÍÕÄÊäÆÚÓ©\u008D\u009D\u0093Úv,dr@\\\u000FUR1'6y\u0008\u0006\u001E\u0005\u0019íªøþ¿Ç\u008DÐÉ\u00AD§µ÷¶\u008C\u0098Ó\u009Bl)q~lF^R\\5h\"?9D\n\u001B\u000B\u008A\u008E\u0087ÝóÔ\u008Að\u0098ý´¬º¿Â§\u0095\u0080ÞDbqrLN\u0010\0\u000Erl\u001B;\u0005H\\V8êìû÷ÅÔ\u008EæÙµ¯£½»Æ\u00A0\u009D\u009F#L}qxNY>2\u0003 \"4,\u0004\n\u0007p\u0088\u0081ÌÿëÍÇ\u0092ø©µ\u00AD§½\u0085\u009Eûñ\t\u000EMzr@EC\\ZLD]\u0016\u000B\u0005\u0019\u0003\u001F÷õ³ÛÈÚÌÄÜ¢¿ØÐéî¯ØÍ4H2NAUZ]S$@XQV$@F[Ñùùå÷Ñ¦º³È\u008B\u00A0²¸\u008A\u008A\u009F\u009C!@n`x\u0004i^L%MG\\U \u0005\u0015\u001D\u0011çàñ»öÈÓÞÊå\u008E¿¯\u0084âæÿô@!!Y\u0001`NAV!27Sing3SÂ§\u00A0\u00A0Ü¬¤½²\u0084äáæéÅ¢\u009A\u009Dj}xviN&:y3)<>8\u0017GR8öîïáõÌÄ»±¶⃚\u0080½©\u0083\u008A\u009C\u0092Þic4oJL\u0010\u007FK!?<4⁼bf\u007FL½¾¤¹çÕÏÛØã\u0089°¶¦\u0089\u0083Ô\u0096jn<yvT\rWT.%9$7\n\u0002ys\u0088º¿§¥\u0084ãÝË©½¡»ü¢\u0083\u0083ØQ3>%<JDRQ[## Qk`1\u001E\u000C¥ÊáûÏËÊ\u0096û¨¢µ±\u0094ÇÚÀÅ4\u0001\u001B\u0010aN\\\u0015u-.89\u007F \u0001\u001D\u001Cêý°¦¦\u0097¦º³\u0082\u00A0®¤¶\u008C\u0082Ò½`l}\u007F=IBV\u0014!.<u?\u000C\u0006\u001D\u0011\u000Cïâú\u0091«\u00A0óÅß¶¤ó\u0096\u0080\u0086\u008B\u009F\u0093b,rtE\u0008\u007F_Q+?r?\u000C\u000E\u000B\u0006\\êäå÷¿îÌÚÜ£»ÚÞ×\u00AD\u0089\u0081\u009F%z0`vDX\u0013Y.=#2}\u000C\n\u0002\tåé®üú\u0083Ë\u0091ÜÍ©£±û\u008A\u0080\u0084×\u009Fh-urPJBVX1l>3\u0005H\u000E\u001F\u000F\u008E\u0082\u009BÑÏÐ\u008Eô\u009C\u0081¸°¶»Æ£\u0091\u008C#H~}vHJ\u0014\u000Cr~p\u001F?\u0001L@ZÄæèÿóÁØ\u0092ê¥±«§¹\u0087Ê¼\u0091d'HyuDBE26\u0003,&7\u001BI1\u0001\u0017äøúõÏ¢¦¿ü©®¾°\u0081Ç«\u0094\u008Elj`m*.'wY098=\u007F%\u0002\u0018\u001Eïèþ\u009D\u0097¬èÖÈ¶¡»¬¸\u0096Ëµ\u0095hljd\u0017-b\\W/1/!5\u000C\u0004\u0002T_ÇûýúÖÀßÙ´ÌÅ\u0090µ\u008F\u008B\u0080\u0084\u0099`\u0006\u001A\u0013(iFD\u001D\u0002937\u0003\u0002N3\u0010êíùì¿\u0092\u0098\u008D\u008BÈÀÙÞ\u009D\u008A\u0082\u0090\u0095pmu7[]\\VH(-!58nb;\u0017ó÷ççý×ÃÞÖÌêí\u0095\u00AD\u008B\u0088\u0084\u009E\u0091h\u0007\u001D\u0012‾dYE_& 6z\u000E\u0006O\u0002\u0015á«ÚìÄÔÁÛ₡ÉÃØ\u0099²\u0083\u0081\u009D\u009A#OpjwG_@1K@\u00122-\u0016\u0005\u0016ZÂçãóðÅÅ¸°É\u0084¦\u00A0¿\u0088Ê¨\u009Da`kg\u0016*#u]M1$ !\u0007\u001BP0\u0012ìèöè«¡¦òÔ§\u00A0ò\u008B\u0095\u0093\u008F\u009Bö\rF{uETZZR&9[QV$\u0008\u0007\u0008ëì°ÔñÉÉÞÛ¯ÂÆß\u0099\u0081\u0099\u0085\u0090urjd=cG[]%5D\\\u0012\u0002\u001C\u0010\u0014_ÇûýúÖÀßÙ´ÌÅ\u0096÷Ó«Ï¾\u009CrgvcD\"&?{k\n\u007FhX$d|*êîô÷ì\u008A\u008DõÍ«¨¤¾±\u008BæúóD$!\"[\u0005\u007FGH(#*v\u0018\u0005\u000C\u001E\u001C\u00A0ðçáô\u0083ë×ÌÚ´¯¡©\u008C\u008C\u0082×Ø&KxzPLC=7L\n</\u0013H%\"NÀ«æìÒÅÁÓÝ\u00ADê´¶¸\u008F\u0083\u0091\u0088#mxnvHJ\u0014O*,9%~\u0007\t\0\u000E¡®¯úòÑÏ×Ê´æÄÜÕ«\u008F\u0083\u009D't.btB^\u0011[P3!0{\n\u0008\0\u0007\u001Bë¬úü\u0081É\u008FÒÏ«¥·ù\u0088\u008E\u009AÕ\u009Dj+spRD\\TZ7j<1;F\u000C\u001D\t\u0088\u0080\u0099ßñÒ\u008Cò\u009A\u0083º®¸¹Ä¥\u0097\u008E!J`stJL\u0012\u000Eppn\u001D=\u0007JBX:èêýõÇÚ\u0090äÛ³©¡¿\u0085È¢\u009F\u0099%J\u007FsF@[", "");
					
					case TaskType.CompileError:
						return DecodeString("", "<&4uSa¦ô\\J\u0012");


				}
			return null;
		}
		
		  
		/// <summary>
		/// Builds the user message by joining the caller's fields with fixed labels and
		/// instructions. None places instructions, subject, resources and errors in that order;
		/// CompileError starts with the subject, then instructions and resources; DocumentQnA
		/// appends fixed text to the subject. Other task types return null.
		/// </summary>
		public string BuildUserPrompt(TaskType taskType,   string instructions,   string subject,   string errors,   string resources) {
				switch (taskType){
					case TaskType.None:
						// Null arguments concatenate as empty text, so a missing field leaves only
						// its label in the prompt.
						return DecodeString("AtF\nWWS*\"#2\u000C\u000EP\u001E\r¥í³ÎÄÐÛ\u0096ò±¿¾°\u008E\u0082Î\u009A\u0092$\u007Fz|\0SAEU j>>\u007FD,\u0002\u0012ãýùøð\u0087\u0096¹°","t¡5É±÷lI")+instructions+DecodeString("º½","")+subject+DecodeString("üÃÆ\u009A¬½¼¢ý\u0096\u008E\u0081\u0089nfk6x\\GGJ)1+9%C\u0003\u001FX\u000Bîè´÷ÃÇ×Âß¢©óº","\rí5uüÐ¥\u0004êÏ\u001DZV\u0010")+resources+DecodeString("d\u0001\u0018","")+DecodeString("ePZf+=)\u0011\u001DP\u001B\u0017ëé³óÏ\u0088ÛÞØä¤§\u00AD\u008C\u008E\u0080\u0090Üwc}lLC\u000EWYch","ü\u0001Cï5\u0018\u000BfÜK«6")+errors+DecodeString("ìùü\u0082\u0084\u0095Øyh{5qVYE\u0018J5(t(\u0016\u0008\u001E\u0013\u001F÷è³îÀÊ\u008FÕÕ¥¹³º\u0094\u0082\u009C\u0086Übd`9IIJPR7+%10\u0008M\u001B\u001D¢èüû¾ÖÙÑÎ®¸¦µ®Êáø","\u009D1/Ð¯µë~")+DecodeString("","\u0088ç[\u0092Úú¸¡qË¦\u0087òn'") + DecodeString("(<ZÏÇÛ¶ôÊÈÞÌ¤¢î´²\u009AÊ\u009E\u008Chb|5hFRE\u0018V(m-4\u0017\u001BP\u0005\u001BõàêºÎÜÇÓÏä¿º¸\u008EÇ\u009A\u009D\u0099$\u007FwaT\u0007A@H/#?=\u007F\u000F\u0019\u0007\u001Eîï¾·×Ë\u008CÊÕ´ºï¤¸\u0097\u009B\u009D\u0097rm#6Yk\u000B|v\u0014g<0,\u0006\u000B\u0005X\u001Eèô´ôÄ\u0089ÄßÛå¸¼ª\u0088\u008B\u009CÖ\u0094ko\u007FoEMK\u0016T*k&1\u0005G\u001E\u0007\u0013õãõýû\u0086ÈÌÚ¯¹¼²ð","ö<¹\u007F\u00ADH=");
					case TaskType.CompileError:
						return subject+DecodeString("","")+instructions+DecodeString("\u009B\u0092","")+DecodeString("2\u001D\u000C\u00A0êûæè\u0083ØÔËÏ©£°û\u0087\u0091\u009C\u0082\u008Do{qw[\tYY\u001E1$6z\r\t\u0001\u0011\u0008åì÷¹À","¯¬c«\u000F§o2öÌs©U\u0093")+resources+DecodeString(":kb","")+DecodeString("PN\u0007WZI1j#=,\u0016\u0002\u001A\u0008ç¥°òÿÆÄ\u0093Ö¨¦ªö°\u0091\u0098\u0086Ùcmh\u007Fs\u0004\\[M(g/u=\u0010\u001E\u0014\n\u0016õæ´øÊÈÂÖÝ±©¡ú\u0087\u0087\u0083\u009A\u0092riw:CQ\u000FBU!k!,\u0002J\u001A\u001A\u000Cêé¶ë¿ÈÌÙÞìÃÚ","èÓ!;O")+DecodeString(" \r\u0010\u0012¡ûúô°ÐÄÂÐ£à½õ²\u0082\u0087\u0094Øsoa`pG\nS]\u001F5%;)\u0016I\u0011\u0019\u001A¥ÿæùÂÁÁÕÉèë¼¶\u0094Ç\u0083\u009A\u008Ea+fqAI\u000E\u0002\u001C4%#<,Hg~","vV\u009Büt4")+DecodeString("\u0081´\u0086\u0098\u0094Ømr}a<AO\u0011YKf!1:\u0011\u001DP@^öùñîÎØÆÕÎä¢¼ù\u0094\u008F\u008BÕ\u009Ame{jHBJ\u0015S6>=11\u0003AT\u0019÷ý°ùñÑ\u008CÞÕ³\u00ADï¢µ\u0085\u0085ÒË4&","");
					  case TaskType.DocumentQnA:
						return subject+DecodeString("øÞØªë±«\u0085\u0086\u009A\u009C\u0092c+s9LN]A\u001C*$q,7\u0003M\u0007\u000Eïäñåç\u0089\u008CÆÉ¤è®ö½Î\u008BÒ\u009Aii}w~PN@\u0017`\u0003!u2\u000C\u001EQ\r\u000Cã\u00ADàóÇ\u0089Ð\u009AÞå¯»»\u0093\u0089\u008C\u0082\u0098w,uuS\u0008C_N08|","");
	  
				}
			
			return null;
		}
		
		/// <summary>
		/// Appends the caller's example only for CompileError and DocumentQnA; every other task
		/// type gets a fixed instruction without it.
		/// </summary>
		public string GetResponseInstruction(TaskType taskType, string example) {
			if (taskType == TaskType.CompileError || taskType == TaskType.DocumentQnA) {
				return DecodeString("\u00087*F\0\u0001\u0008ö©âòíÕÃÝÞá\u00AD·µ±\u0091\u0098\u009B\u008Fddv6tJ\u000BFQ%g(:0\u000F\u0005\u0006\u0011\u0011á\u00ADøúÌÎÅÖÙ\u00A0öó", "6×k×ä¯¤") + example;
			}
			return DecodeString("ÆÉØ\u0094Ú°¬ð¶þ\u008D\u0089\u009F\u008Ad||7\u007FV_ZI5)!\"}\u0013\u0003\u001DYéô®ôò\u0083ÏÉÈÚ´¹ôº\u0096É\u0083\u0082\u0093klfrX@^P\u001E&#>*\r\r\u0017V\tëûûúÓ\u0089", "");
		}

		/// <summary>
		/// Translates the app's AIModel enum into the library's model id strings for the model
		/// parameter of both completion calls.
		/// </summary>
		public string GetModelName(AIModel model) {
		 switch(model){
				 case AIModel.Gpt35Turbo:
						return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo;
				 case AIModel.Gpt35Turbo16k:
						return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_16k;
				 case AIModel.Gpt35Turbo1106:
						return OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_1106;
				 case AIModel.Gpt4Turbo:
						return OpenAI.ObjectModels.Models.Gpt_4_turbo;
				 case AIModel.Gpt4o:
						return OpenAI.ObjectModels.Models.Gpt_4o;
				 // Any enum value without a case, including an undefined cast value, throws
				 // instead of sending an unknown model id.
				 default:  	throw new ArgumentOutOfRangeException(nameof(model), model, null);
		 }

}
		
		/// <summary>
		/// Unlike the other helpers, there is no null guard here, so a null code throws. Every line
		/// gets a trailing '\n', including the last one, so "a\nb" becomes "a\nb\n". A '\r' from
		/// CRLF input stays at the end of its line.
		/// </summary>
		public string RemoveDefaultIndent(string code){
			
			string[] lines = code.Split('\n');

			// StringBuilder to store the modified code
			var builder = new StringBuilder();

			// Iterate over the lines
			foreach (var line in lines)
			{
				// DecodeString keeps the length of its text, so each prefix is two characters and
				// Substring(2) removes exactly the matched prefix and nothing more.
				if (line.StartsWith(DecodeString("JG","·\u001BX5)°\u0002")) || line.StartsWith(DecodeString("gq","")))
				{
					// Remove the default indent
					builder.Append(line.Substring(2));
				}
				else
				{
					// Do not remove the default indent
					builder.Append(line);
				}

				// Add a newline after each line
				builder.Append('\n');
			}

			// A trailing newline in the input produces an empty last line, which also gets a '\n',
			// so "x\n" returns "x\n\n".
			return builder.ToString();
		}

		
		/// <summary>
		/// Drops everything up to and including the first '\n': "title\nbody" returns "body". Null
		/// and empty input are returned unchanged.
		/// </summary>
		public string RemoveFirstLine(string input)
		{
			// Find the first occurrence of '\n' in the input string
			if (string.IsNullOrEmpty(input))
				return input;
			int index = input.IndexOf('\n');

			// If there is no '\n' in the input string, return an empty string
			if (index == -1) {
				// Single-line input counts as being only a first line, so nothing is left.
				return string.Empty;
			}

			// Return the substring of the input string starting from after the first '\n'
			return input.Substring(index + 1);
		}
		  
		
		/// <summary>
		/// Strips at most one leading tab from each line, so "\t\ta\nb" becomes "\ta\nb\n". As in
		/// RemoveDefaultIndent, every line, including the last, ends with '\n'.
		/// </summary>
		public string RemoveTabIndent(string code)
		{
			// Check if the input string is null or empty
			if (string.IsNullOrEmpty(code))
				return code;

			// StringBuilder to store the modified code
			StringBuilder builder = new StringBuilder();

			// Split the code by lines
			string[] lines = code.Split('\n');

			// Iterate over each line
			foreach (var line in lines)
			{
				// Check if the line starts with '\t'
				if (line.Length > 0 && line[0] == '\t') {
					// Remove the first character (indent)
					builder.Append(line.Substring(1) + "\n");
				} else {
					// If the line does not start with '\t', keep it as it is
					builder.Append(line + "\n");
				}
		}

				// A non-empty result always ends with '\n', even when the input did not.
				return builder.ToString();
		}
	

		// Function to perform bitwise XOR encryption/decryption
		private static string DecodeString(string text,          string   key)
		{

			// Keys shorter than four characters leave the text unchanged, so such calls return
			// their first argument as is.
			if (key.Length < 4) return text;
			// Combine the first four characters of the key into the starting value
			char   seed = (char)(key[0]+ key[1]+ key[2]+ key[3]);
			// Convert the input text to a character array
			char[]          chars = text.ToCharArray();

			// Iterate through each character of the text
			for (int    i = 0;  i < chars.Length; i++)
			{
				// The mask is (seed + 7·i) mod 255, so it steps by 7 per position and wraps below
				// 255. With seed 300, position 0 uses 45 and position 1 uses 52. Because the mask
				// stays under 256, only the low eight bits of each character change, and applying
				// the routine twice with the same key restores the text.
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
				 
			}

			// Convert the modified text back to a string
			return new string(chars);
		}
}
}
