/*
 * Offers a Pro upgrade prompt in place of an AI action, shown and enabled only while the app is
 * not Pro. It overrides the base gate without calling it, so the busy and session checks do not
 * apply here. RunTask shows a message built from two localized texts, and ExecuteTask completes at
 * once without doing any work.
 */
using System.Threading;
using System.Threading.Tasks;
using MineNix.Ai;
using WelreLio.Core;

namespace MineNix.Ai.Tasks;
[PluginData("Notes.UpgradeToPro")]
public class UpgradeToProTask : BaseAiTask
{
	public override bool CanExecuteTask (NoteSelection selection)
	{
		return !AppConfig.IsPro;
	}

	public override bool IsVisibleTask (NoteSelection selection)
	{
		return !AppConfig.IsPro;
	}

	protected override void RunTask(NoteSelection selection)
	{
		AppConfig.Notifications.ShowMessage (Localizer.GetText (Decode ("Âù÷üåÃÇÁÕ¬¤ÿ\u008D¯\u0081\u009F\u0095\u009Ff^~HmI", "zD\u0088=Ðí\u0095Õ"), 0, false), Localizer.GetText (Decode ("]JA^[/,a\u00182\u0010\u000E\u0001WÕ÷éçýÇÏå×ï´¢", "«4jÓ\u008Eô\u0098¼-Ï"), 1, false));
	}

	protected override Task ExecuteTask (AiTaskContext task, string controlText, CancellationToken cancelToken, SynchronizationContext syncContext, StatusNotification notification = null)
	{
		return Task.CompletedTask;
	}

	/// <summary>
	/// A separate copy is needed because the base class's Decode is private.
	/// </summary>
	private static string Decode(string input, string key)
	{
		char keySum = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = input.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ ((keySum + i * 7) % 255));
		}
		return new string(chars);
	}
}
