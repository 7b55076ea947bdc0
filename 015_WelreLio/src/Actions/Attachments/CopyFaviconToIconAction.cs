namespace WelreLio.Actions.Attachments;

using System.IO;
using WelreLio.ActionLogger;
using WelreLio.Data;
using WelreLio.Data.Model;
using WelreLio.Storage;
using WelreLio.Utils;

[ActionDescription("Attachment.CopyFaviconToIcon")]
/// <summary>
/// Represents an action to copy the favicon of a URL link attachment to the icon of the current thought.
/// Inherits from <see cref="AttachmentAction" />
/// </summary>
public class CopyFaviconToIconAction: AttachmentAction
{
	/// <summary>
	/// Checks if the action is visible.
	/// </summary>
	/// <param name="context">The context in which the action is executed.</param>
	/// <returns>true if a brain is open and the first selected attachment is a URL link, false otherwise.</returns>
	public override bool IsVisible(ActionContext context)
	{
		if (Session.ActiveBrain == null || !HasSelection)
		{
			return false;
		}
		var a = SelectedAttachments[0];
		return a != null && a.Kind == AttachmentKind.Url;
	}

	/// <summary>
	/// Gets the path of the stored favicon file for the first selected attachment.
	/// </summary>
	/// <returns>The favicon file path, or null if the file does not exist.</returns>
	private string GetFaviconPath()
	{
		var thought = Session.CurrentSource as Thought;
		var fileName = UrlUtils.GetFaviconFileName(SelectedAttachments[0].Location);
		var filePath = ((BrainStore)Session.Brain).Files.GetFilePath(thought.Id, fileName, false);
		if (File.Exists(filePath))
		{
			return filePath;
		}
		return null;
	}

	/// <summary>
	/// Determines whether the current attachment source is a thought, a single attachment is selected
	/// and its favicon file exists.
	/// </summary>
	/// <param name="context">The context in which the action is executed.</param>
	/// <returns><c>true</c> if the action can be executed; otherwise, <c>false</c>.</returns>
	public override bool IsEnabled(ActionContext context)
	{
		return Session.CurrentSource is Thought && IsSingleSelection && GetFaviconPath() != null;
	}

	/// <summary>
	/// Sets the favicon of the selected URL link attachment as the icon of the current thought.
	/// </summary>
	/// <param name="context">The context in which the action is executed.</param>
	protected override void Execute(ActionContext context)
	{
		var thought = Session.CurrentSource as Thought;
		string FilePath = GetFaviconPath();
		((BrainStore)Session.Brain).SetThoughtIcon(thought.Id, FilePath);
	}

	/// <summary>
	/// Decodes an obfuscated string.
	/// </summary>
	/// <param name="text">The encoded text.</param>
	/// <param name="key">The key used for decoding.</param>
	/// <returns>The decoded text.</returns>
	private static string Decode(string text, string key)
	{
		var placeholder = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ ((placeholder + i * 7) % 255));
		}
		return new string(chars);
	}
    private static readonly WelreLio.Utils.Logging.ILogger Log = WelreLio.Utils.Logging.LogManager.GetLogger(Decode(
        "\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È®\u009B\u0096nk\u007F|l\u0008n[K;\u000F1!7\u0006\u0003\u001D.îÁìùóçÄßÔ¡©ª",
        "\"Ã\u001AvÐ¤4FE\u0096daÔ"));
}
