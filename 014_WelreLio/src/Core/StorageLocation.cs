/*
 * Describes where stored content lives as a kind plus either a path or a pair of brain and source
 * ids. Static factories build path-based locations through Path.Combine, attachment locations from
 * ids and a location string, and entity locations from a BrainEntity. A fixed set of resource
 * locations is created once when the type loads. A failure while combining path parts is logged
 * and turned into Empty rather than thrown to the caller.
 */
using System;
using System.IO;
using WelreLio.Common.Logging;
using WelreLio.Core.Model;

namespace WelreLio.Core;

public struct StorageLocation
{
	private static readonly ILogger Logger = LogManager.GetLogger(Decode("ÒåñÙÐÈÙÙ\u0090\u0086£¡¿Ï¡\u0082\u0097\u009A`^vkTM\\B", "Äa\u008EÑ\u000Cð\u0003lþ"));

	/// <summary>
	/// Never assigned, so it is the default struct value: Kind is the zero value of LocationKind,
	/// Location and both ids are null, and IsTransient is false.
	/// </summary>
	public static readonly StorageLocation Empty;

	public static readonly StorageLocation KnownResource1 = new StorageLocation(LocationKind.Resource, Decode("", "ÝÞi(["));

	public static readonly StorageLocation KnownResource2 = new StorageLocation(LocationKind.Resource, Decode("<\u0007\u0013?öêû÷\u008EäÁÇÙí\u0098´«°\u0093\u009F\u0097\u009Ep$X{pH^\u001Av# <y.\u000B\u000B", "è\u0014\u0002iºOs="));

	public static readonly StorageLocation KnownResource3 = new StorageLocation(LocationKind.Resource, Decode("ßúüâÕÏÜÒí\u0089¾ªºÈ¿\u0091\u0088l\u007Fc{zU\u0003}X-'#y\u0013\u0010\0\u0007\u0013ñäêÐôÈÎæÀ°¢½û¬\u008D\u008D", ""));

	public static readonly StorageLocation KnownResource4 = new StorageLocation(LocationKind.Resource, Decode("\u00036\0.\u0001\u001Bèæ¡ÕòÖÎ\u009Cë¥´¡\u00A0®\u0080\u008F\u0082ÖIda{o\r\u007FCT\u00116#3", ""));

	public static readonly StorageLocation KnownResource5 = new StorageLocation(LocationKind.Resource, Decode("~Y]}4,=5L*\u001F\u0005\u001B«ÞöéÎÝÝÕØ·å\u009Bº\u008F\u0089\u009DÛºkgv|R\t^[[", "ÀzÌ\""));

	public static readonly StorageLocation KnownResource6 = new StorageLocation(LocationKind.Resource, Decode("", " õKd\u009D\\§\u0094hYÂ÷"));

	public static readonly StorageLocation KnownResource7 = new StorageLocation(LocationKind.Resource, Decode("ÚýùáØÐÑÑè\u008E»©\u0087Ç¢\u0092\u008DixfxGZ\u001E~]*\" t1\u0004\u000E\u0015\u0018ìäþýÅÕ\u0080ÅÒ¤", ""));

	public static readonly StorageLocation KnownResource8 = new StorageLocation(LocationKind.Resource, Decode("\u0084¿»§\u009E\u0092\u0093l'Sxl@\u0002a_2':$>\u0001\u0018\\0ãèàæ²êÙáÊÖ°¬\u00A0¾Ì\u0099\u009E\u0090", ""));

	public static readonly StorageLocation KnownResource9 = new StorageLocation(LocationKind.Resource, Decode("", "Â\u0086ÂN6\u009Fè"));

	public static readonly StorageLocation KnownResource10 = new StorageLocation(LocationKind.Resource, Decode("âÕ¡\u0089\u00A0¸\u0089\u0089À¶\u0093vn<KETA@N /\"v\u0016\u0005\u0002\u001A\u0008¬ÁñäÛÓÉÝÎï¸¡±", "5f\u009F{¿\u000B±Ç_\u0090SË"));

	public bool IsRemote
	{
		get
		{
			return Kind == LocationKind.Remote;
		}
	}

	/// <summary>
	/// Every constructor sets this to false, so only a caller using the setter can make a location
	/// transient.
	/// </summary>
	public bool IsTransient { get; set; }

	public LocationKind Kind { get; set; }

	public string Location { get; set; }

	public Guid? BrainId { get; set; }

	public Guid? SourceId { get; set; }

	private StorageLocation(LocationKind kind, string value)
	{
		Kind = kind;
		Location = value;
		BrainId = null;
		SourceId = null;
		IsTransient = false;
	}

	/// <summary>
	/// Attachment kinds always carry both ids as non-null values, unlike the path-based
	/// constructor, which leaves them null.
	/// </summary>
	private StorageLocation(LocationKind kind, Guid brainId, Guid sourceId, string location)
	{
		Kind = kind;
		Location = location;
		BrainId = brainId;
		SourceId = sourceId;
		IsTransient = false;
	}

	/// <summary>
	/// Entity locations have no Location string; identity comes only from the entity's BrainId and
	/// its Id, stored as SourceId.
	/// </summary>
	private StorageLocation(BrainEntity entity)
	{
		Kind = LocationKind.Entity;
		Location = null;
		BrainId = entity.BrainId;
		SourceId = entity.Id;
		IsTransient = false;
	}

	public static StorageLocation FromApplicationData(params string[] parts)
	{
		return FromPath(LocationKind.ApplicationData, parts);
	}

	public static StorageLocation FromAttachment(AttachmentInfo attachment)
	{
		return FromAttachment(attachment.BrainId, attachment.SourceId, attachment.Location);
	}

	public static StorageLocation FromAttachment(Guid brainId, Guid sourceId, string location)
	{
		return new StorageLocation(LocationKind.Attachment, brainId, sourceId, location);
	}

	/// <summary>
	/// Same fields as FromAttachment, but tagged AttachmentCopy so callers can tell a copy from the
	/// original attachment.
	/// </summary>
	public static StorageLocation FromAttachmentCopy(AttachmentInfo attachment)
	{
		return new StorageLocation(LocationKind.AttachmentCopy, attachment.BrainId, attachment.SourceId, attachment.Location);
	}

	public static StorageLocation FromUserDocuments(params string[] parts)
	{
		return FromPath(LocationKind.UserDocuments, parts);
	}

	private static string Decode(string text, string key)
	{
		// The first four key characters are summed and truncated to 16 bits; each text character
		// is then XORed with (value + 7i) mod 255, so the mask stays within 0 to 254. For example,
		// a sum of 100 at i = 2 gives a mask of 114. The key must have at least four characters.
		char value = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (value + i * 7) % 255);
		}
		return new string(array);
	}

	private static StorageLocation FromPath(LocationKind kind, string[] parts)
	{
		try
		{
			// Path.Combine throws ArgumentNullException for a null array or element, and that
			// derives from ArgumentException, so such input is also caught below.
			string path = Path.Combine(parts);
			return new StorageLocation(kind, path);
		}
		catch (ArgumentException ex)
		{
			Logger.Error(LogFormat.Format(string.Concat(Decode("\u00A0\u0094\u0090\u009Fr}yxp\u0005ORO& ;v;\u000B\u0019RQ§", "¡0\u0095~»~a"), string.Join(Decode("öôÿÁ", ""), parts), Decode("nym~", "É}¸I|.µ¶j»!"), $"{ex}"), Array.Empty<object>()), 79);
			// Failure is signalled only by returning Empty, so callers must compare against Empty
			// rather than expect an exception.
			return Empty;
		}
	}

	public static StorageLocation FromEntity(BrainEntity entity)
	{
		return new StorageLocation(entity);
	}
}
