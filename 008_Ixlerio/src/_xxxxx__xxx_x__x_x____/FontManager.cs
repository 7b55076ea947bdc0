/*
 * Loads typefaces from fonts embedded in the executing assembly and from per-family subfolders of
 * AppPaths.FontsFolder into one shared list. Requests by family, weight, width and slant get the
 * best-scoring entry, or a default typeface. The single Instance is built on first use, and its
 * constructor loads embedded fonts before user fonts. A missing family is fetched in one of two
 * ways. EnsureFont downloads and extracts a zip into the family's folder and rescans, while
 * FindTypeface with loadMissing fetches one generated file and loads it from disk on later calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using SkiaSharp;
using Ixlerio.Typography;
using ____x__x________x_x_xxx = Ixlerio.Typography.FontDownloadedEventArgs;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._xxx_x_x___xx_xxx_x_x_x_x;
using WelreLio._x_xx_x_x_xxxx___xx_x;

namespace Ixlerio._xxxxx__xxx_x__x_x____ {
	public class FontManager
		{
		static readonly ILogger Log =  ____x_xxx__xx_x___xxx_x.GetLogger(Unscramble("Y|ZF\0aE3/\u007F\u000C&\u0016\u0008\u0012\u001AáìÃãñ×ÍÔß", ""));
		
		/// <summary>
		/// Put in front of resource names in typefaceSources so GetTypefaceSource can tell embedded
		/// fonts from file paths and strip the marker again.
		/// </summary>
		static readonly		string						EmbeddedPrefix		= Unscramble("\0\u001Có½", "-\u001Az°\u0095");
		
		/// <summary>
		/// The private constructor runs once, loading every font, when the class is first used.
		/// </summary>
		internal static readonly FontManager Instance = new FontManager();


		/// <summary>
		/// Raised from the download callbacks: with false after a zip download, with true after a
		/// generated-file download.
		/// </summary>
		public System.EventHandler<____x__x________x_x_xxx>			FontsChanged;
		
		/// <summary>
		/// Returned for a null or empty family name, and as the match when typefaces is empty.
		/// </summary>
		readonly		SkiaSharp.				SKTypeface				defaultTypeface;
		/// <summary>
		/// These are the candidates scored by FindTypeface. Only embedded and user-folder fonts are
		/// added here, never typefaces from generated files.
		/// </summary>
		readonly		List<SkiaSharp.			SKTypeface>				typefaces			= new ();
		internal string[]					FamilyNames			{get{return				familyNames.ToArray();				}}
		/// <summary>
		/// Embedded fonts add the typeface's own FamilyName. User fonts add the name derived from
		/// their folder.
		/// </summary>
		readonly		HashSet<			string>					familyNames			= new ();
		readonly		HashSet<			string>					embeddedFamilyNames			= new ();
		/// <summary>
		/// Keyed by the requested family name and returned directly by FindTypeface, before any
		/// scoring.
		/// </summary>
		readonly		Dictionary<			string, SkiaSharp.		SKTypeface>				downloadedTypefaces			= new ();
		/// <summary>
		/// Keyed by the family name as given, while generatingFonts is keyed by its ToDbName form.
		/// </summary>
		readonly		HashSet<			string>					downloadingFonts			= new ();
		readonly		HashSet<			string>					generatingFonts			= new ();
		
		readonly		Dictionary<SkiaSharp.	SKTypeface, 			string>		typefaceSources			= new ();
		
		/// <summary>
		/// loadLock guards both loading loops. downloadLock serializes the loadMissing branch of
		/// FindTypeface.
		/// </summary>
		readonly		object 										loadLock	= new ();
		readonly		object 										downloadLock	= new ();
		/// <summary>
		/// Keyed by family, weight, width, slant and loadMissing, and guarded by locking the
		/// dictionary itself.
		/// </summary>
		readonly		Dictionary<			string, SkiaSharp.		SKTypeface>				matchCache			= new ();

		FontManager()
			{
			defaultTypeface		= SKTypeface.CreateDefault();
			
			Stopwatch				stopwatch			= new Stopwatch();
			stopwatch.Start();
		
			LoadEmbeddedFonts();
			LoadUserFonts();
			
			
			// Logs the number of loaded typefaces and the milliseconds taken by both loading
			// passes.
			Log.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
				Unscramble("\u000E&13;\u0001L", "G\u0099ìtC\u009B?½äZU")+typefaces.Count.ToString()+Unscramble("", "")+stopwatch.ElapsedMilliseconds.ToString()));
			}

		void LoadEmbeddedFonts()
			{
			Assembly				assembly				= Assembly.GetExecutingAssembly();
			string[] 				resourceNames   = assembly.GetManifestResourceNames(); 
			
			lock(loadLock)
				{
				foreach(string resourceName in resourceNames)
					{
					// A resource counts as a font when its name ends, case-insensitively, with
					// either of two fixed endings.
					if(resourceName.EndsWith(Unscramble("Ø\u0089qj", "b\u0089´V¸WåíÄö\u0095D"), StringComparison.InvariantCultureIgnoreCase)

					|| resourceName.EndsWith(Unscramble("Tîüé", ""), StringComparison.InvariantCultureIgnoreCase)

					)
						{
						// Index 0 selects the first face in the resource stream.
						SkiaSharp.		SKTypeface			typeface			= SkiaSharp.			SKTypeface.FromStream(assembly.GetManifestResourceStream(resourceName), 0); 
						
						typefaces.Add(							typeface);
						familyNames.Add(							typeface.			FamilyName);
						embeddedFamilyNames.Add(							typeface.			FamilyName);

						// Stored with EmbeddedPrefix, so GetTypefaceSource later returns the bare
						// resource name with isEmbedded true.
						typefaceSources.Add(							typeface, 					EmbeddedPrefix+resourceName);

						Log.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
									Unscramble("ÿÕ\u00A0¬ª²ý", "")+resourceName+
									Unscramble("|NJS", "")+							typeface.	FamilyName+
									Unscramble("§¬ÄÿÈÏÇÂ\u0087", "¼ßG¡ôà\u009A8")+		typeface.	FontWeight.ToString()+
									Unscramble("^ÖàòôÕ\u0092", ".\u0085m]w\u0096ë|")+	typeface.	FontSlant.ToString()+
									Unscramble("", "Ç,\u00A0Á;\u009E.\u0092¬ó")+				typeface.	FontWidth.ToString()
									));
						}
					}
				}
			}

		public static Assembly GetAssembly()
			{
			return  System.Reflection.Assembly.GetExecutingAssembly();
			}
		
		void LoadUserFonts()
			{
			// Discover user fonts in the user font directory
			
			if(!Directory.Exists(		AppPaths.	FontsFolder))
				return;
			
			// Each subfolder of FontsFolder stands for one family, and its name is that family in
			// ToDbName form.
			lock(loadLock)
				{
				foreach(string			folder in 			Directory.EnumerateDirectories(	AppPaths.	FontsFolder))
					{
					string folderName = Path.GetFileName(					folder);
					if(folderName == Unscramble("", "3:wä¯\u008E¾Æ\u0092éÎ")) continue;
					// A folder whose name equals the ToDbName form of an already known family is
					// skipped. Because of this, the rescan after a download does not load existing
					// folders twice. FamilyNames copies the set to a new array on each access.
					if(FamilyNames.Any(name => ToDbName(name) == folderName)) continue;			
							
					foreach(string file	in Directory.EnumerateFiles(folder))
						{
						if(		file.	EndsWith			(Unscramble("g$#8", ""),  StringComparison.InvariantCultureIgnoreCase)
							||	file.	EndsWith			(Unscramble("\u007F7+\0", "Z^Ü»\u0012\n¦Ãþ"),  StringComparison.InvariantCultureIgnoreCase)
							)
							{
							// For example, the folder Open_Sans yields the family name Open Sans
							// for every font file inside it.
							string													familyName				= 			FromDbName(folderName);
							SkiaSharp.		SKTypeface			typeface					= SkiaSharp.			SKTypeface.FromStream(			File.Open(			file, FileMode.Open, FileAccess.Read		),		0);
							
							typefaces.Add(							typeface);
							familyNames.Add(							familyName);
							// The full file path is the source, so GetTypefaceSource reports
							// isEmbedded false for it.
							typefaceSources.Add(							typeface, 					Path.GetFullPath(		file	));


							Log.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
									Unscramble("", "Ï\u00806YIÒ\u0015")+				Path.GetFullPath(	file	)+
									Unscramble("ÇÃÕÞ", "Ç§c\u0015ÝÁ?q4Ø")+									familyName+
									Unscramble("5>rIZ])<u", "f\u00921ì\u0013×")+		typeface.		FontWeight.ToString()+
									Unscramble("Ê¢\u0094aiz/", "±\u0080·\u0001")+		typeface.		FontSlant.ToString()+
									Unscramble("È¸\u009F\u0099qd)", "Ó1~exÉHÙ§")+		typeface.		FontWidth.ToString()
								));
								
								
							// The loop might have already found a font from the original source with the same file name
							if(							ToDbName(familyName) != folderName)
								{
								
								// Fires when the folder name does not survive the round trip. For
								// example, the folder Noto-Serif gives the family Noto-Serif,
								// whose ToDbName form is Noto_Serif.
								Log.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
									Unscramble("×÷ñÒ\u008DÒÚ¯\u00A0¼®þ\u008B\u008D\u009E\u009F\"dydsDXPRa?&\"5D\u0018\u0013\u001FåÉïøù\u0083ÌÞÊ\u009F"," Ø9_©\u009EÄ\u001B¶½Ô\u001Aõôe")+familyName+
									Unscramble("EAS", "")+			Path.GetFullPath(											file)+
									Unscramble("?", "9\u0006ÖúHV=¯ÅÙ")));
								}
							}
						}
					}
				}
			}
		
		// To check font name against db instantly
		public static string ToDbName(string name)
			{
			// Each character outside the ASCII letters and digits becomes '_'. For example, "Open
			// Sans" becomes "Open_Sans", and both "A B" and "A-B" become "A_B".
			StringBuilder													builder		=		new StringBuilder();
			foreach(char													c	in 		name)
				{
				if(			('a' <= c &&  c <= 'z')		||		('A' <= c &&  c <= 'Z')	||		('0' <= c && c <= '9')	)
					builder.						Append(	c);
				else
					builder.						Append(	'_');	
				}
			
			return										builder.ToString();
			}
			
		// To get original name from db
		public static string FromDbName(string dbName)
			{
			// Reverses ToDbName only for names whose sole non-alphanumeric characters were spaces.
			return										dbName.Replace('_', ' ');
			}
		
		void StartDownload(string familyName)
			{
			// Marked before the request, so IsAvailableOrDownloading returns true and EnsureFont
			// cannot start a second download for the same name.
			downloadingFonts.Add(							familyName);
						
			string												dbName		= 								 ToDbName(							familyName);
			String												zipName			=  dbName 						+Unscramble("\u0008W]K", "");
			
			string												url=		 AppPaths.		FontsUrl			 +zipName;
						
			
			Log.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
				Unscramble("", "Óø\u0095Üsò")+familyName+Unscramble("\u0085ÊÁÕ¬è", "ýÏ~YòNyÜ")+url
				));

			// The zip is saved into the family's own folder, which is the folder LoadUserFonts
			// scans.
			String												fontFolder		 =	System.IO.			Path.Combine(AppPaths.		FontsFolder,	dbName);
			String												zipPath			=	System.IO.			Path.Combine(			fontFolder,			zipName);			


			Downloader.DownloadFile(							url,	false,	zipPath, 
			()=>{
				Log.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Unscramble("FfgyrJMW\u001A..o", "")+familyName+Unscramble("¥ïü÷ÑÄÊÂØ", "")));
				// Inside the callback, the zip is extracted and deleted before LoadUserFonts runs,
				// so the rescan sees only the extracted font files.
				WelreLio.Sys.ZipUtil.Extract(			zipPath,		fontFolder,		false);
				Log.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Unscramble("ÉëîÓÉÌÂØ\u00A0ë", "Ðïëß¨ó=J")+familyName+Unscramble("A\u001C\0V", "\u008Böêó\rÝ#ë`'Ò¨û¨")+Path.			GetFullPath(fontFolder)));
				System.IO.			File.Delete(						zipPath);
				
				// Load all fonts from the user font directory
				LoadUserFonts(				);
				
				// Cleared after the rescan. The layout cache is then invalidated and FontsChanged
				// is raised with false.
				downloadingFonts.Remove(							familyName);

				LayoutCache.		Instance.									Invalidate();


				FontsChanged?.	Invoke(				this,		new ____x__x________x_x_xxx(false));
				}
			);
			}
		
		/// <summary>
		/// XORs each character with (seed + i*7) % 255. Because XOR undoes itself, the same key
		/// restores the input.
		/// </summary>
		static		string Unscramble(string text, string key)
			{
			// With a key shorter than four characters, the text is returned unchanged.
			if (key.Length < 4) return text;
			// For example, the key "ABCD" gives a seed of 65+66+67+68 = 266, so character 0 is
			// XORed with 11 and character 1 with 273 % 255 = 18.
			char											seed	=		(char)( key[0] +  key[1] +  key[2] +  key[3]);
			
			char[] 											chars	= 		text.	ToCharArray();
			for(int i = 0; i < chars.Length; i++)
									chars[i]		=	(char)(chars[i]  ^  ((seed + i * 7) % 255));
			
			return			new				string(chars);
			}
		
		
		
		/// <summary>
		/// Builds the path as a fixed subfolder of FontsFolder, then the family's ToDbName form
		/// plus a fixed ending.
		/// </summary>
		static		string GetGeneratedFontPath(string familyName)
			{
			string	dbName		= 			 ToDbName(							familyName);
					
			
											return				System.IO.			Path.Combine(System.IO.			Path.Combine(		 AppPaths.		FontsFolder,	Unscramble("CVS5 6)", "")), dbName +  Unscramble("\u008CÝÄÑ", "ðÄíþßsëõ(&q©9-\u0003s"));
			}

		void StartGenerating(string familyName)
			{			
			string dbName = ToDbName(							familyName);			
			generatingFonts.Add(								dbName);

			// The URL is FontsUrl, then dbName, a separator and FallbackFont.Extension.
			string												url=		 AppPaths.		FontsUrl			 +					 dbName +Unscramble("\u0099", "\u000FOmê\u0098Ñ4C")+FallbackFont.	Extension;			
			
			Log.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Unscramble("wU6&#9<\0\u0002\u001C\u001E\u00A0ôïøìÏÏ\u0091×Ùæ", "")+familyName+Unscramble("\u0091ÞÍ©\u00A0ô", "\u0081ßâmU\u0010Ûûm@\u0095F¬")+url));
			
			string fontPath		= GetGeneratedFontPath( 					familyName);			


			// The file goes straight to the generated path. The callback adds nothing to
			// typefaces, so FindTypeface picks the file up through IsGenerated on later calls.
			Downloader.DownloadFile(							url,	false,	fontPath, 
			()=>{
				Log.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Unscramble("", "É-Åe")+familyName+Unscramble("", "l\u0094]Ðû*\u0085¸Ø&&kµ¬")));
				generatingFonts.Remove(							dbName);	
				LayoutCache.		Instance.									Invalidate();
				FontsChanged?.	Invoke(				this,		new ____x__x________x_x_xxx(true));
				}
			);
			}
			
		public static bool	IsAvailableOrDownloading(string familyName)
			{
			// A null name counts as available, so EnsureFont does nothing for null.
			return familyName == null || Instance.familyNames.Contains(familyName)					|| Instance.downloadingFonts.Contains(familyName);
			}
		
		public static string[] GetEmbeddedFamilyNames()
			{
			// Returns a sorted copy, so callers cannot change the set.
			List<string>														names = Instance.embeddedFamilyNames.ToList();
			names.												Sort();
			return 																names.ToArray();
			}
			
		public static string[] GetFamilyNames()
			{
			List<string>														names = Instance.familyNames.ToList();
			names.												Sort();
			return 																names.ToArray();
			}
			
		static bool IsGenerating(string familyName)
			{
			string	dbName		= 			 ToDbName(							familyName);
			
			return	Instance.			 generatingFonts			.Contains(	dbName);
			}	

		static bool IsGenerated(string familyName)
			{
			string	fontPath			= 			 GetGeneratedFontPath(							familyName);

			// A zero-length file counts as not generated.
			return	File.Exists(							fontPath)
					&& new FileInfo(						fontPath).	Length>0;
			}
			
		/// <summary>
		/// Starts a zip download only for a family that is neither known nor already downloading.
		/// </summary>
		internal static void EnsureFont(string familyName)
			{
			if(	IsAvailableOrDownloading(	familyName))
				return;
			
			Instance.	StartDownload(				familyName);
			}

		public static bool HasFamily(string familyName)
			{
			return Instance.familyNames.		Contains(familyName);
			}
		
		internal static SKTypeface				GetTypeface(string familyName, int weight, int width, SKFontStyleSlant slant, bool loadMissing)
			{
			return Instance.FindTypeface(				familyName,			 weight, width, slant, loadMissing);
			}
		
		public static string GetTypefaceSource(string familyName, 
		int weight, int width, SKFontStyleSlant slant, bool loadMissing, out bool isEmbedded)
			{
			SKTypeface 		typeface			= Instance.FindTypeface(				familyName, 
			  		 					weight, 	 																						width, 	 																						 																					slant, 
			                         				 										loadMissing);				 
			
			
			
			// Typefaces from generated files and the default typeface have no entry in
			// typefaceSources. For them, the method returns null with isEmbedded false.
			if(Instance.typefaceSources.ContainsKey(	typeface))
				{
				string							source		=			Instance.typefaceSources[typeface];
				
				if(source.StartsWith(								EmbeddedPrefix))
					{
					isEmbedded					= true;
					return																	 source.	Substring(	EmbeddedPrefix.	Length);
					}
				else
					{
					isEmbedded					= false;
					return																				source;
					}
				}
			
			isEmbedded					= false;
			return null;
			}
		
		SKTypeface FindTypeface(string familyName, int weight, int width, SKFontStyleSlant slant, bool loadMissing)
			{			
			if( string.IsNullOrEmpty(familyName) ) 
				return									defaultTypeface;
			
			// loadMissing is part of the key, so lookups with and without loading are cached
			// apart.
			string cacheKey				= familyName + Unscramble("k", "")+weight.ToString()+Unscramble("'", "þ\u001Fù`\u0089¡")+width.ToString()+Unscramble("ò", ">®\u0006º½!Ã")+
								slant.ToString()		+Unscramble("æ", "=Ç\u0002²\u0083S")+ loadMissing.ToString();
									
			lock(						matchCache)									
																	if(						matchCache.ContainsKey(		cacheKey))
				return				matchCache[							cacheKey];
			
			
			// Runs only for a family that is neither known nor downloading. The checks go in this
			// order: already loaded from a generated file, then a generated file on disk, then
			// starting generation unless it is already running.
			if(loadMissing)
			lock(downloadLock)
				{
				if(!IsAvailableOrDownloading(									familyName))
					{
					// This return skips matchCache and the scoring below.
					if(downloadedTypefaces.ContainsKey(familyName))
						return downloadedTypefaces[familyName];
					
	
					if(IsGenerated(familyName))
						{
						String fontPath	= GetGeneratedFontPath(familyName);
						
						
						try
							{
							// A null typeface or an IOException is logged. The request then falls
							// through to scoring and gets the nearest loaded font.
							SKTypeface																		typeface		= SkiaSharp.		SKTypeface			.	FromStream(File.Open(fontPath, FileMode.Open, FileAccess.Read), 0); 
						
							// This is a damaged or oldschool Font
							if(																				typeface == null)
								{
								Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__( Unscramble("?áîâðø\u0083ÞÞ\u0098Ó©¬°û\u0096\u0090\u0080\u0092\u0098gnq;D[_Z\u001E#%??A", "")+fontPath+Unscramble("c", "\u0002¶EOcµDÖì")));
								}
							else
								{
								Log.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
										Unscramble("ÐÌËÕÝÛæ¾µ¶\u0092\u0085\u0095×\u0098ic`;\0", "ý4üm\u0017Ý\u0088")+					typeface.		FamilyName+
										Unscramble("RW)àåôòÕ\u0092", "Ñ }\u0001\u001D; ")+							typeface.		FontWeight.ToString()+Unscramble("", "eeþ\u008Cö\u0083") +							typeface.		FontSlant.ToString()+Unscramble("", "Ê\u0010*Ñpl\u0091ì}À\u0092øX¿\u000C¨\u0014")+						typeface.		FontWidth.ToString()
										));						
								
								downloadedTypefaces[				familyName] =						typeface;
								return																					typeface;
								}
							}
						catch(IOException)
							{
							Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__( Unscramble("òÚ«¥µ³þ\u0091\u0083Ó\u0095rl~7xL@V\u001A", "_Âq!")+fontPath+Unscramble("VP¤ïýîÎËÁÔØã§°¡ÿ\u0088\u0082\u0080Ûao1{pK]X^6,~", "Ñ÷\u0095\u0017ñ")));
							}
						// This can only happen when a PC is loading and some other instance is caching, load and already deletes the files after installing; Just load the default for this render process tho, the cache will be ready soon
						}
					else if(!IsGenerating(familyName))	
						Instance.	StartGenerating(				familyName);
					}
				}	
				
			
			// Lower scores are better. A family mismatch costs 100, which outweighs the other
			// terms.
			SKTypeface																							bestMatch				=	defaultTypeface;
			float														bestScore	=-1;
			
			foreach(SKTypeface				candidate		in 						typefaces)
				{
				float								familyScore	= ((candidate.	FamilyName != familyName)?1:0);
				
				
				// Heavier candidates get 0.001 off. For a request of weight 400, a candidate at
				// 300 scores 0.125*10 = 1.25, while one at 500 scores 0.124*10 = 1.24 and wins.
				float								weightScore	= Math.Abs( 	candidate.	FontWeight - weight 	)/800f;		if(		candidate.	FontWeight > weight)			weightScore -= 0.001f;			/*Heavier weight is preffered*/
				float								widthScore	= Math.Abs( 	candidate.	FontWidth - width 	)/8f;
				// A mismatch where either side is upright costs 1. An italic-versus-oblique
				// mismatch costs only 0.01.
				float								slantScore	= (	(candidate.	FontSlant != slant)?
												
																			((slant  == SKFontStyleSlant.Upright || candidate.	FontSlant == SKFontStyleSlant.Upright)?
																				1/*Absolute non match*/:
																				.01f /*Permitted differences*/):
												
																0/*Exact match*/);
				
		
				// For example, a same-family candidate two width steps off and
				// italic-versus-upright adds 2/8*20 = 5 plus 1*20 = 20.
				float																			score		=		familyScore *100 
																												+ weightScore *10
																												+ widthScore *20	/*Stretched is not preferred, but acceptable*/
																												+ slantScore *20;	/*Absolute non match is not preffered, but should display instead of Missing font Icon*/
			
				// The strict comparison keeps the earliest candidate on ties, and embedded fonts
				// come first in the list.
				if(bestScore == -1 || bestScore > score)		
					{
					bestScore			= score;
					bestMatch						= candidate;
					}
				}
			
			// The fallback result is cached as well, including defaultTypeface when nothing was
			// found.
			lock(						matchCache)						
				{						matchCache[							cacheKey]	= 								bestMatch;
				}
			
			return bestMatch;

			}
		
		}

	}
