/*
 * Keeps an expression's text color as a prefixed JSON string, and applies bookmark styling to
 * render items by content offset. The ScrollPoints constructor reads content blocks once: it pairs
 * opening and closing scroll-point blocks into offset ranges, with a whole-content range at the
 * bottom, and gives each bookmark block's attributes to the innermost range that holds it. ApplyTo
 * is then called per render item with the same baseOffset, and copies each matching range's color,
 * background, link and zoom onto the item. Expression items are decoded, recolored and re-encoded
 * through ExpressionData so the stored text color follows the item color.
 */
using System;

using SkiaSharp;
using Newtonsoft.Json;

using System.Collections.Generic;
using System.Globalization;
using Ixlerio.Layout;
using WelreLio.Preservation;

namespace Ixlerio.Rendering {

    /// <summary>
    /// Expression data with its text color, stored as a prefixed JSON string
    /// </summary>
    public class ExpressionData {
        #region Members
        [UmbraPreserveAttribute]
        public string Expression {
            get; set;
        }

        [JsonIgnore]
        public SKColor TextColor { get; set; }

        /// <summary>
        /// Carries the color under the JSON name "TextColor" as text via ColorHelper, because the
        /// SKColor property itself is excluded from JSON.
        /// </summary>
        [JsonProperty("TextColor")]
        public string TextColorText {
            get => ColorHelper.ToText(TextColor);
            set => TextColor = ColorHelper.FromText(value);
        }
        
        /// <summary>
        /// Prepends the expression prefix to the JSON so Deserialize can tell this kind of content
        /// apart from others.
        /// </summary>
        internal string Serialized =>
            EmbedPrefixes.Expression + JsonConvert.SerializeObject(this);

        /// <summary>
        /// Input without the expression prefix throws, and the exception message includes the
        /// rejected string.
        /// </summary>
        internal static ExpressionData Deserialize( string serialized) {
            if( !serialized.StartsWith(
                EmbedPrefixes.Expression ) ) {
                throw new Exception(Unscramble( "aA@\\(\"6y\t\n\u000F\u0012\u0019£ëõüíÃÞÇ\u009B",
                            "" ) + serialized);
            }
            // Only the part after the prefix is handed to Json.NET.
            return JsonConvert.DeserializeObject<ExpressionData>(
                serialized.Substring(
                    EmbedPrefixes.Expression.Length ));
        }

        /// <summary>
        /// Builds a seed from the sum of the key's first four characters, then XORs each character
        /// with a value that steps by 7 per position. Running it twice with the same key gives back
        /// the input.
        /// </summary>
        static string Unscramble( string text, string key ) {
            char seed = (char)( key[0] + key[1] +
                              key[2] + key[3] );
            char[] chars = text.ToCharArray();
            for( int i = 0; i < chars.Length; i++ ) {
                // Here % binds tighter than ^, so each character is XORed with (seed + i * 7) %
                // 255.
                chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
            }
            return new string( chars );
        }
        #endregion
    }

    /// <summary>
    /// Bookmark Object.
    /// </summary>
    public class Bookmark {
        public SKColor Color;

        public SKColor BackgroundColor;

        public string Link;
        /// <summary>
        /// Zoom is kept as text and parsed only when applied; see ApplyTo.
        /// </summary>
        public string Zoom;
    }
    #region Scroll points
    /// <summary>
    /// Scroll Points
    /// </summary>
    public class ScrollPoints {
        // 存储未排序的滚动点
        List<ScrollPoint> scrollPoints = new List<ScrollPoint>();

        /// <summary>
        /// Block offsets are stored relative to baseOffset, so ApplyTo must be given the same
        /// baseOffset.
        /// </summary>
        public ScrollPoints( List<ContentBlock> blocks, int baseOffset,
             int endOffset ) {
            // Parse out scroll point ranges

            // the top scroll point covers the whole content
            int scrollOpenCount = 0;
            // Spans 0 to endOffset as passed, without the baseOffset shift, and is the fallback
            // range for bookmarks outside every nested range.
            ScrollPoint topPoint = new ScrollPoint( 0, endOffset, 0 );
            scrollPoints.Add( topPoint );

            var scrollStack = new Stack<ScrollPoint>();
            foreach( var block in blocks ) {
                // scrollOpenCount is the depth of the new range, so the first range opened at the
                // top gets level 1. A range that never closes keeps End at -1 and matches no
                // non-negative offset.
                if( block.Kind == BlockKind.ScrollPoint && block.IsClosing ) {
                    // start scroll point range
                    scrollOpenCount++;
                    var newPoint = new ScrollPoint(
                        block.Offset - baseOffset, -1, scrollOpenCount );
                    scrollPoints.Add( newPoint );
                    scrollStack.Push( newPoint );
                }
                else if( block.Kind == BlockKind.ScrollPointEnd
                    && block.IsClosing ) {
                    // end scroll point range
                    scrollOpenCount--;
                    // Ends pair with the most recent unclosed start, so ranges nest like brackets.
                    // An end with no open start makes Stack.Pop throw InvalidOperationException.
                    var currentPoint = scrollStack.Pop();
                    currentPoint.End = block.Offset - baseOffset;
                }
            }

            // 为每个滚动点添加Bookmark
            foreach( var block in blocks ) {
                // Searches from the most recently added range backwards, so the innermost range
                // holding the offset gets the bookmark. Example: with ranges 0–100, 10–50 and
                // 20–30, a bookmark at 25 goes to 20–30, one at 40 to 10–50 and one at 60 to
                // 0–100. End is exclusive.
                if( block.Kind == BlockKind.Bookmark
                    && block.IsClosing ) {
                    // for closing blocks locate the range and assign the bookmark
                    for( int i = scrollPoints.Count - 1; i >= 0; i-- ) {
                        var range = scrollPoints[i];
                        if( range.Start <= block.Offset - baseOffset
                            && range.End > block.Offset - baseOffset ) {
                            BookmarkAttributes.Apply( range.Bookmark, block.Attributes );
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the drawing parameters of the scrolling point at offset
        /// </summary>
        internal void ApplyTo( RenderItem item, int baseOffset ) {
            // Pinned items, and children of a pinned parent with one particular tag name, keep
            // their own styling.
            if( item.IsPinned || 
                ( item.Parent != null 
                    && item.Parent.IsPinned 
                    && item.TagName == Unscramble( "J", "+ô\u00146:Åî11\u001E" ) )) {
                return;
            }

            // Every holding range is applied from outermost to innermost, so inner colors and
            // links overwrite outer ones.
            foreach( var range in scrollPoints ) {
                // 检查当前偏移量是否处于某个滚动点的范围内
                if( range.Start <= item.Origin.Offset - baseOffset 
                    && range.End > item.Origin.Offset - baseOffset) {
                    // 如果属性中有颜色设置，应用到当前表达式
                    var bookmark = range.Bookmark;
                    // SKColor.Empty means the bookmark set no color.
                    if( bookmark.Color != SKColor.Empty ) {
                        item.BaseColor = bookmark.Color;
                        // A highlight keeps its own alpha and takes only the bookmark's RGB.
                        if( item.IsHighlight ) {
                            item.Color
                                = bookmark.Color.WithAlpha( 
                                    item.Color.Alpha );
                        } else {
                            item.Color = bookmark.Color;
                        }
                    }
                    if( bookmark.BackgroundColor != SKColor.Empty ) {
                        item.BackgroundColor = bookmark.BackgroundColor;
                        item.BaseBackgroundColor = bookmark.BackgroundColor;
                    }
                    // The content is rebuilt only when the color really changed, which avoids
                    // re-creating content on every call.
                    if( item.IsExpression ) {
                        var expressionData = ExpressionData.Deserialize( 
                            item.Content.Source );
                        if( expressionData.TextColor 
                            != item.Color ) {
                            expressionData.TextColor = item.Color;
                            item.Content
                                = ContentModel.ContentFactory.Create(
                                    expressionData.Serialized, null );
                        }
                    }
                    // Highlights take only colors; links and zoom are not applied to them.
                    if( !item.IsHighlight ) {
                        if( bookmark.Link != null ) {
                            // A link with this one-character prefix is stored without it and
                            // marked internal.
                            if( bookmark.Link.StartsWith( Unscramble( "\u0002", "gµÏ?" ) ) ) {
                                item.LinkUrl = bookmark.Link.Substring(
                                    1 );
                                item.BaseLinkUrl = bookmark.Link.Substring(
                                    1 );
                                item.IsInternalLink = true;
                            } else {
                                item.LinkUrl = bookmark.Link;
                                item.BaseLinkUrl = bookmark.Link;
                            }
                        }

                        // if bookmark is or contains a scaling point, revise the scaling
                        if( bookmark.Zoom != null ) {
                            // The raw zoom text is always kept, even if neither suffix below
                            // parses.
                            item.ZoomText = bookmark.Zoom;

                            // 尝试从缩放字符串中解析百分比
                            if( bookmark.Zoom.EndsWith( Unscramble( "[(", "" ) ) 
                                && float.TryParse( bookmark.Zoom.Substring( 0, 
                                    bookmark.Zoom.Length - 2 ),
                                    NumberStyles.Any, CultureInfo.InvariantCulture, out float shrinkRatio ) ) {

                                // A value before the two-character suffix is used as a direct
                                // factor. Because Scale is multiplied, nested ranges with zoom
                                // multiply together, while BookmarkScale keeps only the last
                                // factor.
                                item.Scale *= shrinkRatio;

                                // 保存原始值
                                item.BookmarkScale = shrinkRatio;
                            }
                            // A value before the one-character suffix is read as a percentage. For
                            // example, 150 multiplies Scale by 1.5.
                            if( bookmark.Zoom.EndsWith( Unscramble( "\u009D", "" ) ) 
                                && float.TryParse( bookmark.Zoom.Substring( 0, 
                                    bookmark.Zoom.Length - 1 ),
                                    NumberStyles.Any, CultureInfo.InvariantCulture, out float zoomRatio ) ) {

                                item.Scale *= zoomRatio/100;

                                // 保存原始值
                                item.BookmarkScale = zoomRatio/100;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Same scheme as ExpressionData.Unscramble: the seed is the sum of the key's first four
        /// characters, and each character is XORed with (seed + i * 7) % 255.
        /// </summary>
        static string Unscramble( string text, string key ) {
            char seed = (char)( key[0] + key[1] +
                              key[2] + key[3] );
            char[] chars = text.ToCharArray();
            for( int i = 0; i < chars.Length; i++ ) {
                chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
            }
            return new string( chars );
        }

        #region 结构体 ScrollPoint
        /// <summary>
        /// Scroll point data structure - Using the Bookmark object to hold all data
        /// </summary>
        private class ScrollPoint {
            public int Start; // Start offset of the scroll point
            public int End; // End offset of the scroll point
            /// <summary>
            /// 0 for the whole-content range; nested ranges count up from 1.
            /// </summary>
            public int Level; // Nesting level
            public Bookmark Bookmark; // Using the Bookmark object to hold all data

            /// <summary>
            /// Each range gets its own empty Bookmark, which the constructor fills from bookmark
            /// blocks and ApplyTo reads.
            /// </summary>
            public ScrollPoint( int start, int end,
                 int level ) {
                Start = start;
                End = end;
                Level = level;
                Bookmark = new Bookmark();
            }
        }
        #endregion
    }
}
