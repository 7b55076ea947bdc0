/*
 * Maps a path or a file extension to a description string, with every returned text produced by
 * Decode. GetDescriptionForPath handles directories, blank paths and missing extensionless files
 * itself. It hands everything else to GetDescriptionForExtension, which strips one leading dot and
 * matches the rest against fixed groups of extensions.
 */
using System;
using System.IO;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
	public static class FileTypeDescriptions
	{
		public static string GetDescriptionForPath(string path)
		{
			// Checked before the blank-path test; Directory.Exists returns false for null or empty
			// input, so blank paths still reach the next branch.
			if (Directory.Exists(path))
				return Decode("", "ùîPj\u0086¿ggñ");
			if (string.IsNullOrEmpty(path))
				return Decode(")$++\t\0[\u001FçïñâòÑ\u0082ÃÔ¦", "qH1_\u0007¿\u0093");
			// GetExtension keeps the dot and yields an empty string when there is none, so
			// "Report.DOCX" becomes ".docx" and "notes" becomes "".
			var extension = Path.GetExtension(path)
				.ToLower();
			// A missing path that has an extension, such as "old.pdf", still gets that extension's
			// description, while an existing file without one falls to the default case.
			if (!File.Exists(path) && extension == "")
				return Decode("ÈÅÞßµ±¿³®Ë\u008D\u009D\u0095em}8mJL", "yz¶ú~");
			return GetDescriptionForExtension(extension);
		}

		/// <summary>
		/// Each character at index i is XORed with (sum of the first four key chars + 7i) % 255.
		/// </summary>
		static string Decode(string text, string key)
		{
			char xorKey = (char) (key[0] + key[1] +
			                     key[2] + key[3]);
			char[] decryptedChars = text.ToCharArray();
			for (int i = 0; i < decryptedChars.Length; i++)
			{
				decryptedChars[i] = (char) (decryptedChars[i] ^ (xorKey + i * 7) % 255);
			}

			return new string(decryptedChars);
		}

		public static string GetDescriptionForExtension(
			string extension)
		{
			// Only one dot is removed, so ".pdf" and "pdf" match alike while "..pdf" does not.
			if (extension.Length >= 1 && extension[0] == '.')
				extension = extension.Substring(1);
			// Matching is exact and case-sensitive. The path method lowercases first, but a direct
			// caller passing "PDF" gets the default description.
			switch (extension)
			{
				// "folder" is matched here as an extension, apart from the directory check in
				// GetDescriptionForPath.
				case "folder":
					return Decode("", "@\u0082(\u0092Böù5ø©");
				case "eml":
				case "pst":
					return Decode("g}dh\r@^C[7\"6.L\u0005\u000E\u001F\u0011ªûüþ", "¬h°@e)Ì©");
				case "mdb":
				case "db":
				case "mdbx":
				case "odb":
					return Decode("\u009Dt{a6S^]AY.g713\u0003@\u0019\u001Aìè÷òì\u008BÜÝÝ", "ò");
				case "bat":
				case "cmd":
					return Decode("ÇÝÄÈí¼¤¾²\u008C\u0098\u009A\u009Fq$drlHE][-f?8:", "");
				case "doc":
				case "docx":
					return Decode("c^E`", "ØÓj\u008Bªy¿¨");
				case "pdf":
					return Decode("\u001Aõôúúñ\u008CÚÕÞ\u0091¶£³", "\u0011\u0016}Ô");
				case "ppt":
				case "pot":
				case "pptx":
				case "pps":
					return Decode("", "ÖÝÑmv\u009AB+");
				case "xls":
				case "xlsx":
					return Decode("íàï×ÅÜ\u0097Çª¾ú«\u008C\u008E", "Q]&!%DVec");
				case "exe":
				case "sh":
				case "so":
					return Decode("áú÷ÄÜÖÆØ·ä³©\u0090\u008B\u0087\u0096\u009Dpb}w\r_\u0003PD&)$,>\u0004\u0001\u0011Uòç÷", "a.õ\u0007Å\u008D!");
				case "ogg":
				case "mp3":
				case "wav":
					return Decode("@ddj", "¤H_\u001AGè_{JjðÓ\u000F}");
				case "bmp":
				case "gif":
				case "jpg":
				case "jpeg":
				case "png":
				case "psd":
				case "tif":
				case "tiff":
					return Decode("ú÷ÈÉÇÃ±\u00AD¼ù´\u0089\u008A\u0095\u009C,p\"qxJN@P#i>;;", "^;8");
				case "jar":
				case "zip":
				case "tgz":
				case "gz":
				case "sit":
				case "arc":
				case "lzh":
				case "rar":
					return Decode("", "Ve6");
				case "htm":
				case "html":
				case "url":
					return Decode("c|qF^HHZ5b >\u001A\u001D]\u001F\nèà½êÏÏ", "´ù:%");
				case "txt":
				case "properties":
				case "textx":
				case "me":
				case "log":
				case "ascii":
					return Decode("", "ê㬤");
				case "c":
				case "cpp":
				case "h":
				case "cs":
				case "java":
				case "class":
				case "js":
					return Decode("", "½\u0092\u0013~\u0098÷û/ùËËmô]ø");
				case "avi":
				case "qt":
				case "mov":
				case "mp4":
				case "flv":
					return Decode("", "%M\u001A>Ç`");
				case "cal":
				case "ical":
					return Decode("dyz{QUC_2g7{2\u0002\r\u001B\u001AåªíôðÆÄÕÙÍè½º¼", "±");
				case "wpd":
				case "ami":
				case "odt":
				case "kno":
				case "pages":
					return Decode("~sLM[OM!8}!M\u0008\u0008\u0013\u0015àï¼üðÅØÙÞ¬½þ§°\u0082", "ù");
				case "ai":
				case "ps":
				case "eps":
				case "svg":
				case "vsd":
				case "mmp":
				case "odg":
					return Decode("\u0093o`qo[YUD\u0011=a<<\u0007\u0001\u000C\u0013PàùóîÉÉÉ\u009BÌ\u00AD\u00AD", "Qûñ¿¸\u0002\u001B<h\u0015\u00A0\"j\u000E");
				case "odp":
				case "key":
				case "keynote":
					return Decode("\x01", "?\u0098\u0008l");
				case "123":
				case "calc":
				case "ods":
				case "xlc":
				case "odf":
				case "numbers":
					return Decode("?0\r\u0002\u001A\u000C\u000Cæù¾à²ÉËÒÒ¡¬ý¤®\u0097\u0089\u0092\u009Eqaurj\u000B\\]]", "\u0098kSúã\u0097");
				// Reached by any extension outside the groups above, including the empty one.
				default:
					return Decode("nahVF]\u0018Z *2/\r\u001CA\u0006\u0013ã", "-0u:PÌ");
			}
		}
	}
}
