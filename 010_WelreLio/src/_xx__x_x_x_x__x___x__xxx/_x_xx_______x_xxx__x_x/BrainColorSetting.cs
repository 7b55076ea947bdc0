/*
 * Holds an optional color for one brain in a JSON-serializable form. Only BrainId and the packed
 * integer ColorValue are written to JSON, while Color is an ignored view that converts that
 * integer to and from BrainColor through ARGB.
 */
namespace WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x
{
    using System;
    using JetBrains.Annotations;
    using Newtonsoft.Json;
    using WelreLio._xx__x_x_x_x__x___x__xxx;
    using WelreLio.____x___xx__xxxxx__xxxxx;
    using WelreLio._xxxxx_xx____x__xx_x_x_;
    using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_;

    using BrainId = System.Guid;

    public class BrainColorSetting
    {
        [NotNull]
        [JsonProperty("BrainId")]
        public BrainId BrainId { get; [UsedImplicitly] set; }

        [CanBeNull]
        [JsonProperty("BrainColor")]
        public int? ColorValue { get; [UsedImplicitly] set; }

        [CanBeNull]
        [JsonIgnore]
        public BrainColor? Color
        {
            // A null ColorValue yields null; otherwise the stored int is unpacked with
            // BrainColor.FromArgb. The setter writes back through ToArgb, and null clears
            // ColorValue, so both properties always describe the same value.
            get { return ColorValue.HasValue ? BrainColor.FromArgb(ColorValue.Value) : (BrainColor?)null; }
            [UsedImplicitly]
            set { ColorValue = value.HasValue ? (int?)value.Value.ToArgb() : null; }
        }

        public BrainColorSetting([NotNull] BrainId brainId)
        {
            BrainId = brainId;
        }
    }
}
