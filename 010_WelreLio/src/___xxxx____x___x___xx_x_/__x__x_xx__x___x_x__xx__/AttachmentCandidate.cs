/*
 * Turns one location string into an import candidate. The constructor parses the string as an
 * absolute URI, classifies it as a local folder, local file or URL, and fills in name, subpath,
 * size and timestamp. Problems are collected as warnings and clear IsValid, which callers read
 * after construction; FlagSubpathTooLong can mark a candidate invalid later. Attach passes the
 * stored base name to Destination, so Destination must be assigned before Attach is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
#nullable disable
namespace WelreLio.___xxxx____x___x___xx_x_.__x__x_xx__x___x_x__xx__
{
  public sealed class AttachmentCandidate
  {
    /// <summary>
    /// Holds the name without extension for files and the full Name for folders and URLs. Later
    /// truncation of Name does not change it, and it stays null when the location is not found.
    /// </summary>
    private string _baseName;

    public IAttachmentDestination Destination { get; set; }

    public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportKind Kind { get; private set; }

    public string Location { get; private set; }

    public string Name { get; set; }

    /// <summary>
    /// Recomputed from the current Name on every read, so it follows any later change to Name.
    /// </summary>
    public string SafeName => WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.__x__xx__xx_xx__x___x_x(this.Name, false, true);

    public string Subpath { get; set; }

    public DateTime LastWriteTimeUtc { get; set; }

    public long Length { get; set; }

    public bool IsSubItem { get; set; }

    public bool IsHandled { get; set; }

    public IEnumerable<ImportWarning> Errors => this._errors;

    public bool IsValid { get; private set; }

    public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.CreationMode NameHandling { get; private set; }

    private readonly List<ImportWarning> _errors = new List<ImportWarning>();

    public AttachmentCandidate(
      string location,
      bool truncateLongNames,
      WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.CreationMode nameHandling,
      string displayName = null)
    {
      this.IsValid = true;
      this.Location = location;
      this.NameHandling = nameHandling;
      Uri result;
      // A relative or malformed string leaves IsValid false with no warning, Kind at its default
      // and Name null.
      if (!Uri.TryCreate(location, UriKind.Absolute, out result))
      {
        this.IsValid = false;
      }
      else
      {
        if (result.IsFile)
        {
          bool isFile = true;
          // Location switches to the native path here, even if none of the lookups below finds
          // anything.
          this.Location = location = result.LocalPath;
          if (!Directory.Exists(location) && !File.Exists(location))
          {
            string suffixed = location + AttachmentCandidate.Unscramble("\u00A0", "ë°\u00A0C%ß\u001Dûn\u0005");
            if (Directory.Exists(suffixed) || File.Exists(suffixed))
            {
              this.Location = location = suffixed;
            }
            else
            {
              // This is the last fallback, for escaped names; for example "My%20Notes.txt" becomes
              // "My Notes.txt".
              string path = WebUtility.UrlDecode(location);
              if (Directory.Exists(path) || File.Exists(path))
                this.Location = location = path;
            }
          }
          // Checked before File.Exists, so a path that exists as a directory is always treated as
          // a folder.
          if (Directory.Exists(location))
          {
            this.Kind = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportKind.LocalFolder;
            this.Name = new DirectoryInfo(location).Name;
            this.Subpath = this.Name;
            this._baseName = this.Name;
            isFile = false;
          }
          else if (File.Exists(location))
          {
            FileInfo fileInfo = new FileInfo(location);
            this.Kind = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportKind.LocalFile;
            this.Name = Path.GetFileName(location);
            this.Subpath = this.Name;
            this.Length = fileInfo.Length;
            this.LastWriteTimeUtc = fileInfo.LastWriteTimeUtc;
            this._baseName = Path.GetFileNameWithoutExtension(location);
            isFile = true;
          }
          else
          {
            this._errors.Add(ImportWarning._x____xxxx_xxx_xx__xxx_);
            this.IsValid = false;
          }
          // Runs even when the path exists, so an existing 1030-character path keeps its Kind but
          // is invalid.
          if (location.Length > 1024)
          {
            this._errors.Add(ImportWarning._x_x_x_xxxxxx__xx_x_xxx);
            this.IsValid = false;
          }
          // IsValid is tested first because Name is still null when neither a file nor a folder
          // was found.
          if (this.IsValid && this.Name.Length > 150 && truncateLongNames)
          {
            this.Name = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x__xx_xx_____xxx___x_._x___xx_________xxxxx_xx(this.Name, 150, isFile);
            // Subpath is reset to the truncated Name, while _baseName keeps the untruncated value.
            this.Subpath = this.Name;
          }
        }
        else
        {
          this.Kind = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportKind.URL;
          if (location.Length > 1024)
          {
            this._errors.Add(ImportWarning._x_x_x_xxxxxx__xx_x_xxx);
            // Unlike a local path, an overlong URL is cut to 1024 characters and stays valid. Only
            // this branch sets Subpath for a URL; otherwise it stays null.
            this.Location = location.Substring(0, 1024);
            this.Subpath = this.Location;
          }
          // A supplied displayName wins over the name derived from Location, and a blank result
          // falls back to Location itself.
          this.Name = displayName ?? WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.__xxxx____xxx_xx__x_x_(this.Location);
          if (string.IsNullOrWhiteSpace(this.Name))
            this.Name = this.Location;
          this._baseName = this.Name;
        }
      }
    }

    internal void FlagSubpathTooLong()
    {
      this.IsValid = false;
      this._errors.Add(ImportWarning.__x___xx_xx_xx_x__x____x);
    }

    public bool Attach(
      ___x__x_x____xxxx__x_xxx target,
      bool silent)
    {
      return this.Destination._x____x___xx_xxxx_xxx___(target, this._baseName, silent);
    }

    /// <summary>
    /// Applies a position-dependent XOR mask. The seed is the sum of the first four key characters,
    /// and character i is XORed with (seed + 7 × i) mod 255, so the same call applied twice
    /// restores the text. For example, a seed of 100 gives masks 100, 107 and 114, and at index 40
    /// it gives 380 mod 255 = 125.
    /// </summary>
    private static string Unscramble(
      string text,
      string key)
    {
      char ch = (char) ((int) key[0] + (int) key[1] + (int) key[2] + (int) key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ (uint) (int) ((int) ch + index * 7) % (uint) byte.MaxValue);
      return new string(charArray);
    }
  }
}
