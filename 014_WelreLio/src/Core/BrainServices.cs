/*
 * Saves and deletes field definitions within a session, and builds a type or tag hierarchy of
 * thoughts as a tree. Save and delete check session access first, stage database and change-status
 * edits, and then record a modification entry. Any exception in them is logged and turned into a
 * failure with no message list. The hierarchy method reads thoughts and the matching links over
 * one connection, takes thoughts that are no link's child as roots, and expands them breadth-first
 * with siblings sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Model.ChangeLog;
using WelreLio.Core.Services;

namespace WelreLio.Core;

public partial class BrainServices
{
    /// <summary>
    /// Chooses insert or update only by whether a stored definition has the same Id, so a renamed
    /// definition with a known Id is treated as an update.
    /// </summary>
    public ServiceResult SaveFieldDefinition(BrainSession session, FieldDefinition fieldDefinition)
    {
        if (!session.Access.IsGranted)
            return ServiceResults<ServiceResult>.AccessDenied();
        try
        {
            // The stored copy also supplies the old name for the modification record; null means a
            // create.
            FieldDefinition existing = session.Database.Find<FieldDefinition>(fieldDefinition.Id);
            ModificationKind modificationKind;
            if (existing == null)
            {
                session.AddLog(this.Unscramble("", "ÄÇhp"), Array.Empty<string>());
                // Clearing any pending Delete status before setting Insert keeps the object from
                // being flagged as both deleted and inserted in the same session.
                session.Changes.ClearStatus<FieldDefinition>(fieldDefinition, ChangeStatus.Delete);
                session.Changes.SetStatus<FieldDefinition>(fieldDefinition, ChangeStatus.Insert);
                session.Database.Add<FieldDefinition>(fieldDefinition);
                modificationKind = ModificationKind.CreatedFieldDefinition;
            }
            else
            {
                session.AddLog(this.Unscramble("Òàñó\u008DçÞÜÖ\u00A0´\u0092²\u0087\u0085\u0094³\u009B`dzrV@_Y", "ðÝ][\u009B¼"), Array.Empty<string>());
                // The Update status is cleared on the stored instance and then set on the incoming
                // one, so the status follows the object that was actually written.
                session.Changes.ClearStatus<FieldDefinition>(existing, ChangeStatus.Update);
                session.Database.Update<FieldDefinition>(fieldDefinition, true, true, false);
                session.Changes.SetStatus<FieldDefinition>(fieldDefinition, ChangeStatus.Update);
                modificationKind = ModificationKind.ChangedFieldDefinition;
            }
            // On create, existing?.Name gives null, so the record carries no old name; delete does
            // the reverse and passes a null new name.
            this.RecordModification(session, fieldDefinition.Id, BrainObjectKind.FieldDefinition, modificationKind, existing?.Name, fieldDefinition.Name);
            return ServiceResult.Success(null);
        }
        catch (Exception ex)
        {
            // The numeric argument tags the log entry; control then falls through to the generic
            // failure below.
            __x__xx_xxx__xx__xx_x__.Error(LogMessage.Format(ex.Message, Array.Empty<object>()), 1829);
        }
        // Reached only after an exception, because both success paths return inside the try block.
        return ServiceResults<ServiceResult>.Failure((List<string>)null);
    }

    public ServiceResult DeleteFieldDefinition(BrainSession session, Guid fieldDefinitionId)
    {
        if (!session.Access.IsGranted)
            return ServiceResults<ServiceResult>.AccessDenied();
        try
        {
            // The log entry is written before the lookup, so calls with an unknown id are logged
            // too.
            session.AddLog(this.Unscramble("ËËÈÜ\u0094\u0085\u00AD£³©\u0081\u00AD\u009B\u009CmlKs{ME[M)( ", "7\u0001«ºÊ\u0084Tê"), Array.Empty<string>());
            FieldDefinition fieldDefinition = session.Database.Find<FieldDefinition>(fieldDefinitionId);
            // A missing id gives a failure with one message that ends in the id, not an exception.
            if (fieldDefinition == null)
            {
                string[] errors = new string[1];
                errors[0] = this.Unscramble("\u0005#44;F)\u0011\u001Dëçùã÷ÊÂ\u0093Ô®¼ï°²\u0091\u0085\u0096Ù;(", "Ã×Eb") + fieldDefinitionId.ToString();
                return ServiceResults<ServiceResult>.Failure(errors);
            }
            // The definition is removed and a deletion record built from it is added in the same
            // call, so each deletion leaves one record behind.
            session.Database.Remove<FieldDefinition>(fieldDefinition);
            FieldDefinitionDeletion deletion = FieldDefinitionDeletion.Create(fieldDefinition);
            session.Database.Add<FieldDefinitionDeletion>(deletion);
            // Opposite statuses are cleared before the new ones are set, as in save, so a
            // definition inserted earlier in this session ends up marked only for Delete.
            session.Changes.ClearStatus<FieldDefinitionDeletion>(deletion, ChangeStatus.Delete);
            session.Changes.ClearStatus<FieldDefinition>(fieldDefinition, ChangeStatus.Insert);
            session.Changes.SetStatus<FieldDefinitionDeletion>(deletion, ChangeStatus.Insert);
            session.Changes.SetStatus<FieldDefinition>(fieldDefinition, ChangeStatus.Delete);
            this.RecordModification(session, fieldDefinition.Id, BrainObjectKind.FieldDefinition, ModificationKind.DeletedFieldDefinition, fieldDefinition.Name, (string)null);
            return ServiceResult.Success(null);
        }
        catch (Exception ex)
        {
            __x__xx_xxx__xx__xx_x__.Error(LogMessage.Format(ex.Message, Array.Empty<object>()), 1868);
        }
        return ServiceResults<ServiceResult>.Failure((List<string>)null);
    }

    public ServiceResult<TreeNode<Thought, Guid>> GetHierarchy(BrainContext context, HierarchyKind hierarchyKind)
    {
        // Authorization here comes from the context, not from a session.
        if (!context.IsAuthorized)
            return ServiceResults<ServiceResult<TreeNode<Thought, Guid>>>.AccessDenied();
        // Only Type and Tag are handled; any other value leaves the switch and reaches the throw
        // at the end.
        switch (hierarchyKind)
        {
            case HierarchyKind.Type:
            case HierarchyKind.Tag:
                // The connection is disposed when the block exits, including through the return
                // inside it.
                using (BrainDataConnection connection = this._xxxxxxx__x_x_xxxxxx_x_x.Open(context))
                {
                    List<Thought> thoughts = connection.GetThoughts(hierarchyKind);
                    // For example, Type reads TypeHierarchy links and Tag reads TagHierarchy
                    // links.
                    LinkKind linkKind = hierarchyKind == HierarchyKind.Type ? LinkKind.TypeHierarchy : LinkKind.TagHierarchy;
                    IEnumerable<Link> links = connection.GetLinks(linkKind);
                    if (hierarchyKind == HierarchyKind.Type)
                    {
                        foreach (Thought thought in thoughts)
                        {
                            // The property id depends only on the brain id, so each pass computes
                            // the same id and fetches that property once per thought; tag thoughts
                            // get no properties.
                            Guid propertyId = SystemIds.Get(context.BrainId, SystemIds.Kind.TypeProperties);
                            ThoughtProperty property = connection.GetProperty(thought.Id, propertyId);
                            if (property != null)
                                thought.Properties[propertyId] = property;
                        }
                    }
                    // With links A→B and B→C, only A is a root, because B and C each appear as
                    // some link's ChildId.
                    List<Thought> roots = thoughts
                        .Where(item => !links.Any(candidate => candidate.ChildId == item.Id))
                        .OrderBy(item => item.Name)
                        .ToList();
                    Queue<TreeNode<Thought, Guid>> queue = new Queue<TreeNode<Thought, Guid>>();
                    // The returned root holds no thought; it is a container whose children are the
                    // top-level nodes.
                    TreeNode<Thought, Guid> root = new TreeNode<Thought, Guid>();
                    // Counts every thought node added to the tree, not the container root.
                    int count = 0;
                    foreach (Thought thought in roots)
                    {
                        TreeNode<Thought, Guid> node = new TreeNode<Thought, Guid>(thought);
                        queue.Enqueue(node);
                        root.Children.Add(node);
                        count++;
                    }
                    // Breadth-first: each dequeued node collects the thoughts its links point to
                    // as children, and those are queued in turn.
                    while (queue.Count > 0)
                    {
                        TreeNode<Thought, Guid> current = queue.Dequeue();
                        List<Thought> children = new List<Thought>();
                        foreach (Link link in links.Where(candidate => candidate.ParentId == current.Value.Id))
                        {
                            Thought child = thoughts.SingleOrDefault(item => item.Id == link.ChildId);
                            // A link whose child is not among the loaded thoughts is logged as a
                            // warning and skipped instead of failing the whole tree.
                            if (child == null)
                                __x__xx_xxx__xx__xx_x__.Warning(LogMessage.Format(this.Unscramble("Y|~\u0002EYYUe", "") + string.Format("{0}", link.Id) + this.Unscramble("", "K3B«ÖëS\u0093") + string.Format("{0}", linkKind) + this.Unscramble("û\u0080\u009C\u0084×\u0097u-ztV\tSXP+)0.\u0004\u000CO\u0002\u0012¤êüà\u0080ÓÆÚÉ¤¢¥«ÿ\u0089\u008BÔ\u008Fko1LwIXSS6\u000299:K", "Ý[Ê×¿") + string.Format("{0}", hierarchyKind), Array.Empty<object>()), 1922);
                            else
                                children.Add(child);
                        }
                        // Siblings are ordered by name, the same ordering used for the roots.
                        children = children.OrderBy(item => item.Name).ToList();
                        foreach (Thought thought in children)
                        {
                            TreeNode<Thought, Guid> node = new TreeNode<Thought, Guid>(thought);
                            node.Parent = current;
                            current.Children.Add(node);
                            count++;
                            queue.Enqueue(node);
                        }
                    }
                    // The info entry is built from the hierarchy kind, the loaded thought count,
                    // the root count and the node count.
                    __x__xx_xxx__xx__xx_x__.Info(LogMessage.Format(this.Unscramble("", "\u0016ûº8Âi") + string.Format("{0}", hierarchyKind) + this.Unscramble("", "") + string.Format("{0}", thoughts.Count) + this.Unscramble("+fqORI]H0fq", "«Óè¢ìà):\u0099Ï2\u008C") + string.Format("{0}", roots.Count) + this.Unscramble("´ïÍÙ\u0090ÛÛ³©¿ôÁ", "\u008D0Z|K\u009D") + string.Format("{0}", count) + this.Unscramble("[ãíôòú\u0085ØÜ\u009Aµºª³ó", "dw\u0090\u000Fß"), Array.Empty<object>()), 1939);
                    return ServiceResult<TreeNode<Thought, Guid>>.Success(root);
                }
        }
        // Any unhandled hierarchy kind throws instead of returning a failure result.
        throw new Exception(this.Unscramble("6\u0001\u001F\u0002\u0019íøØóÏÌ\u008FÛÈ·¿ò»\u0085Ç\u008FÕ¨}{w9OU\u000Ea]$jy60\u0012M", "%ø\u0018,Ðû§7") + string.Format("{0}", hierarchyKind) + this.Unscramble("Ô", "E[Ñ\u008B~læ7"));
    }
}
