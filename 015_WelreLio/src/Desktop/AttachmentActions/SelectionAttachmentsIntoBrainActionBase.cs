/*
 * Shared base for actions that transfer the selected external files and links from every open
 * window into the current brain; each subclass chooses copy or move. The selection is rebuilt each
 * time actionData is read, and enablement, titles and the transfer all read it. The transfer runs
 * on a background task that opens a status event, reports progress as the transfer callback fires,
 * then posts a completion notice and ends the event.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Threading;

namespace WelreLio.Desktop.AttachmentActions;

public abstract class SelectionAttachmentsIntoBrainActionBase : BaseActionWithActiveWindowAttachments
{
	/// <summary>
	/// Set by each subclass constructor. It selects copy or move and is also spliced into the text
	/// key and the notification key.
	/// </summary>
	protected AttachmentTransferType createActionItemType;

	/// <summary>
	/// Rebuilt on every access by walking all open windows. It keeps only selected entries whose
	/// source is an external file or link, so inbox items never appear here.
	/// </summary>
	private List<ActionDatum> actionData
	{
		get
		{
			List<ActionDatum> data = new List<ActionDatum>();
			foreach (Guid id in MainForm.Windows.OpenIds)
			{
				List<AttachmentEntry> win = MainForm.CurrentBrain.GetAttachmentEntries(id, AttachmentEntry.EntryScope.Selected, false).Item;
				List<ActionDatum> sel = MainForm.CurrentBrain.GetSelectedActionData(win);
				data.AddRange(sel.FindAll(d => d.SourceType == AttachmentSourceType.ExternalFile || d.SourceType == AttachmentSourceType.ExternalLink));
			}
			return data;
		}
	}

	public override bool CheckVisible(ActionEventArgs e) => CheckEnabled(e) && MainForm.HasOpenWindows;

	/// <summary>
	/// Enabled only when the attachments window is active and at least one external item is
	/// selected.
	/// </summary>
	public override bool CheckEnabled(ActionEventArgs e) => MainForm.IsAttachmentsWindowActive && actionData.Count > 0;

	public override string Description => base.TextKey + Decode("", "Ë/º(y");

	public override string TextKey => Decode("VsNGPV[h\u000C /\u0003\n\u0018\u001A\u001Bëø½", "á8À:o\u008AÕ}\u000C") + createActionItemType.ToString() + Decode("", "(&\u008Aqe\u0081");

	protected override void DoAction(ActionEventArgs e)
	{
		// Task.Run moves the work off the calling thread, and the task is handed to TaskLogging
		// for exception logging.
		TaskLogging.EnableExceptionLogging(Task.Run(() =>
		{
			int count = 0;
			// The total is taken once at the start; count changes only through the transfer
			// callback, which passes how many are done.
			int total = actionData.Count;
			string transfer = createActionItemType == AttachmentTransferType.Copy
				? I18N._(Decode("ÃçôðÌÍ\u009FõÐ°¨\u009B©¡\u0086\u0080\u008E¸oaqhkGDX|7-:4O+\0\u0006\u0014áï", "O&\u0001\u00117W¼*¢4F_\u0099"), 0, false)
				: I18N._(Decode("äÎÏÙÓ¤ä\u009C·©\u0083¢\u0086¸lzh^vJHGr,=?\u0015,\u0004\u0005\u001DTÌçùóù", ")\u008B\u0096UA²à"), 0, false);
			Guid eventID = App.StatusEvents.Async_StartStatusContinuationEvent(string.Format(I18N._(Decode("çÃÐÔÐ¡ã\u0099´\u0094\u008C¿\u0085½i}m]KEUDw+8<\u0018\u0013\t\u0006\u0018SÔùýþÒÂÝÆ", "vü\u008A¥\u000C\"l"), 0, false), count, total, transfer));
			ProgressCenter progressCenter = App.Progress;
			DetailedProgressInfo info = DetailedProgressInfo.Create(string.Format(I18N._(Decode("¸mj~vG\tcZJ&\u0005#\u001B0\u0016\u00142\u0012îìãÞðÑÃñÈ\u00A0¡¡ø\u008D\u0096\u0084\u0095\u008Bd{|", ""), 0, false), count, total, transfer), MainForm.CurrentBrain.Id, MainForm.CurrentBrain.Properties.Name, DetailedProgressInfo.ProgressState.Running, ProgressKind.Transfer);
			progressCenter.Update(info);

			List<AttachmentEntry> entries = new List<AttachmentEntry>();
			// Only the attachment entries are passed to the transfer; the status and activation
			// data carried by each datum are not used here.
			foreach (ActionDatum sel in actionData)
				entries.Add(sel.Entry);
			MainForm.CurrentBrain.TransferAttachments(entries, createActionItemType, done =>
			{
				count = done;
				// The float division keeps the fraction, so 3 of 8 gives 37.5, truncated to 37.
				info.Percent = (int)((float)count / total * 100f);
				info.Message = string.Format(I18N._(Decode("", "ò;zSû\u009By\u0088"), 0, false), count, total, transfer);
				progressCenter.Update(info);
			});
			info.State = DetailedProgressInfo.ProgressState.Completed;
			progressCenter.Update(info);

			string message;
			// When the callback reported fewer than the total, the message also states how many
			// were left; a total of 5 with a count of 3 reports 2 remaining.
			int remaining = total - count;
			if (remaining > 0)
				message = string.Format(I18N._(Decode("", "·%?[q\t"), 0, false), count, transfer) + Decode("'", "") + string.Format(I18N._(Decode("ù\u00ADª¾¶\u0087É£\u009A\u008AaD`ZOWWsU//\"\u00111\u0012\u00026\tãàþ¹Û×ÞÜÈ", "\u007F\u0086kL®\u00ADù¯E"), 0, false), remaining, transfer);
			else
				message = string.Format(I18N._(Decode("", ""), 0, false), count, transfer);
			progressCenter.Notify(I18N._(Decode("ÐòÃÅßÐ\u0090\u0088£¥¿®\u009A¬\u0099\u008D|JzvD[fXI+\t 8\t\t@", "N\u0010ZÛäc,S\u0084Õ") + createActionItemType.ToString() + Decode("ã×±\u00A0¶", ""), 0, false), message);
			// The status event ends only after the notice, on the same background task.
			App.StatusEvents.Async_EndStatusContinuationEvent(eventID);
		}));
	}

	public override string GetTitle(ActionEventArgs e)
	{
		if (!MainForm.HasAttachmentSelection)
			return string.Format(I18N._(TextKey, 0, false), I18N._(Decode("ÝòíÖÍÔßï\u0087\u00AD¼¸\u0087\u009F", "A:\u001Bù[¾Ò"), 0, false));
		// With a selection present, the title comes from the count-based resource key, with the
		// count as its argument.
		int count = actionData.Count;
		return I18N._(GetResourceKey(count, null), new[] { count.ToString() });
	}

	public override string GetDescription(ActionEventArgs e)
	{
		int count = actionData.Count;
		return I18N._(GetResourceKey(count, null), 1, new[] { count.ToString() });
	}

	/// <summary>
	/// Each char is XORed with (seed + 7·i) mod 255, where the seed is the sum of the first four
	/// key chars, so applying it twice with one key restores the input.
	/// </summary>
	private static string Decode(string value, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		return new string(chars);
	}
}
