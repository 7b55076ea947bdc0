// Gap: the server's replies and the values they carry, as the server connector (ServerLogicConnectorBase,
// RemoteServerLogicConnector) declares its calls and the remote client (Client/RemoteClient.cs) reads them; no file of
// the tree declares them. Each reply is a Response<T> (the status, errors and failure flag the remote client reads);
// the members written are the ones built code reads: the sign-in failure reason, the new session's id. The values
// handed through and never read carry no members. No server is reached in this build (Standalone: nobody signs in).
using System;

namespace WelreLio.Core.Response
{
    public class AuthenticationResponse : Response<AuthenticationResponse>
    {
        public WelreLio.Core.Model.LoginFailureReason FailureReason { get; set; }
    }

    public class NewSessionResponse : Response<NewSessionResponse>
    {
        public Guid SessionId { get; set; }
    }

    public class StringResponse : Response<StringResponse> { }

    public class SyncEligibilityResponse : Response<SyncEligibilityResponse> { }

    public class AccountInfoResponse : Response<AccountInfoResponse> { }

    public class BrainAccessResponse : Response<BrainAccessResponse> { }

    public class BrainListResponse : Response<BrainListResponse> { }

    public class BlobReadResponse : Response<BlobReadResponse> { }

    public class CalendarSyncInfoResponse : Response<CalendarSyncInfoResponse> { }

    public class SyncStatusResponse : Response<SyncStatusResponse> { }
}

namespace WelreLio.Core.Model
{
    public enum LoginFailureReason
    {
        None,
        CouldNotConnect,
    }
}

namespace WelreLio.Core.Model.Api
{
    public enum ShortUrlEntityType { }

    public enum OAuth2ProviderType { }

    public enum DistributionChannel { }

    // The account's licence state as the server reports it (AccountStatusUpdater reads it after each poll).
    public class AccountStatus
    {
        public bool IsExceedingLicense { get; set; }
    }

    public class FullAccountInfo { }

    public class BrainAccessor { }

    public class PreSyncStatus { }

    public class GoogleCalendarCollection { }

    public class SyncFinalizationResponse { }

    public class AttachmentSearchResult { }

    public class UpdateInfo { }
}
