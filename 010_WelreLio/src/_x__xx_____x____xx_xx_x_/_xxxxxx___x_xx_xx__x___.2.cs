/*
 * Moves user and brain records between the database and metadata files. The private import method
 * gets user and brain metadata lists from a helper for a root directory. It adds users not yet
 * stored, adds a brain entity for each brain entry and merges that entry's access pairs in memory.
 * It creates a record for each brain id not found, then adds the collected access entries and
 * calls the database once before logging counts. The export method writes one serialized file per
 * stored brain and per user, and the remaining methods make sure a local server row exists and
 * pick a default server, preferring a static server when one is set.
 */
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_;
using WelreLio._x__xx_____x____xx_xx_x_._xx_xx__xx____x_xxxxx_xx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xx___x_;
using WelreLio._xxxxxxx_xx___xxxx___;
using WelreLio._xxxxx_xxxx__x_xx____x._xxx__x__x_x_x;

namespace WelreLio._x__xx_____x____xx_xx_x_;

public partial class _xxxxxx___x_xx_xx__x___ : IClientLogic
{
    #region Non-Public Methods

    /// <summary>
    /// Works on the caller's open database and does not dispose it. The helper's result gates the
    /// whole import: on false nothing is added, the failure is logged with the root path, and the
    /// method returns before touching the database.
    /// </summary>
    private void _xx___xxxxx__xx_x_x_xx_x(___xx_x___xx___xxxx__xx database)
    {
        if (!_xx_x_x_xxxx__x_x__x_x_x(___xx___xx______xx_xxxx._x_______xx__xx__xx___x_(), out List<_xx__xx_xx__x__xx_x_x__x>? userMetaDataList, out List<_x____xxx_xx___xx__x___> brainMetaDataList))
        {
            __xx_x_xx__x___x__x_x___._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("SK\u000B_\\4&n1=\u0017\u000BQ\u001E\u0010óãð»ÃÝ\u0090", "µÎz\u001Eþ²Õ\t¥") + ___xx___xx______xx_xxxx._x_______xx__xx__xx___x_() + ___x_xx_xx_x_xxxxxxxx_x_("ß", "\r1`SeP²\u00AD"), []), 550);
            return;
        }

        // Logs both list counts; from here userMetaDataList is used as non-null because the helper
        // returned true.
        __xx_x_xx__x___x__x_x___._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("󝧶󛞅󜷦󞕌󗋦󭽃󘞈", "ccvPv") + ___xx___xx______xx_xxxx._x_______xx__xx__xx___x_() + ___x_xx_xx_x_xxxxxxxx_x_("󒘙󛭓󘇛くꁒ", "dffUh") + userMetaDataList.Count + ___x_xx_xx_x_xxxxxxxx_x_("T\u0019ðèùùÚÄØÒ\u0080á", "nê±iB}") + brainMetaDataList.Count, []), 554);

        // These counters feed only the summary log at the end.
        int addedUsers = 0;
        int addedBrains = 0;
        int addedBrainRecords = 0;
        int addedAccess = 0;
        // Filled after the user loop; access entries stay in this in-memory list until every brain
        // entry has been processed.
        List<_xx__x_x_x____x_xx__x___> accessEntries;
        foreach (_xx__xx_xx__x__xx_x_x__x userMetaData in userMetaDataList)
        {
            // Matches existing users by UserId; SingleOrDefault throws if two stored users share
            // that id, which ends the import with an exception.
            __x__xxx__xxx_x___xxxxx_ user = database._xxx__x__xxx__xx_xx_x_<__x__xxx__xxx_x___xxxxx_>().SingleOrDefault(existingUser => existingUser._x_xxx___xxx___xxx_x___x == userMetaData.UserId);
            if (user == null)
            {
                // New users get a fresh Guid as key and the local server id constant. An existing
                // user is left unchanged, so metadata changes for known users are not applied.
                user = new __x__xxx__xxx_x___xxxxx_
                {
                    ___x_x__xxxx_xxx_xxxxx__ = Guid.NewGuid(),
                    _x_xx_x__x___xxxx_x_x_ = __x_x__xxx_xxxx__x_x_x._xxx_x_x_x_xxx_x__x_xxx,
                    _x_xxx___xxx___xxx_x___x = userMetaData.UserId,
                    _x_xx______x_x_xx__xxxx_ = userMetaData.Username,
                    _xx_xx____xx__x_x_x__xx_ = userMetaData.EmailAddress,
                    _xxxxx__xx_x_xx__x___xxx = userMetaData.FirstName,
                    _x__xxx_x____xxx___x____ = userMetaData.LastName,
                    _x_x_____x__x_x____x = userMetaData._x__xxxxx__xxx______xxxx
                };
                database.__xx_x___x__x_xx___xx___(user);
                addedUsers++;
                __xx_x_xx__x___x__x_x___._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("󞚉󔂊󑧫󡑿󩇱󔳸󫪈󟲸󗠀󔋡󛀅󴫁󣓰󚠏󟉉\u1aafኻ􅙚҇", "fhIhe") + user._x_xxx___xxx___xxx_x___x + ___x_xx_xx_x_xxxxxxxx_x_("o~", "ºGhäï") + user._x_x_____x__x_x____x + ___x_xx_xx_x_xxxxxxxx_x_("", "naoAv") + user._xx_xx____xx__x_x_x__xx_, []), 581);
            }
        }

        accessEntries = [];

        foreach (_x____xxx_xx___xx__x___ brainMetaData in brainMetaDataList)
        {
            // Unlike users, a brain entity is created for every metadata entry without looking for
            // an existing one, so importing the same entries twice adds the brains again.
            ___xx_x__xx__x__xxx___x_ brain = new()
            {
                ___x_x__xxxx_xxx_xxxxx__ = Guid.NewGuid(),
                _x_x_x___xx__x___xxx__ = brainMetaData.BrainId,
                __xx_xx_xx____xx_x_xx_xx = brainMetaData._______xxxx_x___xx__x,
                _xxx__x_xxx_____xx_xx_x = brainMetaData._xx___x__xxxxx__x_xxx_xx,
                __xx_x__x______x_____x = _x__xx_xx___xxx___x_xxx.__x_xxxx_x_xx_xx_xxx____
            };
            database.__xx_x___x__x_xx___xx___(brain);
            addedBrains++;
            __xx_x_xx__x___x__x_x___._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("󒼥󪱀󓘐󘎱󬗊򧱄򋎟󪗭󳳍󛛉󔡽󒖯󢀺󶡁󒶜󢘦셣큈񘤅òú", "cajKc") + brain._x_x_x___xx__x___xxx__ + ___x_xx_xx_x_xxxxxxxx_x_("\u008A\u0099", "=\u0081îü#") + brain._xxx__x_xxx_____xx_xx_x + ___x_xx_xx_x_xxxxxxxx_x_("G[\\öùôê¥\u0086", "ú\u008B\u0099Ne3") + brain.__xx_xx_xx____xx_x_xx_xx, []), 601);

            // BrainAccess maps a Guid key to an int that is cast to the access enum; a C# enum
            // cast does not check that the int is a defined value.
            foreach (KeyValuePair<Guid, int> pair in brainMetaData.BrainAccess)
            {
                // Searches only entries collected during this import, keyed by the pair's Guid
                // plus BrainId. Two metadata entries with the same BrainId therefore merge their
                // access instead of duplicating it, and stored access rows are not consulted.
                _xx__x_x_x____x_xx__x___ access = accessEntries.SingleOrDefault(entry => entry._x_xxxxx__xx__x_x_xx____ == pair.Key && entry.____xx_xxx_xx_x_xxxx_x__ == brainMetaData.BrainId);

                if (access == null)
                {
                    access = new _xx__x_x_x____x_xx__x___
                    {
                        ___x_x__xxxx_xxx_xxxxx__ = Guid.NewGuid(),
                        _x_xxxxx__xx__x_x_xx____ = pair.Key,
                        ____xx_xxx_xx_x_xxxx_x__ = brainMetaData.BrainId,
                        _x_x_xx____xxxxx_xx___xx = (__x__xx__x_xxxxxx_xx__x._x_xxx_xxx__x_x_x_x_)pair.Value
                    };

                    accessEntries.Add(access);
                }
                else
                {
                    // Later pairs overwrite earlier ones. If entries for brain B give key K the
                    // value 1 and later 2, one entry with value 2 is added.
                    access._x_x_xx____xxxxx_xx___xx = (__x__xx__x_xxxxxx_xx__x._x_xxx_xxx__x_x_x_x_)pair.Value;
                }
            }

            // Looks for the brain record in two steps, first through this class's lookup and then
            // by key. It creates one, using the metadata BrainId as its own key, only when both
            // return null.
            _xx__xxx_xxxxx___xxx_xxx brainRecord = this._x_x_x___x_x__xxx_______(database, brainMetaData.BrainId);

            if (brainRecord == null)
            {
                brainRecord = database.__x_xx________xxxx_x_x_x<_xx__xxx_xxxxx___xxx_xxx>(brainMetaData.BrainId);

                if (brainRecord == null)
                {
                    brainRecord = new _xx__xxx_xxxxx___xxx_xxx
                    {
                        ___x_x__xxxx_xxx_xxxxx__ = brainMetaData.BrainId,
                        ________xxxx_x____xxx_xx = __x__xx__x_xxxxxx_xx__x.___xx_xx__x__xx_xx__xx_x.___xx_x__x___xx__xxx_xxx
                    };

                    // Counted apart from brains because an existing record is reused rather than
                    // added.
                    database.__xx_x___x__x_xx___xx___(brainRecord);
                    addedBrainRecords++;

                    __xx_x_xx__x___x__x_x___._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("􀣼􀙻򯠵", "iicQJ") + brainRecord.___x_x__xxxx_xxx_xxxxx__, []), 641);
                }
            }
        }

        // Access entries are added only after every brain entry has been handled, once per merged
        // key and brain pair.
        foreach (_xx__x_x_x____x_xx__x___ access in accessEntries)
        {
            database.__xx_x___x__x_xx___xx___(access);
            addedAccess++;

            __xx_x_xx__x___x__x_x___._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("􄧜􅅌􂓶󮇅퓎􁷧򭜼򦤿相화򄀔퓘墠̔񪱟ᨴ񼥫줯ﷆ＾␂̽" +
                          "󰳁錩鳾󜒄񹠁━螊񽶄☧󾗍쭂󍂗ﲓ㽀év􍠝≍둉꣠", "eeedw") + access.____xx_xxx_xx_x_xxxx_x__ + ___x_xx_xx_x_xxxxxxxx_x_(" fmvyPY^J\u0005f", "´q\u000BÎ\u0098\u0082´Ù\"kÛ\u009Aâ") + access._x_xxxxx__xx__x_x_xx____, []), 650);
        }

        // Called once, after all adds and before the summary. An exception in any loop above
        // propagates and skips this call.
        database.__xxx_xxx_x_xx__xx_();

        __xx_x_xx__x___x__x_x___._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("􁧠", "eckEm") + addedUsers + ___x_xx_xx_x_xxxxxxxx_x_("􂏒򓙦못ౙ𐒆􋛧󰫂큷", "bdeKd") + addedBrains + ___x_xx_xx_x_xxxxxxxx_x_("􇬺필􃋭Å㍜얌Ӑ녔", "annso") + addedBrainRecords + ___x_xx_xx_x_xxxxxxxx_x_("􃲓􄰲α浥", "coocT") + addedAccess, []), 655);
    }

    #endregion
    #region Public Methods

    /// <summary>
    /// Each brain and user has its own try block, so a failure is logged with that item's id and
    /// the loop goes on to the next one. The database is opened here and disposed when the using
    /// block ends.
    /// </summary>
    public void _xx__xx___xx______xxxxxx()
    {
        using (___xx_x___xx___xxxx__xx database = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____())
        {
            foreach (___xx_x__xx__x__xxx___x_ brain in database._xxx__x__xxx__xx_xx_x_<___xx_x__xx__x__xxx___x_>())
            {
                try
                {
                    string brainName = ___xx_x_x_xxxxx__x_x_xx_(brain.__xx_xx_xx____xx_x_xx_xx);
                    string brainPath = ____x__x_x_xx__xx___x_x_(brain.__xx_xx_xx____xx_x_xx_xx, brain._x_x_x___xx__x___xxx__);

                    // Builds the brain description from the stored fields and the computed name
                    // and path, passing the enum's default value and true as the last two
                    // arguments. Its flag decides whether the brain is skipped.
                    ______x_x___xx______xx brainInfo = new(brain.__xx_xx_xx____xx_x_xx_xx, brainName, brain._x_x_x___xx__x___xxx__, brainPath, default(__x__xx__x_xxxxxx_xx__x._x_xxx_xxx__x_x_x_x_), true);

                    if (brainInfo.___x_x_x_x_xx___xxx_xxxx)
                    {
                        continue;
                    }

                    string metaDataPath = Path.Combine(_xx___x_x____x__x____xxx._x_xxxx__x_xxx_x____xx(brainInfo), _x____xxx_xx___xx__x___.__xx_x_x_xxxxxxx_____x);

                    // Only BrainId and the access map are filled here.
                    _x____xxx_xx___xx__x___ brainMetaData = new()
                    {
                        BrainId = brain._x_x_x___xx__x___xxx__
                    };

                    foreach (_xx__x_x_x____x_xx__x___ access in ___xxx_x____x_xx_x_____.__x___________x______xx_(brain._x_x_x___xx__x___xxx__))
                    {
                        // Indexer assignment keeps the last value for a repeated key instead of
                        // throwing. The enum is stored as its int value, the same form the import
                        // casts back.
                        brainMetaData.BrainAccess[access._x_xxxxx__xx__x_x_xx____] = (int)access._x_x_xx____xxxxx_xx___xx;
                    }

                    // The file is written only when its folder already exists. No folder is
                    // created for brains, unlike for users below.
                    if (Directory.Exists(Path.GetDirectoryName(metaDataPath)))
                    {
                        File.WriteAllText(metaDataPath, __x_x_x_xxxx_x____x__xxx.___x_xx___x_xx___xx_xx_x(brainMetaData));
                    }
                }
                catch (Exception exception)
                {
                    __xx_x_xx__x___x__x_x___._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("'\u0003T\u001EúêõçêÌÃÝ\u009A¶©¼ö¾\u0085\u009E\u0095\u0091u(x~tHN\u0012M2>';;C\u001E\u001EX\u0008ôäàþ\u0082ÄÕÃßå¨²®\u0080È\u0089\u0099\u008F%o\u007FsDF[tO%\"<y", "õ\u0082Ë\"âK²)") +
                    brain._x_x_x___xx__x___xxx__ + ___x_xx_xx_x_xxxxxxxx_x_("ÎÇ", "\u00050\u0008£dð9J\u008Fc\nÙj÷") + exception, []), 695);
                }
            }

            foreach (__x__xxx__xxx_x___xxxxx_ user in database._xxx__x__xxx__xx_xx_x_<__x__xxx__xxx_x___xxxxx_>())
            {
                try
                {
                    // Each user's file goes in a subfolder, named by a user field, under the same
                    // root path the import passes to its helper.
                    string userMetaDataPath = Path.Combine(Path.Combine(___xx___xx______xx_xxxx._x_______xx__xx__xx___x_(), user._x______x__x_xx_xxxx_), _xx__xx_xx__x__xx_x_x__x.__x___x_xxxxxxx____xxxxx);

                    _xx__xx_xx__x__xx_x_x__x userMetaData = new()
                    {
                        UserId = user._x_xxx___xxx___xxx_x___x,
                        Username = user._x_xx______x_x_xx__xxxx_,
                        EmailAddress = user._xx_xx____xx__x_x_x__xx_,
                        FirstName = user._xxxxx__xx_x_xx__x___xxx,
                        LastName = user._x__xxx_x____xxx___x____
                    };

                    // Creates the folder first, since File.WriteAllText throws when the directory
                    // is missing.
                    Directory.CreateDirectory(Path.GetDirectoryName(userMetaDataPath));
                    File.WriteAllText(userMetaDataPath, __x_x_x_xxxx_x____x__xxx.___x_xx___x_xx___xx_xx_x(userMetaData));
                }
                catch (Exception exception)
                {
                    __xx_x_xx__x___x__x_x___._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(___x_xx_xx_x_xxxxxxxx_x_("􂛁򉸫슬밂࿃≜包餎画切넻헯䍜족ꂻຓꪒ하󺱝支⥐䨽儯燂󳰢옏󭴛󺝃줊᝚⣣ָ􄞭Л󨪾􈳭񽢰馌󈮢ਰ󠨀榎겍ꗈ퀹罳窞꛴񼳳󮏷ߞ摜糥䜀󀇌ݼྍ릚ቮ臱󸌾ےڐ枷鎺깽腁퐈꤭ܺȘ࡜螱򋉶󃘉醧󺣑ᆚퟃ񼐑塞؍透󰗑ⷱꋿᇌ피翿󄧰௺ཻ󀀢粻쿞늒̉᪥夀큻余㈪񽜫枮󏜞밻뿲肇񷹰퍼큟쑩󱙵Ђ󙝱煒󙆗봞鏞󞺑󘘭逛᳠翜ୁ塿暰म쿨ᦝᬀ菈󑚂󉅆백歠ⅎ񂀧봭򍐢捚", "jkkjH") +
                    user._x_xxx___xxx___xxx_x___x + ___x_xx_xx_x_xxxxxxxx_x_("\u0019\u001E", "-\u001Bµ9@#¿") + exception, []), 721);
                }
            }
        }
    }

    /// <summary>
    /// Makes sure a server row with the local id exists, then returns the number of servers read
    /// before any insert.
    /// </summary>
    public int _x____x_xxx_xx__x_xxx_x()
    {
        using ___xx_x___xx___xxxx__xx database = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____();

        List<__x_x__xxx_xxxx__x_x_x> servers = database._xxx__x__xxx__xx_xx_x_<__x_x__xxx_xxxx__x_x_x>();

        // SingleOrDefault throws if more than one stored server has the local id.
        __x_x__xxx_xxxx__x_x_x localServer = servers.SingleOrDefault(server => server.___x_x__xxxx_xxx_xxxxx__ == __x_x__xxx_xxxx__x_x_x._xxx_x_x_x_xxx_x__x_xxx);

        if (localServer == null)
        {
            // A missing local server is created with the local id and the same status constant
            // that the update below assigns.
            __x_x__xxx_xxxx__x_x_x newServer = new()
            {
                _xxxxxx_x___xxxx___x____ = ___x_xx_xx_x_xxxxxxxx_x_("󬬜񾗻詅", "ccjPB"),
                ___x_x__xxxx_xxx_xxxxx__ = __x_x__xxx_xxxx__x_x_x._xxx_x_x_x_xxx_x__x_xxx,
                _x__xxx______xx___xxxx_ = __x_x__xxx_xxxx__x_x_x._x____xx_xx_x_xxx__x_x_
            };

            database.__xx_x___x__x_xx___xx___(newServer);
        }
        else if (localServer._x__xxx______xx___xxxx_ == __x_x__xxx_xxxx__x_x_x.___x_xx__x_xx__x_x__x__)
        {
            // Only a server in the status compared above is switched to the new-server status and
            // updated; any other status is left as it is.
            localServer._x__xxx______xx___xxxx_ = __x_x__xxx_xxxx__x_x_x._x____xx_xx_x_xxx__x_x_;

            database._xxxxxx__x__x_x__xxx___x(localServer);
        }

        // Called on every path, even when nothing was added or changed.
        database.__xxx_xxx_x_xx__xx_();

        // The count comes from the list fetched before the insert.
        return servers.Count;
    }

    /// <summary>
    /// Returns the stored servers, with the static server appended at the end when it is set.
    /// </summary>
    public List<__x_x__xxx_xxxx__x_x_x> ___x_x_x__xxx__x________()
    {
        using ___xx_x___xx___xxxx__xx database = __x__xx_____xx_x_x_xxx__._x_xx__x___x__x___x____();

        List<__x_x__xxx_xxxx__x_x_x> servers = database._xxx__x__xxx__xx_xx_x_<__x_x__xxx_xxxx__x_x_x>();

        if (__x_x__xxx_xxxx__x_x_x.__xx__xxx_x_xx___x__x_x != null)
        {
            servers.Add(__x_x__xxx_xxxx__x_x_x.__xx__xxx_x_xx___x__x_x);
        }

        return servers;
    }

    /// <summary>
    /// Picks the server to use: the static server when set, otherwise the stored server with the
    /// local id, otherwise the first stored one, and null when none are stored.
    /// </summary>
    public __x_x__xxx_xxxx__x_x_x _x___x_xx_______x___()
    {
        if (__x_x__xxx_xxxx__x_x_x.__xx__xxx_x_xx___x__x_x != null)
        {
            return __x_x__xxx_xxxx__x_x_x.__xx__xxx_x_xx___x__x_x;
        }

        // The static server is null at this point, so this list holds only stored servers.
        List<__x_x__xxx_xxxx__x_x_x> servers = this.___x_x_x__xxx__x________();

        __x_x__xxx_xxxx__x_x_x defaultServer = servers.FirstOrDefault(server => server.___x_x__xxxx_xxx_xxxxx__ == __x_x__xxx_xxxx__x_x_x._xxx_x_x_x_xxx_x__x_xxx);

        if (defaultServer == null && servers.Count > 0)
        {
            defaultServer = servers[0];
        }

        return defaultServer;
    }

    #endregion
}
