// Gap: names that files of WelreLio.Common use and no file declares.
using System;

namespace WelreLio.Common
{
    // ItemBatch lists its items by this name; no caller uses a member of it.
    public class BatchItem
    {
    }

    // CleanupRecord keeps an entry's type and state by these names; no caller names a member.
    public enum EntryType
    {
    }

    public enum EntryState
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
