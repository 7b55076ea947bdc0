/*
 * Stores blob content as files and folders on disk and moves it between a live location and an
 * archive location. Live paths come from a per-brain resolver that the factory builds, while keyed
 * and archive paths come from the injected paths object. Writes go to a temporary sibling file
 * that is then swapped in, with the target's read-only flag preserved. Moves into and out of the
 * store go through one helper that retries on I/O errors, and most operations report outcomes as
 * result objects rather than exceptions. Log and error text is stored scrambled and turned back
 * into readable text at runtime by a private decoder.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_._x__xx_x____x_x__x___x_
{

	/// <summary>
	/// Stateless apart from its two injected collaborators, so every call works out its paths again
	/// from its arguments.
	/// </summary>
	public sealed class ____x_x___x_x_x__x__xx_ : ICoreBlobStore
	{
		private static readonly ILogger Logger = __x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("", ""));

		/// <summary>
		/// Supplies paths that do not depend on a brain resolver: the two keyed locations and the
		/// archive location of a blob.
		/// </summary>
		private readonly _x_____x_xx___xxx__x____ _paths;
		/// <summary>
		/// Each public blob operation asks this factory for the brain's resolver and then for the
		/// blob's path; nothing is cached between calls.
		/// </summary>
		private readonly IBrainFilePathResolverFactory _resolverFactory;

		public ____x_x___x_x_x__x__xx_(_x_____x_xx___xxx__x____ paths, IBrainFilePathResolverFactory resolverFactory)
		{
			_paths = paths;
			_resolverFactory = resolverFactory;
		}

		/// <summary>
		/// Each character is XORed with (seed + 7 * index) mod 255, so only its low eight bits
		/// change, and running the same key over the output gives back the input. The key must have
		/// at least four characters or indexing throws.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			// The four char codes are added as ints and cast back to char, so a sum above 65535
			// keeps only its low 16 bits.
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);

			char[] chars = text.ToCharArray();

			for (int index1 = 0; index1 < chars.Length; index1++)
			{
				chars[index1] = (char)(chars[index1] ^ ((seed + (index1 * 7)) % 255));
			}

			return new string(chars);
		}
		
		/// <summary>
		/// Three outcomes: an open read stream paired with the file's UTC last-write time, a
		/// not-found result when no file exists, or a failure result holding the path and exception
		/// text when opening fails. Errors outside the inner open, such as building FileInfo from a
		/// bad path, are logged and rethrown.
		/// </summary>
		private __xx_x_xxxx___x___xx_x OpenBlobFile(string filePath)
		{
			try
			{
				FileInfo fileInfo1 = new FileInfo(filePath);

				if (fileInfo1.Exists)
				{
					try
					{
						// The sharing flags let other writers and deleters keep working while this
						// reader holds the stream.
						FileStream fileStream1 = File.Open(filePath, FileMode.Open, FileAccess.Read,
							FileShare.Delete | FileShare.Read | FileShare.Write);
						
						return __xx_x_xxxx___x___xx_x._x____x__x__xxx___(fileStream1, fileInfo1.LastWriteTimeUtc);
					}
					catch (Exception e1)
					{
						// An open failure is handed back as a failure result instead of escaping
						// to the caller.
						return ServiceResult
							<__xx_x_xxxx___x___xx_x>.__xxxx_xx_xxxxx_xx_x__(
							new[]
							{
								DecodeString("òÚ«¥µ³þ\u0091\u0083Ó\u0095rl~7xL@V\u001A", "¤ýj§tq\u0096'") + filePath +
								DecodeString("<9e_MPL7#>6eF", "%OÜÀ") + string.Format(@"{0}", e1)
							});
					}
				}

				// A missing file is not an error here; it gets its own result.
				return __xx_x_xxxx___x___xx_x.__x_x_xx_x_xxxx__xxxx_();
			}
			catch (Exception e1)
			{
				Logger.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
					DecodeString("+\r\u001FæúåñðÈ\u008DÆÞ£\u00AD¹¹¹Å\u008A\u009A\u0096g)K", " \u0080C\u008A\u000B") + filePath +
					DecodeString("\u0007[H", "Õ¶") + string.Format(@"{0}", e1)), 54);
				// A bare throw keeps the original stack trace after logging.
				throw;
			}
		}

		private _xxx_xxx_x_x__x_xx_x_x_ WriteStreamToFile(Stream data, string filePath)
		{
			long long1 = -1;

			Directory.CreateDirectory(Path.GetDirectoryName(filePath));

			using (Stream stream1 = File.Open(filePath, FileMode.Create))
			{
				data.CopyTo(stream1);
				// FileMode.Create truncates, so the final position equals the number of bytes
				// copied.
				long1 = stream1.Position;
			}

			return _xxx_xxx_x_x__x_xx_x_x_._x_x_xx_xx___x_x_xx___(long1);
		}

		public __xx_x_xxxx___x___xx_x __x_xx_xxxx__xx__x__x(__x___x_x__x_x_xx_x_x_ brain, ___x_____xxx__x_x_______ blob)
		{
		    string filePath = _resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob);

		    return OpenBlobFile(filePath);
		}

		/// <summary>
		/// A missing file is reported as a successful length of 0, the same as an empty file.
		/// </summary>
		public _xx_xxxx_x_x_x_x_x_x<long> _xxxxxx_x__x___xx__xxx_x(__x___x_x__x_x_xx_x_x_ brain, ___x_____xxx__x_x_______ blob)
		{
			string filePath = _resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob);

			if (!File.Exists(filePath))
			{
				return _xx_xxxx_x_x_x_x_x_x<long>.__xxxxxxx____xx___x____x(0);
			}

			return _xx_xxxx_x_x_x_x_x_x<long>.__xxxxxxx____xx___x____x(new FileInfo(filePath).Length);
		}

		/// <summary>
		/// When overwrite is false and the target exists, a failure result comes back and nothing
		/// is touched. Otherwise the data goes to a temporary sibling first and replaces the target
		/// only after the copy has finished.
		/// </summary>
		public _xxx_xxx_x_x__x_xx_x_x_ _xxx__xxxxx_x_xx_x___x_x(__x___x_x__x_x_xx_x_x_ brain, ___x_____xxx__x_x_______ blob, Stream data, bool overwrite)
		{
			long long1 = -1;

			string path1 = _resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob);

			if (!overwrite && File.Exists(path1))
			{
				return
					ServiceResult<_xxx_xxx_x_x__x_xx_x_x_>.__xxxx_xx_xxxxx_xx_x__(
						new[]
						{
							__xx__x___x__x__x_x____x.GetText(
								DecodeString("@' Z4&xh\x001s \x000/&3) F\x0004zd3;0~-,   9i*\x008", "\u0090?N÷#IXÕÔÃ3Á"),
								new[] { path1 })
						});
			}

			string directoryName1 = Path.GetDirectoryName(path1);

			Directory.CreateDirectory(directoryName1);

			// Keeping the temporary file in the same directory means the later File.Move is a
			// rename on the same volume.
			string path2 = Path.Combine(directoryName1, Path.GetFileName(path1) + DecodeString("\u008Cà×ÙÑ·©", "°»EðÁ5\u0011\u0092"));

            using (Stream stream1 = File.Open(path2, FileMode.Create))
			{
				data.CopyTo(stream1);
				long1 = stream1.Position;
			}

			// The time is set after the stream has closed, so the writes cannot change it again.
			if (blob.FileModificationDateTime != null)
			{
				File.SetLastWriteTimeUtc(path2, blob.FileModificationDateTime.Value);
			}

			// Stays null when there is no target or its attribute could not be read; only a true
			// value clears the flag and restores it afterwards.
			bool? readOnly1 = null;

			if (File.Exists(path1))
			{
				try
				{
					FileInfo file2 = new FileInfo(path1);
					readOnly1 = file2.IsReadOnly;
				}
				catch (Exception e2)
				{
					Logger.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
						DecodeString("Í¼z1'X\x0003'DGN\x0018Î·×¤³*sÅ¯|ba] @<R)ý¿þJK´(Ì¿jø÷<(", "ï\u001D^°ìä") + path1 +
						DecodeString("o|", "\tX·<8\u0096Ä") + string.Format(@"{0}", e2)), 121);
				}
			}

			// File.Delete refuses read-only files on Windows, so the flag has to come off before
			// the delete below.
			if (readOnly1 == true)
			{
				try
				{
					FileInfo file3 = new FileInfo(path1);
					file3.IsReadOnly = false;
				}
				catch (Exception e3)
				{
					Logger.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
						DecodeString("mWUX4?;6\u000EG\n\u001C\u000FâèýññÁ\u008DÆÞ£\u00ADý¸°\u0089\u0095Ó\u0089vhdr>JJ\u0013", "¯Úá¬") + path1 +
						DecodeString("\u009F\u008C", "³Q¼ãµ") + string.Format(@"{0}", e3)), 130);
				}
			}

			// File.Move fails if the destination exists, so the old file is removed first.
			// File.Delete does nothing if the file is already gone.
			File.Delete(path1);

			File.Move(path2, path1);

			if (readOnly1 == true)
			{
				try
				{
					FileInfo file4 = new FileInfo(path1);
					file4.IsReadOnly = true;
				}
				catch (Exception e4)
				{
					Logger.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
						DecodeString("«\u008D\u009Fa{fpOI\u000EPR\"(=11\u0001M\u0006\u001Eãí½øðÉÕ\u0093Éµ©»³ý\u008B\u008DÒ", "G%]%¡Ü") +
						path1 +
						DecodeString("»¨", "\u007FHZ_e§êçÞ÷") + string.Format(@"{0}", e4)), 142);
				}
			}

			// The byte count comes from the temporary file's stream position.
			return _xxx_xxx_x_x__x_xx_x_x_._x_x_xx_xx___x_x_xx___(long1);
		}

		/// <summary>
		/// Blobs whose files are already gone are skipped, so deleting the same set twice succeeds.
		/// </summary>
		public ___xxx_xxxxx_x__xx__x_xx _x____x__x_xx___xxx____x(__x___x_x__x_x_xx_x_x_ brain, HashSet<___x_____xxx__x_x_______> blobs)
		{
			foreach (___x_____xxx__x_x_______ blob in blobs)
			{
				string filePath = _resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob);

				if (File.Exists(filePath))
				{
					File.Delete(filePath);
				}
			}

			return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
		}

		public ___xxx_xxxxx_x__xx__x_xx _xx_xxxxxx___x___xx__x__(__x___x_x__x_x_xx_x_x_ brain)
		{
			_xxx__xx_xxxxx__xxx_x_._xx_x_x______x__x__x___(_resolverFactory._x_xxxx__x___x_____xx___(brain), true);

			return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
		}

		/// <summary>
		/// Writes under a key and keeps the file only if more than 100 bytes landed. For example,
		/// 100 bytes leads to deletion and a failure result, while 101 succeeds. Any exception is
		/// swallowed and takes the same delete-and-fail path.
		/// </summary>
		public _xxx_xxx_x_x__x_xx_x_x_ _x___xx_x_x_xx_x_xx_x_(Stream data, string key)
		{
			string path1 = _paths.______xx______xxx_xx_x(key);

			Directory.CreateDirectory(Path.GetDirectoryName(path1));

			long long1 = -1;

			try
			{
				using (Stream stream1 = File.Open(path1, FileMode.Create))
				{
					data.CopyTo(stream1);
					long1 = stream1.Position;
				}

				if (long1 > 100)
				{
					return _xxx_xxx_x_x__x_xx_x_x_._x_x_xx_xx___x_x_xx___(long1);
				}
			}
			catch (Exception)
			{
			}

			if (File.Exists(path1))
			{
				File.Delete(path1);
			}

			return
				ServiceResult<_xxx_xxx_x_x__x_xx_x_x_>.__xxxx_xx_xxxxx_xx_x__((List<string>)null);
		}

		/// <summary>
		/// File.Create returns an open stream, which is closed at once so the empty file is not
		/// left locked.
		/// </summary>
		public ___xxx_xxxxx_x__xx__x_xx _x___xxx___xx_xx_x______(string key)
		{
			string path1 = _paths.____xx_x____xxx___xxx_x_(key);

			Directory.CreateDirectory(Path.GetDirectoryName(path1));

			File.Create(path1).Close();

			return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
		}

		public __xx_x_xxxx___x___xx_x _xx_xx_xx_x_xx___x_xx_(string key)
		{
			string path1 = _paths.______xx______xxx_xx_x(key);

			return OpenExistingFile(new FileInfo(path1));
		}

		public __xx_x_xxxx___x___xx_x _x_x__xxx_xx_x_x__xxxxx(string key)
		{
			string path1 = _paths.____xx_x____xxx___xxx_x_(key);

			return OpenExistingFile(new FileInfo(path1));
		}

		/// <summary>
		/// Unlike OpenBlobFile, exceptions from File.Open are not caught here and reach the caller.
		/// </summary>
		private __xx_x_xxxx___x___xx_x OpenExistingFile(FileInfo fileInfo)
		{
			if (fileInfo.Exists)
			{
				return
					__xx_x_xxxx___x___xx_x._x____x__x__xxx___(File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read,
						FileShare.Delete | FileShare.Read | FileShare.Write), fileInfo.LastWriteTimeUtc);
			}

			return __xx_x_xxxx___x___xx_x.__x_x_xx_x_xxxx__xxxx_();
		}

		/// <summary>
		/// Copies a file or, through the helper, a whole folder. File.Copy without overwrite throws
		/// if the destination file already exists. If the source does not exist, nothing happens.
		/// </summary>
		public void __x_xxx_xx_x___xxxxxxxx_(string sourcePath, string destinationPath)
		{
			if (File.Exists(sourcePath))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));

				File.Copy(sourcePath, destinationPath);
			}
			else if (Directory.Exists(sourcePath))
			{
				_xxx__xx_xxxxx__xxx_x_._x__x_xx_x__xx___xx_x_(sourcePath, destinationPath, false, false, false);
			}
		}

		/// <summary>
		/// For a file, the destination's parent folder is created and any existing destination is
		/// deleted first. For a folder, neither step happens.
		/// </summary>
		private static void MoveWithRetry(string sourcePath, string destinationPath)
		{
			bool isFile = false;

			if (File.Exists(sourcePath))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));

				isFile = true;
			}

			if (isFile)
			{
				if (File.Exists(destinationPath))
				{
					File.Delete(destinationPath);
				}
			}

			bool moved = false;

			int maxAttempts = 8;

			int index1 = 0;

			// Up to 8 guarded attempts, sleeping 500 ms after each IOException, so about 4 seconds
			// of waiting. Exceptions of any other type end the loop and propagate at once.
			while (!moved && (index1 < maxAttempts))
			{
				index1++;

				try
				{
					if (isFile)
					{
						File.Move(sourcePath, destinationPath);
					}
					else
					{
						Directory.Move(sourcePath, destinationPath);
					}

					moved = true;
				}
				catch (IOException)
				{
					Thread.Sleep(500);
				}
			}

			// A ninth, unguarded attempt lets the last I/O error reach the caller instead of
			// failing silently.
			if (!moved)
			{
				if (isFile)
				{
					File.Move(sourcePath, destinationPath);
				}
				else
				{
					Directory.Move(sourcePath, destinationPath);
				}
			}
		}

		/// <summary>
		/// Folder-type blobs are copied into the archive, leaving the source in place, while file
		/// blobs are moved. A missing source is only logged, and the method still returns success.
		/// </summary>
		public ___xxx_xxxxx_x__xx__x_xx ______x__xxx__xxx_x__(__x___x_x__x_x_xx_x_x_ brain,
			___x_____xxx__x_x_______ blob, Guid archiveId)
		{
			string sourcePath = _resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob);

			string destPath1 = _paths.__xxx__xx_xxx_x_x__x_xx_(blob, archiveId);

			if ((blob.Type == _xxxx_x_x__xxx___xx___.__xx_x_x___x__xxxx___x_) ||
			    (blob.Type == _xxxx_x_x__xxx___xx___.__x_x__xxx____xxx_x_xx__))
			{
                if (Directory.Exists(sourcePath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destPath1));

                    _xxx__xx_xxxxx__xxx_x_._x__x_xx_x__xx___xx_x_(sourcePath, destPath1, true, false, false);
                }
                else
                {
                    Logger.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
                        DecodeString("_K[UTJ*>*z\u0015\u0007O\u0014\u0018¤ÿàøÓÏËÑ\u009C§£µø±\u0089\u0099Ô\u009E{cbl1\u0006}UO*sp,n\u0018", "ód\u009B'\u0007"),
						sourcePath), 290);
                }
            }
			else
			{
			    if (File.Exists(sourcePath))
			    {
				    MoveWithRetry(sourcePath, destPath1);

                    if (blob._x_xxx_x_xx__x__xxx__x)
				    {
					    var root1 = Directory.GetParent(sourcePath);

					    // GetFiles counts only files, and the non-recursive Directory.Delete
					    // throws if any subfolder remains.
					    if ((root1.Name == _xxx__xx_xxxxx__xxx_x_._x______xxx_x_xx__xx____) &&
					        (root1.GetFiles().Length == 0))
					    {
						    Directory.Delete(root1.FullName);
					    }
				    }
                }
			    else
			    {
				    Logger.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
					    DecodeString("\u0003%??A\u001C\0V\u001Fá«æëÁÔÆÐØã®¸¼ÿ\u0088\u0082\u0080Ûfrxkk\u0008\rdZ6!jw%U\u0011", ")\u0007\u000C\tXz\u0097ã:Yì"),
						sourcePath), 305);
			    }
            }

			return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
		}

		/// <summary>
		/// Rebuilds a blob record from its archived file, accepting only the two listed types and
		/// throwing for any other. The archive path is worked out with blobId as the archive id,
		/// the file is copied and not moved, and length and modification time are read from the
		/// copy.
		/// </summary>
		public _xx_xxxx_x_x_x_x_x_x<___x_____xxx__x_x_______> __xx__x__xx__xx__xx_x___(__x___x_x__x_x_xx_x_x_ brain, Guid ownerId,
			___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ kind, Guid blobId,
			_xxxx_x_x__xxx___xx___ blobType, string fileName)
		{
			if ((blobType != _xxxx_x_x__xxx___xx___.____x__xxx___x_xx__x_x_x) &&
			    (blobType != _xxxx_x_x__xxx___xx___._x___x_xx____x_x_x_x_xx_))
			{
				throw new Exception(DecodeString("`K_VP2m&>\u0011\u001D\u001F\u0005\u001B¥íçîÀËÇÛØª¿ò\u00AD\u0099\u0097\u008BÕ\u009Avd\u007F9TUOFTyj", "Îìhþ@´Ëz\u0084") + blobType);
			}

			_____x__xxxx____x_xxx_xx s1 = _resolverFactory._x_xx_xx_x___x___xx_____(brain);

			// Strips any directory part, so "sub\name.txt" becomes "name.txt".
			string f1 = Path.GetFileName(fileName);

			double num1 = 0;

			___x_____xxx__x_x_______ blob1 = new ___x_____xxx__x_x_______(brain.__xx_xxx__xx_xxx__xxx_, ownerId, kind, f1, f1, 0L, null,
				blobType, num1)
			{
				Id = blobId
			};

			string destPath1 = s1._xx_x_xxxx_xx____x______(blob1);

			string archivePath = _paths.__xxx__xx_xxx_x_x__x_xx_(blob1, blobId);

			if (!File.Exists(archivePath))
			{
				Logger.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
					DecodeString("ù\u00A0¦¡¹©Ä\u0099\u0097\u008Aug}s=E_FX#/#02\u0017J\u0017\n\u0010ë\u00ADàéÃÚØ\u008D\u009E¾ü®", "÷Òt{VÚ\u0081z;w"),
					archivePath), 330);

				return
					ServiceResult
						<
							_xx_xxxx_x_x_x_x_x_x
								<
									___x_____xxx__x_x_______>>.__xxxx_xx_xxxxx_xx_x__(
						new[] {__xx__x___x__x__x_x____x.GetText(DecodeString("", "ÝÎÜÉÕ+yÇ\u008C"), 0, false)});
			}

			Directory.CreateDirectory(Path.GetDirectoryName(destPath1));

			// Throws if a file already exists at the live path, because overwrite is not allowed.
			File.Copy(archivePath, destPath1);

			var f2 = new FileInfo(destPath1);
			blob1.DataLength = f2.Length;
			blob1.FileModificationDateTime = f2.LastWriteTimeUtc;

			return _xx_xxxx_x_x_x_x_x_x<___x_____xxx__x_x_______>.__xxxxxxx____xx___x____x(blob1);
		}

		/// <summary>
		/// Restores into the blob's live path. Folder types are copied, so the archive stays, while
		/// files are moved, so the archived copy is used up. A missing archive is logged and
		/// returned as a failure.
		/// </summary>
		public ___xxx_xxxxx_x__xx__x_xx __xx__x__xx__xx__xx_x___(__x___x_x__x_x_xx_x_x_ brain, ___x_____xxx__x_x_______ blob, Guid archiveId)
		{
			string destPath1 = _resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob);

			string archivePath = _paths.__xxx__xx_xxx_x_x__x_xx_(blob, archiveId);

			Directory.CreateDirectory(Path.GetDirectoryName(destPath1));

            if ((blob.Type == _xxxx_x_x__xxx___xx___.__xx_x_x___x__xxxx___x_) ||
			    (blob.Type == _xxxx_x_x__xxx___xx___.__x_x__xxx____xxx_x_xx__))
			{
				if (!Directory.Exists(archivePath))
				{
					Logger.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
						DecodeString("HswNHZ\u0015N&9%7-\u0003M\u0019\u0012ñúùùù\u0085ÍÇÎ\u00A0«§»¸\u008A\u009FÒ\u009Fsgb6iVJAQzg5e!", "Þ?7µ\u0014ì\u001Aþ,*âØ\u0013"),
						archivePath), 360);

					return
						ServiceResult
							<___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(
							new[] {__xx__x___x__x__x_x____x.GetText(DecodeString("\u008E\u00A0«\u008F\u0095À´\u0088pjqqMB@Au0\u00078+,\u000F\u0003\u0013=ðæýÃìÄßÛ", ""), 0, false)});
				}

				_xxx__xx_xxxxx__xxx_x_._x__x_xx_x__xx___xx_x_(archivePath, destPath1, true, false, false);
			}
			else
			{
				if (!File.Exists(archivePath))
				{
					Logger.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
						DecodeString("ßÂÄß×Ëæ¿±¨\u0096\u0086\u0082\u0092ÞkdghKGW\u0017_1829\t\u0005\n\u0018\t¤íàöÍ\u0087ÚÇÝ°¢ëø¤Ö\u0090", "â·\tøª&"),
						archivePath), 369);

					return
						ServiceResult
							<___xxx_xxxxx_x__xx__x_xx>.__xxxx_xx_xxxxx_xx_x__(
							new[] {__xx__x___x__x__x_x____x.GetText(DecodeString(@" _Â´«²Ç¿ÁÌÕÅÙËÓÁ¥·hk|%^wsm'vwup~>H<+""/,4/-:67ZW&6\^^NK[V\Y\^_O^c]dcDIL/AM?1B+ð®Ê¹¼åºÅÇï×ÙÙÛÙÔÜÔÔÚÓÔìµ°©±®¨¬e$*s)3.z.§î", ")Ô]ø\"\u0018ÊN"), 0, false)});
				}

				File.Move(archivePath, destPath1);
			}

			return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
		}

		public ___xxx_xxxxx_x__xx__x_xx ____xx_x____xx_x___x____(__x___x_x__x_x_xx_x_x_ brain,
			___x_____xxx__x_x_______ blob, string destinationPath)
		{
			string filePath = _resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob);

			// Delegates to the public copy method, so a folder blob is copied recursively through
			// the helper and a missing source does nothing.
			__x_xxx_xx_x___xxxxxxxx_(filePath, destinationPath);

			return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
		}

		public ___xxx_xxxxx_x__xx__x_xx ___xx____x_x____xxx_xx_(__x___x_x__x_x_xx_x_x_ brain,
			___x_____xxx__x_x_______ blob, string sourcePath)
		{
			string filePath = _resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob);

			// Brings an outside file or folder into the blob's live path, replacing an existing
			// destination file and retrying on I/O errors.
			MoveWithRetry(sourcePath, filePath);

			return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
		}

		public ___xxx_xxxxx_x__xx__x_xx __xxx_xx_____x___xx_____(__x___x_x__x_x_xx_x_x_ brain,
			___x_____xxx__x_x_______ blob, string destinationPath)
		{
			MoveWithRetry(
				_resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob),
				destinationPath);

			return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
		}

		// *** Check if File Exists ***
		public bool _xx_x_xxx______xx_xx___(__x___x_x__x_x_xx_x_x_ brain,
			___x_____xxx__x_x_______ blob)
		{
			return File.Exists(
				_resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob));
		}

		/// <summary>
		/// Removes the folder that the resolver gives for this source id.
		/// </summary>
		public void _xx_xxxx_xx_x____xxx_(__x___x_x__x_x_xx_x_x_ brain, Guid sourceId)
		{
			_xxx__xx_xxxxx__xxx_x_._xx_x_x______x__x__x___(
				_resolverFactory._x_xx_xx_x___x___xx_____(brain).__xx___x__xx__x__x___x_(sourceId), true);
		}

		// *** Rename a Blob File Name (not Row) ***
		public void __x__x__xxx_x___x___x_(__x___x_x__x_x_xx_x_x_ brain,
			___x_____xxx__x_x_______ blob, string newName)
		{
			// The file stays in its folder. File.Move throws if newName already exists there.
			string filePath = _resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob);

			string dirName1 = Path.GetDirectoryName(filePath);

			File.Move(filePath, Path.Combine(dirName1, newName));
		}

		public void _xxxxxx_x_x_x_x_____x__(__x___x_x__x_x_xx_x_x_ brain,
			___x_____xxx__x_x_______ blob, string newName)
		{
			string folderPath = _resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob);

			string dirName1 = Path.GetDirectoryName(folderPath);

			string newFolderPath = Path.Combine(dirName1, newName);

			// Directory.Move throws an IOException when the source and destination are the same,
			// so an unchanged name is skipped.
			if (folderPath != newFolderPath)
			{
				Directory.Move(folderPath, Path.Combine(dirName1, newName));
			}
		}

		public ___xxx_xxxxx_x__xx__x_xx _xxx__x_xx__x_xx__xxx_x_(__x___x_x__x_x_xx_x_x_ brain,
			___x_____xxx__x_x_______ blob)
		{
			Directory.CreateDirectory(_resolverFactory._x_xx_xx_x___x___xx_____(brain)._xx_x_xxxx_xx____x______(blob));

			return ___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
		}

		/// <summary>
		/// Lifts a nested folder up one level inside the source folder. It does nothing if the
		/// nested folder is missing or the target already exists, and move failures are logged
		/// rather than thrown.
		/// </summary>
		public void _xxx_x__xxx__x_xx_____x(__x___x_x__x_x_xx_x_x_ brain,
			___x_____xxx__x_x_______ blob)
		{
			string sourceFolder = _resolverFactory._x_xx_xx_x___x___xx_____(brain).__xx___x__xx__x__x___x_(blob.SourceId);

			string oldPath = System.IO.Path.Combine(sourceFolder, DecodeString(":\u007FC]Q", "_sAÎ¸"), _xxx__xx_xxxxx__xxx_x_._x______xxx_x_xx__xx____);
			string destPath1 = System.IO.Path.Combine(sourceFolder, _xxx__xx_xxxxx__xxx_x_._x______xxx_x_xx__xx____);

			if (!Directory.Exists(oldPath) || Directory.Exists(destPath1))
			{
				return;
			}

			try
			{
				Directory.Move(oldPath, destPath1);
			}
			catch (Exception ex)
			{
				Logger.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("ûõüý", "&SxïÃ\u0083"),
					oldPath, destPath1, ex.Message), 466);
			}
		}
	}
	
}
