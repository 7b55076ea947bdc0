/*
 * Adds a ChatGPT menu command that streams a model reply into the active neuron's notes. The reply
 * is about the notes if the neuron has any, and otherwise about the active thought's name. Menu
 * text, response title and model key come from localized resources through keys produced by
 * DecodeString, which also produces the prompt pieces. ProcessRequestAsync reads the source text,
 * makes sure the notes editor is open, and then streams completion chunks. Each chunk is inserted
 * into the editor through the caller's SynchronizationContext.
 */
namespace WelreLio.UserInterface.GPTModels
{
    using Ixlerio.Neurons;
    using WelreLio.Core;
    using Xwt;
    using OpenAI.ObjectModels;
    using OpenAI.ObjectModels.RequestModels;
    using System.Threading;
    using System;
    using System.Threading.Tasks;


    /// <summary>
    /// Menu command built on the custom-prompt mixed model base. Its menu and response wording
    /// switch on whether the active neuron already has notes.
    /// </summary>
    [GPTModelMenuTitle("Notes.Complete")]
    public class DescribeInMixedSentenceWithCustomPromptChatGPTModel : MixedChatGptModelWithCustomPrompt
    {
        /// <summary>
        /// Needs the base checks to pass and the active thought to have a name that is not blank.
        /// That name is the source text when the neuron has no notes.
        /// </summary>
        public override bool IsAvailable(GPTModelContext context) { return base.IsAvailable(context) && !String.IsNullOrWhiteSpace(ActiveBrain.Thoughts.GetName(BrainContext.Api.ActiveThoughtId));
        }

        public override string GetMenuText(GPTModelContext context)
        {
            // Picks one of two resource keys, depending on whether the active neuron has notes.
            // The same check is made again in ProcessRequestAsync.
            if (!BrainContext.NotesEditor.ActiveNeuron.HasNotes)
                return Strings.Get(DecodeString("cHCX]-.\u007F\u00160\u0012\u0008\u0007UÁæýçòÀØÖô®¼ª", ""), 0, false);
            return Strings.Get(DecodeString("", "Üîd2Ì¢\u0005/\u0097û²."), 0, false);
        }

        public override string GetResponseTitle(GPTModelContext context)
        {
            // Mirrors GetMenuText: the notes state picks which resource key gives the title.
            if (!BrainContext.NotesEditor.ActiveNeuron.HasNotes)
                return Strings.Get(DecodeString("", "ª\u00ADxø\u001E"), 1, false);
            return Strings.Get(DecodeString("", "c«)\u008Dø¶"), 1, false);
        }

        /// <summary>
        /// Reversible character transform: applying it twice with the same key gives back the
        /// input, because XOR undoes itself.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the first four key characters. The cast to char wraps that
            // sum modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each character is XORed with (seed + 7·i) % 255. For
                // example, with a seed of 100, index 2 uses (100 + 14) % 255 = 114, and index 30
                // uses 310 % 255 = 55.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The model key is produced by the same transform rather than stored as a plain literal.
        /// </summary>
        public override string ModelKey { get { return DecodeString("UrIFSW$i\0:(\u0006\u0019_;\u0010ëýøþÖÌþØÊ\u00A0", "");} }

        /// <summary>
        /// Starts the request with null text and ResponseHandler. ProcessRequestAsync takes its
        /// input from the editor and the thought, not from the text argument.
        /// </summary>
        public override void Execute(IBrainAPI api) { StartRequest(api, null, ResponseHandler); }
        protected override async Task ProcessRequestAsync(IBrainAPI api, string text, CancellationToken cancellationToken , SynchronizationContext synchronizationContext, GptRequestOptions options = null)
        {
            var neuron = api.NotesEditor.ActiveNeuron;
            // Notes presence is read once here. It then drives both the choice of source text and
            // whether the notes panel must be shown first.
            var hasNotes = api.NotesEditor.ActiveNeuron.HasNotes;
            var notesText = api.NotesEditor.NotesStore.GetText(neuron.Id, neuron.Fields, false);
            var thoughtName = api.Thoughts.GetName(api.ActiveThoughtId);
            // Example: a neuron without notes on a thought named "Budget" sends "Budget" as the
            // source text. Its notes text is read but not used.
            var sourceText = hasNotes ? notesText : thoughtName;
            // Preparation finishes before the editor is touched, so the editor changes only after
            // this await completes.
            var preparedText = await PrepareTextAsync(sourceText);
            NeuronFields fields ;
            if (hasNotes)
            {
                fields = neuron.Fields;
            }
            else
            {
                // The notes panel is shown first, and the fields are then read again from the
                // active neuron through BrainContext.
                api.ShowNotes();
                fields = BrainContext.NotesEditor.ActiveNeuron.Fields;
            }

            // The same fields value is passed as both of the first two arguments.
            api.NotesEditor.OpenNotes(fields, fields, false);
            // Puts a short decoded string into the editor before any streamed chunk arrives.
            api.NotesEditor.InsertText(DecodeString("»²", "^÷\u000BP;\u001A\u0018"), out var _, true);

            // The user prompt is a fixed sequence of decoded pieces with preparedText placed in
            // the middle. Changing the order of the pieces changes the request sent.
            string prompt = DecodeString("Ôûî\u0082ÈÂÒ\u009E¤¢ó»\u0092\u009B\u0086\u0085\u0089dbg:U@NB\u001D,.>)\u0013G\u001B\u0006\u0019ñù±ûðËÝØÞ¶¬ÿ²¦\u0095\u008D\u009D\u009E\"f~7wKO\\W1$*\"8D\u0006\u0013\u000Bëãáâò\u0083ÄÞÌÚµãô\u009F\u00ADÉ¾¸ª&aqzI\tD_[e<!5\u000C\u0018\u001BV\u0012ö«õìÉÃËÙÕ\u00AD¯¢ø«\u008E\u008C\u0080Ûzed?iC\rV^''p',\n\u001A\u001A\u001Eäì¯áôÐÃ\u0092Í¯çº½¹Ã\u009F\u0082\u009Dr)\u0004", "î¾Ù\u0006%ð7z\u008D")
                + DecodeString("2\u000B\0>", "\u0088#r\u0001[Ç")
                + DecodeString("í¡´¥ïü·\u0082\u0094Øutkg<TC]T\u001F6?;-\u000B\r\u0015W\u0007êù³íÈÜÇ\u0096É¡³¦ù\u0094\u008F\u008F\u0081Ümx2pNDAXL//%=\u007F\t\u001FT\u0008÷êóþðÆØ\u009D\u009A\u0091¤ª·®\u0081Ë\u0091\u0096lxcsiA\u000B]K`\"6%=\r\u000EQ\r\u000Féã´òÖ\u0085\u0090ÕÛ¢¥½´\u0088\u0086\u0088Ö\u008Amia\u007F\u0001\\GS\u001D0.*-@\u000B\u000B\u0014\næù±÷ùÀ\u0081\u0094Ú±é¹±þ\u009C\u0083\u0086Ýpl0tqKXZT4!!1}\u0010\u0003\u0017YïõçòõÍËÝ\u0098Ë®¢¡¼\u008A\u009DÐ\u009E\u0090&l4lCP\u0010CV$8s<\u0004\r\u0003\u0005]çäúüÒÂÀÁ\u009C¢¤µø±\u0087\u0099\u0081\u0089bf=8hNDX^b:$6'\u000C\u0002\u0014Zõúúó½ÐÄ\u0092Í¨¢î¼²\u008A\u009E\u0098\u0099l'mzrWOIL\u0011L", "ÐÌè3xÖ")
                + DecodeString("&?4*", "6\u0099tÆ±§Ì<£\u00AD\t|%")
                + DecodeString("sN+-5;7\u000B\t\0@\u008B", "")
                + DecodeString("¹»ûÆÅ\u0097Ó°¿§ú\u0093\u008D\u009C\u0086\u0092kh3\u007FYKCCN-=75\u0019G\u0007\u001B\\÷âô¸ÿ", "\u0013r@Î7~è·\u008BÈÛ<H")
                + preparedText
                + DecodeString("", "º-4¶g\u0012V\t\u00832¹")
                + DecodeString("\u0017a\u000B 8)\r\u0005\u0007\u001C\u00A0ðüüèÊÄÖ\u0098È®¨¦¾Â\u009D\u0098\u0092Þrhlo\u0002EUVH ?s5\u0007\u000ECV\u000Eë«æñÁÓ\u008EÁÔ¦ê¾ª¶\u0081\u0084\u009A\u009Ao*e}gR\rRW->#w-\u0008\u0003\u001C\u000Eéäö¶ôÊßÝ\u0099¹¨»§ü\u0086\u0092\u0081\u0099nckq<WOIL\u0011L", "\u0086hgãÀþÃ\u009B\t»£\u0089ªVE\u0001c")
                + DecodeString("\u00AD§Êú¼ÍÅÅ\u0098Í£½±º\u0096É\u0091\u0099\u0087re}uE\tD__1l2*\u0011\r\u000E\u0004\u000E¤âü¹ÔÏË\u0095Ï¬¿£»ºÆ\u0099\u0091\u0083w$\u001B", "K\u0006\u0085©\r4°yé²")
                + DecodeString("", "c¡õ'ûoæ°c²")
                + DecodeString("ÄûæèÌÇ\u0091ÕÞ´¦°´\u0095\u0087Ð\u0085\u008Bjhg!(", "ç¨Ç/ø»")
                + DecodeString("\u0093å\u0099\u00A0¿Á\u009C\u0087\u0093Ý&,pr@ZNUI!9r?\u000F\u000B\u0002\u001A\u000Bæî±úæ\u0086Ì\u0094È²¨³²þ\u0091\u0083Ó\u009Egg\u007Fc{\u0005M\u0013r$)+?3\u0003GR\u000Eèâüð¼\u0080\u008AÆ×Êª©ô©\u0087\u0099\u0082\u0092\u008Dcc`;CG\u0010\u000BVtr\u007FzBKO\u0001\u0012ñçö¹ÒÂÞÇÙ°¯¿¬ÿ\u0087\u0083ÔÇk8/8~HI\u0014H-i?9po", "a}/°ãÖû")
                + DecodeString("óÅ¹\u0080\u009F\"}xr>\u000F\u000CPR :.5)\u0001\u0019R\u001FïëâúëÆÎ\u0091ÚÆæ¬ô¨\u0092\u0088\u0093\u0092Þ`bf;WG_EZ >6>A\u0004\u0006\u0005\t÷¥\u0098", "")
                + DecodeString("mg\u001B&9C\u001E\u0019\u001D_«\u00AD÷óÃÛÑÔÊ\u00A0¾ó¼\u008E\u0084\u0083\u0099\u008A`h3xX\u0008N\u0016N4*1<@\u0001\u0001\u0007\\àâôûôÄÂÌ\u009B®\u00A0££\u00ADËæ", "3~@N")
                + DecodeString("ÿùµ\u0094\u008BÕ\u009D$egtBB\\\u0015Z,&=7(\u0003\tT\u0019û©ñ·íÕÍÐßá®\u00A0¤ý\u008B\u0099\u0096\u009Csmk6qMXFJnM", "Í\u0087´È\u00866¥<")
                + DecodeString("ÃÕ©wn2mHUKP\u001C+3!0:\u0008\u001ETV¯¤°ññ×\u008CÒ\u009A©§½¿§\u008B\u0085\u0086\u0098m(}cqA\u00058", "")
                + DecodeString("", "\u0084£\"5%¶Áµhºm\u008A¡")
                + DecodeString("\u009A\u009E\u0096¹¡¨\u008E\u009D\u0081\u0092Ýd,duSL\u000FAT0#r8@\u0017\u000F\u001C\u000E£å÷¸µ\u0086ÎÜÚ°¨³£»\u0097\u009FÓ\u009Cm{0~jD@ZYa<*.)HK\u0001\u000Cãï®ôï\u0083\u0080ØÌÞª¤·ñÌã", "æ´\r\u000FÜdÕv\u009C")
                + DecodeString("òÆ¾\u0081\u0089qedv{\u0006L\u0014L-;4w)\u000C\u0018\u001BZà¨ÿ÷ôÖ\u008BÝßà³¹ºüÉÊ\u0092\u0090auovhFXB\u0018Y)?t9\r\u0005\u0014W\nàôç¶\u0081ÛÚÕÕäª¡ùÊÍ\u008C\u009A\u0090`!87*", "\u00AD¦;P\u0082ªà\u0095´ªáêp\u0092")
                + DecodeString("R¦ÞáéÐÆÅÙÚå\u00ADó\u00AD\u008E\u009A\u008BÖ\u008Alx{:@\u0008_WT6k=?@\u0013\u0006\u0007\u0019æª»¸üÎÌÆÚ¡½µ¥\u00ADÅ\u008A\u009C\u0088\"`dvrLOZ@$,o42\u0008\u000FR\råÿú¹¼ÐßÒÐ\u009F§¾ôñÈÃ\u0099\u0083\u009Fjdw;CGT\u0017\\* 7pKBA|", "")
                + DecodeString("", "")
                + DecodeString("\n\u000EsS1j27;\u0003M\u0016\u0017íêûä²\u0085ÜÆÎá¼§¤¸\u0081Ë\u0092Ùcil}iMHY\u0019#//'=\0\u001E\u0014\n\u000C¦âú»ÖÁÕÞÌå£¤´Á\u0084\u0086\u0098\u0098%mquWM\u000FBU!k\"8\u0012\u0006\t\u0007\u001Dóâ½¸ëÎÈ\u0094Ø\u00AD§¤²°\u0091Ì\u0087\u0095\"zeelJY]^a!!v<D\u0008\u001D\u001Då§ìùóÀÁ\u0091×Ñæ¹¼¾Â\u0085\u0099\u0099\u009B&oqwM^\u001C\u0017J-)=z\u0015\0\u001D\u0013\u0018¤æýëÅ\u0087Î\u0095Þ¢©º¬¶\u0085\u0086Ô\u0098kkcy|RHFHb&>w*\r\t\u001A\u0008¡çøø½ÈÂÜÜà¥«¹³\u0094Ê\u0085\u0090e'mzrWO_L\u001F2\"t(\u0017\u001B\u0002\u0018\u000Bëè³óÏ\u0088Î\u0096Þ«¯·ù\u0082\u008B\u0081\u0096\u0097*\u0001", "");
            // The system message is a decoded prefix followed by the raw source text, not the
            // prepared text.
            string systemMessage = DecodeString("öÓ\u00AD¾´¶«Æ\u008B\u009B\u0089#I~uoJH@R-'j]T", "\u0016ícN") + sourceText;
            float temperature = 0.7f;
            // The Gpt4o setting maps straight to the library's Models.Gpt_4o constant. Every other
            // setting is resolved by ChatGptClient.GetModelName.
            string model = AppSettings.Default.GptModel == GptModelType.Gpt4o ? Models.Gpt_4o : ChatGptClient.GetModelName(AppSettings.Default.GptModel);
            // The streaming loop runs on a thread-pool task. Editor calls are therefore posted
            // back rather than made directly.
            await Task.Run(async () =>
            {
                await foreach (var chunk in ChatGptClient.StreamCompletionAsync(prompt, systemMessage, temperature, model))
                {
                    // Cancellation is checked after each chunk is received. Throwing here ends the
                    // stream, and chunks already posted stay in the editor.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the insertion on the captured context without waiting for it, so
                    // the loop goes on reading chunks while the editor updates.
                    synchronizationContext.Post(_ => {
                        api.NotesEditor.InsertText(chunk, out var _, true);
                    }, null);
                }
            });

        }
        
    }

}
