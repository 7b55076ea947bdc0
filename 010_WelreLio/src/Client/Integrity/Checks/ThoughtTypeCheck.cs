/*
 * Validates a thought's type reference and repairs it in place. A thought with no TypeId is
 * ignored. Otherwise, one of three cases applies, in order. If the thought's kind is neither
 * Normal nor Type, the reference is cleared. If the type thought does not exist, the reference is
 * also cleared. If the type exists but is not linked to the thought, a child link is created
 * through BrainService. Any successful repair marks the thought dirty, flushes the change tracker
 * and adds a message to the context.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Operations;

namespace WelreLio.Client.Integrity.Checks
{
    sealed class ThoughtTypeCheck : IntegrityCheck<Thought>
    {
        readonly BrainService brainService;

        public ThoughtTypeCheck(BrainService brainService)
        {
            this.brainService = brainService;
        }

        static readonly ILogger Logger = LogManager.GetLogger(ThoughtTypeCheck.Decode("¢\u0095`Na{HF\u0001uR6.|\u001D\u0001\u0013\u000F<\u0012÷ïöêöÒÔ\u009Aï£º»¤ð¬\u0082\u0085\u009Bn`tCgUIw[5)\u00068)\u0001\u000C\0\u0010ôþÚôïÈ","u\u001Dýf}Þõ"));

        static string Decode(string text,string key)
        {
            char seed=(char)(key[0]+key[1]+key[2]+key[3]);
            char[] chars=text.ToCharArray();
            for(int i=0;i<chars.Length;i++)
            {
                chars[i]=(char)(chars[i]^(seed+i*7)%255);
            }
            return new string(chars);
        }

        public override void Check(IntegrityCheckContext context,Thought thought)
        {
            // Thoughts without a type have nothing to validate.
            if(!thought.TypeId.HasValue)
            {
                return;
            }
            Guid typeId=thought.TypeId.Value;
            bool changed=false;
            bool save=false;
            // This case is tested first, so an invalid kind clears the type without ever checking
            // whether the type exists.
            if(thought.Kind!=ThoughtKind.Normal&&thought.Kind!=ThoughtKind.Type)
            {
                ThoughtTypeCheck.Logger.Warn(LogMessage.Format(ThoughtTypeCheck.Decode("m((;24\u0017J","T\u0014¦*ý¯")
                    +string.Format("{0}",thought.Id)
                    +ThoughtTypeCheck.Decode("Í\u009C\u009Ap*EaoC\r}\u007Fb","")
                    +string.Format("{0}",typeId)
                    +ThoughtTypeCheck.Decode("êí¶®\u0096É\u0099\u0083Þo~4uM]\u0010XXe\u0007:4\u0005H!\u0019\u000Féêþ¹ÏÕ\u008EáÅ³¯ÿø\u008B\u009F\u009D\u0091ÛJN1ovJA\u0014Y'i#2*E\u0018\u001CZïýãú³",""),Array.Empty<object>()),49);
                thought.TypeId=null;
                changed=true;
                save=true;
            }
            else if(!context.Repository.Exists<Thought>(typeId))
            {
                // Reached only for Normal or Type thoughts. A dangling type id is cleared instead
                // of being recreated.
                ThoughtTypeCheck.Logger.Warn(LogMessage.Format(ThoughtTypeCheck.Decode("ë®¢¡¼\u008A\u009DÐ","-ÊoX¥B\u009F")
                    +string.Format("{0}",thought.Id)
                    +ThoughtTypeCheck.Decode("V\u0015åø²ÍÙ×Ë\u0095õ\u0087ê","÷áÍÎ\u0012Ó\u009F")
                    +string.Format("{0}",typeId)
                    +ThoughtTypeCheck.Decode("Ò&oao\u0002]XR\u001E\u00115#?A\u000B\u000E\u0018\u0013ëÿ²ûÅ\u0087ÈÚÉ\u00AD®ÿø\u008B\u009F\u009D\u0091ÛJN1ovJA\u0014Y'i#2*E\u0018\u001CZïýãú³",""),Array.Empty<object>()),62);
                thought.TypeId=null;
                changed=true;
                save=true;
            }
            else if(context.Repository.FindLink(typeId,thought.Id)==null)
            {
                // Reached only when the type thought exists, but FindLink returns no link from it
                // to this thought.
                ThoughtTypeCheck.Logger.Warn(LogMessage.Format(ThoughtTypeCheck.Decode("é¬¤§¾\u0088\u0093Î","´»U÷\u008A\u0016\n")
                    +string.Format("{0}",thought.Id)
                    +ThoughtTypeCheck.Decode("}\u000C\n\u0001YÔþþð¼êî\u0091","\në¿§\u0093V\u0006")
                    +string.Format("{0}",typeId)
                    +ThoughtTypeCheck.Decode("\u008B\u008E×É·ê¥°º\u0094\u0088Ô\u0092p*\u007Fw?jDZPb=?w*\r\tS.øøê¸½å\u008BþÐ®¬î¡³Ã\u009E\u0099\u009D Swey\u0003]XTSf/1{\u0001\u001B\u0015\u0016\nàè½",""),Array.Empty<object>()),75);
                // The type id is passed as a one-element list along with the thought id, asking
                // for a Child relation between them.
                OperationResult<List<Guid>> result=brainService.LinkThoughts(context.Actor,new List<Guid>
                {
                    typeId
                }
                ,thought.Id,LinkRelation.Child);
                if(result.IsSuccess())
                {
                    changed=true;
                    // A successful link leaves TypeId untouched, so the thought is not saved, but
                    // it is still marked dirty below.
                    save=false;
                }
                else
                {
                    // On failure, changed stays false. The thought keeps its missing link, no
                    // message is added, and only the errors, joined into one string, are logged.
                    ThoughtTypeCheck.Logger.Error(LogMessage.Format(ThoughtTypeCheck.Decode("\t%=1A\u000B\u001D\u0013\u001Cðâý÷\u0080ÁÏÜÐ¦®ñ¾°\u0094Í\u00A0\u0093l\u007Fvpk\u0006",":\u0085H=x\nmÔ*dú")
                        +string.Format("{0}",thought.Id)
                        +ThoughtTypeCheck.Decode("m((;24\u0017J","\0\0\0\0")
                        +string.Format("{0}",typeId)
                        +ThoughtTypeCheck.Decode("OH*\u0004\u000Fëù¨¹","óÛ\u0089\u0008É$-ïZ?R")
                        +string.Join(ThoughtTypeCheck.Decode(",o:","'2&\u008CF¨ë\u0015KP@¬º"),result.Errors),Array.Empty<object>()),86);
                }
            }
            if(changed)
            {
                if(save)
                {
                    // Save runs only when TypeId was cleared, because only that path modifies the
                    // thought itself.
                    context.Repository.Save(thought,true,true,false);
                }
                context.ChangeTracker.MarkDirty(new Guid[]
                {
                    thought.Id
                });
                // Flush follows MarkDirty so that the thought's id is included in what gets
                // flushed.
                context.ChangeTracker.Flush();
                context.Messages.Add(Localization.GetText(ThoughtTypeCheck.Decode("","$±(´W\u009A"),0,false));
            }
        }
    }
}
