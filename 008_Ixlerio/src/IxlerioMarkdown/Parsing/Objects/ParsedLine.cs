/*
 * Holds the result of parsing one markdown line. LineMetaInfo carries the line-level formatting,
 * and ParsedLine owns an ordered list of RenderablePiece items plus the line's logical number.
 * Callers append, insert or remove pieces through ParsedLine, ask whether the line holds embedded
 * objects, and flatten it back to a string with GetRenderedText.
 */
using System;
using Ixlerio.IxlerioMarkdown.Parsing.Methods;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Newtonsoft.Json;
using HtmlAgilityPack;
using System.Runtime.CompilerServices;
namespace Ixlerio.IxlerioMarkdown.Parsing.Objects {
    /// <summary>
    /// Metadata of a single line parsed from a markdown string.
    /// </summary>
    [Serializable]
    public class LineMetaInfo {
        [JsonProperty(PropertyName = "LineTabCount")]
        public int TabCount;
        [JsonProperty(PropertyName = "LineBlockQuoteLevel")]
        public int BlockQuoteLevel;
        [JsonProperty(PropertyName = "LineIsBulletedList")]
        public bool IsBulletedList;
        [JsonProperty(PropertyName = "LineIsCodeBlock")]
        public bool IsCodeBlock;
        [JsonProperty(PropertyName = "IsTableLine")]
        public bool IsTableLine;
        [JsonProperty(PropertyName = "NumberedListValue")]
        internal int NumberedListValue;
        /// <summary>
        /// The numbered-list state is stored as the item's number. Only values above zero count, so
        /// 0 means the line is not numbered.
        /// </summary>
        public bool IsNumberedList { get { return NumberedListValue > 0; } }
        [JsonProperty(PropertyName = "CheckboxType")]
        public CheckboxType CheckboxType;
        public bool IsCheckbox { get { return CheckboxType != CheckboxType.None; } }
        /// <summary>
        /// The JSON key for this field is LineHeading, not the field's own name, so renaming the
        /// key changes the serialized form.
        /// </summary>
        [JsonProperty(PropertyName = "LineHeading")]
        public LineMarkdownType LineMarkdownType = LineMarkdownType.Standard;
        [JsonProperty(PropertyName = "LineJustification")]
        public LineJustification LineJustification = LineJustification.Default;
        internal LineMetaInfo() {
            /* Nothing. */
        }
        /// <summary>
        /// Copies all nine format fields one by one. A field added to LineMetaInfo must also be
        /// added here, or copies will fall back to that field's default.
        /// </summary>
        internal LineMetaInfo(LineMetaInfo _initState) {
            this.LineMarkdownType = _initState.LineMarkdownType;
            this.LineJustification = _initState.LineJustification;
            this.CheckboxType = _initState.CheckboxType;
            this.BlockQuoteLevel = _initState.BlockQuoteLevel;
            this.TabCount = _initState.TabCount;
            this.NumberedListValue = _initState.NumberedListValue;
            this.IsBulletedList = _initState.IsBulletedList;
            this.IsCodeBlock = _initState.IsCodeBlock;
            this.IsTableLine = _initState.IsTableLine;
        }
    }
    /// <summary>
    /// Individual Line definition in a belonging KMarkdown string.
    /// </summary>
    [Serializable]
    public class ParsedLine {
        [JsonProperty(PropertyName = "FormattedObjects")]
        internal List<RenderablePiece> FormattedObjects;
        [JsonProperty(PropertyName = "LineFormat")]
        internal LineMetaInfo LineFormat;
        [JsonProperty(PropertyName = "LogicalLineNumber")]
        internal int LogicalLineNumber;
        /// <summary>
        /// True when any piece is an embedded object, meaning its ObjectCursorType is not None. A
        /// null list gives false.
        /// </summary>
        internal bool HasAnyObjects {
            get {
                if (FormattedObjects != null) { return FormattedObjects.Any(_x => _x.IsObject); }
                return false;
            }
        }
        /// <summary>
        /// True when no piece is a plain one. An empty or null list also gives true, so a line with
        /// no pieces counts as object-only.
        /// </summary>
        internal bool HasOnlyObjects {
            get {
                if(FormattedObjects != null) { return !FormattedObjects.Any(_x => !_x.IsObject); }
                return true;
            }
        }
        /// <summary>
        /// Leaves FormattedObjects null, which is why the two properties above check for null
        /// before using it.
        /// </summary>
        private ParsedLine() {
            /* Nothing. */
        }
        internal ParsedLine(LineMetaInfo _lineMetaData, int _logicalLineNumber) {
            LineFormat = _lineMetaData;
            LogicalLineNumber = _logicalLineNumber;
            FormattedObjects = new List<RenderablePiece>();
        }
        internal void AddRenderedText(RenderablePiece _textToAppend) {
            FormattedObjects.Add(_textToAppend);
        }
        internal void AddRenderedText(List<RenderablePiece> _textToAppend) {
            FormattedObjects.AddRange(_textToAppend);
        }
        /// <summary>
        /// Follows List.RemoveRange rules, so an index or count outside the list throws instead of
        /// being clamped.
        /// </summary>
        internal void RemoveRenderedText(int _index, int _count) {
            FormattedObjects.RemoveRange(_index, _count);
        }
        internal void InsertRenderedText(int _index, List<RenderablePiece> _textToInsert) {
            FormattedObjects.InsertRange(_index, _textToInsert);
        }
        internal string GetRenderedText(bool _forParsing, bool _rawObjectMarkdown) {
            StringBuilder _sb = new StringBuilder();
            foreach(RenderablePiece _p in FormattedObjects) {
                if (_p.Character != null) {
                    if (_rawObjectMarkdown) {
                        if (_p.IsMathSource || _p.IsCodeBlock) { 
                            _sb.Append(KMarkdownStyle.SPECIAL_ESCAPE_CHAR);
                            continue;
                        }
                    }
                    _sb.Append(_p.Character);
                }
                else {
                    if(_forParsing) {
                        _sb.Append('\uF409');
                    }
                }
            }
            return _sb.ToString();
        }
    }
}
