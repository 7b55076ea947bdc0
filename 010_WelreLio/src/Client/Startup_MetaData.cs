/*
 * Loads user and brain metadata from a data folder on disk and adds whatever the client database
 * lacks. ReadMetaData walks the user directories and the brain directories inside them. It reads a
 * folder number from each directory name, deserializes the JSON metadata files, and throws when
 * two brains share a folder number. ImportMetaData uses its two lists to add missing users, one
 * BrainFolder per brain entry, missing Brain rows and merged BrainAccess rows, then saves once.
 * RemoveDuplicateBrainFolders separately collapses stored folders that share a brain and source
 * id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Client.Data;
using WelreLio.Client.Models;
using WelreLio.Core.Logging;
using WelreLio.Shared;

namespace WelreLio.Client
{
	public partial class Startup
	{
		/// <summary>
		/// Returns one folder per BrainId/SourceId pair and removes the others from the context,
		/// calling Save only when at least one row was removed.
		/// </summary>
		private List<BrainFolder> RemoveDuplicateBrainFolders(ClientDbContext context)
		{
			List<BrainFolder> uniqueFolders = new List<BrainFolder>();

			var duplicateFolders = new HashSet<BrainFolder>();

			var groups = context.Query<BrainFolder>().GroupBy(folder => folder.BrainId.ToString() + DecodeString("V", "¢-\u009E\u000C") + folder.SourceId.ToString());

			foreach (var group in groups)
			{
				if (group.Count() == 1)
				{
					uniqueFolders.Add(group.Single());
				}
				else
				{
					// The lowest FolderNumber wins; for example, folders numbered 4 and 2 for the
					// same pair keep 2 and remove 4.
					var keptFolder = group.OrderBy(folder => folder.FolderNumber).First();

					uniqueFolders.Add(keptFolder);

					// Duplicates are picked by Id, so every group member whose Id differs from the
					// kept row's Id is removed.
					foreach (var duplicate in group.Where(folder => folder.Id != keptFolder.Id))
					{
						duplicateFolders.Add(duplicate);
					}
				}
			}

			if (duplicateFolders.Count > 0)
			{
				foreach (var duplicate in duplicateFolders)
				{
					context.Remove(duplicate);
				}

				context.Save();
			}

			return uniqueFolders;
		}

		/// <summary>
		/// Returns false only when the data folder is missing; otherwise it fills both lists and
		/// either returns true or throws DuplicateFolderNumberException.
		/// </summary>
		public bool ReadMetaData(string dataFolder, out List<UserMetaData> userMetaData, out List<BrainMetaData> brainMetaData)
		{
			// Flatten the folder structure and get the needed info from the directories
			userMetaData = new List<UserMetaData>();
			brainMetaData = new List<BrainMetaData>();

			if (!Directory.Exists(dataFolder))
			{
				return false;
			}

			var usedFolderNumbers = new HashSet<int>();
			var duplicateFolderNumbers = new List<Tuple<int, int>>();
			var rootDirectory = new DirectoryInfo(dataFolder);
			UserMetaData user = default;
			BrainMetaData brain = default;

			foreach (var userDirectory in rootDirectory.GetDirectories())
			{
				var userFile = Path.Combine(userDirectory.FullName, UserMetaData.FileName);
				// Directories whose names fail this match are ignored; the match's named group
				// supplies the folder number.
				var userMatch = _xx______xx____xxxx_xx.Match(userDirectory.Name);
				if (!userMatch.Success)
				{
					continue;
				}

				var userFolderNumber = int.Parse(userMatch.Groups[DecodeString("CgruWY", "")].Value);
				Guid userId;

				// A user folder numbered 0 skips this branch even without a file; for any other
				// number a missing file yields a fresh UserMetaData, and that user's brain
				// directories are not scanned.
				if (!File.Exists(userFile) && userFolderNumber != 0)
				{
					__xxx__x_xx___x___xx___.Warn(
					LogText.Format(
						DecodeString("", "") + userFile),
					(343))
				;

					user = new UserMetaData();
					userId = user.UserId;
					user.SetFolderNumber(userFolderNumber);
					userMetaData.Add(user);
				}
				else
				{
					if (userFolderNumber == 0)
					{
						// Folder 0 maps to User.LocalUserId and adds no UserMetaData entry, but
						// its brains are still scanned.
						userId = User.LocalUserId;
					}
					else
					{
						var readFailed = false;

						if (!JsonHelper.TryDeserialize(File.ReadAllText(userFile), ref user))
						{
							__xxx__x_xx___x___xx___.Warn(
							LogText.Format(
								DecodeString("", "kQE>Ì+e\nÉß") + userFile),
							(360))
						;

							user = new UserMetaData();

							readFailed = true;
						}

						userId = user.UserId;
						user.SetFolderNumber(userFolderNumber);
						userMetaData.Add(user);

						// A user whose file failed to deserialize stays in the list with default
						// values, but its brains are skipped.
						if (readFailed != false)
						{
							continue;
						}
					}
					var brainDirectories = userDirectory.GetDirectories();
					foreach (var brainDirectory in brainDirectories)
					{
						// Found the folders, now find the folder names
						var brainMatch = _x_x_x_xxx_xx__x_x_x_xx_.Match(brainDirectory.Name);
						if (!brainMatch.Success)
						{
							continue;
						}

						var brainFile = Path.Combine(brainDirectory.FullName, BrainMetaData.FileName);

						// A missing or unreadable brain file falls back to a new BrainMetaData,
						// which is kept only if its BrainId turns out non-empty.
						if (!File.Exists(brainFile))
						{
							__xxx__x_xx___x___xx___.Warn(
							LogText.Format(
								DecodeString("ºmgw9DHKF\u001C-%%x:\u001E\u0004\u0007\u000F¢èä·", "") + brainFile),
							(386))
						;

							brain = new BrainMetaData();
						}
						else if (!JsonHelper.TryDeserialize(File.ReadAllText(brainFile), ref brain))
						{
							__xxx__x_xx___x___xx___.Warn(
							LogText.Format(
								DecodeString("IwtHNV\u00194(n 2\u0013\u000B\u0012\u0013_", "©\u0090*ª\u0081²îË[7=4x\u0013G") + brainFile),
							(389))
						;

							brain = new BrainMetaData();
						}

						var brainFolderNumber = int.Parse(brainMatch.Groups[DecodeString("aETS5;", "")].Value);
						brain.SetFolderNumber(brainFolderNumber);

						// usedFolderNumbers spans every user, so brain numbers must be unique
						// across the whole data folder; for example, user 1 brain 3 then user 2
						// brain 3 records the pair (2, 3).
						if (usedFolderNumbers.Contains(brainFolderNumber))
						{
							duplicateFolderNumbers.Add(new Tuple<int, int>(userFolderNumber, brainFolderNumber));
						}
						else
						{
							usedFolderNumbers.Add(brainFolderNumber);
						}

						brain.SetUserId(userId);
						// A brain with an empty BrainId is dropped from the result, yet its folder
						// number has already been counted as used.
						if (brain.BrainId == Guid.Empty)
						{
							__xxx__x_xx___x___xx___.Warn(
							LogText.Format(
								DecodeString("FwJZAQQ!m16\u0012\u001D\tW\u001C÷íúô\u0081ÁË\u0096Ü°ë", "õ¿Ã\u009B)í×v") + brainFile),
							(406))
						;
						}
						else
						{
							brainMetaData.Add(brain);
						}
					}
				}
			}

			// Each duplicate gets the lowest number from 1 upward that is not yet used, and that
			// number is marked used so suggestions never repeat; with used {1, 2, 4} and two
			// duplicates, the suggestions are 3 and 5.
			if (duplicateFolderNumbers.Count != 0)
			{
				List<int> freeFolderNumbers = new List<int>();

				for (int index = 0; index < duplicateFolderNumbers.Count; index++)
				{
					var candidate = 1;

					while (true)
					{
						if (!usedFolderNumbers.Contains(candidate))
						{
							freeFolderNumbers.Add(candidate);
							usedFolderNumbers.Add(candidate);
							break;
						}

						candidate++;
					}
				}

				// Both lists run in the same order, so the i-th free number is the suggestion for
				// the i-th duplicate pair.
				throw new DuplicateFolderNumberException(duplicateFolderNumbers, freeFolderNumbers);
			}

			return true;
		}

		/// <summary>
		/// The seed is the char-wrapped sum of the first four key characters; each character is
		/// XORed with (seed + index * 7) % 255, so running the result through again with the same
		/// key gives back the input.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

		private void ImportMetaData(ClientDbContext context)
		{
			// Get the metadata before we start
			List<UserMetaData> userMetaData;
			List<BrainMetaData> brainMetaData;

			// If the data folder does not exist, the method logs and returns before anything is
			// added to the context.
			if (!ReadMetaData(_____xx___xx_x_x_______.GetDataFolder(), out userMetaData, out brainMetaData))
			{
				__xxx__x_xx___x___xx___.Info(
				LogText.Format(
					DecodeString("Yq\u0005AVN h+7)\u0005K\u0014\u0016õéêµý×\u008A", "\\?Ñ©#ëÚGà#") + _____xx___xx_x_x_______.GetDataFolder() + DecodeString("Ö", "\u00AD#\r\u001B%Ý\u00A0")),
				(447))
					;

				return;
			}

			__xxx__x_xx___x___xx___.Info(
			LogText.Format(
				DecodeString("Xp\u000eJ[afk~{x", "½«Ö_aü?0[\u0088E") + _____xx___xx_x_x_______.GetDataFolder() + DecodeString("Þ×\u008Buhf_C]Q\r\u001E", "Ô\"\u0019à") + string.Format("{0}", userMetaData.Count) + DecodeString("\u001C\u0016", "") + string.Format("{0}", brainMetaData.Count)),
			(451))
				;

			int usersAdded = 0;
			int brainFoldersAdded = 0;
			int brainsAdded = 0;
			int brainAccessAdded = 0;

			foreach (var userData in userMetaData)
			{
				// Users are matched by UserId only; a user that already exists is left unchanged
				// by the metadata.
				var user = context.Query<User>().SingleOrDefault(existingUser => existingUser.UserId == userData.UserId);
				if (user == null)
				{
					user = new User();
					user.Id = Guid.NewGuid();
					user.Type = UserType.Local;
					user.UserId = userData.UserId;
					user.Username = userData.Username;
					user.EmailAddress = userData.EmailAddress;
					user.FirstName = userData.FirstName;
					user.LastName = userData.LastName;
					user.FolderNumber = userData.FolderNumber;

					context.Add(user);
					usersAdded++;

					__xxx__x_xx___x___xx___.Info(
					LogText.Format(
						DecodeString("4êø÷ëÔÂÊ\u0095ý\u00A0©¾\u00AD±\u0092Í", "a>ùãwvà¨\u008F\u0017GÔ\u001B") + string.Format("{0}", user.UserId) + DecodeString("ª¹", "Ü·Q¤\u00A0I}") + string.Format("{0}", user.FolderNumber) + DecodeString("U\u00ADª¼¸úËÌÝ×øé", "") + user.EmailAddress),
					(478))
						;
				}
			}

			var brainAccessList = new List<BrainAccess>();
			foreach (var brainData in brainMetaData)
			{
				// A BrainFolder is added for every brain entry without looking for an existing
				// row, so repeated BrainId/SourceId pairs can build up for
				// RemoveDuplicateBrainFolders to collapse.
				var brainFolder = new BrainFolder()
				{
					Id = Guid.NewGuid(),
					BrainId = brainData.BrainId,
					SourceId = brainData.SourceId,
					FolderNumber = brainData.FolderNumber,
					Location = FolderLocation.Local
				};

				context.Add(brainFolder);
				brainFoldersAdded++;

				__xxx__x_xx___x___xx___.Info(
				LogText.Format(
					DecodeString("}U1,\"#;\u0001L0\u0016èíáâßÖÊÛ×à", "e\u008BØjo¤o\u0085©") + string.Format("{0}", brainFolder.BrainId) + DecodeString("\\«", "") + string.Format("{0}", brainFolder.FolderNumber) + DecodeString("·\u008B\u008CÆÉ¤ºõö", "rj{Feì\u0080±3N\u009C") + string.Format("{0}", brainFolder.SourceId)),
				(498))
					;

				// Entries are merged across all brain folders, so when the same user and brain
				// appear twice, the access value from the last folder processed wins.
				foreach (var pair in brainData.BrainAccess)
				{
					// There should never be a record for the same user id and brain id
					// multiple times, so SingleOrDefault is used instead of FirstOrDefault
					var brainAccess = brainAccessList.SingleOrDefault(access => access.UserId == pair.Key && access.BrainId == brainData.BrainId);
					// This is the first time we've seen this user added to this brain
					if (brainAccess == null)
					{
						brainAccess = new BrainAccess();
						brainAccess.Id = Guid.NewGuid();
						brainAccess.UserId = pair.Key;
						brainAccess.BrainId = brainData.BrainId;
						brainAccess.Access = (BrainEnums.AccessLevel)pair.Value;
						brainAccessList.Add(brainAccess);
					}
					else
					{
						// Overwrite the last value
						brainAccess.Access = (BrainEnums.AccessLevel)pair.Value;
					}
				}

				var brain = context.Find<Brain>(brainData.BrainId);
				// Welrelio may not already exist from a different server
				if (brain == null)
				{
					// A new Brain with the Owner role is created only when both Find and Load
					// return null for this id.
					brain = context.Load<Brain>(brainData.BrainId);
					if (brain == null)
					{
						brain = new Brain()
						{
							Id = brainData.BrainId,
							Role = BrainEnums.BrainRole.Owner
						};

						context.Add(brain);
						brainsAdded++;

						__xxx__x_xx___x___xx___.Info(
						LogText.Format(
							DecodeString("¼\u0092wn`mEC\u000EwN\"#?x", ",e/5Q?\u007FÜ°") + string.Format("{0}", brain.Id)),
						(538))
							;
					}
				}
			}

			// Add welrelio access in second so that we know welrelio exists
			foreach (var brainAccess in brainAccessList)
			{
				context.Add(brainAccess);

				// Rows are added only after every Brain has been found or created in the loop
				// above, and the count feeds the summary logged after saving.
				brainAccessAdded++;
				__xxx__x_xx___x___xx___.Info(
				LogText.Format(
					DecodeString("Þ×\u008Buhf", "") + string.Format("{0}", brainAccess.BrainId) + DecodeString("âÔ\u009F\u0087\u0083K", ")QH\rV®\u0098\u008B²[x¡â]é") + string.Format("{0}", brainAccess.UserId)),
				(547))
					;
			}

			// Save changes
			context.Save();

			// Logs the four counters; each counts rows added in this run only, not rows already
			// present.
			__xxx__x_xx___x___xx___.Info(
			LogText.Format(
				DecodeString("CphB\nUYK'm&>\u0011\u001D\u001F\u0005\u001B¥ïü÷ÑÄÊÂØêë³º\u0083\u0088\u009B\u009B\u0088wB|jEUZPXyj", "\u0096ß@Wß*ÑäB\u0081") + string.Format("{0}", usersAdded) + DecodeString("Ã\u0089\u009D\u0091eizWnBC_Kv(>1)\u0016\u000C\u0014M^", "") + string.Format("{0}", brainFoldersAdded) + DecodeString("é²¥¿\u008C\u0082\u0080³lzuej@H\t\u001A", "m\u0084reÍÌ\u008B¨û¡Ó¥x") + string.Format("{0}", brainsAdded) + DecodeString("\u00AD\u008F\u007Fóâ", "\u008F\u007FóLYhà\u0018Îò©Rq") + string.Format("{0}", brainAccessAdded)),
			(552))
				;
		}
	}
}
