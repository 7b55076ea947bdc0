/*
 * Writes an incoming data stream into a brain file at a given byte offset, creating the file's
 * directory and the file when they are missing. It also opens either the brains root or one
 * brain's folder through the native utilities, with every path taken from brainStorage.
 */
using System;
using System.IO;

namespace WelreLio.Core.Files
{
  public partial class BrainFileUtility
  {
    public void WriteFileChunk(Guid fileId, long position, Stream data)
    {
      Directory.CreateDirectory(brainStorage.GetFileDirectory(fileId));
      using (var fileStream = new FileStream(brainStorage.GetFilePath(fileId), FileMode.OpenOrCreate, FileAccess.Write, FileShare.None))
      {
        // If the existing file is longer than the offset, this chunk overwrites bytes that are
        // already stored. That case is only logged with the sizes, and the write still goes ahead;
        // bytes beyond the written range stay in place because the stream is not truncated.
        if (fileStream.Length > position)
          Logger.Warning(WelreLio.Sys.Logging.LogFormatter.Format(Decode("ÔàöÕÙÝÕ¥é´²²\u0091\u008DÓ\u009Ckeu7r@BTN)h&%}", "F¶°ã\u0086e") +
                                                          fileStream.Length.ToString("#,0") +
                                                          Decode("", "6Óv6k\u00A0\u00104¤,\u000Eg") +
                                                          (fileStream.Length - position).ToString("#,0") +
                                                          Decode("", "") +
                                                          position.ToString("#,0") +
                                                          Decode("A", "0¾\u009Eáë"), Array.Empty<Object>()), 125);
        fileStream.Position = position;
        data.CopyTo(fileStream);
      }
    }

    public void OpenBrainsFolder()
    {
      nativeUtilities.OpenFolder(brainStorage.GetBrainsDirectory());
    }

    public void OpenBrainFolder(Brain brain)
    {
      nativeUtilities.OpenFolder(brainStorage.GetBrainDirectory(brain.Id));
    }
  }
}
