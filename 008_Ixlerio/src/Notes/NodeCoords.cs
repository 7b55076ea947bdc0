using System;
using NLog;
using Newtonsoft.Json;
using WelreLio;
using System.Xml.XPath;

namespace Ixlerio.Notes
{
    /// <summary>
    /// Node coordinates for notepad position and state
    /// </summary>
    public struct NodeCoords
    {
        /// <summary>
        /// X position
        /// </summary>
        public int x { get; private set; }

        /// <summary>
        /// Y position
        /// </summary>
        public int y { get; private set; }

        /// <summary>
        /// State value
        /// </summary>
        public int s { get; private set; }

        /// <summary>
        /// Creates a new NodeCoords instance
        /// </summary>
        /// <param name="x">X position</param>
        /// <param name="y">Y position</param>
        /// <param name="s">State value</param>
        public NodeCoords(int x, int y, int s)
        {
            this.x = x;
            this.y = y;
            this.s = s;
        }

        /// <summary>
        /// Compares two NodeCoords instances for equality
        /// </summary>
        /// <param name="c1">First NodeCoords instance</param>
        /// <param name="c2">Second NodeCoords instance</param>
        /// <returns>True if the coordinates are equal, false otherwise</returns>
        public static bool operator ==(NodeCoords c1, NodeCoords c2)
        {
            return c1.Equals(c2);
        }

        /// <summary>
        /// Compares two NodeCoords instances for inequality
        /// </summary>
        /// <param name="c1">First NodeCoords instance</param>
        /// <param name="c2">Second NodeCoords instance</param>
        /// <returns>True if the coordinates are not equal, false otherwise</returns>
        public static bool operator !=(NodeCoords c1, NodeCoords c2)
        {
            return !c1.Equals(c2);
        }

        /// <summary>
        /// Returns a string representation of the node coordinates
        /// </summary>
        /// <returns>String containing the x and y positions</returns>
        public override string ToString()
        {
            return Unscramble("³", "+Êz+p\u0014üÊú") + string.Format("{0}", x) + Unscramble("R¥", "") + string.Format("{0}", y) + Unscramble("Ï", "");
        }

        private static string Unscramble(string 密文, string 钥)
        {
            char 种子 = (char)(钥[0] + 钥[1] + 钥[2] + 钥[3]);
            char[] 字符 = 密文.ToCharArray();
            for (int i = 0; i < 字符.Length; i++)
                字符[i] = (char)(字符[i] ^ (种子 + i * 7) % 255);
            return new string(字符);
        }
    }
}
