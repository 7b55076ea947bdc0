/*
 * Abstract base for commands that copy or move one or more attachments, with the mode fixed by
 * each subclass in transferMode. The availability checks accept a single entry, or several entries
 * only when every one is external or every one is internal. The display text is the mode name plus
 * a suffix chosen by the entry kind. Running the command on a single entry transfers it at once
 * and then updates its linked and related items on success. Running it on several entries, after
 * an optional folder prompt, hands the whole list to RunBatchTransfer, which reports progress from
 * a background task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.____xx__x__x__x__x;
using Thread = WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_;
using AttachmentKind = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_;
using TransferMode = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x____xx___x_x__x___;
using AttachmentId = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.AttachmentEntity;
using TransferResult = WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_._x_xx__x_xx_xxxx_x__xxxx<string>;
using ProgressNotification = WelreLio.____xx__x__x__x__x._xx__xxx__x__x_x____x__x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________;
public abstract class AttachmentTransferCommand : _xxx___xx_x_xx_x__xx {
	/// <summary>
	/// Assigned by each subclass constructor and passed to every transfer call and label in this
	/// class.
	/// </summary>
	protected TransferMode transferMode;

	/// <summary>
	/// True when every entry's attachment Type is ExternalFile or ExternalFolder; Enumerable.All
	/// returns true for an empty list, so both this and AllInternal are true then.
	/// </summary>
	private bool AllExternal
	{
		get
		{
			IEnumerable<Thread> entries = this._xx_x_xxxx___xxxx__xx__x;
			Func<Thread, bool> predicate = (Thread entry) =>
				entry.__xxx_xxxxxx_x__x___xx_x.Type ==
					AttachmentKind.ExternalFile ||
				entry.__xxx_xxxxxx_x__x___xx_x.Type ==
					AttachmentKind.ExternalFolder;
			return entries.All(predicate);
		}
	}

	private bool AllInternal
	{
		get
		{
			IEnumerable<Thread> entries = this._xx_x_xxxx___xxxx__xx__x;
			Func<Thread, bool> predicate = (Thread entry) =>
				entry.__xxx_xxxxxx_x__x___xx_x.Type ==
					AttachmentKind.InternalFile ||
				entry.__xxx_xxxxxx_x__x___xx_x.Type ==
					AttachmentKind.InternalFolder;
			return entries.All(predicate);
		}
	}

	/// <summary>
	/// With more than one entry this defers to the multi-entry rule below; otherwise it needs both
	/// flags set and exactly one entry, so an empty list yields false.
	/// </summary>
	public override bool _x_xx_x__xx_x__xxx___x_(
		___xx__x__xxx_xx_xx___xx context)
	{
		if (this._xx_x_xxxx___xxxx__xx__x.Count > 1)
		{
			return this.__x_xxxx__x__xxx_x_(context);
		}
		return this.____x_x__xxx_x__xxxx___ &&
			this._xxxx_x_x___x_xxx_xx___ &&
			this._xx_x_xxxx___xxxx__xx__x.Count == 1;
	}

	/// <summary>
	/// Several entries qualify only when the field is null and they are all on one side, so a mix
	/// of internal and external attachments returns false.
	/// </summary>
	public override bool __x_xxxx__x__xxx_x_(
		___xx__x__xxx_xx_xx___xx context)
	{
		if (this._xx_x_xxxx___xxxx__xx__x.Count > 1)
		{
			return
				this._x_xx__xxx_xxxxxxxxxx_xx == null &&
				(this.AllExternal || this.AllInternal);
		}
		return this.____x_x__xxx_x__xxxx___;
	}

	public override string _x___xx_xxxxxxxxx_xx____
	{
		get
		{
			return base._x____x__xx____xxx__x__;
		}
	}

	/// <summary>
	/// An empty list falls back to the base text; otherwise the label is a prefix, the mode name
	/// and a kind suffix.
	/// </summary>
	public override string _x____x__xx____xxx__x__
	{
		get
		{
			if (this._xx_x_xxxx___xxxx__xx__x.Count == 0)
			{
				return base._x____x__xx____xxx__x__;
			}
			string text = Decode("sXS(-=>O)\u001B\u0002\u001CçãÿüÎÓ\u0080", "¼ÀÙØ¿0") +
				this.transferMode.ToString();
			if (this._xx_x_xxxx___xxxx__xx__x.Count > 1)
			{
				// AllExternal is tested before AllInternal; a mixed selection matches neither and
				// reaches the throw.
				if (this.AllExternal)
				{
					return text + Decode("", "\u0090K\u0007¶");
				}
				if (this.AllInternal)
				{
					return text + Decode(
						"\u0004;\t\t\u0010\u000EèçáÙèÐäÔû²¦§»", "");
				}
				throw new Exception(Decode("",
					""));
			}
			Thread thread = this._xx_x_xxxx___xxxx__xx__x[0];
			// The single-entry suffix switches on a different member of the entry than the Type
			// used by AllExternal and AllInternal; an unmatched kind throws.
			if (thread.___xx_x__xxxx__x_x_____x == AttachmentKind.InternalFile)
			{
				return text + Decode("ÿ©««\u009A©\u0097¥\u0097ºrfg{", "ÆÀÉh\u009E/\"ç");
			}
			if (thread.___xx_x__xxxx__x_x_____x == AttachmentKind.ExternalFile)
			{
				return text + Decode("ÈüðÆãßÌÐ\u0084¿µ²\u008C", "");
			}
			if (thread.___xx_x__xxxx__x_x_____x == AttachmentKind.InternalFolder)
			{
				return text + Decode("", "â$ÅËÄ¬Üá\u0091");
			}
			if (thread.___xx_x__xxxx__x_x_____x == AttachmentKind.ExternalFolder)
			{
				return text + Decode("©\u0099\u0091aiaSO\\@tO%\"<", "");
			}
			throw new Exception(Decode(
				"Bp@TC_\"<*2}\u0005\u001F\u0006\u0018ãïãðò×\u008AÅÁÏ£", "`ýZ^~ï\u0019Âì"));
		}
	}

	protected override void __xx__x_xx_xx_x__x____x_(
		___xx__x__xxx_xx_xx___xx context)
	{
		List<___x____x_xx_x_xx_x__> linkedItems;
		List<____x__xx__xxx_x_xx__> relatedItems;
		// Several entries take the batch path; the single-entry code below never runs for them.
		if (this._xx_x_xxxx___xxxx__xx__x.Count > 1)
		{
			// Stays empty when the entries are not all internal, and RunBatchTransfer treats an
			// empty folder as the no-destination transfer.
			string text = "";
			if (this.AllInternal)
			{
				text = this.SelectTargetFolder();
				// A null folder means the dialog was cancelled, so nothing is transferred.
				if (text == null)
				{
					return;
				}
				foreach (Thread entryThread in this._xx_x_xxxx___xxxx__xx__x)
				{
					linkedItems = ___x____x_xx_x_xx_x__._xx_______xx__xx_x_x_xx_(entryThread.__x____xxx___xxxxx_xx__x);
					relatedItems = ____x__xx__xxx_x_xx__._x____x_xx_x_x_xxx_x_x_(entryThread.__x____xxx___xxxxx_xx__x);
				}
			}
			this.RunBatchTransfer(text);
			return;
		}

		AttachmentId attachmentId = this._xx_x_xxxx___xxxx__xx__x[0].__xxx_xxxxxx_x__x___xx_x;
		TransferResult result;
		// Internal attachments need a destination folder, while external ones go through a call
		// that takes no path.
		if (attachmentId.Type == AttachmentKind.InternalFile ||
			attachmentId.Type == AttachmentKind.InternalFolder)
		{
			string targetFolder = this.SelectTargetFolder();
			if (targetFolder == null)
			{
				return;
			}
			linkedItems = ___x____x_xx_x_xx_x__._xx_______xx__xx_x_x_xx_(this._xx_x_xxxx___xxxx__xx__x[0].__x____xxx___xxxxx_xx__x);
			relatedItems = ____x__xx__xxx_x_xx__._x____x_xx_x_x_xxx_x_x_(this._xx_x_xxxx___xxxx__xx__x[0].__x____xxx___xxxxx_xx__x);
			// Example: folder "C:\Out" and Location "a.txt" give "C:\Out\a.txt"; if Location is
			// rooted, Path.Combine returns Location alone.
			string targetPath = Path.Combine(targetFolder, attachmentId.Location);
			result = _xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___._x__xxx_xxx____x____x__x(attachmentId, targetPath,
				this.transferMode);
		}
		else
		{
			linkedItems = ___x____x_xx_x_xx_x__._xx_______xx__xx_x_x_xx_(this._xx_x_xxxx___xxxx__xx__x[0].__x____xxx___xxxxx_xx__x);
			relatedItems = ____x__xx__xxx_x_xx__._x____x_xx_x_x_xxx_x_x_(this._xx_x_xxxx___xxxx__xx__x[0].__x____xxx___xxxxx_xx__x);
			result = _xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___._x_x_xx______x_x_xxxxx(attachmentId, this.transferMode);
		}
		// Linked and related items are gathered before the transfer but updated only when the
		// result reports success.
		if (result.___x___xx_x_x_xx_xxxxx__())
		{
			foreach (___x____x_xx_x_xx_x__ linkedItem in linkedItems)
			{
				linkedItem._xxx___x_xxx___xx__x_x(this._xx_x_xxxx___xxxx__xx__x[0].__x____xxx___xxxxx_xx__x);
			}
			foreach (____x__xx__xxx_x_xx__ relatedItem in relatedItems)
			{
				relatedItem.__x_xx__xxxx_xx_x__x_x(this._xx_x_xxxx___xxxx__xx__x[0].__x____xxx___xxxxx_xx__x);
			}
		}
	}

	/// <summary>
	/// The attachments are collected on the calling thread, and the work then runs inside Task.Run,
	/// so this returns before the transfer finishes.
	/// </summary>
	private void RunBatchTransfer(string targetFolder)
	{
		TransferResult result;
		int processedCount = 0;
		int totalCount = this._xx_x_xxxx___xxxx__xx__x.Count;
		List<AttachmentId> attachmentIds = this._xx_x_xxxx___xxxx__xx__x
			.Select((Thread entry) =>
				entry.__xxx_xxxxxx_x__x___xx_x)
			.ToList();
		WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxx_x__x___xxxxx____x__.EnableExceptionLogging(Task.Run(() =>
		{
			// Picks the localized label for the mode; every mode other than CopyInOutBrain gets
			// the second text.
			string kindName = this.transferMode == TransferMode.CopyInOutBrain
				? _x__x__x_xx_x__x_x.GetText(
					Decode("XJK]WXh\0;-\u0007&\u00024\u0011õõÕóÍÍÜÿÓ°¤\u0090«\u0081\u008E\u0080Û¿k{{|D", ""), 0, false)
				: _x__x__x_xx_x__x_x.GetText(
					Decode("", "¯8U¥k\u0018ÇÁ\n&rìÙ"), 0, false);
			// Registers the operation and keeps its id for the closing call at the end;
			// processedCount is still 0 here.
			Guid operationId = __x_x_xx____x____xx_x_x.__x_x_xxxx_x_xx___x_x___._xx_x_x_x____xxxx___xxx_(string.Format(
				_x__x__x_xx_x__x_x.GetText(
					Decode("1\u0015âæþÿ±ëÂÂÞ\u008D»\u0093¸®\u009Cª\u009A\u0096gzYyjJnA[(&a\u0006/\u000B\u000C\0\u001Cóô", ""), 0, false),
				processedCount, totalCount, kindName));
			_x_xx___x_x_xx__xx__x__ notifier = __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x;
			// A single notification object is created as InProgress and then mutated and re-sent
			// by the callbacks below.
			ProgressNotification progress = ProgressNotification._x_xxxxxx_xx__x___x_xx_(
				string.Format(
					_x__x__x_xx_x__x_x.GetText(
						Decode("ÝÉÆÂÚÛí\u0087¾®º©\u009F·\u0094ssWqsC^}U6&\u0012%?\u000C\u0002]*óçèäø×Ø", ""), 0, false),
					processedCount, totalCount, kindName),
				((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___)._x___x_xx___x_x__xx___x_,
				((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___).__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_,
				ProgressNotification._x__x__xx_x_xx____x_xx_x.InProgress,
				_xxxx_____x_x_x_xxxx_xxx.FileOperation);
			notifier.___x__x__xxxx_xxxx___x_(progress);
			// A non-empty folder selects the overload that takes a destination; an empty one
			// selects the overload without it.
			if (!string.IsNullOrEmpty(targetFolder))
			{
				result = _xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___._x_x_xxx___xxxx_____x___(attachmentIds, targetFolder,
					this.transferMode, (int count) =>
					{
						// The callback count overwrites the captured processedCount, which is
						// later used to work out the failures.
						processedCount = count;
						// The float casts avoid integer division; for example, 3 of 8 gives 3 / 8
						// * 100 = 37.5, truncated to 37.
						progress.__xxxx_xxxxxx_x__xxxx_x =
							(int)((float)processedCount / (float)totalCount * 100f);
						progress.___xxxx_____xxx___x_x__ = string.Format(
							_x__x__x_xx_x__x_x.GetText(
								Decode("æÀÑÛÑ¢â\u009Eµ\u0097\u008D\u00A0\u0084¾j|j\\HDJEt*?=\u001B\u0012\u0006\u0007\u001BRÓøþÿíÃÞÇ", ""), 0, false),
							processedCount, totalCount, kindName);
						notifier.___x__x__xxxx_xxxx___x_(progress);
					});
			}
			else
			{
				result = _xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___._x_x_xx______x____x___x(attachmentIds,
					this.transferMode, (int count) =>
					{
						processedCount = count;
						progress.__xxxx_xxxxxx_x__xxxx_x =
							(int)((float)processedCount / (float)totalCount * 100f);
						progress.___xxxx_____xxx___x_x__ = string.Format(
							_x__x__x_xx_x__x_x.GetText(
								Decode("·/'\"\u0016\t\u000e\u0019\u0011\u000d!7+kgVQba", "¨á¤22¸Ä8\u0008\u0088"), 0, false),
							processedCount, totalCount, kindName);
						notifier.___x__x__xxxx_xxxx___x_(progress);
					});
			}
			// The same notification is marked Completed before the outcome message is built.
			progress.___x_xx_xx___x_xx____x_ = ProgressNotification._x__x__xx_x_xx____x_xx_x.Completed;
			notifier.___x__x__xxxx_xxxx___x_(progress);
			string text = "";
			// Any item the callback never counted is treated as failed; for example, 8 total and 6
			// processed give 2, and a callback that never fires gives 8.
			int failedCount = totalCount - processedCount;
			// Failures are reported through a different notifier method with a title built around
			// the mode name; a clean run sends a new Succeeded notification.
			if (failedCount > 0)
			{
				text = string.Format(
					_x__x__x_xx_x__x_x.GetText(
						Decode("wS $ 1s)\u0004\u0004\u001CÏõÍúìÚìØÔÚµ\u0084º¯\u008D«\u0082\u0096\u0097h#\\~CMUE", ""), 0, false),
					processedCount, kindName) +
					Decode("©", "\u0090\u0090¬»`g") + string.Format(
					_x__x__x_xx_x__x_x.GetText(
						Decode("\u00151>\n\u0002\u0013UÏææòÑ×ïÜÊ¸\u008E¦º¸\u0097¢\u009C\u008DnJ}wtJ\u0005wK2(<", "ÌTÚUÀHi"), 0, false),
					failedCount, kindName);
				notifier.__x__xxxxxxx_xxx_xx_x_xx(
					_x__x__x_xx_x__x_x.GetText(
						Decode("°\u0092bf~\u007F1kBB^\r;\u00138.\u001C*\u001A\u0016äûÆøéËéÀØ©©à", "f¼-¤\u0099e<\u008Ez") +
						this.transferMode.ToString() + Decode("QegvD", ""), 0, false),
					text);
			}
			else
			{
				text = string.Format(
					_x__x__x_xx_x__x_x.GetText(
						Decode("|V'!;<L$\u001F\u0001\u001BÊþÐõÑÑéßÑ¡¸\u009B·\u0094\u0088¬\u0087\u009Dme<QEFJPN", "H>9x?¾-"), 0, false),
					processedCount, kindName);
				notifier.___x__x__xxxx_xxxx___x_(
					ProgressNotification._x_xxxxxx_xx__x___x_xx_(text,
						((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___)._x___x_xx___x_x__xx___x_,
						((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___).__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_,
						ProgressNotification._x__x__xx_x_xx____x_xx_x.Succeeded,
						_xxxx_____x_x_x_xxxx_xxx.FileOperation));
			}
			// Closes the operation registered at the start of the task, on both the failure path
			// and the success path.
			__x_x_xx____x____xx_x_x.__x_x_xxxx_x_xx___x_x___._xxxx_xxxx_xx_xxx__xxxxx(operationId);
		}));
	}

	/// <summary>
	/// Returns the chosen folder or null on cancel, and remembers the choice for the next prompt.
	/// </summary>
	private string SelectTargetFolder()
	{
		Xwt.SelectFolderDialog selectFolderDialog = new Xwt.SelectFolderDialog(
			_x__x__x_xx_x__x_x.GetText(Decode("FwjSFIP\u0012",
				"") + this._x__x_____xx_x__x_xx_x_, 0, false));
		// An empty or no longer existing remembered folder is reset to the user's Desktop before
		// the dialog opens.
		if (string.IsNullOrEmpty(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxxxx_xx___x__xx___xx) ||
			!Directory.Exists(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxxxx_xx___x__xx___xx))
		{
			__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxxxx_xx___x__xx___xx =
				Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
		}
		selectFolderDialog.CurrentFolder = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxxxx_xx___x__xx___xx;
		selectFolderDialog.Multiselect = false;
		selectFolderDialog.CanCreateFolders = true;
		if (selectFolderDialog.Run())
		{
			__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xxxxxx_xx___x__xx___xx = selectFolderDialog.Folder;
			return selectFolderDialog.Folder;
		}
		return null;
	}

	/// <summary>
	/// Sums the first four characters of key into one char, then XORs each character of encoded
	/// with (that sum + i * 7) % 255; for example, a sum of 100 at i = 2 gives 114.
	/// </summary>
	private static string Decode(string encoded,
		string key)
	{
		char c = (char)(key[0] + key[1] + key[2] +
			key[3]);
		char[] array = encoded.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (c + i * 7) % 255);
		}
		return new string(array);
	}
}
