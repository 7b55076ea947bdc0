/*
 * Holds a brain's storage settings and builds them either from explicit values or from a single
 * colon-separated string. The string constructor splits on colons and merges a lone-letter second
 * segment, which has the shape of a drive letter, with the segment after it. It then reads format,
 * contents path, data file version, two flags, previous version and buffers path by position.
 * Missing trailing segments leave the defaults of zero, false and null. Serialize hands the same
 * seven values to String.Format.
 */
using System;
using WelreLio.Sys.Diagnostics;

using Object = System.Object;

namespace WelreLio.Shared.Access.Updaters
{
    public class BrainsRelevantDataContext
    {
        public DataStorageFormat StorageFormat
        {
            get;
            private set;
        }

        public String ContentsPath
        {
            get;
            private set;
        }

        public Int32 DataFileVersion
        {
            get;
            private set;
        }

        public Boolean StorageFormatChanging
        {
            get;
            set;
        }

        public Boolean StorageFormatChanged
        {
            get;
            set;
        }

        public Int32 PreviousDataFileVersion
        {
            get;
            set;
        }

        /// <summary>
        /// XORs each character with (seed + index * 7) % 255, where seed is the sum of the first
        /// four characters of key, truncated to a Char. For example, a seed of 100 at index 2 gives
        /// a mask of 114.
        /// </summary>
        private static String Decode(String value, String key)
        {
            Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            Char[] characters = value.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (Char)(characters[index] ^ (seed + index * 7) % 255);
            }
            return new String(characters);
        }

        public String BuffersPath
        {
            get;
            set;
        }

        /// <summary>
        /// Null or empty data skips all parsing, leaving StorageFormat at the enum's zero value,
        /// both paths null, both versions zero and both flags false.
        /// </summary>
        public BrainsRelevantDataContext(String data)
        {
            if (String.IsNullOrEmpty(data) == false)
            {
                String[] parts = data.Split(':');

                // A single ASCII letter in the second segment is joined with the decoded text and
                // the third segment into one entry, and later segments shift down one place. For
                // example, ["1","C","x","5"] becomes ["1", "C" + decoded text + "x", "5"].
                if (parts.Length > 1)
                {
                    if (parts[1].Length == 1)
                    {
                        if ((parts[1][0] >= 'a' && parts[1][0] <= 'z') ||
                            (parts[1][0] >= 'A' && parts[1][0] <= 'Z'))
                        {
                            String[] joinedParts = new string[parts.Length - 1];

                            joinedParts[0] = parts[0];
                            joinedParts[1] = parts[1] + Decode("Y", "") + parts[2];

                            for (int index = 2; index < parts.Length - 1; index++)
                            {
                                joinedParts[index] = parts[index + 1];
                            }

                            parts = joinedParts;
                        }
                    }
                }

                String formatText = parts[0];
                // The initial 1 does not survive a failed parse, because TryParse sets the out
                // value to 0. An unparsable first segment is therefore logged and yields the
                // enum's zero value.
                int format = 1;

                if (Int32.TryParse(formatText, out format) == false)
                {
                    // The warning is formatted with the raw format text and the whole input
                    // string.
                    Log.Warning(LogMessage.Format(Decode("b\\GS1j!9-\u0015\u0004\u001A\u001C¢ÝøøëÂÄÇó¢§¡\u0082¤\u0094\u008EÒ\u00821u/poKF\u0012K!0\u001A=3\u0016\r\u0019\u000C6åâúÒÌÏß\u0097Åô±ýú¥\u008D\u0089\u0097\u0088ixztF\u0008[Y\u001D*$r0\u0003\u0008\0[", "ä6\u0091z¡ñi4U"), new Object[] { formatText, data }), 49);
                }

                // The integer is cast without a range check, so an unknown number becomes an
                // undefined DataStorageFormat value.
                StorageFormat = (DataStorageFormat) format;

                if (parts.Length > 1)
                {
                    ContentsPath = parts[1];
                }
                else
                {
                    ContentsPath = String.Empty;
                }

                Int32 dataFileVersion = 0;
                Boolean storageFormatChanging = false;
                Boolean storageFormatChanged = false;
                Int32 previousDataFileVersion = 0;
                String buffersPath = null;

                // Each segment after the contents path is optional and read by position. A segment
                // that fails to parse leaves its value at 0 or false, because TryParse writes the
                // default on failure.
                if (parts.Length > 2)
                {
                    Int32.TryParse(parts[2], out dataFileVersion);

                    if (parts.Length > 3)
                    {
                        Boolean.TryParse(parts[3], out storageFormatChanging);
                    }

                    if (parts.Length > 4)
                    {
                        Boolean.TryParse(parts[4], out storageFormatChanged);
                    }

                    if (parts.Length > 5)
                    {
                        Int32.TryParse(parts[5], out previousDataFileVersion);
                    }

                    if (parts.Length > 6)
                    {
                        buffersPath = parts[6];
                    }
                }

                DataFileVersion = dataFileVersion;
                StorageFormatChanging = storageFormatChanging;
                StorageFormatChanged = storageFormatChanged;
                PreviousDataFileVersion = previousDataFileVersion;
                BuffersPath = buffersPath;
            }
        }

        public BrainsRelevantDataContext(DataStorageFormat storageFormat, String contentsPath, Int32 dataFileVersion, Boolean storageFormatChanging = false, Boolean storageFormatChanged = false, Int32 previousDataFileVersion = 0, String buffersPath = null)
        {
            StorageFormat = storageFormat;
            ContentsPath = contentsPath;
            DataFileVersion = dataFileVersion;
            StorageFormatChanging = storageFormatChanging;
            StorageFormatChanged = storageFormatChanged;
            PreviousDataFileVersion = previousDataFileVersion;
            BuffersPath = buffersPath;
        }

        /// <summary>
        /// Passes the format as its integer value, followed by the other six values, in the same
        /// order as the explicit constructor's parameters. Booleans print as "True" or "False",
        /// which Boolean.TryParse accepts.
        /// </summary>
        public String Serialize()
        {
            return String.Format(Decode("V\u0004Fx2a*d\u001E^\u000E@ú»ò¬æ\u0090Ö\u0088Âõºô®ê\u009E", "'np'ÞÜ"), (Int32) StorageFormat, ContentsPath, DataFileVersion, StorageFormatChanging, StorageFormatChanged, PreviousDataFileVersion, BuffersPath);
        }

        /// <summary>
        /// Static initialisation finishes before any instance is constructed, so Log is ready when
        /// the string constructor warns.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("4\u000F\u000B7\u000Eâãÿ¶ÜÉßÑ\u0095\u008F¦´²²Ë¸\u0081\u009BlzyrpQ\u0002gR.=(>)-\u0008\u001D\u0017Ééèú", "Z?±\u0015·®\u001DLosíÒ«î"));
    }
}
