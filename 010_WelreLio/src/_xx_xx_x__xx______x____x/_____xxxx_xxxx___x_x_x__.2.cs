/*
 * Gives an existing brain a new random id and moves its data to that id, as one step of a partial
 * class. The main method runs in a fixed order: it checks the brain's state and resolves the
 * client, probes that the brain folder can be renamed, and backs up and rewrites the database. It
 * then rewrites and renames each thought folder and its attachments through one id mapper, updates
 * the client-side records and reloads the brain under the new id. Progress goes out through the
 * callback in rising steps from 1 to 100. Two small helpers sit beside it: one clears a shared
 * collection and one probes whether the folder can be renamed.
 */
namespace WelreLio._xx_xx_x__xx______x____x
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Linq;
	public partial class _____xxxx_xxxx___x_x_x__
	{
		/// <summary>
		/// Returns an error response at the first failing stage and a success response with null
		/// data at the end; the caller's reportProgress is invoked synchronously at fixed
		/// checkpoints.
		/// </summary>
		public WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse _x__xx_____xx_xx___xxx_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x______x_x__xx_xxx__ brain, Action<System.Int32> reportProgress)
		{
			// Only a brain whose state equals ConfigurationSync may be re-identified; any other
			// state returns at once with no changes made.
			if (brain.__xx_xxxxx__xx____x_____ != WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._____xxx_xx_xx__xxx_x__x.ConfigurationSync)
			{
				return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>.CreateErrorResponse(new System.String[]{_____xx_x_xx____x_xxxxx_});
			}
			WelreLio._xx_xx_x__xx______x____x._xxxx_____x_x_xxx__x__xx.__x_x__xxxx_xx_x__xxxx clientBrain = __x__x___x_x___x_xxx_(brain.__x_xx_x__xx__xxxxxx___x);
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.____xx_xxxx___x_x___x_x lookupResult = clientBrain._x__x_____x__xxx___x__xx(brain.__xxx_xxxx_x_x_xxxxxxxx);
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.INativeCoreUtilities nativeUtilities = ___x_x_x_xxxx__xxx_x_xx_.____x____x_x___xxx___x<WelreLio._xxxx__x__xxx_xx_xx_x_x_.INativeCoreUtilities>();
			// The lookup result is cast to LogicResponse so that Succeeded() can be called; an
			// unknown brain stops here, before any status or file changes.
			if (! ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.____xx_xxxx___x_x___x_x>)lookupResult).Succeeded())
			{
				return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>.CreateErrorResponse(new System.String[]{__x_x_xxx_______xxxx__x_});
			}
			reportProgress(1);
			// The brain is marked Waiting before any file is touched; the folder-probe and
			// database failure paths below set it back to Completed before returning.
			______xx____xxxx_x_xx_xx(brain, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xxx_x__xxxxx__x_x_x.Waiting);
			WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x__xx_x___xxxx_xxx_._x___x_xxxx___x_xxxxx_();
			// The old id is kept because the database, the id mapper and the client connection
			// each need both ids to translate references.
			Guid oldBrainId = brain.__xxx_xxxx_x_x_xxxxxxxx;
			Guid newBrainId = Guid.NewGuid();
			__xxx__x_xx___x___xx___._xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x__xx_x_x_xxx__x___("ÃïïûûÊÄÖ\u0098ý´¬½µÂ®¥¾º&kftO\tK\u0007Ce8<z\u001AY\u0012", ""), new System.Object[]{oldBrainId, newBrainId}), 1180);
			// A true result means the brain folder could not be renamed, for example because
			// something holds it open, so the method stops before copying or rewriting anything.
			if (__xx_x___xx__xxx_____x_(brain))
			{
				______xx____xxxx_x_xx_xx(brain, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xxx_x__xxxxx__x_x_x.Completed);
				WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x__xx_x___xxxx_xxx_._x___x_xxxx___x_xxxxx_();
				return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>.CreateErrorResponse(new System.String[]{____xxxx_x_xxxxxx____x});
			}
			String brainFolder = ___x__xxxx___xx_xxx__x__._xxx___x___xxxxxxx_xxxxx(brain);
			reportProgress(5);
			String databasePath = Path.Combine(brainFolder, WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x._x___x__xxxxx_x_x_______.____x_x___xx__xxx__x_xx_);
			// File.Copy without overwrite throws when the destination exists, so any earlier
			// backup is deleted first; the copy is the restore point for the database step.
			String backupPath = databasePath + _x_x__xx_x_x_xxx__x___("}8\0\u0003", "\u0080×Í-M");
			if (File.Exists(backupPath))
			{
				File.Delete(backupPath);
			}
			File.Copy(databasePath, backupPath);
			reportProgress(15);
			try
			{
				// The connection is disposed by the using block before any later step, so the
				// database file is not held open while thought folders are renamed.
				using (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____.__xx_xxxxxx__xx_x_x____ connection = __x__xx__xxxx__xx_x_x__x._x_x_x_x____xx_x______(brain))
				{
					connection.__x__xx_xx_xx__x__x_xx_x(newBrainId);
					connection._xx____x_xxxxx__x_x__xxx();
				}
			}
			catch (System.Exception ex)
			{
				// On a database failure the current file is moved aside under a suffix, after
				// removing a leftover file there, and the backup copy is moved back into the
				// database path.
				__xxx__x_xx___x___xx___._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x__xx_x_x_xxx__x___("=ãàüòú\u0085ØÜ\u009A¢\u00A0®¸º\u0081Ë\u0090\u008B`aa6zQBV\u0019mg!98C\u000E\u0010\u000C\u001Eäìçþ\u0082ÞÙÛÒå®¶ú\u0093\u008D\u009C\u0082\u0092wiw4\u0001mWUX4?;6\u000E]N\u000ELþ", "\u0017ø~ì\u0008Ñ%òL¿"), new System.Object[]{ex}), 1214);
				if (File.Exists(databasePath + _x_x__xx_x_x_xxx__x___("Ã\u0092\u009Ajft|", "\u0019N£â Üý\u0010f\u001BôÁN\nMR\u009D")))
				{
					File.Delete(databasePath + _x_x__xx_x_x_xxx__x___("¶ùÇÄØÞ¦", ""));
				}
				File.Move(databasePath, databasePath + _x_x__xx_x_x_xxx__x___("\u009BÚ¢£½½»", "s¬n'\u000CÝW÷¶Ç"));
				File.Move(backupPath, databasePath);
				______xx____xxxx_x_xx_xx(brain, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xxx_x__xxxxx__x_x_x.Completed);
				WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x__xx_x___xxxx_xxx_._x___x_xxxx___x_xxxxx_();
				return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>.CreateErrorResponse(new System.String[]{__x_x_xxx_______xxxx__x_});
			}
			reportProgress(25);
			try
			{
				// One mapper built from the old and new ids is passed to every file rewrite and
				// used for every folder and attachment rename in the loop.
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x___xx____xxxx_x___x_x idMapper = new WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x___xx____xxxx_x___x_x(oldBrainId, newBrainId);
				String[] thoughtFolders = Directory.GetDirectories(brainFolder);
				System.Int32 folderCount = thoughtFolders.Count<System.String>();
				System.Int32 processedCount = 0;
				foreach (String thoughtFolder in thoughtFolders)
				{
					Guid thoughtId = Guid.Empty;
					// Only subfolders whose name parses as a non-empty GUID in the given format
					// are converted; other folders are skipped but still counted toward progress.
					if (Guid.TryParseExact(Path.GetFileName(thoughtFolder), _x_x__xx_x_x_xxx__x___("Ñ", ""), out thoughtId) && thoughtId != Guid.Empty)
					{
						// Two data files under the same subfolder are rewritten, each located by
						// the file name that belongs to its format and passed that same format
						// value.
						WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x____x_x___xx_x_xx__xx.___x_xxxx__xx___xxxxx__x(oldBrainId, newBrainId, idMapper, Path.Combine(thoughtFolder, ___x__x________x_____xxx, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x_x___x__x___x__x_xx.LastWriteTimeHighPrecision)), WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x_x___x__x___x__x_xx.LastWriteTimeHighPrecision);
						WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x____x_x___xx_x_xx__xx.___x_xxxx__xx___xxxxx__x(oldBrainId, newBrainId, idMapper, Path.Combine(thoughtFolder, ___x__x________x_____xxx, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x_x___x__x___x__x_xx.Version4)), WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x_x___x__x___x__x_xx.Version4);
						String attachmentsFolder;
						// Every file in the thought folder matching the search pattern is
						// rewritten with the Version4 format.
						foreach (String file in Directory.GetFiles(thoughtFolder, _x_x__xx_x_x_xxx__x___("}p\u0008\u0008", "")))
						{
							WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x____x_x___xx_x_xx__xx.___x_xxxx__xx___xxxxx__x(oldBrainId, newBrainId, idMapper, file, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x_x___x__x___x__x_xx.Version4);
						}
						attachmentsFolder = Path.Combine(thoughtFolder, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.___xxx_x__xxx_x_xx__xxxx, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._xx_xxx___xx_xxxxx_);
						if (Directory.Exists(attachmentsFolder))
						{
							foreach (String attachmentFile in Directory.GetFiles(attachmentsFolder))
							{
								Guid attachmentId;
								// An attachment whose file name without extension is a GUID is
								// renamed to its mapped id and keeps its extension; other
								// attachment files are left as they are.
								if (File.Exists(attachmentFile) && Guid.TryParse(Path.GetFileNameWithoutExtension(attachmentFile), out attachmentId))
								{
									Guid newAttachmentId = idMapper._x_x_xxx_x_xxx_xx_xx_xxx(attachmentId);
									String newAttachmentPath = Path.Combine(Path.GetDirectoryName(attachmentFile), newAttachmentId.ToString() + Path.GetExtension(attachmentFile));
									File.Move(attachmentFile, newAttachmentPath);
								}
							}
						}
						// The native utility is called on the folder while it still has its old
						// name, just before it is moved.
						nativeUtilities._x__xxxx___x__x_xxxx____(thoughtFolder, false);
						// The folder is renamed last, so every path built from thoughtFolder above
						// still points at existing files.
						Directory.Move(thoughtFolder, Path.Combine(brainFolder, idMapper._x_x_xxx_x_xxx_xx_xx_xxx(thoughtId).ToString()));
					}
					processedCount++;
					// Progress spans 25 to 95 across the folders; with 4 folders, after the second
					// one it is 25 + (2 / 4 × 70) = 60. With no folders the loop body never runs,
					// so there is no division by zero.
					reportProgress(25 + (System.Int32)((System.Single)processedCount / (System.Single)folderCount * 70f));
				}
			}
			catch (System.Exception ex)
			{
				__xxx__x_xx___x___xx___._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x__xx_x_x_xxx__x___("cMZV$,o\"2D\u0006\u0013\u0012å§ïµÿËËßßÚæ¤ºû\u0096\u0081\u0095×\u008Anba|J]\u0010QQ)(6(OH*\u000E\u001EáûæðÏÉ\u0094\u0095Çó·", ""), new System.Object[]{ex}), 1271);
				return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>.CreateErrorResponse(new System.String[]{__x_x_xxx_______xxxx__x_});
			}
			reportProgress(95);
			try
			{
				// The client-side store is updated only after all files carry the new id; a
				// failure here returns an error.
				using (WelreLio._xx_xx_x__xx______x____x._xx___x_xxx___x__xxx___x.__x___xxx____x__xx_____ clientConnection = _xxx__xxx_xx_x___x__xx_x.______xxx_xxx_xx_xxx__x())
				{
					clientConnection._x____x______x___x_x_x_(oldBrainId, newBrainId);
					clientConnection._x_xx_x____xx_x___xxx();
				}
			}
			catch (System.Exception ex)
			{
				__xxx__x_xx___x___xx___._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x__xx_x_x_xxx__x___("CmzvDL\u000FBRd(:8\u000E\0\u000BU\u001Eñëøö¿ÁØÝßâ\u00A0¾÷³\u0080\u0098\u0092Úfhdv|D_V\u0014a\r758\u0014\u001F\u001B\u0016î½®î¬Þ", "\u008A¯À\nÚIK\u0018¨¿"), new System.Object[]{ex}), 1285);
				return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>.CreateErrorResponse(new System.String[]{__x_x_xxx_______xxxx__x_});
			}
			____x_x__x_____xxx____();
			// The client brain is pointed at the new id, and the lookup that follows must succeed
			// for the method to report success.
			clientBrain._xx_x__xx_x___xxx__xx__x(newBrainId);
			reportProgress(100);
			if (!((WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.____xx_xxxx___x_x___x_x>)clientBrain._x__x_____x__xxx___x__xx(newBrainId)).Succeeded())
			{
				return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse>.CreateErrorResponse(new System.String[]{__x_x_xxx_______xxxx__x_});
			}
			// The Completed status is recorded against the new id, together with the same property
			// of the original brain used for the client lookup.
			______xx____xxxx_x_xx_xx(newBrainId, brain.__x_xx_x__xx__xxxxxx___x, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xxx_x__xxxxx__x_x_x.Completed);
			WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x__xx_x___xxxx_xxx_._x___x_xxxx___x_xxxxx_();
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse.CreateSuccessWithData((System.Collections.Hashtable)null);
		}

		public void _______x____xxx__xx___x()
		{
			// Clearing under the shared lock object keeps other code that takes the same lock from
			// seeing the collection while it is being cleared.
			lock (_xxx_x___________xxx_xx)
			{
				__xxxx_x_xx__x__xxxx_x.Clear();
			}
		}

		/// <summary>
		/// Tests whether the brain folder can be renamed by moving it to a suffixed name and back;
		/// returns true when the first move fails and false when both moves succeed.
		/// </summary>
		private System.Boolean __xx_x___xx__xxx_____x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x______x_x__xx_xxx__ brain)
		{
			String folder = ___x__xxxx___xx_xxx__x__._xxx___x___xxxxxxx_xxxxx(brain);
			String tempFolder = folder + _x_x__xx_x_x_xxx__x___("[\u0010", "\u00A0·ÕH");
			try
			{
				Directory.Move(folder, tempFolder);
			}
			catch (System.Exception)
			{
				// The first move failed, so the folder is still at its original path and the
				// caller can stop without cleanup.
				return true;
			}
			try
			{
				Directory.Move(tempFolder, folder);
			}
			catch (System.Exception)
			{
				__xxx__x_xx___x___xx___._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x__xx_x_x_xxx__x___("HtuOOU\u0018K)m&>\u000C\u0008\u001D\u0012^çþòóÏ\u0088ÉÙÑ\u00A0®\u00A0ù\u009B×\u0093Õ\u009Eehy9TH\u000EZN*-86>\nM\u0012\u0014îíõå¾ËÍÞß", "Â\"°xÈ¬\u0016§\u0016"), new System.Object[]{tempFolder}), 1328);
				// The folder was renamed but could not be moved back, so it stays at the temporary
				// name; the call at the top of the main method is not inside a try, so this
				// exception ends that method.
				throw new System.Exception(__x_x_xxx_______xxxx__x_);
			}
			return false;
		}
	}
}
