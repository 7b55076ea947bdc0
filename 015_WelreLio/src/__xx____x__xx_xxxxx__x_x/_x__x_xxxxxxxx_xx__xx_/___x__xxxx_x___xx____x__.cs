/*
 * Exports a brain into a folder at the given path. After loading the brain's data and preparing an
 * exporter over it, it passes the exporter the path, the progress object, a publisher, the token
 * and two callbacks. One callback copies a file from a source path to a target path; the other
 * writes a thought's notes as a file into a given folder. Progress is published at 2 and 4 percent
 * before that call. Cancellation seen afterwards deletes the whole folder, and any exception is
 * logged and returned as a failed _x___x__x_x___x_x_x.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;
using WelreLio.Desktop.Export;

#nullable disable

namespace WelreLio.__xx____x__xx_xxxxx__x_x._x__x_xxxxxxxx_xx__xx_
{
	public class ___x__xxxx_x___xx____x__ : IBrainDataExporter
	{
		private static readonly ILogger Logger =
			___x__xxxxxx_x_x_xx_xx.GetLogger(Unscramble("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À°\u0084td`mEU]\u001Bz,&5=-$\u001F\u0015\u0012ìÍñãÿàÔÃÕ³¼ª¤", "\u0096EKWÊcï\u0089ÄØ"));

		public string _x___xxx_xx__xx_xxx_x_
		{
			get { return Unscramble("ÿ¹¸\u00A0¤©\u0081\u0099Ü¿ndksoW", "t<%ä/Û¡\u000BKõ\u0005K"); }
		}

		public bool _xxx_xxx_x__x_____x_x_ { get { return false; } }
		public bool _x_xx___x__x________x_x_ { get { return false; } }
		public string _xxx_xxxxxxx_x_xx__xxxx { get { return null; } }

		public _x___x__x_x___x_x_x _x_xxx_xxx__x_x_xxx_xx_x(
			__x_x___x___x__xx_xx_x ___xx____xxxxx_xxxx_x_xx, Guid _xx_xx_x__x__xxx_____x, string _x_xxx__x___x_xxxx__x_x, bool ___x_____x___x_x_xx_xxxx
			, System.Threading.CancellationToken _xx_____xxxx__xx__xxx_xx, ____xxxx____x_xx_x_x_xx ____x___x_x_xxx_x_xx_x__)
		{
			try
			{
				List<Guid> selectedIds;
				// This uses the same rule as the single-file exporter: the selection is copied
				// only when the flag is set and the selection is not empty; otherwise null is
				// passed.
				if (___x_____x___x_x_xx_xxxx &&
					((_xxxx__xx_xx___x__x_xxx)___xx____xxxxx_xxxx_x_xx)._xx__x_xx__x_xx_xxx__xxx
					 .______xxxxx___x___x__x.Count > 0)
				{
					selectedIds =
						new List<Guid>(
							((_xxxx__xx_xx___x__x_xxx)___xx____xxxxx_xxxx_x_xx)._xx__x_xx__x_xx_xxx__xxx
							 .______xxxxx___x___x__x);
				}
				else
				{
					selectedIds = null;
				}

				____x___x_x_xxx_x_xx_x__._xx__x____x___xx__xx_xx_ = _xxxxx_x_xx_x__x__xx____.Running;

				____x___x_x_xxx_x_xx_x__.__x_xxx__xxxxx_x_x_xxxx_ = 2;
				____x___x_x_xxx_x_xx_x__._x______xxx_x_x_xx_ = _xxxxx_x_xx_x__x__xx____.Percentage;
				____x___x_x_xxx_x_xx_x__.__xxx__x_xx_xx_x__xx___ =
					___xxx_x_xxxx_x____x___x.GetText(
						Unscramble("VbQG]By-*>6\u0007I>\u0007\u0019óëãññÁ", " \u0086P\u001C¼®ÄhG"), 0, false);

				__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(____x___x_x_xxx_x_xx_x__);

				WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.____x___xxx_______x__xx brainData = ((_xxxx__xx_xx___x__x_xxx)___xx____xxxxx_xxxx_x_xx)
					.____x__xx__x_xx_x_x___xx(selectedIds, false).Item;

				// Cancellation is checked both before and after the exporter is prepared, ahead of
				// the call that receives the target path.
				if (_xx_____xxxx__xx__xxx_xx.IsCancellationRequested)
				{ return _x___x__x_x___x_x_x._x_xxx_x__xx__x_x__x_x_x(___xxx_x_xxxx_x____x___x.GetText(Unscramble("¿zy\u007FejaERV./a\u0015<\n\u0008\u0017\u0015ìâê", "GCK%\u00AD¡Q®\u001FîÆ¥\u008E"), 0, false)); }

				____x___x_x_xxx_x_xx_x__.__x_xxx__xxxxx_x_x_xxxx_ = 4;
				____x___x_x_xxx_x_xx_x__.__xxx__x_xx_xx_x__xx___ =
					___xxx_x_xxxx_x____x___x.GetText(
						Unscramble("ØÜÛÝË´\u0083§´°\u008C\u008Dß»akm`pB^XVX\u000E$1)\u0003\u001B\u0013\u001F\u0007", "\u0086\u0084ÀÑ´á©ï"), 0, false);

				__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(____x___x_x_xxx_x_xx_x__);

				__xxx_x_x____xx_xx______ exporter =
					new __xxx_x_x____xx_xx______(___xx____xxxxx_xxxx_x_xx, brainData);
				exporter.__xxx__xxx_xx__xxx____xx();

				if (_xx_____xxxx__xx__xxx_xx.IsCancellationRequested)
				{ return _x___x__x_x___x_x_x._x_xxx_x__xx__x_x__x_x_x(___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "¬Qúì·\u0095º.\u0001"), 0, false)); }

				exporter.__xx_x_xxxxxxx_____x_x_(
									_x_xxx__x___x_xxxx__x_x,
									____x___x_x_xxx_x_xx_x__,
									__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x,
									_xx_____xxxx__xx__xxx_xx,
					(string sourcePath,
					 string targetPath) => {
						// A failed copy is logged through ___xx__xx__xx__xx_x_x___ with both paths
						// and the message, and the exception does not leave this callback.
						try
						{
							__x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._x_x__x___xxxxx_x__x_xxx(sourcePath, targetPath);
						}
						catch (Exception copyException)
						{
							Logger.___xx__xx__xx__xx_x_x___(
								____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Unscramble("", "\u0086CH0Ó\u001BZ¬")
										 + sourcePath + Unscramble("", "") + targetPath +
										 Unscramble("©¼¹åßÍÐÌ·£¾¶åÆ", "\u009E\u00A0Uö_}Ç¶\u001F´Â\u00AD") + copyException.Message));
						}
					},
					(_xxx__xx_xx_x__x____xx_ thought, string folderPath, string linkPath) => {
						// notes stays empty unless _x__xxx__x__xxx___xxx__x returns true and Notes
						// differs from "". For a NoteType other than the four tested below, it
						// also stays empty, so no notes file is written.
						string notes = "";
						if (((___xxx_xxxxx_xxxxx_x_xx<_xxx__xx_xx_x__x____xx_>)thought)._x__xxx__x__xxx___xxx__x()
							&& (thought.Notes != ""))
						{
							if (thought.NoteType == _xx__xxxxxxxxx___x_xxxx_.Html
							    || thought.NoteType == _xx__xxxxxxxxx___x_xxxx_.Text)
							{
								// Html and Text notes share one converter call, and its second
								// argument is true only for Html.
								notes = Ixlerio.______xx____xxx___x_____._xxxx___xxx__x_xxx_x_x__._xx_xx_x_xxx_xxx___xxxxx(
									thought.Notes,
									(thought.NoteType ==
									 _xx__xxxxxxxxx___x_xxxx_.Html),
									true, false);
							}
							else if (thought.NoteType == _xx__xxxxxxxxx___x_xxxx_.Markdown)
							{ notes = thought.Notes; }
							else if (thought.NoteType == _xx__xxxxxxxxx___x_xxxx_.Rtf)
							{ throw new Exception(Unscramble("\u000E\t\r\u001A\u0014õí÷â½ÊÄÆÜ³ç¯§¹Ã\u0084\u009E\u008C t{elLXE][", "\u0018i°,¥;Ð#")); }
						}

						if (notes.Length > 0)
						{
							// Both replacements insert linkPath between a fixed prefix and suffix
							// in the text before it is saved.
							notes =
								notes.Replace(
									Unscramble("»ÅÚ\u009Fb~p7rB\0]V#.5$q", ""), Unscramble("#\u00AD", "")
																		  + linkPath
																		  + Unscramble("Õ", "Æ\u0007iÃ"));
							notes =
								notes.Replace(
									Unscramble("X$]uUM\\\u0019", ""), Unscramble("½Ï", "ñUz\u001FB?\u007F")
																		  + linkPath
																		  + Unscramble("º", "\u0083-)»é«m"));

							// The file name comes from the helper called with Markdown for every
							// note type, so each folder gets one notes file, and File.WriteAllText
							// replaces any earlier one.
							string notesPath =
								Path.Combine(folderPath,
											WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__._____x_x_x___x___x_xxxxx(
													_xx__xxxxxxxxx___x_xxxx_.Markdown));
							// File.WriteAllText throws UnauthorizedAccessException on a read-only
							// file, so the flag is cleared first when the file exists.
							if (File.Exists(notesPath))
							{
								FileInfo notesFile = new FileInfo(notesPath);
								notesFile.IsReadOnly = false;
							}

							File.WriteAllText(notesPath, notes, new System.Text.UTF8Encoding());
						}
					});

				// Directory.Delete with true removes the target folder and everything in it; here
				// the path is treated as a directory, unlike in the single-file exporter.
				if (_xx_____xxxx__xx__xxx_xx.IsCancellationRequested)
				{
					Directory.Delete(_x_xxx__x___x_xxxx__x_x, true);

					return _x___x__x_x___x_x_x._x_xxx_x__xx__x_x__x_x_x(___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "ï\u000FP\u0018ée.R[ö¤"), 0, false));
				}

				return _x___x__x_x___x_x_x._xx_xxx____xxxxx_xxx_xxx(null);
			}
			catch (Exception exception)
			{
				// The full exception text is logged, while the returned message joins the GetText
				// result, a separator and exception.Message.
				Logger.__x___x_xxxxx_xxx___xx__(
					____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
								Unscramble("\u0014*-\t\u001FT\u001F÷ûùùù\u0085ÉËÊ®º»ìý", "×\\ö&TnÏõU") +
								String.Format("{0}", exception)));

				return _x___x__x_x___x_x_x._x_xxx_x__xx__x_x__x_x_x(___xxx_x_xxxx_x____x___x.GetText(Unscramble("", "M|\tìLn=+-Â"), 0, false)
																	+ Unscramble("\u0010", "©\u00A0íáÐ@\u0083+\u0089s>")
																	+ exception.Message);
			}
		}

		/// <summary>
		/// Same transform as in ____x__x_____xx_______xx: each character is XORed with (c + 7·i) %
		/// 255, where c is the sum of the key's first four characters.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] +
							key[3]);
			var r = text.ToCharArray();
			for (int i = 0; i < r.Length; i++) r[i] = (char)(r[i] ^ ((c + (i * 7)) % 255));
			return new string(r);
		}
	}
}
