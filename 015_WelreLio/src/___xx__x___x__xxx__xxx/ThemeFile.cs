/*
 * Manages theme packages on disk. Each ThemeFile pairs a theme name with a package file whose name
 * carries a unique id after a separator. Save snapshots the current settings and wallpaper and
 * hashes them into that id; when the hash changes, it writes the config and packs the theme folder
 * under a new package path. Apply does the reverse: it unpacks a package, reads its one-line JSON
 * config, pushes it into the current instance and refreshes menus. Import checks external packages
 * and copies them into the themes folder, while GetAll scans that folder, settles duplicate names
 * and lists the default theme first. Equality rests on the package path, and the hash code on the
 * unique id taken from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx
{
   /// <summary>
   ///Represents a theme version - each theme can have multiple versions
   /// </summary>
   public class ThemeFile
   {
      /// <summary>
      /// Theme name that GetAll compares against each package name to pick out the default theme
      /// and list it first.
      /// </summary>
      private static readonly string DefaultThemeName = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("\u007F+(<89K.\u0001\u001BèæÛþøÉÎ\u009Cúµ´ºº±°\u008F\u0085\u008Ciiif", ""), 0, false);
      /// <summary>
      /// Separator between theme name and unique id in package file names; the constructor and
      /// GetNameWithoutUniqueId split on its last occurrence, and Save joins name and hash with it.
      /// </summary>
      private static readonly string UniqueIdSeparator = Decode("ôÝÚÃ", "");

      /// <summary>
      /// Set by GetAll for the theme matching the current one, or for the first listed file when
      /// there is no current theme.
      /// </summary>
      public bool IsSelected = false;
            /// <summary>
            /// Set by GetAll only on the theme whose name equals DefaultThemeName.
            /// </summary>
            public bool IsDefault = false;
      public string Name { get{ return name;}}
                  public string FilePath { get{ return filePath;}}

      // The theme name, from which the theme's folder and files are derived
      private string name;
      /// <summary>
      /// Text after the last separator in the package file name; GetHashCode parses it and GetAll
      /// compares it to find a custom theme identical to the default.
      /// </summary>
      private string uniqueId;
      // Full file path of the theme package
      private string filePath;
      /// <summary>
      /// Private: instances come only from Create, Import and GetAll. Example: with separator S, a
      /// path ending in "Dark" + S + "1a2b.ext" gives uniqueId "1a2b".
      /// </summary>
      private ThemeFile (string themeName , string themeFilePath)
      {
         name = themeName;
         filePath = themeFilePath;
         //Extract the unique id, which follows the last separator of the file name without extension
         var fileName = global::System.IO.Path.GetFileNameWithoutExtension(themeFilePath);
         var index = fileName.LastIndexOf( UniqueIdSeparator , global::System.StringComparison.Ordinal);
         if ( index == -1)
         {
            // No separator in the file name: the theme has no unique id.
            uniqueId  = "";
         }
         else
         {
            // Skip past the separator itself so only the id remains.
            uniqueId = fileName.Substring( index + UniqueIdSeparator.Length );
         }
      }

      /// <summary>
      /// XOR-masks each character with (seed + i * 7) % 255, where seed is the sum of the key's
      /// first four characters, so the key needs at least four characters and decoding twice with
      /// the same key restores the text. Example: key characters summing to 266 give masks 11, 18
      /// and 25 for positions 0, 1 and 2.
      /// </summary>
      private static string Decode(string text, string key)
      {
          // Lets the char sum and the casts wrap instead of throwing in a checked build.
          unchecked
          {
              char seed = (char)(key[0] + key[1] + key[2] + key[3]);
              char[] chars = text.ToCharArray();
              for (int i = 0; i < chars.Length; i++)
                  chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
              return new string(chars);
          }
      }

      /// <summary>
      /// Creates and saves the theme named DefaultThemeName through the same path as any other
      /// Create call.
      /// </summary>
      public static ThemeFile CreateDefault()
      {
         return Create(DefaultThemeName );
      }

      /// <summary>
      /// Builds the first path from the name alone, with no unique id, then calls Save. Save hashes
      /// the current state and moves the theme to a hashed package path when that differs.
      /// </summary>
      public static ThemeFile Create( string themeName)
      {
         var result = new ThemeFile( themeName , _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xx_xx__xx_x_xxxx_x__x_x( themeName));
         result.Save();
         return result;
      }

      public void Save()
      {
         // An unnamed theme is never packaged.
         if ( string.IsNullOrEmpty(name))
            return;



         // Settings snapshot copied field by field from the live settings; it is serialized to
         // JSON both for the config file and for the hash.
         var settings = new WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x_x_x_x_x_xxx____xx_
                                         ();

         var currentSettings = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__).__xxx_x_xx_x___x__xxx__x._x_xx_xx___x_____xx__xx_;
         settings.FontName = currentSettings._xxx____x_x__xx_xxxxx__;
         settings.MarkdownNotesStyle =
             currentSettings.__xxx_x_x_xx_xx_x_xx__;
         settings.ColorDict = currentSettings._x________xx__xx_xxxxx_._____xxx__x___xx_x__xxx_;
         settings.WallpaperAlignment =
             currentSettings.____x_xx_xx____xx_x_x_x;

         // Stays empty when there is no wallpaper, so the hash then depends on the JSON alone.
         string content = "";

         var wallpaperPath = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__)._____x_x_xxxxx_______x_( false );

         if (!string.IsNullOrEmpty(wallpaperPath))
         {
               if (File.Exists(wallpaperPath))
               {
                  // Copies the wallpaper into the theme's own location, overwriting any earlier
                  // copy, so the folder packed below includes it.
                  string targetPath = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xx______xxxxxx_x_x_x___(name);

                  try
                  {
                     File.Copy(wallpaperPath, targetPath, true);
                  }
                  catch (global::System.Exception ex)
                  {
                     // A failed copy is only logged; hashing still goes on from the source
                     // wallpaper.
                     Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", "SrUAE^Iq\\`Sz</5Pf9BUI/iS<sX*ddG\a/dD4(A`sw/p]X[Sh5cGD*X;gBXFwkwyQ:=s\a*+") + targetPath + Decode("*<8", "\u009E\u00AD¢\u001B+\u0012éÅ") + ex, System.Array.Empty<object>()), 106);
                  }
                  
                  // We also need to compare the file content to identify a change beside the name
                  FileInfo fi = new FileInfo(wallpaperPath);
                  // File length followed by its first 512 integers. Example: a 1000-byte file
                  // gives "1000" plus an empty signature, because 512 integers need 2048 bytes and
                  // ReadFileSignature returns an empty string when the read fails.
                  content = fi.Length.ToString() + ReadFileSignature(wallpaperPath, 512);
               }
               else
                  Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("PoypSKA]Mf+=7\u0007I\u0016\u0018\u000C¥«", "ads^__cwioo{e9M5_+f\\d0MfYclb^64O_'9x>EeVY%D]p%f|pqtr[k7OUwMsobL\\sjf%xzzl{|GDI$)g(viGDaw&saOUQj#se[MTrLm") + name + Decode("", "QlQ%(jT49:&Z;6j$5"), System.Array.Empty<object>()), 111);
         }

         string json = Newtonsoft.Json.JsonConvert.SerializeObject(settings);

         content += json;

         // Hash of the wallpaper fingerprint plus the JSON; it becomes the unique id, so identical
         // settings and wallpaper give an identical package path.
         var hash =
             ___x_xx_xx_x__xx______xx._x_xx_xxx_x__xxxx__x(
                 content).ToString(Decode("\u0006", "#N§eæÄ"));
         // Any change to a setting or to the wallpaper yields a different path here.
         var newFilePath = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xx_xx__xx_x_xxxx_x__x_x(name + UniqueIdSeparator + hash); // not extension neeeded here. storing the unique id of the file

         // If nothing has changed we don't do anything
         if ( filePath == newFilePath)
         {
               // Same hash as the current package, so nothing is written.
               return;
         }

         // All further work depends on this call on the old package path, the same call Delete
         // makes; when it fails, filePath keeps its old value and only an error is logged.
         if (WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_._x_xxxx_xx_x_xx_x__x____(filePath ))
         {
               // We delete the old file
                  filePath = newFilePath;
                  // We save the new file
                  using (StreamWriter writer = new StreamWriter(_xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xx_xxxxx_x___x____(name), false))
                  {
                     // The config holds the JSON on a single line, which Apply reads back with
                     // ReadLine.
                     writer.Write(json);
                  }


                  // Packing comes after the config is written so that the new package contains it.
                  var themeFolder = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xxx__x_xx__x__x__xx___x(name);

                  // Store the theme folder in the new package file
                  WelreLio.___x_xx_x___xx__x__x.__xx____x__xxxx_x_x_x_.___x_x_x_xxxxxx___x__xx_(newFilePath , themeFolder);

                  Logger.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("!\u001C\u001D\n! ", "") + name + Decode("__ñìç»ÑÈÆÒÚë", "¯=\u0007\u0084¡"), System.Array.Empty<object>()), 138);
               
                  // Same call that ends Apply, made once the new package exists.
                  WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.___x_x__xxx__x_x__x__(_xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xxxxxx__x__x_x_x_x___xx(), true);

                  return;
         }
         Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", "þÀ[Úe¼»\\") + name + Decode("\u008E\u0090ÕÛ¦\u00AD¦©\u0084È\u009B\u009E\u0098%c\u007F~\u0001NFZXd(=,\u000C\u0003N\u001B\u0013÷ªóý¿ÂÈØÞ¶¬´ù", "\u00A0\u0095ö|ÔJ"), System.Array.Empty<object>()), 143);
      }


      // file has to exist - returns the theme file
      public static ThemeFile Import( string packagePath )
      {
         // A missing file returns null, like every other rejection below.
         if (!File.Exists(packagePath))
            return null;

         try
         {
               bool  configFound = false;
               using (FileStream stream = File.OpenRead(packagePath))
               {
                  using (ZipFile zipFile = new ZipFile(stream))
                  {
                     foreach( ZipEntry zipEntry in zipFile)
                    {
                        // Any entry with this fixed name counts as the config; scanning stops at
                        // the first match.
                        if(zipEntry.Name == Decode("", "3\u0093á´³"))
                        {
                           configFound = true;
                           break;
                        }
                    }

                    // A readable archive without that entry is refused.
                    if ( !configFound)
                    {
                        Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("!\u0001\0\u001Cèâö¹âÕÏÜÒ\u0097¢´µºÈÍº\u0094#npl~\u0008GGT,i6>2\0L\u0015\u0015ôæë¶ôÊ\u008B", " ^SYVg_p)1r{re.\t>Q__dKGS9\a7\x001sp)*,tr_T]dOVIvtFCC:<q\x00\fLkM[0kC!tk!-;I\f\0(oumuqszq\\]~y_vnpjbC\x000]7]&|/hqqiSs3E7=\x0006n}msI^k`xsmY`\rX:8%3)U$Dg5u8L\x001g8Y!\x0016$2%\0VaLd[S,Cpx,5ctO`R{g^aVb.67P{_r<D0Z=;\f\f-(ævvsvoprQ{}CXQUg~fgpva|oƙ0uadxT{{6@1vrzv|dtfhfzfDVMP`M") + packagePath, System.Array.Empty<object>()), 166);
                        return null;
                    }
                  }
               }


         }
         catch ( global::System.Exception ex)
         {
            // Unreadable or non-zip files throw while opening and end here as null.
            Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", "o8.!yzyg}g<ph,no1!x9E\"M%B(T|f4!6O.\t9$~{Ԫ))}xc]Zlab<}d4Օ|qZBRE]jEV;\x1F\x1Dj/_X^UQ_}[Z읽̦İåɔ-bp|9쮤P}6Ekh_Yrou|t") + packagePath + Decode("", "PyoSl`8$w Yl)%ి")+ ex, System.Array.Empty<object>()), 170);
            return null;
         }

         // Is seems the file is correct
         var themeName = GetNameWithoutUniqueId(packagePath);

         // The copy keeps the original file name, so the unique id survives; an existing package
         // of the same file name is overwritten.
         string targetPath = global::System.IO.Path.Combine(_xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._x______x_xx___x___x_(), global::System.IO.Path.GetFileName(packagePath));

         // Outside the try, so copy failures propagate to the caller.
         File.Copy(packagePath, targetPath,true);

         Logger.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("ÆñÅ\u0087ÚÝÙ®¯ñÿ", "i\u0007ù(×24X2")+ themeName + Decode(".0`\u007FV\u000CR^%h)$2\tK\u0017\u0001ôâüûýÏ\u008A×ÑÓ£í\u00A0´Â½\u0098\u0092\u0093c~4}METRLk", ""), System.Array.Empty<object>()), 178);


         // Points at the copy, not the source, so later Apply and Delete act on the themes folder.
         return new ThemeFile( themeName , targetPath);
      }

      /// <summary>
      /// Access clipboard to open
      /// </summary>
      public static void ImportFromTransfer(global::Xwt.ITransferData transferData)
      {
         // Only the first URI is used, in line with CanImport's one-URI rule; a refused package
         // returns null and Apply is skipped.
         Import(transferData.Uris[0].AbsolutePath )?.Apply();
      }

      public static bool CanImport(global::Xwt.ITransferData transferData)
      {
         // The extension check uses string ==, which is ordinal and case-sensitive, so an
         // extension that differs only in case is refused.
         return (  transferData != null
            && transferData.Uris != null
                  && transferData.Uris.Count() == 1   //Not more than one, we can only import one at a time
                  && global::System.IO.Path.GetExtension( transferData.Uris[0].AbsolutePath) == WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.____xx___x__xxxx__xx_   //Is an infopackage
                  );
      }

      private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger( Decode("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¤\u009F\u009Bkh", "H|Br»¯ë{"));
      /// <summary>
      /// Reads the first integers of the file as a content signature
      /// </summary>
      private static string ReadFileSignature(string path , int count)
      {
         try
         {
               // Disposing the reader also closes the FileStream it wraps.
               using (System.IO.BinaryReader reader = new global::System.IO.BinaryReader(new global::System.IO.FileStream(path, FileMode.Open, FileAccess.Read)))
               {
                  global::System.Text.StringBuilder signature = new global::System.Text.StringBuilder();

                  // This won't crash
                  for ( var i = 0; i < count ;i++)
                  {
                     // Each ReadInt32 consumes four bytes, so count integers need 4 * count bytes;
                     // a shorter file throws EndOfStreamException and falls into the catch.
                     signature.Append( reader.ReadInt32().ToString());
                  }

                  return signature.ToString();
               }
         }catch
         {
            Logger.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", "]\u0007ò¿Ú\u0092Þ(í\u000By") + path + Decode("y", "ÃøÅÔ½*)Ç\u0006E"), System.Array.Empty<object>()), 206);
            // Any failure, including a short file, yields an empty signature rather than an
            // exception.
            return "";
         }
      }

      /// <summary>
      /// Returns the file name without extension and without the unique id
      /// </summary>
      /// <param name="path"></param>
      public static string GetNameWithoutUniqueId(string path)
      {
         //Remove the unique id from the name
         string fileName = global::System.IO.Path.GetFileNameWithoutExtension(path);
         // Example: with separator S, "Dark" + S + "1a2b.ext" gives "Dark"; a name without S is
         // returned whole.
         var index = fileName.LastIndexOf( UniqueIdSeparator , global::System.StringComparison.Ordinal);
         if ( index != -1)
         {
            fileName = fileName.Substring(0, index);
         }


         return fileName;
      }

      /// <summary>
      /// Extracts the theme package into its folder
      /// And applies the theme
      /// Then the menus are refreshed
      /// </summary>
      public void Apply()
      {
         //Extract the package into the theme folder
         var themeFolder = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xxx__x_xx__x__x__xx___x( name );

         // Unpacks this package into the theme folder, where the config and wallpaper read below
         // are found.
         WelreLio.___x_xx_x___xx__x__x.__xx____x__xxxx_x_x_x_._x__xxx____x__x__x__x(filePath, themeFolder, false);

         string configPath = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xx_xxxxx_x___x____( name );
         // A package without a config stops here with an exception.
         if ( !File.Exists( configPath))
            throw new global::System.Exception(Decode("", ""));

         // Read the json from the config file
         string json = "";

         using (StreamReader reader = new StreamReader( configPath ))
         {
               // Only the first line is read, matching the single-line JSON that Save writes; an
               // empty file throws.
               if ((json = reader.ReadLine())  == null)
               {
                  throw new global::System.Exception(Decode("\u0011$67\u0004F#\u0019\u001CàßúüÍÂ\u0094\u0095ß¢¤ñ¶°\u0092Í\u0086\u009Ebn1lwC\r^H-'p17\t\t", "þ\u0088ïÍ¬GH")); 
               }
               
         }

         var settings = Newtonsoft.Json.JsonConvert.DeserializeObject<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x_x_x_x_x_xxx____xx_>(json);

         WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx current = _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__;

         var wallpaperPath = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xx______xxxxxx_x_x_x___( name );


         // If the theme has a wallpaper, load it together with the settings
         if (File.Exists(wallpaperPath))
         {
               // The stream is disposed once the call returns, so the receiver has to read the
               // wallpaper during the call.
               using (FileStream stream = File.OpenRead(wallpaperPath))
               {
                  current.__x____xx__x_xxxxxx___x(settings, stream);
               }
         }
         else
         {
            // No wallpaper file means a null stream is passed with the settings.
            current.__x____xx__x_xxxxxx___x(settings, null);
         }

         current.__xxx_x_xx_x___x__xxx__x._xxx____x_xx_xx_x_xxx___();


         // When the theme is applied, the menu need to be recreated
         RefreshMenus(true, false);

         WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.___x_x__xxx__x_x__x__(_xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._xxxxxx__x__x_x_x_x___xx(), true);

         //Thats it
         Logger.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("óÆÐ\u009C·¢´µºÆÊ", "ӖʃɎ") + name + Decode("__ñìç»ÃÙÀÛ×\u00A0¨ý", "ÆÊ\u0003ã\u0095\t*8¹Ü"), System.Array.Empty<object>()), 252);
      }
      
      public void Delete()
      {
         // Logs first, then hands the package path to the same call Save makes on the old path;
         // the theme folder is not touched here.
         Logger.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("µ\u009Dlbz|rD\nEPZ+(t", "Ç\nYÆ\u00AD÷¤") + name + Decode("ý", "r"), System.Array.Empty<object>()), 257);

         WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_._x_xxxx_xx_x_xx_x__x____(filePath);
      }

      public static void RefreshMenus( bool rebuildMenus = false , bool refreshAddonMenus = false)
      {
         WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx current = _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__;

         foreach (WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx brain in _xx_____xx_xxxx_xx__xxx_._xx_xx___x___xxxx_xx._xx_____xx___x_x_x___xxx(current.__xxx_x_xx_x___x__xxx__x._xxx__xx_xx__x__xxx__x_))
         {
            // The rebuild runs only when requested; Apply requests it.
            if (rebuildMenus)
                  brain._xxxxxx_xxx_xxxxxx_x__xx._xxx_xxxx__x_xxxx___x_x(true);


              // Runs for every entry, whether rebuilt or not.
              brain._xxxxxx_xxx_xxxxxx_x__xx.___xxx_x_x_x_xxx__xx_x_();
         }

         // We need to update all the dynamic list entries of the addons
         if ( refreshAddonMenus)
         {
            // Go through all the entries
            foreach (_x_xxx____x_x_x_xxxx_xxx instance in _x_xxx____x_x_x_xxxx_xxx._x_____xx__xx_xx__x)
            {
                  // Refresh all the addins managers
               foreach( _x_xx__x____xxxxxx_____x manager in instance._xx___xx_x____xxxx_x___._x_x_______x__x_x_x._xx___xx___xx_xxxxxx___)
               {
                  Widget widget = manager._xx_xxx__xxxxxxxxxx___x_;

                  // Only widgets of this type carry a menu that can be refreshed.
                  if (widget is ___x_xxx_x_x______x__x_x)
                  {
                        __x__xxx_xx___x_xx__x___ menu = (widget as ___x_xxx_x_x______x__x_x)._xx_x_xx__x_xx_xx_x_x__x;

                        if (menu != null && menu.__xxx__xxxxx____xxx___xx != null)
                        {
                           // Make sure that we only load addon menus and not from any other type 
                           if (((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)menu._x____x__x__xxxxx_x__x).____x____x_xx_xx_x_xxx__ == current.____x____x_xx_xx_x_xxx__ &&
                              ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)menu._x____x__x__xxxxx_x__x).__xxx_x_xx_x___x__xxx__x._xxx__xx_xx__x__xxx__x_.___xx_xxxxx__x_x__xxxx_ == current.__xxx_x_xx_x___x__xxx__x._xxx__xx_xx__x__xxx__x_.___xx_xxxxx__x_x__xxxx_)
                              menu.__xxx__xxxxx____xxx___xx._x_x__xxxxx_x_x__x_xxxx(null, null); //Refresh the menu - Itwill be rebuilt automatically
                        }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Returns all the themes which are stored in the themes folder
      /// The default theme comes first
      /// </summary>
      /// <param name="current">The currently selected theme</param>
      public static ThemeFile[] GetAll( ThemeFile current)
      {
         Logger.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("\u0084¯¥¬¶\u0088\u008AÔ\u008Fko|}l\u0006A]H6g~y", "dèâ\u0093Î\u0096"), System.Array.Empty<object>()), 292);
         var themesFolder = _xx_____xx_xxxx_xx__xxx_._xx___x_xxx__x_x_xxx_x._x______x_xx___x___x_();
         List<string> files = null;
         var done = false;

         // Repeats the scan until a pass finds no duplicate names, since handling a duplicate
         // changes the listing.
         while (!done)
         {


            // Grab all theme packages
            files = global::System.IO.Directory.GetFiles( themesFolder , Decode("ý", "q|y")+ WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.____xx___x__xxxx__xx_ ).ToList();

            // Only neighbouring files are compared below, so duplicates are caught where sorting
            // puts them side by side.
            files.Sort();




            // Stays true unless this pass finds a duplicate pair.
            done = true;  // Init to true here
            for (var i = 0; i < files.Count - 1; i++)
            {
                  string currentName = GetNameWithoutUniqueId(files[i]);

                  string nextName =
                      GetNameWithoutUniqueId(files[i + 1]);

                  if (currentName == nextName)
                  {
                     Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", "VßßÌw") + currentName, System.Array.Empty<object>()), 307);

                     done = false;

                     var firstFile = new global::System.IO.FileInfo(files[i]);
                     var secondFile = new global::System.IO.FileInfo(files[i+1]);


                     // The older file of the pair is passed on, or the first on a tie; when the
                     // call succeeds, the loop breaks and the folder is scanned again.
                     if (WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_._x_xxxx_xx_x_xx_x__x____(firstFile.LastWriteTime > secondFile.LastWriteTime ? files[i+1]: files[i]))
                     {
                        break; // Don't process other files if some were deleted
                     }




                     // When the older file cannot be handled, the whole listing is given up and an
                     // empty array is returned.
                     Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("ÜÇÃ\u0093Ïâ\u00ADµ»»\u0091\u0089Ó\u009Ewy|~}DXV\u001A\u0015 *;8D", ",0Ǟŗ˕˟́Ѝʙкɖ%Qigkih']S2(6D0B\x1f\x1f+O&&W4?MڨҤ{ۭܲݺz~~yō{|v˕[uYtǏhՒ]ߛIʯ̰\x1ḏbuؕڔܖܒ_]\\L") + currentName, System.Array.Empty<object>()), 313);

                     //Ignore everything, since this is a infopackage that has two version attached to it
                     return new ThemeFile[0];
                  }

            }
         }

         var result = new List<ThemeFile>();

         // Create the themes last, because we need to identify which is the newest file


         ThemeFile defaultTheme = null;

         for( int i = 0; i < files.Count; i++)
         {
            // Built only after the duplicate scan ends, so each remaining name maps to one
            // package.
            ThemeFile theme = new ThemeFile( GetNameWithoutUniqueId(files[i]) , files[i]);

            // With no current theme, the first sorted file is selected, whichever theme it is.
            if ( current == null && i == 0)
               theme.IsSelected = true;

            // == compares package paths, so a fresh instance still matches current.
            if ( theme == current)
            {
               theme.IsSelected = true;
            }

            //The default theme is kept apart and added first
            if ( theme.name == DefaultThemeName)
            {
               defaultTheme = theme;
               defaultTheme.IsDefault = true;

            }else
               result.Add( theme);

         }


         //Checking for the custom theme
         if ( defaultTheme != null) //If its not null then this contains the prepared information
         {
            foreach (ThemeFile theme in result)
            {
               // A custom theme with the default's unique id holds the same hashed content, so the
               // default entry is dropped in its favour.
               if (theme.uniqueId == defaultTheme.uniqueId)
               {
                  // Selection moves to the custom theme when the default was the current one.
                  if ( current ==defaultTheme)
                  {
                     theme.IsSelected = true;
                  }
                  defaultTheme.Delete();
                  defaultTheme = null; // Don't add this one

                  break;
               }



            }
         }

         if ( defaultTheme != null)
         {
            // A kept default theme goes first.
            result.Insert( 0 , defaultTheme);
         }


         return result.ToArray();
      }

      /// <summary>
      /// Compares the package file paths
      /// </summary>
      /// <param name="obj"></param>
      public override bool Equals(object obj)
      {
         var other = obj as ThemeFile;

         if (other == null)
            return false;

         // Two instances for the same package are equal; name and flags are not compared.
         return filePath == other.filePath;
      }



      /// <summary>
      /// Casting to object avoids recursing into this operator; a non-null left with a null right
      /// reaches Equals, which returns false.
      /// </summary>
      public static bool operator ==(ThemeFile left , ThemeFile right)
      {
         // If both are null, or both are same instance, return true.
         if ((object)left == null && (object)right == null)
            return true;

         // If one is null, but not both, return false.
         if ((object)left == null) // Cast to object otherwise it will call the == operator again --> s  stack
         {
            return false;
         }

         return left.Equals( right);
      }

      public static bool operator !=(ThemeFile left ,  ThemeFile right)
      {
         return ! (left == right);
      }


      public override int GetHashCode( )
      {
         // Equal paths mean equal unique ids, which keeps the hash consistent with Equals; the id
         // is parsed as base-16 text.
         return System.Convert.ToInt32( uniqueId , 16); //Convert the string into a number
      }
   }
}
