/*
 * Moves or copies the attachments of the selected items in a background task and reports progress
 * as it goes; Mode decides which, and the two subclasses fix Mode in their constructors.
 * SelectedAttachments gathers attachments of kind Attachment or AttachmentChild for every Guid in
 * _____xxx_x_xx_x___x__x_, and it feeds the text, the visibility check and the execution.
 * Execution registers a busy entry and a progress record, then hands the items and Mode to
 * __xxx____xx___xxxxxxx_x. It updates progress from that method's count callback, then publishes
 * completion and a summary notification and ends the busy entry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio;
using static WelreLio._xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx;
namespace WelreLio.___x__xx_xx____x___x_xx_.Attachments
{
    public abstract class MoveSelectionAttachmentsIntoBrainBase : _x_xx___xxx_x____x_x_xx
    {
        /// <summary>
        /// Set by the subclass constructors below; Copy picks the copy wording and every other
        /// value picks the move wording.
        /// </summary>
        protected _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x_x__x__xx__x__x_x__xx Mode;
        public override string ___xx_x__xx_xxxx_xx_(______x____x___xxx_x_ context)
        {
            // When ____xxxxx__xxx_xx_xx_xx_ is false, returns a formatted message instead of the
            // count-based text, without reading the selection.
            if (!__x_xx__xx_x_xx_x_x__xx.____xxxxx__xxx_xx_xx_xx_)
                return string.Format(_x__x_x___________x____x(__x_x__x_x_xxxxx__x__xx, 0, false), _x__x_x___________x____x(Decode("½\u0092\u008Duls~\u000CfR][&8", "'P1HH½Rý\u008E©m\u0015"), 0, false));
            // Reads the selection once, so the key and the substituted number agree.
            var count = SelectedAttachments.Count;
            return _x__x_x___________x____x(__x__xxxx_x____xxx_x__x_(count, null), new string[] { count.ToString() });
        }
        public override string ___x__x_____xxx_x___x__x(______x____x___xxx_x_ context)
        {
            var count = SelectedAttachments.Count;
            return _x__x_x___________x____x(__x__xxxx_x____xxx_x__x_(count, null), 1, new string[] { count.ToString() });
        }
        /// <summary>
        /// Rebuilt from scratch on every read, so each access repeats the per-Guid fetch; nothing
        /// is cached.
        /// </summary>
        private List<_xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx> SelectedAttachments
        {
            get
            {
                var result = new List<_xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx>();
                foreach (Guid brainId in __x_xx__xx_x_xx_x_x__xx._xxx_____xxxx_x_xxx___xx._____xxx_x_xx_x___x__x_)
                {
                    // Fetches all items of this Guid with the All filter and false, then converts
                    // them to attachments.
                    List<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_> items = ((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_)._____xx_____xx_x__xx___x(brainId, _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.All, false).Item;
                    List<_xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx> attachments = __x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_._x______x____x__x___xx_(items);
                    // Keeps only the Attachment and AttachmentChild kinds, so other kinds are
                    // never counted or processed.
                    result.AddRange(attachments.FindAll(attachment => attachment.___x___x_x___x____xxxxx == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.Attachment || attachment.___x___x_x___x____xxxxx == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.AttachmentChild));
                }
                return result;
            }
        }
        public override bool ______x_xx____xx__x__xx_(______x____x___xxx_x_ context)
        {
            // Enabled only when also visible.
            return _xx___xxx___x__x_x_xx(context) && __x_xx__xx_x_xx_x_x__xx._xxx_xxxx_xx____xx_xxx__;
        }
        public override bool _xx___xxx___x__x_x_xx(______x____x___xxx_x_ context)
        {
            // Visible only when the flag holds and at least one qualifying attachment exists, so
            // an empty selection hides the command.
            return __x_xx__xx_x_xx_x_x__xx._xxxxxx__xxx__xxx__x__x && SelectedAttachments.Count > 0;
        }
        /// <summary>
        /// Builds on the base's __x_x__x_x_xxxxx__x__xx rather than on this class's override, and
        /// adds a decoded suffix.
        /// </summary>
        public override string _x__xx_x_x_x__xxxx___x { get { return base.__x_x__x_x_xxxxx__x__xx + Decode("Bn`quMM", "\u009C\u00AD¸ü±4xëÓI.\u0004úõÑxã\u0002`"); } }
        /// <summary>
        /// Includes Mode's name, so the Move and Copy subclasses yield different values.
        /// </summary>
        public override string __x_x__x_x_xxxxx__x__xx { get { return Decode("", "") + Mode.ToString() + Decode("", ""); } }
        protected override void _x__x_x___xx___x_x__x_x_(______x____x___xxx_x_ context)
        {
            // The work runs in a Task.Run task handed to EnableExceptionLogging; the method
            // returns without waiting for it.
            _x_______xxx_xxx__x_x_._x_x___x__xxx_xxx_x__x.EnableExceptionLogging(Task.Run(() =>
            {
                int processed = 0;
                // total is fixed here from one read of SelectedAttachments; the item list below
                // comes from a separate read.
                int total = SelectedAttachments.Count;
                // Copy gets one wording; Move and any other Mode get the other.
                string operationName = Mode == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x_x__x__xx__x__x_x__xx.Copy ? _x__x_x___________x____x(Decode("ôÞß©£´ô¬\u0087\u0099\u0093²wO|jXnFZX7\u0002<-\u000F%\u001C\u0014\u0015í¤Ò÷ïÏÈÐ", "VÉÅÊoÐ"), 0, false) : _x__x_x___________x____x(Decode("MyvrJK\u001Dw.>*\u0019/'\u0004\u0002\0ÆîâðïêÄÅ×ý´¬½µÌ¤\u009F\u0081\u009Bb", ""), 0, false);
                // The busy entry starts with processed at 0, and its Guid is kept so the entry can
                // be ended at the finish.
                Guid busyId = _xxxxxxxx_xx__x___xx_x__.__x__xx__xxxxx_x___x_xxx._xx__xx______x__xxx_x_x_(string.Format(_x__x_x___________x____x(Decode("f@Q[Q\"b\u001E5\u0017\r \u0004>ëûëßÉËËÆõ\u00AD¾¾\u009A\u00AD\u0087\u0084\u009AÕSx~\u007FmC^G", "}R\u00AD¤ZZ"), 0, false), processed, total, operationName));
                _xx__x_x__xx_x___x_xx_._x_xxxxxx_x__xx_x__x___x progressService = _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx;
                // Created in the InProgress state with the Attachment category, and published
                // before any work starts.
                _xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx progress = _xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx.__x______x______x______x(string.Format(_x__x_x___________x____x(Decode("Ìæ÷ñËÌ\u009Cô¯±«\u009A®\u00A0\u0085\u0081\u0081FnbpojDEW}4,=5L9\u0002\u0018\u0019÷éàé", ";þ÷V\u001A³\u007FwE"), 0, false), processed, total, operationName), ((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_).__x__xxx__xx_x_xx____, ((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_)._x__x_x__x___x_______x_x.__xxx___x_x___xxx_xxxx__, _xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.InProgress, _xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x.Attachment);
                progressService._xx____x____xx_xx___x__x(progress);
                var items = new List<_xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_>();
                foreach (_xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx attachment in SelectedAttachments)
                    items.Add(attachment.__x_x_x___xxx___x_xx_x);
                // The callback's count is taken as the running number of processed items, not as
                // an increment.
                __x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_.__xxx____xx___xxxxxxx_x(items, Mode, new Action<int>(count =>
                {
                    processed = count;
                    // Float division keeps the fraction before scaling; for example, 3 of 8 gives
                    // 37.5, which the cast truncates to 37.
                    progress._x_xxx__x__xxxx__xxx_xxx = (int)((float)processed / (float)total * 100f);
                    progress._____xxx___xx__x_xxx_xx = string.Format(_x__x_x___________x____x(Decode("GcptpA\u0003yT4,\u001F%\u001D\n\u001C\n<èäêåÔÊßÝû²¦§»ò³\u0098\u009E\u009Frb}f", ""), 0, false), processed, total, operationName);
                    progressService._xx____x____xx_xx___x__x(progress);
                }));
                // Marked Completed once __xxx____xx___xxxxxxx_x returns, whatever count was last
                // reported.
                progress.__xx_______xxx__xx__x__ = _xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_.Completed;
                progressService._xx____x____xx_xx___x__x(progress);
                string message = "";
                // Items the callback never reported count as skipped. For example, a total of 5
                // with a last count of 3 gives 2, and the message then joins a processed part and
                // a skipped part.
                int skipCount = total - processed;
                if (skipCount > 0)
                    message = string.Format(_x__x_x___________x____x(Decode("îØÙÓ©ªú\u0096\u008D\u009F\u0095¸\u008CEbdbd@\\RM\u000C\"'5#\u001A\u000E\u001F\u0013ªÃ÷øÄÂÜ", "åM>9Þ&,'÷s"), 0, false), processed, operationName) + Decode("\u0098", "×PFJ\u0081v\u0004:}DÔ") + string.Format(_x__x_x___________x____x(Decode("ÏûøÌÈÉ\u009Bñ¬¼´\u0097\u00AD¥\u0082\u0084\u0082Ec}}loC@T\0;1>0K)\u0001\u0008îú", "¼¬ÙHû"), 0, false), skipCount, operationName);
                else
                    message = string.Format(_x__x_x___________x____x(Decode("", ""), 0, false), processed, operationName);
                // The title key is built from Mode's name.
                _xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx.___xx_x_xxx_____xxx____x(_x__x_x___________x____x(Decode("", "") + Mode.ToString() + Decode("\u0017#%4:", ""), 0, false), message);
                // Reached only when every earlier step finishes, since no finally block surrounds
                // them.
                _xxxxxxxx_xx__x___xx_x__.__x__xx__xxxxx_x___x_xxx.____xxxxx_x_xxx__x___(busyId);
            }));
        }
        /// <summary>
        /// Same scheme as the Decode in MoveFromInboxToActionItem: a seed from the key's first four
        /// characters, XORed into each character as (seed + 7 × index) mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] buf = text.ToCharArray();
            for (int i = 0; i < buf.Length; i++)
                buf[i] = (char)(buf[i] ^ (seed + i * 7) % 255);
            return new string(buf);
        }
    }
    [___x_x_x__x_xxx__xxxxxx_("Attachment.MoveSelectionAttachmentsIntoBrain")]
    public class MoveSelectionAttachmentsIntoBrain : MoveSelectionAttachmentsIntoBrainBase { public MoveSelectionAttachmentsIntoBrain() { Mode = _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x_x__x__xx__x__x_x__xx.Move; } }
    [___x_x_x__x_xxx__xxxxxx_("Attachment.CopySelectionAttachmentsIntoBrain")]
    public class CopySelectionAttachmentsIntoBrain : MoveSelectionAttachmentsIntoBrainBase { public CopySelectionAttachmentsIntoBrain() { Mode = _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x_x__x__xx__x__x_x__xx.Copy; } }
}
