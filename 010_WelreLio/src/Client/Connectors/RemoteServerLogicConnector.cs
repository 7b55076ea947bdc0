/*
 * Forwards each server-logic operation to a remote server. Every override creates a request on the
 * shared RemoteClient at a "ServerLogic/<Operation>" path, attaches its arguments as named
 * parameters and returns the typed response the client produces. Requests keep the default type
 * unless Post or Download is passed, and all three BlobReadResponse calls use Download. Six calls,
 * from authentication and account creation to unauthenticated update info, go through the
 * session-bypass process methods, and the rest go through ProcessRequest or ProcessRequestAsync.
 * Only the client and platform info from construction are kept, so the sync methods are linked
 * solely by the syncId the caller passes.
 */
using PlatformInfo = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Api;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;

namespace WelreLio.Client.Connectors
{
    /// <summary>
    /// Concrete ServerLogicConnectorBase. Each override only names the operation, picks the request
    /// type and process method, and maps its arguments to parameter names.
    /// </summary>
    public class RemoteServerLogicConnector : ServerLogicConnectorBase
    {
        /// <summary>
        /// Transport for every request built here; IsServerAvailable also delegates to it directly.
        /// </summary>
        private readonly RemoteClient remoteClient;
        /// <summary>
        /// Read only by AuthenticateAsync, which takes its MachineSignature to send with the
        /// credentials.
        /// </summary>
        private readonly PlatformInfo platformInfo;

        /// <summary>
        /// Neither argument is checked, so a null remoteClient shows up only when the first
        /// operation is called.
        /// </summary>
        public RemoteServerLogicConnector(RemoteClient remoteClient, PlatformInfo platformInfo)
        {
            this.remoteClient = remoteClient;
            this.platformInfo = platformInfo;
        }

        /// <summary>
        /// Sent with the default request type and processed synchronously, so the calling thread
        /// waits for the server's answer before getting the GenericResponse.
        /// </summary>
        public override GenericResponse<bool> DoesBrainExist(Guid brainId)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/DoesBrainExist");
            request.WithParameter("brainid", brainId);
            return this.remoteClient.ProcessRequest<GenericResponse<bool>>(request);
        }

        /// <summary>
        /// Asks the client directly instead of building a ServerLogic request, so no parameters or
        /// typed response are involved.
        /// </summary>
        public override bool IsServerAvailable()
        {
            return this.remoteClient.IsServerAvailable();
        }

        public override async Task<AuthenticationResponse> AuthenticateAsync(string usernameOrEmailAddress, string password)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/Auth");
            request.WithParameter("usernameOrEmailAddress", usernameOrEmailAddress);
            request.WithParameter("password", password);
            // The machine signature comes from the stored platform info, so callers supply only
            // the credentials.
            request.WithParameter("signature", this.platformInfo.MachineSignature);
            // Awaited through the session-bypass path, which CreateAccount, SendVerificationLink
            // and SendPasswordResetEmail also use.
            return await this.remoteClient.ProcessRequestWithSessionBypassAsync<AuthenticationResponse>(request);
        }

        public override BasicResponse DeleteRemoteBrain(Guid brainId)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/DeleteBrain");
            request.WithParameter("brainId", brainId);
            return this.remoteClient.ProcessRequest<BasicResponse>(request);
        }

        /// <summary>
        /// All eight arguments, including both flags and startingGroup, are sent unchanged under
        /// their own names; nothing is validated on this side before the request goes out.
        /// </summary>
        public override async Task<StringResponse> CreateAccount(string email, string password, string firstName, string lastName, string username, bool newsletter, bool teamInterest, string startingGroup)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/CreateAccount");
            request.WithParameter("email", email);
            request.WithParameter("password", password);
            request.WithParameter("firstName", firstName);
            request.WithParameter("lastName", lastName);
            request.WithParameter("username", username);
            request.WithParameter("newsletter", newsletter);
            request.WithParameter("teamInterest", teamInterest);
            request.WithParameter("startingGroup", startingGroup);
            return await this.remoteClient.ProcessRequestWithSessionBypassAsync<StringResponse>(request);
        }

        public override AccountInfoResponse GetAccountInfo()
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetAccountInfo");
            return this.remoteClient.ProcessRequest<AccountInfoResponse>(request);
        }

        /// <summary>
        /// Unlike AuthenticateAsync, the caller provides the machine signature here instead of this
        /// connector reading it from platformInfo.
        /// </summary>
        public override GenericResponse<FullAccountInfo> GetFullAccountInfo(string machineSignature)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetFullAccountInfo");
            request.WithParameter("machineSignature", machineSignature);
            return this.remoteClient.ProcessRequest<GenericResponse<FullAccountInfo>>(request);
        }

        public override BrainListResponse GetBrainsList()
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetBrainsList");
            return this.remoteClient.ProcessRequest<BrainListResponse>(request);
        }

        public override SyncEligibilityResponse GetSyncEligibility(Guid brainId, DateTime clientTime)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetSyncEligibility");
            request.WithParameter("brainId", brainId);
            request.WithParameter("clientTime", clientTime);
            // Every eligibility check carries this fixed syncFrameworkVersion, so callers cannot
            // send another value. clientTime is passed as given, with no conversion here.
            request.WithParameter("syncFrameworkVersion", 12);
            return this.remoteClient.ProcessRequest<SyncEligibilityResponse>(request);
        }

        public override GenericResponse<List<Guid>> GetSyncPointIds(Guid brainId, int start)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetSyncPointIds");
            request.WithParameter("brainId", brainId);
            // start is forwarded unchanged. No paging happens here, so the result is whatever list
            // a single response holds.
            request.WithParameter("start", start);
            return this.remoteClient.ProcessRequest<GenericResponse<List<Guid>>>(request);
        }

        public override async Task<GenericResponse<string>> GetShortUrl(Guid brainId, Guid? targetId, ShortUrlEntityType targetType)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetShortUrl");
            request.WithParameter("brainId", brainId);
            // targetId may be null and is attached as is, while targetType is attached as the enum
            // value itself.
            request.WithParameter("targetId", targetId);
            request.WithParameter("targetType", targetType);
            return await this.remoteClient.ProcessRequestAsync<GenericResponse<string>>(request);
        }

        public override async Task<BrainAccessResponse> GetBrainAccess(Guid brainId)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetBrainAccess");
            request.WithParameter("brainId", brainId);
            return await this.remoteClient.ProcessRequestAsync<BrainAccessResponse>(request);
        }

        public override async Task<BasicResponse> UpdateBrainAccess(Guid brainId, bool isPublic, List<BrainAccessor>? brainAccessors)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/UpdateBrainAccess");
            request.WithParameter("brainId", brainId);
            request.WithParameter("isPublic", isPublic);
            // The null-forgiving operator only silences the compiler's nullable warning, so a null
            // brainAccessors list still reaches WithParameter as null. The same holds for the
            // other nullable arguments marked with ! further down.
            request.WithParameter("brainAccessors", brainAccessors!);
            return await this.remoteClient.ProcessRequestAsync<BasicResponse>(request);
        }

        public override async Task<BasicResponse> SendVerificationLink(Guid userId)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/SendVerificationLink");
            request.WithParameter("userId", userId);
            return await this.remoteClient.ProcessRequestWithSessionBypassAsync<BasicResponse>(request);
        }

        public override async Task<BasicResponse> SendPasswordResetEmail(string username)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/SendPasswordResetEmail");
            request.WithParameter("username", username);
            return await this.remoteClient.ProcessRequestWithSessionBypassAsync<BasicResponse>(request);
        }

        public override BlobReadResponse GetServerSyncDeltaChunk(Guid syncId, long startOffset, int chunkSize)
        {
            // Download request for one slice of a sync's server delta. startOffset is a long so
            // positions beyond int range can be addressed, while the size of a single chunk stays
            // an int.
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetServerSyncDeltaChunk", RemoteRequestType.Download);
            request.WithParameter("syncId", syncId);
            request.WithParameter("startOffset", startOffset);
            request.WithParameter("chunkSize", chunkSize);
            return this.remoteClient.ProcessRequest<BlobReadResponse>(request);
        }

        public override async Task<BlobReadResponse> GetBrainThumbnail(Guid brainId)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetBrainThumbnail", RemoteRequestType.Download);
            request.WithParameter("brainId", brainId);
            return await this.remoteClient.ProcessRequestAsync<BlobReadResponse>(request);
        }

        public override StringResponse GetOAuth2Url(OAuth2ProviderType providerType)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetOAuth2Url", RemoteRequestType.Post);
            // The provider enum is cast to int before it is attached. Other enum arguments, such
            // as targetType, syncJobType and distributionChannel, are attached as enum values.
            request.WithParameter("providerType", (int)providerType);
            return this.remoteClient.ProcessRequest<StringResponse>(request);
        }

        public override CalendarSyncInfoResponse GetCalendarSyncInfo(Guid brainId)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetCalendarSyncInfo", RemoteRequestType.Post);
            request.WithParameter("brainId", brainId);
            return this.remoteClient.ProcessRequest<CalendarSyncInfoResponse>(request);
        }

        public override GenericResponse<PreSyncStatus> GetPreSyncStatus(Guid brainId, EntityQuery? entityQuery, Dictionary<Guid, AccessType> clientAccessors)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetPreSyncStatus", RemoteRequestType.Post);
            request.WithParameter("brainId", brainId);
            request.WithParameter("entityQuery", entityQuery!);
            // The whole dictionary of access types keyed by id is attached as one parameter.
            // Unlike entityQuery, it is declared non-nullable.
            request.WithParameter("clientAccessors", clientAccessors);
            return this.remoteClient.ProcessRequest<GenericResponse<PreSyncStatus>>(request);
        }

        public override BasicResponse SubmitSyncErrorReport(Guid syncId, string? exception)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/SubmitSyncErrorReport", RemoteRequestType.Post);
            request.WithParameter("syncId", syncId);
            request.WithParameter("exception", exception!);
            return this.remoteClient.ProcessRequest<BasicResponse>(request);
        }

        public override GenericResponse<List<GoogleCalendarCollection>> GetGoogleCalendars()
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetGoogleCalendars", RemoteRequestType.Post);
            return this.remoteClient.ProcessRequest<GenericResponse<List<GoogleCalendarCollection>>>(request);
        }

        public override BasicResponse AssociateGoogleCalendar(Guid brainId, Guid oAuth2AuthorizationId, string? calendarId)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/AssociateGoogleCalendar", RemoteRequestType.Post);
            request.WithParameter("brainId", brainId);
            request.WithParameter("oAuth2AuthorizationId", oAuth2AuthorizationId);
            // calendarId is nullable and, like the other nullable arguments, is passed through as
            // null when absent.
            request.WithParameter("calendarId", calendarId!);
            return this.remoteClient.ProcessRequest<BasicResponse>(request);
        }

        public override BasicResponse DisassociateGoogleCalendar(Guid brainId)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/DisassociateGoogleCalendar", RemoteRequestType.Post);
            request.WithParameter("brainId", brainId);
            return this.remoteClient.ProcessRequest<BasicResponse>(request);
        }

        public override async Task<GenericResponse<DateTime>> GetAttachmentModifiedDateTimeAsync(Guid brainId, Guid attachmentId)
        {
            // Posted and awaited. It returns only the attachment's timestamp, while
            // GetAttachmentFileAsync below fetches the content as a Download.
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetAttachmentModifiedDateTime", RemoteRequestType.Post);
            request.WithParameter("brainId", brainId);
            request.WithParameter("attachmentId", attachmentId);
            return await this.remoteClient.ProcessRequestAsync<GenericResponse<DateTime>>(request);
        }

        public override async Task<BlobReadResponse> GetAttachmentFileAsync(Guid brainId, Guid attachmentId)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetAttachmentFile", RemoteRequestType.Download);
            request.WithParameter("brainId", brainId);
            request.WithParameter("attachmentId", attachmentId);
            return await this.remoteClient.ProcessRequestAsync<BlobReadResponse>(request);
        }

        public override BasicResponse RemoveExternalAccount(Guid oAuth2AuthorizationId)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/RemoveExternalAccount", RemoteRequestType.Post);
            request.WithParameter("oAuth2AuthorizationId", oAuth2AuthorizationId);
            return this.remoteClient.ProcessRequest<BasicResponse>(request);
        }

        public override BasicResponse SubmitDiagnosticBundle(Stream bundleStream)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/SubmitDiagnosticBundle", RemoteRequestType.Post);
            // The stream is attached under a fixed file name and is not disposed here, so
            // disposing it remains the caller's responsibility.
            request.WithStream("DiagnosticBundle.zip", bundleStream);
            // One of the two synchronous session-bypass calls in this connector; the other is
            // GetUnauthenticatedUpdateInfo.
            return this.remoteClient.ProcessRequestWithSessionBypass<BasicResponse>(request);
        }

        /// <summary>
        /// The caller chooses syncId. This method and the delta, status, commit, finalize,
        /// chunk-read and error-report methods all refer to a sync only by that argument.
        /// entityQuery and attachmentsToRevert may be null and are sent as null.
        /// </summary>
        public override GenericResponse<AccessType> InitializeSync(Guid syncId, Guid brainId, EntityQuery? entityQuery, SyncJobType syncJobType, List<Guid>? attachmentsToRevert, bool isLightSync)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/InitializeSync");
            request.WithParameter("syncId", syncId);
            request.WithParameter("brainId", brainId);
            request.WithParameter("entityQuery", entityQuery!);
            request.WithParameter("syncJobType", syncJobType);
            request.WithParameter("isLightSync", isLightSync);
            request.WithParameter("attachmentsToRevert", attachmentsToRevert!);
            return this.remoteClient.ProcessRequest<GenericResponse<AccessType>>(request);
        }

        public override BasicResponse WriteClientSyncDeltaChunk(Guid syncId, byte[] buffer, int chunkIndex, int length, long totalBytesSent)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/WriteClientSyncDeltaChunk", RemoteRequestType.Post);
            // Every chunk is attached under the same fixed file name, with buffer and length
            // handed over together. Only chunkIndex and totalBytesSent tell one chunk's request
            // from another's.
            request.WithFile("local.brz", buffer, length);
            request.WithParameter("syncId", syncId);
            request.WithParameter("chunkIndex", chunkIndex);
            request.WithParameter("totalBytesSent", totalBytesSent);
            return this.remoteClient.ProcessRequest<BasicResponse>(request);
        }

        public override BasicResponse InitializeClientSyncDelta(Guid syncId, long deltaLength)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/InitializeClientSyncDelta", RemoteRequestType.Post);
            request.WithParameter("syncId", syncId);
            // deltaLength is a long, like startOffset in GetServerSyncDeltaChunk, so a delta
            // larger than int range can be announced.
            request.WithParameter("deltaLength", deltaLength);
            return this.remoteClient.ProcessRequest<BasicResponse>(request);
        }

        public override BasicResponse FinalizeClientSyncDelta(Guid syncId, int chunkCount, string md5)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/FinalizeClientSyncDelta", RemoteRequestType.Post);
            request.WithParameter("syncId", syncId);
            request.WithParameter("chunkCount", chunkCount);
            // md5 is forwarded as the caller's string. No hash is computed or checked here.
            request.WithParameter("md5", md5);
            return this.remoteClient.ProcessRequest<BasicResponse>(request);
        }

        public override SyncStatusResponse GetCurrentSyncStatus(Guid syncId)
        {
            // Uses the default request type and returns synchronously, so a caller checking on
            // progress gets one status snapshot per call.
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetCurrentSyncStatus");
            request.WithParameter("syncId", syncId);
            return this.remoteClient.ProcessRequest<SyncStatusResponse>(request);
        }

        public override BasicResponse CommitSyncPoints(Guid syncId)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/CommitSyncPoints");
            request.WithParameter("syncId", syncId);
            return this.remoteClient.ProcessRequest<BasicResponse>(request);
        }

        public override GenericResponse<SyncFinalizationResponse> FinalizeSync(Guid syncId, bool doesClientNeedNewSyncPoint)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/FinalizeSync");
            request.WithParameter("syncId", syncId);
            // The flag is sent as given; the sync's outcome comes back inside the wrapped
            // SyncFinalizationResponse.
            request.WithParameter("doesClientNeedNewSyncPoint", doesClientNeedNewSyncPoint);
            return this.remoteClient.ProcessRequest<GenericResponse<SyncFinalizationResponse>>(request);
        }

        public override GenericResponse<List<AttachmentSearchResult>> GetAttachmentSearchResults(Guid brainId, string query)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetAttachmentSearchResults", RemoteRequestType.Post);
            request.WithParameter("brainId", brainId);
            // The query text is posted unchanged, with no trimming or empty check, together with
            // the brain it searches.
            request.WithParameter("query", query);
            return this.remoteClient.ProcessRequest<GenericResponse<List<AttachmentSearchResult>>>(request);
        }

        public override GenericResponse<UpdateInfo> GetAuthenticatedUpdateInfo(DistributionChannel distributionChannel)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetAuthenticatedUpdateInfo");
            // Goes through the normal session path, whereas GetUnauthenticatedUpdateInfo below
            // uses session bypass and also sends the license and offer flags.
            request.WithParameter("distributionChannel", distributionChannel);
            return this.remoteClient.ProcessRequest<GenericResponse<UpdateInfo>>(request);
        }

        public override GenericResponse<UpdateInfo> GetUnauthenticatedUpdateInfo(DistributionChannel distributionChannel, bool hasPerpetualLicense, bool isPaidUpgradeOffer)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/GetUnauthenticatedUpdateInfo");
            request.WithParameter("distributionChannel", distributionChannel);
            request.WithParameter("hasPerpetualLicense", hasPerpetualLicense);
            request.WithParameter("isPaidUpgradeOffer", isPaidUpgradeOffer);
            return this.remoteClient.ProcessRequestWithSessionBypass<GenericResponse<UpdateInfo>>(request);
        }

        public override GenericResponse<AccountStatus> UpdateAccountStatus(bool isActive)
        {
            RemoteRequest request = this.remoteClient.CreateRequest("ServerLogic/UpdateAccountStatus");
            // The resulting AccountStatus comes back wrapped in a GenericResponse.
            request.WithParameter("isActive", isActive);
            return this.remoteClient.ProcessRequest<GenericResponse<AccountStatus>>(request);
        }
    }
}
