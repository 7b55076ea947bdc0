/*
 * Maps a path or a bare extension to a type name string. Every result is decoded from a constant
 * by Decrypt. Path checks come first, and only then is the extension looked up in a table.
 */
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x {
	using System.IO;

	public static class FileTypeHelper {
		/// <summary>
		/// Order matters. An existing directory wins even if its name has a dot, and null or empty
		/// comes next. A missing file with no extension gets its own result, while a missing file
		/// that has an extension is still classified by that extension. For example,
		/// "a/Report.DOCX" becomes ".docx", which falls to the doc/docx case.
		/// </summary>
		public static string GetFileTypeForPath(string path) {
			if (Directory.Exists(path))
				return Decrypt("KDY^60 2-J\n\x1C\x16åíý¸íÊÌ",".\x13¢BÞ+ ¼\x18ï");
			if (string.IsNullOrEmpty(path))
				return Decrypt("d{fhLG\u001E\\Z ,!7\u0016G\0\u0019\u0019","Í\u0014r²Náò\u000C\u0084");
			// Lowercasing here lets the table below match "PDF" and "pdf" alike.
			var extension = Path.GetExtension(path).ToLower(); 
			if (!File.Exists(path) && (extension == ""))
				return Decrypt("VIC.\x0F  ''+\x1B\x10\x12\x0E\x17ÒÁ¤ÿÚê«","¦»)òVG¹Ö×");
			return GetFileTypeForExtension(extension);
		}
		/// <summary>
		/// Removes at most one leading dot, so ".pdf" and "pdf" match the same case. Matching is
		/// exact and case-sensitive, so callers passing the extension directly must lowercase it;
		/// "PDF" reaches the default.
		/// </summary>
		public static string GetFileTypeForExtension(string extension) {
			if(extension.Length >= 1 && extension[0] == '.')
				extension = extension.Substring(1);
			switch (extension) {
				// "folder" is matched as an extension string. A real directory is handled earlier
				// by GetFileTypeForPath.
				case "folder": return Decrypt("ef{xPRB\\3h(:0\u0007\u000F\u0003V\u000Fèê","¤¶SYÉéIK )Y\u0097");
				case "eml": 
				case "pst": return Decrypt("rjQ[\0_S0. 7\u0005\u0013C\u0018\u001Dêæ¿èñÁ","ï'\u0097d·VH5\u000E>");
				case "mdb":
				case "db":
				case "mdbx":
				case "odb": return Decrypt("g}dh\rZIDJ !~<\u0008\u0004\n[\u0010ååóþÅÕ\u0080ÅÒ¤","");
				case "bat":
				case "cmd": return Decrypt(".çáÔöÝÛÙû¶´¼·Ì","y\u001A\u001949 ");
				case "doc":
				case "docx": return Decrypt("\u0011\u000Cóóáø³ÇÅÒ\u0096Ï¨ª","Íx-þªvp\t");
				case "pdf": return Decrypt("\u0094\u008Buy{v\rYTQ\u00105\"4","");
				case "ppt":
				case "pot":
				case "pptx":
				case "pps": return Decrypt("\u0014\u000Böøü÷\u008EØßÂ\u0093´¥µ", "");
				case "xls": 
				case "xlsx": return Decrypt("\x15\n\x12\x1A\x1E\x0E_\f\x08P\x11'\x16=","ÁV\u0088B@aU<");
				case "exe":
				case "sh":
				case "so": return Decrypt("¿°\u008D\u0082\u009A\u008C\u008Cax=xPWB\\_\">871K\u0015Y\u001EúìóâêÄÎßßï¸¡±","yÇa0V±\u009D");
				case "ogg":
				case "mp3": 
				case "wav": return Decrypt("\x10\x14\x18\x0C",",74");
				case "bmp":
				case "gif":
				case "jpg":
				case "jpeg":
				case "png":
				case "psd":
				case "tif":
				case "tiff": return Decrypt("³\u008C\u0081\u0096\u008E{yud1LAR]$e7{:\u0001\u0005\u0017\u000Béä\u00A0åòÄ","\r[\u0085ð");
				case "jar":
				case "zip":
				case "tgz":
				case "gz":
				case "sit":
				case "arc":
				case "lzh":
				case "rar": return Decrypt("õöËÈÀÂ²¬£ø®\u0084\u008F\u0098\u009Bel=o3BI]_3!,x-\n\u000C","");
				case "htm":
				case "html":
				case "url": return Decrypt("ÕÖ«¨\u00A0¢\u0092\u008C\u0083Ø\u008Acu`6J]][\u00105\"4","");
				case "txt":
				case "properties":
				case "textx":
				case "me":
				case "log":
				case "ascii": return Decrypt("ÎÃÜÝË¿½±¨Í\u009D\u0095\u008F\u008A+u9|GGUEW&b#4\u0006","E`Ê3;Í\u000B\u008CZ]");
				case "c":
				case "cpp":
				case "h":
				case "cs":
				case "java": 
				case "class": 
				case "js": return Decrypt("&\x0C0,\"&\x06\x0F\x06\x14(","jã9Þí\u0092\u0097¯þI");
				case "avi":
				case "qt":
				case "mov":
				case "mp4":
				case "flv": return Decrypt("\u007FpMBZLL&9~.6\u0002\u0008\u001BVú¤÷òðÀÞÚÙï¸¡±","wÇÄ\u000EñëZÛy\u0001éü}Dþ\u0082");
				case "cal":
				case "ical": return Decrypt("OFEEDFEFKLH","m9.,Ä");
				case "wpd":
				case "ami":
				case "odt":
				case "kno":
				case "pages": return Decrypt("HE^_51?3.K\u0013_\u0016æáçöù\u008EÎÞÛÊ«¨º¯Ì\u0099\u009E\u0090", "");
				case "ai":
				case "ps":
				case "eps":
				case "svg":
				case "vsd":
				case "mmp":
				case "odg": return Decrypt("õÊßÏphuaÝ÷êöîãÛøÄÁÌ£ÄÊ«ÆÆÔ»Û¹×ó¬·µØÅæ.~w~fh", "\ry\u009F\u008DrÛ");
				case "odp":
				case "key":
				case "keynote": return Decrypt("/ =2*\u001C\u001C\u0016\t®ð¢ùûÂÂÑÜí·¼°¯\u0086\u0084\u0085\u0099tna{2SDV","");
				case "123":
				case "calc":
				case "ods":
				case "xlc":
				case "odf":
				case "numbers": return Decrypt("ÎÃÜÝË¿½±¨Í\u0091Ý\u0098\u0098`dw~\u000FZ@E[$( 2\u0004\r\u001BX\rêì","jvuMN\u000E¨Û~\u008F\u0081°/");
				// Any extension not listed, including an empty one, lands here.
				default: return Decrypt("ûêÕÙÛÖí\u00ADµ±¿\u0090\u0080\u0087Ôrgw","_\u001A@Þ²³ç\u007Fu");
			}
		}
		/// <summary>
		/// Same XOR routine as the one in DownloadHelper.
		/// </summary>
		static string Decrypt(string text, string key) { char seed = (char)(key[0]+key[1]+key[2]+key[3]);char[] chars = text.ToCharArray();for (int x = 0; x < chars.Length; x++) { chars[x] = (char)(chars[x] ^ (seed + x * 7) % 255); }return new string(chars);
		}
	}
}
