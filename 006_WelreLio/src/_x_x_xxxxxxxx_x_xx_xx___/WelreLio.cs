/*
 * Resolves font files for the SkiaSharp typeface lookup, routes browser navigations, and loads
 * server settings from the registry. The locator asks a shared lookup for a font file and, for
 * fonts embedded as assembly resources, copies the resource into a per-family folder before
 * returning that folder. The request handler raises an event when a render process ends and
 * diverts URLs that start with three configured prefixes to UI-thread handlers. The static loader
 * reads four registry values, checks the server URL and stores the parsed results in shared static
 * state, logging every rejected value.
 */
namespace WelreLio._x_x_xxxxxxxx_x_xx_xx___ {
  using SkiaSharp;
  using WelreLio._xxx______xxxxx_xx__xxx_;
  using System.IO;
  using System.Reflection;
  
  /// <summary>
  /// Every answer from this locator is a directory, never a file path: either the folder a font
  /// file sits in or the folder an embedded font was copied into.
  /// </summary>
  sealed class _xx__x__x____x__xxxx_xx_:ITypefaceLocator {
    /// <summary>
    /// The italic flag becomes a SkiaSharp slant, and the lookup returns a file name together with
    /// an out flag that says whether that name refers to a manifest resource or to a file on disk.
    /// </summary>
    public string __x_xx__xxx__xx__x_xxx_x(string familyName,int weight,int width,bool italic,bool option) {
      string fontFile;
      bool embedded;
      fontFile=Ixlerio._____xx_xxxx_x__xx_x_xx_.______x_xxxxx__xxx_x____.__xxxxx_x_x_x_x__xx__xxx(familyName,weight,width,italic?SKFontStyleSlant.Italic:SKFontStyleSlant.Upright,option,out embedded);
      if(embedded) {
        // The assembly returned here must contain a manifest resource named exactly fontFile,
        // because that string is passed to GetManifestResourceStream unchanged.
        Assembly resourceAssembly=Ixlerio._____xx_xxxx_x__xx_x_xx_.______x_xxxxx__xxx_x____.__x___x___xx_____xxx_xx();
        fontFile.Substring(fontFile.LastIndexOf(Decode("à",",\u001E dUgE5c2\u0080÷")));
        // The target folder is derived from the family name alone, so fonts of one family share a
        // folder, and CreateDirectory does nothing if the folder already exists.
        string fontDirectory=_xxx__xx_x_xx__xx___x_x.___xx__xx__xx___xxx_x_x._x___xxxxxx_x__x_x__x_xx.__xx____xxx_xx__x_x___x_(familyName);
        Directory.CreateDirectory(fontDirectory);
        // The resource name becomes the file name inside the folder, and FileMode.Create truncates
        // any earlier copy, so every call rewrites the file.
        string fontPath=Path.Combine(fontDirectory,fontFile);
        using(Stream resource=resourceAssembly.GetManifestResourceStream(fontFile))
        using(FileStream output=new FileStream(fontPath,FileMode.Create)) 
        resource.CopyTo(output);
        return fontDirectory;
      }
      // GetParent of a file path yields its folder, so a lookup returning C:\Fonts\a.ttf is
      // answered with C:\Fonts.
      return Directory.GetParent(fontFile).FullName;
    }

    /// <summary>
    /// The seed is the sum of the key's first four chars, so the key needs at least four. Because %
    /// binds tighter than ^, char i is XORed with (seed + 7i) % 255. For example, seed 100 at i = 2
    /// gives mask 114. The mask is at most 254, so only the low byte changes, and running the same
    /// key twice restores the text.
    /// </summary>
    static string Decode(string text,string key) {
      char seed=(char)(key[0]+key[1]+key[2]+key[3]);
      char[] chars=text.ToCharArray();
      for(int i=0;i<chars.Length;i++) 
      chars[i]=(char)(chars[i]^(seed+i*7)%255);
      return new string(chars);
    }

    /// <summary>
    /// The answer comes straight from the shared lookup, so this locator and the font resolution
    /// above rely on the same catalogue.
    /// </summary>
    public bool ____xxx__xxx__x__(string familyName) {
      return Ixlerio._____xx_xxxx_x__xx_x_xx_.______x_xxxxx__xxx_x____._x_xx_xxxxxx__xxxx_xxx_(familyName);
    }
    
    /// <summary>
    /// Passing this instance hands it to a static registration method, which makes the locator
    /// reachable from elsewhere.
    /// </summary>
    internal void _x______xx__xx__xx__x__() {
      _x_x_xxxxxxxx_x_xx_xx___._xx_xx_xx___xx____xxx__._______xxx_x_x_x___xx__x._xx___xx__x_x_x__xxxxx_._xxx_x__xx__xxxxxxxxxx__(this);
    }
  }
}
namespace WelreLio._x_x_xxxxxxxx_x_xx_xx___._xx_xx_xx___xx____xxx__ {
  using System;
  using Microsoft.Win32;

  /// <summary>
  /// Hooks into CefSharp's request pipeline and exposes render-process crashes to subscribers.
  /// </summary>
  sealed class _x__xxx_x_xxxxx_xxx___:CefSharp.Handler.RequestHandler {
    /// <summary>
    /// Subscribers receive the CEF termination status, and the event is raised only when someone
    /// has subscribed.
    /// </summary>
    public event EventHandler<CefSharp.CefTerminationStatus> _x___xxxx_xxxx__x______;
    
    protected override void OnRenderProcessTerminated(CefSharp.IWebBrowser chromiumWebBrowser,CefSharp.IBrowser browser,CefSharp.CefTerminationStatus status) {
      _x___xxxx_xxxx__x______?.Invoke(this,status);
    }
    
    /// <summary>
    /// The prefixes are tested in order, and the first one that matches wins. Returning true
    /// cancels the navigation in CEF, so matched URLs never load in the browser. Everything else
    /// falls through to the base handler.
    /// </summary>
    protected override bool OnBeforeBrowse(CefSharp.IWebBrowser chromiumWebBrowser,CefSharp.IBrowser browser,CefSharp.IFrame frame,CefSharp.IRequest request,bool userGesture,bool isRedirect) {
      string url="";
      url=request.Url;
      if(url.StartsWith(_x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx.__x__x______xx___)) {
        // The browser calls this handler off the UI thread, so the action is queued through Xwt
        // before it touches application objects.
        Xwt.Application.Invoke(()=>{
          _xxx__xx_x_xx__xx___x_x.__x_xx__xx__xxxx_x_x__xx._x_x__xx_xx_x__x_xx__xxx(url);
          },true);
        return true;
      }
      if(url.StartsWith(_x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx.___x_xx_x_x_x_x_xxx_xx__)) {
        Xwt.Application.Invoke(()=>{
          // Only the text after the prefix is forwarded, as a one-element array. For example, a
          // 10-char prefix on a 25-char URL forwards 15 chars.
          _xxx__xx_x_xx__xx___x_x.__x_xx__xx__xxxx_x_x__xx._x_______xxx_xx_x_xx____(new string[ ]{url.Substring(_x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx.___x_xx_x_x_x_x_xxx_xx__.Length)});
          },true);
        return true;
      }
      if(url.StartsWith(_xxx_x__xx_x_x_xx_xxxxx_.___xxx__xx__x_x__x_.__xx____x_x_x_xxxxx_xxxx)) {
        Xwt.Application.Invoke(()=>{
          _xxx__xx_x_xx__xx___x_x.__x_xx__xx__xxxx_x_x__xx._x___xx__x___x_____x_x_(url);
          },true);
        return true;
      }
      return base.OnBeforeBrowse(chromiumWebBrowser,browser,frame,request,userGesture,isRedirect);
    }
  }
  /// <summary>
  /// Loads server settings once from HKLM and records the outcome in the log.
  /// </summary>
  static class _x_xx___x_xxx_x___x_xxxx {
    static readonly _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Log=_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("S*","\u001BcÙçÛ?gû\\ñ¼\u0088È"));

    /// <summary>
    /// If all four values are blank under the 32-bit view, they are read again under the 64-bit
    /// view, and the method returns quietly if those are blank too. Both an id and a URL are
    /// required before anything is stored. Any exception is logged and swallowed.
    /// </summary>
    public static void _xxx___xxx__x_x_x_xx() {
      try {
        string keyPath=Decode("LIK@L#;5\u000B\n\r\t1\u0008àáá¶¬\u0097","\t©ùr®*\u0010");
        string serverId=_x_xxx___xx____x_x_x__x_._x_x_x_xxxx_xxxxx___x__x<string>(RegistryHive.LocalMachine,RegistryView.Registry32,keyPath,Decode("","×¶ý¯m\u0095\u000BEAÌP\u0001"));
        string serverUrl=_x_xxx___xx____x_x_x__x_._x_x_x_xxxx_xxxxx___x__x<string>(RegistryHive.LocalMachine,RegistryView.Registry32,keyPath,Decode("","!û®k.YÃãÏ"));
        string firstOption=_x_xxx___xx____x_x_x__x_._x_x_x_xxxx_xxxxx___x__x<string>(RegistryHive.LocalMachine,RegistryView.Registry32,keyPath,Decode("¼itowpFnT^^3! \u001E\u000C\r\0\u0018\u0017ëø",""));
        string secondOption=_x_xxx___xx____x_x_x__x_._x_x_x_xxxx_xxxxx___x__x<string>(RegistryHive.LocalMachine,RegistryView.Registry32,keyPath,Decode("¥\u0081\u009C\u0097\u009FiiFjEI[S~,.12","A¿¸(1\u0003"));
        // The 64-bit fallback runs only when all four are blank, so a single value present in the
        // 32-bit view keeps those results even if the others are missing.
        if(string.IsNullOrWhiteSpace(serverId)&&string.IsNullOrWhiteSpace(serverUrl)&&string.IsNullOrWhiteSpace(firstOption)&&string.IsNullOrWhiteSpace(secondOption)) {
          serverId=_x_xxx___xx____x_x_x__x_._x_x_x_xxxx_xxxxx___x__x<string>(RegistryHive.LocalMachine,RegistryView.Registry64,keyPath,Decode(" \u001D\u001B\u00198êïâöÉÉÚûÝ®¯","ur=<\u008F¶\u0097%RÇ¶\u000B"));
          serverUrl=_x_xxx___xx____x_x_x__x_._x_x_x_xxxx_xxxxx___x__x<string>(RegistryHive.LocalMachine,RegistryView.Registry64,keyPath,Decode("","Jí\u0018\u00A0vü\u009C-±%Ð"));
          firstOption=_x_xxx___xx____x_x_x__x_._x_x_x_xxxx_xxxxx___x__x<string>(RegistryHive.LocalMachine,RegistryView.Registry64,keyPath,Decode("","òGò="));
          secondOption=_x_xxx___xx____x_x_x__x_._x_x_x_xxxx_xxxxx___x__x<string>(RegistryHive.LocalMachine,RegistryView.Registry64,keyPath,Decode("","Æ½bÝ\u0018Ü3ÆãFy"));
          if(string.IsNullOrWhiteSpace(serverId)&&string.IsNullOrWhiteSpace(serverUrl)&&string.IsNullOrWhiteSpace(firstOption)&&string.IsNullOrWhiteSpace(secondOption)) 
          return;
        }
        if(!string.IsNullOrWhiteSpace(serverId)&&!string.IsNullOrWhiteSpace(serverUrl)) {
          Uri uri;
          // The whole URL is lowercased, including any path, before it is parsed and its scheme is
          // compared.
          string lowerUrl=serverUrl.ToLower();
          if(!Uri.TryCreate(lowerUrl,UriKind.Absolute,out uri)) {
            Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("\u001B\u0003\u0007\u001D\u0002\u0014êì²üÎÃÞÚÕ\u00AD¾ñ»°\u0088\u008B\u009D\u009CvxplvIC\u0014_+:38(\0\u001E\nZåýê¶éË\u008BÛ×¶¦¢¼¸Ã¿£´:'","\u0083Òý\u00067")+lowerUrl,new object[ ]{}));
            return;
          }
          if(uri.Scheme!=Decode("~iP[A","b\u0016¡û\u0099k")) {
            Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("&\u000C\u001A\u000E÷ãÿÿ¿ÃÃÐË\u00AD\u00A0¾£þ\u0086\u0083\u009D\u009Cknee\u007FQE\\Ta,&%>\u000B\u001D\u0017\u000Bù§êàù\u0083ÞÞ\u0098Ö¨»µ·\u008B\u008DÐ¢¬J-gxJL]R\u0004e","8J¾&.¼ö]àõk\u008F")+uri.Scheme,new object[ ]{}));
            return;
          }
          // The stored address keeps only scheme, host and a non-default port, followed by a fixed
          // suffix, so any configured path or query is dropped. For example, port 8443 on https is
          // kept, while 443 is omitted.
          _x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.__xx_xx_x___x___xxxx___.__xxxxxxxxx_xx__xxxx_xx(serverId,uri.Scheme+Decode("XF_","Â\u001C±Û\x1f°\u0014")+uri.Host+(uri.IsDefaultPort?"":Decode("ÿ","R\u008Aùî?ö")+string.Format("{0}",uri.Port))+Decode("\u0010","Pïê\u0014Ö\u0011OÃ"));
          bool firstValue;
          // bool.TryParse accepts "true" or "false" in any case, with surrounding spaces allowed.
          // A null or other value leaves the stored setting unchanged and is only logged.
          if(bool.TryParse(firstOption,out firstValue))
            _x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.__xx_xx_x___x___xxxx___.__xx__xxxx_____xx__xxx_x=firstValue;
          else Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("Êä¨öß¤¢§ÌúÊÍÍÈ~>âë¦Îó×þÎåþß×Íí","A\u00185É")+firstOption,new object[ ]{}));
          bool secondValue;
          if(bool.TryParse(secondOption,out secondValue))
            _xxx__xx_x_xx__xx___x_x._x_x__xxxx_x_xxx_x_xxx__._x___x_x__x_xxxxx._xx_xx__x___x_xxxxxxxxxx=secondValue;
          else Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("øÖÉ§¡½¿Â\u009F\u0091\u009B\u008Bc-rtP\tt^M$.??4\u0018\u000B\u0017\táÈúüÃÌ\u0094\u0095","õ¹ó\bÕ°")+secondOption,new object[ ]{}));
          // The summary reads the stored values back after assignment, so it shows what actually
          // took effect rather than the raw registry text.
          Log._xxx__x__x____xxx__x__(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("ÌþóîÊÅÝÎá«\u00A0¸»\u008D\u008C\u0087\u008B`|fys\u0004O[J#(80.\u001AJ\u0003\u001D\u000Cóáà¡¯£¹ùß¨©éú","RkHjW\u001c°-$iß?lªó¥]Ü")+_x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.__xx_xx_x___x___xxxx___._xx____xxx_x__xxxx_____.____xx___xx__xxxx_x_xx+Decode("JD\\\t1&KX","\r*7I07'$¿°rOßÓÜÖÜ·äøêÚÕ÷g³PÖÞ×ÙÖ")+_x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.__xx_xx_x___x___xxxx___._xx____xxx_x__xxxx_____._xxx_xxxxxx__x__x_x_x_x_+Decode("aysÅáü÷ÿÈÎ\u0092ý¥¡¯\u00A0°\u0097Ê´\u0096dwa|rW\u0010\u0011","Y7Õ¦&ÐÏ¯Äó\u008Fýý\x04Þ÷")+string.Format("{0}",_x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______.__xx_xx_x___x___xxxx___.__xx__xxxx_____xx__xxx_x)+Decode("","Ê\u009C.j[ÝPèD©f\"öd[")+string.Format("{0}",_xxx__xx_x_xx__xx___x_x._x_x__xxxx_x_xxx_x_xxx__._x___x_x__x_xxxxx._xx_xx__x___x_xxxxxxxxxx),new object[ ]{}));
        } else {
          // When either the id or the URL is missing, all four raw values are logged so the
          // incomplete configuration can be seen.
          Log.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("ùÝ©¿\u00A0²\u008C\u008EÐ\u0092\u0090b}{rL]\u0010TQ+*:=\u0014\u001A\u000E\u0002\u0014ëå²ýÉÔÍÚÊ¦¸¨ø»\u0093\u0088Ô\u008Fl*xviGA]_b?1;+\0\u001FIw\u008B\u0081ÎãéËîÜÝ°¨§»¨\u00AD\u008B\u009C\u009D:'","G¥Ìþ ¹£")+serverId+Decode("86J\u000B$,0#\u0003\u0010\u000BíàþãË×À\u0089\u009A","ù\u001B÷(¨q\u0002")+serverUrl+Decode("{w\u008DÏûêÁÅÂÐø¦¬°\u00AD³\u0092¨\u009A\u009Fsexvk\u001C\r","Ï¹Ð\u0019Ó\u0015×é¥æç¿¡À2BD\u0004dïá|ðÜóà÷·çò¬¥¶§¶ì¾å®÷ÜÉàòÉôÄÉ²¯ø×Ð£¾ÐÑÙêè·¿¶ÈÅÄÊÑêø²ÌÎÏôì)2^efcf^KUA\u000fUQ99t<7p==\r}ÈÔÔÕ")+firstOption+Decode("¦¸°\u0084®½´¾\u008F\u008F¤\u0088dfzp_KORS\u0005f","ì¾ÈÏ")+secondOption,new object[ ]{}));
        }
      }
      catch(Exception ex) {
        // The whole exception, including its stack trace, goes into the message text.
        Log._x_______x_xx__x_xxx____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("°\u0084gnbmIH@\u0015X*9>.:\u0014\u0004\u001A\u001C¢ìþóîÊÅÝÎá«\u00A0¸»\u008D\u008C\u0087\u008B`|fys\u001E\u000B","\f`©Ó®¦ñÄ")+ex,new object[ ]{}));
      }
    }

    /// <summary>
    /// Same transform as the font locator's helper, so the same key reverses its own output.
    /// </summary>
    static string Decode(string text,string key) {
      char seed=(char)(key[0]+key[1]+key[2]+key[3]);
      char[] chars=text.ToCharArray();
      for(int i=0;i<chars.Length;i++) 
      chars[i]=(char)(chars[i]^(seed+i*7)%255);
      return new string(chars);
    }
  }
}
