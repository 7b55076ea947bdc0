/*
 * Deletes thoughts by marking them forgotten rather than removing them, and checks whether a
 * single thought may be deleted. The batch path validates the requested ids, filters out thoughts
 * that are already forgotten, and posts a message. For each remaining thought it records change
 * keys for the thought and its attachments, then stamps it forgotten. Failures are logged and
 * become error results, except that with a debugger attached they are rethrown. A helper merges
 * comma-separated lists, ignoring case.
 */
namespace WelreLio._xx__xx__x_x_x___x__xxx_;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_._x_x_x_xx__xxxx_xxxx_;

public partial class __xxxx_x_x__xxxx__x_____
{
   // Called in this class and defined nowhere: joined to the project decoder.
   private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

   /// <summary>
   /// Returns an error when the id is unknown, NotAllowed for a public reader on a thought whose
   /// ACType is 1, and a delete result otherwise. A caught exception falls through to the error
   /// result with a null list.
   /// </summary>
   private ThoughtDeleteResult DeleteThought(UserAccess access, ThoughtStore store, Guid thoughtId)
   {
      try
      {
         ThoughtInDB thought = store.FindById<ThoughtInDB>(thoughtId);
         if (thought == null)
         {
            return ResultFactory<ThoughtDeleteResult>.Error(new string[1] { DecodeString("JMCF])<o82\u0010K\u0014\u0016õéê", "B¢>ú8") });
         }
         // Every other access level passes this check whatever the ACType.
         if (access.Level == AccessLevel.PublicReader
             && thought.ACType == 1)
         {
            return ResultFactory<ThoughtDeleteResult>.NotAllowed();
         }
         return ThoughtDeleteResult.Create(thought);
      }
      catch (Exception exception)
      {
         __xxxx_x_x___x____x___x_.LogException(LogText.Format(DecodeString("ªè¢", "%¿\u009DOCXòT"), new object[1] { exception }), 2414);
         if (Debugger.IsAttached)
         {
            throw;
         }
      }
      return ResultFactory<ThoughtDeleteResult>.Error((List<string>)null);
   }
   public OperationResult DeleteThoughts(WorkContext context, List<Guid> thoughtIds)
   {
      if (!context.User.Can_Delete)
      {
         return ResultFactory<OperationResult>.NotAllowed();
      }
      // The HashSet drops duplicate ids before the existence check.
      RequiredThoughtsCheck check = RequiredThoughtIdsAreExisting(context.User, new HashSet<Guid>(thoughtIds), false);
      if (!check.AllRequiredIdsWhereFound())
      {
         return ResultFactory<OperationResult>.Error(check.Errors);
      }
      // The filter is lazy and runs again for the count, for ElementAt and for the loop. Each
      // thought is yielded before its ForgottenDateTime is set, so the loop still visits every
      // one.
      IEnumerable<ThoughtInDB> notForgotten = Enumerable.Where(check.Thoughts, delegate(ThoughtInDB candidate)
      {
         return !candidate.ForgottenDateTime.HasValue;
      });
      int count = notForgotten.Count();
      // Example: three ids with one already forgotten give a count of 2, so the generic message is
      // used. A count of zero returns success with no changes and no result ids.
      switch (count)
      {
      case 0:
         return OperationResult.Success(null);
      case 1:
         context.AddSimpleMessage(DecodeString("LNCA\u001Bz,86=+2\u0005\u001B\u000Eåáä", ""), new string[1] { Enumerable.ElementAt(notForgotten, 0).Name });
         break;
      default:
         context.AddSimpleMessage(DecodeString("òÀÑÓí\u008C¾ª¸\u0083\u0099§\u009EoorlvIC", "ÈF¿Ø Ôõ\u0091"), Array.Empty<string>());
         break;
      }
      try
      {
         foreach (ThoughtInDB thought in notForgotten)
         {
            context.Changes.ChangedKeys.Add(ChangeKeys.FromId(thought.Id).AsThoughtKey());
            context.Changes.ChangedKeys.Add(ChangeKeys.FromThought(thought).AsKey());
            // A failed attachment lookup is only logged, and the thought is still forgotten.
            CheckResult<HashSet<Guid>> attachmentIds = ListAttachmentsIdsInTWaO(context.User, thought.Id, true, true, true);
            if (attachmentIds.AllRequiredIdsWhereFound())
            {
               foreach (Guid attachmentId in attachmentIds.Item)
               {
                  context.Changes.ChangedKeys.Add(ChangeKeys.FromId(attachmentId).AsKey());
               }
            }
            else
            {
               __xxxx_x_x___x____x___x_.LogError(LogText.Format(string.Concat(DecodeString("ÑÿÌÀÖÞá¼\u00A0öº\u0081\u009FÒ\u008Bddnbx@\u000BFQ/2)=(C\u0003\u0015\u000B_«\u00ADÁõÆÆ\u0090ØØåª¼¨\u0086\u008D\u009BÖ", "SûXïYÑ´"), $"{thought.Id}", DecodeString("", "ù5]\u0082\u000B")), Array.Empty<object>()), 2458);
            }
            // The thought is registered as updated before its fields change and is added to the
            // changes again afterwards.
            context.Changes.MarkGenericAsChanged<ThoughtInDB>(thought, ChangeState.Update);
            thought.ForgottenDateTime = DateTime.UtcNow;
            thought.SyncUpdateDateTime = DateTime.UtcNow;
            // Clearing both sync ids leaves the thought with no recorded sync exchange after the
            // update.
            thought.SyncReceivedId = null;
            thought.SyncSentId = null;
            context.Timestamps.UpdateLastChangeDateTime<ThoughtInDB>(thought, false, false);
            ProcessedSiblingData(context, thought, ThoughtWriter.WriteAction.Forgot, null, null);
            context.Changes.AddChanged<ThoughtInDB>(thought, ChangeState.Update);
         }
         // All requested ids are reported, including thoughts that were already forgotten and
         // skipped.
         context.Results.AddThoughtIds(thoughtIds.ToArray());
         return OperationResult.Success(null);
      }
      catch (Exception exception)
      {
         __xxxx_x_x___x____x___x_.LogException(LogText.Format(DecodeString("Ï\u008B¿", "\u00894(Î<¨É#ë\u0080"), new object[1] { exception }), 2475);
         if (Debugger.IsAttached)
         {
            throw;
         }
      }
      return ResultFactory<OperationResult>.Error((List<string>)null);
   }
   /// <summary>
   /// Either list may be null, in which case the other one is returned. Parts are compared trimmed
   /// and lowercased, while `existing` keeps its own text and casing. Example: "A, b" merged with
   /// "a,C" skips "a" and appends the separator plus "C".
   /// </summary>
   private static string MergeCommaLists(string existing, string additions)
   {
      if (existing == null)
      {
         return additions;
      }
      if (additions == null)
      {
         return existing;
      }
      List<string> knownParts = Enumerable.ToList(existing.ToLower().Split(','));
      for (int i = 0; i < knownParts.Count; i++)
      {
         knownParts[i] = knownParts[i].Trim();
      }
      string[] newParts = additions.Split(',');
      for (int j = 0; j < newParts.Length; j++)
      {
         newParts[j] = newParts[j].Trim();
      }
      string[] array = newParts;
      foreach (string part in array)
      {
         if (!knownParts.Contains(part.ToLower()))
         {
            existing = existing + DecodeString("do", "¼]t¹°\u0087Q\u0003YÂé") + part;
            // Adding each appended part means a repeat later in `additions` is skipped too.
            knownParts.Add(part.ToLower());
         }
      }
      return existing;
   }
}
