/*
 * Validates access codes and serves keyed text entries from resources embedded in the assembly.
 * LocalSecurity hashes a stored name, a request value and a key built in its constructor with
 * SHA-256, and accepts a check code that matches one of two request forms. The static helper
 * copies the embedded resources for a chosen key to disk and parses them into two static
 * dictionaries. Filter then looks up entries by key and index and formats them.
 * ExpressionDictionaryFill must run before Filter, because Filter only reads the dictionaries that
 * it fills; extension methods that build date and time display strings joined by SEPARATOR sit
 * alongside.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio
{
    namespace Access
    {
        /// <summary>
        /// Holds the name given to the constructor and a query key derived from it; both fields are
        /// readonly, so an instance does not change after construction.
        /// </summary>
        public sealed class LocalSecurity
        {
            private readonly string localSecurityQueryKey;
            private readonly string localSecurityName;

            /// <summary>
            /// The loop runs for i = 5425, 5096, 4767, 4438 and 4109, then stops at 3780. Each pass
            /// appends the number and then the character at index num, so the query key is
            /// _localSecurityKey followed by five number-and-character pairs, and localName must
            /// hold at least five characters.
            /// </summary>
            public LocalSecurity(string value)
            {
                localSecurityName = value;
                StringBuilder stringBuilder = new StringBuilder(_localSecurityKey);
                int num = 0;
                string localName = Decode("", "");
                for (int i = 5425; i > 4000; i -= 329)
                {
                    stringBuilder.Append(i.ToString());
                    stringBuilder.Append(localName[num]);
                    num++;
                }
                localSecurityQueryKey = stringBuilder.ToString();
            }

            /// <summary>
            /// The sum of the first four key characters, cast to char, gives c, so the key needs at
            /// least four characters. Character i is XORed with (c + 7 * i) % 255; if c were 100,
            /// indices 0, 1 and 2 would use 100, 107 and 114. XOR undoes itself, so applying the
            /// same key twice gives back the input.
            /// </summary>
            private static string Decode(string value, string key)
            {
                char c = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] array = value.ToCharArray();
                for (int num = 0; num < array.Length; num++)
                {
                    array[num] = (char)(array[num] ^ (c + num * 7) % 255);
                }
                return new string(array);
            }

            /// <summary>
            /// Accepts the code if it equals either the hash over time, version key and mode, or
            /// the hash over the time alone; the first form is tried first.
            /// </summary>
            public bool ValidAccess(DateTime utcNow, int modVerifyKey, Options.LocalSecurityMode allowedModes, string checkCode)
            {
                if (IsRequestCodeMatch(utcNow, modVerifyKey, allowedModes) == checkCode)
                {
                    return true;
                }
                if (IsRequestCodeMatch(utcNow.ToBinary().ToString()) == checkCode)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Despite its name, this returns the hash for the request instead of comparing it. The
            /// binary form of the time, the version key and the numeric mode are concatenated with
            /// no separator between them.
            /// </summary>
            public string IsRequestCodeMatch(DateTime utcNow, int versionKey, Options.LocalSecurityMode mode)
            {
                return IsRequestCodeMatch(string.Format("{0}{1}{2}", utcNow.ToBinary(), versionKey, (int)mode));
            }

            /// <summary>
            /// The stored name comes before the request value and the query key after it, so the
            /// same value gives different hashes for different names.
            /// </summary>
            private string IsRequestCodeMatch(string value)
            {
                return IsRequestCodeMatchHash(localSecurityName + value + localSecurityQueryKey);
            }

            /// <summary>
            /// The UTF-8 bytes of the input are hashed, and each of the 32 result bytes is
            /// formatted with the same format string and appended in order.
            /// </summary>
            private static string IsRequestCodeMatchHash(string value)
            {
                SHA256Managed sHA256Managed = new SHA256Managed();
                StringBuilder stringBuilder = new StringBuilder();
                byte[] array = sHA256Managed.ComputeHash(Encoding.UTF8.GetBytes(value), 0, Encoding.UTF8.GetByteCount(value));
                foreach (byte b in array)
                {
                    stringBuilder.Append(b.ToString(Decode("L\t", ";í6Ô¯z\u001Añ¬Y2'")));
                }
                return stringBuilder.ToString();
            }

            /// <summary>
            /// Static initializers run before any instance constructor, so this value is ready when
            /// the constructor copies it into its StringBuilder.
            /// </summary>
            private static readonly string _localSecurityKey = Decode("äÑË±\u009F\u0094òüÂ©¾Ú;aU.,J~l\u000Fpx", "");
        }

        public static class __WelreLioExpressionHelper
        {
	        /// <summary>
	        /// The guard flag is set before any work is done, so later calls return at once, even
	        /// if an earlier call threw partway through.
	        /// </summary>
	        public static void ExpressionDictionaryFill(DataContextBase _context, Configuration.OperationConfiguration _operation, string _localBrainKey)
	        {
            	// Filling the Expression List
                // ---------------------------

		        if (_doPopulateBrainKeyDictionaries)
		        {
	            	return;
	            }

	            _doPopulateBrainKeyDictionaries = true;

	            // BrainKeys starts with only DefaultBrainKey, so a count below two means the
	            // resource names have not been scanned into it yet.
	            if (BrainKeys.Count < 2)
	            {
		            __ExpressionFitSourceFile(_context._doOpenSystemConfig);
	            }

	            // Entity.Match picks the key to use from the requested key and the known keys,
	            // with BASE_BRAIN_KEY as its last argument.
	            string _decryptValue = Entity.Match(_localBrainKey, BrainKeys, BASE_BRAIN_KEY);
		        __ExpressionCreateConfigFile(_context, _operation, _decryptValue);
		        // The base key's resource is always written out, but only once when it is also the
		        // matched key.
		        if (_decryptValue != BASE_BRAIN_KEY)
		        {
		        	__ExpressionCreateConfigFile(_context, _operation, BASE_BRAIN_KEY);
		        }

		        string _brainConfigPath = Decode("", "ñßd\u0018(È") + _decryptValue + Decode("\u007F,'\u0012", "");
                string _localDecrypt = _operation.ResolvePath(_brainConfigPath);
                string _brainBasePath = Decode("ßõÂÉÃßÇ¥¿»¶\u008E¸", "") + BASE_BRAIN_KEY + Decode("\u0004E@K", "mõ?\u0087\u0089ÚqKÂá\u009D|K");
                string _baseDecrypt = _operation.ResolvePath(_brainBasePath);
		        string _globalDecrypt = _operation.ResolvePath(SYSTEM_CONFIG_PATH);
		        // The result also decides later whether Filter puts a prefix on local-mode
		        // entries. When the global file exists, it is loaded in place of the file for the
		        // matched key.
		        _doDirectoryCheckConfigFile = File.Exists(_globalDecrypt);
                string _brainConfigFile = _doDirectoryCheckConfigFile ? _globalDecrypt : _localDecrypt;

				Logger.Info(LogText.Format(Decode("", "Ï¬SeÆHr¶Ü\u0008*"), new object[] { _brainConfigFile }), 68);
		        // The main dictionary comes from the chosen file and the local-mode dictionary
		        // from the base key's file; both replace the previous dictionaries.
		        _DecryptEntity = __ExpressionLoadFile(_context, _brainConfigFile);
		        _DecryptEntityLocalMode = __ExpressionLoadFile(_context, _baseDecrypt);
	        }

	        /// <summary>
	        /// Only the second-to-last dotted segment of each resource name is examined; for
	        /// "A.B.Name.ext" that is "Name". The part after the last separator becomes the key; if
	        /// the separator is missing, LastIndexOf gives -1 and the whole segment is used.
	        /// </summary>
	        private static void __ExpressionFitSourceFile(bool system)
	        {
				string[] _localLookup = Assembly.GetAssembly(typeof(__WelreLioExpressionHelper)).GetManifestResourceNames();
				List<string> _local = new List<string>();
				List<string> _localSystem = new List<string>();

				foreach (string _localValue in _localLookup)
				{
					string[] _localNames = _localValue.Split('.');
					if (_localNames.Length >= 2)
					{
						string _localDirectory = _localNames[_localNames.Length - 2];
						if (_localDirectory.StartsWith(NAME_SPACE))
						{
							int _localSeperatorMarker = _localDirectory.LastIndexOf(Decode("§", "åôLÑfî}"));
							string _localValidValue = _localDirectory.Substring(_localSeperatorMarker + 1);
							// A name is tested against NAME_SPACE_SYSTEM only after it has passed
							// the NAME_SPACE test, so system resources are counted only when they
							// also start with NAME_SPACE.
							if (_localDirectory.StartsWith(NAME_SPACE_SYSTEM))
							{
								_localSystem.Add(_localValidValue);
							}
							else
							{
								_local.Add(_localValidValue);
							}
						}
					}
				}

				// In system mode, keys that have no matching system resource are dropped.
				if (system)
				{
					_local = _local.Where(p => _localSystem.Contains(p)).ToList();
				}

				// Sorted keys are appended after DefaultBrainKey, which stays first.
				_local.Sort();
				BrainKeys.AddRange(_local);
	        }

	        /// <summary>
	        /// File.Create truncates any existing file, so each call rewrites the extracted copy.
	        /// If GetManifestResourceStream finds no resource with the name it is given, it returns
	        /// null, and the copy then throws.
	        /// </summary>
	        private static void __ExpressionCreateConfigFile(DataContextBase _context, Configuration.OperationConfiguration _operation, string _localBrainKey)
	        {
				string _localResourceManifistSource = NAME_SPACE + _localBrainKey + Decode("7T_Z", "");
				string _localConfigResourceManifistSource = NAME_SPACE_SYSTEM + _localBrainKey + Decode("", "");
        		Assembly _assembly = Assembly.GetAssembly(typeof(__WelreLioExpressionHelper));
			    string _localFilePath = _operation.ResolvePath(_localResourceManifistSource);
			    Directory.CreateDirectory(Path.GetDirectoryName(_localFilePath));
			    using (Stream _localDstream = File.Create(_localFilePath))
		        {
		            using (Stream _localResourceStream = _assembly.GetManifestResourceStream(Decode("", "§\u0019þ\u0011y") + _localResourceManifistSource))
		            {
		                _localResourceStream.CopyTo(_localDstream);
		            }
		            // In system-config mode, the system resource is appended to the same file
		            // directly after the main resource, so one parsed file holds the entries of
		            // both.
		            if (_context._doOpenSystemConfig)
		            {
			            using (Stream _localResourceStreamConfig = _assembly.GetManifestResourceStream(Decode("", "§³\u0098{&") + _localConfigResourceManifistSource))
			            {
			                _localResourceStreamConfig.CopyTo(_localDstream);
			            }
			        }
                }
	        }

	        private static string Decode(string value, string key)
	        {
		        char _localByte = (char)(key[0] + key[1] + key[2] + key[3]);
		        char[] _localArray = value.ToCharArray();
		        for (int i = 0; i < _localArray.Length; i++)
		        {
			        _localArray[i] = (char)(_localArray[i] ^ (_localByte + i * 7) % 255);
		        }
 
		        return new string(_localArray);
	        }

		    /// <summary>
		    /// Blank lines are skipped. A line that starts with the two-character marker sets the
		    /// section prefix for every later line, until the next marker. Any other line is split
		    /// on '|': its first field, together with the section, forms the key, and the other
		    /// fields become its values.
		    /// </summary>
		    private static Dictionary<string, string[]> __ExpressionLoadFile(DataContextBase _context, string _localFilePath)
		    {
			    Dictionary<string, string[]> _localDecrypt = new Dictionary<string, string[]>();

		        // load the file
		        // -------------

		        string[] _local = File.ReadAllLines(_localFilePath);
		        for (int _ix = 0; _ix < _local.Length; _ix++)
		        {
		        	_local[_ix] = _local[_ix].Trim();
		        }

		        // Entries that come before the first marker line get an empty section prefix.
		        string _localBrainMultiple = "";

		        foreach (string _localValue in _local)
		        {
		            if (!string.IsNullOrWhiteSpace(_localValue))
		            {
		                if (_localValue.StartsWith(Decode("êó", "Ù¥À\u0089xë}ô\u001D´\u0097\rF")))
		                {
		                    _localBrainMultiple = _localValue.Substring(2).Trim();
		                    continue;
		                }
				        // StringSplitOptions.RemoveEmptyEntries drops empty fields, so a value's
				        // position in the array counts only non-empty fields.
				        string[] _localSplit = _localValue.Replace(Decode("ñÚ", "©\t¬NäÔUí\u008Fë"), Decode("L", "½*J\u0014\u008E½¤")).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				        if (_context.Platform != Options.OperationPlatform.Windows)
				        {
							// Off Windows, a value field that ends in a bracketed underscore pair
							// is cut before the bracket. For "Save(_S)", '_' is at index 5 and the
							// length is 8 = 5 + 3, so the text from index 4 is removed, leaving
							// "Save". A further one-character token is then removed from each
							// field that contained '_'.
							for (int _id = 1; _id < _localSplit.Length; _id++)
							{
								if (StringExtensions.Contains(_localSplit[_id], '_'))
								{
									int _localMarker = _localSplit[_id].IndexOf('_');
									if (_localSplit[_id].Length == _localMarker + 3 && _localMarker > 1 &&
										_localSplit[_id][_localMarker - 1] == '(' &&
										_localSplit[_id][_localMarker + 2] == ')')
									{
										_localSplit[_id] = _localSplit[_id].Remove(_localMarker - 1);
									}
									_localSplit[_id] = _localSplit[_id].Replace(Decode("X", ""), "");
								}
							}
						}

		                string _localKey = _localBrainMultiple + Decode("\u0001", "\"ËÕkØ\u0001\u0092Ê") + _localSplit[0];
		                // A duplicate key in one file throws, and the exception message includes
		                // the key.
		                if (_localDecrypt.ContainsKey(_localKey))
		                {
		                    throw new Exception(Decode("WoQDFU\\0.r2\u0005\u001EN\u001C\u0012£æþûþÊÄÎÚ¶\u00A0¿¹äÅ", "9Á¯hß[/ç") + _localKey);
		                }
		                _localDecrypt.Add(_localKey, _localSplit.Skip(1).ToArray());
		            }
		        }

		        return _localDecrypt;
	        }

	        /// <summary>
	        /// If the key is in neither dictionary, this returns an error text that includes the
	        /// key and the index. An index past the end of the value array falls back to element 0;
	        /// for example, index 3 on a two-element entry returns the first value.
	        /// </summary>
	        public static string Filter(string _brainKey, int _miss = 0, bool _doLocalMode = false)
	        {
		        bool _localFilterReadOnlySource = _DecryptEntity.ContainsKey(_brainKey);
		        if (!_localFilterReadOnlySource && !_DecryptEntityLocalMode.ContainsKey(_brainKey))
		        {
		            return LOCAL_ERROR + _brainKey + Decode("¸¥\u0086", "+sªOq\u001Bú.åã") + _miss.ToString();
		        }

		        if (_localFilterReadOnlySource && !_doLocalMode)
		        {
		            return _miss < _DecryptEntity[_brainKey].Length ? _DecryptEntity[_brainKey][_miss] : _DecryptEntity[_brainKey][0];
		        }

				// Local-mode values get a prefix only when the global config file was found during
				// fill.
				string _local = _doDirectoryCheckConfigFile ? Decode("\t", "Y\u0003:\u008C") : "";
		        return _local + (_miss < _DecryptEntityLocalMode[_brainKey].Length ? _DecryptEntityLocalMode[_brainKey][_miss] : _DecryptEntityLocalMode[_brainKey][0]);
	        }

	        public static string Filter(string _brainKey, params string[] args)
	        {
		        // Uses the entry at index 0.
		        return Filter(_brainKey, 0, args);
	        }

	        public static string Filter(string _brainKey, int _miss, params string[] args)
	        {
		        try
		        {
			        // If formatting the main entry throws, for example because it has more
			        // placeholders than args, the error is logged and the local-mode entry is
			        // formatted instead. An exception from that second attempt is not caught and
			        // reaches the caller.
			        string _errorMessage = Filter(_brainKey, _miss, false);
		            return string.Format(_errorMessage, args).Trim();
			    }
		        catch (Exception _localException)
		        {
			        Logger.Error(LogText.Format(Decode("", "4.\u0098Ì\u0099+") + _brainKey + Decode("\u008FßÓ\u00A0®ªù", "") + string.Format("{0}", _miss) + Decode("l}", "!¨\u000E~÷4õQÐï\u009Cñt") + string.Format("{0}", _localException), Array.Empty<object>()), 230);
			        string _out = Filter(_brainKey, _miss, true);
			        return string.Format(_out, args).Trim();
			    }
	        }

	        // Format Codes
	        // ------------

	        public static string ToLongDisplayString(this DateTime value, bool withFirstDate, bool withSecondDate, 
		        bool withThirdDate, bool withTime, bool useAlternateTime)
	        {
		        // Create a list of the parts and combine them so we dont 
		        // have to check every value to construct the format options
		        // ---------------------------------------------------------

		        List<string> format = new List<string>();

		        // The date parts are added in a fixed order (first, second, third) and joined, so
		        // any subset of the flags works. If every flag is false, dateFormat and timeFormat
		        // are both empty and "" is returned.
		        if (withFirstDate)
		        {
			        format.Add(value.ToString(Decode("", "")));
		        }
		        if (withSecondDate)
		        {
			        format.Add(value.ToString(Decode("\u008A", "")));
		        }
		        if (withThirdDate)
		        {
			        format.Add(value.ToString(Decode("tmb[", "0X\u0082\u0002Ãs")));
		        }

		        string dateFormat = string.Join(Decode("CV", "È\u0099Ï=Úå|M\u0007"), format.ToArray());
		        string timeFormat = "";

		        // The time flag picks one of two time formats; useAlternateTime has no effect when
		        // withTime is false.
		        if (withTime)
		        {
			        if (!useAlternateTime)
			        {
				        timeFormat = value.ToString(Decode("Ã", "U9y¯`·6Ã"));
			        }
			        else
			        {
				        timeFormat = value.ToString(Decode("À", "\ra:ëú\u0093Jíð\u0094äªã\u0098"));
			        }
		        }

		        // Determine the proper string format based on which values
		        // are true
		        // --------------------------------------------------------

		        if (!string.IsNullOrEmpty(dateFormat) && !string.IsNullOrEmpty(timeFormat))
		        {
			        return string.Join(SEPARATOR, dateFormat, timeFormat);
		        }
		        else if (!string.IsNullOrEmpty(dateFormat))
		        {
			        return dateFormat;
		        }
		        else
		        {
			        return timeFormat;
		        }
	        }

	        /// <summary>
	        /// Works like ToLongDisplayString with two date parts instead of three, and uses its
	        /// own format strings and joiner.
	        /// </summary>
	        public static string ToShortDisplayString(this DateTime value, bool withFirstDate, bool withSecondDate, 
		        bool withTime, bool useAlternateTime)
	        {
		        List<string> format = new List<string>();

		        if (withFirstDate)
		        {
			        format.Add(value.ToString(Decode("", "¬PüMÔ")));
		        }
		        if (withSecondDate)
		        {
			        format.Add(value.ToString(Decode("", "ªs´\u0089\u00AD:\u000E")));
		        }

		        string dateFormat = string.Join(Decode("\u0082\u0095", "ª&¿\u001EÂºÖ"), format.ToArray());
		        string timeFormat = "";

		        if (withTime)
		        {
			        if (!useAlternateTime)
			        {
				        timeFormat = value.ToString(Decode("\0", "ìÜ@j\u0083/¡Ö"));
			        }
			        else
			        {
				        timeFormat = value.ToString(Decode("¢", ""));
			        }
		        }

		        if (!string.IsNullOrEmpty(dateFormat) && !string.IsNullOrEmpty(timeFormat))
		        {
			        return string.Join(SEPARATOR, dateFormat, timeFormat);
		        }
		        else if (!string.IsNullOrEmpty(dateFormat))
		        {
			        return dateFormat;
		        }
		        else
		        {
			        return timeFormat;
		        }
	        }

	        /// <summary>
	        /// Takes a single date format, so no joiner is needed before SEPARATOR combines the
	        /// date with the time.
	        /// </summary>
	        public static string ToDisplayString(this DateTime value, bool withDate, bool withTime,
		        bool useAlternateTime)
	        {
		        string dateFormat = "";
		        string timeFormat = "";

		        if (withDate)
		        {
			        dateFormat = value.ToString(Decode("ä", "pT\u0090+±ÀÝk!\n.\u0004ç"));
		        }
		        if (withTime)
		        {
			        if (!useAlternateTime)
			        {
				        timeFormat = value.ToString(Decode("\u00AD", "!\u0082{Ú6¬ÓóZ\u001B½¾\u0094¥"));
			        }
			        else
			        {
				        timeFormat = value.ToString(Decode("=", ""));
			        }
		        }

		        if (!string.IsNullOrEmpty(dateFormat) && !string.IsNullOrEmpty(timeFormat))
		        {
			        return string.Join(SEPARATOR, dateFormat, timeFormat);
		        }
		        else if (!string.IsNullOrEmpty(dateFormat))
		        {
			        return dateFormat;
		        }
		        else
		        {
			        return timeFormat;
		        }
	        }

	        /// <summary>
	        /// SpecifyKind changes only the Kind label and keeps the ticks, so an input of Local or
	        /// Unspecified kind showing 12:00 is read as 12:00 UTC and then shifted by the local
	        /// offset.
	        /// </summary>
	        public static DateTime ToLocalFromUtc(DateTime value)
	        {
		        // Treat the value as UTC and convert it to the local time.
		        // --------------------------------------------------------

		        return DateTime.SpecifyKind(value, DateTimeKind.Utc).ToLocalTime();
	        }

	        public static readonly string DefaultBrainKey = Entity.DefaultName;
	        /// <summary>
	        /// The list is public and mutable; when any keys beyond the first are present,
	        /// ExpressionDictionaryFill skips the resource scan.
	        /// </summary>
	        public static List<string> BrainKeys = new List<string>() { DefaultBrainKey };
	        private static readonly string SYSTEM_CONFIG_PATH = Decode(")\u0003\u0010\u001Bíáõ÷éÍÄÜ\u0097´¿º", "");
	        private static readonly string BASE_BRAIN_KEY = Decode("´¶ò³¾", "ò54uªIòfE\u0094ù\u0006#Ö");
	        private static readonly string LOCAL_ERROR = Decode("¡\u009B\u0098bfxb~RD[Ubvp", "");
	        private static readonly ILogger Logger = LogManager.GetLogger(Decode("m(\"\u000C'=\n\u0004_+\u0006õ£ØôÁÈÜÞÄ¤¸ºµ\u008F", ""));
	        /// <summary>
	        /// Both dictionaries stay empty until ExpressionDictionaryFill replaces them; before
	        /// that, Filter returns the error text for every key.
	        /// </summary>
	        private static Dictionary<string, string[]> _DecryptEntity = new Dictionary<string, string[]>();
	        private static Dictionary<string, string[]> _DecryptEntityLocalMode = new Dictionary<string, string[]>();
	        private static bool _doPopulateBrainKeyDictionaries = false;
	        private static bool _doDirectoryCheckConfigFile = false;
	        /// <summary>
	        /// Resource names must start with this prefix to become keys; it is also the start of
	        /// the path for each extracted resource file.
	        /// </summary>
	        private static readonly string NAME_SPACE = Decode("{Q&-?3\u001B\t\u001B\u001F\u0012êÔ", "");
	        private static readonly string NAME_SPACE_SYSTEM = Decode("¤\u0080\u0095\u009Ciei{UA@Xb\t$00\u000C\u00021", "");
	        /// <summary>
	        /// Joins the date part to the time part in all three display methods.
	        /// </summary>
	        public static readonly string SEPARATOR = Decode("qD", "");
	    }
	}
}
