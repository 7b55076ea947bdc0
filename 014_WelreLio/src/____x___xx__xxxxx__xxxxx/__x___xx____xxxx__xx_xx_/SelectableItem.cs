/*
 * Wraps models for selection lists with a selected flag, a size and a display order, and records
 * buffered items with their size, source size and bit depth; the buffer entry's byte count is
 * computed once in the constructor from the size and bit depth.
 */
using System;
using CoreFx.System.Drawing;

namespace WelreLio.____x___xx__xxxxx__xxxxx.__x___xx____xxxx__xx_xx_
{
    public class SelectableItem<T>
    {
        /// <summary>
        /// 模型
        /// </summary>
        public T Model { get; set; }

        public bool IsSelected { get; set; }

        public _x_x__xxxxxxxxxx_xxxx Size { get; set; }

        public int DisplayOrder { get; set; }
    }

    public class BufferEntry<T>
    {
        public T Item { get; private set; }

        public _x_x__xxxxxxxxxx_xxxx Size { get; private set; }

        public _x_x__xxxxxxxxxx_xxxx SourceSize { get; private set; }

        public int BitsPerPixel { get; private set; }

        public int ByteCount { get; private set; }

        /// <summary>
        /// The only member with a public setter, so callers can update it after construction; it
        /// stays null until someone sets it.
        /// </summary>
        public DateTime? LastAccessed { get; set; }

        public BufferEntry(
            T item,
            _x_x__xxxxxxxxxx_xxxx size,
            _x_x__xxxxxxxxxx_xxxx sourceSize,
            int bitsPerPixel)
        {
            this.Item = item;
            this.Size = size;
            this.SourceSize = sourceSize;
            this.BitsPerPixel = bitsPerPixel;
            // The integer division bitsPerPixel / 8 runs first: 32 bits gives 4 bytes per pixel,
            // 12 bits gives 1, and anything below 8 gives 0. That factor is multiplied by the two
            // size components and cast to int.
            this.ByteCount = (int)(bitsPerPixel / 8 * size._xxx_x__xx___xxx__x * size._x___xx_xx_x_xx_xxxxxxxx);
        }
    }
}
