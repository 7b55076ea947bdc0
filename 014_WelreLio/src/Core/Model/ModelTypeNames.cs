// Files of every part name the core's model types without importing WelreLio.Core.Model (their own imports name
// namespaces that hold other copies, or none): the names reach the built types here.
global using IAttachmentSource = WelreLio.Core.Model.IAttachmentSource;
global using Thought = WelreLio.Core.Model.Thought;
// BrainEntity: the entities' base as their callers name it (they cast thoughts to it for Id, BrainId and the dates);
// Link configures "the shared BrainEntity columns" through SyncEntityBase.
global using BrainEntity = WelreLio.Core.Model.SyncEntityBase;
