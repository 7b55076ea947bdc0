/*
 * Describes one unit of a parsed markdown line: either a character or, when Character is null, a
 * piece with no text character, together with every inline style it carries, such as bold, links,
 * attachments, emoji, fonts and colors. ResetState clears the style fields, CopyState copies them
 * from another piece and IsSameStateAs compares them, so all three must cover the same set of
 * fields. Several flags are derived from whether a nullable field is set rather than being stored.
 * Colors are kept as separate channels in private fields and exposed as SKColor values.
 */
using SkiaSharp;
using System;
using Ixlerio.IxlerioMarkdown.Parsing.Methods;
using Newtonsoft.Json;
namespace Ixlerio.IxlerioMarkdown.Parsing.Objects {
    [Serializable]
    public class RenderablePiece {
        [JsonProperty(PropertyName = "Character")]
        internal readonly char? Character;
        [JsonProperty(PropertyName = "IsBold")]
        public bool IsBold;
        [JsonProperty(PropertyName = "IsItalic")]
        public bool IsItalic;
        [JsonProperty(PropertyName = "IsMathSource")]
        public bool IsMathSource;
        [JsonProperty(PropertyName = "IsUnderline")]
        public bool IsUnderline;
        [JsonProperty(PropertyName = "IsStrikeThrough")]
        public bool IsStrikeThrough;
        [JsonProperty(PropertyName = "IsSuperscript")]
        public bool IsSuperscript;
        [JsonProperty(PropertyName = "IsSubscript")]
        public bool IsSubscript;
        [JsonProperty(PropertyName = "IsBrTag")]
        internal bool IsBrTag;
        [JsonProperty(PropertyName = "IsNewlineTag")]
        internal bool IsNewlineTag;
        [JsonProperty(PropertyName = "IsHorizontalRule")]
        internal bool IsHorizontalRule;
        [JsonProperty(PropertyName = "IsPageBreak")]
        internal bool IsPageBreak;
        [JsonProperty(PropertyName = "IsCodeRegionBorder")]
        internal bool IsCodeRegionBorder;
        [JsonProperty(PropertyName = "IsEscapedChar")]
        internal bool IsEscapedChar;
        /// <summary>
        /// Inline code is inferred from any non-null InlineCodeTag, so setting the tag back to null
        /// is what ends code formatting.
        /// </summary>
        public bool IsCodeBlock {
            get { return InlineCodeTag != null; }
        }
        [JsonProperty(PropertyName = "InlineCodeTag")]
        internal string InlineCodeTag;
        internal bool IsAttachment {
            get { return ImageInfo != null; }
        }
        /// <summary>
        /// Requires an attachment whose LinkAddress begins with KMarkdownStyle.B64_PREFIX. An
        /// attachment without that prefix still counts as IsAttachment.
        /// </summary>
        internal bool IsBase64Image {
            get { return ImageInfo != null && ImageInfo.Value.LinkAddress.StartsWith(KMarkdownStyle.B64_PREFIX); }
        }
        [JsonProperty(PropertyName = "CustomFontFamily")]
        internal string CustomFontFamily;
        [JsonProperty(PropertyName = "CustomFontSize")]
        internal string CustomFontSize;
        [JsonProperty(PropertyName = "LinkAddress")]
        public string LinkAddress;
        internal bool IsLink {
            get { return LinkAddress != null; }
        }
        [JsonProperty(PropertyName = "ImageInfo")]
        public AttachmentPiece? ImageInfo;
        [JsonProperty(PropertyName = "EmojiText")]
        internal string EmojiText;
        internal bool IsEmoji {
            get { return EmojiText != null; }
        }
        [JsonProperty(PropertyName = "ObjectCursorType")]
        internal ObjectCursorType ObjectCursorType;
        internal bool IsObject {
            get { return ObjectCursorType != ObjectCursorType.None; }
        }
        /// <summary>
        /// Holds the text color as separate channels under a fixed JSON name. TextColor converts to
        /// and from SKColor.
        /// </summary>
        [JsonProperty(PropertyName = "customTextColor")]
        private CustomColor customTextColor;
        public SKColor TextColor {
            // Builds a new SKColor from the stored channels on every read, so changing the
            // returned value does not alter the piece.
            get { return new SKColor(customTextColor.Red, customTextColor.Green, customTextColor.Blue, customTextColor.Alpha); }
            internal set {
                customTextColor.Red = value.Red;
                customTextColor.Green = value.Green;
                customTextColor.Blue = value.Blue;
                customTextColor.Alpha = value.Alpha;
            }
        }
        [JsonProperty(PropertyName = "customTextBackgroundColor")]
        private CustomColor customTextBackgroundColor;
        public SKColor TextBackgroundColor {
            get { return new SKColor(customTextBackgroundColor.Red, customTextBackgroundColor.Green, customTextBackgroundColor.Blue, customTextBackgroundColor.Alpha); }
            internal set {
                customTextBackgroundColor.Red = value.Red;
                customTextBackgroundColor.Green = value.Green;
                customTextBackgroundColor.Blue = value.Blue;
                customTextBackgroundColor.Alpha = value.Alpha;
            }
        }
        private RenderablePiece() {
            /* Nothing. */
        }
        /// <summary>
        /// Clears every flag before looking at the character. ResetState leaves Character,
        /// ObjectCursorType, IsBrTag, IsNewlineTag and IsEscapedChar alone, so the constructor sets
        /// those itself. Afterwards, a non-null character accepted by
        /// IsValidReplacableFontCharacter is marked IsEscapedChar. Passing _dontInitiliazeText as
        /// true skips that check and leaves IsEscapedChar false.
        /// </summary>
        internal RenderablePiece(char? _piece, bool _dontInitiliazeText = false) {
            Character = _piece;
            ObjectCursorType = ObjectCursorType.None;
            IsBrTag = false;
            IsNewlineTag = false;
            IsEscapedChar = false;
            ResetState();
            if(Character != null && !_dontInitiliazeText) {
                if(Character.Value.IsValidReplacableFontCharacter()) {
                    IsEscapedChar = true;
                }
            }
        }
        /// <summary>
        /// Restores the default style: every flag false, every tag, link, attachment, emoji and
        /// font field null, and both colors SKColor.Empty.
        /// </summary>
        internal void ResetState() {
            IsBold = false;
            IsItalic = false;
            IsMathSource = false;
            IsUnderline = false;
            IsStrikeThrough = false;
            InlineCodeTag = null;
            IsSuperscript = false;
            IsSubscript = false;
            IsHorizontalRule = false;
            IsPageBreak = false;
            IsCodeRegionBorder = false;
            LinkAddress = null; 
            ImageInfo = null;
            EmojiText = null;
            CustomFontFamily = null;
            CustomFontSize = null;
            TextColor = SKColor.Empty;
            TextBackgroundColor = SKColor.Empty;
        }
        /// <summary>
        /// Copies the same style fields that ResetState clears, but not Character, ObjectCursorType
        /// or the br, newline and escape flags. A piece therefore keeps its own content and kind
        /// while taking another piece's style.
        /// </summary>
        internal void CopyState(RenderablePiece _other) {
            IsBold = _other.IsBold;
            IsItalic = _other.IsItalic;
            IsMathSource = _other.IsMathSource;
            IsUnderline = _other.IsUnderline;
            IsStrikeThrough = _other.IsStrikeThrough;
            InlineCodeTag = _other.InlineCodeTag;
            IsSuperscript = _other.IsSuperscript;
            IsSubscript = _other.IsSubscript;
            IsHorizontalRule = _other.IsHorizontalRule;
            IsPageBreak = _other.IsPageBreak;
            IsCodeRegionBorder = _other.IsCodeRegionBorder;
            LinkAddress = _other.LinkAddress;
            ImageInfo = _other.ImageInfo;
            EmojiText = _other.EmojiText;
            CustomFontFamily = _other.CustomFontFamily;
            CustomFontSize = _other.CustomFontSize;
            TextColor = _other.TextColor;
            TextBackgroundColor = _other.TextBackgroundColor;
        }
        /// <summary>
        /// Link, attachment and emoji are compared by presence only, so two pieces linking to
        /// different addresses with otherwise equal styles count as the same state. Every other
        /// style field is compared by value.
        /// </summary>
        internal bool IsSameStateAs(RenderablePiece _other) {
            return IsBold == _other.IsBold &&
                IsItalic == _other.IsItalic && 
                IsMathSource == _other.IsMathSource && 
                IsUnderline == _other.IsUnderline &&
                IsStrikeThrough == _other.IsStrikeThrough && 
                InlineCodeTag == _other.InlineCodeTag &&
                IsSuperscript == _other.IsSuperscript &&
                IsSubscript == _other.IsSubscript && 
                IsHorizontalRule == _other.IsHorizontalRule &&
                IsPageBreak == _other.IsPageBreak &&
                IsCodeRegionBorder == _other.IsCodeRegionBorder && 
                IsLink == _other.IsLink && 
                IsAttachment == _other.IsAttachment &&
                IsEmoji == _other.IsEmoji && 
                CustomFontFamily == _other.CustomFontFamily &&
                CustomFontSize == _other.CustomFontSize && 
                TextColor == _other.TextColor &&
                TextBackgroundColor == _other.TextBackgroundColor;
        }
}
}
