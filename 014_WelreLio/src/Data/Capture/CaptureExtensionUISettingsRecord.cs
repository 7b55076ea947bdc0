/*
 * Carries the capture extension's UI settings as an immutable record. One constructor copies all
 * ten values in from a CaptureExtensionUISettings object, and ToEntity copies them back out to a
 * new one. EntityBase gives derived classes an identity based only on their Guid Id, so equality
 * and hashing ignore every other member.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio.Data.Capture
{
    /// <summary>
    /// Being a record, two instances compare equal when all ten property values match. The
    /// initializers give a new instance all four capture flags on, an empty URL, picture-in-picture
    /// layout and empty Guids for both last-selected ids.
    /// </summary>
    public record CaptureExtensionUISettingsRecord
    {
        /// <summary>
        /// This is column CaptureAudioVolumeButtons.
        /// </summary>
        public bool CaptureAudioVolumeButtons { get; init; } = true;
        /// <summary>
        /// This is column CaptureKeystroke.
        /// </summary>
        public bool CaptureKeystroke { get; init; } = true;
        /// <summary>
        /// This is column CaptureMouseClick.
        /// </summary>
        public bool CaptureMouseClick { get; init; } = true;
        /// <summary>
        /// This is column CaptureMouseMove.
        /// </summary>
        public bool CaptureMouseMove { get; init; } = true;
        /// <summary>
        /// This is column KeystrokeCaptureEnabled.
        /// </summary>
        public bool KeystrokeCaptureEnabled { get; init; }
        /// <summary>
        /// This is column PrimaryCaptureScreen.
        /// </summary>
        public CaptureScreens PrimaryCaptureScreen { get; init; }

        /// <summary>
        /// This is column WebsiteUrl.
        /// </summary>
        public string WebsiteUrl { get; init; } = "";

        /// <summary>
        /// This is column VideoLayout.
        /// </summary>
        public MediaLayouts VideoLayout { get; init; } = MediaLayouts.Picture_in_Picture;

        /// <summary>
        /// This is column LastSelectedExportFormatRecordId.
        ///   ExportFormatRecord.Id value.
        /// </summary>
        public Guid LastSelectedExportFormatRecordId { get; init; } = Guid.Empty;

        /// <summary>
        /// This is column LastSelectedImportedFileId.
        ///   ImportedFileRecord.Id value.
        /// </summary>
        public Guid LastSelectedImportedFileId { get; init; } = Guid.Empty;

        /// <summary>
        /// Leaves every property at its initializer value, for example CaptureMouseMove true and
        /// KeystrokeCaptureEnabled false.
        /// </summary>
        public CaptureExtensionUISettingsRecord()
        {
        }

        /// <summary>
        /// Replaces every initializer default with the value read from d, including false flags and
        /// empty Guids. A null d throws NullReferenceException at the first read.
        /// </summary>
        public CaptureExtensionUISettingsRecord(CaptureExtensionUISettings d)
        {
            this.CaptureAudioVolumeButtons = d.CaptureAudioVolumeButtons;
            this.CaptureKeystroke = d.CaptureKeystroke;
            this.CaptureMouseClick = d.CaptureMouseClick;
            this.CaptureMouseMove = d.CaptureMouseMove;
            this.KeystrokeCaptureEnabled = d.KeystrokeCaptureEnabled;
            this.PrimaryCaptureScreen = d.PrimaryCaptureScreen;
            this.WebsiteUrl = d.WebsiteUrl;
            this.VideoLayout = d.VideoLayout;
            this.LastSelectedExportFormatRecordId = d.LastSelectedExportFormatRecordId;
            this.LastSelectedImportedFileId = d.LastSelectedImportedFileId;
        }

        /// <summary>
        /// Builds a new entity through an object initializer with the same ten values. A record
        /// made from d therefore yields a separate object carrying d's values, not d itself.
        /// </summary>
        public CaptureExtensionUISettings ToEntity()
        {
            return new CaptureExtensionUISettings
            {
                CaptureAudioVolumeButtons = this.CaptureAudioVolumeButtons,
                CaptureKeystroke = this.CaptureKeystroke,
                CaptureMouseClick = this.CaptureMouseClick,
                CaptureMouseMove = this.CaptureMouseMove,
                KeystrokeCaptureEnabled = this.KeystrokeCaptureEnabled,
                PrimaryCaptureScreen = this.PrimaryCaptureScreen,
                WebsiteUrl = this.WebsiteUrl,
                VideoLayout = this.VideoLayout,
                LastSelectedExportFormatRecordId = this.LastSelectedExportFormatRecordId,
                LastSelectedImportedFileId = this.LastSelectedImportedFileId,
            };
        }
    }

    [DataContract]
    public abstract class EntityBase :
        IEquatable<EntityBase>
    {
        [Key]
        [Column("Id")]
        [DataMember(Name = "Id", IsRequired = true)]
        public Guid Id { get; set; }

        #region AUTO COMPONENTS
        /// <summary>
        /// Any argument that is null or not an EntityBase becomes null through the as cast, and so
        /// compares unequal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            return this.Equals(obj as EntityBase);
        }


        /// <summary>
        /// Only Id is compared, so two instances of different derived types that share one Id count
        /// as equal.
        /// </summary>
        public bool Equals(EntityBase? other)
        {
            if (other == null) return false;
            if (this.Id != other.Id) { return false; }
            return true;
        }

        /// <summary>
        /// Hashes the same Id that Equals compares, so equal entities hash alike. Id should stay
        /// unchanged while the object is a key in a hashed collection, since its bucket comes from
        /// this value.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }
        #endregion

    }

}
