/*
 * An immutable record that pairs an item index with its width, height and saved selection style;
 * all four fields are readonly and are set only by the constructor.
 */
using System;
using Ixlerio;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    public class ItemMetrics {
        public readonly int Index;
        public readonly float Width;
        public readonly float Height;
        public readonly Ixlerio.___xxx________xx_xxx___.SavedSelectionState Style;


        public ItemMetrics(int index, float width, float height, Ixlerio.___xxx________xx_xxx___.SavedSelectionState style) {
            Index = index;
            Width = width;
            Height = height;
            Style = style;
        }
    }
}
