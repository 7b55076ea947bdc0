/*
 * Collects file-type entries from the registry's ClassesRoot and supplies a CefSharp scheme
 * handler that serves requests from a stream. The first class walks the top-level subkeys whose
 * names pass two prefix tests, then descends one or two levels of child keys. For each child key
 * whose name matches, it hands the key to a static helper together with the top-level key and its
 * name. The helper looks up a type description through the ProgID stored on that top-level key,
 * then appends entries to a list shared across the whole scan.
 */
using CefSharp;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._xxxx__x_xxx_x_x_x___x__;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
namespace WelreLio.WindowsFrontEnd.FrontEndPlatform {
  internal class __xxxx__x___xxxxx__x_x : IFileTypeAccessor {
    /// <summary>
    /// A new list is built on each call. A failure on any top-level key is logged and that key is
    /// skipped, so the scan goes on with the rest.
    /// </summary>
    public List<___x__x___x_x_xxxx_x_x_x> _______x_xxx_xxx__x_x__x() {
      List<___x__x___x_x_xxxx_x_x_x> L = new List<___x__x___x_x_xxxx_x_x_x>();
      foreach (string t in Registry.ClassesRoot.GetSubKeyNames()) {
        try {
          var rv = Registry.ClassesRoot.OpenSubKey(t);
          if (t.StartsWith("")) {
            if (!t.StartsWith("")) {
              // A child whose name matches is passed straight to the helper; otherwise its own
              // children are tested one level deeper, still against the top-level key and name.
              foreach (string s in rv.GetSubKeyNames()) {
                var rk2 = rv.OpenSubKey(s);
                if (s == "") {
                  _x_x_x_x_xx__x_xxxx___xx(rk2, rv, t, L);
                }
                else {
                  foreach (string st in rk2.GetSubKeyNames()) {
                    var rk3 = rk2.OpenSubKey(st);
                    if (st == "") {
                      _x_x_x_x_xx__x_xxxx___xx(rk3, rv, t, L);
                    }
                    rk3.Close();
                  }
                }
                rk2.Close();
              }
            }
          }
          rv.Close();
        }
        catch (Exception e) {
          Logger.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(e.Message), 50);
        }
      }
      return L;
    }
    /// <summary>
    /// Adds one entry for each value name of sourceKey that passes the name tests. When the first
    /// comparison matches, the entry is added with a null exePath. When the second matches, the
    /// value is taken as a file name and resolved.
    /// </summary>
    public static void _x_x_x_x_xx__x_xxxx___xx(RegistryKey sourceKey, RegistryKey extensionKey, string extension, List<___x__x___x_x_xxxx_x_x_x> fileTypes) {
      if (IgnoredExtensions.Contains(extension)) {
        return;
      }
      // A missing value returns null and the extension is skipped. A non-string value makes the
      // cast throw here, outside this method's try, so the caller's catch logs it.
      string progId = (string)extensionKey.GetValue("");
      if (progId == null) {
        return;
      }
      string s = null;
      try {
        RegistryKey main = Registry.ClassesRoot.OpenSubKey(progId);
        if (main != null) {
          s = (string)main.GetValue("");
        }
        if (s != null) {
          foreach (string x in sourceKey.GetValueNames()) {
            string exePath = null;
            bool found = true;
            if (!string.Equals(x, "", StringComparison.OrdinalIgnoreCase)) {
              if (!string.Equals(x, "", StringComparison.OrdinalIgnoreCase)) {
                found = false;
              }
              else {
                string fileName = (string)sourceKey.GetValue(x);
                // The file is looked for in order: under a folder of an environment-variable
                // directory, then under a folder of the system directory, then as given. If none
                // exists, the value is skipped.
                exePath = Path.Combine(Path.Combine(Environment.GetEnvironmentVariable(""), ""), fileName);
                if (!File.Exists(exePath)) {
                  exePath = Path.Combine(Path.Combine(Environment.SystemDirectory, ""), fileName);
                  if (!File.Exists(exePath)) {
                    exePath = fileName;
                    if (!File.Exists(exePath)) {
                      found = false;
                    }
                  }
                }
              }
            }
            if (found) {
              // The image is fetched once per added entry, so one extension with several matching
              // values requests it several times.
              var image = _x_xx__xx__x_xxx___x_xx_.Platform._x_xxx__xxx_x_xx_xx_x__(extension);
              fileTypes.Add(new ___x__x___x_x_xxxx_x_x_x(extension, s, image, exePath));
            }
          }
        }
      }
      catch (Exception e) {
        Logger.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(e.Message + "" + e.StackTrace), 105);
      }
    }
    static readonly ILogger Logger = __x__xx_x_xxxx__x_x_x__x.GetLogger("");
    static List<string> IgnoredExtensions = new List<string>() {
      "",
      "",
      "",
      ""
    };
  }
  /// <summary>
  /// Returns null when the lookup fails, so this factory produces no handler for that request.
  /// </summary>
  public class _x___xx_xx__xx_x____xxx : ISchemeHandlerFactory {
    [WelreLio._____x__x__x_xx___x_x_.UmbraPreserveAttribute]
    public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request) {
      // The URL is parsed with new Uri, so a malformed URL throws here uncaught.
      if (__xx_xxx__xxxxx_x____xx_._xx__x__x___x_x___xxx_x_(new System.Uri(request.Url), out Stream x, out string mimeType)) {
        // Passing false for autoDisposeStream leaves disposal of the stream to its source rather
        // than to the handler.
        return ResourceHandler.FromStream(x, mimeType, false);
      }
      return null;
    }
  }
}
