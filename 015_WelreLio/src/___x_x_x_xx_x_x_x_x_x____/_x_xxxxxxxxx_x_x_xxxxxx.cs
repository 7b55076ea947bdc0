/*
 * Exports a model to a single file. A possibly filtered structure is built, an export object is
 * filled from it, and the object's serialized text is written to destinationPath, so that path
 * names a file rather than a directory. Progress moves through 20, 50 and 80 with a text update at
 * each step. Cancellation is checked twice before the write, and any exception is logged and
 * returned as a failure result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio.___x____x_x__x_x_x__xxx_._x_xx_x__x__xx_____x_xx;
using WelreLio._xx_xx_x__xx______x____x;
using System.Text;
using Newtonsoft.Json;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace WelreLio.___x_x_x_xx_x_x_x_x_x____
{
	public class _x_xxxxxxxxx_x_x_xxxxxx : IBrainDataExporter
	{
		private static readonly ILogger logger = _xx_x_x__xxx____x_x__.GetLogger(Decode("1\u0004\u00168óéæø³àÎÁÒ´¨¾û\u0099\u009B\u009A\u009E\u008Atb|f2wOILp3982\u000C\u000C2\u0005\u001Fìâ×ûÕÉêÎÍ«¹¦¼\u0092", "¾è5\u0088é\u00A0\u00906j"));

		public string __x_x__xxxxx_x___xx____x => Decode("", "Óín\u009AYÌ\u009B]");

		/// <summary>
		/// Unlike the other two exporters shown, this one returns true here and a non-null decoded
		/// value for the string property below.
		/// </summary>
		public bool ____xxx__x_xxx__x_ => true;

		public bool __xxxx__x_x__x_________x => false;

		public string _x____x_x_x__xxx__x_xxx => Decode("ßÊÍ", "Ûí.³R");

		public _xxxx__xx_x__xxxxx___x_x __x__x_x____x_xx___x___(__x_xx____x_xxx__xx_x_xx model, Guid brainGuid, string destinationPath, bool filterSolutions, CancellationToken cancellationToken, _x__x_xx___xx_xxx_xx__xx progress)
		{
			try
			{
				List<Guid> solutionsGuidToFilter;
				// Null means no filtering. It is used when filtering is off or the model's list is
				// empty; otherwise the list is copied.
				if (filterSolutions && model.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_.Count != 0)
				{
					solutionsGuidToFilter = new List<Guid>(model.__x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_);
				}
				else
				{
					solutionsGuidToFilter = null;
				}
				progress._x___x_____x___x_____x__ = _x_x___xxxx__xx____xx_x_.Active;
				progress.___xx___x__xxx_x___xx_x = 20;
				progress._x_xxx___x__xx___xxx___ = _x_x___xxxx__xx____xx_x_.Determinate;
				progress._x_x_x_xxxxx_xxxx__xx__x = _x___xx__x_____x__xxxxxx.GetText(Decode("×áÐÈÜÁøª«½·¸È½\u0086\u009EskcqqA", "\u0083ÑKñÁÄßQ¹ý"));
				_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(progress);
				_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xx_xx__xxxx________xxxx structureWModel = model._xxxxxxxx_xxxxxx__x___xx(solutionsGuidToFilter, false).Item;
				progress.___xx___x__xxx_x___xx_x = 50;
				progress._x_x_x_xxxxx_xxxx__xx__x = _x___xx__x_____x__xxxxxx.GetText(Decode("", "\u0015B1MµÙéRYD¬w¹"));
				_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(progress);
				// Both cancellation checks come before the write, so a cancelled export leaves no
				// file behind and needs no cleanup.
				if (cancellationToken.IsCancellationRequested)
				{
					return _xxxx__xx_x__xxxxx___x_x.___x___x_xx__x_x_x_x__x(_x___xx__x_____x__xxxxxx.GetText(Decode("ÉëêÎÚÛòÔ¥§½¾Î¤\u008F\u009B\u009Fag~|D", "µí>ª²8\u0007C")));
				}
                _x__x_x_x___x____xxx solutionWNotes = new _x__x_x_x___x____xxx(model, structureWModel);
                solutionWNotes._xx_x__x__xxx_xx_x__x_();
				progress.___xx___x__xxx_x___xx_x = 80;
				progress._x_x_x_xxxxx_xxxx__xx__x = _x___xx__x_____x__xxxxxx.GetText(Decode("ÈìëÍÛÄó×¤\u00A0¼½Ï»\u008E\u0080\u0094kk", "yl\u0086!\u0012²ó|WD£ðk¯"));
				_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(progress);
				if (cancellationToken.IsCancellationRequested)
				{
					return _xxxx__xx_x__xxxxx___x_x.___x___x_xx__x_x_x_x__x(_x___xx__x_____x__xxxxxx.GetText(Decode("Gq`xlQhZ[-'(x\u001E\u0005\u0005\u0011\u001Cìëëñ", "à~9iqå¬B{d")));
				}
				// File.WriteAllText replaces any existing file at destinationPath, and the
				// parameterless UTF8Encoding writes no byte order mark.
				File.WriteAllText(destinationPath, solutionWNotes._x____xxxxxx__x__x_x__xx(true), new UTF8Encoding());
				return _xxxx__xx_x__xxxxx___x_x.__xx__xx_x_xx_xx___x_x_(null);
			}
			catch (Exception exception)
			{
				// The log gets the full exception text, while the caller gets only a prefix, a
				// separator and the exception message.
				logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("", "?\u0017¯Ík") + string.Format("{0}", exception)));
				return _xxxx__xx_x__xxxxx___x_x.___x___x_xx__x_x_x_x__x(_x___xx__x_____x__xxxxxx.GetText(Decode("", "µº\u008FÌ\u00A0<Ñë#")) + Decode(":", "Áà:SÃÈèþ\u0002Ôfâ") + exception.Message);
			}
		}

		/// <summary>
		/// Same XOR scheme as the first exporter: the key needs at least four characters, and any
		/// beyond the fourth are ignored.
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
