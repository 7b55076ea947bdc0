/*
 * Keeps an append-only list of float heights with a count, indexed access and a running total.
 */
using NLog;
using System.Collections.Generic;
using Newtonsoft.Json;
using SkiaSharp;
using Ixlerio.UI;
using WelreLio;











namespace Ixlerio.UI
{
    #region view
    public class HeightList
    {
        private List<float> _heights;

        public HeightList()
        {
            _heights = new List<float>();
        }

        /// <summary>
        /// The sum is recomputed on every call by walking all entries, and it is 0 for an empty
        /// list.
        /// </summary>
        public float Total { get {
                float total = 0;
                foreach (var height in _heights)
                {
                    total += height;
                }

                return total;
            } }

        public int Count { get
            {
                return _heights.Count;
            }
        }

        public void Add(float height)
        {
            _heights.Add(height);
        }

        /// <summary>
        /// Internal indexed read; an index outside 0..Count-1 throws, as List does.
        /// </summary>
        internal float Get(int index)
        {
            return _heights[index];
        }
    }
    #endregion
}
