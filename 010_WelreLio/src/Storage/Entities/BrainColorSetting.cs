/*
 * Holds one brain's color choice for JSON. The color is saved only as a nullable ARGB integer
 * under the name BrainColor, and Color converts to and from it on each access.
 */
using Newtonsoft.Json;
using System;
using WelreLio.Graphics;

namespace WelreLio.Storage.Entities
{
	public class BrainColorSetting
	{
		[Newtonsoft.Json.JsonProperty("BrainId")]
		public System.Guid BrainId { get; set; }
		[Newtonsoft.Json.JsonProperty("BrainColor")]
		public int? ColorValue { get; set; }
		[Newtonsoft.Json.JsonIgnore]
		public BrainColor? Color
		{
			get
			{
				if (ColorValue != null)
					return BrainColor.FromArgb(ColorValue.Value);
				return null;
			}
			set
			{
				if (value != null)
					ColorValue = value.Value.ToArgb();
				else
					ColorValue = null;
            }
		}

        public BrainColorSetting(System.Guid brainId)
		{
			BrainId = brainId;
		}
	}
}
