// Join: EntityQuery, the sync window the client's sync code (SyncNegotiator, ClientSyncJob, SyncJobStore, the
// orchestrator, the pre-sync status and the scrambled sync messages) names, is declared by no file;
// the core's built SyncWindow is the same window member for member (brain id, window open and close times, new
// sync point time, common and additional common sync points, under the same data-member names), so the client
// names it.
global using EntityQuery = WelreLio.Synchronization.DataExchange.SyncWindow;
