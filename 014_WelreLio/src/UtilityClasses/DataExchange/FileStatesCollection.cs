using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using WelreLio.DataExchange;

namespace WelreLio.UtilityClasses.DataExchange
{
    /// <summary>
    /// Shared strings for data exchange.
    /// </summary>
    public static class DataExchangeStrings
    {
        /// <summary>
        /// Decodes an embedded string.
        /// </summary>
        /// <param name="encodedText">The encoded text.</param>
        /// <param name="key">The key used for decoding.</param>
        /// <returns>The decoded string.</returns>
        private static string DecodeString(string encodedText, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = encodedText.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }

            return new string(characters);
        }

        public static readonly string PrimaryName = DecodeString("¥\u009E\u008Am{dPkLH~[1\u001C'9(\u0003\u0003\u0006\n®óöá", "Är\u0010¥»ÀRçg");
        public static readonly string SecondaryName = DecodeString("", "");
    }

    /// <summary>
    /// Constants for data exchange folders, files and format versions.
    /// </summary>
    public static class DataExchangeConstants
    {
        public const int AttachmentFileStatesVersion = 5;
        public const int CurrentExchangeFormatVersion = 12;
        public const int MaxBatchSize = 100;

        /// <summary>
        /// Decodes an embedded string.
        /// </summary>
        /// <param name="encodedText">The encoded text.</param>
        /// <param name="key">The key used for decoding.</param>
        /// <returns>The decoded string.</returns>
        private static string DecodeString(string encodedText, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = encodedText.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }

            return new string(characters);
        }

        public static readonly bool IsVerbose = false;
        public static readonly string ExportFolderName = DecodeString(")ðïã¶ûÄ", "¾M\nfk\u0018ô\u001F\\¥ô]");
        public static readonly string ImportFolderName = DecodeString("ßÖÊÛ×î£¬", "");
        public static readonly string TempFolderName = DecodeString("\u001C\u001D\u000Bç£þèÍÇ", "");
        public static readonly string ManifestFileName = DecodeString("", "0uHÁäq\u00A0fM7¶x:\u0001õL");
        public static readonly string PackageExtension = DecodeString("úôÊÀÁ\u0097ª´¡»", "]u0\u0093¬ë\\\u0096Õc");
        public static readonly string ThoughtsFileName = DecodeString("jfmADFXY->\"v5\u0015\u0002\u001A", "\u0015\u0094èx");
        public static readonly string LinksFileName = DecodeString("\u0083\u0091kogoMGUD\u0010/?<4", "LÂ\u001BÍvà\u001Fäª\u001C");
        public static readonly string DeletedItemsFileName = DecodeString("\u0099\u0094gcwq|GY]T,%?0-K\u0006\0\u0015ï", "9z\u0099§îäùÔ\u000EåL");
        public static readonly string ModifiedItemsFileName = DecodeString("na{HFZEX68|3\u0013\u0008\0", "\u0082Æ¸\n}ºrâR½\u009C");
        public static readonly string AttachmentsFileName = DecodeString("9\0\u0004\n\u0018\u0019åù÷ïÅÉÚÆ\u0092©¹¾¶", "FMÚë");
        public static readonly string SettingsFileName = DecodeString("", "`\u0090É§D¤Èp\u0086\u001C·Ø\u000B");
        public static readonly string LogFileName = DecodeString("ôÿÀÏÂË\u0091¬¾»µ", "");
        public static readonly string LockFileName = DecodeString("", "");
        public static readonly string FileStatesFileName = DecodeString("\u001FéââñøÆÌØÖÖ²¤»µ\u0091Ç\u009A\u0084\u0091h", "|/Â\u000BE\u0088I¤");
        public static readonly string SyncPointsFileName = DecodeString(";\r\u000E\u001E\u001DééýáýÍÉÔË\u0091¬¾»µ", "Ñ±[~Cm0\u0094üëo\u0006\u000E");
        public static readonly Guid RootId = Guid.Parse(DecodeString("\u0002\tpw~elSGAHO¶\u00A0¤«\u0092\u0099\u009D\u0087\u008EõüþêÑØßÆÍ5<#*\u0011\u001B", ""));
        public static readonly Encoding FileNameEncoding = Encoding.GetEncoding(DecodeString("4<)[E", ""), new EncoderReplacementFallback(DecodeString("\u0003", "b\u0086Æ\u008Cj<Û")), new DecoderReplacementFallback(DecodeString("¼", "g*\nç")));
    }

    /// <summary>
    /// A wrapper dictionary to store the FileStates against the FileID
    /// </summary>
    [DataContract]
    public class FileStatesCollection
    {
        /// <summary>
        /// Gets or sets welrelio identifier.
        /// </summary>
        /// <value>Welrelio identifier.</value>
        [DataMember(Name = "BrainId", IsRequired = true)]
        public Guid BrainId { get; set; }
        
        /// <summary>
        /// Gets or sets the version of the data contract that the resident job context
        /// for this instance was created.
        /// </summary>
        /// <remarks>Created to upgrade any files for the resident job context, as needed.</remarks>
        /// <value>The data contract number.</value>
        [DataMember(Name = "ExchangeFormatVersion")]
        public int ExchangeFormatVersion { get; set; }

        /// <summary>
        /// Performs any upgrades that are needed to stay compatible with previous releases.
        /// </summary>
        /// <param name="residentJobPath">Fully-qualified path of the resident job context.</param>
        public void Upgrade(string residentJobPath)
        {
            if (ExchangeFormatVersion < 1)
            {
                EnsureFileExists(Path.Combine(residentJobPath, DataExchangeConstants.AttachmentsFileName));
                EnsureFileExists(Path.Combine(residentJobPath, DataExchangeConstants.ModifiedItemsFileName));
                EnsureFileExists(Path.Combine(residentJobPath, DataExchangeConstants.DeletedItemsFileName));
            }
            
            if (ExchangeFormatVersion < DataExchangeConstants.AttachmentFileStatesVersion)
            {
                EnsureFileExists(Path.Combine(residentJobPath, DataExchangeConstants.FileStatesFileName));
                EnsureFileExists(Path.Combine(residentJobPath, DataExchangeConstants.SyncPointsFileName));
            }
        }

        /// <summary>
        /// Creates the specified file if it does not exist.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private void EnsureFileExists(string filePath)
        {
            if (!File.Exists(filePath))
            {
                File.Create(filePath).Close();
            }
        }

        /// <summary>
        /// Gets or sets the dictionary of FileStates against the FileID
        /// </summary>
        [DataMember(Name = "AttachmentFileStates")]
        public Dictionary<Guid, WelreLio.UtilityClasses.Models.AttachmentFileState> AttachmentFileStates { get; set; } = new Dictionary<Guid, WelreLio.UtilityClasses.Models.AttachmentFileState>();
    }

    /// <summary>
    /// All the Sync Point ids between Common Sync Point id and the latest Sync Point id which will hold the entire range of changes.
    /// </summary>
    [DataContract]
    public class ExportWindow
    {
        /// <summary>
        /// Gets or sets welrelio identifier.
        /// </summary>
        /// <value>Welrelio identifier.</value>
        [DataMember(Name = "BrainId")]
        public Guid BrainId { get; set; }

        /// <summary>
        /// Gets or sets the common sync point id.
        /// </summary>
        /// <value>The common sync point id.</value>
        [DataMember(Name = "CommonSyncPointId")]
        public Guid? CommonSyncPointId { get; set; }

        /// <summary>
        /// Gets or sets the window close date time.
        /// </summary>
        /// <value>The window close date time.</value>
        [DataMember(Name = "WindowCloseDateTime")]
        public DateTime WindowCloseDateTime { get; set; }

        /// <summary>
        /// Gets or sets the window open date time.
        /// </summary>
        /// <value>The window open date time.</value>
        [DataMember(Name = "WindowOpenDateTime")]
        public DateTime WindowOpenDateTime { get; set; }
        
        /// <summary>
        /// Gets or sets the new sync point date time.
        /// </summary>
        /// <value>The new sync point date time.</value>
        [DataMember(Name = "NewSyncPointDateTime")]
        public DateTime NewSyncPointDateTime { get; set; }

        /// <summary>
        /// Gets the common sync point ids.
        /// </summary>
        /// <value>The common sync point ids.</value>
        public IEnumerable<Guid> CommonSyncPointIds
        {
            get
            {
                if (CommonSyncPointId.HasValue)
                {
                    yield return CommonSyncPointId.Value;
                }

                foreach (Guid syncPointId in AdditionalCommonSyncPointIds)
                {
                    yield return syncPointId;
                }
            }
        }

        /// <summary>
        /// Gets or sets the additional common sync point ids.
        /// </summary>
        /// <value>The additional common sync point ids.</value>
        /// <remarks>
        /// When conflicts occurs between Common Sync Points that are on two different branches, that means that either by order of local or remote instance
        /// of exporting we should export the next best Common Sync Point that was created after. There will be one Common Sync Point per branch.
        /// </remarks>
        [DataMember(Name = "AdditionalCommonSyncPointIds")]
        public List<Guid> AdditionalCommonSyncPointIds { get; set; } = new List<Guid>();
    }

    /// <summary>
    /// The cached starting state for <see cref="ResidentJobState"/>.
    /// </summary>
    internal sealed class CachedExportState
    {
        /// <summary>
        /// Gets the identifier of the cached state.
        /// </summary>
        /// <value>The identifier of the cached state.</value>
        public Guid StateId
        {
            get;
        }

        /// <summary>
        /// Gets the close UTC date/time of the export window.
        /// </summary>
        /// <value>The close UTC date/time of the export window.</value>
        public DateTime ExportWindowClose
        {
            get;
        }

        /// <summary>
        /// Gets the open UTC date/time of the export window.
        /// </summary>
        /// <value>The open UTC date/time of the export window.</value>
        public DateTime? ExportWindowOpen
        {
            get;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CachedExportState" /> class.
        /// </summary>
        /// <param name="stateId">The identifier of the cached state.</param>
        /// <param name="exportWindowClose">The close UTC date/time of the export window.</param>
        /// <param name="exportWindowOpen">The open UTC date/time of the export window.</param>
        public CachedExportState(Guid stateId, DateTime exportWindowClose, DateTime? exportWindowOpen)
        {
            StateId = stateId;
            ExportWindowClose = exportWindowClose;
            ExportWindowOpen = exportWindowOpen;
        }
    }

    /// <summary>
    /// Stores the working state of a resident job when it is used as the source for an export packager.
    /// </summary>
    public class ResidentJobState : IDataExchangeLoggable
    {
        /// <summary>
        /// Gets the unique identifier for the source branch.
        /// </summary>
        /// <value>The source branch identifier.</value>
        public Guid SourceId
        {
            get;
        }

        /// <summary>
        /// Gets the unique identifier for the source Brain id.
        /// </summary>
        /// <value>The source Brain id.</value>
        public Guid SourceBrainId
        {
            get
            {
                return SourceBranch.BrainId;
            }
        }

        /// <summary>
        /// Gets the frozen source branch state for when the resident job was created.
        /// </summary>
        /// <value>The source branch.</value>
        public BranchState SourceBranch
        {
            get;
        }
        
        /// <summary>
        /// Gets the sync job's export window state for when the resident job was created.
        /// </summary>
        /// <value>The sync job export window state.</value>
        public ExportWindow ExportWindowState
        {
            get;
        }

        /// <summary>
        /// Gets the sync job's source file identifiers.
        /// </summary>
        /// <value>The source file identifiers.</value>
        public List<Guid> SourceFileIds
        {
            get;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ResidentJobState"/> class.
        /// </summary>
        /// <param name="sourceId">The unique  id for the source of the export.</param>
        /// <param name="sourceBranch">The frozen branch state for the export.</param>
        /// <param name="exportWindow">The export window state for the resident job.</param>
        /// <param name="sourceFileIds">The source file IDs.</param>
        private ResidentJobState(Guid sourceId, BranchState sourceBranch, ExportWindow exportWindow, List<Guid> sourceFileIds)
        {
            SourceId = sourceId;
            SourceBranch = sourceBranch;
            ExportWindowState = exportWindow;
            SourceFileIds = sourceFileIds;
        }
        
        /// <summary>
        /// Creates the initial state of a resident job.
        /// </summary>
        /// <param name="sourceBranch">The job's source branch state provider.</param>
        /// <returns>ResidentJobState.</returns>
        public static ResidentJobState CreateInitial(BranchState sourceBranch)
        {
            ExportWindow exportWindow = new ExportWindow()
            {
                BrainId = sourceBranch.BrainId,
                WindowOpenDateTime = DateTime.MinValue,
                WindowCloseDateTime = DateTime.MaxValue
            };
            
            return new ResidentJobState(WelreLio.Platform.GuidGenerator.NewGuid(), sourceBranch, exportWindow, new List<Guid>());
        }
        
        /// <summary>
        /// Builds the resident job state for the next export session.
        /// </summary>
        /// <param name="syncJob">The sync job providing export state.</param>
        /// <param name="sourceFileIds">Updated source file identifiers from the latest synchronization.</param>
        /// <returns>ResidentJobState.</returns>
        public static ResidentJobState CreateNext(ISyncJob syncJob, List<Guid> sourceFileIds)
        {
            return new ResidentJobState(syncJob.SourceId, syncJob.SourceBranch, syncJob.ExportWindow, sourceFileIds);
        }
    }

    /// <summary>
    /// Used for logging various Export actions to the UI
    /// </summary>
    public class ExportLogEntry
    {
        /// <summary>
        /// Gets or sets the size of the attachment.
        /// </summary>
        /// <value>The size of the attachment.</value>
        public long AttachmentSize { get; internal set; }

        /// <summary>
        /// Gets or sets the packaged attachment count.
        /// </summary>
        /// <value>The packaged attachment count.</value>
        public long PackagedAttachmentCount { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is attachment is missing.
        /// </summary>
        /// <value><c>true</c> if this instance is attachment is missing; otherwise, <c>false</c>.</value>
        public bool IsAttachmentMissing { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is attachment file moved.
        /// </summary>
        /// <value><c>true</c> if this instance is attachment file moved; otherwise, <c>false</c>.</value>
        public bool IsAttachmentFileMoved { get; internal set; }
    }
}
