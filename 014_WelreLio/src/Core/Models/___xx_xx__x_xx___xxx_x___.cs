/*
 * Defines data models for a brain's local settings and for local note data, plus the Attachment
 * entity stored in the Attachments table. BrainLocalSettings and NoteLocalData are plain field
 * holders, each with a defaults constructor and a full-value constructor. Attachment derives many
 * flags from its Type, SourceType, Name and Location. It also registers SQLite-only column
 * conversions with Entity Framework Core and copies itself through a Newtonsoft JSON round trip.
 * Some defaults and constants are produced at run time by a private XOR routine, and each class
 * keeps its own copy of it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Newtonsoft.Json;
using WelreLio.Core.Attributes;

namespace WelreLio.Core.Models
{
    /// <summary>
    /// Per-brain local settings record with public, mutable fields.
    /// </summary>
    public class BrainLocalSettings
    {
        #region Properties

        // Internal.
        public string BrainId; // Id of brain this object relates to.
        public TimeStamp CreationDateTime; // Datetime the object was created (UTC).
        public bool IsLocal; // Was this object created by a tracker event on the local device.

        // Value/app settings.
        public float NoteAreaWidth; // Width of the note content area.
        public float NoteAreaHeight; // Height of the note content area.
        public TimeStamp LastExportDateTime; // Datetime of the last export action on this brain.
        public string NoteOrderSyncState; // Value to track and pause initial sync for note order changes.

        #endregion
        #region Creation

        // New database entry.
        public BrainLocalSettings()
        {
            BrainId = "";
            CreationDateTime = null;
            IsLocal = false;
            // A new entry gets a default note area of width 70 and height 650.
            NoteAreaWidth = 70;
            NoteAreaHeight = 650;
            LastExportDateTime = null;
            // The default sync-state value is built at run time by Decode from two literals, so
            // changing either literal changes the stored default.
            NoteOrderSyncState = Decode("\u0085©©¹µ\u0090\u0082ÑÐUigayG\nbL^2('r", "°\u008F6Jìð¼ãËæì´zd\u000B");
        }

        // Existing database entry.
        public BrainLocalSettings(string brainId, TimeStamp creationDateTime, bool isLocal,
                        float noteAreaWidth, float noteAreaHeight, DisplayContext displayContext,
                        TimeStamp lastExportDateTime, string noteOrderSyncState)
        {
            BrainId = brainId;
            CreationDateTime = creationDateTime;
            IsLocal = isLocal;
            NoteAreaWidth = noteAreaWidth;
            NoteAreaHeight = noteAreaHeight;
            LastExportDateTime = lastExportDateTime;
            NoteOrderSyncState = noteOrderSyncState;
        }
        #endregion

        /// <summary>
        /// Computes a seed as the sum of the key's first four chars, kept to 16 bits by the char
        /// cast. It then XORs each text char with (seed + 7 * index) mod 255, since % binds tighter
        /// than ^. The key must hold at least four chars or indexing throws, and any chars after
        /// the fourth are ignored. Running the output through again with the same key restores the
        /// input. For example, a seed of 300 at index 2 uses 314 mod 255 = 59.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    #region Notes Data
    /// <summary>
    /// Per-note local UI state: width, display context, position timestamp, and free-form JSON
    /// text.
    /// </summary>
    public class NoteLocalData
    {
        #region Properties

        // Internal.
        public string BrainId; // Id of brain this object relates to.
        public TimeStamp CreationDateTime; // The datetime the object was created (UTC).
        public bool IsLocal; // Was this object created by a tracker event on the local device.

        // Value/app settings.
        public float NoteAreaWidth;
        public DisplayContext DisplayContext; // Display context of the note in the UI.
        public TimeStamp PositionModificationDateTime; // Datetime of the last update to the positioning of the note in the content area (UTC).

        // Adhoc use.
        public string JsonData; // Use for storing serialized json data.

        #endregion
        #region Creation

        // New database entry.
        public NoteLocalData()
        {
            BrainId = "";
            CreationDateTime = null;
            IsLocal = false;
            NoteAreaWidth = 70;
            DisplayContext = DisplayContext.Dialog;
            PositionModificationDateTime = null;
            JsonData = "";
        }

        // Existing database entry.
        public NoteLocalData(string brainId, TimeStamp creationDateTime, bool isLocal,
            float noteAreaWidth, DisplayContext displayContext, TimeStamp positionModificationDateTime, string jsonData)
        {
            BrainId = brainId;
            CreationDateTime = creationDateTime;
            IsLocal = isLocal;
            NoteAreaWidth = noteAreaWidth;
            DisplayContext = displayContext;
            PositionModificationDateTime = positionModificationDateTime;
            JsonData = jsonData;
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Because of DataContract, Newtonsoft serializes only members marked DataMember, which limits
    /// what ToBytes, FromBytes and Clone carry.
    /// </summary>
    [DataContract]
    [Table("Attachments")]
    public class Attachment : BrainEntity
    {
        #region Indexes

        public static void ConfigureModel(bool isSqlite, ModelBuilder modelBuilder) {
            var entity = modelBuilder.Entity<Attachment>();
            BrainEntity.ConfigureModel<Attachment>(
                isSqlite, entity);

            // The conversions below are registered only for SQLite; other providers keep the
            // default column types.
            if (!isSqlite) return;
          
            entity.Property(attachment => attachment.SourceId).HasConversion<string>();
            // Stores the nullable date as a tick count rather than as a date column.
            entity.Property(attachment => attachment.FileModificationDateTime).HasConversion(new DateTimeToTicksConverter());
        }
        #endregion
        #region Properties
        // Attachment source.
        [ExcludeFromSync]
        [Column("SourceId")]
        [DataMember(Name = "SourceId")] public Guid SourceId { get; set; }

        // Properties.
        [Column("Name")]
        [DataMember(Name = "Name")] public string Name { get; set; }

        [Column("Position")]
        [DataMember(Name = "Position")] public double Position { get; set; }

        [ExcludeFromSync]
        [Column("FileModificationDateTime")]
        [DataMember(Name = "FileModificationDateTime")] public DateTime? FileModificationDateTime { get; set; }

        [Column("Type")]
        [DataMember(Name = "Type")] public AttachmentType Type { get; set; }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is true for NoteContent, or for an
        /// InternalFile whose Name equals the markdown note file name.
        /// </summary>
        [NotMapped]
        public bool IsNoteContent => Type == AttachmentType.NoteContent ||
                                       Type == AttachmentType.InternalFile &&
                                       Name == WelreLio.Core.Common.AttachmentNames.GetNoteFileName(NoteType.MarkdownText); // Only used on note attachments.

        [Column("DataLength")]
        [DataMember(Name = "DataLength")] public long DataLength { get; set; }

        [ExcludeFromSync]
        [Column("Location")]
        [DataMember(Name = "Location")] public string Location { get; set; }

        /// <summary>
        /// Computed from Location for EmbeddedVideo only and null for every other type; it is
        /// written on serialization but has no setter to read back into.
        /// </summary>
        [NotMapped]
        [DataMember(Name = "VideoHtml")]
        public string VideoHtml => Type != AttachmentType.EmbeddedVideo ?
                                        null : VideoTools.GetEmbedHtml(Location);

        [Column("Format")]
        [DataMember(Name = "Format")] public string Format { get; set; }

        [Column("IsIcon")]
        [DataMember(Name = "IsIcon")] public bool IsIcon { get; set; }

        [Column("SourceType")]
        [DataMember(Name = "SourceType")] public AttachmentSourceType SourceType { get; set; }

        [Column("NoteType")]
        [DataMember(Name = "NoteType")] public NoteType NoteType { get; set; }

        [NotMapped] public string IconUrl => "";

        public enum AttachmentSourceType
        {
            Invalid = -1,
            Brain = 1,
            Thought = 2,
            Link = 3
        }

        /// <summary>
        /// Both this and IsBrainIcon require a brain-sourced attachment and an exact match of
        /// Location with the matching constant.
        /// </summary>
        [NotMapped]
        [DataMember(Name = "IsWallpaper")] public bool IsWallpaper => IsBrainAttachment && Location == WallpaperLocation; 

        [NotMapped]
        [DataMember(Name = "IsBrainIcon")] public bool IsBrainIcon => IsBrainAttachment && Location == BrainIconLocation; 

        [NotMapped]
        [DataMember(Name = "IsBrainAttachment")] 
        public bool IsBrainAttachment => SourceType == AttachmentSourceType.Brain; 

        [NotMapped] public bool IsThoughtIcon => 
            SourceType == AttachmentSourceType.Thought && 
            Name == WelreLio.Core.Common.AttachmentNames.ThoughtIconName && 
            IsIcon;

        /// <summary>
        /// Lists eight internally stored types; unlike IsFileType, it leaves out ExternalFile and
        /// ExternalImage.
        /// </summary>
        [NotMapped]
        public bool IsStoredFile => Type == AttachmentType.InternalFile || 
                                               Type == AttachmentType.Video || 
                                               Type == AttachmentType.NoteContent || 
                                               Type == AttachmentType.Audio ||
                                               Type == AttachmentType.Spreadsheet || 
                                               Type == AttachmentType.Presentation || 
                                               Type == AttachmentType.Document || 
                                               Type == AttachmentType.InternalImage; 

        /// <summary>
        /// Any attachment whose source is a brain counts as viewable, whatever its Type.
        /// </summary>
        [NotMapped] public bool IsViewable =>  Type == AttachmentType.Video ||
                                                            IsNoteContent || 
                                                            Type == AttachmentType.Audio || 
                                                            Type == AttachmentType.Spreadsheet || 
                                                            Type == AttachmentType.Presentation || 
                                                            Type == AttachmentType.Document ||
                                                            SourceType == AttachmentSourceType.Brain;

        /// <summary>
        /// Returns true when ImageTools.GetStaticLocation maps Location to a different value. Files
        /// pass false and images pass true as the second argument, and every other Type returns
        /// false.
        /// </summary>
        public bool HasConvertedLocation() { // Not gif!
            if (Type == AttachmentType.InternalFile || 
                Type == AttachmentType.ExternalFile) {
                return Location !=
                       WelreLio.Sys.ImageTools.GetStaticLocation(Location, false, true);
            }

            return (Type == AttachmentType.InternalImage || 
                    Type == AttachmentType.ExternalImage) && 
                   Location !=
                   WelreLio.Sys.ImageTools.GetStaticLocation(Location, true, true);
        }

        [NotMapped] public bool HasFileType => IsFileType(Type);

        /// <summary>
        /// Covers the eight types in IsStoredFile plus ExternalFile and ExternalImage.
        /// </summary>
        public static bool IsFileType(AttachmentType type) =>
            type is AttachmentType.InternalFile or 
                AttachmentType.NoteContent or AttachmentType.Video or 
                AttachmentType.Audio or AttachmentType.ExternalFile or
                AttachmentType.InternalImage or AttachmentType.ExternalImage or
                AttachmentType.Document or AttachmentType.Spreadsheet or
                AttachmentType.Presentation;

        /// <summary>
        /// Only the note-list constructor sets this; the other constructors leave it null, and
        /// Clone drops it because it is not a DataMember.
        /// </summary>
        [NotMapped] public List<NoteReference> Notes { get; }

        public Attachment()
        {
        }

        /// <summary>
        /// Copies through a JSON round trip, so only DataMember values carry over, and the computed
        /// flags are re-derived from the copied data.
        /// </summary>
        public static Attachment Clone(Attachment attachment) => 
            FromBytes(attachment.ToBytes());

        /// <summary>
        /// Requires a non-empty list whose first item has a SourceId, because notes[0] and .Value
        /// throw otherwise; the first note alone sets SourceId and SourceType.
        /// </summary>
        public Attachment(List<NoteReference> notes)
        {
            Id = Guid.NewGuid();
            SourceId = notes[0].SourceId.Value;
            SourceType = (AttachmentSourceType)notes[0].SourceType;
            // One note gives a decoded prefix plus a unique suffix. Several notes give the count
            // with group separators (for example 1,250 under an English culture), then a decoded
            // piece and the suffix.
            Name = notes.Count == 1
                ? Decode("\u0011\u0007", "M\u0086üO\u0015àÑ!ùí\u0005@G") + NameTools.GetUniqueSuffix("_", 0, false)
                : $"{notes.Count:N0}" + Decode("\u0084", "~\u0081ÈÛ]5") + NameTools.GetUniqueSuffix("_", 0, false);
            Type = AttachmentType.NoteCollection;
            // The collection is placed at position 0.5 and keeps the list itself in Notes.
            Position = 0.5;

            Notes = notes;
        }

        /// <summary>
        /// Assigns a fresh random Id and the current UTC creation and modification times; Format,
        /// IsIcon and NoteType keep their type defaults.
        /// </summary>
        public Attachment(Guid brainId, Guid sourceId, AttachmentSourceType sourceType,
                        string name, string location, long dataLength,
                        DateTime? fileModificationDateTime, AttachmentType type, double position)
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
            Notes = null;
            Position = position;
        }
        #endregion

        #region Serialization
        #nullable enable
        // From database: bytesFromTable to object.
        public static Attachment? FromBytes(byte[] bytes)
        {
            // Reads the bytes as UTF-8 JSON; JSON text null deserializes to null, which is why the
            // return type is nullable.
            var json = System.Text.Encoding.UTF8.GetString(bytes);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<Attachment>(json);
        }

        // From object to database bytes.
        public byte[] ToBytes()
        {
            // Uses default Newtonsoft settings, the same as FromBytes, so the two methods form a
            // round trip.
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(this);
            return System.Text.Encoding.UTF8.GetBytes(json);
        }
        #nullable restore
        #endregion

        #region Constants

        public static readonly string DefaultLocation = "";
        /// <summary>
        /// Computed once, at type initialization, through Decode.
        /// </summary>
        public static readonly string DefaultFormat = Decode("åÁÊÃ·\u008Eeb|WOSKF~\"94urX", ";á¯\rl");
        public static readonly string BrainIconLocation = "";
        public static readonly string WallpaperLocation = "";
        public static readonly string DefaultName = "";
        #endregion

        /// <summary>
        /// Identical to the private routine in BrainLocalSettings, with the same seed rule and
        /// four-char key requirement.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

}
