using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;

// ReSharper disable InconsistentNaming

namespace Ixlerio.__xxx__x_x___xxx___x__x_
{
    // 定义节点数据的类型，以适应抽象
    // ReSharper disable once InheritdocConsiderUsage
    /// <summary>
    /// 原子_单节点数据
    /// </summary>
    public class AtomNodeData
    {
        /// <summary>
        /// 索引值，整体子面板中唯一
        /// </summary>
        public readonly _x__x_xxx_x_x_x_xxxxxx Index;
        /// <summary>
        /// Second index of the same type as Index, set once at construction; the node carries it
        /// but this class never checks it against Index.
        /// </summary>
        public readonly _x__x_xxx_x_x_x_xxxxxx LinkedIndex;
        /// <summary>
        /// menus datas interface => object
        /// </summary>
        public readonly object Data;
        public readonly string Name;

        /// <summary>
        /// Arguments are stored as given, with no null or range checks, so null name or data pass
        /// through unchanged.
        /// </summary>
        public AtomNodeData(_x__x_xxx_x_x_x_xxxxxx index, _x__x_xxx_x_x_x_xxxxxx linkedIndex, string name, object data)
        {
            Index = index;
            LinkedIndex = linkedIndex;
            Name = name;
            Data = data;
        }

    }
}
