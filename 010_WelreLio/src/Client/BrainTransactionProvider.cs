/*
 * Builds BrainTransaction objects bound to an access context, working out the access level for a
 * brain from the account state stored by SetupAccessContext. Callers set up the account first.
 * Each Create overload then resolves a brain id to an AccessContext through GetAccessContext and
 * hands it to the private Create. That method opens a connection from the connection manager and
 * wraps it with the undo/redo manager and the platform's environment type. Access checks use two
 * caller-supplied delegates, one for the brain key and one for the share entry, and for unshared
 * brains read the snapshot permission setting through a connection disposed right after.
 */
using System;
using System.Collections.Generic;

using CalsaVia;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Analytics;
using WelreLio.Core.Data;
using WelreLio.Core.DataAccess;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Serialization;
using WelreLio.Core.Undo;
// Join: the program's platform info, as the UI's start names it (015 DesktopApp.cs).
using PlatformInfo = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;

namespace WelreLio.Client
{
    public class BrainTransactionProvider
    {
        public BrainTransactionProvider(PlatformInfo platformInfo, ClientContainer clientContainer, UndoRedoManager undoRedo, IBrainDataConnectionManager brainDataConnectionManager)
        {
            _platformInfo = platformInfo;
            _clientContainer = clientContainer;
            _undoRedo = undoRedo;
            _brainDataConnectionManager = brainDataConnectionManager;
        }

        List<Guid> _groupIds;
        string _accountKey;
        Guid _userId;
        AccountType _accountType;

        Func<Guid, string> _brainKeyDelegate;
        Func<Guid, Guid, List<Guid>, CoreBrainAccessEntry> _brainAccessEntryDelegate;
        readonly PlatformInfo _platformInfo;
        readonly ClientContainer _clientContainer;
        readonly UndoRedoManager _undoRedo;
        readonly IBrainDataConnectionManager _brainDataConnectionManager;

        /// <summary>
        /// Must run before GetAccessContext is used on any brain other than the user meta brain,
        /// since the delegates it calls are assigned only here. Calling it again with the same user
        /// id replaces all stored values. It throws only when a different non-empty user id follows
        /// a non-empty one, so a first call with Guid.Empty lets any later user through.
        /// </summary>
        public void SetupAccessContext(List<Guid> groupIds, Guid userId, AccountType accountType, string accountKey, Func<Guid, string> brainKeyDelegate, Func<Guid, Guid, List<Guid>, CoreBrainAccessEntry> brainAccessEntryDelegate)
        {
            if (_userId != Guid.Empty && _userId != userId)
            {
                throw new Exception("Account info should only be set once on a BrainTransactionProvider.");
            }

            _groupIds = groupIds;
            _userId = userId;
            _accountType = accountType;
            _accountKey = accountKey;
            _brainKeyDelegate = brainKeyDelegate;
            _brainAccessEntryDelegate = brainAccessEntryDelegate;

        }

        /// <summary>
        /// All public Create overloads end here; a brain id is turned into a context first, and
        /// DataChangeReason.Unknown is used when no reason is passed.
        /// </summary>
        BrainTransaction Create(AccessContext accessContext, DataChangeReason reason)
        {
            var connection = _brainDataConnectionManager.GetConnection(accessContext);
            return new BrainTransaction(_platformInfo.EnvironmentType, accessContext, _undoRedo, reason, connection);
        }

        public BrainTransaction Create(Guid brainId)
        {
            var at = GetAccessContext(brainId);
            return Create(at, DataChangeReason.Unknown);
        }

        public BrainTransaction Create(Guid brainId, DataChangeReason reason)
        {
            var at = GetAccessContext(brainId);
            return Create(at, reason);
        }

        public BrainTransaction Create(AccessContext accessContext)
        {
            return Create(accessContext, DataChangeReason.Unknown);
        }

        public AccessContext GetAccessContext(Guid brainId)
        {
            AccessType accessType;

            CoreBrainAccessEntry accessEntry;

            // The user's own meta brain always gets Admin access and a context without group ids.
            // For any other brain a share entry decides: a Pro account is held to Read whatever
            // the entry grants, and other accounts get the entry's own access type.
            if (UserMetaBrainHelper.IsUserMetaBrainId(brainId, _userId))
            {
                var userMetaBrainId = UserMetaBrainHelper.GetBrainId(_userId);
                return new AccessContext(_userId, _accountKey, userMetaBrainId, String.Empty, AccessType.Admin, true);
            }

            accessEntry = _brainAccessEntryDelegate(brainId, _userId, _groupIds);
            if (accessEntry != null)
            {
                if (_accountType == AccountType.Pro)
                {
                    accessType = AccessType.Read;
                }
                else
                {
                    accessType = accessEntry.AccessType;
                }
            }
            else
            {
                // Never shared with user, so don't use their group based permissions.
                using (var connection = _brainDataConnectionManager.GetConnection(new AccessContext(_userId, _accountKey, brainId, _brainKeyDelegate(brainId), AccessType.Admin, _clientContainer.AllowPro)))
                {
                    // Snapshot setting
                    var snapshotSetting = connection.Get<BrainSetting>(BrainSetting.GetId(brainId, BrainSettingKey.SnapshotPermission));
                    // A missing setting makes both checks false, so the brain gets None; only the
                    // All or Custom visibility names, compared as the enum's "G" text, give
                    // Snapshot.
                    if (snapshotSetting?.Value == BrainVisibility.All.ToString("G") || snapshotSetting?.Value == BrainVisibility.Custom.ToString("G"))
                    {
                        accessType = AccessType.Snapshot;
                    }
                    else
                    {
                        accessType = AccessType.None;
                    }
                }
            }

            // Welrelio key is asked for again here, so the delegate is called twice on the unshared
            // path.
            return new AccessContext(_userId, _accountKey, brainId, _brainKeyDelegate(brainId), accessType, _clientContainer.AllowPro, _groupIds);
        }

    }
}
