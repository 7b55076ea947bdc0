/*
 * Exports a brain by first writing it to an intermediate XML file in the destination folder, using
 * a service resolved from the shared service registry. It then passes that XML path and the folder
 * to a further conversion step, and deletes the XML afterwards. Progress text is set and pushed to
 * the shared progress reporter after the XML write and again at the end.
 */
using System;
using System.IO;
using System.Threading;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio._______x____xxxxx_x_xxxx;

namespace WelreLio.____xxxxx_x_xxx___x__x_._x_xxx_xxx__x_xx___x__
{
	public class ___x_xx__x_xxx___x___xx_ : IBrainDataExporter
	{
		public string __xxxxx__x_xxx__x_xx_x_
		{
			get
			{
				return Decode("", "¼\u0097ãA?");
			}
		}

		public bool _xxx__x_xx_x__x_x_xx_x_x
		{
			get
			{
				return false;
			}
		}

		public bool __xx_x_xxxxx__x_x_x__x__
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Recovers text by XOR. The first four key characters are summed into one 16-bit char, and
		/// the character at index i is XORed with (sum + 7·i) mod 255. With a sum of 100, index 0
		/// uses 100 and index 1 uses 107. Only the low eight bits change, and applying the same key
		/// twice gives the input back.
		/// </summary>
		private static string Decode(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		public string _xxxxx_xxx_xx__xx___xx__
		{
			get
			{
				return null;
			}
		}

		public ExportResult _xxx__xx_x__xx__xx__x_x_(_x_x__x_xxxx___x_x__xxx brain, Guid brainId, string destination, bool selectedOnly, CancellationToken cancellationToken, _xxxx______xxxxxx_x progress)
		{
			// CreateDirectory does nothing if the folder already exists, so exporting into an
			// existing folder works; the intermediate XML is named after brainId inside it.
			Directory.CreateDirectory(destination);
			string xml = Path.Combine(destination, brainId.ToString() + Decode("¤ÄòóÕ\u0082ÑÈ»", "\u0091ñPµW"));
			// The brain is cast to its concrete type to reach the data handed to the XML writer,
			// which is told to include non-public feature information.
			___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<_xxx____xxxx___x___xxx>().__xx_x___xxx__x___x_xxx_(((_xxx_xxxxxxxx____xx___x)brain)._xxxx____x__x_xxx_x_x__.____xx__xxx_x_xx___x___, xml, writeNonPublicFeatureInformations: true, progress);
			progress.__xx___xxx__xxx_xx_x_x_ = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("OihpTYpR#%?0p(\u0003\u0005\u0013ïïÉÿñÁØ", "LÂ\u0008òK\u0081Û"));
			___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(progress);
			// The conversion reads the XML just written, so it must follow the write. The XML is
			// deleted only after it returns; if it throws, File.Delete is never reached and the
			// file stays behind.
			_xx_x_xxx__xxxxxxx___xx._x__x_xxxx_xxxx_xxx__x__(xml, destination);
			File.Delete(xml);
			progress.__xx___xxx__xxx_xx_x_x_ = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("ÛÝÜÜÈµ\u008C¦·±\u008B\u008CÜ¼yx`digD_I,\":0", ""));
			___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(progress);
			return ExportResult.____xxx_x___x___x_xxxxx(null);
		}
	}
}
