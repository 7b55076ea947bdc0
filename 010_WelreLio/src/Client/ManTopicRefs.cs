/*
 * Moves a note's topic reference while reporting progress, and builds the list of topic reference
 * infos for a topic. MoveManTopicRef first tries MoveManRefOnly. If that returns false, it
 * releases and deletes the note's data folder and removes the reference's database rows. It also
 * removes the sub-topic when no other reference uses it. Progress goes out as TaskMessage updates
 * only when sendRequest is set. GetManTopicRefs merges root references, local references and
 * remote brain versions into one list, then marks each local entry as LocalOnly or Shared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.Client.Connections;
using WelreLio.Client.Data;
using WelreLio.Client.Topics;
using WelreLio.Core.Logging;
using WelreLio.Sys;
using WelreLio.Sys.Brains;
using WelreLio.Sys.Results;

namespace WelreLio.Client
{
    public partial class ManTopicRefs
    {
        private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Reports Pending at the start and Moved on both success paths, and logs and reports any
        /// exception instead of letting it escape, unless a debugger is attached.
        /// </summary>
        public void MoveManTopicRef(NoteLiteral note, string internalPath, ManBrainRefInfo manRefCategory, bool sendRequest = true)
        {
            __xxx_x_xx__x_x__x_x__.Invalidate(note);
            // One TaskMessage instance is reused for every update. Only its Progress, State and
            // Text change as it moves from Started to Finished or Succeeded.
            TaskMessage details = TaskMessage.Create(Localization.GetText(DecodeString("\u001B\u000F\u000C\u0018\u0014å§ÔòòÀØÖø³©¦¸ó\u00A0\u008E\u009E\u009Cuaaq", "lH:p\u0094jq"), 0, false), TaskMessage.TaskState.Started, MessageChannel.Progress);
            details.Progress = 1;
            if (sendRequest)
            {
                _x_x_x___xxxxxxxx_xxx__.SendMessage(details);
            }

            SendManTopicRefsUpdatedByNoteEvent(note, NotePositionState.Pending);
            CoreHelpers.ShowWaitCursor();
            // All work happens inside the BeginUpdate scope, so it is disposed on the early return
            // and on the catch path too.
            using (manRefCategory.BeginUpdate(null))
            {
                try
                {
                    // When MoveManRefOnly succeeds, the method sends a Finished message and a
                    // result and returns here. The final Succeeded message with progress 100 is
                    // then never sent.
                    if (MoveManRefOnly(note))
                    {
                        SendManTopicRefsUpdatedByNoteEvent(note, NotePositionState.Moved);
                        CoreHelpers.ShowWaitCursor();
                        if (sendRequest)
                        {
                            details.State = TaskMessage.TaskState.Finished;
                            _x_x_x___xxxxxxxx_xxx__.SendMessage(details);
                            _x_x_x___xxxxxxxx_xxx__.SendResult(Localization.GetText(DecodeString("^HICYZj\u000F75\u0005\u0013\u000B7\u000Eâãÿ¶ËÏÙØÞ", "ÏÂ@G/Õ\u009A¯"), 0, false), Localization.GetText(DecodeString("pR#%?0p!\t\u001F\u001FõíÍäüÍÅ\u009Cÿ©««\u009C²¶\u0099\u0094", "\u000E0,É1ùB\u008FÒW@\u000F®¢"), 0, false));
                        }

                        return;
                    }

                    // Single throws if no reference, or more than one, matches both the note's
                    // topic and its id. The catch below handles that like any other failure.
                    TopicRef @ref = __xxx_xx_xxx_____xxxx__x.Single(r => r.SubTopic == note.Topic && r.SysNoteIdn == note.Idn);
                    details.Progress = 5;
                    if (sendRequest)
                    {
                        _x_x_x___xxxxxxxx_xxx__.SendMessage(details);
                    }

                    string resolvedDataFolderPath = __xxx_x_xx__x_x__x_x__.CreateInstanceOf(note);
                    DirectoryInfo di = new DirectoryInfo(resolvedDataFolderPath);
                    // The count is taken once and serves as the divisor in both progress loops.
                    // With zero subdirectories neither loop body runs, so the division never
                    // happens.
                    int count = di.GetDirectories().Count();
                    INativeCoreUtilities nativeUtilities = _x__xx_x_x__xx_x_xxxxxx_.Resolve<INativeCoreUtilities>();
                    int i = 0;
                    foreach (DirectoryInfo subDi in di.GetDirectories())
                    {
                        nativeUtilities.ReleaseDirectory(subDi.FullName, false);
                        // Maps the release loop onto 5–25 percent. With 4 subdirectories, i = 0..3
                        // gives 5, 10, 15 and 20, and the line after the loop sets 25.
                        details.Progress = (int)(5 + (float)i / (float)count * 20.0);
                        if (sendRequest)
                        {
                            _x_x_x___xxxxxxxx_xxx__.SendMessage(details);
                        }

                        i++;
                    }

                    details.Progress = 25;
                    if (sendRequest)
                    {
                        _x_x_x___xxxxxxxx_xxx__.SendMessage(details);
                    }

                    // A first connection deletes the reference's content row and link row, each
                    // only if found. It saves them before MoveManTopicRefOnly runs.
                    using (ClientDataConnection raha = _x___x_x__x__x_xxx__x.GetNewConnection())
                    {
                        TopicRefContent trcTitle = raha.GetTopicRefContents(note.Idn).SingleOrDefault(c => c.Topic == note.Topic);
                        if (trcTitle is object)
                        {
                            raha.Delete(trcTitle);
                        }

                        TopicRefLink trc = raha.GetTopicRefLink(note.Topic, note.Idn);
                        if (trc is object)
                        {
                            raha.Delete(trc);
                        }

                        raha.SaveChanges();
                    }

                    MoveManTopicRefOnly(note);
                    using (ClientDataConnection aha = _x___x_x__x__x_xxx__x.GetNewConnection())
                    {
                        // The reference row is always deleted. The sub-topic is deleted only if
                        // the in-memory collection holds no reference with a different ManTopicId
                        // that points at the same sub-topic.
                        aha.Delete(@ref);
                        if (__xxx_xx_xxx_____xxxx__x.Count(ah => ah.ManTopicId != @ref.ManTopicId && ah.SubTopic == @ref.SubTopic) == 0)
                        {
                            // The sub-topic's contents are deleted before the sub-topic itself,
                            // all within this connection's single SaveChanges.
                            foreach (TopicContent tc in aha.GetTopicContents(@ref.SubTopic))
                            {
                                aha.Delete(tc);
                            }

                            aha.Delete(@ref.SubTopic);
                        }
                        else
                        {
                            // When other references still share the sub-topic, it is kept and the
                            // Moved event is sent a second time.
                            SendManTopicRefsUpdatedByNoteEvent(note, NotePositionState.Moved);
                        }

                        aha.SaveChanges();
                    }

                    details.Progress = 30;
                    if (sendRequest)
                    {
                        _x_x_x___xxxxxxxx_xxx__.SendMessage(details);
                    }

                    // Folder deletion is skipped when the folder no longer exists. The
                    // subdirectory list is read again here, so its length can differ from the
                    // count taken earlier.
                    if (Directory.Exists(resolvedDataFolderPath))
                    {
                        int j = 0;
                        foreach (DirectoryInfo subDi in di.GetDirectories())
                        {
                            Directory.Delete(subDi.FullName, true);
                            // Maps deletion onto 30–85 percent. With 4 subdirectories, j = 0..3
                            // gives 30, 43, 57 and 71, because the int cast truncates 43.75, 57.5
                            // and 71.25.
                            details.Progress = (int)(30 + (float)j / (float)count * 55);
                            if (sendRequest)
                            {
                                _x_x_x___xxxxxxxx_xxx__.SendMessage(details);
                            }

                            j++;
                        }

                        Directory.Delete(resolvedDataFolderPath, true);
                    }

                    details.Progress = 90;
                    if (sendRequest)
                    {
                        _x_x_x___xxxxxxxx_xxx__.SendMessage(details);
                    }

                    // The reference leaves the in-memory collection only after every database and
                    // disk step succeeded. Any exception before this point leaves it in place.
                    __xxx_xx_xxx_____xxxx__x.Remove(@ref);
                }
                catch (Exception ex)
                {
                    CoreHelpers.ShowWaitCursor();
                    ____xx_x___xxxxxx_x__.Error(LogMessage.Format(DecodeString("Áñµ", "\u0001uÉz$]ñ¢"), new object[]{ex}), 1427);
                    // Under a debugger the exception is rethrown. Otherwise a failure result is
                    // sent when sendRequest is set, and the return skips the final Succeeded
                    // message.
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    if (sendRequest)
                    {
                        _x_x_x___xxxxxxxx_xxx__.SendResult(Localization.GetText(DecodeString("T~\u007FICT\u0014\u0005-#3)\u0001)\0\u0018éé\u00A0Áõ×ÆÔ", "=\u0012øÇQRM\u0019ÁdI^ÜÞ"), 0, false), Localization.GetText(DecodeString("", ",SOpÝ\u0088Î\u0087Þ!Ë\u00A0¬\u0002>"), 0, false));
                    }

                    return;
                }
            }

            CoreHelpers.ShowWaitCursor();
            if (sendRequest)
            {
                details.Progress = 100;
                // The completion text is formatted with internalPath as its single argument.
                details.Text = Localization.GetText(DecodeString("lFWQ+,|\u001D\u0005\u000B\u000B\u0001\u0019Áøðññ\u0088éÑ×§½µ³", "ô»\u0005r¸]åT"), new string[]{internalPath});
                details.State = TaskMessage.TaskState.Succeeded;
                _x_x_x___xxxxxxxx_xxx__.SendMessage(details);
            }
        }

        /// <summary>
        /// The flags choose which sources feed the result. getAll adds the root's references,
        /// getTopicRefs adds the topic's own references, and getSubCount adds remote brain versions
        /// and reclassifies the local ones.
        /// </summary>
        public List<ManTopicRefInfo> GetManTopicRefs(Guid topicId, bool getAll, bool getTopicRefs, bool getSubCount)
        {
            List<ManTopicRefInfo> manRefInfos = new List<ManTopicRefInfo>();
            if (getAll)
            {
                manRefInfos.AddRange(GetManTopicRefsFor(ManTopicIds.Root, null));
            }

            // Root and Guid.Empty skip all topic-specific work. For them the result is the root
            // list when getAll is set, and an empty list otherwise.
            if (topicId != ManTopicIds.Root && topicId != Guid.Empty)
            {
                List<ManTopicRefInfo> manTopicRefInfos = null;
                TopicHeader trcTitle = GetTopicHeader(topicId);
                // manTopicRefInfos stays null when getTopicRefs is false, and the Shared/LocalOnly
                // reclassification below is then skipped.
                if (getTopicRefs)
                {
                    manTopicRefInfos = GetManTopicRefsFor(topicId, trcTitle);
                    manRefInfos.AddRange(manTopicRefInfos);
                }

                if (getSubCount)
                {
                    TopicSettings topicSettings = GetTopicSettings(topicId);
                    BrainInfoResult bi = trcTitle.GetBrainInfo();
                    if (bi.HasData())
                    {
                        List<BrainInfo.BrainVersionInfo> manTopicRefs = bi.Data;
                        using (List<BrainInfo.BrainVersionInfo>.Enumerator enumerator = manTopicRefs.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                BrainInfo.BrainVersionInfo brainInfo = enumerator.Current;
                                // The duplicate check runs against the whole accumulated list,
                                // root entries included. A brain version already present under the
                                // same id is therefore not added again.
                                if (manRefInfos.Count(ah => ah.ManTopicID == brainInfo.BrainID) <= 0)
                                {
                                    string manTopicName = _x_x__xx__x_x__x_x____x_.GetTopicName(brainInfo.BrainID);
                                    ManTopicTypeManager manTopicTypeManager = GetManTopicTypeManager(topicId, brainInfo.BrainID);
                                    // Entries added here are marked Remote, and GetManTopicRow is
                                    // called with true for them.
                                    manRefInfos.Add(new ManTopicRefInfo(brainInfo, topicId, topicSettings, trcTitle, GetManTopicRow(topicId, brainInfo.BrainID, true), null, ManTopicType.Remote, true, manTopicName, manTopicTypeManager));
                                }
                            }
                        }

                        if (manTopicRefInfos is object)
                        {
                            using (List<ManTopicRefInfo>.Enumerator enumerator = manTopicRefInfos.GetEnumerator())
                            {
                                while (enumerator.MoveNext())
                                {
                                    ManTopicRefInfo localBrainInfo = enumerator.Current;
                                    ManTopicType topicType;
                                    // A local entry is Shared when any brain version has its id,
                                    // and LocalOnly when none does.
                                    if (manTopicRefs.Count(brainInfo => brainInfo.BrainID == localBrainInfo.ManTopicID) == 0)
                                    {
                                        topicType = ManTopicType.LocalOnly;
                                    }
                                    else
                                    {
                                        topicType = ManTopicType.Shared;
                                    }

                                    // The transaction event is sent only when the type actually
                                    // changes. Unchanged entries cause no event, and the lambda
                                    // copies the new type onto the topic row.
                                    if (topicType != localBrainInfo.TopicTypes)
                                    {
                                        localBrainInfo.TopicTypes = topicType;
                                        SendManTransactionEvent(GetManTopicRow(topicId, localBrainInfo.ManTopicID, false), topicRef =>
                                    {
                                        topicRef.TopicType = localBrainInfo.TopicTypes;
                                    });
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Missing brain data sends a Failed notification carrying the first error,
                        // or an empty text when there are no errors. Topic-ref entries gathered so
                        // far are still returned.
                        _x_x_x___xxxxxxxx_xxx__.SendMessage(TaskMessage.CreateForTopic(bi.Errors.FirstOrDefault() ?? "", topicId, TaskMessage.TaskState.Failed, MessageChannel.Notification));
                    }
                }
            }

            return manRefInfos;
        }
    }
}
