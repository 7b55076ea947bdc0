namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    using System;

    [_xx_xxxx_x__x_x______xx_("Thought.SwitchNameAndLabel")]
    public class SwitchNameAndLabelCommand : ________x__x_x_x_xx__x_
    {
        public override bool CanExecute(CommandContext context)
        {
            if (___xx_xxxx_x_x_x__xxxxx.___xxx_xxx_x__x_x__xx_xx != null && ________x__x_x_x_xx__x_.IsThoughtSelected)
                return ___xx_xxxx_x_x_x__xxxxx.___xxx_xxx_x__x_x__xx_xx.___x_xx_xx__xx_____x__xx;
            if (________x__x_x_x_xx__x_._x___x__xxxx__xx_xxxxxx_ && ________x__x_x_x_xx__x_.IsThoughtSelected)
            {
                WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ thought = (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___)________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____;
                if (string.IsNullOrEmpty(thought.Label)) return false;
                return WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._xx_x_x_x____x_xx_x_xx__(thought.Name).Trim().Length > 0 && WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._xx_x_x_x____x_xx_x_xx__(thought.Label).Trim().Length > 0;
            }
            return false;
        }

        protected override void OnExecute(CommandContext context)
        {
            if (___xx_xxxx_x_x_x__xxxxx.___xxx_xxx_x__x_x__xx_xx != null)
                ___xx_xxxx_x_x_x__xxxxx.___xxx_xxx_x__x_x__xx_xx.____xx_xxx___x_x_x_x_xx();
            else
            {
                WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ thought = (WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___)________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____;
                string name = thought.Name;
                string label = thought.Label;
                string cleanName = WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._xx_x_x_x____x_xx_x_xx__(name);
                string nameDecoration = "";
                if (cleanName.Length > 0)
                    nameDecoration = name.Replace(cleanName, "");
                ___xx_xxxx_x_x_x__xxxxx.__xxx_xxx__xxx_x__x_xxx(________x__x_x_x_xx__x_.ActiveBrain, thought.Id, thought.Kind, nameDecoration + label, name, cleanName);
                ________x__x_x_x_xx__x_.ActiveBrain._xx_xxxxxx_xx_xxx_x_x_xx(cleanName, thought.Id);
            }
        }
    }
}
