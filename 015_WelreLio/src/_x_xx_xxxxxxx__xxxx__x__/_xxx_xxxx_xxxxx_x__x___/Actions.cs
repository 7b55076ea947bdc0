/*
 * Defines four menu-style commands for a brain, each tagged with a command id string and built on
 * a shared base whose overrides decide enablement, visibility or checked state, and what runs when
 * the command fires. The index-rebuild command counts items first, asks for confirmation with a
 * time estimate, and then starts an asynchronous rebuild whose callbacks update one progress
 * notice. The rename command collects a name through a dialog and applies it to a freshly resolved
 * brain object. The two thought commands act on the current selection, and the sync command
 * switches a per-brain setting between two calls.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio._xxx_x_x_xxx________x__x_;
using WelreLio._xxx_xx_xxxx_x_xxx____;
using WelreLio.__xxx__x_xxxxx_xxxx_xx___;
using System.Linq;
using WelreLio.__xxx_____xxx_xx__x_;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____._xx___xxxxxxx_x__x___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._xxx___x_xx__x_x_x__x__._xxx_xx__xx_x_x_x___x_;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._xxx_xx_____xx_x_x_;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("Brain.RebuildBrainIndex")]
    public class _xxx___x_x__xx____x_xx_ : _xx____x__x___x___xx_x_
    {
        /// <summary>
        /// Set in the execute override before the rebuild starts, and used later as the denominator
        /// for the progress percentage.
        /// </summary>
        private long itemCount;

        /// <summary>
        /// Casts the base class's brain reference to the concrete brain type on every read, so each
        /// callback sees whatever brain is current at the moment it runs.
        /// </summary>
        private static WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ CurrentBrain
        {
            get
            {
                return (WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)______xx___xxx_x__xx_x_x;
            }
        }

        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx _xxx_x_x____x__x__xx_x_)
        {
            return ___xx___x_x__x__xx____;
        }

        /// <summary>
        /// XORs each character with a key-derived value. k is the sum of the first four key
        /// characters, and character i is XORed with (k + 7i) % 255, so neighbouring characters use
        /// different masks. Only the first four key characters are read. The same body appears in
        /// three classes, each with its own copy.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char k = (char)(((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]));
			
            char[] d = text.ToCharArray();
			
            for (int i = 0; i < d.Length; i++)
            {
                d[i] = (char)(d[i] ^ ((int)k + i * 7) % 255);
            }
			
            return new string(d);
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx ____xxxx_xxxxxxx_xx_xxx_)
        {
            this.itemCount = WelreLio._x_xxx_____xx____x__x._xx__x_____xx__xx_x__xx._xxx_xx_xxx_x____xxxxxxx(CurrentBrain._xx__x_xx______x_x_x_);
            // Assumes 4 ms per item. For example, 30000 items give 30000 * 4 / 60000 = 2.0
            // minutes, which is formatted into the confirmation text.
            double estimatedMinutes = (double)this.itemCount * 4.0 / 60000.0;
            string rebuildText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("uK18<4O'$", "7ëö\u001D?"), 0, false);
            // The dialog returns the label of the button that was pressed, so the rebuild starts
            // only when that label equals rebuildText. Any other choice, including the second
            // button, leaves the index untouched.
            if (_x__x_x__x_xxxx________x.__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("\u00116\r\n\u000F\u001B\u0018\u00ADÈãùöÈ\u0083æÞ\u00A0¼¹»º§\u009E\u0092\u0093l@~s{]", "\u0011Ò68\u0090"), 0, false), string.Format(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("%\u001C\u0014\u0015íÙôùíÅÅÑÉì\u008A¿¹¸\u008C\u009E\u009E¨gke~rAe]^$0", "@Givq"), 0, false), estimatedMinutes.ToString(DecodeString("\u00A0Ü", "°ígàöz¹\u0086"))), new string[]
                                        {
                                            rebuildText,
                                            WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("\u0081¿¥¬°\u0088Ã·\u009Amitt", ""), 0, false)
                                        }) == rebuildText)
            {
                this.StartRebuild();
            }
        }

        private void StartRebuild()
        {
            // The notification service is captured once here, so both the first and the error
            // callbacks post through this instance.
            WelreLio._xx__xx___xxxx_x___x____.GuiEvents notifications = _x__x_x__x_xxxx________x.__x___xx__xx_________x_;
            // A single progress object is created here and reused by every callback, so later
            // posts update this same notice rather than creating new ones.
            WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx progress = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._x__xxx_xx_xx__x__xx____(string.Format(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("´\u008Fde}IDI]UU!9|\u001B\u0012\u0006\u0007\u001B5íîôàöÈÊ", "s)²§\u008F&æé3\u0007½"), 0, false), CurrentBrain._xx__x_xx______x_x_x_.__x_xx__xx_x___x_xx_x_x), CurrentBrain.__x_xx__x_x_xxxxxxx_xxx_, CurrentBrain._xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.InProgress, WelreLio._xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x.Progress);
            // Passes four callbacks to the rebuild. The first posts the progress notice as it is.
            // The second and fourth mark it Finished and then post a separate Notice message. The
            // third updates the percentage.
            _x__x_x__x_xxxx________x._xxxxxx__x_xxxx_x_x__xx.__x_x_xx_xx__xxxx_x___xx(CurrentBrain._xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, CurrentBrain.__x_xx__x_x_xxxxxxx_xxx_, new Action<Guid>((Guid brainId) =>
            {
                notifications.____xxx__x_x____x_x_xxxx(progress);
            }), new Action<Guid, int, int, int>((Guid brainId, int firstCount, int secondCount, int thirdCount) =>
            {
                progress.Level = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Finished;
                notifications.____xxx__x_x____x_x_xxxx(progress);
                // The three counts reported by the callback fill the summary template's
                // placeholders in order.
                string summary = string.Format(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "Ïl\u009BÒ³ñ]"), 0, false), firstCount, secondCount, thirdCount);
                _x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._x__xxx_xx_xx__x__xx____(summary, CurrentBrain.__x_xx__x_x_xxxxxxx_xxx_, CurrentBrain._xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Notice, WelreLio._xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x.Message));
            }), new Action<Guid, int, int, int>((Guid brainId, int firstCount, int secondCount, int thirdCount) =>
            {
                // Percentage of processed items, capped at 99. For example, 300 + 150 + 50 of 1000
                // items gives 50, while 1000 of 1000 is held at 99. Completion is shown only
                // through the Finished level that the other callbacks set. If itemCount is 0 and
                // the sum is positive, the quotient is infinity and Math.Min yields 99.
                progress._x_xx__x_x__xx___xxx__xx = (int)Math.Min((firstCount + secondCount + thirdCount) * 100.0 / this.itemCount, 99.0);
                _x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(progress);
            }), new Action<Guid, string>((Guid brainId, string error) =>
            {
                progress.Level = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Finished;
                notifications.____xxx__x_x____x_x_xxxx(progress);
                // The error text is placed between two fixed pieces before logging, with 56 passed
                // as the second argument.
                Logger.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("%K\u0002\u000Bïåâðñ\u0083ÅÒÛÊ´¿±¿Â\u0088\u009E\u0093Þreq;KGTRFe!2#A\u0006\0\u0002]ìêäü\u0080ÄÁØÌ¯¯¥½»ÈÍ±\u0083`oalvIC\u000E\u001B", "") + error + DecodeString("Ø", ",\u009B\u000F ]ÙW©"), Array.Empty<object>()), 56);
                // The message names the current brain through its formatted placeholder.
                string message = string.Format(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", ""), 0, false), CurrentBrain._xx__x_xx______x_x_x_.__x_xx__xx_x___x_xx_x_x);
                _x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._x__xxx_xx_xx__x__xx____(message, CurrentBrain.__x_xx__x_x_xxxxxxx_xxx_, CurrentBrain._xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Notice, WelreLio._xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x.Message));
            }));
        }

        public _xxx___x_x__xx____x_xx_()
        {
        }

        /// <summary>
        /// Static logger shared by every instance of the command. Its name comes from DecodeString,
        /// which is static, so it is available during type initialization.
        /// </summary>
        private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(DecodeString("\u001C'3\u001F\u0016\n\u001B\u0017®Ãëæ÷×ÅÁ\u0096ü©\u00A0¹º\u008C\u008D\u0083Ù¬coarNMrE_,\"\u001A4\u0005\r\u00175\u0012éæó÷Ä", "6H^k|Z¡"));
        
    }
    [_xx_xx____xxx___xx_x_x__("Brain.RenameBrain")]
    public class _____xx__xxxxx_x_______ : __x__x__xxxx_x_x_x_____x
    {
        
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx _xxx_x_x____x__x__xx_x_)
        {
            // Enabled only when both base flags hold and the brain-info flag is false.
            return base.____x_x__xx__x__x_x_ && !this.___x_xxx_x_xx___x___xx_._xxx_x_x____xx__xx__x_ && base.___xxx_x_x_x_xx_x;
        }

        public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx _x_xxx_xx_xx_x_xx____xx_)
        {
            return base.____x_x__xx__x__x_x_;
        }	

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx _xx____x_xx_x___xxxx_x)
        {
            WelreLio.__xxx_x_xxxx_____x_xxx_.__xx___x_x____x_xx_xxx__ brainInfo = this.___x_xxx_x_xx___x___xx_;
			
            string newName = null;
			
            // The dialog is pre-filled with the brain's current name and passed 1024. Its callback
            // writes into the captured newName local, which is the only way the chosen name leaves
            // the dialog.
            ___xx_xxxxxx_x__xx_x_xx dialog = new ___xx_xxxxxx_x__xx_x_xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("·\u0093ce\u007Fp0wI][,-\r$<\r\u0005\\-éóâð", "\u0085\u009DäëZ.^&J"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("\u001B\u000F\u000C\u0018\u0014å§ÓåûÄØÖø³©¦¸ó¦\u0099\u0093\u0090oFn{x", ""), 0, false), this.___x_xxx_x_xx___x___xx_.__x_xx__xx_x___x_xx_x_x, 1024, (string name) =>
            {
                newName = name;
            }, false);
            dialog.___xx_xxxxx_________xx_x(_xx____x__x___x___xx_x_.__x_xx_x__x__xxx____x___);
			
            // newName stays null when the callback never runs, so a dismissed dialog and a blank
            // or whitespace entry both leave the brain unchanged.
            if (!string.IsNullOrWhiteSpace(newName))
            {
                // A new brain object is resolved from the container and loaded from brainInfo
                // before the rename, then finished with a call that takes false. The three calls
                // run in that order.
                WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ brain = _x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_>();
                brain.__xx__x__xxx_x_x_x_xx(brainInfo, null, false);
                brain._x_xx___xxxxx____xxx_(newName);
                brain._x__xxx_xxx_xxxxxxxxx_x(false);
            }
        }

        private static string DecodeString(string text, string key)
        {
            char k = (char)(((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]));
			
            char[] d = text.ToCharArray();
			
            for (int i = 0; i < d.Length; i++)
            {
                d[i] = (char)(d[i] ^ ((int)k + i * 7) % 255);
            }
			
            return new string(d);
        }

        public _____xx__xxxxx_x_______()
        {
        }
    }
    [_xx_xx____xxx___xx_x_x__("Brain.SetActiveThought")]
    public class _xx_x__x__xxx_x__xxx_x__ : _xx____x__x___x___xx_x_
    {
        public override string _xx___xx_xxxxx________x_(_xx_____x_xx_xxx____x_xx _xx_x_xxx___xxxx_xx___x_)
        {
            return WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "\u0095$ÞÑË\u0004»^âÓK'×Õ\u008Eèä"), 0, false);
        }

        public override bool ________xxxx_x__x__x_xx_
        {
            get
            {
                return false;
            }
        }	

        public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx _x_xxx_xx_xx_x_xx____xx_)
        {
            // Because && binds tighter than ||, this reads as (flag && PERSPECTIVE) || PICTURE. In
            // PICTURE mode the command is visible whatever the flag's value.
            return ____x_xx_xxxx_x__xxx_ && __x_x____x_x_xx_xxx_x__.___x_x___xx_xx_xxx_xxxxx.ViewMode == WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__.__xx_xx___x____xxxxx_x_.PERSPECTIVE || __x_x____x_x_xx_xxx_x__.___x_x___xx_xx_xxx_xxxxx.ViewMode == WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__.__xx_xx___x____xxxxx_x_.PICTURE;
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx _xx____x_xx_x___xxxx_x)
        {
            // With nothing selected the command does nothing, so the Id access below is never
            // reached with a null selection.
            if (_x_xx____x____xxx______ == null)
            {
                return;
            }
            ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)______xx___xxx_x__xx_x_x)._xxx__xx_xx____x___xxxx(_x_xx____x____xxx______.Id, true, null);
        }		

        private static string DecodeString(string text, string key)
        {
            char k = (char)(((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]));
			
            char[] d = text.ToCharArray();
			
            for (int i = 0; i < d.Length; i++)
            {
                d[i] = (char)(d[i] ^ ((int)k + i * 7) % 255);
            }
			
            return new string(d);
        }

        public _xx_x__x__xxx_x__xxx_x__()
        {
        }
    }
    [_xx_xx____xxx___xx_x_x__("Brain.SetHomeThought")]
    public class __x_xxx_xx______xx__xxx : _xx____x__x___x___xx_x_
    {
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx _xxx_x_x____x__x__xx_x_)
        {
            // The && chain short-circuits, so the selection is cast only after the first flag
            // holds. The selection must be of kind THOUGHT, have no forgotten date, have ACType
            // NONE, and have an Id different from the brain's stored thought Id.
            return __x__xx_x_xxxxx____x_x_x && ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__)_x_xx____x____xxx______).Kind == WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x.THOUGHT && __x_xxxxxxxx__x_xx_xx && !((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__)_x_xx____x____xxx______).ForgottenDateTime.HasValue && ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__)_x_xx____x____xxx______).ACType == WelreLio.__xxx_x_xxxx_____x_xxx_.__x_x_xx___xx___x_x_x.NONE && ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__)_x_xx____x____xxx______).Id != ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)______xx___xxx_x__xx_x_x)._xx__x_xx______x_x_x_.___x__xx____x_x__xx_x_x;
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx _xx____x_xx_x___xxxx_x)
        {
            // All the checks are in the enable test, so the action itself is a single call.
            __x_x____x_x_xx_xxx_x__.__xxx__x_x___xx__xx_x__();
        }

        public __x_xxx_xx______xx__xxx()
        {
        }
    }
    [_xx_xx____xxx___xx_x_x__("Brain.SyncAutomatically")]
    public class ___x___xxxxxxxxx_xxx__xx : __x__x__xxxx_x_x_x_____x
    {
        
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx _xxx_x_x____x__x__xx_x_)
        {
            // Requires the global condition, the base flag, and a brain whose sync mode is AUTO.
            return _x__x_x__x_xxxx________x.__xx_x_____xx___x____xx && this.____x_x__xx__x__x_x_ && this.___x_xxx_x_xx___x___xx_.__x_xx__xx_x_x_xxx__xxx_ == WelreLio.__xxx_x_xxxx_____x_xxx_._x___x___x_xx__.AUTO;
        }		

        public override bool ___x____x__x__x_xx___x_x(_xx_____x_xx_xxx____x_xx _xxxxx__xxx_____x_xxx__x)
        {
            // Checked state comes from the service's per-brain query on this brain's id, gated by
            // the base flag.
            return this.____x_x__xx__x__x_x_ && _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__._____xxxx__xx___x_x_x(this.___x_xxx_x_xx___x___xx_._xx_x_xx_x_x____xx__x___);
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx _xx____x_xx_x___xxxx_x)
        {
            // Works as a toggle. Membership of the brain's id in the collection decides which of
            // the two service calls runs, so repeated executions alternate between them.
            if (_x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.__xxxx_xxx_x_____xxx.Contains(this.___x_xxx_x_xx___x___xx_._xx_x_xx_x_x____xx__x___))
            {
                _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__._x__xx______x__________x(this.___x_xxx_x_xx___x___xx_._xx_x_xx_x_x____xx__x___);
            }
            else
            {
                _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.____x__xxx__xxxxxxxx_xx(this.___x_xxx_x_xx___x___xx_._xx_x_xx_x_x____xx__x___);
            }
        }		

        public ___x___xxxxxxxxx_xxx__xx()
        {
        }
    }
}
