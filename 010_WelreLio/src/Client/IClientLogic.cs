/*
 * Declares the client's central operations, most of them keyed by a client token and a brain id.
 * They cover opening, reloading, saving, purging and closing brains, brain access setup and access
 * codes, service points and client lists. They also cover sync names and history, per-client
 * settings such as text zoom, and change-request expiry. Operations that can fail report this
 * through a bool result with out values, often an error string, or through result types.
 * BrainSharingUrlAsync is the only asynchronous member.
 */
using WelreLio.Client.BrainAccess;
using WelreLio.Client.Clients;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Model;
using WelreLio.Core.Operations;
using System.Threading.Tasks;

namespace WelreLio.Client
{
	public partial interface IClientLogic
	{
		List<Guid> AddFileAccess(Guid clientToken, Guid brainId);

		void AlertCPExpired(
			Guid clientToken,
			Guid brainId,
			out string error,
			out string executableFilename);

		void AlertProductUpdated(
			Guid clientToken,
			Guid brainId,
			Guid productUpdateId);

		BrainAccessSetupResult BeginBrainAccessSetup(Guid brainAccessRequestId);

		/// <summary>
		/// The bool result carries the outcome, and error, moreInfoUrl, brainId and
		/// executableFilename are out values that the caller reads afterwards.
		/// </summary>
		bool CheckBrainAccessSetup(
			string code,
			out string error,
			out string moreInfoUrl,
			out Guid brainId,
			out string executableFilename);

		/// <summary>
		/// Same check, also handing back welrelio that was set up.
		/// </summary>
		bool CheckBrainAccessSetup(
			string code,
			out string error,
			out string moreInfoUrl,
			out Guid brainId,
			out string executableFilename,
			out Brain brain);

		BrainConnection CheckUserCredentials(Guid brainId, Guid clientToken);

		void ClearAttachmentBrainIdsAccess(
			Guid clientToken,
			Guid brainId,
			List<Guid> relatedBrainIds);

		string ClientIdUrl(Guid clientToken);

		ClosingClientResult ClosingClient(Guid clientToken);

		EditAttachmentSecondaryRefsResult ClosingPropertiesWindow(Guid nodToken, Guid thoughtID);

		void CommitDataExchange(IDataExchangeJob job);

		void CompleteTask();

		/// <summary>
		/// This overload takes the Brain itself, while the next one identifies it by client token
		/// and brain id.
		/// </summary>
		void ExecuteCommand(Brain brain, BrainCommand command);

		void ExecuteCommand(Guid clientToken, Guid brainId, BrainCommand command);

		string GetBrainPath(Guid clientToken, Guid brainId);

		IReadOnlyCollection<ClientInfo> AllClients { get; }

		IReadOnlyCollection<ClientBrainInfo> ClientBrainInfos { get; }

		IReadOnlyCollection<Brain> Currents { get; }

		void UpdateChangeRequestExpires(Brain brain, DateTime expires);

		void ForEachClient(Brain brain, Action<ClientInfo> action);

		Brain GetBrain(Guid clientToken, Guid brainId, bool create);

		void CloseBrain(Brain brain);

		bool IsBrainOpen(Guid clientToken, Guid brainId);

		bool GotoThought(
			Guid brainId,
			Guid thoughtId,
			out string error);

		int GetClientCount();

		bool HasOpenBrains();

		void RefreshClients();

		void ResetVolatileBrainData(Guid clientToken);

		List<ServicePoint> GetServicePoints();

		void SaveServicePoints();

		List<string> GetRecentBrainNames();

		List<ClientInfo> GetClientInfos();

		void ReloadClients(List<ClientInfo> clients, ReloadMode mode);

		/// <summary>
		/// The three include flags select whether offline, closed and remote connections are part
		/// of the returned list.
		/// </summary>
		List<BrainConnection> GetBrainConnections(
			Guid clientToken,
			bool includeOffline,
			bool includeClosed,
			bool includeRemote);

		ServicePoint GetCurrentServicePoint();

		void SetCurrentServicePoint(ServicePoint servicePoint);

		/// <summary>
		/// Follows the Try pattern: the bool tells whether value parsed, and clientToken is
		/// meaningful only when it is true.
		/// </summary>
		bool TryParseClientToken(string value, out Guid clientToken);

		void RegisterAccount();

		void RemoveClientBrainInfo(ClientBrainInfo clientBrainInfo);

		void ResetBrainSyncName(Guid clientToken, Guid brainId);

		bool IsSyncing(Brain brain);

		void SaveBrain(Brain brain);

		void LogBrainEvent(BrainEventKind kind, Guid brainId, string message);

		void SetBrainFilter(BrainFilter.Settings filter, Guid sessionToken);

		void SetBrainOnLine(Guid brainId, bool online);

		ServicePoint GetServicePoint(Guid servicePointId);

		/// <summary>
		/// Try pattern again: syncId is meaningful only when the bool result is true.
		/// </summary>
		bool TrySetBrainSyncName(Guid clientToken, string syncName, out Guid syncId);

		Task<string> BrainSharingUrlAsync(BrainConnection connection);

		bool IsServicePointReachable(ServicePoint servicePoint);

		void RestartClient(Guid clientToken);

		/// <summary>
		/// notify defaults to true, so a caller must pass false explicitly to reload without
		/// notifying.
		/// </summary>
		void ReloadBrain(
			Brain brain,
			string reloadingReason,
			ReloadMode mode,
			bool notify = true);

		ServicePoint AddServicePoint(string name, string value);

		BrainConnection FindBrainConnection(Guid clientToken, string brainName);

		/// <summary>
		/// Fills both subject lists as out values, and the bool tells whether parsing succeeded.
		/// </summary>
		bool TryParseSubjects(
			string value,
			out List<Subject> subjects,
			out List<CurrentSubject> currentSubjects);

		List<SyncRecord> GetSyncHistory(Guid brainId);

		bool RegisterAccessCode(
			string accessCode,
			string commonName,
			Guid clientToken,
			out string error,
			out Guid brainId);

		void AttachClientBrainInfo(Brain brain, ClientBrainInfo clientBrainInfo);

		/// <summary>
		/// The progress callback receives int values while the purge runs.
		/// </summary>
		PurgeResult PurgeBrain(Brain brain, Action<int> progress);

		/// <summary>
		/// The zoom percent is read and set per client token, not per brain.
		/// </summary>
		int GetTextZoomPercent(Guid clientToken);

		void SetTextZoomPercent(Guid clientToken, int percent);

		DateTime GetChangeRequestExpires(Guid brainId);

		void SetChangeRequestExpires(Guid clientToken, Guid brainId, DateTime expires);

		string GetBrainName(Guid brainId);

		void SetBrainAlert(
			Guid clientToken,
			Guid brainId,
			string alertText);

		/// <summary>
		/// Same signature as IBrainAccessEntryProvider.GetBrainAccessEntry.
		/// </summary>
		BrainAccessEntry GetBrainAccessEntry(
			Guid clientToken,
			Guid brainId,
			List<Guid> relatedBrainIds);
	}
}
