/*
 * Declares the abstract set of server-logic operations that RemoteServerLogicConnectorFactory
 * hands out, typed as this base. RemoteServerLogicConnector implements every member by sending one
 * remote request. Members mix synchronous results with Task-returning ones, and every member
 * except IsServerAvailable returns a response object rather than a bare value. Members that act on
 * a running sync, such as InitializeSync, the client delta upload trio, GetCurrentSyncStatus,
 * CommitSyncPoints and FinalizeSync, identify it only through a syncId argument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Api;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;

namespace WelreLio.Client.Connectors
{
    /// <summary>
    /// Holds no state or shared code, so every implementation must override all members.
    /// </summary>
    public abstract class ServerLogicConnectorBase
    {
        /// <summary>
        /// The only member returning a plain bool. The remote implementation asks its client
        /// directly without building a ServerLogic request.
        /// </summary>
        public abstract bool IsServerAvailable();
        public abstract GenericResponse<bool> DoesBrainExist(Guid brainId);
        /// <summary>
        /// Takes no machine signature, because the remote implementation adds one itself from its
        /// platform info.
        /// </summary>
        public abstract Task<AuthenticationResponse> AuthenticateAsync(string usernameOrEmailAddress, string password);
        public abstract SyncEligibilityResponse GetSyncEligibility(Guid brainId, DateTime clientTime);
        public abstract AccountInfoResponse GetAccountInfo();
        /// <summary>
        /// Here, unlike AuthenticateAsync, the caller supplies the machine signature.
        /// </summary>
        public abstract GenericResponse<FullAccountInfo> GetFullAccountInfo(string machineSignature);
        public abstract BasicResponse DeleteRemoteBrain(Guid brainId);
        public abstract Task<StringResponse> CreateAccount(string email, string password, string firstName, string lastName, string username, bool newsletter, bool teamInterest, string startingGroup);
        public abstract Task<GenericResponse<string>> GetShortUrl(Guid brainId, Guid? targetId, ShortUrlEntityType targetType);
        public abstract Task<BrainAccessResponse> GetBrainAccess(Guid brainId);
        public abstract Task<BasicResponse> UpdateBrainAccess(Guid brainId, bool isPublic, List<BrainAccessor>? brainAccessors);
        public abstract BrainListResponse GetBrainsList();
        public abstract GenericResponse<List<Guid>> GetSyncPointIds(Guid brainId, int start);
        public abstract Task<BasicResponse> SendPasswordResetEmail(string username);
        public abstract Task<BasicResponse> SendVerificationLink(Guid userId);
        /// <summary>
        /// Reads one chunk of a sync's server-side delta at a long byte offset. The remote
        /// implementation fetches it as a Download request.
        /// </summary>
        public abstract BlobReadResponse GetServerSyncDeltaChunk(Guid syncId, long startOffset, int chunkSize);
        public abstract Task<BlobReadResponse> GetBrainThumbnail(Guid brainId);
        public abstract StringResponse GetOAuth2Url(OAuth2ProviderType providerType);
        public abstract CalendarSyncInfoResponse GetCalendarSyncInfo(Guid brainId);
        public abstract GenericResponse<PreSyncStatus> GetPreSyncStatus(Guid brainId, EntityQuery? entityQuery, Dictionary<Guid, AccessType> clientAccessors);
        public abstract BasicResponse SubmitSyncErrorReport(Guid syncId, string? exception);
        public abstract GenericResponse<List<GoogleCalendarCollection>> GetGoogleCalendars();
        public abstract BasicResponse AssociateGoogleCalendar(Guid brainId, Guid oAuth2AuthorizationId, string? calendarId);
        public abstract BasicResponse DisassociateGoogleCalendar(Guid brainId);
        public abstract Task<GenericResponse<DateTime>> GetAttachmentModifiedDateTimeAsync(Guid brainId, Guid attachmentId);
        public abstract Task<BlobReadResponse> GetAttachmentFileAsync(Guid brainId, Guid attachmentId);
        public abstract BasicResponse RemoveExternalAccount(Guid oAuth2AuthorizationId);
        public abstract BasicResponse SubmitDiagnosticBundle(Stream bundleStream);
        /// <summary>
        /// entityQuery and attachmentsToRevert may be null, and the result carries an AccessType.
        /// </summary>
        public abstract GenericResponse<AccessType> InitializeSync(Guid syncId, Guid brainId, EntityQuery? entityQuery, SyncJobType syncJobType, List<Guid>? attachmentsToRevert, bool isLightSync);
        /// <summary>
        /// Client delta upload members: this one announces a total length, the next carries one
        /// indexed chunk with a running byte total, and the third closes with the chunk count and
        /// an md5 string.
        /// </summary>
        public abstract BasicResponse InitializeClientSyncDelta(Guid syncId, long deltaLength);
        public abstract BasicResponse WriteClientSyncDeltaChunk(Guid syncId, byte[] buffer, int chunkIndex, int length, long totalBytesSent);
        public abstract BasicResponse FinalizeClientSyncDelta(Guid syncId, int chunkCount, string md5);
        public abstract SyncStatusResponse GetCurrentSyncStatus(Guid syncId);
        public abstract BasicResponse CommitSyncPoints(Guid syncId);
        public abstract GenericResponse<SyncFinalizationResponse> FinalizeSync(Guid syncId, bool doesClientNeedNewSyncPoint);
        public abstract GenericResponse<List<AttachmentSearchResult>> GetAttachmentSearchResults(Guid brainId, string query);

        /// <summary>
        /// Two update-info variants: the authenticated one takes only the channel, while the
        /// unauthenticated one also takes license and offer flags. The remote implementation sends
        /// only the latter through session bypass.
        /// </summary>
        public abstract GenericResponse<UpdateInfo> GetAuthenticatedUpdateInfo(DistributionChannel distributionChannel);
        public abstract GenericResponse<UpdateInfo> GetUnauthenticatedUpdateInfo(DistributionChannel distributionChannel, bool hasPerpetualLicense, bool isPaidUpgradeOffer);
        public abstract GenericResponse<AccountStatus> UpdateAccountStatus(bool isActive);
    }
}
