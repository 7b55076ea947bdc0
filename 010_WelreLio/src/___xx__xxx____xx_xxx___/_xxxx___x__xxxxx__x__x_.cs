/*
 * Keeps a thought's stored attachment records in step with the files and folders in its attachment
 * directory on disk. Callers queue a thought, its source type and its brain through the public
 * enqueue method, and ProcessQueued, the handler given to the queue, runs VerifyDirectory for each
 * item. VerifyDirectory walks the directory breadth-first and loads the stored records. It sorts
 * them into missing, changed and new lists, then applies those through the attachment manager,
 * client logic and user interface inside one context. A missing record is deleted only if its path
 * was first registered through the internal path method, or if it is a folder made within the last
 * minute; that shared set is guarded by syncRoot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x__x__xxx__xxxx_____xxx;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio.garvabex;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio.garvabex.__x___xx____xx__x_xxx_xx;
using WelreLio.garvabex.__xxxxxxx____x_xx_x_;

namespace WelreLio.___xx__xxx____xx_xxx___
{
    /// <summary>
    /// The deleted-path set and the reported-thought set last as long as the instance and are
    /// shared by every queued item, so a message or a registered deletion from one verification
    /// affects later ones.
    /// </summary>
    public sealed class _xxxx___x__xxxxx__x__x_ : IAttachmentSourceDirectoryVerifier
    {
        private readonly IBrainDataConnectionManager connectionManager;
        private readonly IBrainFilePathResolverFactory pathResolverFactory;
        private readonly IGraphicsManager graphicsManager;
        private readonly IClientLogic clientLogic;
        private readonly _x_x__xx_xxx_____xx_ contextProvider;
        private readonly __x_x_xx___x_x_xxx___xx_ userInterface;
        private readonly _xxx_x__xx__xxx_xx____x attachmentManager;
        /// <summary>
        /// Each queued item carries the thought id, the source type to give new records, and the
        /// brain whose directory and database are checked.
        /// </summary>
        private readonly _xx_x____xxx_xx_x___x<Tuple<Guid, ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__, __xx_xx___xx__x_xxx____x>> pendingQueue;
        /// <summary>
        /// The logger name comes from Unscramble, like every literal string this class passes to
        /// logging or to the text lookups.
        /// </summary>
        private static readonly ILogger Log = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x.GetLogger( Unscramble( "\u00A0\u0093fHcyvH\u0003wW+,>#p$\u0018\u0007\u001BâàâóóÐøÝÌ²¤«\u0091µ\u0091\u008F\u0092\u008CouwCyQCWQZ4", "\u001Eó@¢&\u0099X~s" ) );
        /// <summary>
        /// Lock object shared by the path-registration method and the deletion step of
        /// VerifyDirectory, so registrations cannot change deletedPaths while missing records are
        /// checked against it.
        /// </summary>
        private object syncRoot = new object();
        /// <summary>
        /// Normalized, lower-cased paths registered for deletion; each one is removed again when a
        /// missing record with that path is queued for deletion, so each registration is used at
        /// most once.
        /// </summary>
        private HashSet<string> deletedPaths = new HashSet<string>();
        /// <summary>
        /// Thought ids that have already been shown the too-long-path message, so that message
        /// appears at most once per thought for the life of this instance.
        /// </summary>
        private HashSet<Guid> reportedThoughts = new HashSet<Guid>();

        public _xxxx___x__xxxxx__x__x_( IBrainDataConnectionManager connectionManager, IBrainFilePathResolverFactory pathResolverFactory, _x_x__xx_xxx_____xx_ contextProvider, _xxx_x__xx__xxx_xx____x attachmentManager, IClientLogic clientLogic, __x_x_xx___x_x_xxx___xx_ userInterface, IGraphicsManager graphicsManager )
        {
            this.connectionManager = connectionManager;
            this.pathResolverFactory = pathResolverFactory;
            this.contextProvider = contextProvider;
            this.attachmentManager = attachmentManager;
            this.clientLogic = clientLogic;
            this.userInterface = userInterface;
            this.graphicsManager = graphicsManager;
            // The queue is given ProcessQueued, whose parameter has the same tuple type as the
            // queued items.
            this.pendingQueue = new _xx_x____xxx_xx_x___x<Tuple<Guid, ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__, __xx_xx___xx__x_xxx____x>>( 1000, ProcessQueued, false );
        }

        public void _xx_xx_xxxx_x_x__xx_xx( Guid thoughtId, ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__ sourceType, __xx_xx___xx__x_xxx____x brain )
        {
            // The key joins the brain's identifier text with the thought id, so a repeated request
            // for the same thought in the same brain produces the same key.
            String key = brain.___xx_x___xx__xxx_____.ToString() + thoughtId.ToString();
            this.pendingQueue.______x_x___xx_x_xxx_( key, new Tuple<Guid, ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__, __xx_xx___xx__x_xxx____x>( thoughtId, sourceType, brain ) );
        }

        /// <summary>
        /// Catches and logs every exception from VerifyDirectory and does not rethrow, so a failure
        /// on one thought does not reach the queue that called it.
        /// </summary>
        void ProcessQueued( Tuple<Guid, ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__, __xx_xx___xx__x_xxx____x> item )
        {
            try
            {
                this.VerifyDirectory( item );
            }
            catch( Exception exception )
            {
                Log._x_x__xxx_x___x_x______x( WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x( String.Concat( Unscramble( "z]/'=?3\u0003K\u0017\u0001ãâþáõÌÄ\u0091ÜÊ´¤º¼Â¼\u0080\u0093\u009FrhUoVHS_S \"')[H", "O\u0014ãë\u0002ÃÀbÇ«" ), $"{exception}" ) ) );
            }
        }

        /// <summary>
        /// Reversible XOR transform: applying it again with the same key returns the input. Only
        /// the first four key characters matter. For example, a key whose first four character
        /// codes are 1, 2, 3 and 4 gives seed 10, so characters 0, 1 and 2 are XORed with 10, 17
        /// and 24.
        /// </summary>
        static String Unscramble( String text, String key )
        {
            // The sum is computed as an int and cast to char, so it wraps at 16 bits.
            char seed = ( Char ) ( key[0] + key[1] + key[2] + key[3] );
            Char[] characters = text.ToCharArray();
            for( Int32 index = 0; index < characters.Length; index++ )
            {
                // The % binds tighter than ^, so the mask is (seed + index * 7) % 255. It always
                // lies from 0 to 254 and only changes the low eight bits of each character.
                characters[index] = ( Char ) ( characters[index] ^ ( seed + index * 7 ) % 255 );
            }
            return new String( characters );
        }

        void VerifyDirectory( Tuple<Guid, ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__, __xx_xx___xx__x_xxx____x> item )
        {
            Guid thoughtId = item.Item1;
            ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__ sourceType = item.Item2;
            __xx_xx___xx__x_xxx____x brain = item.Item3;
            // Each verification asks the factory for a resolver for this item's brain, and that
            // resolver maps the thought and its records to disk paths.
            ___xxxx_xx___x_xx__xxx resolver = this.pathResolverFactory._xxxx___xx__xx___x__x_x( brain );
            String root;
            try
            {
                // If the root path cannot be resolved, the item is dropped without touching
                // records or showing anything.
                root = resolver._x_______x_xxxx___x__x_x( thoughtId );
            }
            catch( Exception )
            {
                return;
            }
            // These lists collect what exists on disk; matching stored records are removed from
            // them later, so whatever remains at the end becomes a new record.
            List<String> files = new List<String>();
            List<String> folders = new List<String>();
            resolver.______x__xx____xxx_xx_x_( thoughtId ).ToLower();
            Queue<String> pending = new Queue<String>();
            // When the root is absent, nothing is queued, both lists stay empty, and every stored
            // file or folder record is later treated as missing.
            if( Directory.Exists( root ) )
            {
                pending.Enqueue( root );
            }
            while( pending.Count > 0 )
            {
                String directory = pending.Dequeue();
                // A directory whose path is more than 150 characters longer than the root ends the
                // whole verification. For example, a 40-character root and a 191-character
                // directory differ by 151. Nothing gathered so far is applied, and the user is
                // told once per thought.
                if( ( directory.Length - root.Length ) > 150 )
                {
                    if( folders.Contains( directory ) )
                    {
                        folders.Remove( directory );
                    }
                    if( !this.reportedThoughts.Contains( thoughtId ) )
                    {
                        String title = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "âÓÎ·ªµ¼Î¡\u008F\u009C\u0090aoFvaCJtH7+202\u0003\u0003\05ãäõÃñÊàÜÔ¦", "\u00821\u009E]" ), 0, false );
                        String messageKey = Unscramble( ">ðûÿå°ãÅßß\u0087§£²¸\u0096¥\u0093\u0094d{Jn~ANVt!?", "Ø[!&Ü\u0092 Û±\u001AÆ" );
                        String[] arguments = new String[]
                        {
                            150.ToString( Unscramble( "c\u0004", "Ü\u00039\u0014Üy7" ) )
                        };
                        this.userInterface.__x_xxxxx___xx__xxx__x__( title, _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( messageKey, arguments ) + Unscramble( "\u00FF", "AUw" ) + directory );
                        this.reportedThoughts.Add( thoughtId );
                    }
                    return;
                }
                // Files whose names start with '.', '~' or '$', or end with the fixed suffix from
                // Unscramble, are not collected, so they never get records and never match a
                // stored record.
                foreach( String file in Directory.EnumerateFiles( directory ) )
                {
                    String fileName = Path.GetFileName( file );
                    if( !String.IsNullOrEmpty( fileName ) && fileName[0] != '.' && fileName[0] != '~' && fileName[0] != '$' && !fileName.EndsWith( Unscramble( "(DsuM[U", ";ÆÀC>\u0083}9\u0002" ) ) )
                    {
                        files.Add( file );
                    }
                }
                // Subfolders whose names start with '.' are neither collected nor descended into,
                // so their whole subtree is ignored.
                foreach( String folder in Directory.EnumerateDirectories( directory ) )
                {
                    if( Path.GetFileName( folder )[0] != '.' )
                    {
                        folders.Add( folder );
                        pending.Enqueue( folder );
                    }
                }
            }
            // The database context is only used to load records; everything after this block works
            // on the loaded list.
            Double position = 0.0;
            IEnumerable<____x_______xxx_x_x__xxx> existingRecords;
            Boolean hasNoteRecord;
            using( BrainDatabaseContext recordManager = this.connectionManager.__x____xxx____xx__x___xx( brain ) )
            {
                List<____x_______xxx_x_x__xxx> records = recordManager._x_xxxxx_xxx_x_x_xxx__x_( thoughtId );
                if( records.Count > 0 )
                {
                    // The lowest position among all records of any type, including notes, is the
                    // base for new records.
                    position = records.Min( ( record ) =>
                    {
                        return record.Position;
                    } );
                }
                // Only file, folder and imported variants take part in matching; this deferred
                // filter runs later over the already loaded list.
                existingRecords = records.Where( ( record ) =>
                {
                    return record.Type == ___xx__xxx_x_x_x___xxxxx.File || record.Type == ___xx__xxx_x_x_x___xxxxx.Folder || record.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFile || record.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFolder;
                } );
                // Used later so that at most one note record is created from the special folder.
                hasNoteRecord = records.Any( ( record ) =>
                {
                    return record.Type == ___xx__xxx_x_x_x___xxxxx.Note;
                } );
            }
            // New records go one below the lowest existing position: a minimum of 3.0 gives 2.0,
            // and no records gives -1.0.
            --position;
            List<____x_______xxx_x_x__xxx> missingRecords = new List<____x_______xxx_x_x__xxx>();
            List<____x_______xxx_x_x__xxx> recordsToDelete = new List<____x_______xxx_x_x__xxx>();
            List<____x_______xxx_x_x__xxx> newRecords = new List<____x_______xxx_x_x__xxx>();
            List<____x_______xxx_x_x__xxx> changedRecords = new List<____x_______xxx_x_x__xxx>();
            foreach( ____x_______xxx_x_x__xxx record in existingRecords )
            {
                String recordPath = resolver.___x_x_x__xx___xxx_x_( record );
                // Paths on both sides are compared after Unicode normalization and lower-casing,
                // so case or composition differences alone do not make a record missing.
                String normalizedPath = resolver.___x_x_x__xx___xxx_x_( record ).Normalize().ToLower();
                if( record.Type == ___xx__xxx_x_x_x___xxxxx.File || record.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFile )
                {
                    // RemoveAll both tests for a match and takes the matched path out of the disk
                    // list, so a matched file is not also added as new.
                    if( files.RemoveAll( ( path ) => { return ( path.Normalize().ToLower() == normalizedPath ); } ) == 0 )
                    {
                        missingRecords.Add( record );
                        continue;
                    }
                    // Change detection runs only when this brain flag is set; otherwise a matched
                    // file record is never treated as changed.
                    if( brain.__x_xx_xx_________x____x )
                    {
                        DateTime? modified = record.FileModificationDateTime;
                        if( !modified.HasValue )
                        {
                            changedRecords.Add( record );
                            continue;
                        }
                        FileInfo fileInfo = new FileInfo( recordPath );
                        DateTime lastWrite = fileInfo.LastWriteTimeUtc;
                        modified = record.FileModificationDateTime;
                        TimeSpan? difference = modified.HasValue ? new TimeSpan?( lastWrite - modified.GetValueOrDefault() ) : null;
                        TimeSpan delta = difference.Value;
                        // Only a disk time more than one second later than the stored time counts.
                        // For example, stored 10:00:00 and disk 10:00:02 is changed, while a disk
                        // time earlier than the stored one is not. A length that differs from the
                        // stored length counts as well.
                        if( delta.TotalSeconds > 1.0 || fileInfo.Length != record.DataLength )
                        {
                            changedRecords.Add( record );
                        }
                    }
                }
                else if( record.Type == ___xx__xxx_x_x_x___xxxxx.Folder || record.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFolder )
                {
                    // Folders are matched by path only; they have no time or length check.
                    if( folders.RemoveAll( ( path ) => { return ( path.Normalize().ToLower() == normalizedPath ); } ) == 0 )
                    {
                        missingRecords.Add( record );
                    }
                }
            }
            foreach( String file in files )
            {
                // Unlike the directory check above, this only shows the message, once per thought,
                // and the file still gets a record.
                if( ( file.Length - root.Length ) > 150 && !this.reportedThoughts.Contains( thoughtId ) )
                {
                    String title = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "\u00045$-\u0004\u000B\u0016TÇéæúøÀÿÝø¤£\u008F¡¨\u0082\u0089\u0099\u0095eiz[}NOeWP\n\":<", "\u00982ï\u008E" ), 0, false );
                    String messageKey = Unscramble( "", "YÝ\u0096O\u0005" );
                    String[] arguments = new String[]
                    {
                        150.ToString( Unscramble( ")^", "Ì\u0085Y»H\u0012º{±" ) )
                    };
                    this.userInterface.__x_xxxxx___xx__xxx__x__( title, _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( messageKey, arguments ) + Unscramble( "R", "8!\u001E=\u0010" ) + file );
                    this.reportedThoughts.Add( thoughtId );
                }
                // The relative path starts after the root and one separator; when it equals the
                // file name, the file sits directly in the root.
                String relativePath = file.Substring( root.Length + 1 );
                FileInfo fileInfo = new FileInfo( file );
                String location = relativePath;
                ___xx__xxx_x_x_x___xxxxx recordType = ___xx__xxx_x_x_x___xxxxx.File;
                String name = fileInfo.Name;
                String safeName = WelreLio._x__x____xx___x__x_xx_x_._xxxx______x_xx___xx_xx._x____x__x_xxx_xx_xxxxxx( fileInfo.Name, false, true );
                // A file below a subfolder becomes an imported file, and on Windows its location
                // is stored with forward slashes.
                if( fileInfo.Name != relativePath )
                {
                    if( Path.DirectorySeparatorChar == '\\' )
                    {
                        location = location.Replace( '\\', '/' );
                    }
                    recordType = ___xx__xxx_x_x_x___xxxxx.ImportedFile;
                    // Inside the special folder, only the note file with the Markdown extension
                    // name is kept, and only while the thought has no note record. It becomes a
                    // note record located at that file name, and every other file there is
                    // skipped.
                    if( location.StartsWith( _xx__x_____x____xxx_x._x__x_xx__x_xx_xx_xxxxx_ + Unscramble( "=", "\u0080õ {É\u0008Ûóå0³" ), StringComparison.InvariantCultureIgnoreCase ) )
                    {
                        if( hasNoteRecord || !location.Equals( _xx__x_____x____xxx_x._x__x_xx__x_xx_xx_xxxxx_ + Unscramble( "\u0084", "\u000E\u00AD(Çy\u00A01\u0084då9" ) + _xx__x_____x____xxx_x._x_xx____x___xxxxxx_____( _xxxx___x_x_xxxxxxxx_xx.Markdown ), StringComparison.InvariantCultureIgnoreCase ) )
                        {
                            continue;
                        }
                        recordType = ___xx__xxx_x_x_x___xxxxx.Note;
                        location = _xx__x_____x____xxx_x._x_xx____x___xxxxxx_____( _xxxx___x_x_xxxxxxxx_xx.Markdown );
                    }
                }
                else if( safeName != fileInfo.Name )
                {
                    // At the top level the location equals the file name, so this replaces the
                    // whole location with the safe name.
                    String renamedPath = location.Replace( fileInfo.Name, safeName );
                    String sourcePath = Path.Combine( root, location );
                    String targetPath = Path.Combine( root, renamedPath );
                    Log._x_x__xxx_x___x_x______x( WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x( Unscramble( "", "%sh¦TK\nÀ;" ) + sourcePath + Unscramble( "ÁÍ\u0080\u0094#-", "õAs<" ) + targetPath + Unscramble( "½\u008F", "[&£uµÈaÞQ£o" ) ) );
                    try
                    {
                        File.Move( sourcePath, targetPath );
                        continue;
                    }
                    catch( IOException )
                    {
                        Log.__xxx__xx_x____xx__x_xx( WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x( Unscramble( "", "UÚ¬þ\u0018Äó" ) + sourcePath + Unscramble( "\u0017\u0017J*lt", "ï¡´é:`" ) + targetPath + Unscramble( "\u0004\u0004", "dÉI«÷.O" ) ) );
                        continue;
                    }
                    finally
                    {
                        this.userInterface.___xxxxx________x_x___x( ____xx_x_x___xx___xx_.__x___xxx_x_x______x___( _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "", "" ), new String[] { safeName } ), ____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__.Information, __xx_x_____xx_x__xx__x.Normal ) );
                    }
                }
                // New records take the disk length and the UTC last-write time, so a later change
                // check compares against these values.
                ____x_______xxx_x_x__xxx newRecord = new ____x_______xxx_x_x__xxx( brain.__x_xxxxx_____x_xxxx_xxx, thoughtId, sourceType, name, location, fileInfo.Length, fileInfo.LastWriteTimeUtc, recordType, position );
                if( recordType == ___xx__xxx_x_x_x___xxxxx.Note )
                {
                    newRecord.NoteType = _xxxx___x_x_xxxxxxxx_xx.Html;
                }
                newRecords.Add( newRecord );
            }
            foreach( String folder in folders )
            {
                String relativePath = folder.Substring( root.Length + 1 );
                // The special folder itself never gets a folder record, although files inside it
                // were handled above.
                if( !relativePath.Equals( _xx__x_____x____xxx_x._x__x_xx__x_xx_xx_xxxxx_, StringComparison.InvariantCultureIgnoreCase ) )
                {
                    DirectoryInfo folderInfo = new DirectoryInfo( folder );
                    String location = relativePath;
                    ___xx__xxx_x_x_x___xxxxx recordType;
                    // A folder directly in the root is a plain folder; a deeper one is an imported
                    // folder with forward slashes on Windows, matching the file handling.
                    if( folderInfo.Name == relativePath )
                    {
                        recordType = ___xx__xxx_x_x_x___xxxxx.Folder;
                    }
                    else
                    {
                        recordType = ___xx__xxx_x_x_x___xxxxx.ImportedFolder;
                        if( Path.DirectorySeparatorChar == '\\' )
                        {
                            location = location.Replace( '\\', '/' );
                        }
                    }
                    // Folder records carry zero length and no modification time.
                    newRecords.Add( new ____x_______xxx_x_x__xxx( brain.__x_xxxxx_____x_xxxx_xxx, thoughtId, sourceType, folderInfo.Name, location, 0L, null, recordType, position ) );
                }
            }
            // With an unknown source type, the type is taken from whichever of the two
            // attachment-manager checks succeeds first, Thought before Link.
            if( newRecords.Count > 0 && sourceType == ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.Unknown )
            {
                ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__ resolvedSourceType;
                if( this.attachmentManager.___x___xxx_x__x__xx_xxx( brain, thoughtId )._xx_x_xxxx__x_x_xxx_x__() )
                {
                    resolvedSourceType = ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.Thought;
                }
                else if( this.attachmentManager.___xx____xx___x___xxxxxx( brain, thoughtId )._xx_x_xxxx__x_x_xxx_x__() )
                {
                    resolvedSourceType = ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.Link;
                }
                else
                {
                    // When neither check succeeds, the attempt is logged with the thought id, the
                    // count and the first new record, and the method returns. Missing and changed
                    // records found in this pass are not applied either.
                    Log._x_x__xxx_x___x_x______x( WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x( Unscramble( "#\u0008\u001B\u0019\u0018£äþì¿ÊÂ×Ú¶¬ð¶þ\u0091\u0084\u009C\u008Fead7qW\u000C_S/#o!4\u0010\u0003R\u0010ä§õ¥á\u008D\u008AÐÌË§®¼¶\u0087\u0087\u0084\u0084ªiLp\u007F\u000Cj_BP1vs!P\u0015AV;íùáí\u0080ÆÚÁÝ\u00A0¢¼½±\u0092×Ô\u00800w1X?]\u001FI\u0015", "-\u001F;Øt¬fS" ), thoughtId, newRecords.Count, newRecords[0].Location, newRecords[0].Name ) );
                    return;
                }
                foreach( ____x_______xxx_x_x__xxx record in newRecords )
                {
                    record.SourceType = resolvedSourceType;
                }
            }
            lock( syncRoot )
            {
                // Records nested under a missing folder are dropped first, so only the outermost
                // missing folder can be deleted and its contents are not handled one by one.
                this.RemoveNestedRecords( resolver, missingRecords );
                foreach( ____x_______xxx_x_x__xxx record in missingRecords )
                {
                    String normalizedPath = resolver.___x_x_x__xx___xxx_x_( record ).Normalize().ToLower();
                    // A missing record is deleted when its path was registered, and the
                    // registration is consumed. Otherwise, a missing folder is deleted only if it
                    // was created less than a minute ago. Any other missing record stays in the
                    // database unchanged.
                    if( this.deletedPaths.Contains( normalizedPath ) )
                    {
                        this.deletedPaths.Remove( normalizedPath );
                        recordsToDelete.Add( record );
                    }
                    else if( record.Type == ___xx__xxx_x_x_x___xxxxx.Folder || record.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFolder )
                    {
                        TimeSpan age = DateTime.UtcNow - record.CreationDateTime;
                        if( age.TotalMinutes < 1.0 )
                        {
                            recordsToDelete.Add( record );
                        }
                    }
                }
            }
            // With nothing to delete, add or update, no context is opened and no message is shown.
            if( recordsToDelete.Count == 0 && newRecords.Count == 0 && changedRecords.Count == 0 )
            {
                return;
            }
            using( _xx__x_x__x___x_xx_x__xx context = this.contextProvider._xxxx_____x__xx_x_x__xx( brain ) )
            {
                foreach( ____x_______xxx_x_x__xxx record in recordsToDelete )
                {
                    // Only a successful delete notifies client logic with the brain's identifiers
                    // and the record id and shows the path to the user.
                    if( this.attachmentManager.___xx__xx____xx_x__xx_xx( context, record.Id, false )._xx_x_____x_x_xx__x__() )
                    {
                        this.clientLogic._xxx_x_xxxx_xx___xxx_x_( brain.___xx_x___xx__xxx_____, brain.__x_xxxxx_____x_xxxx_xxx, record.Id );
                        String recordPath = resolver.___x_x_x__xx___xxx_x_( record );
                        this.userInterface.__x_xxxxx___xx__xxx__x__( _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "", "b3\u009A\u001C" ), 0, false ), _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "ÔÅÔÝÔÛ¦ä\u0084¶¾\u0093\u0099\u009C\u0094qck}{`DX^\u0006,<2*\0", "¤B\u0089)5[rxÛ\u0017_" ), 1, new String[] { recordPath } ) );
                    }
                }
                // When this brain flag is false, new items are not added as records; files are
                // passed to MoveFileToDesktop instead and the Attachments view is refreshed once
                // afterwards.
                if( !brain.___xx_x_____x_____x___ && newRecords.Count > 0 )
                {
                    foreach( ____x_______xxx_x_x__xxx record in newRecords )
                    {
                        String recordPath = resolver.___x_x_x__xx___xxx_x_( record );
                        if( record.Type == ___xx__xxx_x_x_x___xxxxx.File || record.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFile )
                        {
                            this.MoveFileToDesktop( recordPath );
                        }
                        else if( record.Type == ___xx__xxx_x_x_x___xxxxx.Folder || record.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFolder )
                        {
                            this.MoveFolderToDesktop( recordPath );
                        }
                    }
                    this.userInterface.____xx_x_xx_x__x_x_xx_( ___x___x__x__x_xx_x_x_xx.Attachments );
                }
                else
                {
                    foreach( ____x_______xxx_x_x__xxx record in newRecords )
                    {
                        // Each new record is added on its own, so one failure does not stop the
                        // rest.
                        var result = this.attachmentManager._xxxxxxx___xxx_x__x( context, record, false, null, true, "" );
                        if( result._xx_x_____x_x_xx__x__() )
                        {
                            String recordPath = resolver.___x_x_x__xx___xxx_x_( record );
                            this.userInterface.__x_xxxxx___xx__xxx__x__( _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "", "" ), 0, false ), _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "q&9\"98\u0003C!\u0015ãüäÿñ×ÅÉß¥\u008E¦º¸§\u0083\u0093\u0097fm", "8õ}\u0090±¾ÑÎr\u0086" ), 1, new String[] { recordPath } ) );
                            if( record.Type == ___xx__xxx_x_x_x___xxxxx.File || record.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFile )
                            {
                                this.MoveFileToDesktop( recordPath );
                            }
                            else if( record.Type == ___xx__xxx_x_x_x___xxxxx.Folder || record.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFolder )
                            {
                                this.MoveFolderToDesktop( recordPath );
                            }
                        }
                        else if( result._xxxx__x_x___xx______xx_() )
                        {
                            String recordPath = resolver.___x_x_x__xx___xxx_x_( record );
                            if( record.Name.Length > 150 )
                            {
                                String[] choices = new String[]
                                {
                                    _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "", "Æ\u008A8T*èû\u0084tá;" ), 0, false ),
                                    _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "", "°\u000FCÐ\\ò" ), 0, false )
                                };
                                String title = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "mB]F]$/\u007F\u001E>\u000F\u0001\u0011\u001FÖæÑóúäØÇÛ¢\u00A0¢³³\u0090¥\u0093\u0094d\\`yQKEU", "hEO#ÃG¢ " ), 0, false );
                                String messageKey = Unscramble( "", "qFXI¼g²\u0006\u0090?v" );
                                String[] arguments = new String[]
                                {
                                    record.Name, 150.ToString( Unscramble( ")^", "" ) )
                                };
                                // Only the first choice renames anything; the second leaves the
                                // item on disk unchanged.
                                if( this.userInterface.__x_x______xxx_xxx_xx_x_( title, _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( messageKey, 1, arguments ), choices ) == choices[0] )
                                {
                                    String extension = Path.GetExtension( recordPath );
                                    String directory = Path.GetDirectoryName( recordPath );
                                    String shortName;
                                    if( extension != null && extension.Length > 0 )
                                    {
                                        // The extension is kept and the stem cut so the name is
                                        // exactly 150 characters. For example, a 160-character
                                        // name ending in ".pdf" keeps its first 146 characters
                                        // plus ".pdf".
                                        shortName = record.Name.Substring( 0, 150 - extension.Length ) + extension;
                                    }
                                    else
                                    {
                                        shortName = record.Name.Substring( 0, 150 );
                                    }
                                    String shortPath = Path.Combine( directory, shortName );
                                    // The shortened path may be a file or a directory, so both are
                                    // checked and only the one that exists is moved.
                                    if( File.Exists( recordPath ) )
                                    {
                                        File.Move( recordPath, shortPath );
                                    }
                                    else if( Directory.Exists( recordPath ) )
                                    {
                                        Directory.Move( recordPath, shortPath );
                                    }
                                }
                            }
                            else
                            {
                                Log.__xxx__xx_x____xx__x_xx( WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x( Unscramble( "1\u001Fìàöþ\u0081ÜÀ\u0096Ü°¿³º\u0088Ç", "Ú3\u0005dcs¾\u001B{" ) + recordPath + Unscramble( "£õÅÌª¾éú", "" ) + result.Errors[0] ) );
                                this.userInterface.__x_xxxxx___xx__xxx__x__( _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "", "iØ]ÆÄ\u0082T" ), 0, false ), _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "", "\t¢@s\u0016Ï¨È¿\u001B" ), 1, new String[] { record.Name, result.Errors[0] } ) );
                            }
                        }
                    }
                }
                foreach( ____x_______xxx_x_x__xxx record in changedRecords )
                {
                    String recordPath = resolver.___x_x_x__xx___xxx_x_( record );
                    FileInfo fileInfo = new FileInfo( recordPath );
                    // The update stores the current disk time and length, so the next verification
                    // finds no difference unless the file changes again.
                    if( this.attachmentManager.__x_xxxxx_xx_x__xx__xx_( context, record.Id, fileInfo.LastWriteTimeUtc, fileInfo.Length )._xx_x_____x_x_xx__x__() )
                    {
                        this.clientLogic._xxx_x_xxxx_xx___xxx_x_( brain.___xx_x___xx__xxx_____, brain.__x_xxxxx_____x_xxxx_xxx, record.Id );
                        String movedPath = null;
                        if( record.Type == ___xx__xxx_x_x_x___xxxxx.File || record.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFile )
                        {
                            movedPath = this.MoveFileToDesktop( recordPath );
                        }
                        else if( record.Type == ___xx__xxx_x_x_x___xxxxx.Folder || record.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFolder )
                        {
                            movedPath = this.MoveFolderToDesktop( recordPath );
                        }
                        // When a move returns a path, the record is pointed at that new location.
                        if( movedPath != null )
                        {
                            this.attachmentManager.___xx___xxx____x__xx___x( context, record.Id, movedPath );
                        }
                        this.userInterface.__x_xxxxx___xx__xxx__x__( _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "ÏìãäÿÂÉ\u009Dï¯©º¢µ\u008B\u0099\u009B\u0083dlI\u007FqAhZX. +", "\u00174»{ÞÉ\u0005éÓ×l" ), 0, false ), _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "\"\u0013\u000E÷êõü\u008EòÀÔÉ·¢¾ª¶\u009C\u0088\u0090½jft[wGCS^", "YÔ_á\r\u0002" ), 1, new String[] { recordPath } ) );
                    }
                    else
                    {
                        // When the update fails, a file or icon record whose lower-cased extension
                        // is in the attachment manager's extension set is passed to the graphics
                        // manager and the second helper with its path.
                        String extension = Path.GetExtension( recordPath ).ToLower();
                        if( _xxx_x__xx__xxx_xx____x.___x_____xx__xxxx__xxx__.Contains( extension ) )
                        {
                            if( record.Type == ___xx__xxx_x_x_x___xxxxx.File || record.Type == ___xx__xxx_x_x_x___xxxxx.Icon )
                            {
                                this.graphicsManager.__x____x_x__xxx___x____x.___x_x__x_xx_x__x__x_xx_( recordPath );
                                Ixlerio._x_x_xxxx______xx___x__x._xx_xx_x__xxx_x__xx._x_xx_xx_x_xxx____x__._x_____xx_x_____xxxx____( recordPath, null );
                            }
                        }
                    }
                }
                // Runs once, after all deletions, additions and updates in this context.
                context._x_x_xxxxxx____x____x__();
            }
        }

        /// <summary>
        /// Takes out of the list every record whose path lies under a folder record in the same
        /// list, so removing a folder does not also remove its contents separately.
        /// </summary>
        void RemoveNestedRecords( ___xxxx_xx___x_xx__xxx resolver, List<____x_______xxx_x_x__xxx> records )
        {
            // With zero or one record there can be no nesting.
            if( records.Count <= 1 )
            {
                return;
            }
            List<Tuple<String, ____x_______xxx_x_x__xxx>> sortedPaths = new List<Tuple<string, ____x_______xxx_x_x__xxx>>();
            List<____x_______xxx_x_x__xxx> nestedRecords = new List<____x_______xxx_x_x__xxx>();
            foreach( ____x_______xxx_x_x__xxx record in records )
            {
                String path = resolver.___x_x_x__xx___xxx_x_( record ).Normalize().ToLower();
                // A separator is added to each path so that a folder "a" is not taken as the
                // parent of "ab": "a\" is not a prefix of "ab\".
                sortedPaths.Add( new Tuple<string, ____x_______xxx_x_x__xxx>( path + Path.DirectorySeparatorChar, record ) );
            }
            // After sorting, entries under a folder follow directly after it, so one forward scan
            // finds them.
            sortedPaths.Sort( ( first, second ) =>
            {
                return first.Item1.CompareTo( second.Item1 );
            } );
            for( int index = 0; index < sortedPaths.Count; index++ )
            {
                if( sortedPaths[index].Item2.Type == ___xx__xxx_x_x_x___xxxxx.Folder || sortedPaths[index].Item2.Type == ___xx__xxx_x_x_x___xxxxx.ImportedFolder )
                {
                    Tuple<String, ____x_______xxx_x_x__xxx> parent = sortedPaths[index];
                    int next = index + 1;
                    for( ; next < sortedPaths.Count; next++ )
                    {
                        // The scan stops at the first entry outside the folder. For example, with
                        // "x\", "x\y\" and "x\y\z\", the first folder claims both later entries
                        // and index jumps past them.
                        if( !sortedPaths[next].Item1.StartsWith( parent.Item1 ) )
                        {
                            break;
                        }
                        nestedRecords.Add( sortedPaths[next].Item2 );
                    }
                    index = next - 1;
                }
            }
            records.RemoveAll( ( record ) =>
            {
                return nestedRecords.Contains( record );
            } );
        }

        /// <summary>
        /// Registers a path so that the next verification that finds a missing record with the same
        /// normalized, lower-cased path deletes that record.
        /// </summary>
        internal void _xx_x_x_xx_xxx__x_x_x_x( String path )
        {
            lock( syncRoot )
            {
                this.deletedPaths.Add( path.Normalize().ToLower() );
            }
        }

        /// <summary>
        /// Moves the file to the user's desktop and returns the new path. If a file with that name
        /// exists there, the target comes from the helper instead. On failure it shows the
        /// exception message and returns null, which callers take to mean there is no new path.
        /// </summary>
        String MoveFileToDesktop( String path )
        {
            String fileName = Path.GetFileName( path );
            String target = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Desktop ), fileName );
            if( File.Exists( target ) )
            {
                target = WelreLio._x__x____xx___x__x_xx_x_._xxxx______x_xx___xx_xx._____x_x_____x_xxxx_xx__( target );
            }
            try
            {
                File.Move( path, target );
                return target;
            }
            catch( Exception exception )
            {
                userInterface.__x_xxxxx___xx__xxx__x__( _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x( Unscramble( "\u00DC0<T\u0013?0@`\u001Ah", "1HÀô" ), 0, false ), exception.Message );
                return null;
            }
        }

        String MoveFolderToDesktop( String path )
        {
            return null;
        }
    }
}
