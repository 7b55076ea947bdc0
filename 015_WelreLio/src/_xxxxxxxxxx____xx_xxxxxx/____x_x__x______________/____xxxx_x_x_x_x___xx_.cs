/*
 * Shared base for commands that copy or move attachments found through the current item ids; each
 * subclass fixes transferMode in its constructor. The candidate list is rebuilt on every read of
 * UploadItems, and availability, label, tooltip and execution each read it afresh. Execution runs
 * in a background task with exception logging. It registers a progress marker and pushes a status
 * entry to the status panel. Then it hands all entities to the transfer call with a progress
 * callback, shows a summary and ends the marker.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    public abstract class ____xxxx_x_x_x_x___xx_ : _xxx___xx_x_xx_x__xx
    {
        /// <summary>
        /// Set by each concrete command's constructor. It chooses the Copy or Move wording and
        /// transfer behaviour, and its name is spliced into text keys.
        /// </summary>
        protected __x_xxxxxx_xxxx___x___._x____xx___x_x__x___ transferMode;
        /// <summary>
        /// This is recomputed on each get, so repeated reads query the links again and can differ
        /// if they change in between. For each item id it resolves the linked attachments and keeps
        /// only those with either of two link types.
        /// </summary>
        private List<___xxxx____xx__x____x_x_> UploadItems
        {
            get
            {
                var uploadItems = new List<___xxxx____xx__x____x_x_>();
                foreach (Guid itemId in _xx__x_x__xxx__xxx_x_xxx.___x_xx__xxxx_x__x_x___._______xxx____x_xx_xxx)
                {
                    //Find the attachments linking to this item...
                    var links = ((__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___)._xx__xx___xx__xxxxx__x__(itemId, __x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__.__x_x_xxxx_x__xxx_x___, false).Item;
                    var attachmentList = _xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___._xxx___x__x_xxxx__x_x(links);
                    uploadItems.AddRange(attachmentList.FindAll(attachment => attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.________xxx__xx_ || attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__xxx___x__x__xx_));
                }
                return uploadItems;
            }
        }

        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context)
        {
            // Enabled only when the command is available and a further flag on the same object
            // also holds.
            return __x_xxxx__x__xxx_x_(context) && _xx__x_x__xxx__xxx_x_xxx._x__xx_xx_xx_x__xx_x_;
        }

        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx context)
        {
            // The flag is checked first, so the candidate list is not built at all when it is
            // false.
            return _xx__x_x__xxx__xxx_x_xxx._x___x_x__xx_x___xx__x && UploadItems.Count > 0;
        }

        public override string _x___xx_xxxxxxxxx_xx____
        {
            get
            {
                // This calls the base implementation of the other key property, not the override
                // below, so this value does not include the transfer mode.
                return base._x____x__xx____xxx__x__ + Unscramble("", "");
            }
        }
        public override string _x____x__xx____xxx__x__
        {
            get
            {
                // The transfer mode's name sits inside the key, which gives Copy and Move separate
                // texts.
                return Unscramble("", "ÎIÝ\u009Cx") + transferMode.ToString() + Unscramble("ÂýóÃÎÀÒ\u00AD§\u0091£ª\u0084\u008F\u009B\u0097ggddWKX\\x3)&8", "");
            }
        }

        public override string _xxx_x__________xx_xx(___xx__x__xxx_xx_xx___xx context)
        {
            // When this flag is off, the label becomes a formatted explanation instead of a count.
            if (!_xx__x_x__xxx__xxx_x_xxx.__x_xx_xxx__xx__x_xxx__x)
            {
                return string.Format(_x__x__x_xx_x__x_x.GetText(_x____x__xx____xxx__x__, 0, false), _x__x__x_xx_x__x_x.GetText(Unscramble("ÊëæïÂÍÔ\u0096ð¤§±¸\u0096", ""), 0, false));
            }
            int count = UploadItems.Count;
            return _x__x__x_xx_x__x_x.GetText(__xxx__xx_xx___xxxx__xx_(count, null), new string[] { count.ToString() });
        }

        public override string ___x_xx_xx_x__xx_xxx_(___xx__x__xxx_xx_xx___xx context)
        {
            int count = UploadItems.Count;
            return _x__x__x_xx_x__x_x.GetText(__xxx__xx_xx___xxxx__xx_(count, null), 1, new string[] { count.ToString() });
        }

        protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx context)
        {
            _xxx_x__x___xxxxx____x__.EnableExceptionLogging(Task.Run(() =>
            {
                // totalCount is fixed when the task starts. processedCount is captured by the
                // callback below and changes as the transfer reports progress.
                int processedCount = 0, totalCount = UploadItems.Count;
                string typeLabel = transferMode == __x_xxxxxx_xxxx___x___._x____xx___x_x__x___.Copy ? _x__x__x_xx_x__x_x.GetText(Unscramble("ÚÌÍßÕ¦æ\u0082¹«\u0081¤\u0080ºnxvPtHNAp.3!\u0017.\u0002\u0003\u001FV<éýýþÆ", "Ò\u0005¨\u001Eªð=Ã"), 0, false) : _x__x__x_xx_x__x_x.GetText(Unscramble("", ")Û\u0088[Û"), 0, false);
                Guid markerId = __x_x_xx____x____xx_x_x.__x_x_xxxx_x_xx___x_x___._xx_x_x_x____xxxx___xxx_(string.Format(_x__x__x_xx_x__x_x.GetText(Unscramble("ÈúûÍÇÈ\u0098ð«½·\u0096\u0092¤\u0081\u0085\u0085Bb~|Sn@AS\u00018011H=\u0006\u0014åûõäí", ""), 0, false), processedCount, totalCount, typeLabel));
                _x_xx___x_x_xx__xx__x__ statusPanel = __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x;
                _xx__xxx__x__x_x____x__x status = _xx__xxx__x__x_x____x__x._x_xxxxxx_xx__x___x_xx_(string.Format(_x__x__x_xx_x__x_x.GetText(Unscramble("", ""), 0, false), processedCount, totalCount, typeLabel), ((__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___)._x___x_xx___x_x__xx___x_, ((__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___).__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.____xx__x_x_x_x__, _xxxx_____x_x_x_xxxx_xxx.__x____xxx__xxxxx);
                statusPanel.___x__x__xxxx_xxxx___x_(status);

                List<__x_xxxxxx_xxxx___x___.AttachmentEntity> attachmentList = new List<__x_xxxxxx_xxxx___x___.AttachmentEntity>();
                string messageDetail;
                int attachmentLeft;
                foreach (___xxxx____xx__x____x_x_ attachment in UploadItems)
                {
                    // UploadItems is read again here, so this list can differ in length from
                    // totalCount if links changed in the meantime.
                    attachmentList.Add(attachment.__xxx_xxxxxx_x__x___xx_x);
                }
                _xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___._x_x_xx______x____x___x(attachmentList, transferMode, count =>
                {
                    processedCount = count;
                    // The percentage comes from the reported count; for example, 3 of 12 gives 25.
                    // Float division keeps the fraction until the final truncation to int.
                    status.__xxxx_xxxxxx_x__xxxx_x = (int)(((float)processedCount / (float)totalCount) * 100f);
                    status.___xxxx_____xxx___x_x__ = string.Format(_x__x__x_xx_x__x_x.GetText(Unscramble("", "pêã¾\u0008Ûòª\u0012w"), 0, false), processedCount, totalCount, typeLabel);
                    statusPanel.___x__x__xxxx_xxxx___x_(status);
                });

                // The status entry is given its finished state before the summary message is
                // shown.
                status.___x_xx_xx___x_xx____x_ = _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.____xxx______xxxxx_xxx_;
                statusPanel.___x__x__xxxx_xxxx___x_(status);

                messageDetail = "";
                // This uses the last count the callback had reported when the transfer call
                // returned. If it never reported, every attachment counts as left, and the
                // two-part message follows.
                attachmentLeft = totalCount - processedCount;
                if (attachmentLeft > 0)
                {
                    messageDetail = string.Format(_x__x__x_xx_x__x_x.GetText(Unscramble("", "\u0091D\u0007¥gS"), 0, false), processedCount, typeLabel) + Unscramble("Ô", "7H>7üº\u000C") + string.Format(_x__x__x_xx_x__x_x.GetText(Unscramble("\0\"35\u000F\0@8\u0013õïÞêÜÉÝÍý«¥µ¤\u0097\u008B\u0098\u009C¸phyy0`^AU3", ""), 0, false), attachmentLeft, typeLabel);
                }
                else
                {
                    messageDetail = string.Format(_x__x__x_xx_x__x_x.GetText(Unscramble("\u00137\u0004\0\u001C\u001D¯ÅààøëÙñÖ°¾\u0088¼°\u0086\u0099¸\u0096thLg}JD\u001FpZ')1)", ""), 0, false), processedCount, typeLabel);
                }
                // The title key again embeds the transfer mode name, and the summary built above
                // is the body.
                __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(Unscramble("¼ifbz{\rg^NZ\t?\u00174\u0012\u00106\u001E\u0012àÿÚôÕÇíÄÜ\u00AD¥ü", "\u009A~ezî\u0081Ü\u00ADà") + transferMode.ToString() + Unscramble("\u0018:.\r\r", ""), 0, false), messageDetail);

                // Ends the marker registered at the top with the same id, once status and message
                // have been shown.
                __x_x_xx____x____xx_x_x.__x_x_xxxx_x_xx___x_x___._xxxx_xxxx_xx_xxx__xxxxx(markerId);
            }));
        }
        /// <summary>
        /// The mask for index i is (key sum + 7·i) mod 255, so a second pass with the same key
        /// restores the text. The key must have at least four characters.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
