// Join: the thought entity under its scrambled name. Many 014/015/010 files name ___xxx_x_____xxxxx_xxx_ for the model's
// thought (they read its Id, TypeId and Name, and fetch it by id from a brain session): WelreLio.Core.Model.Thought.
// Some import files name WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ as a namespace
// (using directives only); it is declared here, empty, like the other imported namespaces.
global using ___xxx_x_____xxxxx_xxx_ = WelreLio.Core.Model.Thought;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ { }
