/*
 * Describes one image lookup entry: the kind of image, the file, download or version ids it
 * belongs to, the requested file name and search term, and a size tolerance. The factory methods
 * each set the kind and the ids that kind needs, then share Initialize to assign a fresh Id, the
 * file name, the tolerance and the search term. Setting Tolerance is the only way to change
 * SizeVariance. The static Matches checks an entry against requested ids and an optional kind.
 */
namespace WelreLio.Core
{
    public class ThumbImage1024
    {
        /// <summary>
        /// Write-only through Tolerance; nothing shown reads it back, and only the SizeVariance
        /// derived from it can be read.
        /// </summary>
        private SizeTolerance _tolerance;

        public System.Guid Id { get; set; }

        public System.Guid FileId { get; set; } // file_0001

        public System.Guid DownloadId { get; set; } // download_0001

        public System.Guid VersionId { get; set; } // version_0001

        public ImageKind Kind { get; set; } // original, bf, Thumb, Map...

        public string FileName { get; set; } // Abungsaufgabe_1.cs

        public int State { get; set; } // 0, OK
        /// <summary>
        /// Turns the tolerance into SizeVariance: Exact 0, Default 1, Big 500, VeryBig 2000, Real
        /// 3000. An undefined enum value also gives 1, the start value of bvr.
        /// </summary>
        public SizeTolerance Tolerance { set {
                _tolerance = value; // Used for searches, where the quality is the same, but the image could be a bit smaller, but still big enough.
                // BigVarianceRetrieval
                int bvr = 1;
                if(_tolerance == SizeTolerance.Exact)
                {
                    bvr = 0; // not used
                }
                else if(_tolerance == SizeTolerance.Default) // default
                {
                    bvr = 1; // this makes sure, images are always the same size
                }
                else if(_tolerance == SizeTolerance.Big) 
                {
                    bvr = 500; // big
                }
                else if (_tolerance == SizeTolerance.VeryBig)
                {
                    bvr = 2000; // very big
                }
                else if (_tolerance == SizeTolerance.Real) 
                { 
                    bvr = 3000; // real
                }
                SizeVariance = bvr;
            } 
        }
        /// <summary>
        /// Stays 0 on an object built with the plain constructor until Tolerance is set; every
        /// factory sets it through Initialize.
        /// </summary>
        public int SizeVariance { get; private set; }

        /// <summary>
        /// True only for State 0 to 99. Because the constructor sets State to -1, a new entry is
        /// invalid until State is assigned.
        /// </summary>
        public bool IsValid { // default false
            get
            {
                return State > -1 && State < 100;
            }
        }

        public ThumbImage1024() {
            State = -1;
        }

        // what the user typed
        public LocalizedText SearchTerm { get; set; } // hello world, das ist der Beispieltext, den Ausgibst

        public int MatchLength { get; set; }

        public LocalizedText Title { get; set; } // Abungsaufgabe

        /// <summary>
        /// Passes this entry to the static Matches, so both forms give the same result.
        /// </summary>
        public bool Matches(System.Guid versionId, System.Nullable<System.Guid> fileId, System.Nullable<System.Guid> downloadId, System.Nullable<ImageKind> kind) // Check if They Are The Same
        {
            return Matches(this, versionId, fileId, downloadId, kind);
        }

        /// <summary>
        /// General entries carry no ids; the static Matches accepts them for any ids whenever the
        /// kind filter allows them.
        /// </summary>
        public static ThumbImage1024 CreateGeneral(string fileName, SizeTolerance tolerance, LocalizedText searchTerm // Abungsaufgabe.cs
        )
        {
            return Initialize(new ThumbImage1024()
            {
                Kind = ImageKind.General,
            },
            fileName,
            tolerance,
            searchTerm);
        }

        public static ThumbImage1024 CreateForFile(string fileName, // file_0001.png
            System.Guid fileId, SizeTolerance tolerance, LocalizedText searchTerm)
        {
            return Initialize(new ThumbImage1024()
            {
                Kind = ImageKind.File,
                FileId = fileId,
            },
            fileName,
            tolerance,
            searchTerm);
        }

        public static ThumbImage1024 CreateForFilePreview(string fileName, // file_0001.png
          System.Guid fileId, SizeTolerance tolerance, LocalizedText searchTerm)
        {
            return Initialize(new ThumbImage1024()
            {
                Kind = ImageKind.FilePreview,
                FileId = fileId,
            },
            fileName,
            tolerance,
            searchTerm);
        }

        /// <summary>
        /// Only this factory sets two ids, because Matches requires both DownloadId and VersionId
        /// to match for Download entries.
        /// </summary>
        public static ThumbImage1024 CreateForDownload(string fileName, // file_0001.png
          System.Guid downloadId, System.Guid versionId, SizeTolerance tolerance, LocalizedText searchTerm)
        {
            return Initialize(new ThumbImage1024()
            {
                Kind = ImageKind.Download,
                DownloadId = downloadId,
                VersionId = versionId,
            },
            fileName,
            tolerance,
            searchTerm);
        }

        public static ThumbImage1024 CreateForVersion(string fileName, // file_0001.png
          System.Guid versionId, SizeTolerance tolerance, LocalizedText searchTerm)
        {
            return Initialize(new ThumbImage1024()
            {
                Kind = ImageKind.Version,
                VersionId = versionId,
            },
            fileName,
            tolerance,
            searchTerm);
        }

        // Gemeinsame Methode // file_0001.png
        private static ThumbImage1024 Initialize(ThumbImage1024 image, string fileName, SizeTolerance tolerance, LocalizedText searchTerm)
        {
            // Every call creates a new Guid, so two entries built with the same arguments still
            // have different Ids.
            image.Id = System.Guid.NewGuid();
            image.FileName = fileName; // übergabe
            image.Tolerance = tolerance;
            image.SearchTerm = searchTerm;

            return image;
        }


        /// <summary>
        /// The numbers in the member comments are the SizeVariance values that the Tolerance setter
        /// assigns.
        /// </summary>
        public enum SizeTolerance
        {
            Exact, // bit genauer, sonst nichts
            Default, // default, selbe und alle größeren
            Big, // 500, selbe und alle größeren
            VeryBig, // 2000, selbe und alle größeren
            Real, // 3000, Real
        }
       

        /// <summary>
        /// A kind given in the request must equal the entry's kind. Past that, General always
        /// matches. File and FilePreview compare FileId, Download compares DownloadId and
        /// VersionId, and Version compares VersionId. Comparing a Guid with a null Guid? is false,
        /// so a File entry never matches when fileId is null.
        /// </summary>
        public static bool Matches(ThumbImage1024 image, System.Guid versionId, System.Nullable<System.Guid> fileId, System.Nullable<System.Guid> downloadId, System.Nullable<ImageKind> kind)
        {
            bool result = false;

            if (kind.HasValue && image.Kind != kind.Value)
            {
                // andere Art, passt nicht
                result = false;
            }
            else if (image.Kind == ImageKind.General)
            {
                result = true;
            }
            else if (image.Kind == ImageKind.File && image.FileId == fileId)
            {
                result = true;
            }
            else if (image.Kind == ImageKind.Download && image.DownloadId == downloadId && image.VersionId == versionId)
            {
                result = true;
            }
            else if (image.Kind == ImageKind.Version && image.VersionId == versionId)
            {
                result = true;
            }
            else if (image.Kind == ImageKind.FilePreview && image.FileId == fileId)
            {
                result = true;
            }
            return result;
        }
    }
}
