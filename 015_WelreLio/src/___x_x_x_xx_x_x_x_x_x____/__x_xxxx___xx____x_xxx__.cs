/*
 * Exports a model in three stages. It builds a possibly filtered structure, fills an export object
 * from it, and lets that object walk notes while a callback writes each note's HTML into its
 * folder. Progress is updated between stages, and cancellation is checked after each stage. A
 * cancel after the walk removes the whole destination directory. Every exception is logged and
 * returned as a failure result instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Ixlerio;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio.___x____x_x__x_x_x__xxx_._x_xx_x__x__xx_____x_xx;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio.Sys;

namespace WelreLio.___x_x_x_xx_x_x_x_x_x____
{
	public class __x_xxxx___xx____x_xxx__ : IBrainDataExporter
	{
		private static readonly ILogger logger = _xx_x_x__xxx____x_x__.GetLogger(Decode("\u0017\"4\u001A-\u0007\u0004\u001AUÆìãüêÊÜ\u009Dÿ¹¸\u00A0¤©\u0081\u0099\u0081×GgcrxVi@X))\n4(\u0002/\t\u0008\u0010ôùñé", "ï\u0095Ãù³\u0011ü"));

		public string __x_x__xxxxx_x___xx____x => Decode("ñÃ²¦¢£»\u0097Âµ\u0095nmuem", "I\rá|-&²Ìü\u009F\u0082×È");

		public bool ____xxx__x_xxx__x_ => false;

		public bool __xxxx__x_x__x_________x => false;

		public string _x____x_x_x__xxx__x_xxx => null;

		public _xxxx__xx_x__xxxxx___x_x __x__x_x____x_xx___x___(__x_xx____x_xxx__xx_x_xx model, Guid brainGuid, string destinationPath, bool filterSolutions, CancellationToken cancellationToken, _x__x_xx___xx_xxx_xx__xx progress)
		{
			try
			{
				List<Guid> solutionsGuidToFilter;
				// Null means no filtering. It is used when filtering is off or the model's list is
				// empty; otherwise the list is copied, so this export uses its own snapshot of the
				// GUIDs.
				if (filterSolutions && model.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_.Count != 0)
				{
					solutionsGuidToFilter = new List<Guid>(model.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_);
				}
				else
				{
					solutionsGuidToFilter = null;
				}
				// Progress becomes active and determinate with value 2 before the structure is
				// built, and 4 after. Each change is followed by passing progress to the same
				// static call.
				progress._x___x_____x___x_____x__ = _x_x___xxxx__xx____xx_x_.Active;
				progress.___xx___x__xxx_x___xx_x = 2;
				progress._x_xxx___x__xx___xxx___ = _x_x___xxxx__xx____xx_x_.Determinate;
				progress._x_x_x_xxxxx_xxxx__xx__x = _x___xx__x_____x__xxxxxx.GetText(Decode("", "Y*18c>q"));
				progress.__xxxx___xxx____xxxx_ = false;
				_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(progress);
				_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xx_xx__xxxx________xxxx structureWModel = model._xxxxxxxx_xxxxxx__x___xx(solutionsGuidToFilter, false).Item;
				// Nothing has been written yet, so a cancel here only returns a failure result.
				if (cancellationToken.IsCancellationRequested)
				{
					return _xxxx__xx_x__xxxxx___x_x.___x___x_xx__x_x_x_x__x(_x___xx__x_____x__xxxxxx.GetText(Decode("hLK-;$\u00137\u0004\0\u001C\u001D¯ËîøþÁÇÞÜ¤", "-Ø:ìø\u009D'")));
				}
				progress.___xx___x__xxx_x___xx_x = 4;
				progress._x_x_x_xxxxx_xxxx__xx__x = _x___xx__x_____x__xxxxxx.GetText(Decode("£\u0095\u0084\u0094q~Uq~JBS\u0015\u0001(<4+\t\r\u0007\u0013ïïÇÿøÖÊÀÚ¨¾", "{+]âÃ¨\u0015"));
				_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(progress);
				_x__x_x_x___x____xxx exportPoint = new _x__x_x_x___x____xxx(model, structureWModel);
				exportPoint._xx_x__x__xxx_xx_x__x_();
				if (cancellationToken.IsCancellationRequested)
				{
					return _xxxx__xx_x__xxxxx___x_x.___x___x_xx__x_x_x_x__x(_x___xx__x_____x__xxxxxx.GetText(Decode("", "")));
				}
				// The first delegate gets an HTML path and a note GUID. Its own try/catch logs a
				// failure and returns normally, so a note that fails there does not stop the
				// export.
				exportPoint.__xxxxx_xxx____x_xx_(destinationPath, progress, _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__, cancellationToken, delegate (string internalHtmlPath, string noteGuid)
				{
					try
					{
						_xxxxx_____x_xxxx___x.Platform.___x__x_x_xx_x__xx__xxxx(internalHtmlPath, noteGuid);
					}
					catch (Exception ex)
					{
						logger.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("Bj{uEC\u000EASc)#=>\u0012\u0008\u0010[îàþü¾ÄØ\u0093\u0098", "\u009Dxýï]V#\u008EèÃå") + internalHtmlPath + Decode("£¨ûù½\u0086", "y\"\u0001ä[Î¹½v{\u008D3") + noteGuid + Decode("$#4^ZJUGJ,#=`A", "±ª÷±\u0085ÌH") + ex.Message));
					}
				}, delegate (_x__x_x__xxx_x_xxxxx__x_ note, string noteFolder, string linkFolder)
				{
					// The html value stays empty unless the note response succeeded and has
					// non-empty Notes. Text and Markdown go through the converter, whose second
					// argument is true only for Text. Html is used unchanged, and TextCanBeHtml
					// throws. Any other type leaves html empty, so no file is written.
					string html = "";
					if (((LogicResponse<_x__x_x__xxx_x_xxxxx__x_>)note).Succeeded() && note.Notes != "")
					{
						if (note.NoteType == _x_x_x___x__x___x__x_xx.Text || note.NoteType == _x_x_x___x__x___x__x_xx.Markdown)
						{
							html = Ixlerio._____xxxxx_xxx_x__xx_xxx._xxxxx_____xx__xx______.__xx_x_x_xxxxxxx__x__x__(note.Notes, note.NoteType == _x_x_x___x__x___x__x_xx.Text, true, false);
						}
						else if (note.NoteType == _x_x_x___x__x___x__x_xx.Html)
						{
							html = note.Notes;
						}
						else if (note.NoteType == _x_x_x___x__x___x__x_xx.TextCanBeHtml)
						{
							throw new Exception(Decode("\u008C\u008F\u008B\u0098\u0096tbva<MEE]Lf,&>B\u0007\u001F\u0003^öùãêÎÚÛÓÙ", "ß1_l'o"));
						}
					}
					if (html.Length > 0)
					{
						// Each replacement swaps a fixed decoded token for linkFolder wrapped in
						// decoded text.
						html = html.Replace(Decode("ê\u0096ë¨²®\u0080Ç\u0082\u0092Ðlar}D[\0", ""), Decode("É³", "ëï«\r\u000EÑ\t@é[") + linkFolder + Decode("§", ""));
						html = html.Replace(Decode("", "·ýÑÁ\""), Decode("S=", "") + linkFolder + Decode("\n", "Ë\u001E{¿n\u0097W\\2"));
						string htmlFilePath = Path.Combine(noteFolder, _xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(_x_x_x___x__x___x__x_xx.Html));
						// An existing read-only file would make File.WriteAllText throw
						// UnauthorizedAccessException, so the flag is cleared first.
						if (File.Exists(htmlFilePath))
						{
							FileInfo fileInfo = new FileInfo(htmlFilePath);
							fileInfo.IsReadOnly = false;
						}
						File.WriteAllText(htmlFilePath, html, new UTF8Encoding());
					}
				});
				// Note files may already exist under destinationPath, so a cancel here deletes the
				// directory recursively before returning failure.
				if (cancellationToken.IsCancellationRequested)
				{
					Directory.Delete(destinationPath, recursive: true);
					return _xxxx__xx_x__xxxxx___x_x.___x___x_xx__x_x_x_x__x(_x___xx__x_____x__xxxxxx.GetText(Decode("ÈìëÍÛÄó×¤\u00A0¼½Ï«\u008E\u0098\u009E``\u007F\u007FE", "")));
				}
				return _xxxx__xx_x__xxxxx___x_x.__xx__xx_x_xx_xx___x_x_(null);
			}
			catch (Exception exception)
			{
				// Formatting with {0} logs the exception's full ToString text, including its stack
				// trace. The returned failure carries only a prefix and the message.
				logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("\u0012,\u0017\u0003\u0001ZåýýÿóÃ\u008B×Á°¨¼¡æÃ", "") + string.Format("{0}", exception)));
				return _xxxx__xx_x__xxxxx___x_x.___x___x_xx__x_x_x_x__x(_x___xx__x_____x__xxxxxx.GetText(Decode("", "")) + Decode("\u0097", "") + exception.Message);
			}
		}

		/// <summary>
		/// Applies an XOR mask, so the same key both encodes and restores text. The first four key
		/// characters are summed into c, and character i is XORed with (c + 7i) mod 255. For key
		/// "ABCD", c = 266, giving masks 11, 18 and 25 for i = 0, 1 and 2. Masks stay below 255, so
		/// only the low eight bits change. The key needs at least four characters, or indexing
		/// throws.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
