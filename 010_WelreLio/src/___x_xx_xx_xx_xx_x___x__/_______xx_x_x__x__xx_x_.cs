/*
 * Gives a local brain a freshly generated Guid and carries every on-disk reference to the old id
 * over to the new one, and also stores per-brain settings and per-user records in the client
 * database. The main method marks the brain Busy and checks that its folder can be renamed. It
 * backs up the brain database and then rewrites its id. Next it renames and rewrites each
 * Guid-named subfolder through a shared old-to-new id map, then updates the client database and
 * reloads the cache under the new id. The progress callback receives 1, 5, 15, 25, 25–95 during
 * the folder loop, 95 and 100. The settings helpers each open and dispose their own client
 * database connection.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__;
using WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______x_xx__x_x;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
	public partial class _______xx_x_x__x__xx_x_ : IClientLogic
	{
		/// <summary>
		/// Progress numbers are percentages; failures return a failure result carrying one of
		/// several fixed values, and success returns a result built from a null Hashtable.
		/// </summary>
		public _x_x______x___xx_xxx__xx _xxx_xxx_xxx__xx_xx__x_(__x__x_xxxxxx_x__xx____ brain, Action<int> progress)
		{
			// Only brains with the Local value are handled; any other brain returns a failure
			// before anything is touched.
			if (brain._xx____xx_x_x__xxxxxx_x != __xxxxx_xx__xxx_x_x___.Local)
			{
				return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>.__x____x__x__xx__xx_xxx_(_xx____xxx_xxx_x___x__xx);
			}
			_xxxxx_____x_x_x__xx__xx brainCache = _xxx__x_xx_x_x_xx__x___(brain._x__xxx__xx__x_x__xx__xx);
			// The brain must already load from the cache under its current id, otherwise nothing
			// on disk is changed.
			____x___x__x__xx_____xx_ brainResult = brainCache._xx_x________x_x___x__x(brain._______xxx__xx_______x_);
			INativeCoreUtilities nativeUtilities = _x_xxxx_x___xxx__x__x.__x_xxx___xxxx__x__x_xx<INativeCoreUtilities>();
			if (!brainResult._xxx___x_x__x_x__x_x__x_())
			{
				return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>.__x____x__x__xx__xx_xxx_(___xxx_x___x__x_xxxx);
			}
			progress(1);
			// The status and event are raised before any file work so other code sees the brain as
			// busy; each early exit that has not yet changed the folders sets it back to Ready and
			// raises the event again.
			__x__xxxx____xx_____x___(brain, _______xxxx___x_xxx____x.Busy);
			__xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new _xxxx_x_x____x__xxx_(brain._x__xxx__xx__x_x__xx__xx, brain._______xxx__xx_______x_, false));
			Guid oldBrainId = brain._______xxx__xx_______x_;
			// The new id is generated once here and used for the database, the id map, the client
			// database and the cache reload, so all of them agree.
			Guid newBrainId = Guid.NewGuid();
			__xx_x_x_x___x___x_x__x.__xxxx__x_x_x_xxx_x_x_x_(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("«\u0087\u0097\u0093be}}\u0001j]WT*k\u0015\u000C)#N\u0013\u000Eìç±ã¯Û\u008DÀÔâ²áª", "`u¬fæ\u00A0\u009E\rÈ"), oldBrainId, newBrainId), 1305);
			// This is tested before the backup is made, so a folder that cannot be renamed leaves
			// no backup file behind.
			if (IsBrainFolderInUse(brain))
			{
				__x__xxxx____xx_____x___(brain, _______xxxx___x_xxx____x.Ready);
				__xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new _xxxx_x_x____x__xxx_(brain._x__xxx__xx__x_x__xx__xx, brain._______xxx__xx_______x_, false));
				return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>.__x____x__x__xx__xx_xxx_(_xxxxxx_xx___x__xxxx_xx);
			}
			string brainFolder = ____xxxxxx_xxx_x__xx_xx_._x_______x____xx_x___xxx(brain);
			progress(5);
			string databasePath = Path.Combine(brainFolder, ________x_x____x_xxxxx._x_x__xx__xxx_xx_xxx_x_.____xx_xxxxx__xx_xxx__);
			// The backup sits beside the database with a suffix; a stale backup from an earlier
			// run is deleted first because File.Copy without overwrite throws if the target
			// exists.
			string backupPath = databasePath + __x_x_xx_xx_xx__x___xxx_("e08\u000B", "f2\u0092 \u000BÍ\u001Ct[A\u0095Ö\u009En®Q¸8");
			if (File.Exists(backupPath))
			{
				File.Delete(backupPath);
			}
			File.Copy(databasePath, backupPath);
			progress(15);
			try
			{
				// Writing the new id into the brain database is the first change; if it throws,
				// the catch swaps the backup back into place.
				using (____x_xx___xxxx_____x_ brainDatabase = _x__xxx_______xx_xxxx._xxx__x_xx___xxx__x___(brain))
				{
					brainDatabase.__x___x___x_x_xx__x__x_x(newBrainId);
					brainDatabase.___xxxxxx____xxxx_xxx_xx();
				}
			}
			catch (Exception ex)
			{
				__xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("ßÁÎÂÐØã¾¾ø¼\u008E\u008C\u009A\u009Cf*sj~OC\u0014\\7 4wsE\u0003\u001F\u001E¡ìîâüÆÊÁÜà°§¹°Ã\u0088\u0094Ørb}asQOU\u0016\u001F\u000357>\u0012\u001D\u0019\u0018\u0010¿¬èªÜ", "\u000C\u001Bí\u0084"), ex), 1339);
				if (File.Exists(databasePath + __x_x_xx_xx_xx__x___xxx_("\u008FÎÎßÑ¡¯", "\u00ADâù§MýÒÆ\u0015")))
				{
					File.Delete(databasePath + __x_x_xx_xx_xx__x___xxx_("~1?\u000C\0\u0016\u001E", ""));
				}
				// The failed database is moved aside under another suffix, after any older file
				// with that name is deleted, and then the backup is moved back to the original
				// path, restoring the pre-change database.
				File.Move(databasePath, databasePath + __x_x_xx_xx_xx__x___xxx_("\u0088ËÕÒ®¬´", "\u0080\u00A0\u0002\u0083ÍJ¬æ|0)wÏ"));
				File.Move(backupPath, databasePath);
				__x__xxxx____xx_____x___(brain, _______xxxx___x_xxx____x.Ready);
				__xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new _xxxx_x_x____x__xxx_(brain._x__xxx__xx__x_x__xx__xx, brain._______xxx__xx_______x_, false));
				return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>.__x____x__x__xx__xx_xxx_(___xxx_x___x__x_xxxx);
			}
			progress(25);
			try
			{
				// One map is shared by every folder, so a given old Guid translates to the same
				// new Guid in database files, data files, attachment names and folder names.
				_x_xxxx______xxxx_____x_ idMap = new _x_xxxx______xxxx_____x_(oldBrainId, newBrainId);
				string[] folders = Directory.GetDirectories(brainFolder);
				int total = folders.Count();
				int done = 0;
				foreach (string folder in folders)
				{
					Guid folderId = Guid.Empty;
					// Only subfolders whose name parses as a non-empty Guid in the given format
					// are rewritten and renamed; other folders are skipped but still counted for
					// progress.
					if (Guid.TryParseExact(Path.GetFileName(folder), __x_x_xx_xx_xx__x___xxx_("e", "rTü=²\u0087±ì÷R"), out folderId) && folderId != Guid.Empty)
					{
						// Each folder's database-kind and data-kind files are rewritten in place
						// with the map, and then every file matching the search pattern in the
						// folder itself is rewritten as data.
						___xx_xxxx_____x__x_x_xx._xx_x__x_xxxx__xxx_xxxx_(oldBrainId, newBrainId, idMap, Path.Combine(folder, ___xx__xxxxxxxxx__x_, _xx_xx__xx____x___xxxxx._xx_x__x_xxxx_x__xxxx__(_xx_xxx_x_xxxxxxxxxxxx__.Database)), _xx_xxx_x_xxxxxxxxxxxx__.Database);
						___xx_xxxx_____x__x_x_xx._xx_x__x_xxxx__xxx_xxxx_(oldBrainId, newBrainId, idMap, Path.Combine(folder, ___xx__xxxxxxxxx__x_, _xx_xx__xx____x___xxxxx._xx_x__x_xxxx_x__xxxx__(_xx_xxx_x_xxxxxxxxxxxx__.Data)), _xx_xxx_x_xxxxxxxxxxxx__.Data);
						foreach (string file in Directory.GetFiles(folder, __x_x_xx_xx_xx__x___xxx_("\u00AD\u00A0øø", "\u007F\u000FÕ#²³ë¹î»[")))
						{
							___xx_xxxx_____x__x_x_xx._xx_x__x_xxxx__xxx_xxxx_(oldBrainId, newBrainId, idMap, file, _xx_xxx_x_xxxxxxxxxxxx__.Data);
						}
						string attachmentFolder = Path.Combine(folder, _xx_xx__xx____x___xxxxx.__x__xx__x____xx_x_x_x, _xx_xx__xx____x___xxxxx._xxxxx__xxxx_xx__xx__x_);
						if (Directory.Exists(attachmentFolder))
						{
							foreach (string attachment in Directory.GetFiles(attachmentFolder))
							{
								// Attachments are renamed only when their name without extension
								// parses as a Guid, keeping the extension; for example a.png whose
								// Guid maps to b becomes b.png in the same folder.
								if (File.Exists(attachment) && Guid.TryParse(Path.GetFileNameWithoutExtension(attachment), out var attachmentId))
								{
									Guid newAttachmentId = idMap._x____xxxxx__xxxxxx__xx_(attachmentId);
									string newAttachmentPath = Path.Combine(Path.GetDirectoryName(attachment), newAttachmentId.ToString() + Path.GetExtension(attachment));
									File.Move(attachment, newAttachmentPath);
								}
							}
						}
						nativeUtilities._x__x_x_x_xx___x__xx___(folder, false);
						// The folder itself is renamed last, after its contents, to the mapped
						// form of its own Guid.
						Directory.Move(folder, Path.Combine(brainFolder, idMap._x____xxxxx__xxxxxx__xx_(folderId).ToString()));
					}
					done++;
					// Progress runs from 25 to 95 in proportion to folders done; with 4 folders,
					// after the second it reports 25 + 0.5 × 70 = 60. With no folders the loop
					// body never runs, so no division by zero happens.
					progress(25 + (int)((float)done / total * 70f));
				}
			}
			catch (Exception ex2)
			{
				__xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("ÿÝÑ±©¥§¥µÀ", "Ô.Ç(3"), ex2), 1396);
				return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>.__x____x__x__xx__xx_xxx_(___xxx_x___x__x_xxxx);
			}
			progress(95);
			// The client database swaps the old id for the new one and saves only after all
			// folders have been renamed.
			try
			{
				using (_xx_xxx_x_x__x__x_x__x_x clientDatabase = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_())
				{
					clientDatabase._xxxxx_xx_x_x_xxxxxxx_(oldBrainId, newBrainId);
					clientDatabase._x_xxx_____xx_x__x______();
				}
			}
			catch (Exception ex3)
			{
				__xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("\u0011?\u000C\0\u0016\u001E¡üà¶þÌÊÜÞ¥ç¬§½\u008A\u0084Ñ\u009Funj5uM\n\\]K'm0:\u0016\u0008\u0012\u0016\rà¢³ßÙËÊÆÉ\u00AD¤¼ãÀ\u009CÞ\u0088", "sä·^ÅÀÁØºÔìð§"), ex3), 1410);
				return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>.__x____x__x__xx__xx_xxx_(___xxx_x___x__x_xxxx);
			}
			__xxxx_x_xx_x__x_xxxx__x();
			// The cache is pointed at the new id, and the brain must load under that id for the
			// call to count as a success.
			brainCache.__x___________xx____xx_(newBrainId);
			progress(100);
			if (!brainCache._xx_x________x_x___x__x(newBrainId)._xxx___x_x__x_x__x_x__x_())
			{
				return _xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>.__x____x__x__xx__xx_xxx_(___xxx_x___x__x_xxxx);
			}
			// The Ready status is set under the new id, while the event that follows still carries
			// the values read from the brain object.
			__x__xxxx____xx_____x___(newBrainId, brain._x__xxx__xx__x_x__xx__xx, _______xxxx___x_xxx____x.Ready);
			__xx_x_xx__x_xx___x__x__._xx_xx__xx_x__xxx_______(new _xxxx_x_x____x__xxx_(brain._x__xxx__xx__x_x__xx__xx, brain._______xxx__xx_______x_, false));
			return _x_x______x___xx_xxx__xx._xxxxx____xxxx_x____x_((Hashtable)null);
		}

		/// <summary>
		/// Setting keys are a fixed prefix followed by the formatted brain id, so each brain has
		/// its own key.
		/// </summary>
		private string GetSettingKey(Guid brainId)
		{
			return __x_x_xx_xx_xx__x___xxx_("½\u0089à»èxï§·§\u0098ÊÚî\u0081¦", "ÆñÝ\u0013æm") + __x_xx_x_x_x_xx_x_xx__xx._xxxx___xxx___x_xxxx__x_(brainId);
		}

		/// <summary>
		/// Returns 0 both when no value is stored and when the stored text is not an integer.
		/// </summary>
		public int __xxxx________xxx___xx(Guid brainId)
		{
			using _xx_xxx_x_x__x__x_x__x_x clientDatabase = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_();
			string value = clientDatabase.___x____x_x___x_xxxxxx_x(GetSettingKey(brainId));
			if (string.IsNullOrEmpty(value))
			{
				return 0;
			}
			if (int.TryParse(value, out var result))
			{
				return result;
			}
			return 0;
		}

		/// <summary>
		/// Stores the integer as text under the brain's key and saves at once.
		/// </summary>
		public void __xx__xx__xx_xxxxx_x_x_x(Guid brainId, int value)
		{
			using _xx_xxx_x_x__x__x_x__x_x clientDatabase = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_();
			clientDatabase._x__xx_x__xxxxxxxxxxxx_x(GetSettingKey(brainId), value.ToString());
			clientDatabase._x_xxx_____xx_x__x______();
		}

		/// <summary>
		/// Looks up the record without a user id and without creating one; if none exists the
		/// result is DateTime.MinValue.
		/// </summary>
		public DateTime _x_xx___x__x___xx_xxx_x(Guid brainId)
		{
			using _xx_xxx_x_x__x__x_x__x_x clientDatabase = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_();
			return _xx_xxxxxxx___x___xxxx__(clientDatabase, brainId, null, false)?.____x_xxx____x_xxxx__ ?? DateTime.MinValue;
		}

		public void __x___xx___xx_xxxxx_x_(Guid brainId, Guid userId, DateTime dateTime)
		{
			using _xx_xxx_x_x__x__x_x__x_x clientDatabase = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_();
			// Passing true lets the lookup create the record when none exists, so the assignment
			// below always has a target.
			_x___xx____x___x_xxxxx record = _xx_xxxxxxx___x___xxxx__(clientDatabase, brainId, userId, true);
			record.____x_xxx____x_xxxx__ = dateTime;
			clientDatabase.__xx_x_x_xxxx__xxx_x____(record);
			clientDatabase._x_xxx_____xx_x__x______();
		}

		/// <summary>
		/// Returns an empty string when no record exists or its value is null.
		/// </summary>
		public string _x_x_xxxx____xx_xx____xx(Guid brainId)
		{
			using _xx_xxx_x_x__x__x_x__x_x clientDatabase = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_();
			return _xx_xxxxxxx___x___xxxx__(clientDatabase, brainId, null, false)?._____xx_xx__x_xxx_x_x ?? "";
		}

		public void __xx_xx_xx__x_x_x_x_x_x_(Guid brainId, Guid userId, string value)
		{
			using _xx_xxx_x_x__x__x_x__x_x clientDatabase = _xxxx__xxx__x_xxxx___xx_._xx__xxxxx_____xx___x_x_();
			_x___xx____x___x_xxxxx record = _xx_xxxxxxx___x___xxxx__(clientDatabase, brainId, userId, true);
			record._____xx_xx__x_xxx_x_x = value;
			clientDatabase.__xx_x_x_xxxx__xxx_x____(record);
			clientDatabase._x_xxx_____xx_x__x______();
		}

		/// <summary>
		/// Clearing happens under the shared lock so it cannot interleave with other code that
		/// holds the same lock.
		/// </summary>
		public void __x___xx__xxxxx____x_xxx()
		{
			lock (_xxxx_x_x____xx__x___xxx)
			{
				_x_x__x_xx______x_xx__x_.Clear();
			}
		}

		/// <summary>
		/// Treats the folder as in use when it cannot be renamed: it moves the folder to a sibling
		/// name and straight back, and any failure of the first move returns true.
		/// </summary>
		private bool IsBrainFolderInUse(__x__x_xxxxxx_x__xx____ brain)
		{
			string folder = ____xxxxxx_xxx_x__xx_xx_._x_______x____xx_x___xxx(brain);
			string movedFolder = folder + __x_x_xx_xx_xx__x___xxx_("e\"", "]§Yé\u0017$Ã¿");
			try
			{
				Directory.Move(folder, movedFolder);
			}
			catch (Exception)
			{
				return true;
			}
			try
			{
				// If the folder cannot be moved back, the situation is logged with the temporary
				// path and raised as an exception instead of returning, because the brain folder
				// is no longer at its expected location.
				Directory.Move(movedFolder, folder);
			}
			catch (Exception)
			{
				__xx_x_x_x___x___x_x__x._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__x_x_xx_xx_xx__x___xxx_("ÅëøôúÂ\u008DÀÔâ»µ¹¿\u0088\u0089Ó\u0098phyy>CC_^$:o-m\u0019K\u0010\u0018ãì®áó\u0083ÅÃÑØ¯£µ·Â\u008F\u009F\u009B\u009Ac\u007F4uCDU", "(©²f}/ìÚÂÝ\u008Aï\u008B"), movedFolder), 1524);
				throw new Exception(___xxx_x___x__x_xxxx);
			}
			return false;
		}
	}
}
