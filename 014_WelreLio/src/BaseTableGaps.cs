// Gap: the base of the table models in namespace WelreLio (FieldDefinition, FieldInstance: "the shared base
// configuration" their Configure hands the entity builder to) and the field definition's data type, declared nowhere
// under these names: FieldDefinition and FieldInstance are the versions of BrainOs/Processing/WelreLioProcess.cs's
// FieldDefinitionEntity and FieldInstanceEntity (the same tables, columns and configuration), whose base is
// BrainDatabaseEntity and whose DataType is a FieldDataType (the enum PropertyValueType).
global using BaseTable = WelreLio.BrainOs.Processing.BrainDatabaseEntity;
global using DataTypeType = WelreLio.Core.Model.PropertyValueType;
