/*
 * Refreshes a brain's search index for attachments that changed, and copies an on-disk Lucene
 * index into a backup folder. UpdateChangedAttachmentsAsync filters three incoming lists with a
 * check on id and modification ticks, then reindexes what remains by kind and deletes entries for
 * removed ids. Once past its two early exits, it always ends with a brain-level call.
 * CopyIndexToBackupAsync checks the index folder and opens it with Lucene to require at least one
 * live document. It then rebuilds the backup folder from the index's top-level files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Lucene.Net.Index;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using Messages = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;

namespace WelreLio._xxxx_x_xx__xxx_xx__xx_x.__xxx_x_xx_xx_x_xxxx_;

public partial class _xx__x_x_x_x____x_xx_ : ISearcher, IDisposable
{
	/// <summary>
	/// The lists are processed in a fixed order: sources, attachment entities, external
	/// attachments, then removed ids. Each reindexed item bumps a counter field and writes a log
	/// line. Only the thought fetch in the first loop catches its own exceptions; failures in the
	/// other brain calls propagate to the caller.
	/// </summary>
	public async Task UpdateChangedAttachmentsAsync(List<IAttachmentSource> sources, List<AttachmentEntity> attachments, List<___xxx___xx_x_x____x_x_> externalAttachments, List<Guid> removedIds, __xxxxx_xxx__x_x_xxx_xxx brain)
	{
		// Keeps only items for which the check on id and modification ticks returns false, so each
		// of the three lists is narrowed the same way.
		List<IAttachmentSource> list = (from source in sources
			where !______x_x_xx_x_xxx_xx_x_(source.Id, source.ModificationDateTime.Ticks)
			select source).ToList();
		List<AttachmentEntity> list2 = (from attachment in attachments
			where !______x_x_xx_x_xxx_xx_x_(((_xx_xx__xxx____xxx__x)attachment).Id, ((__x_x_x____xxx_x__xx__)attachment).ModificationDateTime.Ticks)
			select attachment).ToList();
		List<___xxx___xx_x_x____x_x_> list3 = (from external in externalAttachments
			where !______x_x_xx_x_xxx_xx_x_(((_xx_xx__xxx____xxx__x)external).Id, ((__x_x_x____xxx_x__xx__)external).ModificationDateTime.Ticks)
			select external).ToList();
		// This exit comes before the brain-id guard, so a call with nothing to do never touches
		// that collection.
		if (list.Count == 0 && list2.Count == 0 && list3.Count == 0 && removedIds.Count == 0)
		{
			return;
		}
		// If the brain's id is already in the collection, nothing at all is processed, not even
		// removals.
		if (_xx_x_xx_xxx_x____xx____.Contains(brain._x___x_xx___x_x__xx___x_))
		{
			____xxx_x_x___x_x_xx_x._xx_x___xx__xxx____x(Messages._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(_xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("ØòÐ\u008BÇÉ¤¦º¼²\u0084Ê\u009E\u008DtcoayG\nTVK/9=>\u0011I\u0019\u0019^çþòóÏ\u0092\u008F", ""), $"{brain._x___x_xx___x_x__xx___x_}", _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("", "")), Array.Empty<object>()), 1424);
			return;
		}
		// The id is handed to the collection only after both exits have been passed.
		_xx_x_xx_xxx_x____xx____._xx_x____xx___x_xx_xxxx_(brain._x___x_xx___x_x__xx___x_);
		// Set by the first three loops only; removals alone leave it false.
		bool is_changes = false;
		foreach (IAttachmentSource att in list)
		{
			int thought_id = 0;
			int ac_type = 0;
			IEnumerable<Guid>? direct_link_ids = null;
			// Only thought-type sources get a set of direct link ids; every other source is passed
			// null.
			if (att.__xxxxx____x__xx_xx_xxx == AttachmentEntity._x__x__xx_x_x___xxxx__.Thought)
			{
				_x__x_xx___x_xx_____x.___x__x_xxx_x__x__xx____? thoughtInfo = null;
				// If the fetch throws, the error is logged, thoughtInfo stays null and the source
				// is still indexed without link ids.
				try
				{
					thoughtInfo = brain._xx_xx_x_xx_xxx_x__x(att.Id, false, false).Data;
				}
				catch (Exception ex)
				{
					____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(Messages._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(ex.Message, Array.Empty<object>()), 1446);
				}
				// Select is lazy, so the link ids are read only when the callee enumerates them.
				direct_link_ids = thoughtInfo != null
					? thoughtInfo._xxxxx__xxx_x____x_xxxx_.Select(link => ((_xx_xx__xxx____xxx__x)link).Id)
					: null;
			}
			// thought_id and ac_type start at 0 and are filled through ref, so the log line below
			// shows the value produced by this call.
			__x_xx___x_x_xx_x____x_(brain, att, direct_link_ids, ref thought_id, ref ac_type, true, null);
			_xx_x__x__x__xx__x_xx_x++;
			is_changes = true;
			____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(Messages._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("ÈæëóåíÅÆÜ§µ§¡¥\u00A0\u0082\u0094\u009Bkb|5iSNPLZ\"m'4\u0017\u001B\u0013\u0012^ñäòî\u0081ßÎÅ\u009D«¾¦ù\u008F\u0081Î\u0091\u009Dpn2pN\u0007LG]*$q", "") + $"{brain._x___x_xx___x_x__xx___x_}" + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("", "ÓýZ\u000C9\u0014I") + $"{att.Id}" + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("", "ò¼>Õ¯§Ã") + att.Name + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("-*FqkN\r", "jÞ\u0091(\u0017`þì") + $"{thought_id}" + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("©ñãêÄÏÛ×¤¦»¥ó", "Ú®×(çFSî\u008CÕ"), Array.Empty<object>()), 1459);
		}
		foreach (AttachmentEntity att2 in list2)
		{
			IAttachmentSource? thought2;
			// The owning link or thought is resolved from SourceType; any other type hits continue
			// and is neither counted nor marked as a change.
			switch (att2.SourceType)
			{
			case AttachmentEntity._x__x__xx_x_x___xxxx__.Link:
				thought2 = brain.______x___xx______xx_xx(att2.SourceId, true).Link;
				break;
			case AttachmentEntity._x__x__xx_x_x___xxxx__.Thought:
				thought2 = brain.___xx__x_xx___xxx___x_x_(att2.SourceId).Thought;
				break;
			default:
				continue;
			}
			// Falls back to 1 when there is no owner or the owner is not of that type.
			int ac_type2 = (thought2 as ___x______x_xx__x__x__)?.ACType ?? 1;
			// The same call used for removed ids runs first, so each changed attachment is cleared
			// by its id before being written again.
			_xxx_xx_xx___xxxx___x__x(((_xx_xx__xxx____xxx__x)att2).Id);
			// A missing owner is passed as an empty string here.
			__xx__xx__xx_____x__x___(att2, brain, thought2?.____xxxx____xx___x_xxx_x ?? "", ac_type2, __x__x__x_xx_xxx__xx_x);
			_xx_x__x__x__xx__x_xx_x++;
			is_changes = true;
			____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(Messages._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("", "¦mÐ¼i\u0010Aö¹\u000B!") + $"{brain._x___x_xx___x_x__xx___x_}" + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("", "\u001E~h\u001B4û>\u0087Ì÷²Dí") + $"{((_xx_xx__xxx____xxx__x)att2).Id}" + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("ûü¢\u009E\u0085\u0099cocprW\n\u007FYR#wt", "") + att2.Name + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("%", "l'\u0019^áüýÍhÍ\u009C\u0081Ïñ\t"), Array.Empty<object>()), 1484);
		}
		foreach (___xxx___xx_x_x____x_x_ att3 in list3)
		{
			IAttachmentSource? thought4 = null;
			// Without a SourceId, or with a type other than Link or Thought, thought4 stays null,
			// yet the attachment is still reindexed.
			Guid? sourceId = att3.SourceId;
			if (sourceId.HasValue)
			{
				if (att3.SourceType == ___xxx___xx_x_x____x_x_._xxx__xx_xxx______xx_xx_.Link)
				{
					thought4 = brain.______x___xx______xx_xx(sourceId.Value, true).Link;
				}
				else if (att3.SourceType == ___xxx___xx_x_x____x_x_._xxx__xx_xxx______xx_xx_.Thought)
				{
					thought4 = brain.___xx__x_xx___xxx___x_x_(sourceId.Value).Thought;
				}
			}
			// The fallback here is 0, not the 1 used for attachment entities, so an unowned
			// external attachment is written with type 0.
			int ac_type3 = (thought4 as ___x______x_xx__x__x__)?.ACType ?? 0;
			_xxx_xx_xx___xxxx___x__x(((_xx_xx__xxx____xxx__x)att3).Id);
			// Unlike the previous loop, the owner's value is passed through as null when there is
			// no owner.
			__xx__x_xxxx____x___x_xx(att3, brain.__x____x__xx_x_xx_xx__x._xxxxxx__x__x_xxx___x_xx, thought4?.____xxxx____xx___x_xxx_x, ac_type3);
			_xx_x__x__x__xx__x_xx_x++;
			is_changes = true;
			____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(Messages._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("ÕÍÎÔÀö¨¹±¼\u0090\u0080\u0084\u008E½nhwpG[\u0010BN!-'?\u0005H\n\0\u0018êÿ²íÈÆÚ\u0095Ë¢¹ñ·ª\u0092Í\u009B\u009D#nplz\u0006DZ\u001B ;1>0E", "") + $"{brain._x___x_xx___x_x__xx___x_}" + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("«¬ÖìÄÆÛ\u0096Ô\u00A0ñò", "") + $"{((_xx_xx__xxx____xxx__x)att3).Id}" + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x(":;g_UYJe\u000227\u0004ROT", "") + att3.NameForSearch + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("\u009Fê", "\u0097`¿\u0006!¯\n®"), Array.Empty<object>()), 1508);
		}
		// For example, a call with only removed ids deletes them and skips the change step below,
		// but still reaches the final awaited call.
		foreach (Guid item in removedIds)
		{
			_xxx_xx_xx___xxxx___x__x(item);
			____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(Messages._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("\u0001!28\u001C\"\u001C\råàüüèÚéÙÝÜ\u00AD¨¦û\u0090\u008C\u009D\u0098\u0088ci4\u007FGEUC[!l64\u0015\u0001\u001B\u000F]ðãóí\u0080ÐÏÆ\u009C¬¿¥ø°\u0080Í\u0090\u009Awo1qq\u0006OFZ+'p", "\r«1^\u001BäYPÏ\u0001[zR:\u008C") + $"{brain._x___x_xx___x_x__xx___x_}" + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("«¬ÖôÕÁÛÏ\u009D\u00AD¯èù", "Nä¯¢B\u0007å\u0080") + $"{item}" + _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("«", "[ëVç\u0090õÎþ\u0008}a¥"), Array.Empty<object>()), 1514);
		}
		if (is_changes)
		{
			// Runs once per call, after all loops, rather than after each item.
			_x_x_xxxx__x__xxx_x_xx_x();
		}
		await __x__x_xxx__x__x_x_x_x_x(brain._x___x_xx___x_x__xx___x_);
	}

	/// <summary>
	/// Returns true only after a non-empty index has been copied and the follow-up call has run.
	/// Every failure is logged and reported as false, never thrown.
	/// </summary>
	private async Task<bool> CopyIndexToBackupAsync(string? indexPath)
	{
		try
		{
			// A null path makes Directory.Exists return false, so it takes this branch.
			if (!Directory.Exists(indexPath))
			{
				____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(Messages._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("ÊäïËÙ\u0092Ë¥´ºº®\u008A\u0084\u0096Øiijpd\u0003LCWRf/58\t\u001C\0Y^ÑäöºÃÉÌÝÈ´ë¶°\u0092\u0082\u008D\u0081\u0093vr2}OB]\u0015R,>q='\u000F\u001E\0U", "8ÊÐ»"), Array.Empty<object>()), 2913);
				return false;
			}
			// A file with this name inside the index folder blocks the backup.
			if (File.Exists(Path.Combine(indexPath, _xx__x_x_x_x____x_xx_._x_xxxx____x_xx_xx_xxxx_)))
			{
				____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(Messages._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("¿p{\u007Fe>WI@N.:&8:D\u0002\u001C\u001Dåÿ®óîÌÇ\u0091ÚÞ¥¦¡«ÌÉ¤\u009F\u009B&ouxI\\@\u0017Z,>69\u0015\u0007\u001D\u000F]çäüíÁÎÀÆ\u009C¢¤ñ±±\u0085\u0082\u0099\u008Booe}?DLWP79p>0\u0001\u0005\u0010\u001Bõçý¶ûÍÇ×\u0097", "\u000Bpø\u0086©N»ï\u001D"), Array.Empty<object>()), 2919);
				return false;
			}
			Lucene.Net.Store.FSDirectory directory = Lucene.Net.Store.FSDirectory.Open(indexPath);
			try
			{
				// DirectoryReader.Open throws when the folder holds no index commit; that ends in
				// the catch below and returns false.
				Lucene.Net.Index.DirectoryReader directoryReader = DirectoryReader.Open(directory);
				try
				{
					if (directoryReader == null)
					{
						____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(Messages._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("", "Ý1æÖDm\u0084\u0014é°Mí"), Array.Empty<object>()), 2926);
						return false;
					}
					// NumDocs counts only live documents, so an index whose documents are all
					// deleted is not backed up.
					if (directoryReader.NumDocs == 0)
					{
						____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(Messages._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("Òì×ÃÁ\u009A³\u00AD¼¢²\u0096\u0082\u009C\u009E!aarx\\\u000BTK/*n7=\0\u0001\u0004\u0008Q¦Ùüþ\u0082ËÑÔÕ°¼ó¾\u0088\u009A\u008A\u0095\u0089j~j:H[\u000FSP4?+w", "Üáy_XQ\u0087c2"), Array.Empty<object>()), 2931);
						return false;
					}
					// The old backup is deleted before copying starts, so a failure later leaves a
					// partial backup and a false result.
					if (Directory.Exists(_x__xx_xxx___xx_xxx_____))
					{
						Directory.Delete(_x__xx_xxx___xx_xxx_____, recursive: true);
					}
					Directory.CreateDirectory(_x__xx_xxx___xx_xxx_____);
					// Only top-level files are copied; subfolders of the index are ignored.
					string[] files = Directory.GetFiles(indexPath);
					foreach (string text in files)
					{
						// One file name is skipped, compared case-insensitively.
						if (!string.Equals(Path.GetFileName(text), _xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("DH(<*x1\u000B\u0008\u0019", "\u00ea\u00a4\u001e\u0085\u00ca\u00b7"), StringComparison.InvariantCultureIgnoreCase))
						{
							// No overwrite flag is needed because the target folder was just
							// created empty.
							File.Copy(text, Path.Combine(_x__xx_xxx___xx_xxx_____, Path.GetFileName(text)));
						}
					}
				}
				finally
				{
					((IDisposable)directoryReader)?.Dispose();
				}
			}
			finally
			{
				((IDisposable)directory)?.Dispose();
			}
			// Runs only after the reader and directory are disposed and every copy has succeeded.
			_x__x_xx_xx_xxx_x_x__x_x(__xx____xx__x____xx_xxxx);
			return true;
		}
		catch (Exception ex)
		{
			// Any exception, including those from Lucene or file copying, is logged with its full
			// text and turned into false.
			____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(Messages._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx__x_x_x_x____x_xx_._xx_xx__x_____x___xxx_x("JdoKY\u0012K%4::.\n\u0004\u0016X\u0016èéñã\u0082ÏÂØÓå®²¹\u008A\u009D\u009FØÝ@tp\u007FQ\\FYS~k", "") + $"{ex}", Array.Empty<object>()), 2962);
			return false;
		}
	}
}
