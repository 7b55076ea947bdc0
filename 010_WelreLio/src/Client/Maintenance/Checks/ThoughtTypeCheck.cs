/*
 * Validates the type reference of each thought that has a TypeId. Three cases are tried in order,
 * and only the first that matches applies. A thought whose kind is neither Normal nor Type has its
 * TypeId cleared. A TypeId naming no stored thought is also cleared. A type that exists but has no
 * type link to this thought gets the link recreated through ThoughtManager.SetTypes. Each
 * successful repair marks the thought changed, flushes the change tracker and adds a message to
 * the context.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Operations;

namespace WelreLio.Client.Maintenance.Checks
{
    internal sealed class ThoughtTypeCheck : IntegrityCheck<Thought>
    {
        private static readonly ILogger Log = LogManager.GetLogger(Decode("üÇÓÿ¶ª»·Î¤\u0081\u0087\u0099*OsmAn@AY$88,&H9\u0015\u0008éú¾ÞðÓÍßÓ¥\u009C¶¦¸\u00A0\u008A\u0086\u0098Hf{szVBF@\u0014&=>", "\u0085äêS®î\\¯\u009F"));

        /// <summary>
        /// Used only to recreate a missing type link.
        /// </summary>
        private readonly ThoughtManager thoughtManager;

        public ThoughtTypeCheck(ThoughtManager thoughtManager)
        {
            this.thoughtManager = thoughtManager;
        }

        public override void Check(IntegrityCheckContext context, Thought original)
        {
            // Thoughts without a type have nothing to validate.
            if (!original.TypeId.HasValue)
            {
                return;
            }

            var typeId = original.TypeId.Value;
            var mustSave = false;
            // saveThought is true only when the thought record itself was edited, that is, when
            // its TypeId was cleared. When the link is recreated, SetTypes makes the change, and
            // this check does not save the thought again.
            var saveThought = false;

            // The kind test comes first, so the existence and link checks never run for thoughts
            // of other kinds.
            if (original.Kind != ThoughtKind.Normal && original.Kind != ThoughtKind.Type)
            {
                Log.Warn(LogFormat.Format(Decode("Y|tWNXC\u001E", "g´\u0007évÅ\u000E") + string.Format("{0}", original.Id) + Decode("ã¢°«ÿ²\u0094\u0084\u009E#CU8", ">øæ¥õ\u0095-¦\u0010¬Å°8") + string.Format("{0}", typeId) + Decode("", ""), Array.Empty<object>()), 39);
                original.TypeId = null;
                mustSave = true;
                saveThought = true;
            }
            else if (!context.Store.Exists<Thought>(typeId))
            {
                // Reached only for Normal or Type thoughts whose TypeId names no Thought in the
                // store.
                Log.Warn(LogFormat.Format(Decode("/êæåðöÑ\u008C", "¸YvòÐ+") + string.Format("{0}", original.Id) + Decode("\r\\Z1i\u0004..\0L:>¡", "") + string.Format("{0}", typeId) + Decode("", "8\u001Aöv©S¼\u0006¸EHÅä"), Array.Empty<object>()), 52);
                original.TypeId = null;
                mustSave = true;
                saveThought = true;
            }
            else if (context.Store.FindTypeLink(typeId, original.Id) == null)
            {
                // Reached when the type exists but the store finds no type link between it and
                // this thought.
                Log.Warn(LogFormat.Format(Decode("", "\u001FÒ\u008Ck×Î4nM") + string.Format("{0}", original.Id) + Decode("ê¹¹¬Æ¹\u008D\u008Bf*X\\?", "\u0098ÄÇ¥³o¼5\u0084õ") + string.Format("{0}", typeId) + Decode("ÈË\u0090\u008Cu({~xVN\u0012P3g :|/\u0003\u001F\u0013_òâ´ïÊÌ\u0090ãÇµ©ýú\u00A0È£\u009F\u0093n,gu\u0001\\GS\u001D\u00102\"<@\u0010\u0007\u0019\u0010£èô¸üÔÈÕÏ§\u00ADþ", ""), Array.Empty<object>()), 65);
                // Links a single-type list to the thought with ThoughtRelation.Child as the
                // relation.
                IOperationResult<OperationResult<List<Guid>>> result = thoughtManager.SetTypes(context.BrainId, new List<Guid> { typeId }, original.Id, ThoughtRelation.Child);

                // On success the change is tracked and reported, but the thought is not re-saved.
                if (result.IsSuccessful())
                {
                    mustSave = true;
                    saveThought = false;
                }
                else
                {
                    // On failure only the joined errors are logged. mustSave stays false, so
                    // nothing is tracked or reported, and the TypeId is left as it was.
                    Log.Info(LogFormat.Format(Decode("", "P¼!níVgE7") + string.Format("{0}", original.Id) + Decode("Ô\u009Amn1LfVH\u0014", "") + string.Format("{0}", typeId) + Decode("", "\"<lzÆ!") + string.Join(Decode(")l7", ""), result.Errors), Array.Empty<object>()), 76);
                }
            }

            if (mustSave)
            {
                if (saveThought)
                {
                    context.Store.Save(original, true, true, false);
                }

                // The change is marked and then flushed right away, within this single check.
                context.ChangeTracker.MarkChanged(new[] { original.Id });
                context.ChangeTracker.Flush();
                context.Messages.Add(Localizer.GetText(Decode("OsmAn@AY$88,&H$\u001A\rãåùóÊÍÃÆÝ©¼\u009B¯\u00AD\u0081", ""), 0, false));
            }
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where the seed is the sum of the key's
        /// first four characters.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var charArray = value.ToCharArray();

            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(charArray);
        }
    }
}
