// The thought entity under the scrambled names its copies (014, 010 and 015 folders of one copy each) give it, declared
// nowhere: their callers name the values thought, parentThought, linkedThought ... and read the thought's own members
// (Id, Name, Label, Kind, TypeId, ACType, ForgottenDateTime, ActivationDateTime, BrainId) from them. Eighteen names, one alias each.
global using _xx_xxxx_x___x__x_x_xx__ = WelreLio.Core.Model.Thought;
global using ___xxxxx_x_xx___xx__xx_ = WelreLio.Core.Model.Thought;
global using __x___x_x_xxx_x_xx_x = WelreLio.Core.Model.Thought;
global using __xx_xxxxxxxxx_xxxx_xxxx = WelreLio.Core.Model.Thought;
global using _xxxx_____xx____xxx = WelreLio.Core.Model.Thought;
global using _____xxxxx______xx_x___ = WelreLio.Core.Model.Thought;
global using _xxx_x__x_x_x_____xx__x = WelreLio.Core.Model.Thought;
global using ____xx__xx_x___x_xxxx_x_ = WelreLio.Core.Model.Thought;
global using ____x_xxx_x_xxxxxx_x_x_ = WelreLio.Core.Model.Thought;
global using __x_____x_x__xx_x___ = WelreLio.Core.Model.Thought;
global using ______x_x_x_xxxxx_x__x_x = WelreLio.Core.Model.Thought;
global using _x_xx__x__x____x_x_x_x = WelreLio.Core.Model.Thought;
global using ___x______x_xx__x__x__ = WelreLio.Core.Model.Thought;
global using _x_x__xxxx_xxxx_____x = WelreLio.Core.Model.Thought;
global using _xxxx__xxx__xxxxxxx_x = WelreLio.Core.Model.Thought;
global using __xx_____x_xx___x___xx_ = WelreLio.Core.Model.Thought;
global using _x__x_xx____xx_xxxxx_ = WelreLio.Core.Model.Thought;
// The thought's kind under the scrambled name this folder's copies give it (thought.Kind == X.Type / X.Tag / X.Normal /
// X.System): the built WelreLio.Core.Model.ThoughtKind.
global using __x_xx_____x___xx_x____x = WelreLio.Core.Model.ThoughtKind;
