/*
 * Builds the list of file types the app can create from templates by reading the Info dictionaries
 * of each bundle found in the system's application directories. LoadFileTypes first maps template
 * files by extension, then makes two passes over the collected dictionaries, each feeding a
 * content type, extension and display name into AddFileType. AddFileType keeps only extensions
 * that have a template and are not yet listed, and attaches the icon of the default handler
 * application found through Launch Services. The native Core Services calls convert between type
 * identifiers and extensions, and Decode turns the stored strings into dictionary keys and labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using AppKit;
using CoreFoundation;
using Foundation;
using ObjCRuntime;

using WelreLio;
using WelreLio.Common.Logging;
using WelreLio.Platform;

namespace LorroTo {
	public class MacFileTypeAccessor : IFileTypeAccessor {
		[DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices")]
		private static extern IntPtr LSCopyDefaultRoleHandlerForContentType(IntPtr contentType, IntPtr role);

		[DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices")]
		private static extern IntPtr UTTypeCreatePreferredIdentifierForTag(IntPtr tagClass, IntPtr tag, IntPtr conformingToUti);

		[DllImport("/System/Library/Frameworks/CoreServices.framework/CoreServices")]
		private static extern IntPtr UTTypeCopyPreferredTagWithClass(IntPtr uti, IntPtr tagClass);

		/// <summary>
		/// Any exception from loading is logged and an empty list returned, so callers always get a
		/// list.
		/// </summary>
		public List<FileTypeInfo> GetFileTypes() {
			try {
				return LoadFileTypes();
			}
			catch (Exception ex) {
				Log.Error(LogMessage.Create(Decode("~:*5'*\u000C\u0003\u001DZâéúñõÐ\u008BÅÑ©««õ»\u0086\u009E\u0085\u0091n`.~rL]_\u0018Y/!1{\u0016\u0010\0\u0012\r¿¬", "") + $"{ex}", Array.Empty<object>()), 33);
				return new List<FileTypeInfo>();
			}
		}

		private unsafe List<FileTypeInfo> LoadFileTypes() {
			// The map is rebuilt on each call; TryAdd keeps the first file seen for an extension
			// and ignores later ones.
			_templatesByExtension = new Dictionary<string, string>();
			string templatesFolder = AppFolders.Current.GetTemplatesFolder();
			foreach (string text in Directory.GetFileSystemEntries(templatesFolder)) {
				// The entries come back as full paths, so Path.Combine returns each entry
				// unchanged.
				string text2 = Path.Combine(templatesFolder, text);
				string text3 = Path.GetExtension(text2);
				_templatesByExtension.TryAdd(text3, text2);
			}
			List<FileTypeInfo> list = new List<FileTypeInfo>();
			NSFileManager defaultManager = NSFileManager.DefaultManager;
			NSUrl[] urLsForDirectory = defaultManager.GetUrls(NSSearchPathDirectory.ApplicationDirectory, NSSearchPathDomain.All);
			// Collected for the second pass, which runs only after every bundle has been read.
			List<NSDictionary> list2 = new List<NSDictionary>();
			foreach (NSUrl nsurl in urLsForDirectory) {
				string path = nsurl.Path;
				NSError nserror;
				string[] directoryContent = defaultManager.GetDirectoryContent(path, out nserror);
				if (directoryContent != null) {
					foreach (string entryName in directoryContent) {
						string text4 = path + Decode("\u0017", "6÷ÂG\u0086¿`") + entryName;
						try {
							// Entries that are not bundles yield null and are skipped; an
							// exception for one entry is logged and the loop goes on with the
							// next.
							NSBundle nsbundle = NSBundle.FromPath(text4);
							if (nsbundle != null) {
								NSDictionary infoDictionary = nsbundle.InfoDictionary;
								list2.Add(infoDictionary);
								// First pass: each element needs two non-blank strings and a
								// nested dictionary holding an array; every array item gets a
								// leading dot and becomes an extension for AddFileType.
								NSObject nsobject = infoDictionary[Decode("*ÒÈìëÍÛÄÒÚ\u0091µ£¿¥\u008D\u008C\u009A\u009CwmgsNF\\", "4.ü ")];
								if (nsobject != null) {
									NSArray nsarray = (NSArray)nsobject;
									for (int i = 0; i < (int)nsarray.Count; i++) {
										NSDictionary itemDictionary = nsarray.GetItem<NSDictionary>((nuint)i);
										if (itemDictionary != null) {
											string text5 = (string)(itemDictionary[Decode("T\\[omAbV\\.3'35\u0006\u0018", "")] as NSString);
											if (!string.IsNullOrWhiteSpace(text5)) {
												string text6 = (string)(itemDictionary[Decode("·½¤\u008E\u008EcIqhA[YGJ,#=", "Ñ«ìx>à\u008A")] as NSString);
												if (!string.IsNullOrWhiteSpace(text6)) {
													NSDictionary nsdictionary = itemDictionary[Decode("pxgC1-\u001B7:7\u001B\u0017\u001Aéáçöý×ÃÞÖ", "")] as NSDictionary;
													if (nsdictionary != null) {
														NSArray nsarray2 = nsdictionary[Decode("\u0084\u008Eafx{1@DX^,(=2s\0\u0014\u0007\u001Fïûæùó", "ÀÇqúê\u0094¯¹'M")] as NSArray;
														if (nsarray2 != null) {
															for (int j = 0; j < (int)nsarray2.Count; j++) {
																string text7 = "." + (string)nsarray2.GetItem<NSString>((nuint)j);
																AddFileType(text5, text7, text6, list);
															}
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
							Log.Warning(LogMessage.Create(Decode("", "") + text4 + Decode("\u0001b", "¹2Ä\u008Ac\u000B¸.") + $"{ex}", Array.Empty<object>()), 100);
						}
					}
				}
			}
			// Second pass: because AddFileType skips extensions already listed, types from the
			// first pass win over these.
			foreach (NSDictionary nsdictionary2 in list2) {
				string text8 = "";
				try {
					NSObject nsobject3 = nsdictionary2[Decode("\u00A0¬³\u008DncbpXLIDUZ(9\0\"\u0012\u000C\u0003", "")];
					if (nsobject3 == null) {
						continue;
					}
					// Only labels the bundle in the warning logged by the catch below.
					text8 = nsdictionary2[Decode("", "")].ToString();
					NSArray nsarray3 = nsobject3 as NSArray;
					if (nsarray3 == null) {
						Log.Warning(LogMessage.Create(Decode("¹\u009D\u009Fzyutj@H\u0013y\u0007\n:89\u0008\u000E6\u0016ãòãðò×þÈÈÚµí\u00A0¢\u0092\u008CÊ×", "\u0015Áâ3ùD\u007F") + nsobject3.GetType().FullName, Array.Empty<object>()), 124);
						continue;
					}
					for (int k = 0; k < (int)nsarray3.Count; k++) {
						NSDictionary nsdictionary3 = nsarray3.GetItem<NSDictionary>((nuint)k);
						if (nsdictionary3 != null) {
							string text9 = (string)(NSString)nsdictionary3[Decode("", "äkµ\u0002")];
							if (!string.IsNullOrWhiteSpace(text9)) {
								// A name with TypeNamePrefix is rebuilt from the remaining
								// dot-separated segments, each with its first letter upper-cased
								// and followed by a decoded separator: remainder "foo.bar" gives
								// "Foo", separator, "Bar", separator, then outer whitespace is
								// trimmed. An empty segment, as in "a..b", makes Substring throw,
								// and the catch below skips the rest of that bundle.
								if (text9.StartsWith(TypeNamePrefix)) {
									string[] array2 = text9.Substring(TypeNamePrefix.Length).Split(new char[]
									{
										'.'
									});
									StringBuilder stringBuilder = new StringBuilder();
									foreach (string text10 in array2) {
										stringBuilder.Append(text10.Substring(0, 1).ToUpper());
										if (text10.Length > 1) {
											stringBuilder.Append(text10.Substring(1));
										}
										stringBuilder.Append(Decode("Ø", "`±\u0006à9©\u001CbÔ1Z\u0004º"));
									}
									text9 = stringBuilder.ToString().Trim();
								}
								// When an identifier array is present, each identifier is mapped
								// to its extension; otherwise an extension array is mapped to
								// identifiers. A failed lookup gives null, which string
								// concatenation treats as empty.
								NSArray nsarray7 = (NSArray)nsdictionary3[Decode("", "")];
								if (nsarray7 != null) {
									for (int l = 0; l < (int)nsarray7.Count; l++) {
										string text11 = (string)nsarray7.GetItem<NSString>((nuint)l);
										string text12 = GetExtensionForUti(text11);
										AddFileType(text11, text12, text9 + Decode("\u0017\u0016k", "") + text12 + Decode("\u0095", "a\u0095sRÀ \\Ír"), list);
									}
								}
								else {
									NSObject nsobject4 = nsdictionary3[Decode("ñÿ\u0082²\u00A0±°\u0086¾\u0088\u0088eBvayMYXWQ5", "v\u00ADZ4\u00906\u0098x")];
									if (nsobject4 != null) {
										NSArray nsarray8 = nsobject4 as NSArray;
										if (nsarray8 != null) {
											for (nuint index = 0; index < nsarray8.Count; index++) {
												string text13 = (string)nsarray8.GetItem<NSString>(index);
												string text14 = GetUtiForExtension(text13);
												AddFileType(text14, text13, text9 + Decode("«º·", "¦Ïß5«¤ESÑ öÄ") + text13 + Decode("®", "W\u0013\u001Fý»8Lýòû"), list);
											}
										}
										else {
											Log.Warning(LogMessage.Create(Decode("ÖäôàïÃÎÀÞ¦é\u0093\u0091\u009C\u0090\u0082\u0097\u0096g]ig{`TG_/;&93\u0017K\u0006\0ðâ´µ", "Y=\u007Fm\u001E") + nsobject4.GetType().FullName, Array.Empty<object>()), 175);
										}
									}
								}
							}
						}
					}
				}
				catch (Exception ex2) {
					// A failure in one dictionary is logged and the loop moves on to the next.
					Log.Warning(LogMessage.Create(Decode("", "Ù\u001BÞ+w5") + text8 + Decode("\u0012\u000F", "") + $"{ex2}", Array.Empty<object>()), 181);
				}
			}
			return list;
		}

		/// <summary>
		/// Asks Launch Services for the default handler of the content type, passing uint.MaxValue
		/// as the role argument; returns the result as a string, or null when none is found.
		/// </summary>
		private static string GetDefaultHandler(string contentType) {
			CFString cfstring = new CFString(contentType);
			IntPtr intPtr = new IntPtr(uint.MaxValue);
			IntPtr intPtr2 = LSCopyDefaultRoleHandlerForContentType(cfstring.Handle, intPtr);
			if (intPtr2 == IntPtr.Zero) {
				return null;
			}
			NSObject nsobject = Runtime.GetNSObject(intPtr2);
			return nsobject.ToString();
		}

		private static string GetUtiForExtension(string extension) {
			// The decoded tag class is paired with the extension, with no conforming type
			// (IntPtr.Zero); a zero result means no identifier and gives null.
			CFString cfstring = (CFString)Decode("", "vÀÞ¹Ã¶üS\u0080Ä");
			CFString cfstring2 = new CFString(extension);
			IntPtr intPtr = UTTypeCreatePreferredIdentifierForTag(cfstring.Handle, cfstring2.Handle, IntPtr.Zero);
			if (intPtr == IntPtr.Zero) {
				return null;
			}
			NSObject nsobject = Runtime.GetNSObject(intPtr);
			return nsobject.ToString();
		}

		private static string GetExtensionForUti(string uti) {
			// Reverse of GetUtiForExtension: asks for the identifier's preferred tag of the
			// decoded class and returns null when there is none.
			CFString cfstring = (CFString)Decode("@B\\)%0t\u0007\u0001\u0003\u0013\u0013åæ÷´ÅßÚÐÒ°£¾¶", "ô\u000FÉb*.\u009CT\"");
			IntPtr intPtr = UTTypeCopyPreferredTagWithClass(new CFString(uti).Handle, cfstring.Handle);
			if (intPtr == IntPtr.Zero) {
				return null;
			}
			NSObject nsobject = Runtime.GetNSObject(intPtr);
			return nsobject.ToString();
		}

		/// <summary>
		/// XOR transform: the first four key characters are summed into a base c, and character i
		/// is XORed with (c + 7i) mod 255, so applying it twice with the same key restores the
		/// input. For example, with c = 100 the masks run 100, 107, 114; the key must have at least
		/// four characters or indexing throws.
		/// </summary>
		private static string Decode(string encoded, string key) {
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++) {
				array[i] ^= (char)((c + i * 7) % 255);
			}
			return new string(array);
		}

		private Xwt.Drawing.Image GetIcon(string iconPath) {
			if (iconPath == null) {
				return null;
			}
			// Images are cached per path for the accessor's lifetime, so each icon file is loaded
			// once; a null path, as when no resource was found, gives null.
			if (!_iconCache.ContainsKey(iconPath)) {
				Xwt.Drawing.Image image = Xwt.Drawing.Image.FromNativeImage(new NSImage(iconPath));
				_iconCache.Add(iconPath, image);
				return image;
			}
			return _iconCache[iconPath];
		}

		private void AddFileType(string contentType, string extension, string displayName, List<FileTypeInfo> fileTypes) {
			// The icon comes from the default handler's bundle: its Info dictionary names the icon
			// file, and the bundle path is searched for that resource.
			string text = GetDefaultHandler(contentType);
			string path = null;
			string plist = null;
			if (!string.IsNullOrWhiteSpace(text)) {
				NSBundle nsbundle = NSBundle.FromIdentifier(text);
				if (nsbundle != null) {
					plist = GetIconFileName(nsbundle);
					path = nsbundle.BundlePath;
				}
			}
			string key = Decode("õ", "0\u0093d³[Ëk\u008D") + extension;
			// Only the first entry for an extension is kept, found by a linear scan of the list,
			// and extensions with no template file are dropped.
			if (!string.IsNullOrEmpty(key) && fileTypes.FirstOrDefault((FileTypeInfo item) => item.Extension == key) == null) {
				string text2;
				if (!_templatesByExtension.TryGetValue(key, out text2)) {
					return;
				}
				if (plist == null) {
					// A handler without an icon name still yields a type, with a null image.
					fileTypes.Add(new FileTypeInfo(key, displayName, null, text2));
					return;
				}
				Tuple<string, string> tuple = SplitFileName(plist);
				string expectedTypeString = tuple.Item1;
				string text3 = tuple.Item2;
				// Returns null if the resource is absent, in which case GetIcon also returns null.
				string text4 = NSBundle.PathForResourceAbsolute(expectedTypeString, text3, path);
				Xwt.Drawing.Image image = GetIcon(text4);
				fileTypes.Add(new FileTypeInfo(key, displayName, image, text2));
			}
		}

		private Tuple<string, string> SplitFileName(string fileName) {
			// Splits at the last dot and keeps the dot with the extension: "AppIcon.icns" gives
			// ("AppIcon", ".icns") and "a.b.c" gives ("a.b", ".c"); a name without a dot gets a
			// decoded default extension.
			int num = fileName.LastIndexOf('.');
			string item;
			string item2;
			if (num != -1) {
				item = fileName.Substring(0, num);
				item2 = fileName.Substring(num);
			}
			else {
				item = fileName;
				item2 = Decode(",/=)", "G\u0008Û\u001Aô·.");
			}
			return new Tuple<string, string>(item, item2);
		}

		private string GetIconFileName(NSBundle bundle) {
			NSDictionary infoDictionary = bundle.InfoDictionary;
			if (infoDictionary == null) {
				return null;
			}
			return (string)(infoDictionary[Decode("cal@R'&4\u0011<\t\u00032\u0012îì", "öK\u0098E`")] as NSString);
		}

		/// <summary>
		/// Shared by every GetIcon call and never cleared.
		/// </summary>
		private Dictionary<string, Xwt.Drawing.Image> _iconCache = new Dictionary<string, Xwt.Drawing.Image>();

		private Dictionary<string, string> _templatesByExtension = new Dictionary<string, string>();

		private static readonly ILogger Log = LogManager.GetLogger(Decode("", "Iõá½àbq$zM)"));

		private static readonly string TypeNamePrefix = Decode("", "");
	}
}
