#nullable enable
#pragma warning disable CS0105
#pragma warning disable IDE0005
using System.Collections.Generic;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Humanizer;
using CoreFx;
using Newtonsoft.Json;
using Microsoft.EntityFrameworkCore;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Sys;
using WelreLio;
using WelreLio.Attributes;
using WelreLio.Core;
using WelreLio.Core.Storage;
using WelreLio.Common;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using WelreLio.Services;
using WelreLio.Settings;
using WelreLio.Sync;
using WelreLio.Import;
using WelreLio.Helpers;
using WelreLio.ToolBox;
using WelreLio.Export;
using WelreLio.Core.Tracking;
using System.Runtime.InteropServices;
using WelreLio.Extensions;
using WelreLio.Utilities;
using WelreLio.Core.Entities;
using System.Runtime.Serialization;
using SearchableEntityType = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType;
// ReSharper disable once CheckNamespace
// ReSharper disable InconsistentNaming
// ReSharper disable NotAccessedField.Local
namespace WelreLio.Core.Model
{
    [System.Runtime.Serialization.DataContract, System.ComponentModel.DataAnnotations.Schema.Table("SyncPoints")] public sealed class SyncPoint : SyncEntityBase
    {
        new public static void ConfigureModel(bool convertDates, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<SyncPoint>(); SyncEntityBase.Configure(convertDates, entity);
            if (convertDates)
            {
                entity.Property(syncPoint => syncPoint.NullableSyncPointDateTime).HasConversion(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.DateTimeToTicksConverter());
            }
        }
        [System.ComponentModel.DataAnnotations.Schema.Column("SyncPointDateTime"), System.Runtime.Serialization.DataMember(Name = "SyncPointDateTime")] public DateTime? NullableSyncPointDateTime { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped, System.Runtime.Serialization.IgnoreDataMember] public DateTime SyncPointDateTime { get => NullableSyncPointDateTime ?? CreationDateTime; set => NullableSyncPointDateTime = value; }
        public static SyncPoint Create(Guid id, Guid brainId, DateTime dateTime) { return new SyncPoint() { Id = id, BrainId = brainId, SyncPointDateTime = dateTime, CreationDateTime = dateTime, ModificationDateTime = dateTime, SyncReceivedId = id }; }
        public SyncPoint() { }
    }
    [System.Runtime.Serialization.DataContract] public class DisplaySettings
    {
        [System.Runtime.Serialization.DataMember(Name = "ColorDict")] public Dictionary<BrainSettingKey, Visuals.ColorValue> ColorDict;
        [System.Runtime.Serialization.DataMember(Name = "WallpaperAlignment")] public WallpaperAlignment WallpaperAlignment;
        [System.Runtime.Serialization.DataMember(Name = "FontName")] public string FontName = "";
        [System.Runtime.Serialization.DataMember(Name = "MarkdownNotesStyle")] public string MarkdownNotesStyle = "";
        public DisplaySettings() { ColorDict = new Dictionary<BrainSettingKey, Visuals.ColorValue>(); }
    }
    [System.Runtime.Serialization.DataContract, System.ComponentModel.DataAnnotations.Schema.Table("Thoughts"), System.Diagnostics.DebuggerDisplay("Name = {Name}")] public partial class Thought : SyncEntityBase, WelreLio.Collections.IKeyedItem<Guid>, IAttachmentSource, ITypedEntity, ISearchableEntity
    {
        private ThoughtImage image;
        public const int NoIndex = -1337;
        new public static void ConfigureModel(bool convertDates, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<Thought>(); SyncEntityBase.Configure(convertDates, entity);
            if (convertDates)
            {
                entity.Property(thought => thought.TypeId).HasConversion<string>();
                entity.Property(thought => thought.ActivationDateTime).HasConversion(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.DateTimeToTicksConverter());
                entity.Property(thought => thought.DisplayModificationDateTime).HasConversion(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.DateTimeToTicksConverter());
                entity.Property(thought => thought.ForgottenDateTime).HasConversion(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.DateTimeToTicksConverter());
                entity.Property(thought => thought.LinksModificationDateTime).HasConversion(new Microsoft.EntityFrameworkCore.Storage.ValueConversion.DateTimeToTicksConverter());
            }
        }
        public override string ToString() => DecodeString("", "KÉ\u00911Ë,÷IGÀ¼\u0082ûv") + Name + DecodeString("ú¨¬Ò", "dÅ¬\u0004/-¹Ñ\n=") + $"{Id}" + DecodeString("T", "");
        public Thought Clone() => new Thought(this);
        private Entities.ThoughtIcons.IconInfo iconInfo = new Entities.ThoughtIcons.IconInfo("");
        public Thought()
        {
            TagIds = new List<Guid>();
            Annotations = new Dictionary<Guid, Annotation>();
        }
        public Thought(Thought other)
        {
            BrainId = other.BrainId;
            Id = other.Id;
            TypeId = other.TypeId;
            Name = other.Name;
            CreationDateTime = other.CreationDateTime;
            ModificationDateTime = other.ModificationDateTime;
            DisplayModificationDateTime = other.DisplayModificationDateTime;
            SyncUpdateDateTime = other.SyncUpdateDateTime;
            SyncReceivedId = other.SyncReceivedId;
            SyncSentId = other.SyncSentId;
            ForgottenDateTime = other.ForgottenDateTime;
            ActivationDateTime = other.ActivationDateTime;
            LinksModificationDateTime = other.LinksModificationDateTime;
            ACType = other.ACType;
            Kind = other.Kind;
            Label = other.Label;
            ForegroundColorInt = other.ForegroundColorInt;
            BackgroundColorInt = other.BackgroundColorInt;
            ThoughtIconInfoRaw = other.ThoughtIconInfoRaw;
            DisplayIndex = other.DisplayIndex;
            DisplayName = other.DisplayName;
            DisplayForegroundColor = other.DisplayForegroundColor;
            DisplayBackgroundColor = other.DisplayBackgroundColor;
            ImageInfo = other.ImageInfo;
            DisplayTypeId = other.DisplayTypeId;
            Annotations = new Dictionary<Guid, Annotation>(other.Annotations);
        }
        static private string DecodeString(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255)); return new string(chars); }
        public Guid Key => Id;
        public static Thought Create(string name) => new Thought()
        {
            Id = Guid.NewGuid(),
            Name = name,
            CreationDateTime = DateTime.UtcNow,
            ModificationDateTime = DateTime.UtcNow
        };
        [System.ComponentModel.DataAnnotations.Schema.Column("TypeId"), System.Runtime.Serialization.DataMember(Name = "TypeId")] public Guid? TypeId { get; set; }
        [WelreLio.Core.Tracking.Tracked(IsText = true), System.ComponentModel.DataAnnotations.Schema.Column("Name"), System.Runtime.Serialization.DataMember(Name = "Name")] public string Name { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.Column("DisplayModificationDateTime"), System.Runtime.Serialization.DataMember(Name = "DisplayModificationDateTime")] public DateTime? DisplayModificationDateTime { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.Column("ForgottenDateTime"), System.Runtime.Serialization.DataMember(Name = "ForgottenDateTime")] public DateTime? ForgottenDateTime { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.Column("ActivationDateTime"), System.Runtime.Serialization.DataMember(Name = "ActivationDateTime")] public DateTime? ActivationDateTime { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.Column("LinksModificationDateTime"), System.Runtime.Serialization.DataMember(Name = "LinksModificationDateTime")] public DateTime? LinksModificationDateTime { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.Column("ACType"), System.Runtime.Serialization.DataMember(Name = "ACType")] public int ACType { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped, System.Runtime.Serialization.DataMember(Name = "TagIds")] public List<Guid> TagIds { get; set; }
        [WelreLio.Core.Tracking.Tracked, System.ComponentModel.DataAnnotations.Schema.Column("Kind"), System.Runtime.Serialization.DataMember(Name = "Kind")] public ThoughtKind Kind { get; set; }
        [WelreLio.Core.Tracking.Tracked(IsText = true), System.ComponentModel.DataAnnotations.Schema.Column("Label"), System.Runtime.Serialization.DataMember(Name = "Label")] public string Label { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.Column("ForegroundColor"), System.Runtime.Serialization.DataMember(Name = "ForegroundColor")] public int? ForegroundColorInt { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public Visuals.ColorValue? ForegroundColor
        {
            get
            {
                if (ForegroundColorInt.HasValue) return Visuals.ColorValue.FromArgb(ForegroundColorInt.Value);
                return null;
            }
            set
            {
                if (value.HasValue) ForegroundColorInt = value.Value.ToArgb();
                else ForegroundColorInt = null;
            }
        }
        [System.ComponentModel.DataAnnotations.Schema.Column("BackgroundColor"), System.Runtime.Serialization.DataMember(Name = "BackgroundColor")] public int? BackgroundColorInt { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public Visuals.ColorValue? BackgroundColor
        {
            get
            {
                if (BackgroundColorInt.HasValue) return Visuals.ColorValue.FromArgb(BackgroundColorInt.Value);
                return null;
            }
            set
            {
                if (value.HasValue) BackgroundColorInt = value.Value.ToArgb();
                else BackgroundColorInt = null;
            }
        }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public Guid? IconSourceId
        {
            get
            {
                if (string.IsNullOrEmpty(iconInfo.Path)) return null;
                int separatorIndex = iconInfo.Path.IndexOf(DecodeString("Ü", "zsÔ1íÅR"));
                if (separatorIndex == -1) return null;
                if (Guid.TryParse(iconInfo.Path.Remove(separatorIndex), out Guid sourceId)) return sourceId;
                return null;
            }
        }
        [System.ComponentModel.DataAnnotations.Schema.Column("ThoughtIconInfo"), System.Runtime.Serialization.DataMember(Name = "ThoughtIconInfo")] public string ThoughtIconInfoRaw
        {
            get
            {
                if (iconInfo != null) return iconInfo.Serialize();
                return null;
            }
            set => iconInfo = new Entities.ThoughtIcons.IconInfo(value);
        }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public Entities.ThoughtIcons.IconInfo IconInfo { get => iconInfo; set => iconInfo = value; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public Dictionary<Guid, Annotation> Annotations { get; private set; }
        public bool HasImageOrIcon() => !ImageInfo.IsEmpty || !image.IsEmpty || !(IconInfo.Kind == IconKind.None);
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public string SearchName => WelreLio.Helpers.SearchText.Normalize(Name);
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public ThoughtImage Image
        {
            get => image;
            set
            {
                image = value;
                if (!image.IsEmpty) ImageInfo = new Visuals.ImageCache.ImageInfo() { Source = image, Size = DefaultImageSize, BrainId = BrainId, Kind = Visuals.ImageCache.ImageKind.Preview };
                else ImageInfo = Visuals.ImageCache.ImageInfo.Empty;
            }
        }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public int DisplayIndex { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public string DisplayName { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public Visuals.ColorValue? DisplayForegroundColor { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public Visuals.ColorValue? DisplayBackgroundColor { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public Guid? DisplayTypeId { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public bool IsMarked { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public Visuals.ImageCache.ImageInfo ImageInfo { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public Attachment.SourceKind SourceType => Attachment.SourceKind.Thought;
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public SearchableEntityType SearchableEntityType => SearchableEntityType.Thought;
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public string NameForSearch => SearchName;
        [System.ComponentModel.DataAnnotations.Schema.NotMapped] public string NameForSearchSort => Name;
        public readonly static CoreFx.System.Drawing.SizeF DefaultImageSize = new CoreFx.System.Drawing.SizeF(100F, 100F);
    }
    [System.Runtime.Serialization.DataContract, System.ComponentModel.DataAnnotations.Schema.Table("Tombstones")] public class Tombstone : SyncEntityBase
    {
        private static Dictionary<Type, EntityType> typeMap;
        new public static void ConfigureModel(bool convertDates, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<Tombstone>(); SyncEntityBase.Configure(convertDates, entity);
        }
        [System.ComponentModel.DataAnnotations.Schema.Column("Type"), System.Runtime.Serialization.DataMember(Name = "Type")] public EntityType Type { get; set; }
        public enum EntityType : int { 
            Thought = 2, 
            Link = 3, 
            Attachment = 4, 
            Annotation = 8, 
            Entry = 9
        }
        public static Tombstone Create(SyncEntityBase entity) => new Tombstone() { BrainId = entity.BrainId, Id = entity.Id, Type = typeMap[entity.GetType()], CreationDateTime = DateTime.UtcNow, ModificationDateTime = DateTime.UtcNow };
        public Tombstone() { }
        static Tombstone()
        {
            typeMap = new Dictionary<Type, EntityType>();
            typeMap.Add(typeof(Thought), EntityType.Thought);
            typeMap.Add(typeof(Link), EntityType.Link);
            typeMap.Add(typeof(Attachment), EntityType.Attachment);
            typeMap.Add(typeof(Annotation), EntityType.Annotation);
            typeMap.Add(typeof(Entry), EntityType.Entry);
        }
    }
}
