/*
 * Lists the file types for which a template file exists, gathering them from the app bundles in
 * the macOS Applications folders of every domain. LoadFileTypes first maps the extensions of a
 * template folder's entries to their paths. It then reads each bundle's Info dictionary in two
 * passes. The first pass goes through the array read into documentTypes, and the second through
 * the declarations read into typeDeclarations. Both passes reduce each entry to a content type, an
 * extension and a description and hand them to AddFileType. AddFileType asks Launch Services for
 * the default handler app, keeps only new extensions that have a template, and attaches that app's
 * icon. GetFileTypes wraps the scan so that any failure the inner catches miss gives an empty
 * list.
 */
namespace LorroTo
{
    using Foundation;
    using Xwt.Drawing;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
    using WelreLio._xxxxxxxxxx____xx_xxxxxx;
    using ObjCRuntime;

#pragma warning disable RECS0165, SS1006
    public class XamarinMacFileTypeAccessor : IFileTypeAccessor
    {
        private static readonly ILogger log = _xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("", "6\u0005ØV\\zt?"));

        /// <summary>
        /// Type names that start with this prefix are reformatted into the description text in the
        /// second pass.
        /// </summary>
        private static readonly string typePrefix = DecodeString("\u0086\u0083\u009EÔcy`{{\u000BEDU3#a", "×¹dïk\u0088Ô\u007Fó@");

        public XamarinMacFileTypeAccessor()
        {
        }

        public List<_xx_x________xxx_xx_x__x> GetFileTypes()
        {
            try
            {
                // All scanning happens here on each call; nothing but templateFiles and the icon
                // cache is kept between calls.
                return LoadFileTypes();
            }
            catch (Exception ex)
            {
                log._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("uO] <'3\u000E\u0006O\u0015\u001Cñìúí\u0080ÐÆÜÐ¦ê¶½«\u0092\u0084\u009A\u009C#a\u007FwhH\rRR.,p#'\u0015\t\0@¡", "\u008D\u00087c)\u0005³<&7a-¬þÜ") + $"{ex}", Array.Empty<object>()), 33);
                return new List<_xx_x________xxx_xx_x__x>();
            }
        }

        private List<_xx_x________xxx_xx_x__x> LoadFileTypes()
        {
            // Rebuilt on each load, so AddFileType only matches templates that are in the folder
            // now.
            templateFiles = new Dictionary<string, string>();
            string templateFolder = __x_x_xx____x____xx_x_x.__xx_xx__xx_xx_xxx___._x____x_xxx_xx_______x_x();
            List<_xx_x________xxx_xx_x__x> fileTypes = new List<_xx_x________xxx_xx_x__x>();
            // GetFileSystemEntries gives full paths, and Path.Combine returns a rooted second path
            // as it is, so entryPath is the entry itself. Extensions keep their leading dot, and
            // TryAdd keeps only the first path found for each extension.
            foreach (string entry in Directory.GetFileSystemEntries(templateFolder))
            {
                string entryPath = Path.Combine(templateFolder, entry);
                string extension = Path.GetExtension(entryPath);
                templateFiles.TryAdd(extension, entryPath);
            }

            NSFileManager fileManager = NSFileManager.DefaultManager;
            NSUrl[] applicationUrls = fileManager.GetUrls(NSSearchPathDirectory.ApplicationDirectory, NSSearchPathDomain.All);
            List<NSDictionary> infoDictionaries = new List<NSDictionary>();

            foreach (NSUrl applicationUrl in applicationUrls)
            {
                string folderPath = applicationUrl.Path;
                NSError error = null;
                // A folder that can't be read gives null contents and is skipped. Each item name
                // is joined to the folder with a decoded separator.
                string[] contents = fileManager.GetDirectoryContent(folderPath, out error);
                if (contents != null)
                {
                    foreach (string item in contents)
                    {
                        string bundlePath = folderPath + DecodeString("ø", "") + item;
                        try
                        {
                            // Items that aren't bundles give null and are skipped. Every loaded
                            // Info dictionary is kept for the second pass below.
                            NSBundle bundle = NSBundle.FromPath(bundlePath);
                            if (bundle == null)
                            {
                                continue;
                            }

                            NSDictionary info = bundle.InfoDictionary;
                            infoDictionaries.Add(info);

                            // The value is cast straight to NSArray, so a value of another type
                            // throws. The catch below then logs it, and the rest of that bundle's
                            // first-pass entries are skipped.
                            NSObject documentTypes = info[DecodeString("¨QIkjNZ[SY\u00102\"<$\u0002\r\u0019\u001DñëåñðÈÞ", "máo?")];
                            if (documentTypes != null)
                            {
                                NSArray documentTypeArray = (NSArray)documentTypes;
                                for (int i = 0; i < (int)documentTypeArray.Count; ++i)
                                {
                                    NSDictionary documentType = documentTypeArray.GetItem<NSDictionary>((nuint)i);
                                    if (documentType != null)
                                    {
                                        // Entries with no content type, no description, no tag
                                        // dictionary or no extension array add nothing.
                                        string contentType = documentType[DecodeString("", "ÀÞt19l")] as NSString;
                                        if (!string.IsNullOrWhiteSpace(contentType))
                                        {
                                            string description = documentType[DecodeString("PXGcQMkSN'9;)\u0014\u000E\u0001\u001B", "")] as NSString;
                                            if (!string.IsNullOrWhiteSpace(description))
                                            {
                                                NSDictionary tagSpecification = documentType[DecodeString("", "")] as NSDictionary;
                                                if (tagSpecification != null)
                                                {
                                                    NSArray extensions = tagSpecification[DecodeString("ÓßÓÔÖ¥ã²²\u008E\u008C\u009E\u0096\u0093c qcVL^DW*\"", "²³\u000C1§P\u0019HÌ\u0082¬\u001Ch >g")] as NSArray;
                                                    if (extensions != null)
                                                    {
                                                        for (int j = 0; j < (int)extensions.Count; ++j)
                                                        {
                                                            // Each extension gets a decoded prefix here, and
                                                            // AddFileType adds a decoded prefix again before
                                                            // matching templates.
                                                            string extension = DecodeString("µ", "+þ\u0017Z\\\u000E") + extensions.GetItem<NSString>((nuint)j);
                                                            AddFileType(contentType, extension, description, fileTypes);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure inside one bundle is logged with its path and the loop
                            // goes on to the next item.
                            log._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("\u0085¿\u00AD°¬\u0097\u0083\u009E\u0096 aag<A__\\S#\u001D5/\nI", "") + bundlePath + DecodeString("L]", "\u0019¬ó¼(ÀG·") + $"{ex}", Array.Empty<object>()), 100);
                        }
                    }
                }
            }

            // The second pass uses the same dictionaries, so a bundle that failed in the first
            // pass after its dictionary was added is still read here.
            foreach (NSDictionary info in infoDictionaries)
            {
                string bundleName = "";
                try
                {
                    NSObject typeDeclarations = info[DecodeString("£¡¬\u0080\u0092`gw]OD[XY->\u0005!/\u0003\u001E", "")];
                    if (typeDeclarations == null)
                    {
                        continue;
                    }
                    // Set before parsing so the catch can name the bundle; it stays empty if the
                    // failure comes earlier.
                    bundleName = info[DecodeString("", "H\u008CÙì[ÎÇ")].ToString();
                    NSArray declarations;
                    // Only an array is accepted. Any other value is logged with its runtime type
                    // and the bundle is skipped.
                    if (typeDeclarations is NSArray declarationArray)
                    {
                        declarations = declarationArray;
                    }
                    else
                    {
                        log._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("dVZ>=18\u0016\u000C\u0014W=ÃÎæôÅÄÊòÒ§¾¿¼\u008E\u0093º\u008C\u008Cax2mYWK\u000F\u001C", "ÖÙ$\\2b") + typeDeclarations.GetType().FullName, Array.Empty<object>()), 124);
                        continue;
                    }

                    for (int i = 0; i < (int)declarations.Count; ++i)
                    {
                        NSDictionary declaration = declarations.GetItem<NSDictionary>((nuint)i);
                        if (declaration != null)
                        {
                            // The explicit cast throws on a non-string value, which ends this
                            // bundle's second pass through the catch.
                            string typeName = (NSString)declaration[DecodeString("jvuK+(??5\u0011\u001F\u00133åæ÷", "üG¿%\u0093")];
                            if (!string.IsNullOrWhiteSpace(typeName))
                            {
                                NSArray utis;
                                // The prefix is removed, the rest is split on dots, and each part
                                // is capitalized and followed by a decoded separator, then the
                                // result is trimmed. For example, a remainder "foo.bar" becomes
                                // "Foo" and "Bar", each with the separator after it. An empty
                                // part, as from two dots in a row, makes Substring throw and is
                                // caught below.
                                if (typeName.StartsWith(typePrefix))
                                {
                                    string[] parts = typeName.Substring(typePrefix.Length).Split(new char[] { '.' });
                                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                                    foreach (string part in parts)
                                    {
                                        builder.Append(part.Substring(0, 1).ToUpper());
                                        if (part.Length > 1)
                                        {
                                            builder.Append(part.Substring(1));
                                        }
                                        builder.Append(DecodeString("\u0014", ""));
                                    }
                                    typeName = builder.ToString().Trim();
                                }

                                // An identifier array wins over an extension array. Each
                                // identifier is mapped to its preferred tag, which may be null.
                                // String concatenation then treats a null tag as empty in the
                                // description.
                                utis = (NSArray)declaration[DecodeString("\u001B\r,\u0018\u0016\u0017ÂçáâøÊßæÀ°¢½", "&%#è\u009CuÖp7¶")];
                                if (utis != null)
                                {
                                    for (int k = 0; k < (int)utis.Count; ++k)
                                    {
                                        string uti = utis.GetItem<NSString>((nuint)k);
                                        string extension = GetPreferredTagForUti(uti);
                                        AddFileType(uti, extension, typeName + DecodeString("\u009Fîã", "/\u001F½³") + extension + DecodeString("\u0095", "Ê®\t:L|¦"), fileTypes);
                                    }
                                }
                                else
                                {
                                    // With no identifier array, each extension is turned into an
                                    // identifier through GetUtiForExtension before being added.
                                    NSObject extensionsObject = declaration[DecodeString("FJQoOLCSi=;7\u001C\u0018\u0013\u000B\u001B\u000Fêåÿë", "\u008D¡ëé7R")];
                                    if (extensionsObject != null)
                                    {
                                        if (extensionsObject is NSArray extensionArray)
                                        {
                                            for (nuint k = 0; k < extensionArray.Count; ++k)
                                            {
                                                string extension = extensionArray.GetItem<NSString>(k);
                                                string uti = GetUtiForExtension(extension);
                                                AddFileType(uti, extension, typeName + DecodeString("\u009Aéæ", "St\u00A0R\u0089C>\u0083\\ÔãV\u0001") + extension + DecodeString("\u0096", "XÏ(o"), fileTypes);
                                            }
                                        }
                                        else
                                        {
                                            // A non-array value is logged with its runtime type
                                            // and adds nothing.
                                            log._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("", "µ\u008AV-Ð") + extensionsObject.GetType().FullName, Array.Empty<object>()), 175);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("äÐÌÓÍ°¢½·À\u0081\u0081\u0087Üf~|}LBgQ\u001C", "%À\u000C¯Aðè·E\u008Ff¢") + bundleName + DecodeString("§\u0084", "RA^«\u0015") + $"{ex}", Array.Empty<object>()), 181);
                }
            }

            return fileTypes;
        }

        /// <summary>
        /// Derives a seed from the sum of the key's first four characters, then XORs each character
        /// with (seed + 7·index) % 255. The mask stays within 0 to 254, so only the low byte of
        /// each character changes, and running the same key over the output gives back the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        [System.Runtime.InteropServices.DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern IntPtr LSCopyDefaultRoleHandlerForContentType(IntPtr inContentType, IntPtr inRoleMask);

        /// <summary>
        /// The role mask has all bits set, so a handler for any role counts. The result is the
        /// handler's bundle identifier, or null when Launch Services finds none.
        /// </summary>
        private static string GetDefaultHandlerForContentType(string contentType)
        {
            CoreFoundation.CFString cfContentType = new CoreFoundation.CFString(contentType);
            IntPtr inRoleMask = new IntPtr(0xffffffff);
            IntPtr releasedApplicationRef = LSCopyDefaultRoleHandlerForContentType(cfContentType.Handle, inRoleMask);
            if (releasedApplicationRef == IntPtr.Zero)
            {
                return null;
            }
            return ObjCRuntime.Runtime.GetNSObject(releasedApplicationRef).ToString();
        }

        [System.Runtime.InteropServices.DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern IntPtr UTTypeCreatePreferredIdentifierForTag(IntPtr inTagClass, IntPtr inTag, IntPtr inConformingToUTI);

        /// <summary>
        /// The tag class comes from DecodeString. The result is null when no identifier can be
        /// produced for the tag.
        /// </summary>
        private static string GetUtiForExtension(string extension)
        {
            CoreFoundation.CFString tagClass = (CoreFoundation.CFString)DecodeString("öøö÷ËÊ\u009EÑ×©©½»\u008C\u008DÂ\u0093\u0085qi}iHGA", "j/\u001BÑ");
            CoreFoundation.CFString tag = new CoreFoundation.CFString(extension);
            IntPtr resultPointer = UTTypeCreatePreferredIdentifierForTag(tagClass.Handle, tag.Handle, IntPtr.Zero);
            if (resultPointer == IntPtr.Zero)
            {
                return null;
            }
            return ObjCRuntime.Runtime.GetNSObject(resultPointer).ToString();
        }

        [System.Runtime.InteropServices.DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern IntPtr UTTypeCopyPreferredTagWithClass(IntPtr inUTI, IntPtr inTagClass);

        /// <summary>
        /// Returns null when the identifier has no preferred tag of the decoded class. The second
        /// pass still adds such an entry, with an empty extension in its description.
        /// </summary>
        private static string GetPreferredTagForUti(string uti)
        {
            CoreFoundation.CFString tagClass = (CoreFoundation.CFString)DecodeString("CO#$&5s\u0002\u0002\u001E\u001Cîæãð±ÆÒÅÝÑµ¤»µ", "");
            IntPtr resultPointer = UTTypeCopyPreferredTagWithClass(new CoreFoundation.CFString(uti).Handle, tagClass.Handle);
            if (resultPointer == IntPtr.Zero)
            {
                return null;
            }
            return ObjCRuntime.Runtime.GetNSObject(resultPointer).ToString();
        }

        private readonly Dictionary<string, Image> imageCache = new Dictionary<string, Image>();

        /// <summary>
        /// Keyed by path and held per instance, so each icon file is loaded once across calls. A
        /// null path returns null and isn't cached.
        /// </summary>
        private Image GetCachedImage(string imagePath)
        {
            if (imagePath == null)
            {
                return null;
            }

            if (!imageCache.ContainsKey(imagePath))
            {
                Image image = Image.FromNativeImage(new AppKit.NSImage(imagePath));
                imageCache.Add(imagePath, image);
                return image;
            }
            else
            {
                return imageCache[imagePath];
            }
        }

        /// <summary>
        /// Maps an extension with its leading dot to a template path. LoadFileTypes fills it before
        /// any AddFileType call.
        /// </summary>
        Dictionary<string, string> templateFiles = new Dictionary<string, string>();

        /// <summary>
        /// The handler is looked up before the duplicate and template checks, so every candidate
        /// costs a Launch Services call. The first entry added for an extension wins, and so
        /// first-pass entries win over second-pass ones. Only extensions with a template are added.
        /// The icon is null when no handler bundle or icon name is found.
        /// </summary>
        private void AddFileType(string contentType, string extension, string description, List<_xx_x________xxx_xx_x__x> fileTypes)
        {
            string handlerBundleId = GetDefaultHandlerForContentType(contentType);
            string handlerBundlePath = null;
            string iconFileName = null;
            if (!string.IsNullOrWhiteSpace(handlerBundleId))
            {
                NSBundle handlerBundle = NSBundle.FromIdentifier(handlerBundleId);
                if (handlerBundle != null)
                {
                    iconFileName = GetIconFileName(handlerBundle);
                    handlerBundlePath = handlerBundle.BundlePath;
                }
            }
            string fileExtension = DecodeString("M", "Z¸²\u009DÖ?L¸K\u001AÜ") + extension;

            if (!string.IsNullOrEmpty(fileExtension))
            {
                if (fileTypes.FirstOrDefault(fileType => fileType._xxx_x_xxxx____x__x__x == fileExtension) == null)
                {
                    if (templateFiles.ContainsKey(fileExtension))
                    {
                        if (iconFileName == null)
                        {
                            fileTypes.Add(new _xx_x________xxx_xx_x__x(fileExtension, description, null, templateFiles[fileExtension]));
                        }
                        else
                        {
                            // The icon name is split so PathForResourceAbsolute can search the
                            // handler's bundle path for name plus extension. A null path from that
                            // search gives a null icon.
                            var (iconName, iconExtension) = SplitFileName(iconFileName);
                            string iconPath = NSBundle.PathForResourceAbsolute(iconName, iconExtension, handlerBundlePath);
                            Image icon = GetCachedImage(iconPath);
                            fileTypes.Add(new _xx_x________xxx_xx_x__x(fileExtension, description, icon, templateFiles[fileExtension]));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits at the last dot and keeps the dot on the extension, so "Doc.v2.icns" gives
        /// "Doc.v2" and ".icns". A name with no dot is paired with a decoded default extension.
        /// </summary>
        private(string, string) SplitFileName(string fileName)
        {
            int dotIndex = fileName.LastIndexOf('.');
            string name = null;
            string extension = null;
            if (dotIndex != -1)
            {
                name = fileName.Substring(0, dotIndex);
                extension = fileName.Substring(dotIndex);
            }
            else
            {
                name = fileName;
                extension = DecodeString("¬¯½©", "î\u0099~¾U");
            }
            return (name, extension);
        }

        /// <summary>
        /// Returns null when the bundle has no Info dictionary or the value isn't a string.
        /// </summary>
        private string GetIconFileName(NSBundle bundle)
        {
            NSDictionary infoDictionary = bundle.InfoDictionary;
            if (infoDictionary == null)
            {
                return null;
            }
            return infoDictionary[DecodeString("", "©J¶\u0097c\u0093ÞÀu\u000C")] as NSString;
        }
    }
#pragma warning restore RECS0165, SS1006
}
