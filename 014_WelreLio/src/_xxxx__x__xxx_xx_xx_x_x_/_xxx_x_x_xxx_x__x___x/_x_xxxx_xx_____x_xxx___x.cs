namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    using _xxxx__x__xxx_xx_xx_x_x_;

    /// <summary>
    /// DTO (Data Transfer Object) to represent basic information
    /// </summary>
    [DataContract]
    public class PackageInfo
    {
        /// <summary>
        /// Unique Id of welreLio
        /// </summary>
        [DataMember(Name = "BrainId", IsRequired = true)]
        public Guid BrainId { get; set; }

        /// <summary>
        /// The Format version / protocol version
        /// </summary>
        [DataMember(Name = "ExchangeFormatVersion")]
        public int ExchangeFormatVersion { get; set; }

        public void EnsureLegacyFiles(string directory)
        {
            if (ExchangeFormatVersion < 1)
            {
                CreateFileIfMissing(
                        Path.Combine(
                                directory,
                                ExchangeConstants.LegacyFileName1));
                CreateFileIfMissing(
                        Path.Combine(
                                directory,
                                ExchangeConstants.LegacyFileName2));
                CreateFileIfMissing(
                        Path.Combine(
                                directory,
                                ExchangeConstants.LegacyFileName3));
            }

            if (ExchangeFormatVersion < 5)
            {
                CreateFileIfMissing(
                        Path.Combine(
                                directory,
                                ExchangeConstants.Version5FileName1));
                CreateFileIfMissing(
                        Path.Combine(
                                directory,
                                ExchangeConstants.Version5FileName2));
            }
        }

        void CreateFileIfMissing(string path)
        {
            if (!System.IO.File.Exists(path))
            {
                var stream = System.IO.File.Create(path);
                stream.Close();
            }
        }

        /// <summary>
        /// States of the attachment files.
        /// </summary>
        [DataMember(Name = "AttachmentFileStates")]
        public System.Collections.Generic.Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState> AttachmentFileStates { get; set; } =
                new System.Collections.Generic.Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState>();
    }

    [DataContract]
    public class SyncInfo
    {
        /// <summary>
        ///     Id of welrelio.
        /// </summary>
        [DataMember(Name = "BrainId")]
        public Guid BrainId { get; set; }

        /// <summary>
        /// The id of the syncPoint that this peer sees as the youngest syncPoint that
        /// is common between the two maps. If this peer cannot find any
        /// such syncPoint then this is null.
        /// </summary>
        [DataMember(Name = "CommonSyncPointId")]
        public Guid? CommonSyncPointId { get; set; }

        [DataMember(Name = "WindowCloseDateTime")]
        public DateTime WindowCloseDateTime { get; set; }

        [DataMember(Name = "WindowOpenDateTime")]
        public DateTime WindowOpenDateTime { get; set; }

        [DataMember(Name = "NewSyncPointDateTime")]
        public DateTime NewSyncPointDateTime { get; set; }

        /// <summary>
        /// Gets the common syncPoint id followed by the additional common syncPoint ids.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> AllCommonSyncPointIds
        {
            get
            {
                if (CommonSyncPointId.HasValue)
                {
                    yield return CommonSyncPointId.Value;
                }

                foreach (var id in AdditionalCommonSyncPointIds)
                {
                    yield return id;
                }
            }
        }

        /// <summary>
        /// Gets the additional common syncPoint ids.
        /// </summary>
        [DataMember(Name = "AdditionalCommonSyncPointIds")]
        public System.Collections.Generic.List<Guid> AdditionalCommonSyncPointIds { get; set; } =
                new System.Collections.Generic.List<Guid>();
    }

    internal sealed class SyncPointEntry
    {
        public Guid Id { get; }

        public DateTime DateTime { get; }

        public DateTime? OptionalDateTime { get; }

        public SyncPointEntry(
                Guid id,
                DateTime dateTime,
                DateTime? optionalDateTime)
        {
            Id = id;
            DateTime = dateTime;
            OptionalDateTime = optionalDateTime;
        }
    }
}
