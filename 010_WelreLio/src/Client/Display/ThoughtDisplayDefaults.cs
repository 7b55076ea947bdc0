/*
 * Shared static defaults for displaying thoughts: image and icon sizes, two label placements,
 * spacing, two mode enums and a prebuilt icon settings object. DefaultIconSettings takes its Size
 * from DefaultIconSize, which is declared earlier in this part, so it is already set when the
 * settings object is built.
 */
using CoreFx.System.Drawing;

namespace WelreLio.Client.Display
{
    public partial class ThoughtDisplayDefaults
    {
        /// <summary>
        /// Passes the text and key straight to EncodedStringTable.Decode.
        /// </summary>
        private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        public static readonly SizeF DefaultImageSize = new SizeF(100, 100);
        public static readonly SizeF DefaultIconSize = new SizeF(32, 32);
        /// <summary>
        /// Holds the same 32 as each side of DefaultIconSize, but as a single length.
        /// </summary>
        public static readonly float DefaultIconLength = 32;
        public static readonly global::WelreLio.Visuals.LabelPlacement DefaultLabelPlacement = global::WelreLio.Visuals.LabelPlacement.Bottom;
        public static readonly global::WelreLio.Visuals.LabelPlacement AlternateLabelPlacement = global::WelreLio.Visuals.LabelPlacement.Right;
        public static readonly float DefaultSpacing = 3;

        public enum DisplayMode
        {
            Hidden,
            Normal,
            Expanded
        }

        public enum SizeMode
        {
            Auto,
            Fixed,
            Custom
        }

        private static global::WelreLio.Services.ThoughtProvider provider = null;
        /// <summary>
        /// Decoded once, when the type's static fields are initialized.
        /// </summary>
        private static readonly string defaultText = DecodeString("bu", "áðø\u0082\u0013K{");
        public static readonly global::WelreLio.Visuals.Icons.IconSettings DefaultIconSettings = new global::WelreLio.Visuals.Icons.IconSettings
            ()
            {
                Source = global::WelreLio.Imaging.IconSources.Default,
                Kind = global::WelreLio.Visuals.Icons.IconKind.Builtin,
                ImageId = global::System.Guid.Empty,
                Size = DefaultIconSize,
            };
    }
}
