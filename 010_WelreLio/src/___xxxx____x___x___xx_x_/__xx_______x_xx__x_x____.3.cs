/*
 * Re-keys a stored brain under a newly generated Guid and keeps a few per-brain values in the
 * client data store. The re-key method loads the brain, marks it Busy and uses a rename probe to
 * check that its folder is free. It backs up the data file, changes the id inside the brain's
 * database, then rewrites ids in each Guid-named subfolder and renames it. Finally it replaces the
 * id in the client data context and registers and reloads the brain under the new id. The other
 * members read and write a counter, a checksum and an upload time through ClientDataContext, or
 * clear a collection under a lock.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x;
using WelreLio.___xxxx____x___x___xx_x_.__xxx___xxxx___xxxxxxx;
using WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__;

namespace WelreLio.___xxxx____x___x___xx_x_
{
	public partial class __xx_______x_xx__x_x____ : IClientLogic
	{
	    private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Only DuplicateBrain commands are accepted. Progress is reported at 1, 5, 15 and 25,
		/// climbs toward 95 while subfolders are processed, then reaches 100. Every failure returns
		/// Result.Fail with one message instead of throwing.
		/// </summary>
		public ClientResult _x_xx_xxx__x_xxxx_x_xx_x(IClientCommand command, Action<int> reportProgress)
		{
			if (command.CommandType != ClientCommandType.DuplicateBrain)
			{
				return Result<ClientResult>.Fail(new string[]
				{
					_x___x__x__x__x__x__xx__
				});
			}
			BrainFolder brainFolder = this.GetBrainFolder(command.ClientId);
			// The brain is loaded before any status change, so a failed load returns without
			// marking it Busy.
			BrainResult brain = brainFolder.LoadBrain(command.BrainId);
			INativeCoreUtilities utilities = this.__xxxxx_xxx_xx_x__xx__.Resolve<INativeCoreUtilities>();
			if (!brain.IsSuccess())
			{
				return Result<ClientResult>.Fail(new string[]
				{
					_x___x_xxx_x_xxxx_x_xx
				});
			}
			reportProgress(1);
			// From here the brain is Busy; the in-use check and the database failure path set it
			// back to Ready and resend sync info before returning.
			this.SetBrainStatus(command, BrainStatus.Busy);
			ClientTaskSyncInfoSender.StartClientTaskSyncInfo(new SendClientTaskSyncInfoData(command.ClientId, command.BrainId, false));
			// The old id is kept because the database, the id remapper and the client context all
			// need both the old and the new value.
			Guid oldBrainId = command.BrainId;
			Guid newBrainId = Guid.NewGuid();
			__xx_______x_xx__x_x____._xx_x__xx__xx_xx__xx_x__.LogInfo(StaticFunctions.Format(DecodeString("\u0003//;;\n\u0004\u0016X=ôìýõ\u0082îåþúåª¡µ\u008CÈ\u0094Æ\u0080%x|:Z\u0019R", "âÒÁÈ\u00865À\u0094í"), new object[]
			{
				oldBrainId,
				newBrainId
			}), 1296);
			// A folder that cannot be renamed is treated as in use, and the command stops before
			// any file is touched.
			if (this.IsBrainFolderInUse(command))
			{
				this.SetBrainStatus(command, BrainStatus.Ready);
				ClientTaskSyncInfoSender.StartClientTaskSyncInfo(new SendClientTaskSyncInfoData(command.ClientId, command.BrainId, false));
				return Result<ClientResult>.Fail(new string[]
				{
					_xx____x_xxx__xxx_x___xx
				});
			}
			string path = this.__x____xx__x_x__x_xx.GetBrainFolderPath(command);
			reportProgress(5);
			string dataFilePath = Path.Combine(path, BrainFileNames.DataFileName);
			// Any earlier copy is deleted first because File.Copy without overwrite throws if the
			// destination exists.
			string tempDataFilePath2 = dataFilePath + DecodeString("¯êîý", "");
			if (File.Exists(tempDataFilePath2))
			{
				File.Delete(tempDataFilePath2);
			}
			// This copy is the only backup of the data file before ChangeBrainId alters it, and
			// the catch below restores it.
			File.Copy(dataFilePath, tempDataFilePath2);
			reportProgress(15);
			try
			{
				using (IBrainDataDbContext db = this._xxx_xx_x_x__x___x_x_x_.OpenDbContext(command))
				{
					db.ChangeBrainId(newBrainId);
					db.Commit();
				}
			}
			catch (Exception ex)
			{
				// Rollback: any file at the suffixed side path is cleared, the changed data file
				// is moved aside, and the backup copy is moved back into the data file path.
				__xx_______x_xx__x_x____._xx_x__xx__xx_xx__xx_x__.LogError(StaticFunctions.Format(DecodeString("p\\-'7=@\u0013\u0001U\u001Fëëÿÿú\u0086ÏÆÚ«§ð°«\u008C\u0088Ó×\"f|s>AMG[#)<3}\u0013\u0002\u001E\u0015\u00A0åëµîÆÙÅ×Í£©úû§\u0091\u0093\u0092\u008Erd{u\u0018\tK\u0007C", "5/éçÇ{\u0085\u008C"), new object[]
				{
					ex
				}), 1330);
				if (File.Exists(dataFilePath + DecodeString(">q\u007FL@V^", "")))
				{
					File.Delete(dataFilePath + DecodeString("g667\t\t\u0017", ""));
				}
				File.Move(dataFilePath, dataFilePath + DecodeString("V\u0019çäøþÆ", ""));
				File.Move(tempDataFilePath2, dataFilePath);
				this.SetBrainStatus(command, BrainStatus.Ready);
				ClientTaskSyncInfoSender.StartClientTaskSyncInfo(new SendClientTaskSyncInfoData(command.ClientId, command.BrainId, false));
				return Result<ClientResult>.Fail(new string[]
				{
					_x___x_xxx_x_xxxx_x_xx
				});
			}
			reportProgress(25);
			try
			{
				// One remapper is shared by every subfolder, rewritten file and no-duplicates file
				// name in the loop.
				IdRemapper idRemapper = new IdRemapper(oldBrainId, newBrainId);
				string[] paths = Directory.GetDirectories(path);
				// Every subfolder is counted, including those skipped below, so progress still
				// reaches 95. With 4 folders, finishing the second gives 25 + (2/4 × 70) = 60.
				// With no folders the loop never runs, so no division occurs.
				int total = paths.Count<string>();
				int done = 0;
				foreach (string subPath in paths)
				{
					Guid oldGuid = Guid.Empty;
					// Only folders whose name parses in this exact Guid format and is not
					// Guid.Empty are rewritten and renamed; the rest just advance progress.
					if (Guid.TryParseExact(Path.GetFileName(subPath), DecodeString("§", "_Û¹îÍy¯\u0081"), out oldGuid) && oldGuid != Guid.Empty)
					{
						// The Primary and Secondary folders sit under the subfolder, the
						// field-named folder and the type's folder name, and each is rewritten
						// with its own file type.
						BrainIdRewriter.ModifyIdsOnPath(oldBrainId, newBrainId, idRemapper, Path.Combine(subPath, ___xxx___xxx_x____xx, BrainPaths.GetFolderName(BrainFileType.Primary)), BrainFileType.Primary);
						BrainIdRewriter.ModifyIdsOnPath(oldBrainId, newBrainId, idRemapper, Path.Combine(subPath, ___xxx___xxx_x____xx, BrainPaths.GetFolderName(BrainFileType.Secondary)), BrainFileType.Secondary);
						// Files directly in the subfolder that match this pattern are rewritten as
						// Secondary.
						string[] files = Directory.GetFiles(subPath, DecodeString("pO\u0005\u000B", "=jþ³ÝÊ"));
						foreach (string file in files)
						{
							BrainIdRewriter.ModifyIdsOnPath(oldBrainId, newBrainId, idRemapper, file, BrainFileType.Secondary);
						}
						// Files here are named after a Guid. Each file whose name without
						// extension parses as a Guid is renamed to the mapped Guid and keeps its
						// extension, so "<old>.png" becomes "<mapped>.png". Other names are left
						// alone.
						var noDupPath = Path.Combine(subPath, BrainPaths.ResourcesFolderName, BrainPaths.NoDuplicatesFolderName);
						if (Directory.Exists(noDupPath))
						{
							string[] noDups = Directory.GetFiles(noDupPath);
							foreach (string noDup in noDups)
							{
								if (File.Exists(noDup) && Guid.TryParse(Path.GetFileNameWithoutExtension(noDup), out var noDupGuid))
								{
									var newNoDupGuid = idRemapper.MapId(noDupGuid);
									var newNoDupFullPath = Path.Combine(Path.GetDirectoryName(noDup), newNoDupGuid.ToString() + Path.GetExtension(noDup));
									File.Move(noDup, newNoDupFullPath);
								}
							}
						}
						// The directory is unlocked before Directory.Move, then renamed to the
						// mapped Guid of its own name inside the brain folder.
						utilities.UnlockDirectory(subPath, false);
						Directory.Move(subPath, Path.Combine(path, idRemapper.MapId(oldGuid).ToString()));
					}
					done++;
					reportProgress(25 + (int)((float)done / (float)total * 70f));
				}
			}
			catch (Exception ex2)
			{
				__xx_______x_xx__x_x____._xx_x__xx__xx_xx__xx_x__.LogError(StaticFunctions.Format(DecodeString("\u0010<\r\u0007\u0017\u001D\u00A0óáµñÂÁÔ\u0098Þæ®¼º\u008C\u008E\u0095×\u0097h-`sG\tD_Q0+;.A\u000E\0\u001A\u0019áù¼¹åßÍÐÌ·£¾¶åÆ\u0096Ä\u0086", ""), new object[]
				{
					ex2
				}), 1387);
				return Result<ClientResult>.Fail(new string[]
				{
					_x___x_xxx_x_xxxx_x_xx
				});
			}
			reportProgress(95);
			try
			{
				// The client data context swaps every reference from the old id to the new one and
				// saves in the same scope.
				using (ClientDataContext scope = this.__xx____x_x__x_xxx__xx__.CreateContext())
				{
					scope.ReplaceBrainId(oldBrainId, newBrainId);
					scope.SaveChanges();
				}
			}
			catch (Exception ex3)
			{
				__xx_______x_xx__x_x____._xx_x__xx__xx_xx__xx_x__.LogError(StaticFunctions.Format(DecodeString("", " ávq²zÒÜ¿\u0085©F"), new object[]
				{
					ex3
				}), 1401);
				return Result<ClientResult>.Fail(new string[]
				{
					_x___x_xxx_x_xxxx_x_xx
				});
			}
			LoadSkiaNativeLibIfNecessary();
			// The brain is registered under the new id, and a fresh load confirms that the
			// re-keyed data opens.
			brainFolder.AddBrain(newBrainId);
			reportProgress(100);
			if (!brainFolder.LoadBrain(newBrainId).IsSuccess())
			{
				return Result<ClientResult>.Fail(new string[]
				{
					_x___x_xxx_x_xxxx_x_xx
				});
			}
			this.SetBrainStatus(newBrainId, command.ClientId, BrainStatus.Ready);
			ClientTaskSyncInfoSender.StartClientTaskSyncInfo(new SendClientTaskSyncInfoData(command.ClientId, command.BrainId, false));
			return ClientResult.Success((Hashtable)null);
		}

		/// <summary>
		/// The key is a decoded prefix plus the short form of the brain Guid, and both the counter
		/// getter and setter use it.
		/// </summary>
		private string GetCounterKey(Guid brainId)
		{
			return DecodeString("", "iMs¨") + GuidHelper.ToShortString(brainId);
		}

		/// <summary>
		/// Returns 0 when no value is stored, when it is empty, or when it does not parse as an
		/// int; otherwise it returns the parsed number.
		/// </summary>
		public int __xxx__x_xx____x__x__(Guid brainId)
		{
			int counter;
			using (ClientDataContext scope = this.__xx____x_x__x_xxx__xx__.CreateContext())
			{
				string value = scope.GetValue(this.GetCounterKey(brainId));
				if (string.IsNullOrEmpty(value))
				{
					counter = 0;
				}
				else
				{
					int result;
					if (int.TryParse(value, out result))
					{
						counter = result;
					}
					else
					{
						counter = 0;
					}
				}
			}
			return counter;
		}

		/// <summary>
		/// Stores the number as text under the same key that the getter reads, and saves right
		/// away.
		/// </summary>
		public void ______x_xxx____x___x(Guid brainId, int value)
		{
			using (ClientDataContext scope = this.__xx____x_x__x_xxx__xx__.CreateContext())
			{
				scope.SetValue(this.GetCounterKey(brainId), value.ToString());
				scope.SaveChanges();
			}
		}

		public DateTime ___x_xx__xx_xx_xxxx_xxxx(Guid brainId)
		{
			DateTime uploadTime;
			using (ClientDataContext scope = this.__xx____x_x__x_xxx__xx__.CreateContext())
			{
				// Reads pass a null client id and false, so a missing store yields null here
				// rather than being requested for a client.
				DateTime? lastUploadChecksumTime = this.GetClientValueStore(scope, brainId, null, false)?.LastUploadChecksumTime;
				// With no store or no time recorded, the result is DateTime.MinValue.
				uploadTime = ((lastUploadChecksumTime != null) ? lastUploadChecksumTime.GetValueOrDefault() : DateTime.MinValue);
			}
			return uploadTime;
		}

		public void ___xx_x__x_xxx_____x__x(Guid brainId, Guid clientId, DateTime uploadTime)
		{
			using (ClientDataContext scope = this.__xx____x_x__x_xxx__xx__.CreateContext())
			{
				// Writes pass the client id and true, unlike the reads, and then update and save
				// the returned store.
				DataModel.ClientValueStore dataModel = this.GetClientValueStore(scope, brainId, clientId, true);
				dataModel.LastUploadChecksumTime = uploadTime;
				scope.Update<DataModel.ClientValueStore>(dataModel);
				scope.SaveChanges();
			}
		}

		public string __xx_x___x__xxx__xxxx_x(Guid brainId)
		{
			string checksum;
			using (ClientDataContext scope = this.__xx____x_x__x_xxx__xx__.CreateContext())
			{
				// Returns an empty string when there is no store or no checksum.
				checksum = (this.GetClientValueStore(scope, brainId, null, false)?.Checksum ?? "");
			}
			return checksum;
		}

		public void ___xx___xxxxxxx_x__x____(Guid brainId, Guid clientId, string checksum)
		{
			using (ClientDataContext scope = this.__xx____x_x__x_xxx__xx__.CreateContext())
			{
				DataModel.ClientValueStore dataModel = this.GetClientValueStore(scope, brainId, clientId, true);
				dataModel.Checksum = checksum;
				scope.Update<DataModel.ClientValueStore>(dataModel);
				scope.SaveChanges();
			}
		}

		public void _x___x__x_x_xxx_xx_xx__x()
		{
			// The clear runs inside the lock, so it cannot interleave with other code that locks
			// the same object.
			lock (this.__x_xxxxx____xxxx_x_)
			{
				this.___x_x__x__x__x____x___.Clear();
			}
		}

		/// <summary>
		/// Probes the folder by renaming it to a suffixed path and back. Failure of the first move
		/// means in use. Failure of the second move is logged and thrown, and the folder stays
		/// under the temporary name.
		/// </summary>
		private bool IsBrainFolderInUse(IClientCommand command)
		{
			string path = this.__x____xx__x_x__x_xx.GetBrainFolderPath(command);
			string tempPath = path + DecodeString("\u008BÀ", "«'¹\u001AhÅÉ%9\u001A");
			try
			{
				Directory.Move(path, tempPath);
			}
			catch (Exception)
			{
				return true;
			}
			try
			{
				Directory.Move(tempPath, path);
			}
			catch (Exception)
			{
				__xx_______x_xx__x_x____._xx_x__xx__xx_xx__xx_x__.LogError(StaticFunctions.Format(DecodeString("ÐüÍÇ×Ýà³¡õ®\u0086\u0084\u0090\u0095e'lg}JD\u0011^P*)1)B\u0012@\n^çíðñ\u0081ÜÀ\u0096Ò¶¢µ°\u008E\u0086\u0082Õ\u009Akgv|R\u0007@TQ&", "²\u0004;¤~²\u0082"), new object[]
				{
					tempPath
				}), 1515);
				throw new Exception(_x___x_xxx_x_xxxx_x_xx);
			}
			return false;
		}
	}
}
