/*
 * Holds the string keys that name each stored ClientData setting, one static readonly field per
 * setting. Each key is produced once, during type initialization, by passing an encoded string and
 * a short key string to DecodeKey. The accessors, InitializeDefaults and the migration step in the
 * other part pass these keys to the base store methods (GetRawValue, SetRawValue, SetDefault,
 * TryGetStoredValue, RemoveStoredValue). Because the fields are static, every ClientData instance
 * uses the same key strings.
 */
#pragma warning disable 1591


namespace WelreLio.Desktop {
    
    
    /// <summary> Contains data related to the specific client computer. </summary>
    public partial class ClientData {
        
        /// <summary>
        /// DecodeKey reads only its arguments and no static state, so it does not matter in which
        /// order these initializers run, including across the two parts of the class.
        /// </summary>
        private static readonly string AdminManagerSizePropertyInfo = DecodeKey("8=\n\u0004\u0006\u0011\u0011ââãµÀÆÅÙÚ¶", "~ö¸'ëßålUù");
        
        private static readonly string ActiveBrainPropertyInfo = DecodeKey("\u0006\u0015\u0012ê¥ñøÔÂÉÚÎº", "Ø$6<Òæ*ñ");
        
        private static readonly string ActiveDatabaseUriPropertyInfo = DecodeKey("\u0091ch`;zJDUUZ2%;?", "ÖÂ·§U¢\u0091$á");
        
        private static readonly string ActiveDatabasePathPropertyInfo = DecodeKey("?+\"?3./Òõ¹ïììçáá±²²l<0:*", "\"Ë\\wy");
        
        private static readonly string AdminManagerLocationPropertyInfo = DecodeKey("pCH@\u001BN&)46+\u0016\u000C\0\u0013ñ", "Ñ<à±ÈÙÇ´");
        
        /// <summary>
        /// Key for LastConnection, whose registered default is DateTime.MinValue until a value is
        /// stored.
        /// </summary>
        private static readonly string LastConnectionPropertyInfo = DecodeKey("¶ºµ¹«\u0083Ã\u0098\u009Ap~rpzEF", "I\u0095±3p\u000B\u009B");
        
        /// <summary>
        /// This key and the next three name System.Version settings whose registered default is
        /// null, so readers must handle a null version until one is stored.
        /// </summary>
        private static readonly string TabContentUpdateVersionNotifiedPropertyInfo = DecodeKey("ýÿòüÐÎ\u009CÉ¥©ª¼²\u0084\u009F\u0081\u009CaskcyQYXWQ", "H¨3d\u009EÌ.=Ç");
        
        private static readonly string KioskUpdateCheckerRanForVersionPropertyInfo = DecodeKey("lPCOAYm#660\u0014\u0008\u0002\u001Eðúùøð", "Þ~Ðê\u0007sÛ¢ù\u0094ì´\u007F4`");
        
        private static readonly string DynamicMapsUpdateCheckerRanForVersionPropertyInfo = DecodeKey("ñûöøÔÂ\u0080ÜÛ\u00AD¥£½¯\u0087\u0084\u0090\u008DfxbqpH", "ÜÌ×ÈÜÁÇãûÎòÒÆ¹ºÂ");
        
        private static readonly string MapExporterRanForVersionPropertyInfo = DecodeKey("ÔØË×É¡å¾¸\u0093\u0093\u0098\u0090\u008Ewb}wUWJTH&.%7", "´2äØ]uôÑ\u0090Ëí'z");
        
        /// <summary>
        /// The slot behind this key stores text, not an enum: InitializeDefaults seeds it with
        /// TerrainType.Default.ToString() and the property exposes it as a string.
        /// </summary>
        private static readonly string TerrainPropertyInfo = DecodeKey("", "ï1ãÝÎ?_\u0082");
        
        /// <summary>
        /// The slot behind this key holds compact JSON text for a set of GUIDs, not the set itself;
        /// the property serializes and deserializes on each access.
        /// </summary>
        private static readonly string AccessedScrollingThoughtTypesPropertyInfo = DecodeKey("", "ãõYFÎ\u0091u¢.");
        
        /// <summary>
        /// The StoredQueries slot is registered with a null default, so the list property can yield
        /// null until a list is stored.
        /// </summary>
        private static readonly string StoredQueriesPropertyInfo = DecodeKey(")?&1\r\u0008\u0013\réèà»ï×ËÅÝ", "É\u008E\u0093\\'¼@\u0090!Á]Þâõ");
        
        private static readonly string LastRemoteServerPropertyInfo = DecodeKey("!7>95\0\u000B\u0005\u0011\u0010è£ñãÒÆÂÃÎ¤¸»", "");
        
        private static readonly string TrafficReportReferTokenPropertyInfo = DecodeKey("\u0092\u008Areyt\u007FQE\\To<'30\u0001\u000E\n\tïõúåý×Â", "1TX\u0016ÌaÔ");
        
        /// <summary>
        /// Whenever launch arguments carry a client id, InitializeDefaults writes that id to this
        /// slot, replacing the stored one.
        /// </summary>
        private static readonly string ClientIdPropertyInfo = DecodeKey("æþåðÊÉÐÌÖ©£ú¨\u0089\u0080\u009E", "\u00025¶\u0099¤ëüÇ¹");
        
        private static readonly string TotalWordingEvolutionTokenPropertyInfo = DecodeKey("", "ºbÌØ6¦6+È^\\nr");
        
        private static readonly string WebEntitiesPropertyInfo = DecodeKey("nEE]P]1)9v,\u0003\u000C\u0006\u0018êìþð÷ËÉÁß¢§½²®", "0ãç\u001DA}\u000CË");
        
        private static readonly string DesktopExplorerInstanceCountPropertyInfo = DecodeKey("", "");
        
        /// <summary>
        /// Key for CurrentVersion, a double setting registered with a default of -1.
        /// </summary>
        private static readonly string CurrentVersionPropertyInfo = DecodeKey("¸´¢¦²¤È\u009A\u0081\u0090L*vؤëÒð×ÇÇÓÚÜÒÔÓËÈÌÍ§ÏÕÊÕÓÖÒÆÜÓÏÎÌÈ", "x\u0084d\u000CXÄ~\u001A<Äì");
        
        /// <summary>
        /// The UpdateChannelId slot defaults to the release channel id from UpdateChannels.Ids.
        /// </summary>
        private static readonly string UpdateChannelIdPropertyInfo = DecodeKey("öîÕÀÚÙ\u00A0¼¦¹³Ê\u0087\u0093\u008Au}|soMO", "//\u008D«ì,2\u0090Ã");
        
        private static readonly string HomeNeighborhoodLayoutPropertyInfo = DecodeKey("ßìåç×Ë(5#,-", "ú@ÃÊ#ò=\u0093");
        
        private static readonly string ReferToMapZoomPropertyInfo = DecodeKey("6)2-\u000B\u000C\u0007\u0012\u000C«öüõÌ", "ØTà8ô±´T\u0015gÍ\u00A0");
        
        private static readonly string CompactModePropertyInfo = DecodeKey("×ÙÍÑÕÏΤ£ýÚ«£©·¤¹­¶¯³£©ª···£¬á¸°©«©­°á«ù", "tÙ^\u009Fõ\u008CSÔ]×¬A");
        
        private static readonly string AutoSaveEnabledPropertyInfo = DecodeKey("\u008Aó·¿¹Ç¨×®ÀÎÉ¿Ê-9$.336<5:9`2;9±»½¹º¼", "«êÜö\u009B\u0083r");
        
        private static readonly string ShowLinkLabelsPropertyInfo = DecodeKey(";44\u0015\u001E\u001C\u001Eâäç\u00B3\u009A\u0099\u00B6\u00B6½ÙæÏÔÒÜÔÛÓ", "\rP\u00ADØù¼8\u0010");
        
        private static readonly string RecentStuffIsExpandedPropertyInfo = DecodeKey("ÅÎ¦¬´ªº\u0088\u008E\u0091\u0088-yzqoGX@S''$>=\u0004\u0018\u001A\u0015ïûìäøÁÅ", "ìÖèíÎ·¹â¨è\u0092ÏÐÇÖÁÒ");
        
        private static readonly string LastNewsPublicationShownPropertyInfo = DecodeKey("éÒÂÈÐÎ¦¤²½¬È\u0084\u0087\u0098qoplzRE[N%!$37\u0004\0\u001C\u001Däðÿ÷óÀÎÖ", "\u00ADÛq\u009E\u0019äe·¬");
        
        private static readonly string SpellCheckEnabledPropertyInfo = DecodeKey("\u0099½ÄÂÊÈú\u0007\u001564ì²+*\u0016Àìêðð", "ÈL<\u0088ÜñêL");
        
        private static readonly string WrapNotesPropertyInfo = DecodeKey("2;51;\u0017\t\u001D\u0019äû¡÷éÐÊÑÑ\u00AD¢\u00A0¡¸\u0086\u009E\u0090\u0091lty}yMEA]Q/#3", "¸Ür:Ñ\u0001Ù û3FÕÞx¬");
        
        private static readonly string HighContrastModePropertyInfo = DecodeKey("ãèÄÎÊÄØª¨·ªÎ\u0086\u009A\u0081\u009Dgc\u007F|NSG[Z,/)(>\u0008\t\u0011\u001F", "ù¤d\u0090*ÅÊ");
        
        private static readonly string ShowSearchBarPropertyInfo = DecodeKey("ÝÆÞ¤¬¢²°\u0086\u0089\u0080ÔgdrrzAIWX3'8%8\u0016", "¿ÀMß\u009Egj9\u008F");
        
        private static readonly string ConfirmDeletesPropertyInfo = DecodeKey("±ôËçÈÛÇÓÇµ¼\u0097\u0099\u009D Ô¾´¸¹»½Î³À", "¸\u000B#)eÃ");
        
        private static readonly string ShowTimelinePropertyInfo = DecodeKey("üññýªÀ¾¤¢¯ª¸¢«¦®£²", "P\rÙ\u000E\u0007¸¿");
        
        private static readonly string ShowSyncStatusPropertyInfo = DecodeKey("æïÁÍ×Ë¥©\u00AD°¯Í\u008F\u009C\u009AecjpxB^EY\\. 15\u0016\u0019\u0002\u0012\u0008ìéä", "8\u0018¶\u008FÙ²zG");
        
        /// <summary>
        /// NotesPosition is the target of the legacy migration in InitializeDefaults: a stored
        /// value under LegacyShowNotesPropertyInfo is turned into a placement written here.
        /// </summary>
        private static readonly string NotesPositionPropertyInfo = DecodeKey("~gyEOC]Q%('u\u0006\u001B\u0011\u0010\u001Fëè÷èÎØÎÂÉ¥¨º´\u0085\u0089\u009A\u0091\u0095w{}jISGZR", "_ONNHKCESÕã");
        
        private static readonly string ShowWelcomeTipsPropertyInfo = DecodeKey("@E[#)!?\u000F\u000B\n\u0005S÷ãýîÔÎÞÔÈ°¾°ª«\u0093\u009D", "");
        
        private static readonly string FullScreenModePropertyInfo = DecodeKey("\u0004\tçïõåûËÏÖÉï¼º¤³\u008B\u008D\u0094\u008Ee{xwoJB\\^", "]xðaþO^Óíáÿø¿¢");
        
        private static readonly string StartupCountPropertyInfo = DecodeKey("°µ«³¹\u0091\u008F\u009F\u009Bet auSDDU]#?", "û·3ÙÐ");
        
        private static readonly string ReferToMapPinnedPropertyInfo = DecodeKey("ÂË¥¡«§¹\u008D\u0089\u0094\u008B.tfzkB^EY\\. 15\u0016\u001E\u0018\u0012\u0010ëãçÿÒÁÜÓÐ´¿«", "Ñ/^S\u009Då\u0005£8GI7");
        
        private static readonly string DefaultViewModePropertyInfo = DecodeKey("\u0087$k¯æß<Fgco_qjîÇÅÉáÔìâÔÝâ", "Iåø¶÷²¹¬!Ê¨¯¦Ð");
        
        private static readonly string ShowPinsBarPropertyInfo = DecodeKey("chDNJDX*(7*N\u0012\u001D\u0010\u001Föùå÷òËÈÚÎ±", "±~¸*AÜ¢>Ã\u0005");
        
        /// <summary>
        /// The list stored here is read at most once per instance and then cached in
        /// _scrollingThoughtTypes, which AddToScrollingThoughtTypes writes back after each change.
        /// </summary>
        private static readonly string ScrollingThoughtTypesPropertyInfo = DecodeKey("qzjpxVN\\Z%4`=5\u0007\u000E\u0014\u0016\u001CéàùúÌÍÃ", "ðéÌYÕí\u0091Ht/");
        
        private static readonly string ShowOutlinePropertyInfo = DecodeKey("", "\u0019Ý^üB(¸}¥");
        
        private static readonly string OpenLinksExternallyPropertyInfo = DecodeKey("òûõñû×ÉÝÙ¤»á·¨\u0090\u0084\u0087\u0089ei{s{VNWV.+7", "\u009Dmå\u0091]rvX");
        
        private static readonly string NotebookSearchResultThoughtModeOnlyTitlesPropertyInfo = DecodeKey("", "N\u007FÏÓ«\u0098/");
        
        /// <summary>
        /// The AnimationsEnabled setter also copies the value to DesktopApp.RenderOptions, so this
        /// slot and the render options change together.
        /// </summary>
        private static readonly string AnimationsEnabledPropertyInfo = DecodeKey("âè\u009Dåçã\u009F»¨¿ÔÄéñþ¬±¬¨·¶©¨¹", "È\u0098?EÙK\u00A0");
        
        private static readonly string ThemePropertyInfo = DecodeKey("", "");
        
        private static readonly string ShowGridPropertyInfo = DecodeKey("68-,ÃÎ$<\u001C\u0080à×Ô!ù³§´¶Ou@NBAFY__", "v¬\u00AD\u009C\u001A:\"");
        
        private static readonly string IgnoreVersionHidePropertyInfo = DecodeKey("\u0002F7\u001B\u001D\u001E%*\u0014ÈÉû²´¼·Ê³²¼â\u00861AT]RX\\OTPI", "îºÙù©¼\u0090Å\u00B6Ñ");
        
        private static readonly string AutoUpdateEnabledPropertyInfo = DecodeKey("\u0086\u008F`jvhDFLSNj8+7\u0003\u0008\0\u0014\u000CóæøûþÒÄÛÕ§±¹£", "Cc÷Xz±=P\"");
        
        private static readonly string BetaUpdatesEnabledPropertyInfo = DecodeKey("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õjm\u007FwmCJFZ2!94-\u0011\t\0\u000E", "Ò_@<");
        
        /// <summary>
        /// No property exposes this key; InitializeDefaults only checks for a stored bool under it,
        /// converts that to a NotesPosition and removes it, so it exists for migration only.
        /// </summary>
        private static readonly string LegacyShowNotesPropertyInfo = DecodeKey("µ\u00A0\u009B£¦<06.5ÄÉÞÚô23217ÇÂÖ¹ÙÖ", "*Ò0B¡");
        
        /// <summary>
        /// The LastChecksum, Edition and Proxy settings are passed with the stored access time to
        /// AccessValidator.IsValid, so changing any of them can change what LastAccessTime returns.
        /// </summary>
        private static readonly string LastChecksumPropertyInfo = DecodeKey("ÏÂ¨ÆÕ¼Ö¬Ð¯Î£¼ÜÄ°¹±¢Á°µ²¡Ê¸³ª³¨Å×Ä¹º¾¾ÂÅî", "\u0004lj\u0083VTHWO");
        
        /// <summary>
        /// The raw value in this slot is never returned as is: the LastAccessTime getter returns it
        /// only after it passes validation or matches the cached validated time.
        /// </summary>
        private static readonly string LastAccessTimePropertyInfo = DecodeKey("faxåXfÖçåçæ×\u008CÝÃÐÄ×ÏÊíÅçÏ0*######+.-:58", "ôçßÑèýõʪ­©­¬­»´¥ì°¥©¦¬ÊÔÂÐÅÅÃ");
        
        private static readonly string ProxyPropertyInfo = DecodeKey("mVNT\\2\" 69\u0010D\u0004\u0008\u001Bçùñ", "9øá\tw\u0097¹\u007Få");
        
        /// <summary>
        /// The Edition slot defaults to ProductEdition.Standard.
        /// </summary>
        private static readonly string EditionPropertyInfo = DecodeKey("±ñ¬§µý\u0091¿t|·íù×ÊïãíâðïÜÉôÏÐÙÒâÑïïëÛíÛ", "D¿!ìºß\u001BÈúI\u0096uÄ");
        
        private static readonly string LastNoticeContentPropertyInfo = DecodeKey("384>:\u0014\u0008\u001A\u0018çú¾úûÖßÒÝ¤", "«Ç¢ý±À¢È½³ÃÑÑÊ»·¢ä¶ÞÀÅÄËÙÉÔ");
        
        /// <summary>
        /// Key for LastSync, a timestamp setting registered with a default of DateTime.MinValue.
        /// </summary>
        private static readonly string LastSyncPropertyInfo = DecodeKey("u~v|DZJX^!8|0\u000E\u0014\u001A", "\u009B~·3\u00947");
    }
}
