/*
 * Holds a per-brain color choice for JSON, where only BrainId and the packed integer
 * BrainColorValue are written, under the keys BrainId and BrainColor.
 */
using System;
using Newtonsoft.Json;
using WelreLio.___x_x____xxx_x_____xx__;

namespace WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____
{
	public class BrainColorSetting
	{
		[JsonProperty("BrainId")]
		public Guid BrainId { get; set; }

		[JsonProperty("BrainColor")]
		public int? BrainColorValue { get; set; }

		/// <summary>
		/// Converts on every access: null stays null both ways, otherwise ToArgb packs and FromArgb
		/// unpacks the int.
		/// </summary>
		[JsonIgnore]
		public WelreLio.Graphics.ArgbColor? BrainColor
		{
			get
			{
				if (!BrainColorValue.HasValue)
				{
					return null;
				}
				return WelreLio.Graphics.ArgbColor.FromArgb(BrainColorValue.Value);
			}
			set
			{
				if (value.HasValue)
				{
					BrainColorValue = (int?)value.Value.ToArgb();
				}
				else
				{
					BrainColorValue = null;
				}
			}
		}

		public BrainColorSetting(Guid brainId)
		{
			BrainId = brainId;
		}
	}
}
