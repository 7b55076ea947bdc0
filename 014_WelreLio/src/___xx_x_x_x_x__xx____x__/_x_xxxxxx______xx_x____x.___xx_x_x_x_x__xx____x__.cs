/*
 * Three methods edit one stored attachment record: its name, its location, or its file timestamp
 * and data length. Each returns a failure result early when a flag reached through
 * brain.___x__x_xx__xxx______xxx is false. Otherwise, inside a try block, it loads the attachment
 * by id, changes fields, saves it and records the change with its old and new value through
 * ____xxxxx_xxxx_xxxx_, then notifies brain.__x_x__xxxxx____x____xx about the attachment's source.
 * Every catch logs the exception, rethrows when a debugger is attached and otherwise returns a
 * failure holding ex.Message. The rename can also carry the new name onto the record that SourceId
 * points to.
 */
namespace WelreLio.___xx_x_x_x_x__xx____x__ {
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Threading.Tasks;
    using _xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
    using Microsoft.EntityFrameworkCore;
    using Newtonsoft.Json;
    using WelreLio.___xx_x_x_x_x__xx____x__._x_x_x_x_xx__x_x_xxx;
    using static WelreLio.___xx_x_x_x_x__xx____x__.___x__xxxxx_x_xx___xxx;
    using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
   public partial class _x_xxxxxx______xx_x____x {
        /// <summary>
        /// Renames an attachment and, unless that source record already has a ChangedName entry,
        /// renames the record at attachment.SourceId too. No step awaits anything, so every path
        /// hands back a completed task through Task.FromResult.
        /// </summary>
        public Task<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__> _x__x_____xx__xxx__xx_x_(_x_xxx_xxxxxx__x_x_xxx brain, Guid attachmentId, string name) {
            // When this flag is false nothing is loaded or changed, and the caller gets the result
            // of __x_x__x_x____x_x_xxxxx.
            if (!brain.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x) {
                return Task.FromResult<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>(__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>.__x_x__x_x____x_x_xxxxx());
            }
            try {
                brain.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("\u0084¶»\u0089Ã§\u009EwKel~EEY^,=\u001E63\0", "28É\u009D\u0013LVà\\{¼"));
                // The lookup result is used without a null check, so a null attachment throws at
                // attachment.Name and ends in the catch block.
                _xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x attachment = brain.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachmentId);
                // This call and the one after the save both pass the attachment and Update, so
                // they bracket every field change made in between.
                brain.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                // The name is replaced before it is stored, so the attachment, and later the
                // source record, get the processed value, not the raw argument.
                name = ___x__x_____x_xx__xxxx_._x_xx___xx_xx__xxxx_xxx(name);
                // The previous name is read before the assignment because the modification record
                // needs both values.
                string oldName = attachment.Name;
                attachment.Name = name;
                // The save passes true, true, false; the content update below passes true, false,
                // false.
                brain.__xx_xxx_____x_x____x_._xx_x____xxxxxxx__x__xx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, true, true, false);
                ____xxxxx_xxxx_xxxx_(brain, (_xxx___xx_xxx__xxxx_._x__x__xxxxxx_x__x_x)attachment, _xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.ChangedName, oldName, attachment.Name);
                brain.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                brain.__x_x__xxxxx____x____xx._xx___x_xx_______x__x_xx(new Guid?(attachment.SourceId), false);
                _xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ thought = brain.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<_xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>(attachment.SourceId);
                // The modification list for thought.Id is queried with 20 and false. If it holds
                // any ChangedName entry, the source record keeps its own name and only the message
                // on the next line is logged.
                if (brain.__xx_xxx_____x_x____x_.___xxx_x_x____x__x_x_x_x(thought.Id, 20, false).FirstOrDefault<_xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx>(modification => modification.ModType == _xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.ChangedName) != null) {
                    ____xxxx___x__xx_x_xxxxx.___xx__x__xx___x__x_x_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("", "á±y*hê@") + thought.Name + ___xxx__x___x__xx_x_x(")rvm@H\u0013U/h.\")\u0005\u0008\u001A\u0014åéúµþÆÉÐÍÌ£í½¯Â\u0081\u0091\u0084Þgaf~CMI\u0017\\ )=z\u0013\r\u0001\u0017\u0010áï", "ò\u0086¹Õð")), 4023);
                } else {
                    // Only runs when the source name is about to follow the attachment; it passes
                    // an object built from thought.Id.
                    brain.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx.__x_x___x_xx_x_xx_xxx__x(___xx__xxxxxx_x_xx___x_x._xxx_x__x_x_x_xxxx_x_xx_.__xxx__x__xxx___xxxx__(thought.Id));
                    brain.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>(thought, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                    string label = _xxxxxx__xx__xx_xxxxxx._xx_xxxx_x____xxx___xx__._x___x___xx______x_xx__(name);
                    // An empty label leaves both the label and the name untouched; only a
                    // non-empty one is stored and logged as ChangedLabel.
                    if (label.Length > 0) {
                        name = _xxxxxx__xx__xx_xxxxxx._xx_xxxx_x____xxx___xx__._x_xx_x_____xxx__x_xx___(name);
                        string oldLabel = thought.Label;
                        thought.Label = label;
                        ____xxxxx_xxxx_xxxx_(brain, (_xxx___xx_xxx__xxxx_._x__x__xxxxxx_x__x_x)thought, _xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.ChangedLabel, oldLabel, thought.Label);
                    }
                    // The record takes the name as it stands here, which is the rewritten form
                    // whenever a label was found.
                    string oldThoughtName = thought.Name;
                    thought.Name = name;
                    brain.__xx_xxx_____x_x____x_._xx_x____xxxxxxx__x__xx<_xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>(thought, true, true, false);
                    ____xxxxx_xxxx_xxxx_(brain, (_xxx___xx_xxx__xxxx_._x__x__xxxxxx_x__x_x)thought, _xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.ChangedName, oldThoughtName, thought.Name);
                    brain.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>(thought, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                    brain.__x_x__xxxxx____x____xx._x_xx_xxx_xxxx_xx_xx__(new Guid[] { thought.Id });
                }
                // On success the caller receives a one-element list holding the edited attachment.
                return Task.FromResult<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>(__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__.__x_x__x__xxxx__xxxxxx__(new List<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x> {
                    attachment
                }));
            } catch (Exception ex) {
                // The logged number differs in each method (4048, 4095, 4129), which tells the
                // three failure sites apart.
                ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("O\u000B?", "¢¸\u0098@æÍv\u00ADÍä]J\u0014!þ\u0011Ã"), new object[] { ex }), 4048);
                // With a debugger attached, the bare throw keeps the original stack trace. Without
                // one, the error becomes a failure result carrying only its message.
                if (System.Diagnostics.Debugger.IsAttached) {
                    throw;
                }
                return Task.FromResult<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>(__xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__>.__xxx___xx_x_xx_xxx_x(new string[] {
                    ex.Message
                }));
            }
        }

        /// <summary>
        /// Changes where an attachment's data lives, after two length checks that run before the
        /// flag guard and outside the try. A null location therefore throws at the first Length
        /// read and reaches the caller.
        /// </summary>
        public __xxx__xxx_x__xx.___xx_xx___x_x__xx____x __xx__x_xx__xxxxx_x_xx__(_x_xxx_xxxxxx__x_x_xxx brain, Guid attachmentId, _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x type, string location) {
            // Any location longer than 1024 characters is refused whatever its type; for example,
            // a 1500-character location fails here before the type is looked at.
            if (location.Length > 1024) {
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx.___xx_xx___x_x__xx____x>.__xxx___xx_x_xx_xxx_x(new string[] {
                    ___xxx__x___x__xx_x_x("", "\u000B\u001E\u0093¥ã Âµñtï\u009A\u00AD:t") + location
                });
            }
            // Only the two listed types also have to fit within _____x_xxxx_x__x___xx__x; the
            // returned message includes that limit and the rejected location.
            if (location.Length > _____x_xxxx_x__x___xx__x && (type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x._x___xx_xx_x_x__xxx___ || type == _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.___x_xx_xx____x__x_x_x_)) {
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx.___xx_xx___x_x__xx____x>.__xxx___xx_x_xx_xxx_x(new string[] {
                    ___xxx__x___x__xx_x_x("", "Ð\u001B+*O¬ëªÖ,&È") + _____x_xxxx_x__x___xx__x + ___xxx__x___x__xx_x_x("Êáø", "98§Ëòu\u009A2V") + location
                });
            }
            if (!brain.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x) {
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx.___xx_xx___x_x__xx____x>.__x_x__x_x____x_x_xxxxx();
            }
            try {
                // Here the attachment is loaded before the brain call on the next line, the
                // reverse of the rename's order.
                _xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x attachment = brain.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachmentId);
                brain.__xx__x____x__xx_x__x_x_(___xxx__x___x__xx_x_x("ÌÎÃÁ\u009Bï¦¾\u0090¬«\u0087\u008E\u009C\u0096fdeTpEL@R-'", ""));
                brain.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._xx_x_x_x_xx_x_x__xxxxx_();
                // The object passed here is built from attachmentId alone, not from the loaded
                // attachment.
                brain.___xxx_x_xxx_x_xxx_xxx.__x_x__x___x_xxxxx_x__xx._xxx_x_x___x_x_x__xx(new ___xx__xxxxxx_x_xx___x_x._xx___x__x__xx___xx___xx(attachmentId));
                brain.___xxx_x_xxx_x_xxx_xxx._xxxxx__x_x___x___xx_xxx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                // The old location is captured so the ChangedLocation record holds both the old
                // and new paths.
                string oldLocation = attachment.Location;
                attachment.Location = location;
                brain.__xx_xxx_____x_x____x_._xx_x____xxxxxxx__x__xx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, true, true, false);
                ____xxxxx_xxxx_xxxx_(brain, (_xxx___xx_xxx__xxxx_._x__x__xxxxxx_x__x_x)attachment, _xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.ChangedLocation, oldLocation, attachment.Location);
                brain.___xxx_x_xxx_x_xxx_xxx.__x_x______xx___x_x_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, _xxx___xx_xxx__xxxx_._x___x__xxxxx_xx_____x_.Update);
                // Passes the source id and true to a helper before the notifications for the
                // source and the attachment.
                ___x_x_x___x_xxx_xxx_x(brain, attachment.SourceId, true);
                brain.__x_x__xxxxx____x____xx._x_xx_xxx_xxxx_xx_xx__(new Guid[] { attachment.SourceId });
                brain.__x_x__xxxxx____x____xx._xx___x_xx_______x__x_xx(new Guid?(attachment.SourceId), false);
                brain.__x_x__xxxxx____x____xx._xx_x_x_xxxx__xxx____x_x(new Guid[] { attachment.Id });
                // Success carries no payload; the argument is null.
                return __xxx__xxx_x__xx.___xx_xx___x_x__xx____x.____x__xxxxx____x__x_xx_(null);
            } catch (Exception ex) {
                ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("È\u008A¼", ")½\u0018´97«\u000B"), new object[] { ex }), 4095);
                if (System.Diagnostics.Debugger.IsAttached) {
                    throw;
                }
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx.___xx_xx___x_x__xx____x>.__xxx___xx_x_xx_xxx_x(new string[] {
                    ex.Message
                });
            }
        }

        /// <summary>
        /// Records that an attachment's file content changed by storing its modification time and
        /// data length. It logs no old or new text value.
        /// </summary>
        public __xxx__xxx_x__xx.___xx_xx___x_x__xx____x __x_xx_____xxxx__x(_x_xxx_xxxxxx__x_x_xxx brain, Guid attachmentId, DateTime modificationDateTime, long dataLength) {
            if (!brain.___x__x_xx__xxx______xxx.__x__xxx_______x_x__x) {
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx.___xx_xx___x_x__xx____x>.__x_x__x_x____x_x_xxxxx();
            }
            try {
                _xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x attachment = brain.__xx_xxx_____x_x____x_.__x_xxxx_x_xx_xx___x_xx_<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachmentId);
                // The property is nullable, so the plain DateTime argument is wrapped.
                attachment.FileModificationDateTime = new DateTime?(modificationDateTime);
                attachment.DataLength = dataLength;
                brain.__xx_xxx_____x_x____x_._xx_x____xxxxxxx__x__xx<_xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x>(attachment, true, false, false);
                // The modification type is whatever ________x_x__x_xx_xx_x_x returns for this
                // attachment given ChangedContent. Old and new values are null because no single
                // text field changed.
                ____xxxxx_xxxx_xxxx_(brain, (_xxx___xx_xxx__xxxx_._x__x__xxxxxx_x__x_x)attachment, ________x_x__x_xx_xx_x_x(attachment, _xxx___xx_xxx__xxxx_._xx_xx_xx_x_xxxx_xxx_xx._xxx_x_xx_x_____xx__x__.ChangedContent), (string)null, (string)null);
                brain.__x_x__xxxxx____x____xx._xx___x_xx_______x__x_xx(new Guid?(attachment.SourceId), false);
                // Both the source and the attachment itself are notified, the same pair of calls
                // as at the end of the location change.
                brain.__x_x__xxxxx____x____xx._xx_x_x_xxxx__xxx____x_x(new Guid[] { attachment.Id });
                return __xxx__xxx_x__xx.___xx_xx___x_x__xx____x.____x__xxxxx____x__x_xx_(null);
            } catch (Exception ex) {
                // Unlike the other two catch blocks, this message key is built with an empty
                // second argument.
                ____xxxx___x__xx_x_xxxxx._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(___xxx__x___x__xx_x_x("z8r", ""), new object[] { ex }), 4129);
                if (System.Diagnostics.Debugger.IsAttached) {
                    throw;
                }
                return __xxx__xxx_x__xx.___xxx__xxx_x__xxx_x_xxx<__xxx__xxx_x__xx.___xx_xx___x_x__xx____x>.__xxx___xx_x_xx_xxx_x(new string[] {
                    ex.Message
                });
            }
        }
    }
}
