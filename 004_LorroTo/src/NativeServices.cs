/*
 * Implements the macOS side of the core and client native-utility interfaces: Spotlight file
 * search, directory change watching, setting a Finder flag through AppleScript, reading free disk
 * space and moving files to the Trash. SearchFiles turns the user's text into a predicate through
 * EscapeQueryText and BuildSpotlightQuery. It then runs an NSMetadataQuery on the UI thread and
 * blocks its caller until the finish notification supplies the paths. WatchDirectory keeps one
 * FSEventStream in a field and forwards its events as FileChangeEvent objects to the
 * FileSystemService given to the constructor. Most literal text is produced at run time by Decode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Foundation;
using CoreServices;
using WelreLio.Client;
using AppKit;
using WelreLio.Sys.Logging;
using WelreLio.Core;

namespace LorroTo
{
	public class NativeServices : INativeCoreUtilities, INativeClientUtilities
	{
		/// <summary>
		/// Shared logger for the class; its name comes from Decode, like most literals here.
		/// </summary>
		static readonly ILogger Log = LogManager.GetLogger(Decode("\\gs_VJ[W\r&-{\u0012\u0002\u001E\u0018\u000E\u001AÅâæþ÷ÝÙÛÍ\u008C¡£¶", "çs>n_"));
		/// <summary>
		/// Characters that EscapeQueryText replaces before search terms are placed in the Spotlight
		/// predicate.
		/// </summary>
		static readonly string ReservedQueryChars = Decode("HQ\u0017}gow\u0007FMF\\QÜ·ºÃäûÐèÇùó÷õòÙÂÍÕ=\u0004\u001A", "");

		/// <summary>
		/// _eventStream holds the single active watcher and is replaced by each WatchDirectory
		/// call; _fileSystem receives the change events that watcher produces.
		/// </summary>
		private FSEventStream _eventStream;		readonly FileSystemService _fileSystem;
		/// <summary>
		/// Cap on paths returned by one search; matches past it are dropped even when Spotlight
		/// found more.
		/// </summary>
		private const int MaxSearchResults = 300;

		public NativeServices(FileSystemService fileSystem)
		{
			_fileSystem = fileSystem;
		}

		public string GetPlatformName()
		{
			return Decode("Ko}nzRDWZb\u00075\";", "ì\u0082ÑÁ=\n:");
		}

		/// <summary>
		/// XORs each character with a mask that depends on its position. The seed is the sum of the
		/// key's first four character codes, and character i uses (seed + i*7) % 255, since % binds
		/// tighter than ^. For seed 400 and i = 2 the mask is 414 % 255 = 159. Because XOR is its
		/// own inverse, the same call turns plain text into stored text and back.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public string FormatFileSize(long size)
		{
			return FileSizeFormatter.Format(size);
		}

		public List<string> SearchFiles(string folder, string queryText, bool searchFolder, bool searchComputer)
		{
			// A missing folder yields an empty list before any query is built or timed.
			if (!Directory.Exists(folder))
			{
				Log.Info(LogFormatter.Format(string.Concat(new string[]
				{
					Decode("Ec}}LCLFX*sp#6\0L\u0017\u0013óíìâòÖÒ\u0092", ""),
					folder,
					Decode("", "á¹p¤(¯|\u0094°")
				})));
				return new List<string>();
			}
			// The stopwatch times the whole search for the log lines, from predicate building
			// through result gathering.
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			string predicateFormat = BuildSpotlightQuery(queryText);
			// BuildSpotlightQuery returns null when no include terms remain, for example for blank
			// input, so no query is started.
			if (predicateFormat == null)
			{
				Log.Info(LogFormatter.Format(Decode("ñ×©©\u0080¿\u0080\u009A\u008C\u009EÇ%b|:SM\\CQ08r0\u000EG", "p®\u0095\u0003Æ") + string.Format("{0}", stopwatch.ElapsedMilliseconds)));
				return new List<string>();
			}
			// The query runs on the UI thread through Xwt; this source carries its results back to
			// the calling thread, which blocks on Task.Result at the end.
			TaskCompletionSource<List<string>> completion = new TaskCompletionSource<List<string>>();
			Xwt.Application.Invoke(delegate
			{
				NSObject updateObserver = null;  //used to avoid xamarin.mac Dispose exception
				NSObject finishObserver = null; //used to avoid xamarin.mac Dispose exception
				
				NSMetadataQuery query = new NSMetadataQuery();
				// The update observer only logs; live updates after the first gather are not
				// collected.
				updateObserver = NSMetadataQuery.Notifications.ObserveDidUpdate(delegate(object sender, NSNotificationEventArgs e)
				{
					Log.Info(LogFormatter.Format(Decode("NTCphBNPL^\u001781)\u001BI]W1çÿöè×ÍëßÙ\u0091»¶¸\u0094\u0082", "3V\u000Fg»Eïá")));
				});
				// Results are read once, when initial gathering finishes; the query is stopped
				// first so live updating ends before the results are walked.
				finishObserver = NSMetadataQuery.Notifications.ObserveDidFinishGathering(delegate(object sender, NSNotificationEventArgs e)
				{
					query.StopQuery();
					
					updateObserver.Dispose(); //used to avoid xamarin.mac Dispose exception
					finishObserver.Dispose(); //used to avoid xamarin.mac Dispose exception
					
					int resultCount = (int)query.ResultCount;
					List<string> paths = new List<string>();
					// i walks the Spotlight results while found counts accepted paths; the loop
					// ends at whichever limit comes first, so at most 300 paths are returned.
					for (int found = 0, i = 0; i < resultCount && found < MaxSearchResults; i++)
					{
						NSMetadataItem item = query.ResultAtIndex(i) as NSMetadataItem;
						bool hasPath = item != null && item.Path != null;
						if (hasPath)
						{
							// searchFolder accepts paths that start with folder, ignoring case,
							// and searchComputer accepts paths that do not. With folder
							// "/Users/a/Docs", "/users/a/docs/x.txt" passes only under
							// searchFolder and "/tmp/y" passes only under searchComputer; with
							// both flags every path passes.
							bool matches = (searchFolder && (item.Path as NSString).ToString().StartsWith(folder, StringComparison.OrdinalIgnoreCase)) || (searchComputer && !(item.Path as NSString).ToString().StartsWith(folder, StringComparison.OrdinalIgnoreCase));
							if (matches)
							{
								paths.Add(item.Path);
								found++;
							}
						}
					}
					// Unblocks the caller waiting on completion.Task.Result.
					completion.SetResult(paths);
					Log.Info(LogFormatter.Format(Decode("SuOOb]^4.<aB", "-þ+½¼Ý\u0082ë") + string.Format("{0}", query.ResultCount) + Decode("Ýwi`oM\\\\\u0016M6$1<\u0013\u0014\u000B\u0011\\êä±", "¦\u0083ij\u000Câ\u0089ñu") + string.Format("{0}", stopwatch.ElapsedMilliseconds)));
				});
				query.Predicate = NSPredicate.FromFormat(predicateFormat);
				// Scope follows the two flags: both flags search the folder plus the local
				// computer, one flag searches just its own scope, and neither flag raises an
				// exception.
				if (searchFolder && searchComputer)
				{
					query.SearchScopes = new NSObject[]
					{
						new NSString(folder),
						NSMetadataQuery.LocalComputerScope
					};
				}
				else if (searchFolder)
				{
					query.SearchScopes = new NSObject[]
					{
						new NSString(folder)
					};
				}
				else
				{
					if (!searchComputer)
					{
						throw new Exception(Decode("ÍåäøÌÎÊ\u0095Ï¦«£»·Æ\u009E\u0097\u0094so", ""));
					}
					query.SearchScopes = new NSObject[]
					{
						NSMetadataQuery.LocalComputerScope
					};
				}
				// Orders results by content relevance, highest first (ascending is false), so the
				// 300-path cap keeps the most relevant matches.
				query.SortDescriptors = new NSSortDescriptor[]
				{
					new NSSortDescriptor((string)NSMetadataQuery.ResultContentRelevanceAttribute, false)
				};
				Log.Info(LogFormatter.Format(Decode("", "\u001Bj\u00A0c\u008F") + queryText + Decode("©µõÍ\u008A\u0096", "") + folder + Decode(",2jTF\\AU--q9+F", "\u001C|Çª\u00A0") + string.Format("{0}", stopwatch.ElapsedMilliseconds)));
				query.StartQuery();
			}, true);
			// Blocks until the finish observer calls SetResult.
			return completion.Task.Result;
		}

		/// <summary>
		/// Copies text one character at a time. Each character found in ReservedQueryChars is
		/// replaced by a fixed decoded string instead of being kept; all other characters pass
		/// through unchanged.
		/// </summary>
		private string EscapeQueryText(string text)
		{
			StringBuilder builder = new StringBuilder();
			string source = text;
			for (int i = 0; i < source.Length; i++)
			{
				char c = source[i];
				if (ReservedQueryChars.IndexOf(c) > -1)
				{
					builder.Append(Decode("Ý", "î÷®h\u0006'W\u001B»A"));
				}
				else
				{
					builder.Append(c);
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Escapes the text, then splits it on spaces; runs of spaces yield no empty terms. Each
		/// term goes to the include or exclude list by its first character, and exclude terms lose
		/// that character. Include terms fill three consecutive groups, each term rendered as a
		/// clause over the same field and operator. Exclude terms, if any, add a final group with
		/// three clauses per term. With only exclude terms, or none at all, the result is null.
		/// </summary>
		private string BuildSpotlightQuery(string queryText)
		{
			queryText = EscapeQueryText(queryText);
			string[] terms = queryText.Split(new char[]
			{
				' '
			}, StringSplitOptions.RemoveEmptyEntries);
			List<string> includeTerms = new List<string>();
			List<string> excludeTerms = new List<string>();
			string[] array = terms;
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				if (text.StartsWith(Decode("=", "¦Ê.pËàÙúns\u001C5ôÐ"), StringComparison.Ordinal))
				{
					excludeTerms.Add(text.Substring(1));
				}
				else
				{
					includeTerms.Add(text);
				}
			}
			string result;
			if (includeTerms.Count == 0)
			{
				result = null;
			}
			else
			{
				string field = Decode("", "S²¡\u0004\\3\u0017B4\u0011ðCT´");
				string op = Decode("È¥©", "");
				StringBuilder builder = new StringBuilder();
				builder.Append(Decode("¦½", ""));
				int index = 0;
				foreach (string term in includeTerms)
				{
					// The separator goes only between clauses, so a single term gives a group with
					// no joiner.
					if (index > 0)
					{
						builder.Append(Decode("\u001Celq", "\u008FSíkÃSà\u001AÇ4"));
					}
					builder.Append(string.Concat(new string[]
					{
						Decode("sRbd@^/\u001D5/*&\u0003\u001D\u000Eäæû¶", ""),
						field,
						Decode("\u009E", "Ü<\u0017\u00958Ñ}"),
						op,
						Decode("Ü¨¨", ""),
						term,
						Decode("\u001F", "")
					}));
					index++;
				}
				builder.Append(Decode("U£öí¸·", "<ø\u00170\u008Cm\t"));
				index = 0;
				foreach (string term in includeTerms)
				{
					if (index > 0)
					{
						builder.Append(Decode("Q^Y¦", "\rÎì¨R"));
					}
					builder.Append(string.Concat(new string[]
					{
						Decode("", "XFä@\u009F\u000E"),
						field,
						Decode("Ü", "´=l)¿â<"),
						op,
						Decode("V2>", "m»À!\u008FR\u001B"),
						term,
						Decode("Ð", "é\u000BÑ1Oh")
					}));
					index++;
				}
				builder.Append(Decode("\u0093á´³öõ", "\t\u0099¯hÔ¯"));
				index = 0;
				foreach (string term in includeTerms)
				{
					if (index > 0)
					{
						builder.Append(Decode("`ahu", "Û\u001CdãÐòx"));
					}
					builder.Append(string.Concat(new string[]
					{
						Decode("Q\u000C\u000C\u0006\"8\t?\u001B\rìâ®", "zMÇª\u0011©V"),
						field,
						Decode("O", "ÜU]\u0084½õÊ$iÊ&äÃq"),
						op,
						Decode("Ï¹\u0087", "$\u008B8ª*"),
						term,
						Decode("9", "\u001Fm\u0084\réÄêéÎ÷(")
					}));
					index++;
				}
				builder.Append(Decode("ª£", "\u0093®kÕU\t!aÙâk\u0003Ö*"));
				// The exclusion group is appended only when exclusion terms exist; otherwise the
				// predicate ends after the third include group.
				if (excludeTerms.Count > 0)
				{
					builder.Append(Decode("JW^_§¥", ""));
					index = 0;
					foreach (string term in excludeTerms)
					{
						if (index > 0)
						{
							builder.Append(Decode("<_V\u0011", "PÊKµL+\u0011ú\u0006\u0094ÈÚ÷øfú0"));
						}
						builder.Append(string.Concat(new string[]
						{
							Decode("\u0089¤´¾\u008Ac`@~Z]sXP1)=.A", ""),
							field,
							Decode("h", "OXj!º\u009EÒ\"f'Óý`d"),
							op,
							Decode("\u0094ðð", "¢¾^\n\u001ECóQ±"),
							term,
							Decode("\u0098æ±¨û\u0089¤´¾\u008Ac`RHlH]R\u001E", ""),
							field,
							Decode("Â", "\\§\u001Dx áÝüÈ"),
							op,
							Decode("t\u0010\u0010", "µ\u0015T\n~\u000EyÁ"),
							term,
							Decode("", "Ø¹7g"),
							field,
							Decode("w", "ßwqc¾\u0089\u0008"),
							op,
							Decode("Ú®²", ""),
							term,
							Decode("Þ", "_\u0092ù\u000E_¥N")
						}));
						index++;
					}
					builder.Append(Decode("\u0089", ""));
				}
				result = builder.ToString();
			}
			return result;
		}

		/// <summary>
		/// Replaces any previous watcher, so only the most recent path is watched. Events are
		/// batched with a one-second latency and, with FileEvents, reported per file. Each event
		/// becomes at most one FileChangeEvent, chosen by the first matching flag in this order:
		/// created, removed, modified or extended-attribute change, renamed.
		/// </summary>
		public void WatchDirectory(string path)
		{
			if (_eventStream != null)
			{
				// Stop and then Dispose release the old stream before the field is overwritten.
				_eventStream.Stop();
				_eventStream.Dispose();
			}
			_eventStream = new FSEventStream(new string[]
			{
				path
			}, TimeSpan.FromSeconds(1.0), FSEventStreamCreateFlags.FileEvents);
			_eventStream.Events += delegate(object sender, FSEventStreamEventsArgs args)
			{
				foreach (FSEvent current in args.Events)
				{
					if (current.Flags.HasFlag(FSEventStreamEventFlags.ItemCreated))
					{
						_fileSystem.NotifyFileChange(new FileChangeEvent
						{
							ChangeType = FileChangeType.Create,
							Path = current.Path
						});
					}
					else if (current.Flags.HasFlag(FSEventStreamEventFlags.ItemRemoved))
					{
						_fileSystem.NotifyFileChange(new FileChangeEvent
						{
							ChangeType = FileChangeType.Delete,
							Path = current.Path
						});
					}
					else if (current.Flags.HasFlag(FSEventStreamEventFlags.ItemModified) || current.Flags.HasFlag(FSEventStreamEventFlags.ItemXattrMod))
					{
						_fileSystem.NotifyFileChange(new FileChangeEvent
						{
							ChangeType = FileChangeType.Changed,
							Path = current.Path
						});
					}
					else if (current.Flags.HasFlag(FSEventStreamEventFlags.ItemRenamed))
					{
						// A rename flag alone does not tell which side of the rename this path is;
						// a file still present at the path is reported as created, otherwise as
						// deleted.
						if (File.Exists(current.Path))
						{
							_fileSystem.NotifyFileChange(new FileChangeEvent
							{
								ChangeType = FileChangeType.Create,
								Path = current.Path
							});
						}
						else
						{
							_fileSystem.NotifyFileChange(new FileChangeEvent
							{
								ChangeType = FileChangeType.Delete,
								Path = current.Path
							});
						}
					}
				}
			};
			// Events are delivered through the run loop of the calling thread, so that loop must
			// keep running for the handler to fire.
			_eventStream.ScheduleWithRunLoop(NSRunLoop.Current);
			_eventStream.Start();
		}

		/// <summary>
		/// Runs an AppleScript built from decoded text, the escaped path and value.ToString(),
		/// which gives "True" or "False".
		/// </summary>
		public void SetFinderFlag(string path, bool value)
		{
			NSDictionary errorInfo;
			new NSAppleScript(Decode("xwm\0FhZP'/#x+\tM\\+ÍÚÙÏ¾ÃÅßßáê", "Kó\u008AAÖY9$x\u0013Y") + EscapeAppleScriptText(path) + Decode("O][ãú°öòÌÍÀ\u009AË", "") + Decode("ÁÙ¯¦ñ¹¯\u0096\u0081\u009D\u0098b~xwq\u0006\u000FrR,-5%|E\u0018\u001CZòíû¶ñËÈÙÜ¤ç¡³ü\u0082¬\u009E\u0094db|5hL\n", "") + value.ToString()).ExecuteAndReturnError(out errorInfo);
		}

		/// <summary>
		/// Backslashes are doubled before quotes are escaped; the reverse order would double the
		/// backslash added for each quote. For a"b\ the result is a\"b\\. Null is returned
		/// unchanged.
		/// </summary>
		private static string EscapeAppleScriptText(string text)
		{
			return text == null ? text : text.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		public long GetFreeSpace(string path)
		{
			NSError error;
			NSFileSystemAttributes attributes = NSFileManager.DefaultManager.GetFileSystemAttributes(path, out error);

			long result;
			// When the attributes can't be read, the error is logged and long.MaxValue is
			// returned, so any comparison of needed space against it succeeds.
			if (attributes == null)
			{
				Log.Error(LogFormatter.Format(Decode("", "hiç¨P") + path + Decode("]©«ÔÊá\u0087ÇÆ\u009C\u00AD¿½´ÿ\u0082\u0098\u0091Ûwe1}mTBF\u001B", "") + ((error == null) ? Decode("j~~u", "\u0002Xj?æ") : error.Description)));
				result = long.MaxValue;
			}
			else
			{
				result = (long)attributes.FreeSize;
			}
			return result;
		}

		public bool IsPackage(string path)
		{
			return false;
		}

		public bool MoveToTrash(string path)
		{
			bool result;
			try
			{
				NSUrl url = NSUrl.FromFilename(path);
				NSArray array = NSArray.FromNSObjects<NSUrl>(new NSUrl[]
				{
					url
				});
				// RecycleUrls works asynchronously with an empty completion handler, so true means
				// the request was issued, not that the item reached the Trash; false comes only
				// from an exception thrown by the calls here.
				NSWorkspace.SharedWorkspace.RecycleUrls(array, delegate(NSDictionary newUrls, NSError error)
				{
				});
				result = true;
			}
			catch (Exception ex)
			{
				Log.Error(LogFormatter.Format(Decode("\u009D§\u0085\u0088\u0084\u008Fje\u007F8|GXSS6i'?7\t\tS\u000Eóñæøú\u0084ßÝ\u0099\u00AD¨¸°ü¸", "") + path + Decode("Y+fv\0SFP\u001C1/2!<\n\u0008T\u0019ëçª·", "&\u008C^òßDë7þÚ") + string.Format("{0}", ex)));
				result = false;
			}
			return result;
		}
	}
}
