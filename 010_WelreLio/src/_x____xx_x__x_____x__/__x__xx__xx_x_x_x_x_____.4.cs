/*
 * Keeps local records that pair a brain id with a brainPlusUserId. It creates such a record and
 * unlocks it with a password, moves one to a new brain id, applies updates and timestamps, reads
 * two settings values and stores which brain a user opens. Records live in an in-memory collection
 * shared by the instance methods and are found by the brainPlusUserId and brainId pair. Each
 * change is made on that cached object and then written through a fresh unit of work from the same
 * factory. Static fields hold a logger, two regular expressions, several strings and a flag shared
 * by all instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace WelreLio._x____xx_x__x_____x__
{
	public partial class __x__xx__xx_x_x_x_x_____ : IClientLogic
	{
		/// <summary>
		/// Returns null when the trimmed password is empty or when the source rejects the password
		/// or fails to load its settings. Otherwise it returns a new object built from the fresh
		/// brainPlusUserId and the brain's info, paths and settings. The password must not be null,
		/// because Trim is called on it first.
		/// </summary>
		public __x_x__xx_xx_x_xxxx___x_ _x_x______x___xxx_(Guid brainId, string password)
		{
			password = password.Trim();
			if (string.IsNullOrEmpty(password))
			{
				return null;
			}
			Guid brainPlusUserId = Guid.NewGuid();
			_x___x_xxx__x_xxxx_x_xxx.__x_x_x_x___x_x__xx_x___ brainSource;
			using (_____x__xxx__xxxx_x_x_x.__xxxx_x_x_xxx_x___xxx_ unitOfWork = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx())
			{
				_xx__x_x___x_xx_____x___._xx_x__x_x__x__x__xx__ brainRecord = _xx__x_x___x_xx_____x___._xx_x__x_x__x__x__xx__.___xxxxxxxx___x__xx___xx(brainPlusUserId, brainId);
				// The number starts at the collection's count, and the loop adds one before each
				// save, so the first attempt is count+1. For example, with 3 cached records it
				// tries 4, then 5 if 4 is rejected.
				brainRecord._xxx____x_xxxxx__x__x_ = ____xxx_x_xxx_x__xxxxx.Count();
				while (true)
				{
					brainRecord._xxx____x_xxxxx__x__x_++;
					Exception saveError = unitOfWork.__x___x__xxxx___x_x_x___(brainRecord);
					if (saveError == null)
					{
						break;
					}
					SqliteException sqliteError = saveError.InnerException as SqliteException;
					// Only SQLite error 19, the constraint-violation code, whose message contains
					// the decoded text leads to a retry with the next number. Any other failure,
					// or one without a SqliteException inside, is rethrown.
					if (sqliteError == null || sqliteError.SqliteErrorCode != 19 || !sqliteError.Message.Contains(_x___xxxxxxxx__x_x_____("\u008B£¿¸\u008A\u009F°\u008B`aae3fYSP.\u000C+,", "®n¢\t\u001CùÀÛ")))
					{
						throw saveError;
					}
				}
				// The record joins the shared collection only after a save succeeds, so later
				// lookups by id pair can find it.
				____xxx_x_xxx_x__xxxxx.Add(brainRecord);
				_xx__x_x___x_xx_____x___._x___xx____x_____x___x brainLink = new _xx__x_x___x_xx_____x___._x___xx____x_____x___x(brainRecord._xxxx__xx________x______, brainId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx____xxx__x__x_xx__.ServerSettings);
				unitOfWork.__xx_x_x___xxxx__x__xx__(brainLink);
				// User settings are created in Client mode only if none exist yet for this
				// brainPlusUserId. Existing settings are left unchanged.
				_xx__x_x___x_xx_____x___.__xx__xx__x_xxxx_x_xxx__ userSettings = _x_________xxxx_x__xxx_x(unitOfWork, brainPlusUserId, default(Guid?), false);
				if (userSettings == null)
				{
					userSettings = new _xx__x_x___x_xx_____x___.__xx__xx__x_xxxx_x_xxx__();
					userSettings.__x_x__x_x_x__xx__xxxxx_ = brainPlusUserId;
					userSettings._x______x_x___x___x__ = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxxx____xxxx__xxx__xx.Client;
					unitOfWork.__xx_x_x___xxxx__x__xx__(userSettings);
				}
				unitOfWork.____xxxx_x___x_();
			}
			// The source is loaded only after the unit of work is disposed, so it sees the records
			// written above.
			brainSource = __x__xxx_x__x_xx__xxxx_(brainId);
			if (brainSource._x___x_x_xx_xxx_x_____x(brainPlusUserId, password).___x__x____x__x_xxx_x___())
			{
				_xx____x__xx__x_x_xx__x();
				WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ brainInfo = __xxx___xxx_x_xx_x______(brainId, brainPlusUserId, false);
				WelreLio._xx_xx_x___xxx_x_xx__._xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new WelreLio._xx_xx_x___xxx_x_xx__.___xx_xx___xx_xxxxx_xx_x(brainInfo._x__xx_xxxx__x_xx__x___, brainInfo.___x___x___xxxxxxx__xxxx, false));
				WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x___x_____xxx__x___x_x pathResolver = __x__xxxx_xxxxx_xx____._x_xxx___xxxxx_____xxxx_(brainInfo);
				string attachmentSourceDirectory = _xx_xx__x___x__xx_x_xx._xx_x_xx________x_xx_x(brainPlusUserId, false);
				WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x__x_xx______x______xxx brainLocation = _x_xx__xx__xxx___xx_x_(brainId, brainPlusUserId);
				WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx___x__xx_x__xx_ brainResult = brainSource._xxx___x_x__xx___x__xx(brainPlusUserId);
				if (brainResult.___x__x____x__x_xxx_x___())
				{
					return new __x_x__xx_xx_x_xxxx___x_(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___._x_xx_xxx_x_xxxx_xxxx__x._xx__xxxxx___xxxxxxx_x_x(brainPlusUserId, brainResult.BrainSettings), brainId, brainSource, null, brainInfo, pathResolver, __xxx__x__xxxx__xx__xx_x._________xx_x__x_xx__, true, attachmentSourceDirectory, brainLocation, true);
				}
			}
			return null;
		}

		/// <summary>
		/// Moves a brain's record, link and directory from brainInfo's brain id to the new id
		/// carried by change. The old directory path is computed first, because the path depends on
		/// the current brain id. Single throws unless exactly one cached record and one stored link
		/// match the id pair.
		/// </summary>
		public void _x_x____x_x_xxx_xxxx___(WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ brainInfo, _xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ change)
		{
			string oldDirectory = __x__xxxx_xxxxx_xx____._xx_x_x_x_____x_xxxx_x_x(brainInfo);
			_xx__x_x___x_xx_____x___._xx_x__x_x__x__x__xx__ brainRecord = ____xxx_x_xxx_x__xxxxx.Single(record => record._xxxx__xx________x______ == brainInfo.___x___x___xxxxxxx__xxxx && record._xx_xxxx__xxx___x____ == brainInfo._x__xx_xxxx__x_xx__x___);
			brainRecord._xx_xxxx__xxx___x____ = change._xxxxxx_x_x______xx__xx_;
			using (_____x__xxx__xxxx_x_x_x.__xxxx_x_x_xxx_x___xxx_ unitOfWork = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx())
			{
				unitOfWork._xxx_x___xx_x_xx___xx__x(brainRecord);
				_xx__x_x___x_xx_____x___._x___xx____x_____x___x brainLink = ___xx__x_x_x_x_x__x_xx__._x_xx__x_x____xxx_xx_x__(brainRecord._xxxx__xx________x______).Single(link => link._xxx___x_xxx_x__xxxxxxx_ == brainInfo.___x___x___xxxxxxx__xxxx && link._x__xxxx_xxx__xxxx_xxx_x == brainInfo._x__xx_xxxx__x_xx__x___);
				brainLink._x__xxxx_xxx__xxxx_xxx_x = change._xxxxxx_x_x______xx__xx_;
				unitOfWork._xxx_x___xx_x_xx___xx__x(brainLink);
				WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ newBrainInfo = __xxx___xxx_x_xx_x______(change._xxxxxx_x_x______xx__xx_, brainInfo.___x___x___xxxxxxx__xxxx, false);
				string newDirectory = __x__xxxx_xxxxx_xx____._xx_x_x_x_____x_xxxx_x_x(newBrainInfo);
				// Creates the parent folder of the target first so Directory.Move has somewhere to
				// put it. Directory.Move throws if the target already exists. In that case the
				// unit of work's final call is skipped.
				Directory.CreateDirectory(new DirectoryInfo(newDirectory).Parent.FullName);
				Directory.Move(oldDirectory, newDirectory);
				unitOfWork.____xxxx_x___x_();
			}
			// The notification carries the new brain id with Guid.Empty, not the brainPlusUserId.
			WelreLio._xx_xx_x___xxx_x_xx__._xx_xxx___xx_x___x___x_._x_x_x_x__x_x_x_xxxxxx__(new WelreLio._xx_xx_x___xxx_x_xx__.___xx_xx___xx_xxxxx_xx_x(change._xxxxxx_x_x______xx__xx_, Guid.Empty, false));
		}

		/// <summary>
		/// Lets the caller change any field of the cached record through the delegate, then writes
		/// the whole record back. The delegate runs before the unit of work is opened.
		/// </summary>
		public void ___x___x_xx_xx_x__x_x_xx(WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ brainInfo, Action<_xx__x_x___x_xx_____x___._xx_x__x_x__x__x__xx__> update)
		{
			_xx__x_x___x_xx_____x___._xx_x__x_x__x__x__xx__ brainRecord = ____xxx_x_xxx_x__xxxxx.Single(record => record._xxxx__xx________x______ == brainInfo.___x___x___xxxxxxx__xxxx && record._xx_xxxx__xxx___x____ == brainInfo._x__xx_xxxx__x_xx__x___);
			update(brainRecord);
			using (_____x__xxx__xxxx_x_x_x.__xxxx_x_x_xxx_x___xxx_ unitOfWork = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx())
			{
				unitOfWork._xxx_x___xx_x_xx___xx__x(brainRecord);
				unitOfWork.____xxxx_x___x_();
			}
		}

		/// <summary>
		/// Stores the given time on the cached record and persists it. Single throws unless exactly
		/// one record matches brainInfo's id pair.
		/// </summary>
		public void _x_____x_xx_xx__xx__xx__(WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ brainInfo, DateTime time)
		{
			_xx__x_x___x_xx_____x___._xx_x__x_x__x__x__xx__ brainRecord = ____xxx_x_xxx_x__xxxxx.Single(record => record._xxxx__xx________x______ == brainInfo.___x___x___xxxxxxx__xxxx && record._xx_xxxx__xxx___x____ == brainInfo._x__xx_xxxx__x_xx__x___);
			brainRecord._____xx_xx__x_x_xx_x_x__ = time;
			using (_____x__xxx__xxxx_x_x_x.__xxxx_x_x_xxx_x___xxx_ unitOfWork = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx())
			{
				unitOfWork._xxx_x___xx_x_xx___xx__x(brainRecord);
				unitOfWork.____xxxx_x___x_();
			}
		}

		/// <summary>
		/// Loads the source for brainId on every call and copies two string values out of the
		/// user's brain settings.
		/// </summary>
		public void _xx__x___x______xxx__x_x(Guid brainId, Guid brainPlusUserId, out string ipAddress, out string vendTimeUtcText)
		{
			WelreLio._xx_xx_x___xxx_x_xx__._x_x____xxxxxx__xx_x____ brainSettings = __x__xxx_x__x_xx__xxxx_(brainId)._xxx___x_x__xx___x__xx(brainPlusUserId).BrainSettings;
			ipAddress = brainSettings._xxxxx__x_x_x_xxxx_x___;
			vendTimeUtcText = brainSettings.__xx_x_x_x_xxx_xx_xx__x_;
		}

		/// <summary>
		/// Takes brainPlusUserId and brainId from brainInfo and passes them in the order the
		/// private helper expects.
		/// </summary>
		public void _xxxx__xx_x_x_xxxxx__xx_(WelreLio._xx_xx_x___xxx_x_xx__._xxxxxxxxxxxx__xx__xxx_ brainInfo, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxxx____xxxx__xxx__xx openMode)
		{
			____x_x_xx__xxxxx__x___x(brainInfo.___x___x___xxxxxxx__xxxx, brainInfo._x__xx_xxxx__x_xx__x___, openMode);
		}

		/// <summary>
		/// Takes the ids in brainPlusUserId, brainId order and passes them straight through.
		/// </summary>
		public void _xxxx__xx_x_x_xxxxx__xx_(Guid brainPlusUserId, Guid brainId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxxx____xxxx__xxx__xx openMode)
		{
			____x_x_xx__xxxxx__x___x(brainPlusUserId, brainId, openMode);
		}

		/// <summary>
		/// Inserts or updates the user's settings with the open mode and a brain id text. In Client
		/// mode the text is empty; otherwise it is brainId.ToString(), a 36-character hyphenated
		/// form.
		/// </summary>
		private void ____x_x_xx__xxxxx__x___x(Guid brainPlusUserId, Guid brainId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxxx____xxxx__xxx__xx openMode)
		{
			using (_____x__xxx__xxxx_x_x_x.__xxxx_x_x_xxx_x___xxx_ unitOfWork = ___x____xxxx__x__x___.__x__x_x__xxxxxx__x__xx())
			{
				_xx__x_x___x_xx_____x___.__xx__xx__x_xxxx_x_xxx__ userSettings = _x_________xxxx_x__xxx_x(unitOfWork, brainPlusUserId, default(Guid?), false);
				string brainIdText = openMode == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxxx____xxxx__xxx__xx.Client ? "" : brainId.ToString();
				if (userSettings == null)
				{
					userSettings = new _xx__x_x___x_xx_____x___.__xx__xx__x_xxxx_x_xxx__();
					userSettings.__x_x__x_x_x__xx__xxxxx_ = brainPlusUserId;
					userSettings._x______x_x___x___x__ = openMode;
					userSettings._xx_xx_x_xxxx___x_______ = brainIdText;
					unitOfWork.__xx_x_x___xxxx__x__xx__(userSettings);
				}
				else
				{
					userSettings._x______x_x___x___x__ = openMode;
					userSettings._xx_xx_x_xxxx___x_______ = brainIdText;
					unitOfWork._xxx_x___xx_x_xx___xx__x(userSettings);
				}
				unitOfWork.____xxxx_x___x_();
			}
		}

		/// <summary>
		/// The logger is created once per type from a decoded name and shared by all instances.
		/// </summary>
		private static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger _xxxx_x__________x___x_ = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(_x___xxxxxxxx__x_x_____("ûÞØ\u0086¹³°\u008EÉ\u00AD\u0099\u0095aef7cKGPR7\u0006>?6\u0005", "'Ñ%\u0091\u0089@èiþô"));

		private static readonly string ___xx_x_xxxxxxxxx____x_ = _x___xxxxxxxx__x_x_____("", "ª§ö");

		private static readonly global::System.Text.RegularExpressions.Regex _xx_x_xx____xxx__x__ = new global::System.Text.RegularExpressions.Regex(_x___xxxxxxxx__x_x_____("Dt\0\u0010\ny-,;-\u0013Y5EQº×º±»", "ûñ\u009A\u0095¤Ü¥¿\x0007\x0089"));

		private static readonly global::System.Text.RegularExpressions.Regex __x_______x_xxx_x__xxx__ = new global::System.Text.RegularExpressions.Regex(_x___xxxxxxxx__x_x_____("+Í·\x0001\u0081¿ùúû©®¨\u0090³£\x0001\x007Fw}.-o~", ""));

		public static readonly string ____x_xxxxx_xx___x__x___ = _x___xxxxxxxx__x_x_____("Ó\u0010\x001AÆ\u0087ô", "Ù@Z");

		public static readonly string _x_xxxx_xxxx_x_x_______x = _x___xxxxxxxx__x_x_____("â©ª\u0084*±¸¾ú;", "@\u009Bæ\u0095ÝÄüÖ");

		public static readonly string __x_x_x___x___x_xxxxxxx_ = _x___xxxxxxxx__x_x_____("),¦²ÕúÂ.[\u009CÇ`\x0013Vòo:\u00006VÞø£<<Ê#ô´¼]k\x0016", "VUX¤\u0013,RÀ\u000CO");

		private static readonly string _x__xx_x_x_x_xxxx____xxx = WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x__xx_xx___x_x_xxx_x.__x_xxxxxxxx_xxx__;

		/// <summary>
		/// Static and starting false, this flag is shared by every instance in the process.
		/// </summary>
		private static bool _x__xxx___xx____x_x___ = false;

		/// <summary>
		/// Exception that carries a list of integer pairs and a list of integers. The constructor
		/// stores the given list references as they are, without copying them.
		/// </summary>
		private class _x_____xxx___x__x_xxx_x : Exception
		{
			public readonly List<Tuple<int, int>> _xx_x_______x_x_x_xx_x__;

			public readonly List<int> _xxxxx_x____x_x_xxxx_xx_;

			public _x_____xxx___x__x_xxx_x(List<Tuple<int, int>> ranges, List<int> indexes)
			{
				_xx_x_______x_x_x_xx_x__ = ranges;
				_xxxxx_x____x_x_xxxx_xx_ = indexes;
			}
		}
	}
}
