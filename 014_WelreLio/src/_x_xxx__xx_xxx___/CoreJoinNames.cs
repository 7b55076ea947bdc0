// Names the scrambled core copy (this folder) gives to built types.
// __x_x___x_xx__xxx__x_: the brain a path resolver factory, the blob store, the data connection manager and a data
// exchange job are handed (its IBrainFilePathResolverFactory is Core/Files/IBrainFilePathResolverFactory.cs,
// which takes a BrainDescriptor): the brain descriptor of the data connections, WelreLio.Data.Sqlite.BrainDescriptor.
global using __x_x___x_xx__xxx__x_ = WelreLio.Data.Sqlite.BrainDescriptor;
// __x__xxx_xxxxxxxx_xxx_xx: the resolver such a factory creates (IBrainFilePathResolver in both readable copies).
global using __x__xxx_xxxxxxxx_xxx_xx = WelreLio.Core.IBrainFilePathResolver;
// _xx_xx__xx__x_xxxxxxxxx_: a data exchange job's sync state, made with its NewSyncPointDateTime (and, in 010's exchange
// code, with BrainId, WindowOpenDateTime and WindowCloseDateTime): the sync window, as the readable DataExchangeJob
// (DataExchange/Jobs) stamps its sync point the same way; WelreLio.Synchronization.DataExchange.SyncWindow holds these.
global using _xx_xx__xx__x_xxxxxxxxx_ = WelreLio.Synchronization.DataExchange.SyncWindow;
