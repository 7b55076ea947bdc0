// Files of every part name the core's model types without importing WelreLio.Core.Model (their own imports name
// namespaces that hold other copies, or none): the names reach the built types here.
global using IAttachmentSource = WelreLio.Core.Model.IAttachmentSource;
global using Thought = WelreLio.Core.Model.Thought;
// BrainEntity: the entities' base as their callers name it (they cast thoughts to it for Id, BrainId and the dates);
// Link configures "the shared BrainEntity columns" through SyncEntityBase.
global using BrainEntity = WelreLio.Core.Model.SyncEntityBase;
// ___x__xxx_x_xxxx_x_x_: the entities' base under its scrambled name (the entity copies beside EntityBase derive from it and call its Configure).
global using ___x__xxx_x_xxxx_x_x_ = WelreLio.Core.Model.SyncEntityBase;
// BrainEntityBase: the brain rows' base as the BrainUser copies name it (they configure it by OnModelCreating / ConfigureModel).
global using BrainEntityBase = WelreLio.Core.Data.BrainDataInfo;
