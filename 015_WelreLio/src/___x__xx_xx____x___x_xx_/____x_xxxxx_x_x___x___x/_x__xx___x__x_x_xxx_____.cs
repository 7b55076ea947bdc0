/*
 * Runs an asynchronous, AI-backed generation against a workspace and reports its progress and
 * outcome through posted messages. The entry method `_x_xxxx__xxxx__x_xxx_x_` builds a fresh
 * client, marks the workspace as generating, publishes a cancellation source in a shared static
 * holder and posts a progress message. It then awaits the subclass's abstract
 * `____x_x_x__x___xxx_xx__`. After that it runs `HandleFailure` on an exception, `EndGeneration`
 * in every case, and `ReportSuccess` only when nothing was thrown. The per-run `hasFailed` flag
 * and the protected `_______x_x______x___x_x` flag together decide whether `EndGeneration` commits
 * results and whether completion notices are shown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.________x_x_x___x_x;
using WelreLio.___x____________xx;
using WelreLio.___x____________x_xx._____x__x__x__x__xxxx;
using WelreLio.___x____________xx._xx__x___x_x___x___x___x;
using WelreLio.__x__x_xx_x____x_.__x__x__xx_xx_x_xxx__;
using WelreLio.__x__x_xx_x____x_.__x__x__xxxxx__xx___;
using WelreLio.__x__x_xxxxx_xx___.__x_xx_x_xxx__x____x___;
using WelreLio.__x__x_xxxxx_xx___._x_xx___x_x_xxxx____x_;
using WelreLio._________xxx__x_;
using WelreLio._______x_x_x____xx;
using WelreLio._____x__x__xxx__x_;
using WelreLio._____________x_xx;
using WelreLio._______________xx;
using WelreLio._______x__x_xx___;
using WelreLio._____x_xxxxxx_x_;
using WelreLio._xx_x_xx__x____x_;
using WelreLio._x_x___xx_x_xx;
using WelreLio._xx__x_x__xx_x___x_xx_.____x_x__x__x___xxxx;
using WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx;
using WelreLio._xx__x_x__xx_x___x_xx_._xx___x___xx_x____x___xx;
using WelreLio._x_____x__x_x_xx__x___;
using WelreLio._____xxx__x_x_x___x_;
using WelreLio._______x___x__x__;
using WelreLio._________x_x_x_;
using WelreLio.___x___________xx_x_xx;
using WelreLio.___x__x_x_x_x_xxx_xxxx_x;
using WelreLio._______x___x_xx_;
using OpenAI.ObjectModels;
using OpenAI.ObjectModels.RequestModels;

namespace WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x;

public abstract class _x__xx___x__x_x_xxx_____ : __xx__x__xxxxx___xx__x
{
	/// <summary>
	/// Client used by `_xxxxxxxxx_xxxxx_____x__`; it is replaced on every `CreateClient` call, so
	/// it stays null until the entry method has run once.
	/// </summary>
	protected WelreLio._xx__x_x__xx_x___x_xx_._xx___x___xx_x____x___xx ___x__x_x_x_x_xxx_xxxx_x;

	/// <summary>
	/// When true, the cancellation notice, the success notice and the commit block in
	/// `EndGeneration` are all skipped.
	/// </summary>
	protected bool _______x_x______x___x_x;

	/// <summary>
	/// Reset in `BeginGeneration` and set only for non-cancellation exceptions. `EndGeneration`
	/// runs in the finally block after `HandleFailure`, so on an error it already sees true and
	/// skips the commit.
	/// </summary>
	private bool hasFailed;

	/// <summary>
	/// The four placeholder strings are computed once at type initialisation; `EndGeneration` hands
	/// them to a text builder and then replaces each one in the result.
	/// </summary>
	private static readonly string firstPlaceholder = Unscramble("", "nXù\u000Cpµ_3\u0089");

	private static readonly string secondPlaceholder = Unscramble("", "");

	private static readonly string thirdPlaceholder = Unscramble("G£íõûûÑÉ×Éµ©½¢üÚ", "ÖËM\u008Bûät\u000F");

	private static readonly string fourthPlaceholder = Unscramble("", "rÅz\u0019\u0094×j¬\u0003.Ûµ]");

	/// <summary>
	/// Returns true only when the base check passes and every condition in the chain holds;
	/// evaluation short-circuits left to right.
	/// </summary>
	public override bool ______x_xx____xx__x__xx_(______x____x___xxx_x_ context)
	{
		return base.______x_xx____xx__x__xx_(context) && _xxxxxxxx_xx__x___xx_x__._xxx_xxxxxxx_x_x_____ && !_xxxxx_xx_x___x__x__xxx_._xx_xxxxxxxx_x_x_xxxx_x_ && !_xxxxx_xx_x___x__x__xxx_._x_x_x_xxxx_xxx_x__x_xxx && !_xxxxx_xx_x___x__x__xxx_.___xx_xx___xx___x__x_x_x && !_xxxxx_xx_x___x__x__xxx_._x_x__x___xxx_xx_xx_x_x && !_xxxxx_xx_x___x__x__xxx_.____x__x_xxxx______x_xxx.___x_x_xx__x_x_x___x___(_xxxxx_xx_x___x__x__xxx_.____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____) && !__x_xx__xx_x_xx_x_x__xx._x__x___x_______x_x_xxx.____x___x_x_xx_xxxxx___ && !__x_xx__xx_x_xx_x_x__xx._x__x___x_______x_x_xxx._xx__x__xxx_xx_____xx__ && _xxxxxxxx_xx__x___xx_x__.__x__x__xxx_x___x_x_x_xx;
	}

	/// <summary>
	/// Subclasses do the actual work here. They receive the token from the run's own cancellation
	/// source and the context captured on the calling thread; the entry method always passes a
	/// non-null progress message.
	/// </summary>
	protected abstract System.Threading.Tasks.Task ____x_x_x__x___xxx_xx__(_x_xx_xx____x_xxx_xx_xxx workspace, string input, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext syncContext, WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx progressMessage = null);

	/// <summary>
	/// Because this is async void, callers cannot await it or observe when it finishes; the outcome
	/// is visible only through posted messages and workspace state.
	/// </summary>
	protected async void _x_xxxx__xxxx__x_xxx_x_(_x_xx_xx____x_xxx_xx_xxx workspace, string input, string actionName)
	{
		System.Threading.CancellationTokenSource cancellationSource = new System.Threading.CancellationTokenSource();
		System.Threading.CancellationToken cancellationToken = cancellationSource.Token;
		// Captured before the first await so the subclass can post back to the starting thread; it
		// is null when no context is installed.
		System.Threading.SynchronizationContext syncContext = System.Threading.SynchronizationContext.Current;
		// Must run before the awaited work, since `_xxxxxxxxx_xxxxx_____x__` reads the client
		// field.
		CreateClient();
		BeginGeneration(workspace, actionName, cancellationSource);
		WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx progressMessage = CreateProgressMessage(actionName);
		try
		{
			await ____x_x_x__x___xxx_xx__(workspace, input, cancellationToken, syncContext, progressMessage);
		}
		catch (Exception ex)
		{
			// The early return skips `ReportSuccess`, but the finally block still runs
			// `EndGeneration`, which then sees the flags `HandleFailure` has just set.
			HandleFailure(ex, workspace, actionName, progressMessage);
			return;
		}
		finally
		{
			// Runs after success, error or cancellation alike.
			EndGeneration(workspace, actionName);
		}
		ReportSuccess(actionName, progressMessage);
	}

	/// <summary>
	/// Sends a fixed system prompt and a fixed user prompt with `content` appended to its end. It
	/// uses the GPT-4o model at temperature 0.2 for low randomness. The token comes from the shared
	/// holder's source, so cancelling through that source also stops this request. `CreateClient`
	/// must have run first.
	/// </summary>
	protected async System.Threading.Tasks.Task<string> _xxxxxxxxx_xxxxx_____x__(string content)
	{
		string systemPrompt = Unscramble("", ",\u0006\u00ADá\"\u008Ep\u001BH ");
		string userPrompt = Unscramble(">^òåÿö\u0081ØÝÙË\u00AD¯·ù\u0099\u0088\u009BÕ\u008Bm\u007Fz9SHCP\u001C7/),sF\u000C\u001A\u001F¢ðÿâ¾ÒÅßÖáºª¥\u00AD\u008B\u0085\u0096Ùva{~=SCSM`+/;;\u0016\u000B\u0016\u001D_òåñ»ÖÌÈÃ\u009E¬¿ó\u00AD\u0093\u0081\u009B\u0082\u0098k,zt\u000F", "Q\u0081q3\u0083\t\u0094a·h£= k¦ë") + Unscramble("¢l\u007Fc8mC^DT,:5w3\u0010\u001F\u0007ZòáâæñÝ\u008BÐÜà³¦°ü\u008D\u008B\u009C\u009D hh5hKO\u0011T^(*!:\u0005\u000CP\u0016\u0010á¬ýõÕÀÆØÚä®¾ª\u0085ÇÃÕ\u0095*n<9\u0007`KGQ\"$vx0\u0014MS2áìüöðÁÅÐ\u009DïÂÅ", "ËöbÖW\u0019") + Unscramble("\u009D¸²þ\u0091\u0089\u008B\u008E\"~xxm@\u000C_[//:7:\u0001K\u000B\u0016õ§ùüðÏ\u008AÕÝË£®\u00A0û\u008B\u009AÐ\u0096\u008D&k{wNFGD\u0004OF", "#\t\u0091\u000C") + content;
		float temperature = 0.2f;
		string model = OpenAI.ObjectModels.Models.Gpt_4o;
		return await ___x__x_x_x_x_xxx_xxxx_x.______xxxx_x___xx_(systemPrompt, userPrompt, temperature, model, __xxx_x______xx_x__x____.__x__xxx__x_x_x_x__xxxxx.Token);
	}

	private void CreateClient()
	{
		// Builds the client from a settings value and an `IHttpClientFactory` resolved from the
		// service container.
		___x__x_x_x_x_xxx_xxxx_x = new WelreLio._xx__x_x__xx_x___x_xx_._xx___x___xx_x____x___xx(_xxxxxxxx_xx__x___xx_x__.____xxxx_xxx__x__x_xxxx, _xxxxxxxx_xx__x___xx_x__.___xxx_____x_x___x_xxxxx.__xxx_xx_xx_x_xxxxx__xxx<WelreLio.___x___________xx_x_xx.IHttpClientFactory>()._xx_x__x__xx_x__x_x__x_x());
	}

	private void BeginGeneration(_x_xx_xx____x_xxx_xx_xxx workspace, string actionName, CancellationTokenSource cancellationSource)
	{
		workspace.____x__x_xxxx______x_xxx.___xxx__xx_xx_x__xx_xx._xx_xx__xxx___xx_xx__xx(__x_xx__xx_x_xx_x_x__xx._x__x___x_______x_x_xxx._x_x_xx__x_x_x_xxxx____, actionName, trueData: false);
		workspace.____x__x_xxxx______x_xxx.____x___x_x_xx_xxxxx___ = true;
		// Publishing the source lets code outside this class cancel the running generation.
		__xxx_x______xx_x__x____.__x__xxx__x_x_x_x__xxxxx = cancellationSource;
		// Snapshot taken before generation; `EndGeneration` takes a second snapshot with the same
		// call and passes both to the text builder.
		workspace.__xx_xxxxx__x_x__x____x_ = workspace._x_x__xx__xxxxxxx_xx_xx._x_____xxx_xx_xx__xx_x(workspace.___xx_x___xx__xxxxxx____);
		workspace.__xxxxxxx__x_x_x_xxx__x = workspace.____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____;
		__xxx_x______xx_x__x____.__x_xxx______xx_xxxxxx__ = this;
		// Cleared on every run, so a failure in an earlier run does not block this run's commit.
		hasFailed = false;
	}

	private WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx CreateProgressMessage(string actionName)
	{
		// The localized text wraps the action name, and the message starts at 0 progress.
		WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx progressMessage = WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx.___x____xxx_x__x__x_xx__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "") + actionName + Unscramble("<\u0002\u001Cöÿû÷Ç", " +¥~ì¤\u007FýÓ[í"), 0, trueData: false), WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.___xx__xx____xx_xx_xxx, WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x.__xx___x___xxxxx_xx__x);
		progressMessage._x_xxx__x__xxxx__xxx_xxx = 0;
		progressMessage.______x_xxx____xx____xxx = WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x.__xx___x___xxxxx_xx__x;
		// For one fixed action name the message is not posted here, but it is still returned;
		// `HandleFailure` or `ReportSuccess` posts it later anyway.
		if (actionName != Unscramble("+\u0003\u0007\u001Fò¦ÈóóÁÙÓÍ¥", "?\u0094:W\u0005ÔPã#"))
		{
			_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(progressMessage);
		}
		return progressMessage;
	}

	/// <summary>
	/// Only the first four characters of `key` are read. Their sum is cast to char, wrapping modulo
	/// 65536, to give `c`, and each character `i` is XORed with `(c + 7*i) % 255`. For example,
	/// with `c` = 300, index 0 uses mask 45 and index 1 uses 307 % 255 = 52. Because XOR is its own
	/// inverse, applying it twice with the same key returns the input.
	/// </summary>
	private static string Unscramble(string value, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = value.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (char)((int)(c + i * 7) % 255));
		}
		return new string(array);
	}

	private void HandleFailure(Exception exception, _x_xx_xx____x_xxx_xx_xxx workspace, string actionName, WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx progressMessage)
	{
		// Both the cancellation and the error paths move the progress message to its final state
		// and repost it.
		progressMessage.__xx_______xxx__xx__x__ = WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.____xx_xx_x_xxxxxx____;
		_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(progressMessage);
		// On cancellation `hasFailed` stays false, so `EndGeneration` still runs its commit block
		// unless the protected flag is set.
		if (exception is OperationCanceledException)
		{
			if (_______x_x______x___x_x)
			{
				return;
			}
			ReportCancelled(actionName);
		}
		else
		{
			// On error the running flag and the shared source are cleared here, because
			// `EndGeneration` skips the block that would otherwise clear them.
			hasFailed = true;
			workspace.____x__x_xxxx______x_xxx.____x___x_x_xx_xxxxx___ = false;
			__xxx_x______xx_x__x____.__x__xxx__x_x_x_x__xxxxx = null;
			ReportError(actionName, exception.Message);
		}
	}

	private void EndGeneration(_x_xx_xx____x_xxx_xx_xxx workspace, string actionName)
	{
		workspace.____x__x_xxxx______x_xxx.___xxx__xx_xx_x__xx_xx.__x_xxx___x_x_xxx__x__(__x_xx__xx_x_xx_x_x__xx._x__x___x_______x_x_xxx._x_x_xx__x_x_x_xxxx____, actionName);
		// The commit happens only when the run was neither suppressed by the flag nor failed.
		if (!_______x_x______x___x_x && !hasFailed)
		{
			workspace._x_xx____x____xxx_x____x._x____x_x___x__x__x____ = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xxx_____xx___x__x;
			workspace._x_xx____x____xxx_x____x.___xxx___xxx___xx__xx_xx = true;
			workspace.____x__x_xxxx______x_xxx.____x___x_x_xx_xxxxx___ = false;
			__xxx_x______xx_x__x____.__x__xxx__x_x_x_x__xxxxx = null;
			// Leaves the result waiting for confirmation rather than finalising it.
			__xxx_x______xx_x__x____.IsNoteGenerationPendingConfirmation = true;
			workspace.____x__x_xxxx______x_xxx._xx__x__xxx_xx_____xx__ = true;
			workspace._x_xx____x____xxx_x____x._xxxx_xx_x_xx_x_x_x__x_x();
		}
		// The after-snapshot pairs with the one taken in `BeginGeneration`.
		workspace._x__xxxxxx__xxx___x_x_x_ = workspace._x_x__xx__xxxxxxx_xx_xx._x_____xxx_xx_xx__xx_x(workspace.___xx_x___xx__xxxxxx____);
		workspace.___xx__x_xx_x_xxxxxx___ = workspace.____x__x_xxxx______x_xxx._x_x_xx__x_x_x_xxxx____;
		// The builder receives both snapshots plus the four placeholders. Each placeholder is then
		// substituted in turn, in the order first, third, second, fourth, and the final text is
		// stored on the workspace.
		string text = Ixlerio.____x_xx____xxxxxx___x.___x_xx__x___xxx_x___x_._x___xx_x__x_x_x__xxxxx(workspace.__xx_xxxxx__x_x__x____x_, workspace._x__xxxxxx__xxx___x_x_x_, firstPlaceholder, secondPlaceholder, thirdPlaceholder, fourthPlaceholder).Replace(firstPlaceholder, Unscramble("g\u001F", "ìØs$î_÷"));
		text = text.Replace(thirdPlaceholder, Unscramble("\u0011I\u0014;", "åi6¥o\u0012"));
		text = text.Replace(secondPlaceholder, Unscramble("", "ä\u0004gT:yø>bH\u0013"));
		text = text.Replace(fourthPlaceholder, Unscramble("Anpy++\u001F\u0001\u0011F\u00A0ëñôõÂÞÜÏ¯¬âµ²\u0088\u0084\u0080Ã\"nit-F\u001BT_bnt(f", "\u0012\u0010ÁX·r/Î(ø"));
		workspace._x_____x____x_xx__xxxx = text;
	}

	/// <summary>
	/// The progress message is always finalised and reposted. A separate completion notice at 100
	/// progress follows unless the protected flag is set.
	/// </summary>
	private void ReportSuccess(string actionName, WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx progressMessage)
	{
		progressMessage.__xx_______xxx__xx__x__ = WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.____xx_xx_x_xxxxxx____;
		_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(progressMessage);
		if (_______x_x______x___x_x)
		{
			return;
		}
		WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx message = WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx.___x____xxx_x__x__x_xx__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("eB|V4\"\t02\u0006\u0018\u0010\u000C\u0016éãÚôÖÀÖÞÝ¤¸ºµ\u008F\u009BÁ", "") + actionName + Unscramble("àÄÚÒ±¡µ³", "É=ó«$æs"), 0, trueData: false), WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Notice, WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x.__xx___x___xxxxx_xx__x);
		message._x_xxx__x__xxxx__xxx_xxx = 100;
		message.______x_xxx____xx____xxx = WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x.____xxxx____x___x_x_x__;
		_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(message);
	}

	private void ReportCancelled(string actionName)
	{
		WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx message = WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx.___x____xxx_x__x__x_xx__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("åÂüÖ´¢\u0089°²\u0086\u0098\u0090\u008Cih`[sWCWQ\\'9=4\u000C\u001A^", "Óüãï\u0013j9") + actionName + Unscramble("çÊÜÚ¥«¢°¸", ""), 0, trueData: false), WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Notice, WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x.____xxxx____x___x_x_x__);
		_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(message);
	}

	private void ReportError(string actionName, string errorText)
	{
		// The error notice is the localized text around the action name, followed by the
		// exception's message.
		WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx message = WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx.___x____xxx_x__x__x_xx__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÑþÐÊØÖý¤¦ª¤¼\u0090\u0082\u009D\u0097Og{\u007F{MHSM)( &r", "ÄÂ\u0099o`Ã½×u") + actionName + Unscramble("", "\u0019×ì\u008B|Ý5ãþ"), 0, trueData: false) + Unscramble("\u0083Ê", "") + errorText, WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Notice, WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x.____xxxx____x___x_x_x__);
		_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(message);
	}
}
