/*
 * Picks which message data entries may start sending by removing duplicates and then holding back
 * active entries whose user thing already has a sending or done entry. The remaining methods pass
 * their arguments, together with the same two shared fields, on to one helper object.
 * IsThingIncluded filters thing identities using the IncludeForgotten and ExcludeACThings
 * settings.
 */
namespace WelreLio.Client;

public abstract partial class CommunicatorSendMessageDaemon
{
    /// <summary>
    /// Checks which sendable messages (concurrent sends) are eligible to be started
    /// </summary>
    public List<MessageData> GetStartableMessageDatas(List<MessageData> allSendableMessagedata)
    {
        // Remove duplicate message datas with the same status, user thing and artifact id
        var sendableMessageDatas = new List<MessageData>();
        // Only the first entry for each status, user thing and artifact combination is kept, and
        // input order is preserved, so a later duplicate never replaces an earlier one.
        foreach (var messageData1 in allSendableMessagedata)
        {
            var messageData2 = sendableMessageDatas.FirstOrDefault(
                messageData3 => messageData3.Status == messageData1.Status &&
                    messageData3.UserThingID == messageData1.UserThingID &&
                    messageData3.ArtifactID == messageData1.ArtifactID);
            if (messageData2 == null)
            {
                // It is unique, add it
                sendableMessageDatas.Add(messageData1);
            }
        }

        var sendableMessageDatasCopy = new List<MessageData>();
        // This list may hold the same user thing ID more than once, which is harmless because it
        // is only used for Contains checks.
        var userThingIdsOfDone = sendableMessageDatas.Where(messageData => messageData.Status is MessageDataStatus.sending or MessageDataStatus.done).Select(messageData => messageData.UserThingID).ToList();
        foreach (var sendableMessageData in sendableMessageDatas)
        {
            // Entries that are not active always pass. An active entry is dropped when its user
            // thing is already sending or done, so if user thing U has one sending and one active
            // entry, only the sending one is returned.
            if (sendableMessageData.Status != MessageDataStatus.active || !userThingIdsOfDone.Contains(sendableMessageData.UserThingID))
            {
                sendableMessageDatasCopy.Add(sendableMessageData);
            }
        }

        return sendableMessageDatasCopy;
    }

    /// <summary>
    /// Each Get method passes the same first field, the ID of the second field and the from time,
    /// and returns the resulting set of Guids.
    /// </summary>
    public HashSet<Guid> GetMessageDatas(DateTime from)
    {
        return __xxxxxxx____x___xxx.GetMessageDatasWithRelationInfo(__x_xxx__xxx_xx_x__x___, __x__x_xxxxxx___xxx___x.ID, from);
    }

    public HashSet<Guid> GetCanvases(DateTime from)
    {
        return __xxxxxxx____x___xxx.GetCanvasesWithRelationInfo(__x_xxx__xxx_xx_x__x___, __x__x_xxxxxx___xxx___x.ID, from);
    }

    public HashSet<Guid> GetThings(DateTime from)
    {
        return __xxxxxxx____x___xxx.GetThingsWithRelationInfo(__x_xxx__xxx_xx_x__x___, __x__x_xxxxxx___xxx___x.ID, from);
    }
    public HashSet<Guid> GetReminders(DateTime from)
    {
        return __xxxxxxx____x___xxx.GetRemindersWithRelationInfo(__x_xxx__xxx_xx_x__x___, __x__x_xxxxxx___xxx___x.ID, from);
    }

    public HashSet<Guid> GetAttchments(DateTime from)
    {
        return __xxxxxxx____x___xxx.GetAttachmentsWithRelationInfo(__x_xxx__xxx_xx_x__x___, __x__x_xxxxxx___xxx___x.ID, from);
    }

    public void Send(Action<IThingIdentity> action, CancellationTokenSource cts)
    {
        __xxxxxxx____x___xxx.SendAllAddedThings(__x_xxx__xxx_xx_x__x___, action, cts);
    }

    public void Send(Guid identifier, Action<IThingIdentity> action, CancellationTokenSource cts)
    {
        __xxxxxxx____x___xxx.SendAllAddedThingsReferredByProperties(__x_xxx__xxx_xx_x__x___, identifier, action, cts);
    }

    public void SendName(Guid identifier, Action<RelationIdentity> action, CancellationTokenSource cts)
    {
        __xxxxxxx____x___xxx.SendAllRelationsNamingThing(__x_xxx__xxx_xx_x__x___, identifier, action, cts);
    }

    public void SendMessageDatas(Guid identifier, Action<MessageDataIdentity> action, CancellationTokenSource cts)
    {
        __xxxxxxx____x___xxx.SendAllRelationsPointingToThing(__x_xxx__xxx_xx_x__x___, identifier, action, cts);
    }

    public void SendReminders(Guid identifier, Action<IReminderIdentity> action, CancellationTokenSource cts)
    {
        __xxxxxxx____x___xxx.SendReminders(__x_xxx__xxx_xx_x__x___, identifier, action, cts);
    }

    /// <summary>
    /// Forgotten things count only when IncludeForgotten is set. When ExcludeACThings is set, a
    /// thing with ACType 1 is rejected even if it passed the forgotten check.
    /// </summary>
    private bool IsThingIncluded(IThingIdentity thingIdentity)
    {
        if (IncludeForgotten || !thingIdentity.ForgottenDateTime.HasValue)
        {
            if (ExcludeACThings)
            {
                return thingIdentity.ACType != 1;
            }
            return true;
        }
        return false;
    }
}
