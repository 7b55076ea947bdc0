/*
 * Adds entries to a DotNetZip ZipOutputStream by opening a new entry and streaming the source into
 * it in 4096-byte chunks. The source is either a readable stream or a file path, and a compression
 * level can be set for each entry. The path overload closes its file once the copy is done.
 */
using Ionic.Zip;
using Ionic.Zlib;
using System;
using System.IO;

namespace WelreLio.Core.Files
{
  public partial class BrainFileUtility
  {
    public static void AddZipEntry(ZipOutputStream zipStream, String entryName, String filePath)
    {
      using (var fileStream = File.OpenRead(filePath))
        AddZipEntry(zipStream, entryName, fileStream);
    }

    public static void AddZipEntry(ZipOutputStream zipStream, String entryName, Stream source, CompressionLevel? compressionLevel = null)
    {
      ZipEntry entry = zipStream.PutNextEntry(entryName);
      if (compressionLevel != null)
        // sets the CompressionLevel for this entry
        entry.CompressionLevel = compressionLevel.Value;

      byte[] buffer = new byte[0x1000]; //4096..

      int read;
      while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
        zipStream.Write(buffer, 0, read);
    }
  }
}
