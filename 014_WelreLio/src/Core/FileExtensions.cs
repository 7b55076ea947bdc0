/*
 * Classifies media items and file names by extension, content type and file signature, comparing
 * them against lookup strings that Decode produces when the type is initialized. IsDocumentFile,
 * IsArchiveFile and IsImageFile each require the file to exist, strip the dot that
 * Path.GetExtension returns, lowercase the rest and look it up in a case-sensitive set.
 * GetFileKind combines these checks with caller-supplied audio and video predicates. It tests
 * cloud items mainly by name and local items against the disk, and returns the first matching
 * FileKind in a fixed priority order. BuildDisplayName and GetDiscNumber turn a release name into
 * a display string, and IsSupportedUrlAsync accepts a URL whose response content type
 * GetExtensionForContentType can map.
 */
using System.Threading.Tasks;
using System.Net;

namespace WelreLio.Core;
public static class FileExtensions
{
	public static readonly string
		ReservedName = Decode ("", "ºùtMæÓí\u0006Ò\u0017");

	/// <summary>
	/// These sets use the default case-sensitive string comparer, so callers lowercase an extension
	/// before calling Contains.
	/// </summary>
	private static readonly HashSet <string> ArchiveExtensions = new HashSet <string> ()
                        {
							Decode ("YEC", "ý£4KYû\u0090\u0083"),

							Decode ("F@U/", "\t\u009B²Ô6<")
                        };

	private static readonly HashSet <string> ImageExtensions = new HashSet <string> ()
                        {
							Decode ("\\\\", "\u008EÕ^n\u0001"),

							Decode ("h[^", "yÊ{\\\u0097M\u0096\u009Cgg¤ÒD")
                        };

    private static readonly HashSet <string> DocumentExtensions = new HashSet <string> ()
                        {
							Decode ("2\u0015\u0005", ""),

							Decode ("l\u007F\u007Fu", ""),

							Decode ("\u001D\u0003\u001B", "ã\u0003Õ±\u000C\u009F¸í"),

							Decode ("\u001F\u0012\u001B", "Y1C¡Ýß}r¡ã\u009Aü")
                        };

    /// <summary>
    /// Returns false for a missing file or a name without an extension, and otherwise tests the
    /// extension against DocumentExtensions.
    /// </summary>
    public static bool IsDocumentFile (string localFilePath)
    {
        if (!File.Exists (localFilePath))
        {
			return false;
        }

        string			extension	=	Path.GetExtension (localFilePath);

        // Path.GetExtension includes the leading dot, so a length of 1 or less means there is no
        // usable extension; "a.TXT" yields ".TXT" and then "txt".
        if (extension.Length > 1)
        {
            extension				=	extension [1..].ToLower ();

			return DocumentExtensions.Contains (extension);
        }

        return false;
    }
    /// <summary>
    /// XOR is its own inverse, so running the same routine on its output with the same key restores
    /// the input.
    /// </summary>
    private static string Decode(string text, string key)
 {
     // The seed is the sum of the first four key characters, so the key needs at least four
     // characters; the cast to char keeps the sum modulo 65536.
     char		seed	=	(char)(key [0] +  key [1] +  key [2] +  key [3]);
     var 		chars  	= 	text.ToCharArray();

     for (int 	index	=	0; index < chars.Length; index++)
	 {
		// Because % binds tighter than ^, each character is XORed with (seed + 7·index) % 255, a
		// value from 0 to 254; with a seed of 300, index 2 uses (300 + 14) % 255 = 59.
		chars [index] 	= 	(char)(chars [index] ^
			(seed + index * 7) % 255);
	 }

     return new string(chars);
 }

    /// <summary>
    /// Follows the same existence, dot-stripping and lowercasing steps as IsDocumentFile, but tests
    /// ArchiveExtensions.
    /// </summary>
    public static bool IsArchiveFile (string filePath)
    {
        if (!File.Exists (filePath))
        {
			return false;
        }

        string			extension	=	Path.GetExtension (filePath);

        if (extension.Length > 1)
        {
            extension				=	extension [1..].ToLower ();

			return ArchiveExtensions.Contains (extension);
        }

        return false;
    }

    /// <summary>
    /// Follows the same steps as IsDocumentFile, but tests ImageExtensions.
    /// </summary>
    public static bool IsImageFile (string filePath)
    {
        if (!File.Exists (filePath))
        {
			return false;
        }

        string			extension	=	Path.GetExtension (filePath);

        if (extension.Length > 1)
        {
            extension				=	extension [1..].ToLower ();

			return ImageExtensions.Contains (extension);
        }

        return false;
    }

    /// <summary>
    /// Tests only the suffix of the name, ignoring case, and never touches the disk.
    /// </summary>
    public static bool IsDiscImageName (string fileName)
    {
        return		fileName.EndsWith
            		(Decode("b#>\u0007", "\u0080\u007FWô"), StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Compares the signature that PathHelper returns for the name with three decoded values using
    /// ordinal string equality.
    /// </summary>
    public static bool IsProtectedFormat (string fileName)
    {
		string signature = Utilities.PathHelper.GetFileSignature (fileName);

		return	signature == Decode("\u001B\u001D\u0016çæ¾ôñÈ", "ñ÷¦ÜÄO7Õ") ||
				signature == Decode("", "Ô§4ù!\u008Cê\\E") ||
				signature == Decode("", "ý ¢\u0098É+à");
    }
    public static bool IsVideoFileName(string fileName)
 {
		// Lowercasing uses the current culture, and EndsWith(string) also compares in the current
		// culture.
		string lowerName	=	fileName.ToLower	();

		if (lowerName.EndsWith (Decode("", "¿ï\r(Ãëäö\u001BBÁ")) ||
			lowerName.EndsWith (Decode("°ÂÅÕ", "¡íÐ>zÔò\u0080")) ||
			lowerName.EndsWith (Decode("\u007F(1\u0001", "k\u0081\t[|ò#ëÜÝç¸")) ||
			lowerName.EndsWith (Decode("Â\u0099\u008Agn", "1\u009D\u007F\u009E¸>:sç_FéX$ÐÖ\u008C©")) ||
			lowerName.EndsWith (Decode("\nAB^", "=ÙÌ@6°£ì\u0097Ê\u000Bq/")) ||
			lowerName.EndsWith (Decode("\u009CÊ¶\u00A0", "¨Ì_Ý\u0004é\u000CÌ\u0083ø¡÷CÊ")))
		{
			return true;
		}

		return false;
 }

	/// <summary>
	/// Maps a content type to a file extension, or null when it is not known.
	/// </summary>
	public static string GetExtensionForContentType (string       contentType)
	{
		string		extension     =		null;

		// The checks are separate ifs rather than else-ifs, so when a content type contains
		// several markers, the last matching one sets the result; Contains here is ordinal and
		// case-sensitive.
		if (contentType.Contains (Decode("", "Iê.e\u0010")))
		{
			extension     =	Decode("\u0004[HX", "");
        }

		if (contentType.Contains (Decode("äùúÅÌ\u009FÇÐ¢", "P\u0082[_ºx]\u0097k¶vB:æä\u0017")))
        {
			extension     =	Decode("N\u0017\0\u0012", "âÐäÇÍ/e");
        }

		if		   (contentType.Contains (Decode("*'0?:I\n\u001D\u001D", "ûÆö\u0089R<\u0093-")))
        {
			extension     =	Decode("\u0087×ÞØ", "p·î\u0092ï_\u008Eô");
        }

		if (contentType.Contains (Decode("", "\\ºGr^®")))
        {
			extension     =	Decode("\u009CÛ\u00AD·", "Îàç\u001BüÁ\u001B÷Zþ");
        }

		if (contentType.Contains (Decode("", "x~\u0084¬M«ªùÓ\u000C¯@`")))
        {
			extension     =	Decode("â\u00A0¬\u0086", "");
        }

		return extension;
	}

	/// <summary>
	/// Builds a display name from a release name.
	/// </summary>
	/// <param name="name"> string   </param>
	/// <returns> string   </returns>
    public static string BuildDisplayName  (string       name)
    {
		string displayName       =  null;

		// ParseTitle returns the title and reports the release type through the out parameter, and
		// the branches below use that type to choose a format.
		string title = Utilities.MediaHelper.ParseTitle(name, out string releaseType);

        // The disc number is read even for formats that do not use it; it is 0 when no disc marker
        // is found.
        int    discNumber   =  GetDiscNumber (name);

		// The result stays null when there is no title or when the release type matches none of
		// the three decoded values.
		if (title is not null)
		{
			if		(releaseType == Decode("dK^FLn%+", "PûüÓÌìz"))
				{
				displayName      =  Decode("", "") + title + Decode("\u009CÙÅÙÍ²ð", "") + discNumber.ToString() + Decode("", "@:\u0084Ã#\u000EQ=");
				}
			else if (releaseType == Decode("09\"r\u001A\u0005\u0004\u000C\näèºøÍÄ", "Ë»sL×^AÂZÝ"))
				{
				displayName      =  Decode("", "¸Y0\u0096Æ>«\u0012wò¬") + title + Decode("\u001BXFX23s", "ROd\u001E-5»") + discNumber.ToString() + Decode("8\u0006KFZ/,28,\u0001\t\u0001G¦¸¨¨¡\u008BÂÔË¡ª«ë", "H\u00805!ÚG");
				}
			else if (releaseType == Decode("", ""))
				{
				displayName      =  Decode("¹åõèÀÅÊ\u0096Î¶¨ïþ\u0088\u0093\u009A\u0085\u008F>$=iLFWPNm<85:\tC\u0017\u0014ï¦æþúÀÃ\u009C", "\u00010Î\u0085É{â") + title + Decode("", "");
				}
		}

		return displayName;
    }

	/// <summary>
	/// Reads the number that follows the disc marker in a name.
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	private static int GetDiscNumber (string name)
    {
		int		number      =	0;
		int		index       =	name.IndexOf (Decode("×\u0097", ""), StringComparison.InvariantCultureIgnoreCase);

		if (index == -1)
		{
			return	number;
		}

		// Skips the two-character marker so that parsing starts right after it.
		index     +=	2;

		// The whole remainder must parse as an integer, otherwise number is 0: with the marker at
		// index 5, parsing starts at 7, so "3" gives 3 but "3 extra" gives 0, and a marker at the
		// very end leaves an empty string and 0.
		int.TryParse (name[index..], out number);

		return	number;
    }

	public static async Task <bool>  IsSupportedUrlAsync (string url, int timeout)
    {
		HttpWebResponse					response  =	await Utilities.MediaHelper.GetResponseAsync (url, timeout);

        if (response == null)
        {
            return false;
        }

        var			contentType  =	response.ContentType;

        // The response is closed as soon as its content type has been read, before that type is
        // mapped.
        response.Close();
		if (GetExtensionForContentType (contentType) is not null)
		{
			return true;
		}

		return false;
    }

    /// <summary>
    /// The checks run in priority order and the first match wins, so a file that is both video and
    /// audio reports Video.
    /// </summary>
    public static FileExtensions.FileKind GetFileKind (MediaItem            item,
														 bool                 allowRemote,
														 bool                 allowDiscImages,
														 Func <string, bool>  isAudioExtension,
														 Func <string, bool>  isVideoExtension)
	{
       // The extension is lowercased with the invariant culture, and the dot is removed only when
       // something follows it, so a path without an extension leaves it empty.
       string			extension    = Path.GetExtension (item.LocalPath).ToLowerInvariant ();

       if (extension.Length > 1)
       {
            extension  = extension [1..];
       }

        bool            isDiscExtension  = extension    == Decode("¶©²", "\u0018\u0019l)");
        // The audio and video predicates are called only for a non-empty extension.
        bool			isAudio          = extension.Length > 0 && isAudioExtension    (extension);
        bool			isVideo          = extension.Length > 0 && isVideoExtension    (extension);
        // PlaylistExtension is compared without its first character, which matches the dot-less
        // extension computed above.
        bool            isPlaylist       = extension    == FileConstants.PlaylistExtension.Substring    (1);

        // Cloud items that pass IsMediaName are classified without any existence check; the disc
        // image and protected checks use item.Name, while the audio and video checks use the
        // extension of LocalPath.
        if (item.MountPointType    == Definitions.MountPointType.Cloud
			&& Utilities.PathHelper.IsMediaName (item.Name))
        {
            if (allowRemote)
            {
                if (isVideo)
                {
                    return  FileExtensions.FileKind.Video;
                }

                if (isAudio)
                {
                    return  FileExtensions.FileKind.Audio;
                }

                if (IsDiscImageName (item.Name))
                {
                    return  FileExtensions.FileKind.DiscImage;
                }

                // Protected is reported only outside the basic edition, and in that edition such
                // names fall through to Document.
                if (!MachineInfo.IsBasicEdition && IsProtectedFormat (item.Name))
                {
                    return  FileExtensions.FileKind.Protected;
                }

                if (IsExcluded (item.Name))
                {
                    return  FileExtensions.FileKind.Unknown;
                }

                return			FileExtensions.FileKind.Document;
            }

            return			FileExtensions.FileKind.Unknown;
        }


        // Six mount point types count as local; Cloud and any other type skip the disk-based
        // branches below.
        bool			isLocal  =
									item.MountPointType == Definitions.MountPointType.Fixed ||
									item.MountPointType == Definitions.MountPointType.Removable ||
									item.MountPointType == Definitions.MountPointType.Network ||
									item.MountPointType == Definitions.MountPointType.Optical ||
									item.MountPointType == Definitions.MountPointType.RamDisk ||
									item.MountPointType == Definitions.MountPointType.Mounted;
		// A local item whose file is absent is reported as Missing before any extension-based
		// check.
		if (isLocal && !File.Exists (item.LocalPath))
        {
			return			FileExtensions.FileKind.Missing;
        }

		// A disc image extension takes precedence over video and audio, and it gives Unknown when
		// disc images are not allowed.
		if (isLocal & isDiscExtension)
        {
			if (!allowDiscImages)
            {
				return		FileExtensions.FileKind.Unknown;
            }

			return			FileExtensions.FileKind.DiscImage;
        }
		if (isLocal & isVideo)
        {
			return			FileExtensions.FileKind.Video;
        }
		if (isLocal & isAudio)
        {
			return			FileExtensions.FileKind.Audio;
        }
		if (isLocal && IsImageFile (item.LocalPath))
        {
			return			FileExtensions.FileKind.Image;
        }
		// Because && binds tighter than ||, IsDocumentFile is tested even when isLocal is false;
		// the inner test then reports Archive ahead of Document.
		if (isLocal && IsArchiveFile (item.LocalPath) || IsDocumentFile (item.LocalPath))
        {
			if (IsArchiveFile (item.LocalPath))
            {
				return		FileExtensions.FileKind.Archive;
            }

            return FileExtensions.FileKind.Document;
        }
		if (isLocal & isPlaylist)
        {
			return			FileExtensions.FileKind.Playlist;
        }

		return				FileExtensions.FileKind.Unknown;
    }

	public static bool IsExcluded (string name)
	{
		return false;
	}

	/// <summary>
	/// These are the kinds that GetFileKind returns.
	/// </summary>
	public enum FileKind
	{
		Unknown,
		Document,
		Image,
		DiscImage,
		Protected,
		Audio,
		Video,
		Playlist,
		Stream,
		Archive,
		Missing
	}
}
