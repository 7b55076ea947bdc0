/*
 * Keeps blobs as plain files and folders on the local disk. Each brain's blob summaries are turned
 * into paths by a per-brain resolver from the injected factory, while cache, data, flag and
 * staging names are turned into paths by the shared path object. Reads go through OpenFile or
 * OpenDataFile, which open a read stream that other writers and deleters can work around, and pair
 * it with the file's UTC last-write time. Write swaps in a finished temporary file and keeps the
 * old file's read-only flag, while cache and data writes go straight into the target.
 * MoveToStaging takes a blob out to a path keyed by a staging id, and RestoreFromStaging brings it
 * back from the same key. Several texts go through DecodeText before they are logged or thrown.
 */
namespace WelreLio.Core.Storage.FileSystem
{
  using System;
  using System.Collections.Generic;
  using System.IO;


  /// <summary>
  /// Holds no mutable state of its own besides the two injected path helpers and the static logger,
  /// so every call resolves its paths afresh.
  /// </summary>
  public sealed class LocalFileBlobStore : ICoreBlobStore
  {
    /// <summary>
    /// Stores the dependencies without checking them; a null argument only shows up as a
    /// NullReferenceException when a method first uses it.
    /// </summary>
    public LocalFileBlobStore(
      Files.BrainPaths                    paths,
      Files.IBrainFilePathResolverFactory resolverFactory
    )
    {
      _paths           = paths;
      _resolverFactory = resolverFactory;
    }
    readonly Files.BrainPaths                    _paths;
    readonly Files.IBrainFilePathResolverFactory _resolverFactory;
    public bool IsLocal  { get
    {
      return true;
    } }
    /// <summary>
    /// Returns NotFound when the path does not exist. Returns a failure result carrying the
    /// exception text when the file exists but cannot be opened, for example when it is locked or
    /// was removed between the check and the open. Any exception outside the inner try is logged
    /// and rethrown. The stream is opened here and never disposed here, so whoever consumes the
    /// result must dispose it.
    /// </summary>
    Results.BlobReadResult OpenFile( string path )
    {
      try
      {
        var finfo = new FileInfo(path);
        if( finfo.Exists )
        {
          try
          {
            // Sharing Read, Write and Delete lets other processes keep writing to, or even delete,
            // the file while this stream is open.
            return Results.BlobReadResult.Found(

              File.Open( path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete ),
              finfo.LastWriteTimeUtc
            );
          }
          catch( Exception exx )
          {
            return Results.Failure<Results.BlobReadResult>.Create(
            new[] {
              ( "BÇ\u009A¶GäóWÒ4" ) +
                path +
                ( "mãÉ;\u0005\u001E" ) +
                $"{exx}"

            } );
          }
        }
        else
        {
          return Results.BlobReadResult.NotFound();
        }
      }
      catch( Exception exx )
      {
        _logger.Error(
          WelreLio.Sys.Logging.LogText.Format(
              ( "\u009AWìóíq\u00A0" ) +
              path +
              DecodeText( "Â\u009C\u008D", "1hL¹" ) +
              $"{exx}"
          )
        );

        // A bare throw keeps the original stack trace of the exception that was just logged.
        throw;
      }
    }
    /// <summary>
    /// Overwrites in place: FileMode.Create truncates any existing file. No temporary file is used,
    /// so a copy that fails partway leaves a partial target behind. Copying starts at the source
    /// stream's current position.
    /// </summary>
    Results.BlobWriteResult WriteFile(
      Stream          source,
      string          targetPath
    ) {
      var dataLength = (long)(-1);

      // Ensure directory exists
      Directory.CreateDirectory(Path.GetDirectoryName(targetPath));

      using( var tgt = File.Open(targetPath, FileMode.Create) )
      {
        source.CopyTo(tgt);
        // The position after the copy is the number of bytes written, so a 2048-byte source yields
        // 2048.
        dataLength = tgt.Position;
      }

      return Results.BlobWriteResult.Written(dataLength);
    }
    /// <summary>
    /// Reads a blob by its summary through the brain's resolver and the shared OpenFile path.
    /// </summary>
    public Results.BlobReadResult OpenRead( BrainInfo brain, Model.BlobSummary summary )
    {
      var fname = _resolverFactory.GetResolver(brain).GetFilePath(summary);
      return OpenFile( fname );
    }
    /// <summary>
    /// Transforms each character by XOR with a mask derived from the key. Only the first four key
    /// characters are used. Because XOR is its own inverse, applying the same key twice returns the
    /// input.
    /// </summary>
    static string DecodeText( string text, string key )
    {
      // The four characters are added as integers, and the char cast keeps only the low 16 bits of
      // the sum.
      var chk = (char)(
          key[0]
        + key[1]
        + key[2]
        + key[3]
      );
      var chars = text.ToCharArray();
      for( int i = 0; i < chars.Length; i++ )
      {
        // The mask is (chk + 7·i) mod 255, so it always lies in 0–254 and only changes the low
        // byte. For example, with chk 300, index 0 uses 45 and index 1 uses 52.
        chars[i] = (char)(chars[i] ^ ((chk + i * 7) % 255));
      }
      return new string(chars);
    }

    /// <summary>
    /// Resolves the file inside the brain's folder for the given source rather than through a blob
    /// summary.
    /// </summary>
    public Results.BlobReadResult OpenRead
    (
      BrainInfo                                 brain,
      Guid                                      sourceId,
      Model.BlobType                            blobType,
      string                                    fileName
    ) {
      var filePath = Path.Combine(
        _resolverFactory.GetResolver(brain).GetSourceFolder(sourceId),
        fileName
      );

      return OpenFile( filePath );
    }

    /// <summary>
    /// A missing file is reported as a successful length of 0, so callers cannot tell it apart from
    /// an empty file.
    /// </summary>
    public Results.ValueResult<long> GetDataLength
    (
      BrainInfo                                 brain,
      Model.BlobSummary                         summary
    ) {
      var filePath = _resolverFactory.GetResolver(brain).GetFilePath(summary);

      if( !File.Exists( filePath ) ) {
        return Results.ValueResult<long>.Success(0);
      }
      else {
        return Results.ValueResult<long>.Success(
          new FileInfo( filePath ).Length
        );
      }
    }

    /// <summary>
    /// With overwrite false and an existing target, this returns a failure carrying the path and
    /// writes nothing. Otherwise it writes to a sibling temporary file, deletes the current file
    /// (which is allowed when none exists), and renames the temporary file into place. While doing
    /// so it clears and then restores the read-only flag.
    /// </summary>
    public Results.BlobWriteResult Write
    (
      BrainInfo brain,
      Model.BlobSummary summary,
      Stream data,
      bool overwrite
    ) {
      var dataLength = (long)-1;

      var fname = _resolverFactory.GetResolver(brain).GetFilePath(summary);
      if( !overwrite && File.Exists( fname ) )
      {
        return Results.Failure<Results.BlobWriteResult>.Create(
        new[] {
             ErrorText.Build( DecodeText( "", "" ),
                new[] { fname })
        });
      }
      else
      {
        // Ensure directory exists
        Directory.CreateDirectory(Path.GetDirectoryName(fname));

        // Placing the temporary file in the same directory as the target keeps the final File.Move
        // a rename on one volume.
        var tmpFile = Path.Combine(Path.GetDirectoryName(fname), Path.GetFileName(fname) + DecodeText( "ÖI``znF", "(û:\u009Aã¼Þ«Ï" ));

        // FileMode.Create truncates a temporary file left over from an earlier interrupted write.
        using( var tgt = File.Open(tmpFile, FileMode.Create) )
        {
          data.CopyTo(tgt);
          dataLength = tgt.Position;
        }

        // The timestamp is set on the temporary file before the rename, so the final file carries
        // it.
        if( summary.FileModificationDateTime != null )
        {
          File.SetLastWriteTimeUtc( tmpFile, summary.FileModificationDateTime.Value );
        }

        // Stays null when there is no existing file or when its flag could not be read; only a
        // confirmed true triggers the clear-and-restore steps.
        bool? readOnly = null;
        if( File.Exists(fname) )
        {
          try
          {
            readOnly = new FileInfo(fname).IsReadOnly;
          }
          catch( Exception exx )
          {
            _logger.Warning(
              WelreLio.Sys.Logging.LogText.Format(
                DecodeText( "5\u000F\u001DàüçóÎÆ\u008FÑØ°¿»·\u0087Ç\u009C\u0090\u009D`&}wL^\u000EFH\">4x0\0M", "u¡öb\u009B©m®" ) +
                  fname +
                  DecodeText( "èù", "ntW\u0098ú§" ) +
                  $"{exx}"
              )
            );
          }
        }
        // File.Delete refuses to remove a read-only file, so the flag must be cleared first. A
        // failure here is only logged, and the delete below will then throw.
        if( readOnly == true ) {
          try
          {
            new FileInfo(fname).IsReadOnly = false;
          }
          catch( Exception exx )
          {
            _logger.Warning(
              WelreLio.Sys.Logging.LogText.Format(
                DecodeText( "IkyDX[_R*k60\u0013\u0006\u000C\u0019\u0015íí±êúÇÉ\u0099Ô¬¥©÷\u00AD\u0091\u008D\u0087\u009F\"fv7", "í\u008EY6X" ) +
                  fname +
                DecodeText( "çÄ", "¯ß,\"\u0096P¸÷" ) +
                  $"{exx}"
              )
            );
          }
        }

        // Delete original file first
        File.Delete(fname);

        // Replace with newly-written file:
        File.Move(tmpFile, fname);

        // Puts the read-only flag back on the replacement file, so the replacement keeps the
        // protection the old file had.
        if( readOnly == true )
        {
          try
          {
            new FileInfo(fname).IsReadOnly = true;
          }
          catch( Exception exx )
          {
            _logger.Warning(
              WelreLio.Sys.Logging.LogText.Format(
                DecodeText( "«\u008D\u009Fa{fpOI\u000EPR\"(=11\u0001M\u0006\u001Eãí½øðÉÕ\u0093Éµ©»³ý\u008B\u008DÒ", "é\u001Cüë¦cC" ) +
                  fname +
                ( "->" ) +
                  $"{exx}"
              )
            );
          }
        }

        return Results.BlobWriteResult.Written(dataLength);
      }
    }
    /// <summary>
    /// Resolves and deletes each summary's file, skipping files that are absent. Folders are not
    /// removed. An exception on one entry stops the loop for the rest. An empty set simply returns
    /// Done.
    /// </summary>
    public Results.VoidResult DeleteBlobs(
      BrainInfo                                  brain,
      HashSet<Model.BlobSummary>                 summaries
    )
    {
      foreach( var x in summaries  )
      {
        var filePath = _resolverFactory.GetResolver(brain).GetFilePath(x);
        if( File.Exists(filePath) ) {
          File.Delete(filePath);
        }
      }

      return Results.VoidResult.Done(null!);
    }

    /// <summary>
    /// Deletes the brain's whole folder, passing true to the shared helper.
    /// </summary>
    public Results.VoidResult DeleteBrainFolder( BrainInfo brain )
    {
      Files.FileUtil.DeleteDirectory(
        _resolverFactory.GetBrainFolder(brain),
        true
      );

      return Results.VoidResult.Done(null!);
    }

    /// <summary>
    /// Builds the name from the id's default string form, a separator and a suffix chosen by
    /// isLarge, so each id owns two distinct cache files.
    /// </summary>
    string GetCacheFileName(
      Guid id,
      bool isLarge
    ) {
      return
              ( "" ) +
        $"{id}" +
              ( "Á" ) +
        (
          isLarge ? 
            DecodeText( "`{G\\", "{å\t¬\u008Eª¤\u0018" ) : 
            DecodeText( "{|~", "<ïåø\u0097£ëô|" )
        );
    }

    public Results.BlobReadResult OpenCacheFile(
      Guid                                    id,
      bool                                    isLarge
    )
    {
      string mPath = _paths.GetCacheFilePath(
                     GetCacheFileName( id,
                                       isLarge ));
      return OpenFile( mPath );
    }


    /// <summary>
    /// Goes through WriteFile, so an existing cache file is overwritten directly without a
    /// temporary file.
    /// </summary>
    public Results.BlobWriteResult
      WriteCacheFile
    (
      Guid id,
      Stream data,
      bool isLarge
    )
    {
      var shpFilePath =_paths.GetCacheFilePath(
        GetCacheFileName
        (
          id,
          isLarge
        )
      );

      return WriteFile(
        data,
        shpFilePath
      );
    }

    /// <summary>
    /// The existence check makes deleting a cache file that is not there a silent no-op.
    /// </summary>
    public void DeleteCacheFile
    (
      Guid id,
      bool isLarge
    ) {
      string mPath = _paths.GetCacheFilePath(
                     GetCacheFileName( id,
                                       isLarge ));
      // make sure the file is found and deleted if exists
      if (File.Exists(mPath)) {
        File.Delete(mPath);
      }
    }

    /// <summary>
    /// Returns a failure with no message when the cache file is missing; otherwise it returns the
    /// file's UTC last-write time.
    /// </summary>
    public Results.ValueResult<DateTime> GetCacheFileTime
    (
      Guid id,
      bool isLarge
    ) {
      var _s3_tmp_file_path = _paths.GetCacheFilePath(
                              GetCacheFileName( id,
                                                isLarge ));
      if( !File.Exists( _s3_tmp_file_path ) ) {
        return Results.Failure<Results.ValueResult<DateTime>>.Create

        (new[] {
          ( "" )
        });
      }
      else
      {
        var finfo = new FileInfo( _s3_tmp_file_path );
        return Results.ValueResult<DateTime>.Success( finfo.LastWriteTimeUtc );
      }
    }


    /// <summary>
    /// Counts a write as successful only when more than 100 bytes landed. Anything shorter, and any
    /// exception during the copy, ends with the file deleted and a failure returned.
    /// </summary>
    public Results.BlobWriteResult WriteDataFile(
      Stream                 data,
         string              relativePath
    )
    {
      // Ensure directory exists
      var filePath = _paths.GetDataFilePath( relativePath );
      Directory.CreateDirectory(Path.GetDirectoryName(filePath));

      long dataLength = (long)-1;
      try {
        using( var tgt = File.Open(filePath, FileMode.Create) )
        {
          data.CopyTo(tgt);
          dataLength = tgt.Position;
        }

        // Example: a 100-byte stream fails and its file is deleted, while a 101-byte stream is
        // kept and reported as 101.
        if( dataLength > 100 ) {
          return Results.BlobWriteResult.Written(dataLength);
        }
      } catch( Exception ) {
      }

      // Ensure deleting the file on incomplete write:
      if( File.Exists(filePath) ) {
        File.Delete(filePath);
      }

      return Results.Failure<Results.BlobWriteResult>.Create

      (
        default(List<string>)!
      );
    }

    /// <summary>
    /// File.Create truncates an existing flag file to empty. Closing the returned stream at once
    /// releases the handle so others can open the file.
    /// </summary>
    public Results.VoidResult CreateFlagFile
    (
      string       relativePath
    )
    {
      // Make sure directory-structure exists
      var mFilePath = _paths.GetFlagFilePath(relativePath);
      Directory.CreateDirectory( Path.GetDirectoryName( mFilePath ) );
      // Create empty file.
      File.Create( mFilePath ).Close();

      return Results.VoidResult.Done(null!);
    }

    public Results.BlobReadResult OpenDataFile( string relativePath )
    {
      var fpath = _paths.GetDataFilePath( relativePath );

      return OpenDataFile(new FileInfo( fpath ));
    }

    /// <summary>
    /// Flag files are read through the same helper as data files; only the base path differs.
    /// </summary>
    public Results.BlobReadResult OpenFlagFile( string relativePath )
    {
      string fpath = _paths.GetFlagFilePath(relativePath);
      return OpenDataFile(new FileInfo(fpath));
    }


    /// <summary>
    /// Works like OpenFile but has no exception handling, so open errors reach the caller.
    /// </summary>
    Results.BlobReadResult OpenDataFile( FileInfo fileInfo )
    {
      if( fileInfo.Exists )
      {
        return Results.BlobReadResult.Found(

          File.Open( fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete ),
          fileInfo.LastWriteTimeUtc
        );
      }
      else
      {
        return Results.BlobReadResult.NotFound();
      }
    }


    /// <summary>
    /// Does nothing when the source is neither an existing file nor an existing folder, and
    /// File.Exists is false for a null path. File.Copy without overwrite throws when the target
    /// file already exists.
    /// </summary>
    public void CopyFileOrFolder( string? sourcePath, string? targetPath )
    {
      if( File.Exists( sourcePath ) )
      {
        Directory.CreateDirectory( Path.GetDirectoryName( targetPath )! + "" );
        File.Copy( sourcePath!, targetPath!  );
      }
      else if( Directory.Exists( sourcePath ) )
      {
        Files.FileUtil.CopyDirectory( sourcePath, targetPath, false, false, false );
      }
    }

    /// <summary>
    /// Makes up to 8 attempts. It catches only IOException and sleeps 500 ms after each failure,
    /// then makes one final attempt whose exception reaches the caller. The worst case is therefore
    /// 4 seconds of waiting and 9 tries. A missing source is treated as a folder, and because
    /// DirectoryNotFoundException is an IOException, it is retried as well.
    /// </summary>
    static void MoveWithRetry( string sourcePath, string targetPath )
    {
      bool IsFile = false;
      if( File.Exists(sourcePath) )
      {
        Directory.CreateDirectory( Path.GetDirectoryName(targetPath) );
        IsFile = true;
      }

      // Only an existing target file is removed first, because this two-argument File.Move throws
      // when the destination exists; folder targets are left untouched.
      if( IsFile && File.Exists(targetPath) )
      {
        File.Delete(targetPath);
      }

      bool IsDone = false;
      var MaxCount = 8;
      var Count  = 0;
      while( !IsDone && Count < MaxCount )
      {
        Count ++;
        try
        {
          if( IsFile )
            File.Move(sourcePath, targetPath);
          else
            Directory.Move(sourcePath, targetPath);

          IsDone = true;
        }
        catch( IOException )
        {
          System.Threading.Thread.Sleep( 500 );
        }
      }

      // This last try runs outside any catch, so its exception is what the caller sees.
      if( !IsDone )
      {
        if( IsFile )
          File.Move(sourcePath, targetPath);
        else
          Directory.Move(sourcePath, targetPath);
      }
    }

    /// <summary>
    /// Folders and packages are copied, leaving the source in place, while files are moved. A
    /// missing source is only logged, and the method still returns Done.
    /// </summary>
    public Results.VoidResult MoveToStaging(
      BrainInfo brain, 
        Model.BlobSummary summary, 
      Guid stagingId)
    {
      var          sourcePath = _resolverFactory.GetResolver(brain).GetFilePath(summary);
      var newTargetPath = _paths.GetStagingPath(summary, stagingId);

      if(
          summary.Type == Model.BlobType.Folder
      ||  summary.Type == Model.BlobType.Package
      ) {
        // directory structure...
        if( Directory.Exists(sourcePath) ) {
          // copy the whole folder...
          Directory.CreateDirectory( Path.GetDirectoryName( newTargetPath ) );
          Files.FileUtil.CopyDirectory( sourcePath, newTargetPath, true, false, false );
        }
        else
        {
          _logger.Warning(
            WelreLio.Sys.Logging.LogText.Format(
              ( "½gcztV\tBRM1#!?A\u0005\u0006\u0005\u000Eíåõ¹ÁÓÚÔß«§´¶«Æ\u008B\u0086\u0094n*ej~UE\u000E\u001B9y-" ),
                sourcePath
            )
          );
        }
      }
      else if( File.Exists(sourcePath) )
      {
        MoveWithRetry( sourcePath, newTargetPath );
        // The emptied parent is removed only when it has the data-folder name and holds no files.
        // Directory.Delete without recursion throws if subfolders remain.
        if(summary.IsInOwnFolder)
        { // clean up the directory tree...
          var parent = Directory.GetParent( sourcePath );
          if( parent?.Name == Files.FileUtil.DataFolderName && parent.GetFiles().Length == 0)
          {
            Directory.Delete( parent.FullName );
          }
        }
      }
      else
      {
        _logger.Warning(
          WelreLio.Sys.Logging.LogText.Format(
              ( "óZ\u0090îW" ),
              sourcePath
          )
        );
      }

      return Results.VoidResult.Done(null!);
    }

    /// <summary>
    /// Accepts only File and Image types and throws for any other type. It rebuilds a summary for
    /// blobId, looks up the staging path with blobId as the staging id, and copies the staged file
    /// so it stays in staging.
    /// </summary>
    public Results.ValueResult<Model.BlobSummary> RestoreFromStaging(
      BrainInfo                   brain,
      Guid             sourceId,
      Model.BlobSummary.SourceKind sourceKind,
      Guid blobId,
      Model.BlobType blobType,
      string fileName)
    {
      if(
        blobType != Model.BlobType.File &&
        blobType != Model.BlobType.Image
      ) {
        throw new Exception(
          DecodeText( "^EE\\V4g<0/\u0017\u0005\u0003\u001D_çùàúÁÁÝÒÐ±ì§£\u0091\u008DÏ\u0090\u008Fja3nSI\\^\u0007d", "¹\u0089N\u008BôïWÐÑw" ) +
            $"{blobType}"
        );
      }

      var s3Client = _resolverFactory.GetResolver(brain);
      // GetFileName drops any directory part, so only the bare name is used for both name fields
      // of the summary.
      var fname  = Path.GetFileName( fileName );
      var _s3_file_path = (double)0.0;

      var blobSummary = new Model.BlobSummary(

        brain.Id,
        sourceId,
        sourceKind,
        fname,
        fname,
        0,
        default,
        blobType,
        _s3_file_path
      ) {
        Id = blobId
      };
      var dir  = s3Client.GetFilePath(blobSummary);
      var _s3_tmp_file_path = _paths.GetStagingPath(blobSummary, blobId);
      // A missing staged file is logged and reported as a failure rather than thrown.
      if( !File.Exists( _s3_tmp_file_path ) ) {
        _logger.Error(WelreLio.Sys.Logging.LogText.Format( ( "ÖýÍÄÞÌ\u009F´¨§¯\u008D\u009B\u0095×\u009FryuxJDUYJe*!5\u000CH\u001B\u0004\u001C÷ã¨¹Û\u0097Ó" ), _s3_tmp_file_path ) );
        return Results.Failure<Results.ValueResult<Model.BlobSummary>>.Create
        (new[] {
           ErrorText.Build(DecodeText("", "íÕ\u00AD¼%j`\u000C"),0,false)
        });
      }

      // Ensure folder exists...
      Directory.CreateDirectory( Path.GetDirectoryName( dir ) );

      // Ensure file exists in destination...
      File.Copy( _s3_tmp_file_path, dir );

      // The length and timestamp are read from the restored copy, which replaces the zero length
      // the summary was created with.
      var fileSummary = new FileInfo( dir );

      blobSummary.DataLength = fileSummary.Length;
      blobSummary.FileModificationDateTime = fileSummary.LastWriteTimeUtc;

      return Results.ValueResult<Model.BlobSummary>.Success(blobSummary);
    }

    /// <summary>
    /// Folders and packages are copied back, while files are moved, so a staged file is used up by
    /// this call. The parent folder is created before either branch.
    /// </summary>
    public Results.VoidResult RestoreFromStaging(
      BrainInfo                    brain,
      Model.BlobSummary summary,
      Guid stagingId
    ) {
      string dir = _resolverFactory.GetResolver(brain).GetFilePath(summary);
      // Ensure folder exists...
      Directory.CreateDirectory( Path.GetDirectoryName( dir ) );

      var _s3_tmp_file_path = _paths.GetStagingPath(summary, stagingId);
      if( summary.Type == Model.BlobType.Folder

      || summary.Type == Model.BlobType.Package

      ) {
        if( !Directory.Exists(_s3_tmp_file_path) ) {
          _logger.Error(WelreLio.Sys.Logging.LogText.Format(DecodeText( "½gcztV\tBRM1#!?A\u0005\u0006\u0005\u000Eíåõ¹ÁÓÚÔß«§´¶«Æ\u008B\u0086\u0094n*ej~UE\u000E\u001B9y-", "foø0" ), _s3_tmp_file_path ) );

          return Results.Failure<Results.VoidResult>.Create
          (new[] {
            ErrorText.Build( ( "âÜÇÓ±ä\u0090¬«\u0087\u008E\u009C\u0096fdeQlkDGH+'7\u0011,\n\u0001'\u0008àûç" ),0,false)
          });
        }

        Files.FileUtil.CopyDirectory( _s3_tmp_file_path, dir, true, false, false );
      }
      else
      {
        if( !File.Exists(_s3_tmp_file_path) )
        {
          _logger.Error(WelreLio.Sys.Logging.LogText.Format(DecodeText( "\u008B®¸³\u008B\u009FÒ\u008Bd{{yoA\u000B_P34';;C\u000B\u0005\u000C\u001EååùþÌÝ\u0090ÑÌª¡ó®\u0093\u0089\u009C\u009EÇ%w#g", "\u000E\u001B¤úÀk" ), _s3_tmp_file_path ) );
          return Results.Failure<Results.VoidResult>.Create
          (new[] {
            ErrorText.Build( DecodeText("\u008F£ª°\u0094Ãµ\u008FwkrprCC@r1\u00049$-\u000C\u0002\u0014<óçâÂïÅØÚ", "ôÔ°P\u0093!Y£ÃñfÌ/"),0,false)
          });
        }

        // File.Move throws if a file already exists at the blob path.
        File.Move(_s3_tmp_file_path, dir);
      }

      return Results.VoidResult.Done(null!);
    }

    public Results.VoidResult CopyBlobTo(
      BrainInfo                                  brain,
      Model.BlobSummary summary,
      string targetPath
    ) {
      var fname = _resolverFactory.GetResolver(brain).GetFilePath(summary);

      // The summary's resolved path is the source; targetPath follows the rules of
      // CopyFileOrFolder.
      CopyFileOrFolder( fname, targetPath );
      return Results.VoidResult.Done(null!);
    }

    public Results.VoidResult MoveBlobTo(
      BrainInfo                                         brain,
      Model.BlobSummary                                 summary, 
      string              targetPath
    ) {
      // Goes through MoveWithRetry, so an existing target file is replaced and transient IO errors
      // are retried.
      MoveWithRetry
      (
         _resolverFactory.GetResolver(brain).GetFilePath(summary),
         targetPath
      );
      return Results.VoidResult.Done(null!);
    }

    /// <summary>
    /// Moves an outside file or folder into the blob's resolved path, replacing an existing file
    /// there.
    /// </summary>
    public Results.VoidResult ImportBlob(
      BrainInfo                                       brain, 
      Model.BlobSummary                               summary,
      string            sourcePath
    ) {
      string blobPath = _resolverFactory.GetResolver(brain).GetFilePath(summary);

      MoveWithRetry( sourcePath, blobPath );
      return Results.VoidResult.Done(null!);
    }


    /// <summary>
    /// File.Exists is false for directories, so folder and package blobs never count as existing
    /// here.
    /// </summary>
    public bool Exists(
      BrainInfo                               brain,
      Model.BlobSummary summary
    ) {
      return File.Exists( _resolverFactory.GetResolver(brain).GetFilePath(summary) );
    }


    public void DeleteSourceFolder(
      BrainInfo brain,
      Guid sourceId)
    {
      Files.FileUtil.DeleteDirectory(
      
        _resolverFactory.GetResolver(brain).GetSourceFolder(sourceId),
        true
      );
    }

    /// <summary>
    /// The new name is combined with the current directory, so the file stays in the same folder.
    /// File.Move throws if a file with that name already exists.
    /// </summary>
    public void RenameFile(
      BrainInfo brain,
      Model.BlobSummary summary,
      string newName
    ) {
      var currentPath = _resolverFactory.GetResolver(brain).GetFilePath(summary);
      var directoryPath = Path.GetDirectoryName(currentPath);
      File.Move( currentPath, Path.Combine(directoryPath, newName ) );
    }

    public void RenameFolder(
      BrainInfo                    brain,
      Model.BlobSummary summary,
      string             newName
    ) {
      var currentPath = _resolverFactory.GetResolver(brain).GetFilePath(summary);
      var directoryPath = Path.GetDirectoryName(currentPath);
      var newPath = Path.Combine(directoryPath, newName);
      // Directory.Move throws when source and destination are the same, so an unchanged name is
      // skipped.
      if( currentPath != newPath )
      {
        Directory.Move( currentPath, Path.Combine(directoryPath, newName ) );
      }
    }

    public Results.VoidResult CreateFolder(
      BrainInfo         brain,
      Model.BlobSummary summary
    ) {
      // CreateDirectory does nothing when the folder already exists, so repeat calls are harmless.
      Directory.CreateDirectory( _resolverFactory.GetResolver(brain).GetFilePath(summary) );
      return Results.VoidResult.Done(null!);
    }

    /// <summary>
    /// Moves a nested data folder up one level under the source folder. It skips the move when
    /// there is no legacy folder or when the new folder already exists, so contents are never
    /// merged and repeat calls do nothing. A failed move is logged, not thrown.
    /// </summary>
    public void MigrateLegacyFolder(
      BrainInfo         brain,
      Model.BlobSummary summary
    ) {
      var sourceFolder = _resolverFactory.GetResolver(brain).GetSourceFolder(summary.SourceId);
      var legacyPath   = Path.Combine( sourceFolder, DecodeText( "-npl~", ".tV\nÙ0Z" ), Files.FileUtil.DataFolderName );
      var newPath      = Path.Combine( sourceFolder, Files.FileUtil.DataFolderName );
      if( !Directory.Exists( legacyPath ) || Directory.Exists( newPath ) )
      {
        return;
      }
      try
      {
        Directory.Move( legacyPath, newPath );
      }
      catch( Exception exx )
      {
        _logger.Error(
          WelreLio.Sys.Logging.LogText.Format(
            DecodeText( "\u0005%r<\u0018\u0004\u000B\u0005\u0008êåÿ¸èÇÞ\u0094Ïª»¿\u00A0°Å\u009B\u009B\u0093nl0vjQI^J5!!1}\u0010\u0004R\u0014éàüôèÆ\u008Aß×Ë£¾ô¸\u008D\u0087\u0084\u0096\u0097hhf;D[_Z\u001E\u001E7c'<H\u001B\u0019]ßð£äý\u0089\u008EðÄ\u00A0¯¡¬¶\u0089\u0083ÎÛx8l", "\u0086u©\u009E" ),
            legacyPath,
            newPath,
            exx.Message
          )
        );
      }
    }

    /// <summary>
    /// A single static logger is shared by all instances, and its name goes through DecodeText.
    /// </summary>
    static readonly WelreLio.Sys.Logging.ILogger _logger = WelreLio.Sys.Logging.LogManager.GetLogger( DecodeText( "", "u¥\u0088¢0¤" ) );
  }
}
