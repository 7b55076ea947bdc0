/*
 * Describes one node as fields fixed by the constructor: row index, level, untyped payload, name
 * and child entries pairing an int with another value.
 */
using System;
using System.Collections.Generic;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;

namespace Ixlerio.__xxx__x_x___xxx___x__x_
{

    /// <summary>
    /// 复合、原子数据的表述
    /// </summary>
    public class CompositeNodeData
    {
        /// <summary>
        /// 节点索引：对应_MU_RowData
        /// </summary>
        public readonly int NodeIndex;

        /// <summary>
        /// 节点层级：（被父元素依赖指向才得加上此项）
        /// </summary>
        public readonly int Level;

        /// <summary>
        /// menus datas interface => object
        /// </summary>
        public readonly object Data;
        public readonly string Name;
        public readonly List<Tuple<int, __xx___x_xxxx_xx__x__x>> Children;

        public CompositeNodeData(int nodeIndex,
            int level, 
            object data, 
            string name,
            List<Tuple<int, __xx___x_xxxx_xx__x__x>> children) //节点子层级数组
        {
            NodeIndex = nodeIndex;
            Level = level;
            Data = data;
            Name = name;
            // The caller's list is kept by reference, so later changes to it show here; readonly
            // fixes only the field.
            Children = children;
        }
    }
}
