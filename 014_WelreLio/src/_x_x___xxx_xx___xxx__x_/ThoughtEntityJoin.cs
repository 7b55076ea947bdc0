// Join: the thought entity (and its link) under their scrambled names. Many 014/015/010 files name ___xxx_x_____xxxxx_xxx_ for the model's
// thought (they read its Id, TypeId and Name, and fetch it by id from a brain session): WelreLio.Core.Model.Thought.
// Some import files name WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ as a namespace
// (using directives only); it is declared here, empty, like the other imported namespaces.
global using ___xxx_x_____xxxxx_xxx_ = WelreLio.Core.Model.Thought;
// __x_x__xx_xx___x_xx_x: the model's link beside it (files read its Id, ThoughtIdA/B, Meaning, effective name, colour,
// thickness and direction, and fetch it by id): WelreLio.Core.Model.Link.
global using __x_x__xx_xx___x_xx_x = WelreLio.Core.Model.Link;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ { }
