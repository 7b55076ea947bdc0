// Gap: namespaces that the parts of the notes engine _xxxxxxx__xxx_x_x_xx_xx (this folder, not built yet) and of its
// text model _xx__xx__x_xx__x___x_xx_ (008 _x_x_xx__x__x_xxxxx___/, not built yet) import and that no file of the tree
// declares (no type of those names either): declared here, empty, so that those imports resolve. Left out: the
// WelreLio.SkiaSharp namespaces that part .2.cs imports, as a namespace WelreLio.SkiaSharp would hide the SkiaSharp
// library from every file in a WelreLio namespace that names it qualified (015 DistribHelpers.cs), and WelreLio.Session,
// which part .6.cs imports: files of 010 and 015 name a type Session (010 Client/ViewModel.cs), which the namespace would hide.
namespace Ixlerio._________.core.view.Component { }
namespace Ixlerio.___x__xx__x__x_x_xx_xx_.Fragment { }
namespace WelreLio.CountryCodes { }
namespace WelreLio.KeyCombos { }
namespace WelreLio.ME.Android.UI { }
namespace WelreLio.ME._xxxx__x_x_x__x__ { }
namespace WelreLio.ME._xxxx__x_x_x__x__.__x_x__x_xxxxx_x_x_x___ { }
namespace WelreLio.Mine.__x_xx__xxx__x_xx_xx { }
namespace WelreLio.ModelsBrain { }
namespace WelreLio.Secondary._____x__x_xxxx_xx__x { }
namespace WelreLio.Secondary._____xx_xxxxx____x_ { }
namespace WelreLio.Secondary.__x____x_x_xx { }
namespace WelreLio.Secondary.__x__xx_x__x___xxxx_ { }
namespace WelreLio.Secondary.__xx__x_xx__xx__xxx { }
namespace WelreLio.Secondary.__xx_xx_xx__xx_x_xx { }
namespace WelreLio.Secondary._x____x_x__xx_____xx { }
namespace WelreLio.Secondary._x__xx__________x_xx { }
namespace WelreLio.Secondary._x__xxx_____xx_x__xx { }
namespace WelreLio.Secondary._x_x_________x_x_xxx { }
namespace WelreLio.Secondary._x_x____x__x___xxx__ { }
namespace WelreLio.Secondary._x_x___xx_xx_x___x__ { }
namespace WelreLio.Secondary._x_x__xxx__x__xxx__x { }
namespace WelreLio.Secondary._x_x_x_xxxx_x__xxx_x_ { }
namespace WelreLio.Secondary._xx_x__xx_xx__x__x__ { }
namespace WelreLio.SecondaryBrain { }
namespace WelreLio.StaticData { }
namespace WelreLio.WindowsManager { }
namespace WelreLio.functionality.initial.entitybase_nonpersist { }
namespace com.quameto.Blocks { }
namespace cslib { }
