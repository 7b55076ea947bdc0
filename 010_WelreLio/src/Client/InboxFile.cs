/*
 * Lists the files found directly in an inbox folder and turns each into an InboxFile record with a
 * name, a path and a kind. Files ending in .url are read as a title plus an address, other files
 * are kept as plain files, and .brz files are left out of the listing. The directory listing is
 * cached in static fields shared by every caller and is rebuilt only when the folder's last write
 * time changes. GetOldMobileInboxFilesStatic therefore re-reads the contents of .url files on
 * every call, but enumerates the folder only after a change.
 */
using System;
using System.Collections.Generic;
using System.IO;

using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public class InboxFile
    {
        public string Path { get; set; }
        public string Name { get; set; }
        public string FileLocationInInbox { get; set; }
        public Types Type { get; set; }
        /// <summary>
        /// Holds the folder write time seen at the previous enumeration and starts at
        /// default(DateTime).
        /// </summary>
        private static DateTime lastInboxWrite;
        /// <summary>
        /// Holds file names, not full paths, from the last enumeration. GetInboxFsFiles returns
        /// this same list instance, not a copy.
        /// </summary>
        private static readonly List<string> inboxFsFiles = new List<string>();

        public static InboxFile Create( string name, string path, Types type, string fileLocationInInbox = null )
        {
            return new InboxFile {
                Name = name, Path = path, Type = type, FileLocationInInbox = fileLocationInInbox
            };
        }

        public bool IsValid()
        {
            return ( Type != Types.Unsupported );
        }

        public bool IsFile()
        {
            return ( Type == Types.File );
        }

        public bool IsUrl()
        {
            return ( Type == Types.Url );
        }

        public bool IsBrainZip()
        {
            return ( Type == Types.BrainZip );
        }


        public static List<InboxFile> GetOldMobileInboxFilesStatic( string inboxRootPath )
        {
            List<InboxFile> inboxFiles = new List<InboxFile>();
            foreach ( string fileName in GetInboxFsFiles( inboxRootPath ) )
            {
                string filePath = System.IO.Path.Combine( inboxRootPath, fileName );
                InboxFile iBoxFile;
                // The suffix check is case-sensitive, so a name ending in .URL is treated as a
                // plain file.
                if ( filePath.EndsWith( ".url" ) )
                {
                    // A .url file holds the title on its first line and the address on its second;
                    // a file with fewer than two lines is listed as unsupported.
                    string[] lines = File.ReadAllLines( filePath );
                    if ( lines.Length < 2 )
                    {
                        iBoxFile = Create( System.IO.Path.GetFileName( filePath ), filePath, Types.Unsupported, filePath );
                    }
                    else
                    {
                        Console.WriteLine( "something " + lines[0] );
                        // An empty title falls back to the address, so a file whose first line is
                        // empty and whose second line is an address is named by that address.
                        if ( string.IsNullOrEmpty( lines[0] ) ) lines[0] = lines[1];
                        iBoxFile = Create( lines[0], lines[1], Types.Url, filePath );
                    }
                }
                else
                {                
                    iBoxFile = Create( System.IO.Path.GetFileName( filePath ), filePath, Types.File, filePath );
                }

                inboxFiles.Add( iBoxFile );
            }

            return inboxFiles;
        }

        private static List<string> GetInboxFsFiles( string inboxRootPath )
        {
            
            if ( !Directory.Exists( inboxRootPath ) )
            {
                // A missing folder clears the cache and yields an empty listing.
                inboxFsFiles.Clear();
                return inboxFsFiles;
            }
            DateTime lastInboxWriteAux = Directory.GetLastWriteTime( inboxRootPath );
            // When the write time is unchanged, the cached names are returned without touching the
            // disk again.
            if ( lastInboxWrite == lastInboxWriteAux )
            {
                return inboxFsFiles;
            }
            lastInboxWrite = lastInboxWriteAux;
            inboxFsFiles.Clear();
            foreach ( string file in Directory.EnumerateFiles( inboxRootPath ) )
            {
                // Names ending in .brz are skipped, so they never appear as inbox files.
                if ( !file.EndsWith( ".brz" ) ) 
                    inboxFsFiles.Add( System.IO.Path.GetFileName( file ) );
            }
            return inboxFsFiles;
        }

        public enum Types
        {
            Unsupported,
            Url,
            File,
            BrainZip
        }

    }
}
