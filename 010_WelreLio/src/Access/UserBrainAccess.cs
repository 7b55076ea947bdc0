/*
 * Holds a serializable record of a brain id with a map from Guid keys to integers, and works out
 * which access a user has to a brain before opening it. BrainAccessResolver is built with the
 * client context, settings, services and a connection manager. Initialize then supplies the user,
 * account type, brain list and two provider delegates that GetBrainInfo calls, so Initialize must
 * run first. GetBrainInfo picks the access level from the user's own brain, the access provider or
 * the brain's stored sharing mode, and each public OpenBrain overload turns that result into a
 * BrainSession over a newly opened data connection.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace WelreLio.Access
{
    [DataContract]
    public sealed class UserBrainAccess
    {
        [DataMember(Name = "BrainId")]
        public Guid BrainId
        {
            get;
            set;
        }

        /// <summary>
        /// Excluded from serialization and settable only through SetRevision, so a deserialized
        /// instance holds 0 here until SetRevision is called.
        /// </summary>
        [IgnoreDataMember]
        public int Revision
        {
            get;
            private set;
        }

        public void SetRevision(int revision)
        {
            Revision = revision;
        }

        /// <summary>
        /// Excluded from serialization like Revision, so this stays Guid.Empty after
        /// deserialization until SetOwnerId is called.
        /// </summary>
        [IgnoreDataMember]
        public Guid OwnerId
        {
            get;
            private set;
        }

        public void SetOwnerId(Guid ownerId)
        {
            OwnerId = ownerId;
        }

        /// <summary>
        /// Reversible character mask: the seed is the sum of the first four key characters cast to
        /// char, and each character is XORed with (seed + index * 7) % 255, so position 2 uses
        /// (seed + 14) % 255. Because XOR undoes itself, applying it twice with the same key
        /// returns the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The initializer gives an empty dictionary after normal construction, but
        /// DataContractSerializer runs no constructors or initializers, so a payload without
        /// BrainAccess leaves this null.
        /// </summary>
        [DataMember(Name = "BrainAccess")]
        public Dictionary<Guid, int> BrainAccess
        {
            get;
            set;
        }
        = new Dictionary<Guid, int>();

        public UserBrainAccess()
        {
        }

        public static readonly string FeatureName = DecodeString("", "\u0091G\u0088v=3");
    }

    public class BrainAccessResolver
    {
        private WelreLio.Core.Model.AccountType accountType;

        private readonly WelreLio.Core.ClientContext context;

        private readonly WelreLio.Core.Services.BrainServices services;

        private readonly ClientSettings settings;

        private string userName;

        private Guid userId;

        private List<Guid> brainIds;

        private readonly WelreLio.Core.Data.IBrainDataConnectionManager connectionManager;

        private Func<Guid, string> getBrainName;

        /// <summary>
        /// Called as (brainId, userId, brainIds); a null result means there is no explicit entry
        /// and sends GetBrainInfo to the sharing-mode lookup.
        /// </summary>
        private Func<Guid, Guid, List<Guid>, WelreLio.Core.Model.BrainAccessEntry> getBrainAccess;

        public void Initialize(List<Guid> userBrainIds, Guid currentUserId, WelreLio.Core.Model.AccountType currentAccountType, string currentUserName, Func<Guid, string> brainNameProvider, Func<Guid, Guid, List<Guid>, WelreLio.Core.Model.BrainAccessEntry> brainAccessProvider)
        {
            // Once a non-empty user is set, initializing for a different user throws; the first
            // call, or a repeat for the same user, replaces all of the state below.
            if (userId != Guid.Empty && userId != currentUserId)
            {
                throw new Exception(DecodeString(".\u0015\u001Eëþüí\u0080ÎÀÓÓã¹¹·ª\u008A\u0089Ô\u0094mfh8}C\rG^6i?9=\0L\u001C\u0014¡é¯ÔïÅÂÜí²¦\u00A0¦½\u0080\u009E\u0098\u0097nW|zjJNTJ\u0011", "\u0093Áç2%KÜð\u009D*9"));
            }
            brainIds = userBrainIds;
            userId = currentUserId;
            accountType = currentAccountType;
            userName = currentUserName;
            getBrainName = brainNameProvider;
            getBrainAccess = brainAccessProvider;
        }

        public BrainAccessResolver(WelreLio.Core.ClientContext clientContext, ClientSettings clientSettings, WelreLio.Core.Services.BrainServices brainServices, WelreLio.Core.Data.IBrainDataConnectionManager dataConnectionManager)
        {
            context = clientContext;
            settings = clientSettings;
            services = brainServices;
            connectionManager = dataConnectionManager;
        }

        /// <summary>
        /// The connection opened here is handed to the new session and is not disposed by this
        /// method.
        /// </summary>
        private WelreLio.Core.BrainSession OpenBrain(WelreLio.Core.BrainInfo brainInfo, WelreLio.Core.Model.OpenMode openMode)
        {
            WelreLio.Core.Data.BrainDataConnection connection = connectionManager.Open(brainInfo);
            return new WelreLio.Core.BrainSession(context.Environment, brainInfo, services, openMode, connection);
        }

        public WelreLio.Core.BrainSession OpenBrain(Guid brainId)
        {
            WelreLio.Core.BrainInfo brainInfo = GetBrainInfo(brainId);
            return OpenBrain(brainInfo, WelreLio.Core.Model.OpenMode.Default);
        }

        public WelreLio.Core.BrainSession OpenBrain(Guid brainId, WelreLio.Core.Model.OpenMode openMode)
        {
            WelreLio.Core.BrainInfo brainInfo = GetBrainInfo(brainId);
            return OpenBrain(brainInfo, openMode);
        }

        public WelreLio.Core.BrainSession OpenBrain(WelreLio.Core.BrainInfo brainInfo)
        {
            return OpenBrain(brainInfo, WelreLio.Core.Model.OpenMode.Default);
        }

        public WelreLio.Core.BrainInfo GetBrainInfo(Guid brainId)
        {
            WelreLio.Core.Model.AccessType access;
            WelreLio.Core.Model.BrainAccessEntry entry;
            // The user's own brain short-circuits to Owner access without consulting either
            // provider, and returns the id from SpecialBrains.GetUserBrainId rather than the
            // requested id.
            if (WelreLio.Core.SpecialBrains.IsUserBrain(brainId, userId))
            {
                Guid userBrainId = WelreLio.Core.SpecialBrains.GetUserBrainId(userId);
                return new WelreLio.Core.BrainInfo(userId, userName, userBrainId, "", WelreLio.Core.Model.AccessType.Owner, true);
            }
            entry = getBrainAccess(brainId, userId, brainIds);
            if ((object)entry != null)
            {
                // Restricted accounts are capped at Read even when the entry grants more, such as
                // Owner.
                if (accountType == WelreLio.Core.Model.AccountType.Restricted)
                {
                    access = WelreLio.Core.Model.AccessType.Read;
                }
                else
                {
                    access = entry.AccessType;
                }
            }
            else
            {
                // With no entry, a short-lived connection is opened with Owner access only to read
                // the brain's SharingMode setting; the using block disposes it before the method
                // continues.
                using (WelreLio.Core.Data.BrainDataConnection connection = connectionManager.Open(new WelreLio.Core.BrainInfo(userId, userName, brainId, getBrainName(brainId), WelreLio.Core.Model.AccessType.Owner, settings.DataPath)))
                {
                    WelreLio.Core.Model.BrainSetting setting = connection.Find<WelreLio.Core.Model.BrainSetting>(WelreLio.Core.Model.BrainSetting.CreateKey(brainId, WelreLio.Core.Model.BrainSettingKey.SharingMode));
                    // Public and Unlisted both map to Public access; a missing setting, a null
                    // value or any other mode yields None.
                    if (setting?.Value == WelreLio.Core.Model.SharingMode.Public.ToString(DecodeString("k", "")) || setting?.Value == WelreLio.Core.Model.SharingMode.Unlisted.ToString(DecodeString("\u009E", "uä\u001BdÜ\u0095×")))
                    {
                        access = WelreLio.Core.Model.AccessType.Public;
                    }
                    else
                    {
                        access = WelreLio.Core.Model.AccessType.None;
                    }
                }
            }
            // Unlike the own-brain result, this one carries the settings data path and the user's
            // brain list.
            return new WelreLio.Core.BrainInfo(userId, userName, brainId, getBrainName.Invoke(brainId), access, settings.DataPath, brainIds);
        }

        /// <summary>
        /// Repeats the mask in UserBrainAccess, which is private there and so cannot be reached
        /// from this class.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
