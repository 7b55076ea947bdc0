/*
 * Reads, extracts and opens resources embedded in this assembly, and also opens local files and
 * attachments addressed by URI. Lookups build a manifest resource name from a prefix produced by
 * Unscramble plus the caller's name or URI path. TryOpenUri wraps TryOpenUriCore: it logs failures
 * and turns any exception into a false result with both outputs null. The literal strings used for
 * names, prefixes, hosts and log text are passed through Unscramble before use.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using WelreLio.Common;
using WelreLio.Sys.Logging;
using Xwt;
namespace WelreLio.Desktop {
  public static class ResourceHelper {
    private static readonly ILogger Log=LogManager.GetLogger(Unscramble(">\u0019\u001D=ôìýõ\u008CíÕÄÕ±££ô¤\u0085\u008D\u0093\u0099aiwMDJ}SN+> :\u0005/\u000B\u0019\u000Cæø",""));
    public static string GetCombinedResourceText(string name) {
      // A missing part adds an empty string instead of failing, because ReadResourceText returns
      // "" when the resource is absent.
      return ReadResourceText(Unscramble("\u0018àûê¸þ×Ø","\u008BzüwR4\u0002"))+ReadResourceText(Unscramble("","")+name+Unscramble("\u0080ÖÏ°","\u008Cv¦\u0005ô¸R"));
    }
    public static void ExtractResources(string targetFolder) {
      string a=Unscramble(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñ¨\u0082\u0080\u009EpOuqkI_f^1&%%=\0\u001F]\u0013ìéèóî\u008A","");
      foreach(var resourceName in typeof(ResourceHelper).Assembly.GetManifestResourceNames()) {
        if(resourceName.StartsWith(a)) {
          // The output file name is whatever follows the prefix. FileMode.Create overwrites any
          // file of that name in targetFolder.
          string id=resourceName.Substring(a.Length);
          using(var resourceStream=typeof(ResourceHelper).Assembly.GetManifestResourceStream(resourceName))
            using(FileStream fileStream=new FileStream(Path.Combine(targetFolder,id),FileMode.Create))resourceStream.CopyTo(fileStream);
        }
      }
    }
    private static string ReadResourceText(string name) {
      string a=Unscramble("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;RL^TKz\"$ 4\u0010;\u0015\u0004\u0011ðþðÿÒ\u0086","")+name;
      using(Stream resourceStream=typeof(ResourceHelper).Assembly.GetManifestResourceStream(a)) {
        // A missing resource is logged as a warning with its full name and yields "" rather than
        // throwing.
        if(resourceStream==null) {
          Log.Warning(LogMessage.Format(Unscramble("\u0007)&:8\0K\u0006\u0016\u00A0ëáôø\u0083ØÔËÐ³¿·¾Â","")+a));
          return "";
        }
        using(var reader=new StreamReader(resourceStream))return reader.ReadToEnd();
      }
    }
    public static bool TryOpenUri(System.Uri uri,out System.IO.Stream stream,out string mimeType) {
      try {
        bool opened=TryOpenUriCore(uri,out stream,out mimeType);
        if(!opened&&uri.ToString()!=Unscramble("",""))Log.Error(LogMessage.Format(Unscramble("Áæåûú\u0085ÂÜÎá®¦¸¹Ä\u0082\u009C\u008Ddzawq\u0004\\W[`5+&3\u0016\u0018\u0012\u001D_õùæþÃÄ\u0090ÑÑ·ì¦¨\u0088È","\u0092~g\nN\u000C=\u0091ÕÚ=")+$"{uri}"));
        return opened;
      } catch(Exception ex) {
        Log.Error(LogMessage.Format(Unscramble(",\u0008\u0014\u001BõøúõÏ\u0088ÛÄÄ\u00AD¥µù\u0094\u0088Î\u0092\u0099p+e|B\u0007\\PO,?#;:F\u001E\0\tçèý·Å","T\r!æ")+$"{uri}"+Unscramble("ß³°","")+$"{ex}"));
        stream=null;
        mimeType=null;
        return false;
      }
    }
    private static bool TryOpenUriCore(System.Uri uri,out System.IO.Stream stream,out string mimeType) {
      stream=null;
      mimeType=null;
      // Any other scheme gives false with both outputs null.
      if(uri.Scheme!=Unscramble("ùùêÀÞÝÛ\u00AD","E\u0084¦ Êb"))return false;
      string prefix=Unscramble("","æ\u009Ekîó`»ò");
      string resourceName;
      // Three hosts only extend the prefix and fall through to the resource lookup below. The file
      // and attachment hosts return directly, and any other host gives false.
      if(uri.Host==Unscramble(">5;=\n\u0001\u0016","\u0095W_üî$qj"))prefix+=Unscramble("PÒéÿùÎÅÊäØ·¤§«\u0083\u0082\u009D","k\u0088µÔÌ\nÛÔ c");
      else if(uri.Host==Unscramble("ÚÕÞ","]4t¤V÷"))prefix+=Unscramble("","×s\u008Fèê\u0019");
      else if(uri.Host==Unscramble("3\u000B\u001F\u0017\n",""))prefix+=Unscramble("3jDF\\3\u0002*<(\u000C\u0018#\u001D\u000CéøæøÇÚ","3W¹ØjO");
      else if(uri.Host==Unscramble("®¦º¸","xÃ\u0096õÌMPk\u008FT3¾")) {
        // The leading slash is dropped and the rest is URL-decoded into a local path, which is
        // opened read-only. For example, "/C%3A/a.txt" becomes "C:/a.txt".
        string path=uri.AbsolutePath.Substring(1);
        path=WebUtility.UrlDecode(path);
        if(File.Exists(path)) {
          mimeType=MimeTypes.FromFileName(path);
          stream=new FileStream(path,FileMode.Open,FileAccess.Read);
          return true;
        }
        return false;
      } else if(uri.Host==Unscramble("ïë÷ÁÊÇÖ","U-Í;ÓÂ)")) {
        // The id is the first path segment. For "/42/x", next is 3 and Substring(1,2) gives "42".
        // With no second slash, next is -1 and Substring throws.
        int next=uri.AbsolutePath.IndexOf('/',1);
        int id=int.Parse(uri.AbsolutePath.Substring(1,next-1));
        stream=AttachmentStreams.OpenStream(id);
        mimeType=AttachmentStreams.GetMimeType(id);
        return true;
      } else return false;
      // Slashes become dots to match manifest naming, so "/img/a.png" appends ".img.a.png" to the
      // prefix.
      resourceName=prefix+uri.AbsolutePath.Replace('/','.');
      stream=typeof(ResourceHelper).Assembly.GetManifestResourceStream(resourceName);
      if(stream!=null) {
        mimeType=MimeTypes.FromFileName(resourceName);
        return true;
      } else return false;
    }
    
    private static string Unscramble(string text, string key)
    {
        // The seed is the sum of the key's first four characters. Each character is XORed with
        // (seed + 7*i) % 255, so with seed 100 the character at i=2 is XORed with 114.
        char num = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)((int)array[i] ^ (num + i * 7) % 255);
        }
        return new string(array);
    }
  }
}
