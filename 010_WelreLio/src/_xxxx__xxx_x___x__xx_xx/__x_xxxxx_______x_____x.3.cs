/*
 * Gives a copied database a new brain identity by rewriting it on disk and then in the stored
 * records, and adds small per-brain read/write helpers. The copy routine first checks the database
 * state and validates the brain, then marks it as in backup preparation and publishes a bus
 * message. Next it backs up the meta file and writes the new id into it, renames per-item folders,
 * table files and attachments through one id mapper, and updates the client connection. Each stage
 * reports progress from 1 to 100, and failures return an error result. The setting and entry
 * helpers each open their own client connection and commit after every write.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace WelreLio._xxxx__xxx_x___x__xx_xx
{
	public partial class __x_xxxxx_______x_____x : IClientLogic
	{
	    /// <summary>
	    /// Every literal string in this file passes through here; it forwards text and key
	    /// unchanged to EncodedStringTable.Decode and returns its result.
	    /// </summary>
	    private static string __x___x__xx__x____xx_xxx(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Precondition: the database must be in the ClientCopyDatabasePrepartion state, or nothing
		/// is touched. The order matters: the meta file is backed up before it is edited, folders
		/// are renamed only after the meta file holds the new id, and the client records are
		/// updated last. The result is an error result or a success result built from a null
		/// Hashtable.
		/// </summary>
		public WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _____xxx_x_xxxxxx_x__x(WelreLio._x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_ databaseInfo, Action<int> reportProgress)
		{
			if (databaseInfo._xxx__xx___x__xxxx_x != WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_xxx__xxx_xxx__xxxxxx_.ClientCopyDatabasePrepartion)
			{
				return WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx.CreateError(new string[] { __x__x__xx_x_x_x__xxxxx_ });
			}
			WelreLio._xxxx__xxx_x___x__xx_xx.__xxxxx_x_x_x__x____xxxx.___x_x_xxx__x_xxx___xx__ database = __xx____xxx_x__xxxx_xx_x(databaseInfo._x_x_x____xxx___xx__x__x);
			// The same validation call is run again on the new id near the end, so the copy is
			// checked both before and after the id change.
			WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxxxx_x_xx_x_xx__xx_ brainResult = database.___xxxx_x___x_____xxx_x(databaseInfo._x__x__xxxxxxxxxx_x);
			WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities nativeCoreUtilities = _____xx_x__xxxx_xx__xx_._x_xx_x_x_x_____xx______<WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities>();
			if (!brainResult.Succeeded())
			{
				return WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx.CreateError(new string[] { _______x___x_x_x________ });
			}
			reportProgress.Invoke(1);
			// State and bus messages are set here so other listeners see the database as busy.
			// Every early return after this point either resets to Ready or leaves the state as it
			// is.
			_x_x__xxx______xxx__xx__(databaseInfo, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_xxxx__xxx___x_xxx_x_.BackupPerpartion);
			WelreLio._x_xxx__xx_xxx___.__xx__xxx__xxxxxxxxxxxx_._x_xx_xxxx___x_____xx__(new WelreLio._x_xxx__xx_xxx___.BusMessageEventArgs(databaseInfo._x_x_x____xxx___xx__x__x, databaseInfo._x__x__xxxxxxxxxx_x, false));
			Guid oldBrainId = databaseInfo._x__x__xxxxxxxxxx_x;
			// The new id is generated once, and everything below (meta file, id mapper, client
			// records, final validation) uses this same value.
			Guid newBrainId = Guid.NewGuid();
			____x__x______x_xxx_xxxx.__xx_x_x_x_xx_xx____x__(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__x___x__xx__x____xx_xxx("o[[//&8:D)\0\u0018éé®ÒÉêî\u0091ÞÍ©\u00A0ô\u00A0Ò\u0094Ð\u0083\u0091&v%f", "T(\u009E\u0011"), new object[2] { oldBrainId, newBrainId }), 1296);
			// This probe renames the brain folder away and back. If the folder cannot be moved,
			// the state is put back to Ready before returning an error, so the database is not
			// left marked busy.
			if (IsBrainFolderLocked(databaseInfo))
			{
				_x_x__xxx______xxx__xx__(databaseInfo, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_xxxx__xxx___x_xxx_x_.Ready);
				WelreLio._x_xxx__xx_xxx___.__xx__xxx__xxxxxxxxxxxx_._x_xx_xxxx___x_____xx__(new WelreLio._x_xxx__xx_xxx___.BusMessageEventArgs(databaseInfo._x_x_x____xxx___xx__x__x, databaseInfo._x__x__xxxxxxxxxx_x, false));
				return WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx.CreateError(new string[] { _xxx____xx_x____xxx_x_ });
			}
			string brainsFolder = ____x___xx____xxx__xx__._xx__x___xx_x_xx_xxx_x__(databaseInfo);
			reportProgress.Invoke(5);
			string metaFilePath = Path.Combine(brainsFolder, WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.__xxxx_x______xx_xx____x.__x_xx_xxx_xxx____x_xx__);
			string backupFilePath = metaFilePath + __x___x__xx__x____xx_xxx("\u0081ÔÜ¯", "§÷S¼\u0006Ô76");
			// File.Copy without overwrite throws when the target exists, so any stale backup is
			// deleted first.
			if (File.Exists(backupFilePath))
			{
				File.Delete(backupFilePath);
			}
			File.Copy(metaFilePath, backupFilePath);
			reportProgress.Invoke(15);
			try
			{
				// The connection is opened with databaseInfo, which still holds the old id. The
				// first call writes newBrainId, and the second call follows it inside the same
				// using block before disposal.
				using (WelreLio._x_xxx__xx_xxx___.CoreStorage.______x___xx_xxx_xxxx connection = __xx_xxxx______xxxxx____._xxx_x___x_xxxxxxx_____(databaseInfo))
				{
					connection._x__x_xxxx_x______x_xx__(newBrainId);
					connection._xxx_xxxxx_x_xx____xx__x();
				}
			}
			catch (Exception ex)
			{
				____x__x______x_xxx_xxxx._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__x___x__xx__x____xx_xxx("^~OAQ_b=?w=\r\r\u001D\u001Dä¨íäüÍÅ\u0092Þµ®ªõñÃ\u0085\u009D\u009C coa}AKB]\u001F1$87B\u000B\u0015W\u000CàÿçõÓÍË\u0098\u009D\u0081³±¼\u0090\u0093\u0087\u009A\u0092>+i)]", "îyú´0¡\nMô"), new object[1] { ex }), 1330);
				// This restore path moves the edited meta file aside under a suffixed name and
				// moves the backup back to metaFilePath. It then returns the state to Ready, so a
				// failed meta update leaves the original file in place.
				if (File.Exists(metaFilePath + __x___x__xx__x____xx_xxx("$wyvJHP", "®Å\u0005\u0090")))
				{
					File.Delete(metaFilePath + __x___x__xx__x____xx_xxx("\u000EAO\\P&.", ""));
				}
				File.Move(metaFilePath, metaFilePath + __x___x__xx__x____xx_xxx("j-30\u000C\u0002\n", ""));
				File.Move(backupFilePath, metaFilePath);
				_x_x__xxx______xxx__xx__(databaseInfo, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_xxxx__xxx___x_xxx_x_.Ready);
				WelreLio._x_xxx__xx_xxx___.__xx__xxx__xxxxxxxxxxxx_._x_xx_xxxx___x_____xx__(new WelreLio._x_xxx__xx_xxx___.BusMessageEventArgs(databaseInfo._x_x_x____xxx___xx__x__x, databaseInfo._x__x__xxxxxxxxxx_x, false));
				return WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx.CreateError(new string[] { _______x___x_x_x________ });
			}
			reportProgress.Invoke(25);
			try
			{
				// A single mapper is shared by the table rewrites, the attachment renames and the
				// folder renames. Every occurrence of an id is therefore translated the same way.
				WelreLio._x_xxx__xx_xxx___._____xxx__x_xxxxxx____x idMapper = new WelreLio._x_xxx__xx_xxx___._____xxx__x_xxxxxx____x(oldBrainId, newBrainId);
				// The directory list is read once before any renaming, so folders moved to their
				// new names inside the loop are not enumerated again.
				string[] directories = Directory.GetDirectories(brainsFolder);
				int total = directories.Count();
				int processed = 0;
				foreach (string folder in directories)
				{
					Guid folderId = Guid.Empty;
					// Only folders whose name parses as a non-empty Guid in the decoded format are
					// rewritten. Other folders are skipped but still count toward progress.
					if (Guid.TryParseExact(Path.GetFileName(folder), __x___x__xx__x____xx_xxx("ñ", ""), out folderId) && folderId != Guid.Empty)
					{
						WelreLio._x_xxx__xx_xxx___.__x_x_xxxx__xx_xx_._xx__xxxxx_x__x_xx_xx_x(oldBrainId, newBrainId, idMapper, Path.Combine(folder, __x__xx_x____xxxxx____x, WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxx__x_xxxxx_x_____xx(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.aTable1)), WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.aTable1);
						WelreLio._x_xxx__xx_xxx___.__x_x_xxxx__xx_xx_._xx__xxxxx_x__x_xx_xx_x(oldBrainId, newBrainId, idMapper, Path.Combine(folder, __x__xx_x____xxxxx____x, WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxx__x_xxxxx_x_____xx(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.aTableF)), WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.aTableF);
						string[] files = Directory.GetFiles(folder, __x___x__xx__x____xx_xxx("\u001E\u0015/-", ""));
						foreach (string file in files)
						{
							WelreLio._x_xxx__xx_xxx___.__x_x_xxxx__xx_xx_._xx__xxxxx_x__x_xx_xx_x(oldBrainId, newBrainId, idMapper, file, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_____xxx_xxx_x_x___.aTableF);
						}
						string attachmentsFolder = Path.Combine(folder, WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxxx_xxx___xxxx__xx_x, WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._x_x_xx_xx_xx__x___xxxx_);
						if (Directory.Exists(attachmentsFolder))
						{
							string[] attachmentFiles = Directory.GetFiles(attachmentsFolder);
							foreach (string attachmentFile in attachmentFiles)
							{
								// Attachment files are renamed only when their name without
								// extension parses as a Guid. For example, a file named with some
								// attachment id plus ".png" becomes the mapped id plus ".png", in
								// the same directory.
								if (!File.Exists(attachmentFile) || !Guid.TryParse(Path.GetFileNameWithoutExtension(attachmentFile), out var attachmentId))
								{
									continue;
								}
								Guid newAttachmentId = idMapper.__x_x__x_xxx_xxx__x_x__(attachmentId);
								string newAttachmentPath = Path.Combine(Path.GetDirectoryName(attachmentFile), newAttachmentId.ToString() + Path.GetExtension(attachmentFile));
								File.Move(attachmentFile, newAttachmentPath);
							}
						}
						// The native utility call on the folder runs before Directory.Move, while
						// the folder still has its old path.
						nativeCoreUtilities.__x___x__x__x____xxx_xx(folder, false);
						// The folder takes the mapped form of its own Guid as its new name, under
						// the same brains folder.
						Directory.Move(folder, Path.Combine(brainsFolder, idMapper.__x_x__x_xxx_xxx__x_x__(folderId).ToString()));
					}
					processed++;
					// Progress for this stage runs from 25 to 95. For example, 4 of 10 folders
					// done gives 25 + (int)(0.4 × 70) = 53. An empty brains folder skips the loop,
					// so total is never divided by.
					reportProgress.Invoke(25 + (int)((float)processed / (float)total * 70f));
				}
			}
			catch (Exception ex2)
			{
				____x__x______x_xxx_xxxx._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__x___x__xx__x____xx_xxx("ØÄÅßß¥è»¹ý\u0089\u008A\u0099\u009C!i/uuEEU\\`. u(\u000B\u000FQ\u000C\u0017éøóóÖ\u0089ÖØÒ¡©¡ôÁ\u00AD\u0097\u0095\u0098uxzuO\u0012\u000FM\r9", ""), new object[1] { ex2 }), 1387);
				return WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx.CreateError(new string[] { _______x___x_x_x________ });
			}
			reportProgress.Invoke(95);
			try
			{
				// The client connection is updated from old id to new id only after all files have
				// been rewritten, and the change is committed before the using block ends.
				using (WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._x____x_____xx__x_xxxx clientConnection = ___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
				{
					clientConnection._x__x__xx_xx_x__x____xx_(oldBrainId, newBrainId);
					clientConnection.__xxxx_xx_____xx__x__x();
				}
			}
			catch (Exception ex3)
			{
				____x__x______x_xxx_xxxx._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__x___x__xx__x____xx_xxx("", "\u000F@\u000BBýé\u000FJHºÄÂ"), new object[1] { ex3 }), 1401);
				return WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx.CreateError(new string[] { _______x___x_x_x________ });
			}
			___xx__xx_xxx_xx_xx__x_x();
			database.__xxxxx__x_xx_x_xx_xx_(newBrainId);
			reportProgress.Invoke(100);
			if (!database.___xxxx_x___x_____xxx_x(newBrainId).Succeeded())
			{
				return WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx.CreateError(new string[] { _______x___x_x_x________ });
			}
			// The Ready state is set for newBrainId with the original second field of
			// databaseInfo, so the finished copy is marked ready under its new id.
			_x_x__xxx______xxx__xx__(newBrainId, databaseInfo._x_x_x____xxx___xx__x__x, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_xxxx__xxx___x_xxx_x_.Ready);
			WelreLio._x_xxx__xx_xxx___.__xx__xxx__xxxxxxxxxxxx_._x_xx_xxxx___x_____xx__(new WelreLio._x_xxx__xx_xxx___.BusMessageEventArgs(databaseInfo._x_x_x____xxx___xx__x__x, databaseInfo._x__x__xxxxxxxxxx_x, false));
			return WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx.___xx_x___xx______xx__((Hashtable)null);
		}

		/// <summary>
		/// Builds a per-brain key by joining a decoded prefix to a helper's value for brainId. The
		/// integer reader and writer below both use this key, so they address the same setting.
		/// </summary>
		private string BuildSettingKey(Guid brainId)
		{
			return __x___x__xx__x____xx_xxx("", "") + WelreLio._x_x_xxx__xx__x_xxx_x___._x_x_x_x_xxxxxxx__xxx___._x__xx__xx__xx_xx_xxx_x(brainId);
		}

		/// <summary>
		/// Returns 0 when the setting is missing, empty or not an integer. For example, "12" gives
		/// 12 and "abc" gives 0.
		/// </summary>
		public int _x_____x__xx___xxxx__x_x(Guid brainId)
		{
			using (WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._x____x_____xx__x_xxxx connection = ___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				string text = connection.____x__x_xxxxx_xxx_xxxxx(BuildSettingKey(brainId));
				if (string.IsNullOrEmpty(text))
				{
					return 0;
				}
				if (int.TryParse(text, out var result))
				{
					return result;
				}
				return 0;
			}
		}

		/// <summary>
		/// Stores the integer as its default ToString text, which the reader above parses back with
		/// int.TryParse, and commits at once.
		/// </summary>
		public void ___xxxx_xxx___x__x_xxxx_(Guid brainId, int value)
		{
			using (WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._x____x_____xx__x_xxxx connection = ___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				connection._xxx_xx_xxx_x____x_x__x(BuildSettingKey(brainId), value.ToString());
				connection.__xxxx_xx_____xx__x__x();
			}
		}

		/// <summary>
		/// Looks up the entry with a null related id and without creating one. DateTime.MinValue is
		/// returned when no entry comes back.
		/// </summary>
		public DateTime __x__xx___x_x_xxx__x_(Guid brainId)
		{
			using (WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._x____x_____xx__x_xxxx connection = ___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				return _x_xx_x_xx_xx__xx_x_x_x_(connection, brainId, null, false)?._xxx_x_xx__xx_x__x__x_x_ ?? DateTime.MinValue;
			}
		}

		/// <summary>
		/// Fetches the entry with creation allowed, sets the time, saves the entry through the
		/// generic call and commits. The string writer below follows the same pattern on another
		/// field of the same entry.
		/// </summary>
		public void _x_xxx__xx_x__xxx_xxxx_(Guid brainId, Guid relatedId, DateTime time)
		{
			using (WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._x____x_____xx__x_xxxx connection = ___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xx_x_xx_____xx__x__x_x entry = _x_xx_x_xx_xx__xx_x_x_x_(connection, brainId, relatedId, true);
				entry._xxx_x_xx__xx_x__x__x_x_ = time;
				connection.__xxxxxx___x__xx_xx__x_<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xx_x_xx_____xx__x__x_x>(entry);
				connection.__xxxx_xx_____xx__x__x();
			}
		}

		/// <summary>
		/// Read-only lookup like the time reader; an empty string is returned when no entry comes
		/// back.
		/// </summary>
		public string _xxxxx_xxxx___xx_xxx__x(Guid brainId)
		{
			using (WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._x____x_____xx__x_xxxx connection = ___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				return _x_xx_x_xx_xx__xx_x_x_x_(connection, brainId, null, false)?._x_xxxx_x_xxxxx_x_xxxx_ ?? "";
			}
		}

		/// <summary>
		/// Same get-or-create, save and commit sequence as the time writer, but it sets the string
		/// field instead.
		/// </summary>
		public void __x__x_x_xxx_xxxx_xxx__(Guid brainId, Guid relatedId, string value)
		{
			using (WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____._x____x_____xx__x_xxxx connection = ___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xx_x_xx_____xx__x__x_x entry = _x_xx_x_xx_xx__xx_x_x_x_(connection, brainId, relatedId, true);
				entry._x_xxxx_x_xxxxx_x_xxxx_ = value;
				connection.__xxxxxx___x__xx_xx__x_<WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx._xx_x_xx_____xx__x__x_x>(entry);
				connection.__xxxx_xx_____xx__x__x();
			}
		}

		/// <summary>
		/// The collection is cleared while holding the lock object, so the clear cannot interleave
		/// with other code that locks the same object.
		/// </summary>
		public void ___x__x_xx_x_x__xxxxx()
		{
			lock (___x_x__xx_xxx____xx)
			{
				_x_xxx_xxx___x__x_xx_xx_.Clear();
			}
		}

		/// <summary>
		/// Treats the brain folder as locked when it cannot be renamed: any exception from the
		/// first move returns true. If the move succeeds but moving it back fails, the folder is
		/// stranded under the temporary name, so the temporary path is logged and an exception is
		/// thrown instead of returning. False means both moves succeeded and the folder is back at
		/// its original path.
		/// </summary>
		private bool IsBrainFolderLocked(WelreLio._x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_ databaseInfo)
		{
			string folder = ____x___xx____xxx__xx__._xx__x___xx_x_xx_xxx_x__(databaseInfo);
			string tempFolder = folder + __x___x__xx__x____xx_xxx("Ôl", "");
			try
			{
				Directory.Move(folder, tempFolder);
			}
			catch (Exception)
			{
				return true;
			}
			try
			{
				Directory.Move(tempFolder, folder);
			}
			catch (Exception)
			{
				____x__x______x_xxx_xxxx._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__x___x__xx__x____xx_xxx("", "±ÞïÅ\u001C\t±>"), new object[1] { tempFolder }), 1515);
				throw new Exception(_______x___x_x_x________);
			}
			return false;
		}
	}
}
