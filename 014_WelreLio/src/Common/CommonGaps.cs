// Gap: names that files of WelreLio.Common use and no file declares.
using System;

namespace WelreLio.Common
{
    // ItemBatch lists its items by this name; no caller uses a member of it.
    public class BatchItem
    {
    }

    // UserIdentity: the identity belongs to its own tenant when the two ids match.
    public static class TenantUtils
    {
        public static bool Matches(Guid tenantId, Guid otherId) => tenantId == otherId;
    }

    // HostedUserInfo.IsOwnSession: the session is the user's own when it carries the user's id (as TenantUtils matches).
    public static class UserSessionHelper
    {
        public static bool IsOwnSession(Guid userId, Guid sessionId) => userId == sessionId;
    }

    // CleanupRecord keeps an entry's type and state by these names; no caller names a member.
    public enum EntryType
    {
    }

    public enum EntryState
    {
    }

    // BrainModelBuilderExtensions keeps one shared token per model kind; no caller names a member.
    public class TypeToken<T>
    {
    }

    // SharedState keeps one shared registry, Channels one shared message channel, per item kind; no caller names a member.
    public class Registry<T>
    {
    }

    public class MessageChannel<T>
    {
    }
}
