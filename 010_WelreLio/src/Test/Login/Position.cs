namespace WelreLio.Test.Login
{
    public struct Position
    {
        /// <summary>
        /// Gets the none.
        /// </summary>
        /// <value>The none.</value>
        public static Position None => default;

        public Position ToStrong() => new() { X = X, Y = Y, Z = Z, Id = Id, IsSet = true };

        /// <summary>
        /// Gets the x.
        /// </summary>
        /// <value>The x.</value>
        public int X { get; private set; }

        /// <summary>
        /// Gets the block.
        /// </summary>
        /// <value>The block.</value>
        public int Y { get; private set; }

        /// <summary>
        /// Gets the floor.
        /// </summary>
        /// <value>The floor.</value>
        public int Z { get; private set; }

        public System.Guid Id { get; private set; }

        public bool IsSet { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Position"/> struct.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="z">The z.</param>
        public Position(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
            Id = default;
            IsSet = true;
        }

        public Position(System.Guid id)
        {
            Id = id;
            X = 1; Y = 1; Z = 1;
            IsSet = true;
        }

        public bool SameAs(Position other) => IsSet == other.IsSet && Y == other.Y && Z == other.Z && X == other.X && Id==other.Id;

        public Position Down => new(X, Y, Z - 1);

        public Position Up => new(X, Y, Z + 1);

        public Position PreviousBlock => new(X, Y - 1, Z);

        public Position NextBlock => new(X, Y + 1, Z);

        public override string ToString() => IsSet.ToString() + Decode("o{pD", "Q\"&µ&ïë±") + X.ToString() + Decode("pC", "") + Y.ToString() + Decode("AT", "") + Z.ToString() + Decode("õóÃ", "") + Id.ToString();

        private static string Decode(string value, string key)
        { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = value.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
    }
}
