/*
 * Builds the list of file types for which a local template file exists, pairing each with a
 * description and, where available, the icon of its default handler application. The template
 * folder is scanned first into an extension-to-path map. Then every installed application bundle
 * is read twice: once for its exported type declarations and once for its document type entries.
 * Both passes feed AddFileType, which asks Launch Services for the default handler and Uniform
 * Type Identifiers for extension/identifier mapping. It keeps an entry only when a template
 * matches and no earlier entry has the same key, so whatever is found first wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CoreFoundation;
using Foundation;
using AppKit;
using WelreLio;
using WelreLio._x_xx_xxxxxxx__xxxx__x__;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using ObjCRuntime;
using Xwt.Drawing;

namespace LorroTo {
  /// <summary>
  /// Each call to GetFileTypes rebuilds templateFiles and relies on the per-instance image cache.
  /// </summary>
  public class ____xx__xx___x_____x_xx : IFileTypeAccessor {
    private static readonly ILogger Log = ____x_xxx__xx_x___xxx_x.GetLogger(DecodeString("'\u0012äÊý÷ôÊæÓÚî\u0081§¹¹·\u0093\u0081\u009DAdmpoPEC", "ß\u009E´@kI\nÍ¶\u009B"));
    private static readonly string TypePrefix = DecodeString("", "ãÂø£t\u0083Ð°\u000Fê\u000Fâk\nJ");

    /// <summary>
    /// Never throws: any failure while reading is logged and an empty list is returned, so callers
    /// need no error handling.
    /// </summary>
    public List<____x___xx__xxx___x_x___> GetFileTypes() {
      try {
        return ReadFileTypes();
      }
      catch (Exception ex) {
        Log.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("2\u0006æéãîÈÇÁ\u0096Þ¥¾µ±\u0094Ç\u0099\u009D\u0095hn2~ESZ\\R$j:60\u0011\u0003T\u001Dëåõ·êÜÜÖÉûè", "ÃúNj*\u0086ý(\u008E\u000BÄ\u0098·") + ex));
        return new List<____x___xx__xxx___x_x___>();
      }
    }

    /// <summary>
    /// Order matters: templateFiles must be filled before any AddFileType call, and exported types
    /// are gathered before document types so they win on duplicate keys.
    /// </summary>
    private List<____x___xx__xxx___x_x___> ReadFileTypes() {
      // Recreated on every call so templates deleted since the last scan are not offered again.
      templateFiles = new Dictionary<string, string>();

      var templateFolder = WelreLio._x_xx_xxxxxxx__xxxx__x__._x__x_x__x_xxxx________x.__x__xx_x___xxx_xx____._x____x_xx_x____xx_xx_();
      foreach (var entry in System.IO.Directory.GetFileSystemEntries(templateFolder)) {
        var filePath = System.IO.Path.Combine(templateFolder, entry);
        var fileExtension = System.IO.Path.GetExtension(filePath);
        // GetExtension keeps the leading dot, so "report.docx" is stored under ".docx"; TryAdd
        // keeps the first file found for an extension and silently skips later ones.
        templateFiles.TryAdd(fileExtension, filePath);
      }

      var fileTypes = new List<____x___xx__xxx___x_x___>();
      var fileManager = NSFileManager.DefaultManager;
      // Searching all domains returns the Applications folders of the user, local, network and
      // system domains.
      NSUrl[] applicationFolders = fileManager.GetUrls(NSSearchPathDirectory.ApplicationDirectory, NSSearchPathDomain.All);
      var infoDictionaries = new List<NSDictionary>();

      foreach (var folderUrl in applicationFolders) {
        var folderPath = folderUrl.Path;

        NSError error;
        // A folder that cannot be read yields null contents and is skipped; the error value is not
        // inspected.
        var contents = fileManager.GetDirectoryContent(folderPath, out error);
        if (contents != null) {
          foreach (var name in contents) {
            var appPath = $"{folderPath}{DecodeString("\u008B", "")}{name}";

            // Each bundle gets its own try block so one malformed Info dictionary is logged
            // without aborting the scan of the remaining applications.
            try {
              var bundle = NSBundle.FromPath(appPath);
              if (bundle == null) continue;

              var info = bundle.InfoDictionary;
              // Every readable Info dictionary is kept for the second pass below, even if it
              // declares no exported types.
              infoDictionaries.Add(info);

              var exported = info[DecodeString("", "")];
              if (exported != null) {
                var exportedTypes = (NSArray)exported;
                for (int i = 0; i < (int)exportedTypes.Count; ++i) {
                  var typeInfo = exportedTypes.GetItem<NSDictionary>((nuint)i);
                  if (typeInfo != null) {
                    var identifier = (string)(typeInfo[DecodeString("", "")] as NSString);
                    if (!String.IsNullOrWhiteSpace(identifier)) {
                      var description = (string)(typeInfo[DecodeString("ecj<<6\u001E\u0004\u001B\u000C\u0004\u0014ôÿûöÎ", "")] as NSString);
                      if (!String.IsNullOrWhiteSpace(description)) {
                        var tagSpecification = typeInfo[DecodeString("·½¤\u008E\u008EcYu|qYUTW#%0;\u0015\u0001\0\u0018", "Â\u0017½KÒ")] as NSDictionary;
                        if (tagSpecification != null) {
                          var extensions = tagSpecification[DecodeString("", "")] as NSArray;
                          if (extensions != null) {
                            for (int j = 0; j < (int)extensions.Count; ++j) {
                              // Extensions in the tag specification are stored without a dot, so a
                              // prefix is added here to form the same kind of key used for
                              // templateFiles.
                              var typeExtension = $"{DecodeString("d", "")}{(string)extensions.GetItem<NSString>((nuint)j)}";
                              AddFileType(identifier, typeExtension, description, fileTypes);
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
            catch (Exception ex) {
              Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("nJZ%7:<3\rJ\u0017\u0017\r¦ïáõÆÅÕçß±¤ó", "Çx\u009AP+ñ[äð") + appPath + DecodeString("¾«", "Oó-\u00141ÒÂr") + ex));
            }
          }
        }
      }

      // Second pass over the collected dictionaries, reading document type entries rather than
      // exported declarations.
      foreach (var appInfo in infoDictionaries) {
        // Initialised before the try so the catch message can still be built if reading fails
        // before the name is known.
        string bundleName = "";
        try {
          #pragma warning disable CS0618 // Type or member is obsolete
          var documentTypes = appInfo[DecodeString("ÞâéÇ×¤««\u0091³\u0080\u009F\u009C\u009DnsZllFY", "\u001Ee¼]rX\u0081tôÜ©È")];
          #pragma warning restore CS0618 // Type or member is obsolete
          // Bundles without document types are skipped silently.
          if (documentTypes == null) continue;

          bundleName = appInfo[DecodeString(":ÆÅûûøÏÏøÜÚ¨¹½½\u008B\u008C\u0082", "")].ToString();

          NSArray typeList;
          var typeArray = documentTypes as NSArray;
          // A document type value that is not an array is logged with its runtime type and the
          // bundle is skipped.
          if (typeArray != null) {
            typeList = typeArray;
          }
          else {
            Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("½\u0081\u0093\u0085uipnDL\u000Fu{\u0006><=\u000C\u0002*\u001A\u001FöçôöëòÔÄÞ±é¤®®\u0080ÖÓ", "i\u00ADB\u008FÂ\u009Bó") + documentTypes.GetType().FullName));
            continue;
          }

          for (int i = 0; i < (int)typeList.Count; ++i) {
            var documentType = typeList.GetItem<NSDictionary>((nuint)i);
            if (documentType != null) {
              var typeName = (string)(NSString)documentType[DecodeString("ekvN,-<2\n\u001C\u001C\u00164àåê", "÷þþ0U\u0005¶Ñ;ª9")];
              if (!String.IsNullOrWhiteSpace(typeName)) {
                // Only names carrying TypePrefix are reformatted. The remainder is split on dots,
                // each segment gets an upper-case first letter and a decoded separator, and Trim
                // removes surrounding whitespace. An empty segment, as from two dots in a row,
                // makes Substring throw, which the catch below logs for the whole bundle.
                if (typeName.StartsWith(TypePrefix)) {
                  var fields = typeName.Substring(TypePrefix.Length).Split('.');
                  var sb = new System.Text.StringBuilder();
                  foreach (var field in fields) {
                    sb.Append(field.Substring(0, 1).ToUpper());
                    if (field.Length > 1) sb.Append(field.Substring(1));
                    sb.Append(DecodeString("Ç", "²²\u0096ëh\u0019Ç}s³¿"));
                  }

                  typeName = sb.ToString().Trim();
                }

                // Two entry styles are handled: a list of content type identifiers, from which an
                // extension is derived, or else a list of extensions, from which an identifier is
                // derived.
                var contentTypes = (NSArray)documentType[DecodeString("XHk]UZ}*\"'?\u000F\u001C;\u000F\ráø", "")];
                if (contentTypes != null) {
                  for (int j = 0; j < (int)contentTypes.Count; ++j) {
                    var contentType = (string)contentTypes.GetItem<NSString>((nuint)j);
                    // May return null when no extension is registered; AddFileType then builds its
                    // key from the prefix alone.
                    var typeExtension = GetExtensionForIdentifier(contentType);
                    AddFileType(contentType, typeExtension, $"{typeName}{DecodeString("?\u000E\u0003", "")}{typeExtension}{DecodeString("R", "Ï\u0083fÁ÷e")}", fileTypes);
                  }
                }
                else {
                  var extensionsObject = documentType[DecodeString("", "m©ýÅè¢")];
                  if (extensionsObject != null) {
                    var extensionArray = extensionsObject as NSArray;
                    if (extensionArray != null) {
                      for (nuint k = 0; k < extensionArray.Count; ++k) {
                        var documentExtension = (string)extensionArray.GetItem<NSString>(k);
                        var documentIdentifier = GetIdentifierForExtension(documentExtension);
                        AddFileType(documentIdentifier, documentExtension, $"{typeName}{DecodeString(",;4", "$~«½/à\u0093")}{documentExtension}{DecodeString("?", "5ön{(g¡\u0080,¥\u0097=y\u0015")}", fileTypes);
                      }
                    }
                    else {
                      Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("", "\u0088ã@Ì¥\u008Cós²") + extensionsObject.GetType().FullName));
                    }
                  }
                }
              }
            }
          }
        }
        catch (Exception ex) {
          // Logs the bundle name and exception, then moves on to the next application.
          Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("VbBM_BT+%r?\u000F\u0015N\u0017\tíîýýÖÂ\u008D", "èöÚX\u001BF\u000Eò(l\u0087") + bundleName + DecodeString("\u000F\u001C", "h<\u001Dsæ»×\u0097£") + ex));
        }
      }
      return fileTypes;
    }

    #region ApplicationHelpers

    [DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices", EntryPoint = "LSCopyDefaultRoleHandlerForContentType")]
    static extern IntPtr LSCopyDefaultRoleHandlerForContentType(IntPtr contentType, IntPtr role);

    /// <summary>
    /// Returns the bundle identifier of the default handler for the content type, or null when none
    /// is registered.
    /// </summary>
    private static string GetDefaultHandler(string contentType) {
      var contentTypeString = new CFString(contentType);
      // 0xFFFFFFFF is the Launch Services mask for all roles, so a handler for any role counts.
      IntPtr allRoles = new IntPtr(0xFFFFFFFF);
      IntPtr handler = LSCopyDefaultRoleHandlerForContentType(contentTypeString.Handle, allRoles);
      if (handler == IntPtr.Zero) return null;
      return Runtime.GetNSObject(handler).ToString();
    }

    [DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices", EntryPoint = "UTTypeCreatePreferredIdentifierForTag")]
    static extern IntPtr UTTypeCreatePreferredIdentifierForTag(IntPtr tagClass, IntPtr tag, IntPtr conformingTo);

    /// <summary>
    /// Passing IntPtr.Zero as the conforming type places no constraint on the identifier chosen;
    /// null is returned if none is created.
    /// </summary>
    private static string GetIdentifierForExtension(string extension) {
      CFString tagClass = (CFString)DecodeString("", "vZ\u0084\u008E§ÀIr£\u0005Òrö");
      var tag = new CFString(extension);
      IntPtr identifier = UTTypeCreatePreferredIdentifierForTag(tagClass.Handle, tag.Handle, IntPtr.Zero);
      if (identifier == IntPtr.Zero) return null;
      return Runtime.GetNSObject(identifier).ToString();
    }

    [DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices", EntryPoint = "UTTypeCopyPreferredTagWithClass")]
    static extern IntPtr UTTypeCopyPreferredTagWithClass(IntPtr identifier, IntPtr tagClass);

    /// <summary>
    /// The preferred tag returned for an extension class carries no leading dot; null means the
    /// identifier has no tag of that class.
    /// </summary>
    private static string GetExtensionForIdentifier(string identifier) {
      CFString tagClass = (CFString)DecodeString("åéÁÆØÛ\u0091\u00A0¤¸¾\u008C\u0088\u009D\u0092Ócu`~LZYXP", "\u0097\u001Db~©\n");
      var identifierString = new CFString(identifier);
      IntPtr extension = UTTypeCopyPreferredTagWithClass(identifierString.Handle, tagClass.Handle);
      if (extension == IntPtr.Zero) return null;
      return Runtime.GetNSObject(extension).ToString();
    }

    /// <summary>
    /// Keyed by absolute icon path, so an icon shared by many types is loaded from disk only once
    /// per instance.
    /// </summary>
    private Dictionary<string, Image> imageCache = new Dictionary<string, Image>();
    /// <summary>
    /// A null path yields null, which callers pass on as "no icon".
    /// </summary>
    private Image LoadImage(string path) {
      if (path == null) return null;
      if (!imageCache.ContainsKey(path)) {
        var nativeImage = new NSImage(path);
        var image = Image.FromNativeImage(nativeImage);
        imageCache.Add(path, image);
        return image;
      }
      else return imageCache [path];
    }

    /// <summary>
    /// Maps a dotted extension to the path of its template file; only extensions present here ever
    /// produce a file type.
    /// </summary>
    private Dictionary<string, string> templateFiles = new Dictionary<string, string>();
    private void AddFileType(string identifier, string extension, string description, List<____x___xx__xxx___x_x___> fileTypes) {
      // A type without a resolvable handler bundle still gets an entry, just without an icon.
      var handlerId = GetDefaultHandler(identifier);
      string bundlePath = null;
      string iconFile = null;
      if (!String.IsNullOrWhiteSpace(handlerId)) {
        var handlerBundle = NSBundle.FromIdentifier(handlerId);
        if (handlerBundle != null) {
          iconFile = GetIconFile(handlerBundle);
          bundlePath = handlerBundle.BundlePath;
        }
      }

      var key = DecodeString("\u008B", "") + extension;
      // Duplicate keys are dropped: the first AddFileType call for a given extension decides its
      // description and icon.
      if (!String.IsNullOrEmpty(key) && templateFiles.ContainsKey(key) && fileTypes.FirstOrDefault(fileType => fileType._x_x_xx_x__x_xx____x___ == key) == null) {
        if (iconFile == null) {
          fileTypes.Add(new ____x___xx__xxx___x_x___(key, description, null, templateFiles[key]));
          return;
        }
        else {
          var iconName = SplitFileName(iconFile);
          var resourceName = iconName.Item1;
          var resourceType = iconName.Item2;

          // If the icon resource cannot be found in the handler bundle, the entry is added without
          // an icon instead of being dropped.
          string iconPath = NSBundle.PathForResourceAbsolute(resourceName, resourceType, bundlePath);
          if (iconPath == null) {
            fileTypes.Add(new ____x___xx__xxx___x_x___(key, description, null, templateFiles[key]));
          }
          else {
            var icon = LoadImage(iconPath);

            fileTypes.Add(new ____x___xx__xxx___x_x___(key, description, icon, templateFiles[key]));
          }
        }
      }
    }

    /// <summary>
    /// Splits at the last dot and keeps the dot in the type part, so "App.icns" gives ("App",
    /// ".icns"); a name without a dot keeps its whole text as the name and gets a decoded default
    /// type.
    /// </summary>
    private Tuple<string, string> SplitFileName(string fileName) {
      var dotIndex = fileName.LastIndexOf('.');
      string name = null;
      string type = null;
      if (dotIndex != -1) {
        name = fileName.Substring(0, dotIndex);
        type = fileName.Substring(dotIndex);
      }
      else {
        name = fileName;
        type = DecodeString("\u0013âæü", "");
      }

      return new Tuple<string, string>(name, type);
    }

    /// <summary>
    /// Reads the icon file name from the handler's Info dictionary; a bundle with no Info
    /// dictionary yields null.
    /// </summary>
    private string GetIconFile(NSBundle bundle) {
      var info = bundle.InfoDictionary;
      if (info == null) return null;

      return (string)(info[DecodeString("", "")] as NSString);
    }

    /// <summary>
    /// Symmetric XOR transform: applying it twice with the same key returns the input. Only the
    /// first four characters of key feed the seed.
    /// </summary>
    private static string DecodeString(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        // The mask is ((seed + 7i) mod 255), since % binds tighter than ^. For a key whose first
        // four character codes sum to 10, characters 0, 1 and 2 are XORed with 10, 17 and 24.
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    #endregion ApplicationHelpers
  }
}
