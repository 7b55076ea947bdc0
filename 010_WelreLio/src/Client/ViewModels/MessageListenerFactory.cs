/*
 * Scans the executing assembly once, at construction, for handler methods, then drives a
 * generation run for a BrainProvider. Methods whose only parameter is a BrainProvider go into
 * messengerRegistrations. Methods that take a BrainProvider and an Entity subclass go into
 * listeners, keyed by that entity type. CreateBrainProvider calls the first group, then feeds each
 * entity type in a fixed order to its handlers. Each handler runs in its own read-write scope,
 * whose changes are submitted before the next handler starts.
 */
namespace WelreLio.Client.ViewModels;

public sealed class MessageListenerFactory
{
    private readonly IDependencyResolver dependencyResolver;
    private readonly IBrainDataConnectionManager brainDataConnectionManager;
    private readonly IClientDependencyConfiguration dependencyConfiguration;
    private readonly IDatabaseConnectionManager databaseConnectionManager;

    /// <summary>
    /// Maps entity type to handler instance to method. Lookups use the exact parameter type.
    /// </summary>
    private readonly Dictionary<Type, Dictionary<object, MethodInfo>> listeners = new Dictionary<Type, Dictionary<object, MethodInfo>>();
    private readonly List<Tuple<object, MethodInfo>> messengerRegistrations = new List<Tuple<object, MethodInfo>>();

    public MessageListenerFactory(IDependencyResolver dependencyResolver, IBrainDataConnectionManager brainDataConnectionManager, IClientDependencyConfiguration dependencyConfiguration, IDatabaseConnectionManager databaseConnectionManager)
    {
        this.dependencyResolver = dependencyResolver;
        this.brainDataConnectionManager = brainDataConnectionManager;
        this.dependencyConfiguration = dependencyConfiguration;
        this.databaseConnectionManager = databaseConnectionManager;

        var types = Assembly.GetExecutingAssembly().GetTypes();

        foreach (var type in types)
        {
            // One type can register in both collections if it has both kinds of method.
            this.RegisterByAddGeneric(type);
            this.RegisterByTag(type);
        }
    }

    private void RegisterByTag(Type type)
    {
        // Abstract types and interfaces are skipped. A concrete BaseViewModel subclass matches
        // here through its OnPageLoaded override.
        if (type.IsAbstract)
        {
            return;
        }

        // GetMethods() returns public methods, including inherited ones.
        var allMethod = type.GetMethods().Where(_ => _.IsPublic && _.ReturnType == typeof(void)).ToList();

        if (allMethod.Count == 0)
        {
            return;
        }

        var methodWith1Param = allMethod.Where(_ => _.GetParameters().Length == 1 && _.GetParameters()[0].ParameterType == typeof(BrainProvider)).ToList();

        if (methodWith1Param.Count == 0)
        {
            return;
        }

        if (methodWith1Param.Count > 1)
        {
            // More than one matching method in a type is rejected at start-up.
            throw new Exception(Decrypt("~U3-o\"5\u0005\u0005R\u0016îâ®áýÐÁ\u0091ÈÍ©®±¨\u0091É\u009D\u0092\u008Anbp;DFEYZe#=z", ":U\u00ADõ,%-N\r") + type);
        }

        var method = methodWith1Param.Single();

        // The resolver supplies the instance later passed as the invoke target.
        var instance = this.dependencyResolver.GetInstance(type);
        this.messengerRegistrations.Add(new Tuple<object, MethodInfo>(instance, method));
    }

    private void RegisterByAddGeneric(Type type)
    {
        // Open generic types are skipped. If BaseType is null, the comparison is false, so those
        // types pass this check.
        if (type.ContainsGenericParameters || type.BaseType?.GenericTypeArguments.Length == 0)
        {
            return;
        }

        var allMethod = type.GetMethods().Where(_ => _.IsPublic && _.ReturnType == typeof(void)).ToList();

        if (allMethod.Count == 0)
        {
            return;
        }

        // Matches two-parameter methods. IsSubclassOf excludes Entity itself.
        var methodWith1Param = allMethod.Where(_ => _.GetParameters().Length == 2 && _.GetParameters()[0].ParameterType == typeof(BrainProvider) && _.GetParameters()[1].ParameterType.IsSubclassOf(typeof(Entity))).ToList();

        if (methodWith1Param.Count == 0)
        {
            return;
        }

        if (methodWith1Param.Count > 1)
        {
            throw new Exception(Decrypt("`[I'i$??\u000BL\u001C\u0014ä¨û÷îÏ\u008BÂË¯¤«¦¯Ã\u0087\u0094\u008Chhj5zL__\\\u001F)#t", "ÂtO¦\u0008\u0015äÜé") + type);
        }

        var method = methodWith1Param.Single();
        var notificationType = method.GetParameters()[1].ParameterType;

        // The inner dictionary is made the first time an entity type is seen.
        if (!this.listeners.ContainsKey(notificationType))
        {
            this.listeners.Add(notificationType, new Dictionary<object, MethodInfo>());
        }

        var instance = this.dependencyResolver.GetInstance(type);
        var dic = this.listeners[notificationType];
        dic.Add(instance, method);
    }

    public Tuple<List<ItemListFilter>, List<string>> CreateBrainProvider(BrainGenerationSetting setting)
    {
        var scopeManager = this.dependencyResolver.GetInstance<IDependencyManager>();

        // The scope is disposed when the method returns, after the whole run.
        using var scope = scopeManager.CreateScope(null);

        var brainProvider = new BrainProvider(setting, this.dependencyConfiguration, this.databaseConnectionManager);
        // One argument array is shared by every messenger call.
        var dataProviderParameter = new object[] { brainProvider };

        // Create listeners
        foreach (var registration in this.messengerRegistrations)
        {
            // "using var" inside the loop disposes each scope at the end of its iteration.
            using var brainConnection = this.brainDataConnectionManager.GetReadWriteScope(brainProvider.BrainDataConnectionProviderId);

            brainProvider.CreateListener(brainConnection, () =>
            {
                registration.Item2.Invoke(registration.Item1, dataProviderParameter);
            });

            // Submitted after CreateListener has already cleared the provider's connection.
            brainConnection.SubmitPendingChange();
        }

        // First generation!!!
        this.FirstGeneration<BlockStorage>(brainProvider);
        this.FirstGeneration<Customer>(brainProvider);
        this.FirstGeneration<FileTable>(brainProvider);
        this.FirstGeneration<FileBundle>(brainProvider);
        this.FirstGeneration<FileTableHasFileBundle>(brainProvider);
        this.FirstGeneration<FileBundleHasStorageFile>(brainProvider);
        this.FirstGeneration<StorageFile>(brainProvider);
        this.FirstGeneration<StorageCategoryStorageFile>(brainProvider);
        this.FirstGeneration<StorageFileHasPart>(brainProvider);
        this.FirstGeneration<StorageCategory>(brainProvider);
        this.FirstGeneration<StorageFolder>(brainProvider);

        // This runs only for a newly created local database, after every handler has run.
        if (brainProvider.BrainProviderNonCacheLocalDatabase.IsCreateNewDatabase())
        {
            Downloader.AddNewBrainToDatabase(new AddNewBrainToDatabaseParameter(brainProvider.BrainProviderNonCacheLocalDatabase));
        }

        // FactoryList is returned as the provider's own list; OperationList is copied into a new
        // list.
        return new Tuple<List<ItemListFilter>, List<string>>(brainProvider.FactoryList, brainProvider.OperationList.ToList());
    }

    private void FirstGeneration<T>(BrainProvider brainProvider) where T : Entity, new()
    {
        // Types with no handler are skipped without logging.
        if (!this.listeners.ContainsKey(typeof(T)))
        {
            return;
        }

        foreach (var registration in this.listeners[typeof(T)])
        {
            using var brainConnection = this.brainDataConnectionManager.GetReadWriteScope(brainProvider.BrainDataConnectionProviderId);

            brainProvider.CreateListener(brainConnection, () =>
            {
                // The count is taken before enumerating, for progress reporting only.
                var total = brainConnection.CountEntityByDataScanningSetting<T>();
                var processCount = 0;

                var entityList = brainConnection.GetEntityByDataScanningSetting<T>();

                foreach (var data in entityList)
                {
                    var invokeParam = new object[] { brainProvider, data };
                    registration.Value.Invoke(registration.Key, invokeParam);
                    processCount++;

                    // With a total of 2500, progress is logged and saved at 1000 (40.00) and 2000
                    // (80.00). The remaining 500 are saved after the loop. An empty set never
                    // reaches this division.
                    if (processCount % 1000 == 0)
                    {
                        Logger.Log($"{registration.Key}{Decrypt("Ö\u009Bj~3", "")}{typeof(T)}{Decrypt("üí", "§\u008Ff)Â")}{processCount:N0}{Decrypt("\u0019/!n", "\u0099\t*l7")}{total:N0}{Decrypt("\u0015\u0014", "ÓT0Üí\u0012&1+ÅÆ\u0001-")}{(processCount * 100d / total):N2}{Decrypt("\\©", "5Mì\nÂQøÓ")}");
                        brainConnection.SubmitPendingChange();
                    }
                }

                Logger.Log($"{registration.Key}{Decrypt("\u0096Û«¹ò", "ã\u001BòÄ\u008CT")}{typeof(T)}{Decrypt("N[ÁæýçòÀØÖ", "ÈJ\u0087Ù¹âf\\\u0080?")}");
            });

            // This saves whatever the periodic submits left pending.
            brainConnection.SubmitPendingChange();
        }

        // This is logged once all handlers for T have finished.
        Logger.Log($"{Decrypt("h\\[\u001E&#>*\r\r\u001B\u0013]âäà¹", "Ù¿T;ØS")}{typeof(T)}");
    }

    private static string Decrypt(string cipherText, string key)
    {
        char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = cipherText.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((keyChar + (i * 7)) % 255));
        }

        return new string(chars);
    }

    private static readonly ILogger Logger = LogManager.GetLogger(Decrypt("ÁôÆèÃÙÖ¨ã\u0097´\u0090\u008CÞ³\u009Frl]uVLWEW15}\u001E\0\u001C\u000E?\u0013ðîõëÉÓ×áÝ°¡\u0083\u00AD±\u0088\u0088\u0086", "ÅAk#\u0092ðÐ%¥\u000B"));
}
