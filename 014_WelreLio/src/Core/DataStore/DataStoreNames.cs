// The sync data store as the file stores, markers and touchers of the other namespaces name it
// (their imports do not reach WelreLio.Core.DataStore).
global using ISyncDataStore = WelreLio.Core.DataStore.ISyncDataStore;
