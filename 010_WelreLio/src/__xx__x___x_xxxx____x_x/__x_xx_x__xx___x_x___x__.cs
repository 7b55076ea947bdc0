/*
 * Exposes the client's settings as typed properties over a keyed store inherited from
 * _x___x___xx____x__xx__xx. Most getters call the inherited reader _x___x_xxx_xx___xx_x_x_ with a
 * per-setting key, and most setters pass the key and value to _xxxxx__x____xx_x__x____. The keys
 * are private static strings, each built once during static initialization by running Decode over
 * stored character data. The init override supplies defaults for the keys, loads seven settings
 * into private backing fields that their getters return in place of the store, and then copies a
 * set of values into static fields on Ixlerio._xxx____xxx______x__x_x. The matching setters also
 * rewrite most of those statics, so code that reads them sees the value most recently assigned.
 * Pausing is timed with an in-memory stamp whose elapsed seconds are written to the store when the
 * pause ends.
 */
namespace WelreLio.__xx__x___x_xxxx____x_x
{
	/// <summary>
	/// Client settings, includes all requisite fields.
	/// </summary>
	public class __x_xx_x__xx___x_x___x__ : _x___x___xx____x__xx__xx
    {
        /// <summary>
        /// (nullable) The time that the client was paused at.
        /// </summary>
        private global::System.DateTime? pausedAt;

        /// <summary>
        /// Cached copy of the ExtraOption13Key setting that _xxx_xxxxxx_xx_xxxxx_xx returns instead
        /// of reading the store. Only that property's setter and the init override change it, so it
        /// stays false until the init override loads it, even though that key's default is true.
        /// </summary>
        private bool extraOption13;

        /// <summary>
        /// Cached layout value returned by _x__xx_x__xxx_____x_. It is loaded from LayoutKey in the
        /// init override and kept in step by that property's setter, which assigns this field
        /// before writing the store.
        /// </summary>
        private ClientLayout layout;

        /// <summary>
        /// Cached cursor column returned by ___x_xxxxx_x______xxxxx_. It is filled from
        /// CursorColumnKey at the end of the init override, and before that it holds its type's
        /// default value.
        /// </summary>
        private _xx_x__xx_____xx_x___x_ cursorColumn;

        /// <summary>
        /// Cached current project returned by __x_xx__xx_x_xx_xxx_x. The store is read for it only
        /// once, in the init override; after that, only that property's setter updates both this
        /// field and CurrentProjectKey.
        /// </summary>
        private ____xxxxx__xxxxxxx__xx_ currentProject;

        /// <summary>
        /// Cached value for __x____x_x__x_x___xxx__. It is kept in three places at once: this
        /// field, the store under ExtraModeKey, and the static __x_xx_x______x_x_xx_ on
        /// Ixlerio._xxx____xxx______x__x_x.
        /// </summary>
        private global::Ixlerio._xxxx__x_x_____xx_____x_ extraMode;

        /// <summary>
        /// Cached cursor row returned by _xxx_x_x_x____xxx_xxx_x. It is the same type as
        /// cursorColumn but has its own key and its own default member.
        /// </summary>
        private _xx_x__xx_____xx_x___x_ cursorRow;

        /// <summary>
        /// Cached copy of the ExtraOption16Key flag, returned by __x___x__xx_x___xxxx_xx. The init
        /// override loads it after the key's default of false has been supplied.
        /// </summary>
        private bool extraOption16;

        /// <summary>
        /// Whether or not the client is paused.
        /// </summary>
        public bool __x_x_xxx_x_x_________xx
        {
            // The getter reports the stored flag and ignores pausedAt. pausedAt is a plain
            // instance field and is never written to the store.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(IsPausedKey);
            set
            {
                // Setting true stamps the current UTC time. Setting true again while already
                // paused replaces the stamp, so the measured span starts from the most recent true
                // assignment.
                if (value)
                {
                    pausedAt = global::System.DateTime.UtcNow;
                }
                else if (pausedAt.HasValue)
                {
                    // The elapsed span since the stamp. For example, a stamp taken 90.7 seconds
                    // before false is assigned gives a TimeSpan whose TotalSeconds is 90.7.
                    var ago = global::System.DateTime.UtcNow - pausedAt.Value;
                    // The (int) cast truncates toward zero, so 90.7 seconds is written as 90. The
                    // value is boxed through the (object) cast before it reaches the writer.
                    _xxxxx__x____xx_x__x____(PausedSecondsKey, (object)(int)ago.TotalSeconds);
                    // Clearing the stamp means that a later false, with no true in between, takes
                    // the branch that writes 0.
                    pausedAt = null;
                }
                else
                {
                    // Reached when false is assigned with no recorded stamp, such as before any
                    // true on this instance or after a pause has already been closed. The stored
                    // pause length becomes 0.
                    _xxxxx__x____xx_x__x____(PausedSecondsKey, 0);
                }
                // The flag itself is written last in each branch, after any pause length has been
                // written.
                _xxxxx__x____xx_x__x____(IsPausedKey, value);
            }
        }

        /// <summary>
        /// Plain store-backed flag under ExtraOption1Key. The init override gives it a default of
        /// true.
        /// </summary>
        public bool _x__xx_xxxxxx_xx_x_x___x
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption1Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption1Key, value);
        }

        /// <summary>
        /// Whether or not build on start is enablaed.
        /// </summary>
        public bool _____xx_xxxxx_xxxx
        {
            // Read and written directly through the store under BuildOnStartKey, with a default of
            // true. It is separate from _____xx_x__x__x_x_xxxxx_, which has its own key.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(BuildOnStartKey);
            set => _xxxxx__x____xx_x__x____(BuildOnStartKey, value);
        }

        /// <summary>
        /// Whether or not run on start is enablaed.
        /// </summary>
        public bool __xxxxx_____x_xx____xxxx
        {
            // Store-backed under RunOnStartKey with a default of true. Nothing here ties it to the
            // build-on-start flags.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(RunOnStartKey);
            set => _xxxxx__x____xx_x__x____(RunOnStartKey, value);
        }

        /// <summary>
        /// Whether or not external processing is enablaed.
        /// </summary>
        public bool _x__x_____xx__xxxxx__xxx
        {
            // The default for ExternalProcessingKey is taken from the public static
            // _x_xx___xxx_x____x____x_ when the init override runs. That static starts as false,
            // so assigning it before then changes this setting's default.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExternalProcessingKey);
            set => _xxxxx__x____xx_x__x____(ExternalProcessingKey, value);
        }

        /// <summary>
        /// Whether or not server mode is enablaed.
        /// </summary>
		public bool ___x_____xxx_xxx__x__x_
        {
            // Default true. This flag and _x_x_x_xxx_xx__x_x__x__x are stored under separate keys,
            // and nothing in this class keeps them mutually exclusive.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ServerModeKey);
            set => _xxxxx__x____xx_x__x____(ServerModeKey, value);
        }

        /// <summary>
        /// Whether or not client-only mode is enablaed.
        /// </summary>
		public bool _x_x_x_xxx_xx__x_x__x__x
        {
            // Default false. Assigning it does not touch ServerModeKey or any other setting.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ClientOnlyKey);
            set => _xxxxx__x____xx_x__x____(ClientOnlyKey, value);
        }

        /// <summary>
        /// How long in seconds the client was paused.
        /// </summary>
		public int _xx___x_xxx___x__x_x____ => this._x___x_xxx_xx___xx_x_x_<int>(PausedSecondsKey);

        /// <summary>
        /// The work folder where code and projects are located.
        /// </summary>
		public string _xx__xxx_x_x_x_xxxxxxx__
        {
            // Store-backed string. Its default is produced in the init override by a Decode call
            // rather than written as a literal.
            get => this._x___x_xxx_xx___xx_x_x_<string>(WorkFolderKey);
            set => _xxxxx__x____xx_x__x____(WorkFolderKey, value);
        }

        /// <summary>
        /// Reversible character mask. The seed is the sum of the first four key characters,
        /// narrowed to a char, and character i of the text is XORed with (seed + 7 * i) mod 255.
        /// Example with key "abcd": 97 + 98 + 99 + 100 = 394, so position 0 uses 394 mod 255 = 139
        /// and position 1 uses 401 mod 255 = 146. 'A' (65) XOR 139 gives 202. Because XOR undoes
        /// itself, running Decode a second time with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Only key[0] to key[3] feed the seed, and any later key characters have no effect.
            // The sum is an int cast to char, so it wraps modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            // The work is done on a copied array, so the text argument is left unchanged.
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is (seed + i * 7) % 255, a value from 0 to
                // 254. Only the low eight bits of each character can change, and the upper byte
                // passes through as it was.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

		/// <summary>
		/// Stackdump from the client.
		/// </summary>
		public string _xx___x___xxxx_x____xxxx
        {
            // Store-backed text whose default is a Decode result supplied in the init override.
            get => this._x___x_xxx_xx___xx_x_x_<string>(StackDumpKey);
            set => _xxxxx__x____xx_x__x____(StackDumpKey, value);
        }

		/// <summary>
		/// Whether or not audio is enabled.
		/// </summary>
		public bool _xxx_____x__xxxxxxxxx__
        {
            // Store-backed flag with a default of false. It is one of the few display or behaviour
            // flags here that starts off.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(AudioKey);
            set => _xxxxx__x____xx_x__x____(AudioKey, value);
        }
		
		/// <summary>
		/// Whether or not easy mode is enaled.
		/// </summary>
        public bool __xxx__xx____x_xxx___xx_
        {
            // Default true. It is independent of the expert-mode flag, and both can be set at
            // once.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(EasyModeKey);
            set => _xxxxx__x____xx_x__x____(EasyModeKey, value);
        }

        /// <summary>
        /// Whether or not unlocked mode is enabled.
        /// </summary>
        public bool __x_xx_x_____xxxxxx__x_
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(UnlockedModeKey);
            set => _xxxxx__x____xx_x__x____(UnlockedModeKey, value);
        }

        /// <summary>
        /// The opacity being applied to the app when inactive
        /// </summary>
        public float _x_x_xxxxxxxx__x__x_x_xx
        {
            // Float under InactiveOpacityKey with a default of 1.2. The setter does no clamping,
            // so any float, including values above 1, goes to the store as given.
            get => this._x___x_xxx_xx___xx_x_x_<float>(InactiveOpacityKey);
            set => _xxxxx__x____xx_x__x____(InactiveOpacityKey, value);
        }
        /// <summary>
        /// List of IDEs to include.
        /// </summary>
        public global::Ixlerio._xxx_xxxxxx_xx_xx____x_ _x_xx__xx___xx_xx_x_xxx
        {
            // The init override supplies 0 cast to this enum type as the default, rather than
            // naming a member.
            get => this._x___x_xxx_xx___xx_x_x_<global::Ixlerio._xxx_xxxxxx_xx_xx____x_>(IdesKey);
            set => _xxxxx__x____xx_x__x____(IdesKey, value);
        }

        /// <summary>
        /// Whether or not to skip gitignore files.
        /// </summary>
        public bool ____xx_xxxx_____x_x__xx
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(SkipGitIgnoreKey);
            set
            {
                // The value is written to the store first and then copied to the static mirror, so
                // readers of the static see the new value as soon as the setter returns.
                _xxxxx__x____xx_x__x____(SkipGitIgnoreKey, value);
                // The init override also copies the stored value into this static, so the mirror
                // matches the store whether or not this setter has been called.
                global::Ixlerio._xxx____xxx______x__x_x._x__x______x_x_xx_xx_x_ = value;
            }
        }
        /// <summary>
		/// Whether or not to skip bin files.
		/// </summary>
	    public bool __xxxxxxx__x____x_x_xxx_
        {
            // Defaults to true. Like its neighbours, the setter writes the store and a static on
            // Ixlerio._xxx____xxx______x__x_x.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(SkipBinKey);
            set
            {
                _xxxxx__x____xx_x__x____(SkipBinKey, value);
                // The static _______x_xxx_x__x_x_ is assigned here, in this setter.
                global::Ixlerio._xxx____xxx______x__x_x._______x_xxx_x__x_x_ = value;
            }
        }
        /// <summary>
		/// Whether or not to skip binary files.
		/// </summary>
        public bool ______x__x___x_______x__
        {
            // Defaults to true. Unlike the bin, package, image and video flags around it, this
            // setter updates only the store and no static mirror.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(SkipBinaryKey);
            set => _xxxxx__x____xx_x__x____(SkipBinaryKey, value);
        }
        /// <summary>
		/// Whether or not to skip package files.
		/// </summary>
        public bool __x___xx_x_xxxx_x_x_xx__
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(SkipPackagesKey);
            set
            {
                // The value goes to the store and then to the static _x_x__xxxxx_xxx__x___xx_,
                // which the init override also fills from this property's getter.
                _xxxxx__x____xx_x__x____(SkipPackagesKey, value);
                global::Ixlerio._xxx____xxx______x__x_x._x_x__xxxxx_xxx__x___xx_ = value;
            }
        }
        /// <summary>
		/// Whether or not to skip image files.
		/// </summary>
        public bool _____x__xx_____xxx__x__
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(SkipImagesKey);
            set
            {
                // The store is written first, then the static _xxxx__xxxxxxxx_x__x__. The default
                // is true.
                _xxxxx__x____xx_x__x____(SkipImagesKey, value);
                global::Ixlerio._xxx____xxx______x__x_x._xxxx__xxxxxxxx_x__x__ = value;
            }
        }
        /// <summary>
		/// Whether or not to skip video files.
		/// </summary>
        public bool __xxxxx_x___x___xxx__x
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(SkipVideosKey);
            set
            {
                // The store is written first, then the static _xx__x__xx_x_xxxx_xxx__. The init
                // override copies the stored value into the same static.
                _xxxxx__x____xx_x__x____(SkipVideosKey, value);
                global::Ixlerio._xxx____xxx______x__x_x._xx__x__xx_x_xxxx_xxx__ = value;
            }
        }

        /// <summary>
        /// Whether or not to use vaulting in welreLio.
        /// </summary>
        public bool _____x_x_____xxxxxx__xx_
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(VaultingKey);
            set => _xxxxx__x____xx_x__x____(VaultingKey, value);
        }

        /// <summary>
        /// Whether or not live update is on.
        /// </summary>
        public bool __xx_x__x__xxxx____xxx_x
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(LiveUpdateKey);
            set => _xxxxx__x____xx_x__x____(LiveUpdateKey, value);
        }

        /// <summary>
        /// Whether or not the client is enabled in the main tooltray.
        /// </summary>
        public bool __x_x____x___x______xxx
        {
            // Store-backed flag with a default of true. The tray user name, active flag and
            // current tray user are kept under separate keys.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(TrayEnabledKey);
            set => _xxxxx__x____xx_x__x____(TrayEnabledKey, value);
        }

        /// <summary>
        /// The current theme the user has selected.
        /// </summary>
        public ClientTheme _x_x___x__xx_xxxx_x_x_xx
        {
            // Enum-typed setting. Its default is a named ClientTheme member supplied in the init
            // override. It is stored apart from the string-valued colour theme and the MVVM theme
            // flag.
            get => this._x___x_xxx_xx___xx_x_x_<ClientTheme>(ThemeKey);
            set => _xxxxx__x____xx_x__x____(ThemeKey, value);
        }

        /// <summary>
        /// Whether or not an update is required
        /// </summary>
        public bool _xxxxxxxx______x_xxx__x
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(UpdateRequiredKey);
            set => _xxxxx__x____xx_x__x____(UpdateRequiredKey, value);
        }

        /// <summary>
        /// Whether or not welreLio is essential for use.
        /// </summary>
        public bool __x__x_x___xx_x_x_xx__
        {
            // Stored under BrainEssentialKey with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(BrainEssentialKey);
            set => _xxxxx__x____xx_x__x____(BrainEssentialKey, value);
        }

        /// <summary>
        /// Whether or not analytics are measured.
        /// </summary>
        public bool ____xx_xx_xxx__xx___x___
        {
            // Default true. CreateAnalyticsKey is a second, independent analytics flag, and the
            // two are never synchronised here.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(AnalyticsKey);
            set => _xxxxx__x____xx_x__x____(AnalyticsKey, value);
        }

        /// <summary>
        /// Whether or not the expert mode is enabled.
        /// </summary>
        public bool _x_xx_x__x___x___xx_xxx
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExpertModeKey);
            set => _xxxxx__x____xx_x__x____(ExpertModeKey, value);
        }

        /// <summary>
        /// Whether or not player mode is enabled.
        /// </summary>
        public bool ___xxx__x_x__xx_xxxx_xx
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(PlayerModeKey);
            set => _xxxxx__x____xx_x__x____(PlayerModeKey, value);
        }

        /// <summary>
        /// Whether or not to skip tests.
        /// </summary>
        public bool ___xx_xx_x_x__xx_xx__
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(SkipTestsKey);
            set => _xxxxx__x____xx_x__x____(SkipTestsKey, value);
        }

        /// <summary>
        /// Whether or not to restore last project used on client-start.
        /// </summary>
        public bool _xx___x_x_xxxx_xx__x_xxx
        {
            // Default true. OpenLastProjectKey is a separate flag with a default of false, so the
            // two settings can disagree.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(RestoreLastProjectKey);
            set => _xxxxx__x____xx_x__x____(RestoreLastProjectKey, value);
        }

        /// <summary>
        /// Whether or not to run the Client when logged into the system.
        /// </summary>
        public bool _xxxxx__x_x_x______x__x
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(RunOnLoginKey);
            set => _xxxxx__x____xx_x__x____(RunOnLoginKey, value);
        }

        /// <summary>
        /// Whether or not to run dotnet build on start.
        /// </summary>
        public bool _____xx_x__x__x_x_xxxxx_
        {
            // Default true. It is stored apart from BuildOnStartKey.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(DotnetBuildOnStartKey);
            set => _xxxxx__x____xx_x__x____(DotnetBuildOnStartKey, value);
        }

        /// <summary>
        /// Whether or not SignalRFolders is enabled.
        /// </summary>
        public bool ___x__x__xx__xxx___x__x_
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(SignalRFoldersKey);
            set => _xxxxx__x____xx_x__x____(SignalRFoldersKey, value);
        }

        /// <summary>
        /// Whether or not client-additional-actions is enabled.
        /// </summary>
        public bool ___x___x_x___x__x__xxx_
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(AdditionalActionsKey);
            set
            {
                // The store is written first, then the static _x___xx__xxx_xx____x___, mirroring
                // the copy the init override makes from the getter.
                _xxxxx__x____xx_x__x____(AdditionalActionsKey, value);
                global::Ixlerio._xxx____xxx______x__x_x._x___xx__xxx_xx____x___ = value;
            }
        }

        /// <summary>
        /// Whether or not to enable settings modifications for client actions.
        /// </summary>
        public bool __xxx___x__xxx_x___xxxx_
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ActionSettingsKey);
            set
            {
                // Writes the store and then the static __x___xx_____x_x________. The default is
                // true.
                _xxxxx__x____xx_x__x____(ActionSettingsKey, value);
                global::Ixlerio._xxx____xxx______x__x_x.__x___xx_____x_x________ = value;
            }
        }
        
        /// <summary>
        /// Whether or not to run client reports on step.
        /// </summary>
        public bool _x_x__x_xxx_x__x___xx__
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ReportsOnStepKey);
            set => _xxxxx__x____xx_x__x____(ReportsOnStepKey, value);
        }

        /// <summary>
        /// Whether or not status bar blue letters are enabled.
        /// </summary>
        public bool _x__xx_xx___xxxx_xx_xx__
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(StatusBarBlueLettersKey);
            set => _xxxxx__x____xx_x__x____(StatusBarBlueLettersKey, value);
        }

        /// <summary>
        /// Whether or not to card compare.
        /// </summary>
        public bool _xx_x__xxx_xx_xx_xx_x_
        {
            // Default false. The colouring, expanded colouring and ID flags that follow each have
            // their own key, so enabling this one does not enable them.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(CardCompareKey);
            set => _xxxxx__x____xx_x__x____(CardCompareKey, value);
        }

        /// <summary>
        /// Whether or not card compare coloring is enabled.
        /// </summary>
        public bool _xx___x_xxxxx___xxx_xx
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(CardCompareColoringKey);
            set => _xxxxx__x____xx_x__x____(CardCompareColoringKey, value);
        }

        /// <summary>
        /// Whether or not expanded card compare coloring is enabled.
        /// </summary>
        public bool _xx___x_xx_x__x____xxx_
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExpandedCardCompareColoringKey);
            set
            {
                // The default of true reaches the static _x_x___xx_xx__xxxxxx_x_ through the init
                // override. Later assignments update it here.
                _xxxxx__x____xx_x__x____(ExpandedCardCompareColoringKey, value);
                global::Ixlerio._xxx____xxx______x__x_x._x_x___xx_xx__xxxxxx_x_ = value;
            }
        }

        /// <summary>
        /// Whether or not card compare ID is enabled.
        /// </summary>
        public bool __x__x_xxxx_x__xxx___x__
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(CardCompareIdKey);
            set
            {
                // The store and the static _xx_x_x_x_xxx__x_x__x are updated together. The default
                // is true.
                _xxxxx__x____xx_x__x____(CardCompareIdKey, value);
                global::Ixlerio._xxx____xxx______x__x_x._xx_x_x_x_xxx__x_x__x = value;
            }
        }

        /// <summary>
        /// The margin used for the status bar, if any.
        /// </summary>
        public float __xxxxx_x_x___xx_xxxx__x
        {
            get => this._x___x_xxx_xx___xx_x_x_<float>(StatusBarMarginKey);
            set
            {
                // Float with a default of 1.6. It is mirrored to the static
                // _xx_xxx____x_xx__xx__x__, and the init override performs the first copy.
                _xxxxx__x____xx_x__x____(StatusBarMarginKey, value);
                global::Ixlerio._xxx____xxx______x__x_x._xx_xxx____x_xx__xx__x__ = value;
            }
        }

        /// <summary>
        /// The current background image to use.
        /// </summary>
        public int __x__xx__xx_xxx____xxxx
        {
            // Int setting with a default of 80.
            get => this._x___x_xxx_xx___xx_x_x_<int>(BackgroundImageKey);
            set => _xxxxx__x____xx_x__x____(BackgroundImageKey, value);
        }

        /// <summary>
        /// The current transparency to use.
        /// </summary>
        public double ____xx_xx__xx____x_x_xxx
        {
            // Double setting. The init override passes the float literal 5.0f, which widens
            // exactly to 5.0.
            get => this._x___x_xxx_xx___xx_x_x_<double>(TransparencyKey);
            set => _xxxxx__x____xx_x__x____(TransparencyKey, value);
        }

        /// <summary>
        /// Whether or not the client should skip null folders on IO scans.
        /// </summary>
        public bool _____xxxxxx___xxxx__
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(SkipNullFoldersKey);
            set => _xxxxx__x____xx_x__x____(SkipNullFoldersKey, value);
        }

        /// <summary>
        /// Whether or not a media cannot be played, skip it on play.
        /// </summary>
        public bool _x____x_x____xx____xxxx_
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(SkipUnplayableMediaKey);
            set => _xxxxx__x____xx_x__x____(SkipUnplayableMediaKey, value);
        }

        /// <summary>
        /// Whether or not configuration export to zip is allowed.
        /// </summary>
        public bool _xx_xx_xx__xxx_xx__x_
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ConfigExportZipKey);
            set => _xxxxx__x____xx_x__x____(ConfigExportZipKey, value);
        }

        /// <summary>
        /// Store-backed flag under ExtraOption2Key with a default of false.
        /// </summary>
        public bool _xxxx_x____xxx__x_xxx
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption2Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption2Key, value);
        }

        /// <summary>
        /// Store-backed flag under ExtraOption3Key with a default of false.
        /// </summary>
        public bool _____x__xx__xx_xx_x___x
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption3Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption3Key, value);
        }

        /// <summary>
        /// The editor to use.
        /// </summary>
        public global::Ixlerio._x_____x__xxxxxxxx_x_x_ _______x__xxxx___x__xx__
        {
            // The getter reads the stored value as int and casts it to the enum, while the setter
            // passes the enum value itself. The init override's default is enum value 1.
            get => (global::Ixlerio._x_____x__xxxxxxxx_x_x_)this._x___x_xxx_xx___xx_x_x_<int>(EditorKey);
            set => _xxxxx__x____xx_x__x____(EditorKey, value);
        }

        /// <summary>
        /// The current toolbar columns size.
        /// </summary>
        public int _xx___x__x__xxxx_xx_x_xx
        {
            // Int setting with a default of 75.
            get => this._x___x_xxx_xx___xx_x_x_<int>(ToolbarColumnsKey);
            set => _xxxxx__x____xx_x__x____(ToolbarColumnsKey, value);
        }

		/// <summary>
		/// Store-backed flag under ExtraOption4Key with a default of false.
		/// </summary>
		public bool ___x_xxx_x_xxxxxxxx_x__x
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption4Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption4Key, value);
        }

		/// <summary>
		/// Store-backed flag under ExtraOption5Key with a default of false.
		/// </summary>
		public bool ___xxx_xx_xxxx_xxxxxxxx_
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption5Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption5Key, value);
        }

        /// <summary>
        /// Store-backed flag under ExtraOption6Key with a default of true.
        /// </summary>
        public bool _x________xx_xx_xxx____
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption6Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption6Key, value);
        }

        /// <summary>
        /// Whether or not to skip showing busy windows.
        /// </summary>
        public bool _x_x_xx_x__x_xxxxx_x____
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(SkipBusyWindowsKey);
            set => _xxxxx__x____xx_x__x____(SkipBusyWindowsKey, value);
        }
        
        /// <summary>
        /// Whether or not Card-Versions is enabled.
        /// </summary>
        public bool __x__xxxxxxxxxxxxx__x_x_
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(CardVersionsKey);
            set => _xxxxx__x____xx_x__x____(CardVersionsKey, value);
        }

        /// <summary>
        /// Whether or not the client should use branded window icons.
        /// </summary>
        public bool _x_xx_xx_xxxxxx___xxxx__
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(BrandedIconsKey);
            set
            {
                // The store is written first. The same value is then placed in two separate
                // statics.
                _xxxxx__x____xx_x__x____(BrandedIconsKey, value);
                global::Ixlerio._xxx____xxx______x__x_x.__x___x___x_x___x__xx___ = value;
                // Both statics receive the same flag here, and again in the init override, so they
                // hold equal values after either path.
                global::Ixlerio._xxx____xxx______x__x_x.___xx_xx_____xxx__x_x__x = value;
            }
        }

        /// <summary>
        /// Whether or not to use writer-managed .zip files.
        /// </summary>
        public bool ___xxx_xxxx___x_xx__x_x_
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(WriterZipsKey);
            set
            {
                // Writes the store, then the static _x____x__x__x__xx___x_x. The default is true.
                _xxxxx__x____xx_x__x____(WriterZipsKey, value);
                global::Ixlerio._xxx____xxx______x__x_x._x____x__x__x__xx___x_x = value;
            }
        }

        /// <summary>
        /// Whether or not to use writer-managed .zip files for IDE operations.
        /// </summary>
		public bool _x__x_xx_x__xx__xx_xx_x_
        {
            // Default true. It is kept apart from WriterZipsKey and has no static mirror.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(IdeWriterZipsKey);
            set => _xxxxx__x____xx_x__x____(IdeWriterZipsKey, value);
        }

		/// <summary>
		/// The current folder being browsed by the client
		/// </summary>
		public string __x____xx_xxx_x__xx_____
        {
            // String setting. Its default is null, supplied through the string helper in the init
            // override.
            get => this._x___x_xxx_xx___xx_x_x_<string>(CurrentFolderKey);
            set => _xxxxx__x____xx_x__x____(CurrentFolderKey, value);
        }

		/// <summary>
		/// Whether or not the client should skip v's in a scan/browse.
		/// </summary>
		public bool _xx__x_xxxxx_x__x_x___
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ScanSkipKey);
            set => _xxxxx__x____xx_x__x____(ScanSkipKey, value);
        }

		/// <summary>
		/// Whether or not to write to text files when updating.
		/// </summary>
		public bool __x__xxx__x__x_x_x___x_
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(WriteTextFilesKey);
            set => _xxxxx__x____xx_x__x____(WriteTextFilesKey, value);
        }

        /// <summary>
        /// Whether or not the reloading of non-sequenced processes is enabled.
        /// </summary>
        public bool _xx_x_xx_x___xx____xx_
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ReloadNonSequencedKey);
            set => _xxxxx__x____xx_x__x____(ReloadNonSequencedKey, value);
        }

        /// <summary>
        /// Whether or not update request always refernece the given account & repository.
        /// </summary>
        public bool _xx_xxx_xx_xxx__x_x_x_x
        {
            // Default false. The account string it refers to is a separate setting under
            // UpdateAccountKey.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(FixedUpdateRepositoryKey);
            set => _xxxxx__x____xx_x__x____(FixedUpdateRepositoryKey, value);
        }

	    /// <summary>
	    /// The GitHub account to use for update.
	    /// </summary>
	    public string __x____xx__x_x_xxx_xxxx
        {
            // String setting whose default is a Decode result supplied in the init override.
            get => this._x___x_xxx_xx___xx_x_x_<string>(UpdateAccountKey);
            set => _xxxxx__x____xx_x__x____(UpdateAccountKey, value);
        }

        /// <summary>
        /// Whether or not the development build is enabled.
        /// </summary>
        public bool __x_x_x__x__xx__xx_x_xxx
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(DevelopmentBuildKey);
            set
            {
                // The store is written first, then the static _x_x___x__x_xx___xx___x_. The init
                // override copies the default of true into the same static.
                _xxxxx__x____xx_x__x____(DevelopmentBuildKey, value);
                global::Ixlerio._xxx____xxx______x__x_x._x_x___x__x_xx___xx___x_ = value;
            }
        }

	    /// <summary>
	    /// Whether or not to throw in debug.
	    /// </summary>
		public bool _x__xxxx_x_______
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ThrowInDebugKey);
            set => _xxxxx__x____xx_x__x____(ThrowInDebugKey, value);
        }

	    /// <summary>
	    /// Store-backed flag under ExtraOption7Key with a default of true.
	    /// </summary>
	    public bool _xxx__xx_x_xx__xx_x__xx
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption7Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption7Key, value);
        }

	    /// <summary>
	    /// Store-backed flag under ExtraOption8Key with a default of true.
	    /// </summary>
	    public bool _xx__xx_xx_______x___x__
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption8Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption8Key, value);
        }

	    /// <summary>
	    /// Store-backed flag under ExtraOption9Key with a default of true.
	    /// </summary>
	    public bool ____xx__x_____xxx_x_xx_x
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption9Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption9Key, value);
        }

        /// <summary>
        /// Store-backed flag under ExtraOption10Key with a default of false.
        /// </summary>
        public bool ___xxx_xx__x__x____xx_xx
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption10Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption10Key, value);
        }

        /// <summary>
        /// Whether or not to create & measure analytics.
        /// </summary>
        public bool _x___x__x____x____x___xx
		{
            // Store-backed flag with a default of true. It is independent of AnalyticsKey.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(CreateAnalyticsKey);
            set => _xxxxx__x____xx_x__x____(CreateAnalyticsKey, value);
        }

        /// <summary>
        /// The Client clock interval in seconds.
        /// </summary>
        public float ____x__xxxxxxxxxxx__xxx_ 
        {
            // Float with a default of 0.5, which is half a second in the unit the summary gives.
            // No lower bound is enforced, so 0 or a negative value would be stored as given.
            get => this._x___x_xxx_xx___xx_x_x_<float>(ClockIntervalKey);
            set => _xxxxx__x____xx_x__x____(ClockIntervalKey, value);
        }

		/// <summary>
		/// Float under ExtraFloat1Key with a default of 0.0.
		/// </summary>
		public float _xx_x_xxxxxxxxxx_xx_xxxx
        {
            get => this._x___x_xxx_xx___xx_x_x_<float>(ExtraFloat1Key);
            set => _xxxxx__x____xx_x__x____(ExtraFloat1Key, value);
        }
        
		/// <summary>
		/// Float under ExtraFloat2Key with a default of 16.
		/// </summary>
		public float _xxxx_xx_x_x_x__xxx__xxx
        {
            get => this._x___x_xxx_xx___xx_x_x_<float>(ExtraFloat2Key);
            set => _xxxxx__x____xx_x__x____(ExtraFloat2Key, value);
        }

	    /// <summary>
	    /// Double under ExtraRatioKey with a default of 0.78.
	    /// </summary>
	    public double _x_xx__x__xx__x___x_x__x
        {
            get => this._x___x_xxx_xx___xx_x_x_<double>(ExtraRatioKey);
            set => _xxxxx__x____xx_x__x____(ExtraRatioKey, value);
        }

		/// <summary>
		/// The number of screenshots allowed at a time.
		/// </summary>
        public int _x_xxx_xxxx___x___x____x
        {
            // Int setting with a default of 0. No range check is applied on set.
            get => this._x___x_xxx_xx___xx_x_x_<int>(ScreenshotLimitKey);
            set => _xxxxx__x____xx_x__x____(ScreenshotLimitKey, value);
        }

        /// <summary>
        /// Store-backed flag under ExtraOption11Key with a default of true.
        /// </summary>
        public bool _x__xxxxxxxxxx__xxx___
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption11Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption11Key, value);
        }

		/// <summary>
		/// Store-backed flag under ExtraOption12Key with a default of true.
		/// </summary>
		public bool _xxxx_x__xxxxxx_x__x_x__
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption12Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption12Key, value);
        }

		/// <summary>
		/// Whether or not the client should open with the last project opened in the past session.
		/// </summary>
		public bool _x_____x_x_x______x_x_xx
        {
            // Default false. It is stored separately from RestoreLastProjectKey.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(OpenLastProjectKey);
            set => _xxxxx__x____xx_x__x____(OpenLastProjectKey, value);
        }

	    /// <summary>
	    /// Whether or not the client should cull loading animations when they are not used.
	    /// </summary>
		public bool _x_____x_x___x_xx_xx__x
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(CullLoadingAnimationsKey);
            set => _xxxxx__x____xx_x__x____(CullLoadingAnimationsKey, value);
        }

        /// <summary>
        /// Whether or to to throttle our reporter calls.
        /// </summary>
        public bool __xxx_xxx___xx_x__xxx_x_
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ThrottleReporterKey);
            set => _xxxxx__x____xx_x__x____(ThrottleReporterKey, value);
        }

		/// <summary>
		/// Whether or not to use the MVVM color theme.
		/// </summary>
		public bool _xxx_x_x_x_x___xx__xx
        {
            // Store-backed flag with a default of true.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(MvvmThemeKey);
            set => _xxxxx__x____xx_x__x____(MvvmThemeKey, value);
        }

		/// <summary>
		/// Cached setting whose getter returns extraOption13, so reads do not reach the store.
		/// </summary>
		public bool _xxx_xxxxxx_xx_xxxxx_xx
        {
            get => extraOption13;
            set
            {
                // The field is updated before the store, so a read during or after the write
                // returns the new value.
                extraOption13 = value;
                _xxxxx__x____xx_x__x____(ExtraOption13Key, value);
            }
        }

		/// <summary>
		/// Whether or not to include system & IDE files in our scans & synces.
		/// </summary>
		public bool _xx___x__x__x_x_xxxxxxxx
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(IncludeSystemFilesKey);
            set => _xxxxx__x____xx_x__x____(IncludeSystemFilesKey, value);
        }

        /// <summary>
        /// The current layout to use.
        /// </summary>
        public ClientLayout _x__xx_x__xxx_____x_
        {
            // Returns the cached field. A value written to LayoutKey by any path other than this
            // setter is not seen until the init override reloads it.
            get => layout;
            set
            {
                // Assigns the cache and then the store, keeping the two equal for writes made
                // through this property.
                layout = value;
                _xxxxx__x____xx_x__x____(LayoutKey, value);
            }
        }

        /// <summary>
        /// The current project in focus.
        /// </summary>
        public ____xxxxx__xxxxxxx__xx_ __x_xx__xx_x_xx_xxx_x
        {
            // Returns the cached field loaded in the init override, whose default is a named
            // member of ____xxxxx__xxxxxxx__xx_.
            get => currentProject;
            set
            {
                // Cache first, then the store under CurrentProjectKey.
                currentProject = value;
                _xxxxx__x____xx_x__x____(CurrentProjectKey, value);
            }
        }

        /// <summary>
        /// The number of the cursor column in the column operartor in the construction window.
        /// </summary>
		public _xx_x__xx_____xx_x___x_ ___x_xxxxx_x______xxxxx_
        {
            // Returns the cached field. The default supplied for it is the member
            // _x_x_xx_xx_xx_x__xxx_.
            get => cursorColumn;
            set
            {
                // Cache first, then the store under CurrentColumnKey's sibling, CursorColumnKey.
                cursorColumn = value;
                _xxxxx__x____xx_x__x____(CursorColumnKey, value);
            }
        }

		/// <summary>
		/// The number of the cursor row in the column operartor in the construction window.
		/// </summary>
		public _xx_x__xx_____xx_x___x_ _xxx_x_x_x____xxx_xxx_x
        {
            // Returns the cached field, whose default is the member _x__x__xxxx__x__x__x___, which
            // differs from the column's default.
            get => cursorRow;
            set
            {
                // Cache first, then the store under CursorRowKey.
                cursorRow = value;
                _xxxxx__x____xx_x__x____(CursorRowKey, value);
            }
        }

        /// <summary>
        /// Cached enum setting that is also mirrored to a static. Its default is the enum value 0.
        /// </summary>
        public global::Ixlerio._xxxx__x_x_____xx_____x_ __x____x_x__x_x___xxx__
        {
            get => extraMode;
            set
            {
                // The setter updates the field, then the store, then the static
                // __x_xx_x______x_x_xx_. After it returns, all three hold the same value.
                extraMode = value;
                _xxxxx__x____xx_x__x____(ExtraModeKey, value);
                global::Ixlerio._xxx____xxx______x__x_x.__x_xx_x______x_x_xx_ = value;
            }
        }

        /// <summary>
        /// Store-backed flag under ExtraOption14Key with a default of true.
        /// </summary>
        public bool _xxxx__x_xx__xx_xx_x__x
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption14Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption14Key, value);
        }

        /// <summary>
        /// Int under ExtraNumberKey with a default of 0.
        /// </summary>
        public int _xxx_x_x_xxxx__________x
        {
            get => this._x___x_xxx_xx___xx_x_x_<int>(ExtraNumberKey);
            set => _xxxxx__x____xx_x__x____(ExtraNumberKey, value);
        }

        /// <summary>
        /// Store-backed flag under ExtraOption15Key with a default of true.
        /// </summary>
        public bool _x_xx__xxxxx_x____xx___x
        {
            get => this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption15Key);
            set => _xxxxx__x____xx_x__x____(ExtraOption15Key, value);
        }

        /// <summary>
        /// Returns the cached extraOption16. The setter updates the cache before writing
        /// ExtraOption16Key.
        /// </summary>
        public bool __x___x__xx_x___xxxx_xx
        {
            get => extraOption16;
            set
            {
                extraOption16 = value;
                _xxxxx__x____xx_x__x____(ExtraOption16Key, value);
            }
        }

	    /// <summary>
	    /// String setting mirrored to the static __xxxxxxxx___xx_xxx___xx. Its default comes from a
	    /// static member of a WelreLio type.
	    /// </summary>
	    public string _xxxxx_xx__xxx___x___x
        {
            get => this._x___x_xxx_xx___xx_x_x_<string>(ExtraText1Key);
            set
            {
                // The store is written first, then the static, matching the copy the init override
                // makes from this getter.
                _xxxxx__x____xx_x__x____(ExtraText1Key, value);
                global::Ixlerio._xxx____xxx______x__x_x.__xxxxxxxx___xx_xxx___xx = value;
            }
        }

        /// <summary>
        /// The username for the current tooltray user.
        /// </summary>
        public string __x__xxxx_x__xxxx_x_xx__
        {
            // String whose default is element 0 of an array on Ixlerio.___xxxxxx__x_x__xx__xx.
            // That array must hold at least one element when the init override runs.
            get => this._x___x_xxx_xx___xx_x_x_<string>(TrayUserNameKey);
            set => _xxxxx__x____xx_x__x____(TrayUserNameKey, value);
        }

		/// <summary>
		/// The screen Snapshot details.
		/// </summary>
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____x_x__x_xxx_xxxxx__ _xx____xxxxxxxxx_xx_xx_x
        {
            // Enum-typed setting whose default is the enum value 2, cast rather than named.
            get => this._x___x_xxx_xx___xx_x_x_<global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____x_x__x_xxx_xxxxx__>(SnapshotKey);
            set => _xxxxx__x____xx_x__x____(SnapshotKey, value);
        }

        /// <summary>
        /// A temp path for a project, user, or something else I need.
        /// </summary>
		public string ___xxx_____x___xx_x_xx__
        {
            // String setting with a default of null.
            get => this._x___x_xxx_xx___xx_x_x_<string>(TempPathKey);
            set => _xxxxx__x____xx_x__x____(TempPathKey, value);
        }

        /// <summary>
        /// What the color theme to use is.
        /// </summary>
		public string __x___xxxx_x_x_xx_x_x__
        {
            // String setting with a default of null. It is separate from ThemeKey and
            // MvvmThemeKey.
            get => this._x___x_xxx_xx___xx_x_x_<string>(ColorThemeKey);
            set => _xxxxx__x____xx_x__x____(ColorThemeKey, value);
        }

        /// <summary>
        /// Whether or not the current tooltray user is active.
        /// </summary>
        public bool _____xxx_____xx___x 
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(TrayUserActiveKey);
            set => _xxxxx__x____xx_x__x____(TrayUserActiveKey, value);
        }

	    /// <summary>
	    /// The color of the grid in the Status Bar.
	    /// </summary>
		public string _x__x_xxx_xx_x_xx__xx
        {
            // String setting with a default of null.
            get => this._x___x_xxx_xx___xx_x_x_<string>(StatusBarGridColorKey);
            set => _xxxxx__x____xx_x__x____(StatusBarGridColorKey, value);
        }
        
        /// <summary>
        /// String under ExtraText2Key with a default of null.
        /// </summary>
        public string _xx_xxxxxxx_x____x__x_xx
        {
            get => this._x___x_xxx_xx___xx_x_x_<string>(ExtraText2Key);
            set => _xxxxx__x____xx_x__x____(ExtraText2Key, value);
        }

		/// <summary>
		/// Whether or not mutiple trays are showing.
		/// </summary>
		public bool _x_xxx_x_xx_x__xx_xx_x
        {
            // Store-backed flag with a default of false.
            get => this._x___x_xxx_xx___xx_x_x_<bool>(MultipleTraysKey);
            set => _xxxxx__x____xx_x__x____(MultipleTraysKey, value);
        }

		/// <summary>
		/// The current tooltray user that is being used.
		/// </summary>
		public string _xxx_x_xxxx__xx_xx_x_x_
        {
            // String setting with a default of null. It is kept apart from TrayUserNameKey.
            get => this._x___x_xxx_xx___xx_x_x_<string>(CurrentTrayUserKey);
            set => _xxxxx__x____xx_x__x____(CurrentTrayUserKey, value);
        }

		/// <summary>
		/// String under ExtraText3Key with a default of null.
		/// </summary>
		public string ____xx___xxx__xxxx__xx
        {
            get => this._x___x_xxx_xx___xx_x_x_<string>(ExtraText3Key);
            set => _xxxxx__x____xx_x__x____(ExtraText3Key, value);
        }

        /// <summary>
        /// The constructor only hands the connection manager to the base class. The seven cached
        /// fields keep their type defaults until the init override loads them.
        /// </summary>
        public __x_xx_x__xx___x_x___x__(global::WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_xxx__.IClientDataConnectionManager connectionManager) : base(connectionManager)
        {
        }
        
		/// <summary>
		/// Initializes all fields.
		/// </summary>
		protected override void __x_x_xx___x___xxxxxxx_()
        {
            // Each call names one key and passes its default, with the setting's type as the
            // generic argument. All of these calls come before the cache loads and static copies
            // at the end, because those reads depend on the keys already having defaults.
            this._x____x___xxx___xxx__xx<bool>(ExtraOption9Key, true);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption10Key, false);
            this._x____x___xxx___xxx__xx<int>(ExtraNumberKey, 0);
            this._x____x___xxx___xxx__xx<float>(ClockIntervalKey, 0.5f);
            this._x____x___xxx___xxx__xx<float>(ExtraFloat2Key, 16f);
            this._x____x___xxx___xxx__xx<double>(ExtraRatioKey, 0.78d);
            this._x____x___xxx___xxx__xx<bool>(ThrowInDebugKey, false);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption7Key, true);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption8Key, true);
            this._x____x___xxx___xxx__xx<bool>(CreateAnalyticsKey, true);
            this._x____x___xxx___xxx__xx<bool>(RunOnStartKey, true);
            // Reads the public static _x_xx___xxx_x____x____x_ at this moment. Changing that
            // static later does not affect the value already passed here.
            this._x____x___xxx___xxx__xx<bool>(ExternalProcessingKey, _x_xx___xxx_x____x____x_);
            this._x____x___xxx___xxx__xx<bool>(ServerModeKey, true);
            this._x____x___xxx___xxx__xx<bool>(ClientOnlyKey, false);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption11Key, true);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption12Key, true);
            this._x____x___xxx___xxx__xx<float>(ExtraFloat1Key, 0.0f);
            this._x____x___xxx___xxx__xx<bool>(OpenLastProjectKey, false);
            this._x____x___xxx___xxx__xx<bool>(CullLoadingAnimationsKey, false);
            this._x____x___xxx___xxx__xx<bool>(ThrottleReporterKey, true);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption17Key, true);
            this._x____x___xxx___xxx__xx<bool>(MvvmThemeKey, true);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption13Key, true);
            this._x____x___xxx___xxx__xx<bool>(IncludeSystemFilesKey, false);
            // Enum-valued defaults for the cached settings. Each is given before its backing field
            // is read further down.
            this._x____x___xxx___xxx__xx<____xxxxx__xxxxxxx__xx_>(CurrentProjectKey, ____xxxxx__xxxxxxx__xx_._xxx_____xxx__xx_xx___xx);
            // The extra mode default is the enum's zero value.
            this._x____x___xxx___xxx__xx<global::Ixlerio._xxxx__x_x_____xx_____x_>(ExtraModeKey, (global::Ixlerio._xxxx__x_x_____xx_____x_)0);
            this._x____x___xxx___xxx__xx<ClientLayout>(LayoutKey, ClientLayout.________xx_____x_____xxx);
            this._x____x___xxx___xxx__xx<_xx_x__xx_____xx_x___x_>(CursorColumnKey, _xx_x__xx_____xx_x___x_._x_x_xx_xx_xx_x__xxx_);
            this._x____x___xxx___xxx__xx<_xx_x__xx_____xx_x___x_>(CursorRowKey, _xx_x__xx_____xx_x___x_._x__x__xxxx__x__x__x___);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption14Key, true);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption15Key, true);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption16Key, false);
            // String keys go through the second helper, ______xx__x_x__xx_x____x, which also
            // receives the null defaults below.
            this.______xx__x_x__xx_x____x<string>(ExtraText1Key, global::WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x._xx_x___xxx_xx__x_x);
            // Indexes element 0, so the referenced array must not be empty when this runs.
            this.______xx__x_x__xx_x____x<string>(TrayUserNameKey, global::Ixlerio.___xxxxxx__x_x__xx__xx._xxx_x__x_x____xxxxx_x_x[0]);
            // The snapshot setting's default is enum value 2.
            this._x____x___xxx___xxx__xx<global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____x_x__x_xxx_xxxxx__>(SnapshotKey, (global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____x_x__x_xxx_xxxxx__)2);
            this._x____x___xxx___xxx__xx<bool>(DevelopmentBuildKey, true);
            this._x____x___xxx___xxx__xx<bool>(WriteTextFilesKey, false);
            this._x____x___xxx___xxx__xx<bool>(ReloadNonSequencedKey, true);
            this._x____x___xxx___xxx__xx<bool>(FixedUpdateRepositoryKey, false);
            this.______xx__x_x__xx_x____x<string>(UpdateAccountKey, Decode("", "/Q°G©k\u001F#\u00838"));
            this._x____x___xxx___xxx__xx<bool>(ScanSkipKey, true);
            // The current folder starts as null rather than as a path.
            this.______xx__x_x__xx_x____x<string>(CurrentFolderKey, null);
            this._x____x___xxx___xxx__xx<bool>(IdeWriterZipsKey, true);
            this._x____x___xxx___xxx__xx<ClientTheme>(ThemeKey, ClientTheme.___xx___xxxxxx_xxx____x_);
            this._x____x___xxx___xxx__xx<float>(InactiveOpacityKey, 1.2f);
            this._x____x___xxx___xxx__xx<float>(StatusBarMarginKey, 1.6f);
            this._x____x___xxx___xxx__xx<int>(BackgroundImageKey, 80);
            // The float literal widens to the double 5.0 for the double-typed key.
            this._x____x___xxx___xxx__xx<double>(TransparencyKey, 5.0f);
            this._x____x___xxx___xxx__xx<bool>(SkipNullFoldersKey, true);
            this._x____x___xxx___xxx__xx<bool>(SkipUnplayableMediaKey, true);
            this._x____x___xxx___xxx__xx<bool>(ConfigExportZipKey, false);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption2Key, false);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption3Key, false);
            // The editor default is passed as the enum value 1. The property getter later reads
            // this key as int and casts it.
            this._x____x___xxx___xxx__xx<global::Ixlerio._x_____x__xxxxxxxx_x_x_>(EditorKey, (global::Ixlerio._x_____x__xxxxxxxx_x_x_)1);
            this._x____x___xxx___xxx__xx<int>(ToolbarColumnsKey, 75);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption4Key, false);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption5Key, false);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption6Key, true);
            this._x____x___xxx___xxx__xx<bool>(SkipBusyWindowsKey, false);
            this._x____x___xxx___xxx__xx<bool>(CardVersionsKey, false);
            this._x____x___xxx___xxx__xx<global::Ixlerio._xxx_xxxxxx_xx_xx____x_>(IdesKey, (global::Ixlerio._xxx_xxxxxx_xx_xx____x_)0);
            this._x____x___xxx___xxx__xx<bool>(BrandedIconsKey, true);
            this._x____x___xxx___xxx__xx<bool>(SkipGitIgnoreKey, false);
            this._x____x___xxx___xxx__xx<bool>(SkipBinKey, true);
            this._x____x___xxx___xxx__xx<bool>(SkipBinaryKey, true);
            this._x____x___xxx___xxx__xx<bool>(WriterZipsKey, true);
            this._x____x___xxx___xxx__xx<bool>(SkipPackagesKey, true);
            this._x____x___xxx___xxx__xx<bool>(UpdateRequiredKey, true);
            this._x____x___xxx___xxx__xx<bool>(BrainEssentialKey, true);
            this._x____x___xxx___xxx__xx<bool>(AnalyticsKey, true);
            this._x____x___xxx___xxx__xx<bool>(ExpertModeKey, false);
            this._x____x___xxx___xxx__xx<bool>(PlayerModeKey, true);
            this._x____x___xxx___xxx__xx<bool>(SkipTestsKey, true);
            this._x____x___xxx___xxx__xx<bool>(RestoreLastProjectKey, true);
            this._x____x___xxx___xxx__xx<bool>(RunOnLoginKey, true);
            this._x____x___xxx___xxx__xx<bool>(DotnetBuildOnStartKey, true);
            this._x____x___xxx___xxx__xx<bool>(SignalRFoldersKey, false);
            this._x____x___xxx___xxx__xx<bool>(AdditionalActionsKey, false);
            this._x____x___xxx___xxx__xx<bool>(ActionSettingsKey, true);
            this._x____x___xxx___xxx__xx<bool>(ReportsOnStepKey, true);
            this._x____x___xxx___xxx__xx<bool>(StatusBarBlueLettersKey, true);
            this._x____x___xxx___xxx__xx<bool>(CardCompareKey, false);
            this._x____x___xxx___xxx__xx<bool>(CardCompareColoringKey, false);
            this._x____x___xxx___xxx__xx<bool>(ExpandedCardCompareColoringKey, true);
            this._x____x___xxx___xxx__xx<bool>(CardCompareIdKey, true);
            this._x____x___xxx___xxx__xx<bool>(SkipImagesKey, true);
            this._x____x___xxx___xxx__xx<bool>(TrayEnabledKey, true);
            this._x____x___xxx___xxx__xx<bool>(UnlockedModeKey, true);
            this._x____x___xxx___xxx__xx<bool>(EasyModeKey, true);
            this._x____x___xxx___xxx__xx<bool>(AudioKey, false);
            this._x____x___xxx___xxx__xx<bool>(SkipVideosKey, true);
            this._x____x___xxx___xxx__xx<bool>(VaultingKey, false);
            this._x____x___xxx___xxx__xx<bool>(LiveUpdateKey, true);
            this.______xx__x_x__xx_x____x<string>(WorkFolderKey, Decode("N«¼½ª\u008F\u0098", "\u008Føw~$¦ç5ôÀ"));
            this._x____x___xxx___xxx__xx<int>(ScreenshotLimitKey, 0);
            // The pause length and paused flag start at 0 and false, matching the setter's
            // no-stamp branch, which also writes 0.
            this._x____x___xxx___xxx__xx<int>(PausedSecondsKey, 0);
            this.______xx__x_x__xx_x____x<string>(StackDumpKey, Decode("\u008FèýúëÌÙ", "GÜÕÅ°\u0083\u0014\u008C\u0015«(63þ\u001BÊº!"));
            this._x____x___xxx___xxx__xx<bool>(IsPausedKey, false);
            this._x____x___xxx___xxx__xx<bool>(BuildOnStartKey, true);
            this._x____x___xxx___xxx__xx<bool>(ExtraOption1Key, true);
            this.______xx__x_x__xx_x____x<string>(TempPathKey, null);
            this.______xx__x_x__xx_x____x<string>(ColorThemeKey, null);
            this._x____x___xxx___xxx__xx<bool>(TrayUserActiveKey, false);
            this.______xx__x_x__xx_x____x<string>(StatusBarGridColorKey, null);
            this.______xx__x_x__xx_x____x<string>(ExtraText2Key, null);
            this._x____x___xxx___xxx__xx<bool>(MultipleTraysKey, false);
            this.______xx__x_x__xx_x____x<string>(CurrentTrayUserKey, null);
            this.______xx__x_x__xx_x____x<string>(ExtraText3Key, null);
            // Loads the seven cached settings from the store. These reads follow the defaults
            // above, so each field starts from its key's value rather than from its type's
            // default.
            extraOption13 = this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption13Key);
            layout = this._x___x_xxx_xx___xx_x_x_<ClientLayout>(LayoutKey);
            cursorColumn = this._x___x_xxx_xx___xx_x_x_<_xx_x__xx_____xx_x___x_>(CursorColumnKey);
            cursorRow = this._x___x_xxx_xx___xx_x_x_<_xx_x__xx_____xx_x___x_>(CursorRowKey);
            extraOption16 = this._x___x_xxx_xx___xx_x_x_<bool>(ExtraOption16Key);
            currentProject = this._x___x_xxx_xx___xx_x_x_<____xxxxx__xxxxxxx__xx_>(CurrentProjectKey);
            // extraMode must be loaded before the static copies below, because the last copy reads
            // it through its getter.
            extraMode = this._x___x_xxx_xx___xx_x_x_<global::Ixlerio._xxxx__x_x_____xx_____x_>(ExtraModeKey);
            // Copies the current settings into the statics on Ixlerio._xxx____xxx______x__x_x by
            // reading through the property getters, so the mirrors match the store before any
            // setter runs.
            global::Ixlerio._xxx____xxx______x__x_x._xx_xxx____x_xx__xx__x__ = __xxxxx_x_x___xx_xxxx__x;
            // Both statics take the branded-icons flag, as the property setter does.
            global::Ixlerio._xxx____xxx______x__x_x.__x___x___x_x___x__xx___ = _x_xx_xx_xxxxxx___xxxx__;
            global::Ixlerio._xxx____xxx______x__x_x.___xx_xx_____xxx__x_x__x = _x_xx_xx_xxxxxx___xxxx__;
            global::Ixlerio._xxx____xxx______x__x_x._x____x__x__x__xx___x_x = ___xxx_xxxx___x_xx__x_x_;
            global::Ixlerio._xxx____xxx______x__x_x._x_x__xxxxx_xxx__x___xx_ = __x___xx_x_xxxx_x_x_xx__;
            global::Ixlerio._xxx____xxx______x__x_x._x_x___xx_xx__xxxxxx_x_ = _xx___x_xx_x__x____xxx_;
            global::Ixlerio._xxx____xxx______x__x_x._xx_x_x_x_xxx__x_x__x = __x__x_xxxx_x__xxx___x__;
            global::Ixlerio._xxx____xxx______x__x_x._x_x___x__x_xx___xx___x_ = __x_x_x__x__xx__xx_x_xxx;
            // A fixed true, not taken from any setting in this class.
            global::Ixlerio._xxx____xxx______x__x_x.____xx_x____xx_x__x_ = true;
            global::Ixlerio._xxx____xxx______x__x_x._xx__x__xx_x_xxxx_xxx__ = __xxxxx_x___x___xxx__x;
            // A fixed false, not taken from any setting in this class.
            global::Ixlerio._xxx____xxx______x__x_x.__xxxx__xx_xxxx__xx_xxx = false;
            global::Ixlerio._xxx____xxx______x__x_x._xxxx__xxxxxxxx_x__x__ = _____x__xx_____xxx__x__;
            global::Ixlerio._xxx____xxx______x__x_x._x___xx__xxx_xx____x___ = ___x___x_x___x__x__xxx_;
            global::Ixlerio._xxx____xxx______x__x_x.__x___xx_____x_x________ = __xxx___x__xxx_x___xxxx_;
            global::Ixlerio._xxx____xxx______x__x_x._x__x______x_x_xx_xx_x_ = ____xx_xxxx_____x_x__xx;
            global::Ixlerio._xxx____xxx______x__x_x.__xxxxxxxx___xx_xxx___xx = _xxxxx_xx__xxx___x___x;
            // Reads the cached extraMode field, which was filled a few steps earlier.
            global::Ixlerio._xxx____xxx______x__x_x.__x_xx_x______x_x_xx_ = __x____x_x__x_x___xxx__;
        }

        #region Fields
        /// <summary>
        /// Each key is a static readonly string produced by Decode during static initialization, in
        /// textual order. Decode reads no other static state, so the order among these fields does
        /// not change their values. Each property relies on its own key, so two keys with the same
        /// text would make those settings share one stored value.
        /// </summary>
        private static readonly string ExtraFloat2Key = Decode("(-\u0003\u000B\u0011\tççóòí\u008BÊÜÔµ»¦¬¸", "UkÕÁ°\u009D%\u0089");
        private static readonly string ExtraRatioKey = Decode("", "W*øýhÚEï3àÇ");
		private static readonly string ExtraOption10Key = Decode("V_Q]';59=\0\u001F]\u001BâüæàüÐÎÞØ³³\u00AD§¹\u0082\u009E\u0094\u009Ctoa`{K^", "");
        private static readonly string IsPausedKey = Decode("6.\u0015\0\u001A\u0019àüæùó\u008AÂÁËµ©\u00A0¼²\u0084", "ã\u000Fûh>\u008F'W ");
        private static readonly string BuildOnStartKey = Decode("Ú²¹¼¾½\u0084\u0098\u009A\u0095l'cblSEE_%%&84\t\n\u001E\réêë", "Cmø\u0012Á\u0006");
        private static readonly string ExtraOption1Key = Decode("", "ìÅ`.w©§ã=");
        private static readonly string RunOnStartKey = Decode("", "\u009B{PîíÆÏS");
        private static readonly string ExternalProcessingKey = Decode("", "«þ>ò«©Ì¾/\u007F'");
        private static readonly string ServerModeKey = Decode("éÿæñÍÈÓÍ©¨\u00A0û½\u0096\u009E\u009E\u009CauexsGO", "î/\u001CNzÛ#Y°Z");
        private static readonly string ClientOnlyKey = Decode("", "");
        private static readonly string PausedSecondsKey = Decode("nfmHBQX4.!;r\u000F\u000B\u0002\u000C\róãàòÏÌÃÒÝª¢·©", "");
        private static readonly string ScreenshotLimitKey = Decode("E[BU)$/!5\u000C\u0004_\u000B\u001CîèùúÔÌÂÄ×ª¢", "úÏ>\u001B!XÊ\u0010¶Ð");
        private static readonly string StackDumpKey = Decode("üÔÛÞÐ£¦º¼³\u008DÄ\u009C\u0091nf~ejFXBQP(", "");
        private static readonly string WorkFolderKey = Decode("¦¯\u0081\u008D\u0097\u008Bdflsn\nIGW$++1>\n\u0004\u0010\n\u0016ãþâþÐÚÙØÐ", "á\u0003I¨Z%Ü\u0099");
        private static readonly string TempPathKey = Decode("", "");
        private static readonly string ColorThemeKey = Decode("ajz@HF^,*5$p\u0010\u001F\u0016\u0008öçýýôÊÌÖÐ²¢\u00AD¡³\u0091\u0093", "]\u0083ØW¿\u008D\u008FÄOÔeØâ");
        private static readonly string TrayUserActiveKey = Decode("Ê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&zexTY]A9", "\u0082éò[\u0010Ê´?×î");
        private static readonly string StatusBarGridColorKey = Decode("", "%VR\u001C");
        private static readonly string ExtraText2Key = Decode("çìÀÊÖÈ¤¦¬³®Ê\u009B\u0080\u0096yq\u007FyoP", "");
        private static readonly string MultipleTraysKey = Decode("", "n:H\rg%\u000B");
        private static readonly string CurrentTrayUserKey = Decode("M6.4<\u0012\u0002\0\u0016\u0019ð¤áêðÞÔÁÈ§»¾¶³\u0080", "Û\u0006½\u009D2");
        private static readonly string ExtraText3Key = Decode("\u0085\u008EamwkEIMPOm:#7'\u001F\u001D\u0015\u0008ñþÿåú", "NX2\u001D©N.\u00155");
        private static readonly string CreateAnalyticsKey = Decode("ÜÁß§\u00AD½³³\u0087\u008E\u0081×bil~xPNJM!4,<(\u000E\u000B\u0001\u000B", "");
        private static readonly string ExtraText1Key = Decode("", "EQª\u000C¥");
        private static readonly string TrayUserNameKey = Decode("W\\PZ&846<\u0003\u001EZ\u0008òìüûýÍÉÐÑ\u00AD©¡±¨\u0085\u008C\u0097", "#Á;\u0007\u00A03");
        /// <summary>
        /// Protected rather than private, so types that derive from this class can use this key. No
        /// property in this class reads or writes it.
        /// </summary>
        protected static readonly string _xx__x_x__x_x___xxx___x = Decode("sK_WJ%#'!3\u0011D\u0012\u0010\u001AåæçëÇÅÜÞÐ¢", "");
        private static readonly string SnapshotKey = Decode("\nóíéóïÁÅÑÜ³éºº¸\u008C\u0099\u009E\u008Ath|qyQ", "à3V\u0010\u0083N\u000Bg|¬¸U\u0011\u000C");
        private static readonly string ExtraOption15Key = Decode("", "\u00A0þ¡\u0083áÁô");
        private static readonly string IdeWriterZipsKey = Decode("yqQI@_%!;9/J\u0018\u001A\u0016÷ðáçøÀÅÄÖË", "\u0006\u000C*Úq\u0018\\\\ï");
        private static readonly string ExtraOption9Key = Decode("ãèÄÎÊÄØª¨·ªÎ\u0086\u009B\u0081\u0093gjbpTFB\\F&", "");
        private static readonly string ClockIntervalKey = Decode("\u0006\u000Fáí÷ëÅÉÍÐÏí«¿±²\u0087\u0099\u009D\u0094mya}zB", "sÇ\u0015&");
        private static readonly string ThrowInDebugKey = Decode("¬\u0091\u008F\u0097\u009Drb`vyP\u0004BPP1, /\u0003\n\u0018\u001A\u001BëøàûÒÄÆÅÉ", "");
        private static readonly string ExtraOption7Key = Decode("v\u007Fq}G[UY] ?}*\u0013\r\u0019\u001F\u0018óäüøÔÓÏÖÔ", "");
        private static readonly string ExtraOption8Key = Decode("", "âýn ¿£\u0095");
        private static readonly string ExtraOption16Key = Decode("", "×$ñôB\u0010nÖ\u0098\u0082\u00ADïÕ");
        private static readonly string ExtraOption11Key = Decode("\u0084\u0089fltjzHNQHl*%%(\0\u0008\u001F\u0013ïãü", "");
        private static readonly string ExtraOption12Key = Decode("BK%!+'9\r\t\u0014\u000BQçáãúÛÚÃßÑ²¸»µ\u0094\u008F\u0087\u0082\u0092w`ztJFN[X+%7/\u0005\t\u001A", "");
        private static readonly string ExtraFloat1Key = Decode("", "Þß·txF\u0003Ëö\u008C");
        private static readonly string OpenLastProjectKey = Decode("", "");
        private static readonly string CullLoadingAnimationsKey = Decode("", "\u00A0¬3WÑ}");
        private static readonly string ThrottleReporterKey = Decode("", "");
        private static readonly string ExtraOption17Key = Decode("", "\u0012bnüÚÂK=");
        private static readonly string MvvmThemeKey = Decode("", "\u0097\u000B\u000Cº+(OwOM)");
        private static readonly string ExtraOption13Key = Decode("", "}Ï2lÂa");
        private static readonly string IncludeSystemFilesKey = Decode("ybrx@^VT\"-<x*\u0001\u000E\u0019\nôæüáïÌÄÜ×Ñ¢¬\u00AD", " \u0012M\u0089¿~");
        private static readonly string LayoutKey = Decode("\0\u0005\u001BãéáÿÏËÊÅ\u0093\u00A0®´¸\u0095\u008B\u009A\u0085\u0090as~xYH[A", "U?5¦bçòÀ\u0016ý");
        private static readonly string CursorColumnKey = Decode("", "b\u00A09\u0086\u0085ò");
        private static readonly string CursorRowKey = Decode("AJZ (&>\u000C\n\u0015\u0004PñíôóÂÇÁÆÏ¡¸··\u0094\u0086\u009A\u009C\u0093j", "Ä\u0010W\u0005_");
        private static readonly string CurrentProjectKey = Decode("x}s{AYWW#\"={2\u000C\u001E\u0014\u000B\u0012ããàòÍÇÕÓÊ\u00AD£¦½\u0089\u009C\u0081\u0097\u0090`\u007F", "");
        private static readonly string ExtraModeKey = Decode("", "");
        private static readonly string ExtraOption14Key = Decode("[@\\&\"<02\0\u000F\u0002V\u001Béúú÷ÍÈÔÐÌ¤ºº®\u0080\u009A\u009C", "u÷\u008E/\u008Dîß\tÉ");
        private static readonly string ExtraNumberKey = Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u0089gcp~PMU[_<", "@ä\\)Ïd|Ç»ë");
        private static readonly string DevelopmentBuildKey = Decode("U^V\\$:*8>\u0001\u0018\\\u000Bå÷âôÿÆßÃÔ", "");
        private static readonly string WriteTextFilesKey = Decode("", "Tv÷\u0099.÷I#*;");
        private static readonly string ReloadNonSequencedKey = Decode("}f~DLBRP&) t\u0011\t\u001C\u0002\u0018óâæñÏÒÚÖÓ¯¥£«", "²\u008FßêTµ.\u0005Us°Y");
        private static readonly string FixedUpdateRepositoryKey = Decode("éÒÂÈÐÎ¦¤²½¬È\u0098\u0087\u009E`\u007FblpKIUO'/?%3\u0004\u0018", "&\u0091Ö\u000BYº1\u0018ã");
        private static readonly string UpdateAccountKey = Decode("", "");
        private static readonly string ScanSkipKey = Decode("", "\u001F\u00A0Z?·r\u0086ë©Û");
        private static readonly string CurrentFolderKey = Decode("", "\u0006CÐ×yr\u0096í_*¶¿");
        private static readonly string StatusBarMarginKey = Decode("ÃÈ¤®ª¤¸\u008A\u0088\u0097\u008A/f`bxWN_V*.=<&\u0006", "E\u000EY\u0007JÆÄk§9Éi");
        private static readonly string BackgroundImageKey = Decode("·¼°º\u0086\u0098\u0094\u0096cb};rL^TK^2958\n\u0004\u0015\u0019\nããýîÒÁÕÓ", "");
        private static readonly string TransparencyKey = Decode("\u0005\u000EæìôêúÈÎÑÈì½¸¸«\u0082\u0084\u0087\u0099meezpREWN)", "\tJ³n\u0014~\u008DÜV\"");
        private static readonly string SkipNullFoldersKey = Decode("", "");
        private static readonly string SkipUnplayableMediaKey = Decode("jSMISO!%1<\u0013I\0\u001A\u0008æùôàïÉßÀÏª¦¥°¶\u0091\u0080\u0092\u0098gec", "");
        private static readonly string ConfigExportZipKey = Decode("jSMISO!%1<\u0013I\0\u001A\u0008æùôàïÉßÀ×«§»¤¿\u008B\u0088\u009E\u009Fl}yxpV", "Y*:\\,P\u0011");
        private static readonly string ExtraOption2Key = Decode("hmCKQI''32-K\u0002\u001C\u000EäûêîíËÙÆÎ¥¥º½³\u0096\u008D\u0099\u008Cuubf", "_S,9ëØëi\u009A\u0085»CBß");
        private static readonly string ExtraOption3Key = Decode("¾§¹\u0085\u008F\u0083\u009Dndkf2MEE]L#5$4\u0010\u001D\u0016\u0018\u000CæéäòÈÜÊÆÜ£®", "Ø\u0087~ïZ\u0019");
        private static readonly string EditorKey = Decode("U^V\\$:*8>\u0001\u0018\\\u0017ïóëæùÛÚÞÊË\u00A0¢¦¶\u0083\u009D", "");
        private static readonly string ToolbarColumnsKey = Decode("", "\u0080 \u009B\"ùÖa¨");
        private static readonly string ExtraOption4Key = Decode("", "L¹·)Ì\u009C\n¤,¹ä\u008Eº");
        private static readonly string ExtraOption5Key = Decode("", "\u0097\u000Fó5¾Äî²ËD}9");
        private static readonly string ExtraOption6Key = Decode("\u000FôèòþÐÌÞÔÛ¶â½µ\u0095\u008D\u009C\u0093\u0085ucanIG]_G+%&8\u000C\u0015\u001B\u0019\u0019ð", "");
        private static readonly string SkipBusyWindowsKey = Decode("õþöüÄÚÊØÞ¡¸ü·\u008F\u0093\u008B\u0086\u0099|{}kTJ[YH*>97*\u0001\u0005\0\u000FãëüòñÃÏÜÔµ\u00AD¡¢®", ";ª#|¸ÓÉ4\u0081");
        private static readonly string CardVersionsKey = Decode("", "Æ£Ï\u008Dp[Á[®K\u0015ú¬\u000EV");
        private static readonly string BrandedIconsKey = Decode("", "øB\u0091\u001EØÄ");
        private static readonly string WriterZipsKey = Decode("1:*08\u0016\u000E\u001C\u001Aåô\u00A0÷ðÊÄÚÛÊ´¾»©", "");
        private static readonly string ReportsOnStepKey = Decode("ÂË¥¡«§¹\u008D\u0089\u0094\u008B.iaayPC_[S3)1/\u000B\u001D\u001C\u0012\u0011ëéëêÎÚÛ", "");
        private static readonly string StatusBarBlueLettersKey = Decode("ÃÈ¤®ª¤¸\u008A\u0088\u0097\u008A/f`bxWB\\Z,2*00\u0002\u0008\u0014\u0014\u0010èèìëÍÛÄ", "");
        private static readonly string CardCompareKey = Decode("", "|\u0099ßã\u0082mû×");
        private static readonly string CardCompareColoringKey = Decode("\u0084\u0089fltjzHNQHl'?#;\u0016\u0005\u001D\u0019íýëóñÍÅÙÊ¡©ª¸¹\u008D\u009E\u0098\u0097nta{y[Z^JK", "»É\u0084ê");
        private static readonly string AnalyticsKey = Decode("", "");
        private static readonly string ExpertModeKey = Decode("\u0082\u008BdnjdxJHWJn)!!9\u0010\u0003\u001F\u001B\u0013óéñ×ÃËÕÛ", "×aÚÞ~\u0086\u0002");
        private static readonly string PlayerModeKey = Decode("", "D\to4¢\u009A");
        private static readonly string ThemeKey = Decode("gl@JVH$&,3.J\u0005\u001D\råôýýóÔÃÒ×Ñ", "");
        private static readonly string SkipTestsKey = Decode("\u0097\u009C\u0090\u009AaywwCB]\u001BR,>4+6\u0008\u000E\u0018\u000EæìñãêÄÏÛ×¤¦»¥", "\u008FøD\u001B->«Í");
        private static readonly string RestoreLastProjectKey = Decode("nWIU_3-!58\u0017E\u001C\u0016ôâýüòÀÆÄÜÚ«¬¤«\u0087\u008D\u009C\u009E\u0090m~", "¾´YQ4\u001F)º");
        private static readonly string RunOnLoginKey = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u009D\u0095vlc~pF@F^$*.56\u0008\u0002\u001C\u0012ó", "");
        private static readonly string DotnetBuildOnStartKey = Decode("Î·©µ¿\u0093\u008D\u0081\u0095\u0098v\"}uUM\\_S'''=\u0005\u0012\0\u0019\u0015íáôüòÃÃÀÒ\u00AD§£", "\u0095äÕná?¤T\u000BoÆC'");
        private static readonly string SignalRFoldersKey = Decode("enFLTJZ(.1(L\u0007\u001F\u0003\u001BöããÿÏÉÛÂÜ§£¿¼\u008E\u0093\u009D\u009A\u0092gg{zK", "aü*\u008Cí÷.\u008E");
        private static readonly string AdditionalActionsKey = Decode("PUKSY1/?;:\u0015C\u001A\u0014öìãøëÑÀÚÔ¤ª½·´\u008A\u0087\u009B\u0097j{", "h\u0010.y\u0006GÎÜ");
        private static readonly string ActionSettingsKey = Decode("05+39\u0011\u000F\u001F\u001B\u001Aõ£úôÖÌÃÂÐ¡©¡¶\u0088\u0086\u008A\u0098\u0092kna{HFC_S/8", "");
        private static readonly string ExpandedCardCompareColoringKey = Decode("ðõëóùÑÏßÛÚµã¤©\u0087\u009F\u0095\u0099\u008AqdptUH^SQ7<;;\u000F", "udÖÏ*ÑXîðÝ\u009A\\");
        private static readonly string CardCompareIdKey = Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u008Ethb~L]_EN--=2\u0004\t\u000B\u0013\u000F", "¯yÝ£\u0005\u008A");
        private static readonly string SkipImagesKey = Decode("PUKSY1/?;:\u0015C\u0007\u0016ãûäæëÊØÖÉ", "cÁÀ:Q");
        private static readonly string TrayEnabledKey = Decode("", " ÁÆ£Zc");
        private static readonly string UpdateRequiredKey = Decode("öÿñýÇÛÕÙÝ\u00A0¿ý²\u0088\u008C\u008A\u0098\u0092qi`iX[[SP0*5*", "\u0082%±-µ!");
        private static readonly string BrainEssentialKey = Decode("æïÁÍ×Ë¥©\u00AD°¯Í\u0082\u0098\u009CeiaayPYHKK#  :\u0005\u001A\u0007\u001F\u001BëøêêÈÆÈ", "ÒÂ\u009FaÙÆ°\u000F½");
        private static readonly string InactiveOpacityKey = Decode("", "®!Û\u0016#ûF");
        private static readonly string SkipGitIgnoreKey = Decode("\u000BðìöòìÀÂÐß²æº¥¸\u0091\u0085\u0096\u009Cs{lyoAM]K)3/95\0\u0019\u0005\u0019\u0018", "ªO\u0017jH1TÕ´Løqò");
        private static readonly string SkipBinKey = Decode("PUKSY1/?;:\u0015C\u0007\u0013íþüþðÎØÒÈ¦\u00AD»¦²\u0094\u009E\u0082\u008Ehfkyj", "");
        private static readonly string SkipBinaryKey = Decode("×ÜÐÚ¦¸´¶¼\u0083\u009EÚ\u0089fyewmCC[O':3\",\u0016\u0003\u0001\u001BïìüõïËÇÞ", "@ïò\u00841¼");
        private static readonly string SkipPackagesKey = Decode("", "!4¤gÅÓ4");
        private static readonly string IdesKey = Decode("\u008Ethr~PL^T[6b=5\u0015\r\u001C\u001A\u001Cýäçí", "");
        private static readonly string UnlockedModeKey = Decode("zc}yC_QU!,#y1\u0015\t\u001D\nóçÿóïÐÂ×Ê¯©¯¶¨\u008A\u009C\u0094\u008Chh{rtWI]Q\\-", "°o\u008FZ6é");
        private static readonly string EasyModeKey = Decode("CH$.*$8\n\u0008\u0017\n®æûáóÓÆÐÁÒ£©½º", "hfézêÚ¿");
        private static readonly string AudioKey = Decode("", "");
        private static readonly string SkipVideosKey = Decode("øýóûÁÙ××£¢½û¹\u008E\u008B\u0098\u0094aijetLDTVJ+/1)\u0010\u000C\u0013\u0018\u0019ëåçóÎÆ", "");
        private static readonly string VaultingKey = Decode("ÑÚÊÐØ¶®¼º\u0085\u0094À\u009C\u0092wn`mLN@^I3%?='\u0012\u001F\u0015\u0018öêøþòÁØÛÕ´¯§¢", "¨ëJÂÕé¥n}");
        private static readonly string LiveUpdateKey = Decode("\u0008\rãëñéÇÇÓÒÍë¤º¾\u0084\u0098\u009D\u009F\u008Bdxvx@KDZT* !", "x¡Ü\u0081ï\u008BFÍ\u00A02f%");

        /// <summary>
        /// Mutable public static that is read only in the init override, as the value for
        /// ExternalProcessingKey's default. It starts as false.
        /// </summary>
        public static bool _x_xx___xxx_x____x____x_ = false;
	    #endregion
	}
}
