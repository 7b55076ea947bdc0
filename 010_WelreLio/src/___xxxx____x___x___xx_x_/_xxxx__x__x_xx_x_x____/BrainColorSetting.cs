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

		[JsonIgnore]
		public _x___x__xx_x__x__xx_x__? BrainColor
		{
			get
			{
				if (!BrainColorValue.HasValue)
				{
					return null;
				}
				return _x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(BrainColorValue.Value);
			}
			set
			{
				if (value.HasValue)
				{
					BrainColorValue = (int?)value.Value.___xxxx__x_x_xxxx_xx__();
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
