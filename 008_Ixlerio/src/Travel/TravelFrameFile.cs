using Ixlerio.Storage;

namespace Ixlerio.Travel
{
    /// <summary>
    /// File of travel frames
    /// </summary>
    public class TravelFrameFile
    {
        /// <summary>
        /// Database controller
        /// </summary>
        public readonly StorageController Database;

        /// <summary>
        /// Reference back to account level controller
        /// </summary>
        public readonly StorageController Account;

        /// <summary>
        /// Compressor
        /// </summary>
        public readonly object Compressor;
        /// <summary>
        /// File name
        /// </summary>
        public readonly string FileName;

        /// <summary>
        /// Arguments are stored as given, with no null or empty checks, so callers must supply
        /// valid controllers and a file name. The fields are readonly and set only here.
        /// </summary>
        public TravelFrameFile
        (
            StorageController database,
            StorageController account,
            string fileName,
            object compressor
        )
        {
            // Database and Account are separate parameters of the same type, so swapping them at a
            // call site still compiles.
            Database = database;
            Account = account;
            FileName = fileName;
            Compressor = compressor;
        }
    }

}
