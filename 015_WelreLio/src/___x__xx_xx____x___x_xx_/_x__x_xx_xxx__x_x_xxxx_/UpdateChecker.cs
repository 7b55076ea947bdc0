/*
 * Checks for a newer or different build of the running application and takes the user through
 * acting on it. CheckOnStartup and CheckNow only start CheckForUpdatesAsync on a background task.
 * That method first handles an already pending version, then asks a connector for update info on
 * the configured channel and compares it with the entry assembly's version. It then shows a dialog
 * that either opens a web page or downloads an installer and hands it to the platform update
 * logic. When no differing version is found, a second query can find a greater version that is
 * offered only through its download page, and progress is reported by mutating one shared status
 * object.
 */
namespace WelreLio.___x__xx_xx____x___x_xx_._x__x_xx_xxx__x_x_xxxx_;

using System.Linq;
using WelreLio.___x___________xx_x_xx;
using WelreLio._x_______xxx_xxx__x_x_;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_;
using Xwt;

public class UpdateChecker
{
    /// <summary>
    /// Fallback used when the channel string in the settings does not parse as a member of this
    /// enum type.
    /// </summary>
    public const _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___x__xx__xx_xx___xxx DefaultUpdateChannel = _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___x__xx__xx_xx___xxx.__________x_x_x__xx__xxx;

    public static readonly ILogger Log = _xx___x_xx__x___x_x_x_x.GetLogger( DecodeString( "", "¾\u0097¦MÌê«uq÷¯" ) );

    /// <summary>
    /// Used in two ways: it supplies the installer path for a version, and it is called with a
    /// version and true once the user accepts.
    /// </summary>
    private readonly IPlatformUpdateLogic _platformUpdateLogic;

    private readonly _x_xxxxxx_x__xx_x__x___x _userInterface;
    private readonly _x_xx_xxx____xxxx_x____ _settings;
    private readonly IClientLogic _clientLogic;
    /// <summary>
    /// Used only when the static connection value equals the constant tested in the check;
    /// otherwise _clientLogic supplies the connector.
    /// </summary>
    private readonly ___x___________xx_x_xx.__x__x_x_x___xxx_xxx__.IServerLogicConnectorFactory _serverConnectorFactory;

    /// <summary>
    /// Counts checks that got past the disabled and pending-version exits. Any nonzero value makes
    /// CheckOnStartup return early, so a CheckNow that reached the counter also suppresses a later
    /// startup check; it is per instance and never reset.
    /// </summary>
    private int _checkCount = 0;

    /// <summary>
    /// Static, so it turns off checks for every UpdateChecker instance; it is read before a startup
    /// check is scheduled and again at the start of each CheckForUpdatesAsync run.
    /// </summary>
    public static bool IsDisabled { get; set; }


    /// <summary>
    /// Only stores the five collaborators; no check starts until CheckOnStartup or CheckNow is
    /// called.
    /// </summary>
    public UpdateChecker(IPlatformUpdateLogic platformUpdateLogic, _x_xxxxxx_x__xx_x__x___x userInterface, _x_xx_xxx____xxxx_x____ settings, IClientLogic clientLogic, ___x___________xx_x_xx.__x__x_x_x___xxx_xxx__.IServerLogicConnectorFactory serverConnectorFactory)
    {
        _platformUpdateLogic = platformUpdateLogic;
        _userInterface = userInterface;
        _settings = settings;
        _clientLogic = clientLogic;
        _serverConnectorFactory = serverConnectorFactory;
    }

    /// <summary>
    /// Schedules an automatic check unless checks are disabled or one has already been counted,
    /// then returns at once; the caller gets neither a result nor an exception from the check.
    /// </summary>
    public void CheckOnStartup()
    {
        if ( IsDisabled || _checkCount > 0 )
        {
            Log._x_xxx______x_xx___x__x( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "¿\u0098\u0093ryyyy\u0005MFN.%.\"4\u0007K\u0007\täæúð¼ÀÂÔÛÔè", "\u001Eå0¸º×\u0006øÞá" ) ) );
            return;
        }

        // Both conditions read static state held elsewhere; when they do not hold, no check is
        // started and nothing is logged.
        if ( !_xxxxxxxx_xx__x___xx_x__._x_xxx_x_xx_x_x___xxxx_ && _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x_x___xxxx_x_x_xx )
        {
            // Task.Run moves even the synchronous start of the async check off the calling thread;
            // since neither task is awaited, both the outer task and the inner check task are
            // passed to EnableExceptionLogging.
            _x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x.EnableExceptionLogging(System.Threading.Tasks.Task.Run( () => { _x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x.EnableExceptionLogging(CheckForUpdatesAsync( false )); } ));
        }
    }


    /// <summary>
    /// Manual counterpart of CheckOnStartup: it ignores the check counter and passes true, which
    /// later forces dialogs to appear for versions an automatic check would stay silent about and
    /// turns the final result into a visible Notice.
    /// </summary>
    public void CheckNow()
    {
        _x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x.EnableExceptionLogging(System.Threading.Tasks.Task.Run( () => { _x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x.EnableExceptionLogging(CheckForUpdatesAsync( true )); } ));
    }

    /// <summary>
    /// Runs one check from start to finish. userInitiated changes the flow in several places: it
    /// allows acting on a pending version, bypasses the stored-version tests that suppress dialogs,
    /// and decides whether a nothing-found result is shown or just cleared. The status object
    /// created after the counter is shared by every later step, including the download progress
    /// callback.
    /// </summary>
    private async System.Threading.Tasks.Task CheckForUpdatesAsync(bool userInitiated)
    {
        // Tested again here because IsDisabled can change between scheduling and running, and
        // CheckNow does not test it before starting.
        if ( IsDisabled )
        {
            Log._x_xxx______x_xx___x__x( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "", "" ) + ( userInitiated ? DecodeString( "GJ%5", "ÔMÀO»ê" ) : DecodeString( "\rüÿçÿÌ", "\u000C×°é5[\u0098%\u0013" ) ) + DecodeString( "o?3\r\u001F\u001B\u0018ôâêµîÆÛÄÝÌ²í²´\u0090É\u0085\u0087\u009Agyq5", "\u009F©øà\u009BÑÁÇÚ" ) ) );
            return;
        }

        // A non-null pending value ends the check here: no connector is created and _checkCount is
        // not incremented.
        if ( _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x____xx_x_______x_xx_x != null )
        {
            // Only a manual check reacts to the pending version; an automatic one returns silently
            // below.
            if ( userInitiated )
            {
                System.Version pendingVersion = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x____xx_x_______x_xx_x;
                string answer = _userInterface._xx_xx__x_x_xx_x_x___x_x( global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "ÖðÁËÁÒ\u0092\u0096ºµ¹«\u0083Ã¦\u009Ebnh", "æ\u0007ÛÈ¤k`\u009C" ), 0, false ), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "VpAKAR\u0012\u0016:59+\u0003C&\u001Eãíé", "" ), 1, false ), new string[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "3\r\u000BòâúµûÌÃ", "v\u0081J/ûZ×" ), 0, false ), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "©\u0087\u008Duga8SK", "ìÃ·\u0083é¥ñi\u000E" ), 0, false ) } );
                // The answer must equal a freshly localized option text exactly. On a match the
                // pending value is cleared before being moved to another static property and
                // passed to the platform logic, so the next check goes on to query for updates
                // instead of asking again.
                if ( answer == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "" ), 0, false ) )
                {
                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x____xx_x_______x_xx_x = null;
                    _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xxxx__xx__xxx__x___x_ = pendingVersion;
                    _platformUpdateLogic.__x___xxx____x_____xxx_( pendingVersion, true );
                }
            }
            return;
        }

        // From here on the check counts, even if the query below reports an error.
        _checkCount++;
        ____xxxxxxxxx_x_xx___xxx status = ____xxxxxxxxx_x_xx___xxx.___x____xxx_x__x__x_xx__( global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "hZ[-'(x\u0008\u0014\u000F\u0013\rå©ÍýùÀÁØÖØ", "Æn,Ê\u0093Ëèï]1" ), 0, false ), ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Busy, __xx_x_x_x_xxxxxx_x_x_x.Normal );
        _userInterface._xx____x____xx_xx___x__x( status );

        _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___x__xx__xx_xx___xxx channel;
        // The two-argument Enum.TryParse is case-sensitive; any stored text that does not name a
        // member falls back to DefaultUpdateChannel.
        if ( !System.Enum.TryParse( _settings.__x_xx_xx______xxxxxxx_, out channel ) )
        {
            channel = DefaultUpdateChannel;
        }
        Log._x_xxx______x_xx___x__x( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "0\u0012äëäÿóÃ\u008BÔÖ²ç»¥¸\u0082\u009E\u0094Øoi.vtBD_]Sf6d&L", "" ), channel ) );

        ___x___________xx_x_xx.__x__x_x_x___xxx_xxx__.__x_xxxxxxx___xxx__xx__x connector;
        _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.___xxx_x_x___xx_x__xx> result;
        // When the static value equals this constant, a fresh connector from the server factory is
        // queried with a final false argument; otherwise the client logic supplies a connector for
        // that value and a one-argument query is used. The connector is kept because the second
        // query further down reuses it.
        if ( _xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_ == ___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__ )
        {
            connector = _serverConnectorFactory.____xxx__xxxxx_____xxx();
            result = connector.__xx_xxxxxx_xxxx_xx( channel, _xxxxxxxx_xx__x___xx_x__._x_xxx_x______x__xxx__, false );
        }
        else
        {
            connector = _clientLogic._x_x____x_x_x_xx______xx( _xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_ );
            result = connector._x_____xx_xxxx___x_x_x_x( channel );
        }

        // result is cast to the wider generic type to reach its check method and Errors. When that
        // check returns true, only the first error is logged, the status becomes a Notice with
        // localized text, and the method returns before the last-check time is written.
        if ( ((_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.___xxx_x_x___xx_x__xx>>)result).____xxxx__xxxxxx_x_xxxx() )
        {
            Log.___x_____xx_x__x____xx__( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "", "\u001D;\tíº#CGm" ) + ((_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.___xxx_x_x___xx_x__xx>>)result).Errors.FirstOrDefault() ) );
            status._____xxx___xx__x_xxx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "Âäõ÷ÍÎ\u009EâÎ¡\u00AD§¿Ï«\u0087\u0093\u009EnJrsMMK", "âû\u0086!»¤û(\u008EI-!" ), 0, false );
            status.__xx_______xxx__xx__x__ = ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Notice;
            _userInterface._xx____x____xx_xx___x__x( status );
            return;
        }

        // Item may be null; the null-conditional then leaves newVersion null, which routes to the
        // else branch below.
        var updateInfo = result.Item;
        System.Version newVersion = updateInfo?.Version;
        // Stamped in UTC only after a query without errors, so an erroring query leaves the
        // previous time in place.
        _settings.____x___xx__x__x_x_x_x = System.DateTime.UtcNow;
        Log._x_xxx______x_xx___x__x( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "", "\u00152Ìµ" ), channel, newVersion == null ? DecodeString( "*>>5", "Ýà¶ÎO" ) : newVersion.ToString() ) );

        // The running version is read from the entry assembly's name, so it reflects whichever
        // executable started the process.
        System.Version currentVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;

        if ( newVersion != null && newVersion != currentVersion )
        {
            status._____xxx___xx__x_xxx_xx = "";
            status.__xx_______xxx__xx__x__ = ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.None;
            _userInterface._xx____x____xx_xx___x__x( status );

            if ( userInitiated || _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x______x____xx_____x == null || newVersion > _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x______x____xx_____x )
            {
                bool isUpgrade = newVersion > currentVersion;
                string title = isUpgrade ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "-\u0019\u0016\u0012êë½ÏÑÌÎÂØê\u0085·®\u0085\u0095¸\u0090\u008Ewb}waQO\\P\"(==", "" ), 0, false ) : global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "\u0014>?\t\u0003\u0014TÔøë÷éÁ\u0085÷Ø²«§°®µ\u008F\u0083\u008Bih`TjBC]Y]*(", "ÂøÇÌ&\u0015" ), 0, false );
                string message = updateInfo.Message;
                // openStorePage is true only for a non-upgrade on Windows with no download page;
                // it adds a localized paragraph to the message and also changes the action taken
                // on accept.
                bool openStorePage = !isUpgrade && WelreLio.Core.ClientInfo.IsWindows && updateInfo.DownloadPage == null;
                if ( openStorePage )
                {
                    message = message + DecodeString( "\u009A\u009D", "" ) + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "¥\u0081\u008E\u009A\u0092b\"FjEI[S\u0013\t*<,\u0001\u000B;\u0005\u0018âþôÊú×ØÝÉ§\u00AD", "}yã\u0007;·õ\u001B wãÎ÷Ò" ), 0, false );
                }
                string acceptLabel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "\u0083å~\u008Exi¬Ã|¸," ), 0, false );
                // The dialog's answer is compared with acceptLabel, so whichever label is chosen
                // here is also the value the answer must equal.
                if ( !string.IsNullOrEmpty( updateInfo.DownloadPage ) )
                {
                    acceptLabel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "üÖ§¡»¼Ì¼\u0080\u0093\u009Frh:WGHBYs*>6", "´iâ·\u009F\u0080>." ), 0, false );
                }

                string answer = null;
                // answer is read right after Invoke returns, so the comparison relies on this
                // callback having finished by then; if it had not, answer would still be null and
                // no action would follow. The using block disposes the dialog once its result is
                // taken.
                Xwt.Application.Invoke( () =>
                {
                    using ( _xxxx_xxx___xxxx__xx___x dialog = new _xxxx_xxx___xxxx__xx___x( updateInfo.Version, title, message, acceptLabel, userInitiated, false ) )
                    {
                        answer = dialog.___xxxx_x____xxx____x___( __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_ );
                    }
                }, false );

                // Accepting leads to exactly one of three actions, in this order: open the fixed
                // page when openStorePage is set, open DownloadPage when it is non-null, or
                // download the installer from DownloadLink.
                if ( answer == acceptLabel )
                {
                    if ( openStorePage )
                    {
                        Xwt.Application.ExecuteOnApplicationThread( () => { _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx( DecodeString( "¼¯\u0096\u0099\u0083ÍÑ)zcl\u000C]XR\\7-:4O\u000B\0\u001BRôùýýÕÄÚÆ\u0093·¢´º\u00AD\u0087\u0084\u009AÔvzuykC\0@I-<2;;\u0016\u0004\u001C\u0015õááñ", "" ), true ); }, true );
                    }
                    else if ( updateInfo.DownloadPage != null )
                    {
                        Xwt.Application.ExecuteOnApplicationThread( () => { _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx( updateInfo.DownloadPage, true ); }, true );
                    }
                    else
                    {
                        // The status is reused as a progress display: Busy, with progress reset to
                        // 0 before the first callback arrives.
                        status._____xxx___xx__x_xxx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "" ), 0, false );
                        status.__xx_______xxx__xx__x__ = ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Busy;
                        status._x_xxx__x__xxxx__xxx_xxx = 0;
                        _userInterface._xx____x____xx_xx___x__x( status );

                        // The platform logic derives the target path from newVersion; any existing
                        // file there is deleted and its directory created first, so the download
                        // always writes a fresh file.
                        string installerPath = _platformUpdateLogic.__x__xxx__xxx_x_xxxxx_x_( newVersion );
                        if ( System.IO.File.Exists( installerPath ) )
                        {
                            System.IO.File.Delete( installerPath );
                        }
                        System.IO.Directory.CreateDirectory( System.IO.Path.GetDirectoryName( installerPath ) );

                        try
                        {
                            Log._x_xxx______x_xx___x__x( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "vV7)\":=\u0007\u0003\u001F\u001F_óýðúÖÌ\u0090ÑÌª¡ó¡Ñ\u0095Ï\u0082\u0092%w\"g", "xúB|\u00AD·¬0ow" ), updateInfo.DownloadLink, installerPath ) );
                            // The progress callback mutates the shared status and pushes it to the
                            // user interface on every report, so the displayed value is whatever
                            // the download helper passes in.
                            await _x_x_x_x_xxxx_x_xxxxx._x_xxxxx_xxx__xx_____( updateInfo.DownloadLink, installerPath, progress =>
                            {
                                status._x_xxx__x__xxxx__xxx_xxx = progress;
                                _userInterface._xx____x____xx_xx___x__x( status );
                            } );
                        }
                        catch ( System.Exception ex )
                        {
                            // Any exception from the download ends the check: it is logged, the
                            // status is cleared, and an error dialog shows localized text with
                            // ex.Message appended. The platform logic is never called and nothing
                            // is stored.
                            Log.___x_____xx_x__x____xx__( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "æ\u0094Ö", "" ), ex ) );
                            status._____xxx___xx__x_xxx_xx = "";
                            status.__xx_______xxx__xx__x__ = ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.None;
                            _userInterface._xx____x____xx_xx___x__x( status );
                            _userInterface.___xx_x_xxx_____xxx____x( global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "Âäõ÷ÍÎ\u009EâÎ¡\u00AD§¿Ï¬\u0080\u0081\u0093icr~gIFZX ", "nÆ\u0014=." ), 0, false ), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "" ), 1, false ) + DecodeString( "®¡", "Úò>\u0098µ\u0086Îù#LøF" ) + ex.Message );
                            return;
                        }

                        status._____xxx___xx__x_xxx_xx = "";
                        status.__xx_______xxx__xx__x__ = ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.None;
                        _userInterface._xx____x____xx_xx___x__x( status );

                        // A second two-option prompt decides what happens to the downloaded file.
                        // The matching option stores newVersion in the static property and passes
                        // it to the platform logic; any other answer only records newVersion on
                        // the settings.
                        answer = _userInterface._xx_xx__x_x_xx_x_x___x_x( global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "¾\u0082\nJÄ\u0017>\u0085è'^£}u0" ), 0, false ), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "\u0084®¯¹³\u0084Ä¤\u0088dfzp2qOP\\F", "º\u0004Ó.¬%ïÜ)þêt" ), 1, false ), new string[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "GygnNF\u0001oX7", "\u009BÏß¹©.0\u0087Û^óºÈj" ), 0, false ), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "ìÀÈ·¥¿ö\u0091\u0089", "" ), 0, false ) } );
                        if ( answer == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "" ), 0, false ) )
                        {
                            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xxxx__xx__xxx__x___x_ = newVersion;
                            _platformUpdateLogic.__x___xxx____x_____xxx_( newVersion, true );
                        }
                        else
                        {
                            _settings.__x____xx_x_______x_xx_x = newVersion;
                        }
                    }
                }
            }
            else
            {
                // Reached only by automatic checks whose version is not above the stored one;
                // nothing is shown, and the status was already cleared above.
                Log._x_xxx______x_xx___x__x( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "", "" ) + newVersion ) );
            }
        }
        else
        {
            // majorUpdateFound turns true only when the second query returns a version greater
            // than the running one; it only controls whether the closing status message is shown.
            bool majorUpdateFound = false;
            // Two static flags gate the second query: the first must be false, and an automatic
            // check also needs the second to be false, while a manual check ignores the second.
            if ( !_xxxxxxxx_xx__x___xx_x__.__xx_x__x_xx_xxx_x_xx_xx )
            {
                if ( userInitiated || !_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x__x__xxxx___x_x__xxxx_ )
                {
                    ____xxxxxxxxx_x_xx___xxx.___x____xxx_x__x__x_xx__( global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "=Md\u0085ÕÏ¢á\u00133Ú;'#" ), 0, false ), ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Busy, __xx_x_x_x_xxxxxx_x_x_x.Normal );
                    _userInterface._xx____x____xx_xx___x__x( status );

                    // Same connector and channel as before, now with true as the last argument.
                    // Its answer replaces result, updateInfo and newVersion, so the closing
                    // message reports on this second answer whenever it ran.
                    result = connector.__xx_xxxxxx_xxxx_xx( channel, _xxxxxxxx_xx__x___xx_x__._x_xxx_x______x__xxx__, true );
                    // An error here returns at once after setting a Notice, so the closing message
                    // logic is never reached.
                    if ( ((_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.___xxx_x_x___xx_x__xx>>)result).____xxxx__xxxxxx_x_xxxx() )
                    {
                        Log.___x_____xx_x__x____xx__( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "ðÂÀÏ¢«ª¥®\u0082\u009E\u009EÙ`|{spT_\u0012M/g-=9\0\u0001Q\u001E\u0010ô\u00ADäúËÍ\u0090ÂÎ¡\u00AD§¿ÛÈ", "" ) + ((_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<_xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x_x_xxx_x_xx_x_x_.___xxx_x_x___xx_x__xx>>)result).Errors.FirstOrDefault() ) );
                        status._____xxx___xx__x_xxx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "ïÛØ¬¨©û\u0089\u0093\u008E\u0090\u008Ce)M}y@AwYV*(0", "" ), 0, false );
                        status.__xx_______xxx__xx__x__ = ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Notice;
                        _userInterface._xx____x____xx_xx___x__x( status );
                        return;
                    }

                    updateInfo = result.Item;
                    newVersion = updateInfo?.Version;
                    Log._x_xxx______x_xx___x__x( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "", "Öp\u0093ó¦\u001C(" ), channel, newVersion == null ? DecodeString( ":.\u000E\u0005", "" ) : newVersion.ToString() ) );

                    // Only a strictly greater version counts here, unlike the inequality used
                    // after the first query.
                    if ( newVersion != null && newVersion > currentVersion )
                    {
                        status._____xxx___xx__x_xxx_xx = "";
                        status.__xx_______xxx__xx__x__ = ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.None;
                        _userInterface._xx____x____xx_xx___x__x( status );
                        // Set before the stored-version test, so even a suppressed dialog keeps
                        // the nothing-found status from appearing.
                        majorUpdateFound = true;

                        System.Version newMajorVersion = new System.Version( newVersion.Major, newVersion.Minor );
                        System.Version skippedMajorVersion = null;
                        if ( _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx__x_x_xxx_xx_x___x_x_ != null )
                        {
                            skippedMajorVersion = new System.Version( _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx__x_x_xxx_xx_x___x_x_.Major, _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xx__x_x_xxx_xx_x___x_x_.Minor );
                        }

                        if ( userInitiated || skippedMajorVersion == null || newMajorVersion > skippedMajorVersion )
                        {
                            string title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "\u0085¡®º²\u0083Å§\u0089ei{s3jNE\\2\u0011+'/\n\u0005\u001F9\tçäøúÀÅÕ", "Frà(´¶\t\u0099\u00896.m³" ), 0, false );
                            string message = updateInfo.Message;
                            string acceptLabel = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", "Z¤P^\u0081â\u000F¨7" ), 0, false );

                            string answer = null;
                            Xwt.Application.Invoke( () =>
                            {
                                // Same dialog type with its final argument set to true; this path
                                // has no installer download, so accepting can only open a page.
                                using ( _xxxx_xxx___xxxx__xx___x dialog = new _xxxx_xxx___xxxx__xx___x( updateInfo.Version, title, message, acceptLabel, userInitiated, true ) )
                                {
                                    answer = dialog.___xxxx_x____xxx____x___( __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_ );
                                }
                            }, false );

                            if ( answer == acceptLabel )
                            {
                                // With no download page, acceptance is only logged.
                                if ( updateInfo.DownloadPage != null )
                                {
                                    Xwt.Application.ExecuteOnApplicationThread( () =>
                                    {
                                        string serverQuery = "";
                                        // Unless the static value is the constant that selects the
                                        // server factory, a query suffix is appended from the one
                                        // server entry whose field matches that value; Single
                                        // throws if there is no match or more than one.
                                        if ( _xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_ != ___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__ )
                                        {
                                            ___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x server = _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx.__x___x__x_x_____x___x_x.Single( candidate => candidate._x_xx_xxxx_____xxxx_x_x_ == _xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_ );
                                            serverQuery = DecodeString( "", "ñ¿ë¾Ó£É$X<" ) + server._x_x_xxx_xxx_x_x_x_x_xx;
                                        }
                                        _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx( updateInfo.DownloadPage + serverQuery, true );
                                    }, true );
                                }
                                else
                                {
                                    Log._____x___x___xx_xx_xx_x_( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "Õ÷èÈÁÛÚ¦\u0099±°»Å\u009B\u0092\u0089\"ge{r\u0005J\\Ha8.?9D\u001E\u0002\u001DáóëµèÌ\u008A", "\râ\u0015\u008C`" ) + newVersion ) );
                                }
                            }
                        }
                        else
                        {
                            Log._x_xxx______x_xx___x__x( _x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( DecodeString( "ÿÚª¤\u00A0°\u008E\u0080Î\u0080\u008C`jf|\0JKFO\"-4x9\t\u001FT\rçûãþñË\u008C", "([\u007F³?FØ\u0084â" ) + newVersion ) );
                        }
                    }
                }
            }

            // Runs whenever the second query found nothing greater, including when it was skipped
            // by the flags.
            if ( !majorUpdateFound )
            {
                if ( userInitiated )
                {
                    // A non-null newVersion here means a version came back but was not acted on,
                    // which gets different text from an empty answer; only the empty-answer text
                    // is formatted with the channel name.
                    if ( newVersion != null )
                    {
                        status._____xxx___xx__x_xxx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "", ":õ\u0012/Æ´\r" ), 0, false );
                    }
                    else
                    {
                        status._____xxx___xx__x_xxx_xx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( DecodeString( "})&\":;M?\u0001\u001C\u001EòèºÕÍÿÕÅÍ¬£½\u009B\u0097\u0089\u0086\u009A\u009Cg`vUOkGWS*.>", "6>\u0098,8" ), new string[] { channel.ToString() } );
                    }
                    status.__xx_______xxx__xx__x__ = ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Notice;
                    _userInterface._xx____x____xx_xx___x__x( status );
                }
                else
                {
                    // Automatic checks just clear the Busy status without a message.
                    status._____xxx___xx__x_xxx_xx = "";
                    status.__xx_______xxx__xx__x__ = ____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.None;
                    _userInterface._xx____x____xx_xx___x__x( status );
                }
            }
        }
    }

    /// <summary>
    /// Applies a per-position XOR to each character of encoded. Position i is XORed with (seed +
    /// 7i) mod 255, since % binds tighter than ^; with a seed of 300, position 2 uses (300 + 14) %
    /// 255 = 59. The mask lies between 0 and 254, so only the low eight bits of a character change,
    /// and applying the method twice with the same key returns the input.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        // Only key[0] to key[3] matter, and their sum wraps modulo 65536 when cast to char, so
        // keys with the same four-character sum give identical output.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for ( int i = 0; i < chars.Length; i++ )
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string( chars );
    }

}
