/*
 * Brings the locally stored client data up to the version the code expects, one numbered step at a
 * time. A version number kept in the settings object is compared with a fixed latest number.
 * RunDataMigrations finds the private methods tagged with MigrationVersionAttribute by reflection,
 * runs those numbered above the stored version in ascending order, and then records the latest
 * number. Most steps follow the same pattern: they read the brain and user records from the client
 * store, pair each brain with its user, build an access object, and rewrite rows through a
 * per-brain connection, logging and swallowing failures one brain at a time. MigrateSchema and
 * RunDataMigrations both do nothing unless the application context's mode property equals Local,
 * and nothing here orders the two, so the caller chooses which runs first. Log texts, keys and
 * search patterns are stored encoded and turned back into text by Decode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxx_x__xx_x____x_x___x.Welrelio.Sys;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xx__x_x_x_x__x___x__xxx._xx__x_xx_x____x_____;
using WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x;

namespace WelreLio._xx__x_x_x_x__x___x__xxx.__x____x_x____x__x_x__xx;

/// <summary>
/// Apart from the injected services, the class holds no state between calls and every step reads
/// current data fresh. Once a run has finished, a second call to RunDataMigrations does nothing,
/// because the stored version then equals LatestVersion.
/// </summary>
public sealed class ClientDataMigrations
{
    /// <summary>
    /// This is the upper bound of the step loop and the number written to settings after a run. It
    /// can be raised without adding a matching tagged method: versions with no method are skipped,
    /// but the stored number still jumps to the new value, so a step added later for that number
    /// would never run on such an install.
    /// </summary>
    private const int LatestVersion = 42;

    /// <summary>
    /// Only its mode property is read here. It gates MigrateSchema and RunDataMigrations, and any
    /// value other than Local turns both into no-ops.
    /// </summary>
    private readonly WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx _appContext;
    private readonly WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._x_xx__x___x____xx_x__x _pathProvider;
    private readonly _xx_x__x__xxx____x_x__x_ _folderProvider;
    private readonly WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x.IBrainFilePathResolverFactory _filePathResolverFactory;
    /// <summary>
    /// Holds the persisted version number that IsMigrationNeeded and RunDataMigrations compare with
    /// LatestVersion, and also the flag that MigrateToVersion35 sets. The version is read at the
    /// start of a run and written only at its end, so every step sees the value from before the
    /// run.
    /// </summary>
    private readonly __xx__x__xxxx_x___xxxxx_ _settings;
    private readonly WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_.IBrainDataConnectionManager _brainDataConnectionManager;
    private readonly WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_.ICoreBlobStore _blobStore;
    private readonly WelreLio._xx__x_x_x_x__x___x__xxx._xx__x_xx_x____x_____.___xx_xx_x_xxx__xx__xx_x _clientServices;
    private readonly IClientLogic _clientLogic;
    private readonly WelreLio._xx__x_x_x_x__x___x__xxx.__x__x__xx___x____xx_x_.IClientDataConnectionManager _clientDataConnectionManager;

    /// <summary>
    /// Only stores the injected services. No call is made on any of them until a public method
    /// runs, so construction touches no store or file.
    /// </summary>
    public ClientDataMigrations(WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx appContext, WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._x_xx__x___x____xx_x__x pathProvider, _xx_x__x__xxx____x_x__x_ folderProvider, WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x.IBrainFilePathResolverFactory filePathResolverFactory, __xx__x__xxxx_x___xxxxx_ settings, WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_.IBrainDataConnectionManager brainDataConnectionManager, WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_.ICoreBlobStore blobStore, WelreLio._xx__x_x_x_x__x___x__xxx._xx__x_xx_x____x_____.___xx_xx_x_xxx__xx__xx_x clientServices, IClientLogic clientLogic, WelreLio._xx__x_x_x_x__x___x__xxx.__x__x__xx___x____xx_x_.IClientDataConnectionManager clientDataConnectionManager)
    {
        _appContext = appContext;
        _pathProvider = pathProvider;
        _folderProvider = folderProvider;
        _filePathResolverFactory = filePathResolverFactory;
        _settings = settings;
        _blobStore = blobStore;
        _brainDataConnectionManager = brainDataConnectionManager;
        _clientServices = clientServices;
        _clientLogic = clientLogic;
        _clientDataConnectionManager = clientDataConnectionManager;
    }

    /// <summary>
    /// Tells a caller whether the stored version is behind, without applying the Local check that
    /// RunDataMigrations applies.
    /// </summary>
    public bool IsMigrationNeeded()
    {
        // The comparison is strictly less than. A stored 41 gives true and 42 gives false. A
        // number above 42 also gives false, so a newer stored version is left alone.
        return _settings.__x_______xx_x____xx__xx < LatestVersion;
    }

    /// <summary>
    /// Makes one call on a fresh client data connection and reports any failure only to the log. A
    /// caller cannot tell success from failure by return value or exception.
    /// </summary>
    public void MigrateSchema()
    {
        // Outside Local mode nothing is opened and nothing is logged.
        if (_appContext._xxx_xxxx____x_xx_xx_x != WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.____x_x___xxx__xx_____x_.Local)
        {
            return;
        }

        try
        {
            // The using block disposes the connection whether the call succeeds or throws, and
            // disposal happens before the catch below runs.
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                connection._xx_xx__x____xxxx__xxxx_();
            }
        }
        catch (Exception ex)
        {
            // The exception text is appended to the decoded message and logged. The exception is
            // not rethrown.
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("RfFICN('!v>\u0005\u001E\u0015\u0011ô§ùýõÏÏ\u0091ÙË²¨¹«\u0096\u0080\u009E\u0090Þrb4vKNBVJ l06\u0008\r\u0001\u0002]àêæø\u0080ÁÜÚÑãº£½ò\u0090ÜÆÁ#", "\u0004\u0002¹W\u000C") + $"{ex}", []), 81);
        }
    }

    /// <summary>
    /// Runs every tagged step whose version is above the stored one, in ascending order, and then
    /// records LatestVersion. Steps run one after another on the calling thread, and most of them
    /// catch and log their own failures.
    /// </summary>
    public void RunDataMigrations()
    {
        if (_appContext._xxx_xxxx____x_xx_xx_x != WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.____x_x___xxx__xx_____x_.Local)
        {
            return;
        }

        // The stored and latest numbers are logged even when there is nothing to do, because the
        // early return comes after this line.
        Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("\\siPB\\^`\u0014-=9\u000E\u000B'\u001D\rõäûõ\u0098\u0089", "yíÙÍ¤\u0007Õ01üW\u001FÉ") + $"{_settings.__x_______xx_x____xx__xx}" + Decode("", "") + $"{LatestVersion}", []), 93);
        // The run also stops here when the stored number is above LatestVersion, so steps are
        // never run for versions at or below the stored one.
        if (_settings.__x_______xx_x____xx__xx >= LatestVersion)
        {
            return;
        }

        // Kept in a local so the loop bounds stay fixed while the steps run. The setting itself is
        // written only after the loop.
        var currentVersion = _settings.__x_______xx_x____xx__xx;
        // Instance combined with NonPublic finds the private instance methods, so a step must be
        // non-public to be found. A public method carrying the attribute would be ignored.
        var methods = typeof(ClientDataMigrations).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        var migrations = new Dictionary<int, System.Reflection.MethodInfo>();

        foreach (var method in methods)
        {
            var attribute = method.GetCustomAttribute<MigrationVersionAttribute>();
            if (attribute != null)
            {
                // The indexer overwrites on a duplicate version number. If two methods carried the
                // same number, only the one reflection lists last would run.
                migrations[attribute.Version] = method;
            }
        }

        // Example: a stored 33 runs versions 34 through 42 in that order, and a stored 0 starts at
        // 1.
        for (var version = currentVersion + 1; version <= LatestVersion; version++)
        {
            // Numbers with no tagged method, such as 7, 8 and 10 through 18, are passed over
            // without logging.
            if (migrations.ContainsKey(version))
            {
                var migration = migrations[version];
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("%\u000BëâúôÆ\u0088ÂßÚ¶ª¦°\u008F\u0089Î\u0093\u0093v+d|RTGZRc", "ßpºlÙ,®ô/´¬r#®") + $"{version}", []), 114);
                // Reflection wraps any exception thrown by a step in TargetInvocationException,
                // and that exception leaves both this loop and this method. The remaining steps
                // then do not run and the stored version keeps its old value. The next run
                // therefore starts from the same place and repeats the steps that had already
                // finished.
                migration.Invoke(this, []);
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("Ce}sR@JR\u001D)\"5+\u0001\u0013\u0007\u001A\u0012£ìþê¿ÐÈÆÈ«¦¾÷", "") + $"{version}", []), 116);
            }
        }

        // Written once, after the loop. Steps that read the stored version, such as
        // MigrateToVersion29, therefore see the value from before this run.
        _settings.__x_______xx_x____xx__xx = LatestVersion;
    }

    /// <summary>
    /// Passes every record of one client-store type back to the connection, one call per record,
    /// and then makes one closing call. This step has no try/catch, so a failure here ends the
    /// whole run through Invoke.
    /// </summary>
    [MigrationVersion(6)]
    private void MigrateToVersion6()
    {
        using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
        {
            // All the per-record calls are made within a single connection lifetime.
            foreach (var record in connection._____x_xx_x__x__xx_x_x__<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._x_xx__xx_xx_xxx_xxx__x>())
            {
                connection._____x__xx__xxx_x___xxx(record);
            }

            // The closing call comes after every per-record call and before the connection is
            // disposed.
            connection._xx_x_xx__x___x__xx_x();
        }
    }

    /// <summary>
    /// For each brain that has a matching user, hands every attachment whose Type is UserBlocked to
    /// the blob store, together with an access object for that brain. Failures while reading brains
    /// and users, and failures inside one brain, are logged and the step carries on.
    /// </summary>
    [MigrationVersion(9)]
    private void MigrateToVersion9()
    {
        // Both lists start empty, so a failed read in the try below leaves the loop with nothing
        // to do rather than a null list. If only the user read fails, the brains stay filled but
        // no brain finds a user, so nothing changes.
        var brains = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
        var users = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx>();

        try
        {
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                brains = connection._____x_xx_x__x__xx_x_x__<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
                // GetUsers adds one synthesized entry to the users the store returns, so brains
                // keyed to that entry's value also find a match.
                users = GetUsers(connection);
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 149);
        }

        // i is used only for the progress numbers in the log line, i + 1 out of brains.Count.
        for (var i = 0; i < brains.Count; i++)
        {
            var brain = brains[i];
            // Users are matched on one key field. SingleOrDefault throws when two users share that
            // key, and the throw happens outside the per-brain try, so it ends this step and,
            // through Invoke, the whole run.
            var user = users.SingleOrDefault(u => u.___xxxxx__xx__xxxxxxx == brain._x_x___x_xxx______x_x__x);
            if (user != null)
            {
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("hM).1(\u0011\0\u001E\u0010^ËãçÿÒ\u0088ÂßÚ¶ª¦°\u008F\u0089Î\u0093\u0093v+PkAN@\u0015Gs7}x\n\u0015\u0008\u0006[ù¸í·¶Þ\u009EÎ\u009A®®ï\u00ADî\u0099Â", "ºY\u008A\u0099Ô"), [brain.__x___xxx_x__xxx_x_x___x, brain._x_x___x_xxx______x_x__x, i + 1, brains.Count]), 162);
                // Every per-brain step builds this object the same way: the two user fields, the
                // two brain fields, the Blocked member and true.
                var brainAccess = new WelreLio._xxxxx_xx____x__xx_x_x_.__x____xx__xxx_x____xxxx(user.___xxxxx__xx__xxxxxxx, user.____x_xxxx_xx_xx_x_x____, brain.__x___xxx_x__xxx_x_x___x, brain.___x_xxxxxx__xxx__x_x_x, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx.Blocked, true);
                try
                {
                    using (var brainConnection = _brainDataConnectionManager.___x_x_x______xx____x__x(brainAccess))
                    {
                        // ToList takes a snapshot of the matching attachments before the blob
                        // store is called for any of them.
                        foreach (var attachment in brainConnection._xxx____x_xxx_xxxx_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__>().Where(a => a.Type == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.UserBlocked).ToList())
                        {
                            _blobStore._x_x_____x____xxxxx__(brainAccess, attachment);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only this brain is skipped, and the loop moves on to the next index.
                    Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 177);
                }
            }
        }
    }

    /// <summary>
    /// For each brain that has a matching user, makes one call on a brain connection. It then opens
    /// a second connection, marks every Active calendar event as Deleted, writes each one back and
    /// makes a closing call. MigrateToVersion20 runs this same body again.
    /// </summary>
    [MigrationVersion(19)]
    private void MigrateToVersion19()
    {
        var brains = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
        var users = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx>();

        try
        {
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                brains = connection._____x_xx_x__x__xx_x_x__<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
                users = GetUsers(connection);
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 195);
        }

        for (var i = 0; i < brains.Count; i++)
        {
            var brain = brains[i];
            var user = users.SingleOrDefault(u => u.___xxxxx__xx__xxxxxxx == brain._x_x___x_xxx______x_x__x);
            if (user != null)
            {
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("@eqFI@I(&(v\u001E\u0005\u0007\u0017\u0017äæüÐêÆÄÅ\u0098ì²¬\u00A0®\u0091É\u009D\u009E\u0099tl`rMG\u0010QQ7l\u0011(\0\u0001\u0001V\u0006´ö¾¹õÔËÇ\u009C¸û¬ø÷\u009Dß\u0089Ûll1c,[\u0004", "W\u00178i#E)Aäy"), [brain.__x___xxx_x__xxx_x_x___x, brain._x_x___x_xxx______x_x__x, i + 1, brains.Count]), 208);
                var brainAccess = new WelreLio._xxxxx_xx____x__xx_x_x_.__x____xx__xxx_x____xxxx(user.___xxxxx__xx__xxxxxxx, user.____x_xxxx_xx_xx_x_x____, brain.__x___xxx_x__xxx_x_x___x, brain.___x_xxxxxx__xxx__x_x_x, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx.Blocked, true);
                try
                {
                    // This connection is disposed before the second one is opened, so the event
                    // pass works on a connection opened after the first call has finished.
                    using (var brainConnection = _brainDataConnectionManager.___x_x_x______xx____x__x(brainAccess))
                    {
                        brainConnection._x___xx_x____xxx__x_____();
                    }

                    using (var brainConnection = _brainDataConnectionManager.___x_x_x______xx____x__x(brainAccess))
                    {
                        // Only events with Status Active are taken. A repeat pass therefore leaves
                        // events alone and only repeats the first call.
                        foreach (var calendarEvent in brainConnection._xxx____x_xxx_xxxx_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>().Where(e => e.Status == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx__xxx__x_x_xx_x_xx__.Active).ToList())
                        {
                            calendarEvent.Status = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx__xxx__x_x_xx_x_xx__.Deleted;
                            // This call passes two false arguments, as every write call in this
                            // class does.
                            brainConnection._xxxx__xxx_x__x_xx<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>(calendarEvent, false, false);
                        }

                        // Made once per brain, after all the events are written, on the same
                        // connection.
                        brainConnection._x____xxxxx__x_xx_x();
                    }
                }
                catch (Exception ex)
                {
                    Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 233);
                }
            }
        }
    }

    /// <summary>
    /// Runs the whole version 19 body again. Starting from 18 or below, both steps run, so the body
    /// runs twice in one pass. Starting from exactly 19, only this step runs, so the body runs
    /// once.
    /// </summary>
    [MigrationVersion(20)]
    private void MigrateToVersion20()
    {
        MigrateToVersion19();
    }

    /// <summary>
    /// For each brain that has a matching user, compares the DataLength stored on each UserBlocked
    /// attachment with the size the blob store reports. Where they differ it rewrites DataLength,
    /// and it then makes a closing call on the brain connection.
    /// </summary>
    [MigrationVersion(21)]
    private void MigrateToVersion21()
    {
        var brains = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
        var users = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx>();

        try
        {
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                brains = connection._____x_xx_x__x__xx_x_x__<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
                users = GetUsers(connection);
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 258);
        }

        for (var i = 0; i < brains.Count; i++)
        {
            var brain = brains[i];
            var user = users.SingleOrDefault(u => u.___xxxxx__xx__xxxxxxx == brain._x_x___x_xxx______x_x__x);
            if (user != null)
            {
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("ËÐÆÓÒÍ¶¥½½Á¦\u0080\u0082\u0098v,W{UIcSS#?:y#\u0008\u001C\u0007\u0019àþø÷ñ\u0086ËÛÉâ\u008B¢¶·\u008BÌ", "Ï\u009C0þ\u0014i5v<2È") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("ïê\u0084«º\u0094Í", "¤ÇF\u0011Sää\u000C\u000Eõ") + $"{brain._x_x___x_xxx______x_x__x}" + Decode("ix", "þÂ^)2") + $"{i + 1}" + Decode("\n^^\u001F", "P{ër\u00ADÂ\u0093#^\u008F") + $"{brains.Count}" + Decode("!", "\u009E^ß+\u001B"), []), 269);
                var brainAccess = new WelreLio._xxxxx_xx____x__xx_x_x_.__x____xx__xxx_x____xxxx(user.___xxxxx__xx__xxxxxxx, user.____x_xxxx_xx_xx_x_x____, brain.__x___xxx_x__xxx_x_x___x, brain.___x_xxxxxx__xxx__x_x_x, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx.Blocked, true);
                try
                {
                    using (var brainConnection = _brainDataConnectionManager.___x_x_x______xx____x__x(brainAccess))
                    {
                        var attachments = brainConnection._xxx____x_xxx_xxxx_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__>()
                            .Where(a => a.Type == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x_x_x__xxxx_xxx_x.UserBlocked)
                            .ToList();

                        // Logs how many attachments will be checked. The brain is identified here
                        // by a different member than the one the progress line uses.
                        Logger._x__x_xx__x__xx_xx_xx___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "") + $"{attachments.Count}" + Decode("e%=,\0\u0004\u0006\u0012]æùóðÎ\u0087ÝÐÈ·£¿¿¬Æ\u0084\u009AÛaxpqq\u0006", "2ÂoàÃ\u0088ó'\u0004Ñ\u0004¦V¸") + $"{brain._x_____xxxx____x__x__xx_}", []), 277);
                        foreach (var attachment in attachments)
                        {
                            // The blob store is queried once per attachment, using the same access
                            // object as the connection.
                            var blobSize = _blobStore._x_x____xx_xx_x__xx_xx__(brainAccess, attachment);
                            // Both conditions must hold: the check call on the cast result must
                            // return true, and the lengths must differ. Example: a stored 100 with
                            // a reported 120 is rewritten to 120. A reported 100 changes nothing.
                            // If the check returns false, the attachment is skipped whatever the
                            // number.
                            if (((WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx.___xxx_xxxxx_xxxxx_x_xx<WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._x_x_______xx_x___xxx__<long>>)blobSize)._x__xxx__x__xxx___xxx__x() && attachment.DataLength != blobSize.Item)
                            {
                                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("çîõü¶\u009A\u0095\u0099tn`r<MEE]Lf!15\u0005\u001D\u0018W\u0018÷ãþº", "\u0016ÞS\u007FÕ\rÅ¼¦8\u000C") + $"{attachment.DataLength}" + Decode("z\u0015\u0007O", "ò\u0018sÛ\"%¬") + $"{blobSize.Item}" + Decode("", "óm\u0089o¾ßE1d\u0017?ÇQ") + $"{((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)attachment).Id}", []), 285);
                                // Only DataLength changes before the attachment is written back.
                                attachment.DataLength = blobSize.Item;
                                brainConnection._xxxx__xxx_x__x_xx<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__>(attachment, false, false);
                            }
                        }
                        // The closing call is made even when no attachment changed.
                        brainConnection._x____xxxxx__x_xx_x();
                        Logger._x__x_xx__x__xx_xx_xx___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("fN@\\O+/5x<\u000E\u0008\u0017\u0010ëç÷·ðÊØÖÉá¡¡ö¿\u0096\u008A\u009B\u0097!", "") + $"{brain._x_____xxxx____x__x__xx_}", []), 293);
                    }
                }
                catch (Exception ex)
                {
                    // Logs the brain member and the exception text, then goes on with the next
                    // brain.
                    Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("ª\u008E\u009E`|gsNF\u000FAU-'7y\u0015\u0017\n\u0014\u0008êäö¸ñÉÙÑÈâ\u008D±£¿©\u0089\u009D\u009Dva0qqW\u000CQH !!v", "\u000B¾ØM\u0096\u0096") + $"{brain._x_____xxxx____x__x__xx_}" + Decode("´µ", "\n\u00A0®5Áï\u0095¯í") + $"{ex}", []), 296);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing. Leaving it in keeps version 22 mapped to a method, although a missing method
    /// would be skipped in the same way.
    /// </summary>
    [MigrationVersion(22)]
    private void MigrateToVersion22()
    {
    }

    /// <summary>
    /// Deletes every file that matches a decoded search pattern in the parent folder of one
    /// resolved path. No errors are caught here, so a failed delete ends the run through Invoke.
    /// </summary>
    [MigrationVersion(23)]
    private void MigrateToVersion23()
    {
        // Only the folder of the resolved path matters, because GetParent drops the final path
        // segment.
        var directory = System.IO.Directory.GetParent(_pathProvider._xxxx_xxxxx__x__xxx____(Decode("", "Y\u0089õmº¹\u0011'ª¹*G")));
        // When the folder is missing there is nothing to delete and no log line is written.
        if (directory.Exists)
        {
            // EnumerateFiles yields matches as the loop asks for them instead of building the full
            // list first.
            var files = directory.EnumerateFiles(Decode("", "\u0080\u0006Í{¥6£5a,úúü"));
            Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("¹nlqewKK\u0013J3-9?2\u0011\u0018\u001E\0\u00A0áïüðÆÎ\u0091ÞÞ°¤·´\u008CÉ\u0082\u0092\u009Di\u007Fph\u0002OBXSe", "") + directory, []), 314);
            foreach (var file in files)
            {
                // FileInfo.Delete does not throw when the file is already gone, but it does throw
                // when the file is in use or read-only.
                file.Delete();
            }
        }
    }

    [MigrationVersion(24)]
    private void MigrateToVersion24()
    {
    }

    /// <summary>
    /// Renames files in one folder from one suffix constant to another. When a file with the new
    /// name already exists, the old file is deleted instead of moved, so the existing file with the
    /// new suffix is kept.
    /// </summary>
    [MigrationVersion(25)]
    private void MigrateToVersion25()
    {
        // The search pattern is a decoded prefix followed by the old suffix, and only the top
        // folder is searched.
        foreach (var oldPath in System.IO.Directory.GetFiles(_folderProvider._xxx__x_x_x____x_x__x___(), Decode("8", "¢~\u0002î89¨opÛU!") + WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.__xx_xxx_xx_x_x_x__xx_x_))
        {
            // Removes exactly as many characters as the old suffix has and appends the new suffix.
            // For example, a name ending in a four-character suffix loses its last four
            // characters. This relies on every match ending with the old suffix.
            var newPath = oldPath[..(oldPath.Length - WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.__xx_xxx_xx_x_x_x__xx_x_.Length)] + WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.__x_x__x___xx____xxxx_xx;
            // Checking first keeps File.Move from throwing, which it does when the destination
            // already exists.
            if (System.IO.File.Exists(newPath))
            {
                System.IO.File.Delete(oldPath);
            }
            else
            {
                System.IO.File.Move(oldPath, newPath);
            }
        }
    }

    /// <summary>
    /// For each brain that has a matching user, replaces a null Location on every calendar event
    /// with an empty string, writes back only the changed events and makes a closing call.
    /// MigrateToVersion29 runs this again on installs that were already past it.
    /// </summary>
    [MigrationVersion(26)]
    private void MigrateToVersion26()
    {
        var brains = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
        var users = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx>();

        try
        {
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                brains = connection._____x_xx_x__x__xx_x_x__<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
                users = GetUsers(connection);
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 358);
        }

        for (var i = 0; i < brains.Count; i++)
        {
            var brain = brains[i];
            var user = users.SingleOrDefault(u => u.___xxxxx__xx__xxxxxxx == brain._x_x___x_xxx______x_x__x);
            if (user != null)
            {
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "'°õlÞ\u009AÓ¢\u0015") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("]X\nõèæ»", "\u0090ú½(\u009B_¹E") + $"{brain._x_x___x_xxx______x_x__x}" + Decode("M\\", "") + $"{i + 1}" + Decode("é¿±þ", "\u0081Op\u0088ï·Ë´") + $"{brains.Count}" + Decode("F", "$ãL\u001B<\u0099'3ÕëR\u009B+f¹\u0012"), []), 370);
                var brainAccess = new WelreLio._xxxxx_xx____x__xx_x_x_.__x____xx__xxx_x____xxxx(user.___xxxxx__xx__xxxxxxx, user.____x_xxxx_xx_xx_x_x____, brain.__x___xxx_x__xxx_x_x___x, brain.___x_xxxxxx__xxx__x_x_x, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx.Blocked, true);
                try
                {
                    using (var brainConnection = _brainDataConnectionManager.___x_x_x______xx____x__x(brainAccess))
                    {
                        foreach (var calendarEvent in brainConnection._xxx____x_xxx_xxxx_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>())
                        {
                            // Only null is replaced. Events that already hold any string, empty or
                            // not, are not written, so a repeat pass changes nothing.
                            if (calendarEvent.Location == null)
                            {
                                calendarEvent.Location = "";
                                brainConnection._xxxx__xxx_x__x_xx<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>(calendarEvent, false, false);
                            }
                        }

                        brainConnection._x____xxxxx__x_xx_x();
                    }
                }
                catch (Exception ex)
                {
                    // Failures here are logged through the same logger call used for the progress
                    // lines, not the call that steps 9, 19 and 21 use for exceptions.
                    Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("ÕïýÀÜÇÓ®¦ï¡µ\u008D\u0087\u0097Ùqz`uxWX[W'g#<;\u0011\u000B\u0005\u0011\u0010è\u00AD¦\u00AD\u0082ÏßÅ\u009E§¾²³\u008FÈ", "«\u0089þ\\\"ø\t÷") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("³\u0086ØÇÞ°é", "MZn\u0089øUÍ¼eë") + $"{brain._x_x___x_xxx______x_x__x}" + Decode("\u0003`", "-cx0k£²") + $"{ex}", []), 394);
                }
            }
        }
    }

    [MigrationVersion(27)]
    private void MigrateToVersion27()
    {
    }

    /// <summary>
    /// For each brain that has a matching user, fills in ExternalId on calendar events that have
    /// none. The value comes from the event's own Id or, when RecurringEventId is set, from that id
    /// plus the original start time.
    /// </summary>
    [MigrationVersion(28)]
    private void MigrateToVersion28()
    {
        var brains = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
        var users = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx>();

        try
        {
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                brains = connection._____x_xx_x__x__xx_x_x__<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
                users = GetUsers(connection);
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 419);
        }

        for (var i = 0; i < brains.Count; i++)
        {
            var brain = brains[i];
            var user = users.SingleOrDefault(u => u.___xxxxx__xx__xxxxxxx == brain._x_x___x_xxx______x_x__x);
            if (user != null)
            {
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("&\u000Fëè÷êÓÎÀÒ\u009C®£¶ª¾\u0092\u0084\u009B\u0095#8)8yI_\u0014Y0(99~", "L¡\u0013u") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("BU\tðïã¸", "") + $"{brain._x_x___x_xxx______x_x__x}" + Decode("! ", "9´>Ôôé[Ë0") + $"{i + 1}" + Decode("\u0091×Ùæ", "\u001CrBà\u0095") + $"{brains.Count}" + Decode("\u008B", "\u0011<±£\rpÑ"), []), 431);
                var brainAccess = new WelreLio._xxxxx_xx____x__xx_x_x_.__x____xx__xxx_x____xxxx(user.___xxxxx__xx__xxxxxxx, user.____x_xxxx_xx_xx_x_x____, brain.__x___xxx_x__xxx_x_x___x, brain.___x_xxxxxx__xxx__x_x_x, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx.Blocked, true);
                try
                {
                    using (var brainConnection = _brainDataConnectionManager.___x_x_x______xx____x__x(brainAccess))
                    {
                        foreach (var calendarEvent in brainConnection._xxx____x_xxx_xxxx_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>())
                        {
                            // Events that already carry an ExternalId are neither changed nor
                            // written, so a repeat pass does nothing.
                            if (calendarEvent.ExternalId == null)
                            {
                                if (!calendarEvent.RecurringEventId.HasValue)
                                {
                                    // The string form of Id, with every occurrence of one decoded
                                    // character removed.
                                    calendarEvent.ExternalId = calendarEvent.Id.ToString().Replace(Decode("\u0011", ""), "");
                                }
                                else
                                {
                                    // Builds the RecurringEventId string with the same character
                                    // removed, then a decoded separator, then
                                    // OriginalStartDateTime formatted as yyyyMMddTHHmmssZ. That
                                    // format gives eight date digits, a literal T, six time digits
                                    // and a literal Z, and the value is formatted as it stands,
                                    // with no time zone conversion. A null OriginalStartDateTime
                                    // makes .Value throw, which lands in the per-brain catch.
                                    calendarEvent.ExternalId = calendarEvent.RecurringEventId.Value.ToString().Replace(Decode("§", "\u0008]RÒS±Ô^Ò\u000FW\u0098ÂV\u001AÐè"), "") + Decode("\"", "¥ùT\u0089îÑ\t\u001Aç") + $"{calendarEvent.OriginalStartDateTime.Value:yyyyMMddTHHmmssZ}";
                                }
                                // Only the events that were filled in here are written back.
                                brainConnection._xxxx__xxx_x__x_xx<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>(calendarEvent, false, false);
                            }
                        }
                        brainConnection._x____xxxxx__x_xx_x();
                    }
                }
                catch (Exception ex)
                {
                    Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("\u0089\u008CÆÉ¤ºï", "") + $"{brain._x_x___x_xxx______x_x__x}" + Decode("UV", "p¥^úÝóß\u007F") + $"{ex}", []), 460);
                }
            }
        }
    }

    /// <summary>
    /// Runs the version 26 body again, but only for a run that started at 26 or above. Because this
    /// step runs only when the start is below 29, that means a start of 26, 27 or 28, which skipped
    /// step 26 itself.
    /// </summary>
    [MigrationVersion(29)]
    private void MigrateToVersion29()
    {
        // The stored number still holds the pre-run value here. Example: a start of 27 runs 28 and
        // then 29, and 29 runs the 26 body. A start of 20 runs 26 in its own turn, and the check
        // here fails, so the body runs only once.
        if (_settings.__x_______xx_x____xx__xx >= 26)
        {
            MigrateToVersion26();
        }
    }

    /// <summary>
    /// For each brain that has a matching user, finds the stored settings whose Id is not among the
    /// Ids derived for keys 0 to 98. It passes those settings to a separate call and logs their
    /// count. It then stamps every setting it reads afterwards with the current UTC time and writes
    /// each one back.
    /// </summary>
    [MigrationVersion(30)]
    private void MigrateToVersion30()
    {
        var brains = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
        var users = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx>();

        try
        {
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                brains = connection._____x_xx_x__x__xx_x_x__<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
                users = GetUsers(connection);
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 487);
        }

        for (var i = 0; i < brains.Count; i++)
        {
            var brain = brains[i];
            var user = users.SingleOrDefault(u => u.___xxxxx__xx__xxxxxxx == brain._x_x___x_xxx______x_x__x);
            if (user != null)
            {
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("\u009C¡µ\u0082\u008D\u009C\u0085\u0094kk3wHO]WI-$<ySWN]\u001Eñëøö¿ÕÈÀÏ«§·¤þ\u0086\u0080\u0096\u009Bl|`>>CCA\u001A\u0003:.?3D", "§¨M/@ß\u000FN\u0095A") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("", "") + $"{brain._x_x___x_xxx______x_x__x}" + Decode("ut", "") + $"{i + 1}" + Decode("&br;", "x¢õô®\rj£\u001A") + $"{brains.Count}" + Decode("\u001D", ""), []), 500);
                var brainAccess = new WelreLio._xxxxx_xx____x__xx_x_x_.__x____xx__xxx_x____xxxx(user.___xxxxx__xx__xxxxxxx, user.____x_xxxx_xx_xx_x_x____, brain.__x___xxx_x__xxx_x_x___x, brain.___x_xxxxxx__xxx__x_x_x, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx.Blocked, true);
                try
                {
                    using (var brainConnection = _brainDataConnectionManager.___x_x_x______xx____x__x(brainAccess))
                    {
                        HashSet<Guid> knownSettingIds = [];
                        // Uses 99 keys, 0 through 98, and casts each one to the key enum whether
                        // or not the enum names that number. The set holds at most 99 Ids.
                        for (var key = 0; key < 99; key++)
                        {
                            // The Id depends on both the brain member and the key, so each brain
                            // gets its own set.
                            var settingId = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x____xx_x_xxxx__xxx.___xxxxx_xx_x__xxxx__(brain.__x___xxx_x__xxx_x_x___x, (WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.BrainSettingKey)key);
                            knownSettingIds.Add(settingId);
                        }
                        // Where is deferred, so the Count below and the foreach each run the
                        // filter again over what the settings call returns.
                        var unknownSettings = brainConnection._xxx____x_xxx_xxxx_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x____xx_x_xxxx__xxx>().Where(s => !knownSettingIds.Contains(s.Id));
                        var unknownCount = unknownSettings.Count();
                        // When there are no unknown settings, neither the call nor the log line is
                        // made.
                        if (unknownCount > 0)
                        {
                            foreach (var setting in unknownSettings)
                            {
                                brainConnection._x__xxx_xxx___xxx_xxxx_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x____xx_x_xxxx__xxx>(setting);
                            }
                            Logger._x__x_xx__x__xx_xx_xx___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "") + $"{unknownCount}" + Decode("e%=,\0\u0004\u0006\u0012]æùóðÎ\u0087ÝÐÈ·£¿¿¬Æ\u0084\u009AÛaxpqq\u0006", "2ÂoàÃ\u0088ó'\u0004Ñ\u0004¦V¸") + $"{brain.__x___xxx_x__xxx_x_x___x}", []), 523);
                        }
                        // The settings are read again here, after the unknown ones have been
                        // handled.
                        foreach (var setting in brainConnection._xxx____x_xxx_xxxx_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x____xx_x_xxxx__xxx>())
                        {
                            // DateTime.Now.ToUniversalTime gives the same instant as
                            // DateTime.UtcNow. Each setting takes its own reading, so the stamps
                            // can differ slightly across the loop.
                            setting.SyncUpdateDateTime = DateTime.Now.ToUniversalTime();
                            brainConnection._xxxx__xxx_x__x_xx<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x____xx_x_xxxx__xxx>(setting, false, false);
                        }
                        Logger._x__x_xx__x__xx_xx_xx___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "ö#Ãcþ[\u0008o)") + $"{brain.__x___xxx_x__xxx_x_x___x}", []), 534);
                        brainConnection._x____xxxxx__x_xx_x();
                    }
                }
                catch (Exception ex)
                {
                    Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("\u0092\u008F", "®[ÅØÉ\"") + $"{ex}", []), 539);
                }
            }
        }
    }

    /// <summary>
    /// Turns an encoded literal back into its text by XOR with a mask derived from the key. Because
    /// XOR is its own inverse, the same routine with the same key also produces the encoded form
    /// from the text.
    /// </summary>
    private static string Decode(string encoded, string key)
    {
        // The seed is the sum of the first four key character codes, cast to char. Only those four
        // characters affect the result. Example: key codes 65, 66, 67 and 68 give a seed of 266.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);

        var chars = encoded.ToCharArray();
        for (var index = 0; index < chars.Length; index++)
        {
            // The mask for each position is (seed + 7 × index) mod 255, so it always lies between
            // 0 and 254 and only the low eight bits of a character change. Continuing with seed
            // 266, index 0 uses 11, index 1 uses 18 and index 2 uses 25.
            chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
        }

        // The result has the same length as the input.
        return new string(chars);
    }

    /// <summary>
    /// For each brain that has a matching user, rewrites the ExternalId of all-day recurring
    /// instances. An id made of the master's ExternalId, a separator and the full timestamp is
    /// shortened to the master's ExternalId, a separator and the date only.
    /// </summary>
    [MigrationVersion(31)]
    private void MigrateToVersion31()
    {
        var brains = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
        var users = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx>();

        try
        {
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                brains = connection._____x_xx_x__x__xx_x_x__<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
                users = GetUsers(connection);
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 559);
        }

        for (var i = 0; i < brains.Count; i++)
        {
            var brain = brains[i];
            var user = users.SingleOrDefault(u => u.___xxxxx__xx__xxxxxxx == brain._x_x___x_xxx______x_x__x);
            if (user != null)
            {
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("\u008E\u0089ÅÄÛ·ì", "") + $"{brain._x_x___x_xxx______x_x__x}" + Decode("cb", "\rC´>àMËë\u0008$Z") + $"{i + 1}" + Decode("\u009Eªªó", "Ï\u008BÍ\u0095\u00A0k·E£") + $"{brains.Count}" + Decode("\u0002", "jéim"), []), 571);
                var brainAccess = new WelreLio._xxxxx_xx____x__xx_x_x_.__x____xx__xxx_x____xxxx(user.___xxxxx__xx__xxxxxxx, user.____x_xxxx_xx_xx_x_x____, brain.__x___xxx_x__xxx_x_x___x, brain.___x_xxxxxx__xxx__x_x_x, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx.Blocked, true);
                try
                {
                    using (var brainConnection = _brainDataConnectionManager.___x_x_x______xx____x__x(brainAccess))
                    {
                        // ToList loads all events once, so the master lookup below searches this
                        // same list.
                        var calendarEvents = brainConnection._xxx____x_xxx_xxxx_<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_>().ToList();

                        // The second ToList takes a snapshot of the matching instances before any
                        // of them is changed.
                        foreach (var eventInstance in calendarEvents.Where(e => e.IsAllDay && e.RecurringEventId.HasValue).ToList())
                        {
                            // Single throws when no event, or more than one event, has the
                            // instance's RecurringEventId as its Id. That lands in the per-brain
                            // catch and stops the rest of this brain, including the closing call.
                            var masterExternalId = calendarEvents.Single(e => e.Id == eventInstance.RecurringEventId).ExternalId;
                            // The comparison is an exact string match. An id in any other shape,
                            // including one already shortened, is left alone, so a repeat pass
                            // changes nothing.
                            if (eventInstance.ExternalId == masterExternalId + Decode("\u0080", "") + $"{eventInstance.OriginalStartDateTime.Value:yyyyMMddTHHmmssZ}")
                            {
                                // The yyyyMMdd format keeps only the eight date digits.
                                eventInstance.ExternalId = masterExternalId + Decode("l", "\u000C\u000BWÄü\u009B<4ô\u00812Ï") + $"{eventInstance.OriginalStartDateTime.Value:yyyyMMdd}";
                                // Only the rewritten instances get a new sync time.
                                eventInstance.SyncUpdateDateTime = DateTime.Now.ToUniversalTime();
                                brainConnection._xxxx__xxx_x__x_xx(eventInstance, false, false);
                            }
                        }
                        brainConnection._x____xxxxx__x_xx_x();
                    }
                }
                catch (Exception ex)
                {
                    Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "ÂÔGv\u0096") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("ÃÖ\u0088via:", "¢lA\u009Fi\u000C\"\u001Fú") + $"{brain._x_x___x_xxx______x_x__x}" + Decode("÷ô", "EÀ3\u0094\u0098\"Í¤ÆkENP_H") + $"{ex}", []), 601);
                }
            }
        }
    }

    [MigrationVersion(32)]
    private void MigrateToVersion32()
    {
    }

    /// <summary>
    /// For each user, including the one GetUsers synthesizes, builds an access object from values
    /// derived from the user key and an empty string, and resolves a target folder path. When a
    /// legacy folder next to that path exists and the target does not, the legacy folder is moved
    /// into the target's place.
    /// </summary>
    [MigrationVersion(33)]
    private void MigrateToVersion33()
    {
        var users = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx>();
        try
        {
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                users = GetUsers(connection);
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 621);
        }

        foreach (var user in users)
        {
            // Unlike the per-brain steps, the brain values here are derived from the user key
            // alone, so no brain record is read.
            var brainAccess = new WelreLio._xxxxx_xx____x__xx_x_x_.__x____xx__xxx_x____xxxx(user.___xxxxx__xx__xxxxxxx, user.____x_xxxx_xx_xx_x_x____, WelreLio._xxxxx_xx____x__xx_x_x_._x_xx_xx_xxx_x__xx__x__x._xxxxxxx_x___xxxx__x___x(user.___xxxxx__xx__xxxxxxx), "", WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx.Blocked, true);
            var targetPath = _filePathResolverFactory._x_xx_xx_xx_xxxx_x__xx__(brainAccess).__xxx_xx_x_xxx_____xx_(WelreLio._xxxxx_xx____x__xx_x_x_._x_xx_xx_xxx_x__xx__x__x.__x_x_xxxxxx_x___x__xx__(user.___xxxxx__xx__xxxxxxx));
            // The legacy folder is a sibling of the target: it has the same parent and a fixed
            // name taken from a constant.
            var legacyPath = System.IO.Path.Combine(System.IO.Directory.GetParent(targetPath).FullName, ___xx__xx__xxxxx_x.___x_xxxx____x_x_x___);
            if (System.IO.Directory.Exists(legacyPath))
            {
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("XrA\u000CqH !!\u00142\u001CK\u0014\u0016ìãëç¼ÆÒØËËµíµ¯Â", "!\u00A0\u001E7K") + legacyPath, []), 633);
                // Directory.Move throws when the destination exists. An existing target is
                // therefore left as it is, only a log line is written, and the legacy folder stays
                // where it is.
                if (!System.IO.Directory.Exists(targetPath))
                {
                    Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("s*::4\u0006H-\u0004\u001CíåÐöØ\u0087ÚÚ\u009C¥¥½¼º\u0094Í", "") + targetPath, []), 635);
                    // This move is not inside a try, so an IO failure ends this step and, through
                    // Invoke, the whole run.
                    System.IO.Directory.Move(legacyPath, targetPath);
                    Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "ÖDef\u0010¶à") + legacyPath + Decode("Å\u0098\u009CÚ", "") + targetPath, []), 637);
                }
                else
                {
                    Logger.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("ò¬¾ñµ°\u0090\u0084\u009A\u009C#HcyvHo[Cb=?w8\n\0\u0017\u001Fó¨", "¾îû\u0013Ü¿Ù\u000E") + targetPath + Decode("ñºº\u0085\u008C\u0081\u0088f*epz\u0006K[W&,\"w?\t\u001E\u0016\u001Båñ¯óåÍØÆÊ", "WØ,uj\u0099b"), []), 639);
                }
            }
        }
    }

    /// <summary>
    /// Sets one boolean user field to false for every user whose Guid field equals Guid.Empty,
    /// passes each changed user to the connection and then makes one closing call. Any failure is
    /// logged and the step ends without rethrowing.
    /// </summary>
    [MigrationVersion(34)]
    private void MigrateToVersion34()
    {
        try
        {
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                // The list includes the entry GetUsers synthesizes, which is checked and may be
                // passed to the connection just like the stored users.
                foreach (var user in GetUsers(connection))
                {
                    if (user.___x_xxxx__x__xxx__x_ == Guid.Empty)
                    {
                        user._xxxxx_xx_xxxxxx___xx__ = false;
                        connection._x_xxxx_xxx_x__xx__x_xx(user);
                    }
                }
                // The closing call is made even when no user changed.
                connection._xx_x_xx__x___x__xx_x();
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 660);
        }
    }

    /// <summary>
    /// Reads one value by a decoded key from the client store and sets a settings flag to true when
    /// it equals a decoded literal. This step never sets the flag to false.
    /// </summary>
    [MigrationVersion(35)]
    private void MigrateToVersion35()
    {
        try
        {
            // Declared outside the using so the comparison runs after the connection has been
            // disposed.
            string value;
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                value = connection._x___x_x_xxxx_x____x__xx(Decode("R[UQ[7)=9\u0004\u001BA\u0018\u0012ðîáðÎÃÇÖÝ·¥£", "õÕC\u0013l0"));
            }
            // String == compares the values ordinally, and a null value is simply unequal.
            if (value == Decode("òÿáþ", ""))
            {
                _settings._x___x_xxx___x_x_x__xxxx = true;
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 677);
        }
    }

    [MigrationVersion(36)]
    private void MigrateToVersion36()
    {
    }

    /// <summary>
    /// Returns the stored users plus one synthesized user. Its key is a static value from the user
    /// type and its other set field is 0, so brains keyed to that static value find a match in the
    /// per-brain steps.
    /// </summary>
    private List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx> GetUsers(WelreLio._xx__x_x_x_x__x___x__xxx.__x__x__xx___x____xx_x_._x_xx___x__x__x___x__x_ connection)
    {
        var users =
            connection._____x_xx_x__x__xx_x_x__<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx>();

        var defaultUser = new WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx
        {
            ___xxxxx__xx__xxxxxxx = WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx._xxxxx__x_xxxxxxx___x___,
            _xxx_xx_xxx_____xx_x__xx = 0
        };
        // Added on every call. If the store already holds a user with the same key,
        // SingleOrDefault in the callers sees two matches and throws.
        users.Add(defaultUser);

        return users;
    }

    /// <summary>
    /// For each brain that has a matching user, asks the brain data connection manager for a check
    /// result. Only on Success does it open a brain connection and make one call on it; any other
    /// result is logged with its value. MigrateToVersion40 is the only caller shown.
    /// </summary>
    private void RepairBrainDatabases()
    {
        var brains = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
        var users = new List<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx>();

        try
        {
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                brains = connection._____x_xx_x__x__xx_x_x__<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxxx_xxxx___x___x_xx_>();
                users = GetUsers(connection);
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 714);
        }

        for (var i = 0; i < brains.Count; i++)
        {
            var brain = brains[i];
            var user = users.SingleOrDefault(u => u.___xxxxx__xx__xxxxxxx == brain._x_x___x_xxx______x_x__x);
            if (user != null)
            {
                Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("¶\u009F\u009B\u0098fybqqA\rPYb$90,\u0004\u0018\u001A\u0015ï¨éùï\u0084ÉÀØ©©î", "×Ò»\u0080\u009C²àæB\u0007ï¤ämØ") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("\u008D\u0088ÚÅØ¶ë", "j3Ö-H#\u0092çúq\u0096") + $"{brain._x_x___x_xxx______x_x__x}" + Decode("\u00A0¯", "") + $"{i + 1}" + Decode("\u001E**s", "y¡¶lQ\r\u0089D¶G") + $"{brains.Count}" + Decode("¦", "cª¾Â"), []), 727);
                // Unlike the other steps, this access object also gets one more user member as its
                // last argument.
                var brainAccess = new WelreLio._xxxxx_xx____x__xx_x_x_.__x____xx__xxx_x____xxxx(user.___xxxxx__xx__xxxxxxx, user.____x_xxxx_xx_xx_x_x____, brain.__x___xxx_x__xxx_x_x___x, brain.___x_xxxxxx__xxx__x_x_x, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx.Blocked, true, user._x__xxx_x___x_____xxxxx_);
                try
                {
                    // The check runs before any connection is opened, so a brain that fails it is
                    // never opened here.
                    var checkResult = _brainDataConnectionManager.__x_x__xxxx____xxxxx_(brainAccess);
                    if (checkResult == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x_xx_xxx_xx_x___xxxxx.Success)
                    {
                        using (var brainConnection = _brainDataConnectionManager.___x_x_x______xx____x__x(brainAccess))
                        {
                            brainConnection._xx_x_xxx_xxx__x___xx_x_();
                        }
                    }
                    else
                    {
                        // The brain is skipped and the loop continues with the next one.
                        Logger.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("¯obbiIII\u0015X!j<18\u0014\u000C\0\u0012íç°ññ×\u008CÑÈ\u00A0¡¡ö", "") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("6\u0001]\\SOd", "Ö\u00AD?V\u0095}\u008F") + $"{brain._x_x___x_xxx______x_x__x}" + Decode("£´ßÃÝÑÕß¶©ó©\u0095\u0089\u009B\u0093Ç%", "r\u00861cr") + $"{checkResult}" + Decode("\u009C", "~çD\u0008!ïW"), []), 744);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the check or the call are logged with the brain members, and
                    // the next brain is still processed.
                    Logger.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("\u0094\u00A0¼\u0083\u009D\u0080\u0092ld1owOAQ\u001B2;?4;\u0016\u001F\u001A\u0014æ¨ëô½ÉÂÕË¡³§º²Ã\u008C\u009E\u008A e|tuM\n", "") + $"{brain.__x___xxx_x__xxx_x_x___x}" + Decode("V¡ýüóï\u0084", "c)zs pÉ") + $"{brain._x_x___x_xxx______x_x__x}" + Decode("öó", "úbä\u008AÏÌ-Dã\u0012¶") + $"{ex}", []), 749);
                }
            }
        }
    }

    /// <summary>
    /// Steps 37, 38 and 39 do nothing. As with the other empty steps, the run still ends by
    /// recording LatestVersion.
    /// </summary>
    [MigrationVersion(37)]
    private void MigrateToVersion37()
    {
    }

    [MigrationVersion(38)]
    private void MigrateToVersion38()
    {
    }

    [MigrationVersion(39)]
    private void MigrateToVersion39()
    {
    }

    /// <summary>
    /// Runs the repair pass. RepairBrainDatabases carries no version attribute of its own, so it
    /// runs only through this step.
    /// </summary>
    [MigrationVersion(40)]
    private void MigrateToVersion40()
    {
        RepairBrainDatabases();
    }

    [MigrationVersion(41)]
    private void MigrateToVersion41()
    {
    }

    /// <summary>
    /// Passes every record of a second client-store type to the connection, one call per record,
    /// and then makes one closing call. Unlike MigrateToVersion6, failures here are caught and
    /// logged.
    /// </summary>
    [MigrationVersion(42)]
    private void MigrateToVersion42()
    {
        try
        {
            using (var connection = _clientDataConnectionManager._x___xx_xxxxx_x_xxxx_xx_())
            {
                foreach (var record in connection._____x_xx_x__x__xx_x_x__<WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x.___x_xxx____xx____x__>())
                {
                    connection._____x__xx__xxx_x___xxx(record);
                }

                connection._xx_x_xx__x___x__xx_x();
            }
        }
        catch (Exception ex)
        {
            Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.ToString(), []), 797);
        }
    }

    /// <summary>
    /// Created once for the type and named by a decoded string. Static field initializers run
    /// before any method of the class can run, so every method can use this logger even though it
    /// is declared last.
    /// </summary>
    private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Logger = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("²\u0085\u0091¹qkxv1eBF^l\u000490,\u0004\u0018\u001A\u0015ï¦ÂÿúÖÊÆÖ²", ""));

    /// <summary>
    /// A private nested type, so only methods of this class can carry it. RunDataMigrations reads
    /// Version from it as the step's number.
    /// </summary>
    private class MigrationVersionAttribute(int version) : Attribute
    {
        /// <summary>
        /// Set once from the primary constructor parameter. The private setter is not used anywhere
        /// else in this class.
        /// </summary>
        public int Version { get; private set; } = version;
    }
}
