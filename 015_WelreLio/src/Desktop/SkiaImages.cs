/*
 * Handles desktop file links, image loading, open brain sessions and license state. LinkFiles
 * turns a link file into a local target path built from its folder and file names and resolved
 * through the share helper. ImageLoader loads images through Xwt or SkiaSharp depending on the
 * extension, and falls back to icons for files that are too large and for link files.
 * BrainSessionCache keeps recently used brain sessions open and closes each session the cache
 * removes. DesktopIoC wraps a dependency resolver and copies validated account license data into
 * the app, which may end in a restart.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using SkiaSharp;
using Xwt.Drawing;
using WelreLio.Client;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Auth;
using WelreLio.Core.Sharing;
using WelreLio.SkiaCommon;

namespace WelreLio.Desktop
{
	public static class LinkFiles
	{
		public static bool IsLink(string path) {
			return path.EndsWith(FileConstants.LinkExtension);
		}

		public static bool TargetExists(string path) {
			return File.Exists(GetTargetPath(path));
		}

		/// <summary>
		/// Paths that are not links come back unchanged. For a link, the parent folder name is cut
		/// to 8 characters and joined with the file name up to the link extension. For example,
		/// "projects2024/notes.txt" plus the extension becomes "projects/notes.txt" before the
		/// share helper resolves it.
		/// </summary>
		public static string GetTargetPath(string path) {
			if (!IsLink(path)) {
				return path;
			}
			string fileName = Path.GetFileName(path);
			string text = Directory.GetParent(path).Name;
			if (text.Length > 8) {
				text = text.Remove(8);
			}
			int num = fileName.IndexOf(FileConstants.LinkExtension);
			if (num == -1) {
				return null;
			}
			fileName = Path.Combine(text, fileName.Remove(num));
			return App.IoC.Get<IShareHelper>().GetLocalPath(fileName);
		}

		/// <summary>
		/// Returns true only when the path is a link, its target existed and the target is gone
		/// after the delete. Non-links and missing targets return false.
		/// </summary>
		public static bool DeleteTarget(string path) {
			if (!IsLink(path)) {
				return false;
			}
			if (!File.Exists(GetTargetPath(path))) {
				return false;
			}
			File.Delete(GetTargetPath(path));
			return !File.Exists(GetTargetPath(path));
		}
	}

	public class BrainSessionCache
	{
		private const int Capacity = 15;

		private readonly IDependencyResolver resolver;

		/// <summary>
		/// The key pairs the brain id with the account id, so the same brain opened under two
		/// accounts gets two separate sessions.
		/// </summary>
		private LruCache<Tuple<Guid, Guid>, IBrainSession> cache = new LruCache<Tuple<Guid, Guid>, IBrainSession>(15, false);

		public BrainSessionCache(IDependencyResolver dependencyResolver) {
			resolver = dependencyResolver;
			// Every session the cache drops goes through OnItemRemoved and is closed, so a caller
			// must not keep using a session once it has left the cache.
			cache.ItemRemoved += OnItemRemoved;
		}

		public void Clear() {
			cache.Clear();
		}

		private void OnItemRemoved(object sender, IBrainSession session) {
			((BrainSession)session).Close(false);
		}

		private bool TryCreate(BrainEntry entry, out IBrainSession session) {
			if (entry != null) {
				session = (IBrainSession)resolver.Resolve<BrainSession>();
				((BrainSession)session).Open(entry, null, false);
				return true;
			}
			session = null;
			return false;
		}

		/// <summary>
		/// A cache hit returns the stored session. A miss opens a new session and adds it, which
		/// can push out the least recently used of the 15 entries.
		/// </summary>
		public IBrainSession GetOrCreate(BrainEntry entry) {
			Guid accountId = entry.Account.Id;
			Tuple<Guid, Guid> key = new Tuple<Guid, Guid>(entry.BrainId, accountId);
			IBrainSession session = cache.Get(key);
			if (session == null) {
				if (TryCreate(entry, out session)) {
					cache.Add(key, session);
					return session;
				}
				return null;
			}
			return session;
		}

		/// <summary>
		/// A null session is ignored.
		/// </summary>
		public void Release(IBrainSession session) {
			if (session == null) {
				return;
			}
			cache.Remove(session);
		}
	}

	public class DesktopIoC : IoCBase
	{
		private readonly IDependencyResolver resolver;

		public DesktopIoC(IDependencyResolver dependencyResolver)
			: base(dependencyResolver) {
			resolver = dependencyResolver;
		}

		public static void ApplyAccountInfo(AccountApi.AccountInfo accountInfo, Guid userId, bool showPrompt) {
			ApplyLicense(null, accountInfo, userId, null, showPrompt);
		}

		public static void ApplyLogin(LoginResult loginResult, Guid userId, string password, bool showPrompt) {
			ApplyLicense(loginResult, loginResult.AccountInfo, userId, password, showPrompt);
		}

		/// <summary>
		/// If validation fails, the method returns before any license field, account or prompt
		/// changes. wasLicensed is read before the fields are copied so that a change from
		/// unlicensed to licensed can be detected afterwards.
		/// </summary>
		private static void ApplyLicense(LoginResult loginResult, AccountApi.AccountInfo accountInfo, Guid userId, string password, bool showPrompt) {
			if (!App.LicenseCheck.Validate(accountInfo.LVUntil, accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck)) {
				return;
			}
			bool wasLicensed = App.IsLicensed;
			App.License.Version = accountInfo.LVer;
			App.License.ValidUntil = accountInfo.LVUntil;
			App.License.HashCheck = accountInfo.LHCheck;
			App.License.ServicesExpiration = accountInfo.ServicesExpiration;
			App.License.AccountType = accountInfo.AccountType;
			App.License.Message = accountInfo.Message;
			if (loginResult != null) {
				App.Accounts.SignIn(loginResult, userId, password);
			}
			else {
				App.Accounts.Apply(accountInfo, userId);
			}
			// A restart is offered only on that change, when the app can restart, when showPrompt
			// is set, and only if the chosen answer matches the expected localized text.
			if (!wasLicensed && App.IsLicensed && App.CanRestart && showPrompt
				&& App.Dialogs.Ask(
					Localizer.GetText(Unscramble("ÕèÄÍêÒÔ°¢½·Î²\u009E\u0092\u008Eeow]ESKVH&.", "éb¶\u0090XÃ"), 0, false),
					Localizer.GetText(Unscramble("`_Q^\u0007-9#7\n\u0002]/ñïý÷ùÁï×Í¥¤º°¸", "FhÈ®g¢\u0015rs"), 1, false),
					new string[] {
						Localizer.GetText(Unscramble("", "¼È;\u00A0[\u0001t@"), 0, false),
						Localizer.GetText(Unscramble("", ""), 0, false)
					}) == Localizer.GetText(Unscramble("WiW^^V\u0011\t\u0006", ""), 0, false)) {
				// Task.Run lets ApplyLicense return at once. The restart then happens on a worker
				// thread after one second, and any exception it throws is logged.
				TaskHelper.EnableExceptionLogging(Task.Run(() => {
					Thread.Sleep(1000);
					App.Desktop.Restart(true);
				}));
			}
		}

		/// <summary>
		/// The seed is the sum of the first four key characters. Each character is XORed with (seed
		/// + 7·index) mod 255, so with a seed of 10 the character at index 2 is XORed with 24.
		/// Running it again with the same key restores the input.
		/// </summary>
		private static string Unscramble(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public T Get<T>() where T : class {
			return resolver.Resolve<T>();
		}
	}

	public class ImageLoader
	{
		private static Image linkIcon;

		/// <summary>
		/// A width and height of -1 mean the natural size. SVG files are drawn by Skia at the
		/// requested size, and the Skia bitmap is disposed once it has been converted to an Xwt
		/// image.
		/// </summary>
		public Image Load(string path, int width = -1, int height = -1) {
			if (path.EndsWith("svg", StringComparison.OrdinalIgnoreCase)) {
				SKBitmap sKBitmap = SkiaImageLoader.LoadBitmap(path, width, height);
				Image result = App.Desktop.ToXwtImage(sKBitmap);
				sKBitmap.Dispose();
				return result;
			}
			if (path.EndsWith(Unscramble("E\u0005\u001Câ÷", "ãº\u000CÀI"), StringComparison.OrdinalIgnoreCase)) {
				Logger.Write(LogMessage.Format(Unscramble("øÇÒ¬®ð¤²\u008A\u009BÓ\u008ApfsrmV\u000CGUa$ 79D\nRW÷âìå¼ÊÇÐßÚè", "R\u000C\u0090¾ömiX'\u001Cµµ")), 27);
				using SKBitmap sKBitmap2 = SKBitmap.Decode(path);
				using MemoryStream memoryStream = new MemoryStream();
				sKBitmap2.Encode(memoryStream, SKEncodedImageFormat.Png, 100);
				memoryStream.Seek(0L, SeekOrigin.Begin);
				return Image.FromStream(memoryStream);
			}
			try {
				Image image = Image.FromFile(path);
				// The box size is applied only when both dimensions are given.
				if (width != -1 && height != -1) {
					return image.WithBoxSize(width, height);
				}
				return image;
			}
			catch (NotSupportedException) {
				using (SKBitmap sKBitmap3 = SkiaImageLoader.LoadBitmap(path, width, height)) {
					if (sKBitmap3 != null) {
						return App.Desktop.ToXwtImage(sKBitmap3);
					}
				}
				return null;
			}
		}

		private static string Unscramble(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public Image FromResource(string resourceName) {
			if (resourceName.StartsWith(Unscramble("ePZ\u0004?52\u000CG3\u0018\u000Cà¢", "!1K\u0093Ì\u009A"))) {
				return Image.FromResource(typeof(CoreResources).Assembly, resourceName);
			}
			return Image.FromResource(resourceName);
		}

		public Image FromResource(Assembly assembly, string resourceName) {
			return Image.FromResource(assembly, resourceName);
		}

		/// <summary>
		/// Only existing files of at most maxFileSize bytes are loaded in full. A 250000-byte file
		/// with the default limit gets its file icon instead.
		/// </summary>
		public Image LoadPreview(string path, long maxFileSize = 200000L) {
			if (File.Exists(path) && new FileInfo(path).Length <= maxFileSize) {
				return Load(path);
			}
			return GetFileIcon(path, null);
		}

		public Image GetFileIcon(string path, int? size) {
			if (Path.GetExtension(path) == FileConstants.LinkExtension) {
				// The link icon is loaded once into the static field and shared by every instance.
				// Each call resizes it only when a size is given.
				if (linkIcon == null) {
					linkIcon = App.Images.FromResource(Unscramble("õÀÊôÏ¥¢¼÷¤\u0082\u009D\u009E\u0088k{<PMFIPOm\u000E4>>\u0013\u0001\02áæþä°àÂÐÈ¸¸»³¹Ê\u009B\u009C\u009E", "(kÎ?"));
				}
				return size.HasValue ? linkIcon.WithSize(size.Value) : linkIcon;
			}
			return App.Desktop.GetFileIcon(path, size);
		}

		/// <summary>
		/// Created when the type is initialized and shared by all instances. It is written to by
		/// the second Load branch.
		/// </summary>
		private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("¢\u0095`Na{HF\u0001rX7 &6\u0010I*\u0010\u000FèþþèÖËÌÓÞ\u008F¨¾¶¹\u0080\u009E", ""));
	}
}
