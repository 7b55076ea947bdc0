/*
 * Supplies static layout, colour and title values for the window. Each getter compares
 * CurrentModel, read live from AppInfo.Hardware.ModelName, with the CompactModel constant, and
 * picks one of two values. ApplyModel is separate: it sets ActiveProfile and the display's compact
 * flag when a model is in the compactModels list. The getters never read ActiveProfile, so calling
 * ApplyModel does not change what they return.
 */
using System;
using System.Linq;

namespace WelreLio.Desktop
{
	public class DeviceProfile
	{
		#region Constants
		/// <summary>
		/// Refers to const fields declared further down, which is valid because consts are
		/// compile-time values and not initialised in order.
		/// </summary>
		private static readonly string[] compactModels = new string[]{
			ModelGa401Ivc,
			ModelGz301Vvc,
			ModelGz301Vuc,
			ModelGz301Vfc,
			ModelGz301Vjc,
			ModelGz301Vic
			};
		#endregion
		#region Variables
		public static string ActiveProfile { get; set; }
		#region CompactModel
		/// <summary>
		/// The layout getters compare the hardware model with this value, and ApplyModel writes the
		/// same literal into ActiveProfile.
		/// </summary>
		public const string CompactModel = "ACR-2020-1";
		#endregion  // CompactModel
		#region ModelGa401Ivc
		private const string ModelGa401Ivc = "GA401IVC";
		#endregion  // ModelGa401Ivc
		#region ModelGz301Vvc
		private const string ModelGz301Vvc = "GZ301VVC";
		#endregion  // ModelGz301Vvc
		#region ModelGz301Vuc
		private const string ModelGz301Vuc = "GZ301VUC";
		#endregion  // ModelGz301Vuc
		#region ModelGz301Vfc
		private const string ModelGz301Vfc = "GZ301VFC";
		#endregion  // ModelGz301Vfc
		#region ModelGz301Vjc
		private const string ModelGz301Vjc = "GZ301VJC";
		#endregion  // ModelGz301Vjc
		#region ModelGz301Vic
		private const string ModelGz301Vic = "GZ301VIC";
		#endregion  // ModelGz301Vic
		/// <summary>
		/// Uses the same XOR scheme: a seed from the first four key characters, and a per-index
		/// offset of 7·i, taken mod 255.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			}
			return new string(chars);
		}
		public static string CurrentModel
		{
			get
			{
				return AppInfo.Hardware.ModelName;
			}
		}
		/// <summary>
		/// Inserts a decoded separator and the model name before the last extension. For example,
		/// "report.v2.txt" splits at the final dot into "report.v2" and ".txt". A name with no dot
		/// gets the suffix at the end, and a null or empty model returns fileName unchanged.
		/// </summary>
		public static string WithModelSuffix(string fileName)
		{
			if (string.IsNullOrEmpty(CurrentModel))
			{
				return fileName;
			}
			int dot = fileName.LastIndexOf('.');
			if (dot == -1)
			{
				return fileName + Unscramble("j", "[8û´\u0084") + CurrentModel;
			}
			string name = fileName.Substring(0, dot);
			string extension = fileName.Substring(dot);
			return name + Unscramble("\n", "") + CurrentModel + extension;
		}
		#region Layout
		public static int TopMargin
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return 23;
				}
				return 132;
			}
		}
		/// <summary>
		/// On non-compact models this returns TopMargin, so both values stay at 132 together.
		/// </summary>
		public static int ToolbarOffset
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return 30;
				}
				return TopMargin;
			}
		}
		public static int SidePanelWidth
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return 220;
				}
				return 125;
			}
		}
		public static int ListWidth
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return 670;
				}
				return 165;
			}
		}
		public static Xwt.Drawing.Color AccentColor
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return new Xwt.Drawing.Color(1, 1, 1, 0.7);
				}
				return new Xwt.Drawing.Color(33.0 / 255.0, 150.0 / 255.0, 243.0 / 255.0, 1);
			}
		}
		public static Xwt.Drawing.Color OverlayColor
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return new Xwt.Drawing.Color(1, 1, 1, 0.7);
				}
				return new Xwt.Drawing.Color(1, 1, 1, 0.7);
			}
		}
		public static Xwt.Drawing.Color ForegroundColor
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return Xwt.Drawing.Colors.White;
				}
				return Xwt.Drawing.Colors.White;
			}
		}
		public static string Title
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return Unscramble("_\u001E", "");
				}
				return Unscramble("þ¡", "ú\u000E£ÛG\u008E×B¦");
			}
		}
		public static int TitleFontSize
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return 24;
				}
				return 20;
			}
		}
		public static int BodyFontSize
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return 12;
				}
				return 12;
			}
		}
		public static bool IsCompact
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return true;
				}
				return false;
			}
		}
		public static bool UseTouchLayout
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// The compact model gets 768 − 400 = 368, and every other model gets −1.
		/// </summary>
		public static int FixedHeight
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return 768 - 400;
				}
				return -1;
			}
		}
		/// <summary>
		/// The compact model gets 1398 − 700 = 698, and every other model gets −1.
		/// </summary>
		public static int FixedWidth
		{
			get
			{
				if (CurrentModel == CompactModel)
				{
					return 1398 - 700;
				}
				return -1;
			}
		}

		#endregion  // Layout
		#endregion  // Variables

		/// <summary>
		/// Enumerable.Contains uses default string equality, which is ordinal and case-sensitive,
		/// and a null model simply does not match. When there is no match, neither ActiveProfile
		/// nor the compact flag is touched, so a previous setting stays.
		/// </summary>
		public static void ApplyModel(string model)
		{
			if (compactModels.Contains(model) == true)
			{
				ActiveProfile = "ACR-2020-1";
				WelreLio.Display.DisplaySettings.UseCompactMode = true;
			}
		}
	}
}
