/*
 * Describes one brain's exchange folder as a data contract with a required id, the exchange format
 * version and per-attachment file states keyed by Guid. EnsureFiles uses the stored version to
 * create, in a given folder, any empty data files that folders of older versions lack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using WelreLio.Synchronization.Model;

namespace WelreLio.Synchronization.DataExchange
{
   [DataContract]
   public class BrainExchangeInfo
   {
      [DataMember(Name = "BrainId", IsRequired = true)]
      public Guid BrainId { get; set; }

      [DataMember(Name = "ExchangeFormatVersion")]
      public int ExchangeFormatVersion { get; set; }

      [DataMember(Name = "AttachmentFileStates")]
      public Dictionary<Guid, AttachmentFileState> AttachmentFileStates { get; set; } = new Dictionary<Guid, AttachmentFileState>();

      public void EnsureFiles(string folderPath)
      {
         // Version 0 is the int default when the member is absent, and it runs both blocks.
         // Version 3 gets only the two files below, and version 5 or higher gets none.
         if (ExchangeFormatVersion < 1)
         {
            CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.ObjectsFileName));
            CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.LinksFileName));
            CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.AttachmentsFileName));
         }

         if (ExchangeFormatVersion < 5)
         {
            CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.SyncPointsFileName));
            CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.AttachmentStatesFileName));
         }
      }

      private void CreateFileIfMissing(string filePath)
      {
         if (!File.Exists(filePath))
         {
            // The Exists check keeps File.Create from truncating a file that already holds data.
            // Close releases the handle, so the new empty file is not left open.
            File.Create(filePath).Close();
         }
      }
   }
}
