// The link and attachment entities under the scrambled names their unbuilt callers (010, 014, 015) give them, declared
// nowhere as types of their own (one, ThoughtLink, is the name of the unbuilt scrambled copy of Link). The
// callers name the values link, parentLink, typeLink ... and read the link's own members from them (ThoughtIdA, ThoughtIdB,
// Relation, Meaning, Kind, Direction, Thickness, TypeId); or attachment, record, entry ... and read the attachment's
// (Type, SourceId, SourceType, Location, Position, FileModificationDateTime, IsWallpaper, IsBrainIcon). One alias each.
global using ___xxx__xx_x_x_x_xxxx_x = WelreLio.Core.Model.Link;
global using _______x____xxxx___x___ = WelreLio.Core.Model.Link;
global using _x___________x_x__x__xxx = WelreLio.Core.Model.Link;
global using _xx__x____x__xx_xxxx___x = WelreLio.Core.Model.Link;
global using __x_xxxx__x_xx_x_xx___x = WelreLio.Core.Model.Link;
global using _xx___xx___xx___x__x__xx = WelreLio.Core.Model.Link;
global using ___xx_xxxx_xxxx___x_ = WelreLio.Core.Model.Link;
global using _xxxxxx____x_x__x__xxxxx = WelreLio.Core.Model.Link;
global using ThoughtLink = WelreLio.Core.Model.Link;
global using ___x_____xxx__x_x_______ = WelreLio.Core.Model.Attachment;
global using __x__x_xxxxxxx__xxx_xxx = WelreLio.Core.Model.Attachment;
global using _xxx__x_x_xxx__x__xxx_x = WelreLio.Core.Model.Attachment;
global using ____x_______xxx_x_x__xxx = WelreLio.Core.Model.Attachment;
