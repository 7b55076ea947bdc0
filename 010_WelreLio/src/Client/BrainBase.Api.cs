/*
 * BrainBase exposes client operations for attaching files, opening paths and brains, creating,
 * deleting and removing thoughts, and closing the client. Most methods pass a context or database
 * field to the _xxxx__x________xx___ member and return its OutEntry or OutThoughts result. Around
 * that call they do client-side bookkeeping, such as saving UserState, moving or linking thoughts,
 * and trimming recent-thought lists. CreateThought goes through CreateAttachments when the cleaned
 * name is an existing path, and otherwise creates the thought directly. CheckPath classifies a
 * file or directory and can show a localized error dialog for any status other than None.
 */
using WelreLio.Core;
using WelreLio.Core.Events;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Ownership;
using WelreLio.Core.Results;
using WelreLio.Client.Attachments;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Client {
    public abstract partial class BrainBase {
        /// <summary>
        /// Every message text and localization key in this class goes through this helper, which
        /// hands the text and key pair to EncodedStringTable.Decode.
        /// </summary>
        private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// The conditional binds looser than ??, so withoutGroup gives Guid.Empty, and otherwise
        /// the active thought's id is used, falling back to HomeThoughtId. The id is computed now
        /// and captured by the destination factory, so a later activation change does not redirect
        /// it.
        /// </summary>
        public OutEntries CreateAttachments(Dictionary<string, AttachmentType> entries, FilteredEventDefinition filter, bool withoutGroup, bool silent, params string[] paths) {
            var groupId = withoutGroup ? Guid.Empty : Plex.ActiveThought?.Id ?? Plex.HomeThoughtId;
            return _x__xxxx_xxxxxx_x___x___(new AttachmentRequest(paths,
                entries,
                filter,
                _x____x_xx__xxx__xx____,
                __xxxx_x__xx_x__xx__x___,
                () => new ThoughtDestination(groupId),
                OwnershipMode.GroupIdFromEntry, null, silent));
        }

        /// <summary>
        /// The group is chosen in this order: an explicit groupId, then the active thought, then
        /// the home thought. A single path is wrapped as both the path list and its entry map.
        /// Unlike CreateAttachments, the entry owns the result and the label is forwarded.
        /// </summary>
        public OutEntries AttachEntry(AttachmentType type,
            FilteredEventDefinition filter,
            string label,
            string path,
            bool silent, Guid? groupId = null) {
            var targetGroupId = groupId ?? Plex.ActiveThought?.Id ?? Plex.HomeThoughtId;
            return _x__xxxx_xxxxxx_x___x___(new AttachmentRequest(new[] { path },
                ToEntryMap(type, new[] { path }),
                filter,
                _x____x_xx__xxx__xx____,
                __xxxx_x__xx_x__xx__x___,
                () => new ThoughtDestination(targetGroupId), OwnershipMode.OwnedByEntry,
                label, silent));
        }

        public OutEntry OpenPath(string path) {
            // A null or empty path returns an error result without calling the loader.
            if (!string.IsNullOrEmpty(path)) {
                return _xxxx__x________xx___.OpenPath(____x____x_xx_xx_x_xxx__, path);
            }

            return OutBase<OutEntry>.FromErrors(new[] { DecodeString("", "ö\"Z)ýË\u0004<>|") });
        }

        public OutEntry OpenBrain(Guid brainId) {
            var result = _xxxx__x________xx___.LoadBrain(____x____x_xx_xx_x_xxx__, brainId);
            // The brain id is written to the session and startup state whatever the load returned.
            // It is not persisted here: UserState.Save runs in Close and CreateThought.
            UserState.Session.LastBrainId = brainId;
            UserState.Startup.BrainId = brainId;
            return result;
        }

        public void ActivateThought(Guid thoughtId) {
            Plex.Activate(thoughtId);
        }

        public void Close(bool permanently) {
            // Close logs the display name and context, then saves state before unregistering this
            // instance. It then resets Plex, which may be null at this point, and raises the
            // closed event last.
            _xx_xx___x__x_xx_xxx_xxx.Info(LogMessage.Create(DecodeString("", "ë·\u0095\u007F¾L/¶W\u008Fwm\u0088`TßcO") + DisplayName
                + DecodeString("", "Ï9«\u00834°Ï\"\u008D") + ____x____x_xx_xx_x_xxx__
                + DecodeString("d", "ÖÜPI")), 2286);
            UserState.Save();
            __xx___xxxxxx__xxx__x_x.Unregister(this, permanently);
            Plex?.Reset();
            OnClosed(EventArgs.Empty);
        }

        public OutThoughts CreateThought(Guid parentId, Relation relation, string name, ThoughtKind kind, Guid? typeId, bool isPrivate, bool isLocal, bool activate) {
            var result = new OutThoughts();
            // A decoded substring is stripped from the name, and the remainder is tested as a
            // file-system path.
            var path = name.Replace(DecodeString("1", "\u0003\u000FL«kêíø"), "");
            if (!string.IsNullOrEmpty(path) && PathUtil.Exists(path, false)) {
                // With Relation.None, withoutGroup is true, so the attachment is created with
                // Guid.Empty as its group. Otherwise it goes under the active or home thought.
                var attached = CreateAttachments(ToEntryMap(AttachmentType.File, new[] { path }), FilteredEventDefinition.Default,
                    relation == Relation.None, false, path);
                if (attached.HasErrors()) {
                    result.Errors.AddRange(attached.Errors);
                } else {
                    var thoughts = new List<Thought>();
                    foreach (Attachment attachment in attached.Data.Attachments) {
                        // Attachments whose SourceId resolves to no thought are skipped, so the
                        // result can hold fewer thoughts than there were attachments.
                        Thought thought = FindThoughtFor(attachment.SourceId).Thought;
                        if (thought != null) {
                            if (typeId.HasValue) {
                                thought.TypeId = typeId;
                                // The type thought becomes a parent of the new thought through a
                                // Child link.
                                LinkThoughts(typeId.Value, thought.Id, Relation.Child);
                            }
                            var activeId = Plex.ActiveThought?.Id ?? Plex.HomeThoughtId;
                            // The attachment was placed under the active thought, so it is moved
                            // only when the requested parent is a different thought.
                            if (activeId != parentId) {
                                MoveThought(thought.Id, parentId);
                            }
                            if (relation != Relation.None) {
                                // A Child relation to the active thought is skipped because the
                                // attachment already sits under it. Any other relation, or a Child
                                // relation to another parent, adds an explicit link.
                                if (relation != Relation.Child || activeId != parentId) {
                                    LinkThoughts(parentId, thought.Id, relation);
                                }
                            }
                            thoughts.Add(thought);
                        }
                    }
                    result.Thoughts = new List<Thought>();
                    result.Thoughts.AddRange(thoughts);
                }
            } else {
                // This branch is taken when the stripped name is empty or no such path exists. The
                // thought is then created in the database from the unmodified name.
                result = _xxxx__x________xx___.CreateThought(_x_x_xxx_x__xxxx__x____.Database, name, relation, kind, parentId, typeId, isPrivate, isLocal);
            }

            if (!result.HasErrors()) {
                if (activate) {
                    // Precondition: a successful result needs at least one thought, because First
                    // throws on an empty sequence.
                    NavigateTo(result.Thoughts.First().Id, true, null);
                } else {
                    // Without activation, the new thoughts are dropped from history, the recent
                    // list and the cache. The current recent entry is also removed and invalidated
                    // so it is rebuilt, and then the state is saved.
                    var currentId = RecentThoughts.CurrentId();
                    foreach (Thought thought in result.Thoughts) {
                        UserState.History.Remove(thought.Id);
                        RecentThoughts.Remove(thought.Id);
                        ThoughtCache.Invalidate(thought.Id);
                    }
                    if (currentId.HasValue) {
                        RecentThoughts.Remove(currentId.Value);
                        ThoughtCache.Invalidate(currentId.Value);
                    }
                    UserState.Save();
                }
            }
            return result;
        }

        public OutEntry DeleteThoughts(List<Guid> thoughtIds) {
            // The delete call's result is discarded. After the view refresh, the method always
            // returns success with a null table.
            _xxxx__x________xx___.DeleteThoughts(_x_x_xxx_x__xxxx__x____.Database, thoughtIds);
            RefreshView();
            return OutEntry.Ok((Hashtable)null);
        }

        protected LoadStatus CheckPath(string path, bool detailed, bool report = true) {
            var status = LoadStatus.None;
            var resolvedPath = "";

            // Files are checked before directories. A path that is neither keeps LoadStatus.None,
            // so nothing is reported.
            if (System.IO.File.Exists(path)) {
                status = PathCheck.CheckFile(path);
            } else if (System.IO.Directory.Exists(path)) {
                status = PathCheck.CheckDirectory(path, ref resolvedPath);
            }

            // With report false, no dialog is shown, but the computed status is still returned.
            if (status != LoadStatus.None && report) {
                // When CheckDirectory set resolvedPath through the ref argument, the dialog names
                // the file from that resolved path. An empty resolvedPath keeps the caller's path.
                path = string.IsNullOrEmpty(resolvedPath) ? path : resolvedPath;
                var fileName = System.IO.Path.GetFileName(path);
                // The detailed and short branches each pick a title key (GetText with 1) and a
                // message key (GetText with 0). The message is formatted with the file name,
                // separately for FileNotFound, OutOfMemory and all other statuses.
                if (detailed) {
                    if (status == LoadStatus.FileNotFound) {
                        __xxxx_x__xx_x__xx__x___.ShowError(Localizer.GetText(
                                DecodeString("\u008F¬£¤¿\u0082\u0089Ý»v}qtvHI]No\u0005  8\"\u0002\u001E\u001CÉéÁàèáØÐÑÑ", "ç\\Y%\\ä\u009EO\u009Ac+Ã"), 1, false),
                            string.Format(Localizer.GetText(
                                DecodeString("O|tUMABk-.%w&\u000E\u0002\u00100ìéúýû", "Â\u000BìQ%\u0011ñi\u008D\u000B±\u0005\r"), 0, false),
                                fileName));
                    } else if (status == LoadStatus.OutOfMemory) {
                        __xxxx_x__xx_x__xx__x___.ShowError(Localizer.GetText(
                                DecodeString("", "\u0090N%~ï"), 1, false),
                            string.Format(Localizer.GetText(
                                DecodeString("", "!\u0093è°:\u0001á"), 0, false),
                                fileName));
                    } else {
                        __xxxx_x__xx_x__xx__x___.ShowError(Localizer.GetText(
                                DecodeString("ò£¾§º\u0085\u008CÞ¶\u008ArlwsOL^C\u0010\u0008#%?'\u0001\u0003\u00134êÄçíâÕÏÜÒ", ""), 1, false),
                            string.Format(Localizer.GetText(
                                DecodeString("J\u007Fyj@BGl(-8x\u0008\n\0\u001C\u0016÷éÈüðÆùÅÙË£", "@â\u009BJ3\u0008"), 0, false),
                                fileName));
                    }
                } else if (status == LoadStatus.FileNotFound) {
                    __xxxx_x__xx_x__xx__x___.ShowError(Localizer.GetText(
                            DecodeString("ôÑ«¸¶´\u0095¾\u0086\u0093\u008A+HvvD\\J", "\r\u0083í9\rûV\u0081'"), 1, false),
                        string.Format(Localizer.GetText(
                            DecodeString("ÿ¬¤¥½±\u0092»\u009D\u009Et$WqsCa[X),4", "\u000F,â\u009EñÅ"), 0, false),
                            fileName));
                } else if (status == LoadStatus.OutOfMemory) {
                    __xxxx_x__xx_x__xx__x___.ShowError(Localizer.GetText(
                            DecodeString("h]W4\" !\n\n\u000F\u0006V;ãáñïÇ", "Lë¢Pó¯PÆ"), 1, false),
                        string.Format(Localizer.GetText(
                            DecodeString("ò×Ñ²¨º¯´\u0080\u0095\u0080ÐThu\u007FmG\\Nx, 6", "7^\u0003\u0019ó÷r"), 0, false),
                            fileName));
                } else {
                    __xxxx_x__xx_x__xx__x___.ShowError(Localizer.GetText(
                            DecodeString("(\u001D\u0017ôâàáÊÊÏÆ\u0096û£¡±¯\u0087", "¢ßÉ\u001FÀÊÑl\u0096è\u009C^Ü"), 1, false),
                        string.Format(Localizer.GetText(
                            DecodeString("I~vkCC@m+,'y\u000B\u000B\u0007\u001D\u0015öæÉÿñÁøÆØ´¢", "å\u0003³möÍi\u009AÏ¯"), 0, false),
                            fileName));
                }
            }

            return status;
        }

        public OutEntry RemoveThought(Guid thoughtId) {
            // The suspension scope is disposed when RemoveThoughts returns or throws, so it covers
            // only this single-id removal.
            using (__xxxx_xxx_x_x__xxx_xxxx.Suspend(null)) {
                return _xxxx__x________xx___.RemoveThoughts(
                    ____x____x_xx_xx_x_xxx__,
                    new List<Guid> { thoughtId });
            }
        }
    }
}
