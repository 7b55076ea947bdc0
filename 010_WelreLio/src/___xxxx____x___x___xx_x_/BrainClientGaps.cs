// Gap: the types the brain client _____xxx__x_x____x___x_ and its base ___x__x_x____xxxx__x_xxx (.cs, .3, .4, .6 and the
// long-named partial) use and no file declares under any name, in the namespaces those files name. What each does is
// worked out from the callers and from the readable versions of the same files (Client/WelreLioClient.cs,
// Client/BrainContext.cs, Sync/ThoughtServiceBase.3.cs and ThoughtServiceBase_partial.cs; all unbuilt). The results
// derive from the built WelreLio.CommonCore.Results.ResultBase, whose Failure, IsSuccess, HasFailed and ConvertTo the
// files call under other names.
using System;
using System.Collections.Generic;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx
{
    // Result<T> of the readable client: a value or the errors.
    public class _x______x_x_x_x____x__x<T> : WelreLio.CommonCore.Results.ResultBase<_x______x_x_x_x____x__x<T>>
    {
        public T __x___x_x_xxx_x_xx_x { get; set; }

        public static _x______x_x_x_x____x__x<T> ___x_x_xx__xx___x_x___x_(T item)
        {
            return new _x______x_x_x_x____x__x<T> { __x___x_x_xxx_x_xx_x = item };
        }
    }

    // ThoughtResult of the readable client.
    public class _x_x_x_xx__x____x_xx_xx_ : WelreLio.CommonCore.Results.ResultBase<_x_x_x_xx__x____x_xx_xx_>
    {
    }

    // OperationResult of the readable client.
    public class _x_xxx_x__xxx__xx_x_x_x_ : WelreLio.CommonCore.Results.ResultBase<_x_xxx_x__xxx__xx_x_x_x_>
    {
    }

    // The note read for a thought (its NoteType is Markdown or Html).
    public class ___xxx___xx_x_xxxxxxx_x_ : WelreLio.CommonCore.Results.ResultBase<___xxx___xx_x_xxxxxxx_x_>
    {
    }

    // SyncEvent of the readable client: a change the sync hands on.
    public class ___xxx_____x_x__x_x
    {
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_
{
    // AttachmentType of the readable client.
    public enum ____xxx_xx__xxxx___x__xx
    {
        InternalFile,
        InternalFolder,
        ExternalFile,
        ExternalFolder,
        CopiedFile,
        InternalSubFile,
        InternalSubFolder,
        // ThoughtServiceBase.3.cs of the readable versions names these two InternalFile and ExternalFile.
        On = InternalFile,
        W64 = ExternalFile,
    }

    // ImportKind of the readable client: what an import item is.
    public enum __x____x_____xx__x__xxx
    {
        File,
        Folder,
        Url,
    }

    // PathStatus of the readable client.
    public enum _xx__xxxx__xxx__x_x__x_x
    {
        Unlocked,
    }

    // CopyMode of the readable client: how a file is taken into the brain.
    public enum _x__xxxxxx_xx_____x_x_x
    {
        Copy,
    }

    // The note formats.
    public enum __xx_x__xxxx___x_xx__x_x
    {
        Html,
        Markdown,
    }

    // SearchableEntityKind of the readable client.
    public enum __xx_xxxx_x_x___xx__xxxx
    {
        Thought,
    }

    // The search mode the searcher takes.
    public enum _x___xx___xx__________x
    {
        Default,
        Exact,
    }

    // Item of the readable client: a thought or other brain item.
    public class __x___x_x_xxx_x_xx_x
    {
    }

    public class ___x___x_x_xx_x_xx__xxx_
    {
    }

    public interface ISearchableEntity
    {
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    // SearchResult of the readable client.
    public class _x__x__xx_____xx_xxx____
    {
    }

    // The client state a session holds.
    public class __x_x_x_xxx_x__xxx__xx
    {
    }

    // UserInteraction of the readable client: the messages and questions to the user.
    public interface _xxxx_x_xx___xx_xx_xxxx
    {
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_
{
    // ThoughtSelection of the readable client.
    public class _________x_x_x__xxxxxxx
    {
    }

    // NavigationHistory of the readable client.
    public class _x_xx___xx___xxxx_xx_xxx
    {
    }

    // The registry of open brain contexts (RegisterBrainContext/UnregisterBrainContext of the readable BrainDataManager).
    public class ____xx_____x_x___xxx
    {
    }

    public interface ___xx___xxxxx_xxx_x_x
    {
    }

    public class ___xx_xxx_________xx_x_
    {
    }

    public interface _x___xx__x_xxxx__x_xxx_
    {
    }

    public interface _x__xx_xxxxx__xx_x___x_
    {
    }

    // ConflictResolution of the readable client: what an import does with a name already there.
    public enum _xxx_xxx_x__xxxxx_xxxxx_
    {
        Ask,
        Replace,
        KeepBoth,
        Skip,
    }

    // ThoughtKind of the readable ThoughtServiceBase.
    public enum _x___x__xx_x__x__xx_x__
    {
    }

    // ItemKind of the readable ThoughtServiceBase.
    public enum ___xxxxxx__xx_x_xx_x___
    {
        Tag,
    }

    public class _xx_____x_x_x_xx_x___xxx
    {
    }

    public class _x_x___x__x_xx_xxx_xxx__
    {
    }

    public class _xx__x__x____x___xxx
    {
    }

    // AttachmentInfo of the readable client.
    public class _xx_x__x__xx_xxxx_x_
    {
    }

    // ExtendedBrainInfo of the readable BrainContext: the open brain.
    public class _xx_xx_xx___xxx_x_x_xx__
    {
    }

    public delegate void UpdateTabNameHandler(string name);

    public delegate void UpdateTabBrainStatusHandler(_xx_xx_xx___xxx_x_x_xx__ brain);
}

namespace WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_
{
    // The attachment services the client takes.
    public interface __x______xxx_xx_xx_
    {
    }

    // ImportTarget of the readable client.
    public class ___xx_x_________x_xxx__
    {
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_._xx_x_xx_xxx___xx__x_x_x
{
    // The note services the client takes.
    public interface _x__xx___x_x_xxx_x____x
    {
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__
{
    public class _x__x___x_xxxx____x
    {
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_.__xxx___x_x_xxx__xx_x_xx_x
{
    public class _xxx_x_xx_x____x
    {
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_.__x__x_xx__x___x_x__xx__
{
    // ImportRequest of the readable client.
    public class _xx__xxxx_xx_x__xxxxxxxx
    {
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______
{
    // The settings store the client takes.
    public interface _xxx__xxxxxx_xxxx_____
    {
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx
{
    // The thought filter the base's selection holds.
    public class _x___x__xx_____x__x__xx_
    {
    }
}
