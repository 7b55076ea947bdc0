/*
 * Static file-system helpers for finding a free path by adding a counter, for moving or copying a
 * single file with a boolean result, and for moving a directory tree. MoveDirectory first checks
 * that the source is an existing directory and that nothing exists at the target. It then tries a
 * rename, falls back to copying every subdirectory and file, and finally deletes the source on
 * success or the partly built target on failure. Errors are logged and returned as false instead
 * of being thrown.
 */
using System;
using System.IO;

namespace WelreLio.Core.Files
{
  public partial class BrainFileUtility
  {
    public static string GetUniquePath(string path)
    {
      if (!File.Exists(path) && !Directory.Exists(path))
        // nothing to do:
        return path;

      // require uniqueness:
      String directory = Path.GetDirectoryName(path);
      String fileName = Path.GetFileNameWithoutExtension(path);
      String extension = Path.GetExtension(path);
      String candidatePath;
      Int32 counter = 1;
      do
      {
        // counter starts at 1 and is incremented before its first use, so the first candidate
        // carries 2. The loop repeats until neither a file nor a directory exists at the candidate
        // path.
        counter++;

        // The file name, counter and extension are passed as format arguments 0, 1 and 2, and the
        // result is joined to the original directory.
        String candidateName = String.Format(Decode("", ""), fileName, counter, extension);
        candidatePath =
            Path.Combine(directory, candidateName);
      }
      while (File.Exists(candidatePath) // until a new file is NOT found...
          || Directory.Exists(candidatePath));

      return candidatePath;
    }

    /// <summary>
    /// Any exception from the move or copy is caught, logged with both paths and returned as false.
    /// For example, File.Copy without overwrite fails on an existing target.
    /// </summary>
    public static Boolean MoveOrCopyFile(String sourcePath, String targetPath, Boolean move)
    {
      try
      {
        if (move)
          File.Move(sourcePath, targetPath);
        else
          File.Copy(sourcePath, targetPath);
        return true;
      }
      catch (Exception exception)
      {
        Logger.Error(WelreLio.Sys.Logging.LogFormatter.Format(Decode("u\\*%=-@\n\u0001\u0003\u0019£Ñê¨âû\u008DÀÔâ\u0092«æ£¸Ì¨\u00810tM", ""), new Object[] { sourcePath, targetPath, exception.ToString() }), 177);
        return false;
      }
    }

    public static Boolean MoveDirectory(String sourcePath, String targetPath, Boolean deleteSource = true, Boolean skipCopyFallback = false, Boolean forceCopy = false)
    {
      if (File.Exists(sourcePath)) // FILE
      {
        Logger.Error(WelreLio.Sys.Logging.LogFormatter.Format(Decode("ª\u0091\u0099\u0090iy4vM_U\u0017e>|.\u0007A\u001C\0V&ÿºïÄ\u008E\u0087ýÚÉ±©´ø¶\u0095Í\u0095Ûec}}1", "\u001E½]°zÁB±\u008E"), new Object[] { sourcePath, targetPath }), 185);
        return false;
      }
      if (!Directory.Exists(sourcePath)) // DIRECTORY
      {
        Logger.Error(WelreLio.Sys.Logging.LogFormatter.Format(Decode("#\u0006\0\u001B\u0013÷ªü÷éÃ\u008DïÀò´\u008D÷ª\u008AÌ¨\u00813tM9>vCFH\"-o22\u0001\u0018R\u0017ïó®ðäÊÙÅ\u0096", "ë(hãwsJJê÷#¿\u0086"), new Object[] { sourcePath, targetPath }), 189);
        return false;
      }
      if (Directory.Exists(targetPath)) // FOLDER
      {
        Logger.Error(WelreLio.Sys.Logging.LogFormatter.Format(Decode("ÐÉ¶¹kz°¦¬¤¬J\u0095·\u0086Â\u0081é\u0091\u008Bübð«\u008D«´²\u008892\u001F", "é^\u0094\u0095à"), new Object[] { sourcePath, targetPath }), 193);
        return false;
      }
      if (File.Exists(targetPath))
      {
        Logger.Error(WelreLio.Sys.Logging.LogFormatter.Format(Decode("iPVQ)9t6\r\u001F\u0015W%þ¼îÇ\u0081ÜÀ\u0096æ¿ú¯\u0084ÎÇª\u0090\u008Fpb|xTNA[\u001C&28++\u0015M\u0015\u0015æ©ùä¾Ä\u008CÕÓ\u00AD\u00ADá", "êâ¢¹\u0094\u00907"), new Object[] { sourcePath, targetPath }), 197);
        return false;
      }
      var sourceInfo = new DirectoryInfo(sourcePath);
      var targetInfo = new DirectoryInfo(targetPath);
      Boolean succeeded = false;
      IOException moveException = null;

      // Keeping the source rules out a rename, so the copy path is forced.
      if (!deleteSource)
        forceCopy = true;

      // first try renaming is most effective....
      if (!forceCopy)
        try
        {
          Directory.Move(sourcePath, targetPath);
          succeeded = true;
        }
        catch (IOException ioException)
        {
          // Only an IOException is stored here, so only it can start the copy fallback below. Any
          // other exception is logged and ends with succeeded still false.
          moveException = ioException;
          Logger.Error(WelreLio.Sys.Logging.LogFormatter.Format(Decode("î\u0096î½¿·´Î®¡°\u0084gnbmIH@\u0015K\"9q;>\u0013\n\u001C\u000F¢þøþòÀ\u008CÇÈ¸¡¡±ý\u0090\u0084Ò\u0094n~j6F_\u001BOd`3!u\u0007\u0018[\u000C%Q¦ÝûèÑÀÒÛÇå¢¼®Á\u009C\u0087\u0093Ývm~\u007F\u0001^@ZH).|y!\u0013\u001A\u0010\u0011óþøöø\u0086ÙÛ\u009B¯¦¦²þ\u0080\u0082\u0087\u0093v`ud>LBWS7!+#<\u0008\u0007\u000BW\u00A0ÂööùÓÞØ×Ñæ\u00A0±¨\u0091\u0088\u0097\u0092Ä&v&f", "ò\u007FFö/W\u000C»\"u\u008B"), new Object[] { sourcePath, targetPath, moveException.Message }), 218);
          // fall through
        }
        catch (Exception exception)
        {
          Logger.Error(WelreLio.Sys.Logging.LogFormatter.Format(Decode("", ""), new Object[] { sourcePath, targetPath, exception.Message }), 220);
          // fall through
        }

      // or copy/delete:
      if (forceCopy || (!skipCopyFallback && moveException != null))
      {
        Directory.CreateDirectory(targetInfo.FullName);

        try
        {
          // Directories are created first so that each file copy below finds its parent folder.
          // Each relative path drops the source's full name plus one separator, so C:\src\a\b with
          // source C:\src gives a\b.
          foreach (String directoryPath in Directory.EnumerateDirectories(sourcePath, Decode("ò", "N;åiÌ«"), SearchOption.AllDirectories))
          {
            String relativePath = directoryPath.Substring(sourceInfo.FullName.Length + 1);
            Directory.CreateDirectory(Path.Combine(targetInfo.FullName, relativePath));
          }
          foreach (String filePath in Directory.EnumerateFiles(sourcePath, Decode("À", ""), SearchOption.AllDirectories))
          {
            String relativePath = filePath.Substring(sourceInfo.FullName.Length + 1);
            String targetFilePath = Path.Combine(targetInfo.FullName, relativePath);
            // File.Copy does not overwrite here. Any failure stops the remaining copies and leaves
            // succeeded false.
            File.Copy(filePath, targetFilePath);
          }
          succeeded = true;
        }
        catch (Exception exception)
        {
          Logger.Error(WelreLio.Sys.Logging.LogFormatter.Format(Decode("ÅÎ¿Æoz\u008C®´²°ºÒ\u0090¼âÏÓÅÍÙ¹½½Sc}EGG=.>*$MXGÐ¯°Â¼µË»½½Æ¯?\u000B?3«¡\tC \u0095ÈûåØÃâü³¯¯»¹ÅÕÀÀÌ\u008F\u0083ÎÚÍÕÕ~hxziuyq~ILÞãÌ\u009D\u00822 @", "m)Ûd¦\n:«m|\u001Aõ"), new Object[] { sourcePath, targetPath, exception.Message }), 243);
        }
      }

      // On failure the target is deleted recursively, which also removes a partial copy. On
      // success the source is removed only when deleteSource is set.
      if (succeeded) // It worked... let's clean up some....
      {
        if (deleteSource) // delete source as told
          DeleteDirectory(sourcePath, true);
      }
      else
        // don't leave a trace:
        DeleteDirectory(targetPath, true);

      return succeeded;
    }
  }
}
