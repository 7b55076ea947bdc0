// Entity: the entities' base as the client's files name it (they cast thoughts, links, calendar events and sync
// points to it for Id); no file declares it: joined to the core's SyncEntityBase.
global using Entity = WelreLio.Core.Model.SyncEntityBase;
