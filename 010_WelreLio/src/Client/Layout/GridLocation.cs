/*
 * Stores an immutable grid position (level, row, column) or a position keyed by a Guid, plus a
 * flag telling a real position from the default one. Neighbour properties step one cell at a time,
 * Matches compares every field, and ToString joins the fields with separators built at run time by
 * Decode.
 */
namespace WelreLio.Client.Layout
{
    public struct GridLocation
    {
        public static GridLocation Empty
        {
            get
            {
                return default(GridLocation);
            }
        }

        public GridLocation Clone()
        {
            return new GridLocation()
            {
                Level = Level,
                Row = Row,
                Column = Column,
                Id = Id,
                IsSet = true,
            };
        }

        public int Level
        {
            get; private set;
        }

        public int Row
        {
            get; private set;
        }

        public int Column
        {
            get; private set;
        }

        public System.Guid Id
        {
            get; private set;
        }

        public bool IsSet
        {
            get; private set;
        }

        public GridLocation(int level, int row, int column)
        {
            // Resetting to default first assigns every backing field before the properties are
            // set, so the struct constructor compiles.
            this = default(GridLocation);
            Level = level;
            Row = row;
            Column = column;
            IsSet = true;
        }

        public GridLocation(System.Guid id)
        {
            this = default(GridLocation);
            Id = id;
            // A Guid-keyed location sits at level, row and column 1.
            Level = 1;
            Row = 1;
            Column = 1;
            IsSet = true;
        }

        /// <summary>
        /// Because Clone always sets IsSet, a clone of Empty does not match Empty.
        /// </summary>
        public bool Matches(GridLocation other)
        {
            return IsSet == other.IsSet && Row == other.Row && Column == other.Column && Level == other.Level && Id == other.Id;
        }

        public GridLocation Left
        {
            get
            {
                // The neighbour properties do no bounds checks and drop Id, so from (1, 1, 1) Left
                // gives column 0.
                return new GridLocation(Level, Row, Column - 1);
            }
        }

        public GridLocation Right
        {
            get
            {
                return new GridLocation(Level, Row, Column + 1);
            }
        }

        public GridLocation Up
        {
            get
            {
                return new GridLocation(Level, Row - 1, Column);
            }
        }

        public GridLocation Down
        {
            get
            {
                return new GridLocation(Level, Row + 1, Column);
            }
        }

        public override string ToString()
        {
            return IsSet.ToString() + Decode("~HAS", "") + Level.ToString() + Decode("bu", "¼Àçèo¬p") + Row.ToString() + Decode("ñÄ", "D\u001CÍ¯Ë ½;") + Column.ToString() + Decode("Ü++", "") + Id.ToString();
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four characters; each text character is then
            // XORed with (seed + i * 7) % 255.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
