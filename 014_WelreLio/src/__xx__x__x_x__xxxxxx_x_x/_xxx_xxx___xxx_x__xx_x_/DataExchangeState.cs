/*
 * Holds serializable per-brain state. Its EnsureFiles method creates any exchange files that a
 * state with an older format version may lack. New files are created empty, and files that already
 * exist are left untouched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_
{
    [DataContract]
    public class DataExchangeState
    {
        [DataMember(Name = "BrainId", IsRequired = true)]
        public Guid BrainId { get; set; }

        [DataMember(Name = "ExchangeFormatVersion")]
        public int ExchangeFormatVersion { get; set; }

        /// <summary>
        /// DataContractSerializer does not run property initializers, so after deserialization
        /// without this member the dictionary is null.
        /// </summary>
        [DataMember(Name = "AttachmentFileStates")]
        public Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState> AttachmentFileStates { get; set; } = new Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState>();

        public void EnsureFiles(string folderPath)
        {
            // The checks add up: version 0 gets all five files, versions 1 to 4 get only the last
            // two, and version 5 and above get none.
            if (ExchangeFormatVersion < 1)
            {
                CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.FileName1));
                CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.FileName2));
                CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.FileName3));
            }

            if (ExchangeFormatVersion < 5)
            {
                CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.FileName4));
                CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.FileName5));
            }
        }

        private void CreateFileIfMissing(string filePath)
        {
            if (!File.Exists(filePath))
            {
                // Close releases the handle that File.Create opens. The folder must already exist,
                // or File.Create throws DirectoryNotFoundException.
                File.Create(filePath).Close();
            }
        }
    }
}
