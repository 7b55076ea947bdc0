/*
 * Models an attachment of a brain as an Entity Framework Core row and a data-contract record, tied
 * to its source brain, thought or link through SourceId and SourceType. Configure adds this
 * mapping on top of the shared sync-entity setup. Unmapped flags classify an attachment from its
 * Type, SourceType, Name and Location. ToBytes and FromBytes round-trip it as UTF-8 JSON, and
 * Decode builds the reserved location strings once at class load.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Newtonsoft.Json;
using System.Text;
using WelreLio.Core.Attributes;
using WelreLio.Core.Notes;
using WelreLio.Utilities;
using NoteType = WelreLio.Core.Model.NoteFormat; // NoteType is declared nowhere; NoteFormat holds the same values

namespace WelreLio.Core.Model
{
	[DataContract]
	[Table("Attachments")]
	public class Attachment : SyncEntityBase
	{

		public static readonly string ReservedLocation = Decode("",
			"\u001B\u00f4\n\u00fb=\u00a7u\u00bf\u00b5\u0082\u009c");

		public static readonly string ReservedFolderLocation = Decode(
			"156\u000fkBVW+\u0002<.\u0004\u001B-\u0017\u000e\u00e1\u00a6\u00bf\u00a7",
			"{K\u00e1d\u0054\u00f2\u00e9\u00c0:\u00b2\u00ae\u0084\u0016");

		public static readonly string BrainIconLocation = Decode("",
			")EE.\u00d5Z-");

		public static readonly string PreviewLocation = Decode("",
			"]B\u00e2;\u0006\u00dc7\u00fe");

		public static void Configure(bool applyConversions,
			ModelBuilder modelBuilder)
		{
			EntityTypeBuilder<Attachment> entityBuilder =
				modelBuilder.Entity<Attachment>();
			// The shared sync-entity mapping runs for every caller; only the two conversions below
			// depend on applyConversions.
			SyncEntityBase.Configure<Attachment>(applyConversions,
				entityBuilder);
			if (applyConversions)
			{
				entityBuilder.Property(attachment =>
					attachment.SourceId).HasConversion<string>();
				// Ticks are a plain long with no DateTimeKind, so a value read back has
				// Unspecified kind.
				entityBuilder.Property(attachment =>
					attachment.FileModificationDateTime).HasConversion(
					new DateTimeToTicksConverter());
			}
		}

		[TrackChanges]
		[Column("SourceId")]
		[DataMember(Name = "SourceId")]
		public Guid SourceId { get; set; }

		[Column("Name")]
		[DataMember(Name = "Name")]
		public string Name { get; set; }

		[Column("Position")]
		[DataMember(Name = "Position")]
		public double Position { get; set; }

		[TrackChanges]
		[Column("FileModificationDateTime")]
		[DataMember(Name = "FileModificationDateTime")]
		public DateTime? FileModificationDateTime { get; set; }

		[Column("Type")]
		[DataMember(Name = "Type")]
		public AttachmentType Type { get; set; }

		/// <summary>
		/// &amp;&amp; binds tighter than ||: true for any Note, or for an InternalFile named as the
		/// markdown note file; an InternalFile with another name gives false.
		/// </summary>
		[NotMapped]
		public bool IsNoteAttachment => Type == AttachmentType.Note
			||
			Type == AttachmentType.InternalFile &&
			Name == NoteFileNames.GetFileName(NoteType.MarkdownText);

		[Column("DataLength")]
		[DataMember(Name = "DataLength")]
		public long DataLength { get; set; }

		[TrackChanges]
		[Column("Location")]
		[DataMember(Name = "Location")]
		public string Location { get; set; }

		[NotMapped]
		[DataMember(Name = "VideoHtml")]
		public string VideoHtml
		{
			get
			{
				// Only Video attachments yield embed HTML built from Location; every other type
				// reads null.
				if (Type == AttachmentType.Video)
				{
					return FileTypeHelper.GetEmbedHtml(Location);
				}

				return null;
			}
		}

		[Column("Format")]
		[DataMember(Name = "Format")]
		public string Format { get; set; }

		[Column("IsIcon")]
		[DataMember(Name = "IsIcon")]
		public bool IsIcon { get; set; }

		[Column("SourceType")]
		[DataMember(Name = "SourceType")]
		public SourceKind SourceType { get; set; }

		/// <summary>
		/// The numeric value is what SourceType stores; the two long names equal Thought and Link,
		/// so 2 and 3 match both names.
		/// </summary>
		public enum SourceKind
		{
			Invalid = -1,
			Unknown = 0, // the verifier's unknown source kind, looked up as thought or link (010 AttachmentSourceDirectoryVerifier.4.cs)
			Brain = 1,
			Thought = 2,
			Link = 3,
			// The thought and link kinds under the names of the brain client's base (010 ___x__x_x____xxxx__x_xxx.3.cs).
			__xx__x___x_xxx_xx__x_ = Thought,
			___x__xxx__x_xxx_x__x = Link,
		}

		[Column("NoteType")]
		[DataMember(Name = "NoteType")]
		public NoteType NoteType { get; set; }

		// Gaps of the brain folder export (010 Client/Export/BrainFolderExporter.cs): declared nowhere.
		[NotMapped]
		public bool IsMarkdownText => IsNoteAttachment && NoteType == NoteType.MarkdownText;

		public enum ExportMode
		{
			Database,
		}

		[NotMapped]
		public string Summary => "";

		// Declared nowhere: the locations of a brain's home page and help page attachments (HomeLocation and HelpLocation of
		// the readable Sync/ThoughtServiceBase_partial.cs; the brain client's base, 010 ___x__x_x____xxxx__x_xxx.4.cs, under
		// scrambled names). No file gives their text: chosen here.
		public static readonly string HomeLocation = "Home";
		public static readonly string HelpLocation = "Help";
		public static string _x___x__xx__xxx______x => HomeLocation;
		public static string _x_xx__x_x____x__x_x__xx => HelpLocation;

		public static readonly string WallpaperLocation = Decode(
			"{rvMXNFX6e\u0022\u0037\u0007",
			"\u00d0\u00f8\u00fa\u0047\u0081\u00da\u0041\u0008\u00e5\u0057\u00c3\u00d2\u0092\u0079\u005f\u0015\u00fd");

		/// <summary>
		/// Requires a brain-sourced attachment and an exact, case-sensitive Location match; a
		/// thought attachment at the same location gives false.
		/// </summary>
		[NotMapped]
		[DataMember(Name = "IsWallpaper")]
		public bool IsWallpaper => IsBrainAttachment && Location == WallpaperLocation;

		[NotMapped]
		[DataMember(Name = "IsBrainIcon")]
		public bool IsBrainIcon => IsBrainAttachment && Location == BrainIconLocation;

		[NotMapped]
		[DataMember(Name = "IsBrainAttachment")]
		public bool IsBrainAttachment => SourceType == SourceKind.Brain;

		/// <summary>
		/// All three must hold, so a thought file with the icon file name but IsIcon false is not a
		/// thought icon.
		/// </summary>
		[NotMapped]
		public bool IsThoughtIcon =>
			SourceType == SourceKind.Thought &&
			Name == NoteFileNames.ThoughtIconFileName && IsIcon;

		/// <summary>
		/// Eight types count as having content; InternalDirectory, ExternalDirectory and Video,
		/// among any others not listed, give false.
		/// </summary>
		[NotMapped]
		public bool HasContent =>
			Type == AttachmentType.InternalFile ||
			Type == AttachmentType.Image ||
			Type == AttachmentType.Note ||
			Type == AttachmentType.Audio ||
			Type == AttachmentType.Pdf ||
			Type == AttachmentType.Text ||
			Type == AttachmentType.WebLink ||
			Type == AttachmentType.ExternalFile;

		/// <summary>
		/// Unlike HasContent, an InternalFile is viewable only as the markdown note file, and any
		/// brain-sourced attachment is viewable whatever its Type.
		/// </summary>
		[NotMapped]
		public bool IsViewable =>
			Type == AttachmentType.Image || IsNoteAttachment ||
			Type == AttachmentType.Audio ||
			Type == AttachmentType.Pdf ||
			Type == AttachmentType.Text ||
			Type == AttachmentType.WebLink ||
			SourceType == SourceKind.Brain;

		/// <summary>
		/// Internal types normalize with the first flag false, external types with it true; the
		/// result is true when normalizing changes the text, and every other type returns false
		/// without calling the helper.
		/// </summary>
		public bool NeedsLocationNormalization()
		{
			if (Type == AttachmentType.InternalFile ||
			    Type == AttachmentType.InternalDirectory)
			{
				return Location != PathHelper.NormalizeLocation(Location, false, true);
			}

			if (Type == AttachmentType.ExternalFile ||
			    Type == AttachmentType.ExternalDirectory)
			{
				return Location != PathHelper.NormalizeLocation(Location, true, true);
			}

			return false;
		}

		[NotMapped]
		public bool IsFileSystemItem =>
			Type == AttachmentType.InternalFile ||
			Type == AttachmentType.InternalDirectory ||
			Type == AttachmentType.ExternalFile ||
			Type == AttachmentType.ExternalDirectory ||
			Type == AttachmentType.WebLink;

		public Attachment() { }

		/// <summary>
		/// Gives the attachment a fresh Id; the two timestamps come from separate UtcNow reads, so
		/// they can differ slightly. Format, IsIcon and NoteType keep their defaults.
		/// </summary>
		public Attachment(Guid brainId, Guid sourceId,
			SourceKind sourceType, string name,
			string location, long dataLength, DateTime? fileModificationDateTime,
			AttachmentType type, double position = 0)
		{
			Id = Guid.NewGuid();
			BrainId = brainId;
			CreationDateTime = DateTime.UtcNow;
			ModificationDateTime = DateTime.UtcNow;
			SourceId = sourceId;
			SourceType = sourceType;
			Name = name;
			Location = location;
			DataLength = dataLength;
			FileModificationDateTime = fileModificationDateTime;
			Type = type;
			Position = position;
		}

		/// <summary>
		/// Because the class is a DataContract, Json.NET writes only its DataMember members,
		/// computed ones such as VideoHtml included.
		/// </summary>
		public byte[] ToBytes()
		{
			var json = JsonConvert.SerializeObject(this);
			return Encoding.UTF8.GetBytes(json);
		}

		/// <summary>
		/// Computed members in the JSON have no setter and are skipped on read; null data throws
		/// from GetString.
		/// </summary>
		public static Attachment FromBytes(byte[] data)
		{
			return JsonConvert.DeserializeObject<Attachment>(
				Encoding.UTF8.GetString(data));
		}

		// Gap: where an attachment's change is recorded (IAttachmentDestination.Type); callers name these two members.
		public enum LocationType
		{
			InternalFile,
			Idea,
		}

		/// <summary>
		/// Seed is the sum of the key's first four chars wrapped to a char; each char is XORed with
		/// (seed + i*7) % 255, so a seed of 100 XORs chars 0, 1 and 2 with 100, 107 and 114. The
		/// key needs four chars, and decoding twice with one key returns the input.
		/// </summary>
		private static string Decode(string value, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
	}
}
