/*
 * Shared static defaults for map object, sprite and tile sizes, view and selection directions,
 * view distance and a character sheet, plus enums for view mode and user action state.
 */
using System;
using CoreFx.System;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using WelreLio.LaunchSettings;
using WelreLio.Data.Remote.Sqlite;
using WelreLio.Data.Types;
using WelreLio.Data.Types.Ms;
using WelreLio.Data.Types.Sqlite;
using WelreLio.MS2Common;

namespace WelreLio.Client.Settings
{
    public class ClientSettings
    {
        static WelreLio.ISqliteMetaDataService s_dataService = null;

        public static readonly SizeF DefMapObjSize = new SizeF(100, 100);
        public static readonly SizeF DefMapSpriteSize = new SizeF(32, 32);
        public static readonly float DefTileSize = 32f;
        public static readonly Direction DefViewDirection = Direction.RIGHT;
        public static readonly Direction DefSelectDirection = Direction.LEFT;
        public static readonly float DefViewDistance = 3;

        private static readonly string s_defaultTag = "";

        /// <summary>
        /// Static fields initialize in textual order, so DefMapSpriteSize must stay declared above
        /// this initializer or SpriteSize would read it before it is set.
        /// </summary>
        public static readonly CharSheetIface DefCharSheetMeta = new CharSheetIface()
        {
            CharacterType = CharacterType.Default,
            SpriteSize = DefMapSpriteSize,
            PrimarySpriteSheetId = Guid.Empty,
            LookType = LookType.Lookless
        };

        public enum VIEW : int
        {
            /// <summary>
            /// An unassigned VIEW field holds zero, which is NoView_.
            /// </summary>
            NoView_ = 0,
            Thirdpersn = 1,
            Scrolldown = 2
        }

        public enum USER_ACTION_STATE : int
        {
            /// <summary>
            /// Select is zero, so an unassigned USER_ACTION_STATE means Select.
            /// </summary>
            Select = 0,
            Action = 1,
            Control = 2
        }
    }         
}
