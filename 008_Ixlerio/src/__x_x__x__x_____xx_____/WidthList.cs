/*
 * Holds a float list that only grows through Add. Get reads by index, with List bounds checks. Sum
 * is recomputed on every read, so an empty list gives 0.
 */
using System.Collections.Generic;

namespace Ixlerio.__x_x__x__x_____xx_____
{
    public class WidthList
    {
        private List<float> _values;
        public WidthList()
        {
            _values = new List<float>();
        }

        public float Sum
        {
            get
            {
                float total = 0f;
                foreach (var value in _values)
                {
                    total += value;
                }
                return total;
            }
        }

        public int Count => _values.Count;

        public void Add(float value)
        {
            _values.Add(value);
        }


        internal float Get(int index)
        {
            return _values[index];
        }
    }
}
