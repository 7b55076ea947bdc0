/*
 * Maps file names and plain names to language strings through two static dictionaries, whose keys
 * and values are produced by Decode during type initialization. FromFileName looks up the file's
 * extension and falls back to a fixed default string. FromName looks up the exact name and returns
 * an empty string when it finds nothing. Both methods throw ArgumentNullException on null input.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio._xxx_____xx_x_x_xx__x
{
	public partial class RLanguage
	{
		/// <summary>
		/// Uses the default case-sensitive comparer, so an extension that differs only in case
		/// finds no entry. A duplicate key would make the collection initializer's Add throw during
		/// type initialization.
		/// </summary>
		private static readonly Dictionary<string, string> ExtensionMap = new Dictionary<string, string>
		{
			{ Decode("EC]]q' 1", "¶\u0091\u0089QS^"), Decode("E@TI`\u007Fp\u0005\t\u001F_U<5\u0016dß¥\u00818íà\u00ADáà®±÷¿à\u00ADñä\u00A6½üüî\u008ED̘µÑÎ¹Ðé¨\u00843jùâç", "") },
			{ Decode("I_%M6", "Ïäá}"), Decode("I_*D$p\u000F", "\u00A0\u00AF\u00DD\u0011õ\u00867årk\t=<À\u00EAçºèÜÍÚ¼Ðï¡éï¢ü®§ø ¢àÝª·Ø«ÅÒì\u00AE¼«¹¾øÚËå \u001F¯rÆïß®#.»£´¥§\u009FÞï\u00BDåäô\u00BDÇ\u00848", "") },
			{ Decode("NW9G*~", "\u00F8Ô£\u0017Æý"), Decode("NW>G:r\u0003\r_A1r\u001B\u0013S_'i\b", "Ø§ÈÅsuJck\u00202#d\u0081\u0007b fh\u00809209>\u0080\u000F;\u001D`da< i~84\u0013\u008Fãé¿ë¿®\f") },
			{ Decode("JH+_o", "Éåì^\u0019"), Decode("JH0_u__XHmZU-^]muTQ", "Å\u0081¾*\u001CÙ\u0096ÄÂÔ¬\u0003=lªå`I\u0002>nò¾ïâ²ÇÏ")}
		};

		/// <summary>
		/// Same comparer and duplicate-key rule as ExtensionMap, and lookups must match the name
		/// exactly.
		/// </summary>
		private static readonly Dictionary<string, string> NameMap = new Dictionary<string, string>
		{
			{ Decode("", "«k.\u0088D\u008F"), Decode("", "ï\u001B\"ë\b+\u0095D\u008Aí%\\óXp8E\rt\u008B\\Åª\u0012üA3°þ\u007Fúå\u001CL" )},
			{ Decode("Ú2¼Ìæ", "ÏK\u0015\u0019áã\r§ò/^"), Decode("Â#¤¨×^", "ÌH&Ü\f\u0092¸AçÅ_Ä¹s\u0086\u0019së¬¼(\u0082*Ø²ìÉa>(O")},
			{ Decode("Ûá!k»éö2", "²Í\u00AC>Û\u0098Å{Rßª¡\u0080\u0002Å¬Å\u00B4¹\u0015|n"), Decode("Ùøö·dB\n7", "°ÝÐÉ^*{nût¢I\u009E\r\u000E#ê·5þ\u0007¶gUº±_q?¹Úò\u0015\u0003") },
			{ Decode("tëBÎ\u009Dü\u0084", "Ö\u008A6\u00A6ëÎ¯=ß!Í"), Decode("Å£¼ÙÐò\u00827á{", "Ùììé½âÕ\u0099\u0013ÃATKï5RAÎR¦") },
			{ Decode("ç\u00A0±³¼ü" ,"¥\u00AFÃ¬×à¸Ýè"), Decode("×\u0081££\u001E¥s\u0094\u001C", "»ô\u000711'õ\u00885[\u001A\u0018\u0017:ôKk\u00AE·<ðÇ]") },
			{ Decode("'2$\nbM9", "A\u0005\u0016=.b)ï®ç"), Decode("%:90q^l:\t\u0013", "OM\\ä¡¬çY\u0005\"1z5â¦ÈÂØ") },
			{ Decode("Hòí¦·Ê|ô", "Á®\u0098ÏÞÖ÷äðã"), Decode("f1C§V¯d\u000Bß", "l\u0001ÍñAÎ\u00983½ÅÆÅûÖO\u0087¹>Þ¡Ss¦S<ö") },
			{ Decode("[P\"", "¶,]J"), Decode("qEE`6M{#ý", "úÀB?QV?@û\tÃ\u00837\u0095à¿\u008B+\u00069Og\u008DÕ=ë4\u00037\u008B\u00AF") },
			{ Decode("®ÑæÐÇèìøØ", "Ì¬¨\u00BD°\u00BC¡¤¼¹Åô\u00E0îÂê"), Decode("/,=\u0012+Ó\u0081Ü\u00ADô7i\u008EÓ§ÿ§¨rý\u008A*¶@jÏK«>Òó\u00B1aá×", "ÇÚÆó_\u008B\u009B\u00A6\u00F7\u0095}\u001CË÷Ôò\u0097")},
			{ Decode("Ø0Ò\u00919äû", "±£ÿþ¡Ae\u00806"), Decode("IuòÔô\u0015õ5jø\u0012j§ë"," -\u001Fý\f\u0088xYó\u0087,Há\u0017Aö¬Ë\u0007\u0019\nì\u000F\u001C¬&w¾r{^P^é\u00A4ç") }
		};

		public static string FromFileName(string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException(Decode("EC]]q' 1", "¶\u0091\u0089QS^"));
			}

			// Returns only the last extension with its period, for example ".gz" for "a.tar.gz",
			// and returns an empty string for "README".
			var e = Path.GetExtension(fileName);

			if (!string.IsNullOrEmpty(e) &&
			     ExtensionMap.TryGetValue(e, out var s))
			{
				return s;
			}

			// This default is returned both for a file with no extension and for one whose
			// extension is unmapped.
			return Decode("E[BU)$/!5\u000C\u0004^\u0017\u001Còèà¶ÑÝÂÒß¨", "ÆµÍÊú\u00A2\u00B7ÀÀáßt\u008Aá»˜å)s\u00B7Ý\u00A6\u0001UÐa{ë\u0099\u0087ox½ß\u00B8æá\u0099Çº\u0018\u00B9©\u00892Y\r") ;
		}

		public static string FromName(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException(Decode("", "«k.\u0088D\u008F"));
			}

			// The null check above is needed because Dictionary.TryGetValue throws on a null key.
			if (NameMap.TryGetValue(name, out var e))
			{
				return e;
			}

			return string.Empty;
		}

		/// <summary>
		/// The same XOR routine as in LinkConversion: a key from four seed characters and a mask of
		/// (key + 7*i) % 255.
		/// </summary>
		private static string Decode(string value, string seed)
		{
		    var key = (char)(seed[0] + seed[1] + seed[2] +
					 seed[3]);

			var inputChars = value.ToCharArray();

			for (var i = 0; i < inputChars.Length; i++)
			{
				inputChars[i] = (char)(inputChars[i] ^ ((key + (i * 7)) % 255));
			}

			return new string(inputChars);
		}
	}
}
