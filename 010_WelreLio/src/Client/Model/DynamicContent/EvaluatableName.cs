// IEvaluatable: the filter conditions of Client/Database/Filters and Storage/Entities/Filters implement it and
// name it without importing its namespace; it stands in Client/Model/DynamicContent/DynamicContent.cs.
global using IEvaluatable = WelreLio.Client.Model.DynamicContent.IEvaluatable;
