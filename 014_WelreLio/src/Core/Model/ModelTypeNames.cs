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
// The scrambled copy of WelreLio.Core.Models (folder _x_xx__xx_____xxx___x__x/____xx__xxxx__x__x_xx_x) names its enums so
// (its UserInfo is Core/Models/AccountInfo.2.cs; its grant record's access reads None/Reader/Writer/Owner/PublicReader).
global using _xxx_x__xxxxx____x_x = WelreLio.Core.Models.AccessLevel;
// __xx__xxxx_xx__xx__x__: a field definition's data type under its scrambled name (its callers read .Integer).
// FieldDataType: the same enum (Text 1 ... Boolean 5); its file Core/Enums/FieldDataType.cs is listed as a copy of it, and
// BrainOs/Processing/WelreLioProcess.cs (FieldDefinitionEntity.DataType) names it so.
global using FieldDataType = WelreLio.Core.Model.PropertyValueType;
// _x__xxx__xxxx__x__xxxxxx: the entities' base in another scrambled copy (its callers cast links and attachments to it, and call its Configure);
// ___x____x_xx_x__x_x_xx: AuthProviderType there (that copy's AccountInfo is Core/Models/AccountInfo.2.cs).
global using _x__xxx__xxxx__x__xxxxxx = WelreLio.Core.Model.SyncEntityBase;
global using ___x____x_xx_x__x_x_xx = WelreLio.Core.Models.AuthProviderType;
// _x_xxx___xxxx_xx__xx_xxx: the entities' base in a third scrambled copy (its BrainSetting is Core/Models/BrainSetting.2.cs).
global using _x_xxx___xxxx_xx__xx_xxx = WelreLio.Core.Model.SyncEntityBase;
// BrainVisibility: the one brain visibility, as BrainHeader (WelreLio.Core.Brains) names it without importing WelreLio.Core.Model.
global using BrainVisibility = WelreLio.Core.Model.BrainVisibility;
