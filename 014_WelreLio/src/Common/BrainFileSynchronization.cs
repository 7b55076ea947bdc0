/*
 * Serializable record of one brain's synchronization state: the brain Id, the exchange format
 * version, and per-attachment file states keyed by attachment Id. ApplyTo reads the version and
 * creates, as empty files, the brain's data files that older formats may lack. It never overwrites
 * or changes files that already exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using WelreLio.Backup.FileManagement;
using WelreLio.Common;


namespace WelreLio.Common
{
    [DataContract]
    public class BrainFileSynchronization
    {
        [DataMember(Name = "BrainId", IsRequired = true)]
        public Guid BrainId { get; set; }


        [DataMember(Name = "ExchangeFormatVersion")]
        public int ExchangeFormatVersion { get; set; }


        [DataMember(Name = "AttachmentFileStates")]
        public Dictionary<Guid, AttachmentFileState> AttachmentFileStates { get; set; } = new Dictionary<Guid, AttachmentFileState>();


        public void ApplyTo(string brainFolder)
        {
            // A version of 0, the default for an unset int, passes this check and the one below,
            // so all five files are ensured.
            if (ExchangeFormatVersion < 1)
            {
                EnsureAllMainDataFilesExist(Path.Combine(brainFolder, WelreLioParameters.BrainDataFileName));
                EnsureAllMainDataFilesExist(Path.Combine(brainFolder, WelreLioParameters.AttachmentDataArchiveFileName));
                EnsureAllMainDataFilesExist(Path.Combine(brainFolder, WelreLioParameters.BrainArchiveFileName));
            }


            // Versions 1 through 4 only need the two payload files. Version 5 and above creates
            // nothing.
            if (ExchangeFormatVersion < 5)
            {
                EnsureAllMainDataFilesExist(Path.Combine(brainFolder, WelreLioParameters.BrainPayloadFileName));
                EnsureAllMainDataFilesExist(Path.Combine(brainFolder, WelreLioParameters.AttachmentPayloadFileName));
            }
        }


        private void EnsureAllMainDataFilesExist(string file)
        {
            if (!File.Exists(file))
            {
                // File.Create returns an open stream. Closing it at once leaves a zero-length file
                // and releases the handle so later code can open the file.
                File.Create(file).Close();
            }
        }
    }
}
