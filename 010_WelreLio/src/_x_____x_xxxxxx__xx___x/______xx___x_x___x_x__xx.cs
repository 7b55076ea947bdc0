/*
 * Searches a brain's files for text and turns each hit into a result that names a thought and,
 * where one is found, an attachment id. The brain folder comes from the path resolver factory, and
 * the native utilities return the matching file paths. Each path that still exists is handled in
 * one of two ways: in internal mode it is split by the attachment path helper into a thought id
 * and a relative path; in external mode it is looked up as an external-file attachment. Note hits
 * are kept in their own list and placed ahead of attachment hits in the returned list. A data
 * connection is opened only for a hit that needs a lookup, and it is disposed before the next
 * path.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
using WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_;
namespace WelreLio._x_____x_xxxxxx__xx___x
{
	internal sealed class ______xx___x_x___x_x__xx : IAttachmentSearchLogic
	{
		private readonly IBrainDataConnectionManager _connectionManager;
		private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
		private readonly INativeClientUtilities _nativeUtilities;
		private static readonly ILogger _logger;
		private readonly ___x_x_x_x__xxxx_x_x_x__ _attachmentPaths;
		public ______xx___x_x___x_x__xx(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.IBrainDataConnectionManager connectionManager, IBrainFilePathResolverFactory filePathResolverFactory, INativeClientUtilities nativeUtilities, ___x_x_x_x__xxxx_x_x_x__ attachmentPaths)
		{
			_connectionManager = connectionManager;
			_filePathResolverFactory = filePathResolverFactory;
			_nativeUtilities = nativeUtilities;
			_attachmentPaths = attachmentPaths;
		}
		public List<_____x___x__x_x__x___x> ____xxx__xxx_x_x_x___x__(___xx_xxxxx__xx_x__xx_x_ brain, string searchText, bool searchInternal, bool searchExternal)
		{
			// Passing both flags throws. Passing neither gets past this check, and every hit then
			// goes through the external branch, because only searchInternal selects the internal
			// one.
			if (searchInternal & searchExternal)
			{
				throw new Exception(Decode("lWS*$&y\u0013\u0002\u000F\u0007\u001Fëªó÷ëÎ\u008DÝÕ¶¬¢¹¿\u0089Ì\u0092\u0094f)uoj@^][-h)?1\u0001\u0018R\u0018ô§áûÿÆ\u0084", "TWO4ä0=\"èµ"));
			}
			// Null, empty or whitespace-only text returns an empty list before any folder lookup
			// or native search runs.
			if (string.IsNullOrWhiteSpace(searchText))
			{
				return new List<_____x___x__x_x__x___x>();
			}
			List<_____x___x__x_x__x___x> results = new List<_____x___x__x_x__x___x>();
			List<_____x___x__x_x__x___x> noteResults = new List<_____x___x__x_x__x___x>();
			string brainFolder = _filePathResolverFactory._xxx_x___x_xx___xx___x(brain);
			foreach (string filePath in _nativeUtilities._x__x___x__xxx_xx_xx_x__(brainFolder, searchText, searchInternal, searchExternal))
			{
				// Paths that no longer exist are skipped. An exception from the check is logged
				// together with the path, and that path is skipped too, so one bad entry does not
				// end the search.
				try
				{
					if (!File.Exists(filePath))
					{
						continue;
					}
				}
				catch (Exception ex)
				{
					_logger.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("ðÛ´¯§¢ý\u0081\u0093\u0091\u009Cq|fys\u0004\\ZP,\"n64\u0006\t\u001A\u0011\u0011á\u00ADýý\u0082ÏÙÛÛå©«³\u0092\u009C\u009CÌ÷%,3WD[\\WZ!q", "\u0088¢°×]\"ÓÆo") + ex.Message + Decode("", "Ì\r\u008BIì") + filePath));
					continue;
				}
				string fileName = Path.GetFileName(filePath);
				if (searchInternal)
				{
					// Only paths the helper can split into a thought id and a relative path can
					// produce a result. Any other path is logged and dropped.
					if (!_attachmentPaths.___x_x___xx___x__xxx____(filePath, out _, out _, out var thoughtId, out var relativePath))
					{
						_logger.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "") + filePath));
					}
					else if (!(thoughtId == brain.__x___x_xx_xxxxxxx______) && !relativePath.StartsWith(_x_xx__xxx____xxx_xx_x._x__xx_xxxxx___x__x_xx, StringComparison.InvariantCultureIgnoreCase))
					{
						// Control reaches this point only for thoughts other than the brain's own
						// id, and only when the relative path lacks the excluded prefix in the
						// condition above.
						bool inNotesFolder = relativePath.StartsWith(Path.Combine(_x_xx__xxx____xxx_xx_x._x__xxxx__x____x____xx_, _x_xx__xxx____xxx_xx_x._xx_xxxxx_x_x_____x___xx + Decode("ª", "ÂÉÀ7\u0083ZóOlIÏñþ\u000BX\u0083\u0016®")), StringComparison.InvariantCultureIgnoreCase);
						// Removing the relative part leaves the thought's base folder:
						// "C:/b/T1/x/y.txt" with the relative path "x/y.txt" (7 chars) gives
						// "C:/b/T1/". If a notes file exists there, a hit inside the notes folder
						// is logged and dropped and adds no note result.
						if (inNotesFolder && File.Exists(Path.Combine(filePath.Remove(filePath.Length - relativePath.Length), _x_xx__xxx____xxx_xx_x._x__xxx___xx____xxxx____(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x_xx_x___xx_xx_x.Notes))))
						{
							_logger._xxx__x__x____xxx__x__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("ÙððÊÞÚÔ¦è¼³¼\u0096\u0088\u009AÙsm|cqP\u000BTK/*n\u001B3\u0017\u000F\u0002V\u0017òàø»ÄÀÜÒ\u009E¶¥½¹\u0084È¡\u0099\u0089`\u007F=wE\u0008JNT7?!w", "©$\\fÛ")));
						}
						else
						{
							// The whole relative path must equal the notes file name, ignoring
							// case. Both kinds of notes hit add a result keyed only by thought id,
							// with no attachment id.
							bool isNotesFile = relativePath.Equals(_x_xx__xxx____xxx_xx_x._xx_xxxxx_x_x_____x___xx + Decode("^\u001A\u001A", "¸\u0090NØ\u0002Ø"), StringComparison.InvariantCultureIgnoreCase);
							if (inNotesFolder || isNotesFile)
							{
								noteResults.Add(_____x___x__x_x__x___x.__xx____xx_xxxxx_x___x(thoughtId));
							}
							else
							{
								// Any other file is matched against the thought's attachments by
								// Location, taking the first match. If nothing matches, a log
								// entry is written and no result is added.
								using (______x_____xxxxx_xxx___ connection = _connectionManager.____x_____x_x__x__xxxx(brain))
								{
									var attachment = connection._____x____xx__x_____xx__(thoughtId).AsEnumerable().Where(candidate => NormalizePath(candidate.Location) == NormalizePath(relativePath)).FirstOrDefault();
									if (attachment != null)
									{
										results.Add(_____x___x__x_x__x___x._xxx____x_____x_x_xx_x_x(thoughtId, fileName, ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)attachment).Id));
										continue;
									}
									_logger._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("\u00AD\u0087\u008Ecjxz{KX\u0013\\.:o", "") + string.Format("{0}", thoughtId) + Decode("", "") + relativePath + Decode("b*?\"2\u0001L\u001D\u0015õ¨íó½ÂÄÇ×¤é", "»¼âæ]\u0085× \\\u00A0\u009D,W\u0014")));
								}
							}
						}
					}
				}
				else
				{
					// Every external-file attachment recorded with this exact path adds one
					// result, keyed by its SourceId. A path with no such attachments adds nothing.
					using (______x_____xxxxx_xxx___ connection = _connectionManager.____x_____x_x__x__xxxx(brain))
					{
						foreach (var attachment in connection.___xx_x__xxxxx_x_xxx__x(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.ExternalFile, filePath))
						{
							results.Add(_____x___x__x_x__x___x._xxx____x_____x_x_xx_x_x(attachment.SourceId, fileName, ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)attachment).Id));
						}
						continue;
					}
				}
			}
			// Note results come first, then attachment results, and each group keeps the order the
			// native search returned.
			List<_____x___x__x_x__x___x> combined = new List<_____x___x__x_x__x___x>();
			combined.AddRange(noteResults);
			combined.AddRange(results);
			return combined;
		}
		/// <summary>
		/// Only separators and letter case are normalized: "C:\A\b.TXT" becomes "c:/a/b.txt".
		/// Segments such as ".." are not resolved.
		/// </summary>
		private string NormalizePath(string path)
		{
			path = path.Replace('\\', '/');
			return path.ToLowerInvariant();
		}
		/// <summary>
		/// Runs once for the class and sets up the logger that every instance shares.
		/// </summary>
		static ______xx___x_x___x_x__xx()
		{
			_logger = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("ÇòÄêÝ×Ôªå\u0091µ\u0089\u0082\u0080\u0081ÒGg{|NSoAH\")95:\u0008\u0019'\u001EãûóÿÒÊËÚÙ", ""));
		}
		/// <summary>
		/// Each char is XORed with (seed + i*7) % 255, because % binds tighter than ^. The seed is
		/// the sum of the first four key chars, so the key needs at least four characters. With
		/// seed 10 and i = 2 the mask is 24. Masks stay below 255, so the high byte of each char is
		/// unchanged, and applying the same key again restores the input.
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
	}
}
