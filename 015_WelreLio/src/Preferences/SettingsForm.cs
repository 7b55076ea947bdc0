/*
 * Shows a tabbed preferences dialog and applies its effects when the dialog closes. The
 * constructor prepares state for the requested page and optional sub-page, builds the controls,
 * and wires two close paths: a close request that first cancels any running pending operation, and
 * a Closed handler that does the final work. On close, the handler copies the scale and item-size
 * sliders into Workspace.Settings. It then compares the connection and sync settings with the
 * _initial* snapshot and may ask the user about logging out. Finally it has each window returned
 * by BrainWindows.ForBrain refresh its settings.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.Preferences
{
    public partial class SettingsForm : TabbedDialogWindow, ITabbedWindow
    {
        private PreferencesModel    _preferences;
        private const int SliderScale = 10;
        /// <summary>
        /// These fields hold the settings as they were when the dialog opened. OnClosed compares
        /// each one with the current value in Workspace.Settings, and a single difference is enough
        /// to bring up the logout prompt.
        /// </summary>
        private bool _initialUseProxy;
        private bool _initialUseLocalServer;
        private bool _initialUseDefaultProxy;
        private bool _initialUseSecureConnection;
        /// <summary>
        /// This value counts toward the logout decision only when Services.Features.SyncAvailable
        /// is true.
        /// </summary>
        private bool _initialSyncEnabled;
        /// <summary>
        /// These strings are compared with != in OnClosed, which tests string value equality. A
        /// change between null and an empty string therefore counts as a difference and triggers
        /// the logout prompt.
        /// </summary>
        private string _initialServerAddress;
        private string _initialProxyAddress;
        private string _initialProxyCredentials;
        /// <summary>
        /// CloseRequested checks this field. While IsRunning is true, a close request cancels the
        /// operation instead of closing the dialog. It must be non-null by the time the user can
        /// request a close.
        /// </summary>
        private PendingOperation          _pendingOperation;
        private List<LanguageOption>       _languages;
        private Updating                   _updating;
        private List<StartPage>            _startPages;
        private Dictionary<int, StartPage> _startPagesByIndex;

        /// <summary>
        /// Of the controls declared here, OnClosed reads only _scaleSlider and, further down,
        /// _sizeSlider, to write Workspace.Settings.Scale and ItemSize.
        /// </summary>
        private HSlider   _scaleSlider;
        private Xwt.Label _optionLabel1;
        private Xwt.Label _optionLabel2;
        private HSlider   _optionSlider1;
        private CheckBox  _optionCheckBox1;
        private Button    _optionButton1;
        private CheckBox  _optionCheckBox2;
        private CheckBox _optionCheckBox3;
        private CheckBox _optionCheckBox4;
        private CheckBox _optionCheckBox5;
        private CheckBox _optionCheckBox6;
        private CheckBox _optionCheckBox7;
        private CheckBox _optionCheckBox8;
        private CheckBox _optionCheckBox9;
        private ComboBox _optionComboBox1;
        private ComboBox _optionComboBox2;
        private ComboBox _optionComboBox3;
        private ComboBox _optionComboBox4;
        private ComboBox _optionComboBox5;
        private ComboBox _optionComboBox6;
        private CheckBox _optionCheckBox10;
        private CheckBox _optionCheckBox11;
        private CheckBox _optionCheckBox12;
        private CheckBox _optionCheckBox13;
        private CheckBox _optionCheckBox14;
        private CheckBox _optionCheckBox15;
        private CheckBox _optionCheckBox16;
        private CheckBox _optionCheckBox17;
        private CheckBox _optionCheckBox18;
        private CheckBox _optionCheckBox19;
        private CheckBox _optionCheckBox20;
        private CheckBox _optionCheckBox21;
        private CheckBox _optionCheckBox22;
        private CheckBox _optionCheckBox23;
        private CheckBox _optionCheckBox24;
        private CheckBox _optionCheckBox25;
        private CheckBox _optionCheckBox26;
        private CheckBox _optionCheckBox27;
        private CheckBox _optionCheckBox28;
        private CheckBox _optionCheckBox29;
        private CheckBox _optionCheckBox30;
        private CheckBox _optionCheckBox31;
        private CheckBox _optionCheckBox32;
        private CheckBox _optionCheckBox33;
        private CheckBox _optionCheckBox34;
        private CheckBox _optionCheckBox35;
        private CheckBox _optionCheckBox36;
        private ComboBox _optionComboBox7;
        private ComboBox _optionComboBox8;
        private CheckBox _optionCheckBox37;
        private CheckBox _optionCheckBox38;
        private LinkLabel _optionLinkLabel1;
        private LinkLabel _optionLinkLabel2;
        private TextEntry  _optionEntry1;
        private Xwt.Label _optionLabel3;
        private CheckBox  _optionCheckBox39;
        private CheckBox _optionCheckBox40;
        private CheckBox _optionCheckBox41;
        private CheckBox _optionCheckBox42;
        private CheckBox _optionCheckBox43;
        private CheckBox _optionCheckBox44;
        private CheckBox _optionCheckBox45;
        private CheckBox _optionCheckBox46;
        private CheckBox _optionCheckBox47;
        private CheckBox _optionCheckBox48;
        private CheckBox _optionCheckBox49;
        private CheckBox _optionCheckBox50;
        private CheckBox _optionCheckBox51;
        private CheckBox _optionCheckBox52;
        private CheckBox _optionCheckBox53;
        private CheckBox _optionCheckBox54;
        private CheckBox _optionCheckBox55;
        private CheckBox _optionCheckBox56;
        private CheckBox _optionCheckBox57;
        private CheckBox _optionCheckBox58;
        private CheckBox _optionCheckBox59;
        private CheckBox _optionCheckBox60;
        private CheckBox _optionCheckBox61;
        private CheckBox _optionCheckBox62;
        private CheckBox _optionCheckBox63;
        private CheckBox _optionCheckBox64;
        private ComboBox _optionComboBox9;
        private ComboBox _optionComboBox10;
        private ComboBox _optionComboBox11;
        private ComboBox _optionComboBox12;
        private ComboBox _optionComboBox13;
        private ComboBox _optionComboBox14;
        private CheckBox _optionCheckBox65;
        private CheckBox _optionCheckBox66;
        private CheckBox _optionCheckBox67;
        private ComboBox _optionComboBox15;
        private ComboBox _optionComboBox16;
        private ComboBox _optionComboBox17;
        private ComboBox _optionComboBox18;
        private TextEntry _optionEntry2;
        private TextEntry _optionEntry3;
        private Button _optionButton2;
        private Button _optionButton3;
        private CheckBox _optionCheckBox68;
        private CheckBox _optionCheckBox69;
        private TextEntry _optionEntry4;
        private TextEntry _optionEntry5;
        private CheckBox _credentialsCheckBox;
        private TextEntry _userNameEntry;
        private PasswordEntry _passwordEntry;
        private Xwt.Label _optionLabel4;
        private Xwt.Label _optionLabel5;
        private Xwt.Label _optionLabel6;
        private Xwt.Label _optionLabel7;
        /// <summary>
        /// The int cast in OnClosed truncates this slider's value toward zero, so a value of 47.9
        /// becomes ItemSize 47.
        /// </summary>
        private HSlider _sizeSlider;
        private HSlider _optionSlider2;
        private string _optionText1;
        private string _optionText2;
        private string _optionText3;
        private string _optionText4;
        private string _optionText5;
        private string _optionText6;
        private string _optionText7;
        private const int SmallWidth = 80;
        private const int ExtraWideWidth = 280;
        private const int MediumWidth = 140;
        private const int WideWidth = 250;
        private const int EntryWidth = 200;
        private const int ComboWidth = 150;
        private const int ButtonWidth = 130;
        /// <summary>
        /// This is the delay handed to UiTimer.Schedule before the logout runs, so the logout
        /// starts from a timer callback rather than inside the Closed handler.
        /// </summary>
        private const int LogoutDelay = 100;
        private string _statusText;
        private Widget _currentPage;

        private const double MaxFactor = 3d;
        private const double MinFactor = 1d;
        private const int StepCount = 20;

        /// <summary>
        /// The field initializer runs before the constructor body, so this records the UTC time of
        /// construction, before Initialize and BuildUi run.
        /// </summary>
        private DateTime _openedAt = DateTime.UtcNow;

        public SettingsForm( SettingsPage page    = SettingsPage.General,
                             string       subPage = null )
        {
            // Initialize runs before BuildUi. It receives the page to open, which defaults to
            // SettingsPage.General, and subPage, which may be null.
            Initialize(page, subPage);

            BuildUi();
            // The write-back of slider values, the logout check and the window refresh all hang
            // off Closed, so they run once the window has actually closed.
            Closed += OnClosed;

            // A close request made while an operation is in progress cancels that operation and
            // returns without calling Close. The dialog stays open, and a second request is needed
            // to close it once IsRunning is false.
            CloseRequested = () =>
            {
                if ( _pendingOperation.IsRunning )
                {
                    _pendingOperation.Cancel();
                    return ;
                }

                Close();
            };

        }

        private void OnClosed( object sender , EventArgs e )
        {
            // The slider holds the scale multiplied by 10, so a slider value of 15 becomes Scale
            // 1.5f.
            Workspace.Settings.Scale    = (float) _scaleSlider.Value / 10f;
            Workspace.Settings.ItemSize = (int)   _sizeSlider.Value;
            
            // This is true when any server or proxy setting, the secure-connection flag, the proxy
            // credentials or, where sync is available, the sync flag differs from the value
            // captured at open. For example, if only ServerAddress changed, the result is true.
            bool logoutRequired =
                    
                    _initialUseLocalServer != Workspace.Settings.UseLocalServer ||
                    _initialUseProxy != Workspace.Settings.UseProxy ||
                    _initialUseDefaultProxy != Workspace.Settings.UseDefaultProxy ||
                    _initialServerAddress != Workspace.Settings.ServerAddress ||
                    _initialProxyAddress != Workspace.Settings.ProxyAddress ||
                    _initialUseSecureConnection != Workspace.Settings.UseSecureConnection ||
                    (Services.Features.SyncAvailable     
                 && _initialSyncEnabled != Workspace.Settings.SyncEnabled) ||
                    _initialProxyCredentials != Workspace.Settings.ProxyCredentials;

            // When nothing compared above has changed, the user is never asked and no logout
            // happens.
            if ( logoutRequired )
            {
                // The inner if has no braces, so only the UiTimer.Schedule call depends on it. The
                // logout is scheduled only when the string returned by Workspace.Dialogs.Ask
                // equals the localized text it is compared with. Any other answer leaves the
                // session as it is, although the changed settings stay saved.
                if ( Workspace.Dialogs.Ask(
                        Services.Localization.GetText( DecodeString( "¿jk}wx\u0008}F^$,\"20\u0006\t\0TÓíüâüÖßôÖ²\u0084¦´²\u0084\u008F\u0082¬oSo~yfLW]\\2", "ad4\u0002\u0084¨" ), 0, false ),
                        Services.Localization.GetText( DecodeString( "ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐThgoC[DqQ7\u000F;;\u000F\u000F\n\u0005)ëßóòÅâÈÓÙ\u00A0¾", "S\u0080¦\u0006s3SmýÊ" ), 1, false ),
                        new string[]
                        {
                            Services.Localization.GetText( DecodeString( "WiW^^V\u0011\u001F('", "\u001C\u0006}uªs+#Ö\u0095L Ì" ), 0, false ),
                            Services.Localization.GetText( DecodeString( "ìÀÈ·¥¿ö\u0091\u0089", "´x a" ), 0, false )
                        }
                    )
                    == Services.Localization.GetText( DecodeString( "¾q\u007FfvN\twPO", "ÄuÁ\u0001Ýß\u0005¿Q" ), 0, false ) )

                UiTimer.Schedule( LogoutDelay , delegate
                   { Workspace.Session.Logout( true );
                         return false; } );
            }

            // This loop runs after the logout check whatever its outcome. Each window returned for
            // System.Guid.Empty has RefreshSettings called on its view, which includes the new
            // Scale and ItemSize written above.
            foreach ( BrainWindow welreLioWindow in BrainWindows.ForBrain( System.Guid.Empty ) )
                welreLioWindow.View.RefreshSettings();
        }
    }
}
