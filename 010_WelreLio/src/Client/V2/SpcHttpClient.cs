/*
 * Sends the media library's remote operations (login, listing, search, upload, album, face and
 * sharing calls) through one ExternalBrainService, with one method per operation. Each method
 * passes an endpoint string through Decode, gives it to CreateRequest, attaches its arguments
 * under names that are also run through Decode, and runs the request with Execute, ExecuteAsync,
 * Send or SendAsync. The typed result goes back to the caller unchanged. Beyond the injected
 * service and settings the class keeps no state, so its methods have no required call order. Every
 * name is decoded again on each call rather than cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Albums;
using WelreLio.Core.Dto;
using WelreLio.Core.Files;
using WelreLio.Core.Models;
using WelreLio.Core.Models.Media;
using WelreLio.Core.Models.Search;
using WelreLio.ExtSys;

namespace WelreLio.Client.V2
{
    /// <summary>
    /// Maps each overridden BrainHttpClientBase operation onto exactly one request. Nothing here
    /// retries, caches or inspects results, and no call is wrapped in try/catch, so status values
    /// and exceptions reach the caller exactly as the service produces them.
    /// </summary>
    public class SpcHttpClient : BrainHttpClientBase
    {
        /// <summary>
        /// Used both to build each request and to run it, by every method in the class.
        /// </summary>
        private readonly ExternalBrainService _brainService;
        /// <summary>
        /// Read only by Login, which sends its DeviceId alongside the credentials.
        /// </summary>
        private readonly ClientSettings _settings;
        /// <summary>
        /// Stores both dependencies as given without null checks, so a null service only shows up
        /// as an exception on the first call that uses it.
        /// </summary>
        public SpcHttpClient(ExternalBrainService brainService, ClientSettings settings)
        {
            _brainService = brainService;
            _settings = settings;
        }

        /// <summary>
        /// Blocking call that sends only the id and returns the status-wrapped flag without looking
        /// at it.
        /// </summary>
        public override KStatusRet<bool> HasContent(Guid id)
        {
            var request = _brainService.CreateRequest(Decode("\\soRN@u/ '6s'\u0005\u0014\u000B=ôìýõçÑÙÄÊ", ""))
                .AddParameter(Decode("toEB\\P$", ""), id);
            return _brainService.Execute<KStatusRet<bool>>(request);
        }

        public override bool getIsLogined()
        {
            // Delegates to the service, so the answer reflects whatever state the service holds;
            // this class keeps no login state itself.
            return _brainService.isLogined();
        }

        /// <summary>
        /// Sends login, password and the configured DeviceId in one request and returns the
        /// CredentialDto to the caller; the returned credential is not stored here.
        /// </summary>
        public override async Task<CredentialDto> Login(string login, string password)
        {
            var request = _brainService.CreateRequest(Decode("ÆùÑÜÔÊó©ª½¸Í¨\u0085\u0083\u0096", "\u000B\u0089÷\t\u0017×"))
                .AddParameter(Decode("ÁÈ§»¾¶³\u0080£\u0081¿ohy{_AHA_2;", "öÁ¯L"), login)
                .AddParameter(Decode("", "*;nø\u000EIZ"), password)
                .AddParameter(Decode("Q@WY_19!?", ""), _settings.DeviceId);
            return await _brainService.ExecuteAsync<CredentialDto>(request);
        }

        /// <summary>
        /// The new name goes out as given, with no trimming or empty check.
        /// </summary>
        public override async Task<KBoolValue> RenameContent(Guid id, string name)
        {
            var request = _brainService.CreateRequest(Decode("", ""))
                .AddParameter(Decode("187+)\u0003", "Ôew\u0092Ò¸l8iÊ5"), id)
                .AddParameter(Decode("", ""), name);
            return await _brainService.ExecuteAsync<KBoolValue>(request);
        }

        /// <summary>
        /// Blocking call that sends only the id and returns the service's KBoolValue.
        /// </summary>
        public override KBoolValue DeleteContent(Guid id)
        {
            var request = _brainService.CreateRequest(Decode("@\u007FS^JDq+,;:O#\u000B\u0019\u0019÷ïÓêþÏÃ", "\u0099NéAîÖ\u008E5äðâ"))
                .AddParameter(Decode(" ;1>0,\u0008", "3Ï6\t\u0013Yde\u001C§ª\u000C"), id);
            return _brainService.Execute<KBoolValue>(request);
        }

        /// <summary>
        /// All eight arguments are handed to AddParameter, including null strings and false flags;
        /// whether empty values are actually sent depends on the request builder. Dates stay
        /// strings and are not parsed here, and continuation is forwarded unchanged, so paging
        /// state is whatever the caller supplies.
        /// </summary>
        public override async Task<ContentListDto> GetContentList(string folder, string filter, string sortBy, string fromDate, string toDate, bool favoritesOnly, bool withDeleted, string continuation)
        {
            var request = _brainService.CreateRequest(Decode("âÝÍ°¨¦\u0097\u008D\u008E\u0099\u0094ÑE\u007FqzVLqT]*9=.", ""))
                .AddParameter(Decode("Ö×\u00A0¡£", "\u008B{\u00A0\u000C.õ¬-*\u009D"), folder)
                .AddParameter(Decode("F\\78%6\u0012\u0003", "ô~\u0005½"), filter)
                .AddParameter(Decode("ùÏßÇÏ\u008C¨½²", "aû\u0094\u00ADÉA±í"), sortBy)
                .AddParameter(Decode("óÇÞÀõ£¤µ", ""), fromDate)
                .AddParameter(Decode("", "¯pûC©]µÚ\u0087Oð"), toDate)
                .AddParameter(Decode("mofksCY@^0", "G-%i%\u0084õ\u00AD\u0088"), favoritesOnly)
                .AddParameter(Decode("", "Îð\u000Fî7ü]\u0015"), withDeleted)
                .AddParameter(Decode("ðþðêëÏÃÓü°¦¥§", "á!Â½Hko\u008DPE\u0004´"), continuation);
            return await _brainService.ExecuteAsync<ContentListDto>(request);
        }

        public override ServerInfoDto GetServerInfo()
        {
            // No parameters are added; the endpoint alone selects what is returned.
            var request = _brainService.CreateRequest(Decode("", ""));
            return _brainService.Execute<ServerInfoDto>(request);
        }

        public override KStatusRet<ContentSearchRes> SearchContent(string query)
        {
            // The query is forwarded unchanged, with no length or empty check.
            var request = _brainService.CreateRequest(Decode("ÝðîÕÏÃôÐ¡¤·ô¥\u008C\u0084±\u008BjaUxAFEYJ\u000C\"55", ""))
                .AddParameter(Decode("", "\u008D«\u0001ëf`ñ"), query);
            return _brainService.Execute<KStatusRet<ContentSearchRes>>(request);
        }

        public override SyncStateDto GetSyncState()
        {
            // Parameterless blocking call.
            var request = _brainService.CreateRequest(Decode("þÑÉ´¬¢\u009B±\u0082\u0085\u0090ÕEldUlDE]I\r!<\"", "\u0017Ö²\rô\u0005wAÞ¨"));
            return _brainService.Execute<SyncStateDto>(request);
        }

        /// <summary>
        /// Reverses the stored strings by XOR-ing each character with a mask built from the key and
        /// the character's position. Only the first four key characters are read, so key needs at
        /// least four characters or the indexing throws, and any later characters have no effect.
        /// Because XOR undoes itself, running Decode on its own output with the same key gives back
        /// the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The four characters are added as int, and the char cast keeps only the low 16 bits.
            // For example, four characters of value 100 give a seed of 400, while four of value
            // 65535 sum to 262140, which wraps to 65532.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is (seed + 7·i) mod 255. That always lies
                // between 0 and 254 and touches only the low eight bits of each char. With seed
                // 400, i=0 gives 145, i=1 gives 407 mod 255 = 152, and i=20 gives 540 mod 255 =
                // 30.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            // ToCharArray returned a copy, so the input string is left untouched and a new string
            // is built.
            return new string(chars);
        }

        public override KStatusRet<string> GetVersion()
        {
            // Parameterless call returning the status-wrapped string.
            var request = _brainService.CreateRequest(Decode("", "^\u0011ùaà:×"));
            return _brainService.Execute<KStatusRet<string>>(request);
        }

        public override KStatusRet<string> GetStorageToken()
        {
            // Explicitly uses GET, unlike the calls that leave the method to CreateRequest's
            // default.
            var request = _brainService.CreateRequest(Decode("ÐïãîúÔáÛÜ«ªÿ\u0090»\u0091ª\u0081\u0095l}UyzgM@_\u0014:#", "f)â\u0011\u00A0\u0094"), RequestMethod.Get);
            return _brainService.Execute<KStatusRet<string>>(request);
        }

        public override TimelineDto GetTimeline(Guid id, DateTime date)
        {
            // The third parameter is fixed at 12 on every call, so callers cannot change it; the
            // DateTime is passed as is, and its formatting is left to AddParameter.
            var request = _brainService.CreateRequest(Decode("ýÐÎµ¯£\u0094°\u0081\u0084\u0097ÔDoeKfHNqW+.957\t\u0005\u0007\u0003", "OdÇ3Þs!"))
                .AddParameter(Decode("E\\TU-\u00035", "Wvnê\u0091`µé"), id)
                .AddParameter(Decode("3;7\0\u0002\u0007.èåê", "¯d\u008F¬\u000B\u008AJ0"), date)
                .AddParameter(Decode("%$\n\u00084\u000BáêëâóÑÁçÝÍµ¤»µ", "sóñü©\u001EX1.¾"), 12);
            return _brainService.Execute<TimelineDto>(request);
        }

        public override KStatusRet<List<Guid>> GetRelatedIds(Guid id, int count)
        {
            // count is not range-checked, so zero or negative values reach the request unchanged.
            var request = _brainService.CreateRequest(Decode("ÐïãîúÔáÛÜ«ªÿ\u0090»\u0091¿\u008A\u0094aY\u007F~pQeWI", "\u0087cÞ¹-u"))
                .AddParameter(Decode("§¾²³\u008F¡\u008B", "YRÄU\u0092\u001C"), id)
                .AddParameter(Decode("ssogh", "\\Enï"), count);
            return _brainService.Execute<KStatusRet<List<Guid>>>(request);
        }

        public override async Task<KStatusRet<string>> CreateShareLink(Guid id, Guid? albumId, LinkScope scope)
        {
            // albumId may be null and is still passed to AddParameter; scope goes as the enum
            // value itself, and the call is awaited through SendAsync.
            var request = _brainService.CreateRequest(Decode("§\u009Eq|tjSIJ]Xm\u000E5#\r\r\u0003\u0001\u000EÔúã", "\u0098Y$Þ\u0019bìF¢+"))
                .AddParameter(Decode("~QKXVv\"", "5ÖX·\u0097\u0003ÃE"), id)
                .AddParameter(Decode("dvlBIGs%", "³\u0002Û~Kaê½èH"), albumId)
                .AddParameter(Decode("\u001B\u0017\u000FãîæÍÙ×Ë", ""), scope);
            return await _brainService.SendAsync<KStatusRet<string>>(request);
        }

        public override async Task<ContentDetailsDto> GetContentDetails(Guid id)
        {
            // Sends only the id and awaits SendAsync for the details object.
            var request = _brainService.CreateRequest(Decode("ýÐÎµ¯£\u0094°\u0081\u0084\u0097ÔDoeZmGDZz!*5$-", "NT$ç\u0011\u0099QH"))
                .AddParameter(Decode("HCYV(\u00040", ""), id);
            return await _brainService.SendAsync<ContentDetailsDto>(request);
        }

        public override async Task<KStatusRet<bool>> ApplyContentAction(Guid id, ContentAction action, List<MediaTag> tags)
        {
            // The whole tags list goes as a single parameter; its encoding is left to the request
            // builder.
            var request = _brainService.CreateRequest(Decode("", "ö|]ôáA\u001F½2ënû"))
                .AddParameter(Decode("", "§[Ö\u0017 "), id)
                .AddParameter(Decode("", "£¡,;\u0011\u0093¦t"), action)
                .AddParameter(Decode("[2&';\u001D\0\t\u0014\u000B\u000Céÿç", ""), tags);
            return await _brainService.SendAsync<KStatusRet<bool>>(request);
        }

        public override async Task<KBoolValue> RestoreContent(Guid id)
        {
            // Sends only the id through ExecuteAsync.
            var request = _brainService.CreateRequest(Decode("PocnzTa[\\+*\u007F\u0004;\u000B\u0008%\u001FóáéÿþÅßÛÖ®\u008B§»·", "õ2\u0007ÓöMH~¤\u000Fz¦:æ"))
                .AddParameter(Decode("", "Í=\u0086Y\u001Cf\u0080®Q(F|ü"), id);
            return await _brainService.ExecuteAsync<KBoolValue>(request);
        }

        public override async Task<KBoolValue> CreateFolder(string path)
        {
            // The path is forwarded verbatim, with no separator or empty check.
            var request = _brainService.CreateRequest(Decode("ê¥µ¸°®¯\u0085\u0096\u0091c(]prGzPKL1\"&?0\u000C\u0003\u0012\nÀáòóÍ", "dª\u0096\u0014Î"))
                .AddParameter(Decode("ãîÁÙÜØ\u00AD¢", "£0rPÌï"), path);
            return await _brainService.ExecuteAsync<KBoolValue>(request);
        }

        public override ContentFileDto GetFileChunk(Guid id, long offset, int length)
        {
            // Uses PUT. offset is a long and length an int, and neither is checked, so negative
            // values reach the request unchanged.
            var request = _brainService.CreateRequest(Decode("õÈÆÍ§»\u009C¸¹\u008C\u008FÜ½g}CrlSIAi8&,\u00128\u0008\u001F\u0013:èòàþ", "MµNU\u0080e¿Ü4\u0007C¥¤ë"), RequestMethod.Put)
                .AddParameter(Decode("UTZX\u000B-", "$²5\u001A, "), id)
                .AddParameter(Decode("", "Æ6Wt¿á\u0080a"), offset)
                .AddParameter(Decode("", ""), length);
            return _brainService.Execute<ContentFileDto>(request);
        }

        public override async Task<ContentFileDto> GetFileAsync(Guid id)
        {
            // PUT with the id as the only parameter, awaited through SendAsync.
            var request = _brainService.CreateRequest(Decode("", ""), RequestMethod.Put)
                .AddParameter(Decode("hcyvHdP", ""), id);
            return await _brainService.SendAsync<ContentFileDto>(request);
        }

        public override ContentListDto GetContentByType(FileContentType type)
        {
            // The enum is cast to int first, so the number is sent rather than the member name; a
            // member with value 2 goes out as 2.
            var request = _brainService.CreateRequest(Decode("", "åÌmÐ\u008F`\u0007"), RequestMethod.Post)
                .AddParameter(Decode("ðõáãõÇÏÃìÆ¶¨", "j\u009A\nqw\u0089ð"), (int)type);
            return _brainService.Execute<ContentListDto>(request);
        }

        public override FaceInfoDto GetFaceInfo(Guid id)
        {
            // Blocking POST carrying only the id.
            var request = _brainService.CreateRequest(Decode("õÈÆÍ§»\u009C¸¹\u008C\u008FÜ½g}Svr@BW[3\u001B68>-\u0005\u0014\u0016", ""), RequestMethod.Post)
                .AddParameter(Decode("Ø³©¦¸\u0094\u0080", "¼\u0098\u0007^¥"), id);
            return _brainService.Execute<FaceInfoDto>(request);
        }

        public override KStatusRet<Album> SaveAlbum(Guid id, AlbumInfo info, Dictionary<Guid, ContentItem> items)
        {
            // AlbumInfo and the whole dictionary each travel as one parameter; how these objects
            // are encoded is up to the request builder.
            var request = _brainService.CreateRequest(Decode("", ""), RequestMethod.Post)
                .AddParameter(Decode("ùÐÈÙÙ÷¡", "Ü%l-¥V\u0090ù\n\u0094"), id)
                .AddParameter(Decode("jxiM_Kh5\"<,", "Oó/\u009CüIÔâ8\n`ð\u0007*"), info)
                .AddParameter(Decode("", "ÀÈ[O¦\u0095\u0019=\u001Aé¢÷{JÃL\u001F\u0005~\u00ADÀ"), items);
            return _brainService.Execute<KStatusRet<Album>>(request);
        }

        public override KBoolValue SetContentDescription(Guid id, string description)
        {
            // The description is sent as given; null or empty text is not filtered.
            var request = _brainService.CreateRequest(Decode("\u0002=-\u0010\u0008\u00067íîùô±öÙÑ×¨¼\u009C¯³\u0087®\u0080\u008Bnz]smKYF", "H\u0011ì\u000B\u0089v"), RequestMethod.Post)
                .AddParameter(Decode("ÓÞÀÖõ§", "£Êu¼u\t"), id)
                .AddParameter(Decode("\u0091\u0083`oalvIC", "¾\u0087eIßîIµ\u008B"), description);
            return _brainService.Execute<KBoolValue>(request);
        }

        public override KStatusRet<List<ContentFolder>> GetFolders()
        {
            // POST with no parameters.
            var request = _brainService.CreateRequest(Decode("", "¡@þVÀµX\u008Cc"), RequestMethod.Post);
            return _brainService.Execute<KStatusRet<List<ContentFolder>>>(request);
        }

        public override KBoolValue MoveContent(Guid id, Guid folderId, string name)
        {
            // Sends the content id, the target folder id and a name as three separate parameters.
            var request = _brainService.CreateRequest(Decode("äÛ·º¶¨\u00AD\u0087\u0088\u009F\u009E*M`iNKFWI!\u000C=6\u0007\u000B\u000B6\u001DïïÿüþÔ", "eñ×\u0088=°x¬\u0018"), RequestMethod.Post)
                .AddParameter(Decode("%<45\r#\u0015", "g\u0015º\u0010v¼"), id)
                .AddParameter(Decode("\u0087®\u0083\u0089m>RoU@@DT>*&0\u000F\t'\u0011", "(ÈÞ\u0019\u008A§\ni"), folderId)
                .AddParameter(Decode("", "Sgy\u0088e\u000C\u0097#ìA2"), name);
            return _brainService.Execute<KBoolValue>(request);
        }

        public override KBoolValue AnalyseFaces(Guid id)
        {
            // Blocking POST with the id only; the result is just the KBoolValue.
            var request = _brainService.CreateRequest(Decode("\u001E1)\u0014\u000C\u0002;\u0011âåðµåÁÜ×Î·¤±°\u0081\u0093\u008B²\u0093kl~|cFBPR'+#", "/rbIýàÃ\u0080Ú\u0003J"), RequestMethod.Post)
                .AddParameter(Decode("ofzKGyS", "?ò\u000EÌ·¶§ì\u008C"), id);
            return _brainService.Execute<KBoolValue>(request);
        }

        public override async Task<KStatusRet<DateTime>> LinkContent(Guid id, Guid targetId)
        {
            // Sends both ids through SendAsync and returns a status-wrapped DateTime.
            var request = _brainService.CreateRequest(Decode(";\n\u0004\u000BáùÞöÇÎÍ\u009Aû¦¾\u0090¬«\u0087\u008E\u009C\u0096fdeUpBDRR'-\u00146*\08\u001A\u0017ä", ""), RequestMethod.Post)
                .AddParameter(Decode("", ""), id)
                .AddParameter(Decode("DXG[\" \"33\u0010\"\u0016", "pÛÎ\nÈÚS"), targetId);
            return await _brainService.SendAsync<KStatusRet<DateTime>>(request);
        }

        public override async Task<ContentFileDto> CopyContent(Guid id, Guid targetId)
        {
            // Uses PUT and returns a ContentFileDto rather than a plain flag.
            var request = _brainService.CreateRequest(Decode("Rm}`xVg]^)$a\u00129\u0017+\u0005\u000C\u001EååùþÌÝöÞÒ\u00A0", "\u0017N\u001D~>ä"), RequestMethod.Put)
                .AddParameter(Decode("÷îÂÃßñÛ", "1oº:\u009BëÊÂ"), id)
                .AddParameter(Decode("", "\u0002Ã4®*[yL>"), targetId);
            return await _brainService.SendAsync<ContentFileDto>(request);
        }

        public override KBoolValue QueueContent(Guid id)
        {
            // Blocking POST carrying the id only.
            var request = _brainService.CreateRequest(Decode("[jdkAY~V'.-z\u000E\u0006\u0007\u001E\u000E\u001AÃõàþÐÇÑÛÿ¦¯¼¯\u008F\u009C", "HûIz\u00943%\u001B\u0086ïÂC"), RequestMethod.Post)
                .AddParameter(Decode("", ""), id);
            return _brainService.Execute<KBoolValue>(request);
        }

        public override KBoolValue UploadContent(Stream stream)
        {
            // The stream is attached with AddFile and sent with the blocking Send. It is not
            // rewound or disposed here, so the caller keeps ownership of it.
            var request = _brainService.CreateRequest(Decode("NAYD\\2\u000B!25\0E\"\r\u001DëäàßËÈ×ÙÑ¶¸º¹£\u009D\u0081\u0092\u0091`", "EÕ\u0090q³\u0015à¿\r"), RequestMethod.Post)
                .AddFile(Decode("Uq~AC[H6 3\u0015+\u000B\u0008\u001F\u001F¯òææ", ""), stream);
            return _brainService.Send<KBoolValue>(request);
        }

        public override KStatusRet<ContentItem> UpdateAlbumItems(Guid id, Guid albumId, AlbumInfo info, SortOrder order, List<Guid> itemIds, bool replace)
        {
            // Six parameters are added, with replace before itemIds; itemIds is passed as one
            // list, and it is not checked for null or duplicates here.
            var request = _brainService.CreateRequest(Decode("\u007FVH7-=\u001A2\u0003\u0002\u0011VÉéçáõÂÆØÂÚ\u0095´º¸", ""))
                .AddParameter(Decode("\u001D\u000C\u0012àÃõ", ""), id)
                .AddParameter(Decode("ZM'$:\u0012\u0006", ""), albumId)
                .AddParameter(Decode("*8)\r\u001F\u000B(õâüì", ""), info)
                .AddParameter(Decode("üïóÇáÝÛ\u0094¾¾°", "m¿\u0091Ð`Ë:½FsÓ"), order)
                .AddParameter(Decode("\u0098\u008BLni}hpS_[", "?Ê\u0087`éäkm"), replace)
                .AddParameter(Decode("FZA] \"<=1\u0012\u001E \u0014ÐìæòìÑ", "ö\u0013¤x\u000F"), itemIds);
            return _brainService.Execute<KStatusRet<ContentItem>>(request);
        }

        public override KBoolValue UploadChunk(Guid id, byte[] data, int index, int length, long totalSize)
        {
            // data and length go together into AddBytes, tagged UploadKind.Image, apart from the
            // named id, index and totalSize parameters. Nothing here checks length against
            // data.Length or index against totalSize.
            var request = _brainService.CreateRequest(Decode("\u001E1)\u0014\u000C\u0002;\u0011âåðµöÚÆÂØ\u0087§»¼\u008E\u0093½\u008C\u0092gOwuTFm]I-!", "VÎ\u008A\u009DYÚÖ"), RequestMethod.Post)
                .AddBytes(UploadKind.Image, data, length)
                .AddParameter(Decode("\u008Byim\\x", "¡Ë\u0012y>\u000CR\u0007Ö"), id)
                .AddParameter(Decode("", "tTe¥Ià\u0089÷}"), index)
                .AddParameter(Decode("ûùéÅÇðÀ´¢½\u0086¹\u008D\u009E", ""), totalSize);
            return _brainService.Execute<KBoolValue>(request);
        }

        public override KBoolValue SetModifiedTime(Guid id, long milliseconds)
        {
            // milliseconds is sent as a raw long; no DateTime conversion happens here.
            var request = _brainService.CreateRequest(Decode("HG[FRL\t#43\u0002G&\u0018\u0014ðâóõÉÝËöÐª¯¿¬\u008C\u009F\u0083\u0097¿ffey", "Iy%3\u000C\u0011ü>"), RequestMethod.Post)
                .AddParameter(Decode("²±¡µ\u0094\u0080", "¹gÔË2Vqg$Ì"), id)
                .AddParameter(Decode("", "»/ÉA¦\u0082#\u001CR"), milliseconds);
            return _brainService.Execute<KBoolValue>(request);
        }

        public override KBoolValue RateContent(Guid id, int rating, string comment)
        {
            // rating is not range-checked, and comment may be null; both are forwarded as given.
            var request = _brainService.CreateRequest(Decode("vIAL$:\u00039:\r\u0008]?ééïùõÙÏòÔÖ££\u00A0\u0088\u009B\u0087\u0093³\u009Bjyu", "TV÷\u0082Gæf"), RequestMethod.Post)
                .AddParameter(Decode("", "\u00A0\u0089±÷\u000Fh"), id)
                .AddParameter(Decode("", "mÕÔÎÞr\u0083"), rating)
                .AddParameter(Decode("Ö¦ü", "Ñ«3\u000B!\u001Dsdp³'\u0085"), comment);
            return _brainService.Execute<KBoolValue>(request);
        }

        public override ContentMetaDto GetContentMeta(Guid id)
        {
            // Sends only the id through the blocking Execute.
            var request = _brainService.CreateRequest(Decode("", ""))
                .AddParameter(Decode("\u001E\r\u0015áÀô", "³ JOd\u0018\u001D"), id);
            return _brainService.Execute<ContentMetaDto>(request);
        }

        public override KBoolValue MarkFavorite(Guid id)
        {
            // Sends only the id; the result reports through KBoolValue.
            var request = _brainService.CreateRequest(Decode("sB\\CY1\u0006>?6\u0005B7\u0014ïäùãÍÜÂÐê®¡¡¢®", "ê\u0088y3ÈTëÌ\u008C¥\u007Fq <"))
                .AddParameter(Decode("ûöøþíÏ", "æ\u0001\u000B\u0095¼\u00A0ÔO"), id);
            return _brainService.Execute<KBoolValue>(request);
        }

        public override KStatusRet<AlbumItem> MaskItemDeletion(Guid id, bool isDeleted)
        {
            // The isDeleted flag is sent alongside the id, and the affected AlbumItem comes back
            // inside the status wrapper.
            var request = _brainService.CreateRequest(Decode("vIAL$:\u00039:\r\u0008]?ééïùõÙÏâÁÑ¥", ""))
                .AddParameter(Decode("\tøæìßù", ""), id)
                .AddParameter(Decode("", "\\n½1{ÎµPöÆ_\u001Dm\u000C"), isDeleted);
            return _brainService.Execute<KStatusRet<AlbumItem>>(request);
        }

        public override KStatusRet<FaceGroupDto> GetFaceGroups(PeriodFilter filter)
        {
            // The PeriodFilter object is passed whole as one parameter.
            var request = _brainService.CreateRequest(Decode("TkgjFX}WX/.{\u001C\u0007\u001D1\u0002\níéýîÈËÎÂØ\u00A0\u009E¢½\u0081\u0093\u008B¼\u0092bd", ""))
                .AddParameter(Decode("cgfhQCSMK/\":\u0018\n\u0008\u001E\u0019\u001Bé", "rõGW\u009FCØ\u0012[¨"), filter);
            return _brainService.Execute<KStatusRet<FaceGroupDto>>(request);
        }

        public override KStatusRet<FaceGroupDto> FindFaceGroups(PeriodFilter filter, bool withUnknown, bool refresh)
        {
            // Uses the blocking Send rather than Execute, with the filter and both flags as
            // parameters.
            var request = _brainService.CreateRequest(Decode("", ""))
                .AddParameter(Decode("ÇÃÂÌÍ¯¯¡¯\u008B\u0086\u009E´\u0096gcz~N", "]Æm\u0012ZPÂèìÏ*ã"), filter)
                .AddParameter(Decode("ÉÉÜæØ¶»·\u00AD\u0095\u0086\u0082¹\u0095gn|jE", "ët5\u000C\u0019å\u0093Õ"), withUnknown)
                .AddParameter(Decode("æåÍÅÂÖì°\u00A0¼´¸\u0086¥\u0097\u009Eeu", ""), refresh);
            return _brainService.Send<KStatusRet<FaceGroupDto>>(request);
        }

        public override KStatusRet<FaceClusterDto> GetFaceClusters(bool includeHidden)
        {
            // The includeHidden flag is the only parameter.
            var request = _brainService.CreateRequest(Decode("qLBA[7\0<=\u0008\u000B@#\ràêæüáÄÍÚÉ\u00AD¾\u0082¬¾\u0092\u0098\u0087", ""))
                .AddParameter(Decode("uPkRLV0(", "\u000BN[gî"), includeHidden);
            return _brainService.Execute<KStatusRet<FaceClusterDto>>(request);
        }
    }
}
