/*
 * Manages the attachments of an open brain on disk, extending __xx__x__xx____x__xx_x. It lists
 * attachments with resolved file paths and saves note text, rewriting HTML notes and, for
 * Markdown, copying referenced images and deleting unreferenced assets. It copies or moves
 * attachments between outside locations and the brain's attachment folder, imports dropped or
 * chosen files, directories and URLs with conflict prompts, and deletes thoughts once their files
 * are closed. Nearly every path goes through PathResolver, which reads the base field
 * __x_x_x_x_x_x___x_xx, so that field must be set before these methods run. Store calls go through
 * __x__x_x____x__x__x_xx_x, and user-facing and log texts are produced at run time by Decode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._x____xx_x__x_____x__;
using WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_._xxx_x_x___xxx__x_x____;
using WelreLio._x____xx_x__x_____x__._xx_____x___xxxx_xx_x__._xx_xx__xxx_xx_xx_xxx_x;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x___x_____xxx__x___x_x;
using WelreLio._x_x___xxxxx_x__x___x_x;
using Attachment = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____;
using AttachmentSourceType = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__;
using AttachmentKind = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x;
using AttachmentInfo = WelreLio._xx_xx_x___xxx_x_xx__._xxxxx____xxx___x____;
using AttachmentsResult = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx;
using AttachmentsResultBase = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx>;
using OperationResult = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_;
using OperationResultBase = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_>;
using StringResult = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<string>;
using StringResultBase = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<string>>;
using IntResultBase = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<int>>;
using AttachmentListResult = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<System.Collections.Generic.List<WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>>;
using AttachmentInfoListResult = WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<System.Collections.Generic.List<WelreLio._xx_xx_x___xxx_x_xx__._xxxxx____xxx___x____>>;
using NoteFormat = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_x_____xxx___x_____x;
using TransferMode = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx_xxxx__xxxx____xx___;
using CloseFileResult = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.____x_x__xxxxx_x___xxxx_;
using DropItemKind = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xx__xxx__xxx_x_x___x;
using DropAction = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxxxxxxx___xxxxx_xx_x_;
using UpgradeReason = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xx___xxx_x___x__;
using ImportOrigin = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___.__x_x_xx_x__x___xx__xx;
using DropItem = WelreLio._x____xx_x__x_____x__._xxxx_________x_x__x_xx._x___x_xxx_x___x_x__xxx;
using DropRequest = WelreLio._x____xx_x__x_____x__._xxxx_________x_x__x_xx.__x__x__x____x____x__x_;
using Notification = WelreLio._xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__;
using NotificationType = WelreLio._xx_xx_x___xxx_x_xx__.____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx;
using NotificationPriority = WelreLio._xx_xx_x___xxx_x_xx__._xx_xxx____x_x______xx_x;
// using Localizer = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using LogFormatter = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__;
using PathUtil = WelreLio._xx_xx__xx__xxxxx_x_xx__._xx____xx_xx__x_x__x_;
using FileOps = WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x__xx_xx___x_x_xxx_x;

namespace WelreLio._x____xx_x__x_____x__
{
	/// <summary>
	/// The handler keeps one field of its own, _folderRefresher; everything else it reads comes
	/// from inherited members, reached by their bare names.
	/// </summary>
	public class _xx_xx___x_xx_x__x__xx : __xx__x__xx____x__xx_x
	{
		/// <summary>
		/// Set once in the constructor and used only by the override taking sourceId and
		/// sourceType, which the conversion and export methods call after directory attachments
		/// change.
		/// </summary>
		private readonly __xxx__x_x_xxxx_xxx_x _folderRefresher;

		/// <summary>
		/// Yields null whenever __x_x_x_x_x_x___x_xx is null, because of the null-conditional
		/// access; the methods below dereference the result directly, so they rely on that field
		/// having been set.
		/// </summary>
		private WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__x___x_____xxx__x___x_x PathResolver
		{
			get
			{
				return __x_x_x_x_x_x___x_xx?._x__xxxxxx___x__xxx__;
			}
		}

		/// <summary>
		/// Byte prefix that the rewriting method further down writes to the front of attachment
		/// files; the check there compares only its first byte, but all three bytes are written.
		/// </summary>
		private readonly byte[] _utf8Bom = new byte[]
		{
			239,
			187,
			191
		};

		/// <summary>
		/// Every dependency except folderRefresher is forwarded to the base constructor, in that
		/// constructor's own parameter order; folderRefresher is stored here.
		/// </summary>
		public _xx_xx___x_xx_x__x__xx(WelreLio._xx_xx_x___xxx_x_xx__.___xx__xx_xxx_x___ userInterface, _xx__xxx_x__x_x_xxx_x___ clientServices, IClientLogic clientLogic, WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__.ISyncDataStore syncDataStore, WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__xx_x_x__xxxx_xx__x____ fileSystemHelper, ____xxx_x_x___xxx_xx__x_ brainManager, WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_._xxx_x_x___xxx__x_x____ attachmentHandler, WelreLio._x____xx_x__x_____x__._xx_____x___xxxx_xx_x__._xx_xx__xxx_xx_xx_xxx_x noteHandler, __xxx__x_x_xxxx_xxx_x folderRefresher, _xx__x__x___xx_____x_x__ notifier, WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_ thoughtStore, WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.IBrainFilePathResolverFactory pathResolverFactory, WelreLio.__x_x_x_xxx___xxxxxx_xx.ISearcher searcher, WelreLio._xx_xx_x___xxx_x_xx__._x_x__x_xxx__x_xxxx_x__.___xxxxx_xx___xxx_xx__ linkService, ___x__xxx_x__x_x__x_x_ eventBus, IActivationPreventer activationPreventer) : base(userInterface, clientServices, clientLogic, syncDataStore, fileSystemHelper, brainManager, attachmentHandler, noteHandler, thoughtStore, linkService, eventBus, notifier, pathResolverFactory, searcher, activationPreventer)
		{
			_folderRefresher = folderRefresher;
		}

		/// <summary>
		/// Runs when a brain is opened or reopened. It replaces two helper objects, calls an
		/// inherited setup step, logs the open, derives __xx_x__xxx_x__xx_xxx_x from brainInfo,
		/// optionally applies brainInfo._xx_x_xxx_x_xx_x_x__x__x, and notifies __x_xxx_x__x_x__x_x_
		/// with isReopen as the final step.
		/// </summary>
		protected override void ____xx__xx_xxx___x_x___(__x_x__xx_xx_x_xxxx___x_ brainInfo, string argument = null, bool isReopen = false)
		{
			// Both objects are created fresh on every open, so anything they held for a previously
			// opened brain is dropped; the second one receives this handler.
			____x__xxxxxxxx__xxxx_xx = new __xxxx_x_xxxxxx____x_xx_();
			_xx_xxx__x_xx_x______ = new __xxx__x__x_x_______x__(this);
			_x____xx_xxx____x___x();
			___xx_xxxxx_x____xx___xx._x____xxx__xxxxxxxx_x(LogFormatter.___xx_xxxx_xxx_xx___x_x(Decode("¿\u0093lxz{MAU_S#k\u0010+\u0001\u000E\06\u0013íþôàë\u008EÖ\u0084Æëé\u0092¥¿\u008C\u0082º\u009E*r!j7\u0005y@[&-\u000C93\u0010\u000E\n\r¨ü¼èµ", ""), new object[]
			{
				__x__x___x____x___x_x_x_,
				brainInfo.__x__xx_____xx_x___x__x_,
				______________x__xx_x_x
			}), 53);
			__xx_x__xxx_x__xx_xxx_x = ___xxxx_xxx_xxx_xxx_x_._xx_xxxxxxxx_____x____(brainInfo);
			// The step runs only when the flag on brainInfo._x_xxx_xxx_x_x_xxx_xx_x is set and the
			// value to apply is non-null.
			if (brainInfo._x_xxx_xxx_x_x_xxx_xx_x.__x_x__xxx_____x___x_xx_ && brainInfo._xx_x_xxx_x_xx_x_x__x__x is not null)
			{
				_xxx_x___xxxxx_xx_x_x_xx(brainInfo._xx_x_xxx_x_xx_x_x__x__x);
			}
			// The null-conditional call means no notification is sent when __x_xxx_x__x_x__x_x_
			// has not been set.
			__x_xxx_x__x_x__x_x_?.__xx_x_x___x_x___x_x_(this, isReopen);
		}

		/// <summary>
		/// Loads the attachments through __xxx_xx_x__x___xxx__ with true as the last argument, then
		/// maps them to info objects with resolved paths; a failed load is passed on, converted to
		/// the info-list result type, instead of being mapped.
		/// </summary>
		public AttachmentInfoListResult _x_____x__x___x_xxx_x___(Guid sourceId, AttachmentSourceType sourceType)
		{
			AttachmentListResult attachments = __xxx_xx_x__x___xxx__(sourceId, sourceType, true);
			if (attachments.___x__x__xxx_x_xx__xx__())
			{
				return attachments._x_x_x_xx_x_____xxxx_x_<AttachmentInfoListResult>();
			}
			return AttachmentInfoListResult._x_xx__xxx___xx________(_xxxx_xxxx___________x(attachments.Item));
		}

		/// <summary>
		/// Here a failed load yields an empty list, the same as a source with no attachments. Items
		/// are ordered by Position and then Name before mapping, and only those whose resolved path
		/// begins with parentPath, but is not parentPath itself, are kept. The check is a plain
		/// text prefix, so with parentPath "C:\a\b" both "C:\a\b\c.txt" and "C:\a\bc.txt" pass.
		/// </summary>
		public List<AttachmentInfo> _x___x_x___xxxxx_x_x_xx(Guid sourceId, AttachmentSourceType sourceType, string parentPath)
		{
			AttachmentsResult result = __x__x_x____x__x__x_xx_x.____x_xx__x_x_x__xxx___(_x_x_xxxxx_xx___x_x_____, sourceId, sourceType);
			if (result.___x__x__xxx_x_xx__xx__())
			{
				return new List<AttachmentInfo>();
			}
			List<Attachment> sorted = result.Data.Attachments.OrderBy(attachment => attachment.Position).ThenBy(attachment => attachment.Name).ToList();
			return _xxxx_xxxx___________x(sorted).Where(info => info.____x___xx__xxxx__x_xx__.StartsWith(parentPath) && info.____x___xx__xxxx__x_xx__ != parentPath).ToList();
		}

		/// <summary>
		/// Returns null for a null attachment. The path is left empty when the base flag
		/// __x_x_x_x_x_x___x_xx.__x_xxxx__x__xxx_____ is set or the attachment has no Location, so
		/// PathResolver is consulted only for attachments with a location while that flag is clear.
		/// </summary>
		public AttachmentInfo _x_x__xxx___xxxx_xxx_x_(Attachment attachment)
		{
			if (attachment is null)
			{
				return null;
			}
			string path = __x_x_x_x_x_x___x_xx.__x_xxxx__x__xxx_____ || attachment.Location == null ? "" : PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
			return new AttachmentInfo(attachment, path);
		}

		/// <summary>
		/// Applies the same path rule as the single-item method above to each element and keeps the
		/// input order; an empty input gives an empty list.
		/// </summary>
		public List<AttachmentInfo> _xxxx_xxxx___________x(List<Attachment> attachments)
		{
			List<AttachmentInfo> infos = new List<AttachmentInfo>();
			foreach (Attachment attachment in attachments)
			{
				string path = __x_x_x_x_x_x___x_xx.__x_xxxx__x__xxx_____ || attachment.Location == null ? "" : PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
				AttachmentInfo info = new AttachmentInfo(attachment, path);
				infos.Add(info);
			}
			return infos;
		}

		/// <summary>
		/// Runs the pattern from Decode over the text and collects capture group 1 of every match.
		/// The set drops repeats, so a file referenced several times is handled once by
		/// CopyReferencedImages. A new Regex is built on every call.
		/// </summary>
		private HashSet<string> FindReferencedFileNames(string text)
		{
			HashSet<string> fileNames = new HashSet<string>();
			Regex regex = new Regex(Decode("ù\u0084\u009DÞ\u00A0¼®\u008Aò\u0089\u008Fß\u0090lihsnx\u0004\u001Abpjw\u0014q%\u000B\\\u001E\"ýµé¶ù\u0099\u009D\u008Eÿè\u008A²÷\u0087µ\u0094Â\u0080(W#7\u0018i\u0002p\\i-\u000F\"T\u001AC.L®³ÐµÙÇ\u0080Òæ¹ý\u00ADú\u0085ÕÁÊ»/Oq:xxW\u0002\u0008<\u0014a~-\n\u000C\u000E\u000EååþéöÓÍÍËÉ¡±³²\u0084ÀÙÙÔZ$", "Õ\u008F\u0097¨Ö¬Uá"), RegexOptions.None);
			foreach (Match match in regex.Matches(text))
			{
				string fileName = match.Groups[1].Value;
				fileNames.Add(fileName);
			}
			return fileNames;
		}

		/// <summary>
		/// Applies a character-wise XOR. A seed is formed from the sum of the key's first four
		/// characters, and each character is XORed with a mask that depends on the seed and its
		/// index. Because XOR is its own inverse, running the same key over the output gives back
		/// the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			// The four characters are added as integers and the sum is cast to char, so it wraps
			// modulo 65536.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				// The % binds tighter than ^, so the mask is (seed + index * 7) % 255 and always
				// lies between 0 and 254; for a seed of 300 at index 3 the mask is (300 + 21) %
				// 255 = 66. The XOR result is cast back to char.
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Makes a Markdown note's image references point at files that belong to this source. For
		/// each referenced name that is missing from this source's asset directory, has a GUID as
		/// its base name, and for which the store call with MarkdownImage does not succeed, the
		/// attachment with that GUID is looked up. If its file exists, it is copied into the asset
		/// directory under a new GUID and passed on with this source. The returned map from old to
		/// new GUID is what the caller uses to rewrite the note text; names that fail any test
		/// leave no entry.
		/// </summary>
		private Dictionary<Guid, Guid> CopyReferencedImages(Guid sourceId, AttachmentSourceType sourceType, string noteText)
		{
			Dictionary<Guid, Guid> replacements = new Dictionary<Guid, Guid>();
			HashSet<string> fileNames = FindReferencedFileNames(noteText);
			string assetDirectory = PathResolver._xx_xxx_x___x___x_x_x_x(sourceId);
			foreach (string fileName in fileNames)
			{
				string assetPath = Path.Combine(assetDirectory, fileName);
				// The conditions short-circuit from left to right, so the store is queried only
				// for missing files with GUID names; a name such as "photo.png" is never copied.
				if (!File.Exists(assetPath) && Guid.TryParse(Path.GetFileNameWithoutExtension(assetPath), out Guid attachmentId) && !__x__x_x____x__x__x_xx_x._x__x__x__x_xxxx__x_x_(_x_x_xxxxx_xx___x_x_____, sourceId, sourceType, assetPath, attachmentId, AttachmentKind.MarkdownImage).___x__x____x__x_xxx_x___())
				{
					Attachment existing = ___xxxxx___x_xxxx__xx_(attachmentId);
					AttachmentInfo original = _x_x__xxx___xxxx_xxx_x_(existing);
					// If the attachment is unknown or its file is gone, nothing is copied and the
					// text keeps the old GUID.
					if (original is not null && File.Exists(original.____x___xx__xxxx__x_xx__))
					{
						// The copy is named with a fresh GUID and keeps the original extension, so
						// its name differs from the original file; the mapping is recorded before
						// the copy is made.
						Guid newId = Guid.NewGuid();
						replacements.Add(attachmentId, newId);
						string newFileName = newId.ToString() + Path.GetExtension(original.____x___xx__xxxx__x_xx__);
						string newPath = Path.Combine(assetDirectory, newFileName);
						// The asset directory may not exist yet; CreateDirectory does nothing when
						// it does. File.Copy is called without overwrite, so it throws if the
						// target name is already taken.
						Directory.CreateDirectory(assetDirectory);
						File.Copy(original.____x___xx__xxxx__x_xx__, newPath);
						__xxxxx__xxxxx__xxx__(newPath, sourceId, sourceType);
					}
				}
			}
			return replacements;
		}

		/// <summary>
		/// Returns the thought's notes directory from PathResolver; the HTML save path and the file
		/// listing below both use it.
		/// </summary>
		protected override string ___x_xx__x___xxxxxxxx(Guid thoughtId)
		{
			return PathResolver._xxx_xxxxx_x__x___x_x_x(thoughtId);
		}

		/// <summary>
		/// Lists only the files directly inside the notes directory, not its subdirectories. Names
		/// beginning, ignoring case, with either the text from Decode or the HTML prefix from
		/// FileOps are skipped, and each kept path is passed through the base helper
		/// _xx_x__xxx__xxxx_xxx____ before being added. A missing directory gives an empty set.
		/// </summary>
		protected override HashSet<string> ____xxxx_xxxx____x__x__(Guid thoughtId)
		{
			HashSet<string> files = new HashSet<string>();
			string notesDirectory = PathResolver._xxx_xxxxx_x__x___x_x_x(thoughtId);
			if (!Directory.Exists(notesDirectory))
			{
				return files;
			}
			foreach (string file in Directory.GetFiles(notesDirectory))
			{
				string fileName = Path.GetFileName(file);
				if (!fileName.StartsWith(Decode("¿", ""), StringComparison.InvariantCultureIgnoreCase) && !fileName.StartsWith(FileOps._xxxxxx_x_xx_x_x_xxxx_xx(NoteFormat.Html), StringComparison.InvariantCultureIgnoreCase))
				{
					files.Add(__xx__x__xx____x__xx_x._xx_x__xxx__xxxx_xxx____(file));
				}
			}
			return files;
		}

		/// <summary>
		/// Stores note text for a thought after preparing it according to format. HTML text is
		/// rewritten against the notes directory and handed to _x____x_x_xx_x_x____xxx. Markdown
		/// text goes through image copying and asset cleanup. Any other format is stored unchanged.
		/// The final store call takes the base field __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_,
		/// not a parameter, as its first argument.
		/// </summary>
		public override OperationResult _____x_x___xx__x_xxx__xx(Guid thoughtId, AttachmentSourceType sourceType, string noteText, bool keepExisting, NoteFormat format)
		{
			if (format == NoteFormat.Html)
			{
				string notesDirectory = ___x_xx__x___xxxxxxxx(thoughtId);
				// keepExisting is passed on to the rewrite; the rewritten text, not the caller's
				// text, is what both _x____x_x_xx_x_x____xxx and the final store call receive.
				noteText = __xx__x__xx____x__xx_x._x_xxx_x__xxxx_xx__x__xx(noteText, notesDirectory, keepExisting);
				_x____x_x_xx_x_x____xxx(thoughtId, noteText);
			}
			if (format == NoteFormat.Markdown)
			{
				// This first Markdown transform runs before images are searched, so the reference
				// search below sees its output.
				noteText = ___xxx_xx____xx______xx_(thoughtId, sourceType, noteText, Decode("\"\u001C\u000Eäû", "<Eá\te½\u001Ecâ:½Æ"));
				// Collects the thought's other note files: InternalFile attachments whose Location
				// ends, ignoring case, with the suffix from Decode and whose
				// __x__x__x_xx_xx__xxx_xx_ flag is false. The query is lazy and is enumerated
				// twice below, once by Any and once by the loop.
				IEnumerable<Attachment> noteFiles = __x__x_x____x__x__x_xx_x.____x_xx__x_x_x__xxx___(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, sourceType).Data.Attachments.Where(attachment => attachment.Type == AttachmentKind.InternalFile && attachment.Location.EndsWith(Decode("i#1", "+°\u0097Ój#$¯¸"), StringComparison.InvariantCultureIgnoreCase) && !attachment.__x__x__x_xx_xx__xxx_xx_);
				string allText = "";
				// allText joins this note with the content of those files, so an image referenced
				// only from one of the other files still counts as used and is not deleted.
				if (noteFiles.Any())
				{
					StringBuilder builder = new StringBuilder();
					builder.Append(noteText);
					foreach (Attachment noteFile in noteFiles)
					{
						WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._x_x_xxxx___x__xxx_xx_x_ content = ___x__x___x____xx__x_xxx(noteFile.Id);
						string fileText = "";
						// Disposing the reader also closes the content stream returned by
						// ___x__x___x____xx__x_xxx.
						using (StreamReader reader = new StreamReader(content._x____xxx__xx_x____x))
						{
							fileText = reader.ReadToEnd();
						}
						builder.Append(fileText);
						// A separator from Decode follows each file's text, including the last
						// one, keeping the text of adjacent files apart.
						builder.Append(Decode("«", "\nÙñË¸kL"));
					}
					allText = builder.ToString();
				}
				else
				{
					allText = noteText;
				}
				// References are searched in allText, so images used by the other note files are
				// copied as well.
				Dictionary<Guid, Guid> replacements = CopyReferencedImages(thoughtId, sourceType, allText);
				// Each old GUID is replaced in both strings: in noteText so the saved note points
				// at the copies, and in allText so that DeleteUnusedAssets, which runs next, finds
				// the new GUIDs and keeps the copied files. If old id A maps to new id B, a
				// reference to A.png becomes B.png and the file B.png survives the cleanup;
				// cleaning up before this step would delete the fresh copies.
				foreach (Guid oldId in replacements.Keys)
				{
					noteText = noteText.Replace(oldId.ToString(), replacements[oldId].ToString());
					allText = allText.Replace(oldId.ToString(), replacements[oldId].ToString());
				}
				DeleteUnusedAssets(thoughtId, allText);
				// The second transform runs only on noteText, after the cleanup has worked on the
				// untransformed allText.
				noteText = _x_xxx_x_xx___xx_(noteText);
			}
			return __x__x_x____x__x__x_xx_x._xxxxx__xx_x_x__xxxx__(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, sourceType, noteText, format);
		}

		/// <summary>
		/// Deletes the thought's assets that no text mentions. Asset paths and the text pass
		/// through the same base helper before comparison. An asset counts as used when its file
		/// name without extension appears anywhere in the text, so a GUID mentioned outside an
		/// image reference also keeps its file. Unused files with GUID names are removed through
		/// the store; any other unused file is only logged and stays on disk.
		/// </summary>
		private void DeleteUnusedAssets(Guid thoughtId, string text)
		{
			HashSet<string> assetFiles = GetAssetFiles(thoughtId);
			HashSet<string> usedFiles = new HashSet<string>();
			text = __xx__x__xx____x__xx_x._xx_x__xxx__xxxx_xxx____(text);
			foreach (string assetFile in assetFiles)
			{
				string fileName = Path.GetFileNameWithoutExtension(assetFile);
				if (text.Contains(fileName))
				{
					usedFiles.Add(assetFile);
				}
			}
			// After ExceptWith, assetFiles holds exactly the files whose name was not found in the
			// text.
			assetFiles.ExceptWith(usedFiles);
			foreach (string unusedFile in assetFiles)
			{
				// Removal goes through the store by attachment id, so only files named by a GUID
				// can be removed this way.
				if (Guid.TryParse(Path.GetFileNameWithoutExtension(unusedFile), out Guid attachmentId))
				{
					__x__x_x____x__x__x_xx_x._x______x___x_xx_x_x_(_x_x_xxxxx_xx___x_x_____, attachmentId);
				}
				else
				{
					___xx_xxxxx_x____xx___xx._x_x__xxx_x_xxx_____xxxx(LogFormatter.___xx_xxxx_xxx_xx___x_x(Decode("=\u0001\u0013\u0005ôîñíÅÃ\u008EÓÕ¯¯ñ½±\u0085\u0082\u0081\u0095woc}{\u0006DZ\u001B\u0006,<2*\09\u001D\u000FòíëÛüÖÀÖÖ·©\u0080º¨\u0086\u0099¸\u0095a`kf]W^P[W+(:/\u0011I\u0007\u001E\u0012é¬ñÿ\u0081ÁÈØÒ¶®¶ãÀ", "Ò\u009C1Ç¨$Â©") + unusedFile, Array.Empty<object>()), 269);
				}
			}
		}

		/// <summary>
		/// Same listing rule as the notes-directory listing, but for the asset directory and
		/// skipping names that start with one text from Decode; a missing directory gives an empty
		/// set, and then the cleanup deletes nothing.
		/// </summary>
		private HashSet<string> GetAssetFiles(Guid thoughtId)
		{
			HashSet<string> files = new HashSet<string>();
			string assetDirectory = PathResolver._xx_xxx_x___x___x_x_x_x(thoughtId);
			if (!Directory.Exists(assetDirectory))
			{
				return files;
			}
			foreach (string file in Directory.GetFiles(assetDirectory))
			{
				if (!Path.GetFileName(file).StartsWith(Decode("|", "\n\t\u00A0\u009E»"), StringComparison.InvariantCultureIgnoreCase))
				{
					files.Add(__xx__x__xx____x__xx_x._xx_x__xxx__xxxx_xxx____(file));
				}
			}
			return files;
		}

		/// <summary>
		/// Sets directory to the thought's notes directory and relativePath to a fixed text from
		/// Decode followed directly by fileName; this code inserts no separator between them.
		/// </summary>
		protected override void __xxx_x__xxxxxx_xxxxxxxx(Guid thoughtId, string fileName, out string directory, out string relativePath)
		{
			directory = PathResolver._xxx_xxxxx_x__x___x_x_x(thoughtId);
			relativePath = Decode("K$\u001E\u000C\u001Aõ¢", "äµÄ\u0004ïú0F@") + fileName;
		}

		/// <summary>
		/// Walks every attachment from _x__xx_xx_xxxx_xxxxxx__x and writes the _utf8Bom bytes in
		/// front of each existing file whose first byte differs from _utf8Bom[0], then reports the
		/// new write time and length to the store. checkedCount counts every mapped attachment,
		/// including those whose file is absent, while the second count covers only rewritten
		/// files. If the list cannot be loaded, both stay 0.
		/// </summary>
		public void ______x_xxxxx_xxxxxxxx__(out int checkedCount, out int fixedCount)
		{
			checkedCount = 0;
			fixedCount = 0;
			AttachmentListResult attachments = _x__xx_xx_xxxx_xxxxxx__x();
			if (attachments.___x__x__xxx_x_xx__xx__())
			{
				return;
			}
			List<AttachmentInfo> infos = _xxxx_xxxx___________x(attachments.Item);
			checkedCount = infos.Count;
			foreach (AttachmentInfo info in infos)
			{
				string path = info.____x___xx__xxxx__x_xx__;
				if (File.Exists(path))
				{
					try
					{
						// ReadByte returns -1 for an empty file, which never equals _utf8Bom[0],
						// so empty files get the prefix too.
						int firstByte = 0;
						using (FileStream reader = new FileStream(path, FileMode.Open, FileAccess.Read))
						{
							firstByte = reader.ReadByte();
						}
						// Only the first byte is compared, so a file that starts with that byte is
						// left as it is, whatever follows.
						if (firstByte != _utf8Bom[0])
						{
							// The whole file is read into memory before the stream is opened for
							// writing, because writing from offset 0 would otherwise overwrite
							// bytes not yet read.
							byte[] content = File.ReadAllBytes(path);
							FileInfo fileInfo;
							// FileMode.Open keeps the old length, but the new data is three bytes
							// longer than the old, so no old bytes are left past the end; a
							// 10-byte file becomes 13 bytes, the prefix followed by the original
							// 10.
							using (FileStream writer = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
							{
								writer.Write(_utf8Bom, 0, _utf8Bom.Length);
								writer.Write(content, 0, content.Length);
							}
							fixedCount++;
							// The FileInfo is created after the writer is disposed, so
							// LastWriteTimeUtc and Length describe the rewritten file.
							fileInfo = new FileInfo(path);
							__x__x_x____x__x__x_xx_x.__x_xxx______x__xx_x_x__(_x_x_xxxxx_xx___x_x_____, info.__xx_x__x_x__xx_____x__x, fileInfo.LastWriteTimeUtc, fileInfo.Length);
						}
					}
					catch (Exception exception)
					{
						___xx_xxxxx_x____xx___xx.__x_xxx______x____xxxxx_(LogFormatter.___xx_xxxx_xxx_xx___x_x(Decode("", "") + path + Decode("\u0004OG\\`3!u", "") + exception.Message, Array.Empty<object>()), 327);
					}
				}
			}
		}

		/// <summary>
		/// Delegates to _folderRefresher, adding the base value
		/// __x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x as a third argument.
		/// </summary>
		public override void _xxxx___x__xxx__x_x___x_(Guid sourceId, AttachmentSourceType sourceType)
		{
			_folderRefresher._x_____xxxxx_x___x____(sourceId, sourceType, __x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x);
		}

		/// <summary>
		/// Finds the attachment stored for a location and returns its resolved path, or null when
		/// no attachment matches.
		/// </summary>
		protected override string ____x_x_x_xx_xx_____x__(string location)
		{
			Attachment attachment = _xx__x__x_x_x_x__xx__xx_(location);
			if (attachment is null)
			{
				return null;
			}
			return PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
		}

		/// <summary>
		/// Copies or moves one external file or directory into the source's attachment folder
		/// through the store, with mode choosing the transfer. A missing source shows a dialog and
		/// fails, an internal attachment must first be closed, and a name clash with an internal
		/// sibling is settled by asking to cancel, keep both or replace. Only ExternalFile and
		/// ExternalDirectory reach the store call; other types fail with a message naming the type.
		/// Cancelling gives an empty string as a success.
		/// </summary>
		public StringResult __xxxxxxxxxx_xxx_xx_x_(Attachment attachment, TransferMode mode)
		{
			// Both checks are needed because the location may be a file or a directory.
			if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
			{
				__xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(Localizer.GetText(Decode("", "\u008B<3Û?\u000BÑ\u009B$°"), 0, false), Localizer.GetText(Decode("r#>':\u0005\u000C^6\nñíðòÌÍÁÂ\u0093\u0087ª¼·\u008F\u0093¡\u0085\u0099jF{jSN@Rz*&4", "\u001AÞðUøòäòU"), 1, false));
				return StringResultBase._x_xxx_x__xx____xx_xxx__(new string[]
				{
					Localizer.GetText(Decode("", "ö¶§U\u0089]T"), 0, false)
				});
			}
			if (attachment.Type == AttachmentKind.InternalFile || attachment.Type == AttachmentKind.InternalDirectory)
			{
				string currentPath = PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
				// If the open file cannot be closed, the method fails with a default list as its
				// errors.
				if (__xx__x_xxxxx___x____x_x(currentPath, true, true) != CloseFileResult.Closed)
				{
					return StringResultBase._x_xxx_x__xx____xx_xxx__(default(List<string>));
				}
			}
			string sourcePath = attachment.Location;
			// The base validation receives the type and location and returns its own error text,
			// which becomes the only error of the result.
			if (!__xx__x__xx____x__xx_x.__xx_xx______xxxxxx__x_x(attachment.Type, sourcePath, out string error))
			{
				return StringResultBase._x_xxx_x__xx____xx_xxx__(new string[]
				{
					error
				});
			}
			// Both branches take the last segment of the location as the target name.
			string targetName = attachment.Type == AttachmentKind.ExternalDirectory ? Path.GetFileName(sourcePath) : new DirectoryInfo(sourcePath).Name;
			// Siblings are loaded with false, unlike the listing method at the top; a failed load
			// passes its errors straight back.
			AttachmentListResult siblings = __xxx_xx_x__x___xxx__(attachment.SourceId, attachment.SourceType, false);
			if (siblings.___x__x__xxx_x_xx__xx__())
			{
				return StringResultBase._x_xxx_x__xx____xx_xxx__(siblings.Errors);
			}
			// The clash check ignores case through ToLower on both names and considers only
			// internal siblings; SingleOrDefault throws if more than one sibling matches.
			AttachmentInfo existing = _xxxx_xxxx___________x(siblings.Item).SingleOrDefault(info => (info.__xx_xxx_xxxx___xx_x___ == AttachmentKind.InternalFile || info.__xx_xxx_xxxx___xx_x___ == AttachmentKind.InternalDirectory) && info._xx_____xx_xxx_x_xx___xx.ToLower() == attachment.Name.ToLower());
			if (existing is not null)
			{
				string title = Localizer.GetText(Decode("·\u0093ce\u007Fp0cE__\u00040&%)'\u0004\u001C\u001Fìîíá²÷ÃÅÔÚ", ""), 0, false);
				string message = Localizer.GetText(Decode("\u0004./93\u0004D7\u0011\u0013ãÈìòÑÝóØÐ£\u00A0º¹\u0095Æ»\u0093\u0085q", "9Ï_×¨©m"), new string[]
				{
					attachment.Name
				});
				string replaceOption = Localizer.GetText(Decode("\u0087£°´°\u0081Ã²\u0092ooT`vUYwT,/<>=\u0011B!\u001Fñäîõø", ""), 0, false);
				string cancelOption = Localizer.GetText(Decode("ðÒ£¥¿°ð£\u0085\u009F\u009FGqydjfC]\\-!,\"s7\u001F\u001D\t", "×*\u000E¤gkpÁ\u0093w"), 0, false);
				string keepBothOption = Localizer.GetText(Decode("", "Iå@\u001Aç½Ã#\u0082ÚpÞz7"), 0, false);
				// The dialog receives the options in the order cancel, keep both, replace, and the
				// answer is matched against the same localized strings. Any answer other than
				// replace or keep both, cancel included, ends the method with an empty string as a
				// success.
				string answer = __xx___xxxx_x__x___xxx.__x__xx_xxxx_x___x_x(title, message, new string[]
				{
					cancelOption,
					keepBothOption,
					replaceOption
				});
				if (answer == replaceOption)
				{
					// Replace removes the existing internal attachment first; if that fails, its
					// errors are returned and nothing is transferred.
					AttachmentsResult deleteResult = __x__x__xx_xxx_x_xxxxx_x(existing.__xx_x__x_x__xx_____x__x, true);
					if (deleteResult.___x__x__xxx_x_xx__xx__())
					{
						return StringResultBase._x_xxx_x__xx____xx_xxx__(deleteResult.Errors);
					}
				}
				else if (answer == keepBothOption)
				{
					// Keep both uses the file name of the path that
					// PathUtil._x_x_____x_x____x___x___ derives from the existing attachment's
					// path as the new target name.
					targetName = Path.GetFileName(PathUtil._x_x_____x_x____x___x___(existing.____x___xx__xxxx__x_xx__));
				}
				else
				{
					return StringResult._x_xx__xxx___xx________("");
				}
			}
			string targetPath = null;
			// The object returned for null is disposed when the block is left, whether by return,
			// by reaching its end or by an exception.
			using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
			{
				// Here the resolver is read through the base field directly, not through
				// PathResolver; the folder is created if absent before the target path is built
				// from it.
				string attachmentDirectory = __x_x_x_x_x_x___x_xx._x__xxxxxx___x__xxx__.__xxx__xx__xxxx_x_xxxxx_(attachment.SourceId);
				Directory.CreateDirectory(attachmentDirectory);
				if (attachment.Type == AttachmentKind.ExternalFile || attachment.Type == AttachmentKind.ExternalDirectory)
				{
					targetPath = Path.Combine(attachmentDirectory, targetName);
					// For a directory, the folder refresh runs only after a successful transfer;
					// on failure the first error is shown in a dialog with a single button text.
					AttachmentsResult convertResult = __x__x_x____x__x__x_xx_x._x_x_xx_x_____x_x_x___x_(_x_x_xxxxx_xx___x_x_____, attachment.Id, sourcePath, targetPath, mode);
					if (convertResult.___x__x____x__x_xxx_x___())
					{
						if (attachment.Type == AttachmentKind.ExternalDirectory)
						{
							_xxxx___x__xxx__x_x___x_(attachment.SourceId, attachment.SourceType);
						}
					}
					else if (convertResult.___x__x__xxx_x_xx__xx__())
					{
						__xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(Localizer.GetText(Decode("\u007F3: $s1\u0005\u0017\u0001ðâíáùÇïÃÊÐ´", "ß\u009E~=kòp"), 0, false), convertResult.Errors[0], new string[]
						{
							Localizer.GetText(Decode("ÊúâéËÅ\u009Cö\u008B", ""), 0, false)
						});
					}
				}
				else
				{
					// Every non-external type ends here, with an error text from Decode followed
					// by the type name.
					return StringResultBase._x_xxx_x__xx____xx_xxx__(new string[]
					{
						string.Concat(Decode("·h{uwKM\u0010VJ1-02\u000C\r\u0001\u0002]ðòâü\u0080", "ü\\³ñø"), $"{attachment.Type}")
					});
				}
			}
			// Reached only from the external branch, where targetPath has been set.
			return StringResult._x_xx__xxx___xx________(targetPath);
		}

		/// <summary>
		/// Batch form of the conversion above. Each attachment is checked, invalid ones are left
		/// out with their errors collected in result, and valid ones go to the store in one call
		/// with false and progress. Name clashes are settled without a dialog, by taking the name
		/// PathUtil derives from the existing sibling's path. A failed sibling load for any
		/// attachment abandons the whole batch and returns only that failure. The returned result
		/// carries the collected errors and no target path.
		/// </summary>
		public StringResult __x_xxx_x_xxx_x_x_x___x_(List<Attachment> attachments, TransferMode mode, Action<int> progress)
		{
			StringResult result = new StringResult();
			List<Guid> ids = new List<Guid>();
			Dictionary<Guid, string> targetNames = new Dictionary<Guid, string>();
			Dictionary<Guid, string> sourcePaths = new Dictionary<Guid, string>();
			foreach (Attachment attachment in attachments)
			{
				bool isValid = true;
				// A missing source records an error and marks the item invalid, but the loop does
				// not stop; the checks below still run for that item.
				if (!File.Exists(attachment.Location) && !Directory.Exists(attachment.Location))
				{
					// A failure result is built only so that its Errors list can be appended to
					// result.
					result.Errors.AddRange(IntResultBase._x_xxx_x__xx____xx_xxx__(new string[]
					{
						Localizer.GetText(Decode("\u0097«\u0092\u0088\u009CÛºmgwWOShZI-.", ""), 0, false)
					}).Errors);
					isValid = false;
				}
				// Here the close check applies only to Move, whatever the attachment type, and
				// passes false where the single conversion passes true.
				if (mode == TransferMode.Move)
				{
					string currentPath = PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
					if (__xx__x_xxxxx___x____x_x(currentPath, true, false) != CloseFileResult.Closed)
					{
						result.Errors.AddRange(IntResultBase._x_xxx_x__xx____xx_xxx__(default(List<string>)).Errors);
						isValid = false;
					}
				}
				string sourcePath = attachment.Location;
				if (!__xx__x__xx____x__xx_x.__xx_xx______xxxxxx__x_x(attachment.Type, sourcePath, out string error))
				{
					result.Errors.Add(error);
					isValid = false;
				}
				string targetName = attachment.Type == AttachmentKind.ExternalDirectory ? Path.GetFileName(sourcePath) : new DirectoryInfo(sourcePath).Name;
				AttachmentListResult siblings = __xxx_xx_x__x___xxx__(attachment.SourceId, attachment.SourceType, false);
				if (siblings.___x__x__xxx_x_xx__xx__())
				{
					return StringResultBase._x_xxx_x__xx____xx_xxx__(siblings.Errors);
				}
				AttachmentInfo existing = _xxxx_xxxx___________x(siblings.Item).SingleOrDefault(info => (info.__xx_xxx_xxxx___xx_x___ == AttachmentKind.InternalFile || info.__xx_xxx_xxxx___xx_x___ == AttachmentKind.InternalDirectory) && info._xx_____xx_xxx_x_xx___xx.ToLower() == attachment.Name.ToLower());
				if (existing is not null)
				{
					targetName = Path.GetFileName(PathUtil._x_x_____x_x____x___x___(existing.____x___xx__xxxx__x_xx__));
				}
				// Only attachments that passed every check are collected; the three collections
				// are keyed by Id, so the same attachment twice in the input makes Add throw.
				if (isValid)
				{
					ids.Add(attachment.Id);
					targetNames.Add(attachment.Id, targetName);
					sourcePaths.Add(attachment.Id, sourcePath);
				}
			}
			using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
			{
				// One store call handles every valid item and reports through progress; on failure
				// only its first error is added, formatted into a localized message.
				AttachmentsResult convertResult = __x__x_x____x__x__x_xx_x._x__x___xxx_xxx____x__xx(_x_x_xxxxx_xx___x_x_____, ids, targetNames, sourcePaths, mode, false, progress);
				if (convertResult.___x__x__xxx_x_xx__xx__())
				{
					result.Errors.AddRange(IntResultBase._x_xxx_x__xx____xx_xxx__(new string[]
					{
						string.Format(Localizer.GetText(Decode("1\tðæâ¹ËËÉËÊ¤«»³¹¡\u0099\u0080\u0096s", "\\â¾vyÉpê¸\u008D´7\u008DÁ"), 0, false), convertResult.Errors[0])
					}).Errors);
				}
			}
			return result;
		}

		/// <summary>
		/// Copies or moves one internal attachment out to targetPath. An open file must be closed
		/// first, and an existing target brings up the cancel, keep both or replace dialog. The
		/// stored location is then resolved and handed to the store with mode. Non-internal types
		/// fail with a message naming the type. A success carries the final target path, which
		/// differs from the argument after keep both.
		/// </summary>
		public StringResult _x_xxx_xxxx___x_x_x__x(Attachment attachment, string targetPath, TransferMode mode)
		{
			using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
			{
				string sourcePath;
				if (attachment.Type == AttachmentKind.InternalFile || attachment.Type == AttachmentKind.InternalDirectory)
				{
					string currentPath = PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
					if (__xx__x_xxxxx___x____x_x(currentPath, true, true) != CloseFileResult.Closed)
					{
						return StringResultBase._x_xxx_x__xx____xx_xxx__(default(List<string>));
					}
				}
				if (File.Exists(targetPath) || Directory.Exists(targetPath))
				{
					string title = Localizer.GetText(Decode("uQ^*\"3u$\0\u001C\u0012;ýåàîâÇÁÐÑ\u00AD¨¦÷´\u008E\u009A\u0099\u0099", "\nèåXE\teÍ\u0081"), 0, false);
					string message = Localizer.GetText(Decode("z,-?5\u0006F)\u001F\u0011áÎêðÓÓíÚÒ¥¦¸»«È¹\u0091\u0083w", "s\u0095JêÏ"), new string[]
					{
						attachment.Name
					});
					string replaceOption = Localizer.GetText(Decode("", "p+³(F9T/"), 0, false);
					string cancelOption = Localizer.GetText(Decode("\u00173\0\u0004\0\u0011SÂâþüåßÇÆÈ\u0080¥¿¾³\u008F\u008E\u0080ÕP~~h", "3!Q\u00ADÓ\u0094»¨Î\u008F"), 0, false);
					string keepBothOption = Localizer.GetText(Decode("ãÇÔÐ¬\u00ADÿ\u009E¶\u008A\u0088±\u0083jye[pHKXR!=~\u001C;\0\u001C1\u0015õà", ""), 0, false);
					string answer = __xx___xxxx_x__x___xxx.__x__xx_xxxx_x___x_x(title, message, new string[]
					{
						cancelOption,
						keepBothOption,
						replaceOption
					});
					if (answer == replaceOption)
					{
						// Replace uses the file helper only for InternalFile and the directory
						// helper, with true, for every other type; a failed delete returns an
						// error built from two texts from Decode around targetPath.
						bool deleted = attachment.Type == AttachmentKind.InternalFile ? FileOps.__x_xx_x__x_____x__x____(targetPath) : FileOps.__xx_x_x___xx_xxx_x_x__x(targetPath, true);
						if (!deleted)
						{
							return StringResultBase._x_xxx_x__xx____xx_xxx__(new string[]
							{
								Decode("", "n\u0016Íre7«b¡") + targetPath + Decode("j", "á\u0098#¦w\u008C")
							});
						}
					}
					else if (answer == keepBothOption)
					{
						// Keep both swaps targetPath for the path PathUtil derives from it, and
						// that path is the one sent to the store and returned.
						targetPath = PathUtil._x_x_____x_x____x___x___(targetPath);
					}
					else
					{
						return StringResult._x_xx__xxx___xx________("");
					}
				}
				// The source is the attachment's resolved path, not its Location as in the
				// conversion methods.
				sourcePath = __x_x_x_x_x_x___x_xx._x__xxxxxx___x__xxx__._x_xx_xxx__xxxx__x_x_xx(attachment);
				if (attachment.Type == AttachmentKind.InternalFile || attachment.Type == AttachmentKind.InternalDirectory)
				{
					__x__x_x____x__x__x_xx_x._x_x_xx_x_____x_x_x___x_(_x_x_xxxxx_xx___x_x_____, attachment.Id, sourcePath, targetPath, mode);
					// Only InternalDirectory triggers the folder refresh after the transfer.
					if (attachment.Type == AttachmentKind.InternalDirectory)
					{
						_xxxx___x__xxx__x_x___x_(attachment.SourceId, attachment.SourceType);
					}
				}
				else
				{
					return StringResultBase._x_xxx_x__xx____xx_xxx__(new string[]
					{
						string.Concat(Decode("\u0003?.>\n\u0004\u0010[ãýäöýÍÁÖÔµè»¯\u00AD\u0081Ë", ""), $"{attachment.Type}")
					});
				}
				return StringResult._x_xx__xxx___xx________(targetPath);
			}
		}

		/// <summary>
		/// Batch export into targetFolder, each attachment under its own Name. For each item, an
		/// internal file that cannot be closed records an error, and an existing target brings up
		/// the dialog, where a failed replace is logged and cancel skips only that item.
		/// Non-internal types record an error. Valid items go to the store in one call with true
		/// and progress, then the folder refresh runs for every InternalDirectory in the input,
		/// skipped ones included, and targetFolder is returned as a success.
		/// </summary>
		public StringResult _x__xx_x_xx___x__x___x(List<Attachment> attachments, string targetFolder, TransferMode mode, Action<int> progress)
		{
			StringResult result = new StringResult();
			List<Guid> ids = new List<Guid>();
			Dictionary<Guid, string> targetPaths = new Dictionary<Guid, string>();
			Dictionary<Guid, string> sourcePaths = new Dictionary<Guid, string>();
			foreach (Attachment attachment in attachments)
			{
				string targetPath = Path.Combine(targetFolder, attachment.Name);
				bool isValid = true;
				if (attachment.Type == AttachmentKind.InternalFile || attachment.Type == AttachmentKind.InternalDirectory)
				{
					string currentPath = PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
					if (__xx__x_xxxxx___x____x_x(currentPath, true, true) != CloseFileResult.Closed)
					{
						// The error text is a prefix from Decode followed by the path that could
						// not be closed.
						result.Errors.Add(Decode("\u000F9;;E\u0005\0Zèæ¯ãîÁ\u008B", "ãË1h\u008C«2$HðF") + currentPath);
						isValid = false;
					}
				}
				if (File.Exists(targetPath) || Directory.Exists(targetPath))
				{
					string title = Localizer.GetText(Decode("BduwMN\u001EqW))\u0016\"\u0008\u001B\u001B5\u0012êíþðÃÓ\u0080áÕ·¦´", "\u0097g:ÌöëbR\u000F;"), 0, false);
					string message = Localizer.GetText(Decode("¨\u009A\u009Bnfw9XL@V\u007F9!<\"\u001E\u000B\u0005\u0014\u0015éäú»ÈÆÒÅ", "ò\u0018\\\u0085VÍÅ¿"), new string[]
					{
						attachment.Name
					});
					string replaceOption = Localizer.GetText(Decode("", "1Òý¦5\u00A0"), 0, false);
					string cancelOption = Localizer.GetText(Decode("", "Óás\u0002\u0082"), 0, false);
					string keepBothOption = Localizer.GetText(Decode("MyvrJK\u001D|($*\u0013%\r\u0018\u0006:ïéèùõÀÞ\u009FóÚ£½\u0096´\u0096\u0081", ""), 0, false);
					string answer = __xx___xxxx_x__x___xxx.__x__xx_xxxx_x___x_x(title, message, new string[]
					{
						cancelOption,
						keepBothOption,
						replaceOption
					});
					if (answer == replaceOption)
					{
						bool deleted = attachment.Type == AttachmentKind.InternalFile ? FileOps.__x_xx_x__x_____x__x____(targetPath) : FileOps.__xx_x_x___xx_xxx_x_x__x(targetPath, true);
						if (!deleted)
						{
							___xx_xxxxx_x____xx___xx.__x_xxx______x____xxxxx_(LogFormatter.___xx_xxxx_xxx_xx___x_x(Decode("\u0088³·Ç\u0093Î\u0087\u0099tgszE\u0007KMU0>868F\u000C\0\u000FãêøúûËØ\u0093", "&\u0089ì/bJ4\u0016\u000C") + targetPath + Decode("L", "ªqìYîykºf#|"), Array.Empty<object>()), 584);
							// continue leaves the item out without adding to result; the failure
							// appears only in the log.
							continue;
						}
					}
					else if (answer == keepBothOption)
					{
						targetPath = PathUtil._x_x_____x_x____x___x___(targetPath);
					}
					else
					{
						continue;
					}
				}
				if (attachment.Type != AttachmentKind.InternalFile && attachment.Type != AttachmentKind.InternalDirectory)
				{
					result.Errors.Add(string.Concat(Decode("C\u007Fn~JDP\u001B#=$6=\r\u0001\u0016\u0014õ¨ûïíÁ\u0091\u0092", "óëDåÓ\u008B"), $"{attachment.Type}"));
				}
				else if (isValid)
				{
					ids.Add(attachment.Id);
					targetPaths.Add(attachment.Id, targetPath);
					// Source paths are resolved from the attachment, matching the internal-only
					// rule of this export.
					sourcePaths.Add(attachment.Id, __x_x_x_x_x_x___x_xx._x__xxxxxx___x__xxx__._x_xx_xxx__xxxx__x_x_xx(attachment));
				}
			}
			using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
			{
				// The single store call passes true where the batch conversion passes false, with
				// the same kind of Id-keyed dictionaries.
				AttachmentsResult exportResult = __x__x_x____x__x__x_xx_x._x__x___xxx_xxx____x__xx(_x_x_xxxxx_xx___x_x_____, ids, targetPaths, sourcePaths, mode, true, progress);
				if (exportResult.___x__x__xxx_x_xx__xx__())
				{
					result.Errors.AddRange(StringResultBase._x_xxx_x__xx____xx_xxx__(new string[]
					{
						string.Format(Localizer.GetText(Decode("", ""), 0, false), exportResult.Errors[0])
					}).Errors);
				}
				// The refresh runs once per InternalDirectory in the input, so a source holding
				// several of them is refreshed several times.
				foreach (Attachment attachment in attachments)
				{
					if (attachment.Type == AttachmentKind.InternalDirectory)
					{
						_xxxx___x__xxx__x_x___x_(attachment.SourceId, attachment.SourceType);
					}
				}
				return StringResult._x_xx__xxx___xx________(targetFolder);
			}
		}

		/// <summary>
		/// Returns the attachment folder that PathResolver gives for sourceId.
		/// </summary>
		public string _xx____xxxxx_x__x_______(Guid sourceId)
		{
			return PathResolver.__xxx__xx__xxxx_x_xxxxx_(sourceId);
		}

		public string _______x__xxx__xxx_x()
		{
			// Returns the full name of the parent of the folder that PathResolver gives for the
			// base id __x__xx_____xx_x___x__x_.
			return Directory.GetParent(PathResolver.__xxx__xx__xxxx_x_xxxxx_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_)).FullName;
		}

		public override string __x_____x_x_xx__x___x___(bool includeHidden = false)
		{
			// The out value is discarded; only the attachment decides the result, and null means
			// no path.
			Attachment attachment = ____x_xxx_x___x__x_x_(includeHidden, out _);
			if (attachment is not null)
			{
				return PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
			}
			return null;
		}

		/// <summary>
		/// Deletes the brain-level attachments, those stored under the base id with type Brain,
		/// whose Location equals location exactly, with case counting, and passes each one's
		/// resolved path to ___x_xx_x_x__x______x___. The path is resolved from the attachment
		/// object after the delete call. A failed load does nothing.
		/// </summary>
		protected override void _x____xx_x_xxxxx___xxxx(string location)
		{
			AttachmentsResult result = __x__x_x____x__x__x_xx_x.____x_xx__x_x_x__xxx___(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, __x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, AttachmentSourceType.Brain);
			if (result.___x__x____x__x_xxx_x___())
			{
				foreach (Attachment attachment in result.Data.Attachments.Where(candidate => candidate.Location == location))
				{
					__x__x__xx_xxx_x_xxxxx_x(attachment.Id, true);
					string path = PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
					___x_xx_x_x__x______x___(path);
				}
			}
		}

		/// <summary>
		/// Deletes the first attachment of the thought whose __xxxx__xxx_x___x_xx_x equals fileName
		/// ignoring case, then stops; a failed load or no match does nothing.
		/// </summary>
		protected override void ___xx__x_x___xx_xxx(WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxxxxxxx__x_xxx_xxx_ thought, string fileName, AttachmentSourceType sourceType)
		{
			AttachmentInfoListResult infos = _x_____x__x___x_xxx_x___(thought.Data._xx_xx____xx___x___xx_x.Value, sourceType);
			if (!infos.___x__x____x__x_xxx_x___())
			{
				return;
			}
			foreach (AttachmentInfo info in infos.Item)
			{
				if (info.__xxxx__xxx_x___x_xx_x.Equals(fileName, StringComparison.InvariantCultureIgnoreCase))
				{
					__x__x__xx_xxx_x_xxxxx_x(info.__xx_x__x_x__xx_____x__x, true);
					return;
				}
			}
		}

		/// <summary>
		/// Entry point for imports. Without the base flag __xxx_____xx__x_x_xxx, a destination that
		/// already has attachments gets the MultipleAttachments upgrade prompt and a failure.
		/// Otherwise the paths are filtered, wrapped in a DropRequest whose destination object is
		/// supplied by a lambda, and handed to _x__xxx_____x_xx__xxxx.
		/// </summary>
		public override AttachmentsResult _x__x__x_xx_xx_xx___x_x(string dropPath, WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x destination, Dictionary<string, DropAction> actions, _x__x___xx_x_xxxxxx__xx conflictChoice, bool openAfterImport, params string[] paths)
		{
			if (!__x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x.__xxx_____xx__x_x_xxx && __xxx_xx_x__x___xxx__(destination.__xx_x_xx__x__x___x___, destination.__xx_x_x__________xxx_x, false).Item.Any())
			{
				__xx___xxxx_x__x___xxx.__xxxxxx_xxx_x_xx_____xx(UpgradeReason.MultipleAttachments);
				return AttachmentsResultBase._x_xxx_x__xx____xx_xxx__(new string[]
				{
					Decode("", "ì2ç½~¨<Ö")
				});
			}
			List<string> foreignPaths = new List<string>();
			foreach (string candidate in paths)
			{
				// A path is kept unless it parses as a reference whose source id, location key and
				// brain key all match the destination and this brain, so only references back into
				// the destination itself are dropped; a plain path that does not parse is always
				// kept.
				if (!_xx_x__xx___x_x__xx_x___.___xx_xxx_xxx_x__xxxx_x_(candidate, out string locationKey, out string brainKey, out Guid sourceId, out string _) || destination.__xx_x_xx__x__x___x___ != sourceId || _xx_x__xx___x_x__xx_x___._x_x______x_____x__xx_x_(__x_x_x_x_x_x___x_xx._xxx_x__x_xxxx_x___x_) != locationKey || _xx_x__xx___x_x__xx_x___._xx__xx__x_x___xx____x__(__x_x_x_x_x_x___x_xx._xxx_x__x_xxxx_x___x_, _x_x_xxxxx_xx___x_x_____) != brainKey)
				{
					foreignPaths.Add(candidate);
				}
			}
			// A non-null dropPath marks the import as drag and drop; null marks it as coming from
			// the file dialog.
			ImportOrigin origin = dropPath != null ? ImportOrigin.DragAndDrop : ImportOrigin.FileDialog;
			return _x__xxx_____x_xx__xxxx(new DropRequest(foreignPaths, actions, conflictChoice, ____x__x_x___x_xx_xxx_xx, __xx___xxxx_x__x___xxx, () => new WelreLio._x____xx_x__x_____x__._xxxx_________x_x__x_xx._xx_xxxxx_xxx___xxx(destination.__xx_x_xx__x__x___x___, destination.__xx_x_x__________xxx_x), origin, dropPath, openAfterImport));
		}

		/// <summary>
		/// Runs an import request. It checks the feature gate, tests that dropped files can be
		/// opened, shows the messages the request asks for, and imports each item as a link or as a
		/// stored file or directory, settling name clashes. It then deletes moved source folders,
		/// refreshes, and raises the list of added attachments. A failure partway returns at once,
		/// and attachments created before it are not removed here.
		/// </summary>
		protected override AttachmentsResult _x__xxx_____x_xx__xxxx(DropRequest request)
		{
			if (!__x_x_x_x_x_x___x_xx._x_xxx_xxx_x_x_xxx_xx_x.__xxx_____xx__x_x_xxx)
			{
				// With the flag off, a single item whose destination source type is Brain passes;
				// otherwise any file or directory item brings up the FileAttachments upgrade
				// prompt and fails the request, while requests holding only other kinds, such as
				// URLs, pass.
				bool isSingleBrainItem = request.__xx_x_x__xxx_xx_x_x_xx.Count == 1 && request.__xx_x_x__xxx_xx_x_x_xx.Single()._x_x_xx__x_x__x_x__x__x_.__xxx_x__xx___x__xxx____ == AttachmentSourceType.Brain;
				if (!isSingleBrainItem && request.__xx_x_x__xxx_xx_x_x_xx.Any(item => item.__x_xx_xx____xx_xx__x_ == DropItemKind.File || item.__x_xx_xx____xx_xx__x_ == DropItemKind.Directory))
				{
					__xx___xxxx_x__x___xxx.__xxxxxx_xxx_x_xx_____xx(UpgradeReason.FileAttachments);
					return AttachmentsResultBase._x_xxx_x__xx____xx_xxx__(new string[]
					{
						Decode("Ec}}?GY@Z!!=20\u0011\u001FS\u001Bóí¯òô×ÊÐÕ¥£", "")
					});
				}
			}
			foreach (DropItem item in request.__xx_x_x__xxx_xx_x_x_xx.Where(candidate => candidate.__x_xx_xx____xx_xx__x_ == DropItemKind.File))
			{
				try
				{
					// Only items whose ___x__x_x_x___xx_____x__ is true are tested; opening and
					// disposing at once checks that the file can be read without keeping a handle.
					if (item.___x__x_x_x___xx_____x__)
					{
						File.OpenRead(item._x_xxxxxx___xx_____xxxx_).Dispose();
					}
				}
				catch (IOException)
				{
					__xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(Localizer.GetText(Decode("YQX^J\u0011\u0003?&4\u0010(\u0013\u0014\u001BöÿúôÆîÆÚØ", "cÈU\u009A\u00107xù"), 0, false), Localizer.GetText(Decode("", "\u001B\u009CÁ\u0016.m¨"), 1, false), new string[]
					{
						Localizer.GetText(Decode("", ""), 0, false)
					});
					___xx_xxxxx_x____xx___xx._x_x__xxx_x_xxx_____xxxx(LogFormatter.___xx_xxxx_xxx_xx___x_x(Decode("\u00AD¤Ò¼ykjfiMD\\\u00197/'99C\u001E\u0003\u0001\u0016èê´ïÍ\u0089ÂÒß¡ìµ¨\u008E\u0085Ï", "Ó@íâ\u009B³\u0087Rt") + item._x_xxxxxx___xx_____xxxx_, Array.Empty<object>()), 713);
					return AttachmentsResultBase._x_xxx_x__xx____xx_xxx__(new string[]
					{
						Decode("±O'Km\u007FFZEQP(m#3\u000B\u0005\u0015W\n÷õúôÆ\u0088ÛÙ\u009D¶®³½À\u0081\u009C\u009A\u0091$", "") + item._x_xxxxxx___xx_____xxxx_
					});
				}
			}
			List<Attachment> added = new List<Attachment>();
			using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
			{
				// Each of the three checks below looks for one base value in
				// request._x__xx_xx_xx_xxx_x____x and shows a message; none of them stops the
				// import by itself.
				if (request._x__xx_xx_xx_xxx_x____x.Contains(__xx_xxx_xxx___xxxx___xx._xx_____x_xx_________x_))
				{
					if (!request._xxxx___xxxxx_x_xx__x_x)
					{
						__xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(Localizer.GetText(Decode("", "M!jBT©gZ\u0095\nÄ"), 0, false), Localizer.GetText(Decode("?óúàä³âÂÞÜ\u0085¿\u00AD°¹\u0087\u008F\u0095µa\u007FBprD^Y", ""), 0, false));
					}
					else
					{
						Notification notification = Notification.__x_x_x___xxx__xxx_x_xxx(Localizer.GetText(Decode("\u00AD\u009D\u0084\u0092w\"FhMmWUX!/7=-\u0006\u00169\u0019ííåð", "¿Çùgâ\u008E"), 0, false), __x__x___x____x___x_x_x_, NotificationType.Information, default(NotificationPriority));
						__xx___xxxx_x__x___xxx._xxx_x__x_x__x__x_xx__x_(notification);
					}
				}
				if (request._x__xx_xx_xx_xxx_x____x.Contains(__xx_xxx_xxx___xxxx___xx._xx_x_x_x__xx_xxxxxxx__x))
				{
					__xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(Localizer.GetText(Decode("\u007F3: $s!\u0019\0\u0016òÆíöùÐÙØÖØ\u0080¤¸¾", "w²l£\u0011û*Å#ë\u0010;"), 0, false), Localizer.GetText(Decode("", ""), 1, false));
				}
				if (request._x__xx_xx_xx_xxx_x____x.Contains(__xx_xxx_xxx___xxxx___xx.__xx__xx_xx______xx___x_))
				{
					// Names of file and directory items whose ___x__x_x_x___xx_____x__ is false
					// are collected, each followed by a text from Decode, and appended to the
					// message.
					StringBuilder missingItems = new StringBuilder();
					foreach (DropItem item in request.__xx_x_x__xxx_xx_x_x_xx.Where(candidate => candidate.__x_xx_xx____xx_xx__x_ == DropItemKind.File || candidate.__x_xx_xx____xx_xx__x_ == DropItemKind.Directory))
					{
						if (!item.___x__x_x_x___xx_____x__)
						{
							missingItems.Append(item._xxxx__x____xx_xx___xx__ + Decode("]", "|ûZ\u0084&2×v\u0085hëG_"));
						}
					}
					__xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(Localizer.GetText(Decode("", "Ã\u0087$^`ñÌ\u001F"), 0, false), Localizer.GetText(Decode("", ""), 0, new string[] { 150.ToString() }) + Decode("-$", "") + missingItems.ToString());
				}
				// The import stops here, after the messages, when request._xxxx___xxxxx_x_xx__x_x
				// is false.
				if (!request._xxxx___xxxxx_x_xx__x_x)
				{
					return AttachmentsResultBase._x_xxx_x__xx____xx_xxx__(new string[]
					{
						Decode("\u0091vhfzV@_Yy7#&*O+\u000E\u0018>ëåæðÎÒË\u0095Ë¢¹ñ¾¾\u008A\u009E\u0091", "h\u0098°M@Ùì")
					});
				}
				// OrderByDescending on a bool puts true first, so directories whose
				// ___xxx_xxxx__x__xx_xx__ is false, which become InternalDirectory rather than
				// SubDirectory, come before every other item, keeping input order within each
				// group. This lets a directory's keep-both rename or cancel update its children
				// before those children are reached.
				foreach (DropItem item in request.__xx_x_x__xxx_xx_x_x_xx.OrderByDescending(candidate => !candidate.___xxx_xxxx__x__xx_xx__ && candidate.__x_xx_xx____xx_xx__x_ == DropItemKind.Directory))
				{
					// Items marked earlier, by a failed link, a cancelled clash or a cancelled
					// parent directory, are passed over.
					if (item.___x_xxxxx____x_xx__x_xx)
					{
						continue;
					}
					DropAction action;
					// The action is looked up by the item's path, then by a variant produced by
					// Replace with two texts from Decode; if neither is a key, an exception naming
					// the path and the first key aborts the request.
					if (request.___x_xx_x_xxxxx__xx__x_.ContainsKey(item._x_xxxxxx___xx_____xxxx_))
					{
						action = request.___x_xx_x_xxxxx__xx__x_[item._x_xxxxxx___xx_____xxxx_];
					}
					else
					{
						string alternativePath = item._x_xxxxxx___xx_____xxxx_.Replace(Decode("\\", ""), Decode("\u009D\u008Dö", "g\u001E5ýÙÅ\u0099"));
						if (request.___x_xx_x_xxxxx__xx__x_.ContainsKey(alternativePath))
						{
							action = request.___x_xx_x_xxxxx__xx__x_[alternativePath];
						}
						else
						{
							throw new Exception(Decode("êÆÍ¡¤¦¸¹\u008D\u009Eµ\u0091swafuWC^V{/. {\u000B\u001AP\u001A\u0017öÿúôÆ\u0088ÄÓÄä«", ":\u0003Ò\u009Bù") + item._x_xxxxxx___xx_____xxxx_ + Decode("1xrF\u000B\u001D\tñý°üûÜ\u008CÚÉá¨", "") + request.___x_xx_x_xxxxx__xx__x_.Keys.FirstOrDefault() + Decode("Ò", "\u0016S£¥õÑ"));
						}
					}
					var destination = item._x_x_xx__x_x__x_x__x__x_;
					// URL items and any item with the Link action become links; the target id
					// depends on destination.______xx_x________xx_.
					if (item.__x_xx_xx____xx_xx__x_ == DropItemKind.Url || action == DropAction.Link)
					{
						Guid targetId = destination.______xx_x________xx_ ? destination._x_xx_xx__x_x_x_x_xx____ : destination._xxx____xx_x____xxxxxxx_;
						AttachmentsResult linkResult = __xxx_xxxxx__x__x_xxx__x(item.__x__xx__x__xx_______x_x, item._x_xxxxxx___xx_____xxxx_, destination.__xxx_x__xx___x__xxx____, targetId, item.__x_xx_xx____xx_xx__x_, destination.______xx_x________xx_, request.__xxxxx____xxxx___x__x, item.__x_xx____x__xx_xxx_xxx_);
						if (linkResult.___x__x____x__x_xxx_x___())
						{
							// The current selection is saved, the new link's source is selected in
							// both objects, and the saved selection, if there was one, is selected
							// again before the refresh with true runs; only the first created
							// attachment's SourceId is used.
							Guid? previousSelection = ____x__xxxxxxxx__xxxx_xx._x______xxx_x_____x_xx_x();
							added.AddRange(linkResult.Data.Attachments);
							____x__xxxxxxxx__xxxx_xx.__x_x____x__x___xx_xxx__(linkResult.Data.Attachments[0].SourceId);
							_xx_xxx__x_xx_x______._x__x__x__xx__xxxxx_x__(linkResult.Data.Attachments[0].SourceId);
							if (previousSelection.HasValue)
							{
								____x__xxxxxxxx__xxxx_xx.__x_x____x__x___xx_xxx__(previousSelection.Value);
								_xx_xxx__x_xx_x______._x__x__x__xx__xxxxx_x__(previousSelection.Value);
							}
							__x_xxx_x__x_x__x_x_._xx___x_x_xx_xx_x_xxxx_x(true);
						}
						else
						{
							// A failed link does not stop the request; the item is only marked as
							// skipped, which also keeps it out of the moved-folder cleanup.
							item.___x_xxxxx____x_xx__x_xx = true;
						}
					}
					else
					{
						AttachmentKind kind;
						double position;
						Attachment attachment;
						AttachmentsResult createResult;
						// Clash handling applies only to items whose ___xxx_xxxx__x__xx_xx__ is
						// false, and only when destination.______xx_x________xx_ is false.
						if (!item.___xxx_xxxx__x__xx_xx__ && !destination.______xx_x________xx_ && action != DropAction.Link)
						{
							Guid existingId;
							string existingPath = null;
							AttachmentListResult siblings = __xxx_xx_x__x___xxx__(destination._xxx____xx_x____xxxxxxx_, destination.__xxx_x__xx___x__xxx____, false);
							if (siblings.___x__x__xxx_x_xx__xx__())
							{
								return AttachmentsResultBase._x_xxx_x__xx____xx_xxx__(siblings.Errors);
							}
							// Matching ignores case through ToLower and looks only at internal
							// siblings; SingleOrDefault throws if more than one sibling matches.
							Attachment existing = siblings.Item.SingleOrDefault(candidate => (candidate.Type == AttachmentKind.InternalFile || candidate.Type == AttachmentKind.InternalDirectory) && candidate.Name.ToLower() == item._x_x__x_xx__x___xxx_____.ToLower());
							if (existing is not null)
							{
								existingId = existing.Id;
								existingPath = PathResolver._x_xx_xxx__xxxx__x_x_xx(existing);
							}
							else
							{
								existingId = Guid.Empty;
							}
							// existingId stays Guid.Empty only when existingPath is unset, and
							// then no clash is handled, so the empty id is never used.
							if (!string.IsNullOrEmpty(existingPath))
							{
								// A preset conflictChoice from the request applies to every clash;
								// only when it is the default value is the user asked, and that
								// answer lives in a local variable, so each later clash asks
								// again.
								_x__x___xx_x_xxxxxx__xx choice = request._xxx_xx_xx__x__xxxx___x_;
								if (choice == default)
								{
									string title = Localizer.GetText(Decode("^HICYZj\r;5\u0005\"\u0016\u001C\u000F÷ÉþöùÊÄ×Ïì\u009D¹£²\u0080", "\u001Fz«Ô2¶ê33"), 0, false);
									string message = Localizer.GetText(Decode("ëßÜ¨¤µ÷¦\u008E\u0082\u0090¹|bamcH@SP*)%v\u000B\u0003\u0015\0", "T\u0002âv2î"), new string[]
									{
										item.__x__xx__x__xx_______x_x
									});
									string replaceOption = Localizer.GetText(Decode("\u008D¹¶²\u008A\u008BÝ¼keuRfL_Gy.&):4\u0007\u001F\\+å÷âôÿÆ", ""), 0, false);
									string cancelOption = Localizer.GetText(Decode("", "\u0082?e_vRh,o\u0092»"), 0, false);
									string keepBothOption = Localizer.GetText(Decode("", "ÝiÂMðØSj\u000F"), 0, false);
									string answer = __xx___xxxx_x__x___xxx.__x__xx_xxxx_x___x_x(title, message, new string[]
									{
										cancelOption,
										keepBothOption,
										replaceOption
									});
									if (answer == replaceOption)
									{
										choice = _x__x___xx_x_xxxxxx__xx._______xx_xxxxx_xxx_____;
									}
									else if (answer == keepBothOption)
									{
										choice = _x__x___xx_x_xxxxxx__xx._x__x__xx_x_xx__________;
									}
									else
									{
										choice = _x__x___xx_x_xxxxxx__xx.___xx_______xxxxxx_x__xx;
									}
								}
								if (choice == _x__x___xx_x_xxxxxx__xx._______xx_xxxxx_xxx_____)
								{
									// Replace deletes the existing attachment before the new one
									// is created; a failed delete ends the request.
									AttachmentsResult deleteResult = __x__x__xx_xxx_x_xxxxx_x(existingId, true);
									if (deleteResult.___x__x__xxx_x_xx__xx__())
									{
										return AttachmentsResultBase._x_xxx_x__xx____xx_xxx__(deleteResult.Errors);
									}
								}
								else if (choice == _x__x___xx_x_xxxxxx__xx._x__x__xx_x_xx__________)
								{
									// Keep both renames the item to the name PathUtil derives from
									// the existing path. For a directory, children whose relative
									// path starts with the old relative path are re-rooted first,
									// while the old length is still known; with old name "A" and
									// new name "B", a child "A/x.txt" becomes "B/x.txt".
									string uniqueName = Path.GetFileName(PathUtil._x_x_____x_x____x___x___(existingPath));
									if (item.__x_xx_xx____xx_xx__x_ == DropItemKind.Directory)
									{
										foreach (DropItem child in request.__xx_x_x__xxx_xx_x_x_xx.Where(candidate => candidate.___xxx_xxxx__x__xx_xx__ && candidate._xxxx__x____xx_xx___xx__.StartsWith(item._xxxx__x____xx_xx___xx__)))
										{
											child._xxxx__x____xx_xx___xx__ = uniqueName + child._xxxx__x____xx_xx___xx__.Substring(item._xxxx__x____xx_xx___xx__.Length);
										}
									}
									item._xxxx__x____xx_xx___xx__ = uniqueName;
									item.__x__xx__x__xx_______x_x = uniqueName;
								}
								else
								{
									// Cancel marks the item and, for a directory, its children as
									// skipped, so they are passed over later and the directory is
									// left out of the move cleanup.
									if (item.__x_xx_xx____xx_xx__x_ == DropItemKind.Directory)
									{
										foreach (DropItem child in request.__xx_x_x__xxx_xx_x_x_xx.Where(candidate => candidate.___xxx_xxxx__x__xx_xx__ && candidate._xxxx__x____xx_xx___xx__.StartsWith(item._xxxx__x____xx_xx___xx__)))
										{
											child.___x_xxxxx____x_xx__x_xx = true;
										}
									}
									item.___x_xxxxx____x_xx__x_xx = true;
									continue;
								}
							}
						}
						// The item's own step, called with this handler and a static value, must
						// succeed before anything is stored; otherwise the request fails with a
						// text from Decode.
						if (!item.__x______xxx__x_____x___(this, _xxxx_xxxxxxx_x__x__x_x_._________xx__x_x___x__x_))
						{
							return AttachmentsResultBase._x_xxx_x__xx____xx_xxx__(new string[]
							{
								Decode("\u001497)\u0001\u0015\u000B1\u0019ðþøöþÒÄÛÕâ¯±¾²\u0080\u0088", "")
							});
						}
						// File items become SubFile or InternalFile and all others SubDirectory or
						// InternalDirectory, depending on ___xxx_xxxx__x__xx_xx__.
						if (item.__x_xx_xx____xx_xx__x_ == DropItemKind.File)
						{
							kind = item.___xxx_xxxx__x__xx_xx__ ? AttachmentKind.SubFile : AttachmentKind.InternalFile;
						}
						else
						{
							kind = item.___xxx_xxxx__x__xx_xx__ ? AttachmentKind.SubDirectory : AttachmentKind.InternalDirectory;
						}
						// The position is one less than the value the store returns for the
						// destination, read again for each item.
						position = __x__x_x____x__x__x_xx_x.__x_xxxx_xx______xxxx_xx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, destination._xxx____xx_x____xxxxxxx_, destination.__xxx_x__xx___x__xxx____).Item - 1d;
						attachment = new Attachment(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, destination._xxx____xx_x____xxxxxxx_, destination.__xxx_x__xx___x__xxx____, item._x_x__x_xx__x___xxx_____, item._xxxx__x____xx_xx___xx__, item._xx__xxxxx___x_x_xx, new DateTime?(item.___xxxx__x_x__x_x___xxxx), kind, position);
						if (item.__x_xx_xx____xx_xx__x_ == DropItemKind.File)
						{
							// The file is streamed into the store and the stream is disposed
							// before the move steps below, so this code holds no handle on the
							// source when it is deleted.
							using (FileStream stream = File.OpenRead(item._x_xxxxxx___xx_____xxxx_))
							{
								createResult = __x__x_x____x__x__x_xx_x.__xx_xx_xx__x__xx_xxxx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, attachment, true, action, stream, item._x_xxxxxx___xx_____xxxx_);
							}
							// For Move, the source's creation, write and access times are copied
							// onto the stored file before the source is deleted.
							if (createResult.___x__x____x__x_xxx_x___() && action == DropAction.Move)
							{
								string storedPath = PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
								File.SetCreationTime(storedPath, File.GetCreationTime(item._x_xxxxxx___xx_____xxxx_));
								File.SetLastWriteTime(storedPath, File.GetLastWriteTime(item._x_xxxxxx___xx_____xxxx_));
								File.SetLastAccessTime(storedPath, File.GetLastAccessTime(item._x_xxxxxx___xx_____xxxx_));
								try
								{
									File.Delete(item._x_xxxxxx___xx_____xxxx_);
								}
								catch (Exception exception)
								{
									// A failed delete is always logged, but the dialog appears
									// only when the source file still exists afterwards.
									if (File.Exists(item._x_xxxxxx___xx_____xxxx_))
									{
										__xx___xxxx_x__x___xxx.__xxx__xxx_x_____xxxxx__(Localizer.GetText(Decode("\u0085µ¼º®Í½\u0090\u008Ann`rHJ^]]", "ìè7³\u009D\u000FÍxÔ"), 0, false), Localizer.GetText(Decode("", "Ëóô¤\u008Ft\u009D¾éw"), 0, false));
									}
									___xx_xxxxx_x____xx___xx.__x_xxx______x____xxxxx_(LogFormatter.___xx_xxxx_xxx_xx___x_x(string.Concat(Decode("", "÷8Øî\u00A00Ê`lÑð\u0007"), item._x_xxxxxx___xx_____xxxx_, Decode("\u0099\u008A", "¢µS÷\u0098É\u000F"), $"{exception}"), Array.Empty<object>()), 909);
								}
								// When both objects are present, the new attachment's source is
								// passed on as the only changed source, with false.
								if (__x_xxx_x__x_x__x_x_ != null && __x_xxx_x__x_x__x_x_.__x_x___x___xx_xxx_ != null)
								{
									HashSet<Guid> changedSources = new HashSet<Guid>();
									changedSources.Add(attachment.SourceId);
									__x_xxx_x__x_x__x_x_.__x_x___x___xx_xxx_._xx_xx__xxxx_xx____xxx_x(false, changedSources);
								}
							}
						}
						else
						{
							// Directories are handed to the store with a null stream and their
							// source path.
							createResult = __x__x_x____x__x__x_xx_x.__xx_xx_xx__x__xx_xxxx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, attachment, true, action, null, item._x_xxxxxx___xx_____xxxx_);
						}
						if (createResult.___x__x____x__x_xxx_x___())
						{
							added.AddRange(createResult.Data.Attachments);
						}
						else
						{
							// The first failed creation is returned as it is and ends the request;
							// earlier items are not undone here.
							return createResult;
						}
					}
				}
				// Moved directories whose ___xxx_xxxx__x__xx_xx__ is false and that were not
				// skipped are deleted recursively only after every item has been imported, because
				// their contents were read until then.
				foreach (DropItem movedDirectory in request.__xx_x_x__xxx_xx_x_x_xx.Where(candidate => candidate.__x_xx_xx____xx_xx__x_ == DropItemKind.Directory && !candidate.___xxx_xxxx__x__xx_xx__ && !candidate.___x_xxxxx____x_xx__x_xx && request.___x_xx_x_xxxxx__xx__x_[candidate._x_xxxxxx___xx_____xxxx_] == DropAction.Move))
				{
					Directory.Delete(movedDirectory._x_xxxxxx___xx_____xxxx_, true);
				}
			}
			// Skipped when the request has no items. If the first item's destination has
			// ______xx_x________xx_ set, ___x___xx__x_xx_xxx_xx runs once per distinct source
			// among the added attachments; then an event object carrying the added list is raised.
			if (request.__xx_x_x__xxx_xx_x_x_xx.Any())
			{
				if (request.__xx_x_x__xxx_xx_x_x_xx.First()._x_x_xx__x_x__x_x__x__x_.______xx_x________xx_)
				{
					foreach (Guid sourceId in added.Select(attachment => attachment.SourceId).Distinct())
					{
						___x___xx__x_xx_xxx_xx(sourceId);
					}
				}
				___xxxx_x_xx__x_x__x(new _____xxxxxx____x_x_xx_x()
				{
					_xx_x___x_x____xxxxxxxx_ = __xxxx__xx__xxx_x_xx__x._x_x_x_x_xxxx_x_x_xx_x__,
					__xxxx_xx_xxxx_x_x_xx = added
				});
			}
			// Invoked even when nothing was added; the null-conditional skips it when no handler
			// is attached.
			__xx__x__xx____x__xx_x.________xx_x_xxxxx___x?.Invoke(this, request);
			return AttachmentsResult._x_xx__________xx______(added);
		}

		/// <summary>
		/// Deletes one thought after its internal files are closed. Attachments of the four file
		/// and directory kinds are listed, but only internal ones with an existing file are made
		/// writable and closed; File.Exists is false for directories, so internal directories pass
		/// unchecked. A failed load or close ends with a failure before anything is deleted.
		/// </summary>
		public override OperationResult __x___x_x___x___x__xxx(Guid thoughtId)
		{
			using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
			{
				AttachmentsResult result = __x__x_x____x__x__x_xx_x.____x_xx__x_x_x__xxx___(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, AttachmentSourceType.Thought);
				if (result.___x__x__xxx_x_xx__xx__())
				{
					return OperationResultBase._x_xxx_x__xx____xx_xxx__(default(List<string>));
				}
				foreach (Attachment attachment in result.Data.Attachments.Where(candidate => candidate.Type == AttachmentKind.InternalFile || candidate.Type == AttachmentKind.ExternalFile || candidate.Type == AttachmentKind.InternalDirectory || candidate.Type == AttachmentKind.ExternalDirectory).ToList())
				{
					if (attachment.Type == AttachmentKind.InternalFile || attachment.Type == AttachmentKind.InternalDirectory)
					{
						string path = PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
						if (File.Exists(path))
						{
							FileInfo fileInfo = new FileInfo(path);
							// Read-only is cleared before the close attempt.
							fileInfo.IsReadOnly = false;
							if (__xx__x_xxxxx___x____x_x(path, false, true) != CloseFileResult.Closed)
							{
								return OperationResultBase._x_xxx_x__xx____xx_xxx__(default(List<string>));
							}
						}
					}
				}
				// The store deletes the thought with the base id and a one-element list.
				return __x__x_x____x__x__x_xx_x._xxx_x_xx__xxxxxx__xxxxx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, new List<Guid>()
				{
					thoughtId
				});
			}
		}

		/// <summary>
		/// Same as the single deletion, but every thought is checked first and one failure stops
		/// before any of them is deleted; the store then deletes the whole list in one call.
		/// </summary>
		public override OperationResult __x__x__x_xxxx__x_xx_x_x(List<Guid> thoughtIds)
		{
			using (____x___x__xx___x__xx_x.____x_x__xx_______xxxx_x(null))
			{
				foreach (Guid thoughtId in thoughtIds)
				{
					AttachmentsResult result = __x__x_x____x__x__x_xx_x.____x_xx__x_x_x__xxx___(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, AttachmentSourceType.Thought);
					if (result.___x__x__xxx_x_xx__xx__())
					{
						return OperationResultBase._x_xxx_x__xx____xx_xxx__(default(List<string>));
					}
					foreach (Attachment attachment in result.Data.Attachments.Where(candidate => candidate.Type == AttachmentKind.InternalFile || candidate.Type == AttachmentKind.ExternalFile || candidate.Type == AttachmentKind.InternalDirectory || candidate.Type == AttachmentKind.ExternalDirectory).ToList())
					{
						if (attachment.Type == AttachmentKind.InternalFile || attachment.Type == AttachmentKind.InternalDirectory)
						{
							string path = PathResolver._x_xx_xxx__xxxx__x_x_xx(attachment);
							if (File.Exists(path))
							{
								FileInfo fileInfo = new FileInfo(path);
								fileInfo.IsReadOnly = false;
								if (__xx__x_xxxxx___x____x_x(path, false, true) != CloseFileResult.Closed)
								{
									return OperationResultBase._x_xxx_x__xx____xx_xxx__(default(List<string>));
								}
							}
						}
					}
				}
				return __x__x_x____x__x__x_xx_x._xxx_x_xx__xxxxxx__xxxxx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtIds);
			}
		}

		/// <summary>
		/// Tracks the attachment of the current thought whose name starts with a fixed text from
		/// Decode, caching it in _x__x_xx_x_xxx__xx__x__. When it changes, or force is set, the
		/// cache is updated and __x_xxx_x__x_x__x_x_ is told with false; when it disappears, the
		/// cache is cleared. The previous attachment's path, if there is one, is passed on at the
		/// end.
		/// </summary>
		protected override void ___xxxx_x_x___xxxx_x___(bool force)
		{
			Attachment previous = null;
			Attachment current = null;
			if (__x_xx_x________xx__x_x_.____xxx__x_x__x___x_x___.HasValue)
			{
				AttachmentsResult result = __x__x_x____x__x__x_xx_x.__x_xx__x______x_x_x__xx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, __x_xx_x________xx__x_x_.____xxx__x_x__x___x_x___.Value, AttachmentSourceType.Thought);
				if (result.___x__x____x__x_xxx_x___())
				{
					// A null Name counts as no match through the ?? false.
					current = result.Data.Attachments.FirstOrDefault(attachment => attachment.Name?.StartsWith(Decode("POYP3+!=-H", "")) ?? false);
				}
			}
			if (current is not null)
			{
				// The comparison is by reference, so a freshly loaded object counts as a change
				// unless the store returned the same instance.
				if (!ReferenceEquals(current, _x__x_xx_x_xxx__xx__x__) || force)
				{
					// With no cached value, the previous attachment falls back to the one from
					// ____x_xxx_x___x__x_x_ with false, its out value discarded.
					previous = _x__x_xx_x_xxx__xx__x__ ?? ____x_xxx_x___x__x_x_(false, out _);
					_x__x_xx_x_xxx__xx__x__ = current;
					__x_xxx_x__x_x__x_x_._x__xx__x_x___xx_xxxxxx(false);
				}
			}
			else if (_x__x_xx_x_xxx__xx__x__ is not null)
			{
				previous = _x__x_xx_x_xxx__xx__x__;
				_x__x_xx_x_xxx__xx__x__ = null;
				__x_xxx_x__x_x__x_x_._x__xx__x_x___xx_xxxxxx(false);
			}
			if (previous is not null)
			{
				__x_xxx_x__x_x__x_x_._xxx_xxx_xx__xxxx__xxx_x(PathResolver._x_xx_xxx__xxxx__x_x_xx(previous));
			}
		}

		protected override string __x_valleren__xx_(Guid sourceId)
		{
			// Returns the path PathResolver gives for sourceId.
			return PathResolver._x_xxx_x__xxx____xxx____(sourceId);
		}

		/// <summary>
		/// Searches through this handler, forwarding the partial-results callback and the
		/// cancellation source, and returns one member of the search result.
		/// </summary>
		public async Task<List<WelreLio._xx_xx_x___xxx_x_xx__._xxxx___x__x_xx_x_xxx_x>> __x_xxxxx__xx___x__x_xxx(string query, int maxResults, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___x_xx_xx_xxxx_x_xx__xx searchScope, Action<List<WelreLio._xx_xx_x___xxx_x_xx__._xxxx___x__x_xx_x_xxx_x>> onPartialResults, CancellationTokenSource cancellation)
		{
			return (await _x_xxxxxxxx___x__xxx__._x_x_x__xxxxx___x_xx____(query, maxResults, this, onPartialResults, cancellation, searchScope, default(bool?)))._xx_x_xxxxxxx_x_xx___xx;
		}

		/// <summary>
		/// Same search over a list of brain ids, passing the base field _xxx_x__x_xxxx_x___x_ where
		/// the method above passes this.
		/// </summary>
		public async Task<List<WelreLio._xx_xx_x___xxx_x_xx__._xxxx___x__x_xx_x_xxx_x>> _x_xxx___xxxx__x______(string query, int maxResults, List<Guid> brainIds, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___x_xx_xx_xxxx_x_xx__xx searchScope, Action<List<WelreLio._xx_xx_x___xxx_x_xx__._xxxx___x__x_xx_x_xxx_x>> onPartialResults, CancellationTokenSource cancellation)
		{
			return (await _x_xxxxxxxx___x__xxx__.__xx_xxx__x_xx___xxxx__(query, maxResults, __x_x_x_x_x_x___x_xx._xxx_x__x_xxxx_x___x_, brainIds, onPartialResults, cancellation, searchScope, default(bool?)))._xx_x_xxxxxxx_x_xx___xx;
		}

		/// <summary>
		/// One logger shared by the type, created at type initialization from a name produced by
		/// Decode.
		/// </summary>
		protected static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger ___xx_xxxxx_x____xx___xx = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Decode("òÅÑù°¨¹¹ð¦\u0080\u009A\u009Fl}>S{VGGU1\n=74\n(\u001D\u0017ôâöá", ""));
	}
}
