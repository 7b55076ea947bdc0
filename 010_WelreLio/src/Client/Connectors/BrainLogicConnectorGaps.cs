// Gap: the replies and values of the local brain logic that the brain-logic connector (BrainLogicConnector.cs) declares
// in its calls and that no file of the tree declares under any name. The replies it shares with the built responses of
// 014 _xxxxxx___xxx____xx_x__x/BrainLogicResponses (IdResponse, LinkResponse, LinksResponse, NoteResponse,
// CalendarEventResponse, CalendarEventsResponse, BrainSettingsResponse) and its ModificationLog (the built
// WelreLio.Core.Model.Modification) are joined there by name; the rest are written here. Each reply is a Response<T>
// (the status, errors and failure flag its callers read, as BasicResponse is); the values handed through carry only the
// members built code reads (none yet), the enum values are the ones callers name.
namespace WelreLio.Core.Response
{
    public class AttachmentsResponse : Response<AttachmentsResponse> { }

    public class AttachPathResponse : Response<AttachPathResponse> { }

    public class BlobWriteResponse : Response<BlobWriteResponse> { }

    public class BrainSettingListResponse : Response<BrainSettingListResponse> { }

    public class ReportResultResponse : Response<ReportResultResponse> { }

    public class SearchableEntityListResponse : Response<SearchableEntityListResponse> { }

    public class ThoughtGraphResponse : Response<ThoughtGraphResponse> { }

    public class ThoughtListRangeResponse : Response<ThoughtListRangeResponse> { }

    public class ThoughtListResponse : Response<ThoughtListResponse> { }

    public class ThoughtResponse : Response<ThoughtResponse> { }

    public class ThoughtPasteResponseData { }
}

namespace WelreLio.Core.Model
{
    public enum AttachmentFilterType
    {
        All,
        Any,
        BySize,
        CustomPeriod,
        Duplicates,
        Files,
        Folders,
        HasNote,
        Images,
        Internal,
        Largest,
        LastMonth,
        LastWeek,
        LastYear,
        Missing,
        Query,
        Smallest,
        Today,
        WebLinks,
    }

    public enum FindAndReplaceType { }

    public class FindAndReplaceResult { }

    public enum InOutBrainOperation
    {
        Move,
    }

    public enum RecurringEventHandling { }

    public class CalendarEventUpdateInfo { }

    public enum ReportThoughtAccessType
    {
        All,
        Password,
        ReadOnly,
    }

    public enum ReportTimeFilterType
    {
        None,
        CalendarEventsDateFacets,
    }

    public enum PasteConflictResponse { }

    public class ThemeData { }

    public class ThoughtClipboardBundle { }

    public class ThoughtIconInfo { }
}

namespace WelreLio.Core.Undo
{
    public class UndoRedoStack { }

    public class UndoRedoResult { }
}

// Gap: the connector of a brain kept only on the server, which ExtendedBrainInfo tests a brain's connector against
// (IsRemoteOnly) and the client logic (Client/ClientLogic.7.cs, not built) makes over the remote client; declared
// nowhere. Written with only what built code uses of it, its type: no server is reached in this build, so its calls stay
// unwritten (abstract, as the connector it derives from).
namespace WelreLio.Client.Connectors
{
    public abstract class RemoteBrainLogicConnector : BrainLogicConnector
    {
    }
}
