/*
 * Runs the application's startup sequence as one static async method. It logs a framed version
 * banner, fills the partial class's static fields from the resolver, and checks the search store,
 * offering a restore or a reset. It then compares the stored and running versions, handles a
 * pending update, checks data paths, shows the splash and runs the client-logic and registration
 * steps. Finally it opens stored items, checks the lock file, picks a default account, wires sync
 * and background monitors and invokes onStarted. Most failure branches call
 * __x_xxx___xx_x_xxx_x_x__ with flag sets and return early, and anything thrown elsewhere ends in
 * the outer catch.
 */
using System;
using System.IO;
using System.Linq;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public partial class __x__x____xx__x___x___xx : WelreLio.Core.IAllowProProvider
    {
        /// <summary>
        /// The steps run strictly in order, because later ones read the static fields assigned at
        /// the top. onStarted is called only when every check passes and execution reaches the end.
        /// Each early return, whether from an index error, a newer stored version, an accepted
        /// pending update, a failed client-logic check, a cancelled folder dialog or an
        /// inaccessible lock file, skips it. An exception caught by the outer catch skips it too.
        /// </summary>
        public static async System.Threading.Tasks.Task _x_x_xx_x___xx_xx__xx_x(__xx____x_x_____x_x____x context, WelreLio.Core.IDependencyResolver resolver, Action onStarted)
        {
            string versionLine = String.Concat(_xxx___x___x__x_xxx_xx_x("Þ%X{\u007FcZN_Sd\u000F7*\u000B\u0013\u0001\u0005\\ÕïãëöÉÃ\u0094", "\u0002¦@\u0015\u000B«¬"), $"{System.Reflection.Assembly.GetEntryAssembly().GetName().Version}", _xxx___x___x__x_xxx_xx_x("\u009Få", "IZ¤w\u009Dùv\u0006\t"));
            var frame = new System.Text.StringBuilder();
            // One decoded piece is appended per character of versionLine. A 20-character banner
            // therefore yields 20 repetitions, so the border grows with the version text.
            for (int i = 0; i < versionLine.Length; i++)
            {
                frame.Append(_xxx___x___x__x_xxx_xx_x("Õ", "\n\u009A¨©E¸\u001BM"));
            }
            // The border, the banner and the border again are joined with decoded separators and
            // logged as a single entry.
            __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("*-$", "²~õø\u0018ÆÓ") + frame + _xxx___x___x__x_xxx_xx_x("D", "\u001DÆµ´N¢?Ø\u0015ò") + versionLine + _xxx___x___x__x_xxx_xx_x("\u001C", "j\u0013æ±\u009F") + frame + _xxx___x___x__x_xxx_xx_x("\u000F", "S|\u0011$")));
            // These defaults are neutral for the welcome decision. With started=false,
            // completed=true, seen=true and count=0, the welcome formula gives (false && false) ||
            // (false && true) = false. They are overwritten from settings before that formula
            // runs.
            bool lastRunStarted = false;
            bool lastRunCompleted = true;
            bool welcomeSeen = true;
            int startCount = 0;
            // This stays null until the splash is constructed. The scheduled callbacks capture
            // this variable, so they see the constructed instance.
            ___xxxx_xx_xx__xxxxx_xx_ splash = null;
            {
                try
                {
                    // The context must be stored before the data-folder check, which resolves
                    // client utilities through this static field rather than through the resolver.
                    __xx__x__x____x_____x_x_ = context;
                    // Each resolved service goes into a static field of the partial class, so
                    // other members and the handlers wired below rely on this block having run
                    // first.
                    __xxx__x_xx____x__x_x__x = resolver.___xxx_x_x________x__xx_<INativeDesktopUtilities>();
                    _x___x_x_xxx__x__xxxx__ = resolver.___xxx_x_x________x__xx_<WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._x_xx__x___x____xx_x__x>();
                    _x_x__x_xxx_xx___xxxx_x_ = resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx._xx_x__x__xxx____x_x__x_>();
                    _x___x_xxxxx__xxx_x_ = resolver.___xxx_x_x________x__xx_<WelreLio.__xx____x__xx_xxxxx__x_x._xxx__xxxx___xxxx__xxx.__xxx_xxx_x_xx_xxx___x__>();
                    ___xx___x___x_x__xx_x__x = resolver.___xxx_x_x________x__xx_<__xx_xx_x___x_xxx_xx_x_x>();
                    // This wraps a property of the ______x_xx___x__xxxxx_xx service, which is
                    // resolved again further down into its own field.
                    __x____x__xxxxxxx_x__x = new WelreLio._xxxxx_xx____x__xx_x_x_.___x_x___xxx_x_xxx__xxx(resolver.___xxx_x_x________x__xx_<WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx>()._xxx_xx_x_xx___xxx_x);
                    _x_xx_xx_xx_xx____x__xx_ = resolver.___xxx_x_x________x__xx_<WelreLio.Client.IClientLogic>();
                    __xx_xxxx____x___xxx_xx = new __x____x__xxxxx_xx_x_xx_();
                    ______xxxx_xx_x_x_xxx___ = new _xxx_xx_xx_x_x_xx_x__xxx();
                    ____x_x_xx__xxx_x_____xx = resolver.___xxx_x_x________x__xx_<WelreLio.Client.ClientSync.IClientSyncOrchestrator>();
                    ___x_xx_x__x_x__x_xxxxx_ = resolver.___xxx_x_x________x__xx_<_xxx_____xxxx_xx____x_>();
                    __x_x__x_x_______x____ = resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx._xx_x__xx__x_x_xx_x_x_xx>();
                    __xx_x_xxx_xx__x__x_x__x = resolver.___xxx_x_x________x__xx_<WelreLio._xxxxx_xx____x__xx_x_x_._xxx____xx____x____xxxxx>();
                    _xxxxxxxx___xxx_xxxxxx = new _____x_x__xxx_x____x_();
                    _x_xxx_x_x__x___x__xx = new __x______xxxx_xx__xxxxx();
                    __x__xx__xxx__xxx____x__ = new _xxxxx___x_xxx__x_x_();
                    _x_x______x_xx__x_xx_xx_ = resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx._x___x__x_x___x_xxx__x_x>();
                    _xx_x__x_xx_____x_xxx_xx = resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx.__x_x__x_x_xxx__xx__x>();
                    _x___x___x_x____x_xxx___ = resolver.___xxx_x_x________x__xx_<WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx___xxx___x__xx__>();
                    __xxx__xxx_x_x_x__x_xxx = resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx.________x___x_xxxx__x___>();
                    __x__xxx____x_xx_x_xx_xx = resolver.___xxx_x_x________x__xx_<WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx>();
                    // Two different events of the same service are routed to the same handler,
                    // ___x_____x__x___x___xx.
                    __xx_x_xxx_xx__x__x_x__x._xx_xx_x_xxxx___xxxx_x__ += ___x_____x__x___x___xx;
                    __xx_x_xxx_xx__x__x_x__x._x_xxx___xx_x__xx______x += ___x_____x__x___x___xx;
                    // The sync orchestrator's event is hooked before the orchestrator is
                    // configured further down.
                    ____x_x_xx__xxx_x_____xx.____xx__xxxx__xxx_xx_x += __x________x____x_xx__x;
                    // The inner try covers only the search-store check. Any exception inside it is
                    // logged, shown in a message and followed by the exit call and a return, so
                    // startup goes no further.
                    try
                    {
                        _xx__xx______x_xxx_xxxxx = resolver.___xxx_x_x________x__xx_<WelreLio.__xxxx__xxx_x_x______x__._x_x_xx_x____x__x__x__x>();
                        _____x_xxxxx__x_xxxx_xx_ = resolver.___xxx_x_x________x__xx_<WelreLio.__xxxx__xxx_x_x______x__.ISearcher>();
                        var searchStore = resolver.___xxx_x_x________x__xx_<WelreLio.__xxxx__xxx_x_x______x__._____x_xxxxx___x__x>();
                        // The store is attached to the searcher before the searcher is queried.
                        // The await that follows depends on that store.
                        _____x_xxxxx__x_xxxx_xx_._xx___x____x__xx_xxxx__(searchStore);
                        // The restore or reset prompts appear only when this awaited check returns
                        // true. Otherwise startup continues directly to the version check.
                        if (await _____x_xxxxx__x_xxxx_xx_._x__x_x_xx_xx__x_xxxxxxx())
                        {
                            // The label is kept in a variable because the dialog's return value is
                            // compared to it by string equality to detect which button was chosen.
                            var restoreChoice = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("ÿ±¿¦¶\u008EÉ¼\u0090\u009Fk}wk", "ë\u007FèiÓ\u001Fû\u000F6êbèó"), 0, false);
                            if (__xx_x_xxx_xx__x__x_x__x.__xx_xx________xx_x__x__(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", "G{®6\\\u0006\t"), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("OcjpT\u0003wT0;%'*,\u0002\u0017\u001Fù", "\u0089Z7îäßývæ"), 1, false), new[] { restoreChoice, WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("¥\u009B\u0081\u0088ke<ZAIMPP", "T|p¦¹\u0005øÛ"), 0, false) }) == restoreChoice)
                            {
                                // This asks for the backup paths with the argument true. An empty
                                // result leaves restorePath empty and leads to the reset prompt.
                                var backupPaths = await _____x_xxxxx__x_xxxx_xx_._____x__xx__x_xxxxxx_x_(true);
                                var restorePath = "";
                                // Paths are tried in the returned order, and the first one for
                                // which the awaited check returns true wins. Later paths are never
                                // tried once one succeeds.
                                foreach (var path in backupPaths)
                                {
                                    if (await _____x_xxxxx__x_xxxx_xx_._x__x_x____xxx_x__xx___(path))
                                    {
                                        restorePath = path;
                                        break;
                                    }
                                }
                                if (!string.IsNullOrEmpty(restorePath))
                                {
                                    // The backup's file name must match the exact format under the
                                    // invariant culture. A non-matching name makes ParseExact
                                    // throw FormatException, which the catch below turns into the
                                    // error message and the exit call.
                                    DateTime backupDate = DateTime.ParseExact(System.IO.Path.GetFileName(restorePath), _xxx___x___x__x_xxx_xx_x("PINGh\u0001\u001Ew\u0005\u000CB>5©æÿ", ""), System.Globalization.CultureInfo.InvariantCulture);
                                    __xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", "Ç±+2³çö"), 0, false), string.Format(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", "ÌÉkRB"), 1, false), backupDate));
                                }
                                else
                                {
                                    // This branch runs when no backup passed the check. The user
                                    // can then choose to discard the index.
                                    var resetChoice = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", ""), 0, false);
                                    if (__xx_x_xxx_xx__x__x_x__x.__xx_xx________xx_x__x__(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("OcjpT\u0003}U&,(\u0005;\u0006\u0003\u0005\u001FóñÉ÷ôÈÎÖ", ""), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("*\u0004\u000Fëù¼ÐÎÃËÍî¦©¾®º\u0094\u0094²\u009Ajft|", ""), 1, false), new[] { resetChoice, WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("ÛÕÓÚÚÒí\u0083¶¶°\u0094\u0088", ""), 0, false) }) == resetChoice)
                                    {
                                        // The index folder is deleted recursively, and only if it
                                        // exists, so a missing folder is not an error. The exit
                                        // call follows.
                                        var indexFolder = await _____x_xxxxx__x_xxxx_xx_.___x__x_x___xxx__xx_xxx_();
                                        if (Directory.Exists(indexFolder))
                                        {
                                            Directory.Delete(indexFolder, true);
                                        }
                                        __x_xxx___xx_x_xxx_x_x__(false, true, false, false, false);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // The full exception text, including the stack trace, is appended to the
                        // decoded log prefix.
                        __x______xxx__x__xxxx_.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("", "!y<\u000Bu\u0095üXå\u0089ú")}{err}"));
                        __xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", "CÃ\u008E°BÓp\u0011Gµ"), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", "î°/\u0099\u008Dðm´{zJx\u0013"), 1, false));
                        __x_xxx___xx_x_xxx_x_x__(false, true, false, false, false);
                        return;
                    }
                    System.Version.TryParse(___xx___x___x_x__xx_x__x.__x_x__x__xxxxxx_x_xx_xx, out System.Version lastVersion);
                    System.Version currentVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

                    // Running an older build than the one last recorded is refused. The comparison
                    // uses System.Version ordering: major, then minor, build and revision.
                    if (lastVersion != null && lastVersion > currentVersion)
                    {
                        __x______xxx__x__xxxx_.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("tL3&8;>\u0012\u0004\u001B\u0015¢àã·ðÊØ\u0093Éµ©½¢´\u008A\u008CÜÙLaa6kAYAP/)n3.\u000C\u0007Q\u0015\u001Aòì´ÿÃÝÑÕß¶©éú", "mnèpÔùS´9°")}{lastVersion}{_xxx___x___x__x_xxx_xx_x("0\u0005zVH2! 8}", "»§\u008E,ÚÛ ")}{currentVersion}"));
                        // The title is formatted with the stored version, and the message with the
                        // running and stored versions, in that order. The dialog offers a single
                        // button, so its result is ignored.
                        var tooNewTitle = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("¯\u0083\u008Aou XuMC\\MR\u0010(&(\u000B\u0006\u001E%\u001BôùúèÄÌ", ""), new[] { lastVersion.ToString() });
                        string tooNewMessage = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("HfiM[\u001EzW+%>/\u000C>\n\u0004\u000EíäüËÅÖÛÜÎ¦®", "äQçît°tIH\u0018"), 1, new[] { currentVersion.ToString(), lastVersion.ToString() });
                        var tooNewButton = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x(")\u0007\rôèà»Óè", "ók^\u00AD¤\u0083×:SsM;"), 0, false);
                        __xx_x_xxx_xx__x__x_x__x.__xx_xx________xx_x__x__(tooNewTitle, tooNewMessage, new[] { tooNewButton });
                        __x_xxx___xx_x_xxx_x_x__(false, true, false, false, false);
                        return;
                    }
                    // The stored version is overwritten only after the downgrade check, so that
                    // check always compares against the value recorded before this run.
                    ___xx___x___x_x__xx_x__x.__x_x__x__xxxxxx_x_xx_xx = _x_x_x__x_xxxxxx__xxxxx_.ToString();
                    var pendingUpdateVersion = ___xx___x___x_x__xx_x__x.__x______xxxxx_x_x_xxx_x;
                    // The pending update version is cleared before the prompt, so it is consumed
                    // whether the user accepts, declines or the prompt is never answered.
                    ___xx___x___x_x__xx_x__x.__x______xxxxx_x_x_xxx_x = null;
                    // A pending version equal to the running version is ignored. Only a different
                    // version leads to the update prompt.
                    if (pendingUpdateVersion != null && pendingUpdateVersion != currentVersion)
                    {
                        __x______xxx__x__xxxx_.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("ãÙÀÛ×¦\u00AD§³\u008E\u0086Ï\u0081\u009Cv,yoR\\\u000FCM *&<\u0004G\u000C\0\u0008£îøþùÃßÑÕ¶é¦²¬\u0096\u0085\u009C\u0094\"muc{FXV^a=?93D\u0019\u0017\nôæüá²\u0083æÐËËæ»±©\u0091\u0080\u009F\u0099Þs}pzVLT\u0017J*vs", "")}{pendingUpdateVersion}{_xxx___x___x__x_xxx_xx_x("", ":WÇ¹¸ê$\u0089")}{currentVersion}"));
                        var updateChoice = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("\u0013/\u0016\u0004\0WÃèàáõÍßÔ", "\u001B¦Y;#\u0088"), 0, false);
                        if (__xx_x_xxx_xx__x__x_x__x.__xx_xx________xx_x__x__(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", ""), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x(".\0\u000Bïõ\u00A0ÓýÊÆÔÜë©\u0098¤¿\u0083\u009D\u0095£\u0091HhcMG[C^Q+", "²ÁýøØK§ca×\u0090.<\u009F¡Å"), 1, false), new[] { updateChoice, WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("y7=$80K/\u0012\u0014âíã", "êî±¯4"), 0, false) }) == updateChoice)
                        {
                            // The update call and the exit call are marshalled onto the Xwt
                            // application thread. The method returns right after scheduling them,
                            // and declining the prompt falls through to normal startup.
                            Xwt.Application.ExecuteOnApplicationThread(() =>
                            {
                                // This static flag chooses which of the two decoded prefixes is
                                // combined with the pending version before the string is passed on
                                // with true.
                                if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx)
                                {
                                    _xxx__xxxxxxx_x_______x_.___x___xxxxx__x_xxxx___x(_xxx___x___x__x_xxx_xx_x("", "") + pendingUpdateVersion.ToString(), true);
                                }
                                else
                                {
                                    _xxx__xxxxxxx_x_______x_.___x___xxxxx__x_xxxx___x(_xxx___x___x__x_xxx_xx_x("/:!,\u0010P^W\u000BîèöéÃÀÞ\u0099Ýª¡ü¾\u008E\u009F\u0081\u009A\u0092dh>mHFKYJ7f')\u0004\u0006\u001A\u0010Cõ·", "»&«¹´z£ú\u000B") + pendingUpdateVersion.ToString(), true);
                                }
                                __x_xxx___xx_x_xxx_x_x__(false, true, false, false, false);
                            }, true);
                            return;
                        }
                    }

                    // A non-null stored value is copied onto the ____xxxx___xxx___x__xx__ service
                    // and logged. A null value leaves that service untouched.
                    if (___xx___x___x_x__xx_x__x.___x_xxxx_xx___x_xx_x != null)
                    {
                        _x___x___x_x____x_xxx___.____x_xxxx_x_x_xx_xxxx__ = ___xx___x___x_x__xx_x__x.___x_xxxx_xx___x_xx_x;
                        __x______xxx__x__xxxx_.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("hZX. +1|\u0014\u0005\u0003\u0013\u0016èê´ÿËÛÕÔÊª¾ªú\u0095\u0087Ï\u00AD\u00865qN", ""), ___xx___x___x_x__xx_x__x.___x_xxxx_xx___x_xx_x));
                    }

                    // The value from the native desktop utilities is kept in a static field, then
                    // logged together with a label chosen by the static boolean.
                    _xxx__xxxxxxx_x_______x_.___x_xxxx__xx_x__xxx_xx = __xxx__x_xx____x__x_x__x._x___x_x____x__x_xx_x_();
                    var buildKind = WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x switch { true => _xxx___x___x__x_xxx_xx_x("¢\u0095jo}nS", "à\u0006ö\u0018i\"5/"), false => _xxx___x___x__x_xxx_xx_x("ÇÐÛð\u0095", "Eûör\u009Câö©ÊQÅ") };
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{buildKind}{_xxx___x___x__x_xxx_xx_x("»\u008F\u0089", "\u00ADö/Çª")}{_xxx__xxxxxxx_x_______x_.___x_xxxx__xx_x__xxx_xx}"));
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("xVL!;2(\u0004H\u001D\u0013\u0013àîàðÎÀ\u008EÑÕ°«³´º\u0082×Ô", "ï»N6ûÁõ¹\u000CL¶½\u001B")}{___xx___x___x_x__xx_x__x.__x_x_x___xx__xxxx}"));

                    // When this flag is set, the value just stored is shown to the user in a
                    // message and also logged.
                    if (__x__xxx____x_xx_x_xx_xx._xx_x_x____x_xxx_xx__xx_)
                    {
                        __xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", ""), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("£\u009F\u0086\u0094q$DvlS]DT0=53\u0011\u0015\t\u0001\u001BõááñÎÝØÆÜ\u00AD", "\u0086æ>;q2"), 1, new[] { _xxx__xxxxxxx_x_______x_.___x_xxxx__xx_x__xxx_xx }));
                        __x______xxx__x__xxxx_.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("àûÒ*-$?6\t\0\u001B\u0012\u0015lg~qHCZ]T¯¦¹°\u008B\u0082\u0085\u009C\u0097îáøóÊÍÄßöQEALpwagh\u0006\u000Eq\u0017\u000F#?5/ËÇ×·Íüÿçÿ\u008Cè\u008B\u0093\u0089¡¨¦¼E\u0002", "")}{_xxx__xxxxxxx_x_______x_.___x_xxxx__xx_x__xxx_xx}{_xxx___x___x__x_xxx_xx_x("#\u001A\u001D\u0014ofypKBE\\W®¡¸³\u008A\u008D\u0084\u009F\u0096éàûòõÌÇÞÑ) ;25\u000C\u0007>", "¹Ú©êiõ*jã´\u0087@¢=")}"));
                    }

                    if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x && __xxx__x_xx____x__x_x__x.__x__xxxx___x______xxxx_())
                    {
                        __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "")));
                    }
                    // dataFolder is used for the log entry and for the check that follows. Later
                    // steps call __x_x___xx____xxx__xxx() again instead of reusing this variable.
                    string dataFolder = __x_x___xx____xxx__xxx();
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("eQ*8s\u0018\u0013\t\u0006\u0018\u000E¤ÏûëÅÄÚÚÎºðñ", "") + dataFolder));

                    // A true result from this check on the data folder is only logged, and startup
                    // continues either way.
                    if (__xx__x__x____x_____x_x_.___xx_xx_x_xx____x_x_x_<WelreLio._xx__x_x_x_x__x___x__xxx.INativeClientUtilities>().___x________xxx__x__x(dataFolder))
                    {
                        __x______xxx__x__xxxx_.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("v\u0089\u00A0»²¿", "ËyfÐ") + dataFolder + _xxx___x___x__x_xxx_xx_x("Øit.qyWORLZ\"m5(B\u0008P\u0005\u001Bèãçÿ\u0081ØÎÂÕäáøóêÍÄßÜPc{j\0N]\u0015r\u000C\u001Eq\n\u001A%\"96ÇÇÔÒÚ\u0085\u0086\u0099\u0090Ë", "»kL\u0085¥çìÆkOãa\u0004")));
                    }

                    if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x)
                    {
                        __xx___x____x_x__xx_x_.___xxxx_x_x_xx_x_xxx___();
                        __xxx__x_xx____x__x_x__x.________xxx____x_x__x__(___xx___x___x_x__xx_x__x.__x_x_x___xx__xxxx);
                    }
                    // The flag starts from the stored setting and is forced to true when another
                    // setting and a desktop utility check are both true. Either that flag or the
                    // other utility check below triggers the two calls.
                    _x_x_xx___x___x_xxxx__ = ___xx___x___x_x__xx_x__x._xxx_xx_x__________x_xxx;

                    if (___xx___x___x_x__xx_x__x._x_xx___xxxxx__xx__x_x_x && __xxx__x_xx____x__x_x__x.__x__x_x_______xx_xx____())
                    {
                        _x_x_xx___x___x_xxxx__ = true;
                    }

                    if (__xxx__x_xx____x__x_x__x.____xxxxx___x_xx_x_xx() || _x_x_xx___x___x_xxxx__)
                    {
                        __xx___x____x_x__xx_x_._xx__xx_x_x___x_xxxxxx_x();
                        WelreLio._xx__x_x_x_x__x___x__xxx._x_xxxx__xxxx_____x__x_._x_xxx_xxx__xxxx_x__x_._xx_xxxx____x__xx___xxx();
                    }
                    // The previous run's state is copied into locals here. The next two
                    // assignments overwrite it with started=true and completed=false.
                    _x_xxxxx_xx___xxx_xx_ = ___xx___x___x_x__xx_x__x.___xx___x_______xx_xx___;
                    lastRunStarted = ___xx___x___x_x__xx_x__x._x____xxx__xx__x_xx_x_x;
                    lastRunCompleted = ___xx___x___x_x__xx_x__x._x__xx_x___xx_x__xxxxx;
                    welcomeSeen = ___xx___x___x_x__xx_x__x._x___xx_x_xxxxxx_x_x;
                    startCount = ___xx___x___x_x__xx_x__x._xxxxxxx_xx____xx__xxx;
                    ___xx___x___x_x__xx_x__x._x____xxx__xx__x_xx_x_x = true;
                    // The completed flag goes back to true only in the timer scheduled near the
                    // end. If this run stops before that timer fires, the stored state stays
                    // started=true and completed=false, which the welcome formula treats as a
                    // reason to show the welcome.
                    ___xx___x___x_x__xx_x__x._x__xx_x___xx_x__xxxxx = false;
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("½fdgmdNOYS$", "\u008E,\\å\\¶")));
                    // The registration result selects the splash text. Its negation is passed as
                    // the splash constructor's last argument.
                    var isRegistered = resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx.__x____x_x____x__x_x__xx._xx_xxx__xx_x__x___xx_x>()._xxx__xxxxx__xx__x_____();
                    var splashText = isRegistered ? WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("Mb}f}DO\u001FjJ(#=5\u0005$\u0019\u0010\u000CäøúõÏ", ""), 0, false) : WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("Hz{MGH\u0018|&$'-N.\0\u001C\u0008êëýñåÏÃÓ", "\u0013·zÆiFg\u0006"), 0, false);
                    splash = new ___xxxx_xx_xx__xxxxx_xx_(__x__x_xxxx________x___x, ___xx___x___x_x__xx_x__x._xx_x__x__xx____x__x, true, splashText, !isRegistered);
                    splash.Show();
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("(öèâã÷ËË\u0093÷¨¯½·©\u0081»\u0093\u008Bu9", "")));

                    resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx.__x____x_x____x__x_x__xx._xx_xxx__xx_x__x___xx_x>()._x__x_xxx___x_xx__x_xx();

                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("uKFH,84\u0015:\u0012\u000C0\u001Aöè", "\u008BQýLÏE%\u0006Z\u0098Ð2·þ")));

                    // If the client-logic check fails, the exit call runs before any login step
                    // and startup returns.
                    if (!_x_xx_xx_xx_xx____x__xx_.__xxx_x__xx__x___x_____())
                    {
                        __x_xxx___xx_x_xxx_x_x__(false, true, false, false, false);
                        return;
                    }

                    // loginDelay is read here but used only later. A value of 0 forces the start
                    // window to be shown.
                    int loginDelay = _x_xx_xx_xx_xx____x__xx_.____xxxx__x_xxx___x__();

                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("ÏãýïãÊÓØË«¸\u00A0", "\u009B³\u0089\u00AD:")));
                    _x_xx_xx_xx_xx____x__xx_._xx_________x____xx_x_xx();

                    // The registration call runs on a thread-pool thread and is awaited. Its
                    // exceptions are logged and swallowed, so a failure there does not stop
                    // startup.
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "\u00878\u001E\u008DyhîáÒÚÖ)¾")));
                        try
                        {
                            resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx.__x____x_x____x__x_x__xx._xx_xxx__xx_x__x___xx_x>().__xxx_xx_xxxx_xxx__x_x();
                        }
                        catch (Exception err)
                        {
                            __x______xxx__x__xxxx_.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("«\u008D\u009Fa{fpOI\u000EV]6-9,\u007F\u0011\u0005\u001D\u0017ç©ñãêÀÁÃÎ¨¦¨ö©\u008BË\u0080\u008Co(b\u007FzVJFV2}n", "")}{err}"));
                        }
                    });
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "\u0018^»ÃÈ²ñM¼")));

                    _x_xx_xx_xx_xx____x__xx_._xx___xxx__x_____x_x__x();
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "õ£û¶À(9²Æ\u008F:")));

                    _x__xx_x____x_xx_xx_xx_.__xxx__x_xx_x__xx_x__xxx();
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "m\u009B&¢\u000E,")));

                    System.Collections.Generic.List<string> missingPaths = _x_xx_xx_xx_xx____x__xx_._xxx____xx__x_xx_xxxx__x();

                    // Any missing path first triggers the splash call, so that the dialogs that
                    // follow are not hidden behind it.
                    if (missingPaths.Count > 0)
                    {
                        __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("¼f~Sy{d_UR,\r1#?!\u0005\u0001\u001FâüàäôÁØ\u0092ß¯²\u00A0±ü", "öé\u000F\u000C@\u007F")}{missingPaths.Count}{_xxx___x___x__x_xxx_xx_x("4yCM", "<\t\u008CBx")}"));
                        splash.___x__x_xx__x__x_xx__xx();
                        // The paths are all missing when the count of missing paths equals the
                        // size of the configured collection. For example, 3 of 3 missing leads to
                        // the folder prompt, while 1 of 3 missing only lists that one path.
                        if (missingPaths.Count == _x_xx_xx_xx_xx____x__xx_.__x_____xxxxxxx___xx_x_x.Count)
                        {
                            __x______xxx__x__xxxx_.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("\0\tr?\t\u000B\u000B\u0006\\àâôûô\u0086ÞÁÖ¯¨¢®äÅ¯\u009C\u008Fnm~0j\u0005JZT%h.8$D\u001D\u0013\u0015éã®÷îÂÃß\u0095Û¤í²²\u008E\u008CÐ\u009E\u0090&v$f\u000C\tqDU,\"4z\u0015\0\nV\u0008÷îà¹ÔÈ\u008EÆÙ¯¯²¬ÿ\u0092\u0085\u0091ÛAxpqqU\rXT!($>1\u000BB]T", "\u001D®}ú,ÔÕö\u000C·l\u0090"), __x_x___xx____xxx__xxx()));
                            var missingChoice = __xx_x_xxx_xx__x__x_x__x.__xx_xx________xx_x__x__(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", ""), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("ÚíÇÄÚÈ\u0084¦¼³»\u0097¯\u009B\u009Fab>RpQEA_\u0007'#28\u0016&\u001B\nóîàò", "iÌ\u0012PÌ\u00118ÁÈÂã"), new[] { __x_x___xx____xxx__xxx() }), new[] { WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("ø\u00AD¤½¶°\u0081Â²\u008Areyt\u007FQE\\To\u0019:?)", "Õç1Ì¢M\u008Aý²W@"), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", "\u009Aåý«Zyi0"), 0, false) });
                            if (missingChoice == WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", ",ßÈXUEÅ"), 0, false))
                            {
                                var folderDialog = new Xwt.SelectFolderDialog(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("4\u001E\u001Féãô´ñÚÊÐØ¶®¼º\u0085\u0094À¦\u0099hnqmbUO\\R0\u000C>4;\u0003\u001F0\u0012ãåÿðÊÌØßß", ""), 0, false));
                                // Cancelling the folder dialog returns from startup at once,
                                // without the exit call and without onStarted.
                                if (!folderDialog.Run((Xwt.WindowFrame)_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_))
                                {
                                    return;
                                }
                                // The chosen folder is passed on with true and awaited, and
                                // startup then continues with the remaining steps.
                                await _xxxxx____xx_xxxx__x__x_(folderDialog.Folder, true);
                            }
                            else if (missingChoice == WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", "7®2Q\u0089}¿ûRÒg"), 0, false))
                            {
                                // The second choice calls the exit routine with four flags set,
                                // unlike the other exit calls, which pass (false, true, false,
                                // false, false).
                                __x_xxx___xx_x_xxx_x_x__(true, true, true, true, false);
                            }
                        }
                        else
                        {
                            // When only some paths are missing, the counts are logged, and the
                            // missing paths are joined with a decoded separator into a single
                            // message.
                            __x______xxx__x__xxxx_.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("6;\u00A0áçùùÐ\u008AÒÐÚ¥¦ô¨\u0097\u0084\u009D\u0096\u008C\u007F74`\u0012T\u0010XK1l<<A\u0013^\u000B]æùóðÎ\u0087Ê×\u009C¥£½½¬Æ\u008C\u0086\u009E#gxklOCS\u001B-;p91\u0011L\u0005\u001Bíáë¸", "\u00808ü¼\u000B"), missingPaths.Count, _x_xx_xx_xx_xx____x__xx_.__x_____xxxxxxx___xx_x_x.Count));
                            __xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("", "]Á\u0097\u000B\u0087ñ0K"), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("\u0083º®¿³\u0097\u00AD\u009D\u0095em}UuAHY\u0017\u0003(;98\r\u001E7\u0011\u0011âÉõïÃïßÛÚ\u00A0¾\u00A0", "\u0002¾ç\u0019*Ó¤öN67î\";"), new[] { string.Join(_xxx___x___x__x_xxx_xx_x("rR¦", "dÔá]Ö§2Us\u008A"), missingPaths) }), new[] { WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("\u0013/\u0016\u0004\0WÃèàáõÍßÔ", ""), 0, false) });
                        }
                    }

                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "5,õðÁÜÈ«\u0011ý*\u009B")));
                    resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx.INativeClientUtilities>().__x_xxx__xx__x_x____xxx(__x_x___xx____xxx__xxx());
                    resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx.__x___xx___xx_x__x_xxxx_>();
                    __x_xx_x_xxx____x_x_x__();
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("+\r\u0008ñëòìÝÓÃÐ×§\u00AD\u0092¾°\u0084\u009E\u008A¼keud", "\u0014\u008Cfg<\r")));
                    _x__xx____xx__xx_xx_xx();
                    // The temp folder is deleted recursively if it exists. A failure, such as a
                    // locked file, is only logged, so startup does not depend on this cleanup.
                    var tempFolder = _x___x_x_xxx__x__xxxx__._________xxxx_x_xxx__x__();
                    if (Directory.Exists(tempFolder))
                    {
                        __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "o\u0005C\u009C") + tempFolder));
                        try
                        {
                            Directory.Delete(tempFolder, true);
                        }
                        catch (Exception err)
                        {
                            __x______xxx__x__xxxx_.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("\u0014 <\u0003\u001D\0\u0012íç°àöÌÀÖ\u009A¥\u00AD£³©\u008D\u0085\u0095Ùumbf=@B@\\#3!'%C1", "\u007Fý#°e°ßtò\u0011")}{tempFolder}{_xxx___x___x__x_xxx_xx_x("±ÉÚ", "¨[\u008FY\u0002Óï+")}{err}"));
                        }
                    }
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("åÐÆ¢ê\u0098¶¶\u0092", "\u0088¨Ó©Ì\u0011")));
                    Ixlerio.___xx__x_x_xx_xxxxx_._x__x_xxxxxxxx_______ = !___xx___x___x_x__xx_x__x.__x_x_x___xx__xxxx;
                    Ixlerio.___xx__x_x_xx_xxxxx_.__x___xx___x_xxxx_____ = _x_x__x_xxx_xx___xxxx_x_.__xx_____x_xx_xxx__xx_xx();
                    Ixlerio.___xx__x_x_xx_xxxxx_.____xxxx___xx_____x_x_x = _x_x__x_xxx_xx___xxxx_x_.__xx_xxxxx__xx_x__x_();
                    Ixlerio.___xx__x_x_xx_xxxxx_._xxxx_x__x___xx__x_x__xx = true;
                    Ixlerio._xx_x_xx____x_xxxx___x_._xx_x__xxxx__x_xx_xxx_x._____xxx_x_xx_x_xx____x();
                    // Startup counts as slow when the field is in the range 0 to 7 inclusive, or
                    // when the flag is set and the second field is in the range 0 to 7 inclusive.
                    // A value of 3 gives 5000 ms for both delays. A value of 8 or -1 gives 200 ms
                    // and 3500 ms.
                    bool slowStart = (___x____xxx_xx_xx__x_ < 8 && ___x____xxx_xx_xx__x_ > -1) || (___xx___xx__x_xx____xxxx && _xxx__xxx____xx_x__x__xx < 8 && _xxx__xxx____xx_x__x__xx > -1);
                    int startDelay = slowStart ? 5000 : 200;
                    int splashTimeout = slowStart ? 5000 : 3500;
                    var brainOpener = resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx._xx____x________x__x__x_>();
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("H|rGi^JM3= >\u0006+\u0002\u0016\u0017ëÿ", "\u0081\u000B<EÚdª¦")));

                    var brainsToOpen = _x_xx_xx_xx_xx____x__xx_.__xx____xxx__x__x__x_xxx();

                    // Stored items are opened on a thread-pool thread and awaited. The startDelay
                    // wait applies only when there is nothing to open.
                    if (brainsToOpen.Count > 0)
                    {
                        __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("\u001D\t\t\u0012\u0014ÂçýäèÔß×Ý\u0082µ¯¼²\u0090ÊÜØch{{h\u0019\n", "aÎRÛÐ=")}{brainsToOpen.Count}"));
                        await System.Threading.Tasks.Task.Run(() =>
                        {
                            _x_xx_xx_xx_xx____x__xx_._xx_x___xx_x______x_xx_(brainsToOpen, brainOpener);
                        });
                    }
                    else
                    {
                        await System.Threading.Tasks.Task.Delay(startDelay);
                    }

                    // The callback is scheduled with splashTimeout and always returns false. When
                    // the flag is set, it shows a notice, passes a decoded prefix plus the running
                    // major version, and makes the exit call with the fourth flag set.
                    _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(splashTimeout, () =>
                    {
                        splash.___x__x_xx__x__x_xx__xx();
                        if (__xx_xx___xx__xx__xx____)
                        {
                            __xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("\t.!*\u0001\0\u000B[>æþðÝçÖÄÆÞ¦", "Oy\u0093ç`×\t\u0019"), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("uZ5>5<\u0007G2\u0012\näÉëêÈÚÊÒ", "W\u001C\u0004À"), 1, false), new[] { WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("4\u0008ðÿý÷\u008Eèå", "AiðÚ¦$Fco@l"), 0, false) });
                            _xxx__xxxxxxx_x_______x_.___x___xxxxx__x_xxxx___x($"{_xxx___x___x__x_xxx_xx_x("ADCN6v|u\u0016\u001F\u0018X\tìîðëÁÎÀ\u009Bß¬§þ¬·\u0083\u008F\u0086\u009Ajd", "ÆJa¶=\n\u000C)\u008E*K")}{currentVersion.Major}", true);
                            __x_xxx___xx_x_xxx_x_x__(false, true, false, true, false);
                        }
                        return false;
                    });
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "") + __x_x___xx____xxx__xxx() + _xxx___x___x__x_xxx_xx_x("¿", "ÐG(Q\u0011Tùa@")));

                    try
                    {
                        // The lock file sits in the data folder under a fixed name taken from a
                        // static member.
                        var lockFilePath = System.IO.Path.Combine(__x_x___xx____xxx__xxx(), WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.____xx___xxxx__xxx___xx);
                        if (File.Exists(lockFilePath))
                        {
                            // The file is opened for ReadWrite and closed at once. File.Open with
                            // this overload shares nothing, so it throws if another process holds
                            // the file open, while a missing file skips the check entirely.
                            using (File.Open(lockFilePath, FileMode.Open, FileAccess.ReadWrite))
                            {
                                // nothing to do here, since we just need to check if it is accessible
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        __x______xxx__x__xxxx_.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("!\u000F\u001C\u0010æî±ìð\u0086Ì×Ø§º£÷", "")}{__x_x___xx____xxx__xxx()}{_xxx___x___x__x_xxx_xx_x("", "\u0090g7\u0002Ë¯8")}{err}"));
                        // The static boolean selects which decoded message key is formatted with
                        // the data folder path. After the message is shown, Xwt.Application.Exit
                        // is called and startup returns.
                        var acc_letter = WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx switch { true => _xxx___x___x__x_xxx_xx_x("", ""), false => _xxx___x___x__x_xxx_xx_x("", "\u0091-õÑK'/è»²") };
                        __xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xxx___x___x__x_xxx_xx_x("\u0094ª\u00AD\u0089\u009FÚ¾qx~jKOYX^", "ÏwY1r1\rdÄ"), 0, false), WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(acc_letter, new[] { __x_x___xx____xxx__xxx() }));
                        Xwt.Application.Exit();
                        return;
                    }

                    bool showStartWindow = (loginDelay == 0 || ___xx___x___x_x__xx_x__x._xx_xx__xxxx__x__x__x_x_ == false);
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("îÌÄÇÕ¤\u0094¦º«¢\u009F\u0085\u0090eiz|\u007FB^XWQ\u0002$57\r\u000EP", "¼ÍKÇh-Á")}{showStartWindow}"));

                    // When both the flag and showStartWindow are false, ____xx_x__xx___xxx_x__x is
                    // called with null and false instead of scheduling the start window.
                    if (___xx___xx__x_xx____xxxx == false && showStartWindow == false)
                    {
                        ____xx_x__xx___xxx_x__x(null, false);
                    }

                    if (showStartWindow)
                    {
                        // After 100 ms the splash call runs, and _xxx__x__xxxxxx_x__(true) follows
                        // only while the static flag is false. The callback returns false.
                        _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(100, () =>
                        {
                            splash.___x__x_xx__x__x_xx__xx();
                            if (______x__xxxxxxx_xxxx_x_.__x___xx___xx_x___xxxx_x == false)
                            {
                                _xxx__x__xxxxxx_x__(true);
                            }

                            return false;
                        });
                    }

                    // The stored default account survives only if exactly one account has that id
                    // and its boolean property set. With no match, the id is reset to the sentinel
                    // value. SingleOrDefault throws on duplicate matches, which then reaches the
                    // outer catch.
                    if (System.Linq.Enumerable.SingleOrDefault(_x_xx_xx_xx_xx____x__xx_._____xxxx_x_x_xxxx_x____, a => a.___xxxxx__xx__xxxxxxx == ___xx___x___x_x__xx_x__x._xx_x_xx_xx__xxxxxxxx && a._xxxxx_xx_xxxxxx___xx__) is null)
                    {
                        ___xx___x___x_x__xx_x__x._xx_x_xx_xx__xxxxxxxx = WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx._xxxxx__x_xxxxxxx___x___;
                    }

                    // Fallback selection prefers a Pro candidate, then Plus, then Basic, then any
                    // candidate. For candidates [Basic A, Plus B], B is chosen. With no candidates
                    // the id stays at the sentinel value.
                    if (___xx___x___x_x__xx_x__x._xx_x_xx_xx__xxxxxxxx == WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx._xxxxx__x_xxxxxxx___x___)
                    {
                        var candidates = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(_x_xx_xx_xx_xx____x__xx_._____xxxx_x_x_xxxx_x____, a => a._xxxxx_xx_xxxxxx___xx__));
                        var bestAccount = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(candidates, a => __x__xxx_xxxxxx___xxx__(a) == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Pro));
                        if (bestAccount is null)
                        {
                            bestAccount = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(candidates, a => __x__xxx_xxxxxx___xxx__(a) == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Plus));
                        }
                        if (bestAccount is null)
                        {
                            bestAccount = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(candidates, a => __x__xxx_xxxxxx___xxx__(a) == WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xxx_x_xxx_xx_xx_____x__.Basic));
                        }
                        if (bestAccount is null)
                        {
                            bestAccount = System.Linq.Enumerable.FirstOrDefault(candidates);
                        }

                        if (bestAccount is not null)
                        {
                            ___xx___x___x_x__xx_x__x._xx_x_xx_xx__xxxxxxxx = bestAccount.___xxxxx__xx__xxxxxxx;
                        }
                    }

                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "A»òJ\u0098ikì")));
                    // The orchestrator receives a getter over the static field and a per-account
                    // callback. Each callback looks up the account on the application thread and
                    // publishes a new message object.
                    resolver.___xxx_x_x________x__xx_<WelreLio.Client.ClientSync.IClientSyncOrchestrator>().__xx__x___xx_x__x_x___x(() => ____x_xxx_xxxxxxxxx_, accountId =>
                        {
                            Xwt.Application.ExecuteOnApplicationThread(() =>
                                {
                                    _x_x_xxxx__xx_______xx._____x__xxxxxxxxx____xx(accountId, default(Guid?), out WelreLio._xx__x_x_x_x__x___x__xxx._x_x___xxx___x________ accountInfo);
                                    _x__xx_x____x_xx_xx_xx_.___xx__x__x___xxx_xx____<WelreLio.__xx____x__xx_xxxxx__x_x.____x_xx_xx_x__x___xx_._xxxx_xx__xxx___xx_____>().__x____xx______x_x__x_x_(new __x_xx_xx__xxx__x__x_xxx(__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____));
                                },
                                true);
                        }
                    );
                    _xx__x_xxx_xx___xx_____ = resolver.___xxx_x_x________x__xx_<WelreLio.__xxxx__xxx_x_x______x__._xx_x____xx_xxxxxx__x___>();
                    _xx__x_xxx_xx___xx_____.____xxx_xx__x_________();
                    // The selected default id is copied into a static field. The delayed
                    // background task reads it later as the preferred account.
                    ___x_xx__x_x________xx_x = ___xx___x___x_x__xx_x__x._xx_x_xx_xx__xxxxxxxx;
                    WelreLio._xx__x_x_x_x__x___x__xxx.__xxxx_xxx__xxxx__xxx_xx.___x____xx__x__x___x_x_ += _xx___x_____x_x__xxxxx_x;

                    // The welcome is shown after an unfinished previous run, or when it has not
                    // been seen and the count is below 5. For example, started=true with
                    // completed=false gives true, seen=false with count=4 gives true, and
                    // seen=false with count=5 gives false.
                    bool showWelcome = (lastRunStarted && !lastRunCompleted) || (!welcomeSeen && startCount < 5);

                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx($"{_xxx___x___x__x_xxx_xx_x("\u0008\0\u0018óïÊðèÆÉÅÝÛüí", "ë1ûR\u0098y")}{showWelcome}{_xxx___x___x__x_xxx_xx_x("", "")}{lastRunStarted}{_xxx___x___x__x_xxx_xx_x("S\u001BñøãÿþÅßÛÖ®\u0094»§ª\u008A\u009C\u0094\u009CMn`|qBFeQR#wt", "cñ\u0097\u0086sUh")}{lastRunCompleted}{_xxx___x___x__x_xxx_xx_x("", "\u0003N\u0092*")}{welcomeSeen}{_xxx___x___x__x_xxx_xx_x("g\"4/\u00178\u0004\u0016+ïàñÈÇÊßÙÚ¶ö", "Y\u0006%ÂÓ,³\u000C®®fkX0\\ª")}{startCount}"));
                    if (showWelcome)
                    {
                        splash.___x__x_xx__x__x_xx__xx();
                    }
                    _xxx___xxxx_xxxx____x_._____x___x_xx__xx_xx__x(showWelcome, showStartWindow);

                    _x_x_xx__xxxxx____x_xx();

                    // This timer is the only place that marks the run as completed. Startup counts
                    // as finished once ___x__x___x_x has elapsed.
                    _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(___x__x___x_x, () =>
                    {
                        ___xx___x___x_x__xx_x__x._x__xx_x___xx_x__xxxxx = true;
                        return false;
                    });

                    // Work run through EnableExceptionLogging is not awaited. Its exceptions go to
                    // that logging helper, so startup does not wait for it.
                    WelreLio._xx___x___xxxxxx_xxxxxx.__x_xxxxx_x_________xx.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
                    {
                        __xx__x_x_xxx__xxx____._xxx__xx____xxx_xx____();
                    }
                    ));
                    if (onStarted != null)
                    {
                        onStarted();
                    }
                    WelreLio._xxxxx_xx____x__xx_x_x_._x___xx____xxxxx___xx_.___x__xxx_xx_xxx___xxxxx += _xx___xx_xx____x_x__;
                    // After a fixed 10-second sleep, this task wires the account monitor and
                    // connects every account whose Guid property is not Guid.Empty. The stored
                    // preferred id is used when it is among the connected accounts, and otherwise
                    // the first connected account becomes preferred.
                    WelreLio._xx___x___xxxxxx_xxxxxx.__x_xxxxx_x_________xx.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(10));
                        ___xx_xxxxx__x_x__xx__x_ = resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx._xxx_xxxx____xx__x__x_xx.__x___x_xxxxxx_xxx__xxx_>();
                        ___xx_xxxxx__x_x__xx__x_.___xxx___x_x_xx_x_xxx_x_(true);
                        var accountMonitor = resolver.___xxx_x_x________x__xx_<WelreLio._xx__x_x_x_x__x___x__xxx._x__x__x_x_x_x___xxxx__x>();
                        accountMonitor._x_x__x___x_______xx__x(new WelreLio._xx__x_x_x_x__x___x__xxx._x__x__x_x_x_x___xxxx__x.GetAccountsInUse(_x__xxxx_xxxx_xxx_x_x_x_));
                        accountMonitor._xx___x___x_x__________x += _x____x_x___xxx__x___xx_;
                        var connectedAccounts = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(_x_xx_xx_xx_xx____x__xx_._____xxxx_x_x_xxxx_x____, a => a.___x_xxxx__x__xxx__x_ != Guid.Empty));
                        if (connectedAccounts.Count > 0)
                        {
                            var preferredId = ___x_xx__x_x________xx_x;
                            if (!System.Linq.Enumerable.Any(connectedAccounts, a => a.___xxxxx__xx__xxxxxxx == ___x_xx__x_x________xx_x))
                            {
                                preferredId = connectedAccounts[0].___xxxxx__xx__xxxxxxx;
                            }
                            foreach (var account in connectedAccounts)
                            {
                                // Each connected account is passed with false and its preferred
                                // flag. For accounts [A, B] with preferred id B, A receives false
                                // and B receives true.
                                bool isPreferred = account.___xxxxx__xx__xxxxxxx == preferredId;
                                _xxx_xxx_xxx_x____x___x_(account, false, isPreferred);
                            }
                        }
                    }
                    ));

                    ____x___x_xxx__xxx___x = true;
                    // The component is created and disposed at once. Only the constructor and
                    // Dispose side effects are used.
                    var tempComponent = new __x__xxx____x__x_xxxx___(_x_____x__xxx_x____xxx__.__xx_x_x__xx_x______x_xx, null);
                    tempComponent.Dispose();
                    __x______xxx__x__xxxx_.__x_x_x___x_x____x__x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxx___x___x__x_xxx_xx_x("", "Koe\u00AD\u001CW\u008D¾")));
                }
                catch (Exception err)
                {
                    // Any exception not handled by an inner catch ends here and is passed on, with
                    // the decoded text and true, in place of the rest of startup.
                    _xxx__xxxxxxx_x_______x_._xxx__xx___x_xxx_xx_x__(_xxx___x___x__x_xxx_xx_x("", ""), err, true);
                }
            }
        }
    }
}
