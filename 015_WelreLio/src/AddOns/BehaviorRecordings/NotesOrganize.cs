/*
 * Wires a notes-organizing action into the behavior-recording framework. The action counts as
 * checkable only when the active action's brain has a non-blank device id, and its input and
 * result JSON come from the first note, looked up by a text that depends on whether the current
 * item runs locally. Execution picks a prompt key and awaits local notes for it. It then builds
 * one prompt around the returned json and streams an OpenAI reply on a background task, posting
 * each chunk back through the supplied synchronization context. Every literal text is produced at
 * run time by StepsXOR.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using CalsaVia;
using OpenAI.ObjectModels;
using WelreLio.CloudApi;

namespace WelreLio.AddOns.BehaviorRecordings
{
    [ActionInfo("Notes.Organize")]
    public class NotesOrganize : BehaviorRecordingActionOnResultBase
    {
        /// <summary>
        /// Adds a device-id requirement on top of the base check, so the action is skipped whenever
        /// the base says no or no id exists.
        /// </summary>
        public override bool NeedToCallCheckValid(ActionBase actionObject)
        {
            // The id is looked up for MainForm.ActiveAction.BrainId, not for the actionObject
            // passed in.
            return base.NeedToCallCheckValid(actionObject) &&
                   !string.IsNullOrWhiteSpace(BrainData.ServiceClient.GetDeviceId(MainForm.ActiveAction.BrainId));
        }
        /// <summary>
        /// Index 0 here and index 1 in GetResultJson select different entries from the same kind of
        /// lookup.
        /// </summary>
        public override string GetInputJson(ActionBase actionBase)
        {
            // The lookup text is chosen by the current item's LocalAlwaysNotLLM flag, the same
            // flag that selects the prompt key during execution.
            if (!MainForm.CurrentInstance.CurrentItem.LocalAlwaysNotLLM)
            {
                return BrainHelper.GetFirstNoteString(StepsXOR("\u007F,'<91\u0002C:\u0014öìã¹Ñ×ËÒÔ¨²ª\u0098²\u0090\u008E", ""), 0, false);
            }
            else
            {
                return BrainHelper.GetFirstNoteString(StepsXOR("±\u0096lenxy\ne]M%4`\u001A.\u0004\u000B\u001F\u0011\u0005ãÞñ÷ÇÊÄÞÑ«", "¼ìãeq"), 0, false);
            }
        }

        public override string GetResultJson(ActionBase actionBase)
        {
            if (!MainForm.CurrentInstance.CurrentItem.LocalAlwaysNotLLM)
            {
                return BrainHelper.GetFirstNoteString(StepsXOR("ÕòÉÆÓ×¤é\u0080º¨\u0086\u0099ß·r`o{uYO\u007FWK#", ""), 1, false);
            }
            else
            {
                return BrainHelper.GetFirstNoteString(StepsXOR("", "\u0001/½¶çÊe"), 1, false);
            }
        }
        /// <summary>
        /// Turns a stored literal into text by XOR-ing each char with a mask that steps by 7 per
        /// position, so running the output through again with the same key restores the input.
        /// </summary>
        private static string StepsXOR(string inputText, string key)
        {
            // The four key chars are added into one char value that seeds every mask.
            char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
            var result = new char[inputText.Length];
            for (int i = 0; i < inputText.Length; ++i)
            {
                // The mask stays in 0..254. For example, a seed of 300 at i = 2 gives (300 + 14) %
                // 255 = 59, and at i = 3 it gives (300 + 21) % 255 = 66.
                result[i] = (char)(inputText[i] ^ (((keyChar + (i * 7)) % 255)));
            }
            return new string(result);
        }
        /// <summary>
        /// Recomputed on every read, since the expression-bodied property calls StepsXOR each time.
        /// </summary>
        public override string DefaultPromptReference => StepsXOR("", "");
        /// <summary>
        /// Records completion with a null second argument and the class's FeatureDoneTime.
        /// </summary>
        public override void RecordFeatureDone(BehaviorAction actionObject)
        {
            RecordFeature(actionObject, null, FeatureDoneTime);
        }
        protected override async Task ExecuteActionAndGetResultText(BehaviorAction actionBase, string promptReference, CancellationToken cancellationToken, SynchronizationContext synchronizationContext, BehaviorRecording behaviorRecording = null)
        {
            var itemAction = actionBase.InstancedObject.CurrentItem;
            // Local items key the prompt on the item's action text, and other items key it on the
            // brain's device id.
            var isLocal = itemAction.LocalAlwaysNotLLM;
            // Fetched by method name and full path name.
            var behaviorData = actionBase.InstancedObject.Owner.GetItemActionText(itemAction.MethodName, itemAction.PathNameComplete, false);
            var defaultBehavior = actionBase.ServiceClient.GetDeviceId(actionBase.BrainId);
            var promptKey = isLocal ? behaviorData : defaultBehavior;
            // The prompt cannot be built until these notes arrive, so nothing below runs before
            // this await completes.
            var json = await WaitOnLocalNotes(promptKey);
            // Only non-local runs restart the repeat-time comparison.
            if (!isLocal)
            {
                actionBase.RestartRepeatTimeCheckCompare();
            }
            // Quota time is added only when the owner reports the current method's feature as
            // enabled.
            if (MainForm.CurrentInstance.Owner.CheckFeature(MainForm.CurrentInstance.CurrentItem.MethodName.Feature))
            {
                MainForm.CurrentInstance.AddTime(QuotaFeature.Organize);
            }
            // The segments are concatenated in the order written, with json placed between the
            // leading instruction segments and the trailing ones, so reordering them changes the
            // prompt sent.
            var promptText = StepsXOR("Wzi\u0003KC]\u001F'#t:\u0011\u001A\u0019\u0004\näâçºÕÀÎÂ\u009D¬®¾©\u0093Ç\u009B\u0086\u0099vx2kETZGI >$*:F\u000C\u001A\u001F¢ûõñ÷ËÉ\u0093Ù®¦»³³\u0090Ë\u009B\u0097!|gstV\u000B_X2,*:+\rJ\u001F\u0017\u000Bãþ´ýÍÛ\u0090Úß½¥¾¯\u008CÈ\u008C\u009A\u009Cwegc\r\u0008LYU!977\u0003\u0002BU\u001Díî±ôðÁÄ×Ú®é¶»±\u0092ÂÓ£m|b7yJM_\u001A(;o\"2D\u001F\0\u0018îôèúîÎ\u008AÕÑÌ¬¢½µ\u0096\u008C\u0094×\u0097hk{iOHD^Q+l:4\u0015\u0007O\u0017]÷æýöÔÏ\u0082\u0095ß¬¢´«¶\u0090\u0088Ô\u0095bxcykO[Q\u0015b\r\u001Fw\u0010*8S\u0016äéä¶éÌÎ\u0092É²¨£¥¨Ã\u0085\u0083ØgrgqyOC_]Lf9<:\u0016I\t\u0018\u000B¢úöºÃÍÊØ\u009D´¹½¯\u0089\u0083\u008B\u0091Üsbfq\0SA\u0015H+/q-,\u0003\u001FZq", "")
                + StepsXOR("", "")
                + StepsXOR("L~UF\u000E\u001B\u0010,6>0\0L\u0007\u0012ä¨ûóåÐ\u008BÆÑ¡³î¡´\u0086Ê\u0084\u008Beu.enL\\X\\Z5m-4\u0017I\u0007\u001E\ní¬çõ\u0081ÍÁÞÜª¨·ù\u0089\u0093\u009DÕ\u009Fhj`pT^\u0002\u0015_,\"4*:\u0008\u000E\u0011W¢èþó¾ÉÃÔÓ¢©£ö»\u0088\u0084\u0085×!En\u007FsPJ[W`3&0|\u000C\u0018\u0018\u001F\u0016èìø»ËÇÖØÌ¨\u00AD§³\u008E\u0086Ï\u0094\u0088q,chD[JXId\"&y\t\tN\u0014\\îëÿöúÔ\u008DÀÓ£½ð¥»\u0084\u0088\u0080Úqlqzr@_@V8fE", "Tb·©V\u0014é<*\u001E")
                + StepsXOR("\u009A\u0093èÆ", "")
                + StepsXOR("8óäðþÎÀÞÒÍÿÆ", "L0à\"'ò\u009E\u0010b\u0006zû.#")
                + StepsXOR("ËÍ\u00AD\u0094v*|mlR\rF^19?9:E\t\u000B\u0019íýüÿëÁÇË\u0099©©î¡´\u0086Ê\u0091", "\u0090 rÃ¿")
                + json
                + StepsXOR("", "àÃÊ^;´Ý")
                + StepsXOR("ðÉÆø", "&ô7\u008Bý.\"óÕ·\u0091\u00148Å")
                + StepsXOR("", "O»\u001C+×HÑ\u0093")
                + StepsXOR("¦²ÌÓÂ\u008EÁÔ¦êòø¼\u008E\u008C\u0086\u009A`~tj?@BXW->53~\u0007\u0015S\u001B¡ûÿ÷þÁ\u008BÆÖà£«»³\u0097\u008FÑ\u0099 OktxJDV\u0014\u001F1%1)\u0007ISW\têùÿþ\u0081ÚÊÆÏ¡¸··\u0094Ç\u008F\u009BÜ8c#'\u000C\u0007\r\u0016\u001C4%$4;F\u001F\u0011\u000BðìãòðÑ\u008CÒÔáô§äãÄ\u008A\u009C\u009D!{`6rJ\u00058", "\\¤u\u0015@L")
                + StepsXOR("\u0083\u0095é°¯ñ¬·\u0083ÍÞÛ`bpj~EYQIb/?;2\n\u001B\u0016\u001E¡êö¶ü\u0084ØÂØ£¢î³³\u0091Ê\u0084\u0096oujpnFN\u0011TV59'uh", "")
                + StepsXOR("\u0091ã\u009F¢½ÿ\u0092\u0085\u0091Û.*rp~TLWO';p11\t\0\u001C\räì¯ôä\u0084Ê\u0092Ê°¦\u00AD°ü\u0085\u0085\u0083ØcokvwAEI\u0018S/> (Lc", "")
                + StepsXOR("\u001B\u001D\u001187y\u0001G\0\0\u0011áïã¸ùÉÁØÔµ¬´÷¼\u009CÌ\u0092Úqyqt{\u0005J\\Ha'=28\u0016\u000E\u0016Yìîýáï\u008D\u00A0", "{\u0093í9w")
                + StepsXOR("BV(÷î²íÈÕËÐ\u009C«³¡°º\u0088\u009EÔÖ.'1~pT\rU\u001B*&\">$\n\u0002\u0007\u001Bí¨ýãñÁ\u0085¸", "ôÛ®ï¤FÆ2¿\u0095")
                + StepsXOR("", "")
                + StepsXOR("´\u0080ôÛÇÎ¬¿¿¼ÿ\u0087Í\u0083\u0094qn1ovRE\u0014Zb91>,E\u0003\u0015Z«¨ìþüÖÊÑÍ¥µ½õº\u008C\u0098Ñ\u0091tfb|\u007F\u0003^T@Kjm'.\u0001\u0001P\u0016\r¥¦úîÀÄÆÕ\u0097êÁ", "\u009EÌXÕs9")
                + StepsXOR("T\u00A0ÔûçîÌßßÜ\u009F§í£´\u0090\u008DÐ\u0080\u0097re4z\u0002YQ^Le#5z\u0015\u001F\0VW¤èúøÒÆÍÁÙ±¹ñ¾°\u0094Í\u0096\u0094on1lz^Y\u0018\u001B1<3?~\u0004\u001FSP«êàúù\u008E\u0081\u009C³", "")
                + StepsXOR("", "")
                + StepsXOR("", "")
                + StepsXOR("5?`BF\u001B!&42~\u0007\0\u001C\u0019êû£¶íÑß\u0092Í¨µ«°ü\u0083Ê\u0093\u0099clz|\u007FH\nRP^4,7/\u0007\u001B\u0003W\u0011ë¬çòÄÁÝ\u0096Ò³¥òµ\u0089\u0089\u008BÕ\u009Dfdd|\0SFP\u001C3+#98\u0014\u000C\u0004\u0013®©äÿû\u0085ÏÜÔµ\u00AD¡¢ý\u0090\u0084Ò\u008Atz}yhJO\u0012P.g/u?\u000C\u000E\u0014X\u001Dêâ÷ð\u0082ÆÞ\u0097Ê\u00AD©ó¶\u0088\u0086\u008AÖ\u009F``|m\r\u0008[^X*k&1\u0012\u0002\u000BU\u0011ìøô¸ÿ\u0086ÏÕØ©½¹´µÅ\u008F\u009B\u009Bphsc{W_\u0013U/h;>8\r\u0019R\u0016÷é®ùõÍÏ\u0091ÚÚª¢£û\u0096\u0081\u0095×\u009Dic`~L]\u0010CQe?&(\u0013\u0007\u001A\u0018\u0019¤âü¹Á\u0087ÍÚØ¦ê³´°\u0085\u0086Úñ", "\u0094\\ù-F]o");
            // The context sent with the prompt ends with the same promptKey used to fetch the
            // notes.
            var contextText = StepsXOR("aY;>q,0F?\u0011\u001Dëçõ\u00AD\u0094¯", "0\u0086\u0083úø±-ôh") + promptKey;
            const float temperature = 0.7f;
            // EnhancedChatFormat maps directly to Gpt_4o, and any other setting is resolved
            // through MainHelper.GetModel.
            var model = AppSettings.Current.SelectEnhancedFeatures == SelectFeatures.EnhancedChatFormat ? Models.Gpt_4o : MainHelper.GetModel(AppSettings.Current.SelectEnhancedFeatures);
            // The stream is consumed off the calling thread, and because the task is awaited, this
            // method finishes only after the stream ends or throws.
            await Task.Run(async ()=> 
            {
                await foreach (var responseResult in MainHelper.OpenAIHelper(promptText, contextText, temperature, model)) 
                {
                    // Cancellation is checked once per received chunk, and the exception travels
                    // out through the awaited Task.Run.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Post queues the handler without waiting, so chunks reach OnLLMResponse on
                    // the context's thread in posting order while the loop keeps reading. Each
                    // lambda captures that iteration's own responseResult.
                    synchronizationContext.Post((state) =>
                    {
                        actionBase.InstancedObject.OnLLMResponse(responseResult, out _, true);
                    }, null);
                }
            });
        }
    }
    
}
