/*
 * Represents one brain on the client by wrapping a BrainRecord and pairing it with the user,
 * connection, server connector, connection settings, local store, location and settings given to
 * the constructor. Identity, name, home thought, creation time and status are read from and
 * written to the record, so the record holds that state. StorageType is derived from Location each
 * time it is read.
 */
using System;

using WelreLio.Client.Server;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Records;
using WelreLio.Core.Utilities;


namespace WelreLio.Client
{
    public class ClientBrain
    {
        /// <summary>
        /// Backs Id, Name, HomeThoughtId, CreationDateTime and Status; UpdateStatus also forwards
        /// to it.
        /// </summary>
        private BrainRecord _record;
        
        public Guid Id => this._record.Id;

        public string Name { get => this._record.Name; set => this._record.Name = value; }
        public Guid HomeThoughtId { get => this._record.HomeThoughtId; set => this._record.HomeThoughtId = value; }

        public DateTime CreationDateTime => this._record.CreationDateTime;

        public BrainStatus Status => this._record.Status;

        public BrainLocation Location { get; set; }
        public Guid UserId { get; private set; }
        public BrainConnection Connection { get; private set; }
        public IServerLogicConnector Connector { get; private set; }
        public ConnectionSettings ConnectionSettings { get; private set; }

        public LocalStore Store { get; private set; }

        /// <summary>
        /// Swaps in a new ConnectionSettings that copies address, user name, password, token and
        /// proxy settings but uses AccessMode.ReadOnly; the previous instance is not modified here.
        /// </summary>
        public void SetReadOnlyAccess()
        {
            ConnectionSettings = new ConnectionSettings(
                ConnectionSettings.ServerAddress, ConnectionSettings.UserName, ConnectionSettings.Password,
                ConnectionSettings.Token, AccessMode.ReadOnly, ConnectionSettings.ProxySettings);
        }
        /// <summary>
        /// True only when Connection is a LocalBrainConnection or a subtype; a null Connection
        /// gives false.
        /// </summary>
        public bool IsLocal => this.Connection is LocalBrainConnection;
        /// <summary>
        /// Recomputed on each read from the settable Location: Local, Cloud and Server map to the
        /// same-named StorageType, and any other value throws.
        /// </summary>
        public StorageType StorageType
        {
            get
            {
                switch (this.Location)
                {
                    case BrainLocation.Local:
                        return StorageType.Local;

                    case BrainLocation.Cloud:
                        return StorageType.Cloud;

                    case BrainLocation.Server:
                        return StorageType.Server;

                    default: throw new Exception(Decrypt("áÕ§±\u00A0²½\u0091\u0089\u0097Ú@{q~pvXRN4;", "ÚxÃ\u009D\u001Dö>«|"));
                }
            }
        }

        /// <summary>
        /// XORs each character with (seed + index * 7) % 255, where seed is the sum of the key's
        /// first four characters cast to char; running it twice with the same key returns the
        /// input.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            var keyChars = key.ToCharArray();
            char seed = (char)(keyChars[0] + keyChars[1] + keyChars[2] + keyChars[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
        
        public bool IsPrimary { get; }
        public string DisplayName { get; }
        public BrainSettings Settings { get; }
        /// <summary>
        /// Forwards to the wrapped record; this class keeps no status of its own.
        /// </summary>
        public void UpdateStatus(BrainState state)
        {
            this._record.UpdateStatus(state);
        }

        /// <summary>
        /// Stores the arguments as given, with no validation.
        /// </summary>
        public ClientBrain(
            BrainRecord record,
            Guid userId,
            BrainConnection connection,
            IServerLogicConnector connector,
            ConnectionSettings connectionSettings,
            LocalStore store,
            BrainLocation location,
            bool isPrimary,
            string displayName,
            BrainSettings settings,
            bool isEnabled = true)
        {
            _record = record;
            UserId = userId;
            Connection = connection;
            Connector = connector;
            ConnectionSettings = connectionSettings;
            Store = store;
            Location = location;
            IsPrimary = isPrimary;
            DisplayName = displayName;
            Settings = settings;
        }
    }
}
