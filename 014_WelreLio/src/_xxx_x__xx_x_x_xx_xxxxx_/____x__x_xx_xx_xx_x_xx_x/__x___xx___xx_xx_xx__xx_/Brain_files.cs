/*
 * Provides a file-system store for the blob files attached to a brain. Almost every member asks
 * `_resolverFactory` for the brain's resolver, turns a file description into a concrete path, and
 * then runs `File` and `Directory` operations on it. Name-based items and backup copies instead
 * get their paths from `_paths`. Writes go to a sibling temporary file that then replaces the
 * target. Backups copy directory-type entries and move plain files out to a backup path, and
 * restores bring them back. The only state is the two dependencies injected at construction, and
 * no member caches a resolver between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.__x___xx___xx_xx_xx__xx_;

public sealed class Brain_files : ICoreBlobStore
{
	/// <summary>
	/// Shared by every instance; its category name is built at type initialisation through
	/// `DecodeText`.
	/// </summary>
	private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeText("åÐÚ\u0084¿µ²\u008CÇ³\u0098\u008Cc#PzVH\u001E~S5 67\u0004\u0006\u001B\u0017\tíäü·æÎÂÐïº¹¥½²¥\u0082\u0086\u009EAf~zLRBF^", "\ràYj\u0087Ipõ\u0085"));

	/// <summary>
	/// Supplies paths for name-based items and backup locations, independent of any brain resolver.
	/// </summary>
	private readonly _xxx_x__x_xxx__xx_.______x_x__x_x_xx___xxx _paths;

	/// <summary>
	/// Queried on every brain-related call, so the resolver used always reflects the brain passed
	/// in.
	/// </summary>
	private readonly _xxx_x__x_xxx__xx_.IBrainFilePathResolverFactory _resolverFactory;

	/// <summary>
	/// Stores both dependencies as given, with no validation; a null only surfaces when a method
	/// first uses it.
	/// </summary>
	public Brain_files(_xxx_x__x_xxx__xx_.______x_x__x_x_xx___xxx paths, _xxx_x__x_xxx__xx_.IBrainFilePathResolverFactory resolverFactory)
	{
		_paths = paths;
		_resolverFactory = resolverFactory;
	}

	/// <summary>
	/// Opens an existing file read-only, while still letting other handles read, write or delete
	/// it. A missing file yields the result type's not-found factory rather than an exception. A
	/// failure while opening an existing file becomes a failure result carrying the path and
	/// exception text. Errors outside that inner block, such as an invalid path rejected by
	/// `FileInfo`, are logged and rethrown.
	/// </summary>
	private _x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_ OpenFileForReading(string filePath)
	{
		try
		{
			FileInfo fileInfo = new FileInfo(filePath);
			if (fileInfo.Exists)
			{
				try
				{
					// The last write time is captured from the same `FileInfo` used for the
					// existence check, so it is the timestamp seen just before opening.
					return _x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_.______x__xxx___xxx_x_x__(File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Delete | FileShare.Read | FileShare.Write), fileInfo.LastWriteTimeUtc);
				}
				catch (Exception ex)
				{
					return __xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_>._xxx_x_x___xxxx__x__xx(new[] { DecodeText("É÷ôÈÎÖ\u0099´¨îº¬\u0086\u0084Ñ\u009Eikk5", "") + filePath + DecodeText("", "") + $"{ex}" });
				}
			}
			return _x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_.___xx_xxx_x_xxx_x____x__();
		}
		catch (Exception ex2)
		{
			Logger._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText("", "") + filePath + DecodeText("\u001Epq", "0ú:ÝX,") + $"{ex2}"));
			throw;
		}
	}

	/// <summary>
	/// Resolves the brain-specific path, then relies on `OpenFileForReading` for its missing-file
	/// and error handling.
	/// </summary>
	public _x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_ _____x__xxxxxxxx____xx_x(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file)
	{
		string filePath = _resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file);
		return OpenFileForReading(filePath);
	}

	/// <summary>
	/// A missing file reports length 0, so callers cannot tell a missing file from an empty one
	/// with this call alone.
	/// </summary>
	public _x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<long> _xxxx___x___x____x_(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file)
	{
		string text = _resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file);
		if (!File.Exists(text))
		{
			return _x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<long>._x_xxxx__xx__xx_x_xx_x__(0L);
		}
		return _x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<long>._x_xxxx__xx__xx_x_xx_x__(new FileInfo(text).Length);
	}

	/// <summary>
	/// Writes the stream to a temporary sibling file, sets its timestamp, then deletes the target
	/// and moves the temporary file into its place. A read-only target has its flag cleared for the
	/// delete and set again on the new file. Returns the number of bytes copied.
	/// </summary>
	public _x_________xxx___xx_xxx_._x_x__xxxx_xx_x______xxx ___xxxx_xx_x___x_xx____(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file, Stream stream, bool overwrite)
	{
		long num = -1L;
		string text = _resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file);
		// With `overwrite` false, an existing target produces a failure result before anything is
		// written.
		if (!overwrite && File.Exists(text))
		{
			return __xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x_x__xxxx_xx_x______xxx>._xxx_x_x___xxxx__x__xx(new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ZT_[Il\u000F9;;$\0\u0001\u001FàìöÓåÍØÆÊ", ""), new[] { text }) });
		}
		string directoryName = Path.GetDirectoryName(text);
		// Creating the parent directory first lets a brand-new target path be written without
		// separate setup.
		Directory.CreateDirectory(directoryName);
		string text2 = Path.Combine(directoryName, Path.GetFileName(text) + DecodeText("", ""));
		using (Stream target = File.Open(text2, FileMode.Create))
		{
			stream.CopyTo(target);
			// The temporary file is freshly created, so its position after `CopyTo` equals the
			// bytes written; for example, a 4096-byte stream leaves `num` at 4096.
			num = target.Position;
		}
		DateTime? fileModificationDateTime = file.FileModificationDateTime;
		if (fileModificationDateTime.HasValue)
		{
			// The timestamp is applied to the temporary file before the move, while the file is
			// known to be closed.
			File.SetLastWriteTimeUtc(text2, fileModificationDateTime.Value);
		}
		// Stays null when the target does not exist or its attributes cannot be read, which skips
		// both read-only toggles below.
		bool? flag = null;
		if (File.Exists(text))
		{
			try
			{
				FileInfo fileInfo = new FileInfo(text);
				flag = fileInfo.IsReadOnly;
			}
			catch (Exception ex)
			{
				Logger.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText("\u0018\u001C\u0008\u0017\tôîáû¼ÄÏÅÌÖ¨ªô©\u0087\u0088\u0094Ú\u0091ham;Q]QC[e#5z", "Ø\u0092øøYª-õ¨") + text + DecodeText("\u009C\u008D", "ÞË\u009F\\ºÆË¾/]") + $"{ex}"));
			}
		}
		// True only when the flag was actually read and was set; the read-only attribute must be
		// cleared because `File.Delete` refuses read-only files.
		if (flag.GetValueOrDefault() && flag.HasValue)
		{
			try
			{
				FileInfo fileInfo2 = new FileInfo(text);
				fileInfo2.IsReadOnly = false;
			}
			catch (Exception ex2)
			{
				Logger.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText(">úêõçêÌÃÝ\u009A¥¡¼·¿\u0088\u0082\u009C\u009E!zjwy\tD\\U9g=!=\u0017\u000FQ\u0017\u0019¦", "") + text + DecodeText("<-", "") + $"{ex2}"));
			}
		}
		// `File.Delete` does nothing for a missing path, so first-time writes pass straight
		// through to the move.
		File.Delete(text);
		File.Move(text2, text);
		// Re-applies read-only to the replacement so the target keeps the attribute it had before
		// the write.
		if (flag.GetValueOrDefault() && flag.HasValue)
		{
			try
			{
				FileInfo fileInfo3 = new FileInfo(text);
				fileInfo3.IsReadOnly = true;
			}
			catch (Exception ex3)
			{
				Logger.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText("áÓÑÜ°³§º²Ã\u008F\u009F\u0099bkg{{\u0003XTY[k\":7\u001BI\u0003\u0003\u001Fñé³õÇ\u0088", "") + text + DecodeText("kx", "") + $"{ex3}"));
			}
		}
		return _x_________xxx___xx_xxx_._x_x__xxxx_xx_x______xxx._____xxxxx_x___xx_x___(num);
	}

	/// <summary>
	/// Each entry is resolved separately and deleted only if it exists, so missing entries are
	/// skipped silently; an empty set simply returns the result.
	/// </summary>
	public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx _x_x___xxx___xxx_x_x(___xx_xxxxx__xx_x__xx_x_ brain, HashSet<______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx> files)
	{
		foreach (______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx item in files)
		{
			string path = _resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(item);
			if (File.Exists(path))
			{
				File.Delete(path);
			}
		}
		return _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx._xx__xxxx____xx___xxx_(null);
	}

	/// <summary>
	/// Restores text by XOR-ing each character with a sliding mask. The seed is the sum of the
	/// key's first four characters, and position i uses (seed + 7·i) mod 255. For example, key
	/// characters summing to 300 mask position 0 with 45 and position 1 with 52. XOR is its own
	/// inverse, so the same key both encodes and decodes.
	/// </summary>
	private static string DecodeText(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}

	/// <summary>
	/// Hands the brain-level path from the factory to a helper with a true flag; no existence check
	/// happens here.
	/// </summary>
	public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx ___xxxx__xx_____xxxxx(___xx_xxxxx__xx_x__xx_x_ brain)
	{
		_xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__xx____x_x_____xx_x_x_(_resolverFactory._xxx_x___x_xx___xx___x(brain), true);
		return _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx._xx__xxxx____xx___xxx_(null);
	}

	/// <summary>
	/// Saves a named stream to a path from `_paths`. The result counts as success only if more than
	/// 100 bytes were copied. A shorter copy, or any exception while writing, leads to the file
	/// being removed and a failure result with no messages; for example, a 60-byte stream leaves no
	/// file behind.
	/// </summary>
	public _x_________xxx___xx_xxx_._x_x__xxxx_xx_x______xxx _xx_x__xxx__xx__x_x__x(Stream stream, string name)
	{
		string text = _paths.___xxxx_x_____xxx___x_(name);
		Directory.CreateDirectory(Path.GetDirectoryName(text));
		long num = -1L;
		try
		{
			using (Stream target = File.Open(text, FileMode.Create))
			{
				stream.CopyTo(target);
				num = target.Position;
			}
			if (num > 100)
			{
				return _x_________xxx___xx_xxx_._x_x__xxxx_xx_x______xxx._____xxxxx_x___xx_x___(num);
			}
		}
		catch (Exception)
		{
		}
		if (File.Exists(text))
		{
			File.Delete(text);
		}
		return __xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x_x__xxxx_xx_x______xxx>._xxx_x_x___xxxx__x__xx((List<string>)null);
	}

	/// <summary>
	/// Creates an empty file at the name's path, truncating any existing file. `Close` releases the
	/// handle at once so later opens are not blocked.
	/// </summary>
	public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx ____xx_x_xxxxxxx___x_xx_(string name)
	{
		string fileName = _paths.____xxxx_xxx_x__x_x_x__(name);
		Directory.CreateDirectory(Path.GetDirectoryName(fileName));
		File.Create(fileName).Close();
		return _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx._xx__xxxx____xx___xxx_(null);
	}

	/// <summary>
	/// Opens through the same `_paths` method that `_xx_x__xxx__xx__x_x__x` writes to, so it reads
	/// what that method saved.
	/// </summary>
	public _x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_ __xxx_x__xxx____x____xx(string name)
	{
		string fileName = _paths.___xxxx_x_____xxx___x_(name);
		return OpenFile(new FileInfo(fileName));
	}

	/// <summary>
	/// Opens through the same `_paths` method used by `____xx_x_xxxxxxx___x_xx_` when creating the
	/// empty file.
	/// </summary>
	public _x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_ _____x__xx__x_xxxxxx___x(string name)
	{
		string fileName = _paths.____xxxx_xxx_x__x_x_x__(name);
		return OpenFile(new FileInfo(fileName));
	}

	/// <summary>
	/// Shares the sharing mode and not-found result of `OpenFileForReading`, but has no catch, so
	/// open errors propagate to the caller.
	/// </summary>
	private _x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_ OpenFile(FileInfo fileInfo)
	{
		if (fileInfo.Exists)
		{
			return _x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_.______x__xxx___xxx_x_x__(File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Delete | FileShare.Read | FileShare.Write), fileInfo.LastWriteTimeUtc);
		}
		return _x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_.___xx_xxx_x_xxx_x____x__();
	}

	/// <summary>
	/// Copies a file or a whole directory depending on what exists at the source, and does nothing
	/// when neither does.
	/// </summary>
	public void __x______xxx____x_xx_(string sourcePath, string destinationPath)
	{
		if (File.Exists(sourcePath))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
			// `File.Copy` without the overwrite argument throws if the destination file already
			// exists.
			File.Copy(sourcePath, destinationPath);
		}
		else if (Directory.Exists(sourcePath))
		{
			_xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__x___x___xxx_xx___x__x(sourcePath, destinationPath, false, false, false);
		}
	}

	/// <summary>
	/// Moves a file or a directory, retrying on `IOException` up to eight times with 500 ms pauses.
	/// A last attempt then runs outside the loop so its exception reaches the caller. In the worst
	/// case that means eight failures, about 4000 ms of sleeping, and then the final throw.
	/// </summary>
	private static void MoveWithRetries(string sourcePath, string destinationPath)
	{
		bool flag = false;
		if (File.Exists(sourcePath))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
			flag = true;
		}
		// Only for file sources is an existing destination removed first, because `File.Move`
		// would otherwise fail on it.
		if (flag && File.Exists(destinationPath))
		{
			File.Delete(destinationPath);
		}
		bool flag2 = false;
		int num = 8;
		int num2 = 0;
		while (!flag2 && num2 < num)
		{
			num2++;
			try
			{
				// Without an existing source file, the source is treated as a directory.
				if (flag)
				{
					File.Move(sourcePath, destinationPath);
				}
				else
				{
					Directory.Move(sourcePath, destinationPath);
				}
				flag2 = true;
			}
			catch (IOException)
			{
				Thread.Sleep(500);
			}
		}
		if (!flag2)
		{
			if (flag)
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
	/// Backs up an entry under `_paths`, keyed by `backupId`. For the two directory-like types, the
	/// directory is copied and the source stays in place. For other types, the file is moved away
	/// with retries. A missing source is only logged, so every branch that does not throw returns
	/// the same result.
	/// </summary>
	public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx _x_xxxxxx_xx______x___xx(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file, Guid backupId)
	{
		string sourcePath = _resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file);
		string targetPath = _paths._x__x_x___x_x__xxx_xxx_(file, backupId);
		if (file.Type == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xxx___xx_x_x___xxx || file.Type == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._x____x__xxx_xxx__x__x)
		{
			if (Directory.Exists(sourcePath))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
				_xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__x___x___xxx_xx___x__x(sourcePath, targetPath, true, false, false);
			}
			else
			{
				Logger.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText("", "ªäuí¦£"), sourcePath));
			}
		}
		else if (File.Exists(sourcePath))
		{
			MoveWithRetries(sourcePath, targetPath);
			// When the file's flag is set, its parent directory is removed if it has the helper's
			// constant name and now holds no files; `GetFiles` ignores subdirectories.
			if (file.____x_xxxx_xxxx_xxx_x_)
			{
				DirectoryInfo directoryInfo = Directory.GetParent(sourcePath);
				if (directoryInfo.Name == _xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x__xxxx__x____x____xx_ && directoryInfo.GetFiles().Length == 0)
				{
					Directory.Delete(directoryInfo.FullName);
				}
			}
		}
		else
		{
			Logger.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText("V~r@\u000CGUa**v)\u0016\n\u0001\u0011åã®ñõÇ\u008Aß×Ëæ¨¬²\u0091\u009DÞ×®gy|!\u0002R\0J", ""), sourcePath));
		}
		return _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx._xx__xxxx____xx___xxx_(null);
	}

	/// <summary>
	/// Recreates a file entry from the backup stored under `fileId`, for two allowed types only.
	/// Any other type throws with the type appended. Only the file name is taken from `sourcePath`.
	/// The backup is copied, not moved, so it remains available. The new entry's length and
	/// modification time are taken from the copied file rather than the zero values given to the
	/// constructor.
	/// </summary>
	public _x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx> _x__x____x__x_xx_x__x_xx(___xx_xxxxx__xx_x__xx_x_ brain, Guid thoughtId, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x kind, Guid fileId, ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x type, string sourcePath)
	{
		if (type != ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._____x___xx_______x_x_x && type != ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xxx___x_xxx__xx__x_)
		{
			throw new Exception(DecodeText("-\u0014\u0012íåå¸íÃÞÀÔ°¬ð¶ª\u0091\u008D\u0090\u0092ol~c>QUC_a.=90D\u001F\0\u0018óï´µ", "b¿ébÌ?ôÍ/\u001D<gvu\u009F.i\"2-") + $"{type}");
		}
		_xxx_x__x_xxx__xx_._x_xx_x___xxxxx__x_____x resolver = _resolverFactory.____x__x___xx_____x_x_x(brain);
		string fileName = Path.GetFileName(sourcePath);
		double num = 0.0;
		______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file = new ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx(brain.__x___x_xx_xxxxxxx______, thoughtId, kind, fileName, fileName, 0L, null, type, num);
		// The id must be set before resolving, since both the target path and the backup lookup
		// below depend on the file description.
		file.Id = fileId;
		string text = resolver.__xxx_xxx__xx__xxx____x(file);
		string text2 = _paths._x__x_x___x_x__xxx_xxx_(file, fileId);
		if (!File.Exists(text2))
		{
			Logger._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText("WzLG_C\u001E7) .\u000E\u001A\nV\u001CðÿóúÈÊËÛÈã¬£·²Æ\u0099\u0086\u009Apb+8d\u0016P", "Ãaf\u0088{%"), text2));
			return __xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>>._xxx_x_x___xxxx__x__xx(new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("Åõüúî\u008DëÅÌÞ¥¥¹¾\u008C\u009D¹\u0084³o~grLNvEQ(\u0018!;\u0012\0", ""), 0, false) });
		}
		Directory.CreateDirectory(Path.GetDirectoryName(text));
		// `File.Copy` throws if an entry already exists at the resolved target path.
		File.Copy(text2, text);
		FileInfo fileInfo = new FileInfo(text);
		file.DataLength = fileInfo.Length;
		file.FileModificationDateTime = fileInfo.LastWriteTimeUtc;
		return _x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx>._x_xxxx__xx__xx_x_xx_x__(file);
	}

	/// <summary>
	/// Restores a backup to the brain's resolved path. Directory-like types are copied back,
	/// leaving the backup in place. Plain files are moved, so the backup is used up. A missing
	/// backup is logged and returned as a failure result.
	/// </summary>
	public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx _x__x____x__x_xx_x__x_xx(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file, Guid backupId)
	{
		string path = _resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file);
		string text = _paths._x__x_x___x_x__xxx_xxx_(file, backupId);
		// The parent is created up front so both the directory copy and the file move have a
		// destination folder.
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		if (file.Type == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xxx___xx_x_x___xxx || file.Type == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._x____x__xxx_xxx__x__x)
		{
			if (!Directory.Exists(text))
			{
				Logger._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText("ÜÇÃÚÔ¶é¢²\u00AD\u0091\u0083\u0081\u009F\"dydmLBT\u001A <;7>\u000C\u0006\u0017\u0017ô§èçóÎ\u008AÅÊÞµ¥îû\u0099Ù\u008D", "s\u000By§m¼}Z\u009Eñ~P\u0010"), text));
				return __xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx(new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("Eu|zn\rkEL^%%9>\u000C\u001D9\u00043ìÿàóÏÏéÄÒ©\u009F\u00A0¸\u0093\u008F", "»Õ¡Ì\\ë\u0015\u0086"), 0, false) });
			}
			_xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__x___x___xxx_xx___x__x(text, path, true, false, false);
		}
		else
		{
			if (!File.Exists(text))
			{
				Logger._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText("µ\u009Ckb|n\u0001ZJEI+97y\r\u000E\u001D\u0006\u0015íí±ùëÒÌ×Ó¯¬¾£þ\u0083\u009E\u009C\u0097\"}bvmM\u0016\u0013Aq5", "îÉ·\u0086a"), text));
				return __xxxx_xx_x_x_x_xx__x__x<_x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx(new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("wK2(<{\u001D\u0017\u001E\u0010\u001B\u0017ëèúïëÚýÞÍ¶¥½½§\u009A\u0080\u009B©wm`r", "«\u0091Ï%uæ("), 0, false) });
			}
			File.Move(text, path);
		}
		return _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx._xx__xxxx____xx___xxx_(null);
	}

	/// <summary>
	/// Resolves the entry and delegates to the copy method, which copies a file or a directory
	/// depending on what exists.
	/// </summary>
	public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx _x__x___x__xx_xxxx__xx__(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file, string destinationPath)
	{
		string path = _resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file);
		__x______xxx____x_xx_(path, destinationPath);
		return _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx._xx__xxxx____xx___xxx_(null);
	}

	/// <summary>
	/// Moves the entry out of the brain's storage, with the retry behaviour of `MoveWithRetries`.
	/// </summary>
	public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx ___x__x__xx__xx____x____(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file, string destinationPath)
	{
		MoveWithRetries(_resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file), destinationPath);
		return _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx._xx__xxxx____xx___xxx_(null);
	}

	/// <summary>
	/// Moves an outside file or directory into the brain's resolved location, replacing an existing
	/// file there.
	/// </summary>
	public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx _xxx__xx__x__x_x__x__xx(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file, string sourcePath)
	{
		string path = _resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file);
		MoveWithRetries(sourcePath, path);
		return _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx._xx__xxxx____xx___xxx_(null);
	}

	/// <summary>
	/// Uses `File.Exists`, so it returns false for directory-type entries even when their directory
	/// is present.
	/// </summary>
	public bool _x_____x____xxx____x_x_(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file)
	{
		return File.Exists(_resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file));
	}

	public void __x_x_x_xx__x_x_xxxx__x(___xx_xxxxx__xx_x__xx_x_ brain, Guid thoughtId)
	{
		// Passes the thought's directory, resolved from `thoughtId`, to the helper with a true
		// flag.
		_xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__xx____x_x_____xx_x_x_(_resolverFactory.____x__x___xx_____x_x_x(brain)._x_xxx_x_xxx_x___x_xx__(thoughtId), true);
	}

	/// <summary>
	/// Renames within the same directory; `File.Move` throws if a file named `newName` already
	/// exists there.
	/// </summary>
	public void ____xxxx_x_xxx___xx__x(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file, string newName)
	{
		string text = _resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file);
		string directoryName = Path.GetDirectoryName(text);
		File.Move(text, Path.Combine(directoryName, newName));
	}

	public void _xx____xxxxx__xx_x_x____(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file, string newName)
	{
		string text = _resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file);
		string directoryName = Path.GetDirectoryName(text);
		string text2 = Path.Combine(directoryName, newName);
		// `Directory.Move` raises `IOException` when source and destination are the same path, so
		// an unchanged name is skipped. The comparison is ordinal, so a change in letter case
		// alone still moves.
		if (text != text2)
		{
			Directory.Move(text, Path.Combine(directoryName, newName));
		}
	}

	public _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx ___xx__x______x_x_x_x__(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file)
	{
		// Creates a directory at the entry's resolved path, which suits entries stored as
		// directories.
		Directory.CreateDirectory(_resolverFactory.____x__x___xx_____x_x_x(brain).__xxx_xxx__xx__xxx____x(file));
		return _x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx._xx__xxxx____xx___xxx_(null);
	}

	/// <summary>
	/// Relocates a subdirectory with the helper's constant name up one level, from a nested folder
	/// to the root of the thought directory resolved from `file.SourceId`. It runs only when the
	/// old location exists and the new one does not, so repeated calls are harmless. A failed move
	/// is logged and not rethrown.
	/// </summary>
	public void ____xx____xxx____xxxx_x_(___xx_xxxxx__xx_x__xx_x_ brain, ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx file)
	{
		string text = _resolverFactory.____x__x___xx_____x_x_x(brain)._x_xxx_x_xxx_x___x_xx__(file.SourceId);
		string text2 = Path.Combine(text, DecodeText(">s\u007FQM", "R9&^½Mí\u001AU¼,H>É°\u0004"), _xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x__xxxx__x____x____xx_);
		string text3 = Path.Combine(text, _xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x__xxxx__x____x____xx_);
		if (!Directory.Exists(text2) || Directory.Exists(text3))
		{
			return;
		}
		try
		{
			Directory.Move(text2, text3);
		}
		catch (Exception ex)
		{
			Logger._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeText("", "ïd\u008FêBUJ\u001CÑ[©±Ð/"), text2, text3, ex.Message));
		}
	}
}
