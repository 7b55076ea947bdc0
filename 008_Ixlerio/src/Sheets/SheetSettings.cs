/*
 * Keeps the layout, sizing, timing and style values for sheets in one static class, together with
 * a reversible character-masking routine that produces two of its string values. The class holds
 * three kinds of member: a const, static readonly fields fixed once at type initialization, and
 * public static floats that any code can reassign. Reassigning one of those floats changes the
 * value for every reader in the process.
 */
namespace Ixlerio.Sheets
{
    using global::System;
    using System.Net.Http;
    using System.Web;
    using Newtonsoft.Json;

    using SkiaSharp;
    using SkiaSharp.Extended.Svg;



    using DiffPlex;
    using DiffPlex.Chunkers;
    using DiffPlex.DiffBuilder;
    using DiffPlex.DiffBuilder.Model;
    public static class SheetSettings
    {
        /// <summary>
        /// As a const, this value is copied into calling code when that code is compiled. The
        /// static readonly fields below are instead read at run time.
        /// </summary>
        public const float BaseSize = 6f;
        /// <summary>
        /// Masks each character with a value that depends on its position, so running the result
        /// through again with the same key gives back the input. Only the first four key characters
        /// matter, and a key shorter than four characters throws IndexOutOfRangeException.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            // The sum is cast to char, so it wraps at 65536. For example, the key characters
            // 'a','b','c','d' give 97+98+99+100 = 394.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // The mask is (seed + 7i) mod 255, so it always falls in 0–254 and repeats every
                // 255 positions. With seed 394, position 0 XORs with 139 and position 1 with 146;
                // XOR with the same mask restores the original character.
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
        /// <summary>
        /// Margins, padding and widths are whole-number ints, while the scale and ratio values
        /// further down are floats.
        /// </summary>
        public static readonly int MarginLeft = 40;
        public static readonly int MarginRight = 40;
        public static readonly int MarginTop = 30;
        public static readonly int MarginBottom = 30;
        public static readonly int Padding = 15;
        public static readonly int MinimumWidth = 400;
        public static readonly int DefaultWidth = 800;
        public static readonly int MinimumHeight = 300;
        public static readonly int SidePanelWidth = 200;
        public static readonly float ShrinkFactor = 0.8f;
        public static readonly float GrowFactor = 2f;
        public static readonly float MinimumScale = 0.1f;
        public static readonly float DefaultScale = 1f;
        public static readonly float HalfScale = 0.5f;
        public static readonly float EmphasisScale = 1.5f;
        public static readonly float SubscriptScale = 0.5f;
        public static readonly float LineWidth = 2f;
        public static readonly float NegativeOffset = -1f;
        public static readonly float IndentSize = 40f;
        public static readonly float SuperscriptOffset = 0.35f;
        public static readonly float SubscriptOffset = 0.35f;
        public static readonly float LineGapRatio = 0.025f;
        public static readonly float HorizontalCenter = 0.5f;
        public static readonly float VerticalCenter = 0.5f;
        public static readonly float BaselineRatio = 0.725f;
        public static readonly float AscentRatio = 0.85f;
        public static readonly int GridSize = 25;
        public static readonly int ShortDelayMs = 500;
        public static readonly int LongDelayMs = 1000;
        public static readonly int AnimationMs = 500;
        /// <summary>
        /// Unlike the readonly fields around them, these floats have no readonly modifier. Any
        /// assignment to one is seen by all later readers, and nothing here limits the values they
        /// can take.
        /// </summary>
        public static float HeaderRatio = 0.15f;
        public static float SmallGap = 0.05f;
        public static float RaiseOffset = -0.35f;
        public static float TinyGap = 0.05f;
        public static float QuarterRatio = 0.25f;
        public static float TenthRatio = 0.1f;
        public static float ItemGap = 0.05f;
        public static float LabelRatio = 0.4f;
        public static float BorderRatio = 0.05f;
        public static float CenterRatio = 0.5f;
        public static float CornerRadius = 8f;
        public static float StrokeHalf = 0.5f;
        public static float SmallRadius = 4f;
        public static float IconPadding = 8f;
        public static float ButtonPadding = 8f;
        public static float LargePadding = 12f;
        public static float TextPadding = 8f;
        public static float RowHeight = 22f;
        public static float CaptionSize = 12f;
        public static readonly float ArrowLength = 7.5f;
        public static readonly float ArrowWidth = 5f;
        public static readonly float MaximumAngle = 30f;
        public static float LowerOffset = -0.2f;
        public static float ShadowRatio = 0.12f;
        public static readonly int HoverDelayMs = 250;
        public static readonly int ClickDelayMs = 250;
        public static readonly int PollIntervalMs = 50;
        public static readonly int FadeMs = 300;
        public static readonly int TimeoutMs = 10000;
        public static readonly int RetryDelayMs = 500;
        public static readonly int TooltipDelayMs = 1250;
        public static readonly int FrameIntervalMs = 66;
        public static readonly int MinimumItemSize = 30;
        public static readonly int ItemSize = 70;
        public static readonly int ThumbnailSize = 50;
        public static readonly int MaximumWidth = 1200;
        public static readonly int ListWidth = 250;
        public static readonly int ScrollStep = 30;
        public static readonly int ScrollMargin = 50;
        /// <summary>
        /// These three components are stored as int but each lies in the 0–255 range of a byte
        /// channel.
        /// </summary>
        public static readonly int AccentRed = 51;
        public static readonly int AccentGreen = 119;
        public static readonly int AccentBlue = 153;
        public static readonly int MaximumItems = 500;
        public static readonly int MinimumCount = 1;
        public static readonly int DefaultCount = 1;
        public static readonly int DialogWidth = 350;
        public static readonly int DialogHeight = 350;
        public static readonly int PreviewSize = 200;
        public static readonly int StepSize = 1;
        public static readonly int PageStep = 50;
        public static readonly int SaveDelayMs = 2500;
        public static readonly int RefreshIntervalMs = 1000;
        public static readonly int MaximumRetries = 5;
        public static readonly int HistoryLimit = 50;
        public static readonly float BorderWidth = 2f;
        public static readonly float BorderOpacity = 0.8f;
        /// <summary>
        /// Computed once by DecodeText when the class is first initialized. The key is longer than
        /// four characters, but only its first four affect the result.
        /// </summary>
        public static readonly string DefaultLabel = DecodeText("T[¢©", "òÍ\u001A\u0099E+§Ïí{=");
        public static readonly float FrameWidth = 2f;
        public static readonly float FrameOpacity = 0.9f;
        public static readonly float SelectionWidth = 2f;
        public static readonly float SelectionOpacity = 0.9f;
        public static readonly float HighlightWidth = 2f;
        public static readonly float GridLineWidth = 1f;
        public static readonly float GuideLineWidth = 0.5f;
        public static readonly float ConnectorWidth = 1f;
        public static readonly float OutlineWidth = 1f;
        public static readonly float FocusWidth = 2f;
        public static readonly float NoWidth = 0f;
        public static readonly int MessageDurationMs = 5000;
        public static readonly float FractionBarRatio = 0.09f;
        public static readonly float RadicalRatio = 0.18f;
        public static readonly float ScriptShift = -0.05f;
        public static readonly float ScriptRatio = 0.3f;
        public static readonly float OverlineRatio = 0.1f;
        /// <summary>
        /// Declared as byte, unlike the int components above, so this value cannot leave the 0–255
        /// range.
        /// </summary>
        public static readonly byte ShadowAlpha = 96;
        public static readonly float DimRatio = 0.25f;
        public static readonly float DropOffset = -0.35f;
        public static readonly float ShadowBlur = 4f;
        public static readonly float MaximumShadow = 40f;
        public static readonly int MinimumFontPixels = 8;
        public static readonly int DefaultFontPixels = 14;
        public static readonly float TrackRatio = 0.2f;
        public static readonly float LineSpacing = 1.25f;
        public static readonly float CompactSpacing = 0.7f;
        /// <summary>
        /// Decoded by the same routine with its own key, during the same type initialization as the
        /// other static fields.
        /// </summary>
        public static readonly string DefaultSeparator = DecodeText("", "Ë\u0015A%Á\u000F");
    }
}
