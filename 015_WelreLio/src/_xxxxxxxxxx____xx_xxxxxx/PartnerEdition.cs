/*
 * Holds one edition identifier and a set of static layout, color and font values that switch on
 * whether ActiveEdition equals it, returning fixed defaults otherwise. ApplyForModel sets
 * CurrentEdition, plus a flag in another class, when the model name is in a fixed list. Every
 * switching property reads ActiveEdition, which comes from another static member rather than from
 * CurrentEdition.
 */
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class PartnerEdition
	{
		public const string PartnerEditionId = "ACR-2020-1";

		/// <summary>
		/// Holds the same six values as the model constants below; ApplyForModel matches against
		/// this array only.
		/// </summary>
		private static readonly string[] SupportedModels = new string[6] { "GA401IVC", "GZ301VVC", "GZ301VUC", "GZ301VFC", "GZ301VJC", "GZ301VIC" };

		private const string ModelGa401Ivc = "GA401IVC";

		private const string ModelGz301Vvc = "GZ301VVC";

		private const string ModelGz301Vuc = "GZ301VUC";

		private const string ModelGz301Vfc = "GZ301VFC";

		private const string ModelGz301Vjc = "GZ301VJC";

		private const string ModelGz301Vic = "GZ301VIC";

		public static string CurrentEdition
		{
			get;
			set;
		}

		/// <summary>
		/// Same XOR transform as the other DecodeString copies: the sum of four key characters plus
		/// 7 per index, modulo 255.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i = checked(i + 1))
			{
				array[i] = (char)((int)array[i] ^ (checked((int)num + i * 7) % 255));
			}
			return new string(array);
		}

		public static string ActiveEdition => __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xxxxx_xxxxx__x_x___;

		/// <summary>
		/// Inserts a separator and the edition before the last dot, or appends them when there is
		/// no dot. For edition E, "a.b.txt" becomes "a.b" + separator + E + ".txt". A null or empty
		/// edition returns fileName as given.
		/// </summary>
		public static string AppendEditionToFileName(string fileName)
		{
			if (string.IsNullOrEmpty(ActiveEdition))
			{
				return fileName;
			}
			int num = fileName.LastIndexOf('.');
			if (num == -1)
			{
				return fileName + DecodeString("q", "¹°»»") + ActiveEdition;
			}
			string value = fileName.Substring(0, num);
			string value2 = fileName.Substring(num);
			return value + DecodeString("è", "öWF2©<\u0098ê!") + ActiveEdition + value2;
		}

		public static int TopMargin
		{
			get
			{
				// String == is an ordinal, case-sensitive match, so a null or differently cased
				// edition gets the default value.
				if (!(ActiveEdition == "ACR-2020-1"))
				{
					return 132;
				}
				return 23;
			}
		}

		public static int TitleBarHeight
		{
			get
			{
				if (!(ActiveEdition == "ACR-2020-1"))
				{
					// Outside the edition the title bar height equals TopMargin, which is 132.
					return TopMargin;
				}
				return 30;
			}
		}

		public static int SidebarWidth
		{
			get
			{
				if (!(ActiveEdition == "ACR-2020-1"))
				{
					return 125;
				}
				return 220;
			}
		}

		public static int PanelWidth
		{
			get
			{
				if (!(ActiveEdition == "ACR-2020-1"))
				{
					return 165;
				}
				return 670;
			}
		}

		public static Color AccentColor
		{
			get
			{
				if (!(ActiveEdition == "ACR-2020-1"))
				{
					// Components are fractions from 0 to 1 with alpha last; inside the edition the
					// accent is white at 70% opacity.
					return new Color(0.12941176470588237, 0.5882352941176471, 0.9529411764705882, 1.0);
				}
				return new Color(1.0, 1.0, 1.0, 0.7);
			}
		}

		public static Color SecondaryTextColor
		{
			get
			{
				// The comparison result is discarded, so every edition gets white at 70% opacity.
				_ = ActiveEdition == "ACR-2020-1";
				return new Color(1.0, 1.0, 1.0, 0.7);
			}
		}

		public static Color TextColor => Colors.White;

		public static string FontFamily
		{
			get
			{
				if (!(ActiveEdition == "ACR-2020-1"))
				{
					return DecodeString("m\u000C", "Óö´¢\u0085¨Ö×");
				}
				return DecodeString("\u00ADÌ", "|Ms\u009E");
			}
		}

		public static int HeaderFontSize
		{
			get
			{
				if (!(ActiveEdition == "ACR-2020-1"))
				{
					return 20;
				}
				return 24;
			}
		}

		public static int BodyFontSize
		{
			get
			{
				// The comparison is discarded here too, so the size is always 12.
				_ = ActiveEdition == "ACR-2020-1";
				return 12;
			}
		}

		public static bool UseCustomTitleBar
		{
			get
			{
				if (ActiveEdition == "ACR-2020-1")
				{
					return true;
				}
				return false;
			}
		}

		public static bool UseCompactLayout
		{
			get
			{
				if (ActiveEdition == "ACR-2020-1")
				{
					return true;
				}
				return false;
			}
		}

		public static int FixedWidth
		{
			get
			{
				// Returns -1 outside the edition; inside it the size is 368 by 698.
				if (!(ActiveEdition == "ACR-2020-1"))
				{
					return -1;
				}
				return 368;
			}
		}

		public static int FixedHeight
		{
			get
			{
				if (!(ActiveEdition == "ACR-2020-1"))
				{
					return -1;
				}
				return 698;
			}
		}

		public static void ApplyForModel(string modelName)
		{
			// Needs an exact, case-sensitive match; a null or unlisted model changes nothing, and
			// nothing here undoes an edition that was applied earlier.
			if (SupportedModels.Contains(modelName))
			{
				CurrentEdition = "ACR-2020-1";
				WelreLio._x_x___x_xx_xx_xx______x.___x___x_x__xxxxx_xxxx._x_xxx_xx___xx_x__xx_x = true;
			}
		}
	}
}
