/*
 * Removes the links between two thoughts named by the static nullable identifiers
 * `_xxx_x_xxx______xxx_` and `_____xxx_xxxx_x____x_x_`. CanExecute requires both identifiers to
 * have values and both to pass the ActiveBrain check. OnExecute then scans the link data fetched
 * for the second identifier and collects the Ids of matching links. It hands all of them to
 * ActiveBrain in a single call.
 */
using System;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Thought.RemoveTag")]
    public class _x__x_xxxx_xxxx__xx_____ : ________x__x_x_x_xx__x_
    {
        public override bool CanExecute(CommandContext context)
        {
            if (________x__x_x_x_xx__x_._xxx_x_xxx______xxx_.HasValue)
            {
                if (________x__x_x_x_xx__x_._____xxx_xxxx_x____x_x_.HasValue)
                {
                    // The second identifier is checked first. The first identifier is checked only
                    // if the second passes, and its result becomes the return value.
                    if (________x__x_x_x_xx__x_.ActiveBrain.___x_____x_x___x_xxxx__x(________x__x_x_x_xx__x_._____xxx_xxxx_x____x_x_.Value))
                    {
                        return ________x__x_x_x_xx__x_.ActiveBrain.___x_____x_x___x_xxxx__x(________x__x_x_x_xx__x_._xxx_x_xxx______xxx_.Value);
                    }
                }
            }
            return false;
        }

        public override bool _x__x_xxxxx_x__x_xx_xx_x => false;

        public override bool __xxxx___x____x__xxxx_ => false;

        protected override void OnExecute(CommandContext context)
        {
            WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ brain = ________x__x_x_x_xx__x_.ActiveBrain;
            System.Collections.Generic.List<Guid> linkIds;
            Guid? value = ________x__x_x_x_xx__x_._____xxx_xxxx_x____x_x_;
            // `.Value` relies on CanExecute having confirmed that the second identifier has a
            // value.
            WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.__x_x__x_xx_x___x_xxx linkData = brain._xxxxx__xx___xx_x_xxx_x(value.Value).Data;
            
            linkIds = new System.Collections.Generic.List<Guid>();
            foreach (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_ link in linkData._xxx____xxxx_______x)
            {
                Guid linkedId = link.ThoughtIdA;
                
                value = ________x__x_x_x_xx__x_._xxx_x_xxx______xxx_;
                
                // A link matches only when ThoughtIdA equals the first identifier and ThoughtIdB
                // equals the second, so a link stored the other way round is skipped. Both
                // identifiers are read again from static state on every iteration.
                if (value.HasValue ? linkedId == value.GetValueOrDefault() : false)
                {
                    linkedId = link.ThoughtIdB;
                    
                    value = ________x__x_x_x_xx__x_._____xxx_xxxx_x____x_x_;
                   
                    if (value.HasValue ? linkedId == value.GetValueOrDefault() : false)
                    {
                        linkIds.Add(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)link).Id);
                    }
                }
            }
            // When no link matches, the brain method is not called at all.
            if (linkIds.Count > 0)
            {
                ________x__x_x_x_xx__x_.ActiveBrain.__x_x_xx___xxx_xx___x(linkIds);
            }
        }
    }
}
