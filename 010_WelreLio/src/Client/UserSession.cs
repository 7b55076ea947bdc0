/*
 * Holds the state of one user session. It wraps a UserAccount, reads the identity properties from
 * it and passes changes to name and owner straight through. It also keeps the connectors,
 * connection settings, storage, mode and permission given to the constructor. Mode is the only
 * session setting that can be changed later, and SyncMode is derived from it each time it is read.
 * Connection settings are never changed in place but replaced as a whole by ResetConnectionState.
 */
using System;

using WelreLio.Client.ServerLogic;
using WelreLio.Shared;
using WelreLio.Shared.IO;
using WelreLio.Shared.Models;
using WelreLio.Shared.Models.Accounts;

namespace WelreLio.Client {
    public class UserSession {
        private UserAccount _account;

        /// <summary>
        /// These properties read _account on every access, so they reflect later changes to the
        /// account, such as those made by ApplyLicense.
        /// </summary>
        public Guid AccountId => _account.Id;

        public string AccountName {
            get => _account.Name;
            set => _account.Name = value;
        }

        public Guid OwnerId {
            get => _account.OwnerId;
            set => _account.OwnerId = value;
        }

        public DateTime CreatedAt => _account.CreatedAt;

        public AccountType AccountType => _account.AccountType;

        public SessionMode Mode { get; set; }

        public Guid SessionId { get; private set; }

        public ServerLogicConnector ServerLogicConnector { get; private set; }

        public ReportLogicConnector ReportLogicConnector { get; private set; }

        public ServerConnectionSettings ConnectionSettings { get; private set; }

        public LocalStorage Storage { get; private set; }

        /// <summary>
        /// Builds new settings with the same address, port, user name, token and encryption flag
        /// but state LoggedOut. The old object is replaced rather than modified.
        /// </summary>
        public void ResetConnectionState() {
            ConnectionSettings = new ServerConnectionSettings(ConnectionSettings.ServerAddress, ConnectionSettings.Port, ConnectionSettings.UserName, ConnectionSettings.AccessToken, ConnectionState.LoggedOut, ConnectionSettings.UseEncryption);
        }

        /// <summary>
        /// This is true only when the connector is a LocalServerLogicConnector or a subclass of it.
        /// </summary>
        public bool IsLocal => ServerLogicConnector is LocalServerLogicConnector;

        /// <summary>
        /// Online maps to Remote, Offline to Local and Shared to Mixed; any other SessionMode value
        /// goes to the throwing default case.
        /// </summary>
        public SyncMode SyncMode {
            get {
                switch (Mode) {
                    case SessionMode.Online:
                        return SyncMode.Remote;
                    case SessionMode.Offline:
                        return SyncMode.Local;
                    case SessionMode.Shared:
                        return SyncMode.Mixed;
                    default:
                        throw new Exception(NichtÜbersetzen("j((,+\u0007\n\u0004\u0012\u001A¥ÎáûÈÆüÂÜ°¾¡", ""));
                }
            }
        }

        /// <summary>
        /// These get-only values are fixed by the constructor for the lifetime of the session.
        /// </summary>
        public bool IsReadOnly { get; }

        public string ServerName { get; }

        public Permission Permission { get; }

        /// <summary>
        /// The license is applied to the wrapped account; the session itself keeps no license
        /// state.
        /// </summary>
        public void ApplyLicense(License license) {
            _account.ApplyLicense(license);
        }

        /// <summary>
        /// Each argument is stored as given, without null checks.
        /// </summary>
        public UserSession(UserAccount account, Guid sessionId, ServerLogicConnector serverLogicConnector, ReportLogicConnector reportLogicConnector, ServerConnectionSettings connectionSettings, LocalStorage storage, SessionMode mode, bool isReadOnly, string serverName, Permission permission, bool useCache = true) {
            _account = account;
            SessionId = sessionId;
            ServerLogicConnector = serverLogicConnector;
            ReportLogicConnector = reportLogicConnector;
            ConnectionSettings = connectionSettings;
            Storage = storage;
            Mode = mode;
            IsReadOnly = isReadOnly;
            ServerName = serverName;
            Permission = permission;
        }

        /// <summary>
        /// Same XOR routine as the other client classes: each char is XORed with (checksum + 7 * i)
        /// % 255.
        /// </summary>
        private static string NichtÜbersetzen(string txt, string key) {
            char checksum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = txt.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((checksum + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
