/*
 * Moves or copies stored attachments to a target path and updates their records, either one at a
 * time or as a batch. The single-item method first checks a flag on brain's settings. It then
 * calls a file helper chosen by the transfer mode and switches the attachment between paired type
 * values. After that it saves the record, logs location and name changes, registers UndoAction
 * entries, and makes follow-up calls with the attachment's SourceId and Id. The batch method
 * resolves each target path, sometimes creating a per-source folder, and hands each item to the
 * single-item method. It gathers the item errors into one result and reports progress. Failures
 * are logged and turned into error results, unless a debugger is attached, in which case they are
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxx__x_x__x_xx_x_____;
using Attachment = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx;
using AttachmentType = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx;
using TransferMode = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx__x_xx_xx___xxxxx_;
using UndoAction = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_xxxx__x__x_x_xxxx;
using ChangeKind = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x;
using UndoTarget = WelreLio._xxxxxx___xxx____xx_x__x.___xx______xx_x_xxx__x._x____xx__xx__xxxxx___x_;
using OperationResult = WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_;
using OperationResultFactory = WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_>;
using LogFormatter = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
	public partial class __xx_x__x_xxx__x________
	{
		/// <summary>
		/// Returns a result that lists the attachment on success, or an error result otherwise. The
		/// file name part of targetPath becomes the attachment's name and, for some types, its
		/// Location.
		/// </summary>
		public OperationResult __x____x_x_x__x_xxxx_(__xxxxxxx_x_x__x___x__xx brain, Guid attachmentId, string originalLocation, string targetPath, TransferMode transferMode)
		{
			// When this settings flag is false, nothing is touched and the factory's
			// _x__________x_x__xxx_x result is returned.
			if (!brain._xxx__x__x_xxx_x_xxxx__x.__xx__x___xx_xxx_xx)
			{
				return OperationResultFactory._x__________x_x__xxx_x();
			}
			try
			{
				// If the lookup throws, or returns null and the Type access below fails, the outer
				// catch handles it.
				Attachment attachment = brain._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<Attachment>(attachmentId);
				// Example: targetPath C:\docs\report.pdf gives fileName report.pdf.
				string fileName = System.IO.Path.GetFileName(targetPath);
				if (transferMode == TransferMode.Copy)
				{
					// For these two types, a Copy only runs the helper and returns success without
					// changing the record or adding undo entries. Any other type under Copy falls
					// through to the else branch below, which calls the same helper but also
					// updates the record.
					if (attachment.Type == AttachmentType._xx____xxxx_x__xx____x_ || attachment.Type == AttachmentType.___xx____xxxx__x____xxx_)
					{
						try
						{
							_x__xx_xxxxx_xx_x____._xxxxx__xx__xxxxx__(brain._xxx__x__x_xxx_x_xxxx__x, attachment, targetPath);
						}
						catch (IOException ex)
						{
							// An IOException is logged under its own numeric code and returned as
							// an error text from GetText, so it does not reach the generic catch.
							_xx__x_xxx__x__x___x__xx.____xxxxx___xx__xx_x__x_(LogFormatter.__xxxxxx_xx__x_xx__xxxx_(string.Concat(_xx___xxx_xxx_x_x_xx_("", "¤÷\u0019{M\u0080ø"), $"{ex}"), Array.Empty<object>()), 3748);
							return OperationResultFactory.CreateError(new string[] { __x____x____x___xxx__x_x.GetText(_xx___xxx_xxx_x_x_xx_("³\u008Fwca4bG_O{%\"><\u0004!\u0007\u0019\u0019ÎëèúúêÂ×Ð§\u00AD", "¹\u009Fa<8V=À"), 0, false) });
						}
						return OperationResult.___xx___x_xx__xxxx_xxxxx(new List<Attachment>
						{
							attachment
						});
					}
				}
				if (transferMode == TransferMode.Move)
				{
					try
					{
						// This call runs before the helper, so it has already happened if the
						// helper then throws.
						brain.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("*èéûµïÆÆÒÿ±¸²¹\u0089\u0085\u008A\u0098\u0089Lbgun][Y[\u0006930\u000E", "AhíçÐ®óMlÑ\u0015ÝôÚP£"), Array.Empty<string>());
						_x__xx_xxxxx_xx_x____.__x_x_xx___x_xx_xxxx___x(brain._xxx__x__x_xxx_x_xxxx__x, attachment, targetPath);
					}
					catch (IOException ex)
					{
						_xx__x_xxx__x__x___x__xx.____xxxxx___xx__xx_x__x_(LogFormatter.__xxxxxx_xx__x_xx__xxxx_(string.Concat(_xx___xxx_xxx_x_x_xx_("\"\n\u001B\u0015åã®áó\u0083ÇÞÎÚæ«½·\u0087É\u0095\u008F\u009Dc}`rMG\n\u0017", "IEE\u0090g\u0006"), $"{ex}"), Array.Empty<object>()), 3759);
						return OperationResultFactory.CreateError(new string[] { __x____x____x___xxx__x_x.GetText(_xx___xxx_xxx_x_x_xx_("qI0&\"y\u0013\n\u001A\u0016<àáãóùâÂÞÜ\u008D¦··¹¯\u0085\u0092\u0093ec", ""), 0, false) });
					}
				}
				else
				{
					try
					{
						brain.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("", "@\u0013¦\u008DË'ÏuttÌ"), Array.Empty<string>());
						_x__xx_xxxxx_xx_x____._xxxxx__xx__xxxxx__(brain._xxx__x__x_xxx_x_xxxx__x, attachment, targetPath);
					}
					catch (IOException ex)
					{
						_xx__x_xxx__x__x___x__xx.____xxxxx___xx__xx_x__x_(LogFormatter.__xxxxxx_xx__x_xx__xxxx_(string.Concat(_xx___xxx_xxx_x_x_xx_("", "\u000B§\u0095\u000C2´Ö\u0096Ð"), $"{ex}"), Array.Empty<object>()), 3768);
						return OperationResultFactory.CreateError(new string[] { __x____x____x___xxx__x_x.GetText(_xx___xxx_xxx_x_x_xx_("", ""), 0, false) });
					}
				}
				// These three calls run before any field of the attachment changes. The Update
				// entry is passed the attachment in that earlier state.
				brain._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x._____x___xxxxxx_x___x__();
				brain._x_x____x__x___xxxxx_x_._xxxxxx_xxx_x_xxxx___x.___x__xxx________x_xx__x(new UndoTarget(attachmentId));
				brain._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx<Attachment>(attachment, UndoAction.Update);
				// The four types form two pairs, and each branch switches to its partner. One side
				// of each pair stores only the file name in Location, the other stores the full
				// targetPath. A type outside these pairs keeps its Type and Location.
				if (attachment.Type == AttachmentType.____x____xxx_____xxxx___)
				{
					attachment.Location = fileName;
					attachment.Type = AttachmentType._xx____xxxx_x__xx____x_;
				}
				else if (attachment.Type == AttachmentType._xx____xxxx_x__xx____x_)
				{
					attachment.Location = targetPath;
					attachment.Type = AttachmentType.____x____xxx_____xxxx___;
				}
				else if (attachment.Type == AttachmentType._xx___xx__xx_xx_xxxx___x)
				{
					attachment.Location = fileName;
					attachment.Type = AttachmentType.___xx____xxxx__x____xxx_;
				}
				else if (attachment.Type == AttachmentType.___xx____xxxx__x____xxx_)
				{
					attachment.Location = targetPath;
					attachment.Type = AttachmentType._xx___xx__xx_xx_xxxx___x;
				}
				// The record is saved here, and saved again after a rename, so each change gets
				// its own log call.
				brain._xxx__x_xxx_xx___xxx_x__._xxx___x_xx_x_x__x_x_xxx<Attachment>(attachment, true, false);
				// originalLocation comes from the caller, not from the record, so the caller must
				// pass the location as it was before this call.
				_x___x__xx_x___xxxx_x_x_(brain, attachment, ChangeKind.ChangedLocation, originalLocation, attachment.Location);
				// Example: with Name old.pdf and a target ending in new.pdf, the attachment is
				// renamed to new.pdf and a ChangedName entry is logged with old.pdf as the old
				// value.
				if (fileName != attachment.Name)
				{
					string oldName = attachment.Name;
					attachment.Name = fileName;
					brain._xxx__x_xxx_xx___xxx_x__._xxx___x_xx_x_x__x_x_xxx<Attachment>(attachment, true, false);
					_x___x__xx_x___xxxx_x_x_(brain, attachment, ChangeKind.ChangedName, oldName, attachment.Name);
				}
				// Move entries carry originalLocation. Other modes get a fresh Guid, shared by
				// both calls so the two entries refer to the same value.
				if (transferMode == TransferMode.Move)
				{
					brain._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx<Attachment>(attachment, UndoAction.MoveAttachmentToPath, originalLocation);
					brain._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x<Attachment>(attachment, UndoAction.RestoreAttachmentFromPath, originalLocation);
				}
				else
				{
					System.Guid trashId = System.Guid.NewGuid();
					brain._x_x____x__x___xxxxx_x_._x_xxxx__x_x_xxx_x__xxx<Attachment>(attachment, UndoAction.MoveAttachmentToTrash, trashId);
					brain._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x<Attachment>(attachment, UndoAction.RestoreAttachmentFromTrash, trashId);
				}
				brain._x_x____x__x___xxxxx_x_._xxx_xx__xx__x_________x<Attachment>(attachment, UndoAction.Update);
				____xx______x__x_xxxx_x(brain, attachment.SourceId, true);
				brain._x_x__x_____xxxx__x_xxx._xxxxxxxxx___xx____x_x_(new Guid?(attachment.SourceId), false);
				brain._x_x__x_____xxxx__x_xxx._x___xxxxxx_x____xx_x_xx(new Guid[]
				{
					attachment.Id
				});
				return OperationResult.___xx___x_xx__xxxx_xxxxx(new List<Attachment>
				{
					attachment
				});
			}
			catch (System.Exception ex)
			{
				_xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(LogFormatter.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("P\u0002D", "!Ü±{vG$w\\À\u0092 y@\u0097"), new object[]
				{
					ex
				}), 3817);
				// With a debugger attached, throw; rethrows the exception with its stack intact
				// instead of converting it to an error result.
				if (System.Diagnostics.Debugger.IsAttached)
				{
					throw;
				}
				return OperationResultFactory.CreateError(new string[] { ex.Message });
			}
		}

		/// <summary>
		/// Processes attachmentIds in order. Each id needs entries in targetPaths and
		/// originalLocations; a missing key throws inside the per-item try, so that item is
		/// recorded as an error and the batch continues.
		/// </summary>
		public OperationResult _x_____x_xxxx____xxxx(__xxxxxxx_x_x__x___x__xx brain, List<Guid> attachmentIds, Dictionary<Guid, string> targetPaths, Dictionary<Guid, string> originalLocations, TransferMode transferMode, bool useGivenPaths, System.Action<int> progress)
		{
			___x_xx_xx__x__x_x_xxx_ settings = brain._xxx__x__x_xxx_x_xxxx__x;
			if (!settings.__xx__x___xx_xxx_xx)
			{
				return OperationResultFactory._x__________x_x__xxx_x();
			}
			// This batch-level call is skipped only when copying to given paths. The single-item
			// method still makes its own call for each item that takes its Move or else branch.
			if (!(transferMode == TransferMode.Copy & useGivenPaths))
			{
				if (transferMode == TransferMode.Move)
				{
					brain.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("Wgtx0hCE_\0<;7>\u000C\u0006\u0017\u0017ôôÇûèÌèÃÙÖ¨", "3\u00ADÔL¯ê3\u009BYæ"), Array.Empty<string>());
				}
				else
				{
					brain.__xxxx_x_xxx_x__x_______(_xx___xxx_xxx_x_x_xx_("", "êÑõ\u0004\rfQÚ®P"), Array.Empty<string>());
				}
			}
			OperationResult result = new OperationResult();
			int num = 0;
			foreach (Guid attachmentId in attachmentIds)
			{
				try
				{
					Attachment attachment = brain._xxx__x_xxx_xx___xxx_x__.__xx_x_______x___xxx__xx<Attachment>(attachmentId);
					string targetPath = null;
					// With useGivenPaths, the dictionary holds full paths. Otherwise it holds
					// names that are joined to a folder derived from the SourceId; for example,
					// folder F and name a.txt give F\a.txt.
					if (useGivenPaths)
					{
						targetPath = targetPaths[attachmentId];
					}
					else
					{
						string folder = ___x___x____xxx_xxxxxxx.___x__x_xxxxx_x____x__(brain._xxx__x__x_xxx_x_xxxx__x)._x_x_x_____xxx_______xx(attachment.SourceId);
						// CreateDirectory does nothing when the folder already exists, so several
						// items from one source can share it.
						System.IO.Directory.CreateDirectory(folder);
						targetPath = System.IO.Path.Combine(folder, targetPaths[attachmentId]);
					}
					OperationResult itemResult = __x____x_x_x__x_xxxx_(brain, attachmentId, originalLocations[attachmentId], targetPath, transferMode);
					// Only errors are copied from item results. The attachments listed in
					// successful item results are not added, so the batch result carries errors
					// only.
					if (itemResult.Failed())
					{
						result.Errors.AddRange(itemResult.Errors);
					}
				}
				catch (System.Exception ex)
				{
					_xx__x_xxx__x__x___x__xx.__xx__x_xxxxx_x_xxx__x_(LogFormatter.__xxxxxx_xx__x_xx__xxxx_(_xx___xxx_xxx_x_x_xx_("\u00830z", ""), new object[]
					{
						ex
					}), 3862);
					if (System.Diagnostics.Debugger.IsAttached)
					{
						throw;
					}
					result.Errors.AddRange(OperationResultFactory.CreateError(new string[] { ex.Message }).Errors);
				}
				// Checks the accumulated result rather than this item's, so whether the counter
				// advances and progress is called depends on the whole batch so far. progress may
				// be null.
				if (result.Succeeded())
				{
					num++;
					if (progress != null)
					{
						progress(num);
					}
				}
			}
			return result;
		}
	}
}
