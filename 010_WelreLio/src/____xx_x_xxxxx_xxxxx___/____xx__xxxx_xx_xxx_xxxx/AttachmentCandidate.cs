/*
 * Describes a single attachment source, a local file, a folder or a URL, and works out its kind,
 * names, size and validity when it is constructed. A location that parses as a file URI is mapped
 * to a local path; if nothing exists there, the code tries a suffixed form and then a URL-decoded
 * form. Any other absolute URI becomes a Url item named after the description or a name derived
 * from it. Problems are collected in an error list and also clear IsValid. The destination is
 * assigned after construction and is used by CheckDestination.
 */
namespace WelreLio.____xx_x_xxxxx_xxxxx___.____xx__xxxx_xx_xxx_xxxx
{
    public sealed class AttachmentCandidate
    {
        private string _baseName;

        public IAttachmentDestination Destination
        {
            get;
            set;
        }

        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_ Kind
        {
            get;
            private set;
        }

        public string Location
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            set;
        }

        public string SanitizedName
        {
            get
            {
                // Computed from Name each time it is read, so it follows any later change to Name.
                return WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx.__xx_x_xx_x_xx_x__x_xxx_(Name, false, true);
            }
        }

        public string DisplayName
        {
            get;
            set;
        }

        public System.DateTime ModifiedUtc
        {
            get;
            set;
        }

        public long Size
        {
            get;
            set;
        }

        public bool IsNested
        {
            get;
            set;
        }

        public bool IsMarked
        {
            get;
            set;
        }

        /// <summary>
        /// Exposes the internal list itself; it starts empty and gains entries from the constructor
        /// or MarkNameTooLong.
        /// </summary>
        public System.Collections.Generic.IEnumerable<__xxx__x____xxxxx__xx_x> Errors
        {
            get
            {
                return _errors;
            }
        }

        public bool IsValid
        {
            get;
            private set;
        }

        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x____x_x______xxxx__x Options
        {
            get;
            private set;
        }

        /// <summary>
        /// IsValid starts out true and is cleared by each failing check; a string that is not an
        /// absolute URI leaves Kind and Name unset.
        /// </summary>
        public AttachmentCandidate(string location, bool truncateLongNames, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x____x_x______xxxx__x options, string description = null)
        {
            IsValid = true;
            Location = location;
            Options = options;
            System.Uri uri;
            if (!System.Uri.TryCreate(location, System.UriKind.Absolute, out uri))
            {
                IsValid = false;
                return;
            }
            if (uri.IsFile)
            {
                bool isFile = true;
                // From here on the local path is used, both for Location and for every existence
                // check.
                Location = location = uri.LocalPath;
                if (!System.IO.Directory.Exists(location) && !System.IO.File.Exists(location))
                {
                    // The suffixed form is tried before the URL-decoded one, and the first form
                    // that exists replaces the location.
                    string withSuffix = location + Decode("B", "¥\u0011î¼Ý<oG0Õ");
                    if (System.IO.Directory.Exists(withSuffix) || System.IO.File.Exists(withSuffix))
                    {
                        Location = location = withSuffix;
                    }
                    else
                    {
                        string decoded = System.Net.WebUtility.UrlDecode(location);
                        if (System.IO.Directory.Exists(decoded) || System.IO.File.Exists(decoded))
                        {
                            Location = location = decoded;
                        }
                    }
                }
                if (System.IO.Directory.Exists(location))
                {
                    Kind = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_.Folder;
                    Name = new System.IO.DirectoryInfo(location).Name;
                    DisplayName = Name;
                    _baseName = Name;
                    isFile = false;
                }
                else if (System.IO.File.Exists(location))
                {
                    System.IO.FileInfo info = new System.IO.FileInfo(location);
                    Kind = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_.File;
                    Name = System.IO.Path.GetFileName(location);
                    DisplayName = Name;
                    Size = info.Length;
                    ModifiedUtc = info.LastWriteTimeUtc;
                    // For a file, the base name leaves out the extension, while folders and URLs
                    // use their full Name; this base name is what CheckDestination sends on.
                    _baseName = System.IO.Path.GetFileNameWithoutExtension(location);
                    isFile = true;
                }
                else
                {
                    _errors.Add(__xxx__x____xxxxx__xx_x.____x__x__x____x__x_x_x);
                    IsValid = false;
                }
                // The 1024-character limit applies to the resolved local path.
                if (location.Length > 1024)
                {
                    _errors.Add(__xxx__x____xxxxx__xx_x.____xx_xxx__x___x_x__x_);
                    IsValid = false;
                }
                // IsValid is tested first so that Name.Length is not read when nothing was found
                // and Name is still null; an over-long name is shortened to 150 characters and the
                // constructor returns.
                if ((IsValid && Name.Length > 150) & truncateLongNames)
                {
                    Name = WelreLio._xxxxxx___xxx____xx_x__x.__xx_x_x_____xxxx____xx_._xxxx____xx______(Name, 150, isFile);
                    DisplayName = Name;
                    return;
                }
            }
            else
            {
                Kind = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___x_xxx________x___x_x_.Url;
                // An over-long URL is recorded as an error without clearing IsValid, and Location
                // and DisplayName are cut to the first 1024 characters.
                if (location.Length > 1024)
                {
                    _errors.Add(__xxx__x____xxxxx__xx_x.____xx_xxx__x___x_x__x_);
                    Location = location.Substring(0, 1024);
                    DisplayName = Location;
                }
                // The description takes precedence over a name derived from the URL; a blank
                // result falls back to the location itself.
                Name = description ?? WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._xx__x____x_xx_xx___x__x(Location);
                if (string.IsNullOrWhiteSpace(Name))
                {
                    Name = Location;
                }
                _baseName = Name;
            }
        }

        /// <summary>
        /// Called by the batch when a nested item's relative path is longer than 150 characters.
        /// </summary>
        internal void MarkNameTooLong()
        {
            IsValid = false;
            _errors.Add(__xxx__x____xxxxx__xx_x.__xxx____xx_xxxx_xx_xx_x);
        }

        /// <summary>
        /// Needs Destination to be set first, and forwards the base name rather than Name or
        /// DisplayName.
        /// </summary>
        public bool CheckDestination(_xxx__xxx__x____x____x__ target, bool replace)
        {
            return Destination._xxx__xxx_xx_xxx_xx___x(target, _baseName, replace);
        }

        private readonly System.Collections.Generic.List<__xxx__x____xxxxx__xx_x> _errors = new System.Collections.Generic.List<__xxx__x____xxxxx__xx_x>();

        /// <summary>
        /// Same per-character XOR decoding as in the batch: a seed from the first four key
        /// characters, plus 7 for each position, modulo 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
