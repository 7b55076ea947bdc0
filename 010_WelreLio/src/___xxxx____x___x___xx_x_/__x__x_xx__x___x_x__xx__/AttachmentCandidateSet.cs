/*
 * Builds the list of candidates for one import request. The constructor first goes through the
 * sources marked Move, clearing the read-only attribute of files and checking whether each can be
 * moved. The first one that cannot be moved is reported to the user, switched to Copy in the
 * shared TransferModes dictionary and logged, and checking stops there. The constructor then
 * creates one candidate and one fresh destination per input path. For each valid local folder not
 * imported as Link, it walks the tree breadth first and adds sub-item candidates that share that
 * folder's destination. AllValid and Errors summarise all candidates.
 */
using System.IO;
#nullable disable
namespace WelreLio.___xxxx____x___x___xx_x_.__x__x_xx__x___x_x__xx__
{
  public sealed class AttachmentCandidateSet
  {
    /// <summary>
    /// A read-only view over the live list, so callers see later additions but cannot add or remove
    /// candidates.
    /// </summary>
    public System.Collections.Generic.IReadOnlyCollection<AttachmentCandidate> Candidates => (System.Collections.Generic.IReadOnlyCollection<AttachmentCandidate>) this._candidates.AsReadOnly();

    /// <summary>
    /// This is the dictionary passed in, not a copy, so changes the constructor makes to Copy are
    /// visible to the caller. Every input path, after prefix handling, must be a key, or the lookup
    /// throws KeyNotFoundException.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource> TransferModes { get; private set; }

    public ImportConflictResolution Target { get; private set; }

    public bool IsSilent { get; private set; }

    /// <summary>
    /// Also true for an empty set.
    /// </summary>
    public bool AllValid => System.Linq.Enumerable.Count<AttachmentCandidate>((System.Collections.Generic.IEnumerable<AttachmentCandidate>) this._candidates, (System.Func<AttachmentCandidate, bool>) (candidate => !candidate.IsValid)) == 0;

    /// <summary>
    /// Evaluated again on each enumeration, yielding warnings in candidate order.
    /// </summary>
    public System.Collections.Generic.IEnumerable<ImportWarning> Errors => System.Linq.Enumerable.SelectMany<AttachmentCandidate, ImportWarning>((System.Collections.Generic.IEnumerable<AttachmentCandidate>) this._candidates, (System.Func<AttachmentCandidate, System.Collections.Generic.IEnumerable<ImportWarning>>) (candidate => candidate.Errors));

    public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.CreationMode NameHandling { get; private set; }

    /// <summary>
    /// Writes the attributes only when ReadOnly is set, and keeps every other flag.
    /// </summary>
    private static void RemoveReadOnlyAttribute(string path)
    {
      FileAttributes attributes = File.GetAttributes(path);
      if ((attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
        return;
      attributes &= ~FileAttributes.ReadOnly;
      File.SetAttributes(path, attributes);
    }

    /// <summary>
    /// Uses the same mask routine as AttachmentCandidate: the seed is the sum of the first four key
    /// characters, and each character is XORed with (seed + 7 × i) mod 255.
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

    public AttachmentCandidateSet(
      System.Collections.Generic.IEnumerable<string> paths,
      System.Collections.Generic.Dictionary<string, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource> transferModes,
      ImportConflictResolution target,
      WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x._xxxxx_x__xx___xxxx_ session,
      WelreLio._xxxxxx__x_xxxxx__xxx__.IUserInteraction dialogs,
      System.Func<IAttachmentDestination> createDestination,
      WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.CreationMode nameHandling = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx.CreationMode.Default,
      string displayName = null,
      bool isSilent = false)
    {
      this._candidates = new System.Collections.Generic.List<AttachmentCandidate>();
      this.TransferModes = transferModes;
      this.Target = target;
      this.NameHandling = nameHandling;
      this.IsSilent = isSilent;
      // Filled by the folder check through ref and used only in the log message.
      string blocker = null;
      // The keys are copied into a list first, so the loop body can reassign dictionary entries
      // while it runs.
      foreach (
        string path in System.Linq.Enumerable.ToList<string>(System.Linq.Enumerable.Select<System.Collections.Generic.KeyValuePair<string, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource>, string>(System.Linq.Enumerable.Where<System.Collections.Generic.KeyValuePair<string, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource>>((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource>>) this.TransferModes, (System.Func<System.Collections.Generic.KeyValuePair<string, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource>, bool>) (entry => entry.Value == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource.Move)), (System.Func<System.Collections.Generic.KeyValuePair<string, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource>, string>) (entry => entry.Key))))
      {
        if (File.Exists(path))
        {
          // Clears the read-only attribute on disk before the check, and leaves it cleared even
          // when the move is then refused.
          AttachmentCandidateSet.RemoveReadOnlyAttribute(path);
          if (WelreLio._xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x.__xx__xx__x_x_xx__x_x_x_(path) == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.PathStatus.Ok)
            continue;
          dialogs.__x__xxx_xx___xx___x____(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(AttachmentCandidateSet.Unscramble("", ""), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(AttachmentCandidateSet.Unscramble("þ°»¿¥ð¦\u0083\u0083\u0093gmYymQIR^\u000E.\u00029+\u0001\u000F4\u0010ìâÃôåÁÏý×Ü\u00AD¨°", "\u000E$´Ôw\u0080çBÝ"), 0, false));
          // Falls back to Copy, so the import goes ahead without moving the source.
          this.TransferModes[path] = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource.Copy;
          AttachmentCandidateSet.Log.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(AttachmentCandidateSet.Unscramble(" \u0012æòáýüÒÈÐ\u009B§±³²®\u0091\u0085\u009C\u0094\"~x~r@\u000CW_--;?3\u0003K", "\u000C\u0082\u00A0FÂ"), path, AttachmentCandidateSet.Unscramble("1\u0006k]W'i=6'E\u000E\u0016Zóíîò°ËÅÞÀà¨¼õµ\u008DÊ\u0084\u008Be'll<BD^LW#?t:\u0012\u0019\u001C\u001E\u001DäøúõÏ", "ÛYÃ&é¤¯F#¡®\u0016®ä")), System.Array.Empty<object>()), 73);
          // Only the first refused source is reported; Move entries after it are not checked.
          // Paths that are neither a file nor a folder keep Move.
          break;
        }
        if (Directory.Exists(path) && WelreLio._xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x._x_____x______xxx_xx__x(path, ref blocker) != WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.PathStatus.Ok)
        {
          dialogs.__x__xxx_xx___xx___x____(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(AttachmentCandidateSet.Unscramble("\u0017+\u0012\u0008\u001C[+âøÿññÁùÝÏ®¬", ""), 0, false), WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(AttachmentCandidateSet.Unscramble("", "~î÷æ"), 0, false));
          this.TransferModes[path] = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource.Copy;
          AttachmentCandidateSet.Log.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(AttachmentCandidateSet.Unscramble("", "PÌøá¸ì\u008DÁÇ"), blocker, AttachmentCandidateSet.Unscramble("\u0089\u008EóÕ¯¯ñµ¾\u009FÍ\u0096\u009E#xty{\u000BBZW;i?%~\u000C\u0002S\u000Fòí¯ôä\u0084ÊÜÖ´¯«§ü\u0082\u009A\u0081\u0094idoauLD", "ÞÔ~u>\u0098\u000BOo\u008D¯Ijt\u0090")), System.Array.Empty<object>()), 83);
          break;
        }
      }
      foreach (string input in paths)
      {
        string str = input;
        // On a prefix match, the first seven characters are dropped. On Windows, one more leading
        // character may be removed and a fixed substring replacement is applied.
        if (str.StartsWith(AttachmentCandidateSet.Unscramble("", "òK\r¼Xd>"), System.StringComparison.InvariantCultureIgnoreCase))
        {
          str = str.Substring(7);
          if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows)
          {
            if (str.StartsWith(AttachmentCandidateSet.Unscramble("7", "!ÓÊX÷ÊV\"ß\u0093Ò\u008F2"), System.StringComparison.InvariantCultureIgnoreCase))
              str = str.Substring(1);
            str = str.Replace(AttachmentCandidateSet.Unscramble("\u000B", ",,,,"), AttachmentCandidateSet.Unscramble("ü", "¨ÒÉ[\u009C}MÃÈÓ$"));
          }
        }
        // Each top-level path gets its own destination, and everything found under a folder reuses
        // it.
        IAttachmentDestination attachmentDestination = createDestination();
        // Names are truncated unless the source is linked. The lookup uses the normalised path.
        AttachmentCandidate attachment = new AttachmentCandidate(str, this.TransferModes[str] != WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource.Link, nameHandling, displayName);
        attachment.Destination = attachmentDestination;
        this._candidates.Add(attachment);
        // Linked folders and invalid ones are added on their own, without their contents.
        if (attachment.IsValid && this.TransferModes[str] != WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource.Link && attachment.Kind == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportKind.LocalFolder)
        {
          // Subpaths are taken relative to the folder's parent, so they start with the folder's
          // own name. For C:\Data\Photos, the parent C:\Data has 7 characters, so
          // C:\Data\Photos\a.jpg is cut at 8 to "Photos\a.jpg", which becomes "Photos/a.jpg". For
          // a parent of D:\, the trailing separator puts the cut at 3.
          string archivesubpath = new DirectoryInfo(str).Parent.FullName;
          System.Collections.Generic.Queue<string> queue = new System.Collections.Generic.Queue<string>();
          queue.Enqueue(str);
          // Breadth-first walk: a directory's files are added before its subdirectories, and each
          // subdirectory is added and then queued.
          while (queue.Count > 0)
          {
            string directory = queue.Dequeue();
            // A directory that disappeared after being queued is logged and skipped, and the walk
            // continues.
            if (!Directory.Exists(directory))
            {
              AttachmentCandidateSet.Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(AttachmentCandidateSet.Unscramble("®\u0083\u0082\u008Biii5xJXT[K)?-{\u0015\0\u001C\u001B^çé³éÊÁßÆØ\u00A0ñò", "Tn\u009B\u0085"), directory), System.Array.Empty<object>()), 118);
            }
            else
            {
              foreach (string file in Directory.EnumerateFiles(directory))
              {
                // Entries whose names start with a dot are skipped, and dot-folders are never
                // descended into.
                if (Path.GetFileName(file)[0] != '.')
                {
                  string setSubpath = file.Substring(archivesubpath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? archivesubpath.Length : archivesubpath.Length + 1);
                  if (Path.DirectorySeparatorChar == '\\')
                    setSubpath = setSubpath.Replace('\\', '/');
                  AttachmentCandidate subAttachment = new AttachmentCandidate(file, true, nameHandling, displayName);
                  // Replaces the Subpath the constructor set with the path relative to the top
                  // folder's parent.
                  subAttachment.Subpath = setSubpath;
                  subAttachment.IsSubItem = true;
                  subAttachment.Destination = attachmentDestination;
                  // The limit applies to the relative subpath. An overlong item is still added but
                  // marked invalid, which makes AllValid false.
                  if (setSubpath.Length > 150)
                    subAttachment.FlagSubpathTooLong();
                  this._candidates.Add(subAttachment);
                }
              }
              foreach (string directory1 in Directory.EnumerateDirectories(directory))
              {
                if (Path.GetFileName(directory1)[0] != '.')
                {
                  string setSubpath = directory1.Substring(archivesubpath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? archivesubpath.Length : archivesubpath.Length + 1);
                  if (Path.DirectorySeparatorChar == '\\')
                    setSubpath = setSubpath.Replace('\\', '/');
                  AttachmentCandidate attachment1 = new AttachmentCandidate(directory1, true, nameHandling, displayName);
                  attachment1.Subpath = setSubpath;
                  attachment1.IsSubItem = true;
                  attachment1.Destination = attachmentDestination;
                  if (setSubpath.Length > 150)
                    attachment1.FlagSubpathTooLong();
                  this._candidates.Add(attachment1);
                  // Queued only after its candidate is added, so a folder's candidate always comes
                  // before its contents.
                  queue.Enqueue(directory1);
                }
              }
            }
          }
        }
      }
    }

    private readonly System.Collections.Generic.List<AttachmentCandidate> _candidates;

    private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(AttachmentCandidateSet.Unscramble("¾\u0099\u009DBuo|r\ri^JZh\u000C /\u0003\n\u0018\u001A\u001BëøÐèÄÉÛßÒª\u0084¢¼\u0092\u0086\u009A\u009C\u0093jL`vUW", "yz\u000FçÂ£#\u009Dßf"));
  }
}
