/*
 * Shared logic for the actions that copy or move attachments; each subclass picks the mode through
 * transferMode. The availability checks decide whether the action applies. One attachment needs
 * two flags. Several attachments need a free state and must all be the same kind, either
 * remote-like or local-like. The label joins the mode name with wording chosen by that kind.
 * Execution handles one attachment inline, asking for a folder when it is local or virtual and
 * updating links and references after success. A list is handed to a background task that reports
 * progress through a manager.
 */
using System.Linq;
using System.Threading.Tasks;
using System;
using System.IO;
using WelreLio;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
    public abstract class ____x______x__x_xxxx_x__ : _x__xx____xx_____xx__x_
    {
        /// <summary>
        /// Set by each subclass constructor, Copy in one and Move in the other; it is appended by
        /// name to labels and passed to every transfer call below.
        /// </summary>
        protected WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx____x_x__x__xx__x transferMode;
        
        /// <summary>
        /// True when every attachment's descriptor is Remote or Dropbox, the kinds transferred
        /// without a target folder. Enumerable.All returns true on an empty list, so this and
        /// AllLocal both hold when nothing is attached.
        /// </summary>
        private bool AllRemote
        {
            get { return _xx_x___xxxx____x__x____.All(attachment => attachment._x__xxxx_xxx__x_x___xxx.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Remote || attachment._x__xxxx_xxx__x_x___xxx.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Dropbox); }
        }

        /// <summary>
        /// True when every descriptor is Local or Virtual, the kinds that need a folder chosen by
        /// the user before transfer.
        /// </summary>
        private bool AllLocal
        {
            get { return _xx_x___xxxx____x__x____.All(attachment => attachment._x__xxxx_xxx__x_x___xxx.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Local || attachment._x__xxxx_xxx__x_x___xxx.Type == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Virtual); }
        }

        /// <summary>
        /// With several attachments this reuses the check below. Otherwise both flags must be set
        /// and exactly one attachment present, so an empty list yields false even when the flags
        /// are true.
        /// </summary>
        public override bool __x__xxxx__x_xx__xxxx_x(_x___xx____xxx_x___xxx__ context)
        {
            if (_xx_x___xxxx____x__x____.Count > 1)
            {
                return ___x__x_xxx__x_xxx_x__xx(context);
            }

            return _x_xxx_xxxx_____xx__x__x && _x___xxxxxxxxxx__xxxx___ && _xx_x___xxxx____x__x____.Count == 1;
        }

        /// <summary>
        /// For several attachments this passes only when ____x___x__xxxxxx______x is null and the
        /// list is uniform. A mix such as one Local and one Dropbox fails both AllRemote and
        /// AllLocal and returns false. With zero or one attachment, only the
        /// _x_xxx_xxxx_____xx__x__x flag decides.
        /// </summary>
        public override bool ___x__x_xxx__x_xxx_x__xx(_x___xx____xxx_x___xxx__ context)
        {
            if (_xx_x___xxxx____x__x____.Count > 1)
            {
                return ____x___x__xxxxxx______x == null && (AllRemote || AllLocal);
            }

            return _x_xxx_xxxx_____xx__x__x;
        }

        /// <summary>
        /// Exposes the base label rather than the override below, so this string never carries the
        /// mode prefix.
        /// </summary>
        public override string ___xxx_x____xx_xxxxxx__x => base._x_x_xxx_xx_xxxxxx_xx_xx;

        /// <summary>
        /// Builds the label from the mode prefix plus wording chosen by attachment kind; with no
        /// attachments it falls back to the base label.
        /// </summary>
        public override string _x_x_xxx_xx_xxxxxx_xx_xx
        {
            get
            {
                if (_xx_x___xxxx____x__x____.Count == 0) return base._x_x_xxx_xx_xxxxxx_xx_xx;

                // The mode's enum name, Copy or Move, is appended after the decoded prefix text.
                var prefix = Unscramble("", "2cþ;áÒ°\nU\u0006¯") + transferMode.ToString();
                if (_xx_x___xxxx____x__x____.Count > 1)
                {
                    if (AllRemote)
                        return prefix + Unscramble("¾\u0091\u0097fieqpHdZO-\u000B\"67\u000B",
                            "æ¾¦·qìáàprë¸aaá³×ä÷ÚØÙÖâÙìãÀ¾È½ğ¾¼§¢±¢±²½¸¨­³«o");

                    if (AllLocal)
                        return prefix + Unscramble("úáâ.î", "ÏaÍP\u000B");

                    // A multi-attachment list that is neither all remote-like nor all local-like
                    // has no wording and throws.
                    throw new Exception(Unscramble("·\u0087\u0095\u008F\u008Ecn`~F\tQCJ$/;7\u0004\u0006\u001BV\týû÷", ""));
                }

                // The single case switches on the attachment's own kind member, not on the
                // descriptor Type used elsewhere; a value outside the four cases reaches the throw
                // below.
                switch (_xx_x___xxxx____x__x____[0].___x_x_xxxxx__x___x__x_)
                {
                    case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Local:
                        return prefix + Unscramble("m`ÏâıûÊaZK<ôÙ$4Ç_{fgQÓÒÔÜÖÉÕÍ\nkcÑÆÄÈqWZHWUYWN^wSjhÇ",
                            "U;\u0092\u0004êâH\u0089ïùçæ«");
                    case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Remote:
                        return prefix + Unscramble("§\u0081\u0083\u0093´kx|XSIFX", "ì\u00A0bñk\u0098");
                    case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Virtual:
                        return prefix + Unscramble("Û\u0084Ï²Jgv", "Û\u0084Ï²Jgv");
                    case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Dropbox:
                        return prefix + Unscramble("°\u0092ihvhhF[Y\u007F6*;7", "\u0090(Wæ\nûz£");
                }

                throw new Exception(Unscramble("PbvbQMLBX k3-\u0014\u0006\r\u001D\u0011æäå¸ëßÝÑ", "<ÝÔ\u0016Ë\u008D,$×#f ¡"));
            }
        }

        /// <summary>
        /// Restores text by XOR-ing each character with a rolling mask. The seed is the sum of the
        /// first four key characters, truncated to a char, and character i is XOR-ed with (seed +
        /// 7i) % 255. For example, key characters summing to 300 give a mask of 45 at index 0 and
        /// (300 + 14) % 255 = 59 at index 2. Only those four key characters affect the result.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Several attachments go to TransferMultiple. A single one is handled inline: Local and
        /// Virtual need a folder, and the other kinds are transferred without a target path.
        /// </summary>
        protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context)
        {
            if (_xx_x___xxxx____x__x____.Count > 1)
            {
                var folder = "";
                // Only local-like lists prompt for a folder. For remote-like lists folder stays
                // empty, which TransferMultiple reads as the signal to use the folder-less
                // transfer.
                if (AllLocal)
                {
                    folder = SelectTargetFolder();
                    // Cancelling the dialog ends the action before any background work starts.
                    if (folder == null) return;
                    foreach (var attachment in _xx_x___xxxx____x__x____)
                    {
                        var links =
                            ___x____x__xx_xx____xx.___xx___x_x_xxxx_____xx_(attachment._xxxxx_x___xxxxx_xx_xxxx);
                        var references =
                            _xxx___x___x_xxxx_x_xxx_._x____x______x_x_x______(attachment._xxxxx_x___xxxxx_xx_xxxx);
                    }
                }

                TransferMultiple(folder);
            }
            else
            {
                // Single-attachment path: the descriptor's Type picks the branch.
                var descriptor = _xx_x___xxxx____x__x____[0]._x__xxxx_xxx__x_x___xxx;
                switch (descriptor.Type)
                {
                    case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Local:
                    case WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Virtual:
                        {
                            var folder = SelectTargetFolder();
                            // A null folder means the dialog was cancelled, so nothing is
                            // transferred.
                            if (folder == null) return;
                            // Links and references to the attachment are gathered before the
                            // transfer and applied only when it succeeds, so a failed transfer
                            // leaves them untouched.
                            var links =
                                ___x____x__xx_xx____xx.___xx___x_x_xxxx_____xx_(
                                    _xx_x___xxxx____x__x____[0]._xxxxx_x___xxxxx_xx_xxxx);
                            var references =
                                _xxx___x___x_xxxx_x_xxx_._x____x______x_x_x______(_xx_x___xxxx____x__x____[0]
                                    ._xxxxx_x___xxxxx_xx_xxxx);
                            // Joins the chosen folder with the descriptor's Location, e.g. C:\Out
                            // and a.txt give C:\Out\a.txt. If Location is absolute, Path.Combine
                            // returns it unchanged and the folder is ignored.
                            var targetPath =
                                Path.Combine(folder, descriptor.Location);
                            var result = __x_x_xx_x___x__xxxxxx._xxx___xxx_x_x_x__x_x_x_.___xxx_xx____xx_x___x__(
                                descriptor,
                                targetPath, transferMode);
                            // After success, each gathered link is updated first, then each
                            // reference, all with the attachment's member.
                            if (result.___x__xx______x_xxx___())
                            {
                                foreach (var link in links)
                                    link.___xx_x___xx___x_x_xxx_x(_xx_x___xxxx____x__x____[0]._xxxxx_x___xxxxx_xx_xxxx);
                                foreach (var reference in references)
                                    reference._xx___x__xxx_xxxx___x_x(_xx_x___xxxx____x__x____[0]._xxxxx_x___xxxxx_xx_xxxx);
                            }
                        }
                        break;

                    // Remote and Dropbox attachments are transferred without a folder, using the
                    // same gather-then-update pattern.
                    default:
                        {
                            var links =
                                ___x____x__xx_xx____xx.___xx___x_x_xxxx_____xx_(
                                    _xx_x___xxxx____x__x____[0]._xxxxx_x___xxxxx_xx_xxxx);
                            var references =
                                _xxx___x___x_xxxx_x_xxx_._x____x______x_x_x______(_xx_x___xxxx____x__x____[0]
                                    ._xxxxx_x___xxxxx_xx_xxxx);
                            var result = __x_x_xx_x___x__xxxxxx._xxx___xxx_x_x_x__x_x_x_._x____x__x_x__xxx___x___(
                                descriptor,
                                transferMode);
                            if (result.___x__xx______x_xxx___())
                            {
                                foreach (var link in links)
                                    link.___xx_x___xx___x_x_xxx_x(_xx_x___xxxx____x__x____[0]._xxxxx_x___xxxxx_xx_xxxx);
                                foreach (var reference in references)
                                    reference._xx___x__xxx_xxxx___x_x(_xx_x___xxxx____x__x____[0]._xxxxx_x___xxxxx_xx_xxxx);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Starts the batch on a background task and returns at once; failures inside the task go
        /// through EnableExceptionLogging instead of reaching the caller. An empty targetFolder
        /// selects the folder-less transfer.
        /// </summary>
        private void TransferMultiple(string targetFolder)
        {
            WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<string> transferResult;
            // done is shared by the progress callback and the final summary; total is fixed at the
            // list size when the call starts.
            int done = 0, total = _xx_x___xxxx____x__x____.Count;
            // The descriptors are put into a new list on the calling thread, so the task works on
            // that set even if the attachment collection changes afterwards.
            var descriptors = _xx_x___xxxx____x__x____.Select(attachment => attachment._x__xxxx_xxx__x_x___xxx).ToList();
            WelreLio.__xxxxxx_x_x___x_xx___x._xxxx_xxx___x_x_xx_____x.EnableExceptionLogging(Task.Run(() =>
            {
                // Copy gets one label text; Move and any other mode get the second.
                var label =
                    transferMode == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx____x_x__x__xx__x.Copy
                        ? WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                            Unscramble("²ÒâÐîùÞëløØðğöÔÙéuìÞÝëçéàÚà§", "ÐÍäbûÌQê\u0099"), 0, false)
                        : WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                            Unscramble("¥\u0081\u008E\u009A\u0092b\"^uWM`D~+;+\u001F\t\u000B\u000B\u00065íþþÚíÇÄÚ\u0095\u008F¦¦²º",
                                "»±¶ºjonwlg²®¨X`ô s8óðíí\u0007ñðîêçéîéẹ̞̖~º+T_Sê<^Ûð\u008A²º"), 0, false);
                // Registers an operation whose id is used to end it once the task's work is
                // finished.
                Guid operationId =
                    _xx__xx__x_x_xxx_xx_x_x_.__xxxx_x_x_xx_x_x_xxxx__._x__x_____x_x_x_x__(string.Format(
                        WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                            Unscramble("jrwyjƒƒui}ying~pĦĄcqñîïóõIJ!ú÷÷ú", "¡)¥|·)\u009E\u000B"), 0, false), done,
                        total, label));
                WelreLio._x_xx__xx_____xxx___x__x._x__x___xxx____xxx_xx_x_ manager =
                    _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx;
                // The progress entry starts in the Waiting state and is posted to the manager
                // before the transfer begins.
                WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x progress =
                    WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__xx_xx_x_x_x_x_xx___(string.Format(
                        WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                            Unscramble("\u008C¦·±\u008B\u008CÜ´n~jYogDB@\u0006.\"0/*\u0004\u0005\u0017=ôìýõ\u008CùÂØÙ·©\u00A0©",
                                "¸®¼°¤tw_à¤ÛÛidentifier_snapshot_probably_Ñ¦âçØÓÔè¾¿¿uh|yu~zvt5%'()úèëëÞçÄÀÖÏÝĻ½²²³±´ª©£®°²¯½³·¢S\"#<'/OP/$LP'"), 0, false),
                        done, total, label),
                        __x_x_xx_x___x__xxxxxx._xxx___xxx_x_x_x__x_x_x_._xx__x___x__x__xx____x_,
                        __x_x_xx_x___x__xxxxxx._xxx___xxx_x_x_x__x_x_x_.____x_x___x__x_xx___x_xx.__x___xx_xx_xxxx_x__xxx_,
                        WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Waiting,
                        WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.Ended);
                manager._xx_x_x_x_x_xx__xxxxxx_x(progress);
                if (!string.IsNullOrEmpty(targetFolder))
                    transferResult = __x_x_xx_x___x__xxxxxx._xxx___xxx_x_x_x__x_x_x_.___xx_xx_x___xx_xx_x_xxx(
                        descriptors, targetFolder,
                        transferMode, count =>
                        {
                            // Each callback reports how many items are done. The percentage is
                            // computed as a float and truncated, e.g. 3 of 8 gives 37.5, stored as
                            // 37.
                            done = count;
                            progress.___xx_xx_x_xx_xxxx_xx_x_ =
                                (int)((float)done / total * 100);
                            progress.___x___x_x_x_x_x____xx__ = string.Format(
                                WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                                    Unscramble("\u007F+(<89K!\u001C\u000CäÇýÕòÔÒôÐ¬¢½\u009C²\u0097\u0085³\u008Aan`;LQEVJZ5>",
                                        "á²ùëôàýĻÝĻÛýÙÿ¯¨´©»°ÿº­Å·¶ä·¸vlb|bg·\u00a0\rIL\b8Û0"), 0, false), done,
                                total, label);
                            manager._xx_x_x_x_x_xx__xxxxxx_x(progress);
                        });
                else
                    transferResult = __x_x_xx_x___x__xxxxxx._xxx___xxx_x_x_x__x_x_x_.__x_xx______x____x_x____(
                        descriptors, transferMode, count =>
                        {
                            done = count;
                            progress.___xx_xx_x_xx_xxxx_xx_x_ =
                                (int)((float)done / total * 100);
                            progress.___x___x_x_x_x_x____xx__ = string.Format(
                                WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                                    Unscramble("\u0002$57\r\u000E^:\u0011óéÜèâÇßÏû\u00AD§·ª©\u0089\u009A\u009A¾vj{w\u000Ew\\Z[1/\"+",
                                        "x\u0087\u0087¾íù"), 0, false), done,
                                total, label);
                            manager._xx_x_x_x_x_xx__xxxxxx_x(progress);
                        });
                // After the transfer returns, the entry is switched to Queued and posted once
                // more.
                progress.___x_xxxxx_x_x___xx___x_ = WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Queued;
                manager._xx_x_x_x_x_xx__xxxxxx_x(progress);
                var message = "";
                // remaining counts the items the callback never reported; for 10 items with the
                // last callback at 7 it is 3, which leads to the message combining done and
                // remaining counts.
                var remaining = total - done;
                if (remaining > 0)
                {
                    message = string.Format(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                        Unscramble("\u00137\u0004\0\u001C\u001D¯ÅààøëÙñÖ°¾\u0088¼°\u0086\u0099¸\u0096thLg}JD\u001FpZ')1)",
                            "çÿØ±³áá×çϦêͦê·àïèìϽ½¶³¤¥¨¨¸¶·ċİĩÔÏÔÏÏİÄË~O_`Mr!í\u2002\u0001úī/f,ô\r-"), 0, false), done,
                                               label) + Unscramble("Å", "ë") + string.Format(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                        Unscramble("¸mj~vG\tcZJ&\u0005#\u001B0\u0016\u00142\u0012îìãÞðÑÃñÈ\u00A0¡¡ø\u0098\u0096\u0099\u009D\u008B",
                            "ÇèXó\u001BqS¡\u0094Id"), 0, false), remaining, label);
                    // The title text is built by joining decoded pieces around the mode name
                    // before it is looked up.
                    manager._x___xx_x__xxxx_xxxx____(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                        Unscramble("ħ즰ÃĸĵóŗĶÁÿĪÇâĖ¼ĶŚǶźŃôůǅĥêö²", "Æ\u0087å´") + transferMode.ToString() +
                        Unscramble("/ëýüò", "Ý!²ÉWÞê\u0093×ñ"), 0, false), message);
                }
                else
                {
                    // When every item was reported, a separate ended entry carrying the completion
                    // message is posted instead of the summary call above.
                    message = string.Format(
                        WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                            Unscramble("\u000C&71\u000B\u000C\\4ïñëÚîàÅÁÁù¯¡±¨«\u0087\u0084\u0098¼tl}u\u000CaUVZ >",
                                "bJÌÎ\u008AZ\u000B$\u0091q°XwGÄ"), 0, false), done,
                        label);
                    manager._xx_x_x_x_x_xx__xxxxxx_x(WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__xx_xx_x_x_x_x_xx___(message,
                        __x_x_xx_x___x__xxxxxx._xxx___xxx_x_x_x__x_x_x_._xx__x___x__x__xx____x_,
                        __x_x_xx_x___x__xxxxxx._xxx___xxx_x_x_x__x_x_x_.____x_x___x__x_xx___x_xx.__x___xx_xx_xxxx_x__xxx_,
                        WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Fail,
                        WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.Ended));
                }

                // The operation is ended after either outcome, once the final message or entry has
                // been sent.
                _xx__xx__x_x_xxx_xx_x_x_.__xxxx_x_x_xx_x_x_xxxx__._xxxx___xxxxx___x___(operationId);
            }));
        }

        /// <summary>
        /// Asks the user for one folder. The remembered folder is reset to the desktop when it is
        /// empty or no longer exists. A confirmed choice is stored back for the next call. Returns
        /// null on cancel, which callers treat as abort.
        /// </summary>
        private string SelectTargetFolder()
        {
            var dlg = new SelectFolderDialog(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                Unscramble("º¸ÁÃÑÏéˆ̳κzzǰÒÒÚÑ_ÌÛ", "T\u0004\rííù{â\\V\u0010¡\u0093Wy") + _____x_x__x____x_xxx__x, 0, false));
            if (string.IsNullOrEmpty(_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xxx__x_xxxxx_x___x__x_) ||
                !Directory.Exists(_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xxx__x_xxxxx_x___x__x_))
                _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xxx__x_xxxxx_x___x__x_ =
                    Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            dlg.CurrentFolder = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xxx__x_xxxxx_x___x__x_;
            dlg.Multiselect = false;
            dlg.CanCreateFolders = true;
            if (dlg.Run())
            {
                _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xxx__x_xxxxx_x___x__x_ = dlg.Folder;
                return dlg.Folder;
            }

            return null;
        }
    }
}
