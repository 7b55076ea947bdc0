/*
 * Builds the list of file types the app offers, keeping only those with a file in the app's
 * file-templates directory. LoadFileTypes first indexes the template files by extension. It then
 * reads the Info dictionary of every bundle in the application directories in two passes: one over
 * a declared-type list, and a later one over a document-type list. Each candidate goes through
 * AddFileType, which looks up the default handler application for the type to find its icon.
 * AddFileType adds an entry only when a template exists for the key and no entry with that key is
 * already in the list, so first-pass entries win. GetFileTypes returns an empty list if loading
 * throws.
 */
namespace LorroTo
{
    using AppKit;
    using CoreFoundation;
    using Foundation;
    using ObjCRuntime;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using WelreLio.Common;
    using WelreLio.Common.Logging;
    using WelreLio.Core;
    using Xwt.Drawing;

    public class MacFileTypeAccessor : IFileTypeAccessor
    {
        /// <summary>
        /// These Launch Services and UTType functions are bound directly from the CoreServices
        /// framework. They take and return raw Core Foundation handles as nint.
        /// </summary>
        [DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices", EntryPoint = "LSCopyDefaultRoleHandlerForContentType")]
        private static extern nint LSCopyDefaultRoleHandlerForContentType(nint contentType, nint role);

        [DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices", EntryPoint = "UTTypeCreatePreferredIdentifierForTag")]
        private static extern nint UTTypeCreatePreferredIdentifierForTag(nint tagClass, nint tag, nint conformingToUti);

        [DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices", EntryPoint = "UTTypeCopyPreferredTagWithClass")]
        private static extern nint UTTypeCopyPreferredTagWithClass(nint uti, nint tagClass);

        /// <summary>
        /// The logger name is produced at runtime by Decode.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("WbtZmGDZv#*~\u00117\t\t'\u0003ñíÎõþÁØÁÖ²", "º\u0098nA6Sç6ö"));

        /// <summary>
        /// Compared against descriptions in the second pass of LoadFileTypes, which strips it and
        /// reformats the rest.
        /// </summary>
        private static readonly string TypeDescriptionPrefix = Text.Decrypt("", 30015);

        /// <summary>
        /// Images keyed by icon file path, so each icon file is loaded once for the life of this
        /// accessor.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Image> _iconCache = new System.Collections.Generic.Dictionary<string, Image>();

        /// <summary>
        /// Maps an extension, as returned by Path.GetExtension, to the template file path. It is
        /// rebuilt on every LoadFileTypes call, and AddFileType accepts only keys found here.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _filesByExtension = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// Any exception from loading is logged as an error, and an empty list is returned instead.
        /// </summary>
        public System.Collections.Generic.List<FileTypeInfo> GetFileTypes()
        {
            try
            {
                return LoadFileTypes();
            }
            catch (System.Exception ex)
            {
                Log.OnError(LogFormatter.Format(Decode("9ûéôèëÏÂÚ\u009B¡¨¥°¶\u0091Ì\u0084\u0092keu7y@XGS//o=3\u000B\u001C\u001CYæîâð¼×ÓÁÝÌüí", "9\u0085\u0003º`,") + $"{ex}", System.Array.Empty<object>()));
                return new System.Collections.Generic.List<FileTypeInfo>();
            }
        }

        private System.Collections.Generic.List<FileTypeInfo> LoadFileTypes()
        {
            // A new map replaces the old one, so templates removed since the last call are not
            // kept.
            _filesByExtension = new System.Collections.Generic.Dictionary<string, string>();
            var templateFolder = AppEnvironment.Current.GetFileTemplatesDirectory();

            foreach (var entry in System.IO.Directory.GetFileSystemEntries(templateFolder))
            {
                // GetFileSystemEntries returns paths that include the folder. When entry is
                // rooted, Path.Combine returns it unchanged.
                var fullPath = System.IO.Path.Combine(templateFolder, entry);
                var extension = System.IO.Path.GetExtension(fullPath);
                // TryAdd keeps the first template found for each extension and ignores later ones
                // with the same extension.
                _filesByExtension.TryAdd(extension, fullPath);
            }

            var result = new System.Collections.Generic.List<FileTypeInfo>();
            // look for bundles
            var fileManager = NSFileManager.DefaultManager;

            // Application directories across all search domains. Each one is listed and every
            // entry in it is tried as a bundle.
            var urls = fileManager.GetUrls(NSSearchPathDirectory.ApplicationDirectory, NSSearchPathDomain.All);
            var infos = new System.Collections.Generic.List<NSDictionary>();
            foreach (var url in urls)
            {
                var folder = url.Path;

                NSError error = null;
                // On failure contents is null and the folder is skipped. The error value is not
                // examined.
                var contents = fileManager.GetDirectoryContent(folder, out error);
                if (contents != null)
                {
                    foreach (var name in contents)
                    {
                        var bundlePath = folder + Text.Decrypt("/", 17798) + name;
                        // A failure in one bundle is logged as a warning with its path, and
                        // scanning continues with the next entry.
                        try
                        {
                            var bundle = NSBundle.FromPath(bundlePath);

                            if (bundle == null)
                            {
                                continue;
                            }

                            var info = bundle.InfoDictionary;
                            // Info dictionaries are collected here for the second pass, whether or
                            // not this pass finds a type list in them.
                            infos.Add(info);

                            var typeList = info[Text.Decrypt("(.*vRQX~v\u0018\u000E\u0007\x007\u0005\f\u000C", 51372)];
                            if (typeList != null)
                            {
                                var typeArray = (NSArray)typeList;
                                for (var i = 0; i < (int)typeArray.Count; i++)
                                {
                                    var typeEntry = (NSDictionary)typeArray.GetItem<NSDictionary>((nuint)i);
                                    if (typeEntry != null)
                                    {
                                        var uti = (string)(typeEntry[Text.Decrypt("meqm\u007Fl1;557>.tWIOCI~ \u0018\u001A$3?-6'", 20328)] as NSString);
                                        // An entry is used only if it has an identifier, a
                                        // description, a tag specification dictionary and an
                                        // extension array. Otherwise it is skipped.
                                        if (!string.IsNullOrWhiteSpace(uti))
                                        {
                                            var description = (string)(typeEntry[Decode("\u008B±¸\u008A\u008AgMud}WECN('!", "|ì¾¶\u008A¬]B")] as NSString);
                                            if (!string.IsNullOrWhiteSpace(description))
                                            {
                                                var tagSpecification = typeEntry[Text.Decrypt("(<xpmIying>vTRV", 45258)] as NSDictionary;
                                                if (tagSpecification != null)
                                                {
                                                    var extensions = tagSpecification[Decode("ÖØÖ×«ªþ±·\u0089\u0089\u009D\u009Bol=rfQI]I('!", "GoD«Þ\u0006\u00ADÃÌq\u000C)ÚWM\u000F")] as NSArray;
                                                    if (extensions != null)
                                                    {
                                                        for (var j = 0; j < (int)extensions.Count; j++)
                                                        {
                                                            // Each extension gets a decoded prefix, and the
                                                            // result must match a key in _filesByExtension for
                                                            // AddFileType to keep it.
                                                            var extension = Decode("4", "o¡è ¬Ék\u00A0\u0088\u0095\rß") + (string)extensions.GetItem<NSString>((nuint)j);
                                                            AddFileType(uti, extension, description, result);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Log.OnWarning(LogFormatter.Format(Decode("aSQ\\03':2C\u000C\u001E\n_äøúÿÎÌàÖÊ\u00ADì", "Â[\u0086\u007F#Ð") + bundlePath + Text.Decrypt("\x007gpa8=,7E\f\u000F\x000E\x000F\u000F", 23861) + $"{ex}", System.Array.Empty<object>()));
                        }
                    }
                }
            }

            // go through the plists

            foreach (var info in infos)
            {
                // Starts as an empty string, so the warning at the catch still has a value if the
                // failure happens before the name is read.
                var bundleName = "";
                try
                {
                    var documentTypes = info[Decode("ðü\u0083½¡²±\u0081¯\u009D\u009AtejxipRB\\3", "¾À1\u0003J\u0001fA")];
                    if (documentTypes == null)
                    {
                        continue;
                    }

                    // If the name entry is missing, ToString is called on null and throws. The
                    // catch below logs it and skips this bundle.
                    bundleName = ((object)info[Text.Decrypt("6_SV^K", 59598, 31413)]).ToString();

                    var documentArray = documentTypes as NSArray;
                    NSArray entries;
                    if (documentArray != null)
                    {
                        entries = documentArray;
                    }
                    else
                    {
                        // A document-type value that is not an array is logged with its runtime
                        // type and skipped.
                        Log.OnWarning(LogFormatter.Format(Decode("zXX<;7:\u0014\u0002\nU?ÅÈäöûÊÈðÔ¡¼½²°\u0091¸\u008A\u008Agz0cgUI\t\u001A", "¶/\u00145ùõ") + documentTypes.GetType().FullName, System.Array.Empty<object>()));
                        continue;
                    }

                    for (var i = 0; i < (int)entries.Count; i++)
                    {
                        var entry = (NSDictionary)entries.GetItem<NSDictionary>((nuint)i);
                        if (entry != null)
                        {
                            // A missing description yields null, which the check below skips.
                            var description = (string)(NSString)entry[Text.Decrypt("8:>:%+9=.>1\t54,4", 39510, 14315)];

                            // may be not declared
                            if (!string.IsNullOrWhiteSpace(description))
                            {
                                NSArray utis;
                                if (description.StartsWith(TypeDescriptionPrefix))
                                {
                                    // The prefix is removed and the rest is split on dots. Each
                                    // part gets an uppercased first letter followed by a decoded
                                    // separator, and the result is trimmed. With the prefix
                                    // removed, "foo.bar" becomes "Foo", separator, "Bar". An empty
                                    // part, as in "a..b", makes Substring throw, and the outer
                                    // catch then skips the rest of this bundle.
                                    var parts = description.Substring(TypeDescriptionPrefix.Length).Split(new char[] { '.' });
                                    var builder = new StringBuilder();
                                    foreach (var part in parts)
                                    {
                                        builder.Append(part.Substring(0, 1).ToUpper());
                                        if (part.Length > 1)
                                        {
                                            builder.Append(part.Substring(1));
                                        }

                                        builder.Append(Decode("B", "BMñà¥IÞ\u0002]vjmä\u000C"));
                                    }

                                    description = builder.ToString().Trim();
                                }

                                // Entries that list type identifiers map each one to its preferred
                                // extension. When no extension is found, the extension is null,
                                // and the key AddFileType builds is then only the prefix.
                                if ((utis = (NSArray)entry[Decode("]KVRHYx-'$20\u00118\n\näû", "\u0015Qy1ñM")]) != null)
                                {
                                    for (var j = 0; j < (int)utis.Count; j++)
                                    {
                                        var uti = (string)utis.GetItem<NSString>((nuint)j);
                                        var extension = GetPreferredExtension(uti);

                                        // The label is the description with the extension placed
                                        // between two decoded strings.
                                        AddFileType(uti, extension, description + Text.Decrypt(") :  ", 57578) + extension + Decode("B", "q#>\u0098µgï"), result);
                                    }
                                }
                                else
                                {
                                    // Without an identifier list, the extension list is used
                                    // instead. Each extension is mapped to a type identifier so
                                    // AddFileType can still look up a handler.
                                    var extensionList = entry[Text.Decrypt("7*\x001d\x0029<", 11774)];
                                    if (extensionList != null)
                                    {
                                        var extensions = extensionList as NSArray;
                                        if (extensions != null)
                                        {
                                            for (nuint k = 0; k < extensions.Count; k++)
                                            {
                                                var extension = (string)extensions.GetItem<NSString>(k);

                                                var uti = GetUtiForExtension(extension);

                                                AddFileType(uti, extension, description + Text.Decrypt(")(", 16998, 33211) + extension + Decode("Y", "\u0016:ò-¹\u008A"), result);
                                            }
                                        }
                                        else
                                        {
                                            // An extension value that is not an array is logged
                                            // with its runtime type and ignored.
                                            Log.OnWarning(LogFormatter.Format(Decode("_\u007F}gVHWO'-p\u0014\u0018'\u0019\u001D\u001EííÛïíÁîÊÍ¥©½¼³\u008D\u0099Ñ\u008Cywk/<", "¡7Nâ\u0006°'×1×6'n\u0095") + extensionList.GetType().FullName, System.Array.Empty<object>()));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Log.OnWarning(LogFormatter.Format(Text.Decrypt("v|zdYmN}]=JVj|(,f/)47m:.*{q_~z\u007FU8+7x", 52748) + bundleName + Decode("\n\u0017", "#A;\u0090lð") + $"{ex}", System.Array.Empty<object>()));
                }
            }

            return result;
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key characters, wrapped to 16 bits. For example, with seed 100 the character at index 2
        /// is XORed with 114. The key must have at least four characters. Applying Decode twice
        /// with the same key returns the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        // http://stackoverflow.com/questions/6376890/getting-a-default-application-registered-by-extension-on-mac/6377829#6377829
        private static string GetDefaultHandler(string contentType)
        {
            // Wrapped in a CFString so its handle can be passed to the native call.
            var contentTypeString = new CFString(contentType);
            // An all-bits mask is passed as the role, so a handler for any role is accepted.
            nint allRoles = new System.IntPtr(0xFFFFFFFFL);
            var handler = LSCopyDefaultRoleHandlerForContentType(contentTypeString.Handle, allRoles);
            // A zero handle means no default handler is registered, and null is returned.
            if (handler == System.IntPtr.Zero)
            {
                return null;
            }

            return Runtime.GetNSObject(handler).ToString();
        }

        private static string GetUtiForExtension(string extension)
        {
            // The tag class is decoded at runtime. The third argument is zero, so no conformance
            // restriction is placed on the resulting identifier.
            var tagClass = (CFString)Decode("XZTQ-(|?\t\u000B\u000B\u001B\u001Dîï¼ýçÒÈÚÈ«¦¾", "Y¢\u0085¦§Lä_Ö+A");
            var tag = new CFString(extension);
            var uti = UTTypeCreatePreferredIdentifierForTag(tagClass.Handle, tag.Handle, System.IntPtr.Zero);
            // Null is returned when no identifier can be made for the extension.
            if (uti == System.IntPtr.Zero)
            {
                return null;
            }

            return Runtime.GetNSObject(uti).ToString();
        }

        private static string GetPreferredExtension(string uti)
        {
            var tagClass = (CFString)Text.Decrypt("XZTQ0G1E*101869 #>473/", 51765, 49295);
            var utiString = new CFString(uti);
            var tag = UTTypeCopyPreferredTagWithClass(utiString.Handle, tagClass.Handle);
            // Null is returned when the type has no tag of this class. The caller passes the null
            // on to AddFileType.
            if (tag == System.IntPtr.Zero)
            {
                return null;
            }

            return Runtime.GetNSObject(tag).ToString();
        }

        private Image LoadImage(string iconPath)
        {
            // A null path, as when the icon is not found in the bundle, gives no image.
            if (iconPath == null)
            {
                return null;
            }

            // The first request for a path loads the image and caches it. Later requests return
            // the same Image object.
            if (!_iconCache.ContainsKey(iconPath))
            {
                var image = Image.FromNativeImage(new NSImage(iconPath));
                _iconCache.Add(iconPath, image);
                return image;
            }
            else
            {
                return _iconCache[iconPath];
            }
        }

        private void AddFileType(string uti, string extension, string description, System.Collections.Generic.List<FileTypeInfo> fileTypes)
        {
            string bundlePath = null;
            string iconFile = null;
            // The handler lookup runs before the checks below, so it also happens for candidates
            // that are then discarded.
            string bundleId = GetDefaultHandler(uti);

            if (!string.IsNullOrWhiteSpace(bundleId))
            {
                var bundle = NSBundle.FromIdentifier(bundleId);
                if (bundle != null)
                {
                    // The icon stays null when there is no handler, no matching bundle, or no icon
                    // entry. The file type is then added without an icon.
                    iconFile = GetIconFile(bundle);

                    bundlePath = bundle.BundlePath;
                }
            }

            var key = Decode("\u0088", "Òl©½â") + extension;

            // A key is kept only if no entry with that key is already in the list and a template
            // exists for it. Duplicates from later bundles or from the second pass are dropped.
            if (!string.IsNullOrEmpty(key) && fileTypes.FirstOrDefault(fileType => fileType.Extension == key) == null && _filesByExtension.ContainsKey(key))
            {
                if (iconFile == null)
                {
                    fileTypes.Add(new FileTypeInfo(key, description, null, _filesByExtension[key]));
                }
                else
                {
                    var iconName = SplitIconName(iconFile);
                    var name = iconName.Item1;
                    var type = iconName.Item2;

                    // The icon is resolved inside the handler bundle. A name that resolves to no
                    // file gives null, which LoadImage turns into no image.
                    string iconPath = NSBundle.PathForResourceAbsolute(name, type, bundlePath);
                    var icon = LoadImage(iconPath);

                    fileTypes.Add(new FileTypeInfo(key, description, icon, _filesByExtension[key]));
                }
            }
        }

        private System.Tuple<string, string> SplitIconName(string iconFile)
        {
            // The split is at the last dot, and the type keeps the dot. For example, "App.icns"
            // gives ("App", ".icns").
            int dotIndex = iconFile.LastIndexOf('.');
            string name = null;
            string type = null;
            if (dotIndex != -1)
            {
                name = iconFile.Substring(0, dotIndex);
                type = iconFile.Substring(dotIndex);
            }
            else
            {
                name = iconFile;
                // A name without a dot gets a decoded default type.
                type = Decode("KJ^D", "\u0015yà²\u0091¿-Ï");
            }

            return new System.Tuple<string, string>(name, type);
        }

        private string GetIconFile(NSBundle bundle)
        {
            var info = bundle.InfoDictionary;
            if (info == null)
            {
                return null;
            }

            // The value is null when the icon entry is missing or is not a string.
            var iconFile = info[Text.Decrypt("Gdj_`&JMHQG)94=", 42109)] as NSString;
            return (string)iconFile;
        }
    }
}
