/*
 * Reads text, dumps and opens embedded assembly resources whose names are built from strings
 * decoded at run time by DecodeString. TryOpen is the public entry for URIs: it delegates to
 * TryOpenCore and turns any exception into a logged false result. TryOpenCore checks the scheme,
 * then picks a branch by host: an embedded resource under a host-specific prefix, a file on local
 * disk, or a stream looked up by a numeric id. LoadTextResources joins two embedded text
 * resources, and ExtractResources copies every resource under one prefix into a directory.
 */
using System;
using Xwt;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
  public static class AssetResources
  {
    static readonly ILogger logger = _x___x_xx___x____x_xxx__.GetLogger(AssetResources.DecodeString("ûÞØ\u0086¹³°\u008EÉª\u0090\u008Fo\u007F}i\u000EbCWY'.4<\u0008\u0003\u000F&\u001EñæååýÀäÖÖ±\u00AD½", "i\u000CßZ¸\u001DqþÉ"));

    public static string LoadTextResources(string name)
    {
      // The result is a fixed shared resource followed by the resource built from name, so the
      // shared text always comes first.
      return loadTextResource(AssetResources.DecodeString("Õß¶©ý¹\u0092\u009B", "\u0098Y\u0002ÃäU>")) + loadTextResource(AssetResources.DecodeString("\u007FwkC^kH60<2-K", "") + name + AssetResources.DecodeString("\u000FK\\E", "·Fo³ßÌ"));
    }

    static string loadTextResource(string f)
    {
      // A missing resource is logged and yields an empty string rather than an exception, so
      // callers get usable text either way.
      string name = AssetResources.DecodeString("°\u0083\u0097»sifx3`NAR4(>{\u0012\u000C\u001E\u0014\u000B:âäàôÐûÕÄÑ°¾°¿\u0092Æ", "x\u00A0\u001F¬ðEgô\u0088z$") + f;

      using (System.IO.Stream stream = typeof (AssetResources).Assembly.GetManifestResourceStream(name)) {

    if (stream==null) {
        logger._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(AssetResources.DecodeString("ÇéæúøÀ\u008BÆÖà«¡´¸Ã\u0098\u0094\u008Bor|vy\u0003", "\u0004J|¶x²\u000Bý") + name));
        return "";
      }
          using (var reader = new System.IO.StreamReader(stream))
          {
            return reader.ReadToEnd();
          }
        }
    }

    /// <summary>
    /// Each char is XORed with (keyChar + i * 7) % 255, where keyChar is the sum of the key's first
    /// four chars; the key must have at least four chars. With a sum of 100 the masks are 100, 107,
    /// 114, and at i = 25 (100 + 175) % 255 = 20. The same key applied twice restores the input.
    /// </summary>
    static string DecodeString(string text, string key)
    {
      char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
        chars[i] = (char)(chars[i] ^ (keyChar + i * 7) % 255);
      return new string(chars);
    }

    public static void ExtractResources(string directory)
    {
      string prefix = AssetResources.DecodeString("", "");

      foreach (string resourceName in typeof(AssetResources).Assembly.GetManifestResourceNames())
      {
        if (resourceName.StartsWith(prefix))
        {
          // The prefix is stripped so the rest of the resource name becomes the file name;
          // FileMode.Create overwrites any existing file of that name.
          string fileName = resourceName.Substring(prefix.Length);

          using (var s = typeof(AssetResources).Assembly.GetManifestResourceStream(resourceName))
          {
            using (var f = new System.IO.FileStream(System.IO.Path.Combine(directory, fileName), System.IO.FileMode.Create))
            {
              s.CopyTo(f);
            }
          }
        }
      }
    }

    public static bool TryOpen(Uri uri, out System.IO.Stream stream, out string mimeType)
    {
      try
      {
        bool found = TryOpenCore(uri, out stream, out mimeType);

        // Misses are logged except for one specific URI, whose misses stay silent.
        if (!found && uri.ToString()!=AssetResources.DecodeString("", "%TÛ\tÐ«ÙÕ®"))
        {    
            logger.__xxx__xxxxxxx_x___x____(
          WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
        AssetResources.DecodeString("GdguD\u0007@ZHc,86;F\u0004\u001A\u000Fçûþöò\u0085ÛÖØáºª¥²\u0091\u0099\u0091\u009C!{{dxEF\u0012_/5n .\nJ", "") + uri.ToString()
        )
          );
        }

        return found;
      }
      catch (Exception ex)
      {
        logger.__xxx__xxxxxxx_x___x____(
          WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
        AssetResources.DecodeString("Åÿíðì×ÃÞÖ\u009F²¿\u00AD²\u008C\u008EÐ\u0083\u0091&jqo\u0002^UU\u001E7) 5\u0014\u001A\u000C\u0013]÷ÿàüÁÊ\u008Eî", "åE¦®ØÀ\u0098ôg") + uri.ToString() + AssetResources.DecodeString("ñ\u0089\u009A", "G$kÕ\u0099\u00873Ú") + ex.ToString()
          )
        );

        // The out values are reset here because TryOpenCore may have set stream before throwing;
        // callers only see null on failure.
        stream = null;
        mimeType = null;
        return false;
      }
    }

    static bool TryOpenCore(Uri uri, out System.IO.Stream stream, out string mimeType)
    {
      // Both outs start null so every early return below leaves them defined.
      stream = null;
      mimeType = null;

      if (uri.Scheme != AssetResources.DecodeString("R,=5%0\u0004\0", "Á¯6\u0093´ÒiwÚ\u009B"))
      {
        return false;
      }
      string prefix = AssetResources.DecodeString("©miQh@AA\u0018y!89-\u000F\u0017", "Ø5é\u0006.`î¤\u0012T¶");

      string resourceName;

      if (uri.Host == AssetResources.DecodeString("\\WU#(#0", "V²î3[\u0080ç8,ùÃ_B\u008E\u009D"))
      {
        prefix += AssetResources.DecodeString("Ê¼\u0097\u0095bgbsOAX]L2$+&", "¹þÞM\u0086ùöJÉ");
      }
      else if (uri.Host == AssetResources.DecodeString("ûöÿ", ""))
      {
        prefix += AssetResources.DecodeString("", "õ¸¾»±=\u0085\u0089©\u0096³wÜ¸");
      }
      else if (uri.Host == AssetResources.DecodeString("\u001B\u0013÷ïâ", "6~§\u0019Kû\u00A0nð\u0004"))
      {
        prefix += AssetResources.DecodeString("ÔLfdrm`HZN.:\u001D3.\u000B\u001E\0\u001Aåô", "´'VÈfWÝa");
      }
      else if (uri.Host == AssetResources.DecodeString("", "C)3N"))
      {
        // The leading slash is dropped and the rest is URL-decoded as a local file path; the
        // opened stream is read-only and the caller must dispose it.
        string path = uri.AbsolutePath.Substring(1);

        path = System.Net.WebUtility.UrlDecode(path);

        if (System.IO.File.Exists(path))
        {
          mimeType = WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx__xx_xx__x__._x__x__xx_xx__x_x_x_xx__(path);
          stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
          return true;
        }

        return false;
      }
      else if (uri.Host == AssetResources.DecodeString("", "cLî'\u0087"))
      {
        // The id is the first path segment: "/42/x" gives slash = 3 and Substring(1, 2) = "42". A
        // path with no second slash, or a non-numeric segment, throws here; TryOpen catches it and
        // returns false.
        int slash = uri.AbsolutePath.IndexOf('/', 1);

        int id = int.Parse(uri.AbsolutePath.Substring(1, slash - 1));

        stream = _xx_xx_x__x_x__x_x_x._xx_xxxx_x__x__xxxxxxxx_(id);
        mimeType = _xx_xx_x__x_x__x_x_x.__x_x_xx___x__xx__xx_xx_(id);

        return true;
      }
      else
      {
        return false;
      }

      // Path separators become dots to match manifest naming: "/img/a.png" appends ".img.a.png" to
      // the prefix.
      resourceName = prefix + uri.AbsolutePath.Replace('/', '.');

      stream = typeof(AssetResources).Assembly.GetManifestResourceStream(resourceName);

      if (stream != null)
      {
        mimeType = WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx__xx_xx__x__._x__x__xx_xx__x_x_x_xx__(resourceName);
        return true;
      }

      return false;
    }
  }
}
