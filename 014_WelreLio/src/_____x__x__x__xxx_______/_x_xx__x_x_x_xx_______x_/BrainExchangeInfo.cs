using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    [DataContract]
    public class BrainExchangeInfo
    {
        [DataMember(Name = "BrainId", IsRequired = true)]
        public Guid BrainId { get; set; }

        /// <summary>
        /// Format version for the exchange files.
        /// </summary>
        [DataMember(Name = "ExchangeFormatVersion")]
        public int ExchangeFormatVersion { get; set; }

        public void __xxxxx__xx_____xx_x____(string folderPath)
        {
            // Create files missing from older exchange formats.
#pragma warning disable CA1303  // Do not pass literals as localized parameters
            if (ExchangeFormatVersion < 1)
            {
                CreateFileIfMissing(Path.Combine(folderPath, ____xx_xxx____x__xxxxx__.__xxx___xx_xxxxxx__x___x));
                CreateFileIfMissing(Path.Combine(folderPath, ____xx_xxx____x__xxxxx__._x__x____x__x_xxxx___xx));
                CreateFileIfMissing(Path.Combine(folderPath, ____xx_xxx____x__xxxxx__._xxxx__x_xx__xx_xx____x_));
            }

            if (ExchangeFormatVersion < 5)
            {
                CreateFileIfMissing(Path.Combine(folderPath, ____xx_xxx____x__xxxxx__._x_x_xxx_x__xxx_xxx_x_xx));
                CreateFileIfMissing(Path.Combine(folderPath, ____xx_xxx____x__xxxxx__.__xxxx__x_x_x_xxx_______));
            }
#pragma warning restore CA1303  // Do not pass literals as localized parameters
        }

        private void CreateFileIfMissing(string filePath)
        {
            if (!File.Exists(filePath))
            {
                File.Create(filePath).Close();
            }
        }

        /// <summary>
        /// Per-attachment states, keyed by the attachment's Id.
        /// </summary>
        [DataMember(Name = "AttachmentFileStates")]
        public Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState> AttachmentFileStates { get; set; } = new Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState>();
    }
}
