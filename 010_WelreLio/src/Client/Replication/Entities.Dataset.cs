/*
 * Key32 identifies an entity either by three integers (client, record, database version) or by a
 * Guid, with IsSet marking keys built through a constructor or IncClone. The Inc and Decr
 * properties derive neighbouring keys through the integer constructor, and Equals compares all
 * five values.
 */
namespace WelreLio.Client.Replication
{
    /// <summary> Key based on int size </summary>
    public struct Key32
    {
        public static Key32 Empty { get; }

        /// <summary>
        /// Copies all four values unchanged and forces IsSet to true.
        /// </summary>
        public Key32 IncClone()
        {
            // struct copy
            return new Key32()
            {
                Client = this.Client,
                DatabaseVersion = this.DatabaseVersion,
                Record = this.Record,
                Uid = this.Uid,
                IsSet = true
            };
        }

        public Key32(int client, int record, int databaseVersion)
        {
            // Assigning default first lets the property setters run, because a struct constructor
            // must initialise every backing field before using this; Uid stays default.
            this = default(Key32);

            Client = client;
            Record = record;
            DatabaseVersion = databaseVersion;
            IsSet = true;
        }

        public Key32(System.Guid guid)
        {
            this = default(Key32);

            Uid = guid;
            // default for walidation
            Client = 1;
            Record = 1;
            DatabaseVersion = 1;
            IsSet = true;
        }

        public int Client { get; private set; }
        public int Record { get; private set; }
        public int DatabaseVersion { get; private set; }
        public System.Guid Uid { get; private set; }
        public bool IsSet { get; private set; }

        public bool Equals(Key32 other)
        {
            // IsSet takes part in equality, so keys that differ only in IsSet are unequal.
            return
                IsSet == other.IsSet &&
                Record == other.Record &&
                DatabaseVersion == other.DatabaseVersion &&
                Client == other.Client &&
                Uid == other.Uid;
        }

        public Key32 DecrDatabaseVersion
        {
            // Built through the integer constructor, so Uid is not carried over; for example
            // (2,5,3) gives (2,5,2).
            get => new Key32(this.Client, this.Record, this.DatabaseVersion - 1);
        }

        public Key32 IncDatabaseVersion
        {
            get => new Key32(this.Client, this.Record, this.DatabaseVersion + 1);
        }

        public Key32 DecrRecord
        {
            get => new Key32(this.Client, this.Record - 1, this.DatabaseVersion);
        }

        public Key32 IncRecord
        {
            get => new Key32(this.Client, this.Record + 1, this.DatabaseVersion);
        }

        public override string ToString()
        {
            // For key (2,5,3) this yields "True-2-5-3-" followed by the Uid text.
            return this.IsSet.ToString() + "-" + this.Client.ToString() + "-" + this.Record.ToString() + "-" + this.DatabaseVersion.ToString() + "-" + this.Uid.ToString();
        }
    }
}
