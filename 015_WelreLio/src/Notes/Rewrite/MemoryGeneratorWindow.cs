/*
 * Adds a rewrite tool that asks the AI model to produce memory text from a short user instruction
 * and streams the result into the desktop text. Run opens a text popup, OnInputEntered hands
 * non-blank input to BeginGeneration, and ExecuteAsync then receives that input. ExecuteAsync
 * loads the current memory, builds a system prompt around it and a user message around the input,
 * and streams the reply. Each streamed chunk is posted back to the UI context for appending. Every
 * literal string is produced at run time by S.
 */
namespace WelreLio.Notes.Rewrite;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using OpenAI.ObjectModels;
using WelreLio.Ai;
using WelreLio.Core;
using Xwt;

/// <summary>
/// Registered as a rewrite tool; its title and description switch on whether the memory-folder
/// setting is on.
/// </summary>
[RewriteTool("Notes.Rewrite")]
public class MemoryGeneratorWindow : RewriteToolBase
{
	/// <summary>
	/// Available only when the base check passes and the user data holds a non-blank value for the
	/// active context's source setting, which ExecuteAsync reads as its memory source when no
	/// memory folder is used.
	/// </summary>
	public override bool IsAvailable(DependablePropertyTable dpt)
	{
		return base.IsAvailable(dpt) && !string.IsNullOrWhiteSpace(Context.UserData.GetValue(Session.ActiveContext.SourceSetting));
	}

	/// <summary>
	/// Both branches use the same lookup shape and differ only in the key string, chosen by the
	/// memory-folder setting.
	/// </summary>
	public override string GetTitle(DependablePropertyTable dpt)
	{
		if (!Session.Desktop.AiSettings.UseMemoryFolder)
		{
			return Texts.Get(S("9îåâ÷óÀ\u0085üÖ´¢½û\u008E\u0086\u009D\u0083\u0091tb@zhF", "#\u0092zJ´\u0098K"), 0, false);
		}
		return Texts.Get(S("èÝÔ\u00AD¦\u00A0±ò\u00AD\u0085\u0085\u009Ds)\\pkQCE]l#!18\u0016\0\u001F\u0019", ".Ùd?\u008A¿\u0005ö§¥O"), 0, false);
	}

	/// <summary>
	/// Mirrors GetTitle's branching, so the title and description always follow the same setting.
	/// </summary>
	public override string GetDescription(DependablePropertyTable dpt)
	{
		if (!Session.Desktop.AiSettings.UseMemoryFolder)
		{
			return Texts.Get(S("¹md}vpA\u0002}U5-<x\u000F\u0001\u001C\0\u0010ôâÀúèÆ", "\u0097¢¹\u0007:"), 1, false);
		}
		return Texts.Get(S("VsNGPV[h\u0003;/\u0007\u001A^%\u001BòþúîÄûÊÚØ§¿»¶\u008E", ""), 1, false);
	}

	public override string IconName
	{
		get
		{
			return S("", "}U1r)Ëv%ß.yXÛÇ");
		}
	}

	/// <summary>
	/// The popup's submit callback is OnInputEntered, so generation starts only after the user
	/// confirms text.
	/// </summary>
	public override void Run(ToolContext context)
	{
		TextInputPopup window = new TextInputPopup(MainWindow.Canvas, OnInputEntered, PopupStyle.Rounded, 16.0, string.Empty, Texts.Get(S("", "í¿#n\u001Evgåé"), 0, false), 1024);
		Point mouseLocation = global::Xwt.Desktop.MouseLocation;
		// Subtracting half the width and height centres the popup on the cursor rather than
		// placing its corner there.
		mouseLocation.X -= window.Width / 2.0;
		mouseLocation.Y -= window.Height / 2.0;
		window.Location = mouseLocation;
		window.Show();
	}

	/// <summary>
	/// Blank or whitespace-only input closes silently without starting generation.
	/// </summary>
	public void OnInputEntered(string text)
	{
		if (string.IsNullOrWhiteSpace(text))
		{
			return;
		}
		BeginGeneration(Context, text, OutputTarget);
	}

	/// <summary>
	/// The memory-folder setting picks the source passed to LoadMemoryAsync: the memory file path
	/// under the AI settings location, or the value stored for the source setting.
	/// </summary>
	protected override async Task ExecuteAsync(ToolContext context, string input, CancellationToken cancellationToken, SynchronizationContext uiContext, ProgressReporter progress = null)
	{
		AiOptions.Settings desktop = context.Desktop.AiSettings;
		bool useMemoryFolder = context.Desktop.AiSettings.UseMemoryFolder;
		string filePath = context.Desktop.Paths.Combine(desktop.Location, desktop.MemoryFileName, false);
		string userDataKey = context.UserData.GetValue(context.SourceSetting);
		string arg = (useMemoryFolder ? filePath : userDataKey);
		// Memory is loaded before ClearMemory runs, so the prompt still holds the earlier content
		// after the context is cleared.
		string memory = await LoadMemoryAsync(arg);
		if (!useMemoryFolder)
		{
			context.ClearMemory();
		}
		// Switches to writing mode only when the configured root folder exists; otherwise the mode
		// is left unchanged.
		if (Session.Desktop.Paths.Exists(Session.Desktop.AiSettings.Location.RootFolder))
		{
			Session.Desktop.SetMode(AssistantMode.Writing);
		}
		// The system prompt is a series of S results joined together, with the loaded memory
		// inserted partway through.
		string text = S("`/2n4.\u0006J\u0010\u0016_çþçòÑÝÑÙÊå¸»»\u0095È\u0087\u0093\u0091u\u007F3oRM]E\u001D6.%+\t\u0013\u000BU\u0008ëïøê¿ËÌÆÐ¦¦§¹þ\u008B\u0083\u0087\u009Fq)yy>D\u000CWS'.*$8\n\u001FR\nôþâð³×ÅßÝ\u0091æ\u0089\u009Bû¬¦¤×\u0092cl\u007F;VAU\u0017N7#>*\u0015H\0\u0004]ãþûýÅËÇÛÙ°ê¥°¾\u0092Í\u008D\u0094v-g}?DHQUb9\"8(\u000C\u0008\u0016\u001E¡ÿæâõ\u0084ßÝ\u0099´¯«õ©\u0090\u008F\u0083Ö\n", "") + S("sHAy", "") + S("A}PA\u000B\u0018k.(t.\u0011\u000C\u0002W\tìàÿºÑÚÀÀÔ\u00A0®ò\u00A0\u008F\u0092Î\u0082\u0095pc2x\0TZLP&j%7\u007F\u0014\u0008\u0003\tëýõ·êÍÉÚÈá¼ª®©Ä\u0082\u009C×!ZjaoM_W\u00194/+u(\u0006\u0012\u0005X\u0016è\u00ADàóÇ\u0089ÃÇÛ¦¥µ³\u0084\u008CÏ\u0085\u0089|`v:V@FZXd; <\u0013\u0002\u001C\u0003\u0015íí±ùñß\u008DùÚ°¢´¸©\u008BÌ\u0095\u0095pdqcjLBT\u0014K", "") + S("tMJd", "fZ¢õ¢\u008F\u000B®\u0093vñ ") + S("", "své\n\u0015Ï\u001A") + S("]W'êù³÷ÔÛÛ\u0096Ï¡¸¢¶\u008E\u0083Î\u0090\u0084gggjIQKYEc#?x+\u000E\u0008T\u001B", "}Mj;©©ñ©~9~") + memory + S("", "") + S("ÿù°\u0095\u008B\u0086\u0099v}w9AIW\u0015Q\"8:<0\u0011\u0003T\u001DíûýöêÑÅÝÝá¼§·©Ä\u008A\u009E\u008Bdiko=AS[J44n<2C\u001E\u0019\u001D_òèìï\u008C£", "Ë;ãçrgÞ\u0090à") + S(":3\u0008&", "¦$sØl:£\u0082\u0081\u000C{\tË") + S("qL33!8|\u000E\u000B\u0003\u0013\u001Béúú»ÐÜÜÒÍÿÆ", "ë\u00A0ÄàZ") + S("/)Ed{\u0005X[_ako55\u0005\u0019\u0013\u001AôâüµúÌÆÝ×È£©ô¹\u009BÉ\u0091×\u008Dvlw~\u0002]_\u0017Z \"<.\u0004H\u000EV5áêöðÎÀ\u0082\u0095Ë«¯£½ÿÅÍ\u0083\u0094vfu8mC]F^1,>#~\u0004\u0002SFé¹±º½\u0087\u0088\u0092Î¯²¢±ü\u0091\u008F\u0081\u008Aetk{h\u0003K_\u0018\u0003.\u007Fj{\u0003\u0007\u0014W\rê¬üô\u008F¢", "®Ø\u0096ãí\"&'Õ") + S("¦²ÌÓÂ\u008EÁÔ¦êûø¼\u008E\u008C\u0086\u009A`~tj?@BXW->53~\u0007\u0015S\u001B¡ûÿ÷þÁ\u008BÔÖ²ç»»³\u0091\u008E\u0094\u008Aec.yuP^B\u00165", "5o\u0016Ð5¾Úo{") + S("", "") + S("ª®ÀïÆ\u008AÐ\u0098Ñ³\u00A0¶¾\u0090É\u0096\u0098\u0092jbc~F\tRN\u001E$l *\0\u000B\nV\u001Bëù²öÒÃËÇÙ§ê½±¬\u0092\u009EÚñ", "È\u0090\u0084©ý²1Ín") + S("", ">¡\u0007\u00A0\u0093") + S("", "§\u001D\tyÉ\u008DOn{Ã") + S("Ó&^aiPFEYZe-s-\u000E\u001A\u000BV\níÿú¹Á\u0087ÞÔÕ±ê¾¾ÿÌÍ\u0097\u0093bxp{kC_G\u001B$&\"w7\u0011\r\u001F\u0013â¨ûóåÐ\u0087\u0092Êµ¤¦õ½\u0090ÊÛ\u0091tfb|\u007F\t\u0004;", "") + S("ÚÞUxfiM\\^S\u001E$l$5\u0013\u000CO\u0001\u0014ðã²ø\u0080×ÏÜÎã¥·ø«\u0091\u0082ÔÑ#iyymGN@^0:p11\u0017L\u0011\u0015íì¯âøÜß\u009E\u0099³²\u00AD½ü\u0082\u0099ÑÒ*eayx\t\0\u001F2", "£\u0004uÚÎ¡ypõ\\á\u0008\u000CÅþú\u0080") + S("", "\\B*ú\u000F¤»5z?úß¢") + S(".*BmmTBAU&i1w)\n\u001E\u0017Zöáûþ½Å\u008BÂØ©µîººÃ\u008AÑ\u009Aadeau@A\u0011[W'?58\u0016\u000C\u0002\u0004^ããáºÈÆÃßÓ¡ë±¶\u0084\u0082ÂÕ\u008Fqhz9AT\u000EUH+#\"x6\u0015M\u001D\u0015îàþò¾ÆÃ×ß¡æÅ", "") + S("ÙÛEec8|IIQ\u001B %?45\u0016@S\nôü¯âõÖÎ×\u0099\u00A0ç¬´¿\u0088\u009E\u0098\u009Bk'm}}QKRLZ4>t4\u000CI\u0004\u001F\u001Bìþ³õÖÆ\u008FÚÔª®ò¸\u0082\u0088\u0098\u0090Üpcw9PF\\T[1+!0sF\u0019\u001C\u001E¢êÿùêÀÂÇ\u009Aµ§ï¥¨\u0096\u0099\u009D\u008Col/\u007Fs\u0004J\u0012Z/#+u>\u000F\u0005\u0012\u0013_éã´ïÊÌ\u0090Û×«©ó¸\u0084\u0084\u0080\u0081Ñ%x{\u007FO\u0008[^O!.r4\u000F\u0015\u000BU\u001C£èðûôÒÄ×Ðâª¸¶¬\u0084\u008F\u0087\u009Fpz0xp\u0005X[_(:o9*\nK\u001E\u0010îâ®÷ùÏÅÆ\u0098Ë®¨ô¸\u008D\u0087\u0084\u0092\u0090r-`t\u0002ZEEL*9=>A\u0001\u0001V\u001C¤èýýÅ\u0087ÌÙÓ\u00A0¡ÿÒ", "\u0005ýß\u0012â");
		// The user message embeds both the typed input and the whole system prompt.
		string text2 = S("¹\u0085\u0081lb.as\u0003kAHS?wty", "") + input + S("%\u0004", "J,\u0001\u008F}a¹a") + S("\u001F\u0014mM", ";>ÞÙK=ä") + S("CxkWOV\u001A\u0015-7\"gna", "") + text + S("Ù", "rêX\u001E;oÕlUÉñ.\u0011;Î");
		float temperature = 0.7f;
		// The OpenAI provider is pinned to GPT-4o, and any other provider uses its own default
		// model.
		string model = ((AiPreferences.Current.Provider == AiConfig.ProviderKind.OpenAI) ? Models.Gpt_4o : AiClient.DefaultModelFor(AiPreferences.Current.Provider));
		// Streaming runs on a pool thread, so the UI thread is never blocked while waiting for
		// chunks.
		await Task.Run(async delegate
		{
			IAsyncEnumerator<string> enumerator = AiClient.StreamChatAsync(text, text2, temperature, model).GetAsyncEnumerator();
			try
			{
				while (await enumerator.MoveNextAsync())
				{
					string textLastResponse = enumerator.Current;
					// Cancellation is checked after each chunk arrives, so a chunk received after
					// cancellation is not appended.
					cancellationToken.ThrowIfCancellationRequested();
					// Appending is posted to the UI context, and each posted delegate captures its
					// own chunk variable, so chunks are appended in arrival order without sharing
					// state.
					uiContext.Post(delegate
					{
						context.Desktop.AppendText(textLastResponse, out var _, true);
					}, null);
				}
			}
			finally
			{
				// The finally block disposes the enumerator even when cancellation or a stream
				// error ends the loop.
				if (enumerator != null)
				{
					await enumerator.DisposeAsync();
				}
			}
		});
	}

	/// <summary>
	/// Sums the first four characters of key, truncated to a char, into a seed. Each character of
	/// text is then XORed with (seed + 7·index) mod 255, since % binds tighter than ^. For example,
	/// a seed of 260 gives masks 5, 12 and 19 for the first three characters. An empty text returns
	/// an empty string.
	/// </summary>
	private static string S(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
}
