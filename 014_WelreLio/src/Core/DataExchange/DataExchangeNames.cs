// The loggable that the data exchange loggers read (BrainId, JobId): the jobs, requests and
// contexts of the other namespaces name it without a using of WelreLio.Core.DataExchange.
global using IDataExchangeLoggable = WelreLio.Core.DataExchange.IDataExchangeLoggable;
// The level the jobs and loggers name DataExchangeLogLevel is the one IDataExchangeLogger takes as LogMessageType.
global using DataExchangeLogLevel = WelreLio.Core.DataExchange.LogMessageType;
// The job, logger and logger provider that the jobs, importers and providers of the other namespaces name.
global using IDataExchangeJob = WelreLio.Core.DataExchange.IDataExchangeJob;
// The sync job that the contexts of the other namespaces (SyncJobContext) name without a using of WelreLio.Core.DataExchange.
global using ISyncJob = WelreLio.Core.DataExchange.ISyncJob;
global using IDataExchangeLogger = WelreLio.Core.DataExchange.IDataExchangeLogger;
global using IDataExchangeLoggerProvider = WelreLio.Core.DataExchange.IDataExchangeLoggerProvider;
// The sync outcome ISyncJob names (without a using of WelreLio.Core.Enums) is the one enum declared.
global using SyncResult = WelreLio.Core.Enums.SyncResult;
