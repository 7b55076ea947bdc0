/*
 * Defines several entities that map onto their own tables. Each one has a static ConfigureModel
 * that runs the shared EntityBase setup first. When convertGuids is true, it also stores that
 * entity's Guid properties as strings, and on BrainActivation and ClientBrain it stores the
 * DateTime column as tick counts. Factory methods fill in the Id, and ClientBrain also sets a
 * starting status. Lists are stored as JSON text through string properties, and ClientBrain's
 * BrainCode is built from DecodeString plus its stored key.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

using WelreLio.Infrastructure;
using WelreLio.Infrastructure.Data;

namespace WelreLio.Client.Models
{
    [Table("AttachmentsToRevert")]
    public sealed class AttachmentToRevert: EntityBase
    {
        /// <summary>
        /// Only when convertGuids is true are BrainId, UserId and AttachmentId stored as strings.
        /// </summary>
        public static void ConfigureModel(bool convertGuids, ModelBuilder modelBuilder)
        {
            var builder = modelBuilder.Entity<AttachmentToRevert>();
            EntityBase.ConfigureModel<AttachmentToRevert>(convertGuids, builder);
            
            if(convertGuids)
            {
                builder.Property(entity => entity.BrainId).HasConversion<System.String>();
                builder.Property(entity => entity.UserId).HasConversion<System.String>();
                builder.Property(entity => entity.AttachmentId).HasConversion<System.String>();
            }
        }

        /// <summary>
        /// Fills Id through CreateId instead of a random Guid, so the key is derived from the same
        /// three values the row stores.
        /// </summary>
        public static AttachmentToRevert Create(System.Guid userId, System.Guid brainId, System.Guid attachmentId)
        {
            return new AttachmentToRevert()
                   {
                       Id = CreateId(userId, brainId, attachmentId), 
                       UserId = userId, 
                       BrainId = brainId, 
                       AttachmentId = attachmentId
                   };
        }

        [Column("UserId")]
        public System.Guid UserId { get; set; }

        [Column("BrainId")]
        public System.Guid BrainId { get; set; }

        [Column("AttachmentId")]
        public System.Guid AttachmentId { get; set; }

        public static System.Guid CreateId(System.Guid userId, System.Guid brainId, System.Guid attachmentId)
        {
            // Passes userId plus the default string forms of brainId and attachmentId, joined with
            // no separator, to GuidUtility.Create.
            return WelreLio.Utilities.GuidUtility.Create(userId, $"{brainId}{attachmentId}");
        }

    }
    [Table("Brains")]
    internal sealed class Brain : EntityBase
    {
        /// <summary>
        /// Adds nothing beyond the shared EntityBase setup, because this entity declares no Guid or
        /// DateTime columns of its own to convert.
        /// </summary>
        public static void ConfigureModel(bool convertGuids, ModelBuilder modelBuilder)
        {
            var builder = modelBuilder.Entity<Brain>();
            EntityBase.ConfigureModel<Brain>(convertGuids, builder);
        }

        [Column("BrainState")]
        public WelreLio.Infrastructure.Brains.BrainState State { get; set; }

        [Column("BrainStateContext")]
        public System.String StateContext { get; set; }

        /// <summary>
        /// Nullable, so a brain whose index integrity has never been checked keeps null here
        /// instead of a date.
        /// </summary>
        [Column("LastIndexIntegrityCheck")]
        public System.Nullable<System.DateTime> LastIndexIntegrityCheck { get; set; }
    }
    [Table("BrainActivations")]
    public sealed class BrainActivation: EntityBase
    {
        /// <summary>
        /// Applies the shared setup. When convertGuids is true, it stores both Guid columns as
        /// strings and converts Accessed with DateTimeToTicksConverter, which stores the DateTime's
        /// Ticks as an Int64.
        /// </summary>
        public static void ConfigureModel(bool convertGuids, ModelBuilder modelBuilder)
        {
            var builder = modelBuilder.Entity<BrainActivation>();
            EntityBase.ConfigureModel<BrainActivation>(convertGuids, builder);
            
            if(convertGuids)
            {
                builder.Property(entity => entity.BrainId).HasConversion<System.String>();
                builder.Property(entity => entity.UserId).HasConversion<System.String>();
                builder.Property(entity => entity.Accessed).HasConversion<System.Int64>(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.DateTimeToTicksConverter());
            }
        }

        [Column("BrainId")]
        public System.Guid BrainId { get; set; }

        [Column("UserId")]
        public System.Guid UserId { get; set; }

        [Column("Accessed")]
        public System.DateTime Accessed { get; set; }
    }
    [Table("BrainAutoSync")]
    public sealed class BrainAutoSync: EntityBase
    {
        /// <summary>
        /// Same pattern as the other entities: both Guid columns become strings only when
        /// convertGuids is true. AutoSync always keeps its default mapping.
        /// </summary>
        public static void ConfigureModel(bool convertGuids, ModelBuilder modelBuilder)
        {
            var builder = modelBuilder.Entity<BrainAutoSync>();
            EntityBase.ConfigureModel<BrainAutoSync>(convertGuids, builder);
            
            if(convertGuids)
            {
                builder.Property(entity => entity.BrainId).HasConversion<System.String>();
                builder.Property(entity => entity.UserId).HasConversion<System.String>();
            }
        }

        [Column("BrainId")]
        public System.Guid BrainId { get; set; }

        [Column("UserId")]
        public System.Guid UserId { get; set; }

        [Column("AutoSync")]
        public System.Boolean AutoSync { get; set; }
    }
    [Table("BrainPastThoughtsLists")]
    public class BrainPastThoughtsList: EntityBase
    {
        public static void ConfigureModel(bool convertGuids, ModelBuilder modelBuilder)
        {
            var builder = modelBuilder.Entity<BrainPastThoughtsList>();
            EntityBase.ConfigureModel<BrainPastThoughtsList>(convertGuids, builder);
            
            if(convertGuids)
            {
                builder.Property(entity => entity.BrainId).HasConversion<System.String>();
                builder.Property(entity => entity.UserId).HasConversion<System.String>();
            }
        }

        /// <summary>
        /// Stores the caller's list reference as-is, so later changes to that list show up in
        /// PastThoughtsList when it is next read.
        /// </summary>
        public static BrainPastThoughtsList Create(System.Guid brainId, System.Guid userId, System.Collections.Generic.List<System.Guid> pastThoughts)
        {
            return new BrainPastThoughtsList()
                   {
                       Id = System.Guid.NewGuid(), 
                       BrainId = brainId, 
                       UserId = userId, 
                       PastThoughts = pastThoughts
                   };
        }

        [Column("BrainId")]
        public System.Guid BrainId { get; set; }

        [Column("UserId")]
        public System.Guid UserId { get; set; }

        [Column("PastThoughtsList")]
        public System.String PastThoughtsList
        {
            // Serializes PastThoughts on each read. A null list is written as the JSON text null.
            get {return Newtonsoft.Json.JsonConvert.SerializeObject(PastThoughts);}
            // Replaces PastThoughts with a new list parsed from the column's JSON. JSON null
            // parses back to a null list.
            set {PastThoughts = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<System.Guid>>(value);}
        }

        /// <summary>
        /// Not mapped itself; it is persisted only through PastThoughtsList.
        /// </summary>
        [NotMapped]
        public System.Collections.Generic.List<System.Guid> PastThoughts { get; set; }
    }


    [Table("ClientBrains")]
    public class ClientBrain : EntityBase
    {
        public static void ConfigureModel(bool convertGuids, ModelBuilder modelBuilder)
        {
            var builder = modelBuilder.Entity<ClientBrain>();
            EntityBase.ConfigureModel<ClientBrain>(convertGuids, builder);
            
            // When convertGuids is true, both Guid columns become strings, and LastSyncDate is
            // stored as an Int64 tick count through DateTimeToTicksConverter.
            if(convertGuids)
            {
                builder.Property(entity => entity.BrainId).HasConversion<System.String>();
                builder.Property(entity => entity.UserId).HasConversion<System.String>();
                builder.Property(entity => entity.LastSyncDate).HasConversion<System.Int64>(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.DateTimeToTicksConverter());
            }
        }

        public const System.Int32 MaxConsecutiveSyncFailures = 5;

        /// <summary>
        /// Gives the row a random Id and sets Status to Active. AutoSync, BrainKey, LastSyncDate
        /// and ConsecutiveSyncFailureCount keep their default values: false, 0, DateTime.MinValue
        /// and 0.
        /// </summary>
        public static ClientBrain Create(System.Guid brainId, System.Guid userId)
        {
            return new ClientBrain()
                   {
                       Id = System.Guid.NewGuid(), 
                       BrainId = brainId, 
                       UserId = userId, 
                       Status = BrainStatus.Active
                   };
        }

        [Column("BrainId")]
        public System.Guid BrainId { get; set; }

        [Column("UserId")]
        public System.Guid UserId { get; set; }

        [Column("AutoSync")]
        public System.Boolean AutoSync { get; set; }

        [Indexed(IsUnique = true)]
        [Column("BrainKey")]
        public System.Int32 BrainKey { get; set; }

        /// <summary>
        /// Same XOR routine as in Account. The seed is the sum of the key's first four characters,
        /// and each character is XORed with (seed + index * 7) % 255.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for(System.Int32 index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index]^((seed + (index * 7)) % 255));
            return new System.String(chars);
        }

        [NotMapped]
        public System.String BrainCode
        {
            // Computed on every read and not stored. It is the decoded prefix followed by BrainKey
            // left-padded to two characters, so key 4 ends in "04".
            get {return DecodeString("±",StringParts.BrainCodeKey1+StringParts.BrainCodeKey2)+BrainKey.ToString().PadLeft(2,'0');}
        }

        [Column("LastSyncDate")]
        public System.DateTime LastSyncDate { get; set; }

        [Column("BrainStatus")]
        public BrainStatus Status { get; set; }

        /// <summary>
        /// Compared against MaxConsecutiveSyncFailures, which is 5; Create starts this count at 0.
        /// </summary>
        [Column("ConsecutiveSyncFailureCount")]
        public System.Int32 ConsecutiveSyncFailureCount { get; set; }

        /// <summary>
        /// A fixed seven-day span, created once when the type initializes.
        /// </summary>
        public static readonly System.TimeSpan StaleSyncPeriod = System.TimeSpan.FromDays(7d);
    }

}
