// Gap: hundreds of files call the localization class as Localizer (Translate, Get, GetString of a key with its index
// and fallback, or with arguments), where no type of that name has these members; it is the built
// WelreLio.___xx_xxx_________xx_x__.Localization, whose GetText these calls call.
global using Localizer = WelreLio.___xx_xxx_________xx_x__.Localization;
