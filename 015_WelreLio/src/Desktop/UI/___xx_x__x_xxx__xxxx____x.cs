/*
 * Supplies fixed layout values for the desktop UI and produces user avatar images, either from a
 * local file cache or drawn from the user's initials. AvatarProvider finds a user by Guid or takes
 * a profile, then LoadAvatar checks an in-memory cache keyed by email plus size. On a miss it
 * reads an on-disk file and starts a background download when the file is missing or was last
 * refreshed more than 30 minutes ago. When no image is found, GetInitialsAvatar returns a bundled
 * resource image or an InitialsImage badge and caches it under the same key. Both dictionaries are
 * per-instance state, written both directly and from inside Task.Run and download callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt.Drawing;
using Xwt;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Diagnostics.Logging;
using WelreLio.Cloud;
using WelreLio.Sharing;

namespace WelreLio.Desktop.Ui;

public class UiConstants
{
	public const double Padding = 5.0;
	public const double SmallPadding = 2.0;
	public const double Spacing = 5.0;
	public const double RowSpacing = 5.0;
	public const double LargeSpacing = 10.0;
	public const double Indent = 20.0;
	public const double SectionSpacing = 15.0;
	public const double DialogMargin = 25.0;
	public const double ButtonSpacing = 5.0;
	public const double CornerRadius = 3.0;
	public const double BorderWidth = 0.5;
	public const double LabelSpacing = 3.0;
	public const int IconSize = 24;
	public const int ToolbarIconSize = 24;
	public const int MinTextWidth = 150;
	public const int DialogWidth = 350;
	public const int DialogMinWidth = 300;
	public const int DialogMinHeight = 200;
	public const int ListMinHeight = 200;
	public const int RowHeight = 22;
	public const int HeaderHeight = 40;
	public const int SeparatorHeight = 1;
	public const int BorderThickness = 1;
	public const double FullOpacity = 1.0;
	public const double DimmedOpacity = 0.6;
	public const double FaintOpacity = 0.2;
	public const double DisabledOpacity = 0.3;
	public const int ButtonHeight = 34;
	public const int SmallTextSize = 12;
	public const int PanelWidth = 325;
	public const int PanelMinWidth = 270;
	public const int PopupWidth = 400;
	public const int PopupHeight = 300;
	public const int PopupMinWidth = 300;
	public const int ToolbarHeight = 30;
	public const int LabelWidth = 130;
	public const int ComboWidth = 160;
	public const int SmallMargin = 4;
	public const int TightSpacing = 4;
	public const int OnePixel = 1;
	public const int MenuIconSize = 24;
	public const int ButtonIconSize = 24;
	public const int ListIconSize = 24;
	public const int LineThickness = 1;
	public const double ScaleFactor = 0.8235294117647058;
	public const int TextSize = 14;
	public const int ShortButtonWidth = 75;
	public const int SmallButtonWidth = 55;
	public const int SmallRowHeight = 22;
	public const int NormalTextSize = 13;
	public const int CaptionTextSize = 12;
	public const int TitleTextSize = 16;
	public const int TextAreaHeight = 300;
	public const int NoMargin = 0;
	public const int HeaderTextSize = 17;
	public const int ColumnWidth = 150;
	public const int NarrowColumnWidth = 70;
	public const int DateColumnWidth = 65;
	public const int SidebarWidth = 320;
	public const int SearchBoxHeight = 38;
	public const int ShortDelayMilliseconds = 500;
	public const int NotificationDurationMilliseconds = 4000;
	public const double OneThird = 0.33;
	public const double MinimumRatio = 0.2;
	public const int AnimationMilliseconds = 250;
	public const int ThumbnailSize = 75;
	public const int ZeroIndent = 0;
	public const int MaxRecentItems = 5;
	public const float ShadowRadius = 5f;
	public const int PreviewWidth = 180;
	public const int PreviewHeight = 180;
	public const int CardWidth = 165;
	public const int CardHeight = 150;
	public const int DetailsWidth = 250;
	public const int DetailsMinWidth = 170;
	public const int TooltipMaxWidth = 250;
	public const int MaxColumns = 4;
	public const int PageSize = 20;
	public const int MaxResults = 200;
	public const byte HighlightAlpha = 216;
	public const int ScrollStep = 10;
	public const float LineSpacingFactor = 1.2f;

	/// <summary>
	/// Read from DisplaySettings on every get, unlike the constants above, which are fixed at
	/// compile time.
	/// </summary>
	public static int DefaultAvatarSize
	{
		get
		{
			return DisplaySettings.AvatarSize;
		}
	}

	/// <summary>
	/// XORs each character with (sum of the first four key characters + index * 7) % 255, so only
	/// the first four key characters matter. For example, if they sum to 300, position 0 uses mask
	/// 45 and position 1 uses mask 52. Applying it twice with the same key returns the input.
	/// </summary>
	private static string DecodeString(string encoded, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] bufferSpan = encoded.ToCharArray();
		for (int by = 0; by < bufferSpan.Length; by++)
		{
			bufferSpan[by] = (char)(bufferSpan[by] ^ ((c + by * 7) % 255));
		}
		return new string(bufferSpan);
	}

	/// <summary>
	/// Decoded once, when the type is first initialised.
	/// </summary>
	public static readonly string ResourceBasePath = DecodeString("àÓ§\u008B¢¶·\u008B", "\u00A0\n\u0017ò");


	/// <summary>
	/// Chosen once at type initialisation: 100 on high-density displays, 85 otherwise.
	/// </summary>
	public static readonly int DefaultScalePercent = WelreLio.Cloud.ClientPlatform.IsHighDensity ? 100 : 85;

	public static readonly long MaxFileSizeBytes = 2000000;
}

public class AvatarProvider
{
	private readonly Dictionary<string, Image> _avatarCache = new Dictionary<string, Image>();
	/// <summary>
	/// Records when a download for each cache key last finished its DownloadAvatar call, so
	/// disk-backed avatars are refreshed at most about every 30 minutes.
	/// </summary>
	private Dictionary<string, DateTime> _lastRefreshTimes = new Dictionary<string, DateTime>();
	private static readonly ILogger Logger = LogManager.GetLogger(nameof(AvatarProvider));

	/// <summary>
	/// SingleOrDefault throws if two users share the id. An empty user list and an unmatched id
	/// both fall through to the initials path with null details.
	/// </summary>
	public Xwt.Drawing.Image GetAvatar(Guid userId, int size, Action onLoaded)
	{
		if (DesktopApp.Brain.Users.Count > 0)
		{
			BrainShare.BrainUser user = DesktopApp.Brain.Users.SingleOrDefault((BrainShare.BrainUser candidate) => candidate.UserId == userId);
			if (user != null)
			{
				return LoadAvatar(user.Email, user.FirstName, user.LastName, size, onLoaded);
			}
			return LoadAvatar(null, null, null, size, onLoaded);
		}
		return LoadAvatar(null, null, null, size, onLoaded);
	}

	private static string DecodeString(string encoded, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] bufferSpan = encoded.ToCharArray();
		for (int by = 0; by < bufferSpan.Length; by++)
		{
			bufferSpan[by] = (char)(bufferSpan[by] ^ ((c + by * 7) % 255));
		}
		return new string(bufferSpan);
	}

	/// <summary>
	/// A null profile gives the anonymous initials avatar. The size is always DefaultAvatarSize.
	/// </summary>
	public Image GetAvatar(SyncAccount.UserProfile profile, Action onLoaded)
	{
		if (profile == null)
		{
			return LoadAvatar(null, null, null, UiConstants.DefaultAvatarSize, onLoaded);
		}
		return LoadAvatar(profile.EmailAddress, profile.FirstName, profile.LastName, UiConstants.DefaultAvatarSize, onLoaded);
	}

	private Image LoadAvatar(string email, string firstName, string lastName, int size, Action onLoaded)
	{
		string key = email + size;
		Xwt.Drawing.Image image = null;
		// A null email skips both the memory and disk caches and goes straight to the initials
		// fallback.
		if (email != null)
		{
			if (_avatarCache.ContainsKey(key))
			{
				image = _avatarCache[key];
			}
			else if (DesktopApp.Brain.Users.Count > 0)
			{
				try
				{
					string text = WelreLio.Cloud.AvatarService.GetEmailHash(email);
					string path = DesktopApp.Paths.GetAvatarCacheFolder();
					Directory.CreateDirectory(path);
					string text2 = Path.Combine(path, text + DecodeString("²ÓÄÖ", "\"\u0010739£ø<+\""));
					// A zero-length file counts as missing, so it goes to the synchronous download
					// branch.
					if (File.Exists(text2) && new FileInfo(text2).Length > 0)
					{
						image = DesktopApp.Images.LoadFromFile(text2, -1, -1).WithSize(size);
						_avatarCache[key] = image;
						bool flag = _lastRefreshTimes.Keys.Contains(key);
						// Refreshes when the key was never refreshed or the last refresh is over
						// 30 minutes old, e.g. last 10:00 UTC and now 10:31 gives 31 > 30. The
						// cached file image is returned at once while the download runs.
						if (flag && System.DateTime.UtcNow.Subtract(_lastRefreshTimes[key]).TotalMinutes > 30.0 || !flag)
						{
							WelreLio.Diagnostics.TaskLogging.EnableExceptionLogging(Task.Run(delegate
							{
								// Downloads at twice the display size. The last delegate, whenever
								// DownloadAvatar invokes it, overwrites this key's cache entry
								// with an initials avatar.
								WelreLio.Cloud.AvatarService.DownloadAvatar(text, text2, size * 2, onLoaded, delegate
								{
									_avatarCache[email + size] = GetInitialsAvatar(size, email, firstName, lastName);
								});
								_lastRefreshTimes[key] = System.DateTime.UtcNow;
							}));
						}
					}
					else
					{
						// Runs on the calling thread. This call still returns initials because
						// image stays null, and later calls read the file once it exists.
						WelreLio.Cloud.AvatarService.DownloadAvatar(text, text2, size * 2, onLoaded, delegate
						{
							_avatarCache[email + size] = GetInitialsAvatar(size, email, firstName, lastName);
						});
						_lastRefreshTimes[key] = System.DateTime.UtcNow;
					}
				}
				catch (Exception ex)
				{
					Logger.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(DecodeString("àÌÝ×§\u00ADð£±Å\u0080\u009C\u009Bf)qa\u007FQMA\u001A''=v", "\u0086;Q\u0093WÐ=W2o\u009FÊ^r*") + email + DecodeString("K_Y", "Ò\u009D^\u009Cíw)") + ex.Message + DecodeString("\u000E-", "'") + ex, Array.Empty<object>()), 83);
				}
			}
		}
		// Any path that left image null ends in GetInitialsAvatar, which also caches its result
		// under the same key.
		return image ?? GetInitialsAvatar(size, email, firstName, lastName);
	}

	/// <summary>
	/// Loads the resource once per size, scales it, and caches it under a decoded prefix plus the
	/// size.
	/// </summary>
	public Image GetDefaultAvatar(int size)
	{
		Image value;
		if (_avatarCache.ContainsKey(DecodeString("ys@K]", "*ÅÓQ\u0093¸ëFC\r\u0001D(") + size))
		{
			value = _avatarCache[DecodeString("ùóÀËÝ", "÷K\u009E³K2Ë3\u00A0\u0001³r") + size];
		}
		else
		{
			value = _avatarCache[DecodeString("&>;>\n", "¢ÙSzH\u00824\u0084") + size] = ImageResources.Load(DecodeString("åÐÚ\u0084¿µ²\u008CÇ´\u0092\u008Dmy{k\u000C`]VY ?}\u0016\u000E\u000B\u000E\u001A<òêæøÒ\u0089ÞÛÛ", "ó¿Ì1P["), true).WithSize(size);
		}
		return value;
	}

	public Image GetInitialsAvatar(int size, string email, string firstName, string lastName)
	{
		// Substitutes a placeholder for a missing email, so the cache key is never just the size.
		if (string.IsNullOrEmpty(email))
		{
			email = DecodeString("#.<<\u0012\u000E\r", "îMë\u001C»\u000C_KMà\u0086*");
		}
		string text;
		// Initials need both names: "Ada" and "Lovelace" give "AL". A missing name gives an empty
		// string.
		if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName))
		{
			text = "";
		}
		else
		{
			text = firstName.ToUpper()[0].ToString() + lastName.ToUpper()[0].ToString();
		}
		// A cached entry wins even if the names have changed since it was stored.
		if (_avatarCache.ContainsKey(email + size))
		{
			return _avatarCache[email + size];
		}
		// Selects a bundled resource image instead of a drawn badge when the computed text matches
		// the decoded literal.
		if (text == DecodeString("ÀÈÆÍØÏßÛÏÑ", "¬ºº¸ºÃ¾¦¼±"))
		{
			return _avatarCache[email + size] = ImageResources.Load(DecodeString("àÓ§\u008B¢¶·\u008BÂ·\u009Fqbdxn\u000Be^[&-<x\u001A\u0001\u0005\u0017\u000BéäÏãý×ËÃ\u0096Ï¨ª", "Èxn\u0005µ\u0007ë"), true).WithSize(size);
		}
		return _avatarCache[email + size] = new InitialsImage(text, size);
	}
}

/// <summary>
/// Draws a filled gray rounded shape with white centred text. It reports a square default size of
/// the given pixel count.
/// </summary>
internal class InitialsImage : Xwt.Drawing.DrawingImage
{
	private string _initials;
	private Xwt.Size _size;

	public InitialsImage(string initials, int size)
	{
		_initials = initials;
		_size = new Xwt.Size(size, size);
	}

	protected override void OnDraw(Xwt.Drawing.Context context, Xwt.Rectangle rect)
	{
		base.OnDraw(context, rect);

		context.SetColor(Xwt.Drawing.Colors.Gray);
		// Coordinates are truncated to integers. Using the height as corner radius turns a square
		// into a circle.
		Xwt.Rectangle bounds = new Xwt.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
		context.RoundRectangle(bounds, bounds.Height);
		context.Fill();
		context.SetColor(Xwt.Drawing.Colors.White);

		// Text is drawn at half the bounds' height, e.g. 12 for a 24-pixel avatar.
		TextDrawing.DrawCenteredText(context, null, bounds, _initials, bounds.Height * 0.5);
	}

	protected override Xwt.Size GetDefaultSize()
	{
		return _size;
	}
}
