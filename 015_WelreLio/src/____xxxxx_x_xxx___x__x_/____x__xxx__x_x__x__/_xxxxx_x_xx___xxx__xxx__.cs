/*
 * Transfers library attachments by moving or copying them, depending on TransferMode, which each
 * concrete subclass sets in its constructor. A single item is transferred directly, and
 * filter-kind items first ask the user for a destination folder. When the transfer succeeds, the
 * item's holders and references are updated afterwards. Several items are accepted only when all
 * are tag references or all are filter references; they are then processed on a background task
 * that reports progress through a job id and toast notifications. The label text is built from the
 * transfer mode and the kind of item involved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.___x_xxx___x_x_x__xxx;
using WelreLio.___x_xxx___x_x_x__xxx._xxx_x___xxx__x___x_;
using WelreLio._______x____xxxxx_x_xxxx;
using Xwt;


namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
    public abstract class AttachmentTransferCommand : __xxx_x___xx_xxx__x_xxxx
    {
        /// <summary>
        /// Assigned only by the subclass constructors, and read for labels, message text and every
        /// transfer call; until a subclass sets it, it holds the enum's default value.
        /// </summary>
        protected __x_xxxxx____xxxx_x_xx_._x__x_xxx_xx__x__xxxxx_x TransferMode;

        /// <summary>
        /// True when every item's entity Type is LibraryTagReference or LibraryTagTypeReference;
        /// Enumerable.All also returns true for an empty list.
        /// </summary>
        bool AllTagReferences
        {
            get
            {
                return _x_xx__xxxxx__xxxxx___xx.All(item => item.__x___x__x_xx____xxxx.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.LibraryTagReference || item.__x___x__x_xx____xxxx.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.LibraryTagTypeReference);
            }
        }
        /// <summary>
        /// Same rule as AllTagReferences but for the two filter kinds; a list that mixes tag and
        /// filter kinds fails both checks.
        /// </summary>
        bool AllFilterReferences
        {
            get
            {
                return _x_xx__xxxxx__xxxxx___xx.All(item => item.__x___x__x_xx____xxxx.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.LibraryFilterReference || item.__x___x__x_xx____xxxx.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.LibraryFilterTypeReference);
            }
        }

        /// <summary>
        /// With more than one item this defers to the multi-item rule below; otherwise it needs
        /// both flags and exactly one item, so an empty list yields false.
        /// </summary>
        public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
        {
            if (_x_xx__xxxxx__xxxxx___xx.Count > 1) { return _x__xx__x_x__xxx__xxxxxx(context); }

            return __x__x__x_x__xx__x___ && _xxx_x_xxxx_xxxxx___xxxx && _x_xx__xxxxx__xxxxx___xx.Count == 1;
        }

        public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
        {
            // Several items are allowed only while `__x___x_xxxx_xxxx_____` is null and the list
            // holds a single family of kinds, so a mixed tag/filter list is rejected.
            if (_x_xx__xxxxx__xxxxx___xx.Count > 1) { return __x___x_xxxx_xxxx_____ == null && (AllTagReferences || AllFilterReferences); }

            return __x__x__x_x__xx__x___;
        }

        /// <summary>
        /// Returns the base implementation of the other property, so the override below does not
        /// affect this value.
        /// </summary>
        public override string _x_xxxx_x___x_x____x_xx => base._x___x_xx___x___xx_xxxx;

        public override string _x___x_xx___x___xx_xxxx
        {
            get
            {
                if (_x_xx__xxxxx__xxxxx___xx.Count == 0) { return base._x___x_xx___x___xx_xxxx; }

                // The enum name of TransferMode becomes part of every label built below.
                string prefix = "$E9:Jàñ¬¬Ô¿£ÒÂ¼¸ " + TransferMode.ToString();

                if (_x_xx__xxxxx__xxxxx___xx.Count > 1)
                {
                    if (AllTagReferences)
                    {
                        return prefix + @"]bl¤ñ^¤ÑÔl-ñ4Ëzþp";
                    }
                    else if (AllFilterReferences)
                    {
                        return prefix + @"]bl¤ñ^¤ÑÔl-ñ4Ëzþp";
                    }
                    else
                    {
                        // Reached when several items are neither all tag kinds nor all filter
                        // kinds.
                        throw new Exception(Unscramble("ÃóÁÓÂÜ£³«±ü\u0082\u009E\u0085\u0099cocprW\nEAO#", "m9p\u007F¦K\u0096`B"));
                    }
                }
                var item = _x_xx__xxxxx__xxxxx___xx[0];
                // The single-item branch tests `_xx____xxx_xx_xx_xxx_xx`, not the entity Type that
                // the flags and execution use.
                if (item._xx____xxx_xx_xx_xxx_xx == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.LibraryFilterReference)
                {
                    return prefix + "KÆ¾ÛÂ³¼ñrf®·orFU$?6.*'2VR#())";
                }
                else if (item._xx____xxx_xx_xx_xxx_xx == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.LibraryTagReference)
                {
                    return prefix + "cev¡·¯­Yk¨lž>L:HV2o 2=:%";
                }
                else if (item._xx____xxx_xx_xx_xxx_xx == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.LibraryFilterTypeReference)
                {
                    return prefix + Unscramble("´\u0096mljdRQ_}_\u00025/<2", "ýM\u008A\u001Détª§1");
                }
                else if (item._xx____xxx_xx_xx_xxx_xx == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.LibraryTagTypeReference)
                {
                    return prefix + "Û]UÉÄ\u0081xÌÜs¢·z¯B/3¼SÐ-61,<.\"";
                }
                else
                {
                    // Any kind other than the four reference kinds throws instead of producing a
                    // label.
                    throw new Exception(Unscramble("ÙýÿÙØÊÕÉ¡¯ò¸\u0094\u0093\u008F\u0096\u0094in|m\0SWEY", "Ð¥\u000F\u0007Q "));
                }
            }
        }

        /// <summary>
        /// XORs each character with a mask that changes with its position. The seed is the sum of
        /// the first four key characters, so a key shorter than four throws, and a sum above 65535
        /// wraps when cast to char. With a seed of 500, position 2 gets the mask (500 + 14) % 255 =
        /// 4. Applying the same key twice returns the input.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        protected override void ____x________xxxx__x__xx(_xxxx_xx_xx_xx___x_x context)
        {
            if (_x_xx__xxxxx__xxxxx___xx.Count > 1)
            {
                // Tag references keep this empty string, which tells TransferAll to take the
                // folder-less transfer path.
                string folder = "";

                if (AllFilterReferences)
                {
                    folder = SelectFolder();
                    // A null result means the dialog was cancelled, so nothing is transferred.
                    if (folder == null) { return; }
                }

                TransferAll(folder);
            }
            else
            {
                var entity = _x_xx__xxxxx__xxxxx___xx[0].__x___x__x_xx____xxxx;
                List<__xx_xxxxx_xx_x___x_xxx> holders;
                List<_xx_xxx_x_________xx> references;
                _x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<string> result;

                if (entity.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.LibraryFilterReference || entity.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.LibraryFilterTypeReference)
                {
                    // Only filter kinds need a destination; the tag branch below transfers without
                    // one.
                    var folder = SelectFolder();
                    if (folder == null) { return; }

                    // Holders and references are collected before the transfer, so the lists
                    // reflect the item's state before it is moved or copied.
                    holders = __xx_xxxxx_xx_x___x_xxx._xxxx___xx___xx_x_xxxxx_(_x_xx__xxxxx__xxxxx___xx[0].___x__x_xx___x_xxxx_x_xx);
                    references = _xx_xxx_x_________xx._x____x_x__xxxxx__x__xx(_x_xx__xxxxx__xxxxx___xx[0].___x__x_xx___x_xxxx_x_xx);

                    // Path.Combine joins the chosen folder with the entity's Location, so "C:\Out"
                    // and "a\b.txt" give "C:\Out\a\b.txt"; a rooted Location replaces the folder
                    // entirely.
                    var targetPath = System.IO.Path.Combine(folder, entity.Location);

                    result = _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__._xxx___xx__x_xx____xx_(entity, targetPath, TransferMode);
                }
                else
                {
                    holders = __xx_xxxxx_xx_x___x_xxx._xxxx___xx___xx_x_xxxxx_(_x_xx__xxxxx__xxxxx___xx[0].___x__x_xx___x_xxxx_x_xx);
                    references = _xx_xxx_x_________xx._x____x_x__xxxxx__x__xx(_x_xx__xxxxx__xxxxx___xx[0].___x__x_xx___x_xxxx_x_xx);

                    result = _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__._x_xx___xx____x___xx_x__(entity, TransferMode);
                }

                // Holders and references are updated only when the transfer reports success; on
                // failure they are left untouched.
                if (result.__x_xx_x___xxx_xxx_xxxx())
                {
                    foreach (var holder in holders)
                    {
                        holder.___xx___xxx_xxxxx__xx_xx(_x_xx__xxxxx__xxxxx___xx[0].___x__x_xx___x_xxxx_x_xx);
                    }
                    foreach (var reference in references)
                    {
                        reference._xx______x____xxx_x__(_x_xx__xxxxx__xxxxx___xx[0].___x__x_xx___x_xxxx_x_xx);
                    }
                }
            }
        }

        void TransferAll(string folder)
        {
            int processed = 0;
            int total = _x_xx__xxxxx__xxxxx___xx.Count;
            // The entities are copied into a new list before the task starts, so the background
            // work does not read the item list itself.
            var entities = _x_xx__xxxxx__xxxxx___xx.Select(item => item.__x___x__x_xx____xxxx).ToList();
            WelreLio.__xxx_xxxxx_xxxx__xxx_._xx_x_xx_xx_______xxx.EnableExceptionLogging(Task.Run(() =>
            {
                // The mode text is chosen once and reused in every progress and result message.
                string modeText = TransferMode == __x_xxxxx____xxxx_x_xx_._x__x_xxx_xx__x__xxxxx_x.CopyFileInOutBrain
                    ? _xxx__x__x__x_x_xx_x_x__.GetText(Unscramble("j\\]/%6v\u0012\t\u001B\u00114ðÊÿççãÅßß²\u0081¡¢²¦\u0099\u0093\u0090o&LymMNV", "cvhëÆ"), 0, false)
                    : _xxx__x__x__x_x_xx_x_x__.GetText("ß:¬¨:¨®¬ù¶»µ¹[<W?F>HCO@?=@A08Ñ¾¹ï¨¦©®ÕÈÇÊÎÈÍ", 0, false);

                Guid jobId = ___x__x___xxx__xxxx_____._xx_x__xx__xxxxx_xxx__x_.______xx_x_____x_xxxxx(
                    String.Format(
                        _xxx__x__x__x_x_xx_x_x__.GetText(Unscramble("×óÀÄÀÑ\u0093\u0089¤¤¼¯\u0095\u00AD\u009A\u008C}M{uETg[H,\u0008#96\u0008C$\tíîâòíÖ", "Fnïî$\u0004"), 0, false),
                        processed,
                        total,
                        modeText
                    )
                );

                // One progress object is created, mutated and re-sent to the notifier, instead of
                // a new object for each step.
                __x_x____x_x_xxxxx__x_x notifier = ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx;
                _xxxx______xxxxxx_x progress = _xxxx______xxxxxx_x.___x____x_x__xxx_xxxxxxx(
                    String.Format(
                        _xxx__x__x__x_x_xx_x_x__.GetText("t_~te[_hH]R~j[.-5º¹½¹¸½³ùú\u009bwp¨§¥¼½\u009a\u008a\u008f£P2<4.7422\u0012𴬯µ³\u00ad\u00abë芼 \u009e\u009d¨", 0, false),
                        processed,
                        total,
                        modeText
                    ),
                    _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__.___x___xxxx___xx_xx____,
                    _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx,
                    _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Running,
                    _x___xx_x_x_x_x___x_xxx.ToastMessage
                );
                notifier.__xx_x___x_x_xxxxxx_x__x(progress);

                _x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<string> result;
                if (!String.IsNullOrEmpty(folder))
                {
                    result = _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__._xxxx_xxx_x_x___x_x__x_(
                        entities,
                        folder,
                        TransferMode,
                        (done) =>
                        {
                            // The callback writes the captured local, so after the transfer
                            // returns, processed holds the last count that was reported.
                            processed = done;
                            // The float division keeps fractions before the int cast truncates: 3
                            // of 8 gives 37.5, shown as 37. Total is always above one here,
                            // because this path runs only for several items.
                            progress._____xx___xx___xxxxxx__ = (int)(((float)processed / (float)total) * 100f);
                            progress.__xx___xxx__xxx_xx_x_x_ = String.Format(_xxx__x__x__x_x_xx_x_x__.GetText(Unscramble("y-*>6\u0007I#\u001A\næÅãÛðÖÔòÒ®¬£\u009E°\u0091\u0083±\u0088c`~9NWCTH$;<", "aëØ\u0017y"), 0, false), processed, total, modeText);
                            notifier.__xx_x___x_x_xxxxxx_x__x(progress);
                        }
                    );
                }
                else
                {
                    result = _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__.__x__xxxxx_xxx_xxx___(
                        entities,
                        TransferMode,
                        (done) =>
                        {
                            processed = done;
                            progress._____xx___xx___xxxxxx__ = (int)(((float)processed / (float)total) * 100f);
                            progress.__xx___xxx__xxx_xx_x_x_ = String.Format(_xxx__x__x__x_x_xx_x_x__.GetText("##", 0, false), processed, total, modeText);

                            notifier.__xx_x___x_x_xxxxxx_x__x(progress);
                        }
                    );
                }

                // The progress entry is marked Completed whether or not every entity was
                // processed.
                progress._x______x__xx_xx_x__xx_ = _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Completed;
                notifier.__xx_x___x_x_xxxxxx_x__x(progress);

                string message = "";

                // If the last reported count falls short of total, for example 5 of 8, the
                // remaining 3 produce a separate notification instead of the success toast.
                var remaining = total - processed;
                if (remaining > 0)
                {
                    message = String.Format(_xxx__x__x__x_x_xx_x_x__.GetText("àĀĂĄćĉ", 0, false), processed, modeText) + " " + String.Format(_xxx__x__x__x_x_xx_x_x__.GetText(@"hŜĖęğģ$Ė٦ﭫ٦ﶾЇ܌ʷ\Ý×ÌÇÔáᆟ$ÿ˼ÚÐՅؗܛؤΙنݐ@܀Ё۩\ۙᆫ\آ\ܼވ܁ۅۆܷėŌ", 0, false), remaining, modeText);
                    notifier.___x_xx_x______xxx__xxx_(_xxx__x__x__x_x_xx_x_x__.GetText("Ħ" + TransferMode.ToString() + @"ֿEֽֿ^ֹֻրڝϡừۣϬĬżԱԿԹԶԿĤʡͧݹݶ6", 0, false), message);
                }
                else
                {
                    message = String.Format(_xxx__x__x__x_x_xx_x_x__.GetText(@"QŪ֜'QpJWŵ/47'Ŵ݄ĴĽĴĹКґĐáقrłݻƼǻŪͻȺŴʺǾƹƽˏʓޝªŰͬСsڱù÷âޣGŔřŖśğŜϤ­Ņنֽՙտ԰ܧĥڪڪ+ņ", 0, false),
                                        processed, modeText);

                    notifier.__xx_x___x_x_xxxxxx_x__x(
                        _xxxx______xxxxxx_x.___x____x_x__xxx_xxxxxxx(message,
                        _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__.___x___xxxx___xx_xx____,
                        _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx,
                        _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Succeeded,
                        _x___xx_x_x_x_x___x_xxx.ToastMessage)
                    );
                }

                ___x__x___xxx__xxxx_____._xx_x__xx__xxxxx_xxx__x_._xxxxx__xxx__x_xx___xxxx(jobId);
            }));
        }


        string SelectFolder()
        {
            SelectFolderDialog SFD = new SelectFolderDialog(
                _xxx__x__x__x_x_xx_x_x__.GetText(Unscramble("¾\u009Fqzqp{\u000B", "%5OJXh=E\u0081H%\u0014À\u00855") + __xxx_xxx___xxxx_x_x__x, 0, false)
            );
            // A stored folder that is empty or no longer exists is replaced with the Desktop, so
            // the dialog always opens on a directory.
            if (String.IsNullOrEmpty(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.____x_xxx_x___x_xx_xxx__) || !Directory.Exists(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.____x_xxx_x___x_xx_xxx__))
            {
                ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.____x_xxx_x___x_xx_xxx__ = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }

            SFD.CurrentFolder = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.____x_xxx_x___x_xx_xxx__;
            SFD.Multiselect = false;
            SFD.CanCreateFolders = true;

            // Run returns true only when the user confirms; the chosen folder is stored for the
            // next call, and a cancel returns null.
            if (SFD.Run())
            {
                ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.____x_xxx_x___x_xx_xxx__ = SFD.Folder;
                return SFD.Folder;
            }

            return null;
        }
    }

    /// <summary>
    /// The attribute string identifies the move variant; the class only fixes the transfer mode.
    /// </summary>
    [_xxxxx__xx_x_xx__x_____("Attachment.MoveFileInOutBrain")]
    public class MoveFileInOutBrainCommand : AttachmentTransferCommand
    {
        public MoveFileInOutBrainCommand()
        {
            TransferMode = __x_xxxxx____xxxx_x_xx_._x__x_xxx_xx__x__xxxxx_x.MoveFileInOutBrain;
        }
    }

    /// <summary>
    /// The copy variant; TransferAll compares against this mode to pick its message text.
    /// </summary>
    [_xxxxx__xx_x_xx__x_____("Attachment.CopyFileInOutBrain")]
    public class CopyFileInOutBrainCommand : AttachmentTransferCommand
    {
        public CopyFileInOutBrainCommand()
        {
            TransferMode = __x_xxxxx____xxxx_x_xx_._x__x_xxx_xx__x__xxxxx_x.CopyFileInOutBrain;
        }
    }
}
