namespace WelreLio
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using WelreLio.IxviTix.Main.Misc.Resx;
    using WelreLio.IxviTix.Main.Misc.Tools;

    [DataContract]
    [Table("ModificationLogs")]
    [SuppressMessage(category: "ReSharper", checkId: "ClassTooBig", Justification =
        "Maybe in another life.")]
    public class ModificationLog : Model
    {
        /// <summary>Configure the settings for this model on the EntityTypeBuilder.</summary>
        public static void ConfigureEntityModel(
            bool isForEf,
            ModelBuilder builder)
        {
            var entity = builder.Entity<ModificationLog>();

            Model.ConfigureEntityModel(isForEf: isForEf, builder: entity);

            if (isForEf)
            {
                entity.Property(item => item.SourceId)
                    .HasConversion<string>();

                entity.Property(item => item.ExtraAId)
                    .HasConversion<string>();

                entity.Property(item => item.ExtraBId)
                    .HasConversion<string>();

                entity.Property(item => item.UserId)
                    .HasConversion<string>();
            }
        }

#pragma warning disable CS1570
        /// <summary>Create instance.</summary>
        /// <param name="brainId">Parent instance brain id.</param>
        /// <param name="sourceId">The source's id.</param>
        /// <param name="userId">The id of the user who made this change.</param>
        /// <param name="sourceType">The source's type.</param>
        /// <param name="modType">The type of modification.</param>
        /// <param name="oldValue">The old value of this modification.</param>
        /// <param name="newValue">The new value of this modification.</param>
        /// <param name="extraAId">Reference to a thought or link.</param>
        /// <param name="extraAType">ExtraAType.</param>
        /// <param name="extraBId">Reference to a thought or link.</param>
        /// <param name="extraBType">ExtraBType.</param>
        /// <returns>An instance.</returns>
#pragma warning restore CS1570
        public static ModificationLog Create(
            System.Guid brainId,
            System.Guid sourceId,
            System.Guid userId,
            SourceType sourceType,
            ModType modType,
            string oldValue,
            string newValue,
            System.Guid extraAId,
            SourceType extraAType,
            System.Guid extraBId,
            SourceType extraBType)
            => new()
            {
                Id = System.Guid.NewGuid(),
                CreationDateTime = System.DateTime.UtcNow,
                ModificationDateTime = System.DateTime.UtcNow,
                BrainId = brainId,
                SourceId = sourceId,
                UserId = userId,
                SourceType = sourceType,
                ModType = modType,
                OldValue = oldValue,
                NewValue = newValue,
                ExtraAId = extraAId,
                ExtraAType = extraAType,
                ExtraBId = extraBId,
                ExtraBType = extraBType,
            };

        /// <summary>The correct id for this source to be referenced by.</summary>
        [Access]
        [Column("SourceId")]
        [DataMember(Name = "SourceId")]
        public System.Guid SourceId { get; set; }

        /// <summary>The type of source .</summary>
        [Column("SourceType")]
        [DataMember(Name = "SourceType")]
        public SourceType SourceType { get; set; }

        /// <summary>Xor with a value derived from the first four key characters.</summary>
        /// <param name="input">What to Xor.</param>
        /// <param name="key">The key to Xor with.</param>
        /// <returns>Xor'ed string.</returns>
        [SuppressMessage(category: "ReSharper", checkId: "LoopCanBeConvertedToQuery",
            Justification = "Hmm. Probably need for performance.")]
        private static string _Xor(
            string input,
            string key)
        {
            char sum = (char)((int)key[0] + key[1] + key[2] + key[3]);
            var inCharArray = input.ToCharArray();
            for (var i = 0; i < inCharArray.Length; ++i)
            {
                inCharArray[i] = (char)(inCharArray[i] ^ ((sum + (i * 7)) % byte.MaxValue));
            }

            return new string(value: inCharArray);
        }

        /// <summary>ExtraA Id.</summary>
        [Access]
        [Column("ExtraAId")]
        [DataMember(Name = "ExtraAId")]
        public System.Guid ExtraAId { get; set; }

        /// <summary>Type Of ExtraA.</summary>
        [Column("ExtraAType")]
        [DataMember(Name = "ExtraAType")]
        public SourceType ExtraAType { get; set; }

        /// <summary>ExtraB Id.</summary>
        [Access]
        [Column("ExtraBId")]
        [DataMember(Name = "ExtraBId")]
        public System.Guid ExtraBId { get; set; }

        /// <summary>Type Of ExtraB.</summary>
        [Column("ExtraBType")]
        [DataMember(Name = "ExtraBType")]
        public SourceType ExtraBType { get; set; }

        /// <summary>The type of modification.</summary>
        [Column("ModType")]
        [DataMember(Name = "ModType")]
        public ModType ModType { get; set; }

        /// <summary>The value before the modification.</summary>
        [Column("OldValue")]
        [DataMember(Name = "OldValue")]
        public string OldValue { get; set; }

        /// <summary>The value after the modification.</summary>
        [Column("NewValue")]
        [DataMember(Name = "NewValue")]
        public string NewValue { get; set; }

        /// <summary>Internal method to ensure raw/unlocked elements.</summary>
        [NotMapped]
        public string OldValueRaw => OldValue.UnlockFromDatabase();

        /// <summary>Internal method to ensure raw/unlocked elements.</summary>
        [NotMapped]
        public string NewValueRaw => NewValue.UnlockFromDatabase();

        /// <summary>The id of the user who made the change.</summary>
        [Access]
        [Column("UserId")]
        [DataMember(Name = "UserId")]
        public System.Guid UserId { get; set; }

        /// <summary>Gets what happened for this modification log.</summary>
        /// <returns>The optional string.</returns>
        [SuppressMessage(category: "ReSharper", checkId: "CyclomaticComplexity",
            Justification = "Yeah.")]
        public string WhatHappened()
        {
            var modType = ModType;
            if (modType == ModType.ChangedName && SourceType == SourceType
                    .Thought)
            {
                modType = ModType.ChangedLabel;
            }

            if (modType == ModType.ChangedLabel)
            {
                if (string.IsNullOrEmpty(NewValue))
                {
                    return
                        _Xor("ïÆÔÞØ¬¯²®\u0088\u0087\u0081Ø¯`a|lDLcW_!'", "Ã ðÍ)\u000E©")
                            .Localize();
                }

                if (string.IsNullOrEmpty(OldValue))
                {
                    return $"{"Galleon"}{((int)ModType).ToString()}{"1"}"
                        .Localize();
                }
            }

            return $"{"Galleon"}{modType.ToString()}"
                .Localize();
        }

        /// <summary>What changed.</summary>
        /// <returns>String.</returns>
        [SuppressMessage(category: "ReSharper", checkId: "CyclomaticComplexity",
            Justification = "Yeah.  Seriously.")]
        public string WhatChanged()
        {
            if (SourceType == SourceType.Icon ||
                SourceType == SourceType.BrainSetting ||
                SourceType == SourceType.BrainAccessEntry)
            {
                /* Do not say anything for icons. */
                /* Also skip BrainSettings until get custom verbiage. */
                /* And BrainAccessEntry, for now. */
                return string.Empty;
            }

            if (ModType == ModType.ChangedPosition ||
                ModType == ModType.ChangedDirection ||
                ModType == ModType.CreatedIcon ||
                ModType == ModType.DeletedIcon ||
                ModType == ModType.CreatedNoteAsset ||
                ModType == ModType.DeletedNoteAsset ||
                ModType == ModType.ChangedNoteAsset ||
                ModType == ModType.CreatedMarkdownImage ||
                ModType == ModType.DeletedMarkdownImage ||
                ModType == ModType.ChangedMarkdownImage)
            {
                return string.Empty;
            }
            else if (ModType == ModType.ChangedThoughtAccessType)
            {
                return $"{((ThoughtAccessType)int.Parse(OldValue)).ToString()}{"þ❀ê"}{((ThoughtAccessType)int.Parse(NewValue)).ToString()}";
            }
            else if (ModType == ModType.SetType)
            {
                var oldValue = OldValue == null
                    ? $"{"Galleon"}{((int)ModType).ToString()}{"151"}"
                        .Localize()
                    : this.OldValueRaw;
                var newValue = NewValue == null
                    ? _Xor("¸mj~vG\tz]S6-9,\u000F\u0014\u0002\u0004\u001Eðýùòí\u008BùÝÎ¸¸ª²", "úv\u0086\u0005þ@~Ø")
                        .Localize()
                    : this.NewValueRaw;

                return
                    $"{oldValue}{_Xor("\u0013➛a", "ú~;~²ZØ\u000EQ\u0084")}{newValue}"
                        .Trim();
            }

            string retString;
            if (OldValue != null &&
                NewValue != null)
            {
                if (OldValue == NewValue)
                {
                    retString = (NewValueRaw ?? string.Empty)
                        .Trim();
                }
                else
                {
                    retString = (
                            $"{this.OldValueRaw}{_Xor("8➾\u0006", "X¨.èIü\u008Eá")}{NewValueRaw}")
                        .Trim();
                }
            }
            else if (OldValue != null)
            {
                retString = (OldValueRaw ?? string.Empty)
                    .Trim();
            }
            else if (NewValue != null)
            {
                retString = (NewValueRaw ?? string.Empty)
                    .Trim();
            }
            else
            {
                retString = string.Empty;
            }

            return retString;
        }
    }

        /// <summary>Mod types.</summary>
        public enum ModType
        {
            /// <summary>Created something.</summary>
            [UmbraPreserve]
            Created = 101,

            /// <summary>Deleted something.</summary>
            [UmbraPreserve]
            Deleted = 102,

            /// <summary>Changed a name.  Should be label.</summary>
            [UmbraPreserve]
            ChangedName = 103,

            /// <summary>Created by paste.</summary>
            [UmbraPreserve]
            CreatedByPaste = 104,

            /// <summary>Modified by paste.</summary>
            [UmbraPreserve]
            ModifiedByPaste = 105,

            /// <summary>Changed thought color.</summary>
            [UmbraPreserve]
            ChangedColor = 201,

            /// <summary>Changed label.</summary>
            [UmbraPreserve]
            ChangedLabel = 202,

            /// <summary>Changed thought type.</summary>
            [UmbraPreserve]
            SetType = 203,

            /// <summary>Changed thought color 2.</summary>
            [UmbraPreserve]
            ChangedColor2 = 204,

            /// <summary>Created icon.</summary>
            [UmbraPreserve]
            CreatedIcon = 205,

            /// <summary>Deleted icon.</summary>
            [UmbraPreserve]
            DeletedIcon = 206,

            /// <summary>Changed icon.</summary>
            [UmbraPreserve]
            ChangedIcon = 207,

            /// <summary>Changed field instance.</summary>
            [UmbraPreserve]
            ChangedFieldInstance = 208,

            /// <summary>Created field instance.</summary>
            [UmbraPreserve]
            CreatedFieldInstance = 209,

            /// <summary>Deleted field instance.</summary>
            [UmbraPreserve]
            DeletedFieldInstance = 210,

            /// <summary>Forgot.</summary>
            [UmbraPreserve]
            Forgot = 301,

            /// <summary>Remembered.</summary>
            [UmbraPreserve]
            Remembered = 302,

            /// <summary>Changed thought access type.</summary>
            [UmbraPreserve]
            ChangedThoughtAccessType = 303,

            /// <summary>Changed Kind.</summary>
            [UmbraPreserve]
            ChangedKind = 304,

            /// <summary>Changed thickness.</summary>
            [UmbraPreserve]
            ChangedThickness = 401,

            /// <summary>Moved link.</summary>
            [UmbraPreserve]
            MovedLink = 402,

            /// <summary>Changed direction.</summary>
            [UmbraPreserve]
            ChangedDirection = 403,

            /// <summary>Changed meaning.</summary>
            [UmbraPreserve]
            ChangedMeaning = 404,

            /// <summary>Changed relation.</summary>
            [UmbraPreserve]
            ChangedRelation = 405,

            /// <summary>Changed content.</summary>
            [UmbraPreserve]
            ChangedContent = 501,

            /// <summary>Changed location.</summary>
            [UmbraPreserve]
            ChangedLocation = 502,

            /// <summary>Changed thought/link position.</summary>
            [UmbraPreserve]
            ChangedPosition = 503,

            /// <summary>Changed setting.</summary>
            [UmbraPreserve]
            ChangedSetting = 601,

            /// <summary>Changed pin ordering.</summary>
            [UmbraPreserve]
            ReorderedPins = 602,

            /// <summary>Changed Entry Access.</summary>
            [UmbraPreserve]
            ChangedBrainAccessEntry = 701,

            /// <summary>Created Note.</summary>
            [UmbraPreserve]
            CreatedNote = 801,

            /// <summary>Deleted Note.</summary>
            [UmbraPreserve]
            DeletedNote = 802,

            /// <summary>Modified Note.</summary>
            [UmbraPreserve]
            ChangedNote = 803,

            /// <summary>Deleted Note Asset.</summary>
            [UmbraPreserve]
            DeletedNoteAsset = 804,

            /// <summary>Created Note Asset.</summary>
            [UmbraPreserve]
            CreatedNoteAsset = 805,

            /// <summary>Modified Note Asset.</summary>
            [UmbraPreserve]
            ChangedNoteAsset = 806,

            /// <summary>Deleted Markdown Image.</summary>
            [UmbraPreserve]
            DeletedMarkdownImage = 807,

            /// <summary>Creatged Markdown Image.</summary>
            [UmbraPreserve]
            CreatedMarkdownImage = 808,

            /// <summary>Modified Markdown Image.</summary>
            [UmbraPreserve]
            ChangedMarkdownImage = 809,

            /// <summary>Deleted DynamicWallpaper Image.</summary>
            [UmbraPreserve]
            DeletedDynamicWallpaperImage = 810,

            /// <summary>Created DynamicWallpaper Image.</summary>
            [UmbraPreserve]
            CreatedDynamicWallpaperImage = 811,

            /// <summary>Modified DynamicWallpaper Image.</summary>
            [UmbraPreserve]
            ChangedDynamicWallpaperImage = 812,

            /// <summary>Created Calendar Event.</summary>
            [UmbraPreserve]
            CreatedCalendarEvent = 900,

            /// <summary>Modified Calendar Event.</summary>
            [UmbraPreserve]
            ModifiedCalendarEvent = 901,

            /// <summary>Deleted Calendar Event.</summary>
            [UmbraPreserve]
            DeletedCalendarEvent = 902,

            /// <summary>Deleted Calendar Event Instance.</summary>
            [UmbraPreserve]
            DeletedCalendarEventRecurringInstance = 903,

            /// <summary>Changed FieldDefinition.</summary>
            [UmbraPreserve]
            ChangedFieldDefinition = 1001,

            /// <summary>Created FieldDefinition.</summary>
            [UmbraPreserve]
            CreatedFieldDefinition = 1002,

            /// <summary>Deleted FieldDefinition.</summary>
            [UmbraPreserve]
            DeletedFieldDefinition = 1003,
        }
}
