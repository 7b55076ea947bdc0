/*
 * Triple is an immutable value holding three integers, set only through its constructor. Equality
 * compares all three fields through the default value-type Equals, and ToString puts First and
 * Second between three decoded fixed pieces, leaving Third out.
 */
namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public struct Triple
    {
        public int First
        {
            get;
            private set;
        }
        public int Second
        {
            get;
            private set;
        }
        public int Third
        {
            get;
            private set;
        }
        public Triple(int first, int second, int third)
        {
            First = first;
            Second = second;
            Third = third;
        }
        
        /// <summary>
        /// left.Equals(right) is the default ValueType equality, which compares First, Second and
        /// Third.
        /// </summary>
        public static bool operator ==(Triple left, Triple right)
        {
            return left.Equals(right);
        }
        
        public static bool operator !=(Triple left, Triple right)
        {
            return !left.Equals(right);
        }
        
        public override string ToString()
        {
            return DecodeString("\u009C", "a8q©]Ç\u001BVMÌ\u008F") +
                $"{First}" +
                DecodeString("1\u0004", "9gé\u0092Ë") +
                $"{Second}" +
                DecodeString("z", "2:\u001EÈöî{");
        }
        
        /// <summary>
        /// Works the same way as TableStyle.DecodeString: each character is XOR-ed with (seed +
        /// 7·i) % 255, where seed is the sum of the key's first four characters.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
